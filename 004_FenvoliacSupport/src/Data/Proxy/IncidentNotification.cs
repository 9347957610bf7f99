/*
 * Holds one incident notification as a mutable object: the event type, the incident, the people
 * involved (customer, author, current and previous assignee, initiating rep), incident text and
 * dates, and approval-cycle details. Most properties holding an entity or a string never return
 * null. On the first read of a null field, the getter creates a new empty object or string.Empty,
 * stores it in the field and returns it. ApprovalApprover, ApprovalCycle, Approvers and
 * CurrentRepTimeZone have no such fallback and can return null. IncidentNotificationProxyService
 * fills this object from an Incident and then reads it back to build stored-procedure parameters.
 * The proxy checks the reps' IsNew flags to decide which rep identifiers to send.
 */
using System;
using System.Collections.Generic;
using Fenvolia.cSupport.Entities;
using Fenvolia.Globalization;

namespace Fenvolia.cSupport.Data.Proxy
{
    public class IncidentNotification
    {
        #region fields
        private int id;
        private IncidentNotifcationEvent eventType;
        private Incident incident;
        private Customer customer;
        private Category category;
        /// <summary>
        /// The author, currentRep and previousRep fields stay null until set or first read. Their
        /// getters then replace null with a new SupportRepresentative.
        /// </summary>
        private SupportRepresentative author;
        private SupportRepresentative currentRep;
        private SupportRepresentative previousRep;
        private IncidentPriority incidentPriority;
        /// <summary>
        /// Nothing in this class sets DateTime fields. Until assigned, they hold default(DateTime),
        /// which is DateTime.MinValue.
        /// </summary>
        private DateTime dateCreated;
        private DateTime incidentOpenedDate;
        private string incidentDescription;
        private string incidentResolution;
        private string message;
        private string incidentNumber;
        private SupportRepresentative initiatingSupportRep;
        private string emailSenderAddress;
        private DateTime nextEscalationDate;
        /// <summary>
        /// Has no fallback in its getter, so it stays null until a caller assigns a zone.
        /// </summary>
        private WorldTimeZoneInfo currentRepTimeZone;
        private string approvalComment;
        private IApprover approvalApprover;
        private SupportRepresentative approvalApproverOverrider;
        private ApprovalCycleNotificationOrderType approvalCycleNotificationOrder;
        private ApprovalCycle approvalCycle;
        /// <summary>
        /// Holds the approvers for the current cycle step. It is not created on demand, so it is
        /// null until assigned.
        /// </summary>
        private List<IApprover> approvers;
        /// <summary>
        /// These two bool flags default to false and are only changed through their setters.
        /// </summary>
        private bool sendNotificationToSender;
        private bool sendNotficationToAssignee;
        #endregion

        #region Properties
        public int ID
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public IncidentNotifcationEvent EventType
        {
            get
            {
                return this.eventType;
            }
            set
            {
                this.eventType =value;
            }
        }

        public Incident Incident
        {
            get
            {
                // A notification without an assigned incident still returns a fresh Incident
                // instead of null. The proxy reads notification.Incident.Identifier without any
                // null check.
                if (this.incident == null)
                {
                    this.incident = new Incident();
                }
                return this.incident;
            }
            set
            {
                this.incident = value;
            }
        }

        public Customer Customer
        {
            get
            {
                // Customer and Category are always sent to the database by the proxy. If nothing
                // was assigned, the identifier of this freshly created object is what gets sent.
                if (this.customer == null)
                {
                    this.customer = new Customer();
                }
                return this.customer;
            }
            set
            {
                this.customer = value;
            }
        }

        public Category Category
        {
            get
            {
                if (this.category == null)
                {
                    this.category = new Category();
                }
                return this.category;
            }
            set
            {
                this.category = value;
            }
        }

        public SupportRepresentative Author
        {
            get
            {
                if (this.author == null)
                {
                    this.author = new SupportRepresentative();
                }
                return this.author;
            }
            set
            {
                this.author = value;
            }
        }

        /// <summary>
        /// represents the person assigned to the incident when the notification is being sent
        /// </summary>
        public SupportRepresentative CurrentRep
        {
            get
            {
                // Reading this property stores a new rep in the field, so the field is no longer
                // null afterwards. To tell whether a rep was really assigned, callers check IsNew,
                // as the proxy does, not a null test.
                if (this.currentRep == null)
                {
                    this.currentRep = new SupportRepresentative();
                }
                return this.currentRep;
            }
            set
            {
                this.currentRep = value;
            }
        }

        /// <summary>
        /// Represents the previous assignee prior to the incident being assigned to the current assignee
        /// </summary>
        public SupportRepresentative PreviousRep
        {
            get
            {
                // A freshly created rep stands in for "no previous assignee". The proxy sends
                // @previousRepID only when this object is not IsNew.
                if (this.previousRep == null)
                {
                    this.previousRep = new SupportRepresentative();
                }
                return this.previousRep;
            }
            set
            {
                this.previousRep = value;
            }
        }

        public IncidentPriority IncidentPriority
        {
            get
            {
                return this.incidentPriority;
            }
            set
            {
                this.incidentPriority = value;
            }
        }

        public DateTime DateCreated
        {
            get
            {
                return this.dateCreated;
            }
            set
            {
                this.dateCreated = value;
            }
        }

        public DateTime IncidentOpenedDate
        {
            get
            {
                return this.incidentOpenedDate;
            }
            set
            {
                this.incidentOpenedDate = value;
            }
        }

        public string IncidentDescription
        {
            get
            {
                // The setter accepts null, but the next read turns it into string.Empty and stores
                // that. Callers therefore never see null here, even after assigning null.
                if (this.incidentDescription == null)
                {
                    this.incidentDescription = string.Empty;
                }
                return this.incidentDescription;
            }
            set
            {
                this.incidentDescription = value;
            }
        }

        public string IncidentResolution
        {
            get
            {
                if (this.incidentResolution == null)
                {
                    this.incidentResolution = string.Empty;
                }
                return this.incidentResolution  ;
            }
            set
            {
                this.incidentResolution = value;
            }
        }

        public string Message
        {
            get
            {
                // The proxy calls Message.Trim() directly. This fallback ensures Trim has a string
                // to work on, even when no message was set.
                if (this.message == null)
                {
                    this.message = string.Empty;
                }

                return this.message;
            }
            set
            {
                this.message = value;
            }
        }

        public string IncidentNumber
        {
            get 
            {
                // The proxy sends this as a 10-character string parameter, so an unset number goes
                // out as an empty string.
                if (this.incidentNumber == null)
                {
                    this.incidentNumber = string.Empty;
                }
                return this.incidentNumber; 
            }
            set 
            {
                this.incidentNumber = value; 
            }
        }

        /// <summary>
        /// The user that initiated this notification, this differs from the Author in that the
        /// notification could be a cascaded/automated notification
        /// </summary>
        public SupportRepresentative InitiatingSupportRep
        {
            get
            {
                if (this.initiatingSupportRep == null)
                {
                    // Same lazy default as Author. An automated notification with no initiating
                    // rep reads as a new, IsNew rep, and the proxy then leaves out the
                    // @currentUserID parameter.
                    this.initiatingSupportRep = new SupportRepresentative();
                }
                    
                return this.initiatingSupportRep;
            }
            set
            {
                this.initiatingSupportRep = value;
            }
        }

        public string EmailSenderAddress
        {
            get
            {
                if (this.emailSenderAddress == null)
                {
                    this.emailSenderAddress = string.Empty;
                }
                    
                return this.emailSenderAddress;
            }
            set
            {
                this.emailSenderAddress = value;
            }
        }

        public DateTime NextEscalationDate
        {
            get
            {
                return this.nextEscalationDate;
            }
            set
            {
                this.nextEscalationDate = value;
            }
        }

        /// <summary>
        /// Represents the current time zone of the rep!  This is needed for regional email notifications!
        /// </summary>
        public WorldTimeZoneInfo CurrentRepTimeZone
        {
            get
            {
                // Returns null until a caller assigns a time zone. Code that formats dates per
                // region must handle that case.
                return this.currentRepTimeZone;
            }
            set
            {
                this.currentRepTimeZone = value;
            }
        }

        /// <summary>
        /// the comment of the approver
        /// </summary>
        public string ApprovalComment
        {
            get
            {
                if (this.approvalComment == null)
                {
                    this.approvalComment = string.Empty;
                }
                return this.approvalComment;
            }

            set
            {
                this.approvalComment = value;
            }
        }

        /// <summary>
        /// the approver instance for this notification
        /// </summary>
        public IApprover ApprovalApprover
        {
            get
            {
                // Unlike the rep properties, this returns null when unset, because no default
                // approver is created.
                return this.approvalApprover;
            }
            set
            {
                this.approvalApprover = value;
            }
        }

        public SupportRepresentative ApprovalApproverOverrider
        {
            get
            {
                // Lazily creates an empty rep, the same way as the other SupportRepresentative
                // properties.
                if (this.approvalApproverOverrider == null)
                {
                    this.approvalApproverOverrider = new SupportRepresentative();
                }
                return this.approvalApproverOverrider;
            }
            set
            {
                this.approvalApproverOverrider = value;
            }
        }

        public ApprovalCycleNotificationOrderType ApprovalCycleNotificationOrder
        {
            get
            {
                return this.approvalCycleNotificationOrder;
            }

            set
            {
                this.approvalCycleNotificationOrder = value;
            }
        }

        /// <summary>
        /// the approval cycle instance
        /// </summary>
        public ApprovalCycle ApprovalCycle
        {
            get
            {
                // No default ApprovalCycle is created, so this can be null.
                return this.approvalCycle;
            }
            set
            {
                this.approvalCycle = value;
            }
        }

        /// <summary>
        /// a collection of approvers for the current cycle step
        /// </summary>
        public List<IApprover> Approvers
        {
            get
            {
                // The getter hands out the stored list itself. Callers that add to or remove from
                // it change this notification's approvers, and the result is null if nothing was
                // assigned.
                return this.approvers;
            }
            set
            {
                this.approvers = value;
            }
        }

        public bool SendNotificationToSender
        {
            get
            {
                return this.sendNotificationToSender;
            }
            set
            {
                this.sendNotificationToSender = value;
            }
        }

        public bool SendNotficationToAssignee
        {
            get
            {
                return this.sendNotficationToAssignee;
            }
            set
            {
                this.sendNotficationToAssignee = value;
            }
        }
        #endregion
    }
}
