/*
 * Lets a support representative create a diagnosis report, view or delete a saved one, and email
 * it. A new report takes its title and comments from text boxes and a diagnosis table built by a
 * shared utility, and is saved through a proxy service. An existing report is named by the query
 * string ID. The hidden identifier field is the shared state: it is set on first load or after a
 * save, and read back by the load and delete handlers on later postbacks. Each handler creates its
 * own proxy service and disposes of it before returning.
 */
using System;
using System.Data;
using System.IO;
using System.Web.UI;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Services;
                              
namespace Fenvolia.Desktop.TabbedPages.Configuration.Administration
{
	public class Diagnostics : Fenvolia.cSupport.Web.UI.LicensedPageBase
	{
    protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Create;
    protected System.Web.UI.WebControls.Label uxLabel_Title;
    protected System.Web.UI.WebControls.TextBox uxTextBox_Title;
    protected System.Web.UI.WebControls.ImageButton uxImageButton_TitleSpellCheck;
    protected Telerik.Web.UI.RadSpell uxRadSpell_Title;
   
    protected System.Web.UI.WebControls.Label uxLabel_Comments;
    protected System.Web.UI.WebControls.TextBox uxTextBox_Comments;
    protected System.Web.UI.WebControls.ImageButton uxImageButton_CommentsSpellCheck;
    protected Telerik.Web.UI.RadSpell uxRadSpell_Comments;
    protected System.Web.UI.WebControls.Button uxButton_Create;
    protected System.Web.UI.WebControls.Button uxButton_Cancel;
    protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_View;
    protected System.Web.UI.HtmlControls.HtmlAnchor idPrintButton;
    protected System.Web.UI.HtmlControls.HtmlAnchor idEmailButton;
    protected System.Web.UI.WebControls.LinkButton uxLinkButton_Delete;
    protected System.Web.UI.HtmlControls.HtmlTable tdDiagnosisReport;
    protected System.Web.UI.WebControls.Label lblRPTTitle;
    protected System.Web.UI.WebControls.Literal txtRPTTitle;
    protected System.Web.UI.WebControls.Label lblRPTCreatedBy;
    protected System.Web.UI.WebControls.Literal txtRPTName;
    protected System.Web.UI.WebControls.Label lblRPTCreated;
    protected System.Web.UI.WebControls.Literal txtRPTCreated;
    protected System.Web.UI.WebControls.Label lblRPTComments;
    protected System.Web.UI.WebControls.Literal txtRPTComments;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdDiagnosisTable;
    protected System.Web.UI.WebControls.HiddenField uxHiddenField_Identifier;
    protected System.Web.UI.WebControls.HiddenField uxHiddenField_EmailTo;
    protected System.Web.UI.WebControls.HiddenField uxHiddenField_EmailFrom;
    protected System.Web.UI.WebControls.HiddenField uxHiddenField_EmailSubject;
    protected System.Web.UI.WebControls.Button uxButton_SendEmail;

    /// <summary>
    /// Work is done only on the first request; on postbacks the button handlers decide what is
    /// shown.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
    {
      if (!IsPostBack)
      {
        // Without an ID the page keeps the visibility set in markup, so the create form is shown;
        // with an ID the ID is copied into the hidden field, which delete and reload read on later
        // postbacks.
        if (!string.IsNullOrEmpty(Request.QueryString["ID"]))
        {
          //EXISTING DIAGNOSIS REPORT
          uxHiddenField_Identifier.Value = Request.QueryString["ID"];
          uxPlaceHolder_Create.Visible = false;
          uxPlaceHolder_View.Visible = true;
          LoadDiagnosisReport();
        }
      }
    }

    /// <summary>
    /// Builds the report, asks the utility for the diagnosis table, saves the report, then switches
    /// to the view of the saved record; an empty table stops it before anything is saved.
    /// </summary>
    protected void uxButton_Create_Click(object sender, System.EventArgs e)
    {
      //GENERIC ALERT MESSAGE TO RUN IN JAVA SCRIPT
      string strAlert = "";

      //CREATE A VARIABLE TO HOLD DIAGNOSIS REPORTS PROXY SERVICE
      int intDiagnosisID = 0;
      DiagnosisReportsProxyService svcDiagnosisReports = new DiagnosisReportsProxyService();

      //CREATE A NEW DIAGNOSIS REPORT, AND POPULATE PROPERTIES
      DiagnosisReportsData DiagnosisReport = new DiagnosisReportsData();
      DiagnosisReport.DateCreated = DateTime.Now;
      DiagnosisReport.Title = uxTextBox_Title.Text;
      // The author is recorded as the identifier of the currently signed-in representative.
      DiagnosisReport.CreatedBy = CurrentRepProxyService.SupportRepresentative.Identifier;
      DiagnosisReport.Comments = uxTextBox_Comments.Text;

      //CREATE A UTILITIES OBJECT TO GENERATE THE DIAGNOSIS TABLE
      Fenvolia.cSupport.Web.UI.Configuration.Utilities Util = new Fenvolia.cSupport.Web.UI.Configuration.Utilities();
      // The same service instance is passed to the table generator and later used to save, so it
      // is disposed only after both have run.
      DiagnosisReport.DiagnosisTable = Util.GenerateDiagnosisTable(svcDiagnosisReports, this);

      //If the table came back empty BAIL HERE
      if (DiagnosisReport.DiagnosisTable == "") 
      {
        // The alert runs in the browser when the response loads, and the page stays in create mode
        // with the user's text intact.
        strAlert = "<script type=\"text/javascript\" language=JavaScript>alert('Error creating Diagnosis Report');</script>";
        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "CreateDiagnosisResponcejs", strAlert);
        // This early return bypasses the try/finally below, so the service must be disposed here
        // as well.
        svcDiagnosisReports.Dispose();
        return;
      }

      //SET DIAGNOSIS TABLE, SAVE THE DIAGNOSIS REPORT, AND PUT BACK THE NEW IDENTIFIER
      try
      {
        // The save returns the new record's identifier, which must reach the hidden field before
        // LoadDiagnosisReport reads it back.
        intDiagnosisID = svcDiagnosisReports.SaveDiagnosisReport(DiagnosisReport);
        uxHiddenField_Identifier.Value = intDiagnosisID.ToString();
      }
      finally
      {
        // Disposal happens even if the save throws; the exception then propagates and the view
        // switch below never runs.
        svcDiagnosisReports.Dispose();
      }

      //LOAD VIEW UP WITH THE NEW REPORT LOADDED
      uxPlaceHolder_Create.Visible = false;
      uxPlaceHolder_View.Visible = true;
      // The report is read back from storage rather than shown from the in-memory object, because
      // the view also needs the creator's first and last name from the FNAME and LNAME columns.
      LoadDiagnosisReport();

    }//end button create click

    //***********************************************************************
    //FUNCTION TO LOAD EXISTING DIAGNOSIS REPORT FROM TABLE BACKUP
    //***********************************************************************
    private void LoadDiagnosisReport()
    {
      
      //CREATE A VARIABLE TO HOLD DIAGNOSIS PROXY SERVICE, A DATASET, AND A DATAROW
      DiagnosisReportsProxyService svcDiagnosisReports = new DiagnosisReportsProxyService();
      DataSet dsDiagnosisTemp;
      try
      {
        // int.Parse needs a numeric hidden value, so a non-numeric query string ID throws
        // FormatException here; the returned DataSet is read only after the service has been
        // disposed.
        dsDiagnosisTemp = svcDiagnosisReports.GetDiagnosisReportByID(int.Parse(uxHiddenField_Identifier.Value));
      }
      finally
      {
        svcDiagnosisReports.Dispose();
      }
      DataRow drDiagnosisTemp;

      //IF RECORD WAS FOUND
      if (ValidateTable(dsDiagnosisTemp.Tables[0]) == true)
      {
        //SET DIAGNOSIS RECORD
        drDiagnosisTemp = dsDiagnosisTemp.Tables[0].Rows[0];

        //SET TXT IN CONTROLS
        txtRPTTitle.Text = Server.HtmlEncode(drDiagnosisTemp["TITLE"].ToString());
        txtRPTCreated.Text = drDiagnosisTemp["DT_CREATED"].ToString();
        // Both name parts are trimmed before joining, so "Ann   " and "Lee" display as "Ann Lee".
        txtRPTName.Text = drDiagnosisTemp["FNAME"].ToString().Trim() + " " + drDiagnosisTemp["LNAME"].ToString().Trim();
        string strComments = drDiagnosisTemp["COMMENTS"].ToString();
        // Angle brackets are replaced before line breaks are converted, so the br tags added on
        // the next step are not themselves replaced.
        strComments = strComments.Replace("<", "&lt");
        strComments = strComments.Replace(">", "&gt");
        // Only "\r\n" pairs become br tags; a lone "\n" is left as is. If no record is found,
        // every view control keeps its markup text.
        txtRPTComments.Text = strComments.Replace("\r\n", "<br />");

        //SET REPORT TABLE INNER HTML
        tdDiagnosisTable.InnerHtml = drDiagnosisTemp["DIAGNOSIS_TABLE"].ToString();
      }
    }//end function LoadDiagnosisReport()

    //*******************************************************************
    //FUNCTION TO RETURN IF SELECT DATATABLE HAS A RECORD
    //*******************************************************************
    private bool ValidateTable(DataTable table)
    {
      // Returns true only when the table exists and has at least one row; a null table and an
      // empty table both give false.
      if (table == null)
      {
        return false;
      }
      else
      {
        if (table.Rows.Count == 0)
        {
          return false;
        }
        else
        {
          return true;
        }
      }
    }//end VALIDATE TABLE

    //*******************************************************************
    //FUNCTION TO DELETE EXISTING DIAGNOSIS REPORT FROM TABLE BACKUP
    //*******************************************************************
    protected void uxLinkButton_Delete_Click(object sender, System.EventArgs e)
    {
      //CREATE A VARIABLE TO HOLD DIAGNOSIS PROXY SERVICE
      DiagnosisReportsProxyService svcDiagnosisReports = new DiagnosisReportsProxyService();
      try
      {
        // The identifier comes from the hidden field set on first load or after creation, and
        // Int32.Parse throws if it is empty or non-numeric.
        svcDiagnosisReports.DeleteDiagnosisReport(Int32.Parse(uxHiddenField_Identifier.Value));
      }
      finally
      {
        svcDiagnosisReports.Dispose();
      }

      // Passing true ends the response, so nothing after the redirect runs.
      Response.Redirect("../ViewConfigDocuments.aspx?menuid=diagnostics",true);

    }//end delete button click

    //*******************************************************************
    //FUNCTION TO SEND EMAIL TO RECIPIENT
    //*******************************************************************
    protected void uxButton_SendEmail_Click(object sender, System.EventArgs e)
      {
      //SET UP STREAMS
      StringWriter objStringWriter = new StringWriter();
      // The HTML writer writes into the StringWriter, whose text becomes the email body.
      HtmlTextWriter objHtmlWriter = new HtmlTextWriter(objStringWriter);
      
      //RENDER THE CONTROLS I WANT ON THIS PAGE TO THE WRITER
      objHtmlWriter.RenderBeginTag(HtmlTextWriterTag.Html);
        objHtmlWriter.RenderBeginTag(HtmlTextWriterTag.Body);
        // Only the report table is rendered, wrapped as html, body, table; the rest of the page is
        // not included.
        tdDiagnosisReport.RenderControl(objHtmlWriter); 
        objHtmlWriter.RenderEndTag();
      // The body tag is closed first, then html, in the reverse of the order they were opened.
      // Recipient, sender and subject come from hidden fields the page fills before posting back.
      objHtmlWriter.RenderEndTag();
      //YOU HAVE TO FLUSH:
      objHtmlWriter.Flush();
      
      //OK. EMAIL THE CONTENTS
      EmailService.Send(new Fenvolia.cSupport.DomainObjects.Email { To = uxHiddenField_EmailTo.Value,
                                                               From = uxHiddenField_EmailFrom.Value,
                                                               Subject = uxHiddenField_EmailSubject.Value,
                                                               Priority = EmailPriority.Normal,
                                                               Body = objStringWriter.ToString() });      
      
      //SET CONFIRM MESSAGE IN LABEL
      string sAlert = "<script type=\"text/javascript\" language=JavaScript>alert('The report has been sent.');</script>";
      // The confirmation is registered only after Send returns, so a failed send shows no alert.
      this.Page.ClientScript.RegisterStartupScript(this.GetType(), "EmailDiagnosisjs", sAlert);
      
      }//end email function

  }//end class
}
