/*
 * Records whether a support representative found a knowledge entry useful, with an optional
 * comment. On first load, Page_Load copies the entry id from the query string into the hidden
 * txtKbaseID field and fills the labels from SysConfig.Knowledge. On postback, btnYes_Click or
 * btnNo_Click reads that id back and saves a KnowledgeEntryUsefulness record. It then emits client
 * script that alerts the user and closes the window.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities.LoadSpans;


namespace Fenvolia.cSupport.Web.KBase.dialogs
{
    public partial class UsefulnessConfirm : LicensedPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                //Add the Entry Id to hidden so that we can set to KnowledgeEntry
                if (Request.QueryString["id"] != null)
                {
                    // The hidden field carries the id into the button postbacks, where it is
                    // parsed; if the query string has no id, the field stays empty.
                    txtKbaseID.Value = Request.QueryString["id"];
                }

                //If Show Comments == false the disable the Comments fields
                //else if true then get the text from the config for the desired label
                if( !SysConfig.Knowledge.ShowComments )
                {
                    // With ShowComments off, the comment controls are hidden, and the button
                    // handlers likewise skip reading txtComments, so no comment is saved.
                    lblComments.Visible = false;
                    txtComments.Visible = false;

                    //Config Label
                    lblUsefulnessQuestion.Text = SysConfig.Knowledge.UsefulnessQuestion;
                }
                else
                {
                    //Config Labels
                    lblUsefulnessQuestion.Text = SysConfig.Knowledge.UsefulnessQuestion;
                    lblComments.Text = SysConfig.Knowledge.LabelComments;
                }
            }//end if
        }

        //This user has find the document useful
        public void btnYes_Click(object sender, EventArgs e)
        {
            //Get knowledgeEntry
            KnowledgeEntryLoadSpan knowledgeLS = new KnowledgeEntryLoadSpan(false);
            knowledgeLS.Usefulness.Load = true;
            knowledgeLS.Usefulness.LoadAllProperties();
            // int.Parse throws if txtKbaseID is empty or not numeric, so the click fails before
            // any usefulness record is built.
            KnowledgeEntryService.Get(int.Parse(txtKbaseID.Value), knowledgeLS);

            KnowledgeEntryUsefulness kUsefulness = new KnowledgeEntryUsefulness();
            // The entry is referenced by a new KnowledgeEntry built from the same parsed id, and
            // the representative by a new SupportRepresentative holding only the current rep's
            // Identifier.
            kUsefulness.KnowledgeEntry = new KnowledgeEntry(int.Parse(txtKbaseID.Value));
            kUsefulness.CreatedDate = DateTime.Now;
            kUsefulness.SupportRepresentative = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            kUsefulness.Customer = new Customer();
            // The two flags are always set as opposites; btnNo_Click sets the reverse pair.
            kUsefulness.IsUseful = true;
            kUsefulness.IsNotUseful = false;

            if (SysConfig.Knowledge.ShowComments)
            {
                kUsefulness.Comments = txtComments.Text;
            }
            // Both script blocks use distinct keys, so each is registered once, and the alert is
            // emitted before window.close.
            KnowledgeEntryUsefulnessService.Save(kUsefulness);
            
            //Register Alert
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "Alert", "alert('Your feedback has been registered.');", true);

            //Close Window
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "Close", "window.close();", true);
        }

        //User has find the document useless
        public void btnNo_Click(object sender, EventArgs e)
        {
            //Get knowledgeEntry
            KnowledgeEntryLoadSpan knowledgeLS = new KnowledgeEntryLoadSpan(false);
            knowledgeLS.Usefulness.Load = true;
            knowledgeLS.Usefulness.LoadAllProperties();
            KnowledgeEntryService.Get(int.Parse(txtKbaseID.Value), knowledgeLS);

            //create usefulness Record
            KnowledgeEntryUsefulness kUsefulness = new KnowledgeEntryUsefulness();
            kUsefulness.KnowledgeEntry = new KnowledgeEntry(int.Parse(txtKbaseID.Value));
            kUsefulness.CreatedDate = DateTime.Now;
            kUsefulness.SupportRepresentative = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            kUsefulness.Customer = new Customer();
            // Mirrors btnYes_Click except for these two flags.
            kUsefulness.IsUseful = false;
            kUsefulness.IsNotUseful = true;

            if (SysConfig.Knowledge.ShowComments)
            {
                kUsefulness.Comments = txtComments.Text;
            }
            KnowledgeEntryUsefulnessService.Save(kUsefulness);

            //Register Alert
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "Alert", "alert('Your feedback has been registered.');", true);

            //Close Window
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "Close", "window.close();", true);
        }


    }
}
