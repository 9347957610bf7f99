/*
 * Caps the number of licensed sessions open at the same time across the whole process. Each
 * browser is identified by a GUID held in a long-lived cookie. Validate finds or creates that
 * cookie and passes the GUID, together with the current support rep's identifier, to
 * ValidateSessionGuid. That method keeps a static Hashtable that maps GUID strings to
 * LicensedSession entries. A known GUID only has its last-access time refreshed, while a new GUID
 * is admitted only if the table is under the allowed count after evicting at most one idle entry.
 * RemoveCurrentSession and RemoveSession free a slot.
 */
using System;
using System.Collections;
using System.Reflection;
using System.ComponentModel;
using System.Diagnostics;
using System.Web;
using System.Web.UI;
using Xheo.Licensing;
using System.Xml;
using System.Globalization;


using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.cSupport.Web.Licensing
{
	/// <summary>
	/// This class is used to track the time a session was last
	/// recorded and the support rep identifier.
	/// 
	/// EXAMPLE:
	/// This can be passed as the value in a HashTable as a way to 
	/// say the session was last used when and for what support rep.
	/// </summary>
	public class LicensedSession
	{
		private int repIdentifier;
		/// <summary>
		/// Stored in UTC and compared against DateTime.UtcNow when idle sessions are evicted.
		/// </summary>
		private DateTime lastAccessed;

		/// <summary>
		/// Create a new LicensedSession instance.
		/// </summary>
		/// <param name="repIdentifier"></param>
		/// <param name="lastAccessed"></param>
		public LicensedSession(int repIdentifier, DateTime lastAccessed)
		{
			this.repIdentifier = repIdentifier;
			this.lastAccessed = lastAccessed;
		}

		/// <summary>
		/// Gets / Sets the RepIdentifier for the session
		/// </summary>
		public int RepIdentifier
		{
			get { return repIdentifier; }
			set { repIdentifier = value; }
		}

		/// <summary>
		/// Gets / Sets the DateTime the session was last accessed.
		/// </summary>
		public DateTime LastAccessed
		{
			get { return lastAccessed; }
			set { lastAccessed = value; }
		}
	}

	/// <summary>
	/// This limit is designed to restrict the number of licensed sessions
	/// of the cSupport product.
	/// </summary>
	public class SessionsLimit : Limit
	{
		#region Constants

		private const string TRACE_CATEGORY				= "c.Support Licensing";
		private const string E_MISSING_CONTEXT_OR_SESSION = "Missing HttpContext or web session. The call to LicenseManager.Validate must be made after the Page class is constructed. Move the call to the OnInit method.";
		private const string E_MAX_SESSIONS_REACHED		= "Too many users. Only {0} users are allowed to connect at the same time.";

		#endregion

		#region Static fields

		/// <summary>
		/// These fields are static, so every SessionsLimit instance and the static methods share
		/// one cap and one table. Setting Allowed on any instance changes the cap for all of them.
		/// </summary>
		private static int _allowed;
		/// <summary>
		/// Set when Allowed is assigned. While it is false, ValidateSessionGuid takes the cap from
		/// SysConfig on first use.
		/// </summary>
		private static bool _allowedLoaded;
		/// <summary>
		/// Null until the first session is validated.
		/// </summary>
		private static Hashtable _sessions;

		#endregion
                    
		#region Constructors

		/// <summary>
		/// Constructs a Sessions limit with no limit
		/// </summary>
		public SessionsLimit() : base()
		{
		}
        
		/// <summary>
		/// Constructs a Sessions limit that restricts use
		/// to the allotted number of sessions.
		/// </summary>
		/// <param name="allowed">Number of allowed sessions.</param>
		public SessionsLimit(int allowed) : base()
		{
			// Goes through the property so the read-only assertion runs and the value is marked as
			// loaded.
			this.Allowed = allowed;
		}

		#endregion
        
		#region Public Properties

		/// <summary>
		/// Gets or sets the allowed number of sessions for this limit.
		/// </summary>
		[
		Description("Number of allowed sessions."),
		Category("Limits"),
		DefaultValue(0)
		]
		public int Allowed
		{
			get { return _allowed; }
			set 
			{
				this.AssertNotReadOnly();
				_allowed = value;
				// Marking the value as loaded stops ValidateSessionGuid from replacing it with the
				// config value.
				_allowedLoaded = true;
			}
		}

		/// <summary>
		/// Returns the default description for this limit.
		/// </summary>
		public override string Description
		{
			get
			{	
				return "Restricts use to a limited number of user sessions.";
			}
		}

		/// <summary>
		/// Returns the default name for this limit.
		/// </summary>
		public override string Name
		{
			get
			{
				return "Sessions";
			}
		}

		/// <summary>
		/// Provides read access to the current list of active sessions.
		/// </summary>
		public static Hashtable ActiveSessions
		{
			// Returns the live shared table rather than a copy, and it is null before any
			// validation.
			get { return _sessions; }
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Validates this limit.
		/// </summary>
		/// <param name="context">The LicenseContext to use</param>
		/// <param name="type">The type being licensed</param>
		/// <param name="instance">The instance being licensed</param>
		/// <returns></returns>
		public override bool Validate(LicenseContext context, Type type, object instance)
		{
			// For validation purposes only.
			if (type == typeof(LicenseManager))
				return true;
			
			// Hard to validate sessions without HttpContext
			// Returns true if web session is not available.
			if (instance != null)
			{
				// A Page or Control validated outside a web request fails and records the
				// missing-context reason.
				if (instance is Page || instance is Control)
				{
					if (ExtendedLicense.IsWebRequest == false)
					{
						License.InvalidReason = E_MISSING_CONTEXT_OR_SESSION;
						HttpContext.Current.Trace.Warn(
							TRACE_CATEGORY, E_MISSING_CONTEXT_OR_SESSION);
						return false;
					}
				}
			}

			// Any other instance outside a web request passes, because there is no session to
			// count.
			if (ExtendedLicense.IsWebRequest == false) return true;

			if (HttpContext.Current == null || HttpContext.Current.Session == null)
			{
				License.InvalidReason = E_MISSING_CONTEXT_OR_SESSION;
				HttpContext.Current.Trace.Warn(
					TRACE_CATEGORY, E_MISSING_CONTEXT_OR_SESSION);
				return false;
			}

			HttpCookie sessionCookie = null;

			sessionCookie = HttpContext.Current.Request.Cookies[WebConfigProxyService.SessionCookieName];
			if (sessionCookie == null)
			{
				// A cookie is only issued when the handler is a Page. Its 100-year expiry keeps
				// the same GUID in that browser across visits, so it maps back to the same table
				// entry. The "B" format wraps the GUID in braces, which the Guid constructor
				// accepts when parsing it back.
				if(HttpContext.Current.Handler is Page)
				{
					sessionCookie = new HttpCookie(WebConfigProxyService.SessionCookieName, Guid.NewGuid().ToString("B"));
					sessionCookie.Expires = DateTime.Now.AddYears(100);
					HttpContext.Current.Response.Cookies.Add(sessionCookie);
					HttpContext.Current.Trace.Warn(TRACE_CATEGORY, "New Session Cookie added.");
				}
			} 
			else
			{
				HttpContext.Current.Trace.Warn(TRACE_CATEGORY, "Existing Session Cookie");
			}
	        
			HttpContext.Current.Trace.Warn(TRACE_CATEGORY, 
				"Value: " + sessionCookie.Value);

			// The GUID is checked together with the identifier of the rep making the current
			// request.
			if (ValidateSessionGuid(new Guid(sessionCookie.Value), CurrentRepProxyService.SupportRepresentative.Identifier)== true)
				return true;

			// The message reports the shared static cap.
			License.InvalidReason = string.Format(E_MAX_SESSIONS_REACHED, _allowed);
			HttpContext.Current.Trace.Warn(TRACE_CATEGORY, E_MAX_SESSIONS_REACHED);
			return false;
		}

		/// <summary>
		/// Called when the LicenseProvider grants the License to the instance.
		/// </summary>
		/// <param name="context">The LicenseContext to use</param>
		/// <param name="type">The type being licensed</param>
		/// <param name="instance">The instance being licensed</param>
		/// <returns></returns>
		public override void Granted(LicenseContext context, Type type, object instance)
		{
			// The exception always uses the max-sessions text, even when Validate failed because
			// the context or session was missing.
			if (!Validate(context, type, instance))
			{
				throw new LicenseException(type, instance,
					string.Format(E_MAX_SESSIONS_REACHED, this.Allowed));
			}
		}

		/// <summary>
		/// This method loads the limit information from an xml node
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		public override bool LoadFromXml(XmlNode node)
		{
			// The type must match "Sessions" exactly, including case.
			if (string.Compare(node.Attributes["type"].Value, "Sessions", false, CultureInfo.InvariantCulture) != 0)
				return false;

			// Without an allowed attribute the node is refused, and the cap stays as it was.
			if (node.Attributes["allowed"] == null)
				return false;

			// Assigning through the property marks the cap as loaded, so the config value is not
			// used.
			this.Allowed = int.Parse(node.Attributes["allowed"].Value, CultureInfo.InvariantCulture);

			return true;
		}

		/// <summary>
		/// This method saves the limit information to an xml node in the specified parent
		/// </summary>
		/// <param name="parent"></param>
		public override XmlNode SaveToXml(XmlNode parent)
		{
			XmlNode limitNode = parent.OwnerDocument.CreateElement("Limit");
			XmlAttribute temp;
            
			temp = parent.OwnerDocument.CreateAttribute("type");
			temp.Value = "Sessions";
			limitNode.Attributes.Append(temp);

			temp = parent.OwnerDocument.CreateAttribute("allowed");
			// XmlConvert writes the number in a culture-neutral form, matching the invariant parse
			// in LoadFromXml.
			temp.Value = System.Xml.XmlConvert.ToString(Allowed);
			limitNode.Attributes.Append(temp);

			parent.AppendChild(limitNode);
			return limitNode;
		}

		/// <summary>
		/// This method returns and information about the limit
		/// </summary>
		/// <returns></returns>
		public override string GetDetailsDescription()
		{
			// Example: a cap of 5 gives "5 sessions."
			return string.Format("{0} sessions.", this.Allowed);
		}

		#endregion

		#region Internal Methods		

		/// <summary>
		/// A RepSessionLimit of 0 in SysConfig turns the whole check off and admits everyone,
		/// whatever _allowed holds. This is checked on every call.
		/// </summary>
		internal static bool ValidateSessionGuid(Guid licenseSessionGuid, int supportRepIdentifier)
		{
			// If SessionLimits disabled, return
			if (SysConfig.License.RepSessionLimit == 0) 
				return true;
									
			// Limit hasn't loaded allowed sessions, so load the value from
			// the system config object
			if (!_allowedLoaded)
			{
				_allowed = SysConfig.License.RepSessionLimit;
				_allowedLoaded = true;
			}

			if (_sessions == null)
				_sessions = new Hashtable();

			// The synchronized wrapper makes single reads, adds and removes thread-safe over the
			// shared table. The multi-step eviction is also locked on SyncRoot, which the wrapper
			// shares with _sessions.
			Hashtable synchronizedSessions = Hashtable.Synchronized(_sessions);
			LicensedSession licSession = null;
			
			// Session not found, first check if hashtable has reached the 
			// limit, then add the session
			if (synchronizedSessions[licenseSessionGuid.ToString()] == null)
			{
				// Example: the cap is 3, there are 3 entries and LoginTimeOut is 30. An entry last
				// used 40 minutes ago is removed, the count drops to 2 and the new GUID is added.
				// If no entry is idle, the count stays at 3 and the call returns false.
				if (synchronizedSessions.Count >= _allowed)
				{
					lock(synchronizedSessions.SyncRoot)
					{
						// Check for "forgotten" sessions (logout, disconnect, abort)
						foreach(string key in synchronizedSessions.Keys)
						{
							licSession = (LicensedSession)synchronizedSessions[key];
							
							// Remove sessions that have not been used in LoginTimeOut minutes
							if (licSession.LastAccessed.AddMinutes( 
								SysConfig.Global.LoginTimeOut ) < DateTime.UtcNow)
							{
								synchronizedSessions.Remove(key);
								// Stopping after one removal also avoids modifying the table while
								// its Keys are still being enumerated.
								break; // Just remove one, we only need one removed
							}
						}
					}

					if (synchronizedSessions.Count >= _allowed)
						return false; // Number of approved sessions exceeded
				}

				// The GUID string is the key. The rep identifier is only stored, so one rep using
				// two browsers takes two slots.
				synchronizedSessions.Add(licenseSessionGuid.ToString(), 
					new LicensedSession(supportRepIdentifier, DateTime.UtcNow) );
						
				// Trace logging
				if (HttpContext.Current != null)
				{
					HttpContext.Current.Trace.Warn(TRACE_CATEGORY, 
						"Licensed Session Added");
				}
			}
			// Session found, update the timestamp accessed
			else
			{
				// A known GUID always passes, even if the table is over the cap, for example after
				// the cap was lowered.
				licSession = 
					(LicensedSession)synchronizedSessions[licenseSessionGuid.ToString()];
				licSession.LastAccessed = DateTime.UtcNow;
										
				// Trace logging
				if (HttpContext.Current != null)
				{
					HttpContext.Current.Trace.Warn(TRACE_CATEGORY, 
						"Licensed Session LastAccessed Updated");
				}
			}

			return true;
		}

		/// <summary>
		/// Removes the current session from the hashtable
		/// </summary>
		public static void RemoveCurrentSession()
		{
			// Without a request there is no cookie to read.
			if (HttpContext.Current == null)
				return;

			HttpCookie sessionCookie = null;
			sessionCookie = HttpContext.Current.Request.Cookies[WebConfigProxyService.SessionCookieName];

			// The cookie value is parsed back into the GUID it was created from.
			if (sessionCookie != null)
				RemoveSession(new Guid(sessionCookie.Value));
		}

		/// <summary>
		/// Removes the session from the hashtable
		/// </summary>
		public static void RemoveSession(Guid licenseSessionGuid)
		{
			// Nothing has been recorded yet, so there is nothing to remove.
			if (_sessions == null)
				return;

			Hashtable synchronizedSessions = Hashtable.Synchronized(_sessions);

			lock(synchronizedSessions.SyncRoot)
			{
				// Checking membership and removing are done together under the lock.
				if(synchronizedSessions.Contains(licenseSessionGuid.ToString()))
					synchronizedSessions.Remove(licenseSessionGuid.ToString());
			}
		}

		#endregion
	}
}
