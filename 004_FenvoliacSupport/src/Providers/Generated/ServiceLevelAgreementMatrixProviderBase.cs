/*
 * Inserts, updates, selects and counts rows of the SLA_MATRIX table for
 * ServiceLevelAgreementMatrix entities, building the SQL text at run time and running it through
 * the shared DataAccessService. Each entity's LoadSpan shapes the statements: Insert and Update
 * write only fields whose state is Dirty, while GetColumnsToSelect and LoadFromReader read only
 * fields marked Load that are not Dirty, so a reload never overwrites unsaved edits. Reads go
 * GetSelectStatement, GetReader, LoadFromReader, and Get, Fill and LoadCollection wrap that chain.
 * Parameters pile up on DataAccessService until a command runs, so methods that add them clear
 * them in finally. SQL error 1205 is retried once everywhere.
 */
using System;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{
    /// <summary>
    /// The base ServiceLevelAgreementMatrixProviderBase class that is inherited by the
    /// <see cref="Fenvolia.cSupport.Entities.Providers.ServiceLevelAgreementMatrixProvider">ServiceLevelAgreementMatrixProvider</see> class.
    /// </summary>
    /// <exclude/>
    internal abstract class ServiceLevelAgreementMatrixProviderBase : ProviderBase
    {
        /// <summary>
        /// Builds a new matrix entity for the given identifier and span, then fills it from the
        /// single matching row. The span travels with the entity, so it decides both which columns
        /// the SELECT lists and which properties LoadFromReader assigns; a caller can fetch just
        /// IncidentId and EscalationCount by marking only those two as Load.
        /// </summary>
        internal virtual Fenvolia.cSupport.Entities.ServiceLevelAgreementMatrix Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementMatrixLoadSpan loadSpan)
        {
            // Both checks run before any entity is built or any SQL text is assembled, so bad
            // input fails without touching DataAccessService or its parameter list.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            // The identifier stored here is what Load later binds to @identifier in the condition
            // SLA_MATRIX.ID = @identifier.
            Fenvolia.cSupport.Entities.ServiceLevelAgreementMatrix serviceLevelAgreementMatrix = new Fenvolia.cSupport.Entities.ServiceLevelAgreementMatrix(identifier, loadSpan);
            // Load throws EntryNotFoundException instead of returning null when no row has this
            // identifier, so a normal return always carries the filled entity.
            return Load(serviceLevelAgreementMatrix);
        }
        
        /// <summary>
        /// Refreshes an entity the caller already holds, using that entity's own Identifier and
        /// LoadSpan. The object passed must be a ServiceLevelAgreementMatrix at run time, because
        /// the private Load overload casts it to that type before filling it.
        /// </summary>
        internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.ServiceLevelAgreementMatrixBase serviceLevelAgreementMatrix)
        {
            // The returned value is dropped because LoadFromReader writes into and returns the
            // very instance passed in, so the caller's object is already updated; a missing row
            // still surfaces as EntryNotFoundException.
            Load(serviceLevelAgreementMatrix);
        }

        /// <summary>
        /// Entry point for inserting a new row; on success the entity receives the
        /// database-generated identifier through SetIdentifier.
        /// </summary>
        internal virtual void Insert(Fenvolia.cSupport.Entities.ServiceLevelAgreementMatrix serviceLevelAgreementMatrix)
        {
            // Passing true permits exactly one further attempt after a deadlock; that attempt
            // passes false, so a second failure reaches the caller.
            Insert(serviceLevelAgreementMatrix, true);
        }

        private void Insert(Fenvolia.cSupport.Entities.ServiceLevelAgreementMatrix serviceLevelAgreementMatrix, bool reTryOnSqlException)
        {
            // The entity check here passes false as a third argument, unlike the two-argument
            // calls in Update and Load; the span is checked on its own because every branch below
            // reads its field states.
            ValidateEntity(serviceLevelAgreementMatrix, "serviceLevelAgreementMatrix", false);
            ValidateLoadSpan(serviceLevelAgreementMatrix.LoadSpan, "serviceLevelAgreementMatrix.LoadSpan");

            // Stays 0 until the output parameter is read after a successful Execute; the
            // SetIdentifier call at the end is reached only on that path.
            int identifierAfterInsert = 0;

            try
            {
                // The table name comes from DataDefinitionsBase, so the text starts INSERT INTO
                // SLA_MATRIX; either a bracketed column list with VALUES or DEFAULT VALUES is
                // appended next.
                System.Text.StringBuilder executeStatement = new System.Text.StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);

                // Determine if the entity was empty to determine if we just do a DEFAULT VALUES insert instead.
                if (serviceLevelAgreementMatrix.LoadSpan.IsDirty)
                {
                    // Opens the column list; each dirty field below appends [COLUMN] followed by a
                    // comma, and the last comma is stripped after every field has been visited.
                    executeStatement.Append(" (");
                    
                    // Kept in step with the column list: each dirty field appends its parameter
                    // name here in the same order, so the first listed column pairs with the first
                    // placeholder, the second with the second, and so on.
                    System.Text.StringBuilder valuesStatement = new System.Text.StringBuilder(" VALUES (");

                    // IncidentId is an int, so it has no empty sentinel; its value, 0 included, is
                    // bound directly to ID_INCIDENT.
                    if(serviceLevelAgreementMatrix.LoadSpan.IncidentId.State == LoadSpanState.Dirty)
                    {
                        // The parameter name added here must equal the placeholder appended to
                        // valuesStatement a few lines down, or the command text would name a
                        // parameter that was never bound; IncidentIdColumn supplies the Int32 type
                        // and size 4.
                        DataAccessService.AddParameter("@IncidentId",                                   DataDefinitionsBase.IncidentIdColumn,                                   serviceLevelAgreementMatrix.IncidentId);

                        // Column names are wrapped in square brackets, the T-SQL quoting for
                        // identifiers, so ID_INCIDENT contributes [ID_INCIDENT], to the list.
                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.IncidentId);
                        valuesStatement.Append("@IncidentId,");
                    }
                    // Date fields treat DateTime.MinValue as having no value: a LowWarningExpected
                    // still at DateTime.MinValue is sent as DBNull and stored as NULL in
                    // LOW_WARNING_EXP, while any other date is bound unchanged.
                    if(serviceLevelAgreementMatrix.LoadSpan.LowWarningExpected.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.LowWarningExpected == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@LowWarningExpected",                       DataDefinitionsBase.LowWarningExpectedColumn,                           System.DBNull.Value);
                        }
                        else
                        {
                            // A real date is bound with the DateTime type and size 8 taken from
                            // LowWarningExpectedColumn.
                            DataAccessService.AddParameter("@LowWarningExpected",                       DataDefinitionsBase.LowWarningExpectedColumn,                           serviceLevelAgreementMatrix.LowWarningExpected);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.LowWarningExpected);
                        valuesStatement.Append("@LowWarningExpected,");
                    }
                    // LowWarningActual is written to LOW_WARNING_ACT under the same
                    // DateTime.MinValue-to-NULL rule.
                    if(serviceLevelAgreementMatrix.LoadSpan.LowWarningActual.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.LowWarningActual == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@LowWarningActual",                         DataDefinitionsBase.LowWarningActualColumn,                             System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@LowWarningActual",                         DataDefinitionsBase.LowWarningActualColumn,                             serviceLevelAgreementMatrix.LowWarningActual);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.LowWarningActual);
                        valuesStatement.Append("@LowWarningActual,");
                    }
                    // LowExpected maps to LOW_EXP. The column is still named when NULL is sent, so
                    // a dirty field set back to DateTime.MinValue writes NULL explicitly rather
                    // than letting the table default apply.
                    if(serviceLevelAgreementMatrix.LoadSpan.LowExpected.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.LowExpected == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@LowExpected",                              DataDefinitionsBase.LowExpectedColumn,                                  System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@LowExpected",                              DataDefinitionsBase.LowExpectedColumn,                                  serviceLevelAgreementMatrix.LowExpected);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.LowExpected);
                        valuesStatement.Append("@LowExpected,");
                    }
                    // LowActual maps to LOW_ACT, the last of the four Low date columns written in
                    // this pass.
                    if(serviceLevelAgreementMatrix.LoadSpan.LowActual.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.LowActual == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@LowActual",                                DataDefinitionsBase.LowActualColumn,                                    System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@LowActual",                                DataDefinitionsBase.LowActualColumn,                                    serviceLevelAgreementMatrix.LowActual);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.LowActual);
                        valuesStatement.Append("@LowActual,");
                    }
                    // MediumWarningExpected maps to MED_WARNING_EXP; the Medium properties use a
                    // MED_ column prefix, so property and column names differ and must be read
                    // from DataDefinitionsBase rather than guessed.
                    if(serviceLevelAgreementMatrix.LoadSpan.MediumWarningExpected.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.MediumWarningExpected == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@MediumWarningExpected",                    DataDefinitionsBase.MediumWarningExpectedColumn,                        System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@MediumWarningExpected",                    DataDefinitionsBase.MediumWarningExpectedColumn,                        serviceLevelAgreementMatrix.MediumWarningExpected);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.MediumWarningExpected);
                        valuesStatement.Append("@MediumWarningExpected,");
                    }
                    // MediumWarningActual maps to MED_WARNING_ACT, bound as DBNull when still
                    // DateTime.MinValue.
                    if(serviceLevelAgreementMatrix.LoadSpan.MediumWarningActual.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.MediumWarningActual == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@MediumWarningActual",                      DataDefinitionsBase.MediumWarningActualColumn,                          System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@MediumWarningActual",                      DataDefinitionsBase.MediumWarningActualColumn,                          serviceLevelAgreementMatrix.MediumWarningActual);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.MediumWarningActual);
                        valuesStatement.Append("@MediumWarningActual,");
                    }
                    // MediumExpected maps to MED_EXP.
                    if(serviceLevelAgreementMatrix.LoadSpan.MediumExpected.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.MediumExpected == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@MediumExpected",                           DataDefinitionsBase.MediumExpectedColumn,                               System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@MediumExpected",                           DataDefinitionsBase.MediumExpectedColumn,                               serviceLevelAgreementMatrix.MediumExpected);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.MediumExpected);
                        valuesStatement.Append("@MediumExpected,");
                    }
                    // MediumActual maps to MED_ACT, closing the Medium group of four date columns.
                    if(serviceLevelAgreementMatrix.LoadSpan.MediumActual.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.MediumActual == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@MediumActual",                             DataDefinitionsBase.MediumActualColumn,                                 System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@MediumActual",                             DataDefinitionsBase.MediumActualColumn,                                 serviceLevelAgreementMatrix.MediumActual);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.MediumActual);
                        valuesStatement.Append("@MediumActual,");
                    }
                    // HighWarningExpected maps to HIGH_WARNING_EXP; the High group keeps the full
                    // word HIGH in its column names, unlike the shortened MED_ prefix.
                    if(serviceLevelAgreementMatrix.LoadSpan.HighWarningExpected.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.HighWarningExpected == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@HighWarningExpected",                      DataDefinitionsBase.HighWarningExpectedColumn,                          System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@HighWarningExpected",                      DataDefinitionsBase.HighWarningExpectedColumn,                          serviceLevelAgreementMatrix.HighWarningExpected);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.HighWarningExpected);
                        valuesStatement.Append("@HighWarningExpected,");
                    }
                    // HighWarningActual maps to HIGH_WARNING_ACT.
                    if(serviceLevelAgreementMatrix.LoadSpan.HighWarningActual.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.HighWarningActual == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@HighWarningActual",                        DataDefinitionsBase.HighWarningActualColumn,                            System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@HighWarningActual",                        DataDefinitionsBase.HighWarningActualColumn,                            serviceLevelAgreementMatrix.HighWarningActual);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.HighWarningActual);
                        valuesStatement.Append("@HighWarningActual,");
                    }
                    // HighExpected maps to HIGH_EXP, again sending DBNull for DateTime.MinValue.
                    if(serviceLevelAgreementMatrix.LoadSpan.HighExpected.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.HighExpected == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@HighExpected",                             DataDefinitionsBase.HighExpectedColumn,                                 System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@HighExpected",                             DataDefinitionsBase.HighExpectedColumn,                                 serviceLevelAgreementMatrix.HighExpected);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.HighExpected);
                        valuesStatement.Append("@HighExpected,");
                    }
                    // HighActual maps to HIGH_ACT, the last of the High columns.
                    if(serviceLevelAgreementMatrix.LoadSpan.HighActual.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.HighActual == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@HighActual",                               DataDefinitionsBase.HighActualColumn,                                   System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@HighActual",                               DataDefinitionsBase.HighActualColumn,                                   serviceLevelAgreementMatrix.HighActual);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.HighActual);
                        valuesStatement.Append("@HighActual,");
                    }
                    // FirstAutoRouteWarningExpected maps to AR1_WARNING_EXP; the First to Fourth
                    // AutoRoute properties use the column prefixes AR1_ to AR4_, each group
                    // holding WarningExpected, WarningActual, Expected and Actual columns.
                    if(serviceLevelAgreementMatrix.LoadSpan.FirstAutoRouteWarningExpected.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.FirstAutoRouteWarningExpected == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@FirstAutoRouteWarningExpected",            DataDefinitionsBase.FirstAutoRouteWarningExpectedColumn,                System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@FirstAutoRouteWarningExpected",            DataDefinitionsBase.FirstAutoRouteWarningExpectedColumn,                serviceLevelAgreementMatrix.FirstAutoRouteWarningExpected);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.FirstAutoRouteWarningExpected);
                        valuesStatement.Append("@FirstAutoRouteWarningExpected,");
                    }
                    // FirstAutoRouteWarningActual maps to AR1_WARNING_ACT.
                    if(serviceLevelAgreementMatrix.LoadSpan.FirstAutoRouteWarningActual.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.FirstAutoRouteWarningActual == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@FirstAutoRouteWarningActual",              DataDefinitionsBase.FirstAutoRouteWarningActualColumn,                  System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@FirstAutoRouteWarningActual",              DataDefinitionsBase.FirstAutoRouteWarningActualColumn,                  serviceLevelAgreementMatrix.FirstAutoRouteWarningActual);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.FirstAutoRouteWarningActual);
                        valuesStatement.Append("@FirstAutoRouteWarningActual,");
                    }
                    // FirstAutoRouteExpected maps to AR1_EXP.
                    if(serviceLevelAgreementMatrix.LoadSpan.FirstAutoRouteExpected.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.FirstAutoRouteExpected == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@FirstAutoRouteExpected",                   DataDefinitionsBase.FirstAutoRouteExpectedColumn,                       System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@FirstAutoRouteExpected",                   DataDefinitionsBase.FirstAutoRouteExpectedColumn,                       serviceLevelAgreementMatrix.FirstAutoRouteExpected);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.FirstAutoRouteExpected);
                        valuesStatement.Append("@FirstAutoRouteExpected,");
                    }
                    // FirstAutoRouteActual maps to AR1_ACT.
                    if(serviceLevelAgreementMatrix.LoadSpan.FirstAutoRouteActual.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.FirstAutoRouteActual == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@FirstAutoRouteActual",                     DataDefinitionsBase.FirstAutoRouteActualColumn,                         System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@FirstAutoRouteActual",                     DataDefinitionsBase.FirstAutoRouteActualColumn,                         serviceLevelAgreementMatrix.FirstAutoRouteActual);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.FirstAutoRouteActual);
                        valuesStatement.Append("@FirstAutoRouteActual,");
                    }
                    // SecondAutoRouteWarningExpected maps to AR2_WARNING_EXP, starting the AR2_
                    // group.
                    if(serviceLevelAgreementMatrix.LoadSpan.SecondAutoRouteWarningExpected.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.SecondAutoRouteWarningExpected == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@SecondAutoRouteWarningExpected",           DataDefinitionsBase.SecondAutoRouteWarningExpectedColumn,               System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@SecondAutoRouteWarningExpected",           DataDefinitionsBase.SecondAutoRouteWarningExpectedColumn,               serviceLevelAgreementMatrix.SecondAutoRouteWarningExpected);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.SecondAutoRouteWarningExpected);
                        valuesStatement.Append("@SecondAutoRouteWarningExpected,");
                    }
                    // SecondAutoRouteWarningActual maps to AR2_WARNING_ACT.
                    if(serviceLevelAgreementMatrix.LoadSpan.SecondAutoRouteWarningActual.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.SecondAutoRouteWarningActual == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@SecondAutoRouteWarningActual",             DataDefinitionsBase.SecondAutoRouteWarningActualColumn,                 System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@SecondAutoRouteWarningActual",             DataDefinitionsBase.SecondAutoRouteWarningActualColumn,                 serviceLevelAgreementMatrix.SecondAutoRouteWarningActual);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.SecondAutoRouteWarningActual);
                        valuesStatement.Append("@SecondAutoRouteWarningActual,");
                    }
                    // SecondAutoRouteExpected maps to AR2_EXP.
                    if(serviceLevelAgreementMatrix.LoadSpan.SecondAutoRouteExpected.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.SecondAutoRouteExpected == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@SecondAutoRouteExpected",                  DataDefinitionsBase.SecondAutoRouteExpectedColumn,                      System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@SecondAutoRouteExpected",                  DataDefinitionsBase.SecondAutoRouteExpectedColumn,                      serviceLevelAgreementMatrix.SecondAutoRouteExpected);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.SecondAutoRouteExpected);
                        valuesStatement.Append("@SecondAutoRouteExpected,");
                    }
                    // SecondAutoRouteActual maps to AR2_ACT.
                    if(serviceLevelAgreementMatrix.LoadSpan.SecondAutoRouteActual.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.SecondAutoRouteActual == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@SecondAutoRouteActual",                    DataDefinitionsBase.SecondAutoRouteActualColumn,                        System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@SecondAutoRouteActual",                    DataDefinitionsBase.SecondAutoRouteActualColumn,                        serviceLevelAgreementMatrix.SecondAutoRouteActual);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.SecondAutoRouteActual);
                        valuesStatement.Append("@SecondAutoRouteActual,");
                    }
                    // ThirdAutoRouteWarningExpected maps to AR3_WARNING_EXP, starting the AR3_
                    // group.
                    if(serviceLevelAgreementMatrix.LoadSpan.ThirdAutoRouteWarningExpected.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.ThirdAutoRouteWarningExpected == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@ThirdAutoRouteWarningExpected",            DataDefinitionsBase.ThirdAutoRouteWarningExpectedColumn,                System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@ThirdAutoRouteWarningExpected",            DataDefinitionsBase.ThirdAutoRouteWarningExpectedColumn,                serviceLevelAgreementMatrix.ThirdAutoRouteWarningExpected);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.ThirdAutoRouteWarningExpected);
                        valuesStatement.Append("@ThirdAutoRouteWarningExpected,");
                    }
                    // ThirdAutoRouteWarningActual maps to AR3_WARNING_ACT.
                    if(serviceLevelAgreementMatrix.LoadSpan.ThirdAutoRouteWarningActual.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.ThirdAutoRouteWarningActual == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@ThirdAutoRouteWarningActual",              DataDefinitionsBase.ThirdAutoRouteWarningActualColumn,                  System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@ThirdAutoRouteWarningActual",              DataDefinitionsBase.ThirdAutoRouteWarningActualColumn,                  serviceLevelAgreementMatrix.ThirdAutoRouteWarningActual);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.ThirdAutoRouteWarningActual);
                        valuesStatement.Append("@ThirdAutoRouteWarningActual,");
                    }
                    // ThirdAutoRouteExpected maps to AR3_EXP.
                    if(serviceLevelAgreementMatrix.LoadSpan.ThirdAutoRouteExpected.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.ThirdAutoRouteExpected == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@ThirdAutoRouteExpected",                   DataDefinitionsBase.ThirdAutoRouteExpectedColumn,                       System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@ThirdAutoRouteExpected",                   DataDefinitionsBase.ThirdAutoRouteExpectedColumn,                       serviceLevelAgreementMatrix.ThirdAutoRouteExpected);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.ThirdAutoRouteExpected);
                        valuesStatement.Append("@ThirdAutoRouteExpected,");
                    }
                    // ThirdAutoRouteActual maps to AR3_ACT.
                    if(serviceLevelAgreementMatrix.LoadSpan.ThirdAutoRouteActual.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.ThirdAutoRouteActual == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@ThirdAutoRouteActual",                     DataDefinitionsBase.ThirdAutoRouteActualColumn,                         System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@ThirdAutoRouteActual",                     DataDefinitionsBase.ThirdAutoRouteActualColumn,                         serviceLevelAgreementMatrix.ThirdAutoRouteActual);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.ThirdAutoRouteActual);
                        valuesStatement.Append("@ThirdAutoRouteActual,");
                    }
                    // FourthAutoRouteWarningExpected maps to AR4_WARNING_EXP, starting the AR4_
                    // group.
                    if(serviceLevelAgreementMatrix.LoadSpan.FourthAutoRouteWarningExpected.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.FourthAutoRouteWarningExpected == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@FourthAutoRouteWarningExpected",           DataDefinitionsBase.FourthAutoRouteWarningExpectedColumn,               System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@FourthAutoRouteWarningExpected",           DataDefinitionsBase.FourthAutoRouteWarningExpectedColumn,               serviceLevelAgreementMatrix.FourthAutoRouteWarningExpected);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.FourthAutoRouteWarningExpected);
                        valuesStatement.Append("@FourthAutoRouteWarningExpected,");
                    }
                    // FourthAutoRouteWarningActual maps to AR4_WARNING_ACT.
                    if(serviceLevelAgreementMatrix.LoadSpan.FourthAutoRouteWarningActual.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.FourthAutoRouteWarningActual == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@FourthAutoRouteWarningActual",             DataDefinitionsBase.FourthAutoRouteWarningActualColumn,                 System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@FourthAutoRouteWarningActual",             DataDefinitionsBase.FourthAutoRouteWarningActualColumn,                 serviceLevelAgreementMatrix.FourthAutoRouteWarningActual);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.FourthAutoRouteWarningActual);
                        valuesStatement.Append("@FourthAutoRouteWarningActual,");
                    }
                    // FourthAutoRouteExpected maps to AR4_EXP.
                    if(serviceLevelAgreementMatrix.LoadSpan.FourthAutoRouteExpected.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.FourthAutoRouteExpected == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@FourthAutoRouteExpected",                  DataDefinitionsBase.FourthAutoRouteExpectedColumn,                      System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@FourthAutoRouteExpected",                  DataDefinitionsBase.FourthAutoRouteExpectedColumn,                      serviceLevelAgreementMatrix.FourthAutoRouteExpected);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.FourthAutoRouteExpected);
                        valuesStatement.Append("@FourthAutoRouteExpected,");
                    }
                    // FourthAutoRouteActual maps to AR4_ACT.
                    if(serviceLevelAgreementMatrix.LoadSpan.FourthAutoRouteActual.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.FourthAutoRouteActual == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@FourthAutoRouteActual",                    DataDefinitionsBase.FourthAutoRouteActualColumn,                        System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@FourthAutoRouteActual",                    DataDefinitionsBase.FourthAutoRouteActualColumn,                        serviceLevelAgreementMatrix.FourthAutoRouteActual);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.FourthAutoRouteActual);
                        valuesStatement.Append("@FourthAutoRouteActual,");
                    }
                    // ClosureWarningExpected maps to CLOSURE_WARNING_EXP, starting the four
                    // Closure columns.
                    if(serviceLevelAgreementMatrix.LoadSpan.ClosureWarningExpected.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.ClosureWarningExpected == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@ClosureWarningExpected",                   DataDefinitionsBase.ClosureWarningExpectedColumn,                       System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@ClosureWarningExpected",                   DataDefinitionsBase.ClosureWarningExpectedColumn,                       serviceLevelAgreementMatrix.ClosureWarningExpected);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.ClosureWarningExpected);
                        valuesStatement.Append("@ClosureWarningExpected,");
                    }
                    // ClosureWarningActual maps to CLOSURE_WARNING_ACT.
                    if(serviceLevelAgreementMatrix.LoadSpan.ClosureWarningActual.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.ClosureWarningActual == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@ClosureWarningActual",                     DataDefinitionsBase.ClosureWarningActualColumn,                         System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@ClosureWarningActual",                     DataDefinitionsBase.ClosureWarningActualColumn,                         serviceLevelAgreementMatrix.ClosureWarningActual);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.ClosureWarningActual);
                        valuesStatement.Append("@ClosureWarningActual,");
                    }
                    // ClosureExpected maps to CLOSURE_EXP.
                    if(serviceLevelAgreementMatrix.LoadSpan.ClosureExpected.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.ClosureExpected == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@ClosureExpected",                          DataDefinitionsBase.ClosureExpectedColumn,                              System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@ClosureExpected",                          DataDefinitionsBase.ClosureExpectedColumn,                              serviceLevelAgreementMatrix.ClosureExpected);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.ClosureExpected);
                        valuesStatement.Append("@ClosureExpected,");
                    }
                    // ClosureActual maps to CLOSURE_ACT.
                    if(serviceLevelAgreementMatrix.LoadSpan.ClosureActual.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.ClosureActual == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@ClosureActual",                            DataDefinitionsBase.ClosureActualColumn,                                System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@ClosureActual",                            DataDefinitionsBase.ClosureActualColumn,                                serviceLevelAgreementMatrix.ClosureActual);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.ClosureActual);
                        valuesStatement.Append("@ClosureActual,");
                    }
                    // ModifiedDate maps to DT_MODIFIED. The provider does not stamp it; the column
                    // is written only when the caller has set the property, so an insert that
                    // never touched ModifiedDate leaves DT_MODIFIED out of the statement.
                    if(serviceLevelAgreementMatrix.LoadSpan.ModifiedDate.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.ModifiedDate == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@ModifiedDate",                             DataDefinitionsBase.ModifiedDateColumn,                                 System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@ModifiedDate",                             DataDefinitionsBase.ModifiedDateColumn,                                 serviceLevelAgreementMatrix.ModifiedDate);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.ModifiedDate);
                        valuesStatement.Append("@ModifiedDate,");
                    }
                    // ChangeMessage is a string, so null rather than DateTime.MinValue marks the
                    // empty case and becomes DBNull; an empty string is bound as an empty string,
                    // not NULL.
                    if(serviceLevelAgreementMatrix.LoadSpan.ChangeMessage.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.ChangeMessage == null)
                        {
                            DataAccessService.AddParameter("@ChangeMessage",                            DataDefinitionsBase.ChangeMessageColumn,                                System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@ChangeMessage",                            DataDefinitionsBase.ChangeMessageColumn,                                serviceLevelAgreementMatrix.ChangeMessage);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.ChangeMessage);
                        valuesStatement.Append("@ChangeMessage,");
                    }
                    // GenerationMessage follows the same null-to-DBNull rule and is written to
                    // GENERATION_MESSAGE with the Text type.
                    if(serviceLevelAgreementMatrix.LoadSpan.GenerationMessage.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.GenerationMessage == null)
                        {
                            DataAccessService.AddParameter("@GenerationMessage",                        DataDefinitionsBase.GenerationMessageColumn,                            System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@GenerationMessage",                        DataDefinitionsBase.GenerationMessageColumn,                            serviceLevelAgreementMatrix.GenerationMessage);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.GenerationMessage);
                        valuesStatement.Append("@GenerationMessage,");
                    }
                    // NextEscalationDate maps to NEXT_ESCALATION_DATE, with DateTime.MinValue
                    // written as NULL.
                    if(serviceLevelAgreementMatrix.LoadSpan.NextEscalationDate.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.NextEscalationDate == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@NextEscalationDate",                       DataDefinitionsBase.NextEscalationDateColumn,                           System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@NextEscalationDate",                       DataDefinitionsBase.NextEscalationDateColumn,                           serviceLevelAgreementMatrix.NextEscalationDate);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.NextEscalationDate);
                        valuesStatement.Append("@NextEscalationDate,");
                    }
                    // EscalationCount is an int bound directly to ESCALATION_COUNT; 0 is stored as
                    // 0, not NULL.
                    if(serviceLevelAgreementMatrix.LoadSpan.EscalationCount.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@EscalationCount",                              DataDefinitionsBase.EscalationCountColumn,                              serviceLevelAgreementMatrix.EscalationCount);

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.EscalationCount);
                        valuesStatement.Append("@EscalationCount,");
                    }
                    // IsSuspended is a bool bound with the Boolean type and size 1 from
                    // IsSuspendedColumn; false is stored as false.
                    if(serviceLevelAgreementMatrix.LoadSpan.IsSuspended.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@IsSuspended",                                  DataDefinitionsBase.IsSuspendedColumn,                                  serviceLevelAgreementMatrix.IsSuspended);

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.IsSuspended);
                        valuesStatement.Append("@IsSuspended,");
                    }
                    // PendingDeletion is written to PENDING_DELETION; GetCollectionCount filters
                    // on this column with != 1 unless told to include such rows.
                    if(serviceLevelAgreementMatrix.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@PendingDeletion",                              DataDefinitionsBase.PendingDeletionColumn,                              serviceLevelAgreementMatrix.PendingDeletion);

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.PendingDeletion);
                        valuesStatement.Append("@PendingDeletion,");
                    }
                    // CreatedDate maps to DT_CREATED and, like ModifiedDate, is taken from the
                    // entity rather than generated here.
                    if(serviceLevelAgreementMatrix.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.CreatedDate == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@CreatedDate",                              DataDefinitionsBase.CreatedDateColumn,                                  System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@CreatedDate",                              DataDefinitionsBase.CreatedDateColumn,                                  serviceLevelAgreementMatrix.CreatedDate);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.CreatedDate);
                        valuesStatement.Append("@CreatedDate,");
                    }
                    // AcknowledgmentExpected maps to ACKNOWLEDGMENT_EXP, with DateTime.MinValue
                    // written as NULL.
                    if(serviceLevelAgreementMatrix.LoadSpan.AcknowledgmentExpected.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.AcknowledgmentExpected == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@AcknowledgmentExpected",                   DataDefinitionsBase.AcknowledgmentExpectedColumn,                       System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@AcknowledgmentExpected",                   DataDefinitionsBase.AcknowledgmentExpectedColumn,                       serviceLevelAgreementMatrix.AcknowledgmentExpected);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.AcknowledgmentExpected);
                        valuesStatement.Append("@AcknowledgmentExpected,");
                    }
                    // AcknowledgmentActual maps to ACKNOWLEDGMENT_ACT.
                    if(serviceLevelAgreementMatrix.LoadSpan.AcknowledgmentActual.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.AcknowledgmentActual == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@AcknowledgmentActual",                     DataDefinitionsBase.AcknowledgmentActualColumn,                         System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@AcknowledgmentActual",                     DataDefinitionsBase.AcknowledgmentActualColumn,                         serviceLevelAgreementMatrix.AcknowledgmentActual);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.AcknowledgmentActual);
                        valuesStatement.Append("@AcknowledgmentActual,");
                    }
                    // The EscalationType enum is cast to its int value for ESCALATION_TYPE;
                    // LoadFromReader casts the stored int back to the enum.
                    if(serviceLevelAgreementMatrix.LoadSpan.EscalationType.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@EscalationType",                               DataDefinitionsBase.EscalationTypeColumn,                               (int)serviceLevelAgreementMatrix.EscalationType);

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.EscalationType);
                        valuesStatement.Append("@EscalationType,");
                    }
                    // NextEscalationEvent is also stored as its int value, in the column named
                    // NEXT_ESCALATION_TYPE, so the column name does not follow the property name.
                    if(serviceLevelAgreementMatrix.LoadSpan.NextEscalationEvent.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@NextEscalationEvent",                          DataDefinitionsBase.NextEscalationEventColumn,                          (int)serviceLevelAgreementMatrix.NextEscalationEvent);

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.NextEscalationEvent);
                        valuesStatement.Append("@NextEscalationEvent,");
                    }
                    // EffectiveSla is stored as the foreign key SLA_ID. A null reference or an SLA
                    // still marked IsNew is written as NULL; otherwise its Identifier is bound, so
                    // an SLA with Identifier 12 stores 12.
                    if(serviceLevelAgreementMatrix.LoadSpan.EffectiveSla.State == LoadSpanState.Dirty)
                    {
                        if(serviceLevelAgreementMatrix.EffectiveSla == null || serviceLevelAgreementMatrix.EffectiveSla.IsNew)
                        {
                            DataAccessService.AddParameter("@EffectiveSlaIdentifier",                   DataDefinitionsBase.EffectiveSlaIdentifierColumn,                       System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@EffectiveSlaIdentifier",                   DataDefinitionsBase.EffectiveSlaIdentifierColumn,                       serviceLevelAgreementMatrix.EffectiveSla.Identifier);
                        }

                        executeStatement.AppendFormat("[{0}],", DataDefinitionsBase.EffectiveSlaIdentifier);
                        valuesStatement.Append("@EffectiveSlaIdentifier,");
                    }

                    // Strips the final comma from both lists, turning
                    // [ID_INCIDENT],[IS_SUSPENDED], into [ID_INCIDENT],[IS_SUSPENDED] and
                    // @IncidentId,@IsSuspended, into @IncidentId,@IsSuspended.
                    executeStatement.Remove(executeStatement.Length - 1, 1);
                    valuesStatement.Remove(valuesStatement.Length - 1, 1);

                    // Closes the VALUES list, then the column list, and joins them so the column
                    // list comes first, as INSERT syntax requires.
                    valuesStatement.Append(")");
                    executeStatement.Append(")");
                    executeStatement.Append(valuesStatement.ToString());
                }
                else
                {
                    // With no dirty field the text becomes INSERT INTO SLA_MATRIX DEFAULT VALUES,
                    // so every column takes its table default and only a new identity value is
                    // produced.
                    executeStatement.Append(" DEFAULT VALUES");
                }

                // Registers @identifier as an Int32 output parameter of size 4. The SET appended
                // next copies SCOPE_IDENTITY(), the identity generated in this batch's own scope,
                // so identities produced by triggers on other tables do not replace it.
                DataAccessService.AddParameter("@identifier",                                           System.Data.ParameterDirection.Output, Fenvolia.Data.Access.ParameterType.Int32, 4);
                executeStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

                // The INSERT and the SET run as one command text, which keeps them in the same
                // scope so SCOPE_IDENTITY sees the row just inserted.
                DataAccessService.Execute(System.Data.CommandType.Text, executeStatement.ToString());

                // Must run before the finally block clears parameters, because the output value
                // lives on the registered parameter.
                DataAccessService.GetParameterValue("@identifier", out identifierAfterInsert);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // If we got a SQL Deadlock or a connection error, try the Instance one more time
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    // Error 1205 is the number SQL Server assigns to the transaction picked as a
                    // deadlock victim. On the first attempt the error is logged as a warning, the
                    // failed attempt's parameters are cleared so the retry can add the same names
                    // again, and Insert runs once more with retries off.
                    LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", System.Environment.NewLine, Exceptions.ExceptionManager.BuildMessage(ex)), LoggingManagement.LogEntryLevel.Warning);
                    DataAccessService.ClearParameters();
                    Insert(serviceLevelAgreementMatrix, false);
                    // Returns at once because the nested call already set the identifier; falling
                    // through would overwrite it with this frame's identifierAfterInsert, which is
                    // still 0.
                    return;
                }
                else
                {
                    // rethrow the Exception
                    throw;
                }
            }
            finally
            {
                // Runs on success, on rethrow and after the retry returns, so none of this
                // insert's parameters are left on DataAccessService for the next command.
                DataAccessService.ClearParameters();
            }

            // Reached only when this frame's Execute succeeded; the entity now carries the value
            // SCOPE_IDENTITY reported.
            serviceLevelAgreementMatrix.SetIdentifier(identifierAfterInsert);
        }

        /// <summary>
        /// Entry point for saving changes to an existing row; it uses the same single-retry policy
        /// as Insert.
        /// </summary>
        internal virtual void Update(Fenvolia.cSupport.Entities.ServiceLevelAgreementMatrix serviceLevelAgreementMatrix)
        {
            Update(serviceLevelAgreementMatrix, true);
        }

        private void Update(Fenvolia.cSupport.Entities.ServiceLevelAgreementMatrix serviceLevelAgreementMatrix, bool reTryOnSqlException)
        {
            // The entity and its span are checked before any dirty flag is read.
            ValidateEntity(serviceLevelAgreementMatrix, "serviceLevelAgreementMatrix");
            ValidateLoadSpan(serviceLevelAgreementMatrix.LoadSpan, "serviceLevelAgreementMatrix.LoadSpan");

            // When IsBaseDirty is false nothing is sent and no parameter is added, so returning
            // here leaves DataAccessService untouched.
            if(!serviceLevelAgreementMatrix.LoadSpan.IsBaseDirty)
            {
                return;
            }

            // Built outside the try because it touches no shared state; each dirty field appends
            // [COLUMN] = @Name followed by a comma.
            System.Text.StringBuilder executeStatement = new System.Text.StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");

            try
            {
                // IncidentId is bound directly to ID_INCIDENT; setting it to 0 writes 0.
                if (serviceLevelAgreementMatrix.LoadSpan.IncidentId.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@IncidentId",                                   DataDefinitionsBase.IncidentIdColumn,                                   serviceLevelAgreementMatrix.IncidentId);

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.IncidentId, " = @IncidentId,");
                }

                // As in Insert, a date still at DateTime.MinValue is sent as NULL, so setting
                // LowWarningExpected to DateTime.MinValue and saving empties LOW_WARNING_EXP.
                if (serviceLevelAgreementMatrix.LoadSpan.LowWarningExpected.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.LowWarningExpected == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@LowWarningExpected",                       DataDefinitionsBase.LowWarningExpectedColumn,                           System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@LowWarningExpected",                       DataDefinitionsBase.LowWarningExpectedColumn,                           serviceLevelAgreementMatrix.LowWarningExpected);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.LowWarningExpected, " = @LowWarningExpected,");
                }

                // LowWarningActual updates LOW_WARNING_ACT under the same rule.
                if (serviceLevelAgreementMatrix.LoadSpan.LowWarningActual.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.LowWarningActual == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@LowWarningActual",                         DataDefinitionsBase.LowWarningActualColumn,                             System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@LowWarningActual",                         DataDefinitionsBase.LowWarningActualColumn,                             serviceLevelAgreementMatrix.LowWarningActual);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.LowWarningActual, " = @LowWarningActual,");
                }

                // LowExpected updates LOW_EXP.
                if (serviceLevelAgreementMatrix.LoadSpan.LowExpected.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.LowExpected == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@LowExpected",                              DataDefinitionsBase.LowExpectedColumn,                                  System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@LowExpected",                              DataDefinitionsBase.LowExpectedColumn,                                  serviceLevelAgreementMatrix.LowExpected);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.LowExpected, " = @LowExpected,");
                }

                // LowActual updates LOW_ACT.
                if (serviceLevelAgreementMatrix.LoadSpan.LowActual.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.LowActual == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@LowActual",                                DataDefinitionsBase.LowActualColumn,                                    System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@LowActual",                                DataDefinitionsBase.LowActualColumn,                                    serviceLevelAgreementMatrix.LowActual);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.LowActual, " = @LowActual,");
                }

                // MediumWarningExpected updates MED_WARNING_EXP; the assignment text uses the
                // column name while the parameter keeps the property name.
                if (serviceLevelAgreementMatrix.LoadSpan.MediumWarningExpected.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.MediumWarningExpected == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@MediumWarningExpected",                    DataDefinitionsBase.MediumWarningExpectedColumn,                        System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@MediumWarningExpected",                    DataDefinitionsBase.MediumWarningExpectedColumn,                        serviceLevelAgreementMatrix.MediumWarningExpected);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.MediumWarningExpected, " = @MediumWarningExpected,");
                }

                // MediumWarningActual updates MED_WARNING_ACT.
                if (serviceLevelAgreementMatrix.LoadSpan.MediumWarningActual.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.MediumWarningActual == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@MediumWarningActual",                      DataDefinitionsBase.MediumWarningActualColumn,                          System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@MediumWarningActual",                      DataDefinitionsBase.MediumWarningActualColumn,                          serviceLevelAgreementMatrix.MediumWarningActual);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.MediumWarningActual, " = @MediumWarningActual,");
                }

                // MediumExpected updates MED_EXP.
                if (serviceLevelAgreementMatrix.LoadSpan.MediumExpected.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.MediumExpected == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@MediumExpected",                           DataDefinitionsBase.MediumExpectedColumn,                               System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@MediumExpected",                           DataDefinitionsBase.MediumExpectedColumn,                               serviceLevelAgreementMatrix.MediumExpected);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.MediumExpected, " = @MediumExpected,");
                }

                // MediumActual updates MED_ACT.
                if (serviceLevelAgreementMatrix.LoadSpan.MediumActual.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.MediumActual == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@MediumActual",                             DataDefinitionsBase.MediumActualColumn,                                 System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@MediumActual",                             DataDefinitionsBase.MediumActualColumn,                                 serviceLevelAgreementMatrix.MediumActual);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.MediumActual, " = @MediumActual,");
                }

                // HighWarningExpected updates HIGH_WARNING_EXP.
                if (serviceLevelAgreementMatrix.LoadSpan.HighWarningExpected.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.HighWarningExpected == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@HighWarningExpected",                      DataDefinitionsBase.HighWarningExpectedColumn,                          System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@HighWarningExpected",                      DataDefinitionsBase.HighWarningExpectedColumn,                          serviceLevelAgreementMatrix.HighWarningExpected);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.HighWarningExpected, " = @HighWarningExpected,");
                }

                // HighWarningActual updates HIGH_WARNING_ACT.
                if (serviceLevelAgreementMatrix.LoadSpan.HighWarningActual.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.HighWarningActual == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@HighWarningActual",                        DataDefinitionsBase.HighWarningActualColumn,                            System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@HighWarningActual",                        DataDefinitionsBase.HighWarningActualColumn,                            serviceLevelAgreementMatrix.HighWarningActual);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.HighWarningActual, " = @HighWarningActual,");
                }

                // HighExpected updates HIGH_EXP.
                if (serviceLevelAgreementMatrix.LoadSpan.HighExpected.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.HighExpected == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@HighExpected",                             DataDefinitionsBase.HighExpectedColumn,                                 System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@HighExpected",                             DataDefinitionsBase.HighExpectedColumn,                                 serviceLevelAgreementMatrix.HighExpected);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.HighExpected, " = @HighExpected,");
                }

                // HighActual updates HIGH_ACT.
                if (serviceLevelAgreementMatrix.LoadSpan.HighActual.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.HighActual == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@HighActual",                               DataDefinitionsBase.HighActualColumn,                                   System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@HighActual",                               DataDefinitionsBase.HighActualColumn,                                   serviceLevelAgreementMatrix.HighActual);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.HighActual, " = @HighActual,");
                }

                // FirstAutoRouteWarningExpected updates AR1_WARNING_EXP, the first of the sixteen
                // AR1_ to AR4_ columns.
                if (serviceLevelAgreementMatrix.LoadSpan.FirstAutoRouteWarningExpected.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.FirstAutoRouteWarningExpected == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@FirstAutoRouteWarningExpected",            DataDefinitionsBase.FirstAutoRouteWarningExpectedColumn,                System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@FirstAutoRouteWarningExpected",            DataDefinitionsBase.FirstAutoRouteWarningExpectedColumn,                serviceLevelAgreementMatrix.FirstAutoRouteWarningExpected);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FirstAutoRouteWarningExpected, " = @FirstAutoRouteWarningExpected,");
                }

                // FirstAutoRouteWarningActual updates AR1_WARNING_ACT.
                if (serviceLevelAgreementMatrix.LoadSpan.FirstAutoRouteWarningActual.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.FirstAutoRouteWarningActual == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@FirstAutoRouteWarningActual",              DataDefinitionsBase.FirstAutoRouteWarningActualColumn,                  System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@FirstAutoRouteWarningActual",              DataDefinitionsBase.FirstAutoRouteWarningActualColumn,                  serviceLevelAgreementMatrix.FirstAutoRouteWarningActual);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FirstAutoRouteWarningActual, " = @FirstAutoRouteWarningActual,");
                }

                // FirstAutoRouteExpected updates AR1_EXP.
                if (serviceLevelAgreementMatrix.LoadSpan.FirstAutoRouteExpected.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.FirstAutoRouteExpected == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@FirstAutoRouteExpected",                   DataDefinitionsBase.FirstAutoRouteExpectedColumn,                       System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@FirstAutoRouteExpected",                   DataDefinitionsBase.FirstAutoRouteExpectedColumn,                       serviceLevelAgreementMatrix.FirstAutoRouteExpected);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FirstAutoRouteExpected, " = @FirstAutoRouteExpected,");
                }

                // FirstAutoRouteActual updates AR1_ACT.
                if (serviceLevelAgreementMatrix.LoadSpan.FirstAutoRouteActual.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.FirstAutoRouteActual == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@FirstAutoRouteActual",                     DataDefinitionsBase.FirstAutoRouteActualColumn,                         System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@FirstAutoRouteActual",                     DataDefinitionsBase.FirstAutoRouteActualColumn,                         serviceLevelAgreementMatrix.FirstAutoRouteActual);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FirstAutoRouteActual, " = @FirstAutoRouteActual,");
                }

                // SecondAutoRouteWarningExpected updates AR2_WARNING_EXP.
                if (serviceLevelAgreementMatrix.LoadSpan.SecondAutoRouteWarningExpected.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.SecondAutoRouteWarningExpected == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@SecondAutoRouteWarningExpected",           DataDefinitionsBase.SecondAutoRouteWarningExpectedColumn,               System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@SecondAutoRouteWarningExpected",           DataDefinitionsBase.SecondAutoRouteWarningExpectedColumn,               serviceLevelAgreementMatrix.SecondAutoRouteWarningExpected);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.SecondAutoRouteWarningExpected, " = @SecondAutoRouteWarningExpected,");
                }

                // SecondAutoRouteWarningActual updates AR2_WARNING_ACT.
                if (serviceLevelAgreementMatrix.LoadSpan.SecondAutoRouteWarningActual.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.SecondAutoRouteWarningActual == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@SecondAutoRouteWarningActual",             DataDefinitionsBase.SecondAutoRouteWarningActualColumn,                 System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@SecondAutoRouteWarningActual",             DataDefinitionsBase.SecondAutoRouteWarningActualColumn,                 serviceLevelAgreementMatrix.SecondAutoRouteWarningActual);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.SecondAutoRouteWarningActual, " = @SecondAutoRouteWarningActual,");
                }

                // SecondAutoRouteExpected updates AR2_EXP.
                if (serviceLevelAgreementMatrix.LoadSpan.SecondAutoRouteExpected.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.SecondAutoRouteExpected == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@SecondAutoRouteExpected",                  DataDefinitionsBase.SecondAutoRouteExpectedColumn,                      System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@SecondAutoRouteExpected",                  DataDefinitionsBase.SecondAutoRouteExpectedColumn,                      serviceLevelAgreementMatrix.SecondAutoRouteExpected);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.SecondAutoRouteExpected, " = @SecondAutoRouteExpected,");
                }

                // SecondAutoRouteActual updates AR2_ACT.
                if (serviceLevelAgreementMatrix.LoadSpan.SecondAutoRouteActual.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.SecondAutoRouteActual == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@SecondAutoRouteActual",                    DataDefinitionsBase.SecondAutoRouteActualColumn,                        System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@SecondAutoRouteActual",                    DataDefinitionsBase.SecondAutoRouteActualColumn,                        serviceLevelAgreementMatrix.SecondAutoRouteActual);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.SecondAutoRouteActual, " = @SecondAutoRouteActual,");
                }

                // ThirdAutoRouteWarningExpected updates AR3_WARNING_EXP.
                if (serviceLevelAgreementMatrix.LoadSpan.ThirdAutoRouteWarningExpected.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.ThirdAutoRouteWarningExpected == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@ThirdAutoRouteWarningExpected",            DataDefinitionsBase.ThirdAutoRouteWarningExpectedColumn,                System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@ThirdAutoRouteWarningExpected",            DataDefinitionsBase.ThirdAutoRouteWarningExpectedColumn,                serviceLevelAgreementMatrix.ThirdAutoRouteWarningExpected);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ThirdAutoRouteWarningExpected, " = @ThirdAutoRouteWarningExpected,");
                }

                // ThirdAutoRouteWarningActual updates AR3_WARNING_ACT.
                if (serviceLevelAgreementMatrix.LoadSpan.ThirdAutoRouteWarningActual.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.ThirdAutoRouteWarningActual == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@ThirdAutoRouteWarningActual",              DataDefinitionsBase.ThirdAutoRouteWarningActualColumn,                  System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@ThirdAutoRouteWarningActual",              DataDefinitionsBase.ThirdAutoRouteWarningActualColumn,                  serviceLevelAgreementMatrix.ThirdAutoRouteWarningActual);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ThirdAutoRouteWarningActual, " = @ThirdAutoRouteWarningActual,");
                }

                // ThirdAutoRouteExpected updates AR3_EXP.
                if (serviceLevelAgreementMatrix.LoadSpan.ThirdAutoRouteExpected.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.ThirdAutoRouteExpected == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@ThirdAutoRouteExpected",                   DataDefinitionsBase.ThirdAutoRouteExpectedColumn,                       System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@ThirdAutoRouteExpected",                   DataDefinitionsBase.ThirdAutoRouteExpectedColumn,                       serviceLevelAgreementMatrix.ThirdAutoRouteExpected);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ThirdAutoRouteExpected, " = @ThirdAutoRouteExpected,");
                }

                // ThirdAutoRouteActual updates AR3_ACT.
                if (serviceLevelAgreementMatrix.LoadSpan.ThirdAutoRouteActual.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.ThirdAutoRouteActual == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@ThirdAutoRouteActual",                     DataDefinitionsBase.ThirdAutoRouteActualColumn,                         System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@ThirdAutoRouteActual",                     DataDefinitionsBase.ThirdAutoRouteActualColumn,                         serviceLevelAgreementMatrix.ThirdAutoRouteActual);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ThirdAutoRouteActual, " = @ThirdAutoRouteActual,");
                }

                // FourthAutoRouteWarningExpected updates AR4_WARNING_EXP.
                if (serviceLevelAgreementMatrix.LoadSpan.FourthAutoRouteWarningExpected.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.FourthAutoRouteWarningExpected == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@FourthAutoRouteWarningExpected",           DataDefinitionsBase.FourthAutoRouteWarningExpectedColumn,               System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@FourthAutoRouteWarningExpected",           DataDefinitionsBase.FourthAutoRouteWarningExpectedColumn,               serviceLevelAgreementMatrix.FourthAutoRouteWarningExpected);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FourthAutoRouteWarningExpected, " = @FourthAutoRouteWarningExpected,");
                }

                // FourthAutoRouteWarningActual updates AR4_WARNING_ACT.
                if (serviceLevelAgreementMatrix.LoadSpan.FourthAutoRouteWarningActual.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.FourthAutoRouteWarningActual == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@FourthAutoRouteWarningActual",             DataDefinitionsBase.FourthAutoRouteWarningActualColumn,                 System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@FourthAutoRouteWarningActual",             DataDefinitionsBase.FourthAutoRouteWarningActualColumn,                 serviceLevelAgreementMatrix.FourthAutoRouteWarningActual);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FourthAutoRouteWarningActual, " = @FourthAutoRouteWarningActual,");
                }

                // FourthAutoRouteExpected updates AR4_EXP.
                if (serviceLevelAgreementMatrix.LoadSpan.FourthAutoRouteExpected.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.FourthAutoRouteExpected == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@FourthAutoRouteExpected",                  DataDefinitionsBase.FourthAutoRouteExpectedColumn,                      System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@FourthAutoRouteExpected",                  DataDefinitionsBase.FourthAutoRouteExpectedColumn,                      serviceLevelAgreementMatrix.FourthAutoRouteExpected);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FourthAutoRouteExpected, " = @FourthAutoRouteExpected,");
                }

                // FourthAutoRouteActual updates AR4_ACT.
                if (serviceLevelAgreementMatrix.LoadSpan.FourthAutoRouteActual.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.FourthAutoRouteActual == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@FourthAutoRouteActual",                    DataDefinitionsBase.FourthAutoRouteActualColumn,                        System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@FourthAutoRouteActual",                    DataDefinitionsBase.FourthAutoRouteActualColumn,                        serviceLevelAgreementMatrix.FourthAutoRouteActual);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FourthAutoRouteActual, " = @FourthAutoRouteActual,");
                }

                // ClosureWarningExpected updates CLOSURE_WARNING_EXP.
                if (serviceLevelAgreementMatrix.LoadSpan.ClosureWarningExpected.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.ClosureWarningExpected == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@ClosureWarningExpected",                   DataDefinitionsBase.ClosureWarningExpectedColumn,                       System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@ClosureWarningExpected",                   DataDefinitionsBase.ClosureWarningExpectedColumn,                       serviceLevelAgreementMatrix.ClosureWarningExpected);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ClosureWarningExpected, " = @ClosureWarningExpected,");
                }

                // ClosureWarningActual updates CLOSURE_WARNING_ACT.
                if (serviceLevelAgreementMatrix.LoadSpan.ClosureWarningActual.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.ClosureWarningActual == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@ClosureWarningActual",                     DataDefinitionsBase.ClosureWarningActualColumn,                         System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@ClosureWarningActual",                     DataDefinitionsBase.ClosureWarningActualColumn,                         serviceLevelAgreementMatrix.ClosureWarningActual);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ClosureWarningActual, " = @ClosureWarningActual,");
                }

                // ClosureExpected updates CLOSURE_EXP.
                if (serviceLevelAgreementMatrix.LoadSpan.ClosureExpected.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.ClosureExpected == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@ClosureExpected",                          DataDefinitionsBase.ClosureExpectedColumn,                              System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@ClosureExpected",                          DataDefinitionsBase.ClosureExpectedColumn,                              serviceLevelAgreementMatrix.ClosureExpected);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ClosureExpected, " = @ClosureExpected,");
                }

                // ClosureActual updates CLOSURE_ACT.
                if (serviceLevelAgreementMatrix.LoadSpan.ClosureActual.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.ClosureActual == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@ClosureActual",                            DataDefinitionsBase.ClosureActualColumn,                                System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@ClosureActual",                            DataDefinitionsBase.ClosureActualColumn,                                serviceLevelAgreementMatrix.ClosureActual);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ClosureActual, " = @ClosureActual,");
                }

                // ModifiedDate updates DT_MODIFIED only when the caller changed it; saving other
                // fields leaves the stored modification date as it was.
                if (serviceLevelAgreementMatrix.LoadSpan.ModifiedDate.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.ModifiedDate == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@ModifiedDate",                             DataDefinitionsBase.ModifiedDateColumn,                                 System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@ModifiedDate",                             DataDefinitionsBase.ModifiedDateColumn,                                 serviceLevelAgreementMatrix.ModifiedDate);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ModifiedDate, " = @ModifiedDate,");
                }

                // ChangeMessage is bound with the Text type from ChangeMessageColumn and assigned
                // to CHANGE_MESSAGE.
                if (serviceLevelAgreementMatrix.LoadSpan.ChangeMessage.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@ChangeMessage",                                DataDefinitionsBase.ChangeMessageColumn,                                serviceLevelAgreementMatrix.ChangeMessage);

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ChangeMessage, " = @ChangeMessage,");
                }

                // GenerationMessage is bound with the Text type and assigned to
                // GENERATION_MESSAGE.
                if (serviceLevelAgreementMatrix.LoadSpan.GenerationMessage.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@GenerationMessage",                            DataDefinitionsBase.GenerationMessageColumn,                            serviceLevelAgreementMatrix.GenerationMessage);

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.GenerationMessage, " = @GenerationMessage,");
                }

                // NextEscalationDate updates NEXT_ESCALATION_DATE, with DateTime.MinValue sent as
                // NULL.
                if (serviceLevelAgreementMatrix.LoadSpan.NextEscalationDate.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.NextEscalationDate == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@NextEscalationDate",                       DataDefinitionsBase.NextEscalationDateColumn,                           System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@NextEscalationDate",                       DataDefinitionsBase.NextEscalationDateColumn,                           serviceLevelAgreementMatrix.NextEscalationDate);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.NextEscalationDate, " = @NextEscalationDate,");
                }

                // EscalationCount updates ESCALATION_COUNT with its int value.
                if (serviceLevelAgreementMatrix.LoadSpan.EscalationCount.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@EscalationCount",                              DataDefinitionsBase.EscalationCountColumn,                              serviceLevelAgreementMatrix.EscalationCount);

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.EscalationCount, " = @EscalationCount,");
                }

                // IsSuspended updates IS_SUSPENDED.
                if (serviceLevelAgreementMatrix.LoadSpan.IsSuspended.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@IsSuspended",                                  DataDefinitionsBase.IsSuspendedColumn,                                  serviceLevelAgreementMatrix.IsSuspended);

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.IsSuspended, " = @IsSuspended,");
                }

                // PendingDeletion updates PENDING_DELETION; setting it is what makes
                // GetCollectionCount leave the row out by default.
                if (serviceLevelAgreementMatrix.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@PendingDeletion",                              DataDefinitionsBase.PendingDeletionColumn,                              serviceLevelAgreementMatrix.PendingDeletion);

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.PendingDeletion, " = @PendingDeletion,");
                }

                // CreatedDate updates DT_CREATED when the caller has changed it.
                if (serviceLevelAgreementMatrix.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.CreatedDate == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@CreatedDate",                              DataDefinitionsBase.CreatedDateColumn,                                  System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@CreatedDate",                              DataDefinitionsBase.CreatedDateColumn,                                  serviceLevelAgreementMatrix.CreatedDate);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
                }

                // AcknowledgmentExpected updates ACKNOWLEDGMENT_EXP.
                if (serviceLevelAgreementMatrix.LoadSpan.AcknowledgmentExpected.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.AcknowledgmentExpected == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@AcknowledgmentExpected",                   DataDefinitionsBase.AcknowledgmentExpectedColumn,                       System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@AcknowledgmentExpected",                   DataDefinitionsBase.AcknowledgmentExpectedColumn,                       serviceLevelAgreementMatrix.AcknowledgmentExpected);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.AcknowledgmentExpected, " = @AcknowledgmentExpected,");
                }

                // AcknowledgmentActual updates ACKNOWLEDGMENT_ACT.
                if (serviceLevelAgreementMatrix.LoadSpan.AcknowledgmentActual.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.AcknowledgmentActual == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@AcknowledgmentActual",                     DataDefinitionsBase.AcknowledgmentActualColumn,                         System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@AcknowledgmentActual",                     DataDefinitionsBase.AcknowledgmentActualColumn,                         serviceLevelAgreementMatrix.AcknowledgmentActual);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.AcknowledgmentActual, " = @AcknowledgmentActual,");
                }

                // EscalationType is cast to int before binding, as in Insert.
                if (serviceLevelAgreementMatrix.LoadSpan.EscalationType.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@EscalationType",                               DataDefinitionsBase.EscalationTypeColumn,                               (int)serviceLevelAgreementMatrix.EscalationType);

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.EscalationType, " = @EscalationType,");
                }

                // NextEscalationEvent is cast to int and written to NEXT_ESCALATION_TYPE.
                if (serviceLevelAgreementMatrix.LoadSpan.NextEscalationEvent.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@NextEscalationEvent",                          DataDefinitionsBase.NextEscalationEventColumn,                          (int)serviceLevelAgreementMatrix.NextEscalationEvent);

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.NextEscalationEvent, " = @NextEscalationEvent,");
                }

                // A dirty EffectiveSla updates SLA_ID: an SLA marked IsNew is written as NULL,
                // otherwise its Identifier is written.
                if (serviceLevelAgreementMatrix.LoadSpan.EffectiveSla.State == LoadSpanState.Dirty)
                {
                    if(serviceLevelAgreementMatrix.EffectiveSla.IsNew)
                    {
                        DataAccessService.AddParameter("@EffectiveSlaIdentifier",                   DataDefinitionsBase.EffectiveSlaIdentifierColumn,                       System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@EffectiveSlaIdentifier",                   DataDefinitionsBase.EffectiveSlaIdentifierColumn,                       serviceLevelAgreementMatrix.EffectiveSla.Identifier);
                    }

                    executeStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.EffectiveSlaIdentifier, " = @EffectiveSlaIdentifier,");
                }

                // Remove the trailing comma.
                executeStatement.Remove(executeStatement.Length - 1, 1);

                // The WHERE names the bare ID column and @identifier, so only the row carrying the
                // entity's own Identifier is changed.
                executeStatement.Append(" WHERE " + DataDefinitionsBase.Identifier + " = @identifier");

                // @identifier is added after every SET parameter; no SET assignment uses that
                // name, so the two never collide.
                DataAccessService.AddParameter("@identifier",                                       DataDefinitionsBase.IdentifierColumn,                                   serviceLevelAgreementMatrix.Identifier);

                // The row count is not read, so an Identifier that matches no row completes
                // without an error.
                DataAccessService.Execute(System.Data.CommandType.Text, executeStatement.ToString());

            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // If we got a SQL Deadlock or a connection error, try the Instance one more time
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    // Same 1205 handling as Insert: log a warning, clear the failed attempt's
                    // parameters and run once more with retries off. No return is needed because
                    // nothing follows the try statement.
                    LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", System.Environment.NewLine, Exceptions.ExceptionManager.BuildMessage(ex)), LoggingManagement.LogEntryLevel.Warning);
                    DataAccessService.ClearParameters();
                    Update(serviceLevelAgreementMatrix, false);
                }
                else
                {
                    // rethrow the Exception
                    throw;
                }
            }
            finally
            {
                // Clears parameters whether the update succeeded, failed or was retried.
                DataAccessService.ClearParameters();
            }
        }

        protected Fenvolia.cSupport.Entities.ServiceLevelAgreementMatrix Load(Fenvolia.cSupport.Entities.Generated.ServiceLevelAgreementMatrixBase serviceLevelAgreementMatrix)
        {
            // Checked before the entity's Identifier is read for the parameter below.
            ValidateEntity(serviceLevelAgreementMatrix, "serviceLevelAgreementMatrix");

            // Setup a basic where condition of the identifier
            EntityQuery entityQuery = new EntityQuery();
            // Qualifying with the table name gives SLA_MATRIX.ID = @identifier, keeping ID
            // unambiguous against any table joined into the SELECT.
            entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            try
            {
                // Added inside the try so the finally removes it even when the nested Load throws
                // EntryNotFoundException or a SQL error.
                DataAccessService.AddParameter("@identifier",                                           DataDefinitionsBase.IdentifierColumn,                                   serviceLevelAgreementMatrix.Identifier);
                // Returns the instance that was passed in, now filled.
                return Load(serviceLevelAgreementMatrix, entityQuery);
            }
            finally
            {
                // The read-side retry does not clear parameters, which is why @identifier is still
                // bound when a deadlocked SELECT runs a second time; it is cleared only here.
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Loads into an existing entity with any query, allowing one deadlock retry.
        /// </summary>
        protected Fenvolia.cSupport.Entities.ServiceLevelAgreementMatrix Load(Fenvolia.cSupport.Entities.Generated.ServiceLevelAgreementMatrixBase serviceLevelAgreementMatrix, EntityQuery entityQuery)
        {
            return Load(serviceLevelAgreementMatrix, entityQuery, true);
        }

        /// <summary>
        /// Runs the SELECT for the entity's span and the query, fills the entity from the first row
        /// and ignores any later rows; finding no row is an error rather than a null result.
        /// </summary>
        private Fenvolia.cSupport.Entities.ServiceLevelAgreementMatrix Load(Fenvolia.cSupport.Entities.Generated.ServiceLevelAgreementMatrixBase serviceLevelAgreementMatrix, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateEntity(serviceLevelAgreementMatrix, "serviceLevelAgreementMatrix");

            // Declared outside the try so both the catch and the finally can close it.
            System.Data.IDataReader reader = null;

            try
            {
                // Any parameters the caller placed on DataAccessService, such as @identifier from
                // the identifier overload, must already be there when this runs.
                reader = GetReader(serviceLevelAgreementMatrix.LoadSpan, entityQuery);

                // A null reader is treated the same as an empty result; only the first row is
                // consumed.
                if (reader != null && reader.Read())
                {
                    // The cast needs the runtime object to be a ServiceLevelAgreementMatrix or a
                    // subtype; any other ServiceLevelAgreementMatrixBase object would raise
                    // InvalidCastException here.
                    return LoadFromReader((Fenvolia.cSupport.Entities.ServiceLevelAgreementMatrix)serviceLevelAgreementMatrix, reader);
                }
                else
                {
                    // If a specific set of values could not be found assume identifier.
                    Fenvolia.Exceptions.EntryNotFoundException ex = new Fenvolia.Exceptions.EntryNotFoundException("No entry was found for the supplied Identifier.");
                    // The exception records the Identifier held by the entity, even when a custom
                    // query rather than the identifier caused the miss.
                    ex.AdditionalInformation.Add("Identifier", serviceLevelAgreementMatrix.Identifier.ToString());
                    throw ex;
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // If we got a SQL Deadlock or a connection error, try the Instance one more time
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    // The failed reader is closed before the retry opens a new one, so the retry
                    // does not run while that reader is still open.
                    LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, Exceptions.ExceptionManager.BuildMessage(ex)), LoggingManagement.LogEntryLevel.Warning);
                    if (reader != null)
                        reader.Close();
                    // The retry's result is returned directly; retries are off, so a second
                    // deadlock reaches the caller.
                    return Load(serviceLevelAgreementMatrix, entityQuery, false);
                }
                else
                {
                    // rethrow the Exception
                    throw;
                }
            }
            finally
            {
                // Closes the reader on every exit, the EntryNotFoundException path included.
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Loads one entity matching a query, returning null when nothing matches.
        /// </summary>
        protected Fenvolia.cSupport.Entities.ServiceLevelAgreementMatrix Load(Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementMatrixLoadSpan loadSpan, EntityQuery entityQuery)
        {
            return Load(loadSpan, entityQuery, true);
        }

        /// <summary>
        /// Unlike the overload that takes an entity, nothing is supplied to fill: the entity is
        /// created from the first row, its identifier read from the ID column.
        /// </summary>
        private Fenvolia.cSupport.Entities.ServiceLevelAgreementMatrix Load(Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementMatrixLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            System.Data.IDataReader reader = null;

            try
            {
                reader = GetReader(loadSpan, entityQuery);

                if (reader != null && reader.Read())
                {
                    // The identifier is read with 0 as the fallback, the new entity is given the
                    // supplied span, and LoadFromReader fills the other columns. Rows after the
                    // first are ignored.
                    return LoadFromReader(new Fenvolia.cSupport.Entities.ServiceLevelAgreementMatrix(Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
                }
                else
                {
                    // No matching row yields null rather than an exception, so callers must test
                    // the result.
                    return null;
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // If we got a SQL Deadlock or a connection error, try the Instance one more time
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, Exceptions.ExceptionManager.BuildMessage(ex)), LoggingManagement.LogEntryLevel.Warning);
                    if (reader != null)
                        reader.Close();
                    // One retry with retries disabled, after the failed reader has been closed.
                    return Load(loadSpan, entityQuery, false);
                }
                else
                {
                    // rethrow the Exception
                    throw;
                }
            }
            finally
            {
                // Closes the reader on every exit from the method.
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Chooses the command timeout: the query's SqlTimeout when a query is given, otherwise 30,
        /// the same value GetReader passes by default.
        /// </summary>
        protected virtual Fenvolia.cSupport.Entities.Collections.ServiceLevelAgreementMatrixCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementMatrixLoadSpan loadSpan, EntityQuery entityQuery)
        {
            if(entityQuery != null)
            {
                return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
            }
            else
            {
                return LoadCollection(loadSpan, entityQuery, 30);
            }
        }

        /// <summary>
        /// Forwards with retries enabled.
        /// </summary>
        protected virtual Fenvolia.cSupport.Entities.Collections.ServiceLevelAgreementMatrixCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementMatrixLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Runs one SELECT and turns every row into a new entity. No rows, or a null reader,
        /// produce an empty collection rather than null.
        /// </summary>
        private Fenvolia.cSupport.Entities.Collections.ServiceLevelAgreementMatrixCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementMatrixLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            System.Data.IDataReader reader = null;
            // Created before the try so the empty collection can be returned when the reader
            // yields nothing.
            Fenvolia.cSupport.Entities.Collections.ServiceLevelAgreementMatrixCollection serviceLevelAgreementMatrixCollection = new Fenvolia.cSupport.Entities.Collections.ServiceLevelAgreementMatrixCollection();

            try
            {
                // The timeout chosen by the public overloads is passed through to the command.
                reader = GetReader(loadSpan, entityQuery, commandTimeout);

                if (reader != null && reader.Read())
                {
                    // Set the isLoading to true to avoid the triggering of events while building the collection.
                    serviceLevelAgreementMatrixCollection.IsLoading = true;
                    // Declared outside the loop; each pass assigns a fresh entity, so no row's
                    // values carry over to the next.
                    Fenvolia.cSupport.Entities.ServiceLevelAgreementMatrix serviceLevelAgreementMatrix = null;
                    // do/while because the Read in the if has already moved to the first row; a
                    // plain while would skip it.
                    do
                    {
                        // Each entity gets its identifier from ID and is constructed with the same
                        // loadSpan argument, so every entity in the collection is read through the
                        // same span.
                        serviceLevelAgreementMatrix = new Fenvolia.cSupport.Entities.ServiceLevelAgreementMatrix(Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
                        // LoadFromReader returns the entity it filled, and that entity is what
                        // gets added.
                        serviceLevelAgreementMatrixCollection.Add(LoadFromReader(serviceLevelAgreementMatrix, reader));
                    }
                    while (reader.Read());
                    // Reset once the last row has been added; it stays untouched when the result
                    // is empty.
                    serviceLevelAgreementMatrixCollection.IsLoading = false;
                }
                // Returned on both the filled and the empty path.
                return serviceLevelAgreementMatrixCollection;
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // If we got a SQL Deadlock or a connection error, try the Instance one more time
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, Exceptions.ExceptionManager.BuildMessage(ex)), LoggingManagement.LogEntryLevel.Warning);
                    if (reader != null)
                        reader.Close();
                    // Retries with the same timeout and retries disabled, after the failed reader
                    // has been closed.
                    return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
                }
                else
                {
                    // rethrow the Exception
                    throw;
                }
            }
            finally
            {
                // Closes the reader on every exit.
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Counts rows that match a query, leaving out rows flagged for deletion unless
        /// includePendingDeletion is true; the timeout is chosen as in LoadCollection.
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
        /// Forwards with retries enabled.
        /// </summary>
        internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout)
        {
            return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, true);
        }

        /// <summary>
        /// Builds SELECT COUNT(SLA_MATRIX.ID) FROM SLA_MATRIX, adds the pending-deletion filter and
        /// the query's joins and where clause, and runs it as a scalar. No parameters are added, so
        /// nothing needs clearing afterwards.
        /// </summary>
        private int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout, bool reTryOnSqlException)
        {
            System.Text.StringBuilder executeStatement = new System.Text.StringBuilder();

            // {0} is used twice, qualifying the counted column and naming the table.
            executeStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            // When deletion-flagged rows are excluded, the filter goes into the query's
            // CustomWhereCondition if a query exists, so it is combined with the rest of that
            // where clause; only without a query is a WHERE written here directly.
            if (!includePendingDeletion)
            {
                if (entityQuery != null)
                {
                    // Appends to the caller's EntityQuery object itself, so the change remains on
                    // that object after the call. With CustomWhereCondition
                    // SLA_MATRIX.IS_SUSPENDED = 0 the result is SLA_MATRIX.IS_SUSPENDED = 0 AND
                    // SLA_MATRIX.PENDING_DELETION != 1 ; with an empty one it is a single space
                    // followed by the comparison.
                    entityQuery.CustomWhereCondition += string.Format("{0}{1}.{2} != 1 ", string.IsNullOrEmpty(entityQuery.CustomWhereCondition) ? " " : " AND ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
                }
                else
                {
                    // Without a query no joins or where clause follow, so the WHERE can go
                    // straight onto the statement.
                    executeStatement.AppendFormat(" WHERE {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
                }
            }

            if (entityQuery != null)
            {
                // Joins are appended before the where clause so that conditions can refer to
                // joined aliases, such as those created by AddJoinsForPropertyName.
                executeStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
                executeStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            try
            {
                // ExecuteScalar's object result is unboxed to int; COUNT returns int in SQL
                // Server, so the types agree.
                return (int)DataAccessService.ExecuteScalar(System.Data.CommandType.Text, executeStatement.ToString(), commandTimeout);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // If we got a SQL Deadlock or a connection error, try the Instance one more time
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    // No parameters or readers are involved here, so the retry needs no cleanup
                    // before it runs.
                    LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, Exceptions.ExceptionManager.BuildMessage(ex)), LoggingManagement.LogEntryLevel.Warning);
                    // Retries with the same query object and retries disabled.
                    return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, false);
                }
                else
                {
                    // rethrow the Exception
                    throw;
                }
            }
        }

        /// <summary>
        /// Uses 30 as the timeout and does not look at any SqlTimeout on the query; the
        /// single-entity Load methods read through this overload.
        /// </summary>
        protected System.Data.IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementMatrixLoadSpan loadSpan, EntityQuery entityQuery)
        {
            return GetReader(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// Builds the SELECT from span and query, executes it and hands back the open reader. The
        /// caller owns that reader and must close it, as every Load method here does in a finally
        /// block.
        /// </summary>
        protected System.Data.IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementMatrixLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            System.Data.IDataReader serviceLevelAgreementMatrixReader = null;
            // The select text depends only on the span and the query; parameter values are
            // supplied separately through DataAccessService.
            string executeStatement = GetSelectStatement(loadSpan, entityQuery);

            DataAccessService.Execute(System.Data.CommandType.Text, executeStatement, out serviceLevelAgreementMatrixReader, commandTimeout);

            return serviceLevelAgreementMatrixReader;
        }

        /// <summary>
        /// Copies reader columns into the entity for each span field marked Load and not Dirty,
        /// then returns that same entity. It uses the exact test GetColumnsToSelect uses, so each
        /// column read here was listed in the SELECT; changing one test without the other would
        /// make this method ask the reader for a column it does not contain.
        /// </summary>
        protected Fenvolia.cSupport.Entities.ServiceLevelAgreementMatrix LoadFromReader(Fenvolia.cSupport.Entities.ServiceLevelAgreementMatrix serviceLevelAgreementMatrix, System.Data.IDataReader reader)
        {
            ValidateEntity(serviceLevelAgreementMatrix, "serviceLevelAgreementMatrix");
            // When LoadProperties is false nothing is assigned and the entity comes back
            // unchanged.
            if(serviceLevelAgreementMatrix.LoadSpan.LoadProperties)
            {
                // Loading status is raised before the assignments and lowered at the end of this
                // block.
                serviceLevelAgreementMatrix.SetLoadingStatus(true);
            
                // Dirty fields are skipped so a reload never overwrites an edit that has not been
                // saved; IncidentId falls back to 0.
                if(serviceLevelAgreementMatrix.LoadSpan.IncidentId.Load && serviceLevelAgreementMatrix.LoadSpan.IncidentId.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.IncidentId = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IncidentId, 0);
                }
                // Dates pass DateTime.MinValue as the fallback to GetValueFromReader, the same
                // value Insert and Update write as NULL.
                if(serviceLevelAgreementMatrix.LoadSpan.LowWarningExpected.Load && serviceLevelAgreementMatrix.LoadSpan.LowWarningExpected.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.LowWarningExpected = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.LowWarningExpected, DateTime.MinValue);
                }
                // LowWarningActual reads LOW_WARNING_ACT.
                if(serviceLevelAgreementMatrix.LoadSpan.LowWarningActual.Load && serviceLevelAgreementMatrix.LoadSpan.LowWarningActual.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.LowWarningActual = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.LowWarningActual, DateTime.MinValue);
                }
                // LowExpected reads LOW_EXP.
                if(serviceLevelAgreementMatrix.LoadSpan.LowExpected.Load && serviceLevelAgreementMatrix.LoadSpan.LowExpected.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.LowExpected = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.LowExpected, DateTime.MinValue);
                }
                // LowActual reads LOW_ACT.
                if(serviceLevelAgreementMatrix.LoadSpan.LowActual.Load && serviceLevelAgreementMatrix.LoadSpan.LowActual.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.LowActual = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.LowActual, DateTime.MinValue);
                }
                // MediumWarningExpected reads MED_WARNING_EXP.
                if(serviceLevelAgreementMatrix.LoadSpan.MediumWarningExpected.Load && serviceLevelAgreementMatrix.LoadSpan.MediumWarningExpected.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.MediumWarningExpected = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.MediumWarningExpected, DateTime.MinValue);
                }
                // MediumWarningActual reads MED_WARNING_ACT.
                if(serviceLevelAgreementMatrix.LoadSpan.MediumWarningActual.Load && serviceLevelAgreementMatrix.LoadSpan.MediumWarningActual.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.MediumWarningActual = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.MediumWarningActual, DateTime.MinValue);
                }
                // MediumExpected reads MED_EXP.
                if(serviceLevelAgreementMatrix.LoadSpan.MediumExpected.Load && serviceLevelAgreementMatrix.LoadSpan.MediumExpected.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.MediumExpected = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.MediumExpected, DateTime.MinValue);
                }
                // MediumActual reads MED_ACT.
                if(serviceLevelAgreementMatrix.LoadSpan.MediumActual.Load && serviceLevelAgreementMatrix.LoadSpan.MediumActual.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.MediumActual = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.MediumActual, DateTime.MinValue);
                }
                // HighWarningExpected reads HIGH_WARNING_EXP.
                if(serviceLevelAgreementMatrix.LoadSpan.HighWarningExpected.Load && serviceLevelAgreementMatrix.LoadSpan.HighWarningExpected.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.HighWarningExpected = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.HighWarningExpected, DateTime.MinValue);
                }
                // HighWarningActual reads HIGH_WARNING_ACT.
                if(serviceLevelAgreementMatrix.LoadSpan.HighWarningActual.Load && serviceLevelAgreementMatrix.LoadSpan.HighWarningActual.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.HighWarningActual = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.HighWarningActual, DateTime.MinValue);
                }
                // HighExpected reads HIGH_EXP.
                if(serviceLevelAgreementMatrix.LoadSpan.HighExpected.Load && serviceLevelAgreementMatrix.LoadSpan.HighExpected.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.HighExpected = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.HighExpected, DateTime.MinValue);
                }
                // HighActual reads HIGH_ACT.
                if(serviceLevelAgreementMatrix.LoadSpan.HighActual.Load && serviceLevelAgreementMatrix.LoadSpan.HighActual.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.HighActual = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.HighActual, DateTime.MinValue);
                }
                // The sixteen AutoRoute dates start here, read from AR1_ through AR4_ columns with
                // the same DateTime.MinValue fallback.
                if(serviceLevelAgreementMatrix.LoadSpan.FirstAutoRouteWarningExpected.Load && serviceLevelAgreementMatrix.LoadSpan.FirstAutoRouteWarningExpected.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.FirstAutoRouteWarningExpected = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FirstAutoRouteWarningExpected, DateTime.MinValue);
                }
                if(serviceLevelAgreementMatrix.LoadSpan.FirstAutoRouteWarningActual.Load && serviceLevelAgreementMatrix.LoadSpan.FirstAutoRouteWarningActual.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.FirstAutoRouteWarningActual = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FirstAutoRouteWarningActual, DateTime.MinValue);
                }
                if(serviceLevelAgreementMatrix.LoadSpan.FirstAutoRouteExpected.Load && serviceLevelAgreementMatrix.LoadSpan.FirstAutoRouteExpected.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.FirstAutoRouteExpected = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FirstAutoRouteExpected, DateTime.MinValue);
                }
                if(serviceLevelAgreementMatrix.LoadSpan.FirstAutoRouteActual.Load && serviceLevelAgreementMatrix.LoadSpan.FirstAutoRouteActual.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.FirstAutoRouteActual = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FirstAutoRouteActual, DateTime.MinValue);
                }
                // The Second AutoRoute group reads the AR2_ columns.
                if(serviceLevelAgreementMatrix.LoadSpan.SecondAutoRouteWarningExpected.Load && serviceLevelAgreementMatrix.LoadSpan.SecondAutoRouteWarningExpected.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.SecondAutoRouteWarningExpected = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SecondAutoRouteWarningExpected, DateTime.MinValue);
                }
                if(serviceLevelAgreementMatrix.LoadSpan.SecondAutoRouteWarningActual.Load && serviceLevelAgreementMatrix.LoadSpan.SecondAutoRouteWarningActual.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.SecondAutoRouteWarningActual = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SecondAutoRouteWarningActual, DateTime.MinValue);
                }
                if(serviceLevelAgreementMatrix.LoadSpan.SecondAutoRouteExpected.Load && serviceLevelAgreementMatrix.LoadSpan.SecondAutoRouteExpected.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.SecondAutoRouteExpected = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SecondAutoRouteExpected, DateTime.MinValue);
                }
                if(serviceLevelAgreementMatrix.LoadSpan.SecondAutoRouteActual.Load && serviceLevelAgreementMatrix.LoadSpan.SecondAutoRouteActual.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.SecondAutoRouteActual = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SecondAutoRouteActual, DateTime.MinValue);
                }
                // The Third AutoRoute group reads the AR3_ columns.
                if(serviceLevelAgreementMatrix.LoadSpan.ThirdAutoRouteWarningExpected.Load && serviceLevelAgreementMatrix.LoadSpan.ThirdAutoRouteWarningExpected.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.ThirdAutoRouteWarningExpected = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ThirdAutoRouteWarningExpected, DateTime.MinValue);
                }
                if(serviceLevelAgreementMatrix.LoadSpan.ThirdAutoRouteWarningActual.Load && serviceLevelAgreementMatrix.LoadSpan.ThirdAutoRouteWarningActual.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.ThirdAutoRouteWarningActual = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ThirdAutoRouteWarningActual, DateTime.MinValue);
                }
                if(serviceLevelAgreementMatrix.LoadSpan.ThirdAutoRouteExpected.Load && serviceLevelAgreementMatrix.LoadSpan.ThirdAutoRouteExpected.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.ThirdAutoRouteExpected = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ThirdAutoRouteExpected, DateTime.MinValue);
                }
                if(serviceLevelAgreementMatrix.LoadSpan.ThirdAutoRouteActual.Load && serviceLevelAgreementMatrix.LoadSpan.ThirdAutoRouteActual.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.ThirdAutoRouteActual = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ThirdAutoRouteActual, DateTime.MinValue);
                }
                // The Fourth AutoRoute group reads the AR4_ columns.
                if(serviceLevelAgreementMatrix.LoadSpan.FourthAutoRouteWarningExpected.Load && serviceLevelAgreementMatrix.LoadSpan.FourthAutoRouteWarningExpected.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.FourthAutoRouteWarningExpected = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FourthAutoRouteWarningExpected, DateTime.MinValue);
                }
                if(serviceLevelAgreementMatrix.LoadSpan.FourthAutoRouteWarningActual.Load && serviceLevelAgreementMatrix.LoadSpan.FourthAutoRouteWarningActual.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.FourthAutoRouteWarningActual = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FourthAutoRouteWarningActual, DateTime.MinValue);
                }
                if(serviceLevelAgreementMatrix.LoadSpan.FourthAutoRouteExpected.Load && serviceLevelAgreementMatrix.LoadSpan.FourthAutoRouteExpected.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.FourthAutoRouteExpected = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FourthAutoRouteExpected, DateTime.MinValue);
                }
                if(serviceLevelAgreementMatrix.LoadSpan.FourthAutoRouteActual.Load && serviceLevelAgreementMatrix.LoadSpan.FourthAutoRouteActual.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.FourthAutoRouteActual = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FourthAutoRouteActual, DateTime.MinValue);
                }
                // The four Closure dates read the CLOSURE_ columns.
                if(serviceLevelAgreementMatrix.LoadSpan.ClosureWarningExpected.Load && serviceLevelAgreementMatrix.LoadSpan.ClosureWarningExpected.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.ClosureWarningExpected = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ClosureWarningExpected, DateTime.MinValue);
                }
                if(serviceLevelAgreementMatrix.LoadSpan.ClosureWarningActual.Load && serviceLevelAgreementMatrix.LoadSpan.ClosureWarningActual.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.ClosureWarningActual = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ClosureWarningActual, DateTime.MinValue);
                }
                if(serviceLevelAgreementMatrix.LoadSpan.ClosureExpected.Load && serviceLevelAgreementMatrix.LoadSpan.ClosureExpected.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.ClosureExpected = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ClosureExpected, DateTime.MinValue);
                }
                if(serviceLevelAgreementMatrix.LoadSpan.ClosureActual.Load && serviceLevelAgreementMatrix.LoadSpan.ClosureActual.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.ClosureActual = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ClosureActual, DateTime.MinValue);
                }
                // ModifiedDate reads DT_MODIFIED.
                if(serviceLevelAgreementMatrix.LoadSpan.ModifiedDate.Load && serviceLevelAgreementMatrix.LoadSpan.ModifiedDate.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.ModifiedDate = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ModifiedDate, DateTime.MinValue);
                }
                // String columns fall back to string.Empty rather than null, so a loaded entity's
                // ChangeMessage is not null.
                if(serviceLevelAgreementMatrix.LoadSpan.ChangeMessage.Load && serviceLevelAgreementMatrix.LoadSpan.ChangeMessage.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.ChangeMessage = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ChangeMessage, string.Empty);
                }
                // GenerationMessage also falls back to string.Empty.
                if(serviceLevelAgreementMatrix.LoadSpan.GenerationMessage.Load && serviceLevelAgreementMatrix.LoadSpan.GenerationMessage.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.GenerationMessage = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.GenerationMessage, string.Empty);
                }
                // NextEscalationDate reads NEXT_ESCALATION_DATE with the DateTime.MinValue
                // fallback.
                if(serviceLevelAgreementMatrix.LoadSpan.NextEscalationDate.Load && serviceLevelAgreementMatrix.LoadSpan.NextEscalationDate.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.NextEscalationDate = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.NextEscalationDate, DateTime.MinValue);
                }
                // EscalationCount falls back to 0.
                if(serviceLevelAgreementMatrix.LoadSpan.EscalationCount.Load && serviceLevelAgreementMatrix.LoadSpan.EscalationCount.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.EscalationCount = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.EscalationCount, 0);
                }
                // Both flags fall back to false.
                if(serviceLevelAgreementMatrix.LoadSpan.IsSuspended.Load && serviceLevelAgreementMatrix.LoadSpan.IsSuspended.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.IsSuspended = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IsSuspended, false);
                }
                if(serviceLevelAgreementMatrix.LoadSpan.PendingDeletion.Load && serviceLevelAgreementMatrix.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.PendingDeletion = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PendingDeletion, false);
                }
                // CreatedDate reads DT_CREATED.
                if(serviceLevelAgreementMatrix.LoadSpan.CreatedDate.Load && serviceLevelAgreementMatrix.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.CreatedDate = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CreatedDate, DateTime.MinValue);
                }
                // Acknowledgment dates read the ACKNOWLEDGMENT_ columns.
                if(serviceLevelAgreementMatrix.LoadSpan.AcknowledgmentExpected.Load && serviceLevelAgreementMatrix.LoadSpan.AcknowledgmentExpected.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.AcknowledgmentExpected = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AcknowledgmentExpected, DateTime.MinValue);
                }
                if(serviceLevelAgreementMatrix.LoadSpan.AcknowledgmentActual.Load && serviceLevelAgreementMatrix.LoadSpan.AcknowledgmentActual.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrix.AcknowledgmentActual = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AcknowledgmentActual, DateTime.MinValue);
                }
                if(serviceLevelAgreementMatrix.LoadSpan.EscalationType.Load && serviceLevelAgreementMatrix.LoadSpan.EscalationType.State != LoadSpanState.Dirty)
                {
                    // The enum is rebuilt from the stored int. The fallback -1 is cast as well,
                    // and C# allows any int in an enum, so the property can hold -1 whether or not
                    // EscalationTypes names that value.
                    serviceLevelAgreementMatrix.EscalationType = (Fenvolia.cSupport.Entities.EscalationTypes)Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.EscalationType, -1);
                }
                if(serviceLevelAgreementMatrix.LoadSpan.NextEscalationEvent.Load && serviceLevelAgreementMatrix.LoadSpan.NextEscalationEvent.State != LoadSpanState.Dirty)
                {
                    // NextEscalationEvent is read from NEXT_ESCALATION_TYPE and cast from int,
                    // falling back to 0.
                    serviceLevelAgreementMatrix.NextEscalationEvent = (Fenvolia.cSupport.Entities.EscalationEvents)Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.NextEscalationEvent, 0);
                }

                // Load the EffectiveSla.
                int effectiveSlaIdentifier = 0;
                // EffectiveSla is loaded only as its foreign key; the related SLA's own fields are
                // not read here.
                if(serviceLevelAgreementMatrix.LoadSpan.EffectiveSla.Load && serviceLevelAgreementMatrix.LoadSpan.EffectiveSla.State != LoadSpanState.Dirty)
                {
                    // Reads SLA_ID with 0 as the fallback.
                    effectiveSlaIdentifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.EffectiveSlaIdentifier, 0);
                    // A positive value links to that SLA; 0 or a negative value leaves the matrix
                    // holding an empty ServiceLevelAgreement.
                    if (effectiveSlaIdentifier > 0)
                    {
                        // If the current EffectiveSla already has this identifier the object is
                        // kept along with whatever it has loaded: a stored 7 with a current 7
                        // keeps it, while a stored 7 with a current 3 replaces it with new
                        // ServiceLevelAgreement(7).
                        if (effectiveSlaIdentifier != serviceLevelAgreementMatrix.EffectiveSla.Identifier)
                        {
                            serviceLevelAgreementMatrix.EffectiveSla = new Fenvolia.cSupport.Entities.ServiceLevelAgreement(effectiveSlaIdentifier);
                        }
                    }
                    else
                    {
                        // Replaces any previous link with a ServiceLevelAgreement built by its
                        // parameterless constructor.
                        serviceLevelAgreementMatrix.EffectiveSla = new Fenvolia.cSupport.Entities.ServiceLevelAgreement();
                    }
                }
                // Lowered at the end of the block.
                serviceLevelAgreementMatrix.SetLoadingStatus(false);
            }
            return serviceLevelAgreementMatrix;
        }

        /// <summary>
        /// Assembles the SELECT text from the span's columns and the optional query's joins, where
        /// clause, sort and paging. Without paging it reads SELECT columns FROM SLA_MATRIX, then
        /// joins, then the where clause, then ORDER BY when a sort expression is set.
        /// </summary>
        protected string GetSelectStatement(Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementMatrixLoadSpan loadSpan, EntityQuery entityQuery)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            System.Text.StringBuilder selectStatement = new System.Text.StringBuilder("SELECT ");

            // Kept in a variable because paging reuses the same list for the outer SELECT.
            string columnsToSelect = GetColumnsToSelect(loadSpan);
            selectStatement.Append(columnsToSelect);

            // Paging adds a ROW_NUMBER column, computed over the sorted rows, that the outer query
            // filters on.
            if(entityQuery != null && entityQuery.EnablePaging)
            {
                selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
                // ROW_NUMBER needs an ORDER BY, so without a sort expression the rows are numbered
                // by SLA_MATRIX.ID.
                if (string.IsNullOrEmpty(entityQuery.SortExpression))
                    selectStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
                else
                    selectStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
                // The computed column is named RowNum, the name the outer WHERE and ORDER BY refer
                // to.
                selectStatement.Append(") as RowNum");
            }

            // The trailing space separates the table name from the joins and where clause that may
            // follow.
            selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

            if(entityQuery != null)
            {
                // Joins and the resolved where clause come from the query, with property names
                // mapped by DataDefinitionsBase.
                selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
                selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            // Only unpaged queries get ORDER BY here; paged results are ordered by RowNum in the
            // outer query.
            if(entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
            {
                selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
            }

            if (entityQuery != null && entityQuery.EnablePaging)
            {
                // Wraps the whole statement as a derived table: SELECT columns FROM ( inner select
                // ).
                selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
                // StartRowIndex is zero-based and BETWEEN is inclusive, so StartRowIndex 20 with
                // MaximumRows 10 gives RowNum BETWEEN 21 AND 30, the 21st through 30th rows. The
                // derived table is aliased SLA_MATRIX, so the outer column list, still qualified
                // with SLA_MATRIX., resolves against it.
                selectStatement.AppendFormat((") as {0}" +
                    " WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum"), DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }

            return selectStatement.ToString();
        }

        /// <summary>
        /// Starts with SLA_MATRIX.ID in every case, which supplies the entity identifier and lets
        /// every later column begin with a comma. With only IncidentId and EffectiveSla to load the
        /// result is SLA_MATRIX.ID, SLA_MATRIX.[ID_INCIDENT], SLA_MATRIX.[SLA_ID].
        /// </summary>
        protected string GetColumnsToSelect(Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementMatrixLoadSpan loadSpan)
        {
            System.Text.StringBuilder columnsStatement = new System.Text.StringBuilder();

            columnsStatement.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
            // A dirty field is left out even when marked Load, matching the skip in
            // LoadFromReader, so unsaved values are neither fetched nor overwritten.
            if (loadSpan.IncidentId.Load && loadSpan.IncidentId.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IncidentId);
            }
            // Each column is qualified with the table name and bracketed, so it remains
            // unambiguous when the query adds joins.
            if (loadSpan.LowWarningExpected.Load && loadSpan.LowWarningExpected.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LowWarningExpected);
            }
            if (loadSpan.LowWarningActual.Load && loadSpan.LowWarningActual.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LowWarningActual);
            }
            if (loadSpan.LowExpected.Load && loadSpan.LowExpected.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LowExpected);
            }
            if (loadSpan.LowActual.Load && loadSpan.LowActual.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LowActual);
            }
            if (loadSpan.MediumWarningExpected.Load && loadSpan.MediumWarningExpected.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MediumWarningExpected);
            }
            if (loadSpan.MediumWarningActual.Load && loadSpan.MediumWarningActual.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MediumWarningActual);
            }
            if (loadSpan.MediumExpected.Load && loadSpan.MediumExpected.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MediumExpected);
            }
            if (loadSpan.MediumActual.Load && loadSpan.MediumActual.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MediumActual);
            }
            if (loadSpan.HighWarningExpected.Load && loadSpan.HighWarningExpected.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.HighWarningExpected);
            }
            if (loadSpan.HighWarningActual.Load && loadSpan.HighWarningActual.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.HighWarningActual);
            }
            if (loadSpan.HighExpected.Load && loadSpan.HighExpected.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.HighExpected);
            }
            if (loadSpan.HighActual.Load && loadSpan.HighActual.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.HighActual);
            }
            if (loadSpan.FirstAutoRouteWarningExpected.Load && loadSpan.FirstAutoRouteWarningExpected.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FirstAutoRouteWarningExpected);
            }
            if (loadSpan.FirstAutoRouteWarningActual.Load && loadSpan.FirstAutoRouteWarningActual.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FirstAutoRouteWarningActual);
            }
            if (loadSpan.FirstAutoRouteExpected.Load && loadSpan.FirstAutoRouteExpected.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FirstAutoRouteExpected);
            }
            if (loadSpan.FirstAutoRouteActual.Load && loadSpan.FirstAutoRouteActual.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FirstAutoRouteActual);
            }
            if (loadSpan.SecondAutoRouteWarningExpected.Load && loadSpan.SecondAutoRouteWarningExpected.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SecondAutoRouteWarningExpected);
            }
            if (loadSpan.SecondAutoRouteWarningActual.Load && loadSpan.SecondAutoRouteWarningActual.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SecondAutoRouteWarningActual);
            }
            if (loadSpan.SecondAutoRouteExpected.Load && loadSpan.SecondAutoRouteExpected.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SecondAutoRouteExpected);
            }
            if (loadSpan.SecondAutoRouteActual.Load && loadSpan.SecondAutoRouteActual.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SecondAutoRouteActual);
            }
            if (loadSpan.ThirdAutoRouteWarningExpected.Load && loadSpan.ThirdAutoRouteWarningExpected.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ThirdAutoRouteWarningExpected);
            }
            if (loadSpan.ThirdAutoRouteWarningActual.Load && loadSpan.ThirdAutoRouteWarningActual.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ThirdAutoRouteWarningActual);
            }
            if (loadSpan.ThirdAutoRouteExpected.Load && loadSpan.ThirdAutoRouteExpected.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ThirdAutoRouteExpected);
            }
            if (loadSpan.ThirdAutoRouteActual.Load && loadSpan.ThirdAutoRouteActual.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ThirdAutoRouteActual);
            }
            if (loadSpan.FourthAutoRouteWarningExpected.Load && loadSpan.FourthAutoRouteWarningExpected.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FourthAutoRouteWarningExpected);
            }
            if (loadSpan.FourthAutoRouteWarningActual.Load && loadSpan.FourthAutoRouteWarningActual.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FourthAutoRouteWarningActual);
            }
            if (loadSpan.FourthAutoRouteExpected.Load && loadSpan.FourthAutoRouteExpected.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FourthAutoRouteExpected);
            }
            if (loadSpan.FourthAutoRouteActual.Load && loadSpan.FourthAutoRouteActual.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FourthAutoRouteActual);
            }
            if (loadSpan.ClosureWarningExpected.Load && loadSpan.ClosureWarningExpected.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ClosureWarningExpected);
            }
            if (loadSpan.ClosureWarningActual.Load && loadSpan.ClosureWarningActual.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ClosureWarningActual);
            }
            if (loadSpan.ClosureExpected.Load && loadSpan.ClosureExpected.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ClosureExpected);
            }
            if (loadSpan.ClosureActual.Load && loadSpan.ClosureActual.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ClosureActual);
            }
            if (loadSpan.ModifiedDate.Load && loadSpan.ModifiedDate.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ModifiedDate);
            }
            if (loadSpan.ChangeMessage.Load && loadSpan.ChangeMessage.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ChangeMessage);
            }
            if (loadSpan.GenerationMessage.Load && loadSpan.GenerationMessage.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.GenerationMessage);
            }
            if (loadSpan.NextEscalationDate.Load && loadSpan.NextEscalationDate.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.NextEscalationDate);
            }
            if (loadSpan.EscalationCount.Load && loadSpan.EscalationCount.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EscalationCount);
            }
            if (loadSpan.IsSuspended.Load && loadSpan.IsSuspended.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IsSuspended);
            }
            if (loadSpan.PendingDeletion.Load && loadSpan.PendingDeletion.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
            }
            if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreatedDate);
            }
            if (loadSpan.AcknowledgmentExpected.Load && loadSpan.AcknowledgmentExpected.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AcknowledgmentExpected);
            }
            if (loadSpan.AcknowledgmentActual.Load && loadSpan.AcknowledgmentActual.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AcknowledgmentActual);
            }
            if (loadSpan.EscalationType.Load && loadSpan.EscalationType.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EscalationType);
            }
            if (loadSpan.NextEscalationEvent.Load && loadSpan.NextEscalationEvent.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.NextEscalationEvent);
            }
            // EffectiveSla contributes only its foreign key column SLA_ID; no join to the SLA
            // table is added for it here.
            if (loadSpan.EffectiveSla.Load && loadSpan.EffectiveSla.State != LoadSpanState.Dirty)
            {
                columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EffectiveSlaIdentifier);
            }

            // Never empty, because the identifier column is always present.
            return columnsStatement.ToString();
        }

        /// <summary>
        /// A hierarchy of class containing strings that represent all meaninignful table, column and property names.
        /// </summary>
        /// <exclude/>
        internal class DataDefinitionsBase
        {
            /// <summary>
            /// The table is named without a qualifier in INSERT, UPDATE and COUNT, and serves as
            /// the column qualifier and the paging alias in SELECT.
            /// </summary>
            public const string Table                                                                                                       = "SLA_MATRIX";
            /// <summary>
            /// Primary key column; UPDATE and the single-entity Load filter on it, and Insert reads
            /// its new value back through SCOPE_IDENTITY.
            /// </summary>
            public const string Identifier                                                                                                  = "ID";

            /// <summary>
            /// Each constant below names the column behind the like-named entity property; the
            /// statement builders and ResolvePropertyName all read these strings.
            /// </summary>
            public const string IncidentId                                                                                                  = "ID_INCIDENT";
            public const string LowWarningExpected                                                                                          = "LOW_WARNING_EXP";
            public const string LowWarningActual                                                                                            = "LOW_WARNING_ACT";
            public const string LowExpected                                                                                                 = "LOW_EXP";
            public const string LowActual                                                                                                   = "LOW_ACT";
            /// <summary>
            /// The Medium columns use the shortened MED_ prefix.
            /// </summary>
            public const string MediumWarningExpected                                                                                       = "MED_WARNING_EXP";
            public const string MediumWarningActual                                                                                         = "MED_WARNING_ACT";
            public const string MediumExpected                                                                                              = "MED_EXP";
            public const string MediumActual                                                                                                = "MED_ACT";
            public const string HighWarningExpected                                                                                         = "HIGH_WARNING_EXP";
            public const string HighWarningActual                                                                                           = "HIGH_WARNING_ACT";
            public const string HighExpected                                                                                                = "HIGH_EXP";
            public const string HighActual                                                                                                  = "HIGH_ACT";
            /// <summary>
            /// The First to Fourth AutoRoute properties map to AR1_ to AR4_ columns.
            /// </summary>
            public const string FirstAutoRouteWarningExpected                                                                               = "AR1_WARNING_EXP";
            public const string FirstAutoRouteWarningActual                                                                                 = "AR1_WARNING_ACT";
            public const string FirstAutoRouteExpected                                                                                      = "AR1_EXP";
            public const string FirstAutoRouteActual                                                                                        = "AR1_ACT";
            public const string SecondAutoRouteWarningExpected                                                                              = "AR2_WARNING_EXP";
            public const string SecondAutoRouteWarningActual                                                                                = "AR2_WARNING_ACT";
            public const string SecondAutoRouteExpected                                                                                     = "AR2_EXP";
            public const string SecondAutoRouteActual                                                                                       = "AR2_ACT";
            public const string ThirdAutoRouteWarningExpected                                                                               = "AR3_WARNING_EXP";
            public const string ThirdAutoRouteWarningActual                                                                                 = "AR3_WARNING_ACT";
            public const string ThirdAutoRouteExpected                                                                                      = "AR3_EXP";
            public const string ThirdAutoRouteActual                                                                                        = "AR3_ACT";
            public const string FourthAutoRouteWarningExpected                                                                              = "AR4_WARNING_EXP";
            public const string FourthAutoRouteWarningActual                                                                                = "AR4_WARNING_ACT";
            public const string FourthAutoRouteExpected                                                                                     = "AR4_EXP";
            public const string FourthAutoRouteActual                                                                                       = "AR4_ACT";
            public const string ClosureWarningExpected                                                                                      = "CLOSURE_WARNING_EXP";
            public const string ClosureWarningActual                                                                                        = "CLOSURE_WARNING_ACT";
            public const string ClosureExpected                                                                                             = "CLOSURE_EXP";
            public const string ClosureActual                                                                                               = "CLOSURE_ACT";
            /// <summary>
            /// The two audit dates are named with a DT_ prefix, unlike the other date columns.
            /// </summary>
            public const string ModifiedDate                                                                                                = "DT_MODIFIED";
            public const string ChangeMessage                                                                                               = "CHANGE_MESSAGE";
            public const string GenerationMessage                                                                                           = "GENERATION_MESSAGE";
            public const string NextEscalationDate                                                                                          = "NEXT_ESCALATION_DATE";
            public const string EscalationCount                                                                                             = "ESCALATION_COUNT";
            public const string IsSuspended                                                                                                 = "IS_SUSPENDED";
            public const string PendingDeletion                                                                                             = "PENDING_DELETION";
            public const string CreatedDate                                                                                                 = "DT_CREATED";
            public const string AcknowledgmentExpected                                                                                      = "ACKNOWLEDGMENT_EXP";
            public const string AcknowledgmentActual                                                                                        = "ACKNOWLEDGMENT_ACT";
            public const string EscalationType                                                                                              = "ESCALATION_TYPE";
            /// <summary>
            /// NextEscalationEvent is stored in a column named NEXT_ESCALATION_TYPE.
            /// </summary>
            public const string NextEscalationEvent                                                                                         = "NEXT_ESCALATION_TYPE";
            /// <summary>
            /// Foreign key column for EffectiveSla; the join alias for EffectiveSla. paths is also
            /// built from it.
            /// </summary>
            public const string EffectiveSlaIdentifier                                                                                      = "SLA_ID";
            
            public static readonly Fenvolia.Data.Access.ColumnInfo IdentifierColumn                                                             = new Fenvolia.Data.Access.ColumnInfo(Identifier,                                   Fenvolia.Data.Access.ParameterType.Int32);

            /// <summary>
            /// Each ColumnInfo pairs a column name with the parameter type, and for most columns a
            /// size, that AddParameter receives: Int32 with 4, DateTime with 8, Boolean with 1.
            /// </summary>
            public static readonly Fenvolia.Data.Access.ColumnInfo IncidentIdColumn                                                             = new Fenvolia.Data.Access.ColumnInfo(IncidentId,                                   Fenvolia.Data.Access.ParameterType.Int32,    4);
            public static readonly Fenvolia.Data.Access.ColumnInfo LowWarningExpectedColumn                                                     = new Fenvolia.Data.Access.ColumnInfo(LowWarningExpected,                           Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo LowWarningActualColumn                                                       = new Fenvolia.Data.Access.ColumnInfo(LowWarningActual,                             Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo LowExpectedColumn                                                            = new Fenvolia.Data.Access.ColumnInfo(LowExpected,                                  Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo LowActualColumn                                                              = new Fenvolia.Data.Access.ColumnInfo(LowActual,                                    Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo MediumWarningExpectedColumn                                                  = new Fenvolia.Data.Access.ColumnInfo(MediumWarningExpected,                        Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo MediumWarningActualColumn                                                    = new Fenvolia.Data.Access.ColumnInfo(MediumWarningActual,                          Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo MediumExpectedColumn                                                         = new Fenvolia.Data.Access.ColumnInfo(MediumExpected,                               Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo MediumActualColumn                                                           = new Fenvolia.Data.Access.ColumnInfo(MediumActual,                                 Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo HighWarningExpectedColumn                                                    = new Fenvolia.Data.Access.ColumnInfo(HighWarningExpected,                          Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo HighWarningActualColumn                                                      = new Fenvolia.Data.Access.ColumnInfo(HighWarningActual,                            Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo HighExpectedColumn                                                           = new Fenvolia.Data.Access.ColumnInfo(HighExpected,                                 Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo HighActualColumn                                                             = new Fenvolia.Data.Access.ColumnInfo(HighActual,                                   Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo FirstAutoRouteWarningExpectedColumn                                          = new Fenvolia.Data.Access.ColumnInfo(FirstAutoRouteWarningExpected,                Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo FirstAutoRouteWarningActualColumn                                            = new Fenvolia.Data.Access.ColumnInfo(FirstAutoRouteWarningActual,                  Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo FirstAutoRouteExpectedColumn                                                 = new Fenvolia.Data.Access.ColumnInfo(FirstAutoRouteExpected,                       Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo FirstAutoRouteActualColumn                                                   = new Fenvolia.Data.Access.ColumnInfo(FirstAutoRouteActual,                         Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo SecondAutoRouteWarningExpectedColumn                                         = new Fenvolia.Data.Access.ColumnInfo(SecondAutoRouteWarningExpected,               Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo SecondAutoRouteWarningActualColumn                                           = new Fenvolia.Data.Access.ColumnInfo(SecondAutoRouteWarningActual,                 Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo SecondAutoRouteExpectedColumn                                                = new Fenvolia.Data.Access.ColumnInfo(SecondAutoRouteExpected,                      Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo SecondAutoRouteActualColumn                                                  = new Fenvolia.Data.Access.ColumnInfo(SecondAutoRouteActual,                        Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo ThirdAutoRouteWarningExpectedColumn                                          = new Fenvolia.Data.Access.ColumnInfo(ThirdAutoRouteWarningExpected,                Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo ThirdAutoRouteWarningActualColumn                                            = new Fenvolia.Data.Access.ColumnInfo(ThirdAutoRouteWarningActual,                  Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo ThirdAutoRouteExpectedColumn                                                 = new Fenvolia.Data.Access.ColumnInfo(ThirdAutoRouteExpected,                       Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo ThirdAutoRouteActualColumn                                                   = new Fenvolia.Data.Access.ColumnInfo(ThirdAutoRouteActual,                         Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo FourthAutoRouteWarningExpectedColumn                                         = new Fenvolia.Data.Access.ColumnInfo(FourthAutoRouteWarningExpected,               Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo FourthAutoRouteWarningActualColumn                                           = new Fenvolia.Data.Access.ColumnInfo(FourthAutoRouteWarningActual,                 Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo FourthAutoRouteExpectedColumn                                                = new Fenvolia.Data.Access.ColumnInfo(FourthAutoRouteExpected,                      Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo FourthAutoRouteActualColumn                                                  = new Fenvolia.Data.Access.ColumnInfo(FourthAutoRouteActual,                        Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo ClosureWarningExpectedColumn                                                 = new Fenvolia.Data.Access.ColumnInfo(ClosureWarningExpected,                       Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo ClosureWarningActualColumn                                                   = new Fenvolia.Data.Access.ColumnInfo(ClosureWarningActual,                         Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo ClosureExpectedColumn                                                        = new Fenvolia.Data.Access.ColumnInfo(ClosureExpected,                              Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo ClosureActualColumn                                                          = new Fenvolia.Data.Access.ColumnInfo(ClosureActual,                                Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo ModifiedDateColumn                                                           = new Fenvolia.Data.Access.ColumnInfo(ModifiedDate,                                 Fenvolia.Data.Access.ParameterType.DateTime, 8);
            /// <summary>
            /// Both message columns use the Text type and pass no size.
            /// </summary>
            public static readonly Fenvolia.Data.Access.ColumnInfo ChangeMessageColumn                                                          = new Fenvolia.Data.Access.ColumnInfo(ChangeMessage,                                Fenvolia.Data.Access.ParameterType.Text);
            public static readonly Fenvolia.Data.Access.ColumnInfo GenerationMessageColumn                                                      = new Fenvolia.Data.Access.ColumnInfo(GenerationMessage,                            Fenvolia.Data.Access.ParameterType.Text);
            public static readonly Fenvolia.Data.Access.ColumnInfo NextEscalationDateColumn                                                     = new Fenvolia.Data.Access.ColumnInfo(NextEscalationDate,                           Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo EscalationCountColumn                                                        = new Fenvolia.Data.Access.ColumnInfo(EscalationCount,                              Fenvolia.Data.Access.ParameterType.Int32,    4);
            public static readonly Fenvolia.Data.Access.ColumnInfo IsSuspendedColumn                                                            = new Fenvolia.Data.Access.ColumnInfo(IsSuspended,                                  Fenvolia.Data.Access.ParameterType.Boolean,  1);
            public static readonly Fenvolia.Data.Access.ColumnInfo PendingDeletionColumn                                                        = new Fenvolia.Data.Access.ColumnInfo(PendingDeletion,                              Fenvolia.Data.Access.ParameterType.Boolean,  1);
            public static readonly Fenvolia.Data.Access.ColumnInfo CreatedDateColumn                                                            = new Fenvolia.Data.Access.ColumnInfo(CreatedDate,                                  Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo AcknowledgmentExpectedColumn                                                 = new Fenvolia.Data.Access.ColumnInfo(AcknowledgmentExpected,                       Fenvolia.Data.Access.ParameterType.DateTime, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo AcknowledgmentActualColumn                                                   = new Fenvolia.Data.Access.ColumnInfo(AcknowledgmentActual,                         Fenvolia.Data.Access.ParameterType.DateTime, 8);
            /// <summary>
            /// The two enum columns and the SLA foreign key are Int32 without a size; the enums are
            /// cast to int before binding.
            /// </summary>
            public static readonly Fenvolia.Data.Access.ColumnInfo EscalationTypeColumn                                                         = new Fenvolia.Data.Access.ColumnInfo(EscalationType,                               Fenvolia.Data.Access.ParameterType.Int32);
            public static readonly Fenvolia.Data.Access.ColumnInfo NextEscalationEventColumn                                                    = new Fenvolia.Data.Access.ColumnInfo(NextEscalationEvent,                          Fenvolia.Data.Access.ParameterType.Int32);
            public static readonly Fenvolia.Data.Access.ColumnInfo EffectiveSlaIdentifierColumn                                                 = new Fenvolia.Data.Access.ColumnInfo(EffectiveSlaIdentifier,                       Fenvolia.Data.Access.ParameterType.Int32);

            /// <summary>
            /// Turns a property reference from a query, optionally followed by a space and more
            /// text such as a sort direction, into a qualified column. With no alias, LowExpected
            /// DESC becomes SLA_MATRIX.LOW_EXP DESC. A name matches only whole or when followed by
            /// a space, so LowExpectedX is rejected, and any name not listed raises
            /// NotSupportedException.
            /// </summary>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                // An empty alias falls back to the table name, the same qualifier unjoined SELECTs
                // use.
                if(string.IsNullOrEmpty(tableAlias))
                    tableAlias = DataDefinitionsBase.Table;
                // Every resolved column is prefixed with this alias and a dot.
                string tableNameTableAliasLiteral = tableAlias + ".";

                // Foriegn key properties.
                if(valueContainingPropertyName.StartsWith("EffectiveSla."))
                {
                    // The EffectiveSla. prefix is removed and the rest is resolved by the SLA
                    // provider's definitions under the alias <SLA table>__SLA_ID.
                    // AddJoinsForPropertyName names the join with that same alias, so the two must
                    // stay identical or conditions would point at an alias the FROM clause never
                    // defines.
                    valueContainingPropertyName = valueContainingPropertyName.Replace("EffectiveSla.", string.Empty);
                    return ServiceLevelAgreementProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, ServiceLevelAgreementProviderBase.DataDefinitionsBase.Table + "__" + DataDefinitionsBase.EffectiveSlaIdentifier);
                }
                // Non-Foreign key Properties
                else if(valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                    return valueContainingPropertyName.Replace("Identifier", tableNameTableAliasLiteral + DataDefinitionsBase.Identifier);
                else if(valueContainingPropertyName.Equals("IncidentId") || valueContainingPropertyName.StartsWith("IncidentId "))
                    return valueContainingPropertyName.Replace("IncidentId", tableNameTableAliasLiteral + DataDefinitionsBase.IncidentId);
                else if(valueContainingPropertyName.Equals("LowWarningExpected") || valueContainingPropertyName.StartsWith("LowWarningExpected "))
                    return valueContainingPropertyName.Replace("LowWarningExpected", tableNameTableAliasLiteral + DataDefinitionsBase.LowWarningExpected);
                else if(valueContainingPropertyName.Equals("LowWarningActual") || valueContainingPropertyName.StartsWith("LowWarningActual "))
                    return valueContainingPropertyName.Replace("LowWarningActual", tableNameTableAliasLiteral + DataDefinitionsBase.LowWarningActual);
                else if(valueContainingPropertyName.Equals("LowExpected") || valueContainingPropertyName.StartsWith("LowExpected "))
                    return valueContainingPropertyName.Replace("LowExpected", tableNameTableAliasLiteral + DataDefinitionsBase.LowExpected);
                else if(valueContainingPropertyName.Equals("LowActual") || valueContainingPropertyName.StartsWith("LowActual "))
                    return valueContainingPropertyName.Replace("LowActual", tableNameTableAliasLiteral + DataDefinitionsBase.LowActual);
                else if(valueContainingPropertyName.Equals("MediumWarningExpected") || valueContainingPropertyName.StartsWith("MediumWarningExpected "))
                    return valueContainingPropertyName.Replace("MediumWarningExpected", tableNameTableAliasLiteral + DataDefinitionsBase.MediumWarningExpected);
                else if(valueContainingPropertyName.Equals("MediumWarningActual") || valueContainingPropertyName.StartsWith("MediumWarningActual "))
                    return valueContainingPropertyName.Replace("MediumWarningActual", tableNameTableAliasLiteral + DataDefinitionsBase.MediumWarningActual);
                else if(valueContainingPropertyName.Equals("MediumExpected") || valueContainingPropertyName.StartsWith("MediumExpected "))
                    return valueContainingPropertyName.Replace("MediumExpected", tableNameTableAliasLiteral + DataDefinitionsBase.MediumExpected);
                else if(valueContainingPropertyName.Equals("MediumActual") || valueContainingPropertyName.StartsWith("MediumActual "))
                    return valueContainingPropertyName.Replace("MediumActual", tableNameTableAliasLiteral + DataDefinitionsBase.MediumActual);
                else if(valueContainingPropertyName.Equals("HighWarningExpected") || valueContainingPropertyName.StartsWith("HighWarningExpected "))
                    return valueContainingPropertyName.Replace("HighWarningExpected", tableNameTableAliasLiteral + DataDefinitionsBase.HighWarningExpected);
                else if(valueContainingPropertyName.Equals("HighWarningActual") || valueContainingPropertyName.StartsWith("HighWarningActual "))
                    return valueContainingPropertyName.Replace("HighWarningActual", tableNameTableAliasLiteral + DataDefinitionsBase.HighWarningActual);
                else if(valueContainingPropertyName.Equals("HighExpected") || valueContainingPropertyName.StartsWith("HighExpected "))
                    return valueContainingPropertyName.Replace("HighExpected", tableNameTableAliasLiteral + DataDefinitionsBase.HighExpected);
                else if(valueContainingPropertyName.Equals("HighActual") || valueContainingPropertyName.StartsWith("HighActual "))
                    return valueContainingPropertyName.Replace("HighActual", tableNameTableAliasLiteral + DataDefinitionsBase.HighActual);
                else if(valueContainingPropertyName.Equals("FirstAutoRouteWarningExpected") || valueContainingPropertyName.StartsWith("FirstAutoRouteWarningExpected "))
                    return valueContainingPropertyName.Replace("FirstAutoRouteWarningExpected", tableNameTableAliasLiteral + DataDefinitionsBase.FirstAutoRouteWarningExpected);
                else if(valueContainingPropertyName.Equals("FirstAutoRouteWarningActual") || valueContainingPropertyName.StartsWith("FirstAutoRouteWarningActual "))
                    return valueContainingPropertyName.Replace("FirstAutoRouteWarningActual", tableNameTableAliasLiteral + DataDefinitionsBase.FirstAutoRouteWarningActual);
                else if(valueContainingPropertyName.Equals("FirstAutoRouteExpected") || valueContainingPropertyName.StartsWith("FirstAutoRouteExpected "))
                    return valueContainingPropertyName.Replace("FirstAutoRouteExpected", tableNameTableAliasLiteral + DataDefinitionsBase.FirstAutoRouteExpected);
                else if(valueContainingPropertyName.Equals("FirstAutoRouteActual") || valueContainingPropertyName.StartsWith("FirstAutoRouteActual "))
                    return valueContainingPropertyName.Replace("FirstAutoRouteActual", tableNameTableAliasLiteral + DataDefinitionsBase.FirstAutoRouteActual);
                else if(valueContainingPropertyName.Equals("SecondAutoRouteWarningExpected") || valueContainingPropertyName.StartsWith("SecondAutoRouteWarningExpected "))
                    return valueContainingPropertyName.Replace("SecondAutoRouteWarningExpected", tableNameTableAliasLiteral + DataDefinitionsBase.SecondAutoRouteWarningExpected);
                else if(valueContainingPropertyName.Equals("SecondAutoRouteWarningActual") || valueContainingPropertyName.StartsWith("SecondAutoRouteWarningActual "))
                    return valueContainingPropertyName.Replace("SecondAutoRouteWarningActual", tableNameTableAliasLiteral + DataDefinitionsBase.SecondAutoRouteWarningActual);
                else if(valueContainingPropertyName.Equals("SecondAutoRouteExpected") || valueContainingPropertyName.StartsWith("SecondAutoRouteExpected "))
                    return valueContainingPropertyName.Replace("SecondAutoRouteExpected", tableNameTableAliasLiteral + DataDefinitionsBase.SecondAutoRouteExpected);
                else if(valueContainingPropertyName.Equals("SecondAutoRouteActual") || valueContainingPropertyName.StartsWith("SecondAutoRouteActual "))
                    return valueContainingPropertyName.Replace("SecondAutoRouteActual", tableNameTableAliasLiteral + DataDefinitionsBase.SecondAutoRouteActual);
                else if(valueContainingPropertyName.Equals("ThirdAutoRouteWarningExpected") || valueContainingPropertyName.StartsWith("ThirdAutoRouteWarningExpected "))
                    return valueContainingPropertyName.Replace("ThirdAutoRouteWarningExpected", tableNameTableAliasLiteral + DataDefinitionsBase.ThirdAutoRouteWarningExpected);
                else if(valueContainingPropertyName.Equals("ThirdAutoRouteWarningActual") || valueContainingPropertyName.StartsWith("ThirdAutoRouteWarningActual "))
                    return valueContainingPropertyName.Replace("ThirdAutoRouteWarningActual", tableNameTableAliasLiteral + DataDefinitionsBase.ThirdAutoRouteWarningActual);
                else if(valueContainingPropertyName.Equals("ThirdAutoRouteExpected") || valueContainingPropertyName.StartsWith("ThirdAutoRouteExpected "))
                    return valueContainingPropertyName.Replace("ThirdAutoRouteExpected", tableNameTableAliasLiteral + DataDefinitionsBase.ThirdAutoRouteExpected);
                else if(valueContainingPropertyName.Equals("ThirdAutoRouteActual") || valueContainingPropertyName.StartsWith("ThirdAutoRouteActual "))
                    return valueContainingPropertyName.Replace("ThirdAutoRouteActual", tableNameTableAliasLiteral + DataDefinitionsBase.ThirdAutoRouteActual);
                else if(valueContainingPropertyName.Equals("FourthAutoRouteWarningExpected") || valueContainingPropertyName.StartsWith("FourthAutoRouteWarningExpected "))
                    return valueContainingPropertyName.Replace("FourthAutoRouteWarningExpected", tableNameTableAliasLiteral + DataDefinitionsBase.FourthAutoRouteWarningExpected);
                else if(valueContainingPropertyName.Equals("FourthAutoRouteWarningActual") || valueContainingPropertyName.StartsWith("FourthAutoRouteWarningActual "))
                    return valueContainingPropertyName.Replace("FourthAutoRouteWarningActual", tableNameTableAliasLiteral + DataDefinitionsBase.FourthAutoRouteWarningActual);
                else if(valueContainingPropertyName.Equals("FourthAutoRouteExpected") || valueContainingPropertyName.StartsWith("FourthAutoRouteExpected "))
                    return valueContainingPropertyName.Replace("FourthAutoRouteExpected", tableNameTableAliasLiteral + DataDefinitionsBase.FourthAutoRouteExpected);
                else if(valueContainingPropertyName.Equals("FourthAutoRouteActual") || valueContainingPropertyName.StartsWith("FourthAutoRouteActual "))
                    return valueContainingPropertyName.Replace("FourthAutoRouteActual", tableNameTableAliasLiteral + DataDefinitionsBase.FourthAutoRouteActual);
                else if(valueContainingPropertyName.Equals("ClosureWarningExpected") || valueContainingPropertyName.StartsWith("ClosureWarningExpected "))
                    return valueContainingPropertyName.Replace("ClosureWarningExpected", tableNameTableAliasLiteral + DataDefinitionsBase.ClosureWarningExpected);
                else if(valueContainingPropertyName.Equals("ClosureWarningActual") || valueContainingPropertyName.StartsWith("ClosureWarningActual "))
                    return valueContainingPropertyName.Replace("ClosureWarningActual", tableNameTableAliasLiteral + DataDefinitionsBase.ClosureWarningActual);
                else if(valueContainingPropertyName.Equals("ClosureExpected") || valueContainingPropertyName.StartsWith("ClosureExpected "))
                    return valueContainingPropertyName.Replace("ClosureExpected", tableNameTableAliasLiteral + DataDefinitionsBase.ClosureExpected);
                else if(valueContainingPropertyName.Equals("ClosureActual") || valueContainingPropertyName.StartsWith("ClosureActual "))
                    return valueContainingPropertyName.Replace("ClosureActual", tableNameTableAliasLiteral + DataDefinitionsBase.ClosureActual);
                else if(valueContainingPropertyName.Equals("ModifiedDate") || valueContainingPropertyName.StartsWith("ModifiedDate "))
                    return valueContainingPropertyName.Replace("ModifiedDate", tableNameTableAliasLiteral + DataDefinitionsBase.ModifiedDate);
                else if(valueContainingPropertyName.Equals("ChangeMessage") || valueContainingPropertyName.StartsWith("ChangeMessage "))
                    return valueContainingPropertyName.Replace("ChangeMessage", tableNameTableAliasLiteral + DataDefinitionsBase.ChangeMessage);
                else if(valueContainingPropertyName.Equals("GenerationMessage") || valueContainingPropertyName.StartsWith("GenerationMessage "))
                    return valueContainingPropertyName.Replace("GenerationMessage", tableNameTableAliasLiteral + DataDefinitionsBase.GenerationMessage);
                else if(valueContainingPropertyName.Equals("NextEscalationDate") || valueContainingPropertyName.StartsWith("NextEscalationDate "))
                    return valueContainingPropertyName.Replace("NextEscalationDate", tableNameTableAliasLiteral + DataDefinitionsBase.NextEscalationDate);
                else if(valueContainingPropertyName.Equals("EscalationCount") || valueContainingPropertyName.StartsWith("EscalationCount "))
                    return valueContainingPropertyName.Replace("EscalationCount", tableNameTableAliasLiteral + DataDefinitionsBase.EscalationCount);
                else if(valueContainingPropertyName.Equals("IsSuspended") || valueContainingPropertyName.StartsWith("IsSuspended "))
                    return valueContainingPropertyName.Replace("IsSuspended", tableNameTableAliasLiteral + DataDefinitionsBase.IsSuspended);
                else if(valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion "))
                    return valueContainingPropertyName.Replace("PendingDeletion", tableNameTableAliasLiteral + DataDefinitionsBase.PendingDeletion);
                else if(valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
                    return valueContainingPropertyName.Replace("CreatedDate", tableNameTableAliasLiteral + DataDefinitionsBase.CreatedDate);
                else if(valueContainingPropertyName.Equals("AcknowledgmentExpected") || valueContainingPropertyName.StartsWith("AcknowledgmentExpected "))
                    return valueContainingPropertyName.Replace("AcknowledgmentExpected", tableNameTableAliasLiteral + DataDefinitionsBase.AcknowledgmentExpected);
                else if(valueContainingPropertyName.Equals("AcknowledgmentActual") || valueContainingPropertyName.StartsWith("AcknowledgmentActual "))
                    return valueContainingPropertyName.Replace("AcknowledgmentActual", tableNameTableAliasLiteral + DataDefinitionsBase.AcknowledgmentActual);
                else if(valueContainingPropertyName.Equals("EscalationType") || valueContainingPropertyName.StartsWith("EscalationType "))
                    return valueContainingPropertyName.Replace("EscalationType", tableNameTableAliasLiteral + DataDefinitionsBase.EscalationType);
                else if(valueContainingPropertyName.Equals("NextEscalationEvent") || valueContainingPropertyName.StartsWith("NextEscalationEvent "))
                    return valueContainingPropertyName.Replace("NextEscalationEvent", tableNameTableAliasLiteral + DataDefinitionsBase.NextEscalationEvent);
                else
                     throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
            }
            
            /// <summary>
            /// Adds the join a query needs when a property path goes through EffectiveSla., then
            /// lets the SLA provider add joins for the rest of the path. Other property names need
            /// no join and leave the list unchanged.
            /// </summary>
            public static void AddJoinsForPropertyName(string valueContainingPropertyName, System.Collections.Generic.List<string> joins, bool innerJoin, string tableAlias)
            {
                string joinTableAlias; 

                // An empty alias means the left side of the join is this table itself.
                if(string.IsNullOrEmpty(tableAlias))
                    tableAlias = DataDefinitionsBase.Table;
                
                if(valueContainingPropertyName.StartsWith("EffectiveSla."))
                {            
                    // Built the same way as in ResolvePropertyName, so conditions resolved there
                    // point at this join's rows.
                    joinTableAlias = ServiceLevelAgreementProviderBase.DataDefinitionsBase.Table + "__" + DataDefinitionsBase.EffectiveSlaIdentifier;
                    // A join is added only if no existing entry already contains the alias, so
                    // several EffectiveSla. properties in one query share a single join. The text
                    // reads INNER JOIN or LEFT OUTER JOIN <SLA table> AS <alias> ON
                    // <tableAlias>.SLA_ID = <alias>.<SLA identifier>; a left outer join also keeps
                    // matrix rows whose SLA_ID has no match.
                    if(joins.TrueForAll(delegate(string value) {return !value.Contains(joinTableAlias);}))
                        joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin) ? "INNER" : "LEFT OUTER", ServiceLevelAgreementProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, DataDefinitionsBase.EffectiveSlaIdentifier, ServiceLevelAgreementProviderBase.DataDefinitionsBase.Identifier));
                    // The rest of the path is passed on with the join alias as its table alias, so
                    // a deeper reference such as EffectiveSla.X.Y chains a further join from this
                    // one.
                    valueContainingPropertyName = valueContainingPropertyName.Replace("EffectiveSla.", string.Empty);
                    ServiceLevelAgreementProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
            }
        }
    }
}
