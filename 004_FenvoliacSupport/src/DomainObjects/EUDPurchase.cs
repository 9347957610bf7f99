using System;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.DomainObjects
{
	/// <summary>
	/// The purchase settings of an end user desktop (EndUserDesktop.Purchase). ConfigEUDProxyService
	/// loads them from the portal's configuration row and list tables and saves them back; every flag
	/// starts false, every number 0, every text empty and every list empty.
	/// </summary>
	public class EUDPurchase
	{
		#region Members

		private String _altNumberLabel = String.Empty;
		private int _defaultPurchaseStatus = 0;
		private bool _displayAltNumber = false;
		private bool _displayApprovalAlertBar = false;
		private bool _displayApprovalHistory = false;
		private bool _displayAssets = false;
		private bool _displayAuditHistory = false;
		private bool _displayBillTo = false;
		private bool _displayComments = false;
		private bool _displayCorrespondenceHistory = false;
		private bool _displayCostCenter = false;
		private bool _displayCustomFields = false;
		private bool _displayCustomerWorkHistory = false;
		private bool _displayDateClosed = false;
		private bool _displayFor = false;
		private bool _displayJobFunction = false;
		private bool _displayLineItems = false;
		private bool _displayRequestedBy = false;
		private bool _displayStatus = false;
		private bool _enableAssetSelection = false;
		private bool _enableAttachmentSelection = false;
		private Fenvolia.cSupport.Enums.HistoryTypes _historyTypesToDisplay = Fenvolia.cSupport.Enums.HistoryTypes.None;
		private bool _requesterSubmitter = false;
		private bool _requireAlternateNumber = false;
		private Fenvolia.cSupport.Entities.Collections.PurchaseStatusCollection _statusesToDisplay = new Fenvolia.cSupport.Entities.Collections.PurchaseStatusCollection();
		private bool _submitAlternateNumber = false;
		private String _submitMessage = String.Empty;

		#endregion

		#region Properties

		/// <summary>
		/// Gets/sets the label of the alternate (custom) number, taken from the custom number configuration.
		/// </summary>
		public String AltNumberLabel
		{
			get { return _altNumberLabel; }
			set { _altNumberLabel = value; }
		}

		/// <summary>
		/// Gets/sets the identifier of the default purchase status for purchases submitted on the end user desktop.
		/// </summary>
		public int DefaultPurchaseStatus
		{
			get { return _defaultPurchaseStatus; }
			set { _defaultPurchaseStatus = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the alternate number of purchases.
		/// </summary>
		public bool DisplayAltNumber
		{
			get { return _displayAltNumber; }
			set { _displayAltNumber = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the approval alert bar of purchases.
		/// </summary>
		public bool DisplayApprovalAlertBar
		{
			get { return _displayApprovalAlertBar; }
			set { _displayApprovalAlertBar = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the approval history of purchases.
		/// </summary>
		public bool DisplayApprovalHistory
		{
			get { return _displayApprovalHistory; }
			set { _displayApprovalHistory = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the assets of purchases.
		/// </summary>
		public bool DisplayAssets
		{
			get { return _displayAssets; }
			set { _displayAssets = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the audit history of purchases.
		/// </summary>
		public bool DisplayAuditHistory
		{
			get { return _displayAuditHistory; }
			set { _displayAuditHistory = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the bill to of purchases.
		/// </summary>
		public bool DisplayBillTo
		{
			get { return _displayBillTo; }
			set { _displayBillTo = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the comments of purchases.
		/// </summary>
		public bool DisplayComments
		{
			get { return _displayComments; }
			set { _displayComments = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the correspondence history of purchases.
		/// </summary>
		public bool DisplayCorrespondenceHistory
		{
			get { return _displayCorrespondenceHistory; }
			set { _displayCorrespondenceHistory = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the cost center of purchases.
		/// </summary>
		public bool DisplayCostCenter
		{
			get { return _displayCostCenter; }
			set { _displayCostCenter = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the custom fields of purchases.
		/// </summary>
		public bool DisplayCustomFields
		{
			get { return _displayCustomFields; }
			set { _displayCustomFields = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the customer work history of purchases.
		/// </summary>
		public bool DisplayCustomerWorkHistory
		{
			get { return _displayCustomerWorkHistory; }
			set { _displayCustomerWorkHistory = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the date closed of purchases.
		/// </summary>
		public bool DisplayDateClosed
		{
			get { return _displayDateClosed; }
			set { _displayDateClosed = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the for of purchases.
		/// </summary>
		public bool DisplayFor
		{
			get { return _displayFor; }
			set { _displayFor = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the job function of purchases.
		/// </summary>
		public bool DisplayJobFunction
		{
			get { return _displayJobFunction; }
			set { _displayJobFunction = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the line items of purchases.
		/// </summary>
		public bool DisplayLineItems
		{
			get { return _displayLineItems; }
			set { _displayLineItems = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the requested by of purchases.
		/// </summary>
		public bool DisplayRequestedBy
		{
			get { return _displayRequestedBy; }
			set { _displayRequestedBy = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the status of purchases.
		/// </summary>
		public bool DisplayStatus
		{
			get { return _displayStatus; }
			set { _displayStatus = value; }
		}

		/// <summary>
		/// Gets/sets whether asset selection on the end user desktop is enabled.
		/// </summary>
		public bool EnableAssetSelection
		{
			get { return _enableAssetSelection; }
			set { _enableAssetSelection = value; }
		}

		/// <summary>
		/// Gets/sets whether attachment selection on the end user desktop is enabled.
		/// </summary>
		public bool EnableAttachmentSelection
		{
			get { return _enableAttachmentSelection; }
			set { _enableAttachmentSelection = value; }
		}

		/// <summary>
		/// Gets/sets the histories of a purchase the end user desktop shows, as history type bits; the loader derives the four Display...History flags from it.
		/// </summary>
		public Fenvolia.cSupport.Enums.HistoryTypes HistoryTypesToDisplay
		{
			get { return _historyTypesToDisplay; }
			set { _historyTypesToDisplay = value; }
		}

		/// <summary>
		/// Gets/sets whether requester submitter applies to purchases on the end user desktop.
		/// </summary>
		public bool RequesterSubmitter
		{
			get { return _requesterSubmitter; }
			set { _requesterSubmitter = value; }
		}

		/// <summary>
		/// Gets/sets whether an alternate number must be entered; the loader sets it from the custom number configuration (enabled, not generated, required on save).
		/// </summary>
		public bool RequireAlternateNumber
		{
			get { return _requireAlternateNumber; }
			set { _requireAlternateNumber = value; }
		}

		/// <summary>
		/// The purchase statuses the end user desktop offers; filled from the portal's list table, empty until then.
		/// </summary>
		public Fenvolia.cSupport.Entities.Collections.PurchaseStatusCollection StatusesToDisplay
		{
			get { return _statusesToDisplay; }
			set { _statusesToDisplay = value; }
		}

		/// <summary>
		/// Gets/sets whether end users may enter the alternate number; the loader sets it from the custom number configuration and DisplayAltNumber.
		/// </summary>
		public bool SubmitAlternateNumber
		{
			get { return _submitAlternateNumber; }
			set { _submitAlternateNumber = value; }
		}

		/// <summary>
		/// Gets/sets the message shown once a purchase is submitted on the end user desktop.
		/// </summary>
		public String SubmitMessage
		{
			get { return _submitMessage; }
			set { _submitMessage = value; }
		}

		#endregion
	}
}
