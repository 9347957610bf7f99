using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Utilities;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// This class is the Collection Provider class for the EmailMessageAction entity.  You use this class when 
	/// you need to work with EmailMessageActionEntities.
	/// </summary>
	internal class EmailMessageActionCollectionProvider : Generated.EmailMessageActionProviderBase
	{

		#region	Public Methods

		/// <summary>
		/// This method loads data for collection based on the load span.
		/// </summary>
		/// <param name="loadSpan">
		/// This value indicates how much data should be loaded from the database.
		/// </param>
		/// <returns>
		/// A collection's with loaded data.
		/// </returns>
		internal EmailMessageActionCollection Get(Fenvolia.cSupport.Entities.LoadSpans.EmailMessageActionLoadSpan loadSpan)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			// No query is passed, so only the load span decides what is loaded.
			return this.LoadCollection(loadSpan, null);
		}

		/// <summary>
		/// This method loads data for collection based on the load span and query parameters.
		/// </summary>
		/// <param name="query">
		/// This value indicates search criteria.
		/// </param>
		/// <param name="loadSpan">
		/// This value indicates how much data should be loaded from the database.
		/// </param>
		/// <returns>
		/// A collection's with loaded data.
		/// </returns>
		internal EmailMessageActionCollection Get(EntityQuery query, Fenvolia.cSupport.Entities.LoadSpans.EmailMessageActionLoadSpan loadSpan)
		{
			// A null query is rejected because passing it on would make the call identical to the
			// unfiltered overload.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}

			this.ValidateLoadSpan(loadSpan, "loadSpan");

			return this.LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// This method retrieves a collection of actions tied to a specific rule.
		/// </summary>
		/// <param name="emailMessageRule">
		/// The email message rule to retrieve actions for.
		/// </param>
		/// <param name="loadSpan">
		/// The level of data to retrieve.
		/// </param>
		/// <returns>
		/// A collection of EmailMessageActions tied to a specific rule.
		/// </returns>
		internal EmailMessageActionCollection GetForRule(EmailMessageRule emailMessageRule, Fenvolia.cSupport.Entities.LoadSpans.EmailMessageActionLoadSpan loadSpan)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			// This produces "RULE_ID = @ruleID". The rule's identifier is bound as a parameter
			// below instead of being written into the condition text.
			query.CustomWhereCondition = string.Format("{0} = @ruleID", "RULE_ID");

			try
			{
				// The parameter must be registered before LoadCollection runs, because the where
				// condition refers to @ruleID.
				this.DataAccessService.AddParameter("@ruleID", DataDefinitions.IdentifierColumn, emailMessageRule.Identifier);

				return this.LoadCollection(loadSpan, query);
			}
			finally
			{
				// Parameters live on the shared data access service, so they are cleared even when
				// loading fails. Otherwise @ruleID would carry into the next command.
				this.DataAccessService.ClearParameters();
			}
		}

		#endregion

		#region	Private Classes

		/// <summary>
		/// This class is the data definitions class for the EmailMessageAction entity.
		/// </summary>
		private class DataDefinitions : EmailMessageActionProvider.DataDefinitions
		{
		}

		#endregion
	}
}
