#region Using Directives

using System;
using System.ComponentModel;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using System.Xml.Serialization;
using System.Web.Services;

#endregion

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// This class is the 'EmailMessageRuleCollection' service class.
	/// </summary>
	[ToolboxItem(false)]
    public class EmailMessageRuleCollectionService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// Declare private default constructor to prevent default constructor.
		/// </summary>
        private EmailMessageRuleCollectionService()
		{
		}

		#endregion Constructors

		#region Get

		/// <summary>
		/// Retrieves all the entities in the database.
		/// </summary>
		/// <param name="loadSpan">The load span to retrieve.</param>
		/// <returns>The collection of entities.</returns>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="loadSpan"/> is null.</exception>
		/// <seealso cref="Fenvolia.cSupport.Entities.LoadSpans.EmailMessageRuleLoadSpan"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.Collections.EmailMessageRuleCollection"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.EmailMessageRuleCollection"/>
		public static Fenvolia.cSupport.Entities.Collections.EmailMessageRuleCollection Get(EmailMessageRuleLoadSpan loadSpan)
		{
			// The load span is checked before the provider is created, and no query filter is
			// applied.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (EmailMessageRuleCollectionProvider emailMessageRuleCollectionProvider = new EmailMessageRuleCollectionProvider())
			{
				return emailMessageRuleCollectionProvider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Retrieves all the entities in the database.
		/// </summary>
		/// <param name="query">The query to use to filter entities.</param>
		/// <param name="loadSpan">The load span to retrieve.</param>
		/// <returns>The collection of entities.</returns>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="query"/> is null or <paramref name="loadSpan"/> is null.</exception>
		/// <seealso cref="Fenvolia.cSupport.Entities.LoadSpans.EmailMessageRuleLoadSpan"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.Collections.EmailMessageRuleCollection"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.EmailMessageRuleCollection"/>
		public static Fenvolia.cSupport.Entities.Collections.EmailMessageRuleCollection Get(EntityQuery query, EmailMessageRuleLoadSpan loadSpan)
		{
			// The query is checked before the load span, so when both are null the error names
			// query.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (EmailMessageRuleCollectionProvider emailMessageRuleCollectionProvider = new EmailMessageRuleCollectionProvider())
			{
				// Both arguments have passed their checks by this point. The provider applies the
				// query filter.
				return emailMessageRuleCollectionProvider.Get(query, loadSpan);
			}
		}

		#endregion Get
	}
}
