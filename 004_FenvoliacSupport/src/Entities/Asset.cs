/*
 * Defines the asset entity on top of its generated base. It adds lazily loaded related collections
 * (groups, owner customers, companies, service contracts), display shortcuts and work-item
 * pricing. Each collection property checks its part of the asset's load span. A read on a
 * persisted asset that is not loading, where that part is Unloaded, calls AssetService.Fill; a
 * write records the part as Loaded during loading or Dirty otherwise. Each collection is bound to
 * the asset's own span part, its items are read-only, and SetReadOnly extends read-only state to
 * any collection already created.
 */
namespace Fenvolia.cSupport.Entities {
	using System;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Services;
	using Fenvolia.cSupport.WebServices.Entities;

	/// <summary>
	/// Asset business entity.
	/// </summary>
	public class Asset : Generated.AssetBase, IServiceContractContainer, IGroupMember, IOwnersContainer, ICustomFieldContainer, IAttachmentContainer {
		/// <summary>
		/// Backing fields for the related collections; each stays null until its property is first
		/// read or assigned.
		/// </summary>
		private GroupCollection groups;
		private CustomerCollection owners;
		private CompanyCollection companies;
		protected ServiceContractCollection serviceContracts;

		/// <summary>
		/// Starts at zero, so TotalCostPrice and TotalListPrice are zero until a count is set.
		/// </summary>
		private decimal _workItemItemCount = 0.0m;

		public Asset() : base(0) {
		}

		public Asset( int identifier ) : base( identifier, new AssetLoadSpan( false ) ) {
		}

		public Asset( int identifier, AssetLoadSpan assetLoadSpan ) : base( identifier, assetLoadSpan ) {
		}

		/// <summary>
		/// Copies only the identifier, name, tag number and serial number from the web-service
		/// asset; every other property keeps what the Asset(int) constructor gives it.
		/// </summary>
		public static explicit operator Asset( Fenvolia.cSupport.WebServices.Entities.Asset webServiceAsset ) {

			Asset asset = new Asset( webServiceAsset.Identifier );
            
			asset.Name = webServiceAsset.Name;
			asset.TagNumber = webServiceAsset.TagNumber;
			asset.SerialNumber = webServiceAsset.SerialNumber;
			return asset;
		}

		/// <summary>
		/// Gets an interface-friendly version of the entity Name.
		/// </summary>
		public string DisplayName {
			get { return Name; }
		}

		/// <summary>
		/// Gets an interface-friendly version of the entity TypeDisplayDescription.
		/// </summary>
		public string TypeDisplayName {
			get { return Type.Type; }
		}

		/// <summary>
		/// Gets whether or not the asset type is an inventory type.
		/// </summary>
		public bool IsInventoryType {
			get { return Type.IsInventoryType; }
		}

		#region IGroupMember Members

		/// <summary>
		/// The groups of a given asset.
		/// </summary>
		[Auditable( "Groups", false, false, false, true, 60 )]
		public GroupCollection Groups {
			// Lazy load runs only for a persisted asset that is not in the middle of loading and
			// whose Groups part is still Unloaded; new assets and assets being filled skip it.
			get {
				if ( !IsLoading
					&& !IsNew
					&& LoadSpan.Groups.State == LoadSpanState.Unloaded ) {
					// LogLazyLoad runs only when the Groups part was not already flagged for
					// loading; the flag is then raised before Fill is called.
					if ( !LoadSpan.Groups.Load ) {
						LogLazyLoad();
						LoadSpan.Groups.Load = true;
					}
					AssetService.Fill( this );
				}
				// When nothing was filled (new asset, still loading, or Fill left it null), an
				// empty collection is created and pointed at the asset's own span part, so later
				// loads and changes are tracked in one place.
				if ( groups == null ) {
					groups = new GroupCollection();
					LoadSpan.Groups.Merge( groups.LoadSpan );
					groups.LoadSpan = LoadSpan.Groups;
					groups.IsListItemsReadOnly = true;
					if ( IsReadOnly ) {
						groups.IsReadOnly = true;
					}
				}
				return groups;
			}
			set {
				VerifyIsEditable();
				GroupCollection newGroups = value;
				// During a load the value comes from storage, so the part is marked Loaded rather
				// than Dirty.
				if ( IsLoading ) {
					LoadSpan.Groups.SetState( LoadSpanState.Loaded );
				} else if ( LoadSpan.Groups.State == LoadSpanState.Unloaded
					|| groups != newGroups ) {
					LoadSpan.Groups.SetState( LoadSpanState.Dirty );
				}
				groups = newGroups;
				if ( groups != null ) {
					// A collection arriving with its own span has that span's flags merged into
					// the asset's part, then is rebound to it, so both share one span object.
					if ( groups.LoadSpan != LoadSpan.Groups ) {
						LoadSpan.Groups.Merge( groups.LoadSpan );
						groups.LoadSpan = LoadSpan.Groups;
					}
					// Items are always read-only through the asset; the collection itself is also
					// locked when the asset is read-only.
					groups.IsListItemsReadOnly = true;
					if ( IsReadOnly ) {
						groups.IsReadOnly = true;
					}
				}
			}
		}

		#endregion

		#region IOwnersContainer Members

		/// <summary>
		/// The owners of a given asset, <seealso cref="Asset"/>.
		/// </summary>
		[Auditable( "Owners", false, false, false, true, 56 )]
		public CustomerCollection Owners {
			// Same lazy-load and fallback pattern as Groups, driven by the Owners span part.
			get {
				if ( !IsLoading
					&& !IsNew
					&& LoadSpan.Owners.State == LoadSpanState.Unloaded ) {
					if ( !LoadSpan.Owners.Load ) {
						LogLazyLoad();
						LoadSpan.Owners.Load = true;
					}
					AssetService.Fill( this );
				}
				if ( owners == null ) {
					owners = new CustomerCollection();
					LoadSpan.Owners.Merge( owners.LoadSpan );
					owners.LoadSpan = LoadSpan.Owners;
					owners.IsListItemsReadOnly = true;
					if ( IsReadOnly ) {
						owners.IsReadOnly = true;
					}
				}
				return owners;
			}
			// Same state rules as the Groups setter, applied to the Owners span part.
			set {
				VerifyIsEditable();
				CustomerCollection newOwners = value;
				if ( IsLoading ) {
					LoadSpan.Owners.SetState( LoadSpanState.Loaded );
				} else if ( LoadSpan.Owners.State == LoadSpanState.Unloaded
					|| owners != newOwners ) {
					LoadSpan.Owners.SetState( LoadSpanState.Dirty );
				}
				owners = newOwners;
				if ( owners != null ) {
					if ( owners.LoadSpan != LoadSpan.Owners ) {
						LoadSpan.Owners.Merge( owners.LoadSpan );
						owners.LoadSpan = LoadSpan.Owners;
					}
					owners.IsListItemsReadOnly = true;
					if ( IsReadOnly ) {
						owners.IsReadOnly = true;
					}
				}
			}
		}

		#endregion


		/// <summary>
		/// The Companies (owners) of a given asset.
		/// </summary>
		public CompanyCollection Companies {
			// Same lazy-load and fallback pattern as Groups, driven by the Companies span part.
			get {
				if ( !IsLoading
					&& !IsNew
					&& LoadSpan.Companies.State == LoadSpanState.Unloaded ) {
					if ( !LoadSpan.Companies.Load ) {
						LogLazyLoad();
						LoadSpan.Companies.Load = true;
					}
					AssetService.Fill( this );
				}
				if ( companies == null ) {
					companies = new CompanyCollection();
					LoadSpan.Companies.Merge( companies.LoadSpan );
					companies.LoadSpan = LoadSpan.Companies;
					companies.IsListItemsReadOnly = true;
					if ( IsReadOnly ) {
						companies.IsReadOnly = true;
					}
				}
				return companies;
			}
			set {
				VerifyIsEditable();
				CompanyCollection newCompanies = value;
				// The Company part is kept in step with Companies because Company is read from the
				// first entry of this collection.
				if ( IsLoading ) {
					LoadSpan.Companies.SetState( LoadSpanState.Loaded );
					LoadSpan.Company.SetState( LoadSpanState.Loaded );
				} else if ( LoadSpan.Companies.State == LoadSpanState.Unloaded
					|| companies != newCompanies ) {
					LoadSpan.Companies.SetState( LoadSpanState.Dirty );
					LoadSpan.Company.SetState( LoadSpanState.Dirty );
				}
				companies = newCompanies;
				if ( companies != null ) {
					if ( companies.LoadSpan != LoadSpan.Companies ) {
						LoadSpan.Companies.Merge( companies.LoadSpan );
						companies.LoadSpan = LoadSpan.Companies;
					}
					companies.IsListItemsReadOnly = true;
					if ( IsReadOnly ) {
						companies.IsReadOnly = true;
					}
				}
			}
		}

		/// <summary>
		/// Returns first company for this asset.
		/// </summary>
		[Auditable( "Company", 55)]

		
		public Company Company {
			// Never returns null: with no companies a fresh default Company is returned, and
			// reading it may trigger the Companies lazy load.
			get { return Companies.Count <= 0 ? new Company() : Companies[0]; }
		}


		/// <summary>
		/// The service contracts for the given asset, <seealso cref="Asset"/>.
		/// </summary>
		[Auditable( "Service Contracts", false, false, false, true, 66 )]
		public ServiceContractCollection ServiceContracts {
			// Same lazy-load and fallback pattern as Groups, driven by the ServiceContracts span
			// part.
			get {
				if ( !IsLoading
					&& !IsNew
					&& LoadSpan.ServiceContracts.State == LoadSpanState.Unloaded ) {
					if ( !LoadSpan.ServiceContracts.Load ) {
						LogLazyLoad();
						LoadSpan.ServiceContracts.Load = true;
					}
					AssetService.Fill( this );
				}
				if ( serviceContracts == null ) {
					serviceContracts = new ServiceContractCollection();
					LoadSpan.ServiceContracts.Merge( serviceContracts.LoadSpan );
					serviceContracts.LoadSpan = LoadSpan.ServiceContracts;
					serviceContracts.IsListItemsReadOnly = true;
					if ( IsReadOnly ) {
						serviceContracts.IsReadOnly = true;
					}
				}
				return serviceContracts;
			}
			// Same state rules as the Groups setter, applied to the ServiceContracts span part.
			set {
				VerifyIsEditable();
				ServiceContractCollection newServiceContracts = value;
				if ( IsLoading ) {
					LoadSpan.ServiceContracts.SetState( LoadSpanState.Loaded );
				} else if ( LoadSpan.ServiceContracts.State == LoadSpanState.Unloaded
					|| serviceContracts != newServiceContracts ) {
					LoadSpan.ServiceContracts.SetState( LoadSpanState.Dirty );
				}
				serviceContracts = newServiceContracts;
				if ( serviceContracts != null ) {
					if ( serviceContracts.LoadSpan != LoadSpan.ServiceContracts ) {
						LoadSpan.ServiceContracts.Merge( serviceContracts.LoadSpan );
						serviceContracts.LoadSpan = LoadSpan.ServiceContracts;
					}
					serviceContracts.IsListItemsReadOnly = true;
					if ( IsReadOnly ) {
						serviceContracts.IsReadOnly = true;
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets a WorkItem ItemCount. This number determines how many instances of this asset that are needed for a WorkItem.
		/// </summary>
		public decimal WorkItemItemCount {
			get { return _workItemItemCount; }
			set { _workItemItemCount = value; }
		}

		/// <summary>
		/// Derived rather than stored; for example a count of 2.5 and an item cost price of 40 give
		/// 100.
		/// </summary>
		public decimal TotalCostPrice {
			get { return WorkItemItemCount * ItemCostPrice; }
		}

		public decimal TotalListPrice {
			get { return WorkItemItemCount * ItemListPrice; }
		}

		/// <summary>
		/// Only collections already created are locked; one built later by a getter picks up
		/// read-only state from the IsReadOnly check there.
		/// </summary>
		internal override void SetReadOnly() {
			base.SetReadOnly();
			if ( groups != null ) {
				groups.IsReadOnly = true;
			}
			if ( owners != null ) {
				owners.IsReadOnly = true;
			}

			if ( companies != null ) {
				companies.IsReadOnly = true;
			}

			if ( serviceContracts != null ) {
				serviceContracts.IsReadOnly = true;
			}
		}

		public override string ToString() {
			// The Name span part is flagged for loading before Name is read.
			LoadSpan.Name.Load = true;
			return Name;
		}
 
		#region IOwnersContainer Members

		/// <summary>
		/// Always reports the asset entity type for owner-contact handling.
		/// </summary>
		public EntityTypes ContactEntityType {
			get { return EntityTypes.Asset; }
		}

		#endregion

		#region INumberedEntity Members

		public string Number {
			get { throw new System.NotImplementedException(); }
			set { throw new System.NotImplementedException(); }
		}

		#endregion

		#region ICustomFieldContainer Members
		public CustomFieldValueCollection CustomFields {
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}
		#endregion
	}
}
