/*
 * Builds an ASP.NET base page that, during initialization, inserts shared stylesheet and script
 * references into the server-side head element. It also offers protected helpers that fill radio
 * buttons, list controls and text boxes from values, and read them back with fallback defaults.
 * Subclasses call the InitUIComponent/InitUiComponent overloads to populate controls and the
 * GetUIComponent...Value methods to read them. The readers swallow exceptions and return an empty
 * string, false or 0. LicensedPageBase validates a license before running the base initialization,
 * so a page that fails the check throws before any head content is added.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Text;

using System.ComponentModel;
using Fenvolia.cSupport.Web.Licensing;

namespace Fenvolia.cSupport.Web.UI
{
	public class PageBase : Page
	{
		/// <summary>
		/// Released by the finalizer when it is non-null.
		/// </summary>
		protected System.Resources.ResourceManager resMgr;
	
        public PageBase()
		{
		}

        protected override void OnInit(EventArgs e)
		{
			// Header is null when the page has no head tag with runat="server", and the head links
			// below need it.
			if(this.Header == null)
			{
			  throw new Exception("The head tag of the page must have runat=\"server\"");
			}

			// TrimEnd('/') makes a root application path "/" into "", so the link becomes
			// "/Common/..." rather than "//Common/..."; an application at "/app" gives
			// "/app/Common/...".
			LiteralControl inputScript = new LiteralControl(string.Format("{1}<script src=\"{0}/Common/script/Input.js\" type=\"text/javascript\"></script>{1}", Request.ApplicationPath.TrimEnd('/'), Environment.NewLine));
			// Each AddAt(0) pushes earlier insertions down, so the head ends up ordered
			// stylesheet, jQuery, cSupport.js, Input.js, the reverse of the order in this method.
			Header.Controls.AddAt(0, inputScript);
			LiteralControl supportScript = new LiteralControl(string.Format("{1}<script src=\"{0}/Common/script/cSupport.js\" type=\"text/javascript\"></script>", Request.ApplicationPath.TrimEnd('/'), Environment.NewLine));
			Header.Controls.AddAt(0, supportScript);
			LiteralControl jqueryScript = new LiteralControl(string.Format("{1}<script src=\"{0}/Common/script/jquery-1.3.2.min.js\" type=\"text/javascript\"></script>", Request.ApplicationPath.TrimEnd('/'), Environment.NewLine));
			Header.Controls.AddAt(0, jqueryScript);
			LiteralControl styleSheet = new LiteralControl(string.Format("{1}<link href=\"{0}/Common/style/cSupport.css\"  rel=\"stylesheet\" type=\"text/css\"/>", Request.ApplicationPath.TrimEnd('/'), Environment.NewLine));
			Header.Controls.AddAt(0, styleSheet);
			// The base initialization runs only after the head links are in place.
			base.OnInit(e);
		}

        protected void InitLocalization()
        {
        }

        ~PageBase()
		{
			if (resMgr != null)
				resMgr.ReleaseAllResources();
		}

		public override void Dispose()
		{
			base.Dispose();
		}

		protected void SetFieldFocus(string fieldName)
		{
			StringBuilder sb = new StringBuilder();
			// The field is addressed by its client name on the first form of the page.
			sb.Append("<script language=\"JavaScript\">document.forms[0].");
			sb.Append(fieldName);
			sb.Append(".focus();</script>");
			// The key "fieldFocusJS" with this page type allows one registration per request, so a
			// later call with the same key does not replace the first focus target.
			Page.ClientScript.RegisterStartupScript(GetType(), "fieldFocusJS", sb.ToString());
		}

		protected string GetLocalizedString(string key)
		{
			// The key is returned unchanged, so labels such as "Yes" and "No" appear as written.
			return key;
		}

        protected void InitUIComponent(RadioButtonList control, bool selectedValue)
       {
          ListItemCollection items = new ListItemCollection();
          items.Add(new ListItem(GetLocalizedString("Yes"),"1"));
          items.Add(new ListItem(GetLocalizedString("No"),"0"));
          // Yes maps to "1" and No to "0", matching the "1" test in GetUIComponentBooleanValue.
          InitUIComponent(control, selectedValue ? "1" : "0",items);
       }
        protected void InitUIComponent(RadioButton rdoYes, RadioButton rdoNo, bool selectedValue)
        {
            rdoYes.Checked = selectedValue;
            rdoNo.Checked = !(selectedValue);
        }
        protected void InitUiComponent(RadioButton rdo0, RadioButton rdo1, int intValue)
        {
            // All buttons are cleared first, so exactly one ends up checked.
            rdo0.Checked = false;
            rdo1.Checked=false;
            switch (intValue)
            {
                case 0:
                    rdo0.Checked = true;
                    break;
                case 1:
                    rdo1.Checked = true;
                    break;

                // Any value other than 0 or 1, for example -1 or 7, checks rdo0.
                default:
                    rdo0.Checked = true;
                    break;
            }
        }
        protected void InitUiComponent(RadioButton rdo0, RadioButton rdo1,RadioButton rdo2, int intValue)
        {
            rdo0.Checked = false;
            rdo1.Checked = false;
            rdo2.Checked = false;
            switch (intValue)
            {
                case 0:
                    rdo0.Checked = true;
                    break;
                case 1:
                    rdo1.Checked = true;
                    break;
                case 2:
                    rdo2.Checked = true;
                    break;

                // Values outside 0 to 2 fall back to rdo0.
                default:
                    rdo0.Checked = true;
                    break;
            }
        }
        protected void InitUiComponent(RadioButton rdo0, RadioButton rdo1, RadioButton rdo2, RadioButton rdo3, int intValue)
        {
            rdo0.Checked = false;
            rdo1.Checked = false;
            rdo2.Checked = false;
            rdo3.Checked = false;
            switch (intValue)
            {
                case 0:
                    rdo0.Checked = true;
                    break;
                case 1:
                    rdo1.Checked = true;
                    break;
                case 2:
                    rdo2.Checked = true;
                    break;
                case 3:
                    rdo3.Checked = true;
                    break;

                // Values outside 0 to 3 fall back to rdo0.
                default:
                    rdo0.Checked = true;
                    break;
            }
        }
        protected void InitUiComponent(RadioButton rdo0, RadioButton rdo1, RadioButton rdo2, RadioButton rdo3, RadioButton rdo4, int intValue)
        {
            rdo0.Checked = false;
            rdo1.Checked = false;
            rdo2.Checked = false;
            rdo3.Checked = false;
            rdo4.Checked = false;

            switch (intValue)
            {
                case 0:
                    rdo0.Checked = true;
                    break;
                case 1:
                    rdo1.Checked = true;
                    break;
                case 2:
                    rdo2.Checked = true;
                    break;
                case 3:
                    rdo3.Checked = true;
                    break;
                case 4:
                    rdo4.Checked = true;
                    break;

                // Values outside 0 to 4 fall back to rdo0.
                default:
                    rdo0.Checked = true;
                    break;
            }
        }
        protected void InitUIComponent(ListControl control, int selectedValue, ListItemCollection items)
        {
            // The integer is turned into its string form, so 3 matches an item whose value is "3".
            InitUIComponent(control, selectedValue.ToString(), items);
        }
        protected void InitUIComponent(ListControl control, string selectedValue, ListItemCollection items)
        {
            // The control is cleared first, so repeated calls replace the items instead of
            // appending to them.
            control.Items.Clear();
            foreach (ListItem li in items)
            {
                control.Items.Add(li);
            }
            // FindByValue returns null when no item matches, IndexOf(null) gives -1, and
            // SelectedIndex -1 leaves nothing selected. With items "1","0" and selectedValue "0",
            // the index is 1.
            control.SelectedIndex = control.Items.IndexOf(control.Items.FindByValue(selectedValue));
        }
        protected void InitUIComponent(DropDownList control, string selectedValue, System.Data.DataSet items)
        {
            control.Items.Clear();
                control.DataSource = items;
                // The DataSet must hold at least one table with at least one column. The first
                // column always supplies the display text.
                control.DataTextField = items.Tables[0].Columns[0].ToString();
                // With two or more columns the second holds the value; with one column, the text
                // and value come from the same column.
                if (items.Tables[0].Columns.Count > 1)
                {
                    control.DataValueField = items.Tables[0].Columns[1].ToString();
                }
                else
                {
                    control.DataValueField = items.Tables[0].Columns[0].ToString();
                }
                control.DataBind();
            // Selection runs after DataBind, because the items exist only once binding has filled
            // the list.
            control.SelectedIndex = control.Items.IndexOf(control.Items.FindByValue(selectedValue));
        }

        protected void InitUIComponent(TextBox control, int intValue)
        {
            try
            {
                // Any failure is ignored, leaving the text box unchanged.
                InitUIComponent(control, intValue.ToString());
            }
            catch { }
        }
        protected void InitUIComponent(TextBox control, string textValue)
        {
            try
            {
                control.Text = textValue;
            }
            catch
            {
                // If setting the text throws, the box is emptied instead.
                control.Text = "";
            }

        }
        protected string GetUIComponentStringValue(TextBox control)
        {
            try
            {
                return control.Text.ToString();
            }
            catch
            {
                return "";
            }
        }
        protected string GetUIComponentStringValue(ListControl control)
        {
            try
            {
                // SelectedItem is null when nothing is selected, and the resulting exception
                // yields "".
                return control.SelectedItem.Value.ToString();
            }
            catch
            {
                return "";
            }
        }

        protected bool GetUIComponentBooleanValue(TextBox control)
        {
            try
            {
                // Only the exact text "1" gives true; "true", " 1" or "yes" give false.
                if (control.Text.ToString() == "1")
                    return true;
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        protected bool GetUIComponentBooleanValue(ListControl control)
        {
            try
            {
                // True only when the selected value is exactly "1". No selection throws and yields
                // false.
                if (control.SelectedItem.Value.ToString() == "1")
                    return true;
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }


        protected int GetUIComponentIntegerValue(TextBox control)
        {
            try
            {
                // Convert.ToInt16 limits input to -32768..32767. "40000" overflows and "abc" or ""
                // fail to parse, and each of these returns 0.
                return Convert.ToInt16(control.Text.ToString());
            }
            catch
            {
                return 0;
            }
        }

        protected int GetUIComponentIntegerValue(ListControl control)
        {
            try
            {
                // The same Int16 range and 0 fallback apply to the selected value, and no
                // selection also returns 0.
                return Convert.ToInt16(control.SelectedItem.Value.ToString());
            }
            catch
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Declares the license provider that the licensing check in OnInit uses for this type.
    /// </summary>
    [LicenseProvider(typeof(Xheo.Licensing.ExtendedLicenseProvider))]
    public class LicensedPageBase : PageBase
	{
		public LicensedPageBase()
		{
		}

		protected override void OnInit(EventArgs e)
		{
            // Validation is keyed on LicensedPageBase rather than the concrete subclass, so every
            // derived page is checked against the same license.
            Fenvolia.cSupport.Web.Licensing.LicenseManager.LicenseDetails details = Fenvolia.cSupport.Web.Licensing.LicenseManager.Validate(typeof(LicensedPageBase), this);
				
			// Outside the maintenance window the license is not valid for this version.
			if (!details.HasMaintenanceLimit || !details.MaintenanceIsCurrent)
			{
				throw new LicenseException(typeof(LicensedPageBase), this, "The license file currently in use for this system is not valid for this verison of the application.");
			}
            // The head links from PageBase are added only after the license check passes.
            base.OnInit(e);

		}
    }
}
