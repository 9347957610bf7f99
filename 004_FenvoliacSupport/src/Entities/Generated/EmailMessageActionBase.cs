/*
 * Base of the email message action entity, holding the action GUID, owning rule identifier, action
 * type and ordering, each tracked in an EmailMessageActionLoadSpan. Getters on a saved entity
 * outside loading call EmailMessageActionService.Fill while their entry is NotLoaded, logging a
 * lazy load the first time the entry is requested. Setters check editability, then record Loaded
 * during loading, or Dirty when the entry was never loaded or the value changed.
 */
using System;

using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Generated
{
	public abstract class EmailMessageActionBase : EntityBase
	{
		/// <summary>
		/// A new action has an empty GUID, rule 0 and ordering 0 until set or filled.
		/// </summary>
		protected Guid actionGuid = Guid.Empty;
		protected int ruleID = 0;
		/// <summary>
		/// The type starts as -1 cast to ActionType, so an action whose type was never set or
		/// loaded reads as that value rather than default(ActionType).
		/// </summary>
		protected ActionType type = ( ActionType ) ( -1 );
		protected int ordering = 0;

		private EmailMessageActionLoadSpan loadSpan;

		public EmailMessageActionBase()
			: this( 0 )
		{
		}

		public EmailMessageActionBase( int identifier )
			: this( identifier, null )
		{
		}

		public EmailMessageActionBase( int identifier, EmailMessageActionLoadSpan emailMessageActionLoadSpan )
			: base( identifier )
		{
			if ( emailMessageActionLoadSpan == null )
			{
				this.loadSpan = new EmailMessageActionLoadSpan( false );
			}
			else
			{
				// Builds this entity's own span from the supplied one; null falls back to a span
				// built with false.
				this.loadSpan = new EmailMessageActionLoadSpan( emailMessageActionLoadSpan );
			}
		}

		public EmailMessageActionLoadSpan LoadSpan
		{
			get
			{
				// Rebuilds a span when the field is null, so the property never returns null.
				if ( this.loadSpan == null )
				{
					this.loadSpan = new EmailMessageActionLoadSpan( false );
				}
				return this.loadSpan;
			}
		}

		public virtual Guid ActionGuid
		{
			get
			{
				if ( ( !IsLoading ) &&
					( !IsNew ) &&
					( this.LoadSpan.ActionGuid.State == LoadSpanState.NotLoaded ) )
				{
					// Load is set before Fill is called; Fill runs even when Load was already
					// true, and only the log is skipped.
					if ( !this.LoadSpan.ActionGuid.Load )
					{
						LogLazyLoad();
						this.loadSpan.ActionGuid.Load = true;
					}
					cSupport.Services.EmailMessageActionService.Fill( ( EmailMessageAction ) this );
				}
				return actionGuid;
			}
			set
			{
				VerifyIsEditable();
				Guid newValue = value;
				if ( IsLoading )
				{
					this.LoadSpan.ActionGuid.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if
					( ( this.LoadSpan.ActionGuid.State == LoadSpanState.NotLoaded ) ||
					 ( this.actionGuid != newValue ) )
				{
					this.LoadSpan.ActionGuid.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}

				this.actionGuid = newValue;
			}
		}

		public virtual int RuleID
		{
			get
			{
				if ( ( !IsLoading ) &&
					( !IsNew ) &&
					( this.LoadSpan.RuleID.State == LoadSpanState.NotLoaded ) )
				{
					if ( !this.LoadSpan.RuleID.Load )
					{
						LogLazyLoad();
						this.loadSpan.RuleID.Load = true;
					}
					cSupport.Services.EmailMessageActionService.Fill( ( EmailMessageAction ) this );
				}
				return ruleID;
			}
			set
			{
				VerifyIsEditable();
				int newValue = value;
				if ( IsLoading )
				{
					this.LoadSpan.RuleID.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if
					( ( this.LoadSpan.RuleID.State == LoadSpanState.NotLoaded ) ||
					 ( this.ruleID != newValue ) )
				{
					this.LoadSpan.RuleID.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}

				this.ruleID = newValue;
			}
		}

		public virtual int Ordering
		{
			get
			{
				if ( ( !IsLoading ) &&
					( !IsNew ) &&
					( this.LoadSpan.Ordering.State == LoadSpanState.NotLoaded ) )
				{
					if ( !this.LoadSpan.Ordering.Load )
					{
						LogLazyLoad();
						this.loadSpan.Ordering.Load = true;
					}
					cSupport.Services.EmailMessageActionService.Fill( ( EmailMessageAction ) this );
				}
				return ordering;
			}
			set
			{
				VerifyIsEditable();
				int newValue = value;
				// Example: Ordering loaded as 3 and set to 3 keeps its state; set to 4 it becomes
				// Dirty; on a NotLoaded entry even 3 marks it Dirty.
				if ( IsLoading )
				{
					this.LoadSpan.Ordering.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if
					( ( this.LoadSpan.Ordering.State == LoadSpanState.NotLoaded ) ||
					 ( this.ordering != newValue ) )
				{
					this.LoadSpan.Ordering.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}

				this.ordering = newValue;
			}
		}

		public virtual ActionType Type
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
					cSupport.Services.EmailMessageActionService.Fill( ( EmailMessageAction ) this );
				}
				return type;
			}
			set
			{
				VerifyIsEditable();
				ActionType newValue = value;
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
		/// Stores the given span itself rather than a new one built from it, and throws
		/// ArgumentNullException for null.
		/// </summary>
		internal void SetLoadSpan( Fenvolia.cSupport.Entities.LoadSpans.EmailMessageActionLoadSpan loadSpan )
		{
			if ( loadSpan == null )
			{
				throw new System.ArgumentNullException( "loadSpan" );
			}
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// Only the base behaviour applies; this entity has no nested entities to make read-only.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
	}
}
