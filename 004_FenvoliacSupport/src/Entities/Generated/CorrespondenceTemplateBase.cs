namespace Fenvolia.cSupport.Entities.Generated
{
	using System;

	
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Services;
	
	/// <summary>
	/// Abstract generated base class for <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplate"/>.
	/// </summary>
	public abstract class CorrespondenceTemplateBase : EntityBase
	{
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="CorrespondenceTemplateBase"/> class.
		/// </summary>
		public CorrespondenceTemplateBase() : this(0)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="CorrespondenceTemplateBase"/> class.
		/// </summary>
		/// <param name="identifier">The unique identifier for this <see cref="CorrespondenceTemplate"/>.</param>
		public CorrespondenceTemplateBase(int identifier) : this(identifier, null)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="CorrespondenceTemplateBase"/> class.
		/// </summary>
		/// <param name="identifier">The unique identifier for this <see cref="CorrespondenceTemplate"/>.</param>
		/// <param name="correspondenceTemplateLoadSpan"></param>
		public CorrespondenceTemplateBase(int identifier, Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceTemplateLoadSpan correspondenceTemplateLoadSpan) : base(identifier)
		{
			if (correspondenceTemplateLoadSpan == null)
			{
				// A null span is replaced by one built with false, the same span
				// CorrespondenceTemplate(int) passes explicitly.
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceTemplateLoadSpan(false);
			}
			else
			{
				// A new span is built from the one given, so the field never refers to the
				// caller's own object. SetLoadSpan, by contrast, stores the instance it is given.
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceTemplateLoadSpan(correspondenceTemplateLoadSpan);
			}
		}
						   
		#endregion
			
		#region Public Properties		
					   
		/// <summary>
		/// Gets the <see cref="Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceTemplateLoadSpan"/> instance.
		/// </summary>
		public Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceTemplateLoadSpan LoadSpan
		{
			get
			{
				// The field has no initializer, so it is still null while the base constructor
				// runs, before this class's constructor body assigns it. This keeps LoadSpan from
				// ever returning null, even then.
				if (this.loadSpan == null)
				{
					this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceTemplateLoadSpan(false);
				}
				
				return this.loadSpan;
			}
		}
		
		/// <summary>
		/// Gets or sets the backing store for Subject.
		/// </summary>
		protected string subject = string.Empty;

		/// <summary>
		/// Gets or sets the Subject.
		/// </summary>
		public virtual string Subject
		{
			get
			{
				// Only a stored entity with this field still Unloaded is fetched. A new entity
				// returns the initializer value. While IsLoading is set, reads do not start
				// another fill.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Subject.State == LoadSpanState.Unloaded)
				{
					// A field not already requested is flagged for loading and the unplanned fetch
					// is logged. The flag stays set, so later reads call Fill without logging
					// again.
					if (!this.LoadSpan.Subject.Load)
					{					
						LogLazyLoad();
						// The field is used directly here because the condition above went through
						// LoadSpan, which has already created it.
						this.loadSpan.Subject.Load = true;
					}
			
					// Fill runs on every read while this field stays Unloaded, so the fill has to
					// move it out of Unloaded or each read goes back to the service.
					CorrespondenceTemplateService.Fill((CorrespondenceTemplate)this);
				}
				return this.subject;
			}
			set
			{
				// This runs before any state or value is changed.
				this.VerifyIsEditable();
				 
				// Null is stored as an empty string and the text is trimmed, so " Re: order " is
				// kept and compared as "Re: order".
				string newValue = value == null ? string.Empty : value.Trim();
					
				// Values set during a fill mark the field Loaded rather than Dirty, so they are
				// not saved back as edits.
				if (IsLoading)
				{
					this.LoadSpan.Subject.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Subject.State == LoadSpanState.Unloaded || this.subject != newValue)
				{
					this.LoadSpan.Subject.SetState(LoadSpanState.Dirty);
				}
				
				// The check above needs the old value, so the assignment comes last.
				this.subject = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the backing store for Priority.
		/// </summary>
		protected int priority;

		/// <summary>
		/// Gets or sets the Priority.
		/// </summary>
		public virtual int Priority
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Priority.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.Priority.Load)
					{					
						LogLazyLoad();
						this.loadSpan.Priority.Load = true;
					}
			
					CorrespondenceTemplateService.Fill((CorrespondenceTemplate)this);
				}
				return this.priority;
			}
			set
			{
				this.VerifyIsEditable();
				 
				int newValue = value;
					
				if (IsLoading)
				{
					this.LoadSpan.Priority.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Priority.State == LoadSpanState.Unloaded || this.priority != newValue)
				{
					this.LoadSpan.Priority.SetState(LoadSpanState.Dirty);
				}
				
				this.priority = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the backing store for Body.
		/// </summary>
		protected string body = string.Empty;

		/// <summary>
		/// Gets or sets the Body.
		/// </summary>
		public virtual string Body
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Body.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.Body.Load)
					{					
						LogLazyLoad();
						this.loadSpan.Body.Load = true;
					}
			
					CorrespondenceTemplateService.Fill((CorrespondenceTemplate)this);
				}
				return this.body;
			}
			set
			{
				this.VerifyIsEditable();
				 
				string newValue = value == null ? string.Empty : value.Trim();
					
				if (IsLoading)
				{
					this.LoadSpan.Body.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Body.State == LoadSpanState.Unloaded || this.body != newValue)
				{
					this.LoadSpan.Body.SetState(LoadSpanState.Dirty);
				}
				
				this.body = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the backing store for To.
		/// </summary>
		protected string to = string.Empty;

		/// <summary>
		/// Gets or sets the To.
		/// </summary>
		public virtual string To
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.To.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.To.Load)
					{					
						LogLazyLoad();
						this.loadSpan.To.Load = true;
					}
			
					CorrespondenceTemplateService.Fill((CorrespondenceTemplate)this);
				}
				return this.to;
			}
			set
			{
				this.VerifyIsEditable();
				 
				string newValue = value == null ? string.Empty : value.Trim();
					
				if (IsLoading)
				{
					this.LoadSpan.To.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.To.State == LoadSpanState.Unloaded || this.to != newValue)
				{
					this.LoadSpan.To.SetState(LoadSpanState.Dirty);
				}
				
				this.to = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the backing store for From.
		/// </summary>
		protected string from = string.Empty;

		/// <summary>
		/// Gets or sets the From.
		/// </summary>
		public virtual string From
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.From.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.From.Load)
					{					
						LogLazyLoad();
						this.loadSpan.From.Load = true;
					}
			
					CorrespondenceTemplateService.Fill((CorrespondenceTemplate)this);
				}
				return this.from;
			}
			set
			{
				this.VerifyIsEditable();
				 
				string newValue = value == null ? string.Empty : value.Trim();
					
				if (IsLoading)
				{
					this.LoadSpan.From.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.From.State == LoadSpanState.Unloaded || this.from != newValue)
				{
					this.LoadSpan.From.SetState(LoadSpanState.Dirty);
				}
				
				this.from = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the backing store for Cc.
		/// </summary>
		protected string cc = string.Empty;

		/// <summary>
		/// Gets or sets the Cc.
		/// </summary>
		public virtual string Cc
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Cc.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.Cc.Load)
					{					
						LogLazyLoad();
						this.loadSpan.Cc.Load = true;
					}
			
					CorrespondenceTemplateService.Fill((CorrespondenceTemplate)this);
				}
				return this.cc;
			}
			set
			{
				this.VerifyIsEditable();
				 
				string newValue = value == null ? string.Empty : value.Trim();
					
				if (IsLoading)
				{
					this.LoadSpan.Cc.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Cc.State == LoadSpanState.Unloaded || this.cc != newValue)
				{
					this.LoadSpan.Cc.SetState(LoadSpanState.Dirty);
				}
				
				this.cc = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the backing store for Bcc.
		/// </summary>
		protected string bcc = string.Empty;

		/// <summary>
		/// Gets or sets the Bcc.
		/// </summary>
		public virtual string Bcc
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Bcc.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.Bcc.Load)
					{					
						LogLazyLoad();
						this.loadSpan.Bcc.Load = true;
					}
			
					CorrespondenceTemplateService.Fill((CorrespondenceTemplate)this);
				}
				return this.bcc;
			}
			set
			{
				this.VerifyIsEditable();
				 
				string newValue = value == null ? string.Empty : value.Trim();
					
				if (IsLoading)
				{
					this.LoadSpan.Bcc.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Bcc.State == LoadSpanState.Unloaded || this.bcc != newValue)
				{
					this.LoadSpan.Bcc.SetState(LoadSpanState.Dirty);
				}
				
				this.bcc = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the backing store for ModifiedDate.
		/// </summary>
		protected DateTime modifiedDate = DateTime.MinValue;

		/// <summary>
		/// Gets or sets the ModifiedDate.
		/// </summary>
		public virtual DateTime ModifiedDate
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ModifiedDate.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.ModifiedDate.Load)
					{					
						LogLazyLoad();
						this.loadSpan.ModifiedDate.Load = true;
					}
			
					CorrespondenceTemplateService.Fill((CorrespondenceTemplate)this);
				}
				// A new entity reports DateTime.MinValue until this is set.
				return this.modifiedDate;
			}
			set
			{
				this.VerifyIsEditable();
				 
				DateTime newValue = value;
					
				if (IsLoading)
				{
					this.LoadSpan.ModifiedDate.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ModifiedDate.State == LoadSpanState.Unloaded || this.modifiedDate != newValue)
				{
					this.LoadSpan.ModifiedDate.SetState(LoadSpanState.Dirty);
				}
				
				this.modifiedDate = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the backing store for Title.
		/// </summary>
		protected string title = string.Empty;

		/// <summary>
		/// Gets or sets the Title.
		/// </summary>
		public virtual string Title
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Title.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.Title.Load)
					{					
						LogLazyLoad();
						this.loadSpan.Title.Load = true;
					}
			
					CorrespondenceTemplateService.Fill((CorrespondenceTemplate)this);
				}
				return this.title;
			}
			set
			{
				this.VerifyIsEditable();
				 
				string newValue = value == null ? string.Empty : value.Trim();
					
				if (IsLoading)
				{
					this.LoadSpan.Title.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Title.State == LoadSpanState.Unloaded || this.title != newValue)
				{
					this.LoadSpan.Title.SetState(LoadSpanState.Dirty);
				}
				
				this.title = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the backing store for AllowEdit.
		/// </summary>
		protected bool allowEdit;

		/// <summary>
		/// Gets or sets the AllowEdit.
		/// </summary>
		public virtual bool AllowEdit
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.AllowEdit.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.AllowEdit.Load)
					{					
						LogLazyLoad();
						this.loadSpan.AllowEdit.Load = true;
					}
			
					CorrespondenceTemplateService.Fill((CorrespondenceTemplate)this);
				}
				return this.allowEdit;
			}
			set
			{
				this.VerifyIsEditable();
				 
				bool newValue = value;
					
				if (IsLoading)
				{
					this.LoadSpan.AllowEdit.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.AllowEdit.State == LoadSpanState.Unloaded || this.allowEdit != newValue)
				{
					this.LoadSpan.AllowEdit.SetState(LoadSpanState.Dirty);
				}
				
				this.allowEdit = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the backing store for TemplateActive.
		/// </summary>
		protected bool templateActive;

		/// <summary>
		/// Gets or sets the TemplateActive.
		/// </summary>
		public virtual bool TemplateActive
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.TemplateActive.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.TemplateActive.Load)
					{					
						LogLazyLoad();
						this.loadSpan.TemplateActive.Load = true;
					}
			
					CorrespondenceTemplateService.Fill((CorrespondenceTemplate)this);
				}
				return this.templateActive;
			}
			set
			{
				this.VerifyIsEditable();
				 
				bool newValue = value;
					
				if (IsLoading)
				{
					this.LoadSpan.TemplateActive.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.TemplateActive.State == LoadSpanState.Unloaded || this.templateActive != newValue)
				{
					this.LoadSpan.TemplateActive.SetState(LoadSpanState.Dirty);
				}
				
				this.templateActive = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the backing store for CcOthersToNotify.
		/// </summary>
		protected bool ccOthersToNotify;

		/// <summary>
		/// Gets or sets the CcOthersToNotify.
		/// </summary>
		public virtual bool CcOthersToNotify
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.CcOthersToNotify.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.CcOthersToNotify.Load)
					{					
						LogLazyLoad();
						this.loadSpan.CcOthersToNotify.Load = true;
					}
			
					CorrespondenceTemplateService.Fill((CorrespondenceTemplate)this);
				}
				return this.ccOthersToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				 
				bool newValue = value;
					
				if (IsLoading)
				{
					this.LoadSpan.CcOthersToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CcOthersToNotify.State == LoadSpanState.Unloaded || this.ccOthersToNotify != newValue)
				{
					this.LoadSpan.CcOthersToNotify.SetState(LoadSpanState.Dirty);
				}
				
				this.ccOthersToNotify = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the backing store for Guid.
		/// </summary>
		protected Guid guid = Guid.Empty;

		/// <summary>
		/// Gets or sets the Guid.
		/// </summary>
		public virtual Guid Guid
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Guid.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.Guid.Load)
					{					
						LogLazyLoad();
						this.loadSpan.Guid.Load = true;
					}
			
					CorrespondenceTemplateService.Fill((CorrespondenceTemplate)this);
				}
				// A new entity reports Guid.Empty. No value is generated here.
				return this.guid;
			}
			set
			{
				this.VerifyIsEditable();
				 
				Guid newValue = value;
					
				if (IsLoading)
				{
					this.LoadSpan.Guid.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Guid.State == LoadSpanState.Unloaded || this.guid != newValue)
				{
					this.LoadSpan.Guid.SetState(LoadSpanState.Dirty);
				}
				
				this.guid = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the backing store for IncludeCustomerFromTicket.
		/// </summary>
		protected bool includeCustomerFromTicket;

		/// <summary>
		/// Gets or sets the IncludeCustomerFromTicket.
		/// </summary>
		public virtual bool IncludeCustomerFromTicket
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.IncludeCustomerFromTicket.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.IncludeCustomerFromTicket.Load)
					{					
						LogLazyLoad();
						this.loadSpan.IncludeCustomerFromTicket.Load = true;
					}
			
					CorrespondenceTemplateService.Fill((CorrespondenceTemplate)this);
				}
				return this.includeCustomerFromTicket;
			}
			set
			{
				this.VerifyIsEditable();
				 
				bool newValue = value;
					
				if (IsLoading)
				{
					this.LoadSpan.IncludeCustomerFromTicket.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.IncludeCustomerFromTicket.State == LoadSpanState.Unloaded || this.includeCustomerFromTicket != newValue)
				{
					this.LoadSpan.IncludeCustomerFromTicket.SetState(LoadSpanState.Dirty);
				}
				
				this.includeCustomerFromTicket = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the backing store for Containers.
		/// </summary>
		protected Fenvolia.cSupport.Entities.CorrespondenceTemplateContainerType containers = Fenvolia.cSupport.Entities.CorrespondenceTemplateContainerType.None;

		/// <summary>
		/// Gets or sets the Containers.
		/// </summary>
		public virtual Fenvolia.cSupport.Entities.CorrespondenceTemplateContainerType Containers
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Containers.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.Containers.Load)
					{					
						LogLazyLoad();
						this.loadSpan.Containers.Load = true;
					}
			
					CorrespondenceTemplateService.Fill((CorrespondenceTemplate)this);
				}
				// A new entity reports Ticket until this is set.
				return this.containers;
			}
			set
			{
				this.VerifyIsEditable();
				 
				CorrespondenceTemplateContainerType newValue = value;
					
				if (IsLoading)
				{
					this.LoadSpan.Containers.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Containers.State == LoadSpanState.Unloaded || this.containers != newValue)
				{
					this.LoadSpan.Containers.SetState(LoadSpanState.Dirty);
				}
				
				this.containers = newValue;
			}
		}
		
		/// <summary>
		/// Backing store for ModifiedByRep.
		/// </summary>
		protected Fenvolia.cSupport.Entities.SupportRepresentative modifiedByRep;

		/// <summary>
		/// Gets or sets the ModifiedByRep.
		/// </summary>
		public virtual Fenvolia.cSupport.Entities.SupportRepresentative ModifiedByRep
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ModifiedByRep.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.ModifiedByRep.Load)
					{
						LogLazyLoad();
						this.LoadSpan.ModifiedByRep.Load = true;
						
					}
			
					CorrespondenceTemplateService.Fill((CorrespondenceTemplate)this);
				}
				
				// After any fill, a null rep is replaced by an empty read-only
				// SupportRepresentative. The getter therefore never returns null, even after
				// ModifiedByRep was set to null.
				if (this.modifiedByRep == null)
				{
					this.modifiedByRep = new Fenvolia.cSupport.Entities.SupportRepresentative();
					// Merge runs before SetLoadSpan, while the new rep's own span is still
					// reachable. Afterwards the rep and this template read the same span.
					this.LoadSpan.ModifiedByRep.Merge(this.modifiedByRep.LoadSpan);
					this.modifiedByRep.SetLoadSpan(this.LoadSpan.ModifiedByRep);
					this.modifiedByRep.SetReadOnly();
				}
				return this.modifiedByRep;
			}
			set
			{
				this.VerifyIsEditable();
				 
				Fenvolia.cSupport.Entities.SupportRepresentative newValue = value;
					
				if (IsLoading)
				{
					this.LoadSpan.ModifiedByRep.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ModifiedByRep.State == LoadSpanState.Unloaded || this.modifiedByRep != newValue)
				{
					this.LoadSpan.ModifiedByRep.SetState(LoadSpanState.Dirty);
				}
				
				this.modifiedByRep = newValue;
				
				if (this.modifiedByRep != null)
				{
					// The merge is skipped when the rep already uses this span, for example when
					// the getter's own result is assigned back.
					if (this.modifiedByRep.LoadSpan != this.LoadSpan.ModifiedByRep)
					{
						this.LoadSpan.ModifiedByRep.Merge(this.modifiedByRep.LoadSpan);
						this.modifiedByRep.SetLoadSpan(this.LoadSpan.ModifiedByRep);
					}
					
					// The object passed in is itself made read-only, whichever branch above ran.
					this.modifiedByRep.SetReadOnly();
				}
			}
		}
		

		/// <summary>
		/// Internal method to set the LoadSpan object.
		/// </summary>
		/// <param name="loadSpan">The new LoadSpan value.</param>
		internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceTemplateLoadSpan loadSpan)
		{
			if (loadSpan == null) throw new System.ArgumentNullException("loadSpan");
			// Unlike the constructor, this keeps the given instance itself, so the caller and this
			// entity share one span from then on.
			this.loadSpan = loadSpan;
	   }
		#endregion
		
		#region Private Members
		
		/// <summary>
		/// Loadspan for <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplate"/>.
		/// </summary>
		private Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceTemplateLoadSpan loadSpan;
		#endregion
		#region Overrides - EntityBase

		
		/// <summary>
		/// Sets the object to readonly.
		/// </summary>
		internal override void SetReadOnly()
		{
			// The base state is set first, then the rep if one is already held. A rep created
			// later is made read-only by the getter or the setter.
			base.SetReadOnly();
						
			if (this.modifiedByRep != null)
			{
				this.modifiedByRep.SetReadOnly();
			}
	   		}
		
		#endregion
	}
}
