/*
 * Composes the SELECT for one incident's report row. Each Add...Attribute call appends one or more
 * comma-led columns or lookup subqueries, in call order. AddWhereClause appends the joins to reps,
 * groups, SLA and the opening rep, adds the numeric incident id, removes the first comma and
 * returns the statement. It must be called last and after at least one attribute, since without
 * any comma the removal gets index -1.
 */
using System;
using System.Text;

namespace Fenvolia.cSupport.Data.Proxy
{
    public class IncidentDynamicQuery
    {
        private StringBuilder query;
        private string whereClause;
        public bool selected;

        public IncidentDynamicQuery()
        {
            // OPENEDBY is a second alias of REPS, so the author's name can be read separately from
            // the assignee joined as REPS.
            this.whereClause = " FROM INCIDENTS JOIN REPS ON INCIDENTS.ID_ASSIGNEE = REPS . ID LEFT OUTER JOIN GROUPS ON GROUPS.ID = ID_GROUP LEFT OUTER JOIN SLA ON SLA.ID = INCIDENTS.ID_SLA LEFT OUTER JOIN REPS AS OPENEDBY ON + OPENEDBY.ID = ID_AUTHOR WHERE INCIDENTS.ID = ";
            this.query = new StringBuilder("Select ", 50);
        }

        public void AddNumberAttribute()
        {
            this.query.Append(",NUMBER AS 'ticket number' ");
        }

        public void AddAltNumberAttribute()
        {
            this.query.Append(",CUSTOM_NUMBER AS 'alt ticket number' ");
        }

        public void AddRepNameAttribute()
        {
            // Adds two columns, first and last name, rather than one joined name like the assignee
            // columns.
            this.query.Append(",REPS.FNAME");
            this.query.Append(",REPS.LNAME");
        }

        public void AddGroupNameAttribute()
        {
            this.query.Append(",GROUPS.GROUP_NAME AS 'GROUP'");
        }

        public void AddFollowupDateAttribute()
        {
            this.query.Append(",DT_FOLLOWUP AS 'FOLLOWUP DATE'");
        }

        public void AddCreationDateAttribute()
        {
            this.query.Append(",DT_CREATED AS 'DATE OPENED' ");
        }

        public void AddConversionDateAttribute()
        {
            this.query.Append(",DT_CONVERSION AS 'incident conversion date' ");
        }

        public void AddStatusAttribute()
        {
            // Correlated subqueries like this one turn the incident's status id into its label;
            // impact and urgency below do the same.
            String status = ",(SELECT LABEL FROM INCIDENT_STATUSES WHERE ID_STATUS = INCIDENT_STATUSES.ID) AS 'STATUS'";
            this.query.Append(status);
        }

        public void AddClosedDateAttribute()
        {
            this.query.Append(",DT_CLOSED AS 'date closed' ");
        }

        public void AddProblemAttribute()
        {
            this.query.Append(",PROBLEM AS 'issue description' ");
        }

        public void AddResolutionAttribute()
        {
            this.query.Append(",RESOLUTION AS 'issue resolution' ");
        }

        public void AddSlaAttribute()
        {
            // An incident without its own SLA shows the name of the SLA flagged SLA_IS_DEFAULT = 1
            // instead.
            String Sla = "CASE WHEN SLA_NAME IS NULL THEN (SELECT SLA_NAME FROM SLA WHERE SLA_IS_DEFAULT = 1) ELSE SLA_NAME END AS SLA";
            this.query.Append("," + Sla);
        }

        public void AddPriorityAttribute()
        {
            // Priority codes 0 to 3 map to Low, Medium, High and EMERGENCY; any other value gives
            // NULL since the CASE has no ELSE.
            String Priority = "CASE PRIORITY WHEN 0 THEN 'Low'  WHEN 1 THEN 'Medium' WHEN 2 THEN 'High' WHEN 3 THEN 'EMERGENCY' END AS PRIORITY ";
            this.query.Append("," + Priority);
        }

        public void AddAuthorIDAttribute()
        {
            // A null ID_AUTHOR is shown as 'Customer'; otherwise the OPENEDBY rep's first and last
            // name are joined by a space.
            String authorID = "CASE  WHEN ID_AUTHOR IS NULL THEN 'Customer' ELSE OPENEDBY.FNAME + ' ' + OPENEDBY.LNAME  END AS ID_AUTHOR";
            this.query.Append("," + authorID);
        }

        public void AddAssigneeAttribute()
        {
            String assignee = " ( select FNAME + ' ' + LNAME FROM REPS WHERE REPS.ID = ID_ASSIGNEE ) AS ASSIGNEE";
            this.query.Append("," + assignee);
        }

        public void AddPreviousAssigneeAttribute()
        {
            // Same lookup as the assignee column but on ID_ASSIGNEE_OLD; a missing rep gives NULL.
            String previousAssignee = " ( select FNAME + ' ' + LNAME FROM REPS WHERE REPS.ID = ID_ASSIGNEE_OLD ) AS 'previous assignee'";
            this.query.Append("," + previousAssignee);
        }

        public void AddShortDescriptionAttribute()
        {
            this.query.Append(",SHORT_DESCRIPTION AS 'short description' ");
        }

        public void AddImpactAttribute()
        {
            String impact = ",(SELECT NAME FROM IMPACT WHERE ID_IMPACT = IMPACT.ID) AS 'IMPACT'";
            this.query.Append(impact);
        }

        public void AddUrgencyAttribute()
        {
            String urgency = ",(SELECT NAME FROM URGENCY WHERE ID_URGENCY = URGENCY.ID) AS 'URGENCY'";
            this.query.Append(urgency);
        }

        public string AddWhereClause(int id)
        {
            this.query.Append(" " + this.whereClause + id);
            this.query.Remove(this.query.ToString().IndexOf(","), 1);
            return this.query.ToString();
        }
    }
}
