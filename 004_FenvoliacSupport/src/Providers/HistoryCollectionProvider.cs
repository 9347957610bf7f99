/*
 * Reads the history rows recorded against one support entity (an incident, problem, change,
 * purchase, customer and so on) and turns them into typed history objects, with a matching count
 * query for paging. Get and GetCount each pick the history tables for the entity kind and the
 * requested HistoryTypes flags, and hand each table to an append helper that adds one UNION ALL
 * branch to a shared StringBuilder. Get wraps the union in a ROW_NUMBER window, pages it newest
 * first, and maps each row to a concrete entity class chosen by the HISTORY_TYPE value that its
 * branch stamped in. GetCount sums one COUNT per branch over the same table and column pairs, so
 * its total matches the rows Get can page through.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Enums;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Builds ad-hoc SQL text and runs it through DataAccessService; it keeps no fields, so every
    /// call rebuilds its query from the arguments alone.
    /// </summary>
    internal class HistoryCollectionProvider : ProviderBase
    {
        /// <summary>
        /// Returns one page of history for a single owning entity, newest first. startRowIndex is
        /// zero-based and maximumRows is the page size. The owner is matched by entityNumber when
        /// that is non-empty, otherwise by entityIdentifier. Unsupported entity kinds throw
        /// NotImplementedException before any SQL runs.
        /// </summary>
        internal List<IHistoryContainer> Get(int entityIdentifier, string entityNumber, SupportedHistoryEntities historyEntityType, HistoryTypes historyTypes, int startRowIndex, int maximumRows)
        {
            // With no flag set there is nothing to union, so the method returns an empty list
            // without building SQL or touching the database.
            if (historyTypes == HistoryTypes.None)
            {
                return new List<IHistoryContainer>();
            }

            // Collects the UNION ALL branches. AppendInnerSql only adds the UNION ALL separator
            // when this builder already holds text, so the first branch needs no special case.
            StringBuilder innerSql = new StringBuilder();
            // Each case maps the entity kind to its own history tables and to the column that
            // holds the owning key. The last argument says whether that table has a real
            // TIME_WORKED column.
            switch (historyEntityType)
            {
                // For incidents each requested flag adds one table. Asking for AuditHistory |
                // RepWorkHistory, for example, yields two SELECTs joined by UNION ALL, and the two
                // blocks are independent of each other.
                case SupportedHistoryEntities.Incident:
                    if ((historyTypes & HistoryTypes.AuditHistory) == HistoryTypes.AuditHistory)
                    {
                        this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "INCIDENT_AUDIT_HISTORY", "INCIDENT_NUMBER", HistoryTypes.AuditHistory, false);
                    }
                    if ((historyTypes & HistoryTypes.CustomerWorkHistory) == HistoryTypes.CustomerWorkHistory)
                    {
                        this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "CUSTOMER_WORK_HISTORY", "INCIDENT_NUMBER", HistoryTypes.CustomerWorkHistory, false);
                    }
                    if ((historyTypes & HistoryTypes.RepWorkHistory) == HistoryTypes.RepWorkHistory)
                    {
                        // Rep work history is the only incident table read with getTimeWorked
                        // true. The other incident branches emit NULL AS TIME_WORKED, so every
                        // branch of the union keeps the same six columns.
                        this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "REP_WORK_HISTORY", "INCIDENT_NUMBER", HistoryTypes.RepWorkHistory, true);
                    }
                    if ((historyTypes & HistoryTypes.SLAHistory) == HistoryTypes.SLAHistory)
                    {
                        this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "INCIDENT_SLA_HISTORY", "INCIDENT_NUMBER", HistoryTypes.SLAHistory, false);
                    }
                    if ((historyTypes & HistoryTypes.ApprovalHistory) == HistoryTypes.ApprovalHistory)
                    {
                        this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "INCIDENT_APPROVAL_HISTORY", "INCIDENT_NUMBER", HistoryTypes.ApprovalHistory, false);
                    }
                    if ((historyTypes & HistoryTypes.CorrespondenceHistory) == HistoryTypes.CorrespondenceHistory)
                    {
                        this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "INCIDENT_CORRESPONDENCE_HISTORY", "INCIDENT_NUMBER", HistoryTypes.CorrespondenceHistory, false);
                    }
                    break;

                // Customer, company, knowledge entry, asset, software license, headline and FAQ
                // have only an audit table. Here the historyTypes flags are not consulted, and any
                // non-None request reads the audit rows.
                case SupportedHistoryEntities.Customer:
                    this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "CUSTOMER_AUDIT_HISTORY", "ID_CUSTOMER", HistoryTypes.AuditHistory, false);
                    break;

                case SupportedHistoryEntities.Company:
                    this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "COMPANY_AUDIT_HISTORY", "ID_COMPANY", HistoryTypes.AuditHistory, false);
                    break;

                case SupportedHistoryEntities.KnowledgeEntry:
                    this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "KBASE_AUDIT_HISTORY", "ID_KBASE", HistoryTypes.AuditHistory, false);
                    break;

                case SupportedHistoryEntities.Asset:
                    this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "ASSET_AUDIT_HISTORY", "ID_ASSET", HistoryTypes.AuditHistory, false);
                    break;

                case SupportedHistoryEntities.SoftwareLicense:
                    this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "SOFTWARE_LICENSE_AUDIT_HISTORY", "ID_SOFTWARE_LICENSE", HistoryTypes.AuditHistory, false);
                    break;

                // Problems support audit, rep work and correspondence history. The work table is
                // read with its time worked. Flags for types with no table here, such as
                // SLAHistory, add no branch.
                case SupportedHistoryEntities.Problem:
                    if ((historyTypes & HistoryTypes.AuditHistory) == HistoryTypes.AuditHistory)
                    {
                        this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "PROBLEM_AUDIT_HISTORY", "PROBLEM_NUMBER", HistoryTypes.AuditHistory, false);
                    }
                    if ((historyTypes & HistoryTypes.RepWorkHistory) == HistoryTypes.RepWorkHistory)
                    {
                        this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "PROBLEM_WORK_HISTORY", "PROBLEM_NUMBER", HistoryTypes.RepWorkHistory, true);
                    }
                    if ((historyTypes & HistoryTypes.CorrespondenceHistory) == HistoryTypes.CorrespondenceHistory)
                    {
                        this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "PROBLEM_CORRESPONDENCE_HISTORY", "PROBLEM_NUMBER", HistoryTypes.CorrespondenceHistory, false);
                    }
                    break;

                // Changes support all six history kinds. Only CHANGE_WORK_HISTORY is read with
                // time worked; the customer work table gets a NULL TIME_WORKED.
                case SupportedHistoryEntities.Change:
                    if ((historyTypes & HistoryTypes.AuditHistory) == HistoryTypes.AuditHistory)
                    {
                        this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "CHANGE_AUDIT_HISTORY", "CHANGE_NUMBER", HistoryTypes.AuditHistory, false);
                    }
                    if ((historyTypes & HistoryTypes.RepWorkHistory) == HistoryTypes.RepWorkHistory)
                    {
                        this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "CHANGE_WORK_HISTORY", "CHANGE_NUMBER", HistoryTypes.RepWorkHistory, true);
                    }
                    if ((historyTypes & HistoryTypes.CorrespondenceHistory) == HistoryTypes.CorrespondenceHistory)
                    {
                        this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "CHANGE_CORRESPONDENCE_HISTORY", "CHANGE_NUMBER", HistoryTypes.CorrespondenceHistory, false);
                    }
                    if ((historyTypes & HistoryTypes.SLAHistory) == HistoryTypes.SLAHistory)
                    {
                        this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "CHANGE_SLA_HISTORY", "CHANGE_NUMBER", HistoryTypes.SLAHistory, false);
                    }
                    if ((historyTypes & HistoryTypes.ApprovalHistory) == HistoryTypes.ApprovalHistory)
                    {
                        this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "CHANGE_APPROVAL_HISTORY", "CHANGE_NUMBER", HistoryTypes.ApprovalHistory, false);
                    }
                    if ((historyTypes & HistoryTypes.CustomerWorkHistory) == HistoryTypes.CustomerWorkHistory)
                    {
                        this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "CHANGE_CUSTOMER_WORK_HISTORY", "CHANGE_NUMBER", HistoryTypes.CustomerWorkHistory, false);
                    }
                    break;

                // Purchases support every kind except SLA history. Each branch is keyed on
                // PURCHASE_NUMBER, and only PURCHASE_WORK_HISTORY carries time worked.
                case SupportedHistoryEntities.Purchase:
                    if ((historyTypes & HistoryTypes.AuditHistory) == HistoryTypes.AuditHistory)
                    {
                        this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "PURCHASE_AUDIT_HISTORY", "PURCHASE_NUMBER", HistoryTypes.AuditHistory, false);
                    }
                    if ((historyTypes & HistoryTypes.CustomerWorkHistory) == HistoryTypes.CustomerWorkHistory)
                    {
                        this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "PURCHASE_CUSTOMER_WORK_HISTORY", "PURCHASE_NUMBER", HistoryTypes.CustomerWorkHistory, false);
                    }
                    if ((historyTypes & HistoryTypes.RepWorkHistory) == HistoryTypes.RepWorkHistory)
                    {
                        this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "PURCHASE_WORK_HISTORY", "PURCHASE_NUMBER", HistoryTypes.RepWorkHistory, true);
                    }
                    if ((historyTypes & HistoryTypes.ApprovalHistory) == HistoryTypes.ApprovalHistory)
                    {
                        this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "PURCHASE_APPROVAL_HISTORY", "PURCHASE_NUMBER", HistoryTypes.ApprovalHistory, false);
                    }
                    if ((historyTypes & HistoryTypes.CorrespondenceHistory) == HistoryTypes.CorrespondenceHistory)
                    {
                        this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "PURCHASE_CORRESPONDENCE_HISTORY", "PURCHASE_NUMBER", HistoryTypes.CorrespondenceHistory, false);
                    }
                    break;

                case SupportedHistoryEntities.Headline:
                    this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "HEADLINE_AUDIT_HISTORY", "ID_HEADLINE", HistoryTypes.AuditHistory, false);
                    break;

                case SupportedHistoryEntities.FAQ:
                    this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "FAQ_AUDIT_HISTORY", "ID_FAQ", HistoryTypes.AuditHistory, false);
                    break;

                // Service contracts read the audit and correspondence tables, both keyed on
                // ID_SERVICE_CONTRACT. No time worked is read for either.
                case SupportedHistoryEntities.ServiceContract:
                    if ((historyTypes & HistoryTypes.AuditHistory) == HistoryTypes.AuditHistory)
                    {
                        this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "SERVICE_CONTRACT_AUDIT_HISTORY", "ID_SERVICE_CONTRACT", HistoryTypes.AuditHistory, false);
                    }
                    if ((historyTypes & HistoryTypes.CorrespondenceHistory) == HistoryTypes.CorrespondenceHistory)
                    {
                        this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "SERVICE_CONTRACT_CORRESPONDENCE_HISTORY", "ID_SERVICE_CONTRACT", HistoryTypes.CorrespondenceHistory, false);
                    }
                    break;

                // Configuration items read their work table with getTimeWorked false, unlike the
                // other entities' work tables. Their work rows therefore always come back with
                // TIME_WORKED null.
                case SupportedHistoryEntities.ConfigurationItem:
                    if ((historyTypes & HistoryTypes.AuditHistory) == HistoryTypes.AuditHistory)
                    {
                        this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "CONFIGURATION_ITEM_AUDIT_HISTORY", "ID_CONFIGURATION_ITEM", HistoryTypes.AuditHistory, false);
                    }
                    if ((historyTypes & HistoryTypes.RepWorkHistory) == HistoryTypes.RepWorkHistory)
                    {
                        this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "CONFIGURATION_ITEM_WORK_HISTORY", "ID_CONFIGURATION_ITEM", HistoryTypes.RepWorkHistory, false);
                    }
                    if ((historyTypes & HistoryTypes.CorrespondenceHistory) == HistoryTypes.CorrespondenceHistory)
                    {
                        this.AppendInnerSql(innerSql, entityIdentifier, entityNumber, "CONFIGURATION_ITEM_CORRESPONDENCE_HISTORY", "ID_CONFIGURATION_ITEM", HistoryTypes.CorrespondenceHistory, false);
                    }
                    break;
                // This throws before the SQL is built or executed. The row-mapping switch below
                // has the same cases, so its default can never be reached for a kind that got past
                // this one.
                default:
                    throw new NotImplementedException("Support for the specified History Entity type has not been implemented.");
            }
            
            // Wraps the union in two derived tables. The inner one gives the union the alias
            // HISTORY_UNION. The middle one numbers the combined rows by DT_CREATED descending, so
            // paging works across all the history tables at once rather than per table.
            innerSql.Insert(0, "Select [ID], [ID_OWNER], [DT_CREATED], [ENTRY], [TIME_WORKED], [HISTORY_TYPE] FROM ( Select [ID], [ID_OWNER], [DT_CREATED], [ENTRY], [TIME_WORKED], [HISTORY_TYPE], ROW_NUMBER() OVER(ORDER BY [DT_CREATED] DESC) AS ROW_NUMBER FROM ( ");
            // Turns the zero-based start into the one-based ROW_NUMBER range, both ends inclusive.
            // With startRowIndex 20 and maximumRows 10 the filter becomes BETWEEN 21 AND 30, and
            // the final ORDER BY keeps that newest-first order in the result.
            innerSql.AppendFormat(" ) AS HISTORY_UNION ) AS HISTORY WHERE [ROW_NUMBER] BETWEEN {0} AND {1} ORDER BY [ROW_NUMBER]", (startRowIndex + 1).ToString(), (startRowIndex + maximumRows).ToString());

            // The result list is created before the query runs, so an empty result set still
            // returns an empty list rather than null.
            List<IHistoryContainer> histories = new List<IHistoryContainer>();
            // Declared outside the try so that the finally block can close whatever reader Execute
            // handed back through its out parameter.
            IDataReader reader = null;
            try
            {
                // The reader is delivered through an out argument. The null check below guards
                // against Execute leaving it unset.
                DataAccessService.Execute(CommandType.Text, innerSql.ToString(), out reader);
                // The first Read happens here and the do/while advances at the bottom of the loop,
                // so the first row is processed and not skipped.
                if (reader != null && reader.Read())
                {
                    // These locals are reused on every row. value is overwritten on each pass
                    // before it is added to the list.
                    int currentId = 0;
                    int repId = 0;
                    IHistoryContainer value = null;

                    do
                    {
                        // ID is the primary key of the row inside its own history table. It is
                        // passed to the entity constructors below together with a load span.
                        currentId = DataAccessHelper.GetValueFromReader(reader, "ID", 0);
                        // HISTORY_TYPE is the integer literal that AppendInnerSql wrote into the
                        // branch this row came from. Casting it back recovers the single
                        // HistoryTypes member that names the source table.
                        HistoryTypes currentType = (HistoryTypes)DataAccessHelper.GetValueFromReader(reader, "HISTORY_TYPE", 0);
                        // The class to build depends on both the entity kind and the row's
                        // HistoryTypes value. Each case mirrors the table list of the query switch
                        // above.
                        switch (historyEntityType)
                        {
                            case SupportedHistoryEntities.Incident:
                                // Each branch emits exactly one HistoryTypes member, so normally
                                // exactly one of these tests matches. Each test assigns value
                                // independently, so if more than one matched, the later assignment
                                // would replace the earlier one.
                                if ((currentType & HistoryTypes.AuditHistory) == HistoryTypes.AuditHistory)
                                {
                                    // Each row gets its own load span, built with false. Only
                                    // Owner.DisplayName is flagged to load before the span is
                                    // passed to the constructor along with the row's ID.
                                    IncidentAuditHistoryLoadSpan auditHistoryLoadSpan = new IncidentAuditHistoryLoadSpan(false);
                                    auditHistoryLoadSpan.Owner.DisplayName.Load = true;
                                    value = new IncidentAuditHistory(currentId, auditHistoryLoadSpan);
                                }
                                if ((currentType & HistoryTypes.CustomerWorkHistory) == HistoryTypes.CustomerWorkHistory)
                                {
                                    CustomerWorkHistoryLoadSpan workHistoryLoadSpan = new CustomerWorkHistoryLoadSpan(false);
                                    workHistoryLoadSpan.Owner.DisplayName.Load = true;
                                    value = new CustomerWorkHistory(currentId, workHistoryLoadSpan);
                                }
                                if ((currentType & HistoryTypes.RepWorkHistory) == HistoryTypes.RepWorkHistory)
                                {
                                    RepWorkHistoryLoadSpan workHistoryLoadSpan = new RepWorkHistoryLoadSpan(false);
                                    workHistoryLoadSpan.Owner.DisplayName.Load = true;
                                    value = new RepWorkHistory(currentId, workHistoryLoadSpan);
                                }
                                if ((currentType & HistoryTypes.SLAHistory) == HistoryTypes.SLAHistory)
                                {
                                    IncidentSLAHistoryLoadSpan slaHistoryLoadSpan = new IncidentSLAHistoryLoadSpan(false);
                                    slaHistoryLoadSpan.Owner.DisplayName.Load = true;
                                    value = new IncidentSLAHistory(currentId, slaHistoryLoadSpan);
                                }
                                if ((currentType & HistoryTypes.ApprovalHistory) == HistoryTypes.ApprovalHistory)
                                {
                                    IncidentApprovalHistoryLoadSpan approvalHistoryLoadSpan = new IncidentApprovalHistoryLoadSpan(false);
                                    approvalHistoryLoadSpan.Owner.DisplayName.Load = true;
                                    value = new IncidentApprovalHistory(currentId, approvalHistoryLoadSpan);
                                }
                                if ((currentType & HistoryTypes.CorrespondenceHistory) == HistoryTypes.CorrespondenceHistory)
                                {
                                    IncidentCorrespondenceHistoryLoadSpan correspondenceHistoryLoadSpan = new IncidentCorrespondenceHistoryLoadSpan(false);
                                    correspondenceHistoryLoadSpan.Owner.DisplayName.Load = true;
                                    value = new IncidentCorrespondenceHistory(currentId, correspondenceHistoryLoadSpan);
                                }
                                break;

                            // Single-table entity kinds skip the type test: every row is an audit
                            // row, so the audit class is built without looking at currentType.
                            case SupportedHistoryEntities.Customer:
                                CustomerAuditHistoryLoadSpan customerAuditHistoryLoadSpan = new CustomerAuditHistoryLoadSpan(false);
                                customerAuditHistoryLoadSpan.Owner.DisplayName.Load = true;
                                value = new CustomerAuditHistory(currentId, customerAuditHistoryLoadSpan);
                                break;

                            case SupportedHistoryEntities.Company:
                                CompanyAuditHistoryLoadSpan companyAuditHistoryLoadSpan = new CompanyAuditHistoryLoadSpan(false);
                                companyAuditHistoryLoadSpan.Owner.DisplayName.Load = true;
                                value = new CompanyAuditHistory(currentId, companyAuditHistoryLoadSpan);
                                break;
                            
                            case SupportedHistoryEntities.KnowledgeEntry:
                                KnowledgeEntryAuditHistoryLoadSpan knowledgeEntryAuditHistoryLoadSpan = new KnowledgeEntryAuditHistoryLoadSpan(false);
                                knowledgeEntryAuditHistoryLoadSpan.Owner.DisplayName.Load = true;
                                value = new KnowledgeEntryAuditHistory(currentId, knowledgeEntryAuditHistoryLoadSpan);
                                break;

                            case SupportedHistoryEntities.Asset:
                                AssetAuditHistoryLoadSpan assetAuditHistoryLoadSpan = new AssetAuditHistoryLoadSpan(false);
                                assetAuditHistoryLoadSpan.Owner.DisplayName.Load = true;
                                value = new AssetAuditHistory(currentId, assetAuditHistoryLoadSpan);
                                break;

                            case SupportedHistoryEntities.SoftwareLicense:
                                SoftwareLicenseAuditHistoryLoadSpan softwareLicenseAuditHistoryLoadSpan = new SoftwareLicenseAuditHistoryLoadSpan(false);
                                softwareLicenseAuditHistoryLoadSpan.Owner.DisplayName.Load = true;
                                value = new SoftwareLicenseAuditHistory(currentId, softwareLicenseAuditHistoryLoadSpan);
                                break;

                            // Problem rows use the problem-specific work history class, not the
                            // incident RepWorkHistory class, even though both come from a
                            // RepWorkHistory flag.
                            case SupportedHistoryEntities.Problem:
                                if ((currentType & HistoryTypes.AuditHistory) == HistoryTypes.AuditHistory)
                                {
                                    ProblemAuditHistoryLoadSpan auditHistoryLoadSpan = new ProblemAuditHistoryLoadSpan(false);
                                    auditHistoryLoadSpan.Owner.DisplayName.Load = true;
                                    value = new ProblemAuditHistory(currentId, auditHistoryLoadSpan);
                                }
                                if ((currentType & HistoryTypes.RepWorkHistory) == HistoryTypes.RepWorkHistory)
                                {
                                    ProblemWorkHistoryLoadSpan workHistoryLoadSpan = new ProblemWorkHistoryLoadSpan(false);
                                    workHistoryLoadSpan.Owner.DisplayName.Load = true;
                                    value = new ProblemWorkHistory(currentId, workHistoryLoadSpan);
                                }
                                if ((currentType & HistoryTypes.CorrespondenceHistory) == HistoryTypes.CorrespondenceHistory)
                                {
                                    ProblemCorrespondenceHistoryLoadSpan correspondenceHistoryLoadSpan = new ProblemCorrespondenceHistoryLoadSpan(false);
                                    correspondenceHistoryLoadSpan.Owner.DisplayName.Load = true;
                                    value = new ProblemCorrespondenceHistory(currentId, correspondenceHistoryLoadSpan);
                                }
                                break;

                            // Change rows can be any of six classes. Each test matches the
                            // HISTORY_TYPE value of one change table from the query switch.
                            case SupportedHistoryEntities.Change:
                                if ((currentType & HistoryTypes.AuditHistory) == HistoryTypes.AuditHistory)
                                {
                                    ChangeAuditHistoryLoadSpan auditHistoryLoadSpan = new ChangeAuditHistoryLoadSpan(false);
                                    auditHistoryLoadSpan.Owner.DisplayName.Load = true;
                                    value = new ChangeAuditHistory(currentId, auditHistoryLoadSpan);
                                }
                                if ((currentType & HistoryTypes.RepWorkHistory) == HistoryTypes.RepWorkHistory)
                                {
                                    ChangeWorkHistoryLoadSpan workHistoryLoadSpan = new ChangeWorkHistoryLoadSpan(false);
                                    workHistoryLoadSpan.Owner.DisplayName.Load = true;
                                    value = new ChangeWorkHistory(currentId, workHistoryLoadSpan);
                                }
                                if ((currentType & HistoryTypes.CorrespondenceHistory) == HistoryTypes.CorrespondenceHistory)
                                {
                                    ChangeCorrespondenceHistoryLoadSpan correspondenceHistoryLoadSpan = new ChangeCorrespondenceHistoryLoadSpan(false);
                                    correspondenceHistoryLoadSpan.Owner.DisplayName.Load = true;
                                    value = new ChangeCorrespondenceHistory(currentId, correspondenceHistoryLoadSpan);
                                }
                                if ((currentType & HistoryTypes.SLAHistory) == HistoryTypes.SLAHistory)
                                {
                                    ChangeSLAHistoryLoadSpan slaHistoryLoadSpan = new ChangeSLAHistoryLoadSpan(false);
                                    slaHistoryLoadSpan.Owner.DisplayName.Load = true;
                                    value = new ChangeSLAHistory(currentId, slaHistoryLoadSpan);
                                }
                                if ((currentType & HistoryTypes.ApprovalHistory) == HistoryTypes.ApprovalHistory)
                                {
                                    ChangeApprovalHistoryLoadSpan approvalHistoryLoadSpan = new ChangeApprovalHistoryLoadSpan(false);
                                    approvalHistoryLoadSpan.Owner.DisplayName.Load = true;
                                    value = new ChangeApprovalHistory(currentId, approvalHistoryLoadSpan);
                                }
                                if ((currentType & HistoryTypes.CustomerWorkHistory) == HistoryTypes.CustomerWorkHistory)
                                {
                                    ChangeCustomerWorkHistoryLoadSpan workHistoryLoadSpan = new ChangeCustomerWorkHistoryLoadSpan(false);
                                    workHistoryLoadSpan.Owner.DisplayName.Load = true;
                                    value = new ChangeCustomerWorkHistory(currentId, workHistoryLoadSpan);
                                }
                                break;

                            // Purchase rows: PurchaseWorkHistory comes from the rep work flag and
                            // PurchaseCustomerWorkHistory from the customer work flag, matching
                            // the two separate purchase work tables.
                            case SupportedHistoryEntities.Purchase:
                                if ((currentType & HistoryTypes.AuditHistory) == HistoryTypes.AuditHistory)
                                {
                                    PurchaseAuditHistoryLoadSpan auditHistoryLoadSpan = new PurchaseAuditHistoryLoadSpan(false);
                                    auditHistoryLoadSpan.Owner.DisplayName.Load = true;
                                    value = new PurchaseAuditHistory(currentId, auditHistoryLoadSpan);
                                }
                                if ((currentType & HistoryTypes.CustomerWorkHistory) == HistoryTypes.CustomerWorkHistory)
                                {
                                    PurchaseCustomerWorkHistoryLoadSpan workHistoryLoadSpan = new PurchaseCustomerWorkHistoryLoadSpan(false);
                                    workHistoryLoadSpan.Owner.DisplayName.Load = true;
                                    value = new PurchaseCustomerWorkHistory(currentId, workHistoryLoadSpan);
                                }
                                if ((currentType & HistoryTypes.RepWorkHistory) == HistoryTypes.RepWorkHistory)
                                {
                                    PurchaseWorkHistoryLoadSpan workHistoryLoadSpan = new PurchaseWorkHistoryLoadSpan(false);
                                    workHistoryLoadSpan.Owner.DisplayName.Load = true;
                                    value = new PurchaseWorkHistory(currentId, workHistoryLoadSpan);
                                }
                                if ((currentType & HistoryTypes.ApprovalHistory) == HistoryTypes.ApprovalHistory)
                                {
                                    PurchaseApprovalHistoryLoadSpan approvalHistoryLoadSpan = new PurchaseApprovalHistoryLoadSpan(false);
                                    approvalHistoryLoadSpan.Owner.DisplayName.Load = true;
                                    value = new PurchaseApprovalHistory(currentId, approvalHistoryLoadSpan);
                                }
                                if ((currentType & HistoryTypes.CorrespondenceHistory) == HistoryTypes.CorrespondenceHistory)
                                {
                                    PurchaseCorrespondenceHistoryLoadSpan correspondenceHistoryLoadSpan = new PurchaseCorrespondenceHistoryLoadSpan(false);
                                    correspondenceHistoryLoadSpan.Owner.DisplayName.Load = true;
                                    value = new PurchaseCorrespondenceHistory(currentId, correspondenceHistoryLoadSpan);
                                }
                                break;

                            // The Headline kind builds HeadlineEntryAuditHistory, from the
                            // HEADLINE_AUDIT_HISTORY table chosen above.
                            case SupportedHistoryEntities.Headline:
                                HeadlineEntryAuditHistoryLoadSpan headlineEntryAuditHistoryLoadSpan = new HeadlineEntryAuditHistoryLoadSpan(false);
                                headlineEntryAuditHistoryLoadSpan.Owner.DisplayName.Load = true;
                                value = new HeadlineEntryAuditHistory(currentId, headlineEntryAuditHistoryLoadSpan);
                                break;

                            case SupportedHistoryEntities.FAQ:
                                FAQAuditHistoryLoadSpan faqAuditHistoryLoadSpan = new FAQAuditHistoryLoadSpan(false);
                                faqAuditHistoryLoadSpan.Owner.DisplayName.Load = true;
                                value = new FAQAuditHistory(currentId, faqAuditHistoryLoadSpan);
                                break;

                            // Service contract rows are either audit or correspondence, the only
                            // two tables queried for that kind.
                            case SupportedHistoryEntities.ServiceContract:
                                if ((currentType & HistoryTypes.AuditHistory) == HistoryTypes.AuditHistory)
                                {
                                    ServiceContractAuditHistoryLoadSpan auditHistoryLoadSpan = new ServiceContractAuditHistoryLoadSpan(false);
                                    auditHistoryLoadSpan.Owner.DisplayName.Load = true;
                                    value = new ServiceContractAuditHistory(currentId, auditHistoryLoadSpan);
                                }
                                if ((currentType & HistoryTypes.CorrespondenceHistory) == HistoryTypes.CorrespondenceHistory)
                                {
                                    ServiceContractCorrespondenceHistoryLoadSpan correspondenceHistoryLoadSpan = new ServiceContractCorrespondenceHistoryLoadSpan(false);
                                    correspondenceHistoryLoadSpan.Owner.DisplayName.Load = true;
                                    value = new ServiceContractCorrespondenceHistory(currentId, correspondenceHistoryLoadSpan);
                                }
                                break;

                            // Configuration item rows: the work history entry reaches this point
                            // with TIME_WORKED null, because its branch was built without that
                            // column.
                            case SupportedHistoryEntities.ConfigurationItem:
                                if ((currentType & HistoryTypes.AuditHistory) == HistoryTypes.AuditHistory)
                                {
                                    ConfigurationItemAuditHistoryLoadSpan auditHistoryLoadSpan = new ConfigurationItemAuditHistoryLoadSpan(false);
                                    auditHistoryLoadSpan.Owner.DisplayName.Load = true;
                                    value = new ConfigurationItemAuditHistory(currentId, auditHistoryLoadSpan);
                                }
                                if ((currentType & HistoryTypes.RepWorkHistory) == HistoryTypes.RepWorkHistory)
                                {
                                    ConfigurationItemWorkHistoryLoadSpan workHistoryLoadSpan = new ConfigurationItemWorkHistoryLoadSpan(false);
                                    workHistoryLoadSpan.Owner.DisplayName.Load = true;
                                    value = new ConfigurationItemWorkHistory(currentId, workHistoryLoadSpan);
                                }
                                if ((currentType & HistoryTypes.CorrespondenceHistory) == HistoryTypes.CorrespondenceHistory)
                                {
                                    ConfigurationItemCorrespondenceHistoryLoadSpan configItemCorrespondencetLoadSpan = new ConfigurationItemCorrespondenceHistoryLoadSpan(false);
                                    configItemCorrespondencetLoadSpan.Owner.DisplayName.Load = true;
                                    value = new ConfigurationItemCorrespondenceHistory(currentId, configItemCorrespondencetLoadSpan);
                                }
                                break;

                            // This cannot be reached for a kind the query switch accepted, because
                            // both switches test the same historyEntityType and the earlier one
                            // already threw.
                            default:
                                throw new NotImplementedException("Support for the specified History Entity type has not been implemented.");
                        }
                        // Every concrete history class is used as an EntityBase here. The cast is
                        // needed because SetLoadingStatus is reached through EntityBase, not
                        // through IHistoryContainer.
                        EntityBase historyItem = value as EntityBase;
                        // The column values are assigned between SetLoadingStatus(true) and
                        // SetLoadingStatus(false). Any new assignment from the reader belongs
                        // inside the same bracket so the entity sees it while in the same loading
                        // state.
                        historyItem.SetLoadingStatus(true);
                        // Each read passes a fallback value to GetValueFromReader:
                        // DateTime.MinValue here, an empty string for the entry and 0 for time
                        // worked.
                        value.CreatedDate = DataAccessHelper.GetValueFromReader(reader, "DT_CREATED", DateTime.MinValue);
                        value.Entry = DataAccessHelper.GetValueFromReader(reader, "Entry", string.Empty);
                        // Tables read with getTimeWorked false supply NULL for this column, so
                        // their entries get the fallback 0.
                        value.TimeWorked = DataAccessHelper.GetValueFromReader(reader, "TIME_WORKED", 0);

                        // ID_OWNER is the key of the support representative who wrote the entry. 0
                        // is the fallback passed to GetValueFromReader.
                        repId = DataAccessHelper.GetValueFromReader(reader, "ID_OWNER", 0);
                        // A positive key builds a SupportRepresentative for that ID. A zero or
                        // negative key, including the fallback, gets a parameterless
                        // SupportRepresentative, so Owner is always set to a non-null object.
                        if (repId > 0)
                        {
                            value.Owner = new SupportRepresentative(repId);
                        }
                        else
                        {
                            value.Owner = new SupportRepresentative();
                        }

                        ((EntityBase)value).SetLoadingStatus(false);

                        // Rows are added in reader order, which the outer ORDER BY [ROW_NUMBER]
                        // makes newest first.
                        histories.Add(value);
                    }
                    while (reader.Read());
                }
            }
            finally
            {
                // The finally closes the reader on every path, including exceptions thrown while
                // mapping rows, such as the NotImplementedException in the switch.
                if (reader != null) { reader.Close(); }
            }

            // The list holds at most maximumRows items, the rows whose number fell inside the
            // requested range.
            return histories;
        }

        /// <summary>
        /// Adds one SELECT branch for a single history table. The first column list must stay
        /// identical in order and count to the outer SELECTs in Get, or the union and the wrapper
        /// will not line up.
        /// </summary>
        private void AppendInnerSql(StringBuilder innerSql, int identifier, string number, string table, string whereClauseColumn, HistoryTypes historyType, bool getTimeWorked)
        {
            // The builder is empty only for the first branch, so UNION ALL lands between branches
            // and never at the start. UNION ALL keeps duplicate rows instead of removing them.
            if (innerSql.Length > 0)
            {
                innerSql.Append(" UNION ALL ");
            }
            // The first placeholder is either the real TIME_WORKED column or a NULL aliased to the
            // same name. The second writes the HistoryTypes value as an integer literal aliased
            // HISTORY_TYPE, which is how Get later tells which table a row came from. Table and
            // column names are inserted as given.
            innerSql.AppendFormat("Select [ID], [ID_OWNER], [DT_CREATED], [ENTRY], {0}, {1} AS HISTORY_TYPE FROM {2} WHERE {3} = ",
                getTimeWorked ? "[TIME_WORKED]" : "NULL AS TIME_WORKED",
                ((int)historyType).ToString(),
                table,
                whereClauseColumn);

            // A non-empty number is compared as a quoted string literal, and any single quote in
            // it is doubled first, so AB'1 becomes 'AB''1'.
            if (!string.IsNullOrEmpty(number))
            {
                innerSql.AppendFormat("'{0}'", number.Replace("'", "''"));
            }
            else
            {
                // With no number, the integer identifier is written bare. For example, identifier
                // 42 against ID_CUSTOMER gives WHERE ID_CUSTOMER = 42.
                innerSql.Append(identifier.ToString());
            }
        }

        /// <summary>
        /// Returns the total number of history rows Get would page over for the same arguments. It
        /// picks the same tables per entity kind and flag, so the total and the pages agree.
        /// </summary>
        internal int GetCount(int entityIdentifier, string entityNumber, SupportedHistoryEntities historyEntityType, HistoryTypes historyTypes)
        {
            // Matches Get's early exit: no flags means a count of 0, and no SQL is run.
            if (historyTypes == HistoryTypes.None)
            {
                return 0;
            }

            // Collects one COUNT query per table, joined with UNION ALL by AppendCountInnerSql.
            // The separator is added only when this builder is non-empty.
            StringBuilder innerSql = new StringBuilder();
            switch (historyEntityType)
            {
                // Each flag checked here adds the same table and key column as in Get. A table
                // added to or removed from one switch needs the same change in the other, or
                // counts and pages will disagree.
                case SupportedHistoryEntities.Incident:
                    if ((historyTypes & HistoryTypes.AuditHistory) == HistoryTypes.AuditHistory)
                    {
                        this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "INCIDENT_AUDIT_HISTORY", "INCIDENT_NUMBER");
                    }
                    if ((historyTypes & HistoryTypes.CustomerWorkHistory) == HistoryTypes.CustomerWorkHistory)
                    {
                        this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "CUSTOMER_WORK_HISTORY", "INCIDENT_NUMBER");
                    }
                    if ((historyTypes & HistoryTypes.RepWorkHistory) == HistoryTypes.RepWorkHistory)
                    {
                        this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "REP_WORK_HISTORY", "INCIDENT_NUMBER");
                    }
                    if ((historyTypes & HistoryTypes.SLAHistory) == HistoryTypes.SLAHistory)
                    {
                        this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "INCIDENT_SLA_HISTORY", "INCIDENT_NUMBER");
                    }
                    if ((historyTypes & HistoryTypes.ApprovalHistory) == HistoryTypes.ApprovalHistory)
                    {
                        this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "INCIDENT_APPROVAL_HISTORY", "INCIDENT_NUMBER");
                    }
                    if ((historyTypes & HistoryTypes.CorrespondenceHistory) == HistoryTypes.CorrespondenceHistory)
                    {
                        this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "INCIDENT_CORRESPONDENCE_HISTORY", "INCIDENT_NUMBER");
                    }
                    break;

                // As in Get, single-table entity kinds ignore the flags and always count their
                // audit table when any flag is set.
                case SupportedHistoryEntities.Customer:
                    this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "CUSTOMER_AUDIT_HISTORY", "ID_CUSTOMER");
                    break;

                case SupportedHistoryEntities.Company:
                    this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "COMPANY_AUDIT_HISTORY", "ID_COMPANY");
                    break;

                case SupportedHistoryEntities.KnowledgeEntry:
                    this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "KBASE_AUDIT_HISTORY", "ID_KBASE");
                    break;

                case SupportedHistoryEntities.Asset:
                    this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "ASSET_AUDIT_HISTORY", "ID_ASSET");
                    break;

                case SupportedHistoryEntities.SoftwareLicense:
                    this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "SOFTWARE_LICENSE_AUDIT_HISTORY", "ID_SOFTWARE_LICENSE");
                    break;

                case SupportedHistoryEntities.Problem:
                    if ((historyTypes & HistoryTypes.AuditHistory) == HistoryTypes.AuditHistory)
                    {
                        this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "PROBLEM_AUDIT_HISTORY", "PROBLEM_NUMBER");
                    }
                    if ((historyTypes & HistoryTypes.RepWorkHistory) == HistoryTypes.RepWorkHistory)
                    {
                        this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "PROBLEM_WORK_HISTORY", "PROBLEM_NUMBER");
                    }
                    if ((historyTypes & HistoryTypes.CorrespondenceHistory) == HistoryTypes.CorrespondenceHistory)
                    {
                        this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "PROBLEM_CORRESPONDENCE_HISTORY", "PROBLEM_NUMBER");
                    }
                    break;

                case SupportedHistoryEntities.Change:
                    if ((historyTypes & HistoryTypes.AuditHistory) == HistoryTypes.AuditHistory)
                    {
                        this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "CHANGE_AUDIT_HISTORY", "CHANGE_NUMBER");
                    }
                    if ((historyTypes & HistoryTypes.RepWorkHistory) == HistoryTypes.RepWorkHistory)
                    {
                        this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "CHANGE_WORK_HISTORY", "CHANGE_NUMBER");
                    }
                    if ((historyTypes & HistoryTypes.CorrespondenceHistory) == HistoryTypes.CorrespondenceHistory)
                    {
                        this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "CHANGE_CORRESPONDENCE_HISTORY", "CHANGE_NUMBER");
                    }
                    if ((historyTypes & HistoryTypes.SLAHistory) == HistoryTypes.SLAHistory)
                    {
                        this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "CHANGE_SLA_HISTORY", "CHANGE_NUMBER");
                    }
                    if ((historyTypes & HistoryTypes.ApprovalHistory) == HistoryTypes.ApprovalHistory)
                    {
                        this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "CHANGE_APPROVAL_HISTORY", "CHANGE_NUMBER");
                    }
                    if ((historyTypes & HistoryTypes.CustomerWorkHistory) == HistoryTypes.CustomerWorkHistory)
                    {
                        this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "CHANGE_CUSTOMER_WORK_HISTORY", "CHANGE_NUMBER");
                    }
                    break;

                case SupportedHistoryEntities.Purchase:
                    if ((historyTypes & HistoryTypes.AuditHistory) == HistoryTypes.AuditHistory)
                    {
                        this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "PURCHASE_AUDIT_HISTORY", "PURCHASE_NUMBER");
                    }
                    if ((historyTypes & HistoryTypes.CustomerWorkHistory) == HistoryTypes.CustomerWorkHistory)
                    {
                        this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "PURCHASE_CUSTOMER_WORK_HISTORY", "PURCHASE_NUMBER");
                    }
                    if ((historyTypes & HistoryTypes.RepWorkHistory) == HistoryTypes.RepWorkHistory)
                    {
                        this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "PURCHASE_WORK_HISTORY", "PURCHASE_NUMBER");
                    }
                    if ((historyTypes & HistoryTypes.ApprovalHistory) == HistoryTypes.ApprovalHistory)
                    {
                        this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "PURCHASE_APPROVAL_HISTORY", "PURCHASE_NUMBER");
                    }
                    if ((historyTypes & HistoryTypes.CorrespondenceHistory) == HistoryTypes.CorrespondenceHistory)
                    {
                        this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "PURCHASE_CORRESPONDENCE_HISTORY", "PURCHASE_NUMBER");
                    }
                    break;

                case SupportedHistoryEntities.Headline:
                    this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "HEADLINE_AUDIT_HISTORY", "ID_HEADLINE");
                    break;

                case SupportedHistoryEntities.FAQ:
                    this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "FAQ_AUDIT_HISTORY", "ID_FAQ");
                    break;

                case SupportedHistoryEntities.ServiceContract:
                    if ((historyTypes & HistoryTypes.AuditHistory) == HistoryTypes.AuditHistory)
                    {
                        this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "SERVICE_CONTRACT_AUDIT_HISTORY", "ID_SERVICE_CONTRACT");
                    }
                    if ((historyTypes & HistoryTypes.CorrespondenceHistory) == HistoryTypes.CorrespondenceHistory)
                    {
                        this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "SERVICE_CONTRACT_CORRESPONDENCE_HISTORY", "ID_SERVICE_CONTRACT");
                    }
                    break;

                case SupportedHistoryEntities.ConfigurationItem:
                    if ((historyTypes & HistoryTypes.AuditHistory) == HistoryTypes.AuditHistory)
                    {
                        this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "CONFIGURATION_ITEM_AUDIT_HISTORY", "ID_CONFIGURATION_ITEM");
                    }
                    if ((historyTypes & HistoryTypes.RepWorkHistory) == HistoryTypes.RepWorkHistory)
                    {
                        this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "CONFIGURATION_ITEM_WORK_HISTORY", "ID_CONFIGURATION_ITEM");
                    }
                    if ((historyTypes & HistoryTypes.CorrespondenceHistory) == HistoryTypes.CorrespondenceHistory)
                    {
                        this.AppendCountInnerSql(innerSql, entityIdentifier, entityNumber, "CONFIGURATION_ITEM_CORRESPONDENCE_HISTORY", "ID_CONFIGURATION_ITEM");
                    }
                    break;
                // Unsupported entity kinds throw before the count query is built, the same as in
                // Get.
                default:
                    throw new NotImplementedException("Support for the specified History Entity type has not been implemented.");
            }

            // Each branch yields one row with a HISTORY_COUNT column. SUM adds them: for example,
            // 3 audit rows and 5 work rows give 8.
            innerSql.Insert(0, "SELECT SUM([HISTORY_COUNT]) FROM ( ");
            // The derived table needs an alias. It reuses the name HISTORY_COUNT, which is also
            // the column being summed.
            innerSql.Append(" ) AS HISTORY_COUNT");

            // ExecuteScalar returns an object, which is unboxed to int here. The SUM is over COUNT
            // results, so it has no fractional part.
            return (int)DataAccessService.ExecuteScalar(CommandType.Text, innerSql.ToString());
        }

        /// <summary>
        /// Adds one COUNT branch for a single history table. The owner is matched with the same
        /// number-or-identifier rule as AppendInnerSql, so both queries select the same rows.
        /// </summary>
        private void AppendCountInnerSql(StringBuilder innerSql, int identifier, string number, string table, string whereClauseColumn)
        {
            // The same separator rule as AppendInnerSql: UNION ALL only goes between branches,
            // never before the first.
            if (innerSql.Length > 0)
            {
                innerSql.Append(" UNION ALL ");
            }
            // COUNT([ID]) counts the rows whose ID is not null. The HISTORY_COUNT alias is the
            // column that GetCount's outer SUM reads.
            innerSql.AppendFormat("Select COUNT([ID]) AS HISTORY_COUNT FROM {0} WHERE {1} = ", table, whereClauseColumn);
            // A non-empty number wins over the identifier and is written as a quoted literal with
            // single quotes doubled, the same as in AppendInnerSql.
            if (!string.IsNullOrEmpty(number))
            {
                innerSql.AppendFormat("'{0}'", number.Replace("'", "''"));
            }
            else
            {
                // Without a number, the integer identifier is compared directly against the key
                // column.
                innerSql.Append(identifier.ToString());
            }
        }
    }
}
