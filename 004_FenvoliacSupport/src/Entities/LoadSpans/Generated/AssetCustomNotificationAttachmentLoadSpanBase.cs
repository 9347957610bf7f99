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
	/// and is the base for the LoadSpan class, which is returned from AssetCustomNotificationAttachment queries.
	/// </summary>
	public abstract class AssetCustomNotificationAttachmentLoadSpanBase : LoadSpanBase
	{
		#region Member Variables

		// Private Member Variables - One for each property defined by this entity
		//	These are being instantiated in private properties below
		private LoadSpanProperty fileName;
		private LoadSpanProperty fileType;
		private LoadSpanProperty fileSize;
		private LoadSpanProperty fileData;
		private LoadSpanProperty guid;

		#endregion

		#region Constructors

		/// <summary>
		/// This is the copy constructor, which returns a new instance of this LoadSpan class
		/// with all properties matching the values set from an AssetCustomNotificationAttachmentLoadSpan instance.
		/// </summary>
		/// <param name="loadSpan">The AssetCustomNotificationAttachmentLoadSpan instance to retrieve values from for the new instance.</param>
		protected AssetCustomNotificationAttachmentLoadSpanBase(AssetCustomNotificationAttachmentLoadSpanBase loadSpan) : this(false, null)
		{
			// The base constructor has already run with loadAllProperties false and no
			// instantiating span. Only Load flags are taken from the source, and its State values
			// are not read. A null loadSpan throws NullReferenceException on this line.
			this.Load = loadSpan.Load;
			// The getters create new property objects owned by this instance, so the copy and its
			// source never share a LoadSpanProperty. A later change to one does not reach the
			// other.
			this.FileName.Load = loadSpan.FileName.Load;
			this.FileType.Load = loadSpan.FileType.Load;
			this.FileSize.Load = loadSpan.FileSize.Load;
			this.FileData.Load = loadSpan.FileData.Load;
			this.Guid.Load = loadSpan.Guid.Load;
		}
				
		/// <summary>
		/// This is the default value constructor, which can set all properties or no properties to Load.
		/// </summary>
		/// <param name="loadAllProperties">Whether or not to set all properties to Load or not.</param>
		protected AssetCustomNotificationAttachmentLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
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
				// The field stays null until first read. All members here use the getter, so none
				// of them sees null. The new property gets this span as its owner.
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
		/// The column name is 'GUID' and the data type is 'uniqueidentifier'.
		/// </summary>
		public LoadSpanProperty Guid
		{
			get
			{
				if (this.guid == null)
					this.guid = new LoadSpanProperty(this);
				return this.guid;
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
			get { return this.FileName.Load || this.FileType.Load || this.FileSize.Load || this.FileData.Load || this.Guid.Load; }
		}
		
		/// <summary>
		/// This internal property is used to determine whether this LoadSpan has had values set for the properties of the instance.
		/// If false, no values in the properties have been set. If true, then one or more properties has been set with a value.
		/// </summary>
		internal bool IsBaseDirty
		{
			// Only LoadSpanState.Dirty counts; every other State reads as not dirty. Reading it
			// also creates any property not yet created.
			get { return 
				this.FileName.State.Equals(LoadSpanState.Dirty) ||
				this.FileType.State.Equals(LoadSpanState.Dirty) ||
				this.FileSize.State.Equals(LoadSpanState.Dirty) ||
				this.FileData.State.Equals(LoadSpanState.Dirty) ||
				this.Guid.State.Equals(LoadSpanState.Dirty);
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
		internal virtual void Merge(Logic.AssetCustomNotificationAttachmentLoadSpan loadSpan)
		{
			// Flags are combined by OR, so a flag can be turned on but never off. Current Guid
			// false and incoming Guid true gives true; current true with incoming false stays
			// true. The span-level Load flag is not merged. A null loadSpan throws
			// NullReferenceException here.
			this.FileName.Load = this.FileName.Load || loadSpan.FileName.Load;
			this.FileType.Load = this.FileType.Load || loadSpan.FileType.Load;
			this.FileSize.Load = this.FileSize.Load || loadSpan.FileSize.Load;
			this.FileData.Load = this.FileData.Load || loadSpan.FileData.Load;
			this.Guid.Load = this.Guid.Load || loadSpan.Guid.Load;

			// States are applied after the Load flags are combined. SetState with the incoming
			// state runs after any effect those Load assignments may have.
			this.FileName.SetState(loadSpan.FileName.State);
			this.FileType.SetState(loadSpan.FileType.State);
			this.FileSize.SetState(loadSpan.FileSize.State);
			this.FileData.SetState(loadSpan.FileData.State);
			this.Guid.SetState(loadSpan.Guid.State);
		}

		/// <summary>
		/// The LoadAllProperties() method sets all properties on the LoadSpan to Load.
		/// This is the equivalent of doing Select * for SQL Queries.
		/// </summary>
		public override void LoadAllProperties()
		{
			// This only turns flags on. The span-level Load flag is left unchanged.
			this.FileName.Load = true;
			this.FileType.Load = true;
			this.FileSize.Load = true;
			this.FileData.Load = true;
			this.Guid.Load = true;
		}

		#endregion
	}
}
