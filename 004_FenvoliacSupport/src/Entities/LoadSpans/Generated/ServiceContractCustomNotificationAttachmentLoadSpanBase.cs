/*
 * Tracks which of five scalar values of a custom notification attachment should be loaded:
 * FileName, FileType, FileSize, FileData and Guid. Each value gets one lazily created
 * LoadSpanProperty, and the span has no nested spans. Copying, merging and LoadAllProperties
 * therefore touch just these five flags, and LoadProperties and IsBaseDirty test the same five.
 */
using System;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class ServiceContractCustomNotificationAttachmentLoadSpanBase : LoadSpanBase
	{
		#region Fields

		private LoadSpanProperty fileName;
		private LoadSpanProperty fileType;
		private LoadSpanProperty fileSize;
		private LoadSpanProperty fileData;
		private LoadSpanProperty guid;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Without nested spans, the copy is the span's own Load plus five flag assignments, each
		/// creating this span's property through its getter.
		/// </summary>
		protected ServiceContractCustomNotificationAttachmentLoadSpanBase(ServiceContractCustomNotificationAttachmentLoadSpanBase loadSpan)
			: this(false, null)
		{
			this.Load = loadSpan.Load;
			this.FileName.Load = loadSpan.FileName.Load;
			this.FileType.Load = loadSpan.FileType.Load;
			this.FileSize.Load = loadSpan.FileSize.Load;
			this.FileData.Load = loadSpan.FileData.Load;
			this.Guid.Load = loadSpan.Guid.Load;
		}

		protected ServiceContractCustomNotificationAttachmentLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		#endregion Constructors

		#region Properties

		// Primitive Properties
		public LoadSpanProperty FileName
		{
			get
			{
				if (this.fileName == null)
				{
					this.fileName = new LoadSpanProperty(this);
				}
				return this.fileName;
			}
		}

		// Primitive Properties
		public LoadSpanProperty FileType
		{
			get
			{
				if (this.fileType == null)
				{
					this.fileType = new LoadSpanProperty(this);
				}
				return this.fileType;
			}
		}

		// Primitive Properties
		public LoadSpanProperty FileSize
		{
			get
			{
				if (this.fileSize == null)
				{
					this.fileSize = new LoadSpanProperty(this);
				}
				return this.fileSize;
			}
		}

		// Primitive Properties
		public LoadSpanProperty FileData
		{
			get
			{
				if (this.fileData == null)
				{
					this.fileData = new LoadSpanProperty(this);
				}
				return this.fileData;
			}
		}

		// Primitive Properties
		public LoadSpanProperty Guid
		{
			// Inside this class the simple name Guid resolves to this property rather than
			// System.Guid, so code here that needs the framework type must write System.Guid.
			get
			{
				if (this.guid == null)
				{
					this.guid = new LoadSpanProperty(this);
				}
				return this.guid;
			}
		}

		#endregion Properties

		#region Methods

		internal virtual bool LoadProperties
		{
			get
			{
				// Stops at the first set flag: if only FileName is requested, the result is true
				// after creating just that one property.
				return
					this.FileName.Load ||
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
				return
					this.FileName.State.Equals(LoadSpanState.Dirty) ||
					this.FileType.State.Equals(LoadSpanState.Dirty) ||
					this.FileSize.State.Equals(LoadSpanState.Dirty) ||
					this.FileData.State.Equals(LoadSpanState.Dirty) ||
					this.Guid.State.Equals(LoadSpanState.Dirty);
			}
		}

		internal virtual void Merge(ServiceContractCustomNotificationAttachmentLoadSpan loadSpan) 
		{
			// Each flag becomes the OR of both sides, so a request for FileData in either span
			// remains; afterwards each property receives the argument's State through SetState.
			this.FileName.Load = this.FileName.Load || loadSpan.FileName.Load;
			this.FileType.Load = this.FileType.Load || loadSpan.FileType.Load;
			this.FileSize.Load = this.FileSize.Load || loadSpan.FileSize.Load;
			this.FileData.Load = this.FileData.Load || loadSpan.FileData.Load;
			this.Guid.Load = this.Guid.Load || loadSpan.Guid.Load;

			this.FileName.SetState(loadSpan.FileName.State);
			this.FileType.SetState(loadSpan.FileType.State);
			this.FileSize.SetState(loadSpan.FileSize.State);
			this.FileData.SetState(loadSpan.FileData.State);
			this.Guid.SetState(loadSpan.Guid.State);
		}

		public override void LoadAllProperties()
		{
			// Marks all five values, FileData included, for loading.
			this.FileName.Load = true;
			this.FileType.Load = true;
			this.FileSize.Load = true;
			this.FileData.Load = true;
			this.Guid.Load = true;
		}

		#endregion Methods
	}
}
