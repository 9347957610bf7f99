/*
 * Reads, saves and deletes configuration item statuses through ConfigurationItemStatusProvider,
 * opening a fresh provider in a using block for each call. Get and Fill load the status and, when
 * its load span asks for Members, attach the item types returned by
 * ConfigurationItemTypeCollectionService.GetForStatus. Save checks required fields and duplicate
 * labels, inserts or updates, then reconciles Members through SaveMembers before
 * UpdateDirtyLoadSpanStatuses runs last. Delete refuses to remove the last status, and when the
 * store rejects a delete with a constraint exception it flags the status as pending deletion
 * instead.
 */
namespace Fenvolia.cSupport.Services
{
	public class ConfigurationItemStatusService : ServiceBase
	{
		/// <summary>
		/// Private, so the class is reached only through its static methods.
		/// </summary>
		private ConfigurationItemStatusService()
			: base()
		{
		}

		/// <summary>
		/// Validates the arguments and reads the status. When the span asks for Members, it fills
		/// them in a second step using the Members sub-span.
		/// </summary>
		public static Fenvolia.cSupport.Entities.ConfigurationItemStatus Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemStatusLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.ConfigurationItemStatus configurationItemStatus = null;
			using (Fenvolia.cSupport.Providers.ConfigurationItemStatusProvider provider = new Fenvolia.cSupport.Providers.ConfigurationItemStatusProvider())
			{
				configurationItemStatus = provider.Get(identifier, loadSpan);
			}

			if (configurationItemStatus.LoadSpan.Members.Load)
			{
				configurationItemStatus.SetLoadingStatus(true);
				configurationItemStatus.Members = ConfigurationItemTypeCollectionService.GetForStatus(configurationItemStatus, configurationItemStatus.LoadSpan.Members);
				configurationItemStatus.SetLoadingStatus(false);
			}

			return configurationItemStatus;
		}

		/// <summary>
		/// Re-reads the properties of an entity the caller already holds, and does nothing when its
		/// load span has LoadProperties off.
		/// </summary>
		internal static void Fill(Fenvolia.cSupport.Entities.ConfigurationItemStatus configurationItemStatus)
		{
			ValidateEntity(configurationItemStatus, "configurationItemStatus");

			if (configurationItemStatus.LoadSpan.LoadProperties)
			{
				using (Fenvolia.cSupport.Providers.ConfigurationItemStatusProvider provider = new Fenvolia.cSupport.Providers.ConfigurationItemStatusProvider())
				{
					provider.Fill(configurationItemStatus);
				}

				// Members are reloaded only when requested and not Dirty, so a Members collection
				// with unsaved changes is not replaced by the stored one.
				if (configurationItemStatus.LoadSpan.Members.Load && configurationItemStatus.LoadSpan.Members.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					configurationItemStatus.SetLoadingStatus(true);
					configurationItemStatus.Members = ConfigurationItemTypeCollectionService.GetForStatus(configurationItemStatus, configurationItemStatus.LoadSpan.Members);
					configurationItemStatus.SetLoadingStatus(false);
				}
			}
		}

		/// <summary>
		/// Returns without touching the store when nothing in the load span is dirty.
		/// </summary>
		public static void Save(Fenvolia.cSupport.Entities.ConfigurationItemStatus configurationItemStatus)
		{
			ValidateEntity(configurationItemStatus, "configurationItemStatus", false);

			if (!configurationItemStatus.LoadSpan.IsDirty)
			{
				return;
			}

			// The duplicate lookup runs for every new status and for an update that changes Label;
			// an update that changes only LabelOnEud skips it.
			bool checkDuplicate = configurationItemStatus.IsNew;

			Fenvolia.cSupport.Entities.ConfigurationItemStatus duplicateConfigurationItemStatus = null;

			// Label and LabelOnEud must be Dirty when saving a new status.
			if (configurationItemStatus.IsNew && configurationItemStatus.LoadSpan.Label.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "configurationItemStatus.Label");
			}

			// A save that changes Label runs the duplicate lookup.
			if (configurationItemStatus.LoadSpan.Label.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				checkDuplicate = true;
			}

			if (configurationItemStatus.IsNew && configurationItemStatus.LoadSpan.LabelOnEud.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "configurationItemStatus.LabelOnEud");
			}

			using (Fenvolia.cSupport.Providers.ConfigurationItemStatusProvider provider = new Fenvolia.cSupport.Providers.ConfigurationItemStatusProvider())
			{
				if (checkDuplicate)
				{
					// Label is marked for loading on the entity's own span before the lookup. Any
					// match is read with an empty span, since only whether it is null is checked.
					configurationItemStatus.LoadSpan.Label.Load = true;
					Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemStatusLoadSpan loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemStatusLoadSpan(false);
					duplicateConfigurationItemStatus = provider.GetDuplicateEntity(configurationItemStatus, loadSpan);
				}

				if (duplicateConfigurationItemStatus != null)
				{
					Fenvolia.Exceptions.DuplicateEntryException duplicateException = new Fenvolia.Exceptions.DuplicateEntryException("Duplicate entry found.");
					duplicateException.Parameters.Add("Label", configurationItemStatus.Label.ToString());
					throw duplicateException;
				}

				if (configurationItemStatus.IsNew)
				{
					provider.Insert(configurationItemStatus);
				}
				else
				{
					provider.Update(configurationItemStatus);
				}
			}

			// Members are reconciled only after the status itself is inserted or updated, and only
			// when Members is Dirty.
			if (configurationItemStatus.LoadSpan.Members.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				SaveMembers(configurationItemStatus);
			}

			// Any exception above skips this call, so the span keeps its dirty states.
			UpdateDirtyLoadSpanStatuses(configurationItemStatus.LoadSpan);
		}

		/// <summary>
		/// Deletes the status. When the store refuses with a constraint exception, it marks the
		/// status PendingDeletion and keeps the record.
		/// </summary>
		public static void Delete(Fenvolia.cSupport.Entities.ConfigurationItemStatus configurationItemStatus)
		{
			ValidateEntity(configurationItemStatus, "configurationItemStatus");

			// PendingDeletion is marked for loading before its value is read in the guard below.
			configurationItemStatus.LoadSpan.PendingDeletion.Load = true;

			// Unless the status is already pending deletion, at least two statuses must exist.
			// With exactly one status stored, Count is 1 and the call throws
			// LastCmdbItemException.
			if (!configurationItemStatus.PendingDeletion
				&& ConfigurationItemStatusCollectionService.Get(new Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemStatusLoadSpan(false)).Count <= 1)
			{
				throw new Fenvolia.cSupport.Services.Exceptions.LastCmdbItemException("Cannot delete the last status");
			}

			using (Fenvolia.cSupport.Providers.ConfigurationItemStatusProvider provider = new Fenvolia.cSupport.Providers.ConfigurationItemStatusProvider())
			{
				try
				{
					provider.Delete(configurationItemStatus);
				}
				catch (Fenvolia.Exceptions.FenvoliaConstraintException)	//ItemState is being used.
				{
					//Set it as PendingDeletion
					configurationItemStatus.LoadSpan.PendingDeletion.Load = true;

					// A status already pending deletion is left unchanged, and the constraint
					// exception is not rethrown.
					if (!configurationItemStatus.PendingDeletion)
					{
						// The caller's load span is set aside and a fresh span with nothing loaded
						// is used for the Update. The caller's span is then restored with
						// PendingDeletion marked Loaded, so its other field states are kept.
						var loadSpan = configurationItemStatus.LoadSpan;
						configurationItemStatus.SetLoadSpan(new Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemStatusLoadSpan(false));
						configurationItemStatus.PendingDeletion = true;
						provider.Update(configurationItemStatus);
						loadSpan.PendingDeletion.Load = true;
						loadSpan.PendingDeletion.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
						configurationItemStatus.SetLoadSpan(loadSpan);
					}
				}
			}
		}

		/// <summary>
		/// Makes the stored item type links match configurationItemStatus.Members. Stored types no
		/// longer in Members lose this status, and types in Members that are not stored gain it;
		/// membership is tested with Contains.
		/// </summary>
		private static void SaveMembers(Fenvolia.cSupport.Entities.ConfigurationItemStatus configurationItemStatus)
		{
			// Delete the members that need to be deleted
			Fenvolia.cSupport.Entities.Collections.ConfigurationItemTypeCollection itemsOnDB = Fenvolia.cSupport.Services.ConfigurationItemTypeCollectionService.GetForStatus(configurationItemStatus, new Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemTypeLoadSpan(false));

			Fenvolia.cSupport.Entities.Collections.ConfigurationItemTypeCollection itemsToDelete = new Fenvolia.cSupport.Entities.Collections.ConfigurationItemTypeCollection();
			foreach (Fenvolia.cSupport.Entities.ConfigurationItemType item in itemsOnDB)
			{
				if (!configurationItemStatus.Members.Contains(item))
				{
					itemsToDelete.Add(item);
				}
			}

			foreach (Fenvolia.cSupport.Entities.ConfigurationItemType itemToDelete in itemsToDelete)
			{
				itemsOnDB.Remove(itemToDelete);

				itemToDelete.LoadSpan.Statuses.Load = true;

				// The status's position in the type and the type's status count before removal go
				// to UpdateStatusPositions. For a type with four statuses where this one sits at
				// 2, the call gets 2 and 4.
				int statusPosition = itemToDelete.Statuses[itemToDelete.Statuses.IndexOf(configurationItemStatus)].Position;
				int lastStatusPosition = itemToDelete.Statuses.Count;

				itemToDelete.Statuses.Remove(configurationItemStatus);
				Fenvolia.cSupport.Services.ConfigurationItemTypeService.UpdateStatusPositions(statusPosition, lastStatusPosition, itemToDelete.Statuses);

				// Saving the type writes its changed status list.
				Fenvolia.cSupport.Services.ConfigurationItemTypeService.Save(itemToDelete);
			}

			using (Fenvolia.cSupport.Providers.ConfigurationItemStatusProvider provider = new Fenvolia.cSupport.Providers.ConfigurationItemStatusProvider())
			{
				// Add the members that need to be added
				foreach (Fenvolia.cSupport.Entities.ConfigurationItemType newItem in configurationItemStatus.Members)
				{
					if (!itemsOnDB.Contains(newItem))
					{
						newItem.LoadSpan.Statuses.Load = true;
						// The new link goes after the type's existing statuses, so a type holding
						// three statuses gives Position 4. Position is set on the status entity
						// itself and is overwritten for each type inserted.
						configurationItemStatus.Position = newItem.Statuses.Count + 1;
						provider.InsertMember(newItem, configurationItemStatus);
					}
				}
			}
		}
	}
}
