using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;
using Fenvolia;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// This class is the base class for any <see cref="Providers.HeadlineProvider"/> implementation.
	/// It exposes methods for retrieving and manipulating information within the HEADLINES table.
	/// </summary>
	/// <remarks>
	/// Do not edit this class manually. To extend the functionality, edit its subclass, <see cref="Providers.HeadlineProvider"/> 
	/// or <see cref="Providers.HeadlineCollectionProvider"/> depending on your needs.
	/// </remarks>
	internal abstract class HeadlineProviderBase : ProviderBase
	{
		#region Operations
		/// <summary>
		/// Returns the <see cref="Entities.Headline"/> object with the specified identifier.
		/// </summary>
		/// <param name="identifier">The identifier for this record.</param>
		/// <param name="loadSpan">A <see cref="HeadlineLoadSpan"/> that specifies the data to be loaded.</param>
		internal virtual Headline Get( int identifier, HeadlineLoadSpan loadSpan )
		{
			ValidateIdentifier( identifier );
			ValidateLoadSpan( loadSpan, "loadSpan" );

			Headline headline = new Headline( identifier, loadSpan );
			return this.Load( headline );
		}
		
		/// <summary>
		/// Fills the entity with all the data within the database. 
		/// </summary>
		/// <remarks>This method does not replace values within the entity that have a LoadSpan state of Dirty.</remarks>
		internal virtual void Fill( Fenvolia.cSupport.Entities.Generated.HeadlineBase headline )
		{
			this.Load( headline );
		}

		/// <summary>
		/// Inserts the supplied entity into the database.  If the entity's LoadSpan is Dirty
		/// only property values that have a dirty LoadSpan will be inserted.
		/// </summary>
		/// <param name="headline">The <see cref="Headline"/> object to be inserted.</param>
		internal virtual void Insert( Headline headline )
		{
            Insert(headline, true);
		}

        private void Insert(Headline headline, bool reTryOnSqlException)
        {
        
			ValidateEntity( headline, "headline", false );
			ValidateLoadSpan( headline.LoadSpan, "headline.LoadSpan" );
			
			int identifier = 0;			
			try 
			{
				StringBuilder spName = new StringBuilder( "INSERT INTO HEADLINES" );
        
        
				if( headline.LoadSpan.IsDirty )
				{
					spName.Append( " (" );

					StringBuilder parameterNames = new StringBuilder( " VALUES (" );
                    
					if( headline.LoadSpan.Message.State == LoadSpanState.Dirty )
					{
						//	add the column info to the parameters collection
						if( headline.Message == null ) 
						{
							DataAccessService.AddParameter( "@Message", DataDefinitionsBase.MessageColumn, DBNull.Value );
						}
						else
						{
							DataAccessService.AddParameter( "@Message", DataDefinitionsBase.MessageColumn, headline.Message );
                        }

						//	append the column database name to the sp name
						spName.AppendFormat( "[{0}]," , DataDefinitionsBase.Message );
				
						//	append the parameter name to be used in the sp
						parameterNames.Append( "@Message," );
					}
                    
					if( headline.LoadSpan.Details.State == LoadSpanState.Dirty )
					{
						//	add the column info to the parameters collection
						if( headline.Details == null ) 
						{
							DataAccessService.AddParameter( "@Details", DataDefinitionsBase.DetailsColumn, DBNull.Value );
						}
						else
						{
							DataAccessService.AddParameter( "@Details", DataDefinitionsBase.DetailsColumn, headline.Details );
                        }

						//	append the column database name to the sp name
						spName.AppendFormat( "[{0}]," , DataDefinitionsBase.Details );
				
						//	append the parameter name to be used in the sp
						parameterNames.Append( "@Details," );
					}
                    
					if( headline.LoadSpan.ExpirationDate.State == LoadSpanState.Dirty )
					{
						//	add the column info to the parameters collection
						if( headline.ExpirationDate == DateTime.MinValue ) 
						{
							DataAccessService.AddParameter( "@ExpirationDate", DataDefinitionsBase.ExpirationDateColumn, DBNull.Value );
						}
						else
						{
							DataAccessService.AddParameter( "@ExpirationDate", DataDefinitionsBase.ExpirationDateColumn, headline.ExpirationDate );
                        }

						//	append the column database name to the sp name
						spName.AppendFormat( "[{0}]," , DataDefinitionsBase.ExpirationDate );
				
						//	append the parameter name to be used in the sp
						parameterNames.Append( "@ExpirationDate," );
					}
                    
					if( headline.LoadSpan.Audience.State == LoadSpanState.Dirty )
					{
						//	add the column info to the parameters collection
						DataAccessService.AddParameter( "@Audience", DataDefinitionsBase.AudienceColumn, (short)headline.Audience );

						//	append the column database name to the sp name
						spName.AppendFormat( "[{0}]," , DataDefinitionsBase.Audience );
				
						//	append the parameter name to be used in the sp
						parameterNames.Append( "@Audience," );
					}
					
					spName.Remove( spName.Length - 1, 1 );
					parameterNames.Remove( parameterNames.Length - 1, 1 );
					parameterNames.Append( ")" );
				
					spName.Append( ")" );
					spName.Append( parameterNames.ToString() );
				}
				else
				{
					spName.Append( " DEFAULT VALUES" );
				}

                
				DataAccessService.AddParameter("@identifier",ParameterDirection.Output, ParameterType.Int,4);
				
				spName.Append(" SET @identifier = SCOPE_IDENTITY()");
				DataAccessService.Execute( CommandType.Text, spName.ToString() );

				DataAccessService.GetParameterValue("@identifier",out identifier);
				
			}
			catch(SqlException ex)
			{
				if ( reTryOnSqlException && ex.Number == 1205 )
                {
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					Insert(headline, false);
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

			
			headline.SetIdentifier( identifier ); 
		}

		/// <summary>
		/// Updates the supplied entity in the database.  If the entity's LoadSpan is dirty
		/// only property values that have a dirty LoadSpan will be updated.
		/// </summary>
		/// <param name="headline">The <see cref="Headline"/> to be updated.</param>
		internal virtual void Update( Headline headline )
        {
            Update(headline, true);
		}

        private void Update(Headline headline, bool reTryOnSqlException)
        {

            ValidateEntity(headline, "headline");
			ValidateLoadSpan( headline.LoadSpan, "headline.LoadSpan" );
			
			//	if we are not dirty, do not execute the update
			if( !headline.LoadSpan.IsBaseDirty )
			{
				return;
			}
			
			StringBuilder spName = new StringBuilder( "UPDATE HEADLINES SET " );
          
			try
			{
								
				if( headline.LoadSpan.Message.State == LoadSpanState.Dirty )
				{
					//	add the column info to the parameters collection
					DataAccessService.AddParameter( "@Message", DataDefinitionsBase.MessageColumn, headline.Message );

					//	append the column database name and paramter name together to form the sp name
					spName.AppendFormat( "[{0}]{1}" , DataDefinitionsBase.Message, " = @Message," );
				}
                
				if( headline.LoadSpan.Details.State == LoadSpanState.Dirty )
				{
					//	add the column info to the parameters collection
					DataAccessService.AddParameter( "@Details", DataDefinitionsBase.DetailsColumn, headline.Details );

					//	append the column database name and paramter name together to form the sp name
					spName.AppendFormat( "[{0}]{1}" , DataDefinitionsBase.Details, " = @Details," );
				}
                
				if( headline.LoadSpan.ExpirationDate.State == LoadSpanState.Dirty )
				{
					//	add the column info to the parameters collection
					if( headline.ExpirationDate == DateTime.MinValue ) 
					{
						DataAccessService.AddParameter( "@ExpirationDate", DataDefinitionsBase.ExpirationDateColumn, DBNull.Value );
					}
					else
					{
						DataAccessService.AddParameter( "@ExpirationDate", DataDefinitionsBase.ExpirationDateColumn, headline.ExpirationDate );
                    }

					//	append the column database name and paramter name together to form the sp name
					spName.AppendFormat( "[{0}]{1}" , DataDefinitionsBase.ExpirationDate, " = @ExpirationDate," );
				}
                
				if( headline.LoadSpan.Audience.State == LoadSpanState.Dirty )
				{
					//	add the column info to the parameters collection
					DataAccessService.AddParameter( "@Audience", DataDefinitionsBase.AudienceColumn, (short)headline.Audience );

					//	append the column database name and paramter name together to form the sp name
					spName.AppendFormat( "[{0}]{1}" , DataDefinitionsBase.Audience, " = @Audience," );
				}
				
				spName.Remove( spName.Length - 1, 1 );

				spName.Append( " WHERE ID = @identifier" );
				DataAccessService.AddParameter( "@identifier", DataDefinitionsBase.IdentifierColumn, headline.Identifier );

				DataAccessService.Execute( CommandType.Text, spName.ToString() );
			}
			catch(SqlException ex)
			{
				if ( reTryOnSqlException && ex.Number == 1205 )
                {
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					Update(headline, false);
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

		/// <summary>
		/// Populates a <see cref="Fenvolia.cSupport.Entities.Generated.HeadlineBase"/> object from the database.
		/// </summary>
		/// <param name="headline">The <see cref="Fenvolia.cSupport.Entities.Generated.HeadlineBase"/> object or sub class.</param>
		protected Headline Load( Fenvolia.cSupport.Entities.Generated.HeadlineBase headline )
		{
			ValidateEntity( headline, "headline" );
			
			//	build the EntityQuery
			EntityQuery query = new EntityQuery( );

			query.CustomWhereCondition = String.Format( "{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier );
			
			try
			{
				DataAccessService.AddParameter( "@identifier", DataDefinitionsBase.IdentifierColumn, headline.Identifier  );
			
				return this.Load( headline, query );
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Populates a <see cref="Fenvolia.cSupport.Entities.Generated.HeadlineBase"/> object from the database.
		/// </summary>
		/// <param name="headline">The <see cref="Fenvolia.cSupport.Entities.Generated.HeadlineBase"/> object or sub class.</param>
		protected Headline Load( Fenvolia.cSupport.Entities.Generated.HeadlineBase headline, EntityQuery entityQuery )
        {
            return Load(headline, entityQuery, true);


		}

        private Headline Load(Fenvolia.cSupport.Entities.Generated.HeadlineBase headline, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateEntity(headline, "headline");

            IDataReader reader = null;
            try
            {
                reader = this.GetReader(headline.LoadSpan, entityQuery);

                if (reader != null && reader.Read() == true)
                {
                    return this.LoadFromReader((Headline)headline, reader);
                }
                else
                {
                    EntryNotFoundException exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");
                    exception.AdditionalInformation.Add("Identifier", headline.Identifier.ToString());
                    throw exception;
                }
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
                    if (reader != null)
                    {
                        reader.Close();
                    }
                    return this.Load(headline, entityQuery, false);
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
		/// Returns the <see cref="Headline"/> object with the specified identifier, using an <see cref="EntityQuery"/>.
		/// </summary>
		protected Headline Load( HeadlineLoadSpan loadSpan, EntityQuery entityQuery )
		{
            return Load(loadSpan, entityQuery, true);

		}

        private Headline Load(HeadlineLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            try
            {
                reader = this.GetReader(loadSpan, entityQuery);
                if (reader != null && reader.Read() == true)
                {
                    return this.LoadFromReader(
                            new Headline(DataAccessHelper.GetValueFromReader(reader
                                                        , DataDefinitionsBase.Identifier
                                                        , 0)
                                , loadSpan),
                            reader);
                }

                return null;
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
                    if (reader != null)
                    {
                        reader.Close();
                    }
                    return this.Load(loadSpan, entityQuery, false);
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
		/// Returns a populated Collection of <see cref="Headline"/> objects that match the search criteria.
		/// </summary>
		/// <param name="loadSpan">A <see cref="HeadlineLoadSpan"/> that specifies the data to be loaded.</param>
		/// <param name="entityQuery">The EntityQuery to be executed.</param>
		/// <returns>Returns a populated Collection of <see cref="Headline"/> objects.</returns>
		protected virtual HeadlineCollection LoadCollection( HeadlineLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if( entityQuery == null )
			{
				return this.LoadCollection( loadSpan, entityQuery, 30 );
			}
			else
			{
				return this.LoadCollection( loadSpan, entityQuery, entityQuery.SqlTimeout );
			}
		}

		protected virtual HeadlineCollection LoadCollection( HeadlineLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }

        private HeadlineCollection LoadCollection(HeadlineLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            HeadlineCollection collection = new HeadlineCollection();

            try
            {
                reader = this.GetReader(loadSpan, entityQuery, commandTimeout);
                if (reader != null && reader.Read() == true)
                {
                    collection.IsLoading = true;
                    Headline headline = null;
                    do
                    {
                        headline = new Headline(DataAccessHelper.GetValueFromReader(reader
                                                                , DataDefinitionsBase.Identifier
                                                                , 0)
                                            , loadSpan);
                        collection.Add(this.LoadFromReader(headline, reader));
                    }
                    while (reader.Read() == true);
                    collection.IsLoading = false;
                }

                return collection;
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
                    if (reader != null)
                    {
                        reader.Close();
                    }
                    return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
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
		/// Returns the number of records in a table that match the search criteria found within the <see cref="EntityQuery"/>
		/// </summary>
		internal int GetCollectionCount( EntityQuery entityQuery )
		{
			if( entityQuery == null )
			{
				return GetCollectionCount( entityQuery, 30 );
			}
			else
			{
				return GetCollectionCount( entityQuery, entityQuery.SqlTimeout );
			}
		}

		/// <summary>
		/// Returns the number of records in a table that match the search criteria found within the <see cref="EntityQuery"/>
		/// </summary>
		internal int GetCollectionCount( EntityQuery entityQuery, int commandTimeout )
        {
            return GetCollectionCount(entityQuery, commandTimeout, true);
        }

        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        { 
        
			StringBuilder sqlStatement = new StringBuilder();
			sqlStatement.AppendFormat( "SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier );
			
			if( entityQuery != null )
			{
				sqlStatement.Append( entityQuery.GetJoinStatement( null ) );
				sqlStatement.Append( entityQuery.GetResolvedWhereClause( new EntityQuery.ResolvePropertyNameDelegate( DataDefinitionsBase.ResolvePropertyName) ) );
			}
			

            try
            {
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, sqlStatement.ToString(), commandTimeout);
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
                    return GetCollectionCount(entityQuery, commandTimeout, false);
                }
                else
                {
                    throw;
                }
            }
        }

		/// <summary>
		/// Returns an <see cref="IDataReader"/> using the specified <see cref="EntityQuery"/> object.
		/// </summary>
		/// <param name="loadSpan">A <see cref="HeadlineLoadSpan"/> that specifies the data to be loaded.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> object.</param>
		protected IDataReader GetReader(HeadlineLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.GetReader( loadSpan, entityQuery, 30 );
		}

		/// <summary>
		/// Returns an <see cref="IDataReader"/> using the specified <see cref="EntityQuery"/> object.
		/// </summary>
		/// <param name="loadSpan">A <see cref="HeadlineLoadSpan"/> that specifies the data to be loaded.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> object.</param>
		/// <param name="commandTimeout">The length of time (in seconds) to wait for the command to execute.</param>
		protected IDataReader GetReader( HeadlineLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout )
		{
			ValidateLoadSpan( loadSpan, "loadSpan" );
			
			IDataReader reader = null;
			string sqlStatement = this.GetSelectStatement( loadSpan, entityQuery );
			
		    DataAccessService.Execute(CommandType.Text, sqlStatement, out reader, commandTimeout);
			
			return reader;
		}
		
		/// <summary>
		/// Loads an entity's member variables from an IDataReader.
		/// </summary>
		/// <remarks>
		/// This method does not call Read() on the supplied <see cref="SqlDataReader"/> - it is assumed that it has 
		/// already been called and the load operation should occur on the current record.
		/// </remarks>
		/// <param name="headline">The <see cref="Headline"/> object that is to be loaded.</param>
		/// <param name="reader">An <see cref="SqlDataReader"/> that is reading in the correct position.</param>
		protected Headline LoadFromReader( Headline headline, IDataReader reader )
		{
			ValidateEntity( headline, "headline" );

			if( headline.LoadSpan.LoadProperties == true )
			{
				headline.SetLoadingStatus( true );
			
				//	ignore the load span for the primary key since it is already set
			
				if( headline.LoadSpan.Message.Load == true && headline.LoadSpan.Message.State != LoadSpanState.Dirty )
				{
					headline.Message = DataAccessHelper.GetValueFromReader( reader, DataDefinitionsBase.Message, string.Empty );
				}

				if( headline.LoadSpan.Details.Load == true && headline.LoadSpan.Details.State != LoadSpanState.Dirty )
				{
					headline.Details = DataAccessHelper.GetValueFromReader( reader, DataDefinitionsBase.Details, string.Empty );
				}

				if( headline.LoadSpan.ExpirationDate.Load == true && headline.LoadSpan.ExpirationDate.State != LoadSpanState.Dirty )
				{
					headline.ExpirationDate = DataAccessHelper.GetValueFromReader( reader, DataDefinitionsBase.ExpirationDate, DateTime.MinValue );
				}

				if( headline.LoadSpan.Audience.Load == true && headline.LoadSpan.Audience.State != LoadSpanState.Dirty )
				{
					headline.Audience = (HeadlineAudience)(short)DataAccessHelper.GetValueFromReader( reader, DataDefinitionsBase.Audience, -1 );
				}

				headline.SetLoadingStatus( false );
			}

			return headline;
		}
		
		/// <summary>
		/// Builds a sql string that is used to return data from the database.
		/// </summary>
		/// <param name="loadSpan">A <see cref="HeadlineLoadSpan"/> that specifies the data to be loaded.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> object used to filter the search.</param>
		/// <returns>Returns a sql query as a string.</returns>
		protected string GetSelectStatement( HeadlineLoadSpan loadSpan, EntityQuery entityQuery )
		{		
			ValidateLoadSpan( loadSpan, "loadSpan" );

			StringBuilder sqlStatement = new StringBuilder( "SELECT " );
			
			//	write out the column names to be selected
			string columns = this.GetColumnsToSelect( loadSpan );
			sqlStatement.Append( columns );

			//	append the RowNumber function to the sproc if needed
			if( entityQuery != null && entityQuery.EnablePaging == true )
			{
				sqlStatement.Append( ", ROW_NUMBER() OVER(ORDER BY " );

				if( string.IsNullOrEmpty( entityQuery.SortExpression ) )
				{
					sqlStatement.Append( string.Format( "{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier ) );
				}
				else
				{
					sqlStatement.Append( entityQuery.GetResolvedSortExpression( new EntityQuery.ResolvePropertyNameDelegate( DataDefinitionsBase.ResolvePropertyName ) ) );
				}

				sqlStatement.Append( ") as RowNum" );
			}

			sqlStatement.AppendFormat( " FROM {0} " , DataDefinitionsBase.Table );
			
			if( entityQuery != null )
			{
				sqlStatement.Append( entityQuery.GetJoinStatement( null ) );
				sqlStatement.Append( entityQuery.GetResolvedWhereClause( new EntityQuery.ResolvePropertyNameDelegate( DataDefinitionsBase.ResolvePropertyName ) ) );
			}
			
			//	append the Order By information
			if( entityQuery != null && string.IsNullOrEmpty( entityQuery.SortExpression ) == false && entityQuery.EnablePaging == false )
			{
				sqlStatement.AppendFormat( " ORDER BY {0}", entityQuery.GetResolvedSortExpression( new EntityQuery.ResolvePropertyNameDelegate( DataDefinitionsBase.ResolvePropertyName ) ) );
			}
						
			//	add sql statement to handle paging
			if( entityQuery != null && entityQuery.EnablePaging == true)
			{
				sqlStatement.Insert( 0, string.Format( "SELECT {0} FROM (", columns ) );
				sqlStatement.AppendFormat( ") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum",
														DataDefinitionsBase.Table,
														(entityQuery.StartRowIndex + 1).ToString(),
														(entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString() );
			}
			
			return sqlStatement.ToString( );
		}

		/// <summary>
		/// Builds a sql string that is used to return data from the database.
		/// </summary>
		/// <param name="loadSpan">A <see cref="HeadlineLoadSpan"/> that specifies the data to be loaded.</param>
		/// <returns>Returns a sql column string.</returns>
		protected string GetColumnsToSelect( HeadlineLoadSpan loadSpan )
		{
			StringBuilder columns = new StringBuilder( );

			columns.AppendFormat( "{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier );

			if( loadSpan.Message.Load == true && loadSpan.Message.State != LoadSpanState.Dirty )
			{
				columns.AppendFormat( ", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Message );
			}

			if( loadSpan.Details.Load == true && loadSpan.Details.State != LoadSpanState.Dirty )
			{
				columns.AppendFormat( ", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Details );
			}

			if( loadSpan.ExpirationDate.Load == true && loadSpan.ExpirationDate.State != LoadSpanState.Dirty )
			{
				columns.AppendFormat( ", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ExpirationDate );
			}

			if( loadSpan.Audience.Load == true && loadSpan.Audience.State != LoadSpanState.Dirty )
			{
				columns.AppendFormat( ", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Audience );
			}
			
			return columns.ToString();
		}

		internal virtual Fenvolia.cSupport.Entities.Headline GetDuplicateEntity( Fenvolia.cSupport.Entities.Headline headline, HeadlineLoadSpan loadSpan )
		{
			ValidateEntity( headline, "headline", false );
			ValidateLoadSpan( loadSpan, "loadSpan" );

			IDataReader reader = null;
            StringBuilder customWhereCondition = new StringBuilder();

            customWhereCondition.Append(DataDefinitionsBase.Identifier);
            customWhereCondition.Append(" != @identifier ");

			try
			{
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, headline.Identifier);
				DataAccessService.AddParameter( "@Message", DataDefinitionsBase.MessageColumn, headline.Message  );
                
                customWhereCondition.Append( " AND LOWER(" );
				customWhereCondition.AppendFormat( "[{0}]", DataDefinitionsBase.Message );
				customWhereCondition.Append( ") = LOWER(@Message)" );
                
				EntityQuery query = new EntityQuery();
				query.CustomWhereCondition = customWhereCondition.ToString();

				reader = this.GetReader( loadSpan, query );

				if( reader != null && reader.Read() == true )
				{
					Fenvolia.cSupport.Entities.Headline entity 
						= new Fenvolia.cSupport.Entities.Headline(DataAccessHelper.GetValueFromReader( reader
																, DataDefinitionsBase.Identifier
																, 0 )
							, loadSpan);

					return this.LoadFromReader( entity, reader );
				}

				return null;
			}
			finally
			{
				DataAccessService.ClearParameters();

				if( reader != null )
				{
					reader.Close();
				}
			}
		}
        #endregion Operations

		#region Data Definitions
		internal class DataDefinitionsBase
		{
			// Constants defining the table name..
			public const string Table = "HEADLINES";
		
			// Constants defining column names.
			public const string Identifier = "ID";
			public const string Message = "HEADLINE";
			public const string Details = "DETAILS";
			public const string ExpirationDate = "DT_EXPIRE";
			public const string Audience = "AUDIENCE";

			//	Readonly references to the database columns
			public static readonly ColumnInfo IdentifierColumn								= new ColumnInfo( Identifier, ParameterType.Int );
			public static readonly ColumnInfo MessageColumn									= new ColumnInfo( Message, ParameterType.VarChar, 125 );
			public static readonly ColumnInfo DetailsColumn									= new ColumnInfo( Details, ParameterType.Text );
			public static readonly ColumnInfo ExpirationDateColumn							= new ColumnInfo( ExpirationDate, ParameterType.SmallDateTime, 4 );
			public static readonly ColumnInfo AudienceColumn								= new ColumnInfo( Audience, ParameterType.TinyInt );
		    
			public static string ResolvePropertyName( string valueContainingPropertyName, string tableAlias )
			{
				if( string.IsNullOrEmpty( tableAlias ) )
				{
					tableAlias = Table;
				}

				string tablePrefix = tableAlias + ".";
		        
				//	take a look at the first word in the string
				if( valueContainingPropertyName.Equals( "Identifier" ) 
					|| valueContainingPropertyName.StartsWith( "Identifier ") )
				{
					return valueContainingPropertyName.Replace( "Identifier", tablePrefix + Identifier );
				}

				if( valueContainingPropertyName.Equals( "Message" ) 
					|| valueContainingPropertyName.StartsWith( "Message ") )
				{
					return valueContainingPropertyName.Replace( "Message", tablePrefix + Message );
				}

				if( valueContainingPropertyName.Equals( "Details" ) 
					|| valueContainingPropertyName.StartsWith( "Details ") )
				{
					return valueContainingPropertyName.Replace( "Details", tablePrefix + Details );
				}

				if( valueContainingPropertyName.Equals( "ExpirationDate" ) 
					|| valueContainingPropertyName.StartsWith( "ExpirationDate ") )
				{
					return valueContainingPropertyName.Replace( "ExpirationDate", tablePrefix + ExpirationDate );
				}

				if( valueContainingPropertyName.Equals( "Audience" ) 
					|| valueContainingPropertyName.StartsWith( "Audience ") )
				{
					return valueContainingPropertyName.Replace( "Audience", tablePrefix + Audience );
				}
		        
				throw new NotSupportedException( string.Format( "A supported property name was not found in \"{0}\".", valueContainingPropertyName ) );
			}
		}
		#endregion
	}
}
