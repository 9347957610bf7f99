/*
 * Entity for an incident template, reachable through the template and attachment container
 * interfaces and displayed by its Name.
 */
using System.Xml.Serialization;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
	public class IncidentTemplate : IncidentTemplateBase, ITemplateContainer, IAttachmentContainer
	{
		#region Construction
		public IncidentTemplate()
			: base(0)
		{
		}

		/// <summary>
		/// Built with loadAllProperties false, so no field is requested up front.
		/// </summary>
		public IncidentTemplate(int identifier)
			: base(identifier, new Fenvolia.cSupport.Entities.LoadSpans.IncidentTemplateLoadSpan(false))
		{

		}

		public IncidentTemplate(int identifier, LoadSpans.IncidentTemplateLoadSpan incidentTemplateLoadSpan)
			: base(identifier, incidentTemplateLoadSpan)
		{

		}
		#endregion

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}

		/// <summary>
		/// The display text is Name as is.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}
	}
}
