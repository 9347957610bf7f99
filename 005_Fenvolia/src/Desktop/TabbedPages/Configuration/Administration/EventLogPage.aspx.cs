/*
 * Shows a pageable, sortable grid of either database event log entries or entries from the Windows
 * "cSupport" event log, chosen by a radio list. Page_Load points the grid at one of two
 * ObjectDataSources on every request. Their select methods are the static DBSelect and
 * DBSelectCount, or WindowsSelect. Since WindowsSelect is static, the Selecting handler passes the
 * page instance to it so it can swap the grid for an error message. The row-bound handler makes
 * each date link open the matching entry in client script.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Diagnostics;


using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Web.UI.Configuration;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Data.Proxy.Config;
using EventLogEntry = System.Diagnostics.EventLogEntry;

namespace Fenvolia.Desktop.TabbedPages.Configuration.Administration {
  public class EventLogPage : LicensedPageBase {
    // Sort columns
    private int sortColumnIndex;

    // Sort direction
    private SortDirection sortDirection = System.Web.UI.WebControls.SortDirection.Descending;

    protected System.Web.UI.WebControls.HyperLink uxHyperLink_Refresh;
    protected System.Web.UI.WebControls.RadioButtonList uxRadioButtonList_LogType;
    protected System.Web.UI.WebControls.HyperLink uxHyperLink_SetAutoPurge;
    protected System.Web.UI.WebControls.TextBox uxTextBox_AutoPurge;
    protected System.Web.UI.HtmlControls.HtmlGenericControl uxEventLoggingError;
    protected System.Web.UI.HtmlControls.HtmlGenericControl uxEventLoggingContainer;
    protected Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_EventLoggingReport;
    protected System.Web.UI.WebControls.ObjectDataSource DatabaseEventObject;
    protected System.Web.UI.WebControls.ObjectDataSource WindowsEventObject;

    /// <summary>
    /// The container and error message are reset on every load, because a failed Windows read on an
    /// earlier request hides the grid and shows the error.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e) {
      this.uxEventLoggingContainer.Visible = true;
      this.uxEventLoggingError.Visible = false;
      this.uxEventLoggingError.InnerHtml = string.Empty;

      // The purge-days box is refilled from configuration on every request, postbacks included.
      this.uxTextBox_AutoPurge.Text = SysConfig.Global.DatabaseEventLogDaysToAutoPurge.ToString();

      // Any value other than "Database", including no selection, uses the Windows log source.
      if (this.uxRadioButtonList_LogType.SelectedValue == "Database")
      {
        this.uxGridView_EventLoggingReport.DataSourceID = "DatabaseEventObject";
        this.uxHyperLink_SetAutoPurge.NavigateUrl = "javascript:setDatabaseAutoPurge()";
      }
      else
      {
        this.uxGridView_EventLoggingReport.DataSourceID = "WindowsEventObject";
        this.uxHyperLink_SetAutoPurge.NavigateUrl = "javascript:setWindowsAutoPurge()";
      }
    }
    protected void WindowsEventObject_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
    {
      // The parameter name must match the EventLoggingPage argument of WindowsSelect for the data
      // source to bind it.
      e.InputParameters.Add("EventLoggingPage", this);
    }

    protected void EventLoggingReport_RowDataBound(Object sender, GridViewRowEventArgs e)
    {
      if (e.Row.RowType == DataControlRowType.DataRow)
      {
        DataRowView rowView = (DataRowView)e.Row.DataItem;
        object[] items = rowView.Row.ItemArray;
        // The first column of the bound row is taken as the entry ID; for the Windows table that
        // is the entry index.
        string eventID = items[0].ToString();

        if (this.uxRadioButtonList_LogType.SelectedValue == "Database")
        {
          (e.Row.FindControl("DateLink") as LinkButton).OnClientClick = "javascript:openDatabaseLogEvent('" + eventID + "');return false;";
        }
        else
        {
          (e.Row.FindControl("DateLink") as LinkButton).OnClientClick = "javascript:openWindowsLogEvent('" + eventID + "');return false;";
        }
      }
    }

    /// <summary>
    /// The service pages by start row and row count; the view is sorted only when rows came back,
    /// and the first table's view is returned even when it is empty.
    /// </summary>
    public static DataView DBSelect(string sortOrder, int startRowIndex, int maximumRows)
    {
      DataSet dataSet = new DataSet();
      dataSet = EventLogEntryCollectionService.GetAsPagedDataSet(startRowIndex, maximumRows, sortOrder);

      if (DataProxyService.DataSetContainsRows(dataSet))
      {
        dataSet.Tables[0].DefaultView.Sort = sortOrder;
      }

      return dataSet.Tables[0].DefaultView;
    }

    protected void EventLoggingReport_Sorting(object sender, GridViewSortEventArgs e)
    {
      // Retrieve the index of the column that is being sorted.
      int index = GetSortColumnIndex(e.SortExpression);

      // An unknown sort expression gives -1 and leaves the stored column and direction unchanged.
      if (index != -1)
      {
        sortColumnIndex = index;
        sortDirection = e.SortDirection;
      }
    }

    private int GetSortColumnIndex(string sortExpression)
    {
      foreach (DataControlField field in this.uxGridView_EventLoggingReport.Columns)
      {
        if (field.SortExpression == sortExpression)
        {
          // Returns the first column whose sort expression matches, so a duplicate expression
          // always maps to the earlier column.
          return this.uxGridView_EventLoggingReport.Columns.IndexOf(field);
        }
      }

      return -1;
    }

    public static int DBSelectCount()
    {
      // The total count lets the data source compute the number of pages for DBSelect.
      return EventLogEntryCollectionService.GetCount();
    }

    /// <summary>
    /// Reads every entry of the "cSupport" log into a six-column table; there is no paging on this
    /// path.
    /// </summary>
    public static DataView WindowsSelect(string sortOrder, EventLogPage EventLoggingPage)
    {
      try
      {
        //OPEN THE EVENT LOG
        EventLog appLog = new EventLog("cSupport");

        EventLogEntryCollection notificationLogEntries = appLog.Entries;

        DataSet dataSet = new DataSet();
        DataTable dataTable = dataSet.Tables.Add("LOG");

        //CREATE COLUMNS THE TABLE
        dataTable.Columns.Add("ID", typeof(int));
        dataTable.Columns.Add("DATE_TIME", typeof(DateTime));
        dataTable.Columns.Add("TYPE", typeof(string));
        dataTable.Columns.Add("SOURCE", typeof(string));
        dataTable.Columns.Add("EVENT_ID", typeof(int));
        dataTable.Columns.Add("ENTRY", typeof(string));

        //NOW FILL DATATABLE WITH EVENT LOG ENTRIES
        foreach (EventLogEntry entry in notificationLogEntries)
        {
          DataRow thisRow;

          //CREATE NEW WORKING ROW AND POPULATE
          thisRow = dataTable.NewRow();
          thisRow["ID"] = entry.Index;
          thisRow["DATE_TIME"] = entry.TimeGenerated;
          thisRow["TYPE"] = entry.EntryType.ToString();
          thisRow["SOURCE"] = entry.Source;
          thisRow["EVENT_ID"] = entry.InstanceId;
          thisRow["ENTRY"] = entry.Message;

          //ADD THE ROW TO THE DATATABLE, ADDING IT TO THE START OF THE TABLE
          //THIS WILL PLACE THE LATEST DATE AT THE TOP
          dataTable.Rows.InsertAt(thisRow, 0);

        }//end foreach loop

        //CLOSE THE EVENT LOG
        appLog.Close();

        if (DataProxyService.DataSetContainsRows(dataSet))
        {
          // An empty sortOrder clears the view's sort, so the reversed, newest-first order from
          // the loop remains.
          dataSet.Tables[0].DefaultView.Sort = sortOrder;
        }

        return dataSet.Tables[0].DefaultView;
      }//end try
      catch (InvalidOperationException)
      {
        // InvalidOperationException is caught only to hide the grid and show a message; returning
        // null leaves the grid with no rows.
        EventLoggingPage.uxEventLoggingContainer.Visible = false;
        EventLoggingPage.uxEventLoggingError.Visible = true;
        EventLoggingPage.uxEventLoggingError.InnerHtml = "<center><b>Unable to access the cSupport event log.  The event log may not exist.</b></center>";
        return null;
      }
    }

    public string GetEventEntry(string entry)
    {
      // The entry must not be null; text over 500 characters is cut, so a 620-character entry
      // becomes 500 characters plus "..." (503 in total).
      if (entry.Length > 500)
      {
        entry = entry.Substring(0, 500) + "...";
      }

      return entry;
    }
    
  }
}
