/*
 * Lists the custom fields of one collection in a grid inside a frame and deletes the rows the user
 * selects. On first load the collection ID comes from the ID query value and is kept in a hidden
 * field for postbacks; an optional height value sizes the frame. Page_Load binds the grid on every
 * request with an ID, so the grid already holds data when the delete handler runs, which deletes
 * the selection and binds again.
 */
#region Using Directives

using System;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Fenvolia.cSupport.Configuration.Options.Resources;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.Web.UI.WebControls;

#endregion

namespace Fenvolia.cSupport.Configuration.Options.Resources
{
	public class CustomFieldsIframe : LicensedPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm frmCustomFieldsIframe;
		protected System.Web.UI.WebControls.Label lblAdd;
		protected System.Web.UI.HtmlControls.HtmlAnchor DeleteCustomFields;
			protected System.Web.UI.HtmlControls.HtmlGenericControl idViewFrame;
		
		protected FenvoliaDataGrid viwCustomFields;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtCustFieldCollID;
		
		#region Member Variables

		protected System.Web.UI.HtmlControls.HtmlInputButton btnPerformDelete;

		private int m_collectionID;

		#endregion

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(this.Page.IsPostBack)
			{
				// Postbacks are not read from the query string here, so the ID comes back from the
				// hidden field written on first load.
				m_collectionID = int.Parse(txtCustFieldCollID.Value);

			}
			else
			{
				// Without an ID the page returns before binding, leaving the grid empty.
				if (Request.QueryString["ID"] != null)
				{
					m_collectionID = int.Parse(Request.QueryString["ID"]);
					txtCustFieldCollID.Value = m_collectionID.ToString();

				}
				else
					return;

				double height;
				// Only a finite number parsed with the invariant culture is used; for example
				// height=250 gives a 250px frame.
				if (Request.QueryString["height"] != null
					&& double.TryParse(Request.QueryString["height"], NumberStyles.Float, CultureInfo.InvariantCulture, out height)
					&& !double.IsNaN(height) && !double.IsInfinity(height))
				{
					idViewFrame.Style[HtmlTextWriterStyle.Height] = height.ToString(CultureInfo.InvariantCulture) + "px";
				}	
			}

			CustomFieldProxyService cfrp = null;
			DataSet collections = null;
			// get the custom fields to display
			cfrp = new CustomFieldProxyService();
			try
			{
				collections = cfrp.GetCustomFieldsInCollectionForDisplay(m_collectionID);
				viwCustomFields.DataSource = collections;
				viwCustomFields.DataBind();
			}
			finally
			{
				cfrp.Dispose();
			}
		}
	
		protected void btnPerformDelete_ServerClick(object sender, System.EventArgs e)
		{
			// Nothing is deleted when the grid has no bound rows.
			if (this.viwCustomFields.DataSource == null
				|| this.viwCustomFields.DataSourceView.Count <= 0)
			{
				return;
			}

			int propID = 0;
			RowSelectorColumn rsc = RowSelectorColumn.FindColumn(this.viwCustomFields);

			// delete each one of the cfs
			using(CustomFieldProxyService cfps = new CustomFieldProxyService())
			{
				// A failed parse or delete for one identifier is swallowed so the rest still run;
				// an ID of 0 is skipped.
				foreach (string id in rsc.SelectedIdentifiers)
				{
					try
					{
						propID = int.Parse(id);
						if (propID != 0)
						{
							cfps.DeleteCustomField(propID);
						}
					}
					catch {}
				}

				// Rebinding shows the collection without the deleted fields.
				this.viwCustomFields.DataSource = 
					cfps.GetCustomFieldsInCollectionForDisplay(m_collectionID);
				this.viwCustomFields.DataBind();
			}
		}
	} // end of CustomFieldsIframe
}
