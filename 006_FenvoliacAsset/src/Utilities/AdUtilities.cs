using System;
using System.IO;
using System.Collections;
using System.DirectoryServices;
using Fenvolia.Exceptions;

namespace Fenvolia.cAsset.Utilities
{
	/// <summary>
	/// Provides machine name resolution from Active Directory.
	/// </summary>
	public class AdUtilities
	{
		#region Private Methods

		//******************
		// Frunction: This function parses the path argument to ensure that it has proper case,
		// 		if the path is null, empty string, or "" then returns "" instead.
		//
		// Returns: Path or "" blank if invalid.
		//******************
		private static string ParsePath(string path)
		{
			// Null becomes "". An empty path is then passed on to DirectoryEntry unchanged.
			if(path == null || path == string.Empty || path == "")
			{
				path = "";
			}
			if(path.IndexOf("ldap://") > -1)
			{
				path = path.Replace("ldap://", "LDAP://");
			}
			else if(path.IndexOf("gc://") > -1)
			{
				path = path.Replace("gc://", "GC://");
			}

			return path;
		}

		//******************
		// Frunction: This function parses the filter argument to remove line breaks,
		// 		if the filter is null, empty string, or "" then returns filter that search all computer objects.
		//
		// Returns: Filter or custom filter to search all computer objects.
		//******************
		private static string ParseFilter(string filter)
		{
			if(filter == null || filter == string.Empty || filter == "")
			{
				// The default filter matches every computer object.
				return "(&(objectCategory=computer))";
			}

			// Only Environment.NewLine sequences are removed, which is "\r\n" on Windows. A bare
			// "\n" stays in the filter.
			return filter.Replace(System.Environment.NewLine, "");
		}

		//******************
		// Frunction: This function parses the username argument,
		// 		if the username is null or "" then returns null.
		//
		// Returns: Username or null.
		//******************
		private static string ParseUsername(string username)
		{
			// Only "" maps to null; null passes through unchanged.
			if(username == "")
			{
				return null;
			}
			else
			{
				return username;
			}
		}


		//******************
		// Frunction: This function parses the password argument,
		// 		if the password is null or "" then returns null.
		//
		// Returns: Password or null.
		//******************
		private static string ParsePassword(string password)
		{
			if(password == "")
			{
				return null;
			}
			else
			{
				return password;
			}
		}
		#endregion

		#region Public Methods

		//*********************
		// Function: This function will return an array of the DNS host names of the machines found in Active Directory.
		//
		// Returns: An array of lower case DNS host names; the array is empty if none are found.
		//
		// External Requrements: Uses the DirectorySearcher class from the System.DirectoryServices namespace.
		//	For more information on how DirecotrySearchier works go to http://msdn.microsoft.com/library/default.asp?url=/library/en-us/cpref/html/frlrfSystemDirectoryServicesDirectorySearcherClassTopic.asp
		//*********************
		public static string[] GetDnsHostNames(string path, string filter, string username, string password)
		{
			filter = ParseFilter(filter);
			path = ParsePath(path);
			username = ParseUsername(username);
			password = ParsePassword(password);

			SearchResultCollection results = null;
			DirectorySearcher search = null;

			try
			{
				//create the connection to active directory
				search = new DirectorySearcher();

				// Without a user name, DirectoryEntry binds with the credentials of the running
				// process.
				if(username == null || username.Length == 0)
				{
					search.SearchRoot = new DirectoryEntry(path);
				}
				else
				{
					search.SearchRoot = new DirectoryEntry(path, username, password);
				}
				
				search.Filter = filter;
				search.SearchScope = System.DirectoryServices.SearchScope.Subtree;
				// Referrals to other domains are followed. The results are not cached client-side,
				// which suits the single forward pass below.
				search.ReferralChasing = ReferralChasingOption.All;
				search.CacheResults = false;
			}
			catch(Exception ex)
			{
				if(search != null)
				{
					search.Dispose();
				}
				throw new FenvoliaException("Unable to initialize to DirectorySearch object.", ex);
			}

			try
			{
				results = search.FindAll();

			}
			catch (System.InvalidOperationException opEx)
			{
				throw new FenvoliaException("Unable to invoke FindAll() method on DirectorySearcher object.  Possible cause: The SearchRoot property is not set or invalid credentials.", opEx);
			}
			catch (System.NotSupportedException notSuppEx)
			{
				throw new FenvoliaException("Unable to invoke FindAll() method on DirectorySearcher object.  Possible cause: Searching is not supported by the provider being used or invalid credentials.", notSuppEx);
			}
			catch(Exception ex)
			{
				throw new FenvoliaException("Unable to invoke FindAll() method on DirectorySearcher object.  Possible cause: Invalid credentials.", ex);
			}
			finally
			{
				if(search != null)
				{
					search.Dispose();
				}
			}

			ArrayList array = new ArrayList();

			// A failure on one entry skips only that entry.
			foreach(SearchResult result in results)
			{
				try
				{
					//convert result into string value and prevent possible null values that will
					//break our particular implementation of this method.
					string dnsHostName = ObjectToString(result, "dnshostname");
					// Entries without a dnshostname are dropped. The rest are trimmed and
					// lower-cased, and duplicates are kept.
					if(dnsHostName == null || dnsHostName == string.Empty || dnsHostName.Trim() == "")
					{
						continue;
					}

					//add to the array
					array.Add(dnsHostName.Trim().ToLower());
				}
					//catch potential problems in workflow.
				catch{}
			}

			//dispose of results
			if(results != null)
			{
				results.Dispose();
			}

			//convert array to desired form, string[], and return
			return (string[])array.ToArray(typeof(string));
		}

		private static string ObjectToString(SearchResult searchResult, string propertyName)
		{
			try
			{
				// Only the first value is used. A missing property yields null instead of an
				// exception.
				ResultPropertyValueCollection collection = searchResult.Properties[propertyName];
				return collection[0].ToString();
			}
			catch{return null;}
		}
	
		#endregion
	}
}
