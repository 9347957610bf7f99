using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Data.Proxy;
using KnowledgeApprovalStatusTypes = Fenvolia.cSupport.Entities.KnowledgeApprovalStatusTypes;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Provides services to retrieve a collection of KnowledgeEntry objects.
	/// </summary>
	public class KnowledgeEntryCollectionService : ServiceBase
	{
		#region constructor
		/// <summary>
		/// Prevents a default instance of the <see cref="KnowledgeEntryCollectionService"/> class from being created.
		/// </summary>
		private KnowledgeEntryCollectionService()
		{
		}
		#endregion

		#region public methods
		#region Get()
		/// <summary>
		/// Gets a KnowledgeEntryCollection collection with just the entries whose States are Approved. 
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>KnowledgeEntryCollection collection containing 0 or more items.</returns>
		public static KnowledgeEntryCollection Get(KnowledgeEntryLoadSpan loadSpan)
		{
			// The load span is checked before the provider is created, so if ValidateLoadSpan
			// throws, no provider is opened. This overload has no query.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (KnowledgeEntryCollectionProvider provider = new KnowledgeEntryCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Gets a KnowledgeEntryCollection collection with just the entries whose States are Approved. 
		/// </summary>
		/// <param name="query">The load query.</param>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>KnowledgeEntryCollection collection containing 0 or more items.</returns>
		public static KnowledgeEntryCollection Get(EntityQuery query, KnowledgeEntryLoadSpan loadSpan)
		{
			// The query is refused before the load span is checked, so a call with both null
			// reports the query.
			if (query == null)
			{
				throw (new ArgumentNullException("query"));
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			using (KnowledgeEntryCollectionProvider provider = new KnowledgeEntryCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}

		/// <summary>
		/// Gets a KnowledgeEntryCollection collection using the specified command timeout.
		/// </summary>
		/// <param name="query">The query.</param>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="commandTimeout">The command timeout.</param>
		/// <returns>KnowledgeEntryCollection.</returns>
		public static KnowledgeEntryCollection Get(EntityQuery query, KnowledgeEntryLoadSpan loadSpan, int commandTimeout)
		{
			if (query == null)
			{
				throw (new ArgumentNullException("query"));
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			using (KnowledgeEntryCollectionProvider provider = new KnowledgeEntryCollectionProvider())
			{
				// commandTimeout is passed on as given; zero or negative values are not rejected
				// here.
				return provider.Get(query, loadSpan, commandTimeout);
			}
		}
		#endregion

		/// <summary>
		/// Gets KnowledgeEntryCollection by category with just the entries whose States are Approved. 
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="category">The category.</param>
		/// <returns>KnowledgeEntryCollection collection containing 0 or more items.</returns>
		public static KnowledgeEntryCollection GetApprovedEntriesByCategory(KnowledgeEntryLoadSpan loadSpan, Category category)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (KnowledgeEntryCollectionProvider provider = new KnowledgeEntryCollectionProvider())
			{
				// category is not checked here, so a null reaches the provider.
				return provider.GetApprovedEntriesByCategory(loadSpan, category);
			}
		}

		/// <summary>
		/// Gets entries for eud.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="approvalStatusType">Type of the approval status.</param>
		/// <param name="searchTargetType">Type of the search target.</param>
		/// <param name="category">The category.</param>
		/// <param name="searchString">The search string.</param>
		/// <returns>KnowledgeEntryCollection.</returns>
		public static KnowledgeEntryCollection GetEntriesForEud(KnowledgeEntryLoadSpan loadSpan, KnowledgeApprovalStatusTypes approvalStatusType, KnowledgeSearchTargetTypes[] searchTargetType, Category category, String searchString)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (KnowledgeEntryCollectionProvider provider = new KnowledgeEntryCollectionProvider())
			{
				// Only the load span is checked. approvalStatusType, searchTargetType, category
				// and searchString go to the provider as given, including null or empty values.
				return provider.GetEntriesForEud(loadSpan, approvalStatusType, searchTargetType, category, searchString);
			}
		}

		/// <summary>
		/// Gets entries for eud.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="category">The category.</param>
		/// <returns>KnowledgeEntryCollection.</returns>
		public static KnowledgeEntryCollection GetEntriesForEudByCategory(KnowledgeEntryLoadSpan loadSpan, Category category)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (KnowledgeEntryCollectionProvider provider = new KnowledgeEntryCollectionProvider())
			{
				return provider.GetEntriesForEudByCategory(loadSpan, category);
			}
		}

		/// <summary>
		/// Gets the entries for knowledge component.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="rep">The rep.</param>
		/// <param name="showAll">if set to <c>true</c> [show all].</param>
		/// <param name="searchString">The search string.</param>
		/// <returns>KnowledgeEntryCollection.</returns>
		public static KnowledgeEntryCollection GetEntriesForKnowledgeComponent(KnowledgeEntryLoadSpan loadSpan, SupportRepresentative rep, Boolean showAll, String searchString)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (KnowledgeEntryCollectionProvider provider = new KnowledgeEntryCollectionProvider())
			{
				// rep, showAll and searchString are passed on unchecked; a null rep or
				// searchString reaches the provider.
				return provider.GetEntriesForKnowledgeComponent(loadSpan, rep, showAll, searchString);
			}
		}

		/// <summary>
		/// Gets the entries by group access.
		/// </summary>
		/// <param name="allEntries">All entries.</param>
		/// <param name="rep">The rep.</param>
		/// <returns>KnowledgeEntryCollection.</returns>
		public static KnowledgeEntryCollection GetEntriesByGroupAccess(KnowledgeEntryCollection allEntries, SupportRepresentative rep)
		{
			// Neither argument is checked. A null allEntries throws at the foreach, and a null rep
			// throws at the first entry that has a category. An empty allEntries gives an empty
			// result.
			KnowledgeEntryCollection entriesToShow = new KnowledgeEntryCollection();

			//Load spans for category
			CategoryLoadSpan spanCategory = new CategoryLoadSpan(true);
			// The span loads the category's groups with access, their group type and all parent
			// properties, so the Category built for each entry carries that data into
			// CanGroupsAccessCategory.
			spanCategory.GroupsWithAccess.Load = true;
			spanCategory.GroupsWithAccess.GroupType.Load = true;
			spanCategory.Parent.LoadAllProperties();
			
			Category cat;
			foreach (KnowledgeEntry entry in allEntries)
			{
				if (entry.Category != null)
				{
					// A new Category is built from the identifier for every entry instead of using
					// entry.Category, so the check sees what spanCategory names. Entries that
					// share a category each build their own.
					cat = new Category(entry.Category.Identifier, spanCategory);
					// Access for one of the rep's groups, checked as representative groups, is
					// enough. The author test runs only when the group test fails, so entry.Author
					// is read only then.
					if (CategoryService.CanGroupsAccessCategory(cat, rep.Groups, GroupTypes.SupportRepresentative) || entry.Author.Identifier == rep.Identifier)
					{
						entriesToShow.Add(entry);
					}
				}
				else
				{
					// Entries without a category are always kept; neither the group test nor the
					// author test applies to them.
					entriesToShow.Add(entry);
				}
			}
			
			return entriesToShow;
		}
		#endregion
	}
}
