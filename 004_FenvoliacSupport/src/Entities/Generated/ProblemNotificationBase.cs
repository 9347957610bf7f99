/*
 * Abstract entity base for a problem notification whose scalar fields and related entities are
 * lazy-loaded and change-tracked through a per-field load span. When the entity is neither loading
 * nor new and a field's span state is NotLoaded, reading that field flags it for loading (logging
 * the lazy load the first time) and calls Services.ProblemNotificationService.Fill on this entity.
 * Every setter first calls VerifyIsEditable, then marks the field Loaded during a load, or Dirty
 * when it was unloaded or its value changed. Related entities are kept read-only and are bound to
 * the matching sub-span of this entity's span, and SetReadOnly cascades to them.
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
	public abstract class ProblemNotificationBase
		: EntityBase
	{
		/// <summary>
		/// Uses identifier 0 and goes through the two-argument constructor with no span.
		/// </summary>
		public ProblemNotificationBase()
			: this(0)
		{}


		public ProblemNotificationBase(int identifier)
			: this(identifier, null)
		{}


		/// <summary>
		/// A null span gets a fresh span built with false. Otherwise a new span instance is built
		/// from the given one, so this entity does not hold the caller's object the way SetLoadSpan
		/// does.
		/// </summary>
		public ProblemNotificationBase(int identifier, ProblemNotificationLoadSpan problemNotificationLoadSpan)
			: base(identifier)
		{
			if(problemNotificationLoadSpan == null)
			{
				this.loadSpan = new ProblemNotificationLoadSpan(false);
			}
			else
			{
				this.loadSpan = new ProblemNotificationLoadSpan(problemNotificationLoadSpan);
			}
		}


		/// <summary>
		/// Recreates the span if the field is null, so callers and the accessors below never see a
		/// null span.
		/// </summary>
		public ProblemNotificationLoadSpan LoadSpan
		{
			get
			{
				if(this.loadSpan == null)
				{
					this.loadSpan = new ProblemNotificationLoadSpan(false);
				}
                
				return this.loadSpan;
			}
		}


		public virtual DateTime DateCreated
		{
			get
            {
				// Skipped while IsLoading or IsNew, so a read made during a fill, or on an entity
				// flagged new, does not start another Fill. On those paths the getter returns the
				// backing field as it stands, for example DateTime.MinValue on a new entity.
				if(!IsLoading && !IsNew && this.LoadSpan.DateCreated.State == LoadSpanState.NotLoaded)
				{
					// Setting Load means the lazy load is logged only on the first such read. Fill
					// is still called on every read that finds the state NotLoaded.
					if(!this.LoadSpan.DateCreated.Load)
					{
						LogLazyLoad();
						// The private field is used directly here. It cannot be null, because the
						// LoadSpan property in the condition above already created it.
						this.loadSpan.DateCreated.Load = true;
					}
					Services.ProblemNotificationService.Fill((ProblemNotification)this);
				}
				return this.dateCreated;
			}
			set
            {
				VerifyIsEditable();
				DateTime newValue = value;
				// During a load the field is marked Loaded, not Dirty. Otherwise it becomes Dirty
				// if it was never loaded or the value differs. Nothing here ever resets Dirty to
				// Loaded.
				if(IsLoading)
				{
					this.LoadSpan.DateCreated.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.DateCreated.State == LoadSpanState.NotLoaded || this.dateCreated != newValue)
				{
					this.LoadSpan.DateCreated.SetState(LoadSpanState.Dirty);
				}
				this.dateCreated = newValue;
			}
		}


		public virtual string Message
		{
			get
            {
				if(!IsLoading && !IsNew && this.LoadSpan.Message.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.Message.Load)
					{
						LogLazyLoad();
						this.loadSpan.Message.Load = true;
					}
					Services.ProblemNotificationService.Fill((ProblemNotification)this);
				}
				return this.message;
			}
			set
            {
				VerifyIsEditable();
				// Null becomes empty and other values are trimmed before the comparison. If "abc"
				// is stored and Loaded, setting "abc " leaves the state Loaded, while setting
				// "abd" marks it Dirty.
				string newValue = value == null ? string.Empty : value.Trim();
				if(IsLoading)
				{
					this.LoadSpan.Message.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Message.State == LoadSpanState.NotLoaded || this.message != newValue)
				{
					this.LoadSpan.Message.SetState(LoadSpanState.Dirty);
				}
				this.message = newValue;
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
					Services.ProblemNotificationService.Fill((ProblemNotification)this);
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


		public virtual ProblemNotificationEvent ProblemEvent
		{
			get
            {
				if(!IsLoading && !IsNew && this.LoadSpan.ProblemEvent.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ProblemEvent.Load)
					{
						LogLazyLoad();
						this.loadSpan.ProblemEvent.Load = true;
					}
					Services.ProblemNotificationService.Fill((ProblemNotification)this);
				}
				return this.problemEvent;
			}
			set
            {
				VerifyIsEditable();
				ProblemNotificationEvent newValue = value;
				if(IsLoading)
				{
					this.LoadSpan.ProblemEvent.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.ProblemEvent.State == LoadSpanState.NotLoaded || this.problemEvent != newValue)
				{
					this.LoadSpan.ProblemEvent.SetState(LoadSpanState.Dirty);
				}
				this.problemEvent = newValue;
			}
		}


		public virtual Problem Problem
		{
			get
            {
				if(!IsLoading && !IsNew && this.LoadSpan.Problem.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.Problem.Load)
					{
						LogLazyLoad();
						this.LoadSpan.Problem.Load = true;
					}
					Services.ProblemNotificationService.Fill((ProblemNotification)this);
				}
				// When the field is null, a placeholder is created, its span is merged into this
				// entity's Problem sub-span, and that sub-span is then shared with it. As a result
				// the getter never returns null, and what it returns is read-only.
				if(this.problem == null)
				{
					this.problem = new Problem();
					this.LoadSpan.Problem.Merge(this.problem.LoadSpan);
					this.problem.SetLoadSpan(this.LoadSpan.Problem);
					this.problem.SetReadOnly();
				}
				return this.problem;
			}
			set
            {
				VerifyIsEditable();
				Problem newValue = value;
				if(IsLoading)
				{
					this.LoadSpan.Problem.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Problem.State == LoadSpanState.NotLoaded || this.problem != newValue)
				{
					this.LoadSpan.Problem.SetState(LoadSpanState.Dirty);
				}
				this.problem = newValue;
				// A non-null value with its own span is merged into the sub-span and rebound to
				// it, so both objects track one span. Setting null leaves the field null until the
				// next read creates a placeholder.
				if(this.problem != null)
				{
					if(this.problem.LoadSpan != this.LoadSpan.Problem)
					{
						this.LoadSpan.Problem.Merge(this.problem.LoadSpan);
						this.problem.SetLoadSpan(this.LoadSpan.Problem);
					}
					this.problem.SetReadOnly();
				}
			}
		}


		/// <summary>
		/// Same lazy-load, placeholder and span-sharing rules as Problem, tracked in the Assignee
		/// sub-span.
		/// </summary>
		public virtual SupportRepresentative Assignee
		{
			get
            {
				if(!IsLoading && !IsNew && this.LoadSpan.Assignee.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.Assignee.Load)
					{
						LogLazyLoad();
						this.LoadSpan.Assignee.Load = true;
					}
					Services.ProblemNotificationService.Fill((ProblemNotification)this);
				}
				if(this.assignee == null)
				{
					this.assignee = new SupportRepresentative();
					this.LoadSpan.Assignee.Merge(this.assignee.LoadSpan);
					this.assignee.SetLoadSpan(this.LoadSpan.Assignee);
					this.assignee.SetReadOnly();
				}
				return this.assignee;
			}
			set
            {
				VerifyIsEditable();
				SupportRepresentative newValue = value;
				if(IsLoading)
				{
					this.LoadSpan.Assignee.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Assignee.State == LoadSpanState.NotLoaded || this.assignee != newValue)
				{
					this.LoadSpan.Assignee.SetState(LoadSpanState.Dirty);
				}
				this.assignee = newValue;
				if(this.assignee != null)
				{
					if(this.assignee.LoadSpan != this.LoadSpan.Assignee)
					{
						this.LoadSpan.Assignee.Merge(this.assignee.LoadSpan);
						this.assignee.SetLoadSpan(this.LoadSpan.Assignee);
					}
					this.assignee.SetReadOnly();
				}
			}
		}


		/// <summary>
		/// Same rules as Assignee, but tracked in its own OldAssignee sub-span.
		/// </summary>
		public virtual SupportRepresentative OldAssignee
		{
			get
            {
				if(!IsLoading && !IsNew && this.LoadSpan.OldAssignee.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.OldAssignee.Load)
					{
						LogLazyLoad();
						this.LoadSpan.OldAssignee.Load = true;
					}
					Services.ProblemNotificationService.Fill((ProblemNotification)this);
				}
				if(this.oldAssignee == null)
				{
					this.oldAssignee = new SupportRepresentative();
					this.LoadSpan.OldAssignee.Merge(this.oldAssignee.LoadSpan);
					this.oldAssignee.SetLoadSpan(this.LoadSpan.OldAssignee);
					this.oldAssignee.SetReadOnly();
				}
				return this.oldAssignee;
			}
			set
            {
				VerifyIsEditable();
				SupportRepresentative newValue = value;
				if(IsLoading)
				{
					this.LoadSpan.OldAssignee.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.OldAssignee.State == LoadSpanState.NotLoaded || this.oldAssignee != newValue)
				{
					this.LoadSpan.OldAssignee.SetState(LoadSpanState.Dirty);
				}
				this.oldAssignee = newValue;
				if(this.oldAssignee != null)
				{
					if(this.oldAssignee.LoadSpan != this.LoadSpan.OldAssignee)
					{
						this.LoadSpan.OldAssignee.Merge(this.oldAssignee.LoadSpan);
						this.oldAssignee.SetLoadSpan(this.LoadSpan.OldAssignee);
					}
					this.oldAssignee.SetReadOnly();
				}
			}
		}


		/// <summary>
		/// Same rules again, with the Author sub-span.
		/// </summary>
		public virtual SupportRepresentative Author
		{
			get
            {
				if(!IsLoading && !IsNew && this.LoadSpan.Author.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.Author.Load)
					{
						LogLazyLoad();
						this.LoadSpan.Author.Load = true;
					}
					Services.ProblemNotificationService.Fill((ProblemNotification)this);
				}
				if(this.author == null)
				{
					this.author = new SupportRepresentative();
					this.LoadSpan.Author.Merge(this.author.LoadSpan);
					this.author.SetLoadSpan(this.LoadSpan.Author);
					this.author.SetReadOnly();
				}
				return this.author;
			}
			set
            {
				VerifyIsEditable();
				SupportRepresentative newValue = value;
				if(IsLoading)
				{
					this.LoadSpan.Author.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Author.State == LoadSpanState.NotLoaded || this.author != newValue)
				{
					this.LoadSpan.Author.SetState(LoadSpanState.Dirty);
				}
				this.author = newValue;
				if(this.author != null)
				{
					if(this.author.LoadSpan != this.LoadSpan.Author)
					{
						this.LoadSpan.Author.Merge(this.author.LoadSpan);
						this.author.SetLoadSpan(this.LoadSpan.Author);
					}
					this.author.SetReadOnly();
				}
			}
		}


		/// <summary>
		/// Same rules again, with the InitiatingSupportRep sub-span.
		/// </summary>
		public virtual SupportRepresentative InitiatingSupportRep
		{
			get
            {
				if(!IsLoading && !IsNew && this.LoadSpan.InitiatingSupportRep.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.InitiatingSupportRep.Load)
					{
						LogLazyLoad();
						this.LoadSpan.InitiatingSupportRep.Load = true;
					}
					Services.ProblemNotificationService.Fill((ProblemNotification)this);
				}
				if(this.initiatingSupportRep == null)
				{
					this.initiatingSupportRep = new SupportRepresentative();
					this.LoadSpan.InitiatingSupportRep.Merge(this.initiatingSupportRep.LoadSpan);
					this.initiatingSupportRep.SetLoadSpan(this.LoadSpan.InitiatingSupportRep);
					this.initiatingSupportRep.SetReadOnly();
				}
				return this.initiatingSupportRep;
			}
			set
            {
				VerifyIsEditable();
				SupportRepresentative newValue = value;
				if(IsLoading)
				{
					this.LoadSpan.InitiatingSupportRep.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.InitiatingSupportRep.State == LoadSpanState.NotLoaded || this.initiatingSupportRep != newValue)
				{
					this.LoadSpan.InitiatingSupportRep.SetState(LoadSpanState.Dirty);
				}
				this.initiatingSupportRep = newValue;
				if(this.initiatingSupportRep != null)
				{
					if(this.initiatingSupportRep.LoadSpan != this.LoadSpan.InitiatingSupportRep)
					{
						this.LoadSpan.InitiatingSupportRep.Merge(this.initiatingSupportRep.LoadSpan);
						this.initiatingSupportRep.SetLoadSpan(this.LoadSpan.InitiatingSupportRep);
					}
					this.initiatingSupportRep.SetReadOnly();
				}
			}
		}


		/// <summary>
		/// Unlike the constructor, this stores the given instance itself, so the caller and this
		/// entity share one span. Null throws ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(ProblemNotificationLoadSpan loadSpan)
		{
            
			if(loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}


		/// <summary>
		/// Cascades only to related entities that are already set. Placeholders created later by
		/// the getters are made read-only when they are created.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			if(this.problem != null)
			{
				this.problem.SetReadOnly();
			}
			if(this.assignee != null)
			{
				this.assignee.SetReadOnly();
			}
			if(this.oldAssignee != null)
			{
				this.oldAssignee.SetReadOnly();
			}
			if(this.author != null)
			{
				this.author.SetReadOnly();
			}
			if(this.initiatingSupportRep != null)
			{
				this.initiatingSupportRep.SetReadOnly();
			}
		}



		/// <summary>
		/// Null until assigned or until the first getter call creates a placeholder.
		/// </summary>
		protected Problem problem;
		protected SupportRepresentative assignee;
		protected SupportRepresentative oldAssignee;
		protected SupportRepresentative author;
		protected SupportRepresentative initiatingSupportRep;


		/// <summary>
		/// Private, so subclasses go through LoadSpan, which recreates the span when it is null.
		/// </summary>
		private ProblemNotificationLoadSpan loadSpan;

		/// <summary>
		/// These defaults are what a new entity, or one read while loading, returns before values
		/// are set.
		/// </summary>
		protected DateTime dateCreated = DateTime.MinValue;
		protected string message = string.Empty;
		protected string problemNumber = string.Empty;
		protected ProblemNotificationEvent problemEvent = 0;

	}

}
