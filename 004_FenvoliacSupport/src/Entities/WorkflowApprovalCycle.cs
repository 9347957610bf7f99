/*
 * Extends the generated workflow approval cycle entity with two lazily loaded collections, its
 * approvers and its history entries, and with a conversion from the API cycle object. Both getters
 * follow one pattern. For a stored cycle outside loading whose span part is still NotLoaded, they
 * mark that part for loading and call WorkflowApprovalCycleService.Fill, then create an empty
 * collection if none exists and tie it to the cycle's load span. The setters record Loaded or
 * Dirty on the matching span part, and SetReadOnly passes read-only on to whichever collections
 * already exist.
 */
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using System;

namespace Fenvolia.cSupport.Entities
{
    public class WorkflowApprovalCycle : Fenvolia.cSupport.Entities.Generated.WorkflowApprovalCycleBase
    {
        #region Members
        protected WorkflowCycleApproverCollection approvers;
        protected WorkflowApprovalCycleHistoryCollection workflowApprovalCycleHistoryEntries;
        #endregion Members

        #region Properties
        public WorkflowCycleApproverCollection Approvers
        {
            get
            {
                // Filling is skipped during loading, for new cycles, and once the Approvers part
                // has left NotLoaded, so an assigned collection is never replaced by a fill.
                if (!IsLoading && !IsNew && LoadSpan.Approvers.State == LoadSpanState.NotLoaded)
                {
                    // Logging and raising Load happen only the first time this part is requested.
                    // Both getters call the same Fill.
                    if (!LoadSpan.Approvers.Load)
                    {
                        LogLazyLoad();


                        LoadSpan.Approvers.Load = true;
                    }

                    WorkflowApprovalCycleService.Fill(this);
                }

                // A new empty collection hands its span to the cycle's Approvers part by merging
                // and then sharing it, so the collection and the cycle report one state.
                if (approvers == null)
                {
                    approvers = new WorkflowCycleApproverCollection();

                    LoadSpan.Approvers.Merge(approvers.LoadSpan);
                    approvers.LoadSpan = LoadSpan.Approvers;
                    approvers.IsListItemsReadOnly = true;

                    if (IsReadOnly)
                        approvers.IsReadOnly = true;
                }

                return approvers;
            }
            set
            {
                VerifyIsEditable();

                WorkflowCycleApproverCollection newApprovers = value;

                // During loading the value counts as Loaded. Otherwise a never-loaded part, or a
                // different instance, marks it Dirty, and reassigning the same instance changes
                // nothing.
                if (IsLoading)
                    LoadSpan.Approvers.SetState(LoadSpanState.Loaded);
                else if (LoadSpan.Approvers.State == LoadSpanState.NotLoaded || this.approvers != newApprovers)
                    LoadSpan.Approvers.SetState(LoadSpanState.Dirty);

                this.approvers = newApprovers;

                if (approvers != null)
                {
                    // Only a collection with a different span is merged and rebound. Its items
                    // stay read-only, and the collection takes on the cycle's read-only state.
                    if (approvers.LoadSpan != LoadSpan.Approvers)
                    {
                        LoadSpan.Approvers.Merge(approvers.LoadSpan);
                        approvers.LoadSpan = LoadSpan.Approvers;
                    }

                    approvers.IsListItemsReadOnly = true;

                    if (IsReadOnly)
                        approvers.IsReadOnly = true;
                }
            }
        }

        public WorkflowApprovalCycleHistoryCollection WorkflowApprovalCycleHistoryEntries
        {
            get
            {
                // The same lazy-fill rule as Approvers, applied to the history part of the span.
                if (!IsLoading && !IsNew && LoadSpan.WorkflowApprovalCycleHistoryEntries.State == LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.WorkflowApprovalCycleHistoryEntries.Load)
                    {
                        LogLazyLoad();


                        LoadSpan.WorkflowApprovalCycleHistoryEntries.Load = true;
                    }

                    WorkflowApprovalCycleService.Fill(this);
                }

                if (workflowApprovalCycleHistoryEntries == null)
                {
                    workflowApprovalCycleHistoryEntries = new WorkflowApprovalCycleHistoryCollection();

                    LoadSpan.WorkflowApprovalCycleHistoryEntries.Merge(workflowApprovalCycleHistoryEntries.LoadSpan);
                    workflowApprovalCycleHistoryEntries.LoadSpan = LoadSpan.WorkflowApprovalCycleHistoryEntries;
                    workflowApprovalCycleHistoryEntries.IsListItemsReadOnly = true;

                    if (IsReadOnly)
                        workflowApprovalCycleHistoryEntries.IsReadOnly = true;
                }

                return workflowApprovalCycleHistoryEntries;
            }
            set
            {
                VerifyIsEditable();

                WorkflowApprovalCycleHistoryCollection newHistoryEntries = value;

                // The same state rules as the Approvers setter.
                if (IsLoading)
                    LoadSpan.WorkflowApprovalCycleHistoryEntries.SetState(LoadSpanState.Loaded);
                else if (LoadSpan.WorkflowApprovalCycleHistoryEntries.State == LoadSpanState.NotLoaded || this.workflowApprovalCycleHistoryEntries != newHistoryEntries)
                    LoadSpan.WorkflowApprovalCycleHistoryEntries.SetState(LoadSpanState.Dirty);

                this.workflowApprovalCycleHistoryEntries = newHistoryEntries;

                if (workflowApprovalCycleHistoryEntries != null)
                {
                    if (workflowApprovalCycleHistoryEntries.LoadSpan != LoadSpan.WorkflowApprovalCycleHistoryEntries)
                    {
                        LoadSpan.WorkflowApprovalCycleHistoryEntries.Merge(workflowApprovalCycleHistoryEntries.LoadSpan);
                        workflowApprovalCycleHistoryEntries.LoadSpan = LoadSpan.WorkflowApprovalCycleHistoryEntries;
                    }

                    workflowApprovalCycleHistoryEntries.IsListItemsReadOnly = true;

                    if (IsReadOnly)
                        workflowApprovalCycleHistoryEntries.IsReadOnly = true;
                }
            }
        }
        #endregion Properties

        #region Constructors

        public WorkflowApprovalCycle()
            : base(0)
        {
        }

        public WorkflowApprovalCycle(Int32 identifier)
            : base(identifier, new LoadSpans.WorkflowApprovalCycleLoadSpan(false))
        {
        }

        public WorkflowApprovalCycle(Int32 identifier, LoadSpans.WorkflowApprovalCycleLoadSpan workflowApprovalCycleLoadSpan)
            : base(identifier, workflowApprovalCycleLoadSpan)
        {
        }

        #endregion

        #region API
        public static explicit operator WorkflowApprovalCycle(Api.Entities.WorkflowApprovalCycle apiWorkflowApprovalCycle)
        {
            var result = new WorkflowApprovalCycle(apiWorkflowApprovalCycle.Identifier);
            result.WorkflowGroupGuid = apiWorkflowApprovalCycle.WorkflowGroupGuid;
            // Status is cast through int, so API and entity values must match numerically.
            result.Status = (ApprovalStatus)(int)apiWorkflowApprovalCycle.Status;
            // ApprovalCycle becomes an identifier-only reference for a positive identifier and
            // null otherwise.
            if (apiWorkflowApprovalCycle.ApprovalCycle != null && apiWorkflowApprovalCycle.ApprovalCycle.Identifier > 0)
            {
                result.ApprovalCycle = new ApprovalCycle(apiWorkflowApprovalCycle.ApprovalCycle.Identifier);
            }
            else
            {
                result.ApprovalCycle = null;
            }
            // Collections are built only when the API list has items. A null or empty list leaves
            // the property untouched, so a later read may still lazy-fill it.
            if (apiWorkflowApprovalCycle.Approvers != null && apiWorkflowApprovalCycle.Approvers.Count > 0)
            {
                // Assigning a new collection outside loading marks the Approvers part Dirty, so
                // the getter used by each Add below skips Fill and returns this collection. Each
                // item goes through the approver's explicit conversion.
                result.Approvers = new Entities.Collections.WorkflowCycleApproverCollection();
                foreach (var approver in apiWorkflowApprovalCycle.Approvers)
                {
                    result.Approvers.Add((WorkflowCycleApprover)approver);
                }
            }
            
            if (apiWorkflowApprovalCycle.WorkflowApprovalCycleHistoryEntries != null && apiWorkflowApprovalCycle.WorkflowApprovalCycleHistoryEntries.Count > 0)
            {
                // Same order as above: the collection is assigned first so the span is Dirty
                // before items are added through the getter.
                result.WorkflowApprovalCycleHistoryEntries = new Entities.Collections.WorkflowApprovalCycleHistoryCollection();
                foreach (var historyEntry in apiWorkflowApprovalCycle.WorkflowApprovalCycleHistoryEntries)
                {
                    result.WorkflowApprovalCycleHistoryEntries.Add((WorkflowApprovalCycleHistory)historyEntry);
                }
            }
            return result;
        }

        #endregion
        #region Internal Methods

        internal override void SetReadOnly()
        {
            base.SetReadOnly();

            // Collections created afterwards get read-only from their getters.
            if (approvers != null)
                approvers.IsReadOnly = true;

            if (workflowApprovalCycleHistoryEntries != null)
                workflowApprovalCycleHistoryEntries.IsReadOnly = true;
        }

        #endregion
    }
}
