/*
 * Abstract entity base for a problem status whose scalar fields are lazy-loaded and change-tracked
 * through a ProblemStatusLoadSpan. A read from an entity that is neither loading nor new, where
 * the field's state is NotLoaded, flags the field, logs the first such read and calls
 * Services.ProblemStatusService.Fill on this entity. Each setter calls VerifyIsEditable, then
 * marks the field Loaded while loading, or Dirty if it was unloaded or changed.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;



namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Entity base class.
	/// </summary>
	/// <seealso cref="EntityBase"/>
	public abstract class ProblemStatusBase
		: EntityBase
	{
		public ProblemStatusBase()
			: this(0)
		{}


		public ProblemStatusBase(int identifier)
			: this(identifier, null)
		{}


		/// <summary>
		/// A null span gets a fresh one built with false. Otherwise a new span instance is built
		/// from the argument rather than storing the argument itself.
		/// </summary>
		public ProblemStatusBase(int identifier, ProblemStatusLoadSpan problemStatusLoadSpan)
			: base(identifier)
		{
			if(problemStatusLoadSpan == null)
			{
				this.loadSpan = new ProblemStatusLoadSpan(false);
			}
			else
			{
				this.loadSpan = new ProblemStatusLoadSpan(problemStatusLoadSpan);
			}
		}


		/// <summary>
		/// Recreates the span if it is null.
		/// </summary>
		public ProblemStatusLoadSpan LoadSpan
		{
			get
			{
				if(this.loadSpan == null)
				{
					this.loadSpan = new ProblemStatusLoadSpan(false);
				}
                
				return this.loadSpan;
			}
		}


		public virtual bool PendingDeletion
		{
			get
            {
				// Not run while loading or for a new entity, which avoids a nested Fill during a
				// load. Fill runs on every read that still finds NotLoaded, while the log happens
				// only once.
				if(!IsLoading && !IsNew && this.LoadSpan.PendingDeletion.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.PendingDeletion.Load)
					{
						LogLazyLoad();
						// The private field is non-null here because the LoadSpan property in the
						// condition already ensured it.
						this.loadSpan.PendingDeletion.Load = true;
					}
					Services.ProblemStatusService.Fill((ProblemStatus)this);
				}
				return this.pendingDeletion;
			}
			set
            {
				VerifyIsEditable();
				bool newValue = value;
				// With true stored and Loaded, setting true keeps it Loaded and setting false
				// marks it Dirty. An unloaded field is always marked Dirty when set outside a
				// load.
				if(IsLoading)
				{
					this.LoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.PendingDeletion.State == LoadSpanState.NotLoaded || this.pendingDeletion != newValue)
				{
					this.LoadSpan.PendingDeletion.SetState(LoadSpanState.Dirty);
				}
				this.pendingDeletion = newValue;
			}
		}


		public virtual string Label
		{
			get
            {
				if(!IsLoading && !IsNew && this.LoadSpan.Label.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.Label.Load)
					{
						LogLazyLoad();
						this.loadSpan.Label.Load = true;
					}
					Services.ProblemStatusService.Fill((ProblemStatus)this);
				}
				return this.label;
			}
			set
            {
				VerifyIsEditable();
				// Null is stored as empty and values are trimmed, so setting " Open " stores
				// "Open", and setting "Open " over a loaded "Open" does not dirty the field.
				string newValue = value == null ? string.Empty : value.Trim();
				if(IsLoading)
				{
					this.LoadSpan.Label.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Label.State == LoadSpanState.NotLoaded || this.label != newValue)
				{
					this.LoadSpan.Label.SetState(LoadSpanState.Dirty);
				}
				this.label = newValue;
			}
		}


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
					Services.ProblemStatusService.Fill((ProblemStatus)this);
				}
				return this.position;
			}
			set
            {
				VerifyIsEditable();
				int newValue = value;
				if(IsLoading)
				{
					this.LoadSpan.Position.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Position.State == LoadSpanState.NotLoaded || this.position != newValue)
				{
					this.LoadSpan.Position.SetState(LoadSpanState.Dirty);
				}
				this.position = newValue;
			}
		}


		public virtual string EudLabel
		{
			get
            {
				if(!IsLoading && !IsNew && this.LoadSpan.EudLabel.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.EudLabel.Load)
					{
						LogLazyLoad();
						this.loadSpan.EudLabel.Load = true;
					}
					Services.ProblemStatusService.Fill((ProblemStatus)this);
				}
				return this.eudLabel;
			}
			set
            {
				VerifyIsEditable();
				string newValue = value == null ? string.Empty : value.Trim();
				if(IsLoading)
				{
					this.LoadSpan.EudLabel.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.EudLabel.State == LoadSpanState.NotLoaded || this.eudLabel != newValue)
				{
					this.LoadSpan.EudLabel.SetState(LoadSpanState.Dirty);
				}
				this.eudLabel = newValue;
			}
		}


		public virtual ProblemStatusTypes Type
		{
			get
            {
				if(!IsLoading && !IsNew && this.LoadSpan.Type.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.Type.Load)
					{
						LogLazyLoad();
						this.loadSpan.Type.Load = true;
					}
					Services.ProblemStatusService.Fill((ProblemStatus)this);
				}
				return this.type;
			}
			set
            {
				VerifyIsEditable();
				ProblemStatusTypes newValue = value;
				if(IsLoading)
				{
					this.LoadSpan.Type.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Type.State == LoadSpanState.NotLoaded || this.type != newValue)
				{
					this.LoadSpan.Type.SetState(LoadSpanState.Dirty);
				}
				this.type = newValue;
			}
		}


		/// <summary>
		/// Stores the given span itself, sharing it with the caller. Null throws.
		/// </summary>
		internal void SetLoadSpan(ProblemStatusLoadSpan loadSpan)
		{
            
			if(loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}


		/// <summary>
		/// Only the base behaviour is applied, because this entity holds no related entities to
		/// cascade to.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}



		/// <summary>
		/// Default to false and 0 until set or filled.
		/// </summary>
		protected bool pendingDeletion;
		protected int position;


		private ProblemStatusLoadSpan loadSpan;

		/// <summary>
		/// Strings start empty, matching the null-to-empty rule in the setters, and the enum starts
		/// at 0.
		/// </summary>
		protected string label = string.Empty;
		protected string eudLabel = string.Empty;
		protected ProblemStatusTypes type = 0;

	}

}
