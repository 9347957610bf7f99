/*
 * Lists all survey questions and all surveys in two grids and deletes the rows a user selects in
 * either. OnInit wires the handlers, and Page_Load fetches both lists from a SurveyProxyService
 * and binds them on every request. Each delete handler then works on that freshly bound data: it
 * deletes every selected ID through a new proxy and removes the matching row from the bound table
 * before rebinding. The survey and question handlers are parallel code that differs only in grid
 * and proxy call.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Web.UI.WebControls;
using Fenvolia.Web.UI.WebControls;
using Telerik.Web.UI;

namespace Fenvolia.Desktop.TabbedPages.Configuration.CustomerManagement
{
    /// <summary>
    /// Summary description for Surveys.
    /// </summary>
    public class Surveys : LicensedPageBase
    {
        protected Label lblAddIncidentField;
        protected Label lblAddCustomerField;
        protected Label lblAddAssetField;
        protected HtmlAnchor DeleteIncidents;
        protected HtmlAnchor DeleteCustomers;
        protected Label lblTitle;
        protected Button btnSubmit;
        protected HtmlAnchor DeleteAssets;
        protected cSupportDataGrid viwQuestions;
        protected HtmlInputButton btnDeleteQuestion;
        protected HtmlInputButton btnDeleteSurvey;
        protected cSupportDataGrid viwSurveys;
        protected RadTabStrip uxRadTabStrip;
        protected RadMultiPage uxRadMultiPage;
        protected RadPageView uxPageViewQuestions;
        protected Label lblAddQuestions;
        protected HtmlAnchor DeleteQuestions;
        protected RadPageView uxPageViewSurveys;
        protected Label lblAddSurvey;
        protected HtmlAnchor DeleteSurveys;

        private void Page_Load(object sender, EventArgs e)
        {
            // Runs on postbacks too, and Load precedes control click events, so the delete
            // handlers find both grids already bound.
            displayQuestionsAndSurveys();
        }

        #region Data Binding Methods

        private void displayQuestionsAndSurveys()
        {
            DataSet dstQuestions = null;
            DataSet dstSurveys = null;
            SurveyProxyService objSurveySvc = null;

            // The proxy is disposed in finally even if a fetch throws; binding happens only after
            // both lists have been read.
            try
            {
                objSurveySvc = new SurveyProxyService();
                dstQuestions = objSurveySvc.GetAllQuestions();
                dstSurveys = objSurveySvc.GetAllSurveys();
            }
            finally
            {
                if (null != objSurveySvc) objSurveySvc.Dispose();
            }
            
            viwQuestions.DataSource = dstQuestions;
            viwQuestions.DataBind();

            viwSurveys.DataSource = dstSurveys;
            viwSurveys.DataBind();
        }


        #endregion

        override protected void OnInit(EventArgs e)
        {
            // Handlers are attached during Init, before Load and the postback click events they
            // serve are raised.
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            this.btnDeleteSurvey.ServerClick += new System.EventHandler(this.btnDeleteSurvey_ServerClick);
            this.btnDeleteQuestion.ServerClick += new System.EventHandler(this.btnDeleteQuestion_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);
        }


        private void btnSubmit_Click(object sender, EventArgs e)
        {
            
        }

        private void btnDeleteSurvey_ServerClick(object sender, EventArgs e)
        {
            // Proceeds only when the grid has bound rows; with an empty list nothing is deleted or
            // rebound.
            if (null != viwSurveys.DataSource && viwSurveys.DataSourceView.Count > 0)
            {
                int intSurveyID = 0;
                RowSelectorColumn objRSC = RowSelectorColumn.FindColumn(viwSurveys);
                DataView dvw = viwSurveys.DataSourceView;

                // DataRowCollection.Find needs a primary key, so the ID column is made the key
                // before rows are looked up.
                dvw.Table.PrimaryKey = new DataColumn[] { dvw.Table.Columns["ID"] };

                DataRow objRow;
                SurveyProxyService objSurveySvc = new SurveyProxyService();

                try
                {
                    // For selected identifiers 12 and 15, DeleteSurvey(12) and DeleteSurvey(15)
                    // are called on the service and rows 12 and 15 are deleted from the bound
                    // table.
                    foreach (string strSurveyID in objRSC.SelectedIdentifiers)
                    {
                        // Each identifier has its own try, so one that fails to parse or delete
                        // leaves the rest to be processed.
                        try
                        {
                            intSurveyID = int.Parse(strSurveyID);

                            objSurveySvc.DeleteSurvey(intSurveyID);

                            // The local row is removed only after the service call returns, so a
                            // failed delete keeps the row in the grid.
                            objRow = dvw.Table.Rows.Find(intSurveyID);

                            if (objRow != null)
                                objRow.Delete();
                        }
                        catch
                        {
                        }
                    }
                }
                finally
                {
                    if (null != objSurveySvc) objSurveySvc.Dispose();
                }
                // Rebinding to the view over the edited table updates the grid without fetching
                // the lists again.
                viwSurveys.DataSource = dvw;
                viwSurveys.DataBind();
            }
        }

        private void btnDeleteQuestion_ServerClick(object sender, EventArgs e)
        {
            if (null != viwQuestions.DataSource && viwQuestions.DataSourceView.Count > 0)
            {
                int intQuestionID = 0;
                RowSelectorColumn objRSC = RowSelectorColumn.FindColumn(viwQuestions);
                DataView dvw = viwQuestions.DataSourceView;

                // Same steps as the survey delete, applied to question IDs through DeleteQuestion.
                dvw.Table.PrimaryKey = new DataColumn[] { dvw.Table.Columns["ID"] };

                DataRow objRow;
                SurveyProxyService objSurveySvc = new SurveyProxyService();

                try
                {
                    foreach (string strQuestionID in objRSC.SelectedIdentifiers)
                    {
                        try
                        {
                            intQuestionID = int.Parse(strQuestionID);

                            objSurveySvc.DeleteQuestion(intQuestionID);

                            objRow = dvw.Table.Rows.Find(intQuestionID);

                            if (objRow != null)
                                objRow.Delete();
                        }
                        catch
                        {
                        }
                    }
                }
                finally
                {
                    if (null != objSurveySvc) objSurveySvc.Dispose();
                }

                viwQuestions.DataSource = dvw;
                viwQuestions.DataBind();
            }
        }
    }
}
