using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Business Service for the IncidentHistory entity.
    /// </summary>
    public sealed class IncidentHistoryService : ServiceBase
    {
        #region Constructors

        /// <summary>
        /// Callers use the members through ServiceBase conventions; this constructor blocks outside
        /// construction.
        /// </summary>
        private IncidentHistoryService()
        {
        }

        #endregion Constructors

        #region Incident Total Hours

        /// <summary>
        /// Gets the total time worked.
        /// </summary>
        /// <param name="incident">The incident.</param>
        /// <returns></returns>
        public int GetTotalTimeWorked(Incident incident)
        {
            // Only the incident identifier reaches the proxy, so incident must be non-null. The
            // proxy is disposed as soon as the total is returned.
            using (IncidentProxyService proxy = new IncidentProxyService())
            {
                return proxy.GetTotalTimeWorkedForIncident(incident.Identifier);
            }
        }

        #endregion Incident Total Hours
    }
}
