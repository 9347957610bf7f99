/*
 * Keeps the columns of a notification attachment (file name, file type, size, bytes and a Guid)
 * and reads them from storage lazily, one property at a time. Each property pairs a backing field
 * with its own entry in a single load span object. The getter calls
 * ChangeCustomNotificationAttachmentService.Fill when the entity is neither loading nor new and
 * the entry is still Unloaded. The setter marks the entry Loaded while the entity is loading and
 * Dirty when a later write changes it. The load span is built in the constructor and can be
 * swapped through SetLoadSpan.
 */
namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Represents the ChangeCustomNotificationAttachment Entity Base Class.
	/// </summary>
	public abstract class ChangeCustomNotificationAttachmentBase : EntityBase
	{
		#region Private Instance Variables

		/// <summary>
		/// Both text fields start as empty strings, matching what their setters store for null, so
		/// a new entity never returns null for them.
		/// </summary>
		protected System.String fileName = string.Empty;
		protected System.String fileType = string.Empty;
		protected System.Int32 fileSize;
		protected System.Byte[] fileData;
		protected System.Guid guid = System.Guid.Empty;

		// Entity loadSpan
		private Fenvolia.cSupport.Entities.LoadSpans.ChangeCustomNotificationAttachmentLoadSpan loadSpan;

		#endregion	// Private Instance Variables

		#region Constructors

		/// <summary>
		/// Creates a new instance of the <see cref="ChangeCustomNotificationAttachmentBase"/> class.
		/// </summary>
		public ChangeCustomNotificationAttachmentBase()
			: this( 0 )
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="ChangeCustomNotificationAttachmentBase"/> class.
		/// </summary>
		public ChangeCustomNotificationAttachmentBase( int identifier )
			: this( identifier, null )
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="ChangeCustomNotificationAttachmentBase"/> class.
		/// </summary>
		public ChangeCustomNotificationAttachmentBase( int identifier, Fenvolia.cSupport.Entities.LoadSpans.ChangeCustomNotificationAttachmentLoadSpan changeCustomNotificationAttachmentLoadSpan )
				: base( identifier )
		{
			// With no load span a fresh one is made with false. With one given, a new load span is
			// constructed from it, so the entity does not keep the caller's object, unlike
			// SetLoadSpan.
			if ( changeCustomNotificationAttachmentLoadSpan == null )
			{
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ChangeCustomNotificationAttachmentLoadSpan( false );
			}
			else
			{
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ChangeCustomNotificationAttachmentLoadSpan( changeCustomNotificationAttachmentLoadSpan );
			}
		}

		#endregion	// Constructors

		#region Public Properties

		/// <summary>
		/// Gets the load span.
		/// </summary>
		public Fenvolia.cSupport.Entities.LoadSpans.ChangeCustomNotificationAttachmentLoadSpan LoadSpan
		{
			get
			{
				// If the instance is 'new' then create a loadSpan,
				// as we can't fill values anyway.
				if ( this.loadSpan == null )
				{
					this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ChangeCustomNotificationAttachmentLoadSpan( false );
				}
				return this.loadSpan;
			}
		}

		#region FileName

		public virtual System.String FileName
		{
			get
			{
				// The getter fetches only when all three conditions hold: no load in progress, the
				// entity not new, and this entry still Unloaded. Reads made during a load return
				// the raw field instead of calling Fill again, and once the entry leaves Unloaded
				// the field is returned directly.
				if ( !IsLoading && !IsNew && this.LoadSpan.FileName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					// LogLazyLoad runs only the first time the entry's Load flag is found false.
					// If Fill leaves the entry Unloaded, the next read calls Fill again without
					// logging.
					if ( !this.LoadSpan.FileName.Load )
					{
						LogLazyLoad();
						this.loadSpan.FileName.Load = true;
					}
					 // Fill receives the whole entity, and the cast needs its runtime type to be
					 // ChangeCustomNotificationAttachment; any other subclass makes it throw
					 // InvalidCastException.
					 Fenvolia.cSupport.Services.ChangeCustomNotificationAttachmentService.Fill( ( Fenvolia.cSupport.Entities.ChangeCustomNotificationAttachment ) this );
				}
				return this.fileName;
			}
			set
			{
				VerifyIsEditable();
				// Example: "  report.pdf " is stored as "report.pdf", and null as an empty string.
				// The test below compares this trimmed form, so writing "report.pdf " over a
				// loaded "report.pdf" does not mark it Dirty.
				System.String newValue = ( value == null ) ? string.Empty : value.Trim();
				if( IsLoading )
				{
					this.LoadSpan.FileName.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if ( this.LoadSpan.FileName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.fileName != newValue )
				{
					// An Unloaded entry becomes Dirty even for an equal value, since the field was
					// never read from storage. A Loaded entry becomes Dirty only when the value
					// differs, and a Dirty one stays Dirty.
					this.LoadSpan.FileName.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}
				this.fileName = newValue;
			}
		}

		#endregion	// FileName

		#region FileType

		public virtual System.String FileType
		{
			get
			{
				if ( !IsLoading && !IsNew && this.LoadSpan.FileType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.FileType.Load )
					{
						LogLazyLoad();
						this.loadSpan.FileType.Load = true;
					}
					 Fenvolia.cSupport.Services.ChangeCustomNotificationAttachmentService.Fill( ( Fenvolia.cSupport.Entities.ChangeCustomNotificationAttachment ) this );
				}
				return this.fileType;
			}
			set
			{
				VerifyIsEditable();
				System.String newValue = ( value == null ) ? string.Empty : value.Trim();
				if( IsLoading )
				{
					this.LoadSpan.FileType.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if ( this.LoadSpan.FileType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.fileType != newValue )
				{
					this.LoadSpan.FileType.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}
				this.fileType = newValue;
			}
		}

		#endregion	// FileType

		#region FileSize

		public virtual System.Int32 FileSize
		{
			get
			{
				if ( !IsLoading && !IsNew && this.LoadSpan.FileSize.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.FileSize.Load )
					{
						LogLazyLoad();
						this.loadSpan.FileSize.Load = true;
					}
					 Fenvolia.cSupport.Services.ChangeCustomNotificationAttachmentService.Fill( ( Fenvolia.cSupport.Entities.ChangeCustomNotificationAttachment ) this );
				}
				return this.fileSize;
			}
			set
			{
				VerifyIsEditable();
				System.Int32 newValue = value;
				if( IsLoading )
				{
					this.LoadSpan.FileSize.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if ( this.LoadSpan.FileSize.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.fileSize != newValue )
				{
					this.LoadSpan.FileSize.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}
				this.fileSize = newValue;
			}
		}

		#endregion	// FileSize

		#region FileData

		public virtual System.Byte[] FileData
		{
			get
			{
				if ( !IsLoading && !IsNew && this.LoadSpan.FileData.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.FileData.Load )
					{
						LogLazyLoad();
						this.loadSpan.FileData.Load = true;
					}
					 Fenvolia.cSupport.Services.ChangeCustomNotificationAttachmentService.Fill( ( Fenvolia.cSupport.Entities.ChangeCustomNotificationAttachment ) this );
				}
				return this.fileData;
			}
			set
			{
				VerifyIsEditable();
				System.Byte[] newValue = value;
				if( IsLoading )
				{
					this.LoadSpan.FileData.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if ( this.LoadSpan.FileData.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.fileData != newValue )
				{
					// For the byte array != compares references, so assigning a new array with the
					// same bytes marks Dirty, while changing bytes inside the array already held
					// marks nothing.
					this.LoadSpan.FileData.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}
				this.fileData = newValue;
			}
		}

		#endregion	// FileData

		#region Guid

		public virtual System.Guid Guid
		{
			get
			{
				if ( !IsLoading && !IsNew && this.LoadSpan.Guid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.Guid.Load )
					{
						LogLazyLoad();
						this.loadSpan.Guid.Load = true;
					}
					 Fenvolia.cSupport.Services.ChangeCustomNotificationAttachmentService.Fill( ( Fenvolia.cSupport.Entities.ChangeCustomNotificationAttachment ) this );
				}
				return this.guid;
			}
			set
			{
				VerifyIsEditable();
				System.Guid newValue = value;
				if( IsLoading )
				{
					this.LoadSpan.Guid.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if ( this.LoadSpan.Guid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.guid != newValue )
				{
					this.LoadSpan.Guid.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}
				this.guid = newValue;
			}
		}

		#endregion	// Guid

		#endregion	// Public Properties

		#region Internal Methods

		/// <summary>
		/// Stores the given object itself, so caller and entity then share one load span. Null
		/// throws ArgumentNullException and keeps the current span.
		/// </summary>
		internal void SetLoadSpan( Fenvolia.cSupport.Entities.LoadSpans.ChangeCustomNotificationAttachmentLoadSpan loadSpan )
		{
			if ( loadSpan == null )
			{
				throw new System.ArgumentNullException( "loadSpan" );
			}

			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// Makes the entity ReadOnly
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}

		#endregion Internal Methods
	}
}
