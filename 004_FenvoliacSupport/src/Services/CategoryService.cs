using System;
using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Enums;

namespace Fenvolia.cSupport.Services
{
    #region CategoryService
    /// <summary>
    /// Provides methods for working with the <see cref="Category"/> entity.
    /// </summary>
    public class CategoryService : ServiceBase
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="CategoryService"/> class.
        /// </summary>
        private CategoryService() : base() {}
        #endregion

        #region Get
        /// <summary>
        /// Retrieves the specified <see cref="Category"/> entity.
        /// </summary>
        /// <param name="identifier">The ID value of the <see cref="Category"/> entity object to retrieve.</param>
        /// <param name="loadSpan">The <see cref="CategoryLoadSpan"/> object representing the properties that should be loaded.</param>
        /// <returns>A <see cref="Category"/> instance that represents the retrieved object.</returns>
        /// <exception cref="ArgumentException"><paramref name="identifier"/> is invalid.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="loadSpan"/> is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="loadSpan"/> is not in the <see cref="LoadSpanState.Unloaded"/> state.</exception>
        /// <exception cref="ObjectNotFoundException">The specified object could not be found.</exception>
        /// <remarks>This method retrieves an object directly from the datasource, without consulting any cache that may be implemented.</remarks>
        public static Category Get(int identifier, CategoryLoadSpan loadSpan)
        {
            //Validate parameters
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            // The cache is consulted before the data store. A result whose IsNew is true is
            // treated as a miss.
            Category fetchedCategory = Data.Proxy.Config.SysConfig.Global.GetFromCache(identifier, loadSpan);

            // Everything in this block runs only when the cache gives back a new, empty instance.
            // Collections and sub-objects are loaded before AddToCache, so the cached instance
            // already carries them. A cache hit is returned as it is, without any of these steps.
            if (fetchedCategory.IsNew)
            {
                //Grab data from the data store.
                using (Providers.CategoryProvider provider = new Fenvolia.cSupport.Providers.CategoryProvider())
                {
                    fetchedCategory = provider.Get(identifier, loadSpan);
                }

                //Handle collection loading.
                if (fetchedCategory.LoadSpan.OtherCustomersToNotify.Load)
                {
                    // Each collection assignment is wrapped in SetLoadingStatus(true) and
                    // SetLoadingStatus(false). Keep that pair around any collection added here so
                    // the assignment happens as part of loading.
                    fetchedCategory.SetLoadingStatus(true);
                    fetchedCategory.OtherCustomersToNotify = CustomerCollectionService.GetOthersToNotify(fetchedCategory, fetchedCategory.LoadSpan.OtherCustomersToNotify);
                    fetchedCategory.SetLoadingStatus(false);
                }

                if (fetchedCategory.LoadSpan.OtherRepsToNotify.Load)
                {
                    fetchedCategory.SetLoadingStatus(true);
                    fetchedCategory.OtherRepsToNotify = SupportRepresentativeCollectionService.GetOthersToNotify(fetchedCategory, fetchedCategory.LoadSpan.OtherRepsToNotify);
                    fetchedCategory.SetLoadingStatus(false);
                }

                if (fetchedCategory.LoadSpan.Skills.Load)
                {
                    fetchedCategory.SetLoadingStatus(true);
                    fetchedCategory.Skills = SkillCollectionService.GetByCategory(fetchedCategory.Skills.LoadSpan, fetchedCategory);
                    fetchedCategory.SetLoadingStatus(false);
                }

                //Handle sub-object loading.
                if (fetchedCategory.LoadSpan.Parent.State == LoadSpanState.Loaded && !fetchedCategory.Parent.IsNew &&
                    fetchedCategory.LoadSpan.Parent.LoadProperties)
                {
                    // The parent is filled only when its load span is Loaded, it refers to a
                    // stored category and LoadProperties is set. Fill does not follow Parent, so
                    // only one level is filled, not the whole chain.
                    Fill(fetchedCategory.Parent);
                }

                if (fetchedCategory.LoadSpan.ServiceLevelAgreement.State == LoadSpanState.Loaded &&
                    !fetchedCategory.ServiceLevelAgreement.IsNew && fetchedCategory.LoadSpan.ServiceLevelAgreement.LoadProperties)
                {
                    ServiceLevelAgreementService.Fill(fetchedCategory.ServiceLevelAgreement);
                }

                if (fetchedCategory.LoadSpan.GroupsWithAccess.Load)
                {
                    fetchedCategory.SetLoadingStatus(true);
                    fetchedCategory.GroupsWithAccess =
                        GroupCollectionService.GetGroupsWithAccessForMember(fetchedCategory,
                                                                            fetchedCategory.LoadSpan.GroupsWithAccess);
                    fetchedCategory.SetLoadingStatus(false);
                }

                if (fetchedCategory.LoadSpan.Children.Load)
                {
                    fetchedCategory.SetLoadingStatus(true);
                    fetchedCategory.Children = CategoryCollectionService.GetCategoryChildren(fetchedCategory,
                                                                                             fetchedCategory.LoadSpan.
                                                                                                 Children);
                    fetchedCategory.SetLoadingStatus(false);
                }

                if (fetchedCategory.LoadSpan.AssociatedCorrespondenceTemplates.Load)
                {
                    fetchedCategory.SetLoadingStatus(true);
                    fetchedCategory.AssociatedCorrespondenceTemplates =
                        CorrespondenceTemplateCollectionService.GetTemplatesAssociatedWithCategory(
                            fetchedCategory, fetchedCategory.LoadSpan.AssociatedCorrespondenceTemplates);
                    fetchedCategory.SetLoadingStatus(false);
                }

                //Add object to cache.
                Data.Proxy.Config.SysConfig.Global.AddToCache(fetchedCategory);
            }

            return fetchedCategory;
        }
        #endregion

        #region Fill
        /// <summary>
        /// Completes the loadable properties of the specified <see cref="Category"/> entity that have not already 
        /// been filled and are marked to be loaded.
        /// </summary>
        /// <param name="category">The <see cref="Category"/> entity object to fill.</param>
        /// <exception cref="ArgumentNullException"><paramref name="category"/> is null.</exception>
        internal static void Fill(Category category)
        {
            //Validate parameters
            ValidateEntity(category, "category");

            // Nothing is loaded or cached unless the category's own LoadProperties is set.
            if (category.LoadSpan.LoadProperties)
            {
                using (Providers.CategoryProvider provider = new Fenvolia.cSupport.Providers.CategoryProvider())
                {
                    provider.Fill(category);
                }

                //Handle collection filling.
                if (category.LoadSpan.OtherCustomersToNotify.Load &&
                    category.LoadSpan.OtherCustomersToNotify.State != LoadSpanState.Dirty)
                {
                    // A collection whose load span state is Dirty is skipped so unsaved edits are
                    // not overwritten by stored values. A non-dirty collection is read again even
                    // if it was already loaded.
                    category.SetLoadingStatus(true);
                    category.OtherCustomersToNotify =
                        CustomerCollectionService.GetOthersToNotify(category, category.LoadSpan.OtherCustomersToNotify);
                    category.SetLoadingStatus(false);
                }

                if (category.LoadSpan.OtherRepsToNotify.Load && category.LoadSpan.OtherRepsToNotify.State != LoadSpanState.Dirty)
                {
                    category.SetLoadingStatus(true);
                    category.OtherRepsToNotify =
                        SupportRepresentativeCollectionService.GetOthersToNotify(category, category.LoadSpan.OtherRepsToNotify);
                    category.SetLoadingStatus(false);
                }

                if (category.LoadSpan.Skills.Load && category.LoadSpan.Skills.State != LoadSpanState.Dirty)
                {
                    category.SetLoadingStatus(true);
                    category.Skills = SkillCollectionService.GetByCategory(category.Skills.LoadSpan, category);
                    category.SetLoadingStatus(false);
                }

                if (category.LoadSpan.GroupsWithAccess.Load && category.LoadSpan.GroupsWithAccess.State != LoadSpanState.Dirty)
                {
                    category.SetLoadingStatus(true);
                    category.GroupsWithAccess = GroupCollectionService.GetGroupsWithAccessForMember(category,
                                                                                                    category.LoadSpan.
                                                                                                        GroupsWithAccess);
                    category.SetLoadingStatus(false);
                }

                if (category.LoadSpan.Children.Load && category.LoadSpan.Children.State != LoadSpanState.Dirty &&
                    category.LoadSpan.Children.State != LoadSpanState.Loaded)
                {
                    // Children are also skipped when already Loaded, unlike the other collections,
                    // which are re-read each time Fill runs.
                    category.SetLoadingStatus(true);
                    category.Children = CategoryCollectionService.GetCategoryChildren(category, category.LoadSpan.Children);
                    category.SetLoadingStatus(false);
                }

                if (category.LoadSpan.AssociatedCorrespondenceTemplates.Load)
                {
                    category.SetLoadingStatus(true);
                    category.AssociatedCorrespondenceTemplates =
                        CorrespondenceTemplateCollectionService.GetTemplatesAssociatedWithCategory(
                            category, category.LoadSpan.AssociatedCorrespondenceTemplates);
                    category.SetLoadingStatus(false);
                }

                //Add object to cache.
                Data.Proxy.Config.SysConfig.Global.AddToCache(category);
            }
        }
        #endregion

        #region Save
        /// <summary>
        /// Saves the specified <see cref="Category"/> entity to the repository.
        /// </summary>
        /// <param name="category">The <see cref="Category"/> entity to save.</param>
        /// <exception cref="ArgumentNullException"><paramref name="category"/> is null.</exception>
        public static void Save(Category category)
        {
            Save(category, RelatedEntitiesGroupSaveType.None);
        }

        /// <summary>
        /// Saves the specified <see cref="Category"/> entity to the repository.
        /// </summary>
        /// <param name="category">The <see cref="Category"/> entity to save.</param>
        /// <param name="groupsSaveType">The <see cref="RelatedEntitiesGroupSaveType"/> that determines how the related groups for
        /// the given category should be propogated.</param>
        /// <exception cref="ArgumentNullException"><paramref name="category"/> is null.</exception>
        public static void Save(Category category, RelatedEntitiesGroupSaveType groupsSaveType)
        {
            //Validate parameters
            ValidateEntity(category, "category", false);

            // Do not save anything if nothing is dirty.
            if (!category.LoadSpan.IsDirty)
            {
                // The dirty check comes before the field checks. A new category with nothing
                // assigned returns here without error and without saving.
                return;
            }

            //Validate the fields to save.
            if (category.IsNew && category.LoadSpan.Guid.State != LoadSpanState.Dirty)
            {
                // A new category must have both Guid and Entry assigned. An existing one may leave
                // them unchanged.
                throw new ArgumentException("The field is required and must be assigned a value.", "category.Guid");
            }
            
            if (category.LoadSpan.Guid.State == LoadSpanState.Dirty && category.Guid == Guid.Empty)
            {
                // Guid.Empty is rejected whenever Guid is assigned, for new and existing
                // categories alike.
                throw new ArgumentOutOfRangeException("category.Guid", category.Guid, "The value is not valid.");
            }

            if (category.IsNew && category.LoadSpan.Entry.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "category.Entry");
            }
            
            if (category.LoadSpan.Entry.State == LoadSpanState.Dirty)
            {
                if (category.Entry == null)
                {
                    throw new ArgumentNullException("category.Entry", "The parameter cannot be null.");
                }
                
                if (category.Entry == String.Empty)
                {
                    // Only null and the empty string are rejected. A value made of spaces passes.
                    throw new ArgumentOutOfRangeException("category.Entry", category.Entry, "The value is not valid.");
                }
            }

            try
            {
                // The category row and all its association writes share one transaction. Any
                // failure rolls all of them back.
                TransactionManager.BeginTransaction();

                //Process the save
                using (Data.Proxy.CategoryProxyService proxyService = new Fenvolia.cSupport.Data.Proxy.CategoryProxyService())
                {
                    // The category itself is written first, before its notification, skill, group
                    // and template links.
                    proxyService.Save(category);
                }

                //Save the others to notify.
                if (category.LoadSpan.OtherCustomersToNotify.State == LoadSpanState.Dirty)
                {
                    CustomerService.SaveOthersToNotify(category);
                }

                //Save the others to notify.
                if (category.LoadSpan.OtherRepsToNotify.State == LoadSpanState.Dirty)
                {
                    SupportRepresentativeService.SaveOthersToNotify(category);
                }

                //Save the skills
                if (category.LoadSpan.Skills.State == LoadSpanState.Dirty)
                {
                    SkillService.SaveSkills(category);
                }

                //Save the groups and add them to other categories depending on the groups save type.
                if (category.LoadSpan.GroupsWithAccess.State == LoadSpanState.Dirty)
                {
                    GroupService.SaveGroupsWithAccessForMember(category);

                    // groupsSaveType is applied only when GroupsWithAccess is dirty. With None,
                    // changes stay on this category alone.
                    if (groupsSaveType == RelatedEntitiesGroupSaveType.Push)
                    {
                        PushGroupsWithAccess(category);
                    }
                    else if (groupsSaveType == RelatedEntitiesGroupSaveType.Merge)
                    {
                        MergeGroupsWithAccess(category);
                    }
                }

                //Save the associated correspondence templates
                if (category.LoadSpan.AssociatedCorrespondenceTemplates.State == LoadSpanState.Dirty)
                {
                    SaveAssociatedCorrespondenceTemplates(category);
                }

                // Load span statuses are reset only after a commit. On failure they stay dirty, so
                // saving the same instance again retries the same changes.
                TransactionManager.ActiveTransaction.Commit();
            }
            catch (DuplicateEntryException)
            {
                if (TransactionManager.InTransaction)
                {
                    // A duplicate entry is rolled back without passing the exception to Rollback,
                    // while all other failures pass it. Both paths rethrow with the original
                    // stack.
                    TransactionManager.ActiveTransaction.Rollback();
                }

                throw;
            }
            catch (Exception e)
            {
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback(e);
                }

                throw;
            }

            //Update the load span statuses for the given object.
            UpdateDirtyLoadSpanStatuses(category.LoadSpan);
        }

        /// <summary>
        /// Performs a save against the specified <see cref="Category"/> entity instance, checking for duplicates only when needed,
        /// and also in regard to relationships within the entire entity group.
        /// </summary>
        /// <description>
        /// This is the preferred method of saving a developer should use to save a category. It will save all relevant objects within 
        /// the entity group, but only when needed. Definition of a 'needed' check is the following:
        /// - duplicate checking when Entry or Parent has changed.
        /// - identify when duplication in Name would occur and throw an exception.
        /// - other entity group handling, such as setting HasChildren on the parent, where applicable.
        /// </description>
        /// <param name="category">The <see cref="Category"/> entity to save.</param>
        public static void NewSave(Category category)
        {
            NewSave(category, RelatedEntitiesGroupSaveType.None);
        }

        /// <summary>
        /// Performs a save against the specified <see cref="Category"/> entity instance, checking for duplicates only when needed,
        /// and also in regard to relationships within the entire <see cref="Category"/> entity group.
        /// </summary>
        /// <param name="category">The <see cref="Category"/> entity to save.</param>
        /// <param name="groupsSaveType">The <see cref="RelatedEntitiesGroupSaveType"/> that determines how the related groups for
        /// the given category should be propogated.</param>
        public static void NewSave(Category category, RelatedEntitiesGroupSaveType groupsSaveType)
        {
            //Validate parameters
            ValidateEntity(category, "category", false);

            // Do not save anything if nothing is dirty.
            if (!category.LoadSpan.IsDirty)
            {
                return;
            }

            #region Validate fields
            // saveSelf controls only the duplicate lookup. The insert or update below runs on
            // every dirty save. It starts true for a new category.
            Boolean saveSelf = category.IsNew;
            Category duplicateEntity = null;
            //Validate the fields to save.
            if (category.IsNew && category.LoadSpan.Guid.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "category.Guid");
            }

            if (category.LoadSpan.Guid.State == LoadSpanState.Dirty && category.Guid == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException("category.Guid", category.Guid, "The value is not valid.");
            }

            if (category.IsNew && category.LoadSpan.Entry.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "category.Entry");
            }

            if (category.LoadSpan.Entry.State == LoadSpanState.Dirty)
            {
                if (category.Entry == null)
                {
                    throw new ArgumentNullException("category.Entry", "The parameter cannot be null.");
                }

                if (category.Entry == String.Empty)
                {
                    throw new ArgumentOutOfRangeException("category.Entry", category.Entry, "The value is not valid.");
                }
            }
            #endregion

            // determine if a duplicate check is required by checking the fields that have changed
            if (category.LoadSpan.Entry.State == LoadSpanState.Dirty) { saveSelf = true; }
            // An existing category is checked for duplicates only when Entry or Parent changed. A
            // change to collections alone skips the lookup.
            if (category.LoadSpan.Parent.State == LoadSpanState.Dirty) { saveSelf = true; }

            try
            {
                TransactionManager.BeginTransaction();

                using (Providers.CategoryProvider categoryProvider = new Fenvolia.cSupport.Providers.CategoryProvider())
                {
                    #region duplicate entity checking
                    if (saveSelf)
                    {
                        // Entry and Parent are marked for loading so both are available to the
                        // lookup and to the exception parameters below.
                        category.LoadSpan.Entry.Load = true;
                        category.LoadSpan.Parent.Load = true;

                        CategoryLoadSpan loadSpan = new CategoryLoadSpan(false);
                        duplicateEntity = categoryProvider.GetDuplicateEntity(category, loadSpan);
                    }

                    if (duplicateEntity != null)
                    {
                        // The exception carries the Entry and Parent values. It is thrown inside
                        // the try, so the transaction is rolled back before the exception reaches
                        // the caller.
                        var dEx = new DuplicateEntryException("Duplicate entry found.");
                        dEx.Parameters.Add("Entry", category.Entry.ToString());
                        dEx.Parameters.Add("Parent", category.Parent.ToString());
                        throw dEx;
                    }
                    #endregion

                    #region self saving
                    if (category.IsNew)
                    {
                        categoryProvider.Insert(category);

                        // A new category with a stored parent sets HasChildren on that parent and
                        // updates the parent in the same transaction. This lets a later push or
                        // merge on that parent reach it.
                        if (!category.Parent.IsNew)
                        {
                            category.Parent.HasChildren = true;
                            categoryProvider.Update(category.Parent);
                        }
                    }
                    else
                    {
                        categoryProvider.Update(category);
                    }
                    #endregion
                }

                //Save the others to notify.
                if (category.LoadSpan.OtherCustomersToNotify.State == LoadSpanState.Dirty)
                {
                    // This path writes customers and reps to notify, skills, groups and
                    // correspondence templates.
                    CustomerService.SaveOthersToNotify(category);
                }

                //Save the others to notify.
                if (category.LoadSpan.OtherRepsToNotify.State == LoadSpanState.Dirty)
                {
                    SupportRepresentativeService.SaveOthersToNotify(category);
                }

                //Save the skills
                if (category.LoadSpan.Skills.State == LoadSpanState.Dirty)
                {
                    SkillService.SaveSkills(category);
                }

                //Save the groups and add them to other categories depending on the groups save type.
                if (category.LoadSpan.GroupsWithAccess.State == LoadSpanState.Dirty)
                {
                    GroupService.SaveGroupsWithAccessForMember(category);

                    if (groupsSaveType == RelatedEntitiesGroupSaveType.Push)
                    {
                        PushGroupsWithAccess(category);
                    }
                    else if (groupsSaveType == RelatedEntitiesGroupSaveType.Merge)
                    {
                        MergeGroupsWithAccess(category);
                    }
                }

                //Save the associated correspondence templates
                if (category.LoadSpan.AssociatedCorrespondenceTemplates.State == LoadSpanState.Dirty)
                {
                    SaveAssociatedCorrespondenceTemplates(category);
                }

                TransactionManager.ActiveTransaction.Commit();
            }
            catch (Exception e)
            {
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback(e);
                }

                throw;
            }

            //Update the load span statuses for the given object.
            UpdateDirtyLoadSpanStatuses(category.LoadSpan);
        }

        /// <summary>
        /// Pushes the groups with access from the given <paramref name="category"/> to all child categories. It is expected that the
        /// given <paramref name="category"/> has already been saved prior to this method being called.
        /// </summary>
        /// <param name="category">The <see cref="Category"/> object to push the groups with access for.</param>
        public static void PushGroupsWithAccess(Category category)
        {
            // The stored HasChildren flag decides. No child lookup happens when it is false. The
            // category must already be saved.
            if (category.HasChildren)
            {
                Fenvolia.cSupport.Entities.LoadSpans.CategoryLoadSpan cLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.CategoryLoadSpan(false);
                // Only GroupsWithAccess is marked for loading on the children, since that is the
                // one collection written back.
                cLoadSpan.GroupsWithAccess.Load = true;

                foreach (Category cChild in CategoryCollectionService.GetAllChildCategories(category, cLoadSpan))
                {
                    // Push replaces each child's groups with this category's set, dropping groups
                    // the parent lacks. For example, parent {G1} and child {G2} leaves the child
                    // with {G1}.
                    cChild.GroupsWithAccess = category.GroupsWithAccess;
                    GroupService.SaveGroupsWithAccessForMember(cChild);
                }
            }
        }

        /// <summary>
        /// Merges the groups with access from the given <paramref name="category"/> to all child categories. It is expected that the
        /// given <paramref name="category"/> has already been saved prior to this method being called.
        /// </summary>
        /// <param name="category">The <see cref="Category"/> object to merge the groups with access for.</param>
        public static void MergeGroupsWithAccess(Category category)
        {
            if (category.HasChildren)
            {
                Fenvolia.cSupport.Entities.LoadSpans.CategoryLoadSpan cLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.CategoryLoadSpan(false);
                cLoadSpan.GroupsWithAccess.Load = true;

                foreach (Category cChild in CategoryCollectionService.GetAllChildCategories(category, cLoadSpan))
                {
                    foreach (Group grp in category.GroupsWithAccess)
                    {
                        // Merge only adds groups. Parent {G1} and child {G2} leaves the child with
                        // {G1, G2}. Groups are never removed, and each child is saved even when
                        // nothing was added.
                        if (!cChild.GroupsWithAccess.Contains(grp))
                        {
                            cChild.GroupsWithAccess.Add(grp);
                        }
                    }

                    GroupService.SaveGroupsWithAccessForMember(cChild);
                }
            }
        }
        #endregion

        #region Delete
        /// <summary>
        /// Deletes the specified <see cref="Category"/> entity from the repository.
        /// </summary>
        /// <param name="category">The <see cref="Category"/> entity to delete.</param>
        /// <exception cref="ArgumentNullException"><paramref name="category"/> is null.</exception>
        public static void Delete(Category category)
        {
            //Validate parameters
            ValidateEntity(category, "category");

            try
            {
                TransactionManager.BeginTransaction();

                using (Data.Proxy.CategoryProxyService proxyService = new Fenvolia.cSupport.Data.Proxy.CategoryProxyService())
                {
                    try
                    {
                        // Children go first so their rows are gone before this category's own
                        // delete. A FenvoliaConstraintException from a child delete is caught
                        // inside DeleteChildCategories, which marks that child pending deletion
                        // instead.
                        DeleteChildCategories(category);
                        
                        proxyService.Delete(category);
                    }
                    catch (FenvoliaConstraintException)
                    {
                        //The object could not be deleted, so follow a less efficient
                        //route where we attempt to mark the category as pending deletion.

                        category.LoadSpan.PendingDeletion.Load = true;

                        // PendingDeletion was marked for loading just before this read. A category
                        // already pending deletion is left unchanged, and nothing further is done
                        // for it.
                        if (!category.PendingDeletion)
                        {
                            //Set the data to 'Pending Deletion'.
                            category.PendingDeletion = true;
                            // The flag is saved through the same proxy service inside the open
                            // transaction, so a later failure rolls back the mark as well.
                            proxyService.Save(category);

                            //Remove it from the parent if necessary. We need
                            //to retrieve a new instance so a stack overflow does not 
                            //occur as irt references children.
                            if (!category.Parent.IsNew)
                            {
                                Category parent = Get(category.Parent.Identifier, new Fenvolia.cSupport.Entities.LoadSpans.CategoryLoadSpan(true));
                                parent.Children.Remove(category);
                                // HasChildren is recomputed from what is left. For example, a
                                // parent with children {X, this} ends with {X} and stays true,
                                // while {this} alone ends empty and false.
                                parent.HasChildren = parent.Children.Count > 0;

                                proxyService.Save(parent);
                            }

                            //We also want to delete the OthersToNotify entries, others we'll
                            //have constraints on this entity when we attempt to delete
                            //the object in the future and it's still referenced here.
                            CustomerService.RemoveOthersToNotify(category);
                        }
                    }

                    //If the category was marked for deletion already, we don't
                    //want to delete the custom fields.
                    if (category.LoadSpan.PendingDeletion.State != LoadSpanState.Unloaded && !category.PendingDeletion)
                    {
                        // This runs only when PendingDeletion has been loaded and is false. The
                        // constraint path above sets it to true, so a category that is only marked
                        // keeps its custom fields. A category that was already pending deletion
                        // before this call keeps them too.
                        DeleteCustomFields(category);
                    }
                }

                TransactionManager.ActiveTransaction.Commit();
            }
            catch (Exception e)
            {
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback(e);
                }

                throw;
            }
        }
        #endregion


        #region CanGroupAccessCategory
        /// <summary>
        /// Determines whether or not the given <paramref name="group"/> has access to the category based upon
        /// the groups with access being applied to this as well as any parents in the hierarchy. 
        /// </summary>
        /// <param name="category">The <see cref="Category"/> object to use for determining access.</param>
        /// <param name="group">The <see cref="Group"/> object to determine if access is being granted for.</param>
        /// <returns><strong>True</strong> if access is granted; <strong>false</strong> otherwise.</returns>
        public static Boolean CanGroupAccessCategory(Category category, Group group)
        {
            //Determine if the current category has any group restrictions.
            if (category.HasGroupAccessRestrictions(group.GroupType) && !category.GroupsWithAccess.Contains(group))
            {
                // A category restricts only groups of the same GroupType. A denial at any level
                // ends the walk, while a grant here still needs every ancestor to agree. Example:
                // root unrestricted, B restricted to {G1}, C under B unrestricted. G2 on C passes
                // at C, is denied at B, so the result is false.
                return false;
            } 

            //No restrictions, or the group was in the restricted group set. Check the parent for confirmation
            //of whether or not access is granted.
            category.LoadSpan.Parent.Load = true;

            // Parent is marked for loading on the caller's own load span, so the passed category
            // is changed by this check. The walk stops at the first category whose Parent IsNew,
            // which is taken as the top.
            if (!category.Parent.IsNew)
            {
                CategoryLoadSpan parentLoadSpan = new CategoryLoadSpan(true);
                parentLoadSpan.Parent.Load = true;
                parentLoadSpan.GroupsWithAccess.Load = true;
                parentLoadSpan.GroupsWithAccess.GroupType.Load = true;

                // The parent load span loads Parent, its groups and their GroupType so the next
                // level can run the same checks. Recursion depth equals the depth of the
                // hierarchy.
                return CanGroupAccessCategory(Get(category.Parent.Identifier, parentLoadSpan), group);
            }

            // Otherwise, the parent is the top of the hierarchy. Return grant.
            return true;
        }
        #endregion

        #region CanGroupsAccessCategory
        /// <summary>
        /// Determines if access is to be granted for the category provided to any of the <see cref="Group"/>s that have been provided.
        /// </summary>
        /// <param name="category">The <see cref="Category"/> object to determine access for.</param>
        /// <param name="groups">The <see cref="GroupCollection"/> object containing the <see cref="Group"/> objects to determine access for.</param>
        /// <param name="groupType">The <see cref="GroupTypes"/> type for auto-inserted groups, for proper hierarchy-determination.</param>
        /// <returns><strong>True</strong> if access is granted for any <see cref="Group"/> object in the <see cref="GroupCollection"/>; <strong>false</strong> otherwise.</returns>
        public static Boolean CanGroupsAccessCategory(Category category, GroupCollection groups, GroupTypes groupType)
        {
            // Any single group that passes grants access. An empty collection skips the loop and
            // falls through to the placeholder check.
            if (groups.Count > 0)
            {
                foreach (Group grp in groups)
                {
                    if (CanGroupAccessCategory(category, grp))
                    {
                        return true;
                    }
                }

                return false;
            }
            
            GroupLoadSpan groupLoadSpan = new GroupLoadSpan(true);
            groupLoadSpan.GroupType.Load = true;
            
            // With no groups, a placeholder of groupType with identifier 0 is checked, so the
            // result turns on the restrictions for that type along the hierarchy.
            var tmpGroup = new Group(0, groupLoadSpan);
            tmpGroup.GroupType = groupType;
            return CanGroupAccessCategory(category, tmpGroup);
        }
        #endregion


        #region SaveOthersToNotify
        /// <summary>
        /// Saves the contents of the <see cref="IOthersToNotifyContainer.OtherCustomersToNotify"/> collection, making the
        /// pertinent associations between the <paramref name="othersToNotifyContainer"/> and the <see cref="Customer"/> objects in the
        /// collection.
        /// </summary>
        /// <param name="othersToNotifyContainer">The <see cref="IOthersToNotifyContainer"/> object to save the <see cref="Customer"/> associations for.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="othersToNotifyContainer"/> parameter is null.</exception>
        public static void SaveOthersToNotify(IOthersToNotifyContainer othersToNotifyContainer)
        {
            // Validation done inline to avoid namespace contamination.
            ValidateEntity((othersToNotifyContainer as EntityBase), "othersToNotifyContainer");

            // The stored links are compared against the collection. For example, persisted {A, B}
            // and collection {B, C} removes A, adds C and leaves B alone.
            CustomerCollection persisted = CustomerCollectionService.GetOthersToNotify(othersToNotifyContainer,
                                                                                       new CustomerLoadSpan(false));
            var toRemove = new CustomerCollection();
            foreach (Customer cust in persisted)
            {
                if (!othersToNotifyContainer.OtherCustomersToNotify.Contains(cust))
                {
                    toRemove.Add(cust);
                }
            }

            using (Providers.CustomerProvider provider = new Providers.CustomerProvider())
            {
                //Do removals.
                foreach (Customer cust in toRemove)
                {
                    provider.RemoveOtherToNotify(othersToNotifyContainer, cust);
                    // Removed customers are dropped from persisted too, so the insert pass
                    // compares only against what is still stored.
                    persisted.Remove(cust);
                }


                //Do inserts. Leave the deletes to the delete service method.
                foreach (Customer cust in othersToNotifyContainer.OtherCustomersToNotify)
                {
                    // persisted is not updated after an insert, so a customer listed twice in the
                    // collection is added twice.
                    if (!persisted.Contains(cust))
                    {
                        provider.AddOtherToNotify(othersToNotifyContainer, cust);
                    }
                }
            }
        }

        /// <summary>
        /// Internal implementation for manually removing others to notify in certain circumstances.
        /// </summary>
        /// <param name="othersToNotifyContainer">The <see cref="IOthersToNotifyContainer"/> object to remove the <see cref="Customer"/> associations for.</param>
        internal static void RemoveOthersToNotify(IOthersToNotifyContainer othersToNotifyContainer)
        {
            // Validation done inline to avoid namespace contamination.
            ValidateEntity((othersToNotifyContainer as EntityBase), "othersToNotifyContainer");

            using (Providers.CustomerProvider provider = new Providers.CustomerProvider())
            {
                provider.RemoveOthersToNotify(othersToNotifyContainer);
            }
        }
        #endregion

        #region SaveAssociatedCorrespondenceTemplates
        /// <summary>
        /// Saves the contents of the <see cref="Category.AssociatedCorrespondenceTemplates"/> collection, making the
        /// pertinent associations betwee the <paramref name="category"/> and the <see cref="CorrespondenceTemplate"/> objects
        /// in the collection.
        /// </summary>
        /// <param name="category">The <see cref="Category"/> object to save the <see cref="CorrespondenceTemplate"/> associations for.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="category"/> parameter is null.</exception>
        public static void SaveAssociatedCorrespondenceTemplates(Category category)
        {
            ValidateEntity(category, "category");

            // This uses the same comparison as SaveOthersToNotify. Stored links missing from the
            // collection are removed, new ones are added, and shared ones are left alone.
            CorrespondenceTemplateCollection persisted = CorrespondenceTemplateCollectionService.GetTemplatesAssociatedWithCategory(category,
                new CorrespondenceTemplateLoadSpan(false));

            var toRemove = new CorrespondenceTemplateCollection();
            foreach (CorrespondenceTemplate template in persisted)
            {
                if (!category.AssociatedCorrespondenceTemplates.Contains(template))
                {
                    toRemove.Add(template);
                }
            }

            using (Providers.CorrespondenceTemplateProvider provider = new Providers.CorrespondenceTemplateProvider())
            {
                //Do removals.
                foreach (CorrespondenceTemplate template in toRemove)
                {
                    provider.RemoveTemplateCategoryAssociation(template, category);
                    persisted.Remove(template);
                }

                //Do inserts.
                foreach (CorrespondenceTemplate template in category.AssociatedCorrespondenceTemplates)
                {
                    if (!persisted.Contains(template))
                    {
                        provider.AddTemplateCategoryAssociation(template, category);
                    }
                }
            }
        }
        #endregion

        #region DeleteCustomFields
        /// <summary>
        /// Deletes the custom fields that belong to the custom field collection of the given <paramref name="category"/>.
        /// </summary>
        /// <param name="category">The <see cref="Category"/> object to delete the custom fields for.</param>
        private static void DeleteCustomFields(Category category)
        {
            using (Data.Proxy.CustomFieldProxyService proxyService = new Fenvolia.cSupport.Data.Proxy.CustomFieldProxyService())
            {
                DataSet customFields = proxyService.GetCustomFieldsInCollection(category.CustomFieldCollectionIdentifier);
                // Fields are deleted one at a time from the rows of the first table. An empty
                // table deletes nothing.
                for (int i = 0; i < customFields.Tables[0].Rows.Count; i++)
                {
                    int customFieldIdentifier = (int)customFields.Tables[0].Rows[i]["ID"];
                    proxyService.DeleteCustomField(customFieldIdentifier);
                }
            }
        }
        #endregion

        #region DeleteChildCategories
        /// <summary>
        /// Deletes all child categories of the given <paramref name="category"/>, marking those that cannot be
        /// deleted as pending deletion.
        /// </summary>
        /// <param name="category">The <see cref="Category"/> object to delete the child categories for.</param>
        private static void DeleteChildCategories(Category category)
        {
            using (Data.Proxy.CategoryProxyService proxyService = new Fenvolia.cSupport.Data.Proxy.CategoryProxyService())
            {
                foreach (Category child in CategoryCollectionService.GetAllChildCategories(category, new CategoryLoadSpan(true)))
                {
                    try
                    {
                        // If the category itself appears among its own children, this reference
                        // check keeps it from recursing into itself without end. It is still
                        // deleted below.
                        if (!Object.ReferenceEquals(child, category))
                        {
                            DeleteChildCategories(child);
                        }

                        // Descendants are deleted before this child. Custom fields are removed
                        // only after the row delete succeeds, so a child that hits a constraint
                        // keeps its custom fields.
                        proxyService.Delete(child);
                        DeleteCustomFields(child);
                    }
                    catch (FenvoliaConstraintException)
                    {
                        // A blocked child is marked pending deletion once and loses its customer
                        // notification links. The loop then carries on, so one blocked child does
                        // not stop the rest.
                        if (!child.PendingDeletion)
                        {
                            child.PendingDeletion = true;
                            proxyService.Save(child);
                            CustomerService.RemoveOthersToNotify(child);
                        }
                    }
                }
            }
        }
        #endregion
    }
    #endregion
}
