/*
 * Reads and writes rows of the ALERTS table for Alert entities by building SQL text by hand and
 * running it through the inherited DataAccessService. A load span on each entity controls the SQL.
 * On insert and update, only properties whose span state is Dirty become columns. On select, only
 * properties marked Load and not Dirty are fetched, and LoadFromReader copies exactly those
 * columns back. Every query passes values through named parameters on the shared
 * DataAccessService, so each operation adds its parameters, executes, and clears them in a finally
 * block. Insert, Update, the loads and the count each retry once when SQL Server reports error
 * 1205. The nested DataDefinitionsBase maps property paths used in sorts, filters and joins onto
 * column names and table aliases.
 */
namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Abstract provider that holds the ALERTS column handling; callers go through the internal and
	/// protected members below, which all rely on ProviderBase for validation and for the
	/// DataAccessService that queues parameters between calls.
	/// </summary>
	internal abstract class AlertProviderBase : ProviderBase
	{
		#region Get Methods




		/// <summary>
		/// Builds an Alert that carries only the identifier and the requested load span, then lets
		/// Load(AlertBase) fill it from the row with that ID; throws EntryNotFoundException through
		/// Load when no row matches instead of returning null.
		/// </summary>
		internal virtual Fenvolia.cSupport.Entities.Alert Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.AlertLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The load span is stored on the new entity, so it decides which columns Load selects
			// and which properties LoadFromReader sets.
			Fenvolia.cSupport.Entities.Alert alert = new Fenvolia.cSupport.Entities.Alert(identifier, loadSpan);

			return this.Load((Fenvolia.cSupport.Entities.Generated.AlertBase)alert);
		}



		#endregion

		#region Update Methods

		/// <summary>
		/// Refreshes an existing entity in place from its row, using the identifier and load span
		/// already on it; the returned instance from Load is the same object, so it is discarded.
		/// </summary>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.AlertBase alert)
		{
			this.Load(alert);
		}

		#endregion

		#region Insert Methods

		/// <summary>
		/// Public entry for inserting; passes true so a first failure with SQL error 1205 is
		/// retried once.
		/// </summary>
		internal virtual void Insert(Fenvolia.cSupport.Entities.Alert alert)
		{
			this.Insert(alert, true);
		}

		/// <summary>
		/// Builds one INSERT statement from the Dirty columns of the load span, appends a
		/// SCOPE_IDENTITY() capture in the same batch, and writes the new ID back onto the entity.
		/// Parameters are added to DataAccessService in the same order the column list grows, and
		/// the column list and VALUES list are kept in step so each column lines up with its
		/// parameter.
		/// </summary>
		private void Insert(Fenvolia.cSupport.Entities.Alert alert, bool reTryOnSqlException)
		{
			// The third argument false is passed here and in GetDuplicateEntity, unlike Update and
			// Load, because the entity being inserted has no row yet.
			this.ValidateEntity(alert, "alert", false);
			this.ValidateLoadSpan(alert.LoadSpan, "alert.LoadSpan");

			// Stays 0 unless the output parameter is read back; it is only applied to the entity
			// after the try block completes.
			int identifier = 0;

			try
			{
				// Column names and VALUES placeholders are built in two separate builders and
				// joined at the end, so the n-th column always matches the n-th parameter name.
				System.Text.StringBuilder insert = new System.Text.StringBuilder("INSERT INTO ALERTS");

				// When no property is Dirty the statement falls back to DEFAULT VALUES, letting
				// the table supply every column.
				if (alert.LoadSpan.IsDirty)
				{
					insert.Append(" (");
					System.Text.StringBuilder insertValues = new System.Text.StringBuilder(" VALUES (");
					// Each block follows the same pattern: add a typed parameter using the
					// ColumnInfo from DataDefinitionsBase, then append the bracketed column name
					// and the matching placeholder, each followed by a comma that is trimmed once
					// all blocks have run.
					if (alert.LoadSpan.CountColumn.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						// A null string is sent as DBNull so the column is stored as NULL rather
						// than failing parameter conversion.
						if (alert.CountColumn == null)
						{
							this.DataAccessService.AddParameter("@CountColumn", DataDefinitionsBase.CountColumnColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@CountColumn", DataDefinitionsBase.CountColumnColumn, alert.CountColumn);
						}

						insert.AppendFormat("[{0}],", "COUNT_COLUMN");
						insertValues.Append("@CountColumn,");
					}
					if (alert.LoadSpan.ColumnValue.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (alert.ColumnValue == null)
						{
							this.DataAccessService.AddParameter("@ColumnValue", DataDefinitionsBase.ColumnValueColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@ColumnValue", DataDefinitionsBase.ColumnValueColumn, alert.ColumnValue);
						}

						insert.AppendFormat("[{0}],", "COLUMN_VALUE");
						insertValues.Append("@ColumnValue,");
					}
					if (alert.LoadSpan.Title.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (alert.Title == null)
						{
							this.DataAccessService.AddParameter("@Title", DataDefinitionsBase.TitleColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@Title", DataDefinitionsBase.TitleColumn, alert.Title);
						}

						insert.AppendFormat("[{0}],", "TITLE");
						insertValues.Append("@Title,");
					}
					// Value-type properties such as ints and bools cannot be null, so they are
					// passed without a null check.
					if (alert.LoadSpan.Threshold.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@Threshold", DataDefinitionsBase.ThresholdColumn, alert.Threshold);

						insert.AppendFormat("[{0}],", "THRESHOLD");
						insertValues.Append("@Threshold,");
					}
					if (alert.LoadSpan.Met.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@Met", DataDefinitionsBase.MetColumn, alert.Met);

						insert.AppendFormat("[{0}],", "MET");
						insertValues.Append("@Met,");
					}
					if (alert.LoadSpan.AlertViaDashboard.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@AlertViaDashboard", DataDefinitionsBase.AlertViaDashboardColumn, alert.AlertViaDashboard);

						insert.AppendFormat("[{0}],", "ALERT_VIA_DASHBOARD");
						insertValues.Append("@AlertViaDashboard,");
					}
					if (alert.LoadSpan.AlertViaEmail.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@AlertViaEmail", DataDefinitionsBase.AlertViaEmailColumn, alert.AlertViaEmail);

						insert.AppendFormat("[{0}],", "ALERT_VIA_EMAIL");
						insertValues.Append("@AlertViaEmail,");
					}
					if (alert.LoadSpan.AlertViaPager.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@AlertViaPager", DataDefinitionsBase.AlertViaPagerColumn, alert.AlertViaPager);

						insert.AppendFormat("[{0}],", "ALERT_VIA_PAGER");
						insertValues.Append("@AlertViaPager,");
					}
					if (alert.LoadSpan.AlertedViaDashboard.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@AlertedViaDashboard", DataDefinitionsBase.AlertedViaDashboardColumn, alert.AlertedViaDashboard);

						insert.AppendFormat("[{0}],", "ALERTED_VIA_DASHBOARD");
						insertValues.Append("@AlertedViaDashboard,");
					}
					if (alert.LoadSpan.AlertedViaEmail.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@AlertedViaEmail", DataDefinitionsBase.AlertedViaEmailColumn, alert.AlertedViaEmail);

						insert.AppendFormat("[{0}],", "ALERTED_VIA_EMAIL");
						insertValues.Append("@AlertedViaEmail,");
					}
					if (alert.LoadSpan.AlertedViaPager.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@AlertedViaPager", DataDefinitionsBase.AlertedViaPagerColumn, alert.AlertedViaPager);

						insert.AppendFormat("[{0}],", "ALERTED_VIA_PAGER");
						insertValues.Append("@AlertedViaPager,");
					}
					// DateTime.MinValue is the in-memory marker for "no date" and is written as
					// NULL; LoadFromReader uses the same MinValue when it reads this column back,
					// so the pair round-trips.
					if (alert.LoadSpan.ReinstatementDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (alert.ReinstatementDate == System.DateTime.MinValue)
						{
							this.DataAccessService.AddParameter("@ReinstatementDate", DataDefinitionsBase.ReinstatementDateColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@ReinstatementDate", DataDefinitionsBase.ReinstatementDateColumn, alert.ReinstatementDate);
						}

						insert.AppendFormat("[{0}],", "DT_REINSTATEMENT");
						insertValues.Append("@ReinstatementDate,");
					}
					if (alert.LoadSpan.DateExceeded.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (alert.DateExceeded == System.DateTime.MinValue)
						{
							this.DataAccessService.AddParameter("@DateExceeded", DataDefinitionsBase.DateExceededColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@DateExceeded", DataDefinitionsBase.DateExceededColumn, alert.DateExceeded);
						}

						insert.AppendFormat("[{0}],", "DT_MET");
						insertValues.Append("@DateExceeded,");
					}
					if (alert.LoadSpan.ValueWhenExceeded.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@ValueWhenExceeded", DataDefinitionsBase.ValueWhenExceededColumn, alert.ValueWhenExceeded);

						insert.AppendFormat("[{0}],", "VALUE_WHEN_MET");
						insertValues.Append("@ValueWhenExceeded,");
					}
					if (alert.LoadSpan.IsTotalAlert.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@IsTotalAlert", DataDefinitionsBase.IsTotalAlertColumn, alert.IsTotalAlert);

						insert.AppendFormat("[{0}],", "IS_TOTAL_ALERT");
						insertValues.Append("@IsTotalAlert,");
					}
					if (alert.LoadSpan.ReinstatementInterval.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@ReinstatementInterval", DataDefinitionsBase.ReinstatementIntervalColumn, alert.ReinstatementInterval);

						insert.AppendFormat("[{0}],", "REINSTATEMENT_INTERVAL");
						insertValues.Append("@ReinstatementInterval,");
					}
					// Enum values are stored as their integer value; LoadFromReader casts the
					// integer back to the enum.
					if (alert.LoadSpan.AlertComparison.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@AlertComparison", DataDefinitionsBase.AlertComparisonColumn, (int)alert.AlertComparison);

						insert.AppendFormat("[{0}],", "COMPARISON_TYPE");
						insertValues.Append("@AlertComparison,");
					}
					if (alert.LoadSpan.DatePart.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@DatePart", DataDefinitionsBase.DatePartColumn, (int)alert.DatePart);

						insert.AppendFormat("[{0}],", "DATE_PART");
						insertValues.Append("@DatePart,");
					}
					// Reference properties are stored by the related entity's Identifier. A
					// missing reference or one whose IsNew is true has no usable identifier, so
					// NULL is written instead.
					if (alert.LoadSpan.Query.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (alert.Query == null || alert.Query.IsNew)
						{
							this.DataAccessService.AddParameter("@QueryIdentifier", DataDefinitionsBase.QueryIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@QueryIdentifier", DataDefinitionsBase.QueryIdentifierColumn, alert.Query.Identifier);
						}

						insert.AppendFormat("[{0}],", "ID_QUERY");
						insertValues.Append("@QueryIdentifier,");
					}
					if (alert.LoadSpan.Author.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (alert.Author == null || alert.Author.IsNew)
						{
							this.DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, alert.Author.Identifier);
						}

						insert.AppendFormat("[{0}],", "ID_AUTHOR");
						insertValues.Append("@AuthorIdentifier,");
					}
					if (alert.LoadSpan.Assignee.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (alert.Assignee == null || alert.Assignee.IsNew)
						{
							this.DataAccessService.AddParameter("@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, alert.Assignee.Identifier);
						}

						insert.AppendFormat("[{0}],", "ID_ASSIGNEE");
						insertValues.Append("@AssigneeIdentifier,");
					}
					if (alert.LoadSpan.Parent.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (alert.Parent == null || alert.Parent.IsNew)
						{
							this.DataAccessService.AddParameter("@ParentIdentifier", DataDefinitionsBase.ParentIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@ParentIdentifier", DataDefinitionsBase.ParentIdentifierColumn, alert.Parent.Identifier);
						}

						insert.AppendFormat("[{0}],", "ID_PARENT");
						insertValues.Append("@ParentIdentifier,");
					}
					if (alert.LoadSpan.EmailCustomNotification.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (alert.EmailCustomNotification == null || alert.EmailCustomNotification.IsNew)
						{
							this.DataAccessService.AddParameter("@EmailCustomNotificationIdentifier", DataDefinitionsBase.EmailCustomNotificationIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@EmailCustomNotificationIdentifier", DataDefinitionsBase.EmailCustomNotificationIdentifierColumn, alert.EmailCustomNotification.Identifier);
						}

						insert.AppendFormat("[{0}],", "ID_EMAIL_CUSTOM_NOTIFICATION");
						insertValues.Append("@EmailCustomNotificationIdentifier,");
					}
					if (alert.LoadSpan.PagerCustomNotification.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (alert.PagerCustomNotification == null || alert.PagerCustomNotification.IsNew)
						{
							this.DataAccessService.AddParameter("@PagerCustomNotificationIdentifier", DataDefinitionsBase.PagerCustomNotificationIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@PagerCustomNotificationIdentifier", DataDefinitionsBase.PagerCustomNotificationIdentifierColumn, alert.PagerCustomNotification.Identifier);
						}

						insert.AppendFormat("[{0}],", "ID_PAGER_CUSTOM_NOTIFICATION");
						insertValues.Append("@PagerCustomNotificationIdentifier,");
					}

					// Strips the trailing comma from both lists before closing them. Example with
					// Title and Met dirty: INSERT INTO ALERTS ([TITLE],[MET]) VALUES
					// (@Title,@Met).
					insert.Remove(insert.Length - 1, 1);
					insertValues.Remove(insertValues.Length - 1, 1);
					insertValues.Append(")");
					insert.Append(")");
					insert.Append(insertValues.ToString());
				}
				else
				{
					// Produces INSERT INTO ALERTS DEFAULT VALUES, to which the identity capture
					// below is still appended.
					insert.Append(" DEFAULT VALUES");
				}

				// Output parameter of type Int and size 4 that receives the identity value
				// generated by this INSERT.
				this.DataAccessService.AddParameter("@identifier", System.Data.ParameterDirection.Output, Fenvolia.Data.Access.ParameterType.Int, 4);
				// SCOPE_IDENTITY() returns the last identity value created in the current scope,
				// so the ID read back belongs to this INSERT even if other inserts run at the same
				// time.
				insert.Append(" SET @identifier = SCOPE_IDENTITY()");

				// Runs the INSERT and the SET together as one text batch so the identity capture
				// happens in the same scope as the insert.
				this.DataAccessService.Execute(System.Data.CommandType.Text, insert.ToString());

				// Reads the output parameter before the finally block clears all parameters; after
				// the clear the value is no longer available.
				this.DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				// Only SQL Server error 1205, the deadlock-victim error, is retried, and only
				// while reTryOnSqlException is true; every other SqlException, and a second 1205,
				// is rethrown to the caller.
				if (reTryOnSqlException == true && sqlException.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", System.Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), Fenvolia.LoggingManagement.LogEntryLevel.Error);

					//Pass in false to avoid recusive loop
					this.DataAccessService.ClearParameters();
					// Parameters were cleared just before this call because the retry adds them
					// all again; leaving them would register each name twice. The retry sets the
					// identifier itself, so this call returns at once rather than reaching
					// SetIdentifier with a 0.
					this.Insert(alert, false);
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs after success, rethrow and retry alike, so no parameter from this insert
				// remains for the next command run through the shared DataAccessService.
				this.DataAccessService.ClearParameters();
			}

			// Gives the entity the database-assigned ID; after this the entity can be passed to
			// Update and Load.
			alert.SetIdentifier(identifier);
		}
		#endregion


		#region Update Methods

		/// <summary>
		/// Public entry for updates; passes true so one retry on SQL error 1205 is allowed.
		/// </summary>
		internal virtual void Update(Fenvolia.cSupport.Entities.Alert alert)
		{
			this.Update(alert, true);
		}

		/// <summary>
		/// Writes only the Dirty columns of an existing row, matched by the entity's Identifier, in
		/// a single UPDATE statement. The parameters and SET clauses are added in the same pass, so
		/// each assignment always has its parameter.
		/// </summary>
		private void Update(Fenvolia.cSupport.Entities.Alert alert, bool reTryOnSqlException)
		{
			this.ValidateEntity(alert, "alert");
			this.ValidateLoadSpan(alert.LoadSpan, "alert.LoadSpan");

			// If no column-level property is Dirty there is nothing to write, so no SQL is sent at
			// all.
			if (alert.LoadSpan.IsBaseDirty == false)
			{
				return;
			}

			// Each Dirty block below appends one assignment of the form [COLUMN] = @Param followed
			// by a comma.
			System.Text.StringBuilder update = new System.Text.StringBuilder("UPDATE ALERTS SET ");

			try
			{
				// String properties here are passed without the null check that Insert applies, so
				// the value goes to AddParameter as it is.
				if (alert.LoadSpan.CountColumn.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@CountColumn", DataDefinitionsBase.CountColumnColumn, alert.CountColumn);

					update.AppendFormat("[{0}]{1}", "COUNT_COLUMN", " = @CountColumn,");
				}
				if (alert.LoadSpan.ColumnValue.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@ColumnValue", DataDefinitionsBase.ColumnValueColumn, alert.ColumnValue);

					update.AppendFormat("[{0}]{1}", "COLUMN_VALUE", " = @ColumnValue,");
				}
				if (alert.LoadSpan.Title.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@Title", DataDefinitionsBase.TitleColumn, alert.Title);

					update.AppendFormat("[{0}]{1}", "TITLE", " = @Title,");
				}
				if (alert.LoadSpan.Threshold.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@Threshold", DataDefinitionsBase.ThresholdColumn, alert.Threshold);

					update.AppendFormat("[{0}]{1}", "THRESHOLD", " = @Threshold,");
				}
				if (alert.LoadSpan.Met.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@Met", DataDefinitionsBase.MetColumn, alert.Met);

					update.AppendFormat("[{0}]{1}", "MET", " = @Met,");
				}
				if (alert.LoadSpan.AlertViaDashboard.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@AlertViaDashboard", DataDefinitionsBase.AlertViaDashboardColumn, alert.AlertViaDashboard);

					update.AppendFormat("[{0}]{1}", "ALERT_VIA_DASHBOARD", " = @AlertViaDashboard,");
				}
				if (alert.LoadSpan.AlertViaEmail.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@AlertViaEmail", DataDefinitionsBase.AlertViaEmailColumn, alert.AlertViaEmail);

					update.AppendFormat("[{0}]{1}", "ALERT_VIA_EMAIL", " = @AlertViaEmail,");
				}
				if (alert.LoadSpan.AlertViaPager.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@AlertViaPager", DataDefinitionsBase.AlertViaPagerColumn, alert.AlertViaPager);

					update.AppendFormat("[{0}]{1}", "ALERT_VIA_PAGER", " = @AlertViaPager,");
				}
				if (alert.LoadSpan.AlertedViaDashboard.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@AlertedViaDashboard", DataDefinitionsBase.AlertedViaDashboardColumn, alert.AlertedViaDashboard);

					update.AppendFormat("[{0}]{1}", "ALERTED_VIA_DASHBOARD", " = @AlertedViaDashboard,");
				}
				if (alert.LoadSpan.AlertedViaEmail.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@AlertedViaEmail", DataDefinitionsBase.AlertedViaEmailColumn, alert.AlertedViaEmail);

					update.AppendFormat("[{0}]{1}", "ALERTED_VIA_EMAIL", " = @AlertedViaEmail,");
				}
				if (alert.LoadSpan.AlertedViaPager.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@AlertedViaPager", DataDefinitionsBase.AlertedViaPagerColumn, alert.AlertedViaPager);

					update.AppendFormat("[{0}]{1}", "ALERTED_VIA_PAGER", " = @AlertedViaPager,");
				}
				// As in Insert, DateTime.MinValue is written as NULL so the unset date is stored
				// as no value.
				if (alert.LoadSpan.ReinstatementDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					if (alert.ReinstatementDate == System.DateTime.MinValue)
					{
						this.DataAccessService.AddParameter("@ReinstatementDate", DataDefinitionsBase.ReinstatementDateColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@ReinstatementDate", DataDefinitionsBase.ReinstatementDateColumn, alert.ReinstatementDate);
					}

					update.AppendFormat("[{0}]{1}", "DT_REINSTATEMENT", " = @ReinstatementDate,");
				}
				if (alert.LoadSpan.DateExceeded.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					if (alert.DateExceeded == System.DateTime.MinValue)
					{
						this.DataAccessService.AddParameter("@DateExceeded", DataDefinitionsBase.DateExceededColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@DateExceeded", DataDefinitionsBase.DateExceededColumn, alert.DateExceeded);
					}

					update.AppendFormat("[{0}]{1}", "DT_MET", " = @DateExceeded,");
				}
				if (alert.LoadSpan.ValueWhenExceeded.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@ValueWhenExceeded", DataDefinitionsBase.ValueWhenExceededColumn, alert.ValueWhenExceeded);

					update.AppendFormat("[{0}]{1}", "VALUE_WHEN_MET", " = @ValueWhenExceeded,");
				}
				if (alert.LoadSpan.IsTotalAlert.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@IsTotalAlert", DataDefinitionsBase.IsTotalAlertColumn, alert.IsTotalAlert);

					update.AppendFormat("[{0}]{1}", "IS_TOTAL_ALERT", " = @IsTotalAlert,");
				}
				if (alert.LoadSpan.ReinstatementInterval.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@ReinstatementInterval", DataDefinitionsBase.ReinstatementIntervalColumn, alert.ReinstatementInterval);

					update.AppendFormat("[{0}]{1}", "REINSTATEMENT_INTERVAL", " = @ReinstatementInterval,");
				}
				// The enum is sent as its integer value, matching what Insert writes and what
				// LoadFromReader casts back.
				if (alert.LoadSpan.AlertComparison.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@AlertComparison", DataDefinitionsBase.AlertComparisonColumn, (int)alert.AlertComparison);

					update.AppendFormat("[{0}]{1}", "COMPARISON_TYPE", " = @AlertComparison,");
				}
				if (alert.LoadSpan.DatePart.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@DatePart", DataDefinitionsBase.DatePartColumn, (int)alert.DatePart);

					update.AppendFormat("[{0}]{1}", "DATE_PART", " = @DatePart,");
				}
				// Writes NULL when the referenced Query is marked new, since a new entity has no
				// row to point to; otherwise its Identifier is stored.
				if (alert.LoadSpan.Query.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					if (alert.Query.IsNew)
					{
						this.DataAccessService.AddParameter("@QueryIdentifier", DataDefinitionsBase.QueryIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@QueryIdentifier", DataDefinitionsBase.QueryIdentifierColumn, alert.Query.Identifier);
					}

					update.AppendFormat("[{0}]{1}", "ID_QUERY", " = @QueryIdentifier,");
				}
				if (alert.LoadSpan.Author.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					if (alert.Author.IsNew)
					{
						this.DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, alert.Author.Identifier);
					}

					update.AppendFormat("[{0}]{1}", "ID_AUTHOR", " = @AuthorIdentifier,");
				}
				if (alert.LoadSpan.Assignee.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					if (alert.Assignee.IsNew)
					{
						this.DataAccessService.AddParameter("@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, alert.Assignee.Identifier);
					}

					update.AppendFormat("[{0}]{1}", "ID_ASSIGNEE", " = @AssigneeIdentifier,");
				}
				if (alert.LoadSpan.Parent.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					if (alert.Parent.IsNew)
					{
						this.DataAccessService.AddParameter("@ParentIdentifier", DataDefinitionsBase.ParentIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@ParentIdentifier", DataDefinitionsBase.ParentIdentifierColumn, alert.Parent.Identifier);
					}

					update.AppendFormat("[{0}]{1}", "ID_PARENT", " = @ParentIdentifier,");
				}
				if (alert.LoadSpan.EmailCustomNotification.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					if (alert.EmailCustomNotification.IsNew)
					{
						this.DataAccessService.AddParameter("@EmailCustomNotificationIdentifier", DataDefinitionsBase.EmailCustomNotificationIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@EmailCustomNotificationIdentifier", DataDefinitionsBase.EmailCustomNotificationIdentifierColumn, alert.EmailCustomNotification.Identifier);
					}

					update.AppendFormat("[{0}]{1}", "ID_EMAIL_CUSTOM_NOTIFICATION", " = @EmailCustomNotificationIdentifier,");
				}
				if (alert.LoadSpan.PagerCustomNotification.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					if (alert.PagerCustomNotification.IsNew)
					{
						this.DataAccessService.AddParameter("@PagerCustomNotificationIdentifier", DataDefinitionsBase.PagerCustomNotificationIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@PagerCustomNotificationIdentifier", DataDefinitionsBase.PagerCustomNotificationIdentifierColumn, alert.PagerCustomNotification.Identifier);
					}

					update.AppendFormat("[{0}]{1}", "ID_PAGER_CUSTOM_NOTIFICATION", " = @PagerCustomNotificationIdentifier,");
				}

				// Removes the last trailing comma. Example with Title and Threshold dirty: UPDATE
				// ALERTS SET [TITLE] = @Title,[THRESHOLD] = @Threshold WHERE ID = @identifier.
				update.Remove(update.Length - 1, 1);
				update.Append(" WHERE ID = @identifier");

				// The key parameter is added after the SET parameters; the names are distinct, so
				// order does not matter to the SQL, only that it is added before Execute.
				this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, alert.Identifier);

				this.DataAccessService.Execute(System.Data.CommandType.Text, update.ToString());
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				// Same rule as Insert: a single retry for error 1205 only, anything else
				// propagates.
				if (reTryOnSqlException == true && sqlException.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", System.Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), Fenvolia.LoggingManagement.LogEntryLevel.Error);

					//Pass in false to avoid recusive loop
					this.DataAccessService.ClearParameters();
					// Parameters are cleared first because the retry rebuilds the statement and
					// adds every parameter again.
					this.Update(alert, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Always empties the parameter set so a later command on the shared service starts
				// clean.
				this.DataAccessService.ClearParameters();
			}
		}
		#endregion


		#region Load Methods

		protected Fenvolia.cSupport.Entities.Alert Load(Fenvolia.cSupport.Entities.Generated.AlertBase alert)
		{
			this.ValidateEntity(alert, "alert");

			// An EntityQuery with only CustomWhereCondition set; with EnablePaging and
			// SortExpression left unset, GetSelectStatement adds no paging wrapper and no ORDER
			// BY.
			EntityQuery entityQuery = new EntityQuery();
			// Qualified as ALERTS.ID = @identifier so the condition stays unambiguous if joins are
			// added for other tables.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", "ALERTS", "ID");

			try
			{
				// Added before the call below because GetReader executes the SELECT immediately
				// and needs the parameter in place.
				this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, alert.Identifier);

				return this.Load(alert, entityQuery);
			}
			finally
			{
				// The parameter is removed only here, after any retry inside Load has already run
				// with it.
				this.DataAccessService.ClearParameters();
			}
		}


		/// <summary>
		/// Loads into an existing entity with a caller-supplied query, allowing one retry on error
		/// 1205.
		/// </summary>
		protected Fenvolia.cSupport.Entities.Alert Load(Fenvolia.cSupport.Entities.Generated.AlertBase alert, EntityQuery entityQuery)
		{
			return this.Load(alert, entityQuery, true);
		}

		/// <summary>
		/// Opens a reader for the entity's load span and query and copies the first row into the
		/// given entity. Unlike the load-span overload below, finding no row is treated as an
		/// error.
		/// </summary>
		private Fenvolia.cSupport.Entities.Alert Load(Fenvolia.cSupport.Entities.Generated.AlertBase alert, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateEntity(alert, "alert");

			System.Data.IDataReader reader = null;
			try
			{
				// Parameters the caller added for the query stay registered; they are not cleared
				// here, which is why a retry can run the same SQL again.
				reader = this.GetReader(alert.LoadSpan, entityQuery);
				// Only the first row is read; any further rows the query matches are ignored.
				if (reader != null && reader.Read())
				{
					// The cast to Alert succeeds only when the AlertBase passed in is really an
					// Alert instance, as it is when reached from Get or Fill.
					return this.LoadFromReader((Fenvolia.cSupport.Entities.Alert)alert, reader);
				}

				// Raised when the reader is null or empty; the identifier is attached so the log
				// shows which entity was missing.
				Fenvolia.Exceptions.EntryNotFoundException entryNotFoundException = new Fenvolia.Exceptions.EntryNotFoundException("No entry was found for the supplied Identifier.");
				entryNotFoundException.AdditionalInformation.Add("Identifier", alert.Identifier.ToString());
				throw entryNotFoundException;
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				// Error 1205 is retried once. The reader is closed before the retry so the
				// connection can be used for the new command.
				if (reTryOnSqlException == true && sqlException.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), Fenvolia.LoggingManagement.LogEntryLevel.Error);

					if (reader != null)
					{
						reader.Close();
					}
					//Pass in false to avoid recusive loop
					return this.Load(alert, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Closes the reader on every exit, including after the row has been copied and the
				// method has returned.
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Loads the first row of the query into a new Alert, allowing one retry on error 1205.
		/// </summary>
		protected Fenvolia.cSupport.Entities.Alert Load(Fenvolia.cSupport.Entities.LoadSpans.AlertLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Returns a newly built Alert for the first matching row, or null when nothing matches, so
		/// callers must check for null rather than catch EntryNotFoundException.
		/// </summary>
		private Fenvolia.cSupport.Entities.Alert Load(Fenvolia.cSupport.Entities.LoadSpans.AlertLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			System.Data.IDataReader reader = null;
			try
			{
				reader = this.GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// The identifier is read from the ID column, which GetColumnsToSelect always
					// puts first; 0 is the fallback passed to the helper.
					return this.LoadFromReader(new Fenvolia.cSupport.Entities.Alert(Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
				}

				// No row, or no reader, gives null instead of the exception thrown by the entity
				// overload.
				return null;
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				if (reTryOnSqlException == true && sqlException.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), Fenvolia.LoggingManagement.LogEntryLevel.Error);

					if (reader != null)
					{
						reader.Close();
					}
					//Pass in false to avoid recusive loop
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
		/// Uses the query's own SqlTimeout when a query is given, and 30 otherwise, as the command
		/// timeout.
		/// </summary>
		protected virtual Fenvolia.cSupport.Entities.Collections.AlertCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.AlertLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}

			return LoadCollection(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Passes the chosen timeout on and allows one retry on error 1205.
		/// </summary>
		protected virtual Fenvolia.cSupport.Entities.Collections.AlertCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.AlertLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Reads every row returned for the load span and query into a new AlertCollection; an
		/// empty result gives an empty collection, never null.
		/// </summary>
		private Fenvolia.cSupport.Entities.Collections.AlertCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.AlertLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			System.Data.IDataReader reader = null;
			Fenvolia.cSupport.Entities.Collections.AlertCollection alertCollection = new Fenvolia.cSupport.Entities.Collections.AlertCollection();

			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);
				if (reader != null && reader.Read())
				{
					// IsLoading is set to true for the duration of the adds and set back to false
					// once every row is in.
					alertCollection.IsLoading = true;

					Fenvolia.cSupport.Entities.Alert alert = null;
					do
					{
						// Each row gets its own Alert, and every one shares the same loadSpan
						// instance passed in by the caller.
						alert = new Fenvolia.cSupport.Entities.Alert(Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						alertCollection.Add(this.LoadFromReader(alert, reader));
					}
					while (reader.Read());

					alertCollection.IsLoading = false;
				}

				// Reached with an empty collection when the reader is null or has no rows.
				return alertCollection;
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				if (reTryOnSqlException == true && sqlException.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), Fenvolia.LoggingManagement.LogEntryLevel.Error);

					// The partly filled collection is discarded; the retry builds a new collection
					// from a fresh reader.
					if (reader != null)
					{
						reader.Close();
					}
					//Pass in false to avoid recusive loop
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
		#endregion


		#region GetCollectionCount Methods

		/// <summary>
		/// Counts the rows matching the query's joins and filter, using its SqlTimeout or 30 when
		/// no query is given.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}

			return GetCollectionCount(entityQuery, 30);
		}

		/// <summary>
		/// Count with an explicit command timeout, allowing one retry on error 1205.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Builds SELECT COUNT(ALERTS.ID) FROM ALERTS, adds the same joins and WHERE clause the
		/// select path would use, and runs it as a scalar. Paging and sorting are not applied, so
		/// the result is the total number of matches, not the size of one page.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			System.Text.StringBuilder sql = new System.Text.StringBuilder();
			sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "ALERTS", "ID");

			if (entityQuery != null)
			{
				// Joins come first because the WHERE clause may refer to aliases such as
				// REPS__ID_AUTHOR that only these joins introduce.
				sql.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				sql.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// Parameters the caller added for the where clause are used as they stand; this
				// method neither adds nor clears any.
				return (int)this.DataAccessService.ExecuteScalar(System.Data.CommandType.Text, sql.ToString(), commandTimeout);
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				if (reTryOnSqlException == true && sqlException.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), Fenvolia.LoggingManagement.LogEntryLevel.Error);

					//Pass in false to avoid recusive loop
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		#endregion


		#region Other Methods

		/// <summary>
		/// Opens a reader with a timeout of 30; unlike LoadCollection, this overload does not read
		/// entityQuery.SqlTimeout.
		/// </summary>
		protected System.Data.IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.AlertLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Builds the SELECT for the load span and query and runs it, handing the open reader back
		/// to the caller, who must close it; each caller here does so in a finally block.
		/// </summary>
		protected System.Data.IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.AlertLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			System.Data.IDataReader reader = null;
			string sql = this.GetSelectStatement(loadSpan, entityQuery);

			// The SQL is run with whatever parameters are already registered on DataAccessService,
			// so the caller adds any parameters the where clause refers to before calling.
			this.DataAccessService.Execute(System.Data.CommandType.Text, sql, out reader, commandTimeout);

			return reader;
		}


		/// <summary>
		/// Copies the current reader row into the entity, but only for properties that were
		/// selected. The condition on each property, Load and not Dirty, matches the one in
		/// GetColumnsToSelect, so every column read here is present in the reader and no unsaved
		/// change on the entity is overwritten. The two methods must stay in step when a property
		/// is added.
		/// </summary>
		protected Fenvolia.cSupport.Entities.Alert LoadFromReader(Fenvolia.cSupport.Entities.Alert alert, System.Data.IDataReader reader)
		{
			this.ValidateEntity(alert, "alert");

			// When the span says not to load properties, the entity is returned with only the
			// identifier it was built with.
			if (alert.LoadSpan.LoadProperties)
			{
				// Marks the entity as loading while its setters run, and clears the mark at the
				// end of the block.
				alert.SetLoadingStatus(true);

				if (alert.LoadSpan.CountColumn.Load && alert.LoadSpan.CountColumn.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// The last argument to the helper is the value used for this column when
					// nothing else is taken from the row; for strings it is the empty string.
					alert.CountColumn = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "COUNT_COLUMN", string.Empty);
				}
				if (alert.LoadSpan.ColumnValue.Load && alert.LoadSpan.ColumnValue.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					alert.ColumnValue = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "COLUMN_VALUE", string.Empty);
				}
				if (alert.LoadSpan.Title.Load && alert.LoadSpan.Title.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					alert.Title = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "TITLE", string.Empty);
				}
				if (alert.LoadSpan.Threshold.Load && alert.LoadSpan.Threshold.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					alert.Threshold = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "THRESHOLD", 0);
				}
				if (alert.LoadSpan.Met.Load && alert.LoadSpan.Met.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					alert.Met = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "MET", false);
				}
				if (alert.LoadSpan.AlertViaDashboard.Load && alert.LoadSpan.AlertViaDashboard.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					alert.AlertViaDashboard = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ALERT_VIA_DASHBOARD", false);
				}
				if (alert.LoadSpan.AlertViaEmail.Load && alert.LoadSpan.AlertViaEmail.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					alert.AlertViaEmail = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ALERT_VIA_EMAIL", false);
				}
				if (alert.LoadSpan.AlertViaPager.Load && alert.LoadSpan.AlertViaPager.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					alert.AlertViaPager = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ALERT_VIA_PAGER", false);
				}
				if (alert.LoadSpan.AlertedViaDashboard.Load && alert.LoadSpan.AlertedViaDashboard.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					alert.AlertedViaDashboard = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ALERTED_VIA_DASHBOARD", false);
				}
				if (alert.LoadSpan.AlertedViaEmail.Load && alert.LoadSpan.AlertedViaEmail.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					alert.AlertedViaEmail = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ALERTED_VIA_EMAIL", false);
				}
				if (alert.LoadSpan.AlertedViaPager.Load && alert.LoadSpan.AlertedViaPager.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					alert.AlertedViaPager = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ALERTED_VIA_PAGER", false);
				}
				if (alert.LoadSpan.ReinstatementDate.Load && alert.LoadSpan.ReinstatementDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// Dates use DateTime.MinValue as their fallback, the same value Insert and
					// Update write out as NULL.
					alert.ReinstatementDate = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "DT_REINSTATEMENT", System.DateTime.MinValue);
				}
				if (alert.LoadSpan.DateExceeded.Load && alert.LoadSpan.DateExceeded.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					alert.DateExceeded = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "DT_MET", System.DateTime.MinValue);
				}
				if (alert.LoadSpan.ValueWhenExceeded.Load && alert.LoadSpan.ValueWhenExceeded.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					alert.ValueWhenExceeded = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "VALUE_WHEN_MET", 0);
				}
				if (alert.LoadSpan.IsTotalAlert.Load && alert.LoadSpan.IsTotalAlert.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					alert.IsTotalAlert = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "IS_TOTAL_ALERT", false);
				}
				if (alert.LoadSpan.ReinstatementInterval.Load && alert.LoadSpan.ReinstatementInterval.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					alert.ReinstatementInterval = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "REINSTATEMENT_INTERVAL", 0);
				}
				if (alert.LoadSpan.AlertComparison.Load && alert.LoadSpan.AlertComparison.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// The enum is cast from the stored integer; -1 is the fallback passed to the
					// helper.
					alert.AlertComparison = (Fenvolia.cSupport.Entities.AlertComparison)Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "COMPARISON_TYPE", -1);
				}
				if (alert.LoadSpan.DatePart.Load && alert.LoadSpan.DatePart.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					alert.DatePart = (Fenvolia.cSupport.Entities.DatePart)Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "DATE_PART", -1);
				}

				// Shared by all reference blocks below; each block overwrites it before use.
				int referenceIdentifier = 0;
				if (alert.LoadSpan.Query.Load && alert.LoadSpan.Query.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					referenceIdentifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ID_QUERY", 0);
					// A positive ID means the row points at another entity; 0 or less means no
					// reference and the property gets a fresh empty entity.
					if (referenceIdentifier > 0)
					{
						// An existing reference object with the same ID is kept as it is, so
						// anything already loaded on it survives. Example: ID_QUERY 7 while
						// alert.Query.Identifier is 7 leaves the object untouched; 9 replaces it
						// with new Query(9).
						if (referenceIdentifier != alert.Query.Identifier)
						{
							alert.Query = new Fenvolia.cSupport.Entities.Query(referenceIdentifier);
						}
					}
					else
					{
						// An empty Query is used rather than null for the no-reference case.
						alert.Query = new Fenvolia.cSupport.Entities.Query();
					}
				}
				if (alert.LoadSpan.Author.Load && alert.LoadSpan.Author.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					referenceIdentifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ID_AUTHOR", 0);
					if (referenceIdentifier > 0)
					{
						if (referenceIdentifier != alert.Author.Identifier)
						{
							alert.Author = new Fenvolia.cSupport.Entities.SupportRepresentative(referenceIdentifier);
						}
					}
					else
					{
						alert.Author = new Fenvolia.cSupport.Entities.SupportRepresentative();
					}
				}
				if (alert.LoadSpan.Assignee.Load && alert.LoadSpan.Assignee.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					referenceIdentifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ID_ASSIGNEE", 0);
					if (referenceIdentifier > 0)
					{
						if (referenceIdentifier != alert.Assignee.Identifier)
						{
							alert.Assignee = new Fenvolia.cSupport.Entities.SupportRepresentative(referenceIdentifier);
						}
					}
					else
					{
						alert.Assignee = new Fenvolia.cSupport.Entities.SupportRepresentative();
					}
				}
				// Parent refers back to the ALERTS table, so the related entity is another Alert
				// built from ID_PARENT.
				if (alert.LoadSpan.Parent.Load && alert.LoadSpan.Parent.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					referenceIdentifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ID_PARENT", 0);
					if (referenceIdentifier > 0)
					{
						if (referenceIdentifier != alert.Parent.Identifier)
						{
							alert.Parent = new Fenvolia.cSupport.Entities.Alert(referenceIdentifier);
						}
					}
					else
					{
						alert.Parent = new Fenvolia.cSupport.Entities.Alert();
					}
				}
				if (alert.LoadSpan.EmailCustomNotification.Load && alert.LoadSpan.EmailCustomNotification.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					referenceIdentifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ID_EMAIL_CUSTOM_NOTIFICATION", 0);
					if (referenceIdentifier > 0)
					{
						if (referenceIdentifier != alert.EmailCustomNotification.Identifier)
						{
							alert.EmailCustomNotification = new Fenvolia.cSupport.Entities.AlertCustomNotification(referenceIdentifier);
						}
					}
					else
					{
						alert.EmailCustomNotification = new Fenvolia.cSupport.Entities.AlertCustomNotification();
					}
				}
				if (alert.LoadSpan.PagerCustomNotification.Load && alert.LoadSpan.PagerCustomNotification.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					referenceIdentifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ID_PAGER_CUSTOM_NOTIFICATION", 0);
					if (referenceIdentifier > 0)
					{
						if (referenceIdentifier != alert.PagerCustomNotification.Identifier)
						{
							alert.PagerCustomNotification = new Fenvolia.cSupport.Entities.AlertCustomNotification(referenceIdentifier);
						}
					}
					else
					{
						alert.PagerCustomNotification = new Fenvolia.cSupport.Entities.AlertCustomNotification();
					}
				}

				// Ends the loading phase started above.
				alert.SetLoadingStatus(false);
			}

			return alert;
		}


		/// <summary>
		/// Builds the full SELECT text for a load span and optional query. Without paging it is
		/// SELECT columns FROM ALERTS, joins, where clause and optional ORDER BY. With paging the
		/// same query gets a ROW_NUMBER column and is wrapped in an outer SELECT that keeps one
		/// page of rows.
		/// </summary>
		protected string GetSelectStatement(Fenvolia.cSupport.Entities.LoadSpans.AlertLoadSpan loadSpan, EntityQuery entityQuery)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			System.Text.StringBuilder sql = new System.Text.StringBuilder("SELECT ");

			// Kept in a variable because the paging wrapper below repeats the same column list in
			// its outer SELECT.
			string selectColumns = GetColumnsToSelect(loadSpan);
			sql.Append(selectColumns);

			// With paging, the ROW_NUMBER ordering defines the pages; it uses ALERTS.ID when no
			// sort expression is given, so page contents are stable.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				sql.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					sql.Append(string.Format("{0}.{1}", "ALERTS", "ID"));
				}
				else
				{
					sql.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}
				sql.Append(") as RowNum");
			}

			// The trailing space keeps the join text that follows from running into the table
			// name.
			sql.AppendFormat(" FROM {0} ", "ALERTS");

			// Joins are appended before the WHERE clause so the aliases they introduce can be used
			// in it.
			if (entityQuery != null)
			{
				sql.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				sql.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// ORDER BY is only added without paging; with paging the order is already set inside
			// ROW_NUMBER, and the outer query sorts by RowNum.
			if (entityQuery != null && string.IsNullOrEmpty(entityQuery.SortExpression) == false && entityQuery.EnablePaging == false)
			{
				sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The inner query becomes a derived table aliased ALERTS, so the ALERTS.-qualified
				// columns in selectColumns still resolve in the outer SELECT.
				sql.Insert(0, string.Format("SELECT {0} FROM (", selectColumns));

				// StartRowIndex is zero-based while ROW_NUMBER starts at 1. Example: StartRowIndex
				// 20 and MaximumRows 10 give WHERE RowNum BETWEEN 21 AND 30.
				sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", "ALERTS", (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sql.ToString();
		}

		/// <summary>
		/// Builds the comma-separated, ALERTS-qualified column list for the span, for example
		/// ALERTS.ID, ALERTS.[TITLE], ALERTS.[MET].
		/// </summary>
		protected string GetColumnsToSelect(Fenvolia.cSupport.Entities.LoadSpans.AlertLoadSpan loadSpan)
		{
			System.Text.StringBuilder sql = new System.Text.StringBuilder();

			// ID is selected first and unconditionally because every load path reads it from the
			// reader to build or identify the entity.
			sql.AppendFormat("{0}.{1}", "ALERTS", "ID");
			// Dirty properties are left out so the fresh value from the row cannot replace an
			// unsaved change; LoadFromReader skips the same properties.
			if (loadSpan.CountColumn.Load && loadSpan.CountColumn.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", "ALERTS", "COUNT_COLUMN");
			}
			if (loadSpan.ColumnValue.Load && loadSpan.ColumnValue.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", "ALERTS", "COLUMN_VALUE");
			}
			if (loadSpan.Title.Load && loadSpan.Title.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", "ALERTS", "TITLE");
			}
			if (loadSpan.Threshold.Load && loadSpan.Threshold.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", "ALERTS", "THRESHOLD");
			}
			if (loadSpan.Met.Load && loadSpan.Met.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", "ALERTS", "MET");
			}
			if (loadSpan.AlertViaDashboard.Load && loadSpan.AlertViaDashboard.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", "ALERTS", "ALERT_VIA_DASHBOARD");
			}
			if (loadSpan.AlertViaEmail.Load && loadSpan.AlertViaEmail.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", "ALERTS", "ALERT_VIA_EMAIL");
			}
			if (loadSpan.AlertViaPager.Load && loadSpan.AlertViaPager.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", "ALERTS", "ALERT_VIA_PAGER");
			}
			if (loadSpan.AlertedViaDashboard.Load && loadSpan.AlertedViaDashboard.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", "ALERTS", "ALERTED_VIA_DASHBOARD");
			}
			if (loadSpan.AlertedViaEmail.Load && loadSpan.AlertedViaEmail.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", "ALERTS", "ALERTED_VIA_EMAIL");
			}
			if (loadSpan.AlertedViaPager.Load && loadSpan.AlertedViaPager.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", "ALERTS", "ALERTED_VIA_PAGER");
			}
			if (loadSpan.ReinstatementDate.Load && loadSpan.ReinstatementDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", "ALERTS", "DT_REINSTATEMENT");
			}
			if (loadSpan.DateExceeded.Load && loadSpan.DateExceeded.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", "ALERTS", "DT_MET");
			}
			if (loadSpan.ValueWhenExceeded.Load && loadSpan.ValueWhenExceeded.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", "ALERTS", "VALUE_WHEN_MET");
			}
			if (loadSpan.IsTotalAlert.Load && loadSpan.IsTotalAlert.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", "ALERTS", "IS_TOTAL_ALERT");
			}
			if (loadSpan.ReinstatementInterval.Load && loadSpan.ReinstatementInterval.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", "ALERTS", "REINSTATEMENT_INTERVAL");
			}
			if (loadSpan.AlertComparison.Load && loadSpan.AlertComparison.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", "ALERTS", "COMPARISON_TYPE");
			}
			if (loadSpan.DatePart.Load && loadSpan.DatePart.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", "ALERTS", "DATE_PART");
			}
			if (loadSpan.Query.Load && loadSpan.Query.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", "ALERTS", "ID_QUERY");
			}
			if (loadSpan.Author.Load && loadSpan.Author.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", "ALERTS", "ID_AUTHOR");
			}
			if (loadSpan.Assignee.Load && loadSpan.Assignee.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", "ALERTS", "ID_ASSIGNEE");
			}
			if (loadSpan.Parent.Load && loadSpan.Parent.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", "ALERTS", "ID_PARENT");
			}
			if (loadSpan.EmailCustomNotification.Load && loadSpan.EmailCustomNotification.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", "ALERTS", "ID_EMAIL_CUSTOM_NOTIFICATION");
			}
			if (loadSpan.PagerCustomNotification.Load && loadSpan.PagerCustomNotification.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", "ALERTS", "ID_PAGER_CUSTOM_NOTIFICATION");
			}

			return sql.ToString();
		}


		/// <summary>
		/// Finds another Alert row whose title matches the given one ignoring case and which has
		/// the same assignee ID, loaded with the given span. Returns null when no such row exists.
		/// </summary>
		internal virtual Fenvolia.cSupport.Entities.Alert GetDuplicateEntity(Fenvolia.cSupport.Entities.Alert alert, Fenvolia.cSupport.Entities.LoadSpans.AlertLoadSpan loadSpan)
		{
			this.ValidateEntity(alert, "alert", false);
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			System.Data.IDataReader reader = null;

			// The result is passed as CustomWhereCondition and reads: ID != @identifier AND
			// LOWER([TITLE]) = LOWER(@Title) AND [ID_ASSIGNEE] = @Assignee.
			System.Text.StringBuilder temp = new System.Text.StringBuilder();
			temp.Append("ID");
			temp.Append(" != @identifier ");

			try
			{
				// Excluding the entity's own ID stops a saved alert from being reported as its own
				// duplicate.
				this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, alert.Identifier);

				this.DataAccessService.AddParameter("@Title", DataDefinitionsBase.TitleColumn, alert.Title);
				// Both sides are lowercased so titles that differ only in letter case count as
				// duplicates.
				temp.Append(" AND LOWER(");
				temp.AppendFormat("[{0}]", "TITLE");
				temp.Append(") = LOWER(@Title)");
				// The assignee is compared by its Identifier value, read directly from
				// alert.Assignee.
				this.DataAccessService.AddParameter("@Assignee", DataDefinitionsBase.AssigneeIdentifierColumn, alert.Assignee.Identifier);
				temp.Append(" AND ");
				temp.AppendFormat("[{0}]", "ID_ASSIGNEE");
				temp.Append(" = @Assignee");

				EntityQuery tempQuery = new EntityQuery();
				tempQuery.CustomWhereCondition = temp.ToString();

				// The reader runs while all three parameters are still registered; they are
				// cleared only in the finally block.
				reader = this.GetReader(loadSpan, tempQuery);
				if (reader != null && reader.Read())
				{
					// Only the first matching row is returned, even if several rows share the same
					// title and assignee.
					Fenvolia.cSupport.Entities.Alert duplicateAlert = new Fenvolia.cSupport.Entities.Alert(Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
					return this.LoadFromReader(duplicateAlert, reader);
				}

				return null;
			}
			finally
			{
				// Clears the three parameters and closes the reader on every path, including when
				// a duplicate is returned.
				this.DataAccessService.ClearParameters();
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
		#endregion


		/// <summary>
		/// Column names, typed column descriptions and property-path resolution for the ALERTS
		/// table. Its two static methods are passed as delegates to EntityQuery so sort, filter and
		/// join text written in property names becomes SQL with column names and table aliases.
		/// </summary>
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// Used as the default table alias whenever a caller passes none.
			/// </summary>
			public const string Table = "ALERTS";

			/// <summary>
			/// These column-name constants are combined with table aliases by ResolvePropertyName
			/// and AddJoinsForPropertyName.
			/// </summary>
			public const string Identifier = "ID";
			public const string CountColumn = "COUNT_COLUMN";
			public const string ColumnValue = "COLUMN_VALUE";
			public const string Title = "TITLE";
			public const string Threshold = "THRESHOLD";
			public const string Met = "MET";
			public const string AlertViaDashboard = "ALERT_VIA_DASHBOARD";
			public const string AlertViaEmail = "ALERT_VIA_EMAIL";
			public const string AlertViaPager = "ALERT_VIA_PAGER";
			public const string AlertedViaDashboard = "ALERTED_VIA_DASHBOARD";
			public const string AlertedViaEmail = "ALERTED_VIA_EMAIL";
			public const string AlertedViaPager = "ALERTED_VIA_PAGER";
			public const string ReinstatementDate = "DT_REINSTATEMENT";
			public const string DateExceeded = "DT_MET";
			public const string ValueWhenExceeded = "VALUE_WHEN_MET";
			public const string IsTotalAlert = "IS_TOTAL_ALERT";
			public const string ReinstatementInterval = "REINSTATEMENT_INTERVAL";
			public const string AlertComparison = "COMPARISON_TYPE";
			public const string DatePart = "DATE_PART";
			public const string QueryIdentifier = "ID_QUERY";
			public const string AuthorIdentifier = "ID_AUTHOR";
			public const string AssigneeIdentifier = "ID_ASSIGNEE";
			public const string ParentIdentifier = "ID_PARENT";
			public const string EmailCustomNotificationIdentifier = "ID_EMAIL_CUSTOM_NOTIFICATION";
			public const string PagerCustomNotificationIdentifier = "ID_PAGER_CUSTOM_NOTIFICATION";


			/// <summary>
			/// Each ColumnInfo gives the column name, the parameter type and, where set, the size
			/// used when a parameter for that column is added.
			/// </summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo IdentifierColumn = new Fenvolia.Data.Access.ColumnInfo("ID", Fenvolia.Data.Access.ParameterType.Int);
			/// <summary>
			/// NVarChar with a size of 100; Title below uses 50.
			/// </summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo CountColumnColumn = new Fenvolia.Data.Access.ColumnInfo("COUNT_COLUMN", Fenvolia.Data.Access.ParameterType.NVarChar, 100);
			public static readonly Fenvolia.Data.Access.ColumnInfo ColumnValueColumn = new Fenvolia.Data.Access.ColumnInfo("COLUMN_VALUE", Fenvolia.Data.Access.ParameterType.NVarChar, 100);
			public static readonly Fenvolia.Data.Access.ColumnInfo TitleColumn = new Fenvolia.Data.Access.ColumnInfo("TITLE", Fenvolia.Data.Access.ParameterType.NVarChar, 50);
			public static readonly Fenvolia.Data.Access.ColumnInfo ThresholdColumn = new Fenvolia.Data.Access.ColumnInfo("THRESHOLD", Fenvolia.Data.Access.ParameterType.Int, 4);
			public static readonly Fenvolia.Data.Access.ColumnInfo MetColumn = new Fenvolia.Data.Access.ColumnInfo("MET", Fenvolia.Data.Access.ParameterType.Bit, 1);
			public static readonly Fenvolia.Data.Access.ColumnInfo AlertViaDashboardColumn = new Fenvolia.Data.Access.ColumnInfo("ALERT_VIA_DASHBOARD", Fenvolia.Data.Access.ParameterType.Bit, 1);
			public static readonly Fenvolia.Data.Access.ColumnInfo AlertViaEmailColumn = new Fenvolia.Data.Access.ColumnInfo("ALERT_VIA_EMAIL", Fenvolia.Data.Access.ParameterType.Bit, 1);
			public static readonly Fenvolia.Data.Access.ColumnInfo AlertViaPagerColumn = new Fenvolia.Data.Access.ColumnInfo("ALERT_VIA_PAGER", Fenvolia.Data.Access.ParameterType.Bit, 1);
			public static readonly Fenvolia.Data.Access.ColumnInfo AlertedViaDashboardColumn = new Fenvolia.Data.Access.ColumnInfo("ALERTED_VIA_DASHBOARD", Fenvolia.Data.Access.ParameterType.Bit, 1);
			public static readonly Fenvolia.Data.Access.ColumnInfo AlertedViaEmailColumn = new Fenvolia.Data.Access.ColumnInfo("ALERTED_VIA_EMAIL", Fenvolia.Data.Access.ParameterType.Bit, 1);
			public static readonly Fenvolia.Data.Access.ColumnInfo AlertedViaPagerColumn = new Fenvolia.Data.Access.ColumnInfo("ALERTED_VIA_PAGER", Fenvolia.Data.Access.ParameterType.Bit, 1);
			/// <summary>
			/// DateTime columns with size 8, used by both date properties that map MinValue to
			/// NULL.
			/// </summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo ReinstatementDateColumn = new Fenvolia.Data.Access.ColumnInfo("DT_REINSTATEMENT", Fenvolia.Data.Access.ParameterType.DateTime, 8);
			public static readonly Fenvolia.Data.Access.ColumnInfo DateExceededColumn = new Fenvolia.Data.Access.ColumnInfo("DT_MET", Fenvolia.Data.Access.ParameterType.DateTime, 8);
			public static readonly Fenvolia.Data.Access.ColumnInfo ValueWhenExceededColumn = new Fenvolia.Data.Access.ColumnInfo("VALUE_WHEN_MET", Fenvolia.Data.Access.ParameterType.Int, 4);
			public static readonly Fenvolia.Data.Access.ColumnInfo IsTotalAlertColumn = new Fenvolia.Data.Access.ColumnInfo("IS_TOTAL_ALERT", Fenvolia.Data.Access.ParameterType.Bit, 1);
			public static readonly Fenvolia.Data.Access.ColumnInfo ReinstatementIntervalColumn = new Fenvolia.Data.Access.ColumnInfo("REINSTATEMENT_INTERVAL", Fenvolia.Data.Access.ParameterType.Int, 4);
			/// <summary>
			/// Enum-backed columns are declared as Int, matching the integer cast on write.
			/// </summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo AlertComparisonColumn = new Fenvolia.Data.Access.ColumnInfo("COMPARISON_TYPE", Fenvolia.Data.Access.ParameterType.Int);
			public static readonly Fenvolia.Data.Access.ColumnInfo DatePartColumn = new Fenvolia.Data.Access.ColumnInfo("DATE_PART", Fenvolia.Data.Access.ParameterType.Int);
			public static readonly Fenvolia.Data.Access.ColumnInfo QueryIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo("ID_QUERY", Fenvolia.Data.Access.ParameterType.Int);
			public static readonly Fenvolia.Data.Access.ColumnInfo AuthorIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo("ID_AUTHOR", Fenvolia.Data.Access.ParameterType.Int);
			public static readonly Fenvolia.Data.Access.ColumnInfo AssigneeIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo("ID_ASSIGNEE", Fenvolia.Data.Access.ParameterType.Int);
			public static readonly Fenvolia.Data.Access.ColumnInfo ParentIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo("ID_PARENT", Fenvolia.Data.Access.ParameterType.Int);
			public static readonly Fenvolia.Data.Access.ColumnInfo EmailCustomNotificationIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo("ID_EMAIL_CUSTOM_NOTIFICATION", Fenvolia.Data.Access.ParameterType.Int);
			public static readonly Fenvolia.Data.Access.ColumnInfo PagerCustomNotificationIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo("ID_PAGER_CUSTOM_NOTIFICATION", Fenvolia.Data.Access.ParameterType.Int);



			/// <summary>
			/// Turns a property path or a sort/filter fragment into an alias-qualified column.
			/// Paths with a reference prefix are handed to the related type's resolver under an
			/// alias built as table__foreignKey, the same alias AddJoinsForPropertyName gives the
			/// join. Plain names are matched against this table's properties; anything unmatched
			/// throws NotSupportedException.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A null or empty alias means the main table, so plain names resolve to
				// ALERTS.COLUMN.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				string temp = tableAlias + ".";
				// The prefix is removed and the rest is resolved under the alias
				// QUERIES__ID_QUERY, which matches the join alias created for Query paths.
				if (valueContainingPropertyName.StartsWith("Query."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Query.", string.Empty);
					return QueryProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "QUERIES", QueryIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("Author."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Author.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", AuthorIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("Assignee."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Assignee.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", AssigneeIdentifier));
				}
				// Parent points back at this table, so the method calls itself with the alias
				// ALERTS__ID_PARENT. Example: Parent.Title resolves to ALERTS__ID_PARENT.TITLE.
				if (valueContainingPropertyName.StartsWith("Parent."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Parent.", string.Empty);
					return ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", Table, ParentIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("EmailCustomNotification."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("EmailCustomNotification.", string.Empty);
					return AlertCustomNotificationProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "ALERT_CUSTOM_NOTIFICATIONS", EmailCustomNotificationIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("PagerCustomNotification."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("PagerCustomNotification.", string.Empty);
					return AlertCustomNotificationProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "ALERT_CUSTOM_NOTIFICATIONS", PagerCustomNotificationIdentifier));
				}

				// A match needs the whole value to be the name, or the name followed by a space,
				// so Title ASC matches Title while TitleX does not. Replace then swaps every
				// occurrence of the name. Example: Identifier DESC with no alias becomes ALERTS.ID
				// DESC.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", temp + Identifier);
				}
				if (valueContainingPropertyName.Equals("CountColumn") || valueContainingPropertyName.StartsWith("CountColumn "))
				{
					return valueContainingPropertyName.Replace("CountColumn", temp + CountColumn);
				}
				if (valueContainingPropertyName.Equals("ColumnValue") || valueContainingPropertyName.StartsWith("ColumnValue "))
				{
					return valueContainingPropertyName.Replace("ColumnValue", temp + ColumnValue);
				}
				if (valueContainingPropertyName.Equals("Title") || valueContainingPropertyName.StartsWith("Title "))
				{
					return valueContainingPropertyName.Replace("Title", temp + Title);
				}
				if (valueContainingPropertyName.Equals("Threshold") || valueContainingPropertyName.StartsWith("Threshold "))
				{
					return valueContainingPropertyName.Replace("Threshold", temp + Threshold);
				}
				// The trailing space test keeps Met from matching longer names that start with the
				// same letters. Example: Met DESC becomes ALERTS.MET DESC.
				if (valueContainingPropertyName.Equals("Met") || valueContainingPropertyName.StartsWith("Met "))
				{
					return valueContainingPropertyName.Replace("Met", temp + Met);
				}
				if (valueContainingPropertyName.Equals("AlertViaDashboard") || valueContainingPropertyName.StartsWith("AlertViaDashboard "))
				{
					return valueContainingPropertyName.Replace("AlertViaDashboard", temp + AlertViaDashboard);
				}
				if (valueContainingPropertyName.Equals("AlertViaEmail") || valueContainingPropertyName.StartsWith("AlertViaEmail "))
				{
					return valueContainingPropertyName.Replace("AlertViaEmail", temp + AlertViaEmail);
				}
				if (valueContainingPropertyName.Equals("AlertViaPager") || valueContainingPropertyName.StartsWith("AlertViaPager "))
				{
					return valueContainingPropertyName.Replace("AlertViaPager", temp + AlertViaPager);
				}
				if (valueContainingPropertyName.Equals("AlertedViaDashboard") || valueContainingPropertyName.StartsWith("AlertedViaDashboard "))
				{
					return valueContainingPropertyName.Replace("AlertedViaDashboard", temp + AlertedViaDashboard);
				}
				if (valueContainingPropertyName.Equals("AlertedViaEmail") || valueContainingPropertyName.StartsWith("AlertedViaEmail "))
				{
					return valueContainingPropertyName.Replace("AlertedViaEmail", temp + AlertedViaEmail);
				}
				if (valueContainingPropertyName.Equals("AlertedViaPager") || valueContainingPropertyName.StartsWith("AlertedViaPager "))
				{
					return valueContainingPropertyName.Replace("AlertedViaPager", temp + AlertedViaPager);
				}
				if (valueContainingPropertyName.Equals("ReinstatementDate") || valueContainingPropertyName.StartsWith("ReinstatementDate "))
				{
					return valueContainingPropertyName.Replace("ReinstatementDate", temp + ReinstatementDate);
				}
				if (valueContainingPropertyName.Equals("DateExceeded") || valueContainingPropertyName.StartsWith("DateExceeded "))
				{
					return valueContainingPropertyName.Replace("DateExceeded", temp + DateExceeded);
				}
				if (valueContainingPropertyName.Equals("ValueWhenExceeded") || valueContainingPropertyName.StartsWith("ValueWhenExceeded "))
				{
					return valueContainingPropertyName.Replace("ValueWhenExceeded", temp + ValueWhenExceeded);
				}
				if (valueContainingPropertyName.Equals("IsTotalAlert") || valueContainingPropertyName.StartsWith("IsTotalAlert "))
				{
					return valueContainingPropertyName.Replace("IsTotalAlert", temp + IsTotalAlert);
				}
				if (valueContainingPropertyName.Equals("ReinstatementInterval") || valueContainingPropertyName.StartsWith("ReinstatementInterval "))
				{
					return valueContainingPropertyName.Replace("ReinstatementInterval", temp + ReinstatementInterval);
				}
				if (valueContainingPropertyName.Equals("AlertComparison") || valueContainingPropertyName.StartsWith("AlertComparison "))
				{
					return valueContainingPropertyName.Replace("AlertComparison", temp + AlertComparison);
				}
				if (valueContainingPropertyName.Equals("DatePart") || valueContainingPropertyName.StartsWith("DatePart "))
				{
					return valueContainingPropertyName.Replace("DatePart", temp + DatePart);
				}

				// Reached for any name not listed above, including a reference name used without a
				// following dot and property.
				throw new System.NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// Adds the JOIN clauses that the property path needs to the shared joins list, then
			/// passes the rest of the path to the related type so deeper joins are added as well.
			/// innerJoin picks INNER or LEFT OUTER. A join is added only if no entry in the list
			/// already contains its alias, so a path used several times in one query yields one
			/// join.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, System.Collections.Generic.List<string> joins, bool innerJoin, string tableAlias)
			{
				string joinTableAlias = null;
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				// Example with the default alias and innerJoin false: Query.X adds LEFT OUTER JOIN
				// QUERIES AS QUERIES__ID_QUERY ON ALERTS.ID_QUERY = QUERIES__ID_QUERY.ID.
				if (valueContainingPropertyName.StartsWith("Query."))
				{
					joinTableAlias = string.Format("{0}__{1}", "QUERIES", DataDefinitionsBase.QueryIdentifier);
					// TrueForAll returns true when no existing join mentions this alias, which is
					// the only case in which a new join is added.
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "QUERIES", joinTableAlias, tableAlias, DataDefinitionsBase.QueryIdentifier, DataDefinitionsBase.Identifier));
					}

					// After the prefix is removed, the remainder is passed on with the new alias
					// as the parent table, so the related table's joins hang off
					// QUERIES__ID_QUERY.
					valueContainingPropertyName = valueContainingPropertyName.Replace("Query.", string.Empty);
					QueryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("Author."))
				{
					// Author and Assignee both join REPS but under different aliases,
					// REPS__ID_AUTHOR and REPS__ID_ASSIGNEE, so both can appear in one query.
					joinTableAlias = string.Format("{0}__{1}", "REPS", DataDefinitionsBase.AuthorIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, DataDefinitionsBase.AuthorIdentifier, DataDefinitionsBase.Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("Author.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("Assignee."))
				{
					joinTableAlias = string.Format("{0}__{1}", "REPS", DataDefinitionsBase.AssigneeIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, DataDefinitionsBase.AssigneeIdentifier, DataDefinitionsBase.Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("Assignee.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				// A self-join of ALERTS under the alias ALERTS__ID_PARENT, followed by a recursive
				// call for the rest of the path.
				if (valueContainingPropertyName.StartsWith("Parent."))
				{
					joinTableAlias = string.Format("{0}__{1}", DataDefinitionsBase.Table, DataDefinitionsBase.ParentIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", DataDefinitionsBase.Table, joinTableAlias, tableAlias, DataDefinitionsBase.ParentIdentifier, DataDefinitionsBase.Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("Parent.", string.Empty);
					AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				// The two custom-notification paths add only their own join to
				// ALERT_CUSTOM_NOTIFICATIONS under separate aliases and do not pass the rest of
				// the path on.
				if (valueContainingPropertyName.StartsWith("EmailCustomNotification."))
				{
					joinTableAlias = string.Format("{0}__{1}", "ALERT_CUSTOM_NOTIFICATIONS", DataDefinitionsBase.EmailCustomNotificationIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "ALERT_CUSTOM_NOTIFICATIONS", joinTableAlias, tableAlias, DataDefinitionsBase.EmailCustomNotificationIdentifier, DataDefinitionsBase.Identifier));
					}
				}
				if (valueContainingPropertyName.StartsWith("PagerCustomNotification."))
				{
					joinTableAlias = string.Format("{0}__{1}", "ALERT_CUSTOM_NOTIFICATIONS", DataDefinitionsBase.PagerCustomNotificationIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "ALERT_CUSTOM_NOTIFICATIONS", joinTableAlias, tableAlias, DataDefinitionsBase.PagerCustomNotificationIdentifier, DataDefinitionsBase.Identifier));
					}
				}
			}
		}
	}
}
