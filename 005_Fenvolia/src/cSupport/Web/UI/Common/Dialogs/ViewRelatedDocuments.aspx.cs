/*
 * Builds a dialog entirely from the query string. Page_Load parses the ids, collects the rep's
 * role sets, runs the one fetch that View names, then either binds the source its case filled to
 * viwRelatedDocuments or registers a script that alerts and closes the window. DataSet results are
 * narrowed by FilterResults through a row filter and the lblFiltered label. Incident lists from
 * the two-fetch helpers are compared by count to tell an empty list from a hidden one. On postback
 * Page_Load rebuilds the grid first, so uxButton_Ok_Click can read the ticked identifiers and pass
 * them to the opener function that matches View.
 */
using System;
using System.Data;
using System.Collections;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.Web.UI.WebControls;
using Fenvolia.Web;
using mivaTix.Framework.Web;
using System.Collections.Generic;
using System.Text;

namespace Fenvolia.cSupport.Web.UI.Common.Dialogs
{
	/// <summary>
	/// Pop-up page listing records tied to one customer, company, asset, category, configuration
	/// item or work item. The View query parameter decides what is fetched, which grid layout shows
	/// it, and what a row click or the OK button sends back. Results the user's rights partly
	/// exclude are filtered before binding. An empty result makes the page alert and close itself.
	/// </summary>
	public class ViewRelatedDocuments : LicensedPageBase
	{
		/// <summary>
		/// The grid is set up again on every request. ViewKey picks the column layout, RowClick
		/// names the client function a row click calls, and selecting views append a
		/// RowSelectorColumn. uxButton_Ok_Click later looks that column up in this same grid, so
		/// the column must already be in place before the handler runs.
		/// </summary>
		protected Fenvolia.Web.UI.WebControls.FenvoliaDataGrid		viwRelatedDocuments;
		/// <summary>
		/// Both title literals receive the same HTML-encoded text at the end of Page_Load. A
		/// request that returns early sets neither of them.
		/// </summary>
		protected System.Web.UI.WebControls.Literal			ltlWindowTitle;
		protected System.Web.UI.WebControls.Literal			ltlDialogTitle;
		/// <summary>
		/// Holds state shared between FilterResults and the DataSet branch of Page_Load. The code
		/// here only ever sets it to true, so the choice between the plain message and the
		/// permission message depends on the visibility the label starts with.
		/// </summary>
		protected System.Web.UI.WebControls.Label			lblFiltered;
		/// <summary>
		/// Browse views keep this Close panel. Selecting views hide it and show uxPanel_OkCancel
		/// instead. RELATE_MULTIPLE_INCIDENTS hides both panels.
		/// </summary>
		protected System.Web.UI.WebControls.Panel			uxPanel_Close;
		protected System.Web.UI.WebControls.Panel			uxPanel_OkCancel;
		/// <summary>
		/// Its handler, uxButton_Ok_Click, reads the selector column that Page_Load adds again on
		/// the same postback, so the Load step must run before the click is handled.
		/// </summary>
		protected System.Web.UI.WebControls.Button			uxButton_Ok;

		/// <summary>
		/// The message row and its label are made visible and filled only by UNAFFECTED_WORKITEMS.
		/// Every other view leaves them as declared.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlTableRow	uxTableRow_Message;
		protected System.Web.UI.WebControls.Label			uxLabel_Message;

		/// <summary>
		/// Alert texts for empty views; each case copies one into _noResultsMessage. They end up
		/// inside a single-quoted JavaScript string, so new text must not contain a single quote or
		/// a line break.
		/// </summary>
		private const string	NO_ASSETS_MSG			= "No assets found.";
		/// <summary>
		/// Shared by every incident view, whether its rows come from a DataSet or from an incident
		/// collection.
		/// </summary>
		private const string	NO_INCIDENTS_MSG		= "No incidents found.";
		private const string	NO_PROBLEMS_MSG			= "No problems found.";
		private const string	NO_CHANGES_MSG			= "No changes found.";
		private const string	NO_PURCHASES_MSG		= "No purchases found.";
		private const string	NO_SERVICE_CONTRACTS_MSG = "No service contracts found.";
		private const string	NO_KB_ENTRIES_MSG		= "No knowledge entries found.";
		private const string	NO_CUSTOMERS_MSG		= "No customers found.";
		private const string	NO_CORRESPONDENCE_MSG	= "No correspondence found.";
		/// <summary>
		/// Used only by ALL_CONFIGURATION_ITEMS. Its empty-result branch registers the script
		/// through the overload that adds the script tags itself, so this text is wrapped
		/// differently from the others.
		/// </summary>
		private const string	NO_CONFIGURATION_ITEMS_MSG = "No configuration items found.";

		#region Event Handlers
		/// <summary>
		/// Runs on every request, postbacks included, so the grid, its selector column and its data
		/// are rebuilt before uxButton_Ok_Click runs. Steps: read the query string, return early
		/// without View or Key, build role sets and load spans, then fetch for the View. Finally it
		/// binds the one source the flags point to, or registers a script that alerts and closes
		/// the window.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Set before any early return, so the grid always has a date formatter, even on a
			// request that binds nothing. A new formatter is created on every request.
			viwRelatedDocuments.DateFormatter = new DateFormatter();

			// Request.QueryString gives null for a missing parameter, so every value read below
			// may be null. View picks the case in Page_Load and also picks the opener function in
			// uxButton_Ok_Click.
			string			strView			= this.Request.QueryString["View"];
			string			strKey			= this.Request.QueryString["Key"];
			// Incident and Problem name the work item that a relate or associate view is built
			// around. They are parsed separately from Key, and views that use them still need a
			// Key that passes the early return.
			string			strIncident		= this.Request.QueryString["Incident"];
			string			strProblem		= this.Request.QueryString["Problem"];

			// Read raw here and parsed below into dicUnaffectedWorkItems. Only
			// UNAFFECTED_WORKITEMS reads the result, but the parse runs for every View.
			string			strUnaffectedWorkItems		= this.Request.QueryString["UnaffectedWorkItems"];
			
			string			strChange		= this.Request.QueryString["Change"];
			string			strPurchase		= this.Request.QueryString["Purchase"];
			// Starts empty and is set by each case. An unknown View leaves it empty, and that
			// empty text is still encoded into both title literals.
			string			strWindowTitle	= string.Empty;

			// Appended only to the company titles, and only when it is non-empty. Location and
			// department titles use the raw Key text instead.
			string			strDisplayValue = this.Request.QueryString["DisplayValue"];

			// Built on every request, but added to the grid only by the selecting views. Its
			// identifier field names the property whose value comes back as a selected identifier.
			RowSelectorColumn rscRelate = new RowSelectorColumn();
			rscRelate.IdentifierField = "Identifier";
			rscRelate.ItemStyle.Width = System.Web.UI.WebControls.Unit.Pixel(1);
			rscRelate.AllowSelectAll = true;

			// Each id keeps 0 unless its parameter parses. Views build entities such as new
			// Incident(intIncident) from these values even when they are 0.
			int				intKey				= 0;
			int				intIncident			= 0;
			int				intProblem			= 0;
			int				intPurchase			= 0;
			int				intChange			= 0;

			// A missing or non-numeric value makes int.Parse throw, and the empty catch leaves the
			// number at 0. Each id below is therefore 0 when its parameter is absent, and views
			// that use it build their entity from 0.
			try
			{
				// int.Parse throws ArgumentNullException for a missing value, FormatException for
				// text such as "12a", and OverflowException for a number beyond Int32. The empty
				// catch swallows all three and leaves 0.
				intKey = int.Parse(strKey);
			}
			catch
			{ }

			try
			{
				// Besides the relate views, Incident also decides which configuration item
				// correspondence is shown when Key is not positive.
				intIncident = int.Parse(strIncident);
			}
			catch
			{ }

			try
			{
				// Problem also picks the window title of UNAFFECTED_WORKITEMS, where any value
				// above 0 gives the problem title. It also chooses the configuration item
				// correspondence when it is the last positive work item.
				intProblem = int.Parse(strProblem);
			}
			catch
			{ }

			try
			{
				// Purchase is read only by PURCHASE_ASSOCIATE_CHANGE, PURCHASE_ASSOCIATE_PROBLEM
				// and RELATED_PURCHASE_ALL_ALL_INCIDENTS.
				intPurchase = int.Parse(strPurchase);
			}
			catch
			{ }

			// UnaffectedWorkItems is a ';'-separated list of "identifier:workItemType" pairs. Each
			// pair is stored under the key "associateType:identifier", where associateType is the
			// WorkItemTypesToAssociate value for that work item type. Both Incident and
			// ClosedIncident map to the Incident value. This parsing runs before the View check
			// and outside any try block, so a malformed list fails the request whatever View was
			// asked for.
			Dictionary<String, int> dicUnaffectedWorkItems = new Dictionary<String, int>();

			// Without the parameter the dictionary stays empty, and UNAFFECTED_WORKITEMS ends up
			// with no rows.
			if(strUnaffectedWorkItems!=null)
			{
				String 	strWorkItemSeparator = ":";
				String	strReasonSeparator = ";";
				// The length check skips an empty value. Splitting "" gives one empty entry, and
				// splitting that entry gives no second field, so strKeys[1] would throw.
				if (strUnaffectedWorkItems.Length>0)
				{
					// For example, "7:a;12:b" gives the entries "7:a" and "12:b". Every entry
					// needs both fields, including an empty one left by a trailing ';', or
					// strKeys[1] throws IndexOutOfRangeException.
					String[] strWorkItems=strUnaffectedWorkItems.Split(strReasonSeparator.ToCharArray());
					foreach (String strWorkItem in strWorkItems)
					{
						// Fields after the second are ignored. For example, "42:3:9" splits into
						// three parts and only "42" and "3" are read.
						String[] strKeys = strWorkItem.Split(strWorkItemSeparator.ToCharArray());
						String strUniqueKey = String.Empty;
						int eWorkItemType;
						// The type field is parsed outside any try block, so a non-numeric type
						// throws FormatException and ends the request.
						eWorkItemType = int.Parse(strKeys[1]);
						// The switch has no default, so an unrecognised type number matches
						// neither key format.
						switch (eWorkItemType)
						{
							case EntityTypes.Problem:
								// The identifier is re-parsed rather than copied, so "007" and "7"
								// both give the key suffix ":7". That suffix is what the lookup in
								// the UNAFFECTED_WORKITEMS case matches for Identifier 7.
								strUniqueKey = (String.Format("{0}:{1}",EntityTypes.Problem, int.Parse(strKeys[0])));
								break;
							case EntityTypes.Incident:
							case EntityTypes.ArchivedIncident:
								// Both incident type numbers produce a key under
								// EntityTypes.Incident. The later lookup therefore only needs to
								// build the Incident form of the key for every fetched incident,
								// whichever type was listed.
								strUniqueKey = (String.Format("{0}:{1}",EntityTypes.Incident, int.Parse(strKeys[0])));
								break;
						}
						// A type other than Problem, Incident or ClosedIncident leaves
						// strUniqueKey empty. Dictionary.Add throws on a repeated key, so one
						// identifier listed as both Incident and ClosedIncident stops the request.
						// So does a second unmatched type. The stored value is the number from the
						// second field, and the UNAFFECTED_WORKITEMS case casts it to
						// UnaffectedWorkItemReason.
						dicUnaffectedWorkItems.Add(strUniqueKey, int.Parse(strKeys[1]));
					}
				}
			}

			try
			{
				// Change is used by the change relate views, the incident associate views built on
				// a change, CHANGE_ASSOCIATE_PURCHASE, CHANGE_ASSOCIATE_PROBLEM and the
				// configuration item correspondence view.
				intChange = int.Parse(strChange);
			}
			catch
			{ }

			if (strView == null)
			{
				// A missing View returns with the grid unbound and no title set. By this point all
				// ids and the UnaffectedWorkItems dictionary have already been parsed.
				return;
			}

			// This returns for every View when Key is "" or "0", including the views that read
			// Incident, Problem, Change or Purchase instead. Callers must still pass a Key. The
			// test is on the text because the location, department and company views use strKey as
			// text. A missing or non-numeric Key passes and leaves intKey at 0.
			if(strKey == "" || strKey == "0")
			{
				return;
			}
			
			// proxy is set only by the DataSet views and is disposed in the finally block. ds and
			// dt each feed one branch of the binding chain after the switch.
			DataProxyService	proxy			= null;
			DataSet				ds				= null;
			DataTable			dt				= null;
			// customer, company and category are built from intKey only so they can be passed as
			// the entity filter to the two-fetch helpers or to the category services.
			Customer			customer		= null;
			Company				company			= null;
			Category			category		= null;

			// Read only in the last, incident branch of the binding chain. The other branches
			// never look at it.
			bool noResultsFiltered = false;

			// The four role sets are built once per request. The asset problem and asset change
			// views pass this incident set. The change lookups pass changePermissions.
			// problemPermissions goes to the configuration item problem views and
			// PURCHASE_ASSOCIATE_PROBLEM. Only the purchase associate views pass
			// purchasePermissions.
			AuthorizationRoles permissions			= GetPermissions();
			AuthorizationRoles changePermissions	= GetChangePermissions();
			AuthorizationRoles purchasePermissions	= GetPurchasePermissions();
			AuthorizationRoles problemPermissions	= GetProblemPermissions();

			// Entity for the signed-in rep. It is passed along with the role sets so the services
			// can apply owner and group rights.
			SupportRepresentative current		= new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);

			// incidents is the source for the last branch of the binding chain. records receives
			// only the baseline list from the two-fetch helpers and is never bound.
			IncidentCollection	incidents		= null;
			IncidentCollection	records			= null;
			// Each load span starts with nothing loaded (false); only the fields switched on below
			// are fetched. A grid column added for these entities needs its field switched on
			// here, or that field is not fetched.
			IncidentLoadSpan	incidentSpan	= new IncidentLoadSpan(false);

			KnowledgeEntryCollection	entries		= null;
			KnowledgeEntryLoadSpan		entrySpan	= new KnowledgeEntryLoadSpan(false);
			
			AssetCollection				assets		= null;
			AssetLoadSpan				assetSpan	= new AssetLoadSpan(false);

			ProblemCollection			problems		= null;
			ProblemLoadSpan				problemSpan	= new ProblemLoadSpan(false);

			ChangeCollection			changes			= null;
			ChangeLoadSpan				changeSpan		= new ChangeLoadSpan(false);

			PurchaseCollection			purchases		= null;
			PurchaseLoadSpan			purchaseSpan	= new PurchaseLoadSpan(false);

			ServiceContractCollection	serviceContracts		= null;
			ServiceContractLoadSpan		serviceContractSpan	= new ServiceContractLoadSpan(false);

			CorrespondenceCollection	correspondence		= null;
			CorrespondenceLoadSpan		correspondenceSpan	= new CorrespondenceLoadSpan(false);

			ConfigurationItemCollection	configurationItems		= null;
			ConfigurationItemLoadSpan	configurationItemSpan	= new ConfigurationItemLoadSpan(false);
		
			// Setup the knowledge entry load span
			entrySpan.ApprovalStatus.Load = true;
			// Problem and Resolution are loaded because the knowledge branch rewrites both with
			// HTML removed before it binds.
			entrySpan.Problem.Load = true;
			entrySpan.Resolution.Load = true;
			entrySpan.Category.Entry.Load = true;
			// Feedback and its rating are loaded whatever SysConfig.Knowledge.UseFeedback says.
			// That setting only changes the layout key.
			entrySpan.Feedback.Load = true;
			entrySpan.Feedback.Rating.Load = true;
			entrySpan.ApprovalStatus.Load = true;
			entrySpan.Author.Load = true;

			// Setup the incident load span
			incidentSpan.CreatedDate.Load = true;
			// Number is also copied into the NUMBER column of the UNAFFECTED_WORKITEMS table,
			// which fetches its incidents with this span.
			incidentSpan.Number.Load = true;
			incidentSpan.Status.Label.Load = true;
			incidentSpan.Priority.Load = true;
			incidentSpan.Assignee.FirstName.Load = true;
			incidentSpan.Assignee.LastName.Load = true;
			incidentSpan.Customer.FirstName.Load = true;
			incidentSpan.Customer.LastName.Load = true;
			incidentSpan.Customer.Company.Name.Load = true;
			incidentSpan.Company.Name.Load = true;
			// IssueDescription must stay loaded. RemoveHtmlTagsFromIncidentCollection rewrites it
			// on every incident that the relate, category and configuration item views fetch with
			// this span.
			incidentSpan.IssueDescription.Load = true;

			// Setup the asset load span
			assetSpan.Name.Load = true;
			// The asset span is used only by INCIDENT_ASSETS. The customer and company asset views
			// return a DataSet and ignore it.
			assetSpan.Model.Load = true;
			assetSpan.TypeDisplayName.Load = true;
			assetSpan.Owners.DisplayName.Load = true;
			assetSpan.Location.Load = true;
			assetSpan.SerialNumber.Load = true;
			assetSpan.TagNumber.Load = true;
		
			// Setup the problem load span
			problemSpan.Number.Load = true;
			// The problem span serves every problem collection fetch, and also the problem half of
			// UNAFFECTED_WORKITEMS, which copies Number, EntityName and Identifier into its table.
			problemSpan.CreatedDate.Load = true;
			problemSpan.Status.Label.Load = true;
			problemSpan.Priority.Load = true;
			problemSpan.Assignee.DisplayName.Load = true;
			problemSpan.ShortDescription.Load = true;
		
			// Setup the change load span
			changeSpan.Number.Load = true;
			// Every change collection fetch in the switch uses this span: the asset, category,
			// relate, associate, lookup and configuration item views.
			changeSpan.CreatedDate.Load = true;
			changeSpan.Status.Label.Load = true;
			changeSpan.Priority.Load = true;
			changeSpan.Assignee.DisplayName.Load = true;
			changeSpan.Description.Load = true;

			// Setup the purchase load span
			purchaseSpan.Number.Load = true;
			purchaseSpan.CreatedDate.Load = true;
			purchaseSpan.Status.Label.Load = true;
			purchaseSpan.Author.DisplayName.Load = true;
			purchaseSpan.ShortDescription.Load = true;
			// IsPendingApproval and ApprovalState are loaded for every purchase view, both
			// ALL_PURCHASES and the three purchase associate views.
			purchaseSpan.IsPendingApproval.Load = true;
			purchaseSpan.ApprovalState.Load = true;

			// Setup the service contract load span
			serviceContractSpan.Name.Load = true;
			// Only ALL_SERVICE_CONTRACTS fetches with this span.
			serviceContractSpan.Author.DisplayName.Load = true;
			serviceContractSpan.ContractType.Load = true;
			serviceContractSpan.CreatedDate.Load = true;
			serviceContractSpan.Status.Label.Load = true;

			// Setup the correspondence load span
			correspondenceSpan.From.Load = true;
			// Used for problem, change and configuration item correspondence. The customer,
			// company and incident correspondence views return a DataSet and ignore it.
			correspondenceSpan.Sent.Load = true;
			correspondenceSpan.Subject.Load = true;

			// Setup the Configuration Item load span
			configurationItemSpan.Name.Load = true;
			// Only ALL_CONFIGURATION_ITEMS fetches with this span, so only name and type name are
			// available to its layout.
			configurationItemSpan.Type.Name.Load = true;

			// A case that fills an entity collection sets one of these flags. After the switch,
			// the data source is picked in this order: ds, assets, knowledge entries, problems,
			// changes, purchases, service contracts, configuration items, correspondence, dt, then
			// incidents. A case that sets no flag and no ds falls through to the incident branch.
			bool bKBEntryFiltered = false;
			bool bAssetFiltered = false;
			bool bProblemFiltered = false;
			bool bChangeFiltered = false;
			bool bPurchaseFiltered = false;
			bool bServiceContractFiltered = false;
			bool bCorrespondenceFiltered = false;
			bool bConfigurationItemFiltered = false;
			// A local variable, despite its underscore. Each known case assigns it, and it is
			// spliced between single quotes into the alert script.
			string _noResultsMessage = string.Empty;

			// The try has no catch. An exception from a fetch or a bind still reaches the caller,
			// after the finally block has disposed any proxy.
			try
			{
			
				// Each case does five things: it fetches, sets the title, sets the no-results
				// text, sets the row-click script, and maps strView to the grid layout key
				// (ViewKey). Several request views share one layout; COMPANY_ASSETS, for example,
				// uses CUSTOMER_ASSETS. A case that does not reassign strView uses the request
				// name as the layout key.
				switch(strView)
				{
					case "UNAFFECTED_WORKITEMS":// format of the dictionary key is "WorkItemType:Key"
						{			
							// Columns added by name alone are string columns, so NUMBER, ID and
							// the reason text are all stored as text.
							dt = new DataTable();
							// create a table with columns
							dt.Columns.Add("NUMBER");
							dt.Columns.Add("TYPE");
							dt.Columns.Add("ID");
							dt.Columns.Add("REASON");

							// separate the incidents from the problems, then fetch each one from the database
							List<int> lstIntIncidents = new List<int>();
							List<int> lstIntProblems = new List<int>();
							String strSeparator = ":";
							foreach (KeyValuePair<string, int> KeyValueItem in dicUnaffectedWorkItems)
							{
								// Keys were written as "type:identifier", so items[0] holds the
								// associate type and items[1] the identifier. The parse has
								// already folded every type into Incident or Problem.
								String[] items= KeyValueItem.Key.Split(strSeparator.ToCharArray());
								// Only the two associate types produced by the parse reach this
								// switch. An entry stored under the empty key makes int.Parse
								// throw here.
								int eWorkItemType = int.Parse(items[0]);
								switch (eWorkItemType)
								{
									case EntityTypes.Incident:
										// For example, the key "<Incident type>:42" adds 42 to the
										// incident list, and the fetch below returns that incident
										// once.
										lstIntIncidents.Add(int.Parse(items[1]));
										break;
									case EntityTypes.Problem:
										lstIntProblems.Add(int.Parse(items[1]));
										break;
								}								 
							}
							// Rows come out incidents first, then problems, each in the order the
							// service returns them.
							IncidentCollection incidentsUnaffected = IncidentCollectionService.Get(lstIntIncidents.ToArray(), incidentSpan);
							// Incidents and problems are fetched in two batched calls, one per
							// list, not one call per key.
							ProblemCollection problemsUnaffected = ProblemCollectionService.Get(lstIntProblems.ToArray(), problemSpan);

						    // populate the DataTable with the fetched data and the reason
							foreach (Incident incident in incidentsUnaffected)
							{
								DataRow dr = dt.NewRow();
								// Number, EntityName and Identifier come from the incident loaded
								// with the span. EntityName fills the TYPE column, so one table
								// can hold incidents and problems side by side.
								dr["NUMBER"] = incident.Number;
								dr["TYPE"] = incident.EntityName;
								dr["ID"] = incident.Identifier;

								// The key must be rebuilt exactly as at parse time. An incident
								// with Identifier 42 looks up "<Incident associate type>:42".
								UnaffectedWorkItemReason unaffectedReason = (UnaffectedWorkItemReason) dicUnaffectedWorkItems[String.Format("{0}:{1}", EntityTypes.Incident ,incident.Identifier)];
								// Enum ToString gives the member name, or the plain number when
								// the stored value matches no member of UnaffectedWorkItemReason.
								dr["REASON"] = unaffectedReason.ToString();
								
								dt.Rows.Add(dr);
							}
							foreach (Problem problem in problemsUnaffected)
							{
								DataRow dr = dt.NewRow();
								dr["NUMBER"] = problem.Number;
								dr["TYPE"] = problem.EntityName;
								dr["ID"] = problem.Identifier;

								// Problems use the Problem form of the key, which matches how the
								// parse stored them, so each fetched problem finds its entry.
								UnaffectedWorkItemReason unaffectedReason = (UnaffectedWorkItemReason) dicUnaffectedWorkItems[String.Format("{0}:{1}",EntityTypes.Problem, problem.Identifier)];
								dr["REASON"] = unaffectedReason.ToString();
								
								dt.Rows.Add(dr);
							}

							// RowClickParamsEnabled is also switched on by the template-preview
							// and ReturnProblem views. The browse views leave it as it was.
							viwRelatedDocuments.RowClickParamsEnabled = true;
							viwRelatedDocuments.RowClick = "openWorkItem";

							// For this view the layout key is the same as the request name.
							strView = "UNAFFECTED_WORKITEMS";
							uxTableRow_Message.Visible = true;
							uxLabel_Message.Text = "The following items were not closed:";
							// A positive Problem parameter gives the problem title; anything else
							// gives the change title.
							if (intProblem>0)
								strWindowTitle = "Problem Save";
							else 
							strWindowTitle = "Change Save";
						}
						break;

					case "CUSTOMER_ASSETS":
						proxy		= new AssetProxyService();
						// Asset DataSets skip FilterResults and the HTML stripping, so the first
						// table is shown as returned and needs no PROBLEM column.
						ds			= ((AssetProxyService)proxy).GetAssetsForCustomer(intKey);
						strWindowTitle = "View Assets";
						_noResultsMessage = NO_ASSETS_MSG;
						viwRelatedDocuments.RowClick = "openAssetEntry";
						strView = "CUSTOMER_ASSETS";
						break;
	
					case "COMPANY_ASSETS":
						proxy		= new AssetProxyService();
						// Company assets reuse the customer asset title, message, row click and
						// layout key. Only the fetch differs.
						ds			= ((AssetProxyService)proxy).GetAssetsForCompany(intKey);
						strWindowTitle = "View Assets";
						_noResultsMessage = NO_ASSETS_MSG;
						viwRelatedDocuments.RowClick = "openAssetEntry";
						strView = "CUSTOMER_ASSETS";
						break;

					case "INCIDENT_ASSETS":
						// INCIDENT_ASSETS reads the Incident parameter, not Key, and is the only
						// view that binds an asset collection.
						bAssetFiltered			= true;
						strWindowTitle			= "View Assets";
						viwRelatedDocuments.RowClick = "openAssetEntry";
						assets					= AssetCollectionService.GetAssetsForWorkItem(new Incident(intIncident), assetSpan);
						_noResultsMessage		= NO_ASSETS_MSG;
						strView = "INCIDENT_ASSETS";
						break;

					case "OPEN_CUSTOMER_INCIDENTS":
						proxy			= new IncidentProxyService();
						// The lookup key tells the service which column Key is matched against.
						// Here it is the customer id, passed as intKey.
						ds				= ((IncidentProxyService)proxy).GetIncidentsForCustomer(CustomerLookupKey.BY_CUSTOMER,
																								intKey,
																								IncidentStatusTypes.Open);
						// FilterResults must run before the empty check after the switch, because
						// it sets the row filter and lblFiltered that the check reads.
						// RemoveHtmlTagsFromDataSet walks Rows, not the view, so hidden rows are
						// stripped too. The first table must have a PROBLEM column.
						FilterResults(ds);
						RemoveHtmlTagsFromDataSet(ds);
						strWindowTitle	= "View Open Incidents";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.RowClick = "openIncident";
						// INCIDENTS is the layout key shared by the customer and asset incident
						// DataSet views.
						strView = "INCIDENTS";
						break;

					case "OPEN_ONLY_CUSTOMER_INCIDENTS":
						proxy = new IncidentProxyService();
						// Same title, message, row click and layout as OPEN_CUSTOMER_INCIDENTS,
						// but fetched through GetOpenIncidentsForCustomer instead of the lookup
						// call.
						ds = ((IncidentProxyService)proxy).GetOpenIncidentsForCustomer(intKey, false);
						FilterResults(ds);
						RemoveHtmlTagsFromDataSet(ds);
						strWindowTitle	= "View Open Incidents";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.RowClick = "openIncident";
						strView = "INCIDENTS";
						break;

					case "OPEN_CUST_INCIDENTS_BY_LOC":
						proxy = new IncidentProxyService();
						// Location, company and department lookups pass the raw Key text, not
						// intKey.
						ds = ((IncidentProxyService) proxy).GetIncidentsForCustomer(CustomerLookupKey.BY_LOCATION, strKey, IncidentStatusTypes.Open);
						FilterResults(ds);
						RemoveHtmlTagsFromDataSet(ds);
						// For example, Key "B2" gives the title "View Open Incidents for Location
						// - B2". The text is HTML-encoded only when it is assigned to the
						// literals.
						strWindowTitle	= "View Open Incidents for Location - " + strKey;
						_noResultsMessage		= NO_INCIDENTS_MSG;
						viwRelatedDocuments.RowClick = "openIncident";
						// The location, company and department incident views all use the
						// INCIDENTS_WITH_CUSTOMER layout.
						strView = "INCIDENTS_WITH_CUSTOMER";
						break;	
			
					case "OPEN_CUST_INCIDENTS_BY_COMPANY":
						proxy			= new IncidentProxyService();
						ds				= ((IncidentProxyService) proxy).GetIncidentsForCustomer(CustomerLookupKey.BY_COMPANY, strKey, IncidentStatusTypes.Open);
						FilterResults(ds);
						RemoveHtmlTagsFromDataSet(ds);
						strWindowTitle	= "View Open Incidents for Company";
						// For example, DisplayValue "North" gives "View Open Incidents for Company
						// - North". A missing or empty value leaves the plain title.
						if (strDisplayValue != null && strDisplayValue.Length > 0)
						{
							strWindowTitle += " - " + strDisplayValue;
						}
						_noResultsMessage		= NO_INCIDENTS_MSG;
						viwRelatedDocuments.RowClick = "openIncident";
						strView = "INCIDENTS_WITH_CUSTOMER";
						break;

					case "OPEN_CUST_INCIDENTS_BY_DEPT":
						proxy			= new IncidentProxyService();
						// Department lookups pass Key as text, like the location and company
						// lookups.
						ds				= ((IncidentProxyService) proxy).GetIncidentsForCustomer(CustomerLookupKey.BY_DEPARTMENT, strKey, IncidentStatusTypes.Open);
						FilterResults(ds);
						RemoveHtmlTagsFromDataSet(ds);
						strWindowTitle	= "View Open Incidents for Department - " + strKey;
						_noResultsMessage		= NO_INCIDENTS_MSG;
						viwRelatedDocuments.RowClick = "openIncident";
						strView = "INCIDENTS_WITH_CUSTOMER";
						break;
					
					case "CLOSED_CUSTOMER_INCIDENTS":
						proxy				= new IncidentProxyService();
						// Closed customer incidents use the same customer lookup as the open view,
						// with the Closed status instead.
						ds					= ((IncidentProxyService)proxy).GetIncidentsForCustomer(CustomerLookupKey.BY_CUSTOMER,
								intKey,
								IncidentStatusTypes.Closed);
						FilterResults(ds);
						RemoveHtmlTagsFromDataSet(ds);
						strWindowTitle		= "View Closed Incidents";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.RowClick = "openIncident";
						strView = "INCIDENTS";
						break;

					case "CLOSED_CUST_INCIDENTS_BY_LOC":
						proxy	= new IncidentProxyService();
						ds		= ((IncidentProxyService) proxy).GetIncidentsForCustomer(CustomerLookupKey.BY_LOCATION, strKey,
								IncidentStatusTypes.Closed);
						FilterResults(ds);
						RemoveHtmlTagsFromDataSet(ds);
						strWindowTitle	= "View Closed Incidents for Location - " + strKey;
						_noResultsMessage		= NO_INCIDENTS_MSG;
						viwRelatedDocuments.RowClick = "openIncident";
						strView = "INCIDENTS_WITH_CUSTOMER";
						break;	
			
					case "CLOSED_CUST_INCIDENTS_BY_COMPANY":
						proxy			= new IncidentProxyService();
						ds				= ((IncidentProxyService) proxy).GetIncidentsForCustomer(CustomerLookupKey.BY_COMPANY, strKey,
								IncidentStatusTypes.Closed);
						FilterResults(ds);
						RemoveHtmlTagsFromDataSet(ds);
						strWindowTitle	= "View Closed Incidents for Company";
						if (strDisplayValue != null && strDisplayValue.Length > 0)
						{
							strWindowTitle += " - " + strDisplayValue;
						}
						_noResultsMessage		= NO_INCIDENTS_MSG;
						viwRelatedDocuments.RowClick = "openIncident";
						strView = "INCIDENTS_WITH_CUSTOMER";
						break;

					case "CLOSED_CUST_INCIDENTS_BY_DEPT":
						proxy			= new IncidentProxyService();
						ds				= ((IncidentProxyService) proxy).GetIncidentsForCustomer(CustomerLookupKey.BY_DEPARTMENT, strKey,
								IncidentStatusTypes.Closed);
						FilterResults(ds);
						RemoveHtmlTagsFromDataSet(ds);
						strWindowTitle	= "View Closed Incidents for Department - " + strKey;
						_noResultsMessage		= NO_INCIDENTS_MSG;
						viwRelatedDocuments.RowClick = "openIncident";
						strView = "INCIDENTS_WITH_CUSTOMER";
						break;

					case "ALL_CUSTOMER_INCIDENTS":
						proxy	= new IncidentProxyService();
						// Leaving out the status argument calls the overload with no status
						// filter. The ALL_ customer, location, company, department and asset views
						// all do this.
						ds		= ((IncidentProxyService)proxy).GetIncidentsForCustomer(CustomerLookupKey.BY_CUSTOMER, intKey);
						FilterResults(ds);
						RemoveHtmlTagsFromDataSet(ds);
						strWindowTitle		= "View All Incidents";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.RowClick = "openIncident";
						strView = "INCIDENTS";
						break;
					case "REOPENED_CUSTOMER_INCIDENTS":
						proxy				= new IncidentProxyService();
						// The reopened and suspended views reuse the customer lookup, each with
						// one status, and share the INCIDENTS layout.
						ds					= ((IncidentProxyService)proxy).GetIncidentsForCustomer(CustomerLookupKey.BY_CUSTOMER,
								intKey, IncidentStatusTypes.Reopened);
						FilterResults(ds);
						RemoveHtmlTagsFromDataSet(ds);
						strWindowTitle		= "View Reopened Incidents";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.RowClick = "openIncident";
						strView = "INCIDENTS";
						break;
					case "SUSPENDED_CUSTOMER_INCIDENTS":
						proxy				= new IncidentProxyService();
						ds					= ((IncidentProxyService)proxy).GetIncidentsForCustomer(CustomerLookupKey.BY_CUSTOMER,
								intKey, IncidentStatusTypes.Suspended);
						FilterResults(ds);
						RemoveHtmlTagsFromDataSet(ds);
						strWindowTitle		= "View Suspended Incidents";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.RowClick = "openIncident";
						strView = "INCIDENTS";
						break;

					case "ALL_CUST_INCIDENTS_BY_LOC":
						proxy			= new IncidentProxyService();
						// The ALL_ location view, like its company and department siblings, passes
						// Key as text and no status.
						ds				= ((IncidentProxyService) proxy).GetIncidentsForCustomer(CustomerLookupKey.BY_LOCATION, strKey);
						FilterResults(ds);
						RemoveHtmlTagsFromDataSet(ds);
						strWindowTitle	= "View All Incidents for Location - " + strKey;
						_noResultsMessage		= NO_INCIDENTS_MSG;
						viwRelatedDocuments.RowClick = "openIncident";
						strView = "INCIDENTS_WITH_CUSTOMER";
						break;	
			
					case "ALL_CUST_INCIDENTS_BY_COMPANY":
						proxy			= new IncidentProxyService();
						ds				= ((IncidentProxyService) proxy).GetIncidentsForCustomer(CustomerLookupKey.BY_COMPANY, strKey);
						FilterResults(ds);
						RemoveHtmlTagsFromDataSet(ds);
						strWindowTitle	= "View All Incidents for Company";
						if (strDisplayValue != null && strDisplayValue.Length > 0)
						{
							strWindowTitle += " - " + strDisplayValue;
						}
						_noResultsMessage		= NO_INCIDENTS_MSG;
						viwRelatedDocuments.RowClick = "openIncident";
						strView = "INCIDENTS_WITH_CUSTOMER";
						break;

					case "ALL_CUST_INCIDENTS_BY_DEPT":
						proxy			= new IncidentProxyService();
						ds				= ((IncidentProxyService) proxy).GetIncidentsForCustomer(CustomerLookupKey.BY_DEPARTMENT, strKey);
						FilterResults(ds);
						RemoveHtmlTagsFromDataSet(ds);
						strWindowTitle	= "View All Incidents for Department - " + strKey;
						_noResultsMessage		= NO_INCIDENTS_MSG;
						viwRelatedDocuments.RowClick = "openIncident";
						strView = "INCIDENTS_WITH_CUSTOMER";
						break;

					case "RELATED_CUSTOMER_ENTRIES":
						proxy			= new CustomerProxyService();
						// These rows are not passed through FilterResults.
						ds				= ((CustomerProxyService)proxy).GetAdditionalIncidentCustomers(strKey);
						strWindowTitle	= "View Additional Customers";
						_noResultsMessage		= NO_CUSTOMERS_MSG;
						viwRelatedDocuments.RowClick = "openCustomerEntry";
						// No strView assignment in this case, so the request name
						// RELATED_CUSTOMER_ENTRIES is also the layout key.
						break;

					case "OPEN_ASSET_INCIDENTS":
						proxy			= new IncidentProxyService();
						// Asset incident views take the asset id from Key and share the INCIDENTS
						// layout with the customer views.
						ds				= ((IncidentProxyService)proxy).GetIncidentsForAsset(intKey, IncidentStatusTypes.Open);
						FilterResults(ds);
						RemoveHtmlTagsFromDataSet(ds);
						strWindowTitle	= "View Open Incidents";
						_noResultsMessage		= NO_INCIDENTS_MSG;
						viwRelatedDocuments.RowClick = "openIncident";
						strView = "INCIDENTS";
						break;

					case "OPEN_ASSET_PROBLEMS":
						// The rights check for this list happens inside the service, through the
						// role set and the rep passed in. The page only tests Count afterwards.
						problems = ProblemCollectionService.GetProblemsForAsset(new Asset(intKey), problemSpan, ProblemStatusTypes.Open, permissions, current);
						bProblemFiltered = true;
						strWindowTitle		= "View Open Problems";
						_noResultsMessage	= NO_PROBLEMS_MSG;
						viwRelatedDocuments.RowClick = "openProblem";
						strView = "ALL_PROBLEMS";
						break;
					
					case "OPEN_ASSET_CHANGES":
						// Asset changes are fetched with permissions, the same role set the asset
						// problem views pass, together with the current rep.
						changes = ChangeCollectionService.GetChangesForAsset(new Asset(intKey), changeSpan, ChangeStatusTypes.Open, permissions, current);
						bChangeFiltered = true;
						strWindowTitle		= "View Changes";
						_noResultsMessage	= NO_CHANGES_MSG;
						viwRelatedDocuments.RowClick = "openChange";
						strView = "ALL_CHANGES";
						break;

					case "ASSET_PROBLEMS":
						// Open and Closed are OR-ed flags, so the one call returns problems in
						// either status.
						problems = ProblemCollectionService.GetProblemsForAsset(new Asset(intKey), problemSpan, ProblemStatusTypes.Open | ProblemStatusTypes.Closed, permissions, current);
						bProblemFiltered = true;
						strWindowTitle		= "View Problems";
						_noResultsMessage	= NO_PROBLEMS_MSG;
						viwRelatedDocuments.RowClick = "openProblem";
						strView = "ALL_PROBLEMS";
						break;

					case "ASSET_CHANGES":
						// AllValues asks for changes in every status.
						changes = ChangeCollectionService.GetChangesForAsset(new Asset(intKey), changeSpan, ChangeStatusTypes.AllValues, permissions, current);
						bChangeFiltered = true;
						strWindowTitle			= "View Open Changes";
						_noResultsMessage	= NO_CHANGES_MSG;
						viwRelatedDocuments.RowClick = "openChange";
						strView = "ALL_CHANGES";
						break;

					case "CLOSED_ASSET_INCIDENTS":
						proxy					= new IncidentProxyService();
						// Closed asset incidents go through FilterResults and HTML stripping, as
						// every incident DataSet view does except ALL_INCIDENTS.
						ds						= ((IncidentProxyService)proxy).GetIncidentsForAsset(intKey, IncidentStatusTypes.Closed);
						FilterResults(ds);
						RemoveHtmlTagsFromDataSet(ds);
						strWindowTitle			= "View Closed Incidents";
						_noResultsMessage		= NO_INCIDENTS_MSG;
						viwRelatedDocuments.RowClick = "openIncident";
						strView = "INCIDENTS";
						break;

					case "ALL_ASSET_INCIDENTS":
						proxy			= new IncidentProxyService();
						// Without a status, the asset lookup returns incidents in every status.
						ds				= ((IncidentProxyService)proxy).GetIncidentsForAsset(intKey);
						FilterResults(ds);
						RemoveHtmlTagsFromDataSet(ds);
						strWindowTitle	= "View All Incidents";
						_noResultsMessage		= NO_INCIDENTS_MSG;
						viwRelatedDocuments.RowClick = "openIncident";
						strView = "INCIDENTS";
						break;
					case "RELATED_KNOWLEDGE_ENTRIES":
						// Only approved entries for the category are fetched. When incident
						// categories are enabled, they are further narrowed to the rep's group
						// access.
						entries = KnowledgeEntryCollectionService.GetApprovedEntriesByCategory(entrySpan, new Category(intKey));
						if (SysConfig.Incident.Categories.Enabled)
						{
							// GetEntriesByGroupAccess receives the full rep entity from
							// CurrentRepProxyService, not the current entity built from its
							// identifier.
							entries = KnowledgeEntryCollectionService.GetEntriesByGroupAccess(entries, CurrentRepProxyService.SupportRepresentative);
						}
						// The knowledge branch strips HTML and binds only when this flag is set
						// and the list is not empty.
						bKBEntryFiltered	= true;
						strWindowTitle		= "View Related Knowledge Entries";
						_noResultsMessage		= NO_KB_ENTRIES_MSG;
						viwRelatedDocuments.RowClick = "openKBEntry";
						// With knowledge feedback on, the rating layout is used instead of the
						// request name.
						strView = SysConfig.Knowledge.UseFeedback == true ? "RELATED_KNOWLEDGE_ENTRIES_RATING" : strView;
						break;
					case "CORRESPONDENCE_CUSTOMER":
						proxy				= new CorrespondenceProxyService();
						// Correspondence DataSets are not passed through FilterResults or
						// RemoveHtmlTagsFromDataSet, so they need no PROBLEM or rights columns.
						ds					= ((CorrespondenceProxyService)proxy).GetCorrespondenceForCustomer(intKey);
						strWindowTitle		= "Correspondence Documents";
						_noResultsMessage		= NO_CORRESPONDENCE_MSG;
						viwRelatedDocuments.RowClick = "openCorrespondenceEntry";
						strView				= "RELATED_CUSTOMER_CORRESPONDENCE";
						break;
					
					case "COMPANY_CORRESPONDENCE":
						proxy				= new CorrespondenceProxyService();
						ds					= ((CorrespondenceProxyService)proxy).GetCorrespondenceForCompany(intKey);
						strWindowTitle		= "Correspondence Documents";
						_noResultsMessage		= NO_CORRESPONDENCE_MSG;
						viwRelatedDocuments.RowClick = "openCorrespondenceEntry";
						strView				= "RELATED_COMPANY_CORRESPONDENCE";
						break;
					
					case "CORRESPONDENCE_INCIDENT":
						proxy				= new CorrespondenceProxyService();
						// Incident correspondence takes the incident id from Key, not from the
						// Incident parameter, and shares the customer correspondence layout.
						ds					= ((CorrespondenceProxyService)proxy).GetCorrespondenceForIncident(intKey);
						strWindowTitle		= "Correspondence Documents";
						_noResultsMessage		= NO_CORRESPONDENCE_MSG;
						viwRelatedDocuments.RowClick = "openCorrespondenceEntry";
						strView				= "RELATED_CUSTOMER_CORRESPONDENCE";
						break;
					
					case "CORRESPONDENCE_PROBLEM":
						// Problem correspondence builds the Problem from Key and binds a
						// collection, so it goes through the correspondence branch, not the
						// DataSet one.
						correspondence		= CorrespondenceCollectionService.GetForProblem(new Problem(intKey), correspondenceSpan);
						strWindowTitle		= "Correspondence Documents";
						_noResultsMessage		= NO_CORRESPONDENCE_MSG;
						viwRelatedDocuments.RowClick = "openCorrespondenceEntry";
						strView				= "RELATED_PROBLEM_CORRESPONDENCE";
						bCorrespondenceFiltered	= true;
						break;
					
					case "CORRESPONDENCE_CHANGE":
						// Change correspondence also reads its id from Key, not from the Change
						// parameter.
						correspondence		= CorrespondenceCollectionService.GetForChange(new Change(intKey), correspondenceSpan);
						strWindowTitle		= "Correspondence Documents";
						_noResultsMessage		= NO_CORRESPONDENCE_MSG;
						viwRelatedDocuments.RowClick = "openCorrespondenceEntry";
						strView				= "RELATED_CHANGE_CORRESPONDENCE";
						bCorrespondenceFiltered	= true;
						break;

					case "CORRESPONDENCE_CONFIGURATION_ITEM":
						// One query and one filter are built up front. The filter is added to the
						// query only inside a branch, and each branch sets its own condition and
						// value.
						EntityQuery query = new EntityQuery();
						EntityQuery.SearchFilterCriteria filterCriteria = new EntityQuery.SearchFilterCriteria();
						filterCriteria.PropertyName = "ConfigurationItem.Identifier";

						// A positive Key selects correspondence for that one configuration item.
						// Key "0" and empty already returned above, so the else branch runs only
						// for a Key that parses to 0 or less, or does not parse at all.
						if(intKey > 0)
						{
							// Is compares ConfigurationItem.Identifier with the single value
							// intKey.
							filterCriteria.Condition = EntityQuery.SearchFilterCondition.Is;
							filterCriteria.Value = intKey;
							query.SearchFilters.Add(filterCriteria);

							correspondence = CorrespondenceCollectionService.Get(query, correspondenceSpan);
						}
						else
						{
							int[] associatedConfigurationItemIdentifiers = null;
							// Incident, change and problem are checked in that order, and each one
							// overwrites the identifiers. When several are given, the last
							// positive one wins: problem over change over incident.
							if (intIncident > 0)
							{
								// The incident is loaded with a fresh span that asks for its
								// associated configuration items, and GetIdentifiers turns those
								// into an int array.
								IncidentLoadSpan incidentLoadSpan = new IncidentLoadSpan();
								incidentLoadSpan.AssociatedConfigurationItems.Load = true;
								Incident incident = IncidentService.Get(intIncident, incidentLoadSpan);
								associatedConfigurationItemIdentifiers = incident.AssociatedConfigurationItems.GetIdentifiers();

							}

							if (intChange > 0)
							{
								ChangeLoadSpan changeLoadSpan = new ChangeLoadSpan();
								changeSpan.AssociatedConfigurationItems.Load = true;
								Change change = ChangeService.Get(intChange, changeSpan);
								associatedConfigurationItemIdentifiers = change.AssociatedConfigurationItems.GetIdentifiers();
							}

							if (intProblem > 0)
							{
								// The problem is loaded the same way, and its identifiers replace
								// any collected before it.
								ProblemLoadSpan problemLoadSpan = new ProblemLoadSpan();
								problemLoadSpan.AssociatedConfigurationItems.Load = true;
								Problem problem = ProblemService.Get(intProblem, problemLoadSpan);
								associatedConfigurationItemIdentifiers = problem.AssociatedConfigurationItems.GetIdentifiers();
							}


							// When there are no associated items, or no work item parameter, the
							// result is an empty collection. That brings up the no-results alert
							// rather than running a query with no filter.
							if (associatedConfigurationItemIdentifiers != null && associatedConfigurationItemIdentifiers.Length > 0)
							{
								// In matches any of the collected identifiers. For example, items
								// 3 and 8 give correspondence for configuration item 3 or 8.
								filterCriteria.Condition = EntityQuery.SearchFilterCondition.In;
								filterCriteria.Value = associatedConfigurationItemIdentifiers;
								query.SearchFilters.Add(filterCriteria);

								correspondence = CorrespondenceCollectionService.Get(query, correspondenceSpan);
							}
							else
							{
								// The empty collection still sets bCorrespondenceFiltered below,
								// so the correspondence branch alerts and closes the window.
								correspondence = new CorrespondenceCollection();
							}

						}

						// Configuration item correspondence uses the change correspondence layout.
						strView = "RELATED_CHANGE_CORRESPONDENCE";

						strWindowTitle		= "Correspondence Documents";
						_noResultsMessage	= NO_CORRESPONDENCE_MSG;
						viwRelatedDocuments.RowClick = "openCorrespondenceEntry";
						bCorrespondenceFiltered = true;
						break;

					case "CUSTOMERS_FOR_COMPANY":
						proxy				= new CustomerProxyService();
						// Customers for a company skip FilterResults. The layout key is set to the
						// same value as the request name.
						ds					= ((CustomerProxyService)proxy).GetCustomersForCompany(intKey);
						strWindowTitle		= "Customers";
						_noResultsMessage		= NO_CUSTOMERS_MSG;
						viwRelatedDocuments.RowClick = "openCustomerEntry";
						strView				= "CUSTOMERS_FOR_COMPANY";
						break;
					case "ALL_PROBLEMS":
						// ALL_PROBLEMS fetches every problem with only the span, passing no role
						// set and no rep, and keeps its request name as the layout key.
						problems				= ProblemCollectionService.Get(problemSpan);
						bProblemFiltered		= true;
						strWindowTitle			= "Associate Problem";
						_noResultsMessage		= NO_PROBLEMS_MSG;
						viwRelatedDocuments.RowClickParamsEnabled = true;
						viwRelatedDocuments.RowClick = "openCorrespondenceTemplatePreviewForProblem";
						break;
					case "PROBLEMS_FOR_CATEGORY":
						// Open problems not yet associated with the incident, limited to the
						// category given by Key.
						problems = ProblemCollectionService.GetUnassociatedProblemsForWorkItemForEntity(new Incident(intIncident), new Category(intKey), problemSpan, permissions, current, ProblemStatusTypes.Open);
						problemPermissions			= GetProblemPermissions();
						bProblemFiltered		= true;
						strWindowTitle			= "Associate Problem";
						_noResultsMessage		= NO_PROBLEMS_MSG;
						viwRelatedDocuments.RowClickParamsEnabled = true;
						// The row click returns one problem. This view adds no selector column and
						// keeps the Close panel.
						viwRelatedDocuments.RowClick = "ReturnProblemToCategory";
						strView = "ALL_PROBLEMS";
						break;
					case "UNASSOCIATED_OPEN_PROBLEMS":
						// null as Category gives the null a compile-time type of Category, which
						// settles which overload is called. UNASSOCIATED_OPEN_PROBLEMS therefore
						// passes no category.
						problems				= ProblemCollectionService.GetUnassociatedProblemsForWorkItemForEntity(new Incident(intIncident), null as Category, problemSpan, permissions, current, ProblemStatusTypes.Open);
						problemPermissions			= GetProblemPermissions();
						bProblemFiltered		= true;
						strWindowTitle			= "Associate Problem";
						_noResultsMessage		= NO_PROBLEMS_MSG;
						viwRelatedDocuments.RowClickParamsEnabled = true;
						viwRelatedDocuments.RowClick = "ReturnProblemToCategory";
						strView = "ALL_PROBLEMS";
						break;
					case "ALL_CHANGES":
						// ALL_CHANGES, ALL_PURCHASES, ALL_SERVICE_CONTRACTS and
						// ALL_CONFIGURATION_ITEMS each fetch the full set with only a span and
						// keep the request name as the layout key.
						changes					= ChangeCollectionService.Get(changeSpan);
						bChangeFiltered			= true;
						strWindowTitle			= "Select A Change";
						_noResultsMessage		= NO_CHANGES_MSG;
						viwRelatedDocuments.RowClickParamsEnabled = true;
						viwRelatedDocuments.RowClick = "openCorrespondenceTemplatePreviewForChange";
						break;
					case "ALL_PURCHASES":
						purchases				= PurchaseCollectionService.Get(purchaseSpan);
						bPurchaseFiltered		= true;
						strWindowTitle			= "Select A Purchase";
						_noResultsMessage		= NO_PURCHASES_MSG;
						viwRelatedDocuments.RowClickParamsEnabled = true;
						viwRelatedDocuments.RowClick = "openCorrespondenceTemplatePreviewForPurchase";
						break;
					case "ALL_SERVICE_CONTRACTS":
						serviceContracts = ServiceContractCollectionService.Get(serviceContractSpan);
						bServiceContractFiltered = true;
						strWindowTitle = "Select A Service Contract";
						_noResultsMessage = NO_SERVICE_CONTRACTS_MSG;
						viwRelatedDocuments.RowClickParamsEnabled = true;
						viwRelatedDocuments.RowClick = "openCorrespondenceTemplatePreviewForServiceContract";
						break;
					case "ALL_INCIDENTS":
						proxy = new IncidentProxyService();
						// ALL_INCIDENTS strips HTML but skips FilterResults, so every returned row
						// stays visible and lblFiltered is left alone.
						ds = ((IncidentProxyService)proxy).GetAllIncidentsForCorrespondenceTemplatePreview();
						RemoveHtmlTagsFromDataSet(ds);
						strWindowTitle = "Select An Incident";
						_noResultsMessage = NO_INCIDENTS_MSG;
						viwRelatedDocuments.RowClickParamsEnabled = true;
						viwRelatedDocuments.RowClick = "openCorrespondenceTemplatePreview";
						break;
					case "RELATED_OPEN_CUSTOMER_INCIDENTS":
						// The customer is built from Key. The incident the list is built against
						// comes from the Incident parameter.
						customer	= new Customer(intKey);
						// Fills records with the baseline list and incidents with the
						// rights-filtered list. The incident branch after the switch compares the
						// two.
						GetUnrelatedIncidents(ref records, ref incidents, intIncident, incidentSpan, permissions, current, 
						IncidentStatusTypes.Open, customer);
						// HTML is stripped only from the rights-filtered list. The baseline in
						// records is never shown, so it is not touched.
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
							strWindowTitle	= "Open Incidents For Customer";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						// Selecting views add the selector column keyed on Identifier and swap the
						// Close panel for OK/Cancel. The ticked identifiers go back through
						// uxButton_Ok_Click.
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						// The customer, company, category and unscoped incident relate views all
						// share the RELATED_INCIDENTS layout.
						strView = "RELATED_INCIDENTS";
						break;
					case "RELATED_CLOSED_CUSTOMER_INCIDENTS":
						customer	= new Customer(intKey);
						// Closed relate views pass IncidentStatusTypes.Closed, and the helper
						// hands it to both of its fetches.
						GetUnrelatedIncidents(ref records, ref incidents, intIncident, incidentSpan, permissions, current, 
						IncidentStatusTypes.Closed, customer);
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
							strWindowTitle	= "Closed Incidents For Customer";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "RELATED_INCIDENTS";
						break;
					case "RELATED_ALL_CUSTOMER_INCIDENTS":
						customer	= new Customer(intKey);
						// Without a status argument the entity-only overload runs, which covers
						// every status.
						GetUnrelatedIncidents(ref records, ref incidents, intIncident, incidentSpan, permissions, current, customer);
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
							strWindowTitle	= "All Incidents For Customer";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "RELATED_INCIDENTS";
						break;
					case "RELATED_OPEN_COMPANY_INCIDENTS":
						// Company relate views pass a Company built from Key as the entity filter.
						company	= new Company(intKey);
						GetUnrelatedIncidents(ref records, ref incidents, intIncident, incidentSpan, permissions, current, 
						IncidentStatusTypes.Open, company);
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
							strWindowTitle	= "Open Incidents For Company";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "RELATED_INCIDENTS";
						break;
					case "RELATED_CLOSED_COMPANY_INCIDENTS":
						company	= new Company(intKey);
						GetUnrelatedIncidents(ref records, ref incidents, intIncident, incidentSpan, permissions, current, 
						IncidentStatusTypes.Closed, company);
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
							strWindowTitle	= "Closed Incidents For Company";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "RELATED_INCIDENTS";
						break;
					case "RELATED_ALL_CATEGORY_INCIDENTS":
						// Category relate views pass a Category built from Key.
						category	= new Category(intKey);
						GetUnrelatedIncidents(ref records, ref incidents, intIncident, incidentSpan, permissions, current, category);
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
							strWindowTitle	= "All Incidents For Category";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "RELATED_INCIDENTS";
						break;
					case "RELATED_OPEN_CATEGORY_INCIDENTS":
						category	= new Category(intKey);
						GetUnrelatedIncidents(ref records, ref incidents, intIncident, incidentSpan, permissions, current, 
							IncidentStatusTypes.Open, category);
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
							strWindowTitle	= "Open Incidents For Category";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "RELATED_INCIDENTS";
						break;
					case "RELATED_CLOSED_CATEGORY_INCIDENTS":
						category	= new Category(intKey);
						GetUnrelatedIncidents(ref records, ref incidents, intIncident, incidentSpan, permissions, current, 
							IncidentStatusTypes.Closed, category);
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
							strWindowTitle	= "Closed Incidents For Category";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "RELATED_INCIDENTS";
						break;
					case "RELATED_ALL_COMPANY_INCIDENTS":
						company	= new Company(intKey);
						GetUnrelatedIncidents(ref records, ref incidents, intIncident, incidentSpan, permissions, current, company);
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
							strWindowTitle	= "All Incidents For Company";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "RELATED_INCIDENTS";
						break;
					case "RELATED_OPEN_ALL_INCIDENTS":
						// Unscoped relate views pass only a status, so no entity filter is
						// applied.
						GetUnrelatedIncidents(ref records, ref incidents, intIncident, incidentSpan, permissions, current, IncidentStatusTypes.Open);
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
							strWindowTitle	= "Open Incidents";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "RELATED_INCIDENTS";
						break;
					case "RELATED_CLOSED_ALL_INCIDENTS":
						GetUnrelatedIncidents(ref records, ref incidents, intIncident, incidentSpan, permissions, current, IncidentStatusTypes.Closed);
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
							strWindowTitle	= "Closed Incidents";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "RELATED_INCIDENTS";
						break;
					case "RELATED_ALL_ALL_INCIDENTS":
						// RELATED_ALL_ALL_INCIDENTS uses the overload with neither status nor
						// entity.
						GetUnrelatedIncidents(ref records, ref incidents, intIncident, incidentSpan, permissions, current);
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
							strWindowTitle	= "All Incidents";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "RELATED_INCIDENTS";
						break;
					case "RELATE_MULTIPLE_INCIDENTS":
						// Same fetch as RELATED_ALL_ALL_INCIDENTS, but no selector column is added
						// and both button panels are hidden.
						GetUnrelatedIncidents(ref records, ref incidents, intIncident, incidentSpan, permissions, current);
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
						strWindowTitle	= "Relate Multiple Incidents";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						// Both button panels are hidden. Relating happens one row at a time
						// through the relateIncident row click.
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = false;
						// relateIncident is also the function uxButton_Ok_Click sends by default.
						// Here it is called from a single row click instead.
						viwRelatedDocuments.RowClick = "relateIncident";
						strView = "RELATE_MULTIPLE_INCIDENTS";
						break;
					case "RELATED_PROBLEM_OPEN_CATEGORY_INCIDENTS":
						category = new Category(intKey);
						// Problem views treat open as three OR-ed statuses: Open, Suspended and
						// Reopened. The customer and company relate views pass Open alone.
						GetUnassociatedIncidents(new Problem(intProblem), ref records, ref incidents, incidentSpan, permissions, current, 
							IncidentStatusTypes.Open | IncidentStatusTypes.Suspended | IncidentStatusTypes.Reopened, category);
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
							strWindowTitle	= "Open Incidents For Category";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						// Category-scoped work item views use WORKITEM_RELATE_INCIDENTS, which is
						// the layout without the category fields.
						strView = "WORKITEM_RELATE_INCIDENTS";
						break;
					case "RELATED_PROBLEM_CLOSED_ALL_INCIDENTS":
						// Views not limited to one category also load each incident's category and
						// its parent for the _WITH_CAT layout. The span is shared, so this affects
						// only the fetch that follows in this request.
						incidentSpan.Category.Entry.Load = true;
						incidentSpan.Category.Parent.Entry.Load = true;
						// Fetches closed incidents not yet associated with the problem named by
						// the Problem parameter, for any category.
						GetUnassociatedIncidents(new Problem(intProblem), ref records, ref incidents, incidentSpan, permissions, current, IncidentStatusTypes.Closed);
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
							strWindowTitle	= "Closed Incidents For All";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "WORKITEM_RELATE_INCIDENTS_WITH_CAT";
						break;
					case "RELATED_PROBLEM_CLOSED_CATEGORY_INCIDENTS":
						category = new Category(intKey);
						// Category-scoped views leave the category fields off the span, because
						// Key fixes the category.
						GetUnassociatedIncidents(new Problem(intProblem), ref records, ref incidents, incidentSpan, permissions, current, 
							IncidentStatusTypes.Closed, category);
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
							strWindowTitle	= "Closed Incidents For Category";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "WORKITEM_RELATE_INCIDENTS";
						break;
					case "RELATED_PROBLEM_OPEN_ALL_INCIDENTS":
						incidentSpan.Category.Entry.Load = true;
						incidentSpan.Category.Parent.Entry.Load = true;
						// The open variant for all categories loads category fields and passes the
						// three open statuses.
						GetUnassociatedIncidents(new Problem(intProblem), ref records, ref incidents, incidentSpan, permissions, current, IncidentStatusTypes.Open | IncidentStatusTypes.Suspended | IncidentStatusTypes.Reopened);
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
							strWindowTitle	= "Open Incidents";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "WORKITEM_RELATE_INCIDENTS_WITH_CAT";
						break;
					case "RELATED_PROBLEM_ALL_CATEGORY_INCIDENTS":
						category = new Category(intKey);
						// The all-status category view passes only the category.
						GetUnassociatedIncidents(new Problem(intProblem), ref records, ref incidents, incidentSpan, permissions, current, category);
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
							strWindowTitle	= "All Incidents For Category";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "WORKITEM_RELATE_INCIDENTS";
						break;
					case "RELATED_PROBLEM_ALL_ALL_INCIDENTS":
						incidentSpan.Category.Entry.Load = true;
						incidentSpan.Category.Parent.Entry.Load = true;
						// The overload with only the work item runs, with neither status nor
						// category.
						GetUnassociatedIncidents(new Problem(intProblem), ref records, ref incidents, incidentSpan, permissions, current);
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
							strWindowTitle	= "All Incidents";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "WORKITEM_RELATE_INCIDENTS_WITH_CAT";
						break;
					case "RELATED_CHANGE_ALL_ALL_INCIDENTS":
						incidentSpan.Category.Entry.Load = true;
						incidentSpan.Category.Parent.Entry.Load = true;
						// Change relate views build the work item from the Change parameter. Only
						// their category variants read Key.
						GetUnassociatedIncidents(new Change(intChange), ref records, ref incidents, incidentSpan, permissions, current);
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
						strWindowTitle	= "All Incidents";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "WORKITEM_RELATE_INCIDENTS_WITH_CAT";
						break;
					case "RELATED_CHANGE_ALL_CATEGORY_INCIDENTS":
						category = new Category(intKey);
						// Category variant for a change: Category from Key, all statuses.
						GetUnassociatedIncidents(new Change(intChange), ref records, ref incidents, incidentSpan, permissions, current, category);
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
						strWindowTitle	= "All Incidents For Category";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "WORKITEM_RELATE_INCIDENTS";
						break;
					case "RELATED_CHANGE_CLOSED_ALL_INCIDENTS":
						incidentSpan.Category.Entry.Load = true;
						incidentSpan.Category.Parent.Entry.Load = true;
						// Closed incidents for any category, not yet associated with the change.
						GetUnassociatedIncidents(new Change(intChange), ref records, ref incidents, incidentSpan, permissions, current, IncidentStatusTypes.Closed);
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
						strWindowTitle	= "Closed Incidents";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "WORKITEM_RELATE_INCIDENTS_WITH_CAT";
						break;
					case "RELATED_CHANGE_CLOSED_CATEGORY_INCIDENTS":
						category = new Category(intKey);
						GetUnassociatedIncidents(new Change(intChange), ref records, ref incidents, incidentSpan, permissions, current, 
							IncidentStatusTypes.Closed, category);
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
						strWindowTitle	= "Closed Incidents For Category";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "WORKITEM_RELATE_INCIDENTS";
						break;
					case "RELATED_CHANGE_OPEN_ALL_INCIDENTS":
						incidentSpan.Category.Entry.Load = true;
						incidentSpan.Category.Parent.Entry.Load = true;
						// For changes too, open incidents means Open, Suspended or Reopened.
						GetUnassociatedIncidents(new Change(intChange), ref records, ref incidents, incidentSpan, permissions, current, IncidentStatusTypes.Open | IncidentStatusTypes.Suspended | IncidentStatusTypes.Reopened);
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
						strWindowTitle	= "Open Incidents";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "WORKITEM_RELATE_INCIDENTS_WITH_CAT";
						break;
					case "RELATED_CHANGE_OPEN_CATEGORY_INCIDENTS":
						category = new Category(intKey);
						GetUnassociatedIncidents(new Change(intChange), ref records, ref incidents, incidentSpan, permissions, current, 
							IncidentStatusTypes.Open | IncidentStatusTypes.Suspended | IncidentStatusTypes.Reopened, category);
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
						strWindowTitle	= "Open Incidents For Category";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "WORKITEM_RELATE_INCIDENTS";
						break;
					case "CATEGORY_INCIDENTS_ALL":
						category = new Category(intKey);
						// Category incident views fetch with no role set or rep, and records stays
						// null, so an empty result always gets the plain message.
						incidents = IncidentCollectionService.GetByCategory(category, incidentSpan);
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
						strWindowTitle		= "All Incidents For Category";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.RowClick = "openIncident";
						// FIND_INCIDENTS is shared with the configuration item incident views.
						strView = "FIND_INCIDENTS";
						break;
					case "CATEGORY_INCIDENTS_OPEN":
						category = new Category(intKey);
						// Here too, open means Open, Suspended or Reopened.
						incidents = IncidentCollectionService.GetByCategory(category, incidentSpan, IncidentStatusTypes.Open | IncidentStatusTypes.Suspended | IncidentStatusTypes.Reopened);
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
						strWindowTitle		= "Open Incidents For Category";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.RowClick = "openIncident";
						strView = "FIND_INCIDENTS";
						break;
					case "CATEGORY_INCIDENTS_CLOSED":
						category = new Category(intKey);
						incidents = IncidentCollectionService.GetByCategory(category, incidentSpan, IncidentStatusTypes.Closed);
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
						strWindowTitle		= "Closed Incidents For Category";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.RowClick = "openIncident";
						strView = "FIND_INCIDENTS";
						break;
					case "CATEGORY_PROBLEMS_ALL":
						// The flag is set before the fetch. If the fetch throws, the finally block
						// runs and nothing is bound.
						bProblemFiltered = true;
						category = new Category(intKey);
						// Category problem views pass only the category, the span and, in the open
						// and closed variants, a status. They pass no role set or rep.
						problems = ProblemCollectionService.GetByCategory(category, problemSpan);
						strWindowTitle		= "All Problems For Category";
						_noResultsMessage	= NO_PROBLEMS_MSG;
						viwRelatedDocuments.RowClick = "openProblem";
						strView = "FIND_PROBLEMS";
						break;
					case "CATEGORY_PROBLEMS_OPEN":
						bProblemFiltered = true;
						category = new Category(intKey);
						problems = ProblemCollectionService.GetByCategory(category, problemSpan, ProblemStatusTypes.Open);
						strWindowTitle		= "Open Problems For Category";
						_noResultsMessage	= NO_PROBLEMS_MSG;
						viwRelatedDocuments.RowClick = "openProblem";
						strView = "FIND_PROBLEMS";
						break;
					case "CATEGORY_PROBLEMS_CLOSED":
						bProblemFiltered = true;
						category = new Category(intKey);
						problems = ProblemCollectionService.GetByCategory(category, problemSpan, ProblemStatusTypes.Closed);
						strWindowTitle		= "Closed Problems For Category";
						_noResultsMessage	= NO_PROBLEMS_MSG;
						viwRelatedDocuments.RowClick = "openProblem";
						strView = "FIND_PROBLEMS";
						break;
						
					case "CATEGORY_CHANGES_OPEN":
						bChangeFiltered = true;
						category = new Category(intKey);
						// Category change views also pass no role set or rep, and share the
						// FIND_CHANGES layout with the configuration item change views.
						changes = ChangeCollectionService.GetByCategory(category, changeSpan, ChangeStatusTypes.Open);
						strWindowTitle		= "Open Changes For Category";
						_noResultsMessage	= NO_CHANGES_MSG;
						viwRelatedDocuments.RowClick = "openChange";
						strView = "FIND_CHANGES";
						break;
					case "CATEGORY_CHANGES_CLOSED":
						bChangeFiltered = true;
						category = new Category(intKey);
						changes = ChangeCollectionService.GetByCategory(category, changeSpan, ChangeStatusTypes.Closed);
						strWindowTitle		= "Closed Changes For Category";
						_noResultsMessage	= NO_CHANGES_MSG;
						viwRelatedDocuments.RowClick = "openChange";
						strView = "FIND_CHANGES";
						break;
					case "CATEGORY_CHANGES_SUSPENDED":
						bChangeFiltered = true;
						category = new Category(intKey);
						// CATEGORY_CHANGES_SUSPENDED is the only category view that filters on the
						// suspended status.
						changes = ChangeCollectionService.GetByCategory(category, changeSpan, ChangeStatusTypes.Suspended);
						strWindowTitle		= "Suspended Changes For Category";
						_noResultsMessage	= NO_CHANGES_MSG;
						viwRelatedDocuments.RowClick = "openChange";
						strView = "FIND_CHANGES";
						break;
					case "CATEGORY_CHANGES_ALL":
						bChangeFiltered = true;
						category = new Category(intKey);
						// No status argument, so changes in every status are returned.
						changes = ChangeCollectionService.GetByCategory(category, changeSpan);
						strWindowTitle		= "All Changes For Category";
						_noResultsMessage	= NO_CHANGES_MSG;
						viwRelatedDocuments.RowClick = "openChange";
						strView = "FIND_CHANGES";
						break;
					case "RELATED_CHANGE_OPEN_ALL_CHANGES":
						bChangeFiltered = true;
						strWindowTitle		= "Open Changes";
						_noResultsMessage	= NO_CHANGES_MSG;
						// The _ALL_ views pass a Category with no key; the _CATEGORY_ views pass
						// one built from Key. These change lists are filtered with the change role
						// set.
						changes = ChangeCollectionService.GetUnrelatedChanges(new Change(intChange), new Category(), ChangeStatusTypes.Open, changeSpan, changePermissions, current);
						// Every change relate view adds the selector column. uxButton_Ok_Click
						// maps them to relateChange.
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "RELATED_CHANGES";
						break;
					case "RELATED_CHANGE_OPEN_CATEGORY_CHANGES":
						bChangeFiltered = true;
						strWindowTitle		= "Open Changes For Category";
						_noResultsMessage	= NO_CHANGES_MSG;
						// The category variant builds the Category from Key instead of passing one
						// with no key.
						changes = ChangeCollectionService.GetUnrelatedChanges(new Change(intChange), new Category(intKey), ChangeStatusTypes.Open, changeSpan, changePermissions, current);
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "RELATED_CHANGES";
						break;
					case "RELATED_CHANGE_CLOSED_ALL_CHANGES":
						bChangeFiltered = true;
						_noResultsMessage	= NO_CHANGES_MSG;
						strWindowTitle		= "Closed Changes";
						changes = ChangeCollectionService.GetUnrelatedChanges(new Change(intChange), new Category(), ChangeStatusTypes.Closed, changeSpan, changePermissions, current);
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "RELATED_CHANGES";
						break;
					case "RELATED_CHANGE_CLOSED_CATEGORY_CHANGES":
						bChangeFiltered = true;
						_noResultsMessage	= NO_CHANGES_MSG;
						strWindowTitle		= "Closed Changes For Category";
						changes = ChangeCollectionService.GetUnrelatedChanges(new Change(intChange), new Category(intKey), ChangeStatusTypes.Closed, changeSpan, changePermissions, current);
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "RELATED_CHANGES";
						break;
					case "RELATED_CHANGE_ALL_ALL_CHANGES":
						bChangeFiltered = true;
						_noResultsMessage	= NO_CHANGES_MSG;
						// AllValues covers every status, unlike the Open and Closed variants.
						changes = ChangeCollectionService.GetUnrelatedChanges(new Change(intChange), new Category(), ChangeStatusTypes.AllValues, changeSpan, changePermissions, current);
						strWindowTitle		= "All Changes";
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "RELATED_CHANGES";
						break;
					case "RELATED_CHANGE_ALL_CATEGORY_CHANGES":
						bChangeFiltered = true;
						strWindowTitle		= "All Changes For Category";
						changes = ChangeCollectionService.GetUnrelatedChanges(new Change(intChange), new Category(intKey), ChangeStatusTypes.AllValues, changeSpan, changePermissions, current);
						_noResultsMessage	= NO_CHANGES_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "RELATED_CHANGES";
						break;
					case "PROBLEM_ASSOCIATE_CHANGE":
						bChangeFiltered = true;
						strWindowTitle		= "All Changes";
						// Changes not yet associated with the problem named by the Problem
						// parameter, filtered with the change role set.
						changes = ChangeCollectionService.GetUnassociatedChanges(new Problem(intProblem), changeSpan, changePermissions, current);
						_noResultsMessage	= NO_CHANGES_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "RELATED_CHANGES";
						break;
					case "PURCHASE_ASSOCIATE_CHANGE":
						bChangeFiltered = true;
						strWindowTitle		= "All Changes";
						// The purchase variant builds a Purchase from the Purchase parameter.
						changes = ChangeCollectionService.GetUnassociatedChanges(new Purchase(intPurchase), changeSpan, changePermissions, current);
						_noResultsMessage	= NO_CHANGES_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "RELATED_CHANGES";
						break;
					case "PROBLEM_ASSOCIATE_PURCHASE":
						bPurchaseFiltered	= true;
						strWindowTitle		= "All Purchases";
						// The purchase services receive the purchase role set but no rep.
						purchases = PurchaseCollectionService.GetUnassociatedPurchases(new Problem(intProblem), purchaseSpan, purchasePermissions);
						_noResultsMessage	= NO_PURCHASES_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						// RELATED_PURCHASES is shared by the three purchase associate views, which
						// uxButton_Ok_Click maps to associatePurchase.
						strView = "RELATED_PURCHASES";
						break;
					case "CHANGE_ASSOCIATE_PURCHASE":
						bPurchaseFiltered	= true;
						strWindowTitle		= "All Purchases";
						purchases = PurchaseCollectionService.GetUnassociatedPurchases(new Change(intChange), purchaseSpan, purchasePermissions);
						_noResultsMessage	= NO_PURCHASES_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "RELATED_PURCHASES";
						break;
					case "INCIDENT_ASSOCIATE_PURCHASE":
						bPurchaseFiltered	= true;
						strWindowTitle		= "All Purchases";
						purchases = PurchaseCollectionService.GetUnassociatedPurchases(new Incident(intIncident), purchaseSpan, purchasePermissions);
						_noResultsMessage	= NO_PURCHASES_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "RELATED_PURCHASES";
						break;
					case "RELATED_PURCHASE_ALL_ALL_INCIDENTS":
						incidentSpan.Category.Entry.Load = true;
						incidentSpan.Category.Parent.Entry.Load = true;
						// The only purchase incident view. It loads the category fields for the
						// _WITH_CAT layout.
						GetUnassociatedIncidents(new Purchase(intPurchase), ref records, ref incidents, incidentSpan, permissions, current);
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
							strWindowTitle	= "All Incidents";
						_noResultsMessage	= NO_INCIDENTS_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "WORKITEM_RELATE_INCIDENTS_WITH_CAT";
						break;
					case "CHANGE_ASSOCIATE_PROBLEM":
						// changePermissions is replaced with the problem role set before the call,
						// so this problem query is filtered by problem rights. Nothing after this
						// case reads changePermissions.
						changePermissions	= GetProblemPermissions();
						problems = ProblemCollectionService.GetUnassociatedProblemsForWorkItemForEntity(new Change(intChange), null as Category, problemSpan, changePermissions, current, ProblemStatusTypes.Open | ProblemStatusTypes.Closed);
						bProblemFiltered = true;
						strWindowTitle = "All Problems";
						_noResultsMessage = NO_PROBLEMS_MSG;
						viwRelatedDocuments.RowClickParamsEnabled = true;
						// ReturnProblemToChange runs on a single row click, so this view adds no
						// selector column and keeps the Close panel.
						viwRelatedDocuments.RowClick = "ReturnProblemToChange";
						strView = "ALL_PROBLEMS";
						break;
					case "PURCHASE_ASSOCIATE_PROBLEM":
						problemPermissions = GetProblemPermissions();
						// This problem view adds the selector column and maps to associateProblem
						// in uxButton_Ok_Click. It sets no RowClick.
						problems				= ProblemCollectionService.GetUnassociatedProblemsForWorkItemForEntity(new Purchase(intPurchase), null as Category, problemSpan, problemPermissions, current, ProblemStatusTypes.Open | ProblemStatusTypes.Closed);
						bProblemFiltered		= true;
						strWindowTitle			= "All Problems";
						_noResultsMessage		= NO_PROBLEMS_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						// ALL_PROBLEMS_NO_LINK is used only by this view.
						strView = "ALL_PROBLEMS_NO_LINK";
						break;
					case "INCIDENT_ASSOCIATE_CHANGE":
						bChangeFiltered = true;
						strWindowTitle		= "All Changes";
						// The incident associate change view reads the Incident parameter and the
						// change role set.
						changes = ChangeCollectionService.GetUnassociatedChanges(new Incident(intIncident), changeSpan, changePermissions, current);
						_noResultsMessage	= NO_CHANGES_MSG;
						viwRelatedDocuments.Columns.Add(rscRelate);
						uxPanel_Close.Visible = false;
						uxPanel_OkCancel.Visible = true;
						strView = "RELATED_CHANGES";
						break;
					case "ALL_CUSTOMER_CHANGES":
						bChangeFiltered = true;
						_noResultsMessage = NO_CHANGES_MSG;
						viwRelatedDocuments.RowClick = "openChange";
						strView = "ALL_CHANGES";
						strWindowTitle = "View All Changes";
						// Change lookups take the Key as text for every lookup kind, customer
						// included. The incident customer views pass intKey instead.
						changes = ChangeCollectionService.FindChangesForLookup(changeSpan, ChangeStatusTypes.AllValues, changePermissions, current, CustomerLookupKey.BY_CUSTOMER, strKey);
						break;
					case "OPEN_CUSTOMER_CHANGES":
						bChangeFiltered = true;
						_noResultsMessage = NO_CHANGES_MSG;
						viwRelatedDocuments.RowClick = "openChange";
						strView = "ALL_CHANGES";
						strWindowTitle = "View Open Changes";
						// For changes, open means Open, Suspended or Scheduled, which differs from
						// the incident views.
						changes = ChangeCollectionService.FindChangesForLookup(changeSpan, ChangeStatusTypes.Open | ChangeStatusTypes.Suspended | ChangeStatusTypes.Scheduled, changePermissions, current, CustomerLookupKey.BY_CUSTOMER, strKey);
						break;
					case "CLOSED_CUSTOMER_CHANGES":
						bChangeFiltered = true;
						_noResultsMessage = NO_CHANGES_MSG;
						viwRelatedDocuments.RowClick = "openChange";
						strView = "ALL_CHANGES";
						strWindowTitle		= "View Closed Changes";
						changes = ChangeCollectionService.FindChangesForLookup(changeSpan, ChangeStatusTypes.Closed, changePermissions, current, CustomerLookupKey.BY_CUSTOMER, strKey);
						break;
					case "ALL_CUST_CHANGES_BY_COMPANY":
						bChangeFiltered = true;
						_noResultsMessage = NO_CHANGES_MSG;
						viwRelatedDocuments.RowClick = "openChange";
						strView = "ALL_CHANGES";
						strWindowTitle			= "View All Changes for Company";
						if (strDisplayValue != null && strDisplayValue.Length > 0)
						{
							strWindowTitle += " - " + strDisplayValue;
						}
						
						// Company change lookup. DisplayValue only changes the title, not the
						// query.
						changes = ChangeCollectionService.FindChangesForLookup(changeSpan, ChangeStatusTypes.AllValues, changePermissions, current, CustomerLookupKey.BY_COMPANY, strKey);
						break;
					case "ALL_CUST_CHANGES_BY_DEPT":
						bChangeFiltered = true;
						_noResultsMessage = NO_CHANGES_MSG;
						viwRelatedDocuments.RowClick = "openChange";
						strView = "ALL_CHANGES";
						// The title includes the raw Key text, which is encoded when it is
						// assigned.
						strWindowTitle			= "View All Changes for Department - " + strKey;
						changes = ChangeCollectionService.FindChangesForLookup(changeSpan, ChangeStatusTypes.AllValues, changePermissions, current, CustomerLookupKey.BY_DEPARTMENT, strKey);
						break;
						
					case "ALL_CUST_CHANGES_BY_LOC":
						bChangeFiltered = true;
						_noResultsMessage = NO_CHANGES_MSG;
						viwRelatedDocuments.RowClick = "openChange";
						strView = "ALL_CHANGES";
						strWindowTitle			= "View All Changes for Location - " + strKey;
						// Location change lookup, with every status, passing Key as text.
						changes = ChangeCollectionService.FindChangesForLookup(changeSpan, ChangeStatusTypes.AllValues, changePermissions, current, CustomerLookupKey.BY_LOCATION, strKey);
						break;
					case "OPEN_CUST_CHANGES_BY_COMPANY":
						bChangeFiltered = true;
						_noResultsMessage = NO_CHANGES_MSG;
						viwRelatedDocuments.RowClick = "openChange";
						strView = "ALL_CHANGES";
						strWindowTitle			= "View Open Changes for Company";
						if (strDisplayValue != null && strDisplayValue.Length > 0)
						{
							strWindowTitle += " - " + strDisplayValue;
						}
						// Open changes by company use the same three OR-ed statuses as
						// OPEN_CUSTOMER_CHANGES.
						changes = ChangeCollectionService.FindChangesForLookup(changeSpan, ChangeStatusTypes.Open | ChangeStatusTypes.Suspended | ChangeStatusTypes.Scheduled, changePermissions, current, CustomerLookupKey.BY_COMPANY, strKey);
						break;
					case "OPEN_CUST_CHANGES_BY_DEPT":
						bChangeFiltered = true;
						_noResultsMessage = NO_CHANGES_MSG;
						viwRelatedDocuments.RowClick = "openChange";
						strView = "ALL_CHANGES";
						strWindowTitle			= "View Open Changes for Department - " + strKey;
						changes = ChangeCollectionService.FindChangesForLookup(changeSpan, ChangeStatusTypes.Open | ChangeStatusTypes.Suspended | ChangeStatusTypes.Scheduled, changePermissions, current, CustomerLookupKey.BY_DEPARTMENT, strKey);
						break;
					case "OPEN_CUST_CHANGES_BY_LOC":
						bChangeFiltered = true;
						_noResultsMessage = NO_CHANGES_MSG;
						viwRelatedDocuments.RowClick = "openChange";
						strView = "ALL_CHANGES";
						strWindowTitle			= "View Open Changes for Location - " + strKey;
						changes = ChangeCollectionService.FindChangesForLookup(changeSpan, ChangeStatusTypes.Open | ChangeStatusTypes.Suspended | ChangeStatusTypes.Scheduled, changePermissions, current, CustomerLookupKey.BY_LOCATION, strKey);
						break;
					case "CLOSED_CUST_CHANGES_BY_COMPANY":
						bChangeFiltered = true;
						_noResultsMessage = NO_CHANGES_MSG;
						viwRelatedDocuments.RowClick = "openChange";
						strView = "ALL_CHANGES";
						strWindowTitle			= "View Closed Changes for Company";
						if (strDisplayValue != null && strDisplayValue.Length > 0)
						{
							strWindowTitle += " - " + strDisplayValue;
						}
						// Closed changes by company pass only the Closed status.
						changes = ChangeCollectionService.FindChangesForLookup(changeSpan, ChangeStatusTypes.Closed, changePermissions, current, CustomerLookupKey.BY_COMPANY, strKey);
						break;
					case "CLOSED_CUST_CHANGES_BY_DEPT":
						bChangeFiltered = true;
						_noResultsMessage = NO_CHANGES_MSG;
						viwRelatedDocuments.RowClick = "openChange";
						strView = "ALL_CHANGES";
						strWindowTitle			= "View Closed Changes for Department - " + strKey;
						changes = ChangeCollectionService.FindChangesForLookup(changeSpan, ChangeStatusTypes.Closed, changePermissions, current, CustomerLookupKey.BY_DEPARTMENT, strKey);
						break;
					case "CLOSED_CUST_CHANGES_BY_LOC":
						bChangeFiltered = true;
						_noResultsMessage = NO_CHANGES_MSG;
						viwRelatedDocuments.RowClick = "openChange";
						strView = "ALL_CHANGES";
						strWindowTitle			= "View Closed Changes for Location - " + strKey;
						changes = ChangeCollectionService.FindChangesForLookup(changeSpan, ChangeStatusTypes.Closed, changePermissions, current, CustomerLookupKey.BY_LOCATION, strKey);
						break;
					case "CONFIGURATION_ITEMS_ASSOCIATED_OPEN_CHANGES":
						_noResultsMessage = NO_CHANGES_MSG;
						strWindowTitle = "Open Changes for Configuration Item";
						viwRelatedDocuments.RowClick = "openChange";
						strView = "FIND_CHANGES";
						bChangeFiltered = true;
						// Configuration item views take the item id from Key and use the change
						// role set with the current rep.
						changes = ChangeCollectionService.GetChangesForConfigurationItems(new ConfigurationItem(intKey), changeSpan, ChangeStatusTypes.Open, changePermissions, current);
						break;
					case "CONFIGURATION_ITEMS_ASSOCIATED_CLOSED_CHANGES":
						_noResultsMessage = NO_CHANGES_MSG;
						strWindowTitle = "Closed Changes for Configuration Item";
						viwRelatedDocuments.RowClick = "openChange";
						strView = "FIND_CHANGES";
						bChangeFiltered = true;
						changes = ChangeCollectionService.GetChangesForConfigurationItems(new ConfigurationItem(intKey), changeSpan, ChangeStatusTypes.Closed, changePermissions, current);
						break;
					case "CONFIGURATION_ITEMS_ASSOCIATED_ALL_CHANGES":
						_noResultsMessage = NO_CHANGES_MSG;
						strWindowTitle = "All Changes for Configuration Item";
						viwRelatedDocuments.RowClick = "openChange";
						strView = "FIND_CHANGES";
						bChangeFiltered = true;
						changes = ChangeCollectionService.GetChangesForConfigurationItems(new ConfigurationItem(intKey), changeSpan, ChangeStatusTypes.AllValues, changePermissions, current);
						break;
					case "CONFIGURATION_ITEMS_ASSOCIATED_OPEN_INCIDENTS":
						_noResultsMessage = NO_INCIDENTS_MSG;
						strWindowTitle = "Open Incidents for Configuration Item";
						viwRelatedDocuments.RowClick = "openIncident";
						strView = "FIND_INCIDENTS";
						// These views set incidents directly and leave records null. An empty
						// result therefore always gets the plain no-results message, never the
						// permission one.
						incidents = IncidentCollectionService.GetIncidentsForConfigurationItems(new ConfigurationItem(intKey), incidentSpan, IncidentStatusTypes.Open, permissions, current);
						// HTML is stripped before the empty check. An empty collection passes
						// through the loop unchanged.
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
						break;
					case "CONFIGURATION_ITEMS_ASSOCIATED_CLOSED_INCIDENTS":
						_noResultsMessage = NO_INCIDENTS_MSG;
						strWindowTitle = "Closed Incidents for Configuration Item";
						viwRelatedDocuments.RowClick = "openIncident";
						strView = "FIND_INCIDENTS";
						incidents = IncidentCollectionService.GetIncidentsForConfigurationItems(new ConfigurationItem(intKey), incidentSpan, IncidentStatusTypes.Closed, permissions, current);
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
						break;
					case "CONFIGURATION_ITEMS_ASSOCIATED_ALL_INCIDENTS":
						_noResultsMessage = NO_INCIDENTS_MSG;
						strWindowTitle = "All Incidents for Configuration Item";
						viwRelatedDocuments.RowClick = "openIncident";
						strView = "FIND_INCIDENTS";
						// All five incident statuses are OR-ed explicitly here rather than passed
						// as one value.
						incidents = IncidentCollectionService.GetIncidentsForConfigurationItems(new ConfigurationItem(intKey), incidentSpan, IncidentStatusTypes.Open | IncidentStatusTypes.Closed | IncidentStatusTypes.Suspended | IncidentStatusTypes.Reopened | IncidentStatusTypes.Scheduled, permissions, current);
						RemoveHtmlTagsFromIncidentCollection(ref incidents);
						break;
					case "CONFIGURATION_ITEMS_ASSOCIATED_OPEN_PROBLEMS":
						_noResultsMessage = NO_PROBLEMS_MSG;
						strWindowTitle = "Open Problems for Configuration Item";
						viwRelatedDocuments.RowClick = "openProblem";
						strView = "FIND_PROBLEMS";
						bProblemFiltered = true;
						// The configuration item problem views are the only browse views that pass
						// problemPermissions.
						problems = ProblemCollectionService.GetProblemsForConfigurationItems(new ConfigurationItem(intKey), problemSpan, ProblemStatusTypes.Open, problemPermissions, current);
						break;
					case "CONFIGURATION_ITEMS_ASSOCIATED_CLOSED_PROBLEMS":
						_noResultsMessage = NO_PROBLEMS_MSG;
						strWindowTitle = "Closed Problems for Configuration Item";
						viwRelatedDocuments.RowClick = "openProblem";
						strView = "FIND_PROBLEMS";
						bProblemFiltered = true;
						problems = ProblemCollectionService.GetProblemsForConfigurationItems(new ConfigurationItem(intKey), problemSpan, ProblemStatusTypes.Closed, problemPermissions, current);
						break;
					case "CONFIGURATION_ITEMS_ASSOCIATED_ALL_PROBLEMS":
						_noResultsMessage = NO_PROBLEMS_MSG;
						strWindowTitle = "All Problems for Configuration Item";
						viwRelatedDocuments.RowClick = "openProblem";
						strView = "FIND_PROBLEMS";
						bProblemFiltered = true;
						problems = ProblemCollectionService.GetProblemsForConfigurationItems(new ConfigurationItem(intKey), problemSpan, ProblemStatusTypes.Open | ProblemStatusTypes.Closed, problemPermissions, current);
						break;
					
					case "ALL_CONFIGURATION_ITEMS":
						// Configuration items come with only name and type name loaded. The row
						// click opens the template preview for the chosen item.
						configurationItems = ConfigurationItemCollectionService.Get(configurationItemSpan);
						bConfigurationItemFiltered = true;
						strWindowTitle = "Select A Configuration Item";
						_noResultsMessage = NO_CONFIGURATION_ITEMS_MSG;
						viwRelatedDocuments.RowClickParamsEnabled = true;
						viwRelatedDocuments.RowClick = "openCorrespondenceTemplatePreviewForConfigurationItem";
						break;
				}
				// A DataSet takes precedence over every flag. The grid is bound even when the view
				// is empty, after the closing script has been registered.
				if (ds != null)
				{
					// lblFiltered.Visible, set by FilterResults, tells "nothing there" from
					// "everything hidden by rights".
					if (ds.Tables[0].DefaultView.Count == 0 && !lblFiltered.Visible)
					{
						// Every branch registers under the same key "noResultsJS" for this page
						// type, and at most one of them runs per request.
						Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "noResultsJS", "<script language=\"JavaScript\">alert('" + _noResultsMessage + "');self.close();</script>");
					}
					else if (ds.Tables[0].DefaultView.Count == 0 && lblFiltered.Visible)
					{
						// DefaultView.Count counts only rows that pass the RowFilter set by
						// FilterResults, while Rows.Count counts all of them, so these checks use
						// the view. In the C# text, \\n puts a backslash-n into the script, which
						// JavaScript turns into a line break in the alert.
						Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "noResultsJS", "<script language=\"JavaScript\">alert('No documents found that your\\npermission level allows you to view.');self.close();</script>");
					}
					viwRelatedDocuments.ViewKey = strView;
					viwRelatedDocuments.DataSource = ds;
					viwRelatedDocuments.DataBind();
				}
				else if (bAssetFiltered)
				{
					// The asset branch and the collection branches after it bind only when Count
					// is above 0. Unlike the DataSet branch, they never show the permission
					// message.
					if (assets.Count == 0)
					{
						Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "noResultsJS", "<script language=\"JavaScript\">alert('" + _noResultsMessage + "');self.close();</script>");
					}
					else
					{
						viwRelatedDocuments.ViewKey = strView;
						viwRelatedDocuments.DataSource = assets;
						viwRelatedDocuments.DataBind();
					}

				}
				else if (bKBEntryFiltered)
				{
					if (entries.Count == 0)
					{
						Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "noResultsJS", "<script language=\"JavaScript\">alert('" + _noResultsMessage + "');self.close();</script>");
					}
					else
					{
						viwRelatedDocuments.ViewKey = strView;

						// Strips HTML from Problem and Resolution on the loaded entities so the
						// grid shows plain text. Nothing here saves the entities.
						foreach (KnowledgeEntry entry in entries)
						{
							// HtmlUtility.RemoveHtmlFromText is given Page.Server for each field.
							// The change exists only on these loaded entities.
							entry.Problem = HtmlUtility.RemoveHtmlFromText(entry.Problem, Page.Server);
							entry.Resolution = HtmlUtility.RemoveHtmlFromText(entry.Resolution, Page.Server);
						}

						viwRelatedDocuments.DataSource = entries;
						viwRelatedDocuments.DataBind();
					}

				}
				else if (bProblemFiltered)
				{
					// An empty problem list alerts with the message its case chose and binds
					// nothing.
					if (problems.Count == 0)
					{
						Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "noResultsJS", "<script language=\"JavaScript\">alert('" + _noResultsMessage + "');self.close();</script>");
					}
					else
					{
						viwRelatedDocuments.ViewKey = strView;
						viwRelatedDocuments.DataSource = problems;
						viwRelatedDocuments.DataBind();
					}

				}
				else if (bChangeFiltered)
				{
					// Same pattern for changes, whichever change case filled the list.
					if (changes.Count == 0)
					{
						Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "noResultsJS", "<script language=\"JavaScript\">alert('" + _noResultsMessage + "');self.close();</script>");
					}
					else
					{
						viwRelatedDocuments.ViewKey = strView;
						viwRelatedDocuments.DataSource = changes;
						viwRelatedDocuments.DataBind();
					}

				}
				else if (bPurchaseFiltered)
				{
					// Same pattern for the purchase views.
					if (purchases.Count == 0)
					{
						Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "noResultsJS", "<script language=\"JavaScript\">alert('" + _noResultsMessage + "');self.close();</script>");
					}
					else
					{
						viwRelatedDocuments.ViewKey = strView;
						viwRelatedDocuments.DataSource = purchases;
						viwRelatedDocuments.DataBind();
					}

				}
                else if (bServiceContractFiltered)
                {
                    // Same pattern for service contracts.
                    if (serviceContracts.Count == 0)
                    {
                        Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "noResultsJS", "<script language=\"JavaScript\">alert('" + _noResultsMessage + "');self.close();</script>");
                    }
                    else
                    {
                        viwRelatedDocuments.ViewKey = strView;
                        viwRelatedDocuments.DataSource = serviceContracts;
                        viwRelatedDocuments.DataBind();
                    }

                }
                else if (bConfigurationItemFiltered)
				{
					if (configurationItems.Count == 0)
					{
						// This overload adds the script tags itself (last argument true); the
						// other branches put the tags inside the string.
						Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "noResultsJS", "alert('" + _noResultsMessage + "');self.close();", true);
					}
					else
					{
						viwRelatedDocuments.ViewKey = strView;
						viwRelatedDocuments.DataSource = configurationItems;
						viwRelatedDocuments.DataBind();
					}

				}
				else if (bCorrespondenceFiltered)
				{
					// CORRESPONDENCE_CONFIGURATION_ITEM with no associated items arrives here with
					// its empty collection and closes the window.
					if (correspondence.Count == 0)
					{
						Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "noResultsJS", "<script language=\"JavaScript\">alert('" + _noResultsMessage + "');self.close();</script>");
					}
					else
					{
						viwRelatedDocuments.ViewKey = strView;
						viwRelatedDocuments.DataSource = correspondence;
						viwRelatedDocuments.DataBind();
					}

				}
				else if (dt != null && dt.Rows.Count >0 )
				{
					// A dt with zero rows skips this branch and falls to the incident branch
					// below, where both incident collections are null, so UNAFFECTED_WORKITEMS
					// with no rows gets the plain no-results alert.
					viwRelatedDocuments.ViewKey = strView;
					viwRelatedDocuments.DataSource = dt;
					viwRelatedDocuments.DataBind();
				}
				else
				{
					// if the count of incidents is less than the count of all incidents, something was removed
					if (incidents != null && records != null && incidents.Count < records.Count) 
						noResultsFiltered = true;
					else if (incidents == null && records != null)
					{
						noResultsFiltered = true;  // Incidents are null because all items have been filtered out, so display custom message.
					}

					// Worked cases: 10 baseline records and 0 visible incidents gives the
					// permission message. 0 records and 0 incidents gives _noResultsMessage. 10
					// records and 7 incidents binds the 7, and the filtered flag is not used.
					if (incidents == null || incidents.Count == 0)
					{
						// An unknown View also reaches this point with every source null and no
						// message set, so it alerts and closes like an empty view.
						if ( ! noResultsFiltered)
						{
							Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "noResultsJS", "<script language=\"JavaScript\">alert('" + _noResultsMessage + "');self.close();</script>");
						}
						else
						{
							Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "noResultsJS", "<script language=\"JavaScript\">alert('No documents found that your\\npermission level allows you to view.');self.close();</script>");
						}
					}
					else
					{
						// Only the rights-filtered incidents are bound. records is used only for
						// its count.
						viwRelatedDocuments.ViewKey	= strView;
						viwRelatedDocuments.DataSource		= incidents;
						viwRelatedDocuments.DataBind();
					}
				}
				
				// The title can hold Key or DisplayValue from the query string, so both literals
				// get the HTML-encoded text.
				ltlDialogTitle.Text = Server.HtmlEncode(strWindowTitle);
				ltlWindowTitle.Text = Server.HtmlEncode(strWindowTitle);
			}
			finally
			{
				// Disposes the DataSet proxy even when a fetch or bind throws. Only DataSet views
				// set proxy.
				if(proxy != null)
				{
					// Dispose is called through the DataProxyService reference, whatever subclass
					// the case created.
					proxy.Dispose();
				}
			}
			
		}
		/// <summary>
		/// OK handler for the views that add the selector column. It joins the ticked identifiers
		/// with commas and passes them to the opener function that matches the View. Example:
		/// ticking 12, 15 and 40 gives "12,15,40"; ticking none gives "".
		/// </summary>
		protected void uxButton_Ok_Click(object sender, EventArgs e)
		{
			// Built by appending "id," for each tick and then trimming the last comma.
			String strResults = string.Empty;
			RowSelectorColumn rsc;

			// FindColumn looks the selector column up in the grid Page_Load rebuilt. It is there
			// only for views whose case added rscRelate.
			rsc = RowSelectorColumn.FindColumn(viwRelatedDocuments);
			// With no rows nothing can be ticked. strResults stays empty, and the script below
			// still runs with ''.
			if (viwRelatedDocuments.Items.Count > 0)
			{
				// The loop variable is named strIncident but holds whatever identifier the
				// selector column returns, including change, purchase and problem ones.
				foreach(string strIncident in rsc.SelectedIdentifiers)
				{
					strResults = strResults + string.Format("{0},", strIncident);
				}
			}
			
			if (strResults.Length > 0)
			{
				// Drops the comma after the last identifier: "12,15," becomes "12,15".
				strResults = strResults.Remove(strResults.Length - 1, 1);
			}

			// This reads the View query value, not the layout key Page_Load maps it to, so these
			// case labels must be request view names. The default sends relateIncident for all the
			// incident-selecting views.
			string strView = Request.QueryString["View"];
			// A null View also falls to the default, since a switch on a null string matches no
			// case label.
			switch (strView)
			{
				case "RELATED_CHANGE_OPEN_ALL_CHANGES":
				case "RELATED_CHANGE_OPEN_CATEGORY_CHANGES":
				case "RELATED_CHANGE_CLOSED_ALL_CHANGES":
				case "RELATED_CHANGE_CLOSED_CATEGORY_CHANGES":
				case "RELATED_CHANGE_ALL_ALL_CHANGES":
				case "RELATED_CHANGE_ALL_CATEGORY_CHANGES":
				case "PROBLEM_ASSOCIATE_CHANGE":
				case "INCIDENT_ASSOCIATE_CHANGE":
				case "PURCHASE_ASSOCIATE_CHANGE":
					// The last argument true makes ASP.NET wrap the call in script tags. The list
					// sits inside single quotes, so "12,15" gives relateChange('12,15');.
					Page.ClientScript.RegisterClientScriptBlock(GetType(), "relate", "relateChange('" + strResults + "');", true);
					break;

				case "PROBLEM_ASSOCIATE_PURCHASE":
				case "CHANGE_ASSOCIATE_PURCHASE":
				case "INCIDENT_ASSOCIATE_PURCHASE":
					// The purchase views use the key "associate". Only one branch runs, so keys
					// never clash within a request.
					Page.ClientScript.RegisterClientScriptBlock(GetType(), "associate", "associatePurchase('" + strResults + "');", true);
					break;

				case "PURCHASE_ASSOCIATE_PROBLEM":
					// PURCHASE_ASSOCIATE_PROBLEM is the only view that sends associateProblem.
					Page.ClientScript.RegisterClientScriptBlock(GetType(), "associate", "associateProblem('" + strResults + "');", true);
					break;
	
				default:
					// The default covers every incident relate view, and also any View not listed
					// above.
					Page.ClientScript.RegisterClientScriptBlock(GetType(), "relate", "relateIncident('" + strResults + "');", true);
					break;
			}
		}
		#endregion

		#region "Preparation functions"

		/// <summary>
		/// Strips HTML from the PROBLEM column of every row in the first table, whatever row filter
		/// is set. Every DataSet view that calls this must return that column.
		/// </summary>
		private void RemoveHtmlTagsFromDataSet(DataSet ds)
		{
			// Needs at least one table. It loops by index over every row of the first table.
			for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
			{
				DataRow dr = ds.Tables[0].Rows[i];
				dr.BeginEdit();
				// The cell is read through ToString and written back as the stripped text.
				dr["PROBLEM"] = HtmlUtility.RemoveHtmlFromText(dr["PROBLEM"].ToString(), Page.Server);
				dr.EndEdit();
			}
		}

		private void RemoveHtmlTagsFromIncidentCollection(ref IncidentCollection incidents)
		{
			for (int i = 0; i < incidents.Count; i++)
			{
				// Overwrites IssueDescription in place on each loaded incident. Nothing here saves
				// the incidents.
				incidents[i].IssueDescription = HtmlUtility.RemoveHtmlFromText(incidents[i].IssueDescription, Page.Server);
			}
		}

		/// <summary>
		/// Each overload makes two fetches. The first uses only the IncidentView role and an empty
		/// load span; its result, allIncidents, is kept only for its count. The second uses the
		/// caller's roles and span and gives the list that is shown. Page_Load compares the two
		/// counts to tell a list that is empty from one that the user's rights emptied. Status and
		/// entity filters go to both calls alike, so the counts compare like with like.
		/// </summary>
		private void GetUnrelatedIncidents(ref IncidentCollection allIncidents, ref IncidentCollection incidents, int intIncident, IncidentLoadSpan loadSpan, AuthorizationRoles roles, SupportRepresentative rep)
		{
			// Builds a fresh role set holding only Incident_View_All for the baseline fetch.
			AuthorizationRoles		role = new AuthorizationRoles();
			role.Add(PermissionRoleTypes.Incident_View_All);
			// The baseline uses a load span with nothing loaded, since only its count is read.
			allIncidents			= IncidentCollectionService.GetUnrelatedIncidents(intIncident, new IncidentLoadSpan(false), role, rep);
			// The list that is shown uses the caller's span and roles.
			incidents				= IncidentCollectionService.GetUnrelatedIncidents(intIncident, loadSpan, roles, rep);
		}

		private void GetUnrelatedIncidents(ref IncidentCollection allIncidents, ref IncidentCollection incidents, int intIncident, IncidentLoadSpan loadSpan, AuthorizationRoles roles, SupportRepresentative rep, IncidentStatusTypes types)
		{
			AuthorizationRoles		role = new AuthorizationRoles();
			role.Add(PermissionRoleTypes.Incident_View_All);
			// Both calls receive the same status filter.
			allIncidents			= IncidentCollectionService.GetUnrelatedIncidents(intIncident, new IncidentLoadSpan(false), role, rep, types);
			incidents				= IncidentCollectionService.GetUnrelatedIncidents(intIncident, loadSpan, roles, rep, types);
		}

		private void GetUnrelatedIncidents(ref IncidentCollection allIncidents, ref IncidentCollection incidents, int intIncident, IncidentLoadSpan loadSpan, AuthorizationRoles roles, SupportRepresentative rep, EntityBase entity)
		{
			AuthorizationRoles		role = new AuthorizationRoles();
			role.Add(PermissionRoleTypes.Incident_View_All);
			// Both calls receive the same entity filter: a customer, company or category.
			allIncidents			= IncidentCollectionService.GetUnrelatedIncidents(intIncident, new IncidentLoadSpan(false), role, rep, entity);
			incidents				= IncidentCollectionService.GetUnrelatedIncidents(intIncident, loadSpan, roles, rep, entity);
		}

		private void GetUnrelatedIncidents(ref IncidentCollection allIncidents, ref IncidentCollection incidents, int intIncident, IncidentLoadSpan loadSpan, AuthorizationRoles roles, SupportRepresentative rep, IncidentStatusTypes types, EntityBase entity)
		{
			AuthorizationRoles		role = new AuthorizationRoles();
			role.Add(PermissionRoleTypes.Incident_View_All);
			// Status and entity both go to each call.
			allIncidents			= IncidentCollectionService.GetUnrelatedIncidents(intIncident, new IncidentLoadSpan(false), role, rep, types, entity);
			incidents				= IncidentCollectionService.GetUnrelatedIncidents(intIncident, loadSpan, roles, rep, types, entity);
		}
		/// <summary>
		/// Same two-fetch pattern as GetUnrelatedIncidents, here for incidents not yet associated
		/// with the given problem, change or purchase. The overloads differ only in the status and
		/// entity filters they pass on.
		/// </summary>
		private void GetUnassociatedIncidents(EntityBase workItem, ref IncidentCollection allIncidents, ref IncidentCollection incidents, IncidentLoadSpan loadSpan, AuthorizationRoles roles, SupportRepresentative rep)
		{
			AuthorizationRoles		role = new AuthorizationRoles();
			role.Add(PermissionRoleTypes.Incident_View_All);
			// Baseline for the work item: the same query, with only the view-all role and an empty
			// span.
			allIncidents			= IncidentCollectionService.GetUnassociatedIncidentsForWorkItem(workItem, new IncidentLoadSpan(false), role, rep);
			incidents				= IncidentCollectionService.GetUnassociatedIncidentsForWorkItem(workItem, loadSpan, roles, rep);
		}
		private void GetUnassociatedIncidents(EntityBase workItem, ref IncidentCollection allIncidents, ref IncidentCollection incidents, IncidentLoadSpan loadSpan, AuthorizationRoles roles, SupportRepresentative rep, IncidentStatusTypes types)
		{
			AuthorizationRoles		role = new AuthorizationRoles();
			role.Add(PermissionRoleTypes.Incident_View_All);
			allIncidents			= IncidentCollectionService.GetUnassociatedIncidentsForWorkItem(workItem, new IncidentLoadSpan(false), role, rep, types);
			// Both calls receive the same status filter for the work item.
			incidents				= IncidentCollectionService.GetUnassociatedIncidentsForWorkItem(workItem, loadSpan, roles, rep, types);
		}

		private void GetUnassociatedIncidents(EntityBase workItem, ref IncidentCollection allIncidents, ref IncidentCollection incidents, IncidentLoadSpan loadSpan, AuthorizationRoles roles, SupportRepresentative rep, EntityBase entity)
		{
			AuthorizationRoles		role = new AuthorizationRoles();
			role.Add(PermissionRoleTypes.Incident_View_All);
			allIncidents			= IncidentCollectionService.GetUnassociatedIncidentsForWorkItem(workItem, new IncidentLoadSpan(false), role, rep, entity);
			// Both calls receive the same category entity for the work item.
			incidents				= IncidentCollectionService.GetUnassociatedIncidentsForWorkItem(workItem, loadSpan, roles, rep, entity);
		}

		private void GetUnassociatedIncidents(EntityBase workItem, ref IncidentCollection allIncidents, ref IncidentCollection incidents, IncidentLoadSpan loadSpan, AuthorizationRoles roles, SupportRepresentative rep, IncidentStatusTypes types, EntityBase entity)
		{
			AuthorizationRoles		role = new AuthorizationRoles();
			role.Add(PermissionRoleTypes.Incident_View_All);
			// Status and category both go to each call for the work item.
			allIncidents			= IncidentCollectionService.GetUnassociatedIncidentsForWorkItem(workItem, new IncidentLoadSpan(false), role, rep, types, entity);
			incidents				= IncidentCollectionService.GetUnassociatedIncidentsForWorkItem(workItem, loadSpan, roles, rep, types, entity);
		}

		/// <summary>
		/// Holds IncidentView alone when the rep has it. Otherwise it holds whichever finer owner
		/// and group roles the rep has, and it is empty if none. Example: a rep with
		/// IncidentViewFullGroup and IncidentViewLimitedOwner but not IncidentView gets just those
		/// two.
		/// </summary>
		private AuthorizationRoles GetPermissions()
		{
			AuthorizationRoles		roles = new AuthorizationRoles();

			// Incident_View_All takes precedence over the finer roles, so a rep who has it gets a
			// one-role set.
			if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_All))
			{
				roles.Add(PermissionRoleTypes.Incident_View_All);
			}
			else
			{
				// Each finer role is checked on its own, so any combination of the four can end up
				// in the set.
				if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_My_Assigned))
				{
					roles.Add(PermissionRoleTypes.Incident_View_My_Assigned);
				}

				if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_My_Groups))
				{
					roles.Add(PermissionRoleTypes.Incident_View_My_Groups);
				}

				if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_My_Authored))
				{
					roles.Add(PermissionRoleTypes.Incident_View_My_Authored);
				}

				// Location is checked last. The order of the checks does not change the resulting
				// set.
				if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_My_Location))
				{
					roles.Add(PermissionRoleTypes.Incident_View_My_Location);
				}
			}
			return roles;
		}

		/// <summary>
		/// Same rule as GetPermissions, for problem roles.
		/// </summary>
		private AuthorizationRoles GetProblemPermissions()
		{
			AuthorizationRoles		roles = new AuthorizationRoles();

			// Problem_View_All takes the same precedence over the four finer problem roles.
			if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_View_All))
			{
				roles.Add(PermissionRoleTypes.Problem_View_All);
			}
			else
			{
				if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_View_My_Assigned))
				{
					roles.Add(PermissionRoleTypes.Problem_View_My_Assigned);
				}

				if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_View_My_Groups))
				{
					roles.Add(PermissionRoleTypes.Problem_View_My_Groups);
				}

				if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_View_My_Authored))
				{
					roles.Add(PermissionRoleTypes.Problem_View_My_Authored);
				}

				if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_View_My_Location))
				{
					roles.Add(PermissionRoleTypes.Problem_View_My_Location);
				}
			}
			return roles;
		}

		/// <summary>
		/// Same rule as GetPermissions, for change roles.
		/// </summary>
		private AuthorizationRoles GetChangePermissions()
		{
			AuthorizationRoles		roles = new AuthorizationRoles();

			// Change_View_All takes the same precedence over the four finer change roles.
			if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_View_All))
			{
				roles.Add(PermissionRoleTypes.Change_View_All);
			}
			else
			{
				if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_View_My_Assigned))
				{
					roles.Add(PermissionRoleTypes.Change_View_My_Assigned);
				}

				if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_View_My_Groups))
				{
					roles.Add(PermissionRoleTypes.Change_View_My_Groups);
				}

				if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_View_My_Authored))
				{
					roles.Add(PermissionRoleTypes.Change_View_My_Authored);
				}

				if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_View_My_Location))
				{
					roles.Add(PermissionRoleTypes.Change_View_My_Location);
				}
			}
			return roles;
		}

		/// <summary>
		/// Unlike the other role builders there is no precedence here; a rep holding both purchase
		/// roles gets both.
		/// </summary>
		private AuthorizationRoles GetPurchasePermissions()
		{
			AuthorizationRoles roles = new AuthorizationRoles();

			// Requests and orders are checked separately. A rep with neither gets an empty set.
			if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_View_Requests))
			{
				roles.Add(PermissionRoleTypes.Purchasing_View_Requests);
			}

			if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_View_Orders))
			{
				roles.Add(PermissionRoleTypes.Purchasing_View_Orders);
			}

			return roles;
		}

		/// <summary>
		/// Applies the rep's incident rights to a DataSet by setting a RowFilter on the first
		/// table's default view. It ORs one clause per role held. It is skipped when the table is
		/// empty or the rep holds IncidentViewAll. It shows lblFiltered when rows end up hidden,
		/// and Page_Load reads that label to choose its message. The table must carry every column
		/// named in the clauses for the roles the rep holds, or the filter expression cannot be
		/// evaluated.
		/// </summary>
		private void FilterResults(DataSet dsDocuments)
		{
			// An empty table is left as it is, and the label is not touched.
			if (dsDocuments.Tables[0].Rows.Count != 0)
			{
				// Reps with Incident_View_All see every row, so no filter is set.
				if ( ! CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_All))
				{
					bool bFiltered = false;
					StringBuilder sbRowFilter = new StringBuilder();
					// Group ids are boxed ints in an ArrayList and are unboxed again in the group
					// clause loop.
					ArrayList alGroups = new ArrayList();
					// Stays -1 when the second table has no row or its ID_LOCATION is DBNull. The
					// location clause then reads "ID_LOCATION = -1".
					int intLocation = -1;

					// The rep proxy is disposed in the finally block even if the group lookup
					// throws.
					RepProxyService svc = new RepProxyService();
					try
					{
						// The first returned table lists the rep's groups in an int ID column. The
						// first row of the second table holds the rep's ID_LOCATION.
						DataSet dsValues = svc.GetRepGroupsAndLocationByID(CurrentRepProxyService.SupportRepresentative.Identifier);
						if (dsValues.Tables[0].Rows.Count > 0)
						{
							foreach (DataRow dr in dsValues.Tables[0].Rows)
							{
								// Unboxing with (int) needs the ID column to hold Int32 values.
								// Any other numeric type throws InvalidCastException.
								alGroups.Add((int) dr["ID"]);
							}
						}
						if (dsValues.Tables[1].Rows.Count > 0 && ! (dsValues.Tables[1].Rows[0]["ID_LOCATION"] is DBNull))
						{
							// The same Int32 unboxing rule applies to ID_LOCATION.
							intLocation = (int) dsValues.Tables[1].Rows[0]["ID_LOCATION"];
						}
					}
					finally
					{
						svc.Dispose();
					}

					// Example: rep 5 holding IncidentViewOwner and IncidentViewGroup, in groups 2
					// and 9, gets the filter "ID_ASSIGNEE = 5 OR ID_GROUP = 2 OR ID_GROUP = 9".
					if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_My_Assigned))
					{
						// Clauses are joined with OR, so a row is shown if any one of the rep's
						// roles lets the rep see it.
						sbRowFilter.Append("ID_ASSIGNEE = ");
						sbRowFilter.Append(CurrentRepProxyService.SupportRepresentative.Identifier);
						bFiltered = true;
					}
					if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_My_Authored))
					{
						if (bFiltered)
						{
							// OR is written only when a clause is already present, so the
							// expression never starts with OR.
							sbRowFilter.Append(" OR ");
						}
						sbRowFilter.Append("ID_AUTHOR = ");
						sbRowFilter.Append(CurrentRepProxyService.SupportRepresentative.Identifier);
						bFiltered = true;
					}
					if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_My_Groups))
					{
						// The group role adds nothing for a rep in no groups. If that is the only
						// role held, bFiltered stays false and every row is cleared below.
						foreach (int id in alGroups)
						{
							if (bFiltered)
							{
								sbRowFilter.Append(" OR ");
							}
							// One clause per group. For example, groups 2 and 9 add "ID_GROUP = 2
							// OR ID_GROUP = 9".
							sbRowFilter.Append("ID_GROUP = ");
							sbRowFilter.Append(id);
							bFiltered = true;
						}
					}
					if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_My_Location))
					{
						if (bFiltered)
						{
							sbRowFilter.Append(" OR ");
						}
						sbRowFilter.Append("ID_LOCATION = ");
						// With no location found, the clause compares against -1.
						sbRowFilter.Append(intLocation);
						bFiltered = true;
					}
					
					if (bFiltered)
					{
						// RowFilter uses DataColumn expression syntax. It hides rows from
						// DefaultView without removing them from Rows.
						dsDocuments.Tables[0].DefaultView.RowFilter = sbRowFilter.ToString();
						// The label is shown only when the filter really hid rows, not merely
						// because a filter was set.
						if (dsDocuments.Tables[0].DefaultView.Count < dsDocuments.Tables[0].Rows.Count)
						{
							// For example, 10 rows of which 4 pass the filter give a visible label
							// and 4 rows in the view.
							lblFiltered.Visible = true;
						}
					}
					else
					{
						// No clause applies, so the rep may see none of these rows. The rows are
						// removed outright, not just hidden from the view. Page_Load then finds
						// zero rows with the label visible and gives the permission message.
						dsDocuments.Tables[0].Rows.Clear();
						// After Clear, both Rows.Count and DefaultView.Count are 0.
						lblFiltered.Visible = true;
					}
				}
			}
		}
		#endregion

		#region Web Form Designer generated code
		/// <summary>
		/// Wires Page_Load before the base class raises Init, so the handler is attached before
		/// Load.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// Only Page_Load is attached here. Click handlers such as uxButton_Ok_Click are not wired
		/// in this class.
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region Constants
		/// <summary>
		/// Values callers pass as the View query parameter. They must match the case labels in
		/// Page_Load, and for selecting views also those in uxButton_Ok_Click.
		/// </summary>
		public struct ViewNames
		{
			/// <summary>
			/// Several of these values double as grid layout keys, because Page_Load assigns them
			/// to strView. CUSTOMER_ASSETS and ALL_PROBLEMS are two examples.
			/// </summary>
			public const string CUSTOMER_ASSETS				= "CUSTOMER_ASSETS";
			public const string COMPANY_ASSETS				= "COMPANY_ASSETS";
			public const string INCIDENT_ASSETS				= "INCIDENT_ASSETS";
			/// <summary>
			/// The OPEN, CLOSED and ALL customer incident views differ only in the status they
			/// pass. The _BY_ variants pass Key as location, company or department text.
			/// </summary>
			public const string OPEN_CUSTOMER_INCIDENTS		= "OPEN_CUSTOMER_INCIDENTS";
			public const string OPEN_ONLY_CUSTOMER_INCIDENTS = "OPEN_ONLY_CUSTOMER_INCIDENTS";
			public const string OPEN_CUST_INCIDENTS_BY_LOC	= "OPEN_CUST_INCIDENTS_BY_LOC";
			public const string OPEN_CUST_INCIDENTS_BY_COMPANY	= "OPEN_CUST_INCIDENTS_BY_COMPANY";
			public const string OPEN_CUST_INCIDENTS_BY_DEPT = "OPEN_CUST_INCIDENTS_BY_DEPT";
			public const string CLOSED_CUSTOMER_INCIDENTS	= "CLOSED_CUSTOMER_INCIDENTS";
			public const string CLOSED_CUST_INCIDENTS_BY_LOC	= "CLOSED_CUST_INCIDENTS_BY_LOC";
			public const string CLOSED_CUST_INCIDENTS_BY_COMPANY	= "CLOSED_CUST_INCIDENTS_BY_COMPANY";
			public const string CLOSED_CUST_INCIDENTS_BY_DEPT	= "CLOSED_CUST_INCIDENTS_BY_DEPT";
			public const string ALL_CUSTOMER_INCIDENTS		= "ALL_CUSTOMER_INCIDENTS";
			public const string ALL_CUST_INCIDENTS_BY_LOC	= "ALL_CUST_INCIDENTS_BY_LOC";
			public const string ALL_CUST_INCIDENTS_BY_COMPANY	= "ALL_CUST_INCIDENTS_BY_COMPANY";
			public const string ALL_CUST_INCIDENTS_BY_DEPT	= "ALL_CUST_INCIDENTS_BY_DEPT";
			/// <summary>
			/// Change lookups by customer, location, company and department all pass Key as text to
			/// FindChangesForLookup.
			/// </summary>
			public const string OPEN_CUSTOMER_CHANGES = "OPEN_CUSTOMER_CHANGES";
			public const string OPEN_CUST_CHANGES_BY_LOC = "OPEN_CUST_CHANGES_BY_LOC";
			public const string OPEN_CUST_CHANGES_BY_COMPANY = "OPEN_CUST_CHANGES_BY_COMPANY";
			public const string OPEN_CUST_CHANGES_BY_DEPT = "OPEN_CUST_CHANGES_BY_DEPT";
			public const string CLOSED_CUSTOMER_CHANGES = "CLOSED_CUSTOMER_CHANGES";
			public const string CLOSED_CUST_CHANGES_BY_LOC = "CLOSED_CUST_CHANGES_BY_LOC";
			public const string CLOSED_CUST_CHANGES_BY_COMPANY = "CLOSED_CUST_CHANGES_BY_COMPANY";
			public const string CLOSED_CUST_CHANGES_BY_DEPT = "CLOSED_CUST_CHANGES_BY_DEPT";
			public const string ALL_CUSTOMER_CHANGES = "ALL_CUSTOMER_CHANGES";
			public const string ALL_CUST_CHANGES_BY_LOC = "ALL_CUST_CHANGES_BY_LOC";
			public const string ALL_CUST_CHANGES_BY_COMPANY = "ALL_CUST_CHANGES_BY_COMPANY";
			public const string ALL_CUST_CHANGES_BY_DEPT = "ALL_CUST_CHANGES_BY_DEPT";
			public const string REOPENED_CUSTOMER_INCIDENTS	= "REOPENED_CUSTOMER_INCIDENTS";
			public const string SUSPENDED_CUSTOMER_INCIDENTS	= "SUSPENDED_CUSTOMER_INCIDENTS";
			/// <summary>
			/// Asset views take the asset id from Key.
			/// </summary>
			public const string OPEN_ASSET_INCIDENTS		= "OPEN_ASSET_INCIDENTS";
			public const string OPEN_ASSET_PROBLEMS			= "OPEN_ASSET_PROBLEMS";
			public const string OPEN_ASSET_CHANGES			= "OPEN_ASSET_CHANGES";
			public const string ASSET_PROBLEMS				= "ASSET_PROBLEMS";
			public const string ASSET_CHANGES				= "ASSET_CHANGES";
			public const string CLOSED_ASSET_INCIDENTS		= "CLOSED_ASSET_INCIDENTS";
			public const string ALL_ASSET_INCIDENTS			= "ALL_ASSET_INCIDENTS";
			public const string RELATED_KNOWLEDGE_ENTRIES	= "RELATED_KNOWLEDGE_ENTRIES";
			/// <summary>
			/// RELATED_CUSTOMER_ENTRIES passes Key as text to GetAdditionalIncidentCustomers.
			/// </summary>
			public const string RELATED_CUSTOMER_ENTRIES	= "RELATED_CUSTOMER_ENTRIES";
			public const string CORRESPONDENCE_CUSTOMER		= "CORRESPONDENCE_CUSTOMER";
			public const string COMPANY_CORRESPONDENCE		= "COMPANY_CORRESPONDENCE";
			public const string CORRESPONDENCE_INCIDENT		= "CORRESPONDENCE_INCIDENT";
			public const string CORRESPONDENCE_PROBLEM = "CORRESPONDENCE_PROBLEM";
			public const string CORRESPONDENCE_CHANGE = "CORRESPONDENCE_CHANGE";
			/// <summary>
			/// CORRESPONDENCE_CONFIGURATION_ITEM reads Key. When Key is not positive, it reads the
			/// Incident, Change or Problem parameter instead.
			/// </summary>
			public const string CORRESPONDENCE_CONFIGURATION_ITEM = "CORRESPONDENCE_CONFIGURATION_ITEM";
			public const string ALL_INCIDENTS				= "ALL_INCIDENTS";
			public const string ALL_PROBLEMS				= "ALL_PROBLEMS";
            public const string ALL_CHANGES                 = "ALL_CHANGES";
            public const string ALL_PURCHASES               = "ALL_PURCHASES";
            public const string ALL_SERVICE_CONTRACTS       = "ALL_SERVICE_CONTRACTS";
			public const string CUSTOMERS_FOR_COMPANY		= "CUSTOMERS_FOR_COMPANY";
			/// <summary>
			/// UNAFFECTED_WORKITEMS needs the UnaffectedWorkItems parameter. Key must still be
			/// neither empty nor "0" to get past the early return.
			/// </summary>
			public const string UNAFFECTED_WORKITEMS		= "UNAFFECTED_WORKITEMS";
			/// <summary>
			/// The RELATED_ incident views add the selector column and send the ticked ids through
			/// relateIncident.
			/// </summary>
			public const string RELATED_OPEN_CUSTOMER_INCIDENTS = "RELATED_OPEN_CUSTOMER_INCIDENTS";
			public const string RELATED_OPEN_COMPANY_INCIDENTS = "RELATED_OPEN_COMPANY_INCIDENTS";
			public const string RELATED_OPEN_CATEGORY_INCIDENTS = "RELATED_OPEN_CATEGORY_INCIDENTS";
			public const string RELATED_OPEN_ALL_INCIDENTS = "RELATED_OPEN_ALL_INCIDENTS";
			public const string RELATED_CLOSED_CUSTOMER_INCIDENTS = "RELATED_CLOSED_CUSTOMER_INCIDENTS";
			public const string RELATED_CLOSED_COMPANY_INCIDENTS = "RELATED_CLOSED_COMPANY_INCIDENTS";
			public const string RELATED_CLOSED_CATEGORY_INCIDENTS = "RELATED_CLOSED_CATEGORY_INCIDENTS";
			public const string RELATED_CLOSED_ALL_INCIDENTS = "RELATED_CLOSED_ALL_INCIDENTS";
			public const string RELATED_ALL_CUSTOMER_INCIDENTS = "RELATED_ALL_CUSTOMER_INCIDENTS";
			public const string RELATED_ALL_COMPANY_INCIDENTS = "RELATED_ALL_COMPANY_INCIDENTS";
			public const string RELATED_ALL_CATEGORY_INCIDENTS = "RELATED_ALL_CATEGORY_INCIDENTS";
			public const string RELATED_ALL_ALL_INCIDENTS = "RELATED_ALL_ALL_INCIDENTS";
			/// <summary>
			/// RELATE_MULTIPLE_INCIDENTS relates one row per click and shows no buttons.
			/// </summary>
			public const string RELATE_MULTIPLE_INCIDENTS = "RELATE_MULTIPLE_INCIDENTS";

			/// <summary>
			/// These two problem views return a single problem through ReturnProblemToCategory.
			/// </summary>
			public const string PROBLEMS_FOR_CATEGORY = "PROBLEMS_FOR_CATEGORY";
			public const string UNASSOCIATED_OPEN_PROBLEMS = "UNASSOCIATED_OPEN_PROBLEMS";
			/// <summary>
			/// The RELATED_PROBLEM_ views read the Problem parameter, and their CATEGORY variants
			/// also read Key.
			/// </summary>
			public const string RELATED_PROBLEM_OPEN_CATEGORY_INCIDENTS = "RELATED_PROBLEM_OPEN_CATEGORY_INCIDENTS";
			public const string RELATED_PROBLEM_OPEN_ALL_INCIDENTS = "RELATED_PROBLEM_OPEN_ALL_INCIDENTS";
			public const string RELATED_PROBLEM_CLOSED_CATEGORY_INCIDENTS = "RELATED_PROBLEM_CLOSED_CATEGORY_INCIDENTS";
			public const string RELATED_PROBLEM_CLOSED_ALL_INCIDENTS = "RELATED_PROBLEM_CLOSED_ALL_INCIDENTS";
			public const string RELATED_PROBLEM_ALL_CATEGORY_INCIDENTS = "RELATED_PROBLEM_ALL_CATEGORY_INCIDENTS";
			public const string RELATED_PROBLEM_ALL_ALL_INCIDENTS = "RELATED_PROBLEM_ALL_ALL_INCIDENTS";

			/// <summary>
			/// Category views build a Category from Key.
			/// </summary>
			public const string CATEGORY_INCIDENTS_OPEN = "CATEGORY_INCIDENTS_OPEN";
			public const string CATEGORY_INCIDENTS_CLOSED = "CATEGORY_INCIDENTS_CLOSED";
			public const string CATEGORY_INCIDENTS_ALL = "CATEGORY_INCIDENTS_ALL";

			public const string CATEGORY_PROBLEMS_OPEN = "CATEGORY_PROBLEMS_OPEN";
			public const string CATEGORY_PROBLEMS_CLOSED = "CATEGORY_PROBLEMS_CLOSED";
			public const string CATEGORY_PROBLEMS_ALL = "CATEGORY_PROBLEMS_ALL";

			public const string CATEGORY_CHANGES_OPEN = "CATEGORY_CHANGES_OPEN";
			public const string CATEGORY_CHANGES_CLOSED = "CATEGORY_CHANGES_CLOSED";
			public const string CATEGORY_CHANGES_SUSPENDED = "CATEGORY_CHANGES_SUSPENDED";
			public const string CATEGORY_CHANGES_ALL = "CATEGORY_CHANGES_ALL";

			public const string CHANGES_FOR_CATEGORY = "CHANGES_FOR_CATEGORY";
			/// <summary>
			/// The RELATED_CHANGE_ incident views read the Change parameter.
			/// </summary>
			public const string RELATED_CHANGE_OPEN_CATEGORY_INCIDENTS = "RELATED_CHANGE_OPEN_CATEGORY_INCIDENTS";
			public const string RELATED_CHANGE_OPEN_ALL_INCIDENTS = "RELATED_CHANGE_OPEN_ALL_INCIDENTS";
			public const string RELATED_CHANGE_CLOSED_CATEGORY_INCIDENTS = "RELATED_CHANGE_CLOSED_CATEGORY_INCIDENTS";
			public const string RELATED_CHANGE_CLOSED_ALL_INCIDENTS = "RELATED_CHANGE_CLOSED_ALL_INCIDENTS";
			public const string RELATED_CHANGE_ALL_CATEGORY_INCIDENTS = "RELATED_CHANGE_ALL_CATEGORY_INCIDENTS";
			public const string RELATED_CHANGE_ALL_ALL_INCIDENTS = "RELATED_CHANGE_ALL_ALL_INCIDENTS";

			public const string RELATED_PURCHASE_ALL_ALL_INCIDENTS = "RELATED_PURCHASE_ALL_ALL_INCIDENTS";

			/// <summary>
			/// Change relate views map to relateChange in uxButton_Ok_Click.
			/// </summary>
			public const string RELATED_CHANGE_OPEN_CATEGORY_CHANGES = "RELATED_CHANGE_OPEN_CATEGORY_CHANGES";
			public const string RELATED_CHANGE_OPEN_ALL_CHANGES = "RELATED_CHANGE_OPEN_ALL_CHANGES";
			public const string RELATED_CHANGE_CLOSED_CATEGORY_CHANGES = "RELATED_CHANGE_CLOSED_CATEGORY_CHANGES";
			public const string RELATED_CHANGE_CLOSED_ALL_CHANGES = "RELATED_CHANGE_CLOSED_ALL_CHANGES";
			public const string RELATED_CHANGE_ALL_CATEGORY_CHANGES = "RELATED_CHANGE_ALL_CATEGORY_CHANGES";
			public const string RELATED_CHANGE_ALL_ALL_CHANGES = "RELATED_CHANGE_ALL_ALL_CHANGES";

			/// <summary>
			/// uxButton_Ok_Click groups the associate views by what is being associated: changes,
			/// purchases or problems. CHANGE_ASSOCIATE_PROBLEM instead returns a single row through
			/// ReturnProblemToChange.
			/// </summary>
			public const string PROBLEM_ASSOCIATE_CHANGE = "PROBLEM_ASSOCIATE_CHANGE";
			public const string PROBLEM_ASSOCIATE_PURCHASE = "PROBLEM_ASSOCIATE_PURCHASE";
			public const string CHANGE_ASSOCIATE_PROBLEM = "CHANGE_ASSOCIATE_PROBLEM";
			public const string CHANGE_ASSOCIATE_PURCHASE = "CHANGE_ASSOCIATE_PURCHASE";
			public const string INCIDENT_ASSOCIATE_CHANGE = "INCIDENT_ASSOCIATE_CHANGE";
			public const string INCIDENT_ASSOCIATE_PURCHASE = "INCIDENT_ASSOCIATE_PURCHASE";
			public const string PURCHASE_ASSOCIATE_PROBLEM = "PURCHASE_ASSOCIATE_PROBLEM";
			public const string PURCHASE_ASSOCIATE_CHANGE = "PURCHASE_ASSOCIATE_CHANGE";

			/// <summary>
			/// Configuration item views take the item id from Key.
			/// </summary>
			public const string CONFIGURATION_ITEMS_ASSOCIATED_OPEN_INCIDENTS = "CONFIGURATION_ITEMS_ASSOCIATED_OPEN_INCIDENTS";
			public const string CONFIGURATION_ITEMS_ASSOCIATED_CLOSED_INCIDENTS = "CONFIGURATION_ITEMS_ASSOCIATED_CLOSED_INCIDENTS";
			public const string CONFIGURATION_ITEMS_ASSOCIATED_ALL_INCIDENTS = "CONFIGURATION_ITEMS_ASSOCIATED_ALL_INCIDENTS";

			public const string CONFIGURATION_ITEMS_ASSOCIATED_OPEN_CHANGES = "CONFIGURATION_ITEMS_ASSOCIATED_OPEN_CHANGES";
			public const string CONFIGURATION_ITEMS_ASSOCIATED_CLOSED_CHANGES = "CONFIGURATION_ITEMS_ASSOCIATED_CLOSED_CHANGES";
			public const string CONFIGURATION_ITEMS_ASSOCIATED_ALL_CHANGES = "CONFIGURATION_ITEMS_ASSOCIATED_ALL_CHANGES";

			public const string CONFIGURATION_ITEMS_ASSOCIATED_OPEN_PROBLEMS = "CONFIGURATION_ITEMS_ASSOCIATED_OPEN_PROBLEMS";
			public const string CONFIGURATION_ITEMS_ASSOCIATED_CLOSED_PROBLEMS = "CONFIGURATION_ITEMS_ASSOCIATED_CLOSED_PROBLEMS";
			public const string CONFIGURATION_ITEMS_ASSOCIATED_ALL_PROBLEMS = "CONFIGURATION_ITEMS_ASSOCIATED_ALL_PROBLEMS";

			/// <summary>
			/// ALL_CONFIGURATION_ITEMS opens the template preview for the item that is clicked.
			/// </summary>
			public const string ALL_CONFIGURATION_ITEMS = "ALL_CONFIGURATION_ITEMS";
		}
		#endregion
	}
}
