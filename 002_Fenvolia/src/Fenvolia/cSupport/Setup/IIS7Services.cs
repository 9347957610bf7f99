/*
 * Wraps the IIS configuration work used during setup: listing sites, finding the application, site
 * or pool that serves a given physical folder, creating and removing applications and pools,
 * setting a pool's run-as account, starting and stopping pools, and switching authentication under
 * an application. Every method is static and opens its own ServerManager, so no state is shared
 * between calls, and the methods that edit configuration commit their own edits before returning.
 * The lookups by physical folder all use the same case-insensitive comparison that ignores
 * trailing backslashes, and each stops at the first match. The two authentication methods catch
 * every exception and report failure as false, while the other methods let exceptions reach the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.ServiceProcess;
using System.Web;
using System.Reflection;
using System.Linq;
using System.Diagnostics;
using Microsoft.Web.Administration;
using System.DirectoryServices;

using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Setup
{
	public class IIS7Services
	{
		/// <summary>
		/// Returns the names of all sites in the order the ServerManager enumerates them; an IIS
		/// with no sites yields an empty list, never null.
		/// </summary>
		public static List<string> GetWebSiteNames()
		{
			// The entry and exit traces stamp the local time and read the declaring type and
			// method name through reflection, so every method in this class logs the same pair of
			// lines around its work.
			Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(),
				 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));

			ServerManager iisServerManager = new ServerManager();
			List<string> websiteNames = new List<string>();
			foreach (Site webSite in iisServerManager.Sites)
			{
				Trace.WriteLine(string.Format("Adding website {0} to list.", webSite.Name));
				websiteNames.Add(webSite.Name);
			}

			Trace.WriteLine(string.Format("{0} - Leaving {1}.{2}", DateTime.Now.ToString(),
				 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));
			return websiteNames;
		}

		/// <summary>
		/// Walks every site, application and virtual directory, and returns the path of the first
		/// application that owns a directory with a matching physical path, without its leading
		/// slash. Returns null when nothing matches.
		/// </summary>
		public static string GetVirtualDirectoryName(string physicalVirtualDirectoryPath)
		{
			Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(),
				 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));

			ServerManager iisServerManager = new ServerManager();
			foreach (Site webSite in iisServerManager.Sites)
			{
				foreach (Application application in webSite.Applications)
				{
					foreach (VirtualDirectory virtualDirectory in application.VirtualDirectories)
					{
						// Both sides are lowercased and stripped of trailing backslashes, so
						// "C:\Web\App\" and "c:\web\app" compare equal; forward slashes and
						// relative paths are not normalised and will not match.
						string path = virtualDirectory.PhysicalPath.ToLower().TrimEnd(new char[] { '\\' });
						if (path == physicalVirtualDirectoryPath.ToLower().TrimEnd(new char[] { '\\' }))
						{
							Trace.WriteLine(string.Format("{0} - Leaving {1}.{2} Returning virtual directory name {3}", DateTime.Now.ToString(),
								 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name,
								 application.Path.TrimStart(new char[] { '/' })));

							// An application at "/Reports" yields "Reports", and the site root "/"
							// yields an empty string.
							return application.Path.TrimStart(new char[] { '/' });
						}
					}
				}
			}

			Trace.WriteLine(string.Format("{0} - Leaving {1}.{2} Virtual directory not found for {3}", DateTime.Now.ToString(),
				 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name,
				 physicalVirtualDirectoryPath));

			return null;
		}

		/// <summary>
		/// Throws when the site is unknown. Otherwise it finds the application whose path, minus
		/// leading slashes, equals the name ignoring case, and returns that application's first
		/// virtual directory. Returns null if the application has no directory or if no application
		/// matches.
		/// </summary>
		public static VirtualDirectory GetVirtualDirectory(string virtualDirectoryName, string websiteName)
		{
			Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(),
				 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));

			ServerManager iisServerManager = new ServerManager();
			Site webSite = iisServerManager.Sites[websiteName];
			if (webSite == null)
				throw new Exception(string.Format("The web site '{0}' does not exist.", websiteName));

			foreach (Application application in webSite.Applications)
			{
				// Only the application path has its slash trimmed, so a name passed as "/Reports"
				// never matches, while "reports" matches "/Reports".
				if (application.Path.TrimStart(new char[] { '/' }).ToLower() == virtualDirectoryName.ToLower())
				{
					Trace.WriteLine(string.Format("{0} - Leaving {1}.{2}", DateTime.Now.ToString(),
					 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));

					return application.VirtualDirectories.FirstOrDefault();
				}
			}

			Trace.WriteLine(string.Format("{0} - Leaving {1}.{2} Virtual Directory Not Found", DateTime.Now.ToString(),
					 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));

			return null;
		}

		/// <summary>
		/// Expects the name without a leading slash, since "/" is prepended as is: "Reports" looks
		/// up "/Reports". Throws when the site or the application is missing.
		/// </summary>
		public static ApplicationPool GetApplicationPool(string virtualDirectoryName, string websiteName)
		{
			Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(),
				 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));

			ServerManager iisServerManager = new ServerManager();
			Site webSite = iisServerManager.Sites[websiteName];
			if (webSite == null)
				throw new Exception(string.Format("The web site '{0}' does not exist.", websiteName));

			Application application = webSite.Applications["/" + virtualDirectoryName];
			if (application == null)
				throw new Exception(string.Format("The virtual directory '{0}' does not exist.", virtualDirectoryName));

			Trace.WriteLine(string.Format("{0} - Leaving {1}.{2}", DateTime.Now.ToString(),
				 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));

			// The pool is fetched by the name stored on the application, and the result is
			// returned without a null check.
			return iisServerManager.ApplicationPools[application.ApplicationPoolName];
		}

		/// <summary>
		/// A plain lookup by pool name on a fresh ServerManager; whatever the indexer yields for an
		/// unknown name is passed back unchanged.
		/// </summary>
		public static ApplicationPool GetApplicationPool(string applicationPoolName)
		{
			Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(),
				 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));

			ServerManager iisServerManager = new ServerManager();

			Trace.WriteLine(string.Format("{0} - Leaving {1}.{2}", DateTime.Now.ToString(),
				 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));

			return iisServerManager.ApplicationPools[applicationPoolName];
		}

		/// <summary>
		/// Uses the same folder match as GetVirtualDirectoryName, but returns the name of the pool
		/// the matching application runs in rather than a numeric id. Returns null when no
		/// directory matches.
		/// </summary>
		public static string GetApplicationPoolId(string physicalVirtualDirectoryPath)
		{
			Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(),
				 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));

			ServerManager iisServerManager = new ServerManager();
			foreach (Site webSite in iisServerManager.Sites)
			{
				foreach (Application application in webSite.Applications)
				{
					foreach (VirtualDirectory virtualDirectory in application.VirtualDirectories)
					{
						string path = virtualDirectory.PhysicalPath.ToLower().TrimEnd(new char[] { '\\' });
						if (path == physicalVirtualDirectoryPath.ToLower().TrimEnd(new char[] { '\\' }))
						{
							Trace.WriteLine(string.Format("{0} - Leaving {1}.{2}", DateTime.Now.ToString(),
								 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));

							return application.ApplicationPoolName;

						}
					}
				}
			}

			Trace.WriteLine(string.Format("{0} - Leaving {1}.{2}", DateTime.Now.ToString(),
				 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));

			return null;

		}

		/// <summary>
		/// Uses the same folder match again and returns the name of the site that holds the first
		/// matching directory, or null when none matches.
		/// </summary>
		public static string GetWebSiteId(string physicalVirtualDirectoryPath)
		{
			Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(),
				 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));

			ServerManager iisServerManager = new ServerManager();
			foreach (Site webSite in iisServerManager.Sites)
			{
				foreach (Application application in webSite.Applications)
				{
					foreach (VirtualDirectory virtualDirectory in application.VirtualDirectories)
					{
						string path = virtualDirectory.PhysicalPath.ToLower().TrimEnd(new char[] { '\\' });
						if (path == physicalVirtualDirectoryPath.ToLower().TrimEnd(new char[] { '\\' }))
						{
							Trace.WriteLine(string.Format("{0} - Leaving {1}.{2}", DateTime.Now.ToString(),
								 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));

							return webSite.Name;

						}
					}
				}
			}

			Trace.WriteLine(string.Format("{0} - Leaving {1}.{2}", DateTime.Now.ToString(),
				 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));

			return null;

		}

		/// <summary>
		/// Removes the first application that owns a virtual directory at the given physical path,
		/// then commits. When nothing matches it only writes a trace line and returns without
		/// error.
		/// </summary>
		public static void RemoveApplication(string virtualDirectoryPath)
		{
			Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(),
				 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));

			Site site = null;
			Application application = null;

			ServerManager iisServerManager = new ServerManager();
			foreach (Site webSite in iisServerManager.Sites)
			{
				foreach (Application app in webSite.Applications)
				{
					foreach (VirtualDirectory virtualDirectory in app.VirtualDirectories)
					{
						string path = virtualDirectory.PhysicalPath.ToLower().TrimEnd(new char[] { '\\' });
						if (path == virtualDirectoryPath.ToLower().TrimEnd(new char[] { '\\' }))
						{
							site = webSite;
							application = app;
							// A break leaves only the innermost loop, so the checks below repeat
							// it at the application and site levels to end the whole search at the
							// first hit.
							break;
						}
					}

					if (application != null)
					{
						break;
					}
				}

				if (site != null)
				{
					break;
				}

			}

			if (site != null && application != null)
			{
				Trace.WriteLine(string.Format("Removing Application '{0}' found in web site '{1}' for Virtual directory '{2}'",
					application.Path, site.Name, virtualDirectoryPath));

				// The removal happens after the loops have ended, so the Applications collection
				// is not changed while it is being enumerated.
				site.Applications.Remove(application);
				iisServerManager.CommitChanges();
			}
			else
			{
				Trace.WriteLine(string.Format("Application not found for virtual directory path '{0}'", virtualDirectoryPath));
			}

			Trace.WriteLine(string.Format("{0} - Leaving {1}.{2}", DateTime.Now.ToString(),
				 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));
		}

		/// <summary>
		/// Throws if the site is unknown. Otherwise it adds the application, sets its pool and
		/// commits in one step; the pool name is stored as given and is not checked against
		/// existing pools here.
		/// </summary>
		public static Application CreateApplication(string virtualDirectoryName, string virtualDirectoryPath, string appPoolName, string webSiteName)
		{
			Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(),
				 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));

			ServerManager iisServerManager = new ServerManager();
			Site webSite = iisServerManager.Sites[webSiteName];
			if (webSite == null)
				throw new Exception(string.Format("The web site '{0}' does not exist.", webSiteName));

			// The name, with a slash put in front of it, is used as the application's path, and
			// the indexer below reads it back by that same string.
			string applicationPath = "/" + virtualDirectoryName.TrimStart(new char[] { '/' });
			webSite.Applications.Add(applicationPath, virtualDirectoryPath);
			// The collection is read back by the same path so the pool name is set on the stored
			// entry before the commit.
			Application newApplication = webSite.Applications[applicationPath];
			newApplication.ApplicationPoolName = appPoolName;

			// This one commit saves both the new application and its pool setting.
			iisServerManager.CommitChanges();

			Trace.WriteLine(string.Format("Application Created. Virtual Directory: '{0}' Virtual Directory Path: '{1}' AppPool: '{2}' WebSite: '{3}'",
				virtualDirectoryName, virtualDirectoryPath, appPoolName, webSiteName));

			Trace.WriteLine(string.Format("{0} - Leaving {1}.{2}", DateTime.Now.ToString(),
				 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));

			return newApplication;
		}

		/// <summary>
		/// Adds a pool with the library's defaults and commits, then reads it back by name from the
		/// same manager so the caller gets the saved entry.
		/// </summary>
		public static ApplicationPool CreateApplicationPool(string applicationPoolName)
		{
			Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(),
				 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));

			ServerManager iisServerManager = new ServerManager();

			iisServerManager.ApplicationPools.Add(applicationPoolName);
			iisServerManager.CommitChanges();

			Trace.WriteLine(string.Format("Created AppPool: '{0}'", applicationPoolName));

			Trace.WriteLine(string.Format("{0} - Leaving {1}.{2}", DateTime.Now.ToString(),
				 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));
			return iisServerManager.ApplicationPools[applicationPoolName];
		}

		/// <summary>
		/// Removes the named pool if the indexer finds one, then commits. An unknown name does
		/// nothing, so a second call with the same name has no effect.
		/// </summary>
		public static void DeleteApplicationPool(string applicationPoolName)
		{
			Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(),
				 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));

			ServerManager iisServerManager = new ServerManager();
			ApplicationPool appPool = iisServerManager.ApplicationPools[applicationPoolName];

			if (appPool != null)
			{
				iisServerManager.ApplicationPools.Remove(appPool);
				iisServerManager.CommitChanges();

				Trace.WriteLine(string.Format("Deleted AppPool: '{0}'", applicationPoolName));
			}


			Trace.WriteLine(string.Format("{0} - Leaving {1}.{2}", DateTime.Now.ToString(),
				 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));
		}

		/// <summary>
		/// Builds the account name from the directory entry's provider, stores it with the password
		/// as the pool's specific-user identity, then commits. Any provider other than WinNT or
		/// LDAP throws before the pool is changed.
		/// </summary>
		public static void SetApplicationPoolUser(string applicationPoolName, DirectoryEntry user, string password)
		{
			Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(),
				 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));

			ServerManager iisServerManager = new ServerManager();
			ApplicationPool appPool = iisServerManager.ApplicationPools[applicationPoolName];

			// The provider is the text before the first colon of the directory path, so a path
			// starting with "WinNT:" gives "WinNT".
			string userProvider = user.Path.Split(':')[0];
			string userName = string.Empty;
			switch (userProvider)
			{
				case "WinNT":
					userName = string.Format(@"{0}\{1}", user.Parent.Name, user.Name);
					break;
				case "LDAP":
					// LDAP entries take the userPrincipalName property, so the entry must carry
					// that property.
					userName = user.Properties["userPrincipalName"].Value.ToString();
					break;
				default:
					throw new Exception(string.Format("Unknown provider '{0}' at path '{1}'", userProvider, user.Path));
			}

			// Set to a specific user account.
			appPool.ProcessModel.IdentityType = ProcessModelIdentityType.SpecificUser;
			appPool.ProcessModel.UserName = userName;
			appPool.ProcessModel.Password = password;

			// All three identity settings are saved by this single commit.
			iisServerManager.CommitChanges();
			Trace.WriteLine(string.Format("Set Application Pool '{0}' user to '{1}'", applicationPoolName, userName));

			Trace.WriteLine(string.Format("{0} - Leaving {1}.{2}", DateTime.Now.ToString(),
				 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));
		}

		/// <summary>
		/// No configuration is edited here, so no commit follows the call.
		/// </summary>
		public static void StopApplicationPool(string applicationPoolName)
		{
			Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(),
				 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));

			ServerManager iisServerManager = new ServerManager();
			ApplicationPool appPool = iisServerManager.ApplicationPools[applicationPoolName];

			// Stop the ApplicationPool (will fail if already stopped).
			appPool.Stop();

			Trace.WriteLine(string.Format("{0} - Leaving {1}.{2}", DateTime.Now.ToString(),
				 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));
		}

		/// <summary>
		/// Follows the same pattern as StopApplicationPool: it looks the pool up on a new manager
		/// and starts it, with no commit.
		/// </summary>
		public static void StartApplicationPool(string applicationPoolName)
		{
			Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(),
				 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));

			ServerManager iisServerManager = new ServerManager();
			ApplicationPool appPool = iisServerManager.ApplicationPools[applicationPoolName];

			// Start the ApplicationPool.
			appPool.Start();

			Trace.WriteLine(string.Format("{0} - Leaving {1}.{2}", DateTime.Now.ToString(),
				 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));
		}

		/// <summary>
		/// Turns on both anonymous and Windows authentication for the WebServices folder under the
		/// application, but only when the application's system.web authentication mode is Windows.
		/// Returns true when it finishes on either path, and false, after tracing the exception, if
		/// anything throws.
		/// </summary>
		public static bool AddNTLMtoWebServiceDirectory(string virtualDirectoryName, string websiteName)
		{
			Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(),
				 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));

			try
			{
				using (ServerManager serverManager = new ServerManager())
				{
					// enable NTLM for the webServices directory

					string webServicesDirectoryLocalPath = string.Format("{0}/{1}/WebServices", websiteName, virtualDirectoryName);
					// The location path has the form "site/application/WebServices", for example
					// "Site1/App/WebServices", and the applicationHost sections below are read for
					// that location.
					Trace.WriteLine("Local Path: " + webServicesDirectoryLocalPath);

					Microsoft.Web.Administration.Configuration webConfiguration = serverManager.GetWebConfiguration(websiteName, virtualDirectoryName);
					ConfigurationSection authenticationSection = webConfiguration.GetSection("system.web/authentication");
					// The mode is read from the application's own web configuration, not from
					// applicationHost. If the mode is absent or is not an int, the .Value below
					// throws and the catch returns false.
					int? authenticationMode = authenticationSection["mode"] as int?;

					if (authenticationMode.Value == (int)System.Web.Configuration.AuthenticationMode.Windows)
					{
						Trace.WriteLine("Authentication Mode = Windows");

						// The authentication sections are edited in applicationHost with a
						// location path, so the settings apply only to the subfolder.
						Microsoft.Web.Administration.Configuration serverConfiguration = serverManager.GetApplicationHostConfiguration();
						ConfigurationSection anonymousSection = serverConfiguration.GetSection("system.webServer/security/authentication/anonymousAuthentication", webServicesDirectoryLocalPath);

						bool? isAnonAuthentEnabled = anonymousSection["enabled"] as bool?;
						// A missing value counts as disabled, so the section is set to true unless
						// it already reads true.
						if (!isAnonAuthentEnabled.HasValue || !isAnonAuthentEnabled.Value)
						{
							Trace.WriteLine("Enabling Anonymous authenication for the webService directory");

							anonymousSection["enabled"] = true;
							// The anonymous setting is saved by the single commit made after the
							// Windows section is handled.
						}
						else
						{
							Trace.WriteLine("Anonymousm authenication was enabled for the webService directory");
						}

						ConfigurationSection windowsSection = serverConfiguration.GetSection("system.webServer/security/authentication/windowsAuthentication", webServicesDirectoryLocalPath);
						bool? isWindowsAuthEnabled = windowsSection["enabled"] as bool?;
						if (!isWindowsAuthEnabled.HasValue || !isWindowsAuthEnabled.Value)
						{
							Trace.WriteLine("Enabling Windows authenication for the webService directory");

							windowsSection["enabled"] = true;
							// Both branches commit, so an anonymous change made above is saved
							// even when Windows authentication was already on.
							serverManager.CommitChanges();
						}
						else
						{
							Trace.WriteLine("Windows authenication was enabled for the webService directory");
							serverManager.CommitChanges();
						}
					}
					else
					{
						// For any other mode nothing is changed or committed, and the method still
						// returns true.
						Trace.WriteLine("Windows authenication mode = " + authenticationMode.Value.ToString());
					}
				}

				return true;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ExceptionManager.BuildMessage(ex));
				return false;
			}
		}

		/// <summary>
		/// Sets anonymous and Windows authentication for one subfolder of an application to exactly
		/// the given flags, without reading the current values first, and saves both in one commit.
		/// Returns false after tracing if any step throws, and true otherwise.
		/// </summary>
		public static bool SetSubfolderAuthenticationModes(string websiteName, string virtualDirectoryName,
			string subfolder, bool applyWindowsAuth, bool applyAnonymousAuth)
		{
			Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(),
				 MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));

			try
			{
				using (ServerManager serverManager = new ServerManager())
				{
					// With websiteName "Site1", virtualDirectoryName "App" and subfolder "Api",
					// the location is "Site1/App/Api"; both sections are read and written at that
					// location in applicationHost.
					string subfolderPath = string.Format("{0}/{1}/{2}", websiteName, virtualDirectoryName, subfolder);
					Trace.WriteLine("Local Path: " + subfolderPath);

					Microsoft.Web.Administration.Configuration serverConfiguration = serverManager.GetApplicationHostConfiguration();

					ConfigurationSection anonymousSection = serverConfiguration.GetSection(
						"system.webServer/security/authentication/anonymousAuthentication", subfolderPath);
					Trace.WriteLine(string.Format("{0} Anonymous authenication for the {1} directory",
						applyAnonymousAuth ? "Enabling" : "Disabling", subfolder));
					anonymousSection["enabled"] = applyAnonymousAuth;

					ConfigurationSection windowsSection = serverConfiguration.GetSection(
						"system.webServer/security/authentication/windowsAuthentication", subfolderPath);
					Trace.WriteLine(string.Format("{0} Windows authenication for the {1} directory",
						applyWindowsAuth ? "Enabling" : "Disabling", subfolder));
					windowsSection["enabled"] = applyWindowsAuth;

					// Nothing is saved until this commit, so an exception while setting either
					// section leaves both unchanged.
					serverManager.CommitChanges();
				}

				return true;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ExceptionManager.BuildMessage(ex));
				return false;
			}

		}
	}
}
