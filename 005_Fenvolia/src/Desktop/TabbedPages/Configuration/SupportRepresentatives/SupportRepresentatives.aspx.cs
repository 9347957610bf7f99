using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Web.UI.Common.UserControls;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Services;
using Fenvolia.Exceptions;
using Page=System.Web.UI.Page;
using SupportRepresentative = Fenvolia.cSupport.DomainObjects.SupportRepresentative;

namespace Fenvolia.Desktop.TabbedPages.Configuration.SupportRepresentatives
{
	/// <summary>
	/// Creates or edits one support representative, chosen by the id query parameter. A missing id,
	/// or 0, creates a new rep.
	/// </summary>
	public class SupportRepresentatives : cSupport.Web.UI.LicensedPageBase
	{
		protected cSupport.Web.UI.Common.UserControls.Permissions permissions;
		/// <summary>
		/// A value of 0 means a new, unsaved rep.
		/// </summary>
		private int repId;
        protected Telerik.Web.UI.RadAjaxManager RadAjaxManager;
        protected Fenvolia.Web.UI.WebControls.FenvoliaDialog uxFenvoliaDialog_AddAvatarImage;
        protected System.Web.UI.WebControls.Label uxLabel_ImageFile;
        protected System.Web.UI.WebControls.FileUpload uxFileUpload_Image;
        protected System.Web.UI.WebControls.Button uxButton_SaveImage;
        protected System.Web.UI.WebControls.Button uxButton_CancelImage;
        protected System.Web.UI.WebControls.ValidationSummary uxValidation_Summary;
        protected System.Web.UI.WebControls.RegularExpressionValidator uxValidator_FileTypes;
        protected Telerik.Web.UI.RadTabStrip uxRadTabStrip;
        protected Telerik.Web.UI.RadMultiPage uxRadMultiPage;
        protected Telerik.Web.UI.RadPageView uxPageViewDetails;
        protected System.Web.UI.WebControls.TextBox tbFName;
        protected System.Web.UI.WebControls.TextBox tbPhone;
        protected System.Web.UI.WebControls.Image uxImage_Avatar;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_AddAvatarImage;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_RemoveAvatar;
        protected System.Web.UI.WebControls.TextBox tbLName;
        protected System.Web.UI.WebControls.TextBox tbFax;
        protected System.Web.UI.WebControls.TextBox tbEmail;
        protected System.Web.UI.WebControls.TextBox tbCellular;
        protected System.Web.UI.WebControls.TextBox tbPager;
        protected System.Web.UI.WebControls.DropDownList ddlLocation;
        protected System.Web.UI.WebControls.DropDownList ddlSupportCenter;
        protected System.Web.UI.HtmlControls.HtmlTableRow timeZoneRow;
        protected System.Web.UI.WebControls.DropDownList ddlTimeZone;
        protected System.Web.UI.WebControls.RadioButtonList rbAvailability;
        protected System.Web.UI.WebControls.TextBox tbLogin;
        protected System.Web.UI.WebControls.RadioButtonList rbKBApprover;
        protected System.Web.UI.WebControls.TextBox tbPassword;
        protected System.Web.UI.WebControls.HyperLink hlResetPassword;
        protected System.Web.UI.WebControls.RadioButtonList rbAdmin;
        protected System.Web.UI.WebControls.DropDownList ddlMgr1;
        protected System.Web.UI.WebControls.RadioButtonList rbAllowIncDataOverride;
        protected System.Web.UI.WebControls.DropDownList ddlMgr2;
        protected System.Web.UI.WebControls.RadioButtonList uxRadioButtonList_AllowApproverOverride;
        protected System.Web.UI.WebControls.RadioButtonList uxRadioButtonList_AllowMobileAccess;
        protected System.Web.UI.WebControls.RadioButtonList rbVendor;
        protected System.Web.UI.HtmlControls.HtmlTableRow timeZoneNote;
        protected Telerik.Web.UI.RadPageView uxPageViewGroups;
        protected cSupport.Web.UI.WebControls.Section groupNonMembersSection;
        protected System.Web.UI.WebControls.ListBox lbGroupOut;
        protected cSupport.Web.UI.WebControls.Section membershipSection;
        protected System.Web.UI.WebControls.TextBox tbGroupPrimary;
        protected System.Web.UI.WebControls.ListBox lbGroupInDisplay;
        protected Telerik.Web.UI.RadPageView uxPageViewPermissions;
        protected Telerik.Web.UI.RadPageView uxPageViewSkills;
        protected cSupport.Web.UI.WebControls.Section skillsSection;
        protected System.Web.UI.WebControls.ListBox lbSkills;
        protected Telerik.Web.UI.RadPageView uxPageViewVendorProducts;
        protected cSupport.Web.UI.Common.UserControls.VendorProductViewer uxVendorProductViewer;
        protected System.Web.UI.HtmlControls.HtmlInputSubmit btnSubmit;
        protected System.Web.UI.HtmlControls.HtmlGenericControl idDeleteButton;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnApplyPermissions;
        protected System.Web.UI.HtmlControls.HtmlInputHidden temp;
        protected System.Web.UI.WebControls.ListBox lbGroupIn;
        protected System.Web.UI.WebControls.TextBox tbGroupPrimaryId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtID;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnDelete;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtGuid;
        protected System.Web.UI.WebControls.TextBox tbSkillsText;
        protected System.Web.UI.WebControls.TextBox tbSkillValues;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_AvatarImageId;


		/// <summary>
		/// repId lives only for one request. The first load reads it from the query string, and
		/// postbacks read it back from txtID. The vendor viewer is given it on every request.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// GetRepId gives 0 for a missing or non-numeric id, and 0 means a new rep
				// throughout the page.
				repId = GetRepId();

				txtID.Value = repId.ToString();

				InitUIComponents();
				RetrieveData();
			}
			//id was placed into a hiddenvariable due to how btnApplyPemissions behaves on postback.
			else
			{
				// int.Parse throws if txtID was emptied or altered on the client.
				repId = int.Parse(txtID.Value);
			}

			uxVendorProductViewer.VendorId = repId;
			uxVendorProductViewer.VendorType = EntityTypes.SupportRep;
		}

		/// <summary>
		/// Sets runtime-dependent components to initial state
		/// </summary>
		private void InitUIComponents()
		{
			//hide page views if they should not be visible and modify UI if needed
			if(repId > 0)
			{
                // The reset link needs a saved rep, so it is only wired up for an existing id.
                hlResetPassword.NavigateUrl = "javascript:ShowPasswordDialog('" + repId + "');";
			}

			if(repId == 0)
			{
				tbPassword.Visible = true;
				hlResetPassword.Visible = false;
			}
			else
			{
				tbPassword.Visible = false;
				hlResetPassword.Visible = true;
				idDeleteButton.Visible = true;
			}

			// These tab indexes must match the tab order in the markup: 2 is permissions, 3 is
			// skills and 4 is vendor products. If the tabs are reordered there, these lines toggle
			// the wrong ones.
			uxRadTabStrip.Tabs[3].Visible = uxPageViewSkills.Visible = (SysConfig.License.IsAssetManagementOnly == false) && SysConfig.Incident.Categories.Enabled;
			uxRadTabStrip.Tabs[2].Visible = uxPageViewPermissions.Visible = SysConfig.Global.PermissionsEnabled;
			uxRadTabStrip.Tabs[4].Visible = uxPageViewVendorProducts.Visible = SysConfig.Global.UsePurchasing;
		}

		/// <summary>
		/// Saves support representative data
		/// </summary>
		protected void SaveData(Object sender, EventArgs e)
		{
			SupportRepresentative rep = new SupportRepresentative(repId);


			// The Guid read next comes from txtGuid, which RetrieveData fills on first load with
			// the stored Guid or a new one. This way a new rep keeps one Guid across postbacks. An
			// empty or malformed value throws FormatException.
			bool isNewRep = repId == 0;

			//populate the data properties
			rep.Guid = new System.Guid(txtGuid.Value);
			rep.Fax = tbFax.Text;
			rep.FirstName = tbFName.Text;
			rep.LastName = tbLName.Text;
			rep.Cellular = tbCellular.Text;
			rep.Email = tbEmail.Text;

			rep.PrimaryGroupName = tbGroupPrimary.Text;
            // Convert.ToInt32 throws FormatException on an empty or non-numeric box, so the
            // primary group id must always be filled.
            rep.PrimaryGroupIdentifier = Convert.ToInt32(tbGroupPrimaryId.Text);

            // A value of 0 means no avatar, so the property is assigned only for a real image id.
            if (int.Parse(uxHiddenField_AvatarImageId.Value) != 0)
                rep.AvatarImageId = int.Parse(uxHiddenField_AvatarImageId.Value);

			//If index == 0, a "Default" blank item was selected in the list,
			//therefore using default identifier of 0
			if(this.ddlLocation.SelectedIndex != 0)
			{
				// Index 0 is the default item that LoadDropDownList inserts with value "0".
				rep.LocationIdentifier = int.Parse(this.ddlLocation.SelectedItem.Value);
			}

			//If index == 0, a "Default" blank item was selected in the list,
			//therefore using default identifier of 0
			if(this.ddlSupportCenter.SelectedIndex != 0)
			{
				rep.SupportCenterIdentifier = int.Parse(this.ddlSupportCenter.SelectedItem.Value);
			}

			//TimeZone will probably always be populated since it has a default value,
			//so there's no need to check if an item is selected.
			if(this.timeZoneRow.Visible) //only save if visible
			{
				// SelectedValue is the KeyName bound in LoadTimeZones, which serves as the
				// collection key here.
				rep.TimeZone = SysConfig.Global.TimeZoneCollection[this.ddlTimeZone.SelectedValue]; //find the timezone by the key
			}
			else
			{
				rep.TimeZone = Fenvolia.Globalization.WorldTimeZone.LocalTimeZone; //default to local time
			}

			// Permissions
			rep.LoginName = tbLogin.Text;
			rep.Pager = tbPager.Text;
			// Only a new rep gets a password from this page. Existing reps send an empty string
			// and change their password through hlResetPassword.
			rep.Password = (repId == 0 ? tbPassword.Text : string.Empty);
			rep.Phone = tbPhone.Text;

			// The radio lists carry the values "0" and "1". SelectedItem is null when nothing is
			// selected, which throws here; RetrieveData always selects one of the two.
			rep.IsAdmin = rbAdmin.SelectedItem.Value == "1";
			rep.AllowIncidentDataOverride = rbAllowIncDataOverride.SelectedItem.Value == "1";
			// This list and the mobile and vendor lists below are read under the same settings
			// RetrieveData used to fill them.
			if(SysConfig.Incident.Approvals.Enabled == true)
			{
				rep.AllowApproverOverride = uxRadioButtonList_AllowApproverOverride.SelectedItem.Value == "1";
			}
			rep.IsAvailable = rbAvailability.SelectedItem.Value == "1";
			rep.IsKBAdmin = rbKBApprover.SelectedItem.Value == "1";
			if(SysConfig.Global.MobileDesktopEnabled)
			{
				rep.AllowMobileAccess = uxRadioButtonList_AllowMobileAccess.SelectedItem.Value == "1";
			}
			if (SysConfig.Global.UsePurchasing == true)
			{
				rep.IsVendor = rbVendor.SelectedItem.Value == "1";
			}

			// The blank " " item has value "0", meaning nobody to notify.
			rep.FirstPersonToNotifyIdentifier = Convert.ToInt32(ddlMgr1.SelectedItem.Value);
			rep.SecondPersonToNotifyIdentifier = Convert.ToInt32(ddlMgr2.SelectedItem.Value);

			SupportRepresentativeLoadSpan supRepLoadSpan = new SupportRepresentativeLoadSpan(false);
			// The primary group goes in first, followed by every group still selected in
			// lbGroupIn.
			rep.Groups.Add(new Group(rep.PrimaryGroupIdentifier));

			//permissions
			//loop through the "in" membership list box and add to object
			foreach(ListItem li in lbGroupIn.Items)
			{
				if(li.Selected)
				{
					rep.Groups.Add(new Group(int.Parse(li.Value)));
				}
			}

			//we can do this because new permissions are set/saved upon
			//every group-centric postback.
			rep.Roles = this.permissions.Roles;

			//skills
			DataTable skillsDataTable = new DataTable("SKILLS");
			DataRow row;

			skillsDataTable.Columns.Add("ID_CATEGORY", typeof(int));
			skillsDataTable.Columns.Add("SKILL_LEVEL", typeof(int));

			//the tbSkillsValues textbox contains serialized skill identifiers and category identifiers.
			//format -> <skill-identifier>:<category-identifier>|v|
			//ex.	   15:21|20:37|12:7|4:21|
			string[] outerParsedStrings;
			// Example: "15:21|20:37|" splits into "15:21", "20:37" and "". The length check drops
			// the empty part, giving rows (15, 21) and (20, 37). The first number goes to
			// ID_CATEGORY and the second to SKILL_LEVEL. A non-numeric part throws FormatException
			// before anything is saved.
			string[] outerParsedStringsArray = tbSkillValues.Text.Split('|');
			foreach(string outerquadruple in outerParsedStringsArray)
			{
				outerParsedStrings = outerquadruple.Split(':');
				if(outerParsedStrings.Length == 2)
				{
					row = skillsDataTable.NewRow();
					row[0] = Convert.ToInt32(outerParsedStrings[0]);
					row[1] = Convert.ToInt32(outerParsedStrings[1]);
					skillsDataTable.Rows.Add(row);
				}
			}
			rep.Skills = skillsDataTable;
            
			//Save the support rep to the database
			
            using (RepProxyService repProxy = new RepProxyService())
			{
				//Catch any entry constraint exceptions
				try
				{
                    // Save returns the identifier. For a new rep this is the newly assigned id,
                    // which the vendor products below need.
                    repId = repProxy.Save(rep);

					if(isNewRep && rep.IsVendor)
					{
						uxVendorProductViewer.UpdatePreInsertVendorProducts(repId, EntityTypes.SupportRep);
					}
				}
				catch(ConfigConstraintException cEx)
				{
					// add the javascript to pop a box when editing the last supportadmin
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "LastAdminSaveErrorJS", "<script language=\"JavaScript\">alert('" + HttpUtility.JavaScriptStringEncode(cEx.Message) + "')</script>", false);
                    idDeleteButton.Visible = false;
					return;
				}
				catch (DuplicateEntryException daEx)
				{
					// add the javascript to pop a box when an entry with the same fields already exists

                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "duplicateEntryJS", "<script language=\"JavaScript\">alert(unescape('" + HttpUtility.JavaScriptStringEncode(daEx.Message.Replace("'", "%27")) + "'))</script>", false);
					return;
				}
			}

			//Update Date Last Changed
			SysConfig.Global.PermissionsLastUpdated = DateTime.Now;

            // This is reached only after a successful save, since both catch blocks return first.
            // An unknown or missing source goes back to the profiles list.
            Response.Redirect(GetSourceUrl(Request.QueryString.Get("source")));
		}

        /// <summary>
        /// Passed as the abort delegate that GetThumbnailImage requires in
        /// uxButton_SaveImage_Click.
        /// </summary>
        public bool ThumbnailCallback()
        {
            return true;
        }

		/// <summary>
		/// One argument for keeping this is that we need to trap the "Deleted Successfully" param on the querystring
		/// so that we can bring up a "successfully deleted" dialog on first load.
		/// </summary>
		protected void btnDelete_OnClick(Object Source, EventArgs e)
		{
			using (RepProxyService repProxy = new RepProxyService())
			{
				// The local copy shadows the field. A value of 0 means the rep was never saved, so
				// nothing is deleted.
				int repId = this.repId;
				if(repId != 0)
				{
					try
					{

						//This throws a misleading exception if you try to delete an admin rep 
						//which you are not an admin rep yourself.
						//It throws an exception because you cannot be sure if a reducing
						//an admin level will reduce the admin level count to 0 or not.
						//This can only happen with permissions enabled, when true admin reps can be retrieved.
						
						

						repProxy.Delete(repId);
                        // Redirect with endResponse true raises ThreadAbortException. It passes
                        // through because only the two constraint exception types are caught here.
                        Page.Response.Redirect("../ViewConfigDocuments.aspx?menuid=profiles", true);
                        
					}
                    catch (ConfigConstraintException cEx)
                    {
                        // add the javascript to pop a box when attempting to delete the last rep admin
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "LastAdminErrorJS", "<script language=\"JavaScript\">alert('" + HttpUtility.JavaScriptStringEncode(cEx.Message) + "')</script>", false);
                        idDeleteButton.Visible = false;
                    }
                    catch (FenvoliaConstraintException cgEx)
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "cantDeleteEntryJS", "<script language=\"JavaScript\">alert('" + HttpUtility.JavaScriptStringEncode(cgEx.Message) + "')</script>", false);
                        idDeleteButton.Visible = false;
                    }
				}
			}
		}

		/// <summary>
		/// Applying permissions re-generates group-related data
		/// </summary>
		/// <param name="Source"></param>
		/// <param name="e"></param>
		protected void btnApplyPermissions_OnClick(Object Source, EventArgs e)
		{
			InitUIComponents();

			//ViewState is not available upon processing a click event related to a page's state management
			temp.Value = tbPassword.Text;

			ShowPostedGroups();

			//skills
			//the tbSkillsValues textbox contains serialized skill identifiers and category identifiers.
			//format -> <skill-identifier>:<category-identifier>|v|
			//ex.	   15:21|20:37|12:7|4:21|
			string[] outerParsedStringsArray = tbSkillValues.Text.Split('|');
			ListItem item2;

			string[] innerParsedStringsArray = tbSkillsText.Text.Split('|');

			//clear the boxes
			lbSkills.Items.Clear();

			// Texts and values are paired by index, so tbSkillsText must hold at least as many
			// '|'-separated parts as tbSkillValues, or this throws IndexOutOfRangeException. A
			// trailing '|' or an empty value box leaves an empty last part, which becomes an item
			// with empty text and value; SaveData skips such parts.
			for(int i = 0;i < outerParsedStringsArray.Length;i++)
			{
				item2 = new ListItem(innerParsedStringsArray[i], outerParsedStringsArray[i]);
				lbSkills.Items.Add(item2);
			}
			lbSkills.ClearSelection();

			// Load up the roles
			var loadSpan = new GroupLoadSpan(false);
			loadSpan.Roles.Load = true;
			
			// Retrieve the necessary group and load up its default roles
			permissions.Roles = GroupService.Get(int.Parse(this.tbGroupPrimaryId.Text), loadSpan).Roles;
		}

		/// <summary>
		/// Shows the groups selected in lbGroupIn (which selectMembers selects from the groups shown before the form
		/// posts) as the rep's, and the others but the primary group as the groups to add.
		/// </summary>
		private void ShowPostedGroups()
		{
			//clear the boxes.  make the "IN" list the display values, and the "OUT" list the template
			lbGroupOut.Items.Clear();
			lbGroupInDisplay.Items.Clear();

			// switch around the Groups, the displayed ones take precedence when adding
			foreach (ListItem item in lbGroupIn.Items)
			{
				if (item.Selected)
				{
					lbGroupInDisplay.Items.Add(item);
				}
				else
				{
					lbGroupOut.Items.Add(item);
				}
			}
			//deselect all items in the list box of those who are in the group to provide the appearance of removal
			//because of how lbGroupIn is filled (from session data)
			lbGroupIn.ClearSelection();

			//remove the primary rep from the GroupOut list
			lbGroupOut.Items.Remove(lbGroupOut.Items.FindByValue(this.tbGroupPrimaryId.Text));
		}

		#region Methods for retrieving and parsing input 
		/// <summary>
		/// Loads support representative from the database.  Any UI components dependent on a repId == 0 state ought to have been
		/// updated by this point.
		/// </summary>
		private void RetrieveData()
		{
			SupportRepresentative rep;

			using (RepProxyService customerProxy = new RepProxyService())
			{
				rep = customerProxy.Get(repId);
			}

			// An empty Guid means the rep has none yet. A new one is generated once here and
			// carried to SaveData in txtGuid.
			if (rep.Guid != System.Guid.Empty)
				this.txtGuid.Value = rep.Guid.ToString();
			else
				txtGuid.Value = System.Guid.NewGuid().ToString();

			this.tbFax.Text = rep.Fax;
			this.tbFName.Text = rep.FirstName;
			this.tbLName.Text = rep.LastName;
			this.tbCellular.Text = rep.Cellular;
			this.tbEmail.Text = rep.Email;

			this.tbGroupPrimary.Text = rep.PrimaryGroupName;
			this.tbGroupPrimaryId.Text = rep.PrimaryGroupIdentifier.ToString();
			this.tbLogin.Text = rep.LoginName;
			tbPager.Text = rep.Pager;
			this.tbPhone.Text = rep.Phone;

			// Each radio list must have items valued exactly "0" and "1", or FindByValue returns
			// null and this line throws.
			this.rbAdmin.Items.FindByValue("0").Selected = !rep.IsAdmin;
			this.rbAdmin.Items.FindByValue("1").Selected = rep.IsAdmin;
			
			this.rbAllowIncDataOverride.Items.FindByValue("0").Selected = !rep.AllowIncidentDataOverride;
			this.rbAllowIncDataOverride.Items.FindByValue("1").Selected = rep.AllowIncidentDataOverride;

			this.rbAvailability.Items.FindByValue("0").Selected = !rep.IsAvailable;
			this.rbAvailability.Items.FindByValue("1").Selected = rep.IsAvailable;

			this.rbKBApprover.Items.FindByValue("0").Selected = !rep.IsKBAdmin;
			this.rbKBApprover.Items.FindByValue("1").Selected = rep.IsKBAdmin;

			if(SysConfig.Incident.Approvals.Enabled == true)
			{
				this.uxRadioButtonList_AllowApproverOverride.Items.FindByValue("0").Selected = !rep.AllowApproverOverride;
				this.uxRadioButtonList_AllowApproverOverride.Items.FindByValue("1").Selected = rep.AllowApproverOverride;
			}

			
			if(SysConfig.Global.MobileDesktopEnabled)
			{
				this.uxRadioButtonList_AllowMobileAccess.Items.FindByValue("0").Selected = !rep.AllowMobileAccess;
				this.uxRadioButtonList_AllowMobileAccess.Items.FindByValue("1").Selected = rep.AllowMobileAccess;
			}

			if (SysConfig.Global.UsePurchasing == true)
			{
				this.rbVendor.Items.FindByValue("0").Selected = !rep.IsVendor;
				this.rbVendor.Items.FindByValue("1").Selected = rep.IsVendor;
				
				// if they're a manufacturer, we need to show the Product Tab
				if (rep.IsVendor)
				{
					// An empty display value removes any inline display setting, so the tab shows
					// for vendors.
					this.uxRadTabStrip.Tabs.FindTabByText("Vendor Products").Style.Add(HtmlTextWriterStyle.Display, "");
				}
			}

			// The support center list gets a "Default" item and the location list a blank one,
			// both with value "0". SaveData reads index 0 as no selection.
			LoadSupportCenters(rep.SupportCenterIdentifier);

			LoadLocations(rep.LocationIdentifier);
            uxHiddenField_AvatarImageId.Value = rep.AvatarImageId.ToString();
			
			/*This should only be a check for 2003 and XP,
			 *however, 2008 server v6 is returning the PlatformID as 2*/
			if (System.Environment.OSVersion.Version > new Version(5,1))
			{
				// When the row is hidden, SaveData stores the local time zone.
				LoadTimeZones(rep.TimeZone.KeyName);
			}
			else
			{
				this.timeZoneNote.Visible = false;
				this.timeZoneRow.Visible = false;
			}
			
			//******* set-up the managers
			LoadWhoToNotify(this.ddlMgr1, rep.Managers, rep.FirstPersonToNotifyIdentifier);

			LoadWhoToNotify(this.ddlMgr2, rep.Managers, rep.SecondPersonToNotifyIdentifier);
			
			//Don't list the Primary group in both lists.
			this.lbGroupInDisplay.DataSource = rep.Groups;
			lbGroupInDisplay.DataTextField = "Name";
			lbGroupInDisplay.DataValueField = "Identifier";
			lbGroupInDisplay.DataBind();

			var loadSpan = new GroupLoadSpan(false);
			loadSpan.Name.Load = true;

			GroupCollection allGroups = GroupCollectionService.GetSupportRepGroups(loadSpan);

			lbGroupIn.DataSource = allGroups;
			lbGroupIn.DataTextField = "Name";
			lbGroupIn.DataValueField = "Identifier";
			lbGroupIn.DataBind();

			// lbGroupIn lists every support rep group, with the rep's groups and the primary group
			// preselected.
			foreach(ListItem item in lbGroupIn.Items)
			{
				if( (lbGroupInDisplay.Items.FindByValue(item.Value.ToString()) != null) ||
					(item.Value == rep.PrimaryGroupIdentifier.ToString()))
					item.Selected = true;
			}

			//if the group isn't in the "in collection", then add it to the "out"
			foreach(Group groupExists in allGroups)
			{
				if(!rep.Groups.Contains(groupExists))
					lbGroupOut.Items.Add(new ListItem(groupExists.Name, groupExists.Identifier.ToString()));
			}

			//remove the primary rep from the GroupInDisplay list so the IN list will hold it
			lbGroupInDisplay.Items.Remove(lbGroupInDisplay.Items.FindByValue(rep.PrimaryGroupIdentifier.ToString()));

			// A new rep has no roles yet, so the permissions control keeps its initial roles.
			if (rep.Identifier != 0)
			{
				permissions.Roles = rep.Roles;
			}

			// bind the skills
			lbSkills.DataSource = rep.Skills;
			lbSkills.DataTextField = "CATEGORY_SKILL";
			lbSkills.DataValueField = "ID_CATEGORY_ID_SKILL";
			lbSkills.DataBind();


            // load avatar image:
            LoadAvatar();
		}

        private void LoadAvatar()
        {
            // The hidden field is the single holder of the avatar id. RetrieveData, the upload and
            // the remove link all write it, and SaveData reads it. int.Parse throws if it is
            // empty.
            int AvatarImageId = int.Parse(uxHiddenField_AvatarImageId.Value);

            // These relative paths climb four folders from this page's folder; moving the page
            // changes the depth they need.
            uxImage_Avatar.ImageUrl = (AvatarImageId != 0
                                        ? string.Format("../../../../Handlers/AvatarHandler.ashx?ID={0}", uxHiddenField_AvatarImageId.Value)
                                        : "../../../../ApprovalGraph/Images/noAvatar.png");

            this.uxLinkButton_RemoveAvatar.Visible = (AvatarImageId == 0) ? false : true;
        }

        protected void uxLinkButton_RemoveAvatar_Click(object sender, EventArgs e)
        {
            // Only the hidden id is cleared; the stored image is not deleted here. SaveData does
            // not assign AvatarImageId when the id is 0.
            this.uxImage_Avatar.ImageUrl = "../../../../ApprovalGraph/Images/noAvatar.png";
            this.uxHiddenField_AvatarImageId.Value = "0";
            this.uxLinkButton_RemoveAvatar.Visible = false;
        }

		/// <summary>
		/// Loads time zones into ddlTimeZone and selects the given timezone
		/// </summary>
		/// <param name="selectedTimeZone">Key name of the timezone that should be selected</param>
		private void LoadTimeZones(string selectedTimeZone)
		{
			LoadDropDownList(this.ddlTimeZone, SysConfig.Global.TimeZoneCollection.Values, "Name", "KeyName", selectedTimeZone, null);
		}
		
		private void LoadSupportCenters(int selectedSupportCenterIdentifier)
		{
			LoadDropDownList(this.ddlSupportCenter, SupportCentersService.Get(), "Name", "Identifier", selectedSupportCenterIdentifier, "Default");
		}

		private void LoadLocations(int selectedLocationIdentifier)
		{
			using (LocationProxyService locationProxy = new LocationProxyService())
			{
				LoadDropDownList(this.ddlLocation, locationProxy.GetAllLocations(), "LOCATION_NAME", "ID", selectedLocationIdentifier, " ");
			}
		}

		/// <summary>
		/// Loads data source into a whoToNotifyList, and selects the correct rep based on the selectedRepIdentifier
		/// </summary>
		/// <param name="whoToNotifyList">Reference to DropDownList to load</param>
		/// <param name="supportRepDataSource">DataTable representation of SupportRepresentative objects to use as data source</param>
		/// <param name="selectedRepIdentifier">WhoToNotify identifier specifying which representative to select</param>
		private void LoadWhoToNotify(DropDownList whoToNotifyList, DataTable supportRepDataSource, int selectedRepIdentifier)
		{
			LoadDropDownList(whoToNotifyList, supportRepDataSource, "FULL_NAME", "ID", selectedRepIdentifier, " ");
		}

		/// <summary>
		/// Load data values into drop down list
		/// </summary>
		/// <param name="list">Drop down lsit that should be loaded with data</param>
		/// <param name="dataSource">Column containing data to load into the list</param>
		/// <param name="textField">Column containing display text values to load into the list</param>
		/// <param name="valueField">Column containing the value values to load into the list</param>
		/// <param name="selectedValue">Integer Id value that should be selected in the list</param>
		/// <param name="defaultItemText">Item text that will be used for default item.  No default item will be added if this value is null</param>
		private void LoadDropDownList(DropDownList list, object dataSource, string textField, string valueField, int selectedValue, string defaultItemText)
		{
			list.DataSource = dataSource;
			list.DataTextField = textField;
			list.DataValueField = valueField;
			list.DataBind();

			//insert the "default" as the first item
			if(defaultItemText != null)
				list.Items.Insert(0, new ListItem(defaultItemText, "0"));

			//Don't allow default zeros into here
			if(selectedValue <= 0)
			{
				list.SelectedIndex = 0;
				return;
			}

			ListItem listItem = list.Items.FindByValue(selectedValue.ToString());
			if(listItem != null)
				listItem.Selected = true;
		}

		/// <summary>
		/// Load data values into drop down list
		/// </summary>
		/// <param name="list">Drop down lsit that should be loaded with data</param>
		/// <param name="dataSource">Column containing data to load into the list</param>
		/// <param name="textField">Column containing display text values to load into the list</param>
		/// <param name="valueField">Column containing the value values to load into the list</param>
		/// <param name="selectedValue">String value that should be selected in the list</param>
		/// <param name="defaultItemText">Item text that will be used for default item.  No default item will be added if this value is null</param>
		private void LoadDropDownList(DropDownList list, object dataSource, string textField, string valueField, string selectedValue, string defaultItemText)
		{
			list.DataSource = dataSource;
			list.DataTextField = textField;
			list.DataValueField = valueField;
			list.DataBind();

			//insert the "default" as the first item
			if(defaultItemText != null)
				list.Items.Insert(0, new ListItem(defaultItemText, "0"));

			//Don't allow default zeros into here
			if(selectedValue == null)
			{
				list.SelectedIndex = 0;
				return;
			}

			ListItem listItem = list.Items.FindByValue(selectedValue);
			if(listItem != null)
				listItem.Selected = true;
		}
		#endregion

		/// <summary>
		/// Any value Convert.ToInt32 rejects, including one that overflows, falls back to 0, so a
		/// bad id opens the page as a new rep.
		/// </summary>
		private int GetRepId()
		{
			int repId = 0;
			string repIdParam = Request.QueryString.Get("id");

			if (repIdParam != null && repIdParam.Length > 0)
			{
				try
				{
					repId = Convert.ToInt32(repIdParam);
				}
				catch
				{
					repId = 0;
				}
			}

			return repId;
		}

        protected void uxVendorProductViewer_Update_History()
        {
        }

		/// <summary>
		/// Returns a byte array containing the image the user uploaded.
		/// </summary>
		/// <param name="m_File">file to retrieve</param>
		/// <returns>byte[] containing image data</returns>
		private byte[] GetImageStream(System.Web.UI.HtmlControls.HtmlInputFile m_File)
		{ 
			byte[] m_Image = null;

			if (m_File != null)
			if (m_File.PostedFile != null && m_File.PostedFile.ContentLength > 0)
			{ 
				string m_FileName = System.IO.Path.GetFileName(m_File.PostedFile.FileName);

				try
				{
					System.IO.Stream m_Stream = m_File.PostedFile.InputStream;
					int m_Length = (int)m_Stream.Length;
					m_Image = new byte[m_Length];

					m_Stream.Read(m_Image, 0, m_Length);
					m_Stream.Close();
				}
				catch(System.Exception) 
				{
					return m_Image; 
				}
			}

			return m_Image;	
		}


		/// <summary>
		/// Values "1" to "3" pick the page to return to after saving. Anything else, including
		/// null, returns to the profiles list.
		/// </summary>
		public string GetSourceUrl(string sourceType)
		{
			switch (sourceType)
			{
				case "1": return "../ViewConfigDocuments.aspx?menuid=profiles";
				case "2": return "RepPermissionsFlat.aspx?menuid=permissionsFlat";
				case "3": return "RepPermissionsSummarized.aspx?menuid=permissionsSummarized";
			}

			return "../ViewConfigDocuments.aspx?menuid=profiles";
		}

        protected void uxButton_SaveImage_Click(object sender, EventArgs e)
        {
            // The upload posts the whole page: the groups moved on the client (which Save Image selects in
            // lbGroupIn, as Submit does) and the password typed are shown again for the rep's save.
            ShowPostedGroups();
            tbPassword.Attributes["value"] = tbPassword.Text;

            // A missing or empty upload does nothing, not even a refresh of the avatar.
            if (uxFileUpload_Image.PostedFile != null && uxFileUpload_Image.PostedFile.ContentLength > 0)
            {
                // load image from file
                System.Drawing.Image imageFromFile = null;
                try
                {
                    // FromStream throws for data that is not a readable image. The alert then
                    // shows the file name escaped for JavaScript.
                    imageFromFile = System.Drawing.Image.FromStream(uxFileUpload_Image.PostedFile.InputStream);
                }
                catch (Exception)
                {
                    // exception thrown if file isnt a valid image
                    ScriptManager.RegisterStartupScript(Page, Page.GetType(), "invalidFileUpload", string.Format("alert('Error! The selected file \"{0}\" was not saved successfully.');", HttpUtility.JavaScriptStringEncode(uxFileUpload_Image.PostedFile.FileName)), true);
                    return;
                }

                // make a thumbnail out of it if user uploaded  image larger than 80x80
                System.Drawing.Image imageFileData = null;
                if ((imageFromFile.Height > 80) || (imageFromFile.Width > 80))
                {
                    // Only the longer side is scaled to exactly 80, and the shorter side keeps the
                    // aspect ratio. Example: an image 200 wide by 100 high gives ratio 0.4, wRatio
                    // 40 and diff 200 - 120 = 80, so the thumbnail is 80 by 40.
                    var largestSide = Math.Max(imageFromFile.Height, imageFromFile.Width);
                    var smallestSide = Math.Min(imageFromFile.Height, imageFromFile.Width);
                    var difference = Math.Abs((largestSide - 80));
                    var ratio = (80.0) / largestSide;
                    var wRatio = ratio * smallestSide;
                    var diff = largestSide - difference;
                    // Here diff always works out to 80. The shorter side is truncated, so 81 wide
                    // by 300 high becomes 21 by 80. A square image matches neither comparison and
                    // gets wRatio on both sides, so 100 by 100 becomes 80 by 80.
                    var thumb = imageFromFile.GetThumbnailImage((imageFromFile.Width > imageFromFile.Height ? diff : (int)wRatio), (imageFromFile.Height > imageFromFile.Width ? diff : (int)wRatio),
                        new System.Drawing.Image.GetThumbnailImageAbort(this.ThumbnailCallback), IntPtr.Zero);
                    imageFileData = thumb;
                }
                else
                {
                    imageFileData = imageFromFile;
                }

                // save the uploaded image to the database 
                using (System.IO.MemoryStream fs = new System.IO.MemoryStream())
                {
                    // Every upload is stored as PNG, whatever its original format.
                    imageFileData.Save(fs, System.Drawing.Imaging.ImageFormat.Png);
                    UserAvatarImage uaimg = new UserAvatarImage();
                    uaimg.ImageData = fs.ToArray();
                    try
                    {
                        // The old image is deleted only after the new one saves. A failed save
                        // therefore leaves the old avatar in place and the hidden id unchanged.
                        UserAvatarImageService.Save(uaimg);

                        // delete the old avatar if one was existing:
                        UserAvatarImage oldImage = new UserAvatarImage(int.Parse(uxHiddenField_AvatarImageId.Value));
                        if (!oldImage.IsNew)
                            UserAvatarImageService.Delete(oldImage);

                        // update the DOM since we need to load the new image again
                        uxHiddenField_AvatarImageId.Value = uaimg.Identifier.ToString();
                    }
                    catch (DuplicateEntryException ex)
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "duplicateEntryJS", string.Format("alert('An avatar image with the name \"{0}\" already exists.')", HttpUtility.JavaScriptStringEncode(Convert.ToString(ex.Parameters.Get("Name")))), true);
                    }
                }

                // This runs after a duplicate-name failure too, redrawing the avatar from the
                // unchanged hidden id.
                LoadAvatar();
            }
        }
	}
}
