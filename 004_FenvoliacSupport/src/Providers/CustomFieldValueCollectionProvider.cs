/*
 * Loads every custom field value attached to one incident, configuration item, asset or change. It
 * filters that container type's value table on its relation column, then reuses the inherited
 * LoadCollection.
 */
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Data.Access;
namespace Fenvolia.cSupport.Providers
{
	internal class CustomFieldValueCollectionProvider : CustomFieldValueProvider
	{
		internal CustomFieldValueCollection Get(ICustomFieldContainer customFieldContainer, CustomFieldValueLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			ValidateEntity(customFieldContainer as EntityBase, "customFieldContainer");

			CustomFieldCollectionTypes collectionType = DataDefinitions.ResolveCollectionType(customFieldContainer);

			EntityQuery query = new EntityQuery();
			// For an Incident with identifier 42, the filter is INCIDENT_CUSTOM_FIELDS.ID_INCIDENT
			// = 42.
			query.CustomWhereCondition = string.Format("{0}.{1} = {2}", DataDefinitions.ResolveTableName(collectionType), DataDefinitions.ResolveContainerIdentifierColumnName(collectionType), customFieldContainer.Identifier.ToString());

			return this.LoadCollection(collectionType, loadSpan, query);
		}
	}
}
