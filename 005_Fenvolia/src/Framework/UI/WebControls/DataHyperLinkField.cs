using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Fenvolia.Web.UI.WebControls
{
    /// <summary>
    /// A <see cref="HyperLinkField"/> whose link text is looked up in each row's data item when the
    /// row binds. Mono's HyperLinkField keeps the property of the first data item it bound, which
    /// belongs to that binding's table: a grid bound again in the same request (a search that changes
    /// its data source's parameters) then fails on the rows of the new table. The pickers' name links
    /// (the asset and group pickers in single-select mode) use it; their code sets the link's address.
    /// </summary>
    public class DataHyperLinkField : HyperLinkField
    {
        public override void InitializeCell(DataControlFieldCell cell, DataControlCellType cellType, DataControlRowState rowState, int rowIndex)
        {
            if (cellType != DataControlCellType.DataCell)
            {
                base.InitializeCell(cell, cellType, rowState, rowIndex);
                return;
            }

            HyperLink link = new HyperLink();
            link.NavigateUrl = NavigateUrl;
            link.Target = Target;
            link.DataBinding += new EventHandler(Link_DataBinding);
            cell.Controls.Add(link);
        }

        private void Link_DataBinding(object sender, EventArgs e)
        {
            HyperLink link = (HyperLink)sender;
            if (DataTextField.Length > 0)
            {
                link.Text = FormatDataTextValue(DataBinder.Eval(DataBinder.GetDataItem(link.NamingContainer), DataTextField));
            }
        }
    }
}
