/*
 * Licensed page that hosts the groups configuration user control; its load handler does nothing.
 */
using System;
using Fenvolia.cSupport.Web.Desktop.UserControls.Configuration;

namespace Fenvolia.Desktop.TabbedPages.Configuration.SupportRepresentatives
{
	public class Groups : Fenvolia.cSupport.Web.UI.LicensedPageBase
	{
		protected Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.Groups uxGroup;

		protected void Page_Load(object sender, EventArgs e)
		{
		}
	}
}
