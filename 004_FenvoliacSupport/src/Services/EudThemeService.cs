using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Services.Exceptions;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Contains data transformation methods to perform transactions on EudTheme objects.
	/// </summary>
	public class EudThemeService : ServiceBase
	{
		#region Constructors
		/// <summary>
		/// Disallow instantiation.
		/// </summary>
		private EudThemeService()
		{
			//Private constructor because this is a Utility class and it cannot be instantiated.
		}
		#endregion

		#region Get methods
		/// <summary>
		/// Returns a <see cref="EudTheme"/> from the datasource <see cref="EudTheme"/> by a identifier
		/// If no entries exist in the datasource which meet the criteria specified by the <see cref="LoadSpan"/> and the identifier which is passed, a null value is returned.
		/// </summary>
		/// <param name="identifier">The identifier of the  to be returned.</param>
		/// <param name="loadSpan">A LoadSpan object used to specify previously loaded data and additional data to load.</param>
		/// <returns>a <see cref="EudTheme"/></returns>
		public static EudTheme Get(Int32 identifier, EudThemeLoadSpan loadSpan)
		{
			Services.ServiceBase.ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			EudTheme eudTheme = null;

			using (EudThemeProvider eudThemeProvider = new EudThemeProvider())
			{
				eudTheme = eudThemeProvider.Get(identifier, loadSpan);
			}

			return eudTheme;
		}
		#endregion

		#region Fill methods
		/// <summary>
		/// Fills the properties of the <see cref="EudTheme"/> passed using <see cref="EudTheme.LoadSpan"/> as a guide for which properties should be loaded and which should not.
		/// </summary>
		/// <param name="eudTheme">The <see cref="EudTheme"/> to fill.</param>
		internal static void Fill(EudTheme eudTheme)
		{
			ValidateEntity(eudTheme, "eudTheme");

			// Nothing is read unless the span asks for properties.
			if (eudTheme.LoadSpan.LoadProperties)
			{
				using (EudThemeProvider eudThemeProvider = new EudThemeProvider())
				{
					eudThemeProvider.Fill(eudTheme);
				}
			}
		}
		#endregion

		#region Save method
		/// <summary>
		/// save
		/// </summary>
		/// <param name="eudTheme">object to be saved</param>
		public static void Save(EudTheme eudTheme)
		{
			ValidateEntity(eudTheme, "eudTheme", false);

			//No need to save if not dirty.
			if (!eudTheme.LoadSpan.IsDirty)
				return;

			// Name is not required on a new theme. A new theme, or any change of Name, still
			// triggers the duplicate check.
			bool checkForDuplicates = eudTheme.IsNew;
			EudTheme duplicateEudTheme = null;

			#region Required Field and Data Type validation
			if (eudTheme.LoadSpan.Name.State == LoadSpanState.Dirty)
				checkForDuplicates = true;
			#endregion

			#region Data save
			using (EudThemeProvider provider = new EudThemeProvider())
			{
				if (checkForDuplicates)
				{
					//Set flags for load so that duplicates being searched for can be found.
					eudTheme.LoadSpan.Name.Load = true;

					EudThemeLoadSpan dupeLs = new EudThemeLoadSpan(false);

					duplicateEudTheme = provider.GetDuplicateEntity(eudTheme, dupeLs);
				}

				if (duplicateEudTheme != null)
				{
					throw new DuplicateEntryException("Duplicate entry found.") {
					Parameters = {
						{ "Name", eudTheme.Name.ToString() }} };
				}

				if (eudTheme.IsNew)
					provider.Insert(eudTheme);
				else
					provider.Update(eudTheme);
			}
			#endregion

			// Dirty states are reset only after the insert or update succeeds.
			UpdateDirtyLoadSpanStatuses(eudTheme.LoadSpan);
		}
		#endregion

		#region Delete method
		/// <summary>
		/// Deletes the specified EudTheme and all objects which rely on it being foreign keyed.
		/// </summary>
		/// <param name="eudTheme">The EudTheme to delete.</param>
		public static void Delete(EudTheme eudTheme)
		{
			ValidateEntity(eudTheme, "eudTheme");

			using (var provider = new EudThemeProvider())
			{
				// Deletion is passed straight to the provider with no dependency checks.
				provider.Delete(eudTheme);
			}
		}
		#endregion
	}
}
