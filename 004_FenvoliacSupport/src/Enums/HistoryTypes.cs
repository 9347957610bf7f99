using System;

namespace Fenvolia.cSupport.Enums
{
	/// <summary>
	/// The kinds of history a work item keeps, as bits, so one value asks for several at once
	/// (AuditHistory | RepWorkHistory). HistoryCollectionProvider writes the single kind of each
	/// row into its HISTORY_TYPE column, and the timeline colours a row by it; each history entity
	/// gives the same number as its HistoryType.
	/// </summary>
	/// <remarks>
	/// Not Fenvolia.cSupport.Data.Proxy.HistoryTypes, which names the incident history tables
	/// that HistoryProxy writes to.
	/// </remarks>
	[Flags]
	public enum HistoryTypes
	{
		/// <summary>No history; the provider returns nothing for it.</summary>
		None = 0,
		AuditHistory = 1,
		RepWorkHistory = 2,
		CustomerWorkHistory = 4,
		SLAHistory = 8,
		ApprovalHistory = 16,
		CorrespondenceHistory = 32,
		/// <summary>The category changes of an incident, which the timeline offers as a kind of its own.</summary>
		Categories = 64,

		/// <summary>
		/// The names the end user desktop's purchase settings use for the histories it shows
		/// (EUDPurchase.HistoryTypesToDisplay).
		/// </summary>
		Approval = ApprovalHistory,
		Audit = AuditHistory,
		Correspondence = CorrespondenceHistory,
		WorkHistory = CustomerWorkHistory,
		DisplayCustomerApprovalHistory = ApprovalHistory,
		DisplayCustomerAuditHistory = AuditHistory,
		DisplayCorrespondenceHistory = CorrespondenceHistory,
		DisplayCustomerWorkHistory = CustomerWorkHistory
	}
}
