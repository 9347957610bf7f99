/*
 * Approval cycle entity that adds a lazily loaded approver list, whose items are read-only, to the
 * fields held by ApprovalCycleBase. Reading Approvers on a cycle that is neither loading nor new,
 * while its approver load span is still Empty, marks that span for loading and calls
 * ApprovalCycleService.Fill on the cycle. Assigning the list records it as Loaded during a load
 * and as Dirty after an edit. The list always shares the cycle's LoadSpan.Approvers. Read-only
 * status reaches the list when the list is created and again when SetReadOnly runs. An explicit
 * cast builds the entity from the API's ApprovalCycle type.
 */
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// ApprovalCycle inherits from the ApprovalCycleBase and adds the list of approvers.
    /// </summary>
    public class ApprovalCycle : ApprovalCycleBase
    {
        /// <summary>
        /// Backing list for Approvers. It stays null until the getter creates a list or the setter
        /// assigns one, which is why SetReadOnly checks it before use.
        /// </summary>
        private EntityList<Approver, ApproverLoadSpan> _approvers;

        /// <summary>
        /// Passes identifier 0 to the base without a load span argument, unlike the other two
        /// constructors.
        /// </summary>
        public ApprovalCycle()
            : base(0)
        {
        }

        /// <summary>
        /// Uses a fresh ApprovalCycleLoadSpan built with false. The explicit cast from the API type
        /// also goes through this constructor.
        /// </summary>
        public ApprovalCycle(int identifier)
            : base(identifier, new ApprovalCycleLoadSpan(false))
        {
        }

        public ApprovalCycle(int identifier, ApprovalCycleLoadSpan approvalCycleLoadSpan)
            : base(identifier, approvalCycleLoadSpan)
        {
        }

        #region Properties

        public EntityList<Approver, ApproverLoadSpan> Approvers
        {
            get
            {
                // Lazy loading happens only outside a load in progress and only for a cycle that
                // is not new. Once the span leaves Empty, Fill is not called again.
                if (!IsLoading && !IsNew && LoadSpan.Approvers.State == LoadSpanState.Empty)
                {
                    // Logs and sets the Load flag only once, so a span already flagged for loading
                    // is filled without a second log entry.
                    if (!LoadSpan.Approvers.Load)
                    {
                        LogLazyLoad();

                        LoadSpan.Approvers.Load = true;
                    }

                    ApprovalCycleService.Fill(this);
                }

                // If nothing assigned a list, an empty one is created, so this getter never
                // returns null.
                if (_approvers == null)
                {
                    _approvers = new EntityList<Approver, ApproverLoadSpan>();
                    // Sharing the cycle's span object keeps the list's load state and the cycle's
                    // load state the same.
                    _approvers.LoadSpan = LoadSpan.Approvers;
                    _approvers.IsListItemsReadOnly = true;

                    if (IsReadOnly)
                    {
                        _approvers.IsReadOnly = true;
                    }
                }

                return _approvers;
            }
            set
            {
                VerifyIsEditable();

                EntityList<Approver, ApproverLoadSpan> approversList = value;

                // An assignment made while loading means the data came from the store, so the span
                // becomes Loaded rather than Dirty.
                if (IsLoading)
                {
                    LoadSpan.Approvers.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Approvers.State == LoadSpanState.Empty || _approvers != approversList)
                {
                    // Outside a load, the span turns Dirty when nothing was loaded yet or when a
                    // different list instance is set. Setting the same instance again on a loaded
                    // span leaves its state alone. A null value follows the same rules and leaves
                    // _approvers null.
                    LoadSpan.Approvers.SetState(LoadSpanState.Dirty);
                }

                _approvers = approversList;

                if (_approvers != null)
                {
                    // Rebinding the span keeps the held list pointed at LoadSpan.Approvers, even
                    // when the caller built the list with a span of its own.
                    if (_approvers.LoadSpan != LoadSpan.Approvers)
                    {
                        _approvers.LoadSpan = LoadSpan.Approvers;
                    }

                    _approvers.IsListItemsReadOnly = true;

                    if (IsReadOnly)
                    {
                        _approvers.IsReadOnly = true;
                    }
                }
            }
        }

        public string IsAdHocDisplayValue
        {
            get
            {
                if (IsAdHoc)
                {
                    return "Yes";
                }
                else
                {
                    return "No";
                }
            }
        }

        #endregion

        #region Operators

        /// <summary>
        /// Copies name, description, both verdict counts and notification order from an API
        /// approval cycle. Approvers are not copied, so the new entity's Approvers go through the
        /// lazy-load path.
        /// </summary>
        public static explicit operator ApprovalCycle(Fenvolia.cSupport.Api.Entities.ApprovalCycle apiApprovalCycle)
        {
            ApprovalCycle entity = new ApprovalCycle(apiApprovalCycle.Identifier);
            entity.Name = apiApprovalCycle.Name;
            entity.Description = apiApprovalCycle.Description;
            entity.NumberOfVerdictsToApprove = apiApprovalCycle.NumberOfVerdictsToApprove;
            entity.NumberOfVerdictsToDecline = apiApprovalCycle.NumberOfVerdictsToDecline;
            // The enum is converted through its int value, so both enums must keep the same number
            // for each member.
            entity.NotificationOrderType = (ApprovalCycleNotificationOrderType)(int)apiApprovalCycle.NotificationOrderType;

            return entity;
        }

        #endregion

        #region Protected Methods

        internal override void SetReadOnly()
        {
            // A list created after this call is marked read-only by the getter, so only a list
            // that already exists needs updating here.
            base.SetReadOnly();

            if (_approvers != null)
            {
                _approvers.IsReadOnly = true;
            }
        }

        #endregion

        public override string ToString()
        {
            return Name;
        }
    }
}
