/*
 * Stores company relationship labels and shifts the POSITION values of the other rows so the
 * ordering stays unbroken when a label is inserted, moved or deleted. Insert and Update run the
 * base write and the shift inside one transaction, roll back on any exception and rethrow it.
 * Delete first closes the gap the row leaves and then removes the row. UpdatePosition and
 * DeletePosition build the shifting SQL and bind values through the shared DataAccessService
 * parameter list, which each clears in a finally block.
 */
using System;
using System.Text;
using System.Data;

using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Providers
{
	internal class CompanyRelationshipLabelProvider : Generated.CompanyRelationshipLabelProviderBase
	{
		#region Public Methods
		/// <summary>
		/// Positions above the deleted label move down before the row is removed; deleting position
		/// 2 of 1..4 turns 3 and 4 into 2 and 3.
		/// </summary>
		internal void Delete(CompanyRelationshipLabel companyRelationshipLabel)
		{
			ValidateEntity(companyRelationshipLabel, "companyRelationshipLabel");

			const string sql = "DELETE FROM COMPANY_RELATIONSHIP_LABELS" +
				" WHERE ID = @identifier";

			try
			{
				DeletePosition(companyRelationshipLabel);

				// Only @identifier should be bound for the DELETE, so any parameters left on the
				// shared list are dropped first.
				DataAccessService.ClearParameters();

				DataAccessService.AddParameter(
					"@identifier",
					DataDefinitionsBase.IdentifierColumn,
					companyRelationshipLabel.Identifier);

				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion

		#region Protected Methods
		internal override void Insert(CompanyRelationshipLabel companyRelationshipLabel)
		{
			var companyRelationshipLabelsLoadSpan = new CompanyRelationshipLabelLoadSpan(false);

			// Count is read before the insert, so it excludes the new label.
			CompanyRelationshipLabelCollection companyRelationshipLabels = CompanyRelationshipLabelCollectionService.Get(companyRelationshipLabelsLoadSpan);

			try
			{
				TransactionManager.BeginTransaction();

				base.Insert(companyRelationshipLabel);

				// A position inside the existing range needs room made for it, while a larger one
				// is left as given. With 3 labels, inserting at 2 passes 4 as the old position, so
				// rows 2 and 3 become 3 and 4.
				if (companyRelationshipLabel.Position <= companyRelationshipLabels.Count)
				{
					UpdatePosition(companyRelationshipLabel, companyRelationshipLabels.Count + 1);
				}

				TransactionManager.ActiveTransaction.Commit();
			}
			catch (Exception ex)
			{
				// Rollback is attempted only if a transaction was actually begun, and throw keeps
				// the original exception.
				if (TransactionManager.InTransaction)
				{
					TransactionManager.ActiveTransaction.Rollback(ex);
				}
				throw;
			}
		}

		internal override void Update(CompanyRelationshipLabel companyRelationshipLabel)
		{
			var loadSpan = new CompanyRelationshipLabelLoadSpan(false);
			loadSpan.Position.Load = true;

			// The stored position is read before the overwrite so the shift knows where the label
			// came from.
			CompanyRelationshipLabel databaseCompanyRelationshipLabel = Get(
				companyRelationshipLabel.Identifier,
				loadSpan);

			// Set on the incoming entity before base.Update runs.
			companyRelationshipLabel.LoadSpan.Position.Load = true;

			try
			{
				TransactionManager.BeginTransaction();

				base.Update(companyRelationshipLabel);

				// An unchanged position needs no shifting.
				if (companyRelationshipLabel.Position != databaseCompanyRelationshipLabel.Position)
				{
					UpdatePosition(companyRelationshipLabel, databaseCompanyRelationshipLabel.Position);
				}

				TransactionManager.ActiveTransaction.Commit();
			}
			catch (Exception ex)
			{
				if (TransactionManager.InTransaction)
				{
					TransactionManager.ActiveTransaction.Rollback(ex);
				}
				throw;
			}
		}
		#endregion

		#region Private Methods
		private void UpdatePosition(CompanyRelationshipLabel companyRelationshipLabel, int oldPosition)
		{
			var sql = new StringBuilder("UPDATE ");
			sql.Append("COMPANY_RELATIONSHIP_LABELS");
			sql.Append(" SET ");
			sql.Append("POSITION");
			sql.Append(" = ");
			sql.Append("POSITION");

			// A move to a smaller number pushes rows from newPosition up to, but not including,
			// oldPosition one place later (4 to 2: rows 2 and 3 become 3 and 4). Otherwise rows
			// after oldPosition up to newPosition move one earlier (2 to 4: rows 3 and 4 become 2
			// and 3).
			if (companyRelationshipLabel.Position < oldPosition)
			{
				// there is an assumption about the position starting from 1
				sql.Append(" + 1 WHERE ");
				sql.Append("POSITION");
				sql.Append(" >= @newPosition AND ");
				sql.Append("POSITION");
				sql.Append(" < @oldPosition");
			}
			else
			{
				// there is an assumption about the position starting from 1
				sql.Append(" - 1 WHERE ");
				sql.Append("POSITION");
				sql.Append(" <= @newPosition AND ");
				sql.Append("POSITION");
				sql.Append(" > @oldPosition");
			}

			// The label's own row is excluded because it already holds its new position.
			sql.Append(" AND ");
			sql.Append("ID");
			sql.Append(" != @identifier");

			try
			{
				// No clear happens before these are added, so the shared list must be empty when
				// this is called.
				DataAccessService.AddParameter(
					"@identifier",
					DataDefinitionsBase.IdentifierColumn,
					companyRelationshipLabel.Identifier);

				DataAccessService.AddParameter(
					"@newPosition",
					DataDefinitionsBase.PositionColumn,
					companyRelationshipLabel.Position);

				DataAccessService.AddParameter("@oldPosition",
					DataDefinitionsBase.PositionColumn,
					oldPosition);

				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			finally
			{
				// Clearing in finally leaves no parameters behind even when the command fails.
				DataAccessService.ClearParameters();
			}
		}

		private void DeletePosition(CompanyRelationshipLabel companyRelationshipLabel)
		{
			var sql = new StringBuilder("UPDATE ");

			sql.Append("COMPANY_RELATIONSHIP_LABELS");
			sql.Append(" SET ");
			sql.Append("POSITION");
			sql.Append(" = ");
			sql.Append("POSITION");

			// there is an assumption about the position starting from 1
			sql.Append(" - 1 WHERE ");
			sql.Append("POSITION");
			// The deleted row isn't matched, since its position isn't greater than itself.
			sql.Append(" > @oldPosition");

			try
			{
				DataAccessService.AddParameter("@oldPosition",
					DataDefinitionsBase.PositionColumn,
					companyRelationshipLabel.Position);

				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion
		#region Nested type: DataDefinitions
		internal class DataDefinitions : DataDefinitionsBase
		{}
		#endregion
	}
}
