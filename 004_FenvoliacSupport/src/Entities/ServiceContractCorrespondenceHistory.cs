/*
 * Correspondence history entry of a service contract, pairing the generated base with
 * IHistoryContainer. Like the audit history entity, its explicit cast builds the entity from the
 * web record's identifier and copies the created date and entry. Its history members return fixed
 * values rather than stored ones.
 */
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.WebServices.Entities;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Summary description for ServiceContractCorrespondenceHistory.
	/// </summary>
	public class ServiceContractCorrespondenceHistory : Generated.ServiceContractCorrespondenceHistoryBase, IHistoryContainer
	{
		public ServiceContractCorrespondenceHistory() : base(0) { }
		
		public ServiceContractCorrespondenceHistory(int identifier)
			: base(identifier, new ServiceContractCorrespondenceHistoryLoadSpan(false))
		{
		}
		
		public ServiceContractCorrespondenceHistory(int identifier, ServiceContractCorrespondenceHistoryLoadSpan serviceContractCorrespondenceHistoryLoadSpan)
			: base(identifier, serviceContractCorrespondenceHistoryLoadSpan)
		{
		}

		#region Operator Overloads
		/// <summary>
		/// Cast a web service ServiceContractCorrespondenceHistory to a peristance layer ServiceContractCorrespondenceHistory.
		/// </summary>
		/// <param name="webServiceServiceContractCorrespondenceHistory">The target ServiceContractCorrespondenceHistory.</param>
		/// <returns>The resultant ServiceContractCorrespondenceHistory.</returns>
		public static explicit operator ServiceContractCorrespondenceHistory(WebServices.Entities.ServiceContractCorrespondenceHistory webServiceServiceContractCorrespondenceHistory)
		{
			// Constructing with the identifier gives the entity its own fresh load span. A null
			// web object throws NullReferenceException here.
			ServiceContractCorrespondenceHistory serviceContractCorrespondenceHistory = new ServiceContractCorrespondenceHistory(webServiceServiceContractCorrespondenceHistory.Identifier);
			
			serviceContractCorrespondenceHistory.CreatedDate	= webServiceServiceContractCorrespondenceHistory.CreatedDate;
			serviceContractCorrespondenceHistory.Entry			= webServiceServiceContractCorrespondenceHistory.Entry;


			return serviceContractCorrespondenceHistory;
		}
		#endregion
		
		
		#region Methods

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
		#endregion
		
		
		#region Properties

		public int HistoryType {
			get {
                // Constant for this class and different from the value the audit history entity
                // returns, so the two kinds can be told apart through this property.
                return 32;
			}
		}

		/// <summary>
		/// The getter always yields 0 and the empty setter drops the value, so a correspondence
		/// entry never records time worked.
		/// </summary>
		public int TimeWorked
		{
			get { return 0; }
			set { }
		}
		#endregion
	}
}
