/*
 * Reads and writes rows of the PURCHASE_TEMPLATES table for PurchaseTemplate entities, and turns
 * property-name expressions from an EntityQuery into SQL columns, sort terms and joins. Reads flow
 * GetSelectStatement and GetColumnsToSelect into GetReader, then LoadFromReader copies each row
 * into an entity, limited to the columns the entity's load span asks for. Inserts and updates send
 * only the fields the load span marks dirty. Every method shares the parameter list held by
 * DataAccessService: it adds named parameters, executes, then clears the list in a finally block,
 * so parameters must be added before the command runs. Insert, Update, the Load overloads,
 * LoadCollection and GetCollectionCount catch a SqlException with number 1205, log a warning and
 * run the statement once more.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia;
using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.LoggingManagement;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Abstract base for the purchase template provider. ValidateIdentifier, ValidateEntity,
	/// ValidateLoadSpan and DataAccessService come from ProviderBase. The virtual members can be
	/// overridden by a derived provider.
	/// </summary>
	internal abstract class PurchaseTemplateProviderBase : ProviderBase
	{
		#region Get

		/// <summary>
		/// Builds a new entity that holds only the identifier and the requested load span, then
		/// fills it from the database through Load. A missing row ends in the
		/// EntryNotFoundException thrown by the private Load overload, not in a null result.
		/// </summary>
		internal virtual PurchaseTemplate Get(int identifier, PurchaseTemplateLoadSpan loadSpan)
		{
			// Both arguments are checked before any SQL is built, so bad input fails before a
			// parameter is added to the shared list.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			#region PurchaseTemplate

			// The load span passed here decides which columns GetColumnsToSelect puts in the
			// SELECT and which properties LoadFromReader sets.
			PurchaseTemplate purchaseTemplate = new PurchaseTemplate(identifier, loadSpan);
			return Load(purchaseTemplate);

			#endregion
		}

		#endregion

		#region Fill

		/// <summary>
		/// Refreshes an existing entity in place through the identifier-based Load. The argument
		/// must in fact be a PurchaseTemplate, because the private Load casts it before it maps the
		/// row.
		/// </summary>
		internal virtual void  Fill(PurchaseTemplateBase purchaseTemplate)
		{
			Load(purchaseTemplate);
		}

		#endregion

		#region Insert

		/// <summary>
		/// Public entry point. Passing true allows one more attempt when the first attempt fails
		/// with SqlException number 1205.
		/// </summary>
		internal virtual void Insert(PurchaseTemplate purchaseTemplate)
		{
			Insert(purchaseTemplate, true);
		}

		/// <summary>
		/// Builds a parameterised INSERT that names only the columns whose load span state is
		/// Dirty, runs it, and stores the new identity value on the entity. The retry flag is false
		/// on the second attempt, so there are never more than two attempts.
		/// </summary>
		private void Insert(PurchaseTemplate purchaseTemplate, bool reTryOnSqlException)
		{
			ValidateEntity(purchaseTemplate, "purchaseTemplate", false);
			ValidateLoadSpan(purchaseTemplate.LoadSpan, "purchaseTemplate.LoadSpan");

			// Stays 0 unless the output parameter is read after a successful execute. It is only
			// used after the try block completes normally.
			int newIdentifierValue = 0;
			try
			{
            	// The column list and the VALUES list are built side by side and joined at the
            	// end, so each column name and its placeholder appear in the same order.
            	StringBuilder sqlInsertFormat = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);

            	// If the load span reports nothing dirty, the statement falls back to DEFAULT
            	// VALUES and every column takes its database default.
            	if (purchaseTemplate.LoadSpan.IsDirty)
            	{
            		sqlInsertFormat.Append(" (");

            		// Kept separate from the column list so that the trailing commas can be
            		// trimmed from each builder on its own.
            		StringBuilder sqlValuesFormat = new StringBuilder(" VALUES (");

            		// A null string is sent as DBNull.Value, so the column becomes SQL NULL rather
            		// than an empty string. Each dirty field adds its parameter, its bracketed
            		// column name and its placeholder, each followed by a comma.
            		if (purchaseTemplate.LoadSpan.Name.State == LoadSpanState.Dirty)
            		{
            			if (purchaseTemplate.Name == null)
            			{
                			DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, DBNull.Value);
            			}
            			else
            			{
                			DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, purchaseTemplate.Name);
            			}
                        sqlInsertFormat.AppendFormat("[{0}],", DataDefinitionsBase.Name);
            			sqlValuesFormat.Append("@Name,");
            		}

            		// Same null-to-DBNull rule as Name. ShortDescriptionColumn gives the parameter
            		// a size of 100.
            		if (purchaseTemplate.LoadSpan.ShortDescription.State == LoadSpanState.Dirty)
            		{
            			if (purchaseTemplate.ShortDescription == null)
            			{
                			DataAccessService.AddParameter("@ShortDescription", DataDefinitionsBase.ShortDescriptionColumn, DBNull.Value);
            			}
            			else
            			{
                			DataAccessService.AddParameter("@ShortDescription", DataDefinitionsBase.ShortDescriptionColumn, purchaseTemplate.ShortDescription);
            			}
                        sqlInsertFormat.AppendFormat("[{0}],", DataDefinitionsBase.ShortDescription);
            			sqlValuesFormat.Append("@ShortDescription,");
            		}

            		// Comments is bound through an AnsiString ColumnInfo with no size; a null
            		// value again becomes DBNull.Value.
            		if (purchaseTemplate.LoadSpan.Comments.State == LoadSpanState.Dirty)
            		{
            			if (purchaseTemplate.Comments == null)
            			{
                			DataAccessService.AddParameter("@Comments", DataDefinitionsBase.CommentsColumn, DBNull.Value);
            			}
            			else
            			{
                			DataAccessService.AddParameter("@Comments", DataDefinitionsBase.CommentsColumn, purchaseTemplate.Comments);
            			}
                        sqlInsertFormat.AppendFormat("[{0}],", DataDefinitionsBase.Comments);
            			sqlValuesFormat.Append("@Comments,");
            		}

            		// A bool cannot be null, so boolean fields are always bound by value with no
            		// DBNull branch.
            		if (purchaseTemplate.LoadSpan.AvailableToCustomers.State == LoadSpanState.Dirty)
            		{
                		DataAccessService.AddParameter("@AvailableToCustomers", DataDefinitionsBase.AvailableToCustomersColumn, purchaseTemplate.AvailableToCustomers);
                        sqlInsertFormat.AppendFormat("[{0}],", DataDefinitionsBase.AvailableToCustomers);
            			sqlValuesFormat.Append("@AvailableToCustomers,");
            		}

            		if (purchaseTemplate.LoadSpan.AvailableToReps.State == LoadSpanState.Dirty)
            		{
                		DataAccessService.AddParameter("@AvailableToReps", DataDefinitionsBase.AvailableToRepsColumn, purchaseTemplate.AvailableToReps);
                        sqlInsertFormat.AppendFormat("[{0}],", DataDefinitionsBase.AvailableToReps);
            			sqlValuesFormat.Append("@AvailableToReps,");
            		}

            		// Guid.Empty is treated as "no value" and stored as SQL NULL. Reading back a
            		// NULL yields Guid.Empty again through the LoadFromReader default.
            		if (purchaseTemplate.LoadSpan.Guid.State == LoadSpanState.Dirty)
            		{
            			if (purchaseTemplate.Guid == Guid.Empty)
            			{
                			DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
            			}
            			else
            			{
                			DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, purchaseTemplate.Guid);
            			}
                        sqlInsertFormat.AppendFormat("[{0}],", DataDefinitionsBase.Guid);
            			sqlValuesFormat.Append("@Guid,");
            		}

            		// Header and Footer follow the string rule: null becomes DBNull.Value, any
            		// other value is bound as given.
            		if (purchaseTemplate.LoadSpan.Header.State == LoadSpanState.Dirty)
            		{
            			if (purchaseTemplate.Header == null)
            			{
                			DataAccessService.AddParameter("@Header", DataDefinitionsBase.HeaderColumn, DBNull.Value);
            			}
            			else
            			{
                			DataAccessService.AddParameter("@Header", DataDefinitionsBase.HeaderColumn, purchaseTemplate.Header);
            			}
                        sqlInsertFormat.AppendFormat("[{0}],", DataDefinitionsBase.Header);
            			sqlValuesFormat.Append("@Header,");
            		}

            		if (purchaseTemplate.LoadSpan.Footer.State == LoadSpanState.Dirty)
            		{
            			if (purchaseTemplate.Footer == null)
            			{
                			DataAccessService.AddParameter("@Footer", DataDefinitionsBase.FooterColumn, DBNull.Value);
            			}
            			else
            			{
                			DataAccessService.AddParameter("@Footer", DataDefinitionsBase.FooterColumn, purchaseTemplate.Footer);
            			}
                        sqlInsertFormat.AppendFormat("[{0}],", DataDefinitionsBase.Footer);
            			sqlValuesFormat.Append("@Footer,");
            		}

            		// AppendText is a boolean column and is bound directly, like
            		// AvailableToCustomers.
            		if (purchaseTemplate.LoadSpan.AppendText.State == LoadSpanState.Dirty)
            		{
                		DataAccessService.AddParameter("@AppendText", DataDefinitionsBase.AppendTextColumn, purchaseTemplate.AppendText);
                        sqlInsertFormat.AppendFormat("[{0}],", DataDefinitionsBase.AppendText);
            			sqlValuesFormat.Append("@AppendText,");
            		}

            		// A reference that is null, or an entity whose IsNew is true, is written as a
            		// NULL foreign key. Only a saved referenced entity contributes its Identifier
            		// to ID_STATUS.
            		if (purchaseTemplate.LoadSpan.DefaultStatus.State == LoadSpanState.Dirty)
            		{
            			if (purchaseTemplate.DefaultStatus == null || purchaseTemplate.DefaultStatus.IsNew)
            			{
            				DataAccessService.AddParameter("@DefaultStatusIdentifier", DataDefinitionsBase.DefaultStatusIdentifierColumn, DBNull.Value);
            			}
            			else
            			{
                			DataAccessService.AddParameter("@DefaultStatusIdentifier", DataDefinitionsBase.DefaultStatusIdentifierColumn, purchaseTemplate.DefaultStatus.Identifier);
            			}
                        sqlInsertFormat.AppendFormat("[{0}],", DataDefinitionsBase.DefaultStatusIdentifier);
            			sqlValuesFormat.Append("@DefaultStatusIdentifier,");
            		}

            		// Each remaining reference (cost center, job function, customer, rep, approval
            		// cycle and company links) repeats this pattern: null or IsNew gives NULL,
            		// otherwise the referenced entity's Identifier.
            		if (purchaseTemplate.LoadSpan.CostCenter.State == LoadSpanState.Dirty)
            		{
            			if (purchaseTemplate.CostCenter == null || purchaseTemplate.CostCenter.IsNew)
            			{
            				DataAccessService.AddParameter("@CostCenterIdentifier", DataDefinitionsBase.CostCenterIdentifierColumn, DBNull.Value);
            			}
            			else
            			{
                			DataAccessService.AddParameter("@CostCenterIdentifier", DataDefinitionsBase.CostCenterIdentifierColumn, purchaseTemplate.CostCenter.Identifier);
            			}
                        sqlInsertFormat.AppendFormat("[{0}],", DataDefinitionsBase.CostCenterIdentifier);
            			sqlValuesFormat.Append("@CostCenterIdentifier,");
            		}

            		if (purchaseTemplate.LoadSpan.JobFunction.State == LoadSpanState.Dirty)
            		{
            			if (purchaseTemplate.JobFunction == null || purchaseTemplate.JobFunction.IsNew)
            			{
            				DataAccessService.AddParameter("@JobFunctionIdentifier", DataDefinitionsBase.JobFunctionIdentifierColumn, DBNull.Value);
            			}
            			else
            			{
                			DataAccessService.AddParameter("@JobFunctionIdentifier", DataDefinitionsBase.JobFunctionIdentifierColumn, purchaseTemplate.JobFunction.Identifier);
            			}
                        sqlInsertFormat.AppendFormat("[{0}],", DataDefinitionsBase.JobFunctionIdentifier);
            			sqlValuesFormat.Append("@JobFunctionIdentifier,");
            		}

            		// The three customer links share the Customer entity type but map to three
            		// separate foreign-key columns, each with its own parameter name.
            		if (purchaseTemplate.LoadSpan.CustomerRequestedBy.State == LoadSpanState.Dirty)
            		{
            			if (purchaseTemplate.CustomerRequestedBy == null || purchaseTemplate.CustomerRequestedBy.IsNew)
            			{
            				DataAccessService.AddParameter("@CustomerRequestedByIdentifier", DataDefinitionsBase.CustomerRequestedByIdentifierColumn, DBNull.Value);
            			}
            			else
            			{
                			DataAccessService.AddParameter("@CustomerRequestedByIdentifier", DataDefinitionsBase.CustomerRequestedByIdentifierColumn, purchaseTemplate.CustomerRequestedBy.Identifier);
            			}
                        sqlInsertFormat.AppendFormat("[{0}],", DataDefinitionsBase.CustomerRequestedByIdentifier);
            			sqlValuesFormat.Append("@CustomerRequestedByIdentifier,");
            		}

            		if (purchaseTemplate.LoadSpan.CustomerRecipient.State == LoadSpanState.Dirty)
            		{
            			if (purchaseTemplate.CustomerRecipient == null || purchaseTemplate.CustomerRecipient.IsNew)
            			{
            				DataAccessService.AddParameter("@CustomerRecipientIdentifier", DataDefinitionsBase.CustomerRecipientIdentifierColumn, DBNull.Value);
            			}
            			else
            			{
                			DataAccessService.AddParameter("@CustomerRecipientIdentifier", DataDefinitionsBase.CustomerRecipientIdentifierColumn, purchaseTemplate.CustomerRecipient.Identifier);
            			}
                        sqlInsertFormat.AppendFormat("[{0}],", DataDefinitionsBase.CustomerRecipientIdentifier);
            			sqlValuesFormat.Append("@CustomerRecipientIdentifier,");
            		}

            		if (purchaseTemplate.LoadSpan.CustomerBillTo.State == LoadSpanState.Dirty)
            		{
            			if (purchaseTemplate.CustomerBillTo == null || purchaseTemplate.CustomerBillTo.IsNew)
            			{
            				DataAccessService.AddParameter("@CustomerBillToIdentifier", DataDefinitionsBase.CustomerBillToIdentifierColumn, DBNull.Value);
            			}
            			else
            			{
                			DataAccessService.AddParameter("@CustomerBillToIdentifier", DataDefinitionsBase.CustomerBillToIdentifierColumn, purchaseTemplate.CustomerBillTo.Identifier);
            			}
                        sqlInsertFormat.AppendFormat("[{0}],", DataDefinitionsBase.CustomerBillToIdentifier);
            			sqlValuesFormat.Append("@CustomerBillToIdentifier,");
            		}

            		// The three rep links use SupportRepresentative references and write to
            		// ID_REP_REQUESTED_BY, ID_REP_RECIPIENT and ID_REP_BILL_TO respectively.
            		if (purchaseTemplate.LoadSpan.RepRequestedBy.State == LoadSpanState.Dirty)
            		{
            			if (purchaseTemplate.RepRequestedBy == null || purchaseTemplate.RepRequestedBy.IsNew)
            			{
            				DataAccessService.AddParameter("@RepRequestedByIdentifier", DataDefinitionsBase.RepRequestedByIdentifierColumn, DBNull.Value);
            			}
            			else
            			{
                			DataAccessService.AddParameter("@RepRequestedByIdentifier", DataDefinitionsBase.RepRequestedByIdentifierColumn, purchaseTemplate.RepRequestedBy.Identifier);
            			}
                        sqlInsertFormat.AppendFormat("[{0}],", DataDefinitionsBase.RepRequestedByIdentifier);
            			sqlValuesFormat.Append("@RepRequestedByIdentifier,");
            		}

            		if (purchaseTemplate.LoadSpan.RepRecipient.State == LoadSpanState.Dirty)
            		{
            			if (purchaseTemplate.RepRecipient == null || purchaseTemplate.RepRecipient.IsNew)
            			{
            				DataAccessService.AddParameter("@RepRecipientIdentifier", DataDefinitionsBase.RepRecipientIdentifierColumn, DBNull.Value);
            			}
            			else
            			{
                			DataAccessService.AddParameter("@RepRecipientIdentifier", DataDefinitionsBase.RepRecipientIdentifierColumn, purchaseTemplate.RepRecipient.Identifier);
            			}
                        sqlInsertFormat.AppendFormat("[{0}],", DataDefinitionsBase.RepRecipientIdentifier);
            			sqlValuesFormat.Append("@RepRecipientIdentifier,");
            		}

            		if (purchaseTemplate.LoadSpan.RepBillTo.State == LoadSpanState.Dirty)
            		{
            			if (purchaseTemplate.RepBillTo == null || purchaseTemplate.RepBillTo.IsNew)
            			{
            				DataAccessService.AddParameter("@RepBillToIdentifier", DataDefinitionsBase.RepBillToIdentifierColumn, DBNull.Value);
            			}
            			else
            			{
                			DataAccessService.AddParameter("@RepBillToIdentifier", DataDefinitionsBase.RepBillToIdentifierColumn, purchaseTemplate.RepBillTo.Identifier);
            			}
                        sqlInsertFormat.AppendFormat("[{0}],", DataDefinitionsBase.RepBillToIdentifier);
            			sqlValuesFormat.Append("@RepBillToIdentifier,");
            		}

            		if (purchaseTemplate.LoadSpan.ApprovalCycle.State == LoadSpanState.Dirty)
            		{
            			if (purchaseTemplate.ApprovalCycle == null || purchaseTemplate.ApprovalCycle.IsNew)
            			{
            				DataAccessService.AddParameter("@ApprovalCycleIdentifier", DataDefinitionsBase.ApprovalCycleIdentifierColumn, DBNull.Value);
            			}
            			else
            			{
                			DataAccessService.AddParameter("@ApprovalCycleIdentifier", DataDefinitionsBase.ApprovalCycleIdentifierColumn, purchaseTemplate.ApprovalCycle.Identifier);
            			}
                        sqlInsertFormat.AppendFormat("[{0}],", DataDefinitionsBase.ApprovalCycleIdentifier);
            			sqlValuesFormat.Append("@ApprovalCycleIdentifier,");
            		}

            		// The three company links use Company references and write to their own
            		// ID_CUSTOMER_*_COMPANY columns.
            		if (purchaseTemplate.LoadSpan.CustomerRequestedByCompany.State == LoadSpanState.Dirty)
            		{
            			if (purchaseTemplate.CustomerRequestedByCompany == null || purchaseTemplate.CustomerRequestedByCompany.IsNew)
            			{
            				DataAccessService.AddParameter("@CustomerRequestedByCompanyIdentifier", DataDefinitionsBase.CustomerRequestedByCompanyIdentifierColumn, DBNull.Value);
            			}
            			else
            			{
                			DataAccessService.AddParameter("@CustomerRequestedByCompanyIdentifier", DataDefinitionsBase.CustomerRequestedByCompanyIdentifierColumn, purchaseTemplate.CustomerRequestedByCompany.Identifier);
            			}
                        sqlInsertFormat.AppendFormat("[{0}],", DataDefinitionsBase.CustomerRequestedByCompanyIdentifier);
            			sqlValuesFormat.Append("@CustomerRequestedByCompanyIdentifier,");
            		}

            		if (purchaseTemplate.LoadSpan.CustomerRecipientCompany.State == LoadSpanState.Dirty)
            		{
            			if (purchaseTemplate.CustomerRecipientCompany == null || purchaseTemplate.CustomerRecipientCompany.IsNew)
            			{
            				DataAccessService.AddParameter("@CustomerRecipientCompanyIdentifier", DataDefinitionsBase.CustomerRecipientCompanyIdentifierColumn, DBNull.Value);
            			}
            			else
            			{
                			DataAccessService.AddParameter("@CustomerRecipientCompanyIdentifier", DataDefinitionsBase.CustomerRecipientCompanyIdentifierColumn, purchaseTemplate.CustomerRecipientCompany.Identifier);
            			}
                        sqlInsertFormat.AppendFormat("[{0}],", DataDefinitionsBase.CustomerRecipientCompanyIdentifier);
            			sqlValuesFormat.Append("@CustomerRecipientCompanyIdentifier,");
            		}

            		if (purchaseTemplate.LoadSpan.CustomerBillToCompany.State == LoadSpanState.Dirty)
            		{
            			if (purchaseTemplate.CustomerBillToCompany == null || purchaseTemplate.CustomerBillToCompany.IsNew)
            			{
            				DataAccessService.AddParameter("@CustomerBillToCompanyIdentifier", DataDefinitionsBase.CustomerBillToCompanyIdentifierColumn, DBNull.Value);
            			}
            			else
            			{
                			DataAccessService.AddParameter("@CustomerBillToCompanyIdentifier", DataDefinitionsBase.CustomerBillToCompanyIdentifierColumn, purchaseTemplate.CustomerBillToCompany.Identifier);
            			}
                        sqlInsertFormat.AppendFormat("[{0}],", DataDefinitionsBase.CustomerBillToCompanyIdentifier);
            			sqlValuesFormat.Append("@CustomerBillToCompanyIdentifier,");
            		}

            		// Drops the trailing comma left by the last field. For example, with only Name
            		// and Guid dirty, "INSERT INTO PURCHASE_TEMPLATES ([NAME],[GUID]," becomes
            		// "...([NAME],[GUID]" before ")" is appended.
            		sqlInsertFormat.Remove(sqlInsertFormat.Length - 1, 1);
            		sqlValuesFormat.Remove(sqlValuesFormat.Length - 1, 1);

            		sqlValuesFormat.Append(")");
            		sqlInsertFormat.Append(")");
            		// Produces "INSERT INTO PURCHASE_TEMPLATES ([NAME],[GUID]) VALUES
            		// (@Name,@Guid)" for the two-field example above.
            		sqlInsertFormat.Append(sqlValuesFormat.ToString());
            	}
            	else
            	{
            		// Used when no field is dirty, giving "INSERT INTO PURCHASE_TEMPLATES DEFAULT
            		// VALUES".
            		sqlInsertFormat.Append(" DEFAULT VALUES");
            	}

            	// The output parameter is registered as a four-byte Int32 so that the batch can
            	// hand back the generated key.
            	DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
            	// Appended after the INSERT so that the identity value generated in this scope is
            	// assigned to @identifier in the same batch.
            	sqlInsertFormat.Append(" SET @identifier = SCOPE_IDENTITY()");

            	// Runs the whole batch as text with every parameter collected so far in the shared
            	// DataAccessService list.
            	DataAccessService.Execute(CommandType.Text, sqlInsertFormat.ToString());

            	// Reads the identity into newIdentifierValue. It is applied to the entity only
            	// after the finally block has cleared the parameters.
            	DataAccessService.GetParameterValue("@identifier", out newIdentifierValue);
			}
			catch (SqlException sqlException)
			{
				// Only error number 1205 on the first attempt is retried. Any other SqlException,
				// or a second failure, is rethrown to the caller.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					// The parameters from the failed attempt are cleared first, because the
					// recursive call adds the same names again.
					DataAccessService.ClearParameters();
					Insert(purchaseTemplate, false);
					// Returns straight away because the recursive call has already set the
					// identifier. Falling through would overwrite it with the 0 still held by
					// newIdentifierValue.
					return;
				}
				else
				{
					// Rethrows with the original stack trace. The finally block still clears the
					// parameters.
					throw;
				}
			}
			finally
			{
				// Runs on success, on rethrow and after a retry, so no parameter from this call is
				// left behind for the next command.
				DataAccessService.ClearParameters();
			}

			// Gives the entity its database key. From then on Update and Load can find the row by
			// identifier.
			purchaseTemplate.SetIdentifier(newIdentifierValue);
		}

		#endregion

		#region Update

		/// <summary>
		/// Public entry point. It allows one retry on SqlException number 1205.
		/// </summary>
		internal virtual void  Update(PurchaseTemplate purchaseTemplate)
		{
			Update(purchaseTemplate, true);
		}

		/// <summary>
		/// Writes only the dirty fields back to the row whose ID matches the entity's Identifier.
		/// </summary>
		private void Update(PurchaseTemplate purchaseTemplate, bool reTryOnSqlException)
		{
			ValidateEntity(purchaseTemplate, "purchaseTemplate");
			ValidateLoadSpan(purchaseTemplate.LoadSpan, "purchaseTemplate.LoadSpan");

			// Returns without touching the database when no base field is dirty, so an unchanged
			// entity costs no round trip and no empty SET clause is built.
			if (!purchaseTemplate.LoadSpan.IsBaseDirty)
			{
				return;
			}

        	// Created outside the try block. The SET assignments are appended as "[COLUMN] =
        	// @Param," pairs.
        	StringBuilder sqlUpdateFormat = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");

			try
			{
        		// Unlike Insert, the string fields here are bound as they are, with no
        		// null-to-DBNull branch.
        		if (purchaseTemplate.LoadSpan.Name.State == LoadSpanState.Dirty)
        		{
            		DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, purchaseTemplate.Name);
                    sqlUpdateFormat.AppendFormat("[{0}]{1}", DataDefinitionsBase.Name, " = @Name,");
        		}

        		if (purchaseTemplate.LoadSpan.ShortDescription.State == LoadSpanState.Dirty)
        		{
            		DataAccessService.AddParameter("@ShortDescription", DataDefinitionsBase.ShortDescriptionColumn, purchaseTemplate.ShortDescription);
                    sqlUpdateFormat.AppendFormat("[{0}]{1}", DataDefinitionsBase.ShortDescription, " = @ShortDescription,");
        		}

        		if (purchaseTemplate.LoadSpan.Comments.State == LoadSpanState.Dirty)
        		{
            		DataAccessService.AddParameter("@Comments", DataDefinitionsBase.CommentsColumn, purchaseTemplate.Comments);
                    sqlUpdateFormat.AppendFormat("[{0}]{1}", DataDefinitionsBase.Comments, " = @Comments,");
        		}

        		if (purchaseTemplate.LoadSpan.AvailableToCustomers.State == LoadSpanState.Dirty)
        		{
            		DataAccessService.AddParameter("@AvailableToCustomers", DataDefinitionsBase.AvailableToCustomersColumn, purchaseTemplate.AvailableToCustomers);
                    sqlUpdateFormat.AppendFormat("[{0}]{1}", DataDefinitionsBase.AvailableToCustomers, " = @AvailableToCustomers,");
        		}

        		if (purchaseTemplate.LoadSpan.AvailableToReps.State == LoadSpanState.Dirty)
        		{
            		DataAccessService.AddParameter("@AvailableToReps", DataDefinitionsBase.AvailableToRepsColumn, purchaseTemplate.AvailableToReps);
                    sqlUpdateFormat.AppendFormat("[{0}]{1}", DataDefinitionsBase.AvailableToReps, " = @AvailableToReps,");
        		}

        		// As in Insert, Guid.Empty is stored as SQL NULL.
        		if (purchaseTemplate.LoadSpan.Guid.State == LoadSpanState.Dirty)
        		{
        			if (purchaseTemplate.Guid == Guid.Empty)
        			{
            			DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
        			}
        			else
        			{
            			DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, purchaseTemplate.Guid);
        			}
                    sqlUpdateFormat.AppendFormat("[{0}]{1}", DataDefinitionsBase.Guid, " = @Guid,");
        		}

        		if (purchaseTemplate.LoadSpan.Header.State == LoadSpanState.Dirty)
        		{
            		DataAccessService.AddParameter("@Header", DataDefinitionsBase.HeaderColumn, purchaseTemplate.Header);
                    sqlUpdateFormat.AppendFormat("[{0}]{1}", DataDefinitionsBase.Header, " = @Header,");
        		}

        		if (purchaseTemplate.LoadSpan.Footer.State == LoadSpanState.Dirty)
        		{
            		DataAccessService.AddParameter("@Footer", DataDefinitionsBase.FooterColumn, purchaseTemplate.Footer);
                    sqlUpdateFormat.AppendFormat("[{0}]{1}", DataDefinitionsBase.Footer, " = @Footer,");
        		}

        		if (purchaseTemplate.LoadSpan.AppendText.State == LoadSpanState.Dirty)
        		{
            		DataAccessService.AddParameter("@AppendText", DataDefinitionsBase.AppendTextColumn, purchaseTemplate.AppendText);
                    sqlUpdateFormat.AppendFormat("[{0}]{1}", DataDefinitionsBase.AppendText, " = @AppendText,");
        		}

        		// A reference whose IsNew is true is written as a NULL foreign key; otherwise its
        		// Identifier is written. Unlike Insert, there is no null check before IsNew is
        		// read, so the reference must hold an object when this field is dirty.
        		if (purchaseTemplate.LoadSpan.DefaultStatus.State == LoadSpanState.Dirty)
        		{
        			if (purchaseTemplate.DefaultStatus.IsNew)
        			{
        				DataAccessService.AddParameter("@DefaultStatusIdentifier", DataDefinitionsBase.DefaultStatusIdentifierColumn, DBNull.Value);
        			}
        			else
        			{
            			DataAccessService.AddParameter("@DefaultStatusIdentifier", DataDefinitionsBase.DefaultStatusIdentifierColumn, purchaseTemplate.DefaultStatus.Identifier);
        			}
                    sqlUpdateFormat.AppendFormat("[{0}]{1}", DataDefinitionsBase.DefaultStatusIdentifier, " = @DefaultStatusIdentifier,");
        		}

        		// The remaining references repeat the IsNew-to-NULL rule, each against its own
        		// foreign-key column.
        		if (purchaseTemplate.LoadSpan.CostCenter.State == LoadSpanState.Dirty)
        		{
        			if (purchaseTemplate.CostCenter.IsNew)
        			{
        				DataAccessService.AddParameter("@CostCenterIdentifier", DataDefinitionsBase.CostCenterIdentifierColumn, DBNull.Value);
        			}
        			else
        			{
            			DataAccessService.AddParameter("@CostCenterIdentifier", DataDefinitionsBase.CostCenterIdentifierColumn, purchaseTemplate.CostCenter.Identifier);
        			}
                    sqlUpdateFormat.AppendFormat("[{0}]{1}", DataDefinitionsBase.CostCenterIdentifier, " = @CostCenterIdentifier,");
        		}

        		if (purchaseTemplate.LoadSpan.JobFunction.State == LoadSpanState.Dirty)
        		{
        			if (purchaseTemplate.JobFunction.IsNew)
        			{
        				DataAccessService.AddParameter("@JobFunctionIdentifier", DataDefinitionsBase.JobFunctionIdentifierColumn, DBNull.Value);
        			}
        			else
        			{
            			DataAccessService.AddParameter("@JobFunctionIdentifier", DataDefinitionsBase.JobFunctionIdentifierColumn, purchaseTemplate.JobFunction.Identifier);
        			}
                    sqlUpdateFormat.AppendFormat("[{0}]{1}", DataDefinitionsBase.JobFunctionIdentifier, " = @JobFunctionIdentifier,");
        		}

        		if (purchaseTemplate.LoadSpan.CustomerRequestedBy.State == LoadSpanState.Dirty)
        		{
        			if (purchaseTemplate.CustomerRequestedBy.IsNew)
        			{
        				DataAccessService.AddParameter("@CustomerRequestedByIdentifier", DataDefinitionsBase.CustomerRequestedByIdentifierColumn, DBNull.Value);
        			}
        			else
        			{
            			DataAccessService.AddParameter("@CustomerRequestedByIdentifier", DataDefinitionsBase.CustomerRequestedByIdentifierColumn, purchaseTemplate.CustomerRequestedBy.Identifier);
        			}
                    sqlUpdateFormat.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomerRequestedByIdentifier, " = @CustomerRequestedByIdentifier,");
        		}

        		if (purchaseTemplate.LoadSpan.CustomerRecipient.State == LoadSpanState.Dirty)
        		{
        			if (purchaseTemplate.CustomerRecipient.IsNew)
        			{
        				DataAccessService.AddParameter("@CustomerRecipientIdentifier", DataDefinitionsBase.CustomerRecipientIdentifierColumn, DBNull.Value);
        			}
        			else
        			{
            			DataAccessService.AddParameter("@CustomerRecipientIdentifier", DataDefinitionsBase.CustomerRecipientIdentifierColumn, purchaseTemplate.CustomerRecipient.Identifier);
        			}
                    sqlUpdateFormat.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomerRecipientIdentifier, " = @CustomerRecipientIdentifier,");
        		}

        		if (purchaseTemplate.LoadSpan.CustomerBillTo.State == LoadSpanState.Dirty)
        		{
        			if (purchaseTemplate.CustomerBillTo.IsNew)
        			{
        				DataAccessService.AddParameter("@CustomerBillToIdentifier", DataDefinitionsBase.CustomerBillToIdentifierColumn, DBNull.Value);
        			}
        			else
        			{
            			DataAccessService.AddParameter("@CustomerBillToIdentifier", DataDefinitionsBase.CustomerBillToIdentifierColumn, purchaseTemplate.CustomerBillTo.Identifier);
        			}
                    sqlUpdateFormat.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomerBillToIdentifier, " = @CustomerBillToIdentifier,");
        		}

        		if (purchaseTemplate.LoadSpan.RepRequestedBy.State == LoadSpanState.Dirty)
        		{
        			if (purchaseTemplate.RepRequestedBy.IsNew)
        			{
        				DataAccessService.AddParameter("@RepRequestedByIdentifier", DataDefinitionsBase.RepRequestedByIdentifierColumn, DBNull.Value);
        			}
        			else
        			{
            			DataAccessService.AddParameter("@RepRequestedByIdentifier", DataDefinitionsBase.RepRequestedByIdentifierColumn, purchaseTemplate.RepRequestedBy.Identifier);
        			}
                    sqlUpdateFormat.AppendFormat("[{0}]{1}", DataDefinitionsBase.RepRequestedByIdentifier, " = @RepRequestedByIdentifier,");
        		}

        		if (purchaseTemplate.LoadSpan.RepRecipient.State == LoadSpanState.Dirty)
        		{
        			if (purchaseTemplate.RepRecipient.IsNew)
        			{
        				DataAccessService.AddParameter("@RepRecipientIdentifier", DataDefinitionsBase.RepRecipientIdentifierColumn, DBNull.Value);
        			}
        			else
        			{
            			DataAccessService.AddParameter("@RepRecipientIdentifier", DataDefinitionsBase.RepRecipientIdentifierColumn, purchaseTemplate.RepRecipient.Identifier);
        			}
                    sqlUpdateFormat.AppendFormat("[{0}]{1}", DataDefinitionsBase.RepRecipientIdentifier, " = @RepRecipientIdentifier,");
        		}

        		if (purchaseTemplate.LoadSpan.RepBillTo.State == LoadSpanState.Dirty)
        		{
        			if (purchaseTemplate.RepBillTo.IsNew)
        			{
        				DataAccessService.AddParameter("@RepBillToIdentifier", DataDefinitionsBase.RepBillToIdentifierColumn, DBNull.Value);
        			}
        			else
        			{
            			DataAccessService.AddParameter("@RepBillToIdentifier", DataDefinitionsBase.RepBillToIdentifierColumn, purchaseTemplate.RepBillTo.Identifier);
        			}
                    sqlUpdateFormat.AppendFormat("[{0}]{1}", DataDefinitionsBase.RepBillToIdentifier, " = @RepBillToIdentifier,");
        		}

        		if (purchaseTemplate.LoadSpan.ApprovalCycle.State == LoadSpanState.Dirty)
        		{
        			if (purchaseTemplate.ApprovalCycle.IsNew)
        			{
        				DataAccessService.AddParameter("@ApprovalCycleIdentifier", DataDefinitionsBase.ApprovalCycleIdentifierColumn, DBNull.Value);
        			}
        			else
        			{
            			DataAccessService.AddParameter("@ApprovalCycleIdentifier", DataDefinitionsBase.ApprovalCycleIdentifierColumn, purchaseTemplate.ApprovalCycle.Identifier);
        			}
                    sqlUpdateFormat.AppendFormat("[{0}]{1}", DataDefinitionsBase.ApprovalCycleIdentifier, " = @ApprovalCycleIdentifier,");
        		}

        		if (purchaseTemplate.LoadSpan.CustomerRequestedByCompany.State == LoadSpanState.Dirty)
        		{
        			if (purchaseTemplate.CustomerRequestedByCompany.IsNew)
        			{
        				DataAccessService.AddParameter("@CustomerRequestedByCompanyIdentifier", DataDefinitionsBase.CustomerRequestedByCompanyIdentifierColumn, DBNull.Value);
        			}
        			else
        			{
            			DataAccessService.AddParameter("@CustomerRequestedByCompanyIdentifier", DataDefinitionsBase.CustomerRequestedByCompanyIdentifierColumn, purchaseTemplate.CustomerRequestedByCompany.Identifier);
        			}
                    sqlUpdateFormat.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomerRequestedByCompanyIdentifier, " = @CustomerRequestedByCompanyIdentifier,");
        		}

        		if (purchaseTemplate.LoadSpan.CustomerRecipientCompany.State == LoadSpanState.Dirty)
        		{
        			if (purchaseTemplate.CustomerRecipientCompany.IsNew)
        			{
        				DataAccessService.AddParameter("@CustomerRecipientCompanyIdentifier", DataDefinitionsBase.CustomerRecipientCompanyIdentifierColumn, DBNull.Value);
        			}
        			else
        			{
            			DataAccessService.AddParameter("@CustomerRecipientCompanyIdentifier", DataDefinitionsBase.CustomerRecipientCompanyIdentifierColumn, purchaseTemplate.CustomerRecipientCompany.Identifier);
        			}
                    sqlUpdateFormat.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomerRecipientCompanyIdentifier, " = @CustomerRecipientCompanyIdentifier,");
        		}

        		if (purchaseTemplate.LoadSpan.CustomerBillToCompany.State == LoadSpanState.Dirty)
        		{
        			if (purchaseTemplate.CustomerBillToCompany.IsNew)
        			{
        				DataAccessService.AddParameter("@CustomerBillToCompanyIdentifier", DataDefinitionsBase.CustomerBillToCompanyIdentifierColumn, DBNull.Value);
        			}
        			else
        			{
            			DataAccessService.AddParameter("@CustomerBillToCompanyIdentifier", DataDefinitionsBase.CustomerBillToCompanyIdentifierColumn, purchaseTemplate.CustomerBillToCompany.Identifier);
        			}
                    sqlUpdateFormat.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomerBillToCompanyIdentifier, " = @CustomerBillToCompanyIdentifier,");
        		}

        		// Trims the last comma. With Name and Header dirty, "UPDATE PURCHASE_TEMPLATES SET
        		// [NAME] = @Name,[HEADER] = @Header," loses its final comma before " WHERE ID =
        		// @identifier" is added.
        		sqlUpdateFormat.Remove(sqlUpdateFormat.Length - 1, 1);
        		sqlUpdateFormat.Append(" WHERE " + DataDefinitionsBase.Identifier + " = @identifier");

        		// The key parameter is added last, just before execution, and binds the WHERE
        		// clause to this entity's Identifier.
        		DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchaseTemplate.Identifier);
        		DataAccessService.Execute(CommandType.Text, sqlUpdateFormat.ToString());
			}
			catch (SqlException sqlException)
			{
				// Same retry rule as Insert: the parameters are cleared and the update is rebuilt
				// from the entity's current dirty state.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					Update(purchaseTemplate, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Clears the shared parameter list whether the update succeeded, was retried or
				// threw.
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		#region Load

		/// <summary>
		/// Loads one row by the entity's Identifier. It builds a WHERE condition on the table's ID
		/// column and hands it to the query-based overload.
		/// </summary>
		protected PurchaseTemplate Load(PurchaseTemplateBase purchaseTemplate)
		{
			ValidateEntity(purchaseTemplate, "purchaseTemplate");
			EntityQuery entityQuery = new EntityQuery();

			// Qualified with the table name, for example "PURCHASE_TEMPLATES.ID = @identifier", so
			// that the column stays unambiguous if joins are added.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				// The parameter must be added before the inner Load runs, because GetReader
				// executes with whatever parameters the shared list holds at that moment.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchaseTemplate.Identifier);
				return Load(purchaseTemplate, entityQuery);
			}
			finally
			{
				// Clears @identifier even if the inner Load throws EntryNotFoundException.
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Enters the private overload with retry enabled.
		/// </summary>
		protected PurchaseTemplate Load(PurchaseTemplateBase purchaseTemplate, EntityQuery entityQuery)
		{
			return Load(purchaseTemplate, entityQuery, true);
		}

		/// <summary>
		/// Runs the query for an existing entity and maps the first row onto it. Rows after the
		/// first are ignored.
		/// </summary>
		private PurchaseTemplate Load(PurchaseTemplateBase purchaseTemplate, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(purchaseTemplate, "purchaseTemplate");

			IDataReader reader = null;

			try
			{
				// Uses the entity's own load span, so the columns selected match the properties
				// LoadFromReader will set.
				reader = GetReader(purchaseTemplate.LoadSpan, entityQuery);

				// A null reader and an empty result are handled the same way.
				if (reader != null && reader.Read())
				{
					// The cast requires the entity passed in as PurchaseTemplateBase to actually
					// be a PurchaseTemplate.
					return LoadFromReader((PurchaseTemplate) purchaseTemplate, reader);
				}
				else
				{
					// Unlike the load-span overload, a missing row is an error here. The
					// identifier is attached to AdditionalInformation to help diagnose it.
					EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					entryNotFoundException.AdditionalInformation.Add("Identifier", purchaseTemplate.Identifier.ToString());
					throw entryNotFoundException;
				}
			}
			catch (SqlException sqlException)
			{
				// On number 1205 the reader is closed before the query is issued again with retry
				// disabled.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					if (reader != null)
					{
						reader.Close();
					}

					return Load(purchaseTemplate, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// The reader is always closed here, including after a successful return and after
				// a retry.
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Query-based load that creates the entity itself. It enters the private overload with
		/// retry enabled.
		/// </summary>
		protected PurchaseTemplate Load(PurchaseTemplateLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Returns the first matching row as a new PurchaseTemplate, or null when nothing matches.
		/// </summary>
		private PurchaseTemplate Load(PurchaseTemplateLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The identifier comes from the ID column, which GetColumnsToSelect always
					// includes; 0 is the fallback if the value cannot be read.
					return LoadFromReader(new PurchaseTemplate(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}
				else
				{
					// No match yields null here, where the entity-based overload throws instead.
					return null;
				}
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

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
		/// Takes the command timeout from entityQuery.SqlTimeout when a query is given; otherwise
		/// it uses 30.
		/// </summary>
		protected virtual PurchaseTemplateCollection LoadCollection(PurchaseTemplateLoadSpan loadSpan, EntityQuery entityQuery)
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

		/// <summary>
		/// Explicit-timeout overload. It enters the private version with retry enabled.
		/// </summary>
		protected virtual PurchaseTemplateCollection LoadCollection(PurchaseTemplateLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Reads every row of the query into a new collection, each entity sharing the same load
		/// span instance.
		/// </summary>
		private PurchaseTemplateCollection LoadCollection(PurchaseTemplateLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			// Created before the query runs, so a query with no rows returns an empty collection,
			// never null.
			PurchaseTemplateCollection collection = new PurchaseTemplateCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read())
				{
					// IsLoading is true while rows are being added and is reset once the last row
					// has been read.
					collection.IsLoading = true;
					PurchaseTemplate purchaseTemplate = null;
					
					do
					{
						// A fresh entity is built for each row from its ID column and then filled
						// by LoadFromReader before it is added.
						purchaseTemplate = new PurchaseTemplate(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						collection.Add(LoadFromReader(purchaseTemplate, reader));
					} while (reader.Read());

					collection.IsLoading = false;
				}

				// On the retry path the inner call's collection is returned instead of this one.
				return collection;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					if (reader != null)
					{
						reader.Close();
					}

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
		/// Counts the rows matching the query, taking the timeout from SqlTimeout or falling back
		/// to 30 when no query is given.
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
		/// Uses the same join and WHERE resolution as GetSelectStatement, so the count matches the
		/// rows a non-paged LoadCollection with the same query would return.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder sql = new StringBuilder();
			// Starts as "SELECT COUNT(PURCHASE_TEMPLATES.ID) FROM PURCHASE_TEMPLATES".
			sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// With no query, the count covers the whole table.
			if (entityQuery != null)
			{
				sql.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// The scalar is cast straight to int.
				return (int) DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					// Retries once on number 1205. There is no reader or parameter to clean up
					// here.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Uses a fixed 30-second timeout. The single-row Load paths go through this overload, so
		/// they do not read entityQuery.SqlTimeout.
		/// </summary>
		protected IDataReader GetReader(PurchaseTemplateLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Builds the SELECT for the load span and query, then executes it and returns an open
		/// reader. The caller owns the reader and must close it.
		/// </summary>
		protected IDataReader GetReader(PurchaseTemplateLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			string sqlStatement = GetSelectStatement(loadSpan, entityQuery);

			// Runs with the current shared parameter list, which is why callers add their
			// parameters before calling here.
			DataAccessService.Execute(CommandType.Text, sqlStatement, out reader, commandTimeout);

			return reader;
		}

		/// <summary>
		/// Copies the current row of the reader into the entity and returns the same instance.
		/// </summary>
		protected PurchaseTemplate LoadFromReader(PurchaseTemplate purchaseTemplate, IDataReader reader)
		{
			ValidateEntity(purchaseTemplate, "purchaseTemplate");

			// When LoadProperties is false, nothing is read and the entity comes back unchanged
			// apart from the identifier it already holds.
			if (purchaseTemplate.LoadSpan.LoadProperties)
			{
				// Loading status is switched on for the property assignments and off again at the
				// end.
				purchaseTemplate.SetLoadingStatus(true);

				// A property is read only if the span asks for it and it is not dirty. This
				// mirrors GetColumnsToSelect, which leaves those columns out of the SELECT; both
				// conditions must change together. Keeping dirty values also stops a reload from
				// overwriting unsaved edits.
				if (purchaseTemplate.LoadSpan.Name.Load && purchaseTemplate.LoadSpan.Name.State != LoadSpanState.Dirty)
				{
          			// A NULL or unreadable NAME becomes string.Empty, so readers of the entity
          			// never see null here.
          			purchaseTemplate.Name = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Name, string.Empty);
				}

				if (purchaseTemplate.LoadSpan.ShortDescription.Load && purchaseTemplate.LoadSpan.ShortDescription.State != LoadSpanState.Dirty)
				{
          			purchaseTemplate.ShortDescription = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ShortDescription, string.Empty);
				}

				if (purchaseTemplate.LoadSpan.Comments.Load && purchaseTemplate.LoadSpan.Comments.State != LoadSpanState.Dirty)
				{
          			purchaseTemplate.Comments = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Comments, string.Empty);
				}

				if (purchaseTemplate.LoadSpan.AvailableToCustomers.Load && purchaseTemplate.LoadSpan.AvailableToCustomers.State != LoadSpanState.Dirty)
				{
          			// Boolean columns fall back to false when the database value is NULL.
          			purchaseTemplate.AvailableToCustomers = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AvailableToCustomers, false);
				}

				if (purchaseTemplate.LoadSpan.AvailableToReps.Load && purchaseTemplate.LoadSpan.AvailableToReps.State != LoadSpanState.Dirty)
				{
          			purchaseTemplate.AvailableToReps = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AvailableToReps, false);
				}

				if (purchaseTemplate.LoadSpan.Guid.Load && purchaseTemplate.LoadSpan.Guid.State != LoadSpanState.Dirty)
				{
          			// A NULL GUID column reads back as Guid.Empty, matching how Insert and Update
          			// write Guid.Empty as NULL.
          			purchaseTemplate.Guid = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Guid, Guid.Empty);
				}

				if (purchaseTemplate.LoadSpan.Header.Load && purchaseTemplate.LoadSpan.Header.State != LoadSpanState.Dirty)
				{
          			purchaseTemplate.Header = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Header, string.Empty);
				}

				if (purchaseTemplate.LoadSpan.Footer.Load && purchaseTemplate.LoadSpan.Footer.State != LoadSpanState.Dirty)
				{
          			purchaseTemplate.Footer = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Footer, string.Empty);
				}

				if (purchaseTemplate.LoadSpan.AppendText.Load && purchaseTemplate.LoadSpan.AppendText.State != LoadSpanState.Dirty)
				{
          			purchaseTemplate.AppendText = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AppendText, false);
				}

				// Shared by every foreign-key block below. Each block overwrites it before use.
				int foreignIdentifierValue = 0;

				if (purchaseTemplate.LoadSpan.DefaultStatus.Load && purchaseTemplate.LoadSpan.DefaultStatus.State != LoadSpanState.Dirty)
				{
          			// NULL foreign keys read back as 0.
          			foreignIdentifierValue = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DefaultStatusIdentifier, 0);

					// A positive key means the row points at a related record; 0 or less means no
					// link.
					if (foreignIdentifierValue > 0)
					{
						// The current reference's Identifier is compared, so the property must
						// already hold an object. If the key is 7 and DefaultStatus.Identifier is
						// already 7, the existing object and anything loaded into it are kept. A
						// key of 9 replaces it with new PurchaseStatus(9).
						if (foreignIdentifierValue != purchaseTemplate.DefaultStatus.Identifier)
						{
							purchaseTemplate.DefaultStatus = new PurchaseStatus(foreignIdentifierValue);
						}
					}
					else
					{
						// No link is represented by an empty PurchaseStatus rather than null,
						// which is why Update can call IsNew on the reference without a null
						// check.
						purchaseTemplate.DefaultStatus = new PurchaseStatus();
					}
				}

				// Every other foreign key uses the same three cases: keep the matching object,
				// replace it with a stub carrying the new key, or replace it with an empty entity
				// when the key is not positive.
				if (purchaseTemplate.LoadSpan.CostCenter.Load && purchaseTemplate.LoadSpan.CostCenter.State != LoadSpanState.Dirty)
				{
          			foreignIdentifierValue = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CostCenterIdentifier, 0);

					if (foreignIdentifierValue > 0)
					{
						if (foreignIdentifierValue != purchaseTemplate.CostCenter.Identifier)
						{
							purchaseTemplate.CostCenter = new CostCenter(foreignIdentifierValue);
						}
					}
					else
					{
						purchaseTemplate.CostCenter = new CostCenter();
					}
				}

				if (purchaseTemplate.LoadSpan.JobFunction.Load && purchaseTemplate.LoadSpan.JobFunction.State != LoadSpanState.Dirty)
				{
          			foreignIdentifierValue = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.JobFunctionIdentifier, 0);

					if (foreignIdentifierValue > 0)
					{
						if (foreignIdentifierValue != purchaseTemplate.JobFunction.Identifier)
						{
							purchaseTemplate.JobFunction = new JobFunction(foreignIdentifierValue);
						}
					}
					else
					{
						purchaseTemplate.JobFunction = new JobFunction();
					}
				}

				// The three customer links each build their own Customer instance, so two links
				// with the same key still get separate objects.
				if (purchaseTemplate.LoadSpan.CustomerRequestedBy.Load && purchaseTemplate.LoadSpan.CustomerRequestedBy.State != LoadSpanState.Dirty)
				{
          			foreignIdentifierValue = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomerRequestedByIdentifier, 0);

					if (foreignIdentifierValue > 0)
					{
						if (foreignIdentifierValue != purchaseTemplate.CustomerRequestedBy.Identifier)
						{
							purchaseTemplate.CustomerRequestedBy = new Customer(foreignIdentifierValue);
						}
					}
					else
					{
						purchaseTemplate.CustomerRequestedBy = new Customer();
					}
				}

				if (purchaseTemplate.LoadSpan.CustomerRecipient.Load && purchaseTemplate.LoadSpan.CustomerRecipient.State != LoadSpanState.Dirty)
				{
          			foreignIdentifierValue = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomerRecipientIdentifier, 0);

					if (foreignIdentifierValue > 0)
					{
						if (foreignIdentifierValue != purchaseTemplate.CustomerRecipient.Identifier)
						{
							purchaseTemplate.CustomerRecipient = new Customer(foreignIdentifierValue);
						}
					}
					else
					{
						purchaseTemplate.CustomerRecipient = new Customer();
					}
				}

				if (purchaseTemplate.LoadSpan.CustomerBillTo.Load && purchaseTemplate.LoadSpan.CustomerBillTo.State != LoadSpanState.Dirty)
				{
          			foreignIdentifierValue = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomerBillToIdentifier, 0);

					if (foreignIdentifierValue > 0)
					{
						if (foreignIdentifierValue != purchaseTemplate.CustomerBillTo.Identifier)
						{
							purchaseTemplate.CustomerBillTo = new Customer(foreignIdentifierValue);
						}
					}
					else
					{
						purchaseTemplate.CustomerBillTo = new Customer();
					}
				}

				if (purchaseTemplate.LoadSpan.RepRequestedBy.Load && purchaseTemplate.LoadSpan.RepRequestedBy.State != LoadSpanState.Dirty)
				{
          			foreignIdentifierValue = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.RepRequestedByIdentifier, 0);

					if (foreignIdentifierValue > 0)
					{
						if (foreignIdentifierValue != purchaseTemplate.RepRequestedBy.Identifier)
						{
							purchaseTemplate.RepRequestedBy = new SupportRepresentative(foreignIdentifierValue);
						}
					}
					else
					{
						purchaseTemplate.RepRequestedBy = new SupportRepresentative();
					}
				}

				if (purchaseTemplate.LoadSpan.RepRecipient.Load && purchaseTemplate.LoadSpan.RepRecipient.State != LoadSpanState.Dirty)
				{
          			foreignIdentifierValue = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.RepRecipientIdentifier, 0);

					if (foreignIdentifierValue > 0)
					{
						if (foreignIdentifierValue != purchaseTemplate.RepRecipient.Identifier)
						{
							purchaseTemplate.RepRecipient = new SupportRepresentative(foreignIdentifierValue);
						}
					}
					else
					{
						purchaseTemplate.RepRecipient = new SupportRepresentative();
					}
				}

				if (purchaseTemplate.LoadSpan.RepBillTo.Load && purchaseTemplate.LoadSpan.RepBillTo.State != LoadSpanState.Dirty)
				{
          			foreignIdentifierValue = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.RepBillToIdentifier, 0);

					if (foreignIdentifierValue > 0)
					{
						if (foreignIdentifierValue != purchaseTemplate.RepBillTo.Identifier)
						{
							purchaseTemplate.RepBillTo = new SupportRepresentative(foreignIdentifierValue);
						}
					}
					else
					{
						purchaseTemplate.RepBillTo = new SupportRepresentative();
					}
				}

				if (purchaseTemplate.LoadSpan.ApprovalCycle.Load && purchaseTemplate.LoadSpan.ApprovalCycle.State != LoadSpanState.Dirty)
				{
          			foreignIdentifierValue = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ApprovalCycleIdentifier, 0);

					if (foreignIdentifierValue > 0)
					{
						if (foreignIdentifierValue != purchaseTemplate.ApprovalCycle.Identifier)
						{
							purchaseTemplate.ApprovalCycle = new ApprovalCycle(foreignIdentifierValue);
						}
					}
					else
					{
						purchaseTemplate.ApprovalCycle = new ApprovalCycle();
					}
				}

				if (purchaseTemplate.LoadSpan.CustomerRequestedByCompany.Load && purchaseTemplate.LoadSpan.CustomerRequestedByCompany.State != LoadSpanState.Dirty)
				{
          			foreignIdentifierValue = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomerRequestedByCompanyIdentifier, 0);

					if (foreignIdentifierValue > 0)
					{
						if (foreignIdentifierValue != purchaseTemplate.CustomerRequestedByCompany.Identifier)
						{
							purchaseTemplate.CustomerRequestedByCompany = new Company(foreignIdentifierValue);
						}
					}
					else
					{
						purchaseTemplate.CustomerRequestedByCompany = new Company();
					}
				}

				if (purchaseTemplate.LoadSpan.CustomerRecipientCompany.Load && purchaseTemplate.LoadSpan.CustomerRecipientCompany.State != LoadSpanState.Dirty)
				{
          			foreignIdentifierValue = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomerRecipientCompanyIdentifier, 0);

					if (foreignIdentifierValue > 0)
					{
						if (foreignIdentifierValue != purchaseTemplate.CustomerRecipientCompany.Identifier)
						{
							purchaseTemplate.CustomerRecipientCompany = new Company(foreignIdentifierValue);
						}
					}
					else
					{
						purchaseTemplate.CustomerRecipientCompany = new Company();
					}
				}

				if (purchaseTemplate.LoadSpan.CustomerBillToCompany.Load && purchaseTemplate.LoadSpan.CustomerBillToCompany.State != LoadSpanState.Dirty)
				{
          			foreignIdentifierValue = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomerBillToCompanyIdentifier, 0);

					if (foreignIdentifierValue > 0)
					{
						if (foreignIdentifierValue != purchaseTemplate.CustomerBillToCompany.Identifier)
						{
							purchaseTemplate.CustomerBillToCompany = new Company(foreignIdentifierValue);
						}
					}
					else
					{
						purchaseTemplate.CustomerBillToCompany = new Company();
					}
				}

				// Loading status is switched off only after every requested property has been
				// assigned.
				purchaseTemplate.SetLoadingStatus(false);
			}

			// Returns the instance that was passed in, so callers can chain or compare it by
			// reference.
			return purchaseTemplate;
		}

		/// <summary>
		/// Builds the full SELECT text: columns from the load span, optional ROW_NUMBER paging,
		/// joins and the WHERE clause resolved from the query, and an ORDER BY when not paging.
		/// </summary>
		protected string GetSelectStatement(PurchaseTemplateLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder columnStringBuilder = new StringBuilder("SELECT ");
        	// Kept in a variable because paging reuses the same column list for the outer SELECT.
        	string columnsToSelect = GetColumnsToSelect(loadSpan);
        	columnStringBuilder.Append(columnsToSelect);

			// With paging, each row is numbered by the sort expression, or by
			// PURCHASE_TEMPLATES.ID when none is given, so that page bounds are stable.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				columnStringBuilder.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					columnStringBuilder.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					// Property names in the sort expression are mapped to columns through
					// ResolvePropertyName; for example, "Name DESC" becomes
					// "PURCHASE_TEMPLATES.NAME DESC".
					columnStringBuilder.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}
				columnStringBuilder.Append(") as RowNum");
			}

			// The trailing space keeps the join text that follows separate from the table name.
			columnStringBuilder.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			// The join text is appended before the WHERE clause. AddJoinsForPropertyName supplies
			// the join for any related table a dotted property name refers to.
			if (entityQuery != null)
			{
				columnStringBuilder.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				columnStringBuilder.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// A direct ORDER BY is added only when not paging. When paging, the ordering lives in
			// ROW_NUMBER and in the outer ORDER BY RowNum.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				columnStringBuilder.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			// Wraps the whole statement as a derived table aliased with the table name, so the
			// table-qualified column list still resolves in the outer SELECT.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				columnStringBuilder.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				// StartRowIndex counts from zero while RowNum counts from one. StartRowIndex 20
				// with MaximumRows 10 gives "RowNum BETWEEN 21 AND 30".
				columnStringBuilder.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

        	return columnStringBuilder.ToString();
		}

		/// <summary>
		/// Returns a comma-separated, table-qualified column list for the load span. The ID column
		/// is always first, because every entity-building path reads it.
		/// </summary>
		protected string GetColumnsToSelect(PurchaseTemplateLoadSpan loadSpan)
		{
			StringBuilder columnStringBuilder = new StringBuilder();
        	
        	// Always present, even when the span asks for no other column.
        	columnStringBuilder.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// Included only when the span loads the field and it is not dirty, using the same test
			// LoadFromReader applies, so every value it reads is present in the row.
			if (loadSpan.Name.Load && loadSpan.Name.State != LoadSpanState.Dirty)
			{
        		columnStringBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Name);
			}

			if (loadSpan.ShortDescription.Load && loadSpan.ShortDescription.State != LoadSpanState.Dirty)
			{
        		columnStringBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ShortDescription);
			}

			if (loadSpan.Comments.Load && loadSpan.Comments.State != LoadSpanState.Dirty)
			{
        		columnStringBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Comments);
			}

			if (loadSpan.AvailableToCustomers.Load && loadSpan.AvailableToCustomers.State != LoadSpanState.Dirty)
			{
        		columnStringBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AvailableToCustomers);
			}

			if (loadSpan.AvailableToReps.Load && loadSpan.AvailableToReps.State != LoadSpanState.Dirty)
			{
        		columnStringBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AvailableToReps);
			}

			if (loadSpan.Guid.Load && loadSpan.Guid.State != LoadSpanState.Dirty)
			{
        		columnStringBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Guid);
			}

			if (loadSpan.Header.Load && loadSpan.Header.State != LoadSpanState.Dirty)
			{
        		columnStringBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Header);
			}

			if (loadSpan.Footer.Load && loadSpan.Footer.State != LoadSpanState.Dirty)
			{
        		columnStringBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Footer);
			}

			if (loadSpan.AppendText.Load && loadSpan.AppendText.State != LoadSpanState.Dirty)
			{
        		columnStringBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AppendText);
			}

			// For reference properties only the foreign-key column is selected. LoadFromReader
			// turns it into a stub entity and reads no data of the related row.
			if (loadSpan.DefaultStatus.Load && loadSpan.DefaultStatus.State != LoadSpanState.Dirty)
			{
        		columnStringBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DefaultStatusIdentifier);
			}
			
			if (loadSpan.CostCenter.Load && loadSpan.CostCenter.State != LoadSpanState.Dirty)
			{
        		columnStringBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CostCenterIdentifier);
			}
			
			if (loadSpan.JobFunction.Load && loadSpan.JobFunction.State != LoadSpanState.Dirty)
			{
        		columnStringBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.JobFunctionIdentifier);
			}
			
			if (loadSpan.CustomerRequestedBy.Load && loadSpan.CustomerRequestedBy.State != LoadSpanState.Dirty)
			{
        		columnStringBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomerRequestedByIdentifier);
			}
			
			if (loadSpan.CustomerRecipient.Load && loadSpan.CustomerRecipient.State != LoadSpanState.Dirty)
			{
        		columnStringBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomerRecipientIdentifier);
			}
			
			if (loadSpan.CustomerBillTo.Load && loadSpan.CustomerBillTo.State != LoadSpanState.Dirty)
			{
        		columnStringBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomerBillToIdentifier);
			}
			
			if (loadSpan.RepRequestedBy.Load && loadSpan.RepRequestedBy.State != LoadSpanState.Dirty)
			{
        		columnStringBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RepRequestedByIdentifier);
			}
			
			if (loadSpan.RepRecipient.Load && loadSpan.RepRecipient.State != LoadSpanState.Dirty)
			{
        		columnStringBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RepRecipientIdentifier);
			}
			
			if (loadSpan.RepBillTo.Load && loadSpan.RepBillTo.State != LoadSpanState.Dirty)
			{
        		columnStringBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RepBillToIdentifier);
			}
			
			if (loadSpan.ApprovalCycle.Load && loadSpan.ApprovalCycle.State != LoadSpanState.Dirty)
			{
        		columnStringBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ApprovalCycleIdentifier);
			}
			
			if (loadSpan.CustomerRequestedByCompany.Load && loadSpan.CustomerRequestedByCompany.State != LoadSpanState.Dirty)
			{
        		columnStringBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomerRequestedByCompanyIdentifier);
			}
			
			if (loadSpan.CustomerRecipientCompany.Load && loadSpan.CustomerRecipientCompany.State != LoadSpanState.Dirty)
			{
        		columnStringBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomerRecipientCompanyIdentifier);
			}
			
			if (loadSpan.CustomerBillToCompany.Load && loadSpan.CustomerBillToCompany.State != LoadSpanState.Dirty)
			{
        		columnStringBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomerBillToCompanyIdentifier);
			}
			
			return columnStringBuilder.ToString();
		}

		#endregion

		#region GetDuplicateEntity

		/// <summary>
		/// Looks for another row whose name matches the entity's Name, ignoring case, and returns
		/// it loaded with the given span, or null when none exists.
		/// </summary>
		internal virtual PurchaseTemplate GetDuplicateEntity(PurchaseTemplate purchaseTemplate, PurchaseTemplateLoadSpan loadSpan)
		{
			ValidateEntity(purchaseTemplate, "purchaseTemplate", false);
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			StringBuilder whereClauseFormat = new StringBuilder();

			// Excludes the entity's own row. An unsaved entity passes its current Identifier.
			whereClauseFormat.Append(DataDefinitionsBase.Identifier);
			whereClauseFormat.Append(" != @identifier ");

			try
			{
				// Both parameters are added before GetReader runs, because the reader executes
				// with the shared parameter list.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchaseTemplate.Identifier);
				DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, purchaseTemplate.Name);
                // Wrapping both sides in LOWER makes the comparison case-insensitive: "Office Kit"
                // and "office kit" count as duplicates.
                whereClauseFormat.Append(" AND LOWER(");
                whereClauseFormat.AppendFormat("[{0}]", DataDefinitionsBase.Name);
            	whereClauseFormat.Append(") = LOWER(@Name)");

				EntityQuery entityQuery = new EntityQuery();
				entityQuery.CustomWhereCondition = whereClauseFormat.ToString();
				reader = GetReader(loadSpan, entityQuery);

				// Only the first match is returned, even if several rows share the name.
				if (reader != null && reader.Read())
				{
					// The duplicate is a new entity built from its own ID column, separate from
					// the one passed in.
					PurchaseTemplate duplicate = new PurchaseTemplate(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return LoadFromReader(duplicate, reader);
				}
				else
				{
					return null;
				}
			}
			finally
			{
				// Parameters are cleared and the reader closed on every path. This method has no
				// retry on SqlException.
				DataAccessService.ClearParameters();

				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		#endregion

		#region Data Definitions
		
		/// <summary>
		/// Holds the table name, each column name, and the ColumnInfo used to bind parameters, plus
		/// the helpers that map property names to columns and joins. Other providers'
		/// DataDefinitionsBase classes are called the same way for nested paths.
		/// </summary>
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// Used in FROM and INSERT/UPDATE targets, and as the default alias whenever no alias
			/// is supplied.
			/// </summary>
			public const string Table = "PURCHASE_TEMPLATES";
		
			public const string Identifier = "ID";
			/// <summary>
			/// The plain string is used in SQL text; the ColumnInfo carries the parameter type, and
			/// a size where one is given, for AddParameter.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
		
			public const string Name = "NAME";
			/// <summary>
			/// Name is bound as a 50-character String parameter, and ShortDescription as a
			/// 100-character one.
			/// </summary>
			public static readonly ColumnInfo NameColumn = new ColumnInfo("NAME", ParameterType.String, 50);
		
			public const string ShortDescription = "SHORT_DESCRIPTION";
			public static readonly ColumnInfo ShortDescriptionColumn = new ColumnInfo("SHORT_DESCRIPTION", ParameterType.String, 100);
		
			public const string Comments = "COMMENTS";
			/// <summary>
			/// Comments, Header and Footer are AnsiString parameters with no size given.
			/// </summary>
			public static readonly ColumnInfo CommentsColumn = new ColumnInfo("COMMENTS", ParameterType.AnsiString);
		
			public const string AvailableToCustomers = "AVAILABLE_TO_CUSTOMERS";
			/// <summary>
			/// Boolean columns are declared with size 1.
			/// </summary>
			public static readonly ColumnInfo AvailableToCustomersColumn = new ColumnInfo("AVAILABLE_TO_CUSTOMERS", ParameterType.Boolean, 1);
		
			public const string AvailableToReps = "AVAILABLE_TO_REPS";
			public static readonly ColumnInfo AvailableToRepsColumn = new ColumnInfo("AVAILABLE_TO_REPS", ParameterType.Boolean, 1);
		
			public const string Guid = "GUID";
			/// <summary>
			/// The GUID column is bound as a 16-byte Guid parameter.
			/// </summary>
			public static readonly ColumnInfo GuidColumn = new ColumnInfo("GUID", ParameterType.Guid, 16);
		
			public const string Header = "HEADER";
			public static readonly ColumnInfo HeaderColumn = new ColumnInfo("HEADER", ParameterType.AnsiString);
		
			public const string Footer = "FOOTER";
			public static readonly ColumnInfo FooterColumn = new ColumnInfo("FOOTER", ParameterType.AnsiString);
		
			public const string AppendText = "APPEND_TEXT";
			public static readonly ColumnInfo AppendTextColumn = new ColumnInfo("APPEND_TEXT", ParameterType.Boolean, 1);
		
			/// <summary>
			/// Each reference property maps to an Int32 foreign-key column. The constant name of
			/// each also forms part of its join alias.
			/// </summary>
			public const string DefaultStatusIdentifier = "ID_STATUS";
			public static readonly ColumnInfo DefaultStatusIdentifierColumn = new ColumnInfo("ID_STATUS", ParameterType.Int32);
		
			public const string CostCenterIdentifier = "ID_COST_CENTER";
			public static readonly ColumnInfo CostCenterIdentifierColumn = new ColumnInfo("ID_COST_CENTER", ParameterType.Int32);
		
			public const string JobFunctionIdentifier = "ID_JOB_FUNCTION";
			public static readonly ColumnInfo JobFunctionIdentifierColumn = new ColumnInfo("ID_JOB_FUNCTION", ParameterType.Int32);
		
			public const string CustomerRequestedByIdentifier = "ID_CUSTOMER_REQUESTED_BY";
			public static readonly ColumnInfo CustomerRequestedByIdentifierColumn = new ColumnInfo("ID_CUSTOMER_REQUESTED_BY", ParameterType.Int32);
		
			public const string CustomerRecipientIdentifier = "ID_CUSTOMER_RECIPIENT";
			public static readonly ColumnInfo CustomerRecipientIdentifierColumn = new ColumnInfo("ID_CUSTOMER_RECIPIENT", ParameterType.Int32);
		
			public const string CustomerBillToIdentifier = "ID_CUSTOMER_BILL_TO";
			public static readonly ColumnInfo CustomerBillToIdentifierColumn = new ColumnInfo("ID_CUSTOMER_BILL_TO", ParameterType.Int32);
		
			public const string RepRequestedByIdentifier = "ID_REP_REQUESTED_BY";
			public static readonly ColumnInfo RepRequestedByIdentifierColumn = new ColumnInfo("ID_REP_REQUESTED_BY", ParameterType.Int32);
		
			public const string RepRecipientIdentifier = "ID_REP_RECIPIENT";
			public static readonly ColumnInfo RepRecipientIdentifierColumn = new ColumnInfo("ID_REP_RECIPIENT", ParameterType.Int32);
		
			public const string RepBillToIdentifier = "ID_REP_BILL_TO";
			public static readonly ColumnInfo RepBillToIdentifierColumn = new ColumnInfo("ID_REP_BILL_TO", ParameterType.Int32);
		
			public const string ApprovalCycleIdentifier = "ID_APPROVAL_CYCLE";
			public static readonly ColumnInfo ApprovalCycleIdentifierColumn = new ColumnInfo("ID_APPROVAL_CYCLE", ParameterType.Int32);
		
			public const string CustomerRequestedByCompanyIdentifier = "ID_CUSTOMER_REQUESTED_BY_COMPANY";
			public static readonly ColumnInfo CustomerRequestedByCompanyIdentifierColumn = new ColumnInfo("ID_CUSTOMER_REQUESTED_BY_COMPANY", ParameterType.Int32);
		
			public const string CustomerRecipientCompanyIdentifier = "ID_CUSTOMER_RECIPIENT_COMPANY";
			public static readonly ColumnInfo CustomerRecipientCompanyIdentifierColumn = new ColumnInfo("ID_CUSTOMER_RECIPIENT_COMPANY", ParameterType.Int32);
		
			public const string CustomerBillToCompanyIdentifier = "ID_CUSTOMER_BILL_TO_COMPANY";
			public static readonly ColumnInfo CustomerBillToCompanyIdentifierColumn = new ColumnInfo("ID_CUSTOMER_BILL_TO_COMPANY", ParameterType.Int32);

			/// <summary>
			/// Rewrites a property-name expression, such as a sort term or a WHERE fragment, into
			/// its qualified column. Dotted paths are handed to the related provider under a join
			/// alias; any other name throws NotSupportedException.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// Nested calls from other providers pass their join alias; top-level calls fall
				// back to the table name.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				string resolvedPropertyName;
				string prefix = tableAlias + ".";

				// The dotted prefixes are tested before the plain names. "CustomerRequestedBy."
				// does not match "CustomerRequestedByCompany.Name", because the character after
				// "By" differs.
				if (valueContainingPropertyName.StartsWith("DefaultStatus."))
				{
					// Replace removes every occurrence of the prefix, not only the leading one.
					valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultStatus.", string.Empty);
					// The alias has the form "<related table>__ID_STATUS". It must equal the alias
					// AddJoinsForPropertyName gives the same join, or the resolved column would
					// point at a table that is not in the FROM clause.
					resolvedPropertyName = PurchaseStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", PurchaseStatusProviderBase.DataDefinitionsBase.Table, DefaultStatusIdentifier));
					return resolvedPropertyName;
				}
				else if (valueContainingPropertyName.StartsWith("CostCenter."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("CostCenter.", string.Empty);
					// For example, "CostCenter.Name" becomes "Name" and is resolved by the cost
					// center definitions under the alias "<cost center table>__ID_COST_CENTER".
					resolvedPropertyName = CostCenterProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", CostCenterProviderBase.DataDefinitionsBase.Table, CostCenterIdentifier));
					return resolvedPropertyName;
				}
				else if (valueContainingPropertyName.StartsWith("JobFunction."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("JobFunction.", string.Empty);
					resolvedPropertyName = JobFunctionProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", JobFunctionProviderBase.DataDefinitionsBase.Table, JobFunctionIdentifier));
					return resolvedPropertyName;
				}
				else if (valueContainingPropertyName.StartsWith("CustomerRequestedBy."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("CustomerRequestedBy.", string.Empty);
					// The three customer links resolve against the same customer definitions but
					// each under its own alias, so several can appear in one query.
					resolvedPropertyName = CustomerProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", CustomerProviderBase.DataDefinitionsBase.Table, CustomerRequestedByIdentifier));
					return resolvedPropertyName;
				}
				else if (valueContainingPropertyName.StartsWith("CustomerRecipient."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("CustomerRecipient.", string.Empty);
					resolvedPropertyName = CustomerProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", CustomerProviderBase.DataDefinitionsBase.Table, CustomerRecipientIdentifier));
					return resolvedPropertyName;
				}
				else if (valueContainingPropertyName.StartsWith("CustomerBillTo."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("CustomerBillTo.", string.Empty);
					resolvedPropertyName = CustomerProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", CustomerProviderBase.DataDefinitionsBase.Table, CustomerBillToIdentifier));
					return resolvedPropertyName;
				}
				else if (valueContainingPropertyName.StartsWith("RepRequestedBy."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("RepRequestedBy.", string.Empty);
					resolvedPropertyName = SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, RepRequestedByIdentifier));
					return resolvedPropertyName;
				}
				else if (valueContainingPropertyName.StartsWith("RepRecipient."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("RepRecipient.", string.Empty);
					resolvedPropertyName = SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, RepRecipientIdentifier));
					return resolvedPropertyName;
				}
				else if (valueContainingPropertyName.StartsWith("RepBillTo."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("RepBillTo.", string.Empty);
					resolvedPropertyName = SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, RepBillToIdentifier));
					return resolvedPropertyName;
				}
				else if (valueContainingPropertyName.StartsWith("ApprovalCycle."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ApprovalCycle.", string.Empty);
					resolvedPropertyName = ApprovalCycleProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", ApprovalCycleProviderBase.DataDefinitionsBase.Table, ApprovalCycleIdentifier));
					return resolvedPropertyName;
				}
				else if (valueContainingPropertyName.StartsWith("CustomerRequestedByCompany."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("CustomerRequestedByCompany.", string.Empty);
					resolvedPropertyName = CompanyProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", CompanyProviderBase.DataDefinitionsBase.Table, CustomerRequestedByCompanyIdentifier));
					return resolvedPropertyName;
				}
				else if (valueContainingPropertyName.StartsWith("CustomerRecipientCompany."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("CustomerRecipientCompany.", string.Empty);
					resolvedPropertyName = CompanyProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", CompanyProviderBase.DataDefinitionsBase.Table, CustomerRecipientCompanyIdentifier));
					return resolvedPropertyName;
				}
				else if (valueContainingPropertyName.StartsWith("CustomerBillToCompany."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("CustomerBillToCompany.", string.Empty);
					resolvedPropertyName = CompanyProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", CompanyProviderBase.DataDefinitionsBase.Table, CustomerBillToCompanyIdentifier));
					return resolvedPropertyName;
				}
				else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					// Matches the bare name or the name followed by a space, as in "Identifier
					// DESC", which becomes "PURCHASE_TEMPLATES.ID DESC". Replace changes every
					// occurrence of the name in the string.
					return valueContainingPropertyName.Replace("Identifier", prefix + DataDefinitionsBase.Identifier);
				}
				else if (valueContainingPropertyName.Equals("Name") || valueContainingPropertyName.StartsWith("Name "))
				{
					// "Name" resolves to the alias plus NAME; an alias "X" and input "Name ASC"
					// give "X.NAME ASC".
					return valueContainingPropertyName.Replace("Name", prefix + DataDefinitionsBase.Name);
				}
				else if (valueContainingPropertyName.Equals("ShortDescription") || valueContainingPropertyName.StartsWith("ShortDescription "))
				{
					return valueContainingPropertyName.Replace("ShortDescription", prefix + DataDefinitionsBase.ShortDescription);
				}
				else if (valueContainingPropertyName.Equals("Comments") || valueContainingPropertyName.StartsWith("Comments "))
				{
					return valueContainingPropertyName.Replace("Comments", prefix + DataDefinitionsBase.Comments);
				}
				else if (valueContainingPropertyName.Equals("AvailableToCustomers") || valueContainingPropertyName.StartsWith("AvailableToCustomers "))
				{
					return valueContainingPropertyName.Replace("AvailableToCustomers", prefix + DataDefinitionsBase.AvailableToCustomers);
				}
				else if (valueContainingPropertyName.Equals("AvailableToReps") || valueContainingPropertyName.StartsWith("AvailableToReps "))
				{
					return valueContainingPropertyName.Replace("AvailableToReps", prefix + DataDefinitionsBase.AvailableToReps);
				}
				else if (valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid "))
				{
					return valueContainingPropertyName.Replace("Guid", prefix + DataDefinitionsBase.Guid);
				}
				else if (valueContainingPropertyName.Equals("Header") || valueContainingPropertyName.StartsWith("Header "))
				{
					return valueContainingPropertyName.Replace("Header", prefix + DataDefinitionsBase.Header);
				}
				else if (valueContainingPropertyName.Equals("Footer") || valueContainingPropertyName.StartsWith("Footer "))
				{
					return valueContainingPropertyName.Replace("Footer", prefix + DataDefinitionsBase.Footer);
				}
				else if (valueContainingPropertyName.Equals("AppendText") || valueContainingPropertyName.StartsWith("AppendText "))
				{
					// AppendText is the last property this table recognises directly.
					return valueContainingPropertyName.Replace("AppendText", prefix + DataDefinitionsBase.AppendText);
				}
				else
				{
					// A name that matches none of the cases above, such as a misspelt property,
					// stops query building with this exception.
					throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
				}
			}

			/// <summary>
			/// Adds to joins the JOIN clause that each dotted property path needs. A path to
			/// customer, rep, approval cycle or company links recurses into that provider so that
			/// deeper paths get their own joins; plain names add nothing.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				// Nested calls pass the parent join alias so that the ON clause refers to the
				// right table instance.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				// These blocks are separate if statements, not an else-if chain, and each tests
				// the current value of valueContainingPropertyName.
				if (valueContainingPropertyName.StartsWith("DefaultStatus."))
				{
					string joinTableAlias = string.Format("{0}__{1}", PurchaseStatusProviderBase.DataDefinitionsBase.Table, DefaultStatusIdentifier);
					
					// The same join is added only once: no clause already in the list may contain
					// this alias, so "DefaultStatus.Name" and "DefaultStatus.Code" share one join.
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
                    	// With innerJoin false and no alias this yields " LEFT OUTER JOIN <status
                    	// table> AS <status table>__ID_STATUS ON PURCHASE_TEMPLATES.ID_STATUS =
                    	// <status table>__ID_STATUS.ID". The right-hand column uses this class's
                    	// Identifier constant, "ID".
                    	joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin) ? "INNER" : "LEFT OUTER", PurchaseStatusProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, DefaultStatusIdentifier, Identifier));
					}
				}

				if (valueContainingPropertyName.StartsWith("CostCenter."))
				{
					string joinTableAlias = string.Format("{0}__{1}", CostCenterProviderBase.DataDefinitionsBase.Table, CostCenterIdentifier);
					
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
                    	// The cost center and job function blocks add one join and do not recurse,
                    	// as does the status block, so no joins are built for deeper paths under
                    	// them.
                    	joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin) ? "INNER" : "LEFT OUTER", CostCenterProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, CostCenterIdentifier, Identifier));
					}
				}

				if (valueContainingPropertyName.StartsWith("JobFunction."))
				{
					string joinTableAlias = string.Format("{0}__{1}", JobFunctionProviderBase.DataDefinitionsBase.Table, JobFunctionIdentifier);
					
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
                    	joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin) ? "INNER" : "LEFT OUTER", JobFunctionProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, JobFunctionIdentifier, Identifier));
					}
				}

				// INNER JOIN drops template rows with no linked customer; LEFT OUTER keeps them
				// with NULL columns. The caller chooses through innerJoin.
				if (valueContainingPropertyName.StartsWith("CustomerRequestedBy."))
				{
					string joinTableAlias = string.Format("{0}__{1}", CustomerProviderBase.DataDefinitionsBase.Table, CustomerRequestedByIdentifier);
					
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
                    	joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin) ? "INNER" : "LEFT OUTER", CustomerProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, CustomerRequestedByIdentifier, Identifier));
					}

		            // After the join is added, the prefix is stripped and
		            // valueContainingPropertyName keeps the shorter remainder for the checks
		            // below.
		            valueContainingPropertyName = valueContainingPropertyName.Replace("CustomerRequestedBy.", string.Empty);
					// Recursing with the new alias lets the customer definitions add joins for a
					// path such as "CustomerRequestedBy.Company.Name", chained from this join.
					CustomerProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("CustomerRecipient."))
				{
					string joinTableAlias = string.Format("{0}__{1}", CustomerProviderBase.DataDefinitionsBase.Table, CustomerRecipientIdentifier);
					
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
                    	joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin) ? "INNER" : "LEFT OUTER", CustomerProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, CustomerRecipientIdentifier, Identifier));
					}

		            valueContainingPropertyName = valueContainingPropertyName.Replace("CustomerRecipient.", string.Empty);
					CustomerProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("CustomerBillTo."))
				{
					string joinTableAlias = string.Format("{0}__{1}", CustomerProviderBase.DataDefinitionsBase.Table, CustomerBillToIdentifier);
					
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
                    	joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin) ? "INNER" : "LEFT OUTER", CustomerProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, CustomerBillToIdentifier, Identifier));
					}

		            valueContainingPropertyName = valueContainingPropertyName.Replace("CustomerBillTo.", string.Empty);
					CustomerProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("RepRequestedBy."))
				{
					// The rep links join the support representative table under aliases ending in
					// ID_REP_REQUESTED_BY, ID_REP_RECIPIENT or ID_REP_BILL_TO.
					string joinTableAlias = string.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, RepRequestedByIdentifier);
					
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
                    	joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin) ? "INNER" : "LEFT OUTER", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, RepRequestedByIdentifier, Identifier));
					}

		            valueContainingPropertyName = valueContainingPropertyName.Replace("RepRequestedBy.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("RepRecipient."))
				{
					string joinTableAlias = string.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, RepRecipientIdentifier);
					
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
                    	joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin) ? "INNER" : "LEFT OUTER", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, RepRecipientIdentifier, Identifier));
					}

		            valueContainingPropertyName = valueContainingPropertyName.Replace("RepRecipient.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("RepBillTo."))
				{
					string joinTableAlias = string.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, RepBillToIdentifier);
					
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
                    	joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin) ? "INNER" : "LEFT OUTER", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, RepBillToIdentifier, Identifier));
					}

		            valueContainingPropertyName = valueContainingPropertyName.Replace("RepBillTo.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("ApprovalCycle."))
				{
					// Approval cycle paths join once and then recurse, unlike the status, cost
					// center and job function blocks.
					string joinTableAlias = string.Format("{0}__{1}", ApprovalCycleProviderBase.DataDefinitionsBase.Table, ApprovalCycleIdentifier);
					
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
                    	joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin) ? "INNER" : "LEFT OUTER", ApprovalCycleProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, ApprovalCycleIdentifier, Identifier));
					}

		            valueContainingPropertyName = valueContainingPropertyName.Replace("ApprovalCycle.", string.Empty);
					ApprovalCycleProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("CustomerRequestedByCompany."))
				{
					// The company links join the company table three times under separate aliases,
					// so filters on the requested-by, recipient and bill-to companies do not
					// collide.
					string joinTableAlias = string.Format("{0}__{1}", CompanyProviderBase.DataDefinitionsBase.Table, CustomerRequestedByCompanyIdentifier);
					
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
                    	joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin) ? "INNER" : "LEFT OUTER", CompanyProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, CustomerRequestedByCompanyIdentifier, Identifier));
					}

		            valueContainingPropertyName = valueContainingPropertyName.Replace("CustomerRequestedByCompany.", string.Empty);
					CompanyProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("CustomerRecipientCompany."))
				{
					string joinTableAlias = string.Format("{0}__{1}", CompanyProviderBase.DataDefinitionsBase.Table, CustomerRecipientCompanyIdentifier);
					
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
                    	joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin) ? "INNER" : "LEFT OUTER", CompanyProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, CustomerRecipientCompanyIdentifier, Identifier));
					}

		            valueContainingPropertyName = valueContainingPropertyName.Replace("CustomerRecipientCompany.", string.Empty);
					CompanyProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("CustomerBillToCompany."))
				{
					string joinTableAlias = string.Format("{0}__{1}", CompanyProviderBase.DataDefinitionsBase.Table, CustomerBillToCompanyIdentifier);
					
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
                    	joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin) ? "INNER" : "LEFT OUTER", CompanyProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, CustomerBillToCompanyIdentifier, Identifier));
					}

		            valueContainingPropertyName = valueContainingPropertyName.Replace("CustomerBillToCompany.", string.Empty);
					// Last recursion. The list is filled in place, and the caller turns it into
					// the join text placed before the WHERE clause.
					CompanyProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
		}
		
		#endregion
	}
}
