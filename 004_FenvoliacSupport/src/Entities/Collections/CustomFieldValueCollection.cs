using System.Collections.Generic;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the CustomFieldValue object.
	/// </summary>
	public class CustomFieldValueCollection : EntityList<CustomFieldValue, CustomFieldValueLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public CustomFieldValueCollection()
        {
        }

        /// <summary>
        /// Builds a new collection of the API's custom field values in input order, each through
        /// CustomFieldValue's explicit conversion. A null list throws.
        /// </summary>
        public static CustomFieldValueCollection ConvertFromApiList(List<Api.Entities.CustomFieldValue> apiCustomFieldValueList)
        {
            CustomFieldValueCollection customFieldValueCollection = new CustomFieldValueCollection();

            foreach (Api.Entities.CustomFieldValue apiCustomFieldValue in apiCustomFieldValueList)
            {
                customFieldValueCollection.Add((CustomFieldValue)apiCustomFieldValue);
            }

            return customFieldValueCollection;
        }

        /// <summary>
        /// Builds the API's list of custom field values in collection order, each through the API
        /// type's explicit conversion.
        /// </summary>
        public static List<Api.Entities.CustomFieldValue> ConvertToApiList(CustomFieldValueCollection customFieldValueCollection)
        {
            List<Api.Entities.CustomFieldValue> apiCustomFieldValueList = new List<Api.Entities.CustomFieldValue>();

            foreach (CustomFieldValue customFieldValue in customFieldValueCollection)
            {
                apiCustomFieldValueList.Add((Api.Entities.CustomFieldValue)customFieldValue);
            }

            return apiCustomFieldValueList;
        }
	}
}
