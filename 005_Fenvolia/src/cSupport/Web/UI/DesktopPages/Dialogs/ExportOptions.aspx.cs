/*
 * Builds the export dialog's choices from query-string values: page size, falling back to the
 * rep's ViewPageSize, record count and current page index. It labels the all-records option with
 * the count, disables the page-based options when no page index is given, and on the first request
 * fills From and To with page numbers. Changing From rebuilds To so it starts at the chosen page.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.cSupport.Web.UI.DesktopPages.Dialogs
{
	public class ExportOptions : PageBase
	{
		private int pageSize;
		private int recordCount;
		protected HtmlForm form1;
		protected ScriptManager uxScriptManager;
		protected UpdatePanel uxUpdatePanel;
		protected RadioButtonList uxRadioButtonList_ExportOptions;
		protected DropDownList uxDropDownList_From;
		protected Label uxLabel_To;
		protected DropDownList uxDropDownList_To;
		protected DropDownList uxDropDownList_ExportFormat;
		protected Button uxButton_Submit;
		protected Button uxButton_Cancel;
		protected HiddenField uxHiddenField_PageSize;
		protected HiddenField uxHiddenField_RecordCount;

		protected void Page_Load(object sender, EventArgs e)
		{
			int startPageIndex = 0;
			if (!int.TryParse(Request.QueryString["PageSize"], out pageSize))
			{
                pageSize = CurrentRepProxyService.SupportRepresentative.ViewPageSize;
			}

			uxHiddenField_PageSize.Value = pageSize.ToString();

			// On a missing or non-numeric value recordCount stays 0, so no page numbers are
			// listed.
			int.TryParse(Request.QueryString["RecordCount"], out recordCount);

			uxHiddenField_RecordCount.Value = recordCount.ToString();

			// The #,##0 format groups thousands: 12345 becomes 12,345.
			uxRadioButtonList_ExportOptions.Items[0].Text = "All " + recordCount.ToString("#,##0") + " records in view";
			
			if (!int.TryParse(Request.QueryString["CurrentPageIndex"], out startPageIndex))			
			{
				uxRadioButtonList_ExportOptions.Items[1].Enabled = false;
				uxRadioButtonList_ExportOptions.Items[2].Enabled = false;
				uxDropDownList_To.Enabled = false;
				uxDropDownList_From.Enabled = false;
				uxLabel_To.Enabled = false;
			}

			if( ! Page.IsPostBack )
			{
				// Rounds up so a partial page counts: 45 records at 20 per page gives 3 pages.
				int pageCount = (int)Math.Ceiling( (decimal)recordCount / (decimal)pageSize  );
				
				for( int i = 1; i <= pageCount; i++ )
				{
					uxDropDownList_From.Items.Add( new System.Web.UI.WebControls.ListItem( i.ToString(), i.ToString() ));
					uxDropDownList_To.Items.Add( new System.Web.UI.WebControls.ListItem( i.ToString(), i.ToString() ));
				}	
			}
		}

		protected void uxDropDownList_From_SelectedIndexChanged( object sender, EventArgs e )
		{
			// Index 2 is the page-range option. recordCount and pageSize were already set by
			// Page_Load, which runs before this handler.
			uxRadioButtonList_ExportOptions.SelectedIndex = 2;
			string idx = uxDropDownList_To.SelectedValue;

			uxDropDownList_To.Items.Clear();

			int startPage = 1;
			int.TryParse( uxDropDownList_From.SelectedValue, out startPage );

			int pageCount = (int)Math.Ceiling( (decimal)recordCount / (decimal)pageSize  );
				
			for( int i = startPage; i <= pageCount; i++ )
			{
				uxDropDownList_To.Items.Add( new System.Web.UI.WebControls.ListItem( i.ToString(), i.ToString() ));
			}
			// Keeps the earlier To choice if still listed; otherwise the failed assignment is
			// discarded by the empty catch. With 5 pages, From 3 and an earlier To of 2, To lists
			// 3 to 5 and 2 is dropped.
			try
			{
				uxDropDownList_To.SelectedValue = idx;
			}
			catch{}
		}

		protected void uxRadioButtonList_ExportOptions_SelectedIndexChanged( object sender, EventArgs e )
		{
		}
	}
}
