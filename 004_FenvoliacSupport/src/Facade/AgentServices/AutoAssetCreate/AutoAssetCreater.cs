/*
 * Creates asset records from inventory scan results. Execute takes a template asset and
 * serial-number flag, or reads both from agent configuration, and hands them to
 * AutoAssetCreateHandler.Create. Create loads the template's owners, type and location. It then
 * passes the inventory asset IDs known to the asset proxy to the scan proxy to get a filtered list
 * of scans, and creates one new asset per scan it does not skip. A scan whose Guid matches a scan
 * definition may take that definition's asset as its template and its serial-number setting, or
 * may be skipped. Each new asset is saved under a unique name and gets custom field values and an
 * audit history entry.
 */
using System;
using System.Linq;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.Exceptions;
using System.Data;
using Fenvolia.cSupport.Services;


namespace Fenvolia.cSupport.Facade.AgentServices.AutoAssetCreate
{
	public class AutoAssetCreater
	{
        /// <summary>
        /// Overload that takes the template asset ID and serial-number flag explicitly.
        /// </summary>
        public static void Execute(int assetTemplateID, Boolean populateSerialNumber)
		{
		    AutoAssetCreateHandler autoAssetCreateHandler = new AutoAssetCreateHandler();
            autoAssetCreateHandler.Create(assetTemplateID,populateSerialNumber);
		}

        public static void Execute()
        {
            AutoAssetCreateHandler autoAssetCreateHandler = new AutoAssetCreateHandler();
            autoAssetCreateHandler.Create(Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Agent.AutoAssetCreateTemplateID, Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Agent.AutoAssetCreatePopulateSerialNumber);
        }
	}
	
    public class AutoAssetCreateHandler
	{
		public void Create(int assetTemplateID,Boolean populateSerialNumber)
		{
            string[] strInvAssetIDs;
            InventoryScanDefinitionLoadSpan ispGuidLookup = null;
            // Only owners, type and location are loaded, since those are the fields copied into
            // each new asset.
            AssetLoadSpan loadSpan = new AssetLoadSpan(false);            
            loadSpan.Owners.Load = true;
            loadSpan.Type.Load = true;
            loadSpan.Location.Load = true;
            Asset asset = AssetService.Get(assetTemplateID, loadSpan);

            using (AssetProxyService proxy = new AssetProxyService())
            {
                strInvAssetIDs = proxy.GetAllInventoryAssetsIds();
            }

            Fenvolia.cAsset.Data.Proxy.InventoryScanStubCollection stubs;
            using (Fenvolia.cAsset.Data.Proxy.InventoryScanProxyService inventoryProxy = new Fenvolia.cAsset.Data.Proxy.InventoryScanProxyService())
            {
                stubs = inventoryProxy.GetFilteredScans(strInvAssetIDs);
            }
                
            using (CustomFieldProxyService fieldProxy = new CustomFieldProxyService())
            {
                using (HistoryProxyService historyProxy = new HistoryProxyService())
                {
                    ispGuidLookup = new InventoryScanDefinitionLoadSpan(false);
                    ispGuidLookup.Asset.Owners.Load = true;
                    ispGuidLookup.Asset.Type.Load = true;
                    ispGuidLookup.Asset.Location.Load = true;
                    ispGuidLookup.PopulateAssetSerialNumber.Load = true;
                    ispGuidLookup.EnableAutoAssetCreate.Load = true;

                    // asset and populateSerialNumber are overwritten when a scan matches a
                    // definition and are not reset afterwards. A later scan without a match
                    // therefore uses the last matched definition's values rather than the original
                    // template.
                    foreach (Fenvolia.cAsset.Data.Proxy.InventoryScanStub stub in stubs)
                    {                            
                        // Scans with an empty Guid skip the lookup and are always created, even
                        // when auto create is disabled in configuration.
                        if (stub.Guid != Guid.Empty)
                        {
                            InventoryScanDefinitionCollection colISPGuidLookup = InventoryScanDefinitionCollectionService.Get(
                                new EntityQuery
                                {
                                    SearchFilters =
                                    {
                                        new EntityQuery.SearchFilterCriteria("Guid", EntityQuery.SearchFilterCondition.Is, stub.Guid.ToString())
                                    }
                                }, ispGuidLookup);

                            // With a matching definition, its EnableAutoAssetCreate decides; with
                            // no match, the global AutoAssetCreateEnabled setting decides.
                            if (colISPGuidLookup.Count > 0)
                            {
                                asset = colISPGuidLookup[0].Asset;
                                populateSerialNumber = colISPGuidLookup[0].PopulateAssetSerialNumber;

                                if (colISPGuidLookup[0].EnableAutoAssetCreate == false)
                                    continue;
                            }
                            else
                            {
                                if (SysConfig.Agent.AutoAssetCreateEnabled == false)
                                    continue;
                            }
                        }

                        // Name, inventory ID, manufacturer and model come from the scan; owners,
                        // type and location come from the template; the tag number is cleared.
                        Asset newAsset = new Asset();
                        newAsset.Guid = Guid.NewGuid();
                        newAsset.Name = stub.ComputerName;
                        newAsset.Source = AssetSource.InventoryAgent;
                        newAsset.Owners.Merge(asset.Owners);
                        newAsset.Type = new AssetType(asset.Type.Identifier);
                        newAsset.InventoryAssetID = stub.Identifier;
                        newAsset.Manufacturer = stub.Manufacturer;
                        newAsset.Model = stub.Model;                            
                        newAsset.Location = asset.Location;
                        if (populateSerialNumber == true)
                        {
                            newAsset.SerialNumber = stub.SerialNumber;
                        }
                        newAsset.TagNumber = string.Empty;

                        // The flag becomes true only after a DuplicateEntryException, which makes
                        // the loop retry under a numbered name. For example, if PC1 is taken, the
                        // loop tries PC1 (1), then PC1 (2), until a save goes through. Any other
                        // exception ends Create.
                        bool saveSucceeded = false;
                        string rootName = newAsset.Name;
                        int tryCount = 0;
                        do
                        {
                            try
                            {
                                AssetService.Save(newAsset, true, false);
                                saveSucceeded = false;
                            }
                            catch (DuplicateEntryException)
                            {
                                tryCount++;
                                saveSucceeded = true;
                                newAsset.Name = string.Format("{0} ({1})", rootName, tryCount);
                            }
                        } while (saveSucceeded);                            

                        DataSet dsFieldValues;
                        // Custom field values are read from the template ID in agent configuration
                        // and written onto the new asset.
                        dsFieldValues = fieldProxy.GetCustomFieldValues(Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Agent.AutoAssetCreateTemplateID.ToString(), CustomCollectionType.ASSETS);

                        fieldProxy.UpdateCustomFieldValues(newAsset.Identifier.ToString(), CustomCollectionType.ASSETS, dsFieldValues);


                        // The audit entry uses representative 0 as its owner and puts the creation
                        // time into its text.
                        AssetAuditHistory history = new AssetAuditHistory(0,new AssetAuditHistoryLoadSpan(true));
                        history.CreatedDate = DateTime.Now;
                        history.Asset = new Asset(newAsset.Identifier);
                        history.Owner = new SupportRepresentative(0, new SupportRepresentativeLoadSpan(true));
                        history.Entry = "This asset was created by the Auto Asset Create from Inventory Scan Agent on: " + history.CreatedDate.ToString();

                        AssetAuditHistoryService.Save(history);                            
                    }
                }
            }
		}
	}
}
