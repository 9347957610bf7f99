using System;
using System.DirectoryServices;
using System.Text;

namespace Fenvolia.cSupport.Facade.AgentServices.DirectoryServices
{
  /// <summary>
  /// Name translations for Active Directory objects that the directory synchronisation needs.
  /// </summary>
  internal static class DsUtilities
  {
    /// <summary>
    /// Resolves the NT-style login (NETBIOSDOMAIN\sAMAccountName) of the account with the given
    /// distinguished name. The account's sAMAccountName is read from the object itself; the
    /// domain's NetBIOS name is read from the crossRef of its naming context in the forest's
    /// Partitions container. Both reads go to the directory through the current security
    /// context, so a failure (no directory, no rights, no such object) throws.
    /// </summary>
    /// <param name="distinguishedName">The account's distinguished name, for example
    /// "CN=Jane Doe,OU=Staff,DC=corp,DC=example,DC=com".</param>
    /// <returns>The login, for example "CORP\jdoe".</returns>
    public static string ResolveNtStyleLoginName(string distinguishedName)
    {
      if (string.IsNullOrEmpty(distinguishedName))
        throw new ArgumentException("The distinguished name cannot be empty.", "distinguishedName");

      string domainName = GetDomainComponent(distinguishedName);
      if (domainName.Length == 0)
        throw new ArgumentException(string.Format("'{0}' names no domain (DC=) component.", distinguishedName), "distinguishedName");

      string accountName;
      using (DirectoryEntry account = new DirectoryEntry("LDAP://" + distinguishedName))
      {
        accountName = account.Properties["sAMAccountName"].Value as string;
      }
      if (string.IsNullOrEmpty(accountName))
        throw new InvalidOperationException(string.Format("'{0}' has no sAMAccountName.", distinguishedName));

      string netBiosName = null;
      using (DirectoryEntry rootDse = new DirectoryEntry("LDAP://RootDSE"))
      {
        string configurationContext = rootDse.Properties["configurationNamingContext"].Value as string;
        using (DirectoryEntry partitions = new DirectoryEntry("LDAP://CN=Partitions," + configurationContext))
        using (DirectorySearcher searcher = new DirectorySearcher(partitions))
        {
          searcher.SearchScope = SearchScope.OneLevel;
          searcher.Filter = string.Format("(&(objectClass=crossRef)(nCName={0}))", EscapeFilterValue(domainName));
          searcher.PropertiesToLoad.Add("nETBIOSName");
          SearchResult crossReference = searcher.FindOne();
          if (crossReference != null && crossReference.Properties["nETBIOSName"].Count > 0)
            netBiosName = crossReference.Properties["nETBIOSName"][0] as string;
        }
      }
      if (string.IsNullOrEmpty(netBiosName))
        throw new InvalidOperationException(string.Format("No NetBIOS name is recorded for the domain '{0}'.", domainName));

      return netBiosName + "\\" + accountName;
    }

    /// <summary>
    /// The trailing DC= components of a distinguished name, which name its domain:
    /// "CN=Jane,OU=Staff,DC=corp,DC=example" gives "DC=corp,DC=example". Commas escaped with a
    /// backslash inside a component do not split it.
    /// </summary>
    private static string GetDomainComponent(string distinguishedName)
    {
      StringBuilder domain = new StringBuilder();
      int start = 0;
      for (int i = 0; i <= distinguishedName.Length; i++)
      {
        bool end = i == distinguishedName.Length;
        if (!end && distinguishedName[i] == '\\')
        {
          i++;
          continue;
        }
        if (end || distinguishedName[i] == ',')
        {
          string component = distinguishedName.Substring(start, i - start).Trim();
          if (component.StartsWith("DC=", StringComparison.OrdinalIgnoreCase))
          {
            if (domain.Length > 0)
              domain.Append(',');
            domain.Append(component);
          }
          start = i + 1;
        }
      }
      return domain.ToString();
    }

    /// <summary>
    /// Escapes the characters that RFC 4515 reserves in an LDAP filter value.
    /// </summary>
    private static string EscapeFilterValue(string value)
    {
      StringBuilder escaped = new StringBuilder(value.Length);
      foreach (char c in value)
      {
        switch (c)
        {
          case '\\': escaped.Append(@"\5c"); break;
          case '*': escaped.Append(@"\2a"); break;
          case '(': escaped.Append(@"\28"); break;
          case ')': escaped.Append(@"\29"); break;
          case '\0': escaped.Append(@"\00"); break;
          default: escaped.Append(c); break;
        }
      }
      return escaped.ToString();
    }
  }
}
