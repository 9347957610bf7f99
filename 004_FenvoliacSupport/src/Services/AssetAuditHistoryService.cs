/*
 * Reads, fills and saves audit history records for assets through AssetAuditHistoryProvider, with
 * static members only. Get fetches a record with the requested load span and then fills its owning
 * support representative and its asset through their own services. Save checks required and dirty
 * fields before it opens a provider, then inserts or updates and resets the span's dirty statuses.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;


namespace Fenvolia.cSupport.Services {

	public class AssetAuditHistoryService : ServiceBase {

		/// <summary>
		/// The private constructor blocks instances, so every call goes through the static members.
		/// </summary>
		private AssetAuditHistoryService(){
		}


		/// <summary>
		/// A related object is filled only when the span marked it Loaded, it is not new, and its
		/// properties were requested; otherwise it stays as the provider returned it.
		/// </summary>
		public static AssetAuditHistory Get(int identifier, AssetAuditHistoryLoadSpan loadSpan) {
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			AssetAuditHistory assetAuditHistory;
			// Get the AssetAuditHistory object.
			using (AssetAuditHistoryProvider provider = new AssetAuditHistoryProvider()) {
				assetAuditHistory = provider.Get(identifier,
					loadSpan);
			}
			// Load SupportRepresentative.
			if (assetAuditHistory.LoadSpan.Owner.State == LoadSpanState.Loaded &&
				!assetAuditHistory.Owner.IsNew &&
				assetAuditHistory.LoadSpan.Owner.LoadProperties) {
				SupportRepresentativeService.Fill(assetAuditHistory.Owner);
			}
			// Load Asset.
			if (assetAuditHistory.LoadSpan.Asset.State == LoadSpanState.Loaded &&
				!assetAuditHistory.Asset.IsNew &&
				assetAuditHistory.LoadSpan.Asset.LoadProperties) {
				AssetService.Fill(assetAuditHistory.Asset);
			}
			return assetAuditHistory;
		}


		/// <summary>
		/// Nothing happens unless the span asks for properties, and unlike Get this does not go on
		/// to fill Owner or Asset.
		/// </summary>
		internal static void Fill(AssetAuditHistory assetAuditHistory) {
			ValidateEntity(assetAuditHistory, "assetAuditHistory");
			if (assetAuditHistory.LoadSpan.LoadProperties) {
				using (AssetAuditHistoryProvider provider = new AssetAuditHistoryProvider()) {
					provider.Fill(assetAuditHistory);
				}
			}
		}


		/// <summary>
		/// A record with no dirty fields returns at once and nothing is written. A new record must
		/// have CreatedDate, Entry and Asset assigned. A dirty CreatedDate may not be
		/// DateTime.MinValue or MaxValue, and a dirty Entry may not be null or empty. Every check
		/// throws before any provider is opened.
		/// </summary>
		public static void Save(AssetAuditHistory assetAuditHistory)
		{
			ValidateEntity(assetAuditHistory, "assetAuditHistory", false);
			if (!assetAuditHistory.LoadSpan.IsDirty)
				return;

			// Check for required fields.
			if (assetAuditHistory.IsNew &&
				(assetAuditHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty))
				throw new ArgumentException(
"The field is required and must be assigned a value.", "assetAuditHistory.CreatedDate");
			// Validate assetAuditHistory.CreatedDate.
			if (assetAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
			{
				if (assetAuditHistory.CreatedDate == DateTime.MinValue ||
					assetAuditHistory.CreatedDate == DateTime.MaxValue)
					throw new ArgumentOutOfRangeException("assetAuditHistory.CreatedDate",
						assetAuditHistory.CreatedDate, "The value is not valid.");
			}
			// Check for required fields.
			if (assetAuditHistory.IsNew &&
				(assetAuditHistory.LoadSpan.Entry.State != LoadSpanState.Dirty))
				throw new ArgumentException(
"The field is required and must be assigned a value.", "assetAuditHistory.Entry");
			// Validate assetAuditHistory.Entry.
			if (assetAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
			{
				if (assetAuditHistory.Entry == null)
					throw new ArgumentNullException("assetAuditHistory.Entry",
						"The parameter cannot be null.");
				if (assetAuditHistory.Entry == string.Empty)
					throw new ArgumentOutOfRangeException("assetAuditHistory.Entry",
						assetAuditHistory.Entry, "The value is not valid.");
			}
			// Check for required fields.
			if (assetAuditHistory.IsNew &&
				(assetAuditHistory.LoadSpan.Asset.State != LoadSpanState.Dirty))
				throw new ArgumentException(
"The field is required and must be assigned a value.", "Asset");
			// Save.
			using (AssetAuditHistoryProvider provider = new AssetAuditHistoryProvider()) {
				if (assetAuditHistory.IsNew)
					provider.Insert(assetAuditHistory);
				else
					provider.Update(assetAuditHistory);
			}
			// This runs only after Insert or Update returns, so a failed write leaves the span
			// dirty.
			UpdateDirtyLoadSpanStatuses(assetAuditHistory.LoadSpan);
		}

	}

}
