using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Provides base implementation for the ProblemAttachment Entity.
	/// </summary>
	internal abstract class ProblemAttachmentProviderBase : ProviderBase
	{
		#region Data Definitions
		
		#region Class DataDefinitionsBase
		
		/// <summary>
		/// Holds data definitions that are common to providers within this assembly.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region Table Definition
			
			/// <summary>
			/// Default table name in the database.
			/// </summary>
			public const string Table = "PROBLEM_ATTACHMENTS";
			
			#endregion
			
			#region Column Definitions
			
			/// <summary>
			/// Identifies the ID column in the database.
			/// </summary>
			public const string Identifier = "ID";
			/// <summary>
			/// Identifies the FILE_NAME column in the database.
			/// </summary>
			public const string FileName = "FILE_NAME";
			/// <summary>
			/// Identifies the FILE_TYPE column in the database.
			/// </summary>
			public const string FileType = "FILE_TYPE";
			/// <summary>
			/// Identifies the FILE_SIZE column in the database.
			/// </summary>
			public const string FileSize = "FILE_SIZE";
			/// <summary>
			/// Identifies the PROBLEM_NUMBER column in the database.
			/// </summary>
			public const string Number = "PROBLEM_NUMBER";
			/// <summary>
			/// Identifies the FILE_DATA column in the database.
			/// </summary>
			public const string FileData = "FILE_DATA";
			/// <summary>
			/// Identifies the DT_CREATED column in the database.
			/// </summary>
			public const string CreatedDate = "DT_CREATED";
			
			#endregion
			
			#region Column Properties Definitions
			
			/// <summary>
			/// The column metadata for the Identifier column in the database table.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);
			/// <summary>
			/// The column metadata for the FileName column in the database table.
			/// </summary>
			public static readonly ColumnInfo FileNameColumn = new ColumnInfo(FileName, ParameterType.AnsiString, 255);
			/// <summary>
			/// The column metadata for the FileType column in the database table.
			/// </summary>
			public static readonly ColumnInfo FileTypeColumn = new ColumnInfo(FileType, ParameterType.AnsiString, 255);
			/// <summary>
			/// The column metadata for the FileSize column in the database table.
			/// </summary>
			public static readonly ColumnInfo FileSizeColumn = new ColumnInfo(FileSize, ParameterType.Int32, 4);
			/// <summary>
			/// The column metadata for the Number column in the database table.
			/// </summary>
			public static readonly ColumnInfo NumberColumn = new ColumnInfo(Number, ParameterType.AnsiStringFixedLength, 10);
			/// <summary>
			/// The column metadata for the FileData column in the database table.
			/// </summary>
			public static readonly ColumnInfo FileDataColumn = new ColumnInfo(FileData, ParameterType.Binary);
			/// <summary>
			/// The column metadata for the CreatedDate column in the database table.
			/// </summary>
			public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo(CreatedDate, ParameterType.DateTime, 8);
			
			#endregion
			
			#region Methods
			
			/// <summary>
			/// Ensures the resolution of property names to their appropriate names in the database, 
			/// searches the filter string for supported property names and replaces those found with their relative aliased database column names.
			/// </summary>
			/// <param name="valueContainingPropertyName">
			/// A string value to resolve containg the property name to resolve to a database name.
			/// </param>
			/// <param name="tableAlias">
			/// The alias of the table to hook the column to.
			/// </param>
			/// <returns>
			/// The <paramref name="valueContainingPropertyName">supplied value</paramref> where property names are replaced with their database equivelants.
			/// </returns>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A null or empty alias falls back to the table name, which matches the unaliased
				// FROM clause used by the select and count statements.
				if (string.IsNullOrEmpty(tableAlias)) tableAlias = Table;
				string tableAndDot = tableAlias + ".";
				
				// A property name matches only exactly or when followed by a space. For example,
				// ("FileSize DESC", null) becomes "PROBLEM_ATTACHMENTS.FILE_SIZE DESC". Replace
				// rewrites every occurrence of the name in the value, not only the first one.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith(
					"Identifier "))
					return valueContainingPropertyName.Replace(
						"Identifier", tableAndDot + "ID");
					
				if (valueContainingPropertyName.Equals("FileName") || valueContainingPropertyName.StartsWith(
					"FileName "))
					return valueContainingPropertyName.Replace(
						"FileName", tableAndDot + "FILE_NAME");
					
				if (valueContainingPropertyName.Equals("FileType") || valueContainingPropertyName.StartsWith(
					"FileType "))
					return valueContainingPropertyName.Replace(
						"FileType", tableAndDot + "FILE_TYPE");
					
				if (valueContainingPropertyName.Equals("FileSize") || valueContainingPropertyName.StartsWith(
					"FileSize "))
					return valueContainingPropertyName.Replace(
						"FileSize", tableAndDot + "FILE_SIZE");
					
				if (valueContainingPropertyName.Equals("Number") || valueContainingPropertyName.StartsWith(
					"Number "))
					return valueContainingPropertyName.Replace(
						"Number", tableAndDot + "PROBLEM_NUMBER");
					
				if (valueContainingPropertyName.Equals("FileData") || valueContainingPropertyName.StartsWith(
					"FileData "))
					return valueContainingPropertyName.Replace(
						"FileData", tableAndDot + "FILE_DATA");
					
				if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith(
					"CreatedDate "))
					return valueContainingPropertyName.Replace(
						"CreatedDate", tableAndDot + "DT_CREATED");
					
				// Any value that does not start with one of the seven property names is rejected,
				// so sort and filter expressions can only refer to these columns.
				throw new NotSupportedException(string.Format(
					"A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
			
			#endregion
		}
		#endregion
		
		#endregion
			
		#region Methods
		
		#region Add, Fill, and Update methods
		
		/// <summary>
		/// Gets an instance of ProblemAttachment from the persistence store.
		/// </summary>
		/// <param name="identifier">The supplied identifier that references the ProblemAttachment instance.</param>
		/// <param name="loadSpan">A <see cref="Entities.LoadSpans.ProblemAttachmentLoadSpan"/> instance that defines the load behavior of the ProblemAttachment object.</param>
		/// <returns>An instance of ProblemAttachment if found; otherwise, null.</returns>
		internal virtual ProblemAttachment Get(int identifier, ProblemAttachmentLoadSpan loadSpan)
		{
			// Get does not return null for a missing row, because Load raises
			// EntryNotFoundException instead.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			ProblemAttachment problemAttachment = new ProblemAttachment(identifier, loadSpan);
			return Load(problemAttachment);
		}
		
		/// <summary>
		/// Fills an instance of ProblemAttachment from the persistence store.
		/// </summary>
		/// <param name="problemAttachment">
		/// An instance of ProblemAttachment that contains the Identifier of the instance. 
		/// If found, the remaining properties will be populated.
		/// </param>
		internal virtual void Fill(Entities.Generated.ProblemAttachmentBase problemAttachment)
		{
			//Load the instance from persistence store.
			Load(problemAttachment);
		}
		
		/// <summary>
		/// Persists a new instance of ProblemAttachment to the persistence store.
		/// </summary>
		/// <param name="problemAttachment">The instance to persist.</param>
		internal virtual void Insert(ProblemAttachment problemAttachment)
		{
			Insert(problemAttachment, true);
		}
		
		private void Insert(ProblemAttachment problemAttachment, bool reTryOnSqlException)
		{
			// Insert passes false as the third argument, while Update and Load use the
			// two-argument form.
			ValidateEntity(problemAttachment, "problemAttachment", false);
			ValidateLoadSpan(problemAttachment.LoadSpan, "problemAttachment.LoadSpan");
			
			int identifier = 0;
			
			try
			{
				StringBuilder commandText = new StringBuilder("INSERT INTO PROBLEM_ATTACHMENTS");
				
				// The column list and the VALUES list are built in lockstep, so each block must
				// append its column and its parameter together and in the same order. Only
				// properties in the Dirty state are written, and the rest get the column defaults.
				if (problemAttachment.LoadSpan.IsDirty) //One or more properties are updated.					
				{
					commandText.Append(" (");
					StringBuilder valueClause = new StringBuilder(" VALUES (");
					
					if (problemAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
					{
						//Handle empty strings and nulls.
						if (problemAttachment.FileName == null)
							DataAccessService.AddParameter("@FileName",
								DataDefinitionsBase.FileNameColumn, DBNull.Value);
						else	
							DataAccessService.AddParameter("@FileName",
								DataDefinitionsBase.FileNameColumn, problemAttachment.FileName);
							
						commandText.AppendFormat("[{0}],", "FILE_NAME");
						valueClause.Append("@FileName,");
					}															
					
					if (problemAttachment.LoadSpan.FileType.State == LoadSpanState.Dirty)
					{
						//Handle empty strings and nulls.
						if (problemAttachment.FileType == null)
							DataAccessService.AddParameter("@FileType",
								DataDefinitionsBase.FileTypeColumn, DBNull.Value);
						else	
							DataAccessService.AddParameter("@FileType",
								DataDefinitionsBase.FileTypeColumn, problemAttachment.FileType);
							
						commandText.AppendFormat("[{0}],", "FILE_TYPE");
						valueClause.Append("@FileType,");
					}															
					
					if (problemAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@FileSize",
							DataDefinitionsBase.FileSizeColumn, problemAttachment.FileSize);
						commandText.AppendFormat("[{0}],", "FILE_SIZE");
						valueClause.Append("@FileSize,");
					}															
					
					if (problemAttachment.LoadSpan.Number.State == LoadSpanState.Dirty)
					{
						//Handle empty strings and nulls.
						if (problemAttachment.Number == null)
							DataAccessService.AddParameter("@Number",
								DataDefinitionsBase.NumberColumn, DBNull.Value);
						else	
							DataAccessService.AddParameter("@Number",
								DataDefinitionsBase.NumberColumn, problemAttachment.Number);
							
						commandText.AppendFormat("[{0}],", "PROBLEM_NUMBER");
						valueClause.Append("@Number,");
					}															
					
					if (problemAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
					{
						//Handle empty strings and nulls.
						if (problemAttachment.FileData == null)
							DataAccessService.AddParameter("@FileData",
								DataDefinitionsBase.FileDataColumn, DBNull.Value);
						else	
							DataAccessService.AddParameter("@FileData",
								DataDefinitionsBase.FileDataColumn, problemAttachment.FileData);
							
						commandText.AppendFormat("[{0}],", "FILE_DATA");
						valueClause.Append("@FileData,");
					}															
					
					if (problemAttachment.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						//Default value doesn't need to inserted.
						if (problemAttachment.CreatedDate == DateTime.MinValue)
							DataAccessService.AddParameter("@CreatedDate",
								DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@CreatedDate",
								DataDefinitionsBase.CreatedDateColumn, problemAttachment.CreatedDate);
								
						commandText.AppendFormat("[{0}],", "DT_CREATED");
						valueClause.Append("@CreatedDate,");
					}															
					
					// Each block ends its entry with a comma, so the last character of both lists
					// is a trailing comma that must be dropped before the closing parentheses. For
					// example, with FileName and FileSize dirty the statement becomes INSERT INTO
					// PROBLEM_ATTACHMENTS ([FILE_NAME],[FILE_SIZE]) VALUES (@FileName,@FileSize).
					commandText.Remove(commandText.Length - 1, 1);
					valueClause.Remove(valueClause.Length - 1, 1);
					valueClause.Append(")");
					
					commandText.Append(")");
					commandText.Append(valueClause.ToString());
				}
				else //entity is clean; just insert default values.
				{
					// The appended text begins with a space, so the statement reads "INSERT INTO
					// PROBLEM_ATTACHMENTS DEFAULT VALUES".
					commandText.Append(" DEFAULT VALUES");
				}
				
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				// SCOPE_IDENTITY() returns the identity generated in this batch's scope, so
				// identities created by triggers on the table are not returned. The output
				// parameter is read only after Execute has run.
				commandText.Append(" SET @identifier = SCOPE_IDENTITY()");
				
				DataAccessService.Execute(CommandType.Text, commandText.ToString());
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException exc)
			{
				// Error 1205 is SQL Server's deadlock-victim error. The statement is retried
				// exactly once, because the nested call passes false, and every other SqlException
				// is rethrown.
				if (reTryOnSqlException && exc.Number == 1205)
				{
					LoggingManager.Publish(string.Format(
						"A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exc)), LogEntryLevel.Warning);
					
					// The retry adds every parameter again, so the failed attempt's parameters
					// must be removed first to avoid duplicate names.
					DataAccessService.ClearParameters();
					Insert(problemAttachment, false);
					// The nested call has already set the identifier on the entity, so returning
					// here skips the SetIdentifier below, which would otherwise overwrite it with
					// the 0 left in the local variable by the failed attempt.
					return;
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
				
			problemAttachment.SetIdentifier(identifier);
		}
		
		/// <summary>
		/// Persists an existing instance of ProblemAttachment to the persistence store.
		/// </summary>
		/// <param name="problemAttachment">The instance to persist.</param>
		internal virtual void Update(ProblemAttachment problemAttachment)
		{
			Update(problemAttachment, true);
		}
		
		private void Update(ProblemAttachment problemAttachment, bool reTryOnSqlException)
		{
			ValidateEntity(problemAttachment, "problemAttachment");
			ValidateLoadSpan(problemAttachment.LoadSpan, "problemAttachment.LoadSpan");
			
			// If no property has changed, nothing is sent to the database and the entity is left
			// untouched.
			if (!((Entities.LoadSpans.Generated.ProblemAttachmentLoadSpanBase)problemAttachment.LoadSpan).IsBaseDirty) return;			
			
			StringBuilder commandText = new StringBuilder("UPDATE PROBLEM_ATTACHMENTS SET "
				);
				
			try
			{
				
				if (problemAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FileName",
						DataDefinitionsBase.FileNameColumn, problemAttachment.FileName);
					commandText.AppendFormat("[{0}]{1}", "FILE_NAME", " = @FileName,");
				}															
				
				if (problemAttachment.LoadSpan.FileType.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FileType",
						DataDefinitionsBase.FileTypeColumn, problemAttachment.FileType);
					commandText.AppendFormat("[{0}]{1}", "FILE_TYPE", " = @FileType,");
				}															
				
				if (problemAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FileSize",
						DataDefinitionsBase.FileSizeColumn, problemAttachment.FileSize);
					commandText.AppendFormat("[{0}]{1}", "FILE_SIZE", " = @FileSize,");
				}															
				
				if (problemAttachment.LoadSpan.Number.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Number",
						DataDefinitionsBase.NumberColumn, problemAttachment.Number);
					commandText.AppendFormat("[{0}]{1}", "PROBLEM_NUMBER", " = @Number,");
				}															
				
				if (problemAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
				{
					//Handle empty strings and nulls.
					if (problemAttachment.FileData == null)
						DataAccessService.AddParameter("@FileData",
							DataDefinitionsBase.FileDataColumn, DBNull.Value);
					else	
						DataAccessService.AddParameter("@FileData",
							DataDefinitionsBase.FileDataColumn, problemAttachment.FileData);
						
					commandText.AppendFormat("[{0}]{1}", "FILE_DATA", " = @FileData,");
				}															
				
				if (problemAttachment.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
					//Default value doesn't need to inserted.
					if (problemAttachment.CreatedDate == DateTime.MinValue)
						DataAccessService.AddParameter("@CreatedDate",
							DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@CreatedDate",
							DataDefinitionsBase.CreatedDateColumn, problemAttachment.CreatedDate);
							
					commandText.AppendFormat("[{0}]{1}", "DT_CREATED", " = @CreatedDate,");
				}															
				
				// This drops the trailing comma left by the last SET entry before the WHERE clause
				// is appended.
				commandText.Remove(commandText.Length - 1, 1);
				commandText.Append(" WHERE ID = @identifier");
				
				// The row is matched only by ID, so an entity whose identifier was never set
				// affects no row.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, problemAttachment.Identifier);
				DataAccessService.Execute(CommandType.Text, commandText.ToString());
			}
			catch (SqlException exc)
			{
				if (reTryOnSqlException && exc.Number == 1205)
				{
					LoggingManager.Publish(string.Format(
						"A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exc)), LogEntryLevel.Warning);
					
					DataAccessService.ClearParameters();
					Update(problemAttachment, false);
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
		#endregion
		
		#region Load methods
		
		/// <summary>
		/// Loads an instance of ProblemAttachment from the persistence store.
		/// </summary>
		/// <param name="problemAttachment">
		/// An instance of ProblemAttachment that contains the Identifier of the instance. 
		/// If found, the remaining properties will be populated.
		/// </param>
		protected ProblemAttachment Load(Entities.Generated.ProblemAttachmentBase problemAttachment)
		{
			ValidateEntity(problemAttachment, "problemAttachment");
			
			EntityQuery query = new EntityQuery();
			query.CustomWhereCondition = string.Format("{0}.{1} = @identifier", ProblemAttachmentProviderBase.DataDefinitionsBase.Table, ProblemAttachmentProviderBase.DataDefinitionsBase.Identifier);
			
			try
			{
				// The parameter is held by DataAccessService rather than by the query, so it must
				// be added before GetReader runs. It stays until the finally block, which also
				// covers the retry inside Load.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, problemAttachment.Identifier);
				return Load(problemAttachment, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads an instance of ProblemAttachment from the persistence store.
		/// </summary>
		/// <param name="problemAttachment">
		/// An instance of ProblemAttachment that contains the Identifier of the instance. 
		/// If found, the remaining properties will be populated.
		/// </param>
		protected ProblemAttachment Load(Entities.Generated.ProblemAttachmentBase problemAttachment, EntityQuery entityQuery)
		{
			return Load(problemAttachment, entityQuery, true);
		}
		
		private ProblemAttachment Load(Entities.Generated.ProblemAttachmentBase problemAttachment, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(problemAttachment, "problemAttachment");
			
			IDataReader reader = null;
			
			try
			{
				reader = GetReader(problemAttachment.LoadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					return LoadFromReader((ProblemAttachment)problemAttachment, reader);
				}
				else
				{
					// No matching row raises EntryNotFoundException carrying the identifier, so
					// this path never returns null.
					EntryNotFoundException exc = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					exc.AdditionalInformation.Add("Identifier", problemAttachment.Identifier.ToString());
					
					throw exc;
				}
			}
			catch (SqlException exc)
			{
				if (reTryOnSqlException && exc.Number == 1205)
				{
					LoggingManager.Publish(string.Format(
						"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exc)), LogEntryLevel.Warning);
					
					// The failed reader is closed before the nested call opens its own. The
					// finally block below may close this reader again, and the nested call closes
					// the reader it opened.
					if (reader != null) reader.Close();
					// The @identifier parameter added by the single-entity Load is not cleared on
					// this path, so the retried SELECT still finds it. Clearing parameters here,
					// as Insert and Update do, would leave the WHERE condition without its value.
					return Load(problemAttachment, entityQuery, false);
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
		/// Loads an instance of ProblemAttachment from the persistence store.
		/// </summary>
		/// <param name="loadSpan">A <see cref="Entities.LoadSpans.ProblemAttachmentLoadSpan"/> instance that defines the load behavior of the ProblemAttachment object.</param>
		protected ProblemAttachment Load(ProblemAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}
		
		private ProblemAttachment Load(ProblemAttachmentLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;
			
			try
			{
				reader = GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The new entity takes its identifier from the ID column, which
					// GetColumnsToSelect always includes.
					return LoadFromReader(new ProblemAttachment(
						DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
				}
				else
				{
					// Unlike the entity-based Load, no match returns null here. Only the first row
					// is used when several rows match.
					return null;
				}
			}
			catch (SqlException exc)
			{
				if (reTryOnSqlException && exc.Number == 1205)
				{
					LoggingManager.Publish(string.Format(
						"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exc)), LogEntryLevel.Warning);
					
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
		#endregion
			
		#region Collection-based "Load All" method			
			
		///<summary>
		/// Gets a collection of <see cref="Entities.ProblemAttachment">ProblemAttachment</see> instances.
		///</summary>
		protected virtual ProblemAttachmentCollection LoadCollection(ProblemAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// A null query falls back to a 30-second command timeout. Otherwise the query's
			// SqlTimeout is used, where 0 means no limit.
			if (entityQuery != null)
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			else
				return LoadCollection(loadSpan, entityQuery, 30);
		}
		
		///<summary>
		/// Gets a collection of <see cref="Entities.ProblemAttachment">ProblemAttachment</see> instances.
		///</summary>
		/// <param name="commandTimeout">
		/// The wait time before terminating the attempt to execute a command and generating an error. Supplying a value of
		/// 0 indicated no limit.
		/// </param>
		protected virtual ProblemAttachmentCollection LoadCollection(ProblemAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}
		
		private ProblemAttachmentCollection LoadCollection(ProblemAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;
			ProblemAttachmentCollection collection = new ProblemAttachmentCollection();
			
			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read())
				{
					// IsLoading is set only while rows are being added. An empty result returns an
					// empty collection, never null.
					collection.IsLoading = true;
					ProblemAttachment problemAttachment = null;
					
					do
					{
						problemAttachment = new ProblemAttachment(
							DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
							
						collection.Add(LoadFromReader(problemAttachment, reader));
					}
					while (reader.Read());
					
					collection.IsLoading = false;
				}
				
				return collection;
			}
			catch (SqlException exc)
			{
				if (reTryOnSqlException && exc.Number == 1205)
				{
					LoggingManager.Publish(string.Format(
						"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exc)), LogEntryLevel.Warning);
					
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
		/// Gets a count of <see cref="Entities.ProblemAttachment">ProblemAttachment</see> instances in the database.
		/// </summary>
		/// <param name="entityQuery">
		/// An <see cref="Entities.EntityQuery"/> instance used to specify the behavior of the query.
		/// </param>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			else
				return GetCollectionCount(entityQuery, 30);
		}
		
		/// <summary>
		/// Gets a count of <see cref="Entities.ProblemAttachment">ProblemAttachment</see> instances in the database.
		/// </summary>
		/// <param name="entityQuery">
		/// An <see cref="Entities.EntityQuery"/> instance used to specify the behavior of the query.
		/// </param>
		/// <param name="commandTimeout">
		/// The wait time before terminating the attempt to execute a command and generating an error. Supplying a value of
		/// 0 indicated no limit.
		/// </param>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}
		
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{				
			StringBuilder commandText = new StringBuilder();
			// COUNT uses the same join and WHERE resolution as the select, but it ignores sorting
			// and paging, so it counts every matching row and not just one page.
			commandText.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "PROBLEM_ATTACHMENTS", "ID");
			
			if (entityQuery != null)
			{				
				commandText.Append(entityQuery.GetJoinStatement(null));
				commandText.Append(entityQuery.GetResolvedWhereClause(
					new EntityQuery.ResolvePropertyNameDelegate(ProblemAttachmentProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}
			
			try
			{
				// ExecuteScalar returns the COUNT value as an object, and it is cast to int.
				return (int)DataAccessService.ExecuteScalar(
					CommandType.Text, commandText.ToString(), commandTimeout);
			}
			catch (SqlException exc)
			{
				if (reTryOnSqlException && exc.Number == 1205)
				{
					LoggingManager.Publish(string.Format(
						"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exc)), LogEntryLevel.Warning);
					
					// No parameters are added by this method, so the retry simply rebuilds nothing
					// and runs the same text again.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		
		#endregion
		
		#region Common Methods
				
		/// <summary>
		/// Executes and builds an <see cref="DataAccessService.GetReader">IDataReader</see> containing records 
		/// from the persistence store that meet the load span behavior, and the defining criteria of the query instance.
		/// </summary>
		/// <returns>The built <see cref="IDataReader"/>.</returns>
		protected IDataReader GetReader(ProblemAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// This overload always uses 30 seconds, regardless of entityQuery.SqlTimeout.
			return GetReader(loadSpan, entityQuery, 30);
		}
		
		/// <summary>
		/// Executes and builds an <see cref="DataAccessService.GetReader">IDataReader</see> containing records 
		/// from the persistence store that meet the load span behavior, and the defining criteria of the query instance.
		/// </summary>
		/// <param name="commandTimeout">
		/// The wait time before terminating the attempt to execute a command and generating an error. Supplying a value of
		/// 0 indicated no limit.
		/// </param>
		/// <returns>The built <see cref="IDataReader"/>.</returns>
		protected IDataReader GetReader(ProblemAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;			
			
			string selectStatement = GetSelectStatement(loadSpan, entityQuery);			
			
			//Executes the built SQL statement and returns a data reader.			
			DataAccessService.Execute(
				CommandType.Text,
				selectStatement,
				out reader,
				commandTimeout);

			return reader;
		}
		
		/// <summary>
		/// Initializes an instance of Fenvolia.cSupport.Entities.ProblemAttachment with values from a supplied <see cref="IDataReader"/>.
		/// </summary>
		/// <param name="problemAttachment">The target instance of <see cref="Entities.ProblemAttachment"/> to be filled.</param>
		/// <param name="reader">The <see cref="IDataReader"/> supplying the values used to fill the target.</param>
		/// <returns>An instance of Fenvolia.cSupport.Entities.ProblemAttachment.</returns>
		protected ProblemAttachment LoadFromReader(ProblemAttachment problemAttachment, IDataReader reader)
		{
			ValidateEntity(problemAttachment, "problemAttachment");
			
			// When the load span does not load properties, the entity is returned with only what
			// it already holds.
			if (problemAttachment.LoadSpan.LoadProperties)
			{
				// All property assignments below are made while the loading status is set. It is
				// reset at the end, so a new assignment must stay between the two calls.
				problemAttachment.SetLoadingStatus(true);

				#region Fill properties from reader
				
				//Fill FileName
				if (problemAttachment.LoadSpan.FileName.Load &&
				problemAttachment.LoadSpan.FileName.State != LoadSpanState.Dirty)				
					problemAttachment.FileName =
						DataAccessHelper.GetValueFromReader(reader, "FILE_NAME", string.Empty);
				
				//Fill FileType
				if (problemAttachment.LoadSpan.FileType.Load &&
				problemAttachment.LoadSpan.FileType.State != LoadSpanState.Dirty)				
					problemAttachment.FileType =
						DataAccessHelper.GetValueFromReader(reader, "FILE_TYPE", string.Empty);

				//Fill FileSize
				if (problemAttachment.LoadSpan.FileSize.Load &&
				problemAttachment.LoadSpan.FileSize.State != LoadSpanState.Dirty)				
					problemAttachment.FileSize =
						DataAccessHelper.GetValueFromReader(reader, "FILE_SIZE", 0);

				//Fill Number
				if (problemAttachment.LoadSpan.Number.Load &&
				problemAttachment.LoadSpan.Number.State != LoadSpanState.Dirty)				
					problemAttachment.Number =
						DataAccessHelper.GetValueFromReader(reader, "PROBLEM_NUMBER", string.Empty);
				
				//Fill FileData
				if (problemAttachment.LoadSpan.FileData.Load &&
				problemAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty)				
					problemAttachment.FileData =
						(byte[])DataAccessHelper.GetValueFromReader(reader, "FILE_DATA", null);
				
				//Fill CreatedDate
				if (problemAttachment.LoadSpan.CreatedDate.Load &&
				problemAttachment.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)				
					problemAttachment.CreatedDate =
						DataAccessHelper.GetValueFromReader(reader, "DT_CREATED", DateTime.MinValue);

#endregion
					
				problemAttachment.SetLoadingStatus(false);
			}

			return problemAttachment;
		}

		protected string GetSelectStatement(ProblemAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			StringBuilder commandText = new StringBuilder("SELECT ");			
			string columnsToSelect = GetColumnsToSelect(loadSpan);
			commandText.Append(columnsToSelect);
			
			//append row num column if paging is enabled.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// SQL Server requires an ORDER BY inside ROW_NUMBER(). When paging is on, the sort
				// expression therefore goes here, and the table's ID is used when no sort is
				// given.
				commandText.Append(", ROW_NUMBER() OVER(ORDER BY ");
				
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					commandText.Append(string.Format("{0}.{1}", "PROBLEM_ATTACHMENTS", "ID"));
				}
				else
				{
					//Resolve user defined sorts on-the-fly.							
					commandText.Append(entityQuery.GetResolvedSortExpression(
						new EntityQuery.ResolvePropertyNameDelegate(ProblemAttachmentProviderBase.DataDefinitionsBase.ResolvePropertyName)));
				}
				
				commandText.Append(") as RowNum");
			}
			
			// The trailing space lets the join and WHERE text from the query be appended directly.
			commandText.AppendFormat(" FROM {0} ", "PROBLEM_ATTACHMENTS");
			
			if (entityQuery != null)
			{				
				commandText.Append(entityQuery.GetJoinStatement(null));
				commandText.Append(entityQuery.GetResolvedWhereClause(
					new EntityQuery.ResolvePropertyNameDelegate(ProblemAttachmentProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}
			
			//ORDER BY clause is only supported when paging is disabled, otherwise is ignored.
			if (entityQuery != null && 
				!string.IsNullOrEmpty(entityQuery.SortExpression) && 
				!entityQuery.EnablePaging)
			{				
				commandText.AppendFormat(" ORDER BY {0}", 
					entityQuery.GetResolvedSortExpression(
					new EntityQuery.ResolvePropertyNameDelegate(ProblemAttachmentProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}
			
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The paged form wraps the inner SELECT as a derived table aliased
				// PROBLEM_ATTACHMENTS. Because of that alias, the outer column list can reuse
				// columnsToSelect, whose names are all prefixed with PROBLEM_ATTACHMENTS. Renaming
				// either the alias or the prefix breaks the outer SELECT.
				commandText.Insert(0, 
					string.Format("SELECT {0} FROM (", columnsToSelect));
					
				// RowNum is 1-based and both ends of BETWEEN are inclusive. For example,
				// StartRowIndex 20 and MaximumRows 10 give RowNum BETWEEN 21 AND 30, which is ten
				// rows.
				commandText.AppendFormat(
					") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum",
					"PROBLEM_ATTACHMENTS",
					(entityQuery.StartRowIndex + 1).ToString(NumberFormatInfo.CurrentInfo),
					(entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString(NumberFormatInfo.CurrentInfo));				
			}
			
			return commandText.ToString();
		}
		
		/// <summary>
		/// Gets a comma delimited string of column names designated to be from 
		/// a <see cref="IDataReader"/> given a <see cref="ProblemAttachmentLoadSpan"/> instance.
		/// </summary>
		/// <param name="loadSpan">A <see cref="Entities.LoadSpans.ProblemAttachmentLoadSpan"/> 
		/// instance that defines the load behavior of the <see cref="Entities.ProblemAttachment"/>
		/// object.
		/// </param>
		/// <returns>A string of column names designated to be from the <see cref="IDataReader"/></returns>
		protected string GetColumnsToSelect(ProblemAttachmentLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();
			// ID is always selected first because entity construction reads the ID column, even
			// when no other property is loaded.
			columnsToSelect.AppendFormat("{0}.{1}", "PROBLEM_ATTACHMENTS", "ID");
			
			//Append FileName
			if (loadSpan.FileName.Load &&
			loadSpan.FileName.State != LoadSpanState.Dirty)					
				columnsToSelect.AppendFormat(", {0}.[{1}]", "PROBLEM_ATTACHMENTS", "FILE_NAME");
				
			//Append FileType
			if (loadSpan.FileType.Load &&
			loadSpan.FileType.State != LoadSpanState.Dirty)					
				columnsToSelect.AppendFormat(", {0}.[{1}]", "PROBLEM_ATTACHMENTS", "FILE_TYPE");
				
			//Append FileSize
			if (loadSpan.FileSize.Load &&
			loadSpan.FileSize.State != LoadSpanState.Dirty)					
				columnsToSelect.AppendFormat(", {0}.[{1}]", "PROBLEM_ATTACHMENTS", "FILE_SIZE");
				
			//Append Number
			if (loadSpan.Number.Load &&
			loadSpan.Number.State != LoadSpanState.Dirty)					
				columnsToSelect.AppendFormat(", {0}.[{1}]", "PROBLEM_ATTACHMENTS", "PROBLEM_NUMBER");
				
			//Append FileData
			if (loadSpan.FileData.Load &&
			loadSpan.FileData.State != LoadSpanState.Dirty)					
				columnsToSelect.AppendFormat(", {0}.[{1}]", "PROBLEM_ATTACHMENTS", "FILE_DATA");
				
			//Append CreatedDate
			if (loadSpan.CreatedDate.Load &&
			loadSpan.CreatedDate.State != LoadSpanState.Dirty)					
				columnsToSelect.AppendFormat(", {0}.[{1}]", "PROBLEM_ATTACHMENTS", "DT_CREATED");
			
			return columnsToSelect.ToString();
		}
		
		#endregion	
		#endregion
	} // End of Class
} // End of Namespace
