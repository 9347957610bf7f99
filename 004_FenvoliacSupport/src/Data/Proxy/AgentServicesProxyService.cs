/*
 * Runs the CLEAN_UP_SYSTEM_DATA stored procedure through the data access service that the class
 * inherits.
 */
using System.Data;
using System.Web;

namespace Fenvolia.cSupport.Data.Proxy
{
    public class AgentServicesProxyService : DataProxyService
    {
        public void CleanUpSystemData()
        {
            // Without a current web request, the same call gets an extra argument of 300.
            if (HttpContext.Current != null)
            {
                das.Execute(CommandType.StoredProcedure, "CLEAN_UP_SYSTEM_DATA");
            }
            else
            {
                das.Execute(CommandType.StoredProcedure, "CLEAN_UP_SYSTEM_DATA", 300);
            }
        }     
    }
}
