/*
 * A typed entity list of Acknowledgment items, with conversions to and from lists of the API
 * Acknowledgment type that apply the explicit casts to each element in order.
 */
using System.Collections.Generic;
using Fenvolia.cSupport.Api.Entities;

namespace Fenvolia.cSupport.Entities.Collections {
    public class AcknowledgmentCollection : EntityList<Acknowledgment, LoadSpans.AcknowledgmentLoadSpan> {
        public AcknowledgmentCollection() {}

        #region Api Support

        /// <summary>
        /// Builds a new collection that keeps the input order. An empty list gives an empty
        /// collection, and a null list throws as soon as foreach reads it.
        /// </summary>
        public static AcknowledgmentCollection ConvertFromApiList(List<Api.Entities.Acknowledgment> apiAcknowledgmentList) {
            AcknowledgmentCollection acknowledgmentCollection = new AcknowledgmentCollection();
            foreach (Api.Entities.Acknowledgment apiAcknowledgment in apiAcknowledgmentList) {
                acknowledgmentCollection.Add((Acknowledgment)apiAcknowledgment);
            }
            return acknowledgmentCollection;
        }

        /// <summary>
        /// Returns a new List with one cast API object per entity, in collection order.
        /// </summary>
        public static List<Api.Entities.Acknowledgment> ConvertToApiList(AcknowledgmentCollection AcknowledgmentCollection) {
            List<Api.Entities.Acknowledgment> apiAcknowledgmentList = new List<Api.Entities.Acknowledgment>();
            foreach (Acknowledgment Acknowledgment in AcknowledgmentCollection) {
                apiAcknowledgmentList.Add((Api.Entities.Acknowledgment)Acknowledgment);
            }
            return apiAcknowledgmentList;
        }

        #endregion
    }
}
