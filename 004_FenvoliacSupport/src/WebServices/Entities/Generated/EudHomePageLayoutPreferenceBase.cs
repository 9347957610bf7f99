/*
 * Abstract field-only base for a home-page layout preference, holding its identifier, EUD and
 * customer IDs, and the layout as a string.
 */
#region

using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	public abstract class EudHomePageLayoutPreferenceBase
	{
		public int Identifier;

		public int EudID;

		public int CustomerID;

		public string HomePageLayout;
	}
}
