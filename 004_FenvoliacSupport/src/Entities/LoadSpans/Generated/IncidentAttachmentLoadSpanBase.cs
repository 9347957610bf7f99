/*
 * Records which of an incident attachment's six columns a load should fetch, and each column's
 * state, as LoadSpanProperty objects owned by this span. The property objects are created lazily,
 * so a new span holds none until a getter runs. The copy constructor, Merge, LoadAllProperties,
 * LoadProperties and IsBaseDirty each go through the same six properties, so a column added here
 * must be added to all five of them.
 */
using System;
using System.Xml.Serialization;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class IncidentAttachmentLoadSpanBase : LoadSpanBase
	{
		#region fields
		
		/// <summary>
		/// Each backing field is null until its property getter first runs, and the getter passes
		/// this span as the owner.
		/// </summary>
		private LoadSpanProperty fileName;
		private LoadSpanProperty fileType;
		private LoadSpanProperty fileSize;
		private LoadSpanProperty number;
		private LoadSpanProperty fileData;
		private LoadSpanProperty createdDate;
		
		#endregion
		
		#region constructor
		/// <summary>
		/// Chains to the protected constructor with false and null, so the copy has no
		/// instantiating span. It then copies the span-level Load flag and each column's Load flag.
		/// Column states are not copied, so they start as a new LoadSpanProperty starts.
		/// </summary>
		protected IncidentAttachmentLoadSpanBase(IncidentAttachmentLoadSpanBase loadSpan)
			: this(false, null)
		{
			this.Load = loadSpan.Load;
			this.FileName.Load = loadSpan.FileName.Load;
			this.FileType.Load = loadSpan.FileType.Load;
			this.FileSize.Load = loadSpan.FileSize.Load;
			this.Number.Load = loadSpan.Number.Load;
			this.FileData.Load = loadSpan.FileData.Load;
			this.CreatedDate.Load = loadSpan.CreatedDate.Load;
		}
		
		protected IncidentAttachmentLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			:base(loadAllProperties, instantiatingLoadSpan)
		{
		}
		
		#endregion
		
		#region public properties
		
		public LoadSpanProperty FileName
		{
			get
			{
				// Allocated on the first read only; later reads return the same object.
				if (this.fileName == null)
				{
					this.fileName = new LoadSpanProperty(this);
				}
				
				return this.fileName;
			}
		}
		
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
		
		public LoadSpanProperty Number
		{
			get
			{
				if (this.number == null)
				{
					this.number = new LoadSpanProperty(this);
				}
				
				return this.number;
			}
		}
		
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
		
		public LoadSpanProperty CreatedDate
		{
			get
			{
				if (this.createdDate == null)
				{
					this.createdDate = new LoadSpanProperty(this);
				}
				
				return this.createdDate;
			}
		}
		
		internal virtual bool LoadProperties
		{
			get
			{
				// The || chain stops at the first column with Load set, so the getters for the
				// columns after it are not called and their fields can stay null.
				return (this.FileName.Load || this.FileType.Load || this.FileSize.Load ||
					this.Number.Load || this.FileData.Load || this.CreatedDate.Load);
			}
		}
		
		internal bool IsBaseDirty
		{
			get
			{
				// Looks only at the six columns declared here, so state added by a subclass is not
				// part of this test.
				return (this.FileName.State.Equals(LoadSpanState.Dirty) ||
				        this.FileType.State.Equals(LoadSpanState.Dirty) ||
				        this.FileSize.State.Equals(LoadSpanState.Dirty) ||
				        this.Number.State.Equals(LoadSpanState.Dirty) ||
				        this.FileData.State.Equals(LoadSpanState.Dirty) ||
				        this.CreatedDate.State.Equals(LoadSpanState.Dirty));
			}
		}
		
		#endregion
		
		#region internal functions
		
		internal virtual void Merge(IncidentAttachmentLoadSpan loadSpan)
		{
			// Each flag is ORed with the other span's flag, so a merge can turn loading on but
			// never off. False merged with true gives true, and true merged with false stays true.
			this.FileName.Load = this.FileName.Load || loadSpan.FileName.Load;
			this.FileType.Load = this.FileType.Load || loadSpan.FileType.Load;
			this.FileSize.Load = this.FileSize.Load || loadSpan.FileSize.Load;
			this.Number.Load = this.Number.Load || loadSpan.Number.Load;
			this.FileData.Load = this.FileData.Load || loadSpan.FileData.Load;
			this.CreatedDate.Load = this.CreatedDate.Load || loadSpan.CreatedDate.Load;
			// States are copied after the flags and for every column, including columns the other
			// span does not load.
			this.FileName.SetState(loadSpan.FileName.State);
			this.FileType.SetState(loadSpan.FileType.State);
			this.FileSize.SetState(loadSpan.FileSize.State);
			this.Number.SetState(loadSpan.Number.State);
			this.FileData.SetState(loadSpan.FileData.State);
			this.CreatedDate.SetState(loadSpan.CreatedDate.State);
		}
		
		#endregion
		
		#region functions
		
		public override void LoadAllProperties()
		{
			// Only the column flags are set here; the span-level Load flag is left unchanged.
			this.FileName.Load = true;
			this.FileType.Load = true;
			this.FileSize.Load = true;
			this.Number.Load = true;
			this.FileData.Load = true;
			this.CreatedDate.Load = true;
		}
		
		#endregion
	} // end class IncidentAttachmentLoadSpanBase
} // end namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
