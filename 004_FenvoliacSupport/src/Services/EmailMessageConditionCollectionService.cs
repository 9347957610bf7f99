#region Using Directives

using System;
using System.ComponentModel;
using System.Web.Services;
using System.Xml.Serialization;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

#endregion

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// This class is the 'EmailMessageConditionCollection' service class.
	/// </summary>
	[ToolboxItem(false)]
	public class EmailMessageConditionCollectionService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// Declare private default constructor to prevent default constructor.
		/// </summary>
		private EmailMessageConditionCollectionService()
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
		/// <seealso cref="Fenvolia.cSupport.Entities.LoadSpans.EmailMessageConditionLoadSpan"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.Collections.EmailMessageConditionCollection"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.EmailMessageConditionCollection"/>
		public static Fenvolia.cSupport.Entities.Collections.EmailMessageConditionCollection Get(EmailMessageConditionLoadSpan loadSpan)
		{
			// The load span is checked before the provider is created, and no query filter is
			// applied.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (EmailMessageConditionCollectionProvider emailMessageConditionCollectionProvider = new EmailMessageConditionCollectionProvider())
			{
				return emailMessageConditionCollectionProvider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Retrieves all the entities in the database.
		/// </summary>
		/// <param name="query">The query to use to filter entities.</param>
		/// <param name="loadSpan">The load span to retrieve.</param>
		/// <returns>The collection of entities.</returns>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="query"/> is null or <paramref name="loadSpan"/> is null.</exception>
		/// <seealso cref="Fenvolia.cSupport.Entities.LoadSpans.EmailMessageConditionLoadSpan"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.Collections.EmailMessageConditionCollection"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.EmailMessageConditionCollection"/>
		public static Fenvolia.cSupport.Entities.Collections.EmailMessageConditionCollection Get(EntityQuery query, EmailMessageConditionLoadSpan loadSpan)
		{
			// The query is checked before the load span, so when both are null the error names
			// query.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (EmailMessageConditionCollectionProvider emailMessageConditionCollectionProvider = new EmailMessageConditionCollectionProvider())
			{
				// Both arguments have passed their checks by this point. The provider applies the
				// query filter.
				return emailMessageConditionCollectionProvider.Get(query, loadSpan);
			}
		}

		/// <summary>
		/// Retrieves all the entities in the database that reference a certain <see cref="Fenvolia.cSupport.Entities.EmailMessageRule"/>.
		/// </summary>
		/// <param name="emailMessageRule">The email message rule to use to filter.</param>
		/// <param name="loadSpan">The load span to retrieve.</param>
		/// <returns>The collection of entities.</returns>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="emailMessageRule"/> is null or <paramref name="loadSpan"/> is null.</exception>
		/// <seealso cref="Fenvolia.cSupport.Entities.LoadSpans.EmailMessageConditionLoadSpan"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.Collections.EmailMessageConditionCollection"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.EmailMessageConditionCollection"/>
		public static Fenvolia.cSupport.Entities.Collections.EmailMessageConditionCollection GetForRule(Fenvolia.cSupport.Entities.EmailMessageRule emailMessageRule, EmailMessageConditionLoadSpan loadSpan)
		{
			// Only the load span is checked before the provider is created. emailMessageRule goes
			// to the provider as given.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (EmailMessageConditionCollectionProvider emailMessageConditionCollectionProvider = new EmailMessageConditionCollectionProvider())
			{
				return emailMessageConditionCollectionProvider.GetForRule(emailMessageRule, loadSpan);
			}
		}

		#endregion Get
	}
}
