/*
 * Holds an audit history record (created date, entry text, incident number and an owning
 * SupportRepresentative) and loads each field lazily, tracking its state in a load span. When a
 * field is read on an entity that is neither new nor loading and the field is still NotLoaded, the
 * getter marks it for loading and calls IncidentAuditHistoryService.Fill on itself. Setters first
 * check editability, then mark the field Loaded while a load is running, or Dirty when it was
 * unloaded or its value changes. The owner shares this entity's Owner span and inherits its
 * read-only state.
 */
using System;
using System.Data.SqlClient;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
/// Abstract entity parent for entity IncidentAuditHistory.
/// </summary>
	public abstract class IncidentAuditHistoryBase : EntityBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="IncidentAuditHistoryBase"/> class.
		/// </summary>
		public IncidentAuditHistoryBase() : this( 0 )
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="IncidentAuditHistoryBase"/> class.
		/// </summary>
		/// <param name="identifier">The primary key identifier for this entity.</param>
		public IncidentAuditHistoryBase( int identifier ) : this( identifier, null )
		{
		}

		/// <summary>
		/// The constructor always assigns this, but the LoadSpan getter still rebuilds it if it is
		/// found null.
		/// </summary>
		private LoadSpans.IncidentAuditHistoryLoadSpan loadSpan;

		protected DateTime createdDate = DateTime.MinValue;
		protected string entry = string.Empty;
		protected string incidentNumber = string.Empty;

		/// <summary>
		/// Initializes a new instance of the <see cref="IncidentAuditHistoryBase"/> class.
		/// </summary>
		/// <param name="identifier">The primary key identifier for this entity.</param>
		/// <param name="incidentAuditHistoryLoadSpan">The load span.</param>
		public IncidentAuditHistoryBase( int identifier, LoadSpans.IncidentAuditHistoryLoadSpan incidentAuditHistoryLoadSpan ) : base(identifier)
		{
			// A supplied span is not stored as it is: a new span is built from it, so later state
			// changes here are not made on the caller's instance.
			if( incidentAuditHistoryLoadSpan == null )
			{
				this.loadSpan = new LoadSpans.IncidentAuditHistoryLoadSpan(false);
			}
			else
			{
				this.loadSpan = new LoadSpans.IncidentAuditHistoryLoadSpan(incidentAuditHistoryLoadSpan);
			}
		}

		#region Properties

		/// <summary>
		/// Gets the load span information for this entity.
		/// </summary>
		public LoadSpans.IncidentAuditHistoryLoadSpan LoadSpan
		{
			get
			{
				if( this.loadSpan == null )
				{
					this.loadSpan = new LoadSpans.IncidentAuditHistoryLoadSpan(false);
				}
				return this.loadSpan;
			}
		}
		
		/// <summary>
		/// Gets/Sets the value of CreatedDate.
		/// </summary>
		public virtual DateTime CreatedDate
		{
			get
			{
				if( IsLoading == false && IsNew == false && LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded )
				{
					// The Load flag makes LogLazyLoad run only on the first lazy read of each
					// field, even if Fill leaves the field NotLoaded.
					if( LoadSpan.CreatedDate.Load == false )
					{
						LogLazyLoad();
						loadSpan.CreatedDate.Load = true;
					}
					// The cast needs the runtime type to be IncidentAuditHistory, otherwise it
					// throws InvalidCastException.
					IncidentAuditHistoryService.Fill((IncidentAuditHistory)this);
				}
				return createdDate;
			}
			set 
			{
				VerifyIsEditable();
				DateTime newValue = value;
				if( IsLoading )
				{
					LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
				}
				else if( LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded || createdDate != newValue )
				{
					LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
				}
				createdDate = newValue;
			}
		}

		/// <summary>
		/// Gets/Sets the value of Entry.
		/// </summary>
		public virtual string Entry
		{
			get
			{
				if( IsLoading == false && IsNew == false && LoadSpan.Entry.State == LoadSpanState.NotLoaded )
				{
					if( LoadSpan.Entry.Load == false )
					{
						LogLazyLoad();
						loadSpan.Entry.Load = true;
					}
					IncidentAuditHistoryService.Fill((IncidentAuditHistory)this);
				}
				return entry;
			}
			set 
			{
				VerifyIsEditable();
				// Null becomes empty and other input is trimmed before the comparison, so " abc "
				// stored over a loaded "abc" is not marked Dirty.
				string newValue = value == null ? string.Empty : value.Trim();
				if( IsLoading )
				{
					LoadSpan.Entry.SetState(LoadSpanState.Loaded);
				}
				else if( LoadSpan.Entry.State == LoadSpanState.NotLoaded || entry != newValue )
				{
					LoadSpan.Entry.SetState(LoadSpanState.Dirty);
				}
				entry = newValue;
			}
		}

		/// <summary>
		/// Gets/Sets the value of IncidentNumber.
		/// </summary>
		public virtual string IncidentNumber
		{
			get
			{
				if( IsLoading == false && IsNew == false && LoadSpan.IncidentNumber.State == LoadSpanState.NotLoaded )
				{
					if( LoadSpan.IncidentNumber.Load == false )
					{
						LogLazyLoad();
						loadSpan.IncidentNumber.Load = true;
					}
					IncidentAuditHistoryService.Fill((IncidentAuditHistory)this);
				}
				return incidentNumber;
			}
			set 
			{
				VerifyIsEditable();
				string newValue = value == null ? string.Empty : value.Trim();
				if( IsLoading )
				{
					LoadSpan.IncidentNumber.SetState(LoadSpanState.Loaded);
				}
				else if( LoadSpan.IncidentNumber.State == LoadSpanState.NotLoaded || incidentNumber != newValue )
				{
					LoadSpan.IncidentNumber.SetState(LoadSpanState.Dirty);
				}
				incidentNumber = newValue;
			}
		}

		protected SupportRepresentative owner;
		/// <summary>
		/// Gets/Sets the value of SupportRepresentative reference Owner.
		/// </summary>
		public virtual SupportRepresentative Owner
		{
			get
			{
				if( IsLoading == false && IsNew == false && LoadSpan.Owner.State == LoadSpanState.NotLoaded )
				{
					if( LoadSpan.Owner.Load == false )
					{
						LogLazyLoad();
						LoadSpan.Owner.Load = true;
					}
					IncidentAuditHistoryService.Fill((IncidentAuditHistory)this);
				}
				// When no owner was loaded, a read-only placeholder joined to the Owner span is
				// returned in its place, so this getter does not return null.
				if((object)this.owner == null)
				{
					this.owner = new SupportRepresentative();
					LoadSpan.Owner.Merge(this.owner.LoadSpan);
					this.owner.SetLoadSpan(LoadSpan.Owner);
					this.owner.SetReadOnly();
				}
				return owner;
			}
			set
			{
				VerifyIsEditable();
				SupportRepresentative newValue = value;
				if( IsLoading )
				{
					LoadSpan.Owner.SetState(LoadSpanState.Loaded);
				}
				else if( LoadSpan.Owner.State == LoadSpanState.NotLoaded || !object.ReferenceEquals(owner, newValue) )
				{
					LoadSpan.Owner.SetState( LoadSpanState.Dirty );
				}
				this.owner = newValue;
				if( (object)this.owner != null )
				{
					// Each new owner is merged into and joined to this entity's Owner span unless
					// it already uses that span.
					if(!object.ReferenceEquals(this.owner.LoadSpan, LoadSpan.Owner))
					{
						LoadSpan.Owner.Merge(this.owner.LoadSpan);
						this.owner.SetLoadSpan(LoadSpan.Owner);
					}
					this.owner.SetReadOnly();
				}
			}
		}
		#endregion

		#region Load Span

		/// <summary>
		/// Unlike the constructor, this stores the given instance itself, so it is shared with the
		/// caller.
		/// </summary>
		internal void SetLoadSpan(LoadSpans.IncidentAuditHistoryLoadSpan loadSpan)
		{
			if(loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

		#endregion
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			// Read-only state spreads to the owner if one is set.
			if((object)owner != null)
			{
				owner.SetReadOnly();
			}
		}
	}
}
