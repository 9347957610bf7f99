/*===============================================================*\
  DO NOT MODIFY THIS FILE!!! ANY MODIFICATIONS MADE TO THIS FILE WILL BE OVERWRITTEN!!!
  
  For Entity Attribute Settings and Information, see project documentation
  * This file was generated on 7/9/2013 11:27:05 AM.
\*===============================================================*/
using System;
using Logic = Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// This is the LoadSpan base class for the which provides read-only access properties
	/// and is the base for the LoadSpan class, which is returned from AssetAttachment queries.
	/// </summary>
	public abstract class AssetAttachmentLoadSpanBase : LoadSpanBase
	{
		#region Member Variables

		// Private Member Variables - One for each property defined by this entity
		//	These are being instantiated in private properties below
		private LoadSpanProperty fileName;
		private LoadSpanProperty fileType;
		private LoadSpanProperty fileSize;
		private LoadSpanProperty fileData;
		private LoadSpanProperty assetGuid;

		#endregion

		#region Constructors

		/// <summary>
		/// This is the copy constructor, which returns a new instance of this LoadSpan class
		/// with all properties matching the values set from an AssetAttachmentLoadSpan instance.
		/// </summary>
		/// <param name="loadSpan">The AssetAttachmentLoadSpan instance to retrieve values from for the new instance.</param>
		protected AssetAttachmentLoadSpanBase(AssetAttachmentLoadSpanBase loadSpan) : this(false, null)
		{
			// The base constructor has already run with loadAllProperties false and no
			// instantiating span, so every setting here comes from the source. Only Load flags are
			// copied. The source's State values are never read, and a null loadSpan throws
			// NullReferenceException on this line.
			this.Load = loadSpan.Load;
			// Going through the getters creates new property objects owned by this instance, so
			// the copy never shares a LoadSpanProperty with the source. Changing one span's flags
			// later leaves the other alone.
			this.FileName.Load = loadSpan.FileName.Load;
			this.FileType.Load = loadSpan.FileType.Load;
			this.FileSize.Load = loadSpan.FileSize.Load;
			this.FileData.Load = loadSpan.FileData.Load;
			this.AssetGuid.Load = loadSpan.AssetGuid.Load;
		}
				
		/// <summary>
		/// This is the default value constructor, which can set all properties or no properties to Load.
		/// </summary>
		/// <param name="loadAllProperties">Whether or not to set all properties to Load or not.</param>
		protected AssetAttachmentLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		#endregion

		#region Access Properties

		/// <summary>
		/// This property provides the column name [database field name] mapping to property name [entity attribute name] for this LoadSpan.
		/// The column name is 'File_Name' and the data type is 'varchar'.
		/// </summary>
		public LoadSpanProperty FileName
		{
			get
			{
				// The field stays null until first read. Every member in this class goes through
				// the getter, so none of them ever sees null. Each new property is given this span
				// as its owner.
				if (this.fileName == null)
					this.fileName = new LoadSpanProperty(this);
				return this.fileName;
			}
		}
		
		/// <summary>
		/// This property provides the column name [database field name] mapping to property name [entity attribute name] for this LoadSpan.
		/// The column name is 'File_Type' and the data type is 'varchar'.
		/// </summary>
		public LoadSpanProperty FileType
		{
			get
			{
				if (this.fileType == null)
					this.fileType = new LoadSpanProperty(this);
				return this.fileType;
			}
		}
		
		/// <summary>
		/// This property provides the column name [database field name] mapping to property name [entity attribute name] for this LoadSpan.
		/// The column name is 'File_Size' and the data type is 'int'.
		/// </summary>
		public LoadSpanProperty FileSize
		{
			get
			{
				if (this.fileSize == null)
					this.fileSize = new LoadSpanProperty(this);
				return this.fileSize;
			}
		}
		
		/// <summary>
		/// This property provides the column name [database field name] mapping to property name [entity attribute name] for this LoadSpan.
		/// The column name is 'File_Data' and the data type is 'image'.
		/// </summary>
		public LoadSpanProperty FileData
		{
			get
			{
				if (this.fileData == null)
					this.fileData = new LoadSpanProperty(this);
				return this.fileData;
			}
		}
		
		/// <summary>
		/// This property provides the column name [database field name] mapping to property name [entity attribute name] for this LoadSpan.
		/// The column name is 'Asset_GUID' and the data type is 'uniqueidentifier'.
		/// </summary>
		public LoadSpanProperty AssetGuid
		{
			get
			{
				if (this.assetGuid == null)
					this.assetGuid = new LoadSpanProperty(this);
				return this.assetGuid;
			}
		}
		

		#endregion
		
		#region Internal and Private Properties

		/// <summary>
		/// This internal property is used to determine whether to include properties or not in the select statement.
		/// If true, at least one property is set to Load.
		/// If false, none of the properties are set to Load.
		/// </summary>
		internal virtual bool LoadProperties
		{
			// False only when all five Load flags are false. Reading it creates any property that
			// has not been created yet.
			get { return this.FileName.Load || this.FileType.Load || this.FileSize.Load || this.FileData.Load || this.AssetGuid.Load; }
		}
		
		/// <summary>
		/// This internal property is used to determine whether this LoadSpan has had values set for the properties of the instance.
		/// If false, no values in the properties have been set. If true, then one or more properties has been set with a value.
		/// </summary>
		internal bool IsBaseDirty
		{
			// Only LoadSpanState.Dirty counts. Any other State on all five properties reads as not
			// dirty. Like LoadProperties, reading it creates any property not yet created.
			get { return 
				this.FileName.State.Equals(LoadSpanState.Dirty) ||
				this.FileType.State.Equals(LoadSpanState.Dirty) ||
				this.FileSize.State.Equals(LoadSpanState.Dirty) ||
				this.FileData.State.Equals(LoadSpanState.Dirty) ||
				this.AssetGuid.State.Equals(LoadSpanState.Dirty);
			}
		}

		#endregion

		#region Merge Method

		/// <summary>
		/// The Merge method allows entity LoadSpans to be merged for loading select data more efficiently.
		/// This method merges the data load settings from the incoming LoadSpan with the current LoadSpan, keeping all of the settings where Load = true.
		/// If neither the incoming LoadSpan nor the current LoadSpan are set to Load, the property remains untouched.
		/// This ensures that the incoming LoadSpan will not override the values that the current LoadSpan sets for loading.
		/// </summary>
		/// <param name="loadSpan">The new LoadSpan to merge settings with.</param>
		internal virtual void Merge(Logic.AssetAttachmentLoadSpan loadSpan)
		{
			// Flags are combined by OR, so a merge can turn a flag on but never off. Current false
			// and incoming true gives true; current true and incoming false stays true. The
			// span-level Load flag is not merged. A null loadSpan throws NullReferenceException
			// here.
			this.FileName.Load = this.FileName.Load || loadSpan.FileName.Load;
			this.FileType.Load = this.FileType.Load || loadSpan.FileType.Load;
			this.FileSize.Load = this.FileSize.Load || loadSpan.FileSize.Load;
			this.FileData.Load = this.FileData.Load || loadSpan.FileData.Load;
			this.AssetGuid.Load = this.AssetGuid.Load || loadSpan.AssetGuid.Load;

			// States are applied after the Load flags are combined. SetState with the incoming
			// state therefore runs after any effect the Load assignments above may have on State.
			this.FileName.SetState(loadSpan.FileName.State);
			this.FileType.SetState(loadSpan.FileType.State);
			this.FileSize.SetState(loadSpan.FileSize.State);
			this.FileData.SetState(loadSpan.FileData.State);
			this.AssetGuid.SetState(loadSpan.AssetGuid.State);
		}

		/// <summary>
		/// The LoadAllProperties() method sets all properties on the LoadSpan to Load.
		/// This is the equivalent of doing Select * for SQL Queries.
		/// </summary>
		public override void LoadAllProperties()
		{
			// This only turns flags on and never clears one. The span-level Load flag is left as
			// it was.
			this.FileName.Load = true;
			this.FileType.Load = true;
			this.FileSize.Load = true;
			this.FileData.Load = true;
			this.AssetGuid.Load = true;
		}

		#endregion
	}
}
