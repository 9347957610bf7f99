/*
 * Holds the stored fields of a change SLA history entry (created date, entry text, change number,
 * owner) with per-field lazy loading and change tracking kept in a ChangeSLAHistoryLoadSpan. A
 * getter on a saved entity that is not loading, whose field is NotLoaded, sets that field's Load
 * flag and calls ChangeSLAHistoryService.Fill. A setter marks the field Loaded while IsLoading, or
 * Dirty otherwise. The owner shares this entity's Owner span entry and is forced read-only,
 * whether it is assigned or created empty.
 */
using System;

using System.Data.SqlClient;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
	public abstract class ChangeSLAHistoryBase : EntityBase
	{
		/// <summary>
		/// These defaults are what a new entity reports: MinValue date, empty strings and a null
		/// owner, which the Owner getter replaces with an empty representative.
		/// </summary>
		protected DateTime		createdDate		= DateTime.MinValue;
		protected string		entry			= String.Empty;
		protected string		changeNumber	= String.Empty;
		protected SupportRepresentative owner;

		private ChangeSLAHistoryLoadSpan loadSpan;

		#region Constructors

		public ChangeSLAHistoryBase() : this(0) {}
		public ChangeSLAHistoryBase(int identifier) : this(identifier, null) {}
		
		/// <summary>
		/// A passed span is not stored as given; a new span is built from it, so later changes to
		/// the caller's instance do not reach this entity. Null gives a fresh span built with
		/// false.
		/// </summary>
		public ChangeSLAHistoryBase(int identifier, ChangeSLAHistoryLoadSpan changeSLAHistoryLoadSpan) : base(identifier)
		{
			if(changeSLAHistoryLoadSpan == null)
			{
				this.loadSpan = new ChangeSLAHistoryLoadSpan(false);
			}
			else
			{
				this.loadSpan = new ChangeSLAHistoryLoadSpan(changeSLAHistoryLoadSpan);
			}
		}
		
		#endregion

		#region Indexers
		#endregion

		#region Properties

		/// <summary>
		/// Rebuilds the span if the field is null, so callers always get an instance.
		/// </summary>
		public ChangeSLAHistoryLoadSpan LoadSpan
		{
			get
			{
				if( loadSpan == null )
				{
					loadSpan = new ChangeSLAHistoryLoadSpan(false);
				}

				return this.loadSpan;
			}
		}

		#region CreatedDate
		
		public virtual DateTime CreatedDate
		{
			get
			{
				// New entities and entities being filled skip the lazy load and return the field
				// as it stands. The Load flag is set before Fill is called, so it is already set
				// when Fill runs.
				if( !this.IsLoading && !this.IsNew && LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded )
				{
					if( !LoadSpan.CreatedDate.Load )
					{
						this.LogLazyLoad();
						loadSpan.CreatedDate.Load = true ;
					}
					ChangeSLAHistoryService.Fill( ( ChangeSLAHistory )this);
				}
				return this.createdDate;
			}
		
			set
			{		 
				VerifyIsEditable();
				DateTime dtCreatedDate = value;
		
				// While loading, the value is taken as stored and the state becomes Loaded.
				// Otherwise a first write or a different value marks the field Dirty, and
				// rewriting the same value keeps the current state.
				if (IsLoading)
				{
					LoadSpan.CreatedDate.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if( LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded || createdDate != dtCreatedDate)
				{
					LoadSpan.CreatedDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
		
				this.createdDate = dtCreatedDate;
			}
		}
		#endregion
		#region Entry
		
		public virtual string Entry
		{
			get
			{
				if( !this.IsLoading && !this.IsNew && LoadSpan.Entry.State == LoadSpanState.NotLoaded )
				{
					if( !LoadSpan.Entry.Load )
					{
						this.LogLazyLoad();
						loadSpan.Entry.Load = true ;
					}
					ChangeSLAHistoryService.Fill( ( ChangeSLAHistory )this);
				}
				return this.entry;
			}
		
			set
			{		 
				VerifyIsEditable();
				// Null becomes empty and other text is trimmed before the comparison, so setting "
				// abc " on a Loaded "abc" leaves the field Loaded.
				string strEntry = (value == null ? String.Empty : value.Trim());
		
				if (IsLoading)
				{
					LoadSpan.Entry.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if( LoadSpan.Entry.State == LoadSpanState.NotLoaded || entry != strEntry)
				{
					LoadSpan.Entry.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
		
				this.entry = strEntry;
			}
		}
		#endregion
		#region ChangeNumber
		
		public virtual string ChangeNumber
		{
			get
			{
				if( !this.IsLoading && !this.IsNew && LoadSpan.ChangeNumber.State == LoadSpanState.NotLoaded )
				{
					if( !LoadSpan.ChangeNumber.Load )
					{
						this.LogLazyLoad();
						loadSpan.ChangeNumber.Load = true ;
					}
					ChangeSLAHistoryService.Fill( ( ChangeSLAHistory )this);
				}
				return this.changeNumber;
			}
		
			set
			{		 
				VerifyIsEditable();
				string strChangeNumber = (value == null ? String.Empty : value.Trim());
		
				if (IsLoading)
				{
					LoadSpan.ChangeNumber.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if( LoadSpan.ChangeNumber.State == LoadSpanState.NotLoaded || changeNumber != strChangeNumber)
				{
					LoadSpan.ChangeNumber.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
		
				this.changeNumber = strChangeNumber;
			}
		}
		#endregion
		#region Owner		

		public virtual SupportRepresentative Owner
		{
			get
			{
				if( false == this.IsLoading && false == this.IsNew && LoadSpan.Owner.State == LoadSpanState.NotLoaded )
				{
					if( false == LoadSpan.Owner.Load )
					{
						this.LogLazyLoad();
						LoadSpan.Owner.Load = true ;
					}
					ChangeSLAHistoryService.Fill( (ChangeSLAHistory)this );
				}

				// The owner can still be null after a fill. An empty representative is then
				// created, bound to this entity's Owner span and made read-only, so this getter
				// never returns null.
				if( owner == null )
				{
					owner = new SupportRepresentative();
					LoadSpan.Owner.Merge(owner.LoadSpan);
					owner.SetLoadSpan(LoadSpan.Owner);
					owner.SetReadOnly();
				}
				return owner;
			}
	
			set
			{		 
				VerifyIsEditable();
				SupportRepresentative objOwner = value;
		 
				if( this.IsLoading )
				{
					LoadSpan.Owner.SetState( LoadSpanState.Loaded );
				}
				else if( LoadSpan.Owner.State == LoadSpanState.NotLoaded || owner != objOwner )
				{
					LoadSpan.Owner.SetState( LoadSpanState.Dirty );
				}
		 
				this.owner = objOwner;
				// Merging and then sharing LoadSpan.Owner keeps the owner's field states on this
				// entity's span. The reference check skips this when the owner already uses that
				// span, and the owner is locked read-only either way.
				if( owner != null )
				{
					if( !ReferenceEquals(owner.LoadSpan, LoadSpan.Owner) )
					{
						LoadSpan.Owner.Merge(owner.LoadSpan);
						owner.SetLoadSpan(LoadSpan.Owner);
					}
					owner.SetReadOnly();
				}
			}
		}
		#endregion
				
		#endregion
		
		#region Methods

		/// <summary>
		/// Unlike the constructor, stores the given instance itself, so the caller and this entity
		/// then share one span; null is rejected.
		/// </summary>
		internal void SetLoadSpan(ChangeSLAHistoryLoadSpan loadSpan)
		{
			if (loadSpan == null) throw new ArgumentNullException("loadSpan");
			this.loadSpan = loadSpan;
		}

		internal override void SetReadOnly()
		{
			// Locks the owner as well, so it cannot be edited through this history entry.
			base.SetReadOnly();
			if(owner != null)
				owner.SetReadOnly();
		}

		#endregion
	}
}
