using System;
using System.Web;

using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Records which purchase attachment fields are to be loaded or saved. All six are plain flags
	/// with no nested span, so copying and merging stay flat.
	/// </summary>
	public abstract class PurchaseAttachmentLoadSpanBase : LoadSpanBase
	{
		#region Properties

		LoadSpanProperty fileName;
		public LoadSpanProperty FileName
		{
			get
			{
				// Created lazily and bound to this span. LoadProperties and IsBaseDirty read every
				// getter and so create all six properties.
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

		LoadSpanProperty number;
		public LoadSpanProperty Number
		{
			get
			{
				if (number == null)
					number = new LoadSpanProperty(this);
				return number;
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

		LoadSpanProperty createdDate;
		public LoadSpanProperty CreatedDate
		{
			get
			{
				if (createdDate == null)
					createdDate = new LoadSpanProperty(this);
				return createdDate;
			}
		}

		#endregion

		#region Constructors

		///<summary>
		/// Constructs a deep copy of the specified <c>PurchaseAttachmentLoadSpan</c> instance and returns the copy.
		/// This useful when creating new load spans that are to be assigned unrelated requiredload spans.
		/// Otherwise, one end of the impacted references relationships would be considered stale
		/// (i.e. where load==false).
		///</summary>
		protected PurchaseAttachmentLoadSpanBase(PurchaseAttachmentLoadSpanBase loadSpan) : this(false, null)
		{
			// The copy is tied to no instantiating span and takes only Load flags. Each property
			// keeps the state a newly created property has.
			this.Load = loadSpan.Load;

			this.FileName.Load = loadSpan.FileName.Load;
			this.FileType.Load = loadSpan.FileType.Load;
			this.FileSize.Load = loadSpan.FileSize.Load;
			this.Number.Load = loadSpan.Number.Load;
			this.FileData.Load = loadSpan.FileData.Load;
			this.CreatedDate.Load = loadSpan.CreatedDate.Load;
		}

		///<summary>
		/// The <c>LoadSpan</c> constructor sets all properties to <c>load=false</c>.
		/// This constructor is protected for extendability only.  It allows developers to extend
		/// the generated class here: <see cref="Fenvolia.cSupport.Entities.PurchaseAttachmentLoadSpan"/>
		///</summary>
		protected PurchaseAttachmentLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{

		}

		#endregion

		internal virtual bool LoadProperties
		{
			get
			{
				// True if any one field is flagged, e.g. FileSize alone. Load on the span itself
				// is not tested.
				return this.FileName.Load ||
					this.FileType.Load ||
					this.FileSize.Load ||
					this.Number.Load ||
					this.FileData.Load ||
					this.CreatedDate.Load;
			}
		}

		/// <summary>
		/// Dirty as soon as one of the six properties is in the Dirty state.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				return
					this.FileName.State.Equals(LoadSpanState.Dirty) ||
					this.FileType.State.Equals(LoadSpanState.Dirty) ||
					this.FileSize.State.Equals(LoadSpanState.Dirty) ||
					this.Number.State.Equals(LoadSpanState.Dirty) ||
					this.FileData.State.Equals(LoadSpanState.Dirty) ||
					this.CreatedDate.State.Equals(LoadSpanState.Dirty);
			}
		}
		
		internal virtual void Merge(PurchaseAttachmentLoadSpan loadSpan)
		{
			//merge load flags first
			this.FileName.Load = this.FileName.Load || loadSpan.FileName.Load;
			// A field flagged on either side stays flagged after the merge.
			this.FileType.Load = this.FileType.Load || loadSpan.FileType.Load;
			this.FileSize.Load = this.FileSize.Load || loadSpan.FileSize.Load;
			this.Number.Load = this.Number.Load || loadSpan.Number.Load;
			this.FileData.Load = this.FileData.Load || loadSpan.FileData.Load;
			this.CreatedDate.Load = this.CreatedDate.Load || loadSpan.CreatedDate.Load;

			//merge state second
			this.FileName.SetState(loadSpan.FileName.State);
			// Each field takes the other span's state after the flags are combined, whatever its
			// Load flag is.
			this.FileType.SetState(loadSpan.FileType.State);
			this.FileSize.SetState(loadSpan.FileSize.State);
			this.Number.SetState(loadSpan.Number.State);
			this.FileData.SetState(loadSpan.FileData.State);
			this.CreatedDate.SetState(loadSpan.CreatedDate.State);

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
			// Leaves the span's own Load flag as it was.
			FileName.Load = true;
			FileType.Load = true;
			FileSize.Load = true;
			Number.Load = true;
			FileData.Load = true;
			CreatedDate.Load = true;
		}
	}
}
