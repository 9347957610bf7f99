/*
 * Reads and writes APPROVAL_CYCLES rows for ApprovalCycle entities by building SQL text and
 * running it through the shared DataAccessService. A load span sets, per property, which columns
 * are selected and read back: GetColumnsToSelect and LoadFromReader test the same flags. Insert
 * and Update write only the fields the span marks Dirty. Values travel as named parameters that
 * pile up on DataAccessService, so every method here that adds parameters clears them in a finally
 * block. Insert, Update and the select paths behind Load, LoadCollection and GetCollectionCount
 * retry once on SQL Server error 1205, the deadlock-victim error.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;
using Fenvolia;
using Fenvolia.LoggingManagement;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Declares no fields of its own; per-call state lives in locals and in the parameters queued
	/// on DataAccessService between AddParameter and Execute. Each internal entry point that talks
	/// to the database forwards to a private overload carrying a retry flag. The nested
	/// DataDefinitionsBase supplies column names, parameter metadata, name resolution for sorts and
	/// filters, and join text for the related status tables.
	/// </summary>
	internal abstract class ApprovalCycleProviderBase : ProviderBase
	{
		/// <summary>
		/// Get entity from the data source with the specified identifier.
		/// </summary>
		/// <param name="identifier">The unique identifier.</param>
		/// <param name="loadSpan">Specifies which data to include when loading the entity.</param>
		/// <returns></returns>
		internal virtual Fenvolia.cSupport.Entities.ApprovalCycle Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ApprovalCycleLoadSpan loadSpan)
		{
			// The identifier and the load span are both checked before any entity is built, so a
			// bad argument fails before any SQL text is composed.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The new entity carries the requested identifier and span. Load then selects by that
			// identifier, fills this same instance and returns it. It throws
			// EntryNotFoundException when no row matches rather than returning null.
			Fenvolia.cSupport.Entities.ApprovalCycle approvalCycle = new Fenvolia.cSupport.Entities.ApprovalCycle(identifier, loadSpan);
			return Load(approvalCycle);
		}

		/// <summary>
		/// Fills the specified base object.
		/// </summary>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.ApprovalCycleBase approvalCycle)
		{
			// Reuses the identifier-based Load on an object the caller already holds, and discards
			// the returned reference because Load fills the same instance. LoadFromReader casts to
			// ApprovalCycle, so an ApprovalCycleBase that is not an ApprovalCycle at run time
			// fails with InvalidCastException.
			Load(approvalCycle);
		}

		/// <summary>
		/// Inserts the ApprovalCycle.
		/// </summary>
		internal virtual void Insert(Fenvolia.cSupport.Entities.ApprovalCycle approvalCycle)
		{
			// Starts with the retry flag set. A deadlock on the first attempt gets exactly one
			// more attempt, and that second attempt runs with false, so any SqlException from it
			// is rethrown.
			Insert(approvalCycle, true);
		}

		/// <summary>
		/// Inserts the ApprovalCycle.
		/// </summary>
		/// <remarks>This will retry the insert once if the Sql command is chosen as a deadlock victim.</remarks>
		private void Insert(Fenvolia.cSupport.Entities.ApprovalCycle approvalCycle, bool reTryOnSqlException)
		{
			// Validation here passes false as the third argument, as GetDuplicateEntity does,
			// whereas Update and Load use the two-argument form. The load span is then required
			// because only the fields it marks Dirty are written.
			ValidateEntity(approvalCycle, "approvalCycle", false);
			ValidateLoadSpan(approvalCycle.LoadSpan, "approvalCycle.LoadSpan");

			// Stays 0 unless the output parameter is read back after a successful execute; the
			// retry path returns early, so this zero is never handed to SetIdentifier.
			int identifier = 0;

			try
			{
				// The column list and a separate VALUES builder grow in step, one bracketed column
				// and one matching placeholder per dirty field. Both lists therefore keep the same
				// length and order.
				StringBuilder insertStatement = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);

				// With a dirty span the text takes the column-list form. For example, with only
				// Name and IsAdHoc dirty it becomes INSERT INTO APPROVAL_CYCLES
				// ([NAME],[IS_AD_HOC]) VALUES (@Name,@IsAdHoc). Every column not listed gets its
				// database default.
				if (approvalCycle.LoadSpan.IsDirty)
				{
					insertStatement.Append(" (");
					StringBuilder valuesStatement = new StringBuilder(" VALUES (");

					// String fields are tested for null, and a null reference is sent as
					// DBNull.Value so the column stores SQL NULL. Each column name is bracketed
					// and followed by a comma, which is trimmed after the last field.
					if (approvalCycle.LoadSpan.Name.State == LoadSpanState.Dirty)
					{
						if (approvalCycle.Name == null)
						{
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, approvalCycle.Name);
						}

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Name);
						valuesStatement.Append("@Name,");
					}
					if (approvalCycle.LoadSpan.Description.State == LoadSpanState.Dirty)
					{
						if (approvalCycle.Description == null)
						{
							DataAccessService.AddParameter("@Description", DataDefinitionsBase.DescriptionColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Description", DataDefinitionsBase.DescriptionColumn, approvalCycle.Description);
						}

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Description);
						valuesStatement.Append("@Description,");
					}
					// Boolean and integer fields are value types and cannot be null, so they are
					// passed directly with no DBNull branch; the same holds for the numeric fields
					// that follow.
					if (approvalCycle.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, approvalCycle.PendingDeletion);

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.PendingDeletion);
						valuesStatement.Append("@PendingDeletion,");
					}
					if (approvalCycle.LoadSpan.NumberOfVerdictsToApprove.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@NumberOfVerdictsToApprove", DataDefinitionsBase.NumberOfVerdictsToApproveColumn, approvalCycle.NumberOfVerdictsToApprove);

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.NumberOfVerdictsToApprove);
						valuesStatement.Append("@NumberOfVerdictsToApprove,");
					}
					if (approvalCycle.LoadSpan.NumberOfVerdictsToDecline.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@NumberOfVerdictsToDecline", DataDefinitionsBase.NumberOfVerdictsToDeclineColumn, approvalCycle.NumberOfVerdictsToDecline);

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.NumberOfVerdictsToDecline);
						valuesStatement.Append("@NumberOfVerdictsToDecline,");
					}
					if (approvalCycle.LoadSpan.IsAdHoc.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@IsAdHoc", DataDefinitionsBase.IsAdHocColumn, approvalCycle.IsAdHoc);

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.IsAdHoc);
						valuesStatement.Append("@IsAdHoc,");
					}
					if (approvalCycle.LoadSpan.RemindersEnabled.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@RemindersEnabled", DataDefinitionsBase.RemindersEnabledColumn, approvalCycle.RemindersEnabled);

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.RemindersEnabled);
						valuesStatement.Append("@RemindersEnabled,");
					}
					if (approvalCycle.LoadSpan.MaxNumberOfReminders.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@MaxNumberOfReminders", DataDefinitionsBase.MaxNumberOfRemindersColumn, approvalCycle.MaxNumberOfReminders);

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.MaxNumberOfReminders);
						valuesStatement.Append("@MaxNumberOfReminders,");
					}
					if (approvalCycle.LoadSpan.SendRemindersThreshold.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SendRemindersThreshold", DataDefinitionsBase.SendRemindersThresholdColumn, approvalCycle.SendRemindersThreshold);

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.SendRemindersThreshold);
						valuesStatement.Append("@SendRemindersThreshold,");
					}
					// Enum properties are cast to int so the value matches the Int32 metadata in
					// NotificationOrderTypeColumn. Every WhoToNotify field below uses the same
					// cast with its own Int32 column.
					if (approvalCycle.LoadSpan.NotificationOrderType.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@NotificationOrderType", DataDefinitionsBase.NotificationOrderTypeColumn, (int)approvalCycle.NotificationOrderType);

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.NotificationOrderType);
						valuesStatement.Append("@NotificationOrderType,");
					}
					if (approvalCycle.LoadSpan.WhoToNotifyOnInitiated.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@WhoToNotifyOnInitiated", DataDefinitionsBase.WhoToNotifyOnInitiatedColumn, (int)approvalCycle.WhoToNotifyOnInitiated);

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnInitiated);
						valuesStatement.Append("@WhoToNotifyOnInitiated,");
					}
					if (approvalCycle.LoadSpan.WhoToNotifyOnRequest.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@WhoToNotifyOnRequest", DataDefinitionsBase.WhoToNotifyOnRequestColumn, (int)approvalCycle.WhoToNotifyOnRequest);

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnRequest);
						valuesStatement.Append("@WhoToNotifyOnRequest,");
					}
					if (approvalCycle.LoadSpan.WhoToNotifyOnRequestApproved.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@WhoToNotifyOnRequestApproved", DataDefinitionsBase.WhoToNotifyOnRequestApprovedColumn, (int)approvalCycle.WhoToNotifyOnRequestApproved);

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnRequestApproved);
						valuesStatement.Append("@WhoToNotifyOnRequestApproved,");
					}
					if (approvalCycle.LoadSpan.WhoToNotifyOnRequestDeclined.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@WhoToNotifyOnRequestDeclined", DataDefinitionsBase.WhoToNotifyOnRequestDeclinedColumn, (int)approvalCycle.WhoToNotifyOnRequestDeclined);

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnRequestDeclined);
						valuesStatement.Append("@WhoToNotifyOnRequestDeclined,");
					}
					if (approvalCycle.LoadSpan.WhoToNotifyOnFinalApproval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@WhoToNotifyOnFinalApproval", DataDefinitionsBase.WhoToNotifyOnFinalApprovalColumn, (int)approvalCycle.WhoToNotifyOnFinalApproval);

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnFinalApproval);
						valuesStatement.Append("@WhoToNotifyOnFinalApproval,");
					}
					if (approvalCycle.LoadSpan.WhoToNotifyOnFinalDecline.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@WhoToNotifyOnFinalDecline", DataDefinitionsBase.WhoToNotifyOnFinalDeclineColumn, (int)approvalCycle.WhoToNotifyOnFinalDecline);

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnFinalDecline);
						valuesStatement.Append("@WhoToNotifyOnFinalDecline,");
					}
					if (approvalCycle.LoadSpan.WhoToNotifyOnCommentAdded.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@WhoToNotifyOnCommentAdded", DataDefinitionsBase.WhoToNotifyOnCommentAddedColumn, (int)approvalCycle.WhoToNotifyOnCommentAdded);

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnCommentAdded);
						valuesStatement.Append("@WhoToNotifyOnCommentAdded,");
					}
					if (approvalCycle.LoadSpan.WhoToNotifyOnCanceled.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@WhoToNotifyOnCanceled", DataDefinitionsBase.WhoToNotifyOnCanceledColumn, (int)approvalCycle.WhoToNotifyOnCanceled);

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnCanceled);
						valuesStatement.Append("@WhoToNotifyOnCanceled,");
					}
					// Related statuses are stored by identifier only. A null status, or one
					// reporting IsNew, is written as NULL; otherwise its Identifier is written.
					// The change and purchase statuses below repeat this pattern with their own
					// columns.
					if (approvalCycle.LoadSpan.InitialStatus.State == LoadSpanState.Dirty)
					{
						if (approvalCycle.InitialStatus == null
							|| approvalCycle.InitialStatus.IsNew)
						{
							DataAccessService.AddParameter("@InitialStatusIdentifier", DataDefinitionsBase.InitialStatusIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@InitialStatusIdentifier", DataDefinitionsBase.InitialStatusIdentifierColumn, approvalCycle.InitialStatus.Identifier);
						}

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.InitialStatusIdentifier);
						valuesStatement.Append("@InitialStatusIdentifier,");
					}
					if (approvalCycle.LoadSpan.FinalApprovalStatus.State == LoadSpanState.Dirty)
					{
						if (approvalCycle.FinalApprovalStatus == null
							|| approvalCycle.FinalApprovalStatus.IsNew)
						{
							DataAccessService.AddParameter("@FinalApprovalStatusIdentifier", DataDefinitionsBase.FinalApprovalStatusIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@FinalApprovalStatusIdentifier", DataDefinitionsBase.FinalApprovalStatusIdentifierColumn, approvalCycle.FinalApprovalStatus.Identifier);
						}

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.FinalApprovalStatusIdentifier);
						valuesStatement.Append("@FinalApprovalStatusIdentifier,");
					}
					if (approvalCycle.LoadSpan.FinalDeclineStatus.State == LoadSpanState.Dirty)
					{
						if (approvalCycle.FinalDeclineStatus == null
							|| approvalCycle.FinalDeclineStatus.IsNew)
						{
							DataAccessService.AddParameter("@FinalDeclineStatusIdentifier", DataDefinitionsBase.FinalDeclineStatusIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@FinalDeclineStatusIdentifier", DataDefinitionsBase.FinalDeclineStatusIdentifierColumn, approvalCycle.FinalDeclineStatus.Identifier);
						}

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.FinalDeclineStatusIdentifier);
						valuesStatement.Append("@FinalDeclineStatusIdentifier,");
					}
					if (approvalCycle.LoadSpan.CanceledStatus.State == LoadSpanState.Dirty)
					{
						if (approvalCycle.CanceledStatus == null
							|| approvalCycle.CanceledStatus.IsNew)
						{
							DataAccessService.AddParameter("@CanceledStatusIdentifier", DataDefinitionsBase.CanceledStatusIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CanceledStatusIdentifier", DataDefinitionsBase.CanceledStatusIdentifierColumn, approvalCycle.CanceledStatus.Identifier);
						}

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CanceledStatusIdentifier);
						valuesStatement.Append("@CanceledStatusIdentifier,");
					}
					if (approvalCycle.LoadSpan.InitialChangeStatus.State == LoadSpanState.Dirty)
					{
						if (approvalCycle.InitialChangeStatus == null
							|| approvalCycle.InitialChangeStatus.IsNew)
						{
							DataAccessService.AddParameter("@InitialChangeStatusIdentifier", DataDefinitionsBase.InitialChangeStatusIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@InitialChangeStatusIdentifier", DataDefinitionsBase.InitialChangeStatusIdentifierColumn, approvalCycle.InitialChangeStatus.Identifier);
						}

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.InitialChangeStatusIdentifier);
						valuesStatement.Append("@InitialChangeStatusIdentifier,");
					}
					if (approvalCycle.LoadSpan.FinalApprovalChangeStatus.State == LoadSpanState.Dirty)
					{
						if (approvalCycle.FinalApprovalChangeStatus == null
							|| approvalCycle.FinalApprovalChangeStatus.IsNew)
						{
							DataAccessService.AddParameter("@FinalApprovalChangeStatusIdentifier", DataDefinitionsBase.FinalApprovalChangeStatusIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@FinalApprovalChangeStatusIdentifier", DataDefinitionsBase.FinalApprovalChangeStatusIdentifierColumn, approvalCycle.FinalApprovalChangeStatus.Identifier);
						}

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.FinalApprovalChangeStatusIdentifier);
						valuesStatement.Append("@FinalApprovalChangeStatusIdentifier,");
					}
					if (approvalCycle.LoadSpan.FinalDeclineChangeStatus.State == LoadSpanState.Dirty)
					{
						if (approvalCycle.FinalDeclineChangeStatus == null
							|| approvalCycle.FinalDeclineChangeStatus.IsNew)
						{
							DataAccessService.AddParameter("@FinalDeclineChangeStatusIdentifier", DataDefinitionsBase.FinalDeclineChangeStatusIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@FinalDeclineChangeStatusIdentifier", DataDefinitionsBase.FinalDeclineChangeStatusIdentifierColumn, approvalCycle.FinalDeclineChangeStatus.Identifier);
						}

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.FinalDeclineChangeStatusIdentifier);
						valuesStatement.Append("@FinalDeclineChangeStatusIdentifier,");
					}
					if (approvalCycle.LoadSpan.CanceledChangeStatus.State == LoadSpanState.Dirty)
					{
						if (approvalCycle.CanceledChangeStatus == null
							|| approvalCycle.CanceledChangeStatus.IsNew)
						{
							DataAccessService.AddParameter("@CanceledChangeStatusIdentifier", DataDefinitionsBase.CanceledChangeStatusIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CanceledChangeStatusIdentifier", DataDefinitionsBase.CanceledChangeStatusIdentifierColumn, approvalCycle.CanceledChangeStatus.Identifier);
						}

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CanceledChangeStatusIdentifier);
						valuesStatement.Append("@CanceledChangeStatusIdentifier,");
					}
					if (approvalCycle.LoadSpan.InitialPurchaseStatus.State == LoadSpanState.Dirty)
					{
						if (approvalCycle.InitialPurchaseStatus == null
							|| approvalCycle.InitialPurchaseStatus.IsNew)
						{
							DataAccessService.AddParameter("@InitialPurchaseStatusIdentifier", DataDefinitionsBase.InitialPurchaseStatusIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@InitialPurchaseStatusIdentifier", DataDefinitionsBase.InitialPurchaseStatusIdentifierColumn, approvalCycle.InitialPurchaseStatus.Identifier);
						}

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.InitialPurchaseStatusIdentifier);
						valuesStatement.Append("@InitialPurchaseStatusIdentifier,");
					}
					if (approvalCycle.LoadSpan.FinalApprovalPurchaseStatus.State == LoadSpanState.Dirty)
					{
						if (approvalCycle.FinalApprovalPurchaseStatus == null
							|| approvalCycle.FinalApprovalPurchaseStatus.IsNew)
						{
							DataAccessService.AddParameter("@FinalApprovalPurchaseStatusIdentifier", DataDefinitionsBase.FinalApprovalPurchaseStatusIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@FinalApprovalPurchaseStatusIdentifier", DataDefinitionsBase.FinalApprovalPurchaseStatusIdentifierColumn, approvalCycle.FinalApprovalPurchaseStatus.Identifier);
						}

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.FinalApprovalPurchaseStatusIdentifier);
						valuesStatement.Append("@FinalApprovalPurchaseStatusIdentifier,");
					}
					if (approvalCycle.LoadSpan.FinalDeclinePurchaseStatus.State == LoadSpanState.Dirty)
					{
						if (approvalCycle.FinalDeclinePurchaseStatus == null
							|| approvalCycle.FinalDeclinePurchaseStatus.IsNew)
						{
							DataAccessService.AddParameter("@FinalDeclinePurchaseStatusIdentifier", DataDefinitionsBase.FinalDeclinePurchaseStatusIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@FinalDeclinePurchaseStatusIdentifier", DataDefinitionsBase.FinalDeclinePurchaseStatusIdentifierColumn, approvalCycle.FinalDeclinePurchaseStatus.Identifier);
						}

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.FinalDeclinePurchaseStatusIdentifier);
						valuesStatement.Append("@FinalDeclinePurchaseStatusIdentifier,");
					}
					if (approvalCycle.LoadSpan.CanceledPurchaseStatus.State == LoadSpanState.Dirty)
					{
						if (approvalCycle.CanceledPurchaseStatus == null
							|| approvalCycle.CanceledPurchaseStatus.IsNew)
						{
							DataAccessService.AddParameter("@CanceledPurchaseStatusIdentifier", DataDefinitionsBase.CanceledPurchaseStatusIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CanceledPurchaseStatusIdentifier", DataDefinitionsBase.CanceledPurchaseStatusIdentifierColumn, approvalCycle.CanceledPurchaseStatus.Identifier);
						}

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CanceledPurchaseStatusIdentifier);
						valuesStatement.Append("@CanceledPurchaseStatusIdentifier,");
					}
					
					// Drops the trailing comma left by the last field in both builders. For
					// example, " ([NAME],[IS_AD_HOC]," becomes " ([NAME],[IS_AD_HOC]" before the
					// closing parenthesis is added.
					insertStatement.Remove(insertStatement.Length - 1, 1);
					valuesStatement.Remove(valuesStatement.Length - 1, 1);

					valuesStatement.Append(")");
					insertStatement.Append(")");
					// The VALUES part is appended only after both lists are closed. This gives one
					// string of the form INSERT INTO table (columns) VALUES (placeholders).
					insertStatement.Append(valuesStatement.ToString());
				}
				else
				{
					// With no dirty field, the row is built entirely from column defaults. The
					// DEFAULT VALUES form needs no column list and no value parameters.
					insertStatement.Append(" DEFAULT VALUES");
				}

				// An Int32 output parameter is queued, and the batch ends with SET @identifier =
				// SCOPE_IDENTITY(). In SQL Server that returns the identity value generated in the
				// same scope, so the new row's ID comes back without a second query.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");
				// Every parameter queued above travels with this single text command; the output
				// value can be read only after it completes.
				DataAccessService.Execute(CommandType.Text, insertStatement.ToString());

				// Copies the output value into the local; the entity itself is updated only after
				// the finally block has cleared the parameters.
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException err)
			{
				// Error number 1205 is SQL Server's deadlock-victim error. Any other SqlException,
				// or a 1205 on the call that is already the retry, goes to the rethrow.
				if (reTryOnSqlException && err.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(err)), LogEntryLevel.Warning);
					// Parameters are cleared before the retry because the recursive call adds
					// every one of them again under the same names.
					DataAccessService.ClearParameters();

					// The retry passes reTryOnSqlException false, so at most two attempts are
					// made, and it sets the identifier itself. The return that follows skips the
					// outer SetIdentifier, which would otherwise overwrite that value with this
					// call's local 0.
					Insert(approvalCycle, false);
					return;
				}
				else
				{
					// A bare throw keeps the original stack trace of the SqlException for the
					// caller.
					throw;
				}
			}
			finally
			{
				// Runs on success, on rethrow and after a retry. No parameter from this insert
				// stays queued on the shared DataAccessService for the next command.
				DataAccessService.ClearParameters();
			}

			// Reached only when this attempt's execute succeeded. The entity receives the
			// database-generated identifier read from the SCOPE_IDENTITY output parameter.
			approvalCycle.SetIdentifier(identifier);
		}

		/// <summary>
		/// Updates the ApprovalCycle.
		/// </summary>
		internal virtual void Update(Fenvolia.cSupport.Entities.ApprovalCycle approvalCycle)
		{
			// Uses the same single-retry arrangement as Insert: the public call passes true, and
			// the recursive retry passes false.
			Update(approvalCycle, true);
		}

		/// <summary>
		/// Updates the ApprovalCycle.
		/// </summary>
		/// <remarks>This will retry the update once if the Sql command is chosen as a deadlock victim.</remarks>
		private void Update(Fenvolia.cSupport.Entities.ApprovalCycle approvalCycle, bool reTryOnSqlException)
		{
			// The entity is validated with the default two-argument form. The load span must be
			// valid because its per-field Dirty states decide which columns appear in the SET
			// list.
			ValidateEntity(approvalCycle, "approvalCycle");
			ValidateLoadSpan(approvalCycle.LoadSpan, "approvalCycle.LoadSpan");

			// When the span reports IsBaseDirty as false, the method returns before building any
			// SQL or queuing any parameter, so saving such an entity makes no database call.
			if (!approvalCycle.LoadSpan.IsBaseDirty)
			{
				return;
			}

			// Each attempt, including the retry, starts a fresh builder with "UPDATE
			// APPROVAL_CYCLES SET ". One "[COLUMN] = @Param," fragment is then appended per dirty
			// field.
			StringBuilder updateStatement = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");

			try
			{
				// Name is sent with NameColumn metadata, an AnsiString of size 50, and appends
				// "[NAME] = @Name,". Description follows the same way with size 255.
				if (approvalCycle.LoadSpan.Name.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, approvalCycle.Name);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Name, " = @Name,");
				}
				if (approvalCycle.LoadSpan.Description.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Description", DataDefinitionsBase.DescriptionColumn, approvalCycle.Description);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Description, " = @Description,");
				}
				if (approvalCycle.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, approvalCycle.PendingDeletion);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.PendingDeletion, " = @PendingDeletion,");
				}
				if (approvalCycle.LoadSpan.NumberOfVerdictsToApprove.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@NumberOfVerdictsToApprove", DataDefinitionsBase.NumberOfVerdictsToApproveColumn, approvalCycle.NumberOfVerdictsToApprove);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.NumberOfVerdictsToApprove, " = @NumberOfVerdictsToApprove,");
				}
				if (approvalCycle.LoadSpan.NumberOfVerdictsToDecline.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@NumberOfVerdictsToDecline", DataDefinitionsBase.NumberOfVerdictsToDeclineColumn, approvalCycle.NumberOfVerdictsToDecline);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.NumberOfVerdictsToDecline, " = @NumberOfVerdictsToDecline,");
				}
				if (approvalCycle.LoadSpan.IsAdHoc.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@IsAdHoc", DataDefinitionsBase.IsAdHocColumn, approvalCycle.IsAdHoc);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.IsAdHoc, " = @IsAdHoc,");
				}
				if (approvalCycle.LoadSpan.RemindersEnabled.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@RemindersEnabled", DataDefinitionsBase.RemindersEnabledColumn, approvalCycle.RemindersEnabled);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.RemindersEnabled, " = @RemindersEnabled,");
				}
				if (approvalCycle.LoadSpan.MaxNumberOfReminders.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@MaxNumberOfReminders", DataDefinitionsBase.MaxNumberOfRemindersColumn, approvalCycle.MaxNumberOfReminders);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.MaxNumberOfReminders, " = @MaxNumberOfReminders,");
				}
				if (approvalCycle.LoadSpan.SendRemindersThreshold.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SendRemindersThreshold", DataDefinitionsBase.SendRemindersThresholdColumn, approvalCycle.SendRemindersThreshold);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.SendRemindersThreshold, " = @SendRemindersThreshold,");
				}
				// Enum values are cast to int to match the Int32 column metadata. The WhoToNotify
				// fields below follow the same pattern with their own columns.
				if (approvalCycle.LoadSpan.NotificationOrderType.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@NotificationOrderType", DataDefinitionsBase.NotificationOrderTypeColumn, (int)approvalCycle.NotificationOrderType);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.NotificationOrderType, " = @NotificationOrderType,");
				}
				if (approvalCycle.LoadSpan.WhoToNotifyOnInitiated.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnInitiated", DataDefinitionsBase.WhoToNotifyOnInitiatedColumn, (int)approvalCycle.WhoToNotifyOnInitiated);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnInitiated, " = @WhoToNotifyOnInitiated,");
				}
				if (approvalCycle.LoadSpan.WhoToNotifyOnRequest.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnRequest", DataDefinitionsBase.WhoToNotifyOnRequestColumn, (int)approvalCycle.WhoToNotifyOnRequest);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnRequest, " = @WhoToNotifyOnRequest,");
				}
				if (approvalCycle.LoadSpan.WhoToNotifyOnRequestApproved.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnRequestApproved", DataDefinitionsBase.WhoToNotifyOnRequestApprovedColumn, (int)approvalCycle.WhoToNotifyOnRequestApproved);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnRequestApproved, " = @WhoToNotifyOnRequestApproved,");
				}
				if (approvalCycle.LoadSpan.WhoToNotifyOnRequestDeclined.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnRequestDeclined", DataDefinitionsBase.WhoToNotifyOnRequestDeclinedColumn, (int)approvalCycle.WhoToNotifyOnRequestDeclined);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnRequestDeclined, " = @WhoToNotifyOnRequestDeclined,");
				}
				if (approvalCycle.LoadSpan.WhoToNotifyOnFinalApproval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnFinalApproval", DataDefinitionsBase.WhoToNotifyOnFinalApprovalColumn, (int)approvalCycle.WhoToNotifyOnFinalApproval);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnFinalApproval, " = @WhoToNotifyOnFinalApproval,");
				}
				if (approvalCycle.LoadSpan.WhoToNotifyOnFinalDecline.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnFinalDecline", DataDefinitionsBase.WhoToNotifyOnFinalDeclineColumn, (int)approvalCycle.WhoToNotifyOnFinalDecline);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnFinalDecline, " = @WhoToNotifyOnFinalDecline,");
				}
				if (approvalCycle.LoadSpan.WhoToNotifyOnCommentAdded.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnCommentAdded", DataDefinitionsBase.WhoToNotifyOnCommentAddedColumn, (int)approvalCycle.WhoToNotifyOnCommentAdded);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnCommentAdded, " = @WhoToNotifyOnCommentAdded,");
				}
				if (approvalCycle.LoadSpan.WhoToNotifyOnCanceled.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnCanceled", DataDefinitionsBase.WhoToNotifyOnCanceledColumn, (int)approvalCycle.WhoToNotifyOnCanceled);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnCanceled, " = @WhoToNotifyOnCanceled,");
				}
				// A related status reporting IsNew is written as NULL, otherwise its Identifier.
				// The change and purchase statuses below repeat this with their own identifier
				// columns.
				if (approvalCycle.LoadSpan.InitialStatus.State == LoadSpanState.Dirty)
				{
					if (approvalCycle.InitialStatus.IsNew)
					{
						DataAccessService.AddParameter("@InitialStatusIdentifier", DataDefinitionsBase.InitialStatusIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@InitialStatusIdentifier", DataDefinitionsBase.InitialStatusIdentifierColumn, approvalCycle.InitialStatus.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.InitialStatusIdentifier, " = @InitialStatusIdentifier,");
				}
				if (approvalCycle.LoadSpan.FinalApprovalStatus.State == LoadSpanState.Dirty)
				{
					if (approvalCycle.FinalApprovalStatus.IsNew)
					{
						DataAccessService.AddParameter("@FinalApprovalStatusIdentifier", DataDefinitionsBase.FinalApprovalStatusIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@FinalApprovalStatusIdentifier", DataDefinitionsBase.FinalApprovalStatusIdentifierColumn, approvalCycle.FinalApprovalStatus.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FinalApprovalStatusIdentifier, " = @FinalApprovalStatusIdentifier,");
				}
				if (approvalCycle.LoadSpan.FinalDeclineStatus.State == LoadSpanState.Dirty)
				{
					if (approvalCycle.FinalDeclineStatus.IsNew)
					{
						DataAccessService.AddParameter("@FinalDeclineStatusIdentifier", DataDefinitionsBase.FinalDeclineStatusIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@FinalDeclineStatusIdentifier", DataDefinitionsBase.FinalDeclineStatusIdentifierColumn, approvalCycle.FinalDeclineStatus.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FinalDeclineStatusIdentifier, " = @FinalDeclineStatusIdentifier,");
				}
				if (approvalCycle.LoadSpan.CanceledStatus.State == LoadSpanState.Dirty)
				{
					if (approvalCycle.CanceledStatus.IsNew)
					{
						DataAccessService.AddParameter("@CanceledStatusIdentifier", DataDefinitionsBase.CanceledStatusIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CanceledStatusIdentifier", DataDefinitionsBase.CanceledStatusIdentifierColumn, approvalCycle.CanceledStatus.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CanceledStatusIdentifier, " = @CanceledStatusIdentifier,");
				}
				if (approvalCycle.LoadSpan.InitialChangeStatus.State == LoadSpanState.Dirty)
				{
					if (approvalCycle.InitialChangeStatus.IsNew)
					{
						DataAccessService.AddParameter("@InitialChangeStatusIdentifier", DataDefinitionsBase.InitialChangeStatusIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@InitialChangeStatusIdentifier", DataDefinitionsBase.InitialChangeStatusIdentifierColumn, approvalCycle.InitialChangeStatus.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.InitialChangeStatusIdentifier, " = @InitialChangeStatusIdentifier,");
				}
				if (approvalCycle.LoadSpan.FinalApprovalChangeStatus.State == LoadSpanState.Dirty)
				{
					if (approvalCycle.FinalApprovalChangeStatus.IsNew)
					{
						DataAccessService.AddParameter("@FinalApprovalChangeStatusIdentifier", DataDefinitionsBase.FinalApprovalChangeStatusIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@FinalApprovalChangeStatusIdentifier", DataDefinitionsBase.FinalApprovalChangeStatusIdentifierColumn, approvalCycle.FinalApprovalChangeStatus.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FinalApprovalChangeStatusIdentifier, " = @FinalApprovalChangeStatusIdentifier,");
				}
				if (approvalCycle.LoadSpan.FinalDeclineChangeStatus.State == LoadSpanState.Dirty)
				{
					if (approvalCycle.FinalDeclineChangeStatus.IsNew)
					{
						DataAccessService.AddParameter("@FinalDeclineChangeStatusIdentifier", DataDefinitionsBase.FinalDeclineChangeStatusIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@FinalDeclineChangeStatusIdentifier", DataDefinitionsBase.FinalDeclineChangeStatusIdentifierColumn, approvalCycle.FinalDeclineChangeStatus.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FinalDeclineChangeStatusIdentifier, " = @FinalDeclineChangeStatusIdentifier,");
				}
				if (approvalCycle.LoadSpan.CanceledChangeStatus.State == LoadSpanState.Dirty)
				{
					if (approvalCycle.CanceledChangeStatus.IsNew)
					{
						DataAccessService.AddParameter("@CanceledChangeStatusIdentifier", DataDefinitionsBase.CanceledChangeStatusIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CanceledChangeStatusIdentifier", DataDefinitionsBase.CanceledChangeStatusIdentifierColumn, approvalCycle.CanceledChangeStatus.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CanceledChangeStatusIdentifier, " = @CanceledChangeStatusIdentifier,");
				}
				if (approvalCycle.LoadSpan.InitialPurchaseStatus.State == LoadSpanState.Dirty)
				{
					if (approvalCycle.InitialPurchaseStatus.IsNew)
					{
						DataAccessService.AddParameter("@InitialPurchaseStatusIdentifier", DataDefinitionsBase.InitialPurchaseStatusIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@InitialPurchaseStatusIdentifier", DataDefinitionsBase.InitialPurchaseStatusIdentifierColumn, approvalCycle.InitialPurchaseStatus.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.InitialPurchaseStatusIdentifier, " = @InitialPurchaseStatusIdentifier,");
				}
				if (approvalCycle.LoadSpan.FinalApprovalPurchaseStatus.State == LoadSpanState.Dirty)
				{
					if (approvalCycle.FinalApprovalPurchaseStatus.IsNew)
					{
						DataAccessService.AddParameter("@FinalApprovalPurchaseStatusIdentifier", DataDefinitionsBase.FinalApprovalPurchaseStatusIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@FinalApprovalPurchaseStatusIdentifier", DataDefinitionsBase.FinalApprovalPurchaseStatusIdentifierColumn, approvalCycle.FinalApprovalPurchaseStatus.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FinalApprovalPurchaseStatusIdentifier, " = @FinalApprovalPurchaseStatusIdentifier,");
				}
				if (approvalCycle.LoadSpan.FinalDeclinePurchaseStatus.State == LoadSpanState.Dirty)
				{
					if (approvalCycle.FinalDeclinePurchaseStatus.IsNew)
					{
						DataAccessService.AddParameter("@FinalDeclinePurchaseStatusIdentifier", DataDefinitionsBase.FinalDeclinePurchaseStatusIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@FinalDeclinePurchaseStatusIdentifier", DataDefinitionsBase.FinalDeclinePurchaseStatusIdentifierColumn, approvalCycle.FinalDeclinePurchaseStatus.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FinalDeclinePurchaseStatusIdentifier, " = @FinalDeclinePurchaseStatusIdentifier,");
				}
				if (approvalCycle.LoadSpan.CanceledPurchaseStatus.State == LoadSpanState.Dirty)
				{
					if (approvalCycle.CanceledPurchaseStatus.IsNew)
					{
						DataAccessService.AddParameter("@CanceledPurchaseStatusIdentifier", DataDefinitionsBase.CanceledPurchaseStatusIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CanceledPurchaseStatusIdentifier", DataDefinitionsBase.CanceledPurchaseStatusIdentifierColumn, approvalCycle.CanceledPurchaseStatus.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CanceledPurchaseStatusIdentifier, " = @CanceledPurchaseStatusIdentifier,");
				}

				// For example, with Name and MaxNumberOfReminders dirty the text is "UPDATE
				// APPROVAL_CYCLES SET [NAME] = @Name,[MAX_NUMBER_OF_REMINDERS] =
				// @MaxNumberOfReminders,". The character removed is that final comma.
				updateStatement.Remove(updateStatement.Length - 1, 1); //remove last comma

				// The WHERE clause limits the update to rows whose ID equals the entity's
				// Identifier, which is supplied as the @identifier parameter queued on the next
				// line.
				updateStatement.Append(" WHERE " + DataDefinitionsBase.Identifier + " = @identifier");
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, approvalCycle.Identifier);
				// Runs as one text command carrying every SET parameter plus @identifier.
				DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
			}
			catch (SqlException err)
			{
				// Follows the same rule as Insert: only error 1205 on the first attempt is
				// retried, and every other SqlException is rethrown unchanged.
				if (reTryOnSqlException && err.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(err)), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();

					// No return is needed after the retry because nothing follows the try
					// statement. The finally clears parameters once more after the inner call has
					// cleared its own.
					Update(approvalCycle, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Clears the SET and WHERE parameters on every outcome so they cannot leak into
				// the next command issued through DataAccessService.
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads the the data into the ApprovalCycle.
		/// </summary>
		protected Fenvolia.cSupport.Entities.ApprovalCycle Load(Fenvolia.cSupport.Entities.Generated.ApprovalCycleBase approvalCycle)
		{
			// Loads one entity by its own Identifier. It reuses the query-based overload with a
			// custom condition bound to the @identifier parameter.
			ValidateEntity(approvalCycle, "approvalCycle");

			EntityQuery entityQuery = new EntityQuery();
			// The condition is table-qualified, here APPROVAL_CYCLES.ID = @identifier, in the same
			// way that joined status tables are referenced by alias.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				// Queued before the select runs. The private Load's retry path calls no
				// ClearParameters, so this parameter is left in place for a second attempt. The
				// finally below clears it on every exit.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, approvalCycle.Identifier);

				return Load(approvalCycle, entityQuery);
			}
			finally
			{
				// Runs after a successful load, after EntryNotFoundException and after a rethrown
				// SqlException alike.
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads the the data into the ApprovalCycle based on the specified query.
		/// </summary>
		protected Fenvolia.cSupport.Entities.ApprovalCycle Load(Fenvolia.cSupport.Entities.Generated.ApprovalCycleBase approvalCycle, EntityQuery entityQuery)
		{
			// Entry point for callers that supply their own EntityQuery; it starts the
			// single-retry chain with the flag set to true.
			return Load(approvalCycle, entityQuery, true);
		}

		/// <summary>
		/// Loads the the data into the ApprovalCycle.
		/// </summary>
		/// <remarks>This will retry the select once if the Sql command is chosen as a deadlock victim.</remarks>
		private Fenvolia.cSupport.Entities.ApprovalCycle Load(Fenvolia.cSupport.Entities.Generated.ApprovalCycleBase approvalCycle, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			// Only the entity is validated here; its LoadSpan is checked later inside GetReader.
			ValidateEntity(approvalCycle, "approvalCycle");
			
			IDataReader reader = null;

			try
			{
				// This path goes through the two-argument GetReader, so the select always uses its
				// fixed timeout of 30 and never entityQuery.SqlTimeout.
				reader = GetReader(approvalCycle.LoadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// Only the first row is read. The cast requires the object passed in to be an
					// ApprovalCycle at run time; it is filled in place and returned.
					return LoadFromReader((Fenvolia.cSupport.Entities.ApprovalCycle)approvalCycle, reader);
				}

				// Reached when the reader is null or has no row. The exception carries the
				// Identifier in AdditionalInformation. It is not a SqlException, so it bypasses
				// the retry catch and leaves through the finally, which closes the reader.
				EntryNotFoundException err = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				err.AdditionalInformation.Add("Identifier", approvalCycle.Identifier.ToString());
				throw err;
			}
			catch (SqlException err)
			{
				// Only error 1205 on the first attempt retries. The reader from the failed attempt
				// is closed before the recursive call opens a new one.
				if (reTryOnSqlException && err.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(err)), LogEntryLevel.Warning);
					if (reader != null)
					{
						reader.Close();
					}

					// Second and last attempt: passing false makes any further SqlException
					// propagate to the caller.
					return Load(approvalCycle, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Closes the reader on every exit, including after LoadFromReader has returned its
				// entity, so no reader opened by this method stays open.
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Loads the the data into the ApprovalCycle based on the specified query.
		/// </summary>
		protected Fenvolia.cSupport.Entities.ApprovalCycle Load(Fenvolia.cSupport.Entities.LoadSpans.ApprovalCycleLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Loads the first entity matching an arbitrary query without needing an existing
			// instance; the entity is created from the row's own ID.
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Loads the the data into the ApprovalCycle.
		/// </summary>
		/// <remarks>This will retry the select once if the Sql command is chosen as a deadlock victim.</remarks>
		private Fenvolia.cSupport.Entities.ApprovalCycle Load(Fenvolia.cSupport.Entities.LoadSpans.ApprovalCycleLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// The ID column is always the first selected column, so the new entity can be
					// built from the row before its other fields are filled. 0 is passed as the
					// fallback value for the ID.
					return LoadFromReader(new Fenvolia.cSupport.Entities.ApprovalCycle(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}
				// Unlike the entity-based overload, an empty result yields null rather than
				// EntryNotFoundException, so callers of this overload must check for null.
				return null;
			}
			catch (SqlException err)
			{
				if (reTryOnSqlException && err.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(err)), LogEntryLevel.Warning);
					if (reader != null)
					{
						reader.Close();
					}

					// Retried with the flag off; the same span and query are reused unchanged for
					// the second select.
					return Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Gets an ApprovalCycleCollection based on the specified query.
		/// </summary>
		/// <param name="loadSpan">Specifies which data to include when loading the collection.</param>
		protected virtual Fenvolia.cSupport.Entities.Collections.ApprovalCycleCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ApprovalCycleLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// A supplied query's SqlTimeout is used. With a null query the timeout falls back to
			// 30, and GetSelectStatement then adds no WHERE clause, so every row of the table is
			// loaded.
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}

			return LoadCollection(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Gets an ApprovalCycleCollection based on the specified query.
		/// </summary>
		/// <param name="loadSpan">Specifies which data to include when loading the collection.</param>
		protected virtual Fenvolia.cSupport.Entities.Collections.ApprovalCycleCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ApprovalCycleLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Gets an ApprovalCycleCollection based on the specified query.
		/// </summary>
		/// <param name="loadSpan">Specifies which data to include when loading the collection.</param>
		/// <remarks>This will retry the select once if the Sql command is chosen as a deadlock victim.</remarks>
		private Fenvolia.cSupport.Entities.Collections.ApprovalCycleCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ApprovalCycleLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;
			// The collection is created before the query, so an empty result returns an empty
			// collection rather than null.
			Fenvolia.cSupport.Entities.Collections.ApprovalCycleCollection approvalCycleCollection = new Fenvolia.cSupport.Entities.Collections.ApprovalCycleCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				// The first Read happens in the condition, so a do-while processes that
				// already-read row before calling Read again; a plain while loop would skip the
				// first row.
				if (reader != null && reader.Read())
				{
					// IsLoading is true only while rows are being added; when the result is empty
					// the flag is never touched.
					approvalCycleCollection.IsLoading = true;

					Fenvolia.cSupport.Entities.ApprovalCycle approvalCycle = null;
					do
					{
						// Each row gets a fresh entity constructed from its ID column and the
						// requested loadSpan, then filled by LoadFromReader before it is added.
						approvalCycle = new Fenvolia.cSupport.Entities.ApprovalCycle(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						approvalCycleCollection.Add(LoadFromReader(approvalCycle, reader));
					}
					while (reader.Read());

					approvalCycleCollection.IsLoading = false;
				}
					
				return approvalCycleCollection;
			}
			catch (SqlException err)
			{
				if (reTryOnSqlException && err.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(err)), LogEntryLevel.Warning);
					if (reader != null)
					{
						reader.Close();
					}

					// The retry keeps the same timeout. The partly filled collection from the
					// failed attempt is abandoned because the recursive call creates and returns
					// its own.
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Gets the collection count.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion)
		{
			// Uses the same timeout rule as LoadCollection: the query's SqlTimeout when a query is
			// given, otherwise 30.
			if (entityQuery != null)
			{
				return GetCollectionCount(entityQuery, includePendingDeletion, entityQuery.SqlTimeout);
			}

			return GetCollectionCount(entityQuery, includePendingDeletion, 30);
		}

		/// <summary>
		/// Gets the collection count.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, true);
		}

		/// <summary>
		/// Gets the collection count.
		/// </summary>
		/// <remarks>This will retry the select once if the Sql command is chosen as a deadlock victim.</remarks>
		private int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder selectStatement = new StringBuilder();

			// Produces, for example, SELECT COUNT(APPROVAL_CYCLES.ID) FROM APPROVAL_CYCLES, to
			// which the optional filter, joins and WHERE clause are appended.
			selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			string originalWhereCondition = null;

			// Rows whose PendingDeletion column equals 1 are excluded unless the caller asks to
			// include them.
			if (!includePendingDeletion)
			{
				if (entityQuery != null)
				{
					// With a query present, the condition goes into the query's
					// CustomWhereCondition and is resolved into the same WHERE clause as the
					// caller's conditions. The caller's original condition is restored once the
					// WHERE clause has been built.
					originalWhereCondition = entityQuery.CustomWhereCondition;
					// For example, an original condition "X = 1" becomes "(X = 1) AND
					// APPROVAL_CYCLES.PENDING_DELETION != 1 ". The parentheses keep an OR inside
					// the caller's condition from binding to the added test.
					string pendingDeletionCondition = string.Format(" {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
					entityQuery.CustomWhereCondition = string.IsNullOrEmpty(originalWhereCondition)
						? pendingDeletionCondition
						: "(" + originalWhereCondition + ") AND" + pendingDeletionCondition;
				}
				else
				{
					// Without a query there are no other conditions to merge with, so the
					// pending-deletion filter is written straight into the statement as its WHERE
					// clause.
					selectStatement.AppendFormat(" WHERE {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
				}
			}

			if (entityQuery != null)
			{
				try
				{
					// Joins come before the WHERE clause, and both are resolved through
					// DataDefinitionsBase. Property paths such as InitialStatus.Name then become
					// column references on the joined aliases.
					selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
					selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
				}
				finally
				{
					// The restore sits in a finally, so the caller's EntityQuery is left unchanged
					// even when join or where resolution throws. It is skipped when no condition
					// was added.
					if (!includePendingDeletion)
					{
						entityQuery.CustomWhereCondition = originalWhereCondition;
					}
				}
			}

			try
			{
				// Runs with the chosen timeout and casts the scalar straight to int. This method
				// queues no parameters and clears none.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, selectStatement.ToString(), commandTimeout);
			}
			catch (SqlException err)
			{
				if (reTryOnSqlException && err.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(err)), LogEntryLevel.Warning);
					// The retry rebuilds the whole statement, adding the pending-deletion
					// condition to the query again for the duration of the build.
					return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Gets an ApprovalCycle reader based on the supplied LoadSpan.
		/// </summary>
		protected IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.ApprovalCycleLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Supplies the fixed timeout of 30 for callers that do not pass one.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Gets an ApprovalCycle reader based on the supplied LoadSpan.
		/// </summary>
		protected IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.ApprovalCycleLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;

			// The statement is built fresh from the span and query. DataAccessService.Execute
			// hands back the reader through the out parameter; the callers here close it in their
			// finally blocks.
			string selectStatement = GetSelectStatement(loadSpan, entityQuery);
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);

			return reader;
		}

		/// <summary>
		/// Loads the the data from the reader into the ApprovalCycle.
		/// </summary>
		protected Fenvolia.cSupport.Entities.ApprovalCycle LoadFromReader(Fenvolia.cSupport.Entities.ApprovalCycle approvalCycle, IDataReader reader)
		{
			ValidateEntity(approvalCycle, "approvalCycle");

			// When the span's LoadProperties is false, no field is read from the reader and the
			// entity is returned as it was passed in.
			if (approvalCycle.LoadSpan.LoadProperties)
			{
				// Loading status is raised before the first property assignment below and lowered
				// after the last one.
				approvalCycle.SetLoadingStatus(true);

				// A field is read only if the span asks for it and it is not Dirty, which is the
				// same test GetColumnsToSelect uses. A local unsaved edit is never overwritten,
				// and no column is read that was not selected.
				if (approvalCycle.LoadSpan.Name.Load
					&& approvalCycle.LoadSpan.Name.State != LoadSpanState.Dirty)
				{
					// string.Empty is passed as the fallback for Name and Description. The boolean
					// fields below pass false, and the integer fields pass 0.
					approvalCycle.Name = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Name, string.Empty);
				}
				if (approvalCycle.LoadSpan.Description.Load
					&& approvalCycle.LoadSpan.Description.State != LoadSpanState.Dirty)
				{
					approvalCycle.Description = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Description, string.Empty);
				}
				if (approvalCycle.LoadSpan.PendingDeletion.Load
					&& approvalCycle.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty)
				{
					approvalCycle.PendingDeletion = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PendingDeletion, false);
				}
				if (approvalCycle.LoadSpan.NumberOfVerdictsToApprove.Load
					&& approvalCycle.LoadSpan.NumberOfVerdictsToApprove.State != LoadSpanState.Dirty)
				{
					approvalCycle.NumberOfVerdictsToApprove = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.NumberOfVerdictsToApprove, 0);
				}
				if (approvalCycle.LoadSpan.NumberOfVerdictsToDecline.Load
					&& approvalCycle.LoadSpan.NumberOfVerdictsToDecline.State != LoadSpanState.Dirty)
				{
					approvalCycle.NumberOfVerdictsToDecline = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.NumberOfVerdictsToDecline, 0);
				}
				if (approvalCycle.LoadSpan.IsAdHoc.Load
					&& approvalCycle.LoadSpan.IsAdHoc.State != LoadSpanState.Dirty)
				{
					approvalCycle.IsAdHoc = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IsAdHoc, false);
				}
				if (approvalCycle.LoadSpan.RemindersEnabled.Load
					&& approvalCycle.LoadSpan.RemindersEnabled.State != LoadSpanState.Dirty)
				{
					approvalCycle.RemindersEnabled = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.RemindersEnabled, false);
				}
				if (approvalCycle.LoadSpan.MaxNumberOfReminders.Load
					&& approvalCycle.LoadSpan.MaxNumberOfReminders.State != LoadSpanState.Dirty)
				{
					approvalCycle.MaxNumberOfReminders = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.MaxNumberOfReminders, 0);
				}
				if (approvalCycle.LoadSpan.SendRemindersThreshold.Load
					&& approvalCycle.LoadSpan.SendRemindersThreshold.State != LoadSpanState.Dirty)
				{
					approvalCycle.SendRemindersThreshold = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SendRemindersThreshold, 0);
				}
				if (approvalCycle.LoadSpan.NotificationOrderType.Load
					&& approvalCycle.LoadSpan.NotificationOrderType.State != LoadSpanState.Dirty)
				{
					// Enum fields are read as integers and cast. NotificationOrderType passes -1
					// as its fallback, while the WhoToNotify fields below pass 0.
					approvalCycle.NotificationOrderType = (Fenvolia.cSupport.Entities.ApprovalCycleNotificationOrderType)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.NotificationOrderType, -1);
				}
				if (approvalCycle.LoadSpan.WhoToNotifyOnInitiated.Load
					&& approvalCycle.LoadSpan.WhoToNotifyOnInitiated.State != LoadSpanState.Dirty)
				{
					approvalCycle.WhoToNotifyOnInitiated = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WhoToNotifyOnInitiated, 0);
				}
				if (approvalCycle.LoadSpan.WhoToNotifyOnRequest.Load
					&& approvalCycle.LoadSpan.WhoToNotifyOnRequest.State != LoadSpanState.Dirty)
				{
					approvalCycle.WhoToNotifyOnRequest = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WhoToNotifyOnRequest, 0);
				}
				if (approvalCycle.LoadSpan.WhoToNotifyOnRequestApproved.Load
					&& approvalCycle.LoadSpan.WhoToNotifyOnRequestApproved.State != LoadSpanState.Dirty)
				{
					approvalCycle.WhoToNotifyOnRequestApproved = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WhoToNotifyOnRequestApproved, 0);
				}
				if (approvalCycle.LoadSpan.WhoToNotifyOnRequestDeclined.Load
					&& approvalCycle.LoadSpan.WhoToNotifyOnRequestDeclined.State != LoadSpanState.Dirty)
				{
					approvalCycle.WhoToNotifyOnRequestDeclined = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WhoToNotifyOnRequestDeclined, 0);
				}
				if (approvalCycle.LoadSpan.WhoToNotifyOnFinalApproval.Load
					&& approvalCycle.LoadSpan.WhoToNotifyOnFinalApproval.State != LoadSpanState.Dirty)
				{
					approvalCycle.WhoToNotifyOnFinalApproval = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WhoToNotifyOnFinalApproval, 0);
				}
				if (approvalCycle.LoadSpan.WhoToNotifyOnFinalDecline.Load
					&& approvalCycle.LoadSpan.WhoToNotifyOnFinalDecline.State != LoadSpanState.Dirty)
				{
					approvalCycle.WhoToNotifyOnFinalDecline = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WhoToNotifyOnFinalDecline, 0);
				}
				if (approvalCycle.LoadSpan.WhoToNotifyOnCommentAdded.Load
					&& approvalCycle.LoadSpan.WhoToNotifyOnCommentAdded.State != LoadSpanState.Dirty)
				{
					approvalCycle.WhoToNotifyOnCommentAdded = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WhoToNotifyOnCommentAdded, 0);
				}
				if (approvalCycle.LoadSpan.WhoToNotifyOnCanceled.Load
					&& approvalCycle.LoadSpan.WhoToNotifyOnCanceled.State != LoadSpanState.Dirty)
				{
					approvalCycle.WhoToNotifyOnCanceled = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WhoToNotifyOnCanceled, 0);
				}

				// One local is reused for every related status identifier read below; each branch
				// overwrites it before use.
				int id = 0;
				if (approvalCycle.LoadSpan.InitialStatus.Load
					&& approvalCycle.LoadSpan.InitialStatus.State != LoadSpanState.Dirty)
				{
					// A positive ID that differs from the current one replaces the object with a
					// new IncidentStatus for that ID. An equal ID keeps the existing object and
					// whatever it already holds. Zero or less installs an empty IncidentStatus.
					// For example, with InitialStatus.Identifier 5, a row value of 5 keeps the
					// object, 8 replaces it, and 0 clears it.
					id = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.InitialStatusIdentifier, 0);
					if (id > 0)
					{
						if (id != approvalCycle.InitialStatus.Identifier)
						{
							approvalCycle.InitialStatus = new Fenvolia.cSupport.Entities.IncidentStatus(id);
						}
					}
					else
					{
						approvalCycle.InitialStatus = new Fenvolia.cSupport.Entities.IncidentStatus();
					}
				}
				if (approvalCycle.LoadSpan.FinalApprovalStatus.Load
					&& approvalCycle.LoadSpan.FinalApprovalStatus.State != LoadSpanState.Dirty)
				{
					id = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FinalApprovalStatusIdentifier, 0);
					if (id > 0)
					{
						if (id != approvalCycle.FinalApprovalStatus.Identifier)
						{
							approvalCycle.FinalApprovalStatus = new Fenvolia.cSupport.Entities.IncidentStatus(id);
						}
					}
					else
					{
						approvalCycle.FinalApprovalStatus = new Fenvolia.cSupport.Entities.IncidentStatus();
					}
				}
				if (approvalCycle.LoadSpan.FinalDeclineStatus.Load
					&& approvalCycle.LoadSpan.FinalDeclineStatus.State != LoadSpanState.Dirty)
				{
					id = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FinalDeclineStatusIdentifier, 0);
					if (id > 0)
					{
						if (id != approvalCycle.FinalDeclineStatus.Identifier)
						{
							approvalCycle.FinalDeclineStatus = new Fenvolia.cSupport.Entities.IncidentStatus(id);
						}
					}
					else
					{
						approvalCycle.FinalDeclineStatus = new Fenvolia.cSupport.Entities.IncidentStatus();
					}
				}
				if (approvalCycle.LoadSpan.CanceledStatus.Load
					&& approvalCycle.LoadSpan.CanceledStatus.State != LoadSpanState.Dirty)
				{
					id = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CanceledStatusIdentifier, 0);
					if (id > 0)
					{
						if (id != approvalCycle.CanceledStatus.Identifier)
						{
							approvalCycle.CanceledStatus = new Fenvolia.cSupport.Entities.IncidentStatus(id);
						}
					}
					else
					{
						approvalCycle.CanceledStatus = new Fenvolia.cSupport.Entities.IncidentStatus();
					}
				}
				if (approvalCycle.LoadSpan.InitialChangeStatus.Load
					&& approvalCycle.LoadSpan.InitialChangeStatus.State != LoadSpanState.Dirty)
				{
					id = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.InitialChangeStatusIdentifier, 0);
					if (id > 0)
					{
						if (id != approvalCycle.InitialChangeStatus.Identifier)
						{
							// Change statuses follow the same three-way rule, but the replacement
							// and empty objects are built as ChangeStatus.
							approvalCycle.InitialChangeStatus = new Fenvolia.cSupport.Entities.ChangeStatus(id);
						}
					}
					else
					{
						approvalCycle.InitialChangeStatus = new Fenvolia.cSupport.Entities.ChangeStatus();
					}
				}
				if (approvalCycle.LoadSpan.FinalApprovalChangeStatus.Load
					&& approvalCycle.LoadSpan.FinalApprovalChangeStatus.State != LoadSpanState.Dirty)
				{
					id = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FinalApprovalChangeStatusIdentifier, 0);
					if (id > 0)
					{
						if (id != approvalCycle.FinalApprovalChangeStatus.Identifier)
						{
							approvalCycle.FinalApprovalChangeStatus = new Fenvolia.cSupport.Entities.ChangeStatus(id);
						}
					}
					else
					{
						approvalCycle.FinalApprovalChangeStatus = new Fenvolia.cSupport.Entities.ChangeStatus();
					}
				}
				if (approvalCycle.LoadSpan.FinalDeclineChangeStatus.Load
					&& approvalCycle.LoadSpan.FinalDeclineChangeStatus.State != LoadSpanState.Dirty)
				{
					id = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FinalDeclineChangeStatusIdentifier, 0);
					if (id > 0)
					{
						if (id != approvalCycle.FinalDeclineChangeStatus.Identifier)
						{
							approvalCycle.FinalDeclineChangeStatus = new Fenvolia.cSupport.Entities.ChangeStatus(id);
						}
					}
					else
					{
						approvalCycle.FinalDeclineChangeStatus = new Fenvolia.cSupport.Entities.ChangeStatus();
					}
				}
				if (approvalCycle.LoadSpan.CanceledChangeStatus.Load
					&& approvalCycle.LoadSpan.CanceledChangeStatus.State != LoadSpanState.Dirty)
				{
					id = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CanceledChangeStatusIdentifier, 0);
					if (id > 0)
					{
						if (id != approvalCycle.CanceledChangeStatus.Identifier)
						{
							approvalCycle.CanceledChangeStatus = new Fenvolia.cSupport.Entities.ChangeStatus(id);
						}
					}
					else
					{
						approvalCycle.CanceledChangeStatus = new Fenvolia.cSupport.Entities.ChangeStatus();
					}
				}
				if (approvalCycle.LoadSpan.InitialPurchaseStatus.Load
					&& approvalCycle.LoadSpan.InitialPurchaseStatus.State != LoadSpanState.Dirty)
				{
					id = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.InitialPurchaseStatusIdentifier, 0);
					if (id > 0)
					{
						if (id != approvalCycle.InitialPurchaseStatus.Identifier)
						{
							// Purchase statuses follow the same three-way rule, with
							// PurchaseStatus objects as replacements and empties.
							approvalCycle.InitialPurchaseStatus = new Fenvolia.cSupport.Entities.PurchaseStatus(id);
						}
					}
					else
					{
						approvalCycle.InitialPurchaseStatus = new Fenvolia.cSupport.Entities.PurchaseStatus();
					}
				}
				if (approvalCycle.LoadSpan.FinalApprovalPurchaseStatus.Load
					&& approvalCycle.LoadSpan.FinalApprovalPurchaseStatus.State != LoadSpanState.Dirty)
				{
					id = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FinalApprovalPurchaseStatusIdentifier, 0);
					if (id > 0)
					{
						if (id != approvalCycle.FinalApprovalPurchaseStatus.Identifier)
						{
							approvalCycle.FinalApprovalPurchaseStatus = new Fenvolia.cSupport.Entities.PurchaseStatus(id);
						}
					}
					else
					{
						approvalCycle.FinalApprovalPurchaseStatus = new Fenvolia.cSupport.Entities.PurchaseStatus();
					}
				}
				if (approvalCycle.LoadSpan.FinalDeclinePurchaseStatus.Load
					&& approvalCycle.LoadSpan.FinalDeclinePurchaseStatus.State != LoadSpanState.Dirty)
				{
					id = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FinalDeclinePurchaseStatusIdentifier, 0);
					if (id > 0)
					{
						if (id != approvalCycle.FinalDeclinePurchaseStatus.Identifier)
						{
							approvalCycle.FinalDeclinePurchaseStatus = new Fenvolia.cSupport.Entities.PurchaseStatus(id);
						}
					}
					else
					{
						approvalCycle.FinalDeclinePurchaseStatus = new Fenvolia.cSupport.Entities.PurchaseStatus();
					}
				}
				if (approvalCycle.LoadSpan.CanceledPurchaseStatus.Load
					&& approvalCycle.LoadSpan.CanceledPurchaseStatus.State != LoadSpanState.Dirty)
				{
					id = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CanceledPurchaseStatusIdentifier, 0);
					if (id > 0)
					{
						if (id != approvalCycle.CanceledPurchaseStatus.Identifier)
						{
							approvalCycle.CanceledPurchaseStatus = new Fenvolia.cSupport.Entities.PurchaseStatus(id);
						}
					}
					else
					{
						approvalCycle.CanceledPurchaseStatus = new Fenvolia.cSupport.Entities.PurchaseStatus();
					}
				}

				// Lowered once all selected fields and related statuses have been assigned.
				approvalCycle.SetLoadingStatus(false);
			}

			// Returns the same instance it was given, so callers may use either the argument or
			// the result.
			return approvalCycle;
		}

		/// <summary>
		/// Gets the select statement.
		/// </summary>
		protected string GetSelectStatement(Fenvolia.cSupport.Entities.LoadSpans.ApprovalCycleLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			StringBuilder selectStatement = new StringBuilder("SELECT ");
			// The column list is built once and reused: it is the inner select list and, when
			// paging, the outer select list as well.
			string columnSelectStatement = GetColumnsToSelect(loadSpan);
			selectStatement.Append(columnSelectStatement);
			// Paging adds a ROW_NUMBER column ordered by the resolved sort expression, or by
			// APPROVAL_CYCLES.ID when none is given, so each row gets a numbered position to
			// filter on.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					selectStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					selectStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}
				selectStatement.Append(") as RowNum");
			}

			// Appended after the columns and optional row number; any joins from the query follow
			// immediately after the table name.
			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				// Joins are added before the WHERE clause because resolved conditions on
				// related-status paths refer to the join aliases.
				selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
			// ORDER BY is added only without paging. When paging, ordering lives in ROW_NUMBER and
			// in the outer ORDER BY RowNum, since SQL Server rejects ORDER BY inside a derived
			// table without TOP.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Wraps the inner select as a derived table named after the table itself, so the
				// APPROVAL_CYCLES-qualified outer column list still resolves. For example,
				// StartRowIndex 20 and MaximumRows 10 give WHERE RowNum BETWEEN 21 AND 30, which
				// is ten rows after the first twenty.
				selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columnSelectStatement));
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return selectStatement.ToString();
		}

		/// <summary>
		/// Gets the columns to select based on the specified LoadSpan.
		/// </summary>
		protected string GetColumnsToSelect(Fenvolia.cSupport.Entities.LoadSpans.ApprovalCycleLoadSpan loadSpan)
		{
			StringBuilder columnSelectStatement = new StringBuilder();
			// The ID column always comes first, whatever the span says. Load by query,
			// LoadCollection and GetDuplicateEntity construct each entity from it before filling
			// the rest.
			columnSelectStatement.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// Each optional column uses exactly the condition LoadFromReader uses to read it. If
			// the two drift apart, LoadFromReader would ask the reader for a column that was never
			// selected.
			if (loadSpan.Name.Load
						&& loadSpan.Name.State != LoadSpanState.Dirty)
			{
				columnSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Name);
			}
			if (loadSpan.Description.Load
						&& loadSpan.Description.State != LoadSpanState.Dirty)
			{
				columnSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Description);
			}
			if (loadSpan.PendingDeletion.Load
						&& loadSpan.PendingDeletion.State != LoadSpanState.Dirty)
			{
				columnSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
			}
			if (loadSpan.NumberOfVerdictsToApprove.Load
						&& loadSpan.NumberOfVerdictsToApprove.State != LoadSpanState.Dirty)
			{
				columnSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.NumberOfVerdictsToApprove);
			}
			if (loadSpan.NumberOfVerdictsToDecline.Load
						&& loadSpan.NumberOfVerdictsToDecline.State != LoadSpanState.Dirty)
			{
				columnSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.NumberOfVerdictsToDecline);
			}
			if (loadSpan.IsAdHoc.Load
						&& loadSpan.IsAdHoc.State != LoadSpanState.Dirty)
			{
				columnSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IsAdHoc);
			}
			if (loadSpan.RemindersEnabled.Load
						&& loadSpan.RemindersEnabled.State != LoadSpanState.Dirty)
			{
				columnSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RemindersEnabled);
			}
			if (loadSpan.MaxNumberOfReminders.Load
						&& loadSpan.MaxNumberOfReminders.State != LoadSpanState.Dirty)
			{
				columnSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MaxNumberOfReminders);
			}
			if (loadSpan.SendRemindersThreshold.Load
						&& loadSpan.SendRemindersThreshold.State != LoadSpanState.Dirty)
			{
				columnSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SendRemindersThreshold);
			}
			if (loadSpan.NotificationOrderType.Load
						&& loadSpan.NotificationOrderType.State != LoadSpanState.Dirty)
			{
				columnSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.NotificationOrderType);
			}
			if (loadSpan.WhoToNotifyOnInitiated.Load
						&& loadSpan.WhoToNotifyOnInitiated.State != LoadSpanState.Dirty)
			{
				columnSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnInitiated);
			}
			if (loadSpan.WhoToNotifyOnRequest.Load
						&& loadSpan.WhoToNotifyOnRequest.State != LoadSpanState.Dirty)
			{
				columnSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnRequest);
			}
			if (loadSpan.WhoToNotifyOnRequestApproved.Load
						&& loadSpan.WhoToNotifyOnRequestApproved.State != LoadSpanState.Dirty)
			{
				columnSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnRequestApproved);
			}
			if (loadSpan.WhoToNotifyOnRequestDeclined.Load
						&& loadSpan.WhoToNotifyOnRequestDeclined.State != LoadSpanState.Dirty)
			{
				columnSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnRequestDeclined);
			}
			if (loadSpan.WhoToNotifyOnFinalApproval.Load
						&& loadSpan.WhoToNotifyOnFinalApproval.State != LoadSpanState.Dirty)
			{
				columnSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnFinalApproval);
			}
			if (loadSpan.WhoToNotifyOnFinalDecline.Load
						&& loadSpan.WhoToNotifyOnFinalDecline.State != LoadSpanState.Dirty)
			{
				columnSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnFinalDecline);
			}
			if (loadSpan.WhoToNotifyOnCommentAdded.Load
						&& loadSpan.WhoToNotifyOnCommentAdded.State != LoadSpanState.Dirty)
			{
				columnSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnCommentAdded);
			}
			if (loadSpan.WhoToNotifyOnCanceled.Load
						&& loadSpan.WhoToNotifyOnCanceled.State != LoadSpanState.Dirty)
			{
				columnSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnCanceled);
			}
			// Related statuses contribute only their foreign-key ID columns; the status objects
			// are created from these IDs in LoadFromReader rather than through joins.
			if (loadSpan.InitialStatus.Load
						&& loadSpan.InitialStatus.State != LoadSpanState.Dirty)
			{
				columnSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.InitialStatusIdentifier);
			}
			if (loadSpan.FinalApprovalStatus.Load
						&& loadSpan.FinalApprovalStatus.State != LoadSpanState.Dirty)
			{
				columnSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FinalApprovalStatusIdentifier);
			}
			if (loadSpan.FinalDeclineStatus.Load
						&& loadSpan.FinalDeclineStatus.State != LoadSpanState.Dirty)
			{
				columnSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FinalDeclineStatusIdentifier);
			}
			if (loadSpan.CanceledStatus.Load
						&& loadSpan.CanceledStatus.State != LoadSpanState.Dirty)
			{
				columnSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CanceledStatusIdentifier);
			}
			if (loadSpan.InitialChangeStatus.Load
						&& loadSpan.InitialChangeStatus.State != LoadSpanState.Dirty)
			{
				columnSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.InitialChangeStatusIdentifier);
			}
			if (loadSpan.FinalApprovalChangeStatus.Load
						&& loadSpan.FinalApprovalChangeStatus.State != LoadSpanState.Dirty)
			{
				columnSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FinalApprovalChangeStatusIdentifier);
			}
			if (loadSpan.FinalDeclineChangeStatus.Load
						&& loadSpan.FinalDeclineChangeStatus.State != LoadSpanState.Dirty)
			{
				columnSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FinalDeclineChangeStatusIdentifier);
			}
			if (loadSpan.CanceledChangeStatus.Load
						&& loadSpan.CanceledChangeStatus.State != LoadSpanState.Dirty)
			{
				columnSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CanceledChangeStatusIdentifier);
			}
			if (loadSpan.InitialPurchaseStatus.Load
						&& loadSpan.InitialPurchaseStatus.State != LoadSpanState.Dirty)
			{
				columnSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.InitialPurchaseStatusIdentifier);
			}
			if (loadSpan.FinalApprovalPurchaseStatus.Load
						&& loadSpan.FinalApprovalPurchaseStatus.State != LoadSpanState.Dirty)
			{
				columnSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FinalApprovalPurchaseStatusIdentifier);
			}
			if (loadSpan.FinalDeclinePurchaseStatus.Load
						&& loadSpan.FinalDeclinePurchaseStatus.State != LoadSpanState.Dirty)
			{
				columnSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FinalDeclinePurchaseStatusIdentifier);
			}
			if (loadSpan.CanceledPurchaseStatus.Load
						&& loadSpan.CanceledPurchaseStatus.State != LoadSpanState.Dirty)
			{
				columnSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CanceledPurchaseStatusIdentifier);
			}	

			return columnSelectStatement.ToString();
		}

		/// <summary>
		/// Gets the duplicate with the same values as the supplied entity.
		/// </summary>
		internal virtual Fenvolia.cSupport.Entities.ApprovalCycle GetDuplicateEntity(Fenvolia.cSupport.Entities.ApprovalCycle approvalCycle, Fenvolia.cSupport.Entities.LoadSpans.ApprovalCycleLoadSpan loadSpan)
		{
			// Looks for another row that is not pending deletion and whose Name matches this
			// entity's Name regardless of case. It returns that row loaded with the given span, or
			// null when there is none.
			ValidateEntity(approvalCycle, "approvalCycle", false);
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;

			StringBuilder whereClause = new StringBuilder();
			// The condition uses the literal column name ID and excludes the entity's own row, so
			// checking an entity that is already saved does not find itself.
			whereClause.Append("ID");
			whereClause.Append(" != @identifier ");

			try
			{
				// Both parameters are queued before GetReader executes the select; the finally
				// clears them whatever happens.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, approvalCycle.Identifier);

				DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, approvalCycle.Name);
				
				// LOWER on both sides makes the comparison case-insensitive, so "Review" and
				// "REVIEW" count as duplicates.
				whereClause.Append(" AND LOWER(");
				whereClause.AppendFormat("[{0}]", DataDefinitionsBase.Name);
				whereClause.Append(") = LOWER(@Name)");
				
				// Rows marked for deletion are not treated as duplicates. The finished condition
				// reads: ID != @identifier  AND LOWER([NAME]) = LOWER(@Name) AND PENDING_DELETION
				// != 1.
				whereClause.AppendFormat(" AND {0} != 1", DataDefinitionsBase.PendingDeletion);
				
				EntityQuery query = new EntityQuery();
				query.CustomWhereCondition = whereClause.ToString();
				
				reader = GetReader(loadSpan, query);
				// Only the first matching row is used. No sort is applied, so when several
				// duplicates exist, which one comes back depends on the database.
				if (reader != null && reader.Read())
				{
					Fenvolia.cSupport.Entities.ApprovalCycle duplicate = new Fenvolia.cSupport.Entities.ApprovalCycle(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					
					return LoadFromReader(duplicate, reader);
				}
				else
				{
					return null;
				}
			}
			finally
			{		
				// Parameters are cleared and the reader closed on every exit. This method has no
				// deadlock retry, so a SqlException propagates directly.
				DataAccessService.ClearParameters();
		
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Maps each ApprovalCycle property to its APPROVAL_CYCLES column. It also turns property
		/// paths from an EntityQuery into qualified column references and join clauses.
		/// </summary>
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// Name constants used by every statement builder above; renaming a column means
			/// changing its constant here.
			/// </summary>
			public const string Table = "APPROVAL_CYCLES";
			public const string Identifier = "ID";
			public const string Name = "NAME";
			public const string Description = "DESCRIPTION";
			public const string PendingDeletion = "PENDING_DELETION";
			public const string NumberOfVerdictsToApprove = "NUMBER_OF_VERDICTS_TO_APPROVE";
			public const string NumberOfVerdictsToDecline = "NUMBER_OF_VERDICTS_TO_DECLINE";
			public const string IsAdHoc = "IS_AD_HOC";
			public const string RemindersEnabled = "REQUEST_REMINDERS_ENABLED";
			public const string MaxNumberOfReminders = "MAX_NUMBER_OF_REMINDERS";
			public const string SendRemindersThreshold = "SEND_REMINDER_THRESH";
			public const string NotificationOrderType = "NOTIFICATION_ORDER_TYPE";
			public const string WhoToNotifyOnInitiated = "NOTIFY_ON_INITIATED";
			public const string WhoToNotifyOnRequest = "NOTIFY_ON_REQUEST";
			public const string WhoToNotifyOnRequestApproved = "NOTIFY_ON_REQUEST_APPROVED";
			public const string WhoToNotifyOnRequestDeclined = "NOTIFY_ON_REQUEST_DECLINED";
			public const string WhoToNotifyOnFinalApproval = "NOTIFY_ON_FINAL_APPROVAL";
			public const string WhoToNotifyOnFinalDecline = "NOTIFY_ON_FINAL_DECLINE";
			public const string WhoToNotifyOnCommentAdded = "NOTIFY_ON_COMMENT_ADDED";
			public const string WhoToNotifyOnCanceled = "NOTIFY_ON_CANCELED";
			/// <summary>
			/// Foreign-key columns that point to status rows. Their values also form the join
			/// aliases, such as INCIDENT_STATUSES__ID_INITIAL_STATUS, so each one yields a distinct
			/// alias.
			/// </summary>
			public const string InitialStatusIdentifier = "ID_INITIAL_STATUS";
			public const string FinalApprovalStatusIdentifier = "ID_FINAL_APPROVAL_STATUS";
			public const string FinalDeclineStatusIdentifier = "ID_FINAL_DECLINEL_STATUS";
			public const string CanceledStatusIdentifier = "ID_CANCELED_STATUS";
			public const string InitialChangeStatusIdentifier = "ID_INITIAL_CHANGE_STATUS";
			public const string FinalApprovalChangeStatusIdentifier = "ID_FINAL_APPROVAL_CHANGE_STATUS";
			public const string FinalDeclineChangeStatusIdentifier = "ID_FINAL_DECLINE_CHANGE_STATUS";
			public const string CanceledChangeStatusIdentifier = "ID_CANCELED_CHANGE_STATUS";
			public const string InitialPurchaseStatusIdentifier = "ID_INITIAL_PURCHASE_STATUS";
			public const string FinalApprovalPurchaseStatusIdentifier = "ID_FINAL_APPROVAL_PURCHASE_STATUS";
			public const string FinalDeclinePurchaseStatusIdentifier = "ID_FINAL_DECLINE_PURCHASE_STATUS";
			public const string CanceledPurchaseStatusIdentifier = "ID_CANCELED_PURCHASE_STATUS";

			/// <summary>
			/// Parameter metadata per column: the ParameterType and, where given, a size, passed
			/// with every AddParameter call for that column.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);
			/// <summary>
			/// Name and Description are sent as AnsiString with sizes 50 and 255; the boolean
			/// columns use size 1 and most plain integer columns size 4.
			/// </summary>
			public static readonly ColumnInfo NameColumn = new ColumnInfo(Name, ParameterType.AnsiString, 50);
			public static readonly ColumnInfo DescriptionColumn = new ColumnInfo(Description, ParameterType.AnsiString, 255);
			public static readonly ColumnInfo PendingDeletionColumn = new ColumnInfo(PendingDeletion, ParameterType.Boolean, 1);
			public static readonly ColumnInfo NumberOfVerdictsToApproveColumn = new ColumnInfo(NumberOfVerdictsToApprove, ParameterType.Int32, 4);
			public static readonly ColumnInfo NumberOfVerdictsToDeclineColumn = new ColumnInfo(NumberOfVerdictsToDecline, ParameterType.Int32, 4);
			public static readonly ColumnInfo IsAdHocColumn = new ColumnInfo(IsAdHoc, ParameterType.Boolean, 1);
			public static readonly ColumnInfo RemindersEnabledColumn = new ColumnInfo(RemindersEnabled, ParameterType.Boolean, 1);
			public static readonly ColumnInfo MaxNumberOfRemindersColumn = new ColumnInfo(MaxNumberOfReminders, ParameterType.Int32, 4);
			public static readonly ColumnInfo SendRemindersThresholdColumn = new ColumnInfo(SendRemindersThreshold, ParameterType.Int32, 4);
			public static readonly ColumnInfo NotificationOrderTypeColumn = new ColumnInfo(NotificationOrderType, ParameterType.Int32);
			public static readonly ColumnInfo WhoToNotifyOnInitiatedColumn = new ColumnInfo(WhoToNotifyOnInitiated, ParameterType.Int32);
			public static readonly ColumnInfo WhoToNotifyOnRequestColumn = new ColumnInfo(WhoToNotifyOnRequest, ParameterType.Int32);
			public static readonly ColumnInfo WhoToNotifyOnRequestApprovedColumn = new ColumnInfo(WhoToNotifyOnRequestApproved, ParameterType.Int32);
			public static readonly ColumnInfo WhoToNotifyOnRequestDeclinedColumn = new ColumnInfo(WhoToNotifyOnRequestDeclined, ParameterType.Int32);
			public static readonly ColumnInfo WhoToNotifyOnFinalApprovalColumn = new ColumnInfo(WhoToNotifyOnFinalApproval, ParameterType.Int32);
			public static readonly ColumnInfo WhoToNotifyOnFinalDeclineColumn = new ColumnInfo(WhoToNotifyOnFinalDecline, ParameterType.Int32);
			public static readonly ColumnInfo WhoToNotifyOnCommentAddedColumn = new ColumnInfo(WhoToNotifyOnCommentAdded, ParameterType.Int32);
			public static readonly ColumnInfo WhoToNotifyOnCanceledColumn = new ColumnInfo(WhoToNotifyOnCanceled, ParameterType.Int32);
			public static readonly ColumnInfo InitialStatusIdentifierColumn = new ColumnInfo(InitialStatusIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo FinalApprovalStatusIdentifierColumn = new ColumnInfo(FinalApprovalStatusIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo FinalDeclineStatusIdentifierColumn = new ColumnInfo(FinalDeclineStatusIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo CanceledStatusIdentifierColumn = new ColumnInfo(CanceledStatusIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo InitialChangeStatusIdentifierColumn = new ColumnInfo(InitialChangeStatusIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo FinalApprovalChangeStatusIdentifierColumn = new ColumnInfo(FinalApprovalChangeStatusIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo FinalDeclineChangeStatusIdentifierColumn = new ColumnInfo(FinalDeclineChangeStatusIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo CanceledChangeStatusIdentifierColumn = new ColumnInfo(CanceledChangeStatusIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo InitialPurchaseStatusIdentifierColumn = new ColumnInfo(InitialPurchaseStatusIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo FinalApprovalPurchaseStatusIdentifierColumn = new ColumnInfo(FinalApprovalPurchaseStatusIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo FinalDeclinePurchaseStatusIdentifierColumn = new ColumnInfo(FinalDeclinePurchaseStatusIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo CanceledPurchaseStatusIdentifierColumn = new ColumnInfo(CanceledPurchaseStatusIdentifier, ParameterType.Int32);

			/// <summary>
			/// Rewrites a property name, optionally followed by text such as a sort direction, into
			/// a qualified column reference. For example, "Name DESC" with no alias becomes
			/// "APPROVAL_CYCLES.NAME DESC".
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A null or empty alias means the main table itself.
				if (String.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				string fullQualifiedColumnName = tableAlias + ".";

				// Dotted paths into related statuses are checked before plain names. The prefix is
				// stripped, and the remainder goes to that status type's own resolver against the
				// join alias, so "InitialStatus.Name" resolves against
				// INCIDENT_STATUSES__ID_INITIAL_STATUS.
				if (valueContainingPropertyName.StartsWith("InitialStatus."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("InitialStatus.", string.Empty);
					// This alias format must stay identical to the one in AddJoinsForPropertyName,
					// or the resolved column would name an alias that no join created.
					return IncidentStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "INCIDENT_STATUSES", InitialStatusIdentifier));
				}
				else if (valueContainingPropertyName.StartsWith("FinalApprovalStatus."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("FinalApprovalStatus.", string.Empty);
					return IncidentStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "INCIDENT_STATUSES", FinalApprovalStatusIdentifier));
				}
				else if (valueContainingPropertyName.StartsWith("FinalDeclineStatus."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("FinalDeclineStatus.", string.Empty);
					return IncidentStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "INCIDENT_STATUSES", FinalDeclineStatusIdentifier));
				}
				else if (valueContainingPropertyName.StartsWith("CanceledStatus."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("CanceledStatus.", string.Empty);
					return IncidentStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "INCIDENT_STATUSES", CanceledStatusIdentifier));
				}
				else if (valueContainingPropertyName.StartsWith("InitialChangeStatus."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("InitialChangeStatus.", string.Empty);
					// Change-status paths go to ChangeStatusProviderBase with aliases built from
					// CHANGE_STATUSES and the matching identifier column.
					return ChangeStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CHANGE_STATUSES", InitialChangeStatusIdentifier));
				}
				else if (valueContainingPropertyName.StartsWith("FinalApprovalChangeStatus."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("FinalApprovalChangeStatus.", string.Empty);
					return ChangeStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CHANGE_STATUSES", FinalApprovalChangeStatusIdentifier));
				}
				else if (valueContainingPropertyName.StartsWith("FinalDeclineChangeStatus."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("FinalDeclineChangeStatus.", string.Empty);
					return ChangeStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CHANGE_STATUSES", FinalDeclineChangeStatusIdentifier));
				}
				else if (valueContainingPropertyName.StartsWith("CanceledChangeStatus."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("CanceledChangeStatus.", string.Empty);
					return ChangeStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CHANGE_STATUSES", CanceledChangeStatusIdentifier));
				}
				else if (valueContainingPropertyName.StartsWith("InitialPurchaseStatus."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("InitialPurchaseStatus.", string.Empty);
					// Purchase-status paths go to PurchaseStatusProviderBase with aliases built
					// from PURCHASE_STATUSES and the matching identifier column.
					return PurchaseStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "PURCHASE_STATUSES", InitialPurchaseStatusIdentifier));
				}
				else if (valueContainingPropertyName.StartsWith("FinalApprovalPurchaseStatus."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("FinalApprovalPurchaseStatus.", string.Empty);
					return PurchaseStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "PURCHASE_STATUSES", FinalApprovalPurchaseStatusIdentifier));
				}
				else if (valueContainingPropertyName.StartsWith("FinalDeclinePurchaseStatus."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("FinalDeclinePurchaseStatus.", string.Empty);
					return PurchaseStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "PURCHASE_STATUSES", FinalDeclinePurchaseStatusIdentifier));
				}
				else if (valueContainingPropertyName.StartsWith("CanceledPurchaseStatus."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("CanceledPurchaseStatus.", string.Empty);
					return PurchaseStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "PURCHASE_STATUSES", CanceledPurchaseStatusIdentifier));
				}
				else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					// Plain properties match either the exact name or the name followed by a
					// space, so "Identifier ASC" matches. Replace then swaps in the qualified
					// column, giving "APPROVAL_CYCLES.ID ASC".
					return valueContainingPropertyName.Replace("Identifier", fullQualifiedColumnName + Identifier);
				}
				else if (valueContainingPropertyName.Equals("Name") || valueContainingPropertyName.StartsWith("Name "))
				{
					return valueContainingPropertyName.Replace("Name", fullQualifiedColumnName + Name);
				}
				else if (valueContainingPropertyName.Equals("Description") || valueContainingPropertyName.StartsWith("Description "))
				{
					return valueContainingPropertyName.Replace("Description", fullQualifiedColumnName + Description);
				}
				else if (valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion "))
				{
					return valueContainingPropertyName.Replace("PendingDeletion", fullQualifiedColumnName + PendingDeletion);
				}
				else if (valueContainingPropertyName.Equals("NumberOfVerdictsToApprove") || valueContainingPropertyName.StartsWith("NumberOfVerdictsToApprove "))
				{
					return valueContainingPropertyName.Replace("NumberOfVerdictsToApprove", fullQualifiedColumnName + NumberOfVerdictsToApprove);
				}
				else if (valueContainingPropertyName.Equals("NumberOfVerdictsToDecline") || valueContainingPropertyName.StartsWith("NumberOfVerdictsToDecline "))
				{
					return valueContainingPropertyName.Replace("NumberOfVerdictsToDecline", fullQualifiedColumnName + NumberOfVerdictsToDecline);
				}
				else if (valueContainingPropertyName.Equals("IsAdHoc") || valueContainingPropertyName.StartsWith("IsAdHoc "))
				{
					return valueContainingPropertyName.Replace("IsAdHoc", fullQualifiedColumnName + IsAdHoc);
				}
				else if (valueContainingPropertyName.Equals("RemindersEnabled") || valueContainingPropertyName.StartsWith("RemindersEnabled "))
				{
					return valueContainingPropertyName.Replace("RemindersEnabled", fullQualifiedColumnName + RemindersEnabled);
				}
				else if (valueContainingPropertyName.Equals("MaxNumberOfReminders") || valueContainingPropertyName.StartsWith("MaxNumberOfReminders "))
				{
					return valueContainingPropertyName.Replace("MaxNumberOfReminders", fullQualifiedColumnName + MaxNumberOfReminders);
				}
				else if (valueContainingPropertyName.Equals("SendRemindersThreshold") || valueContainingPropertyName.StartsWith("SendRemindersThreshold "))
				{
					return valueContainingPropertyName.Replace("SendRemindersThreshold", fullQualifiedColumnName + SendRemindersThreshold);
				}
				else if (valueContainingPropertyName.Equals("NotificationOrderType") || valueContainingPropertyName.StartsWith("NotificationOrderType "))
				{
					return valueContainingPropertyName.Replace("NotificationOrderType", fullQualifiedColumnName + NotificationOrderType);
				}
				else if (valueContainingPropertyName.Equals("WhoToNotifyOnInitiated") || valueContainingPropertyName.StartsWith("WhoToNotifyOnInitiated "))
				{
					return valueContainingPropertyName.Replace("WhoToNotifyOnInitiated", fullQualifiedColumnName + WhoToNotifyOnInitiated);
				}
				else if (valueContainingPropertyName.Equals("WhoToNotifyOnRequest") || valueContainingPropertyName.StartsWith("WhoToNotifyOnRequest "))
				{
					// The trailing space in the StartsWith test keeps
					// "WhoToNotifyOnRequestApproved" and "WhoToNotifyOnRequestDeclined" out of
					// this shorter name's branch; they fall through to their own branches below.
					return valueContainingPropertyName.Replace("WhoToNotifyOnRequest", fullQualifiedColumnName + WhoToNotifyOnRequest);
				}
				else if (valueContainingPropertyName.Equals("WhoToNotifyOnRequestApproved") || valueContainingPropertyName.StartsWith("WhoToNotifyOnRequestApproved "))
				{
					return valueContainingPropertyName.Replace("WhoToNotifyOnRequestApproved", fullQualifiedColumnName + WhoToNotifyOnRequestApproved);
				}
				else if (valueContainingPropertyName.Equals("WhoToNotifyOnRequestDeclined") || valueContainingPropertyName.StartsWith("WhoToNotifyOnRequestDeclined "))
				{
					return valueContainingPropertyName.Replace("WhoToNotifyOnRequestDeclined", fullQualifiedColumnName + WhoToNotifyOnRequestDeclined);
				}
				else if (valueContainingPropertyName.Equals("WhoToNotifyOnFinalApproval") || valueContainingPropertyName.StartsWith("WhoToNotifyOnFinalApproval "))
				{
					return valueContainingPropertyName.Replace("WhoToNotifyOnFinalApproval", fullQualifiedColumnName + WhoToNotifyOnFinalApproval);
				}
				else if (valueContainingPropertyName.Equals("WhoToNotifyOnFinalDecline") || valueContainingPropertyName.StartsWith("WhoToNotifyOnFinalDecline "))
				{
					return valueContainingPropertyName.Replace("WhoToNotifyOnFinalDecline", fullQualifiedColumnName + WhoToNotifyOnFinalDecline);
				}
				else if (valueContainingPropertyName.Equals("WhoToNotifyOnCommentAdded") || valueContainingPropertyName.StartsWith("WhoToNotifyOnCommentAdded "))
				{
					return valueContainingPropertyName.Replace("WhoToNotifyOnCommentAdded", fullQualifiedColumnName + WhoToNotifyOnCommentAdded);
				}
				else if (valueContainingPropertyName.Equals("WhoToNotifyOnCanceled") || valueContainingPropertyName.StartsWith("WhoToNotifyOnCanceled "))
				{
					return valueContainingPropertyName.Replace("WhoToNotifyOnCanceled", fullQualifiedColumnName + WhoToNotifyOnCanceled);
				}

				// A name that matches no branch, whether an unknown property or a path into a
				// relation not listed above, raises NotSupportedException quoting the text.
				throw new NotSupportedException(String.Format(@"A supported property name was not found in ""{0}"".", valueContainingPropertyName));
			}

			/// <summary>
			/// Adds a join clause to the shared joins list when the value starts with a
			/// related-status path. Plain property names add nothing, and unknown names are ignored
			/// rather than rejected.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				// A null or empty alias defaults to APPROVAL_CYCLES, the same rule
				// ResolvePropertyName uses.
				if (String.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				string joinTableAlias = null;
				
				if (valueContainingPropertyName.StartsWith("InitialStatus."))
				{
					joinTableAlias = string.Format("{0}__{1}", "INCIDENT_STATUSES", InitialStatusIdentifier);
					// A join is added only if no existing entry contains its alias. Several
					// conditions on one relation, such as InitialStatus.Name and
					// InitialStatus.Identifier, therefore share a single join.
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						// With no alias and innerJoin false this yields " LEFT OUTER JOIN
						// INCIDENT_STATUSES AS INCIDENT_STATUSES__ID_INITIAL_STATUS ON
						// APPROVAL_CYCLES.ID_INITIAL_STATUS =
						// INCIDENT_STATUSES__ID_INITIAL_STATUS.ID". The joined key column comes
						// from this class's Identifier constant.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", 
							"INCIDENT_STATUSES", joinTableAlias, tableAlias,
							InitialStatusIdentifier, Identifier));
					}
				}
				// These are separate if statements rather than else-if, but every prefix is
				// distinct and ends in a dot, so at most one of them matches any given value.
				if (valueContainingPropertyName.StartsWith("FinalApprovalStatus."))
				{
					joinTableAlias = string.Format("{0}__{1}", "INCIDENT_STATUSES", FinalApprovalStatusIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", 
							"INCIDENT_STATUSES", joinTableAlias, tableAlias,
							FinalApprovalStatusIdentifier, Identifier));
					}
				}
				if (valueContainingPropertyName.StartsWith("FinalDeclineStatus."))
				{
					joinTableAlias = string.Format("{0}__{1}", "INCIDENT_STATUSES", FinalDeclineStatusIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", 
							"INCIDENT_STATUSES", joinTableAlias, tableAlias,
							FinalDeclineStatusIdentifier, Identifier));
					}
				}
				if (valueContainingPropertyName.StartsWith("CanceledStatus."))
				{
					joinTableAlias = string.Format("{0}__{1}", "INCIDENT_STATUSES", CanceledStatusIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", 
							"INCIDENT_STATUSES", joinTableAlias, tableAlias,
							CanceledStatusIdentifier, Identifier));
					}
				}
				// Change-status joins target CHANGE_STATUSES with the same dedupe check and
				// ON-clause pattern.
				if (valueContainingPropertyName.StartsWith("InitialChangeStatus."))
				{
					joinTableAlias = string.Format("{0}__{1}", "CHANGE_STATUSES", InitialChangeStatusIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", 
							"CHANGE_STATUSES", joinTableAlias, tableAlias,
							InitialChangeStatusIdentifier, Identifier));
					}
				}
				if (valueContainingPropertyName.StartsWith("FinalApprovalChangeStatus."))
				{
					joinTableAlias = string.Format("{0}__{1}", "CHANGE_STATUSES", FinalApprovalChangeStatusIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", 
							"CHANGE_STATUSES", joinTableAlias, tableAlias,
							FinalApprovalChangeStatusIdentifier, Identifier));
					}
				}
				if (valueContainingPropertyName.StartsWith("FinalDeclineChangeStatus."))
				{
					joinTableAlias = string.Format("{0}__{1}", "CHANGE_STATUSES", FinalDeclineChangeStatusIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", 
							"CHANGE_STATUSES", joinTableAlias, tableAlias,
							FinalDeclineChangeStatusIdentifier, Identifier));
					}
				}
				if (valueContainingPropertyName.StartsWith("CanceledChangeStatus."))
				{
					joinTableAlias = string.Format("{0}__{1}", "CHANGE_STATUSES", CanceledChangeStatusIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", 
							"CHANGE_STATUSES", joinTableAlias, tableAlias,
							CanceledChangeStatusIdentifier, Identifier));
					}
				}
				// Purchase-status joins target PURCHASE_STATUSES with the same dedupe check and
				// ON-clause pattern.
				if (valueContainingPropertyName.StartsWith("InitialPurchaseStatus."))
				{
					joinTableAlias = string.Format("{0}__{1}", "PURCHASE_STATUSES", InitialPurchaseStatusIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", 
							"PURCHASE_STATUSES", joinTableAlias, tableAlias,
							InitialPurchaseStatusIdentifier, Identifier));
					}
				}
				if (valueContainingPropertyName.StartsWith("FinalApprovalPurchaseStatus."))
				{
					joinTableAlias = string.Format("{0}__{1}", "PURCHASE_STATUSES", FinalApprovalPurchaseStatusIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", 
							"PURCHASE_STATUSES", joinTableAlias, tableAlias,
							FinalApprovalPurchaseStatusIdentifier, Identifier));
					}
				}
				if (valueContainingPropertyName.StartsWith("FinalDeclinePurchaseStatus."))
				{
					joinTableAlias = string.Format("{0}__{1}", "PURCHASE_STATUSES", FinalDeclinePurchaseStatusIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", 
							"PURCHASE_STATUSES", joinTableAlias, tableAlias,
							FinalDeclinePurchaseStatusIdentifier, Identifier));
					}
				}
				if (valueContainingPropertyName.StartsWith("CanceledPurchaseStatus."))
				{
					joinTableAlias = string.Format("{0}__{1}", "PURCHASE_STATUSES", CanceledPurchaseStatusIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", 
							"PURCHASE_STATUSES", joinTableAlias, tableAlias,
							CanceledPurchaseStatusIdentifier, Identifier));
					}
				}
			}
		}
	}
}
