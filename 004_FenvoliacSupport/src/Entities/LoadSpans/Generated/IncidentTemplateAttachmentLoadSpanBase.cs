/*
 * Keeps the load plan for an incident template attachment: five column properties owned by this
 * span and no nested spans. Each property object comes into being on its first read. The copy
 * constructor takes only the Load flags. Merge ORs the flags and then copies each column's state
 * from the other span. LoadProperties and IsBaseDirty each reduce the five columns to one boolean.
 */
using System;
using System.Xml.Serialization;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class IncidentTemplateAttachmentLoadSpanBase : LoadSpanBase
	{
		#region fields
		
		/// <summary>
		/// Left null until first read; the getters below fill them with objects owned by this span.
		/// </summary>
		private LoadSpanProperty fileName;
		private LoadSpanProperty fileType;
		private LoadSpanProperty fileSize;
		private LoadSpanProperty fileData;
		private LoadSpanProperty guid;
		
		#endregion
		
		#region constructor
		/// <summary>
		/// The copy is built with no instantiating span, then receives the source's span-level flag
		/// and its five column flags. Column states keep their initial values.
		/// </summary>
		protected IncidentTemplateAttachmentLoadSpanBase(IncidentTemplateAttachmentLoadSpanBase loadSpan)
			: this(false, null)
		{
			this.Load = loadSpan.Load;
			this.FileName.Load = loadSpan.FileName.Load;
			this.FileType.Load = loadSpan.FileType.Load;
			this.FileSize.Load = loadSpan.FileSize.Load;
			this.FileData.Load = loadSpan.FileData.Load;
			this.Guid.Load = loadSpan.Guid.Load;
		}
		
		protected IncidentTemplateAttachmentLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			:base(loadAllProperties, instantiatingLoadSpan)
		{
		}
		
		#endregion
		
		#region public properties
		
		public LoadSpanProperty FileName
		{
			get
			{
				// Lazy creation means a span that never reads FileName holds no object for it.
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
		
		public LoadSpanProperty Guid
		{
			get
			{
				if (this.guid == null)
				{
					this.guid = new LoadSpanProperty(this);
				}
				
				return this.guid;
			}
		}
		
		internal virtual bool LoadProperties
		{
			get
			{
				// Returns false only when all five flags are false. The first true flag ends the
				// evaluation and skips the getters after it.
				return (this.FileName.Load || this.FileType.Load || this.FileSize.Load ||
					this.FileData.Load || this.Guid.Load);
			}
		}
		
		internal bool IsBaseDirty
		{
			get
			{
				// Any single Dirty column is enough to return true. Columns after the first Dirty
				// one are not read.
				return (this.FileName.State.Equals(LoadSpanState.Dirty) ||
				        this.FileType.State.Equals(LoadSpanState.Dirty) ||
				        this.FileSize.State.Equals(LoadSpanState.Dirty) ||
				        this.FileData.State.Equals(LoadSpanState.Dirty) ||
				        this.Guid.State.Equals(LoadSpanState.Dirty));
			}
		}
		
		#endregion
		
		#region internal functions
		
		internal virtual void Merge(IncidentTemplateAttachmentLoadSpan loadSpan)
		{
			// Widens this span's plan: a column loads after the merge if it loaded in either span
			// before.
			this.FileName.Load = this.FileName.Load || loadSpan.FileName.Load;
			this.FileType.Load = this.FileType.Load || loadSpan.FileType.Load;
			this.FileSize.Load = this.FileSize.Load || loadSpan.FileSize.Load;
			this.FileData.Load = this.FileData.Load || loadSpan.FileData.Load;
			this.Guid.Load = this.Guid.Load || loadSpan.Guid.Load;
			// The other span's state is applied to all five columns, whether or not that column's
			// flag is set.
			this.FileName.SetState(loadSpan.FileName.State);
			this.FileType.SetState(loadSpan.FileType.State);
			this.FileSize.SetState(loadSpan.FileSize.State);
			this.FileData.SetState(loadSpan.FileData.State);
			this.Guid.SetState(loadSpan.Guid.State);
		}
		
		#endregion
		
		#region functions
		
		public override void LoadAllProperties()
		{
			// Sets every column flag but not the span-level Load flag inherited from LoadSpanBase.
			this.FileName.Load = true;
			this.FileType.Load = true;
			this.FileSize.Load = true;
			this.FileData.Load = true;
			this.Guid.Load = true;
		}
		
		#endregion
	} // end class IncidentTemplateAttachmentLoadSpanBase
} // end namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
