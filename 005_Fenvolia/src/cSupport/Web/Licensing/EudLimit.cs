/*
 * A license limit for the end user desktop that stores two settings, usage permitted and a cap on
 * approved customers, as attributes of a Limit XML element. Validate checks only the first
 * non-POST hit of the desktop page in each session. If usage is not permitted while the desktop is
 * enabled, it saves a global config with the desktop switched off, refreshes the in-memory config
 * and still passes. If a cap is set, it counts approved customers through the proxy service and
 * fails when that count is above the cap. Granted turns a failed Validate into a LicenseException.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;

using System.Xml;
using System.Xml.Serialization;


using Xheo.Licensing;
using Fenvolia.Data.Access;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Web.Licensing
{
	/// <summary>
	/// This limit restricts the use of enabling the end user desktop
	/// </summary>
	public class EudLimit : Limit
	{
		#region Constants

		/// <summary>
		/// Used as Name, written as the type attribute by SaveToXml and required to match by
		/// LoadFromXml.
		/// </summary>
		private const string LIMIT_TYPE								= "EUD";
		private const string USAGE_PERMITTED_ATTRIBUTE				= "UsagePermitted";
		private const string APPROVED_CUSTOMERS_ATTRIBUTE			= "NumberOfApprovedCustomers";
		
		/// <summary>
		/// These strings are used as invalid reasons within the validate
		/// reasons. These reasons can later be used by the user to 
		/// clarify changes in how his or her limits are used
		/// </summary>
		public struct InvalidReasons
		{
			public const string USAGE_NOT_PERMITTED					= "Not licensed to use the end user desktop.";
			public const string EXCEEDED_NUMBER_OF_APPROVED_CUSTOMERS	= "Exceeded the allowed number of customers approved to access the end user desktop.";
		}

		#endregion

		#region Fields

		private bool _usagePermitted;
		/// <summary>
		/// A value of -1 means no cap, and LoadFromXml sets -1 when the attribute is absent. The
		/// default constructor leaves 0, and with 0 Validate fails as soon as there is any approved
		/// customer.
		/// </summary>
		private int _numberOfApprovedCustomers;

		#endregion

		#region Constructors

		/// <summary>
		/// Creates a new instance of this limit
		/// </summary>
		public EudLimit() : base()
		{
		}

		/// <summary>
		/// Creates a new instance of this limit with the specified
		/// usage permission and number of approved customers
		/// </summary>
		/// <param name="usagePermitted"></param>
		/// <param name="numberOfApprovedCustomers"></param>
		public EudLimit(bool usagePermitted, int numberOfApprovedCustomers) : base()
		{
			_usagePermitted = usagePermitted;
			_numberOfApprovedCustomers = numberOfApprovedCustomers;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Usage permitted for the end user desktop, including the abilitiy to enable the
		/// beta feature and approve customers to access the beta feature.
		/// </summary>
		[Description("Specifies whether or not the EUD may be enabled by the user.")]
		[Category("Restrictions")]
		public bool UsagePermitted
		{
			get { return _usagePermitted; }
			set { _usagePermitted = value; }
		}


		/// <summary>
		/// Number of named customers licensed to access the end user desktop.
		/// </summary>
		[Description("Number of named customers licensed to access the end user desktop.")]
		[Category("Restrictions")]
		public int NumberOfApprovedCustomers
		{
			get { return _numberOfApprovedCustomers; }
			set { _numberOfApprovedCustomers = value; }
		}
        
		/// <summary>
		/// Gets the limit name
		/// </summary>
		public override string Name
		{
			get
			{
				return LIMIT_TYPE;
			}
		}

		/// <summary>
		/// Gets the limit description
		/// </summary>
		public override string Description
		{
			get
			{	
				return "Restricts whether or not the end user desktop may be enabled and the number of customers that may be approved to access the end user desktop.";
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Validates the limit. If the limit is not valid, an exception is thrown.
		/// </summary>
		/// <param name="context">The LicenseContext to use</param>
		/// <param name="type">The type being licensed</param>
		/// <param name="instance">The instance being licensed</param>
		/// <returns></returns>
		public override void Granted(LicenseContext context, Type type, object instance)
		{
			// Validate returns false only on the customer-count path, and that path sets
			// License.InvalidReason before returning, so the exception always carries that reason.
			if (!Validate(context, type, instance))
				throw new LicenseException(type, instance, License.InvalidReason);
		}

		/// <summary>
		/// Validates this limit.
		/// </summary>
		/// <param name="context">The LicenseContext to use</param>
		/// <param name="type">The type being licensed</param>
		/// <param name="instance">The instance being licensed</param>
		/// <returns></returns>
		public override bool Validate(LicenseContext context, Type type, object instance)
		{
			// At design time no request exists, so the limit always passes.
			if(context.UsageMode == LicenseUsageMode.Designtime)
				return true;

			// for validation purposes, only the Validate method is
			// valid w/out an HttpContext.Current reference
			if (type == typeof(LicenseManager))
				return true;

			// MapPath turns the virtual path into a physical file path so it can be compared with
			// the request's PhysicalPath.
			string userDesktopUrl = HttpContext.Current.Request.MapPath("~/Desktop/Default.aspx");

			// POST is not considered an "individual" page hit
			if (HttpContext.Current.Request.PhysicalPath == userDesktopUrl && !HttpContext.Current.Request.HttpMethod.Equals("POST"))
			{
				// Record the first desktop hit of the session for license metering
				if (HttpContext.Current.Session["LOGIN_TIMESTAMP"] == null)
				{
					// Setup the counter to track the session, but eliminate the postbacks from the request for a fair count
					HttpContext.Current.Session["LOGIN_TIMESTAMP"] = HttpContext.Current.Timestamp.ToString();
				}
				else if (!(HttpContext.Current.Session["LOGIN_TIMESTAMP"].Equals(HttpContext.Current.Timestamp.ToString())))
				{
					// The stored timestamp belongs to an earlier request, so this is a later
					// desktop GET in the same session and it passes unchecked. A repeat Validate
					// within the same request sees an equal timestamp and runs the checks again.
					return true; // User has hit the Desktop since last login, let him do what he wants
				}
			}
			else
			{
				// Any other page, and any POST to the desktop, passes without counting.
				return true; // If this is not the Desktop, don't count the session
			}
            
			// Check to see if the EUD is currently enabled
			if (!SysConfig.Global.EUDEnabled)
				return true;

			// This branch only runs while the desktop is enabled, because the check above has
			// already returned when it is off.
			if (!this._usagePermitted)
			{
				ConfigProxyService config = new ConfigProxyService();
				try
				{
					// not permitted to use the beta environment
					// disable the EUD
					GlobalConfigData configData = new GlobalConfigData();
					// Every other setting is copied from the current SysConfig, so saving the
					// whole record changes only the desktop flag.
					configData.EUDEnabled.Value = false;
					configData.AssetEnabled = SysConfig.Asset.Enabled;
					configData.CategoriesEnabled.Value = SysConfig.Incident.Categories.Enabled;
					configData.CategorizationDepth = SysConfig.Incident.Categories.Depth.ToString();
					configData.EmailReplyTo.Value = SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress;
					configData.EndUserURL.Value = SysConfig.Global.UserClientURL;
					configData.LoginTimeOut = SysConfig.Global.LoginTimeOut;
					configData.OutboundMailServer.Value = SysConfig.Global.DefaultOutboundEmailAccount.OutboundMailServer;
					configData.PermissionsEnabled = SysConfig.Global.PermissionsEnabled;
					configData.SurveyEnabled = SysConfig.Survey.Enabled;
					configData.SurveyEndUserURL = SysConfig.Global.SurveyClientURL;
					configData.SurveyQuestionEditEnabled = SysConfig.Survey.QuestionEditEnabled;
					configData.TechURL.Value = SysConfig.Global.TechClientURL;

					config.SaveGlobalConfigSettings(configData);

					// Reload the SysConfig in memory object to reflect the updated value
					SysConfig.Refresh();
				}
				finally
				{
					if (config != null)
						config.Dispose();
				}
			
				// The request still passes even though the desktop has just been disabled.
				return true;
			}

			// Make sure that we are not exceeding the allowed number of approved customers
			if (this._numberOfApprovedCustomers > -1)
			{
				CustomerProxyService custService = new CustomerProxyService();

				// Example: with a cap of 5, six approved rows fail (6 > 5) and five pass. A result
				// with no rows always passes.
				try
				{
					// Validate the abilty to permit another user to access the EUD site
					DataSet ds = custService.GetAllCustomersWhere(" IS_APPROVED = 1");

					// Exceed the allowable number of customers
					if (DataAccessHelper.DataSetContainsRows(ds) && ds.Tables[0].Rows.Count > NumberOfApprovedCustomers)
					{
						// This is the reason assigned to the License.InvalidReason that the user can later
						// view in the Limits grid panel
						License.InvalidReason = string.Format(InvalidReasons.EXCEEDED_NUMBER_OF_APPROVED_CUSTOMERS +
							" Number of approved customers: ({0})",this._numberOfApprovedCustomers);

						// Fail to make it past the allowed number of customers

							return false;
					}
				}
				finally
				{
					// Releases the service whether the query succeeds, throws or returns early.
					if (custService != null)
						custService.Dispose();
				}
			}
			
			return true;
		}

		/// <summary>
		/// This method loads the limit information from an xml node
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		public override bool LoadFromXml(XmlNode node)
		{
			// The comparison is case-sensitive, so any type other than exactly "EUD" is refused
			// with false and no fields change.
			if (string.Compare(node.Attributes["type"].Value, LIMIT_TYPE, false, System.Globalization.CultureInfo.InvariantCulture) != 0)
				return false;

            // A missing attribute means permitted. Only the exact string "True" from
            // Boolean.TrueString also counts, so "true" in lowercase reads as not permitted.
            // SaveToXml writes bool.ToString(), which gives "True", so saved values load back
            // correctly.
            if (node.Attributes[USAGE_PERMITTED_ATTRIBUTE] == null ||
				node.Attributes[USAGE_PERMITTED_ATTRIBUTE].Value == System.Boolean.TrueString)
                this._usagePermitted = true;
			else
                this._usagePermitted = false;

			// A missing attribute gives -1, meaning no cap. A non-numeric value makes int.Parse
			// throw a FormatException.
			if (node.Attributes[APPROVED_CUSTOMERS_ATTRIBUTE] == null)
                this.NumberOfApprovedCustomers = -1;
			else
                this.NumberOfApprovedCustomers = int.Parse(node.Attributes[APPROVED_CUSTOMERS_ATTRIBUTE].Value);

			return true;
		}

		/// <summary>
		/// This method saves the limit information to an xml node in the specified parent
		/// </summary>
		/// <param name="parent"></param>
		public override XmlNode SaveToXml(XmlNode parent)
		{
			// The element is created in the parent's owner document, appended to the parent and
			// also returned.
			XmlNode limitNode = parent.OwnerDocument.CreateElement("Limit");
			XmlAttribute temp;
            
			temp = parent.OwnerDocument.CreateAttribute("type");
			temp.Value = LIMIT_TYPE;
			limitNode.Attributes.Append(temp);

			temp = parent.OwnerDocument.CreateAttribute(USAGE_PERMITTED_ATTRIBUTE);
			temp.Value = this._usagePermitted.ToString();
			limitNode.Attributes.Append(temp);

			temp = parent.OwnerDocument.CreateAttribute(APPROVED_CUSTOMERS_ATTRIBUTE);
			// An uncapped limit is written as "-1", which LoadFromXml reads back as -1.
			temp.Value = this.NumberOfApprovedCustomers.ToString();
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
			// Details show only the name "EUD", not the settings.
			return this.Name;
		}

		#endregion
	}
}
