/*
 * Shows one history note in a dialog page, picked by three query-string values. On the first
 * request Page_Load reads and checks the values, then hands them to LoadValuesFromEntry. That
 * method picks a history service from the source code and then the entity code, and fetches the
 * entry with its owner's display name. It then fills the page's literals, label and note div from
 * the result. Postbacks reload nothing, so the values shown come from the first request.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.UI.Common.dialogs
{
    public partial class ViewHistoryNote : LicensedPageBase
    {
        /// <summary>
        /// Does nothing unless all three query values are present and parse to non-zero integers,
        /// so a bad link leaves the dialog's controls at their markup defaults.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request; on postback the controls keep their values through
            // view state rather than being reloaded.
            if (!Page.IsPostBack)
            {
                // These locals get their values only from the TryParse calls below, through out
                // parameters.
                int entryID;
                int entityType;
                int historySource;


                // Get the history ID string
                string HistoryIDString = Request.QueryString["ID"];

                //Get the history Type string
                string HistoryTypeString = Request.QueryString["Type"];

                //Get the entity type string
                string EntityTypeString = Request.QueryString["Entity"];

                //make sure all values requried are there
                if (HistoryIDString != null && HistoryTypeString != null && EntityTypeString != null)
                {
                    //attempt to parse these strings
                    Int32.TryParse(HistoryIDString, out entryID);
                    // TryParse sets the out value to 0 when parsing fails, so "abc" yields 0 and
                    // the check below rejects it; the ignored bool return is not needed for that.
                    // Note that "Entity" feeds entityType and "Type" feeds historySource.
                    Int32.TryParse(EntityTypeString, out entityType);
                    Int32.TryParse(HistoryTypeString, out historySource);

                    // Zero stands for both a missing and an unparsable value, so an ID of 0 is
                    // never loaded; negative numbers still pass this check.
                    if (entryID != 0 && entityType != 0 && historySource != 0)
                    {                        
                        //Load the history values
                        LoadValuesFromEntry(historySource, entityType, entryID);
                    }
                }

            }
        }

        /// <summary>
        /// Branches first on historySource and then on entityType, and each branch calls one typed
        /// history service. Every branch leaves an IHistoryContainer in history, so the shared
        /// display code at the end runs the same way for every kind of history.
        /// </summary>
        private void LoadValuesFromEntry(int historySource, int entityType, int entryID){

            // The compiler requires this to be assigned on every path, which is why each unmatched
            // case falls back to a new RepWorkHistory rather than leaving it unset.
            IHistoryContainer history;

            //if it is from audit
            if (historySource == 1)
            {
                // Title and label are set before the lookup, so they are filled even when the
                // entity code falls through to the blank fallback; an unknown historySource sets
                // neither.
                ltlTitle.Text = "Audit History";
                lblHistoryType.Text = "Audit History";


                if (entityType == 1)
                {
                    // The nested initializer sets Load on the Owner and DisplayName objects the
                    // load span already holds rather than replacing them. That way the owner's
                    // display name comes back with the entry for the author line below.
                    var audLoad = new IncidentAuditHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                    history = IncidentAuditHistoryService.Get(entryID, audLoad);
                }
                else if (entityType == 4)
                {
                    var audLoad = new CompanyAuditHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                    history = CompanyAuditHistoryService.Get(entryID, audLoad);
                }
                else if (entityType == 2)
                {
                    var audLoad = new CustomerAuditHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                    history = CustomerAuditHistoryService.Get(entryID, audLoad);
                }
                else if (entityType == 8)
                {
                    var audLoad = new KnowledgeEntryAuditHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                    history = KnowledgeEntryAuditHistoryService.Get(entryID, audLoad);
                }
                else if (entityType == 512)
                {
                    var audLoad = new HeadlineEntryAuditHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                    history = HeadlineEntryAuditHistoryService.Get(entryID, audLoad);
                }
                else if (entityType == 1024)
                {
                    var audLoad = new FAQAuditHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                    history = FAQAuditHistoryService.Get(entryID, audLoad);
                }
                else if (entityType == 16)
                {
                    var audLoad = new AssetAuditHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                    history = AssetAuditHistoryService.Get(entryID, audLoad);
                }
                else if (entityType == 32)
                {
                    var audLoad = new SoftwareLicenseAuditHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                    history = SoftwareLicenseAuditHistoryService.Get(entryID, audLoad);
                }
                else if (entityType == 64)
                {
                    var audLoad = new ProblemAuditHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                    history = ProblemAuditHistoryService.Get(entryID, audLoad);
                }
                else if (entityType == 128)
                {
                    var audLoad = new ChangeAuditHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                    history = ChangeAuditHistoryService.Get(entryID, audLoad);
                }
                else if (entityType == 256)
                {
                    var audLoad = new PurchaseAuditHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                    history = PurchaseAuditHistoryService.Get(entryID, audLoad);
                }
                else if (entityType == 4096)
                {
                    var audLoad = new ConfigurationItemAuditHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                    history = ConfigurationItemAuditHistoryService.Get(entryID, audLoad);
                }
                else if (entityType == 2048)
                {
                    var audLoad = new ServiceContractAuditHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                    history = ServiceContractAuditHistoryService.Get(entryID, audLoad);
                }
                else
                {
                    // An unmatched audit entity code yields a blank RepWorkHistory, so the dialog
                    // shows the audit title with empty note fields.
                    history = new RepWorkHistory();
                }

            }
            //if it is from customerwork history
            else if (historySource == 4)
            {
                // Unlike audit, this source has no blank fallback: any entity other than 256 or
                // 128 is read through the general CustomerWorkHistoryService.
                ltlTitle.Text = "Customer Work History";
                lblHistoryType.Text = "Customer Work History";


                if (entityType == 256)
                {
                    var load = new PurchaseCustomerWorkHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                    history = PurchaseCustomerWorkHistoryService.Get(entryID, load);
                }
                else if (entityType == 128)
                {
                    var load = new ChangeCustomerWorkHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                    history = ChangeCustomerWorkHistoryService.Get(entryID, load);
                }
                else
                {
                    // Reached for every other entity code, including ones the audit branch handles
                    // with their own services.
                    var load = new CustomerWorkHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                    history = CustomerWorkHistoryService.Get(entryID, load);
                }

            }
            else
            {
                //if it is from the rep work history 
                if (historySource == 2)
                {
                    ltlTitle.Text = "Work History";
                    lblHistoryType.Text = "Work History";

                    if (entityType == 1)
                    {
                        // Rep work entries carry TimeWorked, so this branch keeps the typed result
                        // in workHistory before assigning it to history, whose interface has no
                        // TimeWorked.
                        var load = new RepWorkHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                        var workHistory = RepWorkHistoryService.Get(entryID, load);
                        // Division and remainder by 60 split TimeWorked into the hour and minute
                        // literals. With an integer value of 135, the hour literal gets 2 and the
                        // minute literal gets 15.
                        ltlTimeWorkedHr.Text = (workHistory.TimeWorked / 60).ToString();
                        ltlTimeWorkedMin.Text = (workHistory.TimeWorked % 60).ToString();
                        history = workHistory;

                    }
                    else if (entityType == 64)
                    {
                        var load = new ProblemWorkHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                        var workHistory = ProblemWorkHistoryService.Get(entryID, load);
                        ltlTimeWorkedHr.Text = (workHistory.TimeWorked / 60).ToString();
                        ltlTimeWorkedMin.Text = (workHistory.TimeWorked % 60).ToString();
                        history = workHistory;

                    }
                    else if (entityType == 128)
                    {
                        var load = new ChangeWorkHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                        var workHistory = ChangeWorkHistoryService.Get(entryID, load);
                        ltlTimeWorkedHr.Text = (workHistory.TimeWorked / 60).ToString();
                        ltlTimeWorkedMin.Text = (workHistory.TimeWorked % 60).ToString();
                        history = workHistory;

                    }
                    else if (entityType == 256)
                    {
                        var load = new PurchaseWorkHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                        var workHistory = PurchaseWorkHistoryService.Get(entryID, load);
                        ltlTimeWorkedHr.Text = (workHistory.TimeWorked / 60).ToString();
                        ltlTimeWorkedMin.Text = (workHistory.TimeWorked % 60).ToString();
                        history = workHistory;
                    }
                    else if (entityType == 4096)
                    {
                        // Configuration item entries blank both time literals instead of splitting
                        // TimeWorked, and the panel holding them is hidden at the end for this
                        // entity code.
                        var load = new ConfigurationItemWorkHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                        var workHistory = ConfigurationItemWorkHistoryService.Get(entryID, load);
                        ltlTimeWorkedHr.Text = string.Empty;
                        ltlTimeWorkedMin.Text = string.Empty;
                        history = workHistory;
                    }
                    else
                    {
                        // An unmatched rep work entity code gets a blank entry and leaves the time
                        // literals untouched, yet the time panel stays visible because its rule
                        // checks only for 4096.
                        history = new RepWorkHistory();
                    }
      
                
                }
                //or sla work history
                else if (historySource == 8)
                {
                    ltlTitle.Text = "SLA History";
                    lblHistoryType.Text = "SLA History";

                    if (entityType == 128)
                    {
                        // SLA history has a dedicated service only for entity 128; every other
                        // code, including unknown ones, is read as incident SLA history.
                        var load = new ChangeSLAHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                        history = ChangeSLAHistoryService.Get(entryID, load);
                    }
                    else
                    {
                        // Even an entity code with no SLA history of its own ends up here and is
                        // looked up by entryID in the incident SLA service.
                        var load = new IncidentSLAHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                        history = IncidentSLAHistoryService.Get(entryID, load);
                    }                    
                }
                //or approval history
                else if (historySource == 16)
                {
                    ltlTitle.Text = "Approval History";
                    lblHistoryType.Text = "Approval History";

                    if(entityType == 128)
                    {
                        var load = new ChangeApprovalHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                        history = ChangeApprovalHistoryService.Get(entryID, load);

                    }else if(entityType == 256)
                    {
                        var load = new PurchaseApprovalHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                        history = PurchaseApprovalHistoryService.Get(entryID, load);
                    }
                    else
                    {
                        // Approval history works like SLA history: entities 128 and 256 have their
                        // own services and all other codes go to the incident service.
                        var load = new IncidentApprovalHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                        history = IncidentApprovalHistoryService.Get(entryID, load);
                    }
                    
                }
                //or corr history
                else if (historySource == 32)
                {
                    ltlTitle.Text = "Correspondence History";
                    lblHistoryType.Text = "Correspondence History";

                    // Correspondence is the only source where entity 1 and 2048 both have
                    // dedicated services; codes not listed get the blank fallback.
                    if (entityType == 1)
                    {
                        var load = new IncidentCorrespondenceHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                        history = IncidentCorrespondenceHistoryService.Get(entryID, load);
                    }
                    //64 is problem
                    else if (entityType == 64)
                    {
                        var load = new ProblemCorrespondenceHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                        history = ProblemCorrespondenceHistoryService.Get(entryID, load);
                    }
                    //128 is change
                    else if (entityType == 128)
                    {
                        var load = new ChangeCorrespondenceHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                        history = ChangeCorrespondenceHistoryService.Get(entryID, load);
                    }
                    //256 is purchase
                    else if (entityType == 256)
                    {
                        var load = new PurchaseCorrespondenceHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                        history = PurchaseCorrespondenceHistoryService.Get(entryID, load);
                    }
                    else if (entityType == 2048)
                    {
                        var load = new ServiceContractCorrespondenceHistoryLoadSpan(true) { Owner = { DisplayName = { Load = true } } };
                        history = ServiceContractCorrespondenceHistoryService.Get(entryID, load);
                    }
                    else
                    {
                        // The fallback object keeps the correspondence title but shows no note,
                        // date or author from storage.
                        history = new RepWorkHistory();
                    }                     

                }
                //if none of the sources are there, default to rep history
                else
                {
                    
                    // An unknown historySource leaves ltlTitle and lblHistoryType as set in the
                    // markup while the note fields come from a blank RepWorkHistory.
                    history = new RepWorkHistory();
   
                }
            }

            // The entry is HTML-encoded first so its text cannot add markup, and only then are the
            // line breaks turned into br tags. Swapping the order would encode the tags into
            // visible text. Only CRLF pairs become breaks; a bare newline stays as is.
            divHistoryNote.InnerHtml = HttpUtility.HtmlEncode(history.Entry).Replace("\r\n", "<br />");

            // The created date is formatted by DateFormatter, not by the page culture, so date
            // display stays in one place.
            ltlDateCreated.Text = DateFormatter.FormatDate(history.CreatedDate);

            //a history entry without an owner is shown as a system note
            if (history.Owner.IsNew)
            {
                ltlAuthor.Text = "System";
            }
            else
            {
                // The display name is encoded because the Literal writes its text straight into
                // the page markup.
                ltlAuthor.Text = HttpUtility.HtmlEncode(history.Owner.DisplayName);
            }

            // The time panel shows only for rep work history (source 2) and stays hidden for
            // entity 4096, whose time literals were blanked above.
            uxPanel_TimeWorked.Visible = (historySource == 2) && (entityType != 4096);
            
        }
    }
}
