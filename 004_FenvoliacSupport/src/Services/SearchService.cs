/*
 * Runs one text search across up to thirteen kinds of support records and turns the hits into rows
 * for a search combo box. GetSearchWithString handles each module whose configured timeout is
 * above zero and, except knowledge entries, that the representative may query. For each one it
 * builds an EntityQuery that tests several fields against the filter text, fetches one page of at
 * most ten records, and publishes fetch failures instead of throwing. It then emits a header row
 * plus one row per record for every non-empty collection, each with text, a colon-separated value,
 * a CSS class and a tooltip. SubstringHelper shortens the longer texts.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;

using mivaTix.Framework.Web;

using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Properties;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Encapsulates functionality for performing searches.
    /// </summary>
    public class SearchService : ServiceBase
    {
        #region Constructors
        /// <summary>
        /// Do not allow object to be instantiated (only static members on this class).
        /// </summary>
        SearchService(){}
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the rows for filterString as seen by rep; isFireFox only decides what separates
        /// tooltip lines. A null, empty or "Search..." filter skips the query phase and leaves
        /// every collection empty, so an empty array comes back. Otherwise each module's result, or
        /// a one-item timeout placeholder, is kept in its own collection. The collections are then
        /// turned into rows in a fixed order that differs from the order of the queries.
        /// </summary>
        public static SearchComboBoxItemData[] GetSearchWithString(string filterString,
                                                                   SupportRepresentative rep,
                                                                   bool isFireFox)
        {
            // FireFox does not show "\n" in tooltips, so two spaces are used instead.
            string newLine = isFireFox
                                 ? "  "
                                 : Environment.NewLine;

            #region Local Variables
            // Page size shared by all thirteen queries: each asks for MaximumRows of this value
            // from StartRowIndex 0, so only the first page is requested. Ten records plus the
            // section header make eleven rows for one module in the final array.
            const int maxRowsToFetch = 10;

            // Scratch variables for when creating tooltips.
            StringBuilder toolTip = new StringBuilder();

            // Current item being added.
            SearchComboBoxItemData searchComboBoyItemData;

            // Searched for Customers.
            CustomerCollection customers = new CustomerCollection();

            // Span used for specifying load members for Customer.
            CustomerLoadSpan customerLoadSpan = new CustomerLoadSpan(false);
            // Each load span is built with false and then has the members listed under it switched
            // on one by one. For customers, DisplayName becomes the row text and EmailAddress and
            // Phone feed the tooltip. Login and CustomerID match fields that the customer filters
            // search.
            customerLoadSpan.DisplayName.Load = true;
            customerLoadSpan.EmailAddress.Load = true;
            customerLoadSpan.Phone.Load = true;
            customerLoadSpan.Company.DisplayName.Load = true;
            customerLoadSpan.Login.Load = true;
            customerLoadSpan.CustomerID.Load = true;

            // Searched for Incidents.
            IncidentCollection incidents = new IncidentCollection();

            // Span used for specifying load members for Incident.
            IncidentLoadSpan incidentLoadSpan = new IncidentLoadSpan(false);
            // Incident members: Number becomes the row text, and Assignee, Customer, Status and
            // Priority fill the tooltip lines. Both ShortDescription and IssueDescription are
            // switched on because the tooltip shows the short one and falls back to the issue
            // description when the short one is empty.
            incidentLoadSpan.Number.Load = true;
            incidentLoadSpan.IssueDescription.Load = true;
            incidentLoadSpan.ShortDescription.Load = true;
            incidentLoadSpan.Customer.DisplayName.Load = true;
            incidentLoadSpan.Assignee.DisplayName.Load = true;
            incidentLoadSpan.Status.Label.Load = true;
            incidentLoadSpan.Priority.Load = true;
            incidentLoadSpan.Customer.Company.DisplayName.Load = true;

            // Searched for ArchivedIncidents.
            ArchivedIncidentCollection archivedIncidents = new ArchivedIncidentCollection();

            // Span used for specifying load members for ArchivedIncident.
            ArchivedIncidentLoadSpan archivedIncidentLoadSpan = new ArchivedIncidentLoadSpan(false);
            // Archived incidents switch on Assignee, Customer and Company as direct members rather
            // than DisplayName paths. The archived tooltip prints Assignee and Customer as they
            // are, and the archived filters search these same flat fields.
            archivedIncidentLoadSpan.IncidentNumber.Load = true;
            archivedIncidentLoadSpan.Assignee.Load = true;
            archivedIncidentLoadSpan.Customer.Load = true;
            archivedIncidentLoadSpan.Description.Load = true;
            archivedIncidentLoadSpan.Company.Load = true;

            // Searched for Problems.
            ProblemCollection problems = new ProblemCollection();

            // Span used for specifying load members for Problem.
            ProblemLoadSpan problemLoadSpan = new ProblemLoadSpan(false);
            // Problem members cover the row text (Number) and the tooltip lines (Assignee,
            // Priority, Status, ShortDescription). They also include the long text fields the
            // problem filters search: LongDescription, RootCause, WorkAround and Resolution.
            problemLoadSpan.Number.Load = true;
            problemLoadSpan.Assignee.DisplayName.Load = true;
            problemLoadSpan.Priority.Load = true;
            problemLoadSpan.ShortDescription.Load = true;
            problemLoadSpan.Status.Label.Load = true;
            problemLoadSpan.LongDescription.Load = true;
            problemLoadSpan.RootCause.Load = true;
            problemLoadSpan.WorkAround.Load = true;
            problemLoadSpan.Resolution.Load = true;

            // Searched for Changes.
            ChangeCollection changes = new ChangeCollection();

            // Span used for specifying load members for Change.
            ChangeLoadSpan changeLoadSpan = new ChangeLoadSpan(false);
            // Change members: Number is the row text, Reason gives the tooltip summary, and
            // Assignee, Priority and Status give the other tooltip lines. Description, Results and
            // the customer names are among the fields the change filters search.
            changeLoadSpan.Number.Load = true;
            changeLoadSpan.Reason.Load = true;
            changeLoadSpan.Assignee.DisplayName.Load = true;
            changeLoadSpan.Priority.Load = true;
            changeLoadSpan.Status.Label.Load = true;
            changeLoadSpan.Description.Load = true;
            changeLoadSpan.Results.Load = true;
            changeLoadSpan.Customer.DisplayName.Load = true;
            changeLoadSpan.Customer.Company.DisplayName.Load = true;

            // Searched for Companies.
            CompanyCollection companies = new CompanyCollection();

            // Span used for specifying load members for Companies.
            CompanyLoadSpan companyLoadSpan = new CompanyLoadSpan(false);
            // Company members: Name is the row text and Phone and PrimaryContact.DisplayName form
            // the tooltip. The mailing city and state are two of the three fields the company
            // filters search.
            companyLoadSpan.Name.Load = true;
            companyLoadSpan.Phone.Load = true;
            companyLoadSpan.PrimaryContact.DisplayName.Load = true;
            companyLoadSpan.MailingAddressCity.Load = true;
            companyLoadSpan.MailingAddressState.Load = true;

            // Searched for Purchases.
            PurchaseCollection purchases = new PurchaseCollection();

            // Span used for specifying load members for Purchase.
            PurchaseLoadSpan purchaseLoadSpan = new PurchaseLoadSpan(false);
            // Purchase members include the display names of all six linked people: the rep and
            // customer versions of recipient, requester and bill-to. The purchase filters search
            // the first and last names of these same six links.
            purchaseLoadSpan.Number.Load = true;
            purchaseLoadSpan.ShortDescription.Load = true;
            purchaseLoadSpan.Status.Label.Load = true;
            purchaseLoadSpan.Comments.Load = true;
            purchaseLoadSpan.RepRecipient.DisplayName.Load = true;
            purchaseLoadSpan.CustomerRecipient.DisplayName.Load = true;
            purchaseLoadSpan.RepRequestedBy.DisplayName.Load = true;
            purchaseLoadSpan.CustomerRequestedBy.DisplayName.Load = true;
            purchaseLoadSpan.RepBillTo.DisplayName.Load = true;
            purchaseLoadSpan.CustomerBillTo.DisplayName.Load = true;

            // Searched for Assets.
            AssetCollection assets = new AssetCollection();

            // Span used for specifying load members for Asset.
            AssetLoadSpan assetLoadSpan = new AssetLoadSpan(false);
            // Asset members: Name is the row text and Type.Type and Location form the tooltip.
            // Comments, TagNumber and SerialNumber are searched along with Name.
            assetLoadSpan.Name.Load = true;
            assetLoadSpan.Location.Load = true;
            assetLoadSpan.Type.Type.Load = true;
            assetLoadSpan.Comments.Load = true;
            assetLoadSpan.TagNumber.Load = true;
            assetLoadSpan.SerialNumber.Load = true;

            // Searched for KnowledgeEntries.
            KnowledgeEntryCollection entries = new KnowledgeEntryCollection();

            // Span used for specifying load members for KnowledgeEntry.
            KnowledgeEntryLoadSpan knowledgeEntryLoadSpan = new KnowledgeEntryLoadSpan(false);
            // Knowledge entry members: Number is the row text, and Author, ApprovalStatus, Source
            // and a shortened Problem make up the tooltip. Resolution, ErrorMessage, SolutionSteps
            // and Cause are among the six fields the knowledge filters search.
            knowledgeEntryLoadSpan.Number.Load = true;
            knowledgeEntryLoadSpan.Author.DisplayName.Load = true;
            knowledgeEntryLoadSpan.Category.Entry.Load = true;
            knowledgeEntryLoadSpan.ApprovalStatus.Load = true;
            knowledgeEntryLoadSpan.Problem.Load = true;
            knowledgeEntryLoadSpan.Source.Load = true;
            knowledgeEntryLoadSpan.Resolution.Load = true;
            knowledgeEntryLoadSpan.ErrorMessage.Load = true;
            knowledgeEntryLoadSpan.SolutionSteps.Load = true;
            knowledgeEntryLoadSpan.Cause.Load = true;

            // Searched for Products.
            ProductCollection products = new ProductCollection();

            // Span used for specifying load members for Product.
            ProductLoadSpan productLoadSpan = new ProductLoadSpan(false);
            // Products take Name as row text, with AssetType.Type and a shortened Description in
            // the tooltip. Name and Description are also the only two product fields searched.
            productLoadSpan.Name.Load = true;
            productLoadSpan.Description.Load = true;
            productLoadSpan.AssetType.Type.Load = true;

            // Searched for Headlines.
            HeadlineCollection headlines = new HeadlineCollection();

            // Span used for specifying load members for Headline.
            HeadlineLoadSpan headlinesLoadSpan = new HeadlineLoadSpan(false);
            // Headline rows read all three members. Message, cut to 25 characters, becomes the row
            // text, and Audience and a shortened Details form the tooltip.
            headlinesLoadSpan.Message.Load = true;
            headlinesLoadSpan.Details.Load = true;
            headlinesLoadSpan.Audience.Load = true;

            // Searched for FAQs.
            FrequentlyAskedQuestionCollection faqs = new FrequentlyAskedQuestionCollection();

            // Span used for specifying load members for Faqs.
            FrequentlyAskedQuestionLoadSpan faqLoadSpan = new FrequentlyAskedQuestionLoadSpan(false);
            // FAQ rows show Question, cut to 25 characters, as text, and put Topic.Label and a
            // shortened Answer in the tooltip. The FAQ filters search these same three fields.
            faqLoadSpan.Topic.Label.Load = true;
            faqLoadSpan.Question.Load = true;
            faqLoadSpan.Answer.Load = true;

            // Searched for ServiceContracts.
            ServiceContractCollection serviceContracts = new ServiceContractCollection();

            // Span used for specifying load members for ServiceContract.
            ServiceContractLoadSpan serviceContractLoadSpan = new ServiceContractLoadSpan(false);
            // Service contract rows take Number as text and put Name and ContractID, each cut to
            // 25 characters, and ContractType in the tooltip.
            serviceContractLoadSpan.Number.Load = true;
            serviceContractLoadSpan.Name.Load = true;
            serviceContractLoadSpan.ContractID.Load = true;
            serviceContractLoadSpan.ContractType.Load = true;
            #endregion

            // Guard for the whole query phase. The comparison with "Search..." is ordinal and
            // case-sensitive, so "search..." still runs a search. When the guard fails nothing is
            // queried, every collection stays empty, and the row-building section below adds no
            // rows.
            if (!string.IsNullOrEmpty(filterString) && filterString != "Search...")
            {
                #region Get Data
                // A module runs only when rep has query permission for it and its own timeout
                // setting is above zero, so a timeout of 0 or less switches the module off without
                // a code change. The same setting is passed to the fetch as its timeout and
                // printed in the timeout message.
                if (QueryService.HasPermission(QueryEngineModule.Customer, rep) && Settings.Default.Fenvolia_cSupport_GlobalSearch_CustomerTimeout > 0)
                {
                    #region Customer
                    // Create the query.
                    EntityQuery customerQuery = new EntityQuery();
                    // A fresh query, filter list and group are made per module. Nothing is shared
                    // between the module blocks except filterString, rep, the page size and the
                    // load span built for that module above.
                    List<EntityQuery.SearchFilter> customerSearchFilters =
                        new List<EntityQuery.SearchFilter>();
                    // Filter layout used by every module: one list holding one group, and in that
                    // group one Contains criterion per searched field, all with the same
                    // filterString.
                    EntityQuery.SearchFilterGroup customerSearchFilterGroup =
                        new EntityQuery.SearchFilterGroup(false);

                    // Customers are matched on FirstName, LastName, CustomerID, Company.Name and
                    // Login. Company.Name reaches into the linked company record through a dotted
                    // path.
                    customerSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "FirstName",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    customerSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "LastName",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    customerSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "CustomerID",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    customerSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Company.Name",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    customerSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Login",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    // The query sees the criteria only through this list, so the group is wrapped
                    // in it and the list is assigned to the query before the fetch runs.
                    customerSearchFilters.Add(customerSearchFilterGroup);
                    customerQuery.SearchFilters = customerSearchFilters;

                    // Sorting.
                    customerQuery.SortExpression = "LastName";

                    // Paging.
                    customerQuery.EnablePaging = true;
                    // First page only: StartRowIndex 0 and MaximumRows 10, applied to the LastName
                    // sort set just above, so the ten customers that come first by last name are
                    // requested.
                    customerQuery.MaximumRows = maxRowsToFetch;
                    customerQuery.StartRowIndex = 0;

                    // Get the data.
                    try
                    {
                        // The customer fetch takes the load span before the query, while every
                        // other module's Get takes the query first, so keep this order when
                        // editing. On success the returned collection replaces the empty one
                        // created at the top.
                        customers = CustomerCollectionService.Get(customerLoadSpan, customerQuery, Settings.Default.Fenvolia_cSupport_GlobalSearch_CustomerTimeout);
                    }
                    catch (SqlException ex)
                    {
                        // Only a SqlException whose ErrorCode equals this constant takes the
                        // timeout path; any other SqlException is published unchanged and
                        // customers stays empty. The failed Get never assigned customers, so the
                        // placeholder goes into the empty collection created at the top, and its
                        // Count becomes 1.
                        if (ex.ErrorCode == -2146232060)
                        {
                            // The placeholder customer holds its label in FirstName. With Count at
                            // 1, the row-building section emits the Customer header and one row
                            // for this placeholder, so a timed-out module still appears in the
                            // list.
                            Customer timeout = new Customer();
                            timeout.FirstName = "(Timeout Occurred)";
                            customers.Add(timeout);

                            // Publish timeout event in Global Search
                            Exception se = new FenvoliaException(
                                                   string.Format("Timeout occurred searching {0} with a timeout of {1} second(s).",
                                                   "Customers",
                                                   Settings.Default.Fenvolia_cSupport_GlobalSearch_CustomerTimeout), ex);
                            // The timeout is published as a FenvoliaException that names the
                            // module and the configured timeout and keeps the SqlException as its
                            // inner exception. With a setting of 5 the message reads "Timeout
                            // occurred searching Customers with a timeout of 5 second(s)."
                            ExceptionManager.Publish(se);
                        }
                        else
                            ExceptionManager.Publish(ex);
                    }
                    catch (Exception ex)
                    {
                        // Any other failure is published and swallowed, which leaves customers
                        // empty. The method carries on with the next module instead of failing the
                        // whole search.
                        ExceptionManager.Publish(ex);
                    }
                    // End Get Data
                    #endregion
                }

                // Incidents are gated on their own permission and the IncidentTimeout setting; the
                // outcome of the customer search above has no effect here.
                if (QueryService.HasPermission(QueryEngineModule.Incident, rep) && Settings.Default.Fenvolia_cSupport_GlobalSearch_IncidentTimeout > 0)
                {
                    #region Incident
                    // Create the query.
                    EntityQuery incidentQuery = new EntityQuery();
                    List<EntityQuery.SearchFilter> incidentSearchFilters =
                        new List<EntityQuery.SearchFilter>();
                    EntityQuery.SearchFilterGroup incidentSearchFilterGroup =
                        new EntityQuery.SearchFilterGroup(false);

                    // Nine incident fields are tested: the issue description and resolution, the
                    // number, the customer's and assignee's first and last names, the customer's
                    // company name and the short description.
                    incidentSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "IssueDescription",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    incidentSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "IssueResolution",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    incidentSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Number",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    incidentSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Customer.FirstName",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    incidentSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Customer.LastName",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    incidentSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Assignee.FirstName",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    incidentSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Assignee.LastName",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    incidentSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Customer.Company.Name",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    incidentSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "ShortDescription",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    // The nine criteria sit in one group, which is wrapped in the list and
                    // attached to the incident query, the same shape as in every other module.
                    incidentSearchFilters.Add(incidentSearchFilterGroup);
                    incidentQuery.SearchFilters = incidentSearchFilters;

                    // Sorting.
                    incidentQuery.SortExpression = "CreatedDate DESC";

                    // Paging.
                    incidentQuery.EnablePaging = true;
                    // Sorted by CreatedDate descending, so the single page of ten holds the most
                    // recently created matching incidents.
                    incidentQuery.MaximumRows = maxRowsToFetch;
                    incidentQuery.StartRowIndex = 0;

                    // Get the data.
                    try
                    {
                        // Incident Get takes the query first, then the span, then the
                        // incident-specific timeout setting rather than the customer one.
                        incidents = IncidentCollectionService.Get(incidentQuery, incidentLoadSpan, Settings.Default.Fenvolia_cSupport_GlobalSearch_IncidentTimeout);
                    }
                    catch (SqlException ex)
                    {
                        // Same ErrorCode test and fallback as the customer block. Here the
                        // placeholder label goes into Number, because incident rows take their
                        // text from Number.
                        if (ex.ErrorCode == -2146232060)
                        {
                            Incident timeout = new Incident();
                            timeout.Number = "(Timeout Occurred)";
                            // The failed call left incidents as the empty collection created at
                            // the top, so the placeholder becomes its only item.
                            incidents.Add(timeout);

                            // Publish timeout event in Global Search
                            Exception se = new FenvoliaException(
                                                   string.Format("Timeout occurred searching {0} with a timeout of {1} second(s).",
                                                   "Incidents",
                                                   Settings.Default.Fenvolia_cSupport_GlobalSearch_IncidentTimeout), ex);
                            // The message names "Incidents" and the IncidentTimeout value, so each
                            // module's timeout can be told apart among the published exceptions.
                            ExceptionManager.Publish(se);
                        }
                        else
                            ExceptionManager.Publish(ex);
                    }
                    catch (Exception ex)
                    {
                        // Non-SQL failures leave incidents empty, so no Incident header is emitted
                        // for this search.
                        ExceptionManager.Publish(ex);
                    }
                    // End Get Data
                    #endregion
                }

                // Archived incidents need the ArchivedIncident permission and an
                // ArchivedIncidentTimeout above zero.
                if (QueryService.HasPermission(QueryEngineModule.ArchivedIncident, rep) && Settings.Default.Fenvolia_cSupport_GlobalSearch_ArchivedIncidentTimeout > 0)
                {
                    #region Archived Incident
                    // Create the query.
                    EntityQuery archivedIncidentQuery = new EntityQuery();
                    List<EntityQuery.SearchFilter> archivedIncidentSearchFilters =
                        new List<EntityQuery.SearchFilter>();
                    EntityQuery.SearchFilterGroup archivedIncidentSearchFilterGroup =
                        new EntityQuery.SearchFilterGroup(false);

                    // Six archived fields are searched: Description, Resolution, IncidentNumber
                    // and the flat Customer, Assignee and Company values, not dotted paths as in
                    // live incidents.
                    archivedIncidentSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Description",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    archivedIncidentSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Resolution",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    archivedIncidentSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "IncidentNumber",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    archivedIncidentSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Customer",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    archivedIncidentSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Assignee",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    archivedIncidentSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Company",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    archivedIncidentSearchFilters.Add(archivedIncidentSearchFilterGroup);
                    archivedIncidentQuery.SearchFilters = archivedIncidentSearchFilters;

                    // Sorting.
                    archivedIncidentQuery.SortExpression = "DateOpened DESC";

                    // Paging.
                    archivedIncidentQuery.EnablePaging = true;
                    // Sorted by DateOpened descending rather than CreatedDate, and only the first
                    // ten rows are requested.
                    archivedIncidentQuery.MaximumRows = maxRowsToFetch;
                    archivedIncidentQuery.StartRowIndex = 0;

                    // Get the data.
                    try
                    {
                        // Archived incidents are fetched through their own collection service with
                        // their own timeout setting; success replaces the empty collection.
                        archivedIncidents = ArchivedIncidentCollectionService.Get(archivedIncidentQuery, archivedIncidentLoadSpan, Settings.Default.Fenvolia_cSupport_GlobalSearch_ArchivedIncidentTimeout);
                    }
                    catch (SqlException ex)
                    {
                        if (ex.ErrorCode == -2146232060)
                        {
                            ArchivedIncident timeout = new ArchivedIncident();
                            // IncidentNumber takes the placeholder label because archived rows
                            // show IncidentNumber as their text.
                            timeout.IncidentNumber = "(Timeout Occurred)";
                            // After this, archivedIncidents holds exactly one item, so the
                            // Archived Incident section appears with a single placeholder row.
                            archivedIncidents.Add(timeout);

                            // Publish timeout event in Global Search
                            Exception se = new FenvoliaException(
                                                   string.Format("Timeout occurred searching {0} with a timeout of {1} second(s).",
                                                   "Archived Incidents",
                                                   Settings.Default.Fenvolia_cSupport_GlobalSearch_ArchivedIncidentTimeout), ex);
                            // Published with the module label "Archived Incidents" and the
                            // archived timeout value.
                            ExceptionManager.Publish(se);
                        }
                        else
                            ExceptionManager.Publish(ex);
                    }
                    catch (Exception ex)
                    {
                        // Non-SQL failures are published and the archived section is simply left
                        // out of the results.
                        ExceptionManager.Publish(ex);
                    }
                    // End Get Data
                    #endregion
                }

                // Problems need the Problem permission and a ProblemTimeout above zero.
                if (QueryService.HasPermission(QueryEngineModule.Problem, rep) && Settings.Default.Fenvolia_cSupport_GlobalSearch_ProblemTimeout > 0)
                {
                    #region Problem
                    // Create the query.
                    EntityQuery problemQuery = new EntityQuery();
                    List<EntityQuery.SearchFilter> problemSearchFilters =
                        new List<EntityQuery.SearchFilter>();
                    EntityQuery.SearchFilterGroup problemSearchFilterGroup =
                        new EntityQuery.SearchFilterGroup(false);

                    // Eight problem fields are searched: short and long descriptions, root cause,
                    // workaround, resolution, number, and the assignee's first and last names.
                    problemSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "ShortDescription",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    problemSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "LongDescription",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    problemSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "RootCause",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    problemSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "WorkAround",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    problemSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Resolution",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    problemSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Number",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    problemSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Assignee.FirstName",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    problemSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Assignee.LastName",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    problemSearchFilters.Add(problemSearchFilterGroup);
                    problemQuery.SearchFilters = problemSearchFilters;

                    // Sorting.
                    problemQuery.SortExpression = "CreatedDate DESC";

                    // Paging.
                    problemQuery.EnablePaging = true;
                    // Requests the ten newest matching problems, by CreatedDate descending.
                    problemQuery.MaximumRows = maxRowsToFetch;
                    problemQuery.StartRowIndex = 0;

                    // Get the data.
                    try
                    {
                        // On success the fetched problems replace the empty collection. On failure
                        // the empty collection is kept, with only the placeholder added in the
                        // timeout case.
                        problems = ProblemCollectionService.Get(problemQuery, problemLoadSpan, Settings.Default.Fenvolia_cSupport_GlobalSearch_ProblemTimeout);
                    }
                    catch (SqlException ex)
                    {
                        if (ex.ErrorCode == -2146232060)
                        {
                            Problem timeout = new Problem();
                            // Problems show Number as row text, so the placeholder label is stored
                            // there.
                            timeout.Number = "(Timeout Occurred)";
                            problems.Add(timeout);

                            // Publish timeout event in Global Search
                            Exception se = new FenvoliaException(
                                                   string.Format("Timeout occurred searching {0} with a timeout of {1} second(s).",
                                                   "Problems",
                                                   Settings.Default.Fenvolia_cSupport_GlobalSearch_ProblemTimeout), ex);
                            ExceptionManager.Publish(se);
                        }
                        else
                            ExceptionManager.Publish(ex);
                    }
                    catch (Exception ex)
                    {
                        ExceptionManager.Publish(ex);
                    }
                    // End Get Data
                    #endregion
                }

                // Changes need the Change permission and a ChangeTimeout above zero.
                if (QueryService.HasPermission(QueryEngineModule.Change, rep) && Settings.Default.Fenvolia_cSupport_GlobalSearch_ChangeTimeout > 0)
                {
                    #region Change
                    // Create the query.
                    EntityQuery changeQuery = new EntityQuery();
                    List<EntityQuery.SearchFilter> changeSearchFilters =
                        new List<EntityQuery.SearchFilter>();
                    EntityQuery.SearchFilterGroup changeSearchFilterGroup =
                        new EntityQuery.SearchFilterGroup(false);

                    // Nine change fields are searched: Reason, Description, Results, Number, the
                    // customer's and assignee's first and last names, and the customer's company
                    // name.
                    changeSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Reason",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    changeSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Description",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    changeSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Results",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    changeSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Number",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    changeSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Customer.FirstName",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    changeSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Customer.LastName",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    changeSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Assignee.FirstName",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    changeSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Assignee.LastName",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    changeSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Customer.Company.Name",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    changeSearchFilters.Add(changeSearchFilterGroup);
                    changeQuery.SearchFilters = changeSearchFilters;

                    // Sorting.
                    changeQuery.SortExpression = "CreatedDate DESC";

                    // Paging.
                    changeQuery.EnablePaging = true;
                    // Requests the ten most recent matching changes, by CreatedDate descending.
                    changeQuery.MaximumRows = maxRowsToFetch;
                    changeQuery.StartRowIndex = 0;

                    // Get the data.
                    try
                    {
                        // The fetched changes, the placeholder or the empty collection end up in
                        // changes, which the Changes section reads later.
                        changes = ChangeCollectionService.Get(changeQuery, changeLoadSpan, Settings.Default.Fenvolia_cSupport_GlobalSearch_ChangeTimeout);
                    }
                    catch (SqlException ex)
                    {
                        if (ex.ErrorCode == -2146232060)
                        {
                            Change timeout = new Change();
                            // The placeholder label goes in Number, the field the change rows
                            // display.
                            timeout.Number = "(Timeout Occurred)";
                            changes.Add(timeout);

                            // Publish timeout event in Global Search
                            Exception se = new FenvoliaException(
                                                   string.Format("Timeout occurred searching {0} with a timeout of {1} second(s).",
                                                   "Changes",
                                                   Settings.Default.Fenvolia_cSupport_GlobalSearch_ChangeTimeout), ex);
                            // Published with the label "Changes" and the ChangeTimeout value.
                            ExceptionManager.Publish(se);
                        }
                        else
                            ExceptionManager.Publish(ex);
                    }
                    catch (Exception ex)
                    {
                        ExceptionManager.Publish(ex);
                    }
                    // End Get Data
                    #endregion
                }

                // Purchases need the Purchase permission and a PurchaseTimeout above zero.
                if (QueryService.HasPermission(QueryEngineModule.Purchase, rep) && Settings.Default.Fenvolia_cSupport_GlobalSearch_PurchaseTimeout > 0)
                {
                    #region Purchase
                    // Create the query.
                    EntityQuery purchaseQuery = new EntityQuery();
                    List<EntityQuery.SearchFilter> purchaseSearchFilters =
                        new List<EntityQuery.SearchFilter>();
                    EntityQuery.SearchFilterGroup purchaseSearchFilterGroup =
                        new EntityQuery.SearchFilterGroup(false);

                    // Fifteen criteria in all: ShortDescription, Comments and Number, then first
                    // and last names for each of the six linked people, the rep and customer
                    // versions of recipient, requester and bill-to.
                    purchaseSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "ShortDescription",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    purchaseSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Comments",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    purchaseSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Number",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    purchaseSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "RepRecipient.FirstName",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    purchaseSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "RepRecipient.LastName",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    purchaseSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "CustomerRecipient.FirstName",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    purchaseSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "CustomerRecipient.LastName",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    purchaseSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "RepRequestedBy.FirstName",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    purchaseSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "RepRequestedBy.LastName",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    purchaseSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "CustomerRequestedBy.FirstName",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    purchaseSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "CustomerRequestedBy.LastName",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    purchaseSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "RepBillTo.FirstName",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    purchaseSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "RepBillTo.LastName",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    purchaseSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "CustomerBillTo.FirstName",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    purchaseSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "CustomerBillTo.LastName",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    purchaseSearchFilters.Add(purchaseSearchFilterGroup);
                    purchaseQuery.SearchFilters = purchaseSearchFilters;

                    // Sorting.
                    purchaseQuery.SortExpression = "CreatedDate DESC";

                    // Paging.
                    purchaseQuery.EnablePaging = true;
                    // Requests the ten most recent matching purchases, by CreatedDate descending.
                    purchaseQuery.MaximumRows = maxRowsToFetch;
                    purchaseQuery.StartRowIndex = 0;

                    // Get the data.
                    try
                    {
                        // Purchase fetch with the purchase span and timeout. A failure leaves
                        // purchases empty except for a placeholder in the timeout case.
                        purchases = PurchaseCollectionService.Get(purchaseQuery, purchaseLoadSpan, Settings.Default.Fenvolia_cSupport_GlobalSearch_PurchaseTimeout);
                    }
                    catch (SqlException ex)
                    {
                        if (ex.ErrorCode == -2146232060)
                        {
                            Purchase timeout = new Purchase();
                            // The placeholder purchase carries its label in Number, which is the
                            // purchase rows' text.
                            timeout.Number = "(Timeout Occurred)";
                            purchases.Add(timeout);

                            // Publish timeout event in Global Search
                            Exception se = new FenvoliaException(
                                                   string.Format("Timeout occurred searching {0} with a timeout of {1} second(s).",
                                                   "Purchases",
                                                   Settings.Default.Fenvolia_cSupport_GlobalSearch_PurchaseTimeout), ex);
                            ExceptionManager.Publish(se);
                        }
                        else
                            ExceptionManager.Publish(ex);
                    }
                    catch (Exception ex)
                    {
                        ExceptionManager.Publish(ex);
                    }
                    // End Get Data
                    #endregion
                }

                // Assets need the Asset permission and an AssetTimeout above zero.
                if (QueryService.HasPermission(QueryEngineModule.Asset, rep) && Settings.Default.Fenvolia_cSupport_GlobalSearch_AssetTimeout > 0)
                {
                    #region Asset
                    // Create the query.
                    EntityQuery assetQuery = new EntityQuery();
                    List<EntityQuery.SearchFilter> assetSearchFilters =
                        new List<EntityQuery.SearchFilter>();
                    EntityQuery.SearchFilterGroup assetSearchFilterGroup =
                        new EntityQuery.SearchFilterGroup(false);

                    // Four asset fields are searched: Name, Comments, TagNumber and SerialNumber.
                    assetSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Name",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    assetSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Comments",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    assetSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "TagNumber",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    assetSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "SerialNumber",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    assetSearchFilters.Add(assetSearchFilterGroup);
                    assetQuery.SearchFilters = assetSearchFilters;

                    // Sorting.
                    assetQuery.SortExpression = "Name";

                    // Paging.
                    assetQuery.EnablePaging = true;
                    // Assets are sorted by Name, so the first ten matching assets in alphabetical
                    // order are requested, not the newest.
                    assetQuery.MaximumRows = maxRowsToFetch;
                    assetQuery.StartRowIndex = 0;

                    // Get the data.
                    try
                    {
                        // Asset fetch with the asset span and AssetTimeout; success replaces the
                        // empty assets collection.
                        assets = AssetCollectionService.Get(assetQuery, assetLoadSpan, Settings.Default.Fenvolia_cSupport_GlobalSearch_AssetTimeout);
                    }
                    catch (SqlException ex)
                    {
                        if (ex.ErrorCode == -2146232060)
                        {
                            Asset timeout = new Asset();
                            // Asset rows show Name, so the placeholder label is stored in Name.
                            timeout.Name = "(Timeout Occurred)";
                            assets.Add(timeout);

                            // Publish timeout event in Global Search
                            Exception se = new FenvoliaException(
                                                   string.Format("Timeout occurred searching {0} with a timeout of {1} second(s).",
                                                   "Assets",
                                                   Settings.Default.Fenvolia_cSupport_GlobalSearch_AssetTimeout), ex);
                            ExceptionManager.Publish(se);
                        }
                        else
                            ExceptionManager.Publish(ex);
                    }
                    catch (Exception ex)
                    {
                        ExceptionManager.Publish(ex);
                    }
                    // End Get Data
                    #endregion
                }

                // Companies need the Company permission and a CompanyTimeout above zero.
                if (QueryService.HasPermission(QueryEngineModule.Company, rep) && Settings.Default.Fenvolia_cSupport_GlobalSearch_CompanyTimeout > 0)
                {
                    #region Company
                    // Create the query.
                    EntityQuery companyQuery = new EntityQuery();
                    List<EntityQuery.SearchFilter> companySearchFilters =
                        new List<EntityQuery.SearchFilter>();
                    EntityQuery.SearchFilterGroup companySearchFilterGroup =
                        new EntityQuery.SearchFilterGroup(false);

                    // Three company fields are searched: Name and the mailing city and state.
                    // Phone is switched on for the tooltip but is not searched.
                    companySearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Name",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    companySearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "MailingAddressCity",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    companySearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "MailingAddressState",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    companySearchFilters.Add(companySearchFilterGroup);
                    companyQuery.SearchFilters = companySearchFilters;

                    // Sorting.
                    companyQuery.SortExpression = "Name";

                    // Paging.
                    companyQuery.EnablePaging = true;
                    // Requests the first ten matching companies in Name order.
                    companyQuery.MaximumRows = maxRowsToFetch;
                    companyQuery.StartRowIndex = 0;

                    // Get the data.
                    try
                    {
                        // Company fetch with CompanyTimeout; success replaces the empty companies
                        // collection.
                        companies = CompanyCollectionService.Get(companyQuery, companyLoadSpan, Settings.Default.Fenvolia_cSupport_GlobalSearch_CompanyTimeout);
                    }
                    catch (SqlException ex)
                    {
                        if (ex.ErrorCode == -2146232060)
                        {
                            Company timeout = new Company();
                            // The placeholder label goes in Name, the company rows' text.
                            timeout.Name = "(Timeout Occurred)";
                            companies.Add(timeout);

                            // Publish timeout event in Global Search
                            Exception se = new FenvoliaException(
                                                   string.Format("Timeout occurred searching {0} with a timeout of {1} second(s).",
                                                   "Companies",
                                                   Settings.Default.Fenvolia_cSupport_GlobalSearch_CompanyTimeout), ex);
                            ExceptionManager.Publish(se);
                        }
                        else
                            ExceptionManager.Publish(ex);
                    }
                    catch (Exception ex)
                    {
                        ExceptionManager.Publish(ex);
                    }
                    // End Get Data
                    #endregion
                }

                // Knowledge entries are gated only on their timeout setting. No HasPermission call
                // is made for this module, so any rep reaches this query when
                // KnowledgeEntryTimeout is above zero. Group-access narrowing, when switched on,
                // happens after the fetch below.
                if (Settings.Default.Fenvolia_cSupport_GlobalSearch_KnowledgeEntryTimeout > 0)
                {
                    #region Knowledge Entry
                    // Create the query.
                    EntityQuery knowledgeEntryQuery = new EntityQuery();
                    List<EntityQuery.SearchFilter> knowledgeEntrySearchFilters =
                        new List<EntityQuery.SearchFilter>();
                    EntityQuery.SearchFilterGroup knowledgeEntrySearchFilterGroup =
                        new EntityQuery.SearchFilterGroup(false);

                    // Six knowledge fields are searched: Problem, Resolution, ErrorMessage,
                    // SolutionSteps, Cause and Number.
                    knowledgeEntrySearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Problem",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    knowledgeEntrySearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Resolution",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    knowledgeEntrySearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "ErrorMessage",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    knowledgeEntrySearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "SolutionSteps",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    knowledgeEntrySearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Cause",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    knowledgeEntrySearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Number",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    knowledgeEntrySearchFilters.Add(knowledgeEntrySearchFilterGroup);
                    knowledgeEntryQuery.SearchFilters = knowledgeEntrySearchFilters;

                    // Sorting.
                    knowledgeEntryQuery.SortExpression = "CreatedDate DESC";

                    // Paging.
                    knowledgeEntryQuery.EnablePaging = true;
                    // Requests the ten most recent matching entries, by CreatedDate descending,
                    // before any group-access narrowing.
                    knowledgeEntryQuery.MaximumRows = maxRowsToFetch;
                    knowledgeEntryQuery.StartRowIndex = 0;

                    // Get the data.
                    try
                    {
                        // The returned page is held locally, may then be replaced by its filtered
                        // subset, and is assigned to entries only after that step succeeds.
                        KnowledgeEntryCollection fetchedEntries = KnowledgeEntryCollectionService.Get(knowledgeEntryQuery, knowledgeEntryLoadSpan, Settings.Default.Fenvolia_cSupport_GlobalSearch_KnowledgeEntryTimeout);
                        // When SysConfig.Incident.Categories.Enabled is true, the page is narrowed
                        // by GetEntriesByGroupAccess for rep. That narrowing runs after paging, so
                        // fewer than ten entries can remain even when more than ten records match.
                        if (SysConfig.Incident.Categories.Enabled)
                            fetchedEntries = KnowledgeEntryCollectionService.GetEntriesByGroupAccess(fetchedEntries, rep);
                        entries = fetchedEntries;
                    }
                    catch (SqlException ex)
                    {
                        // Timeout handling mirrors the other modules. A failure inside
                        // GetEntriesByGroupAccess reaches these same handlers, because that call
                        // sits in the same try block.
                        if (ex.ErrorCode == -2146232060)
                        {
                            KnowledgeEntry timeout = new KnowledgeEntry();
                            // Knowledge rows show Number, so the placeholder label goes there.
                            timeout.Number = "(Timeout Occurred)";
                            entries.Add(timeout);

                            // Publish timeout event in Global Search
                            Exception se = new FenvoliaException(
                                                   string.Format("Timeout occurred searching {0} with a timeout of {1} second(s).",
                                                   "Knowledge Entries",
                                                   Settings.Default.Fenvolia_cSupport_GlobalSearch_KnowledgeEntryTimeout), ex);
                            ExceptionManager.Publish(se);
                        }
                        else
                            ExceptionManager.Publish(ex);
                    }
                    catch (Exception ex)
                    {
                        ExceptionManager.Publish(ex);
                    }
                    // End Get Data
                    #endregion
                }

                // Products need the Product permission and a ProductTimeout above zero.
                if (QueryService.HasPermission(QueryEngineModule.Product, rep) && Settings.Default.Fenvolia_cSupport_GlobalSearch_ProductTimeout > 0)
                {
                    #region Product
                    // Create the query.
                    EntityQuery productQuery = new EntityQuery();
                    List<EntityQuery.SearchFilter> productSearchFilters =
                        new List<EntityQuery.SearchFilter>();
                    EntityQuery.SearchFilterGroup productSearchFilterGroup =
                        new EntityQuery.SearchFilterGroup(false);

                    // Only Name and Description are searched for products.
                    productSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Name",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    productSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Description",
                                                             EntityQuery.SearchFilterCondition.Contains,
                                                             filterString));
                    productSearchFilters.Add(productSearchFilterGroup);
                    productQuery.SearchFilters = productSearchFilters;

                    // Sorting.
                    productQuery.SortExpression = "Name";

                    // Paging.
                    productQuery.EnablePaging = true;
                    // Requests the first ten matching products in Name order.
                    productQuery.MaximumRows = maxRowsToFetch;
                    productQuery.StartRowIndex = 0;

                    // Get the data.
                    try
                    {
                        // On success products is replaced; on a timeout it holds only the
                        // placeholder added below.
                        products = ProductCollectionService.Get(productQuery, productLoadSpan, Settings.Default.Fenvolia_cSupport_GlobalSearch_ProductTimeout);
                    }
                    catch (SqlException ex)
                    {
                        if (ex.ErrorCode == -2146232060)
                        {
                            Product timeout = new Product();
                            // The placeholder label goes in Name, the product rows' text.
                            timeout.Name = "(Timeout Occurred)";
                            products.Add(timeout);

                            // Publish timeout event in Global Search
                            Exception se = new FenvoliaException(
                                                   string.Format("Timeout occurred searching {0} with a timeout of {1} second(s).",
                                                   "Products",
                                                   Settings.Default.Fenvolia_cSupport_GlobalSearch_ProductTimeout), ex);
                            ExceptionManager.Publish(se);
                        }
                        else
                            ExceptionManager.Publish(ex);
                    }
                    catch (Exception ex)
                    {
                        ExceptionManager.Publish(ex);
                    }
                    // End Get Data
                    #endregion
                }

                // Headlines need the Headline permission and a HeadlineTimeout above zero.
                if (QueryService.HasPermission(QueryEngineModule.Headline, rep) && Settings.Default.Fenvolia_cSupport_GlobalSearch_HeadlineTimeout > 0)
                {
                    #region Headline
                    // Create the query.
                    EntityQuery headlineQuery = new EntityQuery();
                    List<EntityQuery.SearchFilter> headlineSearchFilters = new List<EntityQuery.SearchFilter>();
                    EntityQuery.SearchFilterGroup headlineSearchFilterGroup = new EntityQuery.SearchFilterGroup(false);

                    // Headlines are matched on Message and Details only.
                    headlineSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Message", EntityQuery.SearchFilterCondition.Contains, filterString));
                    headlineSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Details", EntityQuery.SearchFilterCondition.Contains, filterString));
                    headlineSearchFilters.Add(headlineSearchFilterGroup);
                    headlineQuery.SearchFilters = headlineSearchFilters;

                    // Sorting.
                    headlineQuery.SortExpression = "Message";

                    // Paging.
                    headlineQuery.EnablePaging = true;
                    // Requests the first ten matching headlines in Message order.
                    headlineQuery.MaximumRows = maxRowsToFetch;
                    headlineQuery.StartRowIndex = 0;

                    // Get the data.
                    try
                    {
                        // Headline fetch with HeadlineTimeout; the assignment replaces the empty
                        // headlines collection.
                        headlines = HeadlineCollectionService.Get(headlineQuery, headlinesLoadSpan, Settings.Default.Fenvolia_cSupport_GlobalSearch_HeadlineTimeout);

                    }
                    catch (SqlException ex)
                    {
                        if (ex.ErrorCode == -2146232060)
                        {
                            Headline timeout = new Headline();
                            // The placeholder label goes in Message, which headline rows cut to 25
                            // characters. "(Timeout Occurred)" is 18 characters, so it is shown
                            // whole.
                            timeout.Message = "(Timeout Occurred)";
                            headlines.Add(timeout);
                            
                            // Publish timeout event in Global Search
                            Exception se = new FenvoliaException(
                                                   string.Format("Timeout occurred searching {0} with a timeout of {1} second(s).",
                                                   "Headlines",
                                                   Settings.Default.Fenvolia_cSupport_GlobalSearch_HeadlineTimeout), ex);
                            ExceptionManager.Publish(se);
                        }
                        else
                            ExceptionManager.Publish(ex);
                    }
                    catch (Exception ex)
                    {
                        ExceptionManager.Publish(ex);
                    }
                    // End Get Data
                    #endregion
                }

                // FAQs need the FrequentlyAskedQuestion permission and a FaqTimeout above zero.
                if (QueryService.HasPermission(QueryEngineModule.FrequentlyAskedQuestion, rep) && Settings.Default.Fenvolia_cSupport_GlobalSearch_FaqTimeout > 0)
                {
                    #region FAQ
                    // Create the query.
                    EntityQuery faqQuery = new EntityQuery();
                    List<EntityQuery.SearchFilter> faqSearchFilters = new List<EntityQuery.SearchFilter>();
                    EntityQuery.SearchFilterGroup faqSearchFilterGroup = new EntityQuery.SearchFilterGroup(false);

                    // Three FAQ fields are searched: Topic.Label through the linked topic,
                    // Question and Answer.
                    faqSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Topic.Label", EntityQuery.SearchFilterCondition.Contains, filterString));
                    faqSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Question", EntityQuery.SearchFilterCondition.Contains, filterString));
                    faqSearchFilterGroup.SearchFilters.Add(
                        new EntityQuery.SearchFilterCriteria(false, "Answer", EntityQuery.SearchFilterCondition.Contains, filterString));
                    faqSearchFilters.Add(faqSearchFilterGroup);
                    faqQuery.SearchFilters = faqSearchFilters;

                    // Sorting.
                    faqQuery.SortExpression = "Question";

                    // Paging.
                    faqQuery.EnablePaging = true;
                    // Requests the first ten matching FAQs in Question order.
                    faqQuery.MaximumRows = maxRowsToFetch;
                    faqQuery.StartRowIndex = 0;

                    // Get the data.
                    try
                    {
                        // FAQ fetch with FaqTimeout; success replaces the empty faqs collection.
                        faqs = FrequentlyAskedQuestionCollectionService.Get(faqQuery, faqLoadSpan, Settings.Default.Fenvolia_cSupport_GlobalSearch_FaqTimeout);
                    }
                    catch (SqlException ex)
                    {
                        if (ex.ErrorCode == -2146232060)
                        {
                            FrequentlyAskedQuestion timeout = new FrequentlyAskedQuestion();
                            // The placeholder label goes in Question, which FAQ rows cut to 25
                            // characters. At 18 characters the label fits whole.
                            timeout.Question = "(Timeout Occurred)";
                            faqs.Add(timeout);

                            // Publish timeout event in Global Search
                            Exception se = new FenvoliaException(
                                                   string.Format("Timeout occurred searching {0} with a timeout of {1} second(s).",
                                                   "FAQs",
                                                   Settings.Default.Fenvolia_cSupport_GlobalSearch_FaqTimeout), ex);
                            ExceptionManager.Publish(se);
                        }
                        else
                            ExceptionManager.Publish(ex);
                    }
                    catch (Exception ex)
                    {
                        ExceptionManager.Publish(ex);
                    }
                    // End Get Data
                    #endregion
                }

                // Service contracts need the ServiceContract permission and a
                // ServiceContractTimeout above zero.
                if (QueryService.HasPermission(QueryEngineModule.ServiceContract, rep) && Settings.Default.Fenvolia_cSupport_GlobalSearch_ServiceContractTimeout > 0)
                {
                    #region Service Contract
                    // Create the query.
                    EntityQuery serviceContractQuery = new EntityQuery();
                    List<EntityQuery.SearchFilter> serviceContractSearchFilters = new List<EntityQuery.SearchFilter>();
                    EntityQuery.SearchFilterGroup serviceContractSearchFilterGroup = new EntityQuery.SearchFilterGroup(false);

                    // Four service contract fields are searched: Number, Name, ContractID and
                    // Comments.
                    serviceContractSearchFilterGroup.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "Number", EntityQuery.SearchFilterCondition.Contains, filterString));
                    serviceContractSearchFilterGroup.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "Name", EntityQuery.SearchFilterCondition.Contains, filterString));
                    serviceContractSearchFilterGroup.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "ContractID", EntityQuery.SearchFilterCondition.Contains, filterString));
                    serviceContractSearchFilterGroup.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "Comments", EntityQuery.SearchFilterCondition.Contains, filterString));
                    serviceContractSearchFilters.Add(serviceContractSearchFilterGroup);
                    serviceContractQuery.SearchFilters = serviceContractSearchFilters;

                    // Sorting.
                    serviceContractQuery.SortExpression = "Name";

                    // Paging.
                    serviceContractQuery.EnablePaging = true;
                    // Requests the first ten matching contracts in Name order.
                    serviceContractQuery.MaximumRows = maxRowsToFetch;
                    serviceContractQuery.StartRowIndex = 0;

                    // Get the data.
                    try
                    {
                        // Service contract fetch with ServiceContractTimeout; success replaces the
                        // empty collection.
                        serviceContracts = ServiceContractCollectionService.Get(serviceContractQuery, serviceContractLoadSpan, Settings.Default.Fenvolia_cSupport_GlobalSearch_ServiceContractTimeout);
                    }
                    catch (SqlException ex)
                    {
                        if (ex.ErrorCode == -2146232060)
                        {
                            ServiceContract timeout = new ServiceContract();
                            // The placeholder label goes in Number, the contract rows' text.
                            timeout.Number = "(Timeout Occurred)";
                            serviceContracts.Add(timeout);

                            // Publish timeout event in Global Search
                            Exception se = new FenvoliaException(
                                                   string.Format("Timeout occurred searching {0} with a timeout of {1} second(s).",
                                                   "Service Contracts",
                                                   Settings.Default.Fenvolia_cSupport_GlobalSearch_ServiceContractTimeout), ex);
                            // This is the last module. After it the method goes straight on to
                            // building rows from whatever each collection now holds.
                            ExceptionManager.Publish(se);
                        }
                        else
                            ExceptionManager.Publish(ex);
                    }
                    catch (Exception ex)
                    {
                        ExceptionManager.Publish(ex);
                    }
                    #endregion
                }
                #endregion
            }

            #region Populate Result List
            // Rows are emitted in this fixed order, not the query order: Incident, Archived
            // Incident, Problem, Change, Purchase, Product, Knowledge Entry, Customer, Company,
            // Asset, Headline, FAQ, Service Contract. A section appears only when its collection
            // has at least one item, a timeout placeholder included.
            List<SearchComboBoxItemData> results = new List<SearchComboBoxItemData>();

            // Incidents.
            if (incidents.Count > 0)
            {
                // Each section starts with a header row. It has text such as "-- Incident --", CSS
                // class "headerItem", and a Value of three colon-separated parts: the module name,
                // 0, and whether rep may create a new record.
                searchComboBoyItemData = new SearchComboBoxItemData();
                searchComboBoyItemData.Text = string.Format("-- {0} --", "Incident");
                // bool.ToString() yields "True" or "False", lowered here. A rep with
                // Incident_Create_New gets "Incident:0:true" and one without it gets
                // "Incident:0:false".
                searchComboBoyItemData.Value = string.Format("{0}:0:{1}", QueryEngineModule.Incident.ToString(),
                                                                          rep.Roles.Contains(PermissionRoleTypes.Incident_Create_New).ToString().ToLower());
                searchComboBoyItemData.CssClass = "headerItem";
                // The "New Incident..." tooltip is set only with the create role; otherwise the
                // header keeps whatever ToolTip a new SearchComboBoxItemData starts with.
                if (rep.Roles.Contains(PermissionRoleTypes.Incident_Create_New))
                    searchComboBoyItemData.ToolTip = string.Format("New {0}...", "Incident");
                // The header is added before any record rows, so each section reads header first,
                // then its records in the order the query returned them.
                results.Add(searchComboBoyItemData);

                foreach (Incident incident in incidents)
                {
                    searchComboBoyItemData = new SearchComboBoxItemData();
                    searchComboBoyItemData.Text = incident.Number;
                    // Record rows use a two-part Value, the module name and the record's
                    // Identifier, while header values have three parts.
                    searchComboBoyItemData.Value = string.Format("{0}:{1}", QueryEngineModule.Incident.ToString(), incident.Identifier.ToString());
                    searchComboBoyItemData.CssClass = "regularItem";
                    // Each tooltip line ends with newLine, and the final summary is prefixed with
                    // one, so the summary follows a blank line. The text reads "Assignee:
                    // A[NL]Customer: C[NL]Status: S[NL]Priority: P[NL][NL]summary", where [NL] is
                    // Environment.NewLine, or two spaces for Firefox.
                    toolTip.AppendFormat("Assignee: {0}{1}", incident.Assignee.DisplayName, newLine);
                    toolTip.AppendFormat("Customer: {0}{1}", incident.Customer.DisplayName, newLine);
                    toolTip.AppendFormat("Status: {0}{1}", incident.Status.Label, newLine);
                    toolTip.AppendFormat("Priority: {0}{1}", incident.Priority, newLine);
                    // The summary uses a non-empty ShortDescription, otherwise IssueDescription
                    // with every "<BR>" removed. String.Replace is case-sensitive, so "<br>"
                    // stays. Either text is cut to 50 characters plus "...": an 80-character
                    // description shows 53 characters, and a 50-character one stays as it is.
                    toolTip.AppendFormat("{0}{1}", newLine, incident.ShortDescription.Length > 0 ? SubstringHelper(incident.ShortDescription, 0, 50, "...") : SubstringHelper(incident.IssueDescription.Replace("<BR>", string.Empty), 0, 50, "..."));
                    searchComboBoyItemData.ToolTip = toolTip.ToString();
                    // A fresh StringBuilder is made for each row; without it each tooltip would
                    // also carry every earlier row's lines.
                    toolTip = new StringBuilder();
                    results.Add(searchComboBoyItemData);
                }
            }

            // ArchivedIncidents.
            if (archivedIncidents.Count > 0)
            {
                searchComboBoyItemData = new SearchComboBoxItemData();
                searchComboBoyItemData.Text = string.Format("-- {0} --", "Archived Incident");
                // The archived header always has "false" as its third part and never gets a
                // "New..." tooltip, whatever roles rep holds.
                searchComboBoyItemData.Value = string.Format("{0}:0:false", QueryEngineModule.ArchivedIncident.ToString());
                searchComboBoyItemData.CssClass = "headerItem";
                results.Add(searchComboBoyItemData);

                foreach (ArchivedIncident archivedIncident in archivedIncidents)
                {
                    searchComboBoyItemData = new SearchComboBoxItemData();
                    searchComboBoyItemData.Text = archivedIncident.IncidentNumber;
                    searchComboBoyItemData.Value = string.Format("{0}:{1}", QueryEngineModule.ArchivedIncident.ToString(), archivedIncident.Identifier.ToString());
                    searchComboBoyItemData.CssClass = "regularItem";
                    // Assignee and Customer are printed as they are, being the flat values
                    // switched on for archived incidents. The summary is Description with "<BR>"
                    // removed, cut to 50 characters.
                    toolTip.AppendFormat("Assignee: {0}{1}", archivedIncident.Assignee, newLine);
                    toolTip.AppendFormat("Customer: {0}{1}", archivedIncident.Customer, newLine);
                    toolTip.AppendFormat("{0}{1}", newLine, SubstringHelper(archivedIncident.Description.Replace("<BR>", string.Empty), 0, 50, "..."));
                    searchComboBoyItemData.ToolTip = toolTip.ToString();
                    toolTip = new StringBuilder();
                    results.Add(searchComboBoyItemData);
                }
            }

            // Problems.
            if (problems.Count > 0)
            {
                searchComboBoyItemData = new SearchComboBoxItemData();
                searchComboBoyItemData.Text = string.Format("-- {0} --", "Problem");
                // For the problem header, the third Value part and the "New Problem..." tooltip
                // both follow the Problem_Create_New role.
                searchComboBoyItemData.Value = string.Format("{0}:0:{1}", QueryEngineModule.Problem.ToString(),
                                                             rep.Roles.Contains(PermissionRoleTypes.Problem_Create_New).ToString().ToLower());
                searchComboBoyItemData.CssClass = "headerItem";
                if (rep.Roles.Contains(PermissionRoleTypes.Problem_Create_New))
                    searchComboBoyItemData.ToolTip = string.Format("New {0}...", "Problem");
                results.Add(searchComboBoyItemData);

                foreach (Problem problem in problems)
                {
                    searchComboBoyItemData = new SearchComboBoxItemData();
                    searchComboBoyItemData.Text = problem.Number;
                    searchComboBoyItemData.Value = string.Format("{0}:{1}", QueryEngineModule.Problem.ToString(), problem.Identifier.ToString());
                    searchComboBoyItemData.CssClass = "regularItem";
                    // An assignee whose IsNew is true is printed as "Unassigned" instead of its
                    // DisplayName.
                    toolTip.AppendFormat("Assignee: {0}{1}", problem.Assignee.IsNew ? "Unassigned" : problem.Assignee.DisplayName, newLine);
                    toolTip.AppendFormat("Status: {0}{1}", problem.Status.Label, newLine);
                    toolTip.AppendFormat("Priority: {0}{1}", problem.Priority, newLine);
                    // The problem summary is ShortDescription cut to 50 characters, with no
                    // fallback to another field.
                    toolTip.AppendFormat("{0}{1}", newLine, SubstringHelper(problem.ShortDescription, 0, 50, "..."));
                    searchComboBoyItemData.ToolTip = toolTip.ToString();
                    toolTip = new StringBuilder();
                    results.Add(searchComboBoyItemData);
                }
            }

            // Changes.
            if (changes.Count > 0)
            {
                searchComboBoyItemData = new SearchComboBoxItemData();
                searchComboBoyItemData.Text = string.Format("-- {0} --", "Change");
                // The change header follows the Change_Create_New role for both its Value flag and
                // its tooltip.
                searchComboBoyItemData.Value = string.Format("{0}:0:{1}", QueryEngineModule.Change.ToString(),
                                                             rep.Roles.Contains(PermissionRoleTypes.Change_Create_New).ToString().ToLower());
                searchComboBoyItemData.CssClass = "headerItem";
                if (rep.Roles.Contains(PermissionRoleTypes.Change_Create_New))
                    searchComboBoyItemData.ToolTip = string.Format("New {0}...", "Change");
                results.Add(searchComboBoyItemData);

                foreach (Change change in changes)
                {
                    searchComboBoyItemData = new SearchComboBoxItemData();
                    searchComboBoyItemData.Text = change.Number;
                    searchComboBoyItemData.Value = string.Format("{0}:{1}", QueryEngineModule.Change.ToString(), change.Identifier.ToString());
                    searchComboBoyItemData.CssClass = "regularItem";
                    // Same "Unassigned" rule as for problems. The summary is the change Reason cut
                    // to 50 characters.
                    toolTip.AppendFormat("Assignee: {0}{1}", change.Assignee.IsNew ? "Unassigned" : change.Assignee.DisplayName, newLine);
                    toolTip.AppendFormat("Status: {0}{1}", change.Status.Label, newLine);
                    toolTip.AppendFormat("Priority: {0}{1}", change.Priority, newLine);
                    toolTip.AppendFormat("{0}{1}", newLine, SubstringHelper(change.Reason, 0, 50, "..."));
                    searchComboBoyItemData.ToolTip = toolTip.ToString();
                    toolTip = new StringBuilder();
                    results.Add(searchComboBoyItemData);
                }
            }

            // Purchases.
            if (purchases.Count > 0)
            {
                searchComboBoyItemData = new SearchComboBoxItemData();
                searchComboBoyItemData.Text = string.Format("-- {0} --", "Purchase");
                // The purchase header follows Purchasing_Author_Requests rather than a role named
                // after purchases being created.
                searchComboBoyItemData.Value = string.Format("{0}:0:{1}", QueryEngineModule.Purchase.ToString(),
                                                             rep.Roles.Contains(PermissionRoleTypes.Purchasing_Author_Requests).ToString().ToLower());
                searchComboBoyItemData.CssClass = "headerItem";
                if (rep.Roles.Contains(PermissionRoleTypes.Purchasing_Author_Requests))
                    searchComboBoyItemData.ToolTip = string.Format("New {0}...", "Purchase");
                results.Add(searchComboBoyItemData);

                foreach (Purchase purchase in purchases)
                {
                    searchComboBoyItemData = new SearchComboBoxItemData();
                    searchComboBoyItemData.Text = purchase.Number;
                    searchComboBoyItemData.Value = string.Format("{0}:{1}", QueryEngineModule.Purchase.ToString(), purchase.Identifier.ToString());
                    searchComboBoyItemData.CssClass = "regularItem";
                    // Purchase tooltip: the assignee or "Unassigned", the status, then a blank
                    // line and the short description cut to 50 characters.
                    toolTip.AppendFormat("Assignee: {0}{1}", purchase.Assignee.IsNew ? "Unassigned" : purchase.Assignee.DisplayName, newLine);
                    toolTip.AppendFormat("Status: {0}{1}", purchase.Status.Label, newLine);
                    toolTip.AppendFormat("{0}{1}", newLine, SubstringHelper(purchase.ShortDescription, 0, 50, "..."));
                    searchComboBoyItemData.ToolTip = toolTip.ToString();
                    toolTip = new StringBuilder();
                    results.Add(searchComboBoyItemData);
                }
            }

            // Products.
            if (products.Count > 0)
            {
                searchComboBoyItemData = new SearchComboBoxItemData();
                searchComboBoyItemData.Text = string.Format("-- {0} --", "Product");
                // The product header follows Purchasing_Author_Products for both its Value flag
                // and its tooltip.
                searchComboBoyItemData.Value = string.Format("{0}:0:{1}", QueryEngineModule.Product.ToString(),
                                                             rep.Roles.Contains(PermissionRoleTypes.Purchasing_Author_Products).ToString().ToLower());
                searchComboBoyItemData.CssClass = "headerItem";
                if (rep.Roles.Contains(PermissionRoleTypes.Purchasing_Author_Products))
                    searchComboBoyItemData.ToolTip = string.Format("New {0}...", "Product");
                results.Add(searchComboBoyItemData);

                foreach (Product product in products)
                {
                    searchComboBoyItemData = new SearchComboBoxItemData();
                    searchComboBoyItemData.Text = product.Name;
                    searchComboBoyItemData.Value = string.Format("{0}:{1}", QueryEngineModule.Product.ToString(), product.Identifier.ToString());
                    searchComboBoyItemData.CssClass = "regularItem";
                    // Product tooltip: the asset type line, a blank line, then Description cut to
                    // 50 characters.
                    toolTip.AppendFormat("Asset Type: {0}{1}", product.AssetType.Type, newLine);
                    toolTip.AppendFormat("{0}{1}", newLine, SubstringHelper(product.Description, 0, 50, "..."));
                    searchComboBoyItemData.ToolTip = toolTip.ToString();
                    toolTip = new StringBuilder();
                    results.Add(searchComboBoyItemData);
                }
            }

            // KnowledgeBaseEntries.
            if (entries.Count > 0)
            {
                searchComboBoyItemData = new SearchComboBoxItemData();
                searchComboBoyItemData.Text = string.Format("-- {0} --", "Knowledge Entry");
                // The knowledge header always has "true" as its third part and always gets the
                // "New Knowledge Entry..." tooltip; no role is checked here.
                searchComboBoyItemData.Value = string.Format("{0}:0:true", QueryEngineModule.KnowledgeEntry.ToString());
                searchComboBoyItemData.CssClass = "headerItem";
                searchComboBoyItemData.ToolTip = string.Format("New {0}...", "Knowledge Entry");
                results.Add(searchComboBoyItemData);

                foreach (KnowledgeEntry entry in entries)
                {
                    searchComboBoyItemData = new SearchComboBoxItemData();
                    searchComboBoyItemData.Text = entry.Number;
                    searchComboBoyItemData.Value = string.Format("{0}:{1}", QueryEngineModule.KnowledgeEntry.ToString(), entry.Identifier.ToString());
                    searchComboBoyItemData.CssClass = "regularItem";
                    // Knowledge tooltip: author, approval status and source, then a blank line and
                    // the entry's Problem text cut to 50 characters.
                    toolTip.AppendFormat("Author: {0}{1}", entry.Author.DisplayName, newLine);
                    toolTip.AppendFormat("Status: {0}{1}", entry.ApprovalStatus, newLine);
                    toolTip.AppendFormat("Source: {0}{1}", entry.Source, newLine);
                    toolTip.AppendFormat("{0}{1}", newLine, SubstringHelper(entry.Problem, 0, 50, "..."));
                    searchComboBoyItemData.ToolTip = toolTip.ToString();
                    toolTip = new StringBuilder();
                    results.Add(searchComboBoyItemData);
                }
            }

            // Customers.
            if (customers.Count > 0)
            {
                searchComboBoyItemData = new SearchComboBoxItemData();
                searchComboBoyItemData.Text = string.Format("-- {0} --", "Customer");
                // The customer header follows Customer_Create_New for both its Value flag and its
                // tooltip.
                searchComboBoyItemData.Value = string.Format("{0}:0:{1}", QueryEngineModule.Customer.ToString(),
                                                             rep.Roles.Contains(PermissionRoleTypes.Customer_Create_New).ToString().ToLower());
                searchComboBoyItemData.CssClass = "headerItem";
                if (rep.Roles.Contains(PermissionRoleTypes.Customer_Create_New))
                    searchComboBoyItemData.ToolTip = string.Format("New {0}...", "Customer");
                results.Add(searchComboBoyItemData);

                // Customer rows take DisplayName as their text, unlike the Number used by
                // incidents, problems and changes.
                foreach (Customer customer in customers)
                {
                    searchComboBoyItemData = new SearchComboBoxItemData();
                    searchComboBoyItemData.Text = customer.DisplayName;
                    searchComboBoyItemData.Value = string.Format("{0}:{1}", QueryEngineModule.Customer.ToString(), customer.Identifier.ToString());
                    searchComboBoyItemData.CssClass = "regularItem";
                    // The customer tooltip has three lines, each ending in newLine, with no
                    // summary line; its last line reads Company.Name.
                    toolTip.AppendFormat("Email Address: {0}{1}", customer.EmailAddress, newLine);
                    toolTip.AppendFormat("Phone: {0}{1}", customer.Phone, newLine);
                    toolTip.AppendFormat("Company: {0}{1}", customer.Company.Name, newLine);
                    searchComboBoyItemData.ToolTip = toolTip.ToString();
                    toolTip = new StringBuilder();
                    results.Add(searchComboBoyItemData);
                }
            }

            // Companies.
            if (companies.Count > 0)
            {
                searchComboBoyItemData = new SearchComboBoxItemData();
                searchComboBoyItemData.Text = string.Format("-- {0} --", "Company");
                // The company header also follows Customer_Create_New, the same role as the
                // customer header, so either both headers allow creation or neither does.
                searchComboBoyItemData.Value = string.Format("{0}:0:{1}", QueryEngineModule.Company.ToString(),
                                                             rep.Roles.Contains(PermissionRoleTypes.Customer_Create_New).ToString().ToLower());
                searchComboBoyItemData.CssClass = "headerItem";
                if (rep.Roles.Contains(PermissionRoleTypes.Customer_Create_New))
                    searchComboBoyItemData.ToolTip = string.Format("New {0}...", "Company");
                results.Add(searchComboBoyItemData);

                // Company rows take Name as their text.
                foreach (Company company in companies)
                {
                    searchComboBoyItemData = new SearchComboBoxItemData();
                    searchComboBoyItemData.Text = company.Name;
                    searchComboBoyItemData.Value = string.Format("{0}:{1}", QueryEngineModule.Company.ToString(), company.Identifier.ToString());
                    searchComboBoyItemData.CssClass = "regularItem";
                    // Company tooltip: phone and primary contact, each line ending in newLine,
                    // with no summary.
                    toolTip.AppendFormat("Phone: {0}{1}", company.Phone, newLine);
                    toolTip.AppendFormat("Primary Contact: {0}{1}", company.PrimaryContact.DisplayName, newLine);
                    searchComboBoyItemData.ToolTip = toolTip.ToString();
                    toolTip = new StringBuilder();
                    results.Add(searchComboBoyItemData);
                }
            }

            // Assets.
            if (assets.Count > 0)
            {
                searchComboBoyItemData = new SearchComboBoxItemData();
                searchComboBoyItemData.Text = string.Format("-- {0} --", "Asset");
                // The asset header follows Asset_Create_New for both its Value flag and its
                // tooltip.
                searchComboBoyItemData.Value = string.Format("{0}:0:{1}", QueryEngineModule.Asset.ToString(),
                                                             rep.Roles.Contains(PermissionRoleTypes.Asset_Create_New).ToString().ToLower());
                searchComboBoyItemData.CssClass = "headerItem";
                if (rep.Roles.Contains(PermissionRoleTypes.Asset_Create_New))
                    searchComboBoyItemData.ToolTip = string.Format("New {0}...", "Asset");
                results.Add(searchComboBoyItemData);

                foreach (Asset asset in assets)
                {
                    searchComboBoyItemData = new SearchComboBoxItemData();
                    searchComboBoyItemData.Text = asset.Name;
                    searchComboBoyItemData.Value = string.Format("{0}:{1}", QueryEngineModule.Asset.ToString(), asset.Identifier.ToString());
                    searchComboBoyItemData.CssClass = "regularItem";
                    // Asset tooltip: Type.Type and Location, each ending in newLine, with no
                    // summary.
                    toolTip.AppendFormat("Type: {0}{1}", asset.Type.Type, newLine);
                    toolTip.AppendFormat("Location: {0}{1}", asset.Location, newLine);
                    searchComboBoyItemData.ToolTip = toolTip.ToString();
                    toolTip = new StringBuilder();
                    results.Add(searchComboBoyItemData);
                }
            }

            // Headlines.
            if (headlines.Count > 0)
            {
                searchComboBoyItemData = new SearchComboBoxItemData();
                searchComboBoyItemData.Text = string.Format("-- {0} --", "Headline");
                // The headline header follows Headline_Create_New for both its Value flag and its
                // tooltip.
                searchComboBoyItemData.Value = string.Format("{0}:0:{1}", QueryEngineModule.Headline.ToString(),
                                                             rep.Roles.Contains(PermissionRoleTypes.Headline_Create_New).ToString().ToLower());
                searchComboBoyItemData.CssClass = "headerItem";
                if (rep.Roles.Contains(PermissionRoleTypes.Headline_Create_New))
                    searchComboBoyItemData.ToolTip = string.Format("New {0}...", "Headline");
                results.Add(searchComboBoyItemData);

                foreach (Headline headline in headlines)
                {
                    searchComboBoyItemData = new SearchComboBoxItemData();
                    // The row text is Message cut to 25 characters. A 30-character message shows
                    // its first 25 plus "..." (28 characters), and a 25-character one stays whole.
                    searchComboBoyItemData.Text = string.Format("{0}", SubstringHelper(headline.Message, 0, 25, "..."));
                    searchComboBoyItemData.Value = string.Format("{0}:{1}", QueryEngineModule.Headline.ToString(), headline.Identifier.ToString());
                    searchComboBoyItemData.CssClass = "regularItem";
                    // Headline tooltip: audience, a blank line, then Details cut to 50 characters.
                    toolTip.AppendFormat("Audience: {0}{1}", headline.Audience, newLine);
                    toolTip.AppendFormat("{0}{1}", newLine, SubstringHelper(headline.Details, 0, 50, "..."));
                    searchComboBoyItemData.ToolTip = toolTip.ToString();
                    toolTip = new StringBuilder();
                    results.Add(searchComboBoyItemData);
                }
            }

            // FAQs.
            if (faqs.Count > 0)
            {
                searchComboBoyItemData = new SearchComboBoxItemData();
                searchComboBoyItemData.Text = string.Format("-- {0} --", "FAQ");
                // The FAQ header follows FAQ_Create_New_FAQs for both its Value flag and its
                // tooltip.
                searchComboBoyItemData.Value = string.Format("{0}:0:{1}", QueryEngineModule.FrequentlyAskedQuestion.ToString(),
                                                             rep.Roles.Contains(PermissionRoleTypes.FAQ_Create_New_FAQs).ToString().ToLower());
                searchComboBoyItemData.CssClass = "headerItem";
                if (rep.Roles.Contains(PermissionRoleTypes.FAQ_Create_New_FAQs))
                    searchComboBoyItemData.ToolTip = string.Format("New {0}...", "FAQ");
                results.Add(searchComboBoyItemData);

                foreach (FrequentlyAskedQuestion faq in faqs)
                {
                    searchComboBoyItemData = new SearchComboBoxItemData();
                    // The question is cut to 25 characters plus "...", the same limit as headline
                    // messages.
                    searchComboBoyItemData.Text = string.Format("{0}", SubstringHelper(faq.Question, 0, 25, "..."));
                    searchComboBoyItemData.Value = string.Format("{0}:{1}", QueryEngineModule.FrequentlyAskedQuestion.ToString(), faq.Identifier.ToString());
                    searchComboBoyItemData.CssClass = "regularItem";
                    // FAQ tooltip: topic label, a blank line, then Answer cut to 50 characters.
                    toolTip.AppendFormat("Topic: {0}{1}", faq.Topic.Label, newLine);
                    toolTip.AppendFormat("{0}{1}", newLine, SubstringHelper(faq.Answer, 0, 50, "..."));
                    searchComboBoyItemData.ToolTip = toolTip.ToString();
                    toolTip = new StringBuilder();
                    results.Add(searchComboBoyItemData);
                }
            }

            // Service Contracts.
            if (serviceContracts.Count > 0)
            {
                searchComboBoyItemData = new SearchComboBoxItemData();
                searchComboBoyItemData.Text = string.Format("-- {0} --", "Service Contract");
                // The service contract header follows Service_Contract_Author_Create_New for both
                // its Value flag and its tooltip.
                searchComboBoyItemData.Value = string.Format("{0}:0:{1}", QueryEngineModule.ServiceContract.ToString(),
                                                             rep.Roles.Contains(PermissionRoleTypes.Service_Contract_Author_Create_New).ToString().ToLower());
                searchComboBoyItemData.CssClass = "headerItem";
                if (rep.Roles.Contains(PermissionRoleTypes.Service_Contract_Author_Create_New))
                    searchComboBoyItemData.ToolTip = string.Format("New {0}...", "Service Contract");
                results.Add(searchComboBoyItemData);

                foreach (ServiceContract serviceContract in serviceContracts)
                {
                    searchComboBoyItemData = new SearchComboBoxItemData();
                    searchComboBoyItemData.Text = serviceContract.Number;
                    searchComboBoyItemData.Value = string.Format("{0}:{1}", QueryEngineModule.ServiceContract.ToString(), serviceContract.Identifier.ToString());
                    searchComboBoyItemData.CssClass = "regularItem";
                    // Name and ContractID are each cut to 25 characters plus "..." inside the
                    // tooltip; ContractType is printed unchanged.
                    toolTip.AppendFormat("Name: {0}{1}", SubstringHelper(serviceContract.Name, 0, 25, "..."), newLine);
                    toolTip.AppendFormat("Contract ID: {0}{1}", SubstringHelper(serviceContract.ContractID, 0, 25, "..."), newLine);
                    toolTip.AppendFormat("Contract Type: {0}{1}", serviceContract.ContractType, newLine);
                    searchComboBoyItemData.ToolTip = toolTip.ToString();
                    toolTip = new StringBuilder();
                    results.Add(searchComboBoyItemData);
                }
            }
            #endregion

            // Copies the list into the array the caller receives; an empty list yields an empty
            // array.
            return results.ToArray();
        }
        /// <summary>
        /// Shortens without a marker by delegating to the four-argument overload with an empty
        /// suffix.
        /// </summary>
        private static string SubstringHelper(string s, int startIndex, int length)
        {
            return SubstringHelper(s, startIndex, length, string.Empty);
        }
        /// <summary>
        /// Returns s whole when startIndex + length reaches or passes its length; otherwise it
        /// returns length characters from startIndex followed by suffix. Every call in this file
        /// passes startIndex 0.
        /// </summary>
        private static string SubstringHelper(string s, int startIndex, int length, string suffix)
        {
            // With startIndex 0 and length 50, a 50-character string gives 0 + 50 >= 50 and comes
            // back unchanged, while a 51-character string does not and is cut.
            if (startIndex + length >= s.Length)
                return s;

            // The cut result is length characters plus the suffix, so with "..." a limit of 50
            // yields 53 characters and a limit of 25 yields 28.
            return string.Format("{0}{1}", s.Substring(startIndex, length), suffix);
        }
        #endregion
    }
}
