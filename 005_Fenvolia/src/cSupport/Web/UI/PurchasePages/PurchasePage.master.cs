/*
 * Handles the purchase page's associated work items: the user can remove selected incidents,
 * problems and changes, or add new ones whose ids arrive through hidden fields. Each handler
 * copies the current purchase's association collection into a new collection, edits the copy and
 * assigns it back to CurrentPurchase. It then rebuilds the matching comma-separated id hidden
 * field and rebinds the associated work items grid. Removal also writes purchase audit history
 * records and refreshes the history and UI; additions re-initialise the menus instead.
 */
#region

using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Linq;
using Telerik.Web.UI;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy;

#endregion

namespace Fenvolia.cSupport.Web.UI.PurchasePages {
    public partial class PurchasePage : LicensedPageBase {
        #region Events

        #region Remove Associated Work Items

        /// <summary>
        /// Removes every work item selected in the grid from the current purchase. It does nothing
        /// when no row is selected.
        /// </summary>
        protected void uxLinkButton_RemoveAssociatedWorkItems_Click(object sender, EventArgs e) {
            if (uxGridView_AssociatedWorkItems.RowSelector.SelectedValues.Count <= 0) return;

            // One timestamp is shared by every audit record this click creates, so they carry the
            // same created date.
            DateTime currentDate = DateTime.Now;

            // set-up purchase audit history record
            var purchaseAuditHistory = new PurchaseAuditHistory {
                                                                    CreatedDate = currentDate,
                                                                    Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier),
                                                                    PurchaseNumber = CurrentPurchase.Number
                                                                };
            var incidenttLoadSpan = new IncidentLoadSpan(false) {
                                                                    Number = { Load = true },
                                                                };
            var problemLoadSpan = new ProblemLoadSpan(false) {
                                                                 Number = { Load = true },
                                                                 SourcePurchase = {Load = true}
                                                             };
            var changeLoadSpan = new ChangeLoadSpan(false) {
                                                               Number = { Load = true },
                                                               SourcePurchase = { Load = true }
                                                           };
            var purchaseLoadSpan = new PurchaseLoadSpan(false) {
                                                                   Number = { Load = true }
                                                               };

            var incidentIds = new List<int>();
            var problemIds = new List<int>();
            var changeIds = new List<int>();
            var purchaseIds = new List<int>();

            // Each selected value is "id:typeCode". The part before the colon is the work item id
            // and the part after it chooses the target list, so "42:" followed by the incident
            // code adds 42 to incidentIds. A value without a colon, or with a non-numeric part,
            // makes the indexing or int.Parse throw.
            const string splitString = ":";

            foreach (var associatedWorkItem in uxGridView_AssociatedWorkItems.RowSelector.SelectedValues) {
                var keyValue = associatedWorkItem.Split(splitString.ToCharArray());
                int workItemType = int.Parse(keyValue[1]);

                switch (workItemType) {
                    case EntityTypes.Incident:
                        incidentIds.Add(int.Parse(keyValue[0]));
                        break;
                    case EntityTypes.Problem:
                        problemIds.Add(int.Parse(keyValue[0]));
                        break;
                    // Unknown type codes are skipped without error.
                    case EntityTypes.Change:
                        changeIds.Add(int.Parse(keyValue[0]));
                        break;
                }
            }

            // The current associations are merged into a fresh collection, which is edited and
            // then assigned back rather than changed in place. The same pattern repeats below for
            // problems and changes.
            var incidents = new IncidentCollection();
            incidents.Merge(CurrentPurchase.AssociatedIncidents);

            // Removal depends on Contains and Remove matching an Incident built from the id alone.
            // Ids not currently associated are ignored.
            foreach (int incidentId in incidentIds) {
                if (incidents.Contains(new Incident(incidentId)))
                    incidents.Remove(new Incident(incidentId));
            }

            CurrentPurchase.AssociatedIncidents = incidents;

            // The hidden field is rebuilt from scratch as ids with a trailing comma, so ids 5 and
            // 9 give "5,9,", and an empty collection gives "".
            uxHiddenField_AssociatedIncidentIds.Value = "";
            foreach (Incident i in CurrentPurchase.AssociatedIncidents)
                uxHiddenField_AssociatedIncidentIds.Value += i.Identifier.ToString() + ",";

            var problems = new ProblemCollection();
            problems.Merge(CurrentPurchase.AssociatedProblems);

            foreach (int problemId in problemIds) {
                if (problems.Contains(new Problem(problemId)))
                    problems.Remove(new Problem(problemId));
            }

            CurrentPurchase.AssociatedProblems = problems;

            uxHiddenField_AssociatedProblemIds.Value = "";
            foreach (Problem p in CurrentPurchase.AssociatedProblems)
                uxHiddenField_AssociatedProblemIds.Value += p.Identifier.ToString() + ",";

            var changes = new ChangeCollection();
            changes.Merge(CurrentPurchase.AssociatedChanges);

            foreach (int changeId in changeIds) {
                if (changes.Contains(new Change(changeId)))
                    changes.Remove(new Change(changeId));
            }

            CurrentPurchase.AssociatedChanges = changes;

            uxHiddenField_AssociatedChangeIds.Value = "";
            foreach (Change c in CurrentPurchase.AssociatedChanges)
                uxHiddenField_AssociatedChangeIds.Value += c.Identifier.ToString() + ",";

            // get associated purchases for purchase number and add to audit history entry
            foreach (Purchase p in PurchaseCollectionService.Get(purchaseIds.ToArray(), purchaseLoadSpan)) {
                PurchaseService.RemoveAssociatedPurchase(CurrentPurchase, p);
                var associatedPurchaseAuditHistory = new PurchaseAuditHistory {
                    CreatedDate = currentDate,
                    Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier),
                    PurchaseNumber = p.Number,
                    Entry = string.Format(PURCHASE_AUDIT_PURCHASE_REMOVED, CurrentPurchase.Title, PurchaseService.GetPurchaseLink(CurrentPurchase))
                };
                PurchaseAuditHistoryService.Save(associatedPurchaseAuditHistory);

                // Entry starts null, and string concatenation treats that as empty, so the first
                // removal simply sets the text.
                purchaseAuditHistory.Entry += string.Format(PURCHASES_AUDIT_PURCHASE_REMOVED, PurchaseService.GetPurchaseLink(p));
                CurrentPurchase.AssociatedPurchases.Remove(p);
            }

            // If no purchase was removed, the entry is still null or empty and no audit record is
            // written for the current purchase.
            if (!string.IsNullOrEmpty(purchaseAuditHistory.Entry))
                PurchaseAuditHistoryService.Save(purchaseAuditHistory);

            // History and UI are refreshed after the audit saves, so the new entries can appear.
            RefreshHistory();
            InitializeUI();

            // The selection is cleared before rebinding, so removed rows don't stay selected.
            uxGridView_AssociatedWorkItems.RowSelector.SelectedValues.Clear();
            uxGridView_AssociatedWorkItems.DataBind();
        }
        #endregion

        /// <summary>
        /// Adds the incidents listed in the new-incident hidden field to the current purchase. It
        /// runs when that field's value changes on postback.
        /// </summary>
        protected void uxHiddenField_NewAssociatedIncidentIds_ValueChanged(object sender, EventArgs e) {
            IncidentCollection incidents = new IncidentCollection();
            incidents.Merge(CurrentPurchase.AssociatedIncidents);

            // An empty field adds nothing. Otherwise the value must be plain comma-separated
            // integers, because an empty piece, such as one left by a trailing comma, makes
            // Int32.Parse throw.
            if (!string.IsNullOrEmpty(uxHiddenField_NewAssociatedIncidentIds.Value)) {
                foreach (string incidentNumber in uxHiddenField_NewAssociatedIncidentIds.Value.Split(','))
                    incidents.Add(new Incident(Int32.Parse(incidentNumber), CurrentPurchase.AssociatedIncidents.LoadSpan));
            }

            CurrentPurchase.AssociatedIncidents = incidents;

            // This rebuilds the comma-terminated list of all associated incident ids, old and new,
            // matching the format the remove handler writes.
            uxHiddenField_AssociatedIncidentIds.Value = "";
            foreach (Incident i in CurrentPurchase.AssociatedIncidents)
                uxHiddenField_AssociatedIncidentIds.Value += i.Identifier.ToString() + ",";

            uxGridView_AssociatedWorkItems.DataBind();

            // Menus are re-initialised after the grid rebinds, presumably so they reflect the new
            // associations.
            InitMenus();
        }

        /// <summary>
        /// Same steps as the incident handler, for problems: merge the existing ones, parse and add
        /// the new ids, reassign, rebuild the id field, rebind and re-initialise the menus.
        /// </summary>
        protected void uxHiddenField_NewAssociatedProblemIds_ValueChanged(object sender, EventArgs e) {
            ProblemCollection problems = new ProblemCollection();
            problems.Merge(CurrentPurchase.AssociatedProblems);

            if (!string.IsNullOrEmpty(uxHiddenField_NewAssociatedProblemIds.Value)) {
                // Each comma-separated piece must parse as an integer. New problems take the
                // existing collection's load span.
                foreach (string problemNumber in uxHiddenField_NewAssociatedProblemIds.Value.Split(','))
                    problems.Add(new Problem(Int32.Parse(problemNumber), CurrentPurchase.AssociatedProblems.LoadSpan));
            }

            CurrentPurchase.AssociatedProblems = problems;

            uxHiddenField_AssociatedProblemIds.Value = "";
            foreach (Problem p in CurrentPurchase.AssociatedProblems)
                uxHiddenField_AssociatedProblemIds.Value += p.Identifier.ToString() + ",";

            uxGridView_AssociatedWorkItems.DataBind();

            InitMenus();
        }

        /// <summary>
        /// Same steps as the incident handler, for changes, driven by the new-change hidden field.
        /// </summary>
        protected void uxHiddenField_NewAssociatedChangeIds_ValueChanged(object sender, EventArgs e) {
            ChangeCollection changes = new ChangeCollection();
            changes.Merge(CurrentPurchase.AssociatedChanges);

            if (!string.IsNullOrEmpty(uxHiddenField_NewAssociatedChangeIds.Value)) {
                foreach (string changeNumber in uxHiddenField_NewAssociatedChangeIds.Value.Split(','))
                    changes.Add(new Change(Int32.Parse(changeNumber), CurrentPurchase.AssociatedChanges.LoadSpan));
            }

            CurrentPurchase.AssociatedChanges = changes;

            // After the reassignment, the field holds every associated change id followed by a
            // comma.
            uxHiddenField_AssociatedChangeIds.Value = "";
            foreach (Change c in CurrentPurchase.AssociatedChanges)
                uxHiddenField_AssociatedChangeIds.Value += c.Identifier.ToString() + ",";

            uxGridView_AssociatedWorkItems.DataBind();

            InitMenus();
        }
        #endregion
    }
}
