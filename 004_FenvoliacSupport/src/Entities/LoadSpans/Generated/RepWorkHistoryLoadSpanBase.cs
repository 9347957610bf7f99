using System;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Base Load Span class for the <see cref="Fenvolia.cSupport.Entities.RepWorkHistory"/> business class.
	/// </summary>
	public abstract class RepWorkHistoryLoadSpanBase : LoadSpanBase
	{
		#region Backing Fields for the Load Span Properties

		private LoadSpanProperty createdDate;
		private LoadSpanProperty entry;
		private LoadSpanProperty incidentNumber;
		private LoadSpanProperty isEditable;
		private LoadSpanProperty timeWorked;
		private SupportRepresentativeLoadSpan owner;
		private GroupLoadSpan ownerGroupIdentifier;

		#endregion


		#region Constructors

		/// <summary>
		/// Clone a Load Span.
		/// </summary>
		protected RepWorkHistoryLoadSpanBase( RepWorkHistoryLoadSpanBase loadSpan ) : this( false, null )
		{
			// The clone is detached, with no instantiating span. Load flags are copied; property
			// states are not.
			Load = loadSpan.Load;
			CreatedDate.Load = loadSpan.CreatedDate.Load;
			Entry.Load = loadSpan.Entry.Load;
			IncidentNumber.Load = loadSpan.IncidentNumber.Load;
			IsEditable.Load = loadSpan.IsEditable.Load;
			TimeWorked.Load = loadSpan.TimeWorked.Load;
			// Reading loadSpan.Owner creates an empty span on the source if it had none. Owner and
			// OwnerGroupIdentifier are deep-copied only when they are to be loaded; otherwise they
			// are created empty, owned by this clone, on first read.
			if ( loadSpan.Owner.Load )
			{
				owner = new SupportRepresentativeLoadSpan( loadSpan.Owner );
			}
			if ( loadSpan.OwnerGroupIdentifier.Load )
			{
				ownerGroupIdentifier = new GroupLoadSpan( loadSpan.OwnerGroupIdentifier );
			}
		}


		/// <summary>
		/// Creates a new Load Span. For use only by the LoadSpan class and its subclasses.
		/// </summary>
		/// <param name="loadAllProperties">Determines if all of the properties of the correlating Business Entity will be loaded.</param>
		/// <param name="instantiatingLoadSpan">Nested LoadSpan that is instantiating this LoadSpan. NULL if not applicable.</param>
		protected RepWorkHistoryLoadSpanBase( bool loadAllProperties, LoadSpanBase instantiatingLoadSpan ) : base( loadAllProperties, instantiatingLoadSpan )
		{ }

		#endregion


		#region Load Span Properties

		/// <summary>
		/// Gets the Load Span Property correlating to the CreatedDate business entity property.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Set Load = true to automatically load this entity property.
		/// </para>
		/// </remarks>
		public LoadSpanProperty CreatedDate
		{
			get
			{
				if ( createdDate == null )
				{
					createdDate = new LoadSpanProperty( this );
				}
				return createdDate;
			}
		}

		/// <summary>
		/// Gets the Load Span Property correlating to the Entry business entity property.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Set Load = true to automatically load this entity property.
		/// </para>
		/// </remarks>
		public LoadSpanProperty Entry
		{
			get
			{
				if ( entry == null )
				{
					entry = new LoadSpanProperty( this );
				}
				return entry;
			}
		}

		/// <summary>
		/// Gets the Load Span Property correlating to the IncidentNumber business entity property.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Set Load = true to automatically load this entity property.
		/// </para>
		/// </remarks>
		public LoadSpanProperty IncidentNumber
		{
			get
			{
				if ( incidentNumber == null )
				{
					incidentNumber = new LoadSpanProperty( this );
				}
				return incidentNumber;
			}
		}

		/// <summary>
		/// Gets the Load Span Property correlating to the IsEditable business entity property.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Set Load = true to automatically load this entity property.
		/// </para>
		/// </remarks>
		public LoadSpanProperty IsEditable
		{
			get
			{
				if ( isEditable == null )
				{
					isEditable = new LoadSpanProperty( this );
				}
				return isEditable;
			}
		}

		/// <summary>
		/// Gets the Load Span Property correlating to the TimeWorked business entity property.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Set Load = true to automatically load this entity property.
		/// </para>
		/// </remarks>
		public LoadSpanProperty TimeWorked
		{
			get
			{
				if ( timeWorked == null )
				{
					timeWorked = new LoadSpanProperty( this );
				}
				return timeWorked;
			}
		}

		/// <summary>
		/// Gets the Load Span Property for the nested SupportRepresentative Business Entity.
		/// </summary>
		public SupportRepresentativeLoadSpan Owner
		{
			get
			{
				if ( owner == null )
				{
					// Created without loading all its properties and with this span as its
					// instantiating span.
					owner = new SupportRepresentativeLoadSpan( false, this );
				}
				return owner;
			}
		}

		/// <summary>
		/// Gets the Load Span Property for the nested Group Business Entity.
		/// </summary>
		public GroupLoadSpan OwnerGroupIdentifier
		{
			get
			{
				if ( ownerGroupIdentifier == null )
				{
					// OwnerGroupIdentifier holds a nested Group span rather than a single field,
					// so it is cloned and merged the same way as Owner.
					ownerGroupIdentifier = new GroupLoadSpan( false, this );
				}
				return ownerGroupIdentifier;
			}
		}

		#endregion


		#region Private / Internal Methods and Properties

		/// <summary>
		/// Checks if any properties are to be loaded.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				// Owner and OwnerGroupIdentifier count only through their own Load flags, not
				// their fields.
				return CreatedDate.Load ||
					Entry.Load ||
					IncidentNumber.Load ||
					IsEditable.Load ||
					TimeWorked.Load ||
					Owner.Load ||
					OwnerGroupIdentifier.Load;
			}
		}


		/// <summary>
		/// Checks if the base Load Span has been modified.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				return CreatedDate.State.Equals( LoadSpanState.Dirty ) ||
					Entry.State.Equals( LoadSpanState.Dirty ) ||
					IncidentNumber.State.Equals( LoadSpanState.Dirty ) ||
					IsEditable.State.Equals( LoadSpanState.Dirty ) ||
					TimeWorked.State.Equals( LoadSpanState.Dirty ) ||
					Owner.State.Equals( LoadSpanState.Dirty ) ||
					OwnerGroupIdentifier.State.Equals( LoadSpanState.Dirty );
			}
		}


		/// <summary>
		/// Merges a clone of the Load Span into the current Load Span.
		/// </summary>
		internal virtual void Merge( RepWorkHistoryLoadSpan loadSpan )
		{
			// OR-ed, so merging never turns off a field already set to load.
			CreatedDate.Load = CreatedDate.Load || loadSpan.CreatedDate.Load;
			Entry.Load = Entry.Load || loadSpan.Entry.Load;
			IncidentNumber.Load = IncidentNumber.Load || loadSpan.IncidentNumber.Load;
			IsEditable.Load = IsEditable.Load || loadSpan.IsEditable.Load;
			TimeWorked.Load = TimeWorked.Load || loadSpan.TimeWorked.Load;
			// Nested spans are merged only when the incoming one is to be loaded.
			if ( loadSpan.Owner.Load )
			{
				Owner.Merge( loadSpan.Owner );
			}
			if ( loadSpan.OwnerGroupIdentifier.Load )
			{
				OwnerGroupIdentifier.Merge( loadSpan.OwnerGroupIdentifier );
			}
			// States come after all the Load assignments so the incoming states are the last ones
			// set. Keep this order.
			CreatedDate.SetState( loadSpan.CreatedDate.State );
			Entry.SetState( loadSpan.Entry.State );
			IncidentNumber.SetState( loadSpan.IncidentNumber.State );
			IsEditable.SetState( loadSpan.IsEditable.State );
			TimeWorked.SetState( loadSpan.TimeWorked.State );
			Owner.SetState( loadSpan.Owner.State );
			OwnerGroupIdentifier.SetState( loadSpan.OwnerGroupIdentifier.State );
		}


		/// <summary>
		/// Sets to all properties to be loaded.
		/// </summary>
		public override void LoadAllProperties()
		{
			CreatedDate.Load = true;
			Entry.Load = true;
			IncidentNumber.Load = true;
			IsEditable.Load = true;
			TimeWorked.Load = true;
			// Sets only the nested spans' own Load flags; the Load values of their fields are left
			// unchanged.
			Owner.Load = true;
			OwnerGroupIdentifier.Load = true;
		}

		#endregion
	}
}
