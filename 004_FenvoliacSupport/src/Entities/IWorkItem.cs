using System;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Provides an interface to a work item: an incident, change, problem, purchase or service
	/// contract, as the work-item views, timelines, approvals and routing see it.
	/// </summary>
	public interface IWorkItem : IEntity
	{
		// Properties
		/// <summary>
		/// Gets whether the work item has not been saved yet.
		/// </summary>
		bool IsNew { get; }
		/// <summary>
		/// Gets the name of the kind of work item ("Incident", "Change", ...).
		/// </summary>
		string EntityName { get; }
		/// <summary>
		/// Gets the kind of work item.
		/// </summary>
		EntityTypes EntityType { get; }
		/// <summary>
		/// Gets the work item's number, as its lists and notifications show it.
		/// </summary>
		string Number { get; }
		/// <summary>
		/// Gets the key the work-item lists use for the item.
		/// </summary>
		string DataKey { get; }
		/// <summary>
		/// Gets the priority as a number for sorting.
		/// </summary>
		int PriorityInt { get; }
		/// <summary>
		/// Gets the priority; the timeline records it when it changes.
		/// </summary>
		IncidentPriority Priority { get; }
		/// <summary>
		/// Gets the category; the timeline records it when it changes.
		/// </summary>
		Category Category { get; }
		/// <summary>
		/// Gets the support representative the work item is assigned to.
		/// </summary>
		SupportRepresentative Assignee { get; }
		/// <summary>
		/// Gets when the work item was created; the printed lists of associated work items show it.
		/// </summary>
		DateTime CreatedDate { get; }
		/// <summary>
		/// Gets when the work item was last saved; the timeline dates its events with it.
		/// </summary>
		DateTime ModifiedDate { get; }
		/// <summary>
		/// Gets the customer of the work item.
		/// </summary>
		Customer Customer { get; }
		/// <summary>
		/// Gets the company of the work item.
		/// </summary>
		Company Company { get; }
		/// <summary>
		/// Gets the service contract that covers the work item.
		/// </summary>
		ServiceContract ServiceContract { get; }
		/// <summary>
		/// Gets whether the work item is a courtesy ticket, outside any contract.
		/// </summary>
		bool IsCourtesyTicket { get; }
		/// <summary>
		/// Gets the approval cycle that runs now.
		/// </summary>
		ApprovalCycle CurrentApprovalCycle { get; }
		/// <summary>
		/// Gets the workflow group that runs now.
		/// </summary>
		Guid CurrentWorkflowGroup { get; }
		/// <summary>
		/// Gets the incidents associated with the work item.
		/// </summary>
		IncidentCollection AssociatedIncidents { get; }
		/// <summary>
		/// Gets the assets of the work item.
		/// </summary>
		AssetCollection Assets { get; }
		/// <summary>
		/// Gets the assets whose association is to be reversed on save.
		/// </summary>
		string AssetsToReverse { get; }
		/// <summary>
		/// Gets the priority changes of the timeline.
		/// </summary>
		PriorityTimelineEventCollection PriorityTimelineEvents { get; }
		/// <summary>
		/// Gets the assignee changes of the timeline.
		/// </summary>
		AssigneeTimelineEventCollection AssigneeTimelineEvents { get; }
		/// <summary>
		/// Gets the category changes of the timeline.
		/// </summary>
		CategoryTimelineEventCollection CategoryTimelineEvents { get; }
		/// <summary>
		/// Gets the status changes of the timeline.
		/// </summary>
		StatusTimelineEventCollection StatusTimelineEvents { get; }
		/// <summary>
		/// Gets the status of the work item.
		/// </summary>
		IStatus IStatus { get; }
		/// <summary>
		/// Gets the label of the status.
		/// </summary>
		string StatusLabel { get; }
		/// <summary>
		/// Gets a link to the work item's page.
		/// </summary>
		string HtmlLink { get; }
		/// <summary>
		/// Gets the short text about the work item.
		/// </summary>
		string Info { get; }
		/// <summary>
		/// Gets the description.
		/// </summary>
		string Description { get; }
		/// <summary>
		/// Gets the expression the lists sort the description by.
		/// </summary>
		string DescriptionSortExpression { get; }
	}
}
