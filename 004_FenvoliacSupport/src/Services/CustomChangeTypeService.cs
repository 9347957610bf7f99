using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Services.Exceptions;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Contains data transformation methods to perform transactions on CustomChangeType objects.
	/// </summary>
	public class CustomChangeTypeService : ServiceBase
	{
		#region Constructors
		/// <summary>
		/// Disallow instantiation.
		/// </summary>
		private CustomChangeTypeService()
		{
			//Private constructor because this is a Utility class and it cannot be instantiated.
		}
		#endregion

		#region Get methods
		/// <summary>
		/// Returns a <see cref="CustomChangeType"/> from the datasource <see cref="CustomChangeType"/> by a identifier
		/// If no entries exist in the datasource which meet the criteria specified by the <see cref="LoadSpan"/> and the identifier which is passed, a null value is returned.
		/// </summary>
		/// <param name="identifier">The identifier of the  to be returned.</param>
		/// <param name="loadSpan">A LoadSpan object used to specify previously loaded data and additional data to load.</param>
		/// <returns>a <see cref="CustomChangeType"/></returns>
		public static CustomChangeType Get(Int32 identifier, CustomChangeTypeLoadSpan loadSpan)
		{
			Services.ServiceBase.ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			CustomChangeType customChangeType = null;

			using (CustomChangeTypeProvider customChangeTypeProvider = new CustomChangeTypeProvider())
			{
				customChangeType = customChangeTypeProvider.Get(identifier, loadSpan);
			}

			return customChangeType;
		}
		#endregion

		#region Fill methods
		/// <summary>
		/// Fills the properties of the <see cref="CustomChangeType"/> passed using <see cref="CustomChangeType.LoadSpan"/> as a guide for which properties should be loaded and which should not.
		/// </summary>
		/// <param name="customChangeType">The <see cref="CustomChangeType"/> to fill.</param>
		internal static void Fill(CustomChangeType customChangeType)
		{
			ValidateEntity(customChangeType, "customChangeType");

			if (customChangeType.LoadSpan.LoadProperties)
			{
				using (CustomChangeTypeProvider customChangeTypeProvider = new CustomChangeTypeProvider())
				{
					customChangeTypeProvider.Fill(customChangeType);
				}
			}
		}
		#endregion

		#region Save method
		/// <summary>
		/// save
		/// </summary>
		/// <param name="customChangeType">object to be saved</param>
		public static void Save(CustomChangeType customChangeType)
		{
			ValidateEntity(customChangeType, "customChangeType", false);

			//No need to save if not dirty.
			if (!customChangeType.LoadSpan.IsDirty)
				return;

			// New entities are always checked for duplicates. Existing ones are checked only when
			// Label changes.
			bool checkForDuplicates = customChangeType.IsNew;
			CustomChangeType duplicateCustomChangeType = null;

			#region Required Field and Data Type validation
			// Label, Position and Type must all have been assigned on a new entity. On an existing
			// one, unassigned fields are left as stored.
			if (customChangeType.IsNew && customChangeType.LoadSpan.Label.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.", "customChangeType.Label");

			if (customChangeType.LoadSpan.Label.State == LoadSpanState.Dirty)
				checkForDuplicates = true;

			if (customChangeType.IsNew && customChangeType.LoadSpan.Position.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.", "customChangeType.Position");

			if (customChangeType.IsNew && customChangeType.LoadSpan.Type.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.", "Type");
			#endregion

			#region Data save
			using (CustomChangeTypeProvider provider = new CustomChangeTypeProvider())
			{
				if (checkForDuplicates)
				{
					//Set flags for load so that duplicates being searched for can be found.
					customChangeType.LoadSpan.Label.Load = true;

					// The match is loaded with an empty span. Only whether a duplicate exists
					// matters, not its contents.
					CustomChangeTypeLoadSpan dupeLs = new CustomChangeTypeLoadSpan(false);

					duplicateCustomChangeType = provider.GetDuplicateEntity(customChangeType, dupeLs);
				}

				if (duplicateCustomChangeType != null)
				{
					throw new DuplicateEntryException("Duplicate entry found.") {
					Parameters = {
						{ "Label", customChangeType.Label.ToString() }} };
				}

				if (customChangeType.IsNew)
					provider.Insert(customChangeType);
				else
					provider.Update(customChangeType);
			}
			#endregion

			// Dirty states are reset only after a successful insert or update. A throw leaves them
			// dirty so a retry saves the same fields.
			UpdateDirtyLoadSpanStatuses(customChangeType.LoadSpan);
		}
		#endregion

		#region Delete method
		/// <summary>
		/// Deletes the specified CustomChangeType and all objects which rely on it being foreign keyed.
		/// </summary>
		/// <param name="customChangeType">The CustomChangeType to delete.</param>
		public static void Delete(CustomChangeType customChangeType)
		{
			ValidateEntity(customChangeType, "customChangeType");

			// Sets the PendingDeletion load flag before the flag is read in the guard below and
			// again in the catch block.
			customChangeType.LoadSpan.PendingDeletion.Load = true;

			// A status already marked pending deletion skips the last-status guard. Otherwise
			// deletion is refused while its Type has one status or fewer.
			if (!customChangeType.PendingDeletion && CustomChangeTypeCollectionService.Get(new CustomChangeTypeLoadSpan(false), customChangeType.Type).Count <= 1)
				throw new LastChangeTypeException("Cannot delete the last status of a Custom Change Type");

			using (var provider = new CustomChangeTypeProvider())
			{
				try
				{
					provider.Delete(customChangeType);
				}
				catch (FenvoliaConstraintException)
				{
					// When a constraint blocks the physical delete, the row is kept and flagged as
					// pending deletion instead. The constraint exception is swallowed.
					customChangeType.LoadSpan.PendingDeletion.Load = true;

					//Only want to recursively set this once
					if (!customChangeType.PendingDeletion)
					{
						// The caller's load span is set aside and replaced with an empty one. The
						// Update below then sees only PendingDeletion as changed, not other
						// pending edits on the entity.
						CustomChangeTypeLoadSpan saveSpan = customChangeType.LoadSpan;
						customChangeType.SetLoadSpan(new CustomChangeTypeLoadSpan(false));

						customChangeType.PendingDeletion = true;
						provider.Update(customChangeType);

						// The original span is restored with PendingDeletion marked loaded, so the
						// caller's entity shows the stored flag without it counting as a change.
						saveSpan.PendingDeletion.Load = true;
						saveSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
						customChangeType.SetLoadSpan(saveSpan);
					}
				}
			}
		}
		#endregion
	}
}
