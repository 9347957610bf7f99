/*
 * Tracks, for a change entity, which of its fields and linked records should be loaded. Each of 34
 * scalar fields gets a LoadSpanProperty holding a Load flag and a State, and each of 23 linked
 * records gets its own nested load span of the matching type. Every one of these objects is
 * created lazily by its getter, so merely reading a flag allocates it. The copy constructor and
 * Merge fold another span's flags into this one, LoadAllProperties turns every flag on, and
 * LoadProperties and IsBaseDirty reduce all 57 flags or states to one answer. All of these members
 * walk the same list in the same order, so a new property has to be added to each of them.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	///     This is an auto-generated. 
	/// </summary>
	/// <remarks>
    ///     This class may seem redundant, however there is a good reason for its existence.  The auto-generated
    ///     code for this file serves as the base implementation of any LoadSpanBase based class.  However,
    ///     there are two scenarios in which this base inheritance would not be desirable.  One is if you 
    ///     need to customize the public API.  Two, if you need the behavior of a LoadSpan class, but it is not
    ///     intended to be an xml object.  In which case you would then inherit directly from this object.
	/// </remarks>
	public abstract class ChangeLoadSpanBase : LoadSpanBase
	{
        #region Constructors

        /// <summary>
		/// This clone behaves like the merge method does, but creates a new 
		/// object instead.
		/// </summary>
		/// <param name="loadSpan"></param>
		protected ChangeLoadSpanBase(ChangeLoadSpanBase loadSpan) : this (false, null)
		{
			// Copies the span's own Load flag, held on LoadSpanBase, before the per-property
			// flags. The delegated constructor ran with loadAllProperties false and a null
			// instantiating span, so this copy is not linked to any parent span by that call.
			Load = loadSpan.Load;
			// Only the Load flags of the 34 scalar properties are copied here, not their State.
			// Each read on the source goes through its lazy getter, so any property the source had
			// never touched is created on the source as a side effect. For example, a source with
			// Number.Load true and DueDate never read yields a copy with Number.Load true and
			// DueDate.Load false, and the source now also holds a DueDate object.
			Number.Load	= loadSpan.Number.Load;
			CreatedDate.Load	= loadSpan.CreatedDate.Load;
			ModifiedDate.Load	= loadSpan.ModifiedDate.Load;
			ClosedDate.Load	= loadSpan.ClosedDate.Load;
			AuthorizationDate.Load	= loadSpan.AuthorizationDate.Load;
			ScheduleImplementationDate.Load	= loadSpan.ScheduleImplementationDate.Load;
			ActualImplementationDate.Load	= loadSpan.ActualImplementationDate.Load;
			ReviewDate.Load	= loadSpan.ReviewDate.Load;
			DueDate.Load	= loadSpan.DueDate.Load;
			Reason.Load	= loadSpan.Reason.Load;
			Description.Load	= loadSpan.Description.Load;
			Results.Load	= loadSpan.Results.Load;
			RouteCount.Load	= loadSpan.RouteCount.Load;
			LastEscalationDate.Load	= loadSpan.LastEscalationDate.Load;
			MissedEmergencyEscalationsCount.Load	= loadSpan.MissedEmergencyEscalationsCount.Load;
			SlaPriorityWarningSent.Load	= loadSpan.SlaPriorityWarningSent.Load;
			SlaAutoReassignmentWarningSent.Load	= loadSpan.SlaAutoReassignmentWarningSent.Load;
			CurrentApprovalWorkflowGuid.Load	= loadSpan.CurrentApprovalWorkflowGuid.Load;
			IsCurrentApprovalCycleAdHoc.Load	= loadSpan.IsCurrentApprovalCycleAdHoc.Load;
			ScheduledConversionWarningSent.Load	= loadSpan.ScheduledConversionWarningSent.Load;
			GeneratedDate.Load	= loadSpan.GeneratedDate.Load;
			ConversionDate.Load	= loadSpan.ConversionDate.Load;
			IsCourtesyTicket.Load	= loadSpan.IsCourtesyTicket.Load;
			CustomNumber.Load	= loadSpan.CustomNumber.Load;
			FromServiceCatalog.Load	= loadSpan.FromServiceCatalog.Load;
			AssociatedCost.Load	= loadSpan.AssociatedCost.Load;
			TotalTimeWorked.Load	= loadSpan.TotalTimeWorked.Load;
			CurrentWorkflowGroup.Load	= loadSpan.CurrentWorkflowGroup.Load;
			AutoRouteLevel.Load	= loadSpan.AutoRouteLevel.Load;
			Priority.Load	= loadSpan.Priority.Load;
			ScheduleImplementationExceededStatus.Load	= loadSpan.ScheduleImplementationExceededStatus.Load;
			ReviewExceededStatus.Load	= loadSpan.ReviewExceededStatus.Load;
			DueExceededStatus.Load	= loadSpan.DueExceededStatus.Load;
            // Source is the last scalar flag. From here on, linked spans are handled differently
            // because each is an object with nested flags of its own, not a single boolean.
            Source.Load = loadSpan.Source.Load;
            // A linked span is copied only when the source has its Load flag set. When the flag is
            // false, the field stays null and the getter later builds a fresh, empty span for this
            // instance rather than cloning an unloaded one. Reading loadSpan.ChangeType still
            // creates that child on the source if it was missing.
            if (loadSpan.ChangeType.Load)
            {
				// The child type's own copy constructor is used, so this instance holds its own
				// CustomChangeTypeLoadSpan object rather than the source's.
				changeType	= new CustomChangeTypeLoadSpan(loadSpan.ChangeType);
            }

            if (loadSpan.Assignee.Load)
            {
				// Assignee, PreviousAssignee, Author, ModifiedBy, ClosedBy and Authorizer all use
				// SupportRepresentativeLoadSpan. Each one is cloned from its matching source span
				// only, so flags on one never carry into another.
				assignee	= new SupportRepresentativeLoadSpan(loadSpan.Assignee);
            }

            if (loadSpan.PreviousAssignee.Load)
            {
				previousAssignee	= new SupportRepresentativeLoadSpan(loadSpan.PreviousAssignee);
            }

            if (loadSpan.Author.Load)
            {
				author	= new SupportRepresentativeLoadSpan(loadSpan.Author);
            }

            if (loadSpan.ModifiedBy.Load)
            {
				modifiedBy	= new SupportRepresentativeLoadSpan(loadSpan.ModifiedBy);
            }

            if (loadSpan.ClosedBy.Load)
            {
				closedBy	= new SupportRepresentativeLoadSpan(loadSpan.ClosedBy);
            }

            if (loadSpan.Authorizer.Load)
            {
				authorizer	= new SupportRepresentativeLoadSpan(loadSpan.Authorizer);
            }

            if (loadSpan.CustomerAuthorizer.Load)
            {
				// CustomerAuthorizer and Customer share the CustomerLoadSpan type, yet each is
				// cloned independently from its own source span under its own Load check.
				customerAuthorizer	= new CustomerLoadSpan(loadSpan.CustomerAuthorizer);
            }

            if (loadSpan.Customer.Load)
            {
				customer	= new CustomerLoadSpan(loadSpan.Customer);
            }

            if (loadSpan.Company.Load)
            {
				company	= new CompanyLoadSpan(loadSpan.Company);
            }

            if (loadSpan.Category.Load)
            {
				category	= new CategoryLoadSpan(loadSpan.Category);
            }

            if (loadSpan.Group.Load)
            {
				group	= new GroupLoadSpan(loadSpan.Group);
            }

            if (loadSpan.Status.Load)
            {
				status	= new ChangeStatusLoadSpan(loadSpan.Status);
            }

            if (loadSpan.SourceIncident.Load)
            {
				// SourceIncident, SourceProblem and SourcePurchase are three separate links. Each
				// is cloned only if its own Load flag is set on the source, so a copy may hold any
				// combination of them.
				sourceIncident	= new IncidentLoadSpan(loadSpan.SourceIncident);
            }

            if (loadSpan.SourceProblem.Load)
            {
				sourceProblem	= new ProblemLoadSpan(loadSpan.SourceProblem);
            }

            if (loadSpan.SourcePurchase.Load)
            {
				sourcePurchase	= new PurchaseLoadSpan(loadSpan.SourcePurchase);
            }

            if (loadSpan.Impact.Load)
            {
				impact	= new ImpactLoadSpan(loadSpan.Impact);
            }

            if (loadSpan.Urgency.Load)
            {
				urgency	= new UrgencyLoadSpan(loadSpan.Urgency);
            }

            if (loadSpan.Template.Load)
            {
				template	= new ChangeTemplateLoadSpan(loadSpan.Template);
            }

            if (loadSpan.Workflow.Load)
            {
				workflow	= new ChangeWorkflowLoadSpan(loadSpan.Workflow);
            }

            if (loadSpan.StaticEffectiveSla.Load)
            {
				staticEffectiveSla	= new ServiceLevelAgreementLoadSpan(loadSpan.StaticEffectiveSla);
            }

            if (loadSpan.CurrentApprovalCycle.Load)
            {
				currentApprovalCycle	= new ApprovalCycleLoadSpan(loadSpan.CurrentApprovalCycle);
            }

            if (loadSpan.ServiceContract.Load)
            {
				// ServiceContract is the last linked span cloned. A new linked span needs the same
				// conditional clone here, otherwise its flags are dropped when a span is copied.
				serviceContract	= new ServiceContractLoadSpan(loadSpan.ServiceContract);
            }
		}

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="loadAllProperties">A value indicating if we should load all the properties on this class.</param>
        /// <param name="instantiatingLoadSpan">The load span that is instantiating this instance.</param>
        protected ChangeLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
	    {
        }

		#endregion Constructors

		
		#region Properties

		/// <summary>
		/// A load span property representing the Number property.
		/// </summary>
		public LoadSpanProperty Number 
		{
			// Created on first read and kept in the field from then on, so a Load or State set
			// through one read is seen by every later read. The new property object is handed this
			// span as its constructor argument.
			get
			{
				if (number == null)
				{
					number = new LoadSpanProperty(this);
				}

				return number;
			}
		}
		
		/// <summary>
		/// A load span property representing the CreatedDate property.
		/// </summary>
		public LoadSpanProperty CreatedDate 
		{
			// Any read creates the object, including reads made by the other members of this
			// class. After Merge or LoadAllProperties, every property field here is non-null.
			// LoadProperties and IsBaseDirty stop at the first true term, so they may leave later
			// fields null.
			get
			{
				if (createdDate == null)
				{
					createdDate = new LoadSpanProperty(this);
				}

				return createdDate;
			}
		}
		
		/// <summary>
		/// A load span property representing the ModifiedDate property.
		/// </summary>
		public LoadSpanProperty ModifiedDate 
		{
			get
			{
				if (modifiedDate == null)
				{
					modifiedDate = new LoadSpanProperty(this);
				}

				return modifiedDate;
			}
		}
		
		/// <summary>
		/// A load span property representing the ClosedDate property.
		/// </summary>
		public LoadSpanProperty ClosedDate 
		{
			// The field is null only until first access. Nothing in this class sets it back to
			// null, so the same object lives as long as this span.
			get
			{
				if (closedDate == null)
				{
					closedDate = new LoadSpanProperty(this);
				}

				return closedDate;
			}
		}
		
		/// <summary>
		/// A load span property representing the AuthorizationDate property.
		/// </summary>
		public LoadSpanProperty AuthorizationDate 
		{
			// This class sets no flags when creating the object. Whatever Load and State it starts
			// with come from LoadSpanProperty itself.
			get
			{
				if (authorizationDate == null)
				{
					authorizationDate = new LoadSpanProperty(this);
				}

				return authorizationDate;
			}
		}
		
		/// <summary>
		/// A load span property representing the ScheduleImplementationDate property.
		/// </summary>
		public LoadSpanProperty ScheduleImplementationDate 
		{
			get
			{
				if (scheduleImplementationDate == null)
				{
					scheduleImplementationDate = new LoadSpanProperty(this);
				}

				return scheduleImplementationDate;
			}
		}
		
		/// <summary>
		/// A load span property representing the ActualImplementationDate property.
		/// </summary>
		public LoadSpanProperty ActualImplementationDate 
		{
			get
			{
				if (actualImplementationDate == null)
				{
					actualImplementationDate = new LoadSpanProperty(this);
				}

				return actualImplementationDate;
			}
		}
		
		/// <summary>
		/// A load span property representing the ReviewDate property.
		/// </summary>
		public LoadSpanProperty ReviewDate 
		{
			get
			{
				if (reviewDate == null)
				{
					reviewDate = new LoadSpanProperty(this);
				}

				return reviewDate;
			}
		}
		
		/// <summary>
		/// A load span property representing the DueDate property.
		/// </summary>
		public LoadSpanProperty DueDate 
		{
			// DueDate and DueExceededStatus are separate property objects. Requesting the date
			// does not request its exceeded status, and the reverse is also true.
			get
			{
				if (dueDate == null)
				{
					dueDate = new LoadSpanProperty(this);
				}

				return dueDate;
			}
		}
		
		/// <summary>
		/// A load span property representing the Reason property.
		/// </summary>
		public LoadSpanProperty Reason 
		{
			get
			{
				if (reason == null)
				{
					reason = new LoadSpanProperty(this);
				}

				return reason;
			}
		}
		
		/// <summary>
		/// A load span property representing the Description property.
		/// </summary>
		public LoadSpanProperty Description 
		{
			get
			{
				if (description == null)
				{
					description = new LoadSpanProperty(this);
				}

				return description;
			}
		}
		
		/// <summary>
		/// A load span property representing the Results property.
		/// </summary>
		public LoadSpanProperty Results 
		{
			get
			{
				if (results == null)
				{
					results = new LoadSpanProperty(this);
				}

				return results;
			}
		}
		
		/// <summary>
		/// A load span property representing the RouteCount property.
		/// </summary>
		public LoadSpanProperty RouteCount 
		{
			get
			{
				if (routeCount == null)
				{
					routeCount = new LoadSpanProperty(this);
				}

				return routeCount;
			}
		}
		
		/// <summary>
		/// A load span property representing the LastEscalationDate property.
		/// </summary>
		public LoadSpanProperty LastEscalationDate 
		{
			get
			{
				if (lastEscalationDate == null)
				{
					lastEscalationDate = new LoadSpanProperty(this);
				}

				return lastEscalationDate;
			}
		}
		
		/// <summary>
		/// A load span property representing the MissedEmergencyEscalationsCount property.
		/// </summary>
		public LoadSpanProperty MissedEmergencyEscalationsCount 
		{
			get
			{
				if (missedEmergencyEscalationsCount == null)
				{
					missedEmergencyEscalationsCount = new LoadSpanProperty(this);
				}

				return missedEmergencyEscalationsCount;
			}
		}
		
		/// <summary>
		/// A load span property representing the SlaPriorityWarningSent property.
		/// </summary>
		public LoadSpanProperty SlaPriorityWarningSent 
		{
			get
			{
				if (slaPriorityWarningSent == null)
				{
					slaPriorityWarningSent = new LoadSpanProperty(this);
				}

				return slaPriorityWarningSent;
			}
		}
		
		/// <summary>
		/// A load span property representing the SlaAutoReassignmentWarningSent property.
		/// </summary>
		public LoadSpanProperty SlaAutoReassignmentWarningSent 
		{
			get
			{
				if (slaAutoReassignmentWarningSent == null)
				{
					slaAutoReassignmentWarningSent = new LoadSpanProperty(this);
				}

				return slaAutoReassignmentWarningSent;
			}
		}
		
		/// <summary>
		/// A load span property representing the CurrentApprovalWorkflowGuid property.
		/// </summary>
		public LoadSpanProperty CurrentApprovalWorkflowGuid 
		{
			get
			{
				if (currentApprovalWorkflowGuid == null)
				{
					currentApprovalWorkflowGuid = new LoadSpanProperty(this);
				}

				return currentApprovalWorkflowGuid;
			}
		}
		
		/// <summary>
		/// A load span property representing the IsCurrentApprovalCycleAdHoc property.
		/// </summary>
		public LoadSpanProperty IsCurrentApprovalCycleAdHoc 
		{
			get
			{
				if (isCurrentApprovalCycleAdHoc == null)
				{
					isCurrentApprovalCycleAdHoc = new LoadSpanProperty(this);
				}

				return isCurrentApprovalCycleAdHoc;
			}
		}
		
		/// <summary>
		/// A load span property representing the ScheduledConversionWarningSent property.
		/// </summary>
		public LoadSpanProperty ScheduledConversionWarningSent 
		{
			get
			{
				if (scheduledConversionWarningSent == null)
				{
					scheduledConversionWarningSent = new LoadSpanProperty(this);
				}

				return scheduledConversionWarningSent;
			}
		}
		
		/// <summary>
		/// A load span property representing the GeneratedDate property.
		/// </summary>
		public LoadSpanProperty GeneratedDate 
		{
			get
			{
				if (generatedDate == null)
				{
					generatedDate = new LoadSpanProperty(this);
				}

				return generatedDate;
			}
		}
		
		/// <summary>
		/// A load span property representing the ConversionDate property.
		/// </summary>
		public LoadSpanProperty ConversionDate 
		{
			get
			{
				if (conversionDate == null)
				{
					conversionDate = new LoadSpanProperty(this);
				}

				return conversionDate;
			}
		}
		
		/// <summary>
		/// A load span property representing the IsCourtesyTicket property.
		/// </summary>
		public LoadSpanProperty IsCourtesyTicket 
		{
			get
			{
				if (isCourtesyTicket == null)
				{
					isCourtesyTicket = new LoadSpanProperty(this);
				}

				return isCourtesyTicket;
			}
		}
		
		/// <summary>
		/// A load span property representing the CustomNumber property.
		/// </summary>
		public LoadSpanProperty CustomNumber 
		{
			get
			{
				if (customNumber == null)
				{
					customNumber = new LoadSpanProperty(this);
				}

				return customNumber;
			}
		}
		
		/// <summary>
		/// A load span property representing the FromServiceCatalog property.
		/// </summary>
		public LoadSpanProperty FromServiceCatalog 
		{
			get
			{
				if (fromServiceCatalog == null)
				{
					fromServiceCatalog = new LoadSpanProperty(this);
				}

				return fromServiceCatalog;
			}
		}
		
		/// <summary>
		/// A load span property representing the AssociatedCost property.
		/// </summary>
		public LoadSpanProperty AssociatedCost 
		{
			get
			{
				if (associatedCost == null)
				{
					associatedCost = new LoadSpanProperty(this);
				}

				return associatedCost;
			}
		}
		
		/// <summary>
		/// A load span property representing the TotalTimeWorked property.
		/// </summary>
		public LoadSpanProperty TotalTimeWorked 
		{
			get
			{
				if (totalTimeWorked == null)
				{
					totalTimeWorked = new LoadSpanProperty(this);
				}

				return totalTimeWorked;
			}
		}
		
		/// <summary>
		/// A load span property representing the CurrentWorkflowGroup property.
		/// </summary>
		public LoadSpanProperty CurrentWorkflowGroup 
		{
			get
			{
				if (currentWorkflowGroup == null)
				{
					currentWorkflowGroup = new LoadSpanProperty(this);
				}

				return currentWorkflowGroup;
			}
		}
		
		/// <summary>
		/// A load span property representing the AutoRouteLevel property.
		/// </summary>
		public LoadSpanProperty AutoRouteLevel 
		{
			get
			{
				if (autoRouteLevel == null)
				{
					autoRouteLevel = new LoadSpanProperty(this);
				}

				return autoRouteLevel;
			}
		}
		
		/// <summary>
		/// A load span property representing the Priority property.
		/// </summary>
		public LoadSpanProperty Priority 
		{
			get
			{
				if (priority == null)
				{
					priority = new LoadSpanProperty(this);
				}

				return priority;
			}
		}
		
		/// <summary>
		/// A load span property representing the ScheduleImplementationExceededStatus property.
		/// </summary>
		public LoadSpanProperty ScheduleImplementationExceededStatus 
		{
			// The three ExceededStatus properties are independent of the matching date properties,
			// both in the copy constructor and in Merge.
			get
			{
				if (scheduleImplementationExceededStatus == null)
				{
					scheduleImplementationExceededStatus = new LoadSpanProperty(this);
				}

				return scheduleImplementationExceededStatus;
			}
		}
		
		/// <summary>
		/// A load span property representing the ReviewExceededStatus property.
		/// </summary>
		public LoadSpanProperty ReviewExceededStatus 
		{
			get
			{
				if (reviewExceededStatus == null)
				{
					reviewExceededStatus = new LoadSpanProperty(this);
				}

				return reviewExceededStatus;
			}
		}
		
		/// <summary>
		/// A load span property representing the DueExceededStatus property.
		/// </summary>
		public LoadSpanProperty DueExceededStatus 
		{
			get
			{
				if (dueExceededStatus == null)
				{
					dueExceededStatus = new LoadSpanProperty(this);
				}

				return dueExceededStatus;
			}
		}
		
		/// <summary>
		/// A load span property representing the Source property.
		/// </summary>
		public LoadSpanProperty Source 
		{
			// Source is the last scalar property. In every list in this class, it is the last
			// entry before the linked spans.
			get
			{
				if (source == null)
				{
					source = new LoadSpanProperty(this);
				}

				return source;
			}
		}
		
		/// <summary>
		/// A CustomChangeTypeLoad Span representing the changeType object.
		/// </summary>
        public CustomChangeTypeLoadSpan ChangeType
		{
			// Unlike a scalar property, a missing linked span is built with loadAllProperties
			// false and this span passed as the instantiating span. A freshly read child therefore
			// starts with no load requested by this class.
			get
			{
				// The field may already have been set by the copy constructor. In that case the
				// cloned span is returned and no new one is built.
				if(changeType == null)
				{
					changeType = new CustomChangeTypeLoadSpan(false, this);

				}

				return changeType;
			}
		}

		
		/// <summary>
		/// A SupportRepresentativeLoad Span representing the assignee object.
		/// </summary>
        public SupportRepresentativeLoadSpan Assignee
		{
			get
			{
				// Each SupportRepresentativeLoadSpan getter has its own field, so Assignee and
				// PreviousAssignee are distinct spans even though they are built the same way.
				if(assignee == null)
				{
					assignee = new SupportRepresentativeLoadSpan(false, this);

				}

				return assignee;
			}
		}

		
		/// <summary>
		/// A SupportRepresentativeLoad Span representing the previousAssignee object.
		/// </summary>
        public SupportRepresentativeLoadSpan PreviousAssignee
		{
			get
			{
				if(previousAssignee == null)
				{
					previousAssignee = new SupportRepresentativeLoadSpan(false, this);

				}

				return previousAssignee;
			}
		}

		
		/// <summary>
		/// A SupportRepresentativeLoad Span representing the author object.
		/// </summary>
        public SupportRepresentativeLoadSpan Author
		{
			get
			{
				if(author == null)
				{
					author = new SupportRepresentativeLoadSpan(false, this);

				}

				return author;
			}
		}

		
		/// <summary>
		/// A SupportRepresentativeLoad Span representing the modifiedBy object.
		/// </summary>
        public SupportRepresentativeLoadSpan ModifiedBy
		{
			get
			{
				if(modifiedBy == null)
				{
					modifiedBy = new SupportRepresentativeLoadSpan(false, this);

				}

				return modifiedBy;
			}
		}

		
		/// <summary>
		/// A SupportRepresentativeLoad Span representing the closedBy object.
		/// </summary>
        public SupportRepresentativeLoadSpan ClosedBy
		{
			get
			{
				if(closedBy == null)
				{
					closedBy = new SupportRepresentativeLoadSpan(false, this);

				}

				return closedBy;
			}
		}

		
		/// <summary>
		/// A SupportRepresentativeLoad Span representing the authorizer object.
		/// </summary>
        public SupportRepresentativeLoadSpan Authorizer
		{
			get
			{
				if(authorizer == null)
				{
					authorizer = new SupportRepresentativeLoadSpan(false, this);

				}

				return authorizer;
			}
		}

		
		/// <summary>
		/// A CustomerLoad Span representing the customerAuthorizer object.
		/// </summary>
        public CustomerLoadSpan CustomerAuthorizer
		{
			get
			{
				if(customerAuthorizer == null)
				{
					customerAuthorizer = new CustomerLoadSpan(false, this);

				}

				return customerAuthorizer;
			}
		}

		
		/// <summary>
		/// A CustomerLoad Span representing the customer object.
		/// </summary>
        public CustomerLoadSpan Customer
		{
			get
			{
				// Customer and CustomerAuthorizer are built independently here, so setting Load on
				// one leaves the other as it was.
				if(customer == null)
				{
					customer = new CustomerLoadSpan(false, this);

				}

				return customer;
			}
		}

		
		/// <summary>
		/// A CompanyLoad Span representing the company object.
		/// </summary>
        public CompanyLoadSpan Company
		{
			get
			{
				if(company == null)
				{
					company = new CompanyLoadSpan(false, this);

				}

				return company;
			}
		}

		
		/// <summary>
		/// A CategoryLoad Span representing the category object.
		/// </summary>
        public CategoryLoadSpan Category
		{
			get
			{
				if(category == null)
				{
					category = new CategoryLoadSpan(false, this);

				}

				return category;
			}
		}

		
		/// <summary>
		/// A GroupLoad Span representing the group object.
		/// </summary>
        public GroupLoadSpan Group
		{
			get
			{
				if(group == null)
				{
					group = new GroupLoadSpan(false, this);

				}

				return group;
			}
		}

		
		/// <summary>
		/// A ChangeStatusLoad Span representing the status object.
		/// </summary>
        public ChangeStatusLoadSpan Status
		{
			get
			{
				// Every read of Status.Load or Status.State in this class passes through here.
				// Merge creates this child even when the incoming status span was not loaded,
				// because its SetState call reads this getter unconditionally.
				if(status == null)
				{
					status = new ChangeStatusLoadSpan(false, this);

				}

				return status;
			}
		}

		
		/// <summary>
		/// A IncidentLoad Span representing the sourceIncident object.
		/// </summary>
        public IncidentLoadSpan SourceIncident
		{
			get
			{
				if(sourceIncident == null)
				{
					sourceIncident = new IncidentLoadSpan(false, this);

				}

				return sourceIncident;
			}
		}

		
		/// <summary>
		/// A ProblemLoad Span representing the sourceProblem object.
		/// </summary>
        public ProblemLoadSpan SourceProblem
		{
			get
			{
				if(sourceProblem == null)
				{
					sourceProblem = new ProblemLoadSpan(false, this);

				}

				return sourceProblem;
			}
		}

		
		/// <summary>
		/// A PurchaseLoad Span representing the sourcePurchase object.
		/// </summary>
        public PurchaseLoadSpan SourcePurchase
		{
			get
			{
				if(sourcePurchase == null)
				{
					sourcePurchase = new PurchaseLoadSpan(false, this);

				}

				return sourcePurchase;
			}
		}

		
		/// <summary>
		/// A ImpactLoad Span representing the impact object.
		/// </summary>
        public ImpactLoadSpan Impact
		{
			get
			{
				// Impact and Urgency are independent linked spans. Copying or merging one never
				// touches the other.
				if(impact == null)
				{
					impact = new ImpactLoadSpan(false, this);

				}

				return impact;
			}
		}

		
		/// <summary>
		/// A UrgencyLoad Span representing the urgency object.
		/// </summary>
        public UrgencyLoadSpan Urgency
		{
			get
			{
				if(urgency == null)
				{
					urgency = new UrgencyLoadSpan(false, this);

				}

				return urgency;
			}
		}

		
		/// <summary>
		/// A ChangeTemplateLoad Span representing the template object.
		/// </summary>
        public ChangeTemplateLoadSpan Template
		{
			get
			{
				if(template == null)
				{
					template = new ChangeTemplateLoadSpan(false, this);

				}

				return template;
			}
		}

		
		/// <summary>
		/// A ChangeWorkflowLoad Span representing the workflow object.
		/// </summary>
        public ChangeWorkflowLoadSpan Workflow
		{
			get
			{
				// Workflow and Template are separate spans. A copy or merge touches each one only
				// when its own incoming Load flag is true.
				if(workflow == null)
				{
					workflow = new ChangeWorkflowLoadSpan(false, this);

				}

				return workflow;
			}
		}

		
		/// <summary>
		/// A ServiceLevelAgreementLoad Span representing the staticEffectiveSla object.
		/// </summary>
        public ServiceLevelAgreementLoadSpan StaticEffectiveSla
		{
			get
			{
				if(staticEffectiveSla == null)
				{
					staticEffectiveSla = new ServiceLevelAgreementLoadSpan(false, this);

				}

				return staticEffectiveSla;
			}
		}

		
		/// <summary>
		/// A ApprovalCycleLoad Span representing the currentApprovalCycle object.
		/// </summary>
        public ApprovalCycleLoadSpan CurrentApprovalCycle
		{
			get
			{
				// CurrentApprovalCycle is a linked span distinct from the scalar
				// CurrentApprovalWorkflowGuid and IsCurrentApprovalCycleAdHoc flags. Requesting
				// the cycle does not request either of those.
				if(currentApprovalCycle == null)
				{
					currentApprovalCycle = new ApprovalCycleLoadSpan(false, this);

				}

				return currentApprovalCycle;
			}
		}

		
		/// <summary>
		/// A ServiceContractLoad Span representing the serviceContract object.
		/// </summary>
        public ServiceContractLoadSpan ServiceContract
		{
			get
			{
				// ServiceContract is the last linked span. It closes each of the lists in
				// LoadProperties, IsBaseDirty, Merge and LoadAllProperties.
				if(serviceContract == null)
				{
					serviceContract = new ServiceContractLoadSpan(false, this);

				}

				return serviceContract;
			}
		}

		#endregion Properties
		

        #region Internal methods and properties

        /// <summary>
        ///  Returns true if this load span has any load property set to true that is not
        ///  a custom property, false otherwise.
        /// </summary>
        internal virtual bool LoadProperties
        {
            // The property is virtual, so derived classes can override it to add flags of their
            // own.
            get
            {
                // Evaluation stops at the first term whose Load is true. With Number.Load set,
                // only Number is read; with every flag false, all 57 getters run and each creates
                // its object. A linked span contributes only its own Load flag, not the flags
                // nested inside it, and the span's own Load from LoadSpanBase is not consulted.
                return (
                    Number.Load		||
                    CreatedDate.Load		||
                    ModifiedDate.Load		||
                    ClosedDate.Load		||
                    AuthorizationDate.Load		||
                    ScheduleImplementationDate.Load		||
                    ActualImplementationDate.Load		||
                    ReviewDate.Load		||
                    DueDate.Load		||
                    Reason.Load		||
                    Description.Load		||
                    Results.Load		||
                    RouteCount.Load		||
                    LastEscalationDate.Load		||
                    MissedEmergencyEscalationsCount.Load		||
                    SlaPriorityWarningSent.Load		||
                    SlaAutoReassignmentWarningSent.Load		||
                    CurrentApprovalWorkflowGuid.Load		||
                    IsCurrentApprovalCycleAdHoc.Load		||
                    ScheduledConversionWarningSent.Load		||
                    GeneratedDate.Load		||
                    ConversionDate.Load		||
                    IsCourtesyTicket.Load		||
                    CustomNumber.Load		||
                    FromServiceCatalog.Load		||
                    AssociatedCost.Load		||
                    TotalTimeWorked.Load		||
                    CurrentWorkflowGroup.Load		||
                    AutoRouteLevel.Load		||
                    Priority.Load		||
                    ScheduleImplementationExceededStatus.Load		||
                    ReviewExceededStatus.Load		||
                    DueExceededStatus.Load		||
                    Source.Load		||
                    ChangeType.Load		||
                    Assignee.Load		||
                    PreviousAssignee.Load		||
                    Author.Load		||
                    ModifiedBy.Load		||
                    ClosedBy.Load		||
                    Authorizer.Load		||
                    CustomerAuthorizer.Load		||
                    Customer.Load		||
                    Company.Load		||
                    Category.Load		||
                    Group.Load		||
                    Status.Load		||
                    SourceIncident.Load		||
                    SourceProblem.Load		||
                    SourcePurchase.Load		||
                    Impact.Load		||
                    Urgency.Load		||
                    Template.Load		||
                    Workflow.Load		||
                    StaticEffectiveSla.Load		||
                    CurrentApprovalCycle.Load		||
                    ServiceContract.Load		);            
            }
        }

        /// <summary>
        /// Indicates whether any base properties have been changed.
        /// </summary>
        internal bool IsBaseDirty
        {
            get
            {
                // Returns true as soon as any of the 57 entries reports State equal to
                // LoadSpanState.Dirty. It uses the same order, short-circuit and lazy creation as
                // LoadProperties. For a linked span only its own State is compared, so a child
                // counts here only if its own State is Dirty. Any other state value counts as not
                // dirty.
                return (
                    Number.State.Equals(LoadSpanState.Dirty)		 ||
					CreatedDate.State.Equals(LoadSpanState.Dirty)		 ||
					ModifiedDate.State.Equals(LoadSpanState.Dirty)		 ||
					ClosedDate.State.Equals(LoadSpanState.Dirty)		 ||
					AuthorizationDate.State.Equals(LoadSpanState.Dirty)		 ||
					ScheduleImplementationDate.State.Equals(LoadSpanState.Dirty)		 ||
					ActualImplementationDate.State.Equals(LoadSpanState.Dirty)		 ||
					ReviewDate.State.Equals(LoadSpanState.Dirty)		 ||
					DueDate.State.Equals(LoadSpanState.Dirty)		 ||
					Reason.State.Equals(LoadSpanState.Dirty)		 ||
					Description.State.Equals(LoadSpanState.Dirty)		 ||
					Results.State.Equals(LoadSpanState.Dirty)		 ||
					RouteCount.State.Equals(LoadSpanState.Dirty)		 ||
					LastEscalationDate.State.Equals(LoadSpanState.Dirty)		 ||
					MissedEmergencyEscalationsCount.State.Equals(LoadSpanState.Dirty)		 ||
					SlaPriorityWarningSent.State.Equals(LoadSpanState.Dirty)		 ||
					SlaAutoReassignmentWarningSent.State.Equals(LoadSpanState.Dirty)		 ||
					CurrentApprovalWorkflowGuid.State.Equals(LoadSpanState.Dirty)		 ||
					IsCurrentApprovalCycleAdHoc.State.Equals(LoadSpanState.Dirty)		 ||
					ScheduledConversionWarningSent.State.Equals(LoadSpanState.Dirty)		 ||
					GeneratedDate.State.Equals(LoadSpanState.Dirty)		 ||
					ConversionDate.State.Equals(LoadSpanState.Dirty)		 ||
					IsCourtesyTicket.State.Equals(LoadSpanState.Dirty)		 ||
					CustomNumber.State.Equals(LoadSpanState.Dirty)		 ||
					FromServiceCatalog.State.Equals(LoadSpanState.Dirty)		 ||
					AssociatedCost.State.Equals(LoadSpanState.Dirty)		 ||
					TotalTimeWorked.State.Equals(LoadSpanState.Dirty)		 ||
					CurrentWorkflowGroup.State.Equals(LoadSpanState.Dirty)		 ||
					AutoRouteLevel.State.Equals(LoadSpanState.Dirty)		 ||
					Priority.State.Equals(LoadSpanState.Dirty)		 ||
					ScheduleImplementationExceededStatus.State.Equals(LoadSpanState.Dirty)		 ||
					ReviewExceededStatus.State.Equals(LoadSpanState.Dirty)		 ||
					DueExceededStatus.State.Equals(LoadSpanState.Dirty)		 ||
					Source.State.Equals(LoadSpanState.Dirty)		 ||
					ChangeType.State.Equals(LoadSpanState.Dirty)		 ||
					Assignee.State.Equals(LoadSpanState.Dirty)		 ||
					PreviousAssignee.State.Equals(LoadSpanState.Dirty)		 ||
					Author.State.Equals(LoadSpanState.Dirty)		 ||
					ModifiedBy.State.Equals(LoadSpanState.Dirty)		 ||
					ClosedBy.State.Equals(LoadSpanState.Dirty)		 ||
					Authorizer.State.Equals(LoadSpanState.Dirty)		 ||
					CustomerAuthorizer.State.Equals(LoadSpanState.Dirty)		 ||
					Customer.State.Equals(LoadSpanState.Dirty)		 ||
					Company.State.Equals(LoadSpanState.Dirty)		 ||
					Category.State.Equals(LoadSpanState.Dirty)		 ||
					Group.State.Equals(LoadSpanState.Dirty)		 ||
					Status.State.Equals(LoadSpanState.Dirty)		 ||
					SourceIncident.State.Equals(LoadSpanState.Dirty)		 ||
					SourceProblem.State.Equals(LoadSpanState.Dirty)		 ||
					SourcePurchase.State.Equals(LoadSpanState.Dirty)		 ||
					Impact.State.Equals(LoadSpanState.Dirty)		 ||
					Urgency.State.Equals(LoadSpanState.Dirty)		 ||
					Template.State.Equals(LoadSpanState.Dirty)		 ||
					Workflow.State.Equals(LoadSpanState.Dirty)		 ||
					StaticEffectiveSla.State.Equals(LoadSpanState.Dirty)		 ||
					CurrentApprovalCycle.State.Equals(LoadSpanState.Dirty)		 ||
					ServiceContract.State.Equals(LoadSpanState.Dirty)		);
            }
        }
        
        /// <summary>
        /// Merges a load span for this object into this one properly setting loaded and state
        /// flags. This method is only meant to be used internal to this class and related classes.
        /// </summary>
        /// <param name="loadSpan">The loadSpan to merge.</param>
        internal virtual void Merge(ChangeLoadSpan loadSpan) 
		{
            // Scalar Load flags are combined with a logical OR, so merging can add requested
            // fields but never clears one. For example, a local false and an incoming true give
            // true, while a local true and an incoming false stay true. With a null loadSpan, the
            // method throws at the first local flag that is false, or at the latest at the
            // ChangeType check below.
            Number.Load	= Number.Load	 || loadSpan.Number.Load;
            CreatedDate.Load	= CreatedDate.Load	 || loadSpan.CreatedDate.Load;
            ModifiedDate.Load	= ModifiedDate.Load	 || loadSpan.ModifiedDate.Load;
            ClosedDate.Load	= ClosedDate.Load	 || loadSpan.ClosedDate.Load;
            AuthorizationDate.Load	= AuthorizationDate.Load	 || loadSpan.AuthorizationDate.Load;
            ScheduleImplementationDate.Load	= ScheduleImplementationDate.Load	 || loadSpan.ScheduleImplementationDate.Load;
            ActualImplementationDate.Load	= ActualImplementationDate.Load	 || loadSpan.ActualImplementationDate.Load;
            ReviewDate.Load	= ReviewDate.Load	 || loadSpan.ReviewDate.Load;
            DueDate.Load	= DueDate.Load	 || loadSpan.DueDate.Load;
            Reason.Load	= Reason.Load	 || loadSpan.Reason.Load;
            Description.Load	= Description.Load	 || loadSpan.Description.Load;
            Results.Load	= Results.Load	 || loadSpan.Results.Load;
            RouteCount.Load	= RouteCount.Load	 || loadSpan.RouteCount.Load;
            LastEscalationDate.Load	= LastEscalationDate.Load	 || loadSpan.LastEscalationDate.Load;
            MissedEmergencyEscalationsCount.Load	= MissedEmergencyEscalationsCount.Load	 || loadSpan.MissedEmergencyEscalationsCount.Load;
            SlaPriorityWarningSent.Load	= SlaPriorityWarningSent.Load	 || loadSpan.SlaPriorityWarningSent.Load;
            SlaAutoReassignmentWarningSent.Load	= SlaAutoReassignmentWarningSent.Load	 || loadSpan.SlaAutoReassignmentWarningSent.Load;
            CurrentApprovalWorkflowGuid.Load	= CurrentApprovalWorkflowGuid.Load	 || loadSpan.CurrentApprovalWorkflowGuid.Load;
            IsCurrentApprovalCycleAdHoc.Load	= IsCurrentApprovalCycleAdHoc.Load	 || loadSpan.IsCurrentApprovalCycleAdHoc.Load;
            ScheduledConversionWarningSent.Load	= ScheduledConversionWarningSent.Load	 || loadSpan.ScheduledConversionWarningSent.Load;
            GeneratedDate.Load	= GeneratedDate.Load	 || loadSpan.GeneratedDate.Load;
            ConversionDate.Load	= ConversionDate.Load	 || loadSpan.ConversionDate.Load;
            IsCourtesyTicket.Load	= IsCourtesyTicket.Load	 || loadSpan.IsCourtesyTicket.Load;
            CustomNumber.Load	= CustomNumber.Load	 || loadSpan.CustomNumber.Load;
            FromServiceCatalog.Load	= FromServiceCatalog.Load	 || loadSpan.FromServiceCatalog.Load;
            AssociatedCost.Load	= AssociatedCost.Load	 || loadSpan.AssociatedCost.Load;
            TotalTimeWorked.Load	= TotalTimeWorked.Load	 || loadSpan.TotalTimeWorked.Load;
            CurrentWorkflowGroup.Load	= CurrentWorkflowGroup.Load	 || loadSpan.CurrentWorkflowGroup.Load;
            AutoRouteLevel.Load	= AutoRouteLevel.Load	 || loadSpan.AutoRouteLevel.Load;
            Priority.Load	= Priority.Load	 || loadSpan.Priority.Load;
            ScheduleImplementationExceededStatus.Load	= ScheduleImplementationExceededStatus.Load	 || loadSpan.ScheduleImplementationExceededStatus.Load;
            ReviewExceededStatus.Load	= ReviewExceededStatus.Load	 || loadSpan.ReviewExceededStatus.Load;
            DueExceededStatus.Load	= DueExceededStatus.Load	 || loadSpan.DueExceededStatus.Load;
            Source.Load = Source.Load	 || loadSpan.Source.Load;
            
            // A linked span is merged only when the incoming one has its Load flag set. Reading
            // ChangeType first creates an empty local child if none exists, and the child's own
            // Merge then combines the nested flags. When the incoming flag is false, the local
            // child is left as it is, even if it is loaded.
            if (loadSpan.ChangeType.Load)
            {
				ChangeType.Merge(loadSpan.ChangeType);
            }

            if (loadSpan.Assignee.Load)
            {
				Assignee.Merge(loadSpan.Assignee);
            }

            if (loadSpan.PreviousAssignee.Load)
            {
				PreviousAssignee.Merge(loadSpan.PreviousAssignee);
            }

            if (loadSpan.Author.Load)
            {
				Author.Merge(loadSpan.Author);
            }

            if (loadSpan.ModifiedBy.Load)
            {
				ModifiedBy.Merge(loadSpan.ModifiedBy);
            }

            if (loadSpan.ClosedBy.Load)
            {
				ClosedBy.Merge(loadSpan.ClosedBy);
            }

            if (loadSpan.Authorizer.Load)
            {
				Authorizer.Merge(loadSpan.Authorizer);
            }

            if (loadSpan.CustomerAuthorizer.Load)
            {
				CustomerAuthorizer.Merge(loadSpan.CustomerAuthorizer);
            }

            if (loadSpan.Customer.Load)
            {
				Customer.Merge(loadSpan.Customer);
            }

            if (loadSpan.Company.Load)
            {
				Company.Merge(loadSpan.Company);
            }

            if (loadSpan.Category.Load)
            {
				Category.Merge(loadSpan.Category);
            }

            if (loadSpan.Group.Load)
            {
				Group.Merge(loadSpan.Group);
            }

            if (loadSpan.Status.Load)
            {
				// Each child Merge receives the incoming child of the same type. How that child's
				// nested flags combine is decided by its own Merge method.
				Status.Merge(loadSpan.Status);
            }

            if (loadSpan.SourceIncident.Load)
            {
				SourceIncident.Merge(loadSpan.SourceIncident);
            }

            if (loadSpan.SourceProblem.Load)
            {
				SourceProblem.Merge(loadSpan.SourceProblem);
            }

            if (loadSpan.SourcePurchase.Load)
            {
				SourcePurchase.Merge(loadSpan.SourcePurchase);
            }

            if (loadSpan.Impact.Load)
            {
				Impact.Merge(loadSpan.Impact);
            }

            if (loadSpan.Urgency.Load)
            {
				Urgency.Merge(loadSpan.Urgency);
            }

            if (loadSpan.Template.Load)
            {
				Template.Merge(loadSpan.Template);
            }

            if (loadSpan.Workflow.Load)
            {
				Workflow.Merge(loadSpan.Workflow);
            }

            if (loadSpan.StaticEffectiveSla.Load)
            {
				StaticEffectiveSla.Merge(loadSpan.StaticEffectiveSla);
            }

            if (loadSpan.CurrentApprovalCycle.Load)
            {
				CurrentApprovalCycle.Merge(loadSpan.CurrentApprovalCycle);
            }

            if (loadSpan.ServiceContract.Load)
            {
				ServiceContract.Merge(loadSpan.ServiceContract);
            }

			// States are applied only after all Load flags and child merges are done. They are
			// applied to every entry, whether or not that entry was requested in either span.
			// Because these calls come last, they take precedence over any state the child Merge
			// calls above may have left.
			Number.SetState(loadSpan.Number.State);
			CreatedDate.SetState(loadSpan.CreatedDate.State);
			ModifiedDate.SetState(loadSpan.ModifiedDate.State);
			ClosedDate.SetState(loadSpan.ClosedDate.State);
			AuthorizationDate.SetState(loadSpan.AuthorizationDate.State);
			ScheduleImplementationDate.SetState(loadSpan.ScheduleImplementationDate.State);
			ActualImplementationDate.SetState(loadSpan.ActualImplementationDate.State);
			ReviewDate.SetState(loadSpan.ReviewDate.State);
			DueDate.SetState(loadSpan.DueDate.State);
			Reason.SetState(loadSpan.Reason.State);
			Description.SetState(loadSpan.Description.State);
			Results.SetState(loadSpan.Results.State);
			RouteCount.SetState(loadSpan.RouteCount.State);
			LastEscalationDate.SetState(loadSpan.LastEscalationDate.State);
			MissedEmergencyEscalationsCount.SetState(loadSpan.MissedEmergencyEscalationsCount.State);
			SlaPriorityWarningSent.SetState(loadSpan.SlaPriorityWarningSent.State);
			SlaAutoReassignmentWarningSent.SetState(loadSpan.SlaAutoReassignmentWarningSent.State);
			CurrentApprovalWorkflowGuid.SetState(loadSpan.CurrentApprovalWorkflowGuid.State);
			IsCurrentApprovalCycleAdHoc.SetState(loadSpan.IsCurrentApprovalCycleAdHoc.State);
			ScheduledConversionWarningSent.SetState(loadSpan.ScheduledConversionWarningSent.State);
			GeneratedDate.SetState(loadSpan.GeneratedDate.State);
			ConversionDate.SetState(loadSpan.ConversionDate.State);
			IsCourtesyTicket.SetState(loadSpan.IsCourtesyTicket.State);
			CustomNumber.SetState(loadSpan.CustomNumber.State);
			FromServiceCatalog.SetState(loadSpan.FromServiceCatalog.State);
			AssociatedCost.SetState(loadSpan.AssociatedCost.State);
			TotalTimeWorked.SetState(loadSpan.TotalTimeWorked.State);
			CurrentWorkflowGroup.SetState(loadSpan.CurrentWorkflowGroup.State);
			AutoRouteLevel.SetState(loadSpan.AutoRouteLevel.State);
			Priority.SetState(loadSpan.Priority.State);
			ScheduleImplementationExceededStatus.SetState(loadSpan.ScheduleImplementationExceededStatus.State);
			ReviewExceededStatus.SetState(loadSpan.ReviewExceededStatus.State);
			DueExceededStatus.SetState(loadSpan.DueExceededStatus.State);
			Source.SetState(loadSpan.Source.State);
			// Linked spans get their State set here even when the incoming child was not loaded.
			// Reading the getters on both sides can therefore create empty children on this span
			// and on the incoming one.
			ChangeType.SetState(loadSpan.ChangeType.State);
			Assignee.SetState(loadSpan.Assignee.State);
			PreviousAssignee.SetState(loadSpan.PreviousAssignee.State);
			Author.SetState(loadSpan.Author.State);
			ModifiedBy.SetState(loadSpan.ModifiedBy.State);
			ClosedBy.SetState(loadSpan.ClosedBy.State);
			Authorizer.SetState(loadSpan.Authorizer.State);
			CustomerAuthorizer.SetState(loadSpan.CustomerAuthorizer.State);
			Customer.SetState(loadSpan.Customer.State);
			Company.SetState(loadSpan.Company.State);
			Category.SetState(loadSpan.Category.State);
			Group.SetState(loadSpan.Group.State);
			Status.SetState(loadSpan.Status.State);
			SourceIncident.SetState(loadSpan.SourceIncident.State);
			SourceProblem.SetState(loadSpan.SourceProblem.State);
			SourcePurchase.SetState(loadSpan.SourcePurchase.State);
			Impact.SetState(loadSpan.Impact.State);
			Urgency.SetState(loadSpan.Urgency.State);
			Template.SetState(loadSpan.Template.State);
			Workflow.SetState(loadSpan.Workflow.State);
			StaticEffectiveSla.SetState(loadSpan.StaticEffectiveSla.State);
			CurrentApprovalCycle.SetState(loadSpan.CurrentApprovalCycle.State);
			ServiceContract.SetState(loadSpan.ServiceContract.State);
        }

		/// <summary>
		/// Turns on every one of the 34 scalar and 23 linked Load flags. For a linked span, only
		/// the child's own Load is set; this method does not call the child's LoadAllProperties, so
		/// the fields nested inside a child are not set from here.
		/// </summary>
		public override void LoadAllProperties()
		{
			Number.Load = true;
			CreatedDate.Load = true;
			ModifiedDate.Load = true;
			ClosedDate.Load = true;
			AuthorizationDate.Load = true;
			ScheduleImplementationDate.Load = true;
			ActualImplementationDate.Load = true;
			ReviewDate.Load = true;
			DueDate.Load = true;
			Reason.Load = true;
			Description.Load = true;
			Results.Load = true;
			RouteCount.Load = true;
			LastEscalationDate.Load = true;
			MissedEmergencyEscalationsCount.Load = true;
			SlaPriorityWarningSent.Load = true;
			SlaAutoReassignmentWarningSent.Load = true;
			CurrentApprovalWorkflowGuid.Load = true;
			IsCurrentApprovalCycleAdHoc.Load = true;
			ScheduledConversionWarningSent.Load = true;
			GeneratedDate.Load = true;
			ConversionDate.Load = true;
			IsCourtesyTicket.Load = true;
			CustomNumber.Load = true;
			FromServiceCatalog.Load = true;
			AssociatedCost.Load = true;
			TotalTimeWorked.Load = true;
			CurrentWorkflowGroup.Load = true;
			AutoRouteLevel.Load = true;
			Priority.Load = true;
			ScheduleImplementationExceededStatus.Load = true;
			ReviewExceededStatus.Load = true;
			DueExceededStatus.Load = true;
			Source.Load = true;
			// From here on, the flags belong to linked spans. Each getter builds its child if
			// needed before that child's Load is set.
			ChangeType.Load = true;
			Assignee.Load = true;
			PreviousAssignee.Load = true;
			Author.Load = true;
			ModifiedBy.Load = true;
			ClosedBy.Load = true;
			Authorizer.Load = true;
			CustomerAuthorizer.Load = true;
			Customer.Load = true;
			Company.Load = true;
			Category.Load = true;
			Group.Load = true;
			Status.Load = true;
			SourceIncident.Load = true;
			SourceProblem.Load = true;
			SourcePurchase.Load = true;
			Impact.Load = true;
			Urgency.Load = true;
			Template.Load = true;
			Workflow.Load = true;
			StaticEffectiveSla.Load = true;
			CurrentApprovalCycle.Load = true;
			ServiceContract.Load = true;
		}

		#endregion Internal methods and properties
		
		#region Data

        #region Load span properties
		/// <summary>
		/// Backing fields for the lazy scalar properties. All start null and are assigned only by
		/// their getters, so code in this class reads them through the properties.
		/// </summary>
		private LoadSpanProperty number;
		private LoadSpanProperty createdDate;
		private LoadSpanProperty modifiedDate;
		private LoadSpanProperty closedDate;
		private LoadSpanProperty authorizationDate;
		private LoadSpanProperty scheduleImplementationDate;
		private LoadSpanProperty actualImplementationDate;
		private LoadSpanProperty reviewDate;
		private LoadSpanProperty dueDate;
		private LoadSpanProperty reason;
		private LoadSpanProperty description;
		private LoadSpanProperty results;
		private LoadSpanProperty routeCount;
		private LoadSpanProperty lastEscalationDate;
		private LoadSpanProperty missedEmergencyEscalationsCount;
		private LoadSpanProperty slaPriorityWarningSent;
		private LoadSpanProperty slaAutoReassignmentWarningSent;
		private LoadSpanProperty currentApprovalWorkflowGuid;
		private LoadSpanProperty isCurrentApprovalCycleAdHoc;
		private LoadSpanProperty scheduledConversionWarningSent;
		private LoadSpanProperty generatedDate;
		private LoadSpanProperty conversionDate;
		private LoadSpanProperty isCourtesyTicket;
		private LoadSpanProperty customNumber;
		private LoadSpanProperty fromServiceCatalog;
		private LoadSpanProperty associatedCost;
		private LoadSpanProperty totalTimeWorked;
		private LoadSpanProperty currentWorkflowGroup;
		private LoadSpanProperty autoRouteLevel;
		private LoadSpanProperty priority;
		private LoadSpanProperty scheduleImplementationExceededStatus;
		private LoadSpanProperty reviewExceededStatus;
		private LoadSpanProperty dueExceededStatus;
		/// <summary>
		/// This is the last scalar field. A new scalar property needs a field here and a getter. It
		/// also needs an entry in the copy constructor, LoadProperties, IsBaseDirty, both the flag
		/// block and the state block of Merge, and LoadAllProperties.
		/// </summary>
		private LoadSpanProperty source;
        #endregion

        #region Load spans
        /// <summary>
        /// Backing fields for linked spans. Unlike the scalar fields, the copy constructor also
        /// assigns these directly with cloned spans; otherwise their getters fill them with empty
        /// spans.
        /// </summary>
        private CustomChangeTypeLoadSpan changeType;
		/// <summary>
		/// Six of these fields share the SupportRepresentativeLoadSpan type. Nothing in this class
		/// makes two of them refer to the same object.
		/// </summary>
		private SupportRepresentativeLoadSpan assignee;
		private SupportRepresentativeLoadSpan previousAssignee;
		private SupportRepresentativeLoadSpan author;
		private SupportRepresentativeLoadSpan modifiedBy;
		private SupportRepresentativeLoadSpan closedBy;
		private SupportRepresentativeLoadSpan authorizer;
		/// <summary>
		/// customerAuthorizer and customer share the CustomerLoadSpan type but hold separate
		/// objects.
		/// </summary>
		private CustomerLoadSpan customerAuthorizer;
		private CustomerLoadSpan customer;
		private CompanyLoadSpan company;
		private CategoryLoadSpan category;
		private GroupLoadSpan group;
		private ChangeStatusLoadSpan status;
		private IncidentLoadSpan sourceIncident;
		private ProblemLoadSpan sourceProblem;
		private PurchaseLoadSpan sourcePurchase;
		private ImpactLoadSpan impact;
		private UrgencyLoadSpan urgency;
		private ChangeTemplateLoadSpan template;
		private ChangeWorkflowLoadSpan workflow;
		private ServiceLevelAgreementLoadSpan staticEffectiveSla;
		private ApprovalCycleLoadSpan currentApprovalCycle;
		/// <summary>
		/// This is the last linked field. A new linked span needs the same additions as a scalar
		/// one, plus a conditional clone in the copy constructor and a conditional child Merge
		/// call.
		/// </summary>
		private ServiceContractLoadSpan serviceContract;
        #endregion

		#endregion Data
	}
}
