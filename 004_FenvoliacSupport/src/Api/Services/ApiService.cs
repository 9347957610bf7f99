/*
 * Serves change tickets through the API service: list and count queries, save, delete, and thin
 * approval calls. The two list methods build a load span from the requested property names and
 * turn each internal Change into an API Change. They fill each computed flag only when that name
 * or "ALL" is requested. SaveChange compares the incoming change with the stored copy, then saves
 * it, completes its workflow item, closes linked tickets and records notifications in one
 * transaction. DeleteChange first reshapes or removes the change's ChangeWorkflowHierarchy through
 * ChangeWorkflowService, and only then deletes the change. SaveChange uses the private
 * SaveChangeNotification to record each event it detects.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.ServiceModel.Activation;
using System.ServiceModel;
using System.Xml.XPath;
using System.Collections.Generic;

using Fenvolia.cSupport.Api.Entities;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Services;
using Incident = Fenvolia.cSupport.Entities.Incident;

namespace Fenvolia.cSupport.Api.Services
{
    public partial class ApiService : Fenvolia.cSupport.Api.Contracts.IApiService
    {
        /// <summary>
        /// Returns one API Change per stored change matching query. propertiesToLoad drives both
        /// the load span and which computed flags are filled, with "ALL" acting as a wildcard.
        /// Names are matched case-sensitively by List.Contains. Every flag block calls Contains on
        /// the list, so a null list fails as soon as one change is returned.
        /// </summary>
        public List<Entities.Change> GetChangeCollection(EntityQuery query, List<string> propertiesToLoad)
        {
            // Build a load span based on the properties the user has asked for
            Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan changeLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan();
            // The span is filled before the fetch; the flag blocks below read Workflow,
            // AssociatedIncidents and AssociatedProblems from whatever this fetch returned.
            this.BuildChangeLoadSpan(changeLoadSpan, propertiesToLoad);

            // Fetch the change collection
            ChangeCollection changes = ChangeCollectionService.Get(query, changeLoadSpan);

            // Translate the collection to the API format
            List<Fenvolia.cSupport.Api.Entities.Change> apiEntities = new List<Fenvolia.cSupport.Api.Entities.Change>();
            
            // Translate the collection to the API format
            foreach(Fenvolia.cSupport.Entities.Change cEntity in changes)
            {
                // The explicit cast yields the API entity; flags are written on bEntity, while
                // reads of internal-only members such as Workflow go through cEntity.
                Entities.Change bEntity = (Entities.Change)cEntity;
                // Strip the full the description if we got it and only return the truncated description
                if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("DescriptionTruncated"))
                {
                    // truncate description
                    if (bEntity.Description != null && bEntity.Description.Length > 100)
                    {
                        // Remove(99) keeps characters 0 to 98, so a 150-character description
                        // becomes 99 characters long.
                        bEntity.DescriptionTruncated = bEntity.Description.Remove(99);
                    }
                    else
                    {
                        // A null description, or one of 100 characters or fewer, is copied
                        // unchanged, so a 100-character text stays 100 long.
                        bEntity.DescriptionTruncated = bEntity.Description;
                    }

                    // If the user didn't request an alltruncated then clean up the description
                    if (!propertiesToLoad.Contains("ALL") && !propertiesToLoad.Contains("Description"))
                    {
                        // The full text is cleared only when the caller asked for the truncated
                        // form alone; with "ALL" or "Description" both fields are returned.
                        bEntity.Description = null;
                    }
                }

                // Check to see if this change has open children
                if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("HasOpenChildren"))
                {
                    // FindItemForChange locates this change inside its workflow tree and FindItem
                    // resolves that to a WorkflowItem; the null check below covers a change not
                    // found in the tree.
                    WorkflowItem workflowItem = cEntity.Workflow.WorkflowHierarchy.FindItem(ChangeWorkflowService.FindItemForChange(cEntity.Workflow.WorkflowHierarchy.Items, cEntity.Identifier));

                    // HasOpenChildren is the negation of ChildChangesAreClosed over the item's
                    // ChildItems; with no item the flag is false.
                    if (workflowItem != null)
                        bEntity.HasOpenChildren = !ChangeService.ChildChangesAreClosed(workflowItem.ChildItems);
                    else
                        bEntity.HasOpenChildren = false;
                }

                // Check to see if the change is the parent change of a workflow
                if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("IsWorkflowParent"))
                {
                    // The same lookup is repeated here, so this flag works when requested without
                    // HasOpenChildren.
                    WorkflowItem workflowItem = cEntity.Workflow.WorkflowHierarchy.FindItem(ChangeWorkflowService.FindItemForChange(cEntity.Workflow.WorkflowHierarchy.Items, cEntity.Identifier));
                    // All three must hold: an item exists, its TemplateId is above zero, and
                    // ChildTemplateChangesAreClosed reports false. A TemplateId of 0 always gives
                    // false.
                    if (workflowItem != null && workflowItem.TemplateId > 0 && !ChangeService.ChildTemplateChangesAreClosed(workflowItem.ChildItems))
                        bEntity.IsWorkflowParent = true;
                    else
                        bEntity.IsWorkflowParent = false;
                }

                // Check to see if the change has open incidents
                if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("HasOpenIncidents"))
                {
                    // Starts false, so a change with no associated incidents reports no open
                    // incidents.
                    bEntity.HasOpenIncidents = false;
                    foreach(Incident incident in cEntity.AssociatedIncidents)
                    {
                        // Both Open and Suspended count as open; every other status type is
                        // ignored.
                        if (incident.Status.Type == Fenvolia.cSupport.Entities.IncidentStatusTypes.Open || incident.Status.Type == Fenvolia.cSupport.Entities.IncidentStatusTypes.Suspended)
                        {
                            bEntity.HasOpenIncidents = true;
                            // The first open incident settles the flag, so the scan stops there.
                            break;
                        }
                    }
                }

                // Check to see if the change has open problems
                if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("HasOpenProblem"))
                    bEntity.HasOpenProblem = (cEntity.AssociatedProblems.Count > 0 && cEntity.AssociatedProblems[0].Status.Type != Fenvolia.cSupport.Entities.ProblemStatusTypes.Closed );

                // Check to see if the change has children
                if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("HasChildren"))
                {
                    // The hierarchy is read once into a local and reused for both the search and
                    // the lookup.
                    ChangeWorkflowHierarchy workflow = cEntity.Workflow.WorkflowHierarchy;
                    WorkflowItem currentItem = workflow.FindItem(ChangeWorkflowService.FindItemForChange(workflow.Items, cEntity.Identifier));

                    // HasChildren only tests that ChildItems is non-empty, without regard to the
                    // status of those items, unlike HasOpenChildren.
                    if (currentItem != null)
                        bEntity.HasChildren = currentItem.ChildItems.Count > 0;
                    else
                        bEntity.HasChildren = false;
                }

                // Source-change status is decided wholly by ChangeService.IsSourceChange.
                if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("IsSourceChange"))
                {
                    bEntity.IsSourceChange = ChangeService.IsSourceChange(cEntity);
                }

                // Every fetched change is added, in the order the collection yields them, whatever
                // flags were requested.
                apiEntities.Add(bEntity);
            }

            // An empty query result gives an empty list, never null.
            return apiEntities;
        }

        /// <summary>
        /// Counts matching changes by delegating to ChangeCollectionService.GetCount; no load span
        /// is built and no flags are computed.
        /// </summary>
        public int GetChangeCollectionCount(EntityQuery query)
        {
            return ChangeCollectionService.GetCount(query);
        }

        /// <summary>
        /// Saves an API change and returns its identifier. The steps run in a fixed order. First it
        /// converts the change, sets load flags and blanks disabled features. For an existing
        /// change it then compares against the stored copy to set the notification flags. Finally
        /// one transaction saves the change, completes its workflow item, closes linked incidents
        /// and problems, and records notifications. Any exception rolls the transaction back and is
        /// rethrown.
        /// </summary>
        public int SaveChange(Entities.Change change)
        {
            // Convert the api change object to a cSupport.Entities.Change object
            // We need to set up load spans to make this possible 
            Fenvolia.cSupport.Entities.Change convertedChange = (Fenvolia.cSupport.Entities.Change)change;

            // Sets Load on each of these span paths of the converted change before it is saved;
            // Category and CustomFields are handled separately below.
            convertedChange.LoadSpan.RouteCount.Load = true;
            convertedChange.LoadSpan.Status.Type.Load = true;
            // Both Workflow and its nested Workflow are flagged; the closing branch later builds a
            // ChangeWorkflow from convertedChange.LoadSpan.Workflow.
            convertedChange.LoadSpan.Workflow.Load = true;
            convertedChange.LoadSpan.Workflow.Workflow.Load = true;
            // PreviousAssignee is flagged here and is what SaveChangeNotification copies into
            // OldAssignee.
            convertedChange.LoadSpan.PreviousAssignee.Load = true;
            convertedChange.LoadSpan.LastEscalationDate.Load = true;
            convertedChange.LoadSpan.AssigneeTimelineEvents.Load = true;
            convertedChange.LoadSpan.CategoryTimelineEvents.Load = true;
            convertedChange.LoadSpan.PriorityTimelineEvents.Load = true;
            convertedChange.LoadSpan.StatusTimelineEvents.Load = true;
            // Incident fields are flagged under AssociatedIncidents, and again under
            // AssociatedProblems.AssociatedIncidents for the incidents hanging off each problem.
            convertedChange.LoadSpan.AssociatedIncidents.Number.Load = true;
            convertedChange.LoadSpan.AssociatedIncidents.Status.Type.Load = true;
            convertedChange.LoadSpan.AssociatedIncidents.Status.Label.Load = true;
            convertedChange.LoadSpan.AssociatedIncidents.IssueResolution.Load = true;
            convertedChange.LoadSpan.AssociatedIncidents.Author.Load = true;
            convertedChange.LoadSpan.AssociatedIncidents.Category.Load = true;
            convertedChange.LoadSpan.AssociatedIncidents.Assignee.Load = true;
            convertedChange.LoadSpan.AssociatedIncidents.Customer.Load = true;
            convertedChange.LoadSpan.AssociatedIncidents.IssueDescription.Load = true;
            convertedChange.LoadSpan.AssociatedIncidents.IsPendingApproval.Load = true;
            convertedChange.LoadSpan.AssociatedIncidents.CreatedDate.Load = true;
            convertedChange.LoadSpan.AssociatedIncidents.Priority.Load = true;
            convertedChange.LoadSpan.AssociatedIncidents.PreviousAssignee.Load = true;
            convertedChange.LoadSpan.AssociatedIncidents.StatusTimelineEvents.Load = true;
            convertedChange.LoadSpan.AssociatedProblems.AssociatedIncidents.Number.Load = true;
            convertedChange.LoadSpan.AssociatedProblems.AssociatedIncidents.Status.Type.Load = true;
            convertedChange.LoadSpan.AssociatedProblems.AssociatedIncidents.Status.Label.Load = true;
            convertedChange.LoadSpan.AssociatedProblems.AssociatedIncidents.IssueResolution.Load = true;
            convertedChange.LoadSpan.AssociatedProblems.AssociatedIncidents.Author.Load = true;
            convertedChange.LoadSpan.AssociatedProblems.AssociatedIncidents.Category.Load = true;
            convertedChange.LoadSpan.AssociatedProblems.AssociatedIncidents.Assignee.Load = true;
            convertedChange.LoadSpan.AssociatedProblems.AssociatedIncidents.Customer.Load = true;
            convertedChange.LoadSpan.AssociatedProblems.AssociatedIncidents.IssueDescription.Load = true;
            convertedChange.LoadSpan.AssociatedProblems.AssociatedIncidents.IsPendingApproval.Load = true;
            convertedChange.LoadSpan.AssociatedProblems.AssociatedIncidents.CreatedDate.Load = true;
            convertedChange.LoadSpan.AssociatedProblems.AssociatedIncidents.Priority.Load = true;
            convertedChange.LoadSpan.AssociatedProblems.AssociatedIncidents.PreviousAssignee.Load = true;
            convertedChange.LoadSpan.AssociatedProblems.AssociatedIncidents.StatusTimelineEvents.Load = true;
            // Problem-level fields follow the nested incident fields.
            convertedChange.LoadSpan.AssociatedProblems.Status.Type.Load = true;
            convertedChange.LoadSpan.AssociatedProblems.Status.Label.Load = true;
            convertedChange.LoadSpan.AssociatedProblems.Number.Load = true;
            convertedChange.LoadSpan.AssociatedProblems.Resolution.Load = true;
            convertedChange.LoadSpan.AssociatedProblems.Author.Load = true;
            convertedChange.LoadSpan.AssociatedProblems.Category.Load = true;
            convertedChange.LoadSpan.AssociatedProblems.Assignee.Load = true;
            convertedChange.LoadSpan.AssociatedProblems.CreatedDate.Load = true;
            convertedChange.LoadSpan.AssociatedProblems.Priority.Load = true;
            convertedChange.LoadSpan.AssociatedProblems.PreviousAssignee.Load = true;
            convertedChange.LoadSpan.AssociatedProblems.StatusTimelineEvents.Load = true;
            // Only the Company path under Customer is flagged.
            convertedChange.LoadSpan.Customer.Company.Load = true;

            // If the categories are no longer enabled, null the value, otherwise it will get saved
            if (!SysConfig.Incident.Categories.Enabled)
            {
                // The switch read here is SysConfig.Incident.Categories.Enabled. When it is off,
                // both the value and its span state are cleared.
                convertedChange.Category = null;
                convertedChange.LoadSpan.Category.SetState(LoadSpanState.NotLoaded);
            }

            // If custom fields are not enabled null the value, otherwise it will get saved
            if (!Data.Proxy.Config.SysConfig.Change.UseCustomFields)
            {
                // Custom fields follow the same pattern, keyed on
                // SysConfig.Change.UseCustomFields.
                convertedChange.CustomFields = null;
                convertedChange.LoadSpan.CustomFields.SetState(LoadSpanState.NotLoaded);
            }

            // Captured before ChangeService.Save runs, so the notification step inside the
            // transaction still knows whether this call created the change.
            bool isNewChange = convertedChange.IsNew;

            // Flags to make sure the correct notifications are sent out
            bool changeClosed = false;
            // changeClosed, changeReassigned and changeResultAdded start false. Only the
            // existing-change branch sets them, by comparing with the stored copy.
            bool changeReassigned = false;
            bool changeResultAdded = false;

            // If the change is new, prep for save
            if (isNewChange)
            {
                // A new change always gets a fresh Guid and a Number from UniqueNumberGenerator,
                // overwriting whatever the conversion produced.
                convertedChange.Guid = Guid.NewGuid();
                convertedChange.Number = Fenvolia.Util.UniqueNumberGenerator.GetUniqueNumber();

                // Set up the custom number
                Fenvolia.cSupport.Entities.ChangeCustomNumberConfig customNumberConfig = ChangeCustomNumberConfigService.Get(1, new ChangeCustomNumberConfigLoadSpan(true));
                // The custom number config with identifier 1 is consulted. A number is generated
                // only when it is both enabled and set to auto-generate; otherwise CustomNumber
                // keeps its converted value.
                if (customNumberConfig.Enable && customNumberConfig.AutoGenerate)
                    convertedChange.CustomNumber = ChangeCustomNumberConfigService.GetChangeCustomNumber();

                // The escalation clock of a new change starts at its CreatedDate.
                convertedChange.LastEscalationDate = convertedChange.CreatedDate;
            }
            else
            {
                // The stored copy is loaded from a span built with false, flagging only Priority,
                // Status.Type, Assignee and Results. These are the fields compared below. This
                // read happens before the transaction begins.
                Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan changeLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan(false);
                changeLoadSpan.Priority.Load = true;
                changeLoadSpan.Status.Type.Load = true;
                changeLoadSpan.Assignee.Load = true;
                changeLoadSpan.Results.Load = true;
                Fenvolia.cSupport.Entities.Change oldChange = ChangeService.Get(convertedChange.Identifier, changeLoadSpan);

                // If the priority of the new ticket doesn't match that in the db then a priority change has occurred
                if (oldChange.Priority != convertedChange.Priority)
                    convertedChange.LastEscalationDate = convertedChange.ModifiedDate;

                // Check to see if the new change is closed and the old one was not
                if (convertedChange.Status.Type == Fenvolia.cSupport.Entities.ChangeStatusTypes.Closed && oldChange.Status.Type != Fenvolia.cSupport.Entities.ChangeStatusTypes.Closed)
                    changeClosed = true;

                // Check to see if the new change has a different assignee to the old one
                if (oldChange.Assignee != convertedChange.Assignee)
                {
                    // A reassignment raises CHANGE_ASSIGNED later and increments RouteCount by
                    // one; a RouteCount of 2 is saved as 3.
                    changeReassigned = true;
                    convertedChange.RouteCount++;
                }

                // Check to see if a new resolution has been added
                if (!String.IsNullOrEmpty(convertedChange.Results) && String.IsNullOrEmpty(oldChange.Results))
                    changeResultAdded = true;
            }

            // Start a transaction so that all changes are commited together
            try
            {
                // Everything from here to Commit runs in one transaction. It covers the change
                // save, workflow completion, closing incidents and problems, and the notification
                // rows, so a failure in any of them rolls back the whole set.
                Fenvolia.Data.Access.TransactionManager.BeginTransaction();

                // Save the change
                ChangeService.Save(convertedChange);

                // close original workflow item
                if (!convertedChange.Workflow.IsNew && convertedChange.Status.Type == Fenvolia.cSupport.Entities.ChangeStatusTypes.Closed)
                { 
                    // This empty hierarchy is replaced a few lines down by the one held on the
                    // change's current workflow.
                    ChangeWorkflowHierarchy workflow = new ChangeWorkflowHierarchy();
                        
                    // Only a closed change that already belongs to a saved workflow gets here. The
                    // ChangeWorkflow is rebuilt from the workflow identifier and the flagged
                    // Workflow span, and its hierarchy is searched for this change's item.
                    Fenvolia.cSupport.Entities.ChangeWorkflow currWorkflow = new Fenvolia.cSupport.Entities.ChangeWorkflow(convertedChange.Workflow.Identifier,
                                                                                                   convertedChange.LoadSpan.Workflow);
                    workflow = currWorkflow.WorkflowHierarchy;
                    WorkflowItem currentItem = workflow.FindItem(ChangeWorkflowService.FindItemForChange(workflow.Items, convertedChange.Identifier));
                        
                    // Check if this item is already set to complete
                    if (!currentItem.ItemCompleted)
                    {
                        // ItemCompleted guards the block, so saving an already completed item
                        // again does not close children or generate changes a second time. The
                        // updated hierarchy is serialized back onto currWorkflow before the calls
                        // that receive it.
                        currentItem.ItemCompleted = true;
                        currWorkflow.Workflow = workflow.Serialize();

                        // Close open children changes if necessary
                        if (!String.IsNullOrEmpty(change.ResultForChildren))
                        {
                            // Child changes are closed only when the caller supplied
                            // ResultForChildren. The acting rep is built from the API change's
                            // ModifiedBy identifier. GenerateChangesForWorkflow runs afterwards
                            // whether or not children were closed.
                            ChangeService.CloseOpenChildChanges(convertedChange, currentItem, new cSupport.Entities.SupportRepresentative(change.ModifiedBy.Identifier), currWorkflow, change.ResultForChildren);
                        }
                            
                        // Generate new changes for changes in the change that was just closed
                        ChangeService.GenerateChangesForWorkflow(currWorkflow, new cSupport.Entities.SupportRepresentative(change.ModifiedBy.Identifier), convertedChange.Identifier);
                    }
                }

                // Close the associated incidents
                if (!String.IsNullOrEmpty(change.ResolutionForIncidents))
                    cSupport.Services.ChangeService.CloseAssociatedIncidents(convertedChange, convertedChange.AssociatedIncidents, true, change.ResolutionForIncidents, change.ResolutionForProblem);

                // Close the associated problems
                if (!String.IsNullOrEmpty(change.ResolutionForProblem))
                    cSupport.Services.ChangeService.CloseAssociatedProblems(convertedChange, change.ResolutionForIncidents, change.ResolutionForProblem);
                
                // Save the change notification
                if (isNewChange)
                    this.SaveChangeNotification(ChangeNotificationEvent.CHANGE_CREATED, convertedChange);
                // Notifications are independent, so one save can record several. An existing
                // change that is reassigned and closed in the same call records CHANGE_ASSIGNED,
                // then CHANGE_CLOSED.
                if (changeReassigned)
                    this.SaveChangeNotification(ChangeNotificationEvent.CHANGE_ASSIGNED, convertedChange);
                // CHANGE_CLOSED also fires for a change created already closed, because
                // changeClosed is only ever set in the existing-change branch.
                if (changeClosed || (isNewChange && convertedChange.Status.Type == Fenvolia.cSupport.Entities.ChangeStatusTypes.Closed))
                    this.SaveChangeNotification(ChangeNotificationEvent.CHANGE_CLOSED, convertedChange);
                // RESOLUTION_ADDED fires only when Results goes from null or empty in the stored
                // copy to non-empty; editing an existing result does not qualify.
                if (changeResultAdded)
                    this.SaveChangeNotification(ChangeNotificationEvent.RESOLUTION_ADDED, convertedChange);

                // Commit the transaction
                Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Commit();
            }
            catch (System.Exception ex)
            {
                // InTransaction is checked because the failure may arise before a transaction is
                // active, leaving nothing to roll back.
                if (Fenvolia.Data.Access.TransactionManager.InTransaction)
                {
                    Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Rollback(ex);
                }

                // throw; rethrows the original exception with its stack trace after the rollback.
                throw;
            }

            // The identifier is read after ChangeService.Save has run.
            return convertedChange.Identifier;
        }

        /// <summary>
        /// Deletes a change after detaching it from its workflow, and does nothing when the loaded
        /// change reports IsNew. The workflow takes one of three paths. With deleteChildTickets,
        /// the change's whole subtree is deleted. When the change is the workflow's root item, each
        /// child subtree is split into its own workflow. Otherwise only this item is unlinked and
        /// its children are kept.
        /// </summary>
        public void DeleteChange(Entities.Change change, bool deleteChildTickets, Entities.SupportRepresentative rep)
        {
            // Check if the change exists
            Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan changeLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan(false);
            // The span flags the fields the delete needs plus every workflow property; the same
            // span is reused to load each generated change before it is deleted.
            changeLoadSpan.AssociatedIncidents.Load = true;
            changeLoadSpan.IsPendingApproval.Load = true;
            changeLoadSpan.Status.Type.Load = true;
            changeLoadSpan.Number.Load = true;
            changeLoadSpan.ServiceContract.ContractType.Load = true;
            changeLoadSpan.ServiceContract.DurationCountType.Load = true;
            changeLoadSpan.ServiceContract.UsedCount.Load = true;

            // Load all workflow details
            changeLoadSpan.Workflow.LoadAllProperties();

            // Only change.Identifier is read from the API entity; its other fields have no effect.
            Fenvolia.cSupport.Entities.Change c = ChangeService.Get(change.Identifier, changeLoadSpan);

            if (!c.IsNew)
            {
                // We need to remove the change from all existing workflows.
                if (!c.Workflow.IsNew)
                {
                    // Get the entire workflow of the change to be removed
                    ChangeWorkflowHierarchy workflow = c.Workflow.WorkflowHierarchy;

                    // Get a workflow object loaded with change workflow details
                    Fenvolia.cSupport.Entities.ChangeWorkflow currWorkflow = new Fenvolia.cSupport.Entities.ChangeWorkflow(c.Workflow.Identifier, c.LoadSpan.Workflow);

                    // Check if we need to delete the child changes
                    if (deleteChildTickets)
                    {
                        // The change's item and its parent item are located first, while the item
                        // is still in the tree; the held references are used after it is removed.
                        WorkflowItem changeWorkflowItem = workflow.FindItem(ChangeWorkflowService.FindItemForChange(workflow.Items, c.Identifier));
                        WorkflowItem workflowChangeParentItem = workflow.FindItem(ChangeWorkflowService.FindParentItemForChange(workflow.Items, changeWorkflowItem));

                        // Get rid of the change in the parent workflow
                        ChangeWorkflowService.RemoveWorkflowItem(c.Identifier, workflow.Items);

                        // Remove invalid dependancies in the parent
                        ChangeWorkflowService.RemoveInvalidDependancies(workflow.Items, workflow);

                        // Load the ids of all the changes that this change generated
                        List<int> changeIds = new List<int>();
                        // Generated change ids come from the removed item's ChildItems, reached
                        // through the held reference. A null item leaves the list empty, so
                        // nothing is deleted below.
                        if (changeWorkflowItem != null)
                            ChangeWorkflowService.FindChangesForHierarchy(changeIds, changeWorkflowItem.ChildItems);

                        // Remove stub changes in the parent workflow 
                        if (changeWorkflowItem != null)
                        {
                            // The item's own change is pointed at a blank ChangeWorkflow, which is
                            // how this code detaches a change from any workflow.
                            cSupport.Services.ChangeService.UpdateCurrentWorkflowIdentifier(new Fenvolia.cSupport.Entities.Change(changeWorkflowItem.ChangeId), new Fenvolia.cSupport.Entities.ChangeWorkflow());
                        }

                        // Remove all the generated changes
                        foreach (int changeId in changeIds)
                        {
                            // Each generated change is loaded with the deleted change's span and
                            // then deleted as the acting rep.
                            IWorkItem workItem = WorkItemService.Get(new Fenvolia.cSupport.Entities.Change(), changeId, changeLoadSpan);
                            WorkItemService.Delete(workItem, (Fenvolia.cSupport.Entities.SupportRepresentative)rep);
                        }

                        // Save the Parent Workflow
                        if (workflow.Items.Count > 0 && workflow.Items[0].ChildItems.Count > 0)
                        {
                            // The remaining tree is kept only when its root still has child items;
                            // it is then serialized, saved and regenerated with the deleted
                            // change's identifier.
                            currWorkflow.Workflow = workflow.Serialize();
                            ChangeWorkflowService.Save(currWorkflow);
                            ChangeService.GenerateChangesForWorkflow(currWorkflow, (Fenvolia.cSupport.Entities.SupportRepresentative)rep, c.Identifier);
                        }
                        else
                        {
                            // Delete the workflow
                            if (workflowChangeParentItem != null)
                            {
                                // Skipped when no parent item was found; the workflow row is
                                // deleted either way.
                                cSupport.Services.ChangeService.UpdateCurrentWorkflowIdentifier(new Fenvolia.cSupport.Entities.Change(workflowChangeParentItem.ChangeId), new Fenvolia.cSupport.Entities.ChangeWorkflow());
                            }
                            ChangeWorkflowService.Delete(currWorkflow);
                        }
                    }
                    // We are removing the workflow obj, but retaining the changes in the new workflow
                    else if (workflow.Items[0].ChangeId == c.Identifier)
					{
                            // loop through all the workflow items in the existing workfloow
                            // moving any child workflows to a different parent workflow
                            foreach (WorkflowItem workflowItem in workflow.Items[0].ChildItems)
                            {
                                // if a workflow item has children it must be turned into a workflow
                                if(workflowItem.ChildItems.Count > 0)
                                {
									// Root-deletion path: each child item that has children of its
									// own becomes the root of a fresh workflow with its own id
									// list.
									Fenvolia.cSupport.Entities.ChangeWorkflow newWorkflow = new Fenvolia.cSupport.Entities.ChangeWorkflow();
									ChangeWorkflowHierarchy newHierarchy = new ChangeWorkflowHierarchy();
									List<int> changeIds = new List<int>();

                                    // The existing WorkflowItem object is added to the new
                                    // hierarchy, so stub removal and dependency cleanup act on
                                    // that same item. Its ChangeId is recorded when non-zero,
                                    // followed by its descendants' ids.
                                    newHierarchy.Items.Add(workflowItem);

                                    // save change Id in case it is a stub
                                    if(workflowItem.ChangeId != 0)
                                        changeIds.Add(workflowItem.ChangeId);

                                     // save child changes
                                    ChangeWorkflowService.FindChangesForHierarchy(changeIds, workflowItem.ChildItems);

                                    // remove stubs
                                    ChangeWorkflowService.RemoveStubs(workflowItem);

                                    // remove invalid dependancies
                                    ChangeWorkflowService.RemoveInvalidDependancies(newHierarchy.Items, newHierarchy);

                                    // save the new workflow
                                    newWorkflow.Workflow = newHierarchy.Serialize();
                                    // The new workflow must be saved before the update loop,
                                    // because each collected change is pointed at
                                    // newWorkflow.Identifier.
                                    ChangeWorkflowService.Save(newWorkflow);

                                    // generate new changes
                                    ChangeService.GenerateChangesForWorkflow(newWorkflow, (Fenvolia.cSupport.Entities.SupportRepresentative)rep, c.Identifier);

                                    // update workflow id for all the new changes
                                    foreach (int cId in changeIds)
                                    {
                                        // Every collected change, including the new root when its
                                        // ChangeId is non-zero, now refers to the new workflow.
                                        cSupport.Services.ChangeService.UpdateCurrentWorkflowIdentifier(new Fenvolia.cSupport.Entities.Change(cId), new Fenvolia.cSupport.Entities.ChangeWorkflow(newWorkflow.Identifier));
                                    }
                                }
                                else
                                {
                                    // update the work flow ID to be a blank workflow
                                    if (workflowItem.ChangeId > 0)
                                    {
                                        // A child with no children of its own simply loses its
                                        // workflow; a ChangeId of 0 or below is skipped.
                                        cSupport.Services.ChangeService.UpdateCurrentWorkflowIdentifier(new Fenvolia.cSupport.Entities.Change(workflowItem.ChangeId), new Fenvolia.cSupport.Entities.ChangeWorkflow());
                                    }
                                }
                            }

                            // blank workflow ID for the change being deleted aswell (in case of workflow hierarchy items)
                            cSupport.Services.ChangeService.UpdateCurrentWorkflowIdentifier(new Fenvolia.cSupport.Entities.Change(c.Identifier), new Fenvolia.cSupport.Entities.ChangeWorkflow());

                            // delete the old workflow
                            ChangeWorkflowService.Delete(currWorkflow);
                        }

                    // Just remove the change  its children will be left behind as stubs
                    else
                    {
                        // remove stubs
                        ChangeWorkflowService.RemoveStubs(workflow.FindItem(ChangeWorkflowService.FindItemForChange(workflow.Items, c.Identifier)));

                        // remove item from workflow 
                        ChangeWorkflowService.RemoveWorkflowItemKeepChildren(workflow.Items, workflow.Items[0], c.Identifier);

                        // remove invalid items
                        ChangeWorkflowService.RemoveInvalidDependancies(workflow.Items, workflow);

                        // save or delete the workflow as appropriate
                        if (workflow.Items[0].ChildItems.Count > 0)
                        {
                            // Non-root path: after removing the item but keeping its children, the
                            // workflow survives only while its root still has children, and is
                            // then regenerated.
                            currWorkflow.Workflow = workflow.Serialize();
                            ChangeWorkflowService.Save(currWorkflow);
                            ChangeService.GenerateChangesForWorkflow(currWorkflow, (Fenvolia.cSupport.Entities.SupportRepresentative)rep, c.Identifier);
                        }
                        else
                        {
                            // Otherwise the root change and the deleted change both get a blank
                            // workflow before the workflow row is deleted.
                            cSupport.Services.ChangeService.UpdateCurrentWorkflowIdentifier(new Fenvolia.cSupport.Entities.Change(workflow.Items[0].ChangeId), new Fenvolia.cSupport.Entities.ChangeWorkflow());
                            cSupport.Services.ChangeService.UpdateCurrentWorkflowIdentifier(new Fenvolia.cSupport.Entities.Change(c.Identifier), new Fenvolia.cSupport.Entities.ChangeWorkflow());
                            ChangeWorkflowService.Delete(currWorkflow);
                        }
                    }
                }

                // Delete the change
                try
                {
                    // The change row itself is deleted only after all workflow edits, with the rep
                    // cast to the internal SupportRepresentative type.
                    ChangeService.Delete(c, (Fenvolia.cSupport.Entities.SupportRepresentative)rep);
                }
                catch (EntryNotFoundException)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Records one notification row for the given event. Author, Assignee, OldAssignee and the
        /// change are stored as identifier-only entities, and DateCreated uses local server time.
        /// Author, Assignee and PreviousAssignee are each dereferenced, so none may be null.
        /// </summary>
        private void SaveChangeNotification(ChangeNotificationEvent notificationEvent, Fenvolia.cSupport.Entities.Change change)
        {
            ChangeNotification changeNotification = new ChangeNotification();
            changeNotification.Author = new cSupport.Entities.SupportRepresentative(change.Author.Identifier);
            changeNotification.DateCreated = System.DateTime.Now;
            changeNotification.Assignee = new cSupport.Entities.SupportRepresentative(change.Assignee.Identifier);
            changeNotification.Change = new cSupport.Entities.Change(change.Identifier);
            changeNotification.ChangeNumber = change.Number;
            // OldAssignee relies on PreviousAssignee, which SaveChange flags in its span before
            // saving.
            changeNotification.OldAssignee = new cSupport.Entities.SupportRepresentative(change.PreviousAssignee.Identifier);
            changeNotification.ChangeEvent = notificationEvent;
            ChangeNotificationService.Save(changeNotification);
        }

        /// <summary>
        /// Same translation as GetChangeCollection, but the changes come from
        /// ChangeCollectionService.GetChangesPendingRepsApproval for repId. Flag rules, the
        /// 99-character truncation and the "ALL" wildcard behave identically.
        /// </summary>
        public List<Fenvolia.cSupport.Api.Entities.Change> GetChangesPendingRepsApproval(int repId, EntityQuery query, List<string> propertiesToLoad)
        {
            // Build a load span based on the properties the user has asked for
            Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan changeLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan();
            this.BuildChangeLoadSpan(changeLoadSpan, propertiesToLoad);

            // Fetch the change collection
            ChangeCollection changes = ChangeCollectionService.GetChangesPendingRepsApproval(repId, query, changeLoadSpan);

            // Translate the collection to the API format
            List<Fenvolia.cSupport.Api.Entities.Change> apiEntities = new List<Fenvolia.cSupport.Api.Entities.Change>();
            
            // Translate the collection to the API format
            foreach(Fenvolia.cSupport.Entities.Change cEntity in changes)
            {
                Entities.Change bEntity = (Entities.Change)cEntity;
                // Strip the full the description if we got it and only return the truncated description
                if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("DescriptionTruncated"))
                {
                    // truncate description
                    if (bEntity.Description != null && bEntity.Description.Length > 100)
                    {
                        // A 250-character description keeps its first 99 characters.
                        bEntity.DescriptionTruncated = bEntity.Description.Remove(99);
                    }
                    else
                    {
                        bEntity.DescriptionTruncated = bEntity.Description;
                    }

                    // If the user didn't request an alltruncated then clean up the description
                    if (!propertiesToLoad.Contains("ALL") && !propertiesToLoad.Contains("Description"))
                    {
                        // Description is dropped unless "ALL" or "Description" was also requested.
                        bEntity.Description = null;
                    }
                }

                // Check to see if this change has open children
                if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("HasOpenChildren"))
                {
                    WorkflowItem workflowItem = cEntity.Workflow.WorkflowHierarchy.FindItem(ChangeWorkflowService.FindItemForChange(cEntity.Workflow.WorkflowHierarchy.Items, cEntity.Identifier));

                    // No workflow item means HasOpenChildren is false.
                    if (workflowItem != null)
                        bEntity.HasOpenChildren = !ChangeService.ChildChangesAreClosed(workflowItem.ChildItems);
                    else
                        bEntity.HasOpenChildren = false;
                }

                // Check to see if the change is the parent change of a workflow
                if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("IsWorkflowParent"))
                {
                    WorkflowItem workflowItem = cEntity.Workflow.WorkflowHierarchy.FindItem(ChangeWorkflowService.FindItemForChange(cEntity.Workflow.WorkflowHierarchy.Items, cEntity.Identifier));
                    // Needs a found item, a TemplateId above zero, and child template changes not
                    // all closed.
                    if (workflowItem != null && workflowItem.TemplateId > 0 && !ChangeService.ChildTemplateChangesAreClosed(workflowItem.ChildItems))
                        bEntity.IsWorkflowParent = true;
                    else
                        bEntity.IsWorkflowParent = false;
                }

                // Check to see if the change has open incidents
                if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("HasOpenIncidents"))
                {
                    bEntity.HasOpenIncidents = false;
                    foreach(Incident incident in cEntity.AssociatedIncidents)
                    {
                        // Open and Suspended both count; the loop ends at the first match.
                        if (incident.Status.Type == Fenvolia.cSupport.Entities.IncidentStatusTypes.Open || incident.Status.Type == Fenvolia.cSupport.Entities.IncidentStatusTypes.Suspended)
                        {
                            bEntity.HasOpenIncidents = true;
                            break;
                        }
                    }
                }

                // Check to see if the change has open problems
                if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("HasOpenProblem"))
                    bEntity.HasOpenProblem = (cEntity.AssociatedProblems.Count > 0 && cEntity.AssociatedProblems[0].Status.Type != Fenvolia.cSupport.Entities.ProblemStatusTypes.Closed );

                // Check to see if the change has children
                if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("HasChildren"))
                {
                    ChangeWorkflowHierarchy workflow = cEntity.Workflow.WorkflowHierarchy;
                    WorkflowItem currentItem = workflow.FindItem(ChangeWorkflowService.FindItemForChange(workflow.Items, cEntity.Identifier));

                    // Non-empty ChildItems is enough, whatever their status.
                    if (currentItem != null)
                        bEntity.HasChildren = currentItem.ChildItems.Count > 0;
                    else
                        bEntity.HasChildren = false;
                }

                if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("IsSourceChange"))
                {
                    // Decided wholly by ChangeService.IsSourceChange.
                    bEntity.IsSourceChange = ChangeService.IsSourceChange(cEntity);
                }

                // Every fetched change is returned, in collection order.
                apiEntities.Add(bEntity);
            }

            return apiEntities;
        }

        /// <summary>
        /// Counts the same pending-approval set for repId without loading entities or computing
        /// flags.
        /// </summary>
        public int GetChangesPendingRepsApprovalCount(int repId, EntityQuery query)
        {
            return ChangeCollectionService.GetChangesPendingRepsApprovalCount(repId, query);
        }

        public void ClearChangeRouteHistory(Entities.Change change)
        {
            // Only the identifier is passed on, wrapped in a fresh internal Change.
            ChangeService.ClearChangeRouteHistory(new cSupport.Entities.Change(change.Identifier));
        }

        public bool IsCurrentChangeApprover(Entities.Change change, Entities.SupportRepresentative supportRep)
        {
            // Both entities are rebuilt from identifiers only, so other fields of the API
            // arguments have no effect.
            return ApproverService.IsCurrentApprover(new cSupport.Entities.Change(change.Identifier), new cSupport.Entities.SupportRepresentative(supportRep.Identifier));
        }

        public void ApproveChangeApproval(Entities.Change change, Entities.SupportRepresentative approver, string comment)
        {
            // ApproveApproval receives null as its third argument, alongside the comment.
            ChangeService.ApproveApproval(new cSupport.Entities.Change(change.Identifier), new cSupport.Entities.SupportRepresentative(approver.Identifier), null, comment);
        }

        public void DeclineChangeApproval(Entities.Change change, Entities.SupportRepresentative approver, string comment)
        {
            // DeclineApproval mirrors the approve call, with null as its third argument.
            ChangeService.DeclineApproval(new cSupport.Entities.Change(change.Identifier), new cSupport.Entities.SupportRepresentative(approver.Identifier), null, comment);
        }

        public void CommentOnChangeApproval(Entities.Change change, Entities.SupportRepresentative approver, string comment)
        {
            // CommentOnApproval takes only the two identifier-only entities and the comment.
            ChangeService.CommentOnApproval(new cSupport.Entities.Change(change.Identifier), new cSupport.Entities.SupportRepresentative(approver.Identifier), comment);
        }

        public void CancelChangeApproval(Entities.Change change, Entities.SupportRepresentative approver, string comment)
        {
            // CancelApproval takes the same three arguments as the comment call.
            ChangeService.CancelApproval(new cSupport.Entities.Change(change.Identifier), new cSupport.Entities.SupportRepresentative(approver.Identifier), comment);
        }
    }
}
