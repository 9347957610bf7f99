/*
 * Reads, fills, saves and deletes schedule relationships through ScheduleRelationshipProvider,
 * opening one provider per call. Get also fills the parent and child incidents in place through
 * IncidentService. Save requires both ends to be assigned before it writes.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	public class ScheduleRelationshipService : ServiceBase
	{
		private ScheduleRelationshipService()
		{
		}

		public static ScheduleRelationship Get(int identifier, ScheduleRelationshipLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ScheduleRelationship scheduleRelationship = null;
			using (ScheduleRelationshipProvider provider = new ScheduleRelationshipProvider())
			{
				scheduleRelationship = provider.Get(identifier, loadSpan);
			}
			#region Child Loads
			// Parent and Child pass the same three-part test: state Loaded, not new, and
			// properties requested. Each is filled on its own, so one can load while the other
			// does not.
			if (scheduleRelationship.LoadSpan.Parent.State == LoadSpanState.Loaded &&
				!scheduleRelationship.Parent.IsNew &&
				scheduleRelationship.LoadSpan.Parent.LoadProperties)
			{
				IncidentService.Fill(scheduleRelationship.Parent);
			}
			if (scheduleRelationship.LoadSpan.Child.State == LoadSpanState.Loaded &&
				!scheduleRelationship.Child.IsNew &&
				scheduleRelationship.LoadSpan.Child.LoadProperties)
			{
				IncidentService.Fill(scheduleRelationship.Child);
			}
			#endregion

			return scheduleRelationship;
		}

		internal static void Fill(ScheduleRelationship scheduleRelationship)
		{
			ValidateEntity(scheduleRelationship, "scheduleRelationship");

			if (scheduleRelationship.LoadSpan.LoadProperties)
			{
				using (ScheduleRelationshipProvider provider = new ScheduleRelationshipProvider())
				{
					provider.Fill(scheduleRelationship);
				}
			}
		}

		public static void Save(ScheduleRelationship scheduleRelationship)
		{
			ValidateEntity(scheduleRelationship, "scheduleRelationship", false);

			if (!scheduleRelationship.LoadSpan.IsDirty)
			{
				return;
			}

			// These checks apply to updates as well as inserts, so every save needs both Parent
			// and Child marked Dirty. Changing only another field on a stored relationship
			// therefore throws ArgumentException for Parent.
			if (scheduleRelationship.LoadSpan.Parent.State != LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "Parent");
			}
			if (scheduleRelationship.LoadSpan.Child.State != LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "Child");
			}

			using (ScheduleRelationshipProvider provider = new ScheduleRelationshipProvider())
			{
				if (scheduleRelationship.IsNew)
				{
					provider.Insert(scheduleRelationship);
				}
				else
				{
					provider.Update(scheduleRelationship);
				}
			}

			// Reset only after the provider write returns without throwing.
			UpdateDirtyLoadSpanStatuses(scheduleRelationship.LoadSpan);
		}

		public static void Delete(ScheduleRelationship scheduleRelationship)
		{
			ValidateEntity(scheduleRelationship, "scheduleRelationship");

			using (ScheduleRelationshipProvider provider = new ScheduleRelationshipProvider())
			{
				provider.Delete(scheduleRelationship);
			}
		}
	}
}
