/*
 * Base for a change template attachment whose five fields load on demand. A getter on a saved
 * entity whose field state is Unknown marks that field for loading, logs the lazy load the first
 * time, and calls ChangeTemplateAttachmentService.Fill. Setters mark a field Loaded while
 * IsLoading is on; otherwise they mark it Dirty when it was Unknown or has changed. The per-field
 * state lives in the load span, which the constructors always create and SetLoadSpan can replace.
 */
using System;
using Fenvolia;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Base for attachments stored on a change template. Each field loads on first read through
	/// ChangeTemplateAttachmentService.Fill and tracks its load state in the load span.
	/// </summary>
	public abstract class ChangeTemplateAttachmentBase : EntityBase
	{

		#region Constructors

		public ChangeTemplateAttachmentBase() : this(0)
		{ }

		public ChangeTemplateAttachmentBase(int identifier) : this(identifier, null)
		{ }

		public ChangeTemplateAttachmentBase(int identifier, ChangeTemplateAttachmentLoadSpan changeTemplateAttachmentLoadSpan) : base(identifier)
		{
			// A null span is replaced by one built with false; a given span is passed to the
			// ChangeTemplateAttachmentLoadSpan constructor rather than stored.
			if (changeTemplateAttachmentLoadSpan == null)
			{
                this.loadSpan = new ChangeTemplateAttachmentLoadSpan(false);
			}
			else
			{
                this.loadSpan = new ChangeTemplateAttachmentLoadSpan(changeTemplateAttachmentLoadSpan);
			}
		}

		#endregion


		/// <summary>
		/// Gets the ILoadSpan for this class.
		/// </summary>
		public ChangeTemplateAttachmentLoadSpan LoadSpan
		  { get { if (loadSpan == null)
		  {
		   loadSpan = new ChangeTemplateAttachmentLoadSpan(false);
		  }
		  return loadSpan; }
		  }

		#region Field definitions

		protected string fileName = string.Empty;
		protected string fileType = string.Empty;
		protected int fileSize;
		protected byte[] fileData;
		protected System.Guid guid = System.Guid.Empty;
		private ChangeTemplateAttachmentLoadSpan loadSpan;

		#endregion
		#region Properties

		/// <summary>
		/// <para>not nullable.</para>
		/// </summary>
		public virtual string FileName
		{
			get
			{
				// Example: reading a saved attachment outside loading while FileName is still
				// Unknown goes to Fill. A new attachment, one being loaded, or one whose FileName
				// is Loaded or Dirty returns the field as it stands.
				if (!IsLoading && !IsNew && LoadSpan.FileName.State == LoadSpanState.Unknown)
				{
					if (!LoadSpan.FileName.Load)
					{
						// LogLazyLoad runs only while Load is still false, and Load is then set,
						// so each field is logged once until Load is cleared again.
						this.LogLazyLoad();
						this.loadSpan.FileName.Load = true;
					}
					// If Fill leaves FileName Unknown, every read calls Fill again.
					ChangeTemplateAttachmentService.Fill((ChangeTemplateAttachment)this);
				}
				return this.fileName;
			}
			set
			{
				VerifyIsEditable();
				// Null becomes empty and whitespace is trimmed, so "  plan.doc " is stored as
				// "plan.doc".
				string newValue = value == null ? string.Empty : value.Trim();
				// During loading the field becomes Loaded. Otherwise a field still Unknown is
				// always marked Dirty, since its stored value isn't known. A Loaded field goes
				// Dirty only when the value differs, so setting "a" over a loaded "a" leaves it
				// Loaded.
				if (IsLoading)
				{
					LoadSpan.FileName.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.FileName.State == LoadSpanState.Unknown || this.fileName != newValue)
				{
	    			LoadSpan.FileName.SetState(LoadSpanState.Dirty);
				}
				this.fileName = newValue;
			}
		}

		public virtual string FileType
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.FileType.State == LoadSpanState.Unknown)
				{
					if (!LoadSpan.FileType.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.FileType.Load = true;
					}
					ChangeTemplateAttachmentService.Fill((ChangeTemplateAttachment)this);
				}
				return this.fileType;
			}
			set
			{
				VerifyIsEditable();
				string newValue = value == null ? string.Empty : value.Trim();
				if (IsLoading)
				{
					LoadSpan.FileType.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.FileType.State == LoadSpanState.Unknown || this.fileType != newValue)
				{
	    			LoadSpan.FileType.SetState(LoadSpanState.Dirty);
				}
				this.fileType = newValue;
			}
		}

		public virtual int FileSize
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.FileSize.State == LoadSpanState.Unknown)
				{
					if (!LoadSpan.FileSize.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.FileSize.Load = true;
					}
					ChangeTemplateAttachmentService.Fill((ChangeTemplateAttachment)this);
				}
				return this.fileSize;
			}
			set
			{
				VerifyIsEditable();
				int newValue = value;
				if (IsLoading)
				{
					LoadSpan.FileSize.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.FileSize.State == LoadSpanState.Unknown || this.fileSize != newValue)
				{
	    			LoadSpan.FileSize.SetState(LoadSpanState.Dirty);
				}
				this.fileSize = newValue;
			}
		}

		public virtual byte[] FileData
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.FileData.State == LoadSpanState.Unknown)
				{
					if (!LoadSpan.FileData.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.FileData.Load = true;
					}
					ChangeTemplateAttachmentService.Fill((ChangeTemplateAttachment)this);
				}
				return this.fileData;
			}
			set
			{
				VerifyIsEditable();
				byte[] newValue = value;
				if (IsLoading)
				{
					LoadSpan.FileData.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.FileData.State == LoadSpanState.Unknown || this.fileData != newValue)
				{
	    			// Arrays compare by reference, so a new array holding the same bytes still
	    			// marks FileData Dirty.
	    			LoadSpan.FileData.SetState(LoadSpanState.Dirty);
				}
				this.fileData = newValue;
			}
		}

		/// <summary>
		/// <para>not nullable.</para>
		/// </summary>
		public virtual System.Guid Guid
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Guid.State == LoadSpanState.Unknown)
				{
					if (!LoadSpan.Guid.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Guid.Load = true;
					}
					ChangeTemplateAttachmentService.Fill((ChangeTemplateAttachment)this);
				}
				return this.guid;
			}
			set
			{
				VerifyIsEditable();
				System.Guid newValue = value;
				if (IsLoading)
				{
					LoadSpan.Guid.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.Guid.State == LoadSpanState.Unknown || this.guid != newValue)
				{
	    			// Guids compare by value, so setting an equal Guid on a loaded field leaves it
	    			// Loaded.
	    			LoadSpan.Guid.SetState(LoadSpanState.Dirty);
				}
				this.guid = newValue;
			}
		}

		#endregion

		#region Methods

		internal void SetLoadSpan(ChangeTemplateAttachmentLoadSpan loadSpan)
		{
			// Unlike the constructors, this refuses a null span and stores the given span as it
			// is.
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
        #endregion
		
	}
}
