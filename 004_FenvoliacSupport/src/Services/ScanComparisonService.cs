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
	/// Provides services related to Scan Comparison entities.
	/// </summary>
	public class ScanComparisonService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// Private so the service cannot be created from outside; every member shown is static and
		/// is reached through the class name.
		/// </summary>
		private ScanComparisonService()
		{
		}

		#endregion

		#region Retrieval

		/// <summary>
		/// Gets a scan comparison with the specified identifier and prefetches
	/// related entities based on the specified load span.
		/// </summary>
		/// <param name="identifier">The identifier of the scan comparison to retrieve.</param>
		/// <param name="loadSpan">The load span object that determines which related entities to prefetch.</param>
		/// <returns>A scan comparison object with the prefetched properties as defined in the specified load span object.</returns>
		public static ScanComparison Get(System.Int32 identifier, ScanComparisonLoadSpan loadSpan)
		{
			// Both arguments are checked before any provider is opened.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ScanComparison scanComparison = null;
			using(ScanComparisonProvider provider = new ScanComparisonProvider())
				scanComparison = provider.Get(identifier, loadSpan);

			// The creator is filled only when all three hold: the span loaded it, it is not new,
			// and its own properties were asked for. Otherwise it is returned as the provider
			// built it.
			if(scanComparison.LoadSpan.Creator.State == LoadSpanState.Loaded && !scanComparison.Creator.IsNew && scanComparison.LoadSpan.Creator.LoadProperties)
				SupportRepresentativeService.Fill(scanComparison.Creator);

			return scanComparison;
		}

		/// <summary>
		/// Fills the specified scan comparison and prefetches properties based on the scan comparison's load span.
		/// </summary>
		/// <param name="scanComparison">The scan comparison object to fill.</param>
		internal static void Fill(ScanComparison scanComparison)
		{
			ValidateEntity(scanComparison, "scanComparison");

			// When the span asks for no properties, Fill does nothing and no provider is opened.
			if(scanComparison.LoadSpan.LoadProperties)
			{
				using(ScanComparisonProvider provider = new ScanComparisonProvider())
					provider.Fill(scanComparison);
			}
		}

		#endregion

		#region Persistence

		/// <summary>
		/// Saves a scan comparison.
		/// </summary>
		/// <param name="scanComparison">The scan comparison to save.</param>
		public static void Save(ScanComparison scanComparison)
		{
			ValidateEntity(scanComparison, "scanComparison", false);
			// A comparison with no dirty fields returns here without writing anything or touching
			// its load span.
			if(!scanComparison.LoadSpan.IsDirty) return;

			#region Validation

			// Validate the required field Title before saving
			if(scanComparison.IsNew && scanComparison.LoadSpan.Title.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.",
					"scanComparison.Title");

			// The same rule holds for each required field in this region. A new comparison must
			// have the field assigned (Dirty). An existing one is checked only for fields that
			// changed. Strings must be neither null nor empty.
			if(scanComparison.LoadSpan.Title.State == LoadSpanState.Dirty)
			{
				if(scanComparison.Title == null)
					throw new ArgumentNullException("scanComparison.Title",
						"The parameter cannot be null.");
				if(scanComparison.Title == string.Empty)
					throw new ArgumentOutOfRangeException("scanComparison.Title",
						scanComparison.Title, "The value is not valid.");
			}

			// Validate the required field CreatedDate before saving
			if(scanComparison.IsNew && scanComparison.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.",
					"scanComparison.CreatedDate");

			// DateTime.MinValue and DateTime.MaxValue are both rejected; any other date passes.
			if(scanComparison.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
			{
				if(scanComparison.CreatedDate == DateTime.MinValue || scanComparison.CreatedDate == DateTime.MaxValue)
					throw new ArgumentOutOfRangeException("scanComparison.CreatedDate",
						scanComparison.CreatedDate, "The value is not valid.");
			}

			// Validate the required field AssetATitle before saving
			if(scanComparison.IsNew && scanComparison.LoadSpan.AssetATitle.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.",
					"scanComparison.AssetATitle");

			if(scanComparison.LoadSpan.AssetATitle.State == LoadSpanState.Dirty)
			{
				if(scanComparison.AssetATitle == null)
					throw new ArgumentNullException("scanComparison.AssetATitle",
						"The parameter cannot be null.");
				if(scanComparison.AssetATitle == string.Empty)
					throw new ArgumentOutOfRangeException("scanComparison.AssetATitle",
						scanComparison.AssetATitle, "The value is not valid.");
			}

			// Validate the required field AssetAScanDate before saving
			if(scanComparison.IsNew && scanComparison.LoadSpan.AssetAScanDate.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.",
					"scanComparison.AssetAScanDate");

			if(scanComparison.LoadSpan.AssetAScanDate.State == LoadSpanState.Dirty)
			{
				if(scanComparison.AssetAScanDate == DateTime.MinValue || scanComparison.AssetAScanDate == DateTime.MaxValue)
					throw new ArgumentOutOfRangeException("scanComparison.AssetAScanDate",
						scanComparison.AssetAScanDate, "The value is not valid.");
			}

			// Validate the required field AssetBTitle before saving
			if(scanComparison.IsNew && scanComparison.LoadSpan.AssetBTitle.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.",
					"scanComparison.AssetBTitle");

			if(scanComparison.LoadSpan.AssetBTitle.State == LoadSpanState.Dirty)
			{
				if(scanComparison.AssetBTitle == null)
					throw new ArgumentNullException("scanComparison.AssetBTitle",
						"The parameter cannot be null.");
				if(scanComparison.AssetBTitle == string.Empty)
					throw new ArgumentOutOfRangeException("scanComparison.AssetBTitle",
						scanComparison.AssetBTitle, "The value is not valid.");
			}

			// Validate the required field AssetBScanDate before saving
			if(scanComparison.IsNew && scanComparison.LoadSpan.AssetBScanDate.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.",
					"scanComparison.AssetBScanDate");

			if(scanComparison.LoadSpan.AssetBScanDate.State == LoadSpanState.Dirty)
			{
				if(scanComparison.AssetBScanDate == DateTime.MinValue || scanComparison.AssetBScanDate == DateTime.MaxValue)
					throw new ArgumentOutOfRangeException("scanComparison.AssetBScanDate",
						scanComparison.AssetBScanDate, "The value is not valid.");
			}

			// Validate the required field AssetA before saving
			if(scanComparison.IsNew && scanComparison.LoadSpan.AssetA.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.",
					"scanComparison.AssetA");

			// Asset references are checked only for null; a new comparison must still have both
			// AssetA and AssetB assigned.
			if(scanComparison.LoadSpan.AssetA.State == LoadSpanState.Dirty && scanComparison.AssetA == null)
				throw new ArgumentNullException("scanComparison.AssetA",
					"The parameter cannot be null.");

			// Validate the required field AssetB before saving
			if(scanComparison.IsNew && scanComparison.LoadSpan.AssetB.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.",
					"scanComparison.AssetB");

			if(scanComparison.LoadSpan.AssetB.State == LoadSpanState.Dirty && scanComparison.AssetB == null)
				throw new ArgumentNullException("scanComparison.AssetB",
					"The parameter cannot be null.");

			#endregion

			// IsNew alone decides between insert and update. Any invalid field has already thrown
			// above, so nothing is written on failure.
			using(ScanComparisonProvider provider = new ScanComparisonProvider())
			{
				if(scanComparison.IsNew)
					provider.Insert(scanComparison);
				else
					provider.Update(scanComparison);
			}

			// Reached only after the write returned, so a failed save leaves the load span as it
			// was and a retry revalidates the same fields.
			UpdateDirtyLoadSpanStatuses(scanComparison.LoadSpan);
		}

		/// <summary>
		/// Deletes a scan comparison.
		/// </summary>
		/// <param name="scanComparison">The scan comparison to delete.</param>
		public static void Delete(ScanComparison scanComparison)
		{
			// Validate the scanComparison object before deleting
			ValidateEntity(scanComparison, "scanComparison");

			// Delete checks only the entity itself; no field is validated.
			using(ScanComparisonProvider provider = new ScanComparisonProvider())
				provider.Delete(scanComparison);
		}

		#endregion
	}
}
