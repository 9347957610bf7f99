using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Services.Exceptions;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Contains data transformation methods to perform transactions on EudHomePageLayoutPreference objects.
	/// </summary>
	public class EudHomePageLayoutPreferenceService : ServiceBase
	{
		#region Constructors
		/// <summary>
		/// Disallow instantiation.
		/// </summary>
		private EudHomePageLayoutPreferenceService()
		{
			//Private constructor because this is a Utility class and it cannot be instantiated.
		}
		#endregion

		#region Get methods
		/// <summary>
		/// Returns a <see cref="EudHomePageLayoutPreference"/> from the datasource <see cref="EudHomePageLayoutPreference"/> by a identifier
		/// If no entries exist in the datasource which meet the criteria specified by the <see cref="LoadSpan"/> and the identifier which is passed, a null value is returned.
		/// </summary>
		/// <param name="identifier">The identifier of the  to be returned.</param>
		/// <param name="loadSpan">A LoadSpan object used to specify previously loaded data and additional data to load.</param>
		/// <returns>a <see cref="EudHomePageLayoutPreference"/></returns>
		public static EudHomePageLayoutPreference Get(Int32 identifier, EudHomePageLayoutPreferenceLoadSpan loadSpan)
		{
			Services.ServiceBase.ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			EudHomePageLayoutPreference eudHomePageLayoutPreference = null;

			using (EudHomePageLayoutPreferenceProvider eudHomePageLayoutPreferenceProvider = new EudHomePageLayoutPreferenceProvider())
			{
				eudHomePageLayoutPreference = eudHomePageLayoutPreferenceProvider.Get(identifier, loadSpan);
			}

			return eudHomePageLayoutPreference;
		}
		#endregion

		#region Fill methods
		/// <summary>
		/// Fills the properties of the <see cref="EudHomePageLayoutPreference"/> passed using <see cref="EudHomePageLayoutPreference.LoadSpan"/> as a guide for which properties should be loaded and which should not.
		/// </summary>
		/// <param name="eudHomePageLayoutPreference">The <see cref="EudHomePageLayoutPreference"/> to fill.</param>
		internal static void Fill(EudHomePageLayoutPreference eudHomePageLayoutPreference)
		{
			ValidateEntity(eudHomePageLayoutPreference, "eudHomePageLayoutPreference");

			// Nothing is read when the span does not ask for properties.
			if (eudHomePageLayoutPreference.LoadSpan.LoadProperties)
			{
				using (EudHomePageLayoutPreferenceProvider eudHomePageLayoutPreferenceProvider = new EudHomePageLayoutPreferenceProvider())
				{
					eudHomePageLayoutPreferenceProvider.Fill(eudHomePageLayoutPreference);
				}
			}
		}
		#endregion

		#region Save method
		/// <summary>
		/// save
		/// </summary>
		/// <param name="eudHomePageLayoutPreference">object to be saved</param>
		public static void Save(EudHomePageLayoutPreference eudHomePageLayoutPreference)
		{
			ValidateEntity(eudHomePageLayoutPreference, "eudHomePageLayoutPreference", false);

			//No need to save if not dirty.
			if (!eudHomePageLayoutPreference.LoadSpan.IsDirty)
				return;

			// EudID and CustomerID together are checked for duplicates. A change to either on an
			// existing preference triggers the check, as does any new preference.
			bool checkForDuplicates = eudHomePageLayoutPreference.IsNew;
			EudHomePageLayoutPreference duplicateEudHomePageLayoutPreference = null;

			#region Required Field and Data Type validation
			// Only EudID is required on a new preference. CustomerID is optional but still takes
			// part in the duplicate check.
			if (eudHomePageLayoutPreference.IsNew && eudHomePageLayoutPreference.LoadSpan.EudID.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.", "eudHomePageLayoutPreference.EudID");

			if (eudHomePageLayoutPreference.LoadSpan.EudID.State == LoadSpanState.Dirty)
				checkForDuplicates = true;

			if (eudHomePageLayoutPreference.LoadSpan.CustomerID.State == LoadSpanState.Dirty)
				checkForDuplicates = true;
			#endregion

			#region Data save
			using (EudHomePageLayoutPreferenceProvider provider = new EudHomePageLayoutPreferenceProvider())
			{
				if (checkForDuplicates)
				{
					//Set flags for load so that duplicates being searched for can be found.
					eudHomePageLayoutPreference.LoadSpan.EudID.Load = true;
					eudHomePageLayoutPreference.LoadSpan.CustomerID.Load = true;

					EudHomePageLayoutPreferenceLoadSpan dupeLs = new EudHomePageLayoutPreferenceLoadSpan(false);

					duplicateEudHomePageLayoutPreference = provider.GetDuplicateEntity(eudHomePageLayoutPreference, dupeLs);
				}

				if (duplicateEudHomePageLayoutPreference != null)
				{
					// The exception reports both values, since neither alone identifies the clash.
					throw new DuplicateEntryException("Duplicate entry found.") {
					Parameters = {
						{ "EudID", eudHomePageLayoutPreference.EudID.ToString() },
						{ "CustomerID", eudHomePageLayoutPreference.CustomerID.ToString() }} };
				}

				if (eudHomePageLayoutPreference.IsNew)
					provider.Insert(eudHomePageLayoutPreference);
				else
					provider.Update(eudHomePageLayoutPreference);
			}
			#endregion

			// Dirty states are reset only after the insert or update succeeds.
			UpdateDirtyLoadSpanStatuses(eudHomePageLayoutPreference.LoadSpan);
		}
		#endregion

		#region Delete method
		/// <summary>
		/// Deletes the specified EudHomePageLayoutPreference and all objects which rely on it being foreign keyed.
		/// </summary>
		/// <param name="eudHomePageLayoutPreference">The EudHomePageLayoutPreference to delete.</param>
		public static void Delete(EudHomePageLayoutPreference eudHomePageLayoutPreference)
		{
			ValidateEntity(eudHomePageLayoutPreference, "eudHomePageLayoutPreference");

			// Deletion has no guard here. The entity goes straight to the provider.
			using (var provider = new EudHomePageLayoutPreferenceProvider())
			{
				provider.Delete(eudHomePageLayoutPreference);
			}
		}
		#endregion
	}
}
