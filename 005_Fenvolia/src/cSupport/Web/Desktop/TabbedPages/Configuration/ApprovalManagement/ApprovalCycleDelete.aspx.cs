/*
 * Deletes the approval cycles listed as comma-separated ids in the "delete" query string. On the
 * first load each id is sorted into a referenced or an unreferenced list, both kept in ViewState.
 * When none are referenced, every cycle is deleted at once and the user is redirected. Otherwise
 * the page shows the referenced cycles and asks for a replacement cycle, or none. OK then deletes
 * or replaces the referenced cycles and deletes the unreferenced ones. The grids'
 * ObjectDataSources pass both lists to the static SelectReferenced and SelectAll methods.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Web.UI;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.ApprovalManagement
{
    public partial class ApprovalCycleDelete : LicensedPageBase
    {
        // Properties ****************************************
        #region Properties

        private string UrlReferrer
        {
            get
            {
                // This is set only when previousCycle is supplied; Cancel uses it to go back to
                // that cycle.
                return ViewState["UrlReferrer"] as string;
            }
            set
            {
                ViewState["UrlReferrer"] = value;
            }
        }

        private List<int> UnreferencedIds
        {
            get
            {
                // The list is created on first use, so callers never see null and can add to the
                // returned list directly.
                if (ViewState["UnreferencedIds"] == null)
                {
                    ViewState["UnreferencedIds"] = new List<int>();
                }
                return ViewState["UnreferencedIds"] as List<int>;
            }
            set
            {
                ViewState["UnreferencedIds"] = value;
            }
        }

        private List<int> ReferencedIds
        {
            get
            {
                if (ViewState["ReferencedIds"] == null)
                {
                    ViewState["ReferencedIds"] = new List<int>();
                }
                return ViewState["ReferencedIds"] as List<int>;
            }
            set
            {
                ViewState["ReferencedIds"] = value;
            }
        }

        #endregion
        // Events ********************************************
        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            // The ids are classified only on the first request; postbacks rely on the lists
            // already stored in ViewState.
            if (!this.Page.IsPostBack)
            {
                if (String.IsNullOrEmpty(Request.QueryString["delete"]))
                {
                    throw new ArgumentNullException("delete", "The query string argument is required.");
                }

                // To navigate back.
                if (!String.IsNullOrEmpty(Request.QueryString["previousCycle"]))
                {
                    // For example, previousCycle=7 gives "ApprovalCycle.aspx?ID=7".
                    UrlReferrer = "ApprovalCycle.aspx?ID=" + Request.QueryString["previousCycle"];
                }

                string deleteIdString = Request.QueryString["delete"];
                // For example, "3,5" yields ids 3 and 5. An empty segment such as "3,,5" makes
                // Int32.Parse throw, and a repeated id is added, and later deleted, twice.
                foreach (string idString in deleteIdString.Split(','))
                {
                    int id = Int32.Parse(idString);
                    if (ApprovalCycleService.IsReferenced(new ApprovalCycle(id)))
                    {
                        ReferencedIds.Add(id);
                    }
                    else
                    {
                        UnreferencedIds.Add(id);
                    }
                }

                // When every id is unreferenced, the user is not asked anything: all cycles are
                // deleted and the page redirects at once.
                if (ReferencedIds.Count == 0)
                {
                    // Delete the unreferenced ids.
                    foreach (int deleteId in UnreferencedIds)
                    {
                        // Each delete is tried on its own. A failure is published with its cycle
                        // id, the loop moves on, and the redirect still happens.
                        try
                        {
                            ApprovalCycleService.Delete(new ApprovalCycle(deleteId));
                        }
                        catch (Exception ex)
                        {
                            NameValueCollection exceptionParams = new NameValueCollection();
                            exceptionParams.Add("Approval Cycle Id", deleteId.ToString());
                            ExceptionManager.Publish(ex, exceptionParams);
                        }
                    }

                    // Passing true ends the response, so LoadUI below runs only when at least one
                    // id is referenced.
                    Response.Redirect(String.Format("../ViewConfigDocuments.aspx?menuid={0}", this.Page.Request.QueryString["menuid"]), true);
                }
                LoadUI();
            }
        }

        private void LoadUI()
        {
            // Given the redirect above, this throws only if Page_Load reaches it with no
            // referenced ids.
            if (ReferencedIds.Count <= 0)
            {
                throw new Exception("At least one approval cycle identifier to delete must be specified in the coma delimited \"delete\" query string parameter.");
            }
        }

        protected void uxButton_Ok_OnClick(object sender, EventArgs e)
        {
            // With None ticked, the referenced cycles are deleted outright; otherwise each one is
            // replaced by the cycle selected in the grid.
            if (uxCheckBox_None.Checked)
            {
                foreach (int deleteId in ReferencedIds)
                {
                    ApprovalCycleService.Delete(new ApprovalCycle(deleteId));
                }
            }
            else
            {
                // The OK button is enabled only when None is ticked or a row is selected, so
                // SelectedDataKey is set on this path.
                int replaceId = (int)uxGridView_AllApprovalCycles.SelectedDataKey.Value;
                ApprovalCycle affectedCycle = new ApprovalCycle(replaceId);
                foreach (int deleteId in ReferencedIds)
                {
                    ApprovalCycleService.DeleteAndReplace(new ApprovalCycle(deleteId), affectedCycle);
                }
            }
            // The unreferenced cycles are deleted last and without a try/catch, so an exception
            // here skips the remaining deletes and the redirect.
            foreach (int deleteId in UnreferencedIds)
            {
                ApprovalCycleService.Delete(new ApprovalCycle(deleteId));
            }

            Response.Redirect(String.Format("../ViewConfigDocuments.aspx?menuid={0}", this.Page.Request.QueryString["menuid"]));
        }

        protected void uxButton_Cancel_Click(object sender, EventArgs e)
        {
            // This returns to the cycle the user came from, when one was given, instead of the
            // configuration list.
            if (!String.IsNullOrEmpty(UrlReferrer))
            {
                Response.Redirect(UrlReferrer);
                return;
            }

            Response.Redirect(String.Format("../ViewConfigDocuments.aspx?menuid={0}", this.Page.Request.QueryString["menuid"]));
        }

        protected void uxCheckBox_None_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking None clears any selected replacement. Unticking it disables OK until a row
            // is selected.
            if (uxCheckBox_None.Checked)
            {
                uxGridView_AllApprovalCycles.SelectedIndex = -1;
            }

            uxGridView_AllApprovalCycles.Enabled = !uxCheckBox_None.Checked;
            uxButton_Ok.Enabled = uxCheckBox_None.Checked;
        }

        protected void uxGridView_AllApprovalCycles_SelectedIndexChanged(object sender, EventArgs e)
        {
            uxButton_Ok.Enabled = (uxGridView_AllApprovalCycles.SelectedIndex != -1);
        }

        protected void uxObjectDataSource_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // The parameter names match the static select methods' parameters, so both lists reach
            // whichever method the data source calls.
            e.InputParameters.Add("referencedIds", ReferencedIds);
            e.InputParameters.Add("unreferencedIds", UnreferencedIds);
        }

        #endregion
        // Functions ******************************************
        #region Functions

        public static ApprovalCycleCollection SelectReferenced(List<int> referencedIds, List<int> unreferencedIds, string sortExpression)
        {
            // Only the name and description are loaded, which is all the grids display.
            ApprovalCycleLoadSpan loadSpan = new ApprovalCycleLoadSpan(false);
            loadSpan.Name.Load = true;
            loadSpan.Description.Load = true;

            // The unreferenced ids are accepted only to match the shared Selecting parameters;
            // this method does not use them.
            ApprovalCycleCollection approvalCycles = ApprovalCycleCollectionService.Get(referencedIds, loadSpan);
            if (!String.IsNullOrEmpty(sortExpression))
            {
                approvalCycles.Sort(sortExpression);
            }
            return approvalCycles;
        }

        public static ApprovalCycleCollection SelectAll(List<int> referencedIds, List<int> unreferencedIds, string sortExpression)
        {
            ApprovalCycleLoadSpan loadSpan = new ApprovalCycleLoadSpan(false);
            loadSpan.Name.Load = true;
            loadSpan.Description.Load = true;

            // This builds the candidate replacements. The cycles that are about to be deleted
            // without a replacement are then removed, so they cannot be picked. For example, when
            // deleting 3 (referenced) and 5 (unreferenced), cycle 5 is dropped from this list.
            ApprovalCycleCollection allApprovalCycles = ApprovalCycleCollectionService.GetUnreferenced(referencedIds, loadSpan);

            // Remove unreferenced cycles.
            foreach (int unreferencedId in unreferencedIds)
            {
                allApprovalCycles.Remove(new ApprovalCycle(unreferencedId));
            }

            if (!String.IsNullOrEmpty(sortExpression))
            {
                allApprovalCycles.Sort(sortExpression);
            }

            return allApprovalCycles;
        }

        #endregion
    }
}
