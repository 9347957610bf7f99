/*
 * Validates AssetProfile entities and hands reading, filling, saving and deleting to an
 * AssetProfileProvider opened per call. Save follows the same order as the other entity services,
 * with ProfileName as the required, duplicate-checked field. Get also fills the profile's Type
 * through AssetTypeService when asked to. Delete has no pending-deletion fallback.
 */
using System;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	public class AssetProfileService : ServiceBase
	{
		#region Constructor

		private AssetProfileService() { }
		#endregion

		#region Static Methods

		#region Get Methods
		public static AssetProfile Get(int identifier, AssetProfileLoadSpan loadSpan) {
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			AssetProfile assetProfile = null;
			using (AssetProfileProvider provider = new AssetProfileProvider()) {
				assetProfile = provider.Get(identifier, loadSpan);
			}

			// Fills the Type only when it was loaded, refers to a stored row rather than a new
			// one, and its span asks for properties.
			if (assetProfile.LoadSpan.Type.State == LoadSpanState.Loaded && assetProfile.Type.IsNew == false && assetProfile.LoadSpan.Type.LoadProperties == true) {
				AssetTypeService.Fill(assetProfile.Type);
			}
			return assetProfile;
		}
		#endregion

		#region Fill Method
		internal static void Fill(AssetProfile assetProfile) {
			ValidateEntity(assetProfile, "assetProfile");

			if (assetProfile.LoadSpan.LoadProperties == true) {
				using (AssetProfileProvider provider = new AssetProfileProvider()) {
					provider.Fill(assetProfile);
				}
			}
		}
		#endregion

		#region Save Method
		public static void Save(AssetProfile assetProfile) {
			ValidateEntity(assetProfile, "assetProfile", false);
			if (!assetProfile.LoadSpan.IsDirty) {
				return;
			}

			// New profiles are always checked for duplicates; existing ones are checked only when
			// ProfileName changed.
			bool checkForDuplicates = assetProfile.IsNew;
			AssetProfile assetProfileNoLoadSpanDuplicate = null;

			// Make sure that all required fields have been set.
			if (assetProfile.IsNew && assetProfile.LoadSpan.ProfileName.State != LoadSpanState.Dirty) {
				// A new profile without an assigned ProfileName is rejected before any provider
				// call.
				throw new ArgumentException("The field is required and must be assigned a value.", "assetProfile.ProfileName");
			}
			

			if (assetProfile.LoadSpan.ProfileName.State == LoadSpanState.Dirty) {
				if (assetProfile.ProfileName == null) {
					throw new ArgumentNullException("assetProfile.ProfileName", "The parameter cannot be null.");
				}
				// An assigned empty name is rejected just as null is, with a different exception
				// type.
				if (assetProfile.ProfileName == String.Empty) {
					throw new ArgumentOutOfRangeException("assetProfile.ProfileName", assetProfile.ProfileName, "The value is not valid.");
				}
			}

			if (assetProfile.LoadSpan.ProfileName.State == LoadSpanState.Dirty) {
				checkForDuplicates = true;
			}

			using (AssetProfileProvider provider = new AssetProfileProvider()) {
				// Check for a duplicate entry.
				if (checkForDuplicates == true) {
					assetProfile.LoadSpan.ProfileName.Load = true;

					AssetProfileLoadSpan noLoadSpan = new AssetProfileLoadSpan(false);
					// Only whether a match exists matters, so the lookup uses an empty load span.
					assetProfileNoLoadSpanDuplicate = provider.GetDuplicateEntity(assetProfile, noLoadSpan);
				}
				if ((object) assetProfileNoLoadSpanDuplicate != null) {
					DuplicateEntryException exception = new DuplicateEntryException("Duplicate entry found.");
					exception.Parameters.Add("ProfileName", assetProfile.ProfileName.ToString());
					throw exception;
				}

				if (assetProfile.IsNew == true) {
					provider.Insert(assetProfile);
				} else {
					provider.Update(assetProfile);
				}
			}

			UpdateDirtyLoadSpanStatuses(assetProfile.LoadSpan);
		}
		#endregion

		#region Delete Method
		public static void Delete(AssetProfile assetProfile) {
			ValidateEntity(assetProfile, "assetProfile");

			using (AssetProfileProvider provider = new AssetProfileProvider()) {
				// Any exception from the provider, including a constraint failure, reaches the
				// caller unchanged.
				provider.Delete(assetProfile);
			}
		}
		#endregion
		#endregion
	}
}
