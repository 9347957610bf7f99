using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI.Desktop.TabbedPages.QueryEngine;
using Fenvolia.Exceptions;
using mivaTix.Framework.Web;

namespace Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine
{
	/// <summary>
	/// The view (query) designer that the Design and DesignCustom pages host. A representative picks
	/// a queryable entity (a database view described by its extended properties), its columns,
	/// filters and sort, and names the view; Save creates the database view and saves the query,
	/// which then opens in the query viewer. Edit, Copy and EditFromDesigner (the query pickers'
	/// links) open a saved query; on DesignCustom the columns are the entity's own database columns
	/// and the query is saved as custom.
	/// </summary>
	public class Designer : UserControl
	{
		#region Controls
		protected Label uxLabel_Message;
		protected DropDownList uxDropDownList_Entity;
		protected TextBox uxTextBox_Name;
		protected TextBox uxTextBox_Subfolder;
		protected CheckBoxList uxCheckBoxList_Columns;
		protected DropDownList uxDropDownList_FilterCombination;
		protected DropDownList uxDropDownList_FilterColumn;
		protected DropDownList uxDropDownList_FilterCondition;
		protected TextBox uxTextBox_FilterValue1;
		protected TextBox uxTextBox_FilterValue2;
		protected LinkButton uxLinkButton_AddFilter;
		protected ListBox uxListBox_Filters;
		protected LinkButton uxLinkButton_RemoveFilter;
		protected DropDownList uxDropDownList_SortColumn;
		protected DropDownList uxDropDownList_SortDirection;
		protected CheckBox uxCheckBox_TeamQuery;
		protected Button uxButton_Preview;
		protected Button uxButton_Save;
		protected TextBox uxTextBox_PreviewSql;
		protected HiddenField uxHiddenField_QueryId;
		#endregion

		#region Properties
		/// <summary>
		/// True on DesignCustom, which builds custom views from the entity's database columns.
		/// </summary>
		private bool IsCustom
		{
			get { return this.Page is DesignCustom; }
		}

		/// <summary>
		/// The selected entity's settings, as GetQueryableEntities joins them:
		/// view:module:pending-deletion column:rep group access table:required feature.
		/// </summary>
		private string[] Entity
		{
			get { return this.uxDropDownList_Entity.SelectedValue.Split(':'); }
		}
		#endregion

		#region Event Methods
		protected void Page_Load(object sender, EventArgs e)
		{
			if (this.IsPostBack)
			{
				return;
			}

			// Only the entities whose module the rep may query and whose required feature is on.
			foreach (DataRow row in QueryBuilderService.GetQueryableEntities(CurrentRepProxyService.SupportRepresentative.IsAdministrator).Rows)
			{
				string[] entity = row["ViewName"].ToString().Split(':');
				if (QueryBuilderService.RequiredFeatureEnabled(entity[4]) && QueryService.HasPermission((QueryEngineModule)int.Parse(entity[1]), CurrentRepProxyService.SupportRepresentative))
				{
					this.uxDropDownList_Entity.Items.Add(new ListItem(row["EntityName"].ToString(), row["ViewName"].ToString()));
				}
			}
			this.uxCheckBox_TeamQuery.Visible = CurrentRepProxyService.IsInRole(PermissionRoleTypes.View_Create_Shared);

			string queryId = this.Request.QueryString["Edit"] ?? this.Request.QueryString["EditFromDesigner"] ?? this.Request.QueryString["Copy"];
			if (!string.IsNullOrEmpty(queryId))
			{
				this.LoadSavedQuery(QueryService.Get(int.Parse(queryId), new QueryLoadSpan(true)), this.Request.QueryString["Copy"] == null);
			}
			else
			{
				this.BindColumns();
			}
		}

		protected void uxDropDownList_Entity_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.uxListBox_Filters.Items.Clear();
			this.BindColumns();
		}

		protected void uxDropDownList_FilterColumn_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.BindConditions();
		}

		protected void uxLinkButton_AddFilter_Click(object sender, EventArgs e)
		{
			QueryColumn column = this.GetColumns().Find(c => c.ColumnAlias == this.uxDropDownList_FilterColumn.SelectedValue);
			QueryFilter.FilterConditions condition = (QueryFilter.FilterConditions)int.Parse(this.uxDropDownList_FilterCondition.SelectedValue);
			QueryFilter filter = QueryFilterHelperUtility.CreateFilterForCondition(condition, column, (QueryFilter.FilterCombinationTypes)int.Parse(this.uxDropDownList_FilterCombination.SelectedValue));

			// The values are checked against the column's type before the filter is listed.
			try
			{
				this.SetFilterValues(filter, this.uxTextBox_FilterValue1.Text, this.uxTextBox_FilterValue2.Text);
			}
			catch (FormatException)
			{
				this.uxLabel_Message.Text = "The value does not suit the column.";
				return;
			}

			this.ListFilter(column, filter, this.uxTextBox_FilterValue1.Text, this.uxTextBox_FilterValue2.Text);
			this.uxTextBox_FilterValue1.Text = this.uxTextBox_FilterValue2.Text = string.Empty;
		}

		protected void uxLinkButton_RemoveFilter_Click(object sender, EventArgs e)
		{
			if (this.uxListBox_Filters.SelectedItem != null)
			{
				this.uxListBox_Filters.Items.Remove(this.uxListBox_Filters.SelectedItem);
			}
		}

		protected void uxButton_Preview_Click(object sender, EventArgs e)
		{
			if (this.uxCheckBoxList_Columns.SelectedItem == null)
			{
				this.uxLabel_Message.Text = "Pick at least one column.";
				return;
			}
			this.uxTextBox_PreviewSql.Text = QueryBuilderService.GetPreviewSqlStatement(this.BuildQuery(new Query()));
			this.uxTextBox_PreviewSql.Visible = true;
		}

		protected void uxButton_Save_Click(object sender, EventArgs e)
		{
			if (this.uxTextBox_Name.Text.Trim().Length == 0 || this.uxCheckBoxList_Columns.SelectedItem == null)
			{
				this.uxLabel_Message.Text = "Name the view and pick at least one column.";
				return;
			}

			// A new view gets a database view of its own; an edited one keeps its view.
			Query query = this.uxHiddenField_QueryId.Value.Length > 0 ? QueryService.Get(int.Parse(this.uxHiddenField_QueryId.Value), new QueryLoadSpan(true)) : new Query();
			if (query.IsNew)
			{
				query.ViewName = string.Format("QB_{0:N}", Guid.NewGuid());
				query.Author = CurrentRepProxyService.SupportRepresentative;
				query.Enabled = true;
				query.IsCustom = this.IsCustom;
			}
			else
			{
				// The viewer's cached copy of an edited view goes, as the query picker drops it.
				this.Cache.Remove(query.CacheKey);
			}
			this.BuildQuery(query);
			query.Query = query.QueryDefinition.Serialize();
			query.ModifiedDate = DateTime.Now;

			QueryBuilderService.SaveView(query);
			try
			{
				QueryService.Save(query);
			}
			catch (DuplicateEntryException)
			{
				if (query.IsNew)
				{
					QueryBuilderService.DropView(query.ViewName);
				}
				this.uxLabel_Message.Text = "A view with this name already exists.";
				return;
			}
			this.uxHiddenField_QueryId.Value = query.Identifier.ToString();

			// The saved view opens in the query viewer.
			this.uxLabel_Message.Text = "The view has been saved.";
			ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "openSavedView", string.Format("window.open('{0}?QueryId={1}&FullScreen=true');", this.ResolveUrl("~/Desktop/ComponentPages/QueryViewer.aspx"), query.Identifier), true);
		}
		#endregion

		#region Methods
		/// <summary>
		/// The columns the selected entity offers, with the joins they need: its captioned columns
		/// and custom fields, or on DesignCustom every column of its database view.
		/// </summary>
		private List<QueryColumn> GetColumns(List<QueryJoin> joins = null)
		{
			List<QueryColumn> columns = new List<QueryColumn>();
			if (this.uxDropDownList_Entity.SelectedItem == null)
			{
				return columns;
			}

			if (this.IsCustom)
			{
				foreach (DataRow row in QueryBuilderService.GetColumnsForCustomViewBuilder(this.Entity[0]).Rows)
				{
					string dataType = row["DataType"].ToString();
					QueryColumn column = new QueryColumn { ColumnName = row["Column"].ToString(), Caption = row["Column"].ToString() };
					column.FilterType = dataType == "bit" ? QueryFilter.FilterTypes.Boolean : dataType.Contains("date") ? QueryFilter.FilterTypes.Date : dataType.Contains("int") || dataType == "decimal" || dataType == "numeric" || dataType == "float" || dataType == "money" ? QueryFilter.FilterTypes.Number : QueryFilter.FilterTypes.String;
					column.DateFormat = column.FilterType == QueryFilter.FilterTypes.Date ? QueryColumn.DateColumnFormat.DateTime : QueryColumn.DateColumnFormat.None;
					columns.Add(column);
				}
				return columns;
			}

			foreach (DataRow row in QueryBuilderService.GetCaptionsForView(this.Entity[0]).Rows)
			{
				if (!QueryBuilderService.RequiredFeatureEnabled(row["RequiredFeature"].ToString()))
				{
					continue;
				}

				// A custom-field column stands for one column per custom field that its definitions
				// view (TableRelationship) lists, each joined from the custom field table on the
				// field's identifier.
				if (row["CustomFieldTableName"].ToString().Length > 0)
				{
					foreach (DataRow field in QueryBuilderService.GetCustomFields(row["TableRelationship"].ToString()).Rows)
					{
						QueryJoin join = new QueryJoin { ChildAlias = string.Format("t{0}", columns.Count + 1), ChildTable = row["CustomFieldTableName"].ToString(), ChildRelationalIdentifier = row["CustomFieldTableRelationshipColumn"].ToString(), ParentRelationalIdentifier = row["Column"].ToString(), Type = QueryJoin.JoinType.LeftOuter, ConditionalField = row["CustomFieldTableIdentifierColumn"].ToString(), ConditionalValue = field[row["CustomFieldViewIdentifierColumn"].ToString()].ToString() };
						columns.Add(new QueryColumn { ColumnName = row["CustomFieldTableDataColumn"].ToString(), TableName = join.ChildAlias, Caption = field[row["CustomFieldViewLabelColumn"].ToString()].ToString(), FilterType = QueryFilter.FilterTypes.String });
						if (joins != null)
						{
							joins.Add(join);
						}
					}
					continue;
				}

				QueryColumn column = new QueryColumn { ColumnName = row["Column"].ToString(), Caption = row["Caption"].ToString(), SortExpression = row["SortExpression"] as string, DisplayValue = row["DisplayValue"].ToString() };
				column.FilterType = row["FilterType"].ToString().Length > 0 ? (QueryFilter.FilterTypes)Enum.Parse(typeof(QueryFilter.FilterTypes), row["FilterType"].ToString()) : QueryFilter.FilterTypes.String;
				column.DateFormat = column.FilterType == QueryFilter.FilterTypes.Date ? QueryColumn.DateColumnFormat.DateTime : QueryColumn.DateColumnFormat.None;
				columns.Add(column);
			}
			return columns;
		}

		/// <summary>
		/// Lists the selected entity's columns for the column, filter and sort choices.
		/// </summary>
		private void BindColumns()
		{
			this.uxCheckBoxList_Columns.Items.Clear();
			this.uxDropDownList_FilterColumn.Items.Clear();
			this.uxDropDownList_SortColumn.Items.Clear();
			this.uxDropDownList_SortColumn.Items.Add(new ListItem("(none)", string.Empty));
			foreach (QueryColumn column in this.GetColumns())
			{
				this.uxCheckBoxList_Columns.Items.Add(new ListItem(column.Caption, column.ColumnAlias));
				this.uxDropDownList_FilterColumn.Items.Add(new ListItem(column.Caption, column.ColumnAlias));
				this.uxDropDownList_SortColumn.Items.Add(new ListItem(column.Caption, column.ColumnAlias));
			}
			this.BindConditions();
		}

		/// <summary>
		/// Lists the conditions that suit the filter column's type. The current-rep conditions need a
		/// join to the rep tables, which the designer does not make, so they are left out.
		/// </summary>
		private void BindConditions()
		{
			this.uxDropDownList_FilterCondition.Items.Clear();
			QueryColumn column = this.GetColumns().Find(c => c.ColumnAlias == this.uxDropDownList_FilterColumn.SelectedValue);
			if (column == null)
			{
				return;
			}

			QueryFilter filter = QueryFilterHelperUtility.CreateFilterForColumn(column);
			foreach (QueryFilter.FilterConditions condition in Enum.GetValues(typeof(QueryFilter.FilterConditions)))
			{
				if (condition != QueryFilter.FilterConditions.None && condition != QueryFilter.FilterConditions.Me && condition != QueryFilter.FilterConditions.MyGroups && condition != QueryFilter.FilterConditions.MyLocations && condition != QueryFilter.FilterConditions.MyPrimaryGroups
					&& (QueryFilterHelperUtility.IsConditionValidForFilter(condition, filter, column.DateFormat) || ((condition == QueryFilter.FilterConditions.LastNDays || condition == QueryFilter.FilterConditions.NextNDays) && filter is DateQueryFilter)))
				{
					this.uxDropDownList_FilterCondition.Items.Add(new ListItem(string.Format(QueryFilterHelperUtility.ConditionToStringWithValuePlaceholders(condition), "...", "..."), ((int)condition).ToString()));
				}
			}
		}

		/// <summary>
		/// Lists a filter under its column's caption, kept as column|condition|combination|value 2|value 1.
		/// </summary>
		private void ListFilter(QueryColumn column, QueryFilter filter, string value1, string value2)
		{
			this.uxListBox_Filters.Items.Add(new ListItem(
				string.Format("{0} {1}", column.Caption, filter.FilterToString(this.uxListBox_Filters.Items.Count > 0, column)),
				string.Join("|", column.ColumnAlias, (int)filter.FilterCondition, (int)filter.FilterCombination, value2, value1)));
		}

		/// <summary>
		/// Gives a filter its values in the type its column holds.
		/// </summary>
		private void SetFilterValues(QueryFilter filter, string value1, string value2)
		{
			if (filter is DateAsIntegerQueryFilter || filter is NumberQueryFilter || filter is ElapsedDaysQueryFilter || filter is ElapsedTimeQueryFilter)
			{
				filter.Value1 = value1.Length > 0 ? int.Parse(value1) : QueryFilter.NumericEmptyValue;
				filter.Value2 = value2.Length > 0 ? int.Parse(value2) : QueryFilter.NumericEmptyValue;
			}
			else if (filter is DateQueryFilter)
			{
				filter.Value1 = QueryFilterHelperUtility.FilterRequiresInput(filter) ? DateTime.Parse(value1) : QueryFilter.DateEmptyValue;
				filter.Value2 = value2.Length > 0 ? DateTime.Parse(value2) : QueryFilter.DateEmptyValue;
			}
			else
			{
				filter.Value1 = value1;
				filter.Value2 = value2;
			}
		}

		/// <summary>
		/// Writes the designer's choices into the query: the entity, name and sharing, and a
		/// definition holding the picked columns (shown in their order), the columns that only
		/// filter or sort (hidden), the entity's required fields and the joins they use.
		/// </summary>
		private Query BuildQuery(Query query)
		{
			List<QueryJoin> joins = new List<QueryJoin>();
			List<QueryColumn> available = this.GetColumns(joins);
			QueryDefinition definition = new QueryDefinition();
			int displayOrder = 0;

			foreach (ListItem item in this.uxCheckBoxList_Columns.Items)
			{
				QueryColumn column = available.Find(c => c.ColumnAlias == item.Value);
				if (item.Selected && column != null)
				{
					column.DisplayOrder = ++displayOrder;
					definition.Columns.Add(column);
				}
			}

			foreach (ListItem item in this.uxListBox_Filters.Items)
			{
				string[] values = item.Value.Split(new char[] { '|' }, 5);
				QueryColumn column = definition.Columns.Find(c => c.ColumnAlias == values[0]) ?? available.Find(c => c.ColumnAlias == values[0]);
				if (!definition.Columns.Contains(column))
				{
					definition.Columns.Add(column);
				}
				QueryFilter filter = QueryFilterHelperUtility.CreateFilterForCondition((QueryFilter.FilterConditions)int.Parse(values[1]), column, (QueryFilter.FilterCombinationTypes)int.Parse(values[2]));
				this.SetFilterValues(filter, values[4], values[3]);
				column.Filters.Add(filter);
			}

			QueryColumn sortColumn = definition.Columns.Find(c => c.ColumnAlias == this.uxDropDownList_SortColumn.SelectedValue) ?? available.Find(c => c.ColumnAlias == this.uxDropDownList_SortColumn.SelectedValue);
			if (sortColumn != null)
			{
				if (!definition.Columns.Contains(sortColumn))
				{
					definition.Columns.Add(sortColumn);
				}
				sortColumn.SortOrder = 1;
				sortColumn.SortDirection = (QueryColumn.ColumnSortDirection)int.Parse(this.uxDropDownList_SortDirection.SelectedValue);
			}

			// The required fields (the row key and the permission columns) keep their own names, and
			// so do the quick search's fields, which the viewer's search names as they are given.
			DataTable requiredFields = QueryBuilderService.GetRequiredFieldsForView(this.Entity[0]);
			if (requiredFields.Rows.Count > 0)
			{
				foreach (string field in string.Format("{0},{1}", requiredFields.Rows[0]["RequiredFields"], requiredFields.Rows[0]["StaticQuickSearchFields"]).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				{
					definition.Columns.Add(new QueryColumn { ColumnName = field.Trim(), ColumnAlias = field.Trim(), Caption = field.Trim(), Required = true });
				}
				query.StaticQuickSearchFields = requiredFields.Rows[0]["StaticQuickSearchFields"].ToString();
			}

			definition.Joins = joins.FindAll(j => definition.Columns.Exists(c => c.TableName == j.ChildAlias));
			if (this.Entity[2].Length > 0)
			{
				definition.PendingDeletionColumn = this.Entity[2];
				definition.PendingDeletionOption = QueryDefinition.PendingDeletionMode.Exclude;
			}

			query.BaseViewName = this.Entity[0];
			query.Module = int.Parse(this.Entity[1]);
			query.RepGroupAccessTable = this.Entity[3];
			query.DisplayName = this.uxTextBox_Name.Text.Trim();
			query.Subfolder = this.uxTextBox_Subfolder.Text.Trim();
			query.TeamQuery = this.uxCheckBox_TeamQuery.Visible && this.uxCheckBox_TeamQuery.Checked;
			query.QueryDefinition = definition;
			return query;
		}

		/// <summary>
		/// Fills the designer from a saved query; a copy is saved as a new view.
		/// </summary>
		private void LoadSavedQuery(Query query, bool edit)
		{
			ListItem entity = null;
			foreach (ListItem item in this.uxDropDownList_Entity.Items)
			{
				if (item.Value.StartsWith(query.BaseViewName + ":"))
				{
					entity = item;
				}
			}
			if (entity == null)
			{
				this.uxLabel_Message.Text = "The view's entity is not available.";
				return;
			}

			this.uxDropDownList_Entity.SelectedValue = entity.Value;
			this.BindColumns();
			this.uxTextBox_Name.Text = edit ? query.DisplayName : string.Format("Copy of {0}", query.DisplayName);
			this.uxTextBox_Subfolder.Text = query.Subfolder;
			this.uxCheckBox_TeamQuery.Checked = query.TeamQuery;
			this.uxHiddenField_QueryId.Value = edit ? query.Identifier.ToString() : string.Empty;

			List<QueryColumn> columns = query.QueryDefinition.Columns;
			columns.Sort((a, b) => a.DisplayOrder.CompareTo(b.DisplayOrder));
			foreach (QueryColumn column in columns)
			{
				ListItem item = this.uxCheckBoxList_Columns.Items.FindByValue(column.ColumnAlias);
				if (item != null && column.DisplayOrder > 0)
				{
					item.Selected = true;
				}
				if (column.SortOrder > 0 && column.SortDirection != QueryColumn.ColumnSortDirection.None && this.uxDropDownList_SortColumn.Items.FindByValue(column.ColumnAlias) != null)
				{
					this.uxDropDownList_SortColumn.SelectedValue = column.ColumnAlias;
					this.uxDropDownList_SortDirection.SelectedValue = ((int)column.SortDirection).ToString();
				}
				foreach (QueryFilter filter in column.Filters)
				{
					this.ListFilter(column, filter, FilterValueText(filter.Value1), FilterValueText(filter.Value2));
				}
			}
		}

		/// <summary>
		/// A saved filter value as the designer's value boxes take it.
		/// </summary>
		private static string FilterValueText(object value)
		{
			if (value is DateTime)
			{
				return (DateTime)value == QueryFilter.DateEmptyValue ? string.Empty : ((DateTime)value).ToString(CultureInfo.CurrentCulture);
			}
			return value == null || value.Equals(QueryFilter.NumericEmptyValue) ? string.Empty : value.ToString();
		}
		#endregion
	}
}
