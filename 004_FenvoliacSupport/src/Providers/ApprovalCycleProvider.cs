using System;
using System.Text;
using System.Data;
using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Approval Cycle data provider.
	/// </summary>
	/// 
	internal class ApprovalCycleProvider : Generated.ApprovalCycleProviderBase
	{
		#region DataDefinitions

		/// <summary>
		/// Defines all of the tables and columns for the Approval Cycle provider.
		/// </summary>
		internal class DataDefinitions : cSupport.Providers.Generated.ApprovalCycleProviderBase.DataDefinitionsBase
		{
			/// <summary>
			/// Link tables for the cycles currently attached to each incident, change and purchase.
			/// Each row pairs ID_APPROVAL_CYCLE with the owning record's key.
			/// </summary>
			public const string CurrentIncidentApprovalCyclesTable = "INCIDENT_CURRENT_APPROVAL_CYCLES";
			public static readonly ColumnInfo CurrentIncidentApprovalCyclesIdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			public const string CurrentIncidentApprovalCyclesIdentifier = "ID";

			public const string IncidentIdentifier = "ID_INCIDENT";
			public static readonly ColumnInfo IncidentIdentifierColumn = new ColumnInfo(IncidentIdentifier, ParameterType.Int32);
			public const string ApprovalCycleIdentifier = "ID_APPROVAL_CYCLE";
			public static readonly ColumnInfo ApprovalCycleIdentifierColumn = new ColumnInfo(ApprovalCycleIdentifier, ParameterType.Int32);

			public const string CurrentChangeApprovalCyclesTable = "CHANGE_CURRENT_APPROVAL_CYCLES";
			public static readonly ColumnInfo CurrentChangeApprovalCyclesIdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			public const string CurrentChangeApprovalCyclesIdentifier = "ID";

			public const string ChangeIdentifier = "ID_CHANGE";
			public static readonly ColumnInfo ChangeIdentifierColumn = new ColumnInfo(ChangeIdentifier, ParameterType.Int32);

			public const string CurrentPurchaseApprovalCyclesTable = "PURCHASE_CURRENT_APPROVAL_CYCLES";
			public static readonly ColumnInfo CurrentPurchaseApprovalCyclesIdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			public const string CurrentPurchaseApprovalCyclesIdentifier = "ID";

			public const string PurchaseIdentifier = "ID_PURCHASE";
			public static readonly ColumnInfo PurchaseIdentifierColumn = new ColumnInfo(PurchaseIdentifier, ParameterType.Int32);
		}

		#endregion

		/// <summary>
		/// Deletes the passed in <paramref name="approvalCycle"/> and all of it's children.
		/// </summary>
		/// <param name="approvalCycle">The approval cycle to delete.</param>
		internal void Delete(ApprovalCycle approvalCycle)
		{
			ValidateEntity(approvalCycle, "approvalCycle");

			string sqlQuery = "DELETE FROM APPROVAL_CYCLES WHERE ID = @identifier";

			try
			{
				// Parameters are held on DataAccessService rather than passed to Execute. They are
				// cleared in the finally block even when Execute throws, so the next command
				// starts with none.
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, approvalCycle.Identifier);
				DataAccessService.Execute(CommandType.Text, sqlQuery.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Determines if this approval cycle is being used anywhere.
		/// </summary>
		/// <param name="approvalCycle">The approval cycle</param>
		/// <returns>true is the approval cycle is used anywhere.</returns>
		public bool IsReferenced(ApprovalCycle approvalCycle)
		{
			ValidateEntity(approvalCycle, "approvalCycle");

            #region SQL
            EntityQuery query = new EntityQuery();
            // The condition matches the cycle's own row only when its ID also appears in
            // CUSTOMERS, COMPANIES or CATEGORIES, or in any of the three SLA columns for the
            // first, default and last cycle. A single row read is enough to answer true.
            query.CustomWhereCondition = string.Format
            (
                    @"{0}.{1} = @identifier
                AND 
                ( 
				{0}.{1} in (SELECT {2}.{3} FROM {2} WHERE {2}.{3} = @identifier)
				OR
				{0}.{1} in (SELECT {4}.{5} FROM {4} WHERE {4}.{5} = @identifier)
				OR
				{0}.{1} in (SELECT {6}.{7} FROM {6} WHERE {6}.{7} = @identifier)
				OR
				{0}.{1} in (SELECT {8}.{9} FROM {8} WHERE {8}.{9} = @identifier)
                OR
				{0}.{1} in (SELECT {8}.{10} FROM {8} WHERE {8}.{10} = @identifier)
                OR
				{0}.{1} in (SELECT {8}.{11} FROM {8} WHERE {8}.{11} = @identifier)
                )",
            "APPROVAL_CYCLES",
            "ID",
            "CUSTOMERS",
            "ID_APPROVAL_CYCLE",
            "COMPANIES",
            "ID_APPROVAL_CYCLE",
            "CATEGORIES",
            "ID_APPROVAL_CYCLE",
            "SLA",
            "ID_APPROVAL_CYCLE_TO_RUN_FIRST",
            "ID_APPROVAL_CYCLE_ENTITY_CHECK_DEFAULT",
            "ID_APPROVAL_CYCLE_TO_RUN_LAST"
            );
            #endregion

            IDataReader reader = null;

			try
			{
				// Every subquery uses @identifier, so one parameter covers all seven comparisons.
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, approvalCycle.Identifier);

				reader = this.GetReader(new ApprovalCycleLoadSpan(false), query);

				// A missing reader and an empty result both count as not referenced.
				return (reader != null && reader.Read());
			}
			finally
			{
				// Parameters are cleared before the reader is closed. Both steps run whether the
				// read succeeded or threw.
				DataAccessService.ClearParameters();

				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		#region Incident specific methods

		/// <summary>
		/// Sets the <paramref name="approvalCycles"/> for the passed in <paramref name="incident"/>
		/// </summary>
		/// <param name="incident">The incident to set the approval cycles for.</param>
		/// <param name="approvalCycles">The approval cycles to set.</param>
		/// <param name="deleteFirst">Whether or not to delete existing approval cycles first.</param>
		internal void SetCurrentIncidentApprovalCycles(Incident incident, ApprovalCycleCollection approvalCycles, bool deleteFirst)
		{
			this.ValidateEntity(incident, "incident");

			StringBuilder sqlQuery = new StringBuilder();

			// The DELETE and every INSERT go into one batch sent by a single Execute, so the old
			// rows are removed before the new ones are added, within the same command. With
			// deleteFirst and cycles 4 and 9, the batch is a DELETE line, then INSERT ... VALUES
			// (4, @incidentIdentifier) and INSERT ... VALUES (9, @incidentIdentifier).
			if (deleteFirst)
			{
				sqlQuery.AppendLine("DELETE FROM INCIDENT_CURRENT_APPROVAL_CYCLES WHERE ID_INCIDENT = @incidentIdentifier");
			}

			// There is one INSERT per cycle in the collection, so a cycle listed twice is inserted
			// twice. With deleteFirst false the existing rows are kept and these are added to
			// them.
			foreach (ApprovalCycle approvalCycle in approvalCycles)
			{
				// Each cycle is validated while the batch is built, so an invalid cycle stops the
				// call before any SQL runs.
				this.ValidateEntity(approvalCycle, "approvalCycle");

				// The cycle identifier is written into the text as an integer literal. Only the
				// incident identifier is a parameter, and every line of the batch shares it.
				sqlQuery.AppendLine("INSERT INTO INCIDENT_CURRENT_APPROVAL_CYCLES ( ID_APPROVAL_CYCLE, ID_INCIDENT) VALUES (" + approvalCycle.Identifier.ToString() + ", @incidentIdentifier)");

			}

			try
			{
				// The parameter is added inside the try, so ClearParameters runs even if adding it
				// fails.
				DataAccessService.AddParameter("incidentIdentifier", DataDefinitions.IncidentIdentifierColumn, incident.Identifier);

				DataAccessService.Execute(CommandType.Text, sqlQuery.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Clears the <paramref name="incident"/>'s current approval cycles.
		/// </summary>
		/// <param name="incident">The incident to clear the approval cycles for.</param>
		internal void ClearCurrentIncidentApprovalCycles(Incident incident)
		{
			this.ValidateEntity(incident, "incident");

			StringBuilder sqlQuery = new StringBuilder();

			// Removes every link for the incident. The cycles themselves are untouched.
			sqlQuery.AppendLine("DELETE FROM INCIDENT_CURRENT_APPROVAL_CYCLES WHERE ID_INCIDENT = @incidentIdentifier");

			try
			{
				DataAccessService.AddParameter("incidentIdentifier", DataDefinitions.IncidentIdentifierColumn, incident.Identifier);

				DataAccessService.Execute(CommandType.Text, sqlQuery.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Removes the passed in <paramref name="approvalCycle"/> from the
		/// <paramref name="incident"/>'s current approval cycles.
		/// </summary>
		/// <param name="incident">The incident to remove the approval cycle from.</param>
		/// <param name="approvalCycle">The approval cycle to remove.</param>
		internal void RemoveCurrentIncidentApprovalCycle(Incident incident, ApprovalCycle approvalCycle)
		{
			this.ValidateEntity(incident, "incident");

			StringBuilder sqlQuery = new StringBuilder();

			// Removes only this one link. Other cycles on the incident stay.
			sqlQuery.AppendLine("DELETE FROM INCIDENT_CURRENT_APPROVAL_CYCLES WHERE ID_INCIDENT = @incidentIdentifier AND ID_APPROVAL_CYCLE = @approvalCycleIdentifier");

			try
			{
				DataAccessService.AddParameter("incidentIdentifier", DataDefinitions.IncidentIdentifierColumn, incident.Identifier);
				DataAccessService.AddParameter("approvalCycleIdentifier", DataDefinitions.ApprovalCycleIdentifierColumn, approvalCycle.Identifier);

				DataAccessService.Execute(CommandType.Text, sqlQuery.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		#endregion		// END - Incident specific methods

		#region Change specific methods

		/// <summary>
		/// Sets the <paramref name="approvalCycles"/> for the passed in <paramref name="change"/>
		/// </summary>
		/// <param name="change">The change to set the approval cycles for.</param>
		/// <param name="approvalCycles">The approval cycles to set.</param>
		/// <param name="deleteFirst">Whether or not to delete existing approval cycles first.</param>
		internal void SetCurrentChangeApprovalCycles(Change change, ApprovalCycleCollection approvalCycles, bool deleteFirst)
		{
			this.ValidateEntity(change, "change");

			// Same batch layout as for incidents, against CHANGE_CURRENT_APPROVAL_CYCLES keyed by
			// ID_CHANGE. One INSERT is written per cycle, with the cycle identifier as a literal.
			StringBuilder sqlQuery = new StringBuilder();

			if (deleteFirst)
			{
				sqlQuery.AppendLine("DELETE FROM CHANGE_CURRENT_APPROVAL_CYCLES WHERE ID_CHANGE = @changeIdentifier");
			}

			foreach (ApprovalCycle approvalCycle in approvalCycles)
			{
				this.ValidateEntity(approvalCycle, "approvalCycle");

				sqlQuery.AppendLine("INSERT INTO CHANGE_CURRENT_APPROVAL_CYCLES ( ID_APPROVAL_CYCLE, ID_CHANGE) VALUES (" + approvalCycle.Identifier.ToString() + ", @changeIdentifier)");

			}

			try
			{
				DataAccessService.AddParameter("changeIdentifier", DataDefinitions.ChangeIdentifierColumn, change.Identifier);

				DataAccessService.Execute(CommandType.Text, sqlQuery.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Clears the <paramref name="change"/>'s current approval cycles.
		/// </summary>
		/// <param name="change">The change to clear the approval cycles for.</param>
		internal void ClearCurrentChangeApprovalCycles(Change change)
		{
			this.ValidateEntity(change, "change");

			StringBuilder sqlQuery = new StringBuilder();

			// Removes every link for the change, not the cycles.
			sqlQuery.AppendLine("DELETE FROM CHANGE_CURRENT_APPROVAL_CYCLES WHERE ID_CHANGE = @changeIdentifier");

			try
			{
				DataAccessService.AddParameter("changeIdentifier", DataDefinitions.ChangeIdentifierColumn, change.Identifier);

				DataAccessService.Execute(CommandType.Text, sqlQuery.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Removes the passed in <paramref name="approvalCycle"/> from the
		/// <paramref name="change"/>'s current approval cycles.
		/// </summary>
		/// <param name="change">The change to remove the approval cycle from.</param>
		/// <param name="approvalCycle">The approval cycle to remove.</param>
		internal void RemoveCurrentChangeApprovalCycle(Change change, ApprovalCycle approvalCycle)
		{
			this.ValidateEntity(change, "change");

			StringBuilder sqlQuery = new StringBuilder();

			// Removes only this one link. Other cycles on the change stay.
			sqlQuery.AppendLine("DELETE FROM CHANGE_CURRENT_APPROVAL_CYCLES WHERE ID_CHANGE = @changeIdentifier AND ID_APPROVAL_CYCLE = @approvalCycleIdentifier");

			try
			{
				DataAccessService.AddParameter("changeIdentifier", DataDefinitions.ChangeIdentifierColumn, change.Identifier);
				DataAccessService.AddParameter("approvalCycleIdentifier", DataDefinitions.ApprovalCycleIdentifierColumn, approvalCycle.Identifier);

				DataAccessService.Execute(CommandType.Text, sqlQuery.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		#endregion		// END - Change specific methods

		#region Purchase specific methods


		/// <summary>
		/// Sets the <paramref name="approvalCycles"/> for the passed in <paramref name="purchase"/>
		/// </summary>
		/// <param name="purchase">The purchase to set the approval cycles for.</param>
		/// <param name="approvalCycles">The approval cycles to set.</param>
		/// <param name="deleteFirst">Whether or not to delete existing approval cycles first.</param>
		internal void SetCurrentPurchaseApprovalCycles(Purchase purchase, ApprovalCycleCollection approvalCycles, bool deleteFirst)
		{
			this.ValidateEntity(purchase, "purchase");

			// Same batch layout as for incidents, against PURCHASE_CURRENT_APPROVAL_CYCLES keyed
			// by ID_PURCHASE. One INSERT is written per cycle, with the cycle identifier as a
			// literal.
			StringBuilder sqlQuery = new StringBuilder();

			if (deleteFirst)
			{
				sqlQuery.AppendLine("DELETE FROM PURCHASE_CURRENT_APPROVAL_CYCLES WHERE ID_PURCHASE = @purchaseIdentifier");
			}

			foreach (ApprovalCycle approvalCycle in approvalCycles)
			{
				this.ValidateEntity(approvalCycle, "approvalCycle");

				sqlQuery.AppendLine("INSERT INTO PURCHASE_CURRENT_APPROVAL_CYCLES ( ID_APPROVAL_CYCLE, ID_PURCHASE) VALUES (" + approvalCycle.Identifier.ToString() + ", @purchaseIdentifier)");

			}

			try
			{
				DataAccessService.AddParameter("purchaseIdentifier", DataDefinitions.PurchaseIdentifierColumn, purchase.Identifier);

				DataAccessService.Execute(CommandType.Text, sqlQuery.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Clears the <paramref name="purchase"/>'s current approval cycles.
		/// </summary>
		/// <param name="purchase">The purchase to clear the approval cycles for.</param>
		internal void ClearCurrentPurchaseApprovalCycles(Purchase purchase)
		{
			this.ValidateEntity(purchase, "purchase");

			StringBuilder sqlQuery = new StringBuilder();

			// Removes every link for the purchase, not the cycles.
			sqlQuery.AppendLine("DELETE FROM PURCHASE_CURRENT_APPROVAL_CYCLES WHERE ID_PURCHASE = @purchaseIdentifier");

			try
			{
				DataAccessService.AddParameter("purchaseIdentifier", DataDefinitions.PurchaseIdentifierColumn, purchase.Identifier);

				DataAccessService.Execute(CommandType.Text, sqlQuery.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Removes the passed in <paramref name="approvalCycle"/> from the
		/// <paramref name="purchase"/>'s current approval cycles.
		/// </summary>
		/// <param name="purchase">The purchase to remove the approval cycle from.</param>
		/// <param name="approvalCycle">The approval cycle to remove.</param>
		internal void RemoveCurrentPurchaseApprovalCycle(Purchase purchase, ApprovalCycle approvalCycle)
		{
			this.ValidateEntity(purchase, "purchase");

			StringBuilder sqlQuery = new StringBuilder();

			// Removes only this one link. Other cycles on the purchase stay.
			sqlQuery.AppendLine("DELETE FROM PURCHASE_CURRENT_APPROVAL_CYCLES WHERE ID_PURCHASE = @purchaseIdentifier AND ID_APPROVAL_CYCLE = @approvalCycleIdentifier");

			try
			{
				DataAccessService.AddParameter("purchaseIdentifier", DataDefinitions.PurchaseIdentifierColumn, purchase.Identifier);
				DataAccessService.AddParameter("approvalCycleIdentifier", DataDefinitions.ApprovalCycleIdentifierColumn, approvalCycle.Identifier);

				DataAccessService.Execute(CommandType.Text, sqlQuery.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		#endregion		// END - Purchase specific methods
	}
}
