/*
 * Builds a SELECT of the custom field values for one incident, chosen by incident number, with
 * LABEL and DATA columns and a LABEL IN filter from AddValueLabel calls. addWhereClause quotes and
 * inserts the number, removes the first column comma, closes the label list and returns the
 * statement plus the filter, so it comes after every other call.
 */
using System;
using System.Text;

namespace Fenvolia.cSupport.Data.Proxy
{
    class IncidentCustomFieldsDynamicQuery
    {
        private StringBuilder query;
        private string whereClause;
        public bool selected;
        private string labelIn;

        public IncidentCustomFieldsDynamicQuery()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("FROM ");
            sb.Append("INCIDENT_CUSTOM_FIELDS");
            sb.Append(" INNER JOIN ");
            sb.Append("CUSTOM_FIELD_DEFS");
            sb.Append(" as def ON def.");
            sb.Append("ID");
            sb.Append(" = ");
            sb.Append("ID_FIELD");
            sb.Append(" WHERE ");
            sb.Append("INCIDENT_NUMBER");
            // The placeholder sits inside quotes because the incident number is compared as text.
            sb.Append(" = '?0'");

            this.whereClause = sb.ToString();
            this.query = new StringBuilder("SELECT ", 150);
            this.labelIn = " AND LABEL IN (";

        }

        public void AddLabelAttribute()
        {
            this.query.Append(",LABEL");            
        }

        public void AddValueLabel(string lbl)
        {
            // A null label adds an empty literal '' because concatenation treats null as empty.
            string escaped = lbl == null ? lbl : lbl.Replace("'", "''");
            this.labelIn = this.labelIn + "'" + escaped + "'," ;
            
        }

        public void addDataAttribute()
        {
            this.query.Append(",DATA");
        }

        public string addWhereClause(string incidentNumber)
        {
            // A null number stays null, and Replace with null removes the placeholder, leaving =
            // ''.
            string escaped = incidentNumber == null ? incidentNumber : incidentNumber.Replace("'", "''");
            this.whereClause = this.whereClause.Replace("?0", escaped);
            this.query.Append(" " + this.whereClause);
            this.query.Remove(this.query.ToString().IndexOf(","), 1);
            this.labelIn = this.labelIn.Remove(this.labelIn.Length - 1,1);
            this.labelIn = this.labelIn + ")";
            return this.query.ToString() + this.labelIn;  
        }
    }
}
