using System;
using System.Data.SqlClient;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;
namespace Fenvolia.cSupport.Entities.Generated
{
	///<summary>
	///	The generated base class for the <see cref="Fenvolia.cSupport.Entities.Urgency"/> entity type.
	///</summary>
	public abstract class UrgencyBase : EntityBase
	{
		#region Class Members
		protected string name = string.Empty;
		protected int position = 0;
		protected bool pendingDeletion = false;
		#endregion

		#region Load Span
		private Fenvolia.cSupport.Entities.LoadSpans.UrgencyLoadSpan loadSpan;

		///<summary>
		/// Initializes a new empty instance of the <see cref="UrgencyBase"/> class.
		///</summary>
		public UrgencyBase() : this(0)
		{
		}

		///<summary>
		/// Initializes a new instance of the <see cref="UrgencyBase"/> class with the specified identifier.
		///</summary>
		///<param name="identifier">The id for the new, empty <see cref="Urgency"/> object. Defaults to 0.</param>
		public UrgencyBase(int identifier) : this(identifier, null)
		{
		}

		///<summary>
		/// Initializes a new instance of the <see cref="UrgencyBase"/> class with the specified identifier and load span.
		///</summary>
		///<param name="identifier">The id for the new, empty <see cref="Urgency"/> object. Defaults to 0.</param>
		///<param name="urgencyLoadSpan">The child load span to be followed by this instance.</param>
		public UrgencyBase(int identifier, UrgencyLoadSpan urgencyLoadSpan) : base(identifier)
		{
			// A null span gives a fresh span built with false. Otherwise a new span object is
			// built from the given one, not the caller's object.
			this.loadSpan = urgencyLoadSpan == null ? new UrgencyLoadSpan(false) : new UrgencyLoadSpan(urgencyLoadSpan);
		}

		///<summary>
		///	Defines the parts of the <see cref="Generated::Fenvolia.cSupport.Entities.Urgency">Urgency</see> object that will be loaded.
		///</summary>
		public Fenvolia.cSupport.Entities.LoadSpans.UrgencyLoadSpan LoadSpan
		{
			get
			{
				// Recreates a missing span so that this getter never returns null.
				if (this.loadSpan == null)
				{
					this.loadSpan = new UrgencyLoadSpan(false);
				}

				return this.loadSpan;
			}
		}
		#endregion

		#region Public Properties
		///<summary>
		///	This property maps to the Name property on the <see cref="Fenvolia.cSupport.Entities.Urgency">Urgency</see> entity.
		///</summary>
		public virtual string Name
		{
			get
			{
				// There is no database read for a new urgency or during a load. A new one returns
				// an empty name, position 0 and false.
				if(!IsLoading && !IsNew && this.LoadSpan.Name.State == LoadSpanState.NotLoaded)
				{
					// The first unplanned read sets the Load flag and logs it. UrgencyService.Fill
					// then fills the whole urgency.
					if(!this.LoadSpan.Name.Load)
					{
						LogLazyLoad();
						this.loadSpan.Name.Load = true;
					}
					UrgencyService.Fill(this as Urgency);
				}
				return name;
			}
			set
			{
				VerifyIsEditable();
				// Null becomes an empty string and other values are trimmed, so "  High " is
				// stored as "High". Name is never null.
				string oldValue = value == null ? string.Empty : value.Trim();
				if(IsLoading)
				{
					this.LoadSpan.Name.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Name.State == LoadSpanState.NotLoaded || name != oldValue)
				{
					this.LoadSpan.Name.SetState(LoadSpanState.Dirty);
				}
				this.name = oldValue;
			}
		}

		///<summary>
		///	This property maps to the Position property on the <see cref="Fenvolia.cSupport.Entities.Urgency">Urgency</see> entity.
		///</summary>
		public virtual int Position
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.Position.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.Position.Load)
					{
						LogLazyLoad();
						this.loadSpan.Position.Load = true;
					}
					UrgencyService.Fill(this as Urgency);
				}
				return position;
			}
			set
			{
				VerifyIsEditable();
				// There is no range or uniqueness check here. Any int, including a negative one or
				// one already used by another urgency, is stored.
				int oldValue = value;
				if(IsLoading)
				{
					this.LoadSpan.Position.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Position.State == LoadSpanState.NotLoaded || position != oldValue)
				{
					this.LoadSpan.Position.SetState(LoadSpanState.Dirty);
				}
				this.position = oldValue;
			}
		}

		///<summary>
		///	This property maps to the PendingDeletion property on the <see cref="Fenvolia.cSupport.Entities.Urgency">Urgency</see> entity.
		///</summary>
		public virtual bool PendingDeletion
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.PendingDeletion.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.PendingDeletion.Load)
					{
						LogLazyLoad();
						this.loadSpan.PendingDeletion.Load = true;
					}
					UrgencyService.Fill(this as Urgency);
				}
				return pendingDeletion;
			}
			set
			{
				VerifyIsEditable();
				// The setter only stores the flag and marks it Dirty. Nothing here removes the
				// urgency.
				bool oldValue = value;
				if(IsLoading)
				{
					this.LoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.PendingDeletion.State == LoadSpanState.NotLoaded || pendingDeletion != oldValue)
				{
					this.LoadSpan.PendingDeletion.SetState(LoadSpanState.Dirty);
				}
				this.pendingDeletion = oldValue;
			}
		}
		#endregion

		#region SetLoadSpan
		/// <summary>
		/// Sets the load span for this instance.
		/// </summary>
		/// <param name="loadSpan">The <see cref="UrgencyLoadSpan"/> to follow for this instance.</param>
		internal void SetLoadSpan(UrgencyLoadSpan loadSpan)
		{
			// A null span is rejected. The span is stored by reference, so it is shared with the
			// caller.
			if(loadSpan ==  null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}
		#endregion

		#region SetReadOnly
		/// <summary>
		/// Sets this entity to read only mode.
		/// </summary>
		internal override void SetReadOnly()
		{
			// Urgency has no related entities to cascade to, so only the base state changes.
			base.SetReadOnly();
		}
		#endregion
	}
}
