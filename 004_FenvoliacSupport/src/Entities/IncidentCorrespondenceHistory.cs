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
	/// Encapsulates the persistent state and behavior of a IncidentCorrespondenceHistory. 
	/// </summary>
	// WARNING: Business objects cannot be declared with XSD tags directly.
	// You must declare your schema on the generated partner class via external schema declaration.
	public class IncidentCorrespondenceHistory : IncidentCorrespondenceHistoryBase, IHistoryContainer {
		#region IHistoryContainerMembers
		/// <summary>
		/// Fixed history category for IHistoryContainer callers.
		/// </summary>
		public int HistoryType {
			get {
				return (int)Fenvolia.cSupport.Enums.HistoryTypes.CorrespondenceHistory;
			}
		}

		/// <summary>
		/// Correspondence entries carry no time. Reads give 0 and assignments are discarded.
		/// </summary>
		public int TimeWorked {
			get {
				return 0;
			}
			set {
				// does nothing.
			}
		}
		#endregion
		#region Constructors

		/// <summary>
		/// Initializes default values for a IncidentCorrespondenceHistory instance.
		/// </summary>
		public IncidentCorrespondenceHistory() : base(0) {}
	
		/// <summary>
		/// Initializes a IncidentCorrespondenceHistory instance by identifier.
		/// </summary>
		/// <param name="identifier">The identifier of the IncidentCorrespondenceHistory.</param>
		public IncidentCorrespondenceHistory(int identifier) : base(identifier, new IncidentCorrespondenceHistoryLoadSpan(false)) {}
	
		/// <summary>
		/// Initializes a IncidentCorrespondenceHistory instance by identifier.
		/// </summary>
		/// <param name="identifier">The identifier of the IncidentCorrespondenceHistory.</param>	   
		public IncidentCorrespondenceHistory(int identifier, IncidentCorrespondenceHistoryLoadSpan incidentCorrespondenceHistoryLoadSpan) : base(identifier, incidentCorrespondenceHistoryLoadSpan) {}

		#endregion


		/// <summary>
		/// Copies only identifier, date and entry text. Other fields stay at their defaults until
		/// loaded.
		/// </summary>
		public static explicit operator IncidentCorrespondenceHistory(Fenvolia.cSupport.WebServices.Entities.IncidentCorrespondenceHistory webServiceIncidentCorrespondenceHistory) 
		{  
			IncidentCorrespondenceHistory newIncidentCorrespondenceHistory = new IncidentCorrespondenceHistory(webServiceIncidentCorrespondenceHistory.Identifier);			
			newIncidentCorrespondenceHistory.CreatedDate = webServiceIncidentCorrespondenceHistory.CreatedDate;  
			newIncidentCorrespondenceHistory.Entry = webServiceIncidentCorrespondenceHistory.Entry;  
			return newIncidentCorrespondenceHistory;
		}

		/// <summary>
		/// No collections of its own, so the base alone handles read-only state.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
	}
}
