/*
 * Lists custom change types in a drop-down whose item values have the form
 * "typeNumber:identifier", and emits client functions that read and set the same list. Items come
 * from DataBind over a CustomChangeTypeCollection or from AddCustomChangeTypeItem.
 * SelectedCustomChangeType turns the selected value back into an entity through the service, or
 * adds a missing entity before selecting it. During pre-render the control writes JavaScript
 * constants plus setChangeType and getChangeType, which use the same value format, so an option
 * identifies a type the same way on server and client.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Web.UI.WebControls;
using System.Web.UI;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Web.UI.WebControls
{
  /// <summary>
  /// Drop down list listing custom change types.  
  /// </summary>
  [ToolboxData("<{0}:CustomChangeTypeDropDownList runat=server></{0}:CustomChangeTypeDropDownList>")]
  public class CustomChangeTypeDropDownList : DropDownList
  {
      /// <summary>
      /// The key is shared by every instance of this type, so the script is emitted once per page.
      /// The generated functions use the client ID of whichever instance registers first.
      /// </summary>
      private const string SCRIPT_KEY = "CustomChangeTypeScripts";
      /// <summary>
      /// Read both when items are built and when the client script is generated, so it must be set
      /// before DataBind and before pre-render to affect either.
      /// </summary>
      private bool _displayType = false;

      /// <summary>
      /// Display the custom change type with it's type in brackets, default is false
      /// </summary>
      [Category( "Appearance" ),
      Bindable( false ),
      DefaultValue( false )]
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
      /// Gets or sets the currently selected custom change type.  
      /// </summary>
      public CustomChangeType SelectedCustomChangeType
      {
          get 
          {
              // Only the part after the first colon is used, because the service is looked up by
              // identifier alone; "3:27" gives index 1, then "27", then 27. With no items
              // SelectedValue is empty, IndexOf returns -1 and the result is null. A non-integer
              // after the colon makes int.Parse throw.
              int index = SelectedValue.IndexOf( ":" );
              if( index == -1 )
              {
                  return null;
              }
              int ccTypeID = int.Parse( SelectedValue.Substring( index + 1 ) ); 
              return CustomChangeTypeService.Get( ccTypeID, new CustomChangeTypeLoadSpan( true ) );
          }
          set 
          {
              // A null value leaves the current selection unchanged rather than clearing it.
              if (value == null)
                  return;
              // Clearing first keeps a single selected item; otherwise a previously selected item
              // would stay selected alongside the new one, which a DropDownList rejects when it
              // renders.
              SelectedIndex = -1;

              // The key is built exactly as AddCustomChangeTypeItem builds item values; if the two
              // formats drifted apart, every set would append a duplicate item.
              ListItem item = Items.FindByValue( ((int)value.Type).ToString() + ":" + value.Identifier.ToString() );
              if( item == null )
              {
                  item = AddCustomChangeTypeItem( value );
              }
              item.Selected = true;
          }
      }

      /// <summary>
      /// Performs data binding for the drop down list.  
      /// </summary>
      public override void DataBind()
      {
          // Only a CustomChangeTypeCollection is handled; a null or any other data source leaves
          // the items as they are. Clearing first means a second bind replaces the items instead
          // of appending to them.
          if( this.DataSource != null && this.DataSource is CustomChangeTypeCollection )
          {
              this.Items.Clear();

              foreach( CustomChangeType node in (CustomChangeTypeCollection)this.DataSource )
              {
                  AddCustomChangeTypeItem( node );
              }
          }
      }

      /// <summary>
      /// Add the needed client script and nested assets
      /// to the page.  
      /// </summary>
      protected override void OnPreRender(EventArgs e)
      {
          base.OnPreRender (e);
          // Runs on every pre-render, but the registration check below keeps the script to a
          // single copy per page.
          RegisterClientScript();
      }

      /// <summary>
      /// Adds a new custom change type item to the drop down list.  
      /// </summary>
      /// <param name="customChangeType">The custom change type to add as an item.</param>
      public ListItem AddCustomChangeTypeItem( CustomChangeType customChangeType )
      {
          ListItem newItem = new ListItem();
          if( this.DisplayType == true )
          {
              // The label is compared case-insensitively and trimmed against the enum name; a
              // label "Urgent" of type Emergency shows "Urgent (Emergency)", while a label "
              // emergency " shows unchanged.
              if( customChangeType.Label.ToLower().Trim() == customChangeType.Type.ToString().ToLower() )
              {
                  newItem.Text = customChangeType.Label;
              }
              else
              {
                  newItem.Text = customChangeType.Label + " (" + customChangeType.Type.ToString() + ")";
              }
          }
          else
          {
            newItem.Text = customChangeType.Label;
          }
          // A Type converting to 3 with Identifier 27 gives "3:27"; the selected-type getter and
          // the client functions split on this colon.
          newItem.Value = ( (int)customChangeType.Type ).ToString() + ":" + customChangeType.Identifier.ToString();
          this.Items.Add( newItem );
          return newItem;
      }

      /// <summary>
      /// Registers the client script needed by the drop down list.  
      /// </summary>
      private void RegisterClientScript()
      {
          // The DisplayType of the instance that registers first also decides whether the
          // generated setChangeType formats labels with their type.
          if( !Page.ClientScript.IsClientScriptBlockRegistered( GetType(), SCRIPT_KEY ) )
          {
              StringBuilder script = new StringBuilder();

              script.Append( "// Status constants\n" );
              script.Append( "var CHANGE_TYPE_NORMAL      = '" );
              // Enum ToString yields member names, so these constants hold names, whereas
              // getChangeType returns the number before the colon.
              script.Append( ChangeType.Normal.ToString() + "';\n" );
              script.Append( "var CHANGE_TYPE_EMERGENCY      = '" );
              script.Append( ChangeType.Emergency.ToString() + "';\n" );
              script.Append( "var CHANGE_TYPE_STANDARD     = '" );
              script.Append( ChangeType.Standard.ToString() );
              script.Append( "';\n\n" );

              script.Append( "/********************************\n" );
              script.Append( "* Sets the change type of the change ticket.  If the new\n" );
              script.Append( "* change type doesn't exist in the change type drop down list, then\n" );
              script.Append( "* it is added.\n" );
              script.Append( "*******************************/\n" );
              script.Append( "function setChangeType( label, type, identifier )\n" );
              script.Append( "{\n" );
              script.Append( "    var changeTypeList = $('#" );
              script.Append(this.ClientID);
              script.Append( "');\n");

              script.Append( "    var changeTypeValue = type + ':' + identifier;\n" );

              // Clearing the selection first means that, if no option matches, the :selected check
              // below finds none and a new option is added.
              script.Append( "    changeTypeList.attr('selectedIndex', '-1');\n" );
              script.Append("    changeTypeList.children().each(function()");
              script.Append( "    {\n" );
              script.Append( "        if(this.value == changeTypeValue)\n" );
              script.Append( "        {\n" );
              script.Append( "            this.selected = true;\n" );
              script.Append( "            return;\n" );
              script.Append( "        }\n" );
              script.Append( "    });\n" );// end of each loop

              script.Append( "    if(changeTypeList.children(':selected').size() == 0)\n" );
              script.Append( "    {\n" );
              // The appended code runs inside setChangeType, so it relies on label, type,
              // changeTypeList and changeTypeValue from that function's scope.
              script.Append( GetAddChangeTypeSctipt() );
              script.Append( "    }\n" );
              script.Append( "}\n\n" );

              script.Append( "/********************************\n" );
              script.Append( "* Retrieves the current type of change type.\n" );
              script.Append( "*******************************/\n" );
              script.Append( "// Retrieves the current type of change types\n" );
              script.Append( "function getChangeType()\n" );
              script.Append( "{\n" );
              script.Append( "    var changeTypeList = $('#" );
              script.Append(this.ClientID);
              script.Append( " option:selected').val();\n" );
              // Returns the type number as a string; a selected value "3:27" gives "3".
              script.Append( "    return changeTypeList.substring(0, changeTypeList.indexOf(':'));\n" );
              script.Append( "}\n" );

              // The final true makes the page wrap the text in script tags.
              Page.ClientScript.RegisterClientScriptBlock( GetType(), SCRIPT_KEY, script.ToString(), true );
          }
      }

      /// <summary>
      /// Returns the code that setChangeType runs when no option matches. When DisplayType is false
      /// only the append line is produced, so the new option shows the raw label.
      /// </summary>
      private string GetAddChangeTypeSctipt()
      {
          ChangeType type;
          StringBuilder result = new StringBuilder();

          // Add the change type
          if( DisplayType == true )
          {
              result.Append( "var typeName;\n\n" );
              result.Append( "        switch( type )\n" );
              result.Append( "        {\n" );
              // The case labels are quoted integer strings and a JavaScript switch compares
              // strictly, so the type argument must be passed as a string such as '3' for any case
              // to match.
              result.Append( "            case '" );
              type = ChangeType.Normal;
              result.Append( ( (int)type ).ToString() );
              result.Append( "':\n" );
              result.Append( "                typeName = '" );
              result.Append( type.ToString() );
              result.Append( "';\n" );

              result.Append( "                break;\n" );
              result.Append( "            case '" );
              type = ChangeType.Emergency;
              result.Append( ( (int)type ).ToString() );
              result.Append( "':\n" );
              result.Append( "                typeName = '" );
              result.Append( type.ToString() );
              result.Append( "';\n" );

              result.Append( "                break;\n" );
              result.Append( "            case '" );
              type = ChangeType.Standard;
              result.Append( ( (int)type ).ToString() );
              result.Append( "':\n" );
              result.Append( "                typeName = '" );
              result.Append( type.ToString() );
              result.Append( "';\n" );

              result.Append( "                break;\n" );
              result.Append( "        }\n\n" );

              // Mirrors the server-side labelling: a label "Urgent" whose type maps to Emergency
              // becomes "Urgent (Emergency)", while a label equal to the type name stays as it is.
              result.Append( "        if( label.toLowerCase() != typeName.toLowerCase() )\n" );
              result.Append( "        {\n" );
              result.Append( "            label += ' (';\n" );
              result.Append( "            label += typeName;\n" );
              result.Append( "            label += ')';\n" );
              result.Append( "        }\n" );
          }
          // The new option is created already selected, so it becomes the list's current value
          // once it is appended.
          result.Append( "        changeTypeList.append($(document.createElement('option')).attr('value', changeTypeValue).attr('selected', true).text(label));\n" );
          return result.ToString();
      }
  }
}
