using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Provides services to retrieve a collection of Skill objects.
	/// </summary>
	public class SkillCollectionService : ServiceBase
	{
		#region constructor
		/// <summary>
		/// Prevents a default instance of the <see cref="SkillCollectionService"/> class from being created.
		/// </summary>
		private SkillCollectionService()
		{
		}
		#endregion

		#region helper methods
		/// <summary>
		/// Gets a SkillCollection collection.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>SkillCollection collection containing 0 or more items.</returns>
		public static SkillCollection Get(SkillLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (SkillCollectionProvider provider = new SkillCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Gets a SkillCollection collection.
		/// </summary>
		/// <param name="query">The load query.</param>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>SkillCollection collection containing 0 or more items.</returns>
		public static SkillCollection Get(EntityQuery query, SkillLoadSpan loadSpan)
		{
			// The query is refused before the load span is checked, so a call with both null
			// reports the query.
			if (query == null)
			{
				throw (new ArgumentNullException("query"));
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			using (SkillCollectionProvider provider = new SkillCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}

		/// <summary>
		/// Gets the skill collection by category.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="category">The category.</param>
		/// <returns>SkillCollection.</returns>
		public static SkillCollection GetByCategory(SkillLoadSpan loadSpan, Category category)
		{
			// Only the span is checked here; a null category reaches the provider unchanged.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (SkillCollectionProvider provider = new SkillCollectionProvider())
			{
				return provider.GetByCategory(loadSpan, category);
			}
		}
		#endregion
	}
}
