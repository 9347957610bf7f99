using System;

namespace Fenvolia.cAsset.Facade.Schema.Hardware
{
	/// <summary>
	/// VideoController. Maps the WMI class Win32_VideoController; the scanner fills the fields and the data proxies
	/// and the asset web control read the properties.
	/// </summary>
	[AssetClass(Caption="Video Controller", Description="Represents the capabilities and management capacity of the video controller on a computer system.")]
	[Serializable]
	public class VideoController : AssetBase
	{
		/// <summary>The AdapterRAM property</summary>
		internal uint _adapterRAM;

		/// <summary>The CurrentBitsPerPixel property</summary>
		internal uint _currentBitsPerPixel;

		/// <summary>The CurrentHorizontalResolution property</summary>
		internal uint _currentHorizontalResolution;

		/// <summary>The CurrentNumberOfColors property</summary>
		internal ulong _currentNumberOfColors;

		/// <summary>The CurrentRefreshRate property</summary>
		internal uint _currentRefreshRate;

		/// <summary>The CurrentVerticalResolution property</summary>
		internal uint _currentVerticalResolution;

		/// <summary>The Description property</summary>
		internal string _description = string.Empty;

		/// <summary>The DriverDate property</summary>
		internal DateTime _driverDate = DateTime.MinValue;

		/// <summary>The DriverSpecificPens property</summary>
		internal ushort _driverSpecificPens;

		/// <summary>The DriverVersion property</summary>
		internal string _driverVersion = string.Empty;

		/// <summary>The InstalledDisplayDrivers property</summary>
		internal string _installedDisplayDrivers = string.Empty;

		/// <summary>The MaxRefreshRate property</summary>
		internal uint _maxRefreshRate;

		/// <summary>The MinRefreshRate property</summary>
		internal uint _minRefreshRate;

		/// <summary>The Name property</summary>
		internal string _name = string.Empty;

		/// <summary>The Status property</summary>
		internal string _status = string.Empty;

		/// <summary>The VideoArchitecture property</summary>
		internal ushort _videoArchitecture;

		/// <summary>The VideoMemoryType property</summary>
		internal ushort _videoMemoryType;

		/// <summary>The VideoModeDescription property</summary>
		internal string _videoModeDescription = string.Empty;

		/// <summary>The VideoProcessor property</summary>
		internal string _videoProcessor = string.Empty;

		public VideoController()
		{
		}

		/// <summary>Gets The AdapterRAM property value.</summary>
		/// <value>Memory size of the video adapter.</value>
		[AssetPropertyAttribute(Caption="Adapter RAM", Description="Memory size of the video adapter.", Type=typeof(uint), Units=AssetPropertyUnitType.Bytes)]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty AdapterRAM
		{
			get { return new AssetProperty(this.GetType(), "AdapterRAM", this._adapterRAM); }
		}

		/// <summary>Gets The CurrentBitsPerPixel property value.</summary>
		/// <value>Number of bits used to display each pixel.</value>
		[AssetPropertyAttribute(Caption="Bits Per Pixel", Description="Number of bits used to display each pixel.", Type=typeof(uint), Units=AssetPropertyUnitType.Bits)]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty CurrentBitsPerPixel
		{
			get { return new AssetProperty(this.GetType(), "CurrentBitsPerPixel", this._currentBitsPerPixel); }
		}

		/// <summary>Gets The CurrentHorizontalResolution property value.</summary>
		/// <value>Current number of horizontal pixels.</value>
		[AssetPropertyAttribute(Caption="Horizontal Resolution", Description="Current number of horizontal pixels.", Type=typeof(uint))]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty CurrentHorizontalResolution
		{
			get { return new AssetProperty(this.GetType(), "CurrentHorizontalResolution", this._currentHorizontalResolution); }
		}

		/// <summary>Gets The CurrentNumberOfColors property value.</summary>
		/// <value>Number of colors supported for the current resolution.</value>
		[AssetPropertyAttribute(Caption="Number Of Colors", Description="Number of colors supported for the current resolution.", Type=typeof(ulong))]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty CurrentNumberOfColors
		{
			get { return new AssetProperty(this.GetType(), "CurrentNumberOfColors", this._currentNumberOfColors); }
		}

		/// <summary>Gets The CurrentRefreshRate property value.</summary>
		/// <value>Frequency at which the video controller refreshes the image for the monitor, in hertz.</value>
		[AssetPropertyAttribute(Caption="Refresh Rate", Description="Frequency at which the video controller refreshes the image for the monitor, in hertz.", Type=typeof(uint))]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty CurrentRefreshRate
		{
			get { return new AssetProperty(this.GetType(), "CurrentRefreshRate", this._currentRefreshRate); }
		}

		/// <summary>Gets The CurrentVerticalResolution property value.</summary>
		/// <value>Current number of vertical pixels.</value>
		[AssetPropertyAttribute(Caption="Vertical Resolution", Description="Current number of vertical pixels.", Type=typeof(uint))]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty CurrentVerticalResolution
		{
			get { return new AssetProperty(this.GetType(), "CurrentVerticalResolution", this._currentVerticalResolution); }
		}

		/// <summary>Gets The Description property value.</summary>
		/// <value>Description of the video controller.</value>
		[AssetPropertyAttribute(Caption="Description", Description="Description of the video controller.", Type=typeof(string))]
		public AssetProperty Description
		{
			get { return new AssetProperty(this.GetType(), "Description", this._description); }
		}

		/// <summary>Gets The DriverDate property value.</summary>
		/// <value>Last modification date and time of the currently installed video driver.</value>
		[AssetPropertyAttribute(Caption="Driver Date", Description="Last modification date and time of the currently installed video driver.", Type=typeof(DateTime))]
		public AssetProperty DriverDate
		{
			get { return new AssetProperty(this.GetType(), "DriverDate", this._driverDate); }
		}

		/// <summary>Gets The DriverSpecificPens property value.</summary>
		/// <value>Number of device-specific pens.</value>
		[AssetPropertyAttribute(Caption="Driver Specific Pens", Description="Number of device-specific pens.", Type=typeof(ushort))]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty DriverSpecificPens
		{
			get { return new AssetProperty(this.GetType(), "DriverSpecificPens", this._driverSpecificPens); }
		}

		/// <summary>Gets The DriverVersion property value.</summary>
		/// <value>Version number of the video driver.</value>
		[AssetPropertyAttribute(Caption="Driver Version", Description="Version number of the video driver.", Type=typeof(string))]
		public AssetProperty DriverVersion
		{
			get { return new AssetProperty(this.GetType(), "DriverVersion", this._driverVersion); }
		}

		/// <summary>Gets The InstalledDisplayDrivers property value.</summary>
		/// <value>Name of the installed display device driver.</value>
		[AssetPropertyAttribute(Caption="Installed Display Drivers", Description="Name of the installed display device driver.", Type=typeof(string))]
		public AssetProperty InstalledDisplayDrivers
		{
			get { return new AssetProperty(this.GetType(), "InstalledDisplayDrivers", this._installedDisplayDrivers); }
		}

		/// <summary>Gets The MaxRefreshRate property value.</summary>
		/// <value>Maximum refresh rate of the video controller, in hertz.</value>
		[AssetPropertyAttribute(Caption="Max Refresh Rate", Description="Maximum refresh rate of the video controller, in hertz.", Type=typeof(uint))]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty MaxRefreshRate
		{
			get { return new AssetProperty(this.GetType(), "MaxRefreshRate", this._maxRefreshRate); }
		}

		/// <summary>Gets The MinRefreshRate property value.</summary>
		/// <value>Minimum refresh rate of the video controller, in hertz.</value>
		[AssetPropertyAttribute(Caption="Min Refresh Rate", Description="Minimum refresh rate of the video controller, in hertz.", Type=typeof(uint))]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty MinRefreshRate
		{
			get { return new AssetProperty(this.GetType(), "MinRefreshRate", this._minRefreshRate); }
		}

		/// <summary>Gets The Name property value.</summary>
		/// <value>Label by which the video controller is known.</value>
		[AssetPropertyAttribute(Caption="Name", Description="Label by which the video controller is known.", Type=typeof(string))]
		public AssetProperty Name
		{
			get { return new AssetProperty(this.GetType(), "Name", this._name); }
		}

		/// <summary>Gets The Status property value.</summary>
		/// <value>Current status of the object. Operational statuses include: OK, Degraded, and Pred Fail. Non-operational statuses include: Error, Starting, Stopping, and Service.</value>
		[AssetPropertyAttribute(Caption="Status", Description="Current status of the object. Operational statuses include: OK, Degraded, and Pred Fail. Non-operational statuses include: Error, Starting, Stopping, and Service.", Type=typeof(string))]
		public AssetProperty Status
		{
			get { return new AssetProperty(this.GetType(), "Status", this._status); }
		}

		/// <summary>Gets The VideoArchitecture property value.</summary>
		/// <value>Type of video architecture.</value>
		[AssetPropertyAttribute(Caption="Video Architecture", Description="Type of video architecture.", Type=typeof(ushort), Values=new string[] {"1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "160"}, ValueMap=new string[] {"Other", "Unknown", "CGA", "EGA", "VGA", "SVGA", "MDA", "HGC", "MCGA", "8514A", "XGA", "Linear Frame Buffer", "PC-98"})]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty VideoArchitecture
		{
			get { return new AssetProperty(this.GetType(), "VideoArchitecture", this._videoArchitecture); }
		}

		/// <summary>Gets The VideoMemoryType property value.</summary>
		/// <value>Type of video memory.</value>
		[AssetPropertyAttribute(Caption="Video Memory Type", Description="Type of video memory.", Type=typeof(ushort), Values=new string[] {"1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "13"}, ValueMap=new string[] {"Other", "Unknown", "VRAM", "DRAM", "SRAM", "WRAM", "EDO RAM", "Burst Synchronous DRAM", "Pipelined Burst SRAM", "CDRAM", "3DRAM", "SDRAM", "SGRAM"})]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty VideoMemoryType
		{
			get { return new AssetProperty(this.GetType(), "VideoMemoryType", this._videoMemoryType); }
		}

		/// <summary>Gets The VideoModeDescription property value.</summary>
		/// <value>Current resolution, color, and scan mode settings of the video controller.</value>
		[AssetPropertyAttribute(Caption="Video Mode", Description="Current resolution, color, and scan mode settings of the video controller.", Type=typeof(string))]
		public AssetProperty VideoModeDescription
		{
			get { return new AssetProperty(this.GetType(), "VideoModeDescription", this._videoModeDescription); }
		}

		/// <summary>Gets The VideoProcessor property value.</summary>
		/// <value>Free-form string describing the video processor.</value>
		[AssetPropertyAttribute(Caption="Video Processor", Description="Free-form string describing the video processor.", Type=typeof(string))]
		public AssetProperty VideoProcessor
		{
			get { return new AssetProperty(this.GetType(), "VideoProcessor", this._videoProcessor); }
		}
	}

	/// <summary>
	/// VideoController collection.
	/// </summary>
	[Serializable]
	public class VideoControllerCollection : System.Collections.CollectionBase
	{
		public VideoControllerCollection()
		{
		}
		public VideoControllerCollection(VideoController instance)
		{
			this.Add(instance);
		}
		public virtual void Add(VideoController obj)
		{
			// Duplicates are kept; CollectionBase rejects a null item with ArgumentNullException.
			this.List.Add(obj);
		}

		public virtual VideoController this[int index]
		{
			get
			{
				return (VideoController)this.List[index];
			}
		}
	}
}
