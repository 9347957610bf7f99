/*
 * Persists and reads company rows in the COMPANIES table by building SQL text at run time from a
 * CompanyLoadSpan, whose per-property Load flags choose which columns are selected and whose Dirty
 * states choose which columns are written. Insert, Update, Load(CompanyBase) and
 * GetDuplicateEntity add named parameters to the shared DataAccessService, run one command through
 * it, and clear those parameters in a finally block so the next command starts from an empty list.
 * Reads flow from GetSelectStatement through GetReader to LoadFromReader, which fills a Company
 * from the reader's current row. Insert, Update, the Load and LoadCollection overloads and
 * GetCollectionCount log SQL Server error 1205 and run once more. The nested DataDefinitionsBase
 * maps property names to columns and builds aliased joins for dotted paths into related tables.
 */
namespace Fenvolia.cSupport.Providers.Generated
{
	#region Using Statements
	
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using System.Text;

	using Fenvolia.Data.Access;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.Generated;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.Exceptions;
	
	#endregion Using Statements
	
	/// <summary>
	/// The base class which implements standard CRUD methods.
	/// </summary>
	internal abstract class CompanyProviderBase : ProviderBase
	{
		#region Select Methods
		
		#region Get Methods
		/// <summary>
		/// Builds a fresh Company carrying the requested identifier and load span, then hands it to
		/// Load(CompanyBase), which selects that one row and fills the same instance in place
		/// before returning it. Both arguments are validated before any SQL is built. When no row
		/// has the identifier, Load throws EntryNotFoundException instead of returning null, which
		/// differs from the Load(CompanyLoadSpan, EntityQuery) overload further down.
		/// </summary>
		internal virtual Company Get(int identifier, CompanyLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			Company company = new Company(identifier, loadSpan);
			return Load(company);		
		}
		
		#endregion Get Methods

		#region Fill Methods
		
		/// <summary>
		/// Refreshes an entity the caller already holds, using its own Identifier and LoadSpan. The
		/// Company returned by Load is the same object that was passed in, so it is not needed
		/// here. At run time the instance must be a Company, because the loader casts it, and a
		/// missing row surfaces as EntryNotFoundException.
		/// </summary>
		internal virtual void Fill(CompanyBase company)
		{
			Load(company);
		}
		#endregion Fill Methods

		#endregion Select Methods

		#region Insert Methods
		
		/// <summary>
		/// Public entry point for inserts; it turns retrying on, so a deadlock on the first attempt
		/// causes one repeat before any exception reaches the caller.
		/// </summary>
		internal virtual void Insert(Company company)
		{
			Insert(company, true);
		}
		
		private void Insert(Company company, bool reTryOnSqlException)
		{
			// Validation runs before any parameter is added, so a rejected entity leaves the
			// shared parameter list untouched.
			ValidateEntity(company, "company", false);
			ValidateLoadSpan(company.LoadSpan, "company.LoadSpan");
			
			// Stays 0 until the output parameter is read after a successful execute; the retry
			// branch returns before the value would be applied.
			int identifier = 0;
			try
			{
				// Only constant table and column names are concatenated into the text; each entity
				// value is passed as a named parameter added to DataAccessService.
				StringBuilder commandTextBuilder = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);

				// When the load span is not dirty the statement takes the else branch and becomes
				// INSERT INTO COMPANIES DEFAULT VALUES, so every column takes its database default
				// and only the new identity is returned.
				if(company.LoadSpan.IsDirty)
				{
					commandTextBuilder.Append(" (");
					// Kept separate from the column list so the two can be closed and joined once
					// all properties have been checked.
					StringBuilder valuesBuilder = new StringBuilder(" VALUES (");

					if(company.LoadSpan.Guid.State == LoadSpanState.Dirty)
					{
						// An empty Guid is written as SQL NULL instead of being stored as a value.
						if(company.Guid == Guid.Empty)
						{
							DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, company.Guid);
						}
						
						// Every column name is followed by a comma and every placeholder likewise;
						// the last comma of each list is removed after the final property.
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.Guid);
						valuesBuilder.Append("@Guid,");
					}

					if(company.LoadSpan.Name.State == LoadSpanState.Dirty)
					{
						// A null string is converted to DBNull.Value so the column receives SQL
						// NULL; every nullable string property below follows the same two-branch
						// pattern.
						if(company.Name == null)
						{
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, company.Name);
						}
						
						// Column names are wrapped in square brackets, so names that clash with
						// SQL keywords, such as NUMBER or LOCATION, still parse as identifiers.
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.Name);
						valuesBuilder.Append("@Name,");
					}

					if(company.LoadSpan.Number.State == LoadSpanState.Dirty)
					{
						if(company.Number == null)
						{
							DataAccessService.AddParameter("@Number", DataDefinitionsBase.NumberColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Number", DataDefinitionsBase.NumberColumn, company.Number);
						}
						
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.Number);
						valuesBuilder.Append("@Number,");
					}

					if(company.LoadSpan.Phone.State == LoadSpanState.Dirty)
					{
						if(company.Phone == null)
						{
							DataAccessService.AddParameter("@Phone", DataDefinitionsBase.PhoneColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Phone", DataDefinitionsBase.PhoneColumn, company.Phone);
						}
						
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.Phone);
						valuesBuilder.Append("@Phone,");
					}

					if(company.LoadSpan.Location.State == LoadSpanState.Dirty)
					{
						if(company.Location == null)
						{
							DataAccessService.AddParameter("@Location", DataDefinitionsBase.LocationColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Location", DataDefinitionsBase.LocationColumn, company.Location);
						}
						
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.Location);
						valuesBuilder.Append("@Location,");
					}

					if(company.LoadSpan.Industry.State == LoadSpanState.Dirty)
					{
						if(company.Industry == null)
						{
							DataAccessService.AddParameter("@Industry", DataDefinitionsBase.IndustryColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Industry", DataDefinitionsBase.IndustryColumn, company.Industry);
						}
						
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.Industry);
						valuesBuilder.Append("@Industry,");
					}

					if(company.LoadSpan.Region.State == LoadSpanState.Dirty)
					{
						if(company.Region == null)
						{
							DataAccessService.AddParameter("@Region", DataDefinitionsBase.RegionColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Region", DataDefinitionsBase.RegionColumn, company.Region);
						}
						
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.Region);
						valuesBuilder.Append("@Region,");
					}

					if(company.LoadSpan.Comments.State == LoadSpanState.Dirty)
					{
						if(company.Comments == null)
						{
							DataAccessService.AddParameter("@Comments", DataDefinitionsBase.CommentsColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Comments", DataDefinitionsBase.CommentsColumn, company.Comments);
						}
						
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.Comments);
						valuesBuilder.Append("@Comments,");
					}

					// Boolean properties cannot be null, so the value is passed straight through
					// without the DBNull branch; IsVendor further down has the same shape.
					if(company.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, company.PendingDeletion);
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.PendingDeletion);
						valuesBuilder.Append("@PendingDeletion,");
					}

					// The six street-address and six mailing-address properties each map to their
					// own column and parameter, with the same null-to-DBNull handling as the text
					// fields above.
					if(company.LoadSpan.StreetAddress1.State == LoadSpanState.Dirty)
					{
						if(company.StreetAddress1 == null)
						{
							DataAccessService.AddParameter("@StreetAddress1", DataDefinitionsBase.StreetAddress1Column, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@StreetAddress1", DataDefinitionsBase.StreetAddress1Column, company.StreetAddress1);
						}
						
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.StreetAddress1);
						valuesBuilder.Append("@StreetAddress1,");
					}

					if(company.LoadSpan.StreetAddress2.State == LoadSpanState.Dirty)
					{
						if(company.StreetAddress2 == null)
						{
							DataAccessService.AddParameter("@StreetAddress2", DataDefinitionsBase.StreetAddress2Column, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@StreetAddress2", DataDefinitionsBase.StreetAddress2Column, company.StreetAddress2);
						}
						
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.StreetAddress2);
						valuesBuilder.Append("@StreetAddress2,");
					}

					if(company.LoadSpan.StreetAddress3.State == LoadSpanState.Dirty)
					{
						if(company.StreetAddress3 == null)
						{
							DataAccessService.AddParameter("@StreetAddress3", DataDefinitionsBase.StreetAddress3Column, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@StreetAddress3", DataDefinitionsBase.StreetAddress3Column, company.StreetAddress3);
						}
						
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.StreetAddress3);
						valuesBuilder.Append("@StreetAddress3,");
					}

					if(company.LoadSpan.StreetAddressCity.State == LoadSpanState.Dirty)
					{
						if(company.StreetAddressCity == null)
						{
							DataAccessService.AddParameter("@StreetAddressCity", DataDefinitionsBase.StreetAddressCityColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@StreetAddressCity", DataDefinitionsBase.StreetAddressCityColumn, company.StreetAddressCity);
						}
						
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.StreetAddressCity);
						valuesBuilder.Append("@StreetAddressCity,");
					}

					if(company.LoadSpan.StreetAddressState.State == LoadSpanState.Dirty)
					{
						if(company.StreetAddressState == null)
						{
							DataAccessService.AddParameter("@StreetAddressState", DataDefinitionsBase.StreetAddressStateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@StreetAddressState", DataDefinitionsBase.StreetAddressStateColumn, company.StreetAddressState);
						}
						
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.StreetAddressState);
						valuesBuilder.Append("@StreetAddressState,");
					}

					if(company.LoadSpan.StreetAddressPostalCode.State == LoadSpanState.Dirty)
					{
						if(company.StreetAddressPostalCode == null)
						{
							DataAccessService.AddParameter("@StreetAddressPostalCode", DataDefinitionsBase.StreetAddressPostalCodeColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@StreetAddressPostalCode", DataDefinitionsBase.StreetAddressPostalCodeColumn, company.StreetAddressPostalCode);
						}
						
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.StreetAddressPostalCode);
						valuesBuilder.Append("@StreetAddressPostalCode,");
					}

					if(company.LoadSpan.StreetAddressCountry.State == LoadSpanState.Dirty)
					{
						if(company.StreetAddressCountry == null)
						{
							DataAccessService.AddParameter("@StreetAddressCountry", DataDefinitionsBase.StreetAddressCountryColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@StreetAddressCountry", DataDefinitionsBase.StreetAddressCountryColumn, company.StreetAddressCountry);
						}
						
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.StreetAddressCountry);
						valuesBuilder.Append("@StreetAddressCountry,");
					}

					if(company.LoadSpan.MailingAddress1.State == LoadSpanState.Dirty)
					{
						if(company.MailingAddress1 == null)
						{
							DataAccessService.AddParameter("@MailingAddress1", DataDefinitionsBase.MailingAddress1Column, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@MailingAddress1", DataDefinitionsBase.MailingAddress1Column, company.MailingAddress1);
						}
						
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.MailingAddress1);
						valuesBuilder.Append("@MailingAddress1,");
					}

					if(company.LoadSpan.MailingAddress2.State == LoadSpanState.Dirty)
					{
						if(company.MailingAddress2 == null)
						{
							DataAccessService.AddParameter("@MailingAddress2", DataDefinitionsBase.MailingAddress2Column, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@MailingAddress2", DataDefinitionsBase.MailingAddress2Column, company.MailingAddress2);
						}
						
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.MailingAddress2);
						valuesBuilder.Append("@MailingAddress2,");
					}

					if(company.LoadSpan.MailingAddress3.State == LoadSpanState.Dirty)
					{
						if(company.MailingAddress3 == null)
						{
							DataAccessService.AddParameter("@MailingAddress3", DataDefinitionsBase.MailingAddress3Column, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@MailingAddress3", DataDefinitionsBase.MailingAddress3Column, company.MailingAddress3);
						}
						
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.MailingAddress3);
						valuesBuilder.Append("@MailingAddress3,");
					}

					if(company.LoadSpan.MailingAddressCity.State == LoadSpanState.Dirty)
					{
						if(company.MailingAddressCity == null)
						{
							DataAccessService.AddParameter("@MailingAddressCity", DataDefinitionsBase.MailingAddressCityColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@MailingAddressCity", DataDefinitionsBase.MailingAddressCityColumn, company.MailingAddressCity);
						}
						
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.MailingAddressCity);
						valuesBuilder.Append("@MailingAddressCity,");
					}

					if(company.LoadSpan.MailingAddressState.State == LoadSpanState.Dirty)
					{
						if(company.MailingAddressState == null)
						{
							DataAccessService.AddParameter("@MailingAddressState", DataDefinitionsBase.MailingAddressStateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@MailingAddressState", DataDefinitionsBase.MailingAddressStateColumn, company.MailingAddressState);
						}
						
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.MailingAddressState);
						valuesBuilder.Append("@MailingAddressState,");
					}

					if(company.LoadSpan.MailingAddressPostalCode.State == LoadSpanState.Dirty)
					{
						if(company.MailingAddressPostalCode == null)
						{
							DataAccessService.AddParameter("@MailingAddressPostalCode", DataDefinitionsBase.MailingAddressPostalCodeColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@MailingAddressPostalCode", DataDefinitionsBase.MailingAddressPostalCodeColumn, company.MailingAddressPostalCode);
						}
						
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.MailingAddressPostalCode);
						valuesBuilder.Append("@MailingAddressPostalCode,");
					}

					if(company.LoadSpan.MailingAddressCountry.State == LoadSpanState.Dirty)
					{
						if(company.MailingAddressCountry == null)
						{
							DataAccessService.AddParameter("@MailingAddressCountry", DataDefinitionsBase.MailingAddressCountryColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@MailingAddressCountry", DataDefinitionsBase.MailingAddressCountryColumn, company.MailingAddressCountry);
						}
						
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.MailingAddressCountry);
						valuesBuilder.Append("@MailingAddressCountry,");
					}

					if(company.LoadSpan.IsVendor.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@IsVendor", DataDefinitionsBase.IsVendorColumn, company.IsVendor);
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.IsVendor);
						valuesBuilder.Append("@IsVendor,");
					}

					if(company.LoadSpan.PrimaryContact.State == LoadSpanState.Dirty)
					{
						// A reference that is null, or whose related entity has not been saved yet
						// (IsNew), has no stored key to point to, so the foreign-key column is
						// written as NULL; otherwise the related entity's Identifier is stored.
						// Each reference property after this one applies the same rule.
						if(company.PrimaryContact == null || company.PrimaryContact.IsNew)
						{
							DataAccessService.AddParameter("@PrimaryContactIdentifier", DataDefinitionsBase.PrimaryContactIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@PrimaryContactIdentifier", DataDefinitionsBase.PrimaryContactIdentifierColumn, company.PrimaryContact.Identifier);
						}
						
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.PrimaryContactIdentifier);
						valuesBuilder.Append("@PrimaryContactIdentifier,");
					}

					if(company.LoadSpan.ServiceLevelAgreement.State == LoadSpanState.Dirty)
					{
						if(company.ServiceLevelAgreement == null || company.ServiceLevelAgreement.IsNew)
						{
							DataAccessService.AddParameter("@ServiceLevelAgreementIdentifier", DataDefinitionsBase.ServiceLevelAgreementIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ServiceLevelAgreementIdentifier", DataDefinitionsBase.ServiceLevelAgreementIdentifierColumn, company.ServiceLevelAgreement.Identifier);
						}
						
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.ServiceLevelAgreementIdentifier);
						valuesBuilder.Append("@ServiceLevelAgreementIdentifier,");
					}

					if(company.LoadSpan.ApprovalCycle.State == LoadSpanState.Dirty)
					{
						if(company.ApprovalCycle == null || company.ApprovalCycle.IsNew)
						{
							DataAccessService.AddParameter("@ApprovalCycleIdentifier", DataDefinitionsBase.ApprovalCycleIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ApprovalCycleIdentifier", DataDefinitionsBase.ApprovalCycleIdentifierColumn, company.ApprovalCycle.Identifier);
						}
						
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.ApprovalCycleIdentifier);
						valuesBuilder.Append("@ApprovalCycleIdentifier,");
					}

					// PurchasingApprovalCycle is a second reference to an approval cycle, stored
					// in its own foreign-key column ID_PURCHASING_APPROVAL_CYCLE beside
					// ID_APPROVAL_CYCLE.
					if(company.LoadSpan.PurchasingApprovalCycle.State == LoadSpanState.Dirty)
					{
						if(company.PurchasingApprovalCycle == null || company.PurchasingApprovalCycle.IsNew)
						{
							DataAccessService.AddParameter("@PurchasingApprovalCycleIdentifier", DataDefinitionsBase.PurchasingApprovalCycleIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@PurchasingApprovalCycleIdentifier", DataDefinitionsBase.PurchasingApprovalCycleIdentifierColumn, company.PurchasingApprovalCycle.Identifier);
						}
						
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.PurchasingApprovalCycleIdentifier);
						valuesBuilder.Append("@PurchasingApprovalCycleIdentifier,");
					}

					if(company.LoadSpan.PrimaryGroup.State == LoadSpanState.Dirty)
					{
						if(company.PrimaryGroup == null || company.PrimaryGroup.IsNew)
						{
							DataAccessService.AddParameter("@PrimaryGroupIdentifier", DataDefinitionsBase.PrimaryGroupIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@PrimaryGroupIdentifier", DataDefinitionsBase.PrimaryGroupIdentifierColumn, company.PrimaryGroup.Identifier);
						}
						
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.PrimaryGroupIdentifier);
						valuesBuilder.Append("@PrimaryGroupIdentifier,");
					}

					if(company.LoadSpan.CostCenter.State == LoadSpanState.Dirty)
					{
						if(company.CostCenter == null || company.CostCenter.IsNew)
						{
							DataAccessService.AddParameter("@CostCenterIdentifier", DataDefinitionsBase.CostCenterIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CostCenterIdentifier", DataDefinitionsBase.CostCenterIdentifierColumn, company.CostCenter.Identifier);
						}
						
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.CostCenterIdentifier);
						valuesBuilder.Append("@CostCenterIdentifier,");
					}

					if(company.LoadSpan.JobFunction.State == LoadSpanState.Dirty)
					{
						if(company.JobFunction == null || company.JobFunction.IsNew)
						{
							DataAccessService.AddParameter("@JobFunctionIdentifier", DataDefinitionsBase.JobFunctionIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@JobFunctionIdentifier", DataDefinitionsBase.JobFunctionIdentifierColumn, company.JobFunction.Identifier);
						}
						
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.JobFunctionIdentifier);
						valuesBuilder.Append("@JobFunctionIdentifier,");
					}

					if(company.LoadSpan.Parent.State == LoadSpanState.Dirty)
					{
						// Parent points back into COMPANIES itself; a company whose parent is
						// still unsaved is inserted with a NULL ID_PARENT.
						if(company.Parent == null || company.Parent.IsNew)
						{
							DataAccessService.AddParameter("@ParentIdentifier", DataDefinitionsBase.ParentIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ParentIdentifier", DataDefinitionsBase.ParentIdentifierColumn, company.Parent.Identifier);
						}
						
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.ParentIdentifier);
						valuesBuilder.Append("@ParentIdentifier,");
					}

					if(company.LoadSpan.CompanyRelationshipLabel.State == LoadSpanState.Dirty)
					{
						if(company.CompanyRelationshipLabel == null || company.CompanyRelationshipLabel.IsNew)
						{
							DataAccessService.AddParameter("@CompanyRelationshipLabelIdentifier", DataDefinitionsBase.CompanyRelationshipLabelIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CompanyRelationshipLabelIdentifier", DataDefinitionsBase.CompanyRelationshipLabelIdentifierColumn, company.CompanyRelationshipLabel.Identifier);
						}
						
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.CompanyRelationshipLabelIdentifier);
						valuesBuilder.Append("@CompanyRelationshipLabelIdentifier,");
					}

					if(company.LoadSpan.AssociatedConfigurationItem.State == LoadSpanState.Dirty)
					{
						if(company.AssociatedConfigurationItem == null || company.AssociatedConfigurationItem.IsNew)
						{
							DataAccessService.AddParameter("@AssociatedConfigurationItemIdentifier", DataDefinitionsBase.AssociatedConfigurationItemIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@AssociatedConfigurationItemIdentifier", DataDefinitionsBase.AssociatedConfigurationItemIdentifierColumn, company.AssociatedConfigurationItem.Identifier);
						}
						
						commandTextBuilder.AppendFormat("[{0}],", DataDefinitionsBase.AssociatedConfigurationItemIdentifier);
						valuesBuilder.Append("@AssociatedConfigurationItemIdentifier,");
					}


					// Each list now ends with the comma left by the last dirty property; removing
					// one character from each and then closing the parentheses gives matching
					// column and value lists.
					commandTextBuilder.Remove(commandTextBuilder.Length - 1, 1);
					valuesBuilder.Remove(valuesBuilder.Length - 1, 1);
					valuesBuilder.Append(")");
				
					// The VALUES text is appended only after the column list is closed, producing
					// INSERT INTO table (cols) VALUES (params) in the order the statement
					// requires.
					commandTextBuilder.Append(")");
					commandTextBuilder.Append(valuesBuilder.ToString());
				}
				else
				{
					commandTextBuilder.Append(" DEFAULT VALUES");
				}

       		 	// Declared as a 4-byte Int32 output parameter and filled by the SET appended to
       		 	// the same batch; SCOPE_IDENTITY returns the identity value generated in the
       		 	// current scope, which here is this INSERT.
       		 	DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
       		 	commandTextBuilder.Append(" SET @identifier = SCOPE_IDENTITY()");

       		 	// Execute the command.
				DataAccessService.Execute(CommandType.Text, commandTextBuilder.ToString());
				
				// Get the resulting key.
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch(SqlException sqlException)
			{
				// Error number 1205 is SQL Server's deadlock-victim error. Only the first attempt
				// retries: the recursive call passes false, so a second failure of any kind is
				// rethrown to the caller.
				if(reTryOnSqlException && sqlException.Number == 1205)
				{
            		LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LoggingManagement.LogEntryLevel.Warning);
					// Parameters from the failed attempt must go before the command is rebuilt,
					// otherwise @Guid, @Name and the rest would be added to the shared list a
					// second time.
					DataAccessService.ClearParameters();
					Insert(company, false);
					// The inner call has already set the identifier on the entity, so returning
					// here keeps the outer call from overwriting it with the 0 still held in its
					// own local variable.
					return;
				}
				else
				{
					throw;
				}
			} 
			finally
			{
				// Runs after success, after a rethrow and after the retry, so the shared
				// DataAccessService never keeps this command's parameters once the method exits.
				DataAccessService.ClearParameters();
			}

			// Update the Entity
			company.SetIdentifier(identifier);

		}
		#endregion Insert Methods
		
		#region Update Methods

		/// <summary>
		/// Public entry point for updates; like Insert it enables a single retry when the command
		/// is chosen as a deadlock victim.
		/// </summary>
		internal virtual void Update(Company company)
		{
			Update(company, true);
		}
		
		private void Update(Company company, bool reTryOnSqlException)
		{
			ValidateEntity(company, "company");
			ValidateLoadSpan(company.LoadSpan, "company.LoadSpan");

			// When the load span reports no base change, the method returns before adding any
			// parameter or running any command.
			if(!company.LoadSpan.IsBaseDirty)
			{
				return;
			}

			// The SET keyword is already in place, so each dirty property only appends its own
			// assignment followed by a comma.
			StringBuilder commandTextBuilder = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");
			
			try
			{
				if(company.LoadSpan.Guid.State == LoadSpanState.Dirty)
				{
					// An empty Guid is mapped to NULL here too, matching the Insert path.
					if(company.Guid == Guid.Empty)
					{
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, company.Guid);
					}
					
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.Guid, " = @Guid,");
				}

				if(company.LoadSpan.Name.State == LoadSpanState.Dirty)
				{
					// The value goes in unchanged; the same direct pass-through is used for every
					// text and boolean property in this method.
					DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, company.Name);
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.Name, " = @Name,");
				}

				if(company.LoadSpan.Number.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Number", DataDefinitionsBase.NumberColumn, company.Number);
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.Number, " = @Number,");
				}

				if(company.LoadSpan.Phone.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Phone", DataDefinitionsBase.PhoneColumn, company.Phone);
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.Phone, " = @Phone,");
				}

				if(company.LoadSpan.Location.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Location", DataDefinitionsBase.LocationColumn, company.Location);
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.Location, " = @Location,");
				}

				if(company.LoadSpan.Industry.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Industry", DataDefinitionsBase.IndustryColumn, company.Industry);
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.Industry, " = @Industry,");
				}

				if(company.LoadSpan.Region.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Region", DataDefinitionsBase.RegionColumn, company.Region);
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.Region, " = @Region,");
				}

				if(company.LoadSpan.Comments.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Comments", DataDefinitionsBase.CommentsColumn, company.Comments);
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.Comments, " = @Comments,");
				}

				if(company.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, company.PendingDeletion);
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.PendingDeletion, " = @PendingDeletion,");
				}

				if(company.LoadSpan.StreetAddress1.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@StreetAddress1", DataDefinitionsBase.StreetAddress1Column, company.StreetAddress1);
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.StreetAddress1, " = @StreetAddress1,");
				}

				if(company.LoadSpan.StreetAddress2.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@StreetAddress2", DataDefinitionsBase.StreetAddress2Column, company.StreetAddress2);
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.StreetAddress2, " = @StreetAddress2,");
				}

				if(company.LoadSpan.StreetAddress3.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@StreetAddress3", DataDefinitionsBase.StreetAddress3Column, company.StreetAddress3);
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.StreetAddress3, " = @StreetAddress3,");
				}

				if(company.LoadSpan.StreetAddressCity.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@StreetAddressCity", DataDefinitionsBase.StreetAddressCityColumn, company.StreetAddressCity);
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.StreetAddressCity, " = @StreetAddressCity,");
				}

				if(company.LoadSpan.StreetAddressState.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@StreetAddressState", DataDefinitionsBase.StreetAddressStateColumn, company.StreetAddressState);
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.StreetAddressState, " = @StreetAddressState,");
				}

				if(company.LoadSpan.StreetAddressPostalCode.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@StreetAddressPostalCode", DataDefinitionsBase.StreetAddressPostalCodeColumn, company.StreetAddressPostalCode);
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.StreetAddressPostalCode, " = @StreetAddressPostalCode,");
				}

				if(company.LoadSpan.StreetAddressCountry.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@StreetAddressCountry", DataDefinitionsBase.StreetAddressCountryColumn, company.StreetAddressCountry);
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.StreetAddressCountry, " = @StreetAddressCountry,");
				}

				if(company.LoadSpan.MailingAddress1.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@MailingAddress1", DataDefinitionsBase.MailingAddress1Column, company.MailingAddress1);
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.MailingAddress1, " = @MailingAddress1,");
				}

				if(company.LoadSpan.MailingAddress2.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@MailingAddress2", DataDefinitionsBase.MailingAddress2Column, company.MailingAddress2);
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.MailingAddress2, " = @MailingAddress2,");
				}

				if(company.LoadSpan.MailingAddress3.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@MailingAddress3", DataDefinitionsBase.MailingAddress3Column, company.MailingAddress3);
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.MailingAddress3, " = @MailingAddress3,");
				}

				if(company.LoadSpan.MailingAddressCity.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@MailingAddressCity", DataDefinitionsBase.MailingAddressCityColumn, company.MailingAddressCity);
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.MailingAddressCity, " = @MailingAddressCity,");
				}

				if(company.LoadSpan.MailingAddressState.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@MailingAddressState", DataDefinitionsBase.MailingAddressStateColumn, company.MailingAddressState);
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.MailingAddressState, " = @MailingAddressState,");
				}

				if(company.LoadSpan.MailingAddressPostalCode.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@MailingAddressPostalCode", DataDefinitionsBase.MailingAddressPostalCodeColumn, company.MailingAddressPostalCode);
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.MailingAddressPostalCode, " = @MailingAddressPostalCode,");
				}

				if(company.LoadSpan.MailingAddressCountry.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@MailingAddressCountry", DataDefinitionsBase.MailingAddressCountryColumn, company.MailingAddressCountry);
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.MailingAddressCountry, " = @MailingAddressCountry,");
				}

				if(company.LoadSpan.IsVendor.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@IsVendor", DataDefinitionsBase.IsVendorColumn, company.IsVendor);
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.IsVendor, " = @IsVendor,");
				}

				if(company.LoadSpan.PrimaryContact.State == LoadSpanState.Dirty)
				{
					// A dirty reference whose related entity is unsaved (IsNew) has no key yet, so
					// the foreign-key column is set to NULL; otherwise it takes that entity's
					// Identifier. The reference properties below follow the same rule.
					if(company.PrimaryContact.IsNew)
					{
						DataAccessService.AddParameter("@PrimaryContactIdentifier", DataDefinitionsBase.PrimaryContactIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@PrimaryContactIdentifier", DataDefinitionsBase.PrimaryContactIdentifierColumn, company.PrimaryContact.Identifier);
					}
					
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.PrimaryContactIdentifier, " = @PrimaryContactIdentifier,");
				}

				if(company.LoadSpan.ServiceLevelAgreement.State == LoadSpanState.Dirty)
				{
					if(company.ServiceLevelAgreement.IsNew)
					{
						DataAccessService.AddParameter("@ServiceLevelAgreementIdentifier", DataDefinitionsBase.ServiceLevelAgreementIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ServiceLevelAgreementIdentifier", DataDefinitionsBase.ServiceLevelAgreementIdentifierColumn, company.ServiceLevelAgreement.Identifier);
					}
					
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.ServiceLevelAgreementIdentifier, " = @ServiceLevelAgreementIdentifier,");
				}

				if(company.LoadSpan.ApprovalCycle.State == LoadSpanState.Dirty)
				{
					if(company.ApprovalCycle.IsNew)
					{
						DataAccessService.AddParameter("@ApprovalCycleIdentifier", DataDefinitionsBase.ApprovalCycleIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ApprovalCycleIdentifier", DataDefinitionsBase.ApprovalCycleIdentifierColumn, company.ApprovalCycle.Identifier);
					}
					
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.ApprovalCycleIdentifier, " = @ApprovalCycleIdentifier,");
				}

				if(company.LoadSpan.PurchasingApprovalCycle.State == LoadSpanState.Dirty)
				{
					if(company.PurchasingApprovalCycle.IsNew)
					{
						DataAccessService.AddParameter("@PurchasingApprovalCycleIdentifier", DataDefinitionsBase.PurchasingApprovalCycleIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@PurchasingApprovalCycleIdentifier", DataDefinitionsBase.PurchasingApprovalCycleIdentifierColumn, company.PurchasingApprovalCycle.Identifier);
					}
					
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.PurchasingApprovalCycleIdentifier, " = @PurchasingApprovalCycleIdentifier,");
				}

				if(company.LoadSpan.PrimaryGroup.State == LoadSpanState.Dirty)
				{
					if(company.PrimaryGroup.IsNew)
					{
						DataAccessService.AddParameter("@PrimaryGroupIdentifier", DataDefinitionsBase.PrimaryGroupIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@PrimaryGroupIdentifier", DataDefinitionsBase.PrimaryGroupIdentifierColumn, company.PrimaryGroup.Identifier);
					}
					
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.PrimaryGroupIdentifier, " = @PrimaryGroupIdentifier,");
				}

				if(company.LoadSpan.CostCenter.State == LoadSpanState.Dirty)
				{
					if(company.CostCenter.IsNew)
					{
						DataAccessService.AddParameter("@CostCenterIdentifier", DataDefinitionsBase.CostCenterIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CostCenterIdentifier", DataDefinitionsBase.CostCenterIdentifierColumn, company.CostCenter.Identifier);
					}
					
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.CostCenterIdentifier, " = @CostCenterIdentifier,");
				}

				if(company.LoadSpan.JobFunction.State == LoadSpanState.Dirty)
				{
					if(company.JobFunction.IsNew)
					{
						DataAccessService.AddParameter("@JobFunctionIdentifier", DataDefinitionsBase.JobFunctionIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@JobFunctionIdentifier", DataDefinitionsBase.JobFunctionIdentifierColumn, company.JobFunction.Identifier);
					}
					
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.JobFunctionIdentifier, " = @JobFunctionIdentifier,");
				}

				if(company.LoadSpan.Parent.State == LoadSpanState.Dirty)
				{
					if(company.Parent.IsNew)
					{
						DataAccessService.AddParameter("@ParentIdentifier", DataDefinitionsBase.ParentIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ParentIdentifier", DataDefinitionsBase.ParentIdentifierColumn, company.Parent.Identifier);
					}
					
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.ParentIdentifier, " = @ParentIdentifier,");
				}

				if(company.LoadSpan.CompanyRelationshipLabel.State == LoadSpanState.Dirty)
				{
					if(company.CompanyRelationshipLabel.IsNew)
					{
						DataAccessService.AddParameter("@CompanyRelationshipLabelIdentifier", DataDefinitionsBase.CompanyRelationshipLabelIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CompanyRelationshipLabelIdentifier", DataDefinitionsBase.CompanyRelationshipLabelIdentifierColumn, company.CompanyRelationshipLabel.Identifier);
					}
					
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.CompanyRelationshipLabelIdentifier, " = @CompanyRelationshipLabelIdentifier,");
				}

				if(company.LoadSpan.AssociatedConfigurationItem.State == LoadSpanState.Dirty)
				{
					if(company.AssociatedConfigurationItem.IsNew)
					{
						DataAccessService.AddParameter("@AssociatedConfigurationItemIdentifier", DataDefinitionsBase.AssociatedConfigurationItemIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@AssociatedConfigurationItemIdentifier", DataDefinitionsBase.AssociatedConfigurationItemIdentifierColumn, company.AssociatedConfigurationItem.Identifier);
					}
					
					commandTextBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.AssociatedConfigurationItemIdentifier, " = @AssociatedConfigurationItemIdentifier,");
				}

				// Drops the comma after the last assignment, then limits the update to the single
				// row whose ID matches the entity.
				commandTextBuilder.Remove(commandTextBuilder.Length - 1, 1);
				commandTextBuilder.Append(" WHERE " + DataDefinitionsBase.Identifier + " = @identifier");

    	        // Bound to company.Identifier so the WHERE clause changes only this company's row.
    	        DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, company.Identifier);
		
				DataAccessService.Execute(CommandType.Text, commandTextBuilder.ToString());
			}
			catch(SqlException sqlException)
			{
				if(reTryOnSqlException && sqlException.Number == 1205)
				{
            		LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LoggingManagement.LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					// Parameters were cleared first so the rebuilt command starts empty; no return
					// is needed here because nothing but the finally clean-up follows the try
					// block.
					Update(company, false);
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

		#region Load
		
		protected Company Load(CompanyBase company)
		{
			ValidateEntity(company, "company");
			 
			EntityQuery entityQuery = new EntityQuery();
			
			// The condition is qualified with the table name so it stays unambiguous when the
			// query adds joins to other tables.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			try
			{
    	        DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, company.Identifier);

				return Load(company, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		#endregion Load

		#region Collections

		#region GetCollection Methods
		
		#endregion GetCollection Methods

		#region LoadCollection Methods
		/// <summary>
		/// Fills the given entity from the first row of an arbitrary EntityQuery, with retrying
		/// turned on.
		/// </summary>
		protected Company Load(CompanyBase company, EntityQuery entityQuery)
		{
			return Load(company, entityQuery, true);
		}

		/// <summary>
		/// Only the first row is used; any further rows a loose query returns are ignored. An empty
		/// result throws EntryNotFoundException. The entity is cast to Company before hydration, so
		/// a CompanyBase that is not a Company cannot be loaded here.
		/// </summary>
		private Company Load(CompanyBase company, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(company, "company");
			 
			IDataReader reader = null;
			
			try
			{
				// The entity's own load span decides which columns are selected, and
				// LoadFromReader later reads the same set from this reader.
				reader = GetReader(company.LoadSpan, entityQuery);
				if(reader != null && reader.Read())
				{
					// Hydrate the data from the IDataReader.
					return LoadFromReader((Company)company, reader);
				}
				
				// if we get to this point the query did not return any rows.
				EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				// The identifier is attached as additional information so the exception names the
				// key that was not found.
				entryNotFoundException.AdditionalInformation.Add("Identifier", company.Identifier.ToString());
				throw entryNotFoundException;
			}
			catch(SqlException sqlException)
			{
				if(reTryOnSqlException && sqlException.Number == 1205)
				{
            		LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LoggingManagement.LogEntryLevel.Warning);
					// The failed reader is closed before the second query starts. Parameters are
					// not cleared on this path, unlike Insert and Update, so an @identifier added
					// by the caller is still present for the retry.
					if(reader != null)
					{
						reader.Close();
					}
					return Load(company, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if(reader != null)
				{
					reader.Close();
				}
			}
		}
		/// <summary>
		/// Runs a query and builds a new Company from its first row, with retrying enabled.
		/// </summary>
		protected Company Load(CompanyLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Unlike the entity-based overload, this creates the Company from the first row's ID
		/// column, using 0 when the value is missing, and returns null when no row matches instead
		/// of throwing.
		/// </summary>
		private Company Load(CompanyLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			 
			IDataReader reader = null;
			
			try
			{
				reader = GetReader(loadSpan, entityQuery);
				if(reader != null && reader.Read())
				{
					// Create the Company.
					Company company = new Company(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
					
					// Hydrate the data from the IDataReader.
					return LoadFromReader(company, reader);
				}
				// A null return is this path's signal that the query matched nothing.
				return null;
			}
			catch(SqlException sqlException)
			{
				if(reTryOnSqlException && sqlException.Number == 1205)
				{
            		LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LoggingManagement.LogEntryLevel.Warning);
					if(reader != null)
					{
						reader.Close();
					}
					// The retry returns its own result; the reader closed above is checked again
					// by this frame's finally block once the recursive call comes back.
					return Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if(reader != null)
				{
					reader.Close();
				}
			}
		}
		
		/// <summary>
		/// Uses the query's SqlTimeout when a query is given and 30 otherwise. A null query yields
		/// a SELECT with no WHERE clause, so every COMPANIES row is read with the load span's
		/// columns.
		/// </summary>
		protected virtual CompanyCollection LoadCollection(CompanyLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if(entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}

			return LoadCollection(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Lets callers set a timeout explicitly while keeping the single retry on deadlock.
		/// </summary>
		protected virtual CompanyCollection LoadCollection(CompanyLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Reads every row into a new CompanyCollection, creating one Company per row from its ID
		/// column and filling it with LoadFromReader. An empty result returns the empty collection,
		/// never null. The do/while form is needed because the first Read has already moved the
		/// reader onto a row, and a while loop would skip it.
		/// </summary>
		private CompanyCollection LoadCollection(CompanyLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;
			CompanyCollection collection = new CompanyCollection();
			
			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				if(reader != null && reader.Read())
				{
					
					// Specify that the collection is loading so the PropertyChanged events of the entity will not fire.
					
					collection.IsLoading = true;
					Company company = null;
					do
					{
						// Each row gets its own Company instance sharing the same load span
						// object, so every entity in the collection loads the same set of
						// properties.
						company = new Company(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						collection.Add(LoadFromReader(company, reader));
					} while(reader.Read());
					// Turned back off only after the last row has been added.
					collection.IsLoading = false;
				}
				return collection;
			}
			catch(SqlException sqlException)
			{
				if(reTryOnSqlException && sqlException.Number == 1205)
				{
            		LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LoggingManagement.LogEntryLevel.Warning);
					if(reader != null)
					{
						reader.Close();
					}
					// The retry builds its own fresh collection, so any rows added to this one
					// before the deadlock are discarded rather than duplicated.
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if(reader != null)
				{
					reader.Close();
				}
			}
		}

		#endregion LoadCollection Methods
		
		#region GetCollectionCount Methods
		/// <summary>
		/// Counts rows matching the query; when includePendingDeletion is false, rows whose
		/// PENDING_DELETION is 1 are left out. The timeout falls back to 30 when no query is
		/// supplied.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion)
		{
			if(entityQuery != null)
			{
				return GetCollectionCount(entityQuery, includePendingDeletion, entityQuery.SqlTimeout);
			}
			else
			{
				return GetCollectionCount(entityQuery, includePendingDeletion, 30);
			}
		}
		
		/// <summary>
		/// Explicit-timeout overload that enables a single retry on deadlock.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, true);
		}

		/// <summary>
		/// Builds SELECT COUNT(COMPANIES.ID) FROM COMPANIES, then appends the query's joins and
		/// resolved WHERE clause, and runs it as a scalar. This method adds no parameters of its
		/// own.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder commandTextBuilder = new StringBuilder();
			
			commandTextBuilder.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			// if we do not want to include those entries marked for deletion then exclude them from the count.
			if(!includePendingDeletion)
			{
				if(entityQuery != null)
				{
					// The exclusion is appended to the caller's EntityQuery object itself, so it
					// remains on that object after the call. Example: a condition of
					// COMPANIES.REGION = @r becomes COMPANIES.REGION = @r AND
					// COMPANIES.PENDING_DELETION != 1, while an empty condition gets a leading
					// space instead of AND.
					entityQuery.CustomWhereCondition += string.Format("{0}{1}.{2} != 1 ", string.IsNullOrEmpty(entityQuery.CustomWhereCondition) ? " " : " AND ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
				}
				else
				{
					// With no query there is no WHERE builder to merge into, so the clause is
					// written straight after the FROM.
					commandTextBuilder.AppendFormat(" WHERE {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
				}
			}
		
			if(entityQuery != null)
			{
				// Joins must precede the WHERE clause in SQL; both pieces come from the
				// EntityQuery, which is given this class's join and name-resolution callbacks.
				commandTextBuilder.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				commandTextBuilder.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// COUNT produces an int in SQL Server, so the scalar is unboxed directly to int.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, commandTextBuilder.ToString(), commandTimeout);
			}
			catch(SqlException sqlException)
			{
				if(reTryOnSqlException && sqlException.Number == 1205)
				{
            		LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LoggingManagement.LogEntryLevel.Warning);
					// Retried once without any clean-up, because this method added nothing to the
					// shared parameter list.
					return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		#endregion GetCollectionCount Methods

		#region GetReader
		/// <summary>
		/// Default timeout of 30 for callers that do not pass one.
		/// </summary>
		protected IDataReader GetReader(CompanyLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30);
		}
		
		/// <summary>
		/// Builds the SELECT for the load span and query, executes it and returns the open reader.
		/// The caller owns the reader; every caller in this class closes it in a finally block.
		/// </summary>
		protected IDataReader GetReader(CompanyLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;
 
			string commandText = GetSelectStatement(loadSpan, entityQuery);
			
			DataAccessService.Execute(CommandType.Text, commandText, out reader, commandTimeout);

			return reader;
		}
		#endregion GetReader
		
		#endregion Collections

		#region Load From Reader
		/// <summary>
		/// Loads the Entity from the reader.
		/// </summary>
		/// <param name="reader">The IDataReader to load from.  It is expected that the IDataReader is on a valid row.</param>
		/// <returns>Updated Company.</returns>
		protected Company LoadFromReader(Company company, IDataReader reader)
		{
			// The reader must already be on a row. When the load span's LoadProperties flag is
			// false nothing is read and the entity is returned as it came in.
			ValidateEntity(company, "company");
			
			if(company.LoadSpan.LoadProperties)
			{
				// Specify that the entity is loading so the PropertyChanged events of the entity will not fire.
				company.SetLoadingStatus(true);
				
				#region HydrateEntity

				// A property is read only when the span asked for it and it is not Dirty, so
				// unsaved edits on the entity survive a reload. GetColumnsToSelect applies the
				// same two conditions, which keeps every column read here present in the result
				// set. Guid.Empty is passed as the fallback value for this column.
				if(company.LoadSpan.Guid.Load && company.LoadSpan.Guid.State != LoadSpanState.Dirty)
				{
					company.Guid = DataAccessHelper.GetValueFromReader(reader, "GUID", Guid.Empty);
				}

				if(company.LoadSpan.Name.Load && company.LoadSpan.Name.State != LoadSpanState.Dirty)
				{
					// string.Empty is passed as the fallback value for string columns; every text
					// property below uses the same fallback.
					company.Name = DataAccessHelper.GetValueFromReader(reader, "COMPANY_NAME", string.Empty);
				}

				if(company.LoadSpan.Number.Load && company.LoadSpan.Number.State != LoadSpanState.Dirty)
				{
					company.Number = DataAccessHelper.GetValueFromReader(reader, "NUMBER", string.Empty);
				}

				if(company.LoadSpan.Phone.Load && company.LoadSpan.Phone.State != LoadSpanState.Dirty)
				{
					company.Phone = DataAccessHelper.GetValueFromReader(reader, "PHONE", string.Empty);
				}

				if(company.LoadSpan.Location.Load && company.LoadSpan.Location.State != LoadSpanState.Dirty)
				{
					company.Location = DataAccessHelper.GetValueFromReader(reader, "LOCATION", string.Empty);
				}

				if(company.LoadSpan.Industry.Load && company.LoadSpan.Industry.State != LoadSpanState.Dirty)
				{
					company.Industry = DataAccessHelper.GetValueFromReader(reader, "INDUSTRY", string.Empty);
				}

				if(company.LoadSpan.Region.Load && company.LoadSpan.Region.State != LoadSpanState.Dirty)
				{
					company.Region = DataAccessHelper.GetValueFromReader(reader, "REGION", string.Empty);
				}

				if(company.LoadSpan.Comments.Load && company.LoadSpan.Comments.State != LoadSpanState.Dirty)
				{
					company.Comments = DataAccessHelper.GetValueFromReader(reader, "COMMENTS", string.Empty);
				}

				if(company.LoadSpan.PendingDeletion.Load && company.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty)
				{
    				// false is passed as the fallback for the boolean columns, here and for
    				// IS_VENDOR.
    				company.PendingDeletion = DataAccessHelper.GetValueFromReader(reader, "PENDING_DELETION", false);
				}

				if(company.LoadSpan.StreetAddress1.Load && company.LoadSpan.StreetAddress1.State != LoadSpanState.Dirty)
				{
					company.StreetAddress1 = DataAccessHelper.GetValueFromReader(reader, "STREET_ADDRESS1", string.Empty);
				}

				if(company.LoadSpan.StreetAddress2.Load && company.LoadSpan.StreetAddress2.State != LoadSpanState.Dirty)
				{
					company.StreetAddress2 = DataAccessHelper.GetValueFromReader(reader, "STREET_ADDRESS2", string.Empty);
				}

				if(company.LoadSpan.StreetAddress3.Load && company.LoadSpan.StreetAddress3.State != LoadSpanState.Dirty)
				{
					company.StreetAddress3 = DataAccessHelper.GetValueFromReader(reader, "STREET_ADDRESS3", string.Empty);
				}

				if(company.LoadSpan.StreetAddressCity.Load && company.LoadSpan.StreetAddressCity.State != LoadSpanState.Dirty)
				{
					company.StreetAddressCity = DataAccessHelper.GetValueFromReader(reader, "STREET_ADDRESS_CITY", string.Empty);
				}

				if(company.LoadSpan.StreetAddressState.Load && company.LoadSpan.StreetAddressState.State != LoadSpanState.Dirty)
				{
					company.StreetAddressState = DataAccessHelper.GetValueFromReader(reader, "STREET_ADDRESS_STATE", string.Empty);
				}

				if(company.LoadSpan.StreetAddressPostalCode.Load && company.LoadSpan.StreetAddressPostalCode.State != LoadSpanState.Dirty)
				{
					company.StreetAddressPostalCode = DataAccessHelper.GetValueFromReader(reader, "STREET_ADDRESS_POSTAL", string.Empty);
				}

				if(company.LoadSpan.StreetAddressCountry.Load && company.LoadSpan.StreetAddressCountry.State != LoadSpanState.Dirty)
				{
					company.StreetAddressCountry = DataAccessHelper.GetValueFromReader(reader, "STREET_ADDRESS_COUNTRY", string.Empty);
				}

				if(company.LoadSpan.MailingAddress1.Load && company.LoadSpan.MailingAddress1.State != LoadSpanState.Dirty)
				{
					company.MailingAddress1 = DataAccessHelper.GetValueFromReader(reader, "MAIL_ADDRESS1", string.Empty);
				}

				if(company.LoadSpan.MailingAddress2.Load && company.LoadSpan.MailingAddress2.State != LoadSpanState.Dirty)
				{
					company.MailingAddress2 = DataAccessHelper.GetValueFromReader(reader, "MAIL_ADDRESS2", string.Empty);
				}

				if(company.LoadSpan.MailingAddress3.Load && company.LoadSpan.MailingAddress3.State != LoadSpanState.Dirty)
				{
					company.MailingAddress3 = DataAccessHelper.GetValueFromReader(reader, "MAIL_ADDRESS3", string.Empty);
				}

				if(company.LoadSpan.MailingAddressCity.Load && company.LoadSpan.MailingAddressCity.State != LoadSpanState.Dirty)
				{
					company.MailingAddressCity = DataAccessHelper.GetValueFromReader(reader, "MAIL_ADDRESS_CITY", string.Empty);
				}

				if(company.LoadSpan.MailingAddressState.Load && company.LoadSpan.MailingAddressState.State != LoadSpanState.Dirty)
				{
					company.MailingAddressState = DataAccessHelper.GetValueFromReader(reader, "MAIL_ADDRESS_STATE", string.Empty);
				}

				if(company.LoadSpan.MailingAddressPostalCode.Load && company.LoadSpan.MailingAddressPostalCode.State != LoadSpanState.Dirty)
				{
					company.MailingAddressPostalCode = DataAccessHelper.GetValueFromReader(reader, "MAIL_ADDRESS_POSTAL", string.Empty);
				}

				if(company.LoadSpan.MailingAddressCountry.Load && company.LoadSpan.MailingAddressCountry.State != LoadSpanState.Dirty)
				{
					company.MailingAddressCountry = DataAccessHelper.GetValueFromReader(reader, "MAIL_ADDRESS_COUNTRY", string.Empty);
				}

				if(company.LoadSpan.IsVendor.Load && company.LoadSpan.IsVendor.State != LoadSpanState.Dirty)
				{
					company.IsVendor = DataAccessHelper.GetValueFromReader(reader, "IS_VENDOR", false);
				}

				// MemberOfCompanyStructure is a computed value produced by a subquery, not a
				// stored column, so it has no Dirty check and is read whenever the span loads it.
				if(company.LoadSpan.MemberOfCompanyStructure.Load)
				{
				    company.MemberOfCompanyStructure = DataAccessHelper.GetValueFromReader(reader, "MemberOfCompanyStructure", false);
				}

				// Scratch variable reused by every reference block below; each block overwrites it
				// before use.
				int foreignKey = 0;
				
				if(company.LoadSpan.PrimaryContact.Load && company.LoadSpan.PrimaryContact.State != LoadSpanState.Dirty)
				{
					foreignKey = DataAccessHelper.GetValueFromReader(reader, "ID_CUSTOMER", 0);
					// A key above 0 keeps the current reference when its Identifier already
					// matches, or replaces it with a new Customer built from the key; a key of 0,
					// which is also the fallback for NULL, replaces it with a new empty Customer.
					// Example: ID_CUSTOMER 42 with PrimaryContact.Identifier 42 keeps the loaded
					// contact, while 17 swaps in new Customer(17).
					if(foreignKey > 0)
					{
						// When the keys match, the existing related instance and whatever it
						// already holds are left in place.
						if(foreignKey != company.PrimaryContact.Identifier)
						{
							company.PrimaryContact = new Customer(foreignKey);
						}
					}
					else
					{
						// An unset foreign key is represented by an empty entity rather than null,
						// and that entity reports IsNew, which Insert and Update later turn back
						// into a NULL column.
						company.PrimaryContact = new Customer();
					}
				}

				if(company.LoadSpan.ServiceLevelAgreement.Load && company.LoadSpan.ServiceLevelAgreement.State != LoadSpanState.Dirty)
				{
					foreignKey = DataAccessHelper.GetValueFromReader(reader, "ID_SLA", 0);
					if(foreignKey > 0)
					{
						if(foreignKey != company.ServiceLevelAgreement.Identifier)
						{
							company.ServiceLevelAgreement = new ServiceLevelAgreement(foreignKey);
						}
					}
					else
					{
						company.ServiceLevelAgreement = new ServiceLevelAgreement();
					}
				}

				if(company.LoadSpan.ApprovalCycle.Load && company.LoadSpan.ApprovalCycle.State != LoadSpanState.Dirty)
				{
					foreignKey = DataAccessHelper.GetValueFromReader(reader, "ID_APPROVAL_CYCLE", 0);
					if(foreignKey > 0)
					{
						if(foreignKey != company.ApprovalCycle.Identifier)
						{
							company.ApprovalCycle = new ApprovalCycle(foreignKey);
						}
					}
					else
					{
						company.ApprovalCycle = new ApprovalCycle();
					}
				}

				if(company.LoadSpan.PurchasingApprovalCycle.Load && company.LoadSpan.PurchasingApprovalCycle.State != LoadSpanState.Dirty)
				{
					foreignKey = DataAccessHelper.GetValueFromReader(reader, "ID_PURCHASING_APPROVAL_CYCLE", 0);
					if(foreignKey > 0)
					{
						if(foreignKey != company.PurchasingApprovalCycle.Identifier)
						{
							// Both approval-cycle references produce ApprovalCycle instances, each
							// from its own foreign-key column.
							company.PurchasingApprovalCycle = new ApprovalCycle(foreignKey);
						}
					}
					else
					{
						company.PurchasingApprovalCycle = new ApprovalCycle();
					}
				}

				if(company.LoadSpan.PrimaryGroup.Load && company.LoadSpan.PrimaryGroup.State != LoadSpanState.Dirty)
				{
					foreignKey = DataAccessHelper.GetValueFromReader(reader, "ID_PRIMARY_GROUP", 0);
					if(foreignKey > 0)
					{
						if(foreignKey != company.PrimaryGroup.Identifier)
						{
							company.PrimaryGroup = new Group(foreignKey);
						}
					}
					else
					{
						company.PrimaryGroup = new Group();
					}
				}

				if(company.LoadSpan.CostCenter.Load && company.LoadSpan.CostCenter.State != LoadSpanState.Dirty)
				{
					foreignKey = DataAccessHelper.GetValueFromReader(reader, "ID_COST_CENTER", 0);
					if(foreignKey > 0)
					{
						if(foreignKey != company.CostCenter.Identifier)
						{
							company.CostCenter = new CostCenter(foreignKey);
						}
					}
					else
					{
						company.CostCenter = new CostCenter();
					}
				}

				if(company.LoadSpan.JobFunction.Load && company.LoadSpan.JobFunction.State != LoadSpanState.Dirty)
				{
					foreignKey = DataAccessHelper.GetValueFromReader(reader, "ID_JOB_FUNCTION", 0);
					if(foreignKey > 0)
					{
						if(foreignKey != company.JobFunction.Identifier)
						{
							company.JobFunction = new JobFunction(foreignKey);
						}
					}
					else
					{
						company.JobFunction = new JobFunction();
					}
				}

				if(company.LoadSpan.Parent.Load && company.LoadSpan.Parent.State != LoadSpanState.Dirty)
				{
					foreignKey = DataAccessHelper.GetValueFromReader(reader, "ID_PARENT", 0);
					if(foreignKey > 0)
					{
						if(foreignKey != company.Parent.Identifier)
						{
							// The parent is a Company built only from its key; none of its own
							// columns are loaded by this call.
							company.Parent = new Company(foreignKey);
						}
					}
					else
					{
						company.Parent = new Company();
					}
				}

				if(company.LoadSpan.CompanyRelationshipLabel.Load && company.LoadSpan.CompanyRelationshipLabel.State != LoadSpanState.Dirty)
				{
					foreignKey = DataAccessHelper.GetValueFromReader(reader, "ID_COMPANY_RELATIONSHIP_LABEL", 0);
					if(foreignKey > 0)
					{
						if(foreignKey != company.CompanyRelationshipLabel.Identifier)
						{
							company.CompanyRelationshipLabel = new CompanyRelationshipLabel(foreignKey);
						}
					}
					else
					{
						company.CompanyRelationshipLabel = new CompanyRelationshipLabel();
					}
				}

				if(company.LoadSpan.AssociatedConfigurationItem.Load && company.LoadSpan.AssociatedConfigurationItem.State != LoadSpanState.Dirty)
				{
					foreignKey = DataAccessHelper.GetValueFromReader(reader, "ID_CONFIGURATION_ITEM", 0);
					if(foreignKey > 0)
					{
						if(foreignKey != company.AssociatedConfigurationItem.Identifier)
						{
							company.AssociatedConfigurationItem = new ConfigurationItem(foreignKey);
						}
					}
					else
					{
						company.AssociatedConfigurationItem = new ConfigurationItem();
					}
				}

				#endregion HydrateEntity
				
				// Specify that the entity is done loading so the PropertyChanged events of the object can now be fired.
				company.SetLoadingStatus(false);
			}
			
			// The same instance that was passed in is returned, filled or untouched depending on
			// LoadProperties.
			return company;
		}
		#endregion Load From Reader

		#region Statements

		#region Select Statement
		/// <summary>
		/// Builds the SELECT used by GetReader. Without paging it is SELECT columns FROM COMPANIES,
		/// the query's joins and WHERE, and an optional ORDER BY. With paging the inner query adds
		/// ROW_NUMBER() OVER(ORDER BY sort) AS RowNum and is wrapped as SELECT columns FROM ( ... )
		/// as COMPANIES WHERE RowNum BETWEEN a AND b ORDER BY RowNum.
		/// </summary>
		protected string GetSelectStatement(CompanyLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			StringBuilder commandTextBuilder = new StringBuilder("SELECT ");
			
			// The column list is kept in a variable because paging reuses it for the outer SELECT.
			string columnsToSelect = GetColumnsToSelect(loadSpan);
			
			commandTextBuilder.Append(columnsToSelect);

			// Paging is on only when a query is supplied and its EnablePaging is true; each later
			// branch reads this one flag so the paged and unpaged shapes never mix.
			bool ignorePaging = entityQuery == null || entityQuery.EnablePaging == false;
			
			if(!ignorePaging)
			{
				commandTextBuilder.Append(", ROW_NUMBER() OVER(ORDER BY ");
				// inject the Row_Number sort expression
				if(string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					// With no sort expression rows are numbered by ID, which gives pages a fixed
					// order.
					commandTextBuilder.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));  
				}
				else
				{
					commandTextBuilder.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}
				commandTextBuilder.Append(") as RowNum");
			}
			
			// The FROM clause follows the optional RowNum column, so the window function stays
			// part of the selected columns.
			commandTextBuilder.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);
		
			if(entityQuery != null)
			{
				// The join list is appended before the WHERE clause it belongs to; both are
				// resolved through the DataDefinitionsBase callbacks below.
				commandTextBuilder.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				commandTextBuilder.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
			
			// if we are not paging, but we are sorting, we will let the database handle the sorting.
			if(entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && ignorePaging)
			{
				// When paging, this branch is skipped: ordering is carried by ROW_NUMBER and the
				// outer ORDER BY RowNum instead.
				commandTextBuilder.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}
			
			if(!ignorePaging)
			{
				// The inner query becomes a derived table aliased with the table name, so the
				// column list, qualified as COMPANIES.column, resolves against it in the outer
				// SELECT. The bounds are one-based and inclusive: StartRowIndex 20 with
				// MaximumRows 10 gives RowNum BETWEEN 21 AND 30, the 21st to 30th rows.
				commandTextBuilder.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				commandTextBuilder.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}
			
			return commandTextBuilder.ToString();
		}

		/// <summary>
		/// Always starts with COMPANIES.ID, which every loader reads to build the Company, then
		/// adds each property the span loads and that is not Dirty, with the same conditions
		/// LoadFromReader uses; reference properties contribute their foreign-key column. Example:
		/// a span loading only Name gives COMPANIES.ID, COMPANIES.[COMPANY_NAME].
		/// </summary>
		protected string GetColumnsToSelect(CompanyLoadSpan loadSpan)
		{
			StringBuilder commandTextBuilder = new StringBuilder();
			
			commandTextBuilder.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			// Dirty properties are left out so a reload never has their stored value to read back
			// over the caller's change.
			if(loadSpan.Guid.Load && loadSpan.Guid.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Guid);
			}

			if(loadSpan.Name.Load && loadSpan.Name.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Name);
			}

			if(loadSpan.Number.Load && loadSpan.Number.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Number);
			}

			if(loadSpan.Phone.Load && loadSpan.Phone.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Phone);
			}

			if(loadSpan.Location.Load && loadSpan.Location.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Location);
			}

			if(loadSpan.Industry.Load && loadSpan.Industry.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Industry);
			}

			if(loadSpan.Region.Load && loadSpan.Region.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Region);
			}

			if(loadSpan.Comments.Load && loadSpan.Comments.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Comments);
			}

			if(loadSpan.PendingDeletion.Load && loadSpan.PendingDeletion.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
			}

			if(loadSpan.StreetAddress1.Load && loadSpan.StreetAddress1.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.StreetAddress1);
			}

			if(loadSpan.StreetAddress2.Load && loadSpan.StreetAddress2.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.StreetAddress2);
			}

			if(loadSpan.StreetAddress3.Load && loadSpan.StreetAddress3.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.StreetAddress3);
			}

			if(loadSpan.StreetAddressCity.Load && loadSpan.StreetAddressCity.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.StreetAddressCity);
			}

			if(loadSpan.StreetAddressState.Load && loadSpan.StreetAddressState.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.StreetAddressState);
			}

			if(loadSpan.StreetAddressPostalCode.Load && loadSpan.StreetAddressPostalCode.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.StreetAddressPostalCode);
			}

			if(loadSpan.StreetAddressCountry.Load && loadSpan.StreetAddressCountry.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.StreetAddressCountry);
			}

			if(loadSpan.MailingAddress1.Load && loadSpan.MailingAddress1.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MailingAddress1);
			}

			if(loadSpan.MailingAddress2.Load && loadSpan.MailingAddress2.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MailingAddress2);
			}

			if(loadSpan.MailingAddress3.Load && loadSpan.MailingAddress3.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MailingAddress3);
			}

			if(loadSpan.MailingAddressCity.Load && loadSpan.MailingAddressCity.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MailingAddressCity);
			}

			if(loadSpan.MailingAddressState.Load && loadSpan.MailingAddressState.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MailingAddressState);
			}

			if(loadSpan.MailingAddressPostalCode.Load && loadSpan.MailingAddressPostalCode.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MailingAddressPostalCode);
			}

			if(loadSpan.MailingAddressCountry.Load && loadSpan.MailingAddressCountry.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MailingAddressCountry);
			}

			if(loadSpan.IsVendor.Load && loadSpan.IsVendor.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IsVendor);
			}

			if(loadSpan.MemberOfCompanyStructure.Load)
			{
                // Produces a bit: ISNULL returns ID_PARENT when it is set, otherwise the count of
                // companies whose ID_PARENT is this row's ID, and a result above 0 yields 1.
                // Example: no parent and 3 child companies gives ISNULL(NULL, 3) = 3, so 1; no
                // parent and no children gives 0. The alias MemberOfCompanyStructure matches the
                // name LoadFromReader reads.
                commandTextBuilder.Append(", (SELECT CAST((select case when (ISNULL(COMPANIES.ID_PARENT, (select Count(1) from COMPANIES as c where c.ID_PARENT = COMPANIES.ID))) > 0 then 1 else 0 end) AS bit)) AS MemberOfCompanyStructure");
			}

			// Reference properties add only their foreign-key column; LoadFromReader turns that
			// key into a related entity holding just the identifier.
			if(loadSpan.PrimaryContact.Load && loadSpan.PrimaryContact.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PrimaryContactIdentifier);
			}

			if(loadSpan.ServiceLevelAgreement.Load && loadSpan.ServiceLevelAgreement.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ServiceLevelAgreementIdentifier);
			}

			if(loadSpan.ApprovalCycle.Load && loadSpan.ApprovalCycle.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ApprovalCycleIdentifier);
			}

			if(loadSpan.PurchasingApprovalCycle.Load && loadSpan.PurchasingApprovalCycle.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PurchasingApprovalCycleIdentifier);
			}

			if(loadSpan.PrimaryGroup.Load && loadSpan.PrimaryGroup.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PrimaryGroupIdentifier);
			}

			if(loadSpan.CostCenter.Load && loadSpan.CostCenter.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CostCenterIdentifier);
			}

			if(loadSpan.JobFunction.Load && loadSpan.JobFunction.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.JobFunctionIdentifier);
			}

			if(loadSpan.Parent.Load && loadSpan.Parent.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ParentIdentifier);
			}

			if(loadSpan.CompanyRelationshipLabel.Load && loadSpan.CompanyRelationshipLabel.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CompanyRelationshipLabelIdentifier);
			}

			if(loadSpan.AssociatedConfigurationItem.Load && loadSpan.AssociatedConfigurationItem.State != LoadSpanState.Dirty)
			{
				commandTextBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AssociatedConfigurationItemIdentifier);
			}

			return commandTextBuilder.ToString();
		}
		#endregion Select Statement
		
		#endregion Statements
		
		#region Duplicate Methods
		internal virtual Company GetDuplicateEntity(Company company, CompanyLoadSpan loadSpan)
		{
			ValidateEntity(company, "company", false);
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;
			StringBuilder stringBuilder = new StringBuilder();
			
			// The WHERE text starts with ID != @identifier and gains the name comparison inside
			// the try block, after both parameters are added.
			stringBuilder.Append(DataDefinitionsBase.Identifier);
			stringBuilder.Append(" != @identifier ");

			try
			{
    	        DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, company.Identifier);
    	        // The name parameter uses the NameColumn definition, so it is typed and sized like
    	        // the stored column.
    	        DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, company.Name);

				stringBuilder.Append(" AND LOWER(");
				stringBuilder.AppendFormat("[{0}]", DataDefinitionsBase.Name);
				stringBuilder.Append(") = LOWER(@Name)");

				EntityQuery query = new EntityQuery();
				query.CustomWhereCondition = stringBuilder.ToString();
				
				// GetReader executes at once, so both parameters must already be on
				// DataAccessService. Unlike the loaders, no deadlock retry is attempted here.
				reader = GetReader(loadSpan, query);

				if(reader != null && reader.Read())
				{
					// Create the Company.
					Company comp = new Company(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
					
					// Hydrate the data from the IDataReader.
					return LoadFromReader(comp, reader);
				}

				return null;
			}
			finally
			{
    	        // Parameters are cleared and the reader closed on every exit, including when a
    	        // match is returned from inside the try block.
    	        DataAccessService.ClearParameters();

				if(reader != null)
				{
					reader.Close();
				}
			}
		}
		#endregion Duplicate Methods

		#region DataDefinitionsBase
		/// <summary>
		/// Holds the COMPANIES column names and the ColumnInfo definitions used when binding
		/// parameters, plus two callbacks handed to EntityQuery: ResolvePropertyName rewrites
		/// property names into qualified columns, and AddJoinsForPropertyName adds the joins a
		/// dotted path needs. Both build the same alias for each related table, so resolved column
		/// names and join clauses refer to each other correctly.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region Member Variables
			
			/// <summary>
			/// Also serves as the default alias when no alias is passed, and as the alias of the
			/// paged derived table.
			/// </summary>
			public const string Table = "COMPANIES";
			
			public const string Identifier = "ID";
			public const string Guid = "GUID";
			public const string Name = "COMPANY_NAME";
			public const string Number = "NUMBER";
			public const string Phone = "PHONE";
			public const string Location = "LOCATION";
			public const string Industry = "INDUSTRY";
			public const string Region = "REGION";
			public const string Comments = "COMMENTS";
			public const string PendingDeletion = "PENDING_DELETION";
			public const string StreetAddress1 = "STREET_ADDRESS1";
			public const string StreetAddress2 = "STREET_ADDRESS2";
			public const string StreetAddress3 = "STREET_ADDRESS3";
			public const string StreetAddressCity = "STREET_ADDRESS_CITY";
			public const string StreetAddressState = "STREET_ADDRESS_STATE";
			public const string StreetAddressPostalCode = "STREET_ADDRESS_POSTAL";
			public const string StreetAddressCountry = "STREET_ADDRESS_COUNTRY";
			public const string MailingAddress1 = "MAIL_ADDRESS1";
			public const string MailingAddress2 = "MAIL_ADDRESS2";
			public const string MailingAddress3 = "MAIL_ADDRESS3";
			public const string MailingAddressCity = "MAIL_ADDRESS_CITY";
			public const string MailingAddressState = "MAIL_ADDRESS_STATE";
			public const string MailingAddressPostalCode = "MAIL_ADDRESS_POSTAL";
			public const string MailingAddressCountry = "MAIL_ADDRESS_COUNTRY";
			public const string IsVendor = "IS_VENDOR";
			/// <summary>
			/// Reference properties are stored in ID_ foreign-key columns; these names also form
			/// the suffix of join aliases such as COMPANIES__ID_PARENT.
			/// </summary>
			public const string PrimaryContactIdentifier = "ID_CUSTOMER";
			public const string ServiceLevelAgreementIdentifier = "ID_SLA";
			public const string ApprovalCycleIdentifier = "ID_APPROVAL_CYCLE";
			public const string PurchasingApprovalCycleIdentifier = "ID_PURCHASING_APPROVAL_CYCLE";
			public const string PrimaryGroupIdentifier = "ID_PRIMARY_GROUP";
			public const string CostCenterIdentifier = "ID_COST_CENTER";
			public const string JobFunctionIdentifier = "ID_JOB_FUNCTION";
			public const string ParentIdentifier = "ID_PARENT";
			public const string CompanyRelationshipLabelIdentifier = "ID_COMPANY_RELATIONSHIP_LABEL";
			public const string AssociatedConfigurationItemIdentifier = "ID_CONFIGURATION_ITEM";
			/// <summary>
			/// Not a stored column but the alias given to the computed subquery in
			/// GetColumnsToSelect.
			/// </summary>
			public const string MemberOfCompanyStructure = "MemberOfCompanyStructure";
			
			/// <summary>
			/// The third ColumnInfo argument is a size where given: 200 for COMPANY_NAME, 50 for
			/// most text columns, 16 for GUID and 1 for the booleans; Int32 columns and COMMENTS
			/// are declared without one.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);
			public static readonly ColumnInfo GuidColumn = new ColumnInfo(Guid, ParameterType.Guid, 16);
			public static readonly ColumnInfo NameColumn = new ColumnInfo(Name, ParameterType.AnsiString, 200);
			public static readonly ColumnInfo NumberColumn = new ColumnInfo(Number, ParameterType.AnsiString, 50);
			public static readonly ColumnInfo PhoneColumn = new ColumnInfo(Phone, ParameterType.AnsiString, 50);
			public static readonly ColumnInfo LocationColumn = new ColumnInfo(Location, ParameterType.AnsiString, 50);
			public static readonly ColumnInfo IndustryColumn = new ColumnInfo(Industry, ParameterType.AnsiString, 50);
			public static readonly ColumnInfo RegionColumn = new ColumnInfo(Region, ParameterType.AnsiString, 50);
			public static readonly ColumnInfo CommentsColumn = new ColumnInfo(Comments, ParameterType.AnsiStringFixedLength);
			public static readonly ColumnInfo PendingDeletionColumn = new ColumnInfo(PendingDeletion, ParameterType.Boolean, 1);
			public static readonly ColumnInfo StreetAddress1Column = new ColumnInfo(StreetAddress1, ParameterType.AnsiString, 50);
			public static readonly ColumnInfo StreetAddress2Column = new ColumnInfo(StreetAddress2, ParameterType.AnsiString, 50);
			public static readonly ColumnInfo StreetAddress3Column = new ColumnInfo(StreetAddress3, ParameterType.AnsiString, 50);
			public static readonly ColumnInfo StreetAddressCityColumn = new ColumnInfo(StreetAddressCity, ParameterType.AnsiString, 50);
			public static readonly ColumnInfo StreetAddressStateColumn = new ColumnInfo(StreetAddressState, ParameterType.AnsiString, 50);
			public static readonly ColumnInfo StreetAddressPostalCodeColumn = new ColumnInfo(StreetAddressPostalCode, ParameterType.AnsiString, 50);
			public static readonly ColumnInfo StreetAddressCountryColumn = new ColumnInfo(StreetAddressCountry, ParameterType.AnsiString, 50);
			public static readonly ColumnInfo MailingAddress1Column = new ColumnInfo(MailingAddress1, ParameterType.AnsiString, 50);
			public static readonly ColumnInfo MailingAddress2Column = new ColumnInfo(MailingAddress2, ParameterType.AnsiString, 50);
			public static readonly ColumnInfo MailingAddress3Column = new ColumnInfo(MailingAddress3, ParameterType.AnsiString, 50);
			public static readonly ColumnInfo MailingAddressCityColumn = new ColumnInfo(MailingAddressCity, ParameterType.AnsiString, 50);
			public static readonly ColumnInfo MailingAddressStateColumn = new ColumnInfo(MailingAddressState, ParameterType.AnsiString, 50);
			public static readonly ColumnInfo MailingAddressPostalCodeColumn = new ColumnInfo(MailingAddressPostalCode, ParameterType.AnsiString, 50);
			public static readonly ColumnInfo MailingAddressCountryColumn = new ColumnInfo(MailingAddressCountry, ParameterType.AnsiString, 50);
			public static readonly ColumnInfo IsVendorColumn = new ColumnInfo(IsVendor, ParameterType.Boolean, 1);
			public static readonly ColumnInfo PrimaryContactIdentifierColumn = new ColumnInfo(PrimaryContactIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo ServiceLevelAgreementIdentifierColumn = new ColumnInfo(ServiceLevelAgreementIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo ApprovalCycleIdentifierColumn = new ColumnInfo(ApprovalCycleIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo PurchasingApprovalCycleIdentifierColumn = new ColumnInfo(PurchasingApprovalCycleIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo PrimaryGroupIdentifierColumn = new ColumnInfo(PrimaryGroupIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo CostCenterIdentifierColumn = new ColumnInfo(CostCenterIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo JobFunctionIdentifierColumn = new ColumnInfo(JobFunctionIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo ParentIdentifierColumn = new ColumnInfo(ParentIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo CompanyRelationshipLabelIdentifierColumn = new ColumnInfo(CompanyRelationshipLabelIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo AssociatedConfigurationItemIdentifierColumn = new ColumnInfo(AssociatedConfigurationItemIdentifier, ParameterType.Int32);
			
			#endregion Member Variables
			
			/// <summary>
			/// Rewrites a property name, optionally followed by a space and more text such as a
			/// sort direction, into a column qualified by tableAlias, or by COMPANIES when no alias
			/// is given. Example: Name DESC becomes COMPANIES.COMPANY_NAME DESC. A dotted path is
			/// passed to the related table's resolver with the alias AddJoinsForPropertyName gives
			/// that join. A name matching no property throws NotSupportedException.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				if(string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				// Every column returned below is prefixed with this alias and a dot.
				string tableAndColumnPrefix = tableAlias + ".";

				#region Resolve Nested Foreign Key properties...

				// A path such as PrimaryContact.Name loses its prefix and is resolved by the
				// customer definitions against an alias made of the customer table name, two
				// underscores and ID_CUSTOMER, which is the alias AddJoinsForPropertyName uses for
				// that join. Replace removes every occurrence of the prefix string, not only the
				// leading one.
				if(valueContainingPropertyName.StartsWith("PrimaryContact."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("PrimaryContact.", string.Empty);
					return CustomerProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", CustomerProviderBase.DataDefinitionsBase.Table, PrimaryContactIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("ServiceLevelAgreement."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ServiceLevelAgreement.", string.Empty);
					return ServiceLevelAgreementProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", ServiceLevelAgreementProviderBase.DataDefinitionsBase.Table, ServiceLevelAgreementIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("ApprovalCycle."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ApprovalCycle.", string.Empty);
					return ApprovalCycleProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", ApprovalCycleProviderBase.DataDefinitionsBase.Table, ApprovalCycleIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("PurchasingApprovalCycle."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("PurchasingApprovalCycle.", string.Empty);
					// Both approval-cycle references resolve in the same table, so their aliases
					// differ only in the foreign-key suffix, which keeps the two joins and their
					// columns apart.
					return ApprovalCycleProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", ApprovalCycleProviderBase.DataDefinitionsBase.Table, PurchasingApprovalCycleIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("PrimaryGroup."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("PrimaryGroup.", string.Empty);
					return GroupProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", GroupProviderBase.DataDefinitionsBase.Table, PrimaryGroupIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("CostCenter."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("CostCenter.", string.Empty);
					return CostCenterProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", CostCenterProviderBase.DataDefinitionsBase.Table, CostCenterIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("JobFunction."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("JobFunction.", string.Empty);
					return JobFunctionProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", JobFunctionProviderBase.DataDefinitionsBase.Table, JobFunctionIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("Parent."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Parent.", string.Empty);
					// Parent resolves through this same method: Parent.Name becomes
					// COMPANIES__ID_PARENT.COMPANY_NAME.
					return ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", Table, ParentIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("CompanyRelationshipLabel."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("CompanyRelationshipLabel.", string.Empty);
					return CompanyRelationshipLabelProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", CompanyRelationshipLabelProviderBase.DataDefinitionsBase.Table, CompanyRelationshipLabelIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("AssociatedConfigurationItem."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("AssociatedConfigurationItem.", string.Empty);
					return ConfigurationItemProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", ConfigurationItemProviderBase.DataDefinitionsBase.Table, AssociatedConfigurationItemIdentifier));
				}


				#endregion Resolve Nested Foreign Key properties...
				
				// Equals catches the bare name and StartsWith with a trailing space catches forms
				// such as Identifier ASC; a longer name that merely begins with the same letters
				// matches neither test. Replace then swaps the property name for the alias prefix
				// plus column.
				if(valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", tableAndColumnPrefix + Identifier);
				}

				if(valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid "))
				{
					return valueContainingPropertyName.Replace("Guid", tableAndColumnPrefix + Guid);
				}

				if(valueContainingPropertyName.Equals("Name") || valueContainingPropertyName.StartsWith("Name "))
				{
					return valueContainingPropertyName.Replace("Name", tableAndColumnPrefix + Name);
				}

				if(valueContainingPropertyName.Equals("Number") || valueContainingPropertyName.StartsWith("Number "))
				{
					return valueContainingPropertyName.Replace("Number", tableAndColumnPrefix + Number);
				}

				if(valueContainingPropertyName.Equals("Phone") || valueContainingPropertyName.StartsWith("Phone "))
				{
					return valueContainingPropertyName.Replace("Phone", tableAndColumnPrefix + Phone);
				}

				if(valueContainingPropertyName.Equals("Location") || valueContainingPropertyName.StartsWith("Location "))
				{
					return valueContainingPropertyName.Replace("Location", tableAndColumnPrefix + Location);
				}

				if(valueContainingPropertyName.Equals("Industry") || valueContainingPropertyName.StartsWith("Industry "))
				{
					return valueContainingPropertyName.Replace("Industry", tableAndColumnPrefix + Industry);
				}

				if(valueContainingPropertyName.Equals("Region") || valueContainingPropertyName.StartsWith("Region "))
				{
					return valueContainingPropertyName.Replace("Region", tableAndColumnPrefix + Region);
				}

				if(valueContainingPropertyName.Equals("Comments") || valueContainingPropertyName.StartsWith("Comments "))
				{
					return valueContainingPropertyName.Replace("Comments", tableAndColumnPrefix + Comments);
				}

				if(valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion "))
				{
					return valueContainingPropertyName.Replace("PendingDeletion", tableAndColumnPrefix + PendingDeletion);
				}

				if(valueContainingPropertyName.Equals("StreetAddress1") || valueContainingPropertyName.StartsWith("StreetAddress1 "))
				{
					return valueContainingPropertyName.Replace("StreetAddress1", tableAndColumnPrefix + StreetAddress1);
				}

				if(valueContainingPropertyName.Equals("StreetAddress2") || valueContainingPropertyName.StartsWith("StreetAddress2 "))
				{
					return valueContainingPropertyName.Replace("StreetAddress2", tableAndColumnPrefix + StreetAddress2);
				}

				if(valueContainingPropertyName.Equals("StreetAddress3") || valueContainingPropertyName.StartsWith("StreetAddress3 "))
				{
					return valueContainingPropertyName.Replace("StreetAddress3", tableAndColumnPrefix + StreetAddress3);
				}

				if(valueContainingPropertyName.Equals("StreetAddressCity") || valueContainingPropertyName.StartsWith("StreetAddressCity "))
				{
					return valueContainingPropertyName.Replace("StreetAddressCity", tableAndColumnPrefix + StreetAddressCity);
				}

				if(valueContainingPropertyName.Equals("StreetAddressState") || valueContainingPropertyName.StartsWith("StreetAddressState "))
				{
					return valueContainingPropertyName.Replace("StreetAddressState", tableAndColumnPrefix + StreetAddressState);
				}

				if(valueContainingPropertyName.Equals("StreetAddressPostalCode") || valueContainingPropertyName.StartsWith("StreetAddressPostalCode "))
				{
					return valueContainingPropertyName.Replace("StreetAddressPostalCode", tableAndColumnPrefix + StreetAddressPostalCode);
				}

				if(valueContainingPropertyName.Equals("StreetAddressCountry") || valueContainingPropertyName.StartsWith("StreetAddressCountry "))
				{
					return valueContainingPropertyName.Replace("StreetAddressCountry", tableAndColumnPrefix + StreetAddressCountry);
				}

				if(valueContainingPropertyName.Equals("MailingAddress1") || valueContainingPropertyName.StartsWith("MailingAddress1 "))
				{
					return valueContainingPropertyName.Replace("MailingAddress1", tableAndColumnPrefix + MailingAddress1);
				}

				if(valueContainingPropertyName.Equals("MailingAddress2") || valueContainingPropertyName.StartsWith("MailingAddress2 "))
				{
					return valueContainingPropertyName.Replace("MailingAddress2", tableAndColumnPrefix + MailingAddress2);
				}

				if(valueContainingPropertyName.Equals("MailingAddress3") || valueContainingPropertyName.StartsWith("MailingAddress3 "))
				{
					return valueContainingPropertyName.Replace("MailingAddress3", tableAndColumnPrefix + MailingAddress3);
				}

				if(valueContainingPropertyName.Equals("MailingAddressCity") || valueContainingPropertyName.StartsWith("MailingAddressCity "))
				{
					return valueContainingPropertyName.Replace("MailingAddressCity", tableAndColumnPrefix + MailingAddressCity);
				}

				if(valueContainingPropertyName.Equals("MailingAddressState") || valueContainingPropertyName.StartsWith("MailingAddressState "))
				{
					return valueContainingPropertyName.Replace("MailingAddressState", tableAndColumnPrefix + MailingAddressState);
				}

				if(valueContainingPropertyName.Equals("MailingAddressPostalCode") || valueContainingPropertyName.StartsWith("MailingAddressPostalCode "))
				{
					return valueContainingPropertyName.Replace("MailingAddressPostalCode", tableAndColumnPrefix + MailingAddressPostalCode);
				}

				if(valueContainingPropertyName.Equals("MailingAddressCountry") || valueContainingPropertyName.StartsWith("MailingAddressCountry "))
				{
					return valueContainingPropertyName.Replace("MailingAddressCountry", tableAndColumnPrefix + MailingAddressCountry);
				}

				if(valueContainingPropertyName.Equals("IsVendor") || valueContainingPropertyName.StartsWith("IsVendor "))
				{
					return valueContainingPropertyName.Replace("IsVendor", tableAndColumnPrefix + IsVendor);
				}

				// Reached for names that match no property here; the message shows the value as it
				// stands after any prefix removal.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// Adds to the joins list the JOIN clause each leading reference segment of a dotted
			/// path needs, as INNER JOIN or LEFT OUTER JOIN depending on innerJoin. Example with no
			/// alias and innerJoin false: Parent.Name adds LEFT OUTER JOIN COMPANIES AS
			/// COMPANIES__ID_PARENT ON COMPANIES.ID_PARENT = COMPANIES__ID_PARENT.ID. A plain
			/// property name matches no prefix and adds nothing.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if(string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}
				
				#region Join Nested Foreign Key properties...
				
				if(valueContainingPropertyName.StartsWith("PrimaryContact."))
				{
					// set the join alias for this join statement
					string joinTableAlias = string.Format("{0}__{1}", CustomerProviderBase.DataDefinitionsBase.Table, PrimaryContactIdentifier);

					// A join is added only when no existing entry contains its alias, so a path
					// repeated in the same list yields one join. The ON clause compares this
					// table's foreign-key column with the related table's column named by
					// Identifier, that is ID.
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", CustomerProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, PrimaryContactIdentifier, Identifier));
					}
					
					valueContainingPropertyName = valueContainingPropertyName.Replace("PrimaryContact.", string.Empty);
					// The rest of the path goes to the customer definitions with the new alias, so
					// deeper segments join from the customer table rather than from COMPANIES.
					CustomerProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if(valueContainingPropertyName.StartsWith("ServiceLevelAgreement."))
				{
					// set the join alias for this join statement
					string joinTableAlias = string.Format("{0}__{1}", ServiceLevelAgreementProviderBase.DataDefinitionsBase.Table, ServiceLevelAgreementIdentifier);

					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", ServiceLevelAgreementProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, ServiceLevelAgreementIdentifier, Identifier));
					}
					
					valueContainingPropertyName = valueContainingPropertyName.Replace("ServiceLevelAgreement.", string.Empty);
					ServiceLevelAgreementProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if(valueContainingPropertyName.StartsWith("ApprovalCycle."))
				{
					// set the join alias for this join statement
					string joinTableAlias = string.Format("{0}__{1}", ApprovalCycleProviderBase.DataDefinitionsBase.Table, ApprovalCycleIdentifier);

					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", ApprovalCycleProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, ApprovalCycleIdentifier, Identifier));
					}
					
					valueContainingPropertyName = valueContainingPropertyName.Replace("ApprovalCycle.", string.Empty);
					ApprovalCycleProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if(valueContainingPropertyName.StartsWith("PurchasingApprovalCycle."))
				{
					// set the join alias for this join statement
					string joinTableAlias = string.Format("{0}__{1}", ApprovalCycleProviderBase.DataDefinitionsBase.Table, PurchasingApprovalCycleIdentifier);

					// Uses the same approval-cycle table as the block above but its own alias, so
					// both references can be joined in one query.
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", ApprovalCycleProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, PurchasingApprovalCycleIdentifier, Identifier));
					}
					
					valueContainingPropertyName = valueContainingPropertyName.Replace("PurchasingApprovalCycle.", string.Empty);
					ApprovalCycleProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if(valueContainingPropertyName.StartsWith("PrimaryGroup."))
				{
					// set the join alias for this join statement
					string joinTableAlias = string.Format("{0}__{1}", GroupProviderBase.DataDefinitionsBase.Table, PrimaryGroupIdentifier);

					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", GroupProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, PrimaryGroupIdentifier, Identifier));
					}
					
					valueContainingPropertyName = valueContainingPropertyName.Replace("PrimaryGroup.", string.Empty);
					GroupProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if(valueContainingPropertyName.StartsWith("CostCenter."))
				{
					// set the join alias for this join statement
					string joinTableAlias = string.Format("{0}__{1}", CostCenterProviderBase.DataDefinitionsBase.Table, CostCenterIdentifier);

					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						// Unlike the blocks above, the remainder of the path is not passed on
						// here; the same holds for JobFunction and CompanyRelationshipLabel.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", CostCenterProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, CostCenterIdentifier, Identifier));
					}
					
				}

				if(valueContainingPropertyName.StartsWith("JobFunction."))
				{
					// set the join alias for this join statement
					string joinTableAlias = string.Format("{0}__{1}", JobFunctionProviderBase.DataDefinitionsBase.Table, JobFunctionIdentifier);

					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", JobFunctionProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, JobFunctionIdentifier, Identifier));
					}
					
				}

				if(valueContainingPropertyName.StartsWith("Parent."))
				{
					// set the join alias for this join statement
					string joinTableAlias = string.Format("{0}__{1}", Table, ParentIdentifier);

					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						// The company table is joined to itself, so the alias is what separates
						// the parent row's columns from this row's.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", Table, joinTableAlias, tableAlias, ParentIdentifier, Identifier));
					}
					
					valueContainingPropertyName = valueContainingPropertyName.Replace("Parent.", string.Empty);
					// Recurses into this same method with the COMPANIES__ID_PARENT alias, so
					// Parent.PrimaryGroup.Name first joins the parent company and then its group,
					// with the group join's ON clause reading ID_PRIMARY_GROUP from the parent
					// alias.
					AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if(valueContainingPropertyName.StartsWith("CompanyRelationshipLabel."))
				{
					// set the join alias for this join statement
					string joinTableAlias = string.Format("{0}__{1}", CompanyRelationshipLabelProviderBase.DataDefinitionsBase.Table, CompanyRelationshipLabelIdentifier);

					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", CompanyRelationshipLabelProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, CompanyRelationshipLabelIdentifier, Identifier));
					}
					
				}

				if(valueContainingPropertyName.StartsWith("AssociatedConfigurationItem."))
				{
					// set the join alias for this join statement
					string joinTableAlias = string.Format("{0}__{1}", ConfigurationItemProviderBase.DataDefinitionsBase.Table, AssociatedConfigurationItemIdentifier);

					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", ConfigurationItemProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, AssociatedConfigurationItemIdentifier, Identifier));
					}
					
					valueContainingPropertyName = valueContainingPropertyName.Replace("AssociatedConfigurationItem.", string.Empty);
					// The remaining path is handed to the configuration-item definitions with the
					// new alias, as the customer and group blocks do.
					ConfigurationItemProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}


				#endregion Join Nested Foreign Key properties...
			}
		}
		#endregion DataDefinitionsBase
	}
}
