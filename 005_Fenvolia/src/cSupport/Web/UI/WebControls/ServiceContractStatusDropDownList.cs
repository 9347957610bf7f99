/*
 * A drop-down list of service contract statuses whose item values encode the status type number
 * and the status identifier as 'type:identifier'. DataBind fills it from a
 * ServiceContractStatusCollection. The SelectedServiceContractStatus setter selects a status and
 * adds it when absent, and the getter loads the selected status back through the service from the
 * identifier part. OnPreRender registers, once per page, a script with type-name constants, a
 * setStatus function that selects or appends an option in the same value format, and
 * getStatusType. With DisplayType on, item text gets the type name in brackets unless the label
 * already equals it, on server and client alike.
 */
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.UI.WebControls
{
    /// <summary>
    /// Represents a dropdown list that displays available service contract statuses.
    /// </summary>
    [ToolboxData("<{0}:ServiceContractStatusDropDownList runat=server></{0}:ServiceContractStatusDropDownList>")]
    public class ServiceContractStatusDropDownList : DropDownList
    {
        #region Script Constants

        /// <summary>
        /// One key per control type, so the script block is emitted once per page however many of
        /// these lists it holds.
        /// </summary>
        private const string SCRIPT_KEY = "ServiceContractStatusScripts";

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ServiceContractStatusDropDownList()
        {
        }

        #endregion

        #region Properties

        #region DisplayType

        /// <summary>
        /// Gets or sets a value that indicates if statuses should have their type displayed after
        /// the status name (e.g., "Pending (Suspended)").
        /// </summary>
        [Category("Appearance"), DefaultValue(false), Bindable(false)]
        public bool DisplayType
        {
            get
            {
                return _displayType;
            }
            set
            {
                _displayType = value;
            }
        }
        private bool _displayType = false;
        #endregion

        #region SelectedServiceContractStatus

        /// <summary>
        /// Gets or sets the selected service contract status.
        /// </summary>
        public ServiceContractStatus SelectedServiceContractStatus
        {
            get
            {
                // Parses the item value. In '2:15' the colon is at index 1, so 15 is the
                // identifier loaded; the type part is not used here.
                int seperatorIndex = SelectedValue.IndexOf(":");
                // An empty SelectedValue, as with no items, has no colon and gives null.
                if (seperatorIndex == -1)
                {
                    return null;
                }

                int identifier = int.Parse(SelectedValue.Substring(seperatorIndex + 1));
                // Every read goes to the service, so repeated reads load the status again each
                // time.
                return Fenvolia.cSupport.Services.ServiceContractStatusService.Get(identifier, new ServiceContractStatusLoadSpan(true));
            }
            set
            {
                // We ignore this if the status is null
                if (value == null)
                {
                    return;
                }

                // We have to make sure that the selected service contract status is selected in the drop down.
                // If it's not in the drop down, we'll have to add it.  Loading servicecontractstatuses is expensive, so
                // we want to avoid it if possible.

                // Start by deselecting the selected index
                SelectedIndex = -1;

                // Let's see if it's in the list
                ListItem statusItem = Items.FindByValue(((int)value.Type).ToString() + ":" + value.Identifier.ToString());
                // The value searched for is built exactly as AddServiceContractStatusItem builds
                // it, so the two formats must change together.
                if (statusItem == null)
                {
                    // Well, we didn't find it, so we'll have to add it
                    statusItem = AddServiceContractStatusItem(value);
                }
                // Clearing SelectedIndex first leaves this as the only selected item, since a
                // DropDownList holds a single selection.
                statusItem.Selected = true;
            }
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Only a ServiceContractStatusCollection source rebuilds the items; any other source, or
        /// none, leaves Items as they are. base.DataBind is not called, so DataTextField and
        /// DataValueField are not used.
        /// </summary>
        public override void DataBind()
        {
            // Ok, let's see if we have a data source
            if (DataSource != null && DataSource is ServiceContractStatusCollection)
            {
                // Clear the items
                Items.Clear();
                
                // Let's populate it with the data
                foreach (ServiceContractStatus status in (ServiceContractStatusCollection)DataSource)
                {
                    // Add it
                    AddServiceContractStatusItem(status);
                }
            }
        }

        #region OnPreRender

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Registering in OnPreRender writes the final ClientID and DisplayType values into the
            // generated script.
            RegisterClientScript();
        }

        #endregion

        #region AddServiceContractStatusItem

        /// <summary>
        /// Always appends a new item, even when one with the same value exists; the setter checks
        /// with FindByValue first.
        /// </summary>
        public ListItem AddServiceContractStatusItem(ServiceContractStatus status)
        {
            // Otherwise, it doesn't exist, so we have to add it to the drop down list
            ListItem statusItem = new ListItem();
            if (_displayType)
            {
                // The trimmed, lowercased label is compared with the lowercased type name. Label
                // 'Active' with type Active shows 'Active', while label 'Pending' with type
                // Suspended shows 'Pending (Suspended)'.
                if (status.Label.ToLower().Trim() == status.Type.ToString().ToLower())
                {
                    statusItem.Text = status.Label;
                }
                else
                {
                    statusItem.Text = status.Label + " (" + status.Type.ToString() + ")";
                }
            }
            else
            {
                statusItem.Text = status.Label;
            }
            // The enum's number, not its name, goes before the colon, and the identifier after it.
            statusItem.Value = ((int)status.Type).ToString() + ":" + status.Identifier.ToString();

            // Add the item
            Items.Add(statusItem);

            // Return it
            return statusItem;
        }

        #endregion

        #region RegisterClientScript

        private void RegisterClientScript()
        {
            // The check and the registration use the same type and key, so only the first list on
            // a page registers, and its ClientID is the one written into setStatus and
            // getStatusType.
            if (!Page.ClientScript.IsClientScriptBlockRegistered(GetType(), SCRIPT_KEY))
            {
                // Initialize the script string builder
                StringBuilder scriptBuilder = new StringBuilder();

                // Define the status type enum constants
                scriptBuilder.Append("// Status constants\n");
                // These constants hold the enum names produced by ToString, such as 'Active'.
                scriptBuilder.Append("var STATUS_TYPE_ACTIVE       = '");
                scriptBuilder.Append(ServiceContractStatusTypes.Active.ToString() + "';\n");
                scriptBuilder.Append("var STATUS_TYPE_INACTIVE       = '");
                scriptBuilder.Append(ServiceContractStatusTypes.Inactive.ToString() + "';\n");
                scriptBuilder.Append("var STATUS_TYPE_SUSPENDED       = '");
                scriptBuilder.Append(ServiceContractStatusTypes.Suspended.ToString() + "';\n");
                scriptBuilder.Append("var STATUS_TYPE_EXPIRED     = '");
                scriptBuilder.Append(ServiceContractStatusTypes.Expired.ToString());
                scriptBuilder.Append("';\n\n");

                // Implement the set state function
                scriptBuilder.Append("/********************************\n");
                scriptBuilder.Append("* Sets the status of the ServiceContract ticket.  If the new\n");
                scriptBuilder.Append("* status doesn't exist in the status drop down list, then\n");
                scriptBuilder.Append("* it is added.\n");
                scriptBuilder.Append("*******************************/\n");
                // setStatus clears the selection, marks the option whose value equals type + ':' +
                // identifier, and appends a new selected option when none matched.
                scriptBuilder.Append("function setStatus( label, type, identifier )\n");
                scriptBuilder.Append("{\n");
                scriptBuilder.Append("    var statusList = $('#");
                scriptBuilder.Append(ClientID);
                scriptBuilder.Append("');\n");
                scriptBuilder.Append("    var statusValue = type + ':' + identifier;\n");
                scriptBuilder.Append("    statusList.attr('selectedIndex', '-1');\n");
                scriptBuilder.Append("    statusList.children().each(function()\n");
                scriptBuilder.Append("    {\n");
                scriptBuilder.Append("        if(this.value == statusValue)\n");
                scriptBuilder.Append("        {\n");
                scriptBuilder.Append("            this.selected = true;\n");
                // Returning nothing from an each callback goes on to the next option; only
                // returning false would stop the loop.
                scriptBuilder.Append("            return;\n");
                scriptBuilder.Append("        }\n");
                scriptBuilder.Append("    });\n");
                // The :selected count is zero only when no option matched, which is when the add
                // script below runs.
                scriptBuilder.Append("    if(statusList.children(':selected').size() == 0)\n");
                scriptBuilder.Append("    {\n");
                scriptBuilder.Append(GetAddStatusSctipt());
                scriptBuilder.Append("    }\n");
                scriptBuilder.Append("}\n\n");

                // Implement the get status type function
                scriptBuilder.Append("/********************************\n");
                scriptBuilder.Append("* Retrieves the current type of status.\n");
                scriptBuilder.Append("*******************************/\n");
                scriptBuilder.Append("// Retrieves the current type of status\n");
                scriptBuilder.Append("function getStatusType()\n");
                scriptBuilder.Append("{\n");
                scriptBuilder.Append("    var selectedStatus = $('#");
                scriptBuilder.Append(ClientID);
                scriptBuilder.Append(" option:selected').val();\n");
                // Returns the text before the colon of the selected value, which is the numeric
                // type, such as '2' from '2:15'.
                scriptBuilder.Append("    return selectedStatus.substring(0, selectedStatus.indexOf(':'));\n");
                scriptBuilder.Append("}\n");

                // Register the script
                Page.ClientScript.RegisterClientScriptBlock(GetType(), SCRIPT_KEY, scriptBuilder.ToString(), true);
            }
        }

        #endregion

        #region GetAddStatusScript

        /// <summary>
        /// Builds the body of setStatus's no-match branch and relies on label, type, statusValue
        /// and statusList already being in scope there.
        /// </summary>
        private string GetAddStatusSctipt()
        {
            StringBuilder scriptBuilder = new StringBuilder();
            if (DisplayType == true)
            {
                scriptBuilder.Append("var typeName;\n\n");
                // The JavaScript switch compares with strict equality against quoted numbers, so
                // type must reach setStatus as a string, such as '2' rather than 2.
                scriptBuilder.Append("        switch( type )\n");
                scriptBuilder.Append("        {\n");
                scriptBuilder.Append("            case '");
                // Each case maps an enum's number to the same name ToString gives on the server.
                ServiceContractStatusTypes type = ServiceContractStatusTypes.Active;
                scriptBuilder.Append(((int)type).ToString());
                scriptBuilder.Append("':\n");
                scriptBuilder.Append("                typeName = '");
                scriptBuilder.Append(type.ToString());
                scriptBuilder.Append("';\n");
                scriptBuilder.Append("                break;\n");
                scriptBuilder.Append("            case '");
                type = ServiceContractStatusTypes.Inactive;
                scriptBuilder.Append(((int)type).ToString());
                scriptBuilder.Append("':\n");
                scriptBuilder.Append("                typeName = '");
                scriptBuilder.Append(type.ToString());
                scriptBuilder.Append("';\n");
                scriptBuilder.Append("                break;\n");
                scriptBuilder.Append("            case '");
                type = ServiceContractStatusTypes.Suspended;
                scriptBuilder.Append(((int)type).ToString());
                scriptBuilder.Append("':\n");
                scriptBuilder.Append("                typeName = '");
                scriptBuilder.Append(type.ToString());
                scriptBuilder.Append("';\n");
                scriptBuilder.Append("                break;\n");
                scriptBuilder.Append("            case '");
                type = ServiceContractStatusTypes.Expired;
                scriptBuilder.Append(((int)type).ToString());
                scriptBuilder.Append("':\n");
                scriptBuilder.Append("                typeName = '");
                scriptBuilder.Append(type.ToString());
                scriptBuilder.Append("';\n");
                scriptBuilder.Append("                break;\n");
                scriptBuilder.Append("        }\n\n");
                // Mirrors the server-side check in AddServiceContractStatusItem, adding '
                // (TypeName)' unless the label equals the type name ignoring case.
                scriptBuilder.Append("        if( label.toLowerCase() != typeName.toLowerCase() )\n");
                scriptBuilder.Append("        {\n");
                scriptBuilder.Append("            label += ' (';\n");
                scriptBuilder.Append("            label += typeName;\n");
                scriptBuilder.Append("            label += ')';\n");
                scriptBuilder.Append("        }\n");
            }

            // Runs whether or not DisplayType is set: appends an option with the 'type:identifier'
            // value, selects it, and shows the possibly extended label.
            scriptBuilder.Append("        statusList.append($(document.createElement('option')).attr('value', statusValue).attr('selected', true).text(label));\n");

            return scriptBuilder.ToString();
        }

        #endregion

        #endregion
    }
}
