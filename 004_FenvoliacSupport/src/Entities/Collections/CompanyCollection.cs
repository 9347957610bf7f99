/*
 * A typed entity list of Company items, with conversions to and from API Company lists that cast
 * each element in order.
 */
using System.Collections.Generic;
using Fenvolia.cSupport.Api.Entities;

namespace Fenvolia.cSupport.Entities.Collections {
    public class CompanyCollection : EntityList<Company, LoadSpans.CompanyLoadSpan> {
        public CompanyCollection() {}

        #region Api Support

        /// <summary>
        /// Keeps the input order. An empty list gives an empty collection.
        /// </summary>
        public static CompanyCollection ConvertFromApiList(List<Api.Entities.Company> apiCompanyList) {
            CompanyCollection companyCollection = new CompanyCollection();
            foreach (Api.Entities.Company apiCompany in apiCompanyList) {
                companyCollection.Add((Company)apiCompany);
            }
            return companyCollection;
        }

        /// <summary>
        /// Returns a new List with one cast API Company per entity, in collection order.
        /// </summary>
        public static List<Api.Entities.Company> ConvertToApiList(CompanyCollection CompanyCollection) {
            List<Api.Entities.Company> apiCompanyList = new List<Api.Entities.Company>();
            foreach (Company Company in CompanyCollection) {
                apiCompanyList.Add((Api.Entities.Company)Company);
            }
            return apiCompanyList;
        }

        #endregion
    }
}
