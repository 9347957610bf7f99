/*
 * A typed entity list of CustomerWorkHistory items, paired with their load span type. It converts
 * to and from lists of the API CustomerWorkHistory type by applying the explicit cast to every
 * element and keeping the order.
 */
using System.Collections.Generic;
using Fenvolia.cSupport.Api.Entities;

namespace Fenvolia.cSupport.Entities.Collections {
    public class CustomerWorkHistoryCollection : EntityList<CustomerWorkHistory, LoadSpans.CustomerWorkHistoryLoadSpan> {
        public CustomerWorkHistoryCollection() {}

        #region Api Support

        /// <summary>
        /// Creates a new collection and adds each converted item in input order. An empty list
        /// gives an empty collection, and a null list throws when foreach reads it.
        /// </summary>
        public static CustomerWorkHistoryCollection ConvertFromApiList(List<Api.Entities.CustomerWorkHistory> apiCustomerWorkHistoryList) {
            CustomerWorkHistoryCollection customerWorkHistoryCollection = new CustomerWorkHistoryCollection();
            foreach (Api.Entities.CustomerWorkHistory apiCustomerWorkHistory in apiCustomerWorkHistoryList) {
                customerWorkHistoryCollection.Add((CustomerWorkHistory)apiCustomerWorkHistory);
            }
            return customerWorkHistoryCollection;
        }

        /// <summary>
        /// Returns a new List holding one cast API object per entity in the collection, in the same
        /// order. The collection itself is left unchanged.
        /// </summary>
        public static List<Api.Entities.CustomerWorkHistory> ConvertToApiList(CustomerWorkHistoryCollection CustomerWorkHistoryCollection) {
            List<Api.Entities.CustomerWorkHistory> apiCustomerWorkHistoryList = new List<Api.Entities.CustomerWorkHistory>();
            foreach (CustomerWorkHistory CustomerWorkHistory in CustomerWorkHistoryCollection) {
                apiCustomerWorkHistoryList.Add((Api.Entities.CustomerWorkHistory)CustomerWorkHistory);
            }
            return apiCustomerWorkHistoryList;
        }

        #endregion
    }
}
