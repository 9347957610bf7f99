/*
 * Defines the abstract attachment entity, whose file name, type, size, data and Guid each load
 * lazily and track their own change state. Each property getter calls
 * ConfigurationItemCustomNotificationAttachmentService.Fill to populate the instance when the
 * entity is neither loading nor new and that field's load span state is NotLoaded. Each setter
 * first checks that the entity is editable. It then marks the field Loaded while the entity is
 * loading, or Dirty when the value changes or was never loaded. The per-instance load span is the
 * state these properties share with the service.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Generated
{


public abstract class ConfigurationItemCustomNotificationAttachmentBase : EntityBase
{
	public ConfigurationItemCustomNotificationAttachmentBase() : this(0)
	{
	}

	public ConfigurationItemCustomNotificationAttachmentBase(int identifier) : this(identifier, null)
	{
	}

	/// <summary>
	/// A supplied load span is not stored as is; a new one is constructed from it, while null gives
	/// a default span built with false.
	/// </summary>
	public ConfigurationItemCustomNotificationAttachmentBase(int identifier, ConfigurationItemCustomNotificationAttachmentLoadSpan configurationItemCustomNotificationAttachmentLoadSpan) : base(identifier)
	{
		if (configurationItemCustomNotificationAttachmentLoadSpan == null)
		{
			loadSpan = new ConfigurationItemCustomNotificationAttachmentLoadSpan(false);
		}
		else
		{
			loadSpan = new ConfigurationItemCustomNotificationAttachmentLoadSpan(configurationItemCustomNotificationAttachmentLoadSpan);
		}
	}

	private ConfigurationItemCustomNotificationAttachmentLoadSpan loadSpan;
	public ConfigurationItemCustomNotificationAttachmentLoadSpan LoadSpan
	{
		get
		{
			if (loadSpan == null)
			{
				loadSpan = new ConfigurationItemCustomNotificationAttachmentLoadSpan(false);
			}
			return loadSpan;
		}
	}

	protected string fileName = string.Empty;
	public virtual string FileName
	{
		get
		{
			// The check runs on every read, so Fill is called again each time until this field's
			// state leaves NotLoaded; new or loading entities just return the stored value.
			if (!IsLoading && !IsNew && LoadSpan.FileName.State == LoadSpanState.NotLoaded)
			{
				// Only the first lazy read of this field logs and sets its Load flag; later reads
				// skip both. The field is used directly below because LoadSpan has just made sure
				// it is non-null.
				if (!LoadSpan.FileName.Load)
				{
					LogLazyLoad();
					loadSpan.FileName.Load = true;
				}
				// The cast needs the runtime type to be
				// ConfigurationItemCustomNotificationAttachment, otherwise it throws
				// InvalidCastException.
				ConfigurationItemCustomNotificationAttachmentService.Fill((ConfigurationItemCustomNotificationAttachment)this);
			}
			return fileName;
		}
		set
		{
			VerifyIsEditable();
			// Null becomes empty and the text is trimmed before the comparison, so assigning "
			// a.pdf " over a loaded "a.pdf" leaves the state unchanged.
			string text = value == null ? string.Empty : value.Trim();
			if (IsLoading)
			{
				LoadSpan.FileName.SetState(LoadSpanState.Loaded);
			}
			else if (LoadSpan.FileName.State == LoadSpanState.NotLoaded || fileName != text)
			{
				// A field still NotLoaded becomes Dirty on any assignment, even one equal to the
				// default empty string.
				LoadSpan.FileName.SetState(LoadSpanState.Dirty);
			}
			fileName = text;
		}
	}

	protected string fileType = string.Empty;
	public virtual string FileType
	{
		get
		{
			if (!IsLoading && !IsNew && LoadSpan.FileType.State == LoadSpanState.NotLoaded)
			{
				if (!LoadSpan.FileType.Load)
				{
					LogLazyLoad();
					loadSpan.FileType.Load = true;
				}
				ConfigurationItemCustomNotificationAttachmentService.Fill((ConfigurationItemCustomNotificationAttachment)this);
			}
			return fileType;
		}
		set
		{
			VerifyIsEditable();
			string text = value == null ? string.Empty : value.Trim();
			if (IsLoading)
			{
				LoadSpan.FileType.SetState(LoadSpanState.Loaded);
			}
			else if (LoadSpan.FileType.State == LoadSpanState.NotLoaded || fileType != text)
			{
				LoadSpan.FileType.SetState(LoadSpanState.Dirty);
			}
			fileType = text;
		}
	}

	protected int fileSize = 0;
	public virtual int FileSize
	{
		get
		{
			if (!IsLoading && !IsNew && LoadSpan.FileSize.State == LoadSpanState.NotLoaded)
			{
				if (!LoadSpan.FileSize.Load)
				{
					LogLazyLoad();
					loadSpan.FileSize.Load = true;
				}
				ConfigurationItemCustomNotificationAttachmentService.Fill((ConfigurationItemCustomNotificationAttachment)this);
			}
			return fileSize;
		}
		set
		{
			VerifyIsEditable();
			int num = value;
			if (IsLoading)
			{
				LoadSpan.FileSize.SetState(LoadSpanState.Loaded);
			}
			else if (LoadSpan.FileSize.State == LoadSpanState.NotLoaded || fileSize != num)
			{
				LoadSpan.FileSize.SetState(LoadSpanState.Dirty);
			}
			fileSize = num;
		}
	}

	protected byte[] fileData = null;
	public virtual byte[] FileData
	{
		get
		{
			if (!IsLoading && !IsNew && LoadSpan.FileData.State == LoadSpanState.NotLoaded)
			{
				if (!LoadSpan.FileData.Load)
				{
					LogLazyLoad();
					loadSpan.FileData.Load = true;
				}
				ConfigurationItemCustomNotificationAttachmentService.Fill((ConfigurationItemCustomNotificationAttachment)this);
			}
			return fileData;
		}
		set
		{
			VerifyIsEditable();
			byte[] array = value;
			if (IsLoading)
			{
				LoadSpan.FileData.SetState(LoadSpanState.Loaded);
			}
			else if (LoadSpan.FileData.State == LoadSpanState.NotLoaded || fileData != array)
			{
				// Arrays compare by reference: a new array with the same bytes marks Dirty, while
				// changing the current array in place does not.
				LoadSpan.FileData.SetState(LoadSpanState.Dirty);
			}
			fileData = array;
		}
	}

	protected Guid guid = Guid.Empty;
	public virtual Guid Guid
	{
		get
		{
			if (!IsLoading && !IsNew && LoadSpan.Guid.State == LoadSpanState.NotLoaded)
			{
				if (!LoadSpan.Guid.Load)
				{
					LogLazyLoad();
					loadSpan.Guid.Load = true;
				}
				ConfigurationItemCustomNotificationAttachmentService.Fill((ConfigurationItemCustomNotificationAttachment)this);
			}
			return guid;
		}
		set
		{
			VerifyIsEditable();
			// The local shadows the field, hence this.guid in the comparison and the store below.
			Guid guid = value;
			if (IsLoading)
			{
				LoadSpan.Guid.SetState(LoadSpanState.Loaded);
			}
			else if (LoadSpan.Guid.State == LoadSpanState.NotLoaded || this.guid != guid)
			{
				LoadSpan.Guid.SetState(LoadSpanState.Dirty);
			}
			this.guid = guid;
		}
	}

	/// <summary>
	/// Unlike the constructor, this stores the given instance itself and rejects null with
	/// ArgumentNullException.
	/// </summary>
	internal void SetLoadSpan(ConfigurationItemCustomNotificationAttachmentLoadSpan loadSpan)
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
