/*
 * Exposes the signed-in customer's ID and login as static read-only properties read from the
 * ASP.NET session, falling back to -1 or an empty string when the lookup throws.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
  using System;
  using System.Web;
  using System.Web.Security;
  using System.Data.SqlClient;

  public class CurrentCustomerProxyService
  {
    public struct SessionKey
    {
      public static string ID = "CurrentCustomer.ID";
      public static string Login = "CurrentCustomer.Login";
    }

    public static int ID
    {
      get
      {
        try
        {
          // A missing key gives 0, since Convert.ToInt32 of null is 0; -1 comes only from an
          // exception, such as there being no current context or session.
          return Convert.ToInt32(HttpContext.Current.Session[SessionKey.ID]);
        }
        catch
        {
          return -1;
        }
      }
    }

    public static string Login
    {
      get
      {
        try
        {
          return Convert.ToString(HttpContext.Current.Session[SessionKey.Login]);
        }
        catch
        {
          return "";
        }
      }
    }
  }

}
