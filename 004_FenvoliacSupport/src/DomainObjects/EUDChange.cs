using System;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.DomainObjects
{
	/// <summary>
	/// The change settings of an end user desktop (EndUserDesktop.Change). ConfigEUDProxyService
	/// loads them from the portal's configuration row and list tables and saves them back; every flag
	/// starts false, every number 0, every text empty and every list empty.
	/// </summary>
	public class EUDChange
	{
		#region Members

		private String _altNumberLabel = String.Empty;
		private int _defaultChangeTypeId = 0;
		private int _defaultMappingId = 0;
		private int _defaultOwnerGroup = 0;
		private int _defaultOwnerId = 0;
		private int _defaultStatusId = 0;
		private bool _displayAltNumber = false;
		private bool _displayApprovalAlertBar = false;
		private bool _displayApprovalHistory = false;
		private bool _displayAssets = false;
		private bool _displayAssignee = false;
		private bool _displayAuditHistory = false;
		private bool _displayCategory = false;
		private bool _displayConfigurationItems = false;
		private bool _displayCorrespondenceHistory = false;
		private bool _displayCustomFields = false;
		private bool _displayCustomerWorkHistory = false;
		private bool _displayDateClosed = false;
		private bool _displayGenericCustomerAuditHistory = false;
		private bool _displayImpact = false;
		private bool _displayPriority = false;
		private bool _displayReason = false;
		private bool _displayResults = false;
		private bool _displayScheduledImpDate = false;
		private bool _displayServiceContract = false;
		private bool _displaySlaHistory = false;
		private bool _displayStatus = false;
		private bool _displayType = false;
		private bool _displayUrgency = false;
		private bool _enableAssetSelection = false;
		private bool _enableAttachmentSelection = false;
		private bool _enableConfigurationItemSelection = false;
		private bool _enableLocationOverride = false;
		private bool _enableUpdateReceiptConfirmation = false;
		private int _loadBalancedRouteCategoryLevel = 0;
		private int _loadBalancedRouteGroup = 0;
		private int _loadBalancedRouteLocation = 0;
		private Fenvolia.cSupport.Entities.Collections.LocationCollection _repLocationsToDisplay = new Fenvolia.cSupport.Entities.Collections.LocationCollection();
		private bool _requireAlternateNumber = false;
		private IncidentRouteMethod _routeMethod;
		private Fenvolia.cSupport.Entities.Collections.ChangeStatusCollection _statusesToDisplay = new Fenvolia.cSupport.Entities.Collections.ChangeStatusCollection();
		private bool _submitAlternateNumber = false;
		private String _submitMessage = String.Empty;
		private bool _updateEnabled = false;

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
		/// Gets/sets the identifier of the default change type for changes submitted on the end user desktop.
		/// </summary>
		public int DefaultChangeTypeId
		{
			get { return _defaultChangeTypeId; }
			set { _defaultChangeTypeId = value; }
		}

		/// <summary>
		/// Gets/sets the identifier of the default mapping for changes submitted on the end user desktop.
		/// </summary>
		public int DefaultMappingId
		{
			get { return _defaultMappingId; }
			set { _defaultMappingId = value; }
		}

		/// <summary>
		/// Gets/sets the identifier of the default owner group for changes submitted on the end user desktop.
		/// </summary>
		public int DefaultOwnerGroup
		{
			get { return _defaultOwnerGroup; }
			set { _defaultOwnerGroup = value; }
		}

		/// <summary>
		/// Gets/sets the identifier of the default owner for changes submitted on the end user desktop.
		/// </summary>
		public int DefaultOwnerId
		{
			get { return _defaultOwnerId; }
			set { _defaultOwnerId = value; }
		}

		/// <summary>
		/// Gets/sets the identifier of the default status for changes submitted on the end user desktop.
		/// </summary>
		public int DefaultStatusId
		{
			get { return _defaultStatusId; }
			set { _defaultStatusId = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the alternate number of changes.
		/// </summary>
		public bool DisplayAltNumber
		{
			get { return _displayAltNumber; }
			set { _displayAltNumber = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the approval alert bar of changes.
		/// </summary>
		public bool DisplayApprovalAlertBar
		{
			get { return _displayApprovalAlertBar; }
			set { _displayApprovalAlertBar = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the approval history of changes.
		/// </summary>
		public bool DisplayApprovalHistory
		{
			get { return _displayApprovalHistory; }
			set { _displayApprovalHistory = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the assets of changes.
		/// </summary>
		public bool DisplayAssets
		{
			get { return _displayAssets; }
			set { _displayAssets = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the assignee of changes.
		/// </summary>
		public bool DisplayAssignee
		{
			get { return _displayAssignee; }
			set { _displayAssignee = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the audit history of changes.
		/// </summary>
		public bool DisplayAuditHistory
		{
			get { return _displayAuditHistory; }
			set { _displayAuditHistory = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the category of changes.
		/// </summary>
		public bool DisplayCategory
		{
			get { return _displayCategory; }
			set { _displayCategory = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the configuration items of changes.
		/// </summary>
		public bool DisplayConfigurationItems
		{
			get { return _displayConfigurationItems; }
			set { _displayConfigurationItems = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the correspondence history of changes.
		/// </summary>
		public bool DisplayCorrespondenceHistory
		{
			get { return _displayCorrespondenceHistory; }
			set { _displayCorrespondenceHistory = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the custom fields of changes.
		/// </summary>
		public bool DisplayCustomFields
		{
			get { return _displayCustomFields; }
			set { _displayCustomFields = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the customer work history of changes.
		/// </summary>
		public bool DisplayCustomerWorkHistory
		{
			get { return _displayCustomerWorkHistory; }
			set { _displayCustomerWorkHistory = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the date closed of changes.
		/// </summary>
		public bool DisplayDateClosed
		{
			get { return _displayDateClosed; }
			set { _displayDateClosed = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the generic customer audit history of changes.
		/// </summary>
		public bool DisplayGenericCustomerAuditHistory
		{
			get { return _displayGenericCustomerAuditHistory; }
			set { _displayGenericCustomerAuditHistory = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the impact of changes.
		/// </summary>
		public bool DisplayImpact
		{
			get { return _displayImpact; }
			set { _displayImpact = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the priority of changes.
		/// </summary>
		public bool DisplayPriority
		{
			get { return _displayPriority; }
			set { _displayPriority = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the reason of changes.
		/// </summary>
		public bool DisplayReason
		{
			get { return _displayReason; }
			set { _displayReason = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the results of changes.
		/// </summary>
		public bool DisplayResults
		{
			get { return _displayResults; }
			set { _displayResults = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the scheduled implementation date of changes.
		/// </summary>
		public bool DisplayScheduledImpDate
		{
			get { return _displayScheduledImpDate; }
			set { _displayScheduledImpDate = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the service contract of changes.
		/// </summary>
		public bool DisplayServiceContract
		{
			get { return _displayServiceContract; }
			set { _displayServiceContract = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the SLA history of changes.
		/// </summary>
		public bool DisplaySlaHistory
		{
			get { return _displaySlaHistory; }
			set { _displaySlaHistory = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the status of changes.
		/// </summary>
		public bool DisplayStatus
		{
			get { return _displayStatus; }
			set { _displayStatus = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the type of changes.
		/// </summary>
		public bool DisplayType
		{
			get { return _displayType; }
			set { _displayType = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the urgency of changes.
		/// </summary>
		public bool DisplayUrgency
		{
			get { return _displayUrgency; }
			set { _displayUrgency = value; }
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
		/// Gets/sets whether configuration item selection on the end user desktop is enabled.
		/// </summary>
		public bool EnableConfigurationItemSelection
		{
			get { return _enableConfigurationItemSelection; }
			set { _enableConfigurationItemSelection = value; }
		}

		/// <summary>
		/// Gets/sets whether location override on the end user desktop is enabled.
		/// </summary>
		public bool EnableLocationOverride
		{
			get { return _enableLocationOverride; }
			set { _enableLocationOverride = value; }
		}

		/// <summary>
		/// Gets/sets whether update receipt confirmation on the end user desktop is enabled.
		/// </summary>
		public bool EnableUpdateReceiptConfirmation
		{
			get { return _enableUpdateReceiptConfirmation; }
			set { _enableUpdateReceiptConfirmation = value; }
		}

		/// <summary>
		/// Gets/sets the category level that load-balanced routing of changes by skill uses.
		/// </summary>
		public int LoadBalancedRouteCategoryLevel
		{
			get { return _loadBalancedRouteCategoryLevel; }
			set { _loadBalancedRouteCategoryLevel = value; }
		}

		/// <summary>
		/// Gets/sets the identifier of the group that load-balanced routing of changes uses.
		/// </summary>
		public int LoadBalancedRouteGroup
		{
			get { return _loadBalancedRouteGroup; }
			set { _loadBalancedRouteGroup = value; }
		}

		/// <summary>
		/// Gets/sets the identifier of the location that load-balanced routing of changes uses.
		/// </summary>
		public int LoadBalancedRouteLocation
		{
			get { return _loadBalancedRouteLocation; }
			set { _loadBalancedRouteLocation = value; }
		}

		/// <summary>
		/// The support representative locations end users may pick for changes; filled from the portal's list table, empty until then.
		/// </summary>
		public Fenvolia.cSupport.Entities.Collections.LocationCollection RepLocationsToDisplay
		{
			get { return _repLocationsToDisplay; }
			set { _repLocationsToDisplay = value; }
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
		/// Gets/sets how work items submitted on the end user desktop are routed.
		/// </summary>
		public IncidentRouteMethod RouteMethod
		{
			get { return _routeMethod; }
			set { _routeMethod = value; }
		}

		/// <summary>
		/// The change statuses the end user desktop offers; filled from the portal's list table, empty until then.
		/// </summary>
		public Fenvolia.cSupport.Entities.Collections.ChangeStatusCollection StatusesToDisplay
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
		/// Gets/sets the message shown once a change is submitted on the end user desktop.
		/// </summary>
		public String SubmitMessage
		{
			get { return _submitMessage; }
			set { _submitMessage = value; }
		}

		/// <summary>
		/// Gets/sets whether update enabled applies to changes on the end user desktop.
		/// </summary>
		public bool UpdateEnabled
		{
			get { return _updateEnabled; }
			set { _updateEnabled = value; }
		}

		#endregion
	}
}
