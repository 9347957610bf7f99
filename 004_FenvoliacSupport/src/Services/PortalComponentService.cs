using System.Collections.Generic;

using Fenvolia.Web.Community;

using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.Data;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Service layer used for managing PortalComponent entities.
	/// </summary>
	public class PortalComponentService : ServiceBase
	{
		/// <summary>
		/// Static-only service; instances cannot be created.
		/// </summary>
		private PortalComponentService() { }
		
		/// <summary>
		/// Gets a PortalComponent entity by its identifier.
		/// </summary>
		/// <param name="identifier">An Int32 value that represents the identifier of the PortalComponent to load.</param>
		/// <param name="loadSpan">The load span used to determine the depth to which the PortalComponent should be loaded.</param>
		public static PortalComponent Get(int identifier, PortalComponentLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			PortalComponent portalComponent = null;

			using(PortalComponentProvider portalComponentProvider = new PortalComponentProvider())
			{
				portalComponent = portalComponentProvider.Get(identifier, loadSpan);
			}

			// The representative is filled only when it was loaded, is already stored, and its
			// span asks for properties.
			if((portalComponent.LoadSpan.SupportRepresentative.State == LoadSpanState.Loaded) && !portalComponent.SupportRepresentative.IsNew && portalComponent.LoadSpan.SupportRepresentative.LoadProperties)
				SupportRepresentativeService.Fill(portalComponent.SupportRepresentative);
			
			return portalComponent;
		}
		
		internal static void Fill(PortalComponent portalComponent)
		{
			ValidateEntity(portalComponent, "portalComponent");

			if(portalComponent.LoadSpan.LoadProperties)
			{
				using(PortalComponentProvider portalComponentProvider = new PortalComponentProvider())
				{
					portalComponentProvider.Fill(portalComponent);
				}
			}
		}
		
		/// <summary>
		/// Saves the PortalComponent entity to repository.
		/// </summary>
		/// <param name="portalComponent">The PortalComponent to save.</param>
		public static void Save(PortalComponent portalComponent)
		{
			ValidateEntity(portalComponent, "portalComponent", false);

			// Save does no field validation; any dirty component is written as is.
			if(!portalComponent.LoadSpan.IsDirty)
				return;
			

			using(PortalComponentProvider portalComponentProvider = new PortalComponentProvider())
			{
				if(portalComponent.IsNew)
					portalComponentProvider.Insert(portalComponent);
				else
					portalComponentProvider.Update(portalComponent);
			}

			UpdateDirtyLoadSpanStatuses(portalComponent.LoadSpan);
		}

        /// <summary>
        /// Associates the system's default dashboard with the support representative.
        /// </summary>
        /// <param name="rep">The support representative.</param>
		public static void CreateDefaultComponents(SupportRepresentative rep)
		{
            CreateDefaultComponents(rep, null);
		}
		
		/// <summary>
		/// Associates the system's default dashboard with the support representative.
		/// </summary>
		/// <param name="rep">The support representative.</param>
		/// <param name="defaultItem">The default community item.</param>
        public static void CreateDefaultComponents(SupportRepresentative rep, CommunityItem defaultItem)
		{
			// Only a stored default dashboard is associated. If none has been saved, the
			// representative gets no dashboard.
			if (!SysConfig.Global.DefaultDashboard.IsNew)
			{
				// Only identifiers are passed, wrapped in new SupportRepresentative and
				// NewDashboard objects.
				SupportRepresentativeService.SaveAssociatedDashboard(new SupportRepresentative(rep.Identifier), new NewDashboard(SysConfig.Global.DefaultDashboard.Identifier));
			}
		}
		
		/// <summary>
		/// Saves a set of portal components.
		/// </summary>
		/// <param name="components">List of PortalComponent objects to persist.</param>
		/// <param name="rep">The parent SupportRepresentative object for the PortalComponent objects.</param>
		public static void SavePortalComponents(List<PortalComponent> components, SupportRepresentative rep)
		{
			// Go through the existing collection, find all components that don't appear in the new list
			// Those will need to be deleted, everything else will entail an Update or Insert - as appropriate
			EntityList<PortalComponent, PortalComponentLoadSpan> existingList = PortalComponentCollectionService.GetPortalComponentsForRep(new PortalComponentLoadSpan(false), rep);

			// Membership uses PortalComponent equality through List.Contains. An empty components
			// list deletes every stored component for the rep.
			List<PortalComponent> deleteList = new List<PortalComponent>();
			foreach (PortalComponent pc in existingList)
			{
				if (!components.Contains(pc)) deleteList.Add(pc);
			}


			using (PortalComponentProvider provider = new PortalComponentProvider())
			{
				// Delete the list first...
				foreach (PortalComponent pc in deleteList)
				{
					// Deleted items are removed from existingList so that the insert/update pass
					// below sees only the survivors.
					provider.Delete(pc);
					existingList.Remove(pc);
				}

				// And now insert/update the other ones...
				foreach (PortalComponent pc in components)
				{
					// Example: stored {A,B,C}, new {B,D}. A and C are deleted, B is updated, D is
					// inserted. Updates run whether or not the component is dirty, and load spans
					// are not reset here.
					if (!existingList.Contains(pc))
                        provider.Insert(pc);
					else
						provider.Update(pc);
				}
			}
		}

        /// <summary>
        /// Gets a specific PortalComponent with specific parameters for a user.
        /// </summary>
        /// <param name="component">The PortalComponent with all non-loadspan relevant fields populated. Used for creating appropriate filter criteria (as needed).</param>
        /// <param name="loadSpan">The load span used to determine the depth to which the PortalComponent should be loaded.</param>
        /// <returns>The requested PortalComponent, if found; null, if it has not been found.</returns>
        public static PortalComponent GetPortalComponentForRepAndParameters(PortalComponent component, PortalComponentLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            PortalComponent portalComp = null;

            using (PortalComponentProvider portalComponentProvider = new PortalComponentProvider())
            {
                portalComp = portalComponentProvider.GetPortalComponentForRepAndParameters(component, loadSpan);
            }

            return portalComp;
        }

        /// <summary>
        /// Deletes the PortalComponent entity from repository.
        /// </summary>
		/// <param name="portalComponent">The PortalComponent to delete.</param>
        public static void Delete(PortalComponent portalComponent)
        {
            ValidateEntity(portalComponent, "portalComponent");
            
            using(PortalComponentProvider portalComponentProvider = new PortalComponentProvider())
            {
                portalComponentProvider.Delete(portalComponent);
            }
        }

	}
}
