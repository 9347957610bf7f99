using System;
using System.Web;
using System.Web.Security;

using Fenvolia.cSupport.Api.Entities;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Api.Services
{
    /// <summary>
    /// Signs the API's callers in and out.
    /// </summary>
    public partial class ApiService
    {
        /// <summary>
        /// The licensed-session limit of the web application that hosts the service
        /// (SessionsLimit.ValidateSessionGuid), handed over by its ApiServiceHostFactory: takes, or
        /// keeps alive, a licensed session for a rep; false when the licence's sessions are all taken.
        /// </summary>
        public static Func<Guid, int, bool> ValidateSessionGuid;

        /// <summary>
        /// Frees a licensed session (SessionsLimit.RemoveSession), handed over with ValidateSessionGuid.
        /// </summary>
        public static Action<Guid> RemoveSession;

        /// <summary>
        /// Verifies a support login as the login page does (the login in lower case and the MD5 hash
        /// of the password), then takes one of the licence's concurrent rep sessions for the
        /// caller's licence session.
        /// </summary>
        /// <param name="licenseSessionGuid">The caller's licence session, given again to Logout.</param>
        /// <param name="userName">The rep's login.</param>
        /// <param name="password">The rep's password.</param>
        /// <returns>The state of the login and, once authenticated, the rep's identifier.</returns>
        public AuthenticationLoginResult Login(Guid licenseSessionGuid, String userName, String password)
        {
            AuthenticationLoginResult result = new AuthenticationLoginResult();
            int supportRepID = 0;

            // Obtain SupportRepresentative via RepID lookup
            using (RepProxyService rep = new RepProxyService())
            {
                supportRepID = rep.GetRepID(userName.ToLower(), FormsAuthentication.HashPasswordForStoringInConfigFile(password, "md5"));
            }

            if (supportRepID == 0)
            {
                result.RepAuthenticationState = AuthenticationLoginResult.State.NotAuthenticated;
                return result;
            }

            // With the mobile desktop on, only the reps allowed mobile access may sign in from it.
            SupportRepresentativeLoadSpan loadSpan = new SupportRepresentativeLoadSpan(false);
            loadSpan.AllowMobileAccess.Load = true;

            if (SysConfig.Global.MobileDesktopEnabled && !SupportRepresentativeService.Get(supportRepID, loadSpan).AllowMobileAccess)
            {
                result.RepAuthenticationState = AuthenticationLoginResult.State.AccessDenied;
            }
            else if (!ValidateSessionGuid(licenseSessionGuid, supportRepID))
            {
                result.RepAuthenticationState = AuthenticationLoginResult.State.LicenseSessionsExceeded;
            }
            else
            {
                result.RepAuthenticationState = AuthenticationLoginResult.State.Authenticated;
                result.RepIdentifier = supportRepID;

                // Under ASP.NET compatibility the call runs in its request: sign the rep in as the
                // login page does, with the forms ticket named by his identifier, which the calls that
                // read the current rep (CurrentRepProxyService) read. A host without it has no request.
                if (HttpContext.Current != null)
                {
                    FormsAuthentication.SetAuthCookie(supportRepID.ToString(), false);
                }
            }

            return result;
        }

        /// <summary>
        /// Ends a support session: frees its licensed session and, in a request, the sign-in.
        /// </summary>
        /// <param name="licenseSessionGuid">The licence session given to Login.</param>
        public void Logout(Guid licenseSessionGuid)
        {
            RemoveSession(licenseSessionGuid);

            if (HttpContext.Current != null)
            {
                FormsAuthentication.SignOut();
            }
        }
    }
}
