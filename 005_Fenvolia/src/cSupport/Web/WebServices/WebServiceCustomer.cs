/*
 * Loads one customer's contact details into public fields from the first row the customer proxy
 * returns for an id. When that row carries a positive company id, it looks up the company name
 * through CompanyService. Each column is read in its own try block, so a null or mistyped column
 * leaves just that field null. CustomerLogin and CustomerPassword are never assigned here.
 */
using System.Data;
using System.Web.Services;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.WebServices
{
    [WebService(Namespace="http://webservices.fenvolia.com")]
    public class WebServiceCustomer
    {

        #region Members
        public int Id;
        public string CustomerGivenName;
        public string CustomerFamilyName;
        public string CustomerCompanyName;
        public string CustomerLocation;
        public string CustomerPhone;
        public string CustomerEmail;
        public string CustomerLogin;
        public string CustomerPassword;
        public string CustomerDepartment;
        #endregion
        #region Constructors
        public WebServiceCustomer() { }
        public WebServiceCustomer(int id)
        {
            using (CustomerProxyService customerProxyService = new CustomerProxyService())
            {
                DataSet customerData = customerProxyService.GetCustomerByID(id.ToString());

                // With no row returned, the constructor exits before anything is set, so even Id
                // stays 0.
                if (customerData.Tables == null ||
                customerData.Tables.Count < 1 ||
                customerData.Tables[0].Rows == null ||
                customerData.Tables[0].Rows.Count < 1)
                    return;

                //Initialize properties
                DataRow customer = customerData.Tables[0].Rows[0];

                this.Id = id;
                try { CustomerGivenName = (string)customer["FNAME"]; }
                catch { }

                try { CustomerFamilyName = (string)customer["LNAME"]; }
                catch { }

                // Holds the row's ID_COMPANY despite its name; it stays 0 when that column is
                // null, which skips the company lookup below.
                int customerId = 0;
                try { customerId = (int)customer["ID_COMPANY"]; }
                catch { }

                if (customerId > 0)
                {
                    // Only Name is switched on in the span. This lookup has no try block, so an
                    // exception from CompanyService.Get leaves the constructor and the remaining
                    // fields stay unset.
                    CompanyLoadSpan companyLoadSpan = new CompanyLoadSpan(false);
                    companyLoadSpan.Name.Load = true;

                    CustomerCompanyName = CompanyService.Get(customerId, companyLoadSpan).Name;
                }

                try { CustomerLocation = (string)customer["LOCATION"]; }
                catch { }

                try { CustomerPhone = (string)customer["PHONE"]; }
                catch { }

                try { CustomerEmail = (string)customer["EMAIL"]; }
                catch { }

                try { CustomerDepartment = (string)customer["DEPT"]; }
                catch { }
            }
        }
        #endregion
    }
}
