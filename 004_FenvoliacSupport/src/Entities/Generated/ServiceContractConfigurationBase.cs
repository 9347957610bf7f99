/*
 * Gives a service contract configuration settings that are loaded from the service only when first
 * read. Each getter calls ServiceContractConfigurationService.Fill when the entity is neither
 * IsNew nor IsLoading and its member in the load span is still Unloaded. Each setter marks that
 * member Loaded while IsLoading and Dirty otherwise. The span is built or copied by the
 * constructors, and parts of it are shared with the two related ServiceContractStatus objects,
 * which are bound to their sub-spans and marked read-only when the getter creates them or the
 * setter receives them. SetReadOnly passes the read-only state on to those statuses.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated {
	// A class to represent a ServiceContractConfiguration.
	public abstract class ServiceContractConfigurationBase : EntityBase {



		/// <summary>
		/// Initializes a new instance of the <c>ServiceContractConfigurationBase</c> class.
		/// </summary>
		public ServiceContractConfigurationBase() : this(0) {		
		} // ServiceContractConfigurationBase()


		/// <summary>
		/// Initializes a new instance of the <c>ServiceContractConfigurationBase</c> class.
		/// </summary>
		/// <param name="identifier">Sets the base entity identifier.</param>
		public ServiceContractConfigurationBase(int @identifier) : this( @identifier, null) {
		} // ServiceContractConfigurationBase(int @identifier)


		/// <summary>
		/// Special constructor to support object hydration.
		/// </summary>
		/// <param name="identifier">Sets the base entity identifier.</param>
		/// <param name="serviceContractConfigurationLoadSpan">Load span copied into this entity.</param>
		public ServiceContractConfigurationBase(int @identifier, ServiceContractConfigurationLoadSpan @serviceContractConfigurationLoadSpan) : base(@identifier) {			
			// The parameterless and identifier-only constructors arrive here with null and get a
			// fresh span built with false. A given span is passed to the span type's own
			// constructor and that result is kept, unlike SetLoadSpan, which keeps the caller's
			// instance itself.
			if (serviceContractConfigurationLoadSpan == null) {
				this.@loadSpan = new ServiceContractConfigurationLoadSpan(false);
			} else {
				this.@loadSpan = new ServiceContractConfigurationLoadSpan(@serviceContractConfigurationLoadSpan);
			} // else

		} // ServiceContractConfigurationBase(int @identifier, ServiceContractConfigurationLoadSpan @serviceContractConfigurationLoadSpan)
	
		/// <summary>
		/// Builds a span with false if the field is still null, so this never returns null. The
		/// getters below rely on having read this property before they use the loadSpan field
		/// directly.
		/// </summary>
		public ServiceContractConfigurationLoadSpan LoadSpan {
			get {
				
				if (this.@loadSpan == null) {
					this.@loadSpan = new ServiceContractConfigurationLoadSpan(false);
				} // if

				return @loadSpan;
			} // get
		} // LoadSpan


		/// <summary>
		/// Per-member states and Load flags for this entity; SetLoadSpan replaces the whole object.
		/// </summary>
		private ServiceContractConfigurationLoadSpan loadSpan;
	    /// <summary>
	    /// Backing field for UseCustomFields; subclasses can read it without going through the
	    /// load-on-read check.
	    /// </summary>
	    protected bool @useCustomFields;
	        
		public virtual bool @UseCustomFields {
			get {
		// Fill is skipped for a new entity, for reads while IsLoading, and once the member has
		// left Unloaded. Values assigned while IsLoading mark the member Loaded, so after that
		// this check no longer calls Fill for it.
		if (!@IsLoading && !@IsNew && @LoadSpan.UseCustomFields.State == LoadSpanState.Unloaded) {
				
					// The lazy-load log entry is written and the Load flag raised only when the
					// flag is still off, and both happen before Fill runs. The field can be used
					// directly because the LoadSpan read in the condition above has already
					// created it if it was null.
					if (@LoadSpan.UseCustomFields.Load == false) {
						@LogLazyLoad();
            @loadSpan.UseCustomFields.Load = true;
					} // if

					// The cast succeeds only if the concrete instance is a
					// ServiceContractConfiguration; otherwise it throws InvalidCastException.
					ServiceContractConfigurationService.Fill( (ServiceContractConfiguration)this );
				} // if

				return @useCustomFields;
			} // get

			set {
				// If VerifyIsEditable throws, neither the field nor its load state has been
				// changed yet.
				VerifyIsEditable();
				Boolean temp = @value;

				// While IsLoading the member is marked Loaded, not Dirty. Otherwise an Unloaded
				// member turns Dirty on any assignment, even one equal to the field, since the
				// stored value was never read. A loaded member turns Dirty only when the value
				// differs; setting true over a loaded true leaves its state as it was.
				if (@IsLoading) {
					@LoadSpan.UseCustomFields.SetState(LoadSpanState.Loaded);
				} else if (@LoadSpan.UseCustomFields.State == LoadSpanState.Unloaded || @useCustomFields != temp) {
					@LoadSpan.UseCustomFields.SetState(LoadSpanState.Dirty);
				} // else

				@useCustomFields = temp;
			} // set
	
		} // UseCustomFields


	    /// <summary>
	    /// Starts empty, which is also what the setter stores for null.
	    /// </summary>
	    protected string @customFieldsTabName = string.Empty;
	        
		public virtual string @CustomFieldsTabName {
			get {
		if (!@IsLoading && !@IsNew && @LoadSpan.CustomFieldsTabName.State == LoadSpanState.Unloaded) {
				
					if (@LoadSpan.CustomFieldsTabName.Load == false) {
						@LogLazyLoad();
            @loadSpan.CustomFieldsTabName.Load = true;
					} // if

					ServiceContractConfigurationService.Fill( (ServiceContractConfiguration)this );
				} // if

				return @customFieldsTabName;
			} // get

			set {
				VerifyIsEditable();
				// Null becomes empty and other text is trimmed before the comparison. Setting "
				// Notes " over a loaded "Notes" stores "Notes" and does not mark the member Dirty.
				String temp = (value == null) ? string.Empty : value.Trim();

				if (@IsLoading) {
					@LoadSpan.CustomFieldsTabName.SetState(LoadSpanState.Loaded);
				} else if (@LoadSpan.CustomFieldsTabName.State == LoadSpanState.Unloaded || @customFieldsTabName != temp) {
					@LoadSpan.CustomFieldsTabName.SetState(LoadSpanState.Dirty);
				} // else

				@customFieldsTabName = temp;
			} // set
	
		} // CustomFieldsTabName


	    protected bool @allowCourtesyTickets;
	        
		/// <summary>
		/// Reads and writes follow UseCustomFields; only the span member and the backing field
		/// differ, as in the boolean and recipient properties after it.
		/// </summary>
		public virtual bool @AllowCourtesyTickets {
			get {
		if (!@IsLoading && !@IsNew && @LoadSpan.AllowCourtesyTickets.State == LoadSpanState.Unloaded) {
				
					if (@LoadSpan.AllowCourtesyTickets.Load == false) {
						@LogLazyLoad();
            @loadSpan.AllowCourtesyTickets.Load = true;
					} // if

					ServiceContractConfigurationService.Fill( (ServiceContractConfiguration)this );
				} // if

				return @allowCourtesyTickets;
			} // get

			set {
				VerifyIsEditable();
				Boolean temp = @value;

				if (@IsLoading) {
					@LoadSpan.AllowCourtesyTickets.SetState(LoadSpanState.Loaded);
				} else if (@LoadSpan.AllowCourtesyTickets.State == LoadSpanState.Unloaded || @allowCourtesyTickets != temp) {
					@LoadSpan.AllowCourtesyTickets.SetState(LoadSpanState.Dirty);
				} // else

				@allowCourtesyTickets = temp;
			} // set
	
		} // AllowCourtesyTickets


	    protected bool @useWithIncidents;
	        
		public virtual bool @UseWithIncidents {
			get {
		if (!@IsLoading && !@IsNew && @LoadSpan.UseWithIncidents.State == LoadSpanState.Unloaded) {
				
					if (@LoadSpan.UseWithIncidents.Load == false) {
						@LogLazyLoad();
            @loadSpan.UseWithIncidents.Load = true;
					} // if

					ServiceContractConfigurationService.Fill( (ServiceContractConfiguration)this );
				} // if

				return @useWithIncidents;
			} // get

			set {
				VerifyIsEditable();
				Boolean temp = @value;

				if (@IsLoading) {
					@LoadSpan.UseWithIncidents.SetState(LoadSpanState.Loaded);
				} else if (@LoadSpan.UseWithIncidents.State == LoadSpanState.Unloaded || @useWithIncidents != temp) {
					@LoadSpan.UseWithIncidents.SetState(LoadSpanState.Dirty);
				} // else

				@useWithIncidents = temp;
			} // set
	
		} // UseWithIncidents


	    protected bool @useWithChanges;
	        
		public virtual bool @UseWithChanges {
			get {
		if (!@IsLoading && !@IsNew && @LoadSpan.UseWithChanges.State == LoadSpanState.Unloaded) {
				
					if (@LoadSpan.UseWithChanges.Load == false) {
						@LogLazyLoad();
            @loadSpan.UseWithChanges.Load = true;
					} // if

					ServiceContractConfigurationService.Fill( (ServiceContractConfiguration)this );
				} // if

				return @useWithChanges;
			} // get

			set {
				VerifyIsEditable();
				Boolean temp = @value;

				if (@IsLoading) {
					@LoadSpan.UseWithChanges.SetState(LoadSpanState.Loaded);
				} else if (@LoadSpan.UseWithChanges.State == LoadSpanState.Unloaded || @useWithChanges != temp) {
					@LoadSpan.UseWithChanges.SetState(LoadSpanState.Dirty);
				} // else

				@useWithChanges = temp;
			} // set
	
		} // UseWithChanges


	    /// <summary>
	    /// Holds the type's default value until Fill or the setter assigns one.
	    /// </summary>
	    protected IncidentNotificationRecipient @whoToNotifyOnInitialSave = default(IncidentNotificationRecipient);
	        
		public virtual IncidentNotificationRecipient @WhoToNotifyOnInitialSave {
			get {
		if (!@IsLoading && !@IsNew && @LoadSpan.WhoToNotifyOnInitialSave.State == LoadSpanState.Unloaded) {
				
					if (@LoadSpan.WhoToNotifyOnInitialSave.Load == false) {
						@LogLazyLoad();
            @loadSpan.WhoToNotifyOnInitialSave.Load = true;
					} // if

					ServiceContractConfigurationService.Fill( (ServiceContractConfiguration)this );
				} // if

				return @whoToNotifyOnInitialSave;
			} // get

			set {
				VerifyIsEditable();
				IncidentNotificationRecipient temp = @value;

				// The != below uses whatever equality IncidentNotificationRecipient defines; for a
				// reference type with no operator of its own, that is identity.
				if (@IsLoading) {
					@LoadSpan.WhoToNotifyOnInitialSave.SetState(LoadSpanState.Loaded);
				} else if (@LoadSpan.WhoToNotifyOnInitialSave.State == LoadSpanState.Unloaded || @whoToNotifyOnInitialSave != temp) {
					@LoadSpan.WhoToNotifyOnInitialSave.SetState(LoadSpanState.Dirty);
				} // else

				@whoToNotifyOnInitialSave = temp;
			} // set
	
		} // WhoToNotifyOnInitialSave


	    protected IncidentNotificationRecipient @whoToNotifyOnDurationChange = default(IncidentNotificationRecipient);
	        
		public virtual IncidentNotificationRecipient @WhoToNotifyOnDurationChange {
			get {
		if (!@IsLoading && !@IsNew && @LoadSpan.WhoToNotifyOnDurationChange.State == LoadSpanState.Unloaded) {
				
					if (@LoadSpan.WhoToNotifyOnDurationChange.Load == false) {
						@LogLazyLoad();
            @loadSpan.WhoToNotifyOnDurationChange.Load = true;
					} // if

					ServiceContractConfigurationService.Fill( (ServiceContractConfiguration)this );
				} // if

				return @whoToNotifyOnDurationChange;
			} // get

			set {
				VerifyIsEditable();
				IncidentNotificationRecipient temp = @value;

				if (@IsLoading) {
					@LoadSpan.WhoToNotifyOnDurationChange.SetState(LoadSpanState.Loaded);
				} else if (@LoadSpan.WhoToNotifyOnDurationChange.State == LoadSpanState.Unloaded || @whoToNotifyOnDurationChange != temp) {
					@LoadSpan.WhoToNotifyOnDurationChange.SetState(LoadSpanState.Dirty);
				} // else

				@whoToNotifyOnDurationChange = temp;
			} // set
	
		} // WhoToNotifyOnDurationChange


	    protected IncidentNotificationRecipient @whoToNotifyOnContractDecremented = default(IncidentNotificationRecipient);
	        
		public virtual IncidentNotificationRecipient @WhoToNotifyOnContractDecremented {
			get {
		if (!@IsLoading && !@IsNew && @LoadSpan.WhoToNotifyOnContractDecremented.State == LoadSpanState.Unloaded) {
				
					if (@LoadSpan.WhoToNotifyOnContractDecremented.Load == false) {
						@LogLazyLoad();
            @loadSpan.WhoToNotifyOnContractDecremented.Load = true;
					} // if

					ServiceContractConfigurationService.Fill( (ServiceContractConfiguration)this );
				} // if

				return @whoToNotifyOnContractDecremented;
			} // get

			set {
				VerifyIsEditable();
				IncidentNotificationRecipient temp = @value;

				if (@IsLoading) {
					@LoadSpan.WhoToNotifyOnContractDecremented.SetState(LoadSpanState.Loaded);
				} else if (@LoadSpan.WhoToNotifyOnContractDecremented.State == LoadSpanState.Unloaded || @whoToNotifyOnContractDecremented != temp) {
					@LoadSpan.WhoToNotifyOnContractDecremented.SetState(LoadSpanState.Dirty);
				} // else

				@whoToNotifyOnContractDecremented = temp;
			} // set
	
		} // WhoToNotifyOnContractDecremented


	    protected IncidentNotificationRecipient @whoToNotifyOnStatusChange = default(IncidentNotificationRecipient);
	        
		public virtual IncidentNotificationRecipient @WhoToNotifyOnStatusChange {
			get {
		if (!@IsLoading && !@IsNew && @LoadSpan.WhoToNotifyOnStatusChange.State == LoadSpanState.Unloaded) {
				
					if (@LoadSpan.WhoToNotifyOnStatusChange.Load == false) {
						@LogLazyLoad();
            @loadSpan.WhoToNotifyOnStatusChange.Load = true;
					} // if

					ServiceContractConfigurationService.Fill( (ServiceContractConfiguration)this );
				} // if

				return @whoToNotifyOnStatusChange;
			} // get

			set {
				VerifyIsEditable();
				IncidentNotificationRecipient temp = @value;

				if (@IsLoading) {
					@LoadSpan.WhoToNotifyOnStatusChange.SetState(LoadSpanState.Loaded);
				} else if (@LoadSpan.WhoToNotifyOnStatusChange.State == LoadSpanState.Unloaded || @whoToNotifyOnStatusChange != temp) {
					@LoadSpan.WhoToNotifyOnStatusChange.SetState(LoadSpanState.Dirty);
				} // else

				@whoToNotifyOnStatusChange = temp;
			} // set
	
		} // WhoToNotifyOnStatusChange


	    protected IncidentNotificationRecipient @whoToNotifyOnAutomatedReminder = default(IncidentNotificationRecipient);
	        
		public virtual IncidentNotificationRecipient @WhoToNotifyOnAutomatedReminder {
			get {
		if (!@IsLoading && !@IsNew && @LoadSpan.WhoToNotifyOnAutomatedReminder.State == LoadSpanState.Unloaded) {
				
					if (@LoadSpan.WhoToNotifyOnAutomatedReminder.Load == false) {
						@LogLazyLoad();
            @loadSpan.WhoToNotifyOnAutomatedReminder.Load = true;
					} // if

					ServiceContractConfigurationService.Fill( (ServiceContractConfiguration)this );
				} // if

				return @whoToNotifyOnAutomatedReminder;
			} // get

			set {
				VerifyIsEditable();
				IncidentNotificationRecipient temp = @value;

				if (@IsLoading) {
					@LoadSpan.WhoToNotifyOnAutomatedReminder.SetState(LoadSpanState.Loaded);
				} else if (@LoadSpan.WhoToNotifyOnAutomatedReminder.State == LoadSpanState.Unloaded || @whoToNotifyOnAutomatedReminder != temp) {
					@LoadSpan.WhoToNotifyOnAutomatedReminder.SetState(LoadSpanState.Dirty);
				} // else

				@whoToNotifyOnAutomatedReminder = temp;
			} // set
	
		} // WhoToNotifyOnAutomatedReminder


	    /// <summary>
	    /// May be null in the field, but the getter below never returns null.
	    /// </summary>
	    protected ServiceContractStatus @defaultCreateStatus;
	        
		public virtual ServiceContractStatus @DefaultCreateStatus {
			get {
		if (!@IsLoading && !@IsNew && @LoadSpan.DefaultCreateStatus.State == LoadSpanState.Unloaded) {
				
					if (@LoadSpan.DefaultCreateStatus.Load == false) {
						@LogLazyLoad();
            // Uses the LoadSpan property where the other getters use the field; both refer to the
            // same object at this point.
            @LoadSpan.DefaultCreateStatus.Load = true;
					} // if

					ServiceContractConfigurationService.Fill( (ServiceContractConfiguration)this );
				} // if

			// With no status held, a blank ServiceContractStatus is created and its span merged
			// into this entity's DefaultCreateStatus sub-span. That sub-span is then handed to it,
			// so both objects share one span object, and the status is marked read-only. The
			// member's own load state is not changed for this placeholder.
			if (@defaultCreateStatus == null) {
				@defaultCreateStatus = new ServiceContractStatus();
				@LoadSpan.DefaultCreateStatus.Merge(@defaultCreateStatus.LoadSpan);
				@defaultCreateStatus.SetLoadSpan(@LoadSpan.DefaultCreateStatus);
				@defaultCreateStatus.SetReadOnly();
			} /* End if */

				return @defaultCreateStatus;
			} // get

			set {
				VerifyIsEditable();
				ServiceContractStatus temp = @value;

				// Unless ServiceContractStatus defines its own !=, the comparison is by reference,
				// so assigning a different object with equal content still marks the member Dirty.
				if (@IsLoading) {
					@LoadSpan.DefaultCreateStatus.SetState(LoadSpanState.Loaded);
				} else if (@LoadSpan.DefaultCreateStatus.State == LoadSpanState.Unloaded || @defaultCreateStatus != temp) {
					@LoadSpan.DefaultCreateStatus.SetState(LoadSpanState.Dirty);
				} // else

				@defaultCreateStatus = temp;

			// A non-null status that carries another span has that span merged into this entity's
			// sub-span and then takes the shared sub-span. It is made read-only whether or not it
			// was rebound. Assigning null stores null, and the next read replaces it with a blank
			// placeholder.
			if (@defaultCreateStatus != null) {

				if (@defaultCreateStatus.LoadSpan != @LoadSpan.DefaultCreateStatus) {
					@LoadSpan.DefaultCreateStatus.Merge(@defaultCreateStatus.LoadSpan);
					@defaultCreateStatus.SetLoadSpan(@LoadSpan.DefaultCreateStatus);
				} // if
					@defaultCreateStatus.SetReadOnly();
			} // if

			} // set
	
		} // DefaultCreateStatus


	    protected ServiceContractStatus @defaultEndStatus;
	        
		public virtual ServiceContractStatus @DefaultEndStatus {
			get {
		if (!@IsLoading && !@IsNew && @LoadSpan.DefaultEndStatus.State == LoadSpanState.Unloaded) {
				
					if (@LoadSpan.DefaultEndStatus.Load == false) {
						@LogLazyLoad();
            @LoadSpan.DefaultEndStatus.Load = true;
					} // if

					ServiceContractConfigurationService.Fill( (ServiceContractConfiguration)this );
				} // if

			// Same placeholder handling as DefaultCreateStatus, against the DefaultEndStatus
			// sub-span.
			if (@defaultEndStatus == null) {
				@defaultEndStatus = new ServiceContractStatus();
				@LoadSpan.DefaultEndStatus.Merge(@defaultEndStatus.LoadSpan);
				@defaultEndStatus.SetLoadSpan(@LoadSpan.DefaultEndStatus);
				@defaultEndStatus.SetReadOnly();
			} /* End if */

				return @defaultEndStatus;
			} // get

			set {
				VerifyIsEditable();
				ServiceContractStatus temp = @value;

				if (@IsLoading) {
					@LoadSpan.DefaultEndStatus.SetState(LoadSpanState.Loaded);
				} else if (@LoadSpan.DefaultEndStatus.State == LoadSpanState.Unloaded || @defaultEndStatus != temp) {
					@LoadSpan.DefaultEndStatus.SetState(LoadSpanState.Dirty);
				} // else

				@defaultEndStatus = temp;

			// Binds and locks an assigned end status exactly as the DefaultCreateStatus setter
			// does.
			if (@defaultEndStatus != null) {

				if (@defaultEndStatus.LoadSpan != @LoadSpan.DefaultEndStatus) {
					@LoadSpan.DefaultEndStatus.Merge(@defaultEndStatus.LoadSpan);
					@defaultEndStatus.SetLoadSpan(@LoadSpan.DefaultEndStatus);
				} // if
					@defaultEndStatus.SetReadOnly();
			} // if

			} // set
	
		} // DefaultEndStatus


		/// <summary>
		/// Keeps the given instance rather than copying it, so this entity and the caller share one
		/// span. The getters and setters above bind the related statuses the same way through their
		/// own SetLoadSpan. A null argument throws ArgumentNullException, so the field is not set
		/// to null here.
		/// </summary>
		internal void SetLoadSpan(ServiceContractConfigurationLoadSpan @loadSpan) {
			if (@loadSpan == null) {
				throw new ArgumentNullException("loadSpan");
			} // if

			this.@loadSpan = @loadSpan;
		} // SetLoadSpan(ServiceContractConfigurationLoadSpan @loadSpan)


		/// <summary>
		/// Marks this entity read-only, then each related status already held. The fields are read
		/// directly, so no Fill and no placeholder is triggered. A status that is still null is
		/// left as is; the getter marks it read-only when it creates it.
		/// </summary>
		internal override void SetReadOnly() {
			base.SetReadOnly();

			if (defaultCreateStatus != null) {
				defaultCreateStatus.SetReadOnly();
			} // if
			if (defaultEndStatus != null) {
				defaultEndStatus.SetReadOnly();
			} // if
		} // SetReadOnly()
	} // ServiceContractConfigurationBase
} // Fenvolia.cSupport.Entities.Generated
