/*
 * Lists incident statuses in a drop-down and stores each one as the value "type:identifier", where
 * type is the integer of its IncidentStatusTypes value. DataBind fills the items from an
 * IncidentStatusCollection. SelectedIncidentStatus reads the selection back by parsing the
 * identifier and loading the status from IncidentStatusService, and assigning a status selects its
 * item or appends one. Before rendering, the control registers page script with status constants
 * and the setStatus and getStatusType functions, which use jQuery and follow the same value format
 * on the client.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.UI.WebControls
{
	[ToolboxData("<{0}:IncidentStatusDropDownList runat=server></{0}:IncidentStatusDropDownList>")]
	public class IncidentStatusDropDownList : DropDownList
	{
		private const string SCRIPT_KEY = "IncidentStatusScripts";

		/// <summary>
		/// When true, item text gets the type name appended in parentheses, both for server-built
		/// items and for options added by script.
		/// </summary>
		private bool _displayType = false;

		[Category( "Appearance" ), Bindable( false ), DefaultValue("false")]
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

		/// <summary>
		/// Gets or sets the currently selected IncidentStatus object.
		/// </summary>
		public IncidentStatus SelectedIncidentStatus
		{
			get
			{
				// With nothing selected SelectedValue is empty, has no colon, and null is
				// returned. The part after the first colon is parsed as the identifier, so "2:15"
				// loads status 15; each read queries the service again.
				int index = this.SelectedValue.IndexOf( ":" );
				if( index == -1 ) { return null; }

				int id = int.Parse( this.SelectedValue.Substring(index + 1) );

				return IncidentStatusService.Get( id, new IncidentStatusLoadSpan( true ) );
			}

			set
			{
				// Assigning null leaves the current selection unchanged.
				if( value == null ) { return; }

				// Any existing selection is cleared first, because a DropDownList with more than
				// one selected item throws when it renders.
				this.SelectedIndex = -1;
				ListItem item = this.Items.FindByValue( ( (int)value.Type ).ToString() + ":" + value.Identifier.ToString() );
				if( item == null )
				{
					// A status that is not in the list is appended at the end instead of being
					// rejected.
					item = AddIncidentStatusItem( value );
				}
				item.Selected = true;
			}
		}

		#region Overridden UIControl Methods
		/// <summary>
		/// All items are replaced only when DataSource is an IncidentStatusCollection. Any other
		/// source, or none, leaves the items as they are, and the base data binding is not run.
		/// </summary>
		public override void DataBind()
		{
			if( DataSource != null && DataSource is IncidentStatusCollection )
			{
				this.Items.Clear();

				foreach( IncidentStatus status in ((IncidentStatusCollection)DataSource) )
				{
					AddIncidentStatusItem( status );
				}
			}
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			RegisterClientScript();
		}
		#endregion

		/// <summary>
		/// With DisplayType on, the trimmed, lowercased label is compared to the type name. Label
		/// "Waiting" with type Suspended becomes "Waiting (Suspended)", while label "Open" with
		/// type Open stays "Open". The item is appended and returned so the caller can select it.
		/// </summary>
		public ListItem AddIncidentStatusItem( IncidentStatus status )
		{
			ListItem temp = new ListItem();

            if (this._displayType)
            {
                if (status.Label.ToLower().Trim() == status.Type.ToString().ToLower())
                {
                    temp.Text = status.Label;
                }
                else
                {
                    temp.Text = status.Label + " (" + status.Type.ToString() + ")";
                }
            }
            else
            {
                temp.Text = status.Label;
            }

            temp.Value = ((int)status.Type).ToString() + ":" + status.Identifier.ToString();

			this.Items.Add( temp );

			return temp;
		}

		#region Private Methods

		// This function writes the client script for this control
		private void RegisterClientScript()
		{
			// The script is registered once per page per control type. With several of these lists
			// on a page, only the first to pre-render writes it, so setStatus and getStatusType
			// target that list's ClientID and follow its DisplayType.
			if( !this.Page.ClientScript.IsClientScriptBlockRegistered( this.GetType(), SCRIPT_KEY ) )
			{
				StringBuilder script = new StringBuilder();

                script.Append("// Status constants\n");
                // These constants hold the enum names from ToString, whereas option values hold
                // the integer form.
                script.Append("var STATUS_TYPE_OPEN       = '"); script.Append(IncidentStatusTypes.Open.ToString() + "';\n");
                script.Append("var STATUS_TYPE_CLOSED     = '"); script.Append(IncidentStatusTypes.Closed.ToString()); script.Append("';\n");
                script.Append("var STATUS_TYPE_SUSPENDED  = '"); script.Append(IncidentStatusTypes.Suspended.ToString()); script.Append("';\n");
                script.Append("var STATUS_TYPE_REOPENED   = '"); script.Append(IncidentStatusTypes.Reopened.ToString()); script.Append("';\n");
                script.Append("var STATUS_TYPE_SCHEDULED   = '"); script.Append(IncidentStatusTypes.Scheduled.ToString()); script.Append("';\n\n");

                script.Append("/********************************\n");
				script.Append("* Sets the status of the Incident ticket.  If the new\n");
				script.Append("* status doesn't exist in the status drop down list, then\n");
				script.Append("* it is added.\n");
				script.Append("*******************************/\n");
				// setStatus builds the same "type:identifier" value as AddIncidentStatusItem,
				// clears the selection and selects the matching option. When nothing matched, it
				// appends an option using the script from GetAddStatusSctipt.
				script.Append("function setStatus( label, type, identifier )\n");
				script.Append("{\n");
				script.Append("    var statusList = $('#"); script.Append(this.ClientID); script.Append("');\n");
                script.Append("    var statusValue = type + ':' + identifier;\n");
				script.Append("    statusList.attr('selectedIndex', '-1');\n");
				script.Append("    statusList.children().each(function()\n");
				script.Append("    {\n");
				script.Append("        if(this.value == statusValue)\n");
				script.Append("        {\n");
				script.Append("            this.selected = true;\n");
				script.Append("            return;\n");
				script.Append("        }\n");
				script.Append("    });\n");
				script.Append("    if(statusList.children(':selected').size() == 0)\n");
				script.Append("    {\n");
				script.Append(this.GetAddStatusSctipt());
				script.Append("    }\n");
				script.Append("}\n\n");

                script.Append("/********************************\n");
                script.Append("* Retrieves the current type of status.\n");
                script.Append("*******************************/\n");
                script.Append("// Retrieves the current type of status\n");
                // getStatusType returns the text before the colon of the selected value, which is
                // the integer type.
                script.Append("function getStatusType()\n");
                script.Append("{\n");
                script.Append("    var statusList = $('#"); script.Append(this.ClientID); script.Append(" option:selected').val();\n");
                script.Append("    return statusList.substring(0, statusList.indexOf(':'));\n");
                script.Append("}\n");

				this.Page.ClientScript.RegisterClientScriptBlock( this.GetType(), SCRIPT_KEY, script.ToString(), true );
			}
		}

		/// <summary>
		/// Returns the body that setStatus uses to append a missing option. With DisplayType on, it
		/// adds a switch that maps each type's integer, as a quoted string, to its name, and
		/// appends " (Name)" unless the label already equals that name ignoring case, as
		/// AddIncidentStatusItem does. The cases are strings and switch compares strictly, so
		/// setStatus must receive type as a string such as '2' for one of the five types.
		/// </summary>
		private string GetAddStatusSctipt()
		{
            IncidentStatusTypes type;
			StringBuilder addStatusScript = new StringBuilder();

			if( this.DisplayType )
			{
				addStatusScript.Append("var typeName;\n\n");
				addStatusScript.Append("        switch( type )\n");
				addStatusScript.Append("        {\n");
				// type is reassigned in each case so the same value supplies both the case number
				// and the name.
				addStatusScript.Append("            case '"); type = IncidentStatusTypes.Open; addStatusScript.Append(((int)type).ToString()); addStatusScript.Append("':\n");
				addStatusScript.Append("                typeName = '"); addStatusScript.Append(type.ToString()); addStatusScript.Append("';\n");
				addStatusScript.Append("                break;\n");
				addStatusScript.Append("            case '"); type = IncidentStatusTypes.Closed; addStatusScript.Append(((int)type).ToString()); addStatusScript.Append("':\n");
				addStatusScript.Append("                typeName = '"); addStatusScript.Append(type.ToString()); addStatusScript.Append("';\n");
				addStatusScript.Append("                break;\n");
				addStatusScript.Append("            case '"); type = IncidentStatusTypes.Suspended; addStatusScript.Append(((int)type).ToString()); addStatusScript.Append("':\n");
				addStatusScript.Append("                typeName = '"); addStatusScript.Append(type.ToString()); addStatusScript.Append("';\n");
				addStatusScript.Append("                break;\n");
				addStatusScript.Append("            case '"); type = IncidentStatusTypes.Reopened; addStatusScript.Append(((int)type).ToString()); addStatusScript.Append("':\n");
				addStatusScript.Append("                typeName = '"); addStatusScript.Append(type.ToString()); addStatusScript.Append("';\n");
				addStatusScript.Append("                break;\n");
				addStatusScript.Append("            case '"); type = IncidentStatusTypes.Scheduled; addStatusScript.Append(((int)type).ToString()); addStatusScript.Append("':\n");
				addStatusScript.Append("                typeName = '"); addStatusScript.Append(type.ToString()); addStatusScript.Append("';\n");
				addStatusScript.Append("                break;\n");
				addStatusScript.Append("        }\n\n");
				addStatusScript.Append("        if( label.toLowerCase() != typeName.toLowerCase() )\n");
				addStatusScript.Append("        {\n");
				addStatusScript.Append("            label += ' (';\n");
				addStatusScript.Append("            label += typeName;\n");
				addStatusScript.Append("            label += ')';\n");
				addStatusScript.Append("        }\n");
			}
			addStatusScript.Append("        statusList.append($(document.createElement('option')).attr('value', statusValue).attr('selected', true).text(label));\n");

			return addStatusScript.ToString();
		}
		#endregion
	}
}
