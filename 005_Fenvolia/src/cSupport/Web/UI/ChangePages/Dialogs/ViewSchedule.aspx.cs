/*
 * Shows open and suspended scheduled changes in a Telerik scheduler, with search and navigation
 * between appointments. The first load binds every such change and selects today. Show All rebinds
 * the same unfiltered list, while Search filters by the date fields or by chosen reps. The
 * search-field dropdown switches between a date panel and a rep panel, hiding the scheduler while
 * reps are picked. Previous and next links move SelectedDate to the nearest appointment day on
 * either side. Each handler that changes the search UI registers a startup call to the client
 * function HandleDateSearchTypeChange.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Web;
using Telerik.Web.UI;

namespace Fenvolia.cSupport.Web.UI.ChangePages.Dialogs
{
	public partial class ViewSchedule : LicensedPageBase
	{
		#region Methods

		protected void Page_Load(object sender, EventArgs e)
		{
			if (!IsPostBack)
			{
				ChangeLoadSpan loadSpan = new ChangeLoadSpan();
				loadSpan.ScheduleImplementationDate.Load = true;
				loadSpan.DueDate.Load = true;
				loadSpan.Number.Load = true;
				loadSpan.Reason.Load = true;
				loadSpan.Assignee.DisplayName.Load = true;

				uxScheduler_Changes.DataSource = ChangeCollectionService.GetScheduledChanges(loadSpan, ChangeStatusTypes.Open | ChangeStatusTypes.Suspended);
				uxScheduler_Changes.SelectedDate = DateTime.Now.Date;
			}
		}

		protected void uxButton_ShowAll_Click(object sender, EventArgs e)
		{
			ChangeLoadSpan loadSpan = new ChangeLoadSpan();
			loadSpan.ScheduleImplementationDate.Load = true;
			loadSpan.DueDate.Load = true;
			loadSpan.Number.Load = true;
			loadSpan.Reason.Load = true;
			loadSpan.Assignee.DisplayName.Load = true;

			uxScheduler_Changes.DataSource = ChangeCollectionService.GetScheduledChanges(loadSpan, ChangeStatusTypes.Open | ChangeStatusTypes.Suspended);
			uxScheduler_Changes.DataBind();

			ScriptManager.RegisterStartupScript(this, GetType(), "updateUI", "HandleDateSearchTypeChange();", true);
		}

		protected void uxButton_Search_Click(object sender, EventArgs e)
		{
			ChangeLoadSpan loadSpan = new ChangeLoadSpan();
			loadSpan.ScheduleImplementationDate.Load = true;
			loadSpan.DueDate.Load = true;
			loadSpan.Number.Load = true;
			loadSpan.Reason.Load = true;
			loadSpan.Assignee.DisplayName.Load = true;

			string searchField = String.Empty;
			string keywords = String.Empty;
			// The dropdown value is parsed as the integer of a ScheduledChangeCondition; int.Parse
			// throws on a non-numeric value.
			ScheduledChangeCondition searchType = (ScheduledChangeCondition)int.Parse(uxDropDownList_DateSearchType.SelectedValue);
			// An unset picker becomes DateTime.MinValue, which is passed on to
			// GetScheduledChanges.
			DateTime startDate = uxDatePicker_StartDate.SelectedDate.HasValue ? (DateTime)uxDatePicker_StartDate.SelectedDate : DateTime.MinValue;
			DateTime endDate = uxDatePicker_EndDate.SelectedDate.HasValue ? (DateTime)uxDatePicker_EndDate.SelectedDate : DateTime.MinValue;

			// In rep mode the search field comes from the dropdown and keywords become
			// comma-separated rep identifiers. Reps 4 and 9 give "4,9" after the trailing comma is
			// trimmed. The start date is reset to MinValue, but the end date keeps its picker
			// value.
			if (uxPanel_SearchReps.Visible)
			{
				searchField = uxDropDownList_SearchField.SelectedValue;
				foreach (SupportRepresentative rep in uxRepSelect.SelectedReps)
				{
					keywords += String.Format("{0},", rep.Identifier.ToString());
				}
				if (keywords.Length > 0)
				{
					keywords = keywords.TrimEnd(new char[] { ',' });
				}
		
				startDate = DateTime.MinValue;
			}

			// After each search the rep selection is emptied and the date view restored, so the
			// next search starts from dates unless the field is changed again.
			uxRepSelect.SelectedReps.Clear();
			uxPanel_SearchReps.Visible = false;

			uxScheduler_Changes.Visible = true;
			uxScheduler_Changes.DataSource = ChangeCollectionService.GetScheduledChanges(
					loadSpan,
					ChangeStatusTypes.Open | ChangeStatusTypes.Suspended,
					searchField,
					keywords,
					startDate,
					endDate,
					searchType);
			uxScheduler_Changes.DataBind();

			ScriptManager.RegisterStartupScript(this, GetType(), "updateUI", "HandleDateSearchTypeChange();", true);
		}
		
		protected void uxDropDownList_SearchField_SelectedIndexChanged(object sender, EventArgs e)
		{
			uxScheduler_Changes.Visible = true;
			// Only the exact values "ScheduledImplementationDate" and "Assignee" show a panel; any
			// other value hides both.
			uxPanel_SearchDates.Visible = uxDropDownList_SearchField.SelectedValue == "ScheduledImplementationDate";
			uxPanel_SearchReps.Visible = uxDropDownList_SearchField.SelectedValue == "Assignee";

			if (uxPanel_SearchDates.Visible)
			{
				ScriptManager.RegisterStartupScript(this, GetType(), "updateUI", "HandleDateSearchTypeChange();", true);
			}
			if (uxPanel_SearchReps.Visible)
			{
				uxScheduler_Changes.Visible = false;
			}
		}

		/// <summary>
		/// Cancel restores the date search and selects the dropdown's first entry.
		/// </summary>
		protected void uxButton_SearchRepsCancel_Click(object sender, EventArgs e)
		{
			uxScheduler_Changes.Visible = true;
			uxPanel_SearchDates.Visible = true;
			uxPanel_SearchReps.Visible = false;
			uxDropDownList_SearchField.SelectedIndex = 0;

			ScriptManager.RegisterStartupScript(this, GetType(), "updateUI", "HandleDateSearchTypeChange();", true);
		}

		protected void uxLinkButton_PreviousAppointment_Click(object sender, EventArgs e)
		{
			// Get the list of appointments and sort from last to first
			Appointment[] appointments = uxScheduler_Changes.Appointments.ToArray();
			Array.Sort(appointments, new AppointmentComparer());
			// Reversing the ascending sort gives latest-first order, so the first match found is
			// the closest earlier appointment.
			Array.Reverse(appointments);

			// Go through each appointment and jump to the first one before the currently selected date
			foreach (Appointment appointment in appointments)
			{
				// Start is converted from UTC to the scheduler's display time before comparing.
				DateTime start = uxScheduler_Changes.UtcToDisplay(appointment.Start);

				// SelectedDate is midnight, so an appointment later on the selected day does not
				// count. With 5 March selected, a 4 March 15:00 appointment matches and selects 4
				// March. With none earlier, the date stays unchanged.
				if (start < uxScheduler_Changes.SelectedDate)
				{
					uxScheduler_Changes.SelectedDate = start.Date;
					return;
				}
			}
		}

		protected void uxLinkButton_NextAppointment_Click(object sender, EventArgs e)
		{
			// Get the list of appointments and sort from first to last
			Appointment[] appointments = uxScheduler_Changes.Appointments.ToArray();
			Array.Sort(appointments, new AppointmentComparer());

			// Go through each appointment and jump to the first one after the currently selected date
			foreach (Appointment appointment in appointments)
			{
				DateTime start = uxScheduler_Changes.UtcToDisplay(appointment.Start);

				// SelectedDate is midnight, so only entries on a later day than the selected one
				// count as "after".
				if (start.Date > uxScheduler_Changes.SelectedDate.Date)
				{
					uxScheduler_Changes.SelectedDate = start.Date;
					return;
				}
			}
		}

		/// <summary>
		/// Previous and next period commands switch to scrolling overflow, and switching to day
		/// view switches to expanding; other commands keep the current setting.
		/// </summary>
		protected void uxScheduler_Changes_NavigationComplete(object sender, SchedulerNavigationCompleteEventArgs e)
		{
			RadScheduler schedulerInstance = (RadScheduler)sender;

			if (e.Command == SchedulerNavigationCommand.NavigateToPreviousPeriod || e.Command == SchedulerNavigationCommand.NavigateToNextPeriod)
			{
				schedulerInstance.OverflowBehavior = OverflowBehavior.Scroll;
			}
			else if (e.Command == SchedulerNavigationCommand.SwitchToDayView)
			{
				schedulerInstance.OverflowBehavior = OverflowBehavior.Expand;
			}
		}

		#endregion Methods 
	}

	/// <summary>
	/// Orders appointments by ascending Start. When two start together and x ends later, x sorts
	/// first; any other tie returns 0. A null argument, or one that is not an Appointment, throws
	/// InvalidOperationException.
	/// </summary>
	class AppointmentComparer : System.Collections.IComparer
	{
		#region Methods (1) 

		// Public Methods (1) 

		public int Compare(object x, object y)
		{
			Appointment app1 = x as Appointment;
			Appointment app2 = y as Appointment;

			if (app1 == null || app2 == null)
			{
				throw new InvalidOperationException("Can't compare null object(s).");
			}

			if (app1.Start < app2.Start)
				return -1;
			if (app1.Start > app2.Start)
				return 1;
			if (app1.End > app2.End)
				return -1;

			return 0;
		}

		#endregion Methods 
	}
}
