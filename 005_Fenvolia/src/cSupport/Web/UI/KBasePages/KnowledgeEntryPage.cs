/*
 * Provides the page for creating, viewing and editing one knowledge entry, along with its
 * feedback, usefulness figures, history, attachments and custom fields. The CurrentEntry property
 * lazily resolves the entry once per request: on postbacks it uses the identifier kept in a hidden
 * field, on the first request it uses the "id" query string value, and otherwise it starts a new
 * entry with identifier 0. On a postback, Page_Load copies the form values into that entity before
 * ASP.NET raises control events, so the save and feedback handlers work on the edited data. On the
 * first request, Page_Load fills the controls from the entity instead. On every request,
 * FinilizeUI rebuilds the tab labels, the custom fields, the category selector and the menus. The
 * feedback grids get their rows through an ObjectDataSource, which calls the static Select method
 * with the collection supplied by the Selecting handler.
 */
namespace Fenvolia.cSupport.Web.UI.KBasePages
{
    #region Using Directive

    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.Collections;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Services;
    using Fenvolia.cSupport.Data.Proxy;
    using Fenvolia.Exceptions;
    using Fenvolia.Util;
    using Telerik.Web.UI;
    using KnowledgeApprovalStatusTypes = Fenvolia.cSupport.Entities.KnowledgeApprovalStatusTypes;

    #endregion

    /// <summary>
    /// Knowledge entry page built on the licensed page base; every server-side decision reads the
    /// entry through CurrentEntry and the current representative through CurrentRepProxyService.
    /// </summary>
    public class KnowledgeEntryPage : LicensedPageBase
    {
        #region Controls
        protected Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor txtDescription;
        protected Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor txtResolution;
        protected System.Web.UI.WebControls.DropDownList ddlKeyword;
        protected System.Web.UI.WebControls.Table tblEntryDetail;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtDateCreated;
        protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaRadMenu menuBar;
        protected Fenvolia.cSupport.Web.UI.Common.userControls.HistoryViewer uxHistoryViewer;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divDecline;
        protected System.Web.UI.WebControls.TextBox txtReason;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtAlreadyOpened;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_Usefulness;
        protected System.Web.UI.WebControls.Label uxLabel_UsefulnessUnrated;
        protected System.Web.UI.WebControls.Literal uxLiteral_UsefulnessRawPercentage;
        protected System.Web.UI.HtmlControls.HtmlForm knowledgeentry;
        protected System.Web.UI.ScriptManager scriptManager;
        protected System.Web.UI.UpdatePanel uxUpdatePanel_MenuAndToolbar;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_Save;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_SaveAndClose;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_Print;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_Separator;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_Categorize;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_NewKnowledgeEntry;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_NewIncident;
        protected System.Web.UI.UpdatePanel uxUpdatePanel_Details;
        protected System.Web.UI.WebControls.Label lblEntryNumber;
        protected System.Web.UI.WebControls.TextBox txtEntryNumber;
        protected System.Web.UI.WebControls.Label lblSource;
        protected System.Web.UI.WebControls.TextBox txtSource;
        protected Fenvolia.Common.userControls.CategorySelect uxCategorySelect;
        protected System.Web.UI.WebControls.Label lblAuthor;
        protected System.Web.UI.WebControls.TextBox txtAuthor;
        protected System.Web.UI.WebControls.Label lblCreated;
        protected System.Web.UI.WebControls.TextBox txtCreated;
        protected System.Web.UI.WebControls.Label lblStatus;
        protected System.Web.UI.WebControls.DropDownList ddlStatus;
        protected System.Web.UI.WebControls.Label lblReason;
        protected Telerik.Web.UI.RadTabStrip uxRadTabStrip;
        protected Fenvolia.cSupport.Web.UI.Common.userControls.ExpandField uxExpandField;
        protected Telerik.Web.UI.RadMultiPage uxRadMultiPage;
        protected Telerik.Web.UI.RadPageView uxPageView_Issue;
        protected System.Web.UI.WebControls.Label lblDescription;
        protected System.Web.UI.WebControls.ImageButton imgSpellDescription;
        protected System.Web.UI.WebControls.Label lblResolution;
        protected System.Web.UI.WebControls.ImageButton imgSpellResolution;
        protected Telerik.Web.UI.RadPageView uxPageView_Information;
        protected System.Web.UI.WebControls.Label lblCause;
        protected System.Web.UI.HtmlControls.HtmlImage imgCauseSpell;
        protected Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor uxTextBoxCause;
        protected System.Web.UI.WebControls.Label lblSteps;
        protected System.Web.UI.HtmlControls.HtmlImage imgStepsSpell;
        protected Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor uxTextBoxSteps;
        protected System.Web.UI.WebControls.Label lblErrorMessage;
        protected System.Web.UI.HtmlControls.HtmlImage imgErrSpell;
        protected Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor uxTextBoxErrorMessage;
        protected System.Web.UI.WebControls.Label lblURLs;
        protected System.Web.UI.HtmlControls.HtmlImage Img1;
        protected Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor uxTextBoxURLs;
        protected Telerik.Web.UI.RadPageView uxPageView_History;
        protected System.Web.UI.UpdatePanel updateHistory;
        protected Telerik.Web.UI.RadPageView uxPageView_Feedback;
        protected System.Web.UI.WebControls.Label uxLabel_UsefulnessTracking;
        protected System.Web.UI.UpdatePanel updatePanel_Feedback;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_Expand;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_AddFeedback;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_ManageFeedback;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_DeleteFeedback;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_Finish;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_Rated;
        protected System.Web.UI.WebControls.Label uxLabel_Average;
        protected System.Web.UI.WebControls.Label uxLabel_Total;
        protected System.Web.UI.WebControls.Label uxLabel_Votes;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_Unrated;
        protected System.Web.UI.WebControls.PlaceHolder uxPanel_Feedback;
        protected System.Web.UI.WebControls.Label uxLabel_Feedback;
        protected System.Web.UI.WebControls.ImageButton uxImageButton_FeedBackSpellCheck;
        protected Telerik.Web.UI.RadSpell uxRadSpell_FeedBack;
        protected AjaxControlToolkit.Rating uxRating_Kbase;
        protected System.Web.UI.WebControls.Label uxLabel_Rating;
        protected System.Web.UI.WebControls.TextBox uxTextBox_Feedback;
        protected System.Web.UI.WebControls.Button uxButton_AddFeedback;
        protected System.Web.UI.WebControls.Button uxButton_CancelFeedback;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_GridFrame;
        protected Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_FeedBack;
        protected Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_ManageFeedBack;
        protected System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_FeedBack;
        protected System.Web.UI.WebControls.Button uxButton_RefreshRating;
        protected Telerik.Web.UI.RadPageView uxPageView_Attachments;
        protected System.Web.UI.HtmlControls.HtmlGenericControl ifraAttachments;
        protected Telerik.Web.UI.RadPageView uxPageView_CustomFields;
        protected System.Web.UI.UpdatePanel updatePanel_CustomFields;
        protected Fenvolia.cSupport.Web.UI.Common.UserControls.CustomFields customFields;
        protected System.Web.UI.HtmlControls.HtmlInputSubmit btnSubmit;
        protected System.Web.UI.WebControls.Button uxButton_Delete;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtHiddenDescription;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtHiddenResolution;
        /// <summary>
        /// Carries the author's identifier between requests; HandlePostBack reads it with
        /// GetIntFieldValue, so an empty or non-numeric value becomes author 0.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtAuthorID;
        /// <summary>
        /// Carries the entry identifier across postbacks and is the only source CurrentEntry uses
        /// on a postback; a value of 0 means the entry has not been saved yet.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtID;
        /// <summary>
        /// Set to "true" when a new entry is first shown, after a save and after feedback is added;
        /// the server code here only writes it.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtPageUpdated;
        /// <summary>
        /// The "Save and Close" menu script sets this to "true" before submitting, and
        /// btnSubmit_Click checks it to emit window.close() after saving.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtSaveAndClose;
        /// <summary>
        /// Holds the created date as text so that HandlePostBack can parse it back for a new entry,
        /// which has no stored date yet; DateTime.ToString and DateTime.Parse both use the current
        /// culture, so the round trip depends on the culture staying the same between requests.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden createdDateValue;
        #endregion

        #region Properties
        /// <summary>
        /// Set by InitMenus to the menu bar's client ID and passed to every menu item built
        /// afterwards.
        /// </summary>
        public string MenuClientID { get; set; }
        /// <summary>
        /// Scratch value that each Init*Menu method overwrites with its top-level caption before
        /// adding items under it.
        /// </summary>
        public string CurrentMenuName { get; set; }

        /// <summary>
        /// Per-request cache for CurrentEntry; a new page instance is created for each request, so
        /// the entry is loaded at most once per request unless the setter replaces it.
        /// </summary>
        private KnowledgeEntry _entry;

        /// <summary>
        /// Every other member reaches the entry through this property, so the first access in a
        /// request performs the load, or the redirect, described below.
        /// </summary>
        public KnowledgeEntry CurrentEntry
        {
            get
            {
                // The licence check runs on every access, before the cache is consulted;
                // Response.Redirect with endResponse true stops the request, so an
                // asset-management-only installation never gets an entry.
                if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.License.IsAssetManagementOnly)
                    Response.Redirect("~/ErrorPages/CustomError.aspx?Error=Disabled&Title=Knowledge", true);

                if (this._entry == null)
                {
                    try
                    {
                        // Declares which related data the service loads together with the entry:
                        // the author's display name and approver flag, the feedback fields shown
                        // in the grids, and the category and its parent with their access groups
                        // for the access check in InitExistingEntry.
                        KnowledgeEntryLoadSpan span = new KnowledgeEntryLoadSpan(true) 
                        { 
                            Author = { DisplayName = { Load = true }, IsKnowledgeApprover = { Load = true } }, 
                            Feedback = 
                            { 
                                CreatedDate = 
                                { 
                                    Load = true 
                                }, 
                                Entry = 
                                { 
                                    Load = true 
                                }, 
                                Rating = 
                                { 
                                    Load = true 
                                }, 
                                Author = 
                                { 
                                    Load = true 
                                }, 
                                KnowledgeEntry = 
                                { 
                                    Load = true 
                                } 
                            }, 
                            Category = 
                            { 
                                CallScript = 
                                { 
                                    Load = true 
                                }, 
                                Entry = 
                                { 
                                    Load = true 
                                }, 
                                GroupsWithAccess = 
                                { 
                                    Load = true, 
                                    GroupType = 
                                    { 
                                        Load = true 
                                    } 
                                }, 
                                Parent = 
                                { 
                                    GroupsWithAccess = 
                                    { 
                                        Load = true, 
                                        GroupType = 
                                        { 
                                            Load = true 
                                        } 
                                    } 
                                } 
                            }
                        };


                        // On a postback the hidden field is used instead of the query string, so
                        // an entry that was new when the page opened is reloaded by its saved
                        // identifier once btnSubmit_Click has written that identifier back.
                        if (this.IsPostBack)
                        {
                            // Int32.Parse throws on an empty or non-numeric value; the catch below
                            // turns that into the "entry not found" redirect.
                            int id = Int32.Parse(this.txtID.Value);
                            //Even though this a postback, might be the case we have a new entry the user is trying to save
                            if (id == 0)
                            {
                                this._entry = new KnowledgeEntry(id, span);
                            }
                            else
                                this._entry = KnowledgeEntryService.Get(id, span);
                        }
                        else if (Request.QueryString["id"] != null)
                        {
                            // ASP.NET query string lookups ignore case, so the "id" check and the
                            // "ID" read refer to the same parameter; a non-numeric value throws
                            // and is handled by the catch.
                            this._entry = KnowledgeEntryService.Get(Int32.Parse(Request.QueryString["ID"]), span);
                        }
                        else
                            this._entry = new KnowledgeEntry(0, span);

                        // Writes the resolved identifier back to the hidden field so the next
                        // postback finds the same entry; a new entry writes 0.
                        this.txtID.Value = this._entry.Identifier.ToString();
                    }
                    catch (Exception exp)
                    {
                        // Any failure above, whether a parse error or a service error, is wrapped
                        // so the log keeps the original exception as the inner exception.
                        FenvoliaException fenvoliaExp = new FenvoliaException("Unable to get the specified Knowledge Entry", exp);
                        fenvoliaExp.AdditionalInformation.Add("IsPostBack", Page.IsPostBack.ToString());
                        // Logs the identifier from whichever source this request used, the hidden
                        // field on postbacks and the query string otherwise, so the log shows the
                        // value that failed.
                        if (Page.IsPostBack)
                        {
                            fenvoliaExp.AdditionalInformation.Add("Knowledge Entry Identifier", txtID.Value);
                        }
                        else
                        {
                            fenvoliaExp.AdditionalInformation.Add("Knowledge Entry Identifier", Request.QueryString["ID"]);
                        }
                        ExceptionManager.Publish(fenvoliaExp);

                        // Ends the request; the return below is reached only when the entry was
                        // loaded or created.
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);

                    }

                }

                return this._entry;
            }

            set
            {
                this._entry = value;
                if (this._entry != null)
                {
                    // Keeps the hidden identifier in step with a replaced entity; assigning null
                    // leaves the hidden field as it was.
                    txtID.Value = this._entry.Identifier.ToString();
                }
            }
        }

        //Non-approvers may not edit an approved entry
        private bool ReadOnlyEntry
        {
            // Evaluated on every access, and it reads CurrentEntry, so the first use can trigger
            // the lazy load; knowledge approvers are never read-only.
            get
            {
                if (!Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.IsKnowledgeApprover)
                {
                    KnowledgeApprovalStatusTypes status = CurrentEntry.ApprovalStatus;
                    // Read-only status depends only on the current approval status and whether the
                    // representative is an approver, not on who wrote the entry.
                    if (status.ToString() == "Approved External" || CurrentEntry.ApprovalStatus.ToString() == "Approved Internal")
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        private bool RestrictedEntry
        {
            // True when the representative is neither an approver nor the author and the entry is
            // not in one of the two approved states checked here; this is the reverse of the
            // status test in ReadOnlyEntry, with an authorship exemption added.
            get
            {
                if (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.IsKnowledgeApprover == false && CurrentEntry.Author.Identifier != Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier)
                {
                    KnowledgeApprovalStatusTypes status = CurrentEntry.ApprovalStatus;
                    if (status.ToString() != "Approved External" && CurrentEntry.ApprovalStatus.ToString() != "Approved Internal")
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        #endregion

        #region Page Events

        protected void Page_Load(object sender, EventArgs e)
        {
            // The history viewer is set up before the branch because the first-load path and the
            // later event handlers (save, feedback add, edit and delete) all reload it; this is
            // also the first CurrentEntry access in the request.
            this.uxHistoryViewer.EntityIdentifier = this.CurrentEntry.Identifier;
            this.uxHistoryViewer.HistoryType = Fenvolia.cSupport.Enums.HistoryTypes.AuditHistory;
            this.uxHistoryViewer.EntityType = Fenvolia.cSupport.Enums.SupportedHistoryEntities.KnowledgeEntry;

            if (this.Page.IsPostBack)
            {
                // ASP.NET raises postback events such as the submit click after Page_Load, so this
                // copy of the form into the entity must happen here for those handlers to save the
                // edited values.
                this.HandlePostBack();
            }
            else
            {
                this.HandleLoad();
                // A new entry has no audit history yet, so the history is loaded only for saved
                // entries.
                if (!this.CurrentEntry.IsNew)
                {
                    this.uxHistoryViewer.LoadHistory();
                }
            }

            // Shows the decline-reason area whenever the selected status value equals the Declined
            // value, whether it was restored from a postback or chosen by SelectStatus.
            if (this.ddlStatus.SelectedItem.Value == KnowledgeApprovalStatusTypes.Declined.ToString())
            {
                this.divDecline.Style.Add("display", "inline");
            }

            // Runs on every request after either branch; btnSubmit_Click runs it again after
            // saving because the menus and custom fields depend on the entry's identifier and
            // status.
            this.FinilizeUI();
        }

        private void HandlePostBack()
        {
            // The category is replaced by a new Category that carries only the identifier chosen
            // in the selector, not a loaded category.
            this.CurrentEntry.Category = new Category(this.uxCategorySelect.CategoryID);
            this.CurrentEntry.Problem = this.txtDescription.Html.Trim();
            this.CurrentEntry.Resolution = this.txtResolution.Html.Trim();
            // The author always comes from the hidden field written on the first load, not from
            // the current representative.
            this.CurrentEntry.Author = new SupportRepresentative(this.GetIntFieldValue(this.txtAuthorID));
            // Only a new entry takes its created date from the round-tripped text; an existing
            // entry keeps the date loaded from the service. DateTime.Parse throws if the field is
            // empty.
            if (this.CurrentEntry.IsNew)
                this.CurrentEntry.CreatedDate = DateTime.Parse(this.createdDateValue.Value);
            this.CurrentEntry.Number = this.txtEntryNumber.Text;
            this.CurrentEntry.Source = this.txtSource.Text;
            this.CurrentEntry.Cause = this.uxTextBoxCause.Html.Trim();
            this.CurrentEntry.ErrorMessage = this.uxTextBoxErrorMessage.Html.Trim();
            this.CurrentEntry.SolutionSteps = this.uxTextBoxSteps.Html.Trim();
            this.CurrentEntry.WebLink = this.uxTextBoxURLs.Html.Trim();
            this.CurrentEntry.DeclineComment = this.txtReason.Text;
            // The selected option's value is parsed as an integer and cast to the status enum.
            this.CurrentEntry.ApprovalStatus = (KnowledgeApprovalStatusTypes)int.Parse(this.ddlStatus.SelectedItem.Value);

            //This case will create knowledge Approve/decline option if user role is knowledge Approver
            if (this.ddlStatus.Items.FindByValue(KnowledgeApprovalStatusTypes.Declined.ToString()) == null
                && Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.IsKnowledgeApprover)
            {
                // UpdateStatusOptions leaves Declined out for new entries; for an approver the
                // option is added on postback so it can be chosen once the page has been posted.
                this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem("Declined", KnowledgeApprovalStatusTypes.Declined.ToString()));
            }
        }

        private void HandleLoad()
        {
            string durlString = string.Empty;
            // New entries get generated defaults, while existing entries have their stored values
            // pushed into the controls.
            if (this.CurrentEntry.IsNew)
            {
                this.InitNewEntry();
                this.txtPageUpdated.Value = "true";
            }
            else
            {
                // Returns either an empty string or a query string suffix that marks the
                // attachments frame as read-only.
                durlString = this.InitExistingEntry();

                if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Knowledge.UseUsefulness)
                {
                    // The unload hook is registered only for existing entries and only when
                    // usefulness tracking is switched on.
                    System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "unload JS", @"$(window).unload(preventClose);", true);
                }

            }

            this.UpdateUIFromConfig();
            // InitNewEntry has already set the number for a new entry, so the frame always gets a
            // number. For example, number "123" with no read-only flag gives
            // "Attachments.aspx?KBNumber=123", and with the flag gives
            // "Attachments.aspx?KBNumber=123&ReadOnly=True".
            string src = "Attachments.aspx?KBNumber=" + this.CurrentEntry.Number.ToString() + durlString;
            ifraAttachments.Attributes["src"] = src;
        }

        private void InitNewEntry()
        {
            this.CurrentEntry.CreatedDate = System.DateTime.Now;
            this.txtCreated.Text = DateFormatter.FormatDate(this.CurrentEntry.CreatedDate);
            // The exact date string is stored so that the postback after this one parses back the
            // same moment in HandlePostBack.
            this.createdDateValue.Value = this.CurrentEntry.CreatedDate.ToString();

            // The number is generated on the first display, before any save, because the
            // attachments frame and the number box need it right away.
            this.CurrentEntry.Number = UniqueNumberGenerator.GetUniqueNumber();
            this.txtEntryNumber.Text = this.CurrentEntry.Number;

            this.CurrentEntry.Source = "Direct Entry";
            this.txtSource.Text = this.CurrentEntry.Source;

            // The author is the current representative, identified only by identifier; txtAuthorID
            // carries it to HandlePostBack on later requests.
            this.CurrentEntry.Author = new SupportRepresentative(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
            this.txtAuthorID.Value = CurrentEntry.Author.Identifier.ToString();
            this.txtAuthor.Text = CurrentEntry.Author.DisplayName;

            // Builds the status list with the rules for new entries, which leave out Declined.
            this.UpdateStatusOptions();
            this.LoadUsefulness(true);


            // A new entry has no votes, feedback or history, so the rated view, the feedback links
            // and the history tab are hidden; tab index 2 depends on the tab order in the page
            // markup.
            this.uxDiv_Unrated.Visible = true;
            this.uxDiv_Rated.Visible = false;
            this.uxLinkButton_AddFeedback.Visible = false;
            this.uxLinkButton_Expand.Visible = false;
            this.uxRadTabStrip.Tabs[2].Visible = false;
            this.uxPageView_History.Visible = false;
        }

        private string InitExistingEntry()
        {
            string durlString = string.Empty;
            this.txtAuthorID.Value = this.CurrentEntry.Author.Identifier.ToString();
            this.txtAuthor.Text = this.CurrentEntry.Author.DisplayName.ToString();
            // The hidden copies below hold the editor HTML exactly as it was loaded, before any
            // user edits.
            this.txtDescription.Html = this.CurrentEntry.Problem.ToString();
            this.txtResolution.Html = this.CurrentEntry.Resolution.ToString();
            this.txtHiddenDescription.Value = this.txtDescription.Html;
            this.txtHiddenResolution.Value = this.txtResolution.Html;

            this.txtEntryNumber.Text = this.CurrentEntry.Number.ToString();
            this.txtSource.Text = this.CurrentEntry.Source.ToString();
            this.uxTextBoxCause.Html = this.CurrentEntry.Cause.ToString();
            this.uxTextBoxSteps.Html = this.CurrentEntry.SolutionSteps.ToString();
            this.uxTextBoxErrorMessage.Html = this.CurrentEntry.ErrorMessage.ToString();
            this.uxTextBoxURLs.Html = this.CurrentEntry.WebLink.ToString();
            this.txtReason.Text = this.CurrentEntry.DeclineComment.ToString();
            this.txtCreated.Text = DateFormatter.FormatDate(this.CurrentEntry.CreatedDate);
            this.createdDateValue.Value = this.CurrentEntry.CreatedDate.ToString();

            this.uxLinkButton_Expand.Visible = true;
            // Opens the feedback dialog for this entry's identifier; "return false" stops the link
            // button from posting back.
            this.uxLinkButton_Expand.OnClientClick = String.Format("cSupport.openWindow('./dialogs/Feedback.aspx?Id={0}', '795', '558', 'Feedback', false, false, false, false, false, false, false); return false;", CurrentEntry.Identifier.ToString());

            // SelectStatus rebuilds the options with UpdateStatusOptions before selecting, so the
            // list matches this representative and this entry's status.
            this.SelectStatus();
            this.LoadUsefulness(false);
            this.UpdateRating();

            // Only knowledge approvers may switch to the feedback management grid, where feedback
            // can be edited and deleted.
            this.uxLinkButton_ManageFeedback.Visible = Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.IsKnowledgeApprover;


            // When categories are enabled, a representative whose groups cannot access the entry's
            // category is redirected away, unless that representative wrote the entry.
            if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Categories.Enabled && !CategoryService.CanGroupsAccessCategory(this.CurrentEntry.Category, Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Groups, Fenvolia.cSupport.Entities.GroupTypes.SupportRepresentative))
            {
                if (this.CurrentEntry.Author.Identifier != Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier)
                {
                    this.DenyCategoryAccess();
                }
            }

            // A read-only entry disables editing here and passes the read-only flag to the
            // attachments frame through the returned suffix.
            if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Knowledge.UseApproval && ReadOnlyEntry)
            {
                this.setReadOnly();
                durlString = "&ReadOnly=True";
            }

            return durlString;
        }

        private void SelectStatus()
        {
            this.UpdateStatusOptions();
            // Looks up the option whose value is the integer form of the current status; if none
            // matches, the list keeps its default selection, which is the first option after a
            // rebuild.
            var item = this.ddlStatus.Items.FindByValue(((int)this.CurrentEntry.ApprovalStatus).ToString());
            if (item != null)
            {
                item.Selected = true;
            }
        }

        /// <summary>
        /// Clears and refills the status list. Without approval, everyone gets the same three
        /// options. With approval, approvers get every state, with Declined only for saved entries,
        /// while other representatives get In Progress and Pending Approval plus the option for the
        /// entry's current status when that status is one of those listed in the switch.
        /// </summary>
        private void UpdateStatusOptions()
        {
            this.ddlStatus.Items.Clear();

            if (!Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Knowledge.UseApproval)
            {
                this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem("In Progress", KnowledgeApprovalStatusTypes.InProgress.ToString()));
                this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem("Approved External", KnowledgeApprovalStatusTypes.ApprovedExternal.ToString()));
                this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem("Approved Internal", KnowledgeApprovalStatusTypes.ApprovedInternal.ToString()));
            }
            else
            {
                this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem("In Progress", KnowledgeApprovalStatusTypes.InProgress.ToString()));
                this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem("Pending Approval", KnowledgeApprovalStatusTypes.PendingApproval.ToString()));

                if (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.IsKnowledgeApprover)
                {
                    this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem("Approved External", KnowledgeApprovalStatusTypes.ApprovedExternal.ToString()));
                    this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem("Approved Internal", KnowledgeApprovalStatusTypes.ApprovedInternal.ToString()));

                    if (!this.CurrentEntry.IsNew)
                    {
                        this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem("Declined", KnowledgeApprovalStatusTypes.Declined.ToString()));
                    }
                }
                else
                {
                    KnowledgeApprovalStatusTypes status = CurrentEntry.ApprovalStatus;
                    // For a non-approver, the current approved or declined status is added only as
                    // itself, so it stays selectable without offering the other states a
                    // non-approver may not set.
                    switch (status.ToString())
                    {
                        case "Approved External":
                            this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem("Approved External", KnowledgeApprovalStatusTypes.ApprovedExternal.ToString()));
                            break;
                        case "Approved Internal":
                            {
                                this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem("Approved Internal", KnowledgeApprovalStatusTypes.ApprovedInternal.ToString()));
                                break;
                            }
                        case "Declined":
                            {
                                this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem("Declined", KnowledgeApprovalStatusTypes.Declined.ToString()));
                                break;
                            }
                    }
                }
            }

        }

        private void UpdateUIFromConfig()
        {
            var incidentConfig = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident;
            var knowledgeConfig = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Knowledge;

            // Category selection follows the incident category setting; the knowledge page has no
            // separate switch for it.
            if (incidentConfig.Categories.Enabled)
            {
                this.uxCategorySelect.Visible = true;
            }
            else
            {
                this.uxCategorySelect.Visible = false;
            }

            //handle Feedback and usefulness tabs
            if (!knowledgeConfig.UseFeedback && !knowledgeConfig.UseUsefulness)
            {
                this.uxRadTabStrip.Tabs[3].Visible = this.uxPageView_Feedback.Visible = false;
                this.uxRadTabStrip.Tabs[4].AccessKey = "4";
            }
            else if (!knowledgeConfig.UseFeedback && knowledgeConfig.UseUsefulness)
            {
                // With usefulness on and feedback off, the tab stays visible for the usefulness
                // figures, but the feedback panel inside it is hidden.
                this.updatePanel_Feedback.Visible = false;
            }
        }

        private void setReadOnly()
        {
            // Plain text boxes are made read-only and greyed, the rich editors are disabled, and
            // their spell-check icons are hidden because there is nothing to check.
            var backgroundColor = "#f1f1f1";
            // This is paired with the Save items and the Categorize item, which InitSelectionMenu
            // and InitKnowledgeMenu leave out under the same condition.
            this.ddlStatus.Enabled = false;

            this.txtSource.ReadOnly = true;
            this.txtSource.Style.Add("background-color", backgroundColor);

            this.txtReason.ReadOnly = true;
            this.txtReason.Style.Add("background-color", backgroundColor);

            this.lblDescription.Text = "Description:";
            this.imgSpellDescription.Visible = false;
            this.txtDescription.Enabled = false;
            
            this.lblResolution.Text = "Resolution:";
            this.imgSpellResolution.Visible = false;
            this.txtResolution.Enabled = false;

            this.lblCause.Text = "Causes:";
            this.imgCauseSpell.Visible = false;
            this.uxTextBoxCause.Enabled = false;

            this.lblSteps.Text = "Steps:";
            this.imgStepsSpell.Visible = false;
            this.uxTextBoxSteps.Enabled = false;

            this.lblErrorMessage.Text = "Error Messages:";
            this.imgErrSpell.Visible = false;
            this.uxTextBoxErrorMessage.Enabled = false;

            this.uxTextBoxURLs.Enabled = false;

        }

        #endregion

        #region Routines

        private void InitMenus()
        {
            // The client ID is captured first because every menu item constructor below receives
            // it. The menu is cleared and rebuilt on every request, and the call order fixes the
            // top-level order: Selection first, which InitSelectionMenu reaches as Items[0].
            this.MenuClientID = this.menuBar.ClientID;
            this.menuBar.Items.Clear();

            this.InitSelectionMenu();
            this.InitNewMenu();
            this.InitKnowledgeMenu();
        }

        private void InitSelectionMenu()
        {
            this.CurrentMenuName = "Selection";
            this.menuBar.Items.Add(new Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuItem(this.CurrentMenuName));

            // Save items appear when approval is off or the entry is editable; this matches the
            // condition under which InitExistingEntry calls setReadOnly.
            if (!Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Knowledge.UseApproval || !this.ReadOnlyEntry)
            {
                this.menuBar.Items[0].Items.Add(new Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuItem("Save", "javascript:handleSubmit();", this.CurrentMenuName, this.MenuClientID));
                // Sets the hidden flag through jQuery before submitting, so btnSubmit_Click knows
                // to close the window after saving.
                this.menuBar.Items[0].Items.Add(new Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuItem("Save and Close", "javascript:$('#txtSaveAndClose').val('true'); handleSubmit();", this.CurrentMenuName, this.MenuClientID));
                this.uxToolbar_Save.Visible = true;
                this.uxToolbar_SaveAndClose.Visible = true;
            }

            // IsPostBack makes this true on every postback, so Delete and Print are missing only
            // on the first display of a new entry; Delete is offered only to approvers.
            if (this.IsPostBack || !this.CurrentEntry.IsNew)
            {
                if (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.IsKnowledgeApprover)
                {
                    this.menuBar.Items[0].Items.Add(new Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuItem("Delete", "javascript:WorkItem.doDelete();", this.CurrentMenuName, this.MenuClientID));
                }
                this.menuBar.Items[0].Items.Add(new Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuItem("Print...", "javascript:cSupport.openPrintWindow();", this.CurrentMenuName, this.MenuClientID));
                this.uxToolbar_Print.Visible = true;
            }


            // The separator is added only when some item precedes it, so "Close Window" is never
            // placed under a leading separator.
            if (this.menuBar.Items[0].Items.Count > 0)
            {
                this.menuBar.Items[0].Items.Add(new Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuSeparatorItem());
            }

            this.menuBar.Items[0].Items.Add(new Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuItem("Close Window", "javascript:cSupport.doCloseWindow();", this.CurrentMenuName, this.MenuClientID));
        }

        private void InitNewMenu()
        {
            this.CurrentMenuName = "New";
            Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuItem menuItem = new Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuItem(this.CurrentMenuName);
            menuItem.Items.Add(new Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuItem("Knowledge Entry...", "javascript:cSupport.openWindow('knowledgeentry.aspx', '795', '558');", this.CurrentMenuName, this.MenuClientID));
            this.uxToolbar_NewKnowledgeEntry.Visible = true;
            this.uxToolbar_Separator.Visible = true;

            // The incident item needs the Incident_Create_New role. It passes the current
            // identifier, which is 0 for an unsaved entry, and asks for confirmation because only
            // saved data carries over.
            if (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Incident_Create_New))
            {
                menuItem.Items.Add(new Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuItem("Incident...", string.Format("javascript:if (confirm('Only saved data will transfer to incident. OK to continue?')) window.open('../Incident/Default.aspx?KbaseID={0}');", this.CurrentEntry.Identifier), this.CurrentMenuName, this.MenuClientID));
                this.uxToolbar_NewIncident.Visible = true;
                this.uxToolbar_Separator.Visible = true;
            }

            this.menuBar.Items.Add(menuItem);
        }

        private void InitKnowledgeMenu()
        {
            this.CurrentMenuName = "Knowledge";
            Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuItem menuItem = new Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuItem(this.CurrentMenuName);

            // Categorize needs both enabled categories and an editable entry. The Capture Solution
            // item below is always added, but disabled.
            if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Categories.Enabled)
            {
                if (!Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Knowledge.UseApproval || !this.ReadOnlyEntry)
                {
                    menuItem.Items.Add(new Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuItem("Categorize...", "javascript:CategorySelect.ShowTreeView();", this.CurrentMenuName, this.MenuClientID));
                    menuItem.Items.Add(new Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuSeparatorItem());
                    this.uxToolbar_Categorize.Visible = true;
                    this.uxToolbar_Separator.Visible = true;
                }
            }
            Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuItem captureSolution = new Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuItem("Capture Solution", "javascript:captureSolution();", this.CurrentMenuName, this.MenuClientID);
            captureSolution.Enabled = false;
            menuItem.Items.Add(captureSolution);

            this.menuBar.Items.Add(menuItem);
        }

        private void LoadCategoryFieldValue()
        {
            // Runs after HandlePostBack has replaced the category with the selector's own choice,
            // so on postbacks this writes the same identifier back into the selector.
            this.uxCategorySelect.CategoryID = this.CurrentEntry.Category.Identifier;
        }

        private void DenyPermission()
        {
            // Redirects with endResponse true, so nothing after the call runs.
            Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
        }

        private void DenyCategoryAccess()
        {
            Response.Redirect("~/ErrorPages/CustomError.aspx?Error=UnauthorizedCategoryAccess", true);
        }

        #endregion

        #region Events

        /// <summary>
        /// Wired in InitializeComponent. It runs after Page_Load, so CurrentEntry already holds the
        /// posted form values and the menus and custom fields were built from the state before the
        /// save.
        /// </summary>
        private void btnSubmit_Click(object Source, EventArgs e)
        {
            // Everything below reads CurrentEntry.Identifier after this call, so for a new entry
            // it relies on the identifier the save leaves on the entity.
            KnowledgeEntryService.Save(this.CurrentEntry);
            this.txtPageUpdated.Value = "true";

            // Custom field values are stored under the entry's identifier, so they are submitted
            // only after the entry itself has been saved.
            this.customFields.SubmitCustField(this.CurrentEntry.Identifier.ToString(), CustomCollectionType.KNOWLEDGE_ENTRY, this.CurrentEntry.Identifier);
            this.txtID.Value = this.CurrentEntry.Identifier.ToString();
            // The status list is rebuilt because the save may change IsNew, which adds Declined
            // for approvers.
            this.SelectStatus();

            this.uxHistoryViewer.EntityIdentifier = this.CurrentEntry.Identifier;
            this.uxHistoryViewer.LoadHistory();
            // History tab index 2 is shown again now that the entry exists; InitNewEntry hid it
            // for new entries.
            this.uxRadTabStrip.Tabs[2].Visible = true;
            this.uxPageView_History.Visible = true;

            // Builds the tabs, custom fields and menus again because Page_Load built them before
            // the save, when a new entry still had identifier 0.
            this.FinilizeUI();
            this.uxLinkButton_Expand.Visible = true;
            this.uxLinkButton_Expand.OnClientClick = String.Format("cSupport.openWindow('./dialogs/Feedback.aspx?Id={0}', '795', '558', 'Feedback', false, false, false, false, false, false, false); return false;", CurrentEntry.Identifier.ToString());
            this.uxLinkButton_AddFeedback.Visible = true;
            this.uxLinkButton_ManageFeedback.Visible = Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.IsKnowledgeApprover;

            // The window closes only when the "Save and Close" script set the flag. The script is
            // emitted after the save has succeeded, since an exception in the save would prevent
            // it.
            if (this.txtSaveAndClose.Value == "true")
            {
                this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "closeWindow", "window.close();", true);
            }
        }

        private void FinilizeUI()
        {
            // Tab index 5 is the custom fields tab; its caption comes from configuration, and an
            // empty or null name falls back to "Custom".
            if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Knowledge.UseCustomFields)
            {
                this.uxRadTabStrip.Tabs[5].Text = string.IsNullOrEmpty(Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Knowledge.CustomFieldsTabName)
                                             ? "Custom"
                                             : Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Knowledge.CustomFieldsTabName;
            }
            else
            {
                this.uxRadTabStrip.Tabs[5].Visible = false; ;
                this.uxPageView_CustomFields.Visible = false;
            }

            // Custom fields are loaded first, then the category value and finally the menus;
            // InitMenus reads ReadOnlyEntry and the current identifier, so it needs the entry in
            // its final state for this request.
            this.LoadCustomFields();
            this.LoadCategoryFieldValue();
            this.InitMenus();

        }

        /* Some helpers for process postback data */
        private int GetIDFieldValue(System.Web.UI.HtmlControls.HtmlInputHidden txtIDField)
        {
            if (txtIDField.Value.Equals(""))
            {
                return 0;
            }
            else
            {
                return System.Int32.Parse(txtIDField.Value);
            }
        }

        /// <summary>
        /// Reads text from a TextBox, HtmlInputHidden or HiddenField; any other control leaves the
        /// text null. int.TryParse sets 0 on failure, so "42" gives 42 while "", "abc" or null give
        /// 0, and no exception is thrown.
        /// </summary>
        private int GetIntFieldValue(System.Web.UI.Control txtIntField)
        {
            int fieldValue = 0;
            string t = null;

            if (txtIntField is System.Web.UI.WebControls.TextBox)
            {
                t = (txtIntField as System.Web.UI.WebControls.TextBox).Text;
            }
            else if (txtIntField is System.Web.UI.HtmlControls.HtmlInputHidden)
            {
                t = (txtIntField as System.Web.UI.HtmlControls.HtmlInputHidden).Value;
            }
            else if (txtIntField is System.Web.UI.WebControls.HiddenField)
            {
                t = (txtIntField as System.Web.UI.WebControls.HiddenField).Value;
            }

            int.TryParse(t, out fieldValue);

            return fieldValue;
        }
        #endregion

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // The submit click handler is attached in InitializeComponent before base.OnInit, so
            // it is in place before ASP.NET processes postback data and raises the click.
            base.OnInit(e);
        }

        /// <summary>
        ///        Required method for Designer support - do not modify
        ///        the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnSubmit.ServerClick += new System.EventHandler(this.btnSubmit_Click);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Feedback can be added only after the entry has been saved. Opening the panel resets the
        /// rating and the comment, but if the panel is already open the text already typed is left
        /// alone.
        /// </summary>
        protected void uxLinkButton_AddFeedback_Click(object sender, EventArgs e)
        {
            if (!this.CurrentEntry.IsNew)
            {
                if (this.uxPanel_Feedback.Visible == false)
                {
                    this.uxRating_Kbase.CurrentRating = 0;
                    this.uxTextBox_Feedback.Text = String.Empty;
                    this.uxPanel_Feedback.Visible = true;
                }
            }
            else
            {
                // Registered through ScriptManager so the alert also runs when the click arrives
                // as a partial update-panel postback.
                System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "feedbackRequired", "alert('The Knowledge Entry must be saved before adding feedback.');", true);
            }
        }

        protected void uxLinkButton_DeleteFeedback_Click(object sender, EventArgs e)
        {
            KnowledgeEntryFeedbackCollection tempCollection = new KnowledgeEntryFeedbackCollection();
            // The current feedback is merged into a separate collection. Each selected row is
            // deleted in storage and removed from that copy, and the copy then replaces the
            // entry's feedback.
            tempCollection.Merge(this.CurrentEntry.Feedback);

            foreach (string identifier in this.uxGridView_ManageFeedBack.RowSelector.SelectedValues)
            {
                // Selected values arrive as strings and are parsed to identifiers; the deleted
                // object is built with the feedback load span of the current collection.
                KnowledgeEntryFeedbackService.Delete(new KnowledgeEntryFeedback(int.Parse(identifier), this.CurrentEntry.Feedback.LoadSpan));
                tempCollection.Remove(new KnowledgeEntryFeedback(int.Parse(identifier)));
            }

            // The selection is cleared so the deleted rows are not still marked as selected when
            // the grid is bound again.
            this.uxGridView_ManageFeedBack.RowSelector.ClearSelectedRows(this.uxGridView_ManageFeedBack);

            this.CurrentEntry.Feedback = tempCollection;
            // Rebinding runs the ObjectDataSource again, whose Selecting handler now supplies the
            // reduced collection.
            this.BindVisibleGrid();
            this.UpdateRating();

            this.uxHistoryViewer.EntityIdentifier = this.CurrentEntry.Identifier;
            this.uxHistoryViewer.LoadHistory();

        }

        protected void uxLinkButton_ManageFeedback_Click(object sender, EventArgs e)
        {
            // Manage mode shows Delete and Finish and hides Manage; SwitchGrids must run before
            // BindVisibleGrid, because the binding and the Selecting handler read the grid
            // visibility.
            this.uxLinkButton_DeleteFeedback.Visible = true;
            this.uxLinkButton_Finish.Visible = true;
            this.uxLinkButton_ManageFeedback.Visible = false;
            this.SwitchGrids();
            this.BindVisibleGrid();
        }

        protected void uxLinkButton_Finish_Click(object sender, EventArgs e)
        {
            this.uxLinkButton_DeleteFeedback.Visible = false;
            this.uxLinkButton_Finish.Visible = false;
            this.uxLinkButton_ManageFeedback.Visible = true;
            this.SwitchGrids();
            this.BindVisibleGrid();
        }

        protected void uxButton_AddFeedback_Click(object sender, EventArgs e)
        {
            // A rating of 0 means no rating was given, so either a rating or a comment is
            // required. For example, rating 0 with a comment of only spaces is rejected, while
            // rating 3 with an empty comment is saved with an empty Entry.
            if (this.uxRating_Kbase.CurrentRating == 0 && this.uxTextBox_Feedback.Text.Trim() == string.Empty)
            {
                System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "feedbackRequired", "alert('A comment or rating is required before continuing.');", true);
            }
            else
            {
                KnowledgeEntryFeedback newFeedback = new KnowledgeEntryFeedback();
                newFeedback.Entry = this.uxTextBox_Feedback.Text.Trim();
                newFeedback.Rating = this.uxRating_Kbase.CurrentRating;
                newFeedback.CreatedDate = DateTime.Now;
                newFeedback.SupportRepresentative = new SupportRepresentative(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
                newFeedback.KnowledgeEntry = new KnowledgeEntry(this.CurrentEntry.Identifier);
                // Feedback created on this page is tied to the representative and the entry; the
                // customer is an empty Customer object.
                newFeedback.Customer = new Customer();

                KnowledgeEntryFeedbackService.Save(newFeedback);

                // The saved feedback is also added to the in-memory collection, so the grid bound
                // next shows it without reloading the entry.
                this.CurrentEntry.Feedback.Add(newFeedback);
                this.txtPageUpdated.Value = "true";
                this.BindVisibleGrid();
                this.uxPanel_Feedback.Visible = false;
                this.UpdateRating();

                this.uxHistoryViewer.EntityIdentifier = this.CurrentEntry.Identifier;
                this.uxHistoryViewer.LoadHistory();
            }
        }

        protected void uxButton_CancelFeedback_Click(object sender, EventArgs e)
        {
            this.uxPanel_Feedback.Visible = false;
        }

        protected void uxObjectDataSource_FeedBack_Selecting(object sender, System.Web.UI.WebControls.ObjectDataSourceSelectingEventArgs e)
        {
            // Supplies the in-memory feedback collection; showAll is true exactly when the
            // management grid is visible.
            e.InputParameters.Add("feedback", this.CurrentEntry.Feedback);
            e.InputParameters.Add("showAll", this.uxGridView_ManageFeedBack.Visible);
        }

        /// <summary>
        /// Called by the ObjectDataSource with the collection and flag from the Selecting handler.
        /// An empty or null sort expression skips sorting; otherwise Sort is called on the
        /// collection that was passed in.
        /// </summary>
        public static KnowledgeEntryFeedbackCollection Select(KnowledgeEntryFeedbackCollection feedback, string sortExpression, bool showAll)
        {
            if (sortExpression != null && sortExpression != string.Empty)
            {
                feedback.Sort(sortExpression);
            }

            // The management grid receives every item. The normal grid receives only feedback with
            // a non-empty comment, so a rating-only item (Entry "") appears only when managing.
            if (showAll)
            {
                return feedback;
            }
            else
            {
                KnowledgeEntryFeedbackCollection validFeedback = new KnowledgeEntryFeedbackCollection();
                foreach (Fenvolia.cSupport.Entities.KnowledgeEntryFeedback feed in feedback)
                {
                    if (feed.Entry != string.Empty)
                    {
                        validFeedback.Add(feed);
                    }
                }
                return validFeedback;
            }
        }

        public static void Update(int Identifier, string Entry)
        {

        }

        /// <summary>
        /// Finds the edited feedback by its Identifier key and saves the new comment. A null new
        /// value, or a key that matches no item, saves nothing, but the history is reloaded either
        /// way.
        /// </summary>
        protected void uxGridView_ManageFeedBack_RowUpdating(object sender, System.Web.UI.WebControls.GridViewUpdateEventArgs e)
        {
            foreach (Fenvolia.cSupport.Entities.KnowledgeEntryFeedback feed in this.CurrentEntry.Feedback)
            {
                if (feed.Identifier == int.Parse(e.Keys["Identifier"].ToString()))
                {
                    if (e.NewValues["Entry"] == null)
                        break;
                    feed.Entry = e.NewValues["Entry"].ToString();
                    KnowledgeEntryFeedbackService.Save(feed);
                    break;
                }
            }
            this.uxHistoryViewer.EntityIdentifier = this.CurrentEntry.Identifier;
            this.uxHistoryViewer.LoadHistory();
        }

        protected void uxButton_RefreshRating_Click(object sender, EventArgs e)
        {
            this.UpdateRating();
            this.BindVisibleGrid();
        }

        private void UpdateRating()
        {
            // Zero votes shows the unrated view. Otherwise the count and average are shown; for
            // example, 3 votes with an average of 3.6667 display "3", "votes" and "3.67", while
            // exactly 1 vote uses the singular "vote".
            if (this.CurrentEntry.TotalVotes == 0)
            {
                this.uxDiv_Unrated.Visible = true;
                this.uxDiv_Rated.Visible = false;
            }
            else
            {
                this.uxDiv_Unrated.Visible = false;
                this.uxDiv_Rated.Visible = true;

                if (this.CurrentEntry.TotalVotes == 1)
                {
                    this.uxLabel_Votes.Text = "vote";
                }
                else
                {
                    this.uxLabel_Votes.Text = "votes";
                }

                this.uxLabel_Total.Text = this.CurrentEntry.TotalVotes.ToString();
                // The "N2" format rounds to two decimals and adds group separators for the current
                // culture.
                this.uxLabel_Average.Text = this.CurrentEntry.AverageRating.ToString("N2");
            }
        }

        private void LoadUsefulness(bool isNewEntry)
        {
            // The usefulness area's visibility follows the configuration. A new entry, or one with
            // no usefulness votes, keeps the percentage hidden and the "unrated" label showing.
            this.uxDiv_Usefulness.Visible = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Knowledge.UseUsefulness;


            if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Knowledge.UseUsefulness)
            {
                if (isNewEntry)
                {
                    this.uxLiteral_UsefulnessRawPercentage.Visible = false;
                }
                else
                {
                    if (this.CurrentEntry.UsefulnessTotalVotes < 1)
                    {
                        this.uxLiteral_UsefulnessRawPercentage.Visible = false;
                    }
                    else
                    {
                        this.uxLabel_UsefulnessUnrated.Visible = false;

                        // The "0.##" format drops trailing zeros, so an average of 50 prints "50"
                        // and 66.666 prints "66.67"; with 2 positive votes out of 3 the sentence
                        // ends "(2 out of 3).".
                        this.uxLiteral_UsefulnessRawPercentage.Text =
                        String.Format(
                             " {0}% of users found this knowledge entry helpful ({1} out of {2}).",
                             this.CurrentEntry.UsefulnessAverageRating.ToString("0.##"),
                             this.CurrentEntry.UsefulnessPositiveVotes.ToString(),
                             this.CurrentEntry.UsefulnessTotalVotes.ToString());
                    }
                }
            }
        }

        private void SwitchGrids()
        {
            // The first grid is flipped and the second is set to the opposite of its new state, so
            // exactly one grid is visible afterwards whatever the second grid's state was before;
            // for example, if both were visible, the normal grid is hidden and the management grid
            // stays shown.
            this.uxGridView_FeedBack.Visible = !this.uxGridView_FeedBack.Visible;
            this.uxGridView_ManageFeedBack.Visible = !this.uxGridView_FeedBack.Visible;
        }

        private void BindVisibleGrid()
        {
            // Only the visible grid is bound, which runs the ObjectDataSource with showAll
            // matching the grid being shown.
            if (this.uxGridView_FeedBack.Visible)
            {
                this.uxGridView_FeedBack.DataBind();
            }
            else
            {
                this.uxGridView_ManageFeedBack.DataBind();
            }
        }

        private void LoadCustomFields()
        {
            this.customFields.ClearCustomFields();
            // Custom fields are read-only only for an existing entry that ReadOnlyEntry marks as
            // read-only; new entries are always editable.
            this.customFields.IsReadOnly = !this.CurrentEntry.IsNew && this.ReadOnlyEntry;
            // The knowledge-entry field collection is always added first, before any category
            // collections.
            this.customFields.AddCustomFields(CustomCollectionType.KNOWLEDGE_ENTRY);

            System.Collections.ArrayList collections = new System.Collections.ArrayList();
            if (!this.CurrentEntry.Category.IsNew)
            {
                Category category = CurrentEntry.Category;

                // Walks up from the entry's category until it reaches a category for which IsNew
                // is true, setting the collection identifier and parent flags in each category's
                // load span before reading them, and keeping every positive collection identifier.
                while (!category.IsNew)
                {
                    category.LoadSpan.CustomFieldCollectionIdentifier.Load = true;
                    category.LoadSpan.Parent.Load = true;

                    if (category.CustomFieldCollectionIdentifier > 0)
                    {
                        collections.Add(category.CustomFieldCollectionIdentifier);
                    }
                    category = category.Parent;
                }
            }
            if (collections.Count > 0)
            {
                // The collected identifiers are added in reverse, so the outermost category comes
                // first and the entry's own category comes last. For example, an entry in C
                // (collection 7), whose parent B has none, under A (collection 3), collects [7, 3]
                // and adds 3 and then 7.
                for (int x = collections.Count - 1; x >= 0; x--)
                {
                    this.customFields.AddCustomFields((int)collections[x]);
                }
            }

            // Values are loaded by the entry identifier; for a new entry this is identifier 0.
            this.customFields.LoadCustomFields(CurrentEntry.Identifier.ToString(), CustomCollectionType.KNOWLEDGE_ENTRY, CurrentEntry.Identifier);

        }


        protected void uxButton_Delete_Click(object Source, EventArgs e)
        {
            // Only a saved entry is deleted; the inline script written to the response then closes
            // the window, and a new entry leaves the page as it is.
            if (!this.CurrentEntry.IsNew)
            {
                KnowledgeEntryService.Delete(this.CurrentEntry);
                Response.Write("<script language=\"JavaScript\">window.close()</script>");
            }
        }
        #endregion

    }
}
