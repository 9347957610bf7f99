/*
 * Selection tree for a change notification: four scalar flags and five child spans (one change and
 * four support representatives), each created on first access with nothing selected and this span
 * as parent. The copy constructor clones the selected branches, Merge widens this span with
 * another's selections, LoadAllProperties selects every member, and LoadProperties and IsBaseDirty
 * summarize the tree. Each of these visits the same nine members in the same order, so adding a
 * member means updating all of them.
 */
using System;
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    public abstract class ChangeNotificationLoadSpanBase : LoadSpanBase
    {
        /// <summary>
        /// Backing fields; null until first read, then reused so flags set on a member persist.
        /// </summary>
        private LoadSpanProperty dateCreated;
        private LoadSpanProperty message;
        private LoadSpanProperty changeNumber;
        private LoadSpanProperty changeEvent;
        private ChangeLoadSpan change;
        private SupportRepresentativeLoadSpan assignee;
        private SupportRepresentativeLoadSpan oldAssignee;
        private SupportRepresentativeLoadSpan author;
        private SupportRepresentativeLoadSpan initiatingSupportRep;

        /// <summary>
        /// Deep copy with no parent and nothing preselected: the span's own Load and each scalar
        /// flag are copied, and only selected children are cloned through their copy constructors.
        /// Unselected children stay null and come back empty on first access; reading the source's
        /// getters creates its missing members as a side effect.
        /// </summary>
        protected ChangeNotificationLoadSpanBase(ChangeNotificationLoadSpanBase loadSpan) : this(false, null)
        {
            Load = loadSpan.Load;
            DateCreated.Load = loadSpan.DateCreated.Load;
            Message.Load = loadSpan.Message.Load;
            ChangeNumber.Load = loadSpan.ChangeNumber.Load;
            ChangeEvent.Load = loadSpan.ChangeEvent.Load;
            // A ChangeLoadSpan clone in turn copies the change's selected branches, so the whole
            // selected subtree is duplicated.
            if (loadSpan.Change.Load) { change = new ChangeLoadSpan(loadSpan.Change); }
            if (loadSpan.Assignee.Load) { assignee = new SupportRepresentativeLoadSpan(loadSpan.Assignee); }
            if (loadSpan.OldAssignee.Load) { oldAssignee = new SupportRepresentativeLoadSpan(loadSpan.OldAssignee); }
            if (loadSpan.Author.Load) { author = new SupportRepresentativeLoadSpan(loadSpan.Author); }
            if (loadSpan.InitiatingSupportRep.Load) { initiatingSupportRep = new SupportRepresentativeLoadSpan(loadSpan.InitiatingSupportRep); }
        }
        /// <summary>
        /// Forwards both arguments to LoadSpanBase; the derived class calls this for roots and for
        /// child spans.
        /// </summary>
        protected ChangeNotificationLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

        public LoadSpanProperty DateCreated
        {
            get
            {
                // Scalar members are plain flags owned by this span; no handlers are attached to
                // them.
                if (dateCreated == null) { dateCreated = new LoadSpanProperty(this); }
                return dateCreated;
            }
        }
        public LoadSpanProperty Message
        {
            get
            {
                if (message == null) { message = new LoadSpanProperty(this); }
                return message;
            }
        }
        public LoadSpanProperty ChangeNumber
        {
            get
            {
                if (changeNumber == null) { changeNumber = new LoadSpanProperty(this); }
                return changeNumber;
            }
        }
        public LoadSpanProperty ChangeEvent
        {
            get
            {
                if (changeEvent == null) { changeEvent = new LoadSpanProperty(this); }
                return changeEvent;
            }
        }
        public ChangeLoadSpan Change
        {
            get
            {
                // Child spans start unselected and record this span as their parent.
                if (change == null) { change = new ChangeLoadSpan(false, this); }
                return change;
            }
        }
        public SupportRepresentativeLoadSpan Assignee
        {
            get
            {
                if (assignee == null) { assignee = new SupportRepresentativeLoadSpan(false, this); }
                return assignee;
            }
        }
        public SupportRepresentativeLoadSpan OldAssignee
        {
            get
            {
                if (oldAssignee == null) { oldAssignee = new SupportRepresentativeLoadSpan(false, this); }
                return oldAssignee;
            }
        }
        public SupportRepresentativeLoadSpan Author
        {
            get
            {
                if (author == null) { author = new SupportRepresentativeLoadSpan(false, this); }
                return author;
            }
        }
        public SupportRepresentativeLoadSpan InitiatingSupportRep
        {
            get
            {
                if (initiatingSupportRep == null) { initiatingSupportRep = new SupportRepresentativeLoadSpan(false, this); }
                return initiatingSupportRep;
            }
        }

        /// <summary>
        /// Virtual so the derived span can add its own members; true once any scalar flag or child
        /// is selected, e.g. Author.Load alone is enough. Reading it creates each member reached
        /// before the first selected one.
        /// </summary>
        internal virtual bool LoadProperties {
            get
            {
                return DateCreated.Load || Message.Load || ChangeNumber.Load || ChangeEvent.Load || Change.Load || Assignee.Load || OldAssignee.Load || Author.Load || InitiatingSupportRep.Load;
            }
        }

        /// <summary>
        /// Internal rather than virtual, so the derived class reads it through base; true when any
        /// member's State is Dirty, stopping at the first.
        /// </summary>
        internal bool IsBaseDirty {
            get
            {
                return DateCreated.State.Equals(LoadSpanState.Dirty) || Message.State.Equals(LoadSpanState.Dirty) || ChangeNumber.State.Equals(LoadSpanState.Dirty) || ChangeEvent.State.Equals(LoadSpanState.Dirty) || Change.State.Equals(LoadSpanState.Dirty) || Assignee.State.Equals(LoadSpanState.Dirty) || OldAssignee.State.Equals(LoadSpanState.Dirty) || Author.State.Equals(LoadSpanState.Dirty) || InitiatingSupportRep.State.Equals(LoadSpanState.Dirty);
            }
        }

        /// <summary>
        /// Scalar flags are ORed, so a member selected on either span stays selected: false here
        /// and true in the other gives true, and no selection is removed. Children are merged only
        /// when the other span selects them, then every member's state is replaced by the other's.
        /// </summary>
        internal virtual void Merge(ChangeNotificationLoadSpan loadSpan)
        {
            DateCreated.Load = DateCreated.Load || loadSpan.DateCreated.Load;
            Message.Load = Message.Load || loadSpan.Message.Load;
            ChangeNumber.Load = ChangeNumber.Load || loadSpan.ChangeNumber.Load;
            ChangeEvent.Load = ChangeEvent.Load || loadSpan.ChangeEvent.Load;
            if (loadSpan.Change.Load) { Change.Merge(loadSpan.Change); }
            if (loadSpan.Assignee.Load) { Assignee.Merge(loadSpan.Assignee); }
            if (loadSpan.OldAssignee.Load) { OldAssignee.Merge(loadSpan.OldAssignee); }
            if (loadSpan.Author.Load) { Author.Merge(loadSpan.Author); }
            if (loadSpan.InitiatingSupportRep.Load) { InitiatingSupportRep.Merge(loadSpan.InitiatingSupportRep); }
            DateCreated.SetState(loadSpan.DateCreated.State);
            Message.SetState(loadSpan.Message.State);
            ChangeNumber.SetState(loadSpan.ChangeNumber.State);
            ChangeEvent.SetState(loadSpan.ChangeEvent.State);
            Change.SetState(loadSpan.Change.State);
            Assignee.SetState(loadSpan.Assignee.State);
            OldAssignee.SetState(loadSpan.OldAssignee.State);
            Author.SetState(loadSpan.Author.State);
            InitiatingSupportRep.SetState(loadSpan.InitiatingSupportRep.State);
        }

        /// <summary>
        /// Sets each member's own Load flag; it does not call the children's LoadAllProperties.
        /// </summary>
        public override void LoadAllProperties()
        {
            DateCreated.Load = true;
            Message.Load = true;
            ChangeNumber.Load = true;
            ChangeEvent.Load = true;
            Change.Load = true;
            Assignee.Load = true;
            OldAssignee.Load = true;
            Author.Load = true;
            InitiatingSupportRep.Load = true;
        }
    }
}
