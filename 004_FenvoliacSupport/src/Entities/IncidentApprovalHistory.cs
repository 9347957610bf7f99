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
	/// Encapsulates the persistent state and behavior of a IncidentApprovalHistory. 
	/// </summary>
	// WARNING: Business objects cannot be declared with XSD tags directly.
	// You must declare your schema on the generated partner class via external schema declaration.
	public class IncidentApprovalHistory : IncidentApprovalHistoryBase, IHistoryContainer {
		#region IHistoryContainerMembers
		/// <summary>
		/// Fixed history category for IHistoryContainer callers.
		/// </summary>
		public int HistoryType {
			get {
				return (int)Fenvolia.cSupport.Enums.HistoryTypes.ApprovalHistory;
			}
		}

		/// <summary>
		/// Approval entries carry no time. Reads give 0 and assignments are discarded.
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
		/// Initializes default values for a IncidentApprovalHistory instance.
		/// </summary>
		public IncidentApprovalHistory() : base(0) {}
	
		/// <summary>
		/// Initializes a IncidentApprovalHistory instance by identifier.
		/// </summary>
		/// <param name="identifier">The identifier of the IncidentApprovalHistory.</param>
		public IncidentApprovalHistory(int identifier) : base(identifier, new IncidentApprovalHistoryLoadSpan(false)) {}
	
		/// <summary>
		/// Initializes a IncidentApprovalHistory instance by identifier.
		/// </summary>
		/// <param name="identifier">The identifier of the IncidentApprovalHistory.</param>	   
		public IncidentApprovalHistory(int identifier, IncidentApprovalHistoryLoadSpan incidentApprovalHistoryLoadSpan) : base(identifier, incidentApprovalHistoryLoadSpan) {}

		#endregion
		
		/// <summary>
		/// Copies only date and entry text. The owner stays unset.
		/// </summary>
		public static explicit operator IncidentApprovalHistory(Fenvolia.cSupport.WebServices.Entities.IncidentApprovalHistory webServiceIncidentApprovalHistory) 
		{  
			IncidentApprovalHistory newIncidentApprovalHistory = new IncidentApprovalHistory(webServiceIncidentApprovalHistory.Identifier);			
			newIncidentApprovalHistory.CreatedDate = webServiceIncidentApprovalHistory.CreatedDate;  
			newIncidentApprovalHistory.Entry = webServiceIncidentApprovalHistory.Entry;  
			return newIncidentApprovalHistory;
		}
		
		public static explicit operator IncidentApprovalHistory(Fenvolia.cSupport.Api.Entities.IncidentApprovalHistory apiIncidentApprovalHistory)
		{
			IncidentApprovalHistory newIncidentApprovalHistory = new IncidentApprovalHistory(apiIncidentApprovalHistory.Identifier);
			newIncidentApprovalHistory.CreatedDate = apiIncidentApprovalHistory.CreatedDate;
			newIncidentApprovalHistory.Entry = apiIncidentApprovalHistory.Entry;
			// An owner id of 0 or less, or a missing owner, clears the owner. Otherwise only a
			// stub holding the identifier is attached.
			if (apiIncidentApprovalHistory.Owner != null && apiIncidentApprovalHistory.Owner.Identifier > 0) {
				newIncidentApprovalHistory.Owner = new SupportRepresentative(apiIncidentApprovalHistory.Owner.Identifier);
			} else {
				newIncidentApprovalHistory.Owner = null;
			}
			return newIncidentApprovalHistory;
		}

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
	}
}
