/*
 * Loads, fills, validates and saves Problem entities through ProblemProvider, with a
 * ProblemLoadSpan deciding which parts are read or written. Both Get overloads read the core row,
 * fill each referenced entity whose span member is loaded, and load each requested collection
 * through the matching collection service. Fill does the same for a Problem that already has an
 * identifier, but skips collections whose span state is Dirty. Save checks required and assigned
 * fields, reads the stored version to detect changes, and inside a TransactionManager transaction
 * runs a duplicate check, the insert or update, timeline events, audit and route history. It then
 * diffs and saves the dependent collections, commits, and rolls back and rethrows on any
 * exception. The remaining public methods each open a provider for one call.
 */
using System;
using System.Data;
using System.Net;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Provides business services for getting and saving Problem objects and their 
	/// dependant objects.
	/// </summary>
	public class ProblemService : ServiceBase
	{
		#region Constructor
		/// <summary>
		/// The private constructor stops instances being made, so the class is used only through
		/// its static members.
		/// </summary>
		private ProblemService()
		{
		}
		#endregion

		#region Get Methods
		/// <summary>
		/// Retrieves a Problem based on the provided identifier.
		/// </summary>
		/// <param name="identifier">The record identifier.</param>
		/// <param name="loadSpan">The load span</param>
		/// <returns>A requested Problem.</returns>
		public static Problem Get(int identifier, ProblemLoadSpan loadSpan)
		{
			// Both checks run before any provider is opened, so bad arguments fail without
			// touching the database.
			ServiceBase.ValidateIdentifier(identifier);
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
					
			Problem problem = null;

			// The provider is disposed when the using block ends, so it serves only the core read;
			// every later step goes through another service.
			using(ProblemProvider provider = new ProblemProvider())
			{
				problem = provider.Get(identifier, loadSpan);
			}

			// A reference is filled only when all three conditions hold: its span member is
			// Loaded, the referenced entity is not new (it has an identifier to look up), and the
			// span asks for its properties. For example, if the Assignee span is Loaded but the
			// Assignee is still new, no lookup happens and the bare object is kept.
			if(problem.LoadSpan.Assignee.State == LoadSpanState.Loaded && !problem.Assignee.IsNew && problem.LoadSpan.Assignee.LoadProperties)
			{
				SupportRepresentativeService.Fill(problem.Assignee);
			}

			if(problem.LoadSpan.PreviousAssignee.State == LoadSpanState.Loaded && !problem.PreviousAssignee.IsNew && problem.LoadSpan.PreviousAssignee.LoadProperties)
			{
				SupportRepresentativeService.Fill(problem.PreviousAssignee);
			}

			if(problem.LoadSpan.Author.State == LoadSpanState.Loaded && !problem.Author.IsNew && problem.LoadSpan.Author.LoadProperties)
			{
				SupportRepresentativeService.Fill(problem.Author);
			}
			
			if(problem.LoadSpan.ModifiedBy.State == LoadSpanState.Loaded && !problem.ModifiedBy.IsNew && problem.LoadSpan.ModifiedBy.LoadProperties)
			{
				SupportRepresentativeService.Fill(problem.ModifiedBy);
			}

			if(problem.LoadSpan.ClosedBy.State == LoadSpanState.Loaded && !problem.ClosedBy.IsNew && problem.LoadSpan.ClosedBy.LoadProperties)
			{
				SupportRepresentativeService.Fill(problem.ClosedBy);
			}

			if(problem.LoadSpan.Category.State == LoadSpanState.Loaded && !problem.Category.IsNew && problem.LoadSpan.Category.LoadProperties)
			{
				// Category is handled differently from the other references: a new object from
				// CategoryService.Get replaces it, using the problem's own Category span, instead
				// of being filled in place.
				problem.Category = CategoryService.Get(problem.Category.Identifier, problem.LoadSpan.Category);
			}

			if(problem.LoadSpan.Group.State == LoadSpanState.Loaded && !problem.Group.IsNew && problem.LoadSpan.Group.LoadProperties)
			{
				GroupService.Fill(problem.Group);
			}

			if(problem.LoadSpan.Status.State == LoadSpanState.Loaded && !problem.Status.IsNew && problem.LoadSpan.Status.LoadProperties)
			{
				ProblemStatusService.Fill(problem.Status);
			}
			
			if(problem.LoadSpan.SourceIncident.State == LoadSpanState.Loaded && !problem.SourceIncident.IsNew && problem.LoadSpan.SourceIncident.LoadProperties)
			{
				IncidentService.Fill(problem.SourceIncident);
			}

			if(problem.LoadSpan.SourcePurchase.State == LoadSpanState.Loaded && !problem.SourcePurchase.IsNew && problem.LoadSpan.SourcePurchase.LoadProperties)
			{
				PurchaseService.Fill(problem.SourcePurchase);
			}

			if(problem.LoadSpan.Impact.State == LoadSpanState.Loaded && !problem.Impact.IsNew && problem.LoadSpan.Impact.LoadProperties)
			{
				ImpactService.Fill(problem.Impact);
			}

			if(problem.LoadSpan.Urgency.State == LoadSpanState.Loaded && !problem.Urgency.IsNew && problem.LoadSpan.Urgency.LoadProperties)
			{
				UrgencyService.Fill(problem.Urgency);
			}

			// Collections are gated only by their Load flag, not by a span state, so every
			// requested collection is read fresh from storage.
			if(problem.LoadSpan.AssociatedIncidents.Load)
			{
				// Every collection assignment in this class sits between SetLoadingStatus(true)
				// and SetLoadingStatus(false); a new collection load should follow the same
				// pattern.
				problem.SetLoadingStatus(true);
				problem.AssociatedIncidents = IncidentCollectionService.GetProblemRelatedIncidents(problem, problem.LoadSpan.AssociatedIncidents);
				problem.SetLoadingStatus(false);
			}

			if(problem.LoadSpan.AssociatedPurchases.Load)
			{
				problem.SetLoadingStatus(true);
				problem.AssociatedPurchases = PurchaseCollectionService.GetEntityAssociatedPurchases(problem, problem.LoadSpan.AssociatedPurchases);
				problem.SetLoadingStatus(false);
			}

			if(problem.LoadSpan.AssociatedChanges.Load)
			{
				problem.SetLoadingStatus(true);
				problem.AssociatedChanges = ChangeCollectionService.GetProblemAssociatedChanges(problem, problem.LoadSpan.AssociatedChanges);
				problem.SetLoadingStatus(false);
			}

			if(problem.LoadSpan.Attachments.Load)
			{
				problem.SetLoadingStatus(true);
				problem.Attachments = ProblemAttachmentCollectionService.Get(problem, problem.LoadSpan.Attachments);
				problem.SetLoadingStatus(false);
			}

			if(problem.LoadSpan.Assets.Load)
			{
				problem.SetLoadingStatus(true);
				problem.Assets = AssetCollectionService.GetAssetsForWorkItem(problem, problem.LoadSpan.Assets);
				problem.SetLoadingStatus(false);
			}

			if(problem.LoadSpan.OtherCustomersToNotify.Load)
			{
				problem.SetLoadingStatus(true);
				problem.OtherCustomersToNotify = CustomerCollectionService.GetOthersToNotify(problem, problem.LoadSpan.OtherCustomersToNotify);
				problem.SetLoadingStatus(false);
			}

			if(problem.LoadSpan.OtherRepsToNotify.Load)
			{
				problem.SetLoadingStatus(true);
				problem.OtherRepsToNotify = SupportRepresentativeCollectionService.GetOthersToNotify(problem, problem.LoadSpan.OtherRepsToNotify);
				problem.SetLoadingStatus(false);
			}

			if (problem.LoadSpan.AssociatedConfigurationItems.Load)
			{
				problem.SetLoadingStatus(true);
				problem.AssociatedConfigurationItems = ConfigurationItemCollectionService.GetConfigurationItemsForContainer(problem, problem.LoadSpan.AssociatedConfigurationItems);
				problem.SetLoadingStatus(false);
			}

			if (problem.LoadSpan.PriorityTimelineEvents.Load)
			{
				problem.SetLoadingStatus(true);
				// The timeline event collections have no dedicated lookup, so each block builds
				// its own EntityQuery that filters on "Problem.Identifier" equal to this problem's
				// identifier.
				EntityQuery query = new EntityQuery();
				query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Problem.Identifier", EntityQuery.SearchFilterCondition.Is, problem.Identifier));
				problem.PriorityTimelineEvents = PriorityTimelineEventCollectionService.Get(query, problem.LoadSpan.PriorityTimelineEvents);
				problem.SetLoadingStatus(false);
			}

			if (problem.LoadSpan.CategoryTimelineEvents.Load)
			{
				problem.SetLoadingStatus(true);
				EntityQuery query = new EntityQuery();
				query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Problem.Identifier", EntityQuery.SearchFilterCondition.Is, problem.Identifier));
				problem.CategoryTimelineEvents = CategoryTimelineEventCollectionService.Get(query, problem.LoadSpan.CategoryTimelineEvents);
				problem.SetLoadingStatus(false);
			}

			if (problem.LoadSpan.StatusTimelineEvents.Load)
			{
				problem.SetLoadingStatus(true);
				EntityQuery query = new EntityQuery();
				query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Problem.Identifier", EntityQuery.SearchFilterCondition.Is, problem.Identifier));
				problem.StatusTimelineEvents = StatusTimelineEventCollectionService.Get(query, problem.LoadSpan.StatusTimelineEvents);
				problem.SetLoadingStatus(false);
			}

			if (problem.LoadSpan.AssigneeTimelineEvents.Load)
			{
				problem.SetLoadingStatus(true);
				EntityQuery query = new EntityQuery();
				query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Problem.Identifier", EntityQuery.SearchFilterCondition.Is, problem.Identifier));
				problem.AssigneeTimelineEvents = AssigneeTimelineEventCollectionService.Get(query, problem.LoadSpan.AssigneeTimelineEvents);
				problem.SetLoadingStatus(false);
			}

			// The returned problem carries the span the provider attached, so callers can inspect
			// problem.LoadSpan to see what was loaded.
			return problem;
		}

		/// <summary>
		/// Retrieves a Problem based on the provided number.
		/// </summary>
		/// <param name="number">The problem number.</param>
		/// <param name="loadSpan">The load span</param>
		/// <returns>A requested Problem.</returns>
		public static Problem Get(string number, ProblemLoadSpan loadSpan)
		{
			// Unlike the identifier overload, only the load span is validated here; the number
			// goes to the provider unchecked.
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			Problem problem = null;

			using(ProblemProvider provider = new ProblemProvider())
			{
				// The provider method takes the load span first and the number second, the reverse
				// of this method's parameters.
				problem = provider.GetProblemByNumber(loadSpan, number);
			}

			// Early-out here if the new problem is empty.
			if(problem.IsNew)
			{
				// Returning here skips all fills and collection loads; the collection queries
				// below filter on this problem's identifier, which an unmatched number does not
				// supply.
				return problem;
			}

			// From here to the end, the method repeats Get(int, ProblemLoadSpan) step for step, so
			// a change to one usually needs the same change in the other.
			if(problem.LoadSpan.Assignee.State == LoadSpanState.Loaded && !problem.Assignee.IsNew && problem.LoadSpan.Assignee.LoadProperties)
			{
				SupportRepresentativeService.Fill(problem.Assignee);
			}

			if(problem.LoadSpan.PreviousAssignee.State == LoadSpanState.Loaded && !problem.PreviousAssignee.IsNew && problem.LoadSpan.PreviousAssignee.LoadProperties)
			{
				SupportRepresentativeService.Fill(problem.PreviousAssignee);
			}

			if(problem.LoadSpan.Author.State == LoadSpanState.Loaded && !problem.Author.IsNew && problem.LoadSpan.Author.LoadProperties)
			{
				SupportRepresentativeService.Fill(problem.Author);
			}
			
			if(problem.LoadSpan.ModifiedBy.State == LoadSpanState.Loaded && !problem.ModifiedBy.IsNew && problem.LoadSpan.ModifiedBy.LoadProperties)
			{
				SupportRepresentativeService.Fill(problem.ModifiedBy);
			}

			if(problem.LoadSpan.ClosedBy.State == LoadSpanState.Loaded && !problem.ClosedBy.IsNew && problem.LoadSpan.ClosedBy.LoadProperties)
			{
				SupportRepresentativeService.Fill(problem.ClosedBy);
			}

			if(problem.LoadSpan.Category.State == LoadSpanState.Loaded && !problem.Category.IsNew && problem.LoadSpan.Category.LoadProperties)
			{
				problem.Category = CategoryService.Get(problem.Category.Identifier, problem.LoadSpan.Category);
			}

			if(problem.LoadSpan.Group.State == LoadSpanState.Loaded && !problem.Group.IsNew && problem.LoadSpan.Group.LoadProperties)
			{
				GroupService.Fill(problem.Group);
			}

			if(problem.LoadSpan.Status.State == LoadSpanState.Loaded && !problem.Status.IsNew && problem.LoadSpan.Status.LoadProperties)
			{
				ProblemStatusService.Fill(problem.Status);
			}
			
			if(problem.LoadSpan.SourceIncident.State == LoadSpanState.Loaded && !problem.SourceIncident.IsNew && problem.LoadSpan.SourceIncident.LoadProperties)
			{
				IncidentService.Fill(problem.SourceIncident);
			}

			if(problem.LoadSpan.SourcePurchase.State == LoadSpanState.Loaded && !problem.SourcePurchase.IsNew && problem.LoadSpan.SourcePurchase.LoadProperties)
			{
				PurchaseService.Fill(problem.SourcePurchase);
			}

			if(problem.LoadSpan.Impact.State == LoadSpanState.Loaded && !problem.Impact.IsNew && problem.LoadSpan.Impact.LoadProperties)
			{
				ImpactService.Fill(problem.Impact);
			}

			if(problem.LoadSpan.Urgency.State == LoadSpanState.Loaded && !problem.Urgency.IsNew && problem.LoadSpan.Urgency.LoadProperties)
			{
				UrgencyService.Fill(problem.Urgency);
			}

			if(problem.LoadSpan.AssociatedIncidents.Load)
			{
				problem.SetLoadingStatus(true);
				problem.AssociatedIncidents = IncidentCollectionService.GetProblemRelatedIncidents(problem, problem.LoadSpan.AssociatedIncidents);
				problem.SetLoadingStatus(false);
			}

			if(problem.LoadSpan.AssociatedPurchases.Load)
			{
				problem.SetLoadingStatus(true);
				problem.AssociatedPurchases = PurchaseCollectionService.GetEntityAssociatedPurchases(problem, problem.LoadSpan.AssociatedPurchases);
				problem.SetLoadingStatus(false);
			}

			if(problem.LoadSpan.AssociatedChanges.Load)
			{
				problem.SetLoadingStatus(true);
				problem.AssociatedChanges = ChangeCollectionService.GetProblemAssociatedChanges(problem, problem.LoadSpan.AssociatedChanges);
				problem.SetLoadingStatus(false);
			}

			if(problem.LoadSpan.Attachments.Load)
			{
				problem.SetLoadingStatus(true);
				problem.Attachments = ProblemAttachmentCollectionService.Get(problem, problem.LoadSpan.Attachments);
				problem.SetLoadingStatus(false);
			}

			if(problem.LoadSpan.Assets.Load)
			{
				problem.SetLoadingStatus(true);
				problem.Assets = AssetCollectionService.GetAssetsForWorkItem(problem, problem.LoadSpan.Assets);
				problem.SetLoadingStatus(false);
			}

			if(problem.LoadSpan.OtherCustomersToNotify.Load)
			{
				problem.SetLoadingStatus(true);
				problem.OtherCustomersToNotify = CustomerCollectionService.GetOthersToNotify(problem, problem.LoadSpan.OtherCustomersToNotify);
				problem.SetLoadingStatus(false);
			}

			if(problem.LoadSpan.OtherRepsToNotify.Load)
			{
				problem.SetLoadingStatus(true);
				problem.OtherRepsToNotify = SupportRepresentativeCollectionService.GetOthersToNotify(problem, problem.LoadSpan.OtherRepsToNotify);
				problem.SetLoadingStatus(false);
			}

			if (problem.LoadSpan.AssociatedConfigurationItems.Load)
			{
				problem.SetLoadingStatus(true);
				problem.AssociatedConfigurationItems = ConfigurationItemCollectionService.GetConfigurationItemsForContainer(problem, problem.LoadSpan.AssociatedConfigurationItems);
				problem.SetLoadingStatus(false);
			}

			if (problem.LoadSpan.PriorityTimelineEvents.Load)
			{
				problem.SetLoadingStatus(true);
				EntityQuery query = new EntityQuery();
				query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Problem.Identifier", EntityQuery.SearchFilterCondition.Is, problem.Identifier));
				problem.PriorityTimelineEvents = PriorityTimelineEventCollectionService.Get(query, problem.LoadSpan.PriorityTimelineEvents);
				problem.SetLoadingStatus(false);
			}

			if (problem.LoadSpan.CategoryTimelineEvents.Load)
			{
				problem.SetLoadingStatus(true);
				EntityQuery query = new EntityQuery();
				query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Problem.Identifier", EntityQuery.SearchFilterCondition.Is, problem.Identifier));
				problem.CategoryTimelineEvents = CategoryTimelineEventCollectionService.Get(query, problem.LoadSpan.CategoryTimelineEvents);
				problem.SetLoadingStatus(false);
			}

			if (problem.LoadSpan.StatusTimelineEvents.Load)
			{
				problem.SetLoadingStatus(true);
				EntityQuery query = new EntityQuery();
				query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Problem.Identifier", EntityQuery.SearchFilterCondition.Is, problem.Identifier));
				problem.StatusTimelineEvents = StatusTimelineEventCollectionService.Get(query, problem.LoadSpan.StatusTimelineEvents);
				problem.SetLoadingStatus(false);
			}

			if (problem.LoadSpan.AssigneeTimelineEvents.Load)
			{
				problem.SetLoadingStatus(true);
				EntityQuery query = new EntityQuery();
				query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Problem.Identifier", EntityQuery.SearchFilterCondition.Is, problem.Identifier));
				problem.AssigneeTimelineEvents = AssigneeTimelineEventCollectionService.Get(query, problem.LoadSpan.AssigneeTimelineEvents);
				problem.SetLoadingStatus(false);
			}

			return problem;
		}
		#endregion

		#region Fill Methods
		/// <summary>
		/// Fills the properties of the inbound Problem.
		/// </summary>
		/// <param name="problem">An empty (but identified) Problem.</param>
		internal static void Fill(Problem problem)
		{
			// The problem must already carry an identifier; the provider fills its properties in
			// place rather than returning a new object.
			ServiceBase.ValidateEntity(problem, "problem");

			// If the span does not ask for properties, the method does nothing at all, not even
			// the collection loads.
			if(problem.LoadSpan.LoadProperties)
			{
				using(ProblemProvider provider = new ProblemProvider())
				{
					// provider.Fill writes into the passed object, so callers holding a reference
					// to it see the loaded values.
					provider.Fill(problem);
				}

				// A collection is reloaded only when its Load flag is set and its state is not
				// Dirty, so unsaved edits the caller made to that collection are kept rather than
				// overwritten by the stored rows.
				if(problem.LoadSpan.AssociatedIncidents.Load && problem.LoadSpan.AssociatedIncidents.State != LoadSpanState.Dirty)
				{
					problem.SetLoadingStatus(true);
					// Incidents and changes are looked up with a fresh Problem holding only the
					// identifier, while the other collections receive the problem itself.
					problem.AssociatedIncidents = IncidentCollectionService.GetProblemRelatedIncidents(new Problem(problem.Identifier), problem.LoadSpan.AssociatedIncidents);
					problem.SetLoadingStatus(false);
				}

				if(problem.LoadSpan.AssociatedPurchases.Load && problem.LoadSpan.AssociatedPurchases.State != LoadSpanState.Dirty)
				{
					problem.SetLoadingStatus(true);
					problem.AssociatedPurchases = PurchaseCollectionService.GetEntityAssociatedPurchases(problem, problem.LoadSpan.AssociatedPurchases);
					problem.SetLoadingStatus(false);
				}

				if(problem.LoadSpan.AssociatedChanges.Load && problem.LoadSpan.AssociatedChanges.State != LoadSpanState.Dirty)
				{
					problem.SetLoadingStatus(true);
					problem.AssociatedChanges = ChangeCollectionService.GetProblemAssociatedChanges(new Problem(problem.Identifier), problem.LoadSpan.AssociatedChanges);
					problem.SetLoadingStatus(false);
				}

				if(problem.LoadSpan.Attachments.Load && problem.LoadSpan.Attachments.State != LoadSpanState.Dirty)
				{
					problem.SetLoadingStatus(true);
					problem.Attachments = ProblemAttachmentCollectionService.Get(problem, problem.LoadSpan.Attachments);
					problem.SetLoadingStatus(false);
				}

				if(problem.LoadSpan.Assets.Load && problem.LoadSpan.Assets.State != LoadSpanState.Dirty)
				{
					problem.SetLoadingStatus(true);
					problem.Assets = AssetCollectionService.GetAssetsForWorkItem(problem, problem.LoadSpan.Assets);
					problem.SetLoadingStatus(false);
				}

				if(problem.LoadSpan.OtherCustomersToNotify.Load && problem.LoadSpan.OtherCustomersToNotify.State != LoadSpanState.Dirty)
				{
					problem.SetLoadingStatus(true);
					problem.OtherCustomersToNotify = CustomerCollectionService.GetOthersToNotify(problem, problem.LoadSpan.OtherCustomersToNotify);
					problem.SetLoadingStatus(false);
				}

				if(problem.LoadSpan.OtherRepsToNotify.Load && problem.LoadSpan.OtherRepsToNotify.State != LoadSpanState.Dirty)
				{
					problem.SetLoadingStatus(true);
					// Fill uses GetAllOthersToNotify here, while both Get overloads call
					// GetOthersToNotify for the same collection.
					problem.OtherRepsToNotify = SupportRepresentativeCollectionService.GetAllOthersToNotify(problem, problem.LoadSpan.OtherRepsToNotify);
					problem.SetLoadingStatus(false);
				}

				if (problem.LoadSpan.AssociatedConfigurationItems.Load && problem.LoadSpan.AssociatedConfigurationItems.State != LoadSpanState.Dirty)
				{
					problem.SetLoadingStatus(true);
					problem.AssociatedConfigurationItems = ConfigurationItemCollectionService.GetConfigurationItemsForContainer(problem, problem.LoadSpan.AssociatedConfigurationItems);
					problem.SetLoadingStatus(false);
				}

				if (problem.LoadSpan.PriorityTimelineEvents.Load && problem.LoadSpan.PriorityTimelineEvents.State != LoadSpanState.Dirty)
				{
					problem.SetLoadingStatus(true);
					EntityQuery query = new EntityQuery();
					query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Problem.Identifier", EntityQuery.SearchFilterCondition.Is, problem.Identifier));
					problem.PriorityTimelineEvents = PriorityTimelineEventCollectionService.Get(query, problem.LoadSpan.PriorityTimelineEvents);
					problem.SetLoadingStatus(false);
				}

				if (problem.LoadSpan.CategoryTimelineEvents.Load && problem.LoadSpan.CategoryTimelineEvents.State != LoadSpanState.Dirty)
				{
					problem.SetLoadingStatus(true);
					EntityQuery query = new EntityQuery();
					query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Problem.Identifier", EntityQuery.SearchFilterCondition.Is, problem.Identifier));
					problem.CategoryTimelineEvents = CategoryTimelineEventCollectionService.Get(query, problem.LoadSpan.CategoryTimelineEvents);
					problem.SetLoadingStatus(false);
				}

				if (problem.LoadSpan.StatusTimelineEvents.Load && problem.LoadSpan.StatusTimelineEvents.State != LoadSpanState.Dirty)
				{
					problem.SetLoadingStatus(true);
					EntityQuery query = new EntityQuery();
					query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Problem.Identifier", EntityQuery.SearchFilterCondition.Is, problem.Identifier));
					problem.StatusTimelineEvents = StatusTimelineEventCollectionService.Get(query, problem.LoadSpan.StatusTimelineEvents);
					problem.SetLoadingStatus(false);
				}

				if (problem.LoadSpan.AssigneeTimelineEvents.Load && problem.LoadSpan.AssigneeTimelineEvents.State != LoadSpanState.Dirty)
				{
					problem.SetLoadingStatus(true);
					EntityQuery query = new EntityQuery();
					query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Problem.Identifier", EntityQuery.SearchFilterCondition.Is, problem.Identifier));
					problem.AssigneeTimelineEvents = AssigneeTimelineEventCollectionService.Get(query, problem.LoadSpan.AssigneeTimelineEvents);
					problem.SetLoadingStatus(false);
				}
			}
		}
		#endregion

		#region Save Methods
		/// <summary>
		/// Saves the provided Problem.
		/// </summary>
		/// <param name="problem">The Problem to save.</param>
		public static void Save(Problem problem)
		{
			// With an empty prefix, the audit entry is exactly the text AuditService.Audit
			// returns.
			Save(problem, string.Empty);
		}
		/// <summary>
		/// Validates the problem, then in one transaction writes it, its timeline events, audit
		/// entry and route history, followed by its dirty dependent collections. A duplicate-number
		/// check runs whenever the problem is new or its Number was assigned. The auditPrefix is
		/// prepended to the audit text, and an entry that adds nothing beyond the prefix is not
		/// stored.
		/// </summary>
		public static void Save(Problem problem, string auditPrefix)
		{
			// This call passes false as a third argument, unlike the validation calls elsewhere in
			// this class.
			ServiceBase.ValidateEntity(problem, "problem", false);
			if(!problem.LoadSpan.IsDirty)
			{
				// A problem with nothing dirty returns here, so no database work, audit or load
				// span status update happens.
				return;
			}

			// Audit Work.
			bool requiresAudit = problem.IsNew;
			// This stays null unless the duplicate check below runs and finds a match, which is
			// what triggers DuplicateEntryException.
			Problem dupeProblem = null;

			// Strict Validation.
			if(problem.IsNew && problem.LoadSpan.Number.State != LoadSpanState.Dirty)
			{
				// A new problem must have Number assigned; otherwise the save fails before any
				// database access.
				throw new ArgumentException("The field is required and must be assigned a value.", "problem.Number");
			}
			
			// An assigned Number is rejected when null or exactly empty; a whitespace-only number
			// such as " " passes this check.
			if(problem.LoadSpan.Number.State == LoadSpanState.Dirty)
			{
				if(problem.Number == null)
				{
					throw new ArgumentNullException("problem.Number", "The parameter cannot be null.");
				}
				
				if(problem.Number == String.Empty)
				{
					throw new ArgumentOutOfRangeException("problem.Number", problem.Number, "The value is not valid.");
				}
			}

			if(problem.LoadSpan.Number.State == LoadSpanState.Dirty)
			{
				// Assigning Number on an existing problem also sets requiresAudit, so the
				// duplicate check runs whenever the number may have changed, not only on insert.
				requiresAudit = true;
			}

			// CreatedDate is required only for new problems; existing ones keep their stored value
			// unless it is assigned again.
			if(problem.IsNew && problem.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "problem.CreatedDate");
			}
			
			if(problem.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
			{
				// DateTime.MinValue and DateTime.MaxValue are both refused, so an unset default
				// date cannot be saved.
				if(problem.CreatedDate == DateTime.MinValue || problem.CreatedDate == DateTime.MaxValue)
				{
					throw new ArgumentOutOfRangeException("problem.CreatedDate", problem.CreatedDate, "The value is not valid.");
				}
			}

			// ModifiedDate is required on every save, new or existing, so each caller must set it
			// before calling Save; the association helpers also stamp their audit entries with it.
			if(problem.LoadSpan.ModifiedDate.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "problem.ModifiedDate");
			}
			
			if(problem.LoadSpan.ModifiedDate.State == LoadSpanState.Dirty)
			{
				if(problem.ModifiedDate == DateTime.MinValue || problem.ModifiedDate == DateTime.MaxValue)
				{
					throw new ArgumentOutOfRangeException("problem.ModifiedDate", problem.ModifiedDate, "The value is not valid.");
				}
			}
			
			// ClosedDate is optional and is range-checked only when it has been assigned.
			if(problem.LoadSpan.ClosedDate.State == LoadSpanState.Dirty)
			{
				if(problem.ClosedDate == DateTime.MinValue || problem.ClosedDate == DateTime.MaxValue)
				{
					throw new ArgumentOutOfRangeException("problem.ClosedDate", problem.ClosedDate, "The value is not valid.");
				}
			}

			// For new problems ShortDescription must be assigned, but its content is not checked,
			// so an empty string passes.
			if(problem.IsNew && problem.LoadSpan.ShortDescription.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "problem.ShortDescription");
			}

			// An assigned Priority of -1 is refused; any other integer is accepted.
			if(problem.LoadSpan.Priority.State == LoadSpanState.Dirty && problem.Priority == -1)
			{
				throw new ArgumentOutOfRangeException("problem.Priority", problem.Priority, "The value is not valid.");
			}

			// Author is required only for new problems, while ModifiedBy below is required on
			// every save.
			if(problem.IsNew && problem.LoadSpan.Author.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "Author");
			}

			if(problem.LoadSpan.ModifiedBy.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "ModifiedBy");
			}

			if(problem.IsNew && problem.LoadSpan.Status.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "Status");
			}

			// An assigned Status must be non-null and must not be new, so it has to refer to a
			// status that already exists in storage.
			if(problem.LoadSpan.Status.State == LoadSpanState.Dirty)
			{
				if(problem.Status == null)
				{
					throw new ArgumentNullException("problem.Status", "The parameter cannot be null.");
				}
				
				if(problem.Status.IsNew)
				{
					throw new ArgumentOutOfRangeException("problem.Status", (object)problem.Status, "The value is not valid.");
				}
			}

			// Impact and Urgency are each required only when the problem is new; an existing
			// problem may be saved without touching them.
			if(problem.IsNew && problem.LoadSpan.Impact.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "Impact");
			}

			if(problem.IsNew && problem.LoadSpan.Urgency.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "Urgency");
			}
			
			// Do it.
			try
			{
				// isNew is captured once, before the insert, so every later step goes by the state
				// at the start of the save.
				bool isNew = problem.IsNew;
				Problem originalProblem = null;

				// Get the Status type so we know whether we should record a closed date.
				problem.LoadSpan.Status.Type.Load = true;

				if(!isNew)
				{
					// For an existing problem, the stored version is read with a narrow span:
					// priority, category and status always, and assignee only when it was
					// reassigned. These values feed the change flags and the route history check.
					// This read goes through ProblemService.Get and happens before the transaction
					// begins.
					ProblemLoadSpan loadSpan = new ProblemLoadSpan(false);
					loadSpan.Assignee.Load = problem.LoadSpan.Assignee.State == LoadSpanState.Dirty;
					loadSpan.Priority.Load = true;
					loadSpan.Category.Load = true;
					loadSpan.Status.Load = true;
					
					originalProblem = ProblemService.Get(problem.Identifier, loadSpan);
				}
				else if(problem.LoadSpan.Assignee.State == LoadSpanState.Dirty && !problem.Assignee.IsNew)
				{
					// For a new problem with an assigned, existing assignee, RouteCount is
					// requested so the route history check further down can use it.
					problem.LoadSpan.RouteCount.Load = true;
				}

				// The audit item is built before the transaction, with identifier 0 and a fully
				// loading span, and it is saved only after the problem itself is written.
				ProblemAuditHistory auditItem = new ProblemAuditHistory(0, new ProblemAuditHistoryLoadSpan(true));
				
				auditItem.CreatedDate = DateTime.Now;
				// The audit text is taken from the problem before insert or update, so it
				// describes the pending changes; with a prefix "P: " and audit text "x", the entry
				// is "P: x".
				auditItem.Entry = string.IsNullOrEmpty(auditPrefix) ? AuditService.Audit(problem) : string.Format("{0}{1}", auditPrefix, AuditService.Audit(problem));

				SupportRepresentativeLoadSpan supportRepLoadSpan = new SupportRepresentativeLoadSpan(false);
				supportRepLoadSpan.DisplayName.Load = true;

				try
				{
					// The audit owner is the current representative; if reading it throws for any
					// reason, representative 0 is used instead of failing the save.
					auditItem.Owner = new SupportRepresentative(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier, supportRepLoadSpan);
				}
				catch(Exception)
				{
					auditItem.Owner = new SupportRepresentative(0, supportRepLoadSpan);
				}

				// Everything from here to Commit runs inside this transaction; an exception before
				// this line reaches the catch block with no transaction open, so nothing is rolled
				// back.
				TransactionManager.BeginTransaction();

				using(ProblemProvider provider = new ProblemProvider())
				{
					// A flag is true when the field was assigned and either the problem is new or
					// the value differs from the stored one. For example, assigning an existing
					// problem the priority it already has gives priorityChanged false, so no
					// priority timeline event is recorded.
					bool priorityChanged = problem.LoadSpan.Priority.State == LoadSpanState.Dirty
						&& (isNew || problem.Priority != originalProblem.Priority);

					bool categoryChanged = problem.LoadSpan.Category.State == LoadSpanState.Dirty
						&& (isNew || problem.Category != originalProblem.Category);

					bool statusChanged = problem.LoadSpan.Status.State == LoadSpanState.Dirty
						&& (isNew || problem.Status != originalProblem.Status);

					bool assigneeChanged = problem.LoadSpan.Assignee.State == LoadSpanState.Dirty
						&& (isNew || problem.Assignee != originalProblem.Assignee);

					// Dupe check
					if(requiresAudit) 
					{
						// Dupe Comparison is based on current row's number. 
						problem.LoadSpan.Number.Load = true;


						// Create a new LoadSpan and filter out numeric (large) data
						// for performance increase.
						ProblemLoadSpan loadSpan = new ProblemLoadSpan(false);

						// Do the check.
						dupeProblem = provider.GetDuplicateEntity(problem, loadSpan);
					}

					// The duplicate exception carries the number in its Parameters; the catch
					// block below rolls back without passing this exception, unlike other
					// failures.
					if(dupeProblem != null)
					{
						DuplicateEntryException exception = new DuplicateEntryException("Duplicate entry found.");
						exception.Parameters.Add("Number", problem.Number.ToString());

						throw exception;
					}

					// Save the work.
					if(isNew)
					{
						// Insert is used for new problems and Update for existing ones, as decided
						// by isNew from the start of the save.
						provider.Insert(problem);
					}
					else
					{
						provider.Update(problem);
					}

					// Timeline events are recorded after the write and only for the fields whose
					// change flags are true.
					WorkItemService.RecordTimelineEvents(problem, priorityChanged, categoryChanged, statusChanged, assigneeChanged);

					// The audit item is tied to the problem's number as it stands after the write.
					auditItem.ProblemNumber = problem.Number;

					// Audit.
					if(!string.IsNullOrEmpty(auditItem.Entry) && auditItem.Entry != auditPrefix)
					{
						// The entry is stored only when it is non-empty and not just the prefix;
						// with prefix "P: " and empty audit text the entry equals "P: " and is
						// skipped.
						ProblemAuditHistoryService.Save(auditItem);
					}

					// Save History
					if(problem.LoadSpan.Assignee.State == LoadSpanState.Dirty && !problem.Assignee.IsNew)
					{
						// Because && binds tighter than ||, route history is added for a new
						// problem with RouteCount above 0, or for an existing problem whose
						// assignee differs from the stored one.
						if(isNew && problem.RouteCount > 0 || 
							(!isNew && problem.Assignee != originalProblem.Assignee))
						{
							provider.AddProblemRouteHistory(problem);
						}
					}
				}

				// Save Assets.
				if(problem.LoadSpan.Assets.State != LoadSpanState.Clean)
				{
					// Assets are saved for any state other than Clean, while the collections below
					// are saved only when their state is Dirty.
					AssetService.SaveAssetsForWorkItem(problem);
				}

				// Save Other Customers to notify.
				if(problem.LoadSpan.OtherCustomersToNotify.State == LoadSpanState.Dirty)
				{
					// Each dependent collection is saved through its own service, after the main
					// provider has been disposed but before the commit.
					CustomerService.SaveOthersToNotify(problem);
				}

				// Save Other Reps to notify.
				if(problem.LoadSpan.OtherRepsToNotify.State == LoadSpanState.Dirty)
				{
					SupportRepresentativeService.SaveOthersToNotify(problem);
				}

				if (problem.LoadSpan.AssociatedConfigurationItems.State == LoadSpanState.Dirty)
				{
					ConfigurationItemService.SaveItemsForContainer(problem);
				}

				// Related Incidents.
				if(problem.LoadSpan.AssociatedIncidents.State == LoadSpanState.Dirty)
				{
					// Incidents, purchases and changes are diffed against storage by the private
					// helpers below, which also write audit entries on the other side of each
					// association.
					SaveAssociatedIncidents(problem);
				}

				// Related Purchases.
				if(problem.LoadSpan.AssociatedPurchases.State == LoadSpanState.Dirty)
				{
					SaveAssociatedPurchases(problem);
				}

				// Related Changes.
				if(problem.LoadSpan.AssociatedChanges.State == LoadSpanState.Dirty)
				{
					SaveAssociatedChanges(problem);
				}

				// The commit happens only after every dependent save has returned, so an exception
				// from any of them leads to the rollback below.
				TransactionManager.ActiveTransaction.Commit();
			}
			catch(Exception exception)
			{
				// Rollback is attempted only when a transaction is open; a duplicate entry uses
				// the plain Rollback, while every other exception is passed to Rollback.
				if(TransactionManager.InTransaction)
				{
					if(exception is DuplicateEntryException)
					{
						TransactionManager.ActiveTransaction.Rollback();
					}
					else
					{
						TransactionManager.ActiveTransaction.Rollback(exception);
					}
				}
				
				// throw without an argument rethrows the original exception with its stack trace
				// intact.
				throw;
			}

			// Span states are updated only after a successful commit; when the save fails they
			// stay dirty, so the same problem can be saved again.
			UpdateDirtyLoadSpanStatuses(problem.LoadSpan);
		}

		/// <summary>
		/// Saves the problem' associated incidents.
		/// </summary>
		/// <param name="problem">The problem to update.</param>
		private static void SaveAssociatedIncidents(Problem problem)
		{
			// Only Number is loaded for the stored incidents, since the audit entries below need
			// nothing else.
			IncidentLoadSpan loadSpan = new IncidentLoadSpan();
			loadSpan.Number.Load = true;

			// The stored associations are compared with problem.AssociatedIncidents; removals are
			// handled first, then additions.
			IncidentCollection originalIncidents = IncidentCollectionService.GetProblemRelatedIncidents(problem, loadSpan);
			IncidentCollection removedIncidents = new IncidentCollection();

			// Look for any removed associations.
			foreach(Incident incident in originalIncidents)
			{
				// Removed incidents are gathered into a separate collection so originalIncidents
				// is not modified while it is being enumerated.
				if(!problem.AssociatedIncidents.Contains(incident))
				{
					removedIncidents.Add(incident);
				}
			}

			// Handle the removals.
			IncidentAuditHistory auditItem;

			foreach(Incident incident in removedIncidents)
			{
				// If a removed incident was the problem's source incident, that link is cleared as
				// well, using a Problem that holds only the identifier.
				if(problem.SourceIncident == incident)
				{
					WorkItemService.ClearSourceIncident(new Problem(problem.Identifier));
				}

				RemoveRelatedIncident(problem, incident);
				// After this loop originalIncidents holds only the kept associations, and the
				// additions loop compares against it.
				originalIncidents.Remove(incident);

				auditItem = new IncidentAuditHistory();

				try
				{
					// Audit entries are owned by the problem's ModifiedBy representative; if
					// building it throws, representative 0 is used.
					auditItem.Owner = new SupportRepresentative(problem.ModifiedBy.Identifier, problem.LoadSpan.ModifiedBy);
				}
				catch(Exception)
				{
					auditItem.Owner = new SupportRepresentative(0, problem.LoadSpan.ModifiedBy);
				}

				// The audit date is the problem's ModifiedDate, which Save requires to be assigned
				// and within range.
				auditItem.CreatedDate = problem.ModifiedDate;
				auditItem.Entry = string.Format("- Removed from Associated Problem: {0}.", problem.Number);
				auditItem.IncidentNumber = incident.Number;

				IncidentAuditHistoryService.Save(auditItem);
			}

			// Now deal with the additions.
			foreach(Incident incident in problem.AssociatedIncidents)
			{
				// Only incidents that are not already stored are added, so calling this again with
				// an unchanged collection writes nothing.
				if(!originalIncidents.Contains(incident))
				{
					SaveRelatedIncident(problem, incident);

					auditItem = new IncidentAuditHistory();

					try
					{
						auditItem.Owner = new SupportRepresentative(problem.ModifiedBy.Identifier, problem.LoadSpan.ModifiedBy);
					}
					catch(Exception)
					{
						auditItem.Owner = new SupportRepresentative(0, problem.LoadSpan.ModifiedBy);
					}

					auditItem.CreatedDate = problem.ModifiedDate;
					auditItem.Entry = string.Format("- Added to Associated Problem: {0}.", problem.Number);
					auditItem.IncidentNumber = incident.Number;

					IncidentAuditHistoryService.Save(auditItem);
				}
			}
		}

		/// <summary>
		/// Saves the problems' associated purchases.
		/// </summary>
		/// <param name="problem">The problem to update.</param>
		private static void SaveAssociatedPurchases(Problem problem)
		{
			// SourceProblem is loaded on the stored purchases so the removal loop can check
			// whether a purchase was created from this problem.
			PurchaseLoadSpan loadSpan = new PurchaseLoadSpan();
			loadSpan.SourceProblem.Load = true;

			PurchaseCollection originalPurchases = PurchaseCollectionService.GetEntityAssociatedPurchases(problem, loadSpan);
			PurchaseCollection removedPurchases = new PurchaseCollection();

			// Look for any removed associations.
			foreach(Purchase purchase in originalPurchases)
			{
				if(!problem.AssociatedPurchases.Contains(purchase))
				{
					removedPurchases.Add(purchase);
				}
			}

			// Handle the removals.
			PurchaseAuditHistory auditItem;

			foreach(Purchase purchase in removedPurchases)
			{
				// Removing a purchase can clear two links: the problem's source purchase, and the
				// purchase's own source problem when it points back to this problem.
				if(problem.SourcePurchase == purchase)
				{
					WorkItemService.ClearSourcePurchase(new Problem(problem.Identifier));
				}

				if(purchase.SourceProblem == problem)
				{
					WorkItemService.ClearPurchaseSource(problem, purchase);
				}
				
				// The association itself is removed and added through PurchaseService rather than
				// ProblemProvider.
				PurchaseService.RemoveAssociatedProblem(purchase, problem);
				originalPurchases.Remove(purchase);

				auditItem = new PurchaseAuditHistory();

				try
				{
					auditItem.Owner = new SupportRepresentative(problem.ModifiedBy.Identifier, problem.LoadSpan.ModifiedBy);
				}
				catch(Exception)
				{
					auditItem.Owner = new SupportRepresentative(0, problem.LoadSpan.ModifiedBy);
				}

				auditItem.CreatedDate = problem.ModifiedDate;
				auditItem.Entry = string.Format("- Removed from Associated Problems: {0}.", problem.Number);
				auditItem.PurchaseNumber = purchase.Number;

				PurchaseAuditHistoryService.Save(auditItem);
			}

			// Now deal with the additions.
			foreach(Purchase purchase in problem.AssociatedPurchases)
			{
				// A purchase is linked only when it is not among the stored associations that
				// remain after the removals.
				if(!originalPurchases.Contains(purchase))
				{
					PurchaseService.SaveAssociatedProblem(purchase, problem);

					auditItem = new PurchaseAuditHistory();

					try
					{
						auditItem.Owner = new SupportRepresentative(problem.ModifiedBy.Identifier, problem.LoadSpan.ModifiedBy);
					}
					catch(Exception)
					{
						auditItem.Owner = new SupportRepresentative(0, problem.LoadSpan.ModifiedBy);
					}

					auditItem.CreatedDate = problem.ModifiedDate;
					auditItem.Entry = string.Format("- Added to Associated Problems: {0}.", problem.Number);
					auditItem.PurchaseNumber = purchase.Number;

					// Each added purchase gets one audit entry on the purchase, naming this
					// problem's number.
					PurchaseAuditHistoryService.Save(auditItem);
				}
			}
		}

		/// <summary>
		/// Saves the problems' associated changes.
		/// </summary>
		/// <param name="problem">The problem to update.</param>
		private static void SaveAssociatedChanges(Problem problem)
		{
			// Only Number is loaded on the stored changes, which is all the audit entries use.
			ChangeLoadSpan loadSpan = new ChangeLoadSpan();
			loadSpan.Number.Load = true;
			
			ChangeCollection originalChanges = ChangeCollectionService.GetProblemAssociatedChanges(problem, loadSpan);
			ChangeCollection removedChanges = new ChangeCollection();

			// Look for any removed associations.
			foreach(Change change in originalChanges)
			{
				if(!problem.AssociatedChanges.Contains(change))
				{
					removedChanges.Add(change);
				}
			}

			// Handle the removals.
			ChangeAuditHistory auditItem;

			foreach(Change change in removedChanges)
			{		
				// Change associations are removed and added through ChangeService; unlike
				// incidents and purchases, no source link is cleared.
				ChangeService.RemoveRelatedProblem(change, problem);
				originalChanges.Remove(change);

				auditItem = new ChangeAuditHistory();

				try
				{
					auditItem.Owner = new SupportRepresentative(problem.ModifiedBy.Identifier, problem.LoadSpan.ModifiedBy);
				}
				catch(Exception)
				{
					auditItem.Owner = new SupportRepresentative(0, problem.LoadSpan.ModifiedBy);
				}

				auditItem.CreatedDate = problem.ModifiedDate;
				auditItem.Entry = string.Format("- Change disassociated from Problem {0}.", problem.Number);
				auditItem.ChangeNumber = change.Number;

				ChangeAuditHistoryService.Save(auditItem);
			}

			// Now deal with the additions.
			foreach(Change change in problem.AssociatedChanges)
			{		
				// The same pattern as for incidents applies: each change in the problem's
				// collection that is not among the stored ones is linked and audited.
				if(!originalChanges.Contains(change))
				{
					ChangeService.SaveRelatedProblem(change, problem);

					auditItem = new ChangeAuditHistory();

					try
					{
						auditItem.Owner = new SupportRepresentative(problem.ModifiedBy.Identifier, problem.LoadSpan.ModifiedBy);
					}
					catch(Exception)
					{
						auditItem.Owner = new SupportRepresentative(0, problem.LoadSpan.ModifiedBy);
					}

					auditItem.CreatedDate = problem.ModifiedDate;
					auditItem.Entry = string.Format("- Change associated with problem {0}.", problem.Number);
					auditItem.ChangeNumber = change.Number;

					ChangeAuditHistoryService.Save(auditItem);
				}
			}
		}
		#endregion

		#region Delete Methods
		/// <summary>
		/// Deletes the provided Problem.
		/// </summary>
		/// <param name="problem">The Problem to delete.</param>
		public static void Delete(Problem problem)
		{
			// The problem must pass entity validation before the provider is asked to delete it.
			ServiceBase.ValidateEntity(problem, "problem");

			using(ProblemProvider provider = new ProblemProvider())
			{
				provider.Delete(problem);
			}
		}
		#endregion

		/// <summary>
		/// Gets the custom fields for the provided problem.
		/// </summary>
		/// <param name="problem">The problem whose custom fields we want.</param>
		/// <returns>A DataSet with the custom fields.</returns>
		public static DataSet GetCustomFieldsForProblem(Problem problem)
		{
			// An eudId of 0 is passed when the caller does not name an End User Defined table.
			return GetCustomFieldsForProblem(problem, 0);
		}

		/// <summary>
		/// Gets the custom fields for the provided problem.
		/// </summary>
		/// <param name="problem">The problem whose custom fields we want.</param>
		/// <param name="eudId">The End User Defined table id.</param>
		/// <returns>A DataSet with the custom fields.</returns>
		public static DataSet GetCustomFieldsForProblem(Problem problem, int eudId)
		{
			// A new problem has no stored row, so null is returned without a query, and callers
			// must handle a null DataSet.
			if(problem.IsNew)
			{
				return null;
			}

			DataSet result;

			using(ProblemProvider provider = new ProblemProvider())
			{
				// The DataSet comes straight from the provider, and this method does not reshape
				// it.
				result = provider.GetCustomFieldsForProblem(problem, eudId);
			}

			return result;
		}

		/// <summary>
		/// Updates the total time worked for the current problem.
		/// </summary>
		/// <param name="currentProblem">The problem to update.</param>
		public static void UpdateTotalTimeWorked(Problem currentProblem)
		{
			// The problem is not validated here; the provider computes the total and the result is
			// assigned between the loading status calls.
			using(ProblemProvider provider = new ProblemProvider())
			{
				currentProblem.SetLoadingStatus(true);
				currentProblem.TotalTimeWorked = provider.GetTimeWorkedForProblem(currentProblem);
				currentProblem.SetLoadingStatus(false);
			}
		}

		/// <summary>
		/// Updates the collection of problem incidents.
		/// </summary>
		/// <param name="currentProblem">The problem to update.</param>
		public static void UpdateRelatedIncidents(Problem currentProblem)
		{
			// Reloads the associated incidents with the problem's current AssociatedIncidents
			// span, replacing the collection in memory.
			using(ProblemProvider provider = new ProblemProvider())
			{
				currentProblem.SetLoadingStatus(true);
				currentProblem.AssociatedIncidents = IncidentCollectionService.GetProblemRelatedIncidents(
					currentProblem, currentProblem.LoadSpan.AssociatedIncidents);
				currentProblem.SetLoadingStatus(false);
			}
		}

		/// <summary>
		/// Saves a problem - incident association.
		/// </summary>
		/// <param name="problem">The problem to update.</param>
		/// <param name="incident">The related incident.</param>
		public static void SaveRelatedIncident(Problem problem, Incident incident)
		{
			// Both entities are validated before the provider writes the link;
			// SaveAssociatedIncidents calls this for each new association.
			ServiceBase.ValidateEntity(problem, "problem");
			ServiceBase.ValidateEntity(incident, "incident");

			using(ProblemProvider provider = new ProblemProvider())
			{
				provider.SaveRelatedIncident(problem, incident);
			}
		}

		/// <summary>
		/// Deletes a problem - incident association.
		/// </summary>
		/// <param name="problem">The related problem.</param>
		/// <param name="incident">The related incident.</param>
		public static void DeleteRelatedIncident(Problem problem, Incident incident)
		{
			// This calls the provider's DeleteRelatedIncident, which is a different method from
			// the RemoveRelatedIncident that SaveAssociatedIncidents uses.
			ServiceBase.ValidateEntity(problem, "problem");
			ServiceBase.ValidateEntity(incident, "incident");

			using(ProblemProvider provider = new ProblemProvider())
			{
				provider.DeleteRelatedIncident(problem, incident);
			}
		}

		/// <summary>
		/// Removes a problem - incident association.
		/// </summary>
		/// <param name="problem">The related problem.</param>
		/// <param name="incident">The related incident.</param>
		public static void RemoveRelatedIncident(Problem problem, Incident incident)
		{
			// This is the removal SaveAssociatedIncidents uses when an incident leaves the
			// problem's collection.
			ServiceBase.ValidateEntity(problem, "problem");
			ServiceBase.ValidateEntity(incident, "incident");

			using(ProblemProvider provider = new ProblemProvider())
			{
				provider.RemoveRelatedIncident(problem, incident);
			}
		}

		/// <summary>
		/// Removes a problem - change association.
		/// </summary>
		/// <param name="problem">The related problem.</param>
		/// <param name="change">The related change.</param>
		public static void RemoveRelatedChange(Problem problem, Change change)
		{
			// Both entities are validated before the provider removes the problem-change link.
			ServiceBase.ValidateEntity(problem, "problem");
			ServiceBase.ValidateEntity(change, "change");

			using(ProblemProvider provider = new ProblemProvider())
			{
				provider.RemoveRelatedChange(problem, change);
			}
		}

		/// <summary>
		/// Gets the code necessary to hyperlink to the provided problem.
		/// </summary>
		/// <param name="problem">The problem we want to link to.</param>
		/// <returns>HTML string.</returns>
		public static string GetProblemLink(Problem problem)
		{
			// A null number becomes an empty string, so the link is built either way, with empty
			// link text.
			string number = problem.Number ?? string.Empty;
			// The number is URI-escaped and any apostrophe left becomes %27, because the URL is
			// embedded in a single-quoted JavaScript string; for example "PR 12" becomes
			// "PR%2012". The whole URL is then HTML-encoded because it appears in two attributes.
			string url = WebUtility.HtmlEncode(Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.TechClientURLVirtualPath +
				"Problem/default.aspx?ID=" + problem.Identifier.ToString() +
				"&Number=" + Uri.EscapeDataString(number).Replace("'", "%27"));

			// The link opens the URL in a new window through onclick and returns false, and href
			// holds the same URL; the visible text is the HTML-encoded number.
			return "<a onclick=\"window.open('" + url +
				"'); return false;\" href=\"" + url + "\">" + WebUtility.HtmlEncode(number) + "</a>";
		}

		private static void SaveOthersToNotify(Problem problem)
		{
		}

		/// <summary>
		/// Clears the route history for the problem.
		/// </summary>
		/// <param name="problem">The problem to update.</param>
		public static void ClearProblemRouteHistory(Problem problem)
		{
			// The problem is validated before its route history is cleared through the provider.
			ServiceBase.ValidateEntity(problem, "problem");

			using(ProblemProvider provider = new ProblemProvider())
			{
				provider.ClearProblemRouteHistory(problem);
			}
		}

		/// <summary>
		/// Determines if a particular problem has been used as the source problem for another problem.
		/// </summary>
		/// <param name="problem">The source problem we want to find.</param>
		/// <returns>True if the source problem is in fact a source problem.  False if not.</returns>
		public static bool IsSourceProblem(Problem problem)
		{
			// The problem is validated and the answer comes from a single provider query.
			ServiceBase.ValidateEntity(problem, "problem");

			bool result = false;

			using(ProblemProvider provider = new ProblemProvider())
			{
				result = provider.IsSourceProblem(problem);
			}

			return result;
		}
	}
}
