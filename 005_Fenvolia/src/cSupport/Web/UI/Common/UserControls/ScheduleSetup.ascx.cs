/*
 * Edits a change schedule in a dialog, as either a single occurrence or a recurring pattern, and
 * writes the user's entries back into a ChangeSchedule held in session state under
 * "CurrentSchedule". On the first request Page_Load fills the status lists, copies an existing
 * schedule into the controls, shows the matching pattern panel and may lock the form for users
 * without the recurring-schedule role. On postbacks the session copy is reused, so edits build up
 * on the same object. The OK button runs LoadScheduleFromUI, which sets the schedule's fields,
 * turning hour entries into minutes, and adds one line to ErrorMessage for each problem. Only when
 * no message was added does it close the dialog and raise ScheduleSet.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using mivaTix.Framework.Web;
using Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.cSupport.Web.UI.Common.userControls
{
	public class ScheduleSetup : System.Web.UI.UserControl
	{
		/// <summary>
		/// Raised by the OK handler only after LoadScheduleFromUI has added no error, and after the
		/// dialog-closing script is registered.
		/// </summary>
		public event System.EventHandler ScheduleSet;
		/// <summary>
		/// Holds lines of the form "- text\\n", where the backslash and n stay as two characters so
		/// they become line breaks inside the JavaScript alert string. A new control instance is
		/// built for each request, so this starts empty on every postback.
		/// </summary>
		private string _errorMessage = string.Empty;

		#region Controls
		protected Fenvolia.Web.UI.WebControls.FenvoliaDialog uxFenvoliaDialog_ScheduleChange;
		protected Telerik.Web.UI.RadToolTip uxRadToolTip_GenerationTimeMoreInfo;
		protected Telerik.Web.UI.RadToolTip uxRadToolTip_WarningTimeMoreInfo;
		protected Telerik.Web.UI.RadToolTip uxRadToolTip_ClosedStatusMoreInfo;
		protected System.Web.UI.WebControls.Panel uxPanel_Common;
		protected System.Web.UI.WebControls.RadioButtonList uxRadioButtonList_Occurrence;
		protected System.Web.UI.WebControls.Panel uxPanel_Single;
		protected System.Web.UI.WebControls.Label uxLabelOpenDate;
		protected Telerik.Web.UI.RadDateTimePicker uxRadDatePicker_OpenDate;
		protected System.Web.UI.WebControls.Label uxLabel_ScheduledStatus;
		protected Fenvolia.cSupport.Web.UI.WebControls.ChangeStatusDropDownList uxDropDownList_SingleOpenStatus;
		protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_SingleGenerateInterval;
		protected System.Web.UI.WebControls.Label uxLabel_SingleGenerateInterval;
		protected System.Web.UI.WebControls.TextBox uxTextBox_SingleGenerateInterval;
		protected System.Web.UI.WebControls.Image uxImage_SingleGenerateIntervalMoreInfo;
		protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_SingleWarningInterval;
		protected System.Web.UI.WebControls.Label uxLabel_SingleWarningInterval;
		protected System.Web.UI.WebControls.TextBox uxTextBox_SingleWarningInterval;
		protected System.Web.UI.WebControls.Image uxImage_SingleWarningIntervalMoreInfo;
		protected System.Web.UI.WebControls.Panel uxPanel_Recurring;
		protected System.Web.UI.WebControls.Panel uxPanel_RangeRecurrence;
		protected System.Web.UI.WebControls.Label Label4;
		protected Telerik.Web.UI.RadDateTimePicker uxRadDatePicker_StartDateRecurring;
		protected System.Web.UI.WebControls.Label Label1;
		protected Fenvolia.cSupport.Web.UI.WebControls.ChangeStatusDropDownList uxDropDownList_ReccurenceOpenStatus;
		protected System.Web.UI.WebControls.RadioButton uxRadioButton_Range_1;
		protected Telerik.Web.UI.RadDateTimePicker uxRadDatePicker_EndByDateRecurring;
		protected System.Web.UI.WebControls.RadioButton uxRadioButton_Range_0;
		protected System.Web.UI.WebControls.TextBox uxTextBox_RangeOccurrences;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div3;
		protected System.Web.UI.WebControls.Label uxLabel_ScheduledCloseStatus;
		protected Fenvolia.cSupport.Web.UI.WebControls.ChangeStatusDropDownList uxDropDownList_ScheduledCloseStatus;
		protected System.Web.UI.WebControls.Image uxImage_ClosedStatusMoreInfo;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox uxTextBox_RangeGenerate;
		protected System.Web.UI.WebControls.Image uxImage_ReccurenceGenerateIntervalMoreInfo;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox uxTextBox_RangeWarning;
		protected System.Web.UI.WebControls.Image uxImage_ReccurenceWarningIntervalMoreInfo;
		protected System.Web.UI.WebControls.Panel uxPanel_RecurrencePattern;
		protected System.Web.UI.WebControls.RadioButtonList uxRadioButtonList_Pattern;
		protected System.Web.UI.WebControls.Panel uxPanel_DailyPattern;
		protected System.Web.UI.WebControls.RadioButton uxRadioButton_Daily_0;
		protected System.Web.UI.WebControls.TextBox uxTextBox_Daily;
		protected System.Web.UI.WebControls.RadioButton uxRadioButton_Daily_1;
		protected System.Web.UI.WebControls.Panel uxPanel_WeeklyPattern;
		protected System.Web.UI.WebControls.TextBox uxTextBox_Weekly;
		protected System.Web.UI.WebControls.CheckBox uxCheckBox_Sunday;
		protected System.Web.UI.WebControls.CheckBox uxCheckBox_Monday;
		protected System.Web.UI.WebControls.CheckBox uxCheckBox_Tuesday;
		protected System.Web.UI.WebControls.CheckBox uxCheckBox_Wednesday;
		protected System.Web.UI.WebControls.CheckBox uxCheckBox_Thursday;
		protected System.Web.UI.WebControls.CheckBox uxCheckBox_Friday;
		protected System.Web.UI.WebControls.CheckBox uxCheckBox_Saturday;
		protected System.Web.UI.WebControls.Panel uxPanel_MonthlyPattern;
		protected System.Web.UI.WebControls.RadioButton uxRadioButton_Monthly_0;
		protected System.Web.UI.WebControls.TextBox uxTextBox_MonthlyDay;
		protected System.Web.UI.WebControls.TextBox uxTextBox_MonthlyMonth_0;
		protected System.Web.UI.WebControls.RadioButton uxRadioButton_Monthly_1;
		protected System.Web.UI.WebControls.DropDownList uxDropDownList_MonthlyWhen;
		protected System.Web.UI.WebControls.DropDownList uxDropDownList_MonthlyDay;
		protected System.Web.UI.WebControls.TextBox uxTextBox_MonthlyMonth_1;
		protected System.Web.UI.WebControls.Panel uxPanel_YearlyPattern;
		protected System.Web.UI.WebControls.RadioButton uxRadioButton_Yearly_0;
		protected System.Web.UI.WebControls.DropDownList uxDropDownList_YearlyMonthEvery;
		protected System.Web.UI.WebControls.TextBox uxTextBox_YearlyEveryMonthDay;
		protected System.Web.UI.WebControls.RadioButton uxRadioButton_Yearly_1;
		protected System.Web.UI.WebControls.DropDownList uxDropDownList_YearlyWhen;
		protected System.Web.UI.WebControls.DropDownList uxDropDownList_YearlyDay;
		protected System.Web.UI.WebControls.DropDownList uxDropDownList_YearlyMonthThe;
		protected System.Web.UI.UpdatePanel UpdatePanel1;
		protected System.Web.UI.WebControls.Panel uxPanel_Buttons;
		protected System.Web.UI.WebControls.Button uxButton_Ok;
		protected System.Web.UI.WebControls.Button uxButton_Cancel;
		protected System.Web.UI.WebControls.Panel uxPanel_Close;
		protected System.Web.UI.WebControls.Button uxButton_Close;
		protected Telerik.Web.UI.RadCalendar uxrc_SharedCalendar;
		protected Telerik.Web.UI.RadTimeView uxrc_SharedTimeView;
		#endregion

		#region Properties
		public string ErrorMessage
		{
			get
			{
				return _errorMessage;
			}
			set
			{
				_errorMessage = value;
			}
		}

		/// <summary>
		/// Kept in ViewState so the id survives postbacks. When ViewState has no entry, the backing
		/// field is returned, and a stored value that is not an int yields 0. It must be set before
		/// the first read of CurrentSchedule on the initial request, because that read uses it to
		/// load the schedule.
		/// </summary>
		public int SourceChangeID
		{
			get
			{
				if (ViewState["SourceChangeID"] != null)
				{
					try
					{
						_sourceChangeID = ((int)this.ViewState["SourceChangeID"]);
					}
					catch
					{
						_sourceChangeID = 0;
					}
				}
				return _sourceChangeID;
			}
			set
			{
				// Writes both the backing field and ViewState, so a read later in the same request
				// sees the value even before ViewState is saved.
				this.ViewState["SourceChangeID"] = _sourceChangeID = value;
			}
		}
		private int _sourceChangeID;

		/// <summary>
		/// On a request that is not a postback, every read rebuilds the schedule and replaces the
		/// session entry, so repeated reads during Page_Load each fetch it again. On a postback the
		/// session object is returned as is, and one is built and stored only if the entry is
		/// missing.
		/// </summary>
		public ChangeSchedule CurrentSchedule
		{
			get
			{
				try
				{
					object temp = null;
					bool requiresNewSchedule = false;
					if (!IsPostBack)
					{
						requiresNewSchedule = true;
					}
					else
					{
						temp = Session["CurrentSchedule"];
						if (temp == null)
							requiresNewSchedule = true;
					}
					if (requiresNewSchedule)
					{
						// A positive id loads the schedule tied to that change. Both statuses load
						// all their properties because LoadFieldValues selects list items by their
						// Label. An id of zero or less gives an empty new schedule instead.
						if (SourceChangeID > 0)
						{
							ChangeScheduleLoadSpan span = new ChangeScheduleLoadSpan(true);
							span.CloseStatus.LoadAllProperties();
							span.StartStatus.LoadAllProperties();
							Session["CurrentSchedule"] = temp = ChangeScheduleService.GetScheduleForBaseChange(span, new Change(SourceChangeID));
						}
						else
						{
							Session["CurrentSchedule"] = temp = new ChangeSchedule();
						}
					}
					return (ChangeSchedule)temp;
				}
				catch
				{
					// Clears the session entry before rethrowing, so the next read starts from a
					// fresh schedule rather than one stored before the failure.
					Session["CurrentSchedule"] = null;
					throw;
				}
			}
		}
		#endregion

		#region Event Handlers
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Runs on every request, full or partial. ScriptManager.GetCurrent returns null when
			// the page has no ScriptManager, so the hosting page must provide one.
			ScriptManager.GetCurrent(Page).Scripts.Add(new ScriptReference(this.ResolveClientUrl("~/Common/userControls/ScheduleSetup.ascx.js")));
			if (!IsPostBack)
			{
				// Has to run before LoadFieldValues, which selects items in these lists by text.
				FillStatusLists();

				// For a schedule that is already saved, the controls are filled and the
				// single/recurring choice is locked, so its type cannot be switched.
				if (!CurrentSchedule.IsNew)
				{
					LoadFieldValues();
					this.uxRadioButtonList_Occurrence.Enabled = false;
				}
				// Only the chosen pattern's panel shows (none on a new schedule), as when the pattern
				// is picked; before DisableUI, which reads which one is visible.
				uxRadioButtonList_Pattern_SelectedIndexChanged(this.uxRadioButtonList_Pattern, EventArgs.Empty);

				// Users without the recurring role cannot pick the occurrence type. If the
				// schedule they open is already recurring, they see it read-only.
				if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Schedule_Recurring))
				{
					this.uxRadioButtonList_Occurrence.Visible = false;
					if (CurrentSchedule.ScheduleType == ScheduleType.Recurring)
					{
						DisableUI();
					}
				}

			}

			// These limits are reapplied on every request. The end-by date cannot fall before the
			// chosen start date: with a start ten days ahead, the earliest end is that same day.
			// With no start picked, the earliest end is today.
			this.uxRadDatePicker_OpenDate.MinDate = DateTime.Today;
			this.uxRadDatePicker_StartDateRecurring.MinDate = DateTime.Today;
			this.uxRadDatePicker_EndByDateRecurring.MinDate = (this.uxRadDatePicker_StartDateRecurring.SelectedDate != null ? this.uxRadDatePicker_StartDateRecurring.SelectedDate.GetValueOrDefault() : DateTime.Today);
		}	
		#endregion

		#region Private Methods
		/// <summary>
		/// Shows a schedule read-only. It disables the shared panel and whichever of the single or
		/// recurring areas is visible, plus the visible pattern panel and all three date pickers,
		/// then swaps the OK/Cancel buttons for the Close button. It depends on the panel
		/// visibility already set by LoadFieldValues and the pattern handler.
		/// </summary>
		private void DisableUI()
		{
			this.uxPanel_Common.Enabled = false;
			if (this.uxPanel_Single.Visible)
			{
				this.uxPanel_Single.Enabled = false;
			}
			else
			{
				this.uxPanel_RecurrencePattern.Enabled = false;
				this.uxPanel_RangeRecurrence.Enabled = false;
				// Only the first visible pattern panel in this order is disabled. The pattern
				// handler leaves at most one visible.
				if (this.uxPanel_DailyPattern.Visible)
				{
					this.uxPanel_DailyPattern.Enabled = false;
				}
				else if (this.uxPanel_MonthlyPattern.Visible)
				{
					this.uxPanel_MonthlyPattern.Enabled = false;
				}
				else if (this.uxPanel_WeeklyPattern.Visible)
				{
					this.uxPanel_WeeklyPattern.Enabled = false;

				}
				else if (this.uxPanel_YearlyPattern.Visible)
				{
					this.uxPanel_YearlyPattern.Enabled = false;
				}
			}
			this.uxRadDatePicker_EndByDateRecurring.Enabled = false;
			this.uxRadDatePicker_StartDateRecurring.Enabled = false;
			this.uxRadDatePicker_OpenDate.Enabled = false;
			this.uxPanel_Buttons.Visible = false;
			this.uxPanel_Close.Visible = true;
		}

		/// <summary>
		/// Both open-status lists get the same query for Open statuses, and the close list gets
		/// Closed statuses. The span loads each status's Label and Type, which the lists need for
		/// display and for the matching done in LoadFieldValues.
		/// </summary>
		private void FillStatusLists()
		{
			ChangeStatusLoadSpan span = new ChangeStatusLoadSpan(false);
			span.Label.Load = true;
			span.Type.Load = true;
			this.uxDropDownList_SingleOpenStatus.DataSource = Fenvolia.cSupport.Services.ChangeStatusCollectionService.Get(span, ChangeStatusTypes.Open, false, true);
			this.uxDropDownList_SingleOpenStatus.DataBind();
			this.uxDropDownList_ReccurenceOpenStatus.DataSource = Fenvolia.cSupport.Services.ChangeStatusCollectionService.Get(span, ChangeStatusTypes.Open, false, true);
			this.uxDropDownList_ReccurenceOpenStatus.DataBind();
			this.uxDropDownList_ScheduledCloseStatus.DataSource = Fenvolia.cSupport.Services.ChangeStatusCollectionService.Get(span, ChangeStatusTypes.Closed, false, true);
			this.uxDropDownList_ScheduledCloseStatus.DataBind();
		}

		#endregion

		#region UI Event Handlers
		protected void uxButton_Ok_Click(object sender, EventArgs e)
		{
			// The session schedule is updated even when errors are found, because each valid field
			// is written as it is read. The dialog then stays open so the user can correct the
			// entries.
			LoadScheduleFromUI();
			if (this.ErrorMessage.Length > 0)
			{
				// ErrorMessage is placed inside a double-quoted JavaScript string, and its \\n
				// sequences turn into line breaks in the alert.
				ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "returnError", "alert(\"Enter the following to complete the schedule:\\n" + ErrorMessage + "\")", true);
				return;
			}
			// Close the popup of ScheduleChangeDialog control.
			ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "closeScheduleDialog", "FenvoliaDialog.close(dialog_ScheduleChange_ClientID);", true);
			if (ScheduleSet != null)
			{
				ScheduleSet(this, new EventArgs());
			}
		}

		/// <summary>
		/// Shows only the panel of the selected pattern item, taking items in the order daily,
		/// weekly, monthly, yearly. When no item is selected, all four panels are hidden.
		/// </summary>
		protected void uxRadioButtonList_Pattern_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.uxPanel_DailyPattern.Visible = uxRadioButtonList_Pattern.Items[0].Selected;
			this.uxPanel_WeeklyPattern.Visible = uxRadioButtonList_Pattern.Items[1].Selected;
			this.uxPanel_MonthlyPattern.Visible = uxRadioButtonList_Pattern.Items[2].Selected;
			this.uxPanel_YearlyPattern.Visible = uxRadioButtonList_Pattern.Items[3].Selected;

		}

		#endregion

		#region Private Functions
		/// <summary>
		/// Copies every control into CurrentSchedule and adds an ErrorMessage line for each missing
		/// or invalid entry. Blank optional fields and failed parses leave the schedule's earlier
		/// value in place. Text hours are stored as whole minutes.
		/// </summary>
		private void LoadScheduleFromUI()
		{
			// Records whether the picked start date differs from the stored one. The check against
			// today's date below applies only then, so an existing schedule whose start has passed
			// can be saved without changing it. startDateIssue prevents a second message when the
			// date could not be read at all.
			bool changeStartDate = false;
			bool startDateIssue = false;
			double parsedHours;
			int parsedCount;
			// The close status is applied for both single and recurring schedules.
			CurrentSchedule.CloseStatus = new ChangeStatus(this.uxDropDownList_ScheduledCloseStatus.SelectedChangeStatus.Identifier);
			// "1" selects a single schedule. Any other value, including no selection, is treated
			// as recurring.
			if (this.uxRadioButtonList_Occurrence.SelectedValue == "1")
			{

				CurrentSchedule.ScheduleType = ScheduleType.Single;
				// A single schedule is stored as Daily with all three data fields zeroed.
				CurrentSchedule.RecurrenceType = RecurrenceType.Daily;
				try
				{
				    // SelectedDate.Value throws when no date is picked, and the catch turns that
				    // into a message. The comparison includes the time of day.
				    changeStartDate = CurrentSchedule.StartDate != this.uxRadDatePicker_OpenDate.SelectedDate.Value;
					CurrentSchedule.StartDate = this.uxRadDatePicker_OpenDate.SelectedDate.Value;
				}
				catch
				{
					startDateIssue = true;
					ErrorMessage += "- A valid open date. It must be on or after today's date.\\n";
					
				}
				// The warning time is optional, and a blank box keeps the previous
				// WarningInterval, which is 0 on a new schedule. Hours become rounded minutes:
				// "1.5" gives 90 and "2" gives 120. The parse uses the current culture.
				if (!string.IsNullOrEmpty(this.uxTextBox_SingleWarningInterval.Text.Trim()) && double.TryParse(this.uxTextBox_SingleWarningInterval.Text.Trim(), out parsedHours))
				{
					CurrentSchedule.WarningInterval = ((int)(Math.Round(parsedHours * 60, 0)));
				}
				else if (!string.IsNullOrEmpty(this.uxTextBox_SingleWarningInterval.Text.Trim()))
				{
					this.ErrorMessage += "- A warning time.\\n";
				}
				// The generation time is required and must be zero or more, so "-1", "abc" and a
				// blank box all add a message.
				if (!string.IsNullOrEmpty(this.uxTextBox_SingleGenerateInterval.Text.Trim())
					&& double.TryParse(this.uxTextBox_SingleGenerateInterval.Text.Trim(), out parsedHours) && parsedHours >= 0)
				{
					CurrentSchedule.GenerationInterval = ((int)(Math.Round(parsedHours * 60, 0)));
				}
				else
				{
					this.ErrorMessage += "- A generation time.\\n";
				}
				// Compares minutes. When the warning time is blank, the value kept from before is
				// compared, and a warning equal to the generation time passes.
				if (CurrentSchedule.WarningInterval > CurrentSchedule.GenerationInterval)
				{
					this.ErrorMessage += "- A warning time. It must be less than the generation time.\\n";
				}
				CurrentSchedule.ScheduleData1 = 0;
				CurrentSchedule.ScheduleData2 = 0;
				CurrentSchedule.ScheduleData3 = 0;
				CurrentSchedule.StartStatus = new ChangeStatus(this.uxDropDownList_SingleOpenStatus.SelectedChangeStatus.Identifier);
			}
			else
			{
				CurrentSchedule.ScheduleType = ScheduleType.Recurring;
				CurrentSchedule.StartStatus = new ChangeStatus(this.uxDropDownList_ReccurenceOpenStatus.SelectedChangeStatus.Identifier);
				if (!string.IsNullOrEmpty(this.uxTextBox_RangeWarning.Text.Trim()) && double.TryParse(this.uxTextBox_RangeWarning.Text.Trim(), out parsedHours))
				{
					CurrentSchedule.WarningInterval = ((int)(Math.Round(parsedHours * 60, 0)));
				}
				else if (!string.IsNullOrEmpty(this.uxTextBox_RangeWarning.Text.Trim()))
				{
					this.ErrorMessage += "- A warning time.\\n";
				}
				try
				{
				    changeStartDate = CurrentSchedule.StartDate != this.uxRadDatePicker_StartDateRecurring.SelectedDate.Value;
                    CurrentSchedule.StartDate = this.uxRadDatePicker_StartDateRecurring.SelectedDate.Value;
				}
				catch
				{
					startDateIssue = true;
					ErrorMessage += "- A valid start date. It must be on or after today's date.\\n";
				}
				if (!string.IsNullOrEmpty(this.uxTextBox_RangeGenerate.Text.Trim()) 
					 && double.TryParse(this.uxTextBox_RangeGenerate.Text.Trim(), out parsedHours) && parsedHours >= 0)
				{
					CurrentSchedule.GenerationInterval = ((int)(Math.Round(parsedHours * 60, 0)));
				}
				else
				{
					this.ErrorMessage += "- A generation time.\\n";
				}
				if (CurrentSchedule.WarningInterval > CurrentSchedule.GenerationInterval)
				{
					this.ErrorMessage += "- A warning time. It must be less than the generation time.\\n";
				}
				// Range_0 is the "end after N occurrences" form. EndDate is set to
				// DateTime.MinValue as the "no end date" marker that LoadFieldValues reads to
				// choose this option again.
				if (this.uxRadioButton_Range_0.Checked)
				{
					CurrentSchedule.EndDate = DateTime.MinValue;
					try
					{
						// int.Parse throws on non-numeric or overflowing text, which the catch
						// reports. A count below 1, such as "0", adds the message but is still
						// stored.
						if (int.Parse(this.uxTextBox_RangeOccurrences.Text.Trim()) < 1)
						{
							this.ErrorMessage += "- The number of occurrences in the End After field.\\n";
						}
						CurrentSchedule.EndAfterOcc = (int.Parse(this.uxTextBox_RangeOccurrences.Text.Trim()));
					}
					catch
					{
						this.ErrorMessage += "- The number of occurrences in the End After field.\\n";
					}
				}
				else
				{
					// The end-by form clears the occurrence count. The dates are compared without
					// time, so an end on the start day is accepted.
					CurrentSchedule.EndAfterOcc = 0;
					try
					{
                        CurrentSchedule.EndDate = this.uxRadDatePicker_EndByDateRecurring.SelectedDate.Value;
                        if (CurrentSchedule.EndDate.Date < CurrentSchedule.StartDate.Date)
                        {
                            this.ErrorMessage += "- A valid end date. It must be after the start date.\\n";
                        }
					}
					catch
					{
						this.ErrorMessage += "- A valid end date. It must be after the start date.\\n";
					}
				}

				// Daily pattern. Daily_0 means every N days and stores N in ScheduleData1, which
				// must be 1 or more. The other daily choice stores 0 there, and LoadFieldValues
				// uses that 0 to select it again.
				if (this.uxRadioButtonList_Pattern.SelectedValue == "1")
				{
					if (this.uxRadioButton_Daily_0.Checked)
					{
						if (!string.IsNullOrEmpty(this.uxTextBox_Daily.Text.Trim()) && int.TryParse(this.uxTextBox_Daily.Text.Trim(), out parsedCount) && parsedCount >= 1)
						{
							CurrentSchedule.RecurrenceType = RecurrenceType.Daily;
							CurrentSchedule.ScheduleData1 = parsedCount;
							CurrentSchedule.ScheduleData2 = 0;
							CurrentSchedule.ScheduleData3 = 0;
						}
						else
						{
							this.ErrorMessage += "- A recurring day count.\\n";
						}

					}
					else
					{
						CurrentSchedule.RecurrenceType = RecurrenceType.Daily;
						CurrentSchedule.ScheduleData1 = 0;
						CurrentSchedule.ScheduleData2 = 0;
						CurrentSchedule.ScheduleData3 = 0;
					}


				}
				else if (this.uxRadioButtonList_Pattern.SelectedValue == "2")
				{
					// ScheduleData1 holds the week interval, and ScheduleData2 holds the chosen
					// days as bits: Sunday 1, Monday 2, Tuesday 4, Wednesday 8, Thursday 16,
					// Friday 32, Saturday 64. Monday, Wednesday and Friday give 2+8+32 = 42.
					// LoadFieldValues reads the value back through the WeekDays flags.
					int data2 = 0;
					if (!string.IsNullOrEmpty(this.uxTextBox_Weekly.Text.Trim()) && int.TryParse(this.uxTextBox_Weekly.Text.Trim(), out parsedCount) && parsedCount >= 1)
					{
						CurrentSchedule.ScheduleData1 = parsedCount;

					}
					else
					{
						this.ErrorMessage += "- A recurring week count.\\n";
					}
					// Having no day ticked adds a message, but the mask of 0 is still stored.
					if (!this.uxCheckBox_Sunday.Checked && !this.uxCheckBox_Monday.Checked
						 && !this.uxCheckBox_Tuesday.Checked && !this.uxCheckBox_Wednesday.Checked
						 && !this.uxCheckBox_Thursday.Checked && !this.uxCheckBox_Friday.Checked
						 && !this.uxCheckBox_Saturday.Checked)
					{
						ErrorMessage += "- A day (Sun-Sat) for the recurring week count.\\n";
					}
					if (this.uxCheckBox_Sunday.Checked)
					{
						data2++;
					}
					if (this.uxCheckBox_Monday.Checked)
					{
						data2 += 2;
					}
					if (this.uxCheckBox_Tuesday.Checked)
					{
						data2 += 4;
					}
					if (this.uxCheckBox_Wednesday.Checked)
					{
						data2 += 8;
					}
					if (this.uxCheckBox_Thursday.Checked)
					{
						data2 += 16;
					}
					if (this.uxCheckBox_Friday.Checked)
					{
						data2 += 32;
					}
					if (this.uxCheckBox_Saturday.Checked)
					{
						data2 += 64;
					}
					CurrentSchedule.RecurrenceType = RecurrenceType.Weekly;
					CurrentSchedule.ScheduleData2 = data2;
					CurrentSchedule.ScheduleData3 = 0;
				}
				else if (this.uxRadioButtonList_Pattern.SelectedValue == "3")
				{
					// Monthly has two forms, told apart by ScheduleData3. The first stores day N
					// of every M months as Data1=N, Data2=M and Data3=0. The second stores the two
					// dropdown values and the month interval, which must be at least 1, in Data3.
					// LoadFieldValues picks the first form when Data3 is 0 or less.
					CurrentSchedule.RecurrenceType = RecurrenceType.Monthly;
					if (this.uxRadioButton_Monthly_0.Checked)
					{
						if (!string.IsNullOrEmpty(this.uxTextBox_MonthlyDay.Text.Trim()) && int.TryParse(this.uxTextBox_MonthlyDay.Text.Trim(), out parsedCount) && parsedCount >= 1)
						{
							CurrentSchedule.ScheduleData1 = parsedCount;
						}
						else
						{
							this.ErrorMessage += "- A day (1-31) for the recurring month count.\\n";
						}
						if (!string.IsNullOrEmpty(this.uxTextBox_MonthlyMonth_0.Text.Trim()) && int.TryParse(this.uxTextBox_MonthlyMonth_0.Text.Trim(), out parsedCount) && parsedCount >= 1)
						{
							CurrentSchedule.ScheduleData2 = parsedCount;
						}
						else
						{
							this.ErrorMessage += "- A recurring month count.\\n";
						}
						CurrentSchedule.ScheduleData3 = 0;
					}
					else
					{
						if (!string.IsNullOrEmpty(this.uxTextBox_MonthlyMonth_1.Text.Trim()) && int.TryParse(this.uxTextBox_MonthlyMonth_1.Text.Trim(), out parsedCount) && parsedCount >= 1)
						{
							// Dropdown values are read with int.Parse, so every item in these
							// lists must have an integer value.
							CurrentSchedule.ScheduleData1 = int.Parse(this.uxDropDownList_MonthlyWhen.SelectedValue);
							CurrentSchedule.ScheduleData2 = int.Parse(this.uxDropDownList_MonthlyDay.SelectedValue);
							CurrentSchedule.ScheduleData3 = parsedCount;
						}
						else
						{
							this.ErrorMessage += "- A recurring month count.\\n";
						}
					}

				}
				else
				{
					// Any pattern value other than "1" to "3", including no selection, is handled
					// as yearly. As with monthly, Data3 of 0 marks the first form (month from a
					// dropdown plus a day number of 1 or more). A positive Data3 marks the second
					// form, which takes all three values from dropdowns.
					CurrentSchedule.RecurrenceType = RecurrenceType.Yearly;
					if (this.uxRadioButton_Yearly_0.Checked)
					{
						if (!string.IsNullOrEmpty(this.uxTextBox_YearlyEveryMonthDay.Text.Trim()) && int.TryParse(this.uxTextBox_YearlyEveryMonthDay.Text.Trim(), out parsedCount) && parsedCount >= 1)
						{
							CurrentSchedule.ScheduleData1 = int.Parse(this.uxDropDownList_YearlyMonthEvery.SelectedValue);
							CurrentSchedule.ScheduleData2 = parsedCount;
							CurrentSchedule.ScheduleData3 = 0;
						}
						else
						{
							this.ErrorMessage += "- A day (1-31) for the specified month in the yearly recurrence pattern.\\n";
						}
					}
					else
					{
						CurrentSchedule.ScheduleData1 = int.Parse(this.uxDropDownList_YearlyWhen.SelectedValue);
						CurrentSchedule.ScheduleData2 = int.Parse(this.uxDropDownList_YearlyDay.SelectedValue);
						CurrentSchedule.ScheduleData3 = int.Parse(this.uxDropDownList_YearlyMonthThe.SelectedValue);
					}
				}

			}
			// The check against today's date runs only for a start date that changed and was read
			// successfully. It compares calendar dates, so any time on today's date passes.
			if (changeStartDate && !startDateIssue)
			{
				if (CurrentSchedule.StartDate.Date < DateTime.Now.Date)
				{
					if (CurrentSchedule.ScheduleType == ScheduleType.Single)
					{
						ErrorMessage += "- A valid open date. It must be on or after today’s date.";
					}
					else
					{
						ErrorMessage += "- A valid start date. It must be on or after today’s date.";
					}
				}
			}
			// When the schedule's load span reports it as dirty, its run state is reset so it
			// counts occurrences from zero again: no occurrences so far, no last occurrence date,
			// and not completed.
			if (CurrentSchedule.LoadSpan.IsDirty)
			{
				CurrentSchedule.OccurrenceCount = 0;
				CurrentSchedule.LastOccurrenceDate = DateTime.MinValue;
				CurrentSchedule.ScheduleCompleted = false;
			}
		}

		/// <summary>
		/// Copies the session schedule into the controls, reversing the encoding used by
		/// LoadScheduleFromUI. FindByValue and FindByText return null when nothing matches, so each
		/// stored type, status label and dropdown value must exist in its list, or setting Selected
		/// throws. FillStatusLists must run first.
		/// </summary>
		private void LoadFieldValues()
		{
			this.uxRadioButtonList_Occurrence.ClearSelection();
			// The occurrence item is chosen by the integer value of ScheduleType.
			this.uxRadioButtonList_Occurrence.Items.FindByValue(((int)this.CurrentSchedule.ScheduleType).ToString()).Selected = true;
			this.uxPanel_Recurring.Visible = (CurrentSchedule.ScheduleType == ScheduleType.Recurring);
			this.uxPanel_Single.Visible = (CurrentSchedule.ScheduleType == ScheduleType.Single);
			// Both open-status lists are set, so the right status is already selected whichever
			// area is shown.
			this.uxDropDownList_SingleOpenStatus.Items.FindByText(CurrentSchedule.StartStatus.Label).Selected = true;
			this.uxDropDownList_ReccurenceOpenStatus.Items.FindByText(CurrentSchedule.StartStatus.Label).Selected = true;
			// Minutes back to hours for the text boxes: 90 gives "1.5". ToString uses the current
			// culture, the same culture TryParse uses when the value is read back.
			double generateTime = ((double)(CurrentSchedule.GenerationInterval) / 60);
			double warningTime = ((double)(CurrentSchedule.WarningInterval) / 60);
			this.uxDropDownList_ScheduledCloseStatus.Items.FindByText(CurrentSchedule.CloseStatus.Label).Selected = true;
			// The pattern item is chosen by the integer value of RecurrenceType. A single schedule
			// is stored as Daily, so its daily item is selected too.
			foreach (ListItem li in this.uxRadioButtonList_Pattern.Items)
			{
				if (li.Value == ((int)CurrentSchedule.RecurrenceType).ToString())
				{
					li.Selected = true;
				}
				else
				{
					li.Selected = false;
				}
			}
			if (CurrentSchedule.ScheduleType == ScheduleType.Recurring)
			{
				this.uxTextBox_RangeWarning.Text = warningTime.ToString();
				this.uxTextBox_RangeGenerate.Text = generateTime.ToString();
				this.uxRadDatePicker_StartDateRecurring.SelectedDate = CurrentSchedule.StartDate;
				// An end date of DateTime.MinValue is the "end after occurrences" marker, so the
				// occurrence count is shown instead of a date.
				if (CurrentSchedule.EndDate != DateTime.MinValue)
				{
					this.uxRadDatePicker_EndByDateRecurring.SelectedDate = CurrentSchedule.EndDate;
					this.uxRadioButton_Range_1.Checked = true;
				}
				else
				{
					this.uxTextBox_RangeOccurrences.Text =  CurrentSchedule.EndAfterOcc.ToString();
					this.uxRadioButton_Range_0.Checked = true;
				}

				switch ((int)CurrentSchedule.RecurrenceType)
				{
					case RecurrenceType.Daily:
						// A positive ScheduleData1 is the "every N days" interval. A value of 0
						// selects the other daily option.
						if (CurrentSchedule.ScheduleData1 > 0)
						{
							this.uxRadioButton_Daily_0.Checked = true;
							this.uxTextBox_Daily.Text = CurrentSchedule.ScheduleData1.ToString();
						}
						else
						{
							this.uxRadioButton_Daily_1.Checked = true;
						}
						break;

					case RecurrenceType.Weekly:
						this.uxTextBox_Weekly.Text = CurrentSchedule.ScheduleData1.ToString();
						// Each day flag found in the stored mask ticks its box. Boxes for the
						// other days are left as they are.
						WeekDays weeks = (WeekDays)CurrentSchedule.ScheduleData2;
						if ((weeks & WeekDays.Sunday) > 0)
						{
							this.uxCheckBox_Sunday.Checked = true;
						}
						if ((weeks & WeekDays.Monday) > 0)
						{
							this.uxCheckBox_Monday.Checked = true;
						}
						if ((weeks & WeekDays.Tuesday) > 0)
						{
							this.uxCheckBox_Tuesday.Checked = true;
						}
						if ((weeks & WeekDays.Wednesday) > 0)
						{
							this.uxCheckBox_Wednesday.Checked = true;
						}
						if ((weeks & WeekDays.Thursday) > 0)
						{
							this.uxCheckBox_Thursday.Checked = true;
						}
						if ((weeks & WeekDays.Friday) > 0)
						{
							this.uxCheckBox_Friday.Checked = true;
						}
						if ((weeks & WeekDays.Saturday) > 0)
						{
							this.uxCheckBox_Saturday.Checked = true;
						}
						break;

					case RecurrenceType.Monthly:
						// A ScheduleData3 of 0 or less marks the day-of-month form. A positive
						// value is the month interval of the dropdown form.
						if (CurrentSchedule.ScheduleData3 <= 0)
						{
							this.uxRadioButton_Monthly_0.Checked = true;
							this.uxTextBox_MonthlyDay.Text = CurrentSchedule.ScheduleData1.ToString();
							this.uxTextBox_MonthlyMonth_0.Text = CurrentSchedule.ScheduleData2.ToString();
						}
						else
						{
							// Selections are cleared before FindByValue so only the stored item
							// ends up selected in each dropdown.
							this.uxDropDownList_MonthlyWhen.ClearSelection();
							this.uxDropDownList_MonthlyDay.ClearSelection();
							this.uxRadioButton_Monthly_1.Checked = true;
							this.uxDropDownList_MonthlyWhen.Items.FindByValue(CurrentSchedule.ScheduleData1.ToString()).Selected = true;
							this.uxDropDownList_MonthlyDay.Items.FindByValue(CurrentSchedule.ScheduleData2.ToString()).Selected = true;
							this.uxTextBox_MonthlyMonth_1.Text = CurrentSchedule.ScheduleData3.ToString();
						}
						break;

					case RecurrenceType.Yearly:
						// The same Data3 rule as monthly: 0 or less is the month-and-day form, and
						// a positive value is the month of the three-dropdown form.
						if (CurrentSchedule.ScheduleData3 <= 0)
						{
							uxDropDownList_YearlyMonthEvery.ClearSelection();
							this.uxRadioButton_Yearly_0.Checked = true;
							this.uxDropDownList_YearlyMonthEvery.Items.FindByValue(CurrentSchedule.ScheduleData1.ToString()).Selected = true;
							this.uxTextBox_YearlyEveryMonthDay.Text = CurrentSchedule.ScheduleData2.ToString();
						}
						else
						{
							uxDropDownList_YearlyWhen.ClearSelection();
							this.uxDropDownList_YearlyMonthThe.ClearSelection();
							this.uxDropDownList_YearlyDay.ClearSelection();
							this.uxRadioButton_Yearly_1.Checked = true;
							this.uxDropDownList_YearlyWhen.Items.FindByValue(CurrentSchedule.ScheduleData1.ToString()).Selected = true;
							this.uxDropDownList_YearlyDay.Items.FindByValue(CurrentSchedule.ScheduleData2.ToString()).Selected = true;
							this.uxDropDownList_YearlyMonthThe.Items.FindByValue(CurrentSchedule.ScheduleData3.ToString()).Selected = true;
						}
						break;
				}
			}
			else
			{
				// A single schedule fills only its open date and its two interval boxes. The
				// recurring controls keep their markup defaults.
				this.uxRadDatePicker_OpenDate.SelectedDate = CurrentSchedule.StartDate;
				this.uxTextBox_SingleWarningInterval.Text = warningTime.ToString();
				this.uxTextBox_SingleGenerateInterval.Text = generateTime.ToString();
			}

		}
		#endregion
	}
}
