/*
 * Reads rep goals through RepGoalCollectionProvider, either unfiltered, filtered by an
 * EntityQuery, or for one support representative. Each method validates the load span and then
 * disposes its provider through a using block when the result is returned.
 */
using System;
using System.Web;
using System.Net.Mail;
using System.Security.Cryptography;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	public class RepGoalCollectionService : ServiceBase
	{
		#region Constructor(s)

		private RepGoalCollectionService()
		{
		}

		#endregion

		/// <summary>
		/// Gets a RepGoalCollection for specified LoadSpan.
		/// </summary>
		/// <returns></returns>
		public static RepGoalCollection Get(RepGoalLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (RepGoalCollectionProvider provider = new RepGoalCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Gets a RepGoalCollection filtered by specified EntityQuery for specified LoadSpan.
		/// </summary>
		/// <returns></returns>
		public static RepGoalCollection Get(EntityQuery query, RepGoalLoadSpan loadSpan)
		{
			// A null query throws ArgumentNullException before the span is checked.
			if (query == null)
			{
				throw (new ArgumentNullException("query"));
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			using (RepGoalCollectionProvider provider = new RepGoalCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}

		/// <summary>
		/// rep is not null-checked here, so the provider decides what happens with a null rep.
		/// </summary>
		public static RepGoalCollection GetGoalsForRep(RepGoalLoadSpan loadSpan, SupportRepresentative rep)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (RepGoalCollectionProvider provider = new RepGoalCollectionProvider())
			{
				return provider.GetGoalsForRep(loadSpan, rep);
			}
		}
	}
}
