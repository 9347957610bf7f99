/*
 * Exposes customer reads, counts and saves through the API. Reads turn the caller's property names
 * into a CustomerLoadSpan, pass it with the identifier or query to CustomerService or
 * CustomerCollectionService, and convert the result to API types. The span builder flags top-level
 * fields through a private switch and hands dotted names such as "Company.Name" to the builders
 * for the company, group and avatar image spans. Saving converts the API customer to the domain
 * entity, gives new customers a fresh Guid, and returns the identifier after the save.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Api.Entities;

namespace Fenvolia.cSupport.Api.Services
{
    public partial class ApiService
    {
        #region Customer
        /// <summary>
        /// Get Customer By Identifier
        /// </summary>
        /// <param name="identifier">Identifier of Customer</param>
        /// <param name="propertiesToLoad">Propeties that need to be loaded</param>
        /// <returns>Customer</returns>
        public Fenvolia.cSupport.Api.Entities.Customer GetCustomer(int identifier, List<string> propertiesToLoad)
        {
            // An empty propertiesToLoad list sets no load flags before the lookup.
            var loadspan = new CustomerLoadSpan();
            BuildCustomerLoadSpan(loadspan, propertiesToLoad);
            return (Fenvolia.cSupport.Api.Entities.Customer)CustomerService.Get(identifier, loadspan);
        }
        /// <summary>
        /// Get Customer Collection
        /// </summary>
        /// <param name="query">Entity Query</param>
        /// <param name="propertiesToLoad">Properties that need to be loaded</param>
        /// <returns>List of Customers</returns>
        public List<Fenvolia.cSupport.Api.Entities.Customer> GetCustomerCollection(EntityQuery query, List<string> propertiesToLoad)
        {
            var loadspan = new CustomerLoadSpan();
            BuildCustomerLoadSpan(loadspan, propertiesToLoad);
            return Fenvolia.cSupport.Entities.Collections.CustomerCollection.ConvertToApiList(CustomerCollectionService.Get(query, loadspan));
        }
        /// <summary>
        /// Get Customer Collection Count
        /// </summary>
        /// <param name="query">Query</param>
        /// <returns>Query Count</returns>
        public int GetCustomerCollectionCount(EntityQuery query)
        {
            // Counting uses only the query; property names and spans play no part.
            return CustomerCollectionService.GetCount(query);
        }

        /// <summary>
        /// Save Customer
        /// </summary>
        /// <param name="customer">Customer to be Saved</param>
        /// <returns>Identifier of the saved Customer</returns>
        public Int32 SaveCustomer(Fenvolia.cSupport.Api.Entities.Customer customer)
        {
            Fenvolia.cSupport.Entities.Customer savedCustomer = (Fenvolia.cSupport.Entities.Customer)customer;

            // Only a customer that the converted entity reports as new gets a freshly generated
            // Guid. Existing customers keep whatever Guid the conversion produced.
            if (savedCustomer.IsNew)
            {
                savedCustomer.Guid = Guid.NewGuid();
            }
            // Save receives the domain entity, including any Guid assigned above.
            CustomerService.Save(savedCustomer);
            // The Identifier is read from the domain entity after Save, so for a new customer the
            // caller receives the value the save left on that object.
            return savedCustomer.Identifier;
        }

        /// <summary>
        /// Build Customer LoadSpan
        /// </summary>
        /// <param name="loadspan">Customer loadspan</param>
        /// <param name="propertiesToLoad">List of properties to load</param>
        public void BuildCustomerLoadSpan(CustomerLoadSpan loadspan, List<string> propertiesToLoad)
        {
            // When "ALL" is present (matched exactly and case-sensitively), all 26 top-level
            // properties are flagged, including the four nested references, and other plain names
            // are not consulted. Dotted entries are still processed below.
            if (propertiesToLoad.Contains("ALL"))
            {
                LoadCustomerProperty(loadspan, "FirstName");
                LoadCustomerProperty(loadspan, "LastName");
                LoadCustomerProperty(loadspan, "EmailAddress");
                LoadCustomerProperty(loadspan, "CustomerID");
                LoadCustomerProperty(loadspan, "Location");
                LoadCustomerProperty(loadspan, "Department");
                LoadCustomerProperty(loadspan, "Phone");
                LoadCustomerProperty(loadspan, "Cellular");
                LoadCustomerProperty(loadspan, "Manager");
                LoadCustomerProperty(loadspan, "Title");
                LoadCustomerProperty(loadspan, "Comments");
                LoadCustomerProperty(loadspan, "Address1");
                LoadCustomerProperty(loadspan, "Address2");
                LoadCustomerProperty(loadspan, "Address3");
                LoadCustomerProperty(loadspan, "City");
                LoadCustomerProperty(loadspan, "AddressState");
                LoadCustomerProperty(loadspan, "PostalCode");
                LoadCustomerProperty(loadspan, "Country");
                LoadCustomerProperty(loadspan, "Login");
                LoadCustomerProperty(loadspan, "ApprovedToAccessEUD");
                LoadCustomerProperty(loadspan, "SecondaryLogin");
                LoadCustomerProperty(loadspan, "Source");
                LoadCustomerProperty(loadspan, "Company");
                LoadCustomerProperty(loadspan, "PrimaryGroup");
                LoadCustomerProperty(loadspan, "Companies");
                LoadCustomerProperty(loadspan, "AvatarImage");
            }
            else
            {
                // Each name is matched on its own. For the list ["FirstName", "Company.Name"],
                // FirstName is flagged here, while "Company.Name" matches no case and is handled
                // only by the prefix loop.
                foreach (string propertyToLoad in propertiesToLoad)
                {
                    LoadCustomerProperty(loadspan, propertyToLoad);
                }
            }

            //"Company"
            List<string> companyProps = new List<string>();
            List<string> primaryGroupProps = new List<string>();
            List<string> avatarImageProps = new List<string>();
            List<string> companiesProps = new List<string>();
            // Every entry is tested against all four prefixes, and the prefixes do not overlap.
            // "Companies.Name" does not start with "Company." because the seventh character
            // differs, so it goes only to companiesProps.
            foreach (var prop in propertiesToLoad)
            {
                if (prop.StartsWith("Company."))
                {
                    // Cutting at the first dot turns "Company.PrimaryContact.FirstName" into
                    // "PrimaryContact.FirstName", so deeper paths reach the company span builder
                    // intact.
                    companyProps.Add(prop.Substring(prop.IndexOf(".") + 1));
                }
                if (prop.StartsWith("PrimaryGroup."))
                {
                    primaryGroupProps.Add(prop.Substring(prop.IndexOf(".") + 1));
                }
                if (prop.StartsWith("AvatarImage."))
                {
                    avatarImageProps.Add(prop.Substring(prop.IndexOf(".") + 1));
                }
                if (prop.StartsWith("Companies."))
                {
                    companiesProps.Add(prop.Substring(prop.IndexOf(".") + 1));
                }
            }
            // Each nested builder is called only when its list is non-empty; otherwise that nested
            // span is left untouched.
            if (companyProps.Count > 0)
            {
                BuildCompanyLoadSpan(loadspan.Company, companyProps);
            }
            if (primaryGroupProps.Count > 0)
            {
                BuildGroupLoadSpan(loadspan.PrimaryGroup, primaryGroupProps);
            }
            if (avatarImageProps.Count > 0)
            {
                BuildUserAvatarImageLoadSpan(loadspan.AvatarImage, avatarImageProps);
            }
            if (companiesProps.Count > 0)
            {
                // The Companies span is also passed to BuildCompanyLoadSpan, the same builder used
                // for Company, so both receive the same kind of stripped company property names.
                BuildCompanyLoadSpan(loadspan.Companies, companiesProps);
            }
        }
        #endregion Customer
        #region Private Support Methods
        private void LoadCustomerProperty(CustomerLoadSpan loadspan, string propertyToLoad)
        {
            // Names are matched exactly and case-sensitively. A name with no case, including any
            // dotted path, is ignored without error.
            switch (propertyToLoad)
            {
                case "FirstName": loadspan.FirstName.Load = true; break;
                case "LastName": loadspan.LastName.Load = true; break;
                case "EmailAddress": loadspan.EmailAddress.Load = true; break;
                case "CustomerID": loadspan.CustomerID.Load = true; break;
                case "Location": loadspan.Location.Load = true; break;
                case "Department": loadspan.Department.Load = true; break;
                case "Phone": loadspan.Phone.Load = true; break;
                case "Cellular": loadspan.Cellular.Load = true; break;
                case "Manager": loadspan.Manager.Load = true; break;
                case "Title": loadspan.Title.Load = true; break;
                case "Comments": loadspan.Comments.Load = true; break;
                case "Address1": loadspan.Address1.Load = true; break;
                case "Address2": loadspan.Address2.Load = true; break;
                case "Address3": loadspan.Address3.Load = true; break;
                case "City": loadspan.City.Load = true; break;
                case "AddressState": loadspan.AddressState.Load = true; break;
                case "PostalCode": loadspan.PostalCode.Load = true; break;
                case "Country": loadspan.Country.Load = true; break;
                case "Login": loadspan.Login.Load = true; break;
                case "ApprovedToAccessEUD": loadspan.ApprovedToAccessEUD.Load = true; break;
                case "SecondaryLogin": loadspan.SecondaryLogin.Load = true; break;
                case "Source": loadspan.Source.Load = true; break;
                case "Company": loadspan.Company.Load = true; break;
                case "PrimaryGroup": loadspan.PrimaryGroup.Load = true; break;
                case "AvatarImage": loadspan.AvatarImage.Load = true; break;
                case "Companies": loadspan.Companies.Load = true; break;
            }
        }
        #endregion Private Support Methods
    }
}
