/*
 * Reads and writes rows of the ASSET_PROFILES table for AssetProfile entities by building SQL text
 * at run time and running it through DataAccessService. Each entity's load span decides which
 * columns take part. Insert and Update send only properties whose state is Dirty.
 * GetColumnsToSelect and LoadFromReader read only properties marked Load that are not Dirty, so
 * unsaved edits survive a reload. Parameters build up on DataAccessService before each Execute and
 * are cleared in finally blocks. The insert, update, load and count paths retry once after a
 * SqlException numbered 1205. DataDefinitionsBase maps property names to columns and joins.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

namespace Fenvolia.cSupport.Providers.Generated
{
 /// <summary>
 /// Subclasses can override the virtual entry points (Get, Fill, Insert, Update, both
 /// LoadCollection overloads and GetDuplicateEntity). The private overloads that carry a retry flag
 /// cannot be overridden. Each public or protected entry passes true for that flag, and each nested
 /// retry passes false, so a failing statement runs at most twice.
 /// </summary>
 internal abstract class AssetProfileProviderBase : ProviderBase
 {

/// <summary>
/// Builds a fresh AssetProfile holding only the identifier and span, then lets
/// Load(AssetProfileBase) query by ID and populate it. The returned object is that same new
/// instance, because LoadFromReader returns the entity it was given. A missing row surfaces as
/// EntryNotFoundException from Load rather than as a null result.
/// </summary>
internal virtual Fenvolia.cSupport.Entities.AssetProfile Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.AssetProfileLoadSpan loadSpan)
{
ValidateIdentifier(identifier);
ValidateLoadSpan(loadSpan, "loadSpan");
// The cast to AssetProfileBase selects the Load overload that takes an entity, which adds the
// @identifier parameter and the ID filter itself.
Fenvolia.cSupport.Entities.AssetProfile assetProfile = new Fenvolia.cSupport.Entities.AssetProfile(identifier, loadSpan);
return this.Load((Fenvolia.cSupport.Entities.Generated.AssetProfileBase)assetProfile);
}

///<summary>
/// Fills an <see cref="Fenvolia.cSupport.Entities.AssetProfile"/> with the values stored in the database.
/// </summary>
/// <param name="assetProfile">The assetProfile that will be filled.</param>
internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.AssetProfileBase assetProfile)
{
// Fills the caller's instance in place, so the reference Load returns can be ignored. Load writes
// the row's values into the same object it receives. An absent row throws EntryNotFoundException
// instead of leaving the entity untouched.
Load(assetProfile);
}


///<summary>
/// Adds a new <see cref="Fenvolia.cSupport.Entities.AssetProfile"/>.
/// </summary>
/// <param name="assetProfile">The assetProfile to be added.</param>
internal virtual void Insert(Fenvolia.cSupport.Entities.AssetProfile assetProfile)
{
// The public entry always allows one deadlock retry. The private overload passes false on its
// nested call, so the retry cannot repeat a second time.
Insert(assetProfile, true);
}

///<summary>
/// Adds a new <see cref="Fenvolia.cSupport.Entities.AssetProfile"/>.
/// </summary>
/// <param name="assetProfile">The assetProfile to be added.</param>
/// <param name="reTryOnSqlException">if set to <c>true</c> the insert statement will be executed again if a Sql deadlock exception is encountered.</param>
private void Insert(Fenvolia.cSupport.Entities.AssetProfile assetProfile, bool reTryOnSqlException)
{
// Both validations run outside the try block and before any parameter is added. An entity they
// reject leaves DataAccessService without stray parameters.
ValidateEntity(assetProfile, "assetProfile", false);
ValidateLoadSpan(assetProfile.LoadSpan, "assetProfile.LoadSpan");
// Receives the new key from the output parameter. It is applied to the entity only after the
// finally block has cleared the parameters.
int identifier = 0;
try
{
StringBuilder insertStatement = new StringBuilder("INSERT INTO ASSET_PROFILES");

// When the span reports changes, each Dirty property adds a bracketed column name to
// insertStatement and a matching placeholder to values, in the same order, so the two lists line
// up. For example, with only ProfileName and UnitCount dirty, the text becomes INSERT INTO
// ASSET_PROFILES ([PROFILE_NAME],[UNIT_COUNT]) VALUES (@ProfileName,@UnitCount). Properties that
// are not Dirty are left out, and the table supplies whatever it gives omitted columns.
if (assetProfile.LoadSpan.IsDirty)
{
insertStatement.Append(" (");
// values collects the placeholder list separately. It is appended only after the column list has
// been closed with its parenthesis.
StringBuilder values = new StringBuilder(" VALUES (");

// Nullable string properties are written as DBNull when null, while an empty string is sent as an
// empty string. The same null test repeats for ProfileDescription, AssetName, Manufacturer, Model,
// Location, TagNumber, SerialNumber, Comments and UnitLabel.
if (assetProfile.LoadSpan.ProfileName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
if (assetProfile.ProfileName == null)
{
DataAccessService.AddParameter("@ProfileName", AssetProfileProviderBase.DataDefinitionsBase.ProfileNameColumn, DBNull.Value);
}
else
{
DataAccessService.AddParameter("@ProfileName", AssetProfileProviderBase.DataDefinitionsBase.ProfileNameColumn, assetProfile.ProfileName);
}

// Each column name is bracketed and followed by a comma. The matching placeholder goes into values
// in the same step, which keeps column and value positions paired.
insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.ProfileName);
values.Append("@ProfileName,");
}

if (assetProfile.LoadSpan.ProfileDescription.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
if (assetProfile.ProfileDescription == null)
{
DataAccessService.AddParameter("@ProfileDescription", AssetProfileProviderBase.DataDefinitionsBase.ProfileDescriptionColumn, DBNull.Value);
}
else
{
DataAccessService.AddParameter("@ProfileDescription", AssetProfileProviderBase.DataDefinitionsBase.ProfileDescriptionColumn, assetProfile.ProfileDescription);
}

insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.ProfileDescription);
values.Append("@ProfileDescription,");
}

if (assetProfile.LoadSpan.AssetName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
if (assetProfile.AssetName == null)
{
DataAccessService.AddParameter("@AssetName", AssetProfileProviderBase.DataDefinitionsBase.AssetNameColumn, DBNull.Value);
}
else
{
DataAccessService.AddParameter("@AssetName", AssetProfileProviderBase.DataDefinitionsBase.AssetNameColumn, assetProfile.AssetName);
}

insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.AssetName);
values.Append("@AssetName,");
}

// Prompt flags are bools and cannot be null, so they are sent directly without a DBNull branch.
// The same holds for every other Prompt column in this method.
if (assetProfile.LoadSpan.AssetNamePrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@AssetNamePrompt", AssetProfileProviderBase.DataDefinitionsBase.AssetNamePromptColumn, assetProfile.AssetNamePrompt);
insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.AssetNamePrompt);
values.Append("@AssetNamePrompt,");
}

if (assetProfile.LoadSpan.OwnerPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@OwnerPrompt", AssetProfileProviderBase.DataDefinitionsBase.OwnerPromptColumn, assetProfile.OwnerPrompt);
insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.OwnerPrompt);
values.Append("@OwnerPrompt,");
}

if (assetProfile.LoadSpan.Manufacturer.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
if (assetProfile.Manufacturer == null)
{
DataAccessService.AddParameter("@Manufacturer", AssetProfileProviderBase.DataDefinitionsBase.ManufacturerColumn, DBNull.Value);
}
else
{
DataAccessService.AddParameter("@Manufacturer", AssetProfileProviderBase.DataDefinitionsBase.ManufacturerColumn, assetProfile.Manufacturer);
}

insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.Manufacturer);
values.Append("@Manufacturer,");
}

if (assetProfile.LoadSpan.ManufacturerPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@ManufacturerPrompt", AssetProfileProviderBase.DataDefinitionsBase.ManufacturerPromptColumn, assetProfile.ManufacturerPrompt);
insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.ManufacturerPrompt);
values.Append("@ManufacturerPrompt,");
}

if (assetProfile.LoadSpan.Model.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
if (assetProfile.Model == null)
{
DataAccessService.AddParameter("@Model", AssetProfileProviderBase.DataDefinitionsBase.ModelColumn, DBNull.Value);
}
else
{
DataAccessService.AddParameter("@Model", AssetProfileProviderBase.DataDefinitionsBase.ModelColumn, assetProfile.Model);
}

insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.Model);
values.Append("@Model,");
}

if (assetProfile.LoadSpan.ModelPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@ModelPrompt", AssetProfileProviderBase.DataDefinitionsBase.ModelPromptColumn, assetProfile.ModelPrompt);
insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.ModelPrompt);
values.Append("@ModelPrompt,");
}

if (assetProfile.LoadSpan.Location.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
if (assetProfile.Location == null)
{
DataAccessService.AddParameter("@Location", AssetProfileProviderBase.DataDefinitionsBase.LocationColumn, DBNull.Value);
}
else
{
DataAccessService.AddParameter("@Location", AssetProfileProviderBase.DataDefinitionsBase.LocationColumn, assetProfile.Location);
}

insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.Location);
values.Append("@Location,");
}

if (assetProfile.LoadSpan.LocationPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@LocationPrompt", AssetProfileProviderBase.DataDefinitionsBase.LocationPromptColumn, assetProfile.LocationPrompt);
insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.LocationPrompt);
values.Append("@LocationPrompt,");
}

if (assetProfile.LoadSpan.TagNumber.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
if (assetProfile.TagNumber == null)
{
DataAccessService.AddParameter("@TagNumber", AssetProfileProviderBase.DataDefinitionsBase.TagNumberColumn, DBNull.Value);
}
else
{
DataAccessService.AddParameter("@TagNumber", AssetProfileProviderBase.DataDefinitionsBase.TagNumberColumn, assetProfile.TagNumber);
}

insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.TagNumber);
values.Append("@TagNumber,");
}

if (assetProfile.LoadSpan.TagNumberPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@TagNumberPrompt", AssetProfileProviderBase.DataDefinitionsBase.TagNumberPromptColumn, assetProfile.TagNumberPrompt);
insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.TagNumberPrompt);
values.Append("@TagNumberPrompt,");
}

if (assetProfile.LoadSpan.SerialNumber.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
if (assetProfile.SerialNumber == null)
{
DataAccessService.AddParameter("@SerialNumber", AssetProfileProviderBase.DataDefinitionsBase.SerialNumberColumn, DBNull.Value);
}
else
{
DataAccessService.AddParameter("@SerialNumber", AssetProfileProviderBase.DataDefinitionsBase.SerialNumberColumn, assetProfile.SerialNumber);
}

insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.SerialNumber);
values.Append("@SerialNumber,");
}

if (assetProfile.LoadSpan.SerialNumberPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@SerialNumberPrompt", AssetProfileProviderBase.DataDefinitionsBase.SerialNumberPromptColumn, assetProfile.SerialNumberPrompt);
insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.SerialNumberPrompt);
values.Append("@SerialNumberPrompt,");
}

// DateTime cannot be null, so DateTime.MinValue serves as the empty value and is written as
// DBNull. LoadFromReader passes MinValue as the fallback for this column, so an unset date keeps
// the same representation through a save and reload. WarrantyEndDate and MaintenanceEndDate follow
// the same rule.
if (assetProfile.LoadSpan.PurchaseDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
if (assetProfile.PurchaseDate == DateTime.MinValue)
{
DataAccessService.AddParameter("@PurchaseDate", AssetProfileProviderBase.DataDefinitionsBase.PurchaseDateColumn, DBNull.Value);
}
else
{
DataAccessService.AddParameter("@PurchaseDate", AssetProfileProviderBase.DataDefinitionsBase.PurchaseDateColumn, assetProfile.PurchaseDate);
}

insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.PurchaseDate);
values.Append("@PurchaseDate,");
}

if (assetProfile.LoadSpan.PurchaseDatePrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@PurchaseDatePrompt", AssetProfileProviderBase.DataDefinitionsBase.PurchaseDatePromptColumn, assetProfile.PurchaseDatePrompt);
insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.PurchaseDatePrompt);
values.Append("@PurchaseDatePrompt,");
}

if (assetProfile.LoadSpan.WarrantyEndDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
if (assetProfile.WarrantyEndDate == DateTime.MinValue)
{
DataAccessService.AddParameter("@WarrantyEndDate", AssetProfileProviderBase.DataDefinitionsBase.WarrantyEndDateColumn, DBNull.Value);
}
else
{
DataAccessService.AddParameter("@WarrantyEndDate", AssetProfileProviderBase.DataDefinitionsBase.WarrantyEndDateColumn, assetProfile.WarrantyEndDate);
}

insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.WarrantyEndDate);
values.Append("@WarrantyEndDate,");
}

if (assetProfile.LoadSpan.WarrantyEndDatePrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@WarrantyEndDatePrompt", AssetProfileProviderBase.DataDefinitionsBase.WarrantyEndDatePromptColumn, assetProfile.WarrantyEndDatePrompt);
insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.WarrantyEndDatePrompt);
values.Append("@WarrantyEndDatePrompt,");
}

if (assetProfile.LoadSpan.MaintenanceEndDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
if (assetProfile.MaintenanceEndDate == DateTime.MinValue)
{
DataAccessService.AddParameter("@MaintenanceEndDate", AssetProfileProviderBase.DataDefinitionsBase.MaintenanceEndDateColumn, DBNull.Value);
}
else
{
DataAccessService.AddParameter("@MaintenanceEndDate", AssetProfileProviderBase.DataDefinitionsBase.MaintenanceEndDateColumn, assetProfile.MaintenanceEndDate);
}

insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.MaintenanceEndDate);
values.Append("@MaintenanceEndDate,");
}

if (assetProfile.LoadSpan.MaintenanceEndDatePrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@MaintenanceEndDatePrompt", AssetProfileProviderBase.DataDefinitionsBase.MaintenanceEndDatePromptColumn, assetProfile.MaintenanceEndDatePrompt);
insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.MaintenanceEndDatePrompt);
values.Append("@MaintenanceEndDatePrompt,");
}

if (assetProfile.LoadSpan.Comments.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
if (assetProfile.Comments == null)
{
DataAccessService.AddParameter("@Comments", AssetProfileProviderBase.DataDefinitionsBase.CommentsColumn, DBNull.Value);
}
else
{
DataAccessService.AddParameter("@Comments", AssetProfileProviderBase.DataDefinitionsBase.CommentsColumn, assetProfile.Comments);
}

insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.Comments);
values.Append("@Comments,");
}

if (assetProfile.LoadSpan.CommentsPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@CommentsPrompt", AssetProfileProviderBase.DataDefinitionsBase.CommentsPromptColumn, assetProfile.CommentsPrompt);
insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.CommentsPrompt);
values.Append("@CommentsPrompt,");
}

// UnitCount, ItemCostPrice and ItemListPrice are decimals and are sent as they stand. A value of 0
// is therefore stored as 0, not NULL.
if (assetProfile.LoadSpan.UnitCount.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@UnitCount", AssetProfileProviderBase.DataDefinitionsBase.UnitCountColumn, assetProfile.UnitCount);
insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.UnitCount);
values.Append("@UnitCount,");
}

if (assetProfile.LoadSpan.UnitLabel.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
if (assetProfile.UnitLabel == null)
{
DataAccessService.AddParameter("@UnitLabel", AssetProfileProviderBase.DataDefinitionsBase.UnitLabelColumn, DBNull.Value);
}
else
{
DataAccessService.AddParameter("@UnitLabel", AssetProfileProviderBase.DataDefinitionsBase.UnitLabelColumn, assetProfile.UnitLabel);
}

insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.UnitLabel);
values.Append("@UnitLabel,");
}

if (assetProfile.LoadSpan.ItemCostPrice.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@ItemCostPrice", AssetProfileProviderBase.DataDefinitionsBase.ItemCostPriceColumn, assetProfile.ItemCostPrice);
insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.ItemCostPrice);
values.Append("@ItemCostPrice,");
}

if (assetProfile.LoadSpan.ItemListPrice.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@ItemListPrice", AssetProfileProviderBase.DataDefinitionsBase.ItemListPriceColumn, assetProfile.ItemListPrice);
insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.ItemListPrice);
values.Append("@ItemListPrice,");
}

if (assetProfile.LoadSpan.UnitCountPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@UnitCountPrompt", AssetProfileProviderBase.DataDefinitionsBase.UnitCountPromptColumn, assetProfile.UnitCountPrompt);
insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.UnitCountPrompt);
values.Append("@UnitCountPrompt,");
}

if (assetProfile.LoadSpan.UnitLabelPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@UnitLabelPrompt", AssetProfileProviderBase.DataDefinitionsBase.UnitLabelPromptColumn, assetProfile.UnitLabelPrompt);
insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.UnitLabelPrompt);
values.Append("@UnitLabelPrompt,");
}

if (assetProfile.LoadSpan.ItemCostPricePrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@ItemCostPricePrompt", AssetProfileProviderBase.DataDefinitionsBase.ItemCostPricePromptColumn, assetProfile.ItemCostPricePrompt);
insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.ItemCostPricePrompt);
values.Append("@ItemCostPricePrompt,");
}

if (assetProfile.LoadSpan.ItemListPricePrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@ItemListPricePrompt", AssetProfileProviderBase.DataDefinitionsBase.ItemListPricePromptColumn, assetProfile.ItemListPricePrompt);
insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.ItemListPricePrompt);
values.Append("@ItemListPricePrompt,");
}

// ID_TYPE is written as DBNull when Type is null or reports IsNew. Otherwise it is written as
// Type's Identifier. The column is emitted whenever the Type span is Dirty, even when the value
// ends up NULL.
if (assetProfile.LoadSpan.Type.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
if (assetProfile.Type == null || assetProfile.Type.IsNew)
{
DataAccessService.AddParameter("@TypeIdentifier", AssetProfileProviderBase.DataDefinitionsBase.TypeIdentifierColumn, DBNull.Value);
}
else
{
DataAccessService.AddParameter("@TypeIdentifier", AssetProfileProviderBase.DataDefinitionsBase.TypeIdentifierColumn, assetProfile.Type.Identifier);
}

insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.TypeIdentifier);
values.Append("@TypeIdentifier,");
}

// Owner follows the same rule as Type. A null or IsNew owner stores DBNull in ID_OWNER, and any
// other owner stores its Identifier.
if (assetProfile.LoadSpan.Owner.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
if (assetProfile.Owner == null || assetProfile.Owner.IsNew)
{
DataAccessService.AddParameter("@OwnerIdentifier", AssetProfileProviderBase.DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
}
else
{
DataAccessService.AddParameter("@OwnerIdentifier", AssetProfileProviderBase.DataDefinitionsBase.OwnerIdentifierColumn, assetProfile.Owner.Identifier);
}

insertStatement.AppendFormat("[{0}],", AssetProfileProviderBase.DataDefinitionsBase.OwnerIdentifier);
values.Append("@OwnerIdentifier,");
}

// Every column and placeholder was appended with a trailing comma, so one character is cut from
// each builder before the parentheses are closed. For example, [PROFILE_NAME],[UNIT_COUNT],
// becomes [PROFILE_NAME],[UNIT_COUNT].
insertStatement.Remove(insertStatement.Length - 1, 1);
values.Remove(values.Length - 1, 1);
values.Append(")");
insertStatement.Append(")");
insertStatement.Append(values.ToString());
}
else
{
// With nothing dirty, the row is created entirely from table defaults. The SET clause added below
// still reads back the identity this insert generates.
insertStatement.Append(" DEFAULT VALUES");
}

// @identifier is declared as a 4-byte Int32 output parameter so that the batch can hand the new
// key back to the caller.
DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
// The SET runs in the same batch as the INSERT. SCOPE_IDENTITY therefore returns the key generated
// by this statement's scope, not a key produced by another session or a trigger.
insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");
// INSERT and SET go to the database as one text command. The output parameter holds a value only
// after this call returns.
DataAccessService.Execute(CommandType.Text, insertStatement.ToString());
// The read-back must happen inside the try block, before the finally block clears the parameters
// that hold the output value.
DataAccessService.GetParameterValue("@identifier", out identifier);
}
catch (System.Data.SqlClient.SqlException ex)
{
// Only a SqlException numbered 1205 on the first attempt is retried; the parameter docs describe
// this as the deadlock case. Any other SQL error, or a second 1205, is rethrown unchanged.
// Exceptions that are not SqlException bypass this catch entirely.
if (reTryOnSqlException && ex.Number == 1205)
{
// The log entry is written at Error level before the retry and includes the exception text built
// by ExceptionManager.
LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)), LogEntryLevel.Error);
// Parameters from the failed attempt are cleared because the nested call adds every parameter
// again from scratch.
DataAccessService.ClearParameters();
this.Insert(assetProfile, false);
// Returning here skips the SetIdentifier call below, because the nested Insert has already set the
// identifier if it succeeded. The outer finally still runs on the way out.
return;
}
else
{
throw;
}
}
finally
{
// Runs on success, on rethrow and after a retry, so this command's parameters never carry over
// into the next statement on DataAccessService.
DataAccessService.ClearParameters();
}
// Placed outside the try block, so the entity receives a key only after the insert and read-back
// have both finished without an exception.
assetProfile.SetIdentifier(identifier);
}

///<summary>
/// Updates an <see cref="Fenvolia.cSupport.Entities.AssetProfile"/>.
/// </summary>
/// <param name="assetProfile">The assetProfile that will be updated.</param>
internal virtual void Update(Fenvolia.cSupport.Entities.AssetProfile assetProfile)
{
// Like Insert, the public entry always permits one deadlock retry, and the nested call runs with
// retries disabled.
Update(assetProfile, true);
}

///<summary>
/// Updates an <see cref="Fenvolia.cSupport.Entities.AssetProfile"/>.
/// </summary>
/// <param name="assetProfile">The assetProfile that will be updated.</param>
/// <param name="reTryOnSqlException">if set to <c>true</c> the update statement will be executed again if a Sql deadlock exception is encountered.</param>
private void Update(Fenvolia.cSupport.Entities.AssetProfile assetProfile, bool reTryOnSqlException)
{
ValidateEntity(assetProfile, "assetProfile");
ValidateLoadSpan(assetProfile.LoadSpan, "assetProfile.LoadSpan");

// When the span reports no base-level changes, the method returns without adding parameters or
// contacting the database.
if (assetProfile.LoadSpan.IsBaseDirty == false)
{
return;
}

// The statement grows by one [COLUMN] = @Param fragment, each followed by a comma, for every Dirty
// property. For example, with only Location and UnitCount dirty, it ends as UPDATE ASSET_PROFILES
// SET [LOCATION] = @Location,[UNIT_COUNT] = @UnitCount WHERE ID = @identifier after trimming.
StringBuilder updateStatement = new StringBuilder("UPDATE ASSET_PROFILES SET ");

try
{
// String and number properties are passed to AddParameter directly. Only the date and foreign-key
// columns further down substitute DBNull.
if (assetProfile.LoadSpan.ProfileName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@ProfileName", AssetProfileProviderBase.DataDefinitionsBase.ProfileNameColumn, assetProfile.ProfileName);
updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.ProfileName, " = @ProfileName,");
}

if (assetProfile.LoadSpan.ProfileDescription.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@ProfileDescription", AssetProfileProviderBase.DataDefinitionsBase.ProfileDescriptionColumn, assetProfile.ProfileDescription);
updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.ProfileDescription, " = @ProfileDescription,");
}

if (assetProfile.LoadSpan.AssetName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@AssetName", AssetProfileProviderBase.DataDefinitionsBase.AssetNameColumn, assetProfile.AssetName);
updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.AssetName, " = @AssetName,");
}

if (assetProfile.LoadSpan.AssetNamePrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@AssetNamePrompt", AssetProfileProviderBase.DataDefinitionsBase.AssetNamePromptColumn, assetProfile.AssetNamePrompt);
updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.AssetNamePrompt, " = @AssetNamePrompt,");
}

if (assetProfile.LoadSpan.OwnerPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@OwnerPrompt", AssetProfileProviderBase.DataDefinitionsBase.OwnerPromptColumn, assetProfile.OwnerPrompt);
updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.OwnerPrompt, " = @OwnerPrompt,");
}

if (assetProfile.LoadSpan.Manufacturer.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@Manufacturer", AssetProfileProviderBase.DataDefinitionsBase.ManufacturerColumn, assetProfile.Manufacturer);
updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.Manufacturer, " = @Manufacturer,");
}

if (assetProfile.LoadSpan.ManufacturerPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@ManufacturerPrompt", AssetProfileProviderBase.DataDefinitionsBase.ManufacturerPromptColumn, assetProfile.ManufacturerPrompt);
updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.ManufacturerPrompt, " = @ManufacturerPrompt,");
}

if (assetProfile.LoadSpan.Model.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@Model", AssetProfileProviderBase.DataDefinitionsBase.ModelColumn, assetProfile.Model);
updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.Model, " = @Model,");
}

if (assetProfile.LoadSpan.ModelPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@ModelPrompt", AssetProfileProviderBase.DataDefinitionsBase.ModelPromptColumn, assetProfile.ModelPrompt);
updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.ModelPrompt, " = @ModelPrompt,");
}

if (assetProfile.LoadSpan.Location.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@Location", AssetProfileProviderBase.DataDefinitionsBase.LocationColumn, assetProfile.Location);
updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.Location, " = @Location,");
}

if (assetProfile.LoadSpan.LocationPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@LocationPrompt", AssetProfileProviderBase.DataDefinitionsBase.LocationPromptColumn, assetProfile.LocationPrompt);
updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.LocationPrompt, " = @LocationPrompt,");
}

if (assetProfile.LoadSpan.TagNumber.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@TagNumber", AssetProfileProviderBase.DataDefinitionsBase.TagNumberColumn, assetProfile.TagNumber);
updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.TagNumber, " = @TagNumber,");
}

if (assetProfile.LoadSpan.TagNumberPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@TagNumberPrompt", AssetProfileProviderBase.DataDefinitionsBase.TagNumberPromptColumn, assetProfile.TagNumberPrompt);
updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.TagNumberPrompt, " = @TagNumberPrompt,");
}

if (assetProfile.LoadSpan.SerialNumber.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@SerialNumber", AssetProfileProviderBase.DataDefinitionsBase.SerialNumberColumn, assetProfile.SerialNumber);
updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.SerialNumber, " = @SerialNumber,");
}

if (assetProfile.LoadSpan.SerialNumberPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@SerialNumberPrompt", AssetProfileProviderBase.DataDefinitionsBase.SerialNumberPromptColumn, assetProfile.SerialNumberPrompt);
updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.SerialNumberPrompt, " = @SerialNumberPrompt,");
}

// As in Insert, DateTime.MinValue means no date and is written as DBNull. A caller can therefore
// clear a stored date by setting the property to MinValue and marking it dirty.
if (assetProfile.LoadSpan.PurchaseDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
if (assetProfile.PurchaseDate == DateTime.MinValue)
{
DataAccessService.AddParameter("@PurchaseDate", AssetProfileProviderBase.DataDefinitionsBase.PurchaseDateColumn, DBNull.Value);
}
else
{
DataAccessService.AddParameter("@PurchaseDate", AssetProfileProviderBase.DataDefinitionsBase.PurchaseDateColumn, assetProfile.PurchaseDate);
}

updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.PurchaseDate, " = @PurchaseDate,");
}

if (assetProfile.LoadSpan.PurchaseDatePrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@PurchaseDatePrompt", AssetProfileProviderBase.DataDefinitionsBase.PurchaseDatePromptColumn, assetProfile.PurchaseDatePrompt);
updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.PurchaseDatePrompt, " = @PurchaseDatePrompt,");
}

if (assetProfile.LoadSpan.WarrantyEndDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
if (assetProfile.WarrantyEndDate == DateTime.MinValue)
{
DataAccessService.AddParameter("@WarrantyEndDate", AssetProfileProviderBase.DataDefinitionsBase.WarrantyEndDateColumn, DBNull.Value);
}
else
{
DataAccessService.AddParameter("@WarrantyEndDate", AssetProfileProviderBase.DataDefinitionsBase.WarrantyEndDateColumn, assetProfile.WarrantyEndDate);
}

updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.WarrantyEndDate, " = @WarrantyEndDate,");
}

if (assetProfile.LoadSpan.WarrantyEndDatePrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@WarrantyEndDatePrompt", AssetProfileProviderBase.DataDefinitionsBase.WarrantyEndDatePromptColumn, assetProfile.WarrantyEndDatePrompt);
updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.WarrantyEndDatePrompt, " = @WarrantyEndDatePrompt,");
}

if (assetProfile.LoadSpan.MaintenanceEndDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
if (assetProfile.MaintenanceEndDate == DateTime.MinValue)
{
DataAccessService.AddParameter("@MaintenanceEndDate", AssetProfileProviderBase.DataDefinitionsBase.MaintenanceEndDateColumn, DBNull.Value);
}
else
{
DataAccessService.AddParameter("@MaintenanceEndDate", AssetProfileProviderBase.DataDefinitionsBase.MaintenanceEndDateColumn, assetProfile.MaintenanceEndDate);
}

updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.MaintenanceEndDate, " = @MaintenanceEndDate,");
}

if (assetProfile.LoadSpan.MaintenanceEndDatePrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@MaintenanceEndDatePrompt", AssetProfileProviderBase.DataDefinitionsBase.MaintenanceEndDatePromptColumn, assetProfile.MaintenanceEndDatePrompt);
updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.MaintenanceEndDatePrompt, " = @MaintenanceEndDatePrompt,");
}

if (assetProfile.LoadSpan.Comments.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@Comments", AssetProfileProviderBase.DataDefinitionsBase.CommentsColumn, assetProfile.Comments);
updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.Comments, " = @Comments,");
}

if (assetProfile.LoadSpan.CommentsPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@CommentsPrompt", AssetProfileProviderBase.DataDefinitionsBase.CommentsPromptColumn, assetProfile.CommentsPrompt);
updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.CommentsPrompt, " = @CommentsPrompt,");
}

if (assetProfile.LoadSpan.UnitCount.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@UnitCount", AssetProfileProviderBase.DataDefinitionsBase.UnitCountColumn, assetProfile.UnitCount);
updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.UnitCount, " = @UnitCount,");
}

if (assetProfile.LoadSpan.UnitLabel.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@UnitLabel", AssetProfileProviderBase.DataDefinitionsBase.UnitLabelColumn, assetProfile.UnitLabel);
updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.UnitLabel, " = @UnitLabel,");
}

if (assetProfile.LoadSpan.ItemCostPrice.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@ItemCostPrice", AssetProfileProviderBase.DataDefinitionsBase.ItemCostPriceColumn, assetProfile.ItemCostPrice);
updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.ItemCostPrice, " = @ItemCostPrice,");
}

if (assetProfile.LoadSpan.ItemListPrice.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@ItemListPrice", AssetProfileProviderBase.DataDefinitionsBase.ItemListPriceColumn, assetProfile.ItemListPrice);
updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.ItemListPrice, " = @ItemListPrice,");
}

if (assetProfile.LoadSpan.UnitCountPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@UnitCountPrompt", AssetProfileProviderBase.DataDefinitionsBase.UnitCountPromptColumn, assetProfile.UnitCountPrompt);
updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.UnitCountPrompt, " = @UnitCountPrompt,");
}

if (assetProfile.LoadSpan.UnitLabelPrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@UnitLabelPrompt", AssetProfileProviderBase.DataDefinitionsBase.UnitLabelPromptColumn, assetProfile.UnitLabelPrompt);
updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.UnitLabelPrompt, " = @UnitLabelPrompt,");
}

if (assetProfile.LoadSpan.ItemCostPricePrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@ItemCostPricePrompt", AssetProfileProviderBase.DataDefinitionsBase.ItemCostPricePromptColumn, assetProfile.ItemCostPricePrompt);
updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.ItemCostPricePrompt, " = @ItemCostPricePrompt,");
}

if (assetProfile.LoadSpan.ItemListPricePrompt.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
DataAccessService.AddParameter("@ItemListPricePrompt", AssetProfileProviderBase.DataDefinitionsBase.ItemListPricePromptColumn, assetProfile.ItemListPricePrompt);
updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.ItemListPricePrompt, " = @ItemListPricePrompt,");
}

// A Dirty Type that reports IsNew sets ID_TYPE to NULL, and any other Type writes its Identifier.
// This path reads Type.IsNew directly, so Type must be set whenever its span is Dirty.
if (assetProfile.LoadSpan.Type.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
if (assetProfile.Type.IsNew)
{
DataAccessService.AddParameter("@TypeIdentifier", AssetProfileProviderBase.DataDefinitionsBase.TypeIdentifierColumn, DBNull.Value);
}
else
{
DataAccessService.AddParameter("@TypeIdentifier", AssetProfileProviderBase.DataDefinitionsBase.TypeIdentifierColumn, assetProfile.Type.Identifier);
}

updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.TypeIdentifier, " = @TypeIdentifier,");
}

// Owner mirrors Type. IsNew stores NULL in ID_OWNER, otherwise Owner.Identifier is stored, and
// Owner must be set whenever its span is Dirty.
if (assetProfile.LoadSpan.Owner.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
if (assetProfile.Owner.IsNew)
{
DataAccessService.AddParameter("@OwnerIdentifier", AssetProfileProviderBase.DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
}
else
{
DataAccessService.AddParameter("@OwnerIdentifier", AssetProfileProviderBase.DataDefinitionsBase.OwnerIdentifierColumn, assetProfile.Owner.Identifier);
}

updateStatement.AppendFormat("[{0}]{1}", AssetProfileProviderBase.DataDefinitionsBase.OwnerIdentifier, " = @OwnerIdentifier,");
}

// Removes the trailing comma from the last SET fragment. The WHERE clause added next limits the
// change to the row whose ID equals the entity's Identifier.
updateStatement.Remove(updateStatement.Length - 1, 1);
updateStatement.Append(" WHERE ID = @identifier");
DataAccessService.AddParameter("@identifier", AssetProfileProviderBase.DataDefinitionsBase.IdentifierColumn, assetProfile.Identifier);
DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
}
catch (System.Data.SqlClient.SqlException ex)
{
// This is the same single retry as in Insert. No return is needed after the nested call, because
// nothing follows the try block in Update.
if (reTryOnSqlException && ex.Number == 1205)
{
LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Error);
DataAccessService.ClearParameters();
this.Update(assetProfile, false);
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

protected Fenvolia.cSupport.Entities.AssetProfile Load(Fenvolia.cSupport.Entities.Generated.AssetProfileBase assetProfile)
{
ValidateEntity(assetProfile, "assetProfile");

EntityQuery query = new EntityQuery();
query.CustomWhereCondition = string.Format("{0}.{1} = @identifier", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.Identifier);

try
{
DataAccessService.AddParameter("@identifier", AssetProfileProviderBase.DataDefinitionsBase.IdentifierColumn, assetProfile.Identifier);

return this.Load(assetProfile, query);
}
finally
{
// Parameters are cleared here and not in the inner overload. @identifier is therefore still
// present if the inner overload retries after a deadlock.
DataAccessService.ClearParameters();
}
}

/// <summary>
/// The query-driven entity load always starts with one retry allowed.
/// </summary>
protected Fenvolia.cSupport.Entities.AssetProfile Load(Fenvolia.cSupport.Entities.Generated.AssetProfileBase assetProfile, EntityQuery entityQuery)
{
return Load(assetProfile, entityQuery, true);
}

/// <summary>
/// Reads the first row of the query into the given entity through LoadFromReader and returns it;
/// any later rows are ignored. A null or empty reader throws EntryNotFoundException carrying the
/// entity's Identifier. This happens even when the filter came from a custom query rather than the
/// ID.
/// </summary>
private Fenvolia.cSupport.Entities.AssetProfile Load(Fenvolia.cSupport.Entities.Generated.AssetProfileBase assetProfile, EntityQuery entityQuery, bool reTryOnSqlException)
{
ValidateEntity(assetProfile, "assetProfile");

IDataReader reader = null;

try
{
reader = this.GetReader(assetProfile.LoadSpan, entityQuery);
if (reader != null && reader.Read())
{
// The entity arrives typed as AssetProfileBase but must be an AssetProfile instance, because it is
// cast before being passed to LoadFromReader.
return this.LoadFromReader((Fenvolia.cSupport.Entities.AssetProfile)assetProfile, reader);
}
else
{
Fenvolia.Exceptions.EntryNotFoundException ex = new Fenvolia.Exceptions.EntryNotFoundException("No entry was found for the supplied Identifier.");
ex.AdditionalInformation.Add("Identifier", assetProfile.Identifier.ToString());
throw ex;
}
}
catch (System.Data.SqlClient.SqlException ex)
{
if (reTryOnSqlException && ex.Number == 1205)
{
LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)), LogEntryLevel.Error);
// The first reader is closed before the nested attempt opens its own. The finally below then
// closes the same local reference again.
if (reader != null)
{
reader.Close();
}
return this.Load(assetProfile, entityQuery, false);
}
else
{
throw;
}
}
finally
{
// Closes the reader on every exit, including successful returns and the EntryNotFoundException
// path. LoadFromReader has already copied what it needs into the entity.
if (reader != null)
{
reader.Close();
}
}
}

/// <summary>
/// Unlike the entity-based overload, this one creates a new entity from the first row and returns
/// null when nothing matches. Callers test for null instead of catching EntryNotFoundException.
/// </summary>
protected Fenvolia.cSupport.Entities.AssetProfile Load(Fenvolia.cSupport.Entities.LoadSpans.AssetProfileLoadSpan loadSpan, EntityQuery entityQuery)
{
return Load(loadSpan, entityQuery, true);
}

private Fenvolia.cSupport.Entities.AssetProfile Load(Fenvolia.cSupport.Entities.LoadSpans.AssetProfileLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
{
ValidateLoadSpan(loadSpan, "loadSpan");

IDataReader reader = null;

try
{
reader = this.GetReader(loadSpan, entityQuery);
if (reader != null && reader.Read())
{
// The new entity's identifier comes from the ID column, which GetColumnsToSelect always includes,
// with 0 as the fallback value.
return this.LoadFromReader(new Fenvolia.cSupport.Entities.AssetProfile(DataAccessHelper.GetValueFromReader<int>(reader, AssetProfileProviderBase.DataDefinitionsBase.Identifier, 0), loadSpan), reader);
}
else
{
// No matching row yields null, and the finally block still closes the reader.
return null;
}
}
catch (System.Data.SqlClient.SqlException ex)
{
if (reTryOnSqlException && ex.Number == 1205)
{
LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)), LogEntryLevel.Error);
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
/// Passes the query's own SqlTimeout when a query is given and 30 otherwise. With a null query, the
/// select has no where clause and loads every row of ASSET_PROFILES.
/// </summary>
protected virtual Fenvolia.cSupport.Entities.Collections.AssetProfileCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.AssetProfileLoadSpan loadSpan, EntityQuery entityQuery)
{
if (entityQuery != null)
{
return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
}
else
{
return this.LoadCollection(loadSpan, entityQuery, 30);
}
}

/// <summary>
/// Keeps the caller's timeout and enables the single deadlock retry.
/// </summary>
protected virtual Fenvolia.cSupport.Entities.Collections.AssetProfileCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.AssetProfileLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
{
return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
}

/// <summary>
/// Streams every row into a new AssetProfileCollection. Each row becomes its own entity, and all
/// the entities share the one loadSpan instance passed in.
/// </summary>
private Fenvolia.cSupport.Entities.Collections.AssetProfileCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.AssetProfileLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
{
ValidateLoadSpan(loadSpan, "loadSpan");

IDataReader reader = null;
// The collection is created before the try block, so a query with no rows returns an empty
// collection rather than null.
Fenvolia.cSupport.Entities.Collections.AssetProfileCollection entityCollection = new Fenvolia.cSupport.Entities.Collections.AssetProfileCollection();

try
{
reader = this.GetReader(loadSpan, entityQuery, commandTimeout);
if (reader != null && reader.Read())
{
// IsLoading is raised only once a first row exists and is lowered after the last Add. It is never
// touched for an empty result.
entityCollection.IsLoading = true;
// This is a read-at-end loop. The Read in the if already consumed the first row, so each pass
// loads the current row, then advances and stops when Read returns false.
while (true)
{
Fenvolia.cSupport.Entities.AssetProfile assetProfile = new Fenvolia.cSupport.Entities.AssetProfile(DataAccessHelper.GetValueFromReader<int>(reader, AssetProfileProviderBase.DataDefinitionsBase.Identifier, 0), loadSpan);
entityCollection.Add(this.LoadFromReader(assetProfile, reader));
if (reader.Read() == false)
{
break;
}
}
entityCollection.IsLoading = false;
}

// The collection is returned after the loop, or immediately when there were no rows. The finally
// block closes the reader in both cases.
return entityCollection;
}
catch (System.Data.SqlClient.SqlException ex)
{
if (reTryOnSqlException && ex.Number == 1205)
{
LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)), LogEntryLevel.Error);
if (reader != null)
{
reader.Close();
}
// The nested attempt builds its own collection. Rows the failed attempt had already added stay in
// the discarded instance.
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
/// Counts the rows that match the query's joins and where clause. Without a query, the timeout
/// falls back to 30 and the whole table is counted.
/// </summary>
internal int GetCollectionCount(EntityQuery entityQuery)
{
if (entityQuery != null)
{
return this.GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
}
else
{
return this.GetCollectionCount(entityQuery, 30);
}
}

internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
{
return this.GetCollectionCount(entityQuery, commandTimeout, true);
}

private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
{
StringBuilder statement = new StringBuilder();
// Produces SELECT COUNT(ASSET_PROFILES.ID) FROM ASSET_PROFILES. No ORDER BY or paging wrapper is
// applied, so StartRowIndex and MaximumRows do not change the count.
statement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "ASSET_PROFILES", "ID");

if (entityQuery != null)
{
// Joins are appended before the where fragment, so conditions on Type. or Owner. paths can refer
// to the aliases that AddJoinsForPropertyName creates.
statement.Append(entityQuery.GetJoinStatement(Fenvolia.cSupport.Providers.Generated.AssetProfileProviderBase.DataDefinitionsBase.AddJoinsForPropertyName));
statement.Append(entityQuery.GetResolvedWhereClause(Fenvolia.cSupport.Providers.Generated.AssetProfileProviderBase.DataDefinitionsBase.ResolvePropertyName));
}

try
{
// The single COUNT value is cast to int. Parameters are not cleared in this method, so any the
// caller added remain on DataAccessService.
return (int)DataAccessService.ExecuteScalar(CommandType.Text, statement.ToString(), commandTimeout);
}
catch (System.Data.SqlClient.SqlException ex)
{
if (reTryOnSqlException && ex.Number == 1205)
{
LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)), LogEntryLevel.Error);
// After logging, the same statement text is run once more. No parameters are added or removed.
return this.GetCollectionCount(entityQuery, commandTimeout, false);
}
else
{
throw;
}
}
}

/// <summary>
/// Supplies a fixed timeout of 30. The single-entity Load overloads and GetDuplicateEntity come
/// through here, so they ignore EntityQuery.SqlTimeout.
/// </summary>
protected IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.AssetProfileLoadSpan loadSpan, EntityQuery entityQuery)
{
return this.GetReader(loadSpan, entityQuery, 30);
}

/// <summary>
/// Runs the select from GetSelectStatement using whatever parameters are already on
/// DataAccessService. It hands back the open reader, which the caller must close.
/// </summary>
protected IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.AssetProfileLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
{
ValidateLoadSpan(loadSpan, "loadSpan");

IDataReader reader = null;
string statement = this.GetSelectStatement(loadSpan, entityQuery);
// The reader comes back through the out argument. If Execute throws, the SqlException reaches the
// caller's retry logic before any reader is returned.
DataAccessService.Execute(CommandType.Text, statement, out reader, commandTimeout);
return reader;
}

/// <summary>
/// Copies the current reader row into the entity for each property the span marks Load and not
/// Dirty. This is the same test GetColumnsToSelect uses, so every column read here has been
/// selected. Dirty properties keep their in-memory values, and the same entity instance is
/// returned.
/// </summary>
protected Fenvolia.cSupport.Entities.AssetProfile LoadFromReader(Fenvolia.cSupport.Entities.AssetProfile assetProfile, IDataReader reader)
{
ValidateEntity(assetProfile, "assetProfile");

// When the span asks for no properties, the entity comes back with only the identifier it was
// built with, and its loading status is never changed.
if (assetProfile.LoadSpan.LoadProperties)
{
// Loading status is set before the first assignment and reset after the last. Every property write
// in this method happens between the two calls.
assetProfile.SetLoadingStatus(true);

// String columns pass string.Empty as the fallback value given to DataAccessHelper.
if (assetProfile.LoadSpan.ProfileName.Load && assetProfile.LoadSpan.ProfileName.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
assetProfile.ProfileName = DataAccessHelper.GetValueFromReader<string>(reader, AssetProfileProviderBase.DataDefinitionsBase.ProfileName, string.Empty);
}

if (assetProfile.LoadSpan.ProfileDescription.Load && assetProfile.LoadSpan.ProfileDescription.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
assetProfile.ProfileDescription = DataAccessHelper.GetValueFromReader<string>(reader, AssetProfileProviderBase.DataDefinitionsBase.ProfileDescription, string.Empty);
}

if (assetProfile.LoadSpan.AssetName.Load && assetProfile.LoadSpan.AssetName.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
assetProfile.AssetName = DataAccessHelper.GetValueFromReader<string>(reader, AssetProfileProviderBase.DataDefinitionsBase.AssetName, string.Empty);
}

if (assetProfile.LoadSpan.AssetNamePrompt.Load && assetProfile.LoadSpan.AssetNamePrompt.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
// Prompt flags pass false as their fallback value.
assetProfile.AssetNamePrompt = DataAccessHelper.GetValueFromReader<bool>(reader, AssetProfileProviderBase.DataDefinitionsBase.AssetNamePrompt, false);
}

if (assetProfile.LoadSpan.OwnerPrompt.Load && assetProfile.LoadSpan.OwnerPrompt.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
assetProfile.OwnerPrompt = DataAccessHelper.GetValueFromReader<bool>(reader, AssetProfileProviderBase.DataDefinitionsBase.OwnerPrompt, false);
}

if (assetProfile.LoadSpan.Manufacturer.Load && assetProfile.LoadSpan.Manufacturer.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
assetProfile.Manufacturer = DataAccessHelper.GetValueFromReader<string>(reader, AssetProfileProviderBase.DataDefinitionsBase.Manufacturer, string.Empty);
}

if (assetProfile.LoadSpan.ManufacturerPrompt.Load && assetProfile.LoadSpan.ManufacturerPrompt.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
assetProfile.ManufacturerPrompt = DataAccessHelper.GetValueFromReader<bool>(reader, AssetProfileProviderBase.DataDefinitionsBase.ManufacturerPrompt, false);
}

if (assetProfile.LoadSpan.Model.Load && assetProfile.LoadSpan.Model.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
assetProfile.Model = DataAccessHelper.GetValueFromReader<string>(reader, AssetProfileProviderBase.DataDefinitionsBase.Model, string.Empty);
}

if (assetProfile.LoadSpan.ModelPrompt.Load && assetProfile.LoadSpan.ModelPrompt.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
assetProfile.ModelPrompt = DataAccessHelper.GetValueFromReader<bool>(reader, AssetProfileProviderBase.DataDefinitionsBase.ModelPrompt, false);
}

if (assetProfile.LoadSpan.Location.Load && assetProfile.LoadSpan.Location.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
assetProfile.Location = DataAccessHelper.GetValueFromReader<string>(reader, AssetProfileProviderBase.DataDefinitionsBase.Location, string.Empty);
}

if (assetProfile.LoadSpan.LocationPrompt.Load && assetProfile.LoadSpan.LocationPrompt.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
assetProfile.LocationPrompt = DataAccessHelper.GetValueFromReader<bool>(reader, AssetProfileProviderBase.DataDefinitionsBase.LocationPrompt, false);
}

if (assetProfile.LoadSpan.TagNumber.Load && assetProfile.LoadSpan.TagNumber.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
assetProfile.TagNumber = DataAccessHelper.GetValueFromReader<string>(reader, AssetProfileProviderBase.DataDefinitionsBase.TagNumber, string.Empty);
}

if (assetProfile.LoadSpan.TagNumberPrompt.Load && assetProfile.LoadSpan.TagNumberPrompt.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
assetProfile.TagNumberPrompt = DataAccessHelper.GetValueFromReader<bool>(reader, AssetProfileProviderBase.DataDefinitionsBase.TagNumberPrompt, false);
}

if (assetProfile.LoadSpan.SerialNumber.Load && assetProfile.LoadSpan.SerialNumber.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
assetProfile.SerialNumber = DataAccessHelper.GetValueFromReader<string>(reader, AssetProfileProviderBase.DataDefinitionsBase.SerialNumber, string.Empty);
}

if (assetProfile.LoadSpan.SerialNumberPrompt.Load && assetProfile.LoadSpan.SerialNumberPrompt.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
assetProfile.SerialNumberPrompt = DataAccessHelper.GetValueFromReader<bool>(reader, AssetProfileProviderBase.DataDefinitionsBase.SerialNumberPrompt, false);
}

if (assetProfile.LoadSpan.PurchaseDate.Load && assetProfile.LoadSpan.PurchaseDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
// Dates fall back to DateTime.MinValue. This is the same value Insert and Update turn into DBNull,
// so an empty date has one representation on both the read and write paths.
assetProfile.PurchaseDate = DataAccessHelper.GetValueFromReader<DateTime>(reader, AssetProfileProviderBase.DataDefinitionsBase.PurchaseDate, DateTime.MinValue);
}

if (assetProfile.LoadSpan.PurchaseDatePrompt.Load && assetProfile.LoadSpan.PurchaseDatePrompt.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
assetProfile.PurchaseDatePrompt = DataAccessHelper.GetValueFromReader<bool>(reader, AssetProfileProviderBase.DataDefinitionsBase.PurchaseDatePrompt, false);
}

if (assetProfile.LoadSpan.WarrantyEndDate.Load && assetProfile.LoadSpan.WarrantyEndDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
assetProfile.WarrantyEndDate = DataAccessHelper.GetValueFromReader<DateTime>(reader, AssetProfileProviderBase.DataDefinitionsBase.WarrantyEndDate, DateTime.MinValue);
}

if (assetProfile.LoadSpan.WarrantyEndDatePrompt.Load && assetProfile.LoadSpan.WarrantyEndDatePrompt.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
assetProfile.WarrantyEndDatePrompt = DataAccessHelper.GetValueFromReader<bool>(reader, AssetProfileProviderBase.DataDefinitionsBase.WarrantyEndDatePrompt, false);
}

if (assetProfile.LoadSpan.MaintenanceEndDate.Load && assetProfile.LoadSpan.MaintenanceEndDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
assetProfile.MaintenanceEndDate = DataAccessHelper.GetValueFromReader<DateTime>(reader, AssetProfileProviderBase.DataDefinitionsBase.MaintenanceEndDate, DateTime.MinValue);
}

if (assetProfile.LoadSpan.MaintenanceEndDatePrompt.Load && assetProfile.LoadSpan.MaintenanceEndDatePrompt.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
assetProfile.MaintenanceEndDatePrompt = DataAccessHelper.GetValueFromReader<bool>(reader, AssetProfileProviderBase.DataDefinitionsBase.MaintenanceEndDatePrompt, false);
}

if (assetProfile.LoadSpan.Comments.Load && assetProfile.LoadSpan.Comments.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
assetProfile.Comments = DataAccessHelper.GetValueFromReader<string>(reader, AssetProfileProviderBase.DataDefinitionsBase.Comments, string.Empty);
}

if (assetProfile.LoadSpan.CommentsPrompt.Load && assetProfile.LoadSpan.CommentsPrompt.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
assetProfile.CommentsPrompt = DataAccessHelper.GetValueFromReader<bool>(reader, AssetProfileProviderBase.DataDefinitionsBase.CommentsPrompt, false);
}

if (assetProfile.LoadSpan.UnitCount.Load && assetProfile.LoadSpan.UnitCount.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
// Decimal columns use 0.0m as their fallback value.
assetProfile.UnitCount = DataAccessHelper.GetValueFromReader<Decimal>(reader, AssetProfileProviderBase.DataDefinitionsBase.UnitCount, 0.0m);
}

if (assetProfile.LoadSpan.UnitLabel.Load && assetProfile.LoadSpan.UnitLabel.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
assetProfile.UnitLabel = DataAccessHelper.GetValueFromReader<string>(reader, AssetProfileProviderBase.DataDefinitionsBase.UnitLabel, string.Empty);
}

if (assetProfile.LoadSpan.ItemCostPrice.Load && assetProfile.LoadSpan.ItemCostPrice.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
assetProfile.ItemCostPrice = DataAccessHelper.GetValueFromReader<Decimal>(reader, AssetProfileProviderBase.DataDefinitionsBase.ItemCostPrice, 0.0m);
}

if (assetProfile.LoadSpan.ItemListPrice.Load && assetProfile.LoadSpan.ItemListPrice.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
assetProfile.ItemListPrice = DataAccessHelper.GetValueFromReader<Decimal>(reader, AssetProfileProviderBase.DataDefinitionsBase.ItemListPrice, 0.0m);
}

if (assetProfile.LoadSpan.UnitCountPrompt.Load && assetProfile.LoadSpan.UnitCountPrompt.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
assetProfile.UnitCountPrompt = DataAccessHelper.GetValueFromReader<bool>(reader, AssetProfileProviderBase.DataDefinitionsBase.UnitCountPrompt, false);
}

if (assetProfile.LoadSpan.UnitLabelPrompt.Load && assetProfile.LoadSpan.UnitLabelPrompt.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
assetProfile.UnitLabelPrompt = DataAccessHelper.GetValueFromReader<bool>(reader, AssetProfileProviderBase.DataDefinitionsBase.UnitLabelPrompt, false);
}

if (assetProfile.LoadSpan.ItemCostPricePrompt.Load && assetProfile.LoadSpan.ItemCostPricePrompt.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
assetProfile.ItemCostPricePrompt = DataAccessHelper.GetValueFromReader<bool>(reader, AssetProfileProviderBase.DataDefinitionsBase.ItemCostPricePrompt, false);
}

if (assetProfile.LoadSpan.ItemListPricePrompt.Load && assetProfile.LoadSpan.ItemListPricePrompt.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
assetProfile.ItemListPricePrompt = DataAccessHelper.GetValueFromReader<bool>(reader, AssetProfileProviderBase.DataDefinitionsBase.ItemListPricePrompt, false);
}

// One variable serves both foreign keys. Each branch reassigns it before reading it, so Owner
// never sees the value read for Type.
int foreignKeyIdentifier = 0;

if (assetProfile.LoadSpan.Type.Load && assetProfile.LoadSpan.Type.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
foreignKeyIdentifier = DataAccessHelper.GetValueFromReader<int>(reader, AssetProfileProviderBase.DataDefinitionsBase.TypeIdentifier, 0);
// A positive key that matches the current Type.Identifier keeps the existing Type object, and a
// different key replaces it with AssetType built from that key. For example, if Type.Identifier is
// 7, a row value of 7 leaves Type as it is, while 9 swaps in AssetType(9). Zero or a negative key
// gives a parameterless AssetType.
if (foreignKeyIdentifier > 0)
{
if (foreignKeyIdentifier != assetProfile.Type.Identifier)
{
assetProfile.Type = new Fenvolia.cSupport.Entities.AssetType(foreignKeyIdentifier);
}
}
else
{
assetProfile.Type = new Fenvolia.cSupport.Entities.AssetType();
}
}

// Owner follows the same three cases with Customer: keep it when the key matches, use
// Customer(key) when it differs, and use a parameterless Customer when the key is not positive.
// The comparison reads Owner.Identifier, so Owner must already be set.
if (assetProfile.LoadSpan.Owner.Load && assetProfile.LoadSpan.Owner.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
foreignKeyIdentifier = DataAccessHelper.GetValueFromReader<int>(reader, AssetProfileProviderBase.DataDefinitionsBase.OwnerIdentifier, 0);
if (foreignKeyIdentifier > 0)
{
if (foreignKeyIdentifier != assetProfile.Owner.Identifier)
{
assetProfile.Owner = new Fenvolia.cSupport.Entities.Customer(foreignKeyIdentifier);
}
}
else
{
assetProfile.Owner = new Fenvolia.cSupport.Entities.Customer();
}
}

assetProfile.SetLoadingStatus(false);
}

return assetProfile;
}

///<summary>
/// Creates a SQL statement for a Select statement.
/// </summary>
/// <param name="loadSpan">A <see cref="Fenvolia.cSupport.Entities.LoadSpans.AssetProfileLoadSpan"/> that will be used to define which columns to use in the Select statement.</param>
/// <param name="entityQuery">An <see cref="EntityQuery"/> that will be used to further define the result set.</param>
/// <returns>A string containing a select statement.</returns>
protected string GetSelectStatement(Fenvolia.cSupport.Entities.LoadSpans.AssetProfileLoadSpan loadSpan, EntityQuery entityQuery)
{
// Composes SELECT, the column list, FROM ASSET_PROFILES, then the query's joins and where clause,
// followed by either an ORDER BY or a paging wrapper. A null query gives a plain select of the
// span's columns over the whole table.
ValidateLoadSpan(loadSpan, "loadSpan");

StringBuilder statement = new StringBuilder("SELECT ");
// The column list is kept in a variable because the paging wrapper below selects the same list
// again from the derived table.
string columnsToSelect = this.GetColumnsToSelect(loadSpan);
statement.Append(columnsToSelect);

// For paging, a ROW_NUMBER column named RowNum is added to the inner select. It is ordered by the
// query's sort expression, or by ASSET_PROFILES.ID when none is set, so row numbering is
// deterministic.
if (entityQuery != null && entityQuery.EnablePaging == true)
{
statement.Append(", ROW_NUMBER() OVER(ORDER BY ");

if (string.IsNullOrEmpty(entityQuery.SortExpression))
{
statement.Append(string.Format("{0}.{1}","ASSET_PROFILES", "ID"));
}
else
{
statement.Append(entityQuery.GetResolvedSortExpression(Fenvolia.cSupport.Providers.Generated.AssetProfileProviderBase.DataDefinitionsBase.ResolvePropertyName));
}
statement.Append(") as RowNum");
}

// FROM is followed by the joins and the where clause. The ORDER BY or the paging wrapper always
// comes last.
statement.AppendFormat(" FROM {0} ", "ASSET_PROFILES");

if (entityQuery != null)
{
// Joins go in before the where fragment so that conditions on joined aliases can refer to tables
// already named.
statement.Append(entityQuery.GetJoinStatement(Fenvolia.cSupport.Providers.Generated.AssetProfileProviderBase.DataDefinitionsBase.AddJoinsForPropertyName));

statement.Append(entityQuery.GetResolvedWhereClause(Fenvolia.cSupport.Providers.Generated.AssetProfileProviderBase.DataDefinitionsBase.ResolvePropertyName));
}

// Add order by if sort expression is supplied AND when not paging.
if (entityQuery != null && string.IsNullOrEmpty(entityQuery.SortExpression) == false && entityQuery.EnablePaging == false)
{
// ORDER BY is added only when not paging. With paging, the sort lives inside ROW_NUMBER, and the
// outer query orders by RowNum instead.
statement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(Fenvolia.cSupport.Providers.Generated.AssetProfileProviderBase.DataDefinitionsBase.ResolvePropertyName));
}

if (entityQuery != null && entityQuery.EnablePaging == true)
{
// The whole statement so far becomes a derived table aliased ASSET_PROFILES, and the same column
// list is selected from it. Table-qualified names such as ASSET_PROFILES.[PROFILE_NAME] still
// resolve, and RowNum is not returned.
statement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
// StartRowIndex is zero-based while ROW_NUMBER starts at 1, hence the +1. For example,
// StartRowIndex 20 with MaximumRows 10 gives RowNum BETWEEN 21 AND 30, the 21st to 30th rows in
// sort order.
statement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", "ASSET_PROFILES", (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
}

return statement.ToString();
}

/// <summary>
/// Returns a comma-separated column list. Other columns are bracketed and included when the span
/// marks them Load and not Dirty. For a span that loads only ProfileName, the result is
/// ASSET_PROFILES.ID, ASSET_PROFILES.[PROFILE_NAME]. This test must stay identical to the one in
/// LoadFromReader, which reads exactly these columns.
/// </summary>
protected string GetColumnsToSelect(Fenvolia.cSupport.Entities.LoadSpans.AssetProfileLoadSpan loadSpan)
{
StringBuilder columnsToSelect = new StringBuilder();

// ID is always first and unbracketed, because the loaders need it to construct each entity from a
// row.
columnsToSelect.AppendFormat("{0}.{1}", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.Identifier);

if (loadSpan.ProfileName.Load && loadSpan.ProfileName.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.ProfileName);
}
if (loadSpan.ProfileDescription.Load && loadSpan.ProfileDescription.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.ProfileDescription);
}
if (loadSpan.AssetName.Load && loadSpan.AssetName.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.AssetName);
}
if (loadSpan.AssetNamePrompt.Load && loadSpan.AssetNamePrompt.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.AssetNamePrompt);
}
if (loadSpan.OwnerPrompt.Load && loadSpan.OwnerPrompt.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.OwnerPrompt);
}
if (loadSpan.Manufacturer.Load && loadSpan.Manufacturer.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.Manufacturer);
}
if (loadSpan.ManufacturerPrompt.Load && loadSpan.ManufacturerPrompt.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.ManufacturerPrompt);
}
if (loadSpan.Model.Load && loadSpan.Model.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.Model);
}
if (loadSpan.ModelPrompt.Load && loadSpan.ModelPrompt.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.ModelPrompt);
}
if (loadSpan.Location.Load && loadSpan.Location.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.Location);
}
if (loadSpan.LocationPrompt.Load && loadSpan.LocationPrompt.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.LocationPrompt);
}
if (loadSpan.TagNumber.Load && loadSpan.TagNumber.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.TagNumber);
}
if (loadSpan.TagNumberPrompt.Load && loadSpan.TagNumberPrompt.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.TagNumberPrompt);
}
if (loadSpan.SerialNumber.Load && loadSpan.SerialNumber.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.SerialNumber);
}
if (loadSpan.SerialNumberPrompt.Load && loadSpan.SerialNumberPrompt.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.SerialNumberPrompt);
}
if (loadSpan.PurchaseDate.Load && loadSpan.PurchaseDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.PurchaseDate);
}
if (loadSpan.PurchaseDatePrompt.Load && loadSpan.PurchaseDatePrompt.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.PurchaseDatePrompt);
}
if (loadSpan.WarrantyEndDate.Load && loadSpan.WarrantyEndDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.WarrantyEndDate);
}
if (loadSpan.WarrantyEndDatePrompt.Load && loadSpan.WarrantyEndDatePrompt.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.WarrantyEndDatePrompt);
}
if (loadSpan.MaintenanceEndDate.Load && loadSpan.MaintenanceEndDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.MaintenanceEndDate);
}
if (loadSpan.MaintenanceEndDatePrompt.Load && loadSpan.MaintenanceEndDatePrompt.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.MaintenanceEndDatePrompt);
}
if (loadSpan.Comments.Load && loadSpan.Comments.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.Comments);
}
if (loadSpan.CommentsPrompt.Load && loadSpan.CommentsPrompt.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.CommentsPrompt);
}
if (loadSpan.UnitCount.Load && loadSpan.UnitCount.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.UnitCount);
}
if (loadSpan.UnitLabel.Load && loadSpan.UnitLabel.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.UnitLabel);
}
if (loadSpan.ItemCostPrice.Load && loadSpan.ItemCostPrice.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.ItemCostPrice);
}
if (loadSpan.ItemListPrice.Load && loadSpan.ItemListPrice.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.ItemListPrice);
}
if (loadSpan.UnitCountPrompt.Load && loadSpan.UnitCountPrompt.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.UnitCountPrompt);
}
if (loadSpan.UnitLabelPrompt.Load && loadSpan.UnitLabelPrompt.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.UnitLabelPrompt);
}
if (loadSpan.ItemCostPricePrompt.Load && loadSpan.ItemCostPricePrompt.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.ItemCostPricePrompt);
}
if (loadSpan.ItemListPricePrompt.Load && loadSpan.ItemListPricePrompt.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.ItemListPricePrompt);
}
// For the Type and Owner properties, only the foreign-key columns ID_TYPE and ID_OWNER are
// selected. LoadFromReader builds AssetType and Customer objects from those keys.
if (loadSpan.Type.Load && loadSpan.Type.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.TypeIdentifier);
}
if (loadSpan.Owner.Load && loadSpan.Owner.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
{
columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_PROFILES", AssetProfileProviderBase.DataDefinitionsBase.OwnerIdentifier);
}

return columnsToSelect.ToString();
}

/// <summary>
/// Looks for a different row whose ProfileName equals the entity's, ignoring case, and returns it
/// loaded with loadSpan, or null when there is none. For example, for an entity with Identifier 5
/// named Laptop, a row with ID 8 named LAPTOP is returned, while row 5 itself is excluded. Only the
/// first matching row is read.
/// </summary>
internal virtual Fenvolia.cSupport.Entities.AssetProfile GetDuplicateEntity(Fenvolia.cSupport.Entities.AssetProfile assetProfile, Fenvolia.cSupport.Entities.LoadSpans.AssetProfileLoadSpan loadSpan)
{
ValidateEntity(assetProfile, "assetProfile", false);
ValidateLoadSpan(loadSpan, "loadSpan");

IDataReader reader = null;
StringBuilder whereClause = new StringBuilder();

// The condition uses the bare column name ID, not a table-qualified one. It becomes the query's
// CustomWhereCondition once the name comparison is appended.
whereClause.Append(AssetProfileProviderBase.DataDefinitionsBase.Identifier);
whereClause.Append(" != @identifier ");

try
{
DataAccessService.AddParameter("@identifier", AssetProfileProviderBase.DataDefinitionsBase.IdentifierColumn, assetProfile.Identifier);
// Applying LOWER to both the column and the parameter makes the comparison case-insensitive
// whatever the column's collation.
DataAccessService.AddParameter("@ProfileName", AssetProfileProviderBase.DataDefinitionsBase.ProfileNameColumn, assetProfile.ProfileName);
whereClause.Append(" AND LOWER(");
whereClause.AppendFormat("[{0}]", AssetProfileProviderBase.DataDefinitionsBase.ProfileName);
whereClause.Append(") = LOWER(@ProfileName)");

// The new query carries only this condition, with no sort or paging. When several rows match,
// which one is read first is left to the database.
EntityQuery entityQuery = new EntityQuery();
entityQuery.CustomWhereCondition = whereClause.ToString();
reader = this.GetReader(loadSpan, entityQuery);

if (reader != null && reader.Read())
{
// The match is loaded into a separate new entity, and the caller's entity is not modified.
Fenvolia.cSupport.Entities.AssetProfile entity = new Fenvolia.cSupport.Entities.AssetProfile(DataAccessHelper.GetValueFromReader<int>(reader, AssetProfileProviderBase.DataDefinitionsBase.Identifier, 0), loadSpan);
return this.LoadFromReader(entity, reader);
}

// Null means no other row uses this profile name.
return null;
}
finally
{
// Parameters are cleared before the reader is closed. Both steps happen whether or not a row was
// found.
DataAccessService.ClearParameters();
if (reader != null)
{
reader.Close();
}
}
}

/// <summary>
/// Maps entity properties to ASSET_PROFILES columns. Each ColumnInfo pairs a column name with the
/// parameter type, and for most columns a size, used when binding parameters. Each string constant
/// repeats the same column name for building SQL text, so the two must stay in step. The static
/// helpers turn property paths from EntityQuery into column references and joins.
/// </summary>
internal class DataDefinitionsBase
{
/// <summary>
/// This is the table name the static helpers fall back to when no alias is passed.
/// </summary>
public const string Table = "ASSET_PROFILES";
/// <summary>
/// String columns are declared with sizes 50 or 255 and dates with 8. COMMENTS is AnsiString with
/// no size, and the decimal columns and the last four Prompt flags are also declared without a
/// size.
/// </summary>
public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", Fenvolia.Data.Access.ParameterType.Int32);
public static readonly ColumnInfo ProfileNameColumn = new ColumnInfo("PROFILE_NAME", Fenvolia.Data.Access.ParameterType.String, 50);
public static readonly ColumnInfo ProfileDescriptionColumn = new ColumnInfo("PROFILE_DESCRIPTION", Fenvolia.Data.Access.ParameterType.String, 255);
public static readonly ColumnInfo AssetNameColumn = new ColumnInfo("ASSET_NAME", Fenvolia.Data.Access.ParameterType.String, 50);
public static readonly ColumnInfo AssetNamePromptColumn = new ColumnInfo("ASSET_NAME_PROMPT", Fenvolia.Data.Access.ParameterType.Boolean, 1);
public static readonly ColumnInfo OwnerPromptColumn = new ColumnInfo("OWNER_PROMPT", Fenvolia.Data.Access.ParameterType.Boolean, 1);
public static readonly ColumnInfo ManufacturerColumn = new ColumnInfo("MFG", Fenvolia.Data.Access.ParameterType.String, 50);
public static readonly ColumnInfo ManufacturerPromptColumn = new ColumnInfo("MFG_PROMPT", Fenvolia.Data.Access.ParameterType.Boolean, 1);
public static readonly ColumnInfo ModelColumn = new ColumnInfo("MODEL", Fenvolia.Data.Access.ParameterType.String, 50);
public static readonly ColumnInfo ModelPromptColumn = new ColumnInfo("MODEL_PROMPT", Fenvolia.Data.Access.ParameterType.Boolean, 1);
public static readonly ColumnInfo LocationColumn = new ColumnInfo("LOCATION", Fenvolia.Data.Access.ParameterType.String, 50);
public static readonly ColumnInfo LocationPromptColumn = new ColumnInfo("LOCATION_PROMPT", Fenvolia.Data.Access.ParameterType.Boolean, 1);
public static readonly ColumnInfo TagNumberColumn = new ColumnInfo("TAG_NUMBER", Fenvolia.Data.Access.ParameterType.String, 50);
public static readonly ColumnInfo TagNumberPromptColumn = new ColumnInfo("TAG_NUMBER_PROMPT", Fenvolia.Data.Access.ParameterType.Boolean, 1);
public static readonly ColumnInfo SerialNumberColumn = new ColumnInfo("SERIAL_NUMBER", Fenvolia.Data.Access.ParameterType.String, 50);
public static readonly ColumnInfo SerialNumberPromptColumn = new ColumnInfo("SERIAL_NUMBER_PROMPT", Fenvolia.Data.Access.ParameterType.Boolean, 1);
public static readonly ColumnInfo PurchaseDateColumn = new ColumnInfo("DT_PURCHASE", Fenvolia.Data.Access.ParameterType.DateTime, 8);
public static readonly ColumnInfo PurchaseDatePromptColumn = new ColumnInfo("DT_PURCHASE_PROMPT", Fenvolia.Data.Access.ParameterType.Boolean, 1);
public static readonly ColumnInfo WarrantyEndDateColumn = new ColumnInfo("DT_WAR_END", Fenvolia.Data.Access.ParameterType.DateTime, 8);
public static readonly ColumnInfo WarrantyEndDatePromptColumn = new ColumnInfo("DT_WAR_END_PROMPT", Fenvolia.Data.Access.ParameterType.Boolean, 1);
public static readonly ColumnInfo MaintenanceEndDateColumn = new ColumnInfo("DT_MAINT_END", Fenvolia.Data.Access.ParameterType.DateTime, 8);
public static readonly ColumnInfo MaintenanceEndDatePromptColumn = new ColumnInfo("DT_MAINT_END_PROMPT", Fenvolia.Data.Access.ParameterType.Boolean, 1);
public static readonly ColumnInfo CommentsColumn = new ColumnInfo("COMMENTS", Fenvolia.Data.Access.ParameterType.AnsiString);
public static readonly ColumnInfo CommentsPromptColumn = new ColumnInfo("COMMENTS_PROMPT", Fenvolia.Data.Access.ParameterType.Boolean, 1);
public static readonly ColumnInfo UnitCountColumn = new ColumnInfo("UNIT_COUNT", Fenvolia.Data.Access.ParameterType.Decimal);
public static readonly ColumnInfo UnitLabelColumn = new ColumnInfo("UNIT_LABEL", Fenvolia.Data.Access.ParameterType.String, 50);
public static readonly ColumnInfo ItemCostPriceColumn = new ColumnInfo("ITEM_COST_PRICE", Fenvolia.Data.Access.ParameterType.Decimal);
public static readonly ColumnInfo ItemListPriceColumn = new ColumnInfo("ITEM_LIST_PRICE", Fenvolia.Data.Access.ParameterType.Decimal);
public static readonly ColumnInfo UnitCountPromptColumn = new ColumnInfo("UNIT_COUNT_PROMPT", Fenvolia.Data.Access.ParameterType.Boolean);
public static readonly ColumnInfo UnitLabelPromptColumn = new ColumnInfo("UNIT_LABEL_PROMPT", Fenvolia.Data.Access.ParameterType.Boolean);
public static readonly ColumnInfo ItemCostPricePromptColumn = new ColumnInfo("ITEM_COST_PRICE_PROMPT", Fenvolia.Data.Access.ParameterType.Boolean);
public static readonly ColumnInfo ItemListPricePromptColumn = new ColumnInfo("ITEM_LIST_PRICE_PROMPT", Fenvolia.Data.Access.ParameterType.Boolean);
public static readonly ColumnInfo TypeIdentifierColumn = new ColumnInfo("ID_TYPE", Fenvolia.Data.Access.ParameterType.Int32);
public static readonly ColumnInfo OwnerIdentifierColumn = new ColumnInfo("ID_OWNER", Fenvolia.Data.Access.ParameterType.Int32);
/// <summary>
/// Plain column names used in SQL text, to which ResolvePropertyName maps each property name.
/// ID_TYPE and ID_OWNER have no branch there, so they can only be reached as the join keys of Type.
/// and Owner. paths.
/// </summary>
public const string Identifier = "ID";
public const string ProfileName = "PROFILE_NAME";
public const string ProfileDescription = "PROFILE_DESCRIPTION";
public const string AssetName = "ASSET_NAME";
public const string AssetNamePrompt = "ASSET_NAME_PROMPT";
public const string OwnerPrompt = "OWNER_PROMPT";
public const string Manufacturer = "MFG";
public const string ManufacturerPrompt = "MFG_PROMPT";
public const string Model = "MODEL";
public const string ModelPrompt = "MODEL_PROMPT";
public const string Location = "LOCATION";
public const string LocationPrompt = "LOCATION_PROMPT";
public const string TagNumber = "TAG_NUMBER";
public const string TagNumberPrompt = "TAG_NUMBER_PROMPT";
public const string SerialNumber = "SERIAL_NUMBER";
public const string SerialNumberPrompt = "SERIAL_NUMBER_PROMPT";
public const string PurchaseDate = "DT_PURCHASE";
public const string PurchaseDatePrompt = "DT_PURCHASE_PROMPT";
public const string WarrantyEndDate = "DT_WAR_END";
public const string WarrantyEndDatePrompt = "DT_WAR_END_PROMPT";
public const string MaintenanceEndDate = "DT_MAINT_END";
public const string MaintenanceEndDatePrompt = "DT_MAINT_END_PROMPT";
public const string Comments = "COMMENTS";
public const string CommentsPrompt = "COMMENTS_PROMPT";
public const string UnitCount = "UNIT_COUNT";
public const string UnitLabel = "UNIT_LABEL";
public const string ItemCostPrice = "ITEM_COST_PRICE";
public const string ItemListPrice = "ITEM_LIST_PRICE";
public const string UnitCountPrompt = "UNIT_COUNT_PROMPT";
public const string UnitLabelPrompt = "UNIT_LABEL_PROMPT";
public const string ItemCostPricePrompt = "ITEM_COST_PRICE_PROMPT";
public const string ItemListPricePrompt = "ITEM_LIST_PRICE_PROMPT";
public const string TypeIdentifier = "ID_TYPE";
public const string OwnerIdentifier = "ID_OWNER";

/// <summary>
/// Resolves the fully qualified name of the column for the specified property name.
/// </summary>
/// <param name="valueContainingPropertyName">Name of the property.</param>
/// <param name="tableAlias">The table alias.</param>
/// <returns>The fully qualified name for the specified property name.</returns>
public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
{
// Turns a property name, optionally followed by a space and more text such as a sort direction,
// into a table-qualified column reference. For example, ProfileName DESC with no alias becomes
// ASSET_PROFILES.PROFILE_NAME DESC. Names outside the list throw NotSupportedException.
if (string.IsNullOrEmpty(tableAlias))
{
// A null or empty alias means the base table itself. Joined tables pass their own alias instead.
tableAlias = AssetProfileProviderBase.DataDefinitionsBase.Table;
}

// Built before the checks, so every branch qualifies its column with the same alias followed by a
// dot.
string resolvedName = tableAlias + ".";

// A Type. prefix is stripped, and the rest is resolved by the asset-type definitions against the
// alias ASSET_TYPES__ID_TYPE. AddJoinsForPropertyName gives that join the same alias, so the
// reference points at the joined table.
if (valueContainingPropertyName.StartsWith("Type."))
{
valueContainingPropertyName = valueContainingPropertyName.Replace("Type.", string.Empty);
return Fenvolia.cSupport.Providers.Generated.AssetTypeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "ASSET_TYPES", AssetProfileProviderBase.DataDefinitionsBase.TypeIdentifier));
}

// An Owner. prefix is handled the same way with the customer definitions and the alias
// CUSTOMERS__ID_OWNER, which matches the owner join built below.
if (valueContainingPropertyName.StartsWith("Owner."))
{
valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
return Fenvolia.cSupport.Providers.Generated.CustomerProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CUSTOMERS", AssetProfileProviderBase.DataDefinitionsBase.OwnerIdentifier));
}

// Each check needs either an exact match or the name followed by a space. AssetName therefore
// cannot capture AssetNamePrompt, and the Owner. check cannot capture OwnerPrompt. Replace then
// swaps the property name for the qualified column and keeps any trailing text.
if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
{
return valueContainingPropertyName.Replace("Identifier", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.Identifier);
}

if (valueContainingPropertyName.Equals("ProfileName") || valueContainingPropertyName.StartsWith("ProfileName "))
{
return valueContainingPropertyName.Replace("ProfileName", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.ProfileName);
}

if (valueContainingPropertyName.Equals("ProfileDescription") || valueContainingPropertyName.StartsWith("ProfileDescription "))
{
return valueContainingPropertyName.Replace("ProfileDescription", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.ProfileDescription);
}

if (valueContainingPropertyName.Equals("AssetName") || valueContainingPropertyName.StartsWith("AssetName "))
{
return valueContainingPropertyName.Replace("AssetName", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.AssetName);
}

if (valueContainingPropertyName.Equals("AssetNamePrompt") || valueContainingPropertyName.StartsWith("AssetNamePrompt "))
{
return valueContainingPropertyName.Replace("AssetNamePrompt", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.AssetNamePrompt);
}

if (valueContainingPropertyName.Equals("OwnerPrompt") || valueContainingPropertyName.StartsWith("OwnerPrompt "))
{
return valueContainingPropertyName.Replace("OwnerPrompt", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.OwnerPrompt);
}

if (valueContainingPropertyName.Equals("Manufacturer") || valueContainingPropertyName.StartsWith("Manufacturer "))
{
return valueContainingPropertyName.Replace("Manufacturer", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.Manufacturer);
}

if (valueContainingPropertyName.Equals("ManufacturerPrompt") || valueContainingPropertyName.StartsWith("ManufacturerPrompt "))
{
return valueContainingPropertyName.Replace("ManufacturerPrompt", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.ManufacturerPrompt);
}

if (valueContainingPropertyName.Equals("Model") || valueContainingPropertyName.StartsWith("Model "))
{
return valueContainingPropertyName.Replace("Model", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.Model);
}

if (valueContainingPropertyName.Equals("ModelPrompt") || valueContainingPropertyName.StartsWith("ModelPrompt "))
{
return valueContainingPropertyName.Replace("ModelPrompt", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.ModelPrompt);
}

if (valueContainingPropertyName.Equals("Location") || valueContainingPropertyName.StartsWith("Location "))
{
return valueContainingPropertyName.Replace("Location", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.Location);
}

if (valueContainingPropertyName.Equals("LocationPrompt") || valueContainingPropertyName.StartsWith("LocationPrompt "))
{
return valueContainingPropertyName.Replace("LocationPrompt", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.LocationPrompt);
}

if (valueContainingPropertyName.Equals("TagNumber") || valueContainingPropertyName.StartsWith("TagNumber "))
{
return valueContainingPropertyName.Replace("TagNumber", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.TagNumber);
}

if (valueContainingPropertyName.Equals("TagNumberPrompt") || valueContainingPropertyName.StartsWith("TagNumberPrompt "))
{
return valueContainingPropertyName.Replace("TagNumberPrompt", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.TagNumberPrompt);
}

if (valueContainingPropertyName.Equals("SerialNumber") || valueContainingPropertyName.StartsWith("SerialNumber "))
{
return valueContainingPropertyName.Replace("SerialNumber", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.SerialNumber);
}

if (valueContainingPropertyName.Equals("SerialNumberPrompt") || valueContainingPropertyName.StartsWith("SerialNumberPrompt "))
{
return valueContainingPropertyName.Replace("SerialNumberPrompt", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.SerialNumberPrompt);
}

if (valueContainingPropertyName.Equals("PurchaseDate") || valueContainingPropertyName.StartsWith("PurchaseDate "))
{
return valueContainingPropertyName.Replace("PurchaseDate", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.PurchaseDate);
}

if (valueContainingPropertyName.Equals("PurchaseDatePrompt") || valueContainingPropertyName.StartsWith("PurchaseDatePrompt "))
{
return valueContainingPropertyName.Replace("PurchaseDatePrompt", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.PurchaseDatePrompt);
}

if (valueContainingPropertyName.Equals("WarrantyEndDate") || valueContainingPropertyName.StartsWith("WarrantyEndDate "))
{
return valueContainingPropertyName.Replace("WarrantyEndDate", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.WarrantyEndDate);
}

if (valueContainingPropertyName.Equals("WarrantyEndDatePrompt") || valueContainingPropertyName.StartsWith("WarrantyEndDatePrompt "))
{
return valueContainingPropertyName.Replace("WarrantyEndDatePrompt", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.WarrantyEndDatePrompt);
}

if (valueContainingPropertyName.Equals("MaintenanceEndDate") || valueContainingPropertyName.StartsWith("MaintenanceEndDate "))
{
return valueContainingPropertyName.Replace("MaintenanceEndDate", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.MaintenanceEndDate);
}

if (valueContainingPropertyName.Equals("MaintenanceEndDatePrompt") || valueContainingPropertyName.StartsWith("MaintenanceEndDatePrompt "))
{
return valueContainingPropertyName.Replace("MaintenanceEndDatePrompt", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.MaintenanceEndDatePrompt);
}

if (valueContainingPropertyName.Equals("Comments") || valueContainingPropertyName.StartsWith("Comments "))
{
return valueContainingPropertyName.Replace("Comments", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.Comments);
}

if (valueContainingPropertyName.Equals("CommentsPrompt") || valueContainingPropertyName.StartsWith("CommentsPrompt "))
{
return valueContainingPropertyName.Replace("CommentsPrompt", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.CommentsPrompt);
}

if (valueContainingPropertyName.Equals("UnitCount") || valueContainingPropertyName.StartsWith("UnitCount "))
{
return valueContainingPropertyName.Replace("UnitCount", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.UnitCount);
}

if (valueContainingPropertyName.Equals("UnitLabel") || valueContainingPropertyName.StartsWith("UnitLabel "))
{
return valueContainingPropertyName.Replace("UnitLabel", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.UnitLabel);
}

if (valueContainingPropertyName.Equals("ItemCostPrice") || valueContainingPropertyName.StartsWith("ItemCostPrice "))
{
return valueContainingPropertyName.Replace("ItemCostPrice", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.ItemCostPrice);
}

if (valueContainingPropertyName.Equals("ItemListPrice") || valueContainingPropertyName.StartsWith("ItemListPrice "))
{
return valueContainingPropertyName.Replace("ItemListPrice", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.ItemListPrice);
}

if (valueContainingPropertyName.Equals("UnitCountPrompt") || valueContainingPropertyName.StartsWith("UnitCountPrompt "))
{
return valueContainingPropertyName.Replace("UnitCountPrompt", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.UnitCountPrompt);
}

if (valueContainingPropertyName.Equals("UnitLabelPrompt") || valueContainingPropertyName.StartsWith("UnitLabelPrompt "))
{
return valueContainingPropertyName.Replace("UnitLabelPrompt", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.UnitLabelPrompt);
}

if (valueContainingPropertyName.Equals("ItemCostPricePrompt") || valueContainingPropertyName.StartsWith("ItemCostPricePrompt "))
{
return valueContainingPropertyName.Replace("ItemCostPricePrompt", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.ItemCostPricePrompt);
}

if (valueContainingPropertyName.Equals("ItemListPricePrompt") || valueContainingPropertyName.StartsWith("ItemListPricePrompt "))
{
return valueContainingPropertyName.Replace("ItemListPricePrompt", resolvedName + AssetProfileProviderBase.DataDefinitionsBase.ItemListPricePrompt);
}

// Reached for any name without a branch above. This includes the foreign-key names and a bare Type
// or Owner with no dot. The message quotes the input string.
throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
}

/// <summary>
/// Adds the appropriate joins for the supplied property name.
/// </summary>
/// <param name="valueContainingPropertyName">Name of the property.</param>
/// <param name="joins">The list of join statements.</param>
/// <param name="innerJoin">if set to <c>true</c> build INNER JOIN else build LEFT OUTER JOIN.</param>
/// <param name="tableAlias">The table alias.</param>
public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
{
// Adds the joins a property path needs to the shared joins list. Only Type. and Owner. paths add
// joins, and plain property names add nothing. innerJoin chooses INNER or LEFT OUTER for each join
// added in this call.
if (string.IsNullOrEmpty(tableAlias))
{
tableAlias = AssetProfileProviderBase.DataDefinitionsBase.Table;
}

if (valueContainingPropertyName.StartsWith("Type."))
{
// The alias joins the target table name and the foreign-key column, giving ASSET_TYPES__ID_TYPE.
// ResolvePropertyName builds the same string, so column references and the join agree.
string joinTableAlias = string.Format("{0}__{1}", "ASSET_TYPES", AssetProfileProviderBase.DataDefinitionsBase.TypeIdentifier);

// A join is skipped when any existing entry already contains the alias text. Several Type.
// properties in one query therefore add the join only once.
if (joins.TrueForAll(x => !x.Contains(joinTableAlias)))
{
// With the base table alias this produces LEFT OUTER JOIN ASSET_TYPES AS ASSET_TYPES__ID_TYPE ON
// ASSET_PROFILES.ID_TYPE = ASSET_TYPES__ID_TYPE.ID. The far side uses this class's Identifier
// constant, ID. Unlike the Owner branch, the rest of the path is not passed on.
joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "ASSET_TYPES", joinTableAlias, tableAlias, AssetProfileProviderBase.DataDefinitionsBase.TypeIdentifier, AssetProfileProviderBase.DataDefinitionsBase.Identifier));
}
}

if (valueContainingPropertyName.StartsWith("Owner."))
{
string joinTableAlias = string.Format("{0}__{1}", "CUSTOMERS", AssetProfileProviderBase.DataDefinitionsBase.OwnerIdentifier);

if (joins.TrueForAll(x => !x.Contains(joinTableAlias)))
{
// The owner join has the same shape, for example LEFT OUTER JOIN CUSTOMERS AS CUSTOMERS__ID_OWNER
// ON ASSET_PROFILES.ID_OWNER = CUSTOMERS__ID_OWNER.ID.
joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CUSTOMERS", joinTableAlias, tableAlias, AssetProfileProviderBase.DataDefinitionsBase.OwnerIdentifier, AssetProfileProviderBase.DataDefinitionsBase.Identifier));
}

// The Owner. prefix is stripped, and the rest goes to the customer definitions with the join alias
// as their base table. A longer path can then chain further joins off CUSTOMERS__ID_OWNER.
valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
Fenvolia.cSupport.Providers.Generated.CustomerProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
}
}
}
}
}
