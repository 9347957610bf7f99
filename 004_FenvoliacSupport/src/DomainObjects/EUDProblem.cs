using System;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.DomainObjects
{
	/// <summary>
	/// The problem settings of an end user desktop (EndUserDesktop.Problem). ConfigEUDProxyService
	/// loads them from the portal's configuration row and list tables and saves them back; every flag
	/// starts false, every number 0, every text empty and every list empty.
	/// </summary>
	public class EUDProblem
	{
		#region Members

		private bool _allowCreateIncident = false;
		private String _altNumberLabel = String.Empty;
		private bool _displayAltNumber = false;
		private bool _displayAssets = false;
		private bool _displayCategory = false;
		private bool _displayConfigurationItems = false;
		private bool _displayCustomFields = false;
		private bool _displayImpact = false;
		private bool _displayLongDescription = false;
		private bool _displayPriority = false;
		private bool _displayResolution = false;
		private bool _displayRootCause = false;
		private bool _displayStatus = false;
		private bool _displayUrgency = false;
		private bool _displayWorkaround = false;
		private Fenvolia.cSupport.Entities.Collections.ProblemStatusCollection _problemStatusesToDisplay = new Fenvolia.cSupport.Entities.Collections.ProblemStatusCollection();

		#endregion

		#region Properties

		/// <summary>
		/// Gets/sets whether end users may create an incident from a problem.
		/// </summary>
		public bool AllowCreateIncident
		{
			get { return _allowCreateIncident; }
			set { _allowCreateIncident = value; }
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
		/// Gets/sets whether the end user desktop shows the alternate number of problems.
		/// </summary>
		public bool DisplayAltNumber
		{
			get { return _displayAltNumber; }
			set { _displayAltNumber = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the assets of problems.
		/// </summary>
		public bool DisplayAssets
		{
			get { return _displayAssets; }
			set { _displayAssets = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the category of problems.
		/// </summary>
		public bool DisplayCategory
		{
			get { return _displayCategory; }
			set { _displayCategory = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the configuration items of problems.
		/// </summary>
		public bool DisplayConfigurationItems
		{
			get { return _displayConfigurationItems; }
			set { _displayConfigurationItems = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the custom fields of problems.
		/// </summary>
		public bool DisplayCustomFields
		{
			get { return _displayCustomFields; }
			set { _displayCustomFields = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the impact of problems.
		/// </summary>
		public bool DisplayImpact
		{
			get { return _displayImpact; }
			set { _displayImpact = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the long description of problems.
		/// </summary>
		public bool DisplayLongDescription
		{
			get { return _displayLongDescription; }
			set { _displayLongDescription = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the priority of problems.
		/// </summary>
		public bool DisplayPriority
		{
			get { return _displayPriority; }
			set { _displayPriority = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the resolution of problems.
		/// </summary>
		public bool DisplayResolution
		{
			get { return _displayResolution; }
			set { _displayResolution = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the root cause of problems.
		/// </summary>
		public bool DisplayRootCause
		{
			get { return _displayRootCause; }
			set { _displayRootCause = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the status of problems.
		/// </summary>
		public bool DisplayStatus
		{
			get { return _displayStatus; }
			set { _displayStatus = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the urgency of problems.
		/// </summary>
		public bool DisplayUrgency
		{
			get { return _displayUrgency; }
			set { _displayUrgency = value; }
		}

		/// <summary>
		/// Gets/sets whether the end user desktop shows the workaround of problems.
		/// </summary>
		public bool DisplayWorkaround
		{
			get { return _displayWorkaround; }
			set { _displayWorkaround = value; }
		}

		/// <summary>
		/// The problem statuses the end user desktop offers; filled from the portal's list table, empty until then.
		/// </summary>
		public Fenvolia.cSupport.Entities.Collections.ProblemStatusCollection ProblemStatusesToDisplay
		{
			get { return _problemStatusesToDisplay; }
			set { _problemStatusesToDisplay = value; }
		}

		#endregion
	}
}
