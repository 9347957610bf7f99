using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
	///<summary>
	/// This is the abstract class for <see cref="ProblemCustomNotificationAttachment"/> that should contain all code that is shared
	/// between the generated and non-generated versions of this object.
	///</summary>
	public abstract class ProblemCustomNotificationAttachmentBase : EntityBase
	{
		/// <summary>
		/// This is the private load span used to control lazy loading of this Entity.
		/// </summary>
		private ProblemCustomNotificationAttachmentLoadSpan loadSpan;

		#region Constructors

		/// <summary>
		/// Chains to identifier 0 with no load span.
		/// </summary>
		public ProblemCustomNotificationAttachmentBase()
			: this(0)
		{
		}

		public ProblemCustomNotificationAttachmentBase(int identifier)
			: this(identifier, null)
		{
		}

		public ProblemCustomNotificationAttachmentBase(int identifier, ProblemCustomNotificationAttachmentLoadSpan problemCustomNotificationAttachmentLoadSpan)
			: base(identifier)
		{
            // A null span gets a fresh one built with false. A given span is passed to the
            // constructor of a new instance rather than stored, unlike SetLoadSpan.
            if (problemCustomNotificationAttachmentLoadSpan == null)
            {
                this.loadSpan = new ProblemCustomNotificationAttachmentLoadSpan(false);
            }
            else
            {
                this.loadSpan = new ProblemCustomNotificationAttachmentLoadSpan(problemCustomNotificationAttachmentLoadSpan);
            }

		}

		#endregion

		#region Properties

		/// <summary>
		/// This is the load span for this entity and is used to control lazy loading frmo the data store.
		/// </summary>
		public ProblemCustomNotificationAttachmentLoadSpan LoadSpan
		{
            get
            {
                if (this.loadSpan == null)
                {
                    this.loadSpan = new ProblemCustomNotificationAttachmentLoadSpan(false);
                }
                return this.loadSpan;
            }
		}

		protected string fileName = string.Empty;
		/// <summary>
		/// This is the FileName property of this instance.
		/// </summary>
		public virtual string FileName
		{
			get
			{
				// Lazy Loading
				if ((!IsLoading) && (!IsNew) && this.LoadSpan.FileName.State == LoadSpanState.NotLoaded)
				{
					// LogLazyLoad runs only while Load is false. A field still NotLoaded after
					// Fill is fetched again on every read but logged only once.
					if (!this.LoadSpan.FileName.Load)
					{
						LogLazyLoad();
						// Writes through loadSpan directly; the LoadSpan getter above has already
						// made it non-null.
						this.loadSpan.FileName.Load = true;
					}
					// The cast throws InvalidCastException unless the runtime type is
					// ProblemCustomNotificationAttachment.
					ProblemCustomNotificationAttachmentService.Fill((ProblemCustomNotificationAttachment)this);
				}

				return fileName;
			}
			set
			{
				VerifyIsEditable();
				// Null becomes empty and text is trimmed, so "  report.pdf " is stored as
				// "report.pdf" and a later set of "report.pdf" counts as unchanged.
				string newValue = value == null ? string.Empty : value.Trim();

				if (IsLoading)
				{
					// Values written during loading are marked Loaded, never Dirty, so filling
					// from the store leaves nothing to save.
					this.LoadSpan.FileName.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// An unloaded field goes Dirty even when the new value equals the field,
					// because the stored value is unknown. The test reads the field, not the
					// property, so a set never triggers a load. Once Dirty, setting the old value
					// back does not reset it.
					if ((this.LoadSpan.FileName.State == LoadSpanState.NotLoaded) || (this.fileName != newValue))
					{
						this.LoadSpan.FileName.SetState(LoadSpanState.Dirty);
					}
				}

				this.fileName = newValue;
			}
		}

		protected string fileType = string.Empty;
		/// <summary>
		/// This is the FileType property of this instance.
		/// </summary>
		public virtual string FileType
		{
			get
			{
				// Lazy Loading
				if ((!IsLoading) && (!IsNew) && this.LoadSpan.FileType.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.FileType.Load)
					{
						LogLazyLoad();
						this.loadSpan.FileType.Load = true;
					}
					ProblemCustomNotificationAttachmentService.Fill((ProblemCustomNotificationAttachment)this);
				}

				return fileType;
			}
			set
			{
				VerifyIsEditable();
				string newValue = value == null ? string.Empty : value.Trim();

				if (IsLoading)
				{
					this.LoadSpan.FileType.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if ((this.LoadSpan.FileType.State == LoadSpanState.NotLoaded) || (this.fileType != newValue))
					{
						this.LoadSpan.FileType.SetState(LoadSpanState.Dirty);
					}
				}

				this.fileType = newValue;
			}
		}

		protected int fileSize;
		/// <summary>
		/// This is the FileSize property of this instance.
		/// </summary>
		public virtual int FileSize
		{
			get
			{
				// Lazy Loading
				if ((!IsLoading) && (!IsNew) && this.LoadSpan.FileSize.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.FileSize.Load)
					{
						LogLazyLoad();
						this.loadSpan.FileSize.Load = true;
					}
					ProblemCustomNotificationAttachmentService.Fill((ProblemCustomNotificationAttachment)this);
				}

				return fileSize;
			}
			set
			{
				VerifyIsEditable();
				int newValue = value;

				if (IsLoading)
				{
					this.LoadSpan.FileSize.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if ((this.LoadSpan.FileSize.State == LoadSpanState.NotLoaded) || (this.fileSize != newValue))
					{
						this.LoadSpan.FileSize.SetState(LoadSpanState.Dirty);
					}
				}

				this.fileSize = newValue;
			}
		}

		protected byte[] fileData;
		/// <summary>
		/// This is the FileData property of this instance.
		/// </summary>
		public virtual byte[] FileData
		{
			get
			{
				// Lazy Loading
				if ((!IsLoading) && (!IsNew) && this.LoadSpan.FileData.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.FileData.Load)
					{
						LogLazyLoad();
						this.loadSpan.FileData.Load = true;
					}
					ProblemCustomNotificationAttachmentService.Fill((ProblemCustomNotificationAttachment)this);
				}

				return fileData;
			}
			set
			{
				VerifyIsEditable();
				byte[] newValue = value;

				if (IsLoading)
				{
					this.LoadSpan.FileData.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Arrays compare by reference. A new array with the same bytes marks Dirty,
					// while editing the current array in place never does.
					if ((this.LoadSpan.FileData.State == LoadSpanState.NotLoaded) || (this.fileData != newValue))
					{
						this.LoadSpan.FileData.SetState(LoadSpanState.Dirty);
					}
				}

				this.fileData = newValue;
			}
		}

		protected Guid guid = Guid.Empty;
		/// <summary>
		/// This is the Guid property of this instance.
		/// </summary>
		public virtual Guid Guid
		{
			get
			{
				// Lazy Loading
				if ((!IsLoading) && (!IsNew) && this.LoadSpan.Guid.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.Guid.Load)
					{
						LogLazyLoad();
						this.loadSpan.Guid.Load = true;
					}
					ProblemCustomNotificationAttachmentService.Fill((ProblemCustomNotificationAttachment)this);
				}

				return guid;
			}
			set
			{
				VerifyIsEditable();
				Guid newValue = value;

				if (IsLoading)
				{
					this.LoadSpan.Guid.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if ((this.LoadSpan.Guid.State == LoadSpanState.NotLoaded) || (this.guid != newValue))
					{
						this.LoadSpan.Guid.SetState(LoadSpanState.Dirty);
					}
				}

				this.guid = newValue;
			}
		}

		/// <summary>
		/// This method allows us to set the load span for this object directly.
		/// </summary>
		/// <param name="loadSpan">The load span to set this to.</param>
		internal void SetLoadSpan(ProblemCustomNotificationAttachmentLoadSpan loadSpan)
		{
			// Keeps the given instance itself, so later state changes are seen by whoever else
			// holds it.
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

		#endregion

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }
	}
}
