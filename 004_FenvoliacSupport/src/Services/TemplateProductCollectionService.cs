namespace Fenvolia.cSupport.Services
{
	using System;
	using System.Collections.Generic;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Providers;
	
	/// <summary>
	/// Service class for working with entity collections of type TemplateProductCollection.
	/// </summary>
	public class TemplateProductCollectionService : Fenvolia.cSupport.Services.ServiceBase
	{
		// Constructor
		private TemplateProductCollectionService() {}

		/// <summary>
		/// Gets a collection of TemplateProducts in the datasource matching the specified criteria with the shape specified by the load span.
		/// </summary>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="TemplateProductLoadSpan"/>.</param>
		public static TemplateProductCollection Get(TemplateProductLoadSpan loadSpan)
		{
			// The load span is validated before a provider is created, so a rejected span never
			// opens one.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using(TemplateProductCollectionProvider provider = new TemplateProductCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Gets a collection of TemplateProducts in the datasource matching the specified criteria with the shape specified by the load span.
		/// </summary>
		/// <param name="query">The search parameters used to select the collection.</param>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="TemplateProductLoadSpan"/>.</param>
		public static TemplateProductCollection Get(EntityQuery query, TemplateProductLoadSpan loadSpan)
		{
			// The query is checked ahead of the load span, so with both arguments null the
			// exception names query.
			if(query == null) throw new ArgumentNullException("query");
			ValidateLoadSpan(loadSpan, "loadSpan");

			using(TemplateProductCollectionProvider provider = new TemplateProductCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}

		/// <summary>
		/// Gets a collection of TemplateProducts in the datasource matching the specified purchase template with the shape specified by the load span.
		/// </summary>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="TemplateProductLoadSpan"/>.</param>
		/// <param name="query">The search parameters used to select the collection.</param>
		/// <param name="purchaseTemplate">The <see cref="PurchaseTemplate"/> used to select the TemplateProducts. Cannot be <c>null</c>.</param>
		/// <param name="preInsertIds">A <c>List</c> containing the IDs of preInsert TemplateProducts to override the deleted flag on.</param>
		public static TemplateProductCollection GetForPurchaseTemplate(TemplateProductLoadSpan loadSpan, EntityQuery query, PurchaseTemplate purchaseTemplate, List<Int32> preInsertIds)
		{
			// Only the load span is validated in this method. According to the parameter
			// documentation, the products named in preInsertIds have their deleted flag overridden
			// for this selection.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using(TemplateProductCollectionProvider provider = new TemplateProductCollectionProvider())
			{
				return provider.GetForPurchaseTemplate(loadSpan, query, purchaseTemplate, preInsertIds);
			}
		}

		/// <summary>
		/// Gets a count of all the TemplateProducts in the datasource matching the specified purchase template.
		/// </summary>
		/// <param name="purchaseTemplate">The <see cref="PurchaseTemplate"/> used to select the TemplateProducts. Cannot be <c>null</c>.</param>
		/// <param name="preInsertIds">A <c>List</c> containing the IDs of preInsert TemplateProducts to override the deleted flag on.</param>
		public static Int32 GetForPurchaseTemplateCount(PurchaseTemplate purchaseTemplate, List<Int32> preInsertIds)
		{
			// A count takes no load span, so nothing is validated before the provider is created.
			using(TemplateProductCollectionProvider provider = new TemplateProductCollectionProvider())
			{
				return provider.GetForPurchaseTemplateCount(purchaseTemplate, preInsertIds);
			}
		}

		/// <summary>
		/// Updates the pre insert.
		/// </summary>
		/// <param name="purchaseTemplate">The purchase template.</param>
		/// <param name="preInsertIds">The pre insert ids.</param>
		public static void UpdatePreInsert(PurchaseTemplate purchaseTemplate, int[] preInsertIds)
		{
			// The provider is created before the array is copied, so the copy happens inside the
			// using block.
			using (TemplateProductCollectionProvider provider = new TemplateProductCollectionProvider())
			{
				// The array is copied into a List because the provider call below takes a
				// List<int>. Order and duplicates carry over: {4, 4, 7} becomes [4, 4, 7], and an
				// empty array gives an empty list.
				List<int> preInserts = new List<int>();
				// A null array throws NullReferenceException here, after the provider has been
				// created. The using block still disposes it.
				foreach (int item in preInsertIds)
				{
					preInserts.Add(item);
				}
				provider.UpdatePreInsert(purchaseTemplate, preInserts);
			}
		}

		/// <summary>
		/// Updates the pre insert.
		/// </summary>
		/// <param name="purchaseTemplate">The purchase template.</param>
		/// <param name="preInsertIds">The pre insert ids.</param>
		public static void UpdatePreInsert(PurchaseTemplate purchaseTemplate, List<Int32> preInsertIds)
		{
			using (TemplateProductCollectionProvider provider = new TemplateProductCollectionProvider())
			{
				// The list is handed to the provider as given, with no copy made in this method.
				provider.UpdatePreInsert(purchaseTemplate, preInsertIds);
			}
		}
	}
}
