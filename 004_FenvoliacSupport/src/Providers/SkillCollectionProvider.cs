using System;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides abstract class functionality for the <see cref="SkillCollection"/> entity type.
	/// </summary>
	internal class SkillCollectionProvider : SkillProviderBase
	{
		#region Methods : Internal

		#region Get

		/// <summary>
		/// Without a query, every skill row is loaded.
		/// </summary>
		internal SkillCollection Get(SkillLoadSpan loadSpan)
		{
			//validate parameters
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			//execute call in generated provider
			return base.LoadCollection(loadSpan, null);
		}

		/// <summary>
		/// A query is required here. A null query is rejected rather than treated as "load all".
		/// </summary>
		internal SkillCollection Get(EntityQuery query, SkillLoadSpan loadSpan)
		{
			//define parameters
			if (query == null) { throw new ArgumentNullException("query"); }
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			//execute call in generated provider
			return base.LoadCollection(loadSpan, query);
		}

		internal SkillCollection GetByCategory(SkillLoadSpan loadSpan, Category category)
		{
			//define parameters
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			//build query
			EntityQuery query = new EntityQuery();
			// The filter refers to @categoryId, so the parameter must be added before
			// LoadCollection runs the SELECT.
			query.CustomWhereCondition = String.Format("{0}.{1} = @categoryId", DataDefinitions.Table, DataDefinitions.CategoryIdentifier);

			try
			{
				//add args
				DataAccessService.AddParameter("@categoryId", DataDefinitions.CategoryIdentifierColumn, category.Identifier);

				//execute call in generated provider
				return base.LoadCollection(loadSpan, query);
			}
			finally
			{
				// The parameter is cleared even when loading fails, so it cannot leak into the
				// next command.
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		#endregion

		#region Nested Types : DataDefinitions

		/// <summary>
		/// Provides quick references to database table and column names
		/// for the <see cref="Skill"/> entity.
		/// </summary>
		private new class DataDefinitions : SkillProvider.DataDefinitions
		{

		}

		#endregion
	}
}
