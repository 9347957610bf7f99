using System.ComponentModel;

using System.Web.UI.WebControls;
using System.Web.UI;

namespace Fenvolia.cSupport.Web.UI.WebControls
{
  /// <summary>
  /// RadioButton control used for selecting rows in a grid view.  
  /// </summary>
  /// <remarks>
  /// The full postback register event is similar to Microsoft's CommandField and CheckboxField 
  /// field types, its causes a full page postback to occur when a row is selected.  
  /// </remarks>
  [DefaultProperty("Text"),
  ToolboxData("<{0}:FenvoliaRadioButtonRowSelector runat=\"server\"></{0}:FenvoliaRadioButtonRowSelector>")]
  public class FenvoliaRadioButtonRowSelector : RadioButton
  {
      /// <summary>
      /// Determines if the row is checked and makes and registers the full post back 
      /// event.  
      /// </summary>
      /// <param name="writer"></param>
      protected override void Render(HtmlTextWriter writer)
      {
          // The control must sit directly in a GridViewRow inside a GridView, or these casts
          // throw.
          GridViewRow row = (GridViewRow)this.NamingContainer;
          int rowIndex = row.RowIndex;
          GridView grid = (GridView)row.NamingContainer;

          // The checked state comes from the grid's SelectedIndex on every render, not from the
          // posted value.
          this.Checked = ( grid.SelectedIndex == rowIndex ) ? true : false;

          // "Select$n" is the GridView command that selects row n. The final true registers the
          // postback for event validation.
          this.Attributes.Add("onClick", "javascript:" + 
              this.Page.ClientScript.GetPostBackEventReference( grid, "Select$" + rowIndex.ToString(), true ));
          
          base.Render (writer);
      }
  }
}
