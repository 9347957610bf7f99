using System;
using System.Data.Common;

using Fenvolia;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using System.ComponentModel;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    /// <summary>
    /// <para>The entity base class representing a load span of a single loadSpan instance</para>
    /// <para>The immediate derived, parallel class of this base class, <see cref="IncidentLoadSpan" /> is intended as the main point of extensibility placed in one-to-one correspondence with the entity object for the purposes of customization</para>
    /// <returns>
    /// <para>
    /// 	<see cref="Fenvolia.cSupport.Entities.LoadSpans.Incident" />
    /// </para>
    /// </returns>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Fenvolia.cSupport.Code.Api.Core.Generators.LoadSpanBaseWriter", "9.5.0.0")]
    public abstract class IncidentLoadSpanBase
        : Fenvolia.cSupport.Entities.LoadSpans.LoadSpanBase
    {
        private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty guid;

        private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty routeCount;
        private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty closedDate;
        private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty createdDate;
        private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty followupDate;
        private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty lastEscalationDate;
        private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty modifiedDate;
        private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty number;
        private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty issueDescription;
        private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty issueResolution;
        private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty slaPriorityWarningSent;
        private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty slaAutoReassignmentWarningSent;
        private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty scheduledConversionWarningSent;
        private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty missedEscalationsCount;
        private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty missedEmergencyEscalationsCount;
        private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty generatedDate;
        private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty conversionDate;
        private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty currentApprovalWorkflowGuid;
        private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty isCurrentApprovalCycleAdHoc;
        private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty shortDescription;
        private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty customNumber;
        private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty isCourtesyTicket;
        private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty totalTimeWorked;
        private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty createdRelatedProblem;
        private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty currentWorkflowGroup;
        private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty autoRouteLevel;
        private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty priority;
        private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty source;
        private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty slaClosureNotificationStatus;



        private Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan assignee;
        private Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan previousAssignee;
        private Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan author;
        private Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan modifiedBy;
        private Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan closedBy;
        private Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan customer;
        private Fenvolia.cSupport.Entities.LoadSpans.CompanyLoadSpan company;
        private Fenvolia.cSupport.Entities.LoadSpans.CategoryLoadSpan category;
        private Fenvolia.cSupport.Entities.LoadSpans.GroupLoadSpan group;
        private Fenvolia.cSupport.Entities.LoadSpans.IncidentTemplateLoadSpan template;
        private Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan status;
        private Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementMatrixLoadSpan currentSlaMatrix;
        private Fenvolia.cSupport.Entities.LoadSpans.AcknowledgmentLoadSpan currentAcknowledgment;
        private Fenvolia.cSupport.Entities.LoadSpans.ApprovalCycleLoadSpan currentApprovalCycle;
        private Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementLoadSpan staticEffectiveSla;
        private Fenvolia.cSupport.Entities.LoadSpans.ImpactLoadSpan impact;
        private Fenvolia.cSupport.Entities.LoadSpans.UrgencyLoadSpan urgency;
        private Fenvolia.cSupport.Entities.LoadSpans.EmailServerAccountLoadSpan emailServerAccount;
        private Fenvolia.cSupport.Entities.LoadSpans.ServiceContractLoadSpan serviceContract;


        protected IncidentLoadSpanBase(
            Fenvolia.cSupport.Entities.LoadSpans.Generated.IncidentLoadSpanBase loadSpan)
            : this(false/*loadAllProperties*/, null/*instantiatingLoadSpan*/)
        {
            this.Load = loadSpan.Load;

            this.Guid.Load = loadSpan.Guid.Load;
            this.RouteCount.Load = loadSpan.RouteCount.Load;
            this.ClosedDate.Load = loadSpan.ClosedDate.Load;
            this.CreatedDate.Load = loadSpan.CreatedDate.Load;
            this.FollowupDate.Load = loadSpan.FollowupDate.Load;
            this.LastEscalationDate.Load = loadSpan.LastEscalationDate.Load;
            this.ModifiedDate.Load = loadSpan.ModifiedDate.Load;
            this.Number.Load = loadSpan.Number.Load;
            this.IssueDescription.Load = loadSpan.IssueDescription.Load;
            this.IssueResolution.Load = loadSpan.IssueResolution.Load;
            this.SlaPriorityWarningSent.Load = loadSpan.SlaPriorityWarningSent.Load;
            this.SlaAutoReassignmentWarningSent.Load = loadSpan.SlaAutoReassignmentWarningSent.Load;
            this.ScheduledConversionWarningSent.Load = loadSpan.ScheduledConversionWarningSent.Load;
            this.MissedEscalationsCount.Load = loadSpan.MissedEscalationsCount.Load;
            this.MissedEmergencyEscalationsCount.Load = loadSpan.MissedEmergencyEscalationsCount.Load;
            this.GeneratedDate.Load = loadSpan.GeneratedDate.Load;
            this.ConversionDate.Load = loadSpan.ConversionDate.Load;
            this.CurrentApprovalWorkflowGuid.Load = loadSpan.CurrentApprovalWorkflowGuid.Load;
            this.IsCurrentApprovalCycleAdHoc.Load = loadSpan.IsCurrentApprovalCycleAdHoc.Load;
            this.ShortDescription.Load = loadSpan.ShortDescription.Load;
            this.CustomNumber.Load = loadSpan.CustomNumber.Load;
            this.IsCourtesyTicket.Load = loadSpan.IsCourtesyTicket.Load;
            this.TotalTimeWorked.Load = loadSpan.TotalTimeWorked.Load;
            this.CreatedRelatedProblem.Load = loadSpan.CreatedRelatedProblem.Load;
            this.CurrentWorkflowGroup.Load = loadSpan.CurrentWorkflowGroup.Load;
            this.AutoRouteLevel.Load = loadSpan.AutoRouteLevel.Load;
            this.Priority.Load = loadSpan.Priority.Load;
            this.Source.Load = loadSpan.Source.Load;
            this.SlaClosureNotificationStatus.Load = loadSpan.SlaClosureNotificationStatus.Load;

            if(loadSpan.Assignee.Load)
            {
                this.assignee = new Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan(loadSpan.Assignee);
            }

            if(loadSpan.PreviousAssignee.Load)
            {
                this.previousAssignee = new Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan(loadSpan.PreviousAssignee);
            }

            if(loadSpan.Author.Load)
            {
                this.author = new Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan(loadSpan.Author);
            }

            if(loadSpan.ModifiedBy.Load)
            {
                this.modifiedBy = new Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan(loadSpan.ModifiedBy);
            }

            if(loadSpan.ClosedBy.Load)
            {
                this.closedBy = new Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan(loadSpan.ClosedBy);
            }

            if(loadSpan.Customer.Load)
            {
                this.customer = new Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan(loadSpan.Customer);
            }

            if(loadSpan.Company.Load)
            {
                this.company = new Fenvolia.cSupport.Entities.LoadSpans.CompanyLoadSpan(loadSpan.Company);
            }

            if(loadSpan.Category.Load)
            {
                this.category = new Fenvolia.cSupport.Entities.LoadSpans.CategoryLoadSpan(loadSpan.Category);
            }

            if(loadSpan.Group.Load)
            {
                this.group = new Fenvolia.cSupport.Entities.LoadSpans.GroupLoadSpan(loadSpan.Group);
            }

            if(loadSpan.Template.Load)
            {
                this.template = new Fenvolia.cSupport.Entities.LoadSpans.IncidentTemplateLoadSpan(loadSpan.Template);
            }

            if(loadSpan.Status.Load)
            {
                this.status = new Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan(loadSpan.Status);
            }

            if(loadSpan.CurrentSlaMatrix.Load)
            {
                this.currentSlaMatrix = new Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementMatrixLoadSpan(loadSpan.CurrentSlaMatrix);
            }

            if(loadSpan.CurrentAcknowledgment.Load)
            {
                this.currentAcknowledgment = new Fenvolia.cSupport.Entities.LoadSpans.AcknowledgmentLoadSpan(loadSpan.CurrentAcknowledgment);
            }

            if(loadSpan.CurrentApprovalCycle.Load)
            {
                this.currentApprovalCycle = new Fenvolia.cSupport.Entities.LoadSpans.ApprovalCycleLoadSpan(loadSpan.CurrentApprovalCycle);
            }

            if(loadSpan.StaticEffectiveSla.Load)
            {
                this.staticEffectiveSla = new Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementLoadSpan(loadSpan.StaticEffectiveSla);
            }

            if(loadSpan.Impact.Load)
            {
                this.impact = new Fenvolia.cSupport.Entities.LoadSpans.ImpactLoadSpan(loadSpan.Impact);
            }

            if(loadSpan.Urgency.Load)
            {
                this.urgency = new Fenvolia.cSupport.Entities.LoadSpans.UrgencyLoadSpan(loadSpan.Urgency);
            }

            if(loadSpan.EmailServerAccount.Load)
            {
                this.emailServerAccount = new Fenvolia.cSupport.Entities.LoadSpans.EmailServerAccountLoadSpan(loadSpan.EmailServerAccount);
            }

            if(loadSpan.ServiceContract.Load)
            {
                this.serviceContract = new Fenvolia.cSupport.Entities.LoadSpans.ServiceContractLoadSpan(loadSpan.ServiceContract);
            }


        }

        protected IncidentLoadSpanBase(bool loadAllProperties, Fenvolia.cSupport.Entities.LoadSpans.LoadSpanBase instantiatingLoadSpan)
            : base (loadAllProperties, instantiatingLoadSpan)
        {

        }

        public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty Guid
        {
            get
            {
                if(this.guid == null)
                {
                    this.guid = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
                }
                return this.guid;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty RouteCount
        {
            get
            {
                if(this.routeCount == null)
                {
                    this.routeCount = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
                }
                return this.routeCount;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty ClosedDate
        {
            get
            {
                if(this.closedDate == null)
                {
                    this.closedDate = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
                }
                return this.closedDate;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty CreatedDate
        {
            get
            {
                if(this.createdDate == null)
                {
                    this.createdDate = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
                }
                return this.createdDate;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty FollowupDate
        {
            get
            {
                if(this.followupDate == null)
                {
                    this.followupDate = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
                }
                return this.followupDate;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty LastEscalationDate
        {
            get
            {
                if(this.lastEscalationDate == null)
                {
                    this.lastEscalationDate = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
                }
                return this.lastEscalationDate;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty ModifiedDate
        {
            get
            {
                if(this.modifiedDate == null)
                {
                    this.modifiedDate = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
                }
                return this.modifiedDate;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty Number
        {
            get
            {
                if(this.number == null)
                {
                    this.number = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
                }
                return this.number;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty IssueDescription
        {
            get
            {
                if(this.issueDescription == null)
                {
                    this.issueDescription = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
                }
                return this.issueDescription;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty IssueResolution
        {
            get
            {
                if(this.issueResolution == null)
                {
                    this.issueResolution = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
                }
                return this.issueResolution;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty SlaPriorityWarningSent
        {
            get
            {
                if(this.slaPriorityWarningSent == null)
                {
                    this.slaPriorityWarningSent = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
                }
                return this.slaPriorityWarningSent;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty SlaAutoReassignmentWarningSent
        {
            get
            {
                if(this.slaAutoReassignmentWarningSent == null)
                {
                    this.slaAutoReassignmentWarningSent = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
                }
                return this.slaAutoReassignmentWarningSent;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty ScheduledConversionWarningSent
        {
            get
            {
                if(this.scheduledConversionWarningSent == null)
                {
                    this.scheduledConversionWarningSent = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
                }
                return this.scheduledConversionWarningSent;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty MissedEscalationsCount
        {
            get
            {
                if(this.missedEscalationsCount == null)
                {
                    this.missedEscalationsCount = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
                }
                return this.missedEscalationsCount;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty MissedEmergencyEscalationsCount
        {
            get
            {
                if(this.missedEmergencyEscalationsCount == null)
                {
                    this.missedEmergencyEscalationsCount = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
                }
                return this.missedEmergencyEscalationsCount;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty GeneratedDate
        {
            get
            {
                if(this.generatedDate == null)
                {
                    this.generatedDate = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
                }
                return this.generatedDate;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty ConversionDate
        {
            get
            {
                if(this.conversionDate == null)
                {
                    this.conversionDate = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
                }
                return this.conversionDate;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty CurrentApprovalWorkflowGuid
        {
            get
            {
                if(this.currentApprovalWorkflowGuid == null)
                {
                    this.currentApprovalWorkflowGuid = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
                }
                return this.currentApprovalWorkflowGuid;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty IsCurrentApprovalCycleAdHoc
        {
            get
            {
                if(this.isCurrentApprovalCycleAdHoc == null)
                {
                    this.isCurrentApprovalCycleAdHoc = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
                }
                return this.isCurrentApprovalCycleAdHoc;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty ShortDescription
        {
            get
            {
                if(this.shortDescription == null)
                {
                    this.shortDescription = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
                }
                return this.shortDescription;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty CustomNumber
        {
            get
            {
                if(this.customNumber == null)
                {
                    this.customNumber = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
                }
                return this.customNumber;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty IsCourtesyTicket
        {
            get
            {
                if(this.isCourtesyTicket == null)
                {
                    this.isCourtesyTicket = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
                }
                return this.isCourtesyTicket;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty TotalTimeWorked
        {
            get
            {
                if(this.totalTimeWorked == null)
                {
                    this.totalTimeWorked = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
                }
                return this.totalTimeWorked;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty CreatedRelatedProblem
        {
            get
            {
                if(this.createdRelatedProblem == null)
                {
                    this.createdRelatedProblem = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
                }
                return this.createdRelatedProblem;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty CurrentWorkflowGroup
        {
            get
            {
                if(this.currentWorkflowGroup == null)
                {
                    this.currentWorkflowGroup = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
                }
                return this.currentWorkflowGroup;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty AutoRouteLevel
        {
            get
            {
                if(this.autoRouteLevel == null)
                {
                    this.autoRouteLevel = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
                }
                return this.autoRouteLevel;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty Priority
        {
            get
            {
                if(this.priority == null)
                {
                    this.priority = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
                }
                return this.priority;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty Source
        {
            get
            {
                if(this.source == null)
                {
                    this.source = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
                }
                return this.source;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty SlaClosureNotificationStatus
        {
            get
            {
                if(this.slaClosureNotificationStatus == null)
                {
                    this.slaClosureNotificationStatus = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
                }
                return this.slaClosureNotificationStatus;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan Assignee
        {
            get
            {
                if(this.assignee == null)
                {
                    this.assignee = new Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan(false/*loadAllProperties*/, this);
                }
                return this.assignee;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan PreviousAssignee
        {
            get
            {
                if(this.previousAssignee == null)
                {
                    this.previousAssignee = new Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan(false/*loadAllProperties*/, this);
                }
                return this.previousAssignee;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan Author
        {
            get
            {
                if(this.author == null)
                {
                    this.author = new Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan(false/*loadAllProperties*/, this);
                }
                return this.author;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan ModifiedBy
        {
            get
            {
                if(this.modifiedBy == null)
                {
                    this.modifiedBy = new Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan(false/*loadAllProperties*/, this);
                }
                return this.modifiedBy;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan ClosedBy
        {
            get
            {
                if(this.closedBy == null)
                {
                    this.closedBy = new Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan(false/*loadAllProperties*/, this);
                }
                return this.closedBy;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan Customer
        {
            get
            {
                if(this.customer == null)
                {
                    this.customer = new Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan(false/*loadAllProperties*/, this);
                }
                return this.customer;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.CompanyLoadSpan Company
        {
            get
            {
                if(this.company == null)
                {
                    this.company = new Fenvolia.cSupport.Entities.LoadSpans.CompanyLoadSpan(false/*loadAllProperties*/, this);
                }
                return this.company;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.CategoryLoadSpan Category
        {
            get
            {
                if(this.category == null)
                {
                    this.category = new Fenvolia.cSupport.Entities.LoadSpans.CategoryLoadSpan(false/*loadAllProperties*/, this);
                }
                return this.category;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.GroupLoadSpan Group
        {
            get
            {
                if(this.group == null)
                {
                    this.group = new Fenvolia.cSupport.Entities.LoadSpans.GroupLoadSpan(false/*loadAllProperties*/, this);
                }
                return this.group;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.IncidentTemplateLoadSpan Template
        {
            get
            {
                if(this.template == null)
                {
                    this.template = new Fenvolia.cSupport.Entities.LoadSpans.IncidentTemplateLoadSpan(false/*loadAllProperties*/, this);
                }
                return this.template;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan Status
        {
            get
            {
                if(this.status == null)
                {
                    this.status = new Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan(false/*loadAllProperties*/, this);
                }
                return this.status;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementMatrixLoadSpan CurrentSlaMatrix
        {
            get
            {
                if(this.currentSlaMatrix == null)
                {
                    this.currentSlaMatrix = new Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementMatrixLoadSpan(false/*loadAllProperties*/, this);
                }
                return this.currentSlaMatrix;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.AcknowledgmentLoadSpan CurrentAcknowledgment
        {
            get
            {
                if(this.currentAcknowledgment == null)
                {
                    this.currentAcknowledgment = new Fenvolia.cSupport.Entities.LoadSpans.AcknowledgmentLoadSpan(false/*loadAllProperties*/, this);
                }
                return this.currentAcknowledgment;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.ApprovalCycleLoadSpan CurrentApprovalCycle
        {
            get
            {
                if(this.currentApprovalCycle == null)
                {
                    this.currentApprovalCycle = new Fenvolia.cSupport.Entities.LoadSpans.ApprovalCycleLoadSpan(false/*loadAllProperties*/, this);
                }
                return this.currentApprovalCycle;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementLoadSpan StaticEffectiveSla
        {
            get
            {
                if(this.staticEffectiveSla == null)
                {
                    this.staticEffectiveSla = new Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementLoadSpan(false/*loadAllProperties*/, this);
                }
                return this.staticEffectiveSla;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.ImpactLoadSpan Impact
        {
            get
            {
                if(this.impact == null)
                {
                    this.impact = new Fenvolia.cSupport.Entities.LoadSpans.ImpactLoadSpan(false/*loadAllProperties*/, this);
                }
                return this.impact;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.UrgencyLoadSpan Urgency
        {
            get
            {
                if(this.urgency == null)
                {
                    this.urgency = new Fenvolia.cSupport.Entities.LoadSpans.UrgencyLoadSpan(false/*loadAllProperties*/, this);
                }
                return this.urgency;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.EmailServerAccountLoadSpan EmailServerAccount
        {
            get
            {
                if(this.emailServerAccount == null)
                {
                    this.emailServerAccount = new Fenvolia.cSupport.Entities.LoadSpans.EmailServerAccountLoadSpan(false/*loadAllProperties*/, this);
                }
                return this.emailServerAccount;
            }
        }

        public Fenvolia.cSupport.Entities.LoadSpans.ServiceContractLoadSpan ServiceContract
        {
            get
            {
                if(this.serviceContract == null)
                {
                    this.serviceContract = new Fenvolia.cSupport.Entities.LoadSpans.ServiceContractLoadSpan(false/*loadAllProperties*/, this);
                }
                return this.serviceContract;
            }
        }


        internal virtual bool LoadProperties
        {
            get
            {
                return (
                    this.Guid.Load
                     || this.RouteCount.Load
                     || this.ClosedDate.Load
                     || this.CreatedDate.Load
                     || this.FollowupDate.Load
                     || this.LastEscalationDate.Load
                     || this.ModifiedDate.Load
                     || this.Number.Load
                     || this.IssueDescription.Load
                     || this.IssueResolution.Load
                     || this.SlaPriorityWarningSent.Load
                     || this.SlaAutoReassignmentWarningSent.Load
                     || this.ScheduledConversionWarningSent.Load
                     || this.MissedEscalationsCount.Load
                     || this.MissedEmergencyEscalationsCount.Load
                     || this.GeneratedDate.Load
                     || this.ConversionDate.Load
                     || this.CurrentApprovalWorkflowGuid.Load
                     || this.IsCurrentApprovalCycleAdHoc.Load
                     || this.ShortDescription.Load
                     || this.CustomNumber.Load
                     || this.IsCourtesyTicket.Load
                     || this.TotalTimeWorked.Load
                     || this.CreatedRelatedProblem.Load
                     || this.CurrentWorkflowGroup.Load
                     || this.AutoRouteLevel.Load
                     || this.Priority.Load
                     || this.Source.Load
                     || this.SlaClosureNotificationStatus.Load

                    || this.Assignee.Load
                    || this.PreviousAssignee.Load
                    || this.Author.Load
                    || this.ModifiedBy.Load
                    || this.ClosedBy.Load
                    || this.Customer.Load
                    || this.Company.Load
                    || this.Category.Load
                    || this.Group.Load
                    || this.Template.Load
                    || this.Status.Load
                    || this.CurrentSlaMatrix.Load
                    || this.CurrentAcknowledgment.Load
                    || this.CurrentApprovalCycle.Load
                    || this.StaticEffectiveSla.Load
                    || this.Impact.Load
                    || this.Urgency.Load
                    || this.EmailServerAccount.Load
                    || this.ServiceContract.Load

                );
            }
        }

        internal bool IsBaseDirty
        {
            get
            {
                return (
                    this.Guid.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                     || this.RouteCount.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                     || this.ClosedDate.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                     || this.CreatedDate.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                     || this.FollowupDate.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                     || this.LastEscalationDate.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                     || this.ModifiedDate.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                     || this.Number.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                     || this.IssueDescription.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                     || this.IssueResolution.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                     || this.SlaPriorityWarningSent.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                     || this.SlaAutoReassignmentWarningSent.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                     || this.ScheduledConversionWarningSent.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                     || this.MissedEscalationsCount.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                     || this.MissedEmergencyEscalationsCount.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                     || this.GeneratedDate.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                     || this.ConversionDate.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                     || this.CurrentApprovalWorkflowGuid.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                     || this.IsCurrentApprovalCycleAdHoc.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                     || this.ShortDescription.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                     || this.CustomNumber.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                     || this.IsCourtesyTicket.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                     || this.TotalTimeWorked.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                     || this.CreatedRelatedProblem.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                     || this.CurrentWorkflowGroup.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                     || this.AutoRouteLevel.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                     || this.Priority.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                     || this.Source.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                     || this.SlaClosureNotificationStatus.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                    || this.Assignee.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                    || this.PreviousAssignee.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                    || this.Author.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                    || this.ModifiedBy.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                    || this.ClosedBy.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                    || this.Customer.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                    || this.Company.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                    || this.Category.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                    || this.Group.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                    || this.Template.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                    || this.Status.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                    || this.CurrentSlaMatrix.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                    || this.CurrentAcknowledgment.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                    || this.CurrentApprovalCycle.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                    || this.StaticEffectiveSla.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                    || this.Impact.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                    || this.Urgency.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                    || this.EmailServerAccount.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                    || this.ServiceContract.State.Equals(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                );
            }
        }

        internal virtual void Merge(Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan loadSpan)
        {
            //
            // When a load span is used by multiple kinds of queries, it's
            // possibly the case that more than one will be built at once. A
            // loadSpan can only be read from once. Hence, if we will need a
            // load span repeatedly, we load it when we first read it, and 
            // merge the copies of future reads into the cached one.  For 
            // one-to-one relationships if the more fully loaded one was read 
            // first, some properties may not be copied over.  We set the load 
            // flags first to ensure that the state of all the properties is 
            // appropriately copied over.  But, we prefer the dirty state to be
            // favored as a property gets changed.
            //
            this.Guid.Load = this.Guid.Load || loadSpan.Guid.Load;
            this.RouteCount.Load = this.RouteCount.Load || loadSpan.RouteCount.Load;
            this.ClosedDate.Load = this.ClosedDate.Load || loadSpan.ClosedDate.Load;
            this.CreatedDate.Load = this.CreatedDate.Load || loadSpan.CreatedDate.Load;
            this.FollowupDate.Load = this.FollowupDate.Load || loadSpan.FollowupDate.Load;
            this.LastEscalationDate.Load = this.LastEscalationDate.Load || loadSpan.LastEscalationDate.Load;
            this.ModifiedDate.Load = this.ModifiedDate.Load || loadSpan.ModifiedDate.Load;
            this.Number.Load = this.Number.Load || loadSpan.Number.Load;
            this.IssueDescription.Load = this.IssueDescription.Load || loadSpan.IssueDescription.Load;
            this.IssueResolution.Load = this.IssueResolution.Load || loadSpan.IssueResolution.Load;
            this.SlaPriorityWarningSent.Load = this.SlaPriorityWarningSent.Load || loadSpan.SlaPriorityWarningSent.Load;
            this.SlaAutoReassignmentWarningSent.Load = this.SlaAutoReassignmentWarningSent.Load || loadSpan.SlaAutoReassignmentWarningSent.Load;
            this.ScheduledConversionWarningSent.Load = this.ScheduledConversionWarningSent.Load || loadSpan.ScheduledConversionWarningSent.Load;
            this.MissedEscalationsCount.Load = this.MissedEscalationsCount.Load || loadSpan.MissedEscalationsCount.Load;
            this.MissedEmergencyEscalationsCount.Load = this.MissedEmergencyEscalationsCount.Load || loadSpan.MissedEmergencyEscalationsCount.Load;
            this.GeneratedDate.Load = this.GeneratedDate.Load || loadSpan.GeneratedDate.Load;
            this.ConversionDate.Load = this.ConversionDate.Load || loadSpan.ConversionDate.Load;
            this.CurrentApprovalWorkflowGuid.Load = this.CurrentApprovalWorkflowGuid.Load || loadSpan.CurrentApprovalWorkflowGuid.Load;
            this.IsCurrentApprovalCycleAdHoc.Load = this.IsCurrentApprovalCycleAdHoc.Load || loadSpan.IsCurrentApprovalCycleAdHoc.Load;
            this.ShortDescription.Load = this.ShortDescription.Load || loadSpan.ShortDescription.Load;
            this.CustomNumber.Load = this.CustomNumber.Load || loadSpan.CustomNumber.Load;
            this.IsCourtesyTicket.Load = this.IsCourtesyTicket.Load || loadSpan.IsCourtesyTicket.Load;
            this.TotalTimeWorked.Load = this.TotalTimeWorked.Load || loadSpan.TotalTimeWorked.Load;
            this.CreatedRelatedProblem.Load = this.CreatedRelatedProblem.Load || loadSpan.CreatedRelatedProblem.Load;
            this.CurrentWorkflowGroup.Load = this.CurrentWorkflowGroup.Load || loadSpan.CurrentWorkflowGroup.Load;
            this.AutoRouteLevel.Load = this.AutoRouteLevel.Load || loadSpan.AutoRouteLevel.Load;
            this.Priority.Load = this.Priority.Load || loadSpan.Priority.Load;
            this.Source.Load = this.Source.Load || loadSpan.Source.Load;
            this.SlaClosureNotificationStatus.Load = this.SlaClosureNotificationStatus.Load || loadSpan.SlaClosureNotificationStatus.Load;

            if(loadSpan.Assignee.Load)
            {
                this.Assignee.Merge(loadSpan.Assignee);
            }

            if(loadSpan.PreviousAssignee.Load)
            {
                this.PreviousAssignee.Merge(loadSpan.PreviousAssignee);
            }

            if(loadSpan.Author.Load)
            {
                this.Author.Merge(loadSpan.Author);
            }

            if(loadSpan.ModifiedBy.Load)
            {
                this.ModifiedBy.Merge(loadSpan.ModifiedBy);
            }

            if(loadSpan.ClosedBy.Load)
            {
                this.ClosedBy.Merge(loadSpan.ClosedBy);
            }

            if(loadSpan.Customer.Load)
            {
                this.Customer.Merge(loadSpan.Customer);
            }

            if(loadSpan.Company.Load)
            {
                this.Company.Merge(loadSpan.Company);
            }

            if(loadSpan.Category.Load)
            {
                this.Category.Merge(loadSpan.Category);
            }

            if(loadSpan.Group.Load)
            {
                this.Group.Merge(loadSpan.Group);
            }

            if(loadSpan.Template.Load)
            {
                this.Template.Merge(loadSpan.Template);
            }

            if(loadSpan.Status.Load)
            {
                this.Status.Merge(loadSpan.Status);
            }

            if(loadSpan.CurrentSlaMatrix.Load)
            {
                this.CurrentSlaMatrix.Merge(loadSpan.CurrentSlaMatrix);
            }

            if(loadSpan.CurrentAcknowledgment.Load)
            {
                this.CurrentAcknowledgment.Merge(loadSpan.CurrentAcknowledgment);
            }

            if(loadSpan.CurrentApprovalCycle.Load)
            {
                this.CurrentApprovalCycle.Merge(loadSpan.CurrentApprovalCycle);
            }

            if(loadSpan.StaticEffectiveSla.Load)
            {
                this.StaticEffectiveSla.Merge(loadSpan.StaticEffectiveSla);
            }

            if(loadSpan.Impact.Load)
            {
                this.Impact.Merge(loadSpan.Impact);
            }

            if(loadSpan.Urgency.Load)
            {
                this.Urgency.Merge(loadSpan.Urgency);
            }

            if(loadSpan.EmailServerAccount.Load)
            {
                this.EmailServerAccount.Merge(loadSpan.EmailServerAccount);
            }

            if(loadSpan.ServiceContract.Load)
            {
                this.ServiceContract.Merge(loadSpan.ServiceContract);
            }


            this.Guid.SetState(loadSpan.Guid.State);
            this.RouteCount.SetState(loadSpan.RouteCount.State);
            this.ClosedDate.SetState(loadSpan.ClosedDate.State);
            this.CreatedDate.SetState(loadSpan.CreatedDate.State);
            this.FollowupDate.SetState(loadSpan.FollowupDate.State);
            this.LastEscalationDate.SetState(loadSpan.LastEscalationDate.State);
            this.ModifiedDate.SetState(loadSpan.ModifiedDate.State);
            this.Number.SetState(loadSpan.Number.State);
            this.IssueDescription.SetState(loadSpan.IssueDescription.State);
            this.IssueResolution.SetState(loadSpan.IssueResolution.State);
            this.SlaPriorityWarningSent.SetState(loadSpan.SlaPriorityWarningSent.State);
            this.SlaAutoReassignmentWarningSent.SetState(loadSpan.SlaAutoReassignmentWarningSent.State);
            this.ScheduledConversionWarningSent.SetState(loadSpan.ScheduledConversionWarningSent.State);
            this.MissedEscalationsCount.SetState(loadSpan.MissedEscalationsCount.State);
            this.MissedEmergencyEscalationsCount.SetState(loadSpan.MissedEmergencyEscalationsCount.State);
            this.GeneratedDate.SetState(loadSpan.GeneratedDate.State);
            this.ConversionDate.SetState(loadSpan.ConversionDate.State);
            this.CurrentApprovalWorkflowGuid.SetState(loadSpan.CurrentApprovalWorkflowGuid.State);
            this.IsCurrentApprovalCycleAdHoc.SetState(loadSpan.IsCurrentApprovalCycleAdHoc.State);
            this.ShortDescription.SetState(loadSpan.ShortDescription.State);
            this.CustomNumber.SetState(loadSpan.CustomNumber.State);
            this.IsCourtesyTicket.SetState(loadSpan.IsCourtesyTicket.State);
            this.TotalTimeWorked.SetState(loadSpan.TotalTimeWorked.State);
            this.CreatedRelatedProblem.SetState(loadSpan.CreatedRelatedProblem.State);
            this.CurrentWorkflowGroup.SetState(loadSpan.CurrentWorkflowGroup.State);
            this.AutoRouteLevel.SetState(loadSpan.AutoRouteLevel.State);
            this.Priority.SetState(loadSpan.Priority.State);
            this.Source.SetState(loadSpan.Source.State);
            this.SlaClosureNotificationStatus.SetState(loadSpan.SlaClosureNotificationStatus.State);
            this.Assignee.SetState(loadSpan.Assignee.State);
            this.PreviousAssignee.SetState(loadSpan.PreviousAssignee.State);
            this.Author.SetState(loadSpan.Author.State);
            this.ModifiedBy.SetState(loadSpan.ModifiedBy.State);
            this.ClosedBy.SetState(loadSpan.ClosedBy.State);
            this.Customer.SetState(loadSpan.Customer.State);
            this.Company.SetState(loadSpan.Company.State);
            this.Category.SetState(loadSpan.Category.State);
            this.Group.SetState(loadSpan.Group.State);
            this.Template.SetState(loadSpan.Template.State);
            this.Status.SetState(loadSpan.Status.State);
            this.CurrentSlaMatrix.SetState(loadSpan.CurrentSlaMatrix.State);
            this.CurrentAcknowledgment.SetState(loadSpan.CurrentAcknowledgment.State);
            this.CurrentApprovalCycle.SetState(loadSpan.CurrentApprovalCycle.State);
            this.StaticEffectiveSla.SetState(loadSpan.StaticEffectiveSla.State);
            this.Impact.SetState(loadSpan.Impact.State);
            this.Urgency.SetState(loadSpan.Urgency.State);
            this.EmailServerAccount.SetState(loadSpan.EmailServerAccount.State);
            this.ServiceContract.SetState(loadSpan.ServiceContract.State);

        }

        public override void LoadAllProperties()
        {
            this.Guid.Load = true;
            this.RouteCount.Load = true;
            this.ClosedDate.Load = true;
            this.CreatedDate.Load = true;
            this.FollowupDate.Load = true;
            this.LastEscalationDate.Load = true;
            this.ModifiedDate.Load = true;
            this.Number.Load = true;
            this.IssueDescription.Load = true;
            this.IssueResolution.Load = true;
            this.SlaPriorityWarningSent.Load = true;
            this.SlaAutoReassignmentWarningSent.Load = true;
            this.ScheduledConversionWarningSent.Load = true;
            this.MissedEscalationsCount.Load = true;
            this.MissedEmergencyEscalationsCount.Load = true;
            this.GeneratedDate.Load = true;
            this.ConversionDate.Load = true;
            this.CurrentApprovalWorkflowGuid.Load = true;
            this.IsCurrentApprovalCycleAdHoc.Load = true;
            this.ShortDescription.Load = true;
            this.CustomNumber.Load = true;
            this.IsCourtesyTicket.Load = true;
            this.TotalTimeWorked.Load = true;
            this.CreatedRelatedProblem.Load = true;
            this.CurrentWorkflowGroup.Load = true;
            this.AutoRouteLevel.Load = true;
            this.Priority.Load = true;
            this.Source.Load = true;
            this.SlaClosureNotificationStatus.Load = true;
            this.Assignee.Load = true;
            this.PreviousAssignee.Load = true;
            this.Author.Load = true;
            this.ModifiedBy.Load = true;
            this.ClosedBy.Load = true;
            this.Customer.Load = true;
            this.Company.Load = true;
            this.Category.Load = true;
            this.Group.Load = true;
            this.Template.Load = true;
            this.Status.Load = true;
            this.CurrentSlaMatrix.Load = true;
            this.CurrentAcknowledgment.Load = true;
            this.CurrentApprovalCycle.Load = true;
            this.StaticEffectiveSla.Load = true;
            this.Impact.Load = true;
            this.Urgency.Load = true;
            this.EmailServerAccount.Load = true;
            this.ServiceContract.Load = true;
        }
    }
}
