using System;

namespace Fenvolia.Web.UI.WebControls
{
	/// <summary>
	/// How a FenvoliaDataGrid column formats its values.
	/// </summary>
	public enum FenvoliaDataGridColumnDataType
	{
		String,
		DateTime,
		Double,
		Currency,
		Bool
	}
}
