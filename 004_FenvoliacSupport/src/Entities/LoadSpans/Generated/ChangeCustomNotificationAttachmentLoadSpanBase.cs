using System;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Represents a dynamic 'view' into the properties defined for the ChangeCustomNotificationAttachment table.
	/// A LoadSpan may contain only a subset of the potential properites for this table, allowing callers
	/// to simulate 'lazy loading' of properties to minimize database processing.
	/// </summary>
	public abstract class ChangeCustomNotificationAttachmentLoadSpanBase : LoadSpanBase
	{
		/// <summary>
		/// Each field stays null until its getter first runs. The copy constructor, LoadProperties,
		/// IsBaseDirty, Merge and LoadAllProperties each list all five, so a new column must be
		/// added to every list.
		/// </summary>
		private LoadSpanProperty fileName;
		private LoadSpanProperty fileType;
		private LoadSpanProperty fileSize;
		private LoadSpanProperty fileData;
		private LoadSpanProperty guid;

		/// <summary>
		/// Copies only the Load flags, not property states, into a span built with nothing loaded
		/// and no instantiating span.
		/// </summary>
		protected ChangeCustomNotificationAttachmentLoadSpanBase(ChangeCustomNotificationAttachmentLoadSpanBase loadSpan) :
			this(false, null)
		{
			Load = loadSpan.Load;
			FileName.Load = loadSpan.FileName.Load;
			FileType.Load = loadSpan.FileType.Load;
			FileSize.Load = loadSpan.FileSize.Load;
			FileData.Load = loadSpan.FileData.Load;
			Guid.Load = loadSpan.Guid.Load;
		}

		protected ChangeCustomNotificationAttachmentLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) :
			base(loadAllProperties, instantiatingLoadSpan)
		{
			// nothing to do here
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the FileName property.
		/// </summary>
		public LoadSpanProperty FileName
		{
			get
			{
				if(fileName == null)
					fileName = new LoadSpanProperty(this);

				return fileName;
			}
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the FileType property.
		/// </summary>
		public LoadSpanProperty FileType
		{
			get
			{
				if(fileType == null)
					fileType = new LoadSpanProperty(this);

				return fileType;
			}
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the FileSize property.
		/// </summary>
		public LoadSpanProperty FileSize
		{
			get
			{
				if(fileSize == null)
					fileSize = new LoadSpanProperty(this);

				return fileSize;
			}
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the FileData property.
		/// </summary>
		public LoadSpanProperty FileData
		{
			get
			{
				if(fileData == null)
					fileData = new LoadSpanProperty(this);

				return fileData;
			}
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the Guid property.
		/// </summary>
		public LoadSpanProperty Guid
		{
			// Inside this class Guid names this property, so the System.Guid type would need its
			// full name here.
			get
			{
				if(guid == null)
					guid = new LoadSpanProperty(this);

				return guid;
			}
		}

		/// <summary>
		/// Returns true if any property of the LoadSpan is to be loaded.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				// True when any one field is selected. Reading every property here creates any not
				// yet built, and the trailing false is a no-op that lets every line end alike.
				return 
					FileName.Load || 
					FileType.Load || 
					FileSize.Load || 
					FileData.Load || 
					Guid.Load || 
					false;
			}
		}

		/// <summary>
		/// Returns true if the LoadSpan has any dirty properties that need to be saved.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				return 
					FileName.State.Equals(LoadSpanState.Dirty) || 
					FileType.State.Equals(LoadSpanState.Dirty) || 
					FileSize.State.Equals(LoadSpanState.Dirty) || 
					FileData.State.Equals(LoadSpanState.Dirty) || 
					Guid.State.Equals(LoadSpanState.Dirty) || 
					false;
			}
		}

		/// <summary>
		/// Merges the LoadSPan properties with another load span.  This will only evaluate the load span properties
		/// that are available on both types of LoadSpans.
		/// </summary>
		internal virtual void Merge(ChangeCustomNotificationAttachmentLoadSpan loadSpan)
		{
			// ORing means a merge can add fields but never drop one. Each state from the other
			// span is then passed to SetState. A null loadSpan throws a NullReferenceException.
			FileName.Load = FileName.Load || loadSpan.FileName.Load;
			FileType.Load = FileType.Load || loadSpan.FileType.Load;
			FileSize.Load = FileSize.Load || loadSpan.FileSize.Load;
			FileData.Load = FileData.Load || loadSpan.FileData.Load;
			Guid.Load = Guid.Load || loadSpan.Guid.Load;

			FileName.SetState(loadSpan.FileName.State);
			FileType.SetState(loadSpan.FileType.State);			
			FileSize.SetState(loadSpan.FileSize.State);			
			FileData.SetState(loadSpan.FileData.State);			
			Guid.SetState(loadSpan.Guid.State);
		}

		/// <summary>
		/// Causes all LoadSpan properties to be loaded.
		/// </summary>
		public override void LoadAllProperties()
		{
			// Sets only the five field flags; this span's own Load flag is left unchanged.
			FileName.Load = true;
			FileType.Load = true;
			FileSize.Load = true;
			FileData.Load = true;
			Guid.Load = true;
		}
	}
}
