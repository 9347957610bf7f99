using System;
using System.DirectoryServices;
using Microsoft.Web.Administration;
using Fenvolia.cSupport.Web;

namespace Fenvolia.cSupport.Setup
{
    public class IISVirtualDirectory
    {
        private string __directoryName = "";
        private string __webSiteID = "";
        private string __filePath = "";
        private bool __logVisits = true;
        private bool __index = true;
        /// <summary>
        /// These defaults give read and script execution, the default-path browsing flag and
        /// anonymous authentication, and Save writes them as they are unless the setters change
        /// them.
        /// </summary>
        private AccessFlags __accessFlags = AccessFlags.AllowRead | AccessFlags.AllowScriptExecution;
        private DirectoryBrowsingFlags __dirBrowsingFlags = DirectoryBrowsingFlags.LoadDefaultPath;
        private AuthenticationFlags __authFlags = AuthenticationFlags.Anonymous;


        public IISVirtualDirectory(string name, string webSiteID)
        {
            __directoryName = name;
            __webSiteID = webSiteID;
        }


        public bool Exists
        {
            get
            {
                DirectoryEntry directory = null;

                try
                {
                    // Binding alone does not prove the node exists. Reading NativeGuid forces the
                    // lookup, which throws for a missing directory and ends up in the catch as
                    // false.
                    directory = new DirectoryEntry(string.Format("IIS://localhost/W3SVC/{0}/Root/{1}", __webSiteID, __directoryName));
                    return (directory.NativeGuid == null) ? false : true;
                }
                catch
                {
                    return false;
                }
                finally
                {
                    if (directory != null)
                    {
                        directory.Close();
                    }
                }
            }
        }

        public string Path
        {
            get { return __filePath; }
            set { __filePath = value; }
        }

        public bool LogVisists
        {
            get { return __logVisits; }
            set { __logVisits = value; }
        }

        public bool IndexThisResource
        {
            get { return __index; }
            set { __index = value; }
        }

        public AuthenticationFlags AuthenticationFlags
        {
            get { return __authFlags; }
            set { __authFlags = value; }
        }

		public DirectoryBrowsingFlags DirectoryBrowsingFlags
		{
			get { return __dirBrowsingFlags; }
			set { __dirBrowsingFlags = value; }
		}

		public AccessFlags AccessFlags
		{
			get { return __accessFlags; }
			set { __accessFlags = value; }
		}

        public DirectoryEntry SaveAsWebApp(InProcFlags inProcFlags, string appName, bool addXapMimeType)
        {
            // Both public overloads pass true for the web-app flag, so every save also runs the
            // application-creation branch.
            return Save(true, inProcFlags, appName, addXapMimeType);
        }

        public DirectoryEntry SaveAsWebApp(InProcFlags inProcFlags, string appName)
        {
            return Save(true, inProcFlags, appName, false);
        }

        private DirectoryEntry Save(bool isWebApp, InProcFlags flags, string appName, bool addXapMimeType)
        {
            string serverPath = string.Format("IIS://localhost/W3SVC/{0}/Root", __webSiteID);

            DirectoryEntry root = new DirectoryEntry(serverPath);
            DirectoryEntry directory = null;
            bool directoryExists = false;

            try
            {
                //find or create the directory with IIS
                try
                {
                    // Find throws when no child of that name and class exists, and the catch sends
                    // that case to the create step below. Saving twice therefore updates the same
                    // node instead of adding another.
                    directory = root.Children.Find(__directoryName, "IIsWebVirtualDir");
                    directoryExists = true;
                }
                catch
                {
                    directoryExists = false;
                }

                if (!directoryExists)
                {
                    directory = root.Children.Add(__directoryName, "IIsWebVirtualDir");
                }

                directory.Properties["Path"][0] = __filePath;
                directory.Properties["AccessFlags"][0] = (int)AccessFlags;
                directory.Properties["AuthFlags"][0] = (int)AuthenticationFlags;
                directory.Properties["DirBrowseFlags"][0] = (uint)DirectoryBrowsingFlags;
                // The metabase stores the opposite sense, so logging turned on means DontLog is
                // false.
                directory.Properties["DontLog"][0] = !LogVisists;
                directory.Properties["ContentIndexed"][0] = IndexThisResource;
                directory.Properties["KeyType"][0] = "IIsWebVirtualDir";

                if (addXapMimeType)
                {
                    IISOle.MimeMapClass mimeMap = new IISOle.MimeMapClass();
                    mimeMap.Extension = ".xap";
                    mimeMap.MimeType = "application/x-silverlight-app";

                    // The Contains check keeps repeated saves from adding a second .xap mapping.
                    if (!directory.Properties["MimeMap"].Contains(mimeMap))
                        directory.Properties["MimeMap"].Add(mimeMap);
                }

                // The directory is committed before AppCreate2 runs, so the application is created
                // on a stored node. The friendly name is then committed in a second pass.
                directory.CommitChanges();

                if (isWebApp)
                {
                    directory.Properties["AppFriendlyName"][0] = appName;
                    directory.Invoke("AppCreate2", (int)flags);
                    directory.CommitChanges();
                }

                root.CommitChanges();

                // Only root is closed in the finally block; the returned entry stays open and the
                // caller owns it.
                return directory;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (root != null)
                {
                    root.Close();
                }
            }
        }

        public void Remove()
        {
            DirectoryEntry root = null;

            try
            {
                root = new DirectoryEntry(string.Format("IIS://localhost/W3SVC/{0}/Root", __webSiteID));
                // Removal goes through the parent's Delete method by class and name. Any failure,
                // such as a missing directory, propagates to the caller, and root is still closed.
                root.Invoke("Delete", "IIsWebVirtualDir", __directoryName);
                root.CommitChanges();
            }
            finally
            {
                if (root != null)
                {
                    root.Close();
                }
            }
        }

    }

    class LogService
    {
        private static string _logFilePath = null;

        public static void AddEntryToLog(string message)
        {
            // With no path set, the message goes only to Trace. Once a path is set, each call
            // opens the file in append mode, creating it if needed, and closes it before
            // returning.
            if (LogFilePath != null)
            {
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(LogFilePath, true))
                {
                    sw.WriteLine(string.Format("{0} {1}", DateTime.Now.ToString(), message));
                }
            }
            System.Diagnostics.Trace.WriteLine(string.Format("{0} - AddEntryToLog: {1}", DateTime.Now.ToString(), message));
        }

        /// <summary>
        /// Because this is static, setting it redirects file logging for every caller in the
        /// process.
        /// </summary>
        public static string LogFilePath
        {
            get { return _logFilePath; }
            set { _logFilePath = value; }
        }

        #region Constructors
        static LogService()
        {
        }
        #endregion // Constructors
    }
}
