/*
 * Wraps Windows account and group operations for setup, using ADSI through DirectoryEntry: the
 * WinNT provider for the local machine and LDAP for domain accounts. UserExists and GetUser turn
 * text such as "DOMAIN\name" or "name@domain" into directory entries. The other methods take those
 * entries, convert LDAP entries to WinNT form through their SID when comparing against local
 * groups, and log on with a password through APIServices to test credentials or roles.
 * ValidatePassword with a user name tests a password by creating and then deleting a temporary
 * local account. Each call builds its own entries, and no state is shared between methods.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.DirectoryServices;
using Microsoft.Win32.Security;
using System.Globalization;
using System.Diagnostics;
using Fenvolia.Exceptions;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Reflection;
using System.Text;

namespace Fenvolia.cSupport.Setup
{
    public class SecurityServices
    {
        /// <summary>
        /// CreateLocalAccount adds these two user-flag bits together. They don't overlap, so 0x40 +
        /// 0x10000 gives 0x10040, the same result as OR-ing them.
        /// </summary>
        private const int ADS_UF_DONT_EXPIRE_PASSWD = 0x10000;
        private const int ADS_UF_PASSWD_CANT_CHANGE = 0x40;

        public static bool UserExists(string userName)
        {
            Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));
            // Assumes user is in local machine
            string powerLevel = System.Environment.MachineName;
            string entryPath = "WinNT://" + powerLevel;
            bool retValue = false;

            DirectoryEntry dirEntry = new DirectoryEntry(entryPath);
            try
            {
                // Find throws when the account is absent, so reaching the next line means it
                // exists. Any exception, not only not-found, is reported as false.
                dirEntry.Children.Find(userName, "User");
                retValue = true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ExceptionManager.BuildMessage(ex));
                retValue = false;
            }

            return retValue;
        }

        public static bool ValidatePassword(string userName, string password, out string errorMessage)
        {
            Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));
            errorMessage = string.Empty;

            DirectoryEntry user = null;

            try
            {
                // The password is tested by actually creating a local account with it, so the
                // machine's password policy decides. The account is deleted again at once, and any
                // failure's message comes back through errorMessage.
                user = CreateLocalAccount(userName, "", "", password);
                DeleteLocalAccount(userName);
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                Trace.WriteLine(ExceptionManager.BuildMessage(ex));
                return false;
            }

            return true;
        }

        public static bool ValidatePassword(DirectoryEntry user, string password)
        {
            Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));
            bool passwordIsValid = false;
            IntPtr token;
            int logon;
            Win32Exception exception;

            try
            {
                Trace.Indent();
                // Only the logon return code decides validity. The token is closed as soon as it
                // is non-zero, so no handle outlives the check.
                LogonUser(user, password, out token, out logon);
                if (token != IntPtr.Zero)
                {
                    APIServices.CloseHandle(token);
                }
                if (logon != 0)
                {
                    passwordIsValid = true;
                }
                else
                {
                    // A zero return means the logon failed. The error is only written to Debug
                    // output and is not returned to the caller.
                    exception = new Win32Exception(Marshal.GetLastWin32Error());
                    Debug.WriteLine(string.Format("Error {0} : {1}", exception.ErrorCode, exception.Message));
                    passwordIsValid = false;
                }
            }
            finally
            {
                Trace.Unindent();
                Trace.WriteLine(string.Format("{0} - Exiting {1}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().Name));
            }
            return passwordIsValid;
        }

        private static void LogonUser(DirectoryEntry user, string password, out IntPtr token, out int logon)
        {
            Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));

            token = IntPtr.Zero;
            logon = 0;

            string userName = string.Empty;
            string domain = string.Empty;
            string schema = user.Path.Split(':')[0];
            switch (schema)
            {
                case "WinNT":
                    userName = user.Name;
                    // For WinNT entries, the parent node is the machine or domain, so its name
                    // serves as the logon domain.
                    domain = user.Parent.Name;
                    break;
                case "LDAP":
                    userName = user.Properties["sAMAccountName"].Value.ToString();
                    domain = user.Properties["userPrincipalName"].Value.ToString().Split('@')[1];
                    break;
                default:
                    // Any other provider is rejected before a logon is attempted.
                    throw new Exception(string.Format("Unknown provider '{0}' at path '{1}'", schema, user.Path));
            }

            Trace.WriteLine(string.Format("userName = '{0}'", userName));
            Trace.WriteLine(string.Format("domain = '{0}'", domain));

            // A nonzero result means success. It is passed back in logon together with the token,
            // which the caller must close.
            logon = APIServices.LogonUser(userName, domain, password, (int)APIServices.LogonTypes.LOGON32_LOGON_NETWORK, 0, out token);
        }

        public static void AddAccountToLocalGroup(DirectoryEntry user, string groupName)
        {
            // Nothing happens when the user is already a member, so repeated calls add the user
            // only once.
            if (!(IsUserInGroup(user, groupName)))
            {
                // Assumes user is in local machine
                string powerLevel = System.Environment.MachineName;
                string entryPath = "WinNT://" + powerLevel;

                DirectoryEntry dirEntry = new DirectoryEntry(entryPath);
                DirectoryEntry group = dirEntry.Children.Find(groupName, "group");
                // The group's Add method is given a WinNT path, so an LDAP entry is first
                // converted through its SID.
                user = GetWinNTfromLDAP(user);
                group.Invoke("Add", new object[] { user.Path.ToString() });
            }
        }

        public static bool IsUserInRole(DirectoryEntry user, WindowsBuiltInRole role, string password)
        {
            Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));
            Trace.WriteLine(string.Format("  User: {0}", user.Name));
            Trace.WriteLine(string.Format("  Role: {0}", role));
            bool inRole = false;
            IntPtr token;
            int logon;

            // The password logon yields the token whose groups are tested. A failed logon leaves
            // the token zero, and the method then returns false.
            LogonUser(user, password, out token, out logon);

            if (token != IntPtr.Zero)
            {
                WindowsIdentity windowsIdentity = new WindowsIdentity(token);
                WindowsPrincipal windowsPrincipal = new WindowsPrincipal(windowsIdentity);
                inRole = windowsPrincipal.IsInRole(role);
                if (token != IntPtr.Zero)
                {
                    APIServices.CloseHandle(token);
                }

                return inRole;
            }
            else
            {
                return false;
            }
        }

        public static bool IsUserInGroup(DirectoryEntry user, string groupName)
        {
            Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));
            Trace.WriteLine(string.Format("  User: {0}", user.Path));
            Trace.WriteLine(string.Format("  GroupName: {0}", groupName));
            bool retValue = false;

            string machineName = System.Environment.MachineName;
            Trace.WriteLine(string.Format("  MachineName: {0}", machineName));
            string entryPath = "WinNT://" + machineName;

            DirectoryEntry dirEntry = new DirectoryEntry(entryPath);
            DirectoryEntry localGroup = dirEntry.Children.Find(groupName, "group");
            Trace.WriteLine(string.Format("  LocalGroup: {0}", localGroup.Path));
            // Group members come back as WinNT paths, so the user's path is converted to that form
            // before comparing.
            user = GetWinNTfromLDAP(user);
            Trace.WriteLine(string.Format("  GetWinNTfromLDAP: {0}", user.Path));
            object members = localGroup.Invoke("Members", null);
            Trace.WriteLine(string.Format("  Loop through members of group '{0}':", localGroup.Name));
            foreach (object member in (IEnumerable)members)
            {
                DirectoryEntry userInGroup = new DirectoryEntry(member);
                Trace.WriteLine(string.Format("    userInGroup: {0}", userInGroup.Path));
                if (string.Compare(user.Path, userInGroup.Path, true, CultureInfo.InvariantCulture) == 0)
                {
                    retValue = true;
                    break;
                }
            }

            return retValue;
        }

        private static DirectoryEntry GetWinNTfromLDAP(DirectoryEntry user)
        {
            string provider = user.Path.Split(':')[0];
            if (provider != "WinNT")
            {
                Sid sid = new Sid((byte[])(user.Properties["objectSid"].Value));
                string path = "WinNT://" + sid.DomainName + "/" + sid.AccountName;
                user = new DirectoryEntry(path);
            }
            return user;
        }

        public static DirectoryEntry CreateLocalAccount(string userName, string fullName, string description, string password)
        {
            // Assumes user is in local machine
            string powerLevel = System.Environment.MachineName;
            string entryPath = "WinNT://" + powerLevel;

            Trace.WriteLine(string.Format("Creating user account '{0}'", userName));

            DirectoryEntry user = null;

            DirectoryEntry dirEntry = new DirectoryEntry(entryPath);
            user = dirEntry.Children.Add(userName, "User");
            user.Properties["description"].Add(description);
            user.Properties["fullname"].Add(fullName);
            // The new account is marked so its user can't change the password and the password
            // never expires.
            int userFlags = ADS_UF_PASSWD_CANT_CHANGE + ADS_UF_DONT_EXPIRE_PASSWD;
            user.Properties["userFlags"].Add(userFlags);

            user.Invoke("SetPassword", new object[] { password });

            // Nothing is written to the machine until this commit, after the properties and
            // password have been set.
            user.CommitChanges();
            Trace.WriteLine(string.Format(" '{0}' created.", userName));

            return user;
        }

        private static void DeleteLocalAccount(string userName)
        {
            Trace.WriteLine(string.Format("Deleting user account '{0}'", userName));

            // Assumes user is in local machine
            string powerLevel = System.Environment.MachineName;
            string entryPath = "WinNT://" + powerLevel;

            DirectoryEntry dirEntry = new DirectoryEntry(entryPath);
            DirectoryEntry user = dirEntry.Children.Find(userName, "User");
            // Find throws if the account is already gone, so deleting a missing user raises an
            // error instead of passing silently.
            dirEntry.Children.Remove(user);

            Trace.WriteLine(string.Format(" '{0}' deleted.", userName));
        }

        public static string GetUserName(DirectoryEntry user)
        {
            // Returns the SID's canonical name rather than the entry's Name property.
            Sid sid = new Sid((byte[])user.Properties["objectSid"].Value);
            return sid.CanonicalName;
        }

        public static DirectoryEntry GetUser(string path)
        {
            Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));
            Trace.WriteLine(string.Format("path = '{0}'", path));
            DirectoryEntry user = null;

            string userName = ExtractUserName(path);
            Trace.WriteLine(string.Format("userName = '{0}'", userName));

            // A local name is looked up under the machine's WinNT node; anything else is searched
            // via LDAP in the domain named in the path. Either branch leaves user null when
            // nothing is found.
            if (IsLocalAccount(path))
            {
                Trace.WriteLine(string.Format("path is a local account"));
                DirectoryEntry localMachine = new DirectoryEntry("WinNT://" + System.Environment.MachineName + ", computer");
                try
                {
                    user = localMachine.Children.Find(userName, "user");
                    Trace.WriteLine(string.Format("user found - path '{0}'", user.Path));
                }
                catch (COMException ex)
                {
                    // Only this one COM error code is treated as not found and leaves user null;
                    // every other COM error is rethrown.
                    if (ex.ErrorCode == -2147022675)
                    {
                        Trace.WriteLine(string.Format("user could not be found"));
                    }
                    else
                    {
                        throw;
                    }
                }
            }
            else
            {
                Trace.WriteLine(string.Format("path was determined not to be a local account"));
                string domainName = ExtractDomainName(path);
                Trace.WriteLine(string.Format("domainName = '{0}'", domainName));
                DirectoryEntry tempDomain = new DirectoryEntry("LDAP://" + domainName);

                DirectorySearcher ds = new DirectorySearcher(tempDomain);
                // The user name is escaped before it goes into the filter, so characters such as
                // '*' or ')' match literally instead of changing the query.
                ds.Filter = string.Format("(&(objectClass=user)(SAMAccountName= {0}))", EscapeLdapFilterValue(userName));
                System.DirectoryServices.SearchResult sr = ds.FindOne();
                if (sr != null)
                {
                    Trace.WriteLine(string.Format("user found - path '{0}'", sr.Path));
                    user = new DirectoryEntry(sr.Path);
                }
                else
                {
                    Trace.WriteLine(string.Format("user could not be found"));
                }
            }

            return user;
        }

        /// <summary>
        /// Escapes the LDAP filter special characters one character at a time; for example, "a*(b)"
        /// becomes "a\2a\28b\29". Each input character is handled once, so a backslash is never
        /// escaped twice, and null comes back as null.
        /// </summary>
        private static string EscapeLdapFilterValue(string value)
        {
            if (value == null)
            {
                return value;
            }

            StringBuilder escaped = new StringBuilder();
            foreach (char ch in value)
            {
                switch (ch)
                {
                    case '\\': escaped.Append(@"\5c"); break;
                    case '*': escaped.Append(@"\2a"); break;
                    case '(': escaped.Append(@"\28"); break;
                    case ')': escaped.Append(@"\29"); break;
                    case '\0': escaped.Append(@"\00"); break;
                    default: escaped.Append(ch); break;
                }
            }
            return escaped.ToString();
        }

        public static string ExtractUserName(string path)
        {
            // If the format of path is "domainName\\userName"
            if (path.Contains("\\"))
            {
                string[] split = path.Split('\\');

                return split[split.Length - 1];
            } // If the format of path is "userName@domainName"
            else if (path.Contains("@"))
            {
                string[] split = path.Split('@');
                return split[0];
            }

            return path;
        }

        public static string ExtractDomainName(string path)
        {
            // If the format of path is "domainName\\userName"
            if (path.Contains("\\"))
            {
                string[] split = path.Split('\\');

                return split[0];
            } // If the format of path is "userName@domainName"
            else if (path.Contains("@"))
            {
                string[] split = path.Split('@');
                return split[1];
            }

            return path;
        }

        public static string GetFirstDomainName(string path)
        {
            // For example, "corp.example.local" gives "corp"; a name without dots comes back
            // whole.
            string[] split = path.Split('.');
            return split[0];
        }

        private static bool IsLocalAccount(string path)
        {
            // no "." or \"  or "@" in path - must be local account
            if (!path.Contains(".") && !path.Contains("@") && !path.Contains("\\"))
            {
                return true;
            }

            // is directory the same as the machine name
            string machineName = System.Environment.MachineName;
            string domainName = ExtractDomainName(path);

            if (string.Compare(machineName, domainName, true) == 0 || domainName.CompareTo(".") == 0)
            {
                return true;
            }

            return false;
        }
	}
}
