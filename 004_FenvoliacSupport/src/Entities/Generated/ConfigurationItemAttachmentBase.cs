/*
 * Holds an attachment's file name, type, size, bytes and GUID, each loaded lazily and tracked
 * through its own state in a ConfigurationItemAttachmentLoadSpan. A getter on a saved entity
 * outside loading calls ConfigurationItemAttachmentService.Fill when its field is Unloaded; a
 * setter checks editability, then records Loaded during loading or Dirty on an actual change. Fill
 * receives the entity cast to ConfigurationItemAttachment, so the lazy path needs an instance of
 * that concrete type.
 */
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using System;

namespace Fenvolia.cSupport.Entities.Generated
{
	public abstract class ConfigurationItemAttachmentBase : EntityBase
	{
		#region FileName
		
		protected String fileName = String.Empty;
		
		#endregion
		
		#region FileType
		
		protected String fileType = String.Empty;
		
		#endregion
		
		#region FileSize
		
		protected Int32 fileSize;
		
		#endregion
		
		#region FileData
		
		protected Byte[] fileData;
		
		#endregion
		
		#region LoadSpan
		
		/// <summary>
		/// Set by the constructor, by SetLoadSpan, or on demand by LoadSpan; the getters write Load
		/// flags straight to this field after LoadSpan has made sure it exists.
		/// </summary>
		private ConfigurationItemAttachmentLoadSpan loadSpan;
		#endregion
		
		public ConfigurationItemAttachmentBase() : this(0)
		{ }
		
		public ConfigurationItemAttachmentBase(Int32 identifier) : this(identifier, null)
		{ }
		/// <summary>
		/// A null span is replaced by a fresh ConfigurationItemAttachmentLoadSpan(false); a given
		/// span is passed to a new span's constructor rather than stored, so the caller's object is
		/// not the one this entity changes.
		/// </summary>
		public ConfigurationItemAttachmentBase(Int32 identifier, ConfigurationItemAttachmentLoadSpan configurationItemAttachmentLoadSpan) : base(identifier)
		{
			if (configurationItemAttachmentLoadSpan == null)
			{
				this.loadSpan = new ConfigurationItemAttachmentLoadSpan(false);
			}
			else
			{
				this.loadSpan = new ConfigurationItemAttachmentLoadSpan(configurationItemAttachmentLoadSpan);
			}
		}

		/// <summary>
		///   The <see cref="Guid"/> property stores a globally unique
		///   identifier.
		///</summary>
		protected System.Guid guid = System.Guid.Empty;

		/// <summary>
		/// Recreates the span if the field is ever null, so the getters and setters can use it
		/// without a null check.
		/// </summary>
		public ConfigurationItemAttachmentLoadSpan LoadSpan
		{
			get
			{
				if (loadSpan == null)
				{
					loadSpan = new ConfigurationItemAttachmentLoadSpan(false);
				}

				return loadSpan;
			}
		}
		
		#region FileName
		
		public virtual String FileName
		{
			get
			{
				// The lazy load is skipped while loading and for new entities; Load is set to true
				// before Fill, and LogLazyLoad is called only when that flag was not yet set.
				if (!IsLoading
					&& !IsNew
					&& LoadSpan.FileName.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.FileName.Load)
					{
						LogLazyLoad();
						this.loadSpan.FileName.Load = true;
					}

				    ConfigurationItemAttachmentService.Fill((ConfigurationItemAttachment)this);
				}

				return fileName;
			}
			set
			{
				VerifyIsEditable();

				// Null becomes an empty string and other values are trimmed before the comparison,
				// so assigning "a.txt " over a loaded "a.txt" is not a change and leaves the state
				// as it was.
				String newValue = (value == null ? String.Empty : value.Trim());
				if (IsLoading)
				{
					LoadSpan.FileName.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.FileName.State == LoadSpanState.Unloaded
					|| fileName != newValue)
				{
					LoadSpan.FileName.SetState(LoadSpanState.Dirty);
				}

				fileName = newValue;
			}
		}
		
		#endregion
		
		#region FileType
		
		public virtual String FileType
		{
			get
			{
				if (!IsLoading
					&& !IsNew
					&& LoadSpan.FileType.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.FileType.Load)
					{
						LogLazyLoad();
						this.loadSpan.FileType.Load = true;
					}

				    ConfigurationItemAttachmentService.Fill((ConfigurationItemAttachment)this);
				}

				return fileType;
			}
			set
			{
				VerifyIsEditable();

				// Same null-to-empty and trimming rule as FileName before the change check.
				String newValue = (value == null ? String.Empty : value.Trim());
				if (IsLoading)
				{
					LoadSpan.FileType.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.FileType.State == LoadSpanState.Unloaded
					|| fileType != newValue)
				{
					LoadSpan.FileType.SetState(LoadSpanState.Dirty);
				}

				fileType = newValue;
			}
		}
		
		#endregion
		
		#region FileSize
		
		public virtual Int32 FileSize
		{
			get
			{
				if (!IsLoading
					&& !IsNew
					&& LoadSpan.FileSize.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.FileSize.Load)
					{
						LogLazyLoad();
						this.loadSpan.FileSize.Load = true;
					}

				    ConfigurationItemAttachmentService.Fill((ConfigurationItemAttachment)this);
				}

				return fileSize;
			}
			set
			{
				VerifyIsEditable();

				Int32 newValue = value;
				if (IsLoading)
				{
					LoadSpan.FileSize.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.FileSize.State == LoadSpanState.Unloaded
					|| fileSize != newValue)
				{
					LoadSpan.FileSize.SetState(LoadSpanState.Dirty);
				}

				fileSize = newValue;
			}
		}
		
		#endregion
		
		#region FileData
		
		public virtual Byte[] FileData
		{
			get
			{
				if (!IsLoading
					&& !IsNew
					&& LoadSpan.FileData.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.FileData.Load)
					{
						LogLazyLoad();
						this.loadSpan.FileData.Load = true;
					}

				    ConfigurationItemAttachmentService.Fill((ConfigurationItemAttachment)this);
				}

				return fileData;
			}
			set
			{
				VerifyIsEditable();

				Byte[] newValue = value;
				// The byte arrays are compared by reference, so assigning a new array with
				// identical contents still marks the field Dirty.
				if (IsLoading)
				{
					LoadSpan.FileData.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.FileData.State == LoadSpanState.Unloaded
					|| fileData != newValue)
				{
					LoadSpan.FileData.SetState(LoadSpanState.Dirty);
				}

				fileData = newValue;
			}
		}
		
		#endregion

		/// <summary>
		/// Starts as Guid.Empty from the field initializer and follows the same lazy-load and
		/// change rules as the file fields.
		/// </summary>
		public virtual System.Guid Guid
		{
			get
			{
				if (!IsLoading
					&& !IsNew
					&& LoadSpan.Guid.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.Guid.Load)
					{
						LogLazyLoad();
						this.loadSpan.Guid.Load = true;
					}

				    ConfigurationItemAttachmentService.Fill((ConfigurationItemAttachment)this);
				}

				return guid;
			}
			set
			{
				VerifyIsEditable();

				System.Guid newValue = value;
				if (IsLoading)
				{
					LoadSpan.Guid.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.Guid.State == LoadSpanState.Unloaded
					|| guid != newValue)
				{
					LoadSpan.Guid.SetState(LoadSpanState.Dirty);
				}

				guid = newValue;
			}
		}

		/// <summary>
		/// Unlike the constructor, this stores the given span object itself; null is rejected with
		/// ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(ConfigurationItemAttachmentLoadSpan loadSpan)
		{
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
	}
}
