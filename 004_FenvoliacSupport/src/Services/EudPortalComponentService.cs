using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Services.Exceptions;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Contains data transformation methods to perform transactions on EudPortalComponent objects.
	/// </summary>
	public class EudPortalComponentService : ServiceBase
	{
		#region Constructors
		/// <summary>
		/// Disallow instantiation.
		/// </summary>
		private EudPortalComponentService()
		{
			//Private constructor because this is a Utility class and it cannot be instantiated.
		}
		#endregion

		#region Get methods
		/// <summary>
		/// Returns a <see cref="EudPortalComponent"/> from the datasource <see cref="EudPortalComponent"/> by a identifier
		/// If no entries exist in the datasource which meet the criteria specified by the <see cref="LoadSpan"/> and the identifier which is passed, a null value is returned.
		/// </summary>
		/// <param name="identifier">The identifier of the  to be returned.</param>
		/// <param name="loadSpan">A LoadSpan object used to specify previously loaded data and additional data to load.</param>
		/// <returns>a <see cref="EudPortalComponent"/></returns>
		public static EudPortalComponent Get(Int32 identifier, EudPortalComponentLoadSpan loadSpan)
		{
			Services.ServiceBase.ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			EudPortalComponent eudPortalComponent = null;

			using (EudPortalComponentProvider eudPortalComponentProvider = new EudPortalComponentProvider())
			{
				eudPortalComponent = eudPortalComponentProvider.Get(identifier, loadSpan);
			}

			return eudPortalComponent;
		}
		#endregion

		#region Fill methods
		/// <summary>
		/// Fills the properties of the <see cref="EudPortalComponent"/> passed using <see cref="EudPortalComponent.LoadSpan"/> as a guide for which properties should be loaded and which should not.
		/// </summary>
		/// <param name="eudPortalComponent">The <see cref="EudPortalComponent"/> to fill.</param>
		internal static void Fill(EudPortalComponent eudPortalComponent)
		{
			ValidateEntity(eudPortalComponent, "eudPortalComponent");

			// Fill is a no-op unless the span asks for properties.
			if (eudPortalComponent.LoadSpan.LoadProperties)
			{
				using (EudPortalComponentProvider eudPortalComponentProvider = new EudPortalComponentProvider())
				{
					eudPortalComponentProvider.Fill(eudPortalComponent);
				}
			}
		}
		#endregion

		#region Save method
		/// <summary>
		/// save
		/// </summary>
		/// <param name="eudPortalComponent">object to be saved</param>
		public static void Save(EudPortalComponent eudPortalComponent)
		{
			// Components have no required fields and no duplicate check. Any dirty component is
			// inserted or updated as it stands.
			ValidateEntity(eudPortalComponent, "eudPortalComponent", false);

			//No need to save if not dirty.
			if (!eudPortalComponent.LoadSpan.IsDirty)
				return;

			#region Data save
			// IsNew alone decides between Insert and Update.
			using (EudPortalComponentProvider provider = new EudPortalComponentProvider())
			{
				if (eudPortalComponent.IsNew)
					provider.Insert(eudPortalComponent);
				else
					provider.Update(eudPortalComponent);
			}
			#endregion

			// Dirty states are cleared only once the provider call returns.
			UpdateDirtyLoadSpanStatuses(eudPortalComponent.LoadSpan);
		}
		#endregion

		#region Delete method
		/// <summary>
		/// Deletes the specified EudPortalComponent and all objects which rely on it being foreign keyed.
		/// </summary>
		/// <param name="eudPortalComponent">The EudPortalComponent to delete.</param>
		public static void Delete(EudPortalComponent eudPortalComponent)
		{
			ValidateEntity(eudPortalComponent, "eudPortalComponent");

			using (EudPortalComponentProvider provider = new EudPortalComponentProvider())
			{
				// Deletion is passed straight to the provider with no dependency checks.
				provider.Delete(eudPortalComponent);
			}
		}
		#endregion
	}
}
