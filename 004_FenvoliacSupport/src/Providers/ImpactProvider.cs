#region Using Statements
using System;
using System.Data;
using System.Text;

using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
#endregion

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// This type supports the application infrastructure and is not intended to be used directly from your code. Provides a base class for an <see cref="Impact"></see> provider.
	/// </summary>
	internal class ImpactProvider : Fenvolia.cSupport.Providers.Generated.ImpactProviderBase
	{
		#region Internal Interface
		/// <summary>
		/// Deletes an instance of <see cref="Impact"></see> in the persistent store.
		/// </summary>
		/// <param name="impact">An instance of <see cref="Impact"></see> that represents the entity to delete.</param>
		/// <exception cref="System.ArgumentNullException">When <paramref name="impact"/> is a null reference (<b>Nothing</b> in Visual Basic).</exception>
		internal void Delete(Impact impact)
		{
			ValidateEntity(impact, "impact");
			impact.LoadSpan.PendingDeletion.Load = true;
			impact.LoadSpan.Position.Load = true;

			bool updatePosition = false;
			// When the in-memory flag is set or unsaved, the stored flag decides instead. A level
			// already marked for deletion gave up its place when it was marked, and shifting the
			// others again would move them up a second time.
			if (!impact.PendingDeletion && impact.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty)
			{
				updatePosition = true;
			}
			else
			{
				ImpactLoadSpan span = new ImpactLoadSpan(false);
				span.PendingDeletion.Load = true;
				Impact db = this.Get(impact.Identifier, span);
				updatePosition = !db.PendingDeletion;
			}

			try
			{
				TransactionManager.BeginTransaction();

				if (updatePosition)
				{
					DeletePosition(impact);
					DataAccessService.ClearParameters();
				}
				string sql = "DELETE FROM IMPACT WHERE ID = @identifier";
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, impact.Identifier);
				DataAccessService.Execute(CommandType.Text, sql.ToString());

				TransactionManager.ActiveTransaction.Commit();
			}
			catch(Fenvolia.Exceptions.FenvoliaConstraintException)
			{
				if (TransactionManager.InTransaction && TransactionManager.ActiveTransaction.IsOuterTransaction())
				{
					TransactionManager.ActiveTransaction.Rollback();
				}
				throw;
			}
			catch(Exception ex)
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
		#endregion

		#region Overridens
		/// <summary>
		/// Inserts an instance of <see cref="Impact"></see> into the persistent store.
		/// </summary>
		/// <param name="impact">An instance of <see cref="Impact"></see> to map.</param>
		internal override void Insert(Impact impact)
		{
			// Read before the insert, so the count excludes the new level.
			ImpactCollection allImpacts = ImpactCollectionService.Get(new ImpactLoadSpan(false));

			try
			{
				TransactionManager.BeginTransaction();

				base.Insert(impact);
				// A place within 1..Count is handled as a move from Count+1. With three levels,
				// inserting at 2 turns 2,3 into 3,4; a place past the end shifts nothing.
				if (impact.Position <= allImpacts.Count)
				{
					UpdatePosition(impact, allImpacts.Count + 1);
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

		/// <summary>
		/// Updates an instance of <see cref="Impact"></see> into the persistent store.
		/// </summary>
		/// <param name="impact">An instance of <see cref="Impact"></see> to map.</param>
		internal override void Update(Impact impact)
		{
			ImpactLoadSpan span = new ImpactLoadSpan(false);
			span.PendingDeletion.Load = true;
			span.Position.Load = true;
			// Stored values are read before the update overwrites them, so flag and place can be
			// compared.
			Impact db = base.Get(impact.Identifier, span);
			impact.LoadSpan.PendingDeletion.Load = true;
			impact.LoadSpan.Position.Load = true;
			
			try
			{
				TransactionManager.BeginTransaction();

				base.Update(impact);
				// Marking for deletion closes the level's place, unmarking reinserts it like a new
				// level, and otherwise only a changed place is moved.
				if (impact.PendingDeletion && !db.PendingDeletion)
				{
					DeletePosition(impact);
				}
				else if (!impact.PendingDeletion && db.PendingDeletion)
				{
					ImpactCollection allImpacts = ImpactCollectionService.Get(new ImpactLoadSpan(false));
					if (impact.Position <= allImpacts.Count)
					{
						UpdatePosition(impact, allImpacts.Count + 1);
					}
				}
				else if (impact.Position != db.Position)
				{
					UpdatePosition(impact, db.Position);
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

		#region Privates
		/// <summary>
		/// Shifts the levels between the old and new place by one so the moved level fits without a
		/// duplicate. Moving 4 to 2 turns 2,3 into 3,4; moving 2 to 4 turns 3,4 into 2,3. The level
		/// itself is excluded since its new place is already stored, and equal places match no
		/// rows.
		/// </summary>
		private void UpdatePosition(Impact impact, int oldPosition)
		{
			StringBuilder sqlBuilder = new StringBuilder("UPDATE ");

			// UPDATE IMPACT SET POSITION = POSITION
			sqlBuilder.Append("IMPACT");
			sqlBuilder.Append(" SET ");
			sqlBuilder.Append("POSITION");
			sqlBuilder.Append(" = ");
			sqlBuilder.Append("POSITION");

			if (impact.Position < oldPosition)
			{
				// UPDATE IMPACT SET POSITION = POSITION + 1 WHERE POSITION >= @newPosition AND POSITION < @oldPosition AND ID != @identifier
				sqlBuilder.Append(" + 1 WHERE ");
				sqlBuilder.Append("POSITION");
				sqlBuilder.Append(" >= @newPosition AND ");
				sqlBuilder.Append("POSITION");
				sqlBuilder.Append(" < @oldPosition");
			}
			else
			{
				// UPDATE IMPACT SET POSITION = POSITION - 1 WHERE POSITION <= @newPosition AND POSITION > @oldPosition AND ID != @identifier
				sqlBuilder.Append(" - 1 WHERE ");
				sqlBuilder.Append("POSITION");
				sqlBuilder.Append(" <= @newPosition AND ");
				sqlBuilder.Append("POSITION");
				sqlBuilder.Append(" > @oldPosition");
			}

			sqlBuilder.Append(" AND ");
			sqlBuilder.Append("ID");
			sqlBuilder.Append(" != @identifier");

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, impact.Identifier);
				DataAccessService.AddParameter("@newPosition", DataDefinitions.PositionColumn, impact.Position);
				DataAccessService.AddParameter("@oldPosition", DataDefinitions.PositionColumn, oldPosition);
				DataAccessService.Execute(CommandType.Text, sqlBuilder.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Moves every level after the given place up one, so removing place 2 of 4 turns 3,4 into
		/// 2,3.
		/// </summary>
		private void DeletePosition(Impact impact)
		{
			StringBuilder sqlBuilder = new StringBuilder("UPDATE ");

			// UPDATE IMPACT SET POSITION = POSITION
			sqlBuilder.Append("IMPACT");
			sqlBuilder.Append(" SET ");
			sqlBuilder.Append("POSITION");
			sqlBuilder.Append(" = ");
			sqlBuilder.Append("POSITION");

			// UPDATE IMPACT SET POSITION = POSITION - 1 WHERE POSITION > @oldPosition
			sqlBuilder.Append(" - 1 WHERE ");
			sqlBuilder.Append("POSITION");
			sqlBuilder.Append(" > @oldPosition");

			try
			{
				DataAccessService.AddParameter("@oldPosition", DataDefinitions.PositionColumn, impact.Position);
				DataAccessService.Execute(CommandType.Text, sqlBuilder.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion
		#region DataDefinitions
		internal class DataDefinitions : Fenvolia.cSupport.Providers.Generated.ImpactProviderBase.DataDefinitionsBase
		{

		}
		#endregion
	}
}
