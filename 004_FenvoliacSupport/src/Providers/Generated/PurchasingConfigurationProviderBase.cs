/*
 * Reads, inserts, updates and counts rows of the CONFIG_PURCHASING SQL Server table on behalf of
 * PurchasingConfiguration entities. Each entity's load span decides which columns are selected and
 * which dirty fields are written. Values travel as named parameters on the shared
 * DataAccessService, so Insert, Update and the identifier-based Load clear those parameters in a
 * finally block before the next command. Reads flow from GetSelectStatement to GetReader to
 * LoadFromReader, which copies the current reader row into an entity. The nested
 * DataDefinitionsBase turns property names in sorts and filters into column names and joins.
 */
namespace Fenvolia.cSupport.Providers.Generated
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using System.Text;

	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.Data.Access;
	using Fenvolia.Exceptions;
	using Fenvolia.LoggingManagement;
	
	/// <summary>
	/// This class provides a base implementation for the <see cref="PurchasingConfigurationProvider"/> that is specific to Microsoft SQL Server.
	/// </summary>
	/// <remarks>
	/// Providers allow developers to change the underlying datastore used by an application without chaning the application code. Providers are most
	/// commonly used as part of the .NET Provider Pattern where the provider classes are referenced from a configuration file.
	/// </remarks>
	internal abstract class PurchasingConfigurationProviderBase : ProviderBase
	{
		#region Factory Methods

		/// <summary>
		/// Builds a fresh entity holding only the identifier and load span, then has Load run a
		/// SELECT filtered on that identifier and copy the row into it. The same instance is
		/// returned. A missing row surfaces as EntryNotFoundException from the inner Load, not as a
		/// null result.
		/// </summary>
		internal virtual PurchasingConfiguration Get(int identifier, PurchasingConfigurationLoadSpan loadSpan)
		{
			// Both checks run before any entity is built, so a rejected identifier or load span
			// never reaches the database.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			PurchasingConfiguration purchasingConfiguration = new PurchasingConfiguration(identifier, loadSpan);

			return Load(purchasingConfiguration);
		}


		/// <summary>
		/// Reloads an existing entity in place, and the value Load returns is discarded because
		/// Load writes into the instance passed. At runtime the instance must be a
		/// PurchasingConfiguration, since LoadFromReader casts it to that type.
		/// </summary>
		internal virtual void Fill(Entities.Generated.PurchasingConfigurationBase purchasingConfiguration)
		{
			Load(purchasingConfiguration);
		}


		/// <summary>
		/// Passing true lets the private overload re-run the insert once after a deadlock.
		/// </summary>
		internal virtual void Insert(PurchasingConfiguration purchasingConfiguration)
		{
			Insert(purchasingConfiguration, true);
		}

		private void Insert(PurchasingConfiguration purchasingConfiguration, bool reTryOnSqlException)
		{
			// Validation runs on every attempt, the single retry included, because the retry
			// re-enters this same method.
			ValidateEntity(purchasingConfiguration, "purchasingConfiguration", false);
			ValidateLoadSpan(purchasingConfiguration.LoadSpan, "purchasingConfiguration.LoadSpan");

			// Stays 0 until the output parameter is read back after a successful Execute.
			int identifier = 0;
			try
			{
				// The statement is assembled in two parallel lists: column names in sql and
				// placeholders in valueClause. Both are appended in the same order, so the Nth
				// column pairs with the Nth parameter.
				StringBuilder sql = new StringBuilder("INSERT INTO CONFIG_PURCHASING");
				// With no dirty fields the else branch emits DEFAULT VALUES, so the row takes
				// every column default. With only UseCustomFields and WhoToNotifyOnSubmit dirty,
				// the result is INSERT INTO CONFIG_PURCHASING
				// ([USE_CUSTOM_FIELDS],[NOTIFY_ON_SUBMIT]) VALUES
				// (@UseCustomFields,@WhoToNotifyOnSubmit) SET @identifier = SCOPE_IDENTITY().
				if (purchasingConfiguration.LoadSpan.IsDirty)
				{
					sql.Append(" (");
					StringBuilder valueClause = new StringBuilder(" VALUES (");


				// Every block below follows one pattern. A property is written only when its span
				// state is Dirty. It binds a parameter with the column's ColumnInfo, adds the
				// bracketed column name to the column list and the placeholder to valueClause, and
				// ends each with a comma that is trimmed later. Clean properties get no column and
				// fall back to the table default.
				if (purchasingConfiguration.LoadSpan.IncludeCustomerWorkHistory.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@IncludeCustomerWorkHistory", DataDefinitionsBase.IncludeCustomerWorkHistoryColumn, purchasingConfiguration.IncludeCustomerWorkHistory);
					sql.AppendFormat("[{0}],", DataDefinitionsBase.IncludeCustomerWorkHistory);
					valueClause.Append("@IncludeCustomerWorkHistory,");
				}

				if (purchasingConfiguration.LoadSpan.UseCustomFields.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@UseCustomFields", DataDefinitionsBase.UseCustomFieldsColumn, purchasingConfiguration.UseCustomFields);
					sql.AppendFormat("[{0}],", DataDefinitionsBase.UseCustomFields);
					valueClause.Append("@UseCustomFields,");
				}

				if (purchasingConfiguration.LoadSpan.CustomFieldsTabName.State == LoadSpanState.Dirty)
				{
					// A null tab name is bound as DBNull.Value, so the column stores SQL NULL.
					if (purchasingConfiguration.CustomFieldsTabName == null)
					{
						DataAccessService.AddParameter("@CustomFieldsTabName", DataDefinitionsBase.CustomFieldsTabNameColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CustomFieldsTabName", DataDefinitionsBase.CustomFieldsTabNameColumn, purchasingConfiguration.CustomFieldsTabName);
					}
					sql.AppendFormat("[{0}],", DataDefinitionsBase.CustomFieldsTabName);
					valueClause.Append("@CustomFieldsTabName,");
				}

				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnInitiated.State == LoadSpanState.Dirty)
				{
					// Each notification enum is cast to int to match the Int32 ColumnInfo, so the
					// column stores the enum's underlying number.
					DataAccessService.AddParameter("@WhoToNotifyOnInitiated", DataDefinitionsBase.WhoToNotifyOnInitiatedColumn, (int)purchasingConfiguration.WhoToNotifyOnInitiated);
					sql.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnInitiated);
					valueClause.Append("@WhoToNotifyOnInitiated,");
				}

				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnRequest.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnRequest", DataDefinitionsBase.WhoToNotifyOnRequestColumn, (int)purchasingConfiguration.WhoToNotifyOnRequest);
					sql.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnRequest);
					valueClause.Append("@WhoToNotifyOnRequest,");
				}

				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnRequestApproved.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnRequestApproved", DataDefinitionsBase.WhoToNotifyOnRequestApprovedColumn, (int)purchasingConfiguration.WhoToNotifyOnRequestApproved);
					sql.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnRequestApproved);
					valueClause.Append("@WhoToNotifyOnRequestApproved,");
				}

				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnRequestDeclined.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnRequestDeclined", DataDefinitionsBase.WhoToNotifyOnRequestDeclinedColumn, (int)purchasingConfiguration.WhoToNotifyOnRequestDeclined);
					sql.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnRequestDeclined);
					valueClause.Append("@WhoToNotifyOnRequestDeclined,");
				}

				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnFinalApproval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnFinalApproval", DataDefinitionsBase.WhoToNotifyOnFinalApprovalColumn, (int)purchasingConfiguration.WhoToNotifyOnFinalApproval);
					sql.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnFinalApproval);
					valueClause.Append("@WhoToNotifyOnFinalApproval,");
				}

				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnFinalDecline.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnFinalDecline", DataDefinitionsBase.WhoToNotifyOnFinalDeclineColumn, (int)purchasingConfiguration.WhoToNotifyOnFinalDecline);
					sql.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnFinalDecline);
					valueClause.Append("@WhoToNotifyOnFinalDecline,");
				}

				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnCommentAdded.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnCommentAdded", DataDefinitionsBase.WhoToNotifyOnCommentAddedColumn, (int)purchasingConfiguration.WhoToNotifyOnCommentAdded);
					sql.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnCommentAdded);
					valueClause.Append("@WhoToNotifyOnCommentAdded,");
				}

				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnCanceled.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnCanceled", DataDefinitionsBase.WhoToNotifyOnCanceledColumn, (int)purchasingConfiguration.WhoToNotifyOnCanceled);
					sql.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnCanceled);
					valueClause.Append("@WhoToNotifyOnCanceled,");
				}

				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnSubmit.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnSubmit", DataDefinitionsBase.WhoToNotifyOnSubmitColumn, (int)purchasingConfiguration.WhoToNotifyOnSubmit);
					sql.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnSubmit);
					valueClause.Append("@WhoToNotifyOnSubmit,");
				}

				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnItemsReceived.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnItemsReceived", DataDefinitionsBase.WhoToNotifyOnItemsReceivedColumn, (int)purchasingConfiguration.WhoToNotifyOnItemsReceived);
					sql.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnItemsReceived);
					valueClause.Append("@WhoToNotifyOnItemsReceived,");
				}

				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnPurchaseStatusChange.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnPurchaseStatusChange", DataDefinitionsBase.WhoToNotifyOnPurchaseStatusChangeColumn, (int)purchasingConfiguration.WhoToNotifyOnPurchaseStatusChange);
					sql.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnPurchaseStatusChange);
					valueClause.Append("@WhoToNotifyOnPurchaseStatusChange,");
				}

				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnAllItemsReceived.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnAllItemsReceived", DataDefinitionsBase.WhoToNotifyOnAllItemsReceivedColumn, (int)purchasingConfiguration.WhoToNotifyOnAllItemsReceived);
					sql.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnAllItemsReceived);
					valueClause.Append("@WhoToNotifyOnAllItemsReceived,");
				}

				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnWorkHistoryAdded.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnWorkHistoryAdded", DataDefinitionsBase.WhoToNotifyOnWorkHistoryAddedColumn, (int)purchasingConfiguration.WhoToNotifyOnWorkHistoryAdded);
					sql.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnWorkHistoryAdded);
					valueClause.Append("@WhoToNotifyOnWorkHistoryAdded,");
				}

				if (purchasingConfiguration.LoadSpan.IncludeWorkHistoryNotes.State == LoadSpanState.Dirty)
				{
					// Stored as its int value. LoadFromReader converts it back to
					// CustomerWorkHistoryPostMethod, passing -1 as the fallback.
					DataAccessService.AddParameter("@IncludeWorkHistoryNotes", DataDefinitionsBase.IncludeWorkHistoryNotesColumn, (int)purchasingConfiguration.IncludeWorkHistoryNotes);
					sql.AppendFormat("[{0}],", DataDefinitionsBase.IncludeWorkHistoryNotes);
					valueClause.Append("@IncludeWorkHistoryNotes,");
				}

				if (purchasingConfiguration.LoadSpan.DefaultStatus.State == LoadSpanState.Dirty)
				{
					// A related status is stored only through its identifier. A null reference, or
					// an object whose IsNew is true, has no stored row to point at, so the foreign
					// key column is set to NULL.
					if (purchasingConfiguration.DefaultStatus == null || purchasingConfiguration.DefaultStatus.IsNew)
					{
						DataAccessService.AddParameter("@DefaultStatusIdentifier", DataDefinitionsBase.DefaultStatusIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@DefaultStatusIdentifier", DataDefinitionsBase.DefaultStatusIdentifierColumn, purchasingConfiguration.DefaultStatus.Identifier);
					}
					sql.AppendFormat("[{0}],", DataDefinitionsBase.DefaultStatusIdentifier);
					valueClause.Append("@DefaultStatusIdentifier,");
				}

				if (purchasingConfiguration.LoadSpan.DefaultClosedStatus.State == LoadSpanState.Dirty)
				{
					// Same rule as the default status: a null or new closed status writes NULL,
					// otherwise its Identifier.
					if (purchasingConfiguration.DefaultClosedStatus == null || purchasingConfiguration.DefaultClosedStatus.IsNew)
					{
						DataAccessService.AddParameter("@DefaultClosedStatusIdentifier", DataDefinitionsBase.DefaultClosedStatusIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@DefaultClosedStatusIdentifier", DataDefinitionsBase.DefaultClosedStatusIdentifierColumn, purchasingConfiguration.DefaultClosedStatus.Identifier);
					}
					sql.AppendFormat("[{0}],", DataDefinitionsBase.DefaultClosedStatusIdentifier);
					valueClause.Append("@DefaultClosedStatusIdentifier,");
				}

				if (purchasingConfiguration.LoadSpan.DefaultApprovalCycle.State == LoadSpanState.Dirty)
				{
					// Same rule for the approval cycle: a null or new object writes NULL,
					// otherwise its Identifier.
					if (purchasingConfiguration.DefaultApprovalCycle == null || purchasingConfiguration.DefaultApprovalCycle.IsNew)
					{
						DataAccessService.AddParameter("@DefaultApprovalCycleIdentifier", DataDefinitionsBase.DefaultApprovalCycleIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@DefaultApprovalCycleIdentifier", DataDefinitionsBase.DefaultApprovalCycleIdentifierColumn, purchasingConfiguration.DefaultApprovalCycle.Identifier);
					}
					sql.AppendFormat("[{0}],", DataDefinitionsBase.DefaultApprovalCycleIdentifier);
					valueClause.Append("@DefaultApprovalCycleIdentifier,");
				}			
				
					
					// remove the last comma
					sql.Remove(sql.Length - 1, 1);
					// Both lists end in a trailing comma from the last appended column. Removing
					// one character from each leaves, for example, " ([A],[B]" and " VALUES
					// (@A,@B" before the closing parentheses are added.
					valueClause.Remove(valueClause.Length - 1, 1);
					
					// The placeholder list is closed and joined after the closed column list,
					// giving INSERT INTO CONFIG_PURCHASING ([A],[B]) VALUES (@A,@B).
					valueClause.Append(")");
					sql.Append(")");
					sql.Append(valueClause.ToString());
				}
				else
				{
					sql.Append(" DEFAULT VALUES");
				}

				// The 4-byte Int32 output parameter receives the new row's key. SET @identifier =
				// SCOPE_IDENTITY() sits in the same batch, so it reads the identity produced by
				// this INSERT in this scope, not one produced by a trigger on another table.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				sql.Append(" SET @identifier = SCOPE_IDENTITY()");

				// The batch runs, then GetParameterValue copies the output value into identifier.
				// This must happen before the finally block clears the parameters.
				DataAccessService.Execute(CommandType.Text, sql.ToString());
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException ex)
			{
				// 1205 is the SQL Server error number for a command chosen as a deadlock victim.
				// Only that number triggers a repeat, and only while reTryOnSqlException is true,
				// so there is at most one retry. Any other SqlException, or a second 1205, is
				// rethrown unchanged.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					// The failed attempt's parameters are removed before re-entering, because the
					// retry binds every parameter again from scratch.
					DataAccessService.ClearParameters();
					// The recursive call sets the identifier itself. This attempt therefore
					// returns at once instead of falling through to SetIdentifier with identifier
					// still 0.
					Insert(purchasingConfiguration, false);
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on success, on rethrow and after a retry, so the shared DataAccessService
				// never carries this command's parameters into the next one.
				DataAccessService.ClearParameters();
			}

			// Reached only after a successful Execute. It gives the in-memory entity the key the
			// database assigned.
			purchasingConfiguration.SetIdentifier(identifier);
		}


		/// <summary>
		/// Passing true permits a single re-run after a deadlock.
		/// </summary>
		internal virtual void Update(PurchasingConfiguration purchasingConfiguration)
		{
			Update(purchasingConfiguration, true);
		}

		private void Update(PurchasingConfiguration purchasingConfiguration, bool reTryOnSqlException)
		{
			ValidateEntity(purchasingConfiguration, "purchasingConfiguration");
			ValidateLoadSpan(purchasingConfiguration.LoadSpan, "purchasingConfiguration.LoadSpan");

			// The cast to the generated load span base exposes IsBaseDirty. When none of the base
			// fields is dirty, the method returns before adding any parameter or touching the
			// database.
			if (!((Entities.LoadSpans.Generated.PurchasingConfigurationLoadSpanBase)purchasingConfiguration.LoadSpan).IsBaseDirty)
			{
				return;
			}

			// Built as "UPDATE CONFIG_PURCHASING SET " plus one "[COLUMN] = @Param," per dirty
			// property. With only WhoToNotifyOnCanceled dirty, the final text is UPDATE
			// CONFIG_PURCHASING SET [NOTIFY_ON_CANCELED] = @WhoToNotifyOnCanceled WHERE ID =
			// @identifier.
			StringBuilder sql = new StringBuilder("UPDATE CONFIG_PURCHASING SET ");

			try
			{
				// As in Insert, only Dirty properties enter the SET list, so the stored values of
				// clean columns are left untouched.
				if (purchasingConfiguration.LoadSpan.IncludeCustomerWorkHistory.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@IncludeCustomerWorkHistory", DataDefinitionsBase.IncludeCustomerWorkHistoryColumn, purchasingConfiguration.IncludeCustomerWorkHistory);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.IncludeCustomerWorkHistory, " = @IncludeCustomerWorkHistory,");
				}

				if (purchasingConfiguration.LoadSpan.UseCustomFields.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@UseCustomFields", DataDefinitionsBase.UseCustomFieldsColumn, purchasingConfiguration.UseCustomFields);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.UseCustomFields, " = @UseCustomFields,");
				}

				if (purchasingConfiguration.LoadSpan.CustomFieldsTabName.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@CustomFieldsTabName", DataDefinitionsBase.CustomFieldsTabNameColumn, purchasingConfiguration.CustomFieldsTabName);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomFieldsTabName, " = @CustomFieldsTabName,");
				}

				// Notification enums are cast to int to match their Int32 ColumnInfo.
				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnInitiated.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnInitiated", DataDefinitionsBase.WhoToNotifyOnInitiatedColumn, (int)purchasingConfiguration.WhoToNotifyOnInitiated);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnInitiated, " = @WhoToNotifyOnInitiated,");
				}

				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnRequest.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnRequest", DataDefinitionsBase.WhoToNotifyOnRequestColumn, (int)purchasingConfiguration.WhoToNotifyOnRequest);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnRequest, " = @WhoToNotifyOnRequest,");
				}

				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnRequestApproved.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnRequestApproved", DataDefinitionsBase.WhoToNotifyOnRequestApprovedColumn, (int)purchasingConfiguration.WhoToNotifyOnRequestApproved);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnRequestApproved, " = @WhoToNotifyOnRequestApproved,");
				}

				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnRequestDeclined.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnRequestDeclined", DataDefinitionsBase.WhoToNotifyOnRequestDeclinedColumn, (int)purchasingConfiguration.WhoToNotifyOnRequestDeclined);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnRequestDeclined, " = @WhoToNotifyOnRequestDeclined,");
				}

				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnFinalApproval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnFinalApproval", DataDefinitionsBase.WhoToNotifyOnFinalApprovalColumn, (int)purchasingConfiguration.WhoToNotifyOnFinalApproval);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnFinalApproval, " = @WhoToNotifyOnFinalApproval,");
				}

				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnFinalDecline.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnFinalDecline", DataDefinitionsBase.WhoToNotifyOnFinalDeclineColumn, (int)purchasingConfiguration.WhoToNotifyOnFinalDecline);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnFinalDecline, " = @WhoToNotifyOnFinalDecline,");
				}

				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnCommentAdded.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnCommentAdded", DataDefinitionsBase.WhoToNotifyOnCommentAddedColumn, (int)purchasingConfiguration.WhoToNotifyOnCommentAdded);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnCommentAdded, " = @WhoToNotifyOnCommentAdded,");
				}

				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnCanceled.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnCanceled", DataDefinitionsBase.WhoToNotifyOnCanceledColumn, (int)purchasingConfiguration.WhoToNotifyOnCanceled);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnCanceled, " = @WhoToNotifyOnCanceled,");
				}

				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnSubmit.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnSubmit", DataDefinitionsBase.WhoToNotifyOnSubmitColumn, (int)purchasingConfiguration.WhoToNotifyOnSubmit);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnSubmit, " = @WhoToNotifyOnSubmit,");
				}

				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnItemsReceived.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnItemsReceived", DataDefinitionsBase.WhoToNotifyOnItemsReceivedColumn, (int)purchasingConfiguration.WhoToNotifyOnItemsReceived);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnItemsReceived, " = @WhoToNotifyOnItemsReceived,");
				}

				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnPurchaseStatusChange.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnPurchaseStatusChange", DataDefinitionsBase.WhoToNotifyOnPurchaseStatusChangeColumn, (int)purchasingConfiguration.WhoToNotifyOnPurchaseStatusChange);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnPurchaseStatusChange, " = @WhoToNotifyOnPurchaseStatusChange,");
				}

				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnAllItemsReceived.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnAllItemsReceived", DataDefinitionsBase.WhoToNotifyOnAllItemsReceivedColumn, (int)purchasingConfiguration.WhoToNotifyOnAllItemsReceived);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnAllItemsReceived, " = @WhoToNotifyOnAllItemsReceived,");
				}

				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnWorkHistoryAdded.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnWorkHistoryAdded", DataDefinitionsBase.WhoToNotifyOnWorkHistoryAddedColumn, (int)purchasingConfiguration.WhoToNotifyOnWorkHistoryAdded);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnWorkHistoryAdded, " = @WhoToNotifyOnWorkHistoryAdded,");
				}

				if (purchasingConfiguration.LoadSpan.IncludeWorkHistoryNotes.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@IncludeWorkHistoryNotes", DataDefinitionsBase.IncludeWorkHistoryNotesColumn, (int)purchasingConfiguration.IncludeWorkHistoryNotes);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.IncludeWorkHistoryNotes, " = @IncludeWorkHistoryNotes,");
				}

				if (purchasingConfiguration.LoadSpan.DefaultStatus.State == LoadSpanState.Dirty)
				{
					// A status whose IsNew is true clears the foreign key to NULL. A saved status
					// writes its Identifier.
					if (purchasingConfiguration.DefaultStatus.IsNew)
					{
						DataAccessService.AddParameter("@DefaultStatusIdentifier", DataDefinitionsBase.DefaultStatusIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@DefaultStatusIdentifier", DataDefinitionsBase.DefaultStatusIdentifierColumn, purchasingConfiguration.DefaultStatus.Identifier);
					}
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.DefaultStatusIdentifier, " = @DefaultStatusIdentifier,");
				}

				if (purchasingConfiguration.LoadSpan.DefaultClosedStatus.State == LoadSpanState.Dirty)
				{
					// Same handling for the closed status: new clears the key, saved writes its
					// Identifier.
					if (purchasingConfiguration.DefaultClosedStatus.IsNew)
					{
						DataAccessService.AddParameter("@DefaultClosedStatusIdentifier", DataDefinitionsBase.DefaultClosedStatusIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@DefaultClosedStatusIdentifier", DataDefinitionsBase.DefaultClosedStatusIdentifierColumn, purchasingConfiguration.DefaultClosedStatus.Identifier);
					}
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.DefaultClosedStatusIdentifier, " = @DefaultClosedStatusIdentifier,");
				}

				if (purchasingConfiguration.LoadSpan.DefaultApprovalCycle.State == LoadSpanState.Dirty)
				{
					// Same handling for the approval cycle key.
					if (purchasingConfiguration.DefaultApprovalCycle.IsNew)
					{
						DataAccessService.AddParameter("@DefaultApprovalCycleIdentifier", DataDefinitionsBase.DefaultApprovalCycleIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@DefaultApprovalCycleIdentifier", DataDefinitionsBase.DefaultApprovalCycleIdentifierColumn, purchasingConfiguration.DefaultApprovalCycle.Identifier);
					}
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.DefaultApprovalCycleIdentifier, " = @DefaultApprovalCycleIdentifier,");
				}

				// remove the last comma
				sql.Remove(sql.Length - 1, 1);
				// After the trailing comma is trimmed, the WHERE clause limits the change to the
				// row whose ID equals the entity's Identifier. That value is bound on the next
				// line.
				sql.Append(" WHERE ID = @identifier");

				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchasingConfiguration.Identifier);

				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			catch (SqlException ex)
			{
				// Same single-retry rule as Insert. No return is needed after the recursive call,
				// because only the finally block remains.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					Update(purchasingConfiguration, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Clears the parameters whether the update succeeded, was retried or rethrew.
				DataAccessService.ClearParameters();
			}
		}
		#endregion

		#region FillEntity Methods

		protected PurchasingConfiguration Load(Entities.Generated.PurchasingConfigurationBase purchasingConfiguration)
		{
			ValidateEntity(purchasingConfiguration, "purchasingConfiguration");

			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				// The parameter stays bound through the whole inner Load, including its possible
				// retry, because only this finally block clears it.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchasingConfiguration.Identifier);
				return Load(purchasingConfiguration, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Passing true allows one deadlock retry.
		/// </summary>
		protected PurchasingConfiguration Load(Entities.Generated.PurchasingConfigurationBase purchasingConfiguration, EntityQuery entityQuery)
		{
			return Load(purchasingConfiguration, entityQuery, true);
		}

		private PurchasingConfiguration Load(Entities.Generated.PurchasingConfigurationBase purchasingConfiguration, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(purchasingConfiguration, "purchasingConfiguration");

			IDataReader reader = null;

			try
			{
				// Columns come from the entity's own load span. This overload of GetReader applies
				// the default timeout of 30, not entityQuery.SqlTimeout.
				reader = GetReader(purchasingConfiguration.LoadSpan, entityQuery);

				// Only the first row is used, and any further rows are ignored. A null reader or
				// an empty result throws EntryNotFoundException, recording the identifier under
				// the key "Identifier".
				if (reader != null && reader.Read())
				{
					return LoadFromReader((PurchasingConfiguration)purchasingConfiguration, reader);
				}
				else
				{
					EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					entryNotFoundException.AdditionalInformation.Add("Identifier", purchasingConfiguration.Identifier.ToString());
					throw entryNotFoundException;
				}
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					// The failed attempt's reader is closed before the retry opens a new one.
					if (reader != null)
					{
						reader.Close();
					}
					// The recursive call passes false, so a second deadlock propagates to the
					// caller.
					return Load(purchasingConfiguration, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Closes the reader on success, on a thrown not-found exception and on rethrow
				// alike.
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Unlike the entity overload, this one creates the entity from the row it reads, using the
		/// given load span.
		/// </summary>
		protected PurchasingConfiguration Load(PurchasingConfigurationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		private PurchasingConfiguration Load(PurchasingConfigurationLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{

					// The key comes from the "ID" column, which GetColumnsToSelect always lists
					// first, with 0 as the fallback. The new entity receives that key and the
					// caller's load span before its properties are filled.
					int identifier = DataAccessHelper.GetValueFromReader(reader, "ID", 0);

					PurchasingConfiguration purchasingConfiguration = new PurchasingConfiguration(identifier, loadSpan);
					return LoadFromReader(purchasingConfiguration, reader);
				}
				else
				{
					// An empty result is reported as null rather than as an exception, so callers
					// must check the return value.
					return null;
				}
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					if (reader != null)
					{
						reader.Close();
					}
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
		/// Uses the query's SqlTimeout when a query is supplied, otherwise 30.
		/// </summary>
		protected virtual PurchasingConfigurationCollection LoadCollection(PurchasingConfigurationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		protected virtual PurchasingConfigurationCollection LoadCollection(PurchasingConfigurationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Returns an empty collection, not null, when no row matches.
		/// </summary>
		private PurchasingConfigurationCollection LoadCollection(PurchasingConfigurationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			PurchasingConfigurationCollection collectionToReturn = new PurchasingConfigurationCollection();

			try
			{
				// Unlike the single-row Load paths, this passes the caller's commandTimeout
				// through to GetReader.
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read())
				{
					// IsLoading is raised before the first Add and lowered after the last. It is
					// only touched when at least one row exists.
					collectionToReturn.IsLoading = true;

					PurchasingConfiguration purchasingConfiguration = null;

					// A do-while is used because the first Read already placed the reader on row
					// one. Each pass builds an entity from that row's ID and the shared loadSpan,
					// fills it and adds it, so all entities in the collection reference one load
					// span instance. Three matching rows give three entities in reader order.
					do
					{
						purchasingConfiguration = new PurchasingConfiguration(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						collectionToReturn.Add(LoadFromReader(purchasingConfiguration, reader));
					} while (reader.Read());

					collectionToReturn.IsLoading = false;
				}

				return collectionToReturn;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					if (reader != null)
					{
						reader.Close();
					}
					// The retry keeps the same timeout and passes false, so it happens at most
					// once.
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
		/// Same timeout fallback as LoadCollection: the query's SqlTimeout, or 30 without a query.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return GetCollectionCount(entityQuery, 30);
			}
		}

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Builds SELECT COUNT(CONFIG_PURCHASING.ID) FROM CONFIG_PURCHASING, then appends the
		/// query's joins and resolved WHERE clause. The count thus applies the same filter as a
		/// LoadCollection with the same query, without sorting or paging.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder sqlCommandToExecute = new StringBuilder();
			sqlCommandToExecute.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				sqlCommandToExecute.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sqlCommandToExecute.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// The scalar result is cast straight to int. This method neither adds nor clears
				// parameters, so any parameter the WHERE clause references must already be bound
				// by the caller.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sqlCommandToExecute.ToString(), commandTimeout);
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					// No reader is open here, so the retry simply re-executes once with false.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Convenience overload with a fixed timeout of 30 for callers that give none.
		/// </summary>
		protected IDataReader GetReader(PurchasingConfigurationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30);
		}

		protected IDataReader GetReader(PurchasingConfigurationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			// The text carries the load span's column list and, when a query is given, its joins,
			// filter, sort and paging. Parameters it refers to must already be bound on the
			// DataAccessService.
			string sqlCommandToExecute = GetSelectStatement(loadSpan, entityQuery);

			// Execute returns an open reader through the out parameter. Closing it is the caller's
			// job, and every Load overload does so in finally.
			DataAccessService.Execute(CommandType.Text, sqlCommandToExecute, out reader, commandTimeout);

			return reader;
		}

		/// <summary>
		/// Copies values from the reader's current row into the entity. It never calls Read, so the
		/// caller must already have positioned the reader.
		/// </summary>
		protected PurchasingConfiguration LoadFromReader(PurchasingConfiguration purchasingConfiguration, IDataReader reader)
		{
			ValidateEntity(purchasingConfiguration, "purchasingConfiguration");

			// When LoadProperties is false nothing is read and the entity is returned unchanged.
			// Otherwise every assignment runs between SetLoadingStatus(true) and
			// SetLoadingStatus(false).
			if (purchasingConfiguration.LoadSpan.LoadProperties)
			{
				purchasingConfiguration.SetLoadingStatus(true);
				// Each property is read only when its span asks for it and it is not Dirty.
				// GetColumnsToSelect applies the same test, so every column read here was
				// selected, and an unsaved in-memory change is not overwritten by the stored
				// value.
				if (purchasingConfiguration.LoadSpan.IncludeCustomerWorkHistory.Load &&
					purchasingConfiguration.LoadSpan.IncludeCustomerWorkHistory.State != LoadSpanState.Dirty)
				{
					purchasingConfiguration.IncludeCustomerWorkHistory = DataAccessHelper.GetValueFromReader(reader, "INCLUDE_CUSTOMER_WORK_HISTORY", false);
				}
				if (purchasingConfiguration.LoadSpan.UseCustomFields.Load &&
					purchasingConfiguration.LoadSpan.UseCustomFields.State != LoadSpanState.Dirty)
				{
					purchasingConfiguration.UseCustomFields = DataAccessHelper.GetValueFromReader(reader, "USE_CUSTOM_FIELDS", false);
				}
				if (purchasingConfiguration.LoadSpan.CustomFieldsTabName.Load &&
					purchasingConfiguration.LoadSpan.CustomFieldsTabName.State != LoadSpanState.Dirty)
				{
					// The fallbacks passed in are false for the two flags and string.Empty for the
					// tab name.
					purchasingConfiguration.CustomFieldsTabName = DataAccessHelper.GetValueFromReader(reader, "CUSTOM_FIELD_TAB_NAME", string.Empty);
				}
				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnInitiated.Load &&
					purchasingConfiguration.LoadSpan.WhoToNotifyOnInitiated.State != LoadSpanState.Dirty)
				{
					// Notification columns hold the enum's int value and are cast back to
					// IncidentNotificationRecipient, with 0 as the fallback.
					purchasingConfiguration.WhoToNotifyOnInitiated = (IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "NOTIFY_ON_INITIATED", 0);
				}
				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnRequest.Load &&
					purchasingConfiguration.LoadSpan.WhoToNotifyOnRequest.State != LoadSpanState.Dirty)
				{
					purchasingConfiguration.WhoToNotifyOnRequest = (IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "NOTIFY_ON_REQUEST", 0);
				}
				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnRequestApproved.Load &&
					purchasingConfiguration.LoadSpan.WhoToNotifyOnRequestApproved.State != LoadSpanState.Dirty)
				{
					purchasingConfiguration.WhoToNotifyOnRequestApproved = (IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "NOTIFY_ON_REQUEST_APPROVED", 0);
				}
				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnRequestDeclined.Load &&
					purchasingConfiguration.LoadSpan.WhoToNotifyOnRequestDeclined.State != LoadSpanState.Dirty)
				{
					purchasingConfiguration.WhoToNotifyOnRequestDeclined = (IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "NOTIFY_ON_REQUEST_DECLINED", 0);
				}
				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnFinalApproval.Load &&
					purchasingConfiguration.LoadSpan.WhoToNotifyOnFinalApproval.State != LoadSpanState.Dirty)
				{
					purchasingConfiguration.WhoToNotifyOnFinalApproval = (IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "NOTIFY_ON_FINAL_APPROVAL", 0);
				}
				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnFinalDecline.Load &&
					purchasingConfiguration.LoadSpan.WhoToNotifyOnFinalDecline.State != LoadSpanState.Dirty)
				{
					purchasingConfiguration.WhoToNotifyOnFinalDecline = (IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "NOTIFY_ON_FINAL_DECLINE", 0);
				}
				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnCommentAdded.Load &&
					purchasingConfiguration.LoadSpan.WhoToNotifyOnCommentAdded.State != LoadSpanState.Dirty)
				{
					purchasingConfiguration.WhoToNotifyOnCommentAdded = (IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "NOTIFY_ON_COMMENT_ADDED", 0);
				}
				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnCanceled.Load &&
					purchasingConfiguration.LoadSpan.WhoToNotifyOnCanceled.State != LoadSpanState.Dirty)
				{
					purchasingConfiguration.WhoToNotifyOnCanceled = (IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "NOTIFY_ON_CANCELED", 0);
				}
				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnSubmit.Load &&
					purchasingConfiguration.LoadSpan.WhoToNotifyOnSubmit.State != LoadSpanState.Dirty)
				{
					purchasingConfiguration.WhoToNotifyOnSubmit = (IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "NOTIFY_ON_SUBMIT", 0);
				}
				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnItemsReceived.Load &&
					purchasingConfiguration.LoadSpan.WhoToNotifyOnItemsReceived.State != LoadSpanState.Dirty)
				{
					purchasingConfiguration.WhoToNotifyOnItemsReceived = (IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "NOTIFY_ON_ITEMS_REC", 0);
				}
				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnPurchaseStatusChange.Load &&
					purchasingConfiguration.LoadSpan.WhoToNotifyOnPurchaseStatusChange.State != LoadSpanState.Dirty)
				{
					purchasingConfiguration.WhoToNotifyOnPurchaseStatusChange = (IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "NOTIFY_ON_PO_STATUS_CHANGE", 0);
				}
				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnAllItemsReceived.Load &&
					purchasingConfiguration.LoadSpan.WhoToNotifyOnAllItemsReceived.State != LoadSpanState.Dirty)
				{
					purchasingConfiguration.WhoToNotifyOnAllItemsReceived = (IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "NOTIFY_ON_ALL_ITEMS_REC", 0);
				}
				if (purchasingConfiguration.LoadSpan.WhoToNotifyOnWorkHistoryAdded.Load &&
					purchasingConfiguration.LoadSpan.WhoToNotifyOnWorkHistoryAdded.State != LoadSpanState.Dirty)
				{
					purchasingConfiguration.WhoToNotifyOnWorkHistoryAdded = (IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "NOTIFY_ON_WORK_HISTORY_ADD", 0);
				}
				if (purchasingConfiguration.LoadSpan.IncludeWorkHistoryNotes.Load &&
					purchasingConfiguration.LoadSpan.IncludeWorkHistoryNotes.State != LoadSpanState.Dirty)
				{
					// Cast back to CustomerWorkHistoryPostMethod, with -1 as the fallback instead
					// of the 0 used for the notification enums.
					purchasingConfiguration.IncludeWorkHistoryNotes = (CustomerWorkHistoryPostMethod)(DataAccessHelper.GetValueFromReader(reader, "INCLUDE_WORK_HISTORY_NOTES", -1));
				}


				// Reused as scratch space for each of the three related keys below.
				int identifier = 0;
				
				if (purchasingConfiguration.LoadSpan.DefaultStatus.Load &&
					purchasingConfiguration.LoadSpan.DefaultStatus.State != LoadSpanState.Dirty)
				{
					// With ID_DEFAULT_STATUS 7 and a current DefaultStatus whose Identifier is
					// already 7, the existing object is kept along with whatever it has loaded.
					// With 9 it is replaced by new PurchaseStatus(9). With 0 or less it becomes a
					// parameterless new PurchaseStatus. The comparison reads the current
					// DefaultStatus, so that property must hold an object when this runs.
					identifier = DataAccessHelper.GetValueFromReader(reader, "ID_DEFAULT_STATUS", 0);
					if (identifier > 0)
					{
						if (identifier != purchasingConfiguration.DefaultStatus.Identifier)
						{							
							purchasingConfiguration.DefaultStatus = new PurchaseStatus(identifier);
						}
					}
					else
					{
						purchasingConfiguration.DefaultStatus = new PurchaseStatus();
					}
				}
				if (purchasingConfiguration.LoadSpan.DefaultClosedStatus.Load &&
					purchasingConfiguration.LoadSpan.DefaultClosedStatus.State != LoadSpanState.Dirty)
				{
					// Same keep, replace or reset rule for the closed status, driven by
					// ID_DEFAULT_CLOSED_STATUS.
					identifier = DataAccessHelper.GetValueFromReader(reader, "ID_DEFAULT_CLOSED_STATUS", 0);
					if (identifier > 0)
					{
						if (identifier != purchasingConfiguration.DefaultClosedStatus.Identifier)
						{							
							purchasingConfiguration.DefaultClosedStatus = new PurchaseStatus(identifier);
						}
					}
					else
					{
						purchasingConfiguration.DefaultClosedStatus = new PurchaseStatus();
					}
				}
				if (purchasingConfiguration.LoadSpan.DefaultApprovalCycle.Load &&
					purchasingConfiguration.LoadSpan.DefaultApprovalCycle.State != LoadSpanState.Dirty)
				{
					// Same rule for the approval cycle, reading ID_APPROVAL_CYCLE and creating
					// ApprovalCycle objects.
					identifier = DataAccessHelper.GetValueFromReader(reader, "ID_APPROVAL_CYCLE", 0);
					if (identifier > 0)
					{
						if (identifier != purchasingConfiguration.DefaultApprovalCycle.Identifier)
						{							
							purchasingConfiguration.DefaultApprovalCycle = new ApprovalCycle(identifier);
						}
					}
					else
					{
						purchasingConfiguration.DefaultApprovalCycle = new ApprovalCycle();
					}
				}				
				
				

				purchasingConfiguration.SetLoadingStatus(false);
			}

			// Returns the instance it was given, filled or not.
			return purchasingConfiguration;
		}

		/// <summary>
		/// Without paging the result is SELECT &lt;columns&gt; FROM CONFIG_PURCHASING
		/// &lt;joins&gt;&lt;where&gt; ORDER BY &lt;sort&gt;. Each clause after FROM is added only
		/// when a query is supplied, and ORDER BY only when the query has a sort expression.
		/// </summary>
		protected string GetSelectStatement(PurchasingConfigurationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder sqlCommandToExecute = new StringBuilder("SELECT ");

			string columnsOnTable = GetColumnsToSelect(loadSpan);

			sqlCommandToExecute.Append(columnsOnTable);

			// Paging adds a RowNum column from ROW_NUMBER. It is ordered by the resolved sort
			// expression or, when none is given, by CONFIG_PURCHASING.ID.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				sqlCommandToExecute.Append(", ROW_NUMBER() OVER(ORDER BY ");

				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					sqlCommandToExecute.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					sqlCommandToExecute.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}
				sqlCommandToExecute.Append(") as RowNum");
			}

			// The trailing space separates the table name from the join and WHERE text appended
			// next.
			sqlCommandToExecute.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				sqlCommandToExecute.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sqlCommandToExecute.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// ORDER BY is added only without paging. With paging, the order is carried by the OVER
			// clause and by the outer ORDER BY RowNum.
			if ((entityQuery != null) && (!string.IsNullOrEmpty(entityQuery.SortExpression)) && (!entityQuery.EnablePaging))
			{
				sqlCommandToExecute.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// With StartRowIndex 20 and MaximumRows 10, the query becomes SELECT <columns>
				// FROM ( ...inner query... ) as CONFIG_PURCHASING WHERE RowNum BETWEEN 21 AND 30
				// ORDER BY RowNum. The derived table takes the table's own name, so the same
				// CONFIG_PURCHASING-qualified column list resolves in the outer SELECT and RowNum
				// is left out of the result.
				sqlCommandToExecute.Insert(0, string.Format("SELECT {0} FROM (", columnsOnTable));
				sqlCommandToExecute.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sqlCommandToExecute.ToString();
		}

		/// <summary>
		/// Produces a comma-separated column list that always starts with the unbracketed
		/// CONFIG_PURCHASING.ID. If only UseCustomFields is requested, the result is
		/// CONFIG_PURCHASING.ID, CONFIG_PURCHASING.[USE_CUSTOM_FIELDS].
		/// </summary>
		protected string GetColumnsToSelect(PurchasingConfigurationLoadSpan loadSpan)
		{
			StringBuilder sqlCommandToExecute = new StringBuilder();

			sqlCommandToExecute.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// Dirty properties are left out because LoadFromReader keeps their in-memory values.
			// This method and LoadFromReader must keep identical conditions for each property.
			if (loadSpan.IncludeCustomerWorkHistory.Load && loadSpan.IncludeCustomerWorkHistory.State != LoadSpanState.Dirty)
			{
				sqlCommandToExecute.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IncludeCustomerWorkHistory);
			}

			if (loadSpan.UseCustomFields.Load && loadSpan.UseCustomFields.State != LoadSpanState.Dirty)
			{
				sqlCommandToExecute.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.UseCustomFields);
			}

			if (loadSpan.CustomFieldsTabName.Load && loadSpan.CustomFieldsTabName.State != LoadSpanState.Dirty)
			{
				sqlCommandToExecute.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomFieldsTabName);
			}

			if (loadSpan.WhoToNotifyOnInitiated.Load && loadSpan.WhoToNotifyOnInitiated.State != LoadSpanState.Dirty)
			{
				sqlCommandToExecute.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnInitiated);
			}

			if (loadSpan.WhoToNotifyOnRequest.Load && loadSpan.WhoToNotifyOnRequest.State != LoadSpanState.Dirty)
			{
				sqlCommandToExecute.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnRequest);
			}

			if (loadSpan.WhoToNotifyOnRequestApproved.Load && loadSpan.WhoToNotifyOnRequestApproved.State != LoadSpanState.Dirty)
			{
				sqlCommandToExecute.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnRequestApproved);
			}

			if (loadSpan.WhoToNotifyOnRequestDeclined.Load && loadSpan.WhoToNotifyOnRequestDeclined.State != LoadSpanState.Dirty)
			{
				sqlCommandToExecute.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnRequestDeclined);
			}

			if (loadSpan.WhoToNotifyOnFinalApproval.Load && loadSpan.WhoToNotifyOnFinalApproval.State != LoadSpanState.Dirty)
			{
				sqlCommandToExecute.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnFinalApproval);
			}

			if (loadSpan.WhoToNotifyOnFinalDecline.Load && loadSpan.WhoToNotifyOnFinalDecline.State != LoadSpanState.Dirty)
			{
				sqlCommandToExecute.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnFinalDecline);
			}

			if (loadSpan.WhoToNotifyOnCommentAdded.Load && loadSpan.WhoToNotifyOnCommentAdded.State != LoadSpanState.Dirty)
			{
				sqlCommandToExecute.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnCommentAdded);
			}

			if (loadSpan.WhoToNotifyOnCanceled.Load && loadSpan.WhoToNotifyOnCanceled.State != LoadSpanState.Dirty)
			{
				sqlCommandToExecute.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnCanceled);
			}

			if (loadSpan.WhoToNotifyOnSubmit.Load && loadSpan.WhoToNotifyOnSubmit.State != LoadSpanState.Dirty)
			{
				sqlCommandToExecute.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnSubmit);
			}

			if (loadSpan.WhoToNotifyOnItemsReceived.Load && loadSpan.WhoToNotifyOnItemsReceived.State != LoadSpanState.Dirty)
			{
				sqlCommandToExecute.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnItemsReceived);
			}

			if (loadSpan.WhoToNotifyOnPurchaseStatusChange.Load && loadSpan.WhoToNotifyOnPurchaseStatusChange.State != LoadSpanState.Dirty)
			{
				sqlCommandToExecute.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnPurchaseStatusChange);
			}

			if (loadSpan.WhoToNotifyOnAllItemsReceived.Load && loadSpan.WhoToNotifyOnAllItemsReceived.State != LoadSpanState.Dirty)
			{
				sqlCommandToExecute.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnAllItemsReceived);
			}

			if (loadSpan.WhoToNotifyOnWorkHistoryAdded.Load && loadSpan.WhoToNotifyOnWorkHistoryAdded.State != LoadSpanState.Dirty)
			{
				sqlCommandToExecute.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnWorkHistoryAdded);
			}

			if (loadSpan.IncludeWorkHistoryNotes.Load && loadSpan.IncludeWorkHistoryNotes.State != LoadSpanState.Dirty)
			{
				sqlCommandToExecute.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IncludeWorkHistoryNotes);
			}

			// Related entities contribute only their foreign key column. Their own fields are
			// neither joined nor read here.
			if (loadSpan.DefaultStatus.Load && loadSpan.DefaultStatus.State != LoadSpanState.Dirty)
			{
				sqlCommandToExecute.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DefaultStatusIdentifier);
			}

			if (loadSpan.DefaultClosedStatus.Load && loadSpan.DefaultClosedStatus.State != LoadSpanState.Dirty)
			{
				sqlCommandToExecute.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DefaultClosedStatusIdentifier);
			}

			if (loadSpan.DefaultApprovalCycle.Load && loadSpan.DefaultApprovalCycle.State != LoadSpanState.Dirty)
			{
				sqlCommandToExecute.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DefaultApprovalCycleIdentifier);
			}

			return sqlCommandToExecute.ToString();
		}
		#endregion

		#region DataDefinitionsBase

		/// <summary>
		/// Holds the table name, each column name, and ColumnInfo descriptors that pair a column
		/// with its parameter type and, for some, a size. The same constants feed the SQL text and
		/// the parameter bindings above.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region Tables

			/// <summary>
			/// Used as the FROM target and as the default alias when a caller passes none.
			/// </summary>
			public const string Table = "CONFIG_PURCHASING";

			#endregion

			#region Columns

			/// <summary>
			/// Primary key column. AddJoinsForPropertyName also uses it as the key column on the
			/// joined tables.
			/// </summary>
			public const string Identifier = "ID";
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(DataDefinitionsBase.Identifier, ParameterType.Int32);
			public const string IncludeCustomerWorkHistory = "INCLUDE_CUSTOMER_WORK_HISTORY";
			public static readonly ColumnInfo IncludeCustomerWorkHistoryColumn = new ColumnInfo(DataDefinitionsBase.IncludeCustomerWorkHistory, ParameterType.Boolean);
			public const string UseCustomFields = "USE_CUSTOM_FIELDS";
			public static readonly ColumnInfo UseCustomFieldsColumn = new ColumnInfo(DataDefinitionsBase.UseCustomFields, ParameterType.Boolean, 1);
			public const string CustomFieldsTabName = "CUSTOM_FIELD_TAB_NAME";
			/// <summary>
			/// The tab name parameter is declared as a string of size 50.
			/// </summary>
			public static readonly ColumnInfo CustomFieldsTabNameColumn = new ColumnInfo(DataDefinitionsBase.CustomFieldsTabName, ParameterType.String, 50);
			public const string WhoToNotifyOnInitiated = "NOTIFY_ON_INITIATED";
			public static readonly ColumnInfo WhoToNotifyOnInitiatedColumn = new ColumnInfo(DataDefinitionsBase.WhoToNotifyOnInitiated, ParameterType.Int32);
			public const string WhoToNotifyOnRequest = "NOTIFY_ON_REQUEST";
			public static readonly ColumnInfo WhoToNotifyOnRequestColumn = new ColumnInfo(DataDefinitionsBase.WhoToNotifyOnRequest, ParameterType.Int32);
			public const string WhoToNotifyOnRequestApproved = "NOTIFY_ON_REQUEST_APPROVED";
			public static readonly ColumnInfo WhoToNotifyOnRequestApprovedColumn = new ColumnInfo(DataDefinitionsBase.WhoToNotifyOnRequestApproved, ParameterType.Int32);
			public const string WhoToNotifyOnRequestDeclined = "NOTIFY_ON_REQUEST_DECLINED";
			public static readonly ColumnInfo WhoToNotifyOnRequestDeclinedColumn = new ColumnInfo(DataDefinitionsBase.WhoToNotifyOnRequestDeclined, ParameterType.Int32);
			public const string WhoToNotifyOnFinalApproval = "NOTIFY_ON_FINAL_APPROVAL";
			public static readonly ColumnInfo WhoToNotifyOnFinalApprovalColumn = new ColumnInfo(DataDefinitionsBase.WhoToNotifyOnFinalApproval, ParameterType.Int32);
			public const string WhoToNotifyOnFinalDecline = "NOTIFY_ON_FINAL_DECLINE";
			public static readonly ColumnInfo WhoToNotifyOnFinalDeclineColumn = new ColumnInfo(DataDefinitionsBase.WhoToNotifyOnFinalDecline, ParameterType.Int32);
			public const string WhoToNotifyOnCommentAdded = "NOTIFY_ON_COMMENT_ADDED";
			public static readonly ColumnInfo WhoToNotifyOnCommentAddedColumn = new ColumnInfo(DataDefinitionsBase.WhoToNotifyOnCommentAdded, ParameterType.Int32);
			public const string WhoToNotifyOnCanceled = "NOTIFY_ON_CANCELED";
			public static readonly ColumnInfo WhoToNotifyOnCanceledColumn = new ColumnInfo(DataDefinitionsBase.WhoToNotifyOnCanceled, ParameterType.Int32);
			public const string WhoToNotifyOnSubmit = "NOTIFY_ON_SUBMIT";
			public static readonly ColumnInfo WhoToNotifyOnSubmitColumn = new ColumnInfo(DataDefinitionsBase.WhoToNotifyOnSubmit, ParameterType.Int32);
			public const string WhoToNotifyOnItemsReceived = "NOTIFY_ON_ITEMS_REC";
			public static readonly ColumnInfo WhoToNotifyOnItemsReceivedColumn = new ColumnInfo(DataDefinitionsBase.WhoToNotifyOnItemsReceived, ParameterType.Int32);
			public const string WhoToNotifyOnPurchaseStatusChange = "NOTIFY_ON_PO_STATUS_CHANGE";
			public static readonly ColumnInfo WhoToNotifyOnPurchaseStatusChangeColumn = new ColumnInfo(DataDefinitionsBase.WhoToNotifyOnPurchaseStatusChange, ParameterType.Int32);
			public const string WhoToNotifyOnAllItemsReceived = "NOTIFY_ON_ALL_ITEMS_REC";
			public static readonly ColumnInfo WhoToNotifyOnAllItemsReceivedColumn = new ColumnInfo(DataDefinitionsBase.WhoToNotifyOnAllItemsReceived, ParameterType.Int32);
			public const string WhoToNotifyOnWorkHistoryAdded = "NOTIFY_ON_WORK_HISTORY_ADD";
			public static readonly ColumnInfo WhoToNotifyOnWorkHistoryAddedColumn = new ColumnInfo(DataDefinitionsBase.WhoToNotifyOnWorkHistoryAdded, ParameterType.Int32);
			public const string IncludeWorkHistoryNotes = "INCLUDE_WORK_HISTORY_NOTES";
			public static readonly ColumnInfo IncludeWorkHistoryNotesColumn = new ColumnInfo(DataDefinitionsBase.IncludeWorkHistoryNotes, ParameterType.Int32);
			/// <summary>
			/// The three foreign key columns linking to status and approval cycle rows. Their names
			/// also appear inside the join aliases built below.
			/// </summary>
			public const string DefaultStatusIdentifier = "ID_DEFAULT_STATUS";
			public static readonly ColumnInfo DefaultStatusIdentifierColumn = new ColumnInfo(DataDefinitionsBase.DefaultStatusIdentifier, ParameterType.Int32);
			public const string DefaultClosedStatusIdentifier = "ID_DEFAULT_CLOSED_STATUS";
			public static readonly ColumnInfo DefaultClosedStatusIdentifierColumn = new ColumnInfo(DataDefinitionsBase.DefaultClosedStatusIdentifier, ParameterType.Int32);
			public const string DefaultApprovalCycleIdentifier = "ID_APPROVAL_CYCLE";
			public static readonly ColumnInfo DefaultApprovalCycleIdentifierColumn = new ColumnInfo(DataDefinitionsBase.DefaultApprovalCycleIdentifier, ParameterType.Int32);

			#endregion

			#region Methods

			/// <summary>
			/// Turns a property expression from a sort or filter into a qualified column
			/// expression. The input is a property name alone or followed by a space and more text.
			/// For example, "UseCustomFields DESC" with no alias becomes
			/// "CONFIG_PURCHASING.USE_CUSTOM_FIELDS DESC".
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A null or empty alias falls back to the table name.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				string tableAliasDot = tableAlias + ".";

				// For a dotted path on a related property, the prefix is stripped and the related
				// provider resolves the rest against the alias "<related table>__<foreign key
				// column>". AddJoinsForPropertyName gives its join that same alias, and the two
				// must stay in step for the column to name a joined table.
				if (valueContainingPropertyName.StartsWith("DefaultStatus."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultStatus.", string.Empty);
					return PurchaseStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", PurchaseStatusProviderBase.DataDefinitionsBase.Table, DataDefinitionsBase.DefaultStatusIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("DefaultClosedStatus."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultClosedStatus.", string.Empty);
					return PurchaseStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", PurchaseStatusProviderBase.DataDefinitionsBase.Table, DataDefinitionsBase.DefaultClosedStatusIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("DefaultApprovalCycle."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultApprovalCycle.", string.Empty);
					return ApprovalCycleProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", ApprovalCycleProviderBase.DataDefinitionsBase.Table, DataDefinitionsBase.DefaultApprovalCycleIdentifier));
				}

				// Matching on Equals, or on the name plus a space, stops one name from catching a
				// longer one that begins with it. "WhoToNotifyOnRequestApproved DESC" fails the
				// "WhoToNotifyOnRequest " test and reaches its own branch.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					// Replace substitutes every occurrence of the property name in the string with
					// the qualified column.
					return valueContainingPropertyName.Replace("Identifier", tableAliasDot + DataDefinitionsBase.Identifier);
				}
				else if (valueContainingPropertyName.Equals("IncludeCustomerWorkHistory") || valueContainingPropertyName.StartsWith("IncludeCustomerWorkHistory "))
				{
					return valueContainingPropertyName.Replace("IncludeCustomerWorkHistory", tableAliasDot + DataDefinitionsBase.IncludeCustomerWorkHistory);
				}
				else if (valueContainingPropertyName.Equals("UseCustomFields") || valueContainingPropertyName.StartsWith("UseCustomFields "))
				{
					return valueContainingPropertyName.Replace("UseCustomFields", tableAliasDot + DataDefinitionsBase.UseCustomFields);
				}
				else if (valueContainingPropertyName.Equals("CustomFieldsTabName") || valueContainingPropertyName.StartsWith("CustomFieldsTabName "))
				{
					return valueContainingPropertyName.Replace("CustomFieldsTabName", tableAliasDot + DataDefinitionsBase.CustomFieldsTabName);
				}
				else if (valueContainingPropertyName.Equals("WhoToNotifyOnInitiated") || valueContainingPropertyName.StartsWith("WhoToNotifyOnInitiated "))
				{
					return valueContainingPropertyName.Replace("WhoToNotifyOnInitiated", tableAliasDot + DataDefinitionsBase.WhoToNotifyOnInitiated);
				}
				else if (valueContainingPropertyName.Equals("WhoToNotifyOnRequest") || valueContainingPropertyName.StartsWith("WhoToNotifyOnRequest "))
				{
					return valueContainingPropertyName.Replace("WhoToNotifyOnRequest", tableAliasDot + DataDefinitionsBase.WhoToNotifyOnRequest);
				}
				else if (valueContainingPropertyName.Equals("WhoToNotifyOnRequestApproved") || valueContainingPropertyName.StartsWith("WhoToNotifyOnRequestApproved "))
				{
					return valueContainingPropertyName.Replace("WhoToNotifyOnRequestApproved", tableAliasDot + DataDefinitionsBase.WhoToNotifyOnRequestApproved);
				}
				else if (valueContainingPropertyName.Equals("WhoToNotifyOnRequestDeclined") || valueContainingPropertyName.StartsWith("WhoToNotifyOnRequestDeclined "))
				{
					return valueContainingPropertyName.Replace("WhoToNotifyOnRequestDeclined", tableAliasDot + DataDefinitionsBase.WhoToNotifyOnRequestDeclined);
				}
				else if (valueContainingPropertyName.Equals("WhoToNotifyOnFinalApproval") || valueContainingPropertyName.StartsWith("WhoToNotifyOnFinalApproval "))
				{
					return valueContainingPropertyName.Replace("WhoToNotifyOnFinalApproval", tableAliasDot + DataDefinitionsBase.WhoToNotifyOnFinalApproval);
				}
				else if (valueContainingPropertyName.Equals("WhoToNotifyOnFinalDecline") || valueContainingPropertyName.StartsWith("WhoToNotifyOnFinalDecline "))
				{
					return valueContainingPropertyName.Replace("WhoToNotifyOnFinalDecline", tableAliasDot + DataDefinitionsBase.WhoToNotifyOnFinalDecline);
				}
				else if (valueContainingPropertyName.Equals("WhoToNotifyOnCommentAdded") || valueContainingPropertyName.StartsWith("WhoToNotifyOnCommentAdded "))
				{
					return valueContainingPropertyName.Replace("WhoToNotifyOnCommentAdded", tableAliasDot + DataDefinitionsBase.WhoToNotifyOnCommentAdded);
				}
				else if (valueContainingPropertyName.Equals("WhoToNotifyOnCanceled") || valueContainingPropertyName.StartsWith("WhoToNotifyOnCanceled "))
				{
					return valueContainingPropertyName.Replace("WhoToNotifyOnCanceled", tableAliasDot + DataDefinitionsBase.WhoToNotifyOnCanceled);
				}
				else if (valueContainingPropertyName.Equals("WhoToNotifyOnSubmit") || valueContainingPropertyName.StartsWith("WhoToNotifyOnSubmit "))
				{
					return valueContainingPropertyName.Replace("WhoToNotifyOnSubmit", tableAliasDot + DataDefinitionsBase.WhoToNotifyOnSubmit);
				}
				else if (valueContainingPropertyName.Equals("WhoToNotifyOnItemsReceived") || valueContainingPropertyName.StartsWith("WhoToNotifyOnItemsReceived "))
				{
					return valueContainingPropertyName.Replace("WhoToNotifyOnItemsReceived", tableAliasDot + DataDefinitionsBase.WhoToNotifyOnItemsReceived);
				}
				else if (valueContainingPropertyName.Equals("WhoToNotifyOnPurchaseStatusChange") || valueContainingPropertyName.StartsWith("WhoToNotifyOnPurchaseStatusChange "))
				{
					return valueContainingPropertyName.Replace("WhoToNotifyOnPurchaseStatusChange", tableAliasDot + DataDefinitionsBase.WhoToNotifyOnPurchaseStatusChange);
				}
				else if (valueContainingPropertyName.Equals("WhoToNotifyOnAllItemsReceived") || valueContainingPropertyName.StartsWith("WhoToNotifyOnAllItemsReceived "))
				{
					return valueContainingPropertyName.Replace("WhoToNotifyOnAllItemsReceived", tableAliasDot + DataDefinitionsBase.WhoToNotifyOnAllItemsReceived);
				}
				else if (valueContainingPropertyName.Equals("WhoToNotifyOnWorkHistoryAdded") || valueContainingPropertyName.StartsWith("WhoToNotifyOnWorkHistoryAdded "))
				{
					return valueContainingPropertyName.Replace("WhoToNotifyOnWorkHistoryAdded", tableAliasDot + DataDefinitionsBase.WhoToNotifyOnWorkHistoryAdded);
				}
				else if (valueContainingPropertyName.Equals("IncludeWorkHistoryNotes") || valueContainingPropertyName.StartsWith("IncludeWorkHistoryNotes "))
				{
					return valueContainingPropertyName.Replace("IncludeWorkHistoryNotes", tableAliasDot + DataDefinitionsBase.IncludeWorkHistoryNotes);
				}
				else
				{
					// Any other name throws NotSupportedException quoting the input, so a sort or
					// filter on an unmapped property fails while the SQL is being built, before it
					// is executed.
					throw new System.NotSupportedException(string.Format(@"A supported property name was not found in ""{0}"".", valueContainingPropertyName));
				}
			}

			/// <summary>
			/// Adds to the shared joins list the JOIN a dotted related-property path needs. Plain
			/// property names add nothing.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				string joinTableAlias = null;

				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				if (valueContainingPropertyName.StartsWith("DefaultStatus."))
				{
					joinTableAlias = string.Format("{0}__{1}", PurchaseStatusProviderBase.DataDefinitionsBase.Table, DataDefinitionsBase.DefaultStatusIdentifier);
					// TrueForAll with a not-Contains test adds the join only when no existing
					// entry mentions the alias. Several sort or filter terms on the same related
					// property therefore produce one join.
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						// innerJoin chooses INNER JOIN, which drops configuration rows with no
						// related row, or LEFT OUTER JOIN, which keeps them with NULL related
						// columns. The text reads " <kind> JOIN <status table> AS <status
						// table>__ID_DEFAULT_STATUS ON CONFIG_PURCHASING.ID_DEFAULT_STATUS =
						// <status table>__ID_DEFAULT_STATUS.ID".
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER",
							PurchaseStatusProviderBase.DataDefinitionsBase.Table,
							joinTableAlias,
							tableAlias,
							DataDefinitionsBase.DefaultStatusIdentifier,
							DataDefinitionsBase.Identifier));
					}
				}

				if (valueContainingPropertyName.StartsWith("DefaultClosedStatus."))
				{
					joinTableAlias = string.Format("{0}__{1}", PurchaseStatusProviderBase.DataDefinitionsBase.Table, DataDefinitionsBase.DefaultClosedStatusIdentifier);
					// Same deduplicated join for the closed status, on ID_DEFAULT_CLOSED_STATUS
					// under its own alias.
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER",
							PurchaseStatusProviderBase.DataDefinitionsBase.Table,
							joinTableAlias,
							tableAlias,
							DataDefinitionsBase.DefaultClosedStatusIdentifier,
							DataDefinitionsBase.Identifier));
					}
				}

				if (valueContainingPropertyName.StartsWith("DefaultApprovalCycle."))
				{
					joinTableAlias = string.Format("{0}__{1}", ApprovalCycleProviderBase.DataDefinitionsBase.Table, DataDefinitionsBase.DefaultApprovalCycleIdentifier);
					// Same deduplicated join for the approval cycle table, on ID_APPROVAL_CYCLE.
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER",
							ApprovalCycleProviderBase.DataDefinitionsBase.Table,
							joinTableAlias,
							tableAlias,
							DataDefinitionsBase.DefaultApprovalCycleIdentifier,
							DataDefinitionsBase.Identifier));
					}

					// Call AddJoins on related property
					valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultApprovalCycle.", string.Empty);
					// The rest of the path is passed on with the new alias as the parent, so a
					// deeper approval-cycle path can add further joins chained from this one.
					ApprovalCycleProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}

			#endregion
		}
		#endregion
	}
}
