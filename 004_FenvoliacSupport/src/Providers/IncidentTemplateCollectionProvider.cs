//C# Provider for INCIDENT_TEMPLATES

using System;
using System.Data.SqlClient;
using System.Data.Common;
using System.Text;
using Entities = Fenvolia.cSupport.Entities;
using Collections = Fenvolia.cSupport.Entities.Collections;
using LoadSpans = Fenvolia.cSupport.Entities.LoadSpans;
using Providers = Fenvolia.cSupport.Providers;
using Generated = Fenvolia.cSupport.Providers.Generated;
using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Providers
{
	///<summary>
	///Collection Specific Provider for IncidentTemplateCollection (which contains INCIDENT_TEMPLATES entries)
	///</summary>
	internal class IncidentTemplateCollectionProvider : Generated.IncidentTemplateProviderBase
	{
        //--------------------------------------------------------
        #region Load Methods
        
		///<summary>
		///Uses default Query.
		///</summary>
        internal Entities.Collections.IncidentTemplateCollection Get(LoadSpans.IncidentTemplateLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            return LoadCollection(loadSpan, null);
        }

		///<summary>
		///Uses custom Query only. Use the constructor of IncidentTemplateQuery and set the custom Where condition. Do not specify and arguments.
		///</summary>
        internal Entities.Collections.IncidentTemplateCollection Get(EntityQuery query, LoadSpans.IncidentTemplateLoadSpan loadSpan)
        {
            // The query is checked before the load span, so a null query is reported even when the
            // load span is also invalid.
            if ( query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");
            return LoadCollection(loadSpan, query);
        }

        //--------------------------------------------------------
        // Collection Specific Methods
        //--------------------------------------------------------

		///<summary>
        /// Gets incident templates that are not associated with any edit tree
        ///</summary>
        internal Entities.Collections.IncidentTemplateCollection GetIncidentTemplates(LoadSpans.IncidentTemplateLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            // NOT IN matches nothing if any ID_TEMPLATE in the tree table is NULL, so every tree
            // row needs a template id for this list to be non-empty.
            StringBuilder whereCondition = new StringBuilder("ID NOT IN (");
            // The subquery's parenthesis closes before ORDER BY NAME, so the sort applies to the
            // outer template list and has to stay last in the condition text.
            whereCondition.Append("SELECT ID_TEMPLATE FROM INCIDENT_TEMPLATE_TREES) ORDER BY NAME");
            EntityQuery query = new EntityQuery();
            query.CustomWhereCondition = whereCondition.ToString();

            return LoadCollection( loadSpan, query);
        }

        /// <summary>
        /// Gets incident workflow templates, i.e. templates whose tree entry has no tree root
        /// </summary>
        internal Entities.Collections.IncidentTemplateCollection GetIncidentWorkflowTemplates(LoadSpans.IncidentTemplateLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder whereCondition = new StringBuilder("ID IN (");
            whereCondition.Append("SELECT ID_TEMPLATE FROM INCIDENT_TEMPLATE_TREES ");
            // A template with several tree rows is returned once, as long as any one of those rows
            // has a NULL ID_TREE_ROOT.
            whereCondition.Append("WHERE INCIDENT_TEMPLATE_TREES.ID_TREE_ROOT IS NULL) ORDER BY NAME");
            EntityQuery query = new EntityQuery();
            query.CustomWhereCondition = whereCondition.ToString();

            return LoadCollection (loadSpan, query);
        }

	    #endregion        
    
	    //--------------------------------------------------------
	    #region DataDefinition object
	    ///<summary>
		///       Local data definitions.
		///</summary>
		private class DataDefinitions : IncidentTemplateProvider.DataDefinitions {}
		#endregion
	}
}
