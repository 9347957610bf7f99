/*
 * Serves companies through the API. The getters build a CompanyLoadSpan from property names and
 * fetch either one company or a queried collection. The count passes the query straight to the
 * collection service, and SaveCompany writes a company and returns its identifier. The load-span
 * builder sets direct fields itself and sends dotted PrimaryContact and PrimaryGroup names to the
 * customer and group builders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvolia.cSupport.Api.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Data.Access;
using Fenvolia;
using Fenvolia.cSupport.Api;
using Fenvolia.cSupport.Data.Proxy;
using Company = Fenvolia.cSupport.Api.Entities.Company;

namespace Fenvolia.cSupport.Api.Services
{
    public partial class ApiService
    {
        #region GetCompany
        public Company GetCompany(int identifier, List<string> propertiesToLoad)
        {
            CompanyLoadSpan loadspan = new CompanyLoadSpan();
            this.BuildCompanyLoadSpan(loadspan, propertiesToLoad);

            // The cast converts the service's business entity into the API Company.
            return (Company)CompanyService.Get(identifier, loadspan);
        }
        #endregion

        #region GetCompanyCollection
        public List<Company> GetCompanyCollection(EntityQuery query, List<string> propertiesToLoad)
        {
            CompanyLoadSpan loadspan = new CompanyLoadSpan();
            this.BuildCompanyLoadSpan(loadspan, propertiesToLoad);

            return CompanyCollection.ConvertToApiList
                (CompanyCollectionService.Get(query, loadspan));
        }
        #endregion

        #region GetCompanyCollectionCount
        public int GetCompanyCollectionCount(EntityQuery query)
        {
            // No load span is built; only the query decides the count.
            return CompanyCollectionService.GetCount(query);
        }
        #endregion

        #region SaveCompany
        public int SaveCompany(Company company)
        {
            // needed for the other calls within this operation.
            Fenvolia.cSupport.Entities.Company buisObj = (Fenvolia.cSupport.Entities.Company)company;

            // A fresh Guid is assigned only to new companies, so saving an existing company keeps
            // its Guid.
            if (buisObj.IsNew)
            {
                buisObj.Guid = Guid.NewGuid();
            }
            
            CompanyService.Save(buisObj);

            // Identifier is read after Save, so for a new company it holds whatever value the
            // service left on the object.
            return buisObj.Identifier;
        }
        #endregion

        #region BuildCompanyLoadSpan
        public void BuildCompanyLoadSpan(CompanyLoadSpan loadspan, List<string> propertiesToLoad)
        {
            // "ALL" sets all sixteen direct flags, including the PrimaryContact and PrimaryGroup
            // references. Dotted names are still processed by the two passes below.
            if (propertiesToLoad.Contains("ALL"))
            {
                this.LoadCompanyProperty(loadspan, "Name");
                this.LoadCompanyProperty(loadspan, "Number");
                this.LoadCompanyProperty(loadspan, "Phone");
                this.LoadCompanyProperty(loadspan, "Location");
                this.LoadCompanyProperty(loadspan, "Industry");
                this.LoadCompanyProperty(loadspan, "Region");
                this.LoadCompanyProperty(loadspan, "Comments");
                this.LoadCompanyProperty(loadspan, "StreetAddress1");
                this.LoadCompanyProperty(loadspan, "StreetAddress2");
                this.LoadCompanyProperty(loadspan, "StreetAddress3");
                this.LoadCompanyProperty(loadspan, "StreetAddressCity");
                this.LoadCompanyProperty(loadspan, "StreetAddressState");
                this.LoadCompanyProperty(loadspan, "StreetAddressPostalCode");
                this.LoadCompanyProperty(loadspan, "StreetAddressCountry");
                this.LoadCompanyProperty(loadspan, "PrimaryContact");
                this.LoadCompanyProperty(loadspan, "PrimaryGroup");
            }
            else
            {
                foreach (string p in propertiesToLoad)
                {
                    this.LoadCompanyProperty(loadspan, p);
                }
            }
            #region PrimaryContact

            List<string> primaryContactProperties = new List<string>();

            // "PrimaryContact.Name" contributes "Name", and any deeper path after the first dot is
            // kept. The customer builder runs only if at least one such name exists.
            foreach (string p in propertiesToLoad)
            {
                if (p.StartsWith("PrimaryContact."))
                {
                    primaryContactProperties.Add(p.Substring(p.IndexOf(".") + 1));
                }               
            }

            if (primaryContactProperties.Count > 0)
            {
                BuildCustomerLoadSpan(loadspan.PrimaryContact, primaryContactProperties);
            }
            #endregion
            #region PrimaryGroup

            List<string> primaryGroupProperties = new List<string>();

            // PrimaryGroup uses the same split: "PrimaryGroup.Name" becomes "Name" for the group
            // builder. The trailing dot keeps the plain "PrimaryGroup" name out of this list.
            foreach (string p in propertiesToLoad)
            {
                if (p.StartsWith("PrimaryGroup."))
                {
                    primaryGroupProperties.Add(p.Substring(p.IndexOf(".") + 1));
                }
            }

            if (primaryGroupProperties.Count > 0)
            {
                BuildGroupLoadSpan(loadspan.PrimaryGroup, primaryGroupProperties);
            }
            #endregion

        }
        #endregion
    }
}
