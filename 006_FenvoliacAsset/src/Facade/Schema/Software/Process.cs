/*
 * Records one running process on a scanned computer. Its command line, identity, counters and
 * timing values sit in internal fields that only code in the same assembly can write. Each value
 * is exposed through a read-only property that builds a new AssetProperty on every read. Unlike
 * the file, hotfix and title classes, these properties carry no AssetPersistence attribute.
 * ToString returns only the process name, which ProcessCollection uses for its text.
 */
using System;

namespace Fenvolia.cAsset.Facade.Schema.Software
{
	/// <summary>
	/// Serializable, and every field here is a string, DateTime or unsigned integer, so the runtime
	/// serializer can write all of them.
	/// </summary>
	[Serializable]
	[AssetClass(Caption = "Process", Description = "")]
	public class Process : AssetBase
	{
		internal string _commandLine = string.Empty;
		/// <summary>
		/// An unset creation date stays DateTime.MinValue, and the counter and size fields default
		/// to zero, which cannot be told apart from a real zero reading.
		/// </summary>
		internal DateTime _creationDate = DateTime.MinValue;
		internal string _executablePath = string.Empty;
		/// <summary>
		/// The handle is kept as a string, while the handle count below is a uint.
		/// </summary>
		internal string _handle = string.Empty;
		internal uint _handleCount = 0;
		internal  string _description = string.Empty;
		/// <summary>
		/// Stored exactly as given, and this class applies no unit or scaling to it.
		/// </summary>
		internal ulong _kernelModeTime = 0;
		internal  string _name = string.Empty;
		internal  ulong _otherOperationCount = 0;
		internal  ulong _otherTransferCount = 0;
		internal  uint _pageFaults = 0;
		internal  uint _priority = 0;
		internal  uint _processId = 0;
		internal  ulong _readOperationCount = 0;
		internal  ulong _readTransferCount = 0;
		internal  uint _threadCount = 0;
		internal  ulong _workingSetSize = 0;
		internal  ulong _writeOperationCount = 0;
		internal  ulong _writeTransferCount = 0;

		/// <summary>
		/// Stores information about a running process on the computer system.
		/// </summary>
		public Process()
		{
		}

		#region Properties

		/// <summary>
		/// These attributes declare caption, description and value type but, unlike DataFile's
		/// properties, no AssetPersistence attribute.
		/// </summary>
		[AssetProperty(Caption = "", Description = "", Type = typeof(string))]
		public AssetProperty CommandLine
		{
			get { return new AssetProperty(GetType(), "CommandLine", _commandLine); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(DateTime))]
		public AssetProperty CreationDate
		{
			get { return new AssetProperty(GetType(), "CreationDate", _creationDate); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(string))]
		public AssetProperty ExecutablePath
		{
			get { return new AssetProperty(GetType(), "ExecutablePath", _executablePath); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(string))]
		public AssetProperty Handle
		{
			get { return new AssetProperty(GetType(), "Handle", _handle); }
		}

		/// <summary>
		/// UInt32 in the attribute is the same type as the uint field. Each attribute's Type still
		/// has to be kept in step with its field by hand.
		/// </summary>
		[AssetProperty(Caption = "", Description = "", Type = typeof(UInt32))]
		public AssetProperty HandleCount
		{
			get { return new AssetProperty(GetType(), "HandleCount", _handleCount); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(UInt64))]
		public AssetProperty KernelModeTime
		{
			get { return new AssetProperty(GetType(), "KernelModeTime", _kernelModeTime); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(string))]
		public AssetProperty Name
		{
			get { return new AssetProperty(GetType(), "Name", _name); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(string))]
		public AssetProperty Description
		{
			get { return new AssetProperty(GetType(), "Description", _description); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(UInt64))]
		public AssetProperty OtherOperationCount
		{
			get { return new AssetProperty(GetType(), "OtherOperationCount", _otherOperationCount); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(UInt64))]
		public AssetProperty OtherTransferCount
		{
			get { return new AssetProperty(GetType(), "OtherTransferCount", _otherTransferCount); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(UInt32))]
		public AssetProperty PageFaults
		{
			get { return new AssetProperty(GetType(), "PageFaults", _pageFaults); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(UInt32))]
		public AssetProperty Priority
		{
			get { return new AssetProperty(GetType(), "Priority", _priority); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(UInt32))]
		public AssetProperty ProcessId
		{
			get { return new AssetProperty(GetType(), "ProcessId", _processId); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(UInt64))]
		public AssetProperty ReadOperationCount
		{
			get { return new AssetProperty(GetType(), "ReadOperationCount", _readOperationCount); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(UInt64))]
		public AssetProperty ReadTransferCount
		{
			get { return new AssetProperty(GetType(), "ReadTransferCount", _readTransferCount); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(UInt32))]
		public AssetProperty ThreadCount
		{
			get { return new AssetProperty(GetType(), "ThreadCount", _threadCount); }
		}

		/// <summary>
		/// The only property in this class that declares a unit, which is bytes.
		/// </summary>
		[AssetProperty(Caption = "", Description = "", Type = typeof(UInt64), Units = AssetPropertyUnitType.Bytes)]
		public AssetProperty WorkingSetSize
		{
			get { return new AssetProperty(GetType(), "WorkingSetSize", _workingSetSize); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(UInt64))]
		public AssetProperty WriteOperationCount
		{
			get { return new AssetProperty(GetType(), "WriteOperationCount", _writeOperationCount); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(UInt64))]
		public AssetProperty WriteTransferCount
		{
			get { return new AssetProperty(GetType(), "WriteTransferCount", _writeTransferCount); }
		}

		#endregion

		/// <summary>
		/// Returns the raw name field, which is empty when no name was filled in.
		/// ProcessCollection.ToString builds its lines from this.
		/// </summary>
		public override string ToString()
		{
			return _name;
		}
	}
}
