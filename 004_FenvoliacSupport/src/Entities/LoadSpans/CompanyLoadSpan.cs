using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	/// <summary>
	/// A CompanyLoadSpan is a partial represenation of a <see cref="Company"/> objects and it's data in the database.
	/// CompanyLoadSpans denote the loading times that should be done when
	/// retrieving the details of the given object. In this way, a programmer can
	/// specify which details should be loaded since the CompanyLoadSpan
	/// denotes if a property has been loaded when retrieving a <see cref="Company"/>.
	/// </summary>
	public class CompanyLoadSpan : LoadSpans.Generated.CompanyLoadSpanBase
	{
		/// <summary>
		/// Each child span and property is created by its getter on first read. A null field here
		/// is never handed out.
		/// </summary>
		LoadSpanProperty displayName;
		
		GroupLoadSpan groups;
		
		CustomerLoadSpan otherCustomersToNotify;
		
		SupportRepresentativeLoadSpan otherRepsToNotify;
		
		AssetLoadSpan assets;
		
		LoadSpanProperty primaryContactName;
		
		ServiceContractLoadSpan serviceContracts;
		
		CustomerLoadSpan customers;
		
		CompanyLoadSpan children;
		
		LoadSpanProperty parentID;
		
		CompanyLoadSpan root;
		
		/// <summary>
		/// Starts with nothing selected and no instantiating span.
		/// </summary>
		public CompanyLoadSpan() : this(false, null)
		{
		}

		/// <summary>
		/// Represents a <see cref="Company"/> and it's entire range of contents.
		/// </summary>
		/// <param name="loadAllProperties">Whether or not to load all properties immediately.</param>
		public CompanyLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		/// <summary>
		/// This constructor allows the constructor to know that an Instantiating LoadSpan exists.
		/// </summary>
		/// <param name="loadAllProperties">Whether or not to load all properties immediately.</param>
		/// <param name="instantiatingLoadSpan">The span instantiating this LoadSpan.</param>
		internal CompanyLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}
		
		/// <summary>
		/// Copy the given load span.
		/// </summary>
		/// <param name="loadSpan">The load span to copy.</param>
		internal CompanyLoadSpan(CompanyLoadSpan loadSpan) : base(loadSpan)
		{
			// Copies only this field's flag. Fields of the base span are handled by
			// base(loadSpan).
			DisplayName.Load = loadSpan.DisplayName.Load;
			
			// Child spans are deep-copied only when the source selects them. Unselected ones stay
			// null, and their getters later create fresh, unselected spans.
			if (loadSpan.Groups.Load)
			{
				this.groups = new GroupLoadSpan(loadSpan.Groups);
			}
			
			if (loadSpan.OtherCustomersToNotify.Load)
			{
				this.otherCustomersToNotify = new CustomerLoadSpan(loadSpan.OtherCustomersToNotify);
			}
			
			if (loadSpan.OtherRepsToNotify.Load)
			{
				this.otherRepsToNotify = new SupportRepresentativeLoadSpan(loadSpan.OtherRepsToNotify);
			}
			
			if (loadSpan.Assets.Load)
			{
				this.assets = new AssetLoadSpan(loadSpan.Assets);
			}
			
			if (loadSpan.ServiceContracts.Load)
			{
				this.serviceContracts = new ServiceContractLoadSpan(loadSpan.ServiceContracts);
			}
			
			if (loadSpan.Customers.Load)
			{
				this.customers = new CustomerLoadSpan(loadSpan.Customers);
			}
			
			if (loadSpan.Children.Load)
			{
				// The recursion ends because it follows only Children and Root spans that the
				// source has selected.
				this.children = new CompanyLoadSpan(loadSpan.Children);
			}
			
			if (loadSpan.Root.Load)
			{
				this.root = new CompanyLoadSpan(loadSpan.Root);
			}
			
			ParentID.Load = loadSpan.ParentID.Load;
		}
		
		/// <summary>
		/// If true, the DisplayName will be returned when loading objects
		/// of this type.
		/// </summary>
		public LoadSpanProperty DisplayName
		{
			get
            {
                if (this.displayName == null)
				{
					this.displayName = new LoadSpanProperty(this);
					// The handler is attached once, when the property is first created.
					// DisplayName_LoadSetTrue also selects Name.
					this.displayName.LoadSetTrue += DisplayName_LoadSetTrue;
				}
				return this.displayName;
            }
		}
		
		/// <summary>
		/// Groups represents the <see cref="LoadSpans.GroupLoadSpan"/> for loading data
		/// from the Groups property on a <see cref="Company"/>
		/// </summary>
		public GroupLoadSpan Groups
		{
			get
            {
                if (this.groups == null)
				{
					// The child is created unselected, with this span as its instantiating span.
					this.groups = new GroupLoadSpan(false, this);
				}
				return this.groups;
            }
		}
		
		/// <summary>
		/// OtherCustomersToNotify represents the <see cref="LoadSpans.CustomerLoadSpan"/> for loading data
		/// from the OtherCustomersToNotify property on a <see cref="Company"/>
		/// </summary>
		public CustomerLoadSpan OtherCustomersToNotify
		{
			get
            {
                if (this.otherCustomersToNotify == null)
				{
					this.otherCustomersToNotify = new CustomerLoadSpan(false, this);
				}
				return this.otherCustomersToNotify;
            }
		}
		
		/// <summary>
		/// OtherRepsToNotify represents the <see cref="LoadSpans.SupportRepresentativeLoadSpan"/> for loading data
		/// from the OtherRepsToNotify property on a <see cref="Company"/>
		/// </summary>
		public SupportRepresentativeLoadSpan OtherRepsToNotify
		{
			get
            {
                if (this.otherRepsToNotify == null)
				{
					this.otherRepsToNotify = new SupportRepresentativeLoadSpan(false, this);
				}
				return this.otherRepsToNotify;
            }
		}
		
		/// <summary>
		/// Assets represents the <see cref="LoadSpans.AssetLoadSpan"/> for loading data
		/// from the Assets property on a <see cref="Company"/>
		/// </summary>
		public AssetLoadSpan Assets
		{
			get
            {
                if (this.assets == null)
				{
					this.assets = new AssetLoadSpan(false, this);
				}
				return this.assets;
            }
		}
		
		/// <summary>
		/// If true, the PrimaryContactName will be returned when loading objects
		/// of this type.
		/// </summary>
		public LoadSpanProperty PrimaryContactName
		{
			get
            {
                if (this.primaryContactName == null)
				{
					this.primaryContactName = new LoadSpanProperty(this);
					this.primaryContactName.LoadSetTrue += PrimaryContactName_LoadSetTrue;
				}
				return this.primaryContactName;
            }
		}
		
		/// <summary>
		/// ServiceContracts represents the <see cref="LoadSpans.ServiceContractLoadSpan"/> for loading data
		/// from the ServiceContracts property on a <see cref="Company"/>
		/// </summary>
		public ServiceContractLoadSpan ServiceContracts
		{
			get
            {
                if (this.serviceContracts == null)
				{
					this.serviceContracts = new ServiceContractLoadSpan(false, this);
				}
				return this.serviceContracts;
            }
		}
		
		/// <summary>
		/// Customers represents the <see cref="LoadSpans.CustomerLoadSpan"/> for loading data
		/// from the Customers property on a <see cref="Company"/>
		/// </summary>
		public CustomerLoadSpan Customers
		{
			get
            {
                if (this.customers == null)
				{
					this.customers = new CustomerLoadSpan(false, this);
				}
				return this.customers;
            }
		}
		
		/// <summary>
		/// Children represents the <see cref="LoadSpans.CompanyLoadSpan"/> for loading data
		/// from the Children property on a <see cref="Company"/>
		/// </summary>
		public CompanyLoadSpan Children
		{
			get
            {
                if (this.children == null)
				{
					// Created only on first read, so Company-within-Company nesting grows only as
					// far as callers reach into it.
					this.children = new CompanyLoadSpan(false, this);
				}
				return this.children;
            }
		}
		
		/// <summary>
		/// If true, the ParentID will be returned when loading objects
		/// of this type.
		/// </summary>
		public LoadSpanProperty ParentID
		{
			get
            {
                if (this.parentID == null)
				{
					this.parentID = new LoadSpanProperty(this);
					this.parentID.LoadSetTrue += ParentID_LoadSetTrue;
				}
				return this.parentID;
            }
		}
		
		/// <summary>
		/// Root represents the <see cref="LoadSpans.CompanyLoadSpan"/> for loading data
		/// from the Root property on a <see cref="Company"/>
		/// </summary>
		public CompanyLoadSpan Root
		{
			get
            {
                if (this.root == null)
				{
					this.root = new CompanyLoadSpan(false, this);
					// Root reuses ParentID's handler, so selecting Root also selects Parent.
					this.root.LoadSetTrue += ParentID_LoadSetTrue;
				}
				return this.root;
            }
		}
		
		/// <summary>
		/// If any of the properties of this LoadSpan have Load set to true, this
		/// will return true.
		/// </summary>
        internal override bool LoadProperties
        {
            get
            {
                // Reads each child's Load, not its LoadProperties, so selections nested inside an
                // unselected child do not count. || stops at the first true result, so later
                // children may stay uncreated.
                return base.LoadProperties  || DisplayName.Load || Groups.Load || OtherCustomersToNotify.Load || OtherRepsToNotify.Load || Assets.Load || ServiceContracts.Load || Customers.Load || Children.Load || ParentID.Load || Root.Load;
            }
        }
		
		/// <summary>
		/// If this span has been changed in any way, its IsDirty property will be
		/// set to true.
		/// </summary>
		public bool IsDirty
		{
            get
            {
				// base.IsBaseDirty is the inherited check, not the private property declared
				// below. Each State read creates its child if needed.
				return base.IsBaseDirty || DisplayName.State.Equals(LoadSpanState.Dirty) || Groups.State.Equals(LoadSpanState.Dirty) || OtherCustomersToNotify.State.Equals(LoadSpanState.Dirty) || OtherRepsToNotify.State.Equals(LoadSpanState.Dirty) || Assets.State.Equals(LoadSpanState.Dirty) || ServiceContracts.State.Equals(LoadSpanState.Dirty) || Customers.State.Equals(LoadSpanState.Dirty) || Children.State.Equals(LoadSpanState.Dirty) || ParentID.State.Equals(LoadSpanState.Dirty) || Root.State.Equals(LoadSpanState.Dirty);
            }
		}
		
		/// <summary>
		/// Always reports this span as dirty.
		/// </summary>
		private bool IsBaseDirty
		{
		 	get
		 	{
				return true;
		 	}
		}
		
		/// <summary>
		/// <param name="loadSpan">The LoadSpan to apply.</param>
		/// </summary>
		internal override void Merge(CompanyLoadSpan loadSpan)
		{
			// The base span's fields are merged first. The steps below cover only what this class
			// adds.
			base.Merge(loadSpan);
			
			// Merge properties
			DisplayName.Load = DisplayName.Load || loadSpan.DisplayName.Load;
			
			// Merging never removes a selection. Flags are OR'ed, and a child is merged only when
			// loadSpan selects it.
			if (loadSpan.Groups.Load)
			{
				Groups.Merge(loadSpan.Groups);
			}
			
			if (loadSpan.OtherCustomersToNotify.Load)
			{
				OtherCustomersToNotify.Merge(loadSpan.OtherCustomersToNotify);
			}
			
			if (loadSpan.OtherRepsToNotify.Load)
			{
				OtherRepsToNotify.Merge(loadSpan.OtherRepsToNotify);
			}
			
			if (loadSpan.Assets.Load)
			{
				Assets.Merge(loadSpan.Assets);
			}
			
			if (loadSpan.ServiceContracts.Load)
			{
				ServiceContracts.Merge(loadSpan.ServiceContracts);
			}
			
			if (loadSpan.Customers.Load)
			{
				Customers.Merge(loadSpan.Customers);
			}
			
			if (loadSpan.Children.Load)
			{
				Children.Merge(loadSpan.Children);
			}
		
			if (loadSpan.Root.Load)
			{
				Root.Merge(loadSpan.Root);
			}
			
			// This runs before the state copies, so the states set below are the final ones.
			ParentID.Load = ParentID.Load || loadSpan.ParentID.Load;
			
			// Merge LoadSpanStates.
			// These set the states of properties to what is specified on the original span.
			DisplayName.SetState(loadSpan.DisplayName.State);
			
			// The state is copied even when loadSpan.Groups was not selected and so was not merged
			// above.
			Groups.SetState(loadSpan.Groups.State);
			
			OtherCustomersToNotify.SetState(loadSpan.OtherCustomersToNotify.State);
			
			OtherRepsToNotify.SetState(loadSpan.OtherRepsToNotify.State);
			
			Assets.SetState(loadSpan.Assets.State);
			
			ServiceContracts.SetState(loadSpan.ServiceContracts.State);
			
			Customers.SetState(loadSpan.Customers.State);
			
			Children.SetState(loadSpan.Children.State);
			
			ParentID.SetState(loadSpan.ParentID.State);
			
			Root.SetState(loadSpan.Root.State);
		}
		
		/// <summary>
		/// Sets the load state of all properties of this class to true.
		/// </summary>
		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
			
			// Each getter creates its child if needed before selecting it.
			DisplayName.Load = true;
			Groups.Load = true;
			OtherCustomersToNotify.Load = true;
			OtherRepsToNotify.Load = true;
			Assets.Load = true;
			ServiceContracts.Load = true;
			Customers.Load = true;
			Children.Load = true;
			ParentID.Load = true;
			Root.Load = true;
		}
		
		private void DisplayName_LoadSetTrue()
		{
			// Selecting DisplayName also selects Name on the base span.
			Name.Load = true;
		}
		
		private void PrimaryContactName_LoadSetTrue()
		{
			// Selecting PrimaryContactName selects DisplayName on the PrimaryContact span, not a
			// field of this span.
			PrimaryContact.DisplayName.Load = true;
		}
		
		private void ParentID_LoadSetTrue()
		{
			// This handler runs for both ParentID and Root.
			Parent.Load = true;
		}
		
		/// <summary>
		/// Selects the phone and all mailing-address fields in one call. Other selections are left
		/// unchanged, and nothing is cleared.
		/// </summary>
		public void LoadAddress()
		{
			// The chained assignment sets all eight Load flags to true.
			Phone.Load = MailingAddress1.Load = MailingAddress2.Load = MailingAddress3.Load = MailingAddressCity.Load = MailingAddressCountry.Load = MailingAddressPostalCode.Load = MailingAddressState.Load = true;
		}
	}
}
