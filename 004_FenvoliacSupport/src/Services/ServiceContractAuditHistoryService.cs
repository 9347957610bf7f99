using System;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Represents the class that handles the business logic for the ServiceContractAuditHistory entity.
	/// </summary>
	/// <remarks>
	/// It is not expected for developers to modify this file outside of the intended comment tags.
	/// It is encouraged to use partial classes to extend generated entities.
	/// </remarks>
	public class ServiceContractAuditHistoryService : ServiceBase
	{
		/// <summary>
		/// Prevents a default instance of the <see cref="ServiceContractAuditHistoryService"/> class from being created.
		/// </summary>
		private ServiceContractAuditHistoryService() { }

		#region Get

		/// <summary>
		/// Gets a ServiceContractAuditHistory instance by its identifier.
		/// </summary>
		/// <param name="identifier">The ServiceContractAuditHistory's unique identifier.</param>
		/// <param name="loadSpan">The ServiceContractAuditHistory's columns to load.</param>
		/// <returns>A ServiceContractAuditHistory instance.</returns>
		/// <exception cref="ArgumentOutOfRangeException">The identifier parameter is less than 1.</exception>
		/// <exception cref="ArgumentNullException">The loadSpan parameter is null.</exception>
		public static Fenvolia.cSupport.Entities.ServiceContractAuditHistory Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ServiceContractAuditHistoryLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.ServiceContractAuditHistory entity = null;
			using (Fenvolia.cSupport.Providers.ServiceContractAuditHistoryProvider provider = new Fenvolia.cSupport.Providers.ServiceContractAuditHistoryProvider())
			{
				// Get does not check the result for null before the Owner step below reads
				// entity.LoadSpan.
				entity = provider.Get(identifier, loadSpan);
			}

			// Owner is filled only when all three hold: its column was loaded, it refers to a
			// saved representative, and its span asks for properties. An unsaved or unloaded owner
			// is left as is.
			if ((entity.LoadSpan.Owner.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded) && !entity.Owner.IsNew && entity.LoadSpan.Owner.LoadProperties)
				Fenvolia.cSupport.Services.SupportRepresentativeService.Fill(entity.Owner);

			return entity;
		}

		#endregion

		#region Fill

		/// <summary>
		/// Fills the specified ServiceContractAuditHistory instance.
		/// </summary>
		/// <param name="serviceContractAuditHistory">The ServiceContractAuditHistory instance to fill.</param>
		/// <exception cref="ArgumentNullException">The serviceContractAuditHistory parameter is null.</exception>
		internal static void Fill(Fenvolia.cSupport.Entities.ServiceContractAuditHistory serviceContractAuditHistory)
		{
			ValidateEntity(serviceContractAuditHistory, "serviceContractAuditHistory");

			if (serviceContractAuditHistory.LoadSpan.LoadProperties)
			{
				using (Fenvolia.cSupport.Providers.ServiceContractAuditHistoryProvider provider = new Fenvolia.cSupport.Providers.ServiceContractAuditHistoryProvider())
				{
					provider.Fill(serviceContractAuditHistory);
				}
			}
		}

		#endregion
		
		#region Save

		/// <summary>
		/// Saves the specified ServiceContractAuditHistory instance to the database.
		/// </summary>
		/// <param name="serviceContractAuditHistory">The ServiceContractAuditHistory instance to save.</param>
		/// <exception cref="ArgumentNullException">The serviceContractAuditHistory parameter is null.</exception>
		public static void Save(Fenvolia.cSupport.Entities.ServiceContractAuditHistory serviceContractAuditHistory)
		{
			ValidateEntity(serviceContractAuditHistory, "serviceContractAuditHistory", false);
			// An unchanged entry skips validation and the database call entirely.
			if (!serviceContractAuditHistory.LoadSpan.IsDirty)
				return;
			
			// A new entry must have CreatedDate, Entry and ServiceContract assigned. For an
			// existing entry, only the fields changed in this session are checked.
			if (serviceContractAuditHistory.IsNew && serviceContractAuditHistory.LoadSpan.CreatedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "serviceContractAuditHistory.CreatedDate");
			}

			// DateTime.MinValue and DateTime.MaxValue are rejected as unset values, including on
			// updates that reassign the date.
			if (serviceContractAuditHistory.LoadSpan.CreatedDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && ((serviceContractAuditHistory.CreatedDate == DateTime.MinValue) || (serviceContractAuditHistory.CreatedDate == DateTime.MaxValue)))
			{
				throw new ArgumentOutOfRangeException("serviceContractAuditHistory.CreatedDate", serviceContractAuditHistory.CreatedDate, "The value is not valid.");
			}

			if (serviceContractAuditHistory.IsNew && serviceContractAuditHistory.LoadSpan.Entry.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "serviceContractAuditHistory.Entry");
			}

			// A null Entry raises ArgumentNullException and an empty one raises
			// ArgumentOutOfRangeException. Text made only of whitespace passes both checks.
			if (serviceContractAuditHistory.LoadSpan.Entry.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && serviceContractAuditHistory.Entry == null)
			{
				throw new ArgumentNullException("serviceContractAuditHistory.Entry", "The parameter cannot be null.");
			}
			
			if (serviceContractAuditHistory.LoadSpan.Entry.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && serviceContractAuditHistory.Entry == string.Empty)
			{
				throw new ArgumentOutOfRangeException("serviceContractAuditHistory.Entry", serviceContractAuditHistory.Entry, "The value is not valid.");
			}
			
			if (serviceContractAuditHistory.IsNew && serviceContractAuditHistory.LoadSpan.ServiceContract.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "ServiceContract");
			}

			// The null check must stay ahead of the IsNew check below. Otherwise a null contract
			// would throw NullReferenceException there instead of ArgumentNullException.
			if (serviceContractAuditHistory.LoadSpan.ServiceContract.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && serviceContractAuditHistory.ServiceContract == null)
			{
				throw new ArgumentNullException("serviceContractAuditHistory.ServiceContract", "The parameter cannot be null.");
			}
			
			// The contract must already be saved. An audit entry cannot point at a contract that
			// has not been inserted yet.
			if (serviceContractAuditHistory.LoadSpan.ServiceContract.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && serviceContractAuditHistory.ServiceContract.IsNew)
			{
				throw new ArgumentOutOfRangeException("serviceContractAuditHistory.ServiceContract", serviceContractAuditHistory.ServiceContract, "The value is not valid.");
			}

			#region Logic before Save

			#endregion

			using (Fenvolia.cSupport.Providers.ServiceContractAuditHistoryProvider provider = new Fenvolia.cSupport.Providers.ServiceContractAuditHistoryProvider())
			{
				if (serviceContractAuditHistory.IsNew)
				{
					provider.Insert(serviceContractAuditHistory);
				}
				else
				{
					provider.Update(serviceContractAuditHistory);
				}
			}

			// Dirty states are cleared only after a successful provider call.
			UpdateDirtyLoadSpanStatuses(serviceContractAuditHistory.LoadSpan);

			#region Logic after Save
			
			#endregion
		}
		
		#endregion

		#region Audit Helpers

		/// <summary>
		/// Builds an audit entry when service contract time is used.
		/// </summary>
		/// <param name="workItem">The work item</param>
		/// <param name="timeUsedInMinutes">Minutes used.</param>
		/// <returns>The audit message</returns>
		public static string AuditServiceContractTimeUsed(Fenvolia.cSupport.Entities.IWorkItem workItem, int timeUsedInMinutes)
		{
			// Minutes are split with integer division and remainder. For example, 135 gives "2
			// hour(s) 15 minute(s)". A negative value such as -75 gives "-1 hour(s) -15
			// minute(s)", because C# truncates toward zero. A null workItem throws
			// NullReferenceException.
			return string.Format("{0} {1} used {2} hour(s) {3} minute(s).", workItem.EntityName, workItem.HtmlLink, timeUsedInMinutes / 60, timeUsedInMinutes % 60);
		}

		/// <summary>
		/// Builds an audit entry when service contract time is restored.
		/// </summary>
		/// <param name="workItem">The work item</param>
		/// <param name="timeAddedInMinutes">Minutes added.</param>
		/// <returns>The audit message</returns>
		public static string AuditServiceContractTimeRestored(Fenvolia.cSupport.Entities.IWorkItem workItem, int timeAddedInMinutes)
		{
			// This uses the same split as the time-used text. For example, 60 gives "1 hour(s) 0
			// minute(s)".
			return string.Format("{0} {1} restored {2} hour(s) {3} minute(s).", workItem.EntityName, workItem.HtmlLink, timeAddedInMinutes / 60, timeAddedInMinutes % 60);
		}

		/// <summary>
		/// Builds an audit entry for a work item when service contract time is used.
		/// </summary>
		/// <param name="contract">The service contract that has been used.</param>
		/// <param name="timeUsedInMinutes">Minutes used.</param>
		/// <returns>The audit message</returns>
		public static string AuditWorkItemTimeUsed(Fenvolia.cSupport.Entities.ServiceContract contract, int timeUsedInMinutes)
		{
			// This text is written on the work item's side and starts with "- ". For example, 59
			// minutes gives "0 hour(s) 59 minute(s)". A null contract throws
			// NullReferenceException.
			return string.Format("- Used {0} hour(s) {1} minute(s) on Service Contract: {2}.", timeUsedInMinutes / 60, timeUsedInMinutes % 60, contract.HtmlLink);
		}

		/// <summary>
		/// Builds an audit entry for a work item when service contract time is restored.
		/// </summary>
		/// <param name="contract">The service contract that has been used.</param>
		/// <param name="timeAddedInMinutes">Minutes added.</param>
		/// <returns>The audit message</returns>
		public static string AuditWorkItemTimeRestored(Fenvolia.cSupport.Entities.ServiceContract contract, int timeAddedInMinutes)
		{
			// This is the counterpart to the time-used text and uses the same hours and minutes
			// split. For example, 90 gives "1 hour(s) 30 minute(s)".
			return string.Format("- Restored {0} hour(s) {1} minute(s) to Service Contract: {2}.", timeAddedInMinutes / 60, timeAddedInMinutes % 60, contract.HtmlLink);
		}
		#endregion
		#region Delete

		/// <summary>
		/// Deletes the specified ServiceContractAuditHistory instance from the database.
		/// </summary>
		/// <param name="serviceContractAuditHistory">The ServiceContractAuditHistory instance to delete.</param>
		/// <exception cref="ArgumentNullException">The serviceContractAuditHistory parameter is null.</exception>
		public static void Delete(Fenvolia.cSupport.Entities.ServiceContractAuditHistory serviceContractAuditHistory)
		{
			// Only the entity is validated before deletion. Any related records are not touched
			// here.
			ValidateEntity(serviceContractAuditHistory, "serviceContractAuditHistory");

			#region Logic before Delete

			#endregion

			using (Fenvolia.cSupport.Providers.ServiceContractAuditHistoryProvider provider = new Fenvolia.cSupport.Providers.ServiceContractAuditHistoryProvider())
			{
				provider.Delete(serviceContractAuditHistory);
			}
			
			#region Logic after Delete

			#endregion
		}
		
		#endregion
	}
}
