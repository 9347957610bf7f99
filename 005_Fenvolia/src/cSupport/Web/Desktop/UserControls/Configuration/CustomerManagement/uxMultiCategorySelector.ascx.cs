/*
 * User control that keeps a chosen set of categories as a comma-separated identifier string in the
 * hidden field txtCategoryIDs. SelectedCategoryIDs reads and writes that string and also pushes it
 * into the CategorySelect control. SelectedCategories converts between the string and Category
 * entities in both directions. On the first request the list box is filled from the stored
 * identifiers. The submit handler rebuilds the list from the selector's choice, copies that choice
 * into the hidden field, refreshes the list's update panel and registers a script that closes the
 * dialog.
 */
namespace Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.CustomerManagement
{
    using System;
    using System.ComponentModel;
    using System.Configuration;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.Collections;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Services;
   
    /// <summary>
    ///  This control lets the user select a list of categories
    /// </summary>
    public class MultiCategorySelector : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.LinkButton uxLinkButtonAddCategories;
        protected System.Web.UI.WebControls.LinkButton uxLinkButtonRemoveCategories;
        protected Fenvolia.Web.UI.WebControls.FenvoliaDialog uxFenvoliaDialog_SelectSurveyCategories;
        protected Fenvolia.Common.userControls.CategorySelect uxcs_Categories;
        protected System.Web.UI.UpdatePanel uxUpdatePanelFenvoliaDialogS;
        protected System.Web.UI.WebControls.Button uxButtonSubmitCategorySelection;
        protected System.Web.UI.WebControls.Button uxButtonCancelCategorySelection;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtCategoryIDs;
        protected System.Web.UI.WebControls.Label uxLabel_Category;
        protected System.Web.UI.UpdatePanel uxUpPanelCategoriesList;
        protected System.Web.UI.WebControls.ListBox lstCategories;

        /// <summary>
        /// Used only by LoadCategoryList. The other methods split on a literal ','.
        /// </summary>
        private char valueSeparator = ',';
        /// <summary>
        /// Passed to Category.ToString to build each list item's text. The submit handler passes
        /// its own literal "&gt;" instead.
        /// </summary>
        private string textSeparator = ">";
		/// <summary>
		/// Load span given to every Category that the SelectedCategories getter builds. Callers can
		/// replace it to choose which properties those entities carry.
		/// </summary>
		private CategoryLoadSpan _categoryPropertiesToLoad = new CategoryLoadSpan(false);

        /// <summary>
        /// The getter returns the raw hidden-field value. The setter also hands the value to the
        /// selector so the dialog opens with the same choice, but it does not refill the list box.
        /// </summary>
        public string SelectedCategoryIDs
        {
            get
            {
                return txtCategoryIDs.Value;
            }
            set
            {
                txtCategoryIDs.Value = value;
                this.uxcs_Categories.SelectedCategoriesString = value;
            }
        }

		public CategoryLoadSpan CategoryPropertiesToLoad
		{
			get { return _categoryPropertiesToLoad; }
			set { _categoryPropertiesToLoad = value; }
		}
        public CategoryCollection SelectedCategories
        {
            get
			{
				// Splits on commas and silently skips any part that does not parse. For example,
				// "4,9," gives two categories and an empty string gives an empty collection. The
				// entities are built with the Category constructor, not fetched through
				// CategoryService.
				int id = 0;
				CategoryCollection selectedCategories = new CategoryCollection();
				foreach (string rawId in this.SelectedCategoryIDs.Split(','))
				{
					if (int.TryParse(rawId, out id))
					{
						selectedCategories.Add(new Category(id, this.CategoryPropertiesToLoad));
					}
				}


				return selectedCategories;
			}
            set
            {

                // Every identifier is followed by a comma, so ids 4 and 9 become "4,9,". The empty
                // last part is skipped by TryParse in both the getter and LoadCategoryList. A null
                // value throws in the foreach.
                string list = string.Empty;
                foreach (Category cat in value)
                {
                    list = list + cat.Identifier + ",";
                }

                this.SelectedCategoryIDs = list;

            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The client script is added only while the control is visible. The list is built here
            // only on the first request; after that, only the submit handler rebuilds it.
            if (this.Visible)
            {
				System.Web.UI.ScriptManager.GetCurrent(this.Page).Scripts.Add(new ScriptReference(this.ResolveUrl("MultiCategorySelector.ascx.js")));
                if (!IsPostBack)
                {
                    this.LoadCategoryList(this.SelectedCategoryIDs);
                }
            }
        }

        /// <summary>
        /// Fetches each numeric identifier one at a time with Entry loaded. Each item's text is the
        /// category rendered with textSeparator, and its value is the raw identifier string.
        /// </summary>
        private void LoadCategoryList(string idList)
        {
            lstCategories.Items.Clear();
            foreach (string rawCategoryID in idList.Split(this.valueSeparator))
            {
                int id = 0;
                
                if (int.TryParse(rawCategoryID, out id))
                {
					CategoryLoadSpan cls = new CategoryLoadSpan(false);
					cls.Entry.Load = true;

					string listText = CategoryService.Get(id, cls).ToString(this.textSeparator);

                    lstCategories.Items.Add(new ListItem(listText, rawCategoryID));
                }
                
            }
        }

        protected void uxLinkButtonSubmitSelection_Click(object sender, EventArgs e)
        {
			// Refresh the client side list of categories
			lstCategories.Items.Clear();
			// This load span also brings in the parent and the access groups of both the category
			// and its parent, which is more than LoadCategoryList loads.
			CategoryLoadSpan cls = new CategoryLoadSpan(false);
			cls.Entry.Load = true;
			cls.GroupsWithAccess.Load = true;
			cls.GroupsWithAccess.GroupType.Load = true;
			cls.Parent.GroupsWithAccess.Load = true;
			cls.Parent.GroupsWithAccess.GroupType.Load = true;
			cls.Parent.Load = true;

			string cats = this.uxcs_Categories.SelectedCategoriesString;
			foreach (string rawCategoryID in cats.Split(','))
			{
				int id = 0;
				if (int.TryParse(rawCategoryID, out id))
				{
					Category category = CategoryService.Get(id, cls);
					ListItem li = new ListItem(category.ToString(">"), category.Identifier.ToString());
					lstCategories.Items.Add(li);
				}
			}

			// Use the select category control's value to set up the hidden field's list of category ids for later posting
			this.txtCategoryIDs.Value = this.uxcs_Categories.SelectedCategoriesString;
			
			// Update the list's field with id's

			
			this.uxUpPanelCategoriesList.Update();
            // Close the dialog
            System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "closeSelectCatDialog", "FenvoliaDialog.close('" + this.uxFenvoliaDialog_SelectSurveyCategories.ClientID + "');", true);
        }
    }
}
