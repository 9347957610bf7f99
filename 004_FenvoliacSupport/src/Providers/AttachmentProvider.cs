/*
 * Stores and reads file attachments (name, type, size and binary data) in a separate SQL table for
 * each kind of owning object. The table and foreign-key column are chosen from the owner's runtime
 * type. Every public method first resolves a ContainerTableInfo through GetContainerTableInfo,
 * then builds SQL text and binds values as named parameters on the inherited DataAccessService.
 * That service keeps parameters between calls, so each method that adds some clears them after
 * executing. The read methods share GetSelectStatement and LoadAttachmentFromReader, which expect
 * ID to be the first selected column and FILE_DATA to be selected only when the binary content is
 * wanted. Insert reads the new row's identity back through an output parameter and stores it on
 * the attachment.
 */
using System;
using System.Data;
using System.Text;

using Fenvolia.Exceptions;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Holds no per-call state of its own beyond readonly column descriptors; parameter state lives
    /// in the inherited DataAccessService, so calls on one instance must not interleave.
    /// </summary>
    public class AttachmentProvider : ProviderBase
    {
        #region Constants

        private const string IDENTIFIER = "ID";
        private const string FILE_NAME = "FILE_NAME";
        private const string FILE_TYPE = "FILE_TYPE";
        private const string FILE_SIZE = "FILE_SIZE";
        private const string FILE_DATA = "FILE_DATA";

        /// <summary>
        /// Column list used by every SELECT right after ID; LoadAttachmentFromReader reads these
        /// back by name, so their order here does not matter but their names must match the reader
        /// lookups.
        /// </summary>
        private const string SUMMARY_COLUMNS = "FILE_NAME, FILE_TYPE, FILE_SIZE";
        /// <summary>
        /// Used both as a SELECT list fragment and as the reader column name in
        /// LoadAttachmentFromReader, so it must stay a single column name.
        /// </summary>
        private const string ADDITIONAL_INFO_COLUMNS = "FILE_DATA";

        private const string CUSTOMER_ATTACHMENTS_TABLE = "CUSTOMER_ATTACHMENTS";
        private const string CUSTOMER_GUID = "CUSTOMER_GUID";

        private const string COMPANY_ATTACHMENTS_TABLE = "COMPANY_ATTACHMENTS";
        private const string COMPANY_GUID = "COMPANY_GUID";

        private const string ASSET_ATTACHMENTS_TABLE = "ASSET_ATTACHMENTS";
        private const string ASSET_GUID = "ASSET_GUID";

        private const string INCIDENT_ATTACHMENTS_TABLE = "INCIDENT_ATTACHMENTS";
        private const string INCIDENT_NUMBER = "INCIDENT_NUMBER";

        /// <summary>
        /// Correspondence attachments live in the EMAIL_ATTACHMENTS table, keyed by the email
        /// message guid column below.
        /// </summary>
        private const string CORRESPONDENCE_ATTACHMENTS_TABLE = "EMAIL_ATTACHMENTS";
        private const string CORRESPONDENCE_GUID = "EMAIL_MESSAGE_GUID";

        private const string CORRESPONDENCE_TEMPLATE_ATTACHMENTS_TABLE = "EMAIL_ATTACHMENT_TEMPLATE";
        private const string CORRESPONDENCE_TEMPLATE_GUID = "TEMPLATE_GUID";

        private const string PROBLEM_ATTACHMENTS_TABLE = "PROBLEM_ATTACHMENTS";
        private const string PROBLEM_NUMBER = "PROBLEM_NUMBER";

        private const string CHANGE_ATTACHMENTS_TABLE = "CHANGE_ATTACHMENTS";
        private const string CHANGE_NUMBER = "CHANGE_NUMBER";

        private const string PURCHASE_ATTACHMENTS_TABLE = "PURCHASE_ATTACHMENTS";
        private const string PURCHASE_NUMBER = "PURCHASE_NUMBER";

        private const string SERVICE_CONTRACT_ATTACHMENTS_TABLE = "SERVICE_CONTRACT_ATTACHMENTS";
        private const string SERVICE_CONTRACT_GUID = "SERVICE_CONTRACT_GUID";

        private const string CONFIGURATION_ITEM_ATTACHMENTS_TABLE = "CONFIGURATION_ITEM_ATTACHMENTS";
        private const string CONFIGURATION_ITEM_GUID = "CONFIGURATION_ITEM_GUID";

        #endregion

        #region Construction

        #endregion

        #region Embedded Types

        /// <summary>
        /// Internal structure to help record and understand information about
        /// the data that are attached to which container.
        /// </summary>
        private struct ContainerTableInfo
        {
            /// <summary>
            /// Empty when the container type is not mapped; GetAll, GetView and Insert test this
            /// before building SQL.
            /// </summary>
            public string TableName;
            /// <summary>
            /// Describes the column that links an attachment row to its container; its name goes
            /// into the WHERE clause or INSERT column list, and the descriptor itself is used to
            /// bind the container's Guid.
            /// </summary>
            public ColumnInfo ForeignKeyColumn;
        }

        #endregion

        #region Table Columns

        // Common Columns
        private readonly ColumnInfo IdentifierColumn =
            new ColumnInfo(IDENTIFIER, ParameterType.Int32);

        /// <summary>
        /// The sizes given here are used when binding the Insert parameters, so FILE_NAME and
        /// FILE_TYPE values are described as strings of length 255.
        /// </summary>
        private readonly ColumnInfo FileNameColumn =
            new ColumnInfo(FILE_NAME, ParameterType.String, 255);

        private readonly ColumnInfo FileTypeColumn =
            new ColumnInfo(FILE_TYPE, ParameterType.String, 255);

        private readonly ColumnInfo FileSizeColumn =
            new ColumnInfo(FILE_SIZE, ParameterType.Int32);

        /// <summary>
        /// Carries the raw attachment bytes; it is only bound on Insert and only selected when
        /// loadData is true.
        /// </summary>
        private readonly ColumnInfo FileDataColumn =
            new ColumnInfo(FILE_DATA, ParameterType.Binary);

        private readonly ColumnInfo CustomerGuidColumn =
            new ColumnInfo(CUSTOMER_GUID, ParameterType.Guid);

        private readonly ColumnInfo CompanyGuidColumn =
            new ColumnInfo(COMPANY_GUID, ParameterType.Guid);

        private readonly ColumnInfo AssetGuidColumn =
            new ColumnInfo(ASSET_GUID, ParameterType.Guid);

        /// <summary>
        /// The number-keyed containers use a ten-character ANSI string descriptor rather than a
        /// Guid.
        /// </summary>
        private readonly ColumnInfo IncidentNumberColumn =
            new ColumnInfo(INCIDENT_NUMBER, ParameterType.AnsiString, 10);

        private readonly ColumnInfo CorrespondenceGuidColumn =
            new ColumnInfo(CORRESPONDENCE_GUID, ParameterType.Guid);

        private readonly ColumnInfo CorrespondenceTemplateGuidColumn =
            new ColumnInfo(CORRESPONDENCE_TEMPLATE_GUID, ParameterType.Guid);

        private readonly ColumnInfo ProblemNumberColumn =
            new ColumnInfo(PROBLEM_NUMBER, ParameterType.AnsiString, 10);

        private readonly ColumnInfo ChangeNumberColumn =
            new ColumnInfo(CHANGE_NUMBER, ParameterType.AnsiString, 10);

        private readonly ColumnInfo PurchaseNumberColumn =
            new ColumnInfo(PURCHASE_NUMBER, ParameterType.AnsiString, 10);

        private readonly ColumnInfo ServiceContractGuidColumn =
            new ColumnInfo(SERVICE_CONTRACT_GUID, ParameterType.Guid);

        private readonly ColumnInfo ConfigurationItemGuidColumn =
            new ColumnInfo(CONFIGURATION_ITEM_GUID, ParameterType.Guid);

        #endregion

        #region Public Methods

        /// <summary>
        /// Loads one attachment by its row ID from the table mapped to containerType; with loadData
        /// false the Data property is left unset and only the summary columns are read.
        /// </summary>
        public Attachment Get(int identifier, Type containerType, bool loadData)
        {
            ValidateIdentifier(identifier);

            ContainerTableInfo tableInfo = GetContainerTableInfo( containerType );

            // Declared outside the try so the finally block can see it; it stays null if Execute
            // throws before handing back a reader.
            IDataReader reader = null;

            /* Build the SQL statement */
            StringBuilder sb = GetSelectStatement( tableInfo.TableName, loadData );
            // The identifier is an int, so appending it gives only digits, e.g. 42 yields "SELECT
            // ID, FILE_NAME, FILE_TYPE, FILE_SIZE FROM PROBLEM_ATTACHMENTS WHERE ID = 42" when
            // loadData is false.
            sb.Append(" WHERE ID = ");
            sb.Append(identifier);

            try
            {
                /* Execute the SQL */
                DataAccessService.Execute
                    (CommandType.Text, sb.ToString(), out reader);

                /* Retrieve the values */
                if ( reader.Read() )
                {
                    // Only the first row is used; returning from inside the try still runs the
                    // finally, so the reader is closed.
                    return LoadAttachmentFromReader( null, reader, loadData );
                }
                else
                {
                    // No matching row is reported as an exception rather than a null result,
                    // unlike GetAll and GetView.
                    throw new EntryNotFoundException
                        ( "No entry was found for the supplied Identifier.",
                          identifier );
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
        /// Returns null rather than an empty collection when the container type is unmapped, its
        /// Guid is Guid.Empty, or no rows match.
        /// </summary>
        public AttachmentCollection GetAll(IAttachmentContainer container, bool loadData)
        {
            if (container == null)
                throw new ArgumentNullException("container");

            ContainerTableInfo tableInfo = GetContainerTableInfo( container.GetType() );

            AttachmentCollection attachments = null;

            // An unmapped container type leaves TableName empty and ForeignKeyColumn null, so this
            // guard skips the query entirely.
            if ( tableInfo.TableName.Length > 0 && tableInfo.ForeignKeyColumn != null )
            {
                // A container with an empty Guid has no stored rows, so no query is issued.
                if (!container.Guid.Equals(Guid.Empty))
                {
                    StringBuilder sb = GetSelectStatement( tableInfo.TableName, loadData );
                    sb.Append(" WHERE " + tableInfo.ForeignKeyColumn.Name + " = "
                              + "@attachmentRelationColumnFilter");

                    // The column descriptor tells the data layer how to type the
                    // @attachmentRelationColumnFilter parameter, so the filter value is bound
                    // rather than spliced into the SQL text.
                    DataAccessService.AddParameter
                        ( "@attachmentRelationColumnFilter",
                          tableInfo.ForeignKeyColumn,
                          container.Guid );

                    IDataReader reader;

                    DataAccessService.Execute(CommandType.Text, sb.ToString(), out reader);

                    try
                    {
                        // The collection is created only on the first row, which is why a
                        // container with no attachments yields null; the do-while then consumes
                        // the row already read before advancing.
                        if (reader.Read())
                        {
                            attachments = new AttachmentCollection();

                            do
                            {
                                attachments.Add
                                    (LoadAttachmentFromReader(null, reader, loadData));
                            }
                            while (reader.Read());
                        }
                    }
                    finally
                    {
                        // Clearing parameters here keeps @attachmentRelationColumnFilter from
                        // leaking into the next command run on the same DataAccessService.
                        reader.Close();
                        DataAccessService.ClearParameters();
                    }
                }
            }
            return attachments;
        }

        /// <summary>
        /// Retrieves the data for all of the Attachments on a the given <see cref="IAttachmentContainer"/>.
        /// </summary>
        /// <param name="container">The attachment container to retrieve attachment data for.</param>
        /// <returns>
        /// A <see cref="DataSet"/> that contains the attachment data for the Attachments on the given
        /// <see cref="IAttachmentContainer"/>. If there are no Attachments on the container, this method
        /// will return <see langword="null"/>.
        /// </returns>
        public DataSet GetView(IAttachmentContainer container)
        {
            if (container == null)
                throw new ArgumentNullException("container");

            // Follows the same table lookup and guards as GetAll, returning null when either guard
            // fails.
            ContainerTableInfo tableInfo = GetContainerTableInfo(container.GetType());

            DataSet dataSet = null;

            if (tableInfo.TableName.Length > 0 && tableInfo.ForeignKeyColumn != null)
            {
                if (!container.Guid.Equals(Guid.Empty))
                {
                    // Always false here, so the view holds only ID, FILE_NAME, FILE_TYPE and
                    // FILE_SIZE and never the binary content.
                    StringBuilder sb = GetSelectStatement(tableInfo.TableName, false);
                    
                    sb.Append(" WHERE " + tableInfo.ForeignKeyColumn.Name + " = "
                              + "@attachmentRelationColumnFilter");

                    DataAccessService.AddParameter
                        ("@attachmentRelationColumnFilter",
                          tableInfo.ForeignKeyColumn,
                          container.Guid);

                    // The mapped table name is also passed as the name of the table filled inside
                    // the returned DataSet.
                    DataAccessService.Execute(CommandType.Text, sb.ToString(), tableInfo.TableName, out dataSet);
                    // Parameters must be cleared after the query so the filter does not carry over
                    // to later commands.
                    DataAccessService.ClearParameters();
                }
            }

            return dataSet;
        }

        /// <summary>
        /// Adds the attachment row to the container's table and then gives the attachment its
        /// generated ID; it does nothing when the container type is unmapped or its Guid is empty.
        /// </summary>
        public void Insert(Attachment attachment, IAttachmentContainer container)
        {
            // Ensure the client's target table and column value are correct
            ContainerTableInfo tableInfo = GetContainerTableInfo( container.GetType() );
            string key = container.Guid.ToString();

            if (attachment == null)
                throw new ArgumentNullException("attachment");

            // All conditions must hold, otherwise the method returns without writing and the
            // attachment keeps its existing identifier.
            if ( tableInfo.TableName.Length > 0 && tableInfo.ForeignKeyColumn != null
                 && key.Length > 0 && !container.Guid.Equals(Guid.Empty) )
            {
                // For an Asset container the finished text is "INSERT INTO ASSET_ATTACHMENTS
                // (FILE_NAME, FILE_TYPE, FILE_SIZE, FILE_DATA, ASSET_GUID) VALUES (@fileName,
                // @fileType, @fileSize, @fileData, @foreignKey) SET @identifier =
                // SCOPE_IDENTITY()".
                StringBuilder insertinfo =
                    new StringBuilder
                        ( "INSERT INTO " + tableInfo.TableName + " (" );

                insertinfo.Append(FILE_NAME + ", " + FILE_TYPE + ", " + FILE_SIZE + ", "
                                  + FILE_DATA);
                insertinfo.Append(", " + tableInfo.ForeignKeyColumn.Name + ")");

                StringBuilder valueinfo = new StringBuilder(" VALUES (");

                // The placeholder order matches the column list built above, with @foreignKey last
                // to pair with the foreign-key column.
                valueinfo.Append("@fileName, @fileType, @fileSize, @fileData");
                valueinfo.Append(", @foreignKey");
                valueinfo.Append(")");

                insertinfo.Append(valueinfo.ToString());

                DataAccessService.AddParameter("@fileName", FileNameColumn,
                    attachment.Name);

                DataAccessService.AddParameter("@fileType", FileTypeColumn,
                    attachment.Type);

                DataAccessService.AddParameter("@fileSize", FileSizeColumn,
                    attachment.Size);

                DataAccessService.AddParameter("@fileData", FileDataColumn,
                    attachment.Data);

                DataAccessService.AddParameter("@foreignKey", tableInfo.ForeignKeyColumn,
                    container.Guid);

                // Output parameter of four bytes, the size of an Int32, that receives the identity
                // value after execution.
                DataAccessService.AddParameter("@identifier",
                                               ParameterDirection.Output, ParameterType.Int32,
                                               4);

                // SCOPE_IDENTITY() returns the identity generated by the INSERT in this same
                // batch, so this clause must run in the same command text as the INSERT.
                insertinfo.Append(" SET @identifier = SCOPE_IDENTITY()");

                DataAccessService.Execute
                    (CommandType.Text, insertinfo.ToString() );

                int identifier = 0;

                // Must be read before ClearParameters, which would otherwise discard the output
                // value.
                DataAccessService.GetParameterValue
                    ("@identifier", out identifier);

                DataAccessService.ClearParameters();

                // Leaves the attachment carrying the database-generated ID, which Delete later
                // validates and uses.
                attachment.SetIdentifier( identifier );
            }
        }

        /// <summary>
        /// Removes the row matching the attachment's ID from the container type's table; the
        /// container is used only to choose the table, not to filter rows.
        /// </summary>
        public void Delete(Attachment attachment, IAttachmentContainer container)
        {
            if (attachment == null)
                throw new ArgumentNullException("attachment");

            // Called before any SQL is built, so a rejected identifier issues no command.
            ValidateIdentifier( attachment.Identifier );

            ContainerTableInfo tableInfo = GetContainerTableInfo( container.GetType() );

            // Only the table name is concatenated; the ID is bound as @attachmentID through
            // IdentifierColumn.
            StringBuilder deleteStatement =
                new StringBuilder
                    ("DELETE FROM " + tableInfo.TableName + " WHERE ID = @attachmentID");

            DataAccessService.AddParameter
                ("@attachmentID", IdentifierColumn,
                         attachment.Identifier);

            DataAccessService.Execute
                (CommandType.Text, deleteStatement.ToString());

            // Clears @attachmentID so it does not remain bound for the next command.
            DataAccessService.ClearParameters();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Maps the current reader row onto an attachment; every caller passes null, so a new
        /// Attachment is created from the row's ID.
        /// </summary>
        private Attachment LoadAttachmentFromReader(Attachment attachment, IDataReader reader,
            bool loadData)
        {
            // Ordinal 0 is the ID because GetSelectStatement always puts IDENTIFIER first in the
            // SELECT list.
            if (attachment == null)
                attachment = new Attachment(reader.GetInt32(0));

            // string.Empty is passed as the fallback and the result is cast with as, so Name ends
            // up as a string or null, never another type.
            attachment.Name = DataAccessHelper.GetValueFromReader
                (reader, FILE_NAME, string.Empty) as string;

            attachment.Type = DataAccessHelper.GetValueFromReader
                (reader, FILE_TYPE, string.Empty) as string;

            // Passes 0 as the fallback for the size column.
            attachment.Size = DataAccessHelper.GetValueFromReader
                (reader, FILE_SIZE, 0);

            // FILE_DATA is in the result set only when loadData was also passed to
            // GetSelectStatement, so both calls must receive the same flag or this lookup has no
            // column to read.
            if (loadData)
                attachment.Data = (byte[]) reader[ADDITIONAL_INFO_COLUMNS];

            return attachment;
        }

        /// <summary>
        /// Returns the <see cref="StringBuilder"/> which contains the <i>SELECT</i>
        /// statement that's used to retrieve <see cref="Attachment"/> information,
        /// based on parameter values.
        /// </summary>
        /// <param name="tableName">The name of the table in the database which contains
        /// <see cref="Attachment"/> information.</param>
        /// <param name="loadData">If <see langword="true"/> then the resulting 
        ///             <i>SELECT</i> statement will select all columns in the DB,
        ///             otherwise it will only select the summary columns.</param>
        /// <returns>The <see cref="StringBuilder"/> which has the <i>SELECT</i> statement
        /// within it.</returns>
        private StringBuilder GetSelectStatement(string tableName, bool loadData)
        {
            // ID comes first so LoadAttachmentFromReader can read it by ordinal 0.
            StringBuilder statement
                = new StringBuilder("SELECT " + IDENTIFIER + ", " + SUMMARY_COLUMNS);

            if (loadData)
            {
                // For loadData true and table CHANGE_ATTACHMENTS the result is "SELECT ID,
                // FILE_NAME, FILE_TYPE, FILE_SIZE, FILE_DATA FROM CHANGE_ATTACHMENTS", to which
                // callers append their WHERE clause.
                statement.Append(", " + ADDITIONAL_INFO_COLUMNS);
            }

            // No WHERE clause is added here; Get and GetAll/GetView each append their own filter.
            statement.Append(" FROM " + tableName);

            return statement;
        }

        /// <summary>
        /// Maps an exact runtime type to its attachment table and foreign-key column. Matching uses
        /// ==, so a subclass of a listed type does not match and falls through to the empty result.
        /// </summary>
        private ContainerTableInfo GetContainerTableInfo(Type containerType)
        {
            ContainerTableInfo tableInfo;
            // Both struct fields are set up front so the local is fully assigned on every path,
            // including the unmatched case returned as an empty name and null column.
            tableInfo.TableName = string.Empty;
            tableInfo.ForeignKeyColumn = null;

            // The message names container because callers pass container.GetType(); a null
            // container itself would fail in the caller before reaching here.
            if (containerType == null)
                throw new ArgumentNullException("container");
            else if ( containerType == typeof(Company) )
            {
                tableInfo.TableName = COMPANY_ATTACHMENTS_TABLE;
                tableInfo.ForeignKeyColumn = this.CompanyGuidColumn;
            }
            else if ( containerType == typeof(Problem) )
            {
                tableInfo.TableName = PROBLEM_ATTACHMENTS_TABLE;
                tableInfo.ForeignKeyColumn = this.ProblemNumberColumn;
            }
            else if ( containerType == typeof(Change) )
            {
                tableInfo.TableName = CHANGE_ATTACHMENTS_TABLE;
                tableInfo.ForeignKeyColumn = this.ChangeNumberColumn;
            }
            else if ( containerType == typeof(Purchase) )
            {
                tableInfo.TableName = PURCHASE_ATTACHMENTS_TABLE;
                tableInfo.ForeignKeyColumn = this.PurchaseNumberColumn;
            }
            else if ( containerType == typeof(ServiceContract) )
            {
                tableInfo.TableName = SERVICE_CONTRACT_ATTACHMENTS_TABLE;
                // Some foreign-key descriptors come from the static DataDefinitionsBase of the
                // matching provider base class instead of this class's own column fields.
                tableInfo.ForeignKeyColumn = ServiceContractAttachmentProviderBase.DataDefinitionsBase.GuidColumn;
            }
            else if ((containerType == typeof(DomainObjects.Correspondence)) ||
                    (containerType == typeof(Entities.Correspondence)) ||
                    (containerType == typeof(Email)))
            {
                // Three different types, the DomainObjects and Entities Correspondence types and
                // Email, share one table, so their attachments are stored and queried together by
                // message guid.
                tableInfo.TableName = CORRESPONDENCE_ATTACHMENTS_TABLE;
                tableInfo.ForeignKeyColumn = this.CorrespondenceGuidColumn;
            }
            else if ((containerType == typeof(DomainObjects.CorrespondenceTemplate)) ||
                    (containerType == typeof(Entities.CorrespondenceTemplate)))
            {
                tableInfo.TableName = CORRESPONDENCE_TEMPLATE_ATTACHMENTS_TABLE;
                tableInfo.ForeignKeyColumn = this.CorrespondenceTemplateGuidColumn;
            }
            else if ( containerType == typeof(Entities.IncidentCustomNotification) )
            {
                // The custom-notification and template mappings use literal table names rather
                // than constants declared at the top of the class.
                tableInfo.TableName = "CUSTOM_NOTIFICATIONS_ATTACHMENTS";
                tableInfo.ForeignKeyColumn = IncidentCustomNotificationAttachmentProviderBase.DataDefinitionsBase.GuidColumn;
            }
            else if ( containerType == typeof(Entities.ChangeCustomNotification) )
            {
                tableInfo.TableName = "CHANGE_CUSTOM_NOTIFICATIONS_ATTACHMENTS";
                tableInfo.ForeignKeyColumn = ChangeCustomNotificationAttachmentProviderBase.DataDefinitionsBase.GuidColumn;
            }
            else if ( containerType == typeof(Entities.ProblemCustomNotification) )
            {
                tableInfo.TableName = "PROBLEM_CUSTOM_NOTIFICATIONS_ATTACHMENTS";
                tableInfo.ForeignKeyColumn = ProblemCustomNotificationAttachmentProviderBase.DataDefinitionsBase.GuidColumn;
            }
            else if ( containerType == typeof(Entities.PurchaseCustomNotification) )
            {
                tableInfo.TableName = "PURCHASE_CUSTOM_NOTIFICATIONS_ATTACHMENTS";
                tableInfo.ForeignKeyColumn = PurchaseCustomNotificationAttachmentProviderBase.DataDefinitionsBase.GuidColumn;
            }
            else if ( containerType == typeof(Entities.ServiceContractCustomNotification) )
            {
                tableInfo.TableName = "SERVICE_CONTRACT_CUSTOM_NOTIFICATIONS_ATTACHMENTS";
                tableInfo.ForeignKeyColumn = ServiceContractCustomNotificationAttachmentProviderBase.DataDefinitionsBase.GuidColumn;
            }
            else if ( containerType == typeof(ConfigurationItem) )
            {
                tableInfo.TableName = CONFIGURATION_ITEM_ATTACHMENTS_TABLE;
                tableInfo.ForeignKeyColumn = this.ConfigurationItemGuidColumn;
            }
            else if (containerType == typeof(Entities.IncidentTemplate))
            {
                tableInfo.TableName = "INCIDENT_TEMPLATES_ATTACHMENTS";
                tableInfo.ForeignKeyColumn = IncidentTemplateAttachmentProviderBase.DataDefinitionsBase.GuidColumn;
            }
            else if (containerType == typeof(ChangeTemplate))
            {
                tableInfo.TableName = "CHANGE_TEMPLATES_ATTACHMENTS";
                tableInfo.ForeignKeyColumn = ChangeTemplateAttachmentProviderBase.DataDefinitionsBase.GuidColumn;
            }
            else if (containerType == typeof(PurchaseTemplate))
            {
                tableInfo.TableName = "PURCHASE_TEMPLATES_ATTACHMENTS";
                tableInfo.ForeignKeyColumn = PurchaseTemplateAttachmentProviderBase.DataDefinitionsBase.GuidColumn;
            }
            else if (containerType == typeof(ConfigurationItemCustomNotification))
            {
                tableInfo.TableName = "CONFIGURATION_ITEM_CUSTOM_NOTIFICATIONS_ATTACHMENTS";
                tableInfo.ForeignKeyColumn = ConfigurationItemCustomNotificationAttachmentProviderBase.DataDefinitionsBase.GuidColumn;
            }
            else if (containerType == typeof(AssetCustomNotification))
            {
                tableInfo.TableName = "ASSET_CUSTOM_NOTIFICATIONS_ATTACHMENTS";
                tableInfo.ForeignKeyColumn = AssetCustomNotificationAttachmentProviderBase.DataDefinitionsBase.GuidColumn;
            }
            else if (containerType == typeof(Asset))
            {
                tableInfo.TableName = ASSET_ATTACHMENTS_TABLE;
                // Asset uses the AssetGuidColumn descriptor from its provider base, not the
                // AssetGuidColumn field declared in this class.
                tableInfo.ForeignKeyColumn = AssetAttachmentProviderBase.DataDefinitionsBase.AssetGuidColumn;
            }
            else if (containerType == typeof(AlertCustomNotification))
            {
                tableInfo.TableName = "ALERT_CUSTOM_NOTIFICATIONS_ATTACHMENTS";
                tableInfo.ForeignKeyColumn = AlertCustomNotificationAttachmentProviderBase.DataDefinitionsBase.GuidColumn;
            }


            // Callers that do not check for an empty TableName will build SQL with no table name
            // when the type is not listed above.
            return tableInfo;
        }

        #endregion

    }
}
