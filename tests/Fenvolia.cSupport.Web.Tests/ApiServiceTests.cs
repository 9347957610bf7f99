/*
 * Runs the SOAP API end to end. Each test instance opens a ServiceHost on a free loopback port
 * through a subclass of the web application's host factory, and Dispose closes it. One test calls
 * the API as a client would, through a channel. The others call ApiService directly: one inside a
 * hand-built HttpContext so it can read the cookie Login writes, and two after changing
 * configuration rows and refreshing SysConfig, with the rows restored in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using System.Web;
using System.Web.Security;
using Fenvolia.cSupport.Api.Contracts;
using Fenvolia.cSupport.Api.Entities;
using Fenvolia.cSupport.Api.Services;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Web.WebServices;
using Xunit;

namespace Fenvolia.cSupport.Web.Tests
{
	/// <summary>
	/// The SOAP API as its callers reach it: the service opened by the web application's own
	/// ApiServiceHostFactory, licence check first, and called through ChannelFactory of IApiService
	/// with BasicHttpBinding; and the rules of its Login.
	/// </summary>
	public class ApiServiceTests : IClassFixture<WebDatabase>, IDisposable
	{
		/// <summary>Makes the call that the web host makes for ApiService.svc: the factory's CreateServiceHost.</summary>
		private class HostFactory : ApiServiceHostFactory
		{
			/// <summary>
			/// CreateServiceHost is protected in ServiceHostFactory, hence the subclass; the empty
			/// relative address puts the endpoint at the base address itself.
			/// </summary>
			public ServiceHost Open(Uri address)
			{
				ServiceHost host = this.CreateServiceHost(typeof(ApiService), new[] { address });
				host.AddServiceEndpoint(typeof(IApiService), new BasicHttpBinding(), "");
				// On a thread of its own, as the web host opens it: Mono's host leaves a
				// TransactionScope as the ambient transaction of the thread that opens it.
				Thread opener = new Thread(host.Open);
				opener.Start();
				// Join makes sure the host is open before Open returns, so the first call finds it
				// listening.
				opener.Join();
				return host;
			}
		}

		private readonly WebDatabase database;
		private readonly ServiceHost host;
		private readonly Uri address;

		public ApiServiceTests(WebDatabase database)
		{
			this.database = database;
			// As Global.Application_Start does before the host is opened.
			SysConfig.Initialize(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
			TcpListener port = new TcpListener(IPAddress.Loopback, 0);
			port.Start();
			this.address = new Uri(string.Format("http://{0}/Rep/WebServices/ApiService.svc", port.LocalEndpoint));
			port.Stop();
			// A new host opens for each test because xUnit builds the class anew for each, and
			// Dispose closes it.
			this.host = new HostFactory().Open(this.address);
		}

		public void Dispose()
		{
			this.host.Close();
		}

		[Fact]
		public void CallerSignsInSavesCustomerAndIncidentReadsAndFindsThemAndSignsOut()
		{
			ChannelFactory<IApiService> channels = new ChannelFactory<IApiService>(new BasicHttpBinding(), new EndpointAddress(this.address));
			IApiService api = channels.CreateChannel();
			Guid session = Guid.NewGuid();

			// A wrong password is refused, and the same session then signs in with the right one.
			Assert.Equal(AuthenticationLoginResult.State.NotAuthenticated, api.Login(session, "admin", "wrong").RepAuthenticationState);
			AuthenticationLoginResult login = api.Login(session, "admin", "admin");
			Assert.Equal(AuthenticationLoginResult.State.Authenticated, login.RepAuthenticationState);
			Assert.Equal(this.database.AdministratorId, login.RepIdentifier);

			// Only the identifier is set; this rep stands as author, modifier and assignee by
			// reference.
			SupportRepresentative admin = new SupportRepresentative { Identifier = login.RepIdentifier };
			int customerId = api.SaveCustomer(new Customer { FirstName = "Ada", LastName = "Lovelace", EmailAddress = "ada@example.org", Source = CustomerSource.DirectEntry });
			Assert.Equal("ada@example.org", api.GetCustomer(customerId, new List<string> { "ALL" }).EmailAddress);

			// "ALL" asks for every field; the status is picked by its label.
			IncidentStatus open = api.GetIncidentStatusCollection(new EntityQuery(), new List<string> { "ALL" }).Find(s => s.Label == "Open");
			DateTime now = DateTime.Now;
			int incidentId = api.SaveIncident(new Incident { Customer = new Customer { Identifier = customerId }, Author = admin, ModifiedBy = admin, Assignee = admin, Status = open, Priority = IncidentPriority.High, Source = IncidentSource.MobileDesktop, IssueDescription = "The printer on floor 2 jams.", CreatedDate = now, ModifiedDate = now });
			Incident incident = api.GetIncident(incidentId, new List<string> { "ALL" });
			Assert.Equal(customerId, incident.Customer.Identifier);
			Assert.Equal(IncidentPriority.High, incident.Priority);

			EntityQuery query = new EntityQuery();
			query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("IssueDescription", EntityQuery.SearchFilterCondition.Contains, "floor 2"));
			// Only Number is loaded. The search must find exactly the new incident, so no other
			// incident in the database may mention floor 2.
			List<Incident> found = api.GetIncidentCollection(query, new List<string> { "Number" });
			Assert.Equal(new[] { incident.Number }, found.ConvertAll(i => i.Number));

			// Logout ends the session that Login opened. The channel is then closed through
			// IClientChannel, since IApiService itself has no Close.
			api.Logout(session);
			((IClientChannel)api).Close();
		}

		[Fact]
		public void LoginInARequestSignsTheRepInByTheIdentifierThatTheCurrentRepIsReadFrom()
		{
			HttpResponse response = new HttpResponse(TextWriter.Null);
			// Sets the app domain's virtual path to the root before a request and context are
			// built outside any web host.
			AppDomain.CurrentDomain.SetData(".appVPath", "/");
			HttpContext.Current = new HttpContext(new HttpRequest("ApiService.svc", "http://localhost/WebServices/ApiService.svc", string.Empty), response);
			try
			{
				// Login runs with that context current, so its forms cookie lands in the response.
				new ApiService().Login(Guid.NewGuid(), "admin", "admin");
			}
			finally
			{
				// Clearing the context keeps it from reaching later code on this thread.
				HttpContext.Current = null;
			}

			// The forms ticket that the caller carries back; its name becomes the request's user, which CurrentRepProxyService reads.
			FormsAuthenticationTicket ticket = FormsAuthentication.Decrypt(response.Cookies[FormsAuthentication.FormsCookieName].Value);
			// The ticket's name is the rep's id as text, such as "1" when AdministratorId is 1,
			// not the login "admin".
			Assert.Equal(this.database.AdministratorId.ToString(), ticket.Name);
		}

		[Fact]
		public void ConfigurationGivesTheChangeSectionTheChangesOwnCustomFieldsTab()
		{
			// The current tab names are kept to be written back in finally.
			object changeTab = this.database.Scalar("SELECT [CUSTOM_FIELD_TAB_NAME] FROM [CONFIG_CHANGE]");
			object incidentTab = this.database.Scalar("SELECT [CUST_FIELDS_TAB_NAME] FROM [CONFIG]");
			this.database.Scalar("UPDATE [CONFIG_CHANGE] SET [CUSTOM_FIELD_TAB_NAME] = 'Change details'");
			// The incident tab gets a different name, so the assertion shows the change section
			// doesn't take the incident's.
			this.database.Scalar("UPDATE [CONFIG] SET [CUST_FIELDS_TAB_NAME] = 'Incident details'");
			try
			{
				// Refresh is called after the updates so SysConfig reads them.
				SysConfig.Refresh();
				Assert.Equal("Change details", new ApiService().GetConfiguration().Change.CustomFieldsTabName);
			}
			finally
			{
				this.database.Scalar("UPDATE [CONFIG_CHANGE] SET [CUSTOM_FIELD_TAB_NAME] = @p0", changeTab);
				this.database.Scalar("UPDATE [CONFIG] SET [CUST_FIELDS_TAB_NAME] = @p0", incidentTab);
				// Refreshing after the restore leaves SysConfig matching the database for the
				// other tests.
				SysConfig.Refresh();
			}
		}

		[Fact]
		public void LoginDeniesARepWithoutMobileAccessWhileTheMobileDesktopIsOn()
		{
			this.database.Scalar("UPDATE [CONFIG] SET [USE_MOBILE] = 1");
			try
			{
				// Only the config flag is refreshed. The rep's flag changes below take effect on
				// the next Login without a refresh, as the two results show.
				SysConfig.Refresh();
				this.database.Scalar("UPDATE [REPS] SET [ALLOW_MOBILE_ACCESS] = 0 WHERE [ID] = @p0", this.database.AdministratorId);
				AuthenticationLoginResult denied = new ApiService().Login(Guid.NewGuid(), "admin", "admin");
				this.database.Scalar("UPDATE [REPS] SET [ALLOW_MOBILE_ACCESS] = 1 WHERE [ID] = @p0", this.database.AdministratorId);
				AuthenticationLoginResult allowed = new ApiService().Login(Guid.NewGuid(), "admin", "admin");

				Assert.Equal(AuthenticationLoginResult.State.AccessDenied, denied.RepAuthenticationState);
				// A denied login carries identifier 0.
				Assert.Equal(0, denied.RepIdentifier);
				Assert.Equal(AuthenticationLoginResult.State.Authenticated, allowed.RepAuthenticationState);
			}
			finally
			{
				// Both flags end at 0, whatever they held before.
				this.database.Scalar("UPDATE [REPS] SET [ALLOW_MOBILE_ACCESS] = 0 WHERE [ID] = @p0", this.database.AdministratorId);
				this.database.Scalar("UPDATE [CONFIG] SET [USE_MOBILE] = 0");
				SysConfig.Refresh();
			}
		}
	}
}
