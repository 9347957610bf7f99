/*
 * Reads the major version number from the BuildVersion table of a SQL Server database whose
 * server, database name and SQL login all come from the synchronization section of the system
 * configuration, and returns -1 when no value comes back.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
  using System.Data;
  using System.Data.SqlClient;

  public class CRMProxyService
  {
    public int GetCRMVersion()
    {
      string server = Config.SysConfig.Directory.Syncronization.CRMServerAddress;
      string database = Config.SysConfig.Directory.Syncronization.CRMDatabaseName;
      string userName = Config.SysConfig.Directory.Syncronization.CRMSqlUserName;
      string password = Config.SysConfig.Directory.Syncronization.CRMSqlPassword;

      object version = null;

      string conStr = string.Format("server={0};uid={1};pwd={2};database={3};", new object[] { server, userName, password, database });

      string versionQuery = "SELECT MajorVersion FROM BuildVersion";
      DataProxyService dbProxy = new DataProxyService(conStr);

      // Stays -1 when the query yields null; the unboxing cast below needs the value to arrive as
      // a boxed int.
      int CRMVersion = -1;

      try
      {
        dbProxy.das.Execute(CommandType.Text, versionQuery, out version);
      
        if (version != null)
        {
          CRMVersion = (int)version;
        }
      }
      finally
      {
        dbProxy.Dispose();
      }

      return CRMVersion;
    }
  }
}
