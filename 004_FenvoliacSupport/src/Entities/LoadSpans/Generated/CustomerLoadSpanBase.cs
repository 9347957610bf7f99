/*
 * Records, for a customer entity, which of its fields and related entities a load should fetch,
 * along with a per-field state. Each plain field is a LoadSpanProperty that carries a Load flag
 * and a State. Each related entity is its own nested load span with the same flag and state, so
 * requests form a tree that can be walked downward. Every member is created lazily by its property
 * getter, so any read of a member, even a read of its flag, makes the member exist. The copy
 * constructor duplicates the requested flags, Merge unions another span's requests into this one,
 * LoadAllProperties turns every flag on, and LoadProperties and IsBaseDirty summarize the flags
 * and states.
 */
using System;
using System.Linq;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Holds thirty-eight plain field flags and eleven nested spans. Merge accepts a
	/// CustomerLoadSpan rather than this base type, while the protected constructors take either
	/// this base type or LoadSpanBase.
	/// </summary>
	public abstract class CustomerLoadSpanBase : LoadSpanBase
	{
		#region Members

		/// <summary>
		/// Backing fields for the plain customer fields. Each stays null until its property getter
		/// first runs, so code in this class reaches them through the properties, as the
		/// constructors and methods below do, rather than reading these fields and meeting null.
		/// </summary>
		private LoadSpanProperty			guid;
		private LoadSpanProperty			firstName;
		private LoadSpanProperty			lastName;
		private LoadSpanProperty			emailAddress;
		private LoadSpanProperty			customerID;
		private LoadSpanProperty			location;
		private LoadSpanProperty			department;
		private LoadSpanProperty			phone;
		private LoadSpanProperty			fax;
		private LoadSpanProperty			cellular;
		private LoadSpanProperty			synchronizationKey;
		private LoadSpanProperty			synchronizationTime;
		private LoadSpanProperty			manager;
		private LoadSpanProperty			title;
		private LoadSpanProperty			comments;
		private LoadSpanProperty			pendingDeletion;
		private LoadSpanProperty			address1;
		private LoadSpanProperty			address2;
		private LoadSpanProperty			address3;
		private LoadSpanProperty			city;
		private LoadSpanProperty			addressState;
		private LoadSpanProperty			postalCode;
		private LoadSpanProperty			country;
		private LoadSpanProperty			login;
		private LoadSpanProperty			password;
		private LoadSpanProperty			approvedToAccessEUD;
		private LoadSpanProperty			allowedToViewCompanyIncidents;
		private LoadSpanProperty			allowedToViewDepartmentIncidents;
		private LoadSpanProperty			allowedToViewLocationIncidents;
		private LoadSpanProperty			allowedToViewAssociatedGroupsIncidents;
		private LoadSpanProperty			secondaryLogin;
		private LoadSpanProperty			isVendor;
		private LoadSpanProperty			allowedToSubmitPurchase;
		private LoadSpanProperty			allowedToSelectVendor;
		private LoadSpanProperty			allowedToEditRate;
		private LoadSpanProperty			canViewServiceCost;
		private LoadSpanProperty			additionalEmailAddresses;
		private LoadSpanProperty			source;
		/// <summary>
		/// Backing fields for related-entity spans. Unlike the plain fields, the copy constructor
		/// writes these directly. It leaves any of them null when the source does not request it,
		/// and the getter later builds a fresh one.
		/// </summary>
		private CompanyLoadSpan				company;
		private ServiceLevelAgreementLoadSpan	serviceLevelAgreement;
		private GroupLoadSpan				primaryGroup;
		private ApprovalCycleLoadSpan		approvalCycle;
		private ApprovalCycleLoadSpan		purchasingApprovalCycle;
		private ActiveDirectoryDefinitionLoadSpan	aDSyncSource;
		private LdapDefinitionLoadSpan		ldapSyncSource;
		private CostCenterLoadSpan			costCenter;
		private JobFunctionLoadSpan			jobFunction;
		private ConfigurationItemLoadSpan		associatedConfigurationItem;
		private UserAvatarImageLoadSpan		avatarImage;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructs a CustomerLoadSpan copied from another.
		/// </summary>
		protected CustomerLoadSpanBase( CustomerLoadSpanBase loadSpan )
			: this( false, (LoadSpanBase)null )
		{
			// Copies the span-level flag held by LoadSpanBase before the per-field flags. The
			// chain to this( false, null ) starts the base with loadAllProperties false and no
			// instantiating span, so every flag set here comes from the source.
			Load = loadSpan.Load;
			// Only Load flags are copied, not State, so each new property keeps whatever state its
			// own construction gives it. Reading each getter on the source also creates any of the
			// source's members that were still null.
			this.Guid.Load = loadSpan.Guid.Load;
			this.FirstName.Load = loadSpan.FirstName.Load;
			this.LastName.Load = loadSpan.LastName.Load;
			this.EmailAddress.Load = loadSpan.EmailAddress.Load;
			this.CustomerID.Load = loadSpan.CustomerID.Load;
			this.Location.Load = loadSpan.Location.Load;
			this.Department.Load = loadSpan.Department.Load;
			this.Phone.Load = loadSpan.Phone.Load;
			this.Fax.Load = loadSpan.Fax.Load;
			this.Cellular.Load = loadSpan.Cellular.Load;
			this.SynchronizationKey.Load = loadSpan.SynchronizationKey.Load;
			this.SynchronizationTime.Load = loadSpan.SynchronizationTime.Load;
			this.Manager.Load = loadSpan.Manager.Load;
			this.Title.Load = loadSpan.Title.Load;
			this.Comments.Load = loadSpan.Comments.Load;
			this.PendingDeletion.Load = loadSpan.PendingDeletion.Load;
			this.Address1.Load = loadSpan.Address1.Load;
			this.Address2.Load = loadSpan.Address2.Load;
			this.Address3.Load = loadSpan.Address3.Load;
			this.City.Load = loadSpan.City.Load;
			this.AddressState.Load = loadSpan.AddressState.Load;
			this.PostalCode.Load = loadSpan.PostalCode.Load;
			this.Country.Load = loadSpan.Country.Load;
			this.Login.Load = loadSpan.Login.Load;
			this.Password.Load = loadSpan.Password.Load;
			this.ApprovedToAccessEUD.Load = loadSpan.ApprovedToAccessEUD.Load;
			this.AllowedToViewCompanyIncidents.Load = loadSpan.AllowedToViewCompanyIncidents.Load;
			this.AllowedToViewDepartmentIncidents.Load = loadSpan.AllowedToViewDepartmentIncidents.Load;
			this.AllowedToViewLocationIncidents.Load = loadSpan.AllowedToViewLocationIncidents.Load;
			this.AllowedToViewAssociatedGroupsIncidents.Load = loadSpan.AllowedToViewAssociatedGroupsIncidents.Load;
			this.SecondaryLogin.Load = loadSpan.SecondaryLogin.Load;
			this.IsVendor.Load = loadSpan.IsVendor.Load;
			this.AllowedToSubmitPurchase.Load = loadSpan.AllowedToSubmitPurchase.Load;
			this.AllowedToSelectVendor.Load = loadSpan.AllowedToSelectVendor.Load;
			this.AllowedToEditRate.Load = loadSpan.AllowedToEditRate.Load;
			this.CanViewServiceCost.Load = loadSpan.CanViewServiceCost.Load;
			this.AdditionalEmailAddresses.Load = loadSpan.AdditionalEmailAddresses.Load;
			this.Source.Load = loadSpan.Source.Load;
			// A nested span is copied only when the source requests it. When the source's
			// Company.Load is false, the field here stays null, and a later read of Company builds
			// a new span through the getter instead of copying the source's.
			if ( loadSpan.Company.Load )
			{
				// Builds a separate CompanyLoadSpan from the source's, so this field never refers
				// to the source's own nested instance.
				this.company = new CompanyLoadSpan( loadSpan.Company );
			}
			if ( loadSpan.ServiceLevelAgreement.Load )
			{
				this.serviceLevelAgreement = new ServiceLevelAgreementLoadSpan( loadSpan.ServiceLevelAgreement );
			}
			if ( loadSpan.PrimaryGroup.Load )
			{
				this.primaryGroup = new GroupLoadSpan( loadSpan.PrimaryGroup );
			}
			if ( loadSpan.ApprovalCycle.Load )
			{
				this.approvalCycle = new ApprovalCycleLoadSpan( loadSpan.ApprovalCycle );
			}
			if ( loadSpan.PurchasingApprovalCycle.Load )
			{
				// The purchasing cycle shares the ApprovalCycleLoadSpan type with ApprovalCycle,
				// but it is tested, copied and stored under its own flag and field, so the two
				// requests stay independent.
				this.purchasingApprovalCycle = new ApprovalCycleLoadSpan( loadSpan.PurchasingApprovalCycle );
			}
			// The Active Directory and LDAP sync sources are distinct span types, and each is
			// copied only under its own flag. Requesting one has no effect on the other.
			if ( loadSpan.ADSyncSource.Load )
			{
				this.aDSyncSource = new ActiveDirectoryDefinitionLoadSpan( loadSpan.ADSyncSource );
			}
			if ( loadSpan.LdapSyncSource.Load )
			{
				this.ldapSyncSource = new LdapDefinitionLoadSpan( loadSpan.LdapSyncSource );
			}
			if ( loadSpan.CostCenter.Load )
			{
				this.costCenter = new CostCenterLoadSpan( loadSpan.CostCenter );
			}
			if ( loadSpan.JobFunction.Load )
			{
				this.jobFunction = new JobFunctionLoadSpan( loadSpan.JobFunction );
			}
			if ( loadSpan.AssociatedConfigurationItem.Load )
			{
				this.associatedConfigurationItem = new ConfigurationItemLoadSpan( loadSpan.AssociatedConfigurationItem );
			}
			if ( loadSpan.AvatarImage.Load )
			{
				this.avatarImage = new UserAvatarImageLoadSpan( loadSpan.AvatarImage );
			}
		}

		/// <summary>
		/// The main constructor.
		/// </summary>
		protected CustomerLoadSpanBase( bool loadAllProperties, LoadSpanBase instantiatingLoadSpan )
			: base( loadAllProperties, instantiatingLoadSpan )
		{
		}
		#endregion


		#region Properties

		/// <summary>
		/// Each plain-field getter follows this pattern: it creates the LoadSpanProperty on first
		/// read and returns that same instance on every later read. A Load flag or state set
		/// through it is therefore kept for the life of this span.
		/// </summary>
		public LoadSpanProperty Guid
		{
			get
			{
				if ( guid == null )
				{
					// The property is bound to this span when it is created. It is never bound to
					// a span that this one is later copied from or merged with.
					guid = new LoadSpanProperty( this );
				}
				return guid;
			}
		}

		public LoadSpanProperty FirstName
		{
			get
			{
				if ( firstName == null )
				{
					firstName = new LoadSpanProperty( this );
				}
				return firstName;
			}
		}

		public LoadSpanProperty LastName
		{
			get
			{
				if ( lastName == null )
				{
					lastName = new LoadSpanProperty( this );
				}
				return lastName;
			}
		}

		public LoadSpanProperty EmailAddress
		{
			get
			{
				if ( emailAddress == null )
				{
					emailAddress = new LoadSpanProperty( this );
				}
				return emailAddress;
			}
		}

		public LoadSpanProperty CustomerID
		{
			get
			{
				if ( customerID == null )
				{
					customerID = new LoadSpanProperty( this );
				}
				return customerID;
			}
		}

		public LoadSpanProperty Location
		{
			get
			{
				if ( location == null )
				{
					location = new LoadSpanProperty( this );
				}
				return location;
			}
		}

		public LoadSpanProperty Department
		{
			get
			{
				if ( department == null )
				{
					department = new LoadSpanProperty( this );
				}
				return department;
			}
		}

		public LoadSpanProperty Phone
		{
			get
			{
				if ( phone == null )
				{
					phone = new LoadSpanProperty( this );
				}
				return phone;
			}
		}

		public LoadSpanProperty Fax
		{
			get
			{
				if ( fax == null )
				{
					fax = new LoadSpanProperty( this );
				}
				return fax;
			}
		}

		public LoadSpanProperty Cellular
		{
			get
			{
				if ( cellular == null )
				{
					cellular = new LoadSpanProperty( this );
				}
				return cellular;
			}
		}

		public LoadSpanProperty SynchronizationKey
		{
			get
			{
				if ( synchronizationKey == null )
				{
					synchronizationKey = new LoadSpanProperty( this );
				}
				return synchronizationKey;
			}
		}

		public LoadSpanProperty SynchronizationTime
		{
			get
			{
				if ( synchronizationTime == null )
				{
					synchronizationTime = new LoadSpanProperty( this );
				}
				return synchronizationTime;
			}
		}

		public LoadSpanProperty Manager
		{
			get
			{
				if ( manager == null )
				{
					manager = new LoadSpanProperty( this );
				}
				return manager;
			}
		}

		public LoadSpanProperty Title
		{
			get
			{
				if ( title == null )
				{
					title = new LoadSpanProperty( this );
				}
				return title;
			}
		}

		public LoadSpanProperty Comments
		{
			get
			{
				if ( comments == null )
				{
					comments = new LoadSpanProperty( this );
				}
				return comments;
			}
		}

		public LoadSpanProperty PendingDeletion
		{
			get
			{
				if ( pendingDeletion == null )
				{
					pendingDeletion = new LoadSpanProperty( this );
				}
				return pendingDeletion;
			}
		}

		public LoadSpanProperty Address1
		{
			get
			{
				if ( address1 == null )
				{
					address1 = new LoadSpanProperty( this );
				}
				return address1;
			}
		}

		public LoadSpanProperty Address2
		{
			get
			{
				if ( address2 == null )
				{
					address2 = new LoadSpanProperty( this );
				}
				return address2;
			}
		}

		public LoadSpanProperty Address3
		{
			get
			{
				if ( address3 == null )
				{
					address3 = new LoadSpanProperty( this );
				}
				return address3;
			}
		}

		public LoadSpanProperty City
		{
			get
			{
				if ( city == null )
				{
					city = new LoadSpanProperty( this );
				}
				return city;
			}
		}

		public LoadSpanProperty AddressState
		{
			get
			{
				if ( addressState == null )
				{
					addressState = new LoadSpanProperty( this );
				}
				return addressState;
			}
		}

		public LoadSpanProperty PostalCode
		{
			get
			{
				if ( postalCode == null )
				{
					postalCode = new LoadSpanProperty( this );
				}
				return postalCode;
			}
		}

		public LoadSpanProperty Country
		{
			get
			{
				if ( country == null )
				{
					country = new LoadSpanProperty( this );
				}
				return country;
			}
		}

		public LoadSpanProperty Login
		{
			get
			{
				if ( login == null )
				{
					login = new LoadSpanProperty( this );
				}
				return login;
			}
		}

		public LoadSpanProperty Password
		{
			get
			{
				if ( password == null )
				{
					password = new LoadSpanProperty( this );
				}
				return password;
			}
		}

		public LoadSpanProperty ApprovedToAccessEUD
		{
			get
			{
				if ( approvedToAccessEUD == null )
				{
					approvedToAccessEUD = new LoadSpanProperty( this );
				}
				return approvedToAccessEUD;
			}
		}

		public LoadSpanProperty AllowedToViewCompanyIncidents
		{
			get
			{
				if ( allowedToViewCompanyIncidents == null )
				{
					allowedToViewCompanyIncidents = new LoadSpanProperty( this );
				}
				return allowedToViewCompanyIncidents;
			}
		}

		public LoadSpanProperty AllowedToViewDepartmentIncidents
		{
			get
			{
				if ( allowedToViewDepartmentIncidents == null )
				{
					allowedToViewDepartmentIncidents = new LoadSpanProperty( this );
				}
				return allowedToViewDepartmentIncidents;
			}
		}

		public LoadSpanProperty AllowedToViewLocationIncidents
		{
			get
			{
				if ( allowedToViewLocationIncidents == null )
				{
					allowedToViewLocationIncidents = new LoadSpanProperty( this );
				}
				return allowedToViewLocationIncidents;
			}
		}

		public LoadSpanProperty AllowedToViewAssociatedGroupsIncidents
		{
			get
			{
				if ( allowedToViewAssociatedGroupsIncidents == null )
				{
					allowedToViewAssociatedGroupsIncidents = new LoadSpanProperty( this );
				}
				return allowedToViewAssociatedGroupsIncidents;
			}
		}

		public LoadSpanProperty SecondaryLogin
		{
			get
			{
				if ( secondaryLogin == null )
				{
					secondaryLogin = new LoadSpanProperty( this );
				}
				return secondaryLogin;
			}
		}

		public LoadSpanProperty IsVendor
		{
			get
			{
				if ( isVendor == null )
				{
					isVendor = new LoadSpanProperty( this );
				}
				return isVendor;
			}
		}

		public LoadSpanProperty AllowedToSubmitPurchase
		{
			get
			{
				if ( allowedToSubmitPurchase == null )
				{
					allowedToSubmitPurchase = new LoadSpanProperty( this );
				}
				return allowedToSubmitPurchase;
			}
		}

		public LoadSpanProperty AllowedToSelectVendor
		{
			get
			{
				if ( allowedToSelectVendor == null )
				{
					allowedToSelectVendor = new LoadSpanProperty( this );
				}
				return allowedToSelectVendor;
			}
		}

		public LoadSpanProperty AllowedToEditRate
		{
			get
			{
				if ( allowedToEditRate == null )
				{
					allowedToEditRate = new LoadSpanProperty( this );
				}
				return allowedToEditRate;
			}
		}

		public LoadSpanProperty CanViewServiceCost
		{
			get
			{
				if ( canViewServiceCost == null )
				{
					canViewServiceCost = new LoadSpanProperty( this );
				}
				return canViewServiceCost;
			}
		}

		public LoadSpanProperty AdditionalEmailAddresses
		{
			get
			{
				if ( additionalEmailAddresses == null )
				{
					additionalEmailAddresses = new LoadSpanProperty( this );
				}
				return additionalEmailAddresses;
			}
		}

		/// <summary>
		/// Last plain field. From Company onward, the members are nested load spans rather than
		/// LoadSpanProperty, and they carry their own members in turn.
		/// </summary>
		public LoadSpanProperty Source
		{
			get
			{
				if ( source == null )
				{
					source = new LoadSpanProperty( this );
				}
				return source;
			}
		}

		/// <summary>
		/// Related-entity getters follow the same lazy pattern but create a nested load span, whose
		/// own members are also created lazily. Requests can therefore reach related entities at
		/// any depth without allocating branches that are never read.
		/// </summary>
		public CompanyLoadSpan Company
		{
			get
			{
				if ( company == null )
				{
					// A nested span built here is passed false for loadAllProperties and this span
					// as its instantiating span. The copy constructor instead builds it from the
					// source's nested span, so which path creates a nested span decides how that
					// span starts.
					company = new CompanyLoadSpan( false, this );
				}
				return company;
			}
		}

		public ServiceLevelAgreementLoadSpan ServiceLevelAgreement
		{
			get
			{
				if ( serviceLevelAgreement == null )
				{
					serviceLevelAgreement = new ServiceLevelAgreementLoadSpan( false, this );
				}
				return serviceLevelAgreement;
			}
		}

		public GroupLoadSpan PrimaryGroup
		{
			get
			{
				if ( primaryGroup == null )
				{
					primaryGroup = new GroupLoadSpan( false, this );
				}
				return primaryGroup;
			}
		}

		public ApprovalCycleLoadSpan ApprovalCycle
		{
			get
			{
				if ( approvalCycle == null )
				{
					approvalCycle = new ApprovalCycleLoadSpan( false, this );
				}
				return approvalCycle;
			}
		}

		/// <summary>
		/// Kept separate from ApprovalCycle even though both are ApprovalCycleLoadSpan, so flags
		/// set on one never appear on the other.
		/// </summary>
		public ApprovalCycleLoadSpan PurchasingApprovalCycle
		{
			get
			{
				if ( purchasingApprovalCycle == null )
				{
					purchasingApprovalCycle = new ApprovalCycleLoadSpan( false, this );
				}
				return purchasingApprovalCycle;
			}
		}

		public ActiveDirectoryDefinitionLoadSpan ADSyncSource
		{
			get
			{
				if ( aDSyncSource == null )
				{
					aDSyncSource = new ActiveDirectoryDefinitionLoadSpan( false, this );
				}
				return aDSyncSource;
			}
		}

		public LdapDefinitionLoadSpan LdapSyncSource
		{
			get
			{
				if ( ldapSyncSource == null )
				{
					ldapSyncSource = new LdapDefinitionLoadSpan( false, this );
				}
				return ldapSyncSource;
			}
		}

		public CostCenterLoadSpan CostCenter
		{
			get
			{
				if ( costCenter == null )
				{
					costCenter = new CostCenterLoadSpan( false, this );
				}
				return costCenter;
			}
		}

		public JobFunctionLoadSpan JobFunction
		{
			get
			{
				if ( jobFunction == null )
				{
					jobFunction = new JobFunctionLoadSpan( false, this );
				}
				return jobFunction;
			}
		}

		public ConfigurationItemLoadSpan AssociatedConfigurationItem
		{
			get
			{
				if ( associatedConfigurationItem == null )
				{
					associatedConfigurationItem = new ConfigurationItemLoadSpan( false, this );
				}
				return associatedConfigurationItem;
			}
		}

		/// <summary>
		/// Last of the eleven nested spans. LoadProperties, IsBaseDirty, Merge, LoadAllProperties
		/// and the copy constructor each list every member by hand, so a new field or related
		/// entity has to be added to each of them.
		/// </summary>
		public UserAvatarImageLoadSpan AvatarImage
		{
			get
			{
				if ( avatarImage == null )
				{
					avatarImage = new UserAvatarImageLoadSpan( false, this );
				}
				return avatarImage;
			}
		}

		/// <summary>
		/// True when at least one plain field or nested span requests loading, and false when none
		/// does. Because each operand is a getter, evaluation creates members in order until it
		/// meets a true flag. If every flag is false, all forty-nine members end up created.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				// Example: with only Phone.Load true, the chain reads Guid through Fax as false,
				// reaches Phone and returns true. Cellular and every later member are left
				// uncreated if they were still null.
				return this.Guid.Load
					|| this.FirstName.Load
					|| this.LastName.Load
					|| this.EmailAddress.Load
					|| this.CustomerID.Load
					|| this.Location.Load
					|| this.Department.Load
					|| this.Phone.Load
					|| this.Fax.Load
					|| this.Cellular.Load
					|| this.SynchronizationKey.Load
					|| this.SynchronizationTime.Load
					|| this.Manager.Load
					|| this.Title.Load
					|| this.Comments.Load
					|| this.PendingDeletion.Load
					|| this.Address1.Load
					|| this.Address2.Load
					|| this.Address3.Load
					|| this.City.Load
					|| this.AddressState.Load
					|| this.PostalCode.Load
					|| this.Country.Load
					|| this.Login.Load
					|| this.Password.Load
					|| this.ApprovedToAccessEUD.Load
					|| this.AllowedToViewCompanyIncidents.Load
					|| this.AllowedToViewDepartmentIncidents.Load
					|| this.AllowedToViewLocationIncidents.Load
					|| this.AllowedToViewAssociatedGroupsIncidents.Load
					|| this.SecondaryLogin.Load
					|| this.IsVendor.Load
					|| this.AllowedToSubmitPurchase.Load
					|| this.AllowedToSelectVendor.Load
					|| this.AllowedToEditRate.Load
					|| this.CanViewServiceCost.Load
					|| this.AdditionalEmailAddresses.Load
					|| this.Source.Load
					|| this.Company.Load
					|| this.ServiceLevelAgreement.Load
					|| this.PrimaryGroup.Load
					|| this.ApprovalCycle.Load
					|| this.PurchasingApprovalCycle.Load
					|| this.ADSyncSource.Load
					|| this.LdapSyncSource.Load
					|| this.CostCenter.Load
					|| this.JobFunction.Load
					|| this.AssociatedConfigurationItem.Load
					|| this.AvatarImage.Load
					;
			}
		}

		/// <summary>
		/// True when any plain field or nested span reports LoadSpanState.Dirty. Unlike
		/// LoadProperties it is not virtual. Like LoadProperties, it stops at the first match and
		/// creates each member it reads on the way.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				// Equals compares state values, so a member counts only when its state is exactly
				// Dirty. Every other state value is treated as not dirty.
				return this.Guid.State.Equals( LoadSpanState.Dirty )
					|| this.FirstName.State.Equals( LoadSpanState.Dirty )
					|| this.LastName.State.Equals( LoadSpanState.Dirty )
					|| this.EmailAddress.State.Equals( LoadSpanState.Dirty )
					|| this.CustomerID.State.Equals( LoadSpanState.Dirty )
					|| this.Location.State.Equals( LoadSpanState.Dirty )
					|| this.Department.State.Equals( LoadSpanState.Dirty )
					|| this.Phone.State.Equals( LoadSpanState.Dirty )
					|| this.Fax.State.Equals( LoadSpanState.Dirty )
					|| this.Cellular.State.Equals( LoadSpanState.Dirty )
					|| this.SynchronizationKey.State.Equals( LoadSpanState.Dirty )
					|| this.SynchronizationTime.State.Equals( LoadSpanState.Dirty )
					|| this.Manager.State.Equals( LoadSpanState.Dirty )
					|| this.Title.State.Equals( LoadSpanState.Dirty )
					|| this.Comments.State.Equals( LoadSpanState.Dirty )
					|| this.PendingDeletion.State.Equals( LoadSpanState.Dirty )
					|| this.Address1.State.Equals( LoadSpanState.Dirty )
					|| this.Address2.State.Equals( LoadSpanState.Dirty )
					|| this.Address3.State.Equals( LoadSpanState.Dirty )
					|| this.City.State.Equals( LoadSpanState.Dirty )
					|| this.AddressState.State.Equals( LoadSpanState.Dirty )
					|| this.PostalCode.State.Equals( LoadSpanState.Dirty )
					|| this.Country.State.Equals( LoadSpanState.Dirty )
					|| this.Login.State.Equals( LoadSpanState.Dirty )
					|| this.Password.State.Equals( LoadSpanState.Dirty )
					|| this.ApprovedToAccessEUD.State.Equals( LoadSpanState.Dirty )
					|| this.AllowedToViewCompanyIncidents.State.Equals( LoadSpanState.Dirty )
					|| this.AllowedToViewDepartmentIncidents.State.Equals( LoadSpanState.Dirty )
					|| this.AllowedToViewLocationIncidents.State.Equals( LoadSpanState.Dirty )
					|| this.AllowedToViewAssociatedGroupsIncidents.State.Equals( LoadSpanState.Dirty )
					|| this.SecondaryLogin.State.Equals( LoadSpanState.Dirty )
					|| this.IsVendor.State.Equals( LoadSpanState.Dirty )
					|| this.AllowedToSubmitPurchase.State.Equals( LoadSpanState.Dirty )
					|| this.AllowedToSelectVendor.State.Equals( LoadSpanState.Dirty )
					|| this.AllowedToEditRate.State.Equals( LoadSpanState.Dirty )
					|| this.CanViewServiceCost.State.Equals( LoadSpanState.Dirty )
					|| this.AdditionalEmailAddresses.State.Equals( LoadSpanState.Dirty )
					|| this.Source.State.Equals( LoadSpanState.Dirty )
					|| this.Company.State.Equals( LoadSpanState.Dirty )
					|| this.ServiceLevelAgreement.State.Equals( LoadSpanState.Dirty )
					|| this.PrimaryGroup.State.Equals( LoadSpanState.Dirty )
					|| this.ApprovalCycle.State.Equals( LoadSpanState.Dirty )
					|| this.PurchasingApprovalCycle.State.Equals( LoadSpanState.Dirty )
					|| this.ADSyncSource.State.Equals( LoadSpanState.Dirty )
					|| this.LdapSyncSource.State.Equals( LoadSpanState.Dirty )
					|| this.CostCenter.State.Equals( LoadSpanState.Dirty )
					|| this.JobFunction.State.Equals( LoadSpanState.Dirty )
					|| this.AssociatedConfigurationItem.State.Equals( LoadSpanState.Dirty )
					|| this.AvatarImage.State.Equals( LoadSpanState.Dirty );
			}
		}


		#endregion


		#region Methods

		/// <summary>
		/// Unions another customer span's requests into this one, then hands the other span's
		/// states to this span's members. Flags only ever turn on here: a field requested by either
		/// span ends up requested, and nothing this span already requests is dropped. Nested spans
		/// are merged by calling their own Merge, but only where the other span requests them.
		/// </summary>
		internal virtual void Merge( CustomerLoadSpan loadSpan )
		{
			// Example: this Guid false and other true gives true; this true and other false stays
			// true; both false stays false.
			this.Guid.Load = this.Guid.Load || loadSpan.Guid.Load;
			this.FirstName.Load = this.FirstName.Load || loadSpan.FirstName.Load;
			this.LastName.Load = this.LastName.Load || loadSpan.LastName.Load;
			this.EmailAddress.Load = this.EmailAddress.Load || loadSpan.EmailAddress.Load;
			this.CustomerID.Load = this.CustomerID.Load || loadSpan.CustomerID.Load;
			this.Location.Load = this.Location.Load || loadSpan.Location.Load;
			this.Department.Load = this.Department.Load || loadSpan.Department.Load;
			this.Phone.Load = this.Phone.Load || loadSpan.Phone.Load;
			this.Fax.Load = this.Fax.Load || loadSpan.Fax.Load;
			this.Cellular.Load = this.Cellular.Load || loadSpan.Cellular.Load;
			this.SynchronizationKey.Load = this.SynchronizationKey.Load || loadSpan.SynchronizationKey.Load;
			this.SynchronizationTime.Load = this.SynchronizationTime.Load || loadSpan.SynchronizationTime.Load;
			this.Manager.Load = this.Manager.Load || loadSpan.Manager.Load;
			this.Title.Load = this.Title.Load || loadSpan.Title.Load;
			this.Comments.Load = this.Comments.Load || loadSpan.Comments.Load;
			this.PendingDeletion.Load = this.PendingDeletion.Load || loadSpan.PendingDeletion.Load;
			this.Address1.Load = this.Address1.Load || loadSpan.Address1.Load;
			this.Address2.Load = this.Address2.Load || loadSpan.Address2.Load;
			this.Address3.Load = this.Address3.Load || loadSpan.Address3.Load;
			this.City.Load = this.City.Load || loadSpan.City.Load;
			this.AddressState.Load = this.AddressState.Load || loadSpan.AddressState.Load;
			this.PostalCode.Load = this.PostalCode.Load || loadSpan.PostalCode.Load;
			this.Country.Load = this.Country.Load || loadSpan.Country.Load;
			this.Login.Load = this.Login.Load || loadSpan.Login.Load;
			this.Password.Load = this.Password.Load || loadSpan.Password.Load;
			this.ApprovedToAccessEUD.Load = this.ApprovedToAccessEUD.Load || loadSpan.ApprovedToAccessEUD.Load;
			this.AllowedToViewCompanyIncidents.Load = this.AllowedToViewCompanyIncidents.Load || loadSpan.AllowedToViewCompanyIncidents.Load;
			this.AllowedToViewDepartmentIncidents.Load = this.AllowedToViewDepartmentIncidents.Load || loadSpan.AllowedToViewDepartmentIncidents.Load;
			this.AllowedToViewLocationIncidents.Load = this.AllowedToViewLocationIncidents.Load || loadSpan.AllowedToViewLocationIncidents.Load;
			this.AllowedToViewAssociatedGroupsIncidents.Load = this.AllowedToViewAssociatedGroupsIncidents.Load || loadSpan.AllowedToViewAssociatedGroupsIncidents.Load;
			this.SecondaryLogin.Load = this.SecondaryLogin.Load || loadSpan.SecondaryLogin.Load;
			this.IsVendor.Load = this.IsVendor.Load || loadSpan.IsVendor.Load;
			this.AllowedToSubmitPurchase.Load = this.AllowedToSubmitPurchase.Load || loadSpan.AllowedToSubmitPurchase.Load;
			this.AllowedToSelectVendor.Load = this.AllowedToSelectVendor.Load || loadSpan.AllowedToSelectVendor.Load;
			this.AllowedToEditRate.Load = this.AllowedToEditRate.Load || loadSpan.AllowedToEditRate.Load;
			this.CanViewServiceCost.Load = this.CanViewServiceCost.Load || loadSpan.CanViewServiceCost.Load;
			this.AdditionalEmailAddresses.Load = this.AdditionalEmailAddresses.Load || loadSpan.AdditionalEmailAddresses.Load;
			this.Source.Load = this.Source.Load || loadSpan.Source.Load;
			// If the other span does not request Company, its company subtree is skipped entirely.
			// When it does, the getter on this side first creates this span's Company if it was
			// still null, so the merge always has a target.
			if ( loadSpan.Company.Load )
			{
				this.Company.Merge( loadSpan.Company );
			}
			if ( loadSpan.ServiceLevelAgreement.Load )
			{
				this.ServiceLevelAgreement.Merge( loadSpan.ServiceLevelAgreement );
			}
			if ( loadSpan.PrimaryGroup.Load )
			{
				this.PrimaryGroup.Merge( loadSpan.PrimaryGroup );
			}
			if ( loadSpan.ApprovalCycle.Load )
			{
				this.ApprovalCycle.Merge( loadSpan.ApprovalCycle );
			}
			if ( loadSpan.PurchasingApprovalCycle.Load )
			{
				this.PurchasingApprovalCycle.Merge( loadSpan.PurchasingApprovalCycle );
			}
			if ( loadSpan.ADSyncSource.Load )
			{
				this.ADSyncSource.Merge( loadSpan.ADSyncSource );
			}
			if ( loadSpan.LdapSyncSource.Load )
			{
				this.LdapSyncSource.Merge( loadSpan.LdapSyncSource );
			}
			if ( loadSpan.CostCenter.Load )
			{
				this.CostCenter.Merge( loadSpan.CostCenter );
			}
			if ( loadSpan.JobFunction.Load )
			{
				this.JobFunction.Merge( loadSpan.JobFunction );
			}
			if ( loadSpan.AssociatedConfigurationItem.Load )
			{
				this.AssociatedConfigurationItem.Merge( loadSpan.AssociatedConfigurationItem );
			}
			if ( loadSpan.AvatarImage.Load )
			{
				this.AvatarImage.Merge( loadSpan.AvatarImage );
			}

			// States are applied only after all flag and nested merges. The other span's top-level
			// states for the nested spans are therefore handed to SetState after any work the
			// nested Merge calls did. Every member receives the other span's state whether or not
			// that member was requested there.
			this.Guid.SetState( loadSpan.Guid.State );
			this.FirstName.SetState( loadSpan.FirstName.State );
			this.LastName.SetState( loadSpan.LastName.State );
			this.EmailAddress.SetState( loadSpan.EmailAddress.State );
			this.CustomerID.SetState( loadSpan.CustomerID.State );
			this.Location.SetState( loadSpan.Location.State );
			this.Department.SetState( loadSpan.Department.State );
			this.Phone.SetState( loadSpan.Phone.State );
			this.Fax.SetState( loadSpan.Fax.State );
			this.Cellular.SetState( loadSpan.Cellular.State );
			this.SynchronizationKey.SetState( loadSpan.SynchronizationKey.State );
			this.SynchronizationTime.SetState( loadSpan.SynchronizationTime.State );
			this.Manager.SetState( loadSpan.Manager.State );
			this.Title.SetState( loadSpan.Title.State );
			this.Comments.SetState( loadSpan.Comments.State );
			this.PendingDeletion.SetState( loadSpan.PendingDeletion.State );
			this.Address1.SetState( loadSpan.Address1.State );
			this.Address2.SetState( loadSpan.Address2.State );
			this.Address3.SetState( loadSpan.Address3.State );
			this.City.SetState( loadSpan.City.State );
			this.AddressState.SetState( loadSpan.AddressState.State );
			this.PostalCode.SetState( loadSpan.PostalCode.State );
			this.Country.SetState( loadSpan.Country.State );
			this.Login.SetState( loadSpan.Login.State );
			this.Password.SetState( loadSpan.Password.State );
			this.ApprovedToAccessEUD.SetState( loadSpan.ApprovedToAccessEUD.State );
			this.AllowedToViewCompanyIncidents.SetState( loadSpan.AllowedToViewCompanyIncidents.State );
			this.AllowedToViewDepartmentIncidents.SetState( loadSpan.AllowedToViewDepartmentIncidents.State );
			this.AllowedToViewLocationIncidents.SetState( loadSpan.AllowedToViewLocationIncidents.State );
			this.AllowedToViewAssociatedGroupsIncidents.SetState( loadSpan.AllowedToViewAssociatedGroupsIncidents.State );
			this.SecondaryLogin.SetState( loadSpan.SecondaryLogin.State );
			this.IsVendor.SetState( loadSpan.IsVendor.State );
			this.AllowedToSubmitPurchase.SetState( loadSpan.AllowedToSubmitPurchase.State );
			this.AllowedToSelectVendor.SetState( loadSpan.AllowedToSelectVendor.State );
			this.AllowedToEditRate.SetState( loadSpan.AllowedToEditRate.State );
			this.CanViewServiceCost.SetState( loadSpan.CanViewServiceCost.State );
			this.AdditionalEmailAddresses.SetState( loadSpan.AdditionalEmailAddresses.State );
			this.Source.SetState( loadSpan.Source.State );
			// Reading loadSpan.Company.State creates the other span's nested Company if it was
			// still null, and the getter on this side does the same for this span.
			this.Company.SetState( loadSpan.Company.State );
			this.ServiceLevelAgreement.SetState( loadSpan.ServiceLevelAgreement.State );
			this.PrimaryGroup.SetState( loadSpan.PrimaryGroup.State );
			this.ApprovalCycle.SetState( loadSpan.ApprovalCycle.State );
			this.PurchasingApprovalCycle.SetState( loadSpan.PurchasingApprovalCycle.State );
			this.ADSyncSource.SetState( loadSpan.ADSyncSource.State );
			this.LdapSyncSource.SetState( loadSpan.LdapSyncSource.State );
			this.CostCenter.SetState( loadSpan.CostCenter.State );
			this.JobFunction.SetState( loadSpan.JobFunction.State );
			this.AssociatedConfigurationItem.SetState( loadSpan.AssociatedConfigurationItem.State );
			this.AvatarImage.SetState( loadSpan.AvatarImage.State );
		}

		/// <summary>
		/// Overrides the base method to switch on every flag, both plain and nested. For the eleven
		/// nested spans, only their own Load flag is set here; this method never touches the fields
		/// inside those nested spans.
		/// </summary>
		public override void LoadAllProperties()
		{
			// Each getter creates its member if needed, so after this call all forty-nine members
			// of this span exist.
			this.Guid.Load = true;
			this.FirstName.Load = true;
			this.LastName.Load = true;
			this.EmailAddress.Load = true;
			this.CustomerID.Load = true;
			this.Location.Load = true;
			this.Department.Load = true;
			this.Phone.Load = true;
			this.Fax.Load = true;
			this.Cellular.Load = true;
			this.SynchronizationKey.Load = true;
			this.SynchronizationTime.Load = true;
			this.Manager.Load = true;
			this.Title.Load = true;
			this.Comments.Load = true;
			this.PendingDeletion.Load = true;
			this.Address1.Load = true;
			this.Address2.Load = true;
			this.Address3.Load = true;
			this.City.Load = true;
			this.AddressState.Load = true;
			this.PostalCode.Load = true;
			this.Country.Load = true;
			this.Login.Load = true;
			this.Password.Load = true;
			this.ApprovedToAccessEUD.Load = true;
			this.AllowedToViewCompanyIncidents.Load = true;
			this.AllowedToViewDepartmentIncidents.Load = true;
			this.AllowedToViewLocationIncidents.Load = true;
			this.AllowedToViewAssociatedGroupsIncidents.Load = true;
			this.SecondaryLogin.Load = true;
			this.IsVendor.Load = true;
			this.AllowedToSubmitPurchase.Load = true;
			this.AllowedToSelectVendor.Load = true;
			this.AllowedToEditRate.Load = true;
			this.CanViewServiceCost.Load = true;
			this.AdditionalEmailAddresses.Load = true;
			this.Source.Load = true;
			this.Company.Load = true;
			this.ServiceLevelAgreement.Load = true;
			this.PrimaryGroup.Load = true;
			this.ApprovalCycle.Load = true;
			this.PurchasingApprovalCycle.Load = true;
			this.ADSyncSource.Load = true;
			this.LdapSyncSource.Load = true;
			this.CostCenter.Load = true;
			this.JobFunction.Load = true;
			this.AssociatedConfigurationItem.Load = true;
			this.AvatarImage.Load = true;
		}

		#endregion
	}
}
