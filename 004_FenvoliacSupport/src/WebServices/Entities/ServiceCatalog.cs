/*
 * Converts a data-layer service catalog entry into its web-service form with one explicit cast
 * that copies only identifier, name and position.
 */
using System;

using Fenvolia.cSupport.WebServices.Entities.Generated;
using cSupport = Fenvolia.cSupport.Entities.Generated;

namespace Fenvolia.cSupport.WebServices.Entities
{
	[Serializable]
	public class ServiceCatalog : ServiceCatalogBase
	{
		#region Operators (1) 

		public static explicit operator ServiceCatalog(
			Fenvolia.cSupport.Entities.ServiceCatalog serviceCatalogEntity)
		{
			ServiceCatalog retobj = new ServiceCatalog();

			#region Simple Types

			retobj.Identifier = serviceCatalogEntity.Identifier;
			retobj.Name = serviceCatalogEntity.Name;
			retobj.Position = serviceCatalogEntity.Position;
			#endregion

			return retobj;
		}
		#endregion
	}
}
