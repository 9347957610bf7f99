using System.Collections.Generic;
using Fenvolia.cSupport.Entities.LoadSpans;
using ApiEntities = Fenvolia.cSupport.Api.Entities;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the CustomChangeType object.
	/// </summary>
	public class CustomChangeTypeCollection : EntityList<CustomChangeType, CustomChangeTypeLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public CustomChangeTypeCollection()
        {
        }

        /// <summary>
        /// Converts a CustomChangeType collection to a List of Api.Entities.CustomChangeType objects, through the
        /// explicit conversion of each entity, in the same order.
        /// </summary>
        public static List<ApiEntities.CustomChangeType> ConvertToApiList(CustomChangeTypeCollection customChangeTypeCollection)
        {
            List<ApiEntities.CustomChangeType> c = new List<ApiEntities.CustomChangeType>();

            foreach (CustomChangeType obj in customChangeTypeCollection)
            {
                c.Add((ApiEntities.CustomChangeType)obj);
            }

            return c;
        }
	}
}
