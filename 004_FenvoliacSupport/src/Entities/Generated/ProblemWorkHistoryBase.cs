/*
 * Abstract entity base for a problem work history entry whose scalar fields and owning
 * SupportRepresentative are lazy-loaded and change-tracked through a ProblemWorkHistoryLoadSpan.
 * Reading a field that is NotLoaded, on an entity that is neither loading nor new, flags the
 * field, logs the first such read and calls Services.ProblemWorkHistoryService.Fill on this
 * entity. Setters call VerifyIsEditable and mark the field Loaded while loading, or Dirty when it
 * was unloaded or changed. The owner is kept read-only and shares this entity's Owner sub-span.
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
	public abstract class ProblemWorkHistoryBase
		: EntityBase
	{
		public ProblemWorkHistoryBase()
			: this(0)
		{}


		public ProblemWorkHistoryBase(int identifier)
			: this(identifier, null)
		{}


		/// <summary>
		/// With no span given, a fresh one built with false is used. Otherwise a new span instance
		/// is built from the given one.
		/// </summary>
		public ProblemWorkHistoryBase(int identifier, ProblemWorkHistoryLoadSpan problemWorkHistoryLoadSpan)
			: base(identifier)
		{
			if(problemWorkHistoryLoadSpan == null)
			{
				this.loadSpan = new ProblemWorkHistoryLoadSpan(false);
			}
			else
			{
				this.loadSpan = new ProblemWorkHistoryLoadSpan(problemWorkHistoryLoadSpan);
			}
		}


		/// <summary>
		/// Lazily recreates the span so it is never null for the accessors.
		/// </summary>
		public ProblemWorkHistoryLoadSpan LoadSpan
		{
			get
			{
				if(this.loadSpan == null)
				{
					this.loadSpan = new ProblemWorkHistoryLoadSpan(false);
				}
                
				return this.loadSpan;
			}
		}


		public virtual DateTime CreatedDate
		{
			get
            {
				// Skipped during loading and for new entities, so Fill is not re-entered while it
				// populates fields.
				if(!IsLoading && !IsNew && this.LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.CreatedDate.Load)
					{
						LogLazyLoad();
						// Using the private field is sound here because the LoadSpan property in
						// the condition already created it.
						this.loadSpan.CreatedDate.Load = true;
					}
					Services.ProblemWorkHistoryService.Fill((ProblemWorkHistory)this);
				}
				return this.createdDate;
			}
			set
            {
				VerifyIsEditable();
				DateTime newValue = value;
				// During a load the field is marked Loaded. Outside a load, a change or a first
				// set marks it Dirty, and nothing here clears Dirty.
				if(IsLoading)
				{
					this.LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded || this.createdDate != newValue)
				{
					this.LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
				}
				this.createdDate = newValue;
			}
		}


		public virtual string Entry
		{
			get
            {
				if(!IsLoading && !IsNew && this.LoadSpan.Entry.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.Entry.Load)
					{
						LogLazyLoad();
						this.loadSpan.Entry.Load = true;
					}
					Services.ProblemWorkHistoryService.Fill((ProblemWorkHistory)this);
				}
				return this.entry;
			}
			set
            {
				VerifyIsEditable();
				// Trims and turns null into empty before comparing, so whitespace-only differences
				// leave a loaded field clean.
				string newValue = value == null ? string.Empty : value.Trim();
				if(IsLoading)
				{
					this.LoadSpan.Entry.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Entry.State == LoadSpanState.NotLoaded || this.entry != newValue)
				{
					this.LoadSpan.Entry.SetState(LoadSpanState.Dirty);
				}
				this.entry = newValue;
			}
		}


		public virtual string ProblemNumber
		{
			get
            {
				if(!IsLoading && !IsNew && this.LoadSpan.ProblemNumber.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ProblemNumber.Load)
					{
						LogLazyLoad();
						this.loadSpan.ProblemNumber.Load = true;
					}
					Services.ProblemWorkHistoryService.Fill((ProblemWorkHistory)this);
				}
				return this.problemNumber;
			}
			set
            {
				VerifyIsEditable();
				string newValue = value == null ? string.Empty : value.Trim();
				if(IsLoading)
				{
					this.LoadSpan.ProblemNumber.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.ProblemNumber.State == LoadSpanState.NotLoaded || this.problemNumber != newValue)
				{
					this.LoadSpan.ProblemNumber.SetState(LoadSpanState.Dirty);
				}
				this.problemNumber = newValue;
			}
		}


		public virtual int TimeWorked
		{
			get
            {
				if(!IsLoading && !IsNew && this.LoadSpan.TimeWorked.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.TimeWorked.Load)
					{
						LogLazyLoad();
						this.loadSpan.TimeWorked.Load = true;
					}
					Services.ProblemWorkHistoryService.Fill((ProblemWorkHistory)this);
				}
				return this.timeWorked;
			}
			set
            {
				VerifyIsEditable();
				// With 30 stored and Loaded, setting 30 keeps it Loaded, while setting 45 marks it
				// Dirty.
				int newValue = value;
				if(IsLoading)
				{
					this.LoadSpan.TimeWorked.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.TimeWorked.State == LoadSpanState.NotLoaded || this.timeWorked != newValue)
				{
					this.LoadSpan.TimeWorked.SetState(LoadSpanState.Dirty);
				}
				this.timeWorked = newValue;
			}
		}


		public virtual SupportRepresentative Owner
		{
			get
            {
				if(!IsLoading && !IsNew && this.LoadSpan.Owner.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.Owner.Load)
					{
						LogLazyLoad();
						this.LoadSpan.Owner.Load = true;
					}
					Services.ProblemWorkHistoryService.Fill((ProblemWorkHistory)this);
				}
				// A missing owner is replaced by a read-only placeholder bound to the Owner
				// sub-span, so callers never get null.
				if(this.owner == null)
				{
					this.owner = new SupportRepresentative();
					this.LoadSpan.Owner.Merge(this.owner.LoadSpan);
					this.owner.SetLoadSpan(this.LoadSpan.Owner);
					this.owner.SetReadOnly();
				}
				return this.owner;
			}
			set
            {
				VerifyIsEditable();
				SupportRepresentative newValue = value;
				if(IsLoading)
				{
					this.LoadSpan.Owner.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Owner.State == LoadSpanState.NotLoaded || this.owner != newValue)
				{
					this.LoadSpan.Owner.SetState(LoadSpanState.Dirty);
				}
				this.owner = newValue;
				// An owner with a different span has that span merged into the Owner sub-span and
				// then rebound to it. The owner is always made read-only.
				if(this.owner != null)
				{
					if(this.owner.LoadSpan != this.LoadSpan.Owner)
					{
						this.LoadSpan.Owner.Merge(this.owner.LoadSpan);
						this.owner.SetLoadSpan(this.LoadSpan.Owner);
					}
					this.owner.SetReadOnly();
				}
			}
		}


		/// <summary>
		/// Shares the given span rather than building a new one. Null throws ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(ProblemWorkHistoryLoadSpan loadSpan)
		{
            
			if(loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}


		/// <summary>
		/// Cascades read-only to the owner only if it is already set.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			if(this.owner != null)
			{
				this.owner.SetReadOnly();
			}
		}



		/// <summary>
		/// The owner stays null until assigned or until the first read creates a placeholder.
		/// </summary>
		protected int timeWorked;
		protected SupportRepresentative owner;


		private ProblemWorkHistoryLoadSpan loadSpan;

		/// <summary>
		/// Defaults returned by a new entity, or one read while loading, before values are set.
		/// </summary>
		protected DateTime createdDate = DateTime.MinValue;
		protected string entry = string.Empty;
		protected string problemNumber = string.Empty;

	}

}
