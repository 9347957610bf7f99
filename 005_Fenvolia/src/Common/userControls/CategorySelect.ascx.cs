/*
 * A web user control lets a user pick one category from a tree, or several through checkboxes. On
 * the first request, the root categories the current representative may access are bound to the
 * tree, and deeper levels are fetched when a node is expanded. The chosen ID, the name and the
 * info bubble link states are kept in hidden fields that client script and the server both read
 * and write. On postbacks the label and the bubble are rebuilt from those fields instead of
 * rebinding the tree. A node click checks the category and its parents for a call script and
 * refreshes the bubble's counts of related incidents, problems and changes before
 * CategorySelectionChanged is raised.
 */
using System;
using System.Collections.Generic;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Telerik.Web.UI;

namespace Fenvolia.Common.userControls
{
    /// <summary>
    /// Properties such as Height, HeightUnit, Source, SourceEntityID and Disabled are plain
    /// instance fields, so they are not kept across requests and the host must set them on every
    /// request before Page_Load. The selection properties read and write hidden fields instead, so
    /// their values survive postbacks.
    /// </summary>
    public class CategorySelect : System.Web.UI.UserControl
    {
        /// <summary>
        /// Flat data item for binding the tree. LoadCategories always passes 0 as the parent ID,
        /// the category ID as a string for Value and the category's Entry for Text.
        /// </summary>
        public class CategoryNode
        {
            private string _text;
            private string _value;
            private int _id;
            private int _parentId;
            /// <summary>
            /// Stored as an int of TreeNodeExpandMode. ClientSide is kept for nodes with nothing to
            /// fetch, and LoadCategories switches a node to WebService when there are children to
            /// load.
            /// </summary>
            private int _expandMode = (int)TreeNodeExpandMode.ClientSide;

            public string Text
            {
                get { return _text; }
                set { _text = value; }
            }

            public string Value
            {
                get { return _value; }
                set { _value = value; }
            }

            public int ID
            {
                get { return _id; }
                set { _id = value; }
            }

            public int ParentID
            {
                get { return _parentId; }
                set { _parentId = value; }
            }

            public int ExpandMode
            {
                get { return _expandMode; }
                set { _expandMode = value; }
            }

            /// <summary>
            /// The value argument comes before text, the reverse of the property order, so swapping
            /// them would show IDs as node captions.
            /// </summary>
            public CategoryNode(int id, int parentId, string value, string text)
            {
                this._id = id;
                this._parentId = parentId;
                this._text = text;
                this._value = value;
            }
        }

        /// <summary>
        /// Source decides several things: whether every category is listed (Config, Survey), the
        /// separator in GetCategoryText, whether bubble counts are computed (Incident, Problem,
        /// Change) and whether a call script dialog may open.
        /// </summary>
        public enum CategorySelectSources
        {
            Incident,
            Problem,
            Change,
            Config,
            KBase,
            IncidentDataOverride,
            Survey
        }

        #region Controls
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_Categories;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_Link;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_Category;
        protected System.Web.UI.WebControls.Label uxLabel_CategoryDisabled;
        protected System.Web.UI.HtmlControls.HtmlGenericControl treeDiv;
        protected RadTreeView uxTreeView_Categories;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_Label;
        protected System.Web.UI.WebControls.Label uxLabel_Category;
        protected System.Web.UI.WebControls.Image uxImage_DateMoreInfo;
        protected RadToolTip uxRadToolTip_MoreInfo;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_ViewIncidentsForCategoryIncidentInfoBubble;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_ViewCategoryIncidentsIncidentInfoBubble;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_ViewProblemsForCategoryIncidentInfoBubble;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_ViewCategoryProblemsIncidentInfoBubble;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_ViewChangesForCategoryIncidentInfoBubble;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_ViewCategoryChangesIncidentInfoBubble;
        /// <summary>
        /// These hidden fields carry state between client script and server across postbacks.
        /// ShowToolTip holds "true" or "false", and the three Show*Link fields hold a CSS display
        /// value, "inline" or "none", that ApplyHiddenFieldValues copies straight into the bubble
        /// divs' styles.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField CategorySelect_uxHiddenFieldCategoryName;
        protected System.Web.UI.WebControls.HiddenField CategorySelect_uxHiddenFieldCategoryID;
        protected System.Web.UI.WebControls.HiddenField CategorySelect_uxHiddenFieldMultCategoryIDs;
        protected System.Web.UI.WebControls.HiddenField CategorySelect_uxHiddenFieldShowToolTip;
        protected System.Web.UI.WebControls.HiddenField CategorySelect_HiddenFieldShowIncidentsLink;
        protected System.Web.UI.WebControls.HiddenField CategorySelect_HiddenFieldShowProblemsLink;
        protected System.Web.UI.WebControls.HiddenField CategorySelect_HiddenFieldShowChangesLink;
        protected System.Web.UI.WebControls.HiddenField CategorySelect_HiddenFieldAllowMultipleSelection;
        protected System.Web.UI.WebControls.HiddenField CategorySelect_HiddenFieldCurrentRepId;
        protected System.Web.UI.WebControls.Button uxHiddenButtonSimulatePostback;
        #endregion

        #region Events
        public delegate void CategorySelectionChangedEventHandler(object sender, CategorySelectionChangedEventArgs e);
        /// <summary>
        /// Raised only from uxTreeView_Categories_NodeClick. When no handler is attached, that
        /// method skips its whole body, including the call script check and the bubble refresh.
        /// </summary>
        public event CategorySelectionChangedEventHandler CategorySelectionChanged;
        #endregion

        #region Properties
        private double _height = 350;
        private bool _disabled;
        /// <summary>
        /// The setter swaps the link and the disabled label at once. Page_Load reapplies a true
        /// value on every visible request, because the field is not persisted.
        /// </summary>
        public bool Disabled
        {
            get { return _disabled; }
            set
            {
                _disabled = value;
                uxLinkButton_Category.Visible = !_disabled;
                uxLabel_CategoryDisabled.Visible = _disabled;
            }
        }

        /// <summary>
        /// Parsed from the hidden field on each read, so an empty or non-numeric value gives 0,
        /// which every caller treats as "no category". For example, "" gives 0 and "42" gives 42.
        /// </summary>
        public int CategoryID
        {
            get
            {
                int categoryID = 0;
                Int32.TryParse(CategorySelect_uxHiddenFieldCategoryID.Value, out categoryID);
                return categoryID;
            }
            set
            {
                CategorySelect_uxHiddenFieldCategoryID.Value = value.ToString();
            }
        }

        /// <summary>
        /// Passed through unparsed. Its format is whatever the multi-selection client script writes
        /// into the field.
        /// </summary>
        public string SelectedCategoriesString
        {
            get { return CategorySelect_uxHiddenFieldMultCategoryIDs.Value; }
            set { CategorySelect_uxHiddenFieldMultCategoryIDs.Value = value; }
        }

        /// <summary>
        /// The getter lowercases before parsing, and an empty field reads as false. The setter
        /// stores "true" or "false" but turns tree checkboxes on for either value.
        /// </summary>
        public bool AllowMultiSelection
        {
            get
            {
                bool allowMultiSelection = false;
                bool.TryParse(CategorySelect_HiddenFieldAllowMultipleSelection.Value.ToLower(), out allowMultiSelection);
                return allowMultiSelection;
            }
            set
            {
                CategorySelect_HiddenFieldAllowMultipleSelection.Value = value.ToString().ToLower();
                Checkable = true;
            }
        }

        /// <summary>
        /// Defaults to 350 and is read with HeightUnit by SetTreeHeight, which runs only on the
        /// first request.
        /// </summary>
        public double Height
        {
            get { return _height; }
            set { _height = value; }
        }

        private System.Web.UI.WebControls.UnitType _heightUnit = System.Web.UI.WebControls.UnitType.Pixel;
        public System.Web.UI.WebControls.UnitType HeightUnit
        {
            get { return this._heightUnit; }
            set { this._heightUnit = value; }
        }

        /// <summary>
        /// The getter reads the hidden field. The setter writes both the label and the field, so a
        /// separator such as " &lt;br /&gt; " from GetCategoryText reaches the label as markup.
        /// </summary>
        public string CategoryText
        {
            get
            {
                return CategorySelect_uxHiddenFieldCategoryName.Value;
            }
            set
            {
                uxLabel_Category.Text = value;
                CategorySelect_uxHiddenFieldCategoryName.Value = value;
            }
        }

        /// <summary>
        /// Maps straight onto the tree's CheckBoxes flag. Only the AllowMultiSelection setter
        /// changes it here.
        /// </summary>
        private bool Checkable
        {
            get { return uxTreeView_Categories.CheckBoxes; }
            set { uxTreeView_Categories.CheckBoxes = value; }
        }

        /// <summary>
        /// Problem is the default when the host never sets Source.
        /// </summary>
        private CategorySelectSources _source = CategorySelectSources.Problem;
        public CategorySelectSources Source
        {
            get { return this._source; }
            set { this._source = value; }
        }

        /// <summary>
        /// The source entity ID value associated with this instance of CategorySelect. This
        /// value will either be nothing, Incident ID, Problem, or Change ID.
        /// </summary>
        private int _sourceEntityID;
        /// <summary>
        /// ToggleMoreInfo removes the record with this ID from the list that matches Source, so the
        /// record being edited is not counted as related to its own category.
        /// </summary>
        public int SourceEntityID
        {
            get { return this._sourceEntityID; }
            set { this._sourceEntityID = value; }
        }

        private string _sourceEntityNumber = string.Empty;
        /// <summary>
        /// Appended to the call script dialog URL as "&amp;{Source}Number={value}" only when it is
        /// not empty.
        /// </summary>
        public string SourceEntityNumber
        {
            get { return this._sourceEntityNumber; }
            set { this._sourceEntityNumber = value; }
        }

        /// <summary>
        /// Write-only. It changes only the CSS class of the visible category label.
        /// </summary>
        public string CategoryLabelCssClass
        {
            set { uxLabel_Category.CssClass = value; }
        }

        /// <summary>
        /// Config and Survey list every category, without filtering by the representative's groups.
        /// All other sources are filtered.
        /// </summary>
        public bool ShowAllCategories
        {
            get { return this.Source == CategorySelectSources.Config || this.Source == CategorySelectSources.Survey; }
        }
        #endregion

        #region Control Event Handlers
        /// <summary>
        /// Order per visible request: register the script, apply Disabled, then either bind the
        /// tree (first request) or rebuild from hidden fields (postback), then set source-dependent
        /// layout, set the height on the first request only, and finally switch to multi-selection
        /// mode if asked.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.RegisterJavaScript();

            // When the control is hidden, none of the steps below run, so the tree is never bound
            // and the hidden fields are never applied.
            this.uxDiv_Categories.Visible = this.Visible;
            if (this.Visible)
            {
                if (this.Disabled)
                {
                    this.uxLinkButton_Category.Visible = false;
                    this.uxLabel_CategoryDisabled.Visible = true;
                }

                if (!this.Page.IsPostBack)
                {
                    // Bound only on the first request. On later requests the tree keeps its nodes
                    // through its own state.
                    this.LoadCategories();

                    /// We don't want to load the label's text and more's visibility on a postback since the javascript
                    /// function will do the loading for us in that case.
                    if (this.CategoryID != 0)
                    {
                        this.LoadSelectedCategoryUI();
                    }
                    else
                    {
                        this.uxImage_DateMoreInfo.Visible = false;
                        this.CategorySelect_uxHiddenFieldShowToolTip.Value = "false";
                    }
                }

                else
                {
                    /// We still need to load the hidden fields and more's visibility on postbacks so that we can maintain the state
                    /// across different pages. Since the selection is done via javascript AFTER page load we have to simulate
                    /// a postback to actually get the Client DOM elements populated into the Hidden Fields. We do that with the uxHiddenButtonSimulatePostback
                    /// control. Once we get back the hidden field populated we can then reload the more label and the label's text.
                    this.ApplyHiddenFieldValues();
                }


                // Each branch replaces the whole style attribute, so the later Change or Incident
                // branch overrides the padding set here. For example, Source = Incident ends as
                // "float: left; padding-right:26px;", while Config keeps the markup's own styles.
                if (this.Source != CategorySelectSources.Config)
                {
                    this.uxDiv_Label.Attributes["style"] = "float: left;";
                    this.uxDiv_Link.Attributes["style"] = "float: left; padding-right:4px;";
                }

                if (this.Source == CategorySelectSources.Change || this.Source == CategorySelectSources.Incident)
                {
                    this.uxDiv_Link.Attributes["style"] = "float: left; padding-right:26px;";
                }

                // Only Change and Problem move the tooltip. Other sources keep the position set in
                // markup.
                if (this.Source == CategorySelect.CategorySelectSources.Change || this.Source == CategorySelect.CategorySelectSources.Problem)
                {
                    this.uxRadToolTip_MoreInfo.Position = ToolTipPosition.BottomRight;
                }

                //DO NOT CALL THIS FUNCTION ON POSTBACKS BECAUSE IT WILL OVERWRITE THE TREEVIEW VALUE STATE CONTENTS. THIS WILL RESULT IN HAVING TO RE-EXPAND YOUR TREE.
                if (!IsPostBack)
                {
                    this.SetTreeHeight();
                }


                // Multi-selection hides the single-selection label, link and tooltip, and opens
                // the tree through client script.
                if (this.AllowMultiSelection == true)
                {
                    this.uxRadToolTip_MoreInfo.Visible = false;
                    this.uxLinkButton_Category.Visible = false;
                    this.uxDiv_Label.Style["display"] = "none";
                    // Adding the current ticks makes the script key differ on every request, so a
                    // registration already made under a repeated key can never suppress this one.
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "CategorySelectShowTreeViewScript_" + DateTime.Now.Ticks.ToString(), "CategorySelect.ShowTreeView();", true);
                }
            }
        }

        /// <summary>
        /// Pixel and Point truncate Height to an int, while Percentage keeps the fraction. Any
        /// other unit falls back to pixels. For example, 350.7 in Pixel gives "350px", and 80.5 in
        /// Percentage gives "80.5%".
        /// </summary>
        private void SetTreeHeight()
        {
            System.Web.UI.WebControls.Unit heightUnit = System.Web.UI.WebControls.Unit.Pixel((int)this.Height);
            if (this.HeightUnit == System.Web.UI.WebControls.UnitType.Percentage)
            {
                heightUnit = System.Web.UI.WebControls.Unit.Percentage(this.Height);
            }
            else if (this.HeightUnit == System.Web.UI.WebControls.UnitType.Point)
            {
                heightUnit = System.Web.UI.WebControls.Unit.Point((int)this.Height);
            }

            // The container div and the tree get the same value, so the tree fills exactly the
            // space reserved for it.
            this.treeDiv.Style["height"] = heightUnit.ToString();
            this.uxTreeView_Categories.Height = heightUnit;
        }

        /// <summary>
        /// Rebuilds on a postback what the first request set up. With an ID, the name is reloaded
        /// and written back through CategoryText; without one, the stored name is shown
        /// HTML-encoded. bool.Parse needs the ShowToolTip field to hold "true" or "false", which
        /// the first-load path and ToggleMoreInfo always write.
        /// </summary>
        private void ApplyHiddenFieldValues()
        {
            if (this.CategoryID != 0)
            {
                // Requests the category's Entry, the same text the tree shows on its nodes.
                CategoryLoadSpan loadSpan = new CategoryLoadSpan(false);
                loadSpan.Entry.Load = true;

                this.CategoryText = this.GetCategoryText(CategoryService.Get(this.CategoryID, loadSpan));
            }
            else
            {
                this.uxLabel_Category.Text = System.Web.HttpUtility.HtmlEncode(this.CategorySelect_uxHiddenFieldCategoryName.Value);
            }
            if (bool.Parse(CategorySelect_uxHiddenFieldShowToolTip.Value))
            {
                this.uxImage_DateMoreInfo.Visible = true;
            }
            else
            {
                this.uxImage_DateMoreInfo.Visible = false;
            }
            this.uxDiv_ViewIncidentsForCategoryIncidentInfoBubble.Style["display"] = CategorySelect_HiddenFieldShowIncidentsLink.Value;
            this.uxDiv_ViewProblemsForCategoryIncidentInfoBubble.Style["display"] = CategorySelect_HiddenFieldShowProblemsLink.Value;
            this.uxDiv_ViewChangesForCategoryIncidentInfoBubble.Style["display"] = CategorySelect_HiddenFieldShowChangesLink.Value;
        }

        /// <summary>
        /// First-request path for a preset CategoryID. Passing false to ToggleMoreInfo sets the
        /// info image from the counts but leaves the tooltip closed and ShowToolTip at "false".
        /// </summary>
        private void LoadSelectedCategoryUI()
        {
            CategoryLoadSpan loadSpan = new CategoryLoadSpan(false);
            loadSpan.Entry.Load = true;

            Category selectedCategory = CategoryService.Get(this.CategoryID, loadSpan);

            this.CategoryText = this.GetCategoryText(selectedCategory);
            this.ToggleMoreInfo(selectedCategory, false);
        }

        /// <summary>
        /// A script block with the same page type and key is emitted only once per page, so the
        /// globals hold the ClientID and Source of the first instance that registers. The trailing
        /// underscore in CategorySelectClientId lets client script build child control IDs, and
        /// SourceType holds the enum name.
        /// </summary>
        private void RegisterJavaScript()
        {
            if (this.Visible)
            {
                System.Web.UI.ScriptManager.RegisterClientScriptBlock(this.Page, this.Page.GetType(), "CategorySelectJS", "CategorySelectClientId = '" + this.ClientID + "_'; var SourceType = '" + this.Source + "'; var categoryChangedEvent = jQuery.Event('categoryChanged');", true);
                // The script path is resolved against the control's own location, so it moves with
                // the .ascx file.
                System.Web.UI.ScriptManager.GetCurrent(this.Page).Scripts.Add(new System.Web.UI.ScriptReference(this.ResolveUrl("CategorySelect.ascx.js")));
            }
        }

        /// <summary>
        /// The five listed sources use " &lt;br /&gt; " so the label breaks onto separate lines.
        /// Config and Survey use " | " on one line.
        /// </summary>
        private string GetCategoryText(Category selectedCategory)
        {
            if (this.Source == CategorySelectSources.Incident || this.Source == CategorySelectSources.Problem || this.Source == CategorySelectSources.Change || this.Source == CategorySelectSources.IncidentDataOverride || this.Source == CategorySelectSources.KBase)
            {
                return selectedCategory.ToString(" <br /> ");
            }
            else
            {
                return selectedCategory.ToString(" | ");
            }
        }

        /// <summary>
        /// Config and Survey load children through the GetAllCategoryChildrenNodeData web method
        /// and unfiltered roots. Every other source gets roots filtered by the representative's
        /// groups. Each root becomes a CategoryNode with parent 0.
        /// </summary>
        private void LoadCategories()
        {
            if (this.ShowAllCategories)
            {
                this.uxTreeView_Categories.WebServiceSettings.Method = "GetAllCategoryChildrenNodeData";
            }

            // Two levels are requested, each with group access, Entry, call script and
            // HasChildren, so the loop below can test each root's children for access.
            CategoryLoadSpan catLS = new CategoryLoadSpan(false);
            catLS.HasChildren.Load = true;
            catLS.LoadGroupAccessProperties();
            catLS.Entry.Load = true;
            catLS.CallScript.Load = true;
            catLS.Children.Load = true;
            catLS.Children.HasChildren.Load = true;
            catLS.Children.LoadGroupAccessProperties();
            catLS.Children.Entry.Load = true;
            catLS.Children.CallScript.Load = true;

            CategoryCollection rootCategories = (this.ShowAllCategories ? CategoryCollectionService.GetRootCategories(catLS) : CategoryCollectionService.GetRootCategories(catLS, CurrentRepProxyService.SupportRepresentative.Groups));

            List<CategoryNode> sourceCategories = new List<CategoryNode>();
            CategoryNode rootCatNode;
            foreach (Category cat in rootCategories)
            {
                rootCatNode = new CategoryNode(cat.Identifier, 0, cat.Identifier.ToString(), cat.Entry);

                if (cat.HasChildren)
                {
                    // A root gets an expand arrow (WebService mode) only when it has children and
                    // either every category is shown or at least one child is open to the
                    // representative's groups. A root whose children are all outside those groups
                    // stays a leaf.
                    if (this.ShowAllCategories || CategoryCollectionService.GetAllowedCagetoriesForRep(cat.Children, CurrentRepProxyService.SupportRepresentative.Groups).Count > 0)
                    {
                        rootCatNode.ExpandMode = (int)TreeNodeExpandMode.WebService;
                    }
                }

                sourceCategories.Add(rootCatNode);
            }

            this.uxTreeView_Categories.DataSource = sourceCategories;
            this.uxTreeView_Categories.DataBind();
        }

        /// <summary>
        /// CategoryID is read from the hidden field that client script fills before posting back,
        /// not from e.Node. The call script dialog can open only for Incident, Problem, Change and
        /// Survey.
        /// </summary>
        protected void uxTreeView_Categories_NodeClick(object o, RadTreeNodeEventArgs e)
        {
            if (this.CategorySelectionChanged != null)
            {
                CategorySelectionChangedEventArgs eventArgs = new CategorySelectionChangedEventArgs();
                eventArgs.SelectedCategoryID = this.CategoryID;
                eventArgs.ShowCallScript = this.ShowCallScriptDialog(this.CategoryID);

                if (eventArgs.ShowCallScript == true && this.Source != CategorySelectSources.Config && this.Source != CategorySelectSources.KBase && this.Source != CategorySelectSources.IncidentDataOverride)
                {
                    // For example, Source Incident with SourceEntityNumber "1024" gives
                    // "&IncidentNumber=1024".
                    string sourceString = string.Format("&{0}Number={1}", Source.ToString(), SourceEntityNumber);
                    System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(),
                        "showCallScriptDialog",
                        string.Format("cSupport.openWindow('../Common/dialogs/ViewCallScript.aspx?CategoryID={0}{1}', 460, 250, 'editCallScript', false, false, true);",
                        e.Node.Value, (SourceEntityNumber != string.Empty ? sourceString : string.Empty)), true);
                }
                // A Category built from the ID alone is passed, and true makes the tooltip open
                // and the link states get stored in the hidden fields.
                this.ToggleMoreInfo(new Category(this.CategoryID), true);

                this.CategorySelectionChanged(o, eventArgs);
            }
        }

        /// <summary>
        /// Shows if any of the following relationships exist: Incident, Problem, Change.
        /// If there is a single relationship exists then the drop down with the number of relationships will not be shown.
        /// If more than one exists then the drop down with the counts will be shown.
        /// Sets the states of the tooltip hidden fields so no additional request has to be made when another page loads.
        /// </summary>
        /// <param name="selectedCategory"></param>
        private void ToggleMoreInfo(Category selectedCategory, bool displayTooltip)
        {
            // Everything starts hidden, so for sources other than Incident, Problem and Change the
            // image stays hidden and no lists are queried.
            bool showInfoButton = false;
            string viewIncidentsDisplay = "none";
            string viewProblemsDisplay = "none";
            string viewChangesDisplay = "none";

            if (this.Source == CategorySelectSources.Incident || this.Source == CategorySelectSources.Problem || this.Source == CategorySelectSources.Change)
            {
                /* For the incident category select the currently selected incident will always be part of this
                 * collection; thus there should always be one on an open/edit incident. We don't want to show 
                 * the Incident tooltip info bubble if the only record in the collection is the currently selected 
                 * Incident ID (Incident.ToString()); therefore, show the tooltip info bubble when the collection is greater than one. */
                IncidentCollection incidents = 
                    IncidentCollectionService.GetByCategory(selectedCategory, new IncidentLoadSpan(false), IncidentStatusTypes.Active);

                #region Specific for Problems or Changes
                ProblemCollection problems = new ProblemCollection();
                ChangeCollection changes = new ChangeCollection();

                // When problem or change management is off, the empty collections from above stay
                // in place and count as 0.
                if (SysConfig.Global.UseProblemManagement)
                {
                    problems = ProblemCollectionService.GetByCategory(selectedCategory, new ProblemLoadSpan(false), ProblemStatusTypes.Active);
                }

                if (SysConfig.Global.UseChangeManagement)
                {
                    changes = ChangeCollectionService.GetByCategory(selectedCategory, new ChangeLoadSpan(false), ChangeStatusTypes.Open);
                }

                // For example, with Source Incident, active incidents 5 and 9 in the category and
                // SourceEntityID 5, one incident remains, so the incidents link is "inline" and
                // the info button shows.
                if (this.Source == CategorySelectSources.Incident)
                {
                    incidents.Remove(new Incident(this.SourceEntityID));
                }

                if (this.Source == CategorySelectSources.Change)
                {
                    changes.Remove(new Change(this.SourceEntityID));
                }

                if (this.Source == CategorySelectSources.Problem)
                {
                    problems.Remove(new Problem(this.SourceEntityID));
                }

                viewIncidentsDisplay = incidents.Count > 0 ? "inline" : "none";
                viewProblemsDisplay = problems.Count > 0 ? "inline" : "none";
                viewChangesDisplay = changes.Count > 0 ? "inline" : "none";
                showInfoButton = incidents.Count > 0 || problems.Count > 0 || changes.Count > 0;
                #endregion
            }

            this.uxImage_DateMoreInfo.Visible = showInfoButton;
            // The link styles and hidden link fields are written only when the tooltip is
            // requested and there is something to show. Otherwise the earlier hidden link values
            // are left as they were.
            if (displayTooltip == true)
            {
                if (showInfoButton == true)
                {
                    this.uxRadToolTip_MoreInfo.Show();

                    this.uxDiv_ViewIncidentsForCategoryIncidentInfoBubble.Style["display"] = this.CategorySelect_HiddenFieldShowIncidentsLink.Value = viewIncidentsDisplay;
                    this.uxDiv_ViewProblemsForCategoryIncidentInfoBubble.Style["display"] = this.CategorySelect_HiddenFieldShowProblemsLink.Value = viewProblemsDisplay;
                    this.uxDiv_ViewChangesForCategoryIncidentInfoBubble.Style["display"] = this.CategorySelect_HiddenFieldShowChangesLink.Value = viewChangesDisplay;
                }
            }

            // "true" only when the tooltip was requested and there is something to show. The
            // first-request path therefore always stores "false", and the next postback's
            // ApplyHiddenFieldValues hides the image.
            this.CategorySelect_uxHiddenFieldShowToolTip.Value = (displayTooltip == true ? showInfoButton : false).ToString().ToLower();
        }

        /// <summary>
        /// Walks from the category up through its parents until a non-empty call script is found or
        /// a category without a parent is reached, where new Category() is IsNew and ends the loop.
        /// The same load span is reused so each ancestor has its Parent and CallScript. For
        /// example, an empty leaf with an empty parent and a grandparent that has a script returns
        /// true after three fetches.
        /// </summary>
        private bool ShowCallScriptDialog(int currentCategoryID)
        {
            CategoryLoadSpan catLS = new CategoryLoadSpan(false);
            catLS.Parent.Load = true;
            catLS.CallScript.Load = true;

            Category c = CategoryService.Get(currentCategoryID, catLS);
            bool showCallScript = c.CallScript.Length != 0;

            if (!showCallScript)
            {
                Category parentCategory = (!c.Parent.IsNew ? CategoryService.Get(c.Parent.Identifier, catLS) : new Category());
                while (!parentCategory.IsNew)
                {
                    if (parentCategory.CallScript.Length > 0)
                    {
                        showCallScript = true;
                        break;
                    }
                    else
                    {
                        parentCategory = (!parentCategory.Parent.IsNew ? CategoryService.Get(parentCategory.Parent.Identifier, catLS) : new Category());
                    }
                }
            }

            return showCallScript;
        }


        /// <summary>
        /// Adds the child categories the current representative may access to the given tree node.
        /// Nodes whose categories have accessible children are expanded through a server callback.
        /// </summary>
        /// <param name="currentCategory"></param>
        /// <param name="node"></param>
        private void AddCategoryToTree(Category currentCategory, RadTreeNode node)
        {
            // Only children the representative's groups may access are added. Each child's load
            // span is widened to Entry, HasChildren and Children with group access before those
            // members are read below.
            CategoryCollection categories = CategoryCollectionService.GetAllowedCagetoriesForRep(currentCategory.Children, CurrentRepProxyService.SupportRepresentative.Groups);
            foreach (Category c in categories)
            {
                c.LoadSpan.Entry.Load = true;
                c.LoadSpan.HasChildren.Load = true;
                c.LoadSpan.Children.Load = true;
                c.LoadSpan.Children.LoadGroupAccessProperties();
                RadTreeNode childNode = new RadTreeNode(c.Entry, c.Identifier.ToString());

                if (c.HasChildren && CategoryCollectionService.GetAllowedCagetoriesForRep(c.Children, CurrentRepProxyService.SupportRepresentative.Groups).Count > 0)
                {
                    // Nodes with accessible grandchildren fetch them later through
                    // uxTreeView_Categories_NodeExpand. Other children keep the default expand
                    // mode and show as leaves.
                    childNode.ExpandMode = TreeNodeExpandMode.ServerSideCallBack;
                }

                node.Nodes.Add(childNode);
            }
        }

        /// <summary>
        /// A root of the WebService expand mode, or a child of the ServerSideCallBack mode, is opened: its
        /// category is loaded with its children, and the children the representative may access are added.
        /// </summary>
        protected void uxTreeView_Categories_NodeExpand(object o, RadTreeNodeEventArgs e)
        {
            // The node's Value is the category ID string written by LoadCategories or
            // AddCategoryToTree, and int.Parse throws on anything else. Only children and their
            // group access are loaded, which is what AddCategoryToTree needs to filter them.
            CategoryLoadSpan loadSpan = new CategoryLoadSpan(false);
            loadSpan.Children.Load = true;
            loadSpan.Children.LoadGroupAccessProperties();

            AddCategoryToTree(CategoryService.Get(int.Parse(e.Node.Value), loadSpan), e.Node);
        }

        /// <summary>
        /// Refreshes only the label and the stored name when the ID field changes on a postback.
        /// The bubble state is left to ToggleMoreInfo.
        /// </summary>
        protected void CategorySelect_uxHiddenFieldCategoryID_ValueChanged(object sender, EventArgs e)
        {
            // No category (0, or the empty field that a page holding none writes back as 0 in a partial postback,
            // which the browser's field outside the update panel never gets) has no name to load, as in ApplyHiddenFieldValues.
            if (this.CategoryID != 0)
            {
                CategoryLoadSpan catLS = new CategoryLoadSpan(false);
                catLS.Entry.Load = true;

                Category currentCategory = CategoryService.Get(this.CategoryID, catLS);
                this.CategoryText = this.GetCategoryText(currentCategory);
            }
        }

        #endregion
    }
}
