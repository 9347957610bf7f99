/*
 * Abstract field-only base for a portal component, holding an identifier, a unique name, titles,
 * three parameter strings, a component type and a work item query type.
 */
#region

using System;
using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	public abstract class EudPortalComponentBase
	{
		public int Identifier;

		public string UniqueName;

		public string Title;

		public string DetailPageTitle;

		public string Parameter_1;

		public string Parameter_2;

		public string Parameter_3;

		public EudPortalComponentType Type;

		/// <summary>
		/// Holds WorkItemViewerQueryType.Null until a value is assigned.
		/// </summary>
		public WorkItemViewerQueryType WorkItemQueryType = WorkItemViewerQueryType.Null;
	}
}
