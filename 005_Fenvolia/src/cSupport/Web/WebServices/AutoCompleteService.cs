/*
 * Web service method that feeds a combo box's on-demand loading with query subfolder names
 * matching the typed text. Each call fetches folders for the current item count and text, plus the
 * total match count. Every folder becomes an item whose text and value are both the folder name.
 * The end-of-items flag and the status message are derived from the total.
 */
using System;
using Telerik.Web.UI;
using Fenvolia.cSupport.Services;
using System.Collections.Generic;
using System.Web.Services;
using System.Web.Script.Services;

namespace Fenvolia.cSupport.Web.WebServices
{
    [WebService(Namespace = "http://webservices.fenvolia.com", Description = "Web Service for auto complete controls.")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.Web.Script.Services.ScriptService]
    public class AutoCompleteService : System.Web.Services.WebService
    {
        [WebMethod]
        public RadComboBoxData GetQuerySubfolders(RadComboBoxContext context)
        {
            RadComboBoxData result = new RadComboBoxData();
            List<RadComboBoxItemData> items = new List<RadComboBoxItemData>();

            List<string> folders = QueryCollectionService.GetDistinctSubfolders(context.NumberOfItems, context.Text);
            int foldersCount = QueryCollectionService.GetDistinctSubfoldersCount(context.Text);
            foreach (string folder in folders)
            {
                RadComboBoxItemData itemData = new RadComboBoxItemData();
                itemData.Text = itemData.Value = folder;
                items.Add(itemData);
            }

            // With 25 matches, a first request with NumberOfItems 0 gives offset 10 and "Items
            // 1-10 out of 25". At NumberOfItems 20 the offset is capped at 25 and EndOfItems
            // becomes true. With no matches the offset is 0, equal to the total, so EndOfItems is
            // true and the message is "No results".
            int itemOffset = Math.Min(context.NumberOfItems + 10, foldersCount);

            result.EndOfItems = itemOffset == foldersCount;
            result.Message = foldersCount > 0 ? string.Format("Items <b>1</b>-<b>{0}</b> out of <b>{1}</b>", itemOffset,
                foldersCount) : "No results";
            result.Items = items.ToArray();

            return result;
        }
    }
}
