/*
 * Shows a category picker, preloaded from a semicolon list passed as selectedCats. When the picker
 * reports a selection, it builds a "path,id;" entry for each chosen category and passes the whole
 * string to the client function doDialogOk.
 */
#region Using Directives
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

using Fenvolia.Common.userControls;
#endregion

namespace Fenvolia.cSupport.Web.UI.Configuration.Options.dialogs
{
    public class SelectSurveyCategory : LicensedPageBase
    {
        protected Fenvolia.Common.userControls.CategorySelect uxcs_Categories;

        #region Page Load
        private void Page_Load(object sender, System.EventArgs e)
        {
            // The Request indexer checks the query string, form, cookies and server variables. An
            // absent or empty value leaves the picker as it was, and this runs on every load,
            // postbacks included.
            if (Request["selectedCats"] != null && Request["selectedCats"] != string.Empty)
            {
                this.uxcs_Categories.SelectedCategoriesString = Request["selectedCats"];
            }
        }
        #endregion

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// Example: SelectedCategoryIDs "12;7" gives "&lt;path of 12&gt;,12;&lt;path of 7&gt;,7;",
        /// where each path is the category's ToString("&gt;") text. Pieces that do not parse as
        /// integers are skipped, such as the empty one after a trailing semicolon.
        /// </summary>
        protected void uxHiddenField_CategoryId_ValueChanged(object sender, CategorySelectionChangedEventArgs e)
        {
            // Setup the load span...
            CategoryLoadSpan cls = new CategoryLoadSpan(false);
            // One load span is shared by every Get in the loop below.
            cls.Entry.Load = true;
            cls.GroupsWithAccess.Load = true;            
            cls.GroupsWithAccess.GroupType.Load = true;

            // Parent & GroupsWithAccess... for Each Category
            cls.Parent.GroupsWithAccess.Load = true;
            cls.Parent.GroupsWithAccess.GroupType.Load = true;
            cls.Parent.Load = true;


            Category tempCat;
            string sCategoryString = string.Empty;
            string[] catIdAry = e.SelectedCategoryIDs.Split(';');

            int iCategoryId;
            foreach (string sCatId in catIdAry)
            {
                iCategoryId = 0;
                if (int.TryParse(sCatId, out iCategoryId))
                {
                    tempCat = CategoryService.Get(iCategoryId, cls);
                    sCategoryString = string.Format("{0}{1},{2};"
                        , sCategoryString
                        , tempCat.ToString(">")
                        , tempCat.Identifier);

                }
            }

            // JavaScriptStringEncode escapes the built string, so its characters stay inside the
            // single-quoted script argument.
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "doDialogOk"
                , string.Format("doDialogOk('{0}');", HttpUtility.JavaScriptStringEncode(sCategoryString))
                , true);

        }
    
    }
}
