using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web.Services.Protocols;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Facade.Services;
using Fenvolia.cSupport.Workflow.ServiceModel;
using Fenvolia.Exceptions;
using Fenvolia.Globalization;
using Fenvolia.Util;
using Fenvolia.cSupport.Enums;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Service to manage the retrieval, saving and deleting of <see cref="Change"/> entities in 
	/// the repository.
	/// </summary>
	/// <remarks>
	/// This service never exposes the underlying data source. Data
	/// is only available via the domain objects that are returned. No SQL or other
	/// type of data source command text will be accepted through any of the methods
	/// exposed on this class.
	/// </remarks>
	public class ChangeService : ServiceBase
	{
		#region Constructors (1)

		/// <summary>
		/// Initializes a new instance of the <see cref="ChangeService"/> class.
		/// </summary>
		private ChangeService()
		{
		} 

		#endregion Constructors

		#region Methods (24) 

		#region Get (2)

		/// <summary>
		/// Gets an instance of the <see cref="Change"/> class using the supplied identifier, and load span.
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="loadSpan"></param>
		/// <returns></returns>
		public static Change Get(int identifier, ChangeLoadSpan loadSpan)
		{
			#region Parameter Validation
			// This overload validates the identifier as well as the load span.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			#endregion Parameter Validation

			Change change = null;

			using(ChangeProvider provider = new ChangeProvider())
			{
				// Everything below reads change without a null test, so the provider is expected
				// to return an instance.
				change = provider.Get(identifier, loadSpan);
			}


			// Hand off the loading of the schedule to the service.
			if(change.LoadSpan.Schedule.Load)
			{
				// SetLoadingStatus(true) marks the assignment as part of loading. Every collection
				// load below brackets its assignment the same way and resets the status to false
				// afterwards.
				change.SetLoadingStatus(true);
				change.Schedule = ChangeScheduleService.GetScheduleForBaseChange(change.LoadSpan.Schedule, change);
				change.SetLoadingStatus(false);
			}
			
			// Load the ChangeType
			if(change.LoadSpan.ChangeType.State == LoadSpanState.Loaded && !change.ChangeType.IsNew && change.LoadSpan.ChangeType.LoadProperties)
			{
				// A reference is filled only when it was loaded, points at an existing record, and
				// its properties were asked for. Each reference below uses the same three-part
				// test.
				CustomChangeTypeService.Fill(change.ChangeType);
			}

			// Load the Assignee
			if(change.LoadSpan.Assignee.State == LoadSpanState.Loaded && !change.Assignee.IsNew && change.LoadSpan.Assignee.LoadProperties)
			{
				SupportRepresentativeService.Fill(change.Assignee);
			}

			// Load the PreviousAssignee
			if(change.LoadSpan.PreviousAssignee.State == LoadSpanState.Loaded && !change.PreviousAssignee.IsNew && change.LoadSpan.PreviousAssignee.LoadProperties)
			{
				SupportRepresentativeService.Fill(change.PreviousAssignee);
			}

			// Load the Author
			if(change.LoadSpan.Author.State == LoadSpanState.Loaded && !change.Author.IsNew && change.LoadSpan.Author.LoadProperties)
			{
				SupportRepresentativeService.Fill(change.Author);
			}

			// Load the Modifier
			if(change.LoadSpan.ModifiedBy.State == LoadSpanState.Loaded && !change.ModifiedBy.IsNew && change.LoadSpan.ModifiedBy.LoadProperties)
			{
				SupportRepresentativeService.Fill(change.ModifiedBy);
			}

			// Load the Closer
			if(change.LoadSpan.ClosedBy.State == LoadSpanState.Loaded && !change.ClosedBy.IsNew && change.LoadSpan.ClosedBy.LoadProperties)
			{
				SupportRepresentativeService.Fill(change.ClosedBy);
			}

			// Load the Authorizer
			if(change.LoadSpan.Authorizer.State == LoadSpanState.Loaded && !change.Authorizer.IsNew && change.LoadSpan.Authorizer.LoadProperties)
			{
				SupportRepresentativeService.Fill(change.Authorizer);
			}

			// Load the Customer
			if(change.LoadSpan.Customer.State == LoadSpanState.Loaded && !change.Customer.IsNew && change.LoadSpan.Customer.LoadProperties)
			{
				CustomerService.Fill(change.Customer);
			}

			// Load the Company
			if(change.LoadSpan.Company.State == LoadSpanState.Loaded && !change.Company.IsNew && change.LoadSpan.Company.LoadProperties)
			{
				CompanyService.Fill(change.Company);
			}

			// Load the Category
			if(change.LoadSpan.Category.State == LoadSpanState.Loaded && !change.Category.IsNew && change.LoadSpan.Category.LoadProperties)
			{
				// Unlike the other references, Category is replaced by a fresh instance from
				// CategoryService.Get rather than filled in place.
				change.Category = CategoryService.Get(change.Category.Identifier, change.LoadSpan.Category);
			}

			// Load the Group
			if(change.LoadSpan.Group.State == LoadSpanState.Loaded && !change.Group.IsNew && change.LoadSpan.Group.LoadProperties)
			{
				GroupService.Fill(change.Group);
			}

			// Load the Status
			if(change.LoadSpan.Status.State == LoadSpanState.Loaded && !change.Status.IsNew && change.LoadSpan.Status.LoadProperties)
			{
				ChangeStatusService.Fill(change.Status);
			}

			// Load the SourceIncident
			if(change.LoadSpan.SourceIncident.State == LoadSpanState.Loaded && !change.SourceIncident.IsNew && change.LoadSpan.SourceIncident.LoadProperties)
			{
				IncidentService.Fill(change.SourceIncident);
			}

			// Load the SourceProblem
			if(change.LoadSpan.SourceProblem.State == LoadSpanState.Loaded && !change.SourceProblem.IsNew && change.LoadSpan.SourceProblem.LoadProperties)
			{
				ProblemService.Fill(change.SourceProblem);
			}

			// Load the SourcePurchase
			if(change.LoadSpan.SourcePurchase.State == LoadSpanState.Loaded && !change.SourcePurchase.IsNew && change.LoadSpan.SourcePurchase.LoadProperties)
			{
				PurchaseService.Fill(change.SourcePurchase);
			}

			// Load the Impact
			if(change.LoadSpan.Impact.State == LoadSpanState.Loaded && !change.Impact.IsNew && change.LoadSpan.Impact.LoadProperties)
			{
				ImpactService.Fill(change.Impact);
			}

			// Load the Urgency
			if(change.LoadSpan.Urgency.State == LoadSpanState.Loaded && !change.Urgency.IsNew && change.LoadSpan.Urgency.LoadProperties)
			{
				UrgencyService.Fill(change.Urgency);
			}

			// Load the Template
			if(change.LoadSpan.Template.State == LoadSpanState.Loaded && !change.Template.IsNew && change.LoadSpan.Template.LoadProperties)
			{
				ChangeTemplateService.Fill(change.Template);
			}

			// Load the Workflow
			if(change.LoadSpan.Workflow.State == LoadSpanState.Loaded && !change.Workflow.IsNew && change.LoadSpan.Workflow.LoadProperties)
			{
				ChangeWorkflowService.Fill(change.Workflow);
			}
 
			// Load the StaticEffectiveSla
			if(change.LoadSpan.StaticEffectiveSla.State == LoadSpanState.Loaded && !change.StaticEffectiveSla.IsNew && change.LoadSpan.StaticEffectiveSla.LoadProperties)
			{
				ServiceLevelAgreementService.Fill(change.StaticEffectiveSla);
			}

			// Load the CurrentApprovalCycle
			if (change.LoadSpan.CurrentApprovalCycle.State == LoadSpanState.Loaded && !change.CurrentApprovalCycle.IsNew && change.LoadSpan.CurrentApprovalCycle.LoadProperties)
			{
				ApprovalCycleService.Fill(change.CurrentApprovalCycle);
			}

			// Load the attachments
			if(change.LoadSpan.Attachments.Load)
			{
				change.SetLoadingStatus(true);
				change.Attachments = ChangeAttachmentCollectionService.Get(change, change.LoadSpan.Attachments);
				change.SetLoadingStatus(false);
			}

			// Load the assets.
			if (change.LoadSpan.Assets.Load)
			{
				change.SetLoadingStatus(true);
                change.Assets = AssetCollectionService.GetAssetsForWorkItem(change, change.LoadSpan.Assets);
				change.SetLoadingStatus(false);
			}

			// Load the other customers to notify.
			if(change.LoadSpan.OtherCustomersToNotify.Load)
			{
				change.SetLoadingStatus(true);
				change.OtherCustomersToNotify = CustomerCollectionService.GetOthersToNotify(change, change.LoadSpan.OtherCustomersToNotify);
				change.SetLoadingStatus(false);
			}

			// Load the other support reps to notify.
			if(change.LoadSpan.OtherRepsToNotify.Load)
			{
				change.SetLoadingStatus(true);
				change.OtherRepsToNotify = SupportRepresentativeCollectionService.GetOthersToNotify(change, change.LoadSpan.OtherRepsToNotify);
				change.SetLoadingStatus(false);
			}

			// Load the associated incidents
			if(change.LoadSpan.AssociatedIncidents.Load)
			{
				change.SetLoadingStatus(true);
				change.AssociatedIncidents = IncidentCollectionService.GetChangeAssociatedIncidents(change, change.LoadSpan.AssociatedIncidents);
				change.SetLoadingStatus(false);
			}

			// Load the associated problems
			if(change.LoadSpan.AssociatedProblems.Load)
			{
				change.SetLoadingStatus(true);
				change.AssociatedProblems = ProblemCollectionService.GetChangeAssociatedProblems(change, change.LoadSpan.AssociatedProblems);
				change.SetLoadingStatus(false);
			}

			// Load the associated purchases
			if(change.LoadSpan.AssociatedPurchases.Load)
			{
				change.SetLoadingStatus(true);
				change.AssociatedPurchases = PurchaseCollectionService.GetEntityAssociatedPurchases(change, change.LoadSpan.AssociatedPurchases);
				change.SetLoadingStatus(false);
			}

			// Load the workflow groups
			if(change.LoadSpan.ChangeWorkflowGroups.Load)
			{
				// Workflow groups and the four timeline collections are found with a query on the
				// change identifier, instead of by passing the change.
				EntityQuery findParameters = new EntityQuery();
				findParameters.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Change.Identifier", EntityQuery.SearchFilterCondition.Is, change.Identifier));
				change.SetLoadingStatus(true);
				change.ChangeWorkflowGroups = ChangeWorkflowGroupCollectionService.Get(findParameters, change.LoadSpan.ChangeWorkflowGroups);
				change.SetLoadingStatus(false);
			}

			// Load the associated configuration items
			if(change.LoadSpan.AssociatedConfigurationItems.Load)
			{
				change.SetLoadingStatus(true);
				change.AssociatedConfigurationItems = ConfigurationItemCollectionService.GetConfigurationItemsForContainer(change, change.LoadSpan.AssociatedConfigurationItems);
				change.SetLoadingStatus(false);
			}

			// Load the associated changes
			if(change.LoadSpan.AssociatedChanges.Load)
			{
				change.SetLoadingStatus(true);
				change.AssociatedChanges = ChangeCollectionService.GetChangeAssociatedChanges(change, change.LoadSpan.AssociatedChanges);
				change.SetLoadingStatus(false);
			}

			// Load Priority Timeline Events
			if(change.LoadSpan.PriorityTimelineEvents.Load)
			{
				change.SetLoadingStatus(true);
				EntityQuery findParameters = new EntityQuery();
				findParameters.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Change.Identifier", EntityQuery.SearchFilterCondition.Is, change.Identifier));
				change.PriorityTimelineEvents = PriorityTimelineEventCollectionService.Get(findParameters, change.LoadSpan.PriorityTimelineEvents);
				change.SetLoadingStatus(false);
			}

			// Load Category Timeline Events
			if(change.LoadSpan.CategoryTimelineEvents.Load)
			{
				change.SetLoadingStatus(true);
				EntityQuery findParameters = new EntityQuery();
				findParameters.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Change.Identifier", EntityQuery.SearchFilterCondition.Is, change.Identifier));
				change.CategoryTimelineEvents = CategoryTimelineEventCollectionService.Get(findParameters, change.LoadSpan.CategoryTimelineEvents);
				change.SetLoadingStatus(false);
			}

			// Load Status Timeline Events
			if(change.LoadSpan.StatusTimelineEvents.Load)
			{
				change.SetLoadingStatus(true);
				EntityQuery findParameters = new EntityQuery();
				findParameters.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Change.Identifier", EntityQuery.SearchFilterCondition.Is, change.Identifier));
				change.StatusTimelineEvents = StatusTimelineEventCollectionService.Get(findParameters, change.LoadSpan.StatusTimelineEvents);
				change.SetLoadingStatus(false);
			}

			// Load Assignee Timeline Events
			if(change.LoadSpan.AssigneeTimelineEvents.Load)
			{
				change.SetLoadingStatus(true);
				EntityQuery findParameters = new EntityQuery();
				findParameters.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Change.Identifier", EntityQuery.SearchFilterCondition.Is, change.Identifier));
				change.AssigneeTimelineEvents = AssigneeTimelineEventCollectionService.Get(findParameters, change.LoadSpan.AssigneeTimelineEvents);
				change.SetLoadingStatus(false);
			}

			// Load the custom fields.
			if(change.LoadSpan.CustomFields.Load)
			{
				change.SetLoadingStatus(true);
				change.CustomFields = CustomFieldValueCollectionService.Get(change, change.LoadSpan.CustomFields);
				change.SetLoadingStatus(false);
			}

			return change;
		}
		
		/// <summary>
		/// Gets an instance of the <see cref="Change"/> class using the supplied number, and load span.
		/// </summary>
		/// <param name="number"></param>
		/// <param name="loadSpan"></param>
		/// <returns></returns>
		public static Change Get(string number, ChangeLoadSpan loadSpan)
		{
			#region Parameter Validation
			// Only the load span is validated here; the number goes to the provider unchecked.
			ValidateLoadSpan(loadSpan, "loadSpan");
			#endregion Parameter Validation

			Change change = null;

			using(ChangeProvider provider = new ChangeProvider())
			{
				change = provider.GetChangeByNumber(number, loadSpan);
			}

			// A change that comes back new is returned at once, with no schedule, references or
			// collections loaded.
			if(change.IsNew) return change;

			// Hand off the loading of the schedule to the service.
			if(change.LoadSpan.Schedule.Load)
			{
				change.SetLoadingStatus(true);
				change.Schedule = ChangeScheduleService.GetScheduleForBaseChange(change.LoadSpan.Schedule, change);
				change.SetLoadingStatus(false);
			}
			
			// Load the ChangeType
			if(change.LoadSpan.ChangeType.State == LoadSpanState.Loaded && !change.ChangeType.IsNew && change.LoadSpan.ChangeType.LoadProperties)
			{
				CustomChangeTypeService.Fill(change.ChangeType);
			}

			// Load the Assignee
			if(change.LoadSpan.Assignee.State == LoadSpanState.Loaded && !change.Assignee.IsNew && change.LoadSpan.Assignee.LoadProperties)
			{
				SupportRepresentativeService.Fill(change.Assignee);
			}

			// Load the PreviousAssignee
			if(change.LoadSpan.PreviousAssignee.State == LoadSpanState.Loaded && !change.PreviousAssignee.IsNew && change.LoadSpan.PreviousAssignee.LoadProperties)
			{
				SupportRepresentativeService.Fill(change.PreviousAssignee);
			}

			// Load the Author
			if(change.LoadSpan.Author.State == LoadSpanState.Loaded && !change.Author.IsNew && change.LoadSpan.Author.LoadProperties)
			{
				SupportRepresentativeService.Fill(change.Author);
			}

			// Load the Modifier
			if(change.LoadSpan.ModifiedBy.State == LoadSpanState.Loaded && !change.ModifiedBy.IsNew && change.LoadSpan.ModifiedBy.LoadProperties)
			{
				SupportRepresentativeService.Fill(change.ModifiedBy);
			}

			// Load the Closer
			if(change.LoadSpan.ClosedBy.State == LoadSpanState.Loaded && !change.ClosedBy.IsNew && change.LoadSpan.ClosedBy.LoadProperties)
			{
				SupportRepresentativeService.Fill(change.ClosedBy);
			}

			// Load the Authorizer
			if(change.LoadSpan.Authorizer.State == LoadSpanState.Loaded && !change.Authorizer.IsNew && change.LoadSpan.Authorizer.LoadProperties)
			{
				SupportRepresentativeService.Fill(change.Authorizer);
			}

			// Load the Customer
			if(change.LoadSpan.Customer.State == LoadSpanState.Loaded && !change.Customer.IsNew && change.LoadSpan.Customer.LoadProperties)
			{
				CustomerService.Fill(change.Customer);
			}

			// Load the Company
			if(change.LoadSpan.Company.State == LoadSpanState.Loaded && !change.Company.IsNew && change.LoadSpan.Company.LoadProperties)
			{
				CompanyService.Fill(change.Company);
			}

			// Load the Category
			if(change.LoadSpan.Category.State == LoadSpanState.Loaded && !change.Category.IsNew && change.LoadSpan.Category.LoadProperties)
			{
				change.Category = CategoryService.Get(change.Category.Identifier, change.LoadSpan.Category);
			}

			// Load the Group
			if(change.LoadSpan.Group.State == LoadSpanState.Loaded && !change.Group.IsNew && change.LoadSpan.Group.LoadProperties)
			{
				GroupService.Fill(change.Group);
			}

			// Load the Status
			if(change.LoadSpan.Status.State == LoadSpanState.Loaded && !change.Status.IsNew && change.LoadSpan.Status.LoadProperties)
			{
				ChangeStatusService.Fill(change.Status);
			}

			// Load the SourceIncident
			if(change.LoadSpan.SourceIncident.State == LoadSpanState.Loaded && !change.SourceIncident.IsNew && change.LoadSpan.SourceIncident.LoadProperties)
			{
				IncidentService.Fill(change.SourceIncident);
			}

			// Load the SourceProblem
			if(change.LoadSpan.SourceProblem.State == LoadSpanState.Loaded && !change.SourceProblem.IsNew && change.LoadSpan.SourceProblem.LoadProperties)
			{
				ProblemService.Fill(change.SourceProblem);
			}

			// Load the SourcePurchase
			if(change.LoadSpan.SourcePurchase.State == LoadSpanState.Loaded && !change.SourcePurchase.IsNew && change.LoadSpan.SourcePurchase.LoadProperties)
			{
				PurchaseService.Fill(change.SourcePurchase);
			}

			// Load the Impact
			if(change.LoadSpan.Impact.State == LoadSpanState.Loaded && !change.Impact.IsNew && change.LoadSpan.Impact.LoadProperties)
			{
				ImpactService.Fill(change.Impact);
			}

			// Load the Urgency
			if(change.LoadSpan.Urgency.State == LoadSpanState.Loaded && !change.Urgency.IsNew && change.LoadSpan.Urgency.LoadProperties)
			{
				UrgencyService.Fill(change.Urgency);
			}

			// Load the Template
			if(change.LoadSpan.Template.State == LoadSpanState.Loaded && !change.Template.IsNew && change.LoadSpan.Template.LoadProperties)
			{
				ChangeTemplateService.Fill(change.Template);
			}

			// Load the Workflow
			if(change.LoadSpan.Workflow.State == LoadSpanState.Loaded && !change.Workflow.IsNew && change.LoadSpan.Workflow.LoadProperties)
			{
				ChangeWorkflowService.Fill(change.Workflow);
			}
 
			// Load the StaticEffectiveSla
			if(change.LoadSpan.StaticEffectiveSla.State == LoadSpanState.Loaded && !change.StaticEffectiveSla.IsNew && change.LoadSpan.StaticEffectiveSla.LoadProperties)
			{
				ServiceLevelAgreementService.Fill(change.StaticEffectiveSla);
			}

			// Load the CurrentApprovalCycle
			if (change.LoadSpan.CurrentApprovalCycle.State == LoadSpanState.Loaded && !change.CurrentApprovalCycle.IsNew && change.LoadSpan.CurrentApprovalCycle.LoadProperties)
			{
				ApprovalCycleService.Fill(change.CurrentApprovalCycle);
			}

			// Load the attachments
			if(change.LoadSpan.Attachments.Load)
			{
				change.SetLoadingStatus(true);
				change.Attachments = ChangeAttachmentCollectionService.Get(change, change.LoadSpan.Attachments);
				change.SetLoadingStatus(false);
			}

			// Load the assets.
			if (change.LoadSpan.Assets.Load)
			{
				change.SetLoadingStatus(true);
                change.Assets = AssetCollectionService.GetAssetsForWorkItem(change, change.LoadSpan.Assets);
				change.SetLoadingStatus(false);
			}

			// Load the other customers to notify.
			if(change.LoadSpan.OtherCustomersToNotify.Load)
			{
				change.SetLoadingStatus(true);
				change.OtherCustomersToNotify = CustomerCollectionService.GetOthersToNotify(change, change.LoadSpan.OtherCustomersToNotify);
				change.SetLoadingStatus(false);
			}

			// Load the other support reps to notify.
			if(change.LoadSpan.OtherRepsToNotify.Load)
			{
				change.SetLoadingStatus(true);
				change.OtherRepsToNotify = SupportRepresentativeCollectionService.GetOthersToNotify(change, change.LoadSpan.OtherRepsToNotify);
				change.SetLoadingStatus(false);
			}

			// Load the associated incidents
			if(change.LoadSpan.AssociatedIncidents.Load)
			{
				change.SetLoadingStatus(true);
				change.AssociatedIncidents = IncidentCollectionService.GetChangeAssociatedIncidents(change, change.LoadSpan.AssociatedIncidents);
				change.SetLoadingStatus(false);
			}

			// Load the associated problems
			if(change.LoadSpan.AssociatedProblems.Load)
			{
				change.SetLoadingStatus(true);
				change.AssociatedProblems = ProblemCollectionService.GetChangeAssociatedProblems(change, change.LoadSpan.AssociatedProblems);
				change.SetLoadingStatus(false);
			}

			// Load the associated purchases
			if(change.LoadSpan.AssociatedPurchases.Load)
			{
				change.SetLoadingStatus(true);
				change.AssociatedPurchases = PurchaseCollectionService.GetEntityAssociatedPurchases(change, change.LoadSpan.AssociatedPurchases);
				change.SetLoadingStatus(false);
			}

			// Load the workflow groups
			if (change.LoadSpan.ChangeWorkflowGroups.Load)
			{
				EntityQuery findParameters = new EntityQuery();
				findParameters.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Change.Identifier", EntityQuery.SearchFilterCondition.Is, change.Identifier));
				change.SetLoadingStatus(true);
				change.ChangeWorkflowGroups = ChangeWorkflowGroupCollectionService.Get(findParameters, change.LoadSpan.ChangeWorkflowGroups);
				change.SetLoadingStatus(false);
			}

			// Load the associated configuration items
			if(change.LoadSpan.AssociatedConfigurationItems.Load)
			{
				change.SetLoadingStatus(true);
				change.AssociatedConfigurationItems = ConfigurationItemCollectionService.GetConfigurationItemsForContainer(change, change.LoadSpan.AssociatedConfigurationItems);
				change.SetLoadingStatus(false);
			}

			// Load the associated changes
			if(change.LoadSpan.AssociatedChanges.Load)
			{
				change.SetLoadingStatus(true);
				change.AssociatedChanges = ChangeCollectionService.GetChangeAssociatedChanges(change, change.LoadSpan.AssociatedChanges);
				change.SetLoadingStatus(false);
			}

			// Load Priority Timeline Events
			if(change.LoadSpan.PriorityTimelineEvents.Load)
			{
				change.SetLoadingStatus(true);
				EntityQuery findParameters = new EntityQuery();
				findParameters.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Change.Identifier", EntityQuery.SearchFilterCondition.Is, change.Identifier));
				change.PriorityTimelineEvents = PriorityTimelineEventCollectionService.Get(findParameters, change.LoadSpan.PriorityTimelineEvents);
				change.SetLoadingStatus(false);
			}

			// Load Category Timeline Events
			if(change.LoadSpan.CategoryTimelineEvents.Load)
			{
				change.SetLoadingStatus(true);
				EntityQuery findParameters = new EntityQuery();
				findParameters.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Change.Identifier", EntityQuery.SearchFilterCondition.Is, change.Identifier));
				change.CategoryTimelineEvents = CategoryTimelineEventCollectionService.Get(findParameters, change.LoadSpan.CategoryTimelineEvents);
				change.SetLoadingStatus(false);
			}

			// Load Status Timeline Events
			if(change.LoadSpan.StatusTimelineEvents.Load)
			{
				change.SetLoadingStatus(true);
				EntityQuery findParameters = new EntityQuery();
				findParameters.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Change.Identifier", EntityQuery.SearchFilterCondition.Is, change.Identifier));
				change.StatusTimelineEvents = StatusTimelineEventCollectionService.Get(findParameters, change.LoadSpan.StatusTimelineEvents);
				change.SetLoadingStatus(false);
			}

			// Load Assignee Timeline Events
			if(change.LoadSpan.AssigneeTimelineEvents.Load)
			{
				change.SetLoadingStatus(true);
				EntityQuery findParameters = new EntityQuery();
				findParameters.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Change.Identifier", EntityQuery.SearchFilterCondition.Is, change.Identifier));
				change.AssigneeTimelineEvents = AssigneeTimelineEventCollectionService.Get(findParameters, change.LoadSpan.AssigneeTimelineEvents);
				change.SetLoadingStatus(false);
			}

			// Load the custom fields.
			if(change.LoadSpan.CustomFields.Load)
			{
				change.SetLoadingStatus(true);
				change.CustomFields = CustomFieldValueCollectionService.Get(change, change.LoadSpan.CustomFields);
				change.SetLoadingStatus(false);
			}

			return change;
		}
		#endregion Get

		#region Fill (1)

		/// <summary>
		/// Fill the props for the specified <see cref="Change"/>.
		/// </summary>
		/// <param name="change"></param>
		internal static void Fill(Change change)
		{
			#region Parameter Validation
			ValidateEntity(change, "change");
			#endregion Parameter Validation

			// If they are actually loading the properties, continue from here.
			if(change.LoadSpan.LoadProperties)
			{
				// Fill does nothing at all unless the load span asks for properties.
				using(ChangeProvider provider = new ChangeProvider())
				{
					provider.Fill(change);
				}

				// Load the schedule
				if(change.LoadSpan.Schedule.Load && change.LoadSpan.Schedule.State != LoadSpanState.Dirty)
				{
					// A collection whose load span is Dirty holds unsaved edits and is not
					// reloaded. References such as Assignee are not filled here, unlike in Get.
					change.SetLoadingStatus(true);
					change.Schedule = ChangeScheduleService.GetScheduleForBaseChange(change.LoadSpan.Schedule, change);
					change.SetLoadingStatus(false);
				}

				// Load the attachments
				if(change.LoadSpan.Attachments.Load && change.LoadSpan.Attachments.State != LoadSpanState.Dirty)
				{
					change.SetLoadingStatus(true);
					change.Attachments = ChangeAttachmentCollectionService.Get(change, change.LoadSpan.Attachments);
					change.SetLoadingStatus(false);
				}

				// Load the assets.
				if (change.LoadSpan.Assets.Load && change.LoadSpan.Assets.State != LoadSpanState.Dirty)
				{
					change.SetLoadingStatus(true);
                    change.Assets = AssetCollectionService.GetAssetsForWorkItem(change, change.LoadSpan.Assets);
					change.SetLoadingStatus(false);
				}

				// Load the other customers to notify.
				if(change.LoadSpan.OtherCustomersToNotify.Load && change.LoadSpan.OtherCustomersToNotify.State != LoadSpanState.Dirty)
				{
					change.SetLoadingStatus(true);
					change.OtherCustomersToNotify = CustomerCollectionService.GetOthersToNotify(change, change.LoadSpan.OtherCustomersToNotify);
					change.SetLoadingStatus(false);
				}

				// Load the other support reps to notify.
				if(change.LoadSpan.OtherRepsToNotify.Load && change.LoadSpan.OtherRepsToNotify.State != LoadSpanState.Dirty)
				{
					change.SetLoadingStatus(true);
					change.OtherRepsToNotify = SupportRepresentativeCollectionService.GetOthersToNotify(change, change.LoadSpan.OtherRepsToNotify);
					change.SetLoadingStatus(false);
				}

				// Load the associated incidents
				if(change.LoadSpan.AssociatedIncidents.Load && change.LoadSpan.AssociatedIncidents.State != LoadSpanState.Dirty)
				{
					change.SetLoadingStatus(true);
					change.AssociatedIncidents = IncidentCollectionService.GetChangeAssociatedIncidents(change, change.LoadSpan.AssociatedIncidents);
					change.SetLoadingStatus(false);
				}

				// Load the associated purchases
				if(change.LoadSpan.AssociatedPurchases.Load && change.LoadSpan.AssociatedPurchases.State != LoadSpanState.Dirty)
				{
					change.SetLoadingStatus(true);
					change.AssociatedPurchases = PurchaseCollectionService.GetEntityAssociatedPurchases(change, change.LoadSpan.AssociatedPurchases);
					change.SetLoadingStatus(false);
				}

				// Load the workflow groups
				if (change.LoadSpan.ChangeWorkflowGroups.Load && change.LoadSpan.ChangeWorkflowGroups.State != LoadSpanState.Dirty)
				{
					EntityQuery findParameters = new EntityQuery();
					findParameters.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Change.Identifier", EntityQuery.SearchFilterCondition.Is, change.Identifier));
					change.SetLoadingStatus(true);
					change.ChangeWorkflowGroups = ChangeWorkflowGroupCollectionService.Get(findParameters, change.LoadSpan.ChangeWorkflowGroups);
					change.SetLoadingStatus(false);
				}

				// Load the associated configuration items
				if(change.LoadSpan.AssociatedConfigurationItems.Load && change.LoadSpan.AssociatedConfigurationItems.State != LoadSpanState.Dirty)
				{
					change.SetLoadingStatus(true);
					change.AssociatedConfigurationItems = ConfigurationItemCollectionService.GetConfigurationItemsForContainer(change, change.LoadSpan.AssociatedConfigurationItems);
					change.SetLoadingStatus(false);
				}

				// Load the associated changes
				if(change.LoadSpan.AssociatedChanges.Load && change.LoadSpan.AssociatedChanges.State != LoadSpanState.Dirty)
				{
					change.SetLoadingStatus(true);
					change.AssociatedChanges = ChangeCollectionService.GetChangeAssociatedChanges(change, change.LoadSpan.AssociatedChanges);
					change.SetLoadingStatus(false);
				}

				// Load the priority timeline events.
				if(change.LoadSpan.PriorityTimelineEvents.Load && change.LoadSpan.PriorityTimelineEvents.State != LoadSpanState.Dirty)
				{
					change.SetLoadingStatus(true);
					EntityQuery findParameters = new EntityQuery();
					findParameters.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Change.Identifier", EntityQuery.SearchFilterCondition.Is, change.Identifier));
					change.PriorityTimelineEvents = PriorityTimelineEventCollectionService.Get(findParameters, change.LoadSpan.PriorityTimelineEvents);
					change.SetLoadingStatus(false);
				}

				// Load the category timeline events.
				if(change.LoadSpan.CategoryTimelineEvents.Load && change.LoadSpan.CategoryTimelineEvents.State != LoadSpanState.Dirty)
				{
					change.SetLoadingStatus(true);
					EntityQuery findParameters = new EntityQuery();
					findParameters.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Change.Identifier", EntityQuery.SearchFilterCondition.Is, change.Identifier));
					change.CategoryTimelineEvents = CategoryTimelineEventCollectionService.Get(findParameters, change.LoadSpan.CategoryTimelineEvents);
					change.SetLoadingStatus(false);
				}

				// Load the status timeline events.
				if(change.LoadSpan.StatusTimelineEvents.Load && change.LoadSpan.StatusTimelineEvents.State != LoadSpanState.Dirty)
				{
					change.SetLoadingStatus(true);
					EntityQuery findParameters = new EntityQuery();
					findParameters.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Change.Identifier", EntityQuery.SearchFilterCondition.Is, change.Identifier));
					change.StatusTimelineEvents = StatusTimelineEventCollectionService.Get(findParameters, change.LoadSpan.StatusTimelineEvents);
					change.SetLoadingStatus(false);
				}

				// Load the assignee timeline events.
				if(change.LoadSpan.AssigneeTimelineEvents.Load && change.LoadSpan.AssigneeTimelineEvents.State != LoadSpanState.Dirty)
				{
					change.SetLoadingStatus(true);
					EntityQuery findParameters = new EntityQuery();
					findParameters.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Change.Identifier", EntityQuery.SearchFilterCondition.Is, change.Identifier));
					change.AssigneeTimelineEvents = AssigneeTimelineEventCollectionService.Get(findParameters, change.LoadSpan.AssigneeTimelineEvents);
					change.SetLoadingStatus(false);
				}

				// Load the custom fields.
				if(change.LoadSpan.CustomFields.Load && change.LoadSpan.CustomFields.State != LoadSpanState.Dirty)
				{
					change.SetLoadingStatus(true);
					change.CustomFields = CustomFieldValueCollectionService.Get(change, change.LoadSpan.CustomFields);
					change.SetLoadingStatus(false);
				}

				// Associated problems follow the same Dirty rule and are loaded last.
				if(change.LoadSpan.AssociatedProblems.Load && change.LoadSpan.AssociatedProblems.State != LoadSpanState.Dirty)
				{
					change.SetLoadingStatus(true);
					change.AssociatedProblems = ProblemCollectionService.GetChangeAssociatedProblems(change, change.LoadSpan.AssociatedProblems);
					change.SetLoadingStatus(false);
				}
			}
		}
		#endregion Fill

		#region Save (26)
		/// <summary>
		/// Saves the <see cref="Change"/>.
		/// </summary>
		/// <param name="change"></param>
		public static void Save(Change change)
		{
			// The shorter overloads default to no audit prefix and SaveNonScheduled.
			Save(change, String.Empty, SaveEventType.SaveNonScheduled);
		}

		/// <summary>
		/// Saves the <see cref="Change"/>.
		/// </summary>
		/// <param name="change"> The change to save. </param>
		/// <param name="eventType"> The type of save event. </param>
		public static void Save(Change change, SaveEventType eventType)
		{
			Save(change, String.Empty, eventType);
		}

		/// <summary>
		/// Saves the <see cref="Change"/>.
		/// </summary>
		/// <param name="change"></param>
		/// <param name="auditPrefix"></param>
		public static void Save(Change change, string auditPrefix)
		{
			Save(change, auditPrefix, SaveEventType.SaveNonScheduled);
		}

		/// <summary>
		/// Saves the <see cref="Change"/>.
		/// </summary>
		/// <param name="change"></param>
		/// <param name="auditPrefix"></param>
		/// <param name="eventType"></param>
		/// <exception cref="System.ArgumentNullException">
		/// <para><paramref name="change"/> is invalid.</para>
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// <para><paramref name="change"/> Is New and is not valid.</para>
		/// </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// <para><paramref name="change"/> the entity properties are invalid.</para>
		/// </exception>
		/// <exception cref="Fenvolia.Exceptions.DuplicateEntryException">
	    /// <para><paramref name="change"/> is a duplicate entry.</para>
		/// </exception>
		/// <exception cref="Fenvolia.Exceptions.FenvoliaException">
		/// <para>No database associated with call.</para>
		/// <para>-or-</para>
	    /// <para>Unable to insert/update.</para>
		/// </exception>
		public static void Save(Change change, string auditPrefix, SaveEventType eventType)
		{
			#region Parameter Validation
			// If nothing on the load span is dirty, the method returns right after this check,
			// before further validation, the transaction or any audit entry.
			ValidateEntity(change, "change", false);
			
			// Return guard...
			if(!change.LoadSpan.IsDirty) return;

			// Indicates whether or not we are checking for
			// duplicates.
			bool checkForDupes = change.IsNew;

			// Holds the duplicate entity.
			Change dupe = null;

			#region Number

			// A new change must have Number, CreatedDate, ModifiedDate, Reason, Author, Status,
			// Impact and Urgency set (dirty). An existing change is checked only for the fields it
			// changed.
			if(change.IsNew && change.LoadSpan.Number.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "change.Number");
			}

			// A dirty number may not be null (ArgumentNullException) or empty
			// (ArgumentOutOfRangeException).
			if(change.LoadSpan.Number.State == LoadSpanState.Dirty)
			{
				if(change.Number == null)
				{
					throw new ArgumentNullException("change.Number", "The parameter cannot be null.");
				}

				if(change.Number == string.Empty)
				{
					throw new ArgumentOutOfRangeException("change.Number", change.Number, "The value is not valid.");
				}
			}

			// Any change to the number turns on the duplicate check, so existing changes are
			// checked too, not only new ones.
			if(change.LoadSpan.Number.State == LoadSpanState.Dirty)
			{
				checkForDupes = true;
			}
			#endregion Number

			#region CreatedDate

			if(change.IsNew && change.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "change.CreatedDate");
			}

			if(change.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
			{
				// Both DateTime bounds are rejected; any other value passes.
				if(change.CreatedDate == DateTime.MinValue || change.CreatedDate == DateTime.MaxValue)
				{
					throw new ArgumentOutOfRangeException("problem.CreatedDate", change.CreatedDate, "The value is not valid.");
				}
			}

			#endregion CreatedDate

			#region ModifiedDate

			if(change.IsNew && change.LoadSpan.ModifiedDate.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "change.ModifiedDate");
			}

			if(change.LoadSpan.ModifiedDate.State == LoadSpanState.Dirty)
			{
				if(change.ModifiedDate == DateTime.MinValue || change.ModifiedDate == DateTime.MaxValue)
				{
					throw new ArgumentOutOfRangeException("change.ModifiedDate", change.ModifiedDate, "The value is not valid.");
				}
			}

			#endregion ModifiedDate

			#region Reason
			if(change.IsNew && change.LoadSpan.Reason.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "change.Reason");
			}
			#endregion Reason

			#region Priority

			// Only -1 is rejected for a dirty priority. Other values are not range-checked here.
			if(change.LoadSpan.Priority.State == LoadSpanState.Dirty && change.Priority == -1)
			{
				throw new ArgumentOutOfRangeException("change.Priority", change.Priority, "The value is not valid.");
			}

			#endregion Priority

			#region ChangeType
			// A dirty ChangeType equal to 0 is rejected.
			if(change.LoadSpan.ChangeType.State == LoadSpanState.Dirty && change.ChangeType == 0)
			{
				throw new ArgumentOutOfRangeException("change.ChangeType", change.ChangeType, "The value is not valid.");
			}
			#endregion ChangeType

			#region Author
			if(change.IsNew && change.LoadSpan.Author.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "Author");
			}
			#endregion Author

			#region Modifier

			// ModifiedBy must be dirty on every save, new or existing, so callers have to assign
			// it each time even when the value is unchanged.
			if(change.LoadSpan.ModifiedBy.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "ModifiedBy");
			}

			#endregion Modifier

			#region Status
			if(change.IsNew && change.LoadSpan.Status.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "Status");
			}

			// A dirty status must be an existing record, so null and new instances are both
			// rejected.
			if(change.LoadSpan.Status.State == LoadSpanState.Dirty)
			{
				if(change.Status == null)
				{
					throw new ArgumentNullException("change.Status", "The parameter cannot be null.");
				}

				if(change.Status.IsNew)
				{
					throw new ArgumentOutOfRangeException("change.Status", change.Status, "The value is not valid.");
				}
			}

			#endregion Status

			#region Impact

			if(change.IsNew && change.LoadSpan.Impact.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "Impact");
			}
			
			#endregion Impact

			#region Urgency

			if(change.IsNew && change.LoadSpan.Urgency.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "Urgency");
			}
			#endregion Urgency
			
			#region CustomFields

			// A dirty custom field collection may be empty but not null.
			if(change.LoadSpan.CustomFields.State == LoadSpanState.Dirty && change.CustomFields == null)
			{
				throw new ArgumentNullException("change.CustomFields", "The parameter cannot be null.");
			}

			#endregion CustomFields

			#endregion Parameter Validation

			// Validation failures above throw before this try, so they never reach the rollback.
			try
			{
				// Stash a flag for is new.
				bool isNew = change.IsNew;

				#region Pull The Last Version
				
				Change lastVersion = null;

				// The status type is needed on the change for the Closed test that follows, and
				// for the approval and contract checks after the save.
				change.LoadSpan.Status.Type.Load = true;

				if(!isNew)
				{
					// Stash the last version.
					ChangeLoadSpan ls = new ChangeLoadSpan(false);
					// The snapshot loads only what the later comparisons read. That is the static
					// SLA and approval flags for the approval logic, plus status type, category
					// and priority for the timeline flags.
					ls.StaticEffectiveSla.Load = true;
					// The previous assignee is loaded only when the assignee changed, and it is
					// compared only in that case.
					ls.Assignee.Load = change.LoadSpan.Assignee.State == LoadSpanState.Dirty;
					ls.IsPendingApproval.Load = true;
					ls.IsCurrentApprovalCycleAdHoc.Load = true;
					ls.Status.Type.Load = true;
					ls.Category.Load = true;
					ls.Priority.Load = true;

					if (change.LoadSpan.CustomFields.State == LoadSpanState.Dirty)
					{
						// It is change.LoadSpan, not the snapshot's ls, that is widened here. The
						// edited custom fields then carry all properties and the definition's
						// default value.
						change.LoadSpan.CustomFields.LoadAllProperties();
						change.LoadSpan.CustomFields.Definition.DefaultValue.Load = true;
					}

					// The snapshot is read before the transaction starts.
					lastVersion = Get(change.Identifier, ls);
				}
				else if (change.LoadSpan.Assignee.State == LoadSpanState.Dirty && !change.Assignee.IsNew)
				{
					// For a new change with an assignee, the route count is loaded so the
					// route-history test after the insert can read it.
					change.LoadSpan.RouteCount.Load = true;
				}
				#endregion Pull The Last Version

				#region Operate On Sub-Domain Objects

				if(isNew && (!change.Customer.IsNew && !change.Customer.Company.IsNew && change.Company.IsNew))
				{
					// A new change with no company takes its customer's company, when both the
					// customer and that company exist.
					change.Company = new Company(change.Customer.Company.Identifier);
				}

				if(change.LoadSpan.IsCourtesyTicket.State == LoadSpanState.Dirty)
				{
					// A change to the courtesy flag forces the service contract to be written
					// along with it.
					change.LoadSpan.ServiceContract.SetState(LoadSpanState.Dirty);
				}
				#endregion Operate On Sub-Domain Objects

				// Usage would be -1 if the status has changed from something to Closed, for example
				bool serviceContractUsageChange = !change.IsNew && change.Status.Type == ChangeStatusTypes.Closed && lastVersion.Status.Type != ChangeStatusTypes.Closed;

				// Create the AuditHistory...
				#region AuditHistory
				ChangeAuditHistory history = new ChangeAuditHistory(0, new ChangeAuditHistoryLoadSpan(true));
				
				// Store the timestamp here so time is consistent throughout the history and for other
				// collections.
                DateTime timestamp = DateTime.Now;

				// Saves closed by schedule write no audit entry. The history stays blank and is
				// skipped after the update.
				if(eventType != SaveEventType.SaveClosedBySchedule)
				{
					history.CreatedDate = timestamp;
					// The prefix is prepended directly to the audited text.
					history.Entry = string.IsNullOrEmpty(auditPrefix) ? AuditService.Audit(change) : string.Format("{0}{1}", auditPrefix, AuditService.Audit(change));

					SupportRepresentativeLoadSpan repLs = new SupportRepresentativeLoadSpan(false);
					repLs.DisplayName.Load = true;

					try
					{
						// If the current rep cannot be resolved for any reason, the entry is owned
						// by rep 0 instead of failing the save.
						history.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier, repLs);
					}
                    catch (Exception)
					{
						history.Owner = new SupportRepresentative(0, repLs);
					}
				}
				#endregion
							
				// Everything from here to the commit runs after the transaction begins, and the
				// catch below rolls it back on any exception.
				TransactionManager.BeginTransaction();

				#region Save the Entity and Audit History
				using(ChangeProvider provider = new ChangeProvider())
				{
					// If the status or priority were changed then there is some special processing 
					// going on her.
					bool queuePriorityTimelineEvent = change.LoadSpan.Priority.State == LoadSpanState.Dirty && (isNew || change.Priority != lastVersion.Priority);
					// All four timeline flags are computed against the snapshot before the write.
					// For a new change, a dirty field alone queues its event.
					bool queueCategoryTimelineEvent = change.LoadSpan.Category.State == LoadSpanState.Dirty && (isNew || change.Category != lastVersion.Category);
					bool queueStatusTimelineEvent = change.LoadSpan.Status.State == LoadSpanState.Dirty && (isNew || change.Status != lastVersion.Status);
					bool queueAssigneeTimelineEvent = change.LoadSpan.Assignee.State == LoadSpanState.Dirty && (isNew || change.Assignee != lastVersion.Assignee);

					if(checkForDupes)
					{
						// The number must be loaded for the duplicate lookup and for the
						// exception's parameter.
						change.LoadSpan.Number.Load = true;

						ChangeLoadSpan ls = new ChangeLoadSpan(false);

						// An empty load span is used, since only whether a duplicate exists
						// matters.
						dupe = provider.GetDuplicateEntity(change, ls);                        
					}

					// A duplicate throws inside the try, so the catch rolls back and rethrows it
					// to the caller.
					if(dupe != null)
					{
						DuplicateEntryException dEx = new DuplicateEntryException("Duplicate entry found.");
						dEx.Parameters.Add("Number", change.Number.ToString());
						throw dEx;
					}

					if(isNew)
					{
                        // GeneratedDate is set only on insert, equal to CreatedDate.
                        change.GeneratedDate = change.CreatedDate;
						provider.Insert(change);
					}
					else
					{
						// Moving a due, implementation or review date resets that date's exceeded
						// status to None before the update is written.
						if (change.LoadSpan.DueDate.State == LoadSpanState.Dirty)
						{
							change.DueExceededStatus = IncidentClosureNotificationStatus.None;
						}

						if (change.LoadSpan.ScheduleImplementationDate.State == LoadSpanState.Dirty)
						{
							change.ScheduleImplementationExceededStatus = IncidentClosureNotificationStatus.None;
						}

						if (change.LoadSpan.ReviewDate.State == LoadSpanState.Dirty)
						{
							change.ReviewExceededStatus = IncidentClosureNotificationStatus.None;
						}

						provider.Update(change);
					}

					if(eventType != SaveEventType.SaveClosedBySchedule)
					{
						// The number is copied after the insert or update, so the history carries
						// the final value.
						history.ChangeNumber = change.Number;

						// An entry that is empty, or that equals the prefix alone, is not saved.
						// For example, with a prefix and an empty audit text the entry is just the
						// prefix, so no history row is written.
						if (!string.IsNullOrEmpty(history.Entry) && history.Entry != auditPrefix)
						{
							ChangeAuditHistoryService.Save(history);
						}
					}

					// The static SLA is updated after the row is written.
					provider.UpdateStaticEffectiveSla(change);

					// Timeline events use the flags computed before the write.
					WorkItemService.RecordTimelineEvents(change, queuePriorityTimelineEvent, queueCategoryTimelineEvent, queueStatusTimelineEvent, queueAssigneeTimelineEvent);

					if(change.LoadSpan.Assignee.State == LoadSpanState.Dirty &&
                        !change.Assignee.IsNew)
					{
						// A new change records route history only if it already has a route count
						// above 0. An existing change records it only when the assignee differs
						// from the snapshot.
						if((isNew && change.RouteCount > 0) || (!isNew && change.Assignee != lastVersion.Assignee))
						{
							provider.AddChangeRouteHistory(change);
						}
					}
				}
				#endregion Save the Entity and Audit Entry

				#region Post-Save Actions

				// Only ordinary saves compare against the previous SLA. Other event types, except
				// SaveConverted, initiate approvals whenever the SLA requires them, and converted
				// saves never do.
				if (eventType == SaveEventType.SaveNonScheduled)
				{
					// Create the initial approval cycle and kick it off if the contexts require it.
					// If this is a save from a schedule, don't even bother as none of the approval
					// cycle modules allow dates (they simply rely on escalations, as this should, 
					// because a scheduled changes means the incup has already been approved).
					if (SysConfig.Incident.Approvals.Enabled &&
						(isNew || lastVersion.StaticEffectiveSla != change.EffectiveSla))
					{
						// The change-approval flag must be loaded before it is read below.
						change.LoadSpan.EffectiveSla.ChangeApprovalRequired.Load = true;

						// When the SLA changes, a pending cycle that was started automatically is
						// cancelled. An ad hoc cycle is kept, and the new SLA's cycles are
						// appended to it.
						if (!isNew && lastVersion.IsPendingApproval)
						{
							if (!lastVersion.IsCurrentApprovalCycleAdHoc)
							{
								CancelApproval(lastVersion, null, "Effective SLA changed.");
							}
						}

						// Closed changes never start approvals here.
						if (change.EffectiveSla.ChangeApprovalRequired && change.Status.Type != ChangeStatusTypes.Closed)
						{
							if (!isNew && lastVersion.IsPendingApproval && lastVersion.IsCurrentApprovalCycleAdHoc)
							{
								AppendApprovals(change);
							}
							else
							{
								InitiateApprovals(change);
							}
						}
					}
				}
				else if (eventType != SaveEventType.SaveConverted)
				{
					// Create the initial approval cycle and kick it off if the contexts require it.
					if (SysConfig.Incident.Approvals.Enabled)
					{
						// This branch reads ApprovalRequired rather than ChangeApprovalRequired.
						change.LoadSpan.EffectiveSla.ApprovalRequired.Load = true;

						if (change.EffectiveSla.ApprovalRequired)
						{
							InitiateApprovals(change);
						}
					}
				}

				// Contract usage is counted here only for converted saves. Changes built from
				// workflow templates are counted in CreateChangeFromTemplate.
				if(eventType == SaveEventType.SaveConverted)
				{
					// Only if the user has entered a new incident besides the default (None)
					if(SysConfig.Global.UseServiceContracts 
						&& SysConfig.ServiceContract.UseWithChanges 
                        && !change.ServiceContract.IsNew
                        && change.Status.Type != ChangeStatusTypes.Closed)
					{
						// These contract fields must be loaded before the tests and the copy below
						// read them.
						change.LoadSpan.ServiceContract.UsedCount.Load = true;
						change.LoadSpan.ServiceContract.ContractType.Load = true;
						change.LoadSpan.ServiceContract.DurationCountType.Load = true;
						change.LoadSpan.ServiceContract.Name.Load = true;

						// Usage grows only for a contract that has a type and whose duration count
						// type includes the Changes flag.
						if(change.ServiceContract.ContractType != ServiceContractType.Duration &&
							(change.ServiceContract.DurationCountType & DurationCountType.Changes) > 0)
						{
							// The count will need to be increased...
							ServiceContract sc = new ServiceContract(change.ServiceContract.Identifier, change.LoadSpan.ServiceContract);
							// For example, a UsedCount of 4 is saved as 5, with the change author
							// as modifier.
							sc.UsedCount += 1;
							// Reset the modifed by properties...
							sc.ModifiedBy = new SupportRepresentative(change.Author.Identifier);
							sc.ModifiedDate = DateTime.Now;
							ServiceContractService.Save(sc);
						}

						// Now update the service contract history.
						ServiceContractAuditHistory scHistory = new ServiceContractAuditHistory();
						scHistory.CreatedDate = DateTime.Now;
						// This history entry is written even when the usage count was not raised
						// above.
						scHistory.Entry = string.Format("- Service Contract applied to Change {0}.", GetChangeLink(change));
						scHistory.Owner = new SupportRepresentative(change.Author.Identifier);
						scHistory.ServiceContract = new ServiceContract(change.ServiceContract.Identifier);
						ServiceContractAuditHistoryService.Save(scHistory);
					}
				}

				// If the assets are "dirty", save them (or remove them).
				if (change.LoadSpan.Assets.State != LoadSpanState.Clean)
				{
					// Assets are saved for any state other than Clean. The collections below are
					// saved only when Dirty.
					AssetService.SaveAssetsForWorkItem(change);
				}

				if(change.LoadSpan.OtherCustomersToNotify.State == LoadSpanState.Dirty)
				{
					CustomerService.SaveOthersToNotify(change);
				}

				if(change.LoadSpan.OtherRepsToNotify.State == LoadSpanState.Dirty)
				{
					SupportRepresentativeService.SaveOthersToNotify(change);
				}

				if(change.LoadSpan.AssociatedConfigurationItems.State == LoadSpanState.Dirty)
				{
					ConfigurationItemService.SaveItemsForContainer(change);
				}

				if(change.LoadSpan.AssociatedIncidents.State == LoadSpanState.Dirty)
				{
					SaveAssociatedIncidents(change);
				}

				if(change.LoadSpan.AssociatedPurchases.State == LoadSpanState.Dirty)
				{
					SaveAssociatedPurchases(change);
				}

				if(change.LoadSpan.CustomFields.State == LoadSpanState.Dirty)
				{
					// Make sure all of the custom fields are assigned to the proper change.
					foreach(CustomFieldValue cfv in change.CustomFields)
					{
						// Each value is pointed at this change's identifier and number, which for
						// a new change exist only after the insert above.
						cfv.Container = new Change(change.Identifier);
						cfv.Container.Number = change.Number;
					}

					CustomFieldValueService.SaveCustomFieldValues(change);
				}

				if (serviceContractUsageChange)
				{
					// Dependents are re-evaluated only when an existing change has just moved into
					// Closed.
					BuiltServiceCatalogEntryService.EvaluateDependents(change);
				}

				#endregion Post-Save Actions

				// Commit
				TransactionManager.ActiveTransaction.Commit();
			}
			#region Exception Handling
			catch(Exception ex)
			{
				if(TransactionManager.InTransaction)
				{
					// If we have a DuplicateEntryException,
					// rollback without throwing it.
					if (ex is DuplicateEntryException)
					{
						// A duplicate is rolled back without handing the exception to Rollback.
						// Every other failure is passed to it.
						TransactionManager.ActiveTransaction.Rollback();
					}
					else
					{
						// Rollback
						TransactionManager.ActiveTransaction.Rollback(ex);
					}
				}

				#region Rethrow
				// throw; keeps the original stack trace.
				throw;
				#endregion Rethrow
			}
			#endregion Exception Handling

			// This is reached only after a successful commit. On any exception it is skipped, so
			// the load span keeps its dirty states.
			UpdateDirtyLoadSpanStatuses(change.LoadSpan);
		}

		/// <summary>
		/// Saves the AssociatedChanges for the <see cref="Change"/>.
		/// </summary>
		/// <param name="change"></param>
		private static void SaveAssociatedChanges(Change change)
		{
			// Load the current associated changes.
			ChangeCollection currentAssociatedChanges = ChangeCollectionService.GetChangeAssociatedChanges(change, new ChangeLoadSpan(false));

			// This holds the changes we need to remove.
			ChangeCollection removeChanges = new ChangeCollection();
			
			// Find the Changes that will need to be removed by comparing the current associated changes
			// to the changes that are on the changes passed in.
			foreach(Change currentAssociatedChange in currentAssociatedChanges)
			{
				// Associations are diffed with Contains. Ones missing from the change are removed,
				// then ones not yet stored are added, and unchanged ones are left alone.
				if(!change.AssociatedChanges.Contains(currentAssociatedChange)) removeChanges.Add(currentAssociatedChange);
			}

			// Remove the changes that we have designated for removal.
			foreach(Change removeChange in removeChanges)
			{
				RemoveAssociatedChange(change, removeChange);
				currentAssociatedChanges.Remove(removeChange);
			}

			// Loop through the changes on the change, and save all of them that are not
			// already in the snapshot.
			foreach(Change associatedChange in change.AssociatedChanges)
			{
				if(!currentAssociatedChanges.Contains(associatedChange)) SaveAssociatedChange(change, associatedChange);
			}

		}

		/// <summary>
		/// Saves the change by incident identifier in required table.
		/// </summary>
		/// <param name="change"></param>
		/// <param name="incident"></param>
		public static void SaveRelatedIncident(Change change, Incident incident)
		{
			#region Parameter Validation
			ValidateEntity(change, "change");
			ValidateEntity(incident, "incident");
			#endregion Parameter Validation

			using(ChangeProvider provider = new ChangeProvider())
			{
				provider.SaveRelatedIncident(change, incident);
			}
		}

		/// <summary>
		/// Saves the change by problem identifier in required table.
		/// </summary>
		/// <param name="change"></param>
		/// <param name="problem"></param>
		public static void SaveRelatedProblem(Change change, Problem problem)
		{
			#region Parameter Validation
			ValidateEntity(change, "change");
			ValidateEntity(problem, "problem");
			#endregion Parameter Validation

			using(ChangeProvider provider = new ChangeProvider())
			{
				provider.SaveRelatedProblem(change, problem);
			}
		}

		/// <summary>
		/// Saves the associations between the first and second change.
		/// </summary>
		/// <param name="firstChange"></param>
		/// <param name="secondChange"></param>
		public static void SaveAssociatedChange(Change firstChange, Change secondChange)
		{
			#region Parameter Validation
			ValidateEntity(firstChange, "firstChange");
			ValidateEntity(secondChange, "secondChange");
			#endregion Parameter Validation

			using(ChangeProvider provider = new ChangeProvider())
			{
				provider.SaveAssociatedChange(firstChange, secondChange);
			}
		}

		/// <summary>
		/// Removes the change by problem identifier in required table.
		/// </summary>
		/// <param name="change"></param>
		/// <param name="problem"></param>
		public static void RemoveRelatedProblem(Change change, Problem problem)
		{
			#region Parameter Validation
			ValidateEntity(change, "change");
			ValidateEntity(problem, "problem");
			#endregion Parameter Validation

			using(ChangeProvider provider = new ChangeProvider())
			{
				provider.RemoveRelatedProblem(change, problem);
			}
		}

		/// <summary>
		/// Removes the change by incident identifier in required table.
		/// </summary>
		/// <param name="change"></param>
		/// <param name="incident"></param>
		public static void RemoveRelatedIncident(Change change, Incident incident)
		{
			#region Parameter Validation
			ValidateEntity(change, "change");
			ValidateEntity(incident, "incident");
			#endregion Parameter Validation

			using(ChangeProvider provider = new ChangeProvider())
			{
				provider.RemoveRelatedIncident(change, incident);
			}
		}

		/// <summary>
		/// Removes the association between the two <see cref="Change"/> entities.
		/// </summary>
		/// <param name="firstChange"></param>
		/// <param name="secondChange"></param>
		public static void RemoveAssociatedChange(Change firstChange, Change secondChange)
		{
			#region Parameter Validation
			ValidateEntity(firstChange, "firstChange");
			ValidateEntity(secondChange, "secondChange");
			#endregion Parameter Validation

			using(ChangeProvider provider = new ChangeProvider())
			{
				provider.RemoveAssociatedChange(firstChange, secondChange);
			}
		}

		#endregion Save


		/// <summary>
		/// Gets the custom fields for the <see cref="Change"/>.
		/// </summary>
		/// <param name="change"></param>
		/// <returns></returns>
		public static DataSet GetCustomFieldsForChange(Change change)
		{
			return GetCustomFieldsForChange(change, 0);
		}

		/// <summary>
		/// Gets the custom fields for the <see cref="Change"/> using the specified entity update definition id.
		/// </summary>
		/// <param name="change"></param>
		/// <param name="eudId"></param>
		/// <returns></returns>
		public static DataSet GetCustomFieldsForChange(Change change, int eudId)
		{
			// A new change yields null, not an empty DataSet, so callers must check for it.
			if(change.IsNew) return null;

			DataSet customFields = null;

			using(ChangeProvider provider = new ChangeProvider())
			{
				customFields = provider.GetCustomFieldsForChange(change, eudId);
			}

			return customFields;
		}

		/// <summary>
		/// Updates the TotalTimeWorked of the current <see cref="Change"/>.
		/// </summary>
		/// <param name="currentChange"></param>
		public static void UpdateTotalTimeWorked(Change currentChange)
		{
			using (ChangeProvider provider = new ChangeProvider())
			{
				// The assignment is bracketed by SetLoadingStatus so storing the total counts as a
				// load.
				currentChange.SetLoadingStatus(true);
				currentChange.TotalTimeWorked = provider.GetTimeWorkedForChange(currentChange);
				currentChange.SetLoadingStatus(false);
			}
		}

		/// <summary>
		/// Deletes the change.
		/// </summary>
		/// <param name="change"></param>
		public static void Delete(Change change)
		{
			// Without a rep, the contract update and its history are attributed to a blank
			// representative.
			Delete(change, new SupportRepresentative());
		}

		/// <summary>
		/// Deletes the change.
		/// </summary>
		/// <param name="change"></param>
		/// <param name="currentRep"></param>
		public static void Delete(Change change, SupportRepresentative currentRep)
		{
			#region Parameter Validation
			ValidateEntity(change, "change");
			#endregion Parameter Validation

			// Cancel the approval if it is pending.
			if(change.IsPendingApproval) CancelApproval(change, new SupportRepresentative(), "Approval cycle cancelled due to change deletion.");

			// The contract is loaded so the usage tests below can read it.
			change.LoadSpan.ServiceContract.Load = true;

			// Update the service contract history
			if (!change.ServiceContract.IsNew &&
				SysConfig.Global.UseServiceContracts &&
				SysConfig.ServiceContract.UseWithChanges &&
                change.Status.Type != ChangeStatusTypes.Closed &&
				change.ServiceContract.ContractType != ServiceContractType.Duration &&
				(change.ServiceContract.DurationCountType & DurationCountType.Changes) > 0 &&
                change.ServiceContract.UsedCount > 0)
			{
				ServiceContract sc = new ServiceContract(change.ServiceContract.Identifier);
				// Usage is reduced only when above 0, so this step never takes it below 0; a count
				// of 3 becomes 2.
				sc.UsedCount = change.ServiceContract.UsedCount - 1;
				sc.ModifiedDate = DateTime.Now;
				sc.ModifiedBy = new SupportRepresentative(currentRep.Identifier);
				ServiceContractService.Save(sc);

				ServiceContractAuditHistory history = new ServiceContractAuditHistory();
				history.CreatedDate = DateTime.Now;
				history.Owner = new SupportRepresentative(currentRep.Identifier);
				history.ServiceContract = new ServiceContract(sc.Identifier);
				history.Entry = string.Format("- Change {0} deleted.", change.Number);

				ServiceContractAuditHistoryService.Save(history);
			}

			using(ChangeProvider provider = new ChangeProvider())
			{
				// The row is deleted after any pending approval was cancelled and the contract
				// usage returned.
				provider.Delete(change);
			}
		}

		/// <summary>
		/// Gets the change link to be added to an entry.
		/// </summary>
		/// <param name="change"></param>
		/// <returns></returns>
		public static string GetChangeLink(Change change)
		{
			// TechClientURLVirtualPath is joined directly to "Change/", so it must end with a
			// slash. With "/tech/", identifier 42 and number "C1", the link is
			// /tech/Change/default.aspx?ID=42&Number=C1 with text C1.
			return String.Format(@"<a onclick=""window.open('{0}Change/default.aspx?ID={1}&Number={2}'); return false;"" href=""{0}Change/default.aspx?ID={1}&Number={2}"">{2}</a>",
				SysConfig.Global.TechClientURLVirtualPath, change.Identifier.ToString(), change.Number);
		}

		/// <summary>
		/// Permanently clears the change route history.
		/// </summary>
		/// <param name="change"></param>
		/// <exception cref="System.ArgumentNullException">
		/// <para><paramref name="change"/> is invalid.</para>
		/// </exception>
		public static void ClearChangeRouteHistory(Change change)
		{
			#region Parameter Validation
			ValidateEntity(change, "change");
			#endregion Parameter Validation

			using(ChangeProvider provider = new ChangeProvider())
			{
				provider.ClearChangeRouteHistory(change);
			}
		}

		/// <summary>
		/// Updates the CurrentWorkflowIdentifier for the specified change.
		/// </summary>
		/// <param name="change"></param>
		/// <param name="workflow"></param>
		/// <exception cref="System.ArgumentNullException">
		/// <para><paramref name="change"/> is invalid.</para>
		/// </exception>
		public static void UpdateCurrentWorkflowIdentifier(Change change, ChangeWorkflow workflow)
		{
			ValidateEntity(change, "change");
			ValidateEntity(workflow, "workflow", false);

			using(ChangeProvider provider = new ChangeProvider())
			{
				provider.UpdateCurrentWorkflowIdentifier(change, workflow);
			}
		}

		/// <summary>
		/// Generates the changes for the passed in ChangeWorkflow.
		/// </summary>
		/// <param name="workflow"></param>
		/// <param name="currentRep"></param>
		/// <param name="sourceId"></param>
		public static void GenerateChangesForWorkflow(ChangeWorkflow workflow, SupportRepresentative currentRep, int sourceId)
		{
			// fromEud defaults to false.
			GenerateChangesForWorkflow(workflow, currentRep, sourceId, false);
		}

		/// <summary>
		/// Generates the changes for the passed in ChangeWorkflow.
		/// </summary>
		/// <param name="workflow"></param>
		/// <param name="currentRep"></param>
		/// <param name="sourceId"></param>
		/// <param name="fromEud"></param>
		public static void GenerateChangesForWorkflow(ChangeWorkflow workflow, SupportRepresentative currentRep, int sourceId, bool fromEud)
		{
			// Holds the items to create.
			List<WorkflowItem> itemsToUpdate = new List<WorkflowItem>();

			// Get the current hierarchy.
			ChangeWorkflowHierarchy hierarchy = workflow.WorkflowHierarchy;

			// Create the changes...
			FindNodesToCreate(hierarchy.Items, itemsToUpdate, workflow.WorkflowHierarchy);

			// Each change gets a time 10 ms later than the one before, so the generated unique
			// numbers differ. The first item uses now, the second now plus 10 ms, the third now
			// plus 20 ms.
			int changeNumberCounter = 0;
			// Create the changes for each item that we came up with.
			foreach(WorkflowItem item in itemsToUpdate)
			{
				// Each call also sets the item's ChangeId, so the serialized hierarchy saved below
				// records which items now have changes.
				CreateChangeFromTemplate(item, workflow.Identifier, currentRep, DateTime.Now.AddMilliseconds(changeNumberCounter * 10), sourceId, fromEud);

				// Increase the counter.
				changeNumberCounter ++;
			}

			// We could make this more efficient by having the workflow stored in the WorkflowItem itself,
			// but this is a good indication that the object structure is valid.
			workflow.Workflow = hierarchy.Serialize();

			//Update the workflow...
			ChangeWorkflowService.Save(workflow);
		}

		/// <summary>
		/// Creates the change from the template...
		/// </summary>
		/// <param name="item"></param>
		/// <param name="workflowId"></param>
		/// <param name="currentRep"></param>
		/// <param name="timeForUniqueNumber"></param>
		/// <param name="sourceId"></param>
		/// <param name="fromEud"></param>
		private static void CreateChangeFromTemplate(WorkflowItem item, 
			int workflowId, 
			SupportRepresentative currentRep,
			DateTime timeForUniqueNumber,
			int sourceId,
			bool fromEud)
		{
			// The rep's time zone key must load before the cutoff dates are converted.
			currentRep.LoadSpan.TimeZoneKey.Load = true;

			DateTime timestamp = DateTime.Now;

			ChangeTemplateLoadSpan ls = new ChangeTemplateLoadSpan(true);

			ls.DefaultMapping.Impact.Name.Load = true;
			ls.DefaultMapping.Urgency.Name.Load = true;
			ls.DefaultMapping.Priority.Load = true;
			ls.DefaultStatus.Label.Load = true;
			ls.DefaultChangeType.Label.Load = true;
			ls.Assignee.DisplayName.Load = true;
			ls.AssigneeGroup.Name.Load = true;
			ls.AssigneeGroup.Name.Load = true;
            ls.AssigneeGroup.GroupType.Load = true;

			ChangeTemplate template = ChangeTemplateService.Get(item.TemplateId, ls);

			Change change = new Change();

			change.Group = new Group(template.AssigneeGroup.Identifier, ls.AssigneeGroup);
			change.Impact = new Impact(template.DefaultMapping.Impact.Identifier, ls.DefaultMapping.Impact);
			change.Urgency = new Urgency(template.DefaultMapping.Urgency.Identifier, ls.DefaultMapping.Urgency);
			change.Priority = template.DefaultMapping.Priority;
			change.Category = new Category(template.Category.Identifier);
			change.ChangeType = template.DefaultChangeType;
			change.Status = new ChangeStatus(template.DefaultStatus.Identifier, ls.DefaultStatus);
			change.Reason = template.Reason;
			change.Results = template.Results;
			change.Description = template.Description;
			change.Template = new ChangeTemplate(template.Identifier);
			change.Workflow = new ChangeWorkflow(workflowId);

			change.LoadSpan.AssigneeTimelineEvents.Load = true;
			change.LoadSpan.CategoryTimelineEvents.Load = true;
			change.LoadSpan.PriorityTimelineEvents.Load = true;
			change.LoadSpan.StatusTimelineEvents.Load = true;

            // Service Contracts
            bool updateServiceContractUsage = false;
            int scUsedCount = 0;

            // With a source change, the new change takes its customer and, when contracts apply,
            // its service contract.
            if (sourceId > 0)
            {
                ChangeLoadSpan cls = new ChangeLoadSpan(false);
                cls.Customer.DisplayName.Load = true;
				cls.Customer.Company.Name.Load = true;
                cls.ServiceContract.ContractType.Load = true;
                cls.ServiceContract.DurationCountType.Load = true;
                cls.ServiceContract.UsedCount.Load = true;
                cls.ServiceContract.Name.Load = true;
                
                Change sourceChange = ChangeService.Get(sourceId, cls);

                change.Customer = sourceChange.Customer;

                // The status type must load for the Closed test below.
                change.LoadSpan.Status.Type.Load = true;
                
                // Only if the user has entered a new change besides the default (None)
                if (SysConfig.Global.UseServiceContracts &&
					SysConfig.ServiceContract.UseWithChanges &&
                    !sourceChange.ServiceContract.IsNew &&
                    change.Status.Type != ChangeStatusTypes.Closed)
                {
                    updateServiceContractUsage = true;
                    change.ServiceContract = new ServiceContract(sourceChange.ServiceContract.Identifier,
                                                                 sourceChange.LoadSpan.ServiceContract);
                    // The count is captured before Save and written back as this value plus 1
                    // afterwards, so 7 becomes 8.
                    scUsedCount = change.ServiceContract.UsedCount;
                }
            }

			if(fromEud)
			{
				change.Source = IncidentSource.EndUserDesktop;
			}

			#region Cutoff Days
			// Due
			if(template.DefaultDueInterval > 0)
			{
				// Due date is today's date plus the interval, at the current hour and minute, then
				// converted with the rep's time zone. Interval 3 at 14:25 on the 10th gives the
				// 13th at 14:25 before conversion, and seconds are dropped. The two dates below
				// follow the same rule.
				change.DueDate = timestamp.Date.AddDays(template.DefaultDueInterval);
				change.DueDate = change.DueDate.AddHours(DateTime.Now.Hour).AddMinutes(DateTime.Now.Minute);
				change.DueDate = WorldTimeZone.Convert(currentRep.TimeZone, change.DueDate);
			}

			// Schedule Impl. Date
			if(template.DefaultScheduledImplementationInterval > 0)
			{
				change.ScheduleImplementationDate = timestamp.Date.AddDays(template.DefaultScheduledImplementationInterval);
				change.ScheduleImplementationDate = change.ScheduleImplementationDate.AddHours(DateTime.Now.Hour).AddMinutes(DateTime.Now.Minute);
				change.ScheduleImplementationDate = WorldTimeZone.Convert(currentRep.TimeZone, change.ScheduleImplementationDate);
			}

			// Review Date
			if(template.DefaultReviewInterval > 0)
			{
				change.ReviewDate = timestamp.Date.AddDays(template.DefaultReviewInterval);
				change.ReviewDate = change.ReviewDate.AddHours(DateTime.Now.Hour).AddMinutes(DateTime.Now.Minute);
				change.ReviewDate = WorldTimeZone.Convert(currentRep.TimeZone, change.ReviewDate);
			}
			#endregion Cutoff Days

			IncidentRoutingService routing = new IncidentRoutingService();
			// Routing picks the assignee from the template. The defaults below apply only if
			// routing leaves none.
			routing.SetChangeAssigneeFromTemplate(template, change);

			// Set the department/group to the system defaults if the routing process didn't
			// come up with anything
			if(change.Assignee.IsNew)
			{
				if(!SysConfig.Change.DefaultAssignee.IsNew)
				{
					// The configured default assignee brings its default group with it.
					change.Assignee = SysConfig.Change.DefaultAssignee;
					change.Group = SysConfig.Change.DefaultAssignee.DefaultGroup;
				}
				else
				{
					change.Assignee = new SupportRepresentative();
				}
			}

			change.ModifiedDate = timestamp;
			// ModifiedBy is set, even to a blank rep, because Save requires it to be dirty.
			change.ModifiedBy = new SupportRepresentative();
			change.CreatedDate = timestamp;
            change.GeneratedDate = change.CreatedDate;
			change.Author = new SupportRepresentative(currentRep.Identifier);
			
			ChangeCustomNumberConfig customNumberConfig = ChangeCustomNumberConfigService.Get(1, new ChangeCustomNumberConfigLoadSpan(true));
			if (customNumberConfig.Enable && customNumberConfig.AutoGenerate)
			{
				change.CustomNumber = ChangeCustomNumberConfigService.GetChangeCustomNumber();
			}
			
			// The number comes from the time passed in, which the caller spaces apart.
			change.Number = UniqueNumberGenerator.GetUniqueNumber(timeForUniqueNumber);

			// Create and add the audit history.
			ChangeAuditHistory history = new ChangeAuditHistory();
			history.ChangeNumber = change.Number;
			history.CreatedDate = timestamp;
			history.Entry = string.Format("New change created <b>From:</b> template \"{0}\"", item.Name);
			history.Owner = new SupportRepresentative(currentRep.Identifier);

			// This entry is saved before the change itself and before Save opens its transaction.
			ChangeAuditHistoryService.Save(history);

			// This is an ordinary save, so approvals start here when the SLA requires them.
			Save(change);

			// Post Save. For this one I need to update the service contract and history.
			if (updateServiceContractUsage)
			{
				if(change.ServiceContract.ContractType != ServiceContractType.Duration &&
					(change.ServiceContract.DurationCountType & DurationCountType.Changes) > 0)
				{
					ServiceContractService.Save(new ServiceContract(change.ServiceContract.Identifier){
						UsedCount = scUsedCount + 1, 
						ModifiedBy = new SupportRepresentative(change.Author.Identifier),
						ModifiedDate = DateTime.Now
					});
				}

				// Now update the service contract history.
				ServiceContractAuditHistory scHistory = new ServiceContractAuditHistory();
				scHistory.CreatedDate = DateTime.Now;
				scHistory.Entry = string.Format("- Service Contract applied to Change {0}.", GetChangeLink(change));
				scHistory.Owner = new SupportRepresentative(change.Author.Identifier);
				scHistory.ServiceContract = new ServiceContract(change.ServiceContract.Identifier);
				ServiceContractAuditHistoryService.Save(scHistory);
			}

			#region Inherit Custom Fields From the Child
			
			// Custom fields are copied from the source only after Save, once the new identifier
			// exists.
			if (sourceId != 0 && 
				SysConfig.Change.InheritCustomFieldValuesOnHierarchies)
			{
				using (CustomFieldProxyService svc = new CustomFieldProxyService())
				{
					svc.CopyCustomFields(sourceId,
										change.Identifier,
										CustomCollectionType.CHANGES,
										change.Number);
				}
			}
			#endregion Inherit Custom Fields From the Child

            // Notify...
            ChangeNotification notification = new ChangeNotification();
            notification.ChangeEvent = ChangeNotificationEvent.Created;
            notification.Author = new SupportRepresentative(currentRep.Identifier);
            notification.DateCreated = timestamp;
            notification.Assignee = new SupportRepresentative(change.Assignee.Identifier);
            notification.Change = new Change(change.Identifier);
            notification.ChangeNumber = change.Number;
            notification.InitiatingSupportRep = new SupportRepresentative(currentRep.Identifier);
            notification.OldAssignee = new SupportRepresentative();
            ChangeNotificationService.Save(notification);

			// Finally, update the item...
			item.ItemCompleted = false;
			// A non-zero ChangeId marks the item as created, so FindNodesToCreate will not create
			// it again.
			item.ChangeId = change.Identifier;
		}

		/// <summary>
		/// Closes the open child changes of the Change, in the bottom up fashion.
		/// </summary>
		/// <param name="change"></param>
		/// <param name="currentChangeItem"></param>
		/// <param name="supportRepresentative"></param>
		/// <param name="workflow"></param>
		/// <param name="results"></param>
		public static void CloseOpenChildChanges(Change change, WorkflowItem currentChangeItem, SupportRepresentative supportRepresentative, ChangeWorkflow workflow, string results)
		{
			// Cancel the approval of all the children changes, if approval enabled.
			CancelApprovalForChildChanges(change);
			
			// Get the hierarchy.
			ChangeWorkflowHierarchy hierarchy = workflow.WorkflowHierarchy;

			// Holds the list of workflow guid values which need to be removed because there is
			// no longer a corresponding change.
			List<Guid> itemsToRemove = new List<Guid>();

			// Close the child tickets...
			CloseChildChanges(change, currentChangeItem, supportRepresentative, hierarchy, results, DateTime.Now, itemsToRemove);

			// Now, remove the items identified for removal in each parent item...
			foreach(Guid guid in itemsToRemove)
			{
				// Items are removed after the recursive walk, not during it, because removing from
				// a list while it is being enumerated throws.
				ChangeWorkflowService.RemoveWorkflowItemKeepChildren(hierarchy.Items, currentChangeItem, guid);
			}

			// We could make this more efficient by having the workflow stored in the WorkflowItem itself,
			// but this is a good indication that the object structure is valid.
			workflow.Workflow = hierarchy.Serialize();		
		}

		/// <summary>
		/// Recursive method to close all the child changes.
		/// </summary>
		/// <param name="change">The main change closing the child changes.</param>
		/// <param name="currentChangeItem">The WorkflowItem for the main change.</param>
		/// <param name="supportRepresentative">The SupportRepresentative who is closing the change.</param>
		/// <param name="hierarchy">The hierarchy which holds all of the workflow items.</param>
		/// <param name="results">The CLoseResults to copy to the children changes.</param>
		/// <param name="currentTime">The current time to use to close the children changes.</param>
		/// <param name="itemsToRemove">Holds the GUID's of the workflow items to remove because the change no longer exists.</param>
		private static void CloseChildChanges(Change change, WorkflowItem currentChangeItem, 
			SupportRepresentative supportRepresentative, ChangeWorkflowHierarchy hierarchy, string results,
			DateTime currentTime, List<Guid> itemsToRemove)
		{
			// One load span serves every child, loading only results, number, assignees and
			// timelines.
			ChangeLoadSpan ls = new ChangeLoadSpan(false);

			ls.Results.Load = true;
			ls.Number.Load = true;
            ls.Assignee.Load = true;
            ls.PreviousAssignee.Load = true;
			ls.AssigneeTimelineEvents.Load = true;
			ls.CategoryTimelineEvents.Load = true;
			ls.PriorityTimelineEvents.Load = true;
			ls.StatusTimelineEvents.Load = true;

			// Loop over all of the children and close them if they need to be closed.
			foreach (WorkflowItem item in currentChangeItem.ChildItems)
			{
				// If a change could not be found by an end user for a template used in the
				// workflow, we need to ensure that this doesn't produce an error when
				// trying to update it...
				if(item.ChangeId > 0)
				{
					// Completed items are skipped, but their children are still walked. Items
					// without a change are queued for removal.
					if (!item.ItemCompleted)
					{
						// Mark the item as completed.
						hierarchy.FindItem(item.Guid).ItemCompleted = true;

						// Load the change.
						Change child = Get(item.ChangeId, ls);

						// Update...
						child.Results = string.Format("{0}{1}", string.IsNullOrEmpty(child.Results) ? string.Empty : string.Format("{0}<br>", child.Results), results);
						// Children take the parent's status. Their results are appended after a
						// <br>, so "Done" and "Fixed" give "Done<br>Fixed".
						child.Status = new ChangeStatus(change.Status.Identifier, change.LoadSpan.Status);
						child.ModifiedBy = new SupportRepresentative(supportRepresentative.Identifier);
						child.ModifiedDate = currentTime;                        
						child.ClosedBy = new SupportRepresentative(supportRepresentative.Identifier);
						child.ClosedDate = currentTime;

                        // Notify...
                        ChangeNotification notification = new ChangeNotification();
                        notification.ChangeEvent = ChangeNotificationEvent.StatusChangedClosed;
                        notification.Author = new SupportRepresentative(supportRepresentative.Identifier);
                        notification.DateCreated = currentTime;
                        notification.Assignee = new SupportRepresentative(child.Assignee.Identifier);
                        notification.Change = new Change(child.Identifier);
                        notification.ChangeNumber = child.Number;
                        notification.InitiatingSupportRep = new SupportRepresentative(supportRepresentative.Identifier);
                        notification.OldAssignee = new SupportRepresentative(child.PreviousAssignee.Identifier);
                        // The closing notification is saved before the child itself.
                        ChangeNotificationService.Save(notification);

						// Save...
						Save(child);
					}
				}
				else
				{
					// This workflow item needs to be removed because there isn't a matching change.
					itemsToRemove.Add(item.Guid);
				}

				// Now close this guys children...
				CloseChildChanges(change, item, supportRepresentative, hierarchy, results, currentTime, itemsToRemove);
			}
		}

		/// <summary>
		/// Finds the items to create...
		/// </summary>
		/// <param name="items"></param>
		/// <param name="itemsToUpdate"></param>
		/// <param name="hierarchy"></param>
		private static void FindNodesToCreate(List<WorkflowItem> items, List<WorkflowItem> itemsToUpdate, ChangeWorkflowHierarchy hierarchy)
		{
			// Creation is bottom-up. An item without a change is created when it has no children,
			// or when all its template children are closed, and in both cases only if any
			// dependency item is completed. Otherwise the walk moves into its children.
			foreach(WorkflowItem item in items)
			{
				// Create the item if 
				// 1. The ChangeId is 0.
				// 2. The child changes are closed, or the item does not have any child items.
				// 3. The item's dependent upon changes are closed.
				if(item.ChangeId == 0)
				{
					if(item.ChildItems.Count == 0)
					{
						// If the item has no childern, then inspect it's dependency...
						if(item.DependsUponWorkflowItemGuid == Guid.Empty || 
							(hierarchy.FindItem(item.DependsUponWorkflowItemGuid).ItemCompleted))
						{
							itemsToUpdate.Add(item);	
						}
					}
					else if(ChildChangesAreClosed(item.ChildItems))
					{
						// If the item has children, make sure they are closed...
						if(item.DependsUponWorkflowItemGuid == Guid.Empty || 
							(hierarchy.FindItem(item.DependsUponWorkflowItemGuid).ItemCompleted))
						{
							itemsToUpdate.Add(item);	
						}
					}
					else
					{
						// Recursively find the nodes to create...
						FindNodesToCreate(item.ChildItems, itemsToUpdate, hierarchy);
					}
				}
				else
				{
					// Recursively find the nodes to create...
					FindNodesToCreate(item.ChildItems, itemsToUpdate, hierarchy);
				}
			}
		}

		/// <summary>
		/// Identifies if child changes of the parent(s) in the list are closed.
		/// This is a recursive function which will move down through out the entire
		/// hierarchy identifying if there are any changes at all.
		/// </summary>
		/// <param name="items"></param>
		/// <returns></returns>
		public static bool ChildChangesAreClosed(List<WorkflowItem> items)
		{
			// Items without a template never block, and an empty list counts as closed.
			foreach(WorkflowItem item in items)
			{
				// If the item is not completed and was generated from a template, it's not closed.
				if(!item.ItemCompleted && item.TemplateId != 0) return false;

				if(!ChildChangesAreClosed(item.ChildItems)) return false;
			}

			return true;
		}

		/// <summary>
		/// Identifies if child changes of the parent(s) in the list generated from a template are closed.
		/// This is a recursive function which will move down through out the entire
		/// hierarchy identifying if there are any changes at all.
		/// </summary>
		/// <param name="items"></param>
		/// <returns></returns>
		public static bool ChildTemplateChangesAreClosed(List<WorkflowItem> items)
		{
			// Only items that already have a change are checked; items without one never block.
			foreach(WorkflowItem item in items)
			{
				// If the change is completed, then it's closed.
				if(item.ChangeId != 0)
				{
					if(!item.ItemCompleted && item.TemplateId != 0) return false;
				}

				if(!ChildTemplateChangesAreClosed(item.ChildItems)) return false;
			}

			return true;
		}

		/// <summary>
		/// Closes the Associated Incidents with the specified closure statuses from the preferences and sets the owner
		/// to the current rep. 
		/// </summary>
		/// <param name="currentChange"></param>
		/// <param name="incidents"></param>
		/// <param name="isChangeClose"></param>
		/// <param name="resolutionForIncidents"></param>
		/// <param name="resolutionForProblems"></param>
		public static void CloseAssociatedIncidents(Change currentChange, Fenvolia.cSupport.Entities.Collections.IncidentCollection incidents,
			bool isChangeClose, string resolutionForIncidents,  string resolutionForProblems)
		{
			// Timestamp
            DateTime changeDate = DateTime.Now;

			string incidentResolution = String.Empty;

			// The change\problem link of the closing change\problem...
			// Use this for the entries of child incidents
			string changeLink = isChangeClose ?
				ChangeService.GetChangeLink(currentChange) : ProblemService.GetProblemLink(currentChange.AssociatedProblems[0]);

			// When not closing from a change, the link is built from the first associated problem,
			// so at least one must be loaded.
			using (IncidentProxyService service = new IncidentProxyService())
			{
				foreach(Incident incident in incidents)
				{
					// Only open or assigned incidents are touched. Of those, ones pending approval
					// are skipped, and an incident is closed when it has no open children or is
					// not a workflow parent.
					if(incident.Status.Type == IncidentStatusTypes.Open || incident.Status.Type == IncidentStatusTypes.Assigned)
					{
						// We don't want to close the incident if it is pending approval or has any child incidents that are open
						if (!incident.IsPendingApproval && (!service.DoesIncidentHaveOpenChildren(incident.Identifier) || !IncidentRelationshipService.IsWorkflowParent(incident)))
						{
							// Update the Incident...
							incident.Status = new IncidentStatus(isChangeClose ? SysConfig.Change.IncidentClosureStatus.Identifier :
								SysConfig.Problem.IncidentClosureStatus.Identifier);

							// The closure status and the resolution text both come from the change
							// settings when isChangeClose is true, and from the problem settings
							// otherwise.
							incidentResolution = string.Empty;
							if(isChangeClose)
							{
								incidentResolution = resolutionForIncidents;
							}
							else
							{
								incidentResolution = resolutionForProblems;
							}

							// Set the resolution...
							if(string.IsNullOrEmpty(incident.IssueResolution))
							{
								incident.IssueResolution = incidentResolution;
							}
							else
							{
								// A resolution that already has text gets the new text after two
								// line breaks.
								incident.IssueResolution += string.Format("<br /><br />{0}", incidentResolution);
							}

							// Define the entry for this update in the audit history...
							IncidentAuditHistory auditHistory = new IncidentAuditHistory();
							auditHistory.CreatedDate = changeDate;
							auditHistory.IncidentNumber = incident.Number;
							// The change's last modifier owns the history and is recorded as
							// closer.
							auditHistory.Owner = new SupportRepresentative(currentChange.ModifiedBy.Identifier);
							StringBuilder historyEntry = new StringBuilder();
							historyEntry.AppendLine(isChangeClose ? string.Format("- Incident closed from Change {0}.", changeLink) : string.Format("- Incident closed from Problem {0}.", changeLink));
							auditHistory.Entry = historyEntry.ToString();
							IncidentAuditHistoryService.Save(auditHistory);

							// Create the notification...
							IncidentNotification notification = new IncidentNotification();
							notification.Author = new SupportRepresentative(incident.Author.Identifier);
							notification.Category = new Category(incident.Category.Identifier);
							notification.CurrentRep = new SupportRepresentative(incident.Assignee.Identifier);
							notification.Customer = new Customer(incident.Customer.Identifier);
							notification.IncidentDescription = incident.IssueDescription;
							notification.Incident = new Incident(incident.Identifier);
							notification.IncidentNumber = incident.Number;
							notification.IncidentOpenedDate = incident.CreatedDate;
							notification.IncidentPriority = incident.Priority;
							notification.IncidentResolution = incident.IssueResolution;
							notification.PreviousRep = new SupportRepresentative(incident.PreviousAssignee.Identifier);
							notification.InitiatingSupportRep = new SupportRepresentative(currentChange.ModifiedBy.Identifier);
							notification.EventType = IncidentNotifcationEvent.ClosedFromChange;
							using (IncidentNotificationProxyService notificationService = new IncidentNotificationProxyService())
							{
								notificationService.AddNotification(notification);
							}

							// Update the Incident and save it to the data layer...
							incident.ModifiedBy = new SupportRepresentative(currentChange.ModifiedBy.Identifier);
							incident.ModifiedDate = changeDate;
							incident.ClosedDate = changeDate;
							incident.ClosedBy = new SupportRepresentative(currentChange.ModifiedBy.Identifier);
							// The incident is saved after its history and notification.
							IncidentService.Save(incident);
						}
					}
				}
			}
		}

		/// <summary>
		/// Closes the Associated Problems and Incidents with the specified closure statuses from the preferences
		/// with the specified descriptions for the resolutions.
		/// </summary>
		/// <param name="currentChange"></param>
		/// <param name="resolutionForIncidents"></param>
		/// <param name="resolutionForProblems"></param>
		public static void CloseAssociatedProblems(Change currentChange, string resolutionForIncidents, string resolutionForProblems)
		{
			// Timestamp
            DateTime changeDate = DateTime.Now;

			// We need the Change link of the closing change...
			// Use this for the entries of child incidents and the SourceProblem
			string changeLink = ChangeService.GetChangeLink(currentChange);

			// There is only one SourceProblem
			Problem sourceProblem = currentChange.AssociatedProblems[0];

			// Check if the sourceproblem already closed or not
			if (sourceProblem.Status.Type == ProblemStatusTypes.Open)
			{

				// Reached only for an Open source problem, taken as the first associated problem,
				// so at least one must be loaded. Its incidents are closed first, with the problem
				// closure status (isChangeClose false).
				if(SysConfig.Problem.CloseIncidentOnProblemClose)
				{
					// Close the incidents...

					// Problem incidents are closed with the Problem incident closure status
					ChangeService.CloseAssociatedIncidents(currentChange, sourceProblem.AssociatedIncidents,
						false, resolutionForIncidents, resolutionForProblems);
				}

				// Update the problem...
				// Override the closed status of the sourceProblem with the Change problem closure status from the preferences
				sourceProblem.Status = new ProblemStatus(SysConfig.Change.ProblemClosureStatus.Identifier);

				// The same append rule as for incidents applies: existing text, two breaks, then
				// the new resolution.
				if(string.IsNullOrEmpty(sourceProblem.Resolution))
				{
					sourceProblem.Resolution = resolutionForProblems;
				}
				else
				{
					sourceProblem.Resolution += string.Format("<br /><br />{0}", resolutionForProblems);
				}

				ProblemAuditHistory auditHistory = new ProblemAuditHistory();
				auditHistory.CreatedDate = changeDate;
				auditHistory.ProblemNumber = sourceProblem.Number;
				auditHistory.Owner = new SupportRepresentative(currentChange.ModifiedBy.Identifier);
				StringBuilder histEntry = new StringBuilder();
				histEntry.AppendLine(string.Format("- Problem closed from Change {0}.", changeLink));
				auditHistory.Entry = histEntry.ToString();
				ProblemAuditHistoryService.Save(auditHistory);

				// Create the notification...
				ProblemNotification notification = new ProblemNotification();
				notification.Author = new SupportRepresentative(sourceProblem.Author.Identifier);
				notification.Problem = new Problem(sourceProblem.Identifier, sourceProblem.LoadSpan);
				notification.Assignee = new SupportRepresentative(sourceProblem.Assignee.Identifier);
				notification.ProblemNumber = sourceProblem.Number;
				notification.DateCreated = changeDate;
				notification.OldAssignee = new SupportRepresentative(sourceProblem.PreviousAssignee.Identifier);
				notification.InitiatingSupportRep = new SupportRepresentative(currentChange.ModifiedBy.Identifier);
				notification.ProblemEvent = ProblemNotificationEvent.ClosedFromChange;
				ProblemNotificationService.Save(notification);

				// Update the problem in the data layer...
				sourceProblem.ModifiedBy = new SupportRepresentative(currentChange.ModifiedBy.Identifier);
				sourceProblem.ModifiedDate = changeDate;
				sourceProblem.ClosedDate = changeDate;
				sourceProblem.ClosedBy = new SupportRepresentative(currentChange.ModifiedBy.Identifier);
				ProblemService.Save(sourceProblem);
			}            
		}


		/// <summary>
		/// Identifies whether the passed in <see cref="Change"/> is a source (i.e. was the orignal source
		/// change from which the child changes were created).
		/// </summary>
		/// <param name="change"></param>
		/// <returns></returns>
		public static bool IsSourceChange(Change change)
		{
			#region Parameter Validation
			ValidateEntity(change, "change");
			#endregion Parameter Validation

			bool isSource = false;

			using(ChangeProvider provider = new ChangeProvider())
			{
				isSource = provider.IsSourceChange(change);
			}

			return isSource;
		}

		/// <summary>
		/// Copies the data to child changes after the parent change is resolved if allow child
		/// update on parent change is enabled.
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="child"></param>
		public static void CopyChangeData(Change parent, Change child)
		{
			using(ChangeProvider provider = new ChangeProvider())
			{
				provider.CopyChangeData(parent, child);
			}
		}

		#region Approval

		internal static Change GetApprovalWorkflowChange(Guid workflowInstanceIdentifier, ChangeLoadSpan loadSpan)
		{
			// An empty workflow instance guid is rejected before the load span is checked.
			if(workflowInstanceIdentifier == Guid.Empty)
				throw new ArgumentException("The workflow instance identifier cannot be empty.", "workflowInstanceIdentifier");

			#region Parameter Validation
			ValidateLoadSpan(loadSpan, "loadSpan");
			#endregion Parameter Validation

			using(ChangeProvider provider = new ChangeProvider())
			{
				return provider.GetApprovalWorkflowChange(workflowInstanceIdentifier, loadSpan);
			}
		}

		public static void InitiateApprovals(Change change)
		{
			// A blank rep initiates when none is given.
			InitiateApprovals(change, new SupportRepresentative());
		}

        public static void InitiateApprovals(Change change, SupportRepresentative initiatingRep)
        {
            change.LoadSpan.Status.Label.Load = true;
            change.LoadSpan.Customer.ApprovalCycle.Load = true;
            change.LoadSpan.Customer.Company.ApprovalCycle.Load = true;
            change.LoadSpan.Category.ApprovalCycle.Load = true;
			change.LoadSpan.EffectiveSla.ChangeApprovalCycleToRunFirst.Load = true;
			change.LoadSpan.EffectiveSla.ChangeApprovalEntityToCheckFirst.Load = true;
			change.LoadSpan.EffectiveSla.ChangeApprovalEntityToCheckSecond.Load = true;
			change.LoadSpan.EffectiveSla.ChangeApprovalEntityToCheckThird.Load = true;
			change.LoadSpan.EffectiveSla.ChangeApprovalCycleEntityCheckDefault.Load = true;
			change.LoadSpan.EffectiveSla.ChangeApprovalCycleToRunLast.Load = true;
            change.LoadSpan.EffectiveSla.ChangeApprovalRequired.Load = true;

            change.LoadSpan.LastEscalationDate.Load = true;
            change.LoadSpan.CreatedDate.Load = true;
            change.LoadSpan.EffectiveSla.ClosureExceededThreshold.Load = true;
            change.LoadSpan.EffectiveSla.Name.Load = true;
            change.LoadSpan.EffectiveSla.BlockedDates.Load = true;
            change.LoadSpan.EffectiveSla.EscalationType.Load = true;
            change.LoadSpan.EffectiveSla.DaysOpen.Load = true;

            // Nothing starts unless the SLA requires change approval and the change is not Closed.
            if(change.EffectiveSla.ChangeApprovalRequired && change.Status.Type != ChangeStatusTypes.Closed)
            {
                // Cycles found this way are never ad hoc and never use custom approvers.
                InitiateApprovals(change, initiatingRep, GetApprovalCycles(change), false, false);
            }
        }

		/// <summary>
		/// Initiates the approvals cycle for the specified change with the specified rep.
		/// </summary>
		/// <param name="change"></param>
		/// <param name="initiatingRep"></param>
		/// <param name="approvalCyclesToRun"></param>
		/// <param name="isAdHoc"></param>
		/// <param name="useCustomApprovers"></param>
        public static void InitiateApprovals(Change change, SupportRepresentative initiatingRep, ApprovalCycleCollection approvalCyclesToRun, bool isAdHoc, bool useCustomApprovers) 
        {
            // An empty cycle list makes this a no-op, with no history, no status change and no
            // workflow instance.
            if(approvalCyclesToRun.Count > 0)
            {
                change.LoadSpan.Number.Load = true;
                change.LoadSpan.Status.Label.Load = true;
                change.LoadSpan.LastEscalationDate.Load = true;
                change.LoadSpan.CreatedDate.Load = true;
				change.LoadSpan.CurrentWorkflowGroup.Load = true;
                change.LoadSpan.EffectiveSla.ClosureExceededThreshold.Load = true;
                change.LoadSpan.EffectiveSla.Name.Load = true;
                change.LoadSpan.EffectiveSla.BlockedDates.Load = true;
                change.LoadSpan.EffectiveSla.EscalationType.Load = true;
                change.LoadSpan.EffectiveSla.DaysOpen.Load = true;

                // Create the workflow group...
                Guid workflowGroupGuid = Guid.NewGuid();

                // Create the approval cycles for the workflow group...
                List<Fenvolia.cSupport.Workflow.Entities.ApprovalCycle> approvalCyclesForWorkflowInitiation = 
                    new List<Fenvolia.cSupport.Workflow.Entities.ApprovalCycle>();

                // Loop over the approval cycles and create all the respective workflow approval cycle stuff...
                WorkflowApprovalCycle cycle = new WorkflowApprovalCycle();
                Fenvolia.cSupport.Workflow.Entities.ApprovalCycle approvalCycleForWorkflow = null;
                WorkflowApprovalCycle createdCycle;
                WorkflowCycleApprover newCycle;
                foreach(ApprovalCycle approvalCycle in approvalCyclesToRun)
                {
                    // Create the generic approval cycle for workflow initiation...
                    approvalCycleForWorkflow = new Fenvolia.cSupport.Workflow.Entities.ApprovalCycle(approvalCycle.Identifier);
                    approvalCycleForWorkflow.Context = Fenvolia.cSupport.Workflow.Entities.ApprovalContext.Change;
                    approvalCycleForWorkflow.ContextId = change.Identifier;
                    approvalCyclesForWorkflowInitiation.Add(approvalCycleForWorkflow);

                    // Create the workflow approval cycle...
                    createdCycle = new WorkflowApprovalCycle();
                    createdCycle.WorkflowGroupGuid = workflowGroupGuid;
                    // The local cycle starts as a blank, new instance, so only the first cycle
                    // created in this loop is saved as Pending. Every later cycle is saved as
                    // NotStarted.
                    createdCycle.Status = cycle.IsNew ? ApprovalStatus.Pending : ApprovalStatus.NotStarted;
                    createdCycle.ApprovalCycle = new ApprovalCycle(approvalCycle.Identifier);
                    WorkflowApprovalCycleService.Save(createdCycle);

                    // Set a local reference for notifications below...
                    if(cycle.IsNew)
                        cycle = createdCycle;

                    // Create the approvers for all the app. cycles...
                    approvalCycle.LoadSpan.Approvers.Load = true;
                    foreach(Approver approver in approvalCycle.Approvers)
                    {
                        newCycle = new WorkflowCycleApprover();
                        newCycle.WorkflowApprovalCycle = new WorkflowApprovalCycle(createdCycle.Identifier);
                        // After the first pass, cycle refers to the first created cycle, so only
                        // that cycle's approvers start Pending. With cycles A, B and C, A and A's
                        // approvers are Pending, and B, C and their approvers are NotStarted.
                        newCycle.Status = cycle == createdCycle ? ApprovalStatus.Pending : ApprovalStatus.NotStarted;

                        // An approver that is neither a customer nor a representative is saved
                        // with neither field set.
                        if(approver.Entity is Customer)
                        {
                            newCycle.Customer = new Customer(approver.Entity.Identifier);
                        }
                        else if(approver.Entity is SupportRepresentative)
                        {
                            newCycle.Rep = new SupportRepresentative(approver.Entity.Identifier);
                        }

                        WorkflowCycleApproverService.Save(newCycle);
                    }
                }

                // Loop over the approvers and save the first one as the current rep.
                ApprovalCycle firstCycle = approvalCyclesToRun[0];
                firstCycle.LoadSpan.Name.Load = true;
                firstCycle.LoadSpan.NotificationOrderType.Load = true;
                firstCycle.LoadSpan.Approvers.Load = true;
                firstCycle.LoadSpan.InitialChangeStatus.Label.Load = true;
                DateTime changeDate = DateTime.Now;
                // On initiation the change moves to the first cycle's initial status. changeStatus
                // decides whether that move is audited and recorded as a timeline event.
                bool changeStatus = change.Status != firstCycle.InitialChangeStatus;
					
				ChangeAuditHistory changeAudit = new ChangeAuditHistory();

                #region Perform Status Change for the First Cycle
                if(changeStatus)
                {
                    #region Pull Previous Version
                    Change preChange = Get(change.Identifier, 
                        new ChangeLoadSpan(change.LoadSpan));
					#endregion Pull Previous Version
					
                    #region Create Audit for Circumvented Status Change
                    // This audit entry is built only when the status actually changes, and is
                    // saved inside the transaction below.
                    changeAudit.CreatedDate = changeDate;
                    changeAudit.ChangeNumber = change.Number;
                    changeAudit.Owner = new SupportRepresentative(initiatingRep.Identifier);
                    changeAudit.Entry = string.Format("- Changed Status <b>From:</b> {0} <b>To:</b> {1}.", 
                        change.Status.Label, firstCycle.InitialChangeStatus.Label);
                    #endregion Create Audit for Circumvented Status Change
                }
                #endregion Perform Status Change for the First Cycle
                #region Create Audit for Initiation and System Status Change
                ChangeApprovalHistory history = new ChangeApprovalHistory();
                history.CreatedDate = changeDate;
                history.ChangeNumber = change.Number;
                history.Owner = new SupportRepresentative(initiatingRep.Identifier);
                StringBuilder entry = new StringBuilder();
                entry.AppendFormat("- {0} approval cycle initiated{1}.{2}", firstCycle.Name, 
                    useCustomApprovers ? " using custom approvers" : string.Empty, Environment.NewLine);
                if(changeStatus)
                {
                    entry.AppendFormat("- Status changed <b>To:</b> {0} due to initiation.{1}", firstCycle.InitialChangeStatus.Label, Environment.NewLine);
                }
                history.Entry = entry.ToString();
                #endregion Create Audit for Initiation and System Status Change
                #region Execute the Workflow Initiation
				
                // Data storage operations follow the init change approval method
                try
                {
                    // The approval history must be saved before the workflow cycle history, which
                    // refers to history.Identifier. The workflow service is called only after the
                    // group, current cycles and approvers are written. The change row is updated
                    // last, with the instance id the service returns.
                    TransactionManager.BeginTransaction();

                    // Create the audit entries if the status was circumvented...
                    if(changeStatus)
                    {
						ChangeAuditHistoryService.Save(changeAudit);
                    }

                    // Create the history...
                    ChangeApprovalHistoryService.Save(history);
                    // Create a workflow approval history event...
                    WorkflowApprovalCycleHistoryService.Save(new WorkflowApprovalCycleHistory() {
                        IsAfter = false,
                        ChangeApprovalHistoryEntry = new ChangeApprovalHistory(history.Identifier),
                        WorkflowApprovalCycle = new WorkflowApprovalCycle(cycle.Identifier),
                        Synopsis = "Initialized" });

                    // Create the workflow group...
                    ChangeWorkflowGroupService.Save(new ChangeWorkflowGroup()
                    {
                        Change = new Change(change.Identifier),
                        WorkflowGroupGuid = cycle.WorkflowGroupGuid
                    });

                    // Set the Change Approval Cyles
                    ApprovalCycleService.SetCurrentChangeApprovalCycles(change, approvalCyclesToRun);

                    // Set the Change Approvers...
                    if(firstCycle.NotificationOrderType == ApprovalCycleNotificationOrderType.Serial)
                    {
                        firstCycle.Approvers.Sort("Sequence");
                        // Sequential notification makes only the lowest-Sequence approver current,
                        // so the first cycle needs at least one approver.
                        ApproverService.SetCurrentApprover(change, firstCycle.Approvers[0].Entity);
                    }
                    else
                    {
                        // Any other notification order makes all approvers of the first cycle
                        // current at once.
                        List<IApprover> approvers = new List<IApprover>();
                        foreach(Fenvolia.cSupport.Entities.Approver approver in firstCycle.Approvers)
                        {
                            approvers.Add(approver.Entity);
                        }

                        ApproverService.SetCurrentApprovers(change, approvers);
                    }

                    change.ModifiedDate = changeDate;
                    change.ModifiedBy = new SupportRepresentative(initiatingRep.Identifier);
                    change.CurrentApprovalCycle = firstCycle;
                    change.IsCurrentApprovalCycleAdHoc = isAdHoc;
                    change.Status = firstCycle.InitialChangeStatus;
					
                    // Create the workflow instance...
                    WorkflowServiceClient client = new WorkflowServiceClient();
                    Guid instanceIdentifier;

                    try
                    {
                        // A failure from the workflow service is wrapped with the change
                        // identifier and number, which sends control to the rollback below.
                        instanceIdentifier = client.Initiate(Fenvolia.cSupport.Workflow.Entities.ApprovalContext.Change, change.Identifier, approvalCyclesForWorkflowInitiation);
                    }
                    catch (Exception initiationEx)
                    {
                        NameValueCollection info = new NameValueCollection();
                        info.Add("Change Identifier", change.Identifier.ToString());
                        info.Add("Change Number", change.Number);

                        throw new FenvoliaException("Failed to initiate approval for change.", info, initiationEx);
                    }

					// Assign the instanceIdentifier to the change
					change.CurrentApprovalWorkflowGuid = instanceIdentifier;

					// Update the change...
					using(ChangeProvider provider = new ChangeProvider())
					{
						// This single update writes the modifier, the first cycle, the ad hoc
						// flag, the initial status and the workflow instance id set above.
						provider.Update(change);
                    }

					// A status timeline event is recorded only when initiation moved the status.
					if (changeStatus)
					{
						// Load the current status timeline event.
						change.LoadSpan.StatusTimelineEvents.Load = true;
						WorkItemService.RecordTimelineEvents(change, false, false, true, false);
					}

                    // Commit...
                    Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Commit();
                }

                #region Exception Handling
                catch(Exception ex)
                {
                    if(Fenvolia.Data.Access.TransactionManager.InTransaction)
                    {
                        // Rollback
                        Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Rollback(ex);
                    }

                    #region re-throw
                    throw;
                    #endregion
                }
                #endregion Exception Handling
                #endregion Execute the Workflow Initiation
            }
        }

        private static void AppendApprovals(Change change)
        {
            // Cycles are recomputed from the current SLA and appended to the running instance
            // rather than starting a new one.
            ApprovalCycleCollection approvalCyclesToRun = GetApprovalCycles(change);
            List<Fenvolia.cSupport.Workflow.Entities.ApprovalCycle> approvalCyclesForWorkflowInitiation = new List<Fenvolia.cSupport.Workflow.Entities.ApprovalCycle>();
            Fenvolia.cSupport.Workflow.Entities.ApprovalCycle approvalCycle = null;

            foreach (Fenvolia.cSupport.Entities.ApprovalCycle approvalCycleToRun in approvalCyclesToRun)
            {
                approvalCycle = new Fenvolia.cSupport.Workflow.Entities.ApprovalCycle(approvalCycleToRun.Identifier);
                approvalCycle.WorkflowId = change.CurrentApprovalWorkflowGuid;
                approvalCycle.Context = Fenvolia.cSupport.Workflow.Entities.ApprovalContext.Change;
                approvalCycle.ContextId = change.Identifier;
                approvalCyclesForWorkflowInitiation.Add(approvalCycle);

                // Workflow info is recorded for each cycle before the service call.
                WorkItemService.RecordWorkflowInfo(change, approvalCycleToRun);
            }

            WorkflowServiceClient client = new WorkflowServiceClient();

            try
            {
                // A failure here is wrapped with the change identifier and number.
                client.AppendApprovalCycles(change.CurrentApprovalWorkflowGuid, approvalCyclesForWorkflowInitiation);
            }
            catch (Exception ex)
            {
                NameValueCollection info = new NameValueCollection();
                info.Add("Change Identifier", change.Identifier.ToString());
                info.Add("Change Number", change.Number);

                throw new FenvoliaException("Failed to append approval cycles.", info, ex);
            }

            // Set the approval cycle to run
            ApprovalCycleService.SetCurrentChangeApprovalCycles(change, approvalCyclesToRun, false);	
        }

        private static ApprovalCycleCollection GetApprovalCycles(Change change)
        {
            change.LoadSpan.Customer.ApprovalCycle.Load = true;
            change.LoadSpan.Customer.Company.ApprovalCycle.Load = true;
            change.LoadSpan.Category.ApprovalCycle.Load = true;
            change.LoadSpan.EffectiveSla.ChangeApprovalCycleToRunFirst.Load = true;
            change.LoadSpan.EffectiveSla.ChangeApprovalEntityToCheckFirst.Load = true;
            change.LoadSpan.EffectiveSla.ChangeApprovalEntityToCheckSecond.Load = true;
            change.LoadSpan.EffectiveSla.ChangeApprovalEntityToCheckThird.Load = true;
            change.LoadSpan.EffectiveSla.ChangeApprovalCycleEntityCheckDefault.Load = true;
            change.LoadSpan.EffectiveSla.ChangeApprovalCycleToRunLast.Load = true;
            change.LoadSpan.EffectiveSla.ChangeApprovalRequired.Load = true;

            // Cycles are gathered in a fixed order: the SLA's run-first cycle, then up to three
            // entity checks, then the SLA default when no entity check produced a cycle, then the
            // run-last cycle. For example, take run-first F, first check Customer with no cycle,
            // second check Category with cycle X, default D and run-last L. The result is F, X, L;
            // had the category no cycle either, it would be F, D, L.
            ApprovalCycle approvalCycleToAdd = null;
            ApprovalCycleCollection approvalCyclesToRun = new ApprovalCycleCollection();
            if(!change.EffectiveSla.ChangeApprovalCycleToRunFirst.IsNew)
            {
                approvalCyclesToRun.Add(change.EffectiveSla.ChangeApprovalCycleToRunFirst);
            }

            // The second and third checks are reached only through the first. A None first check
            // skips all of them and the default as well.
            if(change.EffectiveSla.ChangeApprovalEntityToCheckFirst != EntityTypes.None)
            {
                // The default is needed only if one is configured and no check below finds a
                // cycle.
                bool defaultNeeded = !change.EffectiveSla.ChangeApprovalCycleEntityCheckDefault.IsNew;

                approvalCycleToAdd = GetApprovalCycleForEntity(change, change.EffectiveSla.ChangeApprovalEntityToCheckFirst);

                if(!approvalCycleToAdd.IsNew)
                {
                    approvalCyclesToRun.Add(approvalCycleToAdd);
                    defaultNeeded = false;
                }

                if(change.EffectiveSla.ChangeApprovalEntityToCheckSecond != EntityTypes.None)
                {
                    approvalCycleToAdd = GetApprovalCycleForEntity(change, change.EffectiveSla.ChangeApprovalEntityToCheckSecond);

                    if(!approvalCycleToAdd.IsNew)
                    {
                        approvalCyclesToRun.Add(approvalCycleToAdd);
                        defaultNeeded = false;
                    }
                        
                    if(change.EffectiveSla.ChangeApprovalEntityToCheckThird != EntityTypes.None)
                    {
                        approvalCycleToAdd = GetApprovalCycleForEntity(change, change.EffectiveSla.ChangeApprovalEntityToCheckThird);

                        if(!approvalCycleToAdd.IsNew)
                        {
                            approvalCyclesToRun.Add(approvalCycleToAdd);
                            defaultNeeded = false;
                        }                            
                    }
                }

                if(defaultNeeded)
                {
                    approvalCyclesToRun.Add(change.EffectiveSla.ChangeApprovalCycleEntityCheckDefault);
                }
            }

            if(!change.EffectiveSla.ChangeApprovalCycleToRunLast.IsNew)
            {
                approvalCyclesToRun.Add(change.EffectiveSla.ChangeApprovalCycleToRunLast);
            }

            return approvalCyclesToRun;
        }

        private static ApprovalCycle GetApprovalCycleForEntity(Change change, EntityTypes entityType)
        {
            switch ((int)entityType)
            {
                case EntityTypes.Customer:
                    return change.Customer.ApprovalCycle;
                case EntityTypes.Company:
                    // The Company check uses the customer's company, not the Company set on the
                    // change.
                    return change.Customer.Company.ApprovalCycle;
                case EntityTypes.Category:
                    // Category cycles are looked up only when categories are enabled; otherwise
                    // this falls through to the empty cycle.
                    if(SysConfig.Incident.Categories.Enabled)
                    {
	                    // The walk goes from the change's category up through its parents and
	                    // stops at the first one with a cycle. It ends when it reaches a new,
	                    // empty category.
	                    for (Category category = change.Category; !category.IsNew; category = category.Parent)
	                    {
		                    category.LoadSpan.ApprovalCycle.Load = true;
		                    if (!category.ApprovalCycle.IsNew)
			                    return category.ApprovalCycle;
	                    }
					}
                    break;
            }

            // An empty ApprovalCycle means no cycle was found, so callers test IsNew rather than
            // null.
            return new ApprovalCycle();
        }

		/// <summary>
		/// Approves the current approval that the <see cref="Change"/> is in.
		/// </summary>
		/// <param name="change"></param>
		/// <param name="approver"></param>
		/// <param name="overrider"></param>
		/// <param name="comment"></param>
		public static void ApproveApproval(Change change, IApprover approver, SupportRepresentative overrider, string comment) 
		{
			// The number, pending flag, instance guid and cycle name must load before they are
			// read.
			change.LoadSpan.Number.Load = true;
			change.LoadSpan.IsPendingApproval.Load = true;
            change.LoadSpan.CurrentApprovalWorkflowGuid.Load = true;
			change.LoadSpan.CurrentApprovalCycle.Name.Load = true;

            // A null comment becomes empty. Nothing happens at all when no approval is pending.
            if (comment == null) comment = string.Empty;

			if(change.IsPendingApproval)
			{
				ChangeApprovalHistory history = new ChangeApprovalHistory();
                history.CreatedDate = DateTime.Now;
                history.ChangeNumber = change.Number;
                StringBuilder entry = new StringBuilder();
                // With a real overrider, the overrider owns the entry and is named as acting for
                // the approver.
                if (overrider != null && !overrider.IsNew)
                {
                    history.Owner = new SupportRepresentative(overrider.Identifier);
                    entry.AppendFormat("- {0} approval cycle: {1} submitted approval for {2}.{3}", change.CurrentApprovalCycle.Name, overrider.DisplayName, approver.DisplayName, Environment.NewLine);
                }
                else
                {
                    // A customer approver leaves the entry owned by a blank representative.
                    history.Owner = approver is SupportRepresentative ? new SupportRepresentative(approver.Identifier) : new SupportRepresentative();
                    entry.AppendFormat("- {0} approval cycle: {1} submitted approval.{2}", change.CurrentApprovalCycle.Name, approver.DisplayName, Environment.NewLine);
                }
			    if (!string.IsNullOrEmpty(comment))
			    {
				    entry.Append("- Comment: ");
				    entry.AppendLine(comment); 
			    }
                history.Entry = entry.ToString();
				
                try
                {
				    // The history and approver record are saved, and the approver is removed from
				    // the current list, before the workflow action is sent. A failure anywhere
				    // rolls them back.
				    TransactionManager.BeginTransaction();

				    // Update the history.
				    ChangeApprovalHistoryService.Save(history);

                    WorkItemService.RecordApproverHistory(change, approver, history, ApprovalStatus.Approved);

                    ApproverService.RemoveCurrentApprover(change, approver);

				    // Submit the 'Approve' action...
				    WorkflowServiceClient client = new WorkflowServiceClient();
                    try
                    {
                        // Anything that is not a Customer is sent as a SupportRep approver.
                        Fenvolia.cSupport.Workflow.Entities.Approver workflowApprover = new Fenvolia.cSupport.Workflow.Entities.Approver(approver.Identifier, approver is Customer ? Fenvolia.cSupport.Workflow.Entities.ApproverType.Customer : Fenvolia.cSupport.Workflow.Entities.ApproverType.SupportRep);

                        if (overrider != null && !overrider.IsNew)
                        {
                            Fenvolia.cSupport.Workflow.Entities.Approver workflowOverrider = new Fenvolia.cSupport.Workflow.Entities.Approver(overrider.Identifier, Fenvolia.cSupport.Workflow.Entities.ApproverType.SupportRep);
                            client.Approve(change.CurrentApprovalWorkflowGuid, workflowApprover, workflowOverrider, comment);
                        }
                        else
                        {
                            client.Approve(change.CurrentApprovalWorkflowGuid, workflowApprover, comment);
                        }
                    }
                    catch (Exception submitEx)
                    {
                        NameValueCollection info = new NameValueCollection();
                        info.Add("Change Identifier", change.Identifier.ToString());
                        info.Add("Change Number", change.Number);

                        throw new FenvoliaException("Failed to submit 'Approve' action for change approval.", info, submitEx);
                    }

				    // Yield
				    TransactionManager.ActiveTransaction.Commit();
                }
                #region Exception handling
                catch(Exception ex)
				{
					if(TransactionManager.InTransaction)
					{
						// Rollback
						TransactionManager.ActiveTransaction.Rollback(ex);
					}

					#region re-throw
					throw;
					#endregion
				}
				#endregion Exception handling
			}
		}

		/// <summary>
		/// Declines the current approval that the <see cref="Change"/> is in.
		/// </summary>
		/// <param name="change"></param>
		/// <param name="approver"></param>
		/// <param name="overrider"></param>
		/// <param name="comment"></param>
		public static void DeclineApproval(Change change, IApprover approver, SupportRepresentative overrider, string comment) 
		{
			change.LoadSpan.Number.Load = true;
			change.LoadSpan.IsPendingApproval.Load = true;
            change.LoadSpan.CurrentApprovalWorkflowGuid.Load = true;
			change.LoadSpan.CurrentApprovalCycle.Name.Load = true;

            if (comment == null) comment = string.Empty;

			// This follows the same flow as ApproveApproval, recorded as Declined.
			if(change.IsPendingApproval)
			{
				ChangeApprovalHistory history = new ChangeApprovalHistory();
				history.CreatedDate = DateTime.Now;
				history.ChangeNumber = change.Number;
                StringBuilder entry = new StringBuilder();
                if (overrider != null && !overrider.IsNew)
                {
                    history.Owner = new SupportRepresentative(overrider.Identifier);
                    entry.AppendFormat("- {0} approval cycle: {1} submitted decline for {2}.{3}", change.CurrentApprovalCycle.Name, overrider.DisplayName, approver.DisplayName, Environment.NewLine);
                }
                else
                {
                    history.Owner = approver is SupportRepresentative ? new SupportRepresentative(approver.Identifier) : new SupportRepresentative();
                    entry.AppendFormat("- {0} approval cycle: {1} submitted decline.{2}", change.CurrentApprovalCycle.Name, approver.DisplayName, Environment.NewLine);
                }
				if (!string.IsNullOrEmpty(comment))
				{
					entry.Append("- Comment: ");
					entry.AppendLine(comment); 
				}
                history.Entry = entry.ToString();

                try
                {
                    TransactionManager.BeginTransaction();

                    // Save the history...
                    ChangeApprovalHistoryService.Save(history);
                    WorkItemService.RecordApproverHistory(change, approver, history, ApprovalStatus.Declined);

                    ApproverService.RemoveCurrentApprover(change, approver);

                    // Submit the 'Decline' action...
                    WorkflowServiceClient client = new WorkflowServiceClient();
                    try
                    {
                        Fenvolia.cSupport.Workflow.Entities.Approver workflowApprover = new Fenvolia.cSupport.Workflow.Entities.Approver(approver.Identifier, approver is Customer ? Fenvolia.cSupport.Workflow.Entities.ApproverType.Customer : Fenvolia.cSupport.Workflow.Entities.ApproverType.SupportRep);

                        if (overrider != null && !overrider.IsNew)
                        {
                            Fenvolia.cSupport.Workflow.Entities.Approver workflowOverrider = new Fenvolia.cSupport.Workflow.Entities.Approver(overrider.Identifier, Fenvolia.cSupport.Workflow.Entities.ApproverType.SupportRep);
                            client.Decline(change.CurrentApprovalWorkflowGuid, workflowApprover, workflowOverrider, comment);
                        }
                        else
                        {
                            client.Decline(change.CurrentApprovalWorkflowGuid, workflowApprover, comment);
                        }
                    }
                    catch (Exception submitEx)
                    {
                        NameValueCollection info = new NameValueCollection();
                        info.Add("Change Identifier", change.Identifier.ToString());
                        info.Add("Change Number", change.Number);

                        throw new FenvoliaException("Failed to submit 'Decline' action for change approval.", info, submitEx);
                    }

                    TransactionManager.ActiveTransaction.Commit();
                }
                catch (Exception ex)
                {
                    if (TransactionManager.InTransaction)
                    {
                        // Rollback
                        TransactionManager.ActiveTransaction.Rollback(ex);
                    }

                    #region re-throw
                    throw;
                    #endregion
                }
            }
        }

		/// <summary>
		/// Comments about the current approval that the <see cref="Change"/> is in.
		/// </summary>
		/// <param name="change"></param>
		/// <param name="approver"></param>
		/// <param name="comment"></param>
		public static void CommentOnApproval(Change change, IApprover approver, string comment) 
		{
			// Load the number, as we need it.
			change.LoadSpan.Number.Load = true;
			change.LoadSpan.IsPendingApproval.Load = true;
            change.LoadSpan.CurrentApprovalWorkflowGuid.Load = true;
			change.LoadSpan.CurrentApprovalCycle.Name.Load = true;

			if(change.IsPendingApproval)
			{
				// We need a comment here.
				if(comment == null) 
				{
					// A null comment is rejected only while approval is pending; an empty one is
					// accepted.
					throw new ArgumentNullException("comment", "A comment must be provided to submit");
				}

				// Create the history...
				ChangeApprovalHistory history = new ChangeApprovalHistory();
				history.CreatedDate = DateTime.Now;
				history.ChangeNumber = change.Number;
				history.Owner = approver is SupportRepresentative ? new SupportRepresentative(approver.Identifier) : new SupportRepresentative();
                StringBuilder entry = new StringBuilder();
                entry.AppendFormat("- {0} approval cycle: {1} submitted comment.{2}", change.CurrentApprovalCycle.Name, approver.DisplayName, Environment.NewLine);
                entry.Append("- Comment: ");
                entry.AppendLine(comment); 
                history.Entry = entry.ToString();

				try
				{
					// Transaction...
					TransactionManager.BeginTransaction();

					// Update the history...
					ChangeApprovalHistoryService.Save(history);
                    // Comments record NotApplicable and, unlike approve and decline, leave the
                    // current approver in place.
                    WorkItemService.RecordApproverHistory(change, approver, history, ApprovalStatus.NotApplicable);

					// Submit a comment event...
                    WorkflowServiceClient client = new WorkflowServiceClient();
                    try
                    {
                        Fenvolia.cSupport.Workflow.Entities.Approver workflowApprover = new Fenvolia.cSupport.Workflow.Entities.Approver(approver.Identifier, approver is Customer ? Fenvolia.cSupport.Workflow.Entities.ApproverType.Customer : Fenvolia.cSupport.Workflow.Entities.ApproverType.SupportRep);
                        client.Comment(change.CurrentApprovalWorkflowGuid, workflowApprover, comment);
                    }
                    catch (Exception submitEx)
                    {
                        NameValueCollection info = new NameValueCollection();
                        info.Add("Change Identifier", change.Identifier.ToString());
                        info.Add("Change Number", change.Number);

                        throw new FenvoliaException("Failed to submit 'Comment Only' action for change approval.", info, submitEx);
                    }

					// Yield
					TransactionManager.ActiveTransaction.Commit();
				}
				#region Exception handling
				catch (Exception ex)
				{
					if(TransactionManager.InTransaction)
					{
						// Rollback
						TransactionManager.ActiveTransaction.Rollback(ex);
					}

					#region re-throw
					throw;
					#endregion
				}
				#endregion Exception handling
			}
        }

        /// <summary>
        /// Cancels the current approval that the <see cref="Change"/> is in.
        /// </summary>
        /// <param name="change"></param>
        public static void CancelApproval(Change change, IApprover approver, string comment)
        {
            // The short overload always moves the status to the cycle's cancelled status.
            CancelApproval(change, approver, comment, true);
        }

        /// <summary>
        /// Cancels the current approval that the <see cref="Change"/> is in.
        /// </summary>
        /// <param name="change"></param>
        public static void CancelApproval(Change change, IApprover approver, string comment, bool doStatusChange)
        {
            change.LoadSpan.Number.Load = true;
            change.LoadSpan.Status.Label.Load = true;
			change.LoadSpan.Status.Type.Load = true;
            change.LoadSpan.Results.Load = true;
            change.LoadSpan.IsPendingApproval.Load = true;
            change.LoadSpan.CurrentApprovalWorkflowGuid.Load = true;
            change.LoadSpan.IsCurrentApprovalCycleAdHoc.Load = true;
            change.LoadSpan.CurrentApprovalCycle.CanceledChangeStatus.Label.Load = true;
            change.LoadSpan.CurrentApprovalCycle.Name.Load = true;
            change.LoadSpan.LastEscalationDate.Load = true;
            change.LoadSpan.CreatedDate.Load = true;
            change.LoadSpan.EffectiveSla.ClosureExceededThreshold.Load = true;
            change.LoadSpan.EffectiveSla.Name.Load = true;
            change.LoadSpan.EffectiveSla.BlockedDates.Load = true;
            change.LoadSpan.EffectiveSla.EscalationType.Load = true;
            change.LoadSpan.EffectiveSla.DaysOpen.Load = true;
            change.LoadSpan.Workflow.Workflow.Load = true;
            change.LoadSpan.CurrentWorkflowGroup.Load = true;

            if(change.IsPendingApproval)
            {
                if (approver == null)
                    approver = approver is SupportRepresentative ? new SupportRepresentative(approver.Identifier) : new SupportRepresentative();

				DateTime changeDate = DateTime.Now;
                // A customer approver cancels as a blank representative.
                SupportRepresentative initiatingRep = approver is SupportRepresentative ? new SupportRepresentative(approver.Identifier) : new SupportRepresentative();

                // If this change has already been cancelled (i.e. it is new, and the current + cancel status are same), don't bother changing the status...
                bool changeStatus = change.Status != change.CurrentApprovalCycle.CanceledChangeStatus || !doStatusChange;

                bool closedChange = false;

                #region Create Audit for Circumvented Status Change
				ChangeAuditHistory changeAudit = new ChangeAuditHistory();
				SupportRepresentative owner = initiatingRep;
                if(changeStatus)
                {
                    if(doStatusChange)
                    {
                        // Pull the previous version...
                        Get(change.Identifier, 
                            new ChangeLoadSpan(change.LoadSpan));

						changeAudit.CreatedDate = changeDate;
						changeAudit.ChangeNumber = change.Number;
						changeAudit.Owner = owner;
						changeAudit.Entry = string.Format("- Changed Status <b>From:</b> {0} <b>To:</b> {1}.",
							change.Status.Label, change.CurrentApprovalCycle.CanceledChangeStatus.Label);
                    }
                }
                #endregion Create Audit for Circumvented Status Change

                // Update the Cancellation History...
                ChangeApprovalHistory approvalHistory = new ChangeApprovalHistory();
                approvalHistory.CreatedDate = changeDate;
                approvalHistory.ChangeNumber = change.Number;
                approvalHistory.Owner = new SupportRepresentative(owner.Identifier);

                StringBuilder entry = new StringBuilder();
                // A blank approver gives an unattributed cancellation line.
                if(approver.IsNew)
                {
                    entry.AppendFormat("- {0} approval process cancelled.{1}", change.CurrentApprovalCycle.Name, Environment.NewLine);
                }
                else
                {
                    entry.AppendFormat("- {0} approval process cancelled by {1}.{2}", change.CurrentApprovalCycle.Name, approver.DisplayName, Environment.NewLine);
                }

                if(changeStatus)
                {
                    if(doStatusChange)
                    {
                        entry.AppendFormat("- Status changed <b>To:</b> {0} due to cancellation.{1}", change.CurrentApprovalCycle.CanceledChangeStatus.Label, Environment.NewLine);
					}
				}

                if(!string.IsNullOrEmpty(comment))
                {
                    entry.Append("- Comments: ");
                    entry.AppendLine(comment);
                }

                approvalHistory.Entry = entry.ToString();

				// The instance guid is copied before the change is cleared below, because the
				// workflow Cancel call needs the old value.
				Guid currentApprovalWorkflowGuid = change.CurrentApprovalWorkflowGuid;

                #region Clean Up the Change Prior to Save -- This will need a transaction
				change.ModifiedDate = changeDate;
                change.ModifiedBy = initiatingRep;
                if (doStatusChange) change.Status = change.CurrentApprovalCycle.CanceledChangeStatus;
                // The cycle identifier is kept for the approver history, since
                // CurrentApprovalCycle is reset just below.
                ApprovalCycle currentApprovalCycle = new ApprovalCycle(change.CurrentApprovalCycle.Identifier);
                change.CurrentApprovalWorkflowGuid = Guid.Empty;
                // The change is cleared of its cycle, instance guid and ad hoc flag before the
                // update.
                change.CurrentApprovalCycle = new ApprovalCycle();
                change.IsCurrentApprovalCycleAdHoc = false;
                #endregion Clean Up the Change Prior to Save

                // If the resulting status is a Closed type, closure data and results are filled in
                // before the update, so they are saved with it.
                if(change.Status.Type == ChangeStatusTypes.Closed)
                {
                    HandleSystemActionClosingChange(change, changeAudit, approver, comment);
                    closedChange = true;
                }

                // Data storage operations follow the CancelApproval method
                try
                {
                    TransactionManager.BeginTransaction();

                    using (ChangeProvider provider = new ChangeProvider())
                    {
                        provider.Update(change);
                    }

                    if (doStatusChange)
                    {
                        if (changeStatus)
                        {
                            // Load the current status timeline event.
                            change.LoadSpan.StatusTimelineEvents.Load = true;
                            WorkItemService.RecordTimelineEvents(change, false, false, true, false);
                        }
                    }

                    ApprovalCycleService.ClearCurrentChangeApprovalCycles(change);
                    ApproverService.ClearCurrentApprovers(change);

                    // The audit is empty when neither a status change nor a closing comment wrote
                    // to it, and it is skipped then.
                    if (!string.IsNullOrEmpty(changeAudit.Entry))
                    {
                        ChangeAuditHistoryService.Save(changeAudit);
                    }
                    ChangeApprovalHistoryService.Save(approvalHistory);
                    // Approver history uses the saved cycle identifier, since the change's cycle
                    // was reset above.
                    WorkItemService.RecordApproverHistory(change.CurrentWorkflowGroup, currentApprovalCycle, approver, approvalHistory, ApprovalStatus.Cancelled);
                    
                    // A closed change completes its workflow item and generates the next changes
                    // inside this transaction.
                    if(closedChange)
                    {
                        // Initiate approval for any generated workflow changes... 
						GenerateWorkflowChangesForApprovals(change, owner);
                    }

                    // Submit the 'Cancel' action to the service...
                    WorkflowServiceClient client = new WorkflowServiceClient();
                    try
                    {
                        Fenvolia.cSupport.Workflow.Entities.Approver initiatingApprover = null;
                        // A blank approver is sent to the workflow service as null.
                        if (!approver.IsNew)
						    initiatingApprover = new Fenvolia.cSupport.Workflow.Entities.Approver(approver.Identifier, approver is Customer ? Fenvolia.cSupport.Workflow.Entities.ApproverType.Customer : Fenvolia.cSupport.Workflow.Entities.ApproverType.SupportRep);
                        else
                            initiatingApprover = null;

                        client.Cancel(currentApprovalWorkflowGuid, initiatingApprover, comment);
                    }
                    catch (Exception cancelEx)
                    {
                        NameValueCollection info = new NameValueCollection();
                        info.Add("Change Identifier", change.Identifier.ToString());
                        info.Add("Change Number", change.Number);

                        throw new FenvoliaException("Failed to cancel approval for change.", info, cancelEx);
                    }

                    // Yield
                    TransactionManager.ActiveTransaction.Commit();
                }
                #region Exception handling
                catch (Exception ex)
                {
                    if (TransactionManager.InTransaction)
                    {
                        // Rollback
                        TransactionManager.ActiveTransaction.Rollback(ex);
                    }

                    #region re-throw
                    throw;
                    #endregion
                }
                #endregion Exception handling
            }
        }

        /// <summary>
        /// Cancels the current approval for all the child changes that are in approvals
        /// </summary>
        /// <param name="parentChange"></param>
        public static void CancelApprovalForChildChanges(Change parentChange)
        {
            List<int> childChangesIdentifiers = new List<int>();
            StringBuilder changes = new StringBuilder();
            string tempChangeId = string.Empty;

            // get the child tickets...
            ChangeWorkflowHierarchy hierarchy = parentChange.Workflow.WorkflowHierarchy;
            // Only changes below the parent's item in its workflow hierarchy are considered, and
            // the parent's own identifier is excluded.
            WorkflowItem item = hierarchy.FindItem(ChangeWorkflowService.FindItemForChange(hierarchy.Items, parentChange.Identifier));
            ChangeWorkflowService.FindChangesForHierarchy(childChangesIdentifiers, item.ChildItems);

            foreach(int id in childChangesIdentifiers)
            {
                tempChangeId = id.ToString();
                if(tempChangeId != parentChange.Identifier.ToString() && tempChangeId != string.Empty)
                {
                    changes.AppendFormat("{0}, ", tempChangeId);
                }
            }

            ChangeStatusTypes type;
            ChangeLoadSpan ls;
            ChangeCollection children;

            if (changes.Length > 0)
            {
                // The status filter combines the Open and Assigned flags.
                type = ChangeStatusTypes.Open;
                type |= ChangeStatusTypes.Assigned;

                ls = new ChangeLoadSpan(false);
                ls.IsPendingApproval.Load = true;

                // The id list is built as "12, 15, " and cut at the last comma to "12, 15". Only
                // children in Open or Assigned status come back.
                children = ChangeCollectionService.GetByIds(ls, type, changes.ToString().Substring(0, changes.ToString().LastIndexOf(",")));

                // go through each child change and cancel the approval...
                foreach (Change change in children)
                {
                    if (change.IsPendingApproval)
                    {
                        // Children keep their status, because the cancel is made with
                        // doStatusChange false.
                        CancelApproval(change, new SupportRepresentative(), "Approval process cancelled due to closure of an upper level change in the hierarchy.", false);
                    }
                }
            }
        }

        /// <summary>
        /// Handles any system action that closes a <see cref="Change"/>.
        /// </summary>
        /// <param name="change"></param>
        internal static void HandleSystemActionClosingChange(Change change, ChangeAuditHistory audit,
            Fenvolia.cSupport.Workflow.Entities.ApprovalResponse response) 
        {
            // Only a SupportRep approver or overrider becomes a representative. Customers and a
            // null response give blank ones.
            SupportRepresentative currentApprover = response != null && response.Approver != null &&
                response.Approver.Type == Fenvolia.cSupport.Workflow.Entities.ApproverType.SupportRep ?
                new SupportRepresentative(response.Approver.Id) : new SupportRepresentative();
            SupportRepresentative overrider = response != null && response.Overrider != null &&
                response.Overrider.Type == Fenvolia.cSupport.Workflow.Entities.ApproverType.SupportRep ?
                new SupportRepresentative(response.Overrider.Id) : new SupportRepresentative();
            // A null response passes a null comment, so Results stay unchanged.
            HandleSystemActionClosingChange(change, audit, currentApprover, overrider, response != null ? response.Comment : null);
        }

        /// <summary>
        /// Handles any system action that closes a <see cref="Change"/>.
        /// </summary>
        /// <param name="change"></param>
        internal static void HandleSystemActionClosingChange(Change change, ChangeAuditHistory audit,
            IApprover approver, string comment) 
        {
            // A blank overrider makes the approver the closer.
            HandleSystemActionClosingChange(change, audit, approver, new SupportRepresentative(), comment);
        }

        /// <summary>
        /// Handles any system action that closes a <see cref="Change"/>.
        /// </summary>
        /// <param name="change"></param>
        internal static void HandleSystemActionClosingChange(Change change, ChangeAuditHistory audit,
            IApprover approver, IApprover overrider, string comment) 
        {
            // Update the closure data...
            SupportRepresentative closer;
            // A non-new overrider decides the closer, and is used only if it is a representative;
            // otherwise the closer is blank. With no overrider, the approver is used the same way,
            // so a customer approver also gives a blank closer.
            if(!overrider.IsNew)
                closer = overrider is SupportRepresentative ? new SupportRepresentative(overrider.Identifier) : new SupportRepresentative();
            else
                closer = approver is SupportRepresentative ? new SupportRepresentative(approver.Identifier) : new SupportRepresentative();

            change.ClosedBy = new SupportRepresentative(closer.Identifier);
            // ClosedDate is copied from ModifiedDate, so the caller must set ModifiedDate before
            // calling. CancelApproval does so before it gets here.
            change.ClosedDate = change.ModifiedDate;

            // Update the results...
            if(!string.IsNullOrEmpty(comment))
            {
                if(string.IsNullOrEmpty(change.Results))
                {
                    if(string.IsNullOrEmpty(audit.Entry))
                    {
                        audit.Entry = "- Set Results <b>To:</b>";
                    }
                    else
                    {
                        audit.Entry += string.Format("{0}- Set Results <b>To:</b>", Environment.NewLine);
                    }

                    change.Results = comment;
                }
                else
                {
                    if(string.IsNullOrEmpty(audit.Entry))
                    {
                        audit.Entry = string.Format("- Changed Results <b>From:</b> {0} <b>To:</b>", change.Results);
                    }
                    else
                    {
                        audit.Entry += string.Format("{0}- Changed Results <b>From:</b> {1} <b>To:</b>", Environment.NewLine, change.Results);
                    }

                    change.Results = string.Format("{0}<br />{1}", change.Results, comment);
                }

                // Date, number and owner are filled in only when a comment was given. With no
                // comment the audit keeps whatever the caller set.
                audit.CreatedDate = change.ModifiedDate;
                audit.ChangeNumber = change.Number;
                audit.Owner = new SupportRepresentative(closer.Identifier);
                // Example: Results "A" and comment "B" give Results "A<br />B" and the audit "-
                // Changed Results <b>From:</b> A <b>To:</b> A<br />B.". With empty Results the
                // audit reads "- Set Results <b>To:</b> B.".
                audit.Entry += string.Format(" {0}.", change.Results);
            }
        }

        /// <summary>
        /// Generates the changes for approval for the change associated with the guid.
        /// </summary>
        /// <param name="change"></param>
		internal static void GenerateWorkflowChangesForApprovals(Change change, SupportRepresentative currentRep)
		{
			// Only changes in a workflow generate follow-on changes.
			if(!change.Workflow.IsNew)
			{
				ChangeWorkflowHierarchy hierarchy = new ChangeWorkflowHierarchy();
				// The workflow is loaded with the change's own workflow load span, which must
				// include the serialized workflow.
				ChangeWorkflow workflow = new ChangeWorkflow(change.Workflow.Identifier, change.LoadSpan.Workflow);
				hierarchy = workflow.WorkflowHierarchy;
				WorkflowItem item = hierarchy.FindItem(ChangeWorkflowService.FindItemForChange(hierarchy.Items, change.Identifier));
				// An item already completed is not processed again.
				if(!item.ItemCompleted)
				{
					// The source change is complete.
					item.ItemCompleted = true;

					// Update...
					workflow.Workflow = hierarchy.Serialize();
                    ChangeService.CloseOpenChildChanges(change, item, currentRep, workflow, change.Results);

					// Now create the children...
					ChangeService.GenerateChangesForWorkflow(workflow, currentRep, change.Identifier);
				}
			}
		}

		#endregion Approval

		/// <summary>
		/// Creates a new <see cref="Change"/> to the specified change template's settings, for the specified customer.
		/// </summary>
		/// <param name="templateId"></param>
		/// <param name="customer"></param>
		/// <param name="dateTimeForUniqueNumber">DateTime for determining the unique change number.</param>
		/// <param name="source">The <see cref="IncidentSource"/> to set the change to.</param>
		/// <returns></returns>
		public static Change GetChangeFromTemplate(int templateId, Customer customer, DateTime dateTimeForUniqueNumber, IncidentSource source)
		{
            // A blank author is used when none is given.
            return GetChangeFromTemplate(templateId, customer, dateTimeForUniqueNumber, source, new SupportRepresentative());
        }

        /// <summary>
        /// Creates a new <see cref="Change"/> to the specified change template's settings, for the specified customer.
        /// </summary>
        /// <param name="templateId"></param>
        /// <param name="customer"></param>
        /// <param name="dateTimeForUniqueNumber">DateTime for determining the unique change number.</param>
        /// <param name="source">The <see cref="IncidentSource"/> to set the change to.</param>
        /// <param name="author">The rep who is creating this change (for tracking purposes).</param>
        /// <returns></returns>
        public static Change GetChangeFromTemplate(int templateId, Customer customer, DateTime dateTimeForUniqueNumber, IncidentSource source, 
            SupportRepresentative author)
        {
			IncidentRoutingService routing = new IncidentRoutingService();
			Change change = new Change();

			ChangeTemplateLoadSpan ls = new ChangeTemplateLoadSpan(true);

			ls.DefaultMapping.Impact.Name.Load = true;
            ls.DefaultMapping.Priority.Load = true;
			ls.DefaultMapping.Urgency.Name.Load = true;
			ls.DefaultStatus.Label.Load = true;
			ls.DefaultChangeType.Label.Load = true;
			ls.Assignee.DisplayName.Load = true;
			ls.AssigneeGroup.Name.Load = true;

			ChangeTemplate template = new ChangeTemplate();

			// Without a template id, every template-derived field comes from a blank template.
			if(templateId > 0)
			{
				template = ChangeTemplateService.Get(templateId, ls);
			}

			change.LoadSpan.Group.Name.Load = true;
			change.FromServiceCatalog = true;
			change.CreatedDate = DateTime.Now;
			change.ModifiedDate = change.CreatedDate;
			change.ModifiedBy = new SupportRepresentative();
			change.Description = template.Description;
			change.Source = source;
			change.Author = author;
			// For logging
			change.LoadSpan.Customer.FirstName.Load = true;
			change.LoadSpan.Customer.LastName.Load = true;
			change.LastEscalationDate = change.CreatedDate;
			change.LoadSpan.AssigneeTimelineEvents.Load = true;
			change.LoadSpan.CategoryTimelineEvents.Load = true;
			change.LoadSpan.PriorityTimelineEvents.Load = true;
			change.LoadSpan.StatusTimelineEvents.Load = true;

			ChangeCustomNumberConfig customNumberConfig = ChangeCustomNumberConfigService.Get(1, new ChangeCustomNumberConfigLoadSpan(true));
			if (customNumberConfig.Enable && customNumberConfig.AutoGenerate)
			{
				change.CustomNumber = ChangeCustomNumberConfigService.GetChangeCustomNumber();
			}

			// The number is generated now, even though the change is returned unsaved.
			change.Number = UniqueNumberGenerator.GetUniqueNumber(dateTimeForUniqueNumber);
			// Only the customer identifier is kept. The load span flags around it load the names
			// and company.
			change.Customer = new 	Customer(customer.Identifier);
			change.LoadSpan.Customer.Company.Load = true;
			// For logging
			change.LoadSpan.Customer.DisplayName.Load = true;
			change.Assignee = new SupportRepresentative();
			change.Reason = template.Reason;
			change.Results = template.Results;

			#region Cutoff Dates
			// Update...
			if(template.DefaultDueInterval > 0)
			{
                // Cutoff dates fall at midnight of today plus the interval, taking the template's
                // interval first and the system default second. Interval 5 at 15:00 on the 10th
                // gives the 15th at 00:00, and no time-zone conversion is done here.
                change.DueDate = DateTime.Now.Date.AddDays(template.DefaultDueInterval);
			}
			else if(SysConfig.Change.DefaultDueInterval > 0)
			{
                change.DueDate = DateTime.Now.Date.AddDays(SysConfig.Change.DefaultDueInterval);
			}

			if(template.DefaultReviewInterval > 0)
			{
                change.ReviewDate = DateTime.Now.Date.AddDays(template.DefaultReviewInterval);
			}
			else if(SysConfig.Change.DefaultReviewInterval > 0)
			{
                change.ReviewDate = DateTime.Now.Date.AddDays(SysConfig.Change.DefaultReviewInterval);
			}

			if(template.DefaultScheduledImplementationInterval > 0)
			{
                change.ScheduleImplementationDate = DateTime.Now.Date.AddDays(template.DefaultScheduledImplementationInterval);
			}
			else if(SysConfig.Change.DefaultScheduledImplementationInterval > 0)
			{
                change.ScheduleImplementationDate = DateTime.Now.Date.AddDays(SysConfig.Change.DefaultScheduledImplementationInterval);
			}

			#endregion Cutoff Dates
			change.Impact = new Impact(template.DefaultMapping.Impact.Identifier, template.DefaultMapping.Impact.LoadSpan);
			change.Priority = template.DefaultMapping.Priority;
			change.Urgency = new Urgency(template.DefaultMapping.Urgency.Identifier, template.DefaultMapping.Urgency.LoadSpan);
			change.Status = new ChangeStatus(template.DefaultStatus.Identifier, template.DefaultStatus.LoadSpan);
			change.ChangeType = new CustomChangeType(template.DefaultChangeType.Identifier, template.DefaultChangeType.LoadSpan);

			routing.SetChangeAssigneeFromTemplate(template, change);

			// Without a routed assignee and with no default configured, the blank assignee set
			// above remains.
			if(change.Assignee.IsNew && !SysConfig.Change.DefaultAssignee.IsNew)
			{
				change.Assignee = SysConfig.Change.DefaultAssignee;
				change.Group = SysConfig.Change.DefaultAssignee.DefaultGroup;
			}

			// Set the category...
			if(SysConfig.Incident.Categories.Enabled)
			{
				// Category is set only when categories are enabled.
				change.Category = new Category(template.Category.Identifier);
			}

			change.Template = new ChangeTemplate(template.Identifier, ls);

			// Template attachments are saved under the new number at once, although this method
			// does not save the change itself.
			SaveChangeAttachmentsFromChangeTemplate(template.Guid, change.Number);

			return change;
		}


		

		/// <summary>
		/// Saves the Attachments from the change template to the change.
		/// </summary>
		/// <param name="guid"></param>
		/// <param name="changeNumber"></param>
		private static void SaveChangeAttachmentsFromChangeTemplate(Guid guid, string changeNumber)
		{
			// Create the template with the guid...
			ChangeTemplate template = new ChangeTemplate();
			// Attachments are looked up by the template guid alone.
			template.Guid = guid;
            Fenvolia.cSupport.Entities.Collections.AttachmentCollection attachedFiles = new Fenvolia.cSupport.Entities.Collections.AttachmentCollection();

			attachedFiles = AttachmentService.GetAll(template, true);

			DateTime changeDate = DateTime.Now;

			// A null result means no attachments are copied.
			if(attachedFiles != null)
			{
                foreach (Fenvolia.cSupport.DomainObjects.Attachment file in attachedFiles)
				{
					// Each copy gets the same timestamp and the change number.
					ChangeAttachmentService.Save(new ChangeAttachment()
					{
						FileName = file.Name, FileSize = file.Size, FileType = file.Type, 
						FileData = file.Data, CreatedDate = changeDate, Number = changeNumber
					});
				}
			}
		}

		/// <summary>
		/// Saves the AssociatedIncidents for the <see cref="Change"/>.
		/// </summary>
		/// <param name="change"></param>
		private static void SaveAssociatedIncidents(Change change)
		{
			// Load the current incidents
			IncidentCollection currentAssociatedIncidents = IncidentCollectionService.GetChangeAssociatedIncidents(change, new IncidentLoadSpan(false));

			// This holds the incidents we need to remove.
            Fenvolia.cSupport.Entities.Collections.IncidentCollection removeIncidents = new Fenvolia.cSupport.Entities.Collections.IncidentCollection();
			
			// Find the incidents that will need to be removed by comparing the current incidents
			// to the incidents that are on the change passed in.
			foreach(Incident currentAssociatedIncident in currentAssociatedIncidents)
			{
				// This is the same diff as SaveAssociatedChanges: removed incidents first, then
				// new ones, each with an audit entry on the incident.
				if(!change.AssociatedIncidents.Contains(currentAssociatedIncident)) removeIncidents.Add(currentAssociatedIncident);
			}

			// Remove the incidents that we have designated for removal.
			IncidentAuditHistory history;
			foreach(Incident removeIncident in removeIncidents)
			{
				// Removing the source incident also clears it as the change's source.
				if(change.SourceIncident == removeIncident)
				{
					WorkItemService.ClearSourceIncident(new Change(change.Identifier));
				}

				RemoveRelatedIncident(change, removeIncident);
				currentAssociatedIncidents.Remove(removeIncident);

				// Update the history of the removed incident...
				history = new IncidentAuditHistory();
				try
				{
					// If the modifier cannot be loaded, the entry is owned by rep 0 instead of
					// failing.
					history.Owner = new SupportRepresentative(change.ModifiedBy.Identifier, change.LoadSpan.ModifiedBy);
				}
				catch(Exception)
				{
					// Possible denormalized DB, and they deleted the owner...
					history.Owner = new SupportRepresentative(0, change.LoadSpan.ModifiedBy);
				}
				// The entry takes the change's modified date, not the current time.
				history.CreatedDate = change.ModifiedDate;
				history.Entry = string.Format("- Removed from Associated Changes: {0}.", change.Number);
				history.IncidentNumber = removeIncident.Number;
				IncidentAuditHistoryService.Save(history);	
			}

			// Loop through the incidents on the change, and save all of them that are not
			// already in the snapshot.
			foreach(Incident associatedIncident in change.AssociatedIncidents)
			{
				if(!currentAssociatedIncidents.Contains(associatedIncident))
				{
					// Store the relation...
					SaveRelatedIncident(change, associatedIncident);

					// Update the history to the incident...
					history = new IncidentAuditHistory();
					try
					{
						history.Owner = new SupportRepresentative(change.ModifiedBy.Identifier, change.LoadSpan.ModifiedBy);
					}
					catch(Exception)
					{
						// Possible denormalized DB, and they have deleted the owner...
						history.Owner = new SupportRepresentative(0, change.LoadSpan.ModifiedBy);
					}
					history.CreatedDate = change.ModifiedDate;
					history.Entry = string.Format("- Added to Associated Changes: {0}.", change.Number);
					history.IncidentNumber = associatedIncident.Number;
					IncidentAuditHistoryService.Save(history);	
				}
			}
		}

		/// <summary>
		/// Saves the AssociatedPurchases for the <see cref="Change"/>.
		/// </summary>
		/// <param name="change"></param>
		private static void SaveAssociatedPurchases(Change change)
		{
			// Load the current purchases
			PurchaseCollection currentAssociatedPurchases = PurchaseCollectionService.GetEntityAssociatedPurchases(change, new PurchaseLoadSpan(false));

			// This holds the purchases we need to remove.
			PurchaseCollection removePurchases = new PurchaseCollection();
			
			// Find the purchases that will need to be removed by comparing the current purchases
			// to the purchases that are on the changes passed in.
			foreach(Purchase currentAssociatedPurchase in currentAssociatedPurchases)
			{
				// Purchases follow the same diff and audit pattern as incidents.
				if(!change.AssociatedPurchases.Contains(currentAssociatedPurchase)) removePurchases.Add(currentAssociatedPurchase);
			}

			// Remove the purchases that we have designated for removal.
			PurchaseAuditHistory history;
			foreach(Purchase removePurchase in removePurchases)
			{
				// Removing the source purchase also clears it as the change's source.
				if(change.SourcePurchase == removePurchase)
				{
					WorkItemService.ClearSourcePurchase(new Change(change.Identifier));
				}

				PurchaseService.RemoveAssociatedChange(removePurchase, change);
				currentAssociatedPurchases.Remove(removePurchase);

				// Update the history to the Removed Change
				history = new PurchaseAuditHistory();
				try
				{
					history.Owner = new SupportRepresentative(change.ModifiedBy.Identifier, change.LoadSpan.ModifiedBy);
				}
				catch(Exception)
				{
					// Possible denormalized DB, and they deleted the owner...
					history.Owner = new SupportRepresentative(0, change.LoadSpan.ModifiedBy);
				}
				history.CreatedDate = change.ModifiedDate;
				history.Entry = string.Format("- Removed from Associated Changes: {0}.", change.Number);
				history.PurchaseNumber = removePurchase.Number;
				PurchaseAuditHistoryService.Save(history);	

			}

			// Loop through the Purchases on the Change, and save all of them that are not
			// already in the snapshot.
			foreach(Purchase associatedPurchase in change.AssociatedPurchases)
			{
				if(!currentAssociatedPurchases.Contains(associatedPurchase))
				{
					PurchaseService.SaveAssociatedChange(associatedPurchase, change);

					// Update the history to the Change
					history = new PurchaseAuditHistory();
					try
					{
						history.Owner = new SupportRepresentative(change.ModifiedBy.Identifier, change.LoadSpan.ModifiedBy);
					}
					catch(Exception)
					{
						// Possible denormalized DB, and they have deleted the owner...
						history.Owner = new SupportRepresentative(0, change.LoadSpan.ModifiedBy);
					}
					history.CreatedDate = change.ModifiedDate;
					history.Entry = string.Format("- Added to Associated Changes: {0}.", change.Number);
					history.PurchaseNumber = associatedPurchase.Number;
					PurchaseAuditHistoryService.Save(history);					
				}
			}
		}

		#endregion Methods
	}
}
