/*
 * Gives a notification attachment's file name, type, size, raw bytes and Guid, each loaded from
 * the service only when first read. A getter calls
 * ServiceContractCustomNotificationAttachmentService.Fill when the entity is neither IsNew nor
 * IsLoading and its member in the span is still Unloaded; a setter marks that member Loaded while
 * IsLoading and Dirty otherwise. There are no related entities, so SetReadOnly only defers to the
 * base class and SetLoadSpan only swaps the span.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated {
	// A class to represent a ServiceContractCustomNotificationAttachment.
	public abstract class ServiceContractCustomNotificationAttachmentBase : EntityBase {




        /// <summary>
        /// The strings start empty, which is also what their setters store for null.
        /// </summary>
        protected string @fileName = string.Empty;
        protected string @fileType = string.Empty;
        protected int @fileSize = 0;
        /// <summary>
        /// Stays null until filled or set; the setter keeps a null array as given rather than
        /// substituting an empty one.
        /// </summary>
        protected byte[] @fileData = null;
        /// <summary>
        /// Guid.Empty until Fill or the setter assigns a value.
        /// </summary>
        protected Guid @guid = System.Guid.Empty;
		/// <summary>
		/// Initializes a new instance of the <c>ServiceContractCustomNotificationAttachmentBase</c> class.
		/// </summary>
		public ServiceContractCustomNotificationAttachmentBase() : this(0) {		
		} // ServiceContractCustomNotificationAttachmentBase()


		/// <summary>
		/// Initializes a new instance of the <c>ServiceContractCustomNotificationAttachmentBase</c> class.
		/// </summary>
		/// <param name="identifier">Sets the base entity identifier.</param>
		public ServiceContractCustomNotificationAttachmentBase(int @identifier) : this( @identifier, null) {
		} // ServiceContractCustomNotificationAttachmentBase(int @identifier)


		/// <summary>
		/// Special constructor to support object hydration.
		/// </summary>
		/// <param name="identifier">Sets the base entity identifier.</param>
		/// <param name="serviceContractCustomNotificationAttachmentLoadSpan">Load span copied into this entity.</param>
		public ServiceContractCustomNotificationAttachmentBase(int @identifier, ServiceContractCustomNotificationAttachmentLoadSpan @serviceContractCustomNotificationAttachmentLoadSpan) : base(@identifier) {			
			// A null span gets a fresh one built with false; a given span is passed to the span
			// type's constructor and that result is kept.
			if (serviceContractCustomNotificationAttachmentLoadSpan == null) {
				this.@loadSpan = new ServiceContractCustomNotificationAttachmentLoadSpan(false);
			} else {
				this.@loadSpan = new ServiceContractCustomNotificationAttachmentLoadSpan(@serviceContractCustomNotificationAttachmentLoadSpan);
			} // else

		} // ServiceContractCustomNotificationAttachmentBase(int @identifier, ServiceContractCustomNotificationAttachmentLoadSpan @serviceContractCustomNotificationAttachmentLoadSpan)
	
		/// <summary>
		/// Never returns null; the getters use the loadSpan field directly only after reading this
		/// property.
		/// </summary>
		public ServiceContractCustomNotificationAttachmentLoadSpan LoadSpan {
			get {
				
				if (this.@loadSpan == null) {
					this.@loadSpan = new ServiceContractCustomNotificationAttachmentLoadSpan(false);
				} // if

				return @loadSpan;
			} // get
		} // LoadSpan


		private ServiceContractCustomNotificationAttachmentLoadSpan loadSpan;
	    
		public virtual string @FileName {
			get {
		// Fill is skipped for a new entity, while IsLoading, or once the member has left Unloaded.
		// The log call and the Load flag happen only the first time the flag is off.
		if (!@IsLoading && !@IsNew && @LoadSpan.FileName.State == LoadSpanState.Unloaded) {
				
					if (@LoadSpan.FileName.Load == false) {
						@LogLazyLoad();
            @loadSpan.FileName.Load = true;
					} // if

					// The cast succeeds only if the concrete instance is a
					// ServiceContractCustomNotificationAttachment; otherwise it throws
					// InvalidCastException.
					ServiceContractCustomNotificationAttachmentService.Fill( (ServiceContractCustomNotificationAttachment)this );
				} // if

				return @fileName;
			} // get

			set {
				VerifyIsEditable();
				// Null becomes empty and the name is trimmed before comparing, so " report.pdf "
				// over a loaded "report.pdf" leaves the member's state as it was.
				String temp = (value == null) ? string.Empty : value.Trim();

				if (@IsLoading) {
					@LoadSpan.FileName.SetState(LoadSpanState.Loaded);
				} else if (@LoadSpan.FileName.State == LoadSpanState.Unloaded || @fileName != temp) {
					@LoadSpan.FileName.SetState(LoadSpanState.Dirty);
				} // else

				@fileName = temp;
			} // set
	
		} // FileName


	    
		public virtual string @FileType {
			get {
		if (!@IsLoading && !@IsNew && @LoadSpan.FileType.State == LoadSpanState.Unloaded) {
				
					if (@LoadSpan.FileType.Load == false) {
						@LogLazyLoad();
            @loadSpan.FileType.Load = true;
					} // if

					ServiceContractCustomNotificationAttachmentService.Fill( (ServiceContractCustomNotificationAttachment)this );
				} // if

				return @fileType;
			} // get

			set {
				VerifyIsEditable();
				String temp = (value == null) ? string.Empty : value.Trim();

				if (@IsLoading) {
					@LoadSpan.FileType.SetState(LoadSpanState.Loaded);
				} else if (@LoadSpan.FileType.State == LoadSpanState.Unloaded || @fileType != temp) {
					@LoadSpan.FileType.SetState(LoadSpanState.Dirty);
				} // else

				@fileType = temp;
			} // set
	
		} // FileType


	    
		public virtual int @FileSize {
			get {
		if (!@IsLoading && !@IsNew && @LoadSpan.FileSize.State == LoadSpanState.Unloaded) {
				
					if (@LoadSpan.FileSize.Load == false) {
						@LogLazyLoad();
            @loadSpan.FileSize.Load = true;
					} // if

					ServiceContractCustomNotificationAttachmentService.Fill( (ServiceContractCustomNotificationAttachment)this );
				} // if

				return @fileSize;
			} // get

			set {
				VerifyIsEditable();
				// The size is stored as given and is not derived from FileData. An Unloaded member
				// turns Dirty on any assignment, and a loaded 0 set to 0 again stays as it was.
				Int32 temp = @value;

				if (@IsLoading) {
					@LoadSpan.FileSize.SetState(LoadSpanState.Loaded);
				} else if (@LoadSpan.FileSize.State == LoadSpanState.Unloaded || @fileSize != temp) {
					@LoadSpan.FileSize.SetState(LoadSpanState.Dirty);
				} // else

				@fileSize = temp;
			} // set
	
		} // FileSize


	    
		public virtual byte[] @FileData {
			get {
		if (!@IsLoading && !@IsNew && @LoadSpan.FileData.State == LoadSpanState.Unloaded) {
				
					if (@LoadSpan.FileData.Load == false) {
						@LogLazyLoad();
            @loadSpan.FileData.Load = true;
					} // if

					ServiceContractCustomNotificationAttachmentService.Fill( (ServiceContractCustomNotificationAttachment)this );
				} // if

				// Returns the held array itself, so edits to its bytes change the stored data
				// without passing through the setter or its dirty check.
				return @fileData;
			} // get

			set {
				VerifyIsEditable();
				Byte[] temp = @value;

				// != on arrays compares references. Assigning a new array with the same bytes
				// marks the member Dirty, while assigning back the array already held, even after
				// changing its contents, does not turn a Loaded member Dirty.
				if (@IsLoading) {
					@LoadSpan.FileData.SetState(LoadSpanState.Loaded);
				} else if (@LoadSpan.FileData.State == LoadSpanState.Unloaded || @fileData != temp) {
					@LoadSpan.FileData.SetState(LoadSpanState.Dirty);
				} // else

				@fileData = temp;
			} // set
	
		} // FileData


	    
		public virtual Guid @Guid {
			get {
		if (!@IsLoading && !@IsNew && @LoadSpan.Guid.State == LoadSpanState.Unloaded) {
				
					if (@LoadSpan.Guid.Load == false) {
						@LogLazyLoad();
            @loadSpan.Guid.Load = true;
					} // if

					ServiceContractCustomNotificationAttachmentService.Fill( (ServiceContractCustomNotificationAttachment)this );
				} // if

				return @guid;
			} // get

			set {
				VerifyIsEditable();
				// Guid compares by value, so assigning an equal Guid leaves a loaded member's
				// state as it was.
				Guid temp = @value;

				if (@IsLoading) {
					@LoadSpan.Guid.SetState(LoadSpanState.Loaded);
				} else if (@LoadSpan.Guid.State == LoadSpanState.Unloaded || @guid != temp) {
					@LoadSpan.Guid.SetState(LoadSpanState.Dirty);
				} // else

				@guid = temp;
			} // set
	
		} // Guid


		/// <summary>
		/// Keeps the given instance, not a copy; a null argument throws ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(ServiceContractCustomNotificationAttachmentLoadSpan @loadSpan) {
			if (@loadSpan == null) {
				throw new ArgumentNullException("loadSpan");
			} // if

			this.@loadSpan = @loadSpan;
		} // SetLoadSpan(ServiceContractCustomNotificationAttachmentLoadSpan @loadSpan)


		/// <summary>
		/// No related entities are held, so only the base read-only state is set.
		/// </summary>
		internal override void SetReadOnly() {
			base.SetReadOnly();
		} // SetReadOnly()
	} // ServiceContractCustomNotificationAttachmentBase
} // Fenvolia.cSupport.Entities.Generated
