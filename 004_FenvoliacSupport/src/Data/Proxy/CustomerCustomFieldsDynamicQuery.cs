/*
 * Builds a SELECT over one customer's custom field rows. AddLabelAttribute and AddDataAttribute
 * choose the columns, and AddValueLabel calls assemble a label filter. AddWhereClause finishes the
 * text, so it must come last and needs at least one column call before it.
 */
using System;
using System.Text;

namespace Fenvolia.cSupport.Data.Proxy
{
    class CustomerCustomFieldsDynamicQuery
    {
        private StringBuilder query;
        private string whereClause;
        public bool selected;
        private string labelIn;

        public CustomerCustomFieldsDynamicQuery()
        {
            this.whereClause = " FROM CUSTOM_FIELD_DEFS INNER JOIN CUSTOMER_CUSTOM_FIELDS ON CUSTOM_FIELD_DEFS.ID = ID_FIELD INNER JOIN CUSTOMERS ON ID_CUSTOMER = CUSTOMERS.ID WHERE CUSTOMERS.ID = ?0 ";
            this.labelIn = " AND LABEL IN (";
            this.query = new StringBuilder("Select ", 150);           
             
        }
        public void AddLabelAttribute()
        {
            this.query.Append(",LABEL");
        }

        public void AddValueLabel(string lbl)
        {
            // Each label is single-quoted with embedded quotes doubled and followed by a comma;
            // for example, A then O'Neil gives IN ('A','O''Neil',.
            this.labelIn = this.labelIn + "'" + lbl.Replace("'", "''") + "'," ;

        }

        public void AddDataAttribute()
        {
            this.query.Append(",DATA");
        }

        public string AddWhereClause(int incidentID)
        {
            this.whereClause = this.whereClause.Replace("?0", incidentID.ToString());
            this.query.Append(" " + this.whereClause);
            // Drops the leading comma of the first column, so "Select ,LABEL,DATA" becomes "Select
            // LABEL,DATA".
            this.query.Remove(this.query.ToString().IndexOf(","), 1);
            this.labelIn = this.labelIn.Remove(this.labelIn.Length - 1, 1);
            this.labelIn = this.labelIn + ")";
            return this.query.ToString() + this.labelIn.ToString();   
        }
    }
}
