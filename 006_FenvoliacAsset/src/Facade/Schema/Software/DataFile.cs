/*
 * Describes one file found on a scanned computer as an asset. The values sit in internal fields
 * that only code in the same assembly can write, and the class itself never changes them after
 * their initializers. Each read-only property wraps the current field value in a new
 * AssetProperty, built from the runtime type and a name literal. Attributes on each property
 * declare a caption, description, value type and native persistence.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Fenvolia.cAsset.Facade.Schema.Software
{
	/// <summary>
	/// Serializable, and every field declared here is a DateTime, string, ulong or bool, so the
	/// runtime serializer can write all seventeen of them.
	/// </summary>
	[Serializable]
	[AssetClass(Caption = "Data File", Description = "")]
	public class DataFile : AssetBase
	{
		/// <summary>
		/// All four date fields start at DateTime.MinValue, so a reader cannot tell a date that was
		/// never filled in from one that was set to MinValue.
		/// </summary>
		internal DateTime _creationDate = DateTime.MinValue;
		/// <summary>
		/// String fields start empty rather than null, so every getter hands AssetProperty a
		/// non-null string even when nothing was filled in.
		/// </summary>
		internal string _description = string.Empty;
		internal string _drive = string.Empty;
		internal string _eightDotThreeFileName = string.Empty;
		internal string _extension = string.Empty;
		/// <summary>
		/// An unsigned 64-bit byte count, where zero is both the default and a real size for an
		/// empty file. Unlike Process.WorkingSetSize, its property declares no unit.
		/// </summary>
		internal ulong _fileSize = 0;
		internal string _fileName = string.Empty;
		internal string _fileType = string.Empty;
		/// <summary>
		/// This flag and _system default to false, which is indistinguishable from a value that was
		/// read as false.
		/// </summary>
		internal bool _hidden;
		internal DateTime _installDate = DateTime.MinValue;
		internal DateTime _lastAccessed = DateTime.MinValue;
		internal DateTime _lastModified = DateTime.MinValue;
		internal string _manufacturer = string.Empty;
		internal string _name = string.Empty;
		internal string _path = string.Empty;
		internal bool _system;
		internal string _version = string.Empty;

		/// <summary>
		/// Stores information about a file installed on a computer system.
		/// </summary>
		public DataFile()
		{
		}

		#region Properties

		/// <summary>
		/// Each getter builds a fresh AssetProperty on every read, so two reads give distinct
		/// objects, each holding the value current at that moment. GetType() reports the runtime
		/// type, which for a subclass is the subclass and not DataFile.
		/// </summary>
		[AssetProperty(Caption = "", Description = "", Type = typeof(DateTime))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty CreationDate
		{
			get { return new AssetProperty(GetType(), "CreationDate", _creationDate); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(string))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty Description
		{
			get { return new AssetProperty(GetType(), "Description", _description); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(string))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty Drive
		{
			get { return new AssetProperty(GetType(), "Drive", _drive); }
		}

		/// <summary>
		/// The name literal passed to AssetProperty repeats the property name by hand, so renaming
		/// the property leaves the literal unchanged unless both are edited.
		/// </summary>
		[AssetProperty(Caption = "", Description = "", Type = typeof(string))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty EightDotThreeFileName
		{
			get { return new AssetProperty(GetType(), "EightDotThreeFileName", _eightDotThreeFileName); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(string))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty Extension
		{
			get { return new AssetProperty(GetType(), "Extension", _extension); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(string))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty FileName
		{
			get { return new AssetProperty(GetType(), "FileName", _fileName); }
		}

		/// <summary>
		/// The attribute's Type of ulong matches the _fileSize field. Nothing here checks the two
		/// against each other, so changing a field's type means editing its attribute as well.
		/// </summary>
		[AssetProperty(Caption = "", Description = "", Type = typeof(ulong))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty FileSize
		{
			get { return new AssetProperty(GetType(), "FileSize", _fileSize); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(string))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty FileType
		{
			get { return new AssetProperty(GetType(), "FileType", _fileType); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(bool))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty Hidden
		{
			get { return new AssetProperty(GetType(), "Hidden", _hidden); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(DateTime))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty InstallDate
		{
			get { return new AssetProperty(GetType(), "InstallDate", _installDate); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(DateTime))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty LastAccessed
		{
			get { return new AssetProperty(GetType(), "LastAccessed", _lastAccessed); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(DateTime))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty LastModified
		{
			get { return new AssetProperty(GetType(), "LastModified", _lastModified); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(string))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty Manufacturer
		{
			get { return new AssetProperty(GetType(), "Manufacturer", _manufacturer); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(string))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty Name
		{
			get { return new AssetProperty(GetType(), "Name", _name); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(string))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty Path
		{
			get { return new AssetProperty(GetType(), "Path", _path); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(bool))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty System
		{
			get { return new AssetProperty(GetType(), "System", _system); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(string))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty Version
		{
			get { return new AssetProperty(GetType(), "Version", _version); }
		}

		#endregion
	}
}
