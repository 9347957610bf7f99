using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;


namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// This class is the base class for any <see cref="QueryChartProvider"/> implementation.
	/// It exposes virtual methods for all of the base functionality like Insert( QueryChart ), Update( QueryChart ),
	/// Get( Identifier ), LoadCollection( ..), GetCollectionCount( ..) and other.
	/// None of the methods exposed in this class checks the <see cref="SecurityPrincipal.CurrentPrincipal"/> permissions to allow an element to be retrieved or saved.
	/// </summary>
	internal abstract class QueryChartProviderBase : ProviderBase
	{
		#region GET FUNCTIONALITY

		/// <summary>
		/// Gets the entity with the supplied primary key information.
		/// </summary>
		/// /// <param name="identifier">The entities identifier.</param>
		/// <param name="loadSpan">The load span to use.</param>
		internal virtual QueryChart Get( int identifier, QueryChartLoadSpan loadSpan )
		{
			ValidateIdentifier( identifier );
			ValidateLoadSpan( loadSpan, "loadSpan" );
			
			QueryChart queryChart = new QueryChart( identifier, loadSpan );

			return Load( queryChart );
		}

		/// <summary>
		/// Fills the supplied <see cref="QueryChart"/> with data.
		/// to return the element.
		/// </summary>
		/// <param name="queryChart">The entity to fill.</param>
		internal virtual void Fill( QueryChartBase queryChart )
		{
			Load( queryChart );
		}
		#endregion

		#region SAVE FUNCTIONALITY

		/// <summary>
		/// Executes an	INSERT INTO SQL-Statement with the supplied <see cref="QueryChart"/> instance.
		/// An <see cref="SqlException"/> with number 1205 will be retried one more time. Any other exception will be thrown normally.
		/// If the SqlStatement was successful the supplied instance is updated with the value form the database.
		/// The correctness of the supplied values will not be checked within this method, nor will the instance be validated.
		/// </summary>
		/// <param name="queryChart">The instance with the values to save.</param>
		internal virtual void Insert( QueryChart queryChart )
		{
			Insert( queryChart, true );
		}

		/// <summary>
		/// Executes an	INSERT INTO SQL-Statement with the supplied <see cref="QueryChart"/> instance.
		/// An <see cref="SqlException"/> with number 1205 will be retried one more time if <paramref name="reTryOnSqlException"/> is true.
		/// Any other exception will be thrown normally.
		/// If the SqlStatement was successful the supplied instance is updated with the value form the database.
		/// The correctness of the supplied values will not be checked within this method, nor will the instance be validated.
		/// </summary>
		/// <param name="queryChart">The instance with the values to save.</param>
		/// <param name="reTryOnSqlException">If set to <c>true</c> a <see cref="SqlException"/> 
		/// with number 1205 will be retried one more time. Any other exception will be thrown normally.
		/// If <c>false</c> any exception will be thrown normally.</param>
		private void Insert( QueryChart queryChart, bool reTryOnSqlException )
		{
			ValidateEntity( queryChart, "queryChart", false);
			ValidateLoadSpan( queryChart.LoadSpan, "queryChart.LoadSpan" );
			int identifier = 0;

			try
			{
				// DataAccess Stuff
				StringBuilder sqlStatement = new StringBuilder( "INSERT INTO " + DataDefinitionsBase.Table );

				// whether we build the "default values" sql query, depends on weather the supplied load spans IsDirty flag is set.
				if( queryChart.LoadSpan.IsDirty )
				{
					sqlStatement.Append( " (" );
					StringBuilder valueStatement = new StringBuilder( " VALUES (" );

					#region Load Span Expressions

					if( queryChart.LoadSpan.CountColumn.State == LoadSpanState.Dirty )
					{
						if( queryChart.CountColumn == null )
						{
							DataAccessService.AddParameter( "@CountColumn", DataDefinitionsBase.CountColumnColumn, DBNull.Value );
						}
						else
						{
							DataAccessService.AddParameter( "@CountColumn", DataDefinitionsBase.CountColumnColumn, queryChart.CountColumn );
						}
					
						sqlStatement.AppendFormat( "[{0}],", DataDefinitionsBase.CountColumn );
						valueStatement.Append( "@CountColumn,");
					}

					if( queryChart.LoadSpan.GaugeColumn.State == LoadSpanState.Dirty )
					{
						if( queryChart.GaugeColumn == null )
						{
							DataAccessService.AddParameter( "@GaugeColumn", DataDefinitionsBase.GaugeColumnColumn, DBNull.Value );
						}
						else
						{
							DataAccessService.AddParameter( "@GaugeColumn", DataDefinitionsBase.GaugeColumnColumn, queryChart.GaugeColumn );
						}
					
						sqlStatement.AppendFormat( "[{0}],", DataDefinitionsBase.GaugeColumn );
						valueStatement.Append( "@GaugeColumn,");
					}

					if( queryChart.LoadSpan.MeFilterColumn.State == LoadSpanState.Dirty )
					{
						if( queryChart.MeFilterColumn == null )
						{
							DataAccessService.AddParameter( "@MeFilterColumn", DataDefinitionsBase.MeFilterColumnColumn, DBNull.Value );
						}
						else
						{
							DataAccessService.AddParameter( "@MeFilterColumn", DataDefinitionsBase.MeFilterColumnColumn, queryChart.MeFilterColumn );
						}
					
						sqlStatement.AppendFormat( "[{0}],", DataDefinitionsBase.MeFilterColumn );
						valueStatement.Append( "@MeFilterColumn,");
					}

					if( queryChart.LoadSpan.OrderByColumn.State == LoadSpanState.Dirty )
					{
						if( queryChart.OrderByColumn == null )
						{
							DataAccessService.AddParameter( "@OrderByColumn", DataDefinitionsBase.OrderByColumnColumn, DBNull.Value );
						}
						else
						{
							DataAccessService.AddParameter( "@OrderByColumn", DataDefinitionsBase.OrderByColumnColumn, queryChart.OrderByColumn );
						}
					
						sqlStatement.AppendFormat( "[{0}],", DataDefinitionsBase.OrderByColumn );
						valueStatement.Append( "@OrderByColumn,");
					}

					if( queryChart.LoadSpan.Title.State == LoadSpanState.Dirty )
					{
						if( queryChart.Title == null )
						{
							DataAccessService.AddParameter( "@Title", DataDefinitionsBase.TitleColumn, DBNull.Value );
						}
						else
						{
							DataAccessService.AddParameter( "@Title", DataDefinitionsBase.TitleColumn, queryChart.Title );
						}
					
						sqlStatement.AppendFormat( "[{0}],", DataDefinitionsBase.Title );
						valueStatement.Append( "@Title,");
					}

					if( queryChart.LoadSpan.Top.State == LoadSpanState.Dirty )
					{
						DataAccessService.AddParameter( "@Top", DataDefinitionsBase.TopColumn, queryChart.Top );
					
						sqlStatement.AppendFormat( "[{0}],", DataDefinitionsBase.Top );
						valueStatement.Append( "@Top,");
					}

					if( queryChart.LoadSpan.Take.State == LoadSpanState.Dirty )
					{
						DataAccessService.AddParameter( "@Take", DataDefinitionsBase.TakeColumn, queryChart.Take );
					
						sqlStatement.AppendFormat( "[{0}],", DataDefinitionsBase.Take );
						valueStatement.Append( "@Take,");
					}

					if( queryChart.LoadSpan.MaxGaugeValue.State == LoadSpanState.Dirty )
					{
						DataAccessService.AddParameter( "@MaxGaugeValue", DataDefinitionsBase.MaxGaugeValueColumn, queryChart.MaxGaugeValue );
					
						sqlStatement.AppendFormat( "[{0}],", DataDefinitionsBase.MaxGaugeValue );
						valueStatement.Append( "@MaxGaugeValue,");
					}

					if( queryChart.LoadSpan.ChartType.State == LoadSpanState.Dirty )
					{
						DataAccessService.AddParameter( "@ChartType", DataDefinitionsBase.ChartTypeColumn, queryChart.ChartType );
					
						sqlStatement.AppendFormat( "[{0}],", DataDefinitionsBase.ChartType );
						valueStatement.Append( "@ChartType,");
					}

					if( queryChart.LoadSpan.IsChart.State == LoadSpanState.Dirty )
					{
						DataAccessService.AddParameter( "@IsChart", DataDefinitionsBase.IsChartColumn, queryChart.IsChart );
					
						sqlStatement.AppendFormat( "[{0}],", DataDefinitionsBase.IsChart );
						valueStatement.Append( "@IsChart,");
					}

					if( queryChart.LoadSpan.TeamChart.State == LoadSpanState.Dirty )
					{
						DataAccessService.AddParameter( "@TeamChart", DataDefinitionsBase.TeamChartColumn, queryChart.TeamChart );
					
						sqlStatement.AppendFormat( "[{0}],", DataDefinitionsBase.TeamChart );
						valueStatement.Append( "@TeamChart,");
					}

					if( queryChart.LoadSpan.GaugeColor.State == LoadSpanState.Dirty )
					{
						if( queryChart.GaugeColor == null )
						{
							DataAccessService.AddParameter( "@GaugeColor", DataDefinitionsBase.GaugeColorColumn, DBNull.Value );
						}
						else
						{
							DataAccessService.AddParameter( "@GaugeColor", DataDefinitionsBase.GaugeColorColumn, queryChart.GaugeColor );
						}
					
						sqlStatement.AppendFormat( "[{0}],", DataDefinitionsBase.GaugeColor );
						valueStatement.Append( "@GaugeColor,");
					}

					if( queryChart.LoadSpan.IsTotalGauge.State == LoadSpanState.Dirty )
					{
						DataAccessService.AddParameter( "@IsTotalGauge", DataDefinitionsBase.IsTotalGaugeColumn, queryChart.IsTotalGauge );
					
						sqlStatement.AppendFormat( "[{0}],", DataDefinitionsBase.IsTotalGauge );
						valueStatement.Append( "@IsTotalGauge,");
					}

					if( queryChart.LoadSpan.Module.State == LoadSpanState.Dirty )
					{
						DataAccessService.AddParameter( "@Module", DataDefinitionsBase.ModuleColumn, ( int )queryChart.Module );
					
						sqlStatement.AppendFormat( "[{0}],", DataDefinitionsBase.Module );
						valueStatement.Append( "@Module,");
					}

					if( queryChart.LoadSpan.DatePart.State == LoadSpanState.Dirty )
					{
						DataAccessService.AddParameter( "@DatePart", DataDefinitionsBase.DatePartColumn, ( int )queryChart.DatePart );
					
						sqlStatement.AppendFormat( "[{0}],", DataDefinitionsBase.DatePart );
						valueStatement.Append( "@DatePart,");
					}

					if( queryChart.LoadSpan.GaugeType.State == LoadSpanState.Dirty )
					{
						DataAccessService.AddParameter( "@GaugeType", DataDefinitionsBase.GaugeTypeColumn, ( int )queryChart.GaugeType );
					
						sqlStatement.AppendFormat( "[{0}],", DataDefinitionsBase.GaugeType );
						valueStatement.Append( "@GaugeType,");
					}

					if( queryChart.LoadSpan.SortDirection.State == LoadSpanState.Dirty )
					{
						DataAccessService.AddParameter( "@SortDirection", DataDefinitionsBase.SortDirectionColumn, ( int )queryChart.SortDirection );
					
						sqlStatement.AppendFormat( "[{0}],", DataDefinitionsBase.SortDirection );
						valueStatement.Append( "@SortDirection,");
					}

					if( queryChart.LoadSpan.Query.State == LoadSpanState.Dirty )
					{
						if( queryChart.Query == null || queryChart.Query.IsNew )
						{
							DataAccessService.AddParameter( "@QueryIdentifier", DataDefinitionsBase.QueryIdentifierColumn, DBNull.Value );
						}
						else
						{
							DataAccessService.AddParameter( "@QueryIdentifier", DataDefinitionsBase.QueryIdentifierColumn, queryChart.Query.Identifier );
						}
					
						sqlStatement.AppendFormat( "[{0}],", DataDefinitionsBase.QueryIdentifier );
						valueStatement.Append( "@QueryIdentifier,");
					}

					if( queryChart.LoadSpan.Author.State == LoadSpanState.Dirty )
					{
						if( queryChart.Author == null || queryChart.Author.IsNew )
						{
							DataAccessService.AddParameter( "@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, DBNull.Value );
						}
						else
						{
							DataAccessService.AddParameter( "@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, queryChart.Author.Identifier );
						}
					
						sqlStatement.AppendFormat( "[{0}],", DataDefinitionsBase.AuthorIdentifier );
						valueStatement.Append( "@AuthorIdentifier,");
					}

	
					#endregion

					// trim off the trailing comma
					sqlStatement.Remove( sqlStatement.Length - 1, 1 );
					valueStatement.Remove( valueStatement.Length - 1, 1 );

					valueStatement.Append( ")" );
					sqlStatement.Append( ")" );
					sqlStatement.Append( valueStatement.ToString() );
				}
				else
				{
					sqlStatement.Append( " DEFAULT VALUES" );
				}

				DataAccessService.AddParameter( "@identifier", ParameterDirection.Output, ParameterType.Int32, 4 );
				sqlStatement.Append( " SET @identifier = SCOPE_IDENTITY()");
				DataAccessService.Execute( CommandType.Text, sqlStatement.ToString() );
				DataAccessService.GetParameterValue( "@identifier", out identifier );
			}
			catch( SqlException sqlEx )
			{
				if( reTryOnSqlException && sqlEx.Number == 1205 )
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time"
							+ ".{0}{1}", Environment.NewLine,
						ExceptionManager.BuildMessage(sqlEx)),
						LogEntryLevel.Debug);
					
					DataAccessService.ClearParameters();
					Insert( queryChart, false );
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

			queryChart.SetIdentifier( identifier );
		}

		/// <summary>
		/// Executes an	UPDATE SQL-Statement with the supplied <see cref="QueryChart"/> instance.
		/// An <see cref="SqlException"/> with number 1205 will be retried one more time. Any other exception will be thrown normally.
		/// The correctness of the supplied values will not be checked within this method, nor will the instance be validated.
		/// </summary>
		/// <param name="queryChart">The instance with the values to slave</param>
		internal virtual void Update( QueryChart queryChart )
		{
			Update( queryChart, true );
		}

		/// <summary>
		/// Executes an	UPDATE SQL-Statement with the supplied <see cref="QueryChart"/> instance.
		/// An <see cref="SqlException"/> with number 1205 will be retried one more time if <paramref name="reTryOnSqlException"/> is true.
		/// Any other exception will be thrown normally.
		/// If <paramref name="reTryOnSqlException"/> is false, any <see cref="SqlException"/> will be thrown normaly.
		/// The correctness of the supplied values will not be checked within this method, nor will the instance be validated.
		/// </summary>
		/// <param name="queryChart">The entity to update.</param>
		/// <param name="reTryOnSqlException">If set to <c>true</c> a <see cref="SqlException"/> with number 1205 will be retried one more time
		/// Any other exception will be thrown normally. If <c>false</c> any exception will be thrown normally.</param>
		private void Update( QueryChart queryChart, bool reTryOnSqlException )
		{
			ValidateEntity( queryChart, "queryChart" );
			ValidateLoadSpan( queryChart.LoadSpan, "queryChart.LoadSpan" );

			// only update the database information if any of the properties handled by this provider have been changed.
			if( ! queryChart.LoadSpan.IsBaseDirty )
				return;

			StringBuilder sqlStatement = new StringBuilder( "UPDATE QUERY_CHARTS SET " );

			try
			{
				#region Load Span Expressions

				if( queryChart.LoadSpan.CountColumn.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter( "@CountColumn", DataDefinitionsBase.CountColumnColumn, queryChart.CountColumn );
					sqlStatement.AppendFormat( "[{0}]{1}", DataDefinitionsBase.CountColumn, " = @CountColumn," );
				}
				if( queryChart.LoadSpan.GaugeColumn.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter( "@GaugeColumn", DataDefinitionsBase.GaugeColumnColumn, queryChart.GaugeColumn );
					sqlStatement.AppendFormat( "[{0}]{1}", DataDefinitionsBase.GaugeColumn, " = @GaugeColumn," );
				}
				if( queryChart.LoadSpan.MeFilterColumn.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter( "@MeFilterColumn", DataDefinitionsBase.MeFilterColumnColumn, queryChart.MeFilterColumn );
					sqlStatement.AppendFormat( "[{0}]{1}", DataDefinitionsBase.MeFilterColumn, " = @MeFilterColumn," );
				}
				if( queryChart.LoadSpan.OrderByColumn.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter( "@OrderByColumn", DataDefinitionsBase.OrderByColumnColumn, queryChart.OrderByColumn );
					sqlStatement.AppendFormat( "[{0}]{1}", DataDefinitionsBase.OrderByColumn, " = @OrderByColumn," );
				}
				if( queryChart.LoadSpan.Title.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter( "@Title", DataDefinitionsBase.TitleColumn, queryChart.Title );
					sqlStatement.AppendFormat( "[{0}]{1}", DataDefinitionsBase.Title, " = @Title," );
				}
				if( queryChart.LoadSpan.Top.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter( "@Top", DataDefinitionsBase.TopColumn, queryChart.Top );
					sqlStatement.AppendFormat( "[{0}]{1}", DataDefinitionsBase.Top, " = @Top," );
				}
				if( queryChart.LoadSpan.Take.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter( "@Take", DataDefinitionsBase.TakeColumn, queryChart.Take );
					sqlStatement.AppendFormat( "[{0}]{1}", DataDefinitionsBase.Take, " = @Take," );
				}
				if( queryChart.LoadSpan.MaxGaugeValue.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter( "@MaxGaugeValue", DataDefinitionsBase.MaxGaugeValueColumn, queryChart.MaxGaugeValue );
					sqlStatement.AppendFormat( "[{0}]{1}", DataDefinitionsBase.MaxGaugeValue, " = @MaxGaugeValue," );
				}
				if( queryChart.LoadSpan.ChartType.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter( "@ChartType", DataDefinitionsBase.ChartTypeColumn, queryChart.ChartType );
					sqlStatement.AppendFormat( "[{0}]{1}", DataDefinitionsBase.ChartType, " = @ChartType," );
				}
				if( queryChart.LoadSpan.IsChart.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter( "@IsChart", DataDefinitionsBase.IsChartColumn, queryChart.IsChart );
					sqlStatement.AppendFormat( "[{0}]{1}", DataDefinitionsBase.IsChart, " = @IsChart," );
				}
				if( queryChart.LoadSpan.TeamChart.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter( "@TeamChart", DataDefinitionsBase.TeamChartColumn, queryChart.TeamChart );
					sqlStatement.AppendFormat( "[{0}]{1}", DataDefinitionsBase.TeamChart, " = @TeamChart," );
				}
				if( queryChart.LoadSpan.GaugeColor.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter( "@GaugeColor", DataDefinitionsBase.GaugeColorColumn, queryChart.GaugeColor );
					sqlStatement.AppendFormat( "[{0}]{1}", DataDefinitionsBase.GaugeColor, " = @GaugeColor," );
				}
				if( queryChart.LoadSpan.IsTotalGauge.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter( "@IsTotalGauge", DataDefinitionsBase.IsTotalGaugeColumn, queryChart.IsTotalGauge );
					sqlStatement.AppendFormat( "[{0}]{1}", DataDefinitionsBase.IsTotalGauge, " = @IsTotalGauge," );
				}
				if( queryChart.LoadSpan.Module.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter( "@Module", DataDefinitionsBase.ModuleColumn, ( int )queryChart.Module );
					sqlStatement.AppendFormat( "[{0}]{1}", DataDefinitionsBase.Module, " = @Module," );
				}
				if( queryChart.LoadSpan.DatePart.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter( "@DatePart", DataDefinitionsBase.DatePartColumn, ( int )queryChart.DatePart );
					sqlStatement.AppendFormat( "[{0}]{1}", DataDefinitionsBase.DatePart, " = @DatePart," );
				}
				if( queryChart.LoadSpan.GaugeType.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter( "@GaugeType", DataDefinitionsBase.GaugeTypeColumn, ( int )queryChart.GaugeType );
					sqlStatement.AppendFormat( "[{0}]{1}", DataDefinitionsBase.GaugeType, " = @GaugeType," );
				}
				if( queryChart.LoadSpan.SortDirection.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter( "@SortDirection", DataDefinitionsBase.SortDirectionColumn, ( int )queryChart.SortDirection );
					sqlStatement.AppendFormat( "[{0}]{1}", DataDefinitionsBase.SortDirection, " = @SortDirection," );
				}
				if( queryChart.LoadSpan.Query.State == LoadSpanState.Dirty )
				{
					if( queryChart.Query.IsNew )
					{
						DataAccessService.AddParameter( "@QueryIdentifier", DataDefinitionsBase.QueryIdentifierColumn, DBNull.Value );
					}
					else
					{
						DataAccessService.AddParameter( "@QueryIdentifier", DataDefinitionsBase.QueryIdentifierColumn, queryChart.Query.Identifier );
					}
					sqlStatement.AppendFormat( "[{0}]{1}", DataDefinitionsBase.QueryIdentifier, " = @QueryIdentifier," );
				}
				if( queryChart.LoadSpan.Author.State == LoadSpanState.Dirty )
				{
					if( queryChart.Author.IsNew )
					{
						DataAccessService.AddParameter( "@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, DBNull.Value );
					}
					else
					{
						DataAccessService.AddParameter( "@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, queryChart.Author.Identifier );
					}
					sqlStatement.AppendFormat( "[{0}]{1}", DataDefinitionsBase.AuthorIdentifier, " = @AuthorIdentifier," );
				}

				#endregion

				// trim off the trailing comma
				sqlStatement.Remove( sqlStatement.Length - 1, 1 );
				sqlStatement.Append( " WHERE ID = @identifier" );
				DataAccessService.AddParameter( "@identifier", DataDefinitionsBase.IdentifierColumn, queryChart.Identifier );
				DataAccessService.Execute( CommandType.Text, sqlStatement.ToString() );
			}
			catch( SqlException sqlEx )
			{
				if( reTryOnSqlException && sqlEx.Number == 1205 )
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. The update statment will be executed one more time"
							+ ".{0}{1}", Environment.NewLine,
						ExceptionManager.BuildMessage(sqlEx)),
						LogEntryLevel.Debug);

					DataAccessService.ClearParameters();
					Update( queryChart, false );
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

		#region DATA FUNCTIONALITY

		/// <summary>
		/// Loads the a <see cref="QueryChart"/> instance with supplied data.
		/// </summary>
		/// <param name="queryChart">The entity to load.</param>
		protected QueryChart Load( QueryChartBase queryChart )
		{
			ValidateEntity( queryChart, "queryChart" );

			// build a custom where condition
			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = string.Format( "{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier );

			try
			{
				DataAccessService.AddParameter( "@identifier", DataDefinitionsBase.IdentifierColumn, queryChart.Identifier );
				return Load( queryChart, entityQuery );
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads a <see cref="QueryChart"/> instance with the supplied query conditions.
		/// An <see cref="SqlException"/> with number 1205 will be retried one more time.
		/// Any other exception will be thrown normally.
		/// </summary>
		/// <param name="queryChart">The entity to load.</param>
		/// <param name="entityQuery">The query to execute.</param>
		protected QueryChart Load( QueryChartBase queryChart, EntityQuery entityQuery )
		{
			return Load( queryChart, entityQuery, true );
		}

		/// <summary>
		/// Loads a <see cref="QueryChart"/> instance with the supplied query conditions.
		/// An <see cref="SqlException"/> with number 1205 will be retried one more time if <paramref name="reTryOnSqlException"/> is true.
		/// Any other exception will be thrown normally.
		/// If <paramref name="reTryOnSqlException"/> is false, any <see cref="SqlException"/> will be thrown normaly.
		/// </summary>
		/// <param name="queryChart">The entity to load.</param>
		/// <param name="entityQuery">The query to execute.</param>
		/// <param name="reTryOnSqlException">If set to <c>true</c> a <see cref="SqlException"/> with number 1205 will be retried 
		/// one more time. Any other exception will be thrown normally.
		/// If <c>false</c> any exception will be thrown normally.</param>
		private QueryChart Load( QueryChartBase queryChart, EntityQuery entityQuery, bool reTryOnSqlException )
		{
			ValidateEntity( queryChart, "queryChart" );
			IDataReader reader = null;

			try
			{
				reader = GetReader( queryChart.LoadSpan, entityQuery );

				if( reader != null && reader.Read() )
					return LoadFromReader( (QueryChart)queryChart, reader );

				EntryNotFoundException entryNotFoundException = new EntryNotFoundException( "No entry was found for the supplied Identifier." );
				entryNotFoundException.AdditionalInformation.Add( "Identifier", queryChart.Identifier.ToString() );
				throw entryNotFoundException;
			}
			catch( SqlException sqlEx )
			{
				if( reTryOnSqlException && sqlEx.Number == 1205 )
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. The select statment will be executed one more time"
							+ ".{0}{1}", Environment.NewLine,
						ExceptionManager.BuildMessage(sqlEx)),
						LogEntryLevel.Debug);

					if( reader != null )
						reader.Close();
					
					return Load( queryChart, entityQuery, false );
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if( reader != null )
					reader.Close();
			}
		}

		/// <summary>
		/// Loads the first <see cref="QueryChart"/> instance yielded by the supplied query conditions.
		/// An <see cref="SqlException"/> with number 1205 will be retried one more time.
		/// Any other exception will be thrown normally.
		/// The instance will be created on-the-fly from the supplied load span.
		/// </summary>
		/// <param name="loadSpan">The load span to use.</param>
		/// <param name="entityQuery">The query to execute.</param>
		/// <returns>The loaded instance, or <c>null</c> if no row was found.</returns>
		protected QueryChart Load( QueryChartLoadSpan loadSpan, EntityQuery entityQuery )
		{
			return Load( loadSpan, entityQuery, true );
		}

		/// <summary>
		/// Loads the first <see cref="QueryChart"/> instance yielded by the supplied query conditions.
		/// An <see cref="SqlException"/> with number 1205 will be retried one more time if <paramref name="reTryOnSqlException"/> is true.
		/// Any other exception will be thrown normally.
		/// If <paramref name="reTryOnSqlException"/> is false, any <see cref="SqlException"/> will be thrown normaly.
		/// </summary>
		/// <param name="loadSpan">The load span to use.</param>
		/// <param name="entityQuery">The query to execute.</param>
		/// <param name="reTryOnSqlException">If set to <c>true</c> a <see cref="SqlException"/> with number 1205 will be retried 
		/// one more time. Any other exception will be thrown normally.
		/// If <c>false</c> any exception will be thrown normally.</param>
		/// <returns>The loaded instance, or <c>null</c> if no row was found.</returns>
		private QueryChart Load( QueryChartLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException )
		{
			ValidateLoadSpan( loadSpan, "loadSpan" );
			IDataReader reader = null;

			try
			{
				reader = GetReader( loadSpan, entityQuery );

				if( reader != null && reader.Read() )
					return LoadFromReader( new QueryChart( DataAccessHelper.GetValueFromReader( reader, DataDefinitionsBase.Identifier, 0 ), loadSpan ), reader );

				return null;
			}
			catch( SqlException sqlEx )
			{
				if( reTryOnSqlException && sqlEx.Number == 1205 )
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. The select statment will be executed one more time"
							+ ".{0}{1}", Environment.NewLine,
						ExceptionManager.BuildMessage(sqlEx)),
						LogEntryLevel.Debug);

					if( reader != null )
						reader.Close();

					return Load( loadSpan, entityQuery, false );
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if( reader != null )
					reader.Close();
			}
		}

		/// <summary>
		/// Loads a collection of <see cref="QueryChart"/> instances with the supplied query conditions.
		/// An <see cref="SqlException"/> with number 1205 will be retried one more time.
		/// Any other exception will be thrown normally.
		/// Instances will be created on-the-fly from the supplied load span.
		/// </summary>
		/// <param name="loadSpan">The load span to use.</param>
		/// <param name="entityQuery">The query to execute.</param>
		/// <returns>A collection for instances</returns>
		/// <remarks>
		/// The load span is assumed correct and not checked for complience between its properties and their dependencies.
		/// Ex. if PropertyB (load = true) depends on PropertyA (load = false), PropertyA will be treated as if it should be loaded.
		/// </remarks>
		protected virtual QueryChartCollection LoadCollection( QueryChartLoadSpan loadSpan, EntityQuery entityQuery )
		{
			if( entityQuery != null )
				return LoadCollection( loadSpan, entityQuery, entityQuery.SqlTimeout );
			return LoadCollection( loadSpan, entityQuery, 30 );
		}

		/// <summary>
		/// Loads a collection of <see cref="QueryChart"/> instances with the supplied query conditions.
		/// An <see cref="SqlException"/> with number 1205 will be retried one more time.
		/// Any other exception will be thrown normally.
		/// Instances will be created on-the-fly from the supplied load span.
		/// </summary>
		/// <param name="loadSpan">The load span to use.</param>
		/// <param name="entityQuery">The query to execute.</param>
		/// <param name="commandTimeout">The command timeout for the SQL query.</param>
		/// <returns>A collection for instances</returns>
		/// <remarks>
		/// The load span is assumed correct and not checked for complience between its properties and their dependencies.
		/// Ex. if PropertyB (load = true) depends on PropertyA (load = false), PropertyA will be treated as if it should be loaded.
		/// </remarks>
		protected virtual QueryChartCollection LoadCollection( QueryChartLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout )
		{
			return LoadCollection( loadSpan, entityQuery, commandTimeout, true );
		}

		/// <summary>
		/// Loads a collection of <see cref="QueryChart"/> instances with the supplied query conditions.
		/// An <see cref="SqlException"/> with number 1205 will be retried one more time if <paramref name="reTryOnSqlException"/> is true.
		/// Any other exception will be thrown normally.
		/// If <paramref name="reTryOnSqlException"/> is false, any <see cref="SqlException"/> will be thrown normaly.
		/// </summary>
		/// <param name="loadSpan">The load span to use.</param>
		/// <param name="entityQuery">The query to execute.</param>
		/// <param name="commandTimeout">The command timeout for the SQL query.</param>
		/// <param name="reTryOnSqlException">If set to <c>true</c> a <see cref="SqlException"/> with number 1205 will be retried 
		/// one more time. Any other exception will be thrown normally.
		/// If <c>false</c> any exception will be thrown normally.</param>
		/// <returns>A collection for instances</returns>
		/// <remarks>
		/// The load span is assumed correct and not checked for complience between its properties and their dependencies.
		/// Ex. if PropertyB (load = true) depends on PropertyA (load = false), PropertyA will be treated as if it should be loaded.
		/// </remarks>
		private QueryChartCollection LoadCollection( QueryChartLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException )
		{
			ValidateLoadSpan( loadSpan, "loadSpan" );
			IDataReader reader = null;
			QueryChartCollection collection = new QueryChartCollection();

			try
			{
				reader = GetReader( loadSpan, entityQuery, commandTimeout );

				if( reader == null || ! reader.Read() )
					return collection;

				collection.IsLoading = true;
				QueryChart queryChart = null;

				do
				{
					queryChart = new QueryChart( DataAccessHelper.GetValueFromReader( reader, DataDefinitionsBase.Identifier, 0 ), loadSpan );
					collection.Add( LoadFromReader( queryChart, reader ) );
				}
				while( reader.Read() );

				collection.IsLoading = false;
				return collection;
			}
			catch( SqlException sqlEx )
			{
				if( reTryOnSqlException && sqlEx.Number == 1205 )
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. The select statment will be executed one more time"
							+ ".{0}{1}", Environment.NewLine,
						ExceptionManager.BuildMessage(sqlEx)),
						LogEntryLevel.Debug);

					if( reader != null )
						reader.Close();

					return LoadCollection( loadSpan, entityQuery, commandTimeout, false );
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if( reader != null )
					reader.Close();
			}
		}

		/// <summary>
		/// Gets an <see cref="Int32"/> representing the number of rows that the supplied query would yield. 
		/// An <see cref="SqlException"/> with number 1205 will be retried one more time.
		/// Any other exception is thrown normally.
		/// </summary>
		/// <param name="entityQuery">The query to count.</param>
		internal int GetCollectionCount( EntityQuery entityQuery )
		{
			if( entityQuery != null )
				return GetCollectionCount( entityQuery, entityQuery.SqlTimeout );
			return GetCollectionCount( entityQuery, 30 );
		}

		/// <summary>
		/// Gets an <see cref="Int32"/> representing the number of rows that the supplied query would yield. 
		/// An <see cref="SqlException"/> with number 1205 will be retried one more time.
		/// Any other exception is thrown normally.
		/// </summary>
		/// <param name="entityQuery">The query to count.</param>
		/// <param name="commandTimeout">The command timeout for the SQL query.</param>
		internal int GetCollectionCount( EntityQuery entityQuery, int commandTimeout )
		{
			return GetCollectionCount( entityQuery, commandTimeout, true );
		}

		/// <summary>
		/// Gets an <see cref="Int32"/> representing the number of rows that the supplied query would yield. 
		/// An <see cref="SqlException"/> with number 1205 will be retried one more time if <paramref name="reTryOnSqlException"/> is true.
		/// Any other exception is thrown normally. If <paramref name="reTryOnSqlException"/> is false, any <see cref="SqlException"/>
		/// will be thrown normally.
		/// </summary>
		/// <param name="entityQuery">The query to count.</param>
		/// <param name="commandTimeout">The command timeout for the SQL query.</param>
		/// <param name="reTryOnSqlException">If set to <c>true</c> a <see cref="SqlException"/> with number 1205 will be retried 
		/// one more time. Any other exception will be thrown normally.
		/// If <c>false</c> any exception will be thrown normally.</param>
		private int GetCollectionCount( EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException )
		{
			
			StringBuilder sqlStatement = new StringBuilder();
			sqlStatement.AppendFormat( "SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier );
			if( entityQuery != null )
			{
				sqlStatement.Append( entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName) ); 
				sqlStatement.Append( entityQuery.GetResolvedWhereClause( DataDefinitionsBase.ResolvePropertyName ) ); 
			}

			try
			{
				return ( int ) DataAccessService.ExecuteScalar( CommandType.Text, sqlStatement.ToString(), commandTimeout );
			}
			catch( SqlException sqlEx )
			{
				if( reTryOnSqlException && sqlEx.Number == 1205 )
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. The select statment will be executed one more time"
							+ ".{0}{1}", Environment.NewLine,
						ExceptionManager.BuildMessage(sqlEx)),
						LogEntryLevel.Debug);

					return GetCollectionCount( entityQuery, commandTimeout, false );
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Retrieves an <see cref="IDataReader"/> with the supplied loadSpan and query. 
		/// </summary>
		/// <param name="loadSpan">The load span to use.</param>
		/// <param name="entityQuery">The query to execute.</param>
		protected IDataReader GetReader( QueryChartLoadSpan loadSpan, EntityQuery entityQuery )
		{
			return GetReader( loadSpan, entityQuery, 30 );
		}

		/// <summary>
		/// Retrieves an <see cref="IDataReader"/> with the supplied loadSpan and query. 
		/// </summary>
		/// <param name="loadSpan">The load span to use.</param>
		/// <param name="entityQuery">The query to execute.</param>
		/// <param name="commandTimeout">The command timeout for the SQL query.</param>
		protected IDataReader GetReader( QueryChartLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout )
		{
			ValidateLoadSpan( loadSpan, "loadSpan" );
			IDataReader reader = null;

			string sqlStatement = GetSelectStatement( loadSpan, entityQuery );
			DataAccessService.Execute( CommandType.Text, sqlStatement, out reader, commandTimeout );

			return reader;
		}

		/// <summary>
		/// Load header and all autogenerated values from the supplied <see cref="IDataReader"/>.
		/// The reader is assumed to be positioned on the row to read.
		/// If a value is not found on the reader, it will not be set on the <see cref="QueryChart"/> instance
		/// </summary>
		/// <param name="queryChart">The entity to load.</param>
		/// <param name="reader">The data source.</param>
		protected QueryChart LoadFromReader( QueryChart queryChart, IDataReader reader )
		{
			ValidateEntity( queryChart, "queryChart" );
			if( queryChart.LoadSpan.LoadProperties )
			{
				queryChart.SetLoadingStatus( true );

				#region Load Span Expressions

				if( queryChart.LoadSpan.CountColumn.Load && queryChart.LoadSpan.CountColumn.State != LoadSpanState.Dirty )
				{
					queryChart.CountColumn = DataAccessHelper.GetValueFromReader( reader, DataDefinitionsBase.CountColumn, string.Empty );
				}
				if( queryChart.LoadSpan.GaugeColumn.Load && queryChart.LoadSpan.GaugeColumn.State != LoadSpanState.Dirty )
				{
					queryChart.GaugeColumn = DataAccessHelper.GetValueFromReader( reader, DataDefinitionsBase.GaugeColumn, string.Empty );
				}
				if( queryChart.LoadSpan.MeFilterColumn.Load && queryChart.LoadSpan.MeFilterColumn.State != LoadSpanState.Dirty )
				{
					queryChart.MeFilterColumn = DataAccessHelper.GetValueFromReader( reader, DataDefinitionsBase.MeFilterColumn, string.Empty );
				}
				if( queryChart.LoadSpan.OrderByColumn.Load && queryChart.LoadSpan.OrderByColumn.State != LoadSpanState.Dirty )
				{
					queryChart.OrderByColumn = DataAccessHelper.GetValueFromReader( reader, DataDefinitionsBase.OrderByColumn, string.Empty );
				}
				if( queryChart.LoadSpan.Title.Load && queryChart.LoadSpan.Title.State != LoadSpanState.Dirty )
				{
					queryChart.Title = DataAccessHelper.GetValueFromReader( reader, DataDefinitionsBase.Title, string.Empty );
				}
				if( queryChart.LoadSpan.Top.Load && queryChart.LoadSpan.Top.State != LoadSpanState.Dirty )
				{
					queryChart.Top = DataAccessHelper.GetValueFromReader( reader, DataDefinitionsBase.Top, 0 );
				}
				if( queryChart.LoadSpan.Take.Load && queryChart.LoadSpan.Take.State != LoadSpanState.Dirty )
				{
					queryChart.Take = DataAccessHelper.GetValueFromReader( reader, DataDefinitionsBase.Take, 0 );
				}
				if( queryChart.LoadSpan.MaxGaugeValue.Load && queryChart.LoadSpan.MaxGaugeValue.State != LoadSpanState.Dirty )
				{
					queryChart.MaxGaugeValue = DataAccessHelper.GetValueFromReader( reader, DataDefinitionsBase.MaxGaugeValue, 0 );
				}
				if( queryChart.LoadSpan.ChartType.Load && queryChart.LoadSpan.ChartType.State != LoadSpanState.Dirty )
				{
					queryChart.ChartType = DataAccessHelper.GetValueFromReader( reader, DataDefinitionsBase.ChartType, 0 );
				}
				if( queryChart.LoadSpan.IsChart.Load && queryChart.LoadSpan.IsChart.State != LoadSpanState.Dirty )
				{
					queryChart.IsChart = DataAccessHelper.GetValueFromReader( reader, DataDefinitionsBase.IsChart, false );
				}
				if( queryChart.LoadSpan.TeamChart.Load && queryChart.LoadSpan.TeamChart.State != LoadSpanState.Dirty )
				{
					queryChart.TeamChart = DataAccessHelper.GetValueFromReader( reader, DataDefinitionsBase.TeamChart, false );
				}
				if( queryChart.LoadSpan.GaugeColor.Load && queryChart.LoadSpan.GaugeColor.State != LoadSpanState.Dirty )
				{
					queryChart.GaugeColor = DataAccessHelper.GetValueFromReader( reader, DataDefinitionsBase.GaugeColor, string.Empty );
				}
				if( queryChart.LoadSpan.IsTotalGauge.Load && queryChart.LoadSpan.IsTotalGauge.State != LoadSpanState.Dirty )
				{
					queryChart.IsTotalGauge = DataAccessHelper.GetValueFromReader( reader, DataDefinitionsBase.IsTotalGauge, false );
				}
				if( queryChart.LoadSpan.Module.Load && queryChart.LoadSpan.Module.State != LoadSpanState.Dirty )
				{
					queryChart.Module = (QueryEngineModule)DataAccessHelper.GetValueFromReader( reader, DataDefinitionsBase.Module, -1 );
				}
				if( queryChart.LoadSpan.DatePart.Load && queryChart.LoadSpan.DatePart.State != LoadSpanState.Dirty )
				{
					queryChart.DatePart = (DatePart)DataAccessHelper.GetValueFromReader( reader, DataDefinitionsBase.DatePart, -1 );
				}
				if( queryChart.LoadSpan.GaugeType.Load && queryChart.LoadSpan.GaugeType.State != LoadSpanState.Dirty )
				{
					queryChart.GaugeType = (GaugeType)DataAccessHelper.GetValueFromReader( reader, DataDefinitionsBase.GaugeType, -1 );
				}
				if( queryChart.LoadSpan.SortDirection.Load && queryChart.LoadSpan.SortDirection.State != LoadSpanState.Dirty )
				{
					queryChart.SortDirection = (ChartSortDirection)DataAccessHelper.GetValueFromReader( reader, DataDefinitionsBase.SortDirection, -1 );
				}
				int priKeyValue = 0;
				if( queryChart.LoadSpan.Query.Load && queryChart.LoadSpan.Query.State != LoadSpanState.Dirty )
				{
					priKeyValue = DataAccessHelper.GetValueFromReader( reader, DataDefinitionsBase.QueryIdentifier, 0 );
					if( priKeyValue > 0 )
					{
						if( priKeyValue != queryChart.Query.Identifier )
						{
							queryChart.Query = new Query( priKeyValue );
						}
					}
					else
					{
						queryChart.Query = new Query();
					}
				}
				if( queryChart.LoadSpan.Author.Load && queryChart.LoadSpan.Author.State != LoadSpanState.Dirty )
				{
					priKeyValue = DataAccessHelper.GetValueFromReader( reader, DataDefinitionsBase.AuthorIdentifier, 0 );
					if( priKeyValue > 0 )
					{
						if( priKeyValue != queryChart.Author.Identifier )
						{
							queryChart.Author = new SupportRepresentative( priKeyValue );
						}
					}
					else
					{
						queryChart.Author = new SupportRepresentative();
					}
				}

				#endregion

				queryChart.SetLoadingStatus( false );
			}

			return queryChart;
		}
		#endregion

		#region SQL FUNCTIONALITY

		/// <summary>
		/// Gets an SQL SELECT statement based of the information in the <see cref="LoadSpan"/> and <see cref="EntityQuery"/>
		/// parameters supplied.
		/// </summary>
		/// <param name="loadSpan">The <see cref="LoadSpan"/> instance to base the SQL on.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery"/> instance to base the SQL on.</param>
		protected string GetSelectStatement( QueryChartLoadSpan loadSpan, EntityQuery entityQuery )
		{
			ValidateLoadSpan( loadSpan, "loadSpan" );
			StringBuilder sqlStatement = new StringBuilder( "SELECT " );
			
			string columnsToSelect = GetColumnsToSelect( loadSpan );
			sqlStatement.Append( columnsToSelect );

			// row numbering is only supported in Mssql2005 and later
#if( !MSSQL2000 )
			// also add row numbers
			if( entityQuery != null && entityQuery.EnablePaging ) 
			{
				sqlStatement.Append( ", ROW_NUMBER() OVER(ORDER BY " );
				if( string.IsNullOrEmpty( entityQuery.SortExpression ) )
				{
					sqlStatement.Append( string.Format( "{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier ) );
				}
				else
				{
					sqlStatement.Append( entityQuery.GetResolvedSortExpression( DataDefinitionsBase.ResolvePropertyName ) );
				}
				sqlStatement.Append( ") as RowNum" );
			}
#endif

			sqlStatement.AppendFormat( " FROM {0} ", DataDefinitionsBase.Table );
			if( entityQuery != null )
			{
				sqlStatement.Append( entityQuery.GetJoinStatement( DataDefinitionsBase.AddJoinsForPropertyName ) );
				sqlStatement.Append( entityQuery.GetResolvedWhereClause( DataDefinitionsBase.ResolvePropertyName ) );
			}

			#pragma warning disable 0618
			if( entityQuery != null && ! string.IsNullOrEmpty( entityQuery.SortExpression ) && ! entityQuery.EnablePaging )
				sqlStatement.AppendFormat( " ORDER BY {0}", entityQuery.GetResolvedSortExpression( DataDefinitionsBase.ResolvePropertyName ) );
			#pragma warning restore 0618

			// make the query select row-numbers and paginate on the row numbers
			// row numbering supported in Mssql2005 and later
#if( !MSSQL2000 )
			if( entityQuery != null && entityQuery.EnablePaging )
			{
				sqlStatement.Insert(0, string.Format( "SELECT {0} FROM (", columnsToSelect ) );
				sqlStatement.AppendFormat( ") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table,
				                           ( entityQuery.StartRowIndex + 1 ).ToString(),
				                           ( entityQuery.StartRowIndex + entityQuery.MaximumRows ).ToString() );
			}
#endif

			return sqlStatement.ToString();
		}

		/// <summary>
		/// Computes the columns to select from the information in the <see cref="LoadSpan"/> instance supplied.
		/// </summary>
		/// <param name="loadSpan">The load span to query.</param>
		protected string GetColumnsToSelect( QueryChartLoadSpan loadSpan )
		{

			StringBuilder columnsToSelect = new StringBuilder();

			columnsToSelect.AppendFormat( "{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier );

			#region Load Span Expressions

			if(loadSpan.CountColumn.Load && loadSpan.CountColumn.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat( ", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CountColumn );
			}
			if(loadSpan.GaugeColumn.Load && loadSpan.GaugeColumn.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat( ", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.GaugeColumn );
			}
			if(loadSpan.MeFilterColumn.Load && loadSpan.MeFilterColumn.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat( ", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MeFilterColumn );
			}
			if(loadSpan.OrderByColumn.Load && loadSpan.OrderByColumn.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat( ", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OrderByColumn );
			}
			if(loadSpan.Title.Load && loadSpan.Title.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat( ", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Title );
			}
			if(loadSpan.Top.Load && loadSpan.Top.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat( ", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Top );
			}
			if(loadSpan.Take.Load && loadSpan.Take.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat( ", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Take );
			}
			if(loadSpan.MaxGaugeValue.Load && loadSpan.MaxGaugeValue.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat( ", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MaxGaugeValue );
			}
			if(loadSpan.ChartType.Load && loadSpan.ChartType.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat( ", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ChartType );
			}
			if(loadSpan.IsChart.Load && loadSpan.IsChart.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat( ", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IsChart );
			}
			if(loadSpan.TeamChart.Load && loadSpan.TeamChart.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat( ", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.TeamChart );
			}
			if(loadSpan.GaugeColor.Load && loadSpan.GaugeColor.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat( ", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.GaugeColor );
			}
			if(loadSpan.IsTotalGauge.Load && loadSpan.IsTotalGauge.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat( ", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IsTotalGauge );
			}
			if(loadSpan.Module.Load && loadSpan.Module.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat( ", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Module );
			}
			if(loadSpan.DatePart.Load && loadSpan.DatePart.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat( ", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DatePart );
			}
			if(loadSpan.GaugeType.Load && loadSpan.GaugeType.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat( ", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.GaugeType );
			}
			if(loadSpan.SortDirection.Load && loadSpan.SortDirection.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat( ", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SortDirection );
			}
			if(loadSpan.Query.Load && loadSpan.Query.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat( ", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.QueryIdentifier );
			}
			if(loadSpan.Author.Load && loadSpan.Author.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat( ", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AuthorIdentifier );
			}

	
			#endregion
			
			return columnsToSelect.ToString();
		}

		/// <summary>
		/// All columns information for the QUERY_CHARTS table.
		/// </summary>
		internal class DataDefinitionsBase
		{
			public const string Table = "QUERY_CHARTS";

			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo( "ID", ParameterType.Int32 );
			
			public const string Identifier = "ID";
			
			public static readonly ColumnInfo CountColumnColumn = new ColumnInfo( "COUNT_COLUMN", ParameterType.String, 100 );
			
			public const string CountColumn = "COUNT_COLUMN";
			
			public static readonly ColumnInfo GaugeColumnColumn = new ColumnInfo( "GAUGE_COLUMN", ParameterType.String, 100 );
			
			public const string GaugeColumn = "GAUGE_COLUMN";
			
			public static readonly ColumnInfo MeFilterColumnColumn = new ColumnInfo( "ME_FILTER_COLUMN", ParameterType.String, 100 );
			
			public const string MeFilterColumn = "ME_FILTER_COLUMN";
			
			public static readonly ColumnInfo OrderByColumnColumn = new ColumnInfo( "ORDER_BY_COLUMN", ParameterType.String, 100 );
			
			public const string OrderByColumn = "ORDER_BY_COLUMN";
			
			public static readonly ColumnInfo TitleColumn = new ColumnInfo( "TITLE", ParameterType.String, 50 );
			
			public const string Title = "TITLE";
			
			public static readonly ColumnInfo TopColumn = new ColumnInfo( "TOP_VALUE", ParameterType.Int32, 4 );
			
			public const string Top = "TOP_VALUE";
			
			public static readonly ColumnInfo TakeColumn = new ColumnInfo( "TAKE_VALUE", ParameterType.Int32, 4 );
			
			public const string Take = "TAKE_VALUE";
			
			public static readonly ColumnInfo MaxGaugeValueColumn = new ColumnInfo( "MAX_GAUGE_VALUE", ParameterType.Int32, 4 );
			
			public const string MaxGaugeValue = "MAX_GAUGE_VALUE";
			
			public static readonly ColumnInfo ChartTypeColumn = new ColumnInfo( "CHART_TYPE", ParameterType.Int32, 4 );
			
			public const string ChartType = "CHART_TYPE";
			
			public static readonly ColumnInfo IsChartColumn = new ColumnInfo( "IS_CHART", ParameterType.Boolean, 1 );
			
			public const string IsChart = "IS_CHART";
			
			public static readonly ColumnInfo TeamChartColumn = new ColumnInfo( "TEAM_CHART", ParameterType.Boolean, 1 );
			
			public const string TeamChart = "TEAM_CHART";
			
			public static readonly ColumnInfo GaugeColorColumn = new ColumnInfo( "GAUGE_COLOR", ParameterType.String, 10 );
			
			public const string GaugeColor = "GAUGE_COLOR";
			
			public static readonly ColumnInfo IsTotalGaugeColumn = new ColumnInfo( "IS_TOTAL_GAUGE", ParameterType.Boolean, 1 );
			
			public const string IsTotalGauge = "IS_TOTAL_GAUGE";
			
			public static readonly ColumnInfo ModuleColumn = new ColumnInfo( "MODULE", ParameterType.Int32 );
			
			public const string Module = "MODULE";
			
			public static readonly ColumnInfo DatePartColumn = new ColumnInfo( "DATE_PART", ParameterType.Int32 );
			
			public const string DatePart = "DATE_PART";
			
			public static readonly ColumnInfo GaugeTypeColumn = new ColumnInfo( "GAUGE_TYPE", ParameterType.Int32 );
			
			public const string GaugeType = "GAUGE_TYPE";
			
			public static readonly ColumnInfo SortDirectionColumn = new ColumnInfo( "SORT_DIRECTION", ParameterType.Int32 );
			
			public const string SortDirection = "SORT_DIRECTION";
			
			public static readonly ColumnInfo QueryIdentifierColumn = new ColumnInfo( "ID_QUERY", ParameterType.Int32 );
			
			public const string QueryIdentifier = "ID_QUERY";
			
			public static readonly ColumnInfo AuthorIdentifierColumn = new ColumnInfo( "ID_AUTHOR", ParameterType.Int32 );
			
			public const string AuthorIdentifier = "ID_AUTHOR";
			
			
			public static string ResolvePropertyName( string valueContainingPropertyName, string tableAlias )
			{
				if( string.IsNullOrEmpty( tableAlias ) )
					tableAlias = Table;
				string tableAliasWithDot = tableAlias + ".";
				if( valueContainingPropertyName.StartsWith( "Query." ) )
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace( "Query.", string.Empty );
					return QueryProviderBase.DataDefinitionsBase.ResolvePropertyName( valueContainingPropertyName, string.Format( "{0}__{1}", "QUERIES", DataDefinitionsBase.QueryIdentifier ) );
				}
				if( valueContainingPropertyName.StartsWith( "Author." ) )
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace( "Author.", string.Empty );
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName( valueContainingPropertyName, string.Format( "{0}__{1}", "REPS", DataDefinitionsBase.AuthorIdentifier ) );
				}
				
				if( valueContainingPropertyName.Equals( "Identifier" ) || valueContainingPropertyName.StartsWith( "Identifier " ) )
				{
					 return valueContainingPropertyName.Replace( "Identifier", tableAliasWithDot + DataDefinitionsBase.Identifier );
				}
				if( valueContainingPropertyName.Equals( "CountColumn" ) || valueContainingPropertyName.StartsWith( "CountColumn " ) )
				{
					 return valueContainingPropertyName.Replace( "CountColumn", tableAliasWithDot + DataDefinitionsBase.CountColumn );
				}
				if( valueContainingPropertyName.Equals( "GaugeColumn" ) || valueContainingPropertyName.StartsWith( "GaugeColumn " ) )
				{
					 return valueContainingPropertyName.Replace( "GaugeColumn", tableAliasWithDot + DataDefinitionsBase.GaugeColumn );
				}
				if( valueContainingPropertyName.Equals( "MeFilterColumn" ) || valueContainingPropertyName.StartsWith( "MeFilterColumn " ) )
				{
					 return valueContainingPropertyName.Replace( "MeFilterColumn", tableAliasWithDot + DataDefinitionsBase.MeFilterColumn );
				}
				if( valueContainingPropertyName.Equals( "OrderByColumn" ) || valueContainingPropertyName.StartsWith( "OrderByColumn " ) )
				{
					 return valueContainingPropertyName.Replace( "OrderByColumn", tableAliasWithDot + DataDefinitionsBase.OrderByColumn );
				}
				if( valueContainingPropertyName.Equals( "Title" ) || valueContainingPropertyName.StartsWith( "Title " ) )
				{
					 return valueContainingPropertyName.Replace( "Title", tableAliasWithDot + DataDefinitionsBase.Title );
				}
				if( valueContainingPropertyName.Equals( "Top" ) || valueContainingPropertyName.StartsWith( "Top " ) )
				{
					 return valueContainingPropertyName.Replace( "Top", tableAliasWithDot + DataDefinitionsBase.Top );
				}
				if( valueContainingPropertyName.Equals( "Take" ) || valueContainingPropertyName.StartsWith( "Take " ) )
				{
					 return valueContainingPropertyName.Replace( "Take", tableAliasWithDot + DataDefinitionsBase.Take );
				}
				if( valueContainingPropertyName.Equals( "MaxGaugeValue" ) || valueContainingPropertyName.StartsWith( "MaxGaugeValue " ) )
				{
					 return valueContainingPropertyName.Replace( "MaxGaugeValue", tableAliasWithDot + DataDefinitionsBase.MaxGaugeValue );
				}
				if( valueContainingPropertyName.Equals( "ChartType" ) || valueContainingPropertyName.StartsWith( "ChartType " ) )
				{
					 return valueContainingPropertyName.Replace( "ChartType", tableAliasWithDot + DataDefinitionsBase.ChartType );
				}
				if( valueContainingPropertyName.Equals( "IsChart" ) || valueContainingPropertyName.StartsWith( "IsChart " ) )
				{
					 return valueContainingPropertyName.Replace( "IsChart", tableAliasWithDot + DataDefinitionsBase.IsChart );
				}
				if( valueContainingPropertyName.Equals( "TeamChart" ) || valueContainingPropertyName.StartsWith( "TeamChart " ) )
				{
					 return valueContainingPropertyName.Replace( "TeamChart", tableAliasWithDot + DataDefinitionsBase.TeamChart );
				}
				if( valueContainingPropertyName.Equals( "GaugeColor" ) || valueContainingPropertyName.StartsWith( "GaugeColor " ) )
				{
					 return valueContainingPropertyName.Replace( "GaugeColor", tableAliasWithDot + DataDefinitionsBase.GaugeColor );
				}
				if( valueContainingPropertyName.Equals( "IsTotalGauge" ) || valueContainingPropertyName.StartsWith( "IsTotalGauge " ) )
				{
					 return valueContainingPropertyName.Replace( "IsTotalGauge", tableAliasWithDot + DataDefinitionsBase.IsTotalGauge );
				}
				if( valueContainingPropertyName.Equals( "Module" ) || valueContainingPropertyName.StartsWith( "Module " ) )
				{
					 return valueContainingPropertyName.Replace( "Module", tableAliasWithDot + DataDefinitionsBase.Module );
				}
				if( valueContainingPropertyName.Equals( "DatePart" ) || valueContainingPropertyName.StartsWith( "DatePart " ) )
				{
					 return valueContainingPropertyName.Replace( "DatePart", tableAliasWithDot + DataDefinitionsBase.DatePart );
				}
				if( valueContainingPropertyName.Equals( "GaugeType" ) || valueContainingPropertyName.StartsWith( "GaugeType " ) )
				{
					 return valueContainingPropertyName.Replace( "GaugeType", tableAliasWithDot + DataDefinitionsBase.GaugeType );
				}
				if( valueContainingPropertyName.Equals( "SortDirection" ) || valueContainingPropertyName.StartsWith( "SortDirection " ) )
				{
					 return valueContainingPropertyName.Replace( "SortDirection", tableAliasWithDot + DataDefinitionsBase.SortDirection );
				}
				
				throw new NotSupportedException( string.Format( "A supported property name was not found in \"{0}\".", valueContainingPropertyName ) );
			}
			
			public static void AddJoinsForPropertyName( string valueContainingPropertyName, List< string > joins, bool innerJoin, string tableAlias )
			{
				string joinTableAlias = null;
				if( string.IsNullOrEmpty( tableAlias ) )
					tableAlias = Table;
				if( valueContainingPropertyName.StartsWith( "Query." ) )
				{
					joinTableAlias = string.Format( "{0}__{1}", "QUERIES", QueryIdentifier );
					if( joins.TrueForAll( value => ! value.Contains( joinTableAlias ) ) )
					{
						joins.Add( string.Format( " {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER",
							"QUERIES",
							joinTableAlias,
							tableAlias,
							QueryIdentifier,
							Identifier ) );
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace( "Query.", string.Empty );
					QueryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName( valueContainingPropertyName, joins, innerJoin, joinTableAlias );
				}
				
				if( valueContainingPropertyName.StartsWith( "Author." ) )
				{
					joinTableAlias = string.Format( "{0}__{1}", "REPS", AuthorIdentifier );
					if( joins.TrueForAll( value => ! value.Contains( joinTableAlias ) ) )
					{
						joins.Add( string.Format( " {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER",
							"REPS",
							joinTableAlias,
							tableAlias,
							AuthorIdentifier,
							Identifier ) );
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace( "Author.", string.Empty );
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName( valueContainingPropertyName, joins, innerJoin, joinTableAlias );
				}
				
			}
		}

		#endregion

		#region VALIDATION

		/// <summary>
		/// Retrieve a <see cref="QueryChart"/> with the same title as the supplied instance.
		/// </summary>
		/// <remarks>
		/// Two instances that has the same title, must also have the same identifier.
		/// <para>
		/// This method also supports retrieval of deleted instances.
		/// </para>
		/// </remarks>
		/// <param name="queryChart">The instance to check against.</param>
		/// <param name="loadSpan">The load span to use.</param>
		internal virtual QueryChart GetDuplicateEntity( QueryChart queryChart, QueryChartLoadSpan loadSpan )
		{
			ValidateEntity( queryChart, "queryChart", false );
			ValidateLoadSpan( loadSpan, "loadSpan" );
			IDataReader reader = null;

			StringBuilder sqlStatement = new StringBuilder();

			sqlStatement.Append( DataDefinitionsBase.Identifier );
			sqlStatement.Append( " != @identifier " );

			try
			{
				DataAccessService.AddParameter( "@identifier", DataDefinitionsBase.IdentifierColumn, queryChart.Identifier );
				DataAccessService.AddParameter( "@Title", DataDefinitionsBase.TitleColumn, queryChart.Title );

				sqlStatement.Append( " AND LOWER(" );
				sqlStatement.AppendFormat( "[{0}]", DataDefinitionsBase.Title);
				sqlStatement.Append( ") = LOWER(@Title)" );

				EntityQuery entityQuery = new EntityQuery();
				entityQuery.CustomWhereCondition = sqlStatement.ToString();

				reader = GetReader( loadSpan, entityQuery );

				if( reader != null && reader.Read() )
				{
					
					QueryChart entity = new QueryChart(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan );
					return LoadFromReader( entity, reader );
				}
				return null;
			}
			finally
			{
				DataAccessService.ClearParameters();
				if( reader != null )
					reader.Close();
			}
		}
		
		#endregion
	}
}
