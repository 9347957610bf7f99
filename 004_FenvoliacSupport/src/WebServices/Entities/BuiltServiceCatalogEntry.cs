/*
 * Web-service form of a built service catalog entry: it adds client-side fields to the generated
 * base and an explicit conversion from the domain entity. The conversion copies scalar fields,
 * then copies each related object or collection only when the entity's load span marks it as
 * loaded. Related entries are converted recursively through the same operator. The conversion does
 * not fill the extra lists and flags declared here; SetServiceCatalogEntryDependencies fills the
 * dependency list from a colon-separated id string.
 */
using System;
using System.Collections.Generic;

using Fenvolia.cSupport.WebServices.Entities.Collections;
using Fenvolia.cSupport.WebServices.Entities.Generated;
using Fenvolia.cSupport.WebServices.Entities;

namespace Fenvolia.cSupport.WebServices.Entities
{
    public class BuiltServiceCatalogEntry : BuiltServiceCatalogEntryBase
    {
        /// <summary>
        /// Starts as an empty list, so callers can add items without a null check unless the setter
        /// replaces it.
        /// </summary>
        private  List<ServiceCatalogEntry.ServiceCatalogEntryProduct> _serviceCatalogEntryProducts = new List<ServiceCatalogEntry.ServiceCatalogEntryProduct>();
        public List<ServiceCatalogEntry.ServiceCatalogEntryProduct> ServiceCatalogEntryProducts { 
            get { return this._serviceCatalogEntryProducts; } 
            set { this._serviceCatalogEntryProducts = value; }
        }
        /// <summary>
        /// This flag, IsPurchase and the two identifiers below keep their defaults after the
        /// explicit conversion, which does not set them.
        /// </summary>
        private bool _isChange;
        public bool IsChange
        {
            get { return this._isChange; }
            set { this._isChange = value; }
        }

        private bool _isPurchase;
        public bool IsPurchase
        {
            get { return this._isPurchase; }
            set { this._isPurchase = value; }
        }
        private int _templateIdentifier;
        public int TemplateIdentifier
        {
            get { return this._templateIdentifier; }
            set { this._templateIdentifier = value; }
        }

        private int _serviceCatalogEntryIdentifier;
        public int ServiceCatalogEntryIdentifier
        {
            get { return _serviceCatalogEntryIdentifier; }
            set { this._serviceCatalogEntryIdentifier = value; }
        }
        /// <summary>
        /// Holds stub entries; SetServiceCatalogEntryDependencies appends here without clearing
        /// earlier items.
        /// </summary>
        private List<ServiceCatalogEntry> _serviceCatalogEntryDependencies = new List<ServiceCatalogEntry>();
        public List<ServiceCatalogEntry> ServiceCatalogEntryDependencies
        {
            get { return this._serviceCatalogEntryDependencies; }
            set { this._serviceCatalogEntryDependencies = value; }
        }
        /// <summary>
        /// Example: "4:7" adds two entries whose only set field is Identifier, 4 and 7. Null or
        /// empty input adds nothing. An empty or non-numeric piece, as in "4::7", makes int.Parse
        /// throw FormatException after the earlier pieces were already added.
        /// </summary>
        public void SetServiceCatalogEntryDependencies(string ids)
        {
            if (!string.IsNullOrEmpty(ids))
            {
                string[] tempIds = ids.Split(":".ToCharArray());
                Fenvolia.cSupport.Entities.LoadSpans.ServiceCatalogEntryLoadSpan caloadspan = new Fenvolia.cSupport.Entities.LoadSpans.ServiceCatalogEntryLoadSpan();
                foreach (string identifier in tempIds)
                {
                    ServiceCatalogEntry entry = new ServiceCatalogEntry();
                    entry.Identifier = int.Parse(identifier);
                    this.ServiceCatalogEntryDependencies.Add(entry);
                }
            }
        }
        /// <summary>
        /// Scalar fields are copied unconditionally, so a null source entity throws on the first
        /// read.
        /// </summary>
        public static explicit operator BuiltServiceCatalogEntry(Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry builtServiceCatalogEntryEntity)
        {
            BuiltServiceCatalogEntry builtServiceCatalogEntry = new BuiltServiceCatalogEntry();
            builtServiceCatalogEntry.Identifier = builtServiceCatalogEntryEntity.Identifier;
            builtServiceCatalogEntry.Name = builtServiceCatalogEntryEntity.Name;
            builtServiceCatalogEntry.AssociatedCost = builtServiceCatalogEntryEntity.AssociatedCost;
            builtServiceCatalogEntry.IsPlaceHolder = builtServiceCatalogEntryEntity.IsPlaceHolder;
            builtServiceCatalogEntry.SelectedTemplateProductIds = builtServiceCatalogEntryEntity.SelectedTemplateProductIds;
            builtServiceCatalogEntry.Link = builtServiceCatalogEntryEntity.Link;
            // A relation is copied only if its load span state is not NotLoaded and the related
            // entity is not new; otherwise the web field stays null.
            if (builtServiceCatalogEntryEntity.LoadSpan.Change.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded &&
                !builtServiceCatalogEntryEntity.Change.IsNew)
            {
                builtServiceCatalogEntry.Change = (Change)builtServiceCatalogEntryEntity.Change;
            }
            if (builtServiceCatalogEntryEntity.LoadSpan.Purchase.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded &&
                !builtServiceCatalogEntryEntity.Purchase.IsNew)
            {
                builtServiceCatalogEntry.Purchase = (Purchase)builtServiceCatalogEntryEntity.Purchase;
            }
            if (builtServiceCatalogEntryEntity.LoadSpan.ServiceCatalog.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded &&
                !builtServiceCatalogEntryEntity.ServiceCatalog.IsNew)
            {
                builtServiceCatalogEntry.ServiceCatalog = (ServiceCatalog)builtServiceCatalogEntryEntity.ServiceCatalog;
            }
            if (builtServiceCatalogEntryEntity.LoadSpan.Parent.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded &&
                !builtServiceCatalogEntryEntity.Parent.IsNew)
            {
                // The parent goes through this same operator, so the parent's own loaded relations
                // are converted as well.
                builtServiceCatalogEntry.Parent = (BuiltServiceCatalogEntry)builtServiceCatalogEntryEntity.Parent;
            }
            if (builtServiceCatalogEntryEntity.LoadSpan.ConfigurationItem.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded &&
                !builtServiceCatalogEntryEntity.ConfigurationItem.IsNew)
            {
                builtServiceCatalogEntry.ConfigurationItem = (ConfigurationItem)builtServiceCatalogEntryEntity.ConfigurationItem;
            }
            // The collection is created only when there is at least one item. A loaded but empty
            // relation therefore leaves Children null, the same as an unloaded one.
            if (builtServiceCatalogEntryEntity.LoadSpan.Children.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
            {
                if (builtServiceCatalogEntryEntity.Children.Count > 0)
                {
                    builtServiceCatalogEntry.Children = new BuiltServiceCatalogEntryCollection();
                }
                foreach (Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry childEntity in builtServiceCatalogEntryEntity.Children)
                {
                    builtServiceCatalogEntry.Children.Add((BuiltServiceCatalogEntry)childEntity);
                }
            }
            // Same rule as Children: Dependencies stays null unless at least one loaded item
            // exists.
            if (builtServiceCatalogEntryEntity.LoadSpan.Dependencies.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
            {
                if (builtServiceCatalogEntryEntity.Dependencies.Count > 0)
                {
                    builtServiceCatalogEntry.Dependencies = new BuiltServiceCatalogEntryCollection();
                }
                foreach (Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry dependencyEntity in builtServiceCatalogEntryEntity.Dependencies)
                {
                    builtServiceCatalogEntry.Dependencies.Add((BuiltServiceCatalogEntry)dependencyEntity);
                }
            }
            // Dependents follows the same null-unless-non-empty rule.
            if (builtServiceCatalogEntryEntity.LoadSpan.Dependents.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
            {
                if (builtServiceCatalogEntryEntity.Dependents.Count > 0)
                {
                    builtServiceCatalogEntry.Dependents = new BuiltServiceCatalogEntryCollection();
                }
                foreach (Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry dependentEntity in builtServiceCatalogEntryEntity.Dependents)
                {
                    builtServiceCatalogEntry.Dependents.Add((BuiltServiceCatalogEntry)dependentEntity);
                }
            }
            return builtServiceCatalogEntry;
        }
    }
}
