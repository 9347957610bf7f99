/*
 * Holds one email rule condition's stored values: a field, a matching mode, a search kind, a text
 * value, position, ordering and the owning rule's identifier. Each getter, on a persisted entity
 * that is not loading, checks its member in the EmailMessageConditionLoadSpan. If that member is
 * NotLoaded, it sets the member's Load flag and calls EmailMessageConditionService.Fill before
 * returning the field. Each setter calls VerifyIsEditable. It then marks the member Loaded when
 * set during IsLoading, or Dirty when set onto a NotLoaded member or changed. The text value is
 * trimmed, with null stored as empty. Nothing here holds child references.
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
	/// Getters cast this to EmailMessageCondition for Fill, so the runtime type must be
	/// EmailMessageCondition or derived from it.
	/// </summary>
	public abstract class EmailMessageConditionBase : EntityBase
	{
		//--------------------------------------------------------------------------------------------------
		// Constructors
		//--------------------------------------------------------------------------------------------------

		public EmailMessageConditionBase() : this( default( int ) )
		{
			
		}


		/// <summary>
		/// The null span passed here becomes a new EmailMessageConditionLoadSpan(false) in the main
		/// constructor; the parameterless constructor arrives with identifier 0.
		/// </summary>
		public EmailMessageConditionBase( Int32 identifier ) : this( identifier, default( EmailMessageConditionLoadSpan ) )
		{
		}

		// Fields
		//--------------------------------------------------------------------------------------------------

		//
		// Fields pertaining to properties
		//

		protected FieldType field = ( FieldType )( -1 );
		/// <summary>
		/// Field, matching and search start at -1 converted to their types, not at their defaults;
		/// the integers start at 0.
		/// </summary>
		protected MatchingType matching = ( MatchingType )( -1 );
		protected Int32 position;
		protected Int32 ordering;
		protected Int32 ruleID;
		protected SearchType search = ( SearchType )( -1 );
		/// <summary>
		/// Because this field is named value, the setter below must write this.value to reach the
		/// field and not the setter's argument.
		/// </summary>
		protected String value = String.Empty;

		//
		// Other fields
		//

		EmailMessageConditionLoadSpan loadSpan;

		//--------------------------------------------------------------------------------------------------
		// EmailMessageConditionBase( int identifier, EmailMessageConditionLoadSpan emailMessageConditionLoadSpan ) Constructor
		//--------------------------------------------------------------------------------------------------

		public EmailMessageConditionBase( Int32 identifier, EmailMessageConditionLoadSpan emailMessageConditionLoadSpan ) : base( identifier )
		{
			// A given span is wrapped in a new object built from it, so this condition never holds
			// the caller's instance; null gives a fresh span built with false.
			if( emailMessageConditionLoadSpan == null )
			{
				loadSpan = new EmailMessageConditionLoadSpan( false );
			}
			else
			{
				loadSpan = new EmailMessageConditionLoadSpan( emailMessageConditionLoadSpan );
			}
		}
		

		//--------------------------------------------------------------------------------------------------
		// LoadSpan Property																	   Non-Nullable
		//--------------------------------------------------------------------------------------------------

		public EmailMessageConditionLoadSpan LoadSpan
		{
			// The field is rebuilt if null, so callers never receive null.
			get
			{
				// load on demand
				if( loadSpan == null )
				{
					loadSpan = new EmailMessageConditionLoadSpan( false );
					return loadSpan;
				}
				else
				{
					return loadSpan;
				}
			}
		}


		public virtual String Value
		{
			get
			{
				// Skipped for a new condition or during loading, so values set before saving are
				// returned unchanged.
				if( !IsLoading && !IsNew && LoadSpan.Value.State == LoadSpanState.NotLoaded )
				{
					// The lazy load is logged and flagged only while Load is still false; Fill is
					// called whenever the member is NotLoaded.
					if( ! LoadSpan.Value.Load )
					{
						LogLazyLoad();
						this.loadSpan.Value.Load = true;
					}
					
					Services.EmailMessageConditionService.Fill( ( EmailMessageCondition )this );
				}
				else
				{
				}
				// A getter has no implicit value parameter, so this returns the field.
				return value;
			}
			set
			{
				this.VerifyIsEditable();

				// avoid potentially expensive calls to Equals by doing some optimized checks first
				String newValue = ( value == null ) ? ( String.Empty ).Trim() : value.Trim();

				// Compares after trimming. Setting " from:x " onto a loaded "from:x" changes no
				// state; null stores an empty string.
				if( IsLoading )
				{
					LoadSpan.Value.SetState( LoadSpanState.Loaded );
				}
				else if( LoadSpan.Value.State == LoadSpanState.NotLoaded || this.value != newValue )
				{
					LoadSpan.Value.SetState( LoadSpanState.Dirty );
				}

				// Here this.value is the field and plain value is the setter's argument.
				this.value = newValue;
			}
		}


		public virtual Int32 Position
		{
			get
			{
				if( !IsLoading && !IsNew && LoadSpan.Position.State == LoadSpanState.NotLoaded )
				{
					if( ! LoadSpan.Position.Load )
					{
						LogLazyLoad();
						this.loadSpan.Position.Load = true;
					}
					
					Services.EmailMessageConditionService.Fill( ( EmailMessageCondition )this );
				}
				else
				{
				}
				return position;
			}
			set
			{
				this.VerifyIsEditable();

				// avoid potentially expensive calls to Equals by doing some optimized checks first
				Int32 newValue = value;

				// A loaded position of 2 set to 2 stays Loaded; set to 3 it becomes Dirty.
				if( IsLoading )
				{
					LoadSpan.Position.SetState( LoadSpanState.Loaded );
				}
				else if( LoadSpan.Position.State == LoadSpanState.NotLoaded || position != newValue )
				{
					LoadSpan.Position.SetState( LoadSpanState.Dirty );
				}

				position = newValue;
			}
		}


		public virtual Int32 Ordering
		{
			get
			{
				if( !IsLoading && !IsNew && LoadSpan.Ordering.State == LoadSpanState.NotLoaded )
				{
					if( ! LoadSpan.Ordering.Load )
					{
						LogLazyLoad();
						this.loadSpan.Ordering.Load = true;
					}
					
					Services.EmailMessageConditionService.Fill( ( EmailMessageCondition )this );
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


		/// <summary>
		/// Stored as a plain integer; nothing here loads or checks the rule it names.
		/// </summary>
		public virtual Int32 RuleID
		{
			get
			{
				if( !IsLoading && !IsNew && LoadSpan.RuleID.State == LoadSpanState.NotLoaded )
				{
					if( ! LoadSpan.RuleID.Load )
					{
						LogLazyLoad();
						this.loadSpan.RuleID.Load = true;
					}
					
					Services.EmailMessageConditionService.Fill( ( EmailMessageCondition )this );
				}
				else
				{
				}
				return ruleID;
			}
			set
			{
				this.VerifyIsEditable();

				// avoid potentially expensive calls to Equals by doing some optimized checks first
				Int32 newValue = value;

				if( IsLoading )
				{
					LoadSpan.RuleID.SetState( LoadSpanState.Loaded );
				}
				else if( LoadSpan.RuleID.State == LoadSpanState.NotLoaded || ruleID != newValue )
				{
					LoadSpan.RuleID.SetState( LoadSpanState.Dirty );
				}

				ruleID = newValue;
			}
		}


		public virtual FieldType Field
		{
			get
			{
				if( !IsLoading && !IsNew && LoadSpan.Field.State == LoadSpanState.NotLoaded )
				{
					if( ! LoadSpan.Field.Load )
					{
						LogLazyLoad();
						this.loadSpan.Field.Load = true;
					}
					
					Services.EmailMessageConditionService.Fill( ( EmailMessageCondition )this );
				}
				else
				{
				}
				return field;
			}
			set
			{
				this.VerifyIsEditable();

				// avoid potentially expensive calls to Equals by doing some optimized checks first
				FieldType newValue = value;

				// As in the other setters, a set during IsLoading marks the member Loaded even if
				// the value is unchanged.
				if( IsLoading )
				{
					LoadSpan.Field.SetState( LoadSpanState.Loaded );
				}
				else if( LoadSpan.Field.State == LoadSpanState.NotLoaded || field != newValue )
				{
					LoadSpan.Field.SetState( LoadSpanState.Dirty );
				}

				field = newValue;
			}
		}


		public virtual MatchingType Matching
		{
			get
			{
				if( !IsLoading && !IsNew && LoadSpan.Matching.State == LoadSpanState.NotLoaded )
				{
					if( ! LoadSpan.Matching.Load )
					{
						LogLazyLoad();
						this.loadSpan.Matching.Load = true;
					}
					
					Services.EmailMessageConditionService.Fill( ( EmailMessageCondition )this );
				}
				else
				{
				}
				return matching;
			}
			set
			{
				this.VerifyIsEditable();

				// avoid potentially expensive calls to Equals by doing some optimized checks first
				MatchingType newValue = value;

				if( IsLoading )
				{
					LoadSpan.Matching.SetState( LoadSpanState.Loaded );
				}
				else if( LoadSpan.Matching.State == LoadSpanState.NotLoaded || matching != newValue )
				{
					LoadSpan.Matching.SetState( LoadSpanState.Dirty );
				}

				matching = newValue;
			}
		}


		/// <summary>
		/// Reads of Search follow the same lazy Fill as the other members.
		/// </summary>
		public virtual SearchType Search
		{
			get
			{
				if( !IsLoading && !IsNew && LoadSpan.Search.State == LoadSpanState.NotLoaded )
				{
					if( ! LoadSpan.Search.Load )
					{
						LogLazyLoad();
						this.loadSpan.Search.Load = true;
					}
					
					Services.EmailMessageConditionService.Fill( ( EmailMessageCondition )this );
				}
				else
				{
				}
				return search;
			}
			set
			{
				this.VerifyIsEditable();

				// avoid potentially expensive calls to Equals by doing some optimized checks first
				SearchType newValue = value;

				if( IsLoading )
				{
					LoadSpan.Search.SetState( LoadSpanState.Loaded );
				}
				else if( LoadSpan.Search.State == LoadSpanState.NotLoaded || search != newValue )
				{
					LoadSpan.Search.SetState( LoadSpanState.Dirty );
				}

				search = newValue;
			}
		}

		// Other methods
		//--------------------------------------------------------------------------------------------------
		// SetLoadSpan Method
		//--------------------------------------------------------------------------------------------------

		internal void SetLoadSpan( EmailMessageConditionLoadSpan loadSpan )
		{
			// Stores the given object itself, so caller and condition share one span; null throws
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
			// Only the base read-only state changes, as this class holds no references to pass it
			// on to.
			base.SetReadOnly();

		}
	}
}
