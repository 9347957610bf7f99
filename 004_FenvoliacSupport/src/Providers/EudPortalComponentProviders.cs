using System;
using System.Data;
using System.Data.SqlClient;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides the data logic for EudPortalComponent, eud Portal Components
	/// </summary>
	internal class EudPortalComponentCollectionProvider : EudPortalComponentProviderBase
	{
		/// <summary>
		/// Reuses the column definitions of EudPortalComponentProvider.
		/// </summary>
		private class DataDefinitions : EudPortalComponentProvider.DataDefinitions { }

		/// <summary>
		/// Retrieves a <see cref="Fenvolia.cSupport.Entities.Collections.EudPortalComponentCollection"/>.
		/// </summary>
		/// <param name="loadSpan">Relationships to load alongside the primary collection</param>
		internal EudPortalComponentCollection Get(EudPortalComponentLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			// This is the only path that hands LoadCollection a null query; the other overload
			// rejects one.
			return LoadCollection(loadSpan, (EntityQuery)null);
		}

		/// <summary>
		/// Retrieves a <see cref="Fenvolia.cSupport.Entities.Collections.EudPortalComponentCollection"/> from a specific query.
		/// </summary>
		/// <param name="query">The entity query used to search for and construct the collection.</param>
		/// <param name="loadSpan">Relationships to load alongside the primary collection</param>
		internal EudPortalComponentCollection Get(EntityQuery query, EudPortalComponentLoadSpan loadSpan)
		{
			// A null query is reported before the load span is checked.
			if (null == query)
				throw new ArgumentNullException("query");

			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, query);
		}
	}

	internal class EudPortalComponentProvider : EudPortalComponentProviderBase
	{
		internal new class DataDefinitions : DataDefinitionsBase { }

		/// <summary>
		/// Deletes a <see cref="Fenvolia.cSupport.Entities.EudPortalComponent"/> from the database.
		/// </summary>
		internal void Delete(EudPortalComponent eudPortalComponent)
		{
			ValidateEntity(eudPortalComponent, "eudPortalComponent");
			string delete =	@"
			DELETE
			FROM	EUD_PORTAL_COMPONENTS
			WHERE	ID = @identifier";
			try
			{
				// The identifier is bound as a parameter typed by the column definition rather
				// than written into the SQL text.
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, eudPortalComponent.Identifier);
				DataAccessService.Execute(CommandType.Text, delete.ToString());
			}
			finally
			{
				// Parameters are cleared even when Execute throws, so @identifier is not left on
				// the shared DataAccessService for the next command.
				DataAccessService.ClearParameters();
			}
		}
	}
}
