using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Contains members for retrieving, saving, and deleting JobFunction entities.
    /// </summary>
    public class JobFunctionService : ServiceBase
    {
        /// <summary>
        /// All members are static; the private constructor prevents instances.
        /// </summary>
        private JobFunctionService() { }

        #region Get Methods

        /// <summary>
        /// Returns a JobFunction entity based on its key properties.
        /// </summary>
        /// <param name="identifier">The unique identifier of the JobFunction to return.</param>
        /// <param name="loadSpan">An object defining the properties to load in the returned JobFunction entity.</param>
        /// <returns>A JobFunction entity.</returns>
        /// <exception cref="System.ArgumentException">Thrown when the identifier parameter value is invalid.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown when a required parameter is not supplied with a valid value.</exception>
        public static JobFunction Get(int identifier, JobFunctionLoadSpan loadSpan)
        {
            // validate parameters
            ServiceBase.ValidateIdentifier(identifier);
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

            // initialize the return value
            JobFunction jobFunction = null;

            // get the job function from the provider
            using (JobFunctionProvider provider = new JobFunctionProvider())
            {
                jobFunction = provider.Get(identifier, loadSpan);
            }

            // return the job function
            return jobFunction;
        }

        /// <summary>
        /// Completes a job function loaded as a related entity; skipped unless its span asks for
        /// properties.
        /// </summary>
        internal static void Fill(JobFunction jobFunction)
        {
            // validate parameters
            ServiceBase.ValidateEntity(jobFunction, "jobFunction");

            // get the job function from the provider
            if (jobFunction.LoadSpan.LoadProperties)
            {
                using (JobFunctionProvider provider = new JobFunctionProvider())
                {
                    provider.Fill(jobFunction);
                }
            }
        }

        #endregion

        #region Save Methods

        /// <summary>
        /// Saves a JobFunction entity.
        /// </summary>
        /// <param name="jobFunction">The JobFunction to save.</param>
        /// <exception cref="System.ArgumentException">Thrown when the identifier parameter value is invalid.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown when a required parameter is not supplied with a valid value.</exception>
        /// <exception cref="Fenvolia.Exceptions.DuplicateEntryException">Thrown when attempting to insert an entity with Unique Key property values that match an existing entity.</exception>
        public static void Save(JobFunction jobFunction)
        {
            // validate parameters
            ServiceBase.ValidateEntity(jobFunction, "jobFunction", false);

            // exit if the entity has not been changed
            if (!jobFunction.LoadSpan.IsDirty)
                return;

            // Every insert is checked for a duplicate; an update is checked only when Name was
            // assigned.
            bool checkDuplicate = jobFunction.IsNew;
            JobFunction duplicateJobFuncton = null;

            // verify required properties are explicitly assigned a value
            if (jobFunction.IsNew && jobFunction.LoadSpan.Name.State != LoadSpanState.Dirty)
                throw new ArgumentException("The field is required and must be assigned a value.", "jobFunction.Name");
            if (jobFunction.LoadSpan.Name.State == LoadSpanState.Dirty)
                checkDuplicate = true;


            // insert or update the job function
            using (JobFunctionProvider provider = new JobFunctionProvider())
            {
                if (checkDuplicate)
                {
                    // This changes the caller's own span, and the change stays even when a
                    // duplicate is then reported.
                    jobFunction.LoadSpan.Name.Load = true;

                    // Nothing of the duplicate is used beyond a null test, so an empty span is
                    // enough for the lookup.
                    JobFunctionLoadSpan loadSpan = new JobFunctionLoadSpan(false);
                    duplicateJobFuncton = provider.GetDuplicateEntity(jobFunction, loadSpan);
                }

                if (duplicateJobFuncton != null)
                {
                    Fenvolia.Exceptions.DuplicateEntryException exception = new Fenvolia.Exceptions.DuplicateEntryException("Duplicate entry found.");
                    // The conflicting Name is attached under the key "Name" for callers that
                    // report the duplicate.
                    exception.Parameters.Add("Name", jobFunction.Name.ToString());
                    throw exception;
                }

                // Runs after the duplicate test, so nothing is written when a duplicate name
                // exists.
                if (jobFunction.IsNew)
                {
                    provider.Insert(jobFunction);
                 }
                else
                {
                    provider.Update(jobFunction);
                }
            }

            // Reached only after a successful write; a duplicate or provider failure leaves the
            // span dirty for a retry.
            UpdateDirtyLoadSpanStatuses(jobFunction.LoadSpan);
        }

        #endregion

        #region Delete Methods

        /// <summary>
        /// Deletes a JobFunction entity.
        /// </summary>
        /// <param name="jobFunction">The JobFunction entity to delete.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when a required parameter is not supplied with a valid value.</exception>
        public static void Delete(JobFunction jobFunction)
        {
            // validate parameters
            ServiceBase.ValidateEntity(jobFunction, "jobFunction");

            // delete the job function
            using (JobFunctionProvider provider = new JobFunctionProvider())
            {
                try
                {
                    // A constraint failure is not rethrown. The job function is flagged
                    // PendingDeletion instead, and if it is already flagged, Delete returns
                    // without any change.
                    provider.Delete(jobFunction);
                }
                catch (Fenvolia.Exceptions.FenvoliaConstraintException)
                {
                    // the job function is in use, so mark it as pending deletion instead
                    jobFunction.LoadSpan.PendingDeletion.Load = true;

                    // determine whether or not the JobFunction can be set as 'stale'.
                    // the entity's load span would first need to reflect that of an update span
                    if (!jobFunction.PendingDeletion)
                    {
                        JobFunctionLoadSpan updateSpan = jobFunction.LoadSpan;

                        // The Update below works from this fresh span instead of the caller's; the
                        // caller's span is put back afterwards.
                        jobFunction.SetLoadSpan(new JobFunctionLoadSpan(false));

                        // set this job function as 'deleted' and attempt the update
                        jobFunction.PendingDeletion = true;

                        // If this Update throws, the exception propagates, the caller's span is
                        // not restored and the entity keeps the fresh span.
                        provider.Update(jobFunction);
                        
                        // PendingDeletion is recorded as loaded on the restored span, since it now
                        // matches the stored value.
                        updateSpan.PendingDeletion.Load = true;
                        updateSpan.PendingDeletion.SetState(LoadSpanState.Loaded);

                        jobFunction.SetLoadSpan(updateSpan);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes a CostCenterJobFunction entity.
        /// </summary>
        /// <param name="costCenter">The CostCenter entity to delete.</param>
        /// <param name="jobFunction">The JobFunction entity to delete.</param>
        public static void DeleteCostCenterJobFunction(CostCenter costCenter, JobFunction jobFunction)
        {
            // validate parameters
            ServiceBase.ValidateEntity(costCenter, "costCenter");
            // Both entities are validated before any provider is created.
            ServiceBase.ValidateEntity(jobFunction, "jobFunction");

            // delete the costCenterJobFunction
            using (JobFunctionProvider provider = new JobFunctionProvider())
            {
                provider.DeleteCostCenterJobFunction(costCenter, jobFunction);
            }
        }

        #endregion

        #region SaveCostCenterJobFunction Methods

        /// <summary>
        /// Saves a CostCenterJobFunction entity.
        /// </summary>
        /// <param name="costCenter">The CostCenter entity to save.</param>
        /// <param name="jobFunction">The JobFunction entity to save.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when a required parameter is not supplied with a valid value.</exception>
        public static void SaveCostCenterJobFunction(CostCenter costCenter, JobFunction jobFunction)
        {
            // validate parameters
            ServiceBase.ValidateEntity(costCenter, "costCenter");
            ServiceBase.ValidateEntity(jobFunction, "jobFunction");

            using (JobFunctionProvider provider = new JobFunctionProvider())
            {
                // No dirty or duplicate check applies to the link; every call reaches the
                // provider.
                provider.SaveCostCenterJobFunction(costCenter, jobFunction);
            }
        }
        #endregion
    }
}
