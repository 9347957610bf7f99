/*
 * Audit history entry of a service contract, joining the generated base with IHistoryContainer so
 * it can be handled alongside other history kinds. The explicit cast turns a web service record
 * into this entity by identifier, copying only its created date and entry text.
 */
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.WebServices.Entities;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Summary description for ServiceContractAuditHistory.
	/// </summary>
	public class ServiceContractAuditHistory : Generated.ServiceContractAuditHistoryBase, IHistoryContainer
	{
		public ServiceContractAuditHistory() : base(0) { }
		
		public ServiceContractAuditHistory(int identifier)
			: base(identifier, new ServiceContractAuditHistoryLoadSpan(false))
		{
		}
		
		public ServiceContractAuditHistory(int identifier, ServiceContractAuditHistoryLoadSpan serviceContractAuditHistoryLoadSpan)
			: base(identifier, serviceContractAuditHistoryLoadSpan)
		{
		}

		#region Operator Overloads
		/// <summary>
		/// Cast a web service ServiceContractAuditHistory to a peristance layer ServiceContractAuditHistory.
		/// </summary>
		/// <param name="webServiceServiceContractAuditHistory">The target ServiceContractAuditHistory.</param>
		/// <returns>The resultant ServiceContractAuditHistory.</returns>
		public static explicit operator ServiceContractAuditHistory(WebServices.Entities.ServiceContractAuditHistory webServiceServiceContractAuditHistory)
		{
			// Constructing with the identifier gives the new entity its own load span. A null web
			// object throws NullReferenceException here.
			ServiceContractAuditHistory serviceContractAuditHistory = new ServiceContractAuditHistory(webServiceServiceContractAuditHistory.Identifier);
			
			serviceContractAuditHistory.CreatedDate			= webServiceServiceContractAuditHistory.CreatedDate;
			serviceContractAuditHistory.Entry				= webServiceServiceContractAuditHistory.Entry;


			return serviceContractAuditHistory;
		}
		#endregion
		
		
		#region Methods

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
		#endregion
		
		
		#region Properties

		/// <summary>
		/// Fixed for every instance of this class; nothing here sets or varies it.
		/// </summary>
		public int HistoryType {
			get {
				return 1;
			}
		}

		/// <summary>
		/// Always reads 0, and the setter discards any value, so time worked assigned to an audit
		/// entry is never kept.
		/// </summary>
		public int TimeWorked
		{
			get { return 0; }
			set { }
		}
		#endregion
	}
}
