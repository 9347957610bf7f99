using System;
using System.Text;
using System.Data;
using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.cSupport.Services;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Handles the persistence of CustomChangeType entities.
    /// </summary>
    internal class CustomChangeTypeProvider : CustomChangeTypeProviderBase
    {
        #region Private class DataDefinitions

        internal class DataDefinitions : DataDefinitionsBase
        {
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Deletes the CustomChangeType with the specified identifier.
        /// </summary>
        /// <param name="customChangeType">
        /// CustomChangeType that will be deleted from the data store.
        /// </param>
        internal void Delete(CustomChangeType customChangeType)
        {
            ValidateEntity(customChangeType, "customChangeType");

            // Make sure that the following properties are loaded before
            // deleting the entity, so that we can determine if the position
            // of other types need to be updated.
            customChangeType.LoadSpan.PendingDeletion.Load = true;
            // Forcing both loads makes the reads below return values. DeletePosition also needs
            // Position.
            customChangeType.LoadSpan.Position.Load = true;

            bool updatePositions = false;

            // This modification might not have changed the database since the
            // load span might have been initialized from an in-memory collection
            // Therefore, we must retrieve the current value from the database
            // if the PendingDeletion property is set or has been modified.
            if (customChangeType.PendingDeletion == true ||
                customChangeType.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
            {
                // A type already pending deletion in the database had its position closed up when
                // Update marked it. The shift runs only when the stored value is false, so
                // positions are never closed up twice for one type.
                CustomChangeTypeLoadSpan databaseLoadSpan = new CustomChangeTypeLoadSpan(false);
                databaseLoadSpan.PendingDeletion.Load = true;

                CustomChangeType dbValue = Get(
                    customChangeType.Identifier,
                    databaseLoadSpan);

                updatePositions = (dbValue.PendingDeletion == false);
            }
            else
            {
                // Neither set nor changed in memory, so the type still holds a position and the
                // others must shift.
                updatePositions = true;
            }

            try
            {
                TransactionManager.BeginTransaction();

                if (updatePositions)
                {
                    // The shift runs in the same transaction as the delete, so both commit or both
                    // roll back.
                    this.DeletePosition(customChangeType);
                    DataAccessService.ClearParameters();
                }

                // Build the query to delete the entity
                StringBuilder sql = new StringBuilder();

                sql.Append("DELETE FROM ");
                sql.Append("CHANGE_TYPES");
                sql.Append(" WHERE ");
                sql.Append("ID");
                sql.Append(" = @identifier");

                DataAccessService.AddParameter(
                    "@identifier",
                    DataDefinitionsBase.IdentifierColumn,
                    customChangeType.Identifier);

                DataAccessService.Execute(
                    CommandType.Text,
                    sql.ToString());

                TransactionManager.ActiveTransaction.Commit();
            }
            catch (FenvoliaConstraintException)
            {
                // Exceptions that might be handled at a UI level
                // would be corrupted if we do not test to see if they are
                // outer transactions and no-op rollbacks.
                if (TransactionManager.InTransaction &&
                    TransactionManager.ActiveTransaction.IsOuterTransaction())
                {
                    TransactionManager.ActiveTransaction.Rollback();
                }

                throw;
            }
            catch (Exception exception)
            {
                // Rollback if there is a current transaction
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback(exception);
                }

                throw;
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Inserts an instance of CustomChangeType into the data store.
        /// </summary>
        /// <param name="customChangeType">
        /// CustomChangeType object that is to be inserted for the first
        /// time into the data store.
        /// </param>
        internal override void Insert(CustomChangeType customChangeType)
        {
            // Make sure that positions are updated when a type 
            // is created
            CustomChangeTypeCollection types = CustomChangeTypeCollectionService.Get(
                new CustomChangeTypeLoadSpan(false));

            try
            {
                TransactionManager.BeginTransaction();

                // The row is written before the shift. UpdatePosition excludes it by identifier,
                // so its new position is not moved.
                base.Insert(customChangeType);

                // The new type is treated as moved from one past the last position to the position
                // it was given, so the types at or after it shift up. With four types at 1..4,
                // inserting at 2 turns 2, 3, 4 into 3, 4, 5. A position beyond the count appends
                // the type and shifts nothing.
                if (customChangeType.Position <= types.Count)
                {
                    this.UpdatePosition(
                        customChangeType,
                        types.Count + 1);
                }

                TransactionManager.ActiveTransaction.Commit();
            }
            catch (Exception exception)
            {
                // Rollback if there is a current transaction
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback(exception);
                }

                throw;
            }
        }

        /// <summary>
        /// Updates the data store with the modified values of the 
        /// CustomChangeType instance.
        /// </summary>
        /// <param name="customChangeType">
        /// CustomChangeType object that is to be upadted in the data store.
        /// </param>
        internal override void Update(CustomChangeType customChangeType)
        {
            // Get the current positions from the database to determine 
            // if they need to be updated
            CustomChangeTypeLoadSpan loadSpan = new CustomChangeTypeLoadSpan(false);
            loadSpan.PendingDeletion.Load = true;
            loadSpan.Position.Load = true;

            // Stored values are read before base.Update overwrites them. They are the only record
            // of the previous position and pending state.
            CustomChangeType dbValue = base.Get(
                customChangeType.Identifier,
                loadSpan);

            // Make sure that the following properties are loaded before
            // updating the entity, so that we can determine if the position
            // of other types need to be updated.
            customChangeType.LoadSpan.PendingDeletion.Load = true;
            customChangeType.LoadSpan.Position.Load = true;

            try
            {
                TransactionManager.BeginTransaction();

                base.Update(customChangeType);

                // Update the positions
                if (customChangeType.PendingDeletion && !dbValue.PendingDeletion)
                {
                    // Entering pending deletion takes the type out of the ordering, the same way
                    // Delete does.
                    this.DeletePosition(customChangeType);
                }
                else
                {
                    if (!customChangeType.PendingDeletion && dbValue.PendingDeletion)
                    {
                        // Leaving pending deletion puts the type back into the ordering the same
                        // way Insert does.
                        CustomChangeTypeCollection types = CustomChangeTypeCollectionService.Get(
                            new CustomChangeTypeLoadSpan(false));

                        if (customChangeType.Position <= types.Count)
                        {
                            this.UpdatePosition(
                                customChangeType,
                                types.Count + 1);
                        }
                    }
                    else if (customChangeType.Position != dbValue.Position)
                    {
                        // With old position 5 and new position 2, rows 2 to 4 shift up by one.
                        // With old 2 and new 5, rows 3 to 5 shift down by one. Equal positions
                        // skip the shift.
                        this.UpdatePosition(
                            customChangeType,
                            dbValue.Position);
                    }
                }

                TransactionManager.ActiveTransaction.Commit();
            }
            catch (Exception exception)
            {
                // Rollback if there is a current transaction
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback(exception);
                }

                throw;
            }
        }

        #endregion

        #region Private Methods

        private void UpdatePosition(
            CustomChangeType customChangeType,
            Int32 oldPosition)
        {
            StringBuilder sql = new StringBuilder("UPDATE ");
            sql.Append("CHANGE_TYPES");
            sql.Append(" SET ");
            sql.Append("POSITION");
            sql.Append(" = ");
            sql.Append("POSITION");

            // Moving to a smaller number pushes the rows in between back by adding one. Moving to
            // a larger number pulls them forward by subtracting one. Both ranges include the new
            // position and exclude the old one.
            if (customChangeType.Position < oldPosition)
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

            // The moved row already carries its new position, which lies inside the range, so it
            // is excluded by identifier.
            sql.Append(" AND ");
            sql.Append("ID");
            sql.Append(" != @identifier");

            try
            {
                DataAccessService.AddParameter(
                    "@identifier",
                    DataDefinitionsBase.PositionColumn,
                    customChangeType.Identifier);

                DataAccessService.AddParameter(
                    "@newPosition",
                    DataDefinitionsBase.PositionColumn,
                    customChangeType.Position);

                DataAccessService.AddParameter(
                    "@oldPosition",
                    DataDefinitionsBase.PositionColumn,
                    oldPosition);

                DataAccessService.Execute(
                    CommandType.Text,
                    sql.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Closes the gap left by a type leaving the ordering: every row with a higher position
        /// moves down by one. Removing position 2 from 1..5 turns 3, 4, 5 into 2, 3, 4. The type's
        /// own row is not matched because its position equals the parameter.
        /// </summary>
        private void DeletePosition(
            CustomChangeType customChangeType)
        {
            StringBuilder sql = new StringBuilder("UPDATE ");
            sql.Append("CHANGE_TYPES");
            sql.Append(" SET ");
            sql.Append("POSITION");
            sql.Append(" = ");
            sql.Append("POSITION");
            sql.Append(" - 1 WHERE ");
            sql.Append("POSITION");
            sql.Append(" > @oldPosition");

            try
            {
                DataAccessService.AddParameter(
                    "@oldPosition",
                    DataDefinitionsBase.PositionColumn,
                    customChangeType.Position);

                DataAccessService.Execute(
                    CommandType.Text,
                    sql.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        #endregion
    }
}
