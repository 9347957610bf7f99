/*
 * Runs the incident archive step: it turns the configured incident statuses into a small XML list
 * and passes that list, with the configured age in days, to the archive proxy. The proxy is
 * disposed as soon as the call returns. BuildArchiveStatusListXml is public and static, so it can
 * also be used on its own to build the same list.
 */
using System.Text;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.Exceptions;
using System.Xml.Schema;

namespace Fenvolia.cSupport.Facade.AgentServices.Archive
{
    /// <summary>
    ///  This class is the main archive service:
    ///     sends Incidents to Archive
    /// </summary>
    public class ArchiveService
    {
        /// <summary>
        /// Entry point
        /// </summary>
        public static void Execute()
        {
            // Step #1: 
            // =============
            // Send Incident/Log to Archive Database.
            using (ArchiveProxyService proxy = new ArchiveProxyService())
            {
                // The XML string and the day count are the only inputs; which incidents actually
                // move is left to the proxy.
                proxy.Archive(BuildArchiveStatusListXml(SysConfig.Agent.IncidentStatusesToArchive), SysConfig.Agent.ElapsedDaysForArchivingIncidents);
            }

        }



        #region Build xmls for statuses to archive


        // <Statuses>
        //   <id>1</id>
        //    : : : :
        //</Statuses>
        public static string BuildArchiveStatusListXml(IncidentStatusCollection incidentsToArchive)
        {
            StringBuilder xml = new StringBuilder();
            xml.AppendFormat("<{0}>", "Statuses");
            // Each status adds one id element holding its identifier, in collection order. For
            // example, identifiers 3 and 7 give <Statuses><id>3</id><id>7</id></Statuses>, and an
            // empty collection gives only the opening and closing tags.
            foreach(IncidentStatus status in incidentsToArchive)
            {
                xml.AppendFormat("<id>{0}</id>", status.Identifier.ToString());     
            }
            xml.AppendFormat("</{0}>", "Statuses");

            return xml.ToString();
        }



        #endregion


    }
}
