using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides methods for interacting with Email Message Conditions.
	/// </summary>
	internal class EmailMessageConditionCollectionProvider
		: Generated.EmailMessageConditionProviderBase
	{
		#region Internals

		/// <summary>
		/// Gets an EmailMessageConditionCollection based on the supplied
		/// LoadSpan.
		/// </summary>
		/// <param name="loadSpan">
		/// EmailMessageConditionLoadSpan instance used to determine what data to load.
		/// </param>
		/// <returns></returns>
		internal EmailMessageConditionCollection
			Get(EmailMessageConditionLoadSpan loadSpan)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			// A null query applies no filter, so every condition is loaded.
			return this.LoadCollection(loadSpan, null);
		}

		/// <summary>
		/// Gets an EmailMessageConditionCollection based on the supplied
		/// LoadSpan and the supplied EntityQuery.
		/// </summary>
		/// <param name="query">
		/// EntityQuery instance used to determine which entities to load.
		/// </param>
		/// <param name="loadSpan">
		/// EmailMessageConditionLoadSpan instance used
		/// to determine what data to load.
		/// </param>
		/// <returns></returns>
		internal EmailMessageConditionCollection Get(
			EntityQuery query, EmailMessageConditionLoadSpan loadSpan)
		{
			if (query == null)
				throw new ArgumentNullException("query");

			this.ValidateLoadSpan(loadSpan, "loadSpan");

			return this.LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// Loads every condition whose RULE_ID matches the rule's Identifier. The rule is
		/// dereferenced without a null check and must not be null.
		/// </summary>
		internal EmailMessageConditionCollection GetForRule(
			EmailMessageRule emailMessageRule,
			EmailMessageConditionLoadSpan loadSpan)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			// ORDER BY is carried inside the where text, so the conditions of a rule come back
			// sorted by ORDERING.
			query.CustomWhereCondition = string.Format("{0} = @ruleID ORDER BY ORDERING",
				"RULE_ID");

			try
			{
				this.DataAccessService.AddParameter("@ruleID",
					DataDefinitions.IdentifierColumn, emailMessageRule.Identifier);

				return this.LoadCollection(loadSpan, query);
			}
			finally
			{
				// Parameters sit on the shared DataAccessService, so @ruleID is removed even when
				// loading throws and cannot carry into the next statement.
				this.DataAccessService.ClearParameters();
			}
		}

		#endregion Internals

		/// <summary>
		/// Nested class containing the data definitions
		/// specific to the EmailMessageConditionCollectionProvider.
		/// </summary>
		private new class DataDefinitions : EmailMessageConditionProvider.DataDefinitions
		{

		}
	}
}
