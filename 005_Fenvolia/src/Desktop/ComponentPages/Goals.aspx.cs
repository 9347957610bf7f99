/*
 * Shows the current support representative's goals in an editable grid on a portal component page,
 * with a button that swaps the grid for a configuration panel. The grid's ObjectDataSource calls
 * the static Select with a rep id added in the Selecting handler. After an add click, the Selected
 * handler puts a blank goal first and DataBound opens that row for editing. DataBound also formats
 * dates and highlights overdue goals that are not finished. RowUpdating and RowDeleting write
 * changes through RepGoalService, and the matching -ed handlers rebind the grid. The add flag
 * lives only for one request, so the blank row appears only in the response to the add click.
 */
namespace Fenvolia.Desktop.ComponentPages
{
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Web;

    using Fenvolia.cSupport.Data;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.Collections;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Entities.LoadSpans.Generated;
    using Fenvolia.cSupport.Services;
    using Fenvolia.Desktop.UserControls;
    using Fenvolia.cSupport.Web;
    using Fenvolia.cSupport.Web.UI;
    using Fenvolia.Web;
    using Proxy = Fenvolia.cSupport.Data.Proxy;

    public partial class Goals : LicensedPageBase
    {
        /// <summary>
        /// Set by the add click and read later in the same request by the Selected and DataBound
        /// handlers; a new page instance starts it at false on every request.
        /// </summary>
        bool _addGoal = false;
        /// <summary>
        /// Set from the IsConfigured query value on the first request only, and cleared once the
        /// configuration panel has been opened.
        /// </summary>
        bool showConfiguration;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The portal id is copied into a hidden input so that the configuration handler can
            // parse it from there on every request.
            this.uxHidden_PortalId.Value = Request.QueryString["PortalId"];

            if (!Page.IsPostBack && !string.IsNullOrEmpty(HttpUtility.UrlDecode(Request.QueryString["IsConfigured"])))
            {
                showConfiguration = bool.Parse(HttpUtility.UrlDecode(Request.QueryString["IsConfigured"]));
            }

            if (!Page.IsPostBack && !string.IsNullOrEmpty(HttpUtility.UrlDecode(Request.QueryString["IsConfigured"])))
            {
                this.showConfiguration = bool.Parse(HttpUtility.UrlDecode(Request.QueryString["IsConfigured"]));
            }

            // Any non-empty FullScreen value selects the full-screen layout, whatever its content.
            if (!string.IsNullOrEmpty(Request.QueryString["FullScreen"]))
            {
                this.uxggv_Goals.PageSize = 20;

                // Starts from a span built with false and turns on only Name, so the title lookup
                // asks only for the component name.
                PortalComponentLoadSpan span = new PortalComponentLoadSpan(false);
                span.Name.Load = true;

                Page.Title = PortalComponentService.Get(int.Parse(this.uxHidden_PortalId.Value), span).Name;
            }
            else
            {
                // For example, Height=2 gives 12 rows per page, while Height=1 or any other number
                // gives 5.
                this.uxggv_Goals.PageSize = int.Parse(Request.QueryString["Height"]) == 2 ? 12 : 5;
            }

            if (this.showConfiguration)
            {
                // Reuses the button handler, which toggles, so this opens the panel only while it
                // is still hidden at this point.
                this.uxButton_Configuration_Click(new object(), new EventArgs());

                this.showConfiguration = false;
            }

        }

        /// <summary>
        /// Showing configuration hides both the add link and the grid and passes the parsed portal
        /// id before ToggleConfiguration runs; the second click hides the panel and shows both
        /// again.
        /// </summary>
        protected void uxButton_Configuration_Click(object sender, EventArgs e)
        {
            if (!this.uxConfiguration.Visible)
            {
                this.uxConfiguration.Visible = true;
                this.uxLinkButton_AddProduct.Visible = uxggv_Goals.Visible = false;
                this.uxConfiguration.PortalId = int.Parse(this.uxHidden_PortalId.Value);
                this.uxConfiguration.ToggleConfiguration();
            }
            else
            {
                this.uxConfiguration.Visible = false;
                this.uxLinkButton_AddProduct.Visible = uxggv_Goals.Visible = true;
            }
        }

        protected void uxLinkButton_AddGoal_Click(object sender, EventArgs e)
        {
            _addGoal = true;
            // Rebinding runs Select, then the Selected handler, then DataBound, and the last two
            // both read the flag set just above.
            uxggv_Goals.DataBind();
        }



        /// <summary>
        /// Loads only the listed goal fields and the rep's display name; a null or empty sort
        /// expression keeps the order the service returned.
        /// </summary>
        public static RepGoalCollection Select(int repId, string sortExpression)
        {
            RepGoalLoadSpan span = new RepGoalLoadSpan(false);
            span.ActualFinishDate.Load = true;
            span.CreatedDate.Load = true;
            span.DeadlineDate.Load = true;
            span.Goal.Load = true;
            span.SupportRepresentative.DisplayName.Load = true;

            RepGoalCollection goals = RepGoalCollectionService.GetGoalsForRep(span, new SupportRepresentative(repId));

            if (!string.IsNullOrEmpty(sortExpression))
            {
                goals.Sort(sortExpression);
            }

            return goals;
        }

        public static void Update(int identifier, DateTime ActualFinishDate)
        {

        }

        public static void Delete(int Identifier, DateTime ActualFinishDate)
        {

        }

        protected void uxObjectDataSource_Goals_Selected(object sender, ObjectDataSourceStatusEventArgs e)
        {
            if (_addGoal && e.ReturnValue is RepGoalCollection)
            {
                RepGoalCollection repGoals = (RepGoalCollection)e.ReturnValue;

                // For example, a goal created on the 1st gets a deadline on the 8th. Putting it at
                // index 0 makes it the row that DataBound switches into edit mode.
                RepGoal goal = new RepGoal();
                goal.CreatedDate = DateTime.Now;
                goal.DeadlineDate = goal.CreatedDate.AddDays(7);

                repGoals.Insert(0, goal);
            }
        }

        protected void uxObjectDataSource_RepGoals_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {

            // Adds repId from the current proxy rep only when no repId parameter is already
            // present.
            if (!e.InputParameters.Contains("repId"))
            {
                e.InputParameters.Add("repId", Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
            }
        }

        protected void uxggv_Goals_DataBound(object sender, EventArgs e)
        {
            if (_addGoal == true)
            {
                // The prepended blank goal is always row 0, so that row is the one opened for
                // editing.
                this.uxggv_Goals.EditIndex = 0;
            }

            // GridView row states are flags, so an alternating row in edit mode carries both
            // Alternate and Edit. These two values let the checks below match display rows and
            // edit rows on either stripe.
            DataControlRowState noAlternateStyle = DataControlRowState.Alternate;
            DataControlRowState noAlternateEdit = DataControlRowState.Alternate | DataControlRowState.Edit;

            foreach (GridViewRow row in (sender as GridView).Rows)
            {

                if (row.RowType == DataControlRowType.DataRow && (row.RowState == DataControlRowState.Normal || row.RowState == noAlternateStyle))
                {
                    //Format created date
                    Label item = row.FindControl("uxLabel_CreatedDateItemTemplate") as Label;
                    try
                    {
                        // If the label text does not parse as a date, the empty catch leaves it as
                        // it was.
                        item.Text = DateFormatter.FormatDate(DateTime.Parse(item.Text), DateFormat.ShortDate);
                    }
                    catch { }
                    //Format deadline
                    item = row.FindControl("uxLabel_DeadlineDateItemTemplate") as Label;
                    // An unset ActualFinishDate is DateTime.MinValue, so any other value means the
                    // goal is finished.
                    bool finished = DateTime.Parse((sender as GridView).DataKeys[row.RowIndex].Values["ActualFinishDate"].ToString()) != DateTime.MinValue;
                    try
                    {
                        item.Text = DateTime.Parse(item.Text).Date.ToShortDateString();
                        // Today is formatted and parsed again, which drops the time of day. For
                        // example, an unfinished goal due yesterday is highlighted, but one due
                        // today is not.
                        if (DateTime.Parse(item.Text) < DateTime.Parse(DateFormatter.FormatDate(DateTime.Now, DateFormat.ShortDate)) && !finished)
                        {
                            row.Style.Add(HtmlTextWriterStyle.BackgroundColor, "#FFC321");
                        }
                    }
                    catch { }
                    //Format completed
                    item = row.FindControl("uxLabel_CompletedDateItemTemplate") as Label;
                    // The completed label shows the finish date only for finished goals and is
                    // hidden otherwise.
                    if (finished)
                    {
                        item.Text = DateTime.Parse((sender as GridView).DataKeys[row.RowIndex].Values["ActualFinishDate"].ToString()).ToShortDateString();
                    }
                    else
                    {
                        item.Visible = false;
                    }
                }

                //Format create date
                if (row.RowType == DataControlRowType.DataRow && (row.RowState == DataControlRowState.Edit || row.RowState == noAlternateEdit))
                {

                    // In edit rows, the created date label is cut down to its short date form.
                    Label item = (sender as GridView).Rows[row.RowIndex].FindControl("uxLabel_CreatedDateItemTemplate") as Label;
                    try
                    {
                        item.Text = DateTime.Parse(item.Text).Date.ToShortDateString();
                    }
                    catch { }

                    Telerik.Web.UI.RadDatePicker datePick = (sender as GridView).Rows[row.RowIndex].FindControl("uxRadDatePicker_EditItemCompletionDate") as Telerik.Web.UI.RadDatePicker;
                    bool finished = DateTime.Parse((sender as GridView).DataKeys[row.RowIndex].Values["ActualFinishDate"].ToString()) != DateTime.MinValue;
                    try
                    {
                        // If no date is picked, reading Value throws, the catch swallows it, and
                        // the row stays unhighlighted.
                        if (datePick.SelectedDate.Value.Date < DateTime.Parse(DateFormatter.FormatDate(DateTime.Now, DateFormat.ShortDate)) && !finished)
                        {
                            row.Style.Add(HtmlTextWriterStyle.BackgroundColor, "#FFC321");
                        }
                    }
                    catch { }



                    CheckBox completed = (sender as GridView).Rows[row.RowIndex].FindControl("uxcb_EditCompleted") as CheckBox;
                    // The checkbox mirrors the finished state, and its caption is blanked so only
                    // the box shows.
                    completed.Checked = finished;
                    completed.Text = string.Empty;
                }

            }
        }
        protected void uxGridView_RepGoals_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                int Id_RepGoal = (int)(sender as GridView).DataKeys[e.Row.RowIndex]["Identifier"];
            }
        }

        protected void uxggv_Goals_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {

            int Identifier = int.Parse(e.Keys["Identifier"].ToString());
            RepGoal goal;
            // Key 0 is the blank row added by the add flow. It becomes a new goal stamped now and
            // owned by the current rep, while any other key loads the stored goal with a span
            // built with true.
            if (Identifier == 0)
            {
                goal = new RepGoal();
                goal.CreatedDate = DateTime.Now;
                goal.SupportRepresentative = new SupportRepresentative(Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
            }
            else
            {
                goal = RepGoalService.Get(int.Parse(e.Keys["Identifier"].ToString()), new RepGoalLoadSpan(true));
            }

            GridViewRow row = (sender as GridView).Rows[e.RowIndex];
            goal.DeadlineDate = (row.FindControl("uxRadDatePicker_EditItemCompletionDate") as Telerik.Web.UI.RadDatePicker).SelectedDate.Value;
            goal.Goal = (row.FindControl("uxtb_EditItemTemplateGoal") as TextBox).Text;

            CheckBox completed = row.FindControl("uxcb_EditCompleted") as CheckBox;
            // The finish date changes only when the state flips. Checking an unfinished goal
            // stamps today's date, and unchecking a finished one resets it to MinValue. A goal
            // that stays checked keeps its original date.
            if (goal.ActualFinishDate == DateTime.MinValue && completed.Checked)
            {
                goal.ActualFinishDate = DateTime.Now.Date;
            }
            else if (goal.ActualFinishDate != DateTime.MinValue && completed.Checked == false)
            {
                goal.ActualFinishDate = DateTime.MinValue;
            }

            RepGoalService.Save(goal);

        }

        protected void uxggv_Goals_RowUpdated(object sender, GridViewUpdatedEventArgs e)
        {
            // Reloads the grid from the service so it shows the saved values.
            uxggv_Goals.DataBind();
        }



        protected void uxggv_Goals_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            int Identifier = int.Parse(e.Keys["Identifier"].ToString());
            // Deletion needs only the key, so the entity is built from the identifier alone.
            RepGoalService.Delete(new RepGoal(Identifier));
        }

        protected void uxggv_Goals_RowDeleted(object sender, GridViewDeletedEventArgs e)
        {
            uxggv_Goals.DataBind();
        }

        protected void uxbtn_Refresh_Click(object sender, EventArgs e)
        {
            uxggv_Goals.DataBind();
        }



    }
}
