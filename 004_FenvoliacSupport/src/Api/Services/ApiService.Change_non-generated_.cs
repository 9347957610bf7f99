/*
 * Builds the API view of a single change and fills in flags that are computed on the server before
 * serialization. GetChange loads the change with a span from BuildChangeLoadSpan and converts it
 * to the API entity. It then sets each derived value only when "ALL" or that value's name is in
 * the property list. These values read the domain object's workflow hierarchy, associated
 * incidents and problems, system change settings and ChangeService helpers, and are written onto
 * the API object. Truncation can also clear the full description when only the short form was
 * requested.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Api.Services
{
    /// <summary>
    /// Provides methods for interacting with a cSupport Api.
    /// </summary>
    public partial class ApiService
    {
        #region Change

        /// <summary>
        /// Gets a change, and specifies values to be calculated pre-serialization that rely on entity caching or complex calculations.
        /// </summary>
        public Api.Entities.Change GetChange(int identifier, List<string> propertiesToLoad)
        {
            ChangeLoadSpan changeSpan = new ChangeLoadSpan();

            BuildChangeLoadSpan(changeSpan, propertiesToLoad);

            // The domain object is kept beside the API copy because the derived values read
            // Workflow, AssociatedIncidents and AssociatedProblems from it.
            Change change_ = ChangeService.Get(identifier, changeSpan);
            Api.Entities.Change change = (Api.Entities.Change)change_;

            #region Description Fields

            // update/ensure the truncated description
            if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("DescriptionTruncated"))
            {
                // A description over 100 characters keeps its first 99; for example a
                // 150-character text becomes 99 characters, while null or shorter text is copied
                // as it is.
                if (change.Description != null && change.Description.Length > 100)
                    change.DescriptionTruncated = change.Description.Remove(99);
                else
                    change.DescriptionTruncated = change.Description;

                // The full description is cleared so it is returned only when asked for by name or
                // through "ALL".
                if (!propertiesToLoad.Contains("ALL") && !propertiesToLoad.Contains("Description"))
                {
                    change.Description = null;
                }
            }
            #endregion

            #region Children Fields

            if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("HasOpenChildren"))
            {
                // Finds this change's node in its workflow hierarchy; if there is no node, the
                // change is treated as having no open children.
                WorkflowItem item = change_.Workflow.WorkflowHierarchy.FindItem(ChangeWorkflowService.FindItemForChange(change_.Workflow.WorkflowHierarchy.Items, change_.Identifier));
                if (item != null)
                    change.HasOpenChildren = !ChangeService.ChildChangesAreClosed(item.ChildItems);
                else
                    change.HasOpenChildren = false;
            }
            #endregion

            #region Workflow

            if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("IsWorkflowParent"))
            {
                // True only for a node with a positive TemplateId whose child template changes are
                // not all closed.
                WorkflowItem item = change_.Workflow.WorkflowHierarchy.FindItem(ChangeWorkflowService.FindItemForChange(change_.Workflow.WorkflowHierarchy.Items, change_.Identifier));
                if (item != null && item.TemplateId > 0 && !ChangeService.ChildTemplateChangesAreClosed(item.ChildItems))
                    change.IsWorkflowParent = true;
                else
                    change.IsWorkflowParent = false;
            }
            #endregion

            #region Open Incidents
            if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("HasOpenIncidents"))
            {
                // Defaults to false and stays false whenever closing incidents on change close is
                // turned off in the system configuration.
                change.HasOpenIncidents = false;
                if (SysConfig.Change.CloseIncidentOnChangeClose)
                {
                    foreach (var incident in change_.AssociatedIncidents)
                    {
                        // Active and OnHold both count as open, and the loop stops at the first
                        // such incident.
                        if (incident.Status.Type == IncidentStatusTypes.Active || incident.Status.Type == IncidentStatusTypes.OnHold)
                        {
                            change.HasOpenIncidents = true;
                            break; // no need to continue looking
                        }
                    }
                }
            }

            #endregion

            #region Open Problem

            if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("HasOpenProblem"))
            {
                // Requires the close-problem setting and checks only the first associated problem;
                // the count test comes first, so an empty list is never indexed.
                change.HasOpenProblem = SysConfig.Change.CloseProblemOnChangeClose && change_.AssociatedProblems.Count > 0 && change_.AssociatedProblems[0].Status.Type != ProblemStatusTypes.Closed;
            }

            #endregion

            #region Children
            if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("HasChildren"))
            {
                ChangeWorkflowHierarchy workflow = change_.Workflow.WorkflowHierarchy;
                // HasChildren counts any child node, open or closed, unlike HasOpenChildren.
                WorkflowItem workflowItem = workflow.FindItem(ChangeWorkflowService.FindItemForChange(workflow.Items, change_.Identifier));
                if (workflowItem != null)
                    change.HasChildren = workflowItem.ChildItems.Count > 0;
                else
                    change.HasChildren = false;
            }
            #endregion

            if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("IsSourceChange"))
            {
                // Decided by ChangeService.IsSourceChange from the domain change.
                change.IsSourceChange = ChangeService.IsSourceChange(change_);
            }

            // Derived values that were not requested are left as the conversion set them.
            return change;
        }
        #endregion
    }
}
