/*
 * Base of the custom change type entity, holding its label, end-user label, change type,
 * pending-deletion flag and position, each tracked in a CustomChangeTypeLoadSpan. The span records
 * for each property whether it was requested and whether it is NotLoaded, Loaded or Dirty. Getters
 * on a saved entity outside loading call CustomChangeTypeService.Fill while their entry is
 * NotLoaded. Setters check editability, then mark the entry Loaded while loading, or Dirty when it
 * was unloaded or the value changed.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Generated
{
	public abstract class CustomChangeTypeBase : EntityBase
	{
		protected string label = string.Empty;
		protected string eudLabel = string.Empty;
		/// <summary>
		/// Type starts as default(ChangeType), the zero value of the enum.
		/// </summary>
		protected ChangeType type = default( ChangeType );
		protected bool pendingDeletion = false;
		protected int position = 0;

		private CustomChangeTypeLoadSpan loadSpan;

		public CustomChangeTypeBase()
			: this( 0 )
		{
		}

		public CustomChangeTypeBase( int identifier )
			: this( identifier, null )
		{
		}

		/// <summary>
		/// A supplied load span is passed to the CustomChangeTypeLoadSpan constructor to build this
		/// entity's own instance instead of being stored directly, unlike SetLoadSpan; null gives a
		/// fresh span built with false.
		/// </summary>
		public CustomChangeTypeBase( int identifier, CustomChangeTypeLoadSpan customChangeTypeLoadSpan )
			: base( identifier )
		{
			if ( customChangeTypeLoadSpan == null )
			{
				this.loadSpan = new CustomChangeTypeLoadSpan( false );
			}
			else
			{
				this.loadSpan = new CustomChangeTypeLoadSpan( customChangeTypeLoadSpan );
			}
		}

		public CustomChangeTypeLoadSpan LoadSpan
		{
			get
			{
				// Rebuilds a span if the field is null, so the property never returns null.
				if ( this.loadSpan == null )
				{
					this.loadSpan = new CustomChangeTypeLoadSpan( false );
				}
				return this.loadSpan;
			}
		}

		public virtual bool PendingDeletion
		{
			get
			{
				if ( ( !IsLoading ) &&
					( !IsNew ) &&
					( this.LoadSpan.PendingDeletion.State == LoadSpanState.NotLoaded ) )
				{
					// Fill runs whether or not Load was already set; the flag only decides whether
					// this access is logged as a lazy load.
					if ( !this.LoadSpan.PendingDeletion.Load )
					{
						LogLazyLoad();
						this.loadSpan.PendingDeletion.Load = true;
					}
					// The cast to CustomChangeType needs every instance of this base to be that
					// subclass.
					cSupport.Services.CustomChangeTypeService.Fill( ( CustomChangeType ) this );
				}
				return pendingDeletion;
			}
			set
			{
				VerifyIsEditable();
				bool newValue = value;
				if ( IsLoading )
				{
					this.LoadSpan.PendingDeletion.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if
					( ( this.LoadSpan.PendingDeletion.State == LoadSpanState.NotLoaded ) ||
					 ( this.pendingDeletion != newValue ) )
				{
					this.LoadSpan.PendingDeletion.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}

				this.pendingDeletion = newValue;
			}
		}

		public virtual string Label
		{
			get
			{
				if ( ( !IsLoading ) &&
					( !IsNew ) &&
					( this.LoadSpan.Label.State == LoadSpanState.NotLoaded ) )
				{
					if ( !this.LoadSpan.Label.Load )
					{
						LogLazyLoad();
						this.loadSpan.Label.Load = true;
					}
					cSupport.Services.CustomChangeTypeService.Fill( ( CustomChangeType ) this );
				}
				return label;
			}
			set
			{
				VerifyIsEditable();
				// Null becomes an empty string and other text is trimmed, so "  Minor " is stored
				// and compared as "Minor".
				string newValue = value == null ? string.Empty : value.Trim();
				// Example: with Label loaded as "Minor", assigning " Minor" trims to an equal
				// value and leaves the state Loaded, while "Major" makes it Dirty; on a NotLoaded
				// entry any assignment makes it Dirty.
				if ( IsLoading )
				{
					this.LoadSpan.Label.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if
					( ( this.LoadSpan.Label.State == LoadSpanState.NotLoaded ) ||
					 ( this.label != newValue ) )
				{
					this.LoadSpan.Label.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}

				this.label = newValue;
			}
		}

		public virtual int Position
		{
			get
			{
				if ( ( !IsLoading ) &&
					( !IsNew ) &&
					( this.LoadSpan.Position.State == LoadSpanState.NotLoaded ) )
				{
					if ( !this.LoadSpan.Position.Load )
					{
						LogLazyLoad();
						this.loadSpan.Position.Load = true;
					}
					cSupport.Services.CustomChangeTypeService.Fill( ( CustomChangeType ) this );
				}
				return position;
			}
			set
			{
				VerifyIsEditable();
				int newValue = value;
				if ( IsLoading )
				{
					this.LoadSpan.Position.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if
					( ( this.LoadSpan.Position.State == LoadSpanState.NotLoaded ) ||
					 ( this.position != newValue ) )
				{
					this.LoadSpan.Position.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}

				this.position = newValue;
			}
		}

		public virtual string EudLabel
		{
			get
			{
				if ( ( !IsLoading ) &&
					( !IsNew ) &&
					( this.LoadSpan.EudLabel.State == LoadSpanState.NotLoaded ) )
				{
					if ( !this.LoadSpan.EudLabel.Load )
					{
						LogLazyLoad();
						this.loadSpan.EudLabel.Load = true;
					}
					cSupport.Services.CustomChangeTypeService.Fill( ( CustomChangeType ) this );
				}
				return eudLabel;
			}
			set
			{
				VerifyIsEditable();
				string newValue = value == null ? string.Empty : value.Trim();
				if ( IsLoading )
				{
					this.LoadSpan.EudLabel.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if
					( ( this.LoadSpan.EudLabel.State == LoadSpanState.NotLoaded ) ||
					 ( this.eudLabel != newValue ) )
				{
					this.LoadSpan.EudLabel.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}

				this.eudLabel = newValue;
			}
		}

		public virtual ChangeType Type
		{
			get
			{
				if ( ( !IsLoading ) &&
					( !IsNew ) &&
					( this.LoadSpan.Type.State == LoadSpanState.NotLoaded ) )
				{
					if ( !this.LoadSpan.Type.Load )
					{
						LogLazyLoad();
						this.loadSpan.Type.Load = true;
					}
					cSupport.Services.CustomChangeTypeService.Fill( ( CustomChangeType ) this );
				}
				return type;
			}
			set
			{
				VerifyIsEditable();
				ChangeType newValue = value;
				if ( IsLoading )
				{
					this.LoadSpan.Type.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if
					( ( this.LoadSpan.Type.State == LoadSpanState.NotLoaded ) ||
					 ( this.type != newValue ) )
				{
					this.LoadSpan.Type.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}

				this.type = newValue;
			}
		}

		/// <summary>
		/// Unlike the constructors, stores the given span itself, so this entity shares that span's
		/// state with the caller; null is rejected with ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan( Fenvolia.cSupport.Entities.LoadSpans.CustomChangeTypeLoadSpan loadSpan )
		{
			if ( loadSpan == null )
			{
				throw new System.ArgumentNullException( "loadSpan" );
			}
			this.loadSpan = loadSpan;
		}

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
	}
}
