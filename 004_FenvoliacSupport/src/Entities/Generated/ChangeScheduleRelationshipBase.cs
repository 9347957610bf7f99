/*
 * Base of the entity linking a parent Change to a child Change, using the same load-span scheme as
 * the schedule base. On a persisted entity whose span entry is Unloaded, each of the two
 * properties fills lazily through ChangeScheduleRelationshipService.Fill. Each property never
 * returns null and shares its span node with the Change it returns. SetReadOnly passes read-only
 * status down to whichever of the two Change objects is present.
 */
using System;
using System.Xml.Serialization;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
    /// <summary>
    /// Represents the base of the ChangeScheduleRelationship Entity.
    /// </summary>
    public abstract class ChangeScheduleRelationshipBase 
        : EntityBase
    {	
        #region Fields
        /// <summary>
        /// These are null until set or filled; the getters substitute a read-only placeholder
        /// Change.
        /// </summary>
        protected Change parent;
		protected Change child;
        /// <summary>
        /// Private, so after construction it changes only through SetLoadSpan, which rejects null,
        /// or the null check in LoadSpan.
        /// </summary>
        private ChangeScheduleRelationshipLoadSpan loadSpan;
        #endregion Fields

        #region Constructors

        public ChangeScheduleRelationshipBase()
            : this(0) { }

        public ChangeScheduleRelationshipBase(int identifier)
            : this(identifier, null) { }

        public ChangeScheduleRelationshipBase(int identifier, ChangeScheduleRelationshipLoadSpan changeScheduleRelationshipLoadSpan)
            : base(identifier)
        {
            // A null argument gives a fresh span built with false. Otherwise a new span is
            // constructed from the given one, and that new instance is stored.
            if (changeScheduleRelationshipLoadSpan == null)
                loadSpan = new ChangeScheduleRelationshipLoadSpan(false);
            else
                loadSpan = new ChangeScheduleRelationshipLoadSpan(changeScheduleRelationshipLoadSpan);
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Returns the load span.
        /// </summary>
        public ChangeScheduleRelationshipLoadSpan LoadSpan
        {
            get
            {
                if (loadSpan == null)
                    loadSpan = new ChangeScheduleRelationshipLoadSpan(false);

                return loadSpan;
            }
        }

        /// <summary>
        /// Represents the relationship of this ChangeScheduleRelationship.Parent to a Change.
        /// </summary>
        public virtual Change Parent
        {
            get
            {
                // Fetches only for a persisted entity outside loading whose Parent entry is
                // Unloaded. LogLazyLoad is skipped once the Load flag is already true.
                if (!IsLoading && !IsNew && LoadSpan.Parent.State == LoadSpanState.Unloaded)
                {
                    if (!LoadSpan.Parent.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.Parent.Load = true;
                    }
                    // The cast throws InvalidCastException if this instance is not a
                    // ChangeScheduleRelationship.
                    ChangeScheduleRelationshipService.Fill((ChangeScheduleRelationship)this);
                }

                if ((object)parent == null)
                {
                    // The placeholder's span is merged into the Parent node and then replaced by
                    // it, so both share one span object. The placeholder stays in the field for
                    // later reads.
                    parent = new Change();
                    LoadSpan.Parent.Merge(parent.LoadSpan);
                    parent.SetLoadSpan(LoadSpan.Parent);
                    parent.SetReadOnly();
                }

                return parent;
            }
            set
            {
                this.VerifyIsEditable();
                Change parent = value;

                // Unlike the schedule base, there is no comparison here. Any assignment outside
                // loading marks the entry Dirty, even reassigning the same Change or null.
                if (IsLoading)
                    LoadSpan.Parent.SetState(LoadSpanState.Loaded);
                else
                    LoadSpan.Parent.SetState(LoadSpanState.Dirty);

                this.parent = parent;

                if ((object)this.parent != null)
                {
                    // Skips the merge when the Change already uses this node, so the node is never
                    // merged into itself.
                    if (!object.ReferenceEquals(this.parent.LoadSpan, LoadSpan.Parent))
                    {
                        LoadSpan.Parent.Merge(this.parent.LoadSpan);
                        this.parent.SetLoadSpan(LoadSpan.Parent);
                    }
                    this.parent.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// Represents the relationship of this ChangeScheduleRelationship.Child to a Change.
        /// </summary>
        public virtual Change Child
        {
            get
            {
                // Child mirrors Parent step for step, using the Child span node.
                if (!IsLoading && !IsNew && LoadSpan.Child.State == LoadSpanState.Unloaded)
                {
                    if (!LoadSpan.Child.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.Child.Load = true;
                    }
                    ChangeScheduleRelationshipService.Fill((ChangeScheduleRelationship)this);
                }

                if ((object)child == null)
                {
                    child = new Change();
                    LoadSpan.Child.Merge(child.LoadSpan);
                    child.SetLoadSpan(LoadSpan.Child);
                    child.SetReadOnly();
                }

                return child;
            }
            set
            {
                this.VerifyIsEditable();
                Change child = value;

                if (IsLoading)
                    LoadSpan.Child.SetState(LoadSpanState.Loaded);
                else
                    LoadSpan.Child.SetState(LoadSpanState.Dirty);

                this.child = child;

                if ((object)this.child != null)
                {
                    if (!object.ReferenceEquals(this.child.LoadSpan, LoadSpan.Child))
                    {
                        LoadSpan.Child.Merge(this.child.LoadSpan);
                        this.child.SetLoadSpan(LoadSpan.Child);
                    }
                    this.child.SetReadOnly();
                }
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Sets the load span.
        /// </summary>
        internal void SetLoadSpan(ChangeScheduleRelationshipLoadSpan loadSpan)
        {
            // Stores the given span by reference; null throws ArgumentNullException before
            // anything changes.
            if (loadSpan == null)
                throw new ArgumentNullException("loadSpan");

            this.loadSpan = loadSpan;
        }

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
            // Reads the fields directly, so no fill runs and no placeholder is created for an
            // unset side.
            if ((object)parent != null)
                parent.SetReadOnly();
            if ((object)child != null)
                child.SetReadOnly();
        }
        #endregion Methods
    }
}
