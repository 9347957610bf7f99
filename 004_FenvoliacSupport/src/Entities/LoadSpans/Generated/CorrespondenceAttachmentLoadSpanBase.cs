/*
 * Holds one lazily created load flag for each attachment column (file name, type, size, data and
 * correspondence guid) and combines them. LoadProperties and IsBaseDirty each OR across the five
 * properties. Merge unions another span's flags into this one and then adopts that span's states,
 * and LoadAllProperties switches every flag on.
 */
using System;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class CorrespondenceAttachmentLoadSpanBase : LoadSpanBase
	{
		private LoadSpanProperty fileName;
		private LoadSpanProperty fileType;
		private LoadSpanProperty fileSize;
		private LoadSpanProperty fileData;
		private LoadSpanProperty correspondenceGuid;

		/// <summary>
		/// Chains to the (false, null) constructor, so the copy has no instantiating span. It then
		/// copies this span's Load flag and each property flag; this constructor copies no states.
		/// </summary>
		protected CorrespondenceAttachmentLoadSpanBase(CorrespondenceAttachmentLoadSpanBase loadSpan) : this(false, null)
		{
			this.Load = loadSpan.Load;
			this.FileName.Load = loadSpan.FileName.Load;
			this.FileType.Load = loadSpan.FileType.Load;
			this.FileSize.Load = loadSpan.FileSize.Load;
			this.FileData.Load = loadSpan.FileData.Load;
			this.CorrespondenceGuid.Load = loadSpan.CorrespondenceGuid.Load;
		}
		
		protected CorrespondenceAttachmentLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{}
		
		/// <summary>
		/// Each property is created on first read and receives this span as its parent. Later reads
		/// return the same instance.
		/// </summary>
		public LoadSpanProperty FileName
		{
			get
			{
				if (fileName == null)
				{
					fileName = new LoadSpanProperty(this);
				}
				
				return fileName;
			}
		}

		public LoadSpanProperty FileType
		{
			get
			{
				if (fileType == null)
				{
					fileType = new LoadSpanProperty(this);
				}
				
				return fileType;
			}
		}

		public LoadSpanProperty FileSize
		{
			get
			{
				if (fileSize == null)
				{
					fileSize = new LoadSpanProperty(this);
				}
				
				return fileSize;
			}
		}

		public LoadSpanProperty FileData
		{
			get
			{
				if (fileData == null)
				{
					fileData = new LoadSpanProperty(this);
				}
				
				return fileData;
			}
		}

		public LoadSpanProperty CorrespondenceGuid
		{
			get
			{
				if (correspondenceGuid == null)
				{
					correspondenceGuid = new LoadSpanProperty(this);
				}
				
				return correspondenceGuid;
			}
		}
		
		internal virtual bool LoadProperties
		{
			get
			{
				return (FileName.Load || FileType.Load || FileSize.Load || FileData.Load || CorrespondenceGuid.Load);
			}
		}
		
		internal bool IsBaseDirty
		{
			get
			{
				return
					(
						FileName.State.Equals(LoadSpanState.Dirty)
						|| FileType.State.Equals(LoadSpanState.Dirty)
						|| FileSize.State.Equals(LoadSpanState.Dirty)
						|| FileData.State.Equals(LoadSpanState.Dirty)
						|| CorrespondenceGuid.State.Equals(LoadSpanState.Dirty)
					);
			}
		}
		
		/// <summary>
		/// Load flags are ORed, so a flag never goes from true to false: this FileSize false and
		/// argument true gives true, and both false stays false. States are then taken from the
		/// argument through SetState, after all the flags are merged.
		/// </summary>
		internal virtual void Merge(CorrespondenceAttachmentLoadSpan loadSpan)
		{
			
			FileName.Load = FileName.Load || loadSpan.FileName.Load;
			FileType.Load = FileType.Load || loadSpan.FileType.Load;
			FileSize.Load = FileSize.Load || loadSpan.FileSize.Load;
			FileData.Load = FileData.Load || loadSpan.FileData.Load;
			CorrespondenceGuid.Load = CorrespondenceGuid.Load || loadSpan.CorrespondenceGuid.Load;
			
			FileName.SetState(loadSpan.FileName.State);
			FileType.SetState(loadSpan.FileType.State);
			FileSize.SetState(loadSpan.FileSize.State);
			FileData.SetState(loadSpan.FileData.State);
			CorrespondenceGuid.SetState(loadSpan.CorrespondenceGuid.State);
		}

		public override void LoadAllProperties()
		{
			FileName.Load = true;
			FileType.Load = true;
			FileSize.Load = true;
			FileData.Load = true;
			CorrespondenceGuid.Load = true;
		}
	}
}
