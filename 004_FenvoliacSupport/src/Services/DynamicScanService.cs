namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// This service encapsulates common business logic associated with
	/// accessing <see cref="Fenvolia.cSupport.Entities.DynamicScan"/> instances.
	/// </summary>
	public class DynamicScanService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// Only static members are used; the private constructor keeps callers from creating
		/// instances.
		/// </summary>
		private DynamicScanService()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Retrieves an existing instance of the <see cref="Fenvolia.cSupport.Entities.DynamicScan"/> class whose identifier matches the specified identifier.
		/// </summary>
		/// <param name="identifier">The unique identifier for the instance to retrieve.</param>
		/// <param name="loadSpan"><see cref="Fenvolia.cSupport.Entities.LoadSpans.DynamicScanLoadSpan"/> that specifies which properties the retrieved instance should contain.</param>
		/// <returns>Returns a <see cref="Fenvolia.cSupport.Entities.DynamicScan"/> that represents the instance retrieved from the database.</returns>
		/// <exception cref="Fenvolia.ArgumentInvalidIdentifierException">Thrown whenever identifier is less than or equal to 0.</exception>
		/// <exception cref="System.ArgumentNullException">Thrown whenever loadSpan is null.</exception>
		/// <exception cref="Fenvolia.EntityNotFoundException">Thrown whenever no entity exists that has the given identifier.</exception>
		public static Fenvolia.cSupport.Entities.DynamicScan Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.DynamicScanLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.DynamicScan dynamicScan = null;
			using (Fenvolia.cSupport.Providers.DynamicScanProvider provider = new Fenvolia.cSupport.Providers.DynamicScanProvider())
			{
				dynamicScan = provider.Get(identifier, loadSpan);
			}

			// The representative is filled only when it was loaded, refers to a stored record, and
			// the span asks for its properties.
			if ((dynamicScan.LoadSpan.Rep.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded) && (!dynamicScan.Rep.IsNew) && (dynamicScan.LoadSpan.Rep.LoadProperties))
			{
				Fenvolia.cSupport.Services.SupportRepresentativeService.Fill(dynamicScan.Rep);
			}

			return dynamicScan;
		}

		/// <summary>
		/// Ensures that <see cref="Fenvolia.cSupport.Entities.DynamicScan"/> has all properties set according to the <see cref="Fenvolia.cSupport.Entities.LoadSpans.DynamicScanLoadSpan"/>.
		/// </summary>
		/// <remarks>This method does not query any collections, if you have asked for any collections within <see cref="Fenvolia.cSupport.Entities.LoadSpans.DynamicScanLoadSpan"/>, you must use the services associated with those collections to achieve your desired results.</remarks>
		/// <param name="dynamicScan"><see cref="Fenvolia.cSupport.Entities.DynamicScan"/> to fill.</param>
		internal static void Fill(Fenvolia.cSupport.Entities.DynamicScan dynamicScan)
		{
			ValidateEntity(dynamicScan, "dynamicScan");
			
			// When the span asks for no properties, this method does nothing and no provider is
			// created.
			if (dynamicScan.LoadSpan.LoadProperties)
			{
				using (Fenvolia.cSupport.Providers.DynamicScanProvider provider = new Fenvolia.cSupport.Providers.DynamicScanProvider())
				{
					provider.Fill(dynamicScan);
				}
			}
		}

		/// <summary>
		/// Saves information about the <see cref="Fenvolia.cSupport.Entities.DynamicScan"/> to the back-end data store.
		/// </summary>
		/// <remarks>If the identifier of <paramref name="dynamicScan"/> is less than or equal to zero, then this method will create a new instance of <see cref="Fenvolia.cSupport.Entities.DynamicScan"/> and set its identifier to a non-zero value if the save completes successfully. Otherwise, it will attempt to update an existing instance of <see cref="Fenvolia.cSupport.Entities.DynamicScan"/>.</remarks>
		/// <param name="dynamicScan"><see cref="Fenvolia.cSupport.Entities.DynamicScan"/> to save.</param>
		/// <exception cref="System.ArgumentNullException">Thrown whenever dynamicScan is null.</exception>
		/// <exception cref="System.ArgumentException">Thrown whenever dynamicScan is marked as new and <see cref="Title"/> is not marked as Dirty.</exception>
		/// <exception cref="System.ArgumentNullException">Thrown whenever the <see cref="Title"/> is marked as Dirty and is null.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">Thrown whenever the <see cref="Title"/> is marked as Dirty and is empty.</exception>
		public static void Save(Fenvolia.cSupport.Entities.DynamicScan dynamicScan)
		{
			ValidateEntity(dynamicScan, "dynamicScan", false);
			if (!dynamicScan.LoadSpan.IsDirty)
			{
				return;
			}

			// Title together with ScanDate is the duplicate key. A new scan is always checked; an
			// existing one is checked when either key field changes.
			bool checkForDuplicates = dynamicScan.IsNew;
			Fenvolia.cSupport.Entities.DynamicScan duplicateEntity = null;

			// A new scan must have Title, ScanDate, MachineName and AssetData assigned before
			// anything is written.
			if (dynamicScan.IsNew && dynamicScan.LoadSpan.Title.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "dynamicScan.Title");
			}

			if (dynamicScan.LoadSpan.Title.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (dynamicScan.Title == null)
				{
					throw new System.ArgumentNullException("dynamicScan.Title", "The parameter cannot be null.");
				}
				else if (dynamicScan.Title == string.Empty)
				{
					throw new System.ArgumentOutOfRangeException("dynamicScan.Title", dynamicScan.Title, "The value is not valid.");
				}
			}

			if (dynamicScan.LoadSpan.Title.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				checkForDuplicates = true;
			}

			if (dynamicScan.IsNew && dynamicScan.LoadSpan.ScanDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "dynamicScan.ScanDate");
			}

			if (dynamicScan.LoadSpan.ScanDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				// DateTime.MinValue and DateTime.MaxValue are rejected as unset values; any other
				// date passes.
				if (dynamicScan.ScanDate == System.DateTime.MinValue || dynamicScan.ScanDate == System.DateTime.MaxValue)
				{
					throw new System.ArgumentOutOfRangeException("dynamicScan.ScanDate", dynamicScan.ScanDate, "The value is not valid.");
				}
			}

			// ScanDate is part of the duplicate key, so changing it on an existing scan forces the
			// lookup.
			if (dynamicScan.LoadSpan.ScanDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				checkForDuplicates = true;
			}

			if (dynamicScan.IsNew && dynamicScan.LoadSpan.MachineName.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "dynamicScan.MachineName");
			}

			// MachineName must be non-null and non-empty when assigned. It is not part of the
			// duplicate key, so changing it alone never triggers the lookup.
			if (dynamicScan.LoadSpan.MachineName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (dynamicScan.MachineName == null)
				{
					throw new System.ArgumentNullException("dynamicScan.MachineName", "The parameter cannot be null.");
				}
				else if (dynamicScan.MachineName == string.Empty)
				{
					throw new System.ArgumentOutOfRangeException("dynamicScan.MachineName", dynamicScan.MachineName, "The value is not valid.");
				}
			}

			if (dynamicScan.IsNew && dynamicScan.LoadSpan.AssetData.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "scanComparison.Asset");
			}

			if (dynamicScan.LoadSpan.AssetData.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				// Only null is rejected for AssetData.
				if (dynamicScan.AssetData == null)
				{
					throw new System.ArgumentNullException("dynamicScan.Asset", "The parameter cannot be null.");
				}
			}
			using (Fenvolia.cSupport.Providers.DynamicScanProvider provider = new Fenvolia.cSupport.Providers.DynamicScanProvider())
			{
				if (checkForDuplicates)
				{
					// Both key fields are flagged for loading before the lookup. The empty span
					// applies only to the duplicate returned.
					dynamicScan.LoadSpan.Title.Load = true;
					dynamicScan.LoadSpan.ScanDate.Load = true;

					Fenvolia.cSupport.Entities.LoadSpans.DynamicScanLoadSpan loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.DynamicScanLoadSpan(false);
					duplicateEntity = provider.GetDuplicateEntity(dynamicScan, loadSpan);
				}

				if (duplicateEntity != null)
				{
					// This is thrown before Insert or Update, so nothing is written. The exception
					// carries both key values.
					throw new Fenvolia.Exceptions.DuplicateEntryException("Duplicate entry found.") { Parameters = { { "Title", dynamicScan.Title.ToString() }, { "ScanDate", dynamicScan.ScanDate.ToString() } } };
				}

				if (dynamicScan.IsNew)
				{
					provider.Insert(dynamicScan);
				}
				else
				{
					provider.Update(dynamicScan);
				}
			}

			// States are reset only after the write succeeds; if the provider throws, the fields
			// stay Dirty.
			UpdateDirtyLoadSpanStatuses(dynamicScan.LoadSpan);
		}

		/// <summary>
		/// Deletes an existing <see cref="Fenvolia.cSupport.Entities.DynamicScan"/> from the back-end data store whose identifier matches this instance's identifier.
		/// </summary>
		/// <remarks>Upon successfully deleting, this method sets the <see cref="Fenvolia.cSupport.Entities.DynamicScan.Identifier"/> property to 0.</remarks>
		/// <param name="dynamicScan"><see cref="Fenvolia.cSupport.Entities.DynamicScan"/> to delete. The <see cref="Fenvolia.cSupport.Entities.DynamicScan.Identifier"/> must be a positive, non-zero value.</param>
		/// <exception cref="System.ArgumentNullException">Thrown whenever dynamicScan is null.</exception>
		/// <exception cref="Fenvolia.ArgumentInvalidIdentifierException">Thrown whenever <see cref="Fenvolia.cSupport.Entities.DynamicScan.Identifier"/> is less than or equal to zero.</exception>
		public static void Delete(Fenvolia.cSupport.Entities.DynamicScan dynamicScan)
		{
			// Default validation rejects an identifier of zero or less, so an unsaved scan cannot
			// be deleted.
			ValidateEntity(dynamicScan, "dynamicScan");

			using (Fenvolia.cSupport.Providers.DynamicScanProvider provider = new Fenvolia.cSupport.Providers.DynamicScanProvider())
			{
				provider.Delete(dynamicScan);
			}
		}

		#endregion
	}
}
