/*
 * Lets a user pick a category path up to five levels deep and a skill level, using five cascading
 * category lists and a skill list. On first load the root list and the skill list are filled, and
 * optional catid and skillid query values preselect a category path and a skill.
 * UpdateDropDownList climbs from the given category to its root, then on the way back down selects
 * each level and binds the next. On postbacks, a change in one category list rebinds the list
 * below it and clears and hides the deeper ones. OK is enabled only once a root category and a
 * skill are chosen, and a readOnly query value locks every list.
 */
#region using ...

using System;
using System.Configuration;
using Fenvolia.cSupport.Data.Proxy.Config;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

#endregion

namespace Fenvolia.cSupport.Web.UI.Configuration.Options.Dialogs
{
    /// <summary>
    /// Summary description for SelectSkillset.
    /// </summary>
    public class SelectSkillset : LicensedPageBase
    {
        const string NULL_CAT_ITEM_TEXT = "Select a category...";
        const string NULL_SKILL_ITEM_TEXT = "Select a skill...";
        /// <summary>
        /// Value of the placeholder first item in every category list and in the skill list. The
        /// enabling and binding checks compare against it to mean nothing is chosen.
        /// </summary>
        const string NULL_ITEM_VALUE = "-1";

        #region Form Controls ...

        /// <summary>
        /// The five category lists, one per level. A category of level N is selected in the list at
        /// index N - 1 of the array built in Page_Load.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlCat1;
        protected System.Web.UI.WebControls.DropDownList ddlCat2;
        protected System.Web.UI.WebControls.DropDownList ddlCat3;
        protected System.Web.UI.WebControls.DropDownList ddlCat4;
        protected System.Web.UI.WebControls.DropDownList ddlCat5;

        /// <summary>
        /// Labels paired with the category list of the same number, and shown and hidden along with
        /// it.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblCat1;
        protected System.Web.UI.WebControls.Label lblCat2;
        protected System.Web.UI.WebControls.Label lblCat3;
        protected System.Web.UI.WebControls.Label lblCat4;
        protected System.Web.UI.WebControls.Label lblCat5;

        protected System.Web.UI.HtmlControls.HtmlInputHidden txtHasCallScript;

        /// <summary>
        /// Skill list: after the placeholder it holds the values "1" to "4".
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlSkill;
        protected System.Web.UI.WebControls.Label lblSkill;

        protected System.Web.UI.HtmlControls.HtmlInputButton btnOk;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnCancel;

        #endregion

        #region Page Load ...

        private void Page_Load(object sender, System.EventArgs e)
        {
            #region First Time 

            // Lists are bound only on first load; on postbacks the change handlers rebind the
            // lower levels. ddlCat1 must be bound before UpdateDropDownList runs, because
            // selecting a level only searches items already in that list.
            if (!IsPostBack)
            {
                // First Reset all controls...
                this.BindRootCategoryListBox(this.ddlCat1);

                // Bind the skills box...
                this.BindSkillListBox();

                //Check to see if a category
                string strCategoryId = Request.QueryString["catid"];

                // Without catid the lists stay as just bound, with the root placeholder selected.
                if (strCategoryId != null)
                {
                    // Setup the load span...
                    CategoryLoadSpan cls = new CategoryLoadSpan(false);
                    // UpdateDropDownList reads Parent and Level, and it reuses this load span for
                    // each ancestor it fetches, so every ancestor also comes with its own parent
                    // and level.
                    cls.Parent.Load = true;
                    cls.Level.Load = true;

                    // Load the category...
                    Category cat = CategoryService.Get(Int32.Parse(strCategoryId), cls);

                    // Update the positions...
                    System.Web.UI.WebControls.DropDownList[] ddlArray = { ddlCat1, ddlCat2, ddlCat3, ddlCat4, ddlCat5 };
                    System.Web.UI.WebControls.Label[] lblArray = { lblCat1, lblCat2, lblCat3, lblCat4, lblCat5 };

                    // Example: for a catid whose category is at level 3, ddlCat1 to ddlCat3 end up
                    // showing the path, and ddlCat4 is bound with that category's children or
                    // hidden if it has none.
                    this.UpdateDropDownList(cat, ddlArray, lblArray);
                }

                // Then select the skill level
                string strSkillLevel = Request.QueryString["skillid"];

                // Matched by list value, so only "1" to "4" select a level; any other value leaves
                // the placeholder selected.
                if (strSkillLevel != null)
                {
                    // Select the proper value in the list box...
                    System.Web.UI.WebControls.ListItem skillSelect = ddlSkill.Items.FindByValue(strSkillLevel);

                    if (skillSelect != null)
                        skillSelect.Selected = true;
                };
            }

            #endregion

            #region Query String for Read Only Admin Access
            // Any readOnly value, even an empty one, makes the dialog view-only: OK is hidden,
            // Cancel is relabelled OK, and every list is disabled.
            if (Request.QueryString["readOnly"] != null)
            {
                this.btnOk.Visible = false;
                this.btnCancel.Value = "OK";
                this.ddlCat1.Enabled = false;
                this.ddlCat2.Enabled = false;
                this.ddlCat3.Enabled = false;
                this.ddlCat4.Enabled = false;
                this.ddlCat5.Enabled = false;
                this.ddlSkill.Enabled = false;
            }
            else
            {
                // Only the root list and the skill list are checked, so a root category alone plus
                // a skill enables OK. This runs before the lists' change handlers in a postback,
                // so ddlCat1's handler can still disable OK later in the same request.
                this.btnOk.Disabled = (this.ddlCat1.SelectedItem.Value == NULL_ITEM_VALUE
                    || this.ddlSkill.SelectedItem.Value == NULL_ITEM_VALUE ? true : false);
                // The skill list and its label are usable only while a root category is selected.
                this.ddlSkill.Enabled = this.lblSkill.Enabled = (this.ddlCat1.SelectedItem.Value != NULL_ITEM_VALUE ? true : false);
            }
            #endregion
        }

        #endregion

        #region Update DropDown List ...

        /// <summary>
        /// Recursive. It ends at a new category, which is what an absent parent becomes, so the
        /// calls unwind from the root downward. Each step selects its category in the list for its
        /// level and binds the next level from that selection. A level-5 category binds nothing,
        /// because ddlCat5 is the last list.
        /// </summary>
        private void UpdateDropDownList(Category category, System.Web.UI.WebControls.DropDownList[] ddlArray, System.Web.UI.WebControls.Label[] lblArray)
        {
            // Don't bother for a new category...
            if (category.IsNew)
                return;

            // If there are more parent, then we need to get them and do them first...
            Category parent = (!category.Parent.IsNew 
                ? CategoryService.Get(category.Parent.Identifier, category.LoadSpan) 
                : new Category());

            // Ancestors go first because the parent's step binds this level's list, and that must
            // happen before this category's item can be found and selected in it.
            UpdateDropDownList(parent, ddlArray, lblArray);

            // First, select the root level category...
            SelectListBoxItem(ddlArray[category.Level - 1], category.Identifier.ToString());

            // Next, bind the level below it, if there is one...
            if (category.Level < ddlArray.Length)
                BindCategoryListBox(ddlArray[category.Level], ddlArray[category.Level - 1], lblArray[category.Level]);
        }

        #endregion

        #region Select a List Box ...

        /// <summary>
        /// Selects the item whose value matches strValueToSelect. When no item matches, the list
        /// keeps its current selection.
        /// </summary>
        private void SelectListBoxItem(System.Web.UI.WebControls.DropDownList ddlTarget, string strValueToSelect)
        {
            // Select the proper value in the list box...
            System.Web.UI.WebControls.ListItem theSelect = ddlTarget.Items.FindByValue(strValueToSelect);

            if (theSelect != null)
            {
                // Then select it and bind the sub-levels...
                ddlTarget.ClearSelection();
                // ClearSelection comes first because a DropDownList with more than one item marked
                // selected raises an error when it renders.
                theSelect.Selected = true;
            }
        }

        #endregion

        #region Bind Categories ...

        /// <summary>
        /// Fills ddlTarget with the children of the category chosen in ddlSource. It hides
        /// ddlTarget and lblTarget instead when ddlSource has no selection, shows the placeholder,
        /// or its category has no children. Lists below ddlTarget are left alone; the change
        /// handlers hide them.
        /// </summary>
        private void BindCategoryListBox(System.Web.UI.WebControls.DropDownList ddlTarget, System.Web.UI.WebControls.DropDownList ddlSource, System.Web.UI.WebControls.Label lblTarget)
        {
            if ((ddlSource.SelectedItem == null) || (ddlSource.SelectedItem.Value.Trim() == NULL_ITEM_VALUE)) 
            {
                ddlTarget.Visible = false;
                lblTarget.Visible = false;
                return;
            };

            // Lets get the proper Category
            CategoryLoadSpan cls = new CategoryLoadSpan(false);
            cls.Entry.Load = true;
            // Children and Children.Entry supply the items bound below and their display text.
            cls.Children.Load = true;
            cls.Children.Entry.Load = true;

            Category cat = CategoryService.Get(Convert.ToInt32(ddlSource.SelectedItem.Value), cls);
            
            if (cat.Children.Count < 1)
            {
                ddlTarget.Visible = false;
                lblTarget.Visible = false;
                return;
            };

            // Bind the data
            ddlTarget.DataSource = cat.Children;
            ddlTarget.DataTextField = "Entry";
            ddlTarget.DataValueField = "Identifier";
            // DataBind replaces the list's items, so the placeholder is inserted afterwards at
            // index 0.
            ddlTarget.DataBind();
            ddlTarget.Visible = true;
            lblTarget.Visible = true;

            // Add the null item
            ddlTarget.Items.Insert(0, new ListItem(NULL_CAT_ITEM_TEXT, NULL_ITEM_VALUE));
        }

        #endregion

        #region Bind Root Categories ...

        /// <summary>
        /// Same binding as BindCategoryListBox but from the root categories. The list is always
        /// shown, holding only the placeholder if there are no roots.
        /// </summary>
        private void BindRootCategoryListBox(System.Web.UI.WebControls.DropDownList ddlTarget)
        {
            // Get the Data...
            CategoryLoadSpan cls = new CategoryLoadSpan(false);
            cls.Entry.Load = true;

            // Bind the data...
            ddlTarget.DataSource = CategoryCollectionService.GetRootCategories(cls);
            ddlTarget.DataTextField = "Entry";
            ddlTarget.DataValueField = "Identifier";
            ddlTarget.DataBind();
            ddlTarget.Visible = true;

            // Add the null item
            ddlTarget.Items.Insert(0, new ListItem(NULL_CAT_ITEM_TEXT, NULL_ITEM_VALUE));
        }

        #endregion

        #region Bind Skills ...

        /// <summary>
        /// Appends to the existing items, so it runs only on first load. The four level labels come
        /// from configuration, and the values are the level numbers.
        /// </summary>
        private void BindSkillListBox()
        {
            this.ddlSkill.Items.Add(new ListItem(NULL_SKILL_ITEM_TEXT, NULL_ITEM_VALUE));
            this.ddlSkill.Items.Add(new ListItem(SysConfig.Incident.Routing.SkillsBased.Level1Label, "1"));
            this.ddlSkill.Items.Add(new ListItem(SysConfig.Incident.Routing.SkillsBased.Level2Label, "2"));
            this.ddlSkill.Items.Add(new ListItem(SysConfig.Incident.Routing.SkillsBased.Level3Label, "3"));
            this.ddlSkill.Items.Add(new ListItem(SysConfig.Incident.Routing.SkillsBased.Level4Label, "4"));
        }

        #endregion

        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent attaches Page_Load and change handlers for ddlCat1 to ddlCat4.
        /// ddlCat5 gets none, since nothing lies below it.
        /// </summary>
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
            this.ddlCat1.SelectedIndexChanged += new System.EventHandler(this.ddlCat1_SelectedIndexChanged);
            this.ddlCat2.SelectedIndexChanged += new System.EventHandler(this.ddlCat2_SelectedIndexChanged);
            this.ddlCat3.SelectedIndexChanged += new System.EventHandler(this.ddlCat3_SelectedIndexChanged);
            this.ddlCat4.SelectedIndexChanged += new System.EventHandler(this.ddlCat4_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        #region Category ListBox Events ...

        /// <summary>
        /// Changing the root rebinds level 2 and hides levels 3 to 5, whose items belonged to the
        /// old path. It also resets the skill list to its placeholder and disables OK, overriding
        /// what Page_Load set earlier in the same request.
        /// </summary>
        private void ddlCat1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // First, bind the data...
            this.BindCategoryListBox(this.ddlCat2, (System.Web.UI.WebControls.DropDownList)sender, this.lblCat2);

            // Next, hide the positions below this one...
            this.ddlCat3.ClearSelection();
            this.ddlCat4.ClearSelection();
            this.ddlCat5.ClearSelection();

            this.ddlCat3.Visible = false;
            this.ddlCat4.Visible = false;
            this.ddlCat5.Visible = false;

            this.lblCat3.Visible = false;
            this.lblCat4.Visible = false;
            this.lblCat5.Visible = false;

            this.ddlSkill.ClearSelection();
            this.btnOk.Disabled = true;
        }

        /// <summary>
        /// Rebinds level 3 and hides levels 4 and 5. The skill choice and OK state stay as
        /// Page_Load set them.
        /// </summary>
        private void ddlCat2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // First, bind the data...
            this.BindCategoryListBox(this.ddlCat3, (System.Web.UI.WebControls.DropDownList)sender, this.lblCat3);

            // Next, hide the positions below this one...
            this.ddlCat4.ClearSelection();
            this.ddlCat5.ClearSelection();

            this.ddlCat4.Visible = false;
            this.ddlCat5.Visible = false;

            this.lblCat4.Visible = false;
            this.lblCat5.Visible = false;
        }

        /// <summary>
        /// Rebinds level 4 and hides level 5.
        /// </summary>
        private void ddlCat3_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // First, bind the data...
            this.BindCategoryListBox(this.ddlCat4, (System.Web.UI.WebControls.DropDownList)sender, this.lblCat4);

            // Next, hide the positions below this one...
            this.ddlCat5.ClearSelection();
            this.ddlCat5.Visible = false;
            this.lblCat5.Visible = false;
        }

        /// <summary>
        /// Rebinds level 5, the last level, so nothing below needs hiding.
        /// </summary>
        private void ddlCat4_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // First, bind the data...
            this.BindCategoryListBox(this.ddlCat5, (System.Web.UI.WebControls.DropDownList)sender, this.lblCat5);
        }

        #endregion
    }
}
