using System.Collections.Generic;
using Fenvolia.cSupport.Entities.LoadSpans;
using ApiEntities = Fenvolia.cSupport.Api.Entities;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the CustomFieldDefinition object.
	/// </summary>
	public class CustomFieldDefinitionCollection : EntityList<CustomFieldDefinition, CustomFieldDefinitionLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public CustomFieldDefinitionCollection()
        {
        }

        /// <summary>
        /// Converts a CustomFieldDefinition collection to a List of Api.Entities.CustomFieldDefinition objects, through the
        /// explicit conversion of each entity, in the same order.
        /// </summary>
        public static List<ApiEntities.CustomFieldDefinition> ConvertToApiList(CustomFieldDefinitionCollection customFieldDefinitionCollection)
        {
            List<ApiEntities.CustomFieldDefinition> c = new List<ApiEntities.CustomFieldDefinition>();

            foreach (CustomFieldDefinition obj in customFieldDefinitionCollection)
            {
                c.Add((ApiEntities.CustomFieldDefinition)obj);
            }

            return c;
        }
	}
}
