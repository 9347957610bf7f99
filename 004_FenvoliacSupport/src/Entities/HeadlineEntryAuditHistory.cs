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
	/// Encapsulates the persistent state and behavior of a HeadlineEntryAuditHistory. 
	/// </summary>
	// WARNING: Business objects cannot be declared with XSD tags directly.
	// You must declare your schema on the generated partner class via external schema declaration.
	public class HeadlineEntryAuditHistory : HeadlineEntryAuditHistoryBase, IHistoryContainer {
		#region Constructors

		/// <summary>
		/// Initializes default values for a HeadlineEntryAuditHistory instance.
		/// </summary>
		public HeadlineEntryAuditHistory() : base(0) {}
	
		/// <summary>
		/// Initializes a HeadlineEntryAuditHistory instance by identifier.
		/// </summary>
		/// <param name="identifier">The identifier of the HeadlineEntryAuditHistory.</param>
		public HeadlineEntryAuditHistory(int identifier) : base(identifier, new HeadlineEntryAuditHistoryLoadSpan(false)) {}
	
		/// <summary>
		/// Initializes a HeadlineEntryAuditHistory instance by identifier.
		/// </summary>
		/// <param name="identifier">The identifier of the HeadlineEntryAuditHistory.</param>	   
		public HeadlineEntryAuditHistory(int identifier, HeadlineEntryAuditHistoryLoadSpan headlineEntryAuditHistoryLoadSpan) : base(identifier, headlineEntryAuditHistoryLoadSpan) {}

		#endregion

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}

		#region IHistoryContainer Members

		/// <summary>
		/// Fixed history category reported to IHistoryContainer callers, cast to int.
		/// </summary>
		public int HistoryType {
			get {
				return (int)Fenvolia.cSupport.Enums.HistoryTypes.AuditHistory;
			}
		}

		/// <summary>
		/// Audit entries carry no time. Reads always give 0 and assignments are discarded.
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



	}
}
