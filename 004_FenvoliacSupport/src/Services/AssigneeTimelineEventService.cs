/*
 * Loads, saves and deletes assignee timeline events through a provider that is created and
 * disposed inside each call. Get reads the event and then fills its incident, assignee, problem
 * and change through their own services when the load span asks for it. Save and Delete run no
 * field checks beyond validation and the dirty test, so the provider's Insert, Update or Delete
 * receives the entity as the caller built it.
 */
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Provides service methods for the AssigneeTimelineEvent type.
	/// </summary>
	public class AssigneeTimelineEventService : ServiceBase
	{
		#region Private Constructors
	
		/// <summary>
		/// Initializes a new instance of the AssigneeTimelineEventService class.
		/// </summary>
		private AssigneeTimelineEventService()
		{
		}

		#endregion Private Constructors

		#region Public Methods

		/// <summary>
		/// Works in two steps: a provider read, then related fills after the provider is disposed.
		/// The assignee is filled by SupportRepresentativeService.
		/// </summary>
		public static AssigneeTimelineEvent Get(int identifier, AssigneeTimelineEventLoadSpan loadSpan)
		{		
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			AssigneeTimelineEvent assigneeTimelineEvent = null;
	
			using (AssigneeTimelineEventProvider assigneeTimelineEventProvider = new AssigneeTimelineEventProvider())
			{
				assigneeTimelineEvent = assigneeTimelineEventProvider.Get(identifier, loadSpan);
			}

			// Each related fill needs a Loaded state, a saved entity and LoadProperties. The state
			// test comes first, so an unloaded reference is never dereferenced.
			if (assigneeTimelineEvent.LoadSpan.Incident.State == LoadSpanState.Loaded && !assigneeTimelineEvent.Incident.IsNew && assigneeTimelineEvent.LoadSpan.Incident.LoadProperties)
			{
				IncidentService.Fill(assigneeTimelineEvent.Incident);
			}

			if (assigneeTimelineEvent.LoadSpan.Assignee.State == LoadSpanState.Loaded && !assigneeTimelineEvent.Assignee.IsNew && assigneeTimelineEvent.LoadSpan.Assignee.LoadProperties)
			{
				SupportRepresentativeService.Fill(assigneeTimelineEvent.Assignee);
			}

			if (assigneeTimelineEvent.LoadSpan.Problem.State == LoadSpanState.Loaded && !assigneeTimelineEvent.Problem.IsNew && assigneeTimelineEvent.LoadSpan.Problem.LoadProperties)
			{
				ProblemService.Fill(assigneeTimelineEvent.Problem);
			}

			if (assigneeTimelineEvent.LoadSpan.Change.State == LoadSpanState.Loaded && !assigneeTimelineEvent.Change.IsNew && assigneeTimelineEvent.LoadSpan.Change.LoadProperties)
			{
				ChangeService.Fill(assigneeTimelineEvent.Change);
			}

			return assigneeTimelineEvent;
		}

		#endregion Public Methods

		#region Internal Methods
		
		/// <summary>
		/// Opens the provider only when the event's own span asks for properties; otherwise nothing
		/// happens past validation.
		/// </summary>
		internal static void Fill(AssigneeTimelineEvent assigneeTimelineEvent)
		{		
			ValidateEntity(assigneeTimelineEvent, "assigneeTimelineEvent");
			
			if (assigneeTimelineEvent.LoadSpan.LoadProperties)
			{
				using (AssigneeTimelineEventProvider assigneeTimelineEventProvider = new AssigneeTimelineEventProvider())
				{
					assigneeTimelineEventProvider.Fill(assigneeTimelineEvent);
				}
			}
		}

		#endregion Internal Methods

		#region Save and Delete Methods

		/// <summary>
		/// Unlike the map's Save, no required-field or zero-value checks run here: any dirty span
		/// goes straight to Insert when IsNew, else Update.
		/// </summary>
		public static void Save(AssigneeTimelineEvent assigneeTimelineEvent)
		{		
			ValidateEntity(assigneeTimelineEvent, "assigneeTimelineEvent", false);
			
			if (!assigneeTimelineEvent.LoadSpan.IsDirty)
			{
				return;
			}
		
			using (AssigneeTimelineEventProvider assigneeTimelineEventProvider = new AssigneeTimelineEventProvider())
			{
				if (assigneeTimelineEvent.IsNew) 
				{
					assigneeTimelineEventProvider.Insert(assigneeTimelineEvent);
				}
				else 
				{
					assigneeTimelineEventProvider.Update(assigneeTimelineEvent);
				}
			}

			// Skipped when the early return fires or when the provider call throws.
			UpdateDirtyLoadSpanStatuses(assigneeTimelineEvent.LoadSpan);		
		}
		
		public static void Delete(AssigneeTimelineEvent assigneeTimelineEvent)
		{		
			ValidateEntity(assigneeTimelineEvent, "assigneeTimelineEvent");

			using (AssigneeTimelineEventProvider assigneeTimelineEventProvider = new AssigneeTimelineEventProvider())
			{
				assigneeTimelineEventProvider.Delete(assigneeTimelineEvent);
			}
		}

		#endregion Save and Delete Methods
	}
}
