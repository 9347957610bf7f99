/*
 * Tracks the load plan for an attachment of an incident custom notification: five columns, each a
 * LoadSpanProperty owned by this span, and no nested spans. Properties are built on first access.
 * Copying takes the Load flags but not the states. Merging ORs the flags and then takes the other
 * span's states. LoadProperties and IsBaseDirty each fold the five columns into one answer.
 */
using System;
using System.Xml.Serialization;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class IncidentCustomNotificationAttachmentLoadSpanBase : LoadSpanBase
	{
		#region fields
		
		/// <summary>
		/// These stay null until first read through the matching property; reading a field directly
		/// inside this class can see null.
		/// </summary>
		private LoadSpanProperty fileName;
		private LoadSpanProperty fileType;
		private LoadSpanProperty fileSize;
		private LoadSpanProperty fileData;
		private LoadSpanProperty guid;
		
		#endregion
		
		#region constructor
		/// <summary>
		/// The source must not be null, because its members are read without a check. The copy has
		/// no instantiating span and loadAllProperties false, so its flags come only from the
		/// assignments below.
		/// </summary>
		protected IncidentCustomNotificationAttachmentLoadSpanBase(IncidentCustomNotificationAttachmentLoadSpanBase loadSpan)
			: this(false, null)
		{
			this.Load = loadSpan.Load;
			this.FileName.Load = loadSpan.FileName.Load;
			this.FileType.Load = loadSpan.FileType.Load;
			this.FileSize.Load = loadSpan.FileSize.Load;
			this.FileData.Load = loadSpan.FileData.Load;
			this.Guid.Load = loadSpan.Guid.Load;
		}
		
		protected IncidentCustomNotificationAttachmentLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			:base(loadAllProperties, instantiatingLoadSpan)
		{
		}
		
		#endregion
		
		#region public properties
		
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
				// Lazily created with this span as owner, the same way as the other four columns.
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
				// Example: if only Guid.Load is true, the first four columns are checked and are
				// false, Guid is reached, and the result is true. With no flag set, the result is
				// false.
				return (this.FileName.Load || this.FileType.Load || this.FileSize.Load ||
					this.FileData.Load || this.Guid.Load);
			}
		}
		
		internal bool IsBaseDirty
		{
			get
			{
				// Each column is compared with LoadSpanState.Dirty; the first match ends the
				// check.
				return (this.FileName.State.Equals(LoadSpanState.Dirty) ||
				        this.FileType.State.Equals(LoadSpanState.Dirty) ||
				        this.FileSize.State.Equals(LoadSpanState.Dirty) ||
				        this.FileData.State.Equals(LoadSpanState.Dirty) ||
				        this.Guid.State.Equals(LoadSpanState.Dirty));
			}
		}
		
		#endregion
		
		#region internal functions
		
		internal virtual void Merge(IncidentCustomNotificationAttachmentLoadSpan loadSpan)
		{
			// OR keeps any column this span already loads and adds the columns the other span
			// loads. No column is dropped.
			this.FileName.Load = this.FileName.Load || loadSpan.FileName.Load;
			this.FileType.Load = this.FileType.Load || loadSpan.FileType.Load;
			this.FileSize.Load = this.FileSize.Load || loadSpan.FileSize.Load;
			this.FileData.Load = this.FileData.Load || loadSpan.FileData.Load;
			this.Guid.Load = this.Guid.Load || loadSpan.Guid.Load;
			// This runs for every column, whether or not that column's flag was just turned on.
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
			// Turns on all five column flags. The span-level Load flag is not touched.
			this.FileName.Load = true;
			this.FileType.Load = true;
			this.FileSize.Load = true;
			this.FileData.Load = true;
			this.Guid.Load = true;
		}
		
		#endregion
	} // end class IncidentCustomNotificationAttachmentLoadSpanBase
} // end namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
