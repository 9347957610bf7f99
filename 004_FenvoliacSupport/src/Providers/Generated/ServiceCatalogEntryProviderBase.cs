/*
 * Maps ServiceCatalogEntry objects to rows of the SERVICE_CATALOG_ENTRIES table by building SQL
 * text at runtime and running it through the inherited DataAccessService. Each entity's LoadSpan
 * drives every statement: dirty fields become INSERT columns or UPDATE assignments, while fields
 * marked to load and not dirty become SELECT columns that LoadFromReader then copies back.
 * Parameters sit on DataAccessService between the AddParameter calls and the Execute that uses
 * them, so each path that adds parameters clears them in a finally block. Every database call
 * retries once when a SqlException carries number 1205, logging a warning first. The nested
 * DataDefinitionsBase holds column names and types, plus helpers that turn property paths in
 * queries into table.column text and join clauses.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Represents the base class of the most derived ServiceCatalogEntryProvider implementation.
	/// </summary>
	internal abstract class ServiceCatalogEntryProviderBase : ProviderBase
	{
		// Methods

		#region Get, Fill

		/// <summary>
		/// Gets an instance of <see cref="ServiceCatalogEntry"/> that is populated with loaded dependencies as per the specified load span.
		/// </summary>
		/// <param name="identifier">Identifies the ServiceCatalogEntry resource to fetch.</param>
		/// <param name="loadSpan">A <see cref="ServiceCatalogEntryLoadSpan"/> that identifies which dependencies should be populated.</param>
		/// <returns>An instance of <see cref="ServiceCatalogEntry"/> that is populated with loaded dependencies as per the specified load span.</returns>
		internal virtual ServiceCatalogEntry Get(int identifier, ServiceCatalogEntryLoadSpan loadSpan)
		{
			// Get builds a fresh entity that carries only the identifier and the requested span,
			// then hands it to Load. Load fills it from the single matching row, so when no row
			// matches the caller gets EntryNotFoundException rather than a null result.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ServiceCatalogEntry serviceCatalogEntry = new ServiceCatalogEntry(identifier, loadSpan);
			// The object returned is the same instance created on the line above, because Load
			// returns whatever LoadFromReader filled.
			return Load(serviceCatalogEntry);
		}

		/// <summary>
		/// Fill an instance of <see cref="ServiceCatalogEntry"/> in accordance with its LoadSpan property.
		/// </summary>
		/// <param name="serviceCatalogEntry">An instance of <see cref="ServiceCatalogEntry"/> whose loaded dependencies are defined by its LoadSpan property.</param>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.ServiceCatalogEntryBase serviceCatalogEntry)
		{
			// Fill reuses the caller's object, so its own Identifier picks the row and its
			// LoadSpan picks the columns. The entity Load returns is this same instance, so the
			// result is discarded. A missing row surfaces as EntryNotFoundException thrown from
			// Load.
			Load(serviceCatalogEntry);
		}

		#endregion

		#region Insert

		/// <summary>
		/// Passes true so that one retry is allowed when the first attempt fails with SqlException
		/// number 1205. On success the entity's identifier is replaced by the key the database
		/// generated for the new row.
		/// </summary>
		internal virtual void Insert(ServiceCatalogEntry serviceCatalogEntry)
		{
			this.Insert(serviceCatalogEntry, true);
		}

		/// <summary>
		/// reTryOnSqlException is true only on the first attempt. The recursive retry passes false,
		/// so the statement runs at most twice and a second failure propagates to the caller.
		/// </summary>
		private void Insert(ServiceCatalogEntry serviceCatalogEntry, bool reTryOnSqlException)
		{
			ValidateEntity(serviceCatalogEntry, "serviceCatalogEntry", false);
			this.ValidateLoadSpan(serviceCatalogEntry.LoadSpan, "serviceCatalogEntry.LoadSpan");

			// Stays 0 unless the output parameter is read back. It is written to the entity only
			// after the try block completes without throwing.
			int newID = 0;

			try
			{
				StringBuilder SQLStatement =
					new StringBuilder("INSERT INTO SERVICE_CATALOG_ENTRIES");

				// if the object is clean just insert default values for all fields
				if (serviceCatalogEntry.LoadSpan.IsDirty)
				{
					// Column names and parameter placeholders are built in two parallel builders,
					// and each entry ends in a comma, so the Nth column always pairs with the Nth
					// placeholder. Example: with only Name and Position dirty, the builders hold
					// ([NAME],[POSITION], and VALUES (@Name,@Position, before the trim below.
					SQLStatement.Append(" (");
					StringBuilder SQLValues = new StringBuilder(" VALUES (");

					// Only fields whose span state is Dirty are written; all other columns take
					// the table's own defaults. A null string is sent explicitly as DBNull.Value,
					// so the column is set to NULL.
					if (serviceCatalogEntry.LoadSpan.Name.State == LoadSpanState.Dirty)
					{
						if (serviceCatalogEntry.Name == null)
						{
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, serviceCatalogEntry.Name);
						}
						SQLStatement.AppendFormat("[{0}],", DataDefinitionsBase.Name);
						SQLValues.Append("@Name,");
					}
					// Boolean and numeric fields are value types, so they are sent without a null
					// check. The same holds for IsRadioButton, AssociatedCost and Position.
					if (serviceCatalogEntry.LoadSpan.Required.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Required", DataDefinitionsBase.RequiredColumn, serviceCatalogEntry.Required);
						SQLStatement.AppendFormat("[{0}],", DataDefinitionsBase.Required);
						SQLValues.Append("@Required,");
					}
					if (serviceCatalogEntry.LoadSpan.IsRadioButton.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@IsRadioButton", DataDefinitionsBase.IsRadioButtonColumn, serviceCatalogEntry.IsRadioButton);
						SQLStatement.AppendFormat("[{0}],", DataDefinitionsBase.IsRadioButton);
						SQLValues.Append("@IsRadioButton,");
					}
					if (serviceCatalogEntry.LoadSpan.Description.State == LoadSpanState.Dirty)
					{
						if (serviceCatalogEntry.Description == null)
						{
							DataAccessService.AddParameter("@Description", DataDefinitionsBase.DescriptionColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Description", DataDefinitionsBase.DescriptionColumn, serviceCatalogEntry.Description);
						}
						SQLStatement.AppendFormat("[{0}],", DataDefinitionsBase.Description);
						SQLValues.Append("@Description,");
					}
					if (serviceCatalogEntry.LoadSpan.HeaderTitle.State == LoadSpanState.Dirty)
					{
						if (serviceCatalogEntry.HeaderTitle == null)
						{
							DataAccessService.AddParameter("@HeaderTitle", DataDefinitionsBase.HeaderTitleColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@HeaderTitle", DataDefinitionsBase.HeaderTitleColumn, serviceCatalogEntry.HeaderTitle);
						}
						SQLStatement.AppendFormat("[{0}],", DataDefinitionsBase.HeaderTitle);
						SQLValues.Append("@HeaderTitle,");
					}
					if (serviceCatalogEntry.LoadSpan.Header.State == LoadSpanState.Dirty)
					{
						if (serviceCatalogEntry.Header == null)
						{
							DataAccessService.AddParameter("@Header", DataDefinitionsBase.HeaderColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Header", DataDefinitionsBase.HeaderColumn, serviceCatalogEntry.Header);
						}
						SQLStatement.AppendFormat("[{0}],", DataDefinitionsBase.Header);
						SQLValues.Append("@Header,");
					}
					if (serviceCatalogEntry.LoadSpan.FooterTitle.State == LoadSpanState.Dirty)
					{
						if (serviceCatalogEntry.FooterTitle == null)
						{
							DataAccessService.AddParameter("@FooterTitle", DataDefinitionsBase.FooterTitleColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@FooterTitle", DataDefinitionsBase.FooterTitleColumn, serviceCatalogEntry.FooterTitle);
						}
						SQLStatement.AppendFormat("[{0}],", DataDefinitionsBase.FooterTitle);
						SQLValues.Append("@FooterTitle,");
					}
					if (serviceCatalogEntry.LoadSpan.Footer.State == LoadSpanState.Dirty)
					{
						if (serviceCatalogEntry.Footer == null)
						{
							DataAccessService.AddParameter("@Footer", DataDefinitionsBase.FooterColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Footer", DataDefinitionsBase.FooterColumn, serviceCatalogEntry.Footer);
						}
						SQLStatement.AppendFormat("[{0}],", DataDefinitionsBase.Footer);
						SQLValues.Append("@Footer,");
					}
					if (serviceCatalogEntry.LoadSpan.AssociatedCost.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AssociatedCost", DataDefinitionsBase.AssociatedCostColumn, serviceCatalogEntry.AssociatedCost);
						SQLStatement.AppendFormat("[{0}],", DataDefinitionsBase.AssociatedCost);
						SQLValues.Append("@AssociatedCost,");
					}
					if (serviceCatalogEntry.LoadSpan.Link.State == LoadSpanState.Dirty)
					{
						if (serviceCatalogEntry.Link == null)
						{
							DataAccessService.AddParameter("@Link", DataDefinitionsBase.LinkColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Link", DataDefinitionsBase.LinkColumn, serviceCatalogEntry.Link);
						}
						SQLStatement.AppendFormat("[{0}],", DataDefinitionsBase.Link);
						SQLValues.Append("@Link,");
					}
					if (serviceCatalogEntry.LoadSpan.Position.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Position", DataDefinitionsBase.PositionColumn, serviceCatalogEntry.Position);
						SQLStatement.AppendFormat("[{0}],", DataDefinitionsBase.Position);
						SQLValues.Append("@Position,");
					}
					// For reference fields, the foreign key column receives the related object's
					// Identifier. A null reference, or a related object that reports IsNew, is
					// written as NULL instead. The same rule repeats for PurchaseTemplate,
					// ServiceCatalog, Parent, ConfigurationItem, the image and the thumbnail.
					if (serviceCatalogEntry.LoadSpan.ChangeTemplate.State == LoadSpanState.Dirty)
					{
						if (serviceCatalogEntry.ChangeTemplate == null || serviceCatalogEntry.ChangeTemplate.IsNew)
						{
							DataAccessService.AddParameter("@ChangeTemplateIdentifier", DataDefinitionsBase.ChangeTemplateIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ChangeTemplateIdentifier", DataDefinitionsBase.ChangeTemplateIdentifierColumn, serviceCatalogEntry.ChangeTemplate.Identifier);
						}
						SQLStatement.AppendFormat("[{0}],", DataDefinitionsBase.ChangeTemplateIdentifier);
						SQLValues.Append("@ChangeTemplateIdentifier,");
					}
					if (serviceCatalogEntry.LoadSpan.PurchaseTemplate.State == LoadSpanState.Dirty)
					{
						if (serviceCatalogEntry.PurchaseTemplate == null || serviceCatalogEntry.PurchaseTemplate.IsNew)
						{
							DataAccessService.AddParameter("@PurchaseTemplateIdentifier", DataDefinitionsBase.PurchaseTemplateIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@PurchaseTemplateIdentifier", DataDefinitionsBase.PurchaseTemplateIdentifierColumn, serviceCatalogEntry.PurchaseTemplate.Identifier);
						}
						SQLStatement.AppendFormat("[{0}],", DataDefinitionsBase.PurchaseTemplateIdentifier);
						SQLValues.Append("@PurchaseTemplateIdentifier,");
					}
					if (serviceCatalogEntry.LoadSpan.ServiceCatalog.State == LoadSpanState.Dirty)
					{
						if (serviceCatalogEntry.ServiceCatalog == null || serviceCatalogEntry.ServiceCatalog.IsNew)
						{
							DataAccessService.AddParameter("@ServiceCatalogIdentifier", DataDefinitionsBase.ServiceCatalogIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ServiceCatalogIdentifier", DataDefinitionsBase.ServiceCatalogIdentifierColumn, serviceCatalogEntry.ServiceCatalog.Identifier);
						}
						SQLStatement.AppendFormat("[{0}],", DataDefinitionsBase.ServiceCatalogIdentifier);
						SQLValues.Append("@ServiceCatalogIdentifier,");
					}
					if (serviceCatalogEntry.LoadSpan.Parent.State == LoadSpanState.Dirty)
					{
						if (serviceCatalogEntry.Parent == null || serviceCatalogEntry.Parent.IsNew)
						{
							DataAccessService.AddParameter("@ParentIdentifier", DataDefinitionsBase.ParentIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ParentIdentifier", DataDefinitionsBase.ParentIdentifierColumn, serviceCatalogEntry.Parent.Identifier);
						}
						SQLStatement.AppendFormat("[{0}],", DataDefinitionsBase.ParentIdentifier);
						SQLValues.Append("@ParentIdentifier,");
					}
					if (serviceCatalogEntry.LoadSpan.ConfigurationItem.State == LoadSpanState.Dirty)
					{
						if (serviceCatalogEntry.ConfigurationItem == null || serviceCatalogEntry.ConfigurationItem.IsNew)
						{
							DataAccessService.AddParameter("@ConfigurationItemIdentifier", DataDefinitionsBase.ConfigurationItemIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ConfigurationItemIdentifier", DataDefinitionsBase.ConfigurationItemIdentifierColumn, serviceCatalogEntry.ConfigurationItem.Identifier);
						}
						SQLStatement.AppendFormat("[{0}],", DataDefinitionsBase.ConfigurationItemIdentifier);
						SQLValues.Append("@ConfigurationItemIdentifier,");
					}
					if (serviceCatalogEntry.LoadSpan.ServiceCatalogEntryImage.State == LoadSpanState.Dirty)
					{
						if (serviceCatalogEntry.ServiceCatalogEntryImage == null || serviceCatalogEntry.ServiceCatalogEntryImage.IsNew)
						{
							DataAccessService.AddParameter("@ServiceCatalogEntryImageIdentifier", DataDefinitionsBase.ServiceCatalogEntryImageIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ServiceCatalogEntryImageIdentifier", DataDefinitionsBase.ServiceCatalogEntryImageIdentifierColumn, serviceCatalogEntry.ServiceCatalogEntryImage.Identifier);
						}
						SQLStatement.AppendFormat("[{0}],", DataDefinitionsBase.ServiceCatalogEntryImageIdentifier);
						SQLValues.Append("@ServiceCatalogEntryImageIdentifier,");
					}
					// The thumbnail is a second reference of the image type, stored in its own
					// foreign key column and following the same NULL rule.
					if (serviceCatalogEntry.LoadSpan.ServiceCatalogEntryThumbnail.State == LoadSpanState.Dirty)
					{
						if (serviceCatalogEntry.ServiceCatalogEntryThumbnail == null || serviceCatalogEntry.ServiceCatalogEntryThumbnail.IsNew)
						{
							DataAccessService.AddParameter("@ServiceCatalogEntryThumbnailIdentifier", DataDefinitionsBase.ServiceCatalogEntryThumbnailIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ServiceCatalogEntryThumbnailIdentifier", DataDefinitionsBase.ServiceCatalogEntryThumbnailIdentifierColumn, serviceCatalogEntry.ServiceCatalogEntryThumbnail.Identifier);
						}
						SQLStatement.AppendFormat("[{0}],", DataDefinitionsBase.ServiceCatalogEntryThumbnailIdentifier);
						SQLValues.Append("@ServiceCatalogEntryThumbnailIdentifier,");
					}

					// Drops the trailing comma left by the last column and the last placeholder,
					// closes both lists, then joins them. Example: INSERT INTO
					// SERVICE_CATALOG_ENTRIES ([NAME],[POSITION]) VALUES (@Name,@Position).
					SQLStatement.Remove(SQLStatement.Length - 1, 1);
					SQLValues.Remove(SQLValues.Length - 1, 1);
					SQLValues.Append(")");
					SQLStatement.Append(")");
					SQLStatement.Append(SQLValues.ToString());
				}
				else
				{
					// Reached when nothing in the span is dirty, so every column takes its table
					// default.
					SQLStatement.Append(" DEFAULT VALUES");
				}
                // The output parameter and the SET that follows run in the same batch as the
                // INSERT. SCOPE_IDENTITY therefore returns the identity produced in this scope
                // rather than one produced by another scope.
                DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
                SQLStatement.Append(" SET @identifier = SCOPE_IDENTITY()");
				DataAccessService.Execute(CommandType.Text, SQLStatement.ToString());
				// Reads the generated key from the output parameter. This must happen before the
				// finally block clears the parameters.
				DataAccessService.GetParameterValue("@identifier", out newID);
			}
			catch (SqlException error)
			{
				// Only SqlException number 1205 on the first attempt is retried. Any other
				// SqlException, or a failure on the retry, is rethrown by the bare throw, which
				// keeps the original stack trace.
				if (reTryOnSqlException && error.Number == 1205)
				{
					// The warning includes the exception text built by ExceptionManager. It is
					// logged before the second attempt, so the first failure is recorded even if
					// the retry succeeds.
					LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
							Environment.NewLine,
							ExceptionManager.BuildMessage(error)), 
						LogEntryLevel.Warning
					);

					// Clears the parameters from the failed attempt so the recursive call can add
					// @Name and the others again without duplicates. The return skips
					// SetIdentifier here because the inner call has already set it; this frame's
					// finally still runs and clears the parameters again.
					DataAccessService.ClearParameters();
					this.Insert(serviceCatalogEntry, false);
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on success, on failure and after a retry, so the shared DataAccessService
				// never carries these parameters into the next statement.
				DataAccessService.ClearParameters();
			}

			// Reached only when the first attempt succeeded. The retry path returns earlier, after
			// its own call has set the identifier.
			serviceCatalogEntry.SetIdentifier(newID);
		}

		#endregion

		#region Update

		/// <summary>
		/// Passes true so that one retry is allowed for SqlException number 1205, on the same terms
		/// as Insert.
		/// </summary>
		internal virtual void Update(ServiceCatalogEntry serviceCatalogEntry)
		{
			this.Update(serviceCatalogEntry, true);
		}

		private void Update(ServiceCatalogEntry serviceCatalogEntry, bool reTryOnSqlException)
		{
			ValidateEntity(serviceCatalogEntry, "serviceCatalogEntry");
			this.ValidateLoadSpan(serviceCatalogEntry.LoadSpan, "serviceCatalogEntry.LoadSpan");

			// A base span that is not dirty means there is nothing to write. In that case no
			// statement runs and no parameters are added, so the finally block below is never
			// entered.
			if (!serviceCatalogEntry.LoadSpan.IsBaseDirty)
			{
				return;
			}
			
			// Each dirty field appends a "[COLUMN] = @Param," pair. Fields that are not dirty are
			// left out, so their values in the row stay unchanged.
			StringBuilder SQLStatement =
				new StringBuilder("UPDATE SERVICE_CATALOG_ENTRIES SET ");

			try
			{
				if (serviceCatalogEntry.LoadSpan.Name.State == LoadSpanState.Dirty)
				{
                    DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, serviceCatalogEntry.Name);
					SQLStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Name, " = @Name,");
				}
				if (serviceCatalogEntry.LoadSpan.Required.State == LoadSpanState.Dirty)
				{
                    DataAccessService.AddParameter("@Required", DataDefinitionsBase.RequiredColumn, serviceCatalogEntry.Required);
					SQLStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Required, " = @Required,");
				}
				if (serviceCatalogEntry.LoadSpan.IsRadioButton.State == LoadSpanState.Dirty)
				{
                    DataAccessService.AddParameter("@IsRadioButton", DataDefinitionsBase.IsRadioButtonColumn, serviceCatalogEntry.IsRadioButton);
					SQLStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.IsRadioButton, " = @IsRadioButton,");
				}
				if (serviceCatalogEntry.LoadSpan.Description.State == LoadSpanState.Dirty)
				{
                    DataAccessService.AddParameter("@Description", DataDefinitionsBase.DescriptionColumn, serviceCatalogEntry.Description);
					SQLStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Description, " = @Description,");
				}
				if (serviceCatalogEntry.LoadSpan.HeaderTitle.State == LoadSpanState.Dirty)
				{
                    DataAccessService.AddParameter("@HeaderTitle", DataDefinitionsBase.HeaderTitleColumn, serviceCatalogEntry.HeaderTitle);
					SQLStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.HeaderTitle, " = @HeaderTitle,");
				}
				if (serviceCatalogEntry.LoadSpan.Header.State == LoadSpanState.Dirty)
				{
                    DataAccessService.AddParameter("@Header", DataDefinitionsBase.HeaderColumn, serviceCatalogEntry.Header);
					SQLStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Header, " = @Header,");
				}
				if (serviceCatalogEntry.LoadSpan.FooterTitle.State == LoadSpanState.Dirty)
				{
                    DataAccessService.AddParameter("@FooterTitle", DataDefinitionsBase.FooterTitleColumn, serviceCatalogEntry.FooterTitle);
					SQLStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FooterTitle, " = @FooterTitle,");
				}
				if (serviceCatalogEntry.LoadSpan.Footer.State == LoadSpanState.Dirty)
				{
                    DataAccessService.AddParameter("@Footer", DataDefinitionsBase.FooterColumn, serviceCatalogEntry.Footer);
					SQLStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Footer, " = @Footer,");
				}
				if (serviceCatalogEntry.LoadSpan.AssociatedCost.State == LoadSpanState.Dirty)
				{
                    DataAccessService.AddParameter("@AssociatedCost", DataDefinitionsBase.AssociatedCostColumn, serviceCatalogEntry.AssociatedCost);
					SQLStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.AssociatedCost, " = @AssociatedCost,");
				}
				if (serviceCatalogEntry.LoadSpan.Link.State == LoadSpanState.Dirty)
				{
                    DataAccessService.AddParameter("@Link", DataDefinitionsBase.LinkColumn, serviceCatalogEntry.Link);
					SQLStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Link, " = @Link,");
				}
				if (serviceCatalogEntry.LoadSpan.Position.State == LoadSpanState.Dirty)
				{
                    DataAccessService.AddParameter("@Position", DataDefinitionsBase.PositionColumn, serviceCatalogEntry.Position);
					SQLStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Position, " = @Position,");
				}
				// Foreign keys follow the Insert rule for IsNew: a related object flagged IsNew is
				// written as NULL, and any other related object gives its Identifier. Here the
				// related object is read without a null test, so it must be non-null whenever its
				// span entry is dirty.
				if (serviceCatalogEntry.LoadSpan.ChangeTemplate.State == LoadSpanState.Dirty)
				{
					if (serviceCatalogEntry.ChangeTemplate.IsNew)
					{
						DataAccessService.AddParameter("@ChangeTemplateIdentifier", DataDefinitionsBase.ChangeTemplateIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ChangeTemplateIdentifier", DataDefinitionsBase.ChangeTemplateIdentifierColumn, serviceCatalogEntry.ChangeTemplate.Identifier);
					}
					SQLStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ChangeTemplateIdentifier, " = @ChangeTemplateIdentifier,");
				}
				if (serviceCatalogEntry.LoadSpan.PurchaseTemplate.State == LoadSpanState.Dirty)
				{
					if (serviceCatalogEntry.PurchaseTemplate.IsNew)
					{
						DataAccessService.AddParameter("@PurchaseTemplateIdentifier", DataDefinitionsBase.PurchaseTemplateIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@PurchaseTemplateIdentifier", DataDefinitionsBase.PurchaseTemplateIdentifierColumn, serviceCatalogEntry.PurchaseTemplate.Identifier);
					}
					SQLStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.PurchaseTemplateIdentifier, " = @PurchaseTemplateIdentifier,");
				}
				if (serviceCatalogEntry.LoadSpan.ServiceCatalog.State == LoadSpanState.Dirty)
				{
					if (serviceCatalogEntry.ServiceCatalog.IsNew)
					{
						DataAccessService.AddParameter("@ServiceCatalogIdentifier", DataDefinitionsBase.ServiceCatalogIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ServiceCatalogIdentifier", DataDefinitionsBase.ServiceCatalogIdentifierColumn, serviceCatalogEntry.ServiceCatalog.Identifier);
					}
					SQLStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ServiceCatalogIdentifier, " = @ServiceCatalogIdentifier,");
				}
				if (serviceCatalogEntry.LoadSpan.Parent.State == LoadSpanState.Dirty)
				{
					if (serviceCatalogEntry.Parent.IsNew)
					{
						DataAccessService.AddParameter("@ParentIdentifier", DataDefinitionsBase.ParentIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ParentIdentifier", DataDefinitionsBase.ParentIdentifierColumn, serviceCatalogEntry.Parent.Identifier);
					}
					SQLStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ParentIdentifier, " = @ParentIdentifier,");
				}
				if (serviceCatalogEntry.LoadSpan.ConfigurationItem.State == LoadSpanState.Dirty)
				{
					if (serviceCatalogEntry.ConfigurationItem.IsNew)
					{
						DataAccessService.AddParameter("@ConfigurationItemIdentifier", DataDefinitionsBase.ConfigurationItemIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ConfigurationItemIdentifier", DataDefinitionsBase.ConfigurationItemIdentifierColumn, serviceCatalogEntry.ConfigurationItem.Identifier);
					}
					SQLStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ConfigurationItemIdentifier, " = @ConfigurationItemIdentifier,");
				}
				if (serviceCatalogEntry.LoadSpan.ServiceCatalogEntryImage.State == LoadSpanState.Dirty)
				{
					if (serviceCatalogEntry.ServiceCatalogEntryImage.IsNew)
					{
						DataAccessService.AddParameter("@ServiceCatalogEntryImageIdentifier", DataDefinitionsBase.ServiceCatalogEntryImageIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ServiceCatalogEntryImageIdentifier", DataDefinitionsBase.ServiceCatalogEntryImageIdentifierColumn, serviceCatalogEntry.ServiceCatalogEntryImage.Identifier);
					}
					SQLStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ServiceCatalogEntryImageIdentifier, " = @ServiceCatalogEntryImageIdentifier,");
				}
				if (serviceCatalogEntry.LoadSpan.ServiceCatalogEntryThumbnail.State == LoadSpanState.Dirty)
				{
					if (serviceCatalogEntry.ServiceCatalogEntryThumbnail.IsNew)
					{
						DataAccessService.AddParameter("@ServiceCatalogEntryThumbnailIdentifier", DataDefinitionsBase.ServiceCatalogEntryThumbnailIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ServiceCatalogEntryThumbnailIdentifier", DataDefinitionsBase.ServiceCatalogEntryThumbnailIdentifierColumn, serviceCatalogEntry.ServiceCatalogEntryThumbnail.Identifier);
					}
					SQLStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ServiceCatalogEntryThumbnailIdentifier, " = @ServiceCatalogEntryThumbnailIdentifier,");
				}

				// Trims the final comma and adds the key filter. Example: with Name and Position
				// dirty, the text becomes UPDATE SERVICE_CATALOG_ENTRIES SET [NAME] =
				// @Name,[POSITION] = @Position WHERE ID = @identifier.
				SQLStatement.Remove(SQLStatement.Length - 1, 1);
				SQLStatement.Append(" WHERE ID = @identifier");
				// The key parameter is added after every SET parameter and takes the entity's
				// current Identifier, which selects the row to change.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceCatalogEntry.Identifier);
				DataAccessService.Execute(CommandType.Text, SQLStatement.ToString());				
			}
			catch (SqlException error)
			{
				// Same single-retry rule as Insert. No return is needed after the retry, because
				// only the finally block follows the try.
				if (reTryOnSqlException && error.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
							Environment.NewLine,
							ExceptionManager.BuildMessage(error)), 
						LogEntryLevel.Warning
					);

					// Clears the parameters so the retried call can add the SET parameters and
					// @identifier again without duplicates.
					DataAccessService.ClearParameters();
					this.Update(serviceCatalogEntry, false);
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

		#region Load

		protected ServiceCatalogEntry Load(Fenvolia.cSupport.Entities.Generated.ServiceCatalogEntryBase serviceCatalogEntry)
		{
			ValidateEntity(serviceCatalogEntry, "serviceCatalogEntry");

			EntityQuery query = new EntityQuery();
            // Produces SERVICE_CATALOG_ENTRIES.ID = @identifier. The table qualifier keeps the key
            // unambiguous if joined tables also expose an ID column.
            query.CustomWhereCondition = String.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
            
			try
			{
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceCatalogEntry.Identifier);
				return this.Load(serviceCatalogEntry, query);
			}			
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads into an existing entity using a query supplied by the caller. Any parameters that
		/// query refers to must already be on DataAccessService before this is called.
		/// </summary>
		protected ServiceCatalogEntry Load(Fenvolia.cSupport.Entities.Generated.ServiceCatalogEntryBase serviceCatalogEntry, EntityQuery entityQuery)
		{
			return this.Load(serviceCatalogEntry, entityQuery, true);
		}

		/// <summary>
		/// The entity's LoadSpan picks the columns. The first row returned fills the entity, and
		/// any further rows are ignored.
		/// </summary>
		private ServiceCatalogEntry Load(Fenvolia.cSupport.Entities.Generated.ServiceCatalogEntryBase serviceCatalogEntry, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(serviceCatalogEntry, "serviceCatalogEntry");

            IDataReader reader = null;
            
			try
			{
				// GetReader builds the SELECT from the span and the query. When called from
				// Load(entity), the query's CustomWhereCondition restricts it to one identifier.
				reader = this.GetReader(serviceCatalogEntry.LoadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
                    // The cast requires the object to be a ServiceCatalogEntry at runtime. Any
                    // other subclass of ServiceCatalogEntryBase raises InvalidCastException here.
                    return LoadFromReader((ServiceCatalogEntry)serviceCatalogEntry, reader);
				}
				else
				{
					// A null reader and an empty result are both treated as not found. The
					// identifier is added to AdditionalInformation so the exception reports which
					// key was missing.
					EntryNotFoundException ex =
						new EntryNotFoundException("No entry was found for the supplied Identifier.");
					ex.AdditionalInformation.Add("Identifier", serviceCatalogEntry.Identifier.ToString());
					throw ex;	
				}
			}
			catch (SqlException error)
			{
				if (reTryOnSqlException && error.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
							Environment.NewLine,
							ExceptionManager.BuildMessage(error)),
						LogEntryLevel.Warning
					);

					// Closes the reader from the failed attempt before retrying. Parameters are
					// not cleared here, so an @identifier added by the caller is still present
					// when the retry runs.
					if (reader != null)
					{
						reader.Close();
					}
					
					return this.Load(serviceCatalogEntry, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Closes the reader on every path, including after returning the loaded entity.
				// The retry closes its own reader in its own finally block.
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Unlike the entity overload, this one creates the entity from the first row and returns
		/// null when nothing matches, instead of throwing.
		/// </summary>
		protected ServiceCatalogEntry Load(ServiceCatalogEntryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.Load(loadSpan, entityQuery, true);
		}

		private ServiceCatalogEntry Load(ServiceCatalogEntryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try
			{
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{					
					// The identifier comes from the ID column, which GetColumnsToSelect always
					// includes, with 0 as the fallback. The new entity shares the span object
					// passed in.
					return this.LoadFromReader(new ServiceCatalogEntry(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}
				else
				{					
					return null;
				}
			}
			catch (SqlException error)
			{
				if (reTryOnSqlException && error.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
							Environment.NewLine,
							ExceptionManager.BuildMessage(error)),
						LogEntryLevel.Warning
					);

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

		#endregion

		#region LoadCollection

		/// <summary>
		/// Picks the command timeout: the query's SqlTimeout when a query is given, otherwise 30.
		/// </summary>
		protected virtual ServiceCatalogEntryCollection LoadCollection(ServiceCatalogEntryLoadSpan loadSpan, EntityQuery entityQuery)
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
		/// Overload for an explicit timeout. The value is passed through to GetReader and from
		/// there to the command.
		/// </summary>
		protected virtual ServiceCatalogEntryCollection LoadCollection(ServiceCatalogEntryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Always returns a collection, never null; an empty result yields an empty collection.
		/// </summary>
		private ServiceCatalogEntryCollection LoadCollection(ServiceCatalogEntryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			ServiceCatalogEntryCollection serviceCatalogEntryCollection =
				new ServiceCatalogEntryCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read())
				{
					// IsLoading is set to true only when at least one row exists, held while rows
					// are added, and reset after the last row.
					serviceCatalogEntryCollection.IsLoading = true;

					ServiceCatalogEntry serviceCatalogEntry = null;
					do
					{
                        // Each row gets its own entity, built from that row's ID and sharing the
                        // same span object, so every item has the same columns loaded.
                        serviceCatalogEntry = new ServiceCatalogEntry(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						serviceCatalogEntryCollection.Add(LoadFromReader(serviceCatalogEntry, reader));
					} while (reader.Read());

					serviceCatalogEntryCollection.IsLoading = false;
				}

				return serviceCatalogEntryCollection;
			}
			catch (SqlException error)
			{
				if (reTryOnSqlException && error.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
							Environment.NewLine,
							ExceptionManager.BuildMessage(error)),
						LogEntryLevel.Warning
					);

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
		/// Picks the timeout the same way LoadCollection does: the query's SqlTimeout, or 30 when
		/// no query is given. Without a query, the statement counts every row in the table.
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
		/// Builds SELECT COUNT(SERVICE_CATALOG_ENTRIES.ID) FROM SERVICE_CATALOG_ENTRIES, then
		/// appends the query's joins and WHERE clause through the same delegates GetSelectStatement
		/// uses. No parameters are added or cleared here, so any that the WHERE clause uses must
		/// already be on DataAccessService.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder SQLStatement = new StringBuilder();
			SQLStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				SQLStatement.Append(
                    entityQuery.GetJoinStatement(
                        new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				SQLStatement.Append(
                    entityQuery.GetResolvedWhereClause(
                        new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// The scalar result is unboxed directly to int, so the value returned by the count
				// must be an int.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, SQLStatement.ToString(), commandTimeout);
			}
			catch (SqlException error)
			{
				if (reTryOnSqlException && error.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
							Environment.NewLine,
							ExceptionManager.BuildMessage(error)),
						LogEntryLevel.Warning
					);

					// On the same single-retry terms as the other methods, the count is rebuilt
					// from scratch and run again with retries turned off.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		#endregion

		#region GetReader

		/// <summary>
		/// Uses a timeout of 30 regardless of entityQuery.SqlTimeout. Both Load paths go through
		/// this overload; LoadCollection passes its own timeout instead.
		/// </summary>
		protected IDataReader GetReader(ServiceCatalogEntryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Returns an open reader that the caller must close. Every caller in this class closes it
		/// in a finally block.
		/// </summary>
		protected IDataReader GetReader(ServiceCatalogEntryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			string SQLStatement = this.GetSelectStatement(loadSpan, entityQuery);

			DataAccessService.Execute(CommandType.Text, SQLStatement, out reader, commandTimeout);
			return reader;
		}

		#endregion

		#region LoadFromReader

		/// <summary>
		/// Copies the current row into the entity, but only when the span's LoadProperties is set;
		/// otherwise the entity comes back unchanged. SetLoadingStatus(true) and
		/// SetLoadingStatus(false) bracket all the assignments.
		/// </summary>
		protected ServiceCatalogEntry LoadFromReader(ServiceCatalogEntry serviceCatalogEntry, IDataReader reader)
		{
			ValidateEntity(serviceCatalogEntry, "serviceCatalogEntry");

			if (serviceCatalogEntry.LoadSpan.LoadProperties)
			{
				serviceCatalogEntry.SetLoadingStatus(true);

				// A field is read only if the span asks to load it and it is not Dirty. This is
				// exactly the condition GetColumnsToSelect uses to put the column in the SELECT,
				// so the two lists must stay identical. Skipping dirty fields also keeps edits
				// that have not been saved from being overwritten by stored values.
				if (serviceCatalogEntry.LoadSpan.Name.Load && serviceCatalogEntry.LoadSpan.Name.State != LoadSpanState.Dirty)
				{
                    // The third argument is the fallback value: string.Empty for strings, false
                    // for booleans, 0.0m for the cost and 0 for the position.
                    serviceCatalogEntry.Name = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Name, string.Empty);
				}
				if (serviceCatalogEntry.LoadSpan.Required.Load && serviceCatalogEntry.LoadSpan.Required.State != LoadSpanState.Dirty)
				{
                    serviceCatalogEntry.Required = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Required, false);
				}
				if (serviceCatalogEntry.LoadSpan.IsRadioButton.Load && serviceCatalogEntry.LoadSpan.IsRadioButton.State != LoadSpanState.Dirty)
				{
                    serviceCatalogEntry.IsRadioButton = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IsRadioButton, false);
				}
				if (serviceCatalogEntry.LoadSpan.Description.Load && serviceCatalogEntry.LoadSpan.Description.State != LoadSpanState.Dirty)
				{
                    serviceCatalogEntry.Description = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Description, string.Empty);
				}
				if (serviceCatalogEntry.LoadSpan.HeaderTitle.Load && serviceCatalogEntry.LoadSpan.HeaderTitle.State != LoadSpanState.Dirty)
				{
                    serviceCatalogEntry.HeaderTitle = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.HeaderTitle, string.Empty);
				}
				if (serviceCatalogEntry.LoadSpan.Header.Load && serviceCatalogEntry.LoadSpan.Header.State != LoadSpanState.Dirty)
				{
                    serviceCatalogEntry.Header = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Header, string.Empty);
				}
				if (serviceCatalogEntry.LoadSpan.FooterTitle.Load && serviceCatalogEntry.LoadSpan.FooterTitle.State != LoadSpanState.Dirty)
				{
                    serviceCatalogEntry.FooterTitle = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FooterTitle, string.Empty);
				}
				if (serviceCatalogEntry.LoadSpan.Footer.Load && serviceCatalogEntry.LoadSpan.Footer.State != LoadSpanState.Dirty)
				{
                    serviceCatalogEntry.Footer = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Footer, string.Empty);
				}
				if (serviceCatalogEntry.LoadSpan.AssociatedCost.Load && serviceCatalogEntry.LoadSpan.AssociatedCost.State != LoadSpanState.Dirty)
				{
                    serviceCatalogEntry.AssociatedCost = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AssociatedCost, 0.0m);
				}
				if (serviceCatalogEntry.LoadSpan.Link.Load && serviceCatalogEntry.LoadSpan.Link.State != LoadSpanState.Dirty)
				{
                    serviceCatalogEntry.Link = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Link, string.Empty);
				}
				if (serviceCatalogEntry.LoadSpan.Position.Load && serviceCatalogEntry.LoadSpan.Position.State != LoadSpanState.Dirty)
				{
                    serviceCatalogEntry.Position = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Position, 0);
				}

            	// One variable is reused for every foreign key read below.
            	int identifier = 0;

				// All foreign keys follow one rule. Example: the reader gives 7 and the current
				// ChangeTemplate has Identifier 7, so the existing object and anything it already
				// loaded are kept. The reader gives 9, so the field is replaced by new
				// ChangeTemplate(9), carrying only the key. The reader gives 0 or less, so it
				// becomes new ChangeTemplate(), with no key.
				if (serviceCatalogEntry.LoadSpan.ChangeTemplate.Load && serviceCatalogEntry.LoadSpan.ChangeTemplate.State != LoadSpanState.Dirty)
				{
                    identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ChangeTemplateIdentifier, 0);
					if (identifier > 0)
					{
						if (identifier != serviceCatalogEntry.ChangeTemplate.Identifier)
						{
							serviceCatalogEntry.ChangeTemplate = new ChangeTemplate(identifier);
						}
					}
					else
					{
						serviceCatalogEntry.ChangeTemplate = new ChangeTemplate();
					}
				}
				if (serviceCatalogEntry.LoadSpan.PurchaseTemplate.Load && serviceCatalogEntry.LoadSpan.PurchaseTemplate.State != LoadSpanState.Dirty)
				{
                    identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PurchaseTemplateIdentifier, 0);
					if (identifier > 0)
					{
						if (identifier != serviceCatalogEntry.PurchaseTemplate.Identifier)
						{
							serviceCatalogEntry.PurchaseTemplate = new PurchaseTemplate(identifier);
						}
					}
					else
					{
						serviceCatalogEntry.PurchaseTemplate = new PurchaseTemplate();
					}
				}
				if (serviceCatalogEntry.LoadSpan.ServiceCatalog.Load && serviceCatalogEntry.LoadSpan.ServiceCatalog.State != LoadSpanState.Dirty)
				{
                    identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ServiceCatalogIdentifier, 0);
					if (identifier > 0)
					{
						if (identifier != serviceCatalogEntry.ServiceCatalog.Identifier)
						{
							serviceCatalogEntry.ServiceCatalog = new ServiceCatalog(identifier);
						}
					}
					else
					{
						serviceCatalogEntry.ServiceCatalog = new ServiceCatalog();
					}
				}
				// Parent is another ServiceCatalogEntry, so the object created here has the same
				// type as the entity being loaded.
				if (serviceCatalogEntry.LoadSpan.Parent.Load && serviceCatalogEntry.LoadSpan.Parent.State != LoadSpanState.Dirty)
				{
                    identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ParentIdentifier, 0);
					if (identifier > 0)
					{
						if (identifier != serviceCatalogEntry.Parent.Identifier)
						{
							serviceCatalogEntry.Parent = new ServiceCatalogEntry(identifier);
						}
					}
					else
					{
						serviceCatalogEntry.Parent = new ServiceCatalogEntry();
					}
				}
				if (serviceCatalogEntry.LoadSpan.ConfigurationItem.Load && serviceCatalogEntry.LoadSpan.ConfigurationItem.State != LoadSpanState.Dirty)
				{
                    identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ConfigurationItemIdentifier, 0);
					if (identifier > 0)
					{
						if (identifier != serviceCatalogEntry.ConfigurationItem.Identifier)
						{
							serviceCatalogEntry.ConfigurationItem = new ConfigurationItem(identifier);
						}
					}
					else
					{
						serviceCatalogEntry.ConfigurationItem = new ConfigurationItem();
					}
				}
				if (serviceCatalogEntry.LoadSpan.ServiceCatalogEntryImage.Load && serviceCatalogEntry.LoadSpan.ServiceCatalogEntryImage.State != LoadSpanState.Dirty)
				{
                    identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ServiceCatalogEntryImageIdentifier, 0);
					if (identifier > 0)
					{
						if (identifier != serviceCatalogEntry.ServiceCatalogEntryImage.Identifier)
						{
							serviceCatalogEntry.ServiceCatalogEntryImage = new ServiceCatalogEntryImage(identifier);
						}
					}
					else
					{
						serviceCatalogEntry.ServiceCatalogEntryImage = new ServiceCatalogEntryImage();
					}
				}
				// The thumbnail key is turned into a ServiceCatalogEntryImage, the same type used
				// for the image reference.
				if (serviceCatalogEntry.LoadSpan.ServiceCatalogEntryThumbnail.Load && serviceCatalogEntry.LoadSpan.ServiceCatalogEntryThumbnail.State != LoadSpanState.Dirty)
				{
                    identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ServiceCatalogEntryThumbnailIdentifier, 0);
					if (identifier > 0)
					{
						if (identifier != serviceCatalogEntry.ServiceCatalogEntryThumbnail.Identifier)
						{
							serviceCatalogEntry.ServiceCatalogEntryThumbnail = new ServiceCatalogEntryImage(identifier);
						}
					}
					else
					{
						serviceCatalogEntry.ServiceCatalogEntryThumbnail = new ServiceCatalogEntryImage();
					}
				}

				serviceCatalogEntry.SetLoadingStatus(false);
			}
			return serviceCatalogEntry;
		}

		#endregion

		#region GetSelectStatement

		/// <summary>
		/// Builds the SELECT used by Load and LoadCollection in this order: the chosen columns, an
		/// optional ROW_NUMBER for paging, the table, the query's joins and WHERE clause, then
		/// either ORDER BY or the paging wrapper.
		/// </summary>
		protected string GetSelectStatement(ServiceCatalogEntryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder SQLStatement =
				new StringBuilder("SELECT ");

			// The column list is kept in a variable because paging repeats it in the outer SELECT.
			string columnsToInclude = GetColumnsToSelect(loadSpan);
			SQLStatement.Append(columnsToInclude);

			// With paging on, sorting goes inside ROW_NUMBER() OVER(ORDER BY ...) instead of an
			// ORDER BY clause. When no sort expression is set, it falls back to
			// SERVICE_CATALOG_ENTRIES.ID, so the row numbers always have an ordering.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				SQLStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					SQLStatement.Append(
						string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					SQLStatement.Append(
						entityQuery.GetResolvedSortExpression(
                            new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}
				SQLStatement.Append(") as RowNum");
			}

			// The trailing space separates the table name from the join text that follows.
			SQLStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				SQLStatement.Append(
                    entityQuery.GetJoinStatement(
                        new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				SQLStatement.Append(
                    entityQuery.GetResolvedWhereClause(
                        new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// A plain ORDER BY is added only when paging is off. With paging, the order is already
			// inside ROW_NUMBER, and the outer query orders by RowNum.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				SQLStatement.AppendFormat(
					" ORDER BY {0}", entityQuery.GetResolvedSortExpression(
                                      new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Prepended once the inner select is complete, turning it into a derived table.
				// The outer column list is prefixed with SERVICE_CATALOG_ENTRIES., and it still
				// resolves because the derived table is aliased with that same name.
				SQLStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToInclude));

				// StartRowIndex is zero-based and BETWEEN includes both ends. Example:
				// StartRowIndex 20 and MaximumRows 10 give WHERE RowNum BETWEEN 21 AND 30 ORDER BY
				// RowNum, which is exactly ten rows.
				SQLStatement.AppendFormat(
					") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum",
					DataDefinitionsBase.Table,
					(entityQuery.StartRowIndex + 1).ToString(),
					(entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString()
					);
			}

			return SQLStatement.ToString();
		}

		/// <summary>
		/// The key column always comes first, without brackets, so every reader has ID available
		/// for building entities. Every other column is added under the same Load and not-Dirty
		/// test that LoadFromReader applies. Reference fields select their foreign key column, not
		/// the related row. Example: a span that loads only Name gives SERVICE_CATALOG_ENTRIES.ID,
		/// SERVICE_CATALOG_ENTRIES.[NAME].
		/// </summary>
		protected string GetColumnsToSelect(ServiceCatalogEntryLoadSpan loadSpan)
		{
			StringBuilder columnsToInclude = new StringBuilder();

			columnsToInclude.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (loadSpan.Name.Load && loadSpan.Name.State != LoadSpanState.Dirty)
			{
				columnsToInclude.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Name);
			}
			if (loadSpan.Required.Load && loadSpan.Required.State != LoadSpanState.Dirty)
			{
				columnsToInclude.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Required);
			}
			if (loadSpan.IsRadioButton.Load && loadSpan.IsRadioButton.State != LoadSpanState.Dirty)
			{
				columnsToInclude.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IsRadioButton);
			}
			if (loadSpan.Description.Load && loadSpan.Description.State != LoadSpanState.Dirty)
			{
				columnsToInclude.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Description);
			}
			if (loadSpan.HeaderTitle.Load && loadSpan.HeaderTitle.State != LoadSpanState.Dirty)
			{
				columnsToInclude.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.HeaderTitle);
			}
			if (loadSpan.Header.Load && loadSpan.Header.State != LoadSpanState.Dirty)
			{
				columnsToInclude.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Header);
			}
			if (loadSpan.FooterTitle.Load && loadSpan.FooterTitle.State != LoadSpanState.Dirty)
			{
				columnsToInclude.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FooterTitle);
			}
			if (loadSpan.Footer.Load && loadSpan.Footer.State != LoadSpanState.Dirty)
			{
				columnsToInclude.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Footer);
			}
			if (loadSpan.AssociatedCost.Load && loadSpan.AssociatedCost.State != LoadSpanState.Dirty)
			{
				columnsToInclude.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AssociatedCost);
			}
			if (loadSpan.Link.Load && loadSpan.Link.State != LoadSpanState.Dirty)
			{
				columnsToInclude.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Link);
			}
			if (loadSpan.Position.Load && loadSpan.Position.State != LoadSpanState.Dirty)
			{
				columnsToInclude.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Position);
			}
			if (loadSpan.ChangeTemplate.Load && loadSpan.ChangeTemplate.State != LoadSpanState.Dirty)
			{
				columnsToInclude.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ChangeTemplateIdentifier);
			}
			if (loadSpan.PurchaseTemplate.Load && loadSpan.PurchaseTemplate.State != LoadSpanState.Dirty)
			{
				columnsToInclude.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PurchaseTemplateIdentifier);
			}
			if (loadSpan.ServiceCatalog.Load && loadSpan.ServiceCatalog.State != LoadSpanState.Dirty)
			{
				columnsToInclude.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ServiceCatalogIdentifier);
			}
			if (loadSpan.Parent.Load && loadSpan.Parent.State != LoadSpanState.Dirty)
			{
				columnsToInclude.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ParentIdentifier);
			}
			if (loadSpan.ConfigurationItem.Load && loadSpan.ConfigurationItem.State != LoadSpanState.Dirty)
			{
				columnsToInclude.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ConfigurationItemIdentifier);
			}
			if (loadSpan.ServiceCatalogEntryImage.Load && loadSpan.ServiceCatalogEntryImage.State != LoadSpanState.Dirty)
			{
				columnsToInclude.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ServiceCatalogEntryImageIdentifier);
			}
			if (loadSpan.ServiceCatalogEntryThumbnail.Load && loadSpan.ServiceCatalogEntryThumbnail.State != LoadSpanState.Dirty)
			{
				columnsToInclude.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ServiceCatalogEntryThumbnailIdentifier);
			}

			return columnsToInclude.ToString();
		}

		#endregion

        #region DataDefinitionsBase

        /// <summary>
        /// Holds the column names for SERVICE_CATALOG_ENTRIES, plus the static helpers that
        /// EntityQuery calls through delegates to turn property paths into SQL.
        /// </summary>
        internal class DataDefinitionsBase
        {
            #region Constants

            /// <summary>
            /// These names go directly into SQL text. The helpers below also build alias names such
            /// as SERVICE_CATALOG_ENTRIES__ID_PARENT from them, so renaming a constant changes
            /// those aliases as well.
            /// </summary>
            public const string Table = "SERVICE_CATALOG_ENTRIES";
            public const string Identifier = "ID";
            public const string Name = "NAME";
            public const string Required = "REQUIRED";
            public const string IsRadioButton = "IS_RADIO_BUTTON";
            /// <summary>
            /// Unlike the other constants, this column name is in mixed case and matches the
            /// property name. ResolvePropertyName compares input against this constant directly.
            /// </summary>
            public const string Description = "Description";
            public const string HeaderTitle = "HEADER_TITLE";
            public const string Header = "HEADER";
            public const string FooterTitle = "FOOTER_TITLE";
            public const string Footer = "FOOTER";
            public const string AssociatedCost = "ASSOCIATED_COST";
            public const string Link = "LINK";
            public const string Position = "POSITION";
            public const string ChangeTemplateIdentifier = "ID_CHANGE_TEMPLATE";
            public const string PurchaseTemplateIdentifier = "ID_PURCHASE_TEMPLATE";
            public const string ServiceCatalogIdentifier = "ID_SERVICE_CATALOG";
            public const string ParentIdentifier = "ID_PARENT";
            public const string ConfigurationItemIdentifier = "ID_CONFIGURATION_ITEM";
            public const string ServiceCatalogEntryImageIdentifier = "ID_SERVICE_CATALOG_ENTRY_IMAGE";
            public const string ServiceCatalogEntryThumbnailIdentifier = "ID_SERVICE_CATALOG_ENTRY_THUMBNAIL";

            #endregion

            #region Column Definitions

		    /// <summary>
		    /// Each ColumnInfo pairs a column name with the parameter type that AddParameter uses.
		    /// It is passed alongside the matching placeholder in Insert, Update and Load.
		    /// </summary>
		    public static readonly ColumnInfo IdentifierColumn =
			    new ColumnInfo("ID", ParameterType.Int32);

		    public static readonly ColumnInfo NameColumn =
			    new ColumnInfo("NAME", ParameterType.String, 60);

		    public static readonly ColumnInfo RequiredColumn =
			    new ColumnInfo("REQUIRED", ParameterType.Boolean);

		    public static readonly ColumnInfo IsRadioButtonColumn =
			    new ColumnInfo("IS_RADIO_BUTTON", ParameterType.Boolean);

		    public static readonly ColumnInfo DescriptionColumn =
			    new ColumnInfo("Description", ParameterType.AnsiStringFixedLength);

		    public static readonly ColumnInfo HeaderTitleColumn =
			    new ColumnInfo("HEADER_TITLE", ParameterType.AnsiStringFixedLength);

		    public static readonly ColumnInfo HeaderColumn =
			    new ColumnInfo("HEADER", ParameterType.AnsiStringFixedLength);

		    public static readonly ColumnInfo FooterTitleColumn =
			    new ColumnInfo("FOOTER_TITLE", ParameterType.AnsiStringFixedLength);

		    public static readonly ColumnInfo FooterColumn =
			    new ColumnInfo("FOOTER", ParameterType.AnsiStringFixedLength);

		    /// <summary>
		    /// AssociatedCost uses the Currency parameter type and is read back as a decimal, with
		    /// 0.0m as the fallback.
		    /// </summary>
		    public static readonly ColumnInfo AssociatedCostColumn =
			    new ColumnInfo("ASSOCIATED_COST", ParameterType.Currency);

		    public static readonly ColumnInfo LinkColumn =
			    new ColumnInfo("LINK", ParameterType.AnsiStringFixedLength);

		    public static readonly ColumnInfo PositionColumn =
			    new ColumnInfo("POSITION", ParameterType.Int32, 4);

		    /// <summary>
		    /// Foreign key columns are Int32, matching the Identifier values of the related objects
		    /// written to them.
		    /// </summary>
		    public static readonly ColumnInfo ChangeTemplateIdentifierColumn =
			    new ColumnInfo("ID_CHANGE_TEMPLATE", ParameterType.Int32);

		    public static readonly ColumnInfo PurchaseTemplateIdentifierColumn =
			    new ColumnInfo("ID_PURCHASE_TEMPLATE", ParameterType.Int32);

		    public static readonly ColumnInfo ServiceCatalogIdentifierColumn =
			    new ColumnInfo("ID_SERVICE_CATALOG", ParameterType.Int32);

		    public static readonly ColumnInfo ParentIdentifierColumn =
			    new ColumnInfo("ID_PARENT", ParameterType.Int32);

		    public static readonly ColumnInfo ConfigurationItemIdentifierColumn =
			    new ColumnInfo("ID_CONFIGURATION_ITEM", ParameterType.Int32);

		    public static readonly ColumnInfo ServiceCatalogEntryImageIdentifierColumn =
			    new ColumnInfo("ID_SERVICE_CATALOG_ENTRY_IMAGE", ParameterType.Int32);

		    public static readonly ColumnInfo ServiceCatalogEntryThumbnailIdentifierColumn =
			    new ColumnInfo("ID_SERVICE_CATALOG_ENTRY_THUMBNAIL", ParameterType.Int32);

            #endregion

            #region Helper Methods

            /// <summary>
            /// Resolves valueContainingPropertyName to a string representing a table.column name.
            /// </summary>
            /// <param name="valueContainingPropertyName">Contains the property name to resolve to a table.column</param>
            /// <param name="tableAlias">The alias of the table that should be used as the parent within the property resolution string.</param>
            /// <returns>A string formatted as table.column</returns>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                // A null or empty alias means the main table, so top-level names come out as
                // SERVICE_CATALOG_ENTRIES.COLUMN. Nested calls pass a join alias instead.
                if(string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = DataDefinitionsBase.Table;
                }

                string aliasPrefix = tableAlias + ".";

                // ChangeTemplate dependency
                if (valueContainingPropertyName.StartsWith("ChangeTemplate."))
                {
                    // Strips the prefix and hands the rest to the related provider with alias
                    // CHANGE_TEMPLATES__ID_CHANGE_TEMPLATE. AddJoinsForPropertyName gives the
                    // matching join the same alias, so the column resolves against the joined
                    // table; the two methods must build identical aliases.
                    valueContainingPropertyName = valueContainingPropertyName.Replace("ChangeTemplate.", string.Empty);
                    return
                        ChangeTemplateProviderBase.DataDefinitionsBase.ResolvePropertyName(
                            valueContainingPropertyName,
                            string.Format("{0}__{1}", "CHANGE_TEMPLATES", DataDefinitionsBase.ChangeTemplateIdentifier));
                }

                // PurchaseTemplate dependency
                if (valueContainingPropertyName.StartsWith("PurchaseTemplate."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("PurchaseTemplate.", string.Empty);
                    return
                        PurchaseTemplateProviderBase.DataDefinitionsBase.ResolvePropertyName(
                            valueContainingPropertyName,
                            string.Format("{0}__{1}", "PURCHASE_TEMPLATES", DataDefinitionsBase.PurchaseTemplateIdentifier));
                }

                // ServiceCatalog dependency
                if (valueContainingPropertyName.StartsWith("ServiceCatalog."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("ServiceCatalog.", string.Empty);
                    return
                        ServiceCatalogProviderBase.DataDefinitionsBase.ResolvePropertyName(
                            valueContainingPropertyName,
                            string.Format("{0}__{1}", "SERVICE_CATALOGS", DataDefinitionsBase.ServiceCatalogIdentifier));
                }

                // Parent dependency
                if (valueContainingPropertyName.StartsWith("Parent."))
                {
                    // Parent points back to this table, so the remainder is resolved by this same
                    // method against alias SERVICE_CATALOG_ENTRIES__ID_PARENT. Example:
                    // Parent.Name DESC becomes Name DESC, which then resolves to
                    // SERVICE_CATALOG_ENTRIES__ID_PARENT.NAME DESC.
                    valueContainingPropertyName = valueContainingPropertyName.Replace("Parent.", string.Empty);
                    return
                        (DataDefinitionsBase.ResolvePropertyName(
                            valueContainingPropertyName,
                            string.Format("{0}__{1}", DataDefinitionsBase.Table, DataDefinitionsBase.ParentIdentifier)));
                }

                // ConfigurationItem dependency
                if (valueContainingPropertyName.StartsWith("ConfigurationItem."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("ConfigurationItem.", string.Empty);
                    return
                        ConfigurationItemProviderBase.DataDefinitionsBase.ResolvePropertyName(
                            valueContainingPropertyName,
                            string.Format("{0}__{1}", "CONFIGURATION_ITEMS", DataDefinitionsBase.ConfigurationItemIdentifier));
                }

                // ServiceCatalogEntryImage dependency
                if (valueContainingPropertyName.StartsWith("ServiceCatalogEntryImage."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("ServiceCatalogEntryImage.", string.Empty);
                    return
                        ServiceCatalogEntryImageProviderBase.DataDefinitionsBase.ResolvePropertyName(
                            valueContainingPropertyName,
                            string.Format("{0}__{1}", "SERVICE_CATALOG_ENTRY_IMAGES", DataDefinitionsBase.ServiceCatalogEntryImageIdentifier));
                }

                // ServiceCatalogEntryThumbnail dependency
                if (valueContainingPropertyName.StartsWith("ServiceCatalogEntryThumbnail."))
                {
                    // The thumbnail resolves through the image provider's definitions but under
                    // its own alias,
                    // SERVICE_CATALOG_ENTRY_IMAGES__ID_SERVICE_CATALOG_ENTRY_THUMBNAIL. This keeps
                    // it separate from the image join on the same table.
                    valueContainingPropertyName = valueContainingPropertyName.Replace("ServiceCatalogEntryThumbnail.", string.Empty);
                    return
						ServiceCatalogEntryImageProviderBase.DataDefinitionsBase.ResolvePropertyName(
                            valueContainingPropertyName,
                            string.Format("{0}__{1}", "SERVICE_CATALOG_ENTRY_IMAGES", DataDefinitionsBase.ServiceCatalogEntryThumbnailIdentifier));
                }

		    	// A bare name matches only when it is exact or followed by a space, which allows a
		    	// sort direction such as DESC. The required space also stops Header from matching
		    	// HeaderTitle ASC and Footer from matching FooterTitle, so the order of these
		    	// checks does not matter.
		    	if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                {
                    // Replace swaps the property name for the qualified column. Example:
                    // Identifier DESC with no alias gives SERVICE_CATALOG_ENTRIES.ID DESC.
                    return valueContainingPropertyName.Replace("Identifier", aliasPrefix + Identifier);
                }

                if (valueContainingPropertyName.Equals("Name") || valueContainingPropertyName.StartsWith("Name "))
                {
                    return valueContainingPropertyName.Replace("Name", aliasPrefix + Name);
                }

                if (valueContainingPropertyName.Equals("Required") || valueContainingPropertyName.StartsWith("Required "))
                {
                    return valueContainingPropertyName.Replace("Required", aliasPrefix + Required);
                }

                if (valueContainingPropertyName.Equals("IsRadioButton") || valueContainingPropertyName.StartsWith("IsRadioButton "))
                {
                    return valueContainingPropertyName.Replace("IsRadioButton", aliasPrefix + IsRadioButton);
                }

                if (valueContainingPropertyName.Equals(Description) || valueContainingPropertyName.StartsWith("Description "))
                {
                    return valueContainingPropertyName.Replace(Description, aliasPrefix + Description);
                }

                if (valueContainingPropertyName.Equals("HeaderTitle") || valueContainingPropertyName.StartsWith("HeaderTitle "))
                {
                    return valueContainingPropertyName.Replace("HeaderTitle", aliasPrefix + HeaderTitle);
                }

                if (valueContainingPropertyName.Equals("Header") || valueContainingPropertyName.StartsWith("Header "))
                {
                    return valueContainingPropertyName.Replace("Header", aliasPrefix + Header);
                }

                if (valueContainingPropertyName.Equals("FooterTitle") || valueContainingPropertyName.StartsWith("FooterTitle "))
                {
                    return valueContainingPropertyName.Replace("FooterTitle", aliasPrefix + FooterTitle);
                }

                if (valueContainingPropertyName.Equals("Footer") || valueContainingPropertyName.StartsWith("Footer "))
                {
                    return valueContainingPropertyName.Replace("Footer", aliasPrefix + Footer);
                }

                if (valueContainingPropertyName.Equals("AssociatedCost") || valueContainingPropertyName.StartsWith("AssociatedCost "))
                {
                    return valueContainingPropertyName.Replace("AssociatedCost", aliasPrefix + AssociatedCost);
                }

                if (valueContainingPropertyName.Equals("Link") || valueContainingPropertyName.StartsWith("Link "))
                {
                    return valueContainingPropertyName.Replace("Link", aliasPrefix + Link);
                }

                if (valueContainingPropertyName.Equals("Position") || valueContainingPropertyName.StartsWith("Position "))
                {
                    return valueContainingPropertyName.Replace("Position", aliasPrefix + Position);
                }

                // Any other text is rejected here, including a dotted path to an unknown relation
                // or a name in different letter case, because the comparisons are case-sensitive.
                throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
            }

            /// <summary>
            /// Inspects valueContainingPropertyName to detect what properties it references.  For
            /// each of these for which there is a dependency a corresponding join statement is
            /// added to the supplied join list.
            /// </summary>
            public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
            {
                // Holds the alias of the join for whichever prefix matched. It is also passed as
                // tableAlias to the nested call, so deeper joins attach to this join rather than
                // to the main table.
                string joinTableAlias = null;

                // A null or empty alias means the joins hang off the main table.
                if (string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = DataDefinitionsBase.Table;
                }

                // ChangeTemplate dependency
                if (valueContainingPropertyName.StartsWith("ChangeTemplate."))
                {
                    joinTableAlias = string.Format("{0}__{1}", "CHANGE_TEMPLATES", DataDefinitionsBase.ChangeTemplateIdentifier);
                    // A join is added only when no entry in the list already contains this alias,
                    // so repeated references to one relation add a single join. Example with
                    // innerJoin false and no alias: LEFT OUTER JOIN CHANGE_TEMPLATES AS
                    // CHANGE_TEMPLATES__ID_CHANGE_TEMPLATE ON
                    // SERVICE_CATALOG_ENTRIES.ID_CHANGE_TEMPLATE =
                    // CHANGE_TEMPLATES__ID_CHANGE_TEMPLATE.ID.
                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
                    {
                        joins.Add(string.Format(
                            " {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
                            innerJoin ? "INNER" : "LEFT OUTER",
                            "CHANGE_TEMPLATES",
                            joinTableAlias,
                            tableAlias,
                            DataDefinitionsBase.ChangeTemplateIdentifier,
                            DataDefinitionsBase.Identifier));
                    }
                    // Strips the prefix and passes the remainder on with the join alias, so the
                    // related provider can add its own joins for longer paths. The checks below
                    // then run on the stripped text.
                    valueContainingPropertyName = valueContainingPropertyName.Replace("ChangeTemplate.", string.Empty);
                    ChangeTemplateProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }

                // PurchaseTemplate dependency
                if (valueContainingPropertyName.StartsWith("PurchaseTemplate."))
                {
                    joinTableAlias = string.Format("{0}__{1}", "PURCHASE_TEMPLATES", DataDefinitionsBase.PurchaseTemplateIdentifier);
                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
                    {
                        joins.Add(string.Format(
                            " {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
                            innerJoin ? "INNER" : "LEFT OUTER",
                            "PURCHASE_TEMPLATES",
                            joinTableAlias,
                            tableAlias,
                            DataDefinitionsBase.PurchaseTemplateIdentifier,
                            DataDefinitionsBase.Identifier));
                    }
                    valueContainingPropertyName = valueContainingPropertyName.Replace("PurchaseTemplate.", string.Empty);
                    PurchaseTemplateProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }

                // ServiceCatalog dependency
                if (valueContainingPropertyName.StartsWith("ServiceCatalog."))
                {
                    // For ServiceCatalog the join is added but the remaining path is not passed
                    // on, so this method adds only this one level of join. The same holds for the
                    // image and the thumbnail below.
                    joinTableAlias = string.Format("{0}__{1}", "SERVICE_CATALOGS", DataDefinitionsBase.ServiceCatalogIdentifier);
                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
                    {
                        joins.Add(string.Format(
                            " {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
                            innerJoin ? "INNER" : "LEFT OUTER",
                            "SERVICE_CATALOGS",
                            joinTableAlias,
                            tableAlias,
                            DataDefinitionsBase.ServiceCatalogIdentifier,
                            DataDefinitionsBase.Identifier));
                    }
                }

                // Parent dependency
                if (valueContainingPropertyName.StartsWith("Parent."))
                {
                    // Parent is a self-join on SERVICE_CATALOG_ENTRIES under alias
                    // SERVICE_CATALOG_ENTRIES__ID_PARENT, on SERVICE_CATALOG_ENTRIES.ID_PARENT =
                    // SERVICE_CATALOG_ENTRIES__ID_PARENT.ID. The recursive call into this same
                    // method lets further prefixes join from the parent's alias.
                    joinTableAlias = string.Format("{0}__{1}", DataDefinitionsBase.Table, DataDefinitionsBase.ParentIdentifier);
                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
                    {
                        joins.Add(string.Format(
                            " {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
                            innerJoin ? "INNER" : "LEFT OUTER",
                            DataDefinitionsBase.Table,
                            joinTableAlias,
                            tableAlias,
                            DataDefinitionsBase.ParentIdentifier,
                            DataDefinitionsBase.Identifier));
                    }
                    valueContainingPropertyName = valueContainingPropertyName.Replace("Parent.", string.Empty);
                    DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }

                // ConfigurationItem dependency
                if (valueContainingPropertyName.StartsWith("ConfigurationItem."))
                {
                    joinTableAlias = string.Format("{0}__{1}", "CONFIGURATION_ITEMS", DataDefinitionsBase.ConfigurationItemIdentifier);
                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
                    {
                        joins.Add(string.Format(
                            " {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
                            innerJoin ? "INNER" : "LEFT OUTER",
                            "CONFIGURATION_ITEMS",
                            joinTableAlias,
                            tableAlias,
                            DataDefinitionsBase.ConfigurationItemIdentifier,
                            DataDefinitionsBase.Identifier));
                    }
                    valueContainingPropertyName = valueContainingPropertyName.Replace("ConfigurationItem.", string.Empty);
                    ConfigurationItemProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }

                // ServiceCatalogEntryImage dependency
                if (valueContainingPropertyName.StartsWith("ServiceCatalogEntryImage."))
                {
                    // Joins the image table on the entry's image key under an alias that includes
                    // that key's column name.
                    joinTableAlias = string.Format("{0}__{1}", "SERVICE_CATALOG_ENTRY_IMAGES", DataDefinitionsBase.ServiceCatalogEntryImageIdentifier);
                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
                    {
                        joins.Add(string.Format(
                            " {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
                            innerJoin ? "INNER" : "LEFT OUTER",
                            "SERVICE_CATALOG_ENTRY_IMAGES",
                            joinTableAlias,
                            tableAlias,
                            DataDefinitionsBase.ServiceCatalogEntryImageIdentifier,
                            DataDefinitionsBase.Identifier));
                    }
                }

                // ServiceCatalogEntryThumbnail dependency
                if (valueContainingPropertyName.StartsWith("ServiceCatalogEntryThumbnail."))
                {
                    // The thumbnail joins the image table a second time under its own alias, so
                    // both image references can be filtered or sorted in one query without
                    // clashing.
                    joinTableAlias = string.Format("{0}__{1}", "SERVICE_CATALOG_ENTRY_IMAGES", DataDefinitionsBase.ServiceCatalogEntryThumbnailIdentifier);
                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
                    {
                        joins.Add(string.Format(
                            " {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
                            innerJoin ? "INNER" : "LEFT OUTER",
                            "SERVICE_CATALOG_ENTRY_IMAGES",
                            joinTableAlias,
                            tableAlias,
                            DataDefinitionsBase.ServiceCatalogEntryThumbnailIdentifier,
                            DataDefinitionsBase.Identifier));
                    }
                }
            }

            #endregion
        }

        #endregion
    }
}
