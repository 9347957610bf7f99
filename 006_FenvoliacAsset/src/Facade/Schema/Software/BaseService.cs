using System;

namespace Fenvolia.cAsset.Facade.Schema.Software
{
	/// <summary>
	/// BaseService. Maps the WMI class Win32_BaseService; the scanner fills the fields and the data proxies
	/// and the asset web control read the properties.
	/// </summary>
	[AssetClass(Caption="Base Service", Description="Represents executable objects that are installed in a registry database maintained by the Service Control Manager.")]
	[Serializable]
	public class BaseService : AssetBase
	{
		/// <summary>The AcceptPause property</summary>
		internal bool _acceptPause;

		/// <summary>The AcceptStop property</summary>
		internal bool _acceptStop;

		/// <summary>The Description property</summary>
		internal string _description = string.Empty;

		/// <summary>The DesktopInteract property</summary>
		internal bool _desktopInteract;

		/// <summary>The DisplayName property</summary>
		internal string _displayName = string.Empty;

		/// <summary>The PathName property</summary>
		internal string _pathName = string.Empty;

		/// <summary>The ProcessID property</summary>
		internal uint _processID;

		/// <summary>The ServiceType property</summary>
		internal string _serviceType = string.Empty;

		/// <summary>The Started property</summary>
		internal bool _started;

		/// <summary>The StartMode property</summary>
		internal string _startMode = string.Empty;

		/// <summary>The StartName property</summary>
		internal string _startName = string.Empty;

		/// <summary>The State property</summary>
		internal string _state = string.Empty;

		/// <summary>The Status property</summary>
		internal string _status = string.Empty;

		public BaseService()
		{
		}

		/// <summary>Gets The AcceptPause property value.</summary>
		/// <value>Indicates whether the service can be paused.</value>
		[AssetPropertyAttribute(Caption="Accept Pause", Description="Indicates whether the service can be paused.", Type=typeof(bool), Values=new string[] {"True", "False"}, ValueMap=new string[] {"Yes", "No"})]
		public AssetProperty AcceptPause
		{
			get { return new AssetProperty(this.GetType(), "AcceptPause", this._acceptPause); }
		}

		/// <summary>Gets The AcceptStop property value.</summary>
		/// <value>Indicates whether the service can be stopped.</value>
		[AssetPropertyAttribute(Caption="Accept Stop", Description="Indicates whether the service can be stopped.", Type=typeof(bool), Values=new string[] {"True", "False"}, ValueMap=new string[] {"Yes", "No"})]
		public AssetProperty AcceptStop
		{
			get { return new AssetProperty(this.GetType(), "AcceptStop", this._acceptStop); }
		}

		/// <summary>Gets The Description property value.</summary>
		/// <value>Description of the service.</value>
		[AssetPropertyAttribute(Caption="Description", Description="Description of the service.", Type=typeof(string))]
		public AssetProperty Description
		{
			get { return new AssetProperty(this.GetType(), "Description", this._description); }
		}

		/// <summary>Gets The DesktopInteract property value.</summary>
		/// <value>Indicates whether the service can create or communicate with windows on the desktop.</value>
		[AssetPropertyAttribute(Caption="Desktop Interact", Description="Indicates whether the service can create or communicate with windows on the desktop.", Type=typeof(bool), Values=new string[] {"True", "False"}, ValueMap=new string[] {"Yes", "No"})]
		public AssetProperty DesktopInteract
		{
			get { return new AssetProperty(this.GetType(), "DesktopInteract", this._desktopInteract); }
		}

		/// <summary>Gets The DisplayName property value.</summary>
		/// <value>Display name of the service.</value>
		[AssetPropertyAttribute(Caption="Display Name", Description="Display name of the service.", Type=typeof(string))]
		public AssetProperty DisplayName
		{
			get { return new AssetProperty(this.GetType(), "DisplayName", this._displayName); }
		}

		/// <summary>Gets The PathName property value.</summary>
		/// <value>Fully-qualified path to the service binary file that implements the service.</value>
		[AssetPropertyAttribute(Caption="Path Name", Description="Fully-qualified path to the service binary file that implements the service.", Type=typeof(string))]
		public AssetProperty PathName
		{
			get { return new AssetProperty(this.GetType(), "PathName", this._pathName); }
		}

		/// <summary>Gets The ProcessID property value.</summary>
		/// <value>Process identifier of the service.</value>
		[AssetPropertyAttribute(Caption="Process ID", Description="Process identifier of the service.", Type=typeof(uint))]
		public AssetProperty ProcessID
		{
			get { return new AssetProperty(this.GetType(), "ProcessID", this._processID); }
		}

		/// <summary>Gets The ServiceType property value.</summary>
		/// <value>Type of service provided to calling processes.</value>
		[AssetPropertyAttribute(Caption="Service Type", Description="Type of service provided to calling processes.", Type=typeof(string))]
		public AssetProperty ServiceType
		{
			get { return new AssetProperty(this.GetType(), "ServiceType", this._serviceType); }
		}

		/// <summary>Gets The Started property value.</summary>
		/// <value>Indicates whether the service has been started.</value>
		[AssetPropertyAttribute(Caption="Started", Description="Indicates whether the service has been started.", Type=typeof(bool), Values=new string[] {"True", "False"}, ValueMap=new string[] {"Yes", "No"})]
		public AssetProperty Started
		{
			get { return new AssetProperty(this.GetType(), "Started", this._started); }
		}

		/// <summary>Gets The StartMode property value.</summary>
		/// <value>Start mode of the Windows base service.</value>
		[AssetPropertyAttribute(Caption="Start Mode", Description="Start mode of the Windows base service.", Type=typeof(string))]
		public AssetProperty StartMode
		{
			get { return new AssetProperty(this.GetType(), "StartMode", this._startMode); }
		}

		/// <summary>Gets The StartName property value.</summary>
		/// <value>Account name under which the service runs.</value>
		[AssetPropertyAttribute(Caption="Start Name", Description="Account name under which the service runs.", Type=typeof(string))]
		public AssetProperty StartName
		{
			get { return new AssetProperty(this.GetType(), "StartName", this._startName); }
		}

		/// <summary>Gets The State property value.</summary>
		/// <value>Current state of the base service.</value>
		[AssetPropertyAttribute(Caption="State", Description="Current state of the base service.", Type=typeof(string))]
		public AssetProperty State
		{
			get { return new AssetProperty(this.GetType(), "State", this._state); }
		}

		/// <summary>Gets The Status property value.</summary>
		/// <value>Current status of the object. Operational statuses include: OK, Degraded, and Pred Fail. Non-operational statuses include: Error, Starting, Stopping, and Service.</value>
		[AssetPropertyAttribute(Caption="Status", Description="Current status of the object. Operational statuses include: OK, Degraded, and Pred Fail. Non-operational statuses include: Error, Starting, Stopping, and Service.", Type=typeof(string))]
		public AssetProperty Status
		{
			get { return new AssetProperty(this.GetType(), "Status", this._status); }
		}
	}
}
