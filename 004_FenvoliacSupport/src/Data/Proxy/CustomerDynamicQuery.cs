/*
 * Assembles a SELECT for a single customer row, outer joined to its SLA and company. Each
 * Add...Attribute call appends one comma-led column, in call order. AddWhereClause then appends
 * the FROM/WHERE text with the customer id, strips the first comma and returns the finished
 * statement. It must therefore be the last call and needs at least one column added before it;
 * calling it again would append the clause a second time.
 */
using System;
using System.Text;

namespace Fenvolia.cSupport.Data.Proxy
{
    class CustomerDynamicQuery
    {
        private StringBuilder query;
        private string whereClause;
        public bool selected;

        public CustomerDynamicQuery()
        {
            this.whereClause = " FROM CUSTOMERS LEFT OUTER JOIN SLA ON ID_SLA = SLA.ID LEFT OUTER JOIN COMPANIES ON ID_COMPANY = COMPANIES.ID WHERE CUSTOMERS.ID = ";
            this.query = new StringBuilder("Select ", 50);

        }

        public void AddCompanyAttribute()
        {
            // The LEFT OUTER JOIN leaves COMPANY_NAME null for customers without a company, and
            // the CASE shows that as 'None'.
            String companyName = "CASE WHEN COMPANIES.COMPANY_NAME IS NULL THEN 'None' ELSE COMPANIES.COMPANY_NAME END AS 'COMPANY' ";

            this.query.Append("," + companyName);
        }

        public void AddNameAttribute()
        {
            this.query.Append(",CUSTOMERS.FNAME+ ' ' + CUSTOMERS.LNAME AS 'CUSTOMER NAME' ");
        }

        public void AddLnameAttribute()
        {
            this.query.Append(",CUSTOMERS.LNAME 'LAST NAME' ");
        }

        public void AddFnameAttribute()
        {
            this.query.Append(",CUSTOMERS.FNAME AS 'FIRST NAME' ");
        }

        public void AddLocationAttribute()
        {
            this.query.Append(",CUSTOMERS.LOCATION AS LOCATION ");
        }

        public void AddEmailAttribute()
        {
            this.query.Append(",CUSTOMERS.EMAIL AS EMAIL ");
        }

        public void AddDeptAttribute()
        {
            query.Append(",CUSTOMERS.DEPT AS DEPARTMENT");
        }

        public void AddPhoneAttribute()
        {
            this.query.Append(",CUSTOMERS.PHONE AS PHONE ");
        }

        public void AddTitleAttribute()
        {
            this.query.Append(",CUSTOMERS.TITLE AS TITLE ");
        }

        public void AddCommentsAttribute()
        {
            this.query.Append(",CUSTOMERS.COMMENTS AS 'COMMENTS' ");
        }

        public void AddManagerAttribute()
        {
            this.query.Append(",CUSTOMERS.MANAGER AS MANAGER ");
        }

        public void AddSlaAttribute()
        {
            // Same fallback as the company column: a customer with no SLA row gets 'None'.
            String SLA = "CASE  WHEN SLA_NAME IS NULL THEN 'None' ELSE SLA_NAME END AS 'CUSTOM SLA' ";

            this.query.Append("," + SLA);
        }

        public string AddWhereClause(int id)
        {
            this.query.Append(" " + this.whereClause + id);
            // With only AddEmailAttribute called, "Select ,CUSTOMERS.EMAIL ..." becomes "Select
            // CUSTOMERS.EMAIL ...".
            this.query.Remove(this.query.ToString().IndexOf(","), 1);
            return this.query.ToString();
        }
        public void AddCustomerIDAttribute()
        {
            this.query.Append(",CUSTOMERS.CUSTOMER_NUMBER AS 'CUSTOMER ID' ");
        }
    }
}
