using System;
using System.ServiceModel;
using System.Web;

using mivaTix.Framework.Web;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Services;
using Fenvolia.Globalization;

namespace Fenvolia.cSupport.Data.Proxy
{

	public class CurrentRepProxyService
	{
		private const string configurationWizardScreenExitedConstant = "wizardScreenExited";
		private const string REP_TIME_ZONE_KEY = "repTimeZone";

		[System.Obsolete("Use CurrentRepProxyService.SupportRepresentative.Location.Identifier instead !")]
		public static int LocationID
		{
			get
			{
				// -1 stands for a location that has not been saved yet.
				return SupportRepresentative.Location.IsNew ? -1 : SupportRepresentative.Location.Identifier;
			}
		}

		public static bool IsAdmin
		{
			get
			{
				// Any failure, such as no current request or user, is treated as not an admin.
				try
				{
					return HttpContext.Current.User.IsInRole("cSupport_Admin");
				}
				catch
				{
					return false;
				}
			}
		}
        
        /// <summary>
        /// Checks if the current support rep is also an "approver" for the specified incident
        /// </summary>
        /// <param name="incident">The incident to check</param>
        /// <returns>Whether or not the current support rep can approve the specified incident</returns>
        public static bool IsIncidentApprover(Incident incident)
        {
            SupportRepresentativeCollection approvers = SupportRepresentativeCollectionService.GetCurrentApprovers(incident, new SupportRepresentativeLoadSpan(false));

            return approvers.Contains(CurrentRepProxyService.SupportRepresentative);
        }
        
        /// <summary>
		/// Gets the support representative for the current context's user
		/// </summary>
		public static SupportRepresentative SupportRepresentative
		{
			get
			{
				//get the identity for this support rep
                int cid;
                if (HttpContext.Current == null)
                    cid = 0;
                else
                    int.TryParse(HttpContext.Current.User.Identity.Name, out cid);

                // The key format must match the one removed in ResetSupportRepresentative.
                string cacheKey = "CurrentRep:" + cid.ToString();

                object cachedRep = HttpContext.Current == null ? null : HttpContext.Current.Cache[cacheKey];

                if (cachedRep != null &&  cachedRep is SupportRepresentative)
                    return (SupportRepresentative)cachedRep;

			    SupportRepresentativeLoadSpan loadSpan;

                // This span decides everything the cached rep carries for its whole cache life.
                loadSpan = new SupportRepresentativeLoadSpan(true);
                loadSpan.Groups.Load = true;
                loadSpan.Groups.GroupType.Load = true;
                loadSpan.DefaultGroup.Name.Load = true;

                loadSpan.Location.Load = true;

				loadSpan.Dashboards.DashboardLayout.Load = true;
				loadSpan.Dashboards.Name.Load = true;
				loadSpan.Dashboards.IsViewTab.Load = true;
				loadSpan.Dashboards.PortalComponents.LoadAllProperties();
				loadSpan.Dashboards.TeamDashboard.Load = true;
				loadSpan.Dashboards.GroupsWithAccess.Load = true;
				loadSpan.Dashboards.GroupsWithAccess.Name.Load = true;
				loadSpan.Dashboards.SupportRepresentativesWithAccess.Load = true;
				loadSpan.Dashboards.SupportRepresentativesWithAccess.DisplayName.Load = true;
				loadSpan.Dashboards.Author.DisplayName.Load = true;
				loadSpan.Dashboards.IsDefault.Load = true;
				loadSpan.Dashboards.IsShared.Load = true;
				loadSpan.Dashboards.Load = true;
                loadSpan.DefaultDashboard.Load = true;

                loadSpan.ActiveDashboardAlerts.Load = true;

                SupportRepresentative rep = new SupportRepresentative(cid, loadSpan);

                // The same instance is handed to every request until the entry expires, so it is
                // frozen. After changing a rep's stored data, call ResetSupportRepresentative or
                // the old copy keeps being served.
                rep.SetReadOnly();

                // DateTime.MaxValue is Cache.NoAbsoluteExpiration, which ASP.NET requires
                // alongside a sliding expiration. The entry is dropped after LoginTimeOut minutes
                // without a read.
                if (HttpContext.Current != null)
                    HttpContext.Current.Cache.Insert(cacheKey, rep, null, DateTime.MaxValue, TimeSpan.FromMinutes(cSupport.Data.Proxy.Config.SysConfig.Global.LoginTimeOut));

                return rep;
            }
        }

		/// <summary>
		/// Forces the next SupportRepresentative read for that rep to reload and re-cache it.
		/// </summary>
		public static void ResetSupportRepresentative(int identifier)
		{
			HttpContext.Current.Cache.Remove("CurrentRep:" + identifier.ToString());
		}

		public static bool ConfigurationWizardScreenExited
		{
			// The first read stores false so later reads find a value. The cast assumes only bools
			// are kept under this key.
			get
			{
				//set the default to false
				bool screenExited = false;

				//check to see if the value is in the Session
				if (HttpContext.Current.Session[configurationWizardScreenExitedConstant] == null)
				{
					//set the value to false
					HttpContext.Current.Session[configurationWizardScreenExitedConstant] = screenExited;
				}
				else // its there so get it
				{
					//get the value from the Session
					screenExited = (bool)HttpContext.Current.Session[configurationWizardScreenExitedConstant];
				}
				return screenExited;
			}
			set
			{
				//set the value in the session
				HttpContext.Current.Session[configurationWizardScreenExitedConstant] = value;
			}
		}

		/// <summary>
		/// Returns a value indicating whether a support rep's display name can be
		/// overridden to a custom ticket response signature by configuration
		/// </summary>
		public static bool AllowDataOverride
		{
			get
			{
                // Comes from the cached rep, so a change shows only after the cache entry is reset
                // or expires.
                return SupportRepresentative.AllowIncidentDataOverride;
			}
		}

		public static WorldTimeZoneInfo TimeZone
		{
			get
			{
				object cachedTZ = HttpContext.Current.Session[REP_TIME_ZONE_KEY];
				WorldTimeZoneInfo tz;
				// The zone is read once per session. Missing preferences fall back to the server's
				// local zone. A preference change must also go through the setter, or the old zone
				// stays for the session.
				if (cachedTZ == null)
				{
					using (RepProxyService proxy = new RepProxyService())
					{
						SupportRepresentativePreferences preferences = proxy.GetPreferencesForRep(SupportRepresentative.Identifier);
						if (preferences == null)
							tz = WorldTimeZone.LocalTimeZone;
						else
							tz = preferences.TimeZone;

						HttpContext.Current.Session[REP_TIME_ZONE_KEY] = tz;
					}
				}
				else
					tz = (WorldTimeZoneInfo)cachedTZ;

				return tz;
			}
			set
			{
				HttpContext.Current.Session[REP_TIME_ZONE_KEY] = value;
			}
		}

		/// <summary>
		/// Sees if the current user is in the specified role
		/// </summary>
		/// <param name="role">Role to check</param>
		/// <returns>Whether or not the current user is in the specified role</returns>
		public static bool IsInRole(ModuleRoleTypes role)
		{
			// With permissions disabled every role check passes. Any failure while reading roles
			// denies.
			if(SysConfig.Global.permissionsEnabled)
			{
				try
				{
					return SupportRepresentative.Roles.Contains(role);
				}
				catch
				{
					return false;
				}	
			}
			else
				return true;
		}

		/// <summary>
		/// Sees if the current user is in the specified role
		/// </summary>
		/// <param name="role">Role to check</param>
		/// <returns>Whether or not the current user is in the specified role</returns>
		public static bool IsInRole(AccessRoleTypes role)
		{
			if(SysConfig.Global.permissionsEnabled)
			{
				try
				{
					return SupportRepresentative.Roles.Contains(role);
				}
				catch
				{
					return false;
				}	
			}
			else
				return true;
		}

		/// <summary>
		/// Sees if the current user is in the specified role
		/// </summary>
		/// <param name="role">Role to check</param>
		/// <returns>Whether or not the current user is in the specified role</returns>
		public static bool IsInRole(PermissionRoleTypes role)
		{
			if(SysConfig.Global.permissionsEnabled)
			{
				try
				{
					return SupportRepresentative.Roles.Contains(role);
				}
				catch
				{
					return false;
				}	
			}
			else
				return true;
		}

        /// <summary>
        /// Determines whether the current rep has access to the groups specified by the given asset
        /// </summary>
        /// <param name="asset">The asset whose groups to check</param>
        /// <returns>Wether the current rep has access or not</returns>
        public static bool HasGroupAccess(Asset asset)
        {
            // Marks Groups for loading on the caller's asset before reading them, which changes
            // that asset's load span.
            asset.LoadSpan.Groups.Load = true;
            return HasGroupAccess(asset.Groups);
        }

        /// <summary>
        /// Determines whether the current rep has access to the groups specified by the given ci
        /// </summary>
        /// <param name="configurationItem">The ci whose groups to check</param>
        /// <returns>Wether the current rep has access or not</returns>
        public static bool HasGroupAccess(ConfigurationItem configurationItem)
        {
            configurationItem.LoadSpan.Groups.Load = true;
            return HasGroupAccess(configurationItem.Groups);
        }

        /// <summary>
        /// Determines whether the current rep has access to the given group collection
        /// </summary>
        /// <param name="groups">The groups to check</param>
        /// <returns>Wether the current rep has access or not</returns>
        private static bool HasGroupAccess(GroupCollection groups)
        {
            //assume they have no access
            bool hasAccess = false;

            //iterate over the groups in the collection and check their access
            foreach (Group g in groups)
            {
                // A group with an empty GroupsWithAccess list imposes no restriction. Access is
                // granted as soon as one of the rep's groups appears in any restricted group's
                // list.
                if (g.GroupsWithAccess.Count > 0)
                {
                    foreach (Group accessGroup in CurrentRepProxyService.SupportRepresentative.Groups)
                    {
                        if (g.GroupsWithAccess.Contains(accessGroup))
                        {
                            return true;
                        }
                    }

                    hasAccess = true;
                }
            }

            // Example: groups A (no list) and B (list {X}). A rep in Y gets false, a rep in X gets
            // true. An empty collection or only unrestricted groups gives true.
            if (hasAccess)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

		public static DateTime ConvertDateToServerTimeZone(DateTime date)
		{
			WorldTimeZoneInfo tz = null;
			if (!CurrentRepProxyService.SupportRepresentative.IsNew)
			{
				// Reads stored preferences directly rather than the session value, so a zone set
				// through TimeZone's setter is not used here. An unsaved rep passes a null zone.
				using (RepProxyService proxy = new RepProxyService())
				{
					SupportRepresentativePreferences preferences = proxy.GetPreferencesForRep(SupportRepresentative.Identifier);
					if (preferences == null)
						tz = WorldTimeZone.LocalTimeZone;
					else
						tz = preferences.TimeZone;
				}
			}

			return WorldTimeZone.ConvertFromRep(tz, date);
		}
	}
}
