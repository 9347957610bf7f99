using System;
using System.IO;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Diagnostics;
using System.Reflection;
using System.Xml;
using System.Runtime.InteropServices;

namespace Fenvolia.cSupport.Setup
{
    public class IIS6Services
    {
        /// <summary>
        /// Written to the pool's AppPoolIdentityType by SetUserOnApplicationPool, alongside
        /// WAMUserName and WAMUserPass, so the pool runs under the account given there.
        /// </summary>
        private const int MD_APPPOOL_IDENTITY_TYPE_SPECIFICUSER = 3;

        /// <summary>
        /// Stops the Application Pool with the provided name by executing
        /// the Stop method of for the IIS://localhost/W3SVC/AppPoolName
        /// directory entry.
        /// </summary>
        /// <param name="applicationPoolName"></param>
        public static void StopApplicationPool(string applicationPoolName)
        {
            // The pool is bound by name directly under AppPools, and Invoke calls its ADSI Stop
            // method; nothing is caught, so any binding or invoke failure reaches the caller.
            string dePath = "IIS://localhost/W3SVC/AppPools/" + applicationPoolName;

            DirectoryEntry appPoolDE = new DirectoryEntry(dePath);
            appPoolDE.Invoke("Stop");

        }

        /// <summary>
        /// Starts the Application Pool with the provided name by executing
        /// the Start method of for the IIS://localhost/W3SVC/AppPoolName
        /// directory entry.
        /// </summary>
        /// <param name="applicationPoolName"></param>
        public static void StartApplicationPool(string applicationPoolName)
        {
            // Uses the same path as StopApplicationPool but invokes Start; failures are not caught
            // here either.
            string dePath = "IIS://localhost/W3SVC/AppPools/" + applicationPoolName;

            DirectoryEntry appPoolDE = new DirectoryEntry(dePath);
            appPoolDE.Invoke("Start");

        }
        /// <summary>
        /// This method accepts the name of an application pool and tries to determine the username
        /// that runs the app pool.
        /// </summary>
        /// <param name="appPoolName">The name of the IIS application pool. IE DefaultAppPool.</param>
        /// <returns></returns>
        public static string GetUserName(string appPoolName)
        {
            // Entry trace line, repeated by most methods here, logs the time plus the declaring
            // type and method name found through reflection.
            Trace.WriteLine(String.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));

            string userName = null;
            try
            {
                // The matching Unindent is in finally, so the indent level is restored even when
                // the property read below throws.
                Trace.Indent();

                Trace.WriteLine("Looking for user name for app pool '" + appPoolName + "'");
                string dePath = "IIS://localhost/W3SVC/AppPools/" + appPoolName;
                DirectoryEntry appPool = new DirectoryEntry(dePath);
                // Reads the first value of the pool's WAMUserName property, the same property
                // SetUserOnApplicationPool writes.
                userName = appPool.Properties["WAMUserName"][0].ToString();
                // A local account such as .\svcApp on machine WEB01 becomes WEB01\svcApp, while
                // domain accounts pass through unchanged; Replace rewrites every occurrence of .\
                // in the string, not just the prefix.
                if (userName.StartsWith(".\\"))
                    userName = userName.Replace(".\\", Environment.MachineName + "\\");
            }
            finally
            {
                Trace.Unindent();
            }

            // return user name
            return userName;
        }

        /// <summary>
        /// Accepts a list of one or more virtual directory metabase objects and returns the
        /// application pool id of the first one.
        /// </summary>
        /// <param name="virtualDirectories"></param>
        /// <returns></returns>
        public static string GetAppPool(List<DirectoryEntry> virtualDirectories)
        {
            Trace.WriteLine(String.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));

            // take first item in collection and assume its app pool is target app pool - 
            DirectoryEntry virtualDirectory = virtualDirectories[0];
            // Only element 0 is read, so the list must not be empty: an empty List makes the
            // indexer throw ArgumentOutOfRangeException. Any further entries are ignored even when
            // their pools differ. The lists from GetVirtualDirectoriesByName and
            // GetVirtualDirectoriesByFilePath have the right type but can be empty.
            return virtualDirectory.Properties["AppPoolId"][0].ToString();
        }

        /// <summary>
        /// Locates and returns a list of virtual directories from the local server by name.
        /// </summary>
        /// <param name="virtualDirectoryName"></param>
        /// <returns></returns>
        public static List<DirectoryEntry> GetVirtualDirectoriesByName(string virtualDirectoryName)
        {
            // Overload that searches the local machine.
            return GetVirtualDirectoriesByName(virtualDirectoryName, "localhost");
        }

        /// <summary>
        /// Locates and returns a list of virtual directories from a specific server by name.
        /// </summary>
        /// <param name="virtualDirectoryName"></param>
        /// <param name="server"></param>
        /// <returns></returns>
        public static List<DirectoryEntry> GetVirtualDirectoriesByName(string virtualDirectoryName, string server)
        {
            Trace.WriteLine(String.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));

            // Saved so the finally block can put the trace indent back exactly, however many
            // Indent calls the nested loops made.
            int indentLevel = Trace.IndentLevel;

            List<DirectoryEntry> virtualDirectories = new List<DirectoryEntry>();

            try
            {
                Trace.Indent();

                Trace.WriteLine(String.Format("Looking for virtual directory with 'Name' = '{0}' and 'Server' = '{1}'.", virtualDirectoryName, server));

                // Root of the web service on the chosen server; its children include one
                // IIsWebServer entry per web site plus other node types, which the loop skips.
                DirectoryEntry deIIS = new DirectoryEntry("IIS://" + server + "/W3SVC");
                Trace.WriteLine(String.Format("{0}.{1}", deIIS.SchemaClassName, deIIS.Name));

                DirectoryEntries websites = deIIS.Children;

                Trace.Indent();

                foreach (DirectoryEntry websiteDirectory in websites)
                {
                    Trace.WriteLine(String.Format("{0}.{1}", websiteDirectory.SchemaClassName, websiteDirectory.Name));
                    Trace.Indent();
                    if (websiteDirectory.SchemaClassName == "IIsWebServer")
                    {
                        // Virtual directories sit under each site's Root node, so the site path is
                        // extended with /Root before listing. Only direct children of Root are
                        // examined.
                        DirectoryEntry root = new DirectoryEntry(websiteDirectory.Path + "/Root");
                        foreach (DirectoryEntry virtualDirectory in root.Children)
                        {
                            Trace.WriteLine(String.Format("{0}.{1}", virtualDirectory.SchemaClassName, virtualDirectory.Name));
                            Trace.Indent();
                            if (virtualDirectory.SchemaClassName == "IIsWebVirtualDir")
                            {
                                // Both names are lowercased, so MyApp matches myapp. Every match
                                // on every site is added, so the list can hold several entries or
                                // none.
                                if (virtualDirectory.Name.ToLower() == virtualDirectoryName.ToLower())
                                {
                                    Trace.WriteLine("Match found for '" + virtualDirectory.Name + "'");
                                    virtualDirectories.Add(virtualDirectory);
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                Trace.IndentLevel = indentLevel;
            }

            // An empty list means no site has a virtual directory of that name.
            return virtualDirectories;
        }

        /// <summary>
        /// Locates and returns a list of virtual directories from the local server:
        /// </summary>
        /// <param name="filePath">Used to compare against the Path property of the virtual directory.</param>
        /// <returns></returns>
        public static List<DirectoryEntry> GetVirtualDirectoriesByFilePath(string filePath)
        {
            // Overload that searches the local machine.
            return GetVirtualDirectoriesByFilePath(filePath, "localhost");
        }


        /// <summary>
        /// Locates and returns a list of virtual directories from the specified server:
        /// </summary>
        /// <param name="filePath">Used to compare against the Path property of the virtual directory.</param>
        /// <returns></returns>
        public static List<DirectoryEntry> GetVirtualDirectoriesByFilePath(string filePath, string server)
        {
            Trace.WriteLine(String.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));

            // Saved so the finally block can restore the trace indent after the per-item resets
            // and indents below.
            int indentLevel = Trace.IndentLevel;

            List<DirectoryEntry> virtualDirectories = new List<DirectoryEntry>();
            try
            {
                Trace.WriteLine("Looking for virtual directory with 'Path' of: " + filePath);

                DirectoryEntry deIIS = new DirectoryEntry("IIS://" + server + "/W3SVC");
                DirectoryEntries websites = deIIS.Children;

                foreach (DirectoryEntry websiteDirectory in websites)
                {
                    if (websiteDirectory.SchemaClassName == "IIsWebServer")
                    {
                        // The indent is reset to the saved level before each site and each child,
                        // so each Indent below shifts only one message.
                        Trace.IndentLevel = indentLevel;
                        // Logs the site's bindings when the property collection is present,
                        // otherwise an empty string.
                        Trace.WriteLine(String.Format("Web Site Binding: {0}", (websiteDirectory.Properties["ServerBindings"] != null ? websiteDirectory.Properties["ServerBindings"].Value : string.Empty)));

                        DirectoryEntry root = new DirectoryEntry(websiteDirectory.Path + "/Root");
                        foreach (DirectoryEntry virtualDirectory in root.Children)
                        {
                            Trace.IndentLevel = indentLevel;

                            if (virtualDirectory.SchemaClassName == "IIsWebVirtualDir")
                            {
                                Trace.Indent();
                                Trace.WriteLine(String.Format("Virtual Directory Name: {0} Path: {1}", virtualDirectory.Name, virtualDirectory.Properties["Path"][0].ToString()));

                                // Both sides are lowercased and stripped of trailing backslashes
                                // before the compare. A stored C:\Inetpub\App\ therefore matches
                                // an argument of c:\inetpub\app. The whole path must match, so a
                                // prefix or subfolder is not enough.
                                string directoryPath = virtualDirectory.Properties["Path"][0].ToString().ToLower().TrimEnd('\\');
                                if (directoryPath == filePath.ToLower().TrimEnd('\\'))
                                {
                                    Trace.WriteLine("***** Match found for '" + virtualDirectory.Name + "' *******");
                                    // Matches from all sites are collected, and the caller gets an
                                    // empty list when none match.
                                    virtualDirectories.Add(virtualDirectory);
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                Trace.IndentLevel = indentLevel;
            }
            return virtualDirectories;
        }


        public static string GetUsernameFromAppPoolAccount(string appPoolAccount)
        {
            // Overload that searches the local machine.
            return GetUsernameFromAppPoolAccount(appPoolAccount, "localhost");
        }


        /// <summary>
        /// Finds the pool by enumerating the IIsApplicationPools node of the given server instead
        /// of binding to its path. Returns an empty string when no pool has that name.
        /// </summary>
        public static string GetUsernameFromAppPoolAccount(string appPoolAccount, string server)
        {
            Trace.WriteLine(String.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));
            string userName = string.Empty;
            int indentLevel = Trace.IndentLevel;
            try
            {
                DirectoryEntry deIIS = new DirectoryEntry("IIS://" + server + "/W3SVC");
                DirectoryEntries iisChildren = deIIS.Children;

                Trace.Indent();

                foreach (DirectoryEntry iisChild in iisChildren)
                {
                    Trace.WriteLine(String.Format("{0}.{1}", iisChild.SchemaClassName, iisChild.Name));
                    Trace.Indent();
                    // Only the IIsApplicationPools container is searched; the other children of
                    // W3SVC are only traced.
                    if (iisChild.SchemaClassName == "IIsApplicationPools")
                    {
                        foreach (DirectoryEntry appPool in iisChild.Children)
                        {
                            // The name must match exactly, case included. The loop keeps going
                            // after a hit, so if several entries matched, the last one would win.
                            if (appPool.Name == appPoolAccount)
                            {
                                userName = appPool.Properties["WAMUserName"][0].ToString();
                            }
                        }
                    }
                }
            }
            finally
            {
                Trace.IndentLevel = indentLevel;
            }

            // The same .\ to machine-name rewrite as in GetUserName, done after the search. It
            // always uses the local Environment.MachineName, whatever server was queried.
            if (userName.StartsWith(".\\"))
                userName = userName.Replace(".\\", Environment.MachineName + "\\");

            return userName;
        }

        /// <summary>
        /// Returns the version of IIS as a FileVersionInfo structure
        /// </summary>
        /// <returns></returns>
        public static FileVersionInfo GetIISVersion()
        {
            // Reads the file version resource of inetinfo.exe in the inetsrv folder under the
            // system directory. FileVersionInfo.GetVersionInfo throws FileNotFoundException when
            // that file is absent.
            return FileVersionInfo.GetVersionInfo(Environment.SystemDirectory + "\\inetsrv\\inetinfo.exe");
        }

        public static List<string> GetWebSiteNames()
        {
            Trace.WriteLine(String.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));

            List<string> websiteNames = new List<string>();

            DirectoryEntry deIIS = new DirectoryEntry("IIS://localhost/W3SVC");

            foreach (DirectoryEntry websiteDirectory in deIIS.Children)
            {
                if (websiteDirectory.SchemaClassName.ToString() == "IIsWebServer")
                {
                    // ServerComment holds each site's display description, so the list contains
                    // human-readable names in enumeration order, not IDs. GetWebSiteIDFromName
                    // turns such a name back into an ID.
                    websiteNames.Add(websiteDirectory.Properties["ServerComment"][0].ToString());
                }
            }

            return websiteNames;

        }
        /// <summary>
        /// Retrieves the IIS ID of the website corresponding to the supplied human-friendly
        /// website name.
        /// </summary>
        /// <param name="webSiteName"></param>
        /// <returns></returns>
        public static string GetWebSiteIDFromName(string webSiteName)
        {
            DirectoryEntry deIIS = new DirectoryEntry("IIS://localhost/W3SVC");

            foreach (DirectoryEntry websiteDirectory in deIIS.Children)
            {
                // The description must match exactly, case included, and the first matching site
                // wins.
                if (websiteDirectory.SchemaClassName.ToString() == "IIsWebServer" && websiteDirectory.Properties["ServerComment"][0].ToString() == webSiteName)
                {
                    // A site entry's name under W3SVC is its numeric ID, such as "1" or "2".
                    return websiteDirectory.Name;
                }
            }
            // When no site matches, "1" is returned instead of an error. An unknown name therefore
            // resolves to site 1, the ID that RepairVirtualDirectory treats specially.
            return "1";
        }

        /// <summary>
        /// Locates and returns the name of the web site that has a virtual directory with a 'Path' value matching the provided parameter
        /// </summary>
        /// <param name="filePath">Used to compare against the Path property of the virtual directory.</param>
        public static string GetWebSiteByFilePath(string filePath)
        {
            // Overload that searches the local machine.
            return GetWebSiteByFilePath(filePath, "localhost");
        }

        /// <summary>
        /// Locates and returns the name of the web site that has a virtual directory with a 'Path' value matching the provided parameter
        /// </summary>
        /// <param name="filePath">Used to compare against the Path property of the virtual directory.</param>
        public static string GetWebSiteByFilePath(string filePath, string server)
        {
            Trace.WriteLine(String.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));

            int indentLevel = Trace.IndentLevel;
            try
            {
                Trace.WriteLine("Looking for virtual directory with 'Path' of: " + filePath);

                DirectoryEntry deIIS = new DirectoryEntry("IIS://" + server + "/W3SVC");
                DirectoryEntries websites = deIIS.Children;

                foreach (DirectoryEntry websiteDirectory in websites)
                {
                    if (websiteDirectory.SchemaClassName == "IIsWebServer")
                    {
                        // The indent is reset per site and per child, as in
                        // GetVirtualDirectoriesByFilePath, and the finally block restores it on
                        // every exit, including the early return.
                        Trace.IndentLevel = indentLevel;
                        Trace.WriteLine(String.Format("Web Site Binding: {0}", (websiteDirectory.Properties["ServerBindings"] != null ? websiteDirectory.Properties["ServerBindings"].Value : string.Empty)));

                        DirectoryEntry root = new DirectoryEntry(websiteDirectory.Path + "/Root");
                        foreach (DirectoryEntry virtualDirectory in root.Children)
                        {
                            Trace.IndentLevel = indentLevel;

                            if (virtualDirectory.SchemaClassName == "IIsWebVirtualDir")
                            {
                                Trace.Indent();
                                Trace.WriteLine(String.Format("Virtual Directory Name: {0} Path: {1}", virtualDirectory.Name, virtualDirectory.Properties["Path"][0].ToString()));

                                string directoryPath = virtualDirectory.Properties["Path"][0].ToString().ToLower().TrimEnd('\\');
                                // Uses the same lowercased, backslash-trimmed, whole-path
                                // comparison as GetVirtualDirectoriesByFilePath; the first
                                // matching virtual directory ends the search.
                                if (directoryPath == filePath.ToLower().TrimEnd('\\'))
                                {
                                    // The value returned below is the site's metabase entry name,
                                    // its numeric ID such as "1", not its ServerComment
                                    // description.
                                    Trace.WriteLine("***** Match found *******");
                                    // return name of web site
                                    return websiteDirectory.Name;
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                Trace.IndentLevel = indentLevel;
            }
            // Reached only when no site has a matching virtual directory, so this method never
            // returns an empty or null result.
            throw new Exception(String.Format("No web site found on {0} for virtual directory with 'Path' of: {1}", server, filePath));

        }

        /// <summary>
        /// Makes sure the named virtual directory lives on the target site. For any site other than
        /// "1", a same-named directory in site 1 is deleted, and the directory is created in the
        /// target site pointing at the supplied install directory. For site "1", only KeyType is
        /// rewritten on the existing entry.
        /// </summary>
        public static void RepairVirtualDirectory(string vDirName, string iisAdminObjectType, string webSiteID, string crystalReportsInstallDir)
        {
            Trace.WriteLine(String.Format("Installing to Web Site named '{0}'", webSiteID));
            Trace.WriteLine(String.Format("Adding KeyType '{0}' to virtual directory named '{1}'", iisAdminObjectType, vDirName));

            if (webSiteID != "1")
            {
                // check remove from 1
                IISVirtualDirectory existingVDir = new IISVirtualDirectory(vDirName, "1");
                // Removing the directory from site 1 first leaves the name only on the target
                // site.
                if (existingVDir.Exists)
                    existingVDir.Remove();

                Trace.WriteLine(String.Format("Virtual directory found in Default Web Site, adding it to {0}.", webSiteID));

                IISVirtualDirectory vdir = new IISVirtualDirectory(vDirName, webSiteID);
                // Creation is skipped when the target site already has the directory, and its
                // existing Path is left as it was.
                if (!vdir.Exists)
                {
                    // The entry has to exist before the Path write below, because that write binds
                    // to it by metabase path.
                    vdir.SaveAsWebApp(InProcFlags.PooledProcess, vDirName);

                    string installDirMetabasePath = string.Format("IIS://localhost/W3SVC/{0}/Root", webSiteID);
                    DirectoryEntry de = new DirectoryEntry(installDirMetabasePath + @"/" + vDirName);
                    // Points the new directory at the supplied install folder; one commit then
                    // writes the value.
                    de.Properties["Path"][0] = crystalReportsInstallDir;
                    de.CommitChanges();
                }
            }

            else
            {
                string installDirMetabasePath = "IIS://localhost/W3SVC/1/Root";
                DirectoryEntry de = new DirectoryEntry(installDirMetabasePath + @"/" + vDirName);
                // No entry is created in this branch, so the virtual directory must already exist
                // under site 1 for the write to succeed.
                de.Properties["KeyType"][0] = iisAdminObjectType;
                de.CommitChanges();
            }
            Trace.WriteLine(" Done.");
        }

        /// <summary>
        /// Recursively removes the IIS virtual directories found under the root of the specified web site
        /// that have the specified path.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="webSiteId"></param>
        public static void RemoveVirtualDirectories(string path, string webSiteId)
        {
            DirectoryEntry deRoot = null;
            // Set when this pass removed anything; after the root is closed it triggers another
            // full pass.
            bool result = false;
            try
            {
                string RootDirectoryPath = string.Format("IIS://localhost/W3SVC/{0}/Root", webSiteId);
                string vDirName = "";

                deRoot = new DirectoryEntry(RootDirectoryPath);
                // Loads current metabase data for the root before its children are listed.
                deRoot.RefreshCache();

                foreach (DirectoryEntry de in deRoot.Children)
                {
                    // KeyType selects virtual directories. Path must contain the argument as a
                    // case-sensitive substring, so a path argument of App matches C:\App and also
                    // C:\MyApp2.
                    if (de.Properties["KeyType"][0].ToString() == "IIsWebVirtualDir" && de.Properties["Path"][0].ToString().IndexOf(path) > -1)
                    {
                        vDirName = de.Name;
                        Trace.WriteLine("Removing virtual directory: " + vDirName);
                        result = true;
                        try
                        {
                            // Delete is repeated, refreshing the cache each time, until Find no
                            // longer returns the name, so the loop ends only once the entry is
                            // gone.
                            while (deRoot.Children.Find(vDirName, "IIsWebVirtualDir") != null)
                            {
                                // The ADSI Delete method is called on the parent with the child's
                                // class name and its name.
                                deRoot.Invoke("Delete", de.SchemaClassName, vDirName);
                                deRoot.RefreshCache();
                            }
                        }
                        // no directoryEntry? That means you 
                        // probably deleted it in the middle of 
                        // execution...so ignore anyway.
                        catch (DirectoryNotFoundException)
                        { /* ignore */ }
                    }

                }

                // Commits the root after all deletions of this pass.
                deRoot.CommitChanges();

            }
            catch (Exception err)
            {
                // Any failure in this pass is wrapped with the path in the message, and the
                // original exception is kept as InnerException.
                throw new Exception(String.Format("The iSupport {0} IIS virtual directory could not be removed.", path), err);
            }
            finally
            {
                // The root is closed whether or not the pass succeeded, before any further pass
                // opens a fresh one.
                if (deRoot != null) deRoot.Close();
            }

            // After a pass that removed something, the scan starts over on a newly bound root. The
            // recursion ends only on a pass that finds no matching directory.
            if (result)
                RemoveVirtualDirectories(path, webSiteId);
        }

        public static bool ApplicationPoolExists(string applicationPoolName)
        {
            string appPoolsPath = "IIS://localhost/W3SVC/AppPools";

            // Create the parent directory entry
            DirectoryEntry deAppPools = new DirectoryEntry(appPoolsPath);

            bool result = false;
            try
            {
                // Find is used only to detect whether lookup fails, and its return value is
                // ignored.
                deAppPools.Children.Find(applicationPoolName, "IIsApplicationPool");
                result = true;
            }
            catch
            {
                // Any exception at all, including failure to reach the AppPools node itself, is
                // reported as false.
                result = false;
            }
            return result;
        }


        public static void CreateApplicationPool(string applicationPoolName)
        {
            string appPoolsPath = "IIS://localhost/W3SVC/AppPools";

            // Only the empty string is rejected here; a null name passes this check.
            if (applicationPoolName == string.Empty)
            {
                Trace.WriteLine("Failed in CreateAppPool; applicationPoolName cannot be an empty string");
                throw new Exception("Application Pool Name cannot be and empty string.");
            }

            Trace.WriteLine(String.Format("Creating application pool named {0}/{1}:", appPoolsPath, applicationPoolName));

            // Create the parent directory entry
            DirectoryEntry deAppPools = new DirectoryEntry(appPoolsPath);

            // Create the new app pool directory entry as a child...
            DirectoryEntry deNewAppPool = deAppPools.Children.Add(
                                            applicationPoolName,
                                            "IIsApplicationPool");

            // The child added by Children.Add reaches the metabase only on CommitChanges. No
            // existence check is made first, and ApplicationPoolExists provides one.
            deNewAppPool.CommitChanges();
            Trace.WriteLine(String.Format(" {0} created.", applicationPoolName));
        }


        public static void DeleteApplicationPool(string applicationPoolName)
        {
            string appPoolsPath = "IIS://localhost/W3SVC/AppPools";

            // Only the empty string is rejected here; a null name passes this check.
            if (applicationPoolName == string.Empty)
            {
                Trace.WriteLine("Failed in DeleteApplicationPool; applicationPoolName cannot be an empty string");
                throw new Exception("Application Pool Name cannot be and empty string.");
            }

            Trace.WriteLine(String.Format("Deleting application pool named {0}/{1}:", appPoolsPath, applicationPoolName));

            // Create the parent directory entry
            DirectoryEntry deAppPools = new DirectoryEntry(appPoolsPath);

            // Delete the application pool if it exists...
            try
            {
                // The Find check guards the Delete call; failures from either are wrapped below
                // with the original kept as InnerException.
                if (deAppPools.Children.Find(applicationPoolName, "IIsApplicationPool") != null)
                {
                    // Delete runs on the AppPools parent with the child's class name and the pool
                    // name.
                    deAppPools.Invoke("Delete", "IIsApplicationPool", applicationPoolName);
                }
            }
            catch (Exception err)
            {
                throw new Exception("An error occurred deleting the application pool.", err);
            }
            // Logged whenever no exception was thrown, whether or not a pool was found.
            Trace.WriteLine(String.Format(" {0} deleted.", applicationPoolName));
        }

        public static void CreateApplicationForVDir(string vDirName, string webSiteID)
        {
            Trace.WriteLine(String.Format("Installing to Web Site named '{0}'", webSiteID));
            Trace.WriteLine(String.Format("Creating application for virtual directory named '{0}'", vDirName));

            // Metabase path of the site's Root, used below both to bind the virtual directory and
            // to derive AppRoot.
            string dePath = string.Format("IIS://localhost/W3SVC/{0}/Root", webSiteID);

            DirectoryEntry iisSite = new DirectoryEntry(dePath + @"/" + vDirName);

            iisSite.Properties["AppFriendlyName"][0] = vDirName;
            iisSite.Properties["AppIsolated"][0] = "1";
            iisSite.Properties["AppRoot"][0] = "/LM" + dePath.Substring(dePath.IndexOf("/", "IIS://".Length)) + "/" + vDirName;
            // One commit writes the three properties together on the existing virtual directory
            // entry.
            iisSite.CommitChanges();
            Trace.WriteLine(" Done.");
        }

        public static void AssignVDirToAppPool(string vDirName, string appPoolName, string webSiteID)
        {
            string dePath = string.Format("IIS://localhost/W3SVC/{0}/Root/{1}", webSiteID, vDirName);

            Trace.WriteLine(String.Format("Installing to Web Site named '{0}'", webSiteID));
            Trace.WriteLine(String.Format("Assigning application {0} to the application pool named {1}:", dePath, appPoolName));

            DirectoryEntry iisSite = new DirectoryEntry(dePath);
            // AppCreate3 receives its arguments as one object array, in this order: a mode value,
            // the pool name and a Boolean.
            object[] o = new object[3];
            o[0] = 0;
            o[1] = appPoolName;
            o[2] = true;

            // The application is created before the properties below are set, so the commit writes
            // AppIsolated and AppFriendlyName onto the entry AppCreate3 just made an application.
            iisSite.Invoke("AppCreate3", o);

            iisSite.Properties["AppIsolated"][0] = "2";
            iisSite.Properties["AppFriendlyName"][0] = vDirName;
            iisSite.CommitChanges();
            Trace.WriteLine(" Done.");
        }

        public static void SetUserOnApplicationPool(string appPoolName, DirectoryEntry user, string password)
        {
            string appPoolsPath = "IIS://localhost/W3SVC/AppPools";

            Trace.WriteLine(String.Format("Configuring application pool named {0}/{1} to run under account '{2}':", appPoolsPath, appPoolName, user.Path));

            string domain = user.Path.Split(':')[0];
            string userName = string.Empty;
            switch (domain)
            {
                case "WinNT":
                    // A WinNT user becomes parent\name, so user svcApp under CORP becomes
                    // CORP\svcApp.
                    userName = String.Format("{0}\\{1}", user.Parent.Name, user.Name);
                    break;

                case "LDAP":
                    userName = user.Properties["userPrincipalName"].Value.ToString();
                    break;

                default:
                    // Any other provider is rejected before the pool entry is touched.
                    throw new Exception(String.Format("Unknown provider '{0}' at path '{1}'", domain, user.Path));
            }

            // Create the parent directory entry
            DirectoryEntry iisAppPool = new DirectoryEntry(appPoolsPath + "/" + appPoolName);

            // set the credentials
            iisAppPool.Properties["AppPoolIdentityType"][0] = MD_APPPOOL_IDENTITY_TYPE_SPECIFICUSER;
            iisAppPool.Properties["WAMUserName"][0] = userName;
            iisAppPool.Properties["WAMUserPass"][0] = password;
            // Identity type, account and password are sent in one commit after the account name
            // has been resolved; the password is stored as given.
            iisAppPool.CommitChanges();
            Trace.WriteLine(" Done.");
        }

        /// <summary>
        /// This method enables Http Expires, which is used to cache our graphics and style files.
        /// The method is supplied with a virtual directory name, and sets the HttpExpires
        /// metabase property of that virtual directory.
        /// </summary>
        /// <param name="vDirName">The virtual directory to modify</param>
        /// <param name="webSiteID">The ID of the website to modify</param>
        public static void EnableHttpExpires(string vDirName, string webSiteID)
        {
            Trace.WriteLine(String.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));
            string metabasePath = string.Format("IIS://localhost/W3SVC/{0}/Root/{1}", webSiteID, vDirName);
            Trace.WriteLine(String.Format("Enabling Http Expires for metabataPath: '{0}'", metabasePath));

            DirectoryEntry iisSite = new DirectoryEntry(metabasePath);
            // The value is written as given, replacing any existing HttpExpires setting on this
            // virtual directory.
            iisSite.Properties["HttpExpires"][0] = "D, 0x384";
            iisSite.CommitChanges();
        }

        /// <summary>
        /// This method applies Http Compression settings to static resources the application uses, by
        /// enabling static compression and adding the css and js file types to the deflate and gzip schemes.
        /// </summary>
        public static void EnableStaticContentCompression()
        {
            Trace.WriteLine(String.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));
            string compressionMetabasePath = @"IIS://localhost/W3SVC/Filters/Compression";
            Trace.WriteLine(String.Format("Enabling Static Content Compression"));


            // first enable static compression
            DirectoryEntry staticCompression = new DirectoryEntry(compressionMetabasePath + @"/" + "Parameters");
            // Static compression is switched on at the shared Parameters node first. The scheme
            // nodes below only list the extensions each scheme compresses.
            staticCompression.Properties["HcDoStaticCompression"][0] = "TRUE";
            staticCompression.CommitChanges();

            // set the file extensions to compress
            staticCompression = new DirectoryEntry(compressionMetabasePath + @"/" + "deflate");
            // append new extensions
            PropertyValueCollection fileExtensions = staticCompression.Properties["HcFileExtensions"];
            // Extensions are added only when absent, so running setup again adds no duplicates,
            // and extensions already listed stay.
            if (!fileExtensions.Contains("css"))
                fileExtensions.Add("css");
            if (!fileExtensions.Contains("js"))
                fileExtensions.Add("js");
            // Each scheme node is committed on its own, so a failure on gzip leaves the Parameters
            // and deflate changes in place.
            staticCompression.CommitChanges();

            staticCompression = new DirectoryEntry(compressionMetabasePath + @"/" + "gzip");
            // append new extensions
            fileExtensions = staticCompression.Properties["HcFileExtensions"];
            // Same absent-only append as for deflate, keeping both schemes' lists in step.
            if (!fileExtensions.Contains("css"))
                fileExtensions.Add("css");
            if (!fileExtensions.Contains("js"))
                fileExtensions.Add("js");
            staticCompression.CommitChanges();
        }

        /// <summary>
        /// The webservices directory reads the web.config authentication settings which will
        /// always be set to user.  Windows authentication will not work unless the 
        /// AuthFlags property is set to 5 or Anonymous access and Windows authentication.
        /// This method checks the authentication mode in the web.config for this virtual directory and
        /// sets the AuthFlags if Windows authentication is used.
        /// </summary>
        /// <param name="webConfigPath">Physical location to the web.config file (normally c:\inetpub\iSupport\webservices\web.config)</param>
        /// <param name="vDirName">The virtual directory name (normally iSupport)</param>
        /// <param name="webSiteID">The IIS web site ID (Ex: 1)</param>
        public static bool AddNTLMToWebServiceDirectory(string webConfigPath, string vDirName, string webSiteID)
        {
            Trace.WriteLine(String.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));
            Trace.WriteLine(string.Format("Parameters: webConfigPath={0}, vDirName={1}, webSiteID={2}",
                webConfigPath, vDirName, webSiteID));
            try
            {
                XmlDocument xmlConfig = new XmlDocument();
                // Load throws for a missing or malformed file; the outer catch logs that and the
                // method returns false.
                xmlConfig.Load(webConfigPath);
                // SelectSingleNode returns null when system.web/authentication is absent. The
                // Attributes access below then throws into the outer catch, giving false; a
                // missing mode attribute ends the same way.
                XmlNode authNode = xmlConfig.DocumentElement.SelectSingleNode("system.web/authentication");
                // Only mode windows, compared without regard to case, leads to the metabase work.
                // Every other mode returns true with nothing changed.
                if (authNode.Attributes["mode"].Value.ToLower() == "windows")
                {
                    string metabaseLoc = string.Format("IIS://localhost/W3SVC/{0}/Root/{1}", webSiteID, vDirName);
                    Trace.WriteLine("Metabase Path: " + metabaseLoc);
                    DirectoryEntry vdirEntry = new DirectoryEntry(metabaseLoc);
                    if (vdirEntry != null)
                    {

                        // The entry checked and updated is the WebServices child of the virtual
                        // directory, not the virtual directory itself.
                        metabaseLoc += @"/WebServices";
                        DirectoryEntry webServicesEntry = new DirectoryEntry(metabaseLoc);
                        int? authFlags = null;
                        try
                        {
                            // Reading throws when the WebServices path is not in the metabase; the
                            // catch logs that and leaves authFlags null. A value that is not an
                            // int also gives null through the as cast.
                            authFlags = webServicesEntry.Properties["AuthFlags"][0] as int?;
                        }
                        catch
                        {
                            Trace.WriteLine(String.Format("Metabase path not found: '{0}'", metabaseLoc));
                        }
                        // Without readable flags, nothing is written and the method falls through
                        // to return false.
                        if (authFlags.HasValue)
                        {
                            Trace.WriteLine("Current AuthFlags: " + authFlags);
                            // If the authentication value is not anonymous and windows integrated
                            if (authFlags.Value != 5) //5 = anonymous and integrated windows authenication
                            {
                                Trace.WriteLine(String.Format("Setting Authentication Methods to allow anonymous access and Integrated Windows authentication to metabase path: '{0}'", metabaseLoc));

                                // Written only when the current value differs, so a directory
                                // already at 5 is not committed again.
                                webServicesEntry.Properties["AuthFlags"][0] = 5;
                                webServicesEntry.CommitChanges();
                            }
                            else
                            {
                                Trace.WriteLine("Anonymous access and Windows authenication is enabled for the webService directory");
                            }
                            // True means the flags were already 5 or have now been committed as 5.
                            return true;


                        }
                    }
                    else
                    {
                        Trace.WriteLine(String.Format("Metabase path not found: '{0}'", metabaseLoc));
                    }
                }

                else
                {
                    Trace.WriteLine("Windows authenication mode = " + authNode.Attributes["mode"].Value.ToString());
                    return true;
                }
            }
            catch (Exception err)
            {
                // Errors are logged and swallowed here, so callers see only the false result.
                Trace.WriteLine(Fenvolia.Exceptions.ExceptionManager.BuildMessage(err));
            }
            // False covers an unreadable config file, a missing authentication node or mode,
            // unreadable WebServices flags, and a failed metabase write.
            return false;
        }

        public static void ResetIIS()
        {
            Trace.WriteLine(String.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));
            try
            {
                Trace.WriteLine("Resetting IIS.");
                // Runs iisreset.exe with no arguments through SetupUtility.StartProcess, then
                // reads ExitCode from the process it returns.
                Process p = Fenvolia.cSupport.Setup.SetupUtility.StartProcess("iisreset.exe", string.Empty);
                // A nonzero exit code is only traced, not thrown; only exceptions raised while
                // starting or reading the process are wrapped below.
                if (p.ExitCode != 0)
                    Trace.WriteLine(String.Format("iisreset.exe exited with exit code: {0}", p.ExitCode));
            }
            catch (Exception err)
            {
                throw new Exception("An error occurred Restarting IIS.", err);
            }
            finally
            {
                // Leave line is in finally, so it is traced on both success and failure.
                Trace.WriteLine(String.Format("{0} - Leaving {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));
            }
        }

        public static void SetAspNetVersion(DirectoryEntry iisDirectory)
        {
            // Set the ASP.NET version...           
            string arguments = string.Format("-s {0}", iisDirectory.Path.Substring(iisDirectory.Path.IndexOf("W3SVC")));
            ProcessStartInfo startInfo = new ProcessStartInfo(IIS6Services.AdministrationUtility.Path, arguments);
            startInfo.CreateNoWindow = true;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            startInfo.UseShellExecute = false;
            // Standard output is redirected so that it can be put into the exception message when
            // the tool fails.
            startInfo.RedirectStandardOutput = true;

            Process process = Process.Start(startInfo);
            process.WaitForExit();

            // Any nonzero exit becomes an ApplicationException that carries the tool's output; a
            // zero exit returns silently.
            if (process.ExitCode != 0)
            {
                string message = string.Format("Failed to set the ASP.NET version for the IIS Directory '{0}'.\nOuput from 'aspnet_regiis.exe':\n\n {1}.", iisDirectory.Path, process.StandardOutput.ReadToEnd());
                throw new ApplicationException(message);
            }
        }

        /// <summary>
        /// Locates aspnet_regiis.exe and runs it with the -pa, -pe and -pd switches. Each call
        /// waits for the tool and turns a nonzero exit code into an ApplicationException carrying
        /// the tool's output.
        /// </summary>
        public class AdministrationUtility
        {
            /// <summary>
            /// An empty string marks the path as not yet computed; the first read of Path fills it
            /// in.
            /// </summary>
            private static string _path = string.Empty;

            public static string Path
            {
                get
                {
                    if (_path == string.Empty)
                    {
                        // RuntimeEnvironment.GetRuntimeDirectory gives the folder of the framework
                        // the current process runs on, so the tool matches that framework.
                        _path = System.IO.Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), "aspnet_regiis.exe");
                        
                        // When the tool is absent, the first read of Path throws
                        // FileNotFoundException carrying the expected location.
                        if (!File.Exists(_path))
                            throw new FileNotFoundException("Couldn't find the aspnet_regiis.exe.", _path);
                    }

                    return _path;
                }
            }

            public static void AddASPNETAccessToRsaKeyContainer()
            {
                // The -pa switch grants the ASPNET account access to the
                // NetFrameworkConfigurationKey RSA key container; these arguments are fixed.
                string arguments = "-pa \"NetFrameworkConfigurationKey\" \"ASPNET\" ";

                ProcessStartInfo startInfo = new ProcessStartInfo(Path, arguments);
                startInfo.CreateNoWindow = true;
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                startInfo.UseShellExecute = false;
                startInfo.RedirectStandardOutput = true;

                Process process = Process.Start(startInfo);
                process.WaitForExit();

                if (process.ExitCode != 0)
                {
                    string message = string.Format("Failed to add ASPNET access to the RSA key container.\nOuput from 'aspnet_regiis.exe':\n\n {0}.", process.StandardOutput.ReadToEnd());
                    throw new ApplicationException(message);
                }
            }


            public static void EncryptSection(string section, string virtualPath)
            {
                // The virtual path is prefixed with a slash, so section connectionStrings and path
                // MyApp give -pe "connectionStrings" -app "/MyApp".
                string arguments = string.Format("-pe \"{0}\" -app \"/{1}\" ", section, virtualPath);

                ProcessStartInfo startInfo = new ProcessStartInfo(Path, arguments);
                startInfo.CreateNoWindow = true;
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                startInfo.UseShellExecute = false;
                startInfo.RedirectStandardOutput = true;

                Process process = Process.Start(startInfo);
                process.WaitForExit();

                if (process.ExitCode != 0)
                {
                    string message = string.Format("Failed to encrypt section '{0}' for virtualPath '{1}'.\nOuput from 'aspnet_regiis.exe':\n\n {2}.", section, virtualPath, process.StandardOutput.ReadToEnd());
                    throw new ApplicationException(message);
                }
            }

            public static void DecryptSection(string section, string virtualPath)
            {
                // Same argument layout as EncryptSection but with -pd, which decrypts the section
                // in that application's configuration.
                string arguments = string.Format("-pd \"{0}\" -app \"/{1}\" ", section, virtualPath);

                ProcessStartInfo startInfo = new ProcessStartInfo(Path, arguments);
                startInfo.CreateNoWindow = true;
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                startInfo.UseShellExecute = false;
                startInfo.RedirectStandardOutput = true;

                Process process = Process.Start(startInfo);
                process.WaitForExit();

                if (process.ExitCode != 0)
                {
                    string message = string.Format("Failed to decrypt section '{0}' for virtualPath '{1}'.\nOuput from 'aspnet_regiis.exe':\n\n {2}.", section, virtualPath, process.StandardOutput.ReadToEnd());
                    throw new ApplicationException(message);
                }
            }
        }

        /// <summary>
        /// Adds the provided authorization IIS flags to the specified subdirectory of the
        /// web sites virtual directory.  If the suirectory doesn't exist, it is created.
        /// </summary>
        /// <param name="webSiteID">The ID of the website the subdirectory is in.</param>
        /// <param name="virtualDirectory">The virtual directory the subdirectory is in.</param>
        /// <param name="subfolder">The name of the subfolder</param>
        /// <param name="additionalFlags">The authorization setting to add to the subdirectory.</param>
        public static void AppendAuthenticationFlagsToSubdirectory(string webSiteID, string virtualDirectory, string subfolder, AuthenticationFlags additionalFlags)
        {
            string LocalWebServicesMetabasePath = String.Format("IIS://localhost/W3SVC/{0}/Root/{1}/{2}", webSiteID, virtualDirectory, subfolder);
            Trace.WriteLine("LocalWebServices metabase path: " + LocalWebServicesMetabasePath + ".");
            try
            {
                DirectoryEntry LocalWebServices = null;
                AuthenticationFlags currentAuthFlags;
                // A subdirectory with no metabase entry is added as an IIsWebDirectory child of
                // the virtual directory; an existing one is bound directly.
                if (!DirectoryEntry.Exists(LocalWebServicesMetabasePath))
                {
                    Trace.WriteLine(subfolder + " IIS metabase object does not exist. Creating it.");
                    string iis_metabasePath = String.Format("IIS://localhost/W3SVC/{0}/Root/{1}", webSiteID, virtualDirectory);
                    DirectoryEntry iis_Object = new DirectoryEntry(iis_metabasePath);
                    LocalWebServices = iis_Object.Children.Add(subfolder, "IIsWebDirectory");
                    LocalWebServices.Properties["AccessFlags"][0] = 513; // Execute Access r-x-

                    // Retrieve the current authentication.
                    currentAuthFlags = (AuthenticationFlags)iis_Object.Properties["AuthFlags"][0];
                    // A new subdirectory starts from the parent virtual directory's AuthFlags, so
                    // it keeps the parent's methods and gains the added ones. For example, parent
                    // flags 1 OR added flags 4 gives 5.
                    currentAuthFlags |= additionalFlags;
                }
                else
                {
                    LocalWebServices = new DirectoryEntry(LocalWebServicesMetabasePath);

                    // Retrieve the current authentication.
                    currentAuthFlags = (AuthenticationFlags)LocalWebServices.Properties["AuthFlags"][0];
                    // An existing subdirectory keeps its own flags plus the added ones. Because OR
                    // leaves present bits unchanged, repeating the call with the same flags
                    // changes nothing.
                    currentAuthFlags |= additionalFlags;
                }
                // Cast back to int before writing it to the metabase property.
                LocalWebServices.Properties["AuthFlags"][0] = (int)currentAuthFlags;
                // This single commit creates the new entry, if one was added above, together with
                // its AccessFlags and AuthFlags.
                LocalWebServices.CommitChanges();

            }
            catch (Exception x)
            {
                Trace.WriteLine("Unable to apply authorization roles to " + subfolder + ". The following error occurred:" + Environment.NewLine + Fenvolia.Exceptions.ExceptionManager.BuildMessage(x));
                // The failure is logged first and then rethrown, so callers still see it.
                throw x;
            }
        }
    }
}
