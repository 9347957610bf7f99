/*
 * Builds one SQL Server batch text that loads a single end-user configuration row from CONFIG_EUD
 * together with its child lists: incident, problem, change, purchase and service contract
 * statuses, rep and change rep locations, and group permissions. Each SELECT is followed by the
 * same filter choice: by numeric ID when identifier is positive, otherwise by EUD_URL when url is
 * non-empty, otherwise no filter. The statements are appended one after another with no separators
 * beyond spaces, so running the batch yields nine result sets in the order they are appended here.
 */
using System;
using System.Data.SqlClient;
using System.Text;

namespace Fenvolia.cSupport.Data.Proxy
{
    public partial class ConfigEUDProxyService
        : DataProxyService
    {
        /// <summary>
        /// Returns the builder itself rather than a string, so the caller receives the full
        /// appended batch text. url must not be null, because Replace is called on it before any
        /// empty check. A positive identifier always wins over url, and url is then ignored even if
        /// set.
        /// </summary>
        private StringBuilder GetSelectStatement(int identifier, string url)
        {
            StringBuilder query = new StringBuilder();

            // The column list ends with a space before FROM, and every later fragment starts with
            // its own leading space. That spacing keeps keywords from running into table or column
            // names when the pieces are joined.
            query.Append("SELECT ID, EUD_ENABLED, EUD_URL, BANNER_ENABLED, BANNER_URL, CONTENT_URL, "
               + "CATEGORY_ENABLED, RES_ENABLED, FORCE_AUTHENTICATION, THEME, CUSTOM_ENABLED, WH_ENABLED, "
               + "STATUS_ENABLED, PRIORITY_ENABLED, DATE_ENABLED, ASSET_ENABLED, ATTACHMENTS_ENABLED, "
               + "CHANGE_ASSET_ENABLED, CHANGE_ATTACHMENTS_ENABLED, "

               + "ID_DEFAULT_OWNER, ID_DEFAULT_OWNER_GROUP, ID_DEFAULT_INCIDENT_STATUS, ID_LOAD_BALANCED_ROUTE_LOCATION, "
               + "ID_LOAD_BALANCED_ROUTE_GROUP, SUBMIT_MESSAGE, CHANGE_SUBMIT_MESSAGE, CREATE_CUSTOMER_ENABLED, "
               + "CHANGE_UPDATE_ENABLED, OWNER_EMAIL_ENABLED, HOME_PAGE_TITLE, HOME_PAGE_CONTENT, SHOW_FORGOT_PASSWORD_LINK, ROUTE_METHOD, "
               + "ROUTE_SKILL_LEVEL, FORGOT_LOGIN_TEMPLATE_ID, FORGOT_PASSWORD_EMAIL_EXPIRATION, NAVIGATOR, DEFAULT_AUTHENTICATION_TITLE, DEFAULT_FORGOT_PASS_TITLE, DEFAULT_REGISTER_TITLE, DISABLE_CONFIG_SESSION_CHACHE, DEFAULT_PRIORITY, LOCATION_OVERRIDE_ENABLED, "
               + "APPROVAL_HISTORY_ENABLED, APPROVAL_NOTIFICATION_ENABLED, AUDIT_HISTORY_ENABLED, "
               + "CORRESPONDENCE_HISTORY_ENABLED, SLA_HISTORY_ENABLED, GENERIC_CUSTOMER_AUDIT_HISTORY_ENABLED, GROUP_PERMISSIONS_ENABLED, "
               + "ENABLE_ASSET_SUBMIT, "
               + "PROBLEM_ALLOW_CREATE_INC, PROBLEM_SHOW_ASSETS, PROBLEM_SHOW_CATEGORY, PROBLEM_SHOW_CUSTOM_FIELDS, "
               + "PROBLEM_SHOW_IMPACT, PROBLEM_SHOW_LONG_DESC, PROBLEM_SHOW_PRIORITY, "
               + "PROBLEM_SHOW_ROOT_CAUSE, PROBLEM_SHOW_STATUS, PROBLEM_SHOW_URGENCY, PROBLEM_SHOW_WORKAROUND, PROBLEM_SHOW_RESOLUTION, "
               + "CHANGE_SHOW_PRIORITY, CHANGE_SHOW_URGENCY, CHANGE_SHOW_CATEGORY, CHANGE_SHOW_STATUS, "
               + "CHANGE_SHOW_RESULTS, CHANGE_SHOW_REASON, CHANGE_SHOW_CUSTOM_FIELDS, CHANGE_SHOW_IMPACT, "
               + "CHANGE_SHOW_ASSETS, CHANGE_SHOW_APPROVAL_HISTORY, CHANGE_SHOW_APPROVAL_ALERT_BAR, "
               + "CHANGE_SHOW_SCHEDULED_IMP_DATE, CHANGE_SHOW_DT_CLOSED, CHANGE_SHOW_TYPE, "
               + "INCIDENT_UPDATE_REC_CONF, CHANGE_UPDATE_REC_CONF, ID_DEFAULT_INCIDENT_MAPPING, INCIDENT_SHOW_IMPACT, INCIDENT_SHOW_URGENCY, "
               + "PURCHASE_SHOW_STATUS, PURCHASE_SHOW_DT_CLOSED, PURCHASE_SHOW_REQUESTED_BY, PURCHASE_SHOW_FOR, "
               + "PURCHASE_SHOW_BILL_TO, PURCHASE_SHOW_APPROVAL_ALERT_BAR, PURCHASE_SHOW_ASSETS, PURCHASE_SHOW_COMMENTS, "
               + "PURCHASE_SHOW_COST_CENTER, PURCHASE_SHOW_JOB_FUNCTION, PURCHASE_SHOW_CUSTOM_FIELDS, PURCHASE_SHOW_LINE_ITEMS, "
               + "PURCHASE_HISTORY_TYPES_TO_DISPLAY, ID_DEFAULT_PURCHASE_STATUS, PURCHASE_ASSET_ENABLED, PURCHASE_ATTACHMENTS_ENABLED, "
               + "PURCHASE_REQUESTOR_SUBMITTER, PURCHASE_SUBMIT_MESSAGE, INCIDENT_SHOW_SHORT_DESCRIPTION, "
               + "CHANGE_SHOW_AUDIT_HISTORY, CHANGE_SHOW_CORRESPONDENCE_HISTORY, CHANGE_SHOW_CUSTOMER_WORK_HISTORY, CHANGE_SHOW_GENERIC_CUSTOMER_AUDIT_HISTORY, CHANGE_SHOW_SLA_HISTORY, NAVIGATION_LAYOUT, HOME_PAGE_COMPONENT_LAYOUT, "
               + "ENABLE_HOME_PAGE_COMPONENT_REPOSITION, ENABLE_INCIDENT_PRIORITY_SELECT, ENABLE_CHANGE_PRIORITY_SELECT, "
               + "ID_CHANGE_DEFAULT_OWNER, ID_CHANGE_DEFAULT_OWNER_GROUP, ID_DEFAULT_CHANGE_STATUS, "
               + "ID_CHANGE_LOAD_BALANCED_ROUTE_GROUP, ID_CHANGE_LOAD_BALANCED_ROUTE_LOCATION, "
               + "CHANGE_ROUTE_METHOD, CHANGE_ROUTE_SKILL_LEVEL, ID_DEFAULT_CHANGE_MAPPING, "
               + "CHANGE_LOCATION_OVERRIDE_ENABLED, ID_DEFAULT_CHANGE_TYPE, INCIDENT_SHOW_ALT_NUMBER, "
               + "SERVICE_CONTRACT_SHOW_AUDIT_HISTORY, SERVICE_CONTRACT_SHOW_CORRESPONDENCE_HISTORY, USE_SERVICE_CONTRACT_WITH_INCIDENT, "
               + "USE_SERVICE_CONTRACT_WITH_CHANGE, SERVICE_CONTRACT_SHOW_CUSTOM_FIELDS, SERVICE_CONTRACT_SHOW_TYPE, "
               + "SERVICE_CONTRACT_SHOW_DURATION, SERVICE_CONTRACT_SHOW_COMMENTS, SERVICE_CONTRACT_NO_CONTRACT_MESSAGE, "
               + "SERVICE_CONTRACT_ALLOW_COURTESY_TICKETS, SERVICE_CONTRACT_SHOW_ALT_NUMBER, PROBLEM_SHOW_ALT_NUMBER, "
               + "CHANGE_SHOW_ALT_NUMBER, PURCHASE_SHOW_ALT_NUMBER, CONFIGURATION_ITEM_ENABLED, ENABLE_CONFIGURATION_ITEM_SUBMIT, PROBLEM_SHOW_CONFIGURATION_ITEMS, CHANGE_CONFIGURATION_ITEM_SUBMIT_ENABLED, CHANGE_SHOW_CONFIGURATION_ITEMS, INCIDENT_SHOW_ASSIGNEE, CHANGE_SHOW_ASSIGNEE, INCIDENT_SHOW_SERVICE_CONTRACT, CHANGE_SHOW_SERVICE_CONTRACT, KNOWLEDGE_BASE_SHOW_CUSTOM_FIELDS "
               + "FROM CONFIG_EUD");

            // Doubles single quotes to avoid SQL injection when using url
            url = url.Replace("'", "''");
            // Example: identifier 7 gives " WHERE ID = 7". Zero or a negative identifier falls
            // through to the url test. If url is also empty, no WHERE is added and every
            // CONFIG_EUD row is returned.
            if (identifier > 0)
            {
                query.Append(" WHERE ID = " + identifier.ToString());
            }
            else if (url != string.Empty)
            {
                // With identifier 0 and url "a'b", the escaped value produces " WHERE EUD_URL =
                // 'a''b' ", which compares against the literal a'b.
                query.Append(" WHERE EUD_URL = '" + url + "' ");
            }

            // The ID column is selected twice here, so this result set has four columns. The other
            // status and location sets have the same shape.
            query.Append(" SELECT ID, ID, ID_CONFIG_EUD, ID_STATUS "
               + "FROM EUD_INCIDENT_STATUSES_TO_DISPLAY");
            if (identifier > 0)
            {
                query.Append(" WHERE ID_CONFIG_EUD = " + identifier.ToString());
            }
            else if (url != string.Empty)
            {
                // The child sets filter by URL through a scalar subquery on CONFIG_EUD. If no row
                // has that EUD_URL, the subquery yields NULL, the comparison matches nothing, and
                // the set comes back empty. If several rows share the URL, SQL Server raises an
                // error because the subquery returns more than one value.
                query.Append(" WHERE ID_CONFIG_EUD = ( SELECT ID FROM CONFIG_EUD WHERE EUD_URL = '" + url + "' ) ");
            }

            query.Append(" SELECT ID, ID, ID_CONFIG_EUD, ID_LOCATION "
               + "FROM EUD_REP_LOCATIONS_TO_DISPLAY");
            if (identifier > 0)
            {
                query.Append(" WHERE ID_CONFIG_EUD = " + identifier.ToString());
            }
            else if (url != string.Empty)
            {
                query.Append(" WHERE ID_CONFIG_EUD = ( SELECT ID FROM CONFIG_EUD WHERE EUD_URL = '" + url + "' ) ");
            }

            // This set differs from the others: it has only two columns and no ID, so a reader of
            // this position must expect ID_CONFIG_EUD and ID_GROUP only.
            query.Append(" SELECT ID_CONFIG_EUD, ID_GROUP FROM EUD_GROUP_PERMISSIONS");

            if (identifier > 0)
            {
                query.Append(" WHERE ID_CONFIG_EUD = " + identifier.ToString());
            }
            else if (url != string.Empty)
            {
                query.Append(" WHERE ID_CONFIG_EUD = ( SELECT ID FROM CONFIG_EUD WHERE EUD_URL = '" + url + "' ) ");
            }

            // The problem, change and purchase status sets repeat the incident status pattern, and
            // each is filtered in the same way as the first query.
            query.Append(" SELECT ID, ID, ID_CONFIG_EUD, ID_STATUS "
               + "FROM EUD_PROBLEM_STATUSES_TO_DISPLAY");
            if (identifier > 0)
            {
                query.Append(" WHERE ID_CONFIG_EUD = " + identifier.ToString());
            }
            else if (url != string.Empty)
            {
                query.Append(" WHERE ID_CONFIG_EUD = ( SELECT ID FROM CONFIG_EUD WHERE EUD_URL = '" + url + "' ) ");
            }

            query.Append(" SELECT ID, ID, ID_CONFIG_EUD, ID_STATUS "
               + "FROM EUD_CHANGE_STATUSES_TO_DISPLAY");
            if (identifier > 0)
            {
                query.Append(" WHERE ID_CONFIG_EUD = " + identifier.ToString());
            }
            else if (url != string.Empty)
            {
                query.Append(" WHERE ID_CONFIG_EUD = ( SELECT ID FROM CONFIG_EUD WHERE EUD_URL = '" + url + "' ) ");
            }

            query.Append(" SELECT ID, ID, ID_CONFIG_EUD, ID_STATUS "
               + "FROM EUD_PURCHASE_STATUSES_TO_DISPLAY");
            if (identifier > 0)
            {
                query.Append(" WHERE ID_CONFIG_EUD = " + identifier.ToString());
            }
            else if (url != string.Empty)
            {
                query.Append(" WHERE ID_CONFIG_EUD = ( SELECT ID FROM CONFIG_EUD WHERE EUD_URL = '" + url + "' ) ");
            }

            // Change rep locations use the same four-column shape as the rep locations set, but
            // they come from their own table.
            query.Append(" SELECT ID, ID, ID_CONFIG_EUD, ID_LOCATION "
               + "FROM EUD_CHANGE_REP_LOCATIONS_TO_DISPLAY");
            if (identifier > 0)
            {
                query.Append(" WHERE ID_CONFIG_EUD = " + identifier.ToString());
            }
            else if (url != string.Empty)
            {
                query.Append(" WHERE ID_CONFIG_EUD = ( SELECT ID FROM CONFIG_EUD WHERE EUD_URL = '" + url + "' ) ");
            }

            // This is the ninth and last set. Inserting, removing or reordering any of these
            // appends shifts the position of every later result set in the batch.
            query.Append(" SELECT ID, ID, ID_CONFIG_EUD, ID_STATUS "
               + "FROM EUD_SERVICE_CONTRACT_STATUSES_TO_DISPLAY");
            if (identifier > 0)
            {
                query.Append(" WHERE ID_CONFIG_EUD = " + identifier.ToString());
            }
            else if (url != string.Empty)
            {
                query.Append(" WHERE ID_CONFIG_EUD = ( SELECT ID FROM CONFIG_EUD WHERE EUD_URL = '" + url + "' ) ");
            }

            // No SQL is executed here. Only the text is returned, so the same identifier and url
            // choice applies to all nine statements.
            return query;
        }
    }
}
