/*
 * Manages ChangeStatus records. Get and Fill read through a ChangeStatusProvider, Save validates
 * required fields and rejects a label the provider reports as a duplicate, and Delete protects the
 * last status of each type. The duplicate check runs for every new status and for any existing
 * status whose Label is Dirty, inside the same provider scope as the insert or update. Delete
 * first tries a hard delete; when a FenvoliaConstraintException is raised, it marks the status
 * PendingDeletion instead.
 */
namespace Fenvolia.cSupport.Services
{
    using System;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Providers;
    using Fenvolia.cSupport.Services.Exceptions;
    using Fenvolia.Exceptions;

    public class ChangeStatusService : ServiceBase
    {
        #region Constructors
        private ChangeStatusService()
        {

        }
        #endregion

        public static ChangeStatus Get(int identifier,
            ChangeStatusLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            ChangeStatus result = null;
            using (ChangeStatusProvider provider = new ChangeStatusProvider())
            {
                result = provider.Get(identifier, loadSpan);
            }

            return result;
        }

        #region Public methods
        internal static void Fill(ChangeStatus changeStatus)
        {
            ValidateEntity(changeStatus, "changeStatus");

            if (changeStatus.LoadSpan.LoadProperties != true) { return; }

            using (ChangeStatusProvider provider = new ChangeStatusProvider())
            {
                provider.Fill(changeStatus);
            }
        }

        public static void Save(ChangeStatus changeStatus)
        {
            ValidateEntity(changeStatus, "changeStatus", false);

            if (changeStatus.LoadSpan.IsDirty == false) { return; }

            // The flag starts true for a new status, and the Label check below can also switch it
            // on for an existing one.
            bool containsDuplicateCheck = changeStatus.IsNew;
            ChangeStatus duplicateEntity = null;

            #region Validate
            if (changeStatus.IsNew)
            {
                if (changeStatus.LoadSpan.Label.State != LoadSpanState.Dirty)
                { throw new ArgumentException(Fenvolia.cSupport.Services.Properties.Resources.NoValueForRequiredField, "changeStatus.Label"); }
            }
            if (changeStatus.LoadSpan.Label.State == LoadSpanState.Dirty)
            {
                containsDuplicateCheck = true;
            }

            if (changeStatus.IsNew)
            {
                // Position and Type are required only on insert. Unlike Label, their values get no
                // further check and do not trigger the duplicate lookup.
                if (changeStatus.LoadSpan.Position.State != LoadSpanState.Dirty)
                { throw new ArgumentException(Fenvolia.cSupport.Services.Properties.Resources.NoValueForRequiredField, "changeStatus.Position"); }
            }

            if (changeStatus.IsNew)
            {
                if (changeStatus.LoadSpan.Type.State != LoadSpanState.Dirty)
                { throw new ArgumentException(Fenvolia.cSupport.Services.Properties.Resources.NoValueForRequiredField, "Type"); }
            }
            #endregion

            using (ChangeStatusProvider provider = new ChangeStatusProvider())
            {
                //----------------
                // Duplicate Check
                //----------------
                if (containsDuplicateCheck == true)
                {
                    // Label is marked to load before the lookup and before its value is read into
                    // the exception. The duplicate is fetched with an empty
                    // ChangeStatusLoadSpan(false) because only whether one exists is used.
                    changeStatus.LoadSpan.Label.Load = true;
                    ChangeStatusLoadSpan loadSpanForDuplicateCheck = new ChangeStatusLoadSpan(false);
                    duplicateEntity = provider.GetDuplicateEntity(changeStatus, loadSpanForDuplicateCheck);
                }

                if (duplicateEntity != null)
                {
                    DuplicateEntryException ex = new DuplicateEntryException(Fenvolia.cSupport.Services.Properties.Resources.DuplicateFound);
                    // The conflicting label travels in ex.Parameters under the key Label, for the
                    // caller to report.
                    ex.Parameters.Add("Label", changeStatus.Label.ToString());

                    throw ex;
                }

                //----------------
                // Save
                //----------------
                if (changeStatus.IsNew)
                {
                    provider.Insert(changeStatus);
                }
                else
                {
                    provider.Update(changeStatus); 
                }
            }

            UpdateDirtyLoadSpanStatuses(changeStatus.LoadSpan);
        }

        public static new void Delete(ChangeStatus changeStatus)
        {
            ValidateEntity(changeStatus, "changeStatus");

            // User must always have at least one of each status type
            // search for other statuses of same type
            changeStatus.LoadSpan.PendingDeletion.Load = true;
            if (changeStatus.PendingDeletion == false)
            {
                // The count includes the status being deleted. With two statuses of this Type the
                // count is 2 and deletion goes on; with one, the count is 1 and
                // LastStatusTypeException is thrown. A status already flagged PendingDeletion
                // skips this check.
                if (ChangeStatusCollectionService.Get(new ChangeStatusLoadSpan(false), changeStatus.Type).Count <= 1)
                {
                    throw new LastStatusTypeException(Fenvolia.cSupport.Services.Properties.Resources.CannotDeleteLastStatus);
                }
            }

            // delete record or update pending deletion
            using (ChangeStatusProvider provider = new ChangeStatusProvider())
            {
                // The hard delete is tried first. Only a FenvoliaConstraintException turns it into
                // a soft delete; any other exception propagates.
                try
                {
                    provider.Delete(changeStatus);
                }
                catch (FenvoliaConstraintException)
                {
                    // Soft delete the record
                    changeStatus.LoadSpan.PendingDeletion.Load = true;
                    // A status that is already pending is left as it is, so deleting a referenced
                    // status a second time writes nothing.
                    if (changeStatus.PendingDeletion == false)
                    {
                        // The caller's span is set aside, and a fresh ChangeStatusLoadSpan(false)
                        // drives the update that sets PendingDeletion to true.
                        ChangeStatusLoadSpan originalLoadSpan = changeStatus.LoadSpan;
                        changeStatus.SetLoadSpan(new ChangeStatusLoadSpan(false));
                        changeStatus.PendingDeletion = true;
                        provider.Update(changeStatus);

                        // Afterwards the original span is restored with PendingDeletion in the
                        // Loaded state rather than Dirty, so the caller's entity shows the stored
                        // flag.
                        originalLoadSpan.PendingDeletion.Load = true;
                        originalLoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
                        changeStatus.SetLoadSpan(originalLoadSpan);
                    }
                }
            }
        }
        #endregion
    }
}
