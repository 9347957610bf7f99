using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// This service encapsulates common business logic associated with
	/// accessing <see cref="Fenvolia.cSupport.Entities.CostCenter"/> instances.
	/// </summary>
	public class CostCenterService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// Only static members are used; the private constructor keeps callers from creating
		/// instances.
		/// </summary>
		private CostCenterService()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Retrieves an existing instance of the <see cref="Fenvolia.cSupport.Entities.CostCenter"/> class whose identifier matches the specified identifier.
		/// </summary>
		/// <param name="identifier">The unique identifier for the instance to retrieve.</param>
		/// <param name="loadSpan"><see cref="Fenvolia.cSupport.Entities.LoadSpans.CostCenterLoadSpan"/> that specifies which properties the retrieved instance should contain.</param>
		/// <returns>Returns a <see cref="Fenvolia.cSupport.Entities.CostCenter"/> that represents the instance retrieved from the database.</returns>
		/// <exception cref="Fenvolia.ArgumentInvalidIdentifierException">Thrown whenever identifier is less than or equal to 0.</exception>
		/// <exception cref="System.ArgumentNullException">Thrown whenever loadSpan is null.</exception>
		/// <exception cref="Fenvolia.EntityNotFoundException">Thrown whenever no instance exists that has the given identifier.</exception>
		public static Fenvolia.cSupport.Entities.CostCenter Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.CostCenterLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.CostCenter costCenter = null;
			using (Fenvolia.cSupport.Providers.CostCenterProvider provider = new Fenvolia.cSupport.Providers.CostCenterProvider())
			{
				costCenter = provider.Get(identifier, loadSpan);
			}

			// JobFunctions is fetched through its own service after the provider is disposed, and
			// only when the span asks for it.
			if (costCenter.LoadSpan.JobFunctions.Load)
			{
				costCenter.SetLoadingStatus(true);
				costCenter.JobFunctions = Fenvolia.cSupport.Services.JobFunctionCollectionService.Get(costCenter.LoadSpan.JobFunctions, costCenter);
				costCenter.SetLoadingStatus(false);
			}

			return costCenter;
		}

		/// <summary>
		/// Ensures that <see cref="Fenvolia.cSupport.Entities.CostCenter"/> has all properties set according to the <see cref="Fenvolia.cSupport.Entities.LoadSpans.CostCenterLoadSpan"/>.
		/// </summary>
		/// <remarks>This method does not query any collections, if you have asked for any collections within <see cref="Fenvolia.cSupport.Entities.LoadSpans.CostCenterLoadSpan"/>, you must use the services associated with those collections to achieve your desired results.</remarks>
		/// <param name="costCenter"><see cref="CostCenter"/> to fill.</param>
		internal static void Fill(Fenvolia.cSupport.Entities.CostCenter costCenter)
		{
			ValidateEntity(costCenter, "costCenter");

			if (costCenter.LoadSpan.LoadProperties)
			{
				using (Fenvolia.cSupport.Providers.CostCenterProvider provider = new Fenvolia.cSupport.Providers.CostCenterProvider())
				{
					provider.Fill(costCenter);
				}

				// Job functions whose state is Dirty hold unsaved edits and are not reloaded over.
				if ((costCenter.LoadSpan.JobFunctions.Load) && (costCenter.LoadSpan.JobFunctions.State != LoadSpanState.Dirty))
				{
					costCenter.SetLoadingStatus(true);
					costCenter.JobFunctions = Fenvolia.cSupport.Services.JobFunctionCollectionService.Get(costCenter.LoadSpan.JobFunctions, costCenter);
					costCenter.SetLoadingStatus(false);
				}
			}
		}

		/// <summary>
		/// Saves information about the <see cref="Fenvolia.cSupport.Entities.CostCenter"/> to the back-end data store.
		/// </summary>
		/// <remarks>If the identifier of <paramref name="costCenter"/> is less than or equal to zero, then this method will create a new instance of <see cref="Fenvolia.cSupport.Entities.CostCenter"/> and set its identifier to a non-zero value if the save completes successfully. Otherwise, it will attempt to update an existing instance of <see cref="Fenvolia.cSupport.Entities.CostCenter"/>.</remarks>
		/// <param name="costCenter"><see cref="Fenvolia.cSupport.Entities.CostCenter"/> to save.</param>
		/// <exception cref="System.ArgumentNullException">Thrown whenever costCenter is null.</exception>
		/// <exception cref="System.ArgumentException">Thrown whenever costCenter is marked as new and <see cref="Name"/> is not marked as Dirty.</exception>
		public static void Save(Fenvolia.cSupport.Entities.CostCenter costCenter)
		{
			ValidateEntity(costCenter, "costCenter", false);
			if (!costCenter.LoadSpan.IsDirty)
			{
				return;
			}

			// A new cost center is always checked for a duplicate; an existing one is checked only
			// when Name changes.
			bool checkForDuplicates = costCenter.IsNew;
			CostCenter duplicateEntity = null;

			if ((costCenter.IsNew) && (costCenter.LoadSpan.Name.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty))
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "costCenter.Name");
			}

			if (costCenter.LoadSpan.Name.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				checkForDuplicates = true;
			}
			using (Fenvolia.cSupport.Providers.CostCenterProvider provider = new Fenvolia.cSupport.Providers.CostCenterProvider())
			{
				if (checkForDuplicates)
				{
					// Name is the duplicate key and is flagged for loading before the lookup. The
					// empty span applies only to the duplicate returned.
					costCenter.LoadSpan.Name.Load = true;

					CostCenterLoadSpan loadSpan = new CostCenterLoadSpan(false);
					duplicateEntity = provider.GetDuplicateEntity(costCenter, loadSpan);
				}

				if (duplicateEntity != null)
				{
					// This is thrown before Insert or Update, so nothing is written when a
					// duplicate exists.
					throw new DuplicateEntryException("Duplicate entry found.") { Parameters = { { "Name", costCenter.Name.ToString() } } };
				}

				if (costCenter.IsNew)
				{
					provider.Insert(costCenter);
				}
				else
				{
					provider.Update(costCenter);
				}
			}

			// Job function links are written after Insert, so a new cost center already has its
			// identifier.
			if (costCenter.LoadSpan.JobFunctions.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				SaveJobFunctions(costCenter);
			}

			UpdateDirtyLoadSpanStatuses(costCenter.LoadSpan);
		}

		private static void SaveJobFunctions(Fenvolia.cSupport.Entities.CostCenter costCenter)
		{
			// Makes the stored job functions match costCenter.JobFunctions. For example, stored
			// {X, Y} against {Y, Z} in memory deletes X, saves Z and leaves Y alone. Each change
			// is a separate JobFunctionService call.
			Fenvolia.cSupport.Entities.Collections.JobFunctionCollection existingJobFunctions = Fenvolia.cSupport.Services.JobFunctionCollectionService.Get(new Fenvolia.cSupport.Entities.LoadSpans.JobFunctionLoadSpan(false), costCenter);
			Fenvolia.cSupport.Entities.Collections.JobFunctionCollection jobFunctionsToDisassociate = new Fenvolia.cSupport.Entities.Collections.JobFunctionCollection();

			foreach (Fenvolia.cSupport.Entities.JobFunction existingJobFunction in existingJobFunctions)
			{
				if (!costCenter.JobFunctions.Contains(existingJobFunction))
				{
					jobFunctionsToDisassociate.Add(existingJobFunction);
				}
			}


			foreach (Fenvolia.cSupport.Entities.JobFunction jobFunctionToDisassociate in jobFunctionsToDisassociate)
			{
				Fenvolia.cSupport.Services.JobFunctionService.DeleteCostCenterJobFunction(costCenter, jobFunctionToDisassociate);
				// Dropping the item keeps existingJobFunctions equal to what is now stored, for
				// the add pass below.
				existingJobFunctions.Remove(jobFunctionToDisassociate);
			}


			foreach (Fenvolia.cSupport.Entities.JobFunction jobFunction in costCenter.JobFunctions)
			{
				// Job functions that are already linked are skipped, so none is saved twice.
				if (!existingJobFunctions.Contains(jobFunction))
				{
					Fenvolia.cSupport.Services.JobFunctionService.SaveCostCenterJobFunction(costCenter, jobFunction);
				}
			}

		}

		/// <summary>
		/// Deletes an existing <see cref="Fenvolia.cSupport.Entities.CostCenter"/> from the back-end data store whose identifier matches this instance's identifier.
		/// </summary>
		/// <remarks>Upon successfully deleting, this method sets the <see cref="Fenvolia.cSupport.Entities.CostCenter.Identifier"/> property to 0.</remarks>
		/// <param name="costCenter"><see cref="Fenvolia.cSupport.Entities.CostCenter"/> to delete. The <see cref="Fenvolia.cSupport.Entities.CostCenter.Identifier"/> must be a positive, non-zero value.</param>
		/// <exception cref="System.ArgumentNullException">Thrown whenever costCenter is null.</exception>
		/// <exception cref="Fenvolia.ArgumentInvalidIdentifierException">Thrown whenever <see cref="Fenvolia.cSupport.Entities.CostCenter.Identifier"/> is less than or equal to zero.</exception>
		public static void Delete(Fenvolia.cSupport.Entities.CostCenter costCenter)
		{
			ValidateEntity(costCenter, "costCenter");

			using (Fenvolia.cSupport.Providers.CostCenterProvider provider = new Fenvolia.cSupport.Providers.CostCenterProvider())
			{
				// A constraint violation, meaning the cost center is still referenced, is not
				// rethrown; the cost center is flagged PendingDeletion instead. Any other
				// exception propagates. The caller sees a normal return either way, so
				// PendingDeletion is what tells the two outcomes apart.
				try
				{
					provider.Delete(costCenter);
				}
				catch (Fenvolia.Exceptions.FenvoliaConstraintException)
				{
					costCenter.LoadSpan.PendingDeletion.Load = true;
					// If the cost center is already flagged, nothing is written again.
					if (costCenter.PendingDeletion == false)
					{
						// The caller's span is set aside and replaced by an empty one, so the
						// Update below carries only the PendingDeletion change and none of the
						// caller's other pending edits.
						Fenvolia.cSupport.Entities.LoadSpans.CostCenterLoadSpan costCenterLoadSpan = costCenter.LoadSpan;
						costCenter.SetLoadSpan(new Fenvolia.cSupport.Entities.LoadSpans.CostCenterLoadSpan(false));
						costCenter.PendingDeletion = true;
						provider.Update(costCenter);
						// The original span is restored with PendingDeletion marked Loaded to
						// match the stored value. The caller's other Dirty fields keep their
						// state.
						costCenterLoadSpan.PendingDeletion.Load = true;
						costCenterLoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
						costCenter.SetLoadSpan(costCenterLoadSpan);
					}

				}
			}
		}

		#endregion
	}
}
