/*
 * Reads, fills, saves and deletes schedules through ScheduleProvider, opening one provider per
 * call in a using block. The three read methods find a schedule by identifier, by an incident it
 * blocks, or by its base incident. All three then fill the base incident and start status through
 * their own services when the load span asks. Save requires five fields on new schedules, sends an
 * insert or update to the provider and then resets dirty span statuses, with no transaction or
 * audit step.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	public class ScheduleService : ServiceBase
	{
		private ScheduleService()
		{ 
		}

		public static Schedule Get(int identifier, ScheduleLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Schedule schedule = null;
			using (ScheduleProvider provider = new ScheduleProvider())
			{
				schedule = provider.Get(identifier, loadSpan);
			}
			#region Child Loads
			// A child is filled in place only if its span state is Loaded, the object is not new
			// and the span requests properties. BaseIncident goes to IncidentService and
			// StartStatus to IncidentStatusService. This block is repeated in both incident
			// lookups below, so any change here needs the same change there.
			if (schedule.LoadSpan.BaseIncident.State == LoadSpanState.Loaded &&
				!schedule.BaseIncident.IsNew &&
				schedule.LoadSpan.BaseIncident.LoadProperties)
			{
				IncidentService.Fill(schedule.BaseIncident);
			}
			if (schedule.LoadSpan.StartStatus.State == LoadSpanState.Loaded &&
				!schedule.StartStatus.IsNew &&
				schedule.LoadSpan.StartStatus.LoadProperties)
			{
				IncidentStatusService.Fill(schedule.StartStatus);
			}
			#endregion

			return schedule;
		}

		/// <summary>Gets schedule blocking this incident</summary>
		/// <param name="loadSpan"></param>
		/// <param name="incident"></param>
		/// <returns>
		/// A valid Schedule object is returned if the passed in incident is blocked,
		/// and the blocker has an Open ScheduleRelationship.
		/// Otherwise null is returned.
		/// </returns>
		public static Schedule GetScheduleForIncident(ScheduleLoadSpan loadSpan, Incident incident)
		{
			// Only the load span is validated here; the incident is handed to the provider as
			// given.
			ValidateLoadSpan(loadSpan, "loadSpan");

			Schedule schedule = null;
			using (ScheduleProvider provider = new ScheduleProvider())
			{
				schedule = provider.GetScheduleForIncident(loadSpan, incident);
			}
			#region Child Loads
			if (schedule.LoadSpan.BaseIncident.State == LoadSpanState.Loaded &&
				!schedule.BaseIncident.IsNew &&
				schedule.LoadSpan.BaseIncident.LoadProperties)
			{
				IncidentService.Fill(schedule.BaseIncident);
			}
			if (schedule.LoadSpan.StartStatus.State == LoadSpanState.Loaded &&
				!schedule.StartStatus.IsNew &&
				schedule.LoadSpan.StartStatus.LoadProperties)
			{
				IncidentStatusService.Fill(schedule.StartStatus);
			}
			#endregion

			return schedule;
		}

		/// <summary>Gets schedule started by given incident</summary>
		/// <param name="loadSpan"></param>
		/// <param name="incident"></param>
		/// <returns>
		/// A valid Schedule object is returned if the passed in incident is the base incident for the schedule.
		/// Null is returned otherwise
		/// </returns>
		public static Schedule GetScheduleForBaseIncident(ScheduleLoadSpan loadSpan, Incident incident)
		{
			// As in GetScheduleForIncident, the incident itself is not validated before the
			// provider call.
			ValidateLoadSpan(loadSpan, "loadSpan");

			Schedule schedule = null;
			using (ScheduleProvider provider = new ScheduleProvider())
			{
				schedule = provider.GetScheduleForBaseIncident(loadSpan, incident);
			}
			#region Child Loads
			if (schedule.LoadSpan.BaseIncident.State == LoadSpanState.Loaded &&
				!schedule.BaseIncident.IsNew &&
				schedule.LoadSpan.BaseIncident.LoadProperties)
			{
				IncidentService.Fill(schedule.BaseIncident);
			}
			if (schedule.LoadSpan.StartStatus.State == LoadSpanState.Loaded &&
				!schedule.StartStatus.IsNew &&
				schedule.LoadSpan.StartStatus.LoadProperties)
			{
				IncidentStatusService.Fill(schedule.StartStatus);
			}
			#endregion

			return schedule;
		}

		internal static void Fill(Schedule schedule)
		{
			ValidateEntity(schedule, "schedule");

			// Fill calls the provider only when the span asks for properties, and unlike Get it
			// fills no children.
			if (schedule.LoadSpan.LoadProperties)
			{
				using (ScheduleProvider provider = new ScheduleProvider())
				{
					provider.Fill(schedule);
				}
			}
		}

		public static void Save(Schedule schedule)
		{
			// Passes false as the third argument, as KnowledgeEntryService.Save does and unlike
			// Fill and Delete.
			ValidateEntity(schedule, "schedule", false);

			if (!schedule.LoadSpan.IsDirty)
			{
				return;
			}

			// For a new schedule, StartDate, ScheduleType, BaseIncident, StartStatus and
			// CloseStatus must all be assigned. They are checked in that order, so the first one
			// missing names the exception. Values themselves are never inspected, and an existing
			// schedule skips all five checks, so any dirty field goes straight to Update.
			if (schedule.IsNew)
			{
				if (schedule.LoadSpan.StartDate.State != LoadSpanState.Dirty)
				{
					throw new System.ArgumentException("The field is required and must be assigned a value.", "schedule.StartDate");
				}
			}

			if (schedule.IsNew)
			{
				if (schedule.LoadSpan.ScheduleType.State != LoadSpanState.Dirty)
				{
					throw new System.ArgumentException("The field is required and must be assigned a value.", "ScheduleType");
				}
			}

			if (schedule.IsNew)
			{
				if (schedule.LoadSpan.BaseIncident.State != LoadSpanState.Dirty)
				{
					throw new System.ArgumentException("The field is required and must be assigned a value.", "BaseIncident");
				}
			}

			if (schedule.IsNew)
			{
				if (schedule.LoadSpan.StartStatus.State != LoadSpanState.Dirty)
				{
					throw new System.ArgumentException("The field is required and must be assigned a value.", "StartStatus");
				}
			}

			if (schedule.IsNew)
			{
				if (schedule.LoadSpan.CloseStatus.State != LoadSpanState.Dirty)
				{
					throw new System.ArgumentException("The field is required and must be assigned a value.", "CloseStatus");
				}
			}

			// IsNew decides between Insert and Update, and no transaction wraps this write.
			using (ScheduleProvider provider = new ScheduleProvider())
			{
				if (schedule.IsNew)
				{
					provider.Insert(schedule);
				}
				else
				{
					provider.Update(schedule);
				}
			}

			// Runs only if the provider call returned without throwing, so a failed write keeps
			// the span dirty.
			UpdateDirtyLoadSpanStatuses(schedule.LoadSpan);
		}

		public static void Delete(Schedule schedule)
		{
			// The entity goes to the provider with no dirty check and no look at its children.
			ValidateEntity(schedule, "schedule");

			using (ScheduleProvider provider = new ScheduleProvider())
			{
				provider.Delete(schedule);
			}
		}
	}
}
