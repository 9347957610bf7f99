/*
 * Fills the print view's history grids and its contact and group tables for the item being
 * printed. Each LoadHistoryFieldValues overload is picked by item type (incident, headline, FAQ,
 * service contract). It fetches that item's history collections, copies every entry into a
 * DataTable with DT_CREATED, ENTRY and FULL_NAME columns (plus TIME_WORKED, except for contracts),
 * then assigns each table to a grid's DataSourceTable and calls DataBind. The headline, FAQ and
 * contract overloads hide the placeholders of histories they do not load. The three Fill helpers
 * append one row per customer, representative or group to a given web Table, HTML-encoding the
 * data text and putting 1-pixel spacer cells between columns.
 */
namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using Fenvolia.cSupport.Web.UI.WebControls;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Services;

	/// <summary>
	///		Printable view of a work item.
	/// </summary>
	public partial class PrintWorkItemControl : PrintControl
	{
		#region LoadHistoryFieldValues

		/// <summary>
		/// Loads the existing history for an incident.
		/// </summary>
		private void LoadHistoryFieldValues(Incident currentIncident)
		{
			//--- load audit history ---
			IncidentAuditHistoryLoadSpan auditHistoryLoadSpan = new IncidentAuditHistoryLoadSpan(true);
			// The span also asks for the owner's display name, which the row loop reads through
			// row.Owner.DisplayName for FULL_NAME. All incident histories are fetched by the
			// incident's Number, while the other overloads key on Identifier.
			auditHistoryLoadSpan.Owner.DisplayName.Load = true;
			IncidentAuditHistoryCollection auditHistoryCollection = IncidentAuditHistoryCollectionService.Get(auditHistoryLoadSpan, currentIncident.Number);

			//--- load work history ---
			RepWorkHistoryLoadSpan workHistoryLoadSpan = new RepWorkHistoryLoadSpan(true);
			workHistoryLoadSpan.Owner.DisplayName.Load = true;
			RepWorkHistoryCollection workHistoryCollection = RepWorkHistoryCollectionService.Get(workHistoryLoadSpan, currentIncident.Number);

			// Approval, correspondence and SLA histories are loaded the same way, each with the
			// owner's display name and each keyed by the same incident Number.
			IncidentApprovalHistoryLoadSpan approvalHistoryLoadSpan = new IncidentApprovalHistoryLoadSpan(true);
			approvalHistoryLoadSpan.Owner.DisplayName.Load = true;
			IncidentApprovalHistoryCollection approvalHistoryCollection = IncidentApprovalHistoryCollectionService.Get(approvalHistoryLoadSpan, currentIncident.Number);

			IncidentCorrespondenceHistoryLoadSpan correspondenceHistoryLoadSpan = new IncidentCorrespondenceHistoryLoadSpan(true);
			correspondenceHistoryLoadSpan.Owner.DisplayName.Load = true;
			IncidentCorrespondenceHistoryCollection correspondenceHistoryCollection = IncidentCorrespondenceHistoryCollectionService.Get(correspondenceHistoryLoadSpan, currentIncident.Number);

			IncidentSLAHistoryLoadSpan slaHistoryLoadSpan = new IncidentSLAHistoryLoadSpan(true);
			slaHistoryLoadSpan.Owner.DisplayName.Load = true;
			IncidentSLAHistoryCollection slaHistoryCollection = IncidentSLAHistoryCollectionService.Get(slaHistoryLoadSpan, currentIncident.Number);

			//--- load customer work history ---
			CustomerWorkHistoryLoadSpan customerLoadSpan = new CustomerWorkHistoryLoadSpan(true);
			// Customer work history is loaded last but uses the same key and the same owner
			// display-name load as the other five.
			customerLoadSpan.Owner.DisplayName.Load = true;
			CustomerWorkHistoryCollection customerCollection = CustomerWorkHistoryCollectionService.Get(customerLoadSpan, currentIncident.Number);

			//--- all history grids ---
			DataSet dataSet = new DataSet();
			// There is one table per grid, and all six get the same four columns, so every grid
			// receives rows in the DT_CREATED, ENTRY, FULL_NAME, TIME_WORKED layout.
			DataTable auditHistoryTable = new DataTable();
			DataTable workHistoryTable = new DataTable();
			DataTable approvalHistoryTable = new DataTable();
			DataTable correspondenceHistoryTable = new DataTable();
			DataTable slaHistoryTable = new DataTable();
			DataTable customerWorkHistoryTable = new DataTable();

			//add all data tables to the dataset
			dataSet.Tables.Add( auditHistoryTable );
			dataSet.Tables.Add( workHistoryTable );
			dataSet.Tables.Add( approvalHistoryTable );
			dataSet.Tables.Add( correspondenceHistoryTable );
			dataSet.Tables.Add( slaHistoryTable );
			dataSet.Tables.Add( customerWorkHistoryTable );

			// Column types come from the first audit entry (or are object when there is none) and
			// are reused for all six tables, so every history must supply CreatedDate and
			// TimeWorked values that fit those types.
			Type dtCreatedType = auditHistoryCollection.Count > 0 ? auditHistoryCollection[0].CreatedDate.GetType() : typeof(object);
			// Example: if the first audit entry's TimeWorked is a decimal, all six TIME_WORKED
			// columns are decimal. With no audit entries, both types fall back to object, and the
			// columns then hold whatever values each history supplies.
			Type timeWorkedType = auditHistoryCollection.Count > 0 ? auditHistoryCollection[0].TimeWorked.GetType() : typeof(object);

			//--- setup audit history grid ---
			auditHistoryTable.Columns.Add( "DT_CREATED", dtCreatedType );
			// ENTRY and FULL_NAME are added without a type, so DataTable makes them string
			// columns.
			auditHistoryTable.Columns.Add( "ENTRY" );
			auditHistoryTable.Columns.Add( "FULL_NAME" );
			auditHistoryTable.Columns.Add( "TIME_WORKED", timeWorkedType );

			//--- setup work history grid ---
			workHistoryTable.Columns.Add( "DT_CREATED", dtCreatedType );
			workHistoryTable.Columns.Add( "ENTRY" );
			workHistoryTable.Columns.Add( "FULL_NAME" );
			workHistoryTable.Columns.Add( "TIME_WORKED", timeWorkedType );

			//--- setup approval history grid ---
			approvalHistoryTable.Columns.Add( "DT_CREATED", dtCreatedType );
			approvalHistoryTable.Columns.Add( "ENTRY" );
			approvalHistoryTable.Columns.Add( "FULL_NAME" );
			approvalHistoryTable.Columns.Add( "TIME_WORKED", timeWorkedType );

			//--- setup correspondence history grid ---
			correspondenceHistoryTable.Columns.Add( "DT_CREATED", dtCreatedType );
			correspondenceHistoryTable.Columns.Add( "ENTRY" );
			correspondenceHistoryTable.Columns.Add( "FULL_NAME" );
			correspondenceHistoryTable.Columns.Add( "TIME_WORKED", timeWorkedType );

			//--- setup sla history grid ---
			slaHistoryTable.Columns.Add( "DT_CREATED", dtCreatedType );
			slaHistoryTable.Columns.Add( "ENTRY" );
			slaHistoryTable.Columns.Add( "FULL_NAME" );
			slaHistoryTable.Columns.Add( "TIME_WORKED", timeWorkedType );

			//--- setup customer work history grid ---
			customerWorkHistoryTable.Columns.Add( "DT_CREATED", dtCreatedType );
			customerWorkHistoryTable.Columns.Add( "ENTRY" );
			customerWorkHistoryTable.Columns.Add( "FULL_NAME" );
			customerWorkHistoryTable.Columns.Add( "TIME_WORKED", timeWorkedType );

			// All six loops reuse one row variable. Each iteration gets a fresh row from NewRow,
			// which carries its table's schema, and the row only appears in the table once
			// Rows.Add is called.
			DataRow dataRow;

			// Rows keep the collection's order, since no sorting is applied here.
			foreach( IncidentAuditHistory row in auditHistoryCollection )
			{
				dataRow = auditHistoryTable.NewRow();
				dataRow["DT_CREATED"] = row.CreatedDate;
				dataRow["ENTRY"] =  row.Entry;
				dataRow["FULL_NAME"] = row.Owner.DisplayName;
				dataRow["TIME_WORKED"] = row.TimeWorked;
				auditHistoryTable.Rows.Add( dataRow );
			}
			// The table is bound only after every row is added, so the grid sees the complete
			// history. An empty collection still binds a table that has columns but no rows.
			idAuditHistory.DataSourceTable = auditHistoryTable;
			idAuditHistory.DataBind();

			// Work history rows are copied the same way. A value that cannot be converted to the
			// column type taken from the audit history makes the DataRow setter throw, which stops
			// the remaining grids from being bound.
			foreach( RepWorkHistory row in workHistoryCollection )
			{
				dataRow = workHistoryTable.NewRow();
				dataRow["DT_CREATED"] = row.CreatedDate;
				dataRow["ENTRY"] =  row.Entry;
				dataRow["FULL_NAME"] = row.Owner.DisplayName;
				dataRow["TIME_WORKED"] = row.TimeWorked;
				workHistoryTable.Rows.Add( dataRow );
			}
			idWorkHistory.DataSourceTable = workHistoryTable;
			idWorkHistory.DataBind();

			// Approval entries follow the same copy-then-bind pattern into their own table and
			// grid.
			foreach( IncidentApprovalHistory row in approvalHistoryCollection )
			{
				dataRow = approvalHistoryTable.NewRow();
				dataRow["DT_CREATED"] = row.CreatedDate;
				dataRow["ENTRY"] =  row.Entry;
				dataRow["FULL_NAME"] = row.Owner.DisplayName;
				dataRow["TIME_WORKED"] = row.TimeWorked;
				approvalHistoryTable.Rows.Add( dataRow );
			}
			idApprovalHistory.DataSourceTable = approvalHistoryTable;
			idApprovalHistory.DataBind();

			// Correspondence entries are copied the same way and bound to the correspondence grid.
			foreach( IncidentCorrespondenceHistory row in correspondenceHistoryCollection )
			{
				dataRow = correspondenceHistoryTable.NewRow();
				dataRow["DT_CREATED"] = row.CreatedDate;
				dataRow["ENTRY"] =  row.Entry;
				dataRow["FULL_NAME"] = row.Owner.DisplayName;
				dataRow["TIME_WORKED"] = row.TimeWorked;
				correspondenceHistoryTable.Rows.Add( dataRow );
			}
			idCorrespondenceHistory.DataSourceTable = correspondenceHistoryTable;
			idCorrespondenceHistory.DataBind();

			// SLA entries are copied the same way and bound to the SLA grid.
			foreach(IncidentSLAHistory row in slaHistoryCollection )
			{
				dataRow = slaHistoryTable.NewRow();
				dataRow["DT_CREATED"] = row.CreatedDate;
				dataRow["ENTRY"] =  row.Entry;
				dataRow["FULL_NAME"] = row.Owner.DisplayName;
				dataRow["TIME_WORKED"] = row.TimeWorked;
				slaHistoryTable.Rows.Add( dataRow );
			}
			idSLAHistory.DataSourceTable = slaHistoryTable;
			idSLAHistory.DataBind();

			// Customer work entries are handled last. An exception in an earlier loop leaves this
			// grid unbound.
			foreach( CustomerWorkHistory row in customerCollection )
			{
				dataRow = customerWorkHistoryTable.NewRow();
				dataRow["DT_CREATED"] = row.CreatedDate;
				dataRow["ENTRY"] =  row.Entry;
				dataRow["FULL_NAME"] = row.Owner.DisplayName;
				dataRow["TIME_WORKED"] = row.TimeWorked;
				customerWorkHistoryTable.Rows.Add( dataRow );
			}
			idCustomerWorkHistory.DataSourceTable = customerWorkHistoryTable;
			idCustomerWorkHistory.DataBind();
		}

		/// <summary>
		/// Loads the existing history for an headline.
		/// </summary>
		private void LoadHistoryFieldValues(Headline currentHeadline)
		{
			// A headline fills only the audit grid, so the work, SLA and customer work
			// placeholders are hidden. The approval and correspondence placeholders are left at
			// their current visibility.
			uxPlaceHolder_WorkHistory.Visible = false;			
			uxPlaceHolder_SlaHistory.Visible = false;
			uxPlaceHolder_CustomerWorkHistory.Visible = false;

			HeadlineEntryAuditHistoryLoadSpan auditHistoryLoadSpan = new HeadlineEntryAuditHistoryLoadSpan(true);
			auditHistoryLoadSpan.Owner.DisplayName.Load = true;
			// The audit history is keyed by the headline's Identifier, and the owner's display
			// name is loaded for FULL_NAME.
			HeadlineEntryAuditHistoryCollection auditHistoryCollection = HeadlineEntryAuditHistoryCollectionService.Get(auditHistoryLoadSpan, currentHeadline.Identifier);

			DataSet dataSet = new DataSet();

			DataTable auditHistoryTable = new DataTable();

			dataSet.Tables.Add( auditHistoryTable );

			// Columns are created only when there is at least one entry, because their types are
			// read from the first entry. With zero entries the table has no columns and no rows
			// but is still bound below.
			if( auditHistoryCollection.Count > 0 )
			{
				// Both types come from this first entry, so every later entry must supply
				// CreatedDate and TimeWorked values convertible to them.
				Type dtCreatedType = auditHistoryCollection[0].CreatedDate.GetType();
				Type timeWorkedType = auditHistoryCollection[0].TimeWorked.GetType();

				//--- setup audit history grid ---
				auditHistoryTable.Columns.Add( "DT_CREATED", dtCreatedType );
				auditHistoryTable.Columns.Add( "ENTRY" );
				auditHistoryTable.Columns.Add( "FULL_NAME" );
				auditHistoryTable.Columns.Add( "TIME_WORKED", timeWorkedType );

				DataRow dataRow;
					
				foreach( HeadlineEntryAuditHistory row in auditHistoryCollection )
				{
					dataRow = auditHistoryTable.NewRow();
					dataRow["DT_CREATED"] = row.CreatedDate;
					dataRow["ENTRY"] =  row.Entry;
					dataRow["FULL_NAME"] = row.Owner.DisplayName;
					dataRow["TIME_WORKED"] = row.TimeWorked;
					auditHistoryTable.Rows.Add( dataRow );
				}
			}

			// Binding happens whether or not entries were found, so the audit grid always receives
			// a table.
			idAuditHistory.DataSourceTable = auditHistoryTable;
			idAuditHistory.DataBind();
		}

		/// <summary>
		/// Loads the existing history for an FAQ.
		/// </summary>
		private void LoadHistoryFieldValues(FrequentlyAskedQuestion currentFAQ)
		{
			// An FAQ, like a headline, fills only the audit grid. The work, SLA and customer work
			// placeholders are hidden, and approval and correspondence keep their current
			// visibility.
			uxPlaceHolder_WorkHistory.Visible = false;			
			uxPlaceHolder_SlaHistory.Visible = false;
			uxPlaceHolder_CustomerWorkHistory.Visible = false;

			FAQAuditHistoryLoadSpan auditHistoryLoadSpan = new FAQAuditHistoryLoadSpan(true);
			auditHistoryLoadSpan.Owner.DisplayName.Load = true;
			// The FAQ's audit history is keyed by its Identifier, with the owner's display name
			// loaded for FULL_NAME.
			FAQAuditHistoryCollection auditHistoryCollection = FAQAuditHistoryCollectionService.Get(auditHistoryLoadSpan, currentFAQ.Identifier);

			DataSet dataSet = new DataSet();

			DataTable auditHistoryTable = new DataTable();

			dataSet.Tables.Add( auditHistoryTable );
			
			// The same rule applies as for headlines: no entries means a column-less, row-less
			// table is bound.
			if( auditHistoryCollection.Count > 0 )
			{
				Type dtCreatedType = auditHistoryCollection[0].CreatedDate.GetType();
				Type timeWorkedType = auditHistoryCollection[0].TimeWorked.GetType();

				//--- setup audit history grid ---
				auditHistoryTable.Columns.Add( "DT_CREATED", dtCreatedType );
				auditHistoryTable.Columns.Add( "ENTRY" );
				auditHistoryTable.Columns.Add( "FULL_NAME" );
				auditHistoryTable.Columns.Add( "TIME_WORKED", timeWorkedType );

				DataRow dataRow;
					
				foreach(FAQAuditHistory row in auditHistoryCollection )
				{
					dataRow = auditHistoryTable.NewRow();
					dataRow["DT_CREATED"] = row.CreatedDate;
					dataRow["ENTRY"] =  row.Entry;
					dataRow["FULL_NAME"] = row.Owner.DisplayName;
					dataRow["TIME_WORKED"] = row.TimeWorked;
					auditHistoryTable.Rows.Add( dataRow );
				}
			}

			idAuditHistory.DataSourceTable = auditHistoryTable;
			idAuditHistory.DataBind();
		}

		/// <summary>
		/// Loads the existing history for a contract.
		/// </summary>
		private void LoadHistoryFieldValues(ServiceContract currentServiceContract)
		{
			// A contract shows only audit and correspondence history, so the other four
			// placeholders are hidden.
			uxPlaceHolder_CustomerWorkHistory.Visible = false;
			uxPlaceHolder_SlaHistory.Visible = false;
			uxPlaceHolder_ApprovalHistory.Visible = false;
			uxPlaceHolder_WorkHistory.Visible = false;

			ServiceContractAuditHistoryLoadSpan auditHistoryLoadSpan = new ServiceContractAuditHistoryLoadSpan(true);
			auditHistoryLoadSpan.Owner.DisplayName.Load = true;
			// Both contract histories are keyed by the contract's Identifier and load the owner's
			// display name.
			ServiceContractAuditHistoryCollection auditHistoryCollection = ServiceContractAuditHistoryCollectionService.Get(auditHistoryLoadSpan, currentServiceContract.Identifier);

			ServiceContractCorrespondenceHistoryLoadSpan correspondenceHistoryLoadSpan = new ServiceContractCorrespondenceHistoryLoadSpan(true);
			correspondenceHistoryLoadSpan.Owner.DisplayName.Load = true;
			ServiceContractCorrespondenceHistoryCollection correspondenceHistoryCollection = ServiceContractCorrespondenceHistoryCollectionService.Get(correspondenceHistoryLoadSpan, currentServiceContract.Identifier);


			//--- all history grids ---
			DataSet dataSet = new DataSet();

			DataTable auditHistoryTable = new DataTable();
			DataTable correspondenceHistoryTable = new DataTable();

			//add all data tables to the dataset
			dataSet.Tables.Add( auditHistoryTable );
			dataSet.Tables.Add( correspondenceHistoryTable );

			// The created-date type comes from the first audit entry (or is object when there is
			// none) and is shared with the correspondence table.
			Type dtCreatedType = auditHistoryCollection.Count > 0 ? auditHistoryCollection[0].CreatedDate.GetType() : typeof(object);

			//--- setup audit history grid ---
			auditHistoryTable.Columns.Add( "DT_CREATED", dtCreatedType );
			// Contract tables have no TIME_WORKED column. Only DT_CREATED takes a derived type,
			// while ENTRY and FULL_NAME are string columns.
			auditHistoryTable.Columns.Add( "ENTRY" );
			auditHistoryTable.Columns.Add( "FULL_NAME" );

			//--- setup correspondence history grid ---
			correspondenceHistoryTable.Columns.Add( "DT_CREATED", dtCreatedType );
			correspondenceHistoryTable.Columns.Add( "ENTRY" );
			correspondenceHistoryTable.Columns.Add( "FULL_NAME" );

			DataRow dataRow;
					
			// Audit rows are copied in collection order, filling only the three columns the table
			// defines.
			foreach( ServiceContractAuditHistory row in auditHistoryCollection )
			{
				dataRow = auditHistoryTable.NewRow();
				dataRow["DT_CREATED"] = row.CreatedDate;
				dataRow["ENTRY"] =  row.Entry;
				dataRow["FULL_NAME"] = row.Owner.DisplayName;
				auditHistoryTable.Rows.Add( dataRow );
			}
			// The audit grid is bound before the correspondence rows are built, so it is filled
			// even if a later correspondence row fails.
			idAuditHistory.DataSourceTable = auditHistoryTable;
			idAuditHistory.DataBind();

			// Correspondence CreatedDate values must convert to the type taken from the first
			// audit entry; otherwise the DataRow setter throws.
			foreach( ServiceContractCorrespondenceHistory row in correspondenceHistoryCollection )
			{
				dataRow = correspondenceHistoryTable.NewRow();
				dataRow["DT_CREATED"] = row.CreatedDate;
				dataRow["ENTRY"] =  row.Entry;
				dataRow["FULL_NAME"] = row.Owner.DisplayName;
				correspondenceHistoryTable.Rows.Add( dataRow );
			}
			idCorrespondenceHistory.DataSourceTable = correspondenceHistoryTable;
			idCorrespondenceHistory.DataBind();
		}
		
		#endregion

		#region OTN Methods

		/// <summary>
		/// Appends one seven-cell row per customer: first name, last name, email and company name,
		/// separated by spacer cells. A null or empty collection adds nothing. Existing rows are
		/// never removed, so calling it twice appends the customers twice.
		/// </summary>
		private void FillOTNTable(Table OTNTable, CustomerCollection collection)
		{
			if( collection != null && collection.Count > 0 )
			{
				foreach(Customer customer in collection)
				{
					TableRow row = new TableRow();
					TableCell firstNameCell = new TableCell();
					// Each data cell gets a 1% width with wrapping off, keeping its text on one
					// line.
					firstNameCell.Width = Unit.Percentage(1);
					firstNameCell.Wrap = false;
					// TableCell.Text is written to the page as-is, so HtmlEncode makes markup
					// characters in the customer's data appear as text instead of being parsed as
					// HTML.
					firstNameCell.Text = HttpUtility.HtmlEncode(customer.FirstName);
					row.Cells.Add(firstNameCell);

					TableCell spacerCell = new TableCell();
					spacerCell.Width = Unit.Pixel(1);
					// Spacer cells are 1 pixel wide and carry only the fixed spacing text,
					// separating the data columns.
					spacerCell.Text = "&nbsp";
					row.Cells.Add(spacerCell);

					TableCell lastNameCell = new TableCell();
					lastNameCell.Width = Unit.Percentage(1);
					lastNameCell.Wrap = false;
					lastNameCell.Text = HttpUtility.HtmlEncode(customer.LastName);
					row.Cells.Add(lastNameCell);

					spacerCell = new TableCell();
					spacerCell.Width = Unit.Pixel(1);
					spacerCell.Text = "&nbsp";
					row.Cells.Add(spacerCell);

					TableCell emailCell = new TableCell();
					emailCell.Width = Unit.Percentage(1);
					emailCell.Wrap = false;
					emailCell.Text = HttpUtility.HtmlEncode(customer.EmailAddress); 
					row.Cells.Add(emailCell);

					spacerCell = new TableCell();
					spacerCell.Width = Unit.Pixel(1);
					spacerCell.Text = "&nbsp";
					row.Cells.Add(spacerCell);

					TableCell typeCell = new TableCell();
					typeCell.Width = Unit.Percentage(1);
					typeCell.Wrap = false;
					// Company is dereferenced here, so each customer must have one; a null Company
					// throws NullReferenceException and stops the remaining rows.
					typeCell.Text = HttpUtility.HtmlEncode(customer.Company.Name);
					row.Cells.Add(typeCell);
			
					OTNTable.Rows.Add(row);
				}
			}
		}

		/// <summary>
		/// Builds the same seven-cell row layout as FillOTNTable, but for support representatives.
		/// The fourth data column holds a fixed label instead of a company name. Like FillOTNTable,
		/// a null or empty collection adds nothing and existing rows stay.
		/// </summary>
		private void FillOTNTableReps(Table OTNTable, SupportRepresentativeCollection collection)
		{
			if( collection != null && collection.Count > 0 )
			{
				foreach(SupportRepresentative contact in collection)
				{
					TableRow row = new TableRow();
					TableCell firstNameCell = new TableCell();
					firstNameCell.Width = Unit.Percentage(1);
					firstNameCell.Wrap = false;
					// Representative names and email are HTML-encoded for the same reason as the
					// customer fields.
					firstNameCell.Text = HttpUtility.HtmlEncode(contact.FirstName);
					row.Cells.Add(firstNameCell);

					TableCell spacerCell = new TableCell();
					spacerCell.Width = Unit.Pixel(1);
					spacerCell.Text = "&nbsp";
					row.Cells.Add(spacerCell);

					TableCell lastNameCell = new TableCell();
					lastNameCell.Width = Unit.Percentage(1);
					lastNameCell.Wrap = false;
					lastNameCell.Text = HttpUtility.HtmlEncode(contact.LastName);
					row.Cells.Add(lastNameCell);

					spacerCell = new TableCell();
					spacerCell.Width = Unit.Pixel(1);
					spacerCell.Text = "&nbsp";
					row.Cells.Add(spacerCell);

					TableCell emailCell = new TableCell();
					emailCell.Width = Unit.Percentage(1);
					emailCell.Wrap = false;
					emailCell.Text = HttpUtility.HtmlEncode(contact.EmailAddress); 
					row.Cells.Add(emailCell);

					spacerCell = new TableCell();
					spacerCell.Width = Unit.Pixel(1);
					spacerCell.Text = "&nbsp";
					row.Cells.Add(spacerCell);

					TableCell typeCell = new TableCell();
					typeCell.Width = Unit.Percentage(1);
					typeCell.Wrap = false;
					// The label is a literal, so it is not encoded.
					typeCell.Text = "Support Representative";
					row.Cells.Add(typeCell);
			
					OTNTable.Rows.Add(row);
				}
			}
		}

		/// <summary>
		/// Appends one three-cell row per group to the given table: encoded group name, spacer,
		/// encoded group type label. A null or empty collection adds nothing, and existing rows are
		/// kept.
		/// </summary>
		private void FillGroupAccessTable(Table OTNTable, GroupCollection collection)
		{
			if( collection != null && collection.Count > 0 )
			{
				foreach(Group group in collection)
				{
					TableRow row = new TableRow();

					TableCell firstNameCell = new TableCell();
					firstNameCell.Width = Unit.Percentage(1);
					firstNameCell.Wrap = false;
					firstNameCell.Text = HttpUtility.HtmlEncode(group.Name);
					row.Cells.Add(firstNameCell);

					TableCell spacerCell = new TableCell();
					spacerCell.Width = Unit.Pixel(1);
					spacerCell.Text = "&nbsp";
					row.Cells.Add(spacerCell);

					TableCell typeCell = new TableCell();
					// The type cell takes 99% of the width against the name cell's 1%, so the type
					// column absorbs the remaining row space.
					typeCell.Width = Unit.Percentage(99);
					typeCell.Wrap = false;
					typeCell.Text = HttpUtility.HtmlEncode(group.GroupTypeLabel);
					row.Cells.Add(typeCell);
			
					OTNTable.Rows.Add(row);
				}
			}
		}
		#endregion
	}
}
