/*
 * Loads, saves and runs approvals for incidents through static methods on a class that cannot be
 * instantiated. Reads start with IncidentProvider fetching the base row. Each related collection
 * or reference that the incident's load span flags is then pulled from its own collection or
 * entity service, inside a SetLoadingStatus(true)/(false) pair. The three save paths (Save,
 * SaveConvertedTicket, SaveScheduledTicket) share one shape: validate the fields the load span
 * marks dirty, begin a TransactionManager transaction, write the row, then record SLA matrices,
 * acknowledgments, timeline events and audit entries. Each then commits or rolls back, reloads a
 * few derived values and resets dirty span states. The approval methods pair local history and
 * current-approver rows with calls to a WorkflowServiceClient, inside a transaction that is rolled
 * back when the remote call fails.
 */
namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// DataObjectAttribute from System.ComponentModel marks the class as a data object for
	/// design-time data source tools; it has no effect on the runtime behaviour of the static
	/// methods below.
	/// </summary>
	[global::System.ComponentModel.DataObject()]
	public class IncidentService : Fenvolia.cSupport.Services.ServiceBase
	{
		#region Constructor(s)
		/// <summary>
		/// Private and empty: every member of the class is static, so there is never a reason to
		/// create an instance.
		/// </summary>
		private IncidentService() { }
		#endregion

		#region Business Methods
		/// <summary>
		/// Returns one incident by identifier, populated to the depth the load span asks for. The
		/// provider reads the base row first. Every later test reads incident.LoadSpan, the span
		/// attached to the returned entity, rather than the loadSpan argument. Flagged collections
		/// are loaded first, then flagged reference members (Assignee through Urgency) are filled
		/// in place, except Category, which is replaced. Each related load is a separate call, so a
		/// span with many flags costs many round trips.
		/// </summary>
		public static Fenvolia.cSupport.Entities.Incident Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.Incident incident = null;
			Fenvolia.cSupport.Providers.IncidentProvider provider = null;

			// The provider lives only for the base read. A fresh provider is opened for the parent
			// below, and every other related part goes through its own service.
			using (provider = new Fenvolia.cSupport.Providers.IncidentProvider())
			{
				incident = provider.Get(identifier, loadSpan);
			}

			// Unlike Fill, which passes the Parent sub-span, this call hands the whole loadSpan
			// argument to GetParent together with the identifier.
			if (incident.LoadSpan.Parent.Load)
			{
				using (provider = new Fenvolia.cSupport.Providers.IncidentProvider())
				{
					// Every related assignment in this method is wrapped in a
					// SetLoadingStatus(true)/(false) pair. When adding a new related part, copy
					// the pair so the assignment happens in the same loading state as the others.
					incident.SetLoadingStatus(true);
					incident.Parent = provider.GetParent(identifier, loadSpan);
					incident.SetLoadingStatus(false);
				}
			}
			if (incident.LoadSpan.Schedule.Load)
			{
				incident.SetLoadingStatus(true);
				// The schedule service takes the sub-span first and the incident second, which is
				// the reverse of most collection services called below.
				incident.Schedule = Fenvolia.cSupport.Services.ScheduleService.GetScheduleForBaseIncident(incident.LoadSpan.Schedule, incident);
				incident.SetLoadingStatus(false);
			}
			if (incident.LoadSpan.ImmediateChildren.Load)
			{
				incident.SetLoadingStatus(true);
				// Children, notify lists, SLA matrices and assets receive the full incident
				// entity, so these services can read whatever the base row already filled.
				incident.ImmediateChildren = IncidentCollectionService.GetImmediateChildren(incident, incident.LoadSpan.ImmediateChildren);
				incident.SetLoadingStatus(false);
			}
			if (incident.LoadSpan.OtherCustomersToNotify.Load)
			{
				incident.SetLoadingStatus(true);
				incident.OtherCustomersToNotify = CustomerCollectionService.GetOthersToNotify(incident, incident.LoadSpan.OtherCustomersToNotify);
				incident.SetLoadingStatus(false);
			}
			if (incident.LoadSpan.OtherRepsToNotify.Load)
			{
				incident.SetLoadingStatus(true);
				incident.OtherRepsToNotify = SupportRepresentativeCollectionService.GetOthersToNotify(incident, incident.LoadSpan.OtherRepsToNotify);
				incident.SetLoadingStatus(false);
			}
			if (incident.LoadSpan.AllSlaMatrices.Load)
			{
				incident.SetLoadingStatus(true);
				incident.AllSlaMatrices = ServiceLevelAgreementMatrixCollectionService.GetMatricesForIncident(incident.LoadSpan.AllSlaMatrices, incident);
				incident.SetLoadingStatus(false);
			}
			if (incident.LoadSpan.Assets.Load)
			{
				incident.SetLoadingStatus(true);
				incident.Assets = AssetCollectionService.GetAssetsForWorkItem(incident, incident.LoadSpan.Assets);
				incident.SetLoadingStatus(false);
			}
			if (incident.LoadSpan.RelatedProblem.Load)
			{
				incident.SetLoadingStatus(true);
				// Problems and changes receive a new Incident built from the identifier alone, not
				// the loaded entity. Only the identifier carries over to these two lookups.
				incident.RelatedProblem = Services.ProblemCollectionService.GetRelatedProblemsForIncident(new Fenvolia.cSupport.Entities.Incident(incident.Identifier), incident.LoadSpan.RelatedProblem);
				incident.SetLoadingStatus(false);
			}

			if (incident.LoadSpan.AssociatedChanges.Load)
			{
				incident.SetLoadingStatus(true);
				// Same stub pattern as related problems: a bare Incident carrying just the
				// identifier.
				incident.AssociatedChanges = ChangeCollectionService.GetIncidentAssociatedChanges(new Fenvolia.cSupport.Entities.Incident(incident.Identifier), incident.LoadSpan.AssociatedChanges);
				incident.SetLoadingStatus(false);
			}

			if (incident.LoadSpan.AssociatedPurchases.Load)
			{
				incident.SetLoadingStatus(true);
				incident.AssociatedPurchases = PurchaseCollectionService.GetEntityAssociatedPurchases(incident, incident.LoadSpan.AssociatedPurchases);
				incident.SetLoadingStatus(false);
			}
			if (incident.LoadSpan.Attachments.Load)
			{
				incident.SetLoadingStatus(true);
				incident.Attachments = IncidentAttachmentCollectionService.Get(incident, incident.LoadSpan.Attachments);
				incident.SetLoadingStatus(false);
			}
			if (incident.LoadSpan.CustomFields.Load)
			{
				incident.SetLoadingStatus(true);
				incident.CustomFields = CustomFieldValueCollectionService.Get(incident, incident.LoadSpan.CustomFields);
				incident.SetLoadingStatus(false);
			}
			if (incident.LoadSpan.IncidentWorkflowGroups.Load)
			{
				// Workflow groups and the four timeline-event kinds are fetched through a generic
				// EntityQuery filtered on "Incident.Identifier" Is this incident's identifier,
				// instead of through a method that takes the incident.
				Fenvolia.cSupport.EntityQuery query = new Fenvolia.cSupport.EntityQuery();
				query.SearchFilters.Add(new Fenvolia.cSupport.EntityQuery.SearchFilterCriteria("Incident.Identifier", Fenvolia.cSupport.EntityQuery.SearchFilterCondition.Is, incident.Identifier));

				incident.SetLoadingStatus(true);
				incident.IncidentWorkflowGroups = IncidentWorkflowGroupCollectionService.Get(query, incident.LoadSpan.IncidentWorkflowGroups);
				incident.SetLoadingStatus(false);
			}
			if (incident.LoadSpan.AssociatedConfigurationItems.Load)
			{
				incident.SetLoadingStatus(true);
				incident.AssociatedConfigurationItems = ConfigurationItemCollectionService.GetConfigurationItemsForContainer(incident, incident.LoadSpan.AssociatedConfigurationItems);
				incident.SetLoadingStatus(false);
			}
			if (incident.LoadSpan.PriorityTimelineEvents.Load)
			{
				incident.SetLoadingStatus(true);
				Fenvolia.cSupport.EntityQuery query = new Fenvolia.cSupport.EntityQuery();
				query.SearchFilters.Add(new Fenvolia.cSupport.EntityQuery.SearchFilterCriteria("Incident.Identifier", Fenvolia.cSupport.EntityQuery.SearchFilterCondition.Is, incident.Identifier));
				// Priority, category, status and assignee timeline events each build their own
				// identical query. A change to the filter has to be made in all four blocks, and
				// in the matching blocks of the by-number Get and Fill.
				incident.PriorityTimelineEvents = Fenvolia.cSupport.Services.PriorityTimelineEventCollectionService.Get(query, incident.LoadSpan.PriorityTimelineEvents);
				incident.SetLoadingStatus(false);
			}
			if (incident.LoadSpan.CategoryTimelineEvents.Load)
			{
				incident.SetLoadingStatus(true);
				Fenvolia.cSupport.EntityQuery query = new Fenvolia.cSupport.EntityQuery();
				query.SearchFilters.Add(new Fenvolia.cSupport.EntityQuery.SearchFilterCriteria("Incident.Identifier", Fenvolia.cSupport.EntityQuery.SearchFilterCondition.Is, incident.Identifier));
				incident.CategoryTimelineEvents = Fenvolia.cSupport.Services.CategoryTimelineEventCollectionService.Get(query, incident.LoadSpan.CategoryTimelineEvents);
				incident.SetLoadingStatus(false);
			}
			if (incident.LoadSpan.StatusTimelineEvents.Load)
			{
				incident.SetLoadingStatus(true);
				Fenvolia.cSupport.EntityQuery query = new Fenvolia.cSupport.EntityQuery();
				query.SearchFilters.Add(new Fenvolia.cSupport.EntityQuery.SearchFilterCriteria("Incident.Identifier", Fenvolia.cSupport.EntityQuery.SearchFilterCondition.Is, incident.Identifier));
				incident.StatusTimelineEvents = Fenvolia.cSupport.Services.StatusTimelineEventCollectionService.Get(query, incident.LoadSpan.StatusTimelineEvents);
				incident.SetLoadingStatus(false);
			}
			if (incident.LoadSpan.AssigneeTimelineEvents.Load)
			{
				incident.SetLoadingStatus(true);
				Fenvolia.cSupport.EntityQuery query = new Fenvolia.cSupport.EntityQuery();
				query.SearchFilters.Add(new Fenvolia.cSupport.EntityQuery.SearchFilterCriteria("Incident.Identifier", Fenvolia.cSupport.EntityQuery.SearchFilterCondition.Is, incident.Identifier));
				incident.AssigneeTimelineEvents = Fenvolia.cSupport.Services.AssigneeTimelineEventCollectionService.Get(query, incident.LoadSpan.AssigneeTimelineEvents);
				incident.SetLoadingStatus(false);
			}

			// Reference members are completed only when three things hold: the span reports the
			// member as already Loaded by the base read, the member points at an existing record
			// (not IsNew), and the sub-span asks for its properties. The base read therefore
			// supplies the identifier, and Fill supplies the rest into the same object.
			if (incident.LoadSpan.Assignee.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded &&
				!incident.Assignee.IsNew && incident.LoadSpan.Assignee.LoadProperties)
			{
				// Fill completes the Assignee entity in place. The object held by
				// incident.Assignee stays the same reference, now with more properties set.
				Fenvolia.cSupport.Services.SupportRepresentativeService.Fill(incident.Assignee);
			}

			if (incident.LoadSpan.PreviousAssignee.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded &&
				!incident.PreviousAssignee.IsNew && incident.LoadSpan.PreviousAssignee.LoadProperties)
			{
				Fenvolia.cSupport.Services.SupportRepresentativeService.Fill(incident.PreviousAssignee);
			}

			if (incident.LoadSpan.Author.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded &&
				!incident.Author.IsNew && incident.LoadSpan.Author.LoadProperties)
			{
				Fenvolia.cSupport.Services.SupportRepresentativeService.Fill(incident.Author);
			}

			if (incident.LoadSpan.ModifiedBy.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded &&
				!incident.ModifiedBy.IsNew && incident.LoadSpan.ModifiedBy.LoadProperties)
			{
				Fenvolia.cSupport.Services.SupportRepresentativeService.Fill(incident.ModifiedBy);
			}

			if (incident.LoadSpan.ClosedBy.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded &&
				!incident.ClosedBy.IsNew && incident.LoadSpan.ClosedBy.LoadProperties)
			{
				Fenvolia.cSupport.Services.SupportRepresentativeService.Fill(incident.ClosedBy);
			}

			if (incident.LoadSpan.Customer.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded &&
				!incident.Customer.IsNew && incident.LoadSpan.Customer.LoadProperties)
			{
				Fenvolia.cSupport.Services.CustomerService.Fill(incident.Customer);
			}

			if (incident.LoadSpan.Company.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded &&
				!incident.Company.IsNew && incident.LoadSpan.Company.LoadProperties)
			{
				Fenvolia.cSupport.Services.CompanyService.Fill(incident.Company);
			}

			if (incident.LoadSpan.Category.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded &&
				!incident.Category.IsNew && incident.LoadSpan.Category.LoadProperties)
			{
				// Category is the one reference that is replaced rather than filled: a new entity
				// comes from CategoryService.Get, so the sub-span's nested flags such as parent or
				// SLA are honoured for it.
				incident.Category = Fenvolia.cSupport.Services.CategoryService.Get(incident.Category.Identifier, incident.LoadSpan.Category);
			}

			if (incident.LoadSpan.Group.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded &&
				!incident.Group.IsNew && incident.LoadSpan.Group.LoadProperties)
			{
				Fenvolia.cSupport.Services.GroupService.Fill(incident.Group);
			}

			if (incident.LoadSpan.Template.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded &&
				!incident.Template.IsNew && incident.LoadSpan.Template.LoadProperties)
			{
				Fenvolia.cSupport.Services.IncidentTemplateService.Fill(incident.Template);
			}

			if (incident.LoadSpan.Status.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded &&
				!incident.Status.IsNew && incident.LoadSpan.Status.LoadProperties)
			{
				Fenvolia.cSupport.Services.IncidentStatusService.Fill(incident.Status);
			}

			if (incident.LoadSpan.Impact.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded &&
				!incident.Impact.IsNew && incident.LoadSpan.Impact.LoadProperties)
			{
				Fenvolia.cSupport.Services.ImpactService.Fill(incident.Impact);
			}

			if (incident.LoadSpan.Urgency.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded &&
				!incident.Urgency.IsNew && incident.LoadSpan.Urgency.LoadProperties)
			{
				Fenvolia.cSupport.Services.UrgencyService.Fill(incident.Urgency);
			}

			// The result is returned without a null check, so every test above assumes the
			// provider found a row for the identifier.
			return incident;
		}

		/// <summary>
		/// Returns one incident by its number, using the same pattern as the identifier overload.
		/// This overload does not validate the number. Even when flagged, it never loads related
		/// problems, associated changes, associated purchases or attachments, and it never fills
		/// Impact or Urgency.
		/// </summary>
		public static Fenvolia.cSupport.Entities.Incident Get(string number, Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.Incident incident = null;
			Fenvolia.cSupport.Providers.IncidentProvider provider = null;

			using (provider = new Fenvolia.cSupport.Providers.IncidentProvider())
			{
				// The provider method takes the span before the number, the reverse of the public
				// signature.
				incident = provider.GetIncidentByNumber(loadSpan, number);
			}

			if (incident.LoadSpan.Parent.Load)
			{
				using (provider = new Fenvolia.cSupport.Providers.IncidentProvider())
				{
					incident.SetLoadingStatus(true);
					// Only the number was supplied, so the parent lookup uses the identifier that
					// the base read just returned.
					incident.Parent = provider.GetParent(incident.Identifier, loadSpan);
					incident.SetLoadingStatus(false);
				}
			}
			if (incident.LoadSpan.Schedule.Load)
			{
				incident.SetLoadingStatus(true);
				incident.Schedule = Fenvolia.cSupport.Services.ScheduleService.GetScheduleForBaseIncident(incident.LoadSpan.Schedule, incident);
				incident.SetLoadingStatus(false);
			}
			if (incident.LoadSpan.ImmediateChildren.Load)
			{
				incident.SetLoadingStatus(true);
				incident.ImmediateChildren = IncidentCollectionService.GetImmediateChildren(incident, incident.LoadSpan.ImmediateChildren);
				incident.SetLoadingStatus(false);
			}
			if (incident.LoadSpan.OtherCustomersToNotify.Load)
			{
				incident.SetLoadingStatus(true);
				incident.OtherCustomersToNotify = CustomerCollectionService.GetOthersToNotify(incident, incident.LoadSpan.OtherCustomersToNotify);
				incident.SetLoadingStatus(false);
			}
			if (incident.LoadSpan.OtherRepsToNotify.Load)
			{
				incident.SetLoadingStatus(true);
				incident.OtherRepsToNotify = SupportRepresentativeCollectionService.GetOthersToNotify(incident, incident.LoadSpan.OtherRepsToNotify);
				incident.SetLoadingStatus(false);
			}
			if (incident.LoadSpan.AllSlaMatrices.Load)
			{
				incident.SetLoadingStatus(true);
				incident.AllSlaMatrices = ServiceLevelAgreementMatrixCollectionService.GetMatricesForIncident(incident.LoadSpan.AllSlaMatrices, incident);
				incident.SetLoadingStatus(false);
			}
			if (incident.LoadSpan.Assets.Load)
			{
				incident.SetLoadingStatus(true);
				incident.Assets = AssetCollectionService.GetAssetsForWorkItem(incident, incident.LoadSpan.Assets);
				incident.SetLoadingStatus(false);
			}
			// Custom fields follow assets directly here; the four association loads that sit
			// between them in the identifier overload are absent.
			if (incident.LoadSpan.CustomFields.Load)
			{
				incident.SetLoadingStatus(true);
				incident.CustomFields = CustomFieldValueCollectionService.Get(incident, incident.LoadSpan.CustomFields);
				incident.SetLoadingStatus(false);
			}
			if (incident.LoadSpan.IncidentWorkflowGroups.Load)
			{
				Fenvolia.cSupport.EntityQuery query = new Fenvolia.cSupport.EntityQuery();
				query.SearchFilters.Add(new Fenvolia.cSupport.EntityQuery.SearchFilterCriteria("Incident.Identifier", Fenvolia.cSupport.EntityQuery.SearchFilterCondition.Is, incident.Identifier));

				incident.SetLoadingStatus(true);
				incident.IncidentWorkflowGroups = IncidentWorkflowGroupCollectionService.Get(query, incident.LoadSpan.IncidentWorkflowGroups);
				incident.SetLoadingStatus(false);
			}
			if (incident.LoadSpan.AssociatedConfigurationItems.Load)
			{
				incident.SetLoadingStatus(true);
				incident.AssociatedConfigurationItems = ConfigurationItemCollectionService.GetConfigurationItemsForContainer(incident, incident.LoadSpan.AssociatedConfigurationItems);
				incident.SetLoadingStatus(false);
			}
			if (incident.LoadSpan.PriorityTimelineEvents.Load)
			{
				incident.SetLoadingStatus(true);
				Fenvolia.cSupport.EntityQuery query = new Fenvolia.cSupport.EntityQuery();
				query.SearchFilters.Add(new Fenvolia.cSupport.EntityQuery.SearchFilterCriteria("Incident.Identifier", Fenvolia.cSupport.EntityQuery.SearchFilterCondition.Is, incident.Identifier));
				incident.PriorityTimelineEvents = Fenvolia.cSupport.Services.PriorityTimelineEventCollectionService.Get(query, incident.LoadSpan.PriorityTimelineEvents);
				incident.SetLoadingStatus(false);
			}
			if (incident.LoadSpan.CategoryTimelineEvents.Load)
			{
				incident.SetLoadingStatus(true);
				Fenvolia.cSupport.EntityQuery query = new Fenvolia.cSupport.EntityQuery();
				query.SearchFilters.Add(new Fenvolia.cSupport.EntityQuery.SearchFilterCriteria("Incident.Identifier", Fenvolia.cSupport.EntityQuery.SearchFilterCondition.Is, incident.Identifier));
				incident.CategoryTimelineEvents = Fenvolia.cSupport.Services.CategoryTimelineEventCollectionService.Get(query, incident.LoadSpan.CategoryTimelineEvents);
				incident.SetLoadingStatus(false);
			}
			if (incident.LoadSpan.StatusTimelineEvents.Load)
			{
				incident.SetLoadingStatus(true);
				Fenvolia.cSupport.EntityQuery query = new Fenvolia.cSupport.EntityQuery();
				query.SearchFilters.Add(new Fenvolia.cSupport.EntityQuery.SearchFilterCriteria("Incident.Identifier", Fenvolia.cSupport.EntityQuery.SearchFilterCondition.Is, incident.Identifier));
				incident.StatusTimelineEvents = Fenvolia.cSupport.Services.StatusTimelineEventCollectionService.Get(query, incident.LoadSpan.StatusTimelineEvents);
				incident.SetLoadingStatus(false);
			}
			if (incident.LoadSpan.AssigneeTimelineEvents.Load)
			{
				incident.SetLoadingStatus(true);
				Fenvolia.cSupport.EntityQuery query = new Fenvolia.cSupport.EntityQuery();
				query.SearchFilters.Add(new Fenvolia.cSupport.EntityQuery.SearchFilterCriteria("Incident.Identifier", Fenvolia.cSupport.EntityQuery.SearchFilterCondition.Is, incident.Identifier));
				incident.AssigneeTimelineEvents = Fenvolia.cSupport.Services.AssigneeTimelineEventCollectionService.Get(query, incident.LoadSpan.AssigneeTimelineEvents);
				incident.SetLoadingStatus(false);
			}

			// The reference-fill block matches the identifier overload from Assignee through
			// Status and stops there, so Impact and Urgency keep whatever the base read left in
			// them.
			if (incident.LoadSpan.Assignee.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded &&
				!incident.Assignee.IsNew && incident.LoadSpan.Assignee.LoadProperties)
			{
				Fenvolia.cSupport.Services.SupportRepresentativeService.Fill(incident.Assignee);
			}
			
			if (incident.LoadSpan.PreviousAssignee.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded &&
				!incident.PreviousAssignee.IsNew && incident.LoadSpan.PreviousAssignee.LoadProperties)
			{
				Fenvolia.cSupport.Services.SupportRepresentativeService.Fill(incident.PreviousAssignee);
			}

			if (incident.LoadSpan.Author.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded &&
				!incident.Author.IsNew && incident.LoadSpan.Author.LoadProperties)
			{
				Fenvolia.cSupport.Services.SupportRepresentativeService.Fill(incident.Author);
			}

			if (incident.LoadSpan.ModifiedBy.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded &&
				!incident.ModifiedBy.IsNew && incident.LoadSpan.ModifiedBy.LoadProperties)
			{
				Fenvolia.cSupport.Services.SupportRepresentativeService.Fill(incident.ModifiedBy);
			}

			if (incident.LoadSpan.ClosedBy.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded &&
				!incident.ClosedBy.IsNew && incident.LoadSpan.ClosedBy.LoadProperties)
			{
				Fenvolia.cSupport.Services.SupportRepresentativeService.Fill(incident.ClosedBy);
			}

			if (incident.LoadSpan.Customer.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded &&
				!incident.Customer.IsNew && incident.LoadSpan.Customer.LoadProperties)
			{
				Fenvolia.cSupport.Services.CustomerService.Fill(incident.Customer);
			}

			if (incident.LoadSpan.Company.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded &&
				!incident.Company.IsNew && incident.LoadSpan.Company.LoadProperties)
			{
				Fenvolia.cSupport.Services.CompanyService.Fill(incident.Company);
			}

			if (incident.LoadSpan.Category.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded &&
				!incident.Category.IsNew && incident.LoadSpan.Category.LoadProperties)
			{
				incident.Category = Fenvolia.cSupport.Services.CategoryService.Get(incident.Category.Identifier, incident.LoadSpan.Category);
			}

			if (incident.LoadSpan.Group.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded &&
				!incident.Group.IsNew && incident.LoadSpan.Group.LoadProperties)
			{
				Fenvolia.cSupport.Services.GroupService.Fill(incident.Group);
			}

			if (incident.LoadSpan.Template.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded &&
				!incident.Template.IsNew && incident.LoadSpan.Template.LoadProperties)
			{
				Fenvolia.cSupport.Services.IncidentTemplateService.Fill(incident.Template);
			}

			if (incident.LoadSpan.Status.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded &&
				!incident.Status.IsNew && incident.LoadSpan.Status.LoadProperties)
			{
				Fenvolia.cSupport.Services.IncidentStatusService.Fill(incident.Status);
			}

			return incident;
		}

		/// <summary>
		/// Fills an incident object the caller already holds, instead of creating a new one.
		/// Nothing happens unless the span's LoadProperties is set. The provider then fills the
		/// base columns. Each flagged related part is reloaded only when its span state is not
		/// Dirty, so a collection or reference the caller has edited but not saved keeps its
		/// in-memory value. Reference members such as Assignee or Customer are not filled here.
		/// </summary>
		internal static void Fill(Fenvolia.cSupport.Entities.Incident incident)
		{
			ValidateEntity(incident, "incident");

			if (incident.LoadSpan.LoadProperties)
			{
				Fenvolia.cSupport.Providers.IncidentProvider provider = null;

				using (provider = new Fenvolia.cSupport.Providers.IncidentProvider())
				{
					// provider.Fill writes the base columns into the existing object rather than
					// returning a new entity.
					provider.Fill(incident);
				}

				// The Dirty test protects unsaved edits. For example, if a caller replaced Parent
				// and then asked for a refresh, the new parent survives because its state is
				// Dirty.
				if (incident.LoadSpan.Parent.Load &&
					incident.LoadSpan.Parent.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					using (provider = new Fenvolia.cSupport.Providers.IncidentProvider())
					{
						incident.SetLoadingStatus(true);
						// GetParent is given the entity and the Parent sub-span here, while both
						// Get overloads pass an identifier and the full span.
						incident.Parent = provider.GetParent(incident, incident.LoadSpan.Parent);
						incident.SetLoadingStatus(false);
					}
				}
				if (incident.LoadSpan.Schedule.Load &&
					incident.LoadSpan.Schedule.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					incident.SetLoadingStatus(true);
					incident.Schedule = Fenvolia.cSupport.Services.ScheduleService.GetScheduleForBaseIncident(incident.LoadSpan.Schedule, incident);
					incident.SetLoadingStatus(false);
				}
				if (incident.LoadSpan.ImmediateChildren.Load &&
					incident.LoadSpan.ImmediateChildren.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					incident.SetLoadingStatus(true);
					incident.ImmediateChildren = IncidentCollectionService.GetImmediateChildren(incident, incident.LoadSpan.ImmediateChildren);
					incident.SetLoadingStatus(false);
				}
				if (incident.LoadSpan.OtherCustomersToNotify.Load &&
					incident.LoadSpan.OtherCustomersToNotify.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					incident.SetLoadingStatus(true);
					incident.OtherCustomersToNotify = CustomerCollectionService.GetOthersToNotify(incident, incident.LoadSpan.OtherCustomersToNotify);
					incident.SetLoadingStatus(false);
				}
				if (incident.LoadSpan.OtherRepsToNotify.Load &&
					incident.LoadSpan.OtherRepsToNotify.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					incident.SetLoadingStatus(true);
					incident.OtherRepsToNotify = SupportRepresentativeCollectionService.GetOthersToNotify(incident, incident.LoadSpan.OtherRepsToNotify);
					incident.SetLoadingStatus(false);
				}
				if (incident.LoadSpan.AllSlaMatrices.Load &&
					incident.LoadSpan.AllSlaMatrices.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					incident.SetLoadingStatus(true);
					incident.AllSlaMatrices = ServiceLevelAgreementMatrixCollectionService.GetMatricesForIncident(incident.LoadSpan.AllSlaMatrices, incident);
					incident.SetLoadingStatus(false);
				}
				if (incident.LoadSpan.RelatedProblem.Load &&
					incident.LoadSpan.RelatedProblem.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					incident.SetLoadingStatus(true);
					// As in Get, problems and changes are looked up through a stub Incident
					// carrying only the identifier.
					incident.RelatedProblem = Services.ProblemCollectionService.GetRelatedProblemsForIncident(new Fenvolia.cSupport.Entities.Incident(incident.Identifier), incident.LoadSpan.RelatedProblem);
					incident.SetLoadingStatus(false);
				}
				if (incident.LoadSpan.AssociatedChanges.Load &&
					incident.LoadSpan.AssociatedChanges.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					incident.SetLoadingStatus(true);
					incident.AssociatedChanges = ChangeCollectionService.GetIncidentAssociatedChanges(new Fenvolia.cSupport.Entities.Incident(incident.Identifier), incident.LoadSpan.AssociatedChanges);
					incident.SetLoadingStatus(false);
				}
				if (incident.LoadSpan.AssociatedPurchases.Load &&
					incident.LoadSpan.AssociatedPurchases.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					incident.SetLoadingStatus(true);
					incident.AssociatedPurchases = PurchaseCollectionService.GetEntityAssociatedPurchases(incident, incident.LoadSpan.AssociatedPurchases);
					incident.SetLoadingStatus(false);
				}
				if (incident.LoadSpan.Attachments.Load &&
					incident.LoadSpan.Attachments.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					incident.SetLoadingStatus(true);
					incident.Attachments = IncidentAttachmentCollectionService.Get(incident, incident.LoadSpan.Attachments);
					incident.SetLoadingStatus(false);
				}
				if (incident.LoadSpan.Assets.Load &&
					incident.LoadSpan.Assets.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					incident.SetLoadingStatus(true);
					incident.Assets = AssetCollectionService.GetAssetsForWorkItem(incident, incident.LoadSpan.Assets);
					incident.SetLoadingStatus(false);
				}
				if (incident.LoadSpan.CustomFields.Load &&
					incident.LoadSpan.CustomFields.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					incident.SetLoadingStatus(true);
					incident.CustomFields = CustomFieldValueCollectionService.Get(incident, incident.LoadSpan.CustomFields);
					incident.SetLoadingStatus(false);
				}
				if (incident.LoadSpan.IncidentWorkflowGroups.Load &&
					incident.LoadSpan.IncidentWorkflowGroups.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					Fenvolia.cSupport.EntityQuery query = new Fenvolia.cSupport.EntityQuery();
					query.SearchFilters.Add(new Fenvolia.cSupport.EntityQuery.SearchFilterCriteria("Incident.Identifier", Fenvolia.cSupport.EntityQuery.SearchFilterCondition.Is, incident.Identifier));

					incident.SetLoadingStatus(true);
					incident.IncidentWorkflowGroups = IncidentWorkflowGroupCollectionService.Get(query, incident.LoadSpan.IncidentWorkflowGroups);
					incident.SetLoadingStatus(false);
				}
				if (incident.LoadSpan.AssociatedConfigurationItems.Load &&
					incident.LoadSpan.AssociatedConfigurationItems.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					incident.SetLoadingStatus(true);
					incident.AssociatedConfigurationItems = ConfigurationItemCollectionService.GetConfigurationItemsForContainer(incident, incident.LoadSpan.AssociatedConfigurationItems);
					incident.SetLoadingStatus(false);
				}
				if (incident.LoadSpan.PriorityTimelineEvents.Load &&
					incident.LoadSpan.PriorityTimelineEvents.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					incident.SetLoadingStatus(true);
					Fenvolia.cSupport.EntityQuery query = new Fenvolia.cSupport.EntityQuery();
					query.SearchFilters.Add(new Fenvolia.cSupport.EntityQuery.SearchFilterCriteria("Incident.Identifier", Fenvolia.cSupport.EntityQuery.SearchFilterCondition.Is, incident.Identifier));
					incident.PriorityTimelineEvents = Fenvolia.cSupport.Services.PriorityTimelineEventCollectionService.Get(query, incident.LoadSpan.PriorityTimelineEvents);
					incident.SetLoadingStatus(false);
				}
				if (incident.LoadSpan.CategoryTimelineEvents.Load &&
					incident.LoadSpan.CategoryTimelineEvents.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					incident.SetLoadingStatus(true);
					Fenvolia.cSupport.EntityQuery query = new Fenvolia.cSupport.EntityQuery();
					query.SearchFilters.Add(new Fenvolia.cSupport.EntityQuery.SearchFilterCriteria("Incident.Identifier", Fenvolia.cSupport.EntityQuery.SearchFilterCondition.Is, incident.Identifier));
					incident.CategoryTimelineEvents = Fenvolia.cSupport.Services.CategoryTimelineEventCollectionService.Get(query, incident.LoadSpan.CategoryTimelineEvents);
					incident.SetLoadingStatus(false);
				}
				if (incident.LoadSpan.StatusTimelineEvents.Load &&
					incident.LoadSpan.StatusTimelineEvents.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					incident.SetLoadingStatus(true);
					Fenvolia.cSupport.EntityQuery query = new Fenvolia.cSupport.EntityQuery();
					query.SearchFilters.Add(new Fenvolia.cSupport.EntityQuery.SearchFilterCriteria("Incident.Identifier", Fenvolia.cSupport.EntityQuery.SearchFilterCondition.Is, incident.Identifier));
					incident.StatusTimelineEvents = Fenvolia.cSupport.Services.StatusTimelineEventCollectionService.Get(query, incident.LoadSpan.StatusTimelineEvents);
					incident.SetLoadingStatus(false);
				}
				if (incident.LoadSpan.AssigneeTimelineEvents.Load &&
					incident.LoadSpan.AssigneeTimelineEvents.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					incident.SetLoadingStatus(true);
					Fenvolia.cSupport.EntityQuery query = new Fenvolia.cSupport.EntityQuery();
					query.SearchFilters.Add(new Fenvolia.cSupport.EntityQuery.SearchFilterCriteria("Incident.Identifier", Fenvolia.cSupport.EntityQuery.SearchFilterCondition.Is, incident.Identifier));
					incident.AssigneeTimelineEvents = Fenvolia.cSupport.Services.AssigneeTimelineEventCollectionService.Get(query, incident.LoadSpan.AssigneeTimelineEvents);
					incident.SetLoadingStatus(false);
				}
			}
		}

		/// <summary>
		/// Convenience overload: saving with an empty prefix makes the audit entry exactly what
		/// AuditService.Audit produces.
		/// </summary>
		public static void Save(Fenvolia.cSupport.Entities.Incident incident)
		{
			Save(incident, string.Empty);
		}

		/// <summary>
		/// Persists a new or existing incident and every side effect of the change. Validation runs
		/// first and throws ArgumentException, ArgumentNullException or ArgumentOutOfRangeException
		/// naming the field. Then a pre-save copy of an existing incident is read, and one
		/// transaction covers the insert or update, acknowledgment, SLA matrix, timeline events,
		/// audit, route history, approvals, template, workflow dependencies and child collections.
		/// After the commit, derived values are reloaded, problem/change/purchase links are saved
		/// outside the transaction, and dirty span states are reset last. auditPrefix is prepended
		/// to the generated audit text.
		/// </summary>
		public static void Save(Fenvolia.cSupport.Entities.Incident incident, string auditPrefix)
		{
			#region Validation

			ValidateEntity(incident, "incident", false);

			#region LoadSpan

			// An incident with no dirty span member returns at once, so no validation runs,
			// nothing is written and span states are not reset.
			if (!incident.LoadSpan.IsDirty)
			{
				return;
			}

			#endregion

			// New incidents always get a duplicate-number check. An existing incident gets one
			// only when its Number is dirty, as set further down.
			bool checkForDuplicates = incident.IsNew;
			Fenvolia.cSupport.Entities.Incident duplicate = null;

			#region Identifier

			#endregion

			#region Guid

			// Every field section below follows one rule. For a new incident the field must have
			// been assigned, meaning its span state is Dirty. For any incident, a dirty value must
			// be valid. Guid.Empty counts as not valid.
			if (incident.IsNew && incident.LoadSpan.Guid.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "incident.Guid");
			}
			if (incident.LoadSpan.Guid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty &&
				incident.Guid == System.Guid.Empty)
			{
				throw new System.ArgumentOutOfRangeException("incident.Guid", incident.Guid, "The value is not valid.");
			}

			#endregion

			#region CreatedDate

			if (incident.IsNew && incident.LoadSpan.CreatedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "incident.CreatedDate");
			}
			// DateTime.MinValue and MaxValue are both rejected as values. A dirty CreatedDate must
			// therefore be a real date strictly between the two extremes.
			if (incident.LoadSpan.CreatedDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (incident.CreatedDate == System.DateTime.MinValue ||
					incident.CreatedDate == System.DateTime.MaxValue)
				{
					throw new System.ArgumentOutOfRangeException("incident.CreatedDate", incident.CreatedDate, "The value is not valid.");
				}
			}

			#endregion

			#region LastEscalationDate

			if (incident.IsNew && incident.LoadSpan.LastEscalationDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "incident.LastEscalationDate");
			}
			if (incident.LoadSpan.LastEscalationDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (incident.LastEscalationDate == System.DateTime.MinValue ||
					incident.LastEscalationDate == System.DateTime.MaxValue)
				{
					throw new System.ArgumentOutOfRangeException("incident.LastEscalationDate", incident.LastEscalationDate, "The value is not valid.");
				}
			}

			#endregion

			#region ModifiedDate

			// ModifiedDate and ModifiedBy are required on every save, not only on insert. Callers
			// must set both before saving an existing incident, or the save throws before anything
			// is written.
			if (incident.LoadSpan.ModifiedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "incident.ModifiedDate");
			}
			if (incident.LoadSpan.ModifiedDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (incident.ModifiedDate == System.DateTime.MinValue ||
					incident.ModifiedDate == System.DateTime.MaxValue)
				{
					throw new System.ArgumentOutOfRangeException("incident.ModifiedDate", incident.ModifiedDate, "The value is not valid.");
				}
			}

			#endregion

			#region Number

			if (incident.IsNew && incident.LoadSpan.Number.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "incident.Number");
			}
			if (incident.LoadSpan.Number.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (incident.Number == null)
				{
					throw new System.ArgumentNullException("incident.Number", "The parameter cannot be null.");
				}
				// A dirty number must be non-empty and pass UniqueNumberGenerator.IsValid. A null
				// number has already been rejected above with ArgumentNullException, so the two
				// checks yield different exception types.
				if (incident.Number == string.Empty ||
					!Fenvolia.Util.UniqueNumberGenerator.IsValid(incident.Number))
				{
					throw new System.ArgumentOutOfRangeException("incident.Number", incident.Number, "The value is not valid.");
				}
			}
			// A dirty number turns the duplicate check on even for an existing incident, so
			// renumbering cannot collide with another stored incident.
			if (incident.LoadSpan.Number.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				checkForDuplicates = true;
			}

			#endregion

			#region IssueDescription

			if (incident.IsNew && incident.LoadSpan.IssueDescription.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "incident.IssueDescription");
			}
			if (incident.LoadSpan.IssueDescription.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (incident.IssueDescription == null)
				{
					throw new System.ArgumentNullException("incident.IssueDescription", "The parameter cannot be null.");
				}
				if (incident.IssueDescription == string.Empty)
				{
					throw new System.ArgumentOutOfRangeException("incident.IssueDescription", incident.IssueDescription, "The value is not valid.");
				}
			}
			#endregion

			#region Priority

			// Priority and Source treat -1 as the invalid value. The "required" exception names
			// the parameter "Priority" or "Source" without the "incident." prefix that the range
			// exception uses, so code matching on ParamName sees two spellings.
			if (incident.IsNew && incident.LoadSpan.Priority.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "Priority");
			}
			if (incident.LoadSpan.Priority.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty &&
				incident.Priority == -1)
			{
				throw new System.ArgumentOutOfRangeException("incident.Priority", incident.Priority, "The value is not valid.");
			}

			#endregion

			#region Source

			if (incident.IsNew && incident.LoadSpan.Source.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "Source");
			}
			if (incident.LoadSpan.Source.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty &&
				incident.Source == -1)
			{
				throw new System.ArgumentOutOfRangeException("incident.Source", incident.Source, "The value is not valid.");
			}

			#endregion

			#region Assignee

			// A dirty assignee must be a non-null, already stored representative; an IsNew
			// representative is rejected as out of range.
			if (incident.IsNew && incident.LoadSpan.Assignee.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "Assignee");
			}
			if (incident.LoadSpan.Assignee.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (incident.Assignee == null)
				{
					throw new System.ArgumentNullException("incident.Assignee", "The parameter cannot be null.");
				}
				if (incident.Assignee.IsNew)
				{
					throw new System.ArgumentOutOfRangeException("incident.Assignee", incident.Assignee, "The value is not valid.");
				}
			}

			#endregion

			#region Author
			
			// Author is only checked for presence on new incidents; no value check is made.
			if (incident.IsNew && incident.LoadSpan.Author.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "Author");
			}

			#endregion

			#region ModifiedBy

			// ModifiedBy must be dirty on every save. Its value is not checked, but it later
			// supplies the audit owner and the acknowledgment's comparison rep.
			if (incident.LoadSpan.ModifiedBy.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "ModifiedBy");
			}

			#endregion

			#region Customer

			if (incident.IsNew && incident.LoadSpan.Customer.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "Customer");
			}
			if (incident.LoadSpan.Customer.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (incident.Customer == null)
				{
					throw new System.ArgumentNullException("incident.Customer", "The parameter cannot be null.");
				}
				if (incident.Customer.IsNew)
				{
					throw new System.ArgumentOutOfRangeException("incident.Customer", incident.Customer, "The value is not valid.");
				}
			}

			#endregion

			#region Status

			if (incident.IsNew && incident.LoadSpan.Status.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "Status");
			}
			if (incident.LoadSpan.Status.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (incident.Status == null)
				{
					throw new System.ArgumentNullException("incident.Status", "The parameter cannot be null.");
				}
				if (incident.Status.IsNew)
				{
					throw new System.ArgumentOutOfRangeException("incident.Status", incident.Status, "The value is not valid.");
				}
			}

			#endregion

			#region CustomFields
			// Only the collection reference is checked: a dirty CustomFields must not be null, but
			// it may be empty.
			if (incident.LoadSpan.CustomFields.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty &&
				incident.CustomFields == null)
			{
				throw new System.ArgumentNullException("incident.CustomFields", "The parameter cannot be null.");
			}
			#endregion
			#endregion

			// Everything after validation runs inside this try. Note that the old-incident read
			// and the audit object are built before BeginTransaction, so a failure there reaches
			// the catch with no transaction to roll back.
			try
			{
				// wasNew is captured before Insert runs, because the later steps need to know
				// whether this call created the row.
				bool wasNew = incident.IsNew;
				Fenvolia.cSupport.Entities.Incident oldIncident = null;

				// Status.Type is flagged on the incident being saved because the closed-status
				// tests, GenerateAcknowledgment and the approval branch all read
				// incident.Status.Type after this point.
				incident.LoadSpan.Status.Type.Load = true;
				if (!wasNew)
				{
					#region Load Old Incident Data

					// Builds a narrow span for reading the stored pre-save copy. The flags match
					// what later steps read from oldIncident: Priority, Assignee, Category and
					// Status for the change flags; Template for the re-apply test;
					// StaticEffectiveSla, IsPendingApproval and IsCurrentApprovalCycleAdHoc for
					// approvals; the CurrentAcknowledgment dates for GenerateAcknowledgment. The
					// SLA-related members are also flagged for the matrix save.
					Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan(false);
					// The old assignee is loaded only when the new one is dirty, since every later
					// comparison with oldIncident.Assignee is guarded by the same Dirty test.
					loadSpan.Assignee.Load = incident.LoadSpan.Assignee.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty;
					// The old template is loaded only when a real template was set in this save,
					// the same condition that guards ApplyTemplate below.
					loadSpan.Template.Load = incident.LoadSpan.Template.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && !incident.Template.IsNew;
					loadSpan.Status.Type.Load = true;
					loadSpan.Status.Label.Load = true;
					loadSpan.Customer.DisplayName.Load = true;
					loadSpan.Customer.Company.DisplayName.Load = true;
					loadSpan.Priority.Load = true;
					loadSpan.Category.ServiceLevelAgreement.Load = true;
					loadSpan.Category.Entry.Load = true;
					loadSpan.Customer.ServiceLevelAgreement.Load = true;
					loadSpan.Company.ServiceLevelAgreement.Load = true;
					loadSpan.CurrentSlaMatrix.EffectiveSla.Load = true;
					loadSpan.ClosedDate.Load = true;
					loadSpan.EffectiveSla.Load = true;
					loadSpan.IsPendingApproval.Load = true;
					loadSpan.IsCurrentApprovalCycleAdHoc.Load = true;
					loadSpan.StaticEffectiveSla.Load = true;
					loadSpan.CurrentAcknowledgment.AcknowledgmentDate.Load = true;
					loadSpan.CurrentAcknowledgment.RouteDate.Load = true;
					loadSpan.CurrentAcknowledgment.LastWarningSentDate.Load = true;
					// When custom fields changed, it is the incident being saved whose
					// custom-field span is widened to all properties plus each definition's
					// default value, not the old-copy span.
					if (incident.LoadSpan.CustomFields.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						incident.LoadSpan.CustomFields.LoadAllProperties();
						incident.LoadSpan.CustomFields.Definition.DefaultValue.Load = true;
					}

					// oldIncident is the stored state before this save; every "changed" test below
					// compares against it. For a new incident it stays null, and those tests
					// short-circuit on wasNew first.
					oldIncident = Get(incident.Identifier, loadSpan);

					#endregion
				}
				else if (incident.LoadSpan.Assignee.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty &&
						 !incident.Assignee.IsNew)
				{
					// A new incident with a real assignee needs RouteCount loaded, because the
					// route-history step below writes history for new incidents only when
					// RouteCount is above zero.
					incident.LoadSpan.RouteCount.Load = true;
				}

				// A new incident whose customer belongs to a stored company, but which has no
				// company of its own, inherits that company by identifier. For example, customer 7
				// of company 3 with no incident company saves with company 3.
				if (incident.IsNew &&
					!incident.Customer.IsNew &&
					!incident.Customer.Company.IsNew &&
					incident.Company.IsNew)
				{
					incident.Company = new Fenvolia.cSupport.Entities.Company(incident.Customer.Company.Identifier);
				}

				// A change to IsCourtesyTicket forces the ServiceContract span to Dirty, so any
				// step that tests the contract's dirty state treats the contract as changed in the
				// same save.
				if (incident.LoadSpan.IsCourtesyTicket.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					incident.LoadSpan.ServiceContract.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				// The audit row is created with identifier 0 and a full load span. Its Entry is
				// computed now, before the row is written, from the incident as it stands in
				// memory.
				Fenvolia.cSupport.Entities.IncidentAuditHistory audit = new Fenvolia.cSupport.Entities.IncidentAuditHistory(0, new Fenvolia.cSupport.Entities.LoadSpans.IncidentAuditHistoryLoadSpan(true));

				audit.CreatedDate = System.DateTime.Now;

				// With a prefix, the prefix is joined directly to the generated text. For example,
				// prefix "[Email] " and generated "- Changed Status." give "[Email] - Changed
				// Status.".
				audit.Entry = string.IsNullOrEmpty(auditPrefix)
					? AuditService.Audit(incident)
					: string.Format("{0}{1}", auditPrefix, AuditService.Audit(incident));

				Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan rLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan(false);
				rLoadSpan.DisplayName.Load = true;

				// Building the owner with a DisplayName span may throw. Any exception falls back
				// to a representative with identifier 0 so the save continues.
				try
				{
					audit.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative(incident.ModifiedBy.Identifier, rLoadSpan);
				}
				catch (System.Exception)
				{
					audit.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative(0, rLoadSpan);
				}

				// The transaction starts here and covers all work up to Commit, including the
				// services called after the provider block is disposed.
				Fenvolia.Data.Access.TransactionManager.BeginTransaction();

				Fenvolia.cSupport.Providers.IncidentProvider provider = null;
				using (provider = new Fenvolia.cSupport.Providers.IncidentProvider())
				{
					// Each change flag needs the member to be dirty and, for an existing incident,
					// to differ from the stored copy. Example: priority set to 3 when it was
					// already 3 gives priorityChanged false, so no priority timeline event is
					// written. References are compared with Equals.
					bool priorityChanged = incident.LoadSpan.Priority.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && (wasNew || incident.Priority != oldIncident.Priority);
					bool categoryChanged = incident.LoadSpan.Category.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && (wasNew || !incident.Category.Equals(oldIncident.Category));
					bool statusChanged = incident.LoadSpan.Status.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && (wasNew || !incident.Status.Equals(oldIncident.Status));
					bool assigneeChanged = incident.LoadSpan.Assignee.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && (wasNew || !incident.Assignee.Equals(oldIncident.Assignee));

					#region Perform Checks For Duplicates

					#region Number

					// The duplicate check asks the provider for another incident that matches this
					// one, reading it with an empty span. Number is flagged on the incident first
					// because the exception below reports it.
					if (checkForDuplicates)
					{
						incident.LoadSpan.Number.Load = true;
						Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan(false);
						duplicate = provider.GetDuplicateEntity(incident, loadSpan);
					}

					#endregion

					// A duplicate throws DuplicateEntryException carrying the number under the
					// "Number" key. The outer catch rolls the transaction back and rethrows it
					// unchanged.
					if (duplicate != null)
					{
						Fenvolia.Exceptions.DuplicateEntryException dEx = new Fenvolia.Exceptions.DuplicateEntryException("Duplicate entry found.");
						dEx.Parameters.Add("Number", incident.Number.ToString());
						throw dEx;
					}

					#endregion

					if (wasNew)
					{
						// set generated date here - use createdDate
						incident.GeneratedDate = incident.CreatedDate;

						// Insert writes the new row. The acknowledgment and SLA matrix are created
						// afterwards and need the incident to exist.
						provider.Insert(incident);

						GenerateAcknowledgment(incident, wasNew);

						// An SLA matrix is made only when an effective SLA applies. An incident
						// created already Closed gets its matrix saved and then closed at once,
						// stamped 0.01 seconds after ModifiedDate so the close sorts after the
						// creation.
						if (!incident.EffectiveSla.IsNew)
						{
							if (incident.Status.Type != Fenvolia.cSupport.Entities.IncidentStatusTypes.Closed)
							{
								incident.CurrentSlaMatrix = ServiceLevelAgreementMatrixService.Save(incident, string.Format("Incident created with "), incident.LastEscalationDate, true);
							}
							else
							{
								incident.CurrentSlaMatrix = ServiceLevelAgreementMatrixService.Save(incident, string.Format("Incident created with "), incident.LastEscalationDate, true);
								ServiceLevelAgreementMatrixService.Close(incident.CurrentSlaMatrix, "none", incident.ModifiedDate.AddSeconds(0.01), incident.Number, incident.Source, incident, System.DateTime.MinValue, true);
							}
							// A second write stores CurrentSlaMatrix and anything else the
							// acknowledgment and matrix steps changed after the insert.
							provider.Update(incident);
						}
					}
					else
					{
						// Existing incidents pass the stored copy, so the new acknowledgment can
						// keep or reset the previous route and warning dates; see
						// GenerateAcknowledgment.
						GenerateAcknowledgment(incident, wasNew, oldIncident);

						if (!incident.EffectiveSla.IsNew)
						{
							// For an existing incident the matrix service compares the incident
							// with the stored copy to decide the matrix to keep. The single Update
							// that follows then saves it.
							incident.CurrentSlaMatrix = ServiceLevelAgreementMatrixService.Save(incident, oldIncident);
						}

						provider.Update(incident);
					}

					// Timeline events are recorded after the row write, using change flags
					// computed before it.
					WorkItemService.RecordTimelineEvents(incident, priorityChanged, categoryChanged, statusChanged, assigneeChanged);

					audit.IncidentNumber = incident.Number;
					// The entry is saved only when it has content beyond the prefix. For example,
					// prefix "X" with an empty generated audit gives Entry "X", which equals the
					// prefix and is skipped.
					if (!string.IsNullOrEmpty(audit.Entry) &&
						audit.Entry != auditPrefix)
					{
						IncidentAuditHistoryService.Save(audit);
					}

					// The static effective SLA is stored after the write. The approval step below
					// compares the old stored value with the current EffectiveSla.
					provider.UpdateStaticEffectiveSla(incident);

					#region Route History
					// Route history is written when a real assignee is set. A new incident needs
					// RouteCount above zero, loaded earlier. An existing incident needs an
					// assignee different from the stored one, so reassigning to the same rep adds
					// nothing.
					if (incident.LoadSpan.Assignee.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty &&
						!incident.Assignee.IsNew)
					{
						if ((wasNew &&
							incident.RouteCount > 0) ||
							(!wasNew &&
							!incident.Assignee.Equals(oldIncident.Assignee)))
						{
							provider.AddIncidentRouteHistory(incident);
						}
					}
					#endregion

					provider.UpdateCustomFieldIdentifiers(incident);
				}

				// Approvals are re-evaluated only when enabled globally, and only for a new
				// incident or when the effective SLA now differs from the stored static one. A
				// pending cycle that was not ad hoc is cancelled on the old copy first. A pending
				// ad hoc cycle instead gets the new SLA's cycles appended; otherwise a fresh set
				// is started.
				if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Approvals.Enabled)
				{
					if (wasNew ||
						(!oldIncident.StaticEffectiveSla.Equals(incident.EffectiveSla)))
					{
						// ApprovalRequired on the effective SLA is flagged before it is read in
						// the test just below.
						incident.LoadSpan.EffectiveSla.ApprovalRequired.Load = true;
						if (!wasNew && oldIncident.IsPendingApproval && !oldIncident.IsCurrentApprovalCycleAdHoc)
						{
							// The three-argument CancelApproval is called with a null approver, so
							// it changes the status to the cycle's canceled status and records
							// "Effective SLA changed." as the comment.
							CancelApproval(oldIncident, null, "Effective SLA changed.");
						}

						if (incident.EffectiveSla.ApprovalRequired && incident.Status.Type != Fenvolia.cSupport.Entities.IncidentStatusTypes.Closed)
						{
							if (!wasNew && oldIncident.IsPendingApproval && oldIncident.IsCurrentApprovalCycleAdHoc)
							{
								AppendApprovals(incident);
							}
							else
							{
								InitiateApprovals(incident);
							}
						}
					}
				}

				// The parent link is written only when an incident is created with a dirty, stored
				// parent. A later parent change on an existing incident is not saved by this step.
				if (wasNew && incident.LoadSpan.Parent.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty &&
					!incident.Parent.IsNew)
				{
					IncidentRelationshipService.Save(incident);
				}

				// A template is applied on creation, or when an existing incident's template
				// changed to a different stored one. Applying it can change the hierarchy, so SLA
				// matrices and acknowledgments are regenerated for related incidents.
				if (incident.LoadSpan.Template.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty &&
					!incident.Template.IsNew)
				{
					if (wasNew || !incident.Template.Equals(oldIncident.Template))
					{
						IncidentTemplateService.ApplyTemplate(incident, wasNew);
						GenerateHierarchySlaMatricesAndAcknowledgments(incident);
					}
				}

				#region UpdateWorkflowDependencies
				// Runs only on a transition into Closed: a new incident created closed, or an
				// existing one whose stored status was not closed. Saving an incident that was
				// already closed does not repeat the workflow-dependency update.
				if (incident.LoadSpan.Status.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && !incident.Status.IsNew &&
					incident.Status.Type == Fenvolia.cSupport.Entities.IncidentStatusTypes.Closed)
				{
					if (wasNew || oldIncident.Status.Type != Fenvolia.cSupport.Entities.IncidentStatusTypes.Closed)
					{
						// A new provider is opened because the one used for the write above has
						// already been disposed.
						using (provider = new Fenvolia.cSupport.Providers.IncidentProvider())
						{
							provider.UpdateWorkflowDependencies(incident, true);
						}

						GenerateHierarchySlaMatricesAndAcknowledgments(incident);
					}
				}
				#endregion


				// Before custom field values are saved, each value's Container is reset to a stub
				// carrying the incident's identifier and number, so the values point at this
				// incident whatever object they held before.
				if (incident.LoadSpan.CustomFields.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					foreach (Fenvolia.cSupport.Entities.CustomFieldValue CFV in incident.CustomFields)
					{
						CFV.Container = new Fenvolia.cSupport.Entities.Incident(incident.Identifier);
						CFV.Container.Number = incident.Number;
					}
					CustomFieldValueService.SaveCustomFieldValues(incident);
				}

				// Each remaining child list is saved only when its span is Dirty, by its own
				// service, inside the same transaction.
				if (incident.LoadSpan.OtherCustomersToNotify.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					CustomerService.SaveOthersToNotify(incident);
				}
				if (incident.LoadSpan.OtherRepsToNotify.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					SupportRepresentativeService.SaveOthersToNotify(incident);
				}
				// Assets are saved whenever their span state is anything but None, so
				// loaded-but-unchanged assets are also written. SaveScheduledTicket requires Dirty
				// instead.
				if (incident.LoadSpan.Assets.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
				{
					AssetService.SaveAssetsForWorkItem(incident);
				}

				if (incident.LoadSpan.AssociatedConfigurationItems.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					ConfigurationItemService.SaveItemsForContainer(incident);
				}

				// One commit covers every write since BeginTransaction, including those made by
				// the services called above.
				Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Commit();
			}
			catch (System.Exception e)
			{
				// Rollback runs only when a transaction is open; failures before BeginTransaction
				// have none. The bare throw rethrows the original exception with its stack trace.
				if (Fenvolia.Data.Access.TransactionManager.InTransaction)
				{
					Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Rollback(e);
				}
				throw;
			}

			// After the commit, totals and children may have changed on the server. A fresh span
			// flags only those the caller had Loaded, so their values are brought up to date.
			Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan reloadSpan = new Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan(false);

			if (incident.LoadSpan.TotalTimeWorked.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
			{
				reloadSpan.TotalTimeWorked.Load = true;
			}

			if (incident.LoadSpan.ImmediateChildren.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
			{
				reloadSpan.ImmediateChildren.Load = true;
				// Merging the caller's ImmediateChildren sub-span makes the refreshed children
				// load to the same depth the caller originally asked for.
				reloadSpan.ImmediateChildren.Merge(incident.LoadSpan.ImmediateChildren);
			}

			// No read happens when neither member was flagged above.
			if (reloadSpan.Load)
			{
				Fenvolia.cSupport.Entities.Incident reloadIncident = Get(incident.Identifier, reloadSpan);

				// The refreshed values are copied inside a loading pair, the same way Get assigns
				// related members.
				incident.SetLoadingStatus(true);

				if (reloadIncident.LoadSpan.TotalTimeWorked.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
				{
					incident.TotalTimeWorked = reloadIncident.TotalTimeWorked;
				}

				if (reloadIncident.LoadSpan.ImmediateChildren.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
				{
					incident.ImmediateChildren = reloadIncident.ImmediateChildren;
				}

				incident.SetLoadingStatus(false);

				reloadIncident = null;
			}

			// Problem, change and purchase links are saved after the commit and outside the
			// transaction. If one of these calls fails, the incident row and everything before it
			// stay committed.
			if (incident.LoadSpan.RelatedProblem.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				SaveRelatedProblem(incident);
			}

			if (incident.LoadSpan.AssociatedChanges.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				SaveAssociatedChanges(incident);
			}

			if (incident.LoadSpan.AssociatedPurchases.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				SaveAssociatedPurchases(incident);
			}

			// Dirty span states are reset last, after every save step has run.
			ServiceBase.UpdateDirtyLoadSpanStatuses(incident.LoadSpan);
		}

		/// <summary>
		/// Saves a scheduled ticket as it is converted into a live one. Validation is the same as
		/// Save except for the CustomFields check. The transaction begins before the stored copy is
		/// read. The row is never inserted: it is written only through provider.Update when an
		/// effective SLA applies, plus UpdateStaticEffectiveSla. Approvals, the parent link and the
		/// template are applied whenever present rather than when changed. Service-contract usage
		/// is counted. No audit entry or acknowledgment is written.
		/// </summary>
		public static void SaveConvertedTicket(Fenvolia.cSupport.Entities.Incident incident)
		{
			#region Validation

			ValidateEntity(incident, "incident", false);

			#region LoadSpan

			if (!incident.LoadSpan.IsDirty)
			{
				return;
			}

			#endregion

			bool checkForDuplicates = incident.IsNew;
			Fenvolia.cSupport.Entities.Incident duplicate = null;

			#region Identifier

			#endregion

			#region Guid

			if (incident.IsNew && incident.LoadSpan.Guid.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "incident.Guid");
			}
			if (incident.LoadSpan.Guid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty &&
				incident.Guid == System.Guid.Empty)
			{
				throw new System.ArgumentOutOfRangeException("incident.Guid", incident.Guid, "The value is not valid.");
			}

			#endregion

			#region CreatedDate

			if (incident.IsNew && incident.LoadSpan.CreatedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "incident.CreatedDate");
			}
			if (incident.LoadSpan.CreatedDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (incident.CreatedDate == System.DateTime.MinValue ||
					incident.CreatedDate == System.DateTime.MaxValue)
				{
					throw new System.ArgumentOutOfRangeException("incident.CreatedDate", incident.CreatedDate, "The value is not valid.");
				}
			}

			#endregion

			#region LastEscalationDate

			if (incident.IsNew && incident.LoadSpan.LastEscalationDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "incident.LastEscalationDate");
			}
			if (incident.LoadSpan.LastEscalationDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (incident.LastEscalationDate == System.DateTime.MinValue ||
					incident.LastEscalationDate == System.DateTime.MaxValue)
				{
					throw new System.ArgumentOutOfRangeException("incident.LastEscalationDate", incident.LastEscalationDate, "The value is not valid.");
				}
			}

			#endregion

			#region ModifiedDate

			if (incident.LoadSpan.ModifiedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "incident.ModifiedDate");
			}
			if (incident.LoadSpan.ModifiedDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (incident.ModifiedDate == System.DateTime.MinValue ||
					incident.ModifiedDate == System.DateTime.MaxValue)
				{
					throw new System.ArgumentOutOfRangeException("incident.ModifiedDate", incident.ModifiedDate, "The value is not valid.");
				}
			}

			#endregion

			#region Number

			if (incident.IsNew && incident.LoadSpan.Number.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "incident.Number");
			}
			if (incident.LoadSpan.Number.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (incident.Number == null)
				{
					throw new System.ArgumentNullException("incident.Number", "The parameter cannot be null.");
				}
				if (incident.Number == string.Empty ||
					!Fenvolia.Util.UniqueNumberGenerator.IsValid(incident.Number))
				{
					throw new System.ArgumentOutOfRangeException("incident.Number", incident.Number, "The value is not valid.");
				}
			}
			if (incident.LoadSpan.Number.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				checkForDuplicates = true;
			}

			#endregion

			#region IssueDescription

			if (incident.IsNew && incident.LoadSpan.IssueDescription.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "incident.IssueDescription");
			}
			if (incident.LoadSpan.IssueDescription.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (incident.IssueDescription == null)
				{
					throw new System.ArgumentNullException("incident.IssueDescription", "The parameter cannot be null.");
				}
				if (incident.IssueDescription == string.Empty)
				{
					throw new System.ArgumentOutOfRangeException("incident.IssueDescription", incident.IssueDescription, "The value is not valid.");
				}
			}

			#endregion

			#region Priority

			if (incident.IsNew && incident.LoadSpan.Priority.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "Priority");
			}
			if (incident.LoadSpan.Priority.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty &&
				incident.Priority == -1)
			{
				throw new System.ArgumentOutOfRangeException("incident.Priority", incident.Priority, "The value is not valid.");
			}

			#endregion

			#region Source

			if (incident.IsNew && incident.LoadSpan.Source.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "Source");
			}
			if (incident.LoadSpan.Source.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty &&
				incident.Source == -1)
			{
				throw new System.ArgumentOutOfRangeException("incident.Source", incident.Source, "The value is not valid.");
			}

			#endregion

			#region Assignee

			if (incident.IsNew && incident.LoadSpan.Assignee.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "Assignee");
			}
			if (incident.LoadSpan.Assignee.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (incident.Assignee == null)
				{
					throw new System.ArgumentNullException("incident.Assignee", "The parameter cannot be null.");
				}
				if (incident.Assignee.IsNew)
				{
					throw new System.ArgumentOutOfRangeException("incident.Assignee", incident.Assignee, "The value is not valid.");
				}
			}

			#endregion

			#region Author

			if (incident.IsNew && incident.LoadSpan.Author.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "Author");
			}

			#endregion

			#region ModifiedBy

			if (incident.LoadSpan.ModifiedBy.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "ModifiedBy");
			}

			#endregion

			#region Customer

			if (incident.IsNew && incident.LoadSpan.Customer.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "Customer");
			}
			if (incident.LoadSpan.Customer.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (incident.Customer == null)
				{
					throw new System.ArgumentNullException("incident.Customer", "The parameter cannot be null.");
				}
				if (incident.Customer.IsNew)
				{
					throw new System.ArgumentOutOfRangeException("incident.Customer", incident.Customer, "The value is not valid.");
				}
			}

			#endregion

			#region Status

			if (incident.IsNew && incident.LoadSpan.Status.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "Status");
			}
			if (incident.LoadSpan.Status.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (incident.Status == null)
				{
					throw new System.ArgumentNullException("incident.Status", "The parameter cannot be null.");
				}
				if (incident.Status.IsNew)
				{
					throw new System.ArgumentOutOfRangeException("incident.Status", incident.Status, "The value is not valid.");
				}
			}

			#endregion

			#endregion

			try
			{
				// Here the transaction opens before the old-incident read, unlike Save, so a
				// failure while reading the stored copy is also rolled back.
				Fenvolia.Data.Access.TransactionManager.BeginTransaction();

				bool wasNew = incident.IsNew;
				Fenvolia.cSupport.Entities.Incident oldIncident = null;

				incident.LoadSpan.Status.Type.Load = true;
				if (!wasNew)
				{
					#region Load Old Incident Data

					// The stored copy needs only the four members that the change flags compare:
					// assignee, status, priority and category.
					Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan(false);
					loadSpan.Assignee.Load = true;
					loadSpan.Status.Load = true;
					loadSpan.Priority.Load = true;
					loadSpan.Category.Load = true;
					oldIncident = Get(incident.Identifier, loadSpan);

					#endregion
				}

				bool priorityChanged = incident.LoadSpan.Priority.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && (wasNew || incident.Priority != oldIncident.Priority);
				bool categoryChanged = incident.LoadSpan.Category.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && (wasNew || !incident.Category.Equals(oldIncident.Category));
				bool statusChanged = incident.LoadSpan.Status.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && (wasNew || !incident.Status.Equals(oldIncident.Status));
				bool assigneeChanged = incident.LoadSpan.Assignee.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && (wasNew || !incident.Assignee.Equals(oldIncident.Assignee));

				Fenvolia.cSupport.Providers.IncidentProvider provider = null;
				using (provider = new Fenvolia.cSupport.Providers.IncidentProvider())
				{
					#region Perform Checks For Duplicates

					#region Number

					if (checkForDuplicates)
					{
						incident.LoadSpan.Number.Load = true;
						Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan(false);
						duplicate = provider.GetDuplicateEntity(incident, loadSpan);
					}

					#endregion

					if (duplicate != null)
					{
						Fenvolia.Exceptions.DuplicateEntryException dEx = new Fenvolia.Exceptions.DuplicateEntryException("Duplicate entry found.");
						dEx.Parameters.Add("Number", incident.Number.ToString());
						throw dEx;
					}

					#endregion

					// The matrix message always names "Scheduled" as the old status. The new
					// status shows as its type name when its label is "Open", otherwise as "Label
					// (Type)". For example, label "Waiting" with type Open gives "...from
					// Scheduled to Waiting (Open) with".
					if (!incident.EffectiveSla.IsNew)
					{
						incident.CurrentSlaMatrix = ServiceLevelAgreementMatrixService.Save(incident,
							string.Format("SLA matrix created due to incident status change from {0} to {1} with",
							"Scheduled",
							incident.Status.Label.ToString() == "Open" ? incident.Status.Type.ToString() : string.Format("{0} ({1})", incident.Status.Label.ToString(), incident.Status.Type.ToString())),
							incident.LastEscalationDate,
							true);
						// The only row write for the incident itself in this method; it stores
						// CurrentSlaMatrix.
						provider.Update(incident);
					}

					provider.UpdateStaticEffectiveSla(incident);
				}

				#region Record Timeline Events
				WorkItemService.RecordTimelineEvents(incident, priorityChanged, categoryChanged, statusChanged, assigneeChanged);
				#endregion

				// When approvals are enabled, the SLA's ApprovalRequired is loaded and approvals
				// start if it is set. The one-argument InitiateApprovals then also skips closed
				// incidents.
				if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Approvals.Enabled)
				{
					incident.LoadSpan.EffectiveSla.ApprovalRequired.Load = true;
					if (incident.EffectiveSla.ApprovalRequired)
					{
						InitiateApprovals(incident);
					}
				}

				// A stored parent and a stored template are handled whenever present, not only
				// when dirty. The template is applied as if the incident were new, and hierarchy
				// matrices and acknowledgments are then regenerated.
				if (!incident.Parent.IsNew)
				{
					IncidentRelationshipService.Save(incident);
				}

				if (!incident.Template.IsNew)
				{
					IncidentTemplateService.ApplyTemplate(incident, true);
					GenerateHierarchySlaMatricesAndAcknowledgments(incident);
				}

				// Service-contract usage is counted only when contracts are on globally and for
				// incidents, the incident has a stored contract, and it is not closed.
				if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.UseServiceContracts &&
					Fenvolia.cSupport.Data.Proxy.Config.SysConfig.ServiceContract.UseWithIncidents &&
					!incident.ServiceContract.IsNew &&
					incident.Status.Type != Fenvolia.cSupport.Entities.IncidentStatusTypes.Closed)
				{
					// The contract members read just below are flagged before they are used.
					incident.LoadSpan.ServiceContract.UsedCount.Load = true;
					incident.LoadSpan.ServiceContract.ContractType.Load = true;
					incident.LoadSpan.ServiceContract.DurationCountType.Load = true;
					incident.LoadSpan.ServiceContract.Name.Load = true;

					// A use is counted only for contracts whose type is not Duration and whose
					// DurationCountType includes the Incidents bit. The contract is re-read with
					// the incident's contract span, UsedCount is raised by one, and it is saved as
					// modified by the incident's author.
					if (incident.ServiceContract.ContractType != Fenvolia.cSupport.Entities.ServiceContractType.Duration &&
						(incident.ServiceContract.DurationCountType & Fenvolia.cSupport.Entities.DurationCountType.Incidents) > 0)
					{
						Fenvolia.cSupport.Entities.ServiceContract sc = new Fenvolia.cSupport.Entities.ServiceContract(incident.ServiceContract.Identifier, incident.LoadSpan.ServiceContract);
						sc.UsedCount += 1;
						sc.ModifiedBy = new Fenvolia.cSupport.Entities.SupportRepresentative(incident.Author.Identifier);
						sc.ModifiedDate = System.DateTime.Now;
						ServiceContractService.Save(sc);
					}

					// An audit row is always added to the contract once the outer conditions hold,
					// even when no use was counted. Its entry embeds the HTML link built by
					// GetIncidentLink.
					ServiceContractAuditHistoryService.Save(new Fenvolia.cSupport.Entities.ServiceContractAuditHistory
					{
						CreatedDate = System.DateTime.Now,
						Entry = string.Format("- Service Contract applied to Incident {0}.",
							GetIncidentLink(incident)),
						Owner = new Fenvolia.cSupport.Entities.SupportRepresentative(incident.Author.Identifier),
						ServiceContract = new Fenvolia.cSupport.Entities.ServiceContract(incident.ServiceContract.Identifier)
					});
				}

				Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Commit();
			}
			catch (System.Exception e)
			{
				if (Fenvolia.Data.Access.TransactionManager.InTransaction)
				{
					Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Rollback(e);
				}
				throw;
			}

			// The post-commit reload and the link saves match Save, so the same notes on ordering
			// and on work done outside the transaction apply.
			Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan reloadSpan = new Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan(false);

			if (incident.LoadSpan.TotalTimeWorked.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
			{
				reloadSpan.TotalTimeWorked.Load = true;
			}

			if (incident.LoadSpan.ImmediateChildren.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
			{
				reloadSpan.ImmediateChildren.Load = true;
				reloadSpan.ImmediateChildren.Merge(incident.LoadSpan.ImmediateChildren);
			}

			if (reloadSpan.Load)
			{
				Fenvolia.cSupport.Entities.Incident reloadIncident = Get(incident.Identifier, reloadSpan);

				incident.SetLoadingStatus(true);

				if (reloadIncident.LoadSpan.TotalTimeWorked.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
				{
					incident.TotalTimeWorked = reloadIncident.TotalTimeWorked;
				}

				if (reloadIncident.LoadSpan.ImmediateChildren.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
				{
					incident.ImmediateChildren = reloadIncident.ImmediateChildren;
				}

				incident.SetLoadingStatus(false);

				reloadIncident = null;
			}

			if (incident.LoadSpan.RelatedProblem.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				SaveRelatedProblem(incident);
			}

			if (incident.LoadSpan.AssociatedChanges.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				SaveAssociatedChanges(incident);
			}

			if (incident.LoadSpan.AssociatedPurchases.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				SaveAssociatedPurchases(incident);
			}


			ServiceBase.UpdateDirtyLoadSpanStatuses(incident.LoadSpan);
		}

		/// <summary>
		/// Saves a scheduled ticket. Validation is the same as Save except for the CustomFields
		/// check. The stored copy also loads the whole Schedule, with start and close status
		/// labels, so the schedule audit can compare old and new. No SLA matrix or incident audit
		/// entry is created. The acknowledgment always uses the two-argument overload. Other reps,
		/// custom fields and the problem/change/purchase links are not saved. SaveSchedule runs
		/// inside the transaction.
		/// </summary>
		public static void SaveScheduledTicket(Fenvolia.cSupport.Entities.Incident incident)
		{
			#region Validation

			ValidateEntity(incident, "incident", false);

			#region LoadSpan

			if (!incident.LoadSpan.IsDirty)
			{
				return;
			}

			#endregion

			bool checkForDuplicates = incident.IsNew;
			Fenvolia.cSupport.Entities.Incident duplicate = null;

			#region Identifier

			#endregion

			#region Guid

			if (incident.IsNew && incident.LoadSpan.Guid.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "incident.Guid");
			}
			if (incident.LoadSpan.Guid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty &&
				incident.Guid == System.Guid.Empty)
			{
				throw new System.ArgumentOutOfRangeException("incident.Guid", incident.Guid, "The value is not valid.");
			}

			#endregion

			#region CreatedDate

			if (incident.IsNew && incident.LoadSpan.CreatedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "incident.CreatedDate");
			}
			if (incident.LoadSpan.CreatedDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (incident.CreatedDate == System.DateTime.MinValue ||
					incident.CreatedDate == System.DateTime.MaxValue)
				{
					throw new System.ArgumentOutOfRangeException("incident.CreatedDate", incident.CreatedDate, "The value is not valid.");
				}
			}

			#endregion

			#region LastEscalationDate

			if (incident.IsNew && incident.LoadSpan.LastEscalationDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "incident.LastEscalationDate");
			}
			if (incident.LoadSpan.LastEscalationDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (incident.LastEscalationDate == System.DateTime.MinValue ||
					incident.LastEscalationDate == System.DateTime.MaxValue)
				{
					throw new System.ArgumentOutOfRangeException("incident.LastEscalationDate", incident.LastEscalationDate, "The value is not valid.");
				}
			}

			#endregion

			#region ModifiedDate

			if (incident.LoadSpan.ModifiedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "incident.ModifiedDate");
			}
			if (incident.LoadSpan.ModifiedDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (incident.ModifiedDate == System.DateTime.MinValue ||
					incident.ModifiedDate == System.DateTime.MaxValue)
				{
					throw new System.ArgumentOutOfRangeException("incident.ModifiedDate", incident.ModifiedDate, "The value is not valid.");
				}
			}

			#endregion

			#region Number

			if (incident.IsNew && incident.LoadSpan.Number.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "incident.Number");
			}
			if (incident.LoadSpan.Number.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (incident.Number == null)
				{
					throw new System.ArgumentNullException("incident.Number", "The parameter cannot be null.");
				}
				if (incident.Number == string.Empty ||
					!Fenvolia.Util.UniqueNumberGenerator.IsValid(incident.Number))
				{
					throw new System.ArgumentOutOfRangeException("incident.Number", incident.Number, "The value is not valid.");
				}
			}
			if (incident.LoadSpan.Number.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				checkForDuplicates = true;
			}

			#endregion

			#region IssueDescription

			if (incident.IsNew && incident.LoadSpan.IssueDescription.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "incident.IssueDescription");
			}
			if (incident.LoadSpan.IssueDescription.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (incident.IssueDescription == null)
				{
					throw new System.ArgumentNullException("incident.IssueDescription", "The parameter cannot be null.");
				}
				if (incident.IssueDescription == string.Empty)
				{
					throw new System.ArgumentOutOfRangeException("incident.IssueDescription", incident.IssueDescription, "The value is not valid.");
				}
			}
			#endregion

			#region Priority

			if (incident.IsNew && incident.LoadSpan.Priority.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "Priority");
			}
			if (incident.LoadSpan.Priority.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty &&
				incident.Priority == -1)
			{
				throw new System.ArgumentOutOfRangeException("incident.Priority", incident.Priority, "The value is not valid.");
			}

			#endregion

			#region Source

			if (incident.IsNew && incident.LoadSpan.Source.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "Source");
			}
			if (incident.LoadSpan.Source.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty &&
				incident.Source == -1)
			{
				throw new System.ArgumentOutOfRangeException("incident.Source", incident.Source, "The value is not valid.");
			}

			#endregion

			#region Assignee

			if (incident.IsNew && incident.LoadSpan.Assignee.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "Assignee");
			}
			if (incident.LoadSpan.Assignee.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (incident.Assignee == null)
				{
					throw new System.ArgumentNullException("incident.Assignee", "The parameter cannot be null.");
				}
				if (incident.Assignee.IsNew)
				{
					throw new System.ArgumentOutOfRangeException("incident.Assignee", incident.Assignee, "The value is not valid.");
				}
			}

			#endregion

			#region Author

			if (incident.IsNew && incident.LoadSpan.Author.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "Author");
			}

			#endregion

			#region ModifiedBy

			if (incident.LoadSpan.ModifiedBy.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "ModifiedBy");
			}

			#endregion

			#region Customer

			if (incident.IsNew && incident.LoadSpan.Customer.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "Customer");
			}
			if (incident.LoadSpan.Customer.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (incident.Customer == null)
				{
					throw new System.ArgumentNullException("incident.Customer", "The parameter cannot be null.");
				}
				if (incident.Customer.IsNew)
				{
					throw new System.ArgumentOutOfRangeException("incident.Customer", incident.Customer, "The value is not valid.");
				}
			}

			#endregion

			#region Status

			if (incident.IsNew && incident.LoadSpan.Status.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "Status");
			}
			if (incident.LoadSpan.Status.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (incident.Status == null)
				{
					throw new System.ArgumentNullException("incident.Status", "The parameter cannot be null.");
				}
				if (incident.Status.IsNew)
				{
					throw new System.ArgumentOutOfRangeException("incident.Status", incident.Status, "The value is not valid.");
				}
			}

			#endregion
			#endregion

			try
			{
				bool wasNew = incident.IsNew;
				Fenvolia.cSupport.Entities.Incident oldIncident = null;

				incident.LoadSpan.Status.Type.Load = true;
				if (!wasNew)
				{
					#region Load Old Incident Data

					Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan(false);
					loadSpan.Assignee.Load = incident.LoadSpan.Assignee.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty;
					loadSpan.Template.Load = incident.LoadSpan.Template.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && !incident.Template.IsNew;
					loadSpan.Status.Type.Load = true;
					loadSpan.Status.Label.Load = true;
					loadSpan.Customer.DisplayName.Load = true;
					loadSpan.Customer.Company.DisplayName.Load = true;
					loadSpan.Priority.Load = true;
					loadSpan.Category.ServiceLevelAgreement.Load = true;
					loadSpan.Category.Entry.Load = true;
					loadSpan.Customer.ServiceLevelAgreement.Load = true;
					loadSpan.Company.ServiceLevelAgreement.Load = true;
					loadSpan.CurrentSlaMatrix.EffectiveSla.Load = true;
					loadSpan.ClosedDate.Load = true;
					// The full schedule and its status labels are loaded because SaveSchedule
					// passes oldIncident.Schedule to the schedule audit.
					loadSpan.Schedule.LoadAllProperties();
					loadSpan.Schedule.StartStatus.Label.Load = true;
					loadSpan.Schedule.CloseStatus.Label.Load = true;

					oldIncident = Get(incident.Identifier, loadSpan);

					#endregion
				}
				else if (incident.LoadSpan.Assignee.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty &&
						 !incident.Assignee.IsNew)
				{
					incident.LoadSpan.RouteCount.Load = true;
				}

				Fenvolia.Data.Access.TransactionManager.BeginTransaction();

				Fenvolia.cSupport.Providers.IncidentProvider provider = null;
				using (provider = new Fenvolia.cSupport.Providers.IncidentProvider())
				{
					bool priorityChanged = incident.LoadSpan.Priority.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && (wasNew || incident.Priority != oldIncident.Priority);
					bool categoryChanged = incident.LoadSpan.Category.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && (wasNew || !incident.Category.Equals(oldIncident.Category));
					bool statusChanged = incident.LoadSpan.Status.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && (wasNew || !incident.Status.Equals(oldIncident.Status));
					bool assigneeChanged = incident.LoadSpan.Assignee.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && (wasNew || !incident.Assignee.Equals(oldIncident.Assignee));

					#region Perform Checks For Duplicates

					#region Number

					if (checkForDuplicates)
					{
						incident.LoadSpan.Number.Load = true;
						Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan(false);
						duplicate = provider.GetDuplicateEntity(incident, loadSpan);
					}

					#endregion

					if (duplicate != null)
					{
						Fenvolia.Exceptions.DuplicateEntryException dEx = new Fenvolia.Exceptions.DuplicateEntryException("Duplicate entry found.");
						dEx.Parameters.Add("Number", incident.Number.ToString());
						throw dEx;
					}

					#endregion

					if (wasNew)
					{
						// A new scheduled ticket always starts with FollowupDate reset to
						// DateTime.MinValue, whatever the caller set.
						incident.FollowupDate = System.DateTime.MinValue;
						provider.Insert(incident);
					}
					else
					{
						provider.Update(incident);
					}

					#region Record Timeline Events
					// Timeline events run inside the provider block here, after the row write and
					// before the static SLA update.
					WorkItemService.RecordTimelineEvents(incident, priorityChanged, categoryChanged, statusChanged, assigneeChanged);
					#endregion

					provider.UpdateStaticEffectiveSla(incident);

					#region Route History
					if (incident.LoadSpan.Assignee.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty &&
						!incident.Assignee.IsNew)
					{
						if ((wasNew &&
							incident.RouteCount > 0) ||
							(!wasNew &&
							!incident.Assignee.Equals(oldIncident.Assignee)))
						{
							provider.AddIncidentRouteHistory(incident);
						}
					}
					#endregion
				}

				// The two-argument overload passes a blank incident, so previous acknowledgment
				// dates are never kept for scheduled tickets, even on update.
				GenerateAcknowledgment(incident, wasNew);

				if (incident.LoadSpan.OtherCustomersToNotify.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					CustomerService.SaveOthersToNotify(incident);
				}
				// Assets are written only when Dirty here, unlike Save, which writes them for any
				// state other than None.
				if (incident.LoadSpan.Assets.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					AssetService.SaveAssetsForWorkItem(incident);
				}

				if (incident.LoadSpan.AssociatedConfigurationItems.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					ConfigurationItemService.SaveItemsForContainer(incident);
				}

				// The schedule is written inside the transaction. Its failure therefore rolls back
				// the ticket row as well.
				SaveSchedule(incident, oldIncident, wasNew);

				Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Commit();
			}
			catch (System.Exception e)
			{
				if (Fenvolia.Data.Access.TransactionManager.InTransaction)
				{
					Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Rollback(e);
				}
				throw;
			}

			Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan reloadSpan = new Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan(false);

			if (incident.LoadSpan.TotalTimeWorked.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
			{
				reloadSpan.TotalTimeWorked.Load = true;
			}

			if (incident.LoadSpan.ImmediateChildren.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
			{
				reloadSpan.ImmediateChildren.Load = true;
				reloadSpan.ImmediateChildren.Merge(incident.LoadSpan.ImmediateChildren);
			}

			if (reloadSpan.Load)
			{
				Fenvolia.cSupport.Entities.Incident reloadIncident = Get(incident.Identifier, reloadSpan);

				incident.SetLoadingStatus(true);

				if (reloadIncident.LoadSpan.TotalTimeWorked.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
				{
					incident.TotalTimeWorked = reloadIncident.TotalTimeWorked;
				}

				if (reloadIncident.LoadSpan.ImmediateChildren.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
				{
					incident.ImmediateChildren = reloadIncident.ImmediateChildren;
				}

				incident.SetLoadingStatus(false);

				reloadIncident = null;
			}

			ServiceBase.UpdateDirtyLoadSpanStatuses(incident.LoadSpan);
		}

		/// <summary>
		/// Writes the incident's schedule when its span is dirty and adds a schedule audit entry. A
		/// schedule with ScheduleType 1 and a dirty StartDate also copies that StartDate into the
		/// incident's ConversionDate and updates the row. A schedule with no base incident is
		/// pointed at this incident before saving. isNew selects the audit comparison: against a
		/// blank Schedule for a new ticket, or against the stored copy's schedule otherwise.
		/// </summary>
		private static void SaveSchedule(Fenvolia.cSupport.Entities.Incident incident, Fenvolia.cSupport.Entities.Incident oldIncident, bool isNew)
		{
			if (incident.LoadSpan.Schedule.IsDirty)
			{
				// The recurring test is made before saving, on the dirty state as the caller left
				// it.
				bool isRecurringTicket = incident.Schedule.ScheduleType == 1 && incident.LoadSpan.Schedule.StartDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty;

				// Filling BaseIncident from the identifier ties the schedule to this incident
				// before ScheduleService.Save runs.
				if (incident.Schedule.BaseIncident.IsNew)
				{
					incident.Schedule.BaseIncident = new Fenvolia.cSupport.Entities.Incident(incident.Identifier);
				}

				Fenvolia.cSupport.Services.ScheduleService.Save(incident.Schedule);

				if (isRecurringTicket)
				{
					// ConversionDate takes the schedule's StartDate and is written with an extra
					// Update, since the main row write has already happened.
					incident.ConversionDate = incident.Schedule.StartDate;

					using (Fenvolia.cSupport.Providers.IncidentProvider provider = new Fenvolia.cSupport.Providers.IncidentProvider())
					{
						provider.Update(incident);
					}
				}

				SchedulingService service = new SchedulingService();

				if (isNew)
				{
					// A new scheduled ticket gets a ScheduleRelationship whose parent and child
					// are both this incident.
					ScheduleRelationshipService.Save(new Fenvolia.cSupport.Entities.ScheduleRelationship
					{
						Parent = new Fenvolia.cSupport.Entities.Incident(incident.Identifier),
						Child = new Fenvolia.cSupport.Entities.Incident(incident.Identifier)
					});

					service.AddScheduleAuditEntry(incident.Schedule, new Fenvolia.cSupport.Entities.Schedule(), incident);
				}
				else
				{
					service.AddScheduleAuditEntry(incident.Schedule, oldIncident.Schedule, incident);
				}
			}
		}

		/// <summary>
		/// Two-argument form: passes a freshly constructed Incident as the previous state. When
		/// that blank is IsNew, the date logic below stamps both route and warning dates with
		/// ModifiedDate.
		/// </summary>
		private static void GenerateAcknowledgment(Fenvolia.cSupport.Entities.Incident incident, bool isNew)
		{
			GenerateAcknowledgment(incident, isNew, new Fenvolia.cSupport.Entities.Incident());
		}

		/// <summary>
		/// Decides whether the incident needs a new acknowledgment for its assignee. The modifier
		/// (ModifiedBy) is compared with the assignee using == and !=. currentIncident is the
		/// stored pre-save copy, used only to carry over earlier acknowledgment dates. When a new
		/// acknowledgment is made, it is saved, set as CurrentAcknowledgment and written with a
		/// separate provider Update. Closed incidents never get one.
		/// </summary>
		private static void GenerateAcknowledgment(Fenvolia.cSupport.Entities.Incident incident, bool isNew, Fenvolia.cSupport.Entities.Incident currentIncident)
		{
			Fenvolia.cSupport.Entities.SupportRepresentative ticketRep = new Fenvolia.cSupport.Entities.SupportRepresentative(incident.ModifiedBy.Identifier);

			// Four triggers: a new Scheduled incident without a dirty schedule; an existing
			// Scheduled incident whose GeneratedDate changed; an existing incident reassigned to
			// someone other than the modifier; a new incident entered directly, from the end-user
			// desktop, or assigned to someone other than its creator.
			bool generatedChange = isNew && incident.Status.Type == Fenvolia.cSupport.Entities.IncidentStatusTypes.Scheduled && !incident.LoadSpan.Schedule.IsDirty;
			bool generatedDateChange = !isNew && incident.Status.Type == Fenvolia.cSupport.Entities.IncidentStatusTypes.Scheduled && incident.LoadSpan.GeneratedDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty;
			bool repChange = !isNew && incident.LoadSpan.Assignee.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && ticketRep != incident.Assignee;
			bool createRouteResp =
				isNew && (incident.Source == Fenvolia.cSupport.Entities.IncidentSource.DirectEntry ||
						  incident.Source == Fenvolia.cSupport.Entities.IncidentSource.EndUserDesktop ||
						  ticketRep != incident.Assignee);

			if (incident.Status.Type != Fenvolia.cSupport.Entities.IncidentStatusTypes.Closed &&
				(createRouteResp || repChange || generatedChange || generatedDateChange))
			{
				Fenvolia.cSupport.Entities.Acknowledgment gk = new Fenvolia.cSupport.Entities.Acknowledgment();

				gk.AcknowledgmentIncident = new Fenvolia.cSupport.Entities.Incident(incident.Identifier);
				gk.AcknowledgmentRep = new Fenvolia.cSupport.Entities.SupportRepresentative(incident.Assignee.Identifier);

				// Dates come from the previous acknowledgment only when the stored copy and its
				// acknowledgment both exist. If it was already acknowledged, both dates restart at
				// ModifiedDate. If only a warning had been sent, the old RouteDate is kept and the
				// warning date moves. Example: routed 09:00, warned 09:30, never acknowledged,
				// modified at 10:00 gives RouteDate 09:00 and LastWarningSentDate 10:00.
				if (!currentIncident.IsNew &&
					!currentIncident.CurrentAcknowledgment.IsNew)
				{
					if (currentIncident.CurrentAcknowledgment.AcknowledgmentDate != System.DateTime.MinValue)
					{
						gk.RouteDate = incident.ModifiedDate;
						gk.LastWarningSentDate = incident.ModifiedDate;
					}
					else if (currentIncident.CurrentAcknowledgment.LastWarningSentDate != System.DateTime.MinValue)
					{
						gk.RouteDate = currentIncident.CurrentAcknowledgment.RouteDate;
						gk.LastWarningSentDate = incident.ModifiedDate;
					}
					else
					{
						gk.RouteDate = incident.ModifiedDate;
						gk.LastWarningSentDate = incident.ModifiedDate;
					}
				}
				else
				{
					gk.RouteDate = incident.ModifiedDate;
					gk.LastWarningSentDate = incident.ModifiedDate;
				}

				AcknowledgmentService.Save(gk);

				// The saved acknowledgment becomes current and is written onto the incident row
				// with its own provider.
				incident.CurrentAcknowledgment = gk;

				using (Fenvolia.cSupport.Providers.IncidentProvider provider = new Fenvolia.cSupport.Providers.IncidentProvider())
				{
					provider.Update(incident);
				}
			}
			else if (incident.Status.Type != Fenvolia.cSupport.Entities.IncidentStatusTypes.Closed && !isNew && incident.LoadSpan.Assignee.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && ticketRep == incident.Assignee)
			{
				incident.CurrentAcknowledgment = new Fenvolia.cSupport.Entities.Acknowledgment();

				using (Fenvolia.cSupport.Providers.IncidentProvider provider = new Fenvolia.cSupport.Providers.IncidentProvider())
				{
					provider.Update(incident);
				}
			}
		}

		/// <summary>
		/// Public entry for the provider's workflow-dependency update. It then regenerates SLA
		/// matrices and acknowledgments across the incident's hierarchy, the same pair of steps
		/// Save runs when an incident closes.
		/// </summary>
		public static void UpdateWorkflowDependencies(Fenvolia.cSupport.Entities.Incident incident, bool validateDependancies)
		{
			ValidateEntity(incident, "incident");

			Fenvolia.cSupport.Providers.IncidentProvider provider = null;
			using (provider = new Fenvolia.cSupport.Providers.IncidentProvider())
			{
				provider.UpdateWorkflowDependencies(incident, validateDependancies);
			}

			GenerateHierarchySlaMatricesAndAcknowledgments(incident);
		}

		/// <summary>
		/// Brings every other incident in this incident's hierarchy in line after a change. The
		/// proxy returns the hierarchy's identifiers, which are reloaded with GenerateLoadSpan.
		/// Each related incident may then get an SLA matrix, an acknowledgment, approval changes
		/// and the service contract, and is written back only when something changed. Approval,
		/// acknowledgment and contract usage apply only to related incidents whose identifier is
		/// larger than this one's.
		/// </summary>
		public static void GenerateHierarchySlaMatricesAndAcknowledgments(Fenvolia.cSupport.Entities.Incident incident)
		{
			using (var srvc = new Fenvolia.cSupport.Data.Proxy.IncidentProxyService())
			{
				// GetRelatedIncidents with "hierarchy" returns a DataSet. Only the ID_INCIDENT
				// column of its first table is read.
				var incidentData = srvc.GetRelatedIncidents("hierarchy", incident.Identifier);
				string id = string.Empty;
				var ids = new System.Text.StringBuilder();

				// The contract members used for inheritance below are flagged before UsedCount is
				// read.
				incident.LoadSpan.ServiceContract.UsedCount.Load = true;
				incident.LoadSpan.ServiceContract.ContractType.Load = true;
				incident.LoadSpan.ServiceContract.DurationCountType.Load = true;
				incident.LoadSpan.ServiceContract.Name.Load = true;

				// UsedCount is read once and then counted up locally. With several related
				// incidents, each save writes the running total. Example: a stored count of 4 and
				// two qualifying incidents save 5 and then 6.
				int scUsedCount = incident.ServiceContract.UsedCount;
				
				foreach (System.Data.DataRow dr in incidentData.Tables[0].Rows)
				{
					id = dr["ID_INCIDENT"].ToString();

					// Skips this incident itself and blank values. Kept identifiers are joined as
					// "12, 15, ".
					if (id != incident.Identifier.ToString() && id != string.Empty)
						ids.AppendFormat("{0}, ", id);
				}

				// If the hierarchy holds only this incident, nothing is loaded or changed. The
				// return still disposes the proxy through its using block.
				if (ids.ToString() == string.Empty)
				{
					return;
				}

				var statuses = Fenvolia.cSupport.Entities.IncidentStatusTypes.None | Fenvolia.cSupport.Entities.IncidentStatusTypes.Open | Fenvolia.cSupport.Entities.IncidentStatusTypes.Closed | Fenvolia.cSupport.Entities.IncidentStatusTypes.Scheduled;
				// The trailing separator is cut at the last comma, so "12, 15, " becomes "12, 15".
				// The status mask covers None, Open, Closed and Scheduled, so incidents of every
				// listed status are returned.
				var incidents = IncidentCollectionService.GetByIds(GenerateLoadSpan(), statuses, ids.ToString().Substring(0, ids.ToString().LastIndexOf(",")));
				bool saveIncident = false;
				bool recordTimelineEvents = false;
				
				using (var iProv = new Fenvolia.cSupport.Providers.IncidentProvider())
				{
					foreach (var childIncident in incidents)
					{
						// Matrix work needs an effective SLA. A closed incident whose current
						// matrix exists with an empty ChangeMessage gets the CloseResetToOpen
						// event and a matrix saved relative to this incident. An incident with no
						// matrix at all gets an initial one, plus all four timeline events.
						if (!childIncident.EffectiveSla.IsNew)
						{
							if (childIncident.Status.Type == Fenvolia.cSupport.Entities.IncidentStatusTypes.Closed &&
								childIncident.CurrentSlaMatrix.ChangeMessage == string.Empty &&
								!childIncident.CurrentSlaMatrix.IsNew)
							{
								childIncident.EscalationEvent = Fenvolia.cSupport.Entities.EscalationEvents.CloseResetToOpen;
								childIncident.CurrentSlaMatrix = ServiceLevelAgreementMatrixService.Save(childIncident, incident);
							}
							else if (childIncident.CurrentSlaMatrix.IsNew)
							{
								childIncident.CurrentSlaMatrix = ServiceLevelAgreementMatrixService.Save(childIncident, string.Format("Incident created with "),
								childIncident.LastEscalationDate, true);

								saveIncident = true;
								recordTimelineEvents = true;

								// Record initial timeline events if current info hasn't already been recorded
								WorkItemService.RecordTimelineEvents(childIncident, true, true, true, true);
							}
						}

						// The identifier guard limits acknowledgments to open related incidents
						// numbered above this one. The new acknowledgment sets only RouteDate,
						// from the related incident's ModifiedDate.
						if (childIncident.Status.Type != Fenvolia.cSupport.Entities.IncidentStatusTypes.Closed && incident.Identifier < childIncident.Identifier)
						{
							var gk = new Fenvolia.cSupport.Entities.Acknowledgment();
							gk.AcknowledgmentIncident = new Fenvolia.cSupport.Entities.Incident(childIncident.Identifier);
							gk.AcknowledgmentRep = new Fenvolia.cSupport.Entities.SupportRepresentative(childIncident.Assignee.Identifier);
							gk.RouteDate = childIncident.ModifiedDate;

							AcknowledgmentService.Save(gk);

							childIncident.CurrentAcknowledgment = gk;
							saveIncident = true;
						}

						// With approvals on, and the same identifier guard: a closed related
						// incident with a pending approval has it cancelled with an empty rep and
						// no comment; an open one whose SLA requires approval has approvals
						// started.
						if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Approvals.Enabled)
						{
							if (childIncident.Status.Type == Fenvolia.cSupport.Entities.IncidentStatusTypes.Closed &&
								childIncident.IsPendingApproval && incident.Identifier < childIncident.Identifier)
							{
								CancelApproval(childIncident, new Fenvolia.cSupport.Entities.SupportRepresentative(), "");
							}
							else if (childIncident.Status.Type != Fenvolia.cSupport.Entities.IncidentStatusTypes.Closed &&
									 childIncident.EffectiveSla.ApprovalRequired &&
									 incident.Identifier < childIncident.Identifier)
							{
								InitiateApprovals(childIncident);
							}
						}

						// An open related incident without a contract inherits this incident's
						// contract. Usage is counted under the same contract-type and
						// Incidents-bit rule as SaveConvertedTicket, and an audit row links the
						// related incident.
						if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.UseServiceContracts &&
							Fenvolia.cSupport.Data.Proxy.Config.SysConfig.ServiceContract.UseWithIncidents &&
							!incident.ServiceContract.IsNew &&
							childIncident.Status.Type != Fenvolia.cSupport.Entities.IncidentStatusTypes.Closed &&
							childIncident.ServiceContract.IsNew)
						{
							childIncident.ServiceContract = new Fenvolia.cSupport.Entities.ServiceContract(incident.ServiceContract.Identifier);
							saveIncident = true;

							if (incident.ServiceContract.ContractType != Fenvolia.cSupport.Entities.ServiceContractType.Duration &&
								(incident.ServiceContract.DurationCountType & Fenvolia.cSupport.Entities.DurationCountType.Incidents) > 0)
							{
								var sc = new Fenvolia.cSupport.Entities.ServiceContract(incident.ServiceContract.Identifier);
								scUsedCount++;
								sc.UsedCount = scUsedCount;
								sc.ModifiedBy = new Fenvolia.cSupport.Entities.SupportRepresentative(incident.Author.Identifier);
								sc.ModifiedDate = System.DateTime.Now;
								ServiceContractService.Save(sc);
							}

							ServiceContractAuditHistoryService.Save(new Fenvolia.cSupport.Entities.ServiceContractAuditHistory
							{
								CreatedDate = System.DateTime.Now,
								Entry = string.Format("- Service Contract applied to Incident {0}.",
									GetIncidentLink(childIncident)),
								Owner = new Fenvolia.cSupport.Entities.SupportRepresentative(incident.Author.Identifier),
								ServiceContract = new Fenvolia.cSupport.Entities.ServiceContract(childIncident.ServiceContract.Identifier)
							});
						}

						// The write happens only when an acknowledgment, matrix or contract was
						// set. The static SLA is updated only after an initial matrix was made.
						if (saveIncident)
						{
							iProv.Update(childIncident);
						}

						if (recordTimelineEvents)
						{
							iProv.UpdateStaticEffectiveSla(childIncident);
						}

						// Both flags are cleared at the end of each pass so one related incident's
						// changes never cause a write for the next.
						saveIncident = false;
						recordTimelineEvents = false;
					}
				}
			}
		}

		/// <summary>
		/// Builds the span used to reload hierarchy incidents: the default span from
		/// IncidentLoadSpan(true), plus nested members. The loop above reads several of them: the
		/// effective SLA with all properties (for ApprovalRequired),
		/// CurrentSlaMatrix.ChangeMessage, Status.Type, ServiceContract, Assignee and ModifiedDate.
		/// Removing a flag here can change what that loop sees.
		/// </summary>
		private static Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan GenerateLoadSpan()
		{
			var loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan(true);
			loadSpan.Group.Name.Load = true;
			loadSpan.Assignee.Location.Load = true;
			loadSpan.Assignee.DisplayName.Load = true;
			loadSpan.Assignee.DefaultGroup.Name.Load = true;
			loadSpan.Author.DisplayName.Load = true;
			loadSpan.ModifiedBy.DisplayName.Load = true;
			loadSpan.Parent.Number.Load = true;
			loadSpan.Parent.IssueDescription.Load = true;
			loadSpan.ImmediateChildren.Number.Load = true;
			loadSpan.ImmediateChildren.IssueDescription.Load = true;
			loadSpan.EffectiveSla.LoadAllProperties();
			loadSpan.Customer.DisplayName.Load = true;
			loadSpan.Customer.CustomerID.Load = true;
			loadSpan.Customer.EmailAddress.Load = true;
			loadSpan.Customer.Location.Load = true;
			loadSpan.Customer.Department.Load = true;
			loadSpan.Customer.Phone.Load = true;
			loadSpan.Customer.Source.Load = true;
			loadSpan.Customer.SynchronizationKey.Load = true;
			loadSpan.Customer.Company.DisplayName.Load = true;
			loadSpan.Template.DisplayCallScript.Load = true;
			loadSpan.Template.AutoClose.Load = true;
			loadSpan.Template.Name.Load = true;
			loadSpan.Category.CallScript.Load = true;
			loadSpan.ChangeMessage.Load = true;
			loadSpan.AutoRouteLevel.Load = true;
			loadSpan.EscalationEvent.Load = true;
			loadSpan.Category.ServiceLevelAgreement.Name.Load = true;
			loadSpan.Customer.ServiceLevelAgreement.Name.Load = true;
			loadSpan.Company.ServiceLevelAgreement.Name.Load = true;
			loadSpan.SlaClosureNotificationStatus.Load = true;
			loadSpan.CurrentSlaMatrix.NextEscalationDate.Load = true;
			loadSpan.CurrentSlaMatrix.NextEscalationEvent.Load = true;
			loadSpan.CurrentSlaMatrix.EscalationCount.Load = true;
			loadSpan.CurrentSlaMatrix.EscalationType.Load = true;
			loadSpan.CurrentSlaMatrix.EffectiveSla.Name.Load = true;
			loadSpan.CurrentSlaMatrix.ChangeMessage.Load = true;
			loadSpan.AllSlaMatrices.EscalationCount.Load = true;
			loadSpan.AllSlaMatrices.ClosureActual.Load = true;
			loadSpan.AllSlaMatrices.EffectiveSla.Name.Load = true;
			loadSpan.AllSlaMatrices.EscalationType.Load = true;
			loadSpan.MissedEmergencyEscalationsCount.Load = true;
			loadSpan.EffectiveSla.Name.Load = true;
			loadSpan.Source.Load = true;
			loadSpan.Number.Load = true;
			loadSpan.Status.Load = true;
			loadSpan.Status.Type.Load = true;
			loadSpan.ServiceContract.Load = true;

			return loadSpan;
		}

		/// <summary>
		/// Validates the incident, then asks the provider to remove its route history.
		/// </summary>
		public static void ClearIncidentRouteHistory(Fenvolia.cSupport.Entities.Incident incident)
		{
			ValidateEntity(incident, "incident");

			using (Fenvolia.cSupport.Providers.IncidentProvider provider = new Fenvolia.cSupport.Providers.IncidentProvider())
			{
				provider.ClearIncidentRouteHistory(incident);
			}
		}

		/// <summary>
		/// Refreshes TotalTimeWorked on the caller's object by re-reading only that member from
		/// storage and copying it within a loading pair.
		/// </summary>
		public static void UpdateTotalTimeWorked(Fenvolia.cSupport.Entities.Incident currentIncident)
		{
			// A new incident has no stored work history to total (the page refreshes its history
			// before the first save).
			if (currentIncident.IsNew)
			{
				return;
			}

			Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan(false);
			loadSpan.TotalTimeWorked.Load = true;
			Fenvolia.cSupport.Entities.Incident incident = IncidentService.Get(currentIncident.Identifier, loadSpan);

			currentIncident.SetLoadingStatus(true);
			currentIncident.TotalTimeWorked = incident.TotalTimeWorked;
			currentIncident.SetLoadingStatus(false);
		}

		/// <summary>
		/// Passes both incidents to the provider's CopyIncidentData without validation.
		/// </summary>
		public static void CopyIncidentData(Fenvolia.cSupport.Entities.Incident parent, Fenvolia.cSupport.Entities.Incident child)
		{
			using (Fenvolia.cSupport.Providers.IncidentProvider provider = new Fenvolia.cSupport.Providers.IncidentProvider())
			{
				provider.CopyIncidentData(parent, child);
			}
		}

		/// <summary>
		/// Builds an HTML anchor to the incident page under the configured
		/// TechClientURLVirtualPath, with the identifier and number as query values and the number
		/// as link text. For identifier 42 and number "N1", the href ends in
		/// Incident/default.aspx?ID=42&amp;Number=N1. The onclick opens it in a new window and
		/// returns false so the href itself is not followed.
		/// </summary>
		public static string GetIncidentLink(Fenvolia.cSupport.Entities.Incident incident)
		{
			return string.Format("<a onclick=\"window.open('{0}Incident/default.aspx?ID={1}&Number={2}'); return false;\" href=\"{0}Incident/default.aspx?ID={1}&Number={2}\">{2}</a>", Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.TechClientURLVirtualPath, incident.Identifier.ToString(), incident.Number);
		}

		/// <summary>
		/// Makes the stored problem links match incident.RelatedProblem through a two-way
		/// difference. Stored links missing from the list are removed; list items missing from the
		/// stored links are added. For example, stored {P1, P2} and current {P2, P3} remove P1, add
		/// P3 and leave P2 alone. Each removal and addition writes a problem audit row. Membership
		/// uses the collections' Contains.
		/// </summary>
		public static void SaveRelatedProblem(Fenvolia.cSupport.Entities.Incident incident)
		{
			// The stored side is read with the incident's own RelatedProblem sub-span, so both
			// sides are loaded to the same depth.
			Fenvolia.cSupport.Entities.Collections.ProblemCollection oldCollection = ProblemCollectionService.GetRelatedProblemsForIncident(incident, incident.LoadSpan.RelatedProblem);
			Fenvolia.cSupport.Entities.Collections.ProblemCollection removeCollection = new Fenvolia.cSupport.Entities.Collections.ProblemCollection();
			// Removals are gathered first into their own collection, because oldCollection is
			// edited during the removal pass.
			foreach (Fenvolia.cSupport.Entities.Problem propProblem in oldCollection)
			{
				if (!incident.RelatedProblem.Contains(propProblem))
				{
					removeCollection.Add(propProblem);
				}
			}

			foreach (Fenvolia.cSupport.Entities.Problem problem in removeCollection)
			{
				// If this incident is the problem's source (compared with ==), the source is
				// cleared on a stub problem before the link is deleted.
				if (incident == problem.SourceIncident)
				{
					Fenvolia.cSupport.Services.WorkItemService.ClearSourceIncident(new Fenvolia.cSupport.Entities.Problem(problem.Identifier));
				}

				ProblemService.DeleteRelatedIncident(problem, incident);
				// Removing the problem from oldCollection makes the addition pass compare against
				// the links that remain after removals.
				oldCollection.Remove(problem);

				Fenvolia.cSupport.Entities.ProblemAuditHistory pAH = new Fenvolia.cSupport.Entities.ProblemAuditHistory();
				// The audit owner falls back to identifier 0 if building the modifier
				// representative throws. The entry is dated with ModifiedDate and names the
				// incident number.
				try
				{
					pAH.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative(incident.ModifiedBy.Identifier, incident.LoadSpan.ModifiedBy);
				}
				catch (System.Exception)
				{
					pAH.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative(0, incident.LoadSpan.ModifiedBy);
				}
				pAH.CreatedDate = incident.ModifiedDate;
				pAH.Entry = string.Format("- Removed from Associated Incidents: {0}.", incident.Number);
				pAH.ProblemNumber = problem.Number;
				Fenvolia.cSupport.Services.ProblemAuditHistoryService.Save(pAH);
			}

			// Additions are list items not stored before. Each is linked through ProblemService
			// and audited in the same way.
			foreach (Fenvolia.cSupport.Entities.Problem propProblem in incident.RelatedProblem)
			{
				if (!oldCollection.Contains(propProblem))
				{
					ProblemService.SaveRelatedIncident(propProblem, incident);

					Fenvolia.cSupport.Entities.ProblemAuditHistory pAH = new Fenvolia.cSupport.Entities.ProblemAuditHistory();
					try
					{
						pAH.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative(incident.ModifiedBy.Identifier, incident.LoadSpan.ModifiedBy);
					}
					catch (System.Exception)
					{
						pAH.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative(0, incident.LoadSpan.ModifiedBy);
					}
					pAH.CreatedDate = incident.ModifiedDate;
					pAH.Entry = string.Format("- Added to Associated Incidents: {0}.", incident.Number);
					pAH.ProblemNumber = propProblem.Number;
					Fenvolia.cSupport.Services.ProblemAuditHistoryService.Save(pAH);
				}
			}
		}

		/// <summary>
		/// Same two-way difference as SaveRelatedProblem, applied to associated changes: stored
		/// links not in incident.AssociatedChanges are removed, new ones are added, and every step
		/// writes a change audit row.
		/// </summary>
		private static void SaveAssociatedChanges(Fenvolia.cSupport.Entities.Incident incident)
		{
			Fenvolia.cSupport.Entities.Collections.ChangeCollection oldCollection = ChangeCollectionService.GetIncidentAssociatedChanges(incident, incident.LoadSpan.AssociatedChanges);
			Fenvolia.cSupport.Entities.Collections.ChangeCollection removeCollection = new Fenvolia.cSupport.Entities.Collections.ChangeCollection();
			foreach (Fenvolia.cSupport.Entities.Change propChange in oldCollection)
			{
				if (!incident.AssociatedChanges.Contains(propChange))
				{
					removeCollection.Add(propChange);
				}
			}

			foreach (Fenvolia.cSupport.Entities.Change change in removeCollection)
			{
				// The change's source is cleared on a stub Change when this incident is that
				// source.
				if (incident == change.SourceIncident)
				{
					Fenvolia.cSupport.Services.WorkItemService.ClearSourceIncident(new Fenvolia.cSupport.Entities.Change(change.Identifier));
				}

				ChangeService.RemoveRelatedIncident(change, incident);
				oldCollection.Remove(change);

				Fenvolia.cSupport.Entities.ChangeAuditHistory cAH = new Fenvolia.cSupport.Entities.ChangeAuditHistory();
				try
				{
					cAH.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative(incident.ModifiedBy.Identifier, incident.LoadSpan.ModifiedBy);
				}
				catch (System.Exception)
				{
					cAH.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative(0, incident.LoadSpan.ModifiedBy);
				}
				cAH.CreatedDate = incident.ModifiedDate;
				cAH.Entry = string.Format("- Removed from Associated Incidents: {0}.", incident.Number);
				cAH.ChangeNumber = change.Number;
				Fenvolia.cSupport.Services.ChangeAuditHistoryService.Save(cAH);
			}

			foreach (Fenvolia.cSupport.Entities.Change propChange in incident.AssociatedChanges)
			{
				if (!oldCollection.Contains(propChange))
				{
					ChangeService.SaveRelatedIncident(propChange, incident);

					Fenvolia.cSupport.Entities.ChangeAuditHistory cAH = new Fenvolia.cSupport.Entities.ChangeAuditHistory();
					try
					{
						cAH.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative(incident.ModifiedBy.Identifier, incident.LoadSpan.ModifiedBy);
					}
					catch (System.Exception)
					{
						cAH.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative(0, incident.LoadSpan.ModifiedBy);
					}
					cAH.CreatedDate = incident.ModifiedDate;
					cAH.Entry = string.Format("- Added to Associated Incidents: {0}.", incident.Number);
					cAH.ChangeNumber = propChange.Number;
					Fenvolia.cSupport.Services.ChangeAuditHistoryService.Save(cAH);
				}
			}
		}

		/// <summary>
		/// Same two-way difference for associated purchases, writing purchase audit rows. The
		/// source is cleared through WorkItemService.ClearPurchaseSource with both the incident and
		/// the purchase instead of a stub.
		/// </summary>
		private static void SaveAssociatedPurchases(Fenvolia.cSupport.Entities.Incident incident)
		{
			Fenvolia.cSupport.Entities.Collections.PurchaseCollection oldCollection = PurchaseCollectionService.GetEntityAssociatedPurchases(incident, incident.LoadSpan.AssociatedPurchases);
			Fenvolia.cSupport.Entities.Collections.PurchaseCollection removeCollection = new Fenvolia.cSupport.Entities.Collections.PurchaseCollection();
			foreach (Fenvolia.cSupport.Entities.Purchase propPurchase in oldCollection)
			{
				if (!incident.AssociatedPurchases.Contains(propPurchase))
				{
					removeCollection.Add(propPurchase);
				}
			}

			foreach (Fenvolia.cSupport.Entities.Purchase purchase in removeCollection)
			{
				if (incident == purchase.SourceIncident)
				{
					Fenvolia.cSupport.Services.WorkItemService.ClearPurchaseSource(incident, purchase);
				}

				PurchaseService.RemoveAssociatedIncident(purchase, incident);
				oldCollection.Remove(purchase);

				Fenvolia.cSupport.Entities.PurchaseAuditHistory pAH = new Fenvolia.cSupport.Entities.PurchaseAuditHistory();
				try
				{
					pAH.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative(incident.ModifiedBy.Identifier, incident.LoadSpan.ModifiedBy);
				}
				catch (System.Exception)
				{
					pAH.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative(0, incident.LoadSpan.ModifiedBy);
				}
				pAH.CreatedDate = incident.ModifiedDate;
				pAH.Entry = string.Format("- Removed from Associated Incidents: {0}.", incident.Number);
				pAH.PurchaseNumber = purchase.Number;
				PurchaseAuditHistoryService.Save(pAH);
			}

			foreach (Fenvolia.cSupport.Entities.Purchase propPurchase in incident.AssociatedPurchases)
			{
				if (!oldCollection.Contains(propPurchase))
				{
					PurchaseService.SaveAssociatedIncident(propPurchase, incident);

					Fenvolia.cSupport.Entities.PurchaseAuditHistory pAH = new Fenvolia.cSupport.Entities.PurchaseAuditHistory();
					try
					{
						pAH.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative(incident.ModifiedBy.Identifier, incident.LoadSpan.ModifiedBy);
					}
					catch (System.Exception)
					{
						pAH.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative(0, incident.LoadSpan.ModifiedBy);
					}
					pAH.CreatedDate = incident.ModifiedDate;
					pAH.Entry = string.Format("- Added to Associated Incidents: {0}.", incident.Number);
					pAH.PurchaseNumber = propPurchase.Number;
					PurchaseAuditHistoryService.Save(pAH);
				}
			}
		}

		#endregion

		#region Accessor Methods

		/// <summary>
		/// Validates the incident and returns the provider's answer; the provider is disposed
		/// before the value is returned.
		/// </summary>
		public static bool IsSourceIncident(Fenvolia.cSupport.Entities.Incident incident)
		{
			ValidateEntity(incident, "incident");

			bool returnBool = false;

			using (Fenvolia.cSupport.Providers.IncidentProvider provider = new Fenvolia.cSupport.Providers.IncidentProvider())
			{
				returnBool = provider.IsSourceIncident(incident);
			}

			return returnBool;
		}
		
		/// <summary>
		/// Finds the incident tied to a workflow instance. An empty Guid is rejected before the
		/// span is validated. Returning from inside the using block still disposes the provider.
		/// </summary>
		internal static Fenvolia.cSupport.Entities.Incident GetApprovalWorkflowIncident(System.Guid workflowInstanceIdentifier, Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan loadSpan)
		{
			if (workflowInstanceIdentifier == System.Guid.Empty)
			{
				throw new System.ArgumentException("The workflow instance identifier cannot be empty.", "workflowInstanceIdentifier");
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			using (Fenvolia.cSupport.Providers.IncidentProvider provider = new Fenvolia.cSupport.Providers.IncidentProvider())
            {
                return provider.GetApprovalWorkflowIncident(workflowInstanceIdentifier, loadSpan);
            }
		}
		#endregion

		#region Approval Methods

        /// <summary>
        /// Starts approvals with an empty representative as the initiator, so audit rows record an
        /// owner built from that empty rep's identifier.
        /// </summary>
        public static void InitiateApprovals(Fenvolia.cSupport.Entities.Incident incident)
        {
            InitiateApprovals(incident, new Fenvolia.cSupport.Entities.SupportRepresentative());
        }

        /// <summary>
        /// Flags the approval-cycle sources, SLA settings and matrix members needed by
        /// GetApprovalCycles and the five-argument overload. Approvals start only when the
        /// effective SLA requires them and the incident is not closed; these are run as neither ad
        /// hoc nor with custom approvers.
        /// </summary>
        public static void InitiateApprovals(Fenvolia.cSupport.Entities.Incident incident, Fenvolia.cSupport.Entities.SupportRepresentative initiatingRep)
        {
			incident.LoadSpan.Status.Label.Load = true;
			incident.LoadSpan.Customer.ApprovalCycle.Load = true;
            incident.LoadSpan.Customer.Company.ApprovalCycle.Load = true;
            incident.LoadSpan.Category.ApprovalCycle.Load = true;
            incident.LoadSpan.EffectiveSla.ApprovalCycleToRunFirst.Load = true;
            incident.LoadSpan.EffectiveSla.ApprovalEntityToCheckFirst.Load = true;
            incident.LoadSpan.EffectiveSla.ApprovalEntityToCheckSecond.Load = true;
            incident.LoadSpan.EffectiveSla.ApprovalEntityToCheckThird.Load = true;
            incident.LoadSpan.EffectiveSla.ApprovalCycleEntityCheckDefault.Load = true;
            incident.LoadSpan.EffectiveSla.ApprovalCycleToRunLast.Load = true;
			incident.LoadSpan.EffectiveSla.ApprovalRequired.Load = true;
			incident.LoadSpan.LastEscalationDate.Load = true;
			incident.LoadSpan.CreatedDate.Load = true;
			incident.LoadSpan.EffectiveSla.ClosureExceededThreshold.Load = true;
			incident.LoadSpan.EffectiveSla.Name.Load = true;
			incident.LoadSpan.EffectiveSla.BlockedDates.Load = true;
			incident.LoadSpan.EffectiveSla.EscalationType.Load = true;
			incident.LoadSpan.EffectiveSla.DaysOpen.Load = true;
			incident.LoadSpan.CurrentSlaMatrix.LoadAllProperties();
			incident.LoadSpan.CurrentSlaMatrix.EffectiveSla.LoadAllProperties();

            if (incident.EffectiveSla.ApprovalRequired &&
            	incident.Status.Type != Fenvolia.cSupport.Entities.IncidentStatusTypes.Closed)
            {
            	InitiateApprovals(incident, initiatingRep, GetApprovalCycles(incident), false, false);
            }
        }

		/// <summary>
		/// Starts the given cycles in order; an empty collection does nothing. Every cycle shares
		/// one new workflow group Guid. The first cycle and its approvers are saved as Pending and
		/// later ones as Waiting. The incident then moves to the first cycle's initial status. In
		/// one transaction the audits, workflow group, current cycles, current approvers, SLA
		/// matrix and workflow-service Initiate are done, and the returned workflow id is written
		/// onto the incident.
		/// </summary>
		public static void InitiateApprovals(Fenvolia.cSupport.Entities.Incident incident, Fenvolia.cSupport.Entities.SupportRepresentative initiatingRep, Fenvolia.cSupport.Entities.Collections.ApprovalCycleCollection approvalCyclesToRun, bool isAdHoc, bool useCustomApprovers)
		{
			if (approvalCyclesToRun.Count > 0)
			{
				incident.LoadSpan.Number.Load = true;
				incident.LoadSpan.Status.Label.Load = true;
				incident.LoadSpan.Priority.Load = true;
				incident.LoadSpan.LastEscalationDate.Load = true;
				incident.LoadSpan.CreatedDate.Load = true;
				incident.LoadSpan.ClosedDate.Load = true;
				incident.LoadSpan.CurrentWorkflowGroup.Load = true;
				incident.LoadSpan.EffectiveSla.ClosureExceededThreshold.Load = true;
				incident.LoadSpan.EffectiveSla.Name.Load = true;
				incident.LoadSpan.EffectiveSla.BlockedDates.Load = true;
				incident.LoadSpan.EffectiveSla.EscalationType.Load = true;
				incident.LoadSpan.EffectiveSla.DaysOpen.Load = true;
				incident.LoadSpan.CurrentSlaMatrix.LoadAllProperties();
				incident.LoadSpan.CurrentSlaMatrix.EffectiveSla.LoadAllProperties();
				incident.LoadSpan.EmailServerAccount.LoadAllProperties();
				incident.LoadSpan.IncidentWorkflowGroups.LoadAllProperties();

				// One Guid groups all WorkflowApprovalCycle rows of this run; it is also stored on
				// the IncidentWorkflowGroup below.
				System.Guid workflowStageGuid = System.Guid.NewGuid();
				System.Collections.Generic.List<Fenvolia.cSupport.Workflow.Entities.ApprovalCycle> serviceCycles = new System.Collections.Generic.List<Fenvolia.cSupport.Workflow.Entities.ApprovalCycle>();
				Fenvolia.cSupport.Entities.WorkflowApprovalCycle firstWAC = new Fenvolia.cSupport.Entities.WorkflowApprovalCycle();
				Fenvolia.cSupport.Workflow.Entities.ApprovalCycle serviceCycle = null;

				foreach (Fenvolia.cSupport.Entities.ApprovalCycle cycle in approvalCyclesToRun)
				{
					serviceCycle = new Fenvolia.cSupport.Workflow.Entities.ApprovalCycle(cycle.Identifier);
					serviceCycle.Context = Fenvolia.cSupport.Workflow.Entities.ApprovalContext.Incident;
					serviceCycle.ContextId = incident.Identifier;
					serviceCycles.Add(serviceCycle);

					Fenvolia.cSupport.Entities.WorkflowApprovalCycle workCycle = new Fenvolia.cSupport.Entities.WorkflowApprovalCycle();
					workCycle.WorkflowGroupGuid = workflowStageGuid;
					// firstWAC stays a blank cycle until the first pass replaces it. Only the
					// first saved cycle is Pending; every later cycle is Waiting. Example: cycles
					// A, B, C are saved as Pending, Waiting, Waiting.
					workCycle.Status = firstWAC.IsNew ? Fenvolia.cSupport.Entities.ApprovalStatus.Pending : Fenvolia.cSupport.Entities.ApprovalStatus.Waiting;
					workCycle.ApprovalCycle = new Fenvolia.cSupport.Entities.ApprovalCycle(cycle.Identifier);
					// Cycle and approver rows are saved here, before this method's own transaction
					// begins.
					WorkflowApprovalCycleService.Save(workCycle);

					if (firstWAC.IsNew)
					{
						firstWAC = workCycle;
					}

					cycle.LoadSpan.Approvers.Load = true;
					foreach (Fenvolia.cSupport.Entities.Approver approver in cycle.Approvers)
					{
						Fenvolia.cSupport.Entities.WorkflowCycleApprover wca = new Fenvolia.cSupport.Entities.WorkflowCycleApprover();
						wca.WorkflowApprovalCycle = new Fenvolia.cSupport.Entities.WorkflowApprovalCycle(workCycle.Identifier);
						// The reference cast to object tests identity, so only approvers of the
						// first cycle are Pending. An approver whose entity is neither a Customer
						// nor a SupportRepresentative is saved with neither field set.
						wca.Status = ((object)firstWAC == (object)workCycle) ? Fenvolia.cSupport.Entities.ApprovalStatus.Pending : Fenvolia.cSupport.Entities.ApprovalStatus.Waiting;
						if (approver.Entity is Fenvolia.cSupport.Entities.Customer)
						{
							wca.Customer = new Fenvolia.cSupport.Entities.Customer(approver.Entity.Identifier);
						}
						else if (approver.Entity is Fenvolia.cSupport.Entities.SupportRepresentative)
						{
							wca.Rep = new Fenvolia.cSupport.Entities.SupportRepresentative(approver.Entity.Identifier);
						}
						WorkflowCycleApproverService.Save(wca);
					}
				}

				// The first cycle drives the initial status, the audit text and the current
				// approvers; its name, notification order, approvers and initial status label are
				// flagged before use.
				Fenvolia.cSupport.Entities.ApprovalCycle firstCycle = approvalCyclesToRun[0];
				firstCycle.LoadSpan.Name.Load = true;
				firstCycle.LoadSpan.NotificationOrderType.Load = true;
				firstCycle.LoadSpan.Approvers.Load = true;
				firstCycle.LoadSpan.InitialStatus.Label.Load = true;
				System.DateTime dateTimeNow = System.DateTime.Now;

				// Compared with !=; when the first cycle's initial status differs from the current
				// one, the incident's status moves and a status audit and SLA snapshot are needed.
				bool isStatusChanged = incident.Status != firstCycle.InitialStatus;

				Fenvolia.cSupport.Entities.Incident oldIncident = new Fenvolia.cSupport.Entities.Incident();
				Fenvolia.cSupport.Entities.IncidentAuditHistory ticketAudit = new Fenvolia.cSupport.Entities.IncidentAuditHistory();

				if (isStatusChanged)
				{
					// The pre-change copy is read with a copy of the incident's own span; the SLA
					// matrix save later compares against it.
					oldIncident = IncidentService.Get(incident.Identifier, new Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan(incident.LoadSpan));
					ticketAudit.CreatedDate = dateTimeNow;
					ticketAudit.IncidentNumber = incident.Number;
					ticketAudit.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative(initiatingRep.Identifier);
					ticketAudit.Entry = string.Format("- Changed Status <b>From:</b> {0} <b>To:</b> {1}.", incident.Status.Label, firstCycle.InitialStatus.Label);
				}

				Fenvolia.cSupport.Entities.IncidentApprovalHistory approvalAudit = new Fenvolia.cSupport.Entities.IncidentApprovalHistory();
				approvalAudit.CreatedDate = dateTimeNow;
				approvalAudit.IncidentNumber = incident.Number;
				approvalAudit.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative(initiatingRep.Identifier);

				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				// Example entry: cycle "Finance" with custom approvers gives "- Finance approval
				// cycle initiated using custom approvers." followed by a newline, then the status
				// line when the status moves.
				sb.AppendFormat("- {0} approval cycle initiated{1}.{2}", firstCycle.Name, useCustomApprovers ? " using custom approvers" : string.Empty, System.Environment.NewLine);
				if (isStatusChanged)
				{
					sb.AppendFormat("- Status changed <b>To:</b> {0} due to initiation.{1}", firstCycle.InitialStatus.Label, System.Environment.NewLine);
				}
				approvalAudit.Entry = sb.ToString();

				try
				{
					Fenvolia.Data.Access.TransactionManager.BeginTransaction();

					if (isStatusChanged)
					{
						IncidentAuditHistoryService.Save(ticketAudit);
					}

					IncidentApprovalHistoryService.Save(approvalAudit);

					// The history row is linked to the first cycle and to the approval audit's
					// identifier, read after that audit was saved.
					WorkflowApprovalCycleHistoryService.Save(new Fenvolia.cSupport.Entities.WorkflowApprovalCycleHistory
					{
						IsAfter = false,
						IncidentApprovalHistoryEntry = new Fenvolia.cSupport.Entities.IncidentApprovalHistory(approvalAudit.Identifier),
						WorkflowApprovalCycle = new Fenvolia.cSupport.Entities.WorkflowApprovalCycle(firstWAC.Identifier),
						Synopsis = "Initialized"
					});

					Fenvolia.cSupport.Entities.IncidentWorkflowGroup wg = new Fenvolia.cSupport.Entities.IncidentWorkflowGroup();
					wg.Incident = new Fenvolia.cSupport.Entities.Incident(incident.Identifier);
					wg.WorkflowGroupGuid = firstWAC.WorkflowGroupGuid;
					IncidentWorkflowGroupService.Save(wg);

					// The new workflow group is added to the in-memory list so the caller's object
					// already shows it.
					incident.IncidentWorkflowGroups.Add(wg);

					ApprovalCycleService.SetCurrentIncidentApprovalCycles(incident, approvalCyclesToRun);

					// With NotificationOrderType Serial, only the approver with the lowest Sequence
					// becomes current. Any other value makes every approver in the first cycle
					// current at once.
					if (firstCycle.NotificationOrderType == Fenvolia.cSupport.Entities.ApprovalCycleNotificationOrderType.Serial)
					{
						firstCycle.Approvers.Sort("Sequence");
						ApproverService.SetCurrentApprover(incident, firstCycle.Approvers[0].Entity);
					}
					else
					{
						System.Collections.Generic.List<Fenvolia.cSupport.Entities.IApprover> entities = new System.Collections.Generic.List<Fenvolia.cSupport.Entities.IApprover>();
						foreach (Fenvolia.cSupport.Entities.Approver approver in firstCycle.Approvers)
						{
							entities.Add(approver.Entity);
						}

						ApproverService.SetCurrentApprovers(incident, entities);
					}

					// The incident's fields are changed in memory here and written only by the
					// Update after the workflow service has answered.
					incident.ModifiedDate = dateTimeNow;
					incident.ModifiedBy = new Fenvolia.cSupport.Entities.SupportRepresentative(initiatingRep.Identifier);
					incident.CurrentApprovalCycle = firstCycle;
					incident.IsCurrentApprovalCycleAdHoc = isAdHoc;
					incident.Status = firstCycle.InitialStatus;

					if (isStatusChanged && !incident.EffectiveSla.IsNew)
					{
						// The matrix is saved only when the status moved and an effective SLA
						// exists, comparing with the copy read before the change.
						incident.CurrentSlaMatrix = ServiceLevelAgreementMatrixService.SaveForApprovals(incident, oldIncident);
					}

					Fenvolia.cSupport.Workflow.ServiceModel.WorkflowServiceClient client = new Fenvolia.cSupport.Workflow.ServiceModel.WorkflowServiceClient();
					System.Guid workflowId;

					try
					{
						// A failure of the remote Initiate is wrapped in FenvoliaException
						// carrying the incident identifier and number. The outer catch then rolls
						// back and rethrows it.
						workflowId = client.Initiate(Fenvolia.cSupport.Workflow.Entities.ApprovalContext.Incident, incident.Identifier, serviceCycles);
					}
					catch (System.Exception e)
					{
						System.Collections.Specialized.NameValueCollection details = new System.Collections.Specialized.NameValueCollection();
						details.Add("Incident Identifier", incident.Identifier.ToString());
						details.Add("Incident Number", incident.Number);

						Fenvolia.Exceptions.FenvoliaException newEx = new Fenvolia.Exceptions.FenvoliaException("Failed to initiate approval for incident.", details, e);
						throw newEx;
					}

					// The workflow id returned by Initiate is stored on the incident row by the
					// Update that follows.
					incident.CurrentApprovalWorkflowGuid = workflowId;

					using (Fenvolia.cSupport.Providers.IncidentProvider provider = new Fenvolia.cSupport.Providers.IncidentProvider())
					{
						provider.Update(incident);
					}

					#region Record Timeline Events
					// this is being called after the changes for which we want the timeline events to record
					if (isStatusChanged)
					{
						incident.LoadSpan.StatusTimelineEvents.Load = true;
						WorkItemService.RecordTimelineEvents(incident, false, false, true, false);
					}
					#endregion

					Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Commit();
				}
				catch (System.Exception e)
				{
					if (Fenvolia.Data.Access.TransactionManager.InTransaction)
					{
						Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Rollback(e);
					}
					throw;
				}
			}
		}

		/// <summary>
		/// Adds the SLA-derived cycles to a running ad hoc workflow. Each service cycle carries the
		/// incident's CurrentApprovalWorkflowGuid, and workflow info is recorded per cycle. The
		/// workflow service appends them, and the current-cycle list is updated with false as its
		/// last argument. No transaction is opened here, so it runs within whatever transaction the
		/// caller holds.
		/// </summary>
		private static void AppendApprovals(Fenvolia.cSupport.Entities.Incident incident)
        {
            Fenvolia.cSupport.Entities.Collections.ApprovalCycleCollection approvalCyclesToRun = GetApprovalCycles(incident);
            System.Collections.Generic.List<Fenvolia.cSupport.Workflow.Entities.ApprovalCycle> serviceCycles = new System.Collections.Generic.List<Fenvolia.cSupport.Workflow.Entities.ApprovalCycle>();
            Fenvolia.cSupport.Workflow.Entities.ApprovalCycle serviceCycle = null;

            foreach (Fenvolia.cSupport.Entities.ApprovalCycle cycle in approvalCyclesToRun)
            {
                serviceCycle = new Fenvolia.cSupport.Workflow.Entities.ApprovalCycle(cycle.Identifier);
                serviceCycle.WorkflowId = incident.CurrentApprovalWorkflowGuid;
                serviceCycle.Context = Fenvolia.cSupport.Workflow.Entities.ApprovalContext.Incident;
                serviceCycle.ContextId = incident.Identifier;
                serviceCycles.Add(serviceCycle);

				WorkItemService.RecordWorkflowInfo(incident, cycle);
            }
            
			Fenvolia.cSupport.Workflow.ServiceModel.WorkflowServiceClient client = new Fenvolia.cSupport.Workflow.ServiceModel.WorkflowServiceClient();
            {
                try
                {
                    // A remote failure is wrapped in FenvoliaException with the incident
                    // identifier and number. SetCurrentIncidentApprovalCycles then does not run.
                    client.AppendApprovalCycles(incident.CurrentApprovalWorkflowGuid, serviceCycles);
                }
                catch (System.Exception e)
                {
                    System.Collections.Specialized.NameValueCollection details = new System.Collections.Specialized.NameValueCollection();
                    details.Add("Incident Identifier", incident.Identifier.ToString());
                    details.Add("Incident Number", incident.Number);

                    Fenvolia.Exceptions.FenvoliaException newEx = new Fenvolia.Exceptions.FenvoliaException("Failed to append approval cycles.", details, e);
                    throw newEx;
                }

                ApprovalCycleService.SetCurrentIncidentApprovalCycles(incident, approvalCyclesToRun, false);
            }
        }

        /// <summary>
        /// Builds the ordered list of cycles for the incident's effective SLA. The SLA's run-first
        /// cycle comes first. Up to three entity checks follow, where the second is only tried when
        /// the first is defined and the third only when the second is. The default cycle is added
        /// only when set and no checked entity gave one. The run-last cycle comes at the end.
        /// </summary>
        private static Fenvolia.cSupport.Entities.Collections.ApprovalCycleCollection GetApprovalCycles(Fenvolia.cSupport.Entities.Incident incident)
        {
            incident.LoadSpan.Customer.ApprovalCycle.Load = true;
            incident.LoadSpan.Customer.Company.ApprovalCycle.Load = true;
            incident.LoadSpan.Category.ApprovalCycle.Load = true;
            incident.LoadSpan.EffectiveSla.ApprovalCycleToRunFirst.Load = true;
            incident.LoadSpan.EffectiveSla.ApprovalEntityToCheckFirst.Load = true;
            incident.LoadSpan.EffectiveSla.ApprovalEntityToCheckSecond.Load = true;
            incident.LoadSpan.EffectiveSla.ApprovalEntityToCheckThird.Load = true;
            incident.LoadSpan.EffectiveSla.ApprovalCycleEntityCheckDefault.Load = true;
            incident.LoadSpan.EffectiveSla.ApprovalCycleToRunLast.Load = true;
			incident.LoadSpan.EffectiveSla.ApprovalRequired.Load = true;

            Fenvolia.cSupport.Entities.ApprovalCycle cycle = null;
            Fenvolia.cSupport.Entities.Collections.ApprovalCycleCollection cyclesToRun = new Fenvolia.cSupport.Entities.Collections.ApprovalCycleCollection();

            // add in cycles from our SLA
            if (!incident.EffectiveSla.ApprovalCycleToRunFirst.IsNew)
            {
                cyclesToRun.Add(incident.EffectiveSla.ApprovalCycleToRunFirst);
            }

            // Example: run-first F; check Customer (no cycle) then Category (cycle C); third
            // Undefined; default D; run-last L gives [F, C, L]. If Category also had no cycle the
            // result is [F, D, L]. If the first check is Undefined, no entity or default cycle is
            // added: [F, L].
            if (incident.EffectiveSla.ApprovalEntityToCheckFirst != Fenvolia.cSupport.Entities.EntityTypes.Undefined)
            {
                bool useDefaultCycle = !incident.EffectiveSla.ApprovalCycleEntityCheckDefault.IsNew;
                cycle = GetApprovalCycleForEntity(incident, incident.EffectiveSla.ApprovalEntityToCheckFirst);

                if (!cycle.IsNew)
                {
                    cyclesToRun.Add(cycle);
                    useDefaultCycle = false;
                }

                if (incident.EffectiveSla.ApprovalEntityToCheckSecond != Fenvolia.cSupport.Entities.EntityTypes.Undefined)
                {
                    cycle = GetApprovalCycleForEntity(incident, incident.EffectiveSla.ApprovalEntityToCheckSecond);

                    if (!cycle.IsNew)
                    {
                        cyclesToRun.Add(cycle);
                        useDefaultCycle = false;
                    }

                    if (incident.EffectiveSla.ApprovalEntityToCheckThird != Fenvolia.cSupport.Entities.EntityTypes.Undefined)
                    {
                        cycle = GetApprovalCycleForEntity(incident, incident.EffectiveSla.ApprovalEntityToCheckThird);

                        if (!cycle.IsNew)
                        {
                            cyclesToRun.Add(cycle);
                            useDefaultCycle = false;
                        }
                    }
                }

                // if no approval cycles have been found then do default
                if (useDefaultCycle)
                {
                    cyclesToRun.Add(incident.EffectiveSla.ApprovalCycleEntityCheckDefault);
                }
            }

            // add in cycles from our SLA
            if (!incident.EffectiveSla.ApprovalCycleToRunLast.IsNew)
            {
                cyclesToRun.Add(incident.EffectiveSla.ApprovalCycleToRunLast);
            }

            return cyclesToRun;
        }

        /// <summary>
        /// Returns the approval cycle an entity type points to, or a blank ApprovalCycle when none
        /// applies. Company is taken from the customer's company, not from incident.Company. For
        /// Category, when categories are enabled, the category and then each parent in turn is
        /// tried until one has a cycle or the chain ends at a blank category.
        /// </summary>
        private static Fenvolia.cSupport.Entities.ApprovalCycle GetApprovalCycleForEntity(Fenvolia.cSupport.Entities.Incident incident, Fenvolia.cSupport.Entities.EntityTypes entityType)
        {
            switch ((int)entityType)
            {
                case Fenvolia.cSupport.Entities.EntityTypes.Customer:
                    {
                        return incident.Customer.ApprovalCycle;
                    }
                case Fenvolia.cSupport.Entities.EntityTypes.Company:
                    {
                        return incident.Customer.Company.ApprovalCycle;
                    }
                case Fenvolia.cSupport.Entities.EntityTypes.Category:
                    {
                        if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Categories.Enabled)
                        {
                            Fenvolia.cSupport.Entities.Category aCategory = incident.Category;

                            // Each step flags ApprovalCycle and Parent on that category's own span
                            // before reading them. The walk stops at the first category with a
                            // stored cycle.
                            while (!aCategory.IsNew)
                            {
                                aCategory.LoadSpan.ApprovalCycle.Load = true;
                                if (!aCategory.ApprovalCycle.IsNew)
                                {
                                    return aCategory.ApprovalCycle;
                                }

                                aCategory.LoadSpan.Parent.Load = true;
                                aCategory = aCategory.Parent;
                            }
                        }

                        break;
                    }
            }

            return new Fenvolia.cSupport.Entities.ApprovalCycle();
        }

        /// <summary>
        /// Records an approval by an approver, or by an overrider acting for them, while the
        /// incident is pending. The comment defaults to empty. The audit owner is the overrider
        /// when present, the approver when a rep, otherwise an empty rep. In one transaction the
        /// audit and Accepted approver history are saved, the approver is removed from the current
        /// list, and Approve is sent to the workflow service. A non-pending incident is left
        /// untouched.
        /// </summary>
        public static void ApproveApproval(Fenvolia.cSupport.Entities.Incident incident, Fenvolia.cSupport.Entities.IApprover approver, Fenvolia.cSupport.Entities.SupportRepresentative overrider, string comment)
        {
            incident.LoadSpan.Number.Load = true;
            incident.LoadSpan.IsPendingApproval.Load = true;
            incident.LoadSpan.CurrentApprovalWorkflowGuid.Load = true;
            incident.LoadSpan.CurrentApprovalCycle.Name.Load = true;

            if (comment == null)
            {
                comment = string.Empty;
            }

            if (incident.IsPendingApproval)
            {
                Fenvolia.cSupport.Entities.IncidentApprovalHistory approvalAudit = new Fenvolia.cSupport.Entities.IncidentApprovalHistory();
                approvalAudit.CreatedDate = System.DateTime.Now;
                approvalAudit.IncidentNumber = incident.Number;

                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                if (overrider != null && !overrider.IsNew)
                {
                    approvalAudit.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative(overrider.Identifier);
                    // Example entry with an overrider: "- Finance approval cycle: Overrider Name
                    // submitted approval for Approver Name." and a newline, then "- Comment: ..."
                    // when a comment was given.
                    sb.AppendFormat("- {0} approval cycle: {1} submitted approval for {2}.{3}", incident.CurrentApprovalCycle.Name, overrider.DisplayName, approver.DisplayName, System.Environment.NewLine);
                }
                else
                {
                    if (approver is Fenvolia.cSupport.Entities.SupportRepresentative)
                    {
                        approvalAudit.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative(approver.Identifier);
                    }
                    else
                    {
                        approvalAudit.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative();
                    }

                    sb.AppendFormat("- {0} approval cycle: {1} submitted approval.{2}", incident.CurrentApprovalCycle.Name, approver.DisplayName, System.Environment.NewLine);
                }

                if (!string.IsNullOrEmpty(comment))
                {
                    sb.Append("- Comment: ");
                    sb.AppendLine(comment);
                }
                approvalAudit.Entry = sb.ToString();

                try
                {
                    Fenvolia.Data.Access.TransactionManager.BeginTransaction();

                    IncidentApprovalHistoryService.Save(approvalAudit);

                    WorkItemService.RecordApproverHistory(incident, approver, approvalAudit, Fenvolia.cSupport.Entities.ApprovalStatus.Accepted);

                    ApproverService.RemoveCurrentApprover(incident, approver);

                    Fenvolia.cSupport.Workflow.ServiceModel.WorkflowServiceClient client = new Fenvolia.cSupport.Workflow.ServiceModel.WorkflowServiceClient();
                    try
                    {
                        Fenvolia.cSupport.Workflow.Entities.ApproverType approverType;
                        // Any approver that is not a Customer is sent to the workflow service as a
                        // Rep.
                        if (approver is Fenvolia.cSupport.Entities.Customer)
                        {
                            approverType = Fenvolia.cSupport.Workflow.Entities.ApproverType.Customer;
                        }
                        else
                        {
                            approverType = Fenvolia.cSupport.Workflow.Entities.ApproverType.Rep;
                        }

                        Fenvolia.cSupport.Workflow.Entities.Approver serviceApprover = new Fenvolia.cSupport.Workflow.Entities.Approver(approver.Identifier, approverType);

                        // An overrider is sent as a Rep approver alongside the original approver;
                        // otherwise the approver alone is sent.
                        if (overrider != null && !overrider.IsNew)
                        {
                            Fenvolia.cSupport.Workflow.Entities.Approver serviceOverrider = new Fenvolia.cSupport.Workflow.Entities.Approver(overrider.Identifier, Fenvolia.cSupport.Workflow.Entities.ApproverType.Rep);
                            client.Approve(incident.CurrentApprovalWorkflowGuid, serviceApprover, serviceOverrider, comment);
                        }
                        else
                        {
                            client.Approve(incident.CurrentApprovalWorkflowGuid, serviceApprover, comment);
                        }
                    }
                    catch (System.Exception e)
                    {
                        System.Collections.Specialized.NameValueCollection details = new System.Collections.Specialized.NameValueCollection();
                        details.Add("Incident Identifier", incident.Identifier.ToString());
                        details.Add("Incident Number", incident.Number);
                        // Wrapping the remote failure lets the outer catch roll back the local
                        // history and approver changes made above.
                        Fenvolia.Exceptions.FenvoliaException newEx = new Fenvolia.Exceptions.FenvoliaException("Failed to submit 'Approve' action for incident approval.", details, e);
                        throw newEx;
                    }

                    Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Commit();
                }
                catch (System.Exception e)
                {
                    if (Fenvolia.Data.Access.TransactionManager.InTransaction)
                    {
                        Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Rollback(e);
                    }
                    throw;
                }
            }
        }

        /// <summary>
        /// Mirrors ApproveApproval for a decline: the same owner choice, comment default and
        /// transaction. The history status is Declined, the audit says "submitted decline", and
        /// Decline is called on the workflow service.
        /// </summary>
        public static void DeclineApproval(Fenvolia.cSupport.Entities.Incident incident, Fenvolia.cSupport.Entities.IApprover approver, Fenvolia.cSupport.Entities.SupportRepresentative overrider, string comment)
        {
            incident.LoadSpan.Number.Load = true;
            incident.LoadSpan.IsPendingApproval.Load = true;
            incident.LoadSpan.CurrentApprovalWorkflowGuid.Load = true;
            incident.LoadSpan.CurrentApprovalCycle.Name.Load = true;

            if (comment == null)
            {
                comment = string.Empty;
            }

            if (incident.IsPendingApproval)
            {
                Fenvolia.cSupport.Entities.IncidentApprovalHistory approvalAudit = new Fenvolia.cSupport.Entities.IncidentApprovalHistory();
                approvalAudit.CreatedDate = System.DateTime.Now;
                approvalAudit.IncidentNumber = incident.Number;

                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                if (overrider != null && !overrider.IsNew)
                {
                    approvalAudit.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative(overrider.Identifier);
                    sb.AppendFormat("- {0} approval cycle: {1} submitted decline for {2}.{3}", incident.CurrentApprovalCycle.Name, overrider.DisplayName, approver.DisplayName, System.Environment.NewLine);
                }
                else
                {
                    if (approver is Fenvolia.cSupport.Entities.SupportRepresentative)
                    {
                        approvalAudit.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative(approver.Identifier);
                    }
                    else
                    {
                        approvalAudit.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative();
                    }

                    sb.AppendFormat("- {0} approval cycle: {1} submitted decline.{2}", incident.CurrentApprovalCycle.Name, approver.DisplayName, System.Environment.NewLine);
                }
                if (!string.IsNullOrEmpty(comment))
                {
                    sb.Append("- Comment: ");
                    sb.AppendLine(comment);
                }
                approvalAudit.Entry = sb.ToString();
            
                try
                {
                    Fenvolia.Data.Access.TransactionManager.BeginTransaction();

                    IncidentApprovalHistoryService.Save(approvalAudit);

                    WorkItemService.RecordApproverHistory(incident, approver, approvalAudit, Fenvolia.cSupport.Entities.ApprovalStatus.Declined);

                    ApproverService.RemoveCurrentApprover(incident, approver);

                    Fenvolia.cSupport.Workflow.ServiceModel.WorkflowServiceClient client = new Fenvolia.cSupport.Workflow.ServiceModel.WorkflowServiceClient();
                    try
                    {
                        Fenvolia.cSupport.Workflow.Entities.ApproverType approverType;
                        if (approver is Fenvolia.cSupport.Entities.Customer)
                        {
                            approverType = Fenvolia.cSupport.Workflow.Entities.ApproverType.Customer;
                        }
                        else
                        {
                            approverType = Fenvolia.cSupport.Workflow.Entities.ApproverType.Rep;
                        }

                        Fenvolia.cSupport.Workflow.Entities.Approver serviceApprover = new Fenvolia.cSupport.Workflow.Entities.Approver(approver.Identifier, approverType);

                        if (overrider != null && !overrider.IsNew)
                        {
                            Fenvolia.cSupport.Workflow.Entities.Approver serviceOverrider = new Fenvolia.cSupport.Workflow.Entities.Approver(overrider.Identifier, Fenvolia.cSupport.Workflow.Entities.ApproverType.Rep);
                            client.Decline(incident.CurrentApprovalWorkflowGuid, serviceApprover, serviceOverrider, comment);
                        }
                        else
                        {
                            client.Decline(incident.CurrentApprovalWorkflowGuid, serviceApprover, comment);
                        }
                    }
                    catch (System.Exception e)
                    {
                        System.Collections.Specialized.NameValueCollection details = new System.Collections.Specialized.NameValueCollection();
                        details.Add("Incident Identifier", incident.Identifier.ToString());
                        details.Add("Incident Number", incident.Number);
                        Fenvolia.Exceptions.FenvoliaException newEx = new Fenvolia.Exceptions.FenvoliaException("Failed to submit 'Decline' action for incident approval.", details, e);
                        throw newEx;
                    }

                    Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Commit();
                }
                catch (System.Exception e)
                {
                    if (Fenvolia.Data.Access.TransactionManager.InTransaction)
                    {
                        Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Rollback(e);
                    }
                    throw;
                }
            }
        }

        /// <summary>
        /// Records a comment without deciding. The approver stays in the current list and the
        /// history status is Question. There is no overrider; the owner is the approver when a rep.
        /// A null comment throws only when the incident is pending; an empty comment is accepted
        /// and written. A non-pending incident returns without checking the comment.
        /// </summary>
        public static void CommentOnApproval(Fenvolia.cSupport.Entities.Incident incident, Fenvolia.cSupport.Entities.IApprover approver, string comment)
        {
            incident.LoadSpan.Number.Load = true;
            incident.LoadSpan.IsPendingApproval.Load = true;
            incident.LoadSpan.CurrentApprovalWorkflowGuid.Load = true;
            incident.LoadSpan.CurrentApprovalCycle.Name.Load = true;

            if (incident.IsPendingApproval)
            {
                if (comment == null)
                {
                    throw new System.ArgumentNullException("comment", "A comment must be provided to submit");
                }

                Fenvolia.cSupport.Entities.IncidentApprovalHistory approvalAudit = new Fenvolia.cSupport.Entities.IncidentApprovalHistory();
                approvalAudit.CreatedDate = System.DateTime.Now;
                approvalAudit.IncidentNumber = incident.Number;

                if (approver is Fenvolia.cSupport.Entities.SupportRepresentative)
                {
                    approvalAudit.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative(approver.Identifier);
                }
                else
                {
                    approvalAudit.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative();
                }

                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.AppendFormat("- {0} approval cycle: {1} submitted comment.{2}", incident.CurrentApprovalCycle.Name, approver.DisplayName, System.Environment.NewLine);
                sb.Append("- Comment: ");
                sb.AppendLine(comment);

                approvalAudit.Entry = sb.ToString();
                try
                {
                    Fenvolia.Data.Access.TransactionManager.BeginTransaction();

                    IncidentApprovalHistoryService.Save(approvalAudit);

                    WorkItemService.RecordApproverHistory(incident, approver, approvalAudit, Fenvolia.cSupport.Entities.ApprovalStatus.Question);

                    Fenvolia.cSupport.Workflow.ServiceModel.WorkflowServiceClient client = new Fenvolia.cSupport.Workflow.ServiceModel.WorkflowServiceClient();
                    try
                    {
                        Fenvolia.cSupport.Workflow.Entities.ApproverType approverType;
                        if (approver is Fenvolia.cSupport.Entities.Customer)
                        {
                            approverType = Fenvolia.cSupport.Workflow.Entities.ApproverType.Customer;
                        }
                        else
                        {
                            approverType = Fenvolia.cSupport.Workflow.Entities.ApproverType.Rep;
                        }

                        Fenvolia.cSupport.Workflow.Entities.Approver serviceApprover = new Fenvolia.cSupport.Workflow.Entities.Approver(approver.Identifier, approverType);
                        client.Comment(incident.CurrentApprovalWorkflowGuid, serviceApprover, comment);
                    }
                    catch (System.Exception e)
                    {
                        System.Collections.Specialized.NameValueCollection details = new System.Collections.Specialized.NameValueCollection();
                        details.Add("Incident Identifier", incident.Identifier.ToString());
                        details.Add("Incident Number", incident.Number);
                        Fenvolia.Exceptions.FenvoliaException newEx = new Fenvolia.Exceptions.FenvoliaException("Failed to submit 'Comment Only' action for incident approval.", details, e);
                        throw newEx;
                    }

                    Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Commit();
                }
                catch (System.Exception e)
                {
                    if (Fenvolia.Data.Access.TransactionManager.InTransaction)
                    {
                        Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Rollback(e);
                    }
                    throw;
                }
            }
        }

        /// <summary>
        /// Cancels with a status change to the current cycle's canceled status.
        /// </summary>
        public static void CancelApproval(Fenvolia.cSupport.Entities.Incident incident, Fenvolia.cSupport.Entities.IApprover approver, string comment)
        {
			CancelApproval(incident, approver, comment, true);
        }

		/// <summary>
		/// Ends the incident's pending approval. The workflow Guid and cycle are captured, then
		/// cleared on the incident along with the ad hoc flag. The status moves to the cycle's
		/// canceled status when doStatusChange is set. In one transaction the SLA matrix, row,
		/// timeline, current cycles and approvers, audits and approver history are written, with
		/// workflow dependencies updated when the new status is Closed. Cancel is sent to the
		/// workflow service last. Nothing happens unless the incident is pending.
		/// </summary>
		public static void CancelApproval(Fenvolia.cSupport.Entities.Incident incident, Fenvolia.cSupport.Entities.IApprover approver, string comment, bool doStatusChange)
		{
			incident.LoadSpan.Number.Load = true;
			incident.LoadSpan.Status.Label.Load = true;
			incident.LoadSpan.Status.Type.Load = true;
			incident.LoadSpan.IssueResolution.Load = true;
			incident.LoadSpan.IsPendingApproval.Load = true;
			incident.LoadSpan.CurrentApprovalWorkflowGuid.Load = true;
			incident.LoadSpan.IsCurrentApprovalCycleAdHoc.Load = true;
			incident.LoadSpan.CurrentApprovalCycle.CanceledStatus.Label.Load = true;
			incident.LoadSpan.CurrentApprovalCycle.Name.Load = true;
			incident.LoadSpan.CurrentSlaMatrix.LoadAllProperties();
			incident.LoadSpan.CurrentSlaMatrix.EffectiveSla.LoadAllProperties();
			incident.LoadSpan.LastEscalationDate.Load = true;
			incident.LoadSpan.CreatedDate.Load = true;
			incident.LoadSpan.EffectiveSla.ClosureExceededThreshold.Load = true;
			incident.LoadSpan.EffectiveSla.Name.Load = true;
			incident.LoadSpan.EffectiveSla.BlockedDates.Load = true;
			incident.LoadSpan.EffectiveSla.EscalationType.Load = true;
			incident.LoadSpan.EffectiveSla.DaysOpen.Load = true;
			incident.LoadSpan.MissedEmergencyEscalationsCount.Load = true;
			incident.LoadSpan.CurrentWorkflowGroup.Load = true;

			if (incident.IsPendingApproval)
			{
				Fenvolia.cSupport.Entities.Incident oldIncident = new Fenvolia.cSupport.Entities.Incident();
				// A null approver becomes an empty SupportRepresentative; the type test on a null
				// reference is false, so the first branch is never taken here.
				if (approver == null)
				{
					approver = approver is Fenvolia.cSupport.Entities.SupportRepresentative ? new Fenvolia.cSupport.Entities.SupportRepresentative(approver.Identifier) : new Fenvolia.cSupport.Entities.SupportRepresentative();
				}

				System.DateTime dateTimeNow = System.DateTime.Now;
				Fenvolia.cSupport.Entities.SupportRepresentative cancelRep = approver is Fenvolia.cSupport.Entities.SupportRepresentative ? new Fenvolia.cSupport.Entities.SupportRepresentative(approver.Identifier) : new Fenvolia.cSupport.Entities.SupportRepresentative();
				
				// With doStatusChange false this is forced true. The audit and timeline blocks
				// also test doStatusChange and skip, but the SLA matrix save still runs, comparing
				// against oldIncident left as a blank Incident.
				bool isStatusChanged = incident.Status != incident.CurrentApprovalCycle.CanceledStatus || !doStatusChange;
				bool statusChanged = false;
				Fenvolia.cSupport.Entities.IncidentAuditHistory ticketAudit = new Fenvolia.cSupport.Entities.IncidentAuditHistory();

				// The rep doing the cancel is the approver only when that approver is a
				// representative; otherwise it is an empty rep. This rep owns the audits and
				// becomes ModifiedBy.
				Fenvolia.cSupport.Entities.SupportRepresentative shouldAssignedToRep = cancelRep;
				if (isStatusChanged)
				{
					if (doStatusChange)
					{
						oldIncident = IncidentService.Get(incident.Identifier, new Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan(incident.LoadSpan));
						ticketAudit.CreatedDate = dateTimeNow;
						ticketAudit.IncidentNumber = incident.Number;
						ticketAudit.Owner = shouldAssignedToRep;
						ticketAudit.Entry = string.Format("- Changed Status <b>From:</b> {0} <b>To:</b> {1}.", incident.Status.Label, incident.CurrentApprovalCycle.CanceledStatus.Label);
					}
				}

				Fenvolia.cSupport.Entities.IncidentApprovalHistory approvalAudit = new Fenvolia.cSupport.Entities.IncidentApprovalHistory();
				approvalAudit.CreatedDate = dateTimeNow;
				approvalAudit.IncidentNumber = incident.Number;
				approvalAudit.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative(shouldAssignedToRep.Identifier);

				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				// A blank approver gives "- Name approval process cancelled." while a real one
				// adds "by DisplayName". A non-empty comment follows as "- Comments: ...".
				if (approver.IsNew)
				{
					sb.AppendFormat("- {0} approval process cancelled.{1}", incident.CurrentApprovalCycle.Name, System.Environment.NewLine);
				}
				else
				{
					sb.AppendFormat("- {0} approval process cancelled by {1}.{2}", incident.CurrentApprovalCycle.Name, approver.DisplayName, System.Environment.NewLine);
				}

				if (isStatusChanged)
				{
					if (doStatusChange)
					{
						sb.AppendFormat("- Status changed <b>To:</b> {0} due to cancellation.{1}", incident.CurrentApprovalCycle.CanceledStatus.Label, System.Environment.NewLine);
					}
				}

				if (!string.IsNullOrEmpty(comment))
				{
					sb.Append("- Comments: ");
					sb.AppendLine(comment);
				}
				approvalAudit.Entry = sb.ToString();

				// this has to be here, it won't hit the cancel when this is set after the update with UW and the TC
				System.Guid approvalWorkflowGuid = incident.CurrentApprovalWorkflowGuid;

				incident.ModifiedDate = dateTimeNow;
				incident.ModifiedBy = shouldAssignedToRep;

				if (doStatusChange)
				{
					// The status moves to the canceled status before the Closed check below, so a
					// cycle whose canceled status is a closed one also closes the incident.
					incident.Status = incident.CurrentApprovalCycle.CanceledStatus;
				}

				// A stub of the current cycle is kept for the approver history, because
				// CurrentApprovalCycle is cleared on the next lines.
				Fenvolia.cSupport.Entities.ApprovalCycle aCycle = new Fenvolia.cSupport.Entities.ApprovalCycle(incident.CurrentApprovalCycle.Identifier);

				incident.CurrentApprovalWorkflowGuid = System.Guid.Empty;
				incident.CurrentApprovalCycle = new Fenvolia.cSupport.Entities.ApprovalCycle();
				incident.IsCurrentApprovalCycleAdHoc = false;

				if (incident.Status.Type == Fenvolia.cSupport.Entities.IncidentStatusTypes.Closed)
				{
					// A cancel that leaves the incident Closed sets ClosedBy and ClosedDate and
					// may extend the resolution and status audit with the comment. statusChanged
					// then triggers the workflow-dependency update inside the transaction.
					HandleSystemActionClosingIncident(incident, ticketAudit, approver, comment);
					statusChanged = true;
				}

				try
				{
					Fenvolia.Data.Access.TransactionManager.BeginTransaction();

					// have to update incident prior to cancel as cancel causes TC to load prior to us saving
					if (isStatusChanged && !incident.EffectiveSla.IsNew)
					{
						incident.CurrentSlaMatrix = ServiceLevelAgreementMatrixService.SaveForApprovals(incident, oldIncident);
					}
					using (Fenvolia.cSupport.Providers.IncidentProvider provider = new Fenvolia.cSupport.Providers.IncidentProvider())
					{
						provider.Update(incident);
					}

					#region Record Timeline Events
					// this is being called after the changes for which we want the timeline events to record
					if (isStatusChanged)
					{
						if (doStatusChange)
						{
							incident.LoadSpan.StatusTimelineEvents.Load = true;
							WorkItemService.RecordTimelineEvents(incident, false, false, true, false);
						}
					}
					#endregion

					// Current cycles and approvers are cleared before the audits are written, all
					// inside the transaction.
					ApprovalCycleService.ClearCurrentIncidentApprovalCycles(incident);
					ApproverService.ClearCurrentApprovers(incident);

					// The status audit is saved only when it has text, which happens when the
					// status moved or the closing helper wrote a resolution entry.
					if (!string.IsNullOrEmpty(ticketAudit.Entry))
					{
						IncidentAuditHistoryService.Save(ticketAudit);
					}

					IncidentApprovalHistoryService.Save(approvalAudit);

					WorkItemService.RecordApproverHistory(incident.CurrentWorkflowGroup, aCycle, approver, approvalAudit, Fenvolia.cSupport.Entities.ApprovalStatus.Cancelled);
					
					if (statusChanged)
					{
						UpdateWorkflowDependencies(incident, true);
					}

					Fenvolia.cSupport.Workflow.ServiceModel.WorkflowServiceClient client = new Fenvolia.cSupport.Workflow.ServiceModel.WorkflowServiceClient();
					try
					{
						Fenvolia.cSupport.Workflow.Entities.Approver serviceApprover = null;
						if (!approver.IsNew)
						{
							Fenvolia.cSupport.Workflow.Entities.ApproverType approverType;
							if (approver is Fenvolia.cSupport.Entities.Customer)
							{
								approverType = Fenvolia.cSupport.Workflow.Entities.ApproverType.Customer;
							}
							else
							{
								approverType = Fenvolia.cSupport.Workflow.Entities.ApproverType.Rep;
							}

							serviceApprover = new Fenvolia.cSupport.Workflow.Entities.Approver(approver.Identifier, approverType);
						}
						else
						{
							serviceApprover = null;
						}

						// The Guid captured before clearing is sent; a blank approver is sent as
						// null.
						client.Cancel(approvalWorkflowGuid, serviceApprover, comment);
					}
					catch (System.Exception e)
					{
						System.Collections.Specialized.NameValueCollection details = new System.Collections.Specialized.NameValueCollection();
						details.Add("Incident Identifier", incident.Identifier.ToString());
						details.Add("Incident Number", incident.Number);
						Fenvolia.Exceptions.FenvoliaException newEx = new Fenvolia.Exceptions.FenvoliaException("Failed to cancel approval for incident.", details, e);
						throw newEx;
					}

					Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Commit();
				}
				catch (System.Exception e)
				{
					if (Fenvolia.Data.Access.TransactionManager.InTransaction)
					{
						Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Rollback(e);
					}
					throw;
				}
			}
		}

		/// <summary>
		/// Cancels pending approvals on every other incident in the parent's hierarchy with
		/// doStatusChange false, so their statuses stay as they are. The identifiers come from the
		/// same hierarchy query and comma-joining used by
		/// GenerateHierarchySlaMatricesAndAcknowledgments. The status mask here omits None.
		/// </summary>
		public static void CancelApprovalForChildIncidents(Fenvolia.cSupport.Entities.Incident parentIncident)
		{
			System.Text.StringBuilder ids = new System.Text.StringBuilder();
			string id = string.Empty;

			using (Fenvolia.cSupport.Data.Proxy.IncidentProxyService srvc = new Fenvolia.cSupport.Data.Proxy.IncidentProxyService())
			{
				System.Data.DataSet ds = srvc.GetRelatedIncidents("hierarchy", parentIncident.Identifier);

				foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
				{
					id = dr["ID_INCIDENT"].ToString();

					if (id != parentIncident.Identifier.ToString() && id != string.Empty)
						ids.AppendFormat("{0}, ", id);
				}
			}

			// ids is non-empty only when the hierarchy holds another incident; the trailing ", "
			// is then cut at the last comma before the lookup.
			if (ids.Length > 0)
			{
				Fenvolia.cSupport.Entities.IncidentStatusTypes statuses = Fenvolia.cSupport.Entities.IncidentStatusTypes.Open | Fenvolia.cSupport.Entities.IncidentStatusTypes.Closed | Fenvolia.cSupport.Entities.IncidentStatusTypes.Scheduled;

				var loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan(false);
				// Only IsPendingApproval is needed to choose which related incidents to cancel;
				// CancelApproval flags its own members.
				loadSpan.IsPendingApproval.Load = true;

				Fenvolia.cSupport.Entities.Collections.IncidentCollection childIncidents = IncidentCollectionService.GetByIds(loadSpan, statuses, ids.ToString().Substring(0, ids.ToString().LastIndexOf(",")));

				foreach (Fenvolia.cSupport.Entities.Incident incident in childIncidents)
				{
					if (incident.IsPendingApproval)
					{
						Fenvolia.cSupport.Services.IncidentService.CancelApproval(incident, new Fenvolia.cSupport.Entities.SupportRepresentative(), "Approval process cancelled due to closure of an upper level incident in the hierarchy.", false);
					}
				}
			}
		}
		#endregion

		#region Helper Methods

		/// <summary>
		/// Maps a workflow response onto representatives before closing. The approver and overrider
		/// are used only when the response marks them as Rep; otherwise each becomes an empty rep.
		/// A null response gives two empty reps and a null comment, which leaves the resolution and
		/// audit unchanged.
		/// </summary>
		internal static void HandleSystemActionClosingIncident(Fenvolia.cSupport.Entities.Incident incident, Fenvolia.cSupport.Entities.IncidentAuditHistory audit, Fenvolia.cSupport.Workflow.Entities.ApprovalResponse response)
		{
			Fenvolia.cSupport.Entities.SupportRepresentative approver;
			if (response != null && response.Approver != null && response.Approver.Type == Fenvolia.cSupport.Workflow.Entities.ApproverType.Rep)
			{
				approver = new Fenvolia.cSupport.Entities.SupportRepresentative(response.Approver.Id);
			}
			else
			{
				approver = new Fenvolia.cSupport.Entities.SupportRepresentative();
			}

			Fenvolia.cSupport.Entities.SupportRepresentative overrider;
			if (response != null && response.Overrider != null && response.Overrider.Type == Fenvolia.cSupport.Workflow.Entities.ApproverType.Rep)
			{
				overrider = new Fenvolia.cSupport.Entities.SupportRepresentative(response.Overrider.Id);
			}
			else
			{
				overrider = new Fenvolia.cSupport.Entities.SupportRepresentative();
			}

			HandleSystemActionClosingIncident(incident, audit, approver, overrider, response != null ? response.Comment : null);
		}
        
		/// <summary>
		/// Closing without an overrider: an empty representative is passed so the approver decides
		/// who closed the incident.
		/// </summary>
		internal static void HandleSystemActionClosingIncident(Fenvolia.cSupport.Entities.Incident incident, Fenvolia.cSupport.Entities.IncidentAuditHistory audit, Fenvolia.cSupport.Entities.IApprover approver, string comment)
        {
            HandleSystemActionClosingIncident(incident, audit, approver, new Fenvolia.cSupport.Entities.SupportRepresentative(), comment);
        }

        /// <summary>
        /// Sets ClosedBy and ClosedDate and, when there is a comment, records it in the resolution
        /// and audit. The closer is the overrider when present, else the approver, each only when a
        /// representative, else an empty rep. ClosedDate is the incident's ModifiedDate. With no
        /// comment, only ClosedBy and ClosedDate change.
        /// </summary>
        internal static void HandleSystemActionClosingIncident(Fenvolia.cSupport.Entities.Incident incident, Fenvolia.cSupport.Entities.IncidentAuditHistory audit, Fenvolia.cSupport.Entities.IApprover approver, Fenvolia.cSupport.Entities.IApprover overrider, string comment)
        {
            Fenvolia.cSupport.Entities.SupportRepresentative who;
            if (overrider != null && !overrider.IsNew)
            {
                who = overrider is Fenvolia.cSupport.Entities.SupportRepresentative ? new Fenvolia.cSupport.Entities.SupportRepresentative(overrider.Identifier) : new Fenvolia.cSupport.Entities.SupportRepresentative();
            }
            else if (approver != null)
            {
                who = approver is Fenvolia.cSupport.Entities.SupportRepresentative ? new Fenvolia.cSupport.Entities.SupportRepresentative(approver.Identifier) : new Fenvolia.cSupport.Entities.SupportRepresentative();
            }
            else
            {
                who = new Fenvolia.cSupport.Entities.SupportRepresentative();
            }

            incident.ClosedBy = new Fenvolia.cSupport.Entities.SupportRepresentative(who.Identifier);
            incident.ClosedDate = incident.ModifiedDate;

            // close it
            if (!string.IsNullOrEmpty(comment))
            {
                // An empty resolution takes the comment as is. An existing one has the comment
                // appended after "<br />". Either way, a "Set" or "Changed Resolution" line is
                // added to any audit text already present.
                if (string.IsNullOrEmpty(incident.IssueResolution))
                {
                    if (string.IsNullOrEmpty(audit.Entry))
                    {
                        audit.Entry = "- Set Resolution <b>To:</b>";                        
                    }
                    else
                    {
                        audit.Entry += string.Format("{0}- Set Resolution <b>To:</b>", System.Environment.NewLine);
                    }

                    incident.IssueResolution = comment;
                }
                else
                {
                    if (string.IsNullOrEmpty(audit.Entry))
                    {
                        audit.Entry = string.Format("- Changed Resolution <b>From:</b> {0} <b>To:</b>", incident.IssueResolution);
                    }
                    else
                    {
                        audit.Entry += string.Format("{0}- Changed Resolution <b>From:</b> {1} <b>To:</b>", System.Environment.NewLine, incident.IssueResolution);
                    }
                    incident.IssueResolution = string.Format("{0}<br />{1}", incident.IssueResolution, comment);
                }

				audit.CreatedDate = incident.ModifiedDate;
				audit.IncidentNumber = incident.Number;
				audit.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative(who.Identifier);
				// Worked example: resolution "Reset" and comment "Done" with an empty audit give
				// the entry "- Changed Resolution <b>From:</b> Reset <b>To:</b> Reset<br />Done."
				// and the resolution "Reset<br />Done".
				audit.Entry += string.Format(" {0}.", incident.IssueResolution);
            }
        }
		#endregion
	}
}
