using System;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.DomainObjects
{
	/// <summary>
	/// The service contract settings of an end user desktop (EndUserDesktop.ServiceContract). ConfigEUDProxyService
	/// loads them from the portal's configuration row and list tables and saves them back; every flag
	/// starts false, every number 0, every text empty and every list empty.
	/// </summary>
	public class EUDServiceContract
	{
		#region Members

		private bool _allowCourtesyTickets = false;
		private String _altNumberLabel = String.Empty;
		private bool _displayAltNumber = false;
		private bool _displayAuditHistory = false;
		private bool _displayComments = false;
		private bool _displayCorrespondenceHistory = false;
		private bool _displayCustomFields = false;
		private bool _displayDuration = false;
		private bool _displayType = false;
		private String _noContractMessage = String.Empty;
		private Fenvolia.cSupport.Entities.Collections.ServiceContractStatusCollection _statusesToDisplay = new Fenvolia.cSupport.Entities.Collections.ServiceContractStatusCollection();
		private bool _useWithChange = false;
		private bool _useWithIncident = false;

		#endregion

		#region Properties

		/// <summary>
		/// Gets/sets whether incidents may be submitted as courtesy tickets when no contract applies.
		/// </summary>
		public bool AllowCourtesyTickets
		{
			get { return _allowCourtesyTickets; }
			set { _allowCourtesyTickets = value; }
		}

		/// <summary>
		/// Gets/sets the label of the alternate (custom) number, taken from the custom number configuration.
		/// </summary>
		public String AltNumberLabel
		{
			get { return _altNumberLabel; }
			set { _altNumberLabel = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the alternate number of service contracts.
		/// </summary>
		public bool DisplayAltNumber
		{
			get { return _displayAltNumber; }
			set { _displayAltNumber = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the audit history of service contracts.
		/// </summary>
		public bool DisplayAuditHistory
		{
			get { return _displayAuditHistory; }
			set { _displayAuditHistory = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the comments of service contracts.
		/// </summary>
		public bool DisplayComments
		{
			get { return _displayComments; }
			set { _displayComments = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the correspondence history of service contracts.
		/// </summary>
		public bool DisplayCorrespondenceHistory
		{
			get { return _displayCorrespondenceHistory; }
			set { _displayCorrespondenceHistory = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the custom fields of service contracts.
		/// </summary>
		public bool DisplayCustomFields
		{
			get { return _displayCustomFields; }
			set { _displayCustomFields = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the duration of service contracts.
		/// </summary>
		public bool DisplayDuration
		{
			get { return _displayDuration; }
			set { _displayDuration = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the type of service contracts.
		/// </summary>
		public bool DisplayType
		{
			get { return _displayType; }
			set { _displayType = value; }
		}

		/// <summary>
		/// Gets/sets the message shown when a customer has no service contract.
		/// </summary>
		public String NoContractMessage
		{
			get { return _noContractMessage; }
			set { _noContractMessage = value; }
		}

		/// <summary>
		/// The service contract statuses the end user desktop offers; filled from the portal's list table, empty until then.
		/// </summary>
		public Fenvolia.cSupport.Entities.Collections.ServiceContractStatusCollection StatusesToDisplay
		{
			get { return _statusesToDisplay; }
			set { _statusesToDisplay = value; }
		}

		/// <summary>
		/// Gets/sets whether use with change applies to service contracts on the end user desktop.
		/// </summary>
		public bool UseWithChange
		{
			get { return _useWithChange; }
			set { _useWithChange = value; }
		}

		/// <summary>
		/// Gets/sets whether use with incident applies to service contracts on the end user desktop.
		/// </summary>
		public bool UseWithIncident
		{
			get { return _useWithIncident; }
			set { _useWithIncident = value; }
		}

		#endregion
	}
}
