namespace Fenvolia.cSupport.Entities.LoadSpans
{
    using System;
    using System.Security;
    using Fenvolia.cSupport.Entities.LoadSpans.Generated;

    /// <summary>
    /// Defines the data fields that should be retrieved for a BuiltServiceCatalogEntry.
    /// </summary>
	public class BuiltServiceCatalogEntryLoadSpan : BuiltServiceCatalogEntryLoadSpanBase
	{
		/// <summary>
		/// The three tree links are spans of this same type, so a request can nest to any depth.
		/// Each is created only when first read.
		/// </summary>
		private BuiltServiceCatalogEntryLoadSpan children;
		private BuiltServiceCatalogEntryLoadSpan dependencies;
		private BuiltServiceCatalogEntryLoadSpan dependents;
		private LoadSpanProperty parentID;
		private LoadSpanProperty treeValue;

        /// <summary>
        /// Default BuiltServiceCatalogEntryLoadSpan constructor.
        /// Does not set any LoadSpan properties to true.
        /// </summary>
        public BuiltServiceCatalogEntryLoadSpan()
            : this(false, null)
        {
        }
		
        /// <summary>
        /// BuiltServiceCatalogEntryLoadSpan constructor with parameters to determine if any of the simple properties should be set to true.
        /// </summary>
        /// <param name="loadAllProperties">Property that determines if all simple properties should be loaded or not</param>
        public BuiltServiceCatalogEntryLoadSpan(bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }
		
		internal BuiltServiceCatalogEntryLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: 
				base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		/// <summary>
		/// The base copies the inherited fields and links first. The tree links are then
		/// deep-copied only when loaded, so the recursion stops at the first unloaded level.
		/// </summary>
		internal BuiltServiceCatalogEntryLoadSpan(BuiltServiceCatalogEntryLoadSpan loadSpan)
			:
				base(loadSpan)
		{
			if (loadSpan.Children.Load)
			{
				this.children = new BuiltServiceCatalogEntryLoadSpan(loadSpan.Children);
			}
			if (loadSpan.Dependencies.Load)
			{
				this.dependencies = new BuiltServiceCatalogEntryLoadSpan(loadSpan.Dependencies);
			}
			if (loadSpan.Dependents.Load)
			{
				this.dependents = new BuiltServiceCatalogEntryLoadSpan(loadSpan.Dependents);
			}
			this.ParentID.Load = loadSpan.ParentID.Load;
			this.TreeValue.Load = loadSpan.TreeValue.Load;
		}

        /// <summary>
        /// A LoadSpanProperty representing the Children property 
        /// </summary>
		public BuiltServiceCatalogEntryLoadSpan Children
		{
			get
			{
				if (this.children == null)
				{
					this.children = new BuiltServiceCatalogEntryLoadSpan(false, this);
				}

				return this.children;
			}
		}

        /// <summary>
        /// A LoadSpanProperty representing the Dependencies property 
        /// </summary>
		public BuiltServiceCatalogEntryLoadSpan Dependencies
		{
			get
			{
				if (this.dependencies == null)
				{
					this.dependencies = new BuiltServiceCatalogEntryLoadSpan(false, this);
				}

				return this.dependencies;
			}
		}

        /// <summary>
        /// A LoadSpanProperty representing the Dependents property 
        /// </summary>
		public BuiltServiceCatalogEntryLoadSpan Dependents
		{
			get
			{
				if (this.dependents == null)
				{
					this.dependents = new BuiltServiceCatalogEntryLoadSpan(false, this);
				}

				return this.dependents;
			}
		}

        /// <summary>
        /// A LoadSpanProperty representing the ParentID property 
        /// </summary>
		public LoadSpanProperty ParentID
		{
			get
			{
				if (this.parentID == null)
				{
					this.parentID = new LoadSpanProperty(this);
					// The handler is attached when the property is created. The getter is the only
					// place that creates it, so every ParentID instance carries the handler.
					this.parentID.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(this.ParentID_LoadSetTrue);
				}

				return this.parentID;
			}
		}

        /// <summary>
        /// A LoadSpanProperty representing the TreeValue property 
        /// </summary>
		public LoadSpanProperty TreeValue
		{
			get
			{
				if (this.treeValue == null)
				{
					this.treeValue = new LoadSpanProperty(this);
					// Attached at creation for the same reason as ParentID. Creating the field any
					// other way would lose the dependent requests in TreeValue_LoadSetTrue.
					this.treeValue.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(this.TreeValue_LoadSetTrue);
				}

				return this.treeValue;
			}
		}

		/// <summary>
		/// Extends the inherited check with the tree links and the two fields declared only in this
		/// class.
		/// </summary>
		internal override bool LoadProperties
		{
			get
			{
				return base.LoadProperties || this.Children.Load || this.Dependencies.Load || this.Dependents.Load || this.ParentID.Load || this.TreeValue.Load;
			}
		}

        /// <summary>
        /// Determines if the <see cref="BuiltServiceCatalogEntryLoadSpan"/> or any of its properties are dirty.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                // Includes the inherited dirty check plus the tree links and the two extra fields.
                // Reading it creates any of those that are still null.
                return base.IsBaseDirty || this.Children.State.Equals(LoadSpanState.Dirty) || this.Dependencies.State.Equals(LoadSpanState.Dirty) || this.Dependents.State.Equals(LoadSpanState.Dirty) || this.ParentID.State.Equals(LoadSpanState.Dirty) || this.TreeValue.State.Equals(LoadSpanState.Dirty);
            }
        }

        private bool IsBaseDirty
        {
            get
            {
				return true;
            }
        }

		/// <summary>
		/// The base merge runs first, then the tree links and the two extra fields. Merging
		/// Children recurses through every nested level that loadSpan requests.
		/// </summary>
		internal override void Merge(BuiltServiceCatalogEntryLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
			if (loadSpan.Children.Load)
			{
				this.Children.Merge(loadSpan.Children);
			}
			if (loadSpan.Dependencies.Load)
			{
				this.Dependencies.Merge(loadSpan.Dependencies);
			}
			if (loadSpan.Dependents.Load)
			{
				this.Dependents.Merge(loadSpan.Dependents);
			}
			this.ParentID.Load = this.ParentID.Load || loadSpan.ParentID.Load;
			this.TreeValue.Load = this.TreeValue.Load || loadSpan.TreeValue.Load;
			this.Children.SetState(loadSpan.Children.State);
			this.Dependencies.SetState(loadSpan.Dependencies.State);
			this.Dependents.SetState(loadSpan.Dependents.State);
			this.ParentID.SetState(loadSpan.ParentID.State);
			this.TreeValue.SetState(loadSpan.TreeValue.State);
		}

        /// <summary>
        /// Sets all the LoadSpan properties of the <see cref="BuiltServiceCatalogEntryLoadSpan"/> to true.
        /// </summary>
        public override void LoadAllProperties()
        {
			base.LoadAllProperties();
			this.Children.Load = true;
			this.Dependencies.Load = true;
			this.Dependents.Load = true;
			this.ParentID.Load = true;
			this.TreeValue.Load = true;
		}

		/// <summary>
		/// Requesting ParentID also requests the Parent link.
		/// </summary>
		private void ParentID_LoadSetTrue()
		{
			this.Parent.Load = true;
		}

		/// <summary>
		/// Requesting TreeValue also requests these Change and Purchase fields and these fields of
		/// this entry. Reading the Status chains creates those nested spans if missing.
		/// </summary>
		private void TreeValue_LoadSetTrue()
		{
			this.Change.Number.Load = true;
			this.Change.Status.Label.Load = true;
			this.Change.Status.Type.Load = true;
			this.Change.TotalTimeWorked.Load = true;
			this.Purchase.Number.Load = true;
			this.Purchase.Status.Label.Load = true;
			this.Purchase.Status.Type.Load = true;
			this.Purchase.TotalTimeWorked.Load = true;
			this.IsPlaceHolder.Load = true;
			this.ChangeTemplate.Load = true;
			this.PurchaseTemplate.Load = true;
			this.Link.Load = true;
		}
	}
}
