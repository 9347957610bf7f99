/*
 * Collects work-history details for saving a purchase and passes them to its host through the
 * SaveDialogCompleted event. The host calls HandleLoad to reset the inputs, copy purchasing
 * settings into hidden fields, decide whether the line-item row shows, and fill the product and
 * line-item lists. On OK, btnOK_Click either builds SavePurchaseEventArgs at once, or first swaps
 * the dialog to a customer-history panel and returns. In the second case
 * btnCustomerHistoryOK_Click sets CustomerHistoryReviewDialogHandled and re-enters btnOK_Click for
 * the save step. ResetUI restores the first panel and clears the flag, which is kept in ViewState
 * so it survives the postback between the two steps.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using mivaTix.Framework.Web;
using Config = Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Web.UI.PurchasePages.UserControls
{
    /// <summary>
    /// Summary description for SavePurchaseDialog.
    /// </summary>
    public partial class SavePurchase : System.Web.UI.UserControl
    {
        #region CONSTANTS

        /// <summary>
        /// Compared with txtCustStatusUpdateMethod.Value, which HandleLoad fills with the integer
        /// value of IncludeWorkHistoryNotes as text, so a setting whose value is 2 becomes "2" and
        /// selects the review branch.
        /// </summary>
        private string CUST_HISTORY_UPDATE_AUTO = "1";
        private string CUST_HISTORY_UPDATE_WITH_REVIEW = "2";

        #endregion


        #region WEB FORM CONTROLS

        protected Fenvolia.cSupport.Web.UI.WebControls.IncidentStatusDropDownList ddlStatus;
        protected Fenvolia.Web.UI.WebControls.FenvoliaDialog dialogSavePurchase;

        protected System.Web.UI.HtmlControls.HtmlGenericControl divEditorBorder;
        protected System.Web.UI.UpdatePanel uxUpdatePanel_Save;

        protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_HistoryNoteSpellCheck;
        protected Telerik.Web.UI.RadSpell uxRadSpell_HistoryNote;

        protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_CustomerHistoryNoteSpellCheck;
        protected Telerik.Web.UI.RadSpell uxRadSpell_CustomerHistoryNote;

        protected System.Web.UI.HtmlControls.HtmlGenericControl idMainDialogContent;

        protected System.Web.UI.WebControls.Label lblWorkHistory;
        protected System.Web.UI.WebControls.Label lblTimeWorked;

        protected System.Web.UI.WebControls.TextBox txtTimeWorkedHr;
        protected System.Web.UI.WebControls.Label uxLabel_TimeWorkedHr;
        protected System.Web.UI.WebControls.TextBox txtTimeWorkedMin;
        protected System.Web.UI.WebControls.Label uxLabel_TimeWorkedMin;
        
        protected System.Web.UI.HtmlControls.HtmlTableRow idWorkHistoryComment;
        protected System.Web.UI.WebControls.TextBox txtWorkHistoryComment;
        
        protected System.Web.UI.HtmlControls.HtmlTableRow idLineItemAdd;
        protected System.Web.UI.WebControls.DropDownList uxDropDownList_Products;
        protected System.Web.UI.WebControls.Label uxLabel_CurrencySymbol;
        protected System.Web.UI.WebControls.TextBox uxTextBox_Rate;
        protected System.Web.UI.WebControls.DropDownList uxDropDownList_LineItems;
        
        protected System.Web.UI.HtmlControls.HtmlGenericControl idCustomerWorkHistory;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.HtmlControls.HtmlTextArea txtCustomerHistoryComment;

        protected System.Web.UI.HtmlControls.HtmlInputButton btnOK;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnCustomerHistoryOK;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnCancel;
        
        /// <summary>
        /// HandleLoad writes these hidden inputs as strings; of the four, only
        /// txtCustStatusUpdateMethod is read back by this class, in btnOK_Click.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtCustStatusEnabled;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtCustStatusWHUpdateEnabled;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtCustStatusUpdateMethod;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtWorkHistoryTimeRequired;

        #endregion

        #region DEFINED PROPERTIES

        /// <summary>
        /// Backing copy of the flag, used when ViewState holds no entry for it.
        /// </summary>
        private bool _customerHistoryReviewDialogHandled;

        /// <summary>
        /// Indicates if Customer History Dialog has already been handled
        /// </summary>
        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Description("Indicates if Customer History Dialog has already been handled")]
        [System.ComponentModel.Category("Bool")]
        public bool CustomerHistoryReviewDialogHandled
        {
            get
            {
                try
                {
                    // A ViewState entry takes precedence, so the value set before the previous
                    // postback is seen on the second OK step; the field covers the case where
                    // nothing has been stored yet.
                    return ViewState["CustomerHistoryReviewDialogHandled"] == null ? _customerHistoryReviewDialogHandled : (bool)(ViewState["CustomerHistoryReviewDialogHandled"]);
                }
                catch (Exception)
                {
                    // A ViewState entry that is not a bool makes the cast throw, and the field
                    // value is returned instead.
                    return _customerHistoryReviewDialogHandled;
                }
            }
            // The chained assignment stores the same value both in ViewState and in the backing
            // field.
            set { ViewState["CustomerHistoryReviewDialogHandled"] = _customerHistoryReviewDialogHandled = value; }
        }

        private Unit? _Height;
        /// <summary>
        /// The height for ExpandField.
        /// </summary>
        [System.ComponentModel.Description("The height for ExpandField.")]
        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Category("Appearance")]
        public Unit Height
        {
            get
            {
                // ViewState is read only while the cached field is null, so after the first read
                // or any set, the field answers directly.
                if (_Height == null && ViewState["ExpandFieldHeight"] != null)
                {
                    _Height = (Unit)ViewState["ExpandFieldHeight"];
                }

                // Returns Unit.Empty when no height has ever been set or stored.
                return _Height ?? Unit.Empty;
            }
            set { ViewState["ExpandFieldHeight"] = _Height = value; }
        }

        #endregion

        #region EVENTS

        #region SAVE EVENTS

        /// <summary>
        /// Encapsulates the event arguements for when the save dialog is completed.
        /// </summary>
        public class SavePurchaseEventArgs : System.EventArgs
        {
            /// <summary>
            /// Every value is held as the raw text of its control, e.g. an empty minutes box
            /// arrives as "", so parsing and validation fall to whoever handles
            /// SaveDialogCompleted.
            /// </summary>
            private string _stringHoursWorked;
            private string _stringMinutesWorked;
            private string _stringRate;
            private string _stringVendorProductID;
            private string _stringPurchaseProductID;
            private string _stringWorkHistoryComment;
            private string _stringCustomerWorkHistoryComment;


            /// <summary>
            /// The customer comment is null when customer work history is off, a copy of the work
            /// comment in automatic mode, and the reviewed text in the two-step modes.
            /// </summary>
            public SavePurchaseEventArgs(string stringHoursWorked,
                                         string stringMinutesWorked,
                                         string stringRate,
                                         string stringVendorProductID,
                                         string stringPurchaseProductID,
                                         string stringWorkHistoryComment,
                                         string stringCustomerWorkHistoryComment)
            {
                _stringHoursWorked = stringHoursWorked;
                _stringMinutesWorked = stringMinutesWorked;
                _stringRate = stringRate;
                _stringVendorProductID = stringVendorProductID;
                _stringPurchaseProductID = stringPurchaseProductID;
                _stringWorkHistoryComment = stringWorkHistoryComment;
                _stringCustomerWorkHistoryComment = stringCustomerWorkHistoryComment;
            }


            public string HoursWorked { get { return _stringHoursWorked; } }
            public string MinutesWorked { get { return _stringMinutesWorked; } }
            public string Rate { get { return _stringRate; } }
            public string VendorProductID { get { return _stringVendorProductID; } }
            public string PurchaseProductID { get { return _stringPurchaseProductID; } }
            public string WorkHistoryComment { get { return _stringWorkHistoryComment; } }
            public string CustomerWorkHistoryComment { get { return _stringCustomerWorkHistoryComment; } }
        }

        /// <summary>
        /// Encapsulate the function signature to handle saveing a purchase and needed work history data to create a work history note.
        /// </summary>
        public delegate void SavePurchaseSubmitHandler(object sender, SavePurchaseEventArgs e);

        /// <summary>
        /// Handles the save submit.
        /// </summary>
        public event SavePurchaseSubmitHandler SaveDialogCompleted;

        /// <summary>
        /// The null check avoids a NullReferenceException when the host has not subscribed to the
        /// event.
        /// </summary>
        protected void OnSaveDialogCompleted(SavePurchaseEventArgs e)
        {
            if (SaveDialogCompleted != null)
                SaveDialogCompleted(this, e);
        }

        #endregion

        #endregion

        #region PUBLIC HANDLERS

        /// <summary>
        /// Prepares the dialog each time the host opens it: it clears the inputs, copies the
        /// configuration into the hidden fields, decides whether line items may be added, and
        /// reloads both dropdowns.
        /// </summary>
        public void HandleLoad(Purchase purchase, List<int> preInsertIds)
        {
            // Asks the update panel to re-render in this response, so the reset values below reach
            // the browser on a partial postback.
            uxUpdatePanel_Save.Update();

            txtTimeWorkedHr.Text = "0";
            txtTimeWorkedMin.Text = "0";
            uxDropDownList_Products.ClearSelection();
            txtWorkHistoryComment.Text = "";
            uxTextBox_Rate.Text = "";
            uxDropDownList_LineItems.ClearSelection();

            txtWorkHistoryComment.Focus();

            // Save Status Dialog Properties
            txtCustStatusEnabled.Value = Config.SysConfig.Purchasing.IncludeCustomerWorkHistory.ToString();
            // The cast to int makes the hidden value the number instead of the enum member name,
            // which is what the string constants expect.
            txtCustStatusUpdateMethod.Value = ((int)(Config.SysConfig.Purchasing.IncludeWorkHistoryNotes)).ToString();
            txtWorkHistoryTimeRequired.Value = Config.SysConfig.Incident.WorkHistory.WorkHistoryTimeRequired.ToString();

            // Load Product Information Tab
            uxLabel_CurrencySymbol.Text = System.Globalization.NumberFormatInfo.CurrentInfo.CurrencySymbol;

            // A purchase without a Number is never editable. An order needs
            // Purchasing_Edit_Orders, a request needs Purchasing_Edit_Requests, and either one
            // becomes read-only while IsPendingApproval is true. For example, a request whose rep
            // holds Edit_Requests but is pending approval gives false.
            bool isEditable = true;
            if (!string.IsNullOrEmpty(purchase.Number))
            {
                PurchaseLoadSpan ls = new PurchaseLoadSpan();
                ls.IsPendingApproval.Load = true;
                ls.ApprovalState.Load = true;

                if ((!purchase.IsRequest && !Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Edit_Orders)) ||
                    (purchase.IsRequest && !Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Edit_Requests)))
                    isEditable = false;

                isEditable = isEditable && !purchase.IsPendingApproval; //approved by a lower level is not editable.
            }
            else
            {
                isEditable = false;
            }

            // The line-item row is hidden with display:none unless the current rep is a vendor and
            // the purchase is editable.
            idLineItemAdd.Style.Add("display", Data.Proxy.CurrentRepProxyService.SupportRepresentative.IsVendor  && isEditable == true ? string.Empty : "none");

            //the preInsert list is used when the dialog is reloaded due to a error being thrown from the server.  
            //It retains the items that were added to the session prior to them being saved to the database because
            // of the updatepanel.
            DoProductsUILoad(purchase, preInsertIds);
        }

        #endregion

        #region EVENT HANDLERS

        /// <summary>
        /// The value "0" is the placeholder added in DoProductsUILoad; any other value is parsed as
        /// a VendorProduct identifier, and int.Parse throws on non-numeric text.
        /// </summary>
        protected void uxDropDownList_Products_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (int.Parse(uxDropDownList_Products.SelectedValue) != 0)
            {
                VendorProductLoadSpan vpLS = new VendorProductLoadSpan(false);
                vpLS.Price.Load = true;
                vpLS.Product.Name.Load = true;
                vpLS.SupportRepresentative.Load = true;

                VendorProduct vp = Services.VendorProductService.Get(int.Parse(uxDropDownList_Products.SelectedValue), vpLS);

                // The rate is pre-filled with the product's price only when the product belongs to
                // the current representative; otherwise it starts at "0.00".
                if (vp.SupportRepresentative == Data.Proxy.CurrentRepProxyService.SupportRepresentative)
                {
                    uxTextBox_Rate.Text = vp.Price.ToString();
                }
                else
                {
                    uxTextBox_Rate.Text = "0.00";
                }
            }
            else
            {
                uxTextBox_Rate.Text = String.Empty;
            }

            // Choosing a product moves the line-item list back to its placeholder, and the
            // line-item handler does the reverse, so at most one of the two lists carries a real
            // selection when OK is pressed.
            if (uxDropDownList_LineItems.Items.Count > 0)
                uxDropDownList_LineItems.SelectedIndex = 0;
        }

        protected void uxDropDownList_LineItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (uxDropDownList_Products.Items.Count > 0)
                uxDropDownList_Products.SelectedIndex = 0;
            // The rate belongs to a product choice, so picking a line item clears it.
            uxTextBox_Rate.Text = String.Empty;
        }

        #endregion

        #region LOCAL HANDLERS

        /// <summary>
        /// Rebuilds both dropdowns, each starting with a placeholder item whose value is "0", which
        /// the selection handlers treat as no choice.
        /// </summary>
        private void DoProductsUILoad(Purchase purchase, List<int> preInsertIds)
        {
            //load the list of products
            VendorProductLoadSpan ls = new VendorProductLoadSpan(false);
            ls.Price.Load = true;
            ls.Product.Name.Load = true;
            ls.SupportRepresentative.Load = true;
            ls.Product.AllowPartialQuantities.Load = true;

            uxDropDownList_Products.Items.Clear();
            uxDropDownList_Products.Items.Add(new ListItem("-- Select a Product --", "0"));
            // Only vendor products of the current representative are listed; the rep is passed as
            // a new SupportRepresentative carrying just the identifier.
            uxDropDownList_Products.DataSource = VendorProductCollectionService.GetAllRepVendorProducts(ls, new SupportRepresentative(Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier));
            uxDropDownList_Products.DataBind();

            PurchaseProductLoadSpan purchaseProdualtsls = new PurchaseProductLoadSpan(false);
            purchaseProdualtsls.VendorProduct.Product.Name.Load = true;
            purchaseProdualtsls.QuantityConverted.Load = true;
            purchaseProdualtsls.QuantityReceivedConverted.Load = true;
            purchaseProdualtsls.VendorProduct.Product.AllowPartialQuantities.Load = true;

            PurchaseProductCollection products = new PurchaseProductCollection();
            int id = purchase.Identifier;
            // preInsertIds goes along with the purchase identifier, so the line-item list also
            // covers the ids the host passes in, not only rows read for the purchase.
            products = PurchaseProductCollectionService.GetForPurchase(purchaseProdualtsls, new EntityQuery(), new Purchase(id), preInsertIds, true);

            uxDropDownList_LineItems.Items.Clear();
            uxDropDownList_LineItems.Items.Add(new ListItem("-- Select a Line Item --", "0"));
            uxDropDownList_LineItems.DataSource = products;
            uxDropDownList_LineItems.DataBind();
        }

        #endregion

        #region WEB FORM EVENT HANDLES / FUNCTIONS

        /// <summary>
        /// The include is registered under one key, so several loads or several instances of the
        /// control on a page add the script only once.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //include your JS file
            if (!this.Page.ClientScript.IsClientScriptIncludeRegistered("SaveJavascript"))
            {
                this.Page.ClientScript.RegisterClientScriptInclude("SaveJavascript", this.ResolveClientUrl("~/Purchase/UserControls/SavePurchase.ascx.js"));
            }

            // Height comes from the property, so a value stored in ViewState on an earlier request
            // still sizes the dialog after a postback.
            dialogSavePurchase.Height = this.Height;
        }

        /// <summary>
        /// Builds the event arguments according to the customer-history mode, or runs the first
        /// step of a two-step review and returns without raising the event.
        /// </summary>
        protected void btnOK_Click(Object Source, EventArgs e)
        {
            SavePurchaseEventArgs savePurchaseEventArgs = null;

            // This first test reads the configuration directly, while the later branches compare
            // the hidden value written by HandleLoad.
            if (!Config.SysConfig.Purchasing.IncludeCustomerWorkHistory)
            {
                // With customer work history off, the customer comment is null.
                savePurchaseEventArgs = new SavePurchaseEventArgs(txtTimeWorkedHr.Text,
                                           txtTimeWorkedMin.Text,
                                           uxTextBox_Rate.Text,
                                           uxDropDownList_Products.SelectedValue,
                                           uxDropDownList_LineItems.SelectedValue,
                                           txtWorkHistoryComment.Text,
                                           null);
            }
            else if (txtCustStatusUpdateMethod.Value == CUST_HISTORY_UPDATE_AUTO)
            {
                // Automatic mode: the work-history comment is reused as the customer comment, with
                // no review step.
                savePurchaseEventArgs = new SavePurchaseEventArgs(txtTimeWorkedHr.Text,
                                           txtTimeWorkedMin.Text,
                                           uxTextBox_Rate.Text,
                                           uxDropDownList_Products.SelectedValue,
                                           uxDropDownList_LineItems.SelectedValue,
                                           txtWorkHistoryComment.Text,
                                           txtWorkHistoryComment.Text);
            }
            else if (txtCustStatusUpdateMethod.Value == CUST_HISTORY_UPDATE_WITH_REVIEW)
            {

                //What step are we in?
                if (!CustomerHistoryReviewDialogHandled)
                {
                    //First Nested Step: Handle Customer History Review Comment
                    HandleCustomerHistoryReview(true);
                    // First pass: the flag is false, so the review panel was just shown with the
                    // work comment copied in. Returning here leaves the dialog open and raises no
                    // event until btnCustomerHistoryOK_Click comes back with the flag set.
                    SetDialogFocus();
                    return;
                }
                else
                {
                    //Second Nested Step: Save
                    savePurchaseEventArgs = new SavePurchaseEventArgs(txtTimeWorkedHr.Text,
                                               txtTimeWorkedMin.Text,
                                               uxTextBox_Rate.Text,
                                               uxDropDownList_Products.SelectedValue,
                                               uxDropDownList_LineItems.SelectedValue,
                                               txtWorkHistoryComment.Text,
                                               txtCustomerHistoryComment.Value);
                }
            }
            else //CUST_HISTORY_UPDATE_WITHOUT_REVIEW
            {
                //What step we are in?
                if (!CustomerHistoryReviewDialogHandled)
                {
                    //First Nested Step: Handle Customer History Review Comment
                    HandleCustomerHistoryReview(false);
                    // This branch covers any update-method value other than "1" or "2". The work
                    // comment is not copied here, so the customer comment starts from the empty
                    // value ResetUI left behind.
                    SetDialogFocus();
                    return;
                }
                else
                {
                    //Second Nested Step: Save
                    savePurchaseEventArgs = new SavePurchaseEventArgs(txtTimeWorkedHr.Text,
                                               txtTimeWorkedMin.Text,
                                               uxTextBox_Rate.Text,
                                               uxDropDownList_Products.SelectedValue,
                                               uxDropDownList_LineItems.SelectedValue,
                                               txtWorkHistoryComment.Text,
                                               txtCustomerHistoryComment.Value);
                }
            }

            // Close dialog, reset UI and handle Save event
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "closeSaveDialog", String.Format("FenvoliaDialog.close('{0}');", dialogSavePurchase.ClientID), true);
            // The arguments were already captured as strings, so ResetUI clearing the customer
            // comment and the flag cannot change what the host receives, and the next OK starts
            // again at step one.
            ResetUI();
            OnSaveDialogCompleted(savePurchaseEventArgs);
        }

        protected void btnCancel_Click(Object Source, EventArgs e)
        {
            ResetUI();
        }

        /// <summary>
        /// Marks the review step done and re-runs the OK logic; the null sender and arguments are
        /// never read by btnOK_Click.
        /// </summary>
        protected void btnCustomerHistoryOK_Click(Object Source, EventArgs e)
        {
            CustomerHistoryReviewDialogHandled = true;
            btnOK_Click(null, null);
        }

        #region FUNCTIONS

        /// <summary>
        /// Swaps the dialog to the customer-history panel and moves the spell-check control to
        /// match; ResetUI performs the reverse swap.
        /// </summary>
        private void HandleCustomerHistoryReview(bool includeWorkHistoryComment)
        {
            // Hide Work History and Button
            idMainDialogContent.Visible = false;
            btnOK.Visible = false;

            // Show Customer History and Button
            idCustomerWorkHistory.Visible = true;
            btnCustomerHistoryOK.Visible = true;
            txtCustomerHistoryComment.Focus();

            // Cust Status update UI, by spellcheck
            uxDiv_HistoryNoteSpellCheck.Visible = false;
            uxDiv_CustomerHistoryNoteSpellCheck.Visible = true;

            // Start with Worh History Comment, if selected
            if (includeWorkHistoryComment && !string.IsNullOrEmpty(txtWorkHistoryComment.Text))
            {
                // The work comment is copied only in review mode and only when it is not empty, so
                // the reviewer edits it instead of typing from scratch.
                txtCustomerHistoryComment.Value = txtWorkHistoryComment.Text;
            }
        }

        /// <summary>
        /// Registers a startup call to the client function setSaveDialogFocus under a fixed key, so
        /// it is emitted at most once per response.
        /// </summary>
        private void SetDialogFocus()
        {
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "setSaveDialogFocusKey", "setSaveDialogFocus();", true);
        }

        /// <summary>
        /// Restores the first panel, clears the customer comment and resets the review flag, so a
        /// later save or cancel never begins in the second step.
        /// </summary>
        private void ResetUI()
        {
            // Hide Customer History Contents
            idCustomerWorkHistory.Visible = false;
            btnCustomerHistoryOK.Visible = false;

            // Cust Status update UI, spellcheck
            uxDiv_CustomerHistoryNoteSpellCheck.Visible = false;

            // Show Work History Contents
            idMainDialogContent.Visible = true;
            btnOK.Visible = true;
            uxDiv_HistoryNoteSpellCheck.Visible = true;

            // Reset
            txtCustomerHistoryComment.Value = "";
            CustomerHistoryReviewDialogHandled = false;
        }

        #endregion

        #endregion
    }
}
