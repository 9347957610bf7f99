/*
 * Lists the active correspondence templates that apply to a work item or to the items chosen in a
 * query view, and opens the correspondence editor instead when none apply. Page_Load settles a
 * container type, and for problems, changes and incidents an item ID, from the action's Module and
 * SelectedIdentifiers or from query-string IDs, copying values into hidden fields. It loads active
 * templates for that type and, when incident categories are enabled, narrows them by the items'
 * categories found through GetContainerCategory. An empty result emits script that opens the
 * editor and closes this dialog.
 */
using System;

namespace Fenvolia.cSupport.Web.UI.Correspondence.Dialogs
{
	/// <summary>
	/// This dialog is used to list all correspondence templates and allow the user to create new correspondence based on a selected template.
	/// </summary>
	public class CreateCorrespondence : Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions.ActionPageBase
	{
		#region Fields

		#region Controls

		protected Fenvolia.Web.UI.WebControls.FenvoliaDataGrid viwCorrespondenceTemplates;

		/// <summary>
		/// These hidden fields re-render the incoming identifiers, module, IDs and rep email. Each
		/// one stays unset unless its branch below fills it.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtSelectedIdentifiers;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtModule;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtCustomerID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtIncidentID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtProblemID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtPurchaseID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtServiceContractID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtConfigurationItemID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtChangeID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtRepEmail;
		#endregion

		/// <summary>
		/// Created on first read by FilterCategories.
		/// </summary>
		private Fenvolia.cSupport.Entities.Collections.CategoryCollection _filterCategories;
		#endregion

		#region Properties

		/// <summary>
		/// Never returns null: the first read creates an empty collection that later reads reuse.
		/// </summary>
		public Fenvolia.cSupport.Entities.Collections.CategoryCollection FilterCategories
		{
			get
			{
				if (_filterCategories == null)
				{
					_filterCategories = new Fenvolia.cSupport.Entities.Collections.CategoryCollection();
					return _filterCategories;
				}
				else
				{
					return _filterCategories;
				}
			}
		}
		#endregion

		#region Methods

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Incident combined with Customer is only a default. Every query-string branch
			// replaces it or throws, so it survives only when a view action's Module matches none
			// of the cases below.
			Fenvolia.cSupport.Entities.CorrespondenceTemplateContainerType containerType = Fenvolia.cSupport.Entities.CorrespondenceTemplateContainerType.Incident;
			containerType |= Fenvolia.cSupport.Entities.CorrespondenceTemplateContainerType.Customer;
			bool fromViewAction = false;
			// Filled only for problem, change and incident work items, the types later used for
			// category lookups; it stays empty otherwise.
			string containerID = String.Empty;

			//If this occured the user was trying to invoke the correspondence action via drill down
			//query from the Support Contacts view
			if (this.SelectedIdentifiers != null)
			{
				// Form values posted by the view action are copied back into hidden fields so they
				// are rendered again.
				fromViewAction = true;
				txtSelectedIdentifiers.Value = Request.Form["txtSelectedIdentifiers"];
				txtModule.Value = Request.Form["txtModule"];

				// The module picks the container type. No containerID is set on this path, since
				// filtering uses each selected identifier instead.
				if (this.Module == Fenvolia.cSupport.Entities.QueryEngineModule.Incident)
				{
					containerType = Fenvolia.cSupport.Entities.CorrespondenceTemplateContainerType.Incident;
				}
				else if (this.Module == Fenvolia.cSupport.Entities.QueryEngineModule.Customer)
				{
					containerType = Fenvolia.cSupport.Entities.CorrespondenceTemplateContainerType.Customer;
				}
				else if (this.Module == Fenvolia.cSupport.Entities.QueryEngineModule.Problem)
				{
					containerType = Fenvolia.cSupport.Entities.CorrespondenceTemplateContainerType.Problem;
				}
				else if (this.Module == Fenvolia.cSupport.Entities.QueryEngineModule.Purchase)
				{
					containerType = Fenvolia.cSupport.Entities.CorrespondenceTemplateContainerType.Purchase;
				}
				else if (this.Module == Fenvolia.cSupport.Entities.QueryEngineModule.Change)
				{
					containerType = Fenvolia.cSupport.Entities.CorrespondenceTemplateContainerType.Change;
				}
				else if (this.Module == Fenvolia.cSupport.Entities.QueryEngineModule.ServiceContract)
				{
					containerType = Fenvolia.cSupport.Entities.CorrespondenceTemplateContainerType.ServiceContract;
				}
				else if(this.Module == Fenvolia.cSupport.Entities.QueryEngineModule.ConfigurationItems)
				{
					containerType = Fenvolia.cSupport.Entities.CorrespondenceTemplateContainerType.ConfigurationItem;
				}
			}
			else 
			{
				//If ProblemID or ChangeID are not null then the user likely invoked the correspondence action
				//From a summary page in which case we need to load templates for the containing problem or change
				if ( Request.QueryString["ProblemID"] != null )
				{
					// The first matching parameter wins, in the order tested here, so a request
					// with both ProblemID and ChangeID is handled as a problem.
					containerType = Fenvolia.cSupport.Entities.CorrespondenceTemplateContainerType.Problem;
					txtProblemID.Value = Request.QueryString["ProblemID"].ToString() ;

					// RepEmail is optional and is only copied to its hidden field here. The editor
					// URL built below passes it on for customer and incident requests only.
					if (Request.QueryString["RepEmail"] != null)
					{
						txtRepEmail.Value = Request.QueryString["RepEmail"].ToString();
					}

					containerID = Request.QueryString["ProblemID"].ToString();
				}
				else if ( Request.QueryString["PurchaseID"] != null )
				{
					containerType = Fenvolia.cSupport.Entities.CorrespondenceTemplateContainerType.Purchase;
					txtPurchaseID.Value=Request.QueryString["PurchaseID"].ToString();
					if (Request.QueryString["RepEmail"] != null)
					{
						txtRepEmail.Value = Request.QueryString["RepEmail"].ToString();
					}

					if (Request.QueryString["CustomerID"] != null)
					{
						txtCustomerID.Value = Request.QueryString["CustomerID"].ToString();
					}
				}
				else if ( Request.QueryString["ChangeID"] != null )
				{
					containerType = Fenvolia.cSupport.Entities.CorrespondenceTemplateContainerType.Change;
					txtChangeID.Value = Request.QueryString["ChangeID"].ToString() ;
					containerID = Request.QueryString["ChangeID"].ToString();

					if (Request.QueryString["RepEmail"] != null)
					{
						txtRepEmail.Value = Request.QueryString["RepEmail"].ToString();
					}

					if (Request.QueryString["CustomerID"] != null)
					{
						txtCustomerID.Value = Request.QueryString["CustomerID"].ToString();
					}
				}
				else if ( Request.QueryString["ServiceContractID"] != null )
				{
					containerType = Fenvolia.cSupport.Entities.CorrespondenceTemplateContainerType.ServiceContract;
					txtServiceContractID.Value = Request.QueryString["ServiceContractID"].ToString() ;

					if (Request.QueryString["RepEmail"] != null)
					{
						txtRepEmail.Value = Request.QueryString["RepEmail"].ToString();
					}
				}
				else if ( Request.QueryString["ConfigurationItemID"] != null )
				{
					containerType = Fenvolia.cSupport.Entities.CorrespondenceTemplateContainerType.ConfigurationItem;
					txtConfigurationItemID.Value = Request.QueryString["ConfigurationItemID"].ToString() ;

					if (Request.QueryString["RepEmail"] != null)
					{
						txtRepEmail.Value = Request.QueryString["RepEmail"].ToString();
					}
				}
				else 
				{
					//It is necessary that we always have a value for CustomerID since it will be immediately
					//parsed into an int in the doOpenCreateCorrespondence method of the StandardContact
					//and SupportContact controls.
					if ( Request.QueryString["CustomerID"] != null )
					{
						// CustomerID alone gives a customer container; an IncidentID below narrows
						// it to an incident with that ID.
						txtCustomerID.Value = Request.QueryString["CustomerID"].ToString();
						containerType = Fenvolia.cSupport.Entities.CorrespondenceTemplateContainerType.Customer;
					}
					else 
					{
						throw new Fenvolia.Exceptions.FenvoliaException("The CustomerID parameter was not passed to the page.");
					}

					// IncidentID is read only after CustomerID is confirmed, and RepEmail is
					// copied only alongside it. txtCustomerID stays filled in the incident case
					// too.
					if ( Request.QueryString["IncidentID"] != null )
					{
						txtIncidentID.Value = Request.QueryString["IncidentID"].ToString() ;

						if (Request.QueryString["RepEmail"] != null)
						{
							txtRepEmail.Value = Request.QueryString["RepEmail"].ToString();
						}

						containerType = Fenvolia.cSupport.Entities.CorrespondenceTemplateContainerType.Incident;
						containerID = Request.QueryString["IncidentID"].ToString();
					}
				}
			}
			
			// The span is built with false, and then the title, modified date, modifying rep's
			// display name, active flag and associated categories are switched on for loading.
			Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceTemplateLoadSpan loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceTemplateLoadSpan(false);
			loadSpan.Title.Load = true;
			loadSpan.ModifiedDate.Load = true;
			loadSpan.ModifiedByRep.DisplayName.Load = true;
			loadSpan.TemplateActive.Load = true;
			loadSpan.AssociatedCategories.Load = true;

			// Templates are fetched for the settled container type before any filtering. For the
			// view-action fallback this is the combined Incident and Customer value.
			Fenvolia.cSupport.Entities.Collections.CorrespondenceTemplateCollection templates = Fenvolia.cSupport.Services.CorrespondenceTemplateCollectionService.GetActiveTemplates(containerType, loadSpan);

			// Category filtering happens only when the incident categories setting is on, and only
			// for incident, change and problem containers; other types keep the full active list.
			if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Categories.Enabled)
			{

				bool filterByCategory = (containerType == Entities.CorrespondenceTemplateContainerType.Incident ||
										containerType == Entities.CorrespondenceTemplateContainerType.Change ||
										containerType == Entities.CorrespondenceTemplateContainerType.Problem);

				if (filterByCategory)
				{
					if (fromViewAction)
					{
						// One lookup runs per selected identifier, and any identifier that is not
						// a whole number makes GetContainerCategory throw.
						foreach (string template in this.SelectedIdentifiers)
						{
							this.FilterCategories.Add(this.GetContainerCategory(containerType, template));
						}
					}
					else
					{
						// The single-item path uses containerID, which the query branches filled
						// for exactly these three types.
						this.FilterCategories.Add(this.GetContainerCategory(containerType, containerID));
					}
				}

				// The collection is empty when no lookup ran, such as for other container types or
				// an empty selection, and the loaded list is then kept.
				if (this.FilterCategories.Count > 0)
				{
					templates = Fenvolia.cSupport.Services.CorrespondenceTemplateCollectionService.FilterByCategories(templates, this.FilterCategories);
				}
			}


			// With templates the grid is bound. With none, the script below either flags a view
			// action for client code or opens the correspondence editor directly and closes this
			// dialog.
			if (templates.Count > 0)
			{

				viwCorrespondenceTemplates.DataSource = templates;
				viwCorrespondenceTemplates.DataBind();

			}
			else
			{
				if (this.SelectedIdentifiers != null)
				{
					// View actions get no editor window here, only the client variable
					// fromViewAction set to true.
					this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "createCorrespondenceJS", "fromViewAction = true;", true);
				}
				else if (Request.QueryString["RepEmail"] != null &&
					(containerType == Fenvolia.cSupport.Entities.CorrespondenceTemplateContainerType.Customer ||
					containerType == Fenvolia.cSupport.Entities.CorrespondenceTemplateContainerType.Incident))
				{
					// Only a customer or incident request carrying RepEmail comes here. It
					// opens the editor with CustomerID and IncidentID, and IncidentID may be an
					// empty string. The editor opens in a 795 by 558 window, and this dialog
					// closes itself 100 ms later.
					this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "createCorrespondenceJS",
						String.Format("cSupport.openWindow('../../Correspondence/Default.aspx?CustomerID={0}&IncidentID={1}&RepEmail={2}', 795, 558, 'CorrespondenceWindow', false, false, false, false, false, false, false );window.setTimeout(function() {{ self.close(); }}, 100);",
						EncodeUrlParameter(txtCustomerID.Value), EncodeUrlParameter(txtIncidentID.Value), EncodeUrlParameter(txtRepEmail.Value)), true);
				}
				else if (Request.QueryString["ProblemId"] != null)
				{
					// Request.QueryString lookups ignore case, so "ProblemId" here finds the same
					// value as "ProblemID" above; the same holds for the branches that follow.
					this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "createCorrespondenceJS",
						String.Format("cSupport.openWindow('../../Correspondence/Default.aspx?ProblemID={0}', 795, 558, 'CorrespondenceWindow', false, false, false, false, false, false, false );window.setTimeout(function() {{ self.close(); }}, 100);",
						EncodeUrlParameter(Request.QueryString["ProblemId"].ToString())), true);
				}
				else if (Request.QueryString["PurchaseId"] != null)
				{
					// CustomerID is appended only when the request had one: PurchaseID 12 with
					// CustomerID 7 gives "PurchaseID=12&CustomerID=7".
					string customerIdParamString = String.Empty;
					if (Request.QueryString["CustomerID"] != null)
					{
						customerIdParamString = String.Format("&CustomerID={0}", EncodeUrlParameter(txtCustomerID.Value));
					}
					this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "createCorrespondenceJS",
						String.Format("cSupport.openWindow('../../Correspondence/Default.aspx?PurchaseID={0}{1}', 795, 558, 'CorrespondenceWindow', false, false, false, false, false, false, false );window.setTimeout(function() {{ self.close(); }}, 100);",
						EncodeUrlParameter(Request.QueryString["PurchaseId"].ToString()), 
						customerIdParamString), 
						true);
				}
				else if (Request.QueryString["ChangeId"] != null)
				{
					string customerIdParamString = String.Empty;
					if (Request.QueryString["CustomerID"] != null)
					{
						customerIdParamString = String.Format("&CustomerID={0}", EncodeUrlParameter(txtCustomerID.Value));
					}
					this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "createCorrespondenceJS",
						String.Format("cSupport.openWindow('../../Correspondence/Default.aspx?ChangeID={0}{1}', 795, 558, 'CorrespondenceWindow', false, false, false, false, false, false, false );window.setTimeout(function() {{ self.close(); }}, 100);",
						EncodeUrlParameter(Request.QueryString["ChangeId"].ToString()), 
						customerIdParamString), 
						true);
				}
				else if (Request.QueryString["ServiceContractId"] != null)
				{
					this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "createCorrespondenceJS",
						String.Format("cSupport.openWindow('../../Correspondence/Default.aspx?ServiceContractID={0}', 795, 558, 'CorrespondenceWindow', false, false, false, false, false, false, false );window.setTimeout(function() {{ self.close(); }}, 100);",
						EncodeUrlParameter(Request.QueryString["ServiceContractId"].ToString())), 
						true);
				}
				else if (Request.QueryString["ConfigurationItemId"] != null)
				{
					this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "createCorrespondenceJS", 
						String.Format("cSupport.openWindow('../../Correspondence/Default.aspx?ConfigurationItemID={0}', 795, 558, 'CorrespondenceWindow', false, false, false, false, false, false, false );window.setTimeout(function() {{ self.close(); }}, 100);",
						EncodeUrlParameter(Request.QueryString["ConfigurationItemId"].ToString())), 
						true);
				}
				else
				{
					// Reached by customer or incident requests without RepEmail. IncidentID is an
					// empty string when only CustomerID was passed.
					this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "createCorrespondenceJS",
						String.Format("cSupport.openWindow('../../Correspondence/Default.aspx?CustomerID={0}&IncidentID={1}', 795, 558, 'CorrespondenceWindow', false, false, false, false, false, false, false );window.setTimeout(function() {{ self.close(); }}, 100);",
						EncodeUrlParameter(txtCustomerID.Value), EncodeUrlParameter(txtIncidentID.Value)), true);
				}
			}
		}

		/// <summary>
		/// Null becomes empty, and the value is percent-escaped for the URL, then escaped for a
		/// JavaScript string so it can sit inside the single-quoted openWindow argument. For
		/// example, "a&amp;b c" becomes "a%26b%20c", which the second step leaves as is.
		/// </summary>
		private static string EncodeUrlParameter(string value)
		{
			return System.Web.HttpUtility.JavaScriptStringEncode(Uri.EscapeDataString(value ?? String.Empty));
		}

		/// <summary>
		/// Converts a string ID for the int overload: "42" becomes 42, while "", "abc" or an
		/// out-of-range number throws FenvoliaException.
		/// </summary>
		private Fenvolia.cSupport.Entities.Category GetContainerCategory(Fenvolia.cSupport.Entities.CorrespondenceTemplateContainerType containerType, string containerID)
		{
			int id = 0;
			if (int.TryParse(containerID, out id))
			{
				return this.GetContainerCategory(containerType, id);
			}

			throw new Fenvolia.Exceptions.FenvoliaException("The Work Item ID parameter passed to the page was invalid.");
		}

		/// <summary>
		/// Loads the incident, change or problem with this ID and a span marked for its category,
		/// then loads that category with its associated templates and parent. Other container
		/// types, or a category identifier of zero or less, yield a new empty Category rather than
		/// null, so callers can always add the result.
		/// </summary>
		private Fenvolia.cSupport.Entities.Category GetContainerCategory(Fenvolia.cSupport.Entities.CorrespondenceTemplateContainerType containerType, int containerID)
		{
			int categoryID = 0;
			if (containerType == Fenvolia.cSupport.Entities.CorrespondenceTemplateContainerType.Incident)
			{
				Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan ls = new Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan(false);
				ls.Category.Load = true;

				Fenvolia.cSupport.Entities.Incident incident = Fenvolia.cSupport.Services.IncidentService.Get(containerID, ls);
				categoryID = incident.Category.Identifier;
			}
			else if (containerType == Fenvolia.cSupport.Entities.CorrespondenceTemplateContainerType.Change)
			{
				Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan ls = new Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan(false);
				ls.Category.Load = true;

				Fenvolia.cSupport.Entities.Change change = Fenvolia.cSupport.Services.ChangeService.Get(containerID, ls);
				categoryID = change.Category.Identifier;
			}
			else if (containerType == Fenvolia.cSupport.Entities.CorrespondenceTemplateContainerType.Problem)
			{
				Fenvolia.cSupport.Entities.LoadSpans.ProblemLoadSpan ls = new Fenvolia.cSupport.Entities.LoadSpans.ProblemLoadSpan(false);
				ls.Category.Load = true;

				Fenvolia.cSupport.Entities.Problem problem = Fenvolia.cSupport.Services.ProblemService.Get(containerID, ls);
				categoryID = problem.Category.Identifier;
			}

			if (categoryID > 0)
			{
				Fenvolia.cSupport.Entities.LoadSpans.CategoryLoadSpan ls = new Fenvolia.cSupport.Entities.LoadSpans.CategoryLoadSpan(false);
				ls.AssociatedCorrespondenceTemplates.Load = true;
				ls.Parent.Load = true;

				return Fenvolia.cSupport.Services.CategoryService.Get(categoryID, ls);
			}
			else
			{
				return new Fenvolia.cSupport.Entities.Category();
			}
		}

		#region Web Form Designer generated code

		/// <summary>
		/// Load is wired before base.OnInit so Page_Load is attached before the page raises it.
		/// </summary>
		override protected void OnInit(System.EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// Required method for Designer support - do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#endregion
	}
}
