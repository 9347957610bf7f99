/*
 * Static entry point for work items (incidents, problems, changes, purchases and service
 * contracts) that routes each call to a per-type service, chosen by the item's runtime type or by
 * an EntityTypes value. The dashboard count methods pass straight through to WorkItemProvider,
 * except that EntityTypes.Workitem merges the incident, problem and change results into one table.
 * Collection and count queries first build a SQL condition from the current representative's view
 * roles and store it on the caller's query. The approval methods locate WorkflowApprovalCycle
 * records by the item's workflow group GUID and approval cycle, write history links and update
 * cycle and approver statuses. RecordWorkflowInfo creates those records; the other Record methods
 * take the first match by index, so they expect it to have run.
 */
namespace Fenvolia.cSupport.Services {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;

	using Fenvolia.Data;

	using Fenvolia.Data.Access;

	using Fenvolia.cSupport.Entities;

	using System.Transactions;
	using System.Data;
	using System.Data.Common;

	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Data;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Data.Proxy;
	using Fenvolia.cSupport.Providers;

	using mivaTix.Framework.Web;

	/// <summary>
	/// Holds no instance state; every member is static and each provider-backed call opens its own
	/// WorkItemProvider and disposes it before returning.
	/// </summary>
	public class WorkItemService : ServiceBase {

		/// <summary>
		/// Private so the class cannot be constructed; callers only use the static members.
		/// </summary>
		private WorkItemService() { }

		/// <summary>
		/// Opens a provider for this single call and disposes it afterwards, even if the provider
		/// throws.
		/// </summary>
		public static void ClearSourceIncident(IWorkItem workItem) {
			using (WorkItemProvider workItemProvider = new WorkItemProvider()) {
				workItemProvider.ClearSourceIncident(workItem);
			}
		}

		/// <summary>
		/// Incident overload of the call above; it goes to the provider's Incident overload of
		/// ClearSourceIncident.
		/// </summary>
		public static void ClearSourceIncident(Incident incident) {
			using (WorkItemProvider workItemProvider = new WorkItemProvider()) {
				workItemProvider.ClearSourceIncident(incident);
			}
		}

		/// <summary>
		/// Problem delete runs this before ProblemService.Delete.
		/// </summary>
		public static void ClearSourceProblem(IWorkItem workItem) {
			using (WorkItemProvider workItemProvider = new WorkItemProvider()) {
				workItemProvider.ClearSourceProblem(workItem);
			}
		}

		/// <summary>
		/// Same per-call provider pattern, for the purchase source of the item.
		/// </summary>
		public static void ClearSourcePurchase(IWorkItem workItem) {
			using (WorkItemProvider workItemProvider = new WorkItemProvider()) {
				workItemProvider.ClearSourcePurchase(workItem);
			}
		}

		/// <summary>
		/// Passes both the work item and the specific purchase to the provider.
		/// </summary>
		public static void ClearPurchaseSource(IWorkItem workItem, Purchase purchase) {
			using (WorkItemProvider workItemProvider = new WorkItemProvider()) {
				workItemProvider.ClearPurchaseSource(workItem, purchase);
			}
		}

		/// <summary>
		/// The workItem argument only selects which service to query by its runtime type; the
		/// record fetched is the one named by identifier. loadSpan is cast to that type's span, so
		/// passing a span of another type throws InvalidCastException. Types not listed here, and a
		/// null workItem, give null.
		/// </summary>
		public static IWorkItem Get(IWorkItem workItem, int identifier, IWorkItemLoadSpan loadSpan) {
			IWorkItem retVal = null;

			if (workItem is Change) {
				retVal = ChangeService.Get(identifier, (ChangeLoadSpan)loadSpan);
			} else if (workItem is Problem) {
				retVal = ProblemService.Get(identifier, (ProblemLoadSpan)loadSpan);
			} else if (workItem is Incident) {
				retVal = IncidentService.Get(identifier, (IncidentLoadSpan)loadSpan);
			} else if (workItem is Purchase) {
				retVal = PurchaseService.Get(identifier, (PurchaseLoadSpan)loadSpan);
			} else if (workItem is ServiceContract) {
				retVal = ServiceContractService.Get(identifier, (ServiceContractLoadSpan)loadSpan);
			}


			return retVal;
		}

		/// <summary>
		/// Changes and purchases that are pending approval have their approval cancelled before
		/// deletion, with a newly constructed SupportRepresentative as the acting rep. Problems
		/// have their source-problem links cleared first. Any other type, incidents included, falls
		/// through with nothing deleted.
		/// </summary>
		public static void Delete(IWorkItem workItem, SupportRepresentative currentRep) {

			if (workItem is Change) {

				if ((workItem as Change).IsPendingApproval) {
					ChangeService.CancelApproval((Change)workItem, new Entities.SupportRepresentative(), "Approval cycle cancelled due to change deletion.");
				}

				// Only the change path passes currentRep on to its service's Delete.
				ChangeService.Delete((Change)workItem, currentRep);

			} else if (workItem is Purchase) {

				if ((workItem as Purchase).IsPendingApproval) {
					PurchaseService.CancelApproval((Purchase)workItem, new Entities.SupportRepresentative(), "Approval cycle cancelled due to change deletion.");
				}

				PurchaseService.Delete((Purchase)workItem);

			} else if (workItem is Problem) {

				// Runs before the delete so the links to this problem are cleared while it still
				// exists.
				ClearSourceProblem(workItem);

				ProblemService.Delete((Problem)workItem);
			}
		}


		/// <summary>
		/// identifiers is passed through unchanged to the collection service. Each branch ORs
		/// status flags, so only items in one of those statuses come back: changes that are in
		/// process, approved, planned or completed; problems that are in process or active;
		/// purchases that are in process or approved. Other types give an empty list.
		/// </summary>
		public static List<IWorkItem> GetByIds(IWorkItem workItem, IWorkItemLoadSpan loadSpan, string identifiers) {
			List<IWorkItem> items = new List<IWorkItem>();

			if (workItem is Change) {
				ChangeCollection changes = ChangeCollectionService.GetByIds((ChangeLoadSpan)loadSpan, (ChangeStatusTypes.InProcess | ChangeStatusTypes.Approved | ChangeStatusTypes.Planned | ChangeStatusTypes.Completed), identifiers);
				foreach (Change change in changes) {
					items.Add(change);
				}
			} else if (workItem is Problem) {
				ProblemCollection problems = ProblemCollectionService.GetByIds((ProblemLoadSpan)loadSpan, (ProblemStatusTypes.InProcess | ProblemStatusTypes.Active), identifiers);
				foreach (Problem problem in problems) {
					items.Add(problem);
				}
			} else if (workItem is Purchase) {
				PurchaseCollection purchases = PurchaseCollectionService.GetByIds((PurchaseLoadSpan)loadSpan, (PurchaseStatusTypes.InProcess | PurchaseStatusTypes.Approved), identifiers);
				foreach (Purchase purchase in purchases) {
					items.Add(purchase);
				}
			}

			return items;
		}


		/// <summary>
		/// A specific type is answered by the provider alone. EntityTypes.Workitem runs three
		/// provider queries and builds one row per priority with the incident count in COUNT beside
		/// problem and change counts.
		/// </summary>
		public static DataSet GetPriorityCounts(EntityTypes workItemType, IncidentViewerQueryType filter, int statusTypeToDisplay) {
			 using (WorkItemProvider provider = new WorkItemProvider()) {
				if (workItemType != EntityTypes.Workitem) {
					return provider.GetPriorityCounts(workItemType, filter, statusTypeToDisplay);
				}
		
				// Only PRIORITY is typed as int; columns added by name alone get DataTable's
				// default string type.
				DataSet ds = new DataSet();
				DataTable dt = new DataTable();

				dt.Columns.Add("PRIORITY_DISPLAY");
				dt.Columns.Add("COUNT");
				dt.Columns.Add("PROBLEM_COUNT");
				dt.Columns.Add("CHANGE_COUNT");
				dt.Columns.Add("PRIORITY", typeof(int));

				//ensure that the priority labels will be in the same order for each query
				int lowCount = 0;
				// Counts start at zero so a priority missing from a result set reads as zero
				// rather than being unset.
				int mediumCount = 0;
				int highCount = 0;
				int emergencyCount = 0;
				int lowProblemCount = 0;
				int mediumProblemCount = 0;
				int highProblemCount = 0;
				int emergencyProblemCount = 0;
				int lowChangeCount = 0;
				int mediumChangeCount = 0;
				int highChangeCount = 0;
				int emergencyChangeCount = 0;

				// The same filter and status code go to all three queries, so the merged columns
				// can be compared with each other.
				DataSet incidents = provider.GetPriorityCounts(EntityTypes.Incident, filter, statusTypeToDisplay);
				DataSet problems = provider.GetPriorityCounts(EntityTypes.Problem, filter, statusTypeToDisplay);
				DataSet changes = provider.GetPriorityCounts(EntityTypes.Change, filter, statusTypeToDisplay);

				// Each call overwrites the four ref variables it receives, so the order of these
				// three calls does not matter.
				GetWorkItemCounts(ref lowCount, ref mediumCount, ref highCount, ref emergencyCount, incidents);
				GetWorkItemCounts(ref lowProblemCount, ref mediumProblemCount, ref highProblemCount, ref emergencyProblemCount, problems);
				GetWorkItemCounts(ref lowChangeCount, ref mediumChangeCount, ref highChangeCount, ref emergencyChangeCount, changes);

				// Rows are added in a fixed order from low to emergency, whatever order the
				// provider returned. For example incidents Low=3, no problem rows and changes
				// Low=1 gives a low row with COUNT 3, PROBLEM_COUNT 0 and CHANGE_COUNT 1.
				AddPriorityRow(dt, lowCount, lowProblemCount, lowChangeCount, IncidentPriority.Low);
				AddPriorityRow(dt, mediumCount, mediumProblemCount, mediumChangeCount, IncidentPriority.Medium);
				AddPriorityRow(dt, highCount, highProblemCount, highChangeCount, IncidentPriority.High);
				AddPriorityRow(dt, emergencyCount, emergencyProblemCount, emergencyChangeCount, IncidentPriority.Emergency);

				ds.Tables.Add(dt);

				return ds;
			}
		}

		/// <summary>
		/// Like GetPriorityCounts, but merges by calendar month into a rolling twelve-month table
		/// whose rows run from the month after the current one, last year, up to the current month
		/// this year.
		/// </summary>
		public static DataSet GetDateCounts(EntityTypes workItemType, IncidentViewerQueryType filter, int statusTypeToDisplay) {

			using (WorkItemProvider provider = new WorkItemProvider()) {

				if (workItemType != EntityTypes.Workitem) {
					return provider.GetDateCounts(workItemType, filter, statusTypeToDisplay);
				}

				DataSet ds = new DataSet();
				DataTable dt = new DataTable();

				dt.Columns.Add("DATE_DISPLAY");
				dt.Columns.Add("COUNT");
				dt.Columns.Add("PROBLEM_COUNT");
				dt.Columns.Add("CHANGE_COUNT");
				// MONTH keeps the bare month number as int for sorting or lookup; DATE_DISPLAY
				// holds the readable label.
				dt.Columns.Add("MONTH", typeof(int));

				// Split months into two lists so that the prior-year months are added first,
				// keeping the rows in chronological order.
				List<int> priorMonths = new List<int>();
				List<int> currentMonths = new List<int>();

				int currentMonth = DateTime.Now.Month;
				int currentYear = DateTime.Now.Year;

				//months after the current month belong to the prior year
				for (int i = 1; i <= 12; i++) {
					// Example: in month 4, months 5 to 12 go to priorMonths and are labelled with
					// the previous year, and months 1 to 4 are labelled with the current year.
					if (i > currentMonth) {
						priorMonths.Add(i);
					} else {
						currentMonths.Add(i);
					}
				}

				DataSet incidents = provider.GetDateCounts(EntityTypes.Incident, filter, statusTypeToDisplay);
				DataSet problems = provider.GetDateCounts(EntityTypes.Problem, filter, statusTypeToDisplay);
				DataSet changes = provider.GetDateCounts(EntityTypes.Change, filter, statusTypeToDisplay);

				// Each list has 13 slots indexed directly by month number, so
				// incidentCounts[month] needs no offset.
				List<int> incidentCounts = GetWorkItemDateCounts(incidents);
				List<int> problemCounts = GetWorkItemDateCounts(problems);
				List<int> changeCounts = GetWorkItemDateCounts(changes);

				foreach (int month in priorMonths) {
					// The year is only used for the label; the provider data carries no year and
					// is keyed by month alone.
					AddDateRow(dt, month, (currentYear - 1), incidentCounts[month], problemCounts[month], changeCounts[month]);
				}

				foreach (int month in currentMonths) {
					AddDateRow(dt, month, currentYear, incidentCounts[month], problemCounts[month], changeCounts[month]);
				}

				ds.Tables.Add(dt);

				return ds;
			}
		}

		/// <summary>
		/// Months where all three counts are zero get no row, so the table can have fewer than
		/// twelve rows.
		/// </summary>
		private static void AddDateRow(DataTable table, int month, int year, int incidentCount, int problemCount, int changeCount) {
			if (incidentCount > 0 || problemCount > 0 || changeCount > 0) {
				DataRow row = table.NewRow();
				// Label is month, a hyphen, then year, with no zero padding, for example 5
				// followed by a hyphen and the four-digit year.
				row["DATE_DISPLAY"] = string.Format("{0}-{1}", month, year);
				row["COUNT"] = incidentCount;
				row["PROBLEM_COUNT"] = problemCount;
				row["CHANGE_COUNT"] = changeCount;
				row["MONTH"] = month;
				table.Rows.Add(row);
			}
		}

		/// <summary>
		/// Returns 13 counts where index n is the count for month n and index 0 stays zero. MONTH
		/// is read through ToString and int.Parse, so any numeric column type works. COUNT is
		/// unboxed with a direct int cast, so it must hold a boxed int. A MONTH outside 0 to 12
		/// throws, and a repeated month keeps the last row's value.
		/// </summary>
		private static List<int> GetWorkItemDateCounts(DataSet results) {
			// Capacity alone does not create elements, hence the loop that fills the list with
			// zeros.
			List<int> counts = new List<int>(13);

			for (int i = 0; i < 13; i++) {
				counts.Add(0);
			}

			if (DataAccessHelper.DataSetContainsRows(results)) {
				foreach (DataRow row in results.Tables[0].Rows) {
					counts[int.Parse(row["MONTH"].ToString())] = (int)row["COUNT"];
				}
			}

			return counts;
		}

		/// <summary>
		/// Rows where all three counts are zero are omitted; PRIORITY_DISPLAY takes the priority's
		/// ToString text and PRIORITY its int value.
		/// </summary>
		private static void AddPriorityRow(DataTable table, int incidentCount, int problemCount, int changeCount, IncidentPriority priority) {
			if (incidentCount > 0 || problemCount > 0 || changeCount > 0) {
				DataRow row = table.NewRow();
				row["COUNT"] = incidentCount;
				row["PROBLEM_COUNT"] = problemCount;
				row["CHANGE_COUNT"] = changeCount;
				row["PRIORITY_DISPLAY"] = priority.ToString();
				row["PRIORITY"] = (int)priority;
				table.Rows.Add(row);
			}
		}

		/// <summary>
		/// Assigns rather than adds, so a priority that appears twice keeps its last row's count.
		/// Priority values other than the four handled are ignored, and an empty or row-less result
		/// leaves the caller's values untouched.
		/// </summary>
		private static void GetWorkItemCounts(ref int lowCount, ref int mediumCount, ref int highCount, ref int emergencyCount, DataSet results) {
			if (DataAccessHelper.DataSetContainsRows(results)) {
				foreach (DataRow row in results.Tables[0].Rows) {
					// Parsing through ToString accepts whatever numeric type the PRIORITY column
					// holds before matching the int case labels.
					switch (int.Parse(row["PRIORITY"].ToString())) {
						case IncidentPriority.Low:
							lowCount = (int)row["COUNT"];
							break;
						case IncidentPriority.Medium:
							mediumCount = (int)row["COUNT"];
							break;
						case IncidentPriority.High:
							highCount = (int)row["COUNT"];
							break;
						case IncidentPriority.Emergency:
							emergencyCount = (int)row["COUNT"];
							break;
					}
				}
			}
		}

		/// <summary>
		/// Passes straight through; unlike the priority and date counts, EntityTypes.Workitem is
		/// handed to the provider unchanged with no merging here.
		/// </summary>
		public static DataSet GetImpactCounts(EntityTypes workItemType, IncidentViewerQueryType filter, int statusType) {

			using (WorkItemProvider provider = new WorkItemProvider()) {
				return provider.GetImpactCounts(workItemType, filter, statusType);
			}
		}

		/// <summary>
		/// Plain pass-through to the provider, disposed when done.
		/// </summary>
		public static DataSet GetUrgencyCounts(EntityTypes workItemType, IncidentViewerQueryType filter, int statusType) {

			using (WorkItemProvider provider = new WorkItemProvider()) {
				return provider.GetUrgencyCounts(workItemType, filter, statusType);
			}
		}

		/// <summary>
		/// Plain pass-through to the provider, disposed when done.
		/// </summary>
		public static DataSet GetVelocityCounts(EntityTypes workItemType, IncidentViewerQueryType filter, int statusTypeToDisplay) {

			using (WorkItemProvider provider = new WorkItemProvider()) {
				return provider.GetVelocityCounts(workItemType, filter, statusTypeToDisplay);
			}
		}

		/// <summary>
		/// Plain pass-through to the provider, disposed when done.
		/// </summary>
		public static DataSet GetIncidentSlaStatusCounts(EntityTypes workItemType, IncidentViewerQueryType filter, int statusTypeToDisplay) {

			using (WorkItemProvider provider = new WorkItemProvider()) {
				return provider.GetIncidentSlaStatusCounts(workItemType, filter, statusTypeToDisplay);
			}
		}

		/// <summary>
		/// Fetches child items of one type for display under a parent type, using the columns
		/// chosen by GetWorkItemLoadSpan. It replaces query.CustomWhereCondition, discarding any
		/// condition the caller set and leaving the new one on the caller's query object.
		/// </summary>
		public static List<IWorkItem> GetCollection(EntityTypes parentWorkItemType, EntityTypes childrenWorkItemType, EntityQuery query) {
			List<IWorkItem> workItems = new List<IWorkItem>();

			IWorkItemLoadSpan loadSpan = GetWorkItemLoadSpan(childrenWorkItemType);

			StringBuilder whereClause = new StringBuilder();
			// Appends the parent-based exclusion and the permission filter to the builder; the
			// returned flag is only set on the purchase path.
			bool hasManagePermission = GetFilterClause(parentWorkItemType, childrenWorkItemType, whereClause);
			query.CustomWhereCondition = whereClause.ToString();

			switch ((int)childrenWorkItemType) {
				case EntityTypes.Change:
					ChangeCollection changes = ChangeCollectionService.Get(query, (ChangeLoadSpan)loadSpan);
					foreach (Change change in changes) {
						workItems.Add(change);
					}
					break;
				case EntityTypes.Incident:
					IncidentCollection incidents = IncidentCollectionService.Get(query, (IncidentLoadSpan)loadSpan);
					foreach (Incident incident in incidents) {
						workItems.Add(incident);
					}
					break;
				case EntityTypes.Problem:
					ProblemCollection problems = ProblemCollectionService.Get(query, (ProblemLoadSpan)loadSpan);
					foreach (Problem problem in problems) {
						workItems.Add(problem);
					}
					break;
				case EntityTypes.Purchase:
					// Without purchase manage permission the list stays empty and no query runs.
					if (!(hasManagePermission)) {
						return workItems;
					}
					PurchaseCollection purchases = PurchaseCollectionService.Get(query, (PurchaseLoadSpan)loadSpan);
					foreach (Purchase purchase in purchases) {
						workItems.Add(purchase);
					}
					break;
				// Types with no case, service contracts included, give an empty list.
				default:
					break;
			}

			return workItems;
		}

		/// <summary>
		/// Count counterpart of GetCollection, applying the same condition to the query, so the
		/// count and the list stay consistent for the same inputs.
		/// </summary>
		public static int GetCount(EntityTypes parentWorkItemType, EntityTypes childrenWorkItemType, EntityQuery query) {
			int retVal = 0;
			
			StringBuilder whereClause = new StringBuilder();
			bool hasManagePermission = GetFilterClause(parentWorkItemType, childrenWorkItemType, whereClause);
			query.CustomWhereCondition = whereClause.ToString();

			switch ((int)childrenWorkItemType) {
				case EntityTypes.Incident:
					retVal = IncidentCollectionService.GetCount(query);
					break;
				case EntityTypes.Problem:
					retVal = ProblemCollectionService.GetCount(query);
					break;
				case EntityTypes.Change:
					retVal = ChangeCollectionService.GetCount(query);
					break;
				case EntityTypes.Purchase:
					// Mirrors GetCollection: no manage permission means zero without querying.
					if (!(hasManagePermission)) {
						return 0;
					}
					retVal = PurchaseCollectionService.GetCount(query);
					break;
				default:
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Chooses which related fields and columns each list type loads, such as assignee name,
		/// status labels, priority, number and created date. Unlisted types get an empty
		/// IncidentLoadSpan rather than null.
		/// </summary>
		public static IWorkItemLoadSpan GetWorkItemLoadSpan(EntityTypes workItemType) {
			switch ((int)workItemType) {
				case EntityTypes.Incident:
					return new IncidentLoadSpan {
						Assignee = { DisplayName = { Load = true } },
						Status = { Label = { Load = true }, LabelOnEud = { Load = true } },
						Customer = { DisplayName = { Load = true } },
						Priority = { Load = true },
						Number = { Load = true },
						CreatedDate = { Load = true },
						ShortDescription = { Load = true },
						IssueDescription = { Load = true },
						Category = { Entry = { Load = true } },
						Company = { Name = { Load = true } }
					};
				case EntityTypes.Problem:
					return new ProblemLoadSpan {
						Assignee = { DisplayName = { Load = true } },
						Status = { Label = { Load = true }, EudLabel = { Load = true } },
						Priority = { Load = true },
						Number = { Load = true },
						CreatedDate = { Load = true },
						ShortDescription = { Load = true },
						Category = { Entry = { Load = true } }
					};
				case EntityTypes.Change:
					return new ChangeLoadSpan {
						Assignee = { DisplayName = { Load = true } },
						Status = { Label = { Load = true }, EudLabel = { Load = true } },
						Customer = { DisplayName = { Load = true } },
						Priority = { Load = true },
						Number = { Load = true },
						CreatedDate = { Load = true },
						Description = { Load = true },
						Category = { Entry = { Load = true } },
						Company = { Name = { Load = true } }
					};
				case EntityTypes.Purchase:
					return new PurchaseLoadSpan {
						Status = { Label = { Load = true }, EudLabel = { Load = true } },
						CustomerRecipient = { DisplayName = { Load = true } },
						CustomerRecipientCompany = { Name = { Load = true } },
						Number = { Load = true },
						CreatedDate = { Load = true },
						ShortDescription = { Load = true }
					};
				default:
					return new IncidentLoadSpan();
			}
		}

		/// <summary>
		/// Convenience overload that takes the workflow group and current approval cycle from the
		/// work item itself.
		/// </summary>
		public static void RecordApproverHistory(IWorkItem workItem, IApprover approver, IHistoryContainer historyEntry, ApprovalStatus approvalStatus) {
			RecordApproverHistory(workItem.CurrentWorkflowGroup, workItem.CurrentApprovalCycle, approver, historyEntry, approvalStatus);
		}

		/// <summary>
		/// Loads the workflow cycles of this group, then links the history entry to the acting
		/// approver and to the current cycle. After that it either cancels every cycle in the group
		/// or stores the approver's new status.
		/// </summary>
		public static void RecordApproverHistory(Guid currentWorkflowGroup, ApprovalCycle currentApprovalCycle, IApprover approver, IHistoryContainer historyEntry, ApprovalStatus approvalStatus) {
			EntityQuery query = new EntityQuery();
			query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(true, "WorkflowGroupGuid", EntityQuery.SearchFilterCondition.Is, currentWorkflowGroup.ToString()));

			// A cancellation loads every cycle of the group, since all of them are cancelled
			// below; any other status narrows the query to the current cycle.
			if (approvalStatus != ApprovalStatus.Canceled) {
				query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(true, "ApprovalCycle.Identifier", EntityQuery.SearchFilterCondition.Is, currentApprovalCycle.Identifier));
			}

			WorkflowApprovalCycleLoadSpan loadSpan = new WorkflowApprovalCycleLoadSpan();
			loadSpan.Approvers.LoadAllProperties();
			loadSpan.ApprovalCycle.Load = true;

			WorkflowApprovalCycleCollection workflowApprovalCycles = WorkflowApprovalCycleCollectionService.Get(query, loadSpan);

			WorkflowCycleApprover wca = null;
			// Also needed when all cycles were loaded, to pick out the current one for the history
			// records.
			WorkflowApprovalCycle workflowApprovalCycle = workflowApprovalCycles.Find(wac => wac.ApprovalCycle.Identifier == currentApprovalCycle.Identifier);

			if (workflowApprovalCycle != null) {

				WorkflowCycleApproverCollection approvers = workflowApprovalCycle.Approvers;
				// A SupportRepresentative approver is matched on the approver row's Rep, anyone
				// else on its Customer.
				wca = approvers.Find(wca1 => (approver is SupportRepresentative ? wca1.Rep.Identifier : wca1.Customer.Identifier) == approver.Identifier);

				if (wca != null) {
					WorkflowCycleApproverHistory workflowCycleApproverHistory = new WorkflowCycleApproverHistory();
					// The history entry is referenced by a new instance built from its Identifier,
					// set on the property for its concrete type; other types leave all three
					// unset.
					if (historyEntry is IncidentApprovalHistory) {
						workflowCycleApproverHistory.IncidentApprovalHistoryEntry = new IncidentApprovalHistory(historyEntry.Identifier);
					} else if (historyEntry is ChangeApprovalHistory) {
						workflowCycleApproverHistory.ChangeApprovalHistoryEntry = new ChangeApprovalHistory(historyEntry.Identifier);
					} else if (historyEntry is PurchaseApprovalHistory) {
						workflowCycleApproverHistory.PurchaseApprovalHistoryEntry = new PurchaseApprovalHistory(historyEntry.Identifier);
					}
					workflowCycleApproverHistory.WorkflowCycleApprover = new WorkflowCycleApprover(wca.Identifier);
					WorkflowCycleApproverHistoryService.Save(workflowCycleApproverHistory);
				}

				// Written whenever the current cycle is found, even if the approver was not among
				// its approvers.
				WorkflowApprovalCycleHistory workflowCycleHistory = new WorkflowApprovalCycleHistory();
				workflowCycleHistory.IsAfter = true;
				if (historyEntry is IncidentApprovalHistory) {
					workflowCycleHistory.IncidentApprovalHistoryEntry = new IncidentApprovalHistory(historyEntry.Identifier);
				} else if (historyEntry is ChangeApprovalHistory) {
					workflowCycleHistory.ChangeApprovalHistoryEntry = new ChangeApprovalHistory(historyEntry.Identifier);
				} else if (historyEntry is PurchaseApprovalHistory) {
					workflowCycleHistory.PurchaseApprovalHistoryEntry = new PurchaseApprovalHistory(historyEntry.Identifier);
				}
				workflowCycleHistory.WorkflowApprovalCycle = new WorkflowApprovalCycle(workflowApprovalCycle.Identifier);
				// Any status other than Canceled is recorded with the synopsis Initialized.
				workflowCycleHistory.Synopsis = approvalStatus == ApprovalStatus.Canceled ? "Canceled" : "Initialized";
				WorkflowApprovalCycleHistoryService.Save(workflowCycleHistory);
			}

			// Runs even when the current cycle was not found, since it walks whatever the group
			// query returned.
			if (approvalStatus == ApprovalStatus.Canceled) { //cancel every cycle of the workflow group
				foreach (WorkflowApprovalCycle wac in workflowApprovalCycles) {
					foreach (WorkflowCycleApprover workflowCycleApprover in wac.Approvers) {
						workflowCycleApprover.Status = ApprovalStatus.Canceled;
						WorkflowCycleApproverService.Save(workflowCycleApprover);
					}
					wac.Status = ApprovalStatus.Canceled;
					WorkflowApprovalCycleService.Save(wac);
				}
			} else if (wca != null && approvalStatus != ApprovalStatus.None) {
				wca.Status = approvalStatus;
				WorkflowCycleApproverService.Save(wca);
			}
		}

		/// <summary>
		/// Closes one cycle: saves a history row whose synopsis is Final Approval or Final Decline
		/// and sets the cycle's status to Approved or Declined. It expects the query to return at
		/// least one cycle, as it reads index 0.
		/// </summary>
		public static void RecordFinalApprovalHistoryEntry(Fenvolia.cSupport.Workflow.Entities.ApprovalCycle approvalCycle, bool isFinalApproval, IWorkItem workItem, IHistoryContainer approvalHistoryEntry) {
			EntityQuery query = new EntityQuery();
			query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(true, "WorkflowGroupGuid", EntityQuery.SearchFilterCondition.Is, workItem.CurrentWorkflowGroup.ToString()));
			query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(true, "ApprovalCycle.Identifier", EntityQuery.SearchFilterCondition.Is, approvalCycle.Identifier));

			WorkflowApprovalCycleLoadSpan wacLoadSpan = new WorkflowApprovalCycleLoadSpan();
			wacLoadSpan.Status.Load = true;

			// Takes the first cycle matching both the group and the given cycle identifier.
			WorkflowApprovalCycle workflowCycle = WorkflowApprovalCycleCollectionService.Get(query, new WorkflowApprovalCycleLoadSpan())[0];

			WorkflowApprovalCycleHistory workflowCycleHistory = new WorkflowApprovalCycleHistory();
			workflowCycleHistory.IsAfter = true;
			if (approvalHistoryEntry is IncidentApprovalHistory) {
				workflowCycleHistory.IncidentApprovalHistoryEntry = new IncidentApprovalHistory(approvalHistoryEntry.Identifier);
			} else if (approvalHistoryEntry is ChangeApprovalHistory) {
				workflowCycleHistory.ChangeApprovalHistoryEntry = new ChangeApprovalHistory(approvalHistoryEntry.Identifier);
			} else if (approvalHistoryEntry is PurchaseApprovalHistory) {
				workflowCycleHistory.PurchaseApprovalHistoryEntry = new PurchaseApprovalHistory(approvalHistoryEntry.Identifier);
			}
			workflowCycleHistory.WorkflowApprovalCycle = new WorkflowApprovalCycle(workflowCycle.Identifier);
			workflowCycleHistory.Synopsis = isFinalApproval ? "Final Approval" : "Final Decline";
			WorkflowApprovalCycleHistoryService.Save(workflowCycleHistory);
			
			//this member value will always have the status with the last approver within a single cycle
			workflowCycle.Status = isFinalApproval ? ApprovalStatus.Approved : ApprovalStatus.Declined;
			// Saved after the history row, so the history references the cycle as it stood before
			// the status change.
			WorkflowApprovalCycleService.Save(workflowCycle);			
		}

		/// <summary>
		/// The incoming oldWorkflowCycle value is not read; the variable is overwritten with the
		/// cycle for the item's current group and cycle, marked Approved, saved and returned.
		/// </summary>
		public static WorkflowApprovalCycle RecordPreviousApprovalHistoryEntry(IWorkItem workItem, WorkflowApprovalCycle oldWorkflowCycle) {
			EntityQuery query = new EntityQuery();
			query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(true, "WorkflowGroupGuid", EntityQuery.SearchFilterCondition.Is, workItem.CurrentWorkflowGroup.ToString()));
			query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(true, "ApprovalCycle.Identifier", EntityQuery.SearchFilterCondition.Is, workItem.CurrentApprovalCycle.Identifier));

			WorkflowApprovalCycleLoadSpan wacLoadSpan = new WorkflowApprovalCycleLoadSpan();
			wacLoadSpan.Status.Load = true;

			oldWorkflowCycle = WorkflowApprovalCycleCollectionService.Get(query, wacLoadSpan)[0];
			oldWorkflowCycle.Status = ApprovalStatus.Approved;
			WorkflowApprovalCycleService.Save(oldWorkflowCycle);

			return oldWorkflowCycle;
		}

		/// <summary>
		/// Resets the item's current cycle and each of its approvers to Pending, with one save per
		/// record. It reads index 0, so the cycle must already exist.
		/// </summary>
		public static void RecordNewApprovalCycleInfo(IWorkItem workItem) {
			EntityQuery query = new EntityQuery();
			query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(true, "WorkflowGroupGuid", EntityQuery.SearchFilterCondition.Is, workItem.CurrentWorkflowGroup.ToString()));
			query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(true, "ApprovalCycle.Identifier", EntityQuery.SearchFilterCondition.Is, workItem.CurrentApprovalCycle.Identifier));
			WorkflowApprovalCycleLoadSpan wacLoadSpan = new WorkflowApprovalCycleLoadSpan();
			wacLoadSpan.Status.Load = true;
			wacLoadSpan.Approvers.Status.Load = true;

			WorkflowApprovalCycle newWorkflowCycle = WorkflowApprovalCycleCollectionService.Get(query, wacLoadSpan)[0];
			// start the approval, reset it.
			newWorkflowCycle.Status = ApprovalStatus.Pending;
			WorkflowApprovalCycleService.Save(newWorkflowCycle);

			foreach (WorkflowCycleApprover workflowCycleApprover in newWorkflowCycle.Approvers) {
				workflowCycleApprover.Status = ApprovalStatus.Pending;
				WorkflowCycleApproverService.Save(workflowCycleApprover);
			}
		}

		/// <summary>
		/// Creates a NotSubmitted WorkflowApprovalCycle for the item's workflow group and one
		/// NotSubmitted approver row per approver of the given cycle.
		/// </summary>
		public static void RecordWorkflowInfo(IWorkItem workItem, ApprovalCycle approvalCycle) {
			WorkflowApprovalCycle workflowCycle = new WorkflowApprovalCycle();
			workflowCycle.WorkflowGroupGuid = workItem.CurrentWorkflowGroup;
			workflowCycle.Status = ApprovalStatus.NotSubmitted;
			workflowCycle.ApprovalCycle = new ApprovalCycle(approvalCycle.Identifier);
			// Saved before the approvers because each approver row references the cycle by the
			// Identifier it has after Save.
			WorkflowApprovalCycleService.Save(workflowCycle);

			// Set before Approvers is enumerated below.
			approvalCycle.LoadSpan.Approvers.Load = true;

			foreach (Approver approver in approvalCycle.Approvers) {
				WorkflowCycleApprover workflowCycleApprover = new WorkflowCycleApprover();
				workflowCycleApprover.WorkflowApprovalCycle = new WorkflowApprovalCycle(workflowCycle.Identifier);
				workflowCycleApprover.Status = ApprovalStatus.NotSubmitted;
				// An approver entity that is neither a Customer nor a SupportRepresentative is
				// still saved, with neither reference set.
				if (approver.Entity is Customer) {
					workflowCycleApprover.Customer = new Customer(approver.Entity.Identifier);
				} else if (approver.Entity is SupportRepresentative) {
					workflowCycleApprover.Rep = new SupportRepresentative(approver.Entity.Identifier);
				}
				WorkflowCycleApproverService.Save(workflowCycleApprover);
			}
		}

		/// <summary>
		/// For each flag that is true, saves one timeline event stamped with the item's
		/// ModifiedDate and appends it to the item's matching in-memory collection, so callers see
		/// it without reloading.
		/// </summary>
		public static void RecordTimelineEvents(IWorkItem workItem, bool priorityIsDirty, bool categoryIsDirty, bool statusIsDirty, bool assigneeIsDirty) {
			if (priorityIsDirty) {
				PriorityTimelineEvent priorityTimelineEvent = new PriorityTimelineEvent();
				priorityTimelineEvent.CreatedDate = workItem.ModifiedDate;
				priorityTimelineEvent.WorkItem = workItem;
				priorityTimelineEvent.Priority = workItem.Priority;
				PriorityTimelineEventService.Save(priorityTimelineEvent);
				workItem.PriorityTimelineEvents.Add(priorityTimelineEvent);
			}

			// Category events also depend on the incident categories setting, which is checked for
			// every work item type.
			if (categoryIsDirty && Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Categories.Enabled) {
				CategoryTimelineEvent categoryTimelineEvent = new CategoryTimelineEvent();
				categoryTimelineEvent.CreatedDate = workItem.ModifiedDate;
				categoryTimelineEvent.WorkItem = workItem;
				// Category and assignee are referenced by new instances built from their
				// Identifier, while priority and status are assigned directly.
				categoryTimelineEvent.Category = new Category(workItem.Category.Identifier);
				CategoryTimelineEventService.Save(categoryTimelineEvent);
				workItem.CategoryTimelineEvents.Add(categoryTimelineEvent);
			}

			if (statusIsDirty) {
				StatusTimelineEvent statusTimelineEvent = new StatusTimelineEvent();
				statusTimelineEvent.CreatedDate = workItem.ModifiedDate;
				statusTimelineEvent.WorkItem = workItem;
				statusTimelineEvent.Status = workItem.IStatus;
				StatusTimelineEventService.Save(statusTimelineEvent);
				workItem.StatusTimelineEvents.Add(statusTimelineEvent);
			}

			if (assigneeIsDirty) {
				AssigneeTimelineEvent assigneeTimelineEvent = new AssigneeTimelineEvent();
				assigneeTimelineEvent.CreatedDate = workItem.ModifiedDate;
				assigneeTimelineEvent.WorkItem = workItem;
				assigneeTimelineEvent.Assignee = new SupportRepresentative(workItem.Assignee.Identifier);
				AssigneeTimelineEventService.Save(assigneeTimelineEvent);
				workItem.AssigneeTimelineEvents.Add(assigneeTimelineEvent);
			}
		}

		/// <summary>
		/// Routes an audit history entry to the service for its concrete type; any other type is
		/// ignored without error.
		/// </summary>
		public static void SaveHistoryEntry(IHistoryContainer historyEntry) {
			if (historyEntry is IncidentAuditHistory) {
				IncidentAuditHistoryService.Save(historyEntry as IncidentAuditHistory);
			} else if (historyEntry is ProblemAuditHistory) {
				ProblemAuditHistoryService.Save(historyEntry as ProblemAuditHistory);
			} else if (historyEntry is ChangeAuditHistory) {
				ChangeAuditHistoryService.Save(historyEntry as ChangeAuditHistory);
			} else if (historyEntry is PurchaseAuditHistory) {
				PurchaseAuditHistoryService.Save(historyEntry as PurchaseAuditHistory);
			}
		}

		/// <summary>
		/// Appends to whereClause first any parent-based exclusion, then the permission filter for
		/// the current representative. It returns true only when the purchase filter reports manage
		/// permission; all other types return false.
		/// </summary>
		private static bool GetFilterClause(EntityTypes parentWorkItemType, EntityTypes childrenWorkItemType, StringBuilder whereClause) {
			AuthorizationRoles permissions = GetWorkItemPermissions(childrenWorkItemType);

			bool hasManagePermission = false;
			// When listing incidents under a problem, incidents already related to any problem are
			// excluded.
			if (parentWorkItemType == EntityTypes.Problem && childrenWorkItemType == EntityTypes.Incident) {
				whereClause.Append(" ");
				whereClause.AppendFormat("{0}.{1}", "INCIDENTS", "ID");
				whereClause.Append(" NOT IN (SELECT  ");
				whereClause.Append("ID_INCIDENT");
				whereClause.Append(" FROM ");
				whereClause.Append("PROBLEM_RELATED_INCIDENTS");
				whereClause.Append(") ");
			} else if (parentWorkItemType == EntityTypes.Problem && childrenWorkItemType == EntityTypes.Change) {
				whereClause.Append(" ");
				whereClause.AppendFormat("{0}.{1}", "CHANGES", "ID");
				whereClause.Append(" NOT IN (SELECT  ");
				whereClause.Append("ID_CHANGE");
				whereClause.Append(" FROM ");
				whereClause.Append("CHANGE_ASSOCIATED_PROBLEMS");
				whereClause.Append(") ");
			}

			switch ((int)childrenWorkItemType) {
				case EntityTypes.Incident:
					// The current representative is passed as a new instance built from its
					// identifier only.
					IncidentCollectionService.FilterResults(permissions, new Entities.SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier), whereClause);
					break;
				case EntityTypes.Problem:
					ProblemCollectionService.FilterResults(permissions, new Entities.SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier), whereClause);
					break;
				case EntityTypes.Change:
					ChangeCollectionService.FilterResults(permissions, new Entities.SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier), whereClause);
					break;
				case EntityTypes.Purchase:
					// Only the purchase filter returns a value, and it is the flag GetCollection
					// and GetCount use to block purchases.
					hasManagePermission = PurchaseCollectionService.FilterResults(permissions, whereClause);
					break;
				default:
					break;
			}

			return hasManagePermission;
		}

		/// <summary>
		/// Unhandled types get an empty role set.
		/// </summary>
		private static AuthorizationRoles GetWorkItemPermissions(EntityTypes childrenWorkItemType) {
			AuthorizationRoles permissions = new AuthorizationRoles();

			switch ((int)childrenWorkItemType) {
				case EntityTypes.Incident:
					permissions = GetIncidentPermissions();
					break;
				case EntityTypes.Problem:
					permissions = GetProblemPermissions();
					break;
				case EntityTypes.Change:
					permissions = GetChangePermissions();
					break;
				case EntityTypes.Purchase:
					permissions = GetPurchasePermissions();
					break;
				default:
					break;
			}

			return permissions;
		}

		/// <summary>
		/// View_All is added on its own because it covers the narrower roles; otherwise each
		/// narrower role the representative holds is added.
		/// </summary>
		private static AuthorizationRoles GetIncidentPermissions() {
			AuthorizationRoles permissions = new AuthorizationRoles();

			if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_All)) {
				permissions.Add(PermissionRoleTypes.Incident_View_All);
			} else {
				if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_My_Authored)) {
					permissions.Add(PermissionRoleTypes.Incident_View_My_Authored);
				}
				if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_My_Assigned)) {
					permissions.Add(PermissionRoleTypes.Incident_View_My_Assigned);
				}
				if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_My_Groups)) {
					permissions.Add(PermissionRoleTypes.Incident_View_My_Groups);
				}
				if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_My_Location)) {
					permissions.Add(PermissionRoleTypes.Incident_View_My_Location);
				}
			}

			return permissions;
		}

		/// <summary>
		/// Same all-or-narrower pattern as incidents, for problem roles.
		/// </summary>
		private static AuthorizationRoles GetProblemPermissions() {
			AuthorizationRoles permissions = new AuthorizationRoles();

			if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_View_All)) {
				permissions.Add(PermissionRoleTypes.Problem_View_All);
			} else {
				if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_View_My_Authored)) {
					permissions.Add(PermissionRoleTypes.Problem_View_My_Authored);
				}
				if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_View_My_Assigned)) {
					permissions.Add(PermissionRoleTypes.Problem_View_My_Assigned);
				}
				if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_View_My_Groups)) {
					permissions.Add(PermissionRoleTypes.Problem_View_My_Groups);
				}
				if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_View_My_Location)) {
					permissions.Add(PermissionRoleTypes.Problem_View_My_Location);
				}
			}

			return permissions;
		}

		/// <summary>
		/// Same all-or-narrower pattern as incidents, for change roles.
		/// </summary>
		private static AuthorizationRoles GetChangePermissions() {
			AuthorizationRoles permissions = new AuthorizationRoles();

			if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_View_All)) {
				permissions.Add(PermissionRoleTypes.Change_View_All);
			} else {
				if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_View_My_Authored)) {
					permissions.Add(PermissionRoleTypes.Change_View_My_Authored);
				}
				if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_View_My_Assigned)) {
					permissions.Add(PermissionRoleTypes.Change_View_My_Assigned);
				}
				if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_View_My_Groups)) {
					permissions.Add(PermissionRoleTypes.Change_View_My_Groups);
				}
				if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_View_My_Location)) {
					permissions.Add(PermissionRoleTypes.Change_View_My_Location);
				}
			}

			return permissions;
		}

		/// <summary>
		/// Purchases have no all-access role; the request and order view roles are checked
		/// independently and either, both or neither may be added.
		/// </summary>
		private static AuthorizationRoles GetPurchasePermissions() {
			AuthorizationRoles permissions = new AuthorizationRoles();

			if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_View_Requests)) {
				permissions.Add(PermissionRoleTypes.Purchasing_View_Requests);
			}
			if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_View_Orders)) {
				permissions.Add(PermissionRoleTypes.Purchasing_View_Orders);
			}

			return permissions;
		}
	}
}
