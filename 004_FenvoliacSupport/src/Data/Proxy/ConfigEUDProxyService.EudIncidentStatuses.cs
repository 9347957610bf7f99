/*
 * Loads every incident status linked to one EUD configuration, one service call per stored status
 * ID, and returns them in the order they are read.
 */
using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Data.Proxy
{
    partial class ConfigEUDProxyService
    {
        /// <summary>
        /// Gets the incident statuses assigned to display on the EUD
        /// </summary>
        public IncidentStatusCollection GetIncidentStatusesForEudDisplay(int identifier)
        {
            IncidentStatusCollection isc = new IncidentStatusCollection();
            IDataReader rdr = null;
            string query = "SELECT ID_STATUS FROM EUD_INCIDENT_STATUSES_TO_DISPLAY WHERE ID_CONFIG_EUD = " + identifier.ToString();

            try
            {
                das.Execute(CommandType.Text, query, out rdr);
                while (rdr.Read())
                {
                    // The cast requires ID_STATUS to hold a non-null integer in every row.
                    isc.Add(IncidentStatusService.Get((int)(rdr)["ID_STATUS"], new IncidentStatusLoadSpan(true)));
                }
            }
            finally
            {
                // rdr is still null if Execute throws before assigning it.
                if (rdr != null)
                    rdr.Close();
            }

            // When no rows match, the result is an empty collection rather than null.
            return isc;
        }
    }
}
