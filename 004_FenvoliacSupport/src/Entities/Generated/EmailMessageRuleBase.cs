/*
 * Holds an email rule's stored name, description, ordering and active flag, loading each on
 * demand. A getter on a persisted rule that is not loading checks its member in the
 * EmailMessageRuleLoadSpan. If that member is NotLoaded, it sets the Load flag and calls
 * EmailMessageRuleService.Fill before returning the field. Setters call VerifyIsEditable. They
 * then mark the member Loaded during IsLoading, or Dirty when it was NotLoaded or its value
 * changed. Strings are trimmed and null stored as empty.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Getters cast this to EmailMessageRule for Fill, so the runtime type must be EmailMessageRule
	/// or derived from it.
	/// </summary>
	public abstract class EmailMessageRuleBase : EntityBase
	{
		//--------------------------------------------------------------------------------------------------
		// Constructors
		//--------------------------------------------------------------------------------------------------

		public EmailMessageRuleBase() : this( default( int ) )
		{
			
		}


		/// <summary>
		/// The null span here becomes a new EmailMessageRuleLoadSpan(false) in the main
		/// constructor.
		/// </summary>
		public EmailMessageRuleBase( Int32 identifier ) : this( identifier, default( EmailMessageRuleLoadSpan ) )
		{
		}

		// Fields
		//--------------------------------------------------------------------------------------------------

		//
		// Fields pertaining to properties
		//

		protected Boolean active;
		/// <summary>
		/// Name and description start empty rather than null, matching the setters.
		/// </summary>
		protected String description = String.Empty;
		protected String name = String.Empty;
		protected Int32 ordering;

		//
		// Other fields
		//

		EmailMessageRuleLoadSpan loadSpan;

		//--------------------------------------------------------------------------------------------------
		// EmailMessageRuleBase( int identifier, EmailMessageRuleLoadSpan emailMessageRuleLoadSpan ) Constructor
		//--------------------------------------------------------------------------------------------------

		public EmailMessageRuleBase( Int32 identifier, EmailMessageRuleLoadSpan emailMessageRuleLoadSpan ) : base( identifier )
		{
			// A non-null span is wrapped in a new object built from it, so the rule never holds
			// the caller's instance.
			if( emailMessageRuleLoadSpan == null )
			{
				loadSpan = new EmailMessageRuleLoadSpan( false );
			}
			else
			{
				loadSpan = new EmailMessageRuleLoadSpan( emailMessageRuleLoadSpan );
			}
		}
		

		//--------------------------------------------------------------------------------------------------
		// LoadSpan Property																	   Non-Nullable
		//--------------------------------------------------------------------------------------------------

		public EmailMessageRuleLoadSpan LoadSpan
		{
			// Rebuilds the span if the field is null, so callers never receive null.
			get
			{
				// load on demand
				if( loadSpan == null )
				{
					loadSpan = new EmailMessageRuleLoadSpan( false );
					return loadSpan;
				}
				else
				{
					return loadSpan;
				}
			}
		}


		public virtual String Name
		{
			get
			{
				// A new rule or one being loaded skips Fill, so its name is returned exactly as
				// last set.
				if( !IsLoading && !IsNew && LoadSpan.Name.State == LoadSpanState.NotLoaded )
				{
					if( ! LoadSpan.Name.Load )
					{
						LogLazyLoad();
						this.loadSpan.Name.Load = true;
					}
					
					Services.EmailMessageRuleService.Fill( ( EmailMessageRule )this );
				}
				else
				{
				}
				return name;
			}
			set
			{
				this.VerifyIsEditable();

				// avoid potentially expensive calls to Equals by doing some optimized checks first
				String newValue = ( value == null ) ? ( String.Empty ).Trim() : value.Trim();

				// Comparison uses the trimmed name, so " Spam " onto a loaded "Spam" changes no
				// state, while null onto a non-empty name marks Dirty.
				if( IsLoading )
				{
					LoadSpan.Name.SetState( LoadSpanState.Loaded );
				}
				else if( LoadSpan.Name.State == LoadSpanState.NotLoaded || name != newValue )
				{
					LoadSpan.Name.SetState( LoadSpanState.Dirty );
				}

				name = newValue;
			}
		}


		public virtual String Description
		{
			get
			{
				// Description lazily fills the same way; ToString in EmailMessageRule reads it
				// together with Name.
				if( !IsLoading && !IsNew && LoadSpan.Description.State == LoadSpanState.NotLoaded )
				{
					if( ! LoadSpan.Description.Load )
					{
						LogLazyLoad();
						this.loadSpan.Description.Load = true;
					}
					
					Services.EmailMessageRuleService.Fill( ( EmailMessageRule )this );
				}
				else
				{
				}
				return description;
			}
			set
			{
				this.VerifyIsEditable();

				// avoid potentially expensive calls to Equals by doing some optimized checks first
				String newValue = ( value == null ) ? ( String.Empty ).Trim() : value.Trim();

				if( IsLoading )
				{
					LoadSpan.Description.SetState( LoadSpanState.Loaded );
				}
				else if( LoadSpan.Description.State == LoadSpanState.NotLoaded || description != newValue )
				{
					LoadSpan.Description.SetState( LoadSpanState.Dirty );
				}

				description = newValue;
			}
		}


		public virtual Int32 Ordering
		{
			get
			{
				// Ordering is stored as given; nothing here keeps it unique or in a range.
				if( !IsLoading && !IsNew && LoadSpan.Ordering.State == LoadSpanState.NotLoaded )
				{
					if( ! LoadSpan.Ordering.Load )
					{
						LogLazyLoad();
						this.loadSpan.Ordering.Load = true;
					}
					
					Services.EmailMessageRuleService.Fill( ( EmailMessageRule )this );
				}
				else
				{
				}
				return ordering;
			}
			set
			{
				this.VerifyIsEditable();

				// avoid potentially expensive calls to Equals by doing some optimized checks first
				Int32 newValue = value;

				if( IsLoading )
				{
					LoadSpan.Ordering.SetState( LoadSpanState.Loaded );
				}
				else if( LoadSpan.Ordering.State == LoadSpanState.NotLoaded || ordering != newValue )
				{
					LoadSpan.Ordering.SetState( LoadSpanState.Dirty );
				}

				ordering = newValue;
			}
		}


		public virtual Boolean Active
		{
			get
			{
				// Returns false if the flag was never set or loaded and no fill applies.
				if( !IsLoading && !IsNew && LoadSpan.Active.State == LoadSpanState.NotLoaded )
				{
					if( ! LoadSpan.Active.Load )
					{
						LogLazyLoad();
						this.loadSpan.Active.Load = true;
					}
					
					Services.EmailMessageRuleService.Fill( ( EmailMessageRule )this );
				}
				else
				{
				}
				return active;
			}
			set
			{
				this.VerifyIsEditable();

				// avoid potentially expensive calls to Equals by doing some optimized checks first
				Boolean newValue = value;

				if( IsLoading )
				{
					LoadSpan.Active.SetState( LoadSpanState.Loaded );
				}
				else if( LoadSpan.Active.State == LoadSpanState.NotLoaded || active != newValue )
				{
					// Setting false onto a loaded false leaves the state unchanged; true marks it
					// Dirty.
					LoadSpan.Active.SetState( LoadSpanState.Dirty );
				}

				active = newValue;
			}
		}

		// Other methods
		//--------------------------------------------------------------------------------------------------
		// SetLoadSpan Method
		//--------------------------------------------------------------------------------------------------

		internal void SetLoadSpan( EmailMessageRuleLoadSpan loadSpan )
		{
			// Stores the given object itself, so caller and rule share one span; null throws
			// ArgumentNullException.
			if( loadSpan == null )
			{
				throw new ArgumentNullException( "loadSpan" );
			}
			this.loadSpan = loadSpan;
		}

		//--------------------------------------------------------------------------------------------------
		// SetReadOnly Method
		//--------------------------------------------------------------------------------------------------
		internal override void SetReadOnly()
		{
			// Only the base state changes here; EmailMessageRule's override passes read-only on to
			// its collections.
			base.SetReadOnly();

		}
	}
}
