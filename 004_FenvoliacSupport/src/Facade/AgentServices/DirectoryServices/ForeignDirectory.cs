/*
 * Pulls customer records from an external source into the customer store, choosing the path from
 * the ForeignDirectoryTypes value given to the constructor. AD and NAB search synchronously with
 * System.DirectoryServices, gather valid records into one collection and hand it to
 * CustomerProxyService in a single call. LDAP issues one asynchronous
 * System.DirectoryServices.Protocols search for each due definition and returns at once. A static
 * callback then syncs entries as they arrive, cleans up, saves the definition and raises
 * LdapSyncCompleted. RDB and CRM pass their connection settings to the proxy service.
 * DiscoverAttributes runs a names-only search into two static fields and waits until its callback
 * flags completion.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.DirectoryServices;
using System.DirectoryServices.Protocols;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

namespace Fenvolia.cSupport.Facade.AgentServices.DirectoryServices
{
  /// <summary>
  /// Settings live in mutable properties that the sync methods overwrite for each definition they
  /// process, so after a run they hold the values of the last definition handled.
  /// </summary>
  public class ForeignDirectory
  {
    /// <summary>
    /// Only the source type is fixed here; every connection setting must be assigned through the
    /// properties before Sync or DiscoverAttributes is called.
    /// </summary>
    public ForeignDirectory(ForeignDirectoryTypes type)
    {
      this.type = type;
    }

    #region Delegates

    /// <summary>
    /// Handler signature for LdapSyncCompleted; the finished ForeignDirectory is passed so one
    /// handler can serve several instances.
    /// </summary>
    public delegate void LdapSyncComplete(ForeignDirectory dir);
    /// <summary>
    /// Raised once by SyncLDAP when it started no request, and otherwise once from each completed
    /// request's callback, off the thread that called Sync. A run over three definitions can
    /// therefore raise it three times.
    /// </summary>
    public event LdapSyncComplete LdapSyncCompleted;

    #endregion

    #region Public methods

    /// <summary>
    /// A Type value not listed in the switch does nothing. For LDAP this returns as soon as the
    /// requests are sent, before any entry is synchronized.
    /// </summary>
    public void Sync()
    {
      switch (Type)
      {
        case ForeignDirectoryTypes.RDB:
          SyncRDB();
          break;

        case ForeignDirectoryTypes.AD:
          SyncAD();
          break;

        case ForeignDirectoryTypes.NAB:
          SyncNAB();
          break;

        case ForeignDirectoryTypes.CRM:
          SyncCRM();
          break;

        case ForeignDirectoryTypes.LDAP:
          SyncLDAP();
          break;
      }
    }

    /// <summary>
    /// Reads the shared lock flag through the config service. Sync itself never reads this flag.
    /// </summary>
    public bool SyncIsLocked()
    {
      bool retVal = false;

      using (ConfigProxyService proxy = new ConfigProxyService())
      {
        retVal = proxy.GetSyncLockState();
      }

      return retVal;
    }

    /// <summary>
    /// Stores the lock flag through the config service; a new service object is created and
    /// disposed for each call.
    /// </summary>
    public void UpdateSyncLock(bool locked)
    {
      using (ConfigProxyService proxy = new ConfigProxyService())
      {
        proxy.SetSyncLockState(locked);
      }
    }

    #endregion

    #region Public filter methods

    /// <summary>
    /// Collects the names of attributes found on entries that match Filter under LdapSearchRoot on
    /// LdapServer, so they can be offered for column mapping. The result holds only keys; every
    /// value is an empty string.
    /// </summary>
    public SortedDictionary<string, string> DiscoverAttributes()
    {
      // Both fields are static, so this reset clears results shared by every instance before the
      // new search starts.
      AsyncAttributeCollection = new SortedDictionary<string, string>();
      AsyncAttributesRecieved = false;

      LdapConnection ldapConnection = new LdapConnection(new LdapDirectoryIdentifier(this.LdapServer));
      // Basic authentication with LDAP protocol version 3. When UseSsl is set, ServerCallback must
      // accept the certificate or the connection fails.
      ldapConnection.AuthType = AuthType.Basic;
      ldapConnection.SessionOptions.ProtocolVersion = 3;
      if (this.UseSsl)
      {
        ldapConnection.SessionOptions.SecureSocketLayer = true;
        ldapConnection.SessionOptions.VerifyServerCertificate = ServerCallback;
      }
      // Credentials are attached only when both values are present. Because the setters turn ""
      // into null, a blank username or password is treated the same as an unset one.
      if (!string.IsNullOrEmpty(this.Username) && !string.IsNullOrEmpty(this.Password))
        ldapConnection.Credential = new NetworkCredential(this.Username, this.Password);

      try
      {
        // Binding synchronously makes reachability and credential errors surface here, before any
        // request is queued; on failure the connection is disposed and the error is wrapped.
        ldapConnection.Bind();
      }
      catch (Exception e)
      {
        if (ldapConnection != null)
          ldapConnection.Dispose();

        throw new Exception("Unable to initialize to LdapConnection object.", e);
      }

      try
      {
        // The empty attribute list asks for all attributes, and TypesOnly makes entries carry
        // attribute names without values. TimeLimit asks the server to stop after 10 seconds.
        SearchRequest searchRequest = new SearchRequest(this.LdapSearchRoot, this.Filter, System.DirectoryServices.Protocols.SearchScope.Subtree, new string[] { });
        searchRequest.TypesOnly = true;
        searchRequest.TimeLimit = new TimeSpan(0, 0, 10);
        // The connection travels as the async state, so the static callback can end the request
        // and dispose it. From this point the callback owns the connection.
        ldapConnection.BeginSendRequest(searchRequest,
          PartialResultProcessing.ReturnPartialResults, new AsyncCallback(RunAsyncAttributeSearch), ldapConnection);
        // Blocks until AsyncAttributesRecieved turns true. Only the callback's final branch sets
        // it, in its finally block.
        do
        {
        } while (!AsyncAttributesRecieved);
      }
      catch (InvalidOperationException ioe)
      {
        throw new Exception("Unable to SendRequest against Ldap object.  Possible cause: The SearchRoot " +
          "property is not set or invalid credentials.", ioe);
      }
      catch (NotSupportedException nse)
      {
        throw new Exception("Unable to SendRequest against Ldap object.  Possible cause: Searching is not " +
          "supported by the provider being used or invalid credentials.", nse);
      }
      catch (LdapException ldape)
      {
        throw ldape;
      }
      catch (Exception e)
      {
        throw new Exception("Unable to SendRequest against Ldap object.  Possible cause: Invalid credentials.", e);
      }

      // Returns the static dictionary itself, sorted by the default string comparer. A later
      // DiscoverAttributes call will reset it.
      return AsyncAttributeCollection;
    }

    /// <summary>
    /// Delegate method for async attribute searching (see DiscoverAttributes method).
    /// </summary>
    /// <param name="asyncResult"></param>
    private static void RunAsyncAttributeSearch(IAsyncResult asyncResult)
    {
      // Without the notify option the callback is meant for completion, but an incomplete result
      // is still drained through GetPartialResults so no returned names are lost.
      if (!asyncResult.IsCompleted)
      {
        try
        {
          PartialResultsCollection prc = (asyncResult.AsyncState as LdapConnection).GetPartialResults(asyncResult);
          for (int i = 0; i < prc.Count; ++i)
          {
            if (prc[i] is SearchResultEntry)
            {
              foreach (string attribute in (prc[i] as SearchResultEntry).Attributes.AttributeNames)
              {
                // ContainsKey guards Add, so an attribute present on many entries is stored once.
                if (!AsyncAttributeCollection.ContainsKey(attribute))
                  AsyncAttributeCollection.Add(attribute, string.Empty);
              }
            }
          }
        }
        catch (Exception e)
        {
          ExceptionManager.Publish(e);
        }
      }
      else
      {
        try
        {
          // EndSendRequest returns the full response. The cast holds because a SearchRequest was
          // sent.
          SearchResponse response = (SearchResponse)(asyncResult.AsyncState as LdapConnection).EndSendRequest(asyncResult);
          foreach (SearchResultEntry entry in response.Entries)
          {
            foreach (string attribute in entry.Attributes.AttributeNames)
            {
              if (!AsyncAttributeCollection.ContainsKey(attribute))
                AsyncAttributeCollection.Add(attribute, string.Empty);
            }
          }
        }
        catch (DirectoryOperationException doe)
        {
          // A failed operation can still carry the SearchResponse with the entries received before
          // the failure, so their attribute names are kept rather than discarded.
          SearchResponse response = (SearchResponse)doe.Response;
          foreach (SearchResultEntry entry in response.Entries)
          {
            foreach (string attribute in entry.Attributes.AttributeNames)
            {
              if (!AsyncAttributeCollection.ContainsKey(attribute))
                AsyncAttributeCollection.Add(attribute, string.Empty);
            }
          }
        }
        catch (LdapException le)
        {
          ExceptionManager.Publish(le);
        }
        catch (Exception e)
        {
          ExceptionManager.Publish(e);
        }
        finally
        {
          // Disposal and the flag sit in finally so they happen on every outcome. The flag is set
          // last so the waiting loop resumes only after the dictionary is fully updated.
          if (asyncResult.AsyncState is LdapConnection)
            (asyncResult.AsyncState as LdapConnection).Dispose();

          AsyncAttributesRecieved = true;
        }
      }
    }

    /// <summary>
    /// Public static so it can be assigned as the VerifyServerCertificate delegate. Returning false
    /// makes the library reject the TLS connection, so Bind throws.
    /// </summary>
    public static bool ServerCallback(LdapConnection connection, X509Certificate cert)
    {
      if (cert == null)
        return false;

      // A null certificate rejects the connection. Otherwise the certificate is accepted only when
      // X509Certificate2.Verify succeeds, which builds its chain against the machine's trust
      // stores, and one of its names matches the server the connection was made to.
      X509Certificate2 cert2 = new X509Certificate2(cert);
      return cert2.Verify() && CertificateMatchesServer(connection, cert2);
    }

    /// <summary>
    /// True only when a host in the connection's server list equals one of the certificate's names,
    /// either exactly or through a one-label wildcard. Comparisons ignore case.
    /// </summary>
    private static bool CertificateMatchesServer(LdapConnection connection, X509Certificate2 cert)
    {
      // A connection with no LdapDirectoryIdentifier or no server list cannot be matched and is
      // rejected.
      LdapDirectoryIdentifier identifier = connection == null ? null : connection.Directory as LdapDirectoryIdentifier;
      if (identifier == null || identifier.Servers == null)
        return false;

      List<string> names = new List<string>();
      // The name returned for DnsName may be empty; empty names are skipped in the matching loop.
      names.Add(cert.GetNameInfo(X509NameType.DnsName, false));
      foreach (X509Extension extension in cert.Extensions)
      {
        // The formatted text of this extension is split on commas, and the text after the first
        // '=' in each part is kept. For example, a part "DNS Name=ldap.corp.local" adds
        // "ldap.corp.local".
        if (extension.Oid != null && extension.Oid.Value == "2.5.29.17")
        {
          foreach (string part in extension.Format(false).Split(','))
          {
            int eq = part.IndexOf('=');
            if (eq >= 0)
              names.Add(part.Substring(eq + 1).Trim());
          }
        }
      }

      foreach (string server in identifier.Servers)
      {
        // The port is dropped before comparing. For example, "ldap.corp.local:636" becomes
        // "ldap.corp.local", and dot is 4.
        string host = server.Split(':')[0].Trim();
        int dot = host.IndexOf('.');
        foreach (string name in names)
        {
          if (string.IsNullOrEmpty(name))
            continue;
          if (string.Equals(host, name, StringComparison.OrdinalIgnoreCase))
            return true;
          // A wildcard covers exactly the first label. With host "ldap.corp.local",
          // host.Substring(4) gives ".corp.local", which equals "*.corp.local".Substring(1). A
          // bare host without a dot (dot is -1) never matches a wildcard.
          if (name.StartsWith("*.") && dot > 0 && string.Equals(host.Substring(dot), name.Substring(1), StringComparison.OrdinalIgnoreCase))
            return true;
        }
      }
      return false;
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Carries per-request context into the static RunAsyncCustomerRequest, which cannot see
    /// instance fields. One is built per LDAP definition. The callback disposes Connection and
    /// Service when the request completes.
    /// </summary>
    private class LdapAsyncState
    {
      public LdapAsyncState() { }

      public LdapConnection Connection { get; set; }

      public ForeignDirectory DirectorySettings { get; set; }

      public LdapDefinition LdapDefinition { get; set; }

      public CustomerProxyService Service { get; set; }

      /// <summary>
      /// Starts false and is OR-ed with each per-customer result or set on any error. When it ends
      /// true, the final cleanup of stale customers is skipped.
      /// </summary>
      public bool CustomersSkipped { get; set; }
    }

    /// <summary>
    /// SyncNAB and DiscoverAttributes read this property, so the fallback below applies to them
    /// whenever no filter was set.
    /// </summary>
    public string Filter
    {
      get
      {
        // A null or empty filter falls back to a person filter that requires a first and last name
        // and either the user or the contact class.
        if (this.filter == null || this.filter == "")
        {
          return "(&(objectCategory=Person)(givenName=*)(sn=*)(|(objectClass=user)(objectClass=contact)))";
        }

        return this.filter;
      }
      set
      {
        // Removes Environment.NewLine sequences so a filter entered over several lines becomes one
        // line. Other whitespace is kept.
        this.filter = value.Replace(Environment.NewLine, "");
      }
    }

    public string Path
    {
      get { return path; }
      set 
      {
        if (value.IndexOf("ldap://") > -1)
          path = value.Replace("ldap://", "LDAP://");
        else if (value.IndexOf("gc://") > -1)
          path = value.Replace("gc://", "GC://");
        else
          path = value; 
      }
    }

    public string CRM_Server
    {
      get { return this.CRMserver; }
      // This and the similar setters below store "" as null, so "not set" has one representation
      // for later null or empty checks.
      set { this.CRMserver = value == "" ? null : value; }
    }

    public string CRM_Database
    {
      get { return this.CRMdatabase; }
      set { this.CRMdatabase = value == "" ? null : value; }
    }

    public string CRM_Username
    {
      get { return this.CRMusername; }
      set { this.CRMusername = value == "" ? null : value; }
    }

    public string CRM_Password
    {
      get { return this.CRMpassword; }
      set { this.CRMpassword = value == "" ? null : value; }
    }

    public string RDB_ConnectionString
    {
      get { return this.RDBconnectionString; }
      set { this.RDBconnectionString = value == "" ? null : value; }
    }

    public bool RDB_EudAccessEnabled
    {
      get { return this.RDBEudAccessEnabled; }
      set { this.RDBEudAccessEnabled = value; }
    }

    public string RDB_Query
    {
      get { return this.RDBquery; }
      set { this.RDBquery = value == "" ? null : value; }
    }

    public RdbMappedColumns RDB_MappedColumns
    {
      get { return this.RDBmappedColumns; }
      set { this.RDBmappedColumns = value; }
    }

    /// <summary>
    /// Read through the backing field by SyncNAB and SyncAD. A null or empty value makes them open
    /// the search root without credentials.
    /// </summary>
    public string Username
    {
      get { return username; }
      set { username = value == "" ? null : value; }
    }

    public string Password
    {
      get { return password; }
      set { password = value == "" ? null : value; }
    }

    public ForeignDirectoryTypes Type
    {
      get { return type; }
      set { type = value; }
    }

    /// <summary>
    /// Set once GetSecondaryLogin has logged a resolution failure, so later failures on this
    /// instance are not logged again.
    /// </summary>
    public bool AdScanSecondaryLoginErrorMessageLogged
    {
      get { return this.adScanSecondaryLoginErrorMessageLogged; }
      set { this.adScanSecondaryLoginErrorMessageLogged = value; }
    }

    /// <summary>
    /// UseSsl, LdapServer and LdapSearchRoot feed DiscoverAttributes directly. SyncLDAP overwrites
    /// them from each definition before connecting.
    /// </summary>
    public bool UseSsl
    {
      get { return this._useSsl; }
      set { this._useSsl = value; }
    }

    public string LdapServer
    {
      get { return _ldapServer; }
      set { _ldapServer = value; }
    }

    public string LdapSearchRoot
    {
      get { return _ldapSearchRoot; }
      set { _ldapSearchRoot = value; }
    }

    #endregion

    #region Private member fields

    /// <summary>
    /// Static, so every instance and every concurrent DiscoverAttributes call shares this
    /// dictionary and the completion flag below.
    /// </summary>
    private static SortedDictionary<string, string> AsyncAttributeCollection = new SortedDictionary<string, string>();
    private static bool AsyncAttributesRecieved = false;
    private ForeignDirectoryTypes type;
    private string username;
    private string password;
    private string path;
    private string filter;
    private bool adScanSecondaryLoginErrorMessageLogged;
    private string CRMusername;
    private string CRMpassword;
    private string CRMserver;
    private string CRMdatabase;
    private string RDBconnectionString;
    private string RDBquery;
    private RdbMappedColumns RDBmappedColumns;
    private bool RDBEudAccessEnabled;
    private bool _useSsl;
    private string _ldapServer;
    private string _ldapSearchRoot;
    #endregion

    #region Sync private methods

    /// <summary>
    /// Searches the directory at Path with Filter and loads a fixed attribute set. Each entry
    /// becomes a ForeignCustomerData, and the valid ones are sent in one
    /// SynchronizeCustomerCollection call tagged as NAB.
    /// </summary>
    private void SyncNAB()
    {
      SearchResultCollection results = null;
      DirectorySearcher searcher = null;
      try
      {
        searcher = new DirectorySearcher();

        // With a username, the entry binds with ServerBind and the stored credentials; otherwise
        // it opens the path without explicit credentials.
        if (username == null || username.Length == 0)
          searcher.SearchRoot = new DirectoryEntry(path);
        else
          searcher.SearchRoot = new DirectoryEntry(path, username, password, AuthenticationTypes.ServerBind);

        searcher.Filter = this.Filter;
        searcher.SearchScope = System.DirectoryServices.SearchScope.Subtree;
        // Referrals are always followed, and results are not cached because the collection is
        // walked only once.
        searcher.ReferralChasing = ReferralChasingOption.All;
        searcher.CacheResults = false;
        // Only these attributes come back, so any attribute read later in this method must also be
        // added here or it will read as null.
        searcher.PropertiesToLoad.Add("givenName");
        searcher.PropertiesToLoad.Add("sn");
        searcher.PropertiesToLoad.Add("mail");
        searcher.PropertiesToLoad.Add("telephoneNumber");
        searcher.PropertiesToLoad.Add("facsimileTelephoneNumber");
        searcher.PropertiesToLoad.Add("mobile");
        searcher.PropertiesToLoad.Add("location");
        searcher.PropertiesToLoad.Add("department");
        searcher.PropertiesToLoad.Add("street");
        searcher.PropertiesToLoad.Add("l");
        searcher.PropertiesToLoad.Add("st");
        searcher.PropertiesToLoad.Add("postalCode");
        searcher.PropertiesToLoad.Add("c");
        searcher.PropertiesToLoad.Add("title");
        searcher.PropertiesToLoad.Add("manager");
        searcher.PropertiesToLoad.Add("companyName");
        searcher.PropertiesToLoad.Add("memberOf");
      }
      catch (Exception e)
      {
        if (searcher != null)
          searcher.Dispose();

        throw new FenvoliaException("Unable to initialize the DirectorySearch object.", e);
      }

      try
      {
        // The search runs here. Each failure type is wrapped with its own likely cause, and the
        // searcher is disposed in finally either way.
        results = searcher.FindAll();
      }
      catch (InvalidOperationException ioe)
      {
        throw new FenvoliaException("Unable to invoke FindAll() method on DirectorySearcher object.  Possible cause: The SearchRoot " +
          "property is not set or invalid credentials.", ioe);
      }
      catch (NotSupportedException nse)
      {
        throw new FenvoliaException("Unable to invoke FindAll() method on DirectorySearcher object.  Possible cause: Searching is not " +
          "supported by the provider being used or invalid credentials.", nse);
      }
      catch (Exception e)
      {
        throw new FenvoliaException("Unable to invoke FindAll() method on DirectorySearcher object.  Possible cause: " +
          "Invalid credentials.", e);
      }
      finally
      {
        if (searcher != null)
          searcher.Dispose();
      }

      ForeignCustomerData foreignCustomerData = null;
      ForeignCustomerCollection foreignCustomerCollection = new ForeignCustomerCollection();
      try
      {
        // A failure on one entry is published with the names already filled and that entry is
        // skipped. A failure of the enumeration itself aborts the whole sync.
        foreach (SearchResult result in results)
        {
          try
          {
            foreignCustomerData = new ForeignCustomerData();
            foreignCustomerData.FirstName = ObjectToString(result, "givenName");
            foreignCustomerData.LastName = ObjectToString(result, "sn");
            foreignCustomerData.Email = ObjectToString(result, "mail");
            // Login is built as "givenName sn". For example, "Ada" and "Lovelace" give "Ada
            // Lovelace", and a missing part leaves only a space on that side.
            foreignCustomerData.Login = ObjectToString(result, "givenName") + " " + ObjectToString(result, "sn");
            foreignCustomerData.Source = (int)Type;
            foreignCustomerData.Phone = ObjectToString(result, "telephoneNumber");
            foreignCustomerData.Fax = ObjectToString(result, "facsimileTelephoneNumber");
            foreignCustomerData.Cellular = ObjectToString(result, "mobile");
            foreignCustomerData.Location = ObjectToString(result, "location");
            foreignCustomerData.Department = ObjectToString(result, "department");
            foreignCustomerData.City = ObjectToString(result, "l");
            foreignCustomerData.State = ObjectToString(result, "st");
            foreignCustomerData.ZIP = ObjectToString(result, "postalCode");
            foreignCustomerData.Country = ObjectToString(result, "c");
            foreignCustomerData.Title = ObjectToString(result, "title");
            // Stores only the cn value of the manager's distinguished name, not the full DN.
            foreignCustomerData.Manager = ParseX500Attribute(result, "manager", "cn");
            foreignCustomerData.CompanyName = ObjectToString(result, "companyName");
            // Created and Modified are both stamped with the sync time, not taken from directory
            // timestamps as in SyncAD.
            foreignCustomerData.Created = DateTime.Now;
            foreignCustomerData.Modified = DateTime.Now;
            foreignCustomerData.Address1 = ObjectToString(result, "street");
            foreignCustomerData.Address2 = string.Empty;
            foreignCustomerData.Address3 = string.Empty;
            // Entries lacking both first and last name are dropped silently.
            if (IsValid(foreignCustomerData))
              foreignCustomerCollection.Add(foreignCustomerData);
          }
          catch (Exception exception)
          {
            FenvoliaException we = new FenvoliaException("Failed to populate the ForeignCustomerData object for a Domino customer during Domino Sync.",
              exception);
            if (foreignCustomerData != null)
            {
              if (foreignCustomerData.FirstName != null)
                we.AdditionalInformation.Add("First Name: ", foreignCustomerData.FirstName);
              if (foreignCustomerData.LastName != null)
                we.AdditionalInformation.Add("Last Name: ", foreignCustomerData.LastName);
              if (foreignCustomerData.Email != null)
                we.AdditionalInformation.Add("Email : ", foreignCustomerData.Email);
            }
            ExceptionManager.Publish(we);
          }
        }
      }
      catch (Exception exception)
      {
        throw new FenvoliaException("Unable to enumerate Domino Directory Search Results Collection object.  Possible cause: No results " +
          "returned.", exception);
      }
      if (results != null)
        results.Dispose();

      // With no valid entries, nothing is sent to the proxy service.
      if (foreignCustomerCollection.Count < 1)
        return;

      using (CustomerProxyService proxy = new CustomerProxyService())
      {
        try
        {
          proxy.SynchronizeCustomerCollection(foreignCustomerCollection, CustomerDataSource.NAB);
        }
        catch (Exception exception)
        {
          throw new FenvoliaException("Unable to Synchronize Domino Directory.", exception);
        }
      }
    }

    /// <summary>
    /// Reads rows with RDB_Query over RDB_ConnectionString through the proxy service, then
    /// synchronizes them using RDB_MappedColumns and the access flag. Any failure is wrapped, and
    /// the dataset and service are disposed in finally.
    /// </summary>
    private void SyncRDB()
    {
      DataSet results = null;
      CustomerProxyService cps = new CustomerProxyService();
      try
      {
        results = cps.GetRdbColumns(RDB_ConnectionString, RDB_Query);
        cps.SynchronizeRdbCustomers(results, RDB_MappedColumns, RDB_EudAccessEnabled);
      }
      catch (Exception exception)
      {
        throw new FenvoliaException("Unable to Synchronize Remote Database customer dataset.", exception);
      }
      finally
      {
        if (results != null)
          results.Dispose();
        cps.Dispose();
      }
    }

    /// <summary>
    /// Sends one asynchronous search per LDAP definition that is due to run. Entries are not
    /// synchronized here: each request's RunAsyncCustomerRequest callback does that work and
    /// finishes the definition.
    /// </summary>
    private void SyncLDAP()
    {
      // One timestamp for the whole run. It is stored on each definition and passed with every
      // customer, and cleanup uses it to tell which customers this run touched.
      DateTime syncDate = DateTime.Now;
      // Only the flagged definition fields are loaded. A field the loop reads but that is not
      // flagged here would come back unloaded.
      LdapDefinitionLoadSpan ls = new LdapDefinitionLoadSpan(false);
      ls.SearchRoot.Load = true;
      ls.SearchFilter.Load = true;
      ls.User.Load = true;
      ls.DecryptedPassword.Load = true;
      ls.AgentThreshold.Load = true;
      ls.DateTimeLastSync.Load = true;
      ls.OverrideSchedule.Load = true;
      ls.Active.Load = true;
      ls.Label.Load = true;
      ls.MappedColumns.Load = true;
      ls.UseSsl.Load = true;
      ls.Server.Load = true;

      int SynchedLDAPDefinitionsCount = 0;

      foreach (LdapDefinition ld in LdapDefinitionCollectionService.GetDefinitionsToRun(ls))
      {
        // These marks are persisted by the Save call after the request is sent. The callback
        // clears the running flag when it finishes.
        ld.DateTimeLastSync = syncDate;
        ld.OverrideSchedule = false;
        ld.SynchronizationRunning = true;

        // LDAP definitions fall back to "(objectclass=person)" rather than to the Filter
        // property's default.
        this.Filter = (String.IsNullOrEmpty(ld.SearchFilter) ? "(objectclass=person)" : ld.SearchFilter);
        this.Username = ld.User;
        this.Password = ld.DecryptedPassword;

        this.UseSsl = ld.UseSsl;
        this.LdapSearchRoot = ld.SearchRoot;
        this.LdapServer = ld.Server;

        LdapConnection ldapConnection = new LdapConnection(new LdapDirectoryIdentifier(this.LdapServer));
        ldapConnection.AuthType = AuthType.Basic;
        ldapConnection.SessionOptions.ProtocolVersion = 3;
        if (this.UseSsl)
        {
          ldapConnection.SessionOptions.SecureSocketLayer = true;
          ldapConnection.SessionOptions.VerifyServerCertificate = ServerCallback;
        }
        if (!String.IsNullOrEmpty(this.Username) && !String.IsNullOrEmpty(this.Password))
          ldapConnection.Credential = new NetworkCredential(this.Username, this.Password);

        try
        {
          // A bind failure disposes the connection, logs the definition's label and moves to the
          // next definition, leaving this one unsaved and not counted.
          ldapConnection.Bind();
        }
        catch (Exception ex)
        {
          if (ldapConnection != null)
            ldapConnection.Dispose();

          LoggingManager.Publish(string.Format(@"Unable to connect to the directory server defined by the LDAP Definition: {1}{0}{0}Error details:{0}{2}", Environment.NewLine, ld.Label, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Error, 20);
          continue;
        }

        try
        {
          // MappedColumns holds pairs such as "givenName,FNAME;sn,LNAME;mail,EMAIL". Split on ';'
          // with empty entries removed, then on ',', the first parts give
          // ["givenName","sn","mail"], which are the only attributes requested.
          string[] MappedColumns = ld.MappedColumns.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
          List<string> MappedColumnsList = new List<string>();
          foreach (string mappedColumn in MappedColumns)
          {
            string[] MappedColumn = mappedColumn.Split(new char[] { ',' });
            string fieldName = MappedColumn[0];
            MappedColumnsList.Add(fieldName);
          }

          SearchRequest searchRequest = new SearchRequest(this.LdapSearchRoot, this.Filter, System.DirectoryServices.Protocols.SearchScope.Subtree, MappedColumnsList.ToArray());

          // The state carries the connection, this instance, the definition and a fresh service.
          // The callback owns and disposes the connection and the service.
          LdapAsyncState asyncState = new LdapAsyncState();
          asyncState.DirectorySettings = this;
          asyncState.Connection = ldapConnection;
          asyncState.LdapDefinition = ld;
          asyncState.CustomersSkipped = false;
          asyncState.Service = new CustomerProxyService();

          LoggingManager.Publish(string.Format("Starting synchronization process for LDAP Definition: {0}", ld.Label), LogEntryLevel.Error, 20);
          // With notify-callback processing, RunAsyncCustomerRequest runs for each batch of
          // partial results and once more when the search completes.
          ldapConnection.BeginSendRequest(searchRequest,
          PartialResultProcessing.ReturnPartialResultsAndNotifyCallback, new AsyncCallback(RunAsyncCustomerRequest), asyncState);
          // Persists the running flag and the sync date that the callback passes to the service
          // for every customer and for cleanup.
          LdapDefinitionService.Save(ld);
          // Counts requests started. The catch below logs failures without counting them.
          SynchedLDAPDefinitionsCount++;
        }
        catch (Exception ex)
        {
          LoggingManager.Publish(string.Format(@"An error occured synchronizing entries for the LDAP Definition: {1}{0}{0}Error details:{0}{2}", Environment.NewLine, ld.Label, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Error, 20);
        }
      }

      // If no request was started, no callback will raise the event, so it is raised here to
      // signal that the run is over.
      if (SynchedLDAPDefinitionsCount == 0 && this.LdapSyncCompleted != null)
        this.LdapSyncCompleted(this);
    }

    /// <summary>
    /// Runs for each partial batch and once at completion. Every path that fails to synchronize an
    /// entry sets CustomersSkipped, which later blocks the stale-customer cleanup.
    /// </summary>
    private static void RunAsyncCustomerRequest(IAsyncResult asyncResult)
    {
      LdapAsyncState asyncState = (LdapAsyncState)asyncResult.AsyncState;

      // An incomplete result means a partial batch. GetPartialResults hands over the entries that
      // arrived since the last call.
      if (!asyncResult.IsCompleted)
      {
        try
        {
          PartialResultsCollection prc = asyncState.Connection.GetPartialResults(asyncResult);
          for (int i = 0; i < prc.Count; ++i)
          {
            if (prc[i] is SearchResultEntry)
            {
              SearchResultEntry entry = prc[i] as SearchResultEntry;
              ForeignCustomerData foreignCustomerData = GetCustomerData(entry, asyncState);

              if (asyncState.DirectorySettings.IsValid(foreignCustomerData))
              {
                try
                {
                  // The service call's boolean is OR-ed in, so a single true for any customer
                  // keeps CustomersSkipped true for the rest of the run.
                  asyncState.CustomersSkipped |= asyncState.Service.SynchronizeLDAPCustomer(
                    foreignCustomerData, CustomerDataSource.LDAP, asyncState.LdapDefinition.Identifier, asyncState.LdapDefinition.DateTimeLastSync);
                }
                catch
                {
                  // A throwing customer is treated as skipped and processing continues with the
                  // next entry.
                  asyncState.CustomersSkipped = true;
                }
              }
            }
          }
        }
        catch (Exception e)
        {
          asyncState.CustomersSkipped = true;
          LoggingManager.Publish(string.Format(@"An error occured while synchronizing entries for the LDAP Definition: {1}{0}{0}Some entries may not have been synchronized.{0}{0}Error details:{0}{2}", Environment.NewLine, asyncState.LdapDefinition.Label, ExceptionManager.BuildMessage(e)), LogEntryLevel.Error, 20);
        }
      }
      else
      {
        try
        {
          // EndSendRequest yields whatever entries were not already delivered as partial results.
          SearchResponse response = (SearchResponse)asyncState.Connection.EndSendRequest(asyncResult);

          foreach (SearchResultEntry entry in response.Entries)
          {
            ForeignCustomerData foreignCustomerData = GetCustomerData(entry, asyncState);

            if (asyncState.DirectorySettings.IsValid(foreignCustomerData))
            {
              try
              {
                asyncState.CustomersSkipped |= asyncState.Service.SynchronizeLDAPCustomer(
                  foreignCustomerData, CustomerDataSource.LDAP, asyncState.LdapDefinition.Identifier, asyncState.LdapDefinition.DateTimeLastSync);
              }
              catch
              {
                asyncState.CustomersSkipped = true;
              }
            }
          }
        }
        catch (DirectoryOperationException doe)
        {
          // Entries carried by the failed response are still synchronized. CustomersSkipped is set
          // first, so cleanup will not run after a truncated search.
          LoggingManager.Publish(string.Format(@"A directory operation exception occured while synchronizing entries for the LDAP Definition: {1}{0}{0}A size limit or time limit on the directory server may have been exceeded.{0}Some entries may not have been synchronized.{0}{0}Error details:{0}{2}", Environment.NewLine, asyncState.LdapDefinition.Label, ExceptionManager.BuildMessage(doe)), LogEntryLevel.Error, 20);
          asyncState.CustomersSkipped = true;

          SearchResponse response = (SearchResponse)doe.Response;
          foreach (SearchResultEntry entry in response.Entries)
          {
            ForeignCustomerData foreignCustomerData = GetCustomerData(entry, asyncState);

            if (asyncState.DirectorySettings.IsValid(foreignCustomerData))
            {
              try
              {
                asyncState.CustomersSkipped |= asyncState.Service.SynchronizeLDAPCustomer(
                  foreignCustomerData, CustomerDataSource.LDAP, asyncState.LdapDefinition.Identifier, asyncState.LdapDefinition.DateTimeLastSync);
              }
              catch
              {
                asyncState.CustomersSkipped = true;
              }
            }
          }
        }
        catch (Exception e)
        {
          asyncState.CustomersSkipped = true;
          LoggingManager.Publish(string.Format(@"An error occured while synchronizing entries for the LDAP Definition: {1}{0}{0}Some entries may not have been synchronized.{0}{0}Error details:{0}{2}", Environment.NewLine, asyncState.LdapDefinition.Label, ExceptionManager.BuildMessage(e)), LogEntryLevel.Error, 20);
        }
        finally
        {
          // cleanup customers
          if (!asyncState.CustomersSkipped)
            asyncState.Service.CleanupLDAPCustomers(asyncState.LdapDefinition.Identifier, asyncState.LdapDefinition.DateTimeLastSync);

          // Both objects were created in SyncLDAP for this request and are released here on every
          // outcome.
          if (asyncState.Connection != null)
            asyncState.Connection.Dispose();

          if (asyncState.Service != null)
            asyncState.Service.Dispose();

          // notify the service that the sync is complete
          if (asyncState.DirectorySettings.LdapSyncCompleted != null)
            asyncState.DirectorySettings.LdapSyncCompleted(asyncState.DirectorySettings);

          // The last-sync time is replaced with the finish time, after the service calls have
          // already used the run's start time.
          asyncState.LdapDefinition.DateTimeLastSync = DateTime.Now;
          asyncState.LdapDefinition.SynchronizationRunning = false;
          asyncState.LdapDefinition.OverrideSchedule = false;
          LdapDefinitionService.Save(asyncState.LdapDefinition);

          LoggingManager.Publish(string.Format(@"The synchronization process has completed for LDAP Definition: {0}", asyncState.LdapDefinition.Label), LogEntryLevel.Error, 20);
        }
      }
    }

    /// <summary>
    /// Builds a customer from one entry by following the definition's "attribute,TARGET" pairs.
    /// Targets that are positive integers become rows in a custom-field table. On an error the
    /// partly filled object is still returned, and the error is published.
    /// </summary>
    private static ForeignCustomerData GetCustomerData(SearchResultEntry entry, LdapAsyncState state)
    {
      ForeignCustomerData customerData = new ForeignCustomerData();
      // Custom fields travel as a one-table DataSet with ID_FIELD and DATA columns, one row per
      // numeric mapping.
      DataSet customFields = new DataSet();
      customFields.Tables.Add(new DataTable());
      customFields.Tables[0].Columns.Add("ID_FIELD");
      customFields.Tables[0].Columns.Add("DATA");

      ForeignDirectory fd = state.DirectorySettings;

      try
      {
        customerData.Source = (int)fd.Type;
        string[] MappedColumns = state.LdapDefinition.MappedColumns.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (string mappedColumn in MappedColumns)
        {
          string[] MappedColumn = mappedColumn.Split(new char[] { ',' });
          // A pair without a comma makes MappedColumn[1] throw in the switch below. The outer
          // catch then ends mapping for this entry, leaving CustomFields unset.
          string fieldName = MappedColumn[0];

          switch (MappedColumn[1])
          {
            case "LNAME":
              customerData.LastName = fd.ObjectToString(entry, fieldName);
              break;
            case "FNAME":
              customerData.FirstName = fd.ObjectToString(entry, fieldName);
              break;
            case "EMAIL":
              customerData.Email = fd.ObjectToString(entry, fieldName);
              break;
            case "PHONE":
              customerData.Phone = fd.ObjectToString(entry, fieldName);
              break;
            case "FAX":
              customerData.Fax = fd.ObjectToString(entry, fieldName);
              break;
            case "CELLULAR":
              customerData.Cellular = fd.ObjectToString(entry, fieldName);
              break;
            case "LOCATION":
              customerData.Location = fd.ObjectToString(entry, fieldName);
              break;
            case "DEPT":
              customerData.Department = fd.ObjectToString(entry, fieldName);
              break;
            case "LOGIN":
              customerData.Login = fd.ObjectToString(entry, fieldName);
              break;
            case "ADDRESS":
              // The first value is split on Environment.NewLine into three lines. For example, "1
              // Main St" + NewLine + "Suite 2" gives Address1 "1 Main St", Address2 "Suite 2" and
              // Address3 null.
              customerData.Address1 = fd.ObjectToStringElement(entry, fieldName, Environment.NewLine, 0);
              customerData.Address2 = fd.ObjectToStringElement(entry, fieldName, Environment.NewLine, 1);
              customerData.Address3 = fd.ObjectToStringElement(entry, fieldName, Environment.NewLine, 2);
              break;
            case "CITY":
              customerData.City = fd.ObjectToString(entry, fieldName);
              break;
            case "STATE":
              customerData.State = fd.ObjectToString(entry, fieldName);
              break;
            case "ZIP":
              customerData.ZIP = fd.ObjectToString(entry, fieldName);
              break;
            case "COUNTRY":
              customerData.Country = fd.ObjectToString(entry, fieldName);
              break;
            case "TITLE":
              customerData.Title = fd.ObjectToString(entry, fieldName);
              break;
            case "MANAGER":
              // Uses the cn value when the attribute holds a DN with cn=; otherwise falls back to
              // the raw value, so a plain name is kept.
              var mgr = fd.ParseX500Attribute(entry, fieldName, "cn");
              customerData.Manager = !string.IsNullOrEmpty(mgr) ? mgr : fd.ObjectToString(entry, fieldName);
              break;
            case "COMPANY":
              customerData.CompanyName = fd.ObjectToString(entry, fieldName);
              break;
            case "GROUP":
              // Joins the cn value from every value of the attribute. For example, two group DNs
              // give "Admins,Users".
              customerData.GroupName = fd.ParseX500Attribute(entry, fieldName, "cn", true);
              break;
            case "SYNC_KEY":
              customerData.SyncKey = fd.ObjectToString(entry, fieldName);
              break;
            case "CUSTOMER_NUMBER":
              customerData.CustomerNumber = fd.ObjectToString(entry, fieldName);
              break;
            default:
              try
              {
                int customFieldId = 0;
                // A target such as "12" (from "extensionAttribute1,12") adds a row with ID_FIELD
                // "12" and the attribute's value. Zero, negative or non-numeric targets are
                // ignored.
                if (!string.IsNullOrEmpty(MappedColumn[1]) && int.TryParse(MappedColumn[1], out customFieldId) && customFieldId > 0)
                {
                  DataRow customFieldRow = customFields.Tables[0].NewRow();
                  customFieldRow["ID_FIELD"] = MappedColumn[1];
                  customFieldRow["DATA"] = fd.ObjectToString(entry, fieldName);
                  customFields.Tables[0].Rows.Add(customFieldRow);
                }
              }
              catch
              {
              }
              break;
          }
        }
        customerData.CustomFields = customFields;
      }
      catch (Exception exception)
      {
        // The published error names the definition and any names or email filled before the
        // failure. The caller still gets the object and validates it.
        FenvoliaException we = new FenvoliaException("Failed to populate the ForeignCustomerData object for an LDAP customer during LDAP Sync.",
          exception);
        we.AdditionalInformation.Add("LDAP Defintion", state.LdapDefinition.Label);
        if (customerData != null)
        {
          if (customerData.FirstName != null)
            we.AdditionalInformation.Add("First Name: ", customerData.FirstName);
          if (customerData.LastName != null)
            we.AdditionalInformation.Add("Last Name: ", customerData.LastName);
          if (customerData.Email != null)
            we.AdditionalInformation.Add("Email : ", customerData.Email);
        }
        ExceptionManager.Publish(we);
      }

      return customerData;
    }

    /// <summary>
    /// For each due AD definition, searches synchronously with paging, maps a fixed attribute set,
    /// and sends valid customers in one SynchronizeCustomerCollection call tagged with the
    /// definition and its group setting. Any error throws out of the loop, so later definitions are
    /// not processed in that run.
    /// </summary>
    private void SyncAD()
    {
      DateTime syncDate = DateTime.Now;

      ActiveDirectoryDefinitionLoadSpan ls = new ActiveDirectoryDefinitionLoadSpan(false);
      ls.SearchRoot.Load = true;
      ls.SearchFilter.Load = true;
      ls.User.Load = true;
      ls.DecryptedPassword.Load = true;
      ls.AgentThreshold.Load = true;
      ls.DateTimeLastSync.Load = true;
      ls.OverrideSchedule.Load = true;
      ls.Active.Load = true;
      ls.Label.Load = true;
      ls.SynchronizeGroups.Load = true;

      foreach (ActiveDirectoryDefinition ad in ActiveDirectoryDefinitionCollectionService.GetDefinitionsToRun(ls))
      {
        // The instance settings are overwritten from the definition. Path normalizes the scheme
        // prefix, and an empty filter falls back to the Filter default.
        this.Path = ad.SearchRoot;
        this.Filter = ad.SearchFilter;
        this.Username = ad.User;
        this.Password = ad.DecryptedPassword;

        SearchResultCollection results = null;
        DirectorySearcher searcher = null;
        try
        {
          searcher = new DirectorySearcher();
          //only use a username and password when specified
          if (this.username == null || this.username.Length == 0)
            searcher.SearchRoot = new DirectoryEntry(this.path);
          else
            searcher.SearchRoot = new DirectoryEntry(this.path, this.username, this.password);

          searcher.Filter = this.Filter;
          searcher.SearchScope = System.DirectoryServices.SearchScope.Subtree;
          searcher.ReferralChasing = ReferralChasingOption.All;
          searcher.CacheResults = false;
          // A non-zero PageSize makes FindAll use paged searching, so result sets larger than one
          // server page are still returned in full.
          searcher.PageSize = 1000;
          searcher.PropertiesToLoad.Add("objectCategory");
          searcher.PropertiesToLoad.Add("objectClass");
          searcher.PropertiesToLoad.Add("givenName");
          searcher.PropertiesToLoad.Add("sn");
          searcher.PropertiesToLoad.Add("mail");
          searcher.PropertiesToLoad.Add("userPrincipalName");
          searcher.PropertiesToLoad.Add("samAccountName");
          searcher.PropertiesToLoad.Add("telephoneNumber");
          searcher.PropertiesToLoad.Add("facsimileTelephoneNumber");
          searcher.PropertiesToLoad.Add("mobile");
          searcher.PropertiesToLoad.Add("physicalDeliveryOfficeName");
          searcher.PropertiesToLoad.Add("department");
          searcher.PropertiesToLoad.Add("streetAddress");
          searcher.PropertiesToLoad.Add("l");
          searcher.PropertiesToLoad.Add("st");
          searcher.PropertiesToLoad.Add("postalCode");
          searcher.PropertiesToLoad.Add("co");
          searcher.PropertiesToLoad.Add("title");
          searcher.PropertiesToLoad.Add("manager");
          searcher.PropertiesToLoad.Add("company");
          searcher.PropertiesToLoad.Add("objectGUID");
          searcher.PropertiesToLoad.Add("whenCreated");
          searcher.PropertiesToLoad.Add("whenChanged");
          searcher.PropertiesToLoad.Add("distinguishedName");
          searcher.PropertiesToLoad.Add("memberOf");
        }
        catch (Exception e)
        {
          if (searcher != null)
            searcher.Dispose();

          // The definition label is attached to each wrapped error. Throwing here stops the loop
          // before this definition is saved.
          FenvoliaException we = new FenvoliaException("Unable to initialize to DirectorySearch object.", e);
          we.AdditionalInformation.Add("AD Definition", ad.Label);
          throw we;
        }

        try
        {
          results = searcher.FindAll();
        }
        catch (InvalidOperationException ioe)
        {
          FenvoliaException we = new FenvoliaException("Unable to invoke FindAll() method on DirectorySearcher object.  Possible cause: The SearchRoot " +
            "property is not set or invalid credentials.", ioe);
          we.AdditionalInformation.Add("AD Definition", ad.Label);
          throw we;
        }
        catch (NotSupportedException nse)
        {
          FenvoliaException we = new FenvoliaException("Unable to invoke FindAll() method on DirectorySearcher object.  Possible cause: Searching is not " +
            "supported by the provider being used or invalid credentials.", nse);
          we.AdditionalInformation.Add("AD Definition", ad.Label);
          throw we;
        }
        catch (Exception e)
        {
          FenvoliaException we = new FenvoliaException("Unable to invoke FindAll() method on DirectorySearcher object.  Possible cause: " +
            "Invalid credentials.", e);
          we.AdditionalInformation.Add("AD Definition", ad.Label);
          throw we;
        }
        finally
        {
          if (searcher != null)
            searcher.Dispose();
        }

        ForeignCustomerData foreignCustomerData = null;
        ForeignCustomerCollection foreignCustomerCollection = new ForeignCustomerCollection();
        try
        {
          foreach (SearchResult result in results)
          {
            try
            {
              foreignCustomerData = new ForeignCustomerData();
              foreignCustomerData.FirstName = ObjectToString(result, "givenName");
              foreignCustomerData.LastName = ObjectToString(result, "sn");
              foreignCustomerData.Email = ObjectToString(result, "mail");
              // Login comes from userPrincipalName. SecondaryLogin is resolved from the
              // distinguished name and is empty if resolution fails.
              foreignCustomerData.Login = ObjectToString(result, "userPrincipalName");
              foreignCustomerData.SecondaryLogin = this.GetSecondaryLogin(result);
              foreignCustomerData.Source = (int)Type;
              foreignCustomerData.Phone = ObjectToString(result, "telephoneNumber");
              foreignCustomerData.Fax = ObjectToString(result, "facsimileTelephoneNumber");
              foreignCustomerData.Cellular = ObjectToString(result, "mobile");
              foreignCustomerData.Location = ObjectToString(result, "physicalDeliveryOfficeName");
              foreignCustomerData.Department = ObjectToString(result, "department");
              foreignCustomerData.City = ObjectToString(result, "l");
              foreignCustomerData.State = ObjectToString(result, "st");
              foreignCustomerData.ZIP = ObjectToString(result, "postalCode");
              foreignCustomerData.Country = ObjectToString(result, "co");
              foreignCustomerData.Title = ObjectToString(result, "title");
              foreignCustomerData.Manager = ParseX500Attribute(result, "manager", "cn");
              foreignCustomerData.CompanyName = ObjectToString(result, "company");
              // The objectGUID bytes become hyphenated hex, for example "0A-FF-...", and are used
              // as the SyncKey.
              foreignCustomerData.SyncKey = ByteArrayToString(result, "objectGUID");
              // A missing or non-DateTime value yields DateTime(1,1,1) instead of throwing.
              foreignCustomerData.Created = ZuluToDateTime(result, "whenCreated");
              foreignCustomerData.Modified = ZuluToDateTime(result, "whenChanged");
              foreignCustomerData.Address1 = ObjectToStringElement(result, "streetAddress", Environment.NewLine, 0);
              foreignCustomerData.Address2 = ObjectToStringElement(result, "streetAddress", Environment.NewLine, 1);
              foreignCustomerData.Address3 = ObjectToStringElement(result, "streetAddress", Environment.NewLine, 2);
              // Every group cn from memberOf is joined with commas. The proxy service receives
              // ad.SynchronizeGroups to decide whether this value is used.
              foreignCustomerData.GroupName = ParseX500Attribute(result, "memberOf", "cn", true);
              if (IsValid(foreignCustomerData))
                foreignCustomerCollection.Add(foreignCustomerData);
            }
            catch (Exception exception)
            {
              FenvoliaException we = new FenvoliaException("Failed to populate the ForeignCustomerData object for an AD customer during AD Sync.",
                exception);
              we.AdditionalInformation.Add("AD Definition", ad.Label);
              if (foreignCustomerData != null)
              {
                if (foreignCustomerData.FirstName != null)
                  we.AdditionalInformation.Add("First Name: ", foreignCustomerData.FirstName);
                if (foreignCustomerData.LastName != null)
                  we.AdditionalInformation.Add("Last Name: ", foreignCustomerData.LastName);
                if (foreignCustomerData.Email != null)
                  we.AdditionalInformation.Add("Email : ", foreignCustomerData.Email);
              }
              ExceptionManager.Publish(we);
            }
          }
        }
        catch (Exception exception)
        {
          FenvoliaException we = new FenvoliaException("Unable to enumerate SearchResultsCollection object.", exception);
          we.AdditionalInformation.Add("AD Definition", ad.Label);
          throw we;
        }
        if (results != null)
          results.Dispose();

        // A search with no valid customers still records the sync time and clears the override, so
        // the definition is not rerun at once.
        if (foreignCustomerCollection.Count < 1)
        {
          ad.DateTimeLastSync = syncDate;
          ad.OverrideSchedule = false;
          ActiveDirectoryDefinitionService.Save(ad);
        }
        else
        {
          using (CustomerProxyService proxy = new CustomerProxyService())
          {
            try
            {
              // The sync time and override are saved only after the proxy call succeeds. A failure
              // throws without saving, so the definition stays due.
              proxy.SynchronizeCustomerCollection(foreignCustomerCollection, CustomerDataSource.AD, ad.Identifier, ad.SynchronizeGroups);
              ad.DateTimeLastSync = syncDate;
              ad.OverrideSchedule = false;
              ActiveDirectoryDefinitionService.Save(ad);
            }
            catch (Exception exception)
            {
              FenvoliaException we = new FenvoliaException("Unable to Synchronize AD customer collection.", exception);
              we.AdditionalInformation.Add("AD Definition", ad.Label);
              throw we;
            }
          }
        }
      }
    }

    /// <summary>
    /// Fetches CRM customers with the stored server, database and credentials, then synchronizes
    /// them in one proxy call. Errors are wrapped, and the service is disposed in finally.
    /// </summary>
    private void SyncCRM()
    {
      CustomerProxyService cps = new CustomerProxyService();
      DataSet results = new DataSet();

      try
      {
        results = cps.GetCRMCustomers(CRMserver, CRMdatabase, CRMusername, CRMpassword);
        cps.SynchronizeCRMCustomers(results);
      }
      catch (Exception exception)
      {
        throw new FenvoliaException("Unable to Synchronize CRM customer dataset.", exception);
      }
      finally
      {
        cps.Dispose();
      }
    }

    #endregion

    #region Agent sync helper methods

    /// <summary>
    /// An AD LDAP Request (standard sync) that provides the secondary login.
    /// </summary>
    /// <param name="searchResult"></param>
    /// <returns></returns>
    private string GetSecondaryLogin(SearchResult searchResult)
    {
      // Resolves the NT-style login from the entry's distinguished name. When distinguishedName is
      // absent, null is passed to the resolver.
      string distinguishedName = ObjectToString(searchResult, "distinguishedName");

      try
      {
        return DsUtilities.ResolveNtStyleLoginName(distinguishedName);
      }
      catch (Exception e)
      {
        // The first failure on this instance is logged; later failures return an empty string
        // silently.
        if (!this.AdScanSecondaryLoginErrorMessageLogged)
        {
          this.AdScanSecondaryLoginErrorMessageLogged = true;
          Exception notResolved = new Exception("Unable to resolve Secondary Login.", e);
          LoggingManager.Publish(ExceptionManager.BuildMessage(notResolved), LogEntryLevel.Error);
        }
        return string.Empty;
      }
    }

    /// <summary>
    /// An AD LDAP Request (general) that provides the secondary login.
    /// </summary>
    /// <param name="searchResult"></param>
    /// <returns></returns>
    private string GetDefaultSecondaryLogin(SearchResult searchResult)
    {
      string fullLogin = ObjectToString(searchResult, "userPrincipalName");
      string samAccountName = ObjectToString(searchResult, "samAccountName");

      if (samAccountName == null || samAccountName.Equals(string.Empty))
        return "";

      if (fullLogin == null || fullLogin.Equals(string.Empty))
        return samAccountName;

      try
      {
        // LastIndexOf returns -1 when there is no '@', so index becomes 0 and the text before the
        // first dot is taken as the domain.
        int index = fullLogin.LastIndexOf("@") + 1;

        if (index < 0)
          return samAccountName;

        int pointOffset = fullLogin.IndexOf('.', index);

        if (pointOffset < 0)
          return samAccountName;

        string domain = fullLogin.Substring(index, pointOffset - index);

        if (domain == null || domain == string.Empty)
          return samAccountName;

        domain = domain.ToUpper();

        return domain + "\\" + samAccountName;
      }
      catch
      {
        return samAccountName;
      }
    }

    /// <summary>
    /// A customer needs at least a first or a last name; email or login alone are not enough.
    /// </summary>
    private bool IsValid(ForeignCustomerData input)
    {
      if (String.IsNullOrEmpty(input.FirstName) && String.IsNullOrEmpty(input.LastName))
        return false;

      return true;
    }

    #endregion

    #region Agent sync private utility methods

    /// <summary>
    /// Returns the first value as BitConverter's hyphenated hex, such as {0x0A,0xFF} giving
    /// "0A-FF". Non-binary or missing values, and any exception, yield null. The overload below
    /// does the same for protocol entries.
    /// </summary>
    private string ByteArrayToString(SearchResult searchResult, string propertyName)
    {
      try
      {
        ResultPropertyValueCollection collection = searchResult.Properties[propertyName];
        if (collection != null && collection.Count > 0 && collection[0] is byte[])
          return BitConverter.ToString((Byte[])collection[0]);
        return (null);
      }
      catch
      {
        return (null);
      }
    }

    private string ByteArrayToString(SearchResultEntry searchResult, string propertyName)
    {
      try
      {
        DirectoryAttribute collection = searchResult.Attributes[propertyName];
        if (collection != null && collection.Count > 0 && collection[0] is byte[])
          return BitConverter.ToString((Byte[])collection[0]);
        return (null);
      }
      catch
      {
        return (null);
      }
    }

    /// <summary>
    /// Checks that an object with this GUID exists under Path, given the hyphenated hex produced by
    /// ByteArrayToString.
    /// </summary>
    private bool ValidateADEntryGUID(string guid)
    {
      DirectoryEntry de = new DirectoryEntry(this.Path);
      DirectorySearcher ds = new DirectorySearcher(de);

      // Turns "0A-FF" into "\0A\FF", the backslash-escaped byte form that LDAP filters accept for
      // binary values.
      guid = "\\" + guid.Replace('-', '\\');

      ds.Filter = "(objectGUID=" + guid + ")";

      SearchResult sr = ds.FindOne();

      bool retVal = (sr != null) ? true : false;

      if (ds != null)
        ds.Dispose();

      return (retVal);
    }

    /// <summary>
    /// Splits the first value on a delimiter string and returns the piece at index. An index past
    /// the last piece, a missing value or any exception gives null.
    /// </summary>
    private string ObjectToStringElement(SearchResult searchResult, string propertyName, string stringDelim, int index)
    {
      try
      {
        ResultPropertyValueCollection collection = searchResult.Properties[propertyName];
        // Each multi-character delimiter is first replaced by this single character so that
        // Split(char) can be used.
        char newDelim = '\u007F';
        if (collection != null && collection.Count > 0)
        {
          string[] s = collection[0].ToString().Replace(stringDelim, newDelim.ToString()).Split(newDelim);
          if (index < s.Length)
            return (s[index]);
        }
        return (null);
      }
      catch
      {
        return (null);
      }
    }

    /// <summary>
    /// Same splitting as the SearchResult overload, for protocol entries; used for ADDRESS mappings
    /// in GetCustomerData.
    /// </summary>
    private string ObjectToStringElement(SearchResultEntry searchResult, string propertyName, string stringDelim, int index)
    {
      try
      {
        DirectoryAttribute collection = searchResult.Attributes[propertyName];
        char newDelim = '\u007F';
        if (collection != null && collection.Count > 0)
        {
          string[] s = collection[0].ToString().Replace(stringDelim, newDelim.ToString()).Split(newDelim);
          if (index < s.Length)
            return (s[index]);
        }
        return (null);
      }
      catch
      {
        return (null);
      }
    }

    /// <summary>
    /// Returns only the first value as a string. A byte[] value is decoded as ASCII; no value, or
    /// any exception, gives null.
    /// </summary>
    private string ObjectToString(SearchResult searchResult, string propertyName)
    {
      try
      {
        ResultPropertyValueCollection collection = searchResult.Properties[propertyName];
        if (collection != null && collection.Count > 0)
        {
          if (collection[0] is byte[])
          {
            ASCIIEncoding enc = new ASCIIEncoding();
            return enc.GetString((collection[0] as byte[]));
          }
          return (collection[0].ToString());
        }
        return (null);
      }
      catch
      {
        return (null);
      }
    }

    /// <summary>
    /// Protocol-entry twin of the method above, used by GetCustomerData. Attributes returned as
    /// byte arrays are decoded as ASCII.
    /// </summary>
    private string ObjectToString(SearchResultEntry searchResult, string propertyName)
    {
      try
      {
        DirectoryAttribute collection = searchResult.Attributes[propertyName];
        if (collection != null && collection.Count > 0)
        {
          if (collection[0] is byte[])
          {
            ASCIIEncoding enc = new ASCIIEncoding();
            return enc.GetString((collection[0] as byte[]));
          }
          return (collection[0].ToString());
        }
        return (null);
      }
      catch
      {
        return (null);
      }
    }

    /// <summary>
    /// Concatenates all values with no separator, so ["a","b"] gives "ab". An existing but empty
    /// collection gives "", a null collection gives null.
    /// </summary>
    private string StringArrayToString(SearchResult searchResult, string propertyName)
    {
      string retVal = "";
      try
      {
        ResultPropertyValueCollection collection = searchResult.Properties[propertyName];
        if (collection != null)
        {
          for (int i = 0; i < collection.Count; ++i)
            retVal += collection[i];

          return (retVal);
        }
        return (null);
      }
      catch
      {
        return (null);
      }
    }

    /// <summary>
    /// Same concatenation for protocol entries, with the same results on null and empty
    /// collections.
    /// </summary>
    private string StringArrayToString(SearchResultEntry searchResult, string propertyName)
    {
      string retVal = "";
      try
      {
        DirectoryAttribute collection = searchResult.Attributes[propertyName];
        if (collection != null)
        {
          for (int i = 0; i < collection.Count; ++i)
            retVal += collection[i];

          return (retVal);
        }
        return (null);
      }
      catch
      {
        return (null);
      }
    }

    /// <summary>
    /// Returns the value at index. An index at or beyond Count gives null, and a negative index
    /// throws inside the try, which also gives null.
    /// </summary>
    private string StringArrayIndexToString(SearchResult searchResult, string propertyName, int index)
    {
      try
      {
        ResultPropertyValueCollection collection = searchResult.Properties[propertyName];
        if (collection != null && index < collection.Count)
          return (collection[index].ToString());

        return (null);
      }
      catch
      {
        return (null);
      }
    }

    private string StringArrayIndexToString(SearchResultEntry searchResult, string propertyName, int index)
    {
      try
      {
        DirectoryAttribute collection = searchResult.Attributes[propertyName];
        if (collection != null && index < collection.Count)
          return (collection[index].ToString());

        return (null);
      }
      catch
      {
        return (null);
      }
    }

    /// <summary>
    /// Returns the first value when it is already a DateTime. Otherwise, and on any error, it
    /// returns DateTime(1,1,1) as the "no date" value.
    /// </summary>
    private DateTime ZuluToDateTime(SearchResult searchResult, string propertyName)
    {
      DateTime retVal;
      try
      {
        ResultPropertyValueCollection collection = searchResult.Properties[propertyName];
        if (collection != null && collection.Count > 0 && collection[0] is DateTime)
        {
          retVal = (DateTime)collection[0];
        }
        else
        {
          retVal = new DateTime(1, 1, 1);
        }
      }
      catch
      {
        retVal = new DateTime(1, 1, 1);
      }

      return (retVal);
    }

    /// <summary>
    /// Formats the given value as is, with no conversion to UTC. Any formatting error returns an
    /// empty string.
    /// </summary>
    private string DateTimeToZulu(DateTime dateTime)
    {
      try
      {
        return (dateTime.ToString("yyyyMMddHHmmss.0Z"));
      }
      catch
      {
        return ("");
      }
    }

    /// <summary>
    /// Shorthand that returns only the first matching value from the first attribute value.
    /// </summary>
    private string ParseX500Attribute(SearchResult searchResult, string propertyName, string attribute)
    {
      return ParseX500Attribute(searchResult, propertyName, attribute, false);
    }

    /// <summary>
    /// Extracts one RDN type from DN strings. For "CN=Smith\, John,OU=Sales,DC=corp" and "cn",
    /// escaped commas become ';', splitting gives "CN=Smith; John", and removing "cn=" and
    /// restoring ';' yields "Smith, John".
    /// </summary>
    private string ParseX500Attribute(SearchResult searchResult, string propertyName, string attribute, bool allValues)
    {
      // Lower-casing and appending '=' makes matching case-insensitive and stops "cn" from
      // matching a type that only begins with those letters.
      attribute = attribute.ToLower() + "=";
      string[] split;
      string propVal;
      string retVal = null;

      try
      {
        ResultPropertyValueCollection collection = searchResult.Properties[propertyName];
        if (collection == null)
          return (null);

        if (!allValues)
        {
          // Only the first value is examined; an empty collection throws here and the catch
          // returns null.
          propVal = collection[0].ToString();
          if (propVal.ToLower().IndexOf(attribute) == -1)
            return (null);

          // Escaped commas are hidden as ';' so that splitting on ',' does not break a value in
          // two. Every ';' is turned back into ',' afterwards.
          split = propVal.Replace(@"\,", ";").Split(',');

          foreach (string s in split)
          {
            if (s.ToLower().StartsWith(attribute))
              return (s.Remove(0, attribute.Length).Replace(";", ","));
          }
        }
        else
        {
          // Each value contributes every matching component followed by a comma, so
          // "CN=Admins,DC=x" and "CN=Users,DC=x" build "Admins,Users," before trimming.
          for (int index = 0; index < collection.Count; index++)
          {
            propVal = collection[index].ToString();
            if (propVal.ToLower().IndexOf(attribute) == -1)
              continue;

            split = propVal.Replace(@"\,", ";").Split(',');

            foreach (string s in split)
            {
              if (s.ToLower().StartsWith(attribute))
                retVal += string.Format("{0},", s.Remove(0, attribute.Length).Replace(";", ","));
            }
          }

          // If no value matched, retVal is still null. TrimEnd then throws, and the catch returns
          // null.
          retVal = retVal.TrimEnd(',');
        }
      }
      catch
      {
        retVal = (null);
      }

      return (retVal);
    }

    private string ParseX500Attribute(SearchResultEntry searchResult, string propertyName, string attribute)
    {
      return ParseX500Attribute(searchResult, propertyName, attribute, false);
    }

    /// <summary>
    /// Same DN parsing for protocol entries. GetCustomerData uses it for MANAGER with a raw-value
    /// fallback and for GROUP with allValues set.
    /// </summary>
    private string ParseX500Attribute(SearchResultEntry searchResult, string propertyName, string attribute, bool allValues)
    {
      attribute = attribute.ToLower() + "=";
      string[] split;
      string propVal;
      string retVal = null;

      try
      {
        DirectoryAttribute collection = searchResult.Attributes[propertyName];
        if (collection == null)
          return (null);

        if (!allValues)
        {
          propVal = collection[0].ToString();
          if (propVal.ToLower().IndexOf(attribute) == -1)
            return (null);

          split = propVal.Replace(@"\,", ";").Split(',');

          foreach (string s in split)
          {
            if (s.ToLower().StartsWith(attribute))
              return (s.Remove(0, attribute.Length).Replace(";", ","));
          }
        }
        else
        {
          for (int index = 0; index < collection.Count; index++)
          {
            propVal = collection[index].ToString();
            if (propVal.ToLower().IndexOf(attribute) == -1)
              continue;

            split = propVal.Replace(@"\,", ";").Split(',');

            foreach (string s in split)
            {
              if (s.ToLower().StartsWith(attribute))
                retVal += string.Format("{0},", s.Remove(0, attribute.Length).Replace(";", ","));
            }
          }

          retVal = retVal.TrimEnd(',');
        }
      }
      catch
      {
        retVal = (null);
      }

      return (retVal);
    }

    #endregion
  }
}
