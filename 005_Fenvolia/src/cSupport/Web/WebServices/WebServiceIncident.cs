/*
 * Assembles a snapshot of one incident for web service callers. The constructor reads the first
 * row the incident proxy returns for an id, copies its columns into public fields, and fills
 * related values through the status, impact, urgency, service contract, template, company and
 * support representative services. It also builds a WebServiceCustomer plus attachment and history
 * collections; the last two are keyed on Number, so Number must be read before them. When
 * approvals are enabled, it loads the incident's workflow groups and joins their GUIDs with
 * colons.
 */
using System;
using System.Data;
using System.Text;
using System.Web.Services;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Web;

using Impact = Fenvolia.cSupport.WebServices.Entities.Impact;
using IncidentStatus = Fenvolia.cSupport.WebServices.Entities.IncidentStatus;
using ServiceContract = Fenvolia.cSupport.WebServices.Entities.ServiceContract;
using Urgency = Fenvolia.cSupport.WebServices.Entities.Urgency;

namespace Fenvolia.cSupport.Web.WebServices
{
    [WebService(Namespace = "http://webservices.fenvolia.com")]
    public class WebServiceIncident
    {
        #region Globals
        public int Id;
        public IncidentStatus Status;
        public string Problem = String.Empty;
        public string Resolution = String.Empty;
        public string ShortDescription = String.Empty;
        public string Number = String.Empty;
        public string CustomNumber = String.Empty;
        /// <summary>
        /// These dates stay DateTime.MinValue when their column is null or not a DateTime, because
        /// the constructor's cast throws and the exception is swallowed.
        /// </summary>
        public DateTime DateClosed = DateTime.MinValue;
        public DateTime DateCreated = DateTime.MinValue;
        public DateTime DateConversion = DateTime.MinValue;
        public WebServiceCustomer Customer = null;
        public IncidentAttachmentCollection Attachments = null;
        public IncidentHistoryCollection History = null;
        public int LeafCategoryId = 0;
        /// <summary>
        /// The constructor never assigns this; only assigneeDisplayName is filled from ID_ASSIGNEE.
        /// </summary>
        public int assigneeId = 0;
        /// <summary>
        /// Private, so it is not part of the serialized shape. It only carries ID_CUSTOMER to the
        /// WebServiceCustomer built further down.
        /// </summary>
        private int customerId = 0;
        /// <summary>
        /// Medium is kept when PRIORITY is null or cannot be cast to IncidentPriorities.
        /// </summary>
        public IncidentPriorities Priority = IncidentPriorities.Medium;
        public string CompanyName = String.Empty;
        public bool IsPendingApproval = false;
        public string assigneeDisplayName = String.Empty;
        public string Header = String.Empty;
        public string Footer = String.Empty;
        public Impact Impact;
        public Urgency Urgency;
        public ServiceContract ServiceContract;
        public bool IsCourtesyTicket;
        /// <summary>
        /// A new GUID is generated for each instance, including ones built with the parameterless
        /// constructor; it is never read from the row.
        /// </summary>
        public Guid Guid = Guid.NewGuid();
        /// <summary>
        /// Holds colon-separated workflow group GUIDs. It stays empty unless approvals are enabled
        /// and the incident has at least one group.
        /// </summary>
        public string WorkflowGroupGuids = String.Empty;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Fenvolia.cSupport.Web.WebServices.WebServiceIncident"/> class.
        /// </summary>
        public WebServiceIncident() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Fenvolia.cSupport.Web.WebServices.WebServiceIncident"/> class.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        public WebServiceIncident(int identifier)
            : this(identifier, true) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Fenvolia.cSupport.Web.WebServices.WebServiceIncident"/> class.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="retrieveEndUserDetailsOnly">Whether or not to retrieve only End User Details.</param>
        public WebServiceIncident(int identifier, bool retrieveEndUserDetailsOnly)
        {
            using (IncidentProxyService incidentProxyService = new IncidentProxyService())
            {
                DataSet incidentData = incidentProxyService.GetIncidentByID(identifier.ToString());
                // Without a row, every field keeps its initializer: Customer, Attachments and
                // History remain null and Guid keeps its new value.
                if (incidentData.Tables == null ||
                    incidentData.Tables.Count < 1 ||
                    incidentData.Tables[0].Rows == null ||
                    incidentData.Tables[0].Rows.Count < 1)
                    return;

                DataRow incidentRow = incidentData.Tables[0].Rows[0];

                // Each column gets its own try block, so a null or mistyped value leaves only that
                // field at its default instead of aborting the whole load.
                try { Id = (int)incidentRow["ID"]; }
                catch { }

                try { Number = (string)incidentRow["NUMBER"]; }
                catch { }

                try { CustomNumber = (string)incidentRow["CUSTOM_NUMBER"]; }
                catch { }

                try { Problem = HtmlUtility.RemoveInvalidHexValues((string)incidentRow["PROBLEM"]); }
                catch { }

                try { Resolution = HtmlUtility.RemoveInvalidHexValues((string)incidentRow["RESOLUTION"]); }
                catch { }

                try { ShortDescription = HtmlUtility.RemoveInvalidHexValues((string)incidentRow["SHORT_DESCRIPTION"]); }
                catch { }

                try { DateClosed = (DateTime)incidentRow["DT_CLOSED"]; }
                catch { }

                try { DateCreated = (DateTime)incidentRow["DT_CREATED"]; }
                catch { }

                try { DateConversion = (DateTime)incidentRow["DT_CONVERSION"]; }
                catch { }

                // Unlike the lookups around it, the status read has no try block. A null ID_STATUS
                // or a failing service call throws out of the constructor.
                Status =
                    (IncidentStatus)
                        IncidentStatusService.Get((int) incidentRow["ID_STATUS"], new IncidentStatusLoadSpan(true));

                try
                {
                    Impact =
                        (Impact)
                            ImpactService.Get((int)incidentRow["ID_IMPACT"], new ImpactLoadSpan(true));
                }
                catch
                {
                    // A failed impact lookup falls back to a default-constructed Impact, so the
                    // field is not null after this step; Urgency and ServiceContract below follow
                    // the same pattern.
                    Impact = new Impact();
                }

                try
                {
                    Urgency =
                        (Urgency)
                            UrgencyService.Get((int)incidentRow["ID_URGENCY"], new UrgencyLoadSpan(true));
                }
                catch
                {
                    Urgency = new Urgency();
                }

                try
                {
                    ServiceContractLoadSpan serviceContractLoadSpan = new ServiceContractLoadSpan(true);
                    serviceContractLoadSpan.Status.EudLabel.Load = true;
                    serviceContractLoadSpan.Status.Label.Load = true;
                    serviceContractLoadSpan.Status.Position.Load = true;
                    serviceContractLoadSpan.Status.Type.Load = true;

                    ServiceContract =
                        (ServiceContract)
                            ServiceContractService.Get((int)incidentRow["ID_SERVICE_CONTRACT"], serviceContractLoadSpan);
                }
                catch
                {
                    // Any failure, including a null ID_SERVICE_CONTRACT or an error in the richer
                    // span's lookup, yields an empty ServiceContract.
                    ServiceContract = new ServiceContract();
                }

                IncidentTemplateLoadSpan incidentTemplateLoadSpan;

                try
                {
                    incidentTemplateLoadSpan = new IncidentTemplateLoadSpan(false);
                    incidentTemplateLoadSpan.Header.Load = true;
                    incidentTemplateLoadSpan.Footer.Load = true;

                    // An incident made from no template has a null ID_TEMPLATE, so the cast throws
                    // and Header and Footer stay String.Empty.
                    IncidentTemplate incidentTemplate = new IncidentTemplate((int)incidentRow["ID_TEMPLATE"], incidentTemplateLoadSpan);
                    Header = HtmlUtility.RemoveInvalidHexValues(incidentTemplate.Header);
                    Footer = HtmlUtility.RemoveInvalidHexValues(incidentTemplate.Footer);
                }
                catch { }

                try { Priority = (IncidentPriorities) incidentRow["PRIORITY"]; }
                catch { }

                try { customerId = (int) incidentRow["ID_CUSTOMER"]; }
                catch { }

                try { LeafCategoryId = (int) incidentRow["ID_CATEGORY"]; }
                catch { }

                try { IsCourtesyTicket = (bool)incidentRow["IS_COURTESY_TICKET"]; }
                catch { }

                try
                {
                    // A DBNull column leaves IsPendingApproval false. A stored GUID marks the
                    // incident pending only when it differs from Guid.Empty.
                    if (incidentRow["APPROVAL_WORKFLOW_GUID"] != DBNull.Value)
                        IsPendingApproval = (Guid) incidentRow["APPROVAL_WORKFLOW_GUID"] != Guid.Empty;
                }
                catch { }
                //get customer info
                Customer = new WebServiceCustomer(customerId);

                // CompanyName comes from the incident row's own ID_COMPANY, separately from the
                // company name WebServiceCustomer looks up. A null, zero or negative value, or a
                // failed lookup, leaves it String.Empty.
                int companyId = 0;
                try
                {
                    companyId = (int)incidentRow["ID_COMPANY"];

                    if (companyId > 0)
                    {
                        CompanyLoadSpan companyLoadSpan = new CompanyLoadSpan();
                        companyLoadSpan.DisplayName.Load = true;

                        cSupport.Entities.Company company = CompanyService.Get(companyId, companyLoadSpan);

                        CompanyName = company.DisplayName;
                    }
                }
                catch
                {
                    // Ignore any errors.
                }

                //get attachment list and history
                Attachments = new IncidentAttachmentCollection(AttachmentType.Incident, Number);
                // Attachments and History are keyed on Number, which is still String.Empty if
                // NUMBER was unreadable. Neither construction is wrapped in a try block, so their
                // failures propagate.
                History = new IncidentHistoryCollection(Number);

                try
                {
                    // A null ID_ASSIGNEE or a failed lookup leaves assigneeDisplayName as
                    // String.Empty.
                    SupportRepresentativeLoadSpan supportRepresentativeLoadSpan = new SupportRepresentativeLoadSpan();
                    supportRepresentativeLoadSpan.DisplayName.Load = true;

                    assigneeDisplayName =
                        SupportRepresentativeService.Get((int) incidentRow["ID_ASSIGNEE"], supportRepresentativeLoadSpan)
                        .DisplayName;
                }
                catch {}

                // Workflow groups come from a second load of the same identifier through
                // IncidentService, not from the proxy row. This block has no try, so its
                // exceptions leave the constructor.
                if (Data.Proxy.Config.SysConfig.Incident.Approvals.Enabled)
                {
                    IncidentLoadSpan incidentLoadSpan = new IncidentLoadSpan();
                    incidentLoadSpan.IncidentWorkflowGroups.WorkflowGroupGuid.Load = true;
                    Incident incident = Fenvolia.cSupport.Services.IncidentService.Get(identifier, incidentLoadSpan);

                    StringBuilder workflowBuilder = new StringBuilder(String.Empty);

                    // With no groups, WorkflowGroupGuids keeps its initial String.Empty.
                    if (incident.IncidentWorkflowGroups.Count > 0)
                    {
                        foreach (IncidentWorkflowGroup incidentWorkflowGroup in incident.IncidentWorkflowGroups)
                        {
                            workflowBuilder.AppendFormat("{0}:",
                                                        incidentWorkflowGroup.WorkflowGroupGuid.ToString());
                        }

                        // Each GUID is written with a trailing colon, and TrimEnd removes the last
                        // one; for groups A and B the builder holds "A:B:" and the field becomes
                        // "A:B".
                        WorkflowGroupGuids = workflowBuilder.ToString().TrimEnd(':');
                    }
                }
            }
        }
        #endregion
    }
}
