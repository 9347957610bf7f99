namespace Fenvolia.cSupport.Web.ObjectDataSources
{
    using System.Collections.Generic;
    using Fenvolia.cSupport.ReportingService;
    using Fenvolia.cSupport.Services;

    /// <summary>
    /// One entry (folder, report, data source ...) of the Reporting Services catalog, as the report
    /// pages list them: the object data source over SqlReportingService's ListChildren.
    /// </summary>
    public class CatalogItem
    {
        private readonly string _path;
        private readonly ItemTypeEnum _type;

        public CatalogItem(string path, ItemTypeEnum type)
        {
            _path = path;
            _type = type;
        }

        /// <summary>The full path of the entry in the catalog, for example "/c.Support/Reports/Incidents".</summary>
        public string Path
        {
            get { return _path; }
        }

        /// <summary>The kind of entry.</summary>
        public ItemTypeEnum Type
        {
            get { return _type; }
        }

        /// <summary>
        /// The entries directly under a folder of the catalog (not recursive), sorted by the sort
        /// expression ("Path", "Path DESC" ...; empty keeps the server's order).
        /// </summary>
        /// <param name="folderPath">The folder, for example "/c.Support/Reports".</param>
        /// <param name="sortExpression">A property of CatalogItem, optionally followed by " DESC".</param>
        public static List<CatalogItem> Get(string folderPath, string sortExpression)
        {
            List<CatalogItem> items = new List<CatalogItem>();
            Fenvolia.cSupport.ReportingService.CatalogItem[] children = SqlReportingService.WebService.ListChildren(folderPath, false);
            if (children != null)
            {
                foreach (Fenvolia.cSupport.ReportingService.CatalogItem child in children)
                {
                    items.Add(new CatalogItem(child.Path, child.Type));
                }
            }

            Utilities<CatalogItem>.Sort(sortExpression ?? string.Empty, items);
            return items;
        }
    }
}
