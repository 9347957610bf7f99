/*
 * A typed entity list of Customer items, with conversions to and from API Customer lists that cast
 * each element in order.
 */
using System.Collections.Generic;
using Fenvolia.cSupport.Api.Entities;

namespace Fenvolia.cSupport.Entities.Collections {
    public class CustomerCollection : EntityList<Customer, LoadSpans.CustomerLoadSpan> {
        public CustomerCollection() {}

        #region Api Support

        /// <summary>
        /// Keeps the input order. An empty list gives an empty collection.
        /// </summary>
        public static CustomerCollection ConvertFromApiList(List<Api.Entities.Customer> apiCustomerList) {
            CustomerCollection customerCollection = new CustomerCollection();
            foreach (Api.Entities.Customer apiCustomer in apiCustomerList) {
                customerCollection.Add((Customer)apiCustomer);
            }
            return customerCollection;
        }

        /// <summary>
        /// Returns a new List with one cast API Customer per entity, in collection order.
        /// </summary>
        public static List<Api.Entities.Customer> ConvertToApiList(CustomerCollection CustomerCollection) {
            List<Api.Entities.Customer> apiCustomerList = new List<Api.Entities.Customer>();
            foreach (Customer Customer in CustomerCollection) {
                apiCustomerList.Add((Api.Entities.Customer)Customer);
            }
            return apiCustomerList;
        }

        #endregion
    }
}
