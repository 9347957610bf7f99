/*
 * Represents an incident status entity, converted from web-service or API objects. It is displayed
 * either by its label alone or by its label plus its status type.
 */
using System;
using System.Xml.Serialization;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.WebServices.Entities;

namespace Fenvolia.cSupport.Entities
{
	public class IncidentStatus : IncidentStatusBase, IStatus
	{
		#region Construction
		public IncidentStatus() : base(0)
		{

		}

		public IncidentStatus(int identifier) : base(identifier, new Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan(false))
		{

		}

		public IncidentStatus(int identifier, LoadSpans.IncidentStatusLoadSpan incidentStatusLoadSpan)
			: base(identifier, incidentStatusLoadSpan)
		{

		}
		#endregion

		#region Casting
		public static explicit operator IncidentStatus(Fenvolia.cSupport.WebServices.Entities.IncidentStatus webServiceIncidentStatus)
		{
			// The (int) cast maps the web-service enum onto IncidentStatusTypes by numeric value,
			// so both enums must keep matching numbers.
			return new IncidentStatus(webServiceIncidentStatus.Identifier)
			{
				Label = webServiceIncidentStatus.Label,
				LabelOnEud = webServiceIncidentStatus.LabelOnEud,
				Type = (IncidentStatusTypes)(int)webServiceIncidentStatus.Type
			};
		}

		public static explicit operator IncidentStatus(Fenvolia.cSupport.Api.Entities.IncidentStatus apiIncidentStatus)
		{
			// The API conversion copies Position but not LabelOnEud, the reverse of the
			// web-service conversion.
			return new IncidentStatus(apiIncidentStatus.Identifier)
			{
				Label = apiIncidentStatus.Label,
				Position = apiIncidentStatus.Position,
				Type = (IncidentStatusTypes)(int)apiIncidentStatus.Type
			};
		}
		#endregion

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}

		public override string ToString()
		{
			// Marks Label for loading before reading it.
			LoadSpan.Label.Load = true;
			return this.Label;
		}

		public string TypeLabel { get { return this.Type.ToString(); } }
		/// <summary>
		/// Returns the label alone when it matches the type name, ignoring case and surrounding
		/// spaces on the label; otherwise the label followed by the type in parentheses. For
		/// example, label " Closed " with a type that prints as Closed gives " Closed " untrimmed,
		/// while label "Waiting" gives "Waiting (Closed)".
		/// </summary>
		public string Display
		{
			get
			{
				string display = string.Empty;

				if (this.Label.ToLower().Trim() == this.Type.ToString().ToLower())
				{
					display = this.Label;
				}
				else
				{
					display = this.Label + " (" + this.Type.ToString() + ")";
				}

				return display;
			}
		}
	}
}
