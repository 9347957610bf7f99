/*
 * Writes problem statuses while keeping POSITION a contiguous ordering: insert, update and delete
 * each run in a TransactionManager transaction and shift other rows with raw UPDATE statements.
 * UpdatePosition moves the rows between an old and new position by one slot, and DeletePosition
 * closes the gap left by a status leaving the ordering. A status marked pending deletion counts as
 * already out of the ordering, so the paths compare the stored PENDING_DELETION with the new value
 * before shifting. DataAccessService parameters are cleared after each statement.
 */
using System;
using System.Data;
using System.Text;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Providers
{
	internal class ProblemStatusProvider : ProblemStatusProviderBase
	{
		/// <summary>
		/// The PROBLEM_STATUSES table, as the problem collection provider's joins name it.
		/// </summary>
		internal const string TABLE_NAME = DataDefinitions.Table;

		#region Delete Methods
		internal void Delete(ProblemStatus problemStatus)
		{
			this.ValidateEntity(problemStatus, "problemStatus");

			problemStatus.LoadSpan.PendingDeletion.Load = true;
			problemStatus.LoadSpan.Position.Load = true;

			// if the pending delete flag is set or has been modified, we need to load the
			// original value to see if the status was already pending deletion
			bool updatePosition = false;
			// A clean, false in-memory flag matches the stored one, so the row still holds a
			// position; otherwise the stored flag is reread, since Update already closed the gap
			// when the status was flagged.
			if ((problemStatus.PendingDeletion == false)
				&& (problemStatus.LoadSpan.PendingDeletion.State != Entities.LoadSpans.LoadSpanState.Dirty))
			{
				updatePosition = true;
			}
			else
			{
				ProblemStatusLoadSpan ls = new ProblemStatusLoadSpan(false);
				ls.PendingDeletion.Load = true;

				ProblemStatus ps = this.Get(problemStatus.Identifier, ls);
				if (ps.PendingDeletion == false)
				{
					updatePosition = true;
				}
			}

			try
			{
				TransactionManager.BeginTransaction();

				// The gap closes in the same transaction as the DELETE, so a failing delete undoes
				// the shift too.
				if (updatePosition == true)
				{
					this.DeletePosition(problemStatus);
					DataAccessService.ClearParameters();
				}

				// Delete the problemStatus
				string deleteSql = "DELETE FROM PROBLEM_STATUSES " + "WHERE " + "ID = @identifier";

				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, problemStatus.Identifier);

				DataAccessService.Execute(CommandType.Text, deleteSql.ToString());
				TransactionManager.ActiveTransaction.Commit();
			}
			catch (FenvoliaConstraintException)
			{
				// A constraint violation rolls back only when this call owns the outermost
				// transaction; any other error rolls back the active one.
				if ((TransactionManager.InTransaction) && (TransactionManager.ActiveTransaction.IsOuterTransaction()))
				{
					TransactionManager.ActiveTransaction.Rollback();
				}
				throw;
			}
			catch (Exception ex)
			{
				if (TransactionManager.InTransaction)
				{
					TransactionManager.ActiveTransaction.Rollback(ex);
				}

				throw;
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion Delete Methods

		#region Insert Methods
		internal override void Insert(ProblemStatus problemStatus)
		{
			// Counted before the new row exists, so the count marks the end of the ordering.
			ProblemStatusCollection existing = ProblemStatusCollectionService.Get(new ProblemStatusLoadSpan(false));
			try
			{
				TransactionManager.BeginTransaction();

				base.Insert(problemStatus);

				// The new row is treated as arriving from one past the end: with 3 existing rows
				// and Position 2, rows at 2 and 3 become 3 and 4; a Position past the count shifts
				// nothing.
				if (problemStatus.Position <= existing.Count)
				{
					this.UpdatePosition(problemStatus, existing.Count + 1);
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

		#region Update Methods
		internal override void Update(ProblemStatus problemStatus)
		{
			ProblemStatusLoadSpan ls = new ProblemStatusLoadSpan(false);
			ls.PendingDeletion.Load = true;
			ls.Position.Load = true;

			// Read before base.Update so the old flag and position can be compared with the new
			// values.
			ProblemStatus original = this.Get(problemStatus.Identifier, ls);

			problemStatus.LoadSpan.PendingDeletion.Load = true;
			problemStatus.LoadSpan.Position.Load = true;
			try
			{
				TransactionManager.BeginTransaction();

				base.Update(problemStatus);

				// Becoming pending deletion closes the gap at the new Position; being restored
				// reopens a slot as Insert does.
				if ((problemStatus.PendingDeletion == true) && (original.PendingDeletion == false))
				{
					this.DeletePosition(problemStatus);
				}
				else if ((problemStatus.PendingDeletion == false) && (original.PendingDeletion == true))
				{
					ProblemStatusCollection existing = ProblemStatusCollectionService.Get(new ProblemStatusLoadSpan(false));
					if (problemStatus.Position <= existing.Count)
					{
						this.UpdatePosition(problemStatus, existing.Count + 1);
					}
				}
				else if (problemStatus.Position != original.Position)
				{
					this.UpdatePosition(problemStatus, original.Position);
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

		#region Reposition
		private void
		UpdatePosition(ProblemStatus problemStatus, int oldPosition)
		{
			StringBuilder sql = new StringBuilder("UPDATE ");
			sql.Append("PROBLEM_STATUSES");
			sql.Append(" SET ");
			sql.Append("POSITION");
			sql.Append(" = ");
			sql.Append("POSITION");

			// Moving from 4 to 2 adds 1 to rows at 2 and 3; moving from 2 to 4 subtracts 1 from
			// rows at 3 and 4. The moved row is excluded by ID, and equal positions match no row.
			if (problemStatus.Position < oldPosition)
			{
				sql.Append(" + 1 WHERE ");
				sql.Append("POSITION");
				sql.Append(" >= @newPosition AND ");
				sql.Append("POSITION");
				sql.Append(" < @oldPosition");
			}
			else
			{
				sql.Append(" - 1 WHERE ");
				sql.Append("POSITION");
				sql.Append(" <= @newPosition AND ");
				sql.Append("POSITION");
				sql.Append(" > @oldPosition");
			}

			sql.Append(" AND ");
			sql.Append("ID");
			sql.Append(" != @identifier");

			try
			{
				DataAccessService.AddParameter("@identifier", ProblemStatusProviderBase.DataDefinitionsBase.PositionColumn, problemStatus.Identifier);
				DataAccessService.AddParameter("@newPosition", ProblemStatusProviderBase.DataDefinitionsBase.PositionColumn, problemStatus.Position);
				DataAccessService.AddParameter("@oldPosition", ProblemStatusProviderBase.DataDefinitionsBase.PositionColumn, oldPosition);
				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		private void
		DeletePosition(ProblemStatus problemStatus)
		{
			StringBuilder sql = new StringBuilder("UPDATE ");
			sql.Append("PROBLEM_STATUSES");
			sql.Append(" SET ");
			sql.Append("POSITION");
			sql.Append(" = ");
			sql.Append("POSITION");

			sql.Append(" - 1 WHERE ");
			sql.Append("POSITION");
			// Only rows strictly above the vacated position move, so the status's own row needs no
			// ID filter.
			sql.Append(" > @oldPosition");

			try
			{
				DataAccessService.AddParameter("@oldPosition", ProblemStatusProviderBase.DataDefinitionsBase.PositionColumn, problemStatus.Position);
				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion

		internal class DataDefinitions : ProblemStatusProviderBase.DataDefinitionsBase
		{
		}
	}
}
