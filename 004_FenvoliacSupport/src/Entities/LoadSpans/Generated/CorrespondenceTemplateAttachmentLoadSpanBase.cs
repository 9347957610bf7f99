/*
 * Tracks which template attachment columns to load, with one lazily created flag each for file
 * name, type, size, data and correspondence guid, and no child spans. LoadProperties and
 * IsBaseDirty are ORs over the five flags. Merge widens this span's flags by the argument's and
 * then passes the argument's states to SetState, and LoadAllProperties turns all five flags on.
 */
using System;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class CorrespondenceTemplateAttachmentLoadSpanBase : LoadSpanBase
	{
		private LoadSpanProperty fileName;
		private LoadSpanProperty fileType;
		private LoadSpanProperty fileSize;
		private LoadSpanProperty fileData;
		private LoadSpanProperty correspondenceGuid;

		/// <summary>
		/// Copy constructor. It passes false and null to the other constructor, so the copy gets no
		/// instantiating span, then copies the span's Load flag and the five property flags but not
		/// their states.
		/// </summary>
		protected CorrespondenceTemplateAttachmentLoadSpanBase(CorrespondenceTemplateAttachmentLoadSpanBase loadSpan) : this(false, null)
		{
			this.Load = loadSpan.Load;
			this.FileName.Load = loadSpan.FileName.Load;
			this.FileType.Load = loadSpan.FileType.Load;
			this.FileSize.Load = loadSpan.FileSize.Load;
			this.FileData.Load = loadSpan.FileData.Load;
			this.CorrespondenceGuid.Load = loadSpan.CorrespondenceGuid.Load;
		}
		
		protected CorrespondenceTemplateAttachmentLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{}
		
		/// <summary>
		/// Created on first read with this span as parent and cached in the field, so repeated
		/// reads return one instance.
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
		
		/// <summary>
		/// Example: if only FileData.Load is true, this returns true; if all five flags are false,
		/// it returns false.
		/// </summary>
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
		/// An argument flag can only add to this span's flags: FileType true here and false in the
		/// argument stays true. SetState then receives each of the argument's property states,
		/// after all five flags have been merged.
		/// </summary>
		internal virtual void Merge(CorrespondenceTemplateAttachmentLoadSpan loadSpan)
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
