using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI.WebControls;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.ServiceContractManagement
{
    /// <summary>
    /// Makes or edits a service contract template (ViewConfigDocuments' list opens it with the template's ID,
    /// its Create link without one): the values a new contract takes from it, saved by ServiceContractTemplateService.
    /// </summary>
    public class ServiceContractTemplatePage : Fenvolia.cSupport.Web.UI.LicensedPageBase
    {
        protected HiddenField uxHiddenField_Identifier;
        protected TextBox uxTextBox_Name;
        protected DropDownList uxDropDownList_Type;
        protected ServiceContractStatusDropDownList uxDropDownList_Status;
        protected CheckBox uxCheckBox_AvailableToReps;
        protected RadioButtonList uxRadioButtonList_DurationCountType;
        protected CheckBoxList uxCheckBoxList_DurationEntitySelection;
        protected TextBox uxTextBox_DurationCount;
        protected CheckBox uxCheckBox_EnableAutomatedReminder;
        protected TextBox uxTextBox_ReminderValueOne;
        protected TextBox uxTextBox_ReminderValueTwo;
        protected TextBox uxTextBox_Comments;
        protected Button uxButton_Save;
        protected Button uxButton_Delete;

        /// <summary>
        /// The first request reads the template's ID from the query string (none, or 0, for a new template) and
        /// fills the fields from it; postbacks keep the ID in the hidden field.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                int identifier;
                int.TryParse(Request.QueryString["ID"], out identifier);
                uxHiddenField_Identifier.Value = identifier.ToString();

                uxDropDownList_Type.Items.Add(new ListItem(ServiceContractType.DurationStringValue, ServiceContractType.Duration.ToString()));
                uxDropDownList_Type.Items.Add(new ListItem(ServiceContractType.CountStringValue, ServiceContractType.Count.ToString()));
                uxDropDownList_Type.Items.Add(new ListItem(ServiceContractType.BothStringValue, ServiceContractType.Both.ToString()));

                var statusLoadSpan = new ServiceContractStatusLoadSpan(false);
                statusLoadSpan.Label.Load = true;
                statusLoadSpan.Type.Load = true;
                uxDropDownList_Status.DataSource = ServiceContractStatusCollectionService.Get(statusLoadSpan, false, true);
                uxDropDownList_Status.DataBind();

                uxButton_Delete.Visible = identifier > 0;
                if (identifier > 0)
                {
                    LoadFieldValues(ServiceContractTemplateService.Get(identifier, new ServiceContractTemplateLoadSpan(true)));
                }
            }
        }

        /// <summary>
        /// The fields from the template, the reverse of uxButton_Save_Click: hours counted as minutes are shown as
        /// hours, the counted work items as the entities checked.
        /// </summary>
        private void LoadFieldValues(ServiceContractTemplate template)
        {
            uxTextBox_Name.Text = template.Name;
            uxDropDownList_Type.SelectedValue = ((int)template.ContractType).ToString();
            uxDropDownList_Status.SelectedServiceContractStatus = template.Status;
            uxCheckBox_AvailableToReps.Checked = template.AvailableToReps;

            bool hours = template.DurationCountType == DurationCountType.Hours;
            uxRadioButtonList_DurationCountType.SelectedIndex = hours ? 0 : 1;
            foreach (ListItem entityItem in uxCheckBoxList_DurationEntitySelection.Items)
            {
                entityItem.Selected = ((int)template.DurationCountType & int.Parse(entityItem.Value)) > 0;
            }
            uxTextBox_DurationCount.Text = (hours ? template.DurationCount / 60 : template.DurationCount).ToString();

            uxCheckBox_EnableAutomatedReminder.Checked = template.EnableAutomatedReminder;
            uxTextBox_ReminderValueOne.Text = (hours && template.ContractType != ServiceContractType.Duration ? template.ReminderValueOne / 60 : template.ReminderValueOne).ToString();
            uxTextBox_ReminderValueTwo.Text = template.ReminderValueTwo.ToString();
            uxTextBox_Comments.Text = template.Comments;
        }

        /// <summary>
        /// Saves the template as the service contract page saves a contract's values (hours as minutes, the work
        /// items counted as the sum of the entities checked), then goes back to the templates list. A template of the
        /// same name stays on the page with an alert.
        /// </summary>
        protected void uxButton_Save_Click(object sender, EventArgs e)
        {
            int identifier = int.Parse(uxHiddenField_Identifier.Value);
            ServiceContractTemplate template = identifier > 0
                ? ServiceContractTemplateService.Get(identifier, new ServiceContractTemplateLoadSpan(true))
                : new ServiceContractTemplate();

            template.Name = uxTextBox_Name.Text.Trim();
            template.ContractType = (ServiceContractType)int.Parse(uxDropDownList_Type.SelectedValue);
            if (uxDropDownList_Status.SelectedServiceContractStatus != null)
            {
                template.Status = uxDropDownList_Status.SelectedServiceContractStatus;
            }
            template.AvailableToReps = uxCheckBox_AvailableToReps.Checked;

            int durationCountType = DurationCountType.Hours;
            if (uxRadioButtonList_DurationCountType.SelectedIndex != 0)
            {
                durationCountType = 0;
                foreach (ListItem entityItem in uxCheckBoxList_DurationEntitySelection.Items)
                {
                    if (entityItem.Selected)
                    {
                        durationCountType += int.Parse(entityItem.Value);
                    }
                }
            }
            template.DurationCountType = (DurationCountType)durationCountType;
            bool hours = template.DurationCountType == DurationCountType.Hours;

            int count;
            int.TryParse(uxTextBox_DurationCount.Text, out count);
            template.DurationCount = template.ContractType == ServiceContractType.Duration ? 0 : count * (hours ? 60 : 1);

            template.EnableAutomatedReminder = uxCheckBox_EnableAutomatedReminder.Checked;
            int reminder;
            int.TryParse(uxTextBox_ReminderValueOne.Text, out reminder);
            template.ReminderValueOne = reminder * (hours && template.ContractType != ServiceContractType.Duration ? 60 : 1);
            int.TryParse(uxTextBox_ReminderValueTwo.Text, out reminder);
            template.ReminderValueTwo = reminder;
            template.Comments = uxTextBox_Comments.Text;

            try
            {
                ServiceContractTemplateService.Save(template);
                Response.Redirect("../ViewConfigDocuments.aspx?menuid=" + HttpUtility.UrlEncode(Request.QueryString["menuid"]), true);
            }
            catch (DuplicateEntryException duplicate)
            {
                ScriptManager.RegisterClientScriptBlock(this, GetType(), "duplicateEntryJS",
                    "alert('A service contract template with the name \"" + HttpUtility.JavaScriptStringEncode(Convert.ToString(duplicate.Parameters.Get("Name"))) + "\" already exists.');", true);
            }
        }

        /// <summary>Deletes the template shown and goes back to the templates list.</summary>
        protected void uxButton_Delete_Click(object sender, EventArgs e)
        {
            int identifier = int.Parse(uxHiddenField_Identifier.Value);
            if (identifier > 0)
            {
                ServiceContractTemplateService.Delete(new ServiceContractTemplate(identifier));
                Response.Redirect("../ViewConfigDocuments.aspx?menuid=" + HttpUtility.UrlEncode(Request.QueryString["menuid"]), true);
            }
        }
    }
}
