/*
 * Tracks which of a configuration item's 26 scalar fields and 14 related records are requested for
 * loading, and the state of each. Every member starts null and is created on first read by its
 * property getter, which passes this span to the new object. The copy constructor, Merge and
 * LoadAllProperties each walk all 40 members in the same order, copying, OR-combining or setting
 * Load flags. LoadProperties and IsBaseDirty scan the same members to report whether anything is
 * requested or any member is dirty. Adding or removing a member means updating every one of these
 * lists.
 */
using System;
using Fenvolia;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated {
	/// <summary>
	/// Abstract. It manages 26 LoadSpanProperty flags and 14 nested load spans. Code in the class
	/// reaches members through the properties, which create them on demand. The fields are used
	/// directly only where the copy constructor assigns copies of nested spans.
	/// </summary>
	public abstract class ConfigurationItemLoadSpanBase : LoadSpanBase {
		/// <summary>
		/// Scalar flag holders, one per configuration item field. Each stays null until its
		/// property is first read.
		/// </summary>
		private LoadSpanProperty name;
		private LoadSpanProperty guid;
		private LoadSpanProperty description;
		private LoadSpanProperty location;
		private LoadSpanProperty warrantyEndDate;
		private LoadSpanProperty maintenanceEndDate;
		private LoadSpanProperty leaseEndDate;
		private LoadSpanProperty comments;
		private LoadSpanProperty sundayStartTime;
		private LoadSpanProperty sundayEndTime;
		private LoadSpanProperty mondayStartTime;
		private LoadSpanProperty mondayEndTime;
		private LoadSpanProperty tuesdayStartTime;
		private LoadSpanProperty tuesdayEndTime;
		private LoadSpanProperty wednesdayStartTime;
		private LoadSpanProperty wednesdayEndTime;
		private LoadSpanProperty thursdayStartTime;
		private LoadSpanProperty thursdayEndTime;
		private LoadSpanProperty fridayStartTime;
		private LoadSpanProperty fridayEndTime;
		private LoadSpanProperty saturdayStartTime;
		private LoadSpanProperty saturdayEndTime;
		private LoadSpanProperty synchronizationKey;
		private LoadSpanProperty pendingDeletion;
		private LoadSpanProperty criticalDaysOfOperation;
		private LoadSpanProperty source;
		/// <summary>
		/// Nested spans for related records. Each stays null until read through its property, or
		/// until it is copied from a source span whose matching span has Load set.
		/// </summary>
		private ConfigurationItemTypeLoadSpan type;
		private ConfigurationItemStatusLoadSpan status;
		private CustomerLoadSpan primaryCustomerOwner;
		private SupportRepresentativeLoadSpan primaryRepOwner;
		private CustomerLoadSpan customerVendor;
		private CompanyLoadSpan companyVendor;
		private SupportRepresentativeLoadSpan repVendor;
		private AssetLoadSpan associatedAsset;
		private CustomerLoadSpan associatedCustomer;
		private CompanyLoadSpan associatedCompany;
		private SupportRepresentativeLoadSpan associatedRep;
		private GroupLoadSpan associatedCustomerGroup;
		private GroupLoadSpan associatedRepGroup;
		private ConfigurationItemIntegrationDefinitionLoadSpan integrationDefinition;

		/// <summary>
		/// Copies another span's request. It starts from an empty span (false, no instantiating
		/// span) and copies Load flags, not member states. Reading loadSpan's properties also
		/// creates any members the source was missing, so the source gains objects even though its
		/// flags are unchanged.
		/// </summary>
		protected ConfigurationItemLoadSpanBase(ConfigurationItemLoadSpanBase loadSpan) : this(false, null) {
			// Load on the span itself comes from LoadSpanBase and is copied before the members.
			Load = loadSpan.Load;
			// Each scalar line creates the member on both spans through the lazy getters. For
			// example, a source with only Name.Load true yields a copy with Name.Load true and the
			// other 25 scalar flags as fresh members leave them.
			Name.Load = loadSpan.Name.Load;
			Guid.Load = loadSpan.Guid.Load;
			Description.Load = loadSpan.Description.Load;
			Location.Load = loadSpan.Location.Load;
			WarrantyEndDate.Load = loadSpan.WarrantyEndDate.Load;
			MaintenanceEndDate.Load = loadSpan.MaintenanceEndDate.Load;
			LeaseEndDate.Load = loadSpan.LeaseEndDate.Load;
			Comments.Load = loadSpan.Comments.Load;
			SundayStartTime.Load = loadSpan.SundayStartTime.Load;
			SundayEndTime.Load = loadSpan.SundayEndTime.Load;
			MondayStartTime.Load = loadSpan.MondayStartTime.Load;
			MondayEndTime.Load = loadSpan.MondayEndTime.Load;
			TuesdayStartTime.Load = loadSpan.TuesdayStartTime.Load;
			TuesdayEndTime.Load = loadSpan.TuesdayEndTime.Load;
			WednesdayStartTime.Load = loadSpan.WednesdayStartTime.Load;
			WednesdayEndTime.Load = loadSpan.WednesdayEndTime.Load;
			ThursdayStartTime.Load = loadSpan.ThursdayStartTime.Load;
			ThursdayEndTime.Load = loadSpan.ThursdayEndTime.Load;
			FridayStartTime.Load = loadSpan.FridayStartTime.Load;
			FridayEndTime.Load = loadSpan.FridayEndTime.Load;
			SaturdayStartTime.Load = loadSpan.SaturdayStartTime.Load;
			SaturdayEndTime.Load = loadSpan.SaturdayEndTime.Load;
			SynchronizationKey.Load = loadSpan.SynchronizationKey.Load;
			PendingDeletion.Load = loadSpan.PendingDeletion.Load;
			CriticalDaysOfOperation.Load = loadSpan.CriticalDaysOfOperation.Load;
			Source.Load = loadSpan.Source.Load;

			// Nested spans are copied only when requested. An unrequested one leaves the field
			// null, so a later read of Type builds a fresh span with false and this, not a copy of
			// the source's.
			if (loadSpan.Type.Load) {
				// Gives this span its own ConfigurationItemTypeLoadSpan object instead of sharing
				// loadSpan.Type. What is carried over is decided by that type's own copy
				// constructor.
				type = new ConfigurationItemTypeLoadSpan(loadSpan.Type);
			}

			if (loadSpan.Status.Load) {
				status = new ConfigurationItemStatusLoadSpan(loadSpan.Status);
			}

			if (loadSpan.PrimaryCustomerOwner.Load) {
				primaryCustomerOwner = new CustomerLoadSpan(loadSpan.PrimaryCustomerOwner);
			}

			if (loadSpan.PrimaryRepOwner.Load) {
				primaryRepOwner = new SupportRepresentativeLoadSpan(loadSpan.PrimaryRepOwner);
			}

			if (loadSpan.CustomerVendor.Load) {
				customerVendor = new CustomerLoadSpan(loadSpan.CustomerVendor);
			}

			if (loadSpan.CompanyVendor.Load) {
				companyVendor = new CompanyLoadSpan(loadSpan.CompanyVendor);
			}

			if (loadSpan.RepVendor.Load) {
				repVendor = new SupportRepresentativeLoadSpan(loadSpan.RepVendor);
			}

			if (loadSpan.AssociatedAsset.Load) {
				associatedAsset = new AssetLoadSpan(loadSpan.AssociatedAsset);
			}

			if (loadSpan.AssociatedCustomer.Load) {
				associatedCustomer = new CustomerLoadSpan(loadSpan.AssociatedCustomer);
			}

			if (loadSpan.AssociatedCompany.Load) {
				associatedCompany = new CompanyLoadSpan(loadSpan.AssociatedCompany);
			}

			if (loadSpan.AssociatedRep.Load) {
				associatedRep = new SupportRepresentativeLoadSpan(loadSpan.AssociatedRep);
			}

			if (loadSpan.AssociatedCustomerGroup.Load) {
				associatedCustomerGroup = new GroupLoadSpan(loadSpan.AssociatedCustomerGroup);
			}

			if (loadSpan.AssociatedRepGroup.Load) {
				associatedRepGroup = new GroupLoadSpan(loadSpan.AssociatedRepGroup);
			}

			// Same pattern for the last of the 14 nested spans. The order matches the field list,
			// which keeps the lists easy to compare when a member is added.
			if (loadSpan.IntegrationDefinition.Load) {
				integrationDefinition =
					new ConfigurationItemIntegrationDefinitionLoadSpan(loadSpan.IntegrationDefinition);
			}
		}

		/// <summary>
		/// Passes both arguments to LoadSpanBase unchanged. No member is created here; each appears
		/// on first read. The copy constructor chains here with false and null.
		/// </summary>
		protected ConfigurationItemLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) {
		}

		/// <summary>
		/// Lazy getter: the first read creates a LoadSpanProperty constructed with this span, and
		/// every later read returns that same object. Flags set through one reference are therefore
		/// seen through all others. The other 25 scalar getters follow this pattern.
		/// </summary>
		public LoadSpanProperty Name {
			get {
				// Null means the member was never read. Nothing in this class resets the field to
				// null afterwards.
				if (name == null) {
					name = new LoadSpanProperty(this);
				}

				return name;
			}
		}

		public LoadSpanProperty Guid {
			get {
				if (guid == null) {
					guid = new LoadSpanProperty(this);
				}

				return guid;
			}
		}

		public LoadSpanProperty Description {
			get {
				if (description == null) {
					description = new LoadSpanProperty(this);
				}

				return description;
			}
		}

		public LoadSpanProperty Location {
			get {
				if (location == null) {
					location = new LoadSpanProperty(this);
				}

				return location;
			}
		}

		public LoadSpanProperty WarrantyEndDate {
			get {
				if (warrantyEndDate == null) {
					warrantyEndDate = new LoadSpanProperty(this);
				}

				return warrantyEndDate;
			}
		}

		public LoadSpanProperty MaintenanceEndDate {
			get {
				if (maintenanceEndDate == null) {
					maintenanceEndDate = new LoadSpanProperty(this);
				}

				return maintenanceEndDate;
			}
		}

		public LoadSpanProperty LeaseEndDate {
			get {
				if (leaseEndDate == null) {
					leaseEndDate = new LoadSpanProperty(this);
				}

				return leaseEndDate;
			}
		}

		public LoadSpanProperty Comments {
			get {
				if (comments == null) {
					comments = new LoadSpanProperty(this);
				}

				return comments;
			}
		}

		/// <summary>
		/// The fourteen start and end time getters, Sunday through Saturday, use the same lazy
		/// pattern. Each day has two independent flags, so requesting a start time does not request
		/// the matching end time.
		/// </summary>
		public LoadSpanProperty SundayStartTime {
			get {
				if (sundayStartTime == null) {
					sundayStartTime = new LoadSpanProperty(this);
				}

				return sundayStartTime;
			}
		}

		public LoadSpanProperty SundayEndTime {
			get {
				if (sundayEndTime == null) {
					sundayEndTime = new LoadSpanProperty(this);
				}

				return sundayEndTime;
			}
		}

		public LoadSpanProperty MondayStartTime {
			get {
				if (mondayStartTime == null) {
					mondayStartTime = new LoadSpanProperty(this);
				}

				return mondayStartTime;
			}
		}

		public LoadSpanProperty MondayEndTime {
			get {
				if (mondayEndTime == null) {
					mondayEndTime = new LoadSpanProperty(this);
				}

				return mondayEndTime;
			}
		}

		public LoadSpanProperty TuesdayStartTime {
			get {
				if (tuesdayStartTime == null) {
					tuesdayStartTime = new LoadSpanProperty(this);
				}

				return tuesdayStartTime;
			}
		}

		public LoadSpanProperty TuesdayEndTime {
			get {
				if (tuesdayEndTime == null) {
					tuesdayEndTime = new LoadSpanProperty(this);
				}

				return tuesdayEndTime;
			}
		}

		public LoadSpanProperty WednesdayStartTime {
			get {
				if (wednesdayStartTime == null) {
					wednesdayStartTime = new LoadSpanProperty(this);
				}

				return wednesdayStartTime;
			}
		}

		public LoadSpanProperty WednesdayEndTime {
			get {
				if (wednesdayEndTime == null) {
					wednesdayEndTime = new LoadSpanProperty(this);
				}

				return wednesdayEndTime;
			}
		}

		public LoadSpanProperty ThursdayStartTime {
			get {
				if (thursdayStartTime == null) {
					thursdayStartTime = new LoadSpanProperty(this);
				}

				return thursdayStartTime;
			}
		}

		public LoadSpanProperty ThursdayEndTime {
			get {
				if (thursdayEndTime == null) {
					thursdayEndTime = new LoadSpanProperty(this);
				}

				return thursdayEndTime;
			}
		}

		public LoadSpanProperty FridayStartTime {
			get {
				if (fridayStartTime == null) {
					fridayStartTime = new LoadSpanProperty(this);
				}

				return fridayStartTime;
			}
		}

		public LoadSpanProperty FridayEndTime {
			get {
				if (fridayEndTime == null) {
					fridayEndTime = new LoadSpanProperty(this);
				}

				return fridayEndTime;
			}
		}

		public LoadSpanProperty SaturdayStartTime {
			get {
				if (saturdayStartTime == null) {
					saturdayStartTime = new LoadSpanProperty(this);
				}

				return saturdayStartTime;
			}
		}

		public LoadSpanProperty SaturdayEndTime {
			get {
				if (saturdayEndTime == null) {
					saturdayEndTime = new LoadSpanProperty(this);
				}

				return saturdayEndTime;
			}
		}

		public LoadSpanProperty SynchronizationKey {
			get {
				if (synchronizationKey == null) {
					synchronizationKey = new LoadSpanProperty(this);
				}

				return synchronizationKey;
			}
		}

		public LoadSpanProperty PendingDeletion {
			get {
				if (pendingDeletion == null) {
					pendingDeletion = new LoadSpanProperty(this);
				}

				return pendingDeletion;
			}
		}

		public LoadSpanProperty CriticalDaysOfOperation {
			get {
				if (criticalDaysOfOperation == null) {
					criticalDaysOfOperation = new LoadSpanProperty(this);
				}

				return criticalDaysOfOperation;
			}
		}

		/// <summary>
		/// Source is the last scalar member. The copy constructor, LoadProperties, IsBaseDirty,
		/// Merge and LoadAllProperties all list it, and a new scalar member must be added to each
		/// of them as well.
		/// </summary>
		public LoadSpanProperty Source {
			get {
				if (source == null) {
					source = new LoadSpanProperty(this);
				}

				return source;
			}
		}

		/// <summary>
		/// Nested getters work like the scalar ones but build a whole load span from false and this
		/// span. The related record can then carry its own set of flags inside it.
		/// </summary>
		public ConfigurationItemTypeLoadSpan Type {
			get {
				if (type == null) {
					type = new ConfigurationItemTypeLoadSpan(false, this);
				}

				return type;
			}
		}

		public ConfigurationItemStatusLoadSpan Status {
			get {
				if (status == null) {
					status = new ConfigurationItemStatusLoadSpan(false, this);
				}

				return status;
			}
		}

		public CustomerLoadSpan PrimaryCustomerOwner {
			get {
				if (primaryCustomerOwner == null) {
					primaryCustomerOwner = new CustomerLoadSpan(false, this);
				}

				return primaryCustomerOwner;
			}
		}

		public SupportRepresentativeLoadSpan PrimaryRepOwner {
			get {
				if (primaryRepOwner == null) {
					primaryRepOwner = new SupportRepresentativeLoadSpan(false, this);
				}

				return primaryRepOwner;
			}
		}

		public CustomerLoadSpan CustomerVendor {
			get {
				if (customerVendor == null) {
					customerVendor = new CustomerLoadSpan(false, this);
				}

				return customerVendor;
			}
		}

		public CompanyLoadSpan CompanyVendor {
			get {
				if (companyVendor == null) {
					companyVendor = new CompanyLoadSpan(false, this);
				}

				return companyVendor;
			}
		}

		public SupportRepresentativeLoadSpan RepVendor {
			get {
				if (repVendor == null) {
					repVendor = new SupportRepresentativeLoadSpan(false, this);
				}

				return repVendor;
			}
		}

		public AssetLoadSpan AssociatedAsset {
			get {
				if (associatedAsset == null) {
					associatedAsset = new AssetLoadSpan(false, this);
				}

				return associatedAsset;
			}
		}

		public CustomerLoadSpan AssociatedCustomer {
			get {
				if (associatedCustomer == null) {
					associatedCustomer = new CustomerLoadSpan(false, this);
				}

				return associatedCustomer;
			}
		}

		public CompanyLoadSpan AssociatedCompany {
			get {
				if (associatedCompany == null) {
					associatedCompany = new CompanyLoadSpan(false, this);
				}

				return associatedCompany;
			}
		}

		public SupportRepresentativeLoadSpan AssociatedRep {
			get {
				if (associatedRep == null) {
					associatedRep = new SupportRepresentativeLoadSpan(false, this);
				}

				return associatedRep;
			}
		}

		public GroupLoadSpan AssociatedCustomerGroup {
			get {
				if (associatedCustomerGroup == null) {
					associatedCustomerGroup = new GroupLoadSpan(false, this);
				}

				return associatedCustomerGroup;
			}
		}

		public GroupLoadSpan AssociatedRepGroup {
			get {
				if (associatedRepGroup == null) {
					associatedRepGroup = new GroupLoadSpan(false, this);
				}

				return associatedRepGroup;
			}
		}

		/// <summary>
		/// Last of the 14 nested getters. Like the others, its span is created whenever one of the
		/// scans below reads it, even if it was never requested.
		/// </summary>
		public ConfigurationItemIntegrationDefinitionLoadSpan IntegrationDefinition {
			get {
				if (integrationDefinition == null) {
					integrationDefinition = new ConfigurationItemIntegrationDefinitionLoadSpan(false, this);
				}

				return integrationDefinition;
			}
		}

		/// <summary>
		/// True when at least one of the 40 members has Load set. For nested spans only the nested
		/// span's own Load flag is read, not its inner properties. It is virtual, so subclasses may
		/// widen the check.
		/// </summary>
		internal virtual bool LoadProperties {
			get {
				// The || chain stops at the first true flag, so later members are neither read nor
				// created. For example, if only Comments.Load is true, the scan reads Name through
				// Comments and returns true, leaving SundayStartTime onward null if they were
				// null. When nothing is requested, all 40 getters run and every missing member is
				// allocated.
				return Name.Load || Guid.Load || Description.Load || Location.Load || WarrantyEndDate.Load || MaintenanceEndDate.Load || LeaseEndDate.Load || Comments.Load || SundayStartTime.Load || SundayEndTime.Load || MondayStartTime.Load || MondayEndTime.Load || TuesdayStartTime.Load || TuesdayEndTime.Load || WednesdayStartTime.Load || WednesdayEndTime.Load || ThursdayStartTime.Load || ThursdayEndTime.Load || FridayStartTime.Load || FridayEndTime.Load || SaturdayStartTime.Load || SaturdayEndTime.Load || SynchronizationKey.Load || PendingDeletion.Load || CriticalDaysOfOperation.Load || Source.Load || Type.Load || Status.Load || PrimaryCustomerOwner.Load || PrimaryRepOwner.Load || CustomerVendor.Load || CompanyVendor.Load || RepVendor.Load || AssociatedAsset.Load || AssociatedCustomer.Load || AssociatedCompany.Load || AssociatedRep.Load || AssociatedCustomerGroup.Load || AssociatedRepGroup.Load || IntegrationDefinition.Load;
			}
		}

		/// <summary>
		/// True if any of the 40 members reports LoadSpanState.Dirty. It is not virtual and checks
		/// only the members declared here. Like LoadProperties, it short-circuits and creates each
		/// member it reads.
		/// </summary>
		internal bool IsBaseDirty {
			get {
				// For nested spans, the nested span's own State is compared, not the states of its
				// inner properties.
				return Name.State.Equals(LoadSpanState.Dirty) || Guid.State.Equals(LoadSpanState.Dirty) || Description.State.Equals(LoadSpanState.Dirty) || Location.State.Equals(LoadSpanState.Dirty) || WarrantyEndDate.State.Equals(LoadSpanState.Dirty) || MaintenanceEndDate.State.Equals(LoadSpanState.Dirty) || LeaseEndDate.State.Equals(LoadSpanState.Dirty) || Comments.State.Equals(LoadSpanState.Dirty) || SundayStartTime.State.Equals(LoadSpanState.Dirty) || SundayEndTime.State.Equals(LoadSpanState.Dirty) || MondayStartTime.State.Equals(LoadSpanState.Dirty) || MondayEndTime.State.Equals(LoadSpanState.Dirty) || TuesdayStartTime.State.Equals(LoadSpanState.Dirty) || TuesdayEndTime.State.Equals(LoadSpanState.Dirty) || WednesdayStartTime.State.Equals(LoadSpanState.Dirty) || WednesdayEndTime.State.Equals(LoadSpanState.Dirty) || ThursdayStartTime.State.Equals(LoadSpanState.Dirty) || ThursdayEndTime.State.Equals(LoadSpanState.Dirty) || FridayStartTime.State.Equals(LoadSpanState.Dirty) || FridayEndTime.State.Equals(LoadSpanState.Dirty) || SaturdayStartTime.State.Equals(LoadSpanState.Dirty) || SaturdayEndTime.State.Equals(LoadSpanState.Dirty) || SynchronizationKey.State.Equals(LoadSpanState.Dirty) || PendingDeletion.State.Equals(LoadSpanState.Dirty) || CriticalDaysOfOperation.State.Equals(LoadSpanState.Dirty) || Source.State.Equals(LoadSpanState.Dirty) || Type.State.Equals(LoadSpanState.Dirty) || Status.State.Equals(LoadSpanState.Dirty) || PrimaryCustomerOwner.State.Equals(LoadSpanState.Dirty) || PrimaryRepOwner.State.Equals(LoadSpanState.Dirty) || CustomerVendor.State.Equals(LoadSpanState.Dirty) || CompanyVendor.State.Equals(LoadSpanState.Dirty) || RepVendor.State.Equals(LoadSpanState.Dirty) || AssociatedAsset.State.Equals(LoadSpanState.Dirty) || AssociatedCustomer.State.Equals(LoadSpanState.Dirty) || AssociatedCompany.State.Equals(LoadSpanState.Dirty) || AssociatedRep.State.Equals(LoadSpanState.Dirty) || AssociatedCustomerGroup.State.Equals(LoadSpanState.Dirty) || AssociatedRepGroup.State.Equals(LoadSpanState.Dirty) || IntegrationDefinition.State.Equals(LoadSpanState.Dirty);
			}
		}

		/// <summary>
		/// Widens this span to cover another one. Scalar flags become the OR of both, requested
		/// nested spans merge recursively, and then every member's state is passed across. The
		/// argument is typed ConfigurationItemLoadSpan, not this base type. Reading its properties
		/// creates any members it was missing.
		/// </summary>
		internal virtual void Merge(ConfigurationItemLoadSpan loadSpan) {
			// The OR keeps a request once it is made. If this is true and the other false, it
			// stays true; if this is false and the other true, it becomes true. Merge never clears
			// a flag.
			Name.Load = Name.Load || loadSpan.Name.Load;
			Guid.Load = Guid.Load || loadSpan.Guid.Load;
			Description.Load = Description.Load || loadSpan.Description.Load;
			Location.Load = Location.Load || loadSpan.Location.Load;
			WarrantyEndDate.Load = WarrantyEndDate.Load || loadSpan.WarrantyEndDate.Load;
			MaintenanceEndDate.Load = MaintenanceEndDate.Load || loadSpan.MaintenanceEndDate.Load;
			LeaseEndDate.Load = LeaseEndDate.Load || loadSpan.LeaseEndDate.Load;
			Comments.Load = Comments.Load || loadSpan.Comments.Load;
			SundayStartTime.Load = SundayStartTime.Load || loadSpan.SundayStartTime.Load;
			SundayEndTime.Load = SundayEndTime.Load || loadSpan.SundayEndTime.Load;
			MondayStartTime.Load = MondayStartTime.Load || loadSpan.MondayStartTime.Load;
			MondayEndTime.Load = MondayEndTime.Load || loadSpan.MondayEndTime.Load;
			TuesdayStartTime.Load = TuesdayStartTime.Load || loadSpan.TuesdayStartTime.Load;
			TuesdayEndTime.Load = TuesdayEndTime.Load || loadSpan.TuesdayEndTime.Load;
			WednesdayStartTime.Load = WednesdayStartTime.Load || loadSpan.WednesdayStartTime.Load;
			WednesdayEndTime.Load = WednesdayEndTime.Load || loadSpan.WednesdayEndTime.Load;
			ThursdayStartTime.Load = ThursdayStartTime.Load || loadSpan.ThursdayStartTime.Load;
			ThursdayEndTime.Load = ThursdayEndTime.Load || loadSpan.ThursdayEndTime.Load;
			FridayStartTime.Load = FridayStartTime.Load || loadSpan.FridayStartTime.Load;
			FridayEndTime.Load = FridayEndTime.Load || loadSpan.FridayEndTime.Load;
			SaturdayStartTime.Load = SaturdayStartTime.Load || loadSpan.SaturdayStartTime.Load;
			SaturdayEndTime.Load = SaturdayEndTime.Load || loadSpan.SaturdayEndTime.Load;
			SynchronizationKey.Load = SynchronizationKey.Load || loadSpan.SynchronizationKey.Load;
			PendingDeletion.Load = PendingDeletion.Load || loadSpan.PendingDeletion.Load;
			CriticalDaysOfOperation.Load = CriticalDaysOfOperation.Load || loadSpan.CriticalDaysOfOperation.Load;
			Source.Load = Source.Load || loadSpan.Source.Load;

			// A nested span is merged only when the other side requested it; otherwise this side's
			// nested span keeps its own flags. Reading loadSpan.Type here still creates that span
			// on the argument.
			if (loadSpan.Type.Load) {
				Type.Merge(loadSpan.Type);
			}

			if (loadSpan.Status.Load) {
				Status.Merge(loadSpan.Status);
			}

			if (loadSpan.PrimaryCustomerOwner.Load) {
				PrimaryCustomerOwner.Merge(loadSpan.PrimaryCustomerOwner);
			}

			if (loadSpan.PrimaryRepOwner.Load) {
				PrimaryRepOwner.Merge(loadSpan.PrimaryRepOwner);
			}

			if (loadSpan.CustomerVendor.Load) {
				CustomerVendor.Merge(loadSpan.CustomerVendor);
			}

			if (loadSpan.CompanyVendor.Load) {
				CompanyVendor.Merge(loadSpan.CompanyVendor);
			}

			if (loadSpan.RepVendor.Load) {
				RepVendor.Merge(loadSpan.RepVendor);
			}

			if (loadSpan.AssociatedAsset.Load) {
				AssociatedAsset.Merge(loadSpan.AssociatedAsset);
			}

			if (loadSpan.AssociatedCustomer.Load) {
				AssociatedCustomer.Merge(loadSpan.AssociatedCustomer);
			}

			if (loadSpan.AssociatedCompany.Load) {
				AssociatedCompany.Merge(loadSpan.AssociatedCompany);
			}

			if (loadSpan.AssociatedRep.Load) {
				AssociatedRep.Merge(loadSpan.AssociatedRep);
			}

			if (loadSpan.AssociatedCustomerGroup.Load) {
				AssociatedCustomerGroup.Merge(loadSpan.AssociatedCustomerGroup);
			}

			if (loadSpan.AssociatedRepGroup.Load) {
				AssociatedRepGroup.Merge(loadSpan.AssociatedRepGroup);
			}

			// Last of the nested merges. Reading IntegrationDefinition creates it on this span if
			// it was still null, and the merge then goes into that new span.
			if (loadSpan.IntegrationDefinition.Load) {
				IntegrationDefinition.Merge(loadSpan.IntegrationDefinition);
			}

			// States are passed along only after all Load flags and nested spans are merged, so
			// each SetState call sees the merged members. Unlike the Load pass, this pass has no
			// condition: it hands the argument's state to SetState for every member, whether or
			// not that member was requested there.
			Name.SetState(loadSpan.Name.State);
			Guid.SetState(loadSpan.Guid.State);
			Description.SetState(loadSpan.Description.State);
			Location.SetState(loadSpan.Location.State);
			WarrantyEndDate.SetState(loadSpan.WarrantyEndDate.State);
			MaintenanceEndDate.SetState(loadSpan.MaintenanceEndDate.State);
			LeaseEndDate.SetState(loadSpan.LeaseEndDate.State);
			Comments.SetState(loadSpan.Comments.State);
			SundayStartTime.SetState(loadSpan.SundayStartTime.State);
			SundayEndTime.SetState(loadSpan.SundayEndTime.State);
			MondayStartTime.SetState(loadSpan.MondayStartTime.State);
			MondayEndTime.SetState(loadSpan.MondayEndTime.State);
			TuesdayStartTime.SetState(loadSpan.TuesdayStartTime.State);
			TuesdayEndTime.SetState(loadSpan.TuesdayEndTime.State);
			WednesdayStartTime.SetState(loadSpan.WednesdayStartTime.State);
			WednesdayEndTime.SetState(loadSpan.WednesdayEndTime.State);
			ThursdayStartTime.SetState(loadSpan.ThursdayStartTime.State);
			ThursdayEndTime.SetState(loadSpan.ThursdayEndTime.State);
			FridayStartTime.SetState(loadSpan.FridayStartTime.State);
			FridayEndTime.SetState(loadSpan.FridayEndTime.State);
			SaturdayStartTime.SetState(loadSpan.SaturdayStartTime.State);
			SaturdayEndTime.SetState(loadSpan.SaturdayEndTime.State);
			SynchronizationKey.SetState(loadSpan.SynchronizationKey.State);
			PendingDeletion.SetState(loadSpan.PendingDeletion.State);
			CriticalDaysOfOperation.SetState(loadSpan.CriticalDaysOfOperation.State);
			Source.SetState(loadSpan.Source.State);
			// From here SetState is applied to the nested spans themselves. Together with the
			// reads above, this means all 40 members exist on both spans once Merge returns.
			Type.SetState(loadSpan.Type.State);
			Status.SetState(loadSpan.Status.State);
			PrimaryCustomerOwner.SetState(loadSpan.PrimaryCustomerOwner.State);
			PrimaryRepOwner.SetState(loadSpan.PrimaryRepOwner.State);
			CustomerVendor.SetState(loadSpan.CustomerVendor.State);
			CompanyVendor.SetState(loadSpan.CompanyVendor.State);
			RepVendor.SetState(loadSpan.RepVendor.State);
			AssociatedAsset.SetState(loadSpan.AssociatedAsset.State);
			AssociatedCustomer.SetState(loadSpan.AssociatedCustomer.State);
			AssociatedCompany.SetState(loadSpan.AssociatedCompany.State);
			AssociatedRep.SetState(loadSpan.AssociatedRep.State);
			AssociatedCustomerGroup.SetState(loadSpan.AssociatedCustomerGroup.State);
			AssociatedRepGroup.SetState(loadSpan.AssociatedRepGroup.State);
			IntegrationDefinition.SetState(loadSpan.IntegrationDefinition.State);
		}

		/// <summary>
		/// Requests the whole configuration item by setting all 40 member flags true. It does not
		/// call base.LoadAllProperties. For nested spans it sets only their own Load flag. Every
		/// member is created along the way.
		/// </summary>
		public override void LoadAllProperties() {
			Name.Load = true;
			Guid.Load = true;
			Description.Load = true;
			Location.Load = true;
			WarrantyEndDate.Load = true;
			MaintenanceEndDate.Load = true;
			LeaseEndDate.Load = true;
			Comments.Load = true;
			SundayStartTime.Load = true;
			SundayEndTime.Load = true;
			MondayStartTime.Load = true;
			MondayEndTime.Load = true;
			TuesdayStartTime.Load = true;
			TuesdayEndTime.Load = true;
			WednesdayStartTime.Load = true;
			WednesdayEndTime.Load = true;
			ThursdayStartTime.Load = true;
			ThursdayEndTime.Load = true;
			FridayStartTime.Load = true;
			FridayEndTime.Load = true;
			SaturdayStartTime.Load = true;
			SaturdayEndTime.Load = true;
			SynchronizationKey.Load = true;
			PendingDeletion.Load = true;
			CriticalDaysOfOperation.Load = true;
			Source.Load = true;
			// Setting Type.Load marks the nested span itself as requested. Which of the type's
			// fields that brings in is left to ConfigurationItemTypeLoadSpan.
			Type.Load = true;
			Status.Load = true;
			PrimaryCustomerOwner.Load = true;
			PrimaryRepOwner.Load = true;
			CustomerVendor.Load = true;
			CompanyVendor.Load = true;
			RepVendor.Load = true;
			AssociatedAsset.Load = true;
			AssociatedCustomer.Load = true;
			AssociatedCompany.Load = true;
			AssociatedRep.Load = true;
			AssociatedCustomerGroup.Load = true;
			AssociatedRepGroup.Load = true;
			// Like the copy constructor and Merge, this list must stay in step with the field list
			// whenever members are added or removed.
			IntegrationDefinition.Load = true;
		}
	}
}
