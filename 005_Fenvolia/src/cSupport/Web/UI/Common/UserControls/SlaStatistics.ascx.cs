/*
 * Shows SLA figures from a DataSet whose first table has STATUS, PRIORITY, REP_NAME and MINUTES
 * columns. The caller sets DataSource, optionally RouteCount and EscalationCount, and then calls
 * DataBind. DataBind fills the fixed priority rows, then appends rows to SLAStatTable for each
 * status and each rep, summing MINUTES per value and formatting the totals with GetTimeInHours.
 * Without a DataSource, DataBind does nothing.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections.Specialized;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Web.UI.Common;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
	public class SlaStatistics : System.Web.UI.UserControl	
	{
        protected System.Web.UI.WebControls.Literal ltlNumberOfRoutes;
        protected System.Web.UI.WebControls.Literal ltlNumberOfEscalations;
        protected System.Web.UI.WebControls.Literal ltlTimeInOpenStatus;
        protected System.Web.UI.WebControls.Literal ltlTimeInSuspendedStatus;
        protected System.Web.UI.WebControls.Literal ltlTimeAtEmergencyPriority;
        protected System.Web.UI.WebControls.Literal ltlTimeAtHighPriority;
        protected System.Web.UI.WebControls.Literal ltlTimeAtMediumPriority;
        protected System.Web.UI.WebControls.Literal ltlTimeAtLowPriority;
        protected System.Web.UI.HtmlControls.HtmlTable SLAStatTable;
        protected System.Web.UI.HtmlControls.HtmlTableRow trTimeInOpenStatus;
        protected System.Web.UI.HtmlControls.HtmlTableRow trTimeInSuspendedStatus;
        protected System.Web.UI.HtmlControls.HtmlTableRow trTimeAtEmergencyPriority;
        protected System.Web.UI.HtmlControls.HtmlTableRow trTimeAtHighPriority;
        protected System.Web.UI.HtmlControls.HtmlTableRow trTimeAtMediumPriority;
        protected System.Web.UI.HtmlControls.HtmlTableRow trTimeAtLowPriority;
		protected System.Web.UI.HtmlControls.HtmlTable statusStatisticsTable;
		protected System.Web.UI.HtmlControls.HtmlTable repStatisticsTable;
		protected System.Web.UI.HtmlControls.HtmlTableRow trRouteCount;
		protected System.Web.UI.HtmlControls.HtmlTableRow trEscalationCount;
		protected System.Web.UI.HtmlControls.HtmlTable repStatistics;

		/// <summary>
		/// Made case-insensitive in the setter so the DataTable.Select filters below match status
		/// and priority text regardless of case. Setting null throws.
		/// </summary>
		private DataSet dsSLAStat;

        public DataSet DataSource
        {
            set
            {
                dsSLAStat = value;
                dsSLAStat.CaseSensitive = false;
            }
        }

        /// <summary>
        /// An empty or null count keeps its row hidden; a row is shown only for a non-empty value.
        /// </summary>
        string _routeCount = "";
        public string RouteCount
        {
            get
            {
                return _routeCount;
            }
            set
            {
                _routeCount = value;
            }
        }

        string _escalationCount = "";
        public string EscalationCount
        {
            get
            {
                return _escalationCount;
            }
            set
            {
                _escalationCount = value;
            }
        }

        /// <summary>
        /// Does not call base.DataBind, so child control bindings are not evaluated here.
        /// </summary>
        public override void DataBind()
        {
            if (dsSLAStat == null)
            {
                return;
            }
            LoadSLAStatistics();
        }

		#region Private Methods
		private void LoadSLAStatistics() 
		{
			
			int timeInMinutes = 0;

            if (_routeCount != null && _routeCount.Length > 0) 
			{
				trRouteCount.Visible = true;
				ltlNumberOfRoutes.Text = RouteCount;
			}

            if (_escalationCount != null && _escalationCount.Length > 0)
			{
				trEscalationCount.Visible = true;
				ltlNumberOfEscalations.Text = EscalationCount;
			}

			// Priority names are fixed, so rows with any other priority count toward no priority
			// row. A zero total leaves that row with its markup style.
			timeInMinutes = GetIncidentTimeAtSpecifiedPriority("Emergency");
			if (timeInMinutes > 0)
			{
				ltlTimeAtEmergencyPriority.Text = GetTimeInHours(timeInMinutes);
				trTimeAtEmergencyPriority.Style["display"] = "inline";
			}

			timeInMinutes = GetIncidentTimeAtSpecifiedPriority("High");
			if (timeInMinutes > 0)
			{
				ltlTimeAtHighPriority.Text = GetTimeInHours(timeInMinutes);
				trTimeAtHighPriority.Style["Display"] = "inline";
			}

			timeInMinutes = GetIncidentTimeAtSpecifiedPriority("Medium");
			if(timeInMinutes > 0)
			{
				ltlTimeAtMediumPriority.Text = GetTimeInHours(timeInMinutes);
				trTimeAtMediumPriority.Style["Display"] = "inline";
			}

			timeInMinutes = GetIncidentTimeAtSpecifiedPriority("Low");
			if(timeInMinutes > 0)
			{
				ltlTimeAtLowPriority.Text = GetTimeInHours(timeInMinutes);
				trTimeAtLowPriority.Style["Display"] = "inline";
			}

            // Status rows are appended before rep rows, and both come after any rows the table
            // already has.
            RenderStatusStatistics();
            RenderTimeAssignedToEachRep();
	    }
	
		private void RenderTimeAssignedToEachRep()
		{
			NameValueCollection timeAtEachRep = CalculateTimeAssignedToEachRep();
			HtmlTableRow tempTableRowCell;
			HtmlTableCell tempTableCell;
			
			// The heading row is added only when at least one rep total exists.
			if(timeAtEachRep.Count >0)
			{
				tempTableRowCell = new HtmlTableRow();
				tempTableCell = new HtmlTableCell();
				tempTableCell.InnerHtml = "Total Time assigned to:";
				tempTableCell.ColSpan = 2;
				tempTableRowCell.Cells.Add(tempTableCell);
				SLAStatTable.Rows.Add(tempTableRowCell);
			}
			
			foreach(string repKey in timeAtEachRep.AllKeys)
			{
				string repName = repKey;
				string timeInMinutes = timeAtEachRep[repKey];
				// An empty REP_NAME, including DBNull, which converts to an empty string, is shown
				// as "Unassigned".
				if (repName.Length == 0)
				{
					repName = "Unassigned";
				}

				Literal repNameLiteral = new Literal() ;
				Literal timeOfRepBeingAssignedTo = new Literal();
				// The name is HTML-encoded because the Literal writes its text as markup.
				repNameLiteral.Text = "&nbsp;&nbsp;&nbsp;" + HttpUtility.HtmlEncode(repName);
				timeOfRepBeingAssignedTo.Text = GetTimeInHours(int.Parse(timeInMinutes));
				tempTableRowCell = new HtmlTableRow();
				tempTableCell = new HtmlTableCell();
				tempTableCell.Controls.Add(repNameLiteral);
				tempTableRowCell.Cells.Add(tempTableCell);
				tempTableCell = new HtmlTableCell();
				tempTableCell.Controls.Add(timeOfRepBeingAssignedTo);
				tempTableRowCell.Cells.Add(tempTableCell);
				SLAStatTable.Rows.Add(tempTableRowCell);
			}
		}

		/// <summary>
		/// Sums MINUTES per REP_NAME, kept as strings in first-seen order. Rows (Ann, 30), (Bob,
		/// 15), (Ann, 45) give Ann "75" and Bob "15". The default NameValueCollection ignores case,
		/// so "ann" and "Ann" are merged. MINUTES must parse as an int.
		/// </summary>
		private  NameValueCollection CalculateTimeAssignedToEachRep()
		{
			string repName;
			int repTime;
			int repTempTime;
            NameValueCollection timeAtEachRep = new NameValueCollection();

            for (int i = 0; i < dsSLAStat.Tables[0].Rows.Count; i++)
			{
				repName = dsSLAStat.Tables[0].Rows[i]["REP_NAME"].ToString();
				repTime = int.Parse(dsSLAStat.Tables[0].Rows[i]["MINUTES"].ToString());

				// The indexer returns null for a name not seen yet.
				Object repTimeAssigned = timeAtEachRep[repName];
				if(repTimeAssigned == null)
				{
					timeAtEachRep.Add(repName,repTime.ToString());
				}
				else
				{
					repTempTime = int.Parse(repTimeAssigned.ToString());
					repTempTime = repTempTime + repTime;
					timeAtEachRep[repName] = repTempTime.ToString();
				}
			}
            return timeAtEachRep;
		}

		private void RenderStatusStatistics()
		{
			HtmlTableRow tempTableRowCell = null;
			HtmlTableCell tempTableCell = null;
			Literal templateLiteral = null;
            string statusName = "";
            int timeInMinutes = 0;
			StringCollection statusList = new StringCollection();
			bool priorityRenderingAllowed = false;
           
			for (int i = 0; i < dsSLAStat.Tables[0].Rows.Count; i++)
			{
				statusName = dsSLAStat.Tables[0].Rows[i]["STATUS"].ToString();
				// Statuses are de-duplicated in lower case, and the first spelling seen is the one
				// used in the label.
				if(!statusList.Contains(statusName.ToLower()))
				{
					statusList.Add(statusName.ToLower());
					timeInMinutes = GetIncidentTimeAtSpecifiedStatus(statusName);
					if (timeInMinutes > 0)
					{
						templateLiteral =  new Literal();
						templateLiteral.Text =  "Total Time in " + HttpUtility.HtmlEncode(statusName) + " Status:" ;
						tempTableRowCell = new HtmlTableRow();
						tempTableCell = new HtmlTableCell();
						tempTableCell.Controls.Add(templateLiteral);
						tempTableRowCell.Cells.Add(tempTableCell);
						tempTableCell = new HtmlTableCell();
						tempTableCell.InnerText = GetTimeInHours(timeInMinutes);
						tempTableRowCell.Cells.Add(tempTableCell);
						SLAStatTable.Rows.Add(tempTableRowCell);
						priorityRenderingAllowed = true;
					}
				}
			}
			// The spacer row follows the status rows only when at least one status had a positive
			// total.
			if(priorityRenderingAllowed)
			{
				tempTableRowCell = new HtmlTableRow();
				tempTableCell = new HtmlTableCell();
				tempTableCell.InnerHtml = "&nbsp;";
				tempTableCell.ColSpan = 2;
				tempTableRowCell.Cells.Add(tempTableCell);
				SLAStatTable.Rows.Add(tempTableRowCell);
			}
		}

		private void InsertBlankRow()
		{
			HtmlTableCell blankCell = new HtmlTableCell();
			blankCell.ColSpan = 2;

			HtmlTableRow blankRow = new HtmlTableRow();
			blankRow.Controls.Add(blankCell);

			SLAStatTable.Rows.Insert(SLAStatTable.Rows.Count, blankRow);
		}

		/// <summary>
		/// Splits off hours only above 60 minutes: 135 gives "2 hr 15 mins", 45 gives "45 mins" and
		/// 60 gives "60 mins".
		/// </summary>
		private string GetTimeInHours(int timeInMinutes)
		{
			int minutes = 0;
			string hour = "";

			if(timeInMinutes > 60)
			{
				int temp = timeInMinutes / 60;
				hour = temp.ToString();
				minutes = timeInMinutes - temp * 60;
			}
			else
				minutes = timeInMinutes;
			string temptime="";
			if(!hour.Equals(string.Empty))
                temptime = hour + " hr ";
			temptime = temptime + minutes + " mins";
			return temptime;
		}

		private int GetIncidentTimeAtSpecifiedStatus(string statusLabelAndTypeName)
		{
			// Doubling quotes keeps a status name that contains an apostrophe from breaking the
			// filter expression.
			string filterCriteria = "STATUS = '" + statusLabelAndTypeName.Replace("'", "''") +"'"; 
			DataRow[] foundRows  = dsSLAStat.Tables[0].Select(filterCriteria);
			int time = 0;
			for(int i=0; i < foundRows.Length; i++)
			{
				time = time + int.Parse(foundRows[i]["MINUTES"].ToString());
			}
			return time;
		}

		private int GetIncidentTimeAtSpecifiedPriority(string priority)
		{
			// The priority is inserted as given; the callers pass only fixed names.
			string filterCriteria = "PRIORITY = '" + priority +"'";
			DataRow[] foundRows  = dsSLAStat.Tables[0].Select(filterCriteria);
			int time = 0;
			for(int i=0; i < foundRows.Length; i++)
			{
				time = time + int.Parse(foundRows[i]["MINUTES"].ToString());
			}
			return time;
		}

        
        #endregion

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
            // InitializeComponent runs before base.OnInit raises the Init event.
            InitializeComponent();
            base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{   

		}
		#endregion
	}
}
