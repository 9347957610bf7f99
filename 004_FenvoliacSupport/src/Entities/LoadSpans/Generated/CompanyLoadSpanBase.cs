/*
 * Tracks, for a company record, a Load flag and a State for each of 25 plain fields, plus a nested
 * load span for each of 10 related records. Every member is built lazily on first read, so a fresh
 * span holds only nulls and grows along the paths that callers touch. Callers mark flags directly
 * or with LoadAllProperties, and combine two spans with Merge. LoadProperties reports whether
 * anything is requested, and IsBaseDirty whether any member is Dirty. The copy constructor repeats
 * the source's flags and builds new related spans from the source's, but only for those the source
 * marks for loading.
 */
using System;

using Fenvolia.cSupport.Data;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// The class is abstract, so only derived types are instantiated. Merge accepts a
	/// CompanyLoadSpan and reads from it the same members declared here, so the members below are
	/// the contract both sides of a merge share.
	/// </summary>
	public abstract class CompanyLoadSpanBase : LoadSpanBase
	{
		#region ctors
		
		//Copy Ctor
		protected CompanyLoadSpanBase(CompanyLoadSpanBase loadSpan): this(false, null)
		{
			// Chaining to this(false, null) starts the copy with no flags forced on and no
			// instantiating span. The span's own Load is copied before the members. A null source
			// throws NullReferenceException here, at the first member access.
			this.Load = loadSpan.Load;
			// Each read of loadSpan.X goes through the source's lazy getter, so copying also
			// creates any member the source had not yet built. Only Load is copied for the plain
			// fields; State values are moved between spans by Merge, not here.
			this.Guid.Load = loadSpan.Guid.Load;
			this.Name.Load = loadSpan.Name.Load;
			this.Number.Load = loadSpan.Number.Load;
			this.Phone.Load = loadSpan.Phone.Load;
			this.Location.Load = loadSpan.Location.Load;
			this.Industry.Load = loadSpan.Industry.Load;
			this.Region.Load = loadSpan.Region.Load;
			this.Comments.Load = loadSpan.Comments.Load;
			this.PendingDeletion.Load = loadSpan.PendingDeletion.Load;
			this.StreetAddress1.Load = loadSpan.StreetAddress1.Load;
			this.StreetAddress2.Load = loadSpan.StreetAddress2.Load;
			this.StreetAddress3.Load = loadSpan.StreetAddress3.Load;
			this.StreetAddressCity.Load = loadSpan.StreetAddressCity.Load;
			this.StreetAddressState.Load = loadSpan.StreetAddressState.Load;
			this.StreetAddressPostalCode.Load = loadSpan.StreetAddressPostalCode.Load;
			this.StreetAddressCountry.Load = loadSpan.StreetAddressCountry.Load;
			this.MailingAddress1.Load = loadSpan.MailingAddress1.Load;
			this.MailingAddress2.Load = loadSpan.MailingAddress2.Load;
			this.MailingAddress3.Load = loadSpan.MailingAddress3.Load;
			this.MailingAddressCity.Load = loadSpan.MailingAddressCity.Load;
			this.MailingAddressState.Load = loadSpan.MailingAddressState.Load;
			this.MailingAddressPostalCode.Load = loadSpan.MailingAddressPostalCode.Load;
			this.MailingAddressCountry.Load = loadSpan.MailingAddressCountry.Load;
			this.IsVendor.Load = loadSpan.IsVendor.Load;
			this.MemberOfCompanyStructure.Load = loadSpan.MemberOfCompanyStructure.Load;
			// A related span is copied only when the source marks it for loading; otherwise the
			// field stays null and the getter later creates an empty span for this copy. For
			// example, a source where CostCenter.Load is the only related flag set yields a copy
			// whose costCenter is built from the source's, while the other nine related fields
			// stay null.
			if (loadSpan.PrimaryContact.Load)
			{
				// The field is written directly instead of through the PrimaryContact getter,
				// which would first create an empty span owned by this copy.
				this.primaryContact = new CustomerLoadSpan(loadSpan.PrimaryContact);
			}
			if (loadSpan.ServiceLevelAgreement.Load)
			{
				this.serviceLevelAgreement = new ServiceLevelAgreementLoadSpan(loadSpan.ServiceLevelAgreement);
			}
			if (loadSpan.ApprovalCycle.Load)
			{
				this.approvalCycle = new ApprovalCycleLoadSpan(loadSpan.ApprovalCycle);
			}
			if (loadSpan.PurchasingApprovalCycle.Load)
			{
				this.purchasingApprovalCycle = new ApprovalCycleLoadSpan(loadSpan.PurchasingApprovalCycle);
			}
			if (loadSpan.PrimaryGroup.Load)
			{
				this.primaryGroup = new GroupLoadSpan(loadSpan.PrimaryGroup);
			}
			if (loadSpan.CostCenter.Load)
			{
				this.costCenter = new CostCenterLoadSpan(loadSpan.CostCenter);
			}
			if (loadSpan.JobFunction.Load)
			{
				this.jobFunction = new JobFunctionLoadSpan(loadSpan.JobFunction);
			}
			if (loadSpan.Parent.Load)
			{
				this.parent = new CompanyLoadSpan(loadSpan.Parent);
			}
			if (loadSpan.CompanyRelationshipLabel.Load)
			{
				this.companyRelationshipLabel = new CompanyRelationshipLabelLoadSpan(loadSpan.CompanyRelationshipLabel);
			}
			if (loadSpan.AssociatedConfigurationItem.Load)
			{
				this.associatedConfigurationItem = new ConfigurationItemLoadSpan(loadSpan.AssociatedConfigurationItem);
			}
		}
		
		/// <summary>
		/// The copy constructor calls this with (false, null). Both arguments go unchanged to
		/// LoadSpanBase, and every member field starts null until its getter is read.
		/// </summary>
		protected CompanyLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}
		#endregion
		
		#region Properties
		/// <summary>
		/// Backing field for Guid. It stays null until first read, so no object is allocated for a
		/// flag nobody touches. The same field-plus-lazy-getter pattern repeats for every plain
		/// field below.
		/// </summary>
		private LoadSpanProperty guid;
		public LoadSpanProperty Guid
		{
			get
			{
				if (this.guid == null)
				{
					// Passing this makes the new property belong to this span. Later reads return
					// the same instance, so a Load or State set through Guid persists on the span.
					this.guid = new LoadSpanProperty(this);
				}
				return this.guid;
			}
		}
		private LoadSpanProperty name;
		public LoadSpanProperty Name
		{
			get
			{
				if (this.name == null)
				{
					this.name = new LoadSpanProperty(this);
				}
				return this.name;
			}
		}
		private LoadSpanProperty number;
		public LoadSpanProperty Number
		{
			get
			{
				if (this.number == null)
				{
					this.number = new LoadSpanProperty(this);
				}
				return this.number;
			}
		}
		private LoadSpanProperty phone;
		public LoadSpanProperty Phone
		{
			get
			{
				if (this.phone == null)
				{
					this.phone = new LoadSpanProperty(this);
				}
				return this.phone;
			}
		}
		private LoadSpanProperty location;
		public LoadSpanProperty Location
		{
			get
			{
				if (this.location == null)
				{
					this.location = new LoadSpanProperty(this);
				}
				return this.location;
			}
		}
		private LoadSpanProperty industry;
		public LoadSpanProperty Industry
		{
			get
			{
				if (this.industry == null)
				{
					this.industry = new LoadSpanProperty(this);
				}
				return this.industry;
			}
		}
		private LoadSpanProperty region;
		public LoadSpanProperty Region
		{
			get
			{
				if (this.region == null)
				{
					this.region = new LoadSpanProperty(this);
				}
				return this.region;
			}
		}
		private LoadSpanProperty comments;
		public LoadSpanProperty Comments
		{
			get
			{
				if (this.comments == null)
				{
					this.comments = new LoadSpanProperty(this);
				}
				return this.comments;
			}
		}
		private LoadSpanProperty pendingDeletion;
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
		/// <summary>
		/// The street and mailing address groups each have three line fields plus city, state,
		/// postal code and country. Each part has its own flag, so a span can request one part,
		/// such as the city, without the rest.
		/// </summary>
		private LoadSpanProperty streetAddress1;
		public LoadSpanProperty StreetAddress1
		{
			get
			{
				if (this.streetAddress1 == null)
				{
					this.streetAddress1 = new LoadSpanProperty(this);
				}
				return this.streetAddress1;
			}
		}
		private LoadSpanProperty streetAddress2;
		public LoadSpanProperty StreetAddress2
		{
			get
			{
				if (this.streetAddress2 == null)
				{
					this.streetAddress2 = new LoadSpanProperty(this);
				}
				return this.streetAddress2;
			}
		}
		private LoadSpanProperty streetAddress3;
		public LoadSpanProperty StreetAddress3
		{
			get
			{
				if (this.streetAddress3 == null)
				{
					this.streetAddress3 = new LoadSpanProperty(this);
				}
				return this.streetAddress3;
			}
		}
		private LoadSpanProperty streetAddressCity;
		public LoadSpanProperty StreetAddressCity
		{
			get
			{
				if (this.streetAddressCity == null)
				{
					this.streetAddressCity = new LoadSpanProperty(this);
				}
				return this.streetAddressCity;
			}
		}
		private LoadSpanProperty streetAddressState;
		public LoadSpanProperty StreetAddressState
		{
			get
			{
				if (this.streetAddressState == null)
				{
					this.streetAddressState = new LoadSpanProperty(this);
				}
				return this.streetAddressState;
			}
		}
		private LoadSpanProperty streetAddressPostalCode;
		public LoadSpanProperty StreetAddressPostalCode
		{
			get
			{
				if (this.streetAddressPostalCode == null)
				{
					this.streetAddressPostalCode = new LoadSpanProperty(this);
				}
				return this.streetAddressPostalCode;
			}
		}
		private LoadSpanProperty streetAddressCountry;
		public LoadSpanProperty StreetAddressCountry
		{
			get
			{
				if (this.streetAddressCountry == null)
				{
					this.streetAddressCountry = new LoadSpanProperty(this);
				}
				return this.streetAddressCountry;
			}
		}
		private LoadSpanProperty mailingAddress1;
		public LoadSpanProperty MailingAddress1
		{
			get
			{
				if (this.mailingAddress1 == null)
				{
					this.mailingAddress1 = new LoadSpanProperty(this);
				}
				return this.mailingAddress1;
			}
		}
		private LoadSpanProperty mailingAddress2;
		public LoadSpanProperty MailingAddress2
		{
			get
			{
				if (this.mailingAddress2 == null)
				{
					this.mailingAddress2 = new LoadSpanProperty(this);
				}
				return this.mailingAddress2;
			}
		}
		private LoadSpanProperty mailingAddress3;
		public LoadSpanProperty MailingAddress3
		{
			get
			{
				if (this.mailingAddress3 == null)
				{
					this.mailingAddress3 = new LoadSpanProperty(this);
				}
				return this.mailingAddress3;
			}
		}
		private LoadSpanProperty mailingAddressCity;
		public LoadSpanProperty MailingAddressCity
		{
			get
			{
				if (this.mailingAddressCity == null)
				{
					this.mailingAddressCity = new LoadSpanProperty(this);
				}
				return this.mailingAddressCity;
			}
		}
		private LoadSpanProperty mailingAddressState;
		public LoadSpanProperty MailingAddressState
		{
			get
			{
				if (this.mailingAddressState == null)
				{
					this.mailingAddressState = new LoadSpanProperty(this);
				}
				return this.mailingAddressState;
			}
		}
		private LoadSpanProperty mailingAddressPostalCode;
		public LoadSpanProperty MailingAddressPostalCode
		{
			get
			{
				if (this.mailingAddressPostalCode == null)
				{
					this.mailingAddressPostalCode = new LoadSpanProperty(this);
				}
				return this.mailingAddressPostalCode;
			}
		}
		private LoadSpanProperty mailingAddressCountry;
		public LoadSpanProperty MailingAddressCountry
		{
			get
			{
				if (this.mailingAddressCountry == null)
				{
					this.mailingAddressCountry = new LoadSpanProperty(this);
				}
				return this.mailingAddressCountry;
			}
		}
		private LoadSpanProperty isVendor;
		public LoadSpanProperty IsVendor
		{
			get
			{
				if (this.isVendor == null)
				{
					this.isVendor = new LoadSpanProperty(this);
				}
				return this.isVendor;
			}
		}
		private LoadSpanProperty memberOfCompanyStructure;
		public LoadSpanProperty MemberOfCompanyStructure
		{
			get
			{
				if (this.memberOfCompanyStructure == null)
				{
					this.memberOfCompanyStructure = new LoadSpanProperty(this);
				}
				return this.memberOfCompanyStructure;
			}
		}
		/// <summary>
		/// Related-record members hold whole load spans rather than single flags. They carry their
		/// own Load, State and Merge, which the aggregate members below read and call.
		/// </summary>
		private CustomerLoadSpan primaryContact;
		public CustomerLoadSpan PrimaryContact
		{
			get
			{
				if (this.primaryContact == null)
				{
					// The nested span is created with loadAllProperties false and with this span
					// as its instantiating span.
					this.primaryContact = new CustomerLoadSpan(false, this);
				}
				return this.primaryContact;
			}
		}
		private ServiceLevelAgreementLoadSpan serviceLevelAgreement;
		public ServiceLevelAgreementLoadSpan ServiceLevelAgreement
		{
			get
			{
				if (this.serviceLevelAgreement == null)
				{
					this.serviceLevelAgreement = new ServiceLevelAgreementLoadSpan(false, this);
				}
				return this.serviceLevelAgreement;
			}
		}
		private ApprovalCycleLoadSpan approvalCycle;
		public ApprovalCycleLoadSpan ApprovalCycle
		{
			get
			{
				if (this.approvalCycle == null)
				{
					this.approvalCycle = new ApprovalCycleLoadSpan(false, this);
				}
				return this.approvalCycle;
			}
		}
		/// <summary>
		/// ApprovalCycle and PurchasingApprovalCycle share a type but have separate fields, so
		/// flags set on one never affect the other.
		/// </summary>
		private ApprovalCycleLoadSpan purchasingApprovalCycle;
		public ApprovalCycleLoadSpan PurchasingApprovalCycle
		{
			get
			{
				if (this.purchasingApprovalCycle == null)
				{
					this.purchasingApprovalCycle = new ApprovalCycleLoadSpan(false, this);
				}
				return this.purchasingApprovalCycle;
			}
		}
		private GroupLoadSpan primaryGroup;
		public GroupLoadSpan PrimaryGroup
		{
			get
			{
				if (this.primaryGroup == null)
				{
					this.primaryGroup = new GroupLoadSpan(false, this);
				}
				return this.primaryGroup;
			}
		}
		private CostCenterLoadSpan costCenter;
		public CostCenterLoadSpan CostCenter
		{
			get
			{
				if (this.costCenter == null)
				{
					this.costCenter = new CostCenterLoadSpan(false, this);
				}
				return this.costCenter;
			}
		}
		private JobFunctionLoadSpan jobFunction;
		public JobFunctionLoadSpan JobFunction
		{
			get
			{
				if (this.jobFunction == null)
				{
					this.jobFunction = new JobFunctionLoadSpan(false, this);
				}
				return this.jobFunction;
			}
		}
		private CompanyLoadSpan parent;
		public CompanyLoadSpan Parent
		{
			get
			{
				if (this.parent == null)
				{
					// Parent is itself a CompanyLoadSpan. Because it is built only on read, a
					// chain of parent spans grows one level per access instead of at construction.
					this.parent = new CompanyLoadSpan(false, this);
				}
				return this.parent;
			}
		}
		private CompanyRelationshipLabelLoadSpan companyRelationshipLabel;
		public CompanyRelationshipLabelLoadSpan CompanyRelationshipLabel
		{
			get
			{
				if (this.companyRelationshipLabel == null)
				{
					this.companyRelationshipLabel = new CompanyRelationshipLabelLoadSpan(false, this);
				}
				return this.companyRelationshipLabel;
			}
		}
		private ConfigurationItemLoadSpan associatedConfigurationItem;
		public ConfigurationItemLoadSpan AssociatedConfigurationItem
		{
			get
			{
				if (this.associatedConfigurationItem == null)
				{
					this.associatedConfigurationItem = new ConfigurationItemLoadSpan(false, this);
				}
				return this.associatedConfigurationItem;
			}
		}
		#endregion
		
		#region Internal and Protected properties
		/// <summary>
		/// Returns true as soon as any member, plain or related, has Load set. Evaluation stops at
		/// the first true operand: with Guid.Load true nothing else is read. When every flag is
		/// false, all 35 getters run, so the ten related spans get created as a side effect. The
		/// property is virtual, so derived types may change the rule.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				return 
				this.Guid.Load ||
				this.Name.Load ||
				this.Number.Load ||
				this.Phone.Load ||
				this.Location.Load ||
				this.Industry.Load ||
				this.Region.Load ||
				this.Comments.Load ||
				this.PendingDeletion.Load ||
				this.StreetAddress1.Load ||
				this.StreetAddress2.Load ||
				this.StreetAddress3.Load ||
				this.StreetAddressCity.Load ||
				this.StreetAddressState.Load ||
				this.StreetAddressPostalCode.Load ||
				this.StreetAddressCountry.Load ||
				this.MailingAddress1.Load ||
				this.MailingAddress2.Load ||
				this.MailingAddress3.Load ||
				this.MailingAddressCity.Load ||
				this.MailingAddressState.Load ||
				this.MailingAddressPostalCode.Load ||
				this.MailingAddressCountry.Load ||
				this.IsVendor.Load ||
				this.MemberOfCompanyStructure.Load ||
				this.PrimaryContact.Load ||
				this.ServiceLevelAgreement.Load ||
				this.ApprovalCycle.Load ||
				this.PurchasingApprovalCycle.Load ||
				this.PrimaryGroup.Load ||
				this.CostCenter.Load ||
				this.JobFunction.Load ||
				this.Parent.Load ||
				this.CompanyRelationshipLabel.Load ||
				this.AssociatedConfigurationItem.Load ;
			}
		}
		/// <summary>
		/// Reads State rather than Load, so a member can count as Dirty whether or not it is marked
		/// for loading. For a related span it checks the State the nested span itself reports.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				// The chain short-circuits like LoadProperties. For example, if Comments is the
				// only Dirty member, the chain checks Guid through Region, finds Comments Dirty,
				// and returns true without reading PendingDeletion or later members. When none is
				// Dirty, every member gets created.
				return this.Guid.State.Equals(LoadSpanState.Dirty) ||
				this.Name.State.Equals(LoadSpanState.Dirty) ||
				this.Number.State.Equals(LoadSpanState.Dirty) ||
				this.Phone.State.Equals(LoadSpanState.Dirty) ||
				this.Location.State.Equals(LoadSpanState.Dirty) ||
				this.Industry.State.Equals(LoadSpanState.Dirty) ||
				this.Region.State.Equals(LoadSpanState.Dirty) ||
				this.Comments.State.Equals(LoadSpanState.Dirty) ||
				this.PendingDeletion.State.Equals(LoadSpanState.Dirty) ||
				this.StreetAddress1.State.Equals(LoadSpanState.Dirty) ||
				this.StreetAddress2.State.Equals(LoadSpanState.Dirty) ||
				this.StreetAddress3.State.Equals(LoadSpanState.Dirty) ||
				this.StreetAddressCity.State.Equals(LoadSpanState.Dirty) ||
				this.StreetAddressState.State.Equals(LoadSpanState.Dirty) ||
				this.StreetAddressPostalCode.State.Equals(LoadSpanState.Dirty) ||
				this.StreetAddressCountry.State.Equals(LoadSpanState.Dirty) ||
				this.MailingAddress1.State.Equals(LoadSpanState.Dirty) ||
				this.MailingAddress2.State.Equals(LoadSpanState.Dirty) ||
				this.MailingAddress3.State.Equals(LoadSpanState.Dirty) ||
				this.MailingAddressCity.State.Equals(LoadSpanState.Dirty) ||
				this.MailingAddressState.State.Equals(LoadSpanState.Dirty) ||
				this.MailingAddressPostalCode.State.Equals(LoadSpanState.Dirty) ||
				this.MailingAddressCountry.State.Equals(LoadSpanState.Dirty) ||
				this.IsVendor.State.Equals(LoadSpanState.Dirty) ||
				this.MemberOfCompanyStructure.State.Equals(LoadSpanState.Dirty) ||
				this.PrimaryContact.State.Equals(LoadSpanState.Dirty) ||
				this.ServiceLevelAgreement.State.Equals(LoadSpanState.Dirty) ||
				this.ApprovalCycle.State.Equals(LoadSpanState.Dirty) ||
				this.PurchasingApprovalCycle.State.Equals(LoadSpanState.Dirty) ||
				this.PrimaryGroup.State.Equals(LoadSpanState.Dirty) ||
				this.CostCenter.State.Equals(LoadSpanState.Dirty) ||
				this.JobFunction.State.Equals(LoadSpanState.Dirty) ||
				this.Parent.State.Equals(LoadSpanState.Dirty) ||
				this.CompanyRelationshipLabel.State.Equals(LoadSpanState.Dirty) ||
				this.AssociatedConfigurationItem.State.Equals(LoadSpanState.Dirty);  
			}
		}
		/// <summary>
		/// Folds another company span into this one in three passes. First the plain flags are
		/// OR-ed, then related spans marked by the other are merged, and finally every member's
		/// State is handed to SetState. Flags only move from false to true here, so Merge never
		/// clears a request. A null argument throws NullReferenceException at the first read.
		/// </summary>
		internal virtual void Merge(CompanyLoadSpan loadSpan)
		{
			// Example: this.Name.Load false and loadSpan.Name.Load true gives true; true and false
			// stays true; only false and false gives false. Reading the argument's getters also
			// creates any of its members it had not built yet.
			this.Guid.Load = this.Guid.Load || loadSpan.Guid.Load;
			this.Name.Load = this.Name.Load || loadSpan.Name.Load;
			this.Number.Load = this.Number.Load || loadSpan.Number.Load;
			this.Phone.Load = this.Phone.Load || loadSpan.Phone.Load;
			this.Location.Load = this.Location.Load || loadSpan.Location.Load;
			this.Industry.Load = this.Industry.Load || loadSpan.Industry.Load;
			this.Region.Load = this.Region.Load || loadSpan.Region.Load;
			this.Comments.Load = this.Comments.Load || loadSpan.Comments.Load;
			this.PendingDeletion.Load = this.PendingDeletion.Load || loadSpan.PendingDeletion.Load;
			this.StreetAddress1.Load = this.StreetAddress1.Load || loadSpan.StreetAddress1.Load;
			this.StreetAddress2.Load = this.StreetAddress2.Load || loadSpan.StreetAddress2.Load;
			this.StreetAddress3.Load = this.StreetAddress3.Load || loadSpan.StreetAddress3.Load;
			this.StreetAddressCity.Load = this.StreetAddressCity.Load || loadSpan.StreetAddressCity.Load;
			this.StreetAddressState.Load = this.StreetAddressState.Load || loadSpan.StreetAddressState.Load;
			this.StreetAddressPostalCode.Load = this.StreetAddressPostalCode.Load || loadSpan.StreetAddressPostalCode.Load;
			this.StreetAddressCountry.Load = this.StreetAddressCountry.Load || loadSpan.StreetAddressCountry.Load;
			this.MailingAddress1.Load = this.MailingAddress1.Load || loadSpan.MailingAddress1.Load;
			this.MailingAddress2.Load = this.MailingAddress2.Load || loadSpan.MailingAddress2.Load;
			this.MailingAddress3.Load = this.MailingAddress3.Load || loadSpan.MailingAddress3.Load;
			this.MailingAddressCity.Load = this.MailingAddressCity.Load || loadSpan.MailingAddressCity.Load;
			this.MailingAddressState.Load = this.MailingAddressState.Load || loadSpan.MailingAddressState.Load;
			this.MailingAddressPostalCode.Load = this.MailingAddressPostalCode.Load || loadSpan.MailingAddressPostalCode.Load;
			this.MailingAddressCountry.Load = this.MailingAddressCountry.Load || loadSpan.MailingAddressCountry.Load;
			this.IsVendor.Load = this.IsVendor.Load || loadSpan.IsVendor.Load;
			this.MemberOfCompanyStructure.Load = this.MemberOfCompanyStructure.Load || loadSpan.MemberOfCompanyStructure.Load;
			// A related span the other does not mark is skipped, leaving this side's span
			// untouched. When it is marked, this side's getter creates an empty span if needed,
			// and that nested span's Merge receives the other's span.
			if (loadSpan.PrimaryContact.Load)		
			{
				this.PrimaryContact.Merge(loadSpan.PrimaryContact);
			}
			if (loadSpan.ServiceLevelAgreement.Load)		
			{
				this.ServiceLevelAgreement.Merge(loadSpan.ServiceLevelAgreement);
			}
			if (loadSpan.ApprovalCycle.Load)		
			{
				this.ApprovalCycle.Merge(loadSpan.ApprovalCycle);
			}
			if (loadSpan.PurchasingApprovalCycle.Load)		
			{
				this.PurchasingApprovalCycle.Merge(loadSpan.PurchasingApprovalCycle);
			}
			if (loadSpan.PrimaryGroup.Load)		
			{
				this.PrimaryGroup.Merge(loadSpan.PrimaryGroup);
			}
			if (loadSpan.CostCenter.Load)		
			{
				this.CostCenter.Merge(loadSpan.CostCenter);
			}
			if (loadSpan.JobFunction.Load)		
			{
				this.JobFunction.Merge(loadSpan.JobFunction);
			}
			if (loadSpan.Parent.Load)		
			{
				this.Parent.Merge(loadSpan.Parent);
			}
			if (loadSpan.CompanyRelationshipLabel.Load)		
			{
				this.CompanyRelationshipLabel.Merge(loadSpan.CompanyRelationshipLabel);
			}
			if (loadSpan.AssociatedConfigurationItem.Load)		
			{
				this.AssociatedConfigurationItem.Merge(loadSpan.AssociatedConfigurationItem);
			}
			// States are passed after all flags and for every member, whether or not either side
			// marks it for loading. The final State of each member therefore depends on SetState,
			// not on the OR rule used for Load.
			this.Guid.SetState(loadSpan.Guid.State);
			this.Name.SetState(loadSpan.Name.State);
			this.Number.SetState(loadSpan.Number.State);
			this.Phone.SetState(loadSpan.Phone.State);
			this.Location.SetState(loadSpan.Location.State);
			this.Industry.SetState(loadSpan.Industry.State);
			this.Region.SetState(loadSpan.Region.State);
			this.Comments.SetState(loadSpan.Comments.State);
			this.PendingDeletion.SetState(loadSpan.PendingDeletion.State);
			this.StreetAddress1.SetState(loadSpan.StreetAddress1.State);
			this.StreetAddress2.SetState(loadSpan.StreetAddress2.State);
			this.StreetAddress3.SetState(loadSpan.StreetAddress3.State);
			this.StreetAddressCity.SetState(loadSpan.StreetAddressCity.State);
			this.StreetAddressState.SetState(loadSpan.StreetAddressState.State);
			this.StreetAddressPostalCode.SetState(loadSpan.StreetAddressPostalCode.State);
			this.StreetAddressCountry.SetState(loadSpan.StreetAddressCountry.State);
			this.MailingAddress1.SetState(loadSpan.MailingAddress1.State);
			this.MailingAddress2.SetState(loadSpan.MailingAddress2.State);
			this.MailingAddress3.SetState(loadSpan.MailingAddress3.State);
			this.MailingAddressCity.SetState(loadSpan.MailingAddressCity.State);
			this.MailingAddressState.SetState(loadSpan.MailingAddressState.State);
			this.MailingAddressPostalCode.SetState(loadSpan.MailingAddressPostalCode.State);
			this.MailingAddressCountry.SetState(loadSpan.MailingAddressCountry.State);
			this.IsVendor.SetState(loadSpan.IsVendor.State);
			this.MemberOfCompanyStructure.SetState(loadSpan.MemberOfCompanyStructure.State);
			// For related spans this passes the nested span's own State. It runs even when the
			// nested Merge above was skipped.
			this.PrimaryContact.SetState(loadSpan.PrimaryContact.State);
			this.ServiceLevelAgreement.SetState(loadSpan.ServiceLevelAgreement.State);
			this.ApprovalCycle.SetState(loadSpan.ApprovalCycle.State);
			this.PurchasingApprovalCycle.SetState(loadSpan.PurchasingApprovalCycle.State);
			this.PrimaryGroup.SetState(loadSpan.PrimaryGroup.State);
			this.CostCenter.SetState(loadSpan.CostCenter.State);
			this.JobFunction.SetState(loadSpan.JobFunction.State);
			this.Parent.SetState(loadSpan.Parent.State);
			this.CompanyRelationshipLabel.SetState(loadSpan.CompanyRelationshipLabel.State);
			this.AssociatedConfigurationItem.SetState(loadSpan.AssociatedConfigurationItem.State);

		}
		
		/// <summary>
		/// Overrides the base method by setting every flag declared here to true, creating any
		/// member not yet built. For related spans only their own Load is set. LoadAllProperties is
		/// not called on them, so which of a related record's members get loaded stays with the
		/// nested span.
		/// </summary>
		public override void LoadAllProperties()
		{
			this.Guid.Load = true;
			this.Name.Load = true;
			this.Number.Load = true;
			this.Phone.Load = true;
			this.Location.Load = true;
			this.Industry.Load = true;
			this.Region.Load = true;
			this.Comments.Load = true;
			this.PendingDeletion.Load = true;
			this.StreetAddress1.Load = true;
			this.StreetAddress2.Load = true;
			this.StreetAddress3.Load = true;
			this.StreetAddressCity.Load = true;
			this.StreetAddressState.Load = true;
			this.StreetAddressPostalCode.Load = true;
			this.StreetAddressCountry.Load = true;
			this.MailingAddress1.Load = true;
			this.MailingAddress2.Load = true;
			this.MailingAddress3.Load = true;
			this.MailingAddressCity.Load = true;
			this.MailingAddressState.Load = true;
			this.MailingAddressPostalCode.Load = true;
			this.MailingAddressCountry.Load = true;
			this.IsVendor.Load = true;
			this.MemberOfCompanyStructure.Load = true;
			this.PrimaryContact.Load = true;
			this.ServiceLevelAgreement.Load = true;
			this.ApprovalCycle.Load = true;
			this.PurchasingApprovalCycle.Load = true;
			this.PrimaryGroup.Load = true;
			this.CostCenter.Load = true;
			this.JobFunction.Load = true;
			this.Parent.Load = true;
			this.CompanyRelationshipLabel.Load = true;
			// Once this runs, LoadProperties returns true at its first operand, Guid.Load. A later
			// Merge cannot turn any of these flags off, because it only OR-s them.
			this.AssociatedConfigurationItem.Load = true;
		}
		#endregion
	}//End of Class
}//End of namespace
