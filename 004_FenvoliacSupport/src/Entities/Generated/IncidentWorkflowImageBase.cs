namespace Fenvolia.cSupport.Entities.Generated
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Services;
	using Fenvolia.cSupport.Entities.LoadSpans;

	#region IncidentWorkflowImageBase
	/// <summary>
	/// The base class for <see cref="IncidentWorkflowImage"/> that 
	/// represents the Entity-Layer for the <i>IncidentWorkflowImage</i> table.
	/// </summary>
	public abstract class IncidentWorkflowImageBase : Fenvolia.cSupport.Entities.EntityBase
	{
		#region Private Members
		// Column member variables
		protected System.DateTime createdDate = System.DateTime.MinValue;
		protected System.DateTime compleatedDate = System.DateTime.MinValue;
		protected string imageMimeType = string.Empty;
		protected byte[] imageData = null;
		protected byte[] image = null;
		
		// Foreign Entities
		protected Incident incident = null;

		// Load Spans
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		private Fenvolia.cSupport.Entities.LoadSpans.IncidentWorkflowImageLoadSpan loadSpan = null;

		#endregion Private Members

		#region Constructors
		/// <summary>
		/// default constructor
		/// </summary>
        public IncidentWorkflowImageBase()  : this(0)
        {
        }

		/// <summary>
		/// Constructor ensures that all properties are initialized.
		/// </summary>
		/// <param name="identifier">The object's value for the identifier</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		public IncidentWorkflowImageBase(Int32 identifier)
			: this(identifier, (Fenvolia.cSupport.Entities.LoadSpans.IncidentWorkflowImageLoadSpan)null)
		{
		}

		/// <summary>
		/// Constructor ensures that all properties are initialized.
		/// </summary>
		/// <param name="identifier">The object's value for the identifier</param>
		/// <param name="incidentWorkflowImageLoadSpan">A span class that specifies which properties are to be loaded by the lazy loader
        /// and which foreign entities should have their load span merged into the IncidentWorkflowImage LoadSpan.  
        /// If null, all properties will be lazy loaded and no foreign entities will have their load span merged.</param>
        public IncidentWorkflowImageBase(Int32 identifier, Fenvolia.cSupport.Entities.LoadSpans.IncidentWorkflowImageLoadSpan incidentWorkflowImageLoadSpan) 
			: base(identifier)
		{
			// With no span given, a span built with false is used, so every column loads lazily.
			// Otherwise a new span is built from the given one rather than storing the caller's
			// instance.
			if (incidentWorkflowImageLoadSpan == null) {
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.IncidentWorkflowImageLoadSpan(false);
            } else {
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.IncidentWorkflowImageLoadSpan(incidentWorkflowImageLoadSpan);
            }
		}
		#endregion Constructors

		#region Public Properties

		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		public Fenvolia.cSupport.Entities.LoadSpans.IncidentWorkflowImageLoadSpan LoadSpan
		{
			get
			{
				// Rebuilds the span if it was never set, so the property getters can always read a
				// span state.
				if (this.loadSpan == null) {
                    this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.IncidentWorkflowImageLoadSpan(false);
                }
				return this.loadSpan;
			}
		}

		public virtual System.DateTime CreatedDate
		{
			get
			{
				// Lazy loads
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.CreatedDate.State == LoadSpanState.Default) {
					// The Load flag is set before Fill so that Fill includes this column.
					// LogLazyLoad records only columns the span did not already request. New
					// entities never reach Fill.
					if (!this.LoadSpan.CreatedDate.Load)
					{
						LogLazyLoad();	
						loadSpan.CreatedDate.Load = true;
					}
					IncidentWorkflowImageService.Fill((Fenvolia.cSupport.Entities.IncidentWorkflowImage)this);                    
				}

				return this.createdDate;
			}
			set
			{
				// The edit check comes before any field or span change.
				this.VerifyIsEditable();
				// If the new value is different than the old, the object is changed and needs to be updated
				var newValue = value;
                // Values written while the entity is loading come from storage. They mark the
                // column Loaded rather than Dirty, so they are not saved back.
                if (this.IsLoading)
                {
                    this.LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);	
                }
                else if (this.LoadSpan.CreatedDate.State == LoadSpanState.Default || this.createdDate != newValue)
				{
					// A column still in the Default state becomes Dirty even when the value equals
					// the field's start value. For example, setting CreatedDate to
					// DateTime.MinValue on a never-read entity is still saved.
					this.LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
				}
				this.createdDate = newValue;
			}
		}

		public virtual System.DateTime CompleatedDate
		{
			get
			{
				// Lazy loads
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.CompleatedDate.State == LoadSpanState.Default) {
					if (!this.LoadSpan.CompleatedDate.Load)
					{
						LogLazyLoad();	
						loadSpan.CompleatedDate.Load = true;
					}
					IncidentWorkflowImageService.Fill((Fenvolia.cSupport.Entities.IncidentWorkflowImage)this);                    
				}

				return this.compleatedDate;
			}
			set
			{
				this.VerifyIsEditable();
				// If the new value is different than the old, the object is changed and needs to be updated
				var newValue = value;
                if (this.IsLoading)
                {
                    this.LoadSpan.CompleatedDate.SetState(LoadSpanState.Loaded);	
                }
                else if (this.LoadSpan.CompleatedDate.State == LoadSpanState.Default || this.compleatedDate != newValue)
				{
					this.LoadSpan.CompleatedDate.SetState(LoadSpanState.Dirty);
				}
				this.compleatedDate = newValue;
			}
		}

		public virtual string ImageMimeType
		{
			get
			{
				// Lazy loads
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ImageMimeType.State == LoadSpanState.Default) {
					if (!this.LoadSpan.ImageMimeType.Load)
					{
						LogLazyLoad();	
						loadSpan.ImageMimeType.Load = true;
					}
					IncidentWorkflowImageService.Fill((Fenvolia.cSupport.Entities.IncidentWorkflowImage)this);                    
				}

				return this.imageMimeType;
			}
			set
			{
				this.VerifyIsEditable();
				// Null becomes empty and other values are trimmed before comparing, so "
				// text/plain " and "text/plain" count as equal.
				if (value != null) {
					value = value.Trim();
				} else {
					value = string.Empty;
				}
				// If the new value is different than the old, the object is changed and needs to be updated
				var newValue = value;
                if (this.IsLoading)
                {
                    this.LoadSpan.ImageMimeType.SetState(LoadSpanState.Loaded);	
                }
                else if (this.LoadSpan.ImageMimeType.State == LoadSpanState.Default || this.imageMimeType != newValue)
				{
					this.LoadSpan.ImageMimeType.SetState(LoadSpanState.Dirty);
				}
				this.imageMimeType = newValue;
			}
		}

		public virtual byte[] ImageData
		{
			get
			{
				// Lazy loads
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ImageData.State == LoadSpanState.Default) {
					if (!this.LoadSpan.ImageData.Load)
					{
						LogLazyLoad();	
						loadSpan.ImageData.Load = true;
					}
					IncidentWorkflowImageService.Fill((Fenvolia.cSupport.Entities.IncidentWorkflowImage)this);                    
				}

				return this.imageData;
			}
			set
			{
				this.VerifyIsEditable();
				// If the new value is different than the old, the object is changed and needs to be updated
				var newValue = value;
                if (this.IsLoading)
                {
                    this.LoadSpan.ImageData.SetState(LoadSpanState.Loaded);	
                }
                else if (this.LoadSpan.ImageData.State == LoadSpanState.Default || this.imageData != newValue)
				{
					// Arrays are compared by reference. A new array with equal bytes marks the
					// column Dirty, while changing bytes inside the current array does not.
					this.LoadSpan.ImageData.SetState(LoadSpanState.Dirty);
				}
				this.imageData = newValue;
			}
		}

		public virtual byte[] Image
		{
			get
			{
				// Lazy loads
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Image.State == LoadSpanState.Default) {
					if (!this.LoadSpan.Image.Load)
					{
						LogLazyLoad();	
						loadSpan.Image.Load = true;
					}
					IncidentWorkflowImageService.Fill((Fenvolia.cSupport.Entities.IncidentWorkflowImage)this);                    
				}

				return this.image;
			}
			set
			{
				this.VerifyIsEditable();
				// If the new value is different than the old, the object is changed and needs to be updated
				var newValue = value;
                if (this.IsLoading)
                {
                    this.LoadSpan.Image.SetState(LoadSpanState.Loaded);	
                }
                else if (this.LoadSpan.Image.State == LoadSpanState.Default || this.image != newValue)
				{
					this.LoadSpan.Image.SetState(LoadSpanState.Dirty);
				}
				this.image = newValue;
			}
		}

		public virtual Fenvolia.cSupport.Entities.Incident Incident
		{
			get
			{
				// Lazy loads
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Incident.State == LoadSpanState.Default) {
					if (!this.LoadSpan.Incident.Load)
					{
						LogLazyLoad();	
						this.LoadSpan.Incident.Load = true;
					}
					IncidentWorkflowImageService.Fill((Fenvolia.cSupport.Entities.IncidentWorkflowImage)this);                    
				}                
				// If the assoc object is null, a new read-only instance is created
				// and its load span initialized.
				if (this.incident == null) {
					// The getter never returns null: when nothing is loaded, it builds an empty
					// read-only Incident and ties its span into this entity's span. A later get
					// therefore returns that same placeholder, not a fresh lookup.
					this.incident = new Incident();
					// explicitly set the parent's load span to be part of the child 
					// load span's merged tree
					this.LoadSpan.Incident.Merge(this.incident.LoadSpan);
					this.incident.SetLoadSpan(this.LoadSpan.Incident);
					incident.SetReadOnly();
				}                
				return this.incident;
			}
			set
			{
				this.VerifyIsEditable();
				// If the new value is different than the old, the object is changed and needs to be updated
				var newValue = value;
                if (this.IsLoading)
                {
                    this.LoadSpan.Incident.SetState(LoadSpanState.Loaded);	
                }
                else if (this.LoadSpan.Incident.State == LoadSpanState.Default || this.incident != newValue)
				{
					this.LoadSpan.Incident.SetState(LoadSpanState.Dirty);
				}
				// Assigning null is allowed. The next get then replaces it with an empty read-only
				// Incident.
				this.incident = newValue;	
				// If the new value is not null, reset its LoadSpan and IsReadOnly properties.
				// This ensures that only properties specified in the new instance LoadSpan property are loaded.
				if (this.incident != null) {
					// if the load span isn't the same, then this is an association
					// to an object not already in the retrieval hierarchy
					if (this.incident.LoadSpan != this.LoadSpan.Incident) {
						// The given Incident's span is merged into ours before ours is handed to
						// it, so the properties it already asked for are kept. An Incident whose
						// span is already ours skips this, so one loaded through this entity is
						// not merged twice.
						this.LoadSpan.Incident.Merge(this.incident.LoadSpan);
						this.incident.SetLoadSpan(this.LoadSpan.Incident);
					}
					incident.SetReadOnly();
				}                
			}
		}

		#endregion Public Properties

	
		/// <summary>
		/// Sets the Fenvolia.cSupport.Entities.LoadSpans.IncidentWorkflowImageLoadSpan instance to use with
		/// this Entity's properties load spans when eager loading associated entities.
		/// Primarily to be used by Fenvolia.cSupport.Data.IncidentWorkflowImageProvider to set a fully initialized LoadSpan, having properties
		/// and relationships initialized by the provider instance.
		/// </summary>
		/// <param name="loadSpan">instance of Fenvolia.cSupport.Entities.LoadSpans.IncidentWorkflowImageLoadSpan</param>
		internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.IncidentWorkflowImageLoadSpan loadSpan)
		{
			// Null is rejected so a span set by the provider is never replaced with one that loads
			// lazily.
			if (loadSpan == null)
				throw new ArgumentNullException("loadSpan");
			this.loadSpan = loadSpan;
		}

		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			// Only an Incident already held is made read-only. Reading the field directly avoids
			// the lazy load and the placeholder creation that the Incident getter would trigger.
			if (incident != null) {
			    this.incident.SetReadOnly();
			}
		}
	}
	#endregion IncidentWorkflowImageBase
}
