namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	using System;
	using System.Data.SqlClient;
	
	/// <summary>
	/// Base LoadSpan class that specifies which data should be loaded for CustomFieldDefinition.
	/// </summary>
	public abstract class CustomFieldDefinitionLoadSpanBase : LoadSpanBase
	{
		#region LoadSpanProperty

		/// <summary>
		/// Each field flag is created on first read with this span as owner, so every getter call
		/// may allocate.
		/// </summary>
		private LoadSpanProperty collectionId;
	
		/// <summary>
		/// Gets the LoadSpanProperty object for the CollectionId field.
		/// </summary>
		public LoadSpanProperty CollectionId
		{
			get
			{
				if (this.collectionId == null)
				{
					this.collectionId = new LoadSpanProperty(this);
				}

				return this.collectionId;
			}
		}
		
		private LoadSpanProperty position;
	
		/// <summary>
		/// Gets the LoadSpanProperty object for the Position field.
		/// </summary>
		public LoadSpanProperty Position
		{
			get
			{
				if (this.position == null)
				{
					this.position = new LoadSpanProperty(this);
				}

				return this.position;
			}
		}
		
		private LoadSpanProperty label;
	
		/// <summary>
		/// Gets the LoadSpanProperty object for the Label field.
		/// </summary>
		public LoadSpanProperty Label
		{
			get
			{
				if (this.label == null)
				{
					this.label = new LoadSpanProperty(this);
				}

				return this.label;
			}
		}
		
		private LoadSpanProperty requiered;
	
		/// <summary>
		/// Gets the LoadSpanProperty object for the Requiered field.
		/// </summary>
		public LoadSpanProperty Requiered
		{
			get
			{
				if (this.requiered == null)
				{
					this.requiered = new LoadSpanProperty(this);
				}

				return this.requiered;
			}
		}
		
		private LoadSpanProperty requieredOnClose;
	
		/// <summary>
		/// Gets the LoadSpanProperty object for the RequieredOnClose field.
		/// </summary>
		public LoadSpanProperty RequieredOnClose
		{
			get
			{
				if (this.requieredOnClose == null)
				{
					this.requieredOnClose = new LoadSpanProperty(this);
				}

				return this.requieredOnClose;
			}
		}
		
		private LoadSpanProperty options;
	
		/// <summary>
		/// Gets the LoadSpanProperty object for the Options field.
		/// </summary>
		public LoadSpanProperty Options
		{
			get
			{
				if (this.options == null)
				{
					this.options = new LoadSpanProperty(this);
				}

				return this.options;
			}
		}
		
		private LoadSpanProperty defaultValue;
	
		/// <summary>
		/// Gets the LoadSpanProperty object for the DefaultValue field.
		/// </summary>
		public LoadSpanProperty DefaultValue
		{
			get
			{
				if (this.defaultValue == null)
				{
					this.defaultValue = new LoadSpanProperty(this);
				}

				return this.defaultValue;
			}
		}
		
		private LoadSpanProperty availableToCustomers;
	
		/// <summary>
		/// Gets the LoadSpanProperty object for the AvailableToCustomers field.
		/// </summary>
		public LoadSpanProperty AvailableToCustomers
		{
			get
			{
				if (this.availableToCustomers == null)
				{
					this.availableToCustomers = new LoadSpanProperty(this);
				}

				return this.availableToCustomers;
			}
		}
		
		private LoadSpanProperty pendingDeletion;
	
		/// <summary>
		/// Gets the LoadSpanProperty object for the PendingDeletion field.
		/// </summary>
		public LoadSpanProperty PendingDeletion
		{
			get
			{
				if (this.pendingDeletion == null)
				{
					this.pendingDeletion = new LoadSpanProperty(this);
				}

				return this.pendingDeletion;
			}
		}
		
		private LoadSpanProperty type;
	
		/// <summary>
		/// Gets the LoadSpanProperty object for the Type field.
		/// </summary>
		public LoadSpanProperty Type
		{
			get
			{
				if (this.type == null)
				{
					this.type = new LoadSpanProperty(this);
				}

				return this.type;
			}
		}

		#endregion
		
		/// <summary>
		/// Initializes a new instance of the CustomFieldDefinitionLoadSpanBase class.
		/// </summary>
		protected CustomFieldDefinitionLoadSpanBase(CustomFieldDefinitionLoadSpanBase loadSpan) : this(false, null)
		{
			// Only the ten Load flags are copied. States are not carried over, and the copy has no
			// instantiating span.
			this.Load = loadSpan.Load;
			this.CollectionId.Load = loadSpan.CollectionId.Load;			
			this.Position.Load = loadSpan.Position.Load;			
			this.Label.Load = loadSpan.Label.Load;			
			this.Requiered.Load = loadSpan.Requiered.Load;			
			this.RequieredOnClose.Load = loadSpan.RequieredOnClose.Load;			
			this.Options.Load = loadSpan.Options.Load;			
			this.DefaultValue.Load = loadSpan.DefaultValue.Load;			
			this.AvailableToCustomers.Load = loadSpan.AvailableToCustomers.Load;			
			this.PendingDeletion.Load = loadSpan.PendingDeletion.Load;			
			this.Type.Load = loadSpan.Type.Load;			
		}
		
		/// <summary>
		/// Initializes a new instance of the CustomFieldDefinitionLoadSpanBase class.
		/// </summary>
		protected CustomFieldDefinitionLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal virtual bool LoadProperties
		{
			get 
			{
				// True when any of the ten fields is selected. Because the getters create objects,
				// reading this instantiates all ten.
				return 
					this.CollectionId.Load
					 || this.Position.Load
					 || this.Label.Load
					 || this.Requiered.Load
					 || this.RequieredOnClose.Load
					 || this.Options.Load
					 || this.DefaultValue.Load
					 || this.AvailableToCustomers.Load
					 || this.PendingDeletion.Load
					 || this.Type.Load
					;
			}
		}

		internal bool IsBaseDirty
		{
			get
			{
				// Only State is consulted. A field whose Load flag is set but whose State is not
				// Dirty does not make this true.
				return
					this.CollectionId.State.Equals(LoadSpanState.Dirty)
				 || this.Position.State.Equals(LoadSpanState.Dirty)
				 || this.Label.State.Equals(LoadSpanState.Dirty)
				 || this.Requiered.State.Equals(LoadSpanState.Dirty)
				 || this.RequieredOnClose.State.Equals(LoadSpanState.Dirty)
				 || this.Options.State.Equals(LoadSpanState.Dirty)
				 || this.DefaultValue.State.Equals(LoadSpanState.Dirty)
				 || this.AvailableToCustomers.State.Equals(LoadSpanState.Dirty)
				 || this.PendingDeletion.State.Equals(LoadSpanState.Dirty)
				 || this.Type.State.Equals(LoadSpanState.Dirty)
				;
			}
		}

		internal virtual void Merge(CustomFieldDefinitionLoadSpan loadSpan)
		{
			// Flags are ORed, so merging only adds fields. If this span loads Label and the
			// incoming one loads Position, both end up loaded.
			this.CollectionId.Load = this.CollectionId.Load || loadSpan.CollectionId.Load;			
			this.Position.Load = this.Position.Load || loadSpan.Position.Load;			
			this.Label.Load = this.Label.Load || loadSpan.Label.Load;			
			this.Requiered.Load = this.Requiered.Load || loadSpan.Requiered.Load;			
			this.RequieredOnClose.Load = this.RequieredOnClose.Load || loadSpan.RequieredOnClose.Load;			
			this.Options.Load = this.Options.Load || loadSpan.Options.Load;			
			this.DefaultValue.Load = this.DefaultValue.Load || loadSpan.DefaultValue.Load;			
			this.AvailableToCustomers.Load = this.AvailableToCustomers.Load || loadSpan.AvailableToCustomers.Load;			
			this.PendingDeletion.Load = this.PendingDeletion.Load || loadSpan.PendingDeletion.Load;			
			this.Type.Load = this.Type.Load || loadSpan.Type.Load;			
			
			// States are set after the flags, and each is passed in from the incoming span even
			// where that span does not load the field.
			this.CollectionId.SetState(loadSpan.CollectionId.State);
			this.Position.SetState(loadSpan.Position.State);
			this.Label.SetState(loadSpan.Label.State);
			this.Requiered.SetState(loadSpan.Requiered.State);
			this.RequieredOnClose.SetState(loadSpan.RequieredOnClose.State);
			this.Options.SetState(loadSpan.Options.State);
			this.DefaultValue.SetState(loadSpan.DefaultValue.State);
			this.AvailableToCustomers.SetState(loadSpan.AvailableToCustomers.State);
			this.PendingDeletion.SetState(loadSpan.PendingDeletion.State);
			this.Type.SetState(loadSpan.Type.State);
			
		}
		
		/// <summary>
		/// Loads all of the Properties.
		/// </summary>
		public override void LoadAllProperties() 
		{ 
			// Only the field flags are set, not this span's own Load flag.
			this.CollectionId.Load = true;
			this.Position.Load = true;
			this.Label.Load = true;
			this.Requiered.Load = true;
			this.RequieredOnClose.Load = true;
			this.Options.Load = true;
			this.DefaultValue.Load = true;
			this.AvailableToCustomers.Load = true;
			this.PendingDeletion.Load = true;
			this.Type.Load = true;
		}

	}
}
