/*
 * Manages ChangeTemplate records and assembles a template together with its related entities. Get
 * loads the template with the caller's span. Then, for each reference the span marked Loaded and
 * asked properties for, it calls that entity's service: six references are filled in place, while
 * Category is replaced by a fresh CategoryService.Get using the Category sub-span. Save validates
 * Name, runs a duplicate lookup on Name for ordinary templates or whenever the caller forces it,
 * then inserts or updates and resets dirty states.
 */
namespace Fenvolia.cSupport.Services
{
    using System;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Providers;
    using Fenvolia.Exceptions;

    public class ChangeTemplateService : ServiceBase
    {
        #region Constructors
        private ChangeTemplateService()
        {

        }
        #endregion

        public static ChangeTemplate Get(int identifier,
            ChangeTemplateLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            ChangeTemplate result = null;
            using (ChangeTemplateProvider provider = new ChangeTemplateProvider())
            {
                result = provider.Get(identifier, loadSpan);
            }


            // Each block below uses the same three-part test: the reference is Loaded, it is not
            // new, and its properties were requested. If any part fails, that reference stays as
            // the provider returned it.
            if (result.LoadSpan.DefaultMapping.State == LoadSpanState.Loaded &&
                !result.DefaultMapping.IsNew &&
                result.LoadSpan.DefaultMapping.LoadProperties)
            { UrgencyImpactMappingService.Fill(result.DefaultMapping); }

            if (result.LoadSpan.DefaultStatus.State == LoadSpanState.Loaded &&
                !result.DefaultStatus.IsNew &&
                result.LoadSpan.DefaultStatus.LoadProperties)
            { ChangeStatusService.Fill(result.DefaultStatus); }

            if (result.LoadSpan.DefaultChangeType.State == LoadSpanState.Loaded &&
                !result.DefaultChangeType.IsNew &&
                result.LoadSpan.DefaultChangeType.LoadProperties)
            { CustomChangeTypeService.Fill(result.DefaultChangeType); }

            if (result.LoadSpan.Assignee.State == LoadSpanState.Loaded &&
                !result.Assignee.IsNew &&
                result.LoadSpan.Assignee.LoadProperties)
            { SupportRepresentativeService.Fill(result.Assignee); }

            if (result.LoadSpan.AssigneeGroup.State == LoadSpanState.Loaded &&
                !result.AssigneeGroup.IsNew &&
                result.LoadSpan.AssigneeGroup.LoadProperties)
            { GroupService.Fill(result.AssigneeGroup); }

            if (result.LoadSpan.ServiceLevelAgreement.State == LoadSpanState.Loaded &&
                !result.ServiceLevelAgreement.IsNew &&
                result.LoadSpan.ServiceLevelAgreement.LoadProperties)
            { ServiceLevelAgreementService.Fill(result.ServiceLevelAgreement); }

            // Category is assigned a new object from CategoryService.Get instead of being filled.
            // A reference the caller held to the old Category object therefore no longer matches
            // result.Category.
            if (result.LoadSpan.Category.State == LoadSpanState.Loaded &&
                !result.Category.IsNew &&
                result.LoadSpan.Category.LoadProperties)
            { result.Category = CategoryService.Get(result.Category.Identifier, result.LoadSpan.Category); }

            return result;
        }

        #region Public methods
        internal static void Fill(ChangeTemplate changeTemplate)
        {
            ValidateEntity(changeTemplate, "changeTemplate");

            if (changeTemplate.LoadSpan.LoadProperties != true) { return; }

            using (ChangeTemplateProvider provider = new ChangeTemplateProvider())
            {
                provider.Fill(changeTemplate);
            }
        }

        public new static void Save(ChangeTemplate changeTemplate)
        {
            // The single-argument overload never forces the duplicate check; the check runs only
            // where the template's own state calls for it.
            Save(changeTemplate, false);
        }

        public static void Save(ChangeTemplate changeTemplate, bool overrideCheckForDuplicate)
        {
            ValidateEntity(changeTemplate, "changeTemplate", false);

            if (changeTemplate.LoadSpan.IsDirty == false) { return; }

            // For example, a new ordinary template starts with the check on. A new workflow
            // template starts with it off, and editing its Name keeps it off.
            bool containsDuplicateCheck = changeTemplate.IsNew && !changeTemplate.IsWorkflowTemplate;
            ChangeTemplate duplicateEntity = null;

            #region Validate
            if (changeTemplate.IsNew)
            {
                if (changeTemplate.LoadSpan.Name.State != LoadSpanState.Dirty)
                { throw new ArgumentException(Fenvolia.cSupport.Services.Properties.Resources.NoValueForRequiredField, "changeTemplate.Name"); }
            }
            if (changeTemplate.LoadSpan.Name.State == LoadSpanState.Dirty)
            {
                if (changeTemplate.Name == null)
                { throw new ArgumentNullException("changeTemplate.Name", Fenvolia.cSupport.Services.Properties.Resources.ParameterCannotBeNull); }

                if (changeTemplate.Name == String.Empty)
                { throw new ArgumentOutOfRangeException("changeTemplate.Name", changeTemplate.Name, Fenvolia.cSupport.Services.Properties.Resources.ValueOutOfRange); }
            }

            // An existing ordinary template whose Name changed is also checked, so a rename is
            // compared against the stored names.
            if (changeTemplate.LoadSpan.Name.State == LoadSpanState.Dirty && !changeTemplate.IsWorkflowTemplate)
            {
                containsDuplicateCheck = true;

            }
            #endregion

            using (ChangeTemplateProvider provider = new ChangeTemplateProvider())
            {
                //----------------
                // Duplicate Check
                //----------------
                if (containsDuplicateCheck == true || overrideCheckForDuplicate == true)
                {
                    // Name is marked to load before the lookup and before it is read into the
                    // exception. The duplicate is fetched with an empty span because only whether
                    // one exists is used.
                    changeTemplate.LoadSpan.Name.Load = true;
                    ChangeTemplateLoadSpan loadSpanForDuplicateCheck = new ChangeTemplateLoadSpan(false);
                    duplicateEntity = provider.GetDuplicateEntity(changeTemplate, loadSpanForDuplicateCheck);
                }

                if (duplicateEntity != null)
                {
                    DuplicateEntryException ex = new DuplicateEntryException(Fenvolia.cSupport.Services.Properties.Resources.DuplicateFound);
                    // The clashing name is passed in ex.Parameters under the key Name.
                    ex.Parameters.Add("Name", changeTemplate.Name.ToString());

                    throw ex;
                }

                //----------------
                // Save
                //----------------
                if (changeTemplate.IsNew)
                {
                    provider.Insert(changeTemplate);

                }
                else
                {
                    provider.Update(changeTemplate);
                }
            }

            // Dirty states are reset only after a successful insert or update; a duplicate or a
            // provider failure leaves them dirty.
            UpdateDirtyLoadSpanStatuses(changeTemplate.LoadSpan);
        }

        public static new void Delete(ChangeTemplate changeTemplate)
        {
            ValidateEntity(changeTemplate, "changeTemplate");

            using (ChangeTemplateProvider provider = new ChangeTemplateProvider())
            {
                provider.Delete(changeTemplate);
            }
        }
        #endregion
    }
}
