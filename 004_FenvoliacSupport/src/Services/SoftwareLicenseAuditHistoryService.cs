using System;

using Fenvolia;
using Fenvolia.Data;
using Fenvolia.Exceptions;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Provides services related to Software License Audit History entities.
	/// </summary>
	public class SoftwareLicenseAuditHistoryService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// Private so the service cannot be created from outside; all members are static.
		/// </summary>
		private SoftwareLicenseAuditHistoryService()
		{
		}

		#endregion

		#region Retrieval

		/// <summary>
		/// Gets a software license audit history with the specified identifier and prefetches
	/// related entities based on the specified load span.
		/// </summary>
		/// <param name="identifier">The identifier of the software license audit history to retrieve.</param>
		/// <param name="loadSpan">The load span object that determines which related entities to prefetch.</param>
		/// <returns>A software license audit history object with the prefetched properties as defined in the specified load span object.</returns>
		public static SoftwareLicenseAuditHistory Get(System.Int32 identifier, SoftwareLicenseAuditHistoryLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			SoftwareLicenseAuditHistory softwareLicenseAuditHistory = null;
			using(SoftwareLicenseAuditHistoryProvider provider = new SoftwareLicenseAuditHistoryProvider())
				softwareLicenseAuditHistory = provider.Get(identifier, loadSpan);

			// Owner and licence are each filled only when loaded, not new and asked for in the
			// span, so either one may be skipped on its own.
			if(softwareLicenseAuditHistory.LoadSpan.Owner.State == LoadSpanState.Loaded && !softwareLicenseAuditHistory.Owner.IsNew && softwareLicenseAuditHistory.LoadSpan.Owner.LoadProperties)
				SupportRepresentativeService.Fill(softwareLicenseAuditHistory.Owner);
			// Filling the licence goes through SoftwareLicenseService.Fill, which can also load
			// that licence's software titles when its span asks for them.
			if(softwareLicenseAuditHistory.LoadSpan.SoftwareLicense.State == LoadSpanState.Loaded && !softwareLicenseAuditHistory.SoftwareLicense.IsNew && softwareLicenseAuditHistory.LoadSpan.SoftwareLicense.LoadProperties)
				SoftwareLicenseService.Fill(softwareLicenseAuditHistory.SoftwareLicense);

			return softwareLicenseAuditHistory;
		}

		/// <summary>
		/// Fills the specified software license audit history and prefetches properties based on the software license audit history's load span.
		/// </summary>
		/// <param name="softwareLicenseAuditHistory">The software license audit history object to fill.</param>
		internal static void Fill(SoftwareLicenseAuditHistory softwareLicenseAuditHistory)
		{
			ValidateEntity(softwareLicenseAuditHistory, "softwareLicenseAuditHistory");

			// When the span asks for no properties, no provider is opened.
			if(softwareLicenseAuditHistory.LoadSpan.LoadProperties)
			{
				using(SoftwareLicenseAuditHistoryProvider provider = new SoftwareLicenseAuditHistoryProvider())
					provider.Fill(softwareLicenseAuditHistory);
			}
		}

		#endregion

		#region Persistence

		/// <summary>
		/// Saves a software license audit history.
		/// </summary>
		/// <param name="softwareLicenseAuditHistory">The software license audit history to save.</param>
		public static void Save(SoftwareLicenseAuditHistory softwareLicenseAuditHistory)
		{
			ValidateEntity(softwareLicenseAuditHistory, "softwareLicenseAuditHistory", false);
			// Nothing is written when no field is dirty.
			if(!softwareLicenseAuditHistory.LoadSpan.IsDirty) return;

			#region Validation

			// Validate the required field CreatedDate before saving
			if(softwareLicenseAuditHistory.IsNew && softwareLicenseAuditHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.",
					"softwareLicenseAuditHistory.CreatedDate");

			// DateTime.MinValue and DateTime.MaxValue are rejected; any other date passes.
			if(softwareLicenseAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
			{
				if(softwareLicenseAuditHistory.CreatedDate == DateTime.MinValue || softwareLicenseAuditHistory.CreatedDate == DateTime.MaxValue)
					throw new ArgumentOutOfRangeException("softwareLicenseAuditHistory.CreatedDate",
						softwareLicenseAuditHistory.CreatedDate, "The value is not valid.");
			}

			// Validate the required field Entry before saving
			if(softwareLicenseAuditHistory.IsNew && softwareLicenseAuditHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.",
					"softwareLicenseAuditHistory.Entry");

			// Entry must be non-null and non-empty once assigned. SoftwareLicenseService.Save
			// calls this only when its audit text is not empty.
			if(softwareLicenseAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
			{
				if(softwareLicenseAuditHistory.Entry == null)
					throw new ArgumentNullException("softwareLicenseAuditHistory.Entry",
						"The parameter cannot be null.");
				if(softwareLicenseAuditHistory.Entry == string.Empty)
					throw new ArgumentOutOfRangeException("softwareLicenseAuditHistory.Entry",
						softwareLicenseAuditHistory.Entry, "The value is not valid.");
			}

			// Validate the required field SoftwareLicense before saving
			if(softwareLicenseAuditHistory.IsNew && softwareLicenseAuditHistory.LoadSpan.SoftwareLicense.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.",
					"SoftwareLicense");

			#endregion

			// IsNew alone decides between insert and update.
			using(SoftwareLicenseAuditHistoryProvider provider = new SoftwareLicenseAuditHistoryProvider())
			{
				if(softwareLicenseAuditHistory.IsNew)
					provider.Insert(softwareLicenseAuditHistory);
				else
					provider.Update(softwareLicenseAuditHistory);
			}

			// Reached only after a successful write; on failure the load span keeps its state.
			UpdateDirtyLoadSpanStatuses(softwareLicenseAuditHistory.LoadSpan);
		}

		/// <summary>
		/// Deletes a software license audit history.
		/// </summary>
		/// <param name="softwareLicenseAuditHistory">The software license audit history to delete.</param>
		public static void Delete(SoftwareLicenseAuditHistory softwareLicenseAuditHistory)
		{
			// Validate the softwareLicenseAuditHistory object before deleting
			ValidateEntity(softwareLicenseAuditHistory, "softwareLicenseAuditHistory");

			using(SoftwareLicenseAuditHistoryProvider provider = new SoftwareLicenseAuditHistoryProvider())
				provider.Delete(softwareLicenseAuditHistory);
		}

		#endregion
	}
}
