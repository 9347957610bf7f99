namespace Fenvolia.cSupport.Entities {
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.Generated;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Services;
	using Fenvolia.cSupport.Utilities;
	using Fenvolia.cSupport.WebServices;
	
	/// <summary>
	/// Encapsulates the persistent state and behavior of a IncidentAttachment. 
	/// </summary>

	// WARNING: Business objects cannot be declared with XSD tags directly.
	// You must declare your schema on the generated partner class via external schema declaration.
	public class IncidentAttachment : IncidentAttachmentBase {
		#region Constructors

		/// <summary>
		/// Initializes default values for a IncidentAttachment instance.
		/// </summary>
		public IncidentAttachment() : base(0) {}
	
		/// <summary>
		/// Initializes a IncidentAttachment instance by identifier.
		/// </summary>
		/// <param name="identifier">The identifier of the IncidentAttachment.</param>
		public IncidentAttachment(int identifier) : base(identifier, new IncidentAttachmentLoadSpan(false)) {}
	
		/// <summary>
		/// Initializes a IncidentAttachment instance by identifier.
		/// </summary>
		/// <param name="identifier">The identifier of the IncidentAttachment.</param>	   
		public IncidentAttachment(int identifier, IncidentAttachmentLoadSpan incidentAttachmentLoadSpan) : base(identifier, incidentAttachmentLoadSpan) {}

		#endregion

		/// <summary>
		/// Holds no related data of its own, so read-only state comes entirely from the base.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
	}
}
