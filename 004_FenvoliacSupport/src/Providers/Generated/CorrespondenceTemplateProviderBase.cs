namespace Fenvolia.cSupport.Providers.Generated
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using System.Text;

	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.Generated;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Providers;
	using Fenvolia.Data.Access;
	using Fenvolia.Exceptions;
	using Fenvolia.LoggingManagement;

	/// <summary>
	/// CorrespondenceTemplateProviderBase provides the abstract methods for working with CorrespondenceTemplateBase entities.
	/// </summary>
	internal abstract class CorrespondenceTemplateProviderBase : ProviderBase
	{
		#region Data Definitions
		/// <summary>
		/// Base class that implements DataDefinitions for the data access provider.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region Columns
			/// <summary>
			/// Table defined in the DataDefintion.
			/// </summary>
			public const string Table = "EMAIL_MESSAGE_TEMPLATE";

			/// <summary>
			/// Identifier column defined in the DataDefintion.
			/// </summary>
			public const string Identifier = "ID";

			/// <summary>
			/// Subject column defined in the DataDefintion.
			/// </summary>
			public const string Subject = "SUBJECT";

			/// <summary>
			/// Priority column defined in the DataDefintion.
			/// </summary>
			public const string Priority = "PRIORITY";

			/// <summary>
			/// Body column defined in the DataDefintion.
			/// </summary>
			public const string Body = "BODY";

			/// <summary>
			/// To column defined in the DataDefintion.
			/// </summary>
			public const string To = "TO";

			/// <summary>
			/// From column defined in the DataDefintion.
			/// </summary>
			public const string From = "FROM";

			/// <summary>
			/// Cc column defined in the DataDefintion.
			/// </summary>
			public const string Cc = "CC";

			/// <summary>
			/// Bcc column defined in the DataDefintion.
			/// </summary>
			public const string Bcc = "BCC";

			/// <summary>
			/// ModifiedDate column defined in the DataDefintion.
			/// </summary>
			public const string ModifiedDate = "DT_EMAIL_TEMPLATE";

			/// <summary>
			/// Title column defined in the DataDefintion.
			/// </summary>
			public const string Title = "EMAIL_TITLE";

			/// <summary>
			/// AllowEdit column defined in the DataDefintion.
			/// </summary>
			public const string AllowEdit = "ALLOW_EDIT";

			/// <summary>
			/// TemplateActive column defined in the DataDefintion.
			/// </summary>
			public const string TemplateActive = "TEMPLATE_ACTIVE";

			/// <summary>
			/// CcOthersToNotify column defined in the DataDefintion.
			/// </summary>
			public const string CcOthersToNotify = "CC_OTHERS_TO_NOTIFY";

			/// <summary>
			/// Guid column defined in the DataDefintion.
			/// </summary>
			public const string Guid = "GUID";

			/// <summary>
			/// IncludeCustomerFromTicket column defined in the DataDefintion.
			/// </summary>
			public const string IncludeCustomerFromTicket = "INCLUDE_CUSTOMER_FROM_TICKET";

			/// <summary>
			/// Containers column defined in the DataDefintion.
			/// </summary>
			public const string Containers = "RELATED_TO";

			/// <summary>
			/// ModifiedByRepIdentifier column defined in the DataDefintion.
			/// </summary>
			public const string ModifiedByRepIdentifier = "ID_REP";
			#endregion Columns

			#region ColumnInfos
			/// <summary>
			/// ColumnInfo for the Identifier column defined in the DataDefintion.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);

			/// <summary>
			/// ColumnInfo for the Subject column defined in the DataDefintion.
			/// </summary>
			public static readonly ColumnInfo SubjectColumn = new ColumnInfo("SUBJECT", ParameterType.String, 255);

			/// <summary>
			/// ColumnInfo for the Priority column defined in the DataDefintion.
			/// </summary>
			public static readonly ColumnInfo PriorityColumn = new ColumnInfo("PRIORITY", ParameterType.Int32, 4);

			/// <summary>
			/// ColumnInfo for the Body column defined in the DataDefintion.
			/// </summary>
			public static readonly ColumnInfo BodyColumn = new ColumnInfo("BODY", ParameterType.NText);

			/// <summary>
			/// ColumnInfo for the To column defined in the DataDefintion.
			/// </summary>
			public static readonly ColumnInfo ToColumn = new ColumnInfo("TO", ParameterType.String, 100);

			/// <summary>
			/// ColumnInfo for the From column defined in the DataDefintion.
			/// </summary>
			public static readonly ColumnInfo FromColumn = new ColumnInfo("FROM", ParameterType.String, 100);

			/// <summary>
			/// ColumnInfo for the Cc column defined in the DataDefintion.
			/// </summary>
			public static readonly ColumnInfo CcColumn = new ColumnInfo("CC", ParameterType.String, 100);

			/// <summary>
			/// ColumnInfo for the Bcc column defined in the DataDefintion.
			/// </summary>
			public static readonly ColumnInfo BccColumn = new ColumnInfo("BCC", ParameterType.String, 100);

			/// <summary>
			/// ColumnInfo for the ModifiedDate column defined in the DataDefintion.
			/// </summary>
			public static readonly ColumnInfo ModifiedDateColumn = new ColumnInfo("DT_EMAIL_TEMPLATE", ParameterType.DateTime, 8);

			/// <summary>
			/// ColumnInfo for the Title column defined in the DataDefintion.
			/// </summary>
			public static readonly ColumnInfo TitleColumn = new ColumnInfo("EMAIL_TITLE", ParameterType.String, 500);

			/// <summary>
			/// ColumnInfo for the AllowEdit column defined in the DataDefintion.
			/// </summary>
			public static readonly ColumnInfo AllowEditColumn = new ColumnInfo("ALLOW_EDIT", ParameterType.Boolean, 1);

			/// <summary>
			/// ColumnInfo for the TemplateActive column defined in the DataDefintion.
			/// </summary>
			public static readonly ColumnInfo TemplateActiveColumn = new ColumnInfo("TEMPLATE_ACTIVE", ParameterType.Boolean, 1);

			/// <summary>
			/// ColumnInfo for the CcOthersToNotify column defined in the DataDefintion.
			/// </summary>
			public static readonly ColumnInfo CcOthersToNotifyColumn = new ColumnInfo("CC_OTHERS_TO_NOTIFY", ParameterType.Boolean, 1);

			/// <summary>
			/// ColumnInfo for the Guid column defined in the DataDefintion.
			/// </summary>
			public static readonly ColumnInfo GuidColumn = new ColumnInfo("GUID", ParameterType.Guid, 16);

			/// <summary>
			/// ColumnInfo for the IncludeCustomerFromTicket column defined in the DataDefintion.
			/// </summary>
			public static readonly ColumnInfo IncludeCustomerFromTicketColumn = new ColumnInfo("INCLUDE_CUSTOMER_FROM_TICKET", ParameterType.Boolean, 1);

			/// <summary>
			/// ColumnInfo for the Containers column defined in the DataDefintion.
			/// </summary>
			public static readonly ColumnInfo ContainersColumn = new ColumnInfo("RELATED_TO", ParameterType.Int32);

			/// <summary>
			/// ColumnInfo for the ModifiedByRepIdentifier column defined in the DataDefintion.
			/// </summary>
			public static readonly ColumnInfo ModifiedByRepIdentifierColumn = new ColumnInfo("ID_REP", ParameterType.Int32);
			#endregion ColumnInfos

			#region ResolvePropertyName Methods
			/// <summary>
			/// ResolvePropertyName that can resolve the name of the property referenced in the
			/// valueContainingPropertyName parameter to an actual name as defined in the data definition.
			/// </summary>
			/// <param name="valueContainingPropertyName">
			/// A string that needs to be searched for a property name to resolve.
			/// </param>
			/// <param name="tableAlias">
			/// An optional alias to prefix the column name with in the resolved property name.
			/// </param>
			/// <returns>
			/// The valueContainingPropertyName modified so the property name it contains
			/// is resolved to the actual name as defined in the data definition.
			/// </returns>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A missing alias falls back to the table name, matching how GetColumnsToSelect
				// qualifies columns when the table is not aliased.
				if (String.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				string prefix = tableAlias + ".";

				if (valueContainingPropertyName.StartsWith("ModifiedByRep."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ModifiedByRep.", String.Empty);
					// The alias "REPS__ID_REP" must match the one built in
					// AddJoinsForPropertyName, or the resolved column will name a table that was
					// never joined.
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, $"{"REPS"}__{ModifiedByRepIdentifier}");
				}
				else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					// For example, "Identifier DESC" becomes "EMAIL_MESSAGE_TEMPLATE.ID DESC", or
					// "t.ID DESC" when the alias is "t". Replace swaps every occurrence of the
					// name in the string.
					return valueContainingPropertyName.Replace("Identifier", prefix + Identifier);
				}
				else if (valueContainingPropertyName.Equals("Subject") || valueContainingPropertyName.StartsWith("Subject "))
				{
					return valueContainingPropertyName.Replace("Subject", prefix + Subject);
				}
				else if (valueContainingPropertyName.Equals("Priority") || valueContainingPropertyName.StartsWith("Priority "))
				{
					return valueContainingPropertyName.Replace("Priority", prefix + Priority);
				}
				else if (valueContainingPropertyName.Equals("Body") || valueContainingPropertyName.StartsWith("Body "))
				{
					return valueContainingPropertyName.Replace("Body", prefix + Body);
				}
				else if (valueContainingPropertyName.Equals("To") || valueContainingPropertyName.StartsWith("To "))
				{
					return valueContainingPropertyName.Replace("To", prefix + To);
				}
				else if (valueContainingPropertyName.Equals("From") || valueContainingPropertyName.StartsWith("From "))
				{
					return valueContainingPropertyName.Replace("From", prefix + From);
				}
				else if (valueContainingPropertyName.Equals("Cc") || valueContainingPropertyName.StartsWith("Cc "))
				{
					return valueContainingPropertyName.Replace("Cc", prefix + Cc);
				}
				else if (valueContainingPropertyName.Equals("Bcc") || valueContainingPropertyName.StartsWith("Bcc "))
				{
					return valueContainingPropertyName.Replace("Bcc", prefix + Bcc);
				}
				else if (valueContainingPropertyName.Equals("ModifiedDate") || valueContainingPropertyName.StartsWith("ModifiedDate "))
				{
					return valueContainingPropertyName.Replace("ModifiedDate", prefix + ModifiedDate);
				}
				else if (valueContainingPropertyName.Equals("Title") || valueContainingPropertyName.StartsWith("Title "))
				{
					return valueContainingPropertyName.Replace("Title", prefix + Title);
				}
				else if (valueContainingPropertyName.Equals("AllowEdit") || valueContainingPropertyName.StartsWith("AllowEdit "))
				{
					return valueContainingPropertyName.Replace("AllowEdit", prefix + AllowEdit);
				}
				else if (valueContainingPropertyName.Equals("TemplateActive") || valueContainingPropertyName.StartsWith("TemplateActive "))
				{
					return valueContainingPropertyName.Replace("TemplateActive", prefix + TemplateActive);
				}
				else if (valueContainingPropertyName.Equals("CcOthersToNotify") || valueContainingPropertyName.StartsWith("CcOthersToNotify "))
				{
					return valueContainingPropertyName.Replace("CcOthersToNotify", prefix + CcOthersToNotify);
				}
				else if (valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid "))
				{
					return valueContainingPropertyName.Replace("Guid", prefix + Guid);
				}
				else if (valueContainingPropertyName.Equals("IncludeCustomerFromTicket") || valueContainingPropertyName.StartsWith("IncludeCustomerFromTicket "))
				{
					return valueContainingPropertyName.Replace("IncludeCustomerFromTicket", prefix + IncludeCustomerFromTicket);
				}
				else if (valueContainingPropertyName.Equals("Containers") || valueContainingPropertyName.StartsWith("Containers "))
				{
					return valueContainingPropertyName.Replace("Containers", prefix + Containers);
				}
				else
				{
					// Any name not listed here throws, so an unknown sort or filter property fails
					// before any SQL is sent.
					throw new NotSupportedException($"A supported property name was not found in \"{valueContainingPropertyName}\".");
				}
			}
#endregion ResolvePropertyName Methods

			#region AddJoins
			/// <summary>
			/// AddJoinsForPropertyName adds joins to the passed in joins collection for the
			/// supplied valueContainingPropertyName.
			/// </summary>
			/// <param name="valueContainingPropertyName">
			/// A string that needs to be searched for a property name to resolve.
			/// </param>
			/// <param name="joins">
			/// A string list to add the joins for the necessary property.
			/// </param>
			/// <param name="innerJoin">
			/// A boolean that determines if the join should be an inner join or a left outer join.
			/// </param>
			/// <param name="tableAlias">
			/// An optional string that will be used to alias the necessary joins in the join statement.
			/// </param>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				// The default alias here must be the same one ResolvePropertyName uses, so the ON
				// clause and the resolved columns refer to the same table.
				if (String.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}
				// only add ModifiedByRep if the table alias hasn't shown up in the joins already.
				if (valueContainingPropertyName.StartsWith("ModifiedByRep."))
				{
					// The alias has the form table__foreignKeyColumn, giving "REPS__ID_REP".
					// Several ModifiedByRep properties therefore share one join instead of each
					// adding its own.
					string joinTableAlias = $"{"REPS"}__{ModifiedByRepIdentifier}";
					// The join is added only if no existing join already mentions this alias.
					// Without this check, a sort and a filter on the rep would join REPS twice
					// under the same alias, which SQL Server rejects.
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						// With the default alias this produces " LEFT OUTER JOIN REPS AS
						// REPS__ID_REP ON EMAIL_MESSAGE_TEMPLATE.ID_REP = REPS__ID_REP.ID". Note
						// that this class's Identifier constant is used for the rep key.
						joins.Add($" {(innerJoin ? "INNER" : "LEFT OUTER")} JOIN {"REPS"} AS {joinTableAlias} ON {tableAlias}.{ModifiedByRepIdentifier} = {joinTableAlias}.{Identifier}");
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("ModifiedByRep.", String.Empty);
					// The rest of the path is handed on with the join alias, so deeper rep
					// properties can add their own joins beneath this one.
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
			#endregion AddJoins
		}
		#endregion Data Definitions

		#region Get Methods
		/// <summary>
		/// Gets a CorrespondenceTemplate instance for the supplied identifier.
		/// </summary>
		/// <param name="identifier">
		/// The identifier for the CorrespondenceTemplate being requested.
		/// </param>
		/// <param name="loadSpan">
		/// The LoadSpan used to specify the level of data to be loaded for the instance.
		/// </param>
		/// <returns>A loaded CorrespondenceTemplate instance.</returns>
		internal virtual CorrespondenceTemplate Get(int identifier, CorrespondenceTemplateLoadSpan loadSpan)
		{
			// The identifier and span are validated before any SQL is built.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			CorrespondenceTemplate correspondenceTemplate = new CorrespondenceTemplate(identifier, loadSpan);
			return Load(correspondenceTemplate);
		}
		#endregion Get Methods

		#region Fill
		/// <summary>
		/// Fills the supplied CorrespondenceTemplateBase instance.
		/// </summary>
		/// <param name="correspondenceTemplate">
		/// The instance that will be filled.
		/// </param>
		/// <remarks>
		/// Call ValidateEntity to ensure that the instance is in a valid state to be filled.
		/// Make sure the identifier is set to a valid CorrespondenceTemplate identifier first.
		/// </remarks>
		internal virtual void Fill(CorrespondenceTemplateBase correspondenceTemplate)
		{
			// The same instance is filled, and the returned reference is not needed. A missing row
			// throws EntryNotFoundException from Load.
			Load(correspondenceTemplate);
		}
		#endregion Fill

		#region Insert Methods
		/// <summary>
		/// Persists a new correspondenceTemplate instance to the database.
		/// </summary>
		/// <param name="correspondenceTemplate">
		/// The CorrespondenceTemplate to persist to the database.
		/// On return, the identifier property of the CorrespondenceTemplate will be set to the value assigned by the database.
		/// </param>
		/// <remarks>
		/// Call ValidateEntity to ensure that all of the entity's property values conform to the database's validation rules before calling this method.
		/// </remarks>
		internal virtual void Insert(CorrespondenceTemplate correspondenceTemplate)
		{
			Insert(correspondenceTemplate, true);
		}

		/// <summary>
		/// Persists a new correspondenceTemplate instance to the database.
		/// </summary>
		/// <param name="correspondenceTemplate">
		/// The CorrespondenceTemplate to persist to the database.
		/// On return, the identifier property of the CorrespondenceTemplate will be set to the value assigned by the database.
		/// </param>
		/// <param name="reTryOnSqlException">
		/// A boolean determining whether or not the call should automatically attempt to call itself
		/// one more time when catching a SQL deadlock.
		/// </param>
		/// <remarks>
		/// Call ValidateEntity to ensure that all of the entity's property values conform to the database's validation rules before calling this method.
		/// </remarks>
		private void Insert(CorrespondenceTemplate correspondenceTemplate, bool reTryOnSqlException)
		{
			ValidateEntity(correspondenceTemplate, "correspondenceTemplate", false);
			ValidateLoadSpan(correspondenceTemplate.LoadSpan, "correspondenceTemplate.LoadSpan");

			// The identifier stays 0 unless the output parameter is read after a successful
			// execute.
			int identifier = 0;

			try
			{
				StringBuilder insert = new StringBuilder("INSERT INTO EMAIL_MESSAGE_TEMPLATE");
				// Only dirty properties are written, so columns the caller never set keep their
				// database defaults.
				if (correspondenceTemplate.LoadSpan.IsDirty)
				{
					insert.Append(" (");
					StringBuilder values = new StringBuilder(" VALUES (");

					if (correspondenceTemplate.LoadSpan.Subject.State == LoadSpanState.Dirty)
					{
						// A null string is stored as NULL. LoadFromReader turns NULL into
						// String.Empty, so a template that is loaded and then saved writes an
						// empty string back rather than NULL.
						if (correspondenceTemplate.Subject == null)
						{
							DataAccessService.AddParameter("@Subject", DataDefinitionsBase.SubjectColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Subject", DataDefinitionsBase.SubjectColumn, correspondenceTemplate.Subject);
						}

						// The bracketed name is needed here too, since FROM, TO and similar column
						// names would otherwise be parsed as keywords.
						insert.Append($"[{"SUBJECT"}],");
						values.Append("@Subject,");
					}

					if (correspondenceTemplate.LoadSpan.Priority.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Priority", DataDefinitionsBase.PriorityColumn, correspondenceTemplate.Priority);
						insert.Append($"[{"PRIORITY"}],");
						values.Append("@Priority,");
					}

					if (correspondenceTemplate.LoadSpan.Body.State == LoadSpanState.Dirty)
					{
						if (correspondenceTemplate.Body == null)
						{
							DataAccessService.AddParameter("@Body", DataDefinitionsBase.BodyColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Body", DataDefinitionsBase.BodyColumn, correspondenceTemplate.Body);
						}

						insert.Append($"[{"BODY"}],");
						values.Append("@Body,");
					}

					if (correspondenceTemplate.LoadSpan.To.State == LoadSpanState.Dirty)
					{
						if (correspondenceTemplate.To == null)
						{
							DataAccessService.AddParameter("@To", DataDefinitionsBase.ToColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@To", DataDefinitionsBase.ToColumn, correspondenceTemplate.To);
						}

						insert.Append($"[{"TO"}],");
						values.Append("@To,");
					}

					if (correspondenceTemplate.LoadSpan.From.State == LoadSpanState.Dirty)
					{
						if (correspondenceTemplate.From == null)
						{
							DataAccessService.AddParameter("@From", DataDefinitionsBase.FromColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@From", DataDefinitionsBase.FromColumn, correspondenceTemplate.From);
						}

						insert.Append($"[{"FROM"}],");
						values.Append("@From,");
					}

					if (correspondenceTemplate.LoadSpan.Cc.State == LoadSpanState.Dirty)
					{
						if (correspondenceTemplate.Cc == null)
						{
							DataAccessService.AddParameter("@Cc", DataDefinitionsBase.CcColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Cc", DataDefinitionsBase.CcColumn, correspondenceTemplate.Cc);
						}

						insert.Append($"[{"CC"}],");
						values.Append("@Cc,");
					}

					if (correspondenceTemplate.LoadSpan.Bcc.State == LoadSpanState.Dirty)
					{
						if (correspondenceTemplate.Bcc == null)
						{
							DataAccessService.AddParameter("@Bcc", DataDefinitionsBase.BccColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Bcc", DataDefinitionsBase.BccColumn, correspondenceTemplate.Bcc);
						}

						insert.Append($"[{"BCC"}],");
						values.Append("@Bcc,");
					}

					if (correspondenceTemplate.LoadSpan.ModifiedDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue stands for "no date" and is stored as NULL.
						// LoadFromReader maps NULL back to MinValue, so the value round-trips.
						if (correspondenceTemplate.ModifiedDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@ModifiedDate", DataDefinitionsBase.ModifiedDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ModifiedDate", DataDefinitionsBase.ModifiedDateColumn, correspondenceTemplate.ModifiedDate);
						}

						insert.Append($"[{"DT_EMAIL_TEMPLATE"}],");
						values.Append("@ModifiedDate,");
					}

					if (correspondenceTemplate.LoadSpan.Title.State == LoadSpanState.Dirty)
					{
						if (correspondenceTemplate.Title == null)
						{
							DataAccessService.AddParameter("@Title", DataDefinitionsBase.TitleColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Title", DataDefinitionsBase.TitleColumn, correspondenceTemplate.Title);
						}

						insert.Append($"[{"EMAIL_TITLE"}],");
						values.Append("@Title,");
					}

					if (correspondenceTemplate.LoadSpan.AllowEdit.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AllowEdit", DataDefinitionsBase.AllowEditColumn, correspondenceTemplate.AllowEdit);
						insert.Append($"[{"ALLOW_EDIT"}],");
						values.Append("@AllowEdit,");
					}

					if (correspondenceTemplate.LoadSpan.TemplateActive.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@TemplateActive", DataDefinitionsBase.TemplateActiveColumn, correspondenceTemplate.TemplateActive);
						insert.Append($"[{"TEMPLATE_ACTIVE"}],");
						values.Append("@TemplateActive,");
					}

					if (correspondenceTemplate.LoadSpan.CcOthersToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@CcOthersToNotify", DataDefinitionsBase.CcOthersToNotifyColumn, correspondenceTemplate.CcOthersToNotify);
						insert.Append($"[{"CC_OTHERS_TO_NOTIFY"}],");
						values.Append("@CcOthersToNotify,");
					}

					if (correspondenceTemplate.LoadSpan.Guid.State == LoadSpanState.Dirty)
					{
						// Guid.Empty is stored as NULL and read back as Guid.Empty, in the same
						// way as the date above.
						if (correspondenceTemplate.Guid == System.Guid.Empty)
						{
							DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, correspondenceTemplate.Guid);
						}

						insert.Append($"[{"GUID"}],");
						values.Append("@Guid,");
					}

					if (correspondenceTemplate.LoadSpan.IncludeCustomerFromTicket.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@IncludeCustomerFromTicket", DataDefinitionsBase.IncludeCustomerFromTicketColumn, correspondenceTemplate.IncludeCustomerFromTicket);
						insert.Append($"[{"INCLUDE_CUSTOMER_FROM_TICKET"}],");
						values.Append("@IncludeCustomerFromTicket,");
					}

					if (correspondenceTemplate.LoadSpan.Containers.State == LoadSpanState.Dirty)
					{
						// The enum is stored as its underlying int. LoadFromReader casts it back,
						// and a NULL becomes the enum value 0.
						DataAccessService.AddParameter("@Containers", DataDefinitionsBase.ContainersColumn, (int)correspondenceTemplate.Containers);
						insert.Append($"[{"RELATED_TO"}],");
						values.Append("@Containers,");
					}

					if (correspondenceTemplate.LoadSpan.ModifiedByRep.State == LoadSpanState.Dirty)
					{
						// A rep that has not been saved yet has no database identifier, so it is
						// stored as NULL in the same way as a missing rep.
						if (correspondenceTemplate.ModifiedByRep == null || correspondenceTemplate.ModifiedByRep.IsNew)
						{
							DataAccessService.AddParameter("@ModifiedByRepIdentifier", DataDefinitionsBase.ModifiedByRepIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ModifiedByRepIdentifier", DataDefinitionsBase.ModifiedByRepIdentifierColumn, correspondenceTemplate.ModifiedByRep.Identifier);
						}

						insert.Append($"[{"ID_REP"}],");
						values.Append("@ModifiedByRepIdentifier,");
					}

					// Every column and value is appended with a trailing comma. The last comma is
					// dropped here, once in each list.
					insert.Remove(insert.Length - 1, 1);
					values.Remove(values.Length - 1, 1);
					values.Append(")");

					insert.Append(")");
					// With Subject and Body dirty, the statement reads "INSERT INTO
					// EMAIL_MESSAGE_TEMPLATE([SUBJECT],[BODY]) VALUES (@Subject,@Body) SET
					// @identifier = SCOPE_IDENTITY()".
					insert.Append(values.ToString());
				}
				else
				{
					insert.Append(" DEFAULT VALUES");
				}

				// The new key is returned through an output parameter set within the same batch.
				// SCOPE_IDENTITY gives the identity created by this INSERT's scope, not one
				// created by a trigger.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				insert.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, insert.ToString());

				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlException)
			{
				// Error number 1205 is SQL Server's deadlock-victim error, and it is the only
				// SqlException retried here. The recursive call passes false, so there is at most
				// one retry.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish($"A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{Environment.NewLine}{ExceptionManager.BuildMessage(sqlException)}", LogEntryLevel.Warning);

					// Parameters are cleared before the retry because the recursive call adds the
					// same parameter names again. Its own finally block clears them once more
					// afterwards.
					DataAccessService.ClearParameters();
					Insert(correspondenceTemplate, false);
					identifier = correspondenceTemplate.Identifier;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				DataAccessService.ClearParameters();
			}

			correspondenceTemplate.SetIdentifier(identifier);
		}
		#endregion Insert Methods

		#region Update Methods
		/// <summary>
		/// Updates a persistent CorrespondenceTemplate instance.
		/// </summary>
		/// <param name="correspondenceTemplate">
		/// The CorrespondenceTemplate to update.
		/// </param>
		/// <remarks>
		/// Call ValidateEntity to ensure that all of the entity's property values conform to the database's validation rules before calling this method.
		/// </remarks>
		internal virtual void Update(CorrespondenceTemplate correspondenceTemplate)
		{
			Update(correspondenceTemplate, true);
		}

		/// <summary>
		/// Updates a persistent CorrespondenceTemplate instance.
		/// </summary>
		/// <param name="correspondenceTemplate">
		/// The CorrespondenceTemplate to update.
		/// </param>
		/// <param name="reTryOnSqlException">
		/// A boolean determining whether or not the call should automatically attempt to call itself
		/// one more time when catching a SQL deadlock.
		/// </param>
		/// <remarks>
		/// Call ValidateEntity to ensure that all of the entity's property values conform to the database's validation rules before calling this method.
		/// </remarks>
		private void Update(CorrespondenceTemplate correspondenceTemplate, bool reTryOnSqlException)
		{
			ValidateEntity(correspondenceTemplate, "correspondenceTemplate");
			ValidateLoadSpan(correspondenceTemplate.LoadSpan, "correspondenceTemplate.LoadSpan");

			// If no base property is dirty, nothing is sent to the database. This also avoids
			// building an UPDATE with an empty SET list.
			if (!correspondenceTemplate.LoadSpan.IsBaseDirty)
			{
				return;
			}

			StringBuilder update = new StringBuilder("UPDATE EMAIL_MESSAGE_TEMPLATE SET ");
			try
			{
				if (correspondenceTemplate.LoadSpan.Subject.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Subject", DataDefinitionsBase.SubjectColumn, correspondenceTemplate.Subject);
					update.Append($"[{"SUBJECT"}]{" = @Subject,"}");
				}
				if (correspondenceTemplate.LoadSpan.Priority.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Priority", DataDefinitionsBase.PriorityColumn, correspondenceTemplate.Priority);
					update.Append($"[{"PRIORITY"}]{" = @Priority,"}");
				}
				if (correspondenceTemplate.LoadSpan.Body.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Body", DataDefinitionsBase.BodyColumn, correspondenceTemplate.Body);
					update.Append($"[{"BODY"}]{" = @Body,"}");
				}
				if (correspondenceTemplate.LoadSpan.To.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@To", DataDefinitionsBase.ToColumn, correspondenceTemplate.To);
					update.Append($"[{"TO"}]{" = @To,"}");
				}
				if (correspondenceTemplate.LoadSpan.From.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@From", DataDefinitionsBase.FromColumn, correspondenceTemplate.From);
					update.Append($"[{"FROM"}]{" = @From,"}");
				}
				if (correspondenceTemplate.LoadSpan.Cc.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Cc", DataDefinitionsBase.CcColumn, correspondenceTemplate.Cc);
					update.Append($"[{"CC"}]{" = @Cc,"}");
				}
				if (correspondenceTemplate.LoadSpan.Bcc.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Bcc", DataDefinitionsBase.BccColumn, correspondenceTemplate.Bcc);
					update.Append($"[{"BCC"}]{" = @Bcc,"}");
				}
				// As in Insert, DateTime.MinValue is written as NULL. The string properties above
				// are passed through as they are.
				if (correspondenceTemplate.LoadSpan.ModifiedDate.State == LoadSpanState.Dirty)
				{
					if (correspondenceTemplate.ModifiedDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@ModifiedDate", DataDefinitionsBase.ModifiedDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ModifiedDate", DataDefinitionsBase.ModifiedDateColumn, correspondenceTemplate.ModifiedDate);
					}

					update.Append($"[{"DT_EMAIL_TEMPLATE"}]{" = @ModifiedDate,"}");
				}
				if (correspondenceTemplate.LoadSpan.Title.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Title", DataDefinitionsBase.TitleColumn, correspondenceTemplate.Title);
					update.Append($"[{"EMAIL_TITLE"}]{" = @Title,"}");
				}
				if (correspondenceTemplate.LoadSpan.AllowEdit.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AllowEdit", DataDefinitionsBase.AllowEditColumn, correspondenceTemplate.AllowEdit);
					update.Append($"[{"ALLOW_EDIT"}]{" = @AllowEdit,"}");
				}
				if (correspondenceTemplate.LoadSpan.TemplateActive.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@TemplateActive", DataDefinitionsBase.TemplateActiveColumn, correspondenceTemplate.TemplateActive);
					update.Append($"[{"TEMPLATE_ACTIVE"}]{" = @TemplateActive,"}");
				}
				if (correspondenceTemplate.LoadSpan.CcOthersToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@CcOthersToNotify", DataDefinitionsBase.CcOthersToNotifyColumn, correspondenceTemplate.CcOthersToNotify);
					update.Append($"[{"CC_OTHERS_TO_NOTIFY"}]{" = @CcOthersToNotify,"}");
				}
				if (correspondenceTemplate.LoadSpan.Guid.State == LoadSpanState.Dirty)
				{
					if (correspondenceTemplate.Guid == System.Guid.Empty)
					{
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, correspondenceTemplate.Guid);
					}

					update.Append($"[{"GUID"}]{" = @Guid,"}");
				}
				if (correspondenceTemplate.LoadSpan.IncludeCustomerFromTicket.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@IncludeCustomerFromTicket", DataDefinitionsBase.IncludeCustomerFromTicketColumn, correspondenceTemplate.IncludeCustomerFromTicket);
					update.Append($"[{"INCLUDE_CUSTOMER_FROM_TICKET"}]{" = @IncludeCustomerFromTicket,"}");
				}
				if (correspondenceTemplate.LoadSpan.Containers.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Containers", DataDefinitionsBase.ContainersColumn, (int)correspondenceTemplate.Containers);
					update.Append($"[{"RELATED_TO"}]{" = @Containers,"}");
				}
				if (correspondenceTemplate.LoadSpan.ModifiedByRep.State == LoadSpanState.Dirty)
				{
					if (correspondenceTemplate.ModifiedByRep == null || correspondenceTemplate.ModifiedByRep.IsNew)
					{
						DataAccessService.AddParameter("@ModifiedByRepIdentifier", DataDefinitionsBase.ModifiedByRepIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ModifiedByRepIdentifier", DataDefinitionsBase.ModifiedByRepIdentifierColumn, correspondenceTemplate.ModifiedByRep.Identifier);
					}

					update.Append($"[{"ID_REP"}]{" = @ModifiedByRepIdentifier,"}");
				}

				// The trailing comma from the last SET item is removed before the WHERE clause is
				// appended.
				update.Remove(update.Length - 1, 1);
				update.Append(" WHERE ID = @identifier");
				// The key parameter is added last. It only has to be present before Execute, and
				// its position in the SET list does not matter.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, correspondenceTemplate.Identifier);

				DataAccessService.Execute(CommandType.Text, update.ToString());
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish($"A SQL deadlock or connection error occurred. The update statment will be executed one more time.{Environment.NewLine}{ExceptionManager.BuildMessage(sqlException)}", LogEntryLevel.Warning);

					// Parameters are cleared before the single retry because Update re-adds every
					// parameter name.
					DataAccessService.ClearParameters();
					Update(correspondenceTemplate, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion Update Methods

		#region Load Methods
		#region Load Methods for Identifier
		/// <summary>
		/// Loads an instance of CorrespondenceTemplateBase.
		/// </summary>
		/// <param name="correspondenceTemplate">
		/// The instance that will get loaded with data from the data source.
		/// </param>
		/// <returns>The loaded CorrespondenceTemplateBase instance.</returns>
		protected CorrespondenceTemplate Load(CorrespondenceTemplateBase correspondenceTemplate)
		{
			ValidateEntity(correspondenceTemplate, "correspondenceTemplate");

			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = $"{"EMAIL_MESSAGE_TEMPLATE"}.{"ID"} = @identifier";
			try
			{
				// The parameter must be registered before the inner Load runs the select. It is
				// cleared only in this finally block, so a retry inside the inner Load still finds
				// it.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, correspondenceTemplate.Identifier);
				return Load(correspondenceTemplate, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion Load Methods for Identifier

		#region Load Methods for EntityQuery
		/// <summary>
		/// Loads an instance of CorrespondenceTemplateBase based on an EntityQuery.
		/// </summary>
		/// <param name="correspondenceTemplate">
		/// The instance that will get loaded with data from the data source.
		/// </param>
		/// <param name="entityQuery">
		/// The EntityQuery used to filter and sort when loading the instance.
		/// </param>
		/// <returns>The loaded CorrespondenceTemplateBase instance.</returns>
		protected CorrespondenceTemplate Load(CorrespondenceTemplateBase correspondenceTemplate, EntityQuery entityQuery)
		{
			return Load(correspondenceTemplate, entityQuery, true);
		}

		/// <summary>
		/// Loads an instance of CorrespondenceTemplateBase based on an EntityQuery.
		/// </summary>
		/// <param name="correspondenceTemplate">
		/// The instance that will get loaded with data from the data source.
		/// </param>
		/// <param name="entityQuery">
		/// The EntityQuery used to filter and sort when loading the instance.
		/// </param>
		/// <param name="reTryOnSqlException">
		/// A boolean determining whether or not the call should automatically attempt to call itself
		/// one more time when catching a SQL deadlock.
		/// </param>
		/// <returns>The loaded CorrespondenceTemplateBase instance.</returns>
		private CorrespondenceTemplate Load(CorrespondenceTemplateBase correspondenceTemplate, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(correspondenceTemplate, "correspondenceTemplate");

			IDataReader reader = null;
			try
			{
				reader = GetReader(correspondenceTemplate.LoadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// Only the first row is used. The cast requires the instance to be a
					// CorrespondenceTemplate at run time, or it throws InvalidCastException.
					return LoadFromReader((CorrespondenceTemplate)correspondenceTemplate, reader);
				}
				else
				{
					// Unlike the LoadSpan overload, which returns null when there is no row, this
					// overload throws when the row is missing.
					EntryNotFoundException exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					exception.AdditionalInformation.Add("Identifier", correspondenceTemplate.Identifier.ToString());
					throw exception;
				}
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish($"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{Environment.NewLine}{ExceptionManager.BuildMessage(sqlException)}", LogEntryLevel.Warning);

					// The reader is closed before retrying so the connection is free for the
					// second select. The finally block in each call closes the reader it holds.
					if (reader != null)
					{ 
						reader.Close(); 
					}
					return Load(correspondenceTemplate, entityQuery, false);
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
		#endregion Load Methods for EntityQuery

		#region Load Methods for EntityQuery, CommandTimeout
		/// <summary>
		/// Loads an instance of CorrespondenceTemplateBase based on an EntityQuery.
		/// </summary>
		/// <param name="loadSpan">
		/// The LoadSpan being used to control how much data is loaded for each CorrespondenceTemplate instance.
		/// </param>
		/// <param name="entityQuery">
		/// The EntityQuery used to filter and sort when loading the instance.
		/// </param>
		/// <returns>The loaded CorrespondenceTemplateBase instance.</returns>
		protected CorrespondenceTemplate Load(CorrespondenceTemplateLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Loads an instance of CorrespondenceTemplateBase based on an EntityQuery.
		/// </summary>
		/// <param name="loadSpan">
		/// The LoadSpan being used to control how much data is loaded for each CorrespondenceTemplate instance.
		/// </param>
		/// <param name="entityQuery">
		/// The EntityQuery used to filter and sort when loading the instance.
		/// </param>
		/// <param name="reTryOnSqlException">
		/// A boolean determining whether or not the call should automatically attempt to call itself
		/// one more time when catching a SQL deadlock.
		/// </param>
		/// <returns>The loaded CorrespondenceTemplateBase instance.</returns>
		private CorrespondenceTemplate Load(CorrespondenceTemplateLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try
			{
				reader = GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// ID is always in the select list, so the 0 fallback applies only if ID is
					// NULL.
					CorrespondenceTemplate correspondenceTemplate = new CorrespondenceTemplate(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
					return LoadFromReader(correspondenceTemplate, reader);
				}
				else
				{
					// When no row matches, this returns null instead of throwing.
					return null;
				}
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish($"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{Environment.NewLine}{ExceptionManager.BuildMessage(sqlException)}", LogEntryLevel.Warning);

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
		/// Loads a collection of CorrespondenceTemplate objects.
		/// </summary>
		/// <param name="loadSpan">
		/// The LoadSpan being used to control how much data is loaded for each CorrespondenceTemplate instance.
		/// </param>
		/// <param name="entityQuery">
		/// An IQuery implementation that is used to filter the result set.
		/// </param>
		/// <returns>A collection of CorrespondenceTemplate objects.</returns>
		protected virtual CorrespondenceTemplateCollection LoadCollection(CorrespondenceTemplateLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// A null query gets the 30 second timeout. Otherwise the query's own SqlTimeout is
			// used.
			if (entityQuery != null )
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		/// <summary>
		/// Loads a collection of CorrespondenceTemplate objects.
		/// </summary>
		/// <param name="loadSpan">
		/// The LoadSpan being used to control how much data is loaded for each CorrespondenceTemplate instance.
		/// </param>
		/// <param name="entityQuery">
		/// An IQuery implementation that is used to filter the result set.
		/// </param>
		/// <param name="commandTimeout">
		/// The integer value that will be utilized for the SqlCommand's timeout.
		/// </param>
		/// <returns>A collection of CorrespondenceTemplate objects.</returns>
		protected virtual CorrespondenceTemplateCollection LoadCollection(CorrespondenceTemplateLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Loads a collection of CorrespondenceTemplate objects.
		/// </summary>
		/// <param name="loadSpan">
		/// The LoadSpan being used to control how much data is loaded for each CorrespondenceTemplate instance.
		/// </param>
		/// <param name="entityQuery">
		/// An IQuery implementation that is used to filter the result set.
		/// </param>
		/// <param name="commandTimeout">
		/// The integer value that will be utilized for the SqlCommand's timeout.
		/// </param>
		/// <param name="reTryOnSqlException">
		/// A boolean determining whether or not the call should automatically attempt to call itself
		/// one more time when catching a SQL deadlock.
		/// </param>
		/// <returns>A collection of CorrespondenceTemplate objects.</returns>
		private CorrespondenceTemplateCollection LoadCollection(CorrespondenceTemplateLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			CorrespondenceTemplateCollection correspondenceTemplateCollection = new CorrespondenceTemplateCollection();
			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				// If there are no rows, an empty collection is returned rather than null, and
				// IsLoading is left untouched.
				if (reader != null && reader.Read())
				{
					// IsLoading is set while rows are added and reset once the reader has no more
					// rows.
					correspondenceTemplateCollection.IsLoading = true;
					CorrespondenceTemplate correspondenceTemplate = null;
					do
					{
						// Each row gets its own instance sharing the same load span.
						correspondenceTemplate = new CorrespondenceTemplate(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						correspondenceTemplateCollection.Add(LoadFromReader(correspondenceTemplate, reader));
					}
					while (reader.Read());
					correspondenceTemplateCollection.IsLoading = false;
				}

				return correspondenceTemplateCollection;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish($"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{Environment.NewLine}{ExceptionManager.BuildMessage(sqlException)}", LogEntryLevel.Warning);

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
		#endregion Load Methods for EntityQuery, CommandTimeout
		#endregion Load Methods

		#region GetCollectionCount Methods
		/// <summary>
		/// Gets the total number of CorrespondenceTemplate objects matching the criteria in the filter expression.
		/// </summary>
		/// <param name="entityQuery">
		/// An IQuery implementation that is used to filter the result set.
		/// </param>
		/// <returns>The total number of CorrespondenceTemplate objects matching the criteria in the filter expression.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if(entityQuery != null)
			{
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return GetCollectionCount(entityQuery, 30);
			}
		}

		/// <summary>
		/// Gets the total number of CorrespondenceTemplate objects matching the criteria in the filter expression.
		/// </summary>
		/// <param name="entityQuery">
		/// An IQuery implementation that is used to filter the result set.
		/// </param>
		/// <param name="commandTimeout">
		/// The integer value that will be utilized for the SqlCommand's timeout.
		/// </param>
		/// <returns>The total number of CorrespondenceTemplate objects matching the criteria in the filter expression.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Gets the total number of CorrespondenceTemplate objects matching the criteria in the filter expression.
		/// </summary>
		/// <param name="entityQuery">
		/// An IQuery implementation that is used to filter the result set.
		/// </param>
		/// <param name="commandTimeout">
		/// The integer value that will be utilized for the SqlCommand's timeout.
		/// </param>
		/// <param name="reTryOnSqlException">
		/// A boolean determining whether or not the call should automatically attempt to call itself
		/// one more time when catching a SQL deadlock.
		/// </param>
		/// <returns>The total number of CorrespondenceTemplate objects matching the criteria in the filter expression.</returns>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder selectCount = new StringBuilder();
			// With no query this is "SELECT COUNT(EMAIL_MESSAGE_TEMPLATE.ID) FROM
			// EMAIL_MESSAGE_TEMPLATE". Joins and the WHERE clause are added exactly as in
			// GetSelectStatement, so the count matches the unpaged result.
			selectCount.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "EMAIL_MESSAGE_TEMPLATE", "ID");
			if (entityQuery != null)
			{
				// Joins must come before the WHERE clause, and the WHERE clause may refer to their
				// aliases.
				selectCount.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				selectCount.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// Any parameters the caller has added are not cleared here, so they are still
				// present for the retry. Clearing them remains the caller's job.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, selectCount.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish($"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{Environment.NewLine}{ExceptionManager.BuildMessage(sqlException)}", LogEntryLevel.Warning);

					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		#endregion GetCollectionCount Methods

		#region GetReader Methods
		/// <summary>
		/// Gets an IDataReader using the specified loadSpan, filtered and sorted by the entityQuery
		/// parameter when one is supplied.
		/// </summary>
		/// <param name="loadSpan">
		/// The LoadSpan being used to control how much data is loaded for each CorrespondenceTemplate instance.
		/// </param>
		/// <param name="entityQuery">
		/// An IQuery implementation that is used to filter the result set.
		/// </param>
		/// <returns>An IDataReader using the specified parameters.</returns>
		protected IDataReader GetReader(CorrespondenceTemplateLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// This overload always uses 30 seconds, so single-row loads ignore
			// EntityQuery.SqlTimeout.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Gets an IDataReader using the specified loadSpan, filtered and sorted by the entityQuery
		/// parameter when one is supplied.
		/// </summary>
		/// <param name="loadSpan">
		/// The LoadSpan being used to control how much data is loaded for each CorrespondenceTemplate instance.
		/// </param>
		/// <param name="entityQuery">
		/// An IQuery implementation that is used to filter the result set.
		/// </param>
		/// <param name="commandTimeout">
		/// The integer value that will be utilized for the SqlCommand's timeout.
		/// </param>
		/// <returns>An IDataReader using the specified parameters.</returns>
		protected IDataReader GetReader(CorrespondenceTemplateLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			string selectStatement = GetSelectStatement(loadSpan, entityQuery);
			// The reader is returned open. Every caller closes it in a finally block.
			DataAccessService.Execute(CommandType.Text, selectStatement.ToString(), out reader, commandTimeout);

			return reader;
		}
		#endregion GetReader Methods

		#region LoadFromReader Method
		/// <summary>
		/// Loads a CorrespondenceTemplate instance from a data reader.
		/// </summary>
		/// <param name="correspondenceTemplate">
		/// The CorrespondenceTemplate being loaded from the data reader.
		/// </param>
		/// <param name="reader">
		/// The data reader containing the CorrespondenceTemplate data.
		/// </param>
		/// <returns>An CorrespondenceTemplateBase instance loaded with the data from the data reader.</returns>
		/// <remarks>
		/// If the load span of the CorrespondenceTemplate instance is not set to load all of the properties, only
		/// the identifier of the CorrespondenceTemplate instance will be set.  No check will be performed for a null data reader.
		/// The data reader must be closed in the caller method.
		/// </remarks>
		protected CorrespondenceTemplate LoadFromReader(CorrespondenceTemplate correspondenceTemplate, IDataReader reader)
		{
			ValidateEntity(correspondenceTemplate, "correspondenceTemplate");

			// When LoadProperties is false, only the identifier given to the constructor is set.
			if (correspondenceTemplate.LoadSpan.LoadProperties)
			{
				// The loading status is set around the assignments and cleared only after every
				// property has been read.
				correspondenceTemplate.SetLoadingStatus(true);

				// Dirty properties are skipped so that unsaved edits on the entity are not
				// overwritten by database values. GetColumnsToSelect uses the same Load and
				// not-Dirty test, so the two must change together or a column read here will be
				// missing from the result.
				if (correspondenceTemplate.LoadSpan.Subject.Load && correspondenceTemplate.LoadSpan.Subject.State != LoadSpanState.Dirty)
				{
					correspondenceTemplate.Subject = DataAccessHelper.GetValueFromReader(reader, "SUBJECT", String.Empty);
				}


				if (correspondenceTemplate.LoadSpan.Priority.Load && correspondenceTemplate.LoadSpan.Priority.State != LoadSpanState.Dirty)
				{
					correspondenceTemplate.Priority = DataAccessHelper.GetValueFromReader(reader, "PRIORITY", 0);
				}


				if (correspondenceTemplate.LoadSpan.Body.Load && correspondenceTemplate.LoadSpan.Body.State != LoadSpanState.Dirty)
				{
					correspondenceTemplate.Body = DataAccessHelper.GetValueFromReader(reader, "BODY", String.Empty);
				}


				if (correspondenceTemplate.LoadSpan.To.Load && correspondenceTemplate.LoadSpan.To.State != LoadSpanState.Dirty)
				{
					correspondenceTemplate.To = DataAccessHelper.GetValueFromReader(reader, "TO", String.Empty);
				}


				if (correspondenceTemplate.LoadSpan.From.Load && correspondenceTemplate.LoadSpan.From.State != LoadSpanState.Dirty)
				{
					correspondenceTemplate.From = DataAccessHelper.GetValueFromReader(reader, "FROM", String.Empty);
				}


				if (correspondenceTemplate.LoadSpan.Cc.Load && correspondenceTemplate.LoadSpan.Cc.State != LoadSpanState.Dirty)
				{
					correspondenceTemplate.Cc = DataAccessHelper.GetValueFromReader(reader, "CC", String.Empty);
				}


				if (correspondenceTemplate.LoadSpan.Bcc.Load && correspondenceTemplate.LoadSpan.Bcc.State != LoadSpanState.Dirty)
				{
					correspondenceTemplate.Bcc = DataAccessHelper.GetValueFromReader(reader, "BCC", String.Empty);
				}


				if (correspondenceTemplate.LoadSpan.ModifiedDate.Load && correspondenceTemplate.LoadSpan.ModifiedDate.State != LoadSpanState.Dirty)
				{
					correspondenceTemplate.ModifiedDate = DataAccessHelper.GetValueFromReader(reader, "DT_EMAIL_TEMPLATE", DateTime.MinValue);
				}


				if (correspondenceTemplate.LoadSpan.Title.Load && correspondenceTemplate.LoadSpan.Title.State != LoadSpanState.Dirty)
				{
					correspondenceTemplate.Title = DataAccessHelper.GetValueFromReader(reader, "EMAIL_TITLE", String.Empty);
				}


				if (correspondenceTemplate.LoadSpan.AllowEdit.Load && correspondenceTemplate.LoadSpan.AllowEdit.State != LoadSpanState.Dirty)
				{
					correspondenceTemplate.AllowEdit = DataAccessHelper.GetValueFromReader(reader, "ALLOW_EDIT", false);
				}


				if (correspondenceTemplate.LoadSpan.TemplateActive.Load && correspondenceTemplate.LoadSpan.TemplateActive.State != LoadSpanState.Dirty)
				{
					correspondenceTemplate.TemplateActive = DataAccessHelper.GetValueFromReader(reader, "TEMPLATE_ACTIVE", false);
				}


				if (correspondenceTemplate.LoadSpan.CcOthersToNotify.Load && correspondenceTemplate.LoadSpan.CcOthersToNotify.State != LoadSpanState.Dirty)
				{
					correspondenceTemplate.CcOthersToNotify = DataAccessHelper.GetValueFromReader(reader, "CC_OTHERS_TO_NOTIFY", false);
				}


				if (correspondenceTemplate.LoadSpan.Guid.Load && correspondenceTemplate.LoadSpan.Guid.State != LoadSpanState.Dirty)
				{
					correspondenceTemplate.Guid = DataAccessHelper.GetValueFromReader(reader, "GUID", System.Guid.Empty);
				}


				if (correspondenceTemplate.LoadSpan.IncludeCustomerFromTicket.Load && correspondenceTemplate.LoadSpan.IncludeCustomerFromTicket.State != LoadSpanState.Dirty)
				{
					correspondenceTemplate.IncludeCustomerFromTicket = DataAccessHelper.GetValueFromReader(reader, "INCLUDE_CUSTOMER_FROM_TICKET", false);
				}


				if (correspondenceTemplate.LoadSpan.Containers.Load && correspondenceTemplate.LoadSpan.Containers.State != LoadSpanState.Dirty)
				{
					correspondenceTemplate.Containers = (CorrespondenceTemplateContainerType)DataAccessHelper.GetValueFromReader(reader, "RELATED_TO", 0);
				}


				int modifiedByRepIdentifier = default(int);
				if (correspondenceTemplate.LoadSpan.ModifiedByRep.Load && correspondenceTemplate.LoadSpan.ModifiedByRep.State != LoadSpanState.Dirty)
				{
					modifiedByRepIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_REP", 0);
					// An ID_REP of 0 or below, including NULL read as 0, means there is no rep.
					if (modifiedByRepIdentifier > 0)
					{
						// The existing rep object is kept when its identifier already matches.
						// This reads ModifiedByRep, so it must not be null when a positive ID_REP
						// is loaded.
						if (modifiedByRepIdentifier != correspondenceTemplate.ModifiedByRep.Identifier)
						{
							correspondenceTemplate.ModifiedByRep = new SupportRepresentative(modifiedByRepIdentifier);
						}
					}
					else
					{
						// A missing rep becomes an empty SupportRepresentative rather than null,
						// which keeps the comparison above from dereferencing null on a later
						// load.
						correspondenceTemplate.ModifiedByRep = new SupportRepresentative();
					}
				}

				correspondenceTemplate.SetLoadingStatus(false);
			}

			return correspondenceTemplate;
		}
		#endregion LoadFromReader Method

		#region GetSelectStatement Methods
		/// <summary>
		/// GetSelectStatement returns the completed select statement based on the load
		/// span and optional filter and sort provided.
		/// </summary>
		/// <param name="loadSpan">
		/// The LoadSpan being used to control how much data is loaded for each CorrespondenceTemplate instance.
		/// </param>
		/// <param name="entityQuery">
		/// An IQuery implementation that is used to filter the result set.
		/// </param>
		/// <returns>Select Statement built using the supplied values.</returns>
		protected string GetSelectStatement(CorrespondenceTemplateLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder selectStatement = new StringBuilder($"SELECT ");
			string columnsToSelect = GetColumnsToSelect(loadSpan);
			selectStatement.Append(columnsToSelect);
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// ROW_NUMBER cannot be filtered in the WHERE clause of the same SELECT. That is
				// why the ranked query is wrapped further down, and the page filter is applied to
				// RowNum from outside.
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				// With no sort expression, pages are ranked by ID so that page boundaries stay
				// stable between requests.
				if (String.IsNullOrEmpty(entityQuery.SortExpression))
				{
					selectStatement.Append($"{"EMAIL_MESSAGE_TEMPLATE"}.{"ID"}");
				}
				else
				{
					selectStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}
				selectStatement.Append($") as RowNum");
			}

			selectStatement.AppendFormat($" FROM {"EMAIL_MESSAGE_TEMPLATE"} ");
			if (entityQuery != null)
			{
				// Joins are added before the WHERE clause, in the same order that
				// GetCollectionCount uses.
				selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// When paging is on, the ordering lives in the OVER clause. SQL Server rejects a plain
			// ORDER BY inside a derived table that has no TOP, so ORDER BY is only added to
			// unpaged queries.
			if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			// wrap the statement around the ranked results to return only the requested page
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The ranked query becomes a derived table aliased with the table's own name. This
				// lets the outer column list, whose names are qualified with
				// EMAIL_MESSAGE_TEMPLATE, resolve against it. RowNum itself is not in the outer
				// list, so it is not returned.
				selectStatement.Insert(0, $"SELECT {columnsToSelect} FROM (");
				// RowNum is one-based and StartRowIndex is zero-based, so StartRowIndex 20 with
				// MaximumRows 10 gives BETWEEN 21 AND 30. A MaximumRows of zero gives an empty
				// range, such as BETWEEN 21 AND 20, and so returns no rows.
				selectStatement.AppendFormat($") as {"EMAIL_MESSAGE_TEMPLATE"} WHERE RowNum BETWEEN {(entityQuery.StartRowIndex + 1).ToString()} AND {(entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString()} ORDER BY RowNum");
			}

			return selectStatement.ToString();
		}

		/// <summary>
		/// Gets the columns to select.
		/// </summary>
		/// <param name="loadSpan">
		/// The LoadSpan being used to control how much data is loaded for each CorrespondenceTemplate instance.
		/// </param>
		/// <returns>Columns to Select.</returns>
		protected string GetColumnsToSelect(CorrespondenceTemplateLoadSpan loadSpan)
		{
			StringBuilder columnsSelect = new StringBuilder();

			// ID is always selected, and selected first, because every loader builds the entity
			// from the "ID" column before reading anything else.
			columnsSelect.AppendFormat("{0}.{1}", "EMAIL_MESSAGE_TEMPLATE", "ID");

			// This condition mirrors the one in LoadFromReader. A column is selected only when it
			// will be read back, and dirty columns are left out.
			if (loadSpan.Subject.Load && loadSpan.Subject.State != LoadSpanState.Dirty)
			{
				// Column names are bracketed because some of them, such as FROM and TO, are
				// reserved words in SQL Server.
				columnsSelect.AppendFormat($", {"EMAIL_MESSAGE_TEMPLATE"}.["+DataDefinitionsBase.Subject+"]");
			}

			if (loadSpan.Priority.Load && loadSpan.Priority.State != LoadSpanState.Dirty)
			{
				columnsSelect.AppendFormat($", {"EMAIL_MESSAGE_TEMPLATE"}.["+DataDefinitionsBase.Priority+"]");
			}

			if (loadSpan.Body.Load && loadSpan.Body.State != LoadSpanState.Dirty)
			{
				columnsSelect.AppendFormat($", {"EMAIL_MESSAGE_TEMPLATE"}.["+DataDefinitionsBase.Body+"]");
			}

			if (loadSpan.To.Load && loadSpan.To.State != LoadSpanState.Dirty)
			{
				columnsSelect.AppendFormat($", {"EMAIL_MESSAGE_TEMPLATE"}.["+DataDefinitionsBase.To+"]");
			}

			if (loadSpan.From.Load && loadSpan.From.State != LoadSpanState.Dirty)
			{
				columnsSelect.AppendFormat($", {"EMAIL_MESSAGE_TEMPLATE"}.["+DataDefinitionsBase.From+"]");
			}

			if (loadSpan.Cc.Load && loadSpan.Cc.State != LoadSpanState.Dirty)
			{
				columnsSelect.AppendFormat($", {"EMAIL_MESSAGE_TEMPLATE"}.["+DataDefinitionsBase.Cc+"]");
			}

			if (loadSpan.Bcc.Load && loadSpan.Bcc.State != LoadSpanState.Dirty)
			{
				columnsSelect.AppendFormat($", {"EMAIL_MESSAGE_TEMPLATE"}.["+DataDefinitionsBase.Bcc+"]");
			}

			if (loadSpan.ModifiedDate.Load && loadSpan.ModifiedDate.State != LoadSpanState.Dirty)
			{
				columnsSelect.AppendFormat($", {"EMAIL_MESSAGE_TEMPLATE"}.["+DataDefinitionsBase.ModifiedDate+"]");
			}

			if (loadSpan.Title.Load && loadSpan.Title.State != LoadSpanState.Dirty)
			{
				columnsSelect.AppendFormat($", {"EMAIL_MESSAGE_TEMPLATE"}.["+DataDefinitionsBase.Title+"]");
			}

			if (loadSpan.AllowEdit.Load && loadSpan.AllowEdit.State != LoadSpanState.Dirty)
			{
				columnsSelect.AppendFormat($", {"EMAIL_MESSAGE_TEMPLATE"}.["+DataDefinitionsBase.AllowEdit+"]");
			}

			if (loadSpan.TemplateActive.Load && loadSpan.TemplateActive.State != LoadSpanState.Dirty)
			{
				columnsSelect.AppendFormat($", {"EMAIL_MESSAGE_TEMPLATE"}.["+DataDefinitionsBase.TemplateActive+"]");
			}

			if (loadSpan.CcOthersToNotify.Load && loadSpan.CcOthersToNotify.State != LoadSpanState.Dirty)
			{
				columnsSelect.AppendFormat($", {"EMAIL_MESSAGE_TEMPLATE"}.["+DataDefinitionsBase.CcOthersToNotify+"]");
			}

			if (loadSpan.Guid.Load && loadSpan.Guid.State != LoadSpanState.Dirty)
			{
				columnsSelect.AppendFormat($", {"EMAIL_MESSAGE_TEMPLATE"}.["+DataDefinitionsBase.Guid+"]");
			}

			if (loadSpan.IncludeCustomerFromTicket.Load && loadSpan.IncludeCustomerFromTicket.State != LoadSpanState.Dirty)
			{
				columnsSelect.AppendFormat($", {"EMAIL_MESSAGE_TEMPLATE"}.["+DataDefinitionsBase.IncludeCustomerFromTicket+"]");
			}

			if (loadSpan.Containers.Load && loadSpan.Containers.State != LoadSpanState.Dirty)
			{
				columnsSelect.AppendFormat($", {"EMAIL_MESSAGE_TEMPLATE"}.["+DataDefinitionsBase.Containers+"]");
			}

			if (loadSpan.ModifiedByRep.Load && loadSpan.ModifiedByRep.State != LoadSpanState.Dirty)
			{
				columnsSelect.AppendFormat($", {"EMAIL_MESSAGE_TEMPLATE"}.["+DataDefinitionsBase.ModifiedByRepIdentifier+"]");
			}

			return columnsSelect.ToString();
		}
		#endregion GetSelectStatement Methods

		#region GetDuplicate Instance Methods
		/// <summary>
		/// Gets an instance of CorrespondenceTemplateBase for the supplied duplicate
		/// CorrespondenceTemplate.
		/// </summary>
		/// <param name="correspondenceTemplate">
		/// The correspondenceTemplate instance to be comapred against.
		/// </param>
		/// <param name="loadSpan">
		/// The LoadSpan load of the entity to be returned.
		/// </param>
		/// <returns>A populated instance of CorrespondenceTemplateBase.</returns>
		internal virtual CorrespondenceTemplate GetDuplicateEntity(CorrespondenceTemplate correspondenceTemplate, CorrespondenceTemplateLoadSpan loadSpan)
		{
			ValidateEntity(correspondenceTemplate, "correspondenceTemplate", false);
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			StringBuilder nameSelect = new StringBuilder();
			// The entity's own identifier is excluded so that a saved template never counts as its
			// own duplicate.
			nameSelect.Append($"{"ID"}");
			nameSelect.Append(" != @identifier ");

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, correspondenceTemplate.Identifier);
				DataAccessService.AddParameter("@Title", DataDefinitionsBase.TitleColumn, correspondenceTemplate.Title);
				// LOWER is applied to both sides, so titles match regardless of case whatever the
				// column collation is.
				nameSelect.Append($" AND LOWER(");
				nameSelect.Append($"[{"EMAIL_TITLE"}]");
				nameSelect.Append(") = LOWER(@Title)");
				EntityQuery entityQuery = new EntityQuery();
				entityQuery.CustomWhereCondition = nameSelect.ToString();
				reader = GetReader(loadSpan, entityQuery);
				// Only the first matching row is returned. If there is none, the result is null.
				if (reader != null && reader.Read())
				{
					CorrespondenceTemplate correspondenceTemplate1 = new CorrespondenceTemplate(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
				    return LoadFromReader(correspondenceTemplate1, reader);
				}
				else
				{
					return null;
				}
			}
			finally
			{
				// Parameters are cleared only after the select has run, and the reader opened by
				// GetReader is closed here.
				DataAccessService.ClearParameters();
				if (reader != null) 
				{ 
					reader.Close(); 
				}
			}
		}
		#endregion GetDuplicate Instance Methods
	}
}
