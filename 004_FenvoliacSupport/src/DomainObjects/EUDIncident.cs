using System;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.DomainObjects
{
	/// <summary>
	/// The incident settings of an end user desktop (EndUserDesktop.Incident). ConfigEUDProxyService
	/// loads them from the portal's configuration row and list tables and saves them back; every flag
	/// starts false, every number 0, every text empty and every list empty.
	/// </summary>
	public class EUDIncident
	{
		#region Members

		private bool _allowCustomerCreation = false;
		private bool _allowEmailToAssignee = false;
		private String _altNumberLabel = String.Empty;
		private int _defaultIncidentMappingID = 0;
		private int _defaultIncidentPriority = 0;
		private int _defaultIncidentStatus = 0;
		private int _defaultOwner = 0;
		private int _defaultOwnerGroup = 0;
		private bool _displayAlternateNumber = false;
		private bool _displayApprovalHistory = false;
		private bool _displayApprovalNotification = false;
		private bool _displayAssignee = false;
		private bool _displayAuditHistory = false;
		private bool _displayCategories = false;
		private bool _displayCorrespondenceHistory = false;
		private bool _displayCustomFields = false;
		private bool _displayCustomerWorkHistory = false;
		private bool _displayDateClosed = false;
		private bool _displayGenericCustomerAuditHistory = false;
		private bool _displayImpact = false;
		private bool _displayPriority = false;
		private bool _displayResolution = false;
		private bool _displaySLAHistory = false;
		private bool _displayServiceContract = false;
		private bool _displayShortDescription = false;
		private bool _displayStatus = false;
		private bool _displayUrgency = false;
		private bool _enableApprovals = false;
		private bool _enableAssetDisplay = false;
		private bool _enableAssetSubmit = false;
		private bool _enableAttachments = false;
		private bool _enableConfigurationItemDisplay = false;
		private bool _enableConfigurationItemSubmit = false;
		private bool _enableLocationOverride = false;
		private bool _enableUpdateReceiptConfirmation = false;
		private Fenvolia.cSupport.Entities.Collections.IncidentStatusCollection _incidentStatusesToDisplay = new Fenvolia.cSupport.Entities.Collections.IncidentStatusCollection();
		private int _loadBalancedRouteCategoryLevel = 0;
		private int _loadBalancedRouteGroup = 0;
		private int _loadBalancedRouteLocation = 0;
		private Fenvolia.cSupport.Entities.Collections.LocationCollection _repLocationsToDisplay = new Fenvolia.cSupport.Entities.Collections.LocationCollection();
		private bool _requireAlternateNumber = false;
		private IncidentRouteMethod _routeMethod;
		private bool _submitAlternateNumber = false;
		private String _submitMessage = String.Empty;

		#endregion

		#region Properties

		/// <summary>
		/// Gets/sets whether end users may register themselves as customers.
		/// </summary>
		public bool AllowCustomerCreation
		{
			get { return _allowCustomerCreation; }
			set { _allowCustomerCreation = value; }
		}

		/// <summary>
		/// Gets/sets whether end users may e-mail the assignee of an incident.
		/// </summary>
		public bool AllowEmailToAssignee
		{
			get { return _allowEmailToAssignee; }
			set { _allowEmailToAssignee = value; }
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
		/// Gets/sets the identifier of the default incident mapping for incidents submitted on the end user desktop.
		/// </summary>
		public int DefaultIncidentMappingID
		{
			get { return _defaultIncidentMappingID; }
			set { _defaultIncidentMappingID = value; }
		}

		/// <summary>
		/// Gets/sets the priority (an IncidentPriority value) given to incidents submitted on the end user desktop.
		/// </summary>
		public int DefaultIncidentPriority
		{
			get { return _defaultIncidentPriority; }
			set { _defaultIncidentPriority = value; }
		}

		/// <summary>
		/// Gets/sets the identifier of the default incident status for incidents submitted on the end user desktop.
		/// </summary>
		public int DefaultIncidentStatus
		{
			get { return _defaultIncidentStatus; }
			set { _defaultIncidentStatus = value; }
		}

		/// <summary>
		/// Gets/sets the identifier of the default owner for incidents submitted on the end user desktop.
		/// </summary>
		public int DefaultOwner
		{
			get { return _defaultOwner; }
			set { _defaultOwner = value; }
		}

		/// <summary>
		/// Gets/sets the identifier of the default owner group for incidents submitted on the end user desktop.
		/// </summary>
		public int DefaultOwnerGroup
		{
			get { return _defaultOwnerGroup; }
			set { _defaultOwnerGroup = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the alternate number of incidents.
		/// </summary>
		public bool DisplayAlternateNumber
		{
			get { return _displayAlternateNumber; }
			set { _displayAlternateNumber = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the approval history of incidents.
		/// </summary>
		public bool DisplayApprovalHistory
		{
			get { return _displayApprovalHistory; }
			set { _displayApprovalHistory = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the approval notification of incidents.
		/// </summary>
		public bool DisplayApprovalNotification
		{
			get { return _displayApprovalNotification; }
			set { _displayApprovalNotification = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the assignee of incidents.
		/// </summary>
		public bool DisplayAssignee
		{
			get { return _displayAssignee; }
			set { _displayAssignee = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the audit history of incidents.
		/// </summary>
		public bool DisplayAuditHistory
		{
			get { return _displayAuditHistory; }
			set { _displayAuditHistory = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the categories of incidents.
		/// </summary>
		public bool DisplayCategories
		{
			get { return _displayCategories; }
			set { _displayCategories = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the correspondence history of incidents.
		/// </summary>
		public bool DisplayCorrespondenceHistory
		{
			get { return _displayCorrespondenceHistory; }
			set { _displayCorrespondenceHistory = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the custom fields of incidents.
		/// </summary>
		public bool DisplayCustomFields
		{
			get { return _displayCustomFields; }
			set { _displayCustomFields = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the customer work history of incidents.
		/// </summary>
		public bool DisplayCustomerWorkHistory
		{
			get { return _displayCustomerWorkHistory; }
			set { _displayCustomerWorkHistory = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the date closed of incidents.
		/// </summary>
		public bool DisplayDateClosed
		{
			get { return _displayDateClosed; }
			set { _displayDateClosed = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the generic customer audit history of incidents.
		/// </summary>
		public bool DisplayGenericCustomerAuditHistory
		{
			get { return _displayGenericCustomerAuditHistory; }
			set { _displayGenericCustomerAuditHistory = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the impact of incidents.
		/// </summary>
		public bool DisplayImpact
		{
			get { return _displayImpact; }
			set { _displayImpact = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the priority of incidents.
		/// </summary>
		public bool DisplayPriority
		{
			get { return _displayPriority; }
			set { _displayPriority = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the resolution of incidents.
		/// </summary>
		public bool DisplayResolution
		{
			get { return _displayResolution; }
			set { _displayResolution = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the SLA history of incidents.
		/// </summary>
		public bool DisplaySLAHistory
		{
			get { return _displaySLAHistory; }
			set { _displaySLAHistory = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the service contract of incidents.
		/// </summary>
		public bool DisplayServiceContract
		{
			get { return _displayServiceContract; }
			set { _displayServiceContract = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the short description of incidents.
		/// </summary>
		public bool DisplayShortDescription
		{
			get { return _displayShortDescription; }
			set { _displayShortDescription = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the status of incidents.
		/// </summary>
		public bool DisplayStatus
		{
			get { return _displayStatus; }
			set { _displayStatus = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the urgency of incidents.
		/// </summary>
		public bool DisplayUrgency
		{
			get { return _displayUrgency; }
			set { _displayUrgency = value; }
		}

		/// <summary>
		/// Gets/sets whether approvals on the end user desktop is enabled.
		/// </summary>
		public bool EnableApprovals
		{
			get { return _enableApprovals; }
			set { _enableApprovals = value; }
		}

		/// <summary>
		/// Gets/sets whether asset display on the end user desktop is enabled.
		/// </summary>
		public bool EnableAssetDisplay
		{
			get { return _enableAssetDisplay; }
			set { _enableAssetDisplay = value; }
		}

		/// <summary>
		/// Gets/sets whether asset submit on the end user desktop is enabled.
		/// </summary>
		public bool EnableAssetSubmit
		{
			get { return _enableAssetSubmit; }
			set { _enableAssetSubmit = value; }
		}

		/// <summary>
		/// Gets/sets whether attachments on the end user desktop is enabled.
		/// </summary>
		public bool EnableAttachments
		{
			get { return _enableAttachments; }
			set { _enableAttachments = value; }
		}

		/// <summary>
		/// Gets/sets whether configuration item display on the end user desktop is enabled.
		/// </summary>
		public bool EnableConfigurationItemDisplay
		{
			get { return _enableConfigurationItemDisplay; }
			set { _enableConfigurationItemDisplay = value; }
		}

		/// <summary>
		/// Gets/sets whether configuration item submit on the end user desktop is enabled.
		/// </summary>
		public bool EnableConfigurationItemSubmit
		{
			get { return _enableConfigurationItemSubmit; }
			set { _enableConfigurationItemSubmit = value; }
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
		/// The incident statuses the end user desktop offers; filled from the portal's list table, empty until then.
		/// </summary>
		public Fenvolia.cSupport.Entities.Collections.IncidentStatusCollection IncidentStatusesToDisplay
		{
			get { return _incidentStatusesToDisplay; }
			set { _incidentStatusesToDisplay = value; }
		}

		/// <summary>
		/// Gets/sets the category level that load-balanced routing of incidents by skill uses.
		/// </summary>
		public int LoadBalancedRouteCategoryLevel
		{
			get { return _loadBalancedRouteCategoryLevel; }
			set { _loadBalancedRouteCategoryLevel = value; }
		}

		/// <summary>
		/// Gets/sets the identifier of the group that load-balanced routing of incidents uses.
		/// </summary>
		public int LoadBalancedRouteGroup
		{
			get { return _loadBalancedRouteGroup; }
			set { _loadBalancedRouteGroup = value; }
		}

		/// <summary>
		/// Gets/sets the identifier of the location that load-balanced routing of incidents uses.
		/// </summary>
		public int LoadBalancedRouteLocation
		{
			get { return _loadBalancedRouteLocation; }
			set { _loadBalancedRouteLocation = value; }
		}

		/// <summary>
		/// The support representative locations end users may pick for incidents; filled from the portal's list table, empty until then.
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
		/// Gets/sets whether end users may enter the alternate number; the loader sets it from the custom number configuration and DisplayAltNumber.
		/// </summary>
		public bool SubmitAlternateNumber
		{
			get { return _submitAlternateNumber; }
			set { _submitAlternateNumber = value; }
		}

		/// <summary>
		/// Gets/sets the message shown once an incident is submitted on the end user desktop.
		/// </summary>
		public String SubmitMessage
		{
			get { return _submitMessage; }
			set { _submitMessage = value; }
		}

		#endregion
	}
}
