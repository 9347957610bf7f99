/*
 * Maps Problem entities to the PROBLEMS table through a shared DataAccessService. Insert and
 * Update build parameterized INSERT and UPDATE text from the fields a load span marks Dirty.
 * SELECT text is built from the fields it marks to load, and reader rows are copied back onto
 * entities by LoadFromReader, which reads exactly the columns GetColumnsToSelect chose. Parameters
 * stay on the service between AddParameter and Execute, so each path that adds them clears them in
 * a finally block. Each database call retries once when SQL Server reports error 1205, its
 * deadlock-victim error, and the nested DataDefinitionsBase turns property paths into qualified
 * columns and joins for EntityQuery.
 */
#region Using Statements

using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

#endregion

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// This class handles all database related functions for the Problem Object.
	/// </summary>
	internal abstract class ProblemProviderBase : ProviderBase
	{
		#region Public functions
		
		/// <summary>
		/// Returns an instance of the <see cref="Problem"/> type
		/// as defined by the supplied identifier.
		/// </summary>
		/// <param name="identifier">The identifier for the <see cref="Problem"/> entity to try getting from the database.</param>
		/// <param name="loadSpan">An instance of the <see cref="ProblemLoadSpan"/> type that defines what data
		/// properties for the <see cref="Problem"/> entity should be loaded.</param>
		/// <returns>
		/// An instance of the <see cref="Problem"/> type if the load is successfull.
		/// </returns>
		/// <exception cref="EntryNotFoundException">Thrown if no entry was found based on the supplied identifier.</exception>
		internal virtual Problem Get(int identifier, ProblemLoadSpan loadSpan)
		{
			// Both checks run before any entity is built or any SQL is sent, so an identifier or
			// load span that ValidateIdentifier or ValidateLoadSpan rejects fails without touching
			// the database.
			this.ValidateIdentifier(identifier);
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			// The new instance carries only the identifier and the load span. Every other property
			// is filled by Load, which throws EntryNotFoundException when no PROBLEMS row has this
			// ID, so the caller never receives an entity that exists only in memory.
			Problem problem = new Problem(identifier, loadSpan);

			return Load(problem);
		}

		/// <summary>
		/// Fills an instance of the <see cref="Problem"/> type
		/// as defined by its identifier.
		/// </summary>
		/// <param name="problem">The instance whose properties should be loaded.  Its identifier is used to load its values.</param>
		internal virtual void Fill(ProblemBase problem)
		{
			// Unlike Get, no new instance is made: the supplied entity's own Identifier and
			// LoadSpan drive the query, and its properties are overwritten in place. The returned
			// reference is discarded because it is the same object. Load casts the argument to
			// Problem, so a ProblemBase that is not a Problem fails with InvalidCastException.
			Load(problem);
		}        

		/// <summary>
		/// Inserts the supplied instance into the database.
		/// </summary>
		/// <param name="problem">The instance to try saving to the database.</param>
		internal virtual void Insert(Problem problem)
		{
			// Passing true allows exactly one more attempt if the statement is chosen as a
			// deadlock victim.
			Insert(problem, true);
		}

        /// <summary>
        /// The flag is true on the first call and false on the retry, so at most two attempts are
        /// made and a second 1205 error reaches the caller.
        /// </summary>
        private void Insert(Problem problem, bool reTryOnSqlException)
        { 
			// Both checks must come first because problem.LoadSpan is dereferenced by every field
			// block below.
			this.ValidateEntity(problem, "problem", false);
			this.ValidateLoadSpan(problem.LoadSpan, "problem.LoadSpan");

			// Stays 0 until the output parameter is read. It is applied to the entity only after
			// the finally block, on the attempt that actually completed the INSERT.
			int identifier = 0;

			try
			{
				// The statement is assembled in two builders: insertClause collects bracketed
				// column names and valueClause the matching placeholders. Each field appends to
				// both in the same step, so the n-th column always pairs with the n-th
				// placeholder.
				System.Text.StringBuilder insertClause = new System.Text.StringBuilder("INSERT INTO PROBLEMS");

				// When no field is Dirty the column list is skipped and the row takes every column
				// default. Example with only Number and Priority dirty: INSERT INTO PROBLEMS
				// ([NUMBER],[PRIORITY]) VALUES (@Number,@Priority) SET @identifier =
				// SCOPE_IDENTITY().
				if (problem.LoadSpan.IsDirty)
				{
					insertClause.Append(" (");

					System.Text.StringBuilder valueClause = new System.Text.StringBuilder(" VALUES (");

					// Each field block follows one pattern: only a Dirty field is written, its
					// parameter is added to the shared service, and a column and a placeholder,
					// each ending in a comma, are appended. A null string is sent as DBNull so the
					// column receives SQL NULL.
					if (problem.LoadSpan.Number.State == LoadSpanState.Dirty)
					{
						if (problem.Number == null)
						{
							base.DataAccessService.AddParameter("@Number", DataDefinitionsBase.NumberColumn, System.DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter("@Number", DataDefinitionsBase.NumberColumn, problem.Number);
						}

						insertClause.Append(String.Format("[{0}],", DataDefinitionsBase.Number));
						valueClause.Append("@Number,");
					}
					
					// DateTime cannot be null, so DateTime.MinValue stands for no date and is
					// written as DBNull. LoadFromReader reads a NULL date back as
					// DateTime.MinValue, so an empty date survives the round trip unchanged.
					if (problem.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						if (problem.CreatedDate == DateTime.MinValue)
						{
							base.DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, System.DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, problem.CreatedDate);
						}

						insertClause.Append(String.Format("[{0}],", DataDefinitionsBase.CreatedDate));
						valueClause.Append("@CreatedDate,");
					}
					
					if (problem.LoadSpan.ModifiedDate.State == LoadSpanState.Dirty)
					{
						if (problem.ModifiedDate == DateTime.MinValue)
						{
							base.DataAccessService.AddParameter("@ModifiedDate", DataDefinitionsBase.ModifiedDateColumn, System.DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter("@ModifiedDate", DataDefinitionsBase.ModifiedDateColumn, problem.ModifiedDate);
						}

						insertClause.Append(String.Format("[{0}],", DataDefinitionsBase.ModifiedDate));
						valueClause.Append("@ModifiedDate,");
					}
					
					if (problem.LoadSpan.ClosedDate.State == LoadSpanState.Dirty)
					{
						if (problem.ClosedDate == DateTime.MinValue)
						{
							base.DataAccessService.AddParameter("@ClosedDate", DataDefinitionsBase.ClosedDateColumn, System.DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter("@ClosedDate", DataDefinitionsBase.ClosedDateColumn, problem.ClosedDate);
						}

						insertClause.Append(String.Format("[{0}],", DataDefinitionsBase.ClosedDate));
						valueClause.Append("@ClosedDate,");
					}
					
					// ShortDescription uses an AnsiString column definition, unlike Number and
					// CustomNumber, which use String; the null rule is the same as for the other
					// text fields.
					if (problem.LoadSpan.ShortDescription.State == LoadSpanState.Dirty)
					{
						if (problem.ShortDescription == null)
						{
							base.DataAccessService.AddParameter("@ShortDescription", DataDefinitionsBase.ShortDescriptionColumn, System.DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter("@ShortDescription", DataDefinitionsBase.ShortDescriptionColumn, problem.ShortDescription);
						}

						insertClause.Append(String.Format("[{0}],", DataDefinitionsBase.ShortDescription));
						valueClause.Append("@ShortDescription,");
					}
					
					// LongDescription, RootCause, WorkAround and Resolution share the Text column
					// type and the same null-to-DBNull rule.
					if (problem.LoadSpan.LongDescription.State == LoadSpanState.Dirty)
					{
						if (problem.LongDescription == null)
						{
							base.DataAccessService.AddParameter("@LongDescription", DataDefinitionsBase.LongDescriptionColumn, System.DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter("@LongDescription", DataDefinitionsBase.LongDescriptionColumn, problem.LongDescription);
						}

						insertClause.Append(String.Format("[{0}],", DataDefinitionsBase.LongDescription));
						valueClause.Append("@LongDescription,");
					}
					
					if (problem.LoadSpan.RootCause.State == LoadSpanState.Dirty)
					{
						if (problem.RootCause == null)
						{
							base.DataAccessService.AddParameter("@RootCause", DataDefinitionsBase.RootCauseColumn, System.DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter("@RootCause", DataDefinitionsBase.RootCauseColumn, problem.RootCause);
						}

						insertClause.Append(String.Format("[{0}],", DataDefinitionsBase.RootCause));
						valueClause.Append("@RootCause,");
					}
					
					if (problem.LoadSpan.WorkAround.State == LoadSpanState.Dirty)
					{
						if (problem.WorkAround == null)
						{
							base.DataAccessService.AddParameter("@WorkAround", DataDefinitionsBase.WorkAroundColumn, System.DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter("@WorkAround", DataDefinitionsBase.WorkAroundColumn, problem.WorkAround);
						}

						insertClause.Append(String.Format("[{0}],", DataDefinitionsBase.WorkAround));
						valueClause.Append("@WorkAround,");
					}
					
					if (problem.LoadSpan.Resolution.State == LoadSpanState.Dirty)
					{
						if (problem.Resolution == null)
						{
							base.DataAccessService.AddParameter("@Resolution", DataDefinitionsBase.ResolutionColumn, System.DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter("@Resolution", DataDefinitionsBase.ResolutionColumn, problem.Resolution);
						}

						insertClause.Append(String.Format("[{0}],", DataDefinitionsBase.Resolution));
						valueClause.Append("@Resolution,");
					}
					
					// RouteCount is an int with no empty marker, so its value is always written as
					// it is, including 0.
					if (problem.LoadSpan.RouteCount.State == LoadSpanState.Dirty)
					{
						base.DataAccessService.AddParameter("@RouteCount", DataDefinitionsBase.RouteCountColumn, problem.RouteCount);

						insertClause.Append(String.Format("[{0}],", DataDefinitionsBase.RouteCount));
						valueClause.Append("@RouteCount,");
					}
					
					// CustomNumber is separate from Number; GetDuplicateEntity checks only Number
					// for collisions, not this column.
					if (problem.LoadSpan.CustomNumber.State == LoadSpanState.Dirty)
					{
						if (problem.CustomNumber == null)
						{
							base.DataAccessService.AddParameter("@CustomNumber", DataDefinitionsBase.CustomNumberColumn, System.DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter("@CustomNumber", DataDefinitionsBase.CustomNumberColumn, problem.CustomNumber);
						}

						insertClause.Append(String.Format("[{0}],", DataDefinitionsBase.CustomNumber));
						valueClause.Append("@CustomNumber,");
					}
					
					// Enum values are stored as their underlying integer. LoadFromReader casts the
					// integer back, using -1 when the column is NULL.
					if (problem.LoadSpan.Priority.State == LoadSpanState.Dirty)
					{
						base.DataAccessService.AddParameter("@Priority", DataDefinitionsBase.PriorityColumn, (int)problem.Priority);

						insertClause.Append(String.Format("[{0}],", DataDefinitionsBase.Priority));
						valueClause.Append("@Priority,");
					}
					
					// PublishedStatus is written by the same integer cast as Priority.
					if (problem.LoadSpan.PublishedStatus.State == LoadSpanState.Dirty)
					{
						base.DataAccessService.AddParameter("@PublishedStatus", DataDefinitionsBase.PublishedStatusColumn, (int)problem.PublishedStatus);

						insertClause.Append(String.Format("[{0}],", DataDefinitionsBase.PublishedStatus));
						valueClause.Append("@PublishedStatus,");
					}
					
					// Related entities are stored by key. A null reference, or one whose IsNew is
					// true, has no database row to point at, so the foreign key column is written
					// as NULL; otherwise its Identifier is used.
					if (problem.LoadSpan.Assignee.State == LoadSpanState.Dirty)
					{
						if (problem.Assignee == null || problem.Assignee.IsNew)
						{
							base.DataAccessService.AddParameter("@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter("@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, problem.Assignee.Identifier);
						}

						insertClause.Append(String.Format("[{0}],", DataDefinitionsBase.AssigneeIdentifier));
						valueClause.Append("@AssigneeIdentifier,");
					}
					
					// PreviousAssignee, Author, ModifiedBy and ClosedBy all point into the same
					// representatives table through different key columns.
					if (problem.LoadSpan.PreviousAssignee.State == LoadSpanState.Dirty)
					{
						if (problem.PreviousAssignee == null || problem.PreviousAssignee.IsNew)
						{
							base.DataAccessService.AddParameter("@PreviousAssigneeIdentifier", DataDefinitionsBase.PreviousAssigneeIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter("@PreviousAssigneeIdentifier", DataDefinitionsBase.PreviousAssigneeIdentifierColumn, problem.PreviousAssignee.Identifier);
						}

						insertClause.Append(String.Format("[{0}],", DataDefinitionsBase.PreviousAssigneeIdentifier));
						valueClause.Append("@PreviousAssigneeIdentifier,");
					}
					
					// Author follows the same null-or-new rule, so a problem can be inserted
					// before its author has been saved, with ID_AUTHOR left NULL.
					if (problem.LoadSpan.Author.State == LoadSpanState.Dirty)
					{
						if (problem.Author == null || problem.Author.IsNew)
						{
							base.DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, problem.Author.Identifier);
						}

						insertClause.Append(String.Format("[{0}],", DataDefinitionsBase.AuthorIdentifier));
						valueClause.Append("@AuthorIdentifier,");
					}
					
					if (problem.LoadSpan.ModifiedBy.State == LoadSpanState.Dirty)
					{
						if (problem.ModifiedBy == null || problem.ModifiedBy.IsNew)
						{
							base.DataAccessService.AddParameter("@ModifiedByIdentifier", DataDefinitionsBase.ModifiedByIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter("@ModifiedByIdentifier", DataDefinitionsBase.ModifiedByIdentifierColumn, problem.ModifiedBy.Identifier);
						}

						insertClause.Append(String.Format("[{0}],", DataDefinitionsBase.ModifiedByIdentifier));
						valueClause.Append("@ModifiedByIdentifier,");
					}
					
					if (problem.LoadSpan.ClosedBy.State == LoadSpanState.Dirty)
					{
						if (problem.ClosedBy == null || problem.ClosedBy.IsNew)
						{
							base.DataAccessService.AddParameter("@ClosedByIdentifier", DataDefinitionsBase.ClosedByIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter("@ClosedByIdentifier", DataDefinitionsBase.ClosedByIdentifierColumn, problem.ClosedBy.Identifier);
						}

						insertClause.Append(String.Format("[{0}],", DataDefinitionsBase.ClosedByIdentifier));
						valueClause.Append("@ClosedByIdentifier,");
					}
					
					// Category, Group and Status use the same key rule as the representative
					// references, with their own column definitions.
					if (problem.LoadSpan.Category.State == LoadSpanState.Dirty)
					{
						if (problem.Category == null || problem.Category.IsNew)
						{
							base.DataAccessService.AddParameter("@CategoryIdentifier", DataDefinitionsBase.CategoryIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter("@CategoryIdentifier", DataDefinitionsBase.CategoryIdentifierColumn, problem.Category.Identifier);
						}

						insertClause.Append(String.Format("[{0}],", DataDefinitionsBase.CategoryIdentifier));
						valueClause.Append("@CategoryIdentifier,");
					}
					
					if (problem.LoadSpan.Group.State == LoadSpanState.Dirty)
					{
						if (problem.Group == null || problem.Group.IsNew)
						{
							base.DataAccessService.AddParameter("@GroupIdentifier", DataDefinitionsBase.GroupIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter("@GroupIdentifier", DataDefinitionsBase.GroupIdentifierColumn, problem.Group.Identifier);
						}

						insertClause.Append(String.Format("[{0}],", DataDefinitionsBase.GroupIdentifier));
						valueClause.Append("@GroupIdentifier,");
					}
					
					if (problem.LoadSpan.Status.State == LoadSpanState.Dirty)
					{
						if (problem.Status == null || problem.Status.IsNew)
						{
							base.DataAccessService.AddParameter("@StatusIdentifier", DataDefinitionsBase.StatusIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter("@StatusIdentifier", DataDefinitionsBase.StatusIdentifierColumn, problem.Status.Identifier);
						}

						insertClause.Append(String.Format("[{0}],", DataDefinitionsBase.StatusIdentifier));
						valueClause.Append("@StatusIdentifier,");
					}
					
					// SourceIncident and SourcePurchase link the problem to the records it came
					// from; a missing or unsaved source gives NULL.
					if (problem.LoadSpan.SourceIncident.State == LoadSpanState.Dirty)
					{
						if (problem.SourceIncident == null || problem.SourceIncident.IsNew)
						{
							base.DataAccessService.AddParameter("@SourceIncidentIdentifier", DataDefinitionsBase.SourceIncidentIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter("@SourceIncidentIdentifier", DataDefinitionsBase.SourceIncidentIdentifierColumn, problem.SourceIncident.Identifier);
						}

						insertClause.Append(String.Format("[{0}],", DataDefinitionsBase.SourceIncidentIdentifier));
						valueClause.Append("@SourceIncidentIdentifier,");
					}
					
					if (problem.LoadSpan.SourcePurchase.State == LoadSpanState.Dirty)
					{
						if (problem.SourcePurchase == null || problem.SourcePurchase.IsNew)
						{
							base.DataAccessService.AddParameter("@SourcePurchaseIdentifier", DataDefinitionsBase.SourcePurchaseIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter("@SourcePurchaseIdentifier", DataDefinitionsBase.SourcePurchaseIdentifierColumn, problem.SourcePurchase.Identifier);
						}

						insertClause.Append(String.Format("[{0}],", DataDefinitionsBase.SourcePurchaseIdentifier));
						valueClause.Append("@SourcePurchaseIdentifier,");
					}
					
					// Impact and Urgency close the list of references; after this block every
					// Dirty field has contributed one column and one placeholder.
					if (problem.LoadSpan.Impact.State == LoadSpanState.Dirty)
					{
						if (problem.Impact == null || problem.Impact.IsNew)
						{
							base.DataAccessService.AddParameter("@ImpactIdentifier", DataDefinitionsBase.ImpactIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter("@ImpactIdentifier", DataDefinitionsBase.ImpactIdentifierColumn, problem.Impact.Identifier);
						}

						insertClause.Append(String.Format("[{0}],", DataDefinitionsBase.ImpactIdentifier));
						valueClause.Append("@ImpactIdentifier,");
					}
					
					if (problem.LoadSpan.Urgency.State == LoadSpanState.Dirty)
					{
						if (problem.Urgency == null || problem.Urgency.IsNew)
						{
							base.DataAccessService.AddParameter("@UrgencyIdentifier", DataDefinitionsBase.UrgencyIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter("@UrgencyIdentifier", DataDefinitionsBase.UrgencyIdentifierColumn, problem.Urgency.Identifier);
						}

						insertClause.Append(String.Format("[{0}],", DataDefinitionsBase.UrgencyIdentifier));
						valueClause.Append("@UrgencyIdentifier,");
					}
					
					// Every appended column and placeholder ends in a comma, so one trailing
					// character is removed from each builder before the closing parentheses are
					// added.
					insertClause.Remove(insertClause.Length - 1, 1);
					valueClause.Remove(valueClause.Length - 1, 1);

					valueClause.Append(")");
					insertClause.Append(")");
					// valueClause is appended only after both builders are closed, giving the
					// order (columns) VALUES (placeholders).
					insertClause.Append(valueClause.ToString());
				}
				else
				{
					// An INSERT with no column list must use DEFAULT VALUES to be valid T-SQL.
					insertClause.Append(" DEFAULT VALUES");
				}

				// An Int32 output parameter receives the key generated for the new row; it is
				// added in both the Dirty and the default-values cases.
				base.DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);

				// SCOPE_IDENTITY returns the last identity value inserted in the current scope, so
				// the key comes from this INSERT and not from one made by a trigger. The
				// assignment runs in the same batch as the INSERT.
				insertClause.Append(" SET @identifier = SCOPE_IDENTITY()");

				base.DataAccessService.Execute(CommandType.Text, insertClause.ToString());
				// The output value can be read only after Execute has completed; it is copied into
				// the local identifier and applied to the entity after the finally block.
				base.DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlException)
			{
				// Only error 1205, and only on the first attempt, is retried; any other
				// SqlException, or a second 1205, is rethrown unchanged.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					// The retry adds every parameter again, so the list must be emptied first or
					// each name would be added twice.
					base.DataAccessService.ClearParameters();
					Insert(problem, false);
					// The retry has already set the identifier on the entity; returning here keeps
					// this outer call from reaching SetIdentifier and overwriting it with 0. The
					// finally block still runs and clears the parameters.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on success, on rethrow and after a retry, so the shared service never
				// carries this statement's parameters into the next call.
				base.DataAccessService.ClearParameters();
			}			

			// Placed after the try block so it runs only when the INSERT succeeded on this
			// attempt.
			problem.SetIdentifier(identifier);
        }
		
		/// <summary>
		/// Updates the supplied instance in the database.
		/// </summary>
		/// <param name="problem">The instance to try updating in the database.</param>
		internal virtual void Update(Problem problem)
		{
			// Passing true allows one more attempt after a deadlock.
			Update(problem, true);
		}

        private void Update(Problem problem, bool reTryOnSqlException)
        { 
			this.ValidateEntity(problem, "problem");
			this.ValidateLoadSpan(problem.LoadSpan, "problem.LoadSpan");
			
			// When IsBaseDirty is false the method returns before any builder or parameter is
			// created, so an unchanged entity costs no round trip.
			if(!problem.LoadSpan.IsBaseDirty) return;
			
			// Each Dirty field appends [COLUMN] = @Param, to the SET list. Example with
			// ShortDescription and Status dirty: UPDATE PROBLEMS SET [SHORT_DESCRIPTION] =
			// @ShortDescription,[ID_STATUS] = @StatusIdentifier WHERE ID = @identifier.
			System.Text.StringBuilder updateClause = new System.Text.StringBuilder("UPDATE PROBLEMS SET ");

			try
			{
				// Only Dirty fields are written, so columns the caller did not change keep their
				// stored values even if the entity holds older data for them.
				if (problem.LoadSpan.Number.State == LoadSpanState.Dirty)
				{
					base.DataAccessService.AddParameter("@Number", DataDefinitionsBase.NumberColumn, problem.Number);

					updateClause.AppendFormat("[{0}]{1}", DataDefinitionsBase.Number, " = @Number,");
				}

				if (problem.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
					// Same MinValue-to-NULL rule as in Insert, so setting a date back to
					// DateTime.MinValue clears it in the row.
					if (problem.CreatedDate == DateTime.MinValue)
					{
						base.DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, System.DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, problem.CreatedDate);
					}

					updateClause.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
				}

				if (problem.LoadSpan.ModifiedDate.State == LoadSpanState.Dirty)
				{
					if (problem.ModifiedDate == DateTime.MinValue)
					{
						base.DataAccessService.AddParameter("@ModifiedDate", DataDefinitionsBase.ModifiedDateColumn, System.DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter("@ModifiedDate", DataDefinitionsBase.ModifiedDateColumn, problem.ModifiedDate);
					}

					updateClause.AppendFormat("[{0}]{1}", DataDefinitionsBase.ModifiedDate, " = @ModifiedDate,");
				}

				if (problem.LoadSpan.ClosedDate.State == LoadSpanState.Dirty)
				{
					if (problem.ClosedDate == DateTime.MinValue)
					{
						base.DataAccessService.AddParameter("@ClosedDate", DataDefinitionsBase.ClosedDateColumn, System.DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter("@ClosedDate", DataDefinitionsBase.ClosedDateColumn, problem.ClosedDate);
					}

					updateClause.AppendFormat("[{0}]{1}", DataDefinitionsBase.ClosedDate, " = @ClosedDate,");
				}

				// The text fields pass their value straight to AddParameter, without the explicit
				// DBNull branch that Insert uses.
				if (problem.LoadSpan.ShortDescription.State == LoadSpanState.Dirty)
				{
					base.DataAccessService.AddParameter("@ShortDescription", DataDefinitionsBase.ShortDescriptionColumn, problem.ShortDescription);

					updateClause.AppendFormat("[{0}]{1}", DataDefinitionsBase.ShortDescription, " = @ShortDescription,");
				}

				if (problem.LoadSpan.LongDescription.State == LoadSpanState.Dirty)
				{
					base.DataAccessService.AddParameter("@LongDescription", DataDefinitionsBase.LongDescriptionColumn, problem.LongDescription);

					updateClause.AppendFormat("[{0}]{1}", DataDefinitionsBase.LongDescription, " = @LongDescription,");
				}

				if (problem.LoadSpan.RootCause.State == LoadSpanState.Dirty)
				{
					base.DataAccessService.AddParameter("@RootCause", DataDefinitionsBase.RootCauseColumn, problem.RootCause);

					updateClause.AppendFormat("[{0}]{1}", DataDefinitionsBase.RootCause, " = @RootCause,");
				}

				if (problem.LoadSpan.WorkAround.State == LoadSpanState.Dirty)
				{
					base.DataAccessService.AddParameter("@WorkAround", DataDefinitionsBase.WorkAroundColumn, problem.WorkAround);

					updateClause.AppendFormat("[{0}]{1}", DataDefinitionsBase.WorkAround, " = @WorkAround,");
				}

				if (problem.LoadSpan.Resolution.State == LoadSpanState.Dirty)
				{
					base.DataAccessService.AddParameter("@Resolution", DataDefinitionsBase.ResolutionColumn, problem.Resolution);

					updateClause.AppendFormat("[{0}]{1}", DataDefinitionsBase.Resolution, " = @Resolution,");
				}

				// RouteCount is written as its plain integer value, as in Insert.
				if (problem.LoadSpan.RouteCount.State == LoadSpanState.Dirty)
				{
					base.DataAccessService.AddParameter("@RouteCount", DataDefinitionsBase.RouteCountColumn, problem.RouteCount);

					updateClause.AppendFormat("[{0}]{1}", DataDefinitionsBase.RouteCount, " = @RouteCount,");
				}

				if (problem.LoadSpan.CustomNumber.State == LoadSpanState.Dirty)
				{
					base.DataAccessService.AddParameter("@CustomNumber", DataDefinitionsBase.CustomNumberColumn, problem.CustomNumber);

					updateClause.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomNumber, " = @CustomNumber,");
				}
				
				// Enums are stored by their underlying integer, matching the cast LoadFromReader
				// applies when reading them back.
				if (problem.LoadSpan.Priority.State == LoadSpanState.Dirty)
				{
					base.DataAccessService.AddParameter("@Priority", DataDefinitionsBase.PriorityColumn, (int)problem.Priority);

					updateClause.AppendFormat("[{0}]{1}", DataDefinitionsBase.Priority, " = @Priority,");
				}

				if (problem.LoadSpan.PublishedStatus.State == LoadSpanState.Dirty)
				{
					base.DataAccessService.AddParameter("@PublishedStatus", DataDefinitionsBase.PublishedStatusColumn, (int)problem.PublishedStatus);

					updateClause.AppendFormat("[{0}]{1}", DataDefinitionsBase.PublishedStatus, " = @PublishedStatus,");
				}
				
				// A related entity whose IsNew is true writes NULL, so assigning an unsaved
				// instance clears the link in the row. LoadFromReader does the reverse, turning a
				// NULL or 0 key into a new empty instance.
				if (problem.LoadSpan.Assignee.State == LoadSpanState.Dirty)
				{
					if (problem.Assignee.IsNew)
					{
						base.DataAccessService.AddParameter("@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter("@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, problem.Assignee.Identifier);
					}

					updateClause.AppendFormat("[{0}]{1}", DataDefinitionsBase.AssigneeIdentifier, " = @AssigneeIdentifier,");
				}

				if (problem.LoadSpan.PreviousAssignee.State == LoadSpanState.Dirty)
				{
					if (problem.PreviousAssignee.IsNew)
					{
						base.DataAccessService.AddParameter("@PreviousAssigneeIdentifier", DataDefinitionsBase.PreviousAssigneeIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter("@PreviousAssigneeIdentifier", DataDefinitionsBase.PreviousAssigneeIdentifierColumn, problem.PreviousAssignee.Identifier);
					}

					updateClause.AppendFormat("[{0}]{1}", DataDefinitionsBase.PreviousAssigneeIdentifier, " = @PreviousAssigneeIdentifier,");
				}

				if (problem.LoadSpan.Author.State == LoadSpanState.Dirty)
				{
					if (problem.Author.IsNew)
					{
						base.DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, problem.Author.Identifier);
					}

					updateClause.AppendFormat("[{0}]{1}", DataDefinitionsBase.AuthorIdentifier, " = @AuthorIdentifier,");
				}

				if (problem.LoadSpan.ModifiedBy.State == LoadSpanState.Dirty)
				{
					if (problem.ModifiedBy.IsNew)
					{
						base.DataAccessService.AddParameter("@ModifiedByIdentifier", DataDefinitionsBase.ModifiedByIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter("@ModifiedByIdentifier", DataDefinitionsBase.ModifiedByIdentifierColumn, problem.ModifiedBy.Identifier);
					}

					updateClause.AppendFormat("[{0}]{1}", DataDefinitionsBase.ModifiedByIdentifier, " = @ModifiedByIdentifier,");
				}

				if (problem.LoadSpan.ClosedBy.State == LoadSpanState.Dirty)
				{
					if (problem.ClosedBy.IsNew)
					{
						base.DataAccessService.AddParameter("@ClosedByIdentifier", DataDefinitionsBase.ClosedByIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter("@ClosedByIdentifier", DataDefinitionsBase.ClosedByIdentifierColumn, problem.ClosedBy.Identifier);
					}

					updateClause.AppendFormat("[{0}]{1}", DataDefinitionsBase.ClosedByIdentifier, " = @ClosedByIdentifier,");
				}

				// Category, Group and Status follow the same rule: a key is written only for an
				// entity that already exists in the database.
				if (problem.LoadSpan.Category.State == LoadSpanState.Dirty)
				{
					if (problem.Category.IsNew)
					{
						base.DataAccessService.AddParameter("@CategoryIdentifier", DataDefinitionsBase.CategoryIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter("@CategoryIdentifier", DataDefinitionsBase.CategoryIdentifierColumn, problem.Category.Identifier);
					}

					updateClause.AppendFormat("[{0}]{1}", DataDefinitionsBase.CategoryIdentifier, " = @CategoryIdentifier,");
				}

				if (problem.LoadSpan.Group.State == LoadSpanState.Dirty)
				{
					if (problem.Group.IsNew)
					{
						base.DataAccessService.AddParameter("@GroupIdentifier", DataDefinitionsBase.GroupIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter("@GroupIdentifier", DataDefinitionsBase.GroupIdentifierColumn, problem.Group.Identifier);
					}

					updateClause.AppendFormat("[{0}]{1}", DataDefinitionsBase.GroupIdentifier, " = @GroupIdentifier,");
				}

				if (problem.LoadSpan.Status.State == LoadSpanState.Dirty)
				{
					if (problem.Status.IsNew)
					{
						base.DataAccessService.AddParameter("@StatusIdentifier", DataDefinitionsBase.StatusIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter("@StatusIdentifier", DataDefinitionsBase.StatusIdentifierColumn, problem.Status.Identifier);
					}

					updateClause.AppendFormat("[{0}]{1}", DataDefinitionsBase.StatusIdentifier, " = @StatusIdentifier,");
				}

				if (problem.LoadSpan.SourceIncident.State == LoadSpanState.Dirty)
				{
					if (problem.SourceIncident.IsNew)
					{
						base.DataAccessService.AddParameter("@SourceIncidentIdentifier", DataDefinitionsBase.SourceIncidentIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter("@SourceIncidentIdentifier", DataDefinitionsBase.SourceIncidentIdentifierColumn, problem.SourceIncident.Identifier);
					}

					updateClause.AppendFormat("[{0}]{1}", DataDefinitionsBase.SourceIncidentIdentifier, " = @SourceIncidentIdentifier,");
				}

				if (problem.LoadSpan.SourcePurchase.State == LoadSpanState.Dirty)
				{
					if (problem.SourcePurchase.IsNew)
					{
						base.DataAccessService.AddParameter("@SourcePurchaseIdentifier", DataDefinitionsBase.SourcePurchaseIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter("@SourcePurchaseIdentifier", DataDefinitionsBase.SourcePurchaseIdentifierColumn, problem.SourcePurchase.Identifier);
					}

					updateClause.AppendFormat("[{0}]{1}", DataDefinitionsBase.SourcePurchaseIdentifier, " = @SourcePurchaseIdentifier,");
				}

				if (problem.LoadSpan.Impact.State == LoadSpanState.Dirty)
				{
					if (problem.Impact.IsNew)
					{
						base.DataAccessService.AddParameter("@ImpactIdentifier", DataDefinitionsBase.ImpactIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter("@ImpactIdentifier", DataDefinitionsBase.ImpactIdentifierColumn, problem.Impact.Identifier);
					}

					updateClause.AppendFormat("[{0}]{1}", DataDefinitionsBase.ImpactIdentifier, " = @ImpactIdentifier,");
				}

				// Urgency is the last SET item, so the comma it appends is the one removed below.
				if (problem.LoadSpan.Urgency.State == LoadSpanState.Dirty)
				{
					if (problem.Urgency.IsNew)
					{
						base.DataAccessService.AddParameter("@UrgencyIdentifier", DataDefinitionsBase.UrgencyIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter("@UrgencyIdentifier", DataDefinitionsBase.UrgencyIdentifierColumn, problem.Urgency.Identifier);
					}

					updateClause.AppendFormat("[{0}]{1}", DataDefinitionsBase.UrgencyIdentifier, " = @UrgencyIdentifier,");
				}

				// Removes the comma after the last SET item.
				updateClause.Remove(updateClause.Length - 1, 1);

				updateClause.Append(" WHERE ID = @identifier");

				// The row is chosen by the entity's own Identifier, so the entity must carry the
				// key of an existing row for the update to reach it.
				base.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, problem.Identifier);

				base.DataAccessService.Execute(CommandType.Text, updateClause.ToString());
			}
			catch (SqlException sqlException)
			{
				// Same single retry as Insert. Nothing follows the try block here, so no return is
				// needed after the retried call.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					base.DataAccessService.ClearParameters();
					// The retry rebuilds the whole statement from the entity's load span, so the
					// re-added parameters match what the first attempt sent.
					Update(problem, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Clears parameters after success, rethrow or retry.
				base.DataAccessService.ClearParameters();
			}
        }

        /// <summary>
		/// Returns an instance of the <see cref="Problem"/> type
		/// as defined by the supplied parameters.
		/// </summary>
		/// <param name="problem">The instance whose properties should be loaded.  Its identifier is used to load its values.</param>
		/// <exception cref="EntryNotFoundException">Thrown if no entry was found based on the supplied identifier.</exception>
		protected Problem Load(ProblemBase problem)
		{
			this.ValidateEntity(problem, "problem");

			EntityQuery entityQuery = new EntityQuery();

			// The condition is qualified with the table name, giving PROBLEMS.ID = @identifier in
			// the WHERE clause.
			entityQuery.CustomWhereCondition = String.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				// The parameter is added before the inner Load and cleared only in this finally
				// block, so it is still present if the inner Load retries after a deadlock.
				// Clearing it earlier would leave the retried query without @identifier.
				base.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, problem.Identifier);

				return Load(problem, entityQuery);
			}
			finally
			{
				base.DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Returns an instance of the <see cref="Problem"/> type
		/// as defined by the supplied parameters.
		/// </summary>
		/// <param name="problem">The instance to use that represents 
		/// a <see cref="Problem"/> implementation.</param>
		/// <param name="entityQuery">The instance to use to construct the filter, 
		/// sorting, and other clauses for the loading query.</param>
		/// <exception cref="EntryNotFoundException">Thrown if no entry was found based on the supplied identifier.</exception>
		protected Problem Load(ProblemBase problem, EntityQuery entityQuery)
		{
			// Passing true allows one more attempt after a deadlock.
			return Load(problem, entityQuery, true);
		}

        /// <summary>
        /// Fills the supplied entity from the first row only; any further rows the query matches
        /// are ignored.
        /// </summary>
        private Problem Load(ProblemBase problem, EntityQuery entityQuery, bool reTryOnSqlException)
        {
			this.ValidateEntity(problem, "problem");

			IDataReader reader = null;

			try
			{
				reader = GetReader(problem.LoadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The cast requires the argument to be a Problem at runtime; LoadFromReader
					// fills it in place and returns the same reference.
					return this.LoadFromReader((Problem) problem, reader);
				}
				else
				{
					// An empty result is an error on this path, and the identifier is attached to
					// AdditionalInformation so the message shows which key had no row. This
					// exception is not a SqlException, so it passes the catch below untouched and
					// the finally block still closes the reader.
					EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					entryNotFoundException.AdditionalInformation.Add("Identifier", problem.Identifier.ToString());

					throw entryNotFoundException;
				}
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					// The first reader is closed before the retry opens a second one; the finally
					// block closes it again after the recursive call returns.
					if (reader != null) reader.Close();

					return Load(problem, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Closes the reader whether the load returned, threw or retried.
				if (reader != null) reader.Close();
			}
        }

        /// <summary>
		/// Returns an instance of the <see cref="Problem"/> type
		/// as defined by the supplied parameters.
		/// </summary>
		/// <param name="loadSpan">The load span to use to determine what data properties
		/// should be loaded for the collection.</param>
		/// <param name="entityQuery">The instance to use to construct the filter, 
		/// sorting, and other clauses for the loading query.</param>
		protected Problem Load(ProblemLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Passing true allows one more attempt after a deadlock.
			return Load(loadSpan, entityQuery, true);
		}

        /// <summary>
        /// Unlike the overload that takes an entity, an empty result gives null rather than an
        /// exception, and the entity is created from the row's own ID column.
        /// </summary>
        private Problem Load(ProblemLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
			this.ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;

			try
			{
                reader = GetReader(loadSpan, entityQuery);

			    if (reader != null && reader.Read())
			    {
			        // Only the first row is used. GetColumnsToSelect always selects the ID column,
			        // so it can be read here before any other field; 0 is the default if the value
			        // is NULL.
			        return this.LoadFromReader(new Problem(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
			    }

			    return null;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					if (reader != null) reader.Close();

					return Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null) reader.Close();
			}
        }

        /// <summary>
		/// Returns an instance of the <see cref="ProblemCollection"/> class 
		/// as defined by the supplied parameters.
		/// </summary>
		/// <param name="loadSpan">The load span to use to determine what data properties
		/// should be loaded for the collection.</param>
		/// <param name="entityQuery">The instance to use to construct the filter, 
		/// sorting, and other clauses for the loading query.</param>
		protected virtual ProblemCollection LoadCollection(ProblemLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// A null query falls back to a timeout of 30; otherwise the query's own SqlTimeout is
			// passed down to GetReader.
			return LoadCollection(loadSpan, entityQuery, (null == entityQuery ? 30 : entityQuery.SqlTimeout));
		}

        /// <summary>
		/// Returns an instance of the <see cref="ProblemCollection"/> class 
		/// as defined by the supplied parameters.
		/// </summary>
		/// <param name="loadSpan">The load span to use to determine what data properties
		/// should be loaded for the collection.</param>
		/// <param name="entityQuery">The instance to use to construct the filter, 
		/// sorting, and other clauses for the loading query.</param>
		/// <param name="commandTimeout">The timeout to use on the retrieving command.</param>
		protected virtual ProblemCollection LoadCollection(ProblemLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

        /// <summary>
        /// Returns an empty collection, not null, when no row matches.
        /// </summary>
        private ProblemCollection LoadCollection(ProblemLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			
            IDataReader reader = null;

			ProblemCollection collection = new ProblemCollection();

			try
			{
                reader = GetReader(loadSpan, entityQuery, commandTimeout);

			    if (reader != null && reader.Read())
			    {
			        // IsLoading is set only when at least one row exists, and stays true while
			        // every row is added.
			        collection.IsLoading = true;
			        Problem problem;

			        do
			        {
			            // Each row gets its own Problem built from that row's ID and the supplied
			            // load span, then filled from the same reader position.
			            problem = new Problem(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
			            collection.Add(LoadFromReader(problem, reader));
			        } while (reader.Read());

			        // Reset only after the last row has been read.
			        collection.IsLoading = false;
			    }

			    return collection;
			}
			catch (SqlException sqlException)
			{
				// On retry the partly filled collection is abandoned and the recursive call starts
				// a fresh one, so rows read before the deadlock are not added twice.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					if (reader != null) reader.Close();

					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null) reader.Close();
			}
        }        

		/// <summary>
		/// Returns an integer represenging the total 
		/// count of the collection given the supplied parameters
		/// </summary>
		/// <param name="entityQuery">The instance to use to construct the filter, 
		/// sorting, and other clauses for calculating the item count.</param>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			// Same fallback as LoadCollection: a timeout of 30 when no query is given.
			return GetCollectionCount(entityQuery, (null == entityQuery ? 30 : entityQuery.SqlTimeout));
		}

		/// <summary>
		/// Returns an integer represenging the total 
		/// count of the collection given the supplied parameters
		/// </summary>
		/// <param name="entityQuery">The instance to use to construct the filter, 
		/// sorting, and other clauses for calculating the item count.</param>
		/// <param name="commandTimeout">The timeout to use on the retrieving command.</param>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
		    return GetCollectionCount(entityQuery, commandTimeout, true);
		}

        /// <summary>
        /// Builds SELECT COUNT(PROBLEMS.ID) FROM PROBLEMS followed by the same joins and WHERE text
        /// that GetSelectStatement uses for this query. Paging and sorting are ignored, so the
        /// result is the total across all pages, which a pager needs alongside one page of rows.
        /// </summary>
        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        { 
			System.Text.StringBuilder countClause = new System.Text.StringBuilder();

			countClause.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// With a null query the count covers every row in PROBLEMS.
			if (entityQuery != null)
			{
				countClause.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				countClause.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}
			
			try
			{
				// COUNT returns an int in SQL Server, so the unboxing cast matches the scalar's
				// type.
				return (int) DataAccessService.ExecuteScalar(CommandType.Text, countClause.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					// No reader or parameters are held by this method, so the retry only executes
					// the same text again.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
        }
		
		/// <summary>
		/// Returns an instance of the <see cref="IDataReader"/> type
		/// as defined by the supplied parameters.
		/// </summary>
		/// <param name="loadSpan">The load span to use to determine what data properties
		/// should be loaded.</param>
		/// <param name="entityQuery">The instance to use to construct the filter, 
		/// sorting, and other clauses for the loading query.</param>
		protected IDataReader GetReader(ProblemLoadSpan loadSpan, EntityQuery entityQuery)
		{
		    // This overload always uses a timeout of 30, whatever SqlTimeout the query holds; both
		    // single-entity Load paths and GetDuplicateEntity go through it, while LoadCollection
		    // passes its own timeout.
		    return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Returns an instance of the <see cref="IDataReader"/> type
		/// as defined by the supplied parameters.
		/// </summary>
		/// <param name="loadSpan">The load span to use to determine what data properties
		/// should be loaded.</param>
		/// <param name="entityQuery">The instance to use to construct the filter, 
		/// sorting, and other clauses for the loading query.</param>
		/// <param name="commandTimeout">The timeout to use on the retrieving command.</param>
		protected IDataReader GetReader(ProblemLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
            this.ValidateLoadSpan(loadSpan, "loadSpan");
			
            IDataReader reader = null;

			// The full SELECT text is built before Execute. The caller owns the returned reader
			// and must close it, as each caller here does in a finally block.
			string selectStatement = this.GetSelectStatement(loadSpan, entityQuery);

			base.DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);

			return reader;
		}

		/// <summary>
		/// Fills an instance of the <see cref="Problem"/> type 
		/// with appropriate data from the current record 
		/// in the supplied <see cref="IDataReader"/> instance.
		/// </summary>
		/// <param name="problem">The instance to fill with the data.</param>
		/// <param name="reader">The instance to read the data from.</param>
		protected Problem LoadFromReader(Problem problem, IDataReader reader)
		{
			this.ValidateEntity(problem, "problem");

			// When LoadProperties is false the entity is returned unchanged, with only the data it
			// already held.
			if (problem.LoadSpan.LoadProperties)
			{
				problem.SetLoadingStatus(true);

				// A field is read only if it is marked to load and is not Dirty. This is the same
				// test GetColumnsToSelect uses, so every column read here is present in the
				// reader, and unsaved edits on the entity are never overwritten by database
				// values. A NULL string column becomes string.Empty.
				if (problem.LoadSpan.Number.Load && problem.LoadSpan.Number.State != LoadSpanState.Dirty)
				{
					problem.Number = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Number, string.Empty);
				}

				if (problem.LoadSpan.CreatedDate.Load && problem.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
				{
					// A NULL date becomes DateTime.MinValue, the same marker Insert and Update
					// write back as NULL.
					problem.CreatedDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CreatedDate, DateTime.MinValue);
				}

				if (problem.LoadSpan.ModifiedDate.Load && problem.LoadSpan.ModifiedDate.State != LoadSpanState.Dirty)
				{
					problem.ModifiedDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ModifiedDate, DateTime.MinValue);
				}

				if (problem.LoadSpan.ClosedDate.Load && problem.LoadSpan.ClosedDate.State != LoadSpanState.Dirty)
				{
					problem.ClosedDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ClosedDate, DateTime.MinValue);
				}

				if (problem.LoadSpan.ShortDescription.Load && problem.LoadSpan.ShortDescription.State != LoadSpanState.Dirty)
				{
					problem.ShortDescription = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ShortDescription, string.Empty);
				}

				if (problem.LoadSpan.LongDescription.Load && problem.LoadSpan.LongDescription.State != LoadSpanState.Dirty)
				{
					problem.LongDescription = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.LongDescription, string.Empty);
				}

				if (problem.LoadSpan.RootCause.Load && problem.LoadSpan.RootCause.State != LoadSpanState.Dirty)
				{
					problem.RootCause = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.RootCause, string.Empty);
				}

				if (problem.LoadSpan.WorkAround.Load && problem.LoadSpan.WorkAround.State != LoadSpanState.Dirty)
				{
					problem.WorkAround = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WorkAround, string.Empty);
				}

				if (problem.LoadSpan.Resolution.Load && problem.LoadSpan.Resolution.State != LoadSpanState.Dirty)
				{
					problem.Resolution = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Resolution, string.Empty);
				}

				if (problem.LoadSpan.RouteCount.Load && problem.LoadSpan.RouteCount.State != LoadSpanState.Dirty)
				{
					// A NULL RouteCount is read as 0.
					problem.RouteCount = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.RouteCount, 0);
				}

				if (problem.LoadSpan.CustomNumber.Load && problem.LoadSpan.CustomNumber.State != LoadSpanState.Dirty)
				{
					problem.CustomNumber = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomNumber, string.Empty);
				}

				// TotalTimeWorked has no Dirty check because it comes from a subquery and is never
				// written by Insert or Update. When a problem has no work history SUM returns
				// NULL, which is read here as 0.
				if (problem.LoadSpan.TotalTimeWorked.Load)
				{
					problem.TotalTimeWorked = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.TotalTimeWorked, 0);
				}
				
				if (problem.LoadSpan.Priority.Load && problem.LoadSpan.Priority.State != LoadSpanState.Dirty)
				{
					// A NULL column yields -1, which is cast to the enum as it is.
					problem.Priority = (IncidentPriority)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Priority, -1);
				}

				if (problem.LoadSpan.PublishedStatus.Load && problem.LoadSpan.PublishedStatus.State != LoadSpanState.Dirty)
				{
					// PublishedStatus uses the same -1 default for NULL as Priority.
					problem.PublishedStatus = (ProblemPublishedStatus)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PublishedStatus, -1);
				}

                // Reused by every reference block below.
                int identifierFromLoad = 0;

				if (problem.LoadSpan.Assignee.Load && problem.LoadSpan.Assignee.State != LoadSpanState.Dirty)
				{
					identifierFromLoad = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AssigneeIdentifier, 0);

					// Key rules: a positive key different from the current reference replaces it
					// with a new instance holding only that key; the same key keeps the existing
					// object and whatever it has loaded; NULL, read as 0, gives a new empty
					// instance. Example: stored ID_ASSIGNEE 7 while Assignee has ID 3 yields new
					// SupportRepresentative(7).
					if (identifierFromLoad > 0)
					{
						// Reading problem.Assignee.Identifier requires the property to hold an
						// instance at this point.
						if (identifierFromLoad != problem.Assignee.Identifier)
						{
							problem.Assignee = new SupportRepresentative(identifierFromLoad);
						}
					}
					else
					{
						// An empty instance is new, so a later Insert or Update writes this
						// reference back as NULL.
						problem.Assignee = new SupportRepresentative();
					}
				}

				if (problem.LoadSpan.PreviousAssignee.Load && problem.LoadSpan.PreviousAssignee.State != LoadSpanState.Dirty)
				{
					identifierFromLoad = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PreviousAssigneeIdentifier, 0);

					if (identifierFromLoad > 0)
					{
						if (identifierFromLoad != problem.PreviousAssignee.Identifier)
						{
							problem.PreviousAssignee = new SupportRepresentative(identifierFromLoad);
						}
					}
					else
					{
						problem.PreviousAssignee = new SupportRepresentative();
					}
				}

				if (problem.LoadSpan.Author.Load && problem.LoadSpan.Author.State != LoadSpanState.Dirty)
				{
					identifierFromLoad = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AuthorIdentifier, 0);

					if (identifierFromLoad > 0)
					{
						if (identifierFromLoad != problem.Author.Identifier)
						{
							problem.Author = new SupportRepresentative(identifierFromLoad);
						}
					}
					else
					{
						problem.Author = new SupportRepresentative();
					}
				}

				if (problem.LoadSpan.ModifiedBy.Load && problem.LoadSpan.ModifiedBy.State != LoadSpanState.Dirty)
				{
					identifierFromLoad = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ModifiedByIdentifier, 0);

					if (identifierFromLoad > 0)
					{
						if (identifierFromLoad != problem.ModifiedBy.Identifier)
						{
							problem.ModifiedBy = new SupportRepresentative(identifierFromLoad);
						}
					}
					else
					{
						problem.ModifiedBy = new SupportRepresentative();
					}
				}

				if (problem.LoadSpan.ClosedBy.Load && problem.LoadSpan.ClosedBy.State != LoadSpanState.Dirty)
				{
					identifierFromLoad = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ClosedByIdentifier, 0);

					if (identifierFromLoad > 0)
					{
						if (identifierFromLoad != problem.ClosedBy.Identifier)
						{
							problem.ClosedBy = new SupportRepresentative(identifierFromLoad);
						}
					}
					else
					{
						problem.ClosedBy = new SupportRepresentative();
					}
				}

				// Category uses the same key rules, creating Category instances instead of
				// representatives.
				if (problem.LoadSpan.Category.Load && problem.LoadSpan.Category.State != LoadSpanState.Dirty)
				{
					identifierFromLoad = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CategoryIdentifier, 0);

					if (identifierFromLoad > 0)
					{
						if (identifierFromLoad != problem.Category.Identifier)
						{
							problem.Category = new Category(identifierFromLoad);
						}
					}
					else
					{
						problem.Category = new Category();
					}
				}

				if (problem.LoadSpan.Group.Load && problem.LoadSpan.Group.State != LoadSpanState.Dirty)
				{
					identifierFromLoad = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.GroupIdentifier, 0);

					if (identifierFromLoad > 0)
					{
						if (identifierFromLoad != problem.Group.Identifier)
						{
							problem.Group = new Group(identifierFromLoad);
						}
					}
					else
					{
						problem.Group = new Group();
					}
				}

				// Status creates ProblemStatus instances under the same rules.
				if (problem.LoadSpan.Status.Load && problem.LoadSpan.Status.State != LoadSpanState.Dirty)
				{
					identifierFromLoad = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.StatusIdentifier, 0);

					if (identifierFromLoad > 0)
					{
						if (identifierFromLoad != problem.Status.Identifier)
						{
							problem.Status = new ProblemStatus(identifierFromLoad);
						}
					}
					else
					{
						problem.Status = new ProblemStatus();
					}
				}

				// SourceIncident and SourcePurchase create Incident and Purchase instances that
				// hold only the key; their other data is not loaded by this query.
				if (problem.LoadSpan.SourceIncident.Load && problem.LoadSpan.SourceIncident.State != LoadSpanState.Dirty)
				{
					identifierFromLoad = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SourceIncidentIdentifier, 0);

					if (identifierFromLoad > 0)
					{
						if (identifierFromLoad != problem.SourceIncident.Identifier)
						{
							problem.SourceIncident = new Incident(identifierFromLoad);
						}
					}
					else
					{
						problem.SourceIncident = new Incident();
					}
				}

				if (problem.LoadSpan.SourcePurchase.Load && problem.LoadSpan.SourcePurchase.State != LoadSpanState.Dirty)
				{
					identifierFromLoad = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SourcePurchaseIdentifier, 0);

					if (identifierFromLoad > 0)
					{
						if (identifierFromLoad != problem.SourcePurchase.Identifier)
						{
							problem.SourcePurchase = new Purchase(identifierFromLoad);
						}
					}
					else
					{
						problem.SourcePurchase = new Purchase();
					}
				}

				if (problem.LoadSpan.Impact.Load && problem.LoadSpan.Impact.State != LoadSpanState.Dirty)
				{
					identifierFromLoad = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ImpactIdentifier, 0);

					if (identifierFromLoad > 0)
					{
						if (identifierFromLoad != problem.Impact.Identifier)
						{
							problem.Impact = new Impact(identifierFromLoad);
						}
					}
					else
					{
						problem.Impact = new Impact();
					}
				}

				// Urgency is the last reference; each block resets identifierFromLoad from its own
				// column before using it.
				if (problem.LoadSpan.Urgency.Load && problem.LoadSpan.Urgency.State != LoadSpanState.Dirty)
				{
					identifierFromLoad = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.UrgencyIdentifier, 0);

					if (identifierFromLoad > 0)
					{
						if (identifierFromLoad != problem.Urgency.Identifier)
						{
							problem.Urgency = new Urgency(identifierFromLoad);
						}
					}
					else
					{
						problem.Urgency = new Urgency();
					}
				}

				problem.SetLoadingStatus(false);
			}

			// The same reference that was passed in is returned, so callers can fill and return or
			// add in one expression.
			return problem;
		}

		/// <summary>
		/// Constructs the select statment based on the supplied parameters.
		/// </summary>
		/// <param name="loadSpan">The load span to use to determine what data properties
		/// should be loaded for the instances.</param>
		/// <param name="entityQuery">The instance to use to construct the filter, 
		/// sorting, and other clauses for the loading query.</param>
		protected string GetSelectStatement(ProblemLoadSpan loadSpan, EntityQuery entityQuery)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			// Two shapes are produced. Without paging: SELECT columns FROM PROBLEMS joins WHERE
			// ... ORDER BY sort. With paging the same text, with a ROW_NUMBER column and no ORDER
			// BY, becomes a derived table that an outer query filters by RowNum.
			System.Text.StringBuilder selectClause = new System.Text.StringBuilder("SELECT ");

			// Computed once and reused, because paging repeats the same column list in the outer
			// SELECT.
			string columnsToSelect = this.GetColumnsToSelect(loadSpan);

			selectClause.Append(columnsToSelect); 

			// ROW_NUMBER numbers rows in sort order and falls back to PROBLEMS.ID when no sort is
			// given, so each row still gets a fixed position for paging.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				selectClause.Append(", ROW_NUMBER() OVER(ORDER BY ");

				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					selectClause.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					selectClause.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}

				selectClause.Append(") as RowNum");
			}

			// The trailing space separates the table name from the join text, which begins with
			// its own space.
			selectClause.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				selectClause.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				// The WHERE text comes from the query, with property names turned into qualified
				// columns by ResolvePropertyName.
				selectClause.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			//Its assumed that if paging is enabled
			//the sorting will be done in the ROW_NUMBER() at the 
			//beginning of the select.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				// Property names in the sort are replaced by qualified columns, so CreatedDate
				// DESC becomes PROBLEMS.DT_CREATED DESC.
				selectClause.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Wraps the inner query. The derived table is aliased PROBLEMS, so the
				// table-qualified names from GetColumnsToSelect still resolve in the outer SELECT.
				selectClause.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				// StartRowIndex counts from 0 and ROW_NUMBER from 1, hence the +1. Example:
				// StartRowIndex 20 and MaximumRows 10 give WHERE RowNum BETWEEN 21 AND 30, rows 21
				// to 30 of the sorted result, returned in RowNum order.
				selectClause.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return selectClause.ToString();
		}
		
		/// <summary>
		/// Returns a comma separated string of columns to select from the database
		/// for the <see cref="Problem"/> entity based on the supplied load span.
		/// </summary>
		/// <param name="loadSpan">The load span to use to build the column select clause.</param>
		/// <returns>A comma separated string of columns to select from the database.</returns>
		protected string GetColumnsToSelect(ProblemLoadSpan loadSpan)
		{
			System.Text.StringBuilder columnsToSelect = new System.Text.StringBuilder();

			// The key is always the first column because every load path reads the ID before any
			// other field.
			columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			{
				// The remaining columns are emitted in a fixed order, each qualified and
				// bracketed; with only Number and CreatedDate to load the result is PROBLEMS.ID,
				// PROBLEMS.[NUMBER], PROBLEMS.[DT_CREATED]. Dirty fields are left out because
				// LoadFromReader will not read them.
				if (loadSpan.Number.Load && loadSpan.Number.State != LoadSpanState.Dirty)
				{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Number);
				}
				if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
				{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreatedDate);
				}
				if (loadSpan.ModifiedDate.Load && loadSpan.ModifiedDate.State != LoadSpanState.Dirty)
				{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ModifiedDate);
				}
				if (loadSpan.ClosedDate.Load && loadSpan.ClosedDate.State != LoadSpanState.Dirty)
				{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ClosedDate);
				}
				if (loadSpan.ShortDescription.Load && loadSpan.ShortDescription.State != LoadSpanState.Dirty)
				{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ShortDescription);
				}
				if (loadSpan.LongDescription.Load && loadSpan.LongDescription.State != LoadSpanState.Dirty)
				{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LongDescription);
				}
				if (loadSpan.RootCause.Load && loadSpan.RootCause.State != LoadSpanState.Dirty)
				{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RootCause);
				}
				if (loadSpan.WorkAround.Load && loadSpan.WorkAround.State != LoadSpanState.Dirty)
				{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WorkAround);
				}
				if (loadSpan.Resolution.Load && loadSpan.Resolution.State != LoadSpanState.Dirty)
				{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Resolution);
				}
				if (loadSpan.RouteCount.Load && loadSpan.RouteCount.State != LoadSpanState.Dirty)
				{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RouteCount);
				}
				if (loadSpan.CustomNumber.Load && loadSpan.CustomNumber.State != LoadSpanState.Dirty)
				{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomNumber);
				}
				if (loadSpan.TotalTimeWorked.Load)
				{
					// A correlated subquery sums TIME_WORKED over PROBLEM_WORK_HISTORY rows whose
					// PROBLEM_NUMBER equals this row's NUMBER. The alias TotalTimeWorked matches
					// the constant LoadFromReader reads.
					columnsToSelect.Append(", (SELECT SUM(TIME_WORKED) FROM PROBLEM_WORK_HISTORY WHERE PROBLEM_NUMBER = PROBLEMS.NUMBER) AS TotalTimeWorked");
				}
				if (loadSpan.Priority.Load && loadSpan.Priority.State != LoadSpanState.Dirty)
				{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Priority);
				}
				if (loadSpan.PublishedStatus.Load && loadSpan.PublishedStatus.State != LoadSpanState.Dirty)
				{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PublishedStatus);
				}
				if (loadSpan.Assignee.Load && loadSpan.Assignee.State != LoadSpanState.Dirty)
				{
					// Related entities are selected only as their key columns; LoadFromReader
					// turns each key into an instance that holds the key alone.
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AssigneeIdentifier);
				}
				if (loadSpan.PreviousAssignee.Load && loadSpan.PreviousAssignee.State != LoadSpanState.Dirty)
				{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PreviousAssigneeIdentifier);
				}
				if (loadSpan.Author.Load && loadSpan.Author.State != LoadSpanState.Dirty)
				{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AuthorIdentifier);
				}
				if (loadSpan.ModifiedBy.Load && loadSpan.ModifiedBy.State != LoadSpanState.Dirty)
				{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ModifiedByIdentifier);
				}
				if (loadSpan.ClosedBy.Load && loadSpan.ClosedBy.State != LoadSpanState.Dirty)
				{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ClosedByIdentifier);
				}
				if (loadSpan.Category.Load && loadSpan.Category.State != LoadSpanState.Dirty)
				{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CategoryIdentifier);
				}
				if (loadSpan.Group.Load && loadSpan.Group.State != LoadSpanState.Dirty)
				{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.GroupIdentifier);
				}
				if (loadSpan.Status.Load && loadSpan.Status.State != LoadSpanState.Dirty)
				{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.StatusIdentifier);
				}
				if (loadSpan.SourceIncident.Load && loadSpan.SourceIncident.State != LoadSpanState.Dirty)
				{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SourceIncidentIdentifier);
				}
				if (loadSpan.SourcePurchase.Load && loadSpan.SourcePurchase.State != LoadSpanState.Dirty)
				{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SourcePurchaseIdentifier);
				}
				if (loadSpan.Impact.Load && loadSpan.Impact.State != LoadSpanState.Dirty)
				{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ImpactIdentifier);
				}
				if (loadSpan.Urgency.Load && loadSpan.Urgency.State != LoadSpanState.Dirty)
				{
					// The Urgency key is the last column, after which the list is returned without
					// a trailing comma, since each entry begins with its own separator.
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.UrgencyIdentifier);
				}
			}

			return columnsToSelect.ToString();
		}
		
		/// <summary>
		/// Returns an instance of the <see cref="Problem"/> class 
		/// as defined by the supplied parameters.
		/// </summary>
		/// <param name="problem">The instance used to test
		/// for duplicates which could exist after a prospective save.</param>
		/// <param name="loadSpan">The load span to use to determine what data properties
		/// should be loaded.</param>
		/// <returns>An instance of the specified <see cref="Problem"/>; or null.</returns>
		internal virtual Problem GetDuplicateEntity(Problem problem, ProblemLoadSpan loadSpan)
		{
			this.ValidateEntity(problem, "problem", false);
			this.ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;

			// The filter excludes the entity's own row and compares NUMBER case-insensitively with
			// LOWER on both sides. With ID 5 and Number PRB-1, a row with ID 9 and NUMBER prb-1 is
			// returned, while row 5 itself never matches.
			System.Text.StringBuilder whereClause = new System.Text.StringBuilder();
			whereClause.Append(DataDefinitionsBase.Identifier);
			whereClause.Append(" != @identifier ");

			try
			{
				// Both parameters must stay on the service until GetReader executes; they are
				// cleared only in the finally block.
				base.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, problem.Identifier);
				base.DataAccessService.AddParameter("@Number", DataDefinitionsBase.NumberColumn, problem.Number);
				whereClause.Append(" AND LOWER(");
				whereClause.AppendFormat("[{0}]", DataDefinitionsBase.Number);
				whereClause.Append(") = LOWER(@Number)");

				EntityQuery entityQuery = new EntityQuery();
				entityQuery.CustomWhereCondition = whereClause.ToString();

				// No retry is attempted on this path; a SqlException propagates after the finally
				// block clears parameters and closes any reader.
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// Only the first match is returned, even if several rows share the number.
					Problem loadedProblem = new Problem(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return this.LoadFromReader(loadedProblem, reader);
				}
				else
				{
					return null;
				}
			}
			finally
			{
				base.DataAccessService.ClearParameters();

                if (reader != null)
				{
					reader.Close();
				}
			}
		}
		#endregion

		#region Constructors

		/// <summary>
		/// The class is abstract and this constructor protected, so instances come only from
		/// derived providers.
		/// </summary>
		protected ProblemProviderBase()
		{
		}
		#endregion
		
		/// <summary>
		/// Holds the PROBLEMS table's names and parameter definitions, and the two static callbacks
		/// that EntityQuery uses to turn property names into SQL.
		/// </summary>
		internal class DataDefinitionsBase
		{
            #region Table, Identifier, and Column Definitions

			/// <summary>
			/// The name of the table that data is pulled from.
			/// </summary>
			public const string Table = "PROBLEMS";

			/// <summary>
			/// The name of the primary key of the table contained in the <see cref="Table"/> constant.
			/// </summary>
			public const string Identifier = "ID";
			
			#region Column Definition Constants
			/// <summary>
			/// Column names used both in generated SQL and as reader field names; LoadFromReader
			/// looks values up by these strings, so each must match the database column exactly.
			/// </summary>
			public const string Number = "NUMBER";
			public const string CreatedDate = "DT_CREATED";
			public const string ModifiedDate = "DT_MODIFIED";
			public const string ClosedDate = "DT_CLOSED";
			public const string ShortDescription = "SHORT_DESCRIPTION";
			public const string LongDescription = "LONG_DESCRIPTION";
			public const string RootCause = "ROOT_CAUSE";
			public const string WorkAround = "WORK_AROUND";
			public const string Resolution = "RESOLUTION";
			public const string RouteCount = "ROUTE_COUNT";
			public const string CustomNumber = "CUSTOM_NUMBER";
			public const string Priority = "PRIORITY";
			public const string PublishedStatus = "PUBLISHED_STATUS";
			public const string AssigneeIdentifier = "ID_ASSIGNEE";
			public const string PreviousAssigneeIdentifier = "ID_ASSIGNEE_OLD";
			public const string AuthorIdentifier = "ID_AUTHOR";
			public const string ModifiedByIdentifier = "ID_MODIFIED_BY";
			public const string ClosedByIdentifier = "ID_CLOSED_BY";
			public const string CategoryIdentifier = "ID_CATEGORY";
			public const string GroupIdentifier = "ID_GROUP";
			public const string StatusIdentifier = "ID_STATUS";
			public const string SourceIncidentIdentifier = "ID_SOURCE_INCIDENT";
			public const string SourcePurchaseIdentifier = "ID_SOURCE_PURCHASE";
			public const string ImpactIdentifier = "ID_IMPACT";
			public const string UrgencyIdentifier = "ID_URGENCY";
			/// <summary>
			/// Not a table column: the alias given to the computed subquery in GetColumnsToSelect.
			/// </summary>
			public const string TotalTimeWorked = "TotalTimeWorked";

			#endregion
			#endregion

			#region Custom Field Resolution

			/// <summary>
			/// Parameter definitions passed with every AddParameter call. Each column name repeats
			/// the matching constant above as a literal, so the two must change together.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			public static readonly ColumnInfo NumberColumn = new ColumnInfo("NUMBER", ParameterType.String, 10);
			public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo("DT_CREATED", ParameterType.DateTime, 8);
			public static readonly ColumnInfo ModifiedDateColumn = new ColumnInfo("DT_MODIFIED", ParameterType.DateTime, 8);
			public static readonly ColumnInfo ClosedDateColumn = new ColumnInfo("DT_CLOSED", ParameterType.DateTime, 8);
			public static readonly ColumnInfo ShortDescriptionColumn = new ColumnInfo("SHORT_DESCRIPTION", ParameterType.AnsiString, 100);
			public static readonly ColumnInfo LongDescriptionColumn = new ColumnInfo("LONG_DESCRIPTION", ParameterType.Text);
			public static readonly ColumnInfo RootCauseColumn = new ColumnInfo("ROOT_CAUSE", ParameterType.Text);
			public static readonly ColumnInfo WorkAroundColumn = new ColumnInfo("WORK_AROUND", ParameterType.Text);
			public static readonly ColumnInfo ResolutionColumn = new ColumnInfo("RESOLUTION", ParameterType.Text);
			public static readonly ColumnInfo RouteCountColumn = new ColumnInfo("ROUTE_COUNT", ParameterType.Int32, 4);
			public static readonly ColumnInfo CustomNumberColumn = new ColumnInfo("CUSTOM_NUMBER", ParameterType.String, 15);
			public static readonly ColumnInfo PriorityColumn = new ColumnInfo("PRIORITY", ParameterType.Int32);
			public static readonly ColumnInfo PublishedStatusColumn = new ColumnInfo("PUBLISHED_STATUS", ParameterType.Int32);
			public static readonly ColumnInfo AssigneeIdentifierColumn = new ColumnInfo("ID_ASSIGNEE", ParameterType.Int32);
			public static readonly ColumnInfo PreviousAssigneeIdentifierColumn = new ColumnInfo("ID_ASSIGNEE_OLD", ParameterType.Int32);
			public static readonly ColumnInfo AuthorIdentifierColumn = new ColumnInfo("ID_AUTHOR", ParameterType.Int32);
			public static readonly ColumnInfo ModifiedByIdentifierColumn = new ColumnInfo("ID_MODIFIED_BY", ParameterType.Int32);
			public static readonly ColumnInfo ClosedByIdentifierColumn = new ColumnInfo("ID_CLOSED_BY", ParameterType.Int32);
			public static readonly ColumnInfo CategoryIdentifierColumn = new ColumnInfo("ID_CATEGORY", ParameterType.Int32);
			public static readonly ColumnInfo GroupIdentifierColumn = new ColumnInfo("ID_GROUP", ParameterType.Int32);
			public static readonly ColumnInfo StatusIdentifierColumn = new ColumnInfo("ID_STATUS", ParameterType.Int32);
			public static readonly ColumnInfo SourceIncidentIdentifierColumn = new ColumnInfo("ID_SOURCE_INCIDENT", ParameterType.Int32);
			public static readonly ColumnInfo SourcePurchaseIdentifierColumn = new ColumnInfo("ID_SOURCE_PURCHASE", ParameterType.Int32);
			public static readonly ColumnInfo ImpactIdentifierColumn = new ColumnInfo("ID_IMPACT", ParameterType.Int32);
			public static readonly ColumnInfo UrgencyIdentifierColumn = new ColumnInfo("ID_URGENCY", ParameterType.Int32);

			/// <summary>
			/// Maps a property path to SQL. A path starting with a reference name such as Assignee.
			/// has that prefix removed and is resolved by the related provider under the alias its
			/// join uses. A plain name, alone or followed by a space and more text such as a sort
			/// direction, is replaced by the aliased column: Number DESC becomes PROBLEMS.NUMBER
			/// DESC. Anything else throws NotSupportedException.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A null or empty alias means the main table, so top-level calls qualify columns
				// with PROBLEMS.
				if (string.IsNullOrEmpty(tableAlias)) tableAlias = DataDefinitionsBase.Table;

				string tableNamePrefix = tableAlias + ".";

				if (valueContainingPropertyName.StartsWith("Assignee."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Assignee.", string.Empty);
					// The alias REPS__ID_ASSIGNEE is built the same way as in
					// AddJoinsForPropertyName, which is what ties the resolved column to its join.
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", DataDefinitionsBase.AssigneeIdentifier));
				}

				// StartsWith on Assignee. does not match PreviousAssignee., so the two prefixes
				// reach their own branches.
				if (valueContainingPropertyName.StartsWith("PreviousAssignee."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("PreviousAssignee.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", DataDefinitionsBase.PreviousAssigneeIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("Author."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Author.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", DataDefinitionsBase.AuthorIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("ModifiedBy."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ModifiedBy.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", DataDefinitionsBase.ModifiedByIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("ClosedBy."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ClosedBy.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", DataDefinitionsBase.ClosedByIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("Category."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Category.", string.Empty);
					// A category path is resolved against the CATEGORIES__ID_CATEGORY alias by the
					// category provider.
					return CategoryProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CATEGORIES", DataDefinitionsBase.CategoryIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("Group."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Group.", string.Empty);
					return GroupProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "GROUPS", DataDefinitionsBase.GroupIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("Status."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Status.", string.Empty);
					return ProblemStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "PROBLEM_STATUSES", DataDefinitionsBase.StatusIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("SourceIncident."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("SourceIncident.", string.Empty);
					return IncidentProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "INCIDENTS", DataDefinitionsBase.SourceIncidentIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("SourcePurchase."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("SourcePurchase.", string.Empty);
					return PurchaseProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "PURCHASES", DataDefinitionsBase.SourcePurchaseIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("Impact."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Impact.", string.Empty);
					return ImpactProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "IMPACT", DataDefinitionsBase.ImpactIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("Urgency."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Urgency.", string.Empty);
					// Urgency is the last reference prefix; a path that matches none of them is
					// treated as a plain property name below.
					return UrgencyProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "URGENCY", DataDefinitionsBase.UrgencyIdentifier));
				}

				// Exact match or name followed by a space. CustomNumber does not start with Number
				// plus a space, so it falls through to its own branch.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					// Replace changes every occurrence of the name in the string, not only the
					// leading one.
					return valueContainingPropertyName.Replace("Identifier", tableNamePrefix + DataDefinitionsBase.Identifier);
				}
				else if (valueContainingPropertyName.Equals("Number") || valueContainingPropertyName.StartsWith("Number "))
				{
					return valueContainingPropertyName.Replace("Number", tableNamePrefix + DataDefinitionsBase.Number);
				}
				else if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
				{
					return valueContainingPropertyName.Replace("CreatedDate", tableNamePrefix + DataDefinitionsBase.CreatedDate);
				}
				else if (valueContainingPropertyName.Equals("ModifiedDate") || valueContainingPropertyName.StartsWith("ModifiedDate "))
				{
					return valueContainingPropertyName.Replace("ModifiedDate", tableNamePrefix + DataDefinitionsBase.ModifiedDate);
				}
				else if (valueContainingPropertyName.Equals("ClosedDate") || valueContainingPropertyName.StartsWith("ClosedDate "))
				{
					return valueContainingPropertyName.Replace("ClosedDate", tableNamePrefix + DataDefinitionsBase.ClosedDate);
				}
				else if (valueContainingPropertyName.Equals("ShortDescription") || valueContainingPropertyName.StartsWith("ShortDescription "))
				{
					return valueContainingPropertyName.Replace("ShortDescription", tableNamePrefix + DataDefinitionsBase.ShortDescription);
				}
				else if (valueContainingPropertyName.Equals("LongDescription") || valueContainingPropertyName.StartsWith("LongDescription "))
				{
					return valueContainingPropertyName.Replace("LongDescription", tableNamePrefix + DataDefinitionsBase.LongDescription);
				}
				else if (valueContainingPropertyName.Equals("RootCause") || valueContainingPropertyName.StartsWith("RootCause "))
				{
					return valueContainingPropertyName.Replace("RootCause", tableNamePrefix + DataDefinitionsBase.RootCause);
				}
				else if (valueContainingPropertyName.Equals("WorkAround") || valueContainingPropertyName.StartsWith("WorkAround "))
				{
					return valueContainingPropertyName.Replace("WorkAround", tableNamePrefix + DataDefinitionsBase.WorkAround);
				}
				else if (valueContainingPropertyName.Equals("Resolution") || valueContainingPropertyName.StartsWith("Resolution "))
				{
					return valueContainingPropertyName.Replace("Resolution", tableNamePrefix + DataDefinitionsBase.Resolution);
				}
				else if (valueContainingPropertyName.Equals("RouteCount") || valueContainingPropertyName.StartsWith("RouteCount "))
				{
					return valueContainingPropertyName.Replace("RouteCount", tableNamePrefix + DataDefinitionsBase.RouteCount);
				}
				else if (valueContainingPropertyName.Equals("CustomNumber") || valueContainingPropertyName.StartsWith("CustomNumber "))
				{
					return valueContainingPropertyName.Replace("CustomNumber", tableNamePrefix + DataDefinitionsBase.CustomNumber);
				}
				else if (valueContainingPropertyName.Equals("Priority") || valueContainingPropertyName.StartsWith("Priority "))
				{
					return valueContainingPropertyName.Replace("Priority", tableNamePrefix + DataDefinitionsBase.Priority);
				}
				else if (valueContainingPropertyName.Equals("PublishedStatus") || valueContainingPropertyName.StartsWith("PublishedStatus "))
				{
					return valueContainingPropertyName.Replace("PublishedStatus", tableNamePrefix + DataDefinitionsBase.PublishedStatus);
				}
				else
				{
					// Reached for any name without a branch here, including TotalTimeWorked and
					// the foreign key columns.
					throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
				}
			}

			/// <summary>
			/// Adds the JOIN clauses a property path needs to a shared list, so entries added for
			/// the filter and the sort are combined. innerJoin selects INNER over LEFT OUTER. For
			/// Assignee.Name with innerJoin false it adds LEFT OUTER JOIN REPS AS REPS__ID_ASSIGNEE
			/// ON PROBLEMS.ID_ASSIGNEE = REPS__ID_ASSIGNEE.ID. A plain property name adds nothing.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				// When called from another provider, tableAlias is that provider's join alias, so
				// the ON clause chains from it; otherwise it is PROBLEMS.
				if (string.IsNullOrEmpty(tableAlias)) tableAlias = DataDefinitionsBase.Table;

				string joinTableAlias = null;

				if (valueContainingPropertyName.StartsWith("Assignee."))
				{
					// The alias joins the target table name and the foreign key column with a
					// double underscore; ResolvePropertyName builds the same string.
					joinTableAlias = string.Format("{0}__{1}", "REPS", DataDefinitionsBase.AssigneeIdentifier);

					// A join is added only when no entry already in the list joins under this alias.
					// A property used in both the filter and the sort therefore does not add the
					// same join twice, and REPS__ID_ASSIGNEE_OLD does not stand for REPS__ID_ASSIGNEE.
					if (joins.TrueForAll(delegate (string value) { return !value.Contains(" AS " + joinTableAlias + " "); }))
                    {
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", 
							innerJoin == true ? "INNER" : "LEFT OUTER", 
							"REPS", 
							joinTableAlias, 
							tableAlias, 
							DataDefinitionsBase.AssigneeIdentifier, 
							DataDefinitionsBase.Identifier));
                    }

					valueContainingPropertyName = valueContainingPropertyName.Replace("Assignee.", string.Empty);
					// The related provider receives the stripped path and the alias just joined,
					// so it can add its own joins onward from that table.
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				 
				if (valueContainingPropertyName.StartsWith("PreviousAssignee."))
				{
					joinTableAlias = string.Format("{0}__{1}", "REPS", DataDefinitionsBase.PreviousAssigneeIdentifier);

					// This branch and those after it treat any entry that contains the alias text
					// as already present, rather than testing for the AS form used for Assignee.
					if (joins.TrueForAll(delegate (string value) { return !value.Contains(joinTableAlias); }))
                    {
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", 
							innerJoin == true ? "INNER" : "LEFT OUTER", 
							"REPS", 
							joinTableAlias, 
							tableAlias, 
							DataDefinitionsBase.PreviousAssigneeIdentifier, 
							DataDefinitionsBase.Identifier));
                    }

					valueContainingPropertyName = valueContainingPropertyName.Replace("PreviousAssignee.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				 
				if (valueContainingPropertyName.StartsWith("Author."))
				{
					// Each reference gets its own alias, so Author and ClosedBy, both on REPS,
					// become two separate joins of the same table.
					joinTableAlias = string.Format("{0}__{1}", "REPS", DataDefinitionsBase.AuthorIdentifier);

					if (joins.TrueForAll(delegate (string value) { return !value.Contains(joinTableAlias); }))
                    {
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", 
							innerJoin == true ? "INNER" : "LEFT OUTER", 
							"REPS", 
							joinTableAlias, 
							tableAlias, 
							DataDefinitionsBase.AuthorIdentifier, 
							DataDefinitionsBase.Identifier));
                    }

					valueContainingPropertyName = valueContainingPropertyName.Replace("Author.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				 
				if (valueContainingPropertyName.StartsWith("ModifiedBy."))
				{
					joinTableAlias = string.Format("{0}__{1}", "REPS", DataDefinitionsBase.ModifiedByIdentifier);

					if (joins.TrueForAll(delegate (string value) { return !value.Contains(joinTableAlias); }))
                    {
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", 
							innerJoin == true ? "INNER" : "LEFT OUTER", 
							"REPS", 
							joinTableAlias, 
							tableAlias, 
							DataDefinitionsBase.ModifiedByIdentifier, 
							DataDefinitionsBase.Identifier));
                    }

					valueContainingPropertyName = valueContainingPropertyName.Replace("ModifiedBy.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				 
				if (valueContainingPropertyName.StartsWith("ClosedBy."))
				{
					joinTableAlias = string.Format("{0}__{1}", "REPS", DataDefinitionsBase.ClosedByIdentifier);

					if (joins.TrueForAll(delegate (string value) { return !value.Contains(joinTableAlias); }))
                    {
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", 
							innerJoin == true ? "INNER" : "LEFT OUTER", 
							"REPS", 
							joinTableAlias, 
							tableAlias, 
							DataDefinitionsBase.ClosedByIdentifier, 
							DataDefinitionsBase.Identifier));
                    }

					valueContainingPropertyName = valueContainingPropertyName.Replace("ClosedBy.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				 
				if (valueContainingPropertyName.StartsWith("Category."))
				{
					// Category joins CATEGORIES on ID_CATEGORY and passes the rest of the path to
					// the category provider.
					joinTableAlias = string.Format("{0}__{1}", "CATEGORIES", DataDefinitionsBase.CategoryIdentifier);

					if (joins.TrueForAll(delegate (string value) { return !value.Contains(joinTableAlias); }))
                    {
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", 
							innerJoin == true ? "INNER" : "LEFT OUTER", 
							"CATEGORIES", 
							joinTableAlias, 
							tableAlias, 
							DataDefinitionsBase.CategoryIdentifier, 
							DataDefinitionsBase.Identifier));
                    }

					valueContainingPropertyName = valueContainingPropertyName.Replace("Category.", string.Empty);
					CategoryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				 
				if (valueContainingPropertyName.StartsWith("Group."))
				{
					// Group joins GROUPS on ID_GROUP under the alias GROUPS__ID_GROUP.
					joinTableAlias = string.Format("{0}__{1}", "GROUPS", DataDefinitionsBase.GroupIdentifier);

					if (joins.TrueForAll(delegate (string value) { return !value.Contains(joinTableAlias); }))
                    {
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", 
							innerJoin == true ? "INNER" : "LEFT OUTER", 
							"GROUPS", 
							joinTableAlias, 
							tableAlias, 
							DataDefinitionsBase.GroupIdentifier, 
							DataDefinitionsBase.Identifier));
                    }

					valueContainingPropertyName = valueContainingPropertyName.Replace("Group.", string.Empty);
					GroupProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				 
				if (valueContainingPropertyName.StartsWith("Status."))
				{
					joinTableAlias = string.Format("{0}__{1}", "PROBLEM_STATUSES", DataDefinitionsBase.StatusIdentifier);

					if (joins.TrueForAll(delegate (string value) { return !value.Contains(joinTableAlias); }))
                    {
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", 
							innerJoin == true ? "INNER" : "LEFT OUTER", 
							"PROBLEM_STATUSES", 
							joinTableAlias, 
							tableAlias, 
							DataDefinitionsBase.StatusIdentifier, 
							DataDefinitionsBase.Identifier));
                    }
				}
				 
				if (valueContainingPropertyName.StartsWith("SourceIncident."))
				{
					// SourceIncident joins INCIDENTS and hands the remaining path to the incident
					// provider for further joins.
					joinTableAlias = string.Format("{0}__{1}", "INCIDENTS", DataDefinitionsBase.SourceIncidentIdentifier);

					if (joins.TrueForAll(delegate (string value) { return !value.Contains(joinTableAlias); }))
                    {
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", 
							innerJoin == true ? "INNER" : "LEFT OUTER", 
							"INCIDENTS", 
							joinTableAlias, 
							tableAlias, 
							DataDefinitionsBase.SourceIncidentIdentifier, 
							DataDefinitionsBase.Identifier));
                    }

					valueContainingPropertyName = valueContainingPropertyName.Replace("SourceIncident.", string.Empty);
					IncidentProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				 
				if (valueContainingPropertyName.StartsWith("SourcePurchase."))
				{
					// SourcePurchase joins PURCHASES under PURCHASES__ID_SOURCE_PURCHASE.
					joinTableAlias = string.Format("{0}__{1}", "PURCHASES", DataDefinitionsBase.SourcePurchaseIdentifier);

					if (joins.TrueForAll(delegate (string value) { return !value.Contains(joinTableAlias); }))
                    {
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", 
							innerJoin == true ? "INNER" : "LEFT OUTER", 
							"PURCHASES", 
							joinTableAlias, 
							tableAlias, 
							DataDefinitionsBase.SourcePurchaseIdentifier, 
							DataDefinitionsBase.Identifier));
                    }

					valueContainingPropertyName = valueContainingPropertyName.Replace("SourcePurchase.", string.Empty);
					PurchaseProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				 
				if (valueContainingPropertyName.StartsWith("Impact."))
				{
					// Impact joins IMPACT on ID_IMPACT.
					joinTableAlias = string.Format("{0}__{1}", "IMPACT", DataDefinitionsBase.ImpactIdentifier);

					if (joins.TrueForAll(delegate (string value) { return !value.Contains(joinTableAlias); }))
                    {
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", 
							innerJoin == true ? "INNER" : "LEFT OUTER", 
							"IMPACT", 
							joinTableAlias, 
							tableAlias, 
							DataDefinitionsBase.ImpactIdentifier, 
							DataDefinitionsBase.Identifier));
                    }
				}
				 
				if (valueContainingPropertyName.StartsWith("Urgency."))
				{
					joinTableAlias = string.Format("{0}__{1}", "URGENCY", DataDefinitionsBase.UrgencyIdentifier);

					// Urgency joins URGENCY on ID_URGENCY, the last reference this method handles.
					if (joins.TrueForAll(delegate (string value) { return !value.Contains(joinTableAlias); }))
                    {
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", 
							innerJoin == true ? "INNER" : "LEFT OUTER", 
							"URGENCY", 
							joinTableAlias, 
							tableAlias, 
							DataDefinitionsBase.UrgencyIdentifier, 
							DataDefinitionsBase.Identifier));
                    }
				}
			}
        	#endregion
		}
	}
}
