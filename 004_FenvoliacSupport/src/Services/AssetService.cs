/*
 * Reads, saves and deletes assets through AssetProvider, and keeps their links to groups, owners,
 * companies, service contracts and work items in step. Get and Fill load the base asset, then its
 * type and each related collection that the AssetLoadSpan asks for, by calling the matching
 * collection services. Save checks fields, can check for a duplicate name, and can write an audit
 * history entry. It writes the asset and its dirty link sets inside one TransactionManager
 * transaction, which is rolled back on any exception. Owners, work-item assets and service
 * contracts are synced the same way: read the stored links, remove those the entity no longer
 * holds, then add the ones that are missing.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Services {

	public class AssetService : ServiceBase {

		private AssetService(){
		}


		/// <summary>
		/// Each collection is assigned between SetLoadingStatus(true) and SetLoadingStatus(false).
		/// Keep that pairing when adding another collection here.
		/// </summary>
		public static Asset Get(int identifier, AssetLoadSpan loadSpan) {
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			Asset asset;
			// Get the Asset object.
			using (AssetProvider provider = new AssetProvider()) {
				asset = provider.Get(identifier,
					loadSpan);
			}
			// Load AssetType.
			if (asset.LoadSpan.Type.State == LoadSpanState.Loaded &&
				!asset.Type.IsNew &&
				asset.LoadSpan.Type.LoadProperties) {
				AssetTypeService.Fill(asset.Type);
			}
			if (asset.LoadSpan.Groups.Load)
			{
				asset.SetLoadingStatus(true);

				asset.Groups =
					GroupCollectionService.GetGroupsForMember(asset, asset.LoadSpan.Groups);
				asset.SetLoadingStatus(false);
			}

			if (asset.LoadSpan.Owners.Load)
			{
				asset.SetLoadingStatus(true);
				asset.Owners = CustomerCollectionService.GetOwners(
					asset,
					asset.LoadSpan.Owners);
				asset.SetLoadingStatus(false);
			}

			if (asset.LoadSpan.Companies.Load)
			{
				asset.SetLoadingStatus(true);
				asset.Companies = CompanyCollectionService.GetCompanyForAsset(
					asset,
					asset.LoadSpan.Companies);
				asset.SetLoadingStatus(false);
			}

			if (asset.LoadSpan.ServiceContracts.Load) {

				asset.SetLoadingStatus(true);
				asset.ServiceContracts = ServiceContractCollectionService.GetForContainer(
					asset,
					asset.LoadSpan.ServiceContracts);
				asset.SetLoadingStatus(false);
			}

			return asset;
		}


		/// <summary>
		/// Does nothing unless the span requests properties. A collection whose span state is Dirty
		/// is skipped, so unsaved edits held on the asset are not overwritten by stored values.
		/// </summary>
		internal static void Fill(Asset asset) {
			ValidateEntity(asset, "asset");
			if (asset.LoadSpan.LoadProperties) {
				using (AssetProvider provider = new AssetProvider()) {
					provider.Fill(asset);
				}

				if ((asset.LoadSpan.Groups.Load) &&
					(asset.LoadSpan.Groups.State != LoadSpanState.Dirty)) {
					asset.SetLoadingStatus(true);
					asset.Groups = AssetCollectionService.GetGroupsForMember(
						asset,
						asset.LoadSpan.Groups);
					asset.SetLoadingStatus(false);
				}
				if ((asset.LoadSpan.Owners.Load) &&
					(asset.LoadSpan.Owners.State != LoadSpanState.Dirty))
				{
					asset.SetLoadingStatus(true);
					asset.Owners = CustomerCollectionService.GetOwners(
						asset,
						asset.LoadSpan.Owners);
					asset.SetLoadingStatus(false);
				}
				if ((asset.LoadSpan.Companies.Load) &&
					(asset.LoadSpan.Companies.State != LoadSpanState.Dirty))
				{
					asset.SetLoadingStatus(true);
					asset.Companies = CompanyCollectionService.GetCompanyForAsset(
						asset,
						asset.LoadSpan.Companies);
					asset.SetLoadingStatus(false);
				}
				if ((asset.LoadSpan.ServiceContracts.Load) &&
					(asset.LoadSpan.ServiceContracts.State != LoadSpanState.Dirty))
				{
					asset.SetLoadingStatus(true);
					asset.ServiceContracts = ServiceContractCollectionService.GetForContainer(
						asset,
						asset.LoadSpan.ServiceContracts);
					asset.SetLoadingStatus(false);
				}
			}
		}


		/// <summary>
		/// Defaults to no duplicate check and writing audit history.
		/// </summary>
		public static void Save(Asset asset)
		{
			Save(asset, false, true);
		}


		public static void Save(Asset asset, bool checkForDuplicate)
		{
			Save(asset, checkForDuplicate, true);
		}


		/// <summary>
		/// An asset with no dirty fields returns without a transaction. A new asset must have Guid
		/// and Name assigned. A dirty Guid may not be Guid.Empty, and a dirty Name may not be null
		/// or empty. All these checks throw before the transaction begins.
		/// </summary>
		public static void Save(Asset asset, bool checkForDuplicate, bool saveHistory)
		{
			ValidateEntity(asset, "asset", false);
			if (!asset.LoadSpan.IsDirty)
				return;

			// Check for required fields.
			if (asset.IsNew &&
				(asset.LoadSpan.Guid.State != LoadSpanState.Dirty))
				throw new ArgumentException("The field is required and must be assigned a value.", "asset.Guid");
			// Validate asset.Guid.
			if (asset.LoadSpan.Guid.State == LoadSpanState.Dirty &&
				asset.Guid == Guid.Empty)
				throw new ArgumentOutOfRangeException("asset.Guid", asset.Guid, "The value is not valid.");
			// Check for required fields.
			if (asset.IsNew &&
				(asset.LoadSpan.Name.State != LoadSpanState.Dirty))
				throw new ArgumentException("The field is required and must be assigned a value.", "asset.Name");
			// Validate asset.Name.
			if (asset.LoadSpan.Name.State == LoadSpanState.Dirty)
			{
				if (asset.Name == null)
					throw new ArgumentNullException("asset.Name", "The parameter cannot be null.");
				if (asset.Name == string.Empty)
					throw new ArgumentOutOfRangeException("asset.Name", asset.Name, "The value is not valid.");
			}

			try
			{

				AssetAuditHistory assetAuditHistory = null;
				// The audit entry is built before the transaction but saved only after the asset
				// row is written. It is then linked through new Asset(asset.Identifier), so it
				// refers to the row just inserted or updated.
				if (saveHistory && asset.IsAuditableDirty)
				{
					assetAuditHistory = new AssetAuditHistory(0, new AssetAuditHistoryLoadSpan(true));
					assetAuditHistory.CreatedDate = DateTime.Now;
					assetAuditHistory.Entry = AuditService.Audit(asset);
					SupportRepresentativeLoadSpan supportRepresentativeLoadSpan = new SupportRepresentativeLoadSpan(false);
					supportRepresentativeLoadSpan.DisplayName.Load = true;
					try
					{
						assetAuditHistory.Owner = new SupportRepresentative(Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier, supportRepresentativeLoadSpan);
					}
					catch (Exception)
					{
						assetAuditHistory.Owner = new SupportRepresentative(0, supportRepresentativeLoadSpan);
					}
				}


				// Save.
				TransactionManager.BeginTransaction();
				using (AssetProvider provider = new AssetProvider()) {
					if (checkForDuplicate) {
						// Check for duplicate entries.
						asset.LoadSpan.Name.Load = true;
						AssetLoadSpan loadSpan = new AssetLoadSpan(false);
						Asset dupEntity = provider.GetDuplicateEntity(asset, loadSpan);
						// A match throws DuplicateEntryException with the name in its Parameters.
						// The catch below then rolls back without passing the exception on.
						if (dupEntity != null) {
							DuplicateEntryException dee = new DuplicateEntryException("Duplicate entry found.");
							dee.Parameters.Add("Name", asset.Name.ToString());
							throw dee;
						}
					}
					if (asset.IsNew)
					{
						provider.Insert(asset);
					}
					else
					{
						provider.Update(asset);
					}

					if (saveHistory && assetAuditHistory != null)
					{
						assetAuditHistory.Asset = new Asset(asset.Identifier);
						AssetAuditHistoryService.Save(assetAuditHistory);
					}
				}

				// Each link set is written only when its span state is Dirty. This happens after
				// the asset row and before Commit, so one rollback undoes them all.
				if (asset.LoadSpan.Groups.State == LoadSpanState.Dirty)
					GroupService.SaveGroupsForMember(asset);

				if (asset.LoadSpan.Owners.State == LoadSpanState.Dirty)
					SaveOwners(asset);

				if (asset.LoadSpan.Companies.State == LoadSpanState.Dirty)
					SaveCompanies(asset);

				if (asset.LoadSpan.ServiceContracts.State == LoadSpanState.Dirty) {
					SaveServiceContracts(asset);
				}
				TransactionManager.ActiveTransaction.Commit();
			}
			catch (Exception ex)
			{
				// Rollback is called only while a transaction is active. The bare throw then
				// rethrows the original exception with its stack intact.
				if(TransactionManager.InTransaction){
					if (ex is DuplicateEntryException){
						TransactionManager.ActiveTransaction.Rollback();
					}
					else{
						TransactionManager.ActiveTransaction.Rollback(ex);
					}
				}
					
				throw;
			}

			// Statuses are reset only after a successful commit, because an exception leaves the
			// method before this line.
			UpdateDirtyLoadSpanStatuses(asset.LoadSpan);
		}


		/// <summary>
		/// The whole company set is handed to the provider in one call, unlike owners and
		/// contracts, which are synced item by item here.
		/// </summary>
		private static void SaveCompanies(Asset asset) {
			ValidateEntity(asset, "asset");
			using (AssetProvider provider = new AssetProvider()) {
				provider.SaveCompanies(asset);
			}
		}


		/// <summary>
		/// When the provider raises FenvoliaConstraintException, the asset is flagged
		/// PendingDeletion instead and the exception is not rethrown. An asset that is already
		/// flagged is left alone.
		/// </summary>
		public static void Delete(Asset asset) {
			ValidateEntity(asset, "asset");
			using (AssetProvider provider = new AssetProvider()) {
				try {
					provider.Delete(asset);
				}
				catch (FenvoliaConstraintException) {
					asset.LoadSpan.PendingDeletion.Load = true;
					if (!asset.PendingDeletion) {
						// The caller's span is set aside, and a fresh AssetLoadSpan(false) is
						// installed before PendingDeletion is set, so the Update works against
						// that span. Afterwards the original span is restored with PendingDeletion
						// marked Loaded, which leaves the caller's other field states as they
						// were.
						AssetLoadSpan loadSpan = asset.LoadSpan;

						asset.SetLoadSpan(new AssetLoadSpan(false));
						asset.PendingDeletion = true;

						provider.Update(asset);

						loadSpan.PendingDeletion.Load = true;
						loadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
						asset.SetLoadSpan(loadSpan);
					}
				}
			}
		}


		/// <summary>
		/// Example: stored owners {A,B} and container owners {B,C} remove A and add C, and B is not
		/// touched. Removed owners are also dropped from currentOwners before the add loop checks
		/// against that list.
		/// </summary>
		internal static void SaveOwners(IOwnersContainer ownersContainer){
			ValidateEntity(ownersContainer as EntityBase, "othersToNotifyContainer");
			// Find out which owners need to be added/removed.
			CustomerCollection currentOwners = CustomerCollectionService.GetOwners(
				ownersContainer,
				new CustomerLoadSpan(false));
			CustomerCollection ownersToRemove = new CustomerCollection();
			foreach (Customer currentOwner in currentOwners) {
				if (!ownersContainer.Owners.Contains(currentOwner))
					ownersToRemove.Add(currentOwner);
			}
			// Save owners.
			using (AssetProvider provider = new AssetProvider()) {
				foreach (Customer ownerToRemove in ownersToRemove) {
					provider.RemoveOwner(ownersContainer, ownerToRemove);
					currentOwners.Remove(ownerToRemove);
				}
				foreach (Customer owner in ownersContainer.Owners) {
					if (!currentOwners.Contains(owner))
						provider.AddOwner(ownersContainer, owner);
				}
			}
		}


		/// <summary>
		/// Removes every owner link of the container in a single provider call.
		/// </summary>
		internal static void RemoveOwners(IOwnersContainer ownersContainer){
			ValidateEntity(ownersContainer as EntityBase, "ownersContainer");
			using (AssetProvider provider = new AssetProvider()) {
				provider.RemoveOwners(ownersContainer);
			}
		}


		/// <summary>
		/// This uses the same remove-then-add sync as SaveOwners. An asset that is already linked
		/// is updated only when the container is neither a Company nor a Customer. For those two
		/// types, existing links are left unchanged.
		/// </summary>
		internal static void SaveAssetsForWorkItem(IAssetContainer workItem) {
			AssetProvider.ValidateContainer(workItem);
			// Find out which assets need to be added/removed from the work item.
			AssetLoadSpan loadSpan = new AssetLoadSpan();
			loadSpan.Name.Load = true;
			loadSpan.UnitCount.Load = true;
			loadSpan.LowUnitCountNotifSent.Load = true;
			loadSpan.Type.LowUnitThreshold.Load = true;
			AssetCollection currentAssets = AssetCollectionService.GetAssetsForWorkItem(workItem, loadSpan);
			AssetCollection assetsToRemove = new AssetCollection();
			foreach (Asset currentAsset in currentAssets) {
				if (!workItem.Assets.Contains(currentAsset))
					assetsToRemove.Add(currentAsset);
			}
			// Save assets for work item.
			using (AssetProvider provider = new AssetProvider()) {
				foreach (Asset assetToRemove in assetsToRemove) {
					provider.RemoveAsset(workItem, assetToRemove);
					currentAssets.Remove(assetToRemove);
				}

				bool addOrUpdate = !(workItem is Company) && !(workItem is Customer);

				foreach (Asset asset in workItem.Assets) {
					if (!currentAssets.Contains(asset))
						provider.AddAsset(workItem, asset);
					else if (addOrUpdate)
						provider.UpdateAsset(workItem, asset);
				}
			}
		}


		/// <summary>
		/// The first asset the provider matches is returned. If nothing matches, a new, unsaved
		/// Asset() is returned instead. When owners were loaded with properties, Fill reloads the
		/// asset's properties and every collection the span requests that is not dirty.
		/// </summary>
		internal static Asset GetAssetToSync(Services.AgentServices.AssetImportService.AssetImportSyncronizationConfig syncConfig, 
			Asset importedAsset, AssetLoadSpan loadSpan) {
			ValidateLoadSpan(loadSpan, "loadSpan");
			Asset asset = null;
			// Get the Asset object.
			using (AssetCollectionProvider provider = new AssetCollectionProvider()) {
				AssetCollection assetCollection = provider.GetAssetToSync(syncConfig, importedAsset, loadSpan); 
				if (assetCollection.Count > 0)
				{
					asset = assetCollection[0];
				}
				else{
					asset = new Asset();
				}

			}
			// Load owners.
			if (asset.LoadSpan.Owners.State == LoadSpanState.Loaded &&
				asset.LoadSpan.Owners.LoadProperties)
			{
				Fill(asset);
			}
			// Load AssetType.
			if (asset.LoadSpan.Type.State == LoadSpanState.Loaded &&
				!asset.Type.IsNew &&
				asset.LoadSpan.Type.LoadProperties) {
				AssetTypeService.Fill(asset.Type);
			}
			return asset;
		}



		public static bool FindOpenProblemsForAsset(Asset asset) {
			ValidateEntity(asset, "Asset");
			using (AssetProvider provider = new AssetProvider()) {
				return provider.FindOpenProblemsForAsset(asset);
			}
		}

		public static bool FindOpenChangesForAsset(Asset asset)
		{
			ValidateEntity(asset, "Asset");
			using (AssetProvider provider = new AssetProvider())
			{
				return provider.FindOpenChangesForAsset(asset);
			}
		}




		/// <summary>
		/// The name is HTML-encoded, while the identifier and configured virtual path are inserted
		/// as they are. The onclick opens a popup and returns false, which stops the browser from
		/// following the href. The href still points to the same page for use without script.
		/// </summary>
		public static string GetAssetLink(Asset asset) {

			return String.Format("<a onclick=\"cSupport.openWindow('{0}Asset/Asset.aspx?ID={1}', '795', '558', '', false, false, true, false, false, false, true); return false;\" href=\"{0}Asset/Asset.aspx?ID={1}\">{2}</a>",
				Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.TechClientURLVirtualPath,
				asset.Identifier.ToString(),
				System.Net.WebUtility.HtmlEncode(asset.Name));
		}


		/// <summary>
		/// Validates both entities, then adds the link through its own provider instance.
		/// </summary>
		public static void AddServiceContractAsset(ServiceContract serviceContract, Asset asset) {
			ValidateEntity(serviceContract, "serviceContract");
			ValidateEntity(asset, "asset");
			using (AssetProvider provider = new AssetProvider()) {
				provider.AddServiceContractAsset(serviceContract, asset);
			}
		}


		public static void RemoveServiceContractAsset(ServiceContract serviceContract, Asset asset) {
			ValidateEntity(serviceContract, "serviceContract");
			ValidateEntity(asset, "asset");
			using (AssetProvider provider = new AssetProvider()) {
				provider.RemoveServiceContractAsset(serviceContract, asset);
			}
		}


		/// <summary>
		/// Removals and additions go through the public Add and Remove methods, so each one
		/// validates both entities and opens its own provider. Example: stored {X,Y} and asset
		/// contracts {Y} remove only X.
		/// </summary>
		private static void SaveServiceContracts(Asset asset) {
			// Find out which contract needs to be added/removed.
			ServiceContractCollection currentServiceContracts = ServiceContractCollectionService.GetForContainer(
				asset,
				new ServiceContractLoadSpan(false));
			ServiceContractCollection serviceContractsToRemove = new ServiceContractCollection();
			foreach (ServiceContract currentServiceContract in currentServiceContracts) {
				if (!asset.ServiceContracts.Contains(currentServiceContract))
					serviceContractsToRemove.Add(currentServiceContract);
			}
			// Save contracts.
			foreach (ServiceContract contract in serviceContractsToRemove)
			{
				RemoveServiceContractAsset(contract, asset);
				currentServiceContracts.Remove(contract);
			}
			foreach (ServiceContract contract in asset.ServiceContracts)
			{
				if (!currentServiceContracts.Contains(contract))
					AddServiceContractAsset(contract, asset);
			}

		}


		public static decimal GetAssetItemCountForWorkItem(IWorkItem workItem, Asset asset) {
			ValidateEntity(asset, "asset");
			using (AssetProvider provider = new AssetProvider()) {
				return provider.GetAssetItemCountForWorkItem(workItem, asset);
			}
		}

	}

}
