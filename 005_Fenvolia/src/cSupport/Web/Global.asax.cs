/*
 * Runs the web application's lifecycle hooks around shared SysConfig state. Startup sets up
 * logging and initializes SysConfig. On page and service requests, BeginRequest calls
 * SysConfig.Initialize again while SysConfig.applicationState is not NoError, and it may redirect
 * to the configured application host. AuthenticateRequest then rebuilds Context.User from a roles
 * ticket kept in a cookie, reissuing the ticket through UpdateAuthenticationCookie when it is
 * missing or stale. Application_Error turns view state and license failures into redirects, and
 * Session_End removes the session from SessionsLimit.
 */
using System;
using System.Web.Security;
using System.Security.Principal;
using System.Web;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Web.Licensing;

namespace Fenvolia.cSupport.Web
{
	public class Global : System.Web.HttpApplication
	{
		/// <summary>
		/// The logging provider is set before SysConfig.Initialize so that a failure there can be
		/// published; a FenvoliaException is published and swallowed, so the application still
		/// starts and BeginRequest can try initialization again.
		/// </summary>
		protected void Application_Start(Object sender, EventArgs e)
        {
            //Initialize the LoggingManager
            LoggingManager.ConfigurationProvider = new Fenvolia.LoggingManagement.DefaultConfigurationProvider("cSupportDesktop");
            try
            {
                SysConfig.Initialize();
            }
            catch (Fenvolia.Exceptions.FenvoliaException gEx)
            {
                Fenvolia.Exceptions.ExceptionManager.Publish(gEx);
            }
		}
 
        /// <summary>
        /// Replaces the request's principal with a GenericPrincipal whose roles come from the
        /// comma-separated UserData of a FormsAuthenticationTicket, so role checks read the ticket
        /// rather than the original identity.
        /// </summary>
        protected void Application_AuthenticateRequest(Object sender, EventArgs e)
        {
            if (Request.IsAuthenticated)
            {
                string cookieName = null;
                FormsAuthenticationTicket authTicket = null;
                // Forms logins keep their roles in the forms authentication cookie itself; any
                // other authentication type keeps them in a separate cookie whose name comes from
                // WebConfigProxyService.
                if (this.User.Identity.AuthenticationType == "Forms")
				{
                    cookieName = FormsAuthentication.FormsCookieName;
				}
                else
                {
                    cookieName = WebConfigProxyService.AuthenticationRolesCookieName;
                }

                HttpCookie authCookie = Request.Cookies[cookieName];
                if (authCookie == null)//there is no permissions cookie, create one
                {
                    authTicket = this.UpdateAuthenticationCookie(cookieName);
                }
                else
                {
                    try
                    {
                        authTicket = FormsAuthentication.Decrypt(authCookie.Value);
                    }
                    catch (Exception authCookieDecrypEx)
                    {
                        // A cookie that cannot be decrypted is logged and replaced with a freshly
                        // issued ticket instead of failing the request.
                        LoggingManager.Publish(ExceptionManager.BuildMessage(authCookieDecrypEx), LogEntryLevel.Error);
                        authTicket = this.UpdateAuthenticationCookie(cookieName);
                    }
                    // A ticket is also reissued when it names another user or was issued before
                    // the last permissions or login-timeout change, so such changes apply on the
                    // user's next request.
                    if (authTicket == null || authTicket.Name != this.User.Identity.Name ||
                        authTicket.IssueDate < SysConfig.Global.PermissionsLastUpdated ||
                        authTicket.IssueDate < SysConfig.Global.LoginTimeOutLastUpdated)
                    {
                        authTicket = this.UpdateAuthenticationCookie(cookieName);
                    }
                }
                // The ticket is null when UpdateAuthenticationCookie found no rep while the
                // request is already on the custom error page; Context.User is then left as it
                // was, with none of the ticket's roles.
                if (authTicket != null)
                {
                    // For example, UserData "Admin,Tech" yields the roles Admin and Tech; the new
                    // identity keeps the incoming authentication type.
                    String[] roles = authTicket.UserData.Split(new char[]{','});
                    GenericIdentity identity = new GenericIdentity(authTicket.Name, Context.User.Identity.AuthenticationType);
                    Context.User = new GenericPrincipal(identity, roles);
                }
            }
            else if (Fenvolia.cSupport.Web.Properties.Settings.Default.Auto_Login)
            {
                // An unauthenticated request with the Auto_Login setting on gets a forms ticket
                // issued for the fixed rep ID 2 and a principal built from it, with no credential
                // check.
                FormsAuthenticationTicket authTicket = Fenvolia.cSupport.Web.Utilities.UpdateAuthenticationCookie(2, this.Response, FormsAuthentication.FormsCookieName);
                String[] roles = authTicket.UserData.Split(new char[] { ',' });
                GenericIdentity identity = new GenericIdentity(authTicket.Name, "Forms");
                Context.User = new GenericPrincipal(identity, roles);
            }
		}
        /// <summary>
        /// This method looks up the representative ID for the login retrieved from the current context and updates the authentication ticket
        /// </summary>
        private FormsAuthenticationTicket UpdateAuthenticationCookie(string cookieName)
        {
            Int32 repId = 0;

            if (this.User.Identity.AuthenticationType == "Forms")
			{
                // Forms logins carry the rep ID as the user name: "42" gives 42, while a
                // non-numeric name leaves repId at 0, which still reaches the final call.
                Int32.TryParse(this.User.Identity.Name, out repId);
			}
            else
            {
                // Other authentication types map the login name to a rep ID through
                // RepProxyService, which is disposed as soon as the lookup returns.
                using (RepProxyService tmpSvc = new RepProxyService())
                {
                    repId = tmpSvc.GetRepIDForLogin(this.User.Identity.Name);   
                }

                // Without a rep profile the user is sent to the custom error page; passing true
                // ends the request there, so the method does not return in that case.
                if (repId <= 0 && !Request.Url.AbsoluteUri.Contains("ErrorPages/CustomError.aspx"))
                {
                    Response.Redirect(String.Format("~/ErrorPages/CustomError.aspx?Title={0}&Message={1}", HttpUtility.UrlEncode("Unauthorized Access"),
                        HttpUtility.UrlEncode(String.Format("A support representative profile does not exist for this login \"{0}\". Contact your system administrator to obtain access.", this.User.Identity.Name))), true);
                }
                else if (repId <= 0 && Request.Url.AbsoluteUri.Contains("ErrorPages/CustomError.aspx"))
                {
                    //This condition is here to prevent an infinite loop where the user ends up going to the unauthorized access error page.
                    //In this case a rep id does not exist for this login and the permissions cannot be updated so return null here to prevent them
                    //from being authorized to anything.
                    return null;
                }
            }

            // Hands the rep ID, the response and the cookie name to the shared utility and returns
            // its ticket, whose name and UserData AuthenticateRequest turns into the principal.
            return Fenvolia.cSupport.Web.Utilities.UpdateAuthenticationCookie(repId, this.Response, cookieName);
        }

        /// <summary>
        /// ASP.NET wraps page exceptions in an outer exception, so the handler inspects the
        /// InnerException, which can be null. View state failures are logged, cleared and sent to
        /// the session-expired page with the original path. All other errors are published; license
        /// exceptions, whether direct or one level down, are cleared and redirected, and the rest
        /// go on to the default error handling.
        /// </summary>
        protected void Application_Error(Object sender, EventArgs e)
        {
            Exception ex = this.Server.GetLastError().InnerException;

            if (ex is System.Web.UI.ViewStateException)
            {
                LoggingManager.Publish(Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex), LogEntryLevel.Error);
                this.Server.ClearError();
                Response.Redirect("~/ErrorPages/CustomError.aspx?Error=SessionExpired&URL=" + HttpUtility.UrlEncode(this.Request.Url.AbsolutePath));
            }
            else
            {
                Fenvolia.Exceptions.ExceptionManager.Publish(ex);
                if (ex is System.ComponentModel.LicenseException || (ex != null && ex.InnerException is System.ComponentModel.LicenseException))
                {
                    this.Server.ClearError();
                    this.HandleLicenseException(ex);
                }
            }
        }

        private void HandleLicenseException(Exception ex)
        {
            string errorType = "";
            // The first substring found, in this order, decides the code: a message containing
            // "License expired" gives TRIAL_EXPIRED, and a message that matches none of them gives
            // OTHER.
            if (ex.Message.IndexOf("Too many users") > -1)
            {
                errorType = "SESSIONS";
            }
            else if (ex.Message.IndexOf("License expired") > -1)
            {
                errorType = "TRIAL_EXPIRED";
            }
            else if (ex.Message.IndexOf("Not licensed to use the end user desktop.") > -1)
            {
                errorType = "EUD_USAGE_NOT_PERMITTED";
            }
            else if (ex.Message.IndexOf("Exceeded the allowed number of customers approved to access the end user desktop.") > -1)
            {
                errorType = "EXCEEDED_NUMBER_OF_EUD_APPROVED_CUSTOMERS";
            }
            else if (ex.Message.IndexOf("The license file currently in use for this system is not valid for this verison of the application.") > -1)
            {
                errorType = "NEW_LICENSE_NEEDED";
            }
            else
            {
                errorType = "OTHER";
            }
            Response.Redirect("~/ErrorPages/LicenseError.aspx?ErrorType=" + errorType + "&RedirectPath=" + this.Request.Url.AbsolutePath);
        }
		
		protected void Session_Start(Object sender, EventArgs e)
		{
            // Session.Timeout is in minutes and is set one past the login timeout, so a
            // LoginTimeOut of 30 gives a 31-minute session.
            this.Context.Session.Timeout = SysConfig.Global.LoginTimeOut + 1;
		}

		protected void Application_BeginRequest(Object sender, EventArgs e)
		{
            // Requests under ErrorPages are skipped so the redirects below cannot loop, and only
            // .aspx and .asmx requests retry initialization.
            if (SysConfig.applicationState != ApplicationStateError.NoError && !Request.Url.AbsoluteUri.Contains("ErrorPages"))
            {
                if (Request.Url.AbsolutePath.EndsWith("aspx") || Request.Url.AbsolutePath.EndsWith("asmx"))
                {
                    try
                    {
                        SysConfig.Initialize();
                    }
                    catch (Fenvolia.Exceptions.FenvoliaException gEx)
                    {
                        Fenvolia.Exceptions.ExceptionManager.Publish(gEx);
                        // A redirect happens only when a system configuration error is wrapped
                        // inside the FenvoliaException and the request is for a page; web service
                        // requests continue without a redirect.
                        if (gEx.InnerException is FenvoliaException && (gEx.InnerException as FenvoliaException).ExceptionCode == ExceptionCodes.SystemConfigurationError && !Request.Url.AbsolutePath.EndsWith("asmx"))
                        {
                            Response.Redirect("~/ErrorPages/CustomError.aspx?Title=Error&Message=" + HttpUtility.UrlEncode(gEx.InnerException.Message), true);
                        }
                    }
                }
            }

            //We are checking to see if the appliction host property is populated and if so attemping to automatically re-direct
            //to that URL if the requested URL does not technically match the application host.
            if (WebConfigProxyService.ApplicationUrlRedirectEnabled && !string.IsNullOrEmpty(SysConfig.Global.ApplicationHost) &&
                Request.Url.Host.ToLower() != SysConfig.Global.ApplicationHost)
            {
                // Swaps only the host inside the full URL, so path and query are kept, and then
                // ends the request with the redirect.
                string newRequestUrl = Request.Url.ToString().Replace(Request.Url.Host, SysConfig.Global.ApplicationHost);
                HttpContext.Current.Trace.Warn(string.Format("Redirecting from {0} to {1}", Request.Url.ToString(), newRequestUrl));
                Response.Redirect(newRequestUrl, true);
            }
		}

		protected void Application_EndRequest(Object sender, EventArgs e)
		{

		}

		protected void Session_End(Object sender, EventArgs e)
		{
            // Removes the ending session from the SessionsLimit bookkeeping in the licensing
            // namespace.
            SessionsLimit.RemoveCurrentSession();
		}

		protected void Application_End(Object sender, EventArgs e)
		{
		}
	}
}
