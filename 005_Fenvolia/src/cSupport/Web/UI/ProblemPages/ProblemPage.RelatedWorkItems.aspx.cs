/*
 * Manages the problem page's links to incidents, changes and purchases, handles deleting the
 * problem, responds to category and asset changes, and queues notifications for problem events.
 * The client sends newly related ids as comma-separated integers in hidden fields. Each add or
 * remove handler copies the problem's current collection, changes the copy, assigns it back to
 * CurrentProblem, then rebuilds the matching hidden field so the client's id list matches the
 * server. All three kinds of work item appear in the single uxGridView_RelatedIncidents grid, so
 * every handler rebinds that grid. Save-dialog callbacks copy the user's choices into hidden
 * fields before calling SaveProblem or CloseRelatedIncidents.
 */
#region

using System;
using System.ServiceModel;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Common.userControls;
using Fenvolia.cSupport.Web.Common.userControls;
using Fenvolia.cSupport.Web.UI.ProblemPages.UserControls;
using Fenvolia.cSupport.Web.UI.Common;
using Fenvolia.Web.UI.WebControls;

#endregion

namespace Fenvolia.cSupport.Web.UI.ProblemPages
{
	public partial class ProblemPage : LicensedPageBase
	{
		bool         _allowEdit         = true;
        
        /// <summary>
        /// Deletion goes one of two ways: a problem with associated incidents, or one that
        /// ProblemService reports as a source problem, is handed to the DeleteWorkItem dialog with
        /// its identifier; any other problem is deleted right away.
        /// </summary>
        protected void uxButton_Delete_Click(object sender, EventArgs e)
        {

            //Problem; cannot be deleted if any incidents are associated
            if (CurrentProblem.AssociatedIncidents.Count > 0 || ProblemService.IsSourceProblem(new Problem(CurrentProblem.Identifier)))
            {
                //show problem delete dialog
                ScriptManager.RegisterClientScriptBlock(this, GetType(), "deleteProblem",
                    String.Format(@"cSupport.openWindow('../Common/dialogs/DeleteWorkItem.aspx?ID={0}&workItemType=problem', '500', '295', null, false, false, true, false, false, false, true);",
                        CurrentProblem.Identifier.ToString()),
                    true);
            }
            else
            {
                // Reached only when no incidents are associated and the problem is not a source
                // problem; after deleting, a script is registered that closes the browser window.
                ProblemService.Delete(CurrentProblem);
                ScriptManager.RegisterClientScriptBlock(this, GetType(), "closeWindow", "self.close();", true);
            }
        }

        protected void uxButton_PromptCloseRelatedIncidents_Click(object sender, EventArgs e)
        {
            // The flag is set before the dialog is shown and is reset to false in
            // uxProblemSaveDialog_CloseIncidentsCompleted once closing finishes.
            uxProblemSaveDialog.OnlyCloseIncidents = true;
            uxProblemSaveDialog.ShowCloseIncidentsDialog();
        }

        protected void uxHiddenField_NewRelatedIncidentIds_ValueChanged(object sender, EventArgs e)
        {
            // A new collection is filled from the current associations, so ids from the client are
            // added to the existing links rather than replacing them.
            var derivedCollection = new IncidentCollection();

            derivedCollection.Merge(CurrentProblem.AssociatedIncidents);


            //add the new contents from the client -
            if (!String.IsNullOrEmpty(uxHiddenField_NewRelatedIncidentIds.Value))
            {
                // The value must be integers separated by commas; "12,15" adds two incidents,
                // while an empty piece such as a trailing comma makes int.Parse throw.
                string[] NewRelatedIncidents = uxHiddenField_NewRelatedIncidentIds.Value.Split(',');

                foreach (string sID in NewRelatedIncidents)
                {
                    int ID = int.Parse(sID);
                    // Each added incident is built from its id with the LoadSpan of the existing
                    // collection.
                    derivedCollection.Add(new Incident(ID, CurrentProblem.AssociatedIncidents.LoadSpan));
                }
            }

            //setting the collection back to the problem forces a no-loadSpan db query
            CurrentProblem.AssociatedIncidents = derivedCollection;

            //Then finally we synch the client
            //this will require blank out the clientside Hidden field and then loop through the dataset
            //to create the hidden field back up
            uxHiddenField_RelatedIncidentIds.Value = "";

            // The field is rebuilt from the reassigned collection, with a comma after every id:
            // ids 12 and 15 give "12,15,", and an empty collection leaves "".
            foreach (Incident tempIncident in CurrentProblem.AssociatedIncidents)
            {
                uxHiddenField_RelatedIncidentIds.Value += tempIncident.Identifier.ToString() + ",";
            }
            
            // Rebinding the combined grid and calling InitMenus makes the new rows and the menus
            // reflect the updated associations on this postback.
            uxGridView_RelatedIncidents.DataBind();
			InitMenus();
        }

        /// <summary>
        /// Follows the same steps as the incident handler, using AssociatedChanges and
        /// uxHiddenField_RelatedChangeIds.
        /// </summary>
        protected void uxHiddenField_NewRelatedChangeIds_ValueChanged(object sender, EventArgs e)
        {
            var derivedCollection = new ChangeCollection();

            derivedCollection.Merge(CurrentProblem.AssociatedChanges);

            //add the new contents from the client -
            if (!String.IsNullOrEmpty(uxHiddenField_NewRelatedChangeIds.Value))
            {
                // Same format rule as the incident list: integers only, separated by commas, with
                // no empty pieces.
                string[] NewRelatedChanges = uxHiddenField_NewRelatedChangeIds.Value.Split(',');

                foreach (string sID in NewRelatedChanges)
                {
                    int ID = int.Parse(sID);
                    derivedCollection.Add(new Change(ID, CurrentProblem.AssociatedChanges.LoadSpan));
                }
            }

            //setting the collection back to the problem forces a no-loadSpan db query
            CurrentProblem.AssociatedChanges = derivedCollection;

            //Then finally we synch the client
            //this will require blank out the clientside Hidden field and then loop through the dataset
            //to create the hidden field back up
            uxHiddenField_RelatedChangeIds.Value = "";

            foreach (Change tempChange in CurrentProblem.AssociatedChanges)
            {
                uxHiddenField_RelatedChangeIds.Value += tempChange.Identifier.ToString() + ",";
            }

            // Changes are listed in the same grid as incidents, so this grid is rebound here too.
            uxGridView_RelatedIncidents.DataBind();
			InitMenus();
        }

        /// <summary>
        /// Follows the same steps for purchases, using AssociatedPurchases and
        /// uxHiddenField_AssociatedPurchaseIds.
        /// </summary>
        protected void uxHiddenField_NewAssociatedPurchaseIds_ValueChanged(object sender, EventArgs e)
        {
            var derivedCollection = new PurchaseCollection();

            derivedCollection.Merge(CurrentProblem.AssociatedPurchases);


            //add the new contents from the client -
            if (!String.IsNullOrEmpty(uxHiddenField_NewAssociatedPurchaseIds.Value))
            {
                string[] NewAssociatedPurchases = uxHiddenField_NewAssociatedPurchaseIds.Value.Split(',');

                foreach (string sID in NewAssociatedPurchases)
                {
                    int ID = int.Parse(sID);
                    derivedCollection.Add(new Purchase(ID, CurrentProblem.AssociatedPurchases.LoadSpan));
                }
            }

            //setting the collection back to the problem forces a no-loadSpan db query
            CurrentProblem.AssociatedPurchases = derivedCollection;

            //Then finally we synch the client
            //this will require blank out the clientside Hidden field and then loop through the dataset
            //to create the hidden field back up
            uxHiddenField_AssociatedPurchaseIds.Value = "";

            foreach (Purchase tempPurchase in CurrentProblem.AssociatedPurchases)
            {
                uxHiddenField_AssociatedPurchaseIds.Value += tempPurchase.Identifier.ToString() + ",";
            }

            // Purchases also appear in the combined grid, so it is rebound.
            uxGridView_RelatedIncidents.DataBind();
			InitMenus();

        }

	    protected void uxLinkButton_RemoveRelatedIncidents_Click(object sender, EventArgs e)
	    {
	      // With no rows selected, nothing is changed and the grid is not rebound.
	      if (uxGridView_RelatedIncidents.RowSelector.SelectedValues.Count <= 0)
	      {
	        return;
	      }

          var uxIncidentLoadSpan = new IncidentLoadSpan(false);
          uxIncidentLoadSpan.Number.Load = true;

          var uxChangeLoadSpan = new ChangeLoadSpan(false);
          uxChangeLoadSpan.Number.Load = true;

          var uxPurchaseLoadSpan = new PurchaseLoadSpan(false);
          uxPurchaseLoadSpan.Number.Load = true;
          uxPurchaseLoadSpan.SourceProblem.Load = true;
          uxPurchaseLoadSpan.IsPendingApproval.Load = true;
          uxPurchaseLoadSpan.ApprovalState.Load = true;

          List<int>               IncidentEntityID      = new List<int>();
	      List<int>               ChangeEntityID        = new List<int>();
          List<int> PurchaseEntityID = new List<int>();

	      const string            separator             = ":";
          string[] splitID;

          foreach (string currentString in uxGridView_RelatedIncidents.RowSelector.SelectedValues)
          {
              // Each selected value has the form "id:entityType". For "42:X" where X equals
              // EntityTypes.Change, 42 goes into ChangeEntityID. A value whose type is not
              // incident, change or purchase is ignored, and a value without a colon makes
              // splitID[1] throw.
              splitID = currentString.Split(separator.ToCharArray());
              int tempEntityID = int.Parse(splitID[1]);
              //based on the string split "EntityID" - we can determin which list to place the number in
              if (tempEntityID == EntityTypes.Incident)
              {
                  IncidentEntityID.Add(int.Parse(splitID[0]));
              }
              else if (tempEntityID == EntityTypes.Change)
              {
                  ChangeEntityID.Add(int.Parse(splitID[0]));
              }
              else if (tempEntityID == EntityTypes.Purchase)
              {
                  PurchaseEntityID.Add(int.Parse(splitID[0]));
              }
          }


	      var incidentCollection = new IncidentCollection();

	      // The removal works on a copy of the current incidents, which is then assigned back to
	      // the problem.
	      incidentCollection.Merge(CurrentProblem.AssociatedIncidents);
	      

	      //updated incidents
	      foreach (int incID in IncidentEntityID)
	      {
	        // Membership is tested against a new Incident built from the id alone. Checking
	        // Contains first means an id that is no longer associated is skipped instead of being
	        // removed.
	        if (incidentCollection.Contains(new Incident(incID)))
	          incidentCollection.Remove(new Incident(incID));

	      }
	      CurrentProblem.AssociatedIncidents = incidentCollection;

	      // The hidden field is rebuilt with the same "id," pattern as the add handlers, so the
	      // client list loses the removed ids.
	      uxHiddenField_RelatedIncidentIds.Value = "";

	      foreach (Incident tempIncident in CurrentProblem.AssociatedIncidents)
	      {
	        uxHiddenField_RelatedIncidentIds.Value += tempIncident.Identifier.ToString() + ",";
	      }


          //updated changes
          var changeCollection = new ChangeCollection();
          // Changes go through the same copy, remove and reassign steps as incidents.
          changeCollection.Merge(CurrentProblem.AssociatedChanges);


          foreach (int changeID in ChangeEntityID)
          {
              if (changeCollection.Contains(new Change(changeID)))
                  changeCollection.Remove(new Change(changeID));
          }
          CurrentProblem.AssociatedChanges = changeCollection;

          uxHiddenField_RelatedChangeIds.Value = "";

          foreach (Change tempChange in CurrentProblem.AssociatedChanges)
          {
              uxHiddenField_RelatedChangeIds.Value += tempChange.Identifier.ToString() + ",";
          }


          //updated purchases
          var purchaseCollection = new PurchaseCollection();
          // Purchases go through the same copy, remove and reassign steps.
          purchaseCollection.Merge(CurrentProblem.AssociatedPurchases);


          foreach (int purchaseID in PurchaseEntityID)
          {
              if (purchaseCollection.Contains(new Purchase(purchaseID)))
                  purchaseCollection.Remove(new Purchase(purchaseID));
          }
          CurrentProblem.AssociatedPurchases = purchaseCollection;

          uxHiddenField_AssociatedPurchaseIds.Value = "";

          foreach (Purchase tempPurchase in CurrentProblem.AssociatedPurchases)
          {
              uxHiddenField_AssociatedPurchaseIds.Value += tempPurchase.Identifier.ToString() + ",";
          }

          //update the open related incidents flag
          if (CurrentProblem.AssociatedIncidents.Count == 0)
          {
              uxHiddenField_OpenRelatedIncidentsExist.Value = Boolean.FalseString.ToLower();
          }


	      //for the purposes of the current session
          RefreshHistory();

          // RefreshHistory and InitializeUI run after all three collections are reassigned, so
          // both work from the updated associations.
          InitializeUI();

	      // The selection is cleared before DataBind so the removed rows' keys do not stay marked
	      // as selected.
	      uxGridView_RelatedIncidents.RowSelector.SelectedValues.Clear();
	      uxGridView_RelatedIncidents.DataBind();

	    }

        protected void uxLinkButton_RefreshAssociated_Click(object sender, EventArgs e)
        {
            // Only rebinds the combined grid; the problem's collections and the hidden fields are
            // left unchanged.
            uxGridView_RelatedIncidents.DataBind();
        }

        protected void uxHiddenField_CategoryId_ValueChanged(object sender, CategorySelectionChangedEventArgs e)
        {
            // The load span starts with nothing loaded (false) and turns on only the listed parts:
            // call script, entry, service level agreement name, the parent, and group access with
            // group type for both the category and its parent.
            var loadSpan = new CategoryLoadSpan(false);
            //add the load identification of the category
            loadSpan.CallScript.Load = true;
            //add the load span of the entry
            loadSpan.Entry.Load = true;
            loadSpan.GroupsWithAccess.Load = true;
            loadSpan.GroupsWithAccess.GroupType.Load = true;
            loadSpan.Parent.GroupsWithAccess.Load = true;
            loadSpan.Parent.GroupsWithAccess.GroupType.Load = true;

            //add the load for the parent
            loadSpan.Parent.Load = true;
            loadSpan.ServiceLevelAgreement.Name.Load = true;
            // Replaces the problem's category with one built from the selected id and this load
            // span.
            CurrentProblem.Category = new Category(e.SelectedCategoryID, loadSpan);
        }

        private void PlaceNotificationsInQueue(ProblemNotificationEvent events)
        {
            // Queues the events without work-history data, so a WorkHistoryAdd event queued this
            // way keeps the routing comment, if there is one, as its message.
            PlaceNotificationsInQueue(events, null);
        }

        private void PlaceNotificationsInQueue(ProblemNotificationEvent events, ProblemWorkHistory historyData)
        {
            // events is a set of bit flags that is checked one flag at a time; Create|Reassignment
            // queues two notifications, Create first. Flags other than these six queue nothing.
            if ((events & ProblemNotificationEvent.Create) > 0)
            {
                PlaceNotificationInQueue(ProblemNotificationEvent.Create, historyData);
            }

            if ((events & ProblemNotificationEvent.Reassignment) > 0)
            {
                PlaceNotificationInQueue(ProblemNotificationEvent.Reassignment, historyData);
            }
            if ((events & ProblemNotificationEvent.PublishedToEud) > 0)
            {
                PlaceNotificationInQueue(ProblemNotificationEvent.PublishedToEud, historyData);
            }
            if ((events & ProblemNotificationEvent.WorkHistoryAdd) > 0)
            {
                PlaceNotificationInQueue(ProblemNotificationEvent.WorkHistoryAdd, historyData);
            }
            if ((events & ProblemNotificationEvent.WorkaroundFound) > 0)
            {
                PlaceNotificationInQueue(ProblemNotificationEvent.WorkaroundFound, historyData);
            }
            if ((events & ProblemNotificationEvent.Closed) > 0)
            {
                PlaceNotificationInQueue(ProblemNotificationEvent.Closed, historyData);
            }
        }

        private void PlaceNotificationInQueue(ProblemNotificationEvent notificationEvent, ProblemWorkHistory historyData)
        {
            // The author, assignee, initiating rep, previous assignee and problem are set as new
            // objects built from identifiers only.
            var problemNotification = new ProblemNotification();
            /* Pull in :
             *  Person Creating Ticket
             *  Assigned Rep
             *  Problem PK
             *  Problem Number
             */
            problemNotification.Author = new SupportRepresentative(CurrentProblem.Author.Identifier);
            // DateTime.Now records the local server time.
            problemNotification.DateCreated = DateTime.Now;
            problemNotification.Assignee = new SupportRepresentative(CurrentProblem.Assignee.Identifier);
            problemNotification.Problem = new Problem(CurrentProblem.Identifier);
            problemNotification.ProblemNumber = CurrentProblem.Number;
            // The initiating rep is the current user from CurrentRepProxyService, not a person
            // stored on the problem.
            problemNotification.InitiatingSupportRep = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            problemNotification.OldAssignee = new SupportRepresentative(CurrentProblem.PreviousAssignee.Identifier);
            problemNotification.ProblemEvent = notificationEvent;
            
            // A non-blank routing comment becomes the message, with a "COMMENT: " prefix.
            if(uxHiddenField_RoutingComments.Value.Trim().Length > 0)
            {
                problemNotification.Message = "COMMENT: " + uxHiddenField_RoutingComments.Value;               
            }

            // For WorkHistoryAdd with history data, and always for WorkaroundFound, the message is
            // replaced by the history entry or the workaround, so the routing comment is kept only
            // for other events or when historyData is null.
            if (ProblemNotificationEvent.WorkHistoryAdd == notificationEvent)
            {
                if (historyData != null)
                {
                    problemNotification.Message = historyData.Entry;
                }
            } //Added workaround
            else if(ProblemNotificationEvent.WorkaroundFound == notificationEvent)
            {
                problemNotification.Message = CurrentProblem.WorkAround;
            }

            // One notification is saved for each call; PlaceNotificationsInQueue calls this once
            // for each flag that is set.
            ProblemNotificationService.Save(problemNotification);
        }

        protected void uxProblemSaveDialog_SaveCompleted(object sender, Save.ProblemSaveDialogEventArgs e)
        {
            //if the work history entry back to the page
            if (!string.IsNullOrEmpty(e.WorkHistoryEntry))
            {
                // The stored work-history text is replaced only when the dialog returns a
                // non-empty entry; otherwise the earlier value stays.
                uxHiddenField_SaveDialogWorkHistory.Value = e.WorkHistoryEntry;
            }

            //Add the work history to the CurrentProblem
            uxHiddenField_TimeWorkedHr.Value = e.Hours.ToString();
            uxHiddenField_TimeWorkedMin.Value = e.Minutes.ToString();
            // The booleans are lowercased, so the fields hold "true" or "false" rather than "True"
            // or "False".
            uxHiddenField_CloseRelatedIncidents.Value = e.CloseIncidents.ToString().ToLower();
            uxHiddenField_ResolutionForIncidents.Value = e.IncidentResolution;
            uxHiddenField_SaveKbaseEntry.Value = e.CreateKbase.ToString().ToLower();
            // Every choice is in the hidden fields before SaveProblem runs; SaveAndCloseWindow is
            // passed through as the dialog reports it.
            SaveProblem(uxProblemSaveDialog.SaveAndCloseWindow);
        }

        protected void uxProblemSaveDialog_CloseIncidentsCompleted(object sender, Save.ProblemSaveDialogEventArgs e)
        {
            uxHiddenField_ResolutionForIncidents.Value = e.IncidentResolution;
            // The resolution text is stored before CloseRelatedIncidents is called; an empty
            // result means no script is registered.
            string str = CloseRelatedIncidents();

            if (str.Length > 0)
            {
                // The last character of the result is dropped, so a result such as "5,9," reaches
                // WorkItem.showUnaffectedWorkItems as "5,9", along with the problem's entity name.
                ScriptManager.RegisterStartupScript(this, GetType(),
                    "unaffectedWorkItems",
                    string.Format("WorkItem.showUnaffectedWorkItems('{0}', '{1}')", str.Substring(0, str.Length - 1), CurrentProblem.EntityName),
                    true);
            }

            // The grid and menus are refreshed so the incidents that were just closed show their
            // new state.
            uxGridView_RelatedIncidents.DataBind();
			InitMenus();

            //reset boolean values
            uxProblemSaveDialog.OnlyCloseIncidents = false;
            //reset the dialog
            uxProblemSaveDialog.SaveDialogShown = false;
        }

        protected void uxAssetViewer_AssetsChanged(object sender, AssetViewer.AssetViewerEventArgs e)
        {
            // The scan viewer receives the same asset collection that the asset viewer reported,
            // keeping the two views in step.
            uxAssetScanViewer.CurrentAssets = e.Assets;
        }

	}

}
