/*
 * Reads, saves and deletes ChangeWorkflowDefinition records through a
 * ChangeWorkflowDefinitionProvider, which each method opens and disposes inside one using block. A
 * definition can be fetched by numeric identifier, by Guid or by template identifier. Only the
 * identifier lookup validates its key, while all three validate the load span. Save requires
 * Workflow on a new definition, inserts or updates depending on IsNew, and resets the span's dirty
 * states after the write.
 */
namespace Fenvolia.cSupport.Services
{
    using System;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Providers;
    using Fenvolia.cSupport.Services.Exceptions;
    using Fenvolia.Exceptions;

    public class ChangeWorkflowDefinitionService : ServiceBase
    {
        #region Constructors
        private ChangeWorkflowDefinitionService()
        {

        }
        #endregion

        public static ChangeWorkflowDefinition Get(int identifier,
            ChangeWorkflowDefinitionLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            ChangeWorkflowDefinition result = null;
            using (ChangeWorkflowDefinitionProvider provider = new ChangeWorkflowDefinitionProvider())
            {
                result = provider.Get(identifier, loadSpan);
            }

            return result;
        }

        /// <summary>
        /// The Guid goes to the provider unchecked, so Guid.Empty reaches the provider lookup as it
        /// is.
        /// </summary>
        public static ChangeWorkflowDefinition GetByGuid(Guid guid, ChangeWorkflowDefinitionLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            ChangeWorkflowDefinition result = null;
            using (ChangeWorkflowDefinitionProvider provider = new ChangeWorkflowDefinitionProvider())
            {
                result = provider.GetByGuid(guid, loadSpan);
            }

            return result;
        }

        /// <summary>
        /// Unlike Get, templateId is not passed through ValidateIdentifier. It goes to the provider
        /// unchanged, and the provider's match for that template is returned.
        /// </summary>
        public static ChangeWorkflowDefinition GetByTemplateId(int templateId, ChangeWorkflowDefinitionLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            ChangeWorkflowDefinition result = null;
            using (ChangeWorkflowDefinitionProvider provider = new ChangeWorkflowDefinitionProvider())
            {
                result = provider.GetByTemplateId(templateId, loadSpan);
            }

            return result;
        }


        #region Public methods
        internal static void Fill(ChangeWorkflowDefinition changeWorkflowDefinition)
        {
            ValidateEntity(changeWorkflowDefinition, "changeWorkflowDefinition");

            // If the span asks for no properties, Fill returns without opening a provider.
            if (changeWorkflowDefinition.LoadSpan.LoadProperties != true) { return; }

            using (ChangeWorkflowDefinitionProvider provider = new ChangeWorkflowDefinitionProvider())
            {
                provider.Fill(changeWorkflowDefinition);
            }
        }

        public static void Save(ChangeWorkflowDefinition changeWorkflowDefinition)
        {
            ValidateEntity(changeWorkflowDefinition, "changeWorkflowDefinition", false);

            // An unchanged definition returns here before validation, with no provider call.
            if (changeWorkflowDefinition.LoadSpan.IsDirty == false) { return; }

            #region Validate
            if (changeWorkflowDefinition.IsNew)
            {
                // Workflow is the only required field for a new definition. An existing definition
                // may be saved without touching it, and its content is not checked.
                if (changeWorkflowDefinition.LoadSpan.Workflow.State != LoadSpanState.Dirty)
                { throw new ArgumentException(Fenvolia.cSupport.Services.Properties.Resources.NoValueForRequiredField, "changeWorkflowDefinition.Workflow"); }
            }
            #endregion

            using (ChangeWorkflowDefinitionProvider provider = new ChangeWorkflowDefinitionProvider())
            {
                if (changeWorkflowDefinition.IsNew)
                {
                    provider.Insert(changeWorkflowDefinition);

                }
                else
                {
                    provider.Update(changeWorkflowDefinition);
                }
            }

            // The reset runs only after the provider call returns, so a failed write leaves the
            // dirty states in place.
            UpdateDirtyLoadSpanStatuses(changeWorkflowDefinition.LoadSpan);
        }

        public static new void Delete(ChangeWorkflowDefinition changeWorkflowDefinition)
        {
            ValidateEntity(changeWorkflowDefinition, "changeWorkflowDefinition");

            using (ChangeWorkflowDefinitionProvider provider = new ChangeWorkflowDefinitionProvider())
            {
                provider.Delete(changeWorkflowDefinition);
            }
        }
        #endregion
    }
}
