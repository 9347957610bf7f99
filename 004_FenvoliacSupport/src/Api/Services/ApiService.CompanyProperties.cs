/*
 * Turns one requested company property name into a load flag on a CompanyLoadSpan, so that only
 * the flagged company fields are requested when that span is later used. The helper keeps no state
 * of its own, so calling it again with the same name changes nothing further.
 */
using System.ServiceModel;
using System.DirectoryServices;


using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Api.Entities;

namespace Fenvolia.cSupport.Api.Services
{
    public partial class ApiService
    {
        #region Private Support Methods
        private void LoadCompanyProperty(CompanyLoadSpan loadspan, string propertyToLoad)
        {
            // Matching is exact and case-sensitive: "Name" sets the Name flag, while "name", an
            // unknown word or a dotted path such as "PrimaryContact.FirstName" matches no case and
            // leaves the span unchanged without raising an error.
            switch(propertyToLoad)
            {
                case "Name": loadspan.Name.Load = true; break;
                case "Number": loadspan.Number.Load = true; break;
                case "Phone": loadspan.Phone.Load = true; break;
                case "Location": loadspan.Location.Load = true; break;
                case "Industry": loadspan.Industry.Load = true; break;
                case "Region": loadspan.Region.Load = true; break;
                case "Comments": loadspan.Comments.Load = true; break;
                case "StreetAddress1": loadspan.StreetAddress1.Load = true; break;
                case "StreetAddress2": loadspan.StreetAddress2.Load = true; break;
                case "StreetAddress3": loadspan.StreetAddress3.Load = true; break;
                case "StreetAddressCity": loadspan.StreetAddressCity.Load = true; break;
                case "StreetAddressState": loadspan.StreetAddressState.Load = true; break;
                case "StreetAddressPostalCode": loadspan.StreetAddressPostalCode.Load = true; break;
                case "StreetAddressCountry": loadspan.StreetAddressCountry.Load = true; break;
                case "PrimaryContact": loadspan.PrimaryContact.Load = true; break;
                case "PrimaryGroup": loadspan.PrimaryGroup.Load = true; break;
            }
        }
        #endregion Private Support Methods
    }
}
