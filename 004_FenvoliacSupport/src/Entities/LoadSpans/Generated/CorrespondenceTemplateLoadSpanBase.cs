/*
 * Describes which CorrespondenceTemplate columns and which related SupportRepresentative data a
 * query should load, and tracks each one's state. Every column gets a lazily created
 * LoadSpanProperty, and ModifiedByRep is a nested SupportRepresentativeLoadSpan. The copy
 * constructor, LoadProperties, IsBaseDirty, Merge and LoadAllProperties each walk the same sixteen
 * members in the same order. CorrespondenceTemplateLoadSpan derives from this class, calls base
 * first in its overrides, then handles its Attachments and AssociatedCategories spans.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	using System;
	using System.Data.SqlClient;
	
	/// <summary>
	/// Base LoadSpan class that specifies which data should be loaded for CorrespondenceTemplate.
	/// </summary>
	public abstract class CorrespondenceTemplateLoadSpanBase : LoadSpanBase
	{
		#region LoadSpanProperty

		/// <summary>
		/// Stays null until the Subject getter first runs; every other column field below follows
		/// the same pattern.
		/// </summary>
		private LoadSpanProperty subject;
	
		/// <summary>
		/// Gets the LoadSpanProperty object for the Subject field.
		/// </summary>
		public LoadSpanProperty Subject
		{
			get
			{
				// Reading any property getter allocates its LoadSpanProperty on first access, so
				// callers never see null. Even a read-only check such as IsBaseDirty creates all
				// the members it touches.
				if (this.subject == null)
				{
					// Passing this ties the new property to this span as its owner.
					this.subject = new LoadSpanProperty(this);
				}

				return this.subject;
			}
		}
		
		private LoadSpanProperty priority;
	
		/// <summary>
		/// Gets the LoadSpanProperty object for the Priority field.
		/// </summary>
		public LoadSpanProperty Priority
		{
			get
			{
				if (this.priority == null)
				{
					this.priority = new LoadSpanProperty(this);
				}

				return this.priority;
			}
		}
		
		private LoadSpanProperty body;
	
		/// <summary>
		/// Gets the LoadSpanProperty object for the Body field.
		/// </summary>
		public LoadSpanProperty Body
		{
			get
			{
				if (this.body == null)
				{
					this.body = new LoadSpanProperty(this);
				}

				return this.body;
			}
		}
		
		private LoadSpanProperty to;
	
		/// <summary>
		/// Gets the LoadSpanProperty object for the To field.
		/// </summary>
		public LoadSpanProperty To
		{
			get
			{
				if (this.to == null)
				{
					this.to = new LoadSpanProperty(this);
				}

				return this.to;
			}
		}
		
		private LoadSpanProperty from;
	
		/// <summary>
		/// Gets the LoadSpanProperty object for the From field.
		/// </summary>
		public LoadSpanProperty From
		{
			get
			{
				if (this.from == null)
				{
					this.from = new LoadSpanProperty(this);
				}

				return this.from;
			}
		}
		
		private LoadSpanProperty cc;
	
		/// <summary>
		/// Gets the LoadSpanProperty object for the Cc field.
		/// </summary>
		public LoadSpanProperty Cc
		{
			get
			{
				if (this.cc == null)
				{
					this.cc = new LoadSpanProperty(this);
				}

				return this.cc;
			}
		}
		
		private LoadSpanProperty bcc;
	
		/// <summary>
		/// Gets the LoadSpanProperty object for the Bcc field.
		/// </summary>
		public LoadSpanProperty Bcc
		{
			get
			{
				if (this.bcc == null)
				{
					this.bcc = new LoadSpanProperty(this);
				}

				return this.bcc;
			}
		}
		
		private LoadSpanProperty modifiedDate;
	
		/// <summary>
		/// Gets the LoadSpanProperty object for the ModifiedDate field.
		/// </summary>
		public LoadSpanProperty ModifiedDate
		{
			get
			{
				if (this.modifiedDate == null)
				{
					this.modifiedDate = new LoadSpanProperty(this);
				}

				return this.modifiedDate;
			}
		}
		
		private LoadSpanProperty title;
	
		/// <summary>
		/// Gets the LoadSpanProperty object for the Title field.
		/// </summary>
		public LoadSpanProperty Title
		{
			get
			{
				if (this.title == null)
				{
					this.title = new LoadSpanProperty(this);
				}

				return this.title;
			}
		}
		
		private LoadSpanProperty allowEdit;
	
		/// <summary>
		/// Gets the LoadSpanProperty object for the AllowEdit field.
		/// </summary>
		public LoadSpanProperty AllowEdit
		{
			get
			{
				if (this.allowEdit == null)
				{
					this.allowEdit = new LoadSpanProperty(this);
				}

				return this.allowEdit;
			}
		}
		
		private LoadSpanProperty templateActive;
	
		/// <summary>
		/// Gets the LoadSpanProperty object for the TemplateActive field.
		/// </summary>
		public LoadSpanProperty TemplateActive
		{
			get
			{
				if (this.templateActive == null)
				{
					this.templateActive = new LoadSpanProperty(this);
				}

				return this.templateActive;
			}
		}
		
		private LoadSpanProperty ccOthersToNotify;
	
		/// <summary>
		/// Gets the LoadSpanProperty object for the CcOthersToNotify field.
		/// </summary>
		public LoadSpanProperty CcOthersToNotify
		{
			get
			{
				if (this.ccOthersToNotify == null)
				{
					this.ccOthersToNotify = new LoadSpanProperty(this);
				}

				return this.ccOthersToNotify;
			}
		}
		
		private LoadSpanProperty guid;
	
		/// <summary>
		/// Gets the LoadSpanProperty object for the Guid field.
		/// </summary>
		public LoadSpanProperty Guid
		{
			get
			{
				if (this.guid == null)
				{
					this.guid = new LoadSpanProperty(this);
				}

				return this.guid;
			}
		}
		
		private LoadSpanProperty includeCustomerFromTicket;
	
		/// <summary>
		/// Gets the LoadSpanProperty object for the IncludeCustomerFromTicket field.
		/// </summary>
		public LoadSpanProperty IncludeCustomerFromTicket
		{
			get
			{
				if (this.includeCustomerFromTicket == null)
				{
					this.includeCustomerFromTicket = new LoadSpanProperty(this);
				}

				return this.includeCustomerFromTicket;
			}
		}
		
		private LoadSpanProperty containers;
	
		/// <summary>
		/// Gets the LoadSpanProperty object for the Containers field.
		/// </summary>
		public LoadSpanProperty Containers
		{
			get
			{
				if (this.containers == null)
				{
					this.containers = new LoadSpanProperty(this);
				}

				return this.containers;
			}
		}

		/// <summary>
		/// Unlike the column fields, this holds a whole nested span, so it carries its own Load
		/// flag, state and properties.
		/// </summary>
		private SupportRepresentativeLoadSpan modifiedByRep;
		
		/// <summary>
		/// Gets the LoadSpan for ModifiedByRep.
		/// </summary>
		public SupportRepresentativeLoadSpan ModifiedByRep
		{
			get
			{
				if (this.modifiedByRep == null)
				{
					// The false argument leaves the nested span's properties unset, and this is
					// passed as the span that created it.
					this.modifiedByRep = new SupportRepresentativeLoadSpan(false, this);
				}
				
				return this.modifiedByRep;
			}
		}
		
		#endregion
		
		/// <summary>
		/// Initializes a new instance of the CorrespondenceTemplateLoadSpanBase class.
		/// </summary>
		protected CorrespondenceTemplateLoadSpanBase(CorrespondenceTemplateLoadSpanBase loadSpan) : this(false, null)
		{
			// The chained this(false, null) has already built an empty span with no instantiating
			// span, so only Load flags are copied here. Each property's State is not copied.
			this.Load = loadSpan.Load;
			this.Subject.Load = loadSpan.Subject.Load;			
			this.Priority.Load = loadSpan.Priority.Load;			
			this.Body.Load = loadSpan.Body.Load;			
			this.To.Load = loadSpan.To.Load;			
			this.From.Load = loadSpan.From.Load;			
			this.Cc.Load = loadSpan.Cc.Load;			
			this.Bcc.Load = loadSpan.Bcc.Load;			
			this.ModifiedDate.Load = loadSpan.ModifiedDate.Load;			
			this.Title.Load = loadSpan.Title.Load;			
			this.AllowEdit.Load = loadSpan.AllowEdit.Load;			
			this.TemplateActive.Load = loadSpan.TemplateActive.Load;			
			this.CcOthersToNotify.Load = loadSpan.CcOthersToNotify.Load;			
			this.Guid.Load = loadSpan.Guid.Load;			
			this.IncludeCustomerFromTicket.Load = loadSpan.IncludeCustomerFromTicket.Load;			
			this.Containers.Load = loadSpan.Containers.Load;			

			// The nested span is rebuilt only when the source marks it for loading. Otherwise the
			// field stays null and the getter later creates a fresh, unloaded one. Reading
			// loadSpan.ModifiedByRep here creates it on the source if it did not exist yet.
			if(loadSpan.ModifiedByRep.Load)
			{
				// Builds a new SupportRepresentativeLoadSpan from the source's nested span, so the
				// copy does not hold the source's instance.
				this.modifiedByRep = new SupportRepresentativeLoadSpan(loadSpan.ModifiedByRep);
			}
		}
		
		/// <summary>
		/// Initializes a new instance of the CorrespondenceTemplateLoadSpanBase class.
		/// </summary>
		protected CorrespondenceTemplateLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal virtual bool LoadProperties
		{
			get 
			{
				// True as soon as any single column or the nested ModifiedByRep is marked to load.
				// For example, with only Title.Load set this returns true. The span's own Load
				// flag is not part of the test. The derived class ORs in its collection spans.
				return 
					this.Subject.Load
					 || this.Priority.Load
					 || this.Body.Load
					 || this.To.Load
					 || this.From.Load
					 || this.Cc.Load
					 || this.Bcc.Load
					 || this.ModifiedDate.Load
					 || this.Title.Load
					 || this.AllowEdit.Load
					 || this.TemplateActive.Load
					 || this.CcOthersToNotify.Load
					 || this.Guid.Load
					 || this.IncludeCustomerFromTicket.Load
					 || this.Containers.Load
					 || this.ModifiedByRep.Load
					;
			}
		}

		internal bool IsBaseDirty
		{
			get
			{
				// True if any of the sixteen members is in the Dirty state. The derived IsDirty
				// ORs this with its own collection spans' states.
				return
					this.Subject.State.Equals(LoadSpanState.Dirty)
				 || this.Priority.State.Equals(LoadSpanState.Dirty)
				 || this.Body.State.Equals(LoadSpanState.Dirty)
				 || this.To.State.Equals(LoadSpanState.Dirty)
				 || this.From.State.Equals(LoadSpanState.Dirty)
				 || this.Cc.State.Equals(LoadSpanState.Dirty)
				 || this.Bcc.State.Equals(LoadSpanState.Dirty)
				 || this.ModifiedDate.State.Equals(LoadSpanState.Dirty)
				 || this.Title.State.Equals(LoadSpanState.Dirty)
				 || this.AllowEdit.State.Equals(LoadSpanState.Dirty)
				 || this.TemplateActive.State.Equals(LoadSpanState.Dirty)
				 || this.CcOthersToNotify.State.Equals(LoadSpanState.Dirty)
				 || this.Guid.State.Equals(LoadSpanState.Dirty)
				 || this.IncludeCustomerFromTicket.State.Equals(LoadSpanState.Dirty)
				 || this.Containers.State.Equals(LoadSpanState.Dirty)
				 || this.ModifiedByRep.State.Equals(LoadSpanState.Dirty)
				;
			}
		}

		/// <summary>
		/// Folds the argument into this span, keeping load requests and taking the argument's
		/// states. The parameter is the derived type, whose override runs this first and then
		/// merges its collections.
		/// </summary>
		internal virtual void Merge(CorrespondenceTemplateLoadSpan loadSpan)
		{
			// Load flags are ORed, so a merge can add a request but never removes one. For
			// example, false with true gives true, and true with false stays true.
			this.Subject.Load = this.Subject.Load || loadSpan.Subject.Load;			
			this.Priority.Load = this.Priority.Load || loadSpan.Priority.Load;			
			this.Body.Load = this.Body.Load || loadSpan.Body.Load;			
			this.To.Load = this.To.Load || loadSpan.To.Load;			
			this.From.Load = this.From.Load || loadSpan.From.Load;			
			this.Cc.Load = this.Cc.Load || loadSpan.Cc.Load;			
			this.Bcc.Load = this.Bcc.Load || loadSpan.Bcc.Load;			
			this.ModifiedDate.Load = this.ModifiedDate.Load || loadSpan.ModifiedDate.Load;			
			this.Title.Load = this.Title.Load || loadSpan.Title.Load;			
			this.AllowEdit.Load = this.AllowEdit.Load || loadSpan.AllowEdit.Load;			
			this.TemplateActive.Load = this.TemplateActive.Load || loadSpan.TemplateActive.Load;			
			this.CcOthersToNotify.Load = this.CcOthersToNotify.Load || loadSpan.CcOthersToNotify.Load;			
			this.Guid.Load = this.Guid.Load || loadSpan.Guid.Load;			
			this.IncludeCustomerFromTicket.Load = this.IncludeCustomerFromTicket.Load || loadSpan.IncludeCustomerFromTicket.Load;			
			this.Containers.Load = this.Containers.Load || loadSpan.Containers.Load;			

			// The nested span is merged only when the argument asks to load it. If it does not,
			// this span's ModifiedByRep keeps its own flags.
			if(loadSpan.ModifiedByRep.Load)
			{
				this.ModifiedByRep.Merge(loadSpan.ModifiedByRep);
			}
			
			// States are handed over only after all Load flags and the nested merge are done. Each
			// member receives the argument's State, which is not combined with its current one.
			this.Subject.SetState(loadSpan.Subject.State);
			this.Priority.SetState(loadSpan.Priority.State);
			this.Body.SetState(loadSpan.Body.State);
			this.To.SetState(loadSpan.To.State);
			this.From.SetState(loadSpan.From.State);
			this.Cc.SetState(loadSpan.Cc.State);
			this.Bcc.SetState(loadSpan.Bcc.State);
			this.ModifiedDate.SetState(loadSpan.ModifiedDate.State);
			this.Title.SetState(loadSpan.Title.State);
			this.AllowEdit.SetState(loadSpan.AllowEdit.State);
			this.TemplateActive.SetState(loadSpan.TemplateActive.State);
			this.CcOthersToNotify.SetState(loadSpan.CcOthersToNotify.State);
			this.Guid.SetState(loadSpan.Guid.State);
			this.IncludeCustomerFromTicket.SetState(loadSpan.IncludeCustomerFromTicket.State);
			this.Containers.SetState(loadSpan.Containers.State);
			// This runs even when the nested merge above was skipped, so ModifiedByRep always
			// receives the argument's state.
			this.ModifiedByRep.SetState(loadSpan.ModifiedByRep.State);
			
		}
		
		/// <summary>
		/// Loads all of the Properties.
		/// </summary>
		public override void LoadAllProperties() 
		{ 
			// Overrides the LoadSpanBase method. The derived override calls this first and then
			// marks its own collection spans.
			this.Subject.Load = true;
			this.Priority.Load = true;
			this.Body.Load = true;
			this.To.Load = true;
			this.From.Load = true;
			this.Cc.Load = true;
			this.Bcc.Load = true;
			this.ModifiedDate.Load = true;
			this.Title.Load = true;
			this.AllowEdit.Load = true;
			this.TemplateActive.Load = true;
			this.CcOthersToNotify.Load = true;
			this.Guid.Load = true;
			this.IncludeCustomerFromTicket.Load = true;
			this.Containers.Load = true;
			// This sets only the nested span's own Load flag and does not call its
			// LoadAllProperties. Its individual SupportRepresentative properties stay as they
			// were.
			this.ModifiedByRep.Load = true;
		}

	}
}
