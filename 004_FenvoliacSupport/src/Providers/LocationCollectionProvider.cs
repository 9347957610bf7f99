using System;

using Fenvolia.Data.Access;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.DomainObjects;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Location queries on top of LocationProviderBase. Each adds a filter on PENDING_DELETION, or
    /// on rep availability, before calling LoadCollection.
    /// </summary>
    internal class LocationCollectionProvider : LocationProviderBase
    {
        /// <summary>
        /// Fetches a collection of Location objects whose scope meets the 
        /// specifications of the given load span.
        /// </summary>
        /// <param name="loadSpan">The collection's load span.</param>
        /// <param name="includePendingDeletion">Provides access to data not yet deleted.</param>
        /// <remarks>
        /// The returned collection may be empty, but it will never be null.
        /// </remarks>
        /// <returns></returns>
        internal LocationCollection Get(LocationLoadSpan loadSpan, bool includePendingDeletion)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            // Stays null when pending-deletion rows are wanted, so LoadCollection gets no extra
            // condition.
            EntityQuery query = null;

            if (!includePendingDeletion)
            {
                query = new EntityQuery();                              
                // Rows whose PENDING_DELETION equals 1 are left out. Any other value is kept.
                query.CustomWhereCondition = 
                    string.Format(" {0}.{1} != 1 ", 
                        LocationProvider.DataDefinitions.Table,
                        "PENDING_DELETION");
            }

            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Fetches a collection of Location objects whose scope meets the 
        /// specifications of the given load span.
        /// </summary>
        /// <param name="query">Query for which locations will be constrained.</param>
        /// <param name="loadSpan">The collection's load span.</param>
        /// <param name="includePendingDeletion">Provides access to data not yet deleted.</param>
        /// <remarks>
        /// The returned collection may be empty, but it will never be null.
        /// </remarks>
        /// <returns></returns>
        internal LocationCollection Get(
            EntityQuery query, LocationLoadSpan loadSpan, bool includePendingDeletion)
        {
            if (null == query) throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");

            if (!includePendingDeletion)
            {                
                string where = string.Format(
                    " {0}.{1} != 1 ",
                    LocationProvider.DataDefinitions.Table,
                    "PENDING_DELETION");

                // The caller's query is changed in place. Calling this twice with the same query
                // appends the filter twice.
                if (query.CustomWhereCondition.Length > 0)
                {
                    query.CustomWhereCondition = string.Format("({0}) AND {1}", query.CustomWhereCondition, where);
                }
                else
                {
                    query.CustomWhereCondition = where;
                }
            }                       

            return LoadCollection(loadSpan, query);
        }



        /// <summary>
        /// Gets a list of FENVOLIA locations as well as the rep locations for the customer's EUD
        /// configuration. Note that this is only used by editor EUD's through the customer 
        /// administration module.
        /// </summary>
        /// <param name="loadSpan"></param>
        /// <param name="customer"></param>
        /// <param name="eudUrl">Defines the configuration for which locations will be based on.</param>
        /// <param name="loadIncidentLocations">Ture for incident locations and false for change locations.</param>
        /// <returns></returns>
        internal LocationCollection GetLocationsForCustomerAndEud(
            LocationLoadSpan loadSpan, Customer customer, string eudUrl, bool loadIncidentLocations)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            EndUserDesktop eud = EndUserDesktopService.FindByURL(eudUrl);

            EntityQuery query = new EntityQuery();
            // This opens the outer "(" and the "IN (" list. With all three ids present the result
            // reads "(ID IN ( @id_eud_location, @idCustomerLocation, @idCompanyLocation) OR ID IN
            // (SELECT ... = @id_eud)) AND PENDING_DELETION != @pendingDeletion ORDER BY
            // LOCATION_NAME".
            query.CustomWhereCondition = String.Format(
                "({0} IN (", DataDefinitions.Identifier);

            // Parameters are added to the shared DataAccessService before LoadCollection runs. The
            // finally block clears them even if the load throws, so they don't leak into the next
            // query.
            try
            {
                // The portal's load-balanced route location is listed only when the portal has an
                // identifier above zero.
                if (eud.Identifier > 0)
                {
                    query.CustomWhereCondition += " @id_eud_location,";
                    DataAccessService.AddParameter("@id_eud_location",
                        DataDefinitions.IdentifierColumn,
                        loadIncidentLocations ? eud.Incident.LoadBalancedRouteLocation : eud.Change.LoadBalancedRouteLocation);
                }

                // Only saved locations (IsNew false) have an identifier worth matching.
                if (customer.PrimaryGroup.Location.IsNew == false)
                {
                    query.CustomWhereCondition += " @idCustomerLocation,";
                    DataAccessService.AddParameter("@idCustomerLocation",
                        DataDefinitions.IdentifierColumn,
                        customer.PrimaryGroup.Location.Identifier);
                }

                if (customer.Company.PrimaryGroup.Location.IsNew == false)
                {
                    // No trailing comma here, because this is the last possible entry in the list.
                    query.CustomWhereCondition += " @idCompanyLocation";
                    DataAccessService.AddParameter("@idCompanyLocation",
                        DataDefinitions.IdentifierColumn,
                        customer.Company.PrimaryGroup.Location.Identifier);
                }

                // Remove trailing comma if it exists
                char[] trimChars = new char[] { ',' };
                // A comma is left over only when the company location was skipped. For example, "
                // @id_eud_location, @idCustomerLocation," becomes " @id_eud_location,
                // @idCustomerLocation".
                query.CustomWhereCondition = query.CustomWhereCondition.TrimEnd(trimChars);

                query.CustomWhereCondition += ")";

                // The flag picks the mapping table: incident rep locations or change rep locations
                // for the portal configuration.
                if (loadIncidentLocations)
                {
                    // The ORDER BY travels inside the condition text, so nothing can be appended
                    // to CustomWhereCondition after this.
                    query.CustomWhereCondition +=
                        String.Format(
                            " OR {0} IN (SELECT {1} FROM {2} WHERE {3} = @id_eud)) AND {4} != @pendingDeletion ORDER BY {5}",
                            LocationProvider.DataDefinitions.Identifier,
                            LocationCollectionProvider.DataDefinitions.RepLocationsIdLocation,
                            LocationCollectionProvider.DataDefinitions.RepLocationsTable,
                            LocationCollectionProvider.DataDefinitions.RepLocationsIdEudConfig,
                            "PENDING_DELETION",
                            "LOCATION_NAME");
                }
                else
                {
                    query.CustomWhereCondition +=
                        String.Format(
                            " OR {0} IN (SELECT {1} FROM {2} WHERE {3} = @id_eud)) AND {4} != @pendingDeletion ORDER BY {5}",
                            LocationProvider.DataDefinitions.Identifier,
                            LocationCollectionProvider.DataDefinitions.ChangeRepLocationsIdLocation,
                            LocationCollectionProvider.DataDefinitions.ChangeRepLocationsTable,
                                          LocationCollectionProvider.DataDefinitions.ChangeRepLocationsIdEudConfig,
                            "PENDING_DELETION",
                            "LOCATION_NAME");
                }

                // @id_eud is bound even when the portal identifier is zero or less.
                DataAccessService.AddParameter("@id_eud",
                            DataDefinitions.IdentifierColumn, eud.Identifier);
                // The value 1 means the pending-deletion check drops locations whose flag equals
                // 1.
                DataAccessService.AddParameter("@pendingDeletion",
                            SupportRepresentativeProvider.DataDefinitions.PendingDeletionColumn,
                            1);

                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }


        /// <summary>
        /// Gets all FENVOLIA locations with available reps. Used by the cascading solution drop-down
        /// list in the incident manager.
        /// </summary>
        /// <param name="loadSpan"></param>
        /// <returns></returns>
        internal LocationCollection GetLocationsWithAvailableReps(LocationLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            EntityQuery query = new EntityQuery();
            // A location qualifies when at least one rep there is available and not pending
            // deletion. The location's own PENDING_DELETION flag is not checked.
            query.CustomWhereCondition = String.Format(
                "{0} IN (SELECT {1} FROM {2} WHERE {3} = @isAvailable AND {4} != @pendingDeletion) ORDER BY {5}",
                            LocationProvider.DataDefinitions.Identifier,
                            SupportRepresentativeProvider.DataDefinitions.LocationIdentifierColumn,
                            SupportRepresentativeProvider.DataDefinitions.Table,
                            "IS_AVAILABLE",
                            "PENDING_DELETION",
                            "LOCATION_NAME");

            try
            {
                DataAccessService.AddParameter("@isAvailable",
                            SupportRepresentativeProvider.DataDefinitions.IsAvailableForRoutingColumn,
                            1);
                DataAccessService.AddParameter("@pendingDeletion",
                            SupportRepresentativeProvider.DataDefinitions.PendingDeletionColumn,
                            1);

                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        #region DataDefinitions

        /// <summary>
        /// The new modifier hides the inherited DataDefinitions. Unqualified references in this
        /// class get LocationProvider's columns plus the portal mapping tables below.
        /// </summary>
        new private class DataDefinitions : LocationProvider.DataDefinitions
        {
            public const string RepLocationsTable = "EUD_REP_LOCATIONS_TO_DISPLAY";
            public static readonly ColumnInfo RepLocationsIdLocationColumn = new ColumnInfo("EUD_REP_LOCATIONS_TO_DISPLAY.ID_LOCATION", ParameterType.Int32);
            public const string RepLocationsIdLocation = "EUD_REP_LOCATIONS_TO_DISPLAY.ID_LOCATION";
            public static readonly ColumnInfo RepLocationsIdEudConfigColumn = new ColumnInfo("EUD_REP_LOCATIONS_TO_DISPLAY.ID_CONFIG_EUD", ParameterType.Int32);
            public const string RepLocationsIdEudConfig = "EUD_REP_LOCATIONS_TO_DISPLAY.ID_CONFIG_EUD";

            public const string ChangeRepLocationsTable = "EUD_CHANGE_REP_LOCATIONS_TO_DISPLAY";
            public const string ChangeRepLocationsIdLocation = "EUD_CHANGE_REP_LOCATIONS_TO_DISPLAY.ID_LOCATION";
            public const string ChangeRepLocationsIdEudConfig = "EUD_CHANGE_REP_LOCATIONS_TO_DISPLAY.ID_CONFIG_EUD";
        }
        #endregion
    }


}
