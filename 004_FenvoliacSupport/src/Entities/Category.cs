/*
 * Represents a support category that sits in a chain of parents and loads its related lists only
 * when they are read. Each relation getter checks that relation's state in the category's
 * LoadSpan. When the entity is neither new nor loading and the state is Empty, the getter flags
 * the relation for loading, logs the lazy load and calls Services.CategoryService.Fill on the
 * category. Getters and setters make each related collection share its LoadSpan member with the
 * category, and they copy the category's read-only flag down to it. Hierarchy lists, string forms
 * and the service level agreement are worked out by walking Parent links upward until a category
 * reports IsNew.
 */
using System;
using System.Collections;

using Fenvolia.Data;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

using Fenvolia.cSupport.Utilities;

namespace Fenvolia.cSupport.Entities {
    public class Category : CategoryBase, IOthersToNotifyContainer, IGroupWithAccessMember {
        /// <summary>
        /// These fields back the lazily loaded relations. Once a collection is non-null, the
        /// getters and setters make its LoadSpan the same object as the matching member of this
        /// category's LoadSpan.
        /// </summary>
        private CustomerCollection otherCustomersToNotify;
        protected SupportRepresentativeCollection otherRepsToNotify;
        protected CorrespondenceTemplateCollection associatedCorrespondenceTemplates;
        private ServiceLevelAgreement serviceLevelAgreement;
        private SkillCollection skills;
        protected GroupCollection groupsWithAccess;
        protected CategoryCollection children;

        public Category() : base(0) {
        }

        /// <summary>
        /// Each instance gets its own new CategoryLoadSpan, so load flags set on one category's
        /// span never reach another's. GetParentCategories depends on this to return independent
        /// instances.
        /// </summary>
        public Category(int identifier)
            : base(identifier, new CategoryLoadSpan(false)) {
        }

        /// <summary>
        /// Lets the caller choose which members are flagged for loading. The web-service conversion
        /// uses this to prepare a parent's span.
        /// </summary>
        public Category(int identifier, CategoryLoadSpan categoryLoadSpan) : base(identifier, categoryLoadSpan) {}

        public CustomerCollection OtherCustomersToNotify {
            get {
                // Loading happens only for a persisted entity that is not already being filled and
                // whose relation state is still Empty. A new entity, or one in the middle of a
                // load, just gets the local field.
                if (!this.IsLoading && !this.IsNew && (this.LoadSpan.OtherCustomersToNotify.State == LoadSpanState.Empty)) {
                    // The log entry and the flag are written only the first time. Once Load is
                    // set, a later Empty state calls Fill again without logging again.
                    if (!this.LoadSpan.OtherCustomersToNotify.Load) {
                        LogLazyLoad();
                        this.LoadSpan.OtherCustomersToNotify.Load = true;
                    }
                    Services.CategoryService.Fill(this);
                }

                // A null field is replaced by an empty collection, so callers never receive null.
                // Merge runs before the span is assigned, so any flags already on the new
                // collection's own span are folded into the category's member before the
                // collection starts sharing it.
                if (this.otherCustomersToNotify == null) {
                    this.otherCustomersToNotify = new CustomerCollection();
                    this.LoadSpan.OtherCustomersToNotify.Merge(this.otherCustomersToNotify.LoadSpan);
                    this.otherCustomersToNotify.LoadSpan = this.LoadSpan.OtherCustomersToNotify;
                    // Callers can add or remove entries, but the entities inside the list are
                    // marked read-only.
                    this.otherCustomersToNotify.IsListItemsReadOnly = true;

                    if (this.IsReadOnly) {
                        this.otherCustomersToNotify.IsReadOnly = true;
                    }
                }

                return this.otherCustomersToNotify;
            }
            set {
                // This check runs before any state or field is touched.
                this.VerifyIsEditable();

                CustomerCollection entityList = value;

                // A value assigned during a load marks the relation Loaded. Otherwise the relation
                // becomes Dirty if it was never loaded or if the reference changes. Assigning the
                // same instance again to a loaded relation leaves its state unchanged.
                if (this.IsLoading) {
                    this.LoadSpan.OtherCustomersToNotify.SetState(LoadSpanState.Loaded);
                } else if ((this.LoadSpan.OtherCustomersToNotify.State == LoadSpanState.Empty) ||
                    (this.otherCustomersToNotify != entityList)) {
                        this.LoadSpan.OtherCustomersToNotify.SetState(LoadSpanState.Dirty);
                    }

                this.otherCustomersToNotify = entityList;

                if (this.otherCustomersToNotify != null) {
                    // A collection is re-pointed only when its span differs. This stops the shared
                    // span from being merged into itself when the same instance is assigned again.
                    if (this.otherCustomersToNotify.LoadSpan != this.LoadSpan.OtherCustomersToNotify) {
                        this.LoadSpan.OtherCustomersToNotify.Merge(this.otherCustomersToNotify.LoadSpan);
                        this.otherCustomersToNotify.LoadSpan = this.LoadSpan.OtherCustomersToNotify;
                    }

                    this.otherCustomersToNotify.IsListItemsReadOnly = true;

                    if (this.IsReadOnly) {
                        this.otherCustomersToNotify.IsReadOnly = true;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same lazy-load, span-sharing and read-only pattern as OtherCustomersToNotify.
        /// </summary>
        public SupportRepresentativeCollection OtherRepsToNotify {
            get {
                if (!this.IsLoading && !this.IsNew && (this.LoadSpan.OtherRepsToNotify.State == LoadSpanState.Empty)) {
                    if (!this.LoadSpan.OtherRepsToNotify.Load) {
                        LogLazyLoad();
                        this.LoadSpan.OtherRepsToNotify.Load = true;
                    }
                    Services.CategoryService.Fill(this);

                }

                if (this.otherRepsToNotify == null) {
                    this.otherRepsToNotify = new SupportRepresentativeCollection();
                    this.LoadSpan.OtherRepsToNotify.Merge(this.otherRepsToNotify.LoadSpan);
                    this.otherRepsToNotify.LoadSpan = this.LoadSpan.OtherRepsToNotify;
                    this.otherRepsToNotify.IsListItemsReadOnly = true;

                    if (this.IsReadOnly) {
                        this.otherRepsToNotify.IsReadOnly = true;
                    }
                }

                return this.otherRepsToNotify;
            }
            // Uses the same Loaded/Dirty rules as the OtherCustomersToNotify setter.
            set {
                this.VerifyIsEditable();

                SupportRepresentativeCollection entityList = value;

                if (this.IsLoading) {
                    this.LoadSpan.OtherRepsToNotify.SetState(LoadSpanState.Loaded);
                } else if ((this.LoadSpan.OtherRepsToNotify.State == LoadSpanState.Empty) ||
                    (this.otherRepsToNotify != entityList)) {
                        this.LoadSpan.OtherRepsToNotify.SetState(LoadSpanState.Dirty);
                    }

                this.otherRepsToNotify = entityList;

                if (this.otherRepsToNotify != null) {
                    if (this.otherRepsToNotify.LoadSpan != this.LoadSpan.OtherRepsToNotify) {
                        this.LoadSpan.OtherRepsToNotify.Merge(this.otherRepsToNotify.LoadSpan);
                        this.otherRepsToNotify.LoadSpan = this.LoadSpan.OtherRepsToNotify;
                    }

                    this.otherRepsToNotify.IsListItemsReadOnly = true;

                    if (this.IsReadOnly) {
                        this.otherRepsToNotify.IsReadOnly = true;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same lazy-load, span-sharing and read-only pattern as OtherCustomersToNotify.
        /// </summary>
        public CorrespondenceTemplateCollection AssociatedCorrespondenceTemplates {
            get {
                if (!this.IsLoading && !this.IsNew && (this.LoadSpan.AssociatedCorrespondenceTemplates.State == LoadSpanState.Empty)) {
                    if (!this.LoadSpan.AssociatedCorrespondenceTemplates.Load) {
                        LogLazyLoad();
                        this.LoadSpan.AssociatedCorrespondenceTemplates.Load = true;
                    }
                    Services.CategoryService.Fill(this);

                }

                if (this.associatedCorrespondenceTemplates == null) {
                    this.associatedCorrespondenceTemplates = new CorrespondenceTemplateCollection();
                    this.LoadSpan.AssociatedCorrespondenceTemplates.Merge(this.associatedCorrespondenceTemplates.LoadSpan);
                    this.associatedCorrespondenceTemplates.LoadSpan = this.LoadSpan.AssociatedCorrespondenceTemplates;
                    this.associatedCorrespondenceTemplates.IsListItemsReadOnly = true;

                    if (this.IsReadOnly) {
                        this.associatedCorrespondenceTemplates.IsReadOnly = true;
                    }
                }

                return this.associatedCorrespondenceTemplates;
            }
            // Uses the same Loaded/Dirty rules as the OtherCustomersToNotify setter.
            set {
                this.VerifyIsEditable();

                CorrespondenceTemplateCollection entityList = value;

                if (this.IsLoading) {
                    this.LoadSpan.AssociatedCorrespondenceTemplates.SetState(LoadSpanState.Loaded);
                } else if ((this.LoadSpan.AssociatedCorrespondenceTemplates.State == LoadSpanState.Empty) ||
                    (this.associatedCorrespondenceTemplates != entityList)) {
                        this.LoadSpan.AssociatedCorrespondenceTemplates.SetState(LoadSpanState.Dirty);
                    }

                this.associatedCorrespondenceTemplates = entityList;

                if (this.associatedCorrespondenceTemplates != null) {
                    if (this.associatedCorrespondenceTemplates.LoadSpan != this.LoadSpan.AssociatedCorrespondenceTemplates) {
                        this.LoadSpan.AssociatedCorrespondenceTemplates.Merge(this.associatedCorrespondenceTemplates.LoadSpan);
                        this.associatedCorrespondenceTemplates.LoadSpan = this.LoadSpan.AssociatedCorrespondenceTemplates;
                    }

                    this.associatedCorrespondenceTemplates.IsListItemsReadOnly = true;

                    if (this.IsReadOnly) {
                        this.associatedCorrespondenceTemplates.IsReadOnly = true;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the collections, this value is resolved by GetServiceLevelAgreement rather than
        /// by Fill. The result is written straight to the field, so the setter's state handling is
        /// skipped. A single entity is joined to the span through SetLoadSpan and SetReadOnly
        /// rather than through properties.
        /// </summary>
        public ServiceLevelAgreement ServiceLevelAgreement {
            get {
                if (!this.IsLoading && !this.IsNew && (this.LoadSpan.ServiceLevelAgreement.State == LoadSpanState.Empty)) {
                    if (!this.LoadSpan.ServiceLevelAgreement.Load) {
                        LogLazyLoad();
                        this.LoadSpan.ServiceLevelAgreement.Load = true;
                    }
                    this.serviceLevelAgreement = GetServiceLevelAgreement();
                }

                // If the field is still null, a new ServiceLevelAgreement is created, given the
                // category's span and made read-only along with the category.
                if (this.serviceLevelAgreement == null) {
                    this.serviceLevelAgreement = new ServiceLevelAgreement();
                    this.LoadSpan.ServiceLevelAgreement.Merge(this.serviceLevelAgreement.LoadSpan);
                    this.serviceLevelAgreement.SetLoadSpan(this.LoadSpan.ServiceLevelAgreement);

                    if (this.IsReadOnly) {
                        this.serviceLevelAgreement.SetReadOnly();
                    }
                }

                return this.serviceLevelAgreement;
            }
            set {
                this.VerifyIsEditable();

                ServiceLevelAgreement entityList = value;

                if (this.IsLoading) {
                    this.LoadSpan.ServiceLevelAgreement.SetState(LoadSpanState.Loaded);
                } else if ((this.LoadSpan.ServiceLevelAgreement.State == LoadSpanState.Empty) ||
                    (this.serviceLevelAgreement != entityList)) {
                        this.LoadSpan.ServiceLevelAgreement.SetState(LoadSpanState.Dirty);
                    }

                this.serviceLevelAgreement = entityList;

                if (this.serviceLevelAgreement != null) {
                    // As with the collections, a span is re-pointed only when it is not already
                    // the category's member.
                    if (this.serviceLevelAgreement.LoadSpan != this.LoadSpan.ServiceLevelAgreement) {
                        this.LoadSpan.ServiceLevelAgreement.Merge(this.serviceLevelAgreement.LoadSpan);
                        this.serviceLevelAgreement.SetLoadSpan(this.LoadSpan.ServiceLevelAgreement);
                    }

                    if (this.IsReadOnly) {
                        this.serviceLevelAgreement.SetReadOnly();
                    }
                }
            }
        }

        /// <summary>
        /// Recomputed on every read by walking the parent chain. Nothing is cached.
        /// </summary>
        public ArrayList HierarchyList {
            get {
                return GetHierarchyList();
            }
        }

        /// <summary>
        /// Recomputed on every read. Each read returns new Category instances.
        /// </summary>
        public CategoryCollection ParentCategories {
            get {
                return GetParentCategories();
            }
        }

        /// <summary>
        /// Recomputed on every read, keeping only categories that are available to customers.
        /// </summary>
        public ArrayList EudHierarchyList {
            get {
                return GetEudHierarchyList();
            }
        }

        /// <summary>
        /// Skills follows the same loading and span-sharing steps as the other relations. Unlike
        /// them, its items are not marked read-only, and it does not take the category's read-only
        /// flag in this getter or in SetReadOnly.
        /// </summary>
        public SkillCollection Skills {
            get {
                if (!this.IsLoading && !this.IsNew && (this.LoadSpan.Skills.State == LoadSpanState.Empty)) {
                    if (!this.LoadSpan.Skills.Load) {
                        LogLazyLoad();
                        this.LoadSpan.Skills.Load = true;
                    }
                    Services.CategoryService.Fill(this);

                }

                if (this.skills == null) {
                    this.skills = new SkillCollection();
                    this.LoadSpan.Skills.Merge(this.skills.LoadSpan);
                    this.skills.LoadSpan = this.LoadSpan.Skills;
                }

                return this.skills;
            }
            set {
                this.VerifyIsEditable();

                SkillCollection entityList = value;

                if (this.IsLoading) {
                    this.LoadSpan.Skills.SetState(LoadSpanState.Loaded);
                } else if ((this.LoadSpan.Skills.State == LoadSpanState.Empty) ||
                    (this.skills != entityList)) {
                        this.LoadSpan.Skills.SetState(LoadSpanState.Dirty);
                    }

                this.skills = entityList;

                // The null check and the span comparison are combined. A null value still sets the
                // state above but skips the span join.
                if ((this.skills != null) && (this.skills.LoadSpan != this.LoadSpan.Skills)) {
                    this.LoadSpan.Skills.Merge(this.skills.LoadSpan);
                    this.skills.LoadSpan = this.LoadSpan.Skills;
                }
            }
        }

        /// <summary>
        /// Uses the same lazy-load, span-sharing and read-only pattern as OtherCustomersToNotify.
        /// </summary>
        public GroupCollection GroupsWithAccess {
            get {
                if (!this.IsLoading && !this.IsNew && (this.LoadSpan.GroupsWithAccess.State == LoadSpanState.Empty)) {
                    if (!this.LoadSpan.GroupsWithAccess.Load) {
                        LogLazyLoad();
                        this.LoadSpan.GroupsWithAccess.Load = true;
                    }
                    Services.CategoryService.Fill(this);

                }

                if (this.groupsWithAccess == null) {
                    this.groupsWithAccess = new GroupCollection();
                    this.LoadSpan.GroupsWithAccess.Merge(this.groupsWithAccess.LoadSpan);
                    this.groupsWithAccess.LoadSpan = this.LoadSpan.GroupsWithAccess;
                    this.groupsWithAccess.IsListItemsReadOnly = true;

                    if (this.IsReadOnly) {
                        this.groupsWithAccess.IsReadOnly = true;
                    }
                }

                return this.groupsWithAccess;
            }
            set {
                this.VerifyIsEditable();

                GroupCollection entityList = value;

                if (this.IsLoading) {
                    this.LoadSpan.GroupsWithAccess.SetState(LoadSpanState.Loaded);
                } else if ((this.LoadSpan.GroupsWithAccess.State == LoadSpanState.Empty) ||
                    (this.groupsWithAccess != entityList)) {
                        this.LoadSpan.GroupsWithAccess.SetState(LoadSpanState.Dirty);
                    }

                this.groupsWithAccess = entityList;

                if (this.groupsWithAccess != null) {
                    if (this.groupsWithAccess.LoadSpan != this.LoadSpan.GroupsWithAccess) {
                        this.LoadSpan.GroupsWithAccess.Merge(this.groupsWithAccess.LoadSpan);
                        this.groupsWithAccess.LoadSpan = this.LoadSpan.GroupsWithAccess;
                    }

                    this.groupsWithAccess.IsListItemsReadOnly = true;

                    if (this.IsReadOnly) {
                        this.groupsWithAccess.IsReadOnly = true;
                    }
                }
            }
        }

        /// <summary>
        /// Reading GroupsWithAccess may trigger its lazy load. Setting GroupType on the shared span
        /// marks each group's type for loading before GetGroupsByType filters by it.
        /// </summary>
        public GroupCollection CustomerGroupsWithAccess {
            get {
                this.GroupsWithAccess.LoadSpan.GroupType.Load = true;
                return Services.GroupCollectionService.GetGroupsByType(this.GroupsWithAccess, GroupTypes.Customer);
            }
        }

        /// <summary>
        /// Uses the same steps as CustomerGroupsWithAccess, filtered on the Representative type.
        /// </summary>
        public GroupCollection RepGroupsWithAccess {
            get {
                this.GroupsWithAccess.LoadSpan.GroupType.Load = true;
                return Services.GroupCollectionService.GetGroupsByType(this.GroupsWithAccess, GroupTypes.Representative);
            }
        }

        /// <summary>
        /// Uses the same lazy-load, span-sharing and read-only pattern as OtherCustomersToNotify.
        /// </summary>
        public CategoryCollection Children {
            get {
                if (!this.IsLoading && !this.IsNew && (this.LoadSpan.Children.State == LoadSpanState.Empty)) {
                    if (!this.LoadSpan.Children.Load) {
                        LogLazyLoad();
                        this.LoadSpan.Children.Load = true;
                    }
                    Services.CategoryService.Fill(this);

                }

                if (this.children == null) {
                    this.children = new CategoryCollection();
                    this.LoadSpan.Children.Merge(this.children.LoadSpan);
                    this.children.LoadSpan = this.LoadSpan.Children;
                    this.children.IsListItemsReadOnly = true;

                    if (this.IsReadOnly) {
                        this.children.IsReadOnly = true;
                    }
                }

                return this.children;
            }
            set {
                this.VerifyIsEditable();

                CategoryCollection entityList = value;

                if (this.IsLoading) {
                    this.LoadSpan.Children.SetState(LoadSpanState.Loaded);
                } else if ((this.LoadSpan.Children.State == LoadSpanState.Empty) ||
                    (this.children != entityList)) {
                        this.LoadSpan.Children.SetState(LoadSpanState.Dirty);
                    }

                this.children = entityList;

                if (this.children != null) {
                    if (this.children.LoadSpan != this.LoadSpan.Children) {
                        this.LoadSpan.Children.Merge(this.children.LoadSpan);
                        this.children.LoadSpan = this.LoadSpan.Children;
                    }

                    this.children.IsListItemsReadOnly = true;

                    if (this.IsReadOnly) {
                        this.children.IsReadOnly = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns only this category's Entry, while ToString returns the whole path.
        /// </summary>
        public string DisplayName {
            get {
                return base.Entry;
            }
        }

        #region Web Service Support

        /// <summary>
        /// Copies the scalar fields one by one. From the parent, only the identifier is taken. The
        /// parent Category gets a span that flags the same fields plus Parent for loading, so those
        /// values are loaded on first read and are not copied from the web-service parent.
        /// </summary>
        public static explicit operator Category(WebServices.Entities.Category webServiceCategory) {
            Category category = new Category(webServiceCategory.Identifier);

            category.Guid = webServiceCategory.Guid;
            category.Entry = webServiceCategory.Entry;
            category.Level = webServiceCategory.Level;
            category.HasChildren = webServiceCategory.HasChildren;
            category.CallScript = webServiceCategory.CallScript;
            category.CustomFieldCollectionIdentifier = webServiceCategory.CustomFieldCollectionIdentifier;
            category.AvailableToCustomers = webServiceCategory.AvailableToCustomers;
            category.SlaID = webServiceCategory.SlaID;

            // A missing parent, or one with an identifier of 0 or below, leaves Parent unset.
            if (webServiceCategory.Parent != null && webServiceCategory.Parent.Identifier > 0) {
                CategoryLoadSpan categoryLoadSpanParent = new CategoryLoadSpan(false);
                categoryLoadSpanParent.Guid.Load = true;
                categoryLoadSpanParent.Entry.Load = true;
                categoryLoadSpanParent.Level.Load = true;
                categoryLoadSpanParent.HasChildren.Load = true;
                categoryLoadSpanParent.CallScript.Load = true;
                categoryLoadSpanParent.CustomFieldCollectionIdentifier.Load = true;
                categoryLoadSpanParent.AvailableToCustomers.Load = true;
                categoryLoadSpanParent.SlaID.Load = true;
                categoryLoadSpanParent.Parent.Load = true;

                category.Parent = new Category(webServiceCategory.Parent.Identifier, categoryLoadSpanParent);
            }

            return category;
        }

        #endregion

        #region Api support

        /// <summary>
        /// Carries over only Identifier, Entry and CustomFieldCollectionIdentifier. Every other
        /// member keeps the value the constructor gives it.
        /// </summary>
        public static explicit operator Category(Api.Entities.Category apiCategory) {
            return new Category(apiCategory.Identifier) {
                Entry = apiCategory.Entry,
                CustomFieldCollectionIdentifier = apiCategory.CustomFieldCollectionIdentifier,
            };
        }

        #endregion

        /// <summary>
        /// After the base marks the entity read-only, the otherCustomersToNotify, groupsWithAccess
        /// and children collections are marked too if they already exist. A collection still null
        /// at this point takes the flag in its getter when it is created.
        /// </summary>
        internal override void SetReadOnly() {
            base.SetReadOnly();
            if (this.otherCustomersToNotify != null) {
                this.otherCustomersToNotify.IsReadOnly = true;
            }

            if (this.groupsWithAccess != null) {
                this.groupsWithAccess.IsReadOnly = true;
            }

            if (this.children != null) {
                this.children.IsReadOnly = true;
            }
        }

        /// <summary>
        /// Each entry is prefixed with " - " and the first three characters are then removed. For
        /// Printers under Hardware, the builder holds " - Hardware - Printers" and the method
        /// returns "Hardware - Printers". A new category gives an empty string.
        /// </summary>
        public override string ToString() {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (string hierarchyItem in this.HierarchyList) {
                sb.Append(" - " + hierarchyItem.ToString());
            }
            if (sb.Length > 0) {
                sb.Remove(0, 3);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Works like ToString() with any separator, removing separator.Length leading characters.
        /// The separator must not be null once an entry has been appended, because its Length is
        /// read.
        /// </summary>
        public string ToString(string separator) {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (string hierarchyItem in this.HierarchyList) {
                sb.Append(separator + hierarchyItem.ToString());
            }
            if (sb.Length > 0) {
                sb.Remove(0, separator.Length);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Joins the customer-visible path with "&lt;br/&gt;" and removes the leading
        /// five-character tag.
        /// </summary>
        public string ToEudString() {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (string hierarchyItem in this.EudHierarchyList) {
                sb.Append("<br/>" + hierarchyItem.ToString());
            }
            if (sb.Length > 0) {
                sb.Remove(0, 5);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Walks from this category up the Parent chain and inserts each Entry at index 0, so the
        /// list runs from the top ancestor down to this category. Entry and Parent are flagged on
        /// each span before they are read. The walk stops at the first category reporting IsNew,
        /// which is not added.
        /// </summary>
        private ArrayList GetHierarchyList() {
            ArrayList hierarchyList = new ArrayList();
            if (!this.IsNew) {
                Category category = this;
                while (!category.IsNew) {
                    category.LoadSpan.Entry.Load = true;
                    category.LoadSpan.Parent.Load = true;
                    hierarchyList.Insert(0, category.Entry);
                    category = category.Parent;
                }
            }
            return hierarchyList;
        }

        /// <summary>
        /// Uses the same walk, but each step adds a new Category built from the identifier alone.
        /// The result holds fresh instances with their own spans rather than the objects in the
        /// chain, and it ends with an instance for this category itself.
        /// </summary>
        private CategoryCollection GetParentCategories() {
            CategoryCollection parentCategories = new CategoryCollection();
            if (!this.IsNew) {
                Category category = this;
                while (!category.IsNew) {
                    category.LoadSpan.Entry.Load = true;
                    category.LoadSpan.Parent.Load = true;
                    parentCategories.Insert(0, new Category(category.Identifier));
                    category = category.Parent;
                }
            }
            return parentCategories;
        }

        /// <summary>
        /// Uses the same walk, but adds an entry only when that category's AvailableToCustomers is
        /// true. Hidden categories are still passed through, so Hardware (visible), then Internal
        /// (hidden), then Printers (visible) gives Hardware, Printers.
        /// </summary>
        private ArrayList GetEudHierarchyList() {
            ArrayList hierarchyList = new ArrayList();
            if (!this.IsNew) {
                Category category = this;
                while (!category.IsNew) {
                    category.LoadSpan.Entry.Load = true;
                    category.LoadSpan.Parent.Load = true;
                    category.LoadSpan.AvailableToCustomers.Load = true;
                    if (category.AvailableToCustomers) {
                        hierarchyList.Insert(0, category.Entry);
                    }
                    category = category.Parent;
                }
            }
            return hierarchyList;
        }

        /// <summary>
        /// Uses this category's own SlaID when it is above zero. Otherwise it walks up the parents
        /// and takes the first positive SlaID it finds. For example, own SlaID 0, parent 0 and
        /// grandparent 7 gives agreement 7. Either way the agreement is built with this category's
        /// ServiceLevelAgreement span. If no category in the chain has a positive SlaID, a new
        /// ServiceLevelAgreement with no identifier is returned.
        /// </summary>
        private ServiceLevelAgreement GetServiceLevelAgreement() {
            ServiceLevelAgreement serviceLevelAgreement = new ServiceLevelAgreement();
            if (this.SlaID <= 0) {
                Category category = this;
                while (!category.IsNew) {
                    // Both flags are set before SlaID and Parent are read on each ancestor.
                    category.LoadSpan.SlaID.Load = true;
                    category.LoadSpan.Parent.Load = true;
                    if (category.SlaID > 0) {
                        serviceLevelAgreement = new ServiceLevelAgreement(category.SlaID, this.LoadSpan.ServiceLevelAgreement);
                        break;
                    }
                    category = category.Parent;
                }
            } else {
                serviceLevelAgreement = new ServiceLevelAgreement(this.SlaID, this.LoadSpan.ServiceLevelAgreement);
            }
            return serviceLevelAgreement;
        }

        /// <summary>
        /// Returns true when the category lists at least one access group of the given type.
        /// Customer checks the customer groups, and every other value checks the representative
        /// groups. An empty list means no restriction and returns false.
        /// </summary>
        public bool HasGroupAccessRestrictions(GroupTypes groupType) {
            this.GroupsWithAccess.LoadSpan.GroupType.Load = true;
            if (groupType == GroupTypes.Customer) {
                if (this.CustomerGroupsWithAccess.Count < 1) {
                    return false;
                }
            } else if (this.RepGroupsWithAccess.Count < 1) {
                return false;
            }
            return true;
        }
    }
}
