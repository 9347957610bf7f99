/*
 * Holds the stored fields of a change status (pending deletion flag, label, position, EudLabel and
 * type) with the same lazy-load and change-tracking scheme as ChangeSLAHistoryBase. A
 * ChangeStatusLoadSpan keeps a state and a Load flag for each field. Reading a field of a saved
 * entity that is not loading, whose state is NotLoaded, sets its Load flag and calls
 * ChangeStatusService.Fill. Writing goes through VerifyIsEditable, then marks the field Loaded
 * while IsLoading, or Dirty when it was NotLoaded or its value changes.
 */
#region Using Derectives

using System;
using System.Data.SqlClient;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

#endregion

namespace Fenvolia.cSupport.Entities.Generated
{
	public abstract class ChangeStatusBase : EntityBase
	{
		/// <summary>
		/// Defaults seen by a new entity: not pending deletion, position 0, empty labels and type
		/// Open.
		/// </summary>
		protected bool pendingDeletion;
		protected int position;
		protected string label = String.Empty;
		protected string eudLabel = String.Empty;
		protected ChangeStatusTypes type = ChangeStatusTypes.Open;

		private ChangeStatusLoadSpan loadSpan;

		#region Constructors

		public ChangeStatusBase() : this(0) {}
		public ChangeStatusBase(int identifier) : this(identifier, null) {}
		
		/// <summary>
		/// The passed span is used only as the source for a new span; null gives a fresh span built
		/// with false.
		/// </summary>
		public ChangeStatusBase(int identifier, ChangeStatusLoadSpan changeStatusLoadSpan) : base(identifier)
		{
			if(changeStatusLoadSpan == null)
			{
				this.loadSpan = new ChangeStatusLoadSpan(false);
			}
			else
			{
				this.loadSpan = new ChangeStatusLoadSpan(changeStatusLoadSpan);
			}
		}
		
		#endregion

		#region Indexers
		#endregion

		#region Properties

		/// <summary>
		/// Rebuilds a missing span, so the property getters below never see null.
		/// </summary>
		public ChangeStatusLoadSpan LoadSpan
		{
			get
			{
				if( loadSpan == null )
				{
					loadSpan = new ChangeStatusLoadSpan(false);
				}

				return this.loadSpan;
			}
		}

		#region PendingDeletion
		
		public virtual bool PendingDeletion
		{
			get
			{
				// Skipped for new entities and during loading, so code that fills the entity can
				// read and write fields without starting a nested Fill.
				if( !this.IsLoading && !this.IsNew && LoadSpan.PendingDeletion.State == LoadSpanState.NotLoaded )
				{
					if( !LoadSpan.PendingDeletion.Load )
					{
						this.LogLazyLoad();
						loadSpan.PendingDeletion.Load = true ;
					}
					ChangeStatusService.Fill( ( ChangeStatus )this);
				}
				return this.pendingDeletion;
			}
		
			set
			{		 
				VerifyIsEditable();
				bool booPendingDeletion = value;
		
				// While IsLoading, the value comes from the store and is marked Loaded. Otherwise
				// a first write or a different value marks the field Dirty, e.g. setting true over
				// a Loaded false.
				if (IsLoading)
				{
					LoadSpan.PendingDeletion.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if( LoadSpan.PendingDeletion.State == LoadSpanState.NotLoaded || pendingDeletion != booPendingDeletion)
				{
					LoadSpan.PendingDeletion.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
		
				this.pendingDeletion = booPendingDeletion;
			}
		}
		#endregion
		#region Label
		
		public virtual string Label
		{
			get
			{
				if( !this.IsLoading && !this.IsNew && LoadSpan.Label.State == LoadSpanState.NotLoaded )
				{
					if( !LoadSpan.Label.Load )
					{
						this.LogLazyLoad();
						loadSpan.Label.Load = true ;
					}
					ChangeStatusService.Fill( ( ChangeStatus )this);
				}
				return this.label;
			}
		
			set
			{		 
				VerifyIsEditable();
				// Null becomes empty and text is trimmed before the comparison, so differences
				// only in surrounding whitespace do not dirty the field.
				string strLabel = (value == null ? String.Empty : value.Trim());
		
				if (IsLoading)
				{
					LoadSpan.Label.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if( LoadSpan.Label.State == LoadSpanState.NotLoaded || label != strLabel)
				{
					LoadSpan.Label.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
		
				this.label = strLabel;
			}
		}
		#endregion
		#region Position
		
		public virtual int Position
		{
			get
			{
				if( !this.IsLoading && !this.IsNew && LoadSpan.Position.State == LoadSpanState.NotLoaded )
				{
					if( !LoadSpan.Position.Load )
					{
						this.LogLazyLoad();
						loadSpan.Position.Load = true ;
					}
					ChangeStatusService.Fill( ( ChangeStatus )this);
				}
				return this.position;
			}
		
			set
			{		 
				VerifyIsEditable();
				// Any int is accepted, since no range is checked here.
				int intPosition = value;
		
				if (IsLoading)
				{
					LoadSpan.Position.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if( LoadSpan.Position.State == LoadSpanState.NotLoaded || position != intPosition)
				{
					LoadSpan.Position.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
		
				this.position = intPosition;
			}
		}
		#endregion
		#region EudLabel
		
		public virtual string EudLabel
		{
			get
			{
				if( !this.IsLoading && !this.IsNew && LoadSpan.EudLabel.State == LoadSpanState.NotLoaded )
				{
					if( !LoadSpan.EudLabel.Load )
					{
						this.LogLazyLoad();
						loadSpan.EudLabel.Load = true ;
					}
					ChangeStatusService.Fill( ( ChangeStatus )this);
				}
				return this.eudLabel;
			}
		
			set
			{		 
				VerifyIsEditable();
				string strEudLabel = (value == null ? String.Empty : value.Trim());
		
				if (IsLoading)
				{
					LoadSpan.EudLabel.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if( LoadSpan.EudLabel.State == LoadSpanState.NotLoaded || eudLabel != strEudLabel)
				{
					LoadSpan.EudLabel.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
		
				this.eudLabel = strEudLabel;
			}
		}
		#endregion
		#region Type
		
		public virtual ChangeStatusTypes Type
		{
			get
			{
				if( !this.IsLoading && !this.IsNew && LoadSpan.Type.State == LoadSpanState.NotLoaded )
				{
					if( !LoadSpan.Type.Load )
					{
						this.LogLazyLoad();
						loadSpan.Type.Load = true ;
					}
					// Type is filled the same way; a new entity reports Open until a value is set.
					ChangeStatusService.Fill( ( ChangeStatus )this);
				}
				return this.type;
			}
		
			set
			{		 
				VerifyIsEditable();
				Fenvolia.cSupport.Entities.ChangeStatusTypes intType = value;
		
				if (IsLoading)
				{
					LoadSpan.Type.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if( LoadSpan.Type.State == LoadSpanState.NotLoaded || type != intType)
				{
					LoadSpan.Type.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
		
				this.type = intType;
			}
		}
		#endregion
				
		#endregion

		#region Base Method Overrides

		#endregion
		
		#region Methods

		/// <summary>
		/// Unlike the constructor, keeps the given instance so the caller shares it; null throws
		/// ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(ChangeStatusLoadSpan loadSpan)
		{
			if (loadSpan == null) throw new ArgumentNullException("loadSpan");
			this.loadSpan = loadSpan;
		}

		internal override void SetReadOnly()
		{
			// Adds nothing beyond the base lock, because this entity has no entity-typed fields to
			// lock.
			base.SetReadOnly();		
		}

		#endregion
	}
}
