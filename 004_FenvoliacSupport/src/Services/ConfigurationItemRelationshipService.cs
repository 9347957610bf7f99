/*
 * Loads, saves and deletes relationships, each with labels, line colours and line styles for both
 * directions plus a collection of member configuration item types. Get and Fill read the
 * relationship through a provider and, when its load span asks, fetch Members from
 * ConfigurationItemTypeCollectionService between SetLoadingStatus(true) and
 * SetLoadingStatus(false). Save requires all six display fields to be assigned, inserts or
 * updates, syncs changed membership through SaveMembers, and then resets dirty statuses. Delete
 * refuses to remove the last relationship, and when a constraint blocks the delete it sets
 * PendingDeletion instead.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Services.Exceptions;

using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Services
{
	public class ConfigurationItemRelationshipService : ServiceBase
	{
		#region Construction
		/// <summary>
		/// The private constructor keeps the class from being instantiated; every member is static.
		/// </summary>
		private ConfigurationItemRelationshipService() {}
		#endregion

		#region Public Static Methods
		public static ConfigurationItemRelationship Get(int identifier, ConfigurationItemRelationshipLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ConfigurationItemRelationship configurationItemRelationship = null;

			using (ConfigurationItemRelationshipProvider provider = new ConfigurationItemRelationshipProvider())
			{
				configurationItemRelationship = provider.Get(identifier, loadSpan);
			}

			// populate lazy-loaded collections
			if (configurationItemRelationship.LoadSpan.Members.Load)
			{
				configurationItemRelationship.SetLoadingStatus(true);
				// The span passed on is the one on the Members object the provider returned, so
				// members load to the depth that span asks for.
				configurationItemRelationship.Members = ConfigurationItemTypeCollectionService.GetForRelationship(configurationItemRelationship, configurationItemRelationship.Members.LoadSpan);
				configurationItemRelationship.SetLoadingStatus(false);
			}

			return configurationItemRelationship;
		}

		/// <summary>
		/// Fill loads properties onto an instance the caller already holds, doing nothing unless
		/// its span asks for them.
		/// </summary>
		internal static void Fill(ConfigurationItemRelationship configurationItemRelationship)
		{
			ValidateEntity(configurationItemRelationship, "configurationItemRelationship");

			if (configurationItemRelationship.LoadSpan.LoadProperties)
			{
				using (ConfigurationItemRelationshipProvider provider = new ConfigurationItemRelationshipProvider())
				{
					provider.Fill(configurationItemRelationship);
				}

				// populate lazy-loaded collections
				if (configurationItemRelationship.LoadSpan.Members.Load && configurationItemRelationship.LoadSpan.Members.State != LoadSpanState.Dirty)
				{
					configurationItemRelationship.SetLoadingStatus(true);
					configurationItemRelationship.Members = ConfigurationItemTypeCollectionService.GetForRelationship(configurationItemRelationship, configurationItemRelationship.Members.LoadSpan);
					configurationItemRelationship.SetLoadingStatus(false);
				}
			}
		}

		public static void Save(ConfigurationItemRelationship configurationItemRelationship)
		{
			ValidateEntity(configurationItemRelationship, "configurationItemRelationship", false);

			if (!configurationItemRelationship.LoadSpan.IsDirty) return;

			// All six fields must be dirty on every save, including saves of an existing
			// relationship. For example, a loaded relationship with only Label changed passes this
			// check and then throws for OppositeLabel.
			if (configurationItemRelationship.LoadSpan.Label.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.", "configurationItemRelationship.Label");

			if (configurationItemRelationship.LoadSpan.OppositeLabel.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.", "configurationItemRelationship.OppositeLabel");

			if (configurationItemRelationship.LoadSpan.LineColor.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.", "configurationItemRelationship.LineColor");

			if (configurationItemRelationship.LoadSpan.OppositeLineColor.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.", "configurationItemRelationship.OppositeLineColor");

			if (configurationItemRelationship.LoadSpan.LineStyle.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.", "configurationItemRelationship.LineStyle");

			if (configurationItemRelationship.LoadSpan.OppositeLineStyle.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.", "configurationItemRelationship.OppositeLineStyle");

			using (ConfigurationItemRelationshipProvider provider = new ConfigurationItemRelationshipProvider())
			{
				if (configurationItemRelationship.IsNew)
					provider.Insert(configurationItemRelationship);
				else
					provider.Update(configurationItemRelationship);
			}

			// Membership is synced only after the relationship row is written, and only when
			// Members was changed.
			if (configurationItemRelationship.LoadSpan.Members.State == LoadSpanState.Dirty)
			{
				SaveMembers(configurationItemRelationship);
			}

			UpdateDirtyLoadSpanStatuses(configurationItemRelationship.LoadSpan);
		}

		public static void Delete(ConfigurationItemRelationship configurationItemRelationship)
		{
			ValidateEntity(configurationItemRelationship, "configurationItemRelationship");

			// PendingDeletion is marked for loading so the check below reads its value.
			configurationItemRelationship.LoadSpan.PendingDeletion.Load = true;

			// Only a relationship not yet pending deletion faces the last-one rule: all
			// relationships are fetched with a span built from false, and a count of one or fewer
			// throws LastCmdbItemException.
			if (!configurationItemRelationship.PendingDeletion)
				if (ConfigurationItemRelationshipCollectionService.Get(new ConfigurationItemRelationshipLoadSpan(false)).Count <= 1)
					throw new LastCmdbItemException("Cannot delete the last relationship");

			using (ConfigurationItemRelationshipProvider provider = new ConfigurationItemRelationshipProvider())
			{
				try
				{
					// Attempt to delete the entity.
					provider.Delete(configurationItemRelationship);
				}
				catch (FenvoliaConstraintException)
				{
					// If the attempt to delete a PendingDeletion-qualified entity fails due to SQL constraints
					// then it simply cannot be deleted (i.e. it is used somewhere). In this case, the status
					// of the entity must change to not PendingDeletion so that the GUI no longer identifies
					// it as PendingDeletion-qualified. In order to do this, however, the entity must be updated.
					// But before that happens, the PendingDeletion status must be updated. If after these
					// updates all SQL constraints are satisfied, then no exception will be thrown and the
					// exception will simply be silently ignored.
					configurationItemRelationship.LoadSpan.PendingDeletion.Load = true;

					// If the relationship is already pending deletion, the constraint exception is
					// swallowed and nothing changes. Otherwise the current span is set aside and a
					// fresh one installed before PendingDeletion is set to true and written with
					// Update.
					if (!configurationItemRelationship.PendingDeletion)
					{
						ConfigurationItemRelationshipLoadSpan clone = configurationItemRelationship.LoadSpan;
						configurationItemRelationship.SetLoadSpan(new ConfigurationItemRelationshipLoadSpan(false));
						configurationItemRelationship.PendingDeletion = true;
						provider.Update(configurationItemRelationship);

						// The set-aside span gets PendingDeletion marked as loaded rather than
						// dirty, since the stored value now matches, and is then put back so the
						// caller keeps its other load state.
						clone.PendingDeletion.Load = true;
						clone.PendingDeletion.SetState(LoadSpanState.Loaded);
						configurationItemRelationship.SetLoadSpan(clone);
					}
				}
			}
		}
		#endregion

		#region Private Static Methods
		/// <summary>
		/// Compares the stored membership with Members. Types no longer in Members are detached and
		/// saved one by one, and types newly in Members are inserted as members.
		/// </summary>
		private static void SaveMembers(ConfigurationItemRelationship configurationItemRelationship)
		{
			ConfigurationItemTypeCollection existing = ConfigurationItemTypeCollectionService.GetForRelationship(configurationItemRelationship, new ConfigurationItemTypeLoadSpan(false));
			ConfigurationItemTypeCollection toDelete = new ConfigurationItemTypeCollection();
			foreach (ConfigurationItemType demised in existing)
				if (!configurationItemRelationship.Members.Contains(demised)) toDelete.Add(demised);
			int offset, count;
			// For each removed type, its relationships are loaded and the position of this
			// relationship is read before the entry is removed. That position and the count from
			// before removal then go to UpdateRelationshipPositions; for example, an entry at
			// position 2 of 4 gives offset 2 and count 4.
			foreach (ConfigurationItemType destruct in toDelete)
			{
				existing.Remove(destruct);
				destruct.LoadSpan.Relationships.Load = true;
				offset = destruct.Relationships[destruct.Relationships.IndexOf(configurationItemRelationship)].Position;
				count = destruct.Relationships.Count;
				destruct.Relationships.Remove(configurationItemRelationship);
				ConfigurationItemTypeService.UpdateRelationshipPositions(offset, count, destruct.Relationships);
				ConfigurationItemTypeService.Save(destruct);
			}

			using (ConfigurationItemRelationshipProvider provider = new ConfigurationItemRelationshipProvider())
			{
				foreach (ConfigurationItemType cit in configurationItemRelationship.Members)
				{
					// Only types not already stored are inserted. The relationship's Position is
					// set just before each InsertMember, so a type already holding 3 relationships
					// gets position 4.
					if (!existing.Contains(cit))
					{
						cit.LoadSpan.Relationships.Load = true;
						// Position cannot be set to Count cause it is possible that those
						// below-positioned records might have been cleared out.
						configurationItemRelationship.Position = cit.Relationships.Count + 1;
						provider.InsertMember(cit, configurationItemRelationship);
					}
				}
			}
		}
		#endregion
	}
}
