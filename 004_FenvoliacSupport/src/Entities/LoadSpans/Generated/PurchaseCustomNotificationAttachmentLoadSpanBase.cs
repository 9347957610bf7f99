using System;
using System.Web;

using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Records which fields of a custom notification attachment are to be loaded or saved. All five
	/// are plain flags with no nested span.
	/// </summary>
	public abstract class PurchaseCustomNotificationAttachmentLoadSpanBase : LoadSpanBase
	{
		#region Properties

		LoadSpanProperty fileName;
		public LoadSpanProperty FileName
		{
			get
			{
				// Created lazily with this span as owner. Any getter read, including those in
				// LoadProperties and IsBaseDirty, creates the property.
				if (fileName == null)
					fileName = new LoadSpanProperty(this);
				return fileName;
			}
		}

		LoadSpanProperty fileType;
		public LoadSpanProperty FileType
		{
			get
			{
				if (fileType == null)
					fileType = new LoadSpanProperty(this);
				return fileType;
			}
		}

		LoadSpanProperty fileSize;
		public LoadSpanProperty FileSize
		{
			get
			{
				if (fileSize == null)
					fileSize = new LoadSpanProperty(this);
				return fileSize;
			}
		}

		LoadSpanProperty fileData;
		public LoadSpanProperty FileData
		{
			get
			{
				if (fileData == null)
					fileData = new LoadSpanProperty(this);
				return fileData;
			}
		}

		/// <summary>
		/// Inside this class the simple name Guid means this property, not System.Guid. Code here
		/// that needs the type must qualify it.
		/// </summary>
		LoadSpanProperty guid;
		public LoadSpanProperty Guid
		{
			get
			{
				if (guid == null)
					guid = new LoadSpanProperty(this);
				return guid;
			}
		}

		#endregion

		#region Constructors

		///<summary>
		/// Constructs a deep copy of the specified <c>PurchaseCustomNotificationAttachmentLoadSpan</c> instance and returns the copy.
		/// This useful when creating new load spans that are to be assigned unrelated requiredload spans.
		/// Otherwise, one end of the impacted references relationships would be considered stale
		/// (i.e. where load==false).
		///</summary>
		protected PurchaseCustomNotificationAttachmentLoadSpanBase(PurchaseCustomNotificationAttachmentLoadSpanBase loadSpan) : this(false, null)
		{
			// The copy has no instantiating span and takes Load flags only. States stay as a newly
			// created property has them.
			this.Load = loadSpan.Load;

			this.FileName.Load = loadSpan.FileName.Load;
			this.FileType.Load = loadSpan.FileType.Load;
			this.FileSize.Load = loadSpan.FileSize.Load;
			this.FileData.Load = loadSpan.FileData.Load;
			this.Guid.Load = loadSpan.Guid.Load;
		}

		///<summary>
		/// The <c>LoadSpan</c> constructor sets all properties to <c>load=false</c>.
		/// This constructor is protected for extendability only.  It allows developers to extend
		/// the generated class here: <see cref="Fenvolia.cSupport.Entities.PurchaseCustomNotificationAttachmentLoadSpan"/>
		///</summary>
		protected PurchaseCustomNotificationAttachmentLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{

		}

		#endregion

		internal virtual bool LoadProperties
		{
			get
			{
				// One flagged field is enough, e.g. Guid alone gives true. The span's own Load is
				// not part of the check.
				return this.FileName.Load ||
					this.FileType.Load ||
					this.FileSize.Load ||
					this.FileData.Load ||
					this.Guid.Load;
			}
		}

		internal bool IsBaseDirty
		{
			get
			{
				// Dirty when any of the five properties is in the Dirty state.
				return
					this.FileName.State.Equals(LoadSpanState.Dirty) ||
					this.FileType.State.Equals(LoadSpanState.Dirty) ||
					this.FileSize.State.Equals(LoadSpanState.Dirty) ||
					this.FileData.State.Equals(LoadSpanState.Dirty) ||
					this.Guid.State.Equals(LoadSpanState.Dirty);
			}
		}
		
		internal virtual void Merge(PurchaseCustomNotificationAttachmentLoadSpan loadSpan)
		{
			//merge load flags first
			this.FileName.Load = this.FileName.Load || loadSpan.FileName.Load;
			// Fields flagged on either side remain flagged; a merge never clears one.
			this.FileType.Load = this.FileType.Load || loadSpan.FileType.Load;
			this.FileSize.Load = this.FileSize.Load || loadSpan.FileSize.Load;
			this.FileData.Load = this.FileData.Load || loadSpan.FileData.Load;
			this.Guid.Load = this.Guid.Load || loadSpan.Guid.Load;

			//merge state second
			this.FileName.SetState(loadSpan.FileName.State);
			// Every field takes the other span's state once the flags have been combined.
			this.FileType.SetState(loadSpan.FileType.State);
			this.FileSize.SetState(loadSpan.FileSize.State);
			this.FileData.SetState(loadSpan.FileData.State);
			this.Guid.SetState(loadSpan.Guid.State);

		}

		///<summary>
		/// Sets the <c>Load</c> attribute on all properties to <c>true</c>.
		/// This makes all object properties eligible to load on the next
		/// call to <c>LoadObjects</c>.  If there are dirty properties, they
		/// will be persisted on the next call to <c>SaveObjects</c>.
		/// The user should set individual property flags to <c>false</c> if
		/// those properties should not be persisted.
		///</summary>
		public override void LoadAllProperties()
		{
			// Does not change the span's own Load flag.
			FileName.Load = true;
			FileType.Load = true;
			FileSize.Load = true;
			FileData.Load = true;
			Guid.Load = true;
		}
	}
}
