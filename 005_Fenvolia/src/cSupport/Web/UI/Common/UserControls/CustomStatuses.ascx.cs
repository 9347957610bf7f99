/*
 * Lets an administrator list, add, edit and delete the custom statuses of one of five record
 * kinds. Each kind has its own panel, grid, object data source and set of handlers, and all five
 * sets follow the same pattern. Page_Load shows only the panel chosen by StatusType and, when EUD
 * is off, hides the fourth column of every grid. Each grid reads through its data source: the
 * Selecting handler loads the statuses from the service and passes them on, the static Select
 * method sorts them, and the Selected handler may prepend a blank status. The Add click sets a
 * per-request flag and rebinds, so the blank row appears and DataBound opens it for editing.
 * RowUpdating then validates and saves a row through the service, and the Delete click removes the
 * selected rows and reports those the service refuses.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Services.Exceptions;
using System.Text;
using Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class CustomStatuses : System.Web.UI.UserControl
    {
        /// <summary>
        /// Chooses which of the five status panels Page_Load shows. Incident is the first member,
        /// so a new control has this value until the host sets StatusType.
        /// </summary>
        public enum CustomStatusType
        {
            Incident,
            Problem,
            Change,
            Purchase,
            ServiceContract
        }

        /// <summary>
        /// Per-request flag that only the Add clicks set, and that the Selected and DataBound
        /// handlers read during the DataBind those clicks trigger. It is not kept in view state, so
        /// on the next postback it starts false again and the blank row is no longer added.
        /// </summary>
        private bool _addNewStatus;
        /// <summary>
        /// Backing field for StatusType. Page_Load reads it only on the first request, so it must
        /// be set before then to take effect.
        /// </summary>
        private CustomStatusType _customStatusType;

        /// <summary>
        /// Gets or sets the status type for this control.
        /// </summary>
        public CustomStatusType StatusType
        {
            get { return _customStatusType; }
            set { _customStatusType = value; }
        }

        /// <summary>
        /// Runs on every request but does its work only on the first one. On postbacks, the column
        /// and panel visibility set here is carried forward by view state rather than worked out
        /// again.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
				//If the site is an NON-EUDEnabled site we need to hide Eud Label, and adjust column widths such that the remaining columns consume the space
				//the Eud label would have taken.
				//It marginally uses more resources, but it means we just have to do it in one central location rather than throughout the code.
				if (!SysConfig.Global.EUDEnabled)
				{
					// All five grids change the same two column indexes. Each grid's markup is
					// therefore expected to hold the EUD label at index 3 and the column that
					// takes over its width at index 2.
					uxGridView_ChangeStatuses.Columns[3].Visible = false;
					uxGridView_ChangeStatuses.Columns[2].ItemStyle.Width = System.Web.UI.WebControls.Unit.Percentage(99);

					uxGridView_IncidentStatuses.Columns[3].Visible = false;
					uxGridView_IncidentStatuses.Columns[2].ItemStyle.Width = System.Web.UI.WebControls.Unit.Percentage(99);

					uxGridView_ProblemStatuses.Columns[3].Visible = false;
					uxGridView_ProblemStatuses.Columns[2].ItemStyle.Width = System.Web.UI.WebControls.Unit.Percentage(99);

					uxGridView_PurchaseStatuses.Columns[3].Visible = false;
					uxGridView_PurchaseStatuses.Columns[2].ItemStyle.Width = System.Web.UI.WebControls.Unit.Percentage(99);

					uxGridView_ServiceContractStatuses.Columns[3].Visible = false;
					uxGridView_ServiceContractStatuses.Columns[2].ItemStyle.Width = System.Web.UI.WebControls.Unit.Percentage(99);
				}

                // Each enum member makes exactly one panel visible. The default branch is never
                // reached for the declared members; if it were, every panel would keep the
                // visibility set in the markup.
                switch (StatusType)
                {
                    case CustomStatusType.Incident:
                        uxPanel_ChangeStatuses.Visible = false;
                        uxPanel_IncidentStatuses.Visible = true;
                        uxPanel_ProblemStatuses.Visible = false;
                        uxPanel_PurchaseStatuses.Visible = false;
                        uxPanel_ServiceContractStatuses.Visible = false;
                        break;
                    case CustomStatusType.Problem:
                        uxPanel_ChangeStatuses.Visible = false;
                        uxPanel_IncidentStatuses.Visible = false;
                        uxPanel_ProblemStatuses.Visible = true;
                        uxPanel_ServiceContractStatuses.Visible = false;
                        uxPanel_PurchaseStatuses.Visible = false;
                        break;
                    case CustomStatusType.Change:
                        uxPanel_ChangeStatuses.Visible = true;
                        uxPanel_IncidentStatuses.Visible = false;
                        uxPanel_ProblemStatuses.Visible = false;
                        uxPanel_ServiceContractStatuses.Visible = false;
                        uxPanel_PurchaseStatuses.Visible = false;
                        break;
                    case CustomStatusType.Purchase:
                        uxPanel_ChangeStatuses.Visible = false;
                        uxPanel_IncidentStatuses.Visible = false;
                        uxPanel_ProblemStatuses.Visible = false;
                        uxPanel_ServiceContractStatuses.Visible = false;
                        uxPanel_PurchaseStatuses.Visible = true;
                        break;
                    case CustomStatusType.ServiceContract:
                        uxPanel_ChangeStatuses.Visible = false;
                        uxPanel_IncidentStatuses.Visible = false;
                        uxPanel_ProblemStatuses.Visible = false;
                        uxPanel_PurchaseStatuses.Visible = false;
                        uxPanel_ServiceContractStatuses.Visible = true;
                        break;
                    default:
                        break;
                }
            }
        }

        #region Incident

        /// <summary>
        /// Starts the add sequence. Because the flag is set before DataBind, the Selected handler
        /// puts a blank status at the top of the data and the DataBound handler puts row 0 into
        /// edit mode, all within this one call.
        /// </summary>
        protected void uxLinkButton_IncidentAddStatus_Click(object sender, EventArgs e)
        {
            _addNewStatus = true;
            uxGridView_IncidentStatuses.DataBind();
        }

        /// <summary>
        /// Deletes every status whose row is ticked in the grid's row selector, making one service
        /// call per id. The labels of statuses the service refuses with LastStatusTypeException are
        /// collected into a single alert.
        /// </summary>
        protected void uxLinkButton_IncidentDeleteStatus_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            IncidentStatus status = null;
            // Only the fields enabled on this load span are fetched. Label is one of them because
            // a refused deletion is reported by its label.
            IncidentStatusLoadSpan ls = new IncidentStatusLoadSpan(false);
            ls.PendingDeletion.Load = true;
            ls.Position.Load = true;
            ls.Label.Load = true;
            ls.Type.Load = true;

            // The selected values are the grid's key strings, parsed to integers here. Any
            // exception other than LastStatusTypeException, including one from a non-numeric id,
            // is swallowed and the loop moves to the next id, so such failures produce no message.
            foreach (string id in uxGridView_IncidentStatuses.RowSelector.SelectedValues)
            {
                int pdid;
                try
                {
                    pdid = int.Parse(id);
                    status = IncidentStatusService.Get(pdid, ls);
                    IncidentStatusService.Delete(status);
                }
                catch (LastStatusTypeException)
                {
                    // The C# literal holds a backslash followed by n, which becomes a line break
                    // once it sits inside the JavaScript string literal. The label is
                    // JavaScript-encoded so that a quote in it cannot end that literal.
                    sb.Append("\\n- ");
                    sb.Append(HttpUtility.JavaScriptStringEncode(status.Label));
                }
                catch
                {
                }
            }

            //reset the rowselector
            uxGridView_IncidentStatuses.RowSelector.SelectedValues.Clear();

            //reset the gridview for editing because it probably is one higher than
            //than it is in the data source
            uxGridView_IncidentStatuses.EditIndex = -1;
            // Rebinding runs the Selecting, Select and Selected chain again, so the grid shows the
            // statuses as they stand after the deletions.
            uxGridView_IncidentStatuses.DataBind();

            //if there are messages then display the accumulating message box
            if (sb.Length > 0)
            {
                // The prefix is inserted only after the loop, so it is added only when at least
                // one label was collected. With refused labels A and B, the finished script reads
                // alert('The following ... type.\n- A\n- B');.
                sb.Insert(0, "alert('The following Incident Statuses were not deleted because\\nthere must be at least one Incident Status of each type.");
                sb.Append("');");
                // The last argument tells ScriptManager to wrap the text in script tags.
                // Registering through ScriptManager lets the alert run after a partial postback of
                // the update panel as well as after a full one.
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "displayMessage", sb.ToString(), true);
            }
        }

        /// <summary>
        /// First step of the grid's select. The whole collection is loaded with a full load span
        /// and added as the statuses input parameter, which is the parameter name of this region's
        /// static Select method.
        /// </summary>
        protected void uxObjectDataSource_IncidentStatuses_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            IncidentStatusCollection statuses = IncidentStatusCollectionService.Get(new IncidentStatusLoadSpan(true),false,true);
            e.InputParameters.Add("statuses", statuses);
        }

        /// <summary>
        /// Receives the collection the select method returned, after any sorting. While the add
        /// flag is set, it prepends a new status so that the grid has an empty row to edit.
        /// </summary>
        protected void uxObjectDataSource_IncidentStatuses_Selected(object sender, ObjectDataSourceStatusEventArgs e)
        {
            IncidentStatusCollection statuses = (IncidentStatusCollection)e.ReturnValue;

            if (_addNewStatus)
            {
                IncidentStatus status = new IncidentStatus();
                // The new status is shown at the top of the list but numbered after the existing
                // ones. With four loaded statuses it gets Position 5 and sits at index 0.
                status.Position = statuses.Count + 1;
                status.Type = IncidentStatusTypes.Open;
                statuses.Insert(0, status);
            }
        }

        /// <summary>
        /// Runs after the grid has built its rows. Setting EditIndex to 0 here opens the row made
        /// from the status the Selected handler inserted.
        /// </summary>
        protected void uxGridView_IncidentStatuses_DataBound(object sender, EventArgs e)
        {
            if (_addNewStatus)
            {
                uxGridView_IncidentStatuses.EditIndex = 0;
            }
        }

        /// <summary>
        /// Static select method. It sorts the given collection with the collection's own Sort
        /// method and returns that same instance, which the Selected handler then receives as its
        /// return value.
        /// </summary>
        public static IncidentStatusCollection uxObjectDataSource_IncidentStatuses_Select(IncidentStatusCollection statuses, string sortExpression)
        {
            if (!string.IsNullOrEmpty(sortExpression))
            {
                // A null or empty sort expression leaves the statuses in the order the service
                // returned them.
                statuses.Sort(sortExpression);
            }
            return statuses;
        }

        public static void uxObjectDataSource_IncidentStatuses_Update(int Identifier, int Position, string Label, string LabelOnEud, string Type)
        {
        }

        /// <summary>
        /// Validates the edited row and saves it through the status service. A non-zero identifier
        /// loads and updates the existing status; an identifier of 0 creates a new one.
        /// </summary>
        protected void uxGridView_IncidentStatuses_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            // A missing label, or one made only of whitespace (three spaces trim to length 0),
            // cancels the update. The row stays in edit mode and an alert is shown.
            if (e.NewValues["Label"] == null || e.NewValues["Label"].ToString().Trim().Length == 0)
            {
                e.Cancel = true;
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "labelRequired", "alert('A label is required.');", true);
                return;
            }

            GridView grid = sender as GridView;

            // Loads only the fields this handler overwrites before saving.
            IncidentStatusLoadSpan ls = new IncidentStatusLoadSpan(false);
            ls.Label.Load = true;
            ls.Position.Load = true;
            ls.LabelOnEud.Load = true;

            // The key must parse as an integer; a missing or non-numeric key throws here, before
            // anything is saved.
            int id = int.Parse(e.Keys["Identifier"].ToString());
            IncidentStatus status;
            if (id != 0)
            {
                status = IncidentStatusService.Get(int.Parse(e.Keys["Identifier"].ToString()), ls);
            }
            else //then we must be inserting
            {
                status = new IncidentStatus();

                // Only new statuses take their type from the row's drop-down; existing statuses
                // keep the type they have stored. A value that matches no case leaves the type as
                // the new instance has it.
                switch (((DropDownList)grid.Rows[e.RowIndex].FindControl("uxDropDownList_StatusType")).SelectedValue)
                {
                    case "Open":
                        status.Type = IncidentStatusTypes.Open;
                        break;
                    case "Closed":
                        status.Type = IncidentStatusTypes.Closed;
                        break;
                    case "Suspended":
                        status.Type = IncidentStatusTypes.Suspended;
                        break;
                }
            }


            status.Label = e.NewValues["Label"].ToString().Trim();
            // When the edit supplies no EUD label, the trimmed main label is used instead, so this
            // handler never stores a null EUD label.
            if (e.NewValues["LabelOnEud"] != null)
            {
                status.LabelOnEud = e.NewValues["LabelOnEud"].ToString().Trim();
            }
            else
            {                
                status.LabelOnEud = status.Label;
            }
            // Position must be an integer string; a blank or non-numeric value throws here and no
            // save is attempted.
            status.Position = int.Parse(e.NewValues["Position"].ToString());

            try
            {
                IncidentStatusService.Save(status);
            }
            catch (Fenvolia.Exceptions.DuplicateEntryException duplicateException)
            {
                // Cancelling keeps the row open for correction. The alert names the label taken
                // from the exception's parameters, JavaScript-encoded in the same way as the
                // delete messages.
                e.Cancel = true;
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "duplicateEntryJS", "alert('An incident status with the label \"" + HttpUtility.JavaScriptStringEncode(Convert.ToString(duplicateException.Parameters.Get("Label"))) + "\" already exists.')", true);
            }
            
        }

        #endregion

        #region Problem

        /// <summary>
        /// Same add sequence as for incidents: the flag makes this rebind prepend a blank problem
        /// status and open it for editing.
        /// </summary>
        protected void uxLinkButton_ProblemAddStatus_Click(object sender, EventArgs e)
        {
            _addNewStatus = true;
            uxGridView_ProblemStatuses.DataBind();
        }

        /// <summary>
        /// Deletes the ticked problem statuses one at a time. A LastStatusTypeException adds the
        /// status label to the alert; any other failure is skipped without a message.
        /// </summary>
        protected void uxLinkButton_ProblemDeleteStatus_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            ProblemStatus status = null;
            ProblemStatusLoadSpan ls = new ProblemStatusLoadSpan(false);
            ls.PendingDeletion.Load = true;
            ls.Position.Load = true;
            ls.Label.Load = true;
            ls.Type.Load = true;

            // Ids that fail to parse fall into the empty catch and are skipped.
            foreach (string id in uxGridView_ProblemStatuses.RowSelector.SelectedValues)
            {
                int pdid;
                try
                {
                    pdid = int.Parse(id);
                    status = ProblemStatusService.Get(pdid, ls);
					ProblemStatusService.Delete(status);
                }
                catch (LastStatusTypeException)
                {
                    sb.Append("\\n- ");
                    sb.Append(HttpUtility.JavaScriptStringEncode(status.Label));
                }
                catch
                {
                }
            }

            //reset the rowselector
            uxGridView_ProblemStatuses.RowSelector.SelectedValues.Clear();

            //reset the gridview for editing because it probably is one higher than
            //than it is in the data source
            uxGridView_ProblemStatuses.EditIndex = -1;
            uxGridView_ProblemStatuses.DataBind();

            //if there are messages then display the accumulating message box
            if (sb.Length > 0)
            {
                // Built only when at least one problem status was refused. It uses the same
                // displayMessage key as the other regions.
                sb.Insert(0, "alert('The following Problem Statuses were not deleted because\\nthere must be at least one Problem Status of each type.");
                sb.Append("');");
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "displayMessage", sb.ToString(), true);
            }
        }

        /// <summary>
        /// Loads every problem status with a full load span and passes the collection as the
        /// statuses parameter of the problem Select method.
        /// </summary>
        protected void uxObjectDataSource_ProblemStatuses_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            ProblemStatusCollection statuses = ProblemStatusCollectionService.Get(new ProblemStatusLoadSpan(true),false,true);
            e.InputParameters.Add("statuses", statuses);
        }

        protected void uxObjectDataSource_ProblemStatuses_Selected(object sender, ObjectDataSourceStatusEventArgs e)
        {
            ProblemStatusCollection statuses = (ProblemStatusCollection)e.ReturnValue;

            if (_addNewStatus)
            {
                ProblemStatus status = new ProblemStatus();
                // Prepended at index 0 with a Position one past the loaded count (3 when two
                // statuses exist) and typed Open.
                status.Position = statuses.Count + 1;
                status.Type = ProblemStatusTypes.Open;
                statuses.Insert(0, status);
            }
        }

        protected void uxGridView_ProblemStatuses_DataBound(object sender, EventArgs e)
        {
            if (_addNewStatus)
            {
                // Opens the prepended row for editing, but only while the add flag is set.
                uxGridView_ProblemStatuses.EditIndex = 0;
            }
        }

        /// <summary>
        /// Sorts by the grid's sort expression only when one is given, then returns the same
        /// collection.
        /// </summary>
        public static ProblemStatusCollection uxObjectDataSource_ProblemStatuses_Select(ProblemStatusCollection statuses, string sortExpression)
        {
            if (!string.IsNullOrEmpty(sortExpression))
            {
                statuses.Sort(sortExpression);
            }
            return statuses;
        }

        public static void uxObjectDataSource_ProblemStatuses_Update(int Identifier, int Position, string Label, string EudLabel, string Type)
        {
           
        }

        /// <summary>
        /// Saves an edited problem row. Unlike the incident handler, it reads and writes EudLabel
        /// rather than LabelOnEud.
        /// </summary>
        protected void uxGridView_ProblemStatuses_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            if (e.NewValues["Label"] == null || e.NewValues["Label"].ToString().Trim().Length == 0)
            {
                e.Cancel = true;
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "labelRequired", "alert('A label is required.');", true);
                return;
            }
            
            GridView grid = sender as GridView;

            // Partial load of Label, Position and EudLabel, the fields set below.
            ProblemStatusLoadSpan ls = new ProblemStatusLoadSpan(false);
            ls.Label.Load = true;
            ls.Position.Load = true;
            ls.EudLabel.Load = true;

            int id = int.Parse(e.Keys["Identifier"].ToString());
            ProblemStatus status;
            if (id != 0)
            {
                status = ProblemStatusService.Get(int.Parse(e.Keys["Identifier"].ToString()), ls);
            }
            else //then we must be inserting
            {
                status = new ProblemStatus();

                // New problem statuses map only Open and Closed; any other drop-down value leaves
                // the type as the new instance has it.
                switch (((DropDownList)grid.Rows[e.RowIndex].FindControl("uxDropDownList_StatusType")).SelectedValue)
                {
                    case "Open":
                        status.Type = ProblemStatusTypes.Open;
                        break;
                    case "Closed":
                        status.Type = ProblemStatusTypes.Closed;
                        break;
                }
            }


            status.Label = e.NewValues["Label"].ToString().Trim();
            // Falls back to the trimmed label when no EUD label is supplied.
            if (e.NewValues["EudLabel"] != null)
            {
                status.EudLabel = e.NewValues["EudLabel"].ToString().Trim();
            }
            else
            {
                status.EudLabel = status.Label;
            }
            status.Position = int.Parse(e.NewValues["Position"].ToString());

            try
            {
                ProblemStatusService.Save(status);
            }
            catch (Fenvolia.Exceptions.DuplicateEntryException duplicateException)
            {
                // A duplicate label cancels the update, keeps the row in edit mode and shows an
                // alert naming that label.
                e.Cancel = true;
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "duplicateEntryJS", "alert('A problem status with the label \"" + HttpUtility.JavaScriptStringEncode(Convert.ToString(duplicateException.Parameters.Get("Label"))) + "\" already exists.')", true);
            }

        }

        #endregion

        #region Change

        /// <summary>
        /// Add sequence for change statuses, following the incident pattern step for step.
        /// </summary>
        protected void uxLinkButton_ChangeAddStatus_Click(object sender, EventArgs e)
        {
            _addNewStatus = true;
            uxGridView_ChangeStatuses.DataBind();
        }

        /// <summary>
        /// Deletes the ticked change statuses. Statuses refused with LastStatusTypeException are
        /// listed by label in one alert after the rebind.
        /// </summary>
        protected void uxLinkButton_ChangeDeleteStatus_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            ChangeStatus status = null;
            ChangeStatusLoadSpan ls = new ChangeStatusLoadSpan(false);
            ls.PendingDeletion.Load = true;
            ls.Position.Load = true;
            ls.Label.Load = true;
            ls.Type.Load = true;

            foreach (string id in uxGridView_ChangeStatuses.RowSelector.SelectedValues)
            {
                int pdid;
                try
                {
                    pdid = int.Parse(id);
                    status = ChangeStatusService.Get(pdid, ls);
                    ChangeStatusService.Delete(status);
                }
                catch (LastStatusTypeException)
                {
                    sb.Append("\\n- ");
                    sb.Append(HttpUtility.JavaScriptStringEncode(status.Label));
                }
                catch
                {
                }
            }

            //reset the rowselector
            uxGridView_ChangeStatuses.RowSelector.SelectedValues.Clear();

            //reset the gridview for editing because it probably is one higher than
            //than it is in the data source
            uxGridView_ChangeStatuses.EditIndex = -1;
            uxGridView_ChangeStatuses.DataBind();

            //if there are messages then display the accumulating message box
            if (sb.Length > 0)
            {
                // Reached only when sb holds at least one refused label.
                sb.Insert(0, "alert('The following Change Statuses were not deleted because\\nthere must be at least one Change Status of each type.");
                sb.Append("');");
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "displayMessage", sb.ToString(), true);
            }
        }

        protected void uxObjectDataSource_ChangeStatuses_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // Full load of the change statuses, passed on as the statuses parameter.
            ChangeStatusCollection statuses = ChangeStatusCollectionService.Get(new ChangeStatusLoadSpan(true),false,true);
            e.InputParameters.Add("statuses", statuses);
        }

        protected void uxObjectDataSource_ChangeStatuses_Selected(object sender, ObjectDataSourceStatusEventArgs e)
        {
            ChangeStatusCollection statuses = (ChangeStatusCollection)e.ReturnValue;

            if (_addNewStatus)
            {
                ChangeStatus status = new ChangeStatus();
                status.Position = statuses.Count + 1;
                // A new change row defaults to Open and gets Position equal to the count plus one.
                status.Type = ChangeStatusTypes.Open;
                statuses.Insert(0, status);
            }
        }

        protected void uxGridView_ChangeStatuses_DataBound(object sender, EventArgs e)
        {
            if (_addNewStatus)
            {
                // Row 0 holds the prepended status, so it is the one opened for editing.
                uxGridView_ChangeStatuses.EditIndex = 0;
            }
        }

        /// <summary>
        /// Returns the same collection, sorted only if a sort expression was given.
        /// </summary>
        public static ChangeStatusCollection uxObjectDataSource_ChangeStatuses_Select(ChangeStatusCollection statuses, string sortExpression)
        {
            if (!string.IsNullOrEmpty(sortExpression))
            {
                statuses.Sort(sortExpression);
            }
            return statuses;
        }

        public static void uxObjectDataSource_ChangeStatuses_Update(int Identifier, int Position, string Label, string EudLabel, string Type)
        { 
           
        }

        /// <summary>
        /// Saves an edited change row. An identifier of 0 means a new status whose type comes from
        /// the drop-down.
        /// </summary>
        protected void uxGridView_ChangeStatuses_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            if (e.NewValues["Label"] == null || e.NewValues["Label"].ToString().Trim().Length == 0)
            {
                e.Cancel = true;
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "labelRequired", "alert('A label is required.');", true);
                return;
            }
            
            GridView grid = sender as GridView;

            ChangeStatusLoadSpan ls = new ChangeStatusLoadSpan(false);
            ls.Label.Load = true;
            ls.Position.Load = true;
            ls.EudLabel.Load = true;

            int id = int.Parse(e.Keys["Identifier"].ToString());
            ChangeStatus status;
            if (id != 0)
            {
                status = ChangeStatusService.Get(int.Parse(e.Keys["Identifier"].ToString()), ls);
            }
            else //then we must be inserting
            {
                status = new ChangeStatus();

                // Change statuses map Open, Closed and Suspended, the same three as incidents.
                switch (((DropDownList)grid.Rows[e.RowIndex].FindControl("uxDropDownList_StatusType")).SelectedValue)
                {
                    case "Open":
                        status.Type = ChangeStatusTypes.Open;
                        break;
                    case "Closed":
                        status.Type = ChangeStatusTypes.Closed;
                        break;
                    case "Suspended":
                        status.Type = ChangeStatusTypes.Suspended;
                        break;
                }
            }


            status.Label = e.NewValues["Label"].ToString().Trim();
            // An absent EUD label takes the trimmed main label.
            if (e.NewValues["EudLabel"] != null)
            {
                status.EudLabel = e.NewValues["EudLabel"].ToString().Trim();
            }
            else
            {
                status.EudLabel = status.Label;
            }
            status.Position = int.Parse(e.NewValues["Position"].ToString());

               try
            {
                ChangeStatusService.Save(status);
            }
            catch (Fenvolia.Exceptions.DuplicateEntryException duplicateException)
            {
                // A duplicate label cancels the update and alerts with the label carried by the
                // exception.
                e.Cancel = true;
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "duplicateEntryJS", "alert('A change status with the label \"" + HttpUtility.JavaScriptStringEncode(Convert.ToString(duplicateException.Parameters.Get("Label"))) + "\" already exists.')", true);
            }

        }

        #endregion

        #region Purchase

        /// <summary>
        /// Add sequence for purchase statuses, following the same pattern.
        /// </summary>
        protected void uxLinkButton_PurchaseAddStatus_Click(object sender, EventArgs e)
        {
            _addNewStatus = true;
            uxGridView_PurchaseStatuses.DataBind();
        }

        /// <summary>
        /// Deletes the ticked purchase statuses and lists those refused with
        /// LastStatusTypeException by label.
        /// </summary>
        protected void uxLinkButton_PurchaseDeleteStatus_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            PurchaseStatus status = null;
            PurchaseStatusLoadSpan ls = new PurchaseStatusLoadSpan(false);
            ls.PendingDeletion.Load = true;
            ls.Position.Load = true;
            ls.Label.Load = true;
            ls.Type.Load = true;

            foreach (string id in uxGridView_PurchaseStatuses.RowSelector.SelectedValues)
            {
                int pdid;
                try
                {
                    pdid = int.Parse(id);
                    status = PurchaseStatusService.Get(pdid, ls);
                    PurchaseStatusService.Delete(status);
                }
                catch (LastStatusTypeException)
                {
                    sb.Append("\\n- ");
                    sb.Append(HttpUtility.JavaScriptStringEncode(status.Label));
                }
                catch
                {
                }
            }

            //reset the rowselector
            uxGridView_PurchaseStatuses.RowSelector.SelectedValues.Clear();

            //reset the gridview for editing because it probably is one higher than
            //than it is in the data source
            uxGridView_PurchaseStatuses.EditIndex = -1;
            uxGridView_PurchaseStatuses.DataBind();

            //if there are messages then display the accumulating message box
            if (sb.Length > 0)
            {
                // Built only when a purchase status was refused; the alert text speaks of Purchase
                // Order Statuses.
                sb.Insert(0, "alert('The following Purchase Statuses were not deleted because\\nthere must be at least one Purchase Order Status of each type.");
                sb.Append("');");
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "displayMessage", sb.ToString(), true);
            }
        }

        protected void uxObjectDataSource_PurchaseStatuses_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // Full load of the purchase statuses, passed on as the statuses parameter.
            PurchaseStatusCollection statuses = PurchaseStatusCollectionService.Get(new PurchaseStatusLoadSpan(true),false,true);
            e.InputParameters.Add("statuses", statuses);
        }

        protected void uxObjectDataSource_PurchaseStatuses_Selected(object sender, ObjectDataSourceStatusEventArgs e)
        {
            PurchaseStatusCollection statuses = (PurchaseStatusCollection)e.ReturnValue;

            if (_addNewStatus)
            {
                PurchaseStatus status = new PurchaseStatus();
                status.Position = statuses.Count + 1;
                // A new purchase row defaults to Open at Position count + 1.
                status.Type = PurchaseStatusTypes.Open;
                statuses.Insert(0, status);
            }
        }

        protected void uxGridView_PurchaseStatuses_DataBound(object sender, EventArgs e)
        {
            if (_addNewStatus)
            {
                // Opens the prepended row while the add flag is set.
                uxGridView_PurchaseStatuses.EditIndex = 0;
            }
        }

        /// <summary>
        /// Sorts only when a sort expression is given and returns the same instance.
        /// </summary>
        public static PurchaseStatusCollection uxObjectDataSource_PurchaseStatuses_Select(PurchaseStatusCollection statuses, string sortExpression)
        {
            if (!string.IsNullOrEmpty(sortExpression))
            {
                statuses.Sort(sortExpression);
            }
            return statuses;
        }

        public static void uxObjectDataSource_PurchaseStatuses_Update(int Identifier, int Position, string Label, string EudLabel, string Type)
        {

        }

        /// <summary>
        /// Saves an edited purchase row; identifier 0 creates a new status.
        /// </summary>
        protected void uxGridView_PurchaseStatuses_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            if (e.NewValues["Label"] == null || e.NewValues["Label"].ToString().Trim().Length == 0)
            {
                e.Cancel = true;
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "labelRequired", "alert('A label is required.');", true);
                return;
            }
            
            GridView grid = sender as GridView;

            PurchaseStatusLoadSpan ls = new PurchaseStatusLoadSpan(false);
            ls.Label.Load = true;
            ls.Position.Load = true;
            ls.EudLabel.Load = true;

            int id = int.Parse(e.Keys["Identifier"].ToString());
            PurchaseStatus status;
            if (id != 0)
            {
                status = PurchaseStatusService.Get(int.Parse(e.Keys["Identifier"].ToString()), ls);
            }
            else //then we must be inserting
            {
                status = new PurchaseStatus();

                // Only Open and Closed are mapped, as for problem statuses.
                switch (((DropDownList)grid.Rows[e.RowIndex].FindControl("uxDropDownList_StatusType")).SelectedValue)
                {
                    case "Open":
                        status.Type = PurchaseStatusTypes.Open;
                        break;
                    case "Closed":
                        status.Type = PurchaseStatusTypes.Closed;
                        break;
                }
            }


            status.Label = e.NewValues["Label"].ToString().Trim();
            // Falls back to the trimmed label when no EUD label is supplied.
            if (e.NewValues["EudLabel"] != null)
            {
                status.EudLabel = e.NewValues["EudLabel"].ToString().Trim();
            }
            else
            {
                status.EudLabel = status.Label;
            }
            status.Position = int.Parse(e.NewValues["Position"].ToString());

             try
            {
                PurchaseStatusService.Save(status);
            }
            catch (Fenvolia.Exceptions.DuplicateEntryException duplicateException)
            {
                // A duplicate label cancels the update and shows an alert with the encoded label.
                e.Cancel = true;
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "duplicateEntryJS", "alert('A purchase status with the label \"" + HttpUtility.JavaScriptStringEncode(Convert.ToString(duplicateException.Parameters.Get("Label"))) + "\" already exists.')", true);
            }

        }

        #endregion

        #region ServiceContract

        /// <summary>
        /// Add sequence for service contract statuses, following the same pattern.
        /// </summary>
        protected void uxLinkButton_ServiceContractAddStatus_Click(object sender, EventArgs e)
        {
            _addNewStatus = true;
            uxGridView_ServiceContractStatuses.DataBind();
        }

        /// <summary>
        /// Deletes the ticked service contract statuses and lists those refused with
        /// LastStatusTypeException by label.
        /// </summary>
        protected void uxLinkButton_ServiceContractDeleteStatus_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            ServiceContractStatus status = null;
            ServiceContractStatusLoadSpan ls = new ServiceContractStatusLoadSpan(false);
            ls.PendingDeletion.Load = true;
            ls.Position.Load = true;
            ls.Label.Load = true;
            ls.Type.Load = true;

            foreach (string id in uxGridView_ServiceContractStatuses.RowSelector.SelectedValues)
            {
                int pdid;
                try
                {
                    pdid = int.Parse(id);
                    status = ServiceContractStatusService.Get(pdid, ls);
                    ServiceContractStatusService.Delete(status);
                }
                catch (LastStatusTypeException)
                {
                    sb.Append("\\n- ");
                    sb.Append(HttpUtility.JavaScriptStringEncode(status.Label));
                }
                catch
                {
                }
            }

            //reset the rowselector
            uxGridView_ServiceContractStatuses.RowSelector.SelectedValues.Clear();

            //reset the gridview for editing because it probably is one higher than
            //than it is in the data source
            uxGridView_ServiceContractStatuses.EditIndex = -1;
            uxGridView_ServiceContractStatuses.DataBind();

            //if there are messages then display the accumulating message box
            if (sb.Length > 0)
            {
                // Built only when at least one service contract status was refused.
                sb.Insert(0, "alert('The following Service Contract Statuses were not deleted because\\nthere must be at least one Service Contract Status of each type.");
                sb.Append("');");
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "displayMessage", sb.ToString(), true);
            }
        }

        protected void uxObjectDataSource_ServiceContractStatuses_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // Full load of the service contract statuses, passed on as the statuses parameter.
            ServiceContractStatusCollection statuses = ServiceContractStatusCollectionService.Get(new ServiceContractStatusLoadSpan(true),false,true);
            e.InputParameters.Add("statuses", statuses);
        }

        protected void uxObjectDataSource_ServiceContractStatuses_Selected(object sender, ObjectDataSourceStatusEventArgs e)
        {
            ServiceContractStatusCollection statuses = (ServiceContractStatusCollection)e.ReturnValue;

            if (_addNewStatus)
            {
                ServiceContractStatus status = new ServiceContractStatus();
                status.Position = statuses.Count + 1;
                // Service contract statuses are never typed Open here, so a new row defaults to
                // Active, still at Position count + 1.
                status.Type = ServiceContractStatusTypes.Active;
                statuses.Insert(0, status);
            }
        }

        protected void uxGridView_ServiceContractStatuses_DataBound(object sender, EventArgs e)
        {
            if (_addNewStatus)
            {
                // Opens the prepended row while the add flag is set.
                uxGridView_ServiceContractStatuses.EditIndex = 0;
            }
        }

        /// <summary>
        /// Sorts only when a sort expression is given and returns the same instance.
        /// </summary>
        public static ServiceContractStatusCollection uxObjectDataSource_ServiceContractStatuses_Select(ServiceContractStatusCollection statuses, string sortExpression)
        {
            if (!string.IsNullOrEmpty(sortExpression))
            {
                statuses.Sort(sortExpression);
            }
            return statuses;
        }

        public static void uxObjectDataSource_ServiceContractStatuses_Update(int Identifier, int Position, string Label, string EudLabel, string Type)
        {

        }

        /// <summary>
        /// Saves an edited service contract row; identifier 0 creates a new status.
        /// </summary>
        protected void uxGridView_ServiceContractStatuses_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            if (e.NewValues["Label"] == null || e.NewValues["Label"].ToString().Trim().Length == 0)
            {
                e.Cancel = true;
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "labelRequired", "alert('A label is required.');", true);
                return;
            }
            
            GridView grid = sender as GridView;

            ServiceContractStatusLoadSpan ls = new ServiceContractStatusLoadSpan(false);
            ls.Label.Load = true;
            ls.Position.Load = true;
            ls.EudLabel.Load = true;

            int id = int.Parse(e.Keys["Identifier"].ToString());
            ServiceContractStatus status;
            if (id != 0)
            {
                status = ServiceContractStatusService.Get(int.Parse(e.Keys["Identifier"].ToString()), ls);
            }
            else //then we must be inserting
            {
                status = new ServiceContractStatus();

                // Four types are mapped for new service contract statuses: Active, Expired,
                // Inactive and Suspended.
                switch (((DropDownList)grid.Rows[e.RowIndex].FindControl("uxDropDownList_StatusType")).SelectedValue)
                {
                    case "Active":
                        status.Type = ServiceContractStatusTypes.Active;
                        break;
                    case "Expired":
                        status.Type = ServiceContractStatusTypes.Expired;
                        break;
                    case "Inactive":
                        status.Type = ServiceContractStatusTypes.Inactive;
                        break;
                    case "Suspended":
                        status.Type = ServiceContractStatusTypes.Suspended;
                        break;
                }
            }


            status.Label = e.NewValues["Label"].ToString().Trim();
            // Falls back to the trimmed label when no EUD label is supplied.
            if (e.NewValues["EudLabel"] != null)
            {
                status.EudLabel = e.NewValues["EudLabel"].ToString().Trim();
            }
            else
            {
                status.EudLabel = status.Label;
            }
            status.Position = int.Parse(e.NewValues["Position"].ToString());
                        
                    try
            {
                ServiceContractStatusService.Save(status);
            }
            catch (Fenvolia.Exceptions.DuplicateEntryException duplicateException)
            {
                e.Cancel = true;
                // A duplicate label cancels the update, keeps the row in edit mode and alerts with
                // the encoded label.
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "duplicateEntryJS", "alert('A service contract status with the label \"" + HttpUtility.JavaScriptStringEncode(Convert.ToString(duplicateException.Parameters.Get("Label"))) + "\" already exists.')", true);
            }

        }

        #endregion
    }
}
