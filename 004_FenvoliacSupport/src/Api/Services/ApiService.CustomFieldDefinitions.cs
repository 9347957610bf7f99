using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.DirectoryServices;


using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Api.Entities;

namespace Fenvolia.cSupport.Api.Services
{
    public partial class ApiService
    {
        #region Custom Field Definition
        /// <summary>
        /// Get List of Custom Field Definitions by Collection Type
        /// </summary>
        /// <param name="collectionType">Type of Custom Field Collection</param>
        /// <param name="query">Entity Query</param>
        /// <param name="propertiesToLoad">List of properties that need to be loaded</param>
        /// <returns>List of Custom Field Definitions</returns>
        public List<Fenvolia.cSupport.Api.Entities.CustomFieldDefinition> GetCustomFieldDefinitionCollectionByType(Fenvolia.cSupport.Api.Entities.CustomFieldCollectionTypes collectionType, EntityQuery query, List<string> propertiesToLoad)
        {
            var loadspan = new CustomFieldDefinitionLoadSpan();
            BuildCustomFieldDefinitionLoadSpan(loadspan, propertiesToLoad);
            // The Int32 step maps the API collection type onto the internal enum by number, so
            // both enums must keep the same values.
            return Fenvolia.cSupport.Entities.Collections.CustomFieldDefinitionCollection.ConvertToApiList((CustomFieldDefinitionCollectionService.Get((Fenvolia.cSupport.Entities.CustomFieldCollectionTypes)(Int32)collectionType, query, loadspan)));
        }
        /// <summary>
        /// Get List of Custom Field Definitions By Collection Identifier
        /// </summary>
        /// <param name="collectionIdentifier">Identifier of Custom Field Collection</param>
        /// <param name="query">Entity Query</param>
        /// <param name="propertiesToLoad">List of properties that need to be loaded</param>
        /// <returns>List of Custom Field Definitions</returns>
        public List<Fenvolia.cSupport.Api.Entities.CustomFieldDefinition> GetCustomFieldDefinitionCollectionById(int collectionIdentifier, EntityQuery query, List<string> propertiesToLoad)
        {
            var loadspan = new CustomFieldDefinitionLoadSpan();
            BuildCustomFieldDefinitionLoadSpan(loadspan, propertiesToLoad);
            return Fenvolia.cSupport.Entities.Collections.CustomFieldDefinitionCollection.ConvertToApiList(CustomFieldDefinitionCollectionService.Get(collectionIdentifier, query, loadspan));
        }
        /// <summary>
        /// Get List of Custom Field Definitions By Category
        /// </summary>
        /// <param name="category">Category whose parent chain is searched</param>
        /// <param name="query">Entity Query</param>
        /// <param name="propertiesToLoad">List of properties that need to be loaded</param>
        /// <returns>List of Custom Field Definitions</returns>
        public List<Fenvolia.cSupport.Api.Entities.CustomFieldDefinition> GetCustomFieldDefinitionCollectionByCategory(Fenvolia.cSupport.Api.Entities.Category category, EntityQuery query, List<string> propertiesToLoad)
        {
            var loadspan = new CustomFieldDefinitionLoadSpan();
            BuildCustomFieldDefinitionLoadSpan(loadspan, propertiesToLoad);
            List<Fenvolia.cSupport.Api.Entities.CustomFieldDefinition> customFieldDefinitions = new List<Fenvolia.cSupport.Api.Entities.CustomFieldDefinition>();
            // The walk starts from the given category's identifier and climbs through parents
            // until a category reports IsNew, which ends the chain. Definitions from the category
            // itself come before those of its ancestors.
            for (Fenvolia.cSupport.Entities.Category currentCategory = new Fenvolia.cSupport.Entities.Category(category.Identifier); !currentCategory.IsNew; currentCategory = currentCategory.Parent)
            {
                // Both flags are set on each category in the chain before its properties are read.
                currentCategory.LoadSpan.Parent.Load = true;
                currentCategory.LoadSpan.CustomFieldCollectionIdentifier.Load = true;
                // A category with no collection identifier adds nothing, but the walk still moves
                // on to its parent.
                if (currentCategory.CustomFieldCollectionIdentifier > 0)
                {
                    // This clears CustomWhereCondition on the caller's own query object, and the
                    // cleared value remains after return. Every lookup in the chain uses the same
                    // query and loadspan.
                    query.CustomWhereCondition = string.Empty;
                    customFieldDefinitions.AddRange(Fenvolia.cSupport.Entities.Collections.CustomFieldDefinitionCollection.ConvertToApiList(CustomFieldDefinitionCollectionService.Get(currentCategory.CustomFieldCollectionIdentifier, query, loadspan)));
                }
            }
            // Returns an empty list when no category in the chain has a custom field collection.
            return customFieldDefinitions;
        }
        #endregion Custom Field Definition
    }
}
