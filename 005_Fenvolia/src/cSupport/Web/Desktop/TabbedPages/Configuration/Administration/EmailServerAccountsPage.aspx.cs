/*
 * Lists the configured email server accounts and email message rules in two grids, and deletes the
 * rows a user ticks in either grid. Page_Load binds both grids on every request, postbacks
 * included, so each grid's data source is already set when a click handler runs. Each delete
 * handler reads the ticked row keys from the grid's RowSelectorColumn and deletes each entity
 * through its service. It then rebinds only its own grid, so the removed rows are gone from the
 * response. The rules update panel also rebinds the rules grid whenever it loads.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using System.Data.SqlTypes;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.Web.UI.WebControls;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Web.UI;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.Administration
{
	public partial class EmailServerAccountsPage : LicensedPageBase
	{

		#region Page Events

		#region OnPageLoad
		protected void Page_Load(object sender, EventArgs e)
		{
            LoadRulesDataGrid();
            LoadEmailAccountsDataGrid();
        }
		#endregion}

        #region Load DataGrids

        /// <summary>
        /// Both Page_Load and the account delete handler call this, so the grid always shows what
        /// the service returns after any deletes.
        /// </summary>
        private void LoadEmailAccountsDataGrid()
        {
            //load the grid
            emailAccounts.DataSource = EmailServerAccountCollectionService.Get(new EmailServerAccountLoadSpan(true));
            emailAccounts.DataBind();
        }

        /// <summary>
        /// Called from Page_Load, from the rules update panel's Load and after rule deletes, so the
        /// rules grid can be bound more than once in a single request.
        /// </summary>
        private void LoadRulesDataGrid()
        {
            //load the grid
            templatedRuleList.DataSource = EmailMessageRuleCollectionService.Get(new EmailMessageRuleLoadSpan(true));
            templatedRuleList.DataBind();
        }

        #endregion}

		#endregion}

		#region Submit_OnClick
		protected void Submit_OnClick(object sender, EventArgs e)
		{
		}
		#endregion}

		#region Rules Events

		#region uxUpdatePanel_Rules_OnLoad
		protected void uxUpdatePanel_Rules_Load(object sender, EventArgs e)
		{
            LoadRulesDataGrid();
		}
		#endregion}

		#region uxHiddenField_RuleUpdated_OnClick
		protected void uxHiddenField_RuleUpdated_Click(object sender, EventArgs e)
		{
		}
		#endregion}

		#region Delete Rule
		protected void uxLinkButton_deleteRule_Click(object sender, EventArgs e)
		{
			// Page_Load has already bound the grid in this request, so an empty source or view
			// here means there is nothing to delete.
			if (templatedRuleList.DataSource == null || templatedRuleList.DataSourceView.Count <= 0)
			{
				// Nothing to delete.
				return;
			}

			int ruleId = 0;
            var cbAll = RowSelectorColumn.FindColumn(templatedRuleList);

            foreach (string dataKeyIndex in cbAll.SelectedIdentifiers)
            {
				// Row keys arrive as strings, and Int32.Parse throws FormatException on a key that
				// is not a whole number.
				ruleId = Int32.Parse(dataKeyIndex);
				// The rule is built with a load span that requests only Ordering before it is
				// passed to Delete.
				EmailMessageRuleLoadSpan loadSpan = new EmailMessageRuleLoadSpan(false);
				loadSpan.Ordering.Load = true;
				EmailMessageRule rule = new EmailMessageRule(ruleId, loadSpan);

				
				// A key of 0 is skipped, so no delete is issued for it.
				if (ruleId != 0)
				{
					EmailMessageRuleService.Delete(rule);
				}
			}
			// Rebinding after the deletes drops the removed rules from the grid in this same
			// response.
			LoadRulesDataGrid();
		}
		#endregion

		#region Delete Server
		protected void uxLinkButton_deleteAccount_Click(object sender, EventArgs e)
		{
			// There is no empty-grid check here; with nothing ticked the loop does nothing and the
			// grid is simply rebound.
			int serverId = 0;
            var cbAll = RowSelectorColumn.FindColumn(emailAccounts);

            foreach (string dataKeyIndex in cbAll.SelectedIdentifiers)
            {
				serverId = Int32.Parse(dataKeyIndex);
				EmailServerAccount server = new EmailServerAccount(serverId);
				EmailServerAccountService.Delete(server);
			}
			LoadEmailAccountsDataGrid();
		}
		#endregion

		#endregion}
	}
}
