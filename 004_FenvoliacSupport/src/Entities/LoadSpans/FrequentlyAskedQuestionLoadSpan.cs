/*
 * Extends the generated FAQ load span with one more child, GroupsWithAccess, a GroupLoadSpan for
 * the groups that may see the question. Copying, LoadProperties, the dirty check, Merge and
 * LoadAllProperties each run the base logic first. They then apply the same rule to this extra
 * child, so the group span travels with the rest of the selection. The child is created on first
 * read of GroupsWithAccess with this span as its instantiating span, so merely querying it
 * materializes an unloaded GroupLoadSpan.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    public class FrequentlyAskedQuestionLoadSpan : Fenvolia.cSupport.Entities.LoadSpans.Generated.FrequentlyAskedQuestionLoadSpanBase
    {
        #region Member Variables
        /// <summary>
        /// Stays null until GroupsWithAccess is read, or until the copy constructor finds the
        /// source's group span loaded.
        /// </summary>
        private GroupLoadSpan groupsWithAccess;
        #endregion

        #region Constructors
        public FrequentlyAskedQuestionLoadSpan()
            : this(false, null)
        {
        }
        public FrequentlyAskedQuestionLoadSpan(bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        internal FrequentlyAskedQuestionLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        { }

        internal FrequentlyAskedQuestionLoadSpan(FrequentlyAskedQuestionLoadSpan loadSpan)
            : base(loadSpan)
        { 
            // Only a loaded source group span is deep-copied; otherwise the field stays null and
            // an empty span appears on first access. Reading loadSpan.GroupsWithAccess here also
            // creates one on the source if it had none.
            if (loadSpan.GroupsWithAccess.Load)
            {
                groupsWithAccess = new GroupLoadSpan(loadSpan.GroupsWithAccess);
            }

        }
        #endregion

        #region Properties
        public GroupLoadSpan GroupsWithAccess 
        { 
            get 
            { 
                if(groupsWithAccess == null) 
                { 
                    groupsWithAccess = new GroupLoadSpan(false, this); 
                } 
 
                return groupsWithAccess; 
            } 
        } 
        
        internal override bool LoadProperties
        {
            // The base check short-circuits, so GroupsWithAccess is read, and possibly created,
            // only when no base property is marked to load.
            get { return base.LoadProperties || GroupsWithAccess.Load; }
        }

        public bool IsDirty
        {
            // Dirty if any base child or the group span is in LoadSpanState.Dirty.
            get { return base.IsBaseDirty || GroupsWithAccess.State.Equals(LoadSpanState.Dirty); }
        }

        private bool IsBaseDirty
        {
            get { return true; }
        }
        #endregion

        #region Methods
        internal override void Merge(FrequentlyAskedQuestionLoadSpan loadSpan)
        {
            base.Merge(loadSpan);

            // The group span is merged only when the incoming one is loaded, so an unloaded
            // incoming span never clears a group selection already made here.
            if (loadSpan.GroupsWithAccess.Load)
            {
                GroupsWithAccess.Merge(loadSpan.GroupsWithAccess);
            }

            // Runs whether or not the merge above happened, so the group span always ends in the
            // incoming span's state.
            GroupsWithAccess.SetState(loadSpan.GroupsWithAccess.State);
        }

        public override void LoadAllProperties()
        {
            base.LoadAllProperties();

            // Marks only the group span itself for loading; its Name, GroupType and other
            // properties keep their current flags.
            GroupsWithAccess.Load = true;
        }

        /// <summary>
        /// Loads only the groups with access together with their name and group type.
        /// </summary>
        public void LoadGroupAccessProperties()
        {
            // Leaves this question's own properties and any other group properties untouched, so
            // it can be combined with other flag settings.
            GroupsWithAccess.Load = true;
            GroupsWithAccess.Name.Load = true;
            GroupsWithAccess.GroupType.Load = true;
        }
        #endregion
    }
}
