using System.Web.UI.WebControls;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class PrintWorkItemControl : PrintControl
    {
        private void SetPersonAddressLabel(string text, PlaceHolder placeHolder, Label label)
        {
            // Null or empty text hides the row; whitespace-only text still shows.
            placeHolder.Visible = !string.IsNullOrEmpty(text);
            label.Text = text;
        }
    }
}
