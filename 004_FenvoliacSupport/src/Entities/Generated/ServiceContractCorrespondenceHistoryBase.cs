/*
 * Gives one correspondence entry on a service contract, with its creation date, text, owner and
 * contract, values that are loaded only when first read. A getter calls
 * ServiceContractCorrespondenceHistoryService.Fill when the entity is neither IsNew nor IsLoading
 * and its member in the span is still Unloaded; a setter marks that member Loaded while IsLoading
 * and Dirty otherwise. Owner and ServiceContract are bound to this entity's sub-spans and marked
 * read-only when created as placeholders or assigned, and SetReadOnly passes read-only on to them.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated {
	// A class to represent a ServiceContractCorrespondenceHistory.
	public abstract class ServiceContractCorrespondenceHistoryBase : EntityBase {




        /// <summary>
        /// Holds DateTime.MinValue until Fill or the setter assigns a date.
        /// </summary>
        protected DateTime @createdDate = System.DateTime.MinValue;
        protected string @entry = string.Empty;
        /// <summary>
        /// The related objects stay null until filled or set; their getters return a read-only
        /// placeholder instead of null.
        /// </summary>
        protected SupportRepresentative @owner;
        protected ServiceContract @serviceContract;
		/// <summary>
		/// Initializes a new instance of the <c>ServiceContractCorrespondenceHistoryBase</c> class.
		/// </summary>
		public ServiceContractCorrespondenceHistoryBase() : this(0) {		
		} // ServiceContractCorrespondenceHistoryBase()


		/// <summary>
		/// Initializes a new instance of the <c>ServiceContractCorrespondenceHistoryBase</c> class.
		/// </summary>
		/// <param name="identifier">Sets the base entity identifier.</param>
		public ServiceContractCorrespondenceHistoryBase(int @identifier) : this( @identifier, null) {
		} // ServiceContractCorrespondenceHistoryBase(int @identifier)


		/// <summary>
		/// Special constructor to support object hydration.
		/// </summary>
		/// <param name="identifier">Sets the base entity identifier.</param>
		/// <param name="serviceContractCorrespondenceHistoryLoadSpan">Load span copied into this entity.</param>
		public ServiceContractCorrespondenceHistoryBase(int @identifier, ServiceContractCorrespondenceHistoryLoadSpan @serviceContractCorrespondenceHistoryLoadSpan) : base(@identifier) {			
			// A null span gets a fresh one built with false. Otherwise the given span is passed to
			// the span type's constructor and that result is kept.
			if (serviceContractCorrespondenceHistoryLoadSpan == null) {
				this.@loadSpan = new ServiceContractCorrespondenceHistoryLoadSpan(false);
			} else {
				this.@loadSpan = new ServiceContractCorrespondenceHistoryLoadSpan(@serviceContractCorrespondenceHistoryLoadSpan);
			} // else

		} // ServiceContractCorrespondenceHistoryBase(int @identifier, ServiceContractCorrespondenceHistoryLoadSpan @serviceContractCorrespondenceHistoryLoadSpan)
	
		/// <summary>
		/// Never returns null; the getters rely on this when they touch the loadSpan field right
		/// after reading LoadSpan.
		/// </summary>
		public ServiceContractCorrespondenceHistoryLoadSpan LoadSpan {
			get {
				
				if (this.@loadSpan == null) {
					this.@loadSpan = new ServiceContractCorrespondenceHistoryLoadSpan(false);
				} // if

				return @loadSpan;
			} // get
		} // LoadSpan


		private ServiceContractCorrespondenceHistoryLoadSpan loadSpan;
	    
		public virtual System.DateTime @CreatedDate {
			get {
		// Fill is skipped for a new entity, while IsLoading, or once the member has left Unloaded.
		// The log call and the Load flag happen only on the first such read.
		if (!@IsLoading && !@IsNew && @LoadSpan.CreatedDate.State == LoadSpanState.Unloaded) {
				
					if (@LoadSpan.CreatedDate.Load == false) {
						@LogLazyLoad();
            @loadSpan.CreatedDate.Load = true;
					} // if

					ServiceContractCorrespondenceHistoryService.Fill( (ServiceContractCorrespondenceHistory)this );
				} // if

				return @createdDate;
			} // get

			set {
				VerifyIsEditable();
				System.DateTime temp = @value;

				// An Unloaded member turns Dirty on any assignment; a loaded one turns Dirty only
				// when the date differs, so setting the same value again leaves its state as it
				// was.
				if (@IsLoading) {
					@LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
				} else if (@LoadSpan.CreatedDate.State == LoadSpanState.Unloaded || @createdDate != temp) {
					@LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
				} // else

				@createdDate = temp;
			} // set
	
		} // CreatedDate


	    
		public virtual string @Entry {
			get {
		if (!@IsLoading && !@IsNew && @LoadSpan.Entry.State == LoadSpanState.Unloaded) {
				
					if (@LoadSpan.Entry.Load == false) {
						@LogLazyLoad();
            @loadSpan.Entry.Load = true;
					} // if

					ServiceContractCorrespondenceHistoryService.Fill( (ServiceContractCorrespondenceHistory)this );
				} // if

				return @entry;
			} // get

			set {
				VerifyIsEditable();
				// Null is stored as empty and text is trimmed before the comparison, so assigning
				// "  Called back " over a loaded "Called back" does not mark the entry Dirty.
				String temp = (value == null) ? string.Empty : value.Trim();

				if (@IsLoading) {
					@LoadSpan.Entry.SetState(LoadSpanState.Loaded);
				} else if (@LoadSpan.Entry.State == LoadSpanState.Unloaded || @entry != temp) {
					@LoadSpan.Entry.SetState(LoadSpanState.Dirty);
				} // else

				@entry = temp;
			} // set
	
		} // Entry


	    
		public virtual SupportRepresentative @Owner {
			get {
		if (!@IsLoading && !@IsNew && @LoadSpan.Owner.State == LoadSpanState.Unloaded) {
				
					if (@LoadSpan.Owner.Load == false) {
						@LogLazyLoad();
            @LoadSpan.Owner.Load = true;
					} // if

					ServiceContractCorrespondenceHistoryService.Fill( (ServiceContractCorrespondenceHistory)this );
				} // if

			// A missing owner is replaced by a blank SupportRepresentative that shares this
			// entity's Owner sub-span and is marked read-only; the member's load state is not
			// changed.
			if (@owner == null) {
				@owner = new SupportRepresentative();
				@LoadSpan.Owner.Merge(@owner.LoadSpan);
				@owner.SetLoadSpan(@LoadSpan.Owner);
				@owner.SetReadOnly();
			} /* End if */

				return @owner;
			} // get

			set {
				VerifyIsEditable();
				SupportRepresentative temp = @value;

				if (@IsLoading) {
					@LoadSpan.Owner.SetState(LoadSpanState.Loaded);
				} else if (@LoadSpan.Owner.State == LoadSpanState.Unloaded || @owner != temp) {
					@LoadSpan.Owner.SetState(LoadSpanState.Dirty);
				} // else

				@owner = temp;

			// A non-null owner carrying another span has that span merged into this entity's
			// sub-span and then takes the shared one. It is marked read-only either way.
			if (@owner != null) {

				if (@owner.LoadSpan != @LoadSpan.Owner) {
					@LoadSpan.Owner.Merge(@owner.LoadSpan);
					@owner.SetLoadSpan(@LoadSpan.Owner);
				} // if
					@owner.SetReadOnly();
			} // if

			} // set
	
		} // Owner


	    
		public virtual ServiceContract @ServiceContract {
			get {
		if (!@IsLoading && !@IsNew && @LoadSpan.ServiceContract.State == LoadSpanState.Unloaded) {
				
					if (@LoadSpan.ServiceContract.Load == false) {
						@LogLazyLoad();
            @LoadSpan.ServiceContract.Load = true;
					} // if

					ServiceContractCorrespondenceHistoryService.Fill( (ServiceContractCorrespondenceHistory)this );
				} // if

			// Same placeholder handling as Owner, on the ServiceContract sub-span.
			if (@serviceContract == null) {
				@serviceContract = new ServiceContract();
				@LoadSpan.ServiceContract.Merge(@serviceContract.LoadSpan);
				@serviceContract.SetLoadSpan(@LoadSpan.ServiceContract);
				@serviceContract.SetReadOnly();
			} /* End if */

				return @serviceContract;
			} // get

			set {
				VerifyIsEditable();
				ServiceContract temp = @value;

				if (@IsLoading) {
					@LoadSpan.ServiceContract.SetState(LoadSpanState.Loaded);
				} else if (@LoadSpan.ServiceContract.State == LoadSpanState.Unloaded || @serviceContract != temp) {
					@LoadSpan.ServiceContract.SetState(LoadSpanState.Dirty);
				} // else

				@serviceContract = temp;

			if (@serviceContract != null) {

				if (@serviceContract.LoadSpan != @LoadSpan.ServiceContract) {
					@LoadSpan.ServiceContract.Merge(@serviceContract.LoadSpan);
					@serviceContract.SetLoadSpan(@LoadSpan.ServiceContract);
				} // if
					@serviceContract.SetReadOnly();
			} // if

			} // set
	
		} // ServiceContract


		/// <summary>
		/// Keeps the given instance, not a copy; a null argument throws ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(ServiceContractCorrespondenceHistoryLoadSpan @loadSpan) {
			if (@loadSpan == null) {
				throw new ArgumentNullException("loadSpan");
			} // if

			this.@loadSpan = @loadSpan;
		} // SetLoadSpan(ServiceContractCorrespondenceHistoryLoadSpan @loadSpan)


		/// <summary>
		/// Reads the fields, so no Fill or placeholder is triggered; a related object still null is
		/// marked when its getter creates it.
		/// </summary>
		internal override void SetReadOnly() {
			base.SetReadOnly();

			if (owner != null) {
				owner.SetReadOnly();
			} // if
			if (serviceContract != null) {
				serviceContract.SetReadOnly();
			} // if
		} // SetReadOnly()
	} // ServiceContractCorrespondenceHistoryBase
} // Fenvolia.cSupport.Entities.Generated
