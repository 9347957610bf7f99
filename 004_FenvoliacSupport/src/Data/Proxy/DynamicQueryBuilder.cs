/*
 * Turns a list of template tags into one batch of SQL statements that a caller can run in a single
 * round trip, and records which result table each part of the batch will fill. BuildQuery first
 * loads the custom field definitions for the incident and the customer. It then walks the tags,
 * either switching on attributes in the per-entity query objects held in fields or storing a
 * stored-procedure call in one of the string fields. A second pass joins only the selected parts
 * in a fixed order and writes each part's name and table position into the caller's map.
 * GetTagQueryMap returns a shared, lazily built table from each recognized tag either to the name
 * of the part that serves it or to an empty string; for query-backed tags these names match the
 * keys BuildQuery writes.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
  using System;
  using System.Collections;
  using System.Data;
  /// <summary>
  /// Builds the dynamic queries needed to fill in template tags.
  /// </summary>
  internal class DynamicQueryBuilder
  {
    /// <summary>
    /// Built once by GetTagQueryMap and then shared by every instance because the field is static;
    /// callers receive this same Hashtable, not a copy.
    /// </summary>
    private static Hashtable TagQueryMap;
    /// <summary>
    /// One query object per entity. BuildQuery adds attributes to them as tags arrive and sets
    /// their selected flag. This state stays on the instance, so a second BuildQuery call on the
    /// same builder starts from the first call's selections.
    /// </summary>
    private CustomerDynamicQuery customerDynamicQuery = new CustomerDynamicQuery();
    private IncidentAssetDynamicQuery incidentAssetDynamicQuery = new IncidentAssetDynamicQuery();
    private IncidentDynamicQuery incidentDynamicQuery = new IncidentDynamicQuery();
    private IncidentCustomFieldsDynamicQuery incidentCustomFieldsDynamicQuery = new IncidentCustomFieldsDynamicQuery();
    private CustomerCustomFieldsDynamicQuery customerCustomFieldsDynamicQuery = new CustomerCustomFieldsDynamicQuery();
    /// <summary>
    /// "-1" marks a stored-procedure call that no tag has requested. BuildQuery replaces it with an
    /// EXECUTE statement when the matching tag appears, and skips any field still equal to "-1"
    /// when assembling the batch.
    /// </summary>
    private string workHistoryQuery = "-1";
    private string auditHistoryQuery = "-1";
    private string slaHistoryQuery = "-1";
    private string customerWorkHistoryQuery = "-1";
    private string customerWorkHistoryLatestEntryQuery = "-1";
    private string nextEscalationQuery = "-1";
    private string categoryQuery = "-1";

    /// <summary>
    /// Doubles each single quote so the value can sit inside a quoted T-SQL string literal; for
    /// example, AB'12 becomes AB''12, and null becomes an empty literal.
    /// </summary>
    private static string EscapeSqlLiteral(string value)
    {
      return value == null ? "" : value.Replace("'", "''");
    }

    /// <summary>
    /// Parses the input detailedString to discover any dynamic info the builder
    /// should attempt to build data for. Then builds approriate queries for
    /// those tags discovered in the string.
    /// </summary>
    /// <returns></returns>
    public string BuildQuery(ArrayList tagList, string incidentNumber, int custID, int incidentID, Hashtable queryTableNumberMap)
    {
      // Both custom field lists are fetched before the tag loop because the custom field branches
      // match tag labels against their LABEL column. The loop reads Tables[0] of each list, so
      // each fetch must return at least one table whenever such a tag is present.
      IncidentProxyService incidentProxyService = null;
      CustomerProxyService customerProxyService = null;

      // Stay null if a fetch throws; the exception then leaves the method after the finally block,
      // so the tag loop never reads a null list.
      DataSet customerCustomFieldList = null;
      DataSet incidentCustomFieldList = null;
      try
      {
        incidentProxyService = new IncidentProxyService();
        incidentCustomFieldList = incidentProxyService.GetCustomFieldsForIncident(incidentID);
        incidentProxyService.Dispose();

        customerProxyService = new CustomerProxyService();
        customerCustomFieldList = customerProxyService.GetCustomFieldsForCustomer(custID);
        customerProxyService.Dispose();
      }
      finally
      {
        // Runs on success and failure alike, so a proxy whose fetch threw is still disposed; the
        // references are nulled afterwards.
        if (incidentProxyService != null)
        {
          incidentProxyService.Dispose();
          incidentProxyService = null;
        }
        if (customerProxyService != null)
        {
          customerProxyService.Dispose();
          customerProxyService = null;
        }
      }
      string tag = "";
      // Each tag is lowercased before matching, so a template may write tags in any case. A tag
      // that matches none of the branches below adds nothing to the batch.
      for (int i = 0; i < tagList.Count; i++)
      {
        tag = tagList[i].ToString().ToLower();
        // A custom field tag names its field after a fixed prefix. For <customer custom field
        // region>, which is 30 characters long, Substring(23, 30 - 24) skips the 23-character
        // prefix, including its trailing space, and drops the closing '>', leaving region.
        if (tag.StartsWith("<customer custom field"))
        {
          DataTable dt = customerCustomFieldList.Tables[0];
          this.customerCustomFieldsDynamicQuery.AddDataAttribute();
          this.customerCustomFieldsDynamicQuery.AddLabelAttribute();
          string label = tag.Substring(23, tag.Length - 24);
          // The label is compared with each row's LABEL, lowercased and trimmed, and only the
          // first matching row is used. If no row matches, the data and label attributes are still
          // added but selected is not set, so this tag by itself emits no custom field statement.
          for (int j = 0; j < dt.Rows.Count; j++)
          {
            string actualLabel = dt.Rows[j]["LABEL"].ToString().ToLower().Trim();
            if (label.Equals(actualLabel))
            {
              this.customerCustomFieldsDynamicQuery.AddValueLabel(actualLabel);
              this.customerCustomFieldsDynamicQuery.selected = true;
              break;
            }
          }
        }
        else if (tagList[i].ToString().ToLower().StartsWith("<incident custom field"))
        {
          // Uses the same matching as the customer branch, against the incident's custom field
          // list. The incident prefix is also 23 characters long, so the same Substring offsets
          // apply.
          DataTable dt = incidentCustomFieldList.Tables[0];
          this.incidentCustomFieldsDynamicQuery.addDataAttribute();
          this.incidentCustomFieldsDynamicQuery.AddLabelAttribute();
          string label = tag.Substring(23, tag.Length - 24);
          for(int j=0; j<dt.Rows.Count; j++)
          {
            string actualLabel = dt.Rows[j]["LABEL"].ToString().ToLower().Trim();
            if(label.Equals(actualLabel))
            {
              this.incidentCustomFieldsDynamicQuery.AddValueLabel(actualLabel);
              this.incidentCustomFieldsDynamicQuery.selected = true;
              break;
            }
          }
        }
        else if (tag.Equals("<work history>"))
        {
          // Each history or lookup tag stores a complete EXECUTE statement that already ends in a
          // semicolon. The incident number goes in as an escaped, quoted string, whereas the
          // ID-based calls further down insert the integer directly. A repeated tag just rebuilds
          // the same string, so the statement is emitted once.
          workHistoryQuery = "EXECUTE GET_REP_HISTORY '" + EscapeSqlLiteral(incidentNumber) + "';";
        }
        else if (tag.Equals("<audit history>"))
        {
          auditHistoryQuery = "EXECUTE GET_AUDIT_HISTORY '" + EscapeSqlLiteral(incidentNumber) + "';";
        }
        else if (tag.Equals("<sla history>"))
        {
          slaHistoryQuery = "EXECUTE GET_SLA_HISTORY '" + EscapeSqlLiteral(incidentNumber) + "';";
        }
        else if (tag.Equals("<customer work history>"))
        {
          customerWorkHistoryQuery = "EXECUTE GET_CUSTOMER_HISTORY '" + EscapeSqlLiteral(incidentNumber) + "';";
        }
        else if(tag.Equals("<customer work history latest entry>"))
        {
          // Both the full and the latest-entry customer history take the incident number as their
          // argument, not custID.
          customerWorkHistoryLatestEntryQuery = "EXECUTE GET_CUSTOMER_HISTORY_LATEST '" + EscapeSqlLiteral(incidentNumber) + "';";
        }
        else if(tag.Equals("<next escalation>"))
        {
          // Takes the numeric incident ID rather than the incident number; for example, incidentID
          // 42 gives EXECUTE GET_NEXT_ESCALATION 42;.
          nextEscalationQuery = "EXECUTE GET_NEXT_ESCALATION " + incidentID + ";";
        }
        else if(tag.Equals("<category>"))
        {
          // Stored even when incidentID is -1; the assembly step then skips it, like every
          // incident-based call.
          categoryQuery = "EXECUTE GET_CATEGORY_STRUCTURE_STRING " + incidentID + ";";
        }
        else
        {
          // Each remaining tag goes through both switches: first the incident cases, then the
          // customer cases when custID is not -1. A tag that matches a case in neither switch adds
          // nothing.
          switch (tag)
          {
            // This is the only tag served by the asset query object, which is emitted only when
            // incidentID is not -1.
            case "<asset details>":
              incidentAssetDynamicQuery.AddAssetDetailsAttribute();
              incidentAssetDynamicQuery.selected = true;
              break;
            // Each incident case adds one attribute to the shared incident query and marks it
            // selected, so several incident tags share a single statement and one result table.
            case "<author id>":
              if (incidentDynamicQuery == null)
                incidentDynamicQuery = new IncidentDynamicQuery();
              incidentDynamicQuery.AddAuthorIDAttribute();
              incidentDynamicQuery.selected = true;
              break;
            case "<date closed>":
              if (incidentDynamicQuery == null)
                incidentDynamicQuery = new IncidentDynamicQuery();
              incidentDynamicQuery.AddClosedDateAttribute();
              incidentDynamicQuery.selected = true;
              break;
            case "<date opened>":
              if (incidentDynamicQuery == null)
                incidentDynamicQuery = new IncidentDynamicQuery();
              incidentDynamicQuery.AddCreationDateAttribute();
              incidentDynamicQuery.selected = true;
              break;
            case "<followup date>":
              if (incidentDynamicQuery == null)
                incidentDynamicQuery = new IncidentDynamicQuery();
              incidentDynamicQuery.AddFollowupDateAttribute();
              incidentDynamicQuery.selected = true;
              break;
            case "<group>":
              if (incidentDynamicQuery == null)
                incidentDynamicQuery = new IncidentDynamicQuery();
              incidentDynamicQuery.AddGroupNameAttribute();
              incidentDynamicQuery.selected = true;
              break;
            case "<ticket number>":
              if (incidentDynamicQuery == null)
                incidentDynamicQuery = new IncidentDynamicQuery();
              incidentDynamicQuery.AddNumberAttribute();
              incidentDynamicQuery.selected = true;
              break;
            case "<alt ticket number>":
              if(incidentDynamicQuery == null)
                incidentDynamicQuery = new IncidentDynamicQuery();
              incidentDynamicQuery.AddAltNumberAttribute();
              incidentDynamicQuery.selected = true;
              break;
            case "<priority>":
              if (incidentDynamicQuery == null)
                incidentDynamicQuery = new IncidentDynamicQuery();
              incidentDynamicQuery.AddPriorityAttribute();
              incidentDynamicQuery.selected = true;
              break;
            case "<issue description>":
              if (incidentDynamicQuery == null)
                incidentDynamicQuery = new IncidentDynamicQuery();
              incidentDynamicQuery.AddProblemAttribute();
              incidentDynamicQuery.selected = true;
              break;
            case "<status>":
              if (incidentDynamicQuery == null)
                incidentDynamicQuery = new IncidentDynamicQuery();
              incidentDynamicQuery.AddStatusAttribute();
              incidentDynamicQuery.selected = true;
              break;
            case "<issue resolution>":
              if (incidentDynamicQuery == null)
                incidentDynamicQuery = new IncidentDynamicQuery();
              incidentDynamicQuery.AddResolutionAttribute();
              incidentDynamicQuery.selected = true;
              break;
            case "<assignee>":
              if (incidentDynamicQuery == null)
                incidentDynamicQuery = new IncidentDynamicQuery();
              incidentDynamicQuery.AddAssigneeAttribute();
              incidentDynamicQuery.selected = true;
              break;
            case "<previous assignee>":
              if (incidentDynamicQuery == null)
                incidentDynamicQuery = new IncidentDynamicQuery();
              incidentDynamicQuery.AddPreviousAssigneeAttribute();
              incidentDynamicQuery.selected = true;
              break;
            case "<short description>":
              if (incidentDynamicQuery == null)
                incidentDynamicQuery = new IncidentDynamicQuery();
              incidentDynamicQuery.AddShortDescriptionAttribute();
              incidentDynamicQuery.selected = true;
              break;
            case "<impact>":
              if (incidentDynamicQuery == null)
                 incidentDynamicQuery = new IncidentDynamicQuery();
              incidentDynamicQuery.AddImpactAttribute();
              incidentDynamicQuery.selected = true;
              break;
            case "<urgency>":
              if (incidentDynamicQuery == null)
                incidentDynamicQuery = new IncidentDynamicQuery();
              incidentDynamicQuery.AddUrgencyAttribute();
              incidentDynamicQuery.selected = true;
              break;
            case "<incident conversion date>":
              if (incidentDynamicQuery == null)
                incidentDynamicQuery = new IncidentDynamicQuery();
              incidentDynamicQuery.AddConversionDateAttribute();
              incidentDynamicQuery.selected = true;
              break;
          }
          // Customer tags are skipped entirely when custID is -1, which leaves the customer query
          // unselected. The assembly step checks custID again before emitting it.
          if (custID != -1)
          {
            switch (tag)
            {
              case "<comments>":
                if (customerDynamicQuery == null)
                  customerDynamicQuery = new CustomerDynamicQuery();
                customerDynamicQuery.AddCommentsAttribute();
                customerDynamicQuery.selected = true;
                break;
              case "<company>":
                if (customerDynamicQuery == null)
                  customerDynamicQuery = new CustomerDynamicQuery();
                customerDynamicQuery.AddCompanyAttribute();
                customerDynamicQuery.selected = true;
                break;
              case "<customer id>":
                if (customerDynamicQuery == null)
                  customerDynamicQuery = new CustomerDynamicQuery();
                customerDynamicQuery.AddCustomerIDAttribute();
                customerDynamicQuery.selected = true;
                break;
              case "<department>":
                if (customerDynamicQuery == null)
                  customerDynamicQuery = new CustomerDynamicQuery();
                customerDynamicQuery.AddDeptAttribute();
                customerDynamicQuery.selected = true;
                break;
              case "<email>":
                if (customerDynamicQuery == null)
                  customerDynamicQuery = new CustomerDynamicQuery();
                customerDynamicQuery.AddEmailAttribute();
                customerDynamicQuery.selected = true;
                break;
              case "<first name>":
                if (customerDynamicQuery == null)
                  customerDynamicQuery = new CustomerDynamicQuery();
                customerDynamicQuery.AddFnameAttribute();
                customerDynamicQuery.selected = true;
                break;
              case "<last name>":
                if (customerDynamicQuery == null)
                  customerDynamicQuery = new CustomerDynamicQuery();
                customerDynamicQuery.AddLnameAttribute();
                customerDynamicQuery.selected = true;
                break;
              case "<location>":
                if (customerDynamicQuery == null)
                  customerDynamicQuery = new CustomerDynamicQuery();
                customerDynamicQuery.AddLocationAttribute();
                customerDynamicQuery.selected = true;
                break;
              case "<manager>":
                if (customerDynamicQuery == null)
                  customerDynamicQuery = new CustomerDynamicQuery();
                customerDynamicQuery.AddManagerAttribute();
                customerDynamicQuery.selected = true;
                break;
              case "<phone>":
                if (customerDynamicQuery == null)
                  customerDynamicQuery = new CustomerDynamicQuery();
                customerDynamicQuery.AddPhoneAttribute();
                customerDynamicQuery.selected = true;
                break;
              case "<title>":
                if (customerDynamicQuery == null)
                  customerDynamicQuery = new CustomerDynamicQuery();
                customerDynamicQuery.AddTitleAttribute();
                customerDynamicQuery.selected = true;
                break;
              // Both SLA tags call the same Add method, so they select the same customer data.
              case "<sla type>":
              case "<custom sla>":
                if (customerDynamicQuery == null)
                  customerDynamicQuery = new CustomerDynamicQuery();
                customerDynamicQuery.AddSlaAttribute();
                customerDynamicQuery.selected = true;
                break;
              case "<customer name>":
                if (customerDynamicQuery == null)
                  customerDynamicQuery = new CustomerDynamicQuery();
                customerDynamicQuery.AddNameAttribute();
                customerDynamicQuery.selected = true;
                break;
            }
          }
        }
      }
      // dynamically build a query
      string queryString = "";
      // tableIndex counts one result table per emitted statement, from 0 in emission order. The
      // name written beside each index tells the caller where each part lands. For example, with
      // custID 5, incidentID 7 and the tags <email>, <status> and <work history>, the batch is the
      // customer query, then the incident query, then GET_REP_HISTORY, mapped to tables 0, 1 and
      // 2.
      int tableIndex = 0;
      // Emitted only when a customer ID is known and some customer tag selected the query.
      if (custID != -1 && customerDynamicQuery.selected)
      {
        queryString += customerDynamicQuery.AddWhereClause(custID) + ";";
        // Hashtable.Add throws when the key is already present, so the caller's map must not
        // already hold any of these part names.
        queryTableNumberMap.Add("customerDynamicQuery", tableIndex);
        tableIndex++;
      }
      // Incident-based parts need an incidentID other than -1. Their tags may have been processed
      // above, but without an incident nothing is emitted for them.
      if(incidentAssetDynamicQuery.selected && incidentID != -1)
      {
        queryString += incidentAssetDynamicQuery.AddWhereClause(incidentID) + ";";
        queryTableNumberMap.Add("incidentAssetDynamicQuery", tableIndex);
        tableIndex++;
      }
      // The incident query is filtered by the numeric ID, unlike the incident custom fields that
      // follow.
      if(incidentDynamicQuery.selected && incidentID != -1)
      {
        queryString += incidentDynamicQuery.AddWhereClause(incidentID) + ";";
        queryTableNumberMap.Add("incidentDynamicQuery", tableIndex);
        tableIndex++;
      }
      // Incident custom fields are keyed by the incident number rather than the ID, so an empty
      // number suppresses this part; incidentNumber must be non-null to reach the Length check.
      if(incidentCustomFieldsDynamicQuery.selected && incidentNumber.Length > 0)
      {
        queryString += incidentCustomFieldsDynamicQuery.addWhereClause(incidentNumber) + ";";
        queryTableNumberMap.Add("incidentCustomFieldsDynamicQuery", tableIndex);
        tableIndex++;
      }
      // Emitted whenever a label matched, with no check on custID, so a custID of -1 reaches the
      // where clause as it stands.
      if(this.customerCustomFieldsDynamicQuery.selected)
      {
        queryString += customerCustomFieldsDynamicQuery.AddWhereClause(custID) + ";";
        queryTableNumberMap.Add("customerCustomFieldsDynamicQuery", tableIndex);
        tableIndex++;
      }
      // The order here (audit, SLA, work, customer work, latest entry, escalation, category) fixes
      // the table positions and differs from the order of the tag branches above. Each string
      // already ends in a semicolon, so none is appended.
      if (!auditHistoryQuery.Equals("-1") && incidentID != -1)
      {
        queryString += auditHistoryQuery;
        queryTableNumberMap.Add("auditHistoryQuery", tableIndex);
        tableIndex++;
      }
      if (!slaHistoryQuery.Equals("-1") && incidentID != -1)
      {
        queryString += slaHistoryQuery;
        queryTableNumberMap.Add("slaHistoryQuery", tableIndex);
        tableIndex++;
      }
      if (!workHistoryQuery.Equals("-1") && incidentID != -1)
      {
        queryString += workHistoryQuery;
        queryTableNumberMap.Add("workHistoryQuery", tableIndex);
        tableIndex++;
      }
      if(!customerWorkHistoryQuery.Equals("-1") && incidentID != -1)
      {
        queryString += customerWorkHistoryQuery;
        queryTableNumberMap.Add("customerWorkHistoryQuery", tableIndex);
        tableIndex++;
      }
      if(!customerWorkHistoryLatestEntryQuery.Equals("-1") && incidentID != -1)
      {
        queryString += customerWorkHistoryLatestEntryQuery;
        queryTableNumberMap.Add("customerWorkHistoryLatestEntryQuery", tableIndex);
        tableIndex++;
      }
      if (!nextEscalationQuery.Equals("-1") && incidentID != -1)
      {
        queryString += nextEscalationQuery;
        queryTableNumberMap.Add("nextEscalationQuery", tableIndex);
        tableIndex++;
      }
      if (!categoryQuery.Equals("-1") && incidentID != -1)
      {
        queryString += categoryQuery;
        queryTableNumberMap.Add("categoryQuery", tableIndex);
        tableIndex++;
      }

      // When nothing was selected, the result is an empty string and the map is left unchanged.
      return queryString;
    }

    /// <summary>
    /// Returns a list of the static tags that are dynamically replaced.
    /// </summary>
    /// <returns></returns>
    public Hashtable GetTagQueryMap()
    {
      // Fills the static table only on the first call; 188 is just the initial capacity, and the
      // table grows beyond it if needed.
      if (TagQueryMap == null)
      {
        TagQueryMap = new Hashtable(188);
        ////String Tags
        TagQueryMap.Add("<current date>", "currentDate");
        // Each value names the source of a tag. For query-backed tags it is the same name that
        // BuildQuery writes into queryTableNumberMap. Other names, such as currentDate, are never
        // emitted by BuildQuery, and an empty string marks a tag that is recognized but not
        // populated here.
        TagQueryMap.Add("<update data>", "updateData");
        ////Query Tags
        TagQueryMap.Add("<comments>", "customerDynamicQuery");
        TagQueryMap.Add("<company>", "customerDynamicQuery");
        TagQueryMap.Add("<customer id>", "customerDynamicQuery");
        TagQueryMap.Add("<department>", "customerDynamicQuery");
        TagQueryMap.Add("<email>", "customerDynamicQuery");
        TagQueryMap.Add("<first name>", "customerDynamicQuery");
        TagQueryMap.Add("<last name>", "customerDynamicQuery");
        TagQueryMap.Add("<location>", "customerDynamicQuery");
        TagQueryMap.Add("<manager>", "customerDynamicQuery");
        TagQueryMap.Add("<phone>", "customerDynamicQuery");
        TagQueryMap.Add("<sla type>", "customerDynamicQuery");
        TagQueryMap.Add("<custom sla>", "customerDynamicQuery");
        TagQueryMap.Add("<title>", "customerDynamicQuery");
        TagQueryMap.Add("<customer name>", "customerDynamicQuery");
        // Hashtable keys compare case-sensitively by default, so this mixed-case key and the
        // lowercase <customer work history> key further down are separate entries. Add would throw
        // on an exact duplicate.
        TagQueryMap.Add("<Customer Work History>", "customerWorkHistoryQuery");
        TagQueryMap.Add("<customer work history latest entry>", "customerWorkHistoryLatestEntryQuery");
        TagQueryMap.Add("<assignee>", "incidentDynamicQuery");
        TagQueryMap.Add("<previous assignee>", "incidentDynamicQuery");
        TagQueryMap.Add("<audit history>", "auditHistoryQuery");
        TagQueryMap.Add("<sla history>", "slaHistoryQuery");
        TagQueryMap.Add("<date closed>", "incidentDynamicQuery");
        TagQueryMap.Add("<date opened>", "incidentDynamicQuery");
        TagQueryMap.Add("<group>", "incidentDynamicQuery");
        TagQueryMap.Add("<issue description>", "incidentDynamicQuery");
        TagQueryMap.Add("<issue resolution>", "incidentDynamicQuery");
        TagQueryMap.Add("<priority>", "incidentDynamicQuery");
        TagQueryMap.Add("<status>", "incidentDynamicQuery");
        TagQueryMap.Add("<ticket number>", "incidentDynamicQuery");
        TagQueryMap.Add("<followup date>", "incidentDynamicQuery");
        TagQueryMap.Add("<total time worked>", "totalTimeWorked");
        TagQueryMap.Add("<work history>", "workHistoryQuery");
        TagQueryMap.Add("<customer work history>", "customerWorkHistoryQuery");
        // The URL tags, like the total-time tag, map to names that BuildQuery never writes into
        // its table map.
        TagQueryMap.Add("<url to mobile desktop incident>", "urlToMobileDesktopIncident");
        TagQueryMap.Add("<url to desktop incident>", "urlToDesktopIncident");
        TagQueryMap.Add("<url to eud incident>", "urlToEUDIncident");
        TagQueryMap.Add("<next escalation>", "nextEscalationQuery");
        TagQueryMap.Add("<category>", "categoryQuery");
        //tags that we don't help populate
        TagQueryMap.Add("<approval history>", string.Empty);
        TagQueryMap.Add("<correspondence history>", string.Empty);
        // These incident tags map to incidentDynamicQuery, matching their cases in BuildQuery's
        // incident switch.
        TagQueryMap.Add("<impact>", "incidentDynamicQuery");
        TagQueryMap.Add("<urgency>", "incidentDynamicQuery");
        TagQueryMap.Add("<alt ticket number>", "incidentDynamicQuery");
        TagQueryMap.Add("<incident conversion date>", "incidentDynamicQuery");
        TagQueryMap.Add("<incident service contract>", string.Empty);
        // Maps to the asset query, the one tag BuildQuery routes to incidentAssetDynamicQuery.
        TagQueryMap.Add("<asset details>", "incidentAssetDynamicQuery");


        ////////////////////////
        //// these tags have been added because they exist in the parsing service, but 
        ///// aren't yet populated.
        TagQueryMap.Add("<url to desktop problem>", string.Empty);
        TagQueryMap.Add("<url to eud problem>", string.Empty);
        TagQueryMap.Add("<problem assignee>", string.Empty);
        TagQueryMap.Add("<problem audit history>", string.Empty);
        TagQueryMap.Add("<problem correspondence history>", string.Empty);
        TagQueryMap.Add("<problem category>", string.Empty);
        TagQueryMap.Add("<problem date closed>", string.Empty);
        TagQueryMap.Add("<problem date opened>", string.Empty);
        TagQueryMap.Add("<problem group>", string.Empty);
        // Sits among the placeholder entries but is served by the incident query, matching its
        // case in BuildQuery.
        TagQueryMap.Add("<short description>", "incidentDynamicQuery");
        TagQueryMap.Add("<long description>", string.Empty);
        TagQueryMap.Add("<workaround>", string.Empty);
        TagQueryMap.Add("<root cause>", string.Empty);
        TagQueryMap.Add("<problem resolution>", string.Empty);
        TagQueryMap.Add("<problem priority>", string.Empty);
        TagQueryMap.Add("<problem previous assignee>", string.Empty);
        TagQueryMap.Add("<problem status>", string.Empty);
        TagQueryMap.Add("<problem impact>", string.Empty);
        TagQueryMap.Add("<problem urgency>", string.Empty);
        TagQueryMap.Add("<problem number>", string.Empty);
        TagQueryMap.Add("<problem total time worked>", string.Empty);
        TagQueryMap.Add("<problem work history>", string.Empty);
        TagQueryMap.Add("<problem assets details>", string.Empty);
        TagQueryMap.Add("<alt problem number>", string.Empty);

        // Every change, purchase, service contract, configuration item, asset and unit tag from
        // here down maps to an empty string.
        TagQueryMap.Add("<url to desktop change>", string.Empty);
        TagQueryMap.Add("<url to eud change>", string.Empty);
        TagQueryMap.Add("<change assignee>", string.Empty);
        TagQueryMap.Add("<change audit history>", string.Empty);
        TagQueryMap.Add("<change approval history>", string.Empty);
        TagQueryMap.Add("<change correspondence history>", string.Empty);
        TagQueryMap.Add("<change sla history>", string.Empty);
        TagQueryMap.Add("<change category>", string.Empty);
        TagQueryMap.Add("<change date closed>", string.Empty);
        TagQueryMap.Add("<change date opened>", string.Empty);
        TagQueryMap.Add("<change authorization date>", string.Empty);
        TagQueryMap.Add("<scheduled implementation date>", string.Empty);
        TagQueryMap.Add("<change actual implementation date>", string.Empty);
        TagQueryMap.Add("<review date>", string.Empty);
        TagQueryMap.Add("<due date>", string.Empty);
        TagQueryMap.Add("<change group>", string.Empty);
        TagQueryMap.Add("<change description>", string.Empty);
        TagQueryMap.Add("<change results>", string.Empty);
        TagQueryMap.Add("<change reason>", string.Empty);
        TagQueryMap.Add("<change type>", string.Empty);
        TagQueryMap.Add("<change priority>", string.Empty);
        TagQueryMap.Add("<change previous assignee>", string.Empty);
        TagQueryMap.Add("<change status>", string.Empty);
        TagQueryMap.Add("<change impact>", string.Empty);
        TagQueryMap.Add("<change urgency>", string.Empty);
        TagQueryMap.Add("<change number>", string.Empty);
        TagQueryMap.Add("<change total time worked>", string.Empty);
        TagQueryMap.Add("<change work history>", string.Empty);
        TagQueryMap.Add("<change assets details>", string.Empty);
        TagQueryMap.Add("<alt change number>", string.Empty);
        TagQueryMap.Add("<change conversion date>", string.Empty);
        TagQueryMap.Add("<change service contract>", string.Empty);

        TagQueryMap.Add("<purchase number>", string.Empty);
        TagQueryMap.Add("<purchase request number>", string.Empty);
        TagQueryMap.Add("<purchase status>", string.Empty);
        TagQueryMap.Add("<purchase date created>", string.Empty);
        TagQueryMap.Add("<purchase author>", string.Empty);
        TagQueryMap.Add("<requested by>", string.Empty);
        TagQueryMap.Add("<recipient>", string.Empty);
        TagQueryMap.Add("<bill to>", string.Empty);
        TagQueryMap.Add("<purchase short description>", string.Empty);
        TagQueryMap.Add("<purchase comments>", string.Empty);
        TagQueryMap.Add("<purchase line items>", string.Empty);
        TagQueryMap.Add("<purchase audit history>", string.Empty);
        TagQueryMap.Add("<purchase work history>", string.Empty);
        TagQueryMap.Add("<purchase approval history>", string.Empty);
        TagQueryMap.Add("<purchase correspondence history>", string.Empty);
        TagQueryMap.Add("<url to desktop purchase>", string.Empty);
        TagQueryMap.Add("<url to eud purchase>", string.Empty);
        TagQueryMap.Add("<purchase total time worked>", string.Empty);
        TagQueryMap.Add("<vendors>", string.Empty);
        TagQueryMap.Add("<purchase assets details>", string.Empty);
        TagQueryMap.Add("<alt purchase number>", string.Empty);

        TagQueryMap.Add("<url to desktop service contract>", string.Empty);
        TagQueryMap.Add("<url to eud service contract>", string.Empty);
        TagQueryMap.Add("<service contract audit history>", string.Empty);
        TagQueryMap.Add("<service contract asset details>", string.Empty);
        TagQueryMap.Add("<service contract comments>", string.Empty);
        TagQueryMap.Add("<service contract companies>", string.Empty);
        TagQueryMap.Add("<service contract id>", string.Empty);
        TagQueryMap.Add("<service contract name>", string.Empty);
        TagQueryMap.Add("<service contract number>", string.Empty);
        TagQueryMap.Add("<service contract type>", string.Empty);
        TagQueryMap.Add("<service contract customers>", string.Empty);
        TagQueryMap.Add("<service contract duration count>", string.Empty);
        TagQueryMap.Add("<service contract duration count type>", string.Empty);
        TagQueryMap.Add("<service contract duration end>", string.Empty);
        TagQueryMap.Add("<service contract duration start>", string.Empty);
        TagQueryMap.Add("<service contract expiration reminder enabled>", string.Empty);
        TagQueryMap.Add("<service contract enable usage notification>", string.Empty);
        TagQueryMap.Add("<service contract external contacts>", string.Empty);
        TagQueryMap.Add("<service contract internal contacts>", string.Empty);
        TagQueryMap.Add("<service contract status>", string.Empty);
        TagQueryMap.Add("<service contract author>", string.Empty);
        TagQueryMap.Add("<service contract date created>", string.Empty);
        TagQueryMap.Add("<service contract date expired>", string.Empty);
        TagQueryMap.Add("<service contract correspondence history>", string.Empty);
        TagQueryMap.Add("<alt service contract number>", string.Empty);

        TagQueryMap.Add("<configuration item associated item>", string.Empty);
        TagQueryMap.Add("<configuration item audit history>", string.Empty);
        TagQueryMap.Add("<configuration item comments>", string.Empty);
        TagQueryMap.Add("<configuration item description>", string.Empty);
        TagQueryMap.Add("<configuration item hours of operation>", string.Empty);
        TagQueryMap.Add("<configuration item location>", string.Empty);
        TagQueryMap.Add("<configuration item maintenance>", string.Empty);
        TagQueryMap.Add("<configuration item name>", string.Empty);
        TagQueryMap.Add("<configuration item owner>", string.Empty);
        TagQueryMap.Add("<configuration item publish to eud>", string.Empty);
        TagQueryMap.Add("<configuration item source>", string.Empty);
        TagQueryMap.Add("<configuration item status>", string.Empty);
        TagQueryMap.Add("<configuration item type>", string.Empty);
        TagQueryMap.Add("<configuration item vendor>", string.Empty);
        TagQueryMap.Add("<configuration item warranty>", string.Empty);
        TagQueryMap.Add("<configuration item work history>", string.Empty);
        TagQueryMap.Add("<configuration item correspondence history>", string.Empty);
        TagQueryMap.Add("<url to desktop configuration item>", string.Empty);
        TagQueryMap.Add("<configuration item lease>", string.Empty);

        TagQueryMap.Add("<url to desktop asset>", string.Empty);
        TagQueryMap.Add("<asset associated configuration item>", string.Empty);
        TagQueryMap.Add("<asset audit history>", string.Empty);
        TagQueryMap.Add("<asset comments>", string.Empty);
        TagQueryMap.Add("<asset company>", string.Empty);
        TagQueryMap.Add("<asset location>", string.Empty);
        TagQueryMap.Add("<maintenance expiration date>", string.Empty);
        TagQueryMap.Add("<manufacturer>", string.Empty);
        TagQueryMap.Add("<model>", string.Empty);
        TagQueryMap.Add("<asset name>", string.Empty);
        TagQueryMap.Add("<asset owners>", string.Empty);
        TagQueryMap.Add("<asset purchase date>", string.Empty);
        TagQueryMap.Add("<serial number>", string.Empty);
        TagQueryMap.Add("<asset service contracts>", string.Empty);
        TagQueryMap.Add("<asset source>", string.Empty);
        TagQueryMap.Add("<tag number>", string.Empty);
        TagQueryMap.Add("<asset type>", string.Empty);
        TagQueryMap.Add("<warranty expiration date>", string.Empty);
        TagQueryMap.Add("<asset type custom fields>", string.Empty);

        TagQueryMap.Add("<unit cost>", string.Empty);
        TagQueryMap.Add("<unit list price>", string.Empty);
        TagQueryMap.Add("<unit label>", string.Empty);
        TagQueryMap.Add("<unit count>", string.Empty);
      }
      // Returns the shared instance, so any change a caller makes to it is seen by every later
      // caller.
      return TagQueryMap;
    }
  }
}
