/*
 * Reads, fills, saves and deletes CategoryTimelineEvent records through a
 * CategoryTimelineEventProvider that each method creates and disposes within the call. Get loads
 * the record with the caller's load span. It then hands each related Incident, Category, Problem
 * and Change to that entity service's Fill when the span asks for its properties. Save does
 * nothing unless the load span is dirty, chooses insert or update from IsNew, and afterwards
 * resets the dirty load span states so the same object can be saved again.
 */
using System.Transactions;

using Fenvolia.Data;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	public class CategoryTimelineEventService : ServiceBase
	{
		
		#region Constructor(s)
		
		
		/// <summary>
		/// The private constructor means the class is only used through its static members.
		/// </summary>
		private CategoryTimelineEventService()
		{
		}

		
		#endregion

	
		#region CRUD
		
		
		public static CategoryTimelineEvent Get(int identifier, CategoryTimelineEventLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			CategoryTimelineEvent categoryTimelineEvent = null;
			
			// The provider is disposed before the related entities are filled; each service Fill
			// below opens its own provider.
			using(CategoryTimelineEventProvider provider = new CategoryTimelineEventProvider())
			{
				categoryTimelineEvent = provider.Get(identifier, loadSpan);
			}

		    // A related entity is filled only when its load span state is Loaded, the entity is
		    // not new, and its span asks for properties; if any of the three fails, the Incident
		    // is returned as the provider left it.
		    if (categoryTimelineEvent.LoadSpan.Incident.State == LoadSpanState.Loaded && !categoryTimelineEvent.Incident.IsNew && categoryTimelineEvent.LoadSpan.Incident.LoadProperties)
		    {
                IncidentService.Fill(categoryTimelineEvent.Incident);	    
		    }
		
		    if (categoryTimelineEvent.LoadSpan.Category.State == LoadSpanState.Loaded && !categoryTimelineEvent.Category.IsNew && categoryTimelineEvent.LoadSpan.Category.LoadProperties)
		    {
                CategoryService.Fill(categoryTimelineEvent.Category);	    
		    }
		
		    if (categoryTimelineEvent.LoadSpan.Problem.State == LoadSpanState.Loaded && !categoryTimelineEvent.Problem.IsNew && categoryTimelineEvent.LoadSpan.Problem.LoadProperties)
		    {
                ProblemService.Fill(categoryTimelineEvent.Problem);	    
		    }
		
		    if (categoryTimelineEvent.LoadSpan.Change.State == LoadSpanState.Loaded && !categoryTimelineEvent.Change.IsNew && categoryTimelineEvent.LoadSpan.Change.LoadProperties)
		    {
                ChangeService.Fill(categoryTimelineEvent.Change);	    
		    }
		
			return categoryTimelineEvent;
		}
		
		
		internal static void Fill(CategoryTimelineEvent categoryTimelineEvent)
		{
			ValidateEntity(categoryTimelineEvent, "categoryTimelineEvent");
			
			// When LoadProperties is false, the entity is left unchanged and no provider is
			// opened.
			if (categoryTimelineEvent.LoadSpan.LoadProperties)
			{
				using(CategoryTimelineEventProvider provider = new CategoryTimelineEventProvider())
				{
					provider.Fill(categoryTimelineEvent);
				}
			}
		}

		
		public static void Save(CategoryTimelineEvent categoryTimelineEvent)
		{
			ValidateEntity(categoryTimelineEvent, "categoryTimelineEvent", false);
			
			// If none of the properties have been changed, then just return
            if (!categoryTimelineEvent.LoadSpan.IsDirty) {
			    return;
			}
			
			using(CategoryTimelineEventProvider provider = new CategoryTimelineEventProvider())
			{
				// IsNew alone decides between insert and update.
				if (categoryTimelineEvent.IsNew)
				{
					provider.Insert(categoryTimelineEvent);
				}
				else 
				{
					provider.Update(categoryTimelineEvent);
				}
			}
			
			// Update the LoadSpan statuses so the object can be saved again without
			// requireldy having an new or modified instance fetched from the database
		    UpdateDirtyLoadSpanStatuses(categoryTimelineEvent.LoadSpan);
		}
		
		
		public static void Delete(CategoryTimelineEvent categoryTimelineEvent)
		{
			ValidateEntity(categoryTimelineEvent, "categoryTimelineEvent");
					
			using (CategoryTimelineEventProvider provider = new CategoryTimelineEventProvider())
			{
				provider.Delete(categoryTimelineEvent);
			}
		}
		
		
		#endregion

	}
}
