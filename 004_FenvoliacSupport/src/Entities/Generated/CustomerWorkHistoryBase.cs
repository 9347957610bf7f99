/*
 * Holds a customer work history entry's stored values and loads them on demand. Each getter, on a
 * persisted entity that is not loading, checks its member in the CustomerWorkHistoryLoadSpan. If
 * that member is NotLoaded, it flags it and calls CustomerWorkHistoryService.Fill before returning
 * the field. Setters call VerifyIsEditable first, then mark the member Loaded when set during
 * IsLoading, or Dirty when set later onto a NotLoaded member or with a changed value. Strings are
 * trimmed and null becomes empty. Owner shares this entity's Owner sub-span and is made read-only
 * when assigned or substituted.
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
	/// Getters cast this to CustomerWorkHistory for Fill, so any other runtime type throws
	/// InvalidCastException on the first lazy load.
	/// </summary>
	public abstract class CustomerWorkHistoryBase : EntityBase
	{
		//--------------------------------------------------------------------------------------------------
		// Constructors
		//--------------------------------------------------------------------------------------------------

		public CustomerWorkHistoryBase() : this( default( int ) )
		{
			
		}


		/// <summary>
		/// Passes a null span, which the main constructor replaces; the parameterless constructor
		/// chains here with identifier 0.
		/// </summary>
		public CustomerWorkHistoryBase( Int32 identifier ) : this( identifier, default( CustomerWorkHistoryLoadSpan ) )
		{
		}

		// Fields
		//--------------------------------------------------------------------------------------------------

		//
		// Fields pertaining to properties
		//

		protected DateTime createdDate = DateTime.MinValue;
		protected bool isSystemCreated;
		/// <summary>
		/// The getter returns a read-only placeholder instead of null when this is unset.
		/// </summary>
		protected SupportRepresentative owner;
		/// <summary>
		/// These start empty, matching the setters, which never store null.
		/// </summary>
		protected String entry = String.Empty;
		protected String incidentNumber = String.Empty;

		//
		// Other fields
		//

		CustomerWorkHistoryLoadSpan loadSpan;

		//--------------------------------------------------------------------------------------------------
		// CustomerWorkHistoryBase( int identifier, CustomerWorkHistoryLoadSpan customerWorkHistoryLoadSpan ) Constructor
		//--------------------------------------------------------------------------------------------------

		public CustomerWorkHistoryBase( Int32 identifier, CustomerWorkHistoryLoadSpan customerWorkHistoryLoadSpan ) : base( identifier )
		{
			// A null span becomes a new span built with false. A given span is wrapped in a new
			// object built from it, so this entity does not hold the caller's instance.
			if( customerWorkHistoryLoadSpan == null )
			{
				loadSpan = new CustomerWorkHistoryLoadSpan( false );
			}
			else
			{
				loadSpan = new CustomerWorkHistoryLoadSpan( customerWorkHistoryLoadSpan );
			}
		}
		

		//--------------------------------------------------------------------------------------------------
		// LoadSpan Property																	   Non-Nullable
		//--------------------------------------------------------------------------------------------------

		public CustomerWorkHistoryLoadSpan LoadSpan
		{
			// Callers never receive null here, since a null field is rebuilt.
			get
			{
				// load on demand
				if( loadSpan == null )
				{
					loadSpan = new CustomerWorkHistoryLoadSpan( false );
					return loadSpan;
				}
				else
				{
					return loadSpan;
				}
			}
		}


		public virtual DateTime CreatedDate
		{
			get
			{
				// Returns DateTime.MinValue if the date was never set or loaded and no fill
				// applies.
				if( !IsLoading && !IsNew && LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded )
				{
					if( ! LoadSpan.CreatedDate.Load )
					{
						LogLazyLoad();
						this.loadSpan.CreatedDate.Load = true;
					}
					
					Services.CustomerWorkHistoryService.Fill( ( CustomerWorkHistory )this );
				}
				else
				{
				}
				return createdDate;
			}
			set
			{
				this.VerifyIsEditable();

				// avoid potentially expensive calls to Equals by doing some optimized checks first
				DateTime newValue = value;
				// A loaded date set to the same value stays Loaded. A different date, or any set
				// while NotLoaded, becomes Dirty.
				if( IsLoading )
				{
					LoadSpan.CreatedDate.SetState( LoadSpanState.Loaded );
				}
				else if( LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded || createdDate != newValue )
				{
					LoadSpan.CreatedDate.SetState( LoadSpanState.Dirty );
				}

				createdDate = newValue;
			}
		}


		public virtual String Entry
		{
			get
			{
				if( !IsLoading && !IsNew && LoadSpan.Entry.State == LoadSpanState.NotLoaded )
				{
					if( ! LoadSpan.Entry.Load )
					{
						LogLazyLoad();
						this.loadSpan.Entry.Load = true;
					}
					
					Services.CustomerWorkHistoryService.Fill( ( CustomerWorkHistory )this );
				}
				else
				{
				}
				return entry;
			}
			set
			{
				this.VerifyIsEditable();

				// avoid potentially expensive calls to Equals by doing some optimized checks first
				String newValue = ( value == null ) ? ( String.Empty ).Trim() : value.Trim();

				// The comparison uses the trimmed text, so setting "  note " onto a loaded "note"
				// changes no state.
				if( IsLoading )
				{
					LoadSpan.Entry.SetState( LoadSpanState.Loaded );
				}
				else if( LoadSpan.Entry.State == LoadSpanState.NotLoaded || entry != newValue )
				{
					LoadSpan.Entry.SetState( LoadSpanState.Dirty );
				}

				entry = newValue;
			}
		}


		public virtual String IncidentNumber
		{
			get
			{
				if( !IsLoading && !IsNew && LoadSpan.IncidentNumber.State == LoadSpanState.NotLoaded )
				{
					if( ! LoadSpan.IncidentNumber.Load )
					{
						LogLazyLoad();
						this.loadSpan.IncidentNumber.Load = true;
					}
					
					Services.CustomerWorkHistoryService.Fill( ( CustomerWorkHistory )this );
				}
				else
				{
				}
				return incidentNumber;
			}
			set
			{
				this.VerifyIsEditable();

				// avoid potentially expensive calls to Equals by doing some optimized checks first
				String newValue = ( value == null ) ? ( String.Empty ).Trim() : value.Trim();

				if( IsLoading )
				{
					LoadSpan.IncidentNumber.SetState( LoadSpanState.Loaded );
				}
				else if( LoadSpan.IncidentNumber.State == LoadSpanState.NotLoaded || incidentNumber != newValue )
				{
					LoadSpan.IncidentNumber.SetState( LoadSpanState.Dirty );
				}

				incidentNumber = newValue;
			}
		}

		public virtual Boolean IsSystemCreated
		{
			get
			{
				if( !IsLoading && !IsNew && LoadSpan.IsSystemCreated.State == LoadSpanState.NotLoaded )
				{
					if( ! LoadSpan.IsSystemCreated.Load )
					{
						LogLazyLoad();
						this.loadSpan.IsSystemCreated.Load = true;
					}
					
					Services.CustomerWorkHistoryService.Fill( ( CustomerWorkHistory )this );
				}
				else
				{
				}
				return isSystemCreated;
			}
			set
			{
				this.VerifyIsEditable();

				// avoid potentially expensive calls to Equals by doing some optimized checks first
				Boolean newValue = value;

				if( IsLoading )
				{
					LoadSpan.IsSystemCreated.SetState( LoadSpanState.Loaded );
				}
				else if( LoadSpan.IsSystemCreated.State == LoadSpanState.NotLoaded || isSystemCreated != newValue )
				{
					LoadSpan.IsSystemCreated.SetState( LoadSpanState.Dirty );
				}

				isSystemCreated = newValue;
			}
		}


		public virtual SupportRepresentative Owner
		{
			get
			{
				if( !IsLoading && !IsNew && LoadSpan.Owner.State == LoadSpanState.NotLoaded )
				{
					if( ! LoadSpan.Owner.Load )
					{
						LogLazyLoad();
						this.LoadSpan.Owner.Load = true;
					}
					
					Services.CustomerWorkHistoryService.Fill( ( CustomerWorkHistory )this );
				}
				else
				{
				}
				// Never returns null. A missing owner becomes an empty SupportRepresentative,
				// attached to the Owner sub-span and made read-only.
				if( owner == null )
				{
					owner = new SupportRepresentative();
					LoadSpan.Owner.Merge( owner.LoadSpan );
					owner.SetLoadSpan( LoadSpan.Owner );
					owner.SetReadOnly();
				}
				return owner;
			}
			set
			{
				this.VerifyIsEditable();

				// avoid potentially expensive calls to Equals by doing some optimized checks first
				SupportRepresentative newValue = value;
				// Null is accepted and stored; a later get then substitutes the placeholder.
				if( IsLoading )
				{
					LoadSpan.Owner.SetState( LoadSpanState.Loaded );
				}
				else if( LoadSpan.Owner.State == LoadSpanState.NotLoaded || owner != newValue )
				{
					LoadSpan.Owner.SetState( LoadSpanState.Dirty );
				}

				owner = newValue;

				if( owner != null )
				{
					// An owner carrying its own span is merged and re-pointed first, then made
					// read-only whether or not that happened.
					if( owner.LoadSpan != LoadSpan.Owner )
					{
						LoadSpan.Owner.Merge( owner.LoadSpan );
						owner.SetLoadSpan( LoadSpan.Owner );
					}
					owner.SetReadOnly();
				}
			}
		}

		// Other methods
		//--------------------------------------------------------------------------------------------------
		// SetLoadSpan Method
		//--------------------------------------------------------------------------------------------------

		internal void SetLoadSpan( CustomerWorkHistoryLoadSpan loadSpan )
		{
			// Unlike the constructor, this stores the given object itself, so caller and entity
			// share it. Null throws ArgumentNullException.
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
			// Passes read-only on to the owner only when one is held.
			base.SetReadOnly();

			if( owner != null )
			{
				owner.SetReadOnly();
			}
		}
	}
}
