using System;
using System.Collections.Generic;
using System.Linq;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Purchase notification. The transient members below are plain fields and keep no load-span
    /// state.
    /// </summary>
    public class PurchaseNotification : Fenvolia.cSupport.Entities.Generated.PurchaseNotificationBase
    {
        #region Methods

        #region Constructors

        public PurchaseNotification()
            : base()
        {
        }

        public PurchaseNotification(Int32 identifier)
            : base(identifier, new LoadSpans.PurchaseNotificationLoadSpan(false))
        {
        }

        public PurchaseNotification(Int32 identifier, LoadSpans.PurchaseNotificationLoadSpan purchaseNotificationLoadSpan)
            : base(identifier, purchaseNotificationLoadSpan)
        {
        }

        #endregion

        #region Internal Methods

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        #endregion        

        #endregion

        #region Properties

        #region Transient properties

        string approvalComment;

        /// <summary>
        /// Property to hold user supplied comments from
        /// within notification service
        /// </summary>
        public string ApprovalComment
        {
            // Never returns null: a comment that is null, whether set that way or never set, reads
            // as empty.
            get
            {
                if (approvalComment == null)
                {
                    approvalComment = String.Empty;
                }
                return approvalComment;
            }

            set
            {
                approvalComment = value;
            }
        }

        /// <summary>
        /// Null until assigned; no default is created, unlike ApprovalApproverOverrider.
        /// </summary>
        IApprover approvalApprover;

        /// <summary>
        /// Property to hold the approver entity in the current
        /// approval cycle.
        /// </summary>
        public IApprover ApprovalApprover
        {
            get
            {
                return approvalApprover;
            }

            set
            {
                approvalApprover = value;
            }
        }

        SupportRepresentative approvalApproverOverrider;
        
        // Property to hold the overrider SupportRepresentative
        // for the current approval cycle 
        public SupportRepresentative ApprovalApproverOverrider
        {
            // A missing overrider is replaced on first read by a new blank SupportRepresentative,
            // so callers should test for that rather than for null. Once created, that instance is
            // kept.
            get
            {
                if (approvalApproverOverrider == null)
                {
                    approvalApproverOverrider = new SupportRepresentative();
                }

                return approvalApproverOverrider;
            }

            set
            {
                approvalApproverOverrider = value;
            }
        }

        /// <summary>
        /// Holds the enum's zero value until assigned.
        /// </summary>
        ApprovalCycleNotificationOrderType approvalCycleNotificationOrder;

        /// <summary>
        /// Property informs notification subscibers of the customer,
        /// representative notification order type for the approal cycle.
        /// </summary>
        public ApprovalCycleNotificationOrderType ApprovalCycleNotificationOrder
        {
            get
            {
                return approvalCycleNotificationOrder;
            }

            set
            {
                approvalCycleNotificationOrder = value;
            }
        }        

        ApprovalCycle approvalCycle;

        /// <summary>
        /// Property to hold the approval cycle in effect when the
        /// notification occurs.
        /// </summary>
        public ApprovalCycle ApprovalCycle
        {
            get
            {
                return approvalCycle;
            }

            set
            {
                approvalCycle = value;
            }
        }               

        /// <summary>
        /// Starts as an empty list, but the setter accepts null, after which reads return null.
        /// </summary>
        List<IApprover> approvers = new List<IApprover>();

        /// <summary>
        /// Property to hold approvers applicable for notifications targeted
        /// to the respective approver.
        /// Note * Only populated for notification events of type
        /// "*Approver*"
        /// </summary>
        public List<IApprover> Approvers
        {
            get
            {
                return approvers;
            }

            set
            {
                approvers = value;
            }
        }

        string emailSenderAddress;

        /// <summary>
        /// Property for holding the email sender address
        /// </summary>
        public string EmailSenderAddress
        {
            // Same rule as ApprovalComment: a null address reads as an empty string.
            get
            {
                if (emailSenderAddress == null)
                {
                    emailSenderAddress = String.Empty;
                }
                return emailSenderAddress;
            }

            set
            {
                emailSenderAddress = value;
            }
        }

        /// <summary>
        /// Both send flags default to false until set.
        /// </summary>
        bool sendNotificationToSender;

        /// <summary>
        /// Property to denote if the notification containing the total
        /// should be sent to the "sender" of the approval idea.
        /// </summary>
        public bool SendNotificationToSender
        {
            get
            {
                return sendNotificationToSender;
            }
            set
            {
                sendNotificationToSender = value;
            }
        }

        bool sendNotificationToAssignee;

        /// <summary>
        /// Property to denote if the notification containing the total
        /// should be sent to the "assignee" of the approval idea.
        /// </summary>
        public bool SendNotificationToAssignee
        {
            get
            {
                return sendNotificationToAssignee;
            }
            set
            {
                sendNotificationToAssignee = value;
            }
        }

        #endregion

        #endregion
    }

}
