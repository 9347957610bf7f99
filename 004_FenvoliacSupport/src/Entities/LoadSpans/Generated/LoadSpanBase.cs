/*
 * Base classes for three load spans, each a set of per-field request flags: a span owns one
 * LoadSpanProperty per scalar field and, for alerts, nested load spans for related records. Every
 * member object is created lazily by its getter with this span as owner, so a field costs nothing
 * until it is first read. Callers set Load on members, ask LoadProperties whether anything is
 * requested and IsBaseDirty whether any member's State is Dirty, and combine two spans with Merge,
 * which ORs request flags and then takes the argument's states. The copy constructors copy request
 * flags only, and copy a nested span only when it is requested.
 */
using System;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated {
    /// <summary>
    /// Request flags for an attachment's five scalar fields; it has no nested spans, so copying and
    /// merging stay one level deep.
    /// </summary>
    public abstract class AlertCustomNotificationAttachmentLoadSpanBase : LoadSpanBase {
        /// <summary>
        /// Each field stays null until its property getter first runs; code inside the class should
        /// go through the getters, not these fields, or it will meet null.
        /// </summary>
        private LoadSpanProperty fileName;
        private LoadSpanProperty fileType;
        private LoadSpanProperty fileSize;
        private LoadSpanProperty fileData;
        private LoadSpanProperty guid;

        /// <summary>
        /// Chains to the other constructor with no instantiating span, then copies the span's own
        /// Load and each field's Load flag; states are not copied, so the new span starts with
        /// whatever state a fresh LoadSpanProperty has.
        /// </summary>
        protected AlertCustomNotificationAttachmentLoadSpanBase(AlertCustomNotificationAttachmentLoadSpanBase loadSpan) : this(false, null) {
            Load = loadSpan.Load;
            FileName.Load = loadSpan.FileName.Load;
            FileType.Load = loadSpan.FileType.Load;
            FileSize.Load = loadSpan.FileSize.Load;
            FileData.Load = loadSpan.FileData.Load;
            Guid.Load = loadSpan.Guid.Load;
        }

        /// <summary>
        /// Used by the public constructors of the derived class and by parents that create this
        /// span as a child; both arguments go straight to LoadSpanBase.
        /// </summary>
        protected AlertCustomNotificationAttachmentLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

        #region LoadSpanProperties
        /// <summary>
        /// Creates the property on first read, owned by this span, and returns that same instance
        /// on every later read, so flags set through it persist.
        /// </summary>
        public LoadSpanProperty FileName {
            get {
                if (fileName == null) {
                    fileName = new LoadSpanProperty(this);
                }
                return fileName;
            }
        }

        public LoadSpanProperty FileType {
            get {
                if (fileType == null) {
                    fileType = new LoadSpanProperty(this);
                }
                return fileType;
            }
        }

        public LoadSpanProperty FileSize {
            get {
                if (fileSize == null) {
                    fileSize = new LoadSpanProperty(this);
                }
                return fileSize;
            }
        }

        public LoadSpanProperty FileData {
            get {
                if (fileData == null) {
                    fileData = new LoadSpanProperty(this);
                }
                return fileData;
            }
        }

        /// <summary>
        /// Inside this class the simple name Guid means this property, so any use of the
        /// System.Guid type here must be fully qualified.
        /// </summary>
        public LoadSpanProperty Guid {
            get {
                if (guid == null) {
                    guid = new LoadSpanProperty(this);
                }
                return guid;
            }
        }
        #endregion

        /// <summary>
        /// Short-circuits on the first requested field: with only FileType.Load true, FileName and
        /// FileType are read and the other three getters never run.
        /// </summary>
        internal virtual bool LoadProperties {
            get {
                return FileName.Load || FileType.Load || FileSize.Load || FileData.Load || Guid.Load;
            }
        }

        /// <summary>
        /// True as soon as any one of the five fields reports LoadSpanState.Dirty; each State is
        /// boxed and compared with Equals.
        /// </summary>
        internal bool IsBaseDirty {
            get {
                return ((object)FileName.State).Equals(LoadSpanState.Dirty) || ((object)FileType.State).Equals(LoadSpanState.Dirty) || ((object)FileSize.State).Equals(LoadSpanState.Dirty) || ((object)FileData.State).Equals(LoadSpanState.Dirty) || ((object)Guid.State).Equals(LoadSpanState.Dirty);
            }
        }

        /// <summary>
        /// Request flags only grow: if this span asks for FileName and the argument asks for
        /// FileData, both are requested afterwards, and a flag that is already true is never
        /// cleared.
        /// </summary>
        internal virtual void Merge(AlertCustomNotificationAttachmentLoadSpan loadSpan) {
            FileName.Load = FileName.Load || loadSpan.FileName.Load;
            FileType.Load = FileType.Load || loadSpan.FileType.Load;
            FileSize.Load = FileSize.Load || loadSpan.FileSize.Load;
            FileData.Load = FileData.Load || loadSpan.FileData.Load;
            Guid.Load = Guid.Load || loadSpan.Guid.Load;
            // States are taken from the argument after the flags are combined, so after a merge
            // each field carries the argument's state, not this span's.
            FileName.SetState(loadSpan.FileName.State);
            FileType.SetState(loadSpan.FileType.State);
            FileSize.SetState(loadSpan.FileSize.State);
            FileData.SetState(loadSpan.FileData.State);
            Guid.SetState(loadSpan.Guid.State);
        }

        /// <summary>
        /// Sets every field's flag directly; the span's own Load flag is left to LoadSpanBase.
        /// </summary>
        public override void LoadAllProperties() {
            FileName.Load = true;
            FileType.Load = true;
            FileSize.Load = true;
            FileData.Load = true;
            Guid.Load = true;
        }
    }

    /// <summary>
    /// Request flags for a custom notification's four scalar fields; like the attachment span it
    /// has no nested spans.
    /// </summary>
    public abstract class AlertCustomNotificationLoadSpanBase : LoadSpanBase {
        private LoadSpanProperty subject;
        private LoadSpanProperty message;
        private LoadSpanProperty guid;
        private LoadSpanProperty deliveryPriority;

        /// <summary>
        /// Copies the span's Load and the four field flags onto a span with no instantiating span;
        /// field states are not copied.
        /// </summary>
        protected AlertCustomNotificationLoadSpanBase(AlertCustomNotificationLoadSpanBase loadSpan) : this(false, null) {
            Load = loadSpan.Load;
            Subject.Load = loadSpan.Subject.Load;
            Message.Load = loadSpan.Message.Load;
            Guid.Load = loadSpan.Guid.Load;
            DeliveryPriority.Load = loadSpan.DeliveryPriority.Load;
        }

        protected AlertCustomNotificationLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

        #region LoadSpanProperties
        /// <summary>
        /// Lazily creates the Subject property owned by this span; the same pattern holds for
        /// Message, Guid and DeliveryPriority below.
        /// </summary>
        public LoadSpanProperty Subject {
            get {
                if (subject == null) {
                    subject = new LoadSpanProperty(this);
                }
                return subject;
            }
        }

        public LoadSpanProperty Message {
            get {
                if (message == null) {
                    message = new LoadSpanProperty(this);
                }
                return message;
            }
        }

        /// <summary>
        /// Shadows System.Guid inside this class, as in the attachment span.
        /// </summary>
        public LoadSpanProperty Guid {
            get {
                if (guid == null) {
                    guid = new LoadSpanProperty(this);
                }
                return guid;
            }
        }

        public LoadSpanProperty DeliveryPriority {
            get {
                if (deliveryPriority == null) {
                    deliveryPriority = new LoadSpanProperty(this);
                }
                return deliveryPriority;
            }
        }
        #endregion

        /// <summary>
        /// Example: with only DeliveryPriority.Load true, all four getters run and the result is
        /// true; with none set, it is false.
        /// </summary>
        internal virtual bool LoadProperties {
            get {
                return Subject.Load || Message.Load || Guid.Load || DeliveryPriority.Load;
            }
        }

        /// <summary>
        /// True when any of the four fields reports LoadSpanState.Dirty.
        /// </summary>
        internal bool IsBaseDirty {
            get {
                return ((object)Subject.State).Equals(LoadSpanState.Dirty) || ((object)Message.State).Equals(LoadSpanState.Dirty) || ((object)Guid.State).Equals(LoadSpanState.Dirty) || ((object)DeliveryPriority.State).Equals(LoadSpanState.Dirty);
            }
        }

        /// <summary>
        /// ORs each request flag with the argument's, so a merge can add requested fields but never
        /// drop one.
        /// </summary>
        internal virtual void Merge(AlertCustomNotificationLoadSpan loadSpan) {
            Subject.Load = Subject.Load || loadSpan.Subject.Load;
            Message.Load = Message.Load || loadSpan.Message.Load;
            Guid.Load = Guid.Load || loadSpan.Guid.Load;
            DeliveryPriority.Load = DeliveryPriority.Load || loadSpan.DeliveryPriority.Load;
            // Runs after the flags are combined; every field receives the argument's state whether
            // or not its flag changed.
            Subject.SetState(loadSpan.Subject.State);
            Message.SetState(loadSpan.Message.State);
            Guid.SetState(loadSpan.Guid.State);
            DeliveryPriority.SetState(loadSpan.DeliveryPriority.State);
        }

        /// <summary>
        /// Requests all four fields; there are no nested spans to flag.
        /// </summary>
        public override void LoadAllProperties() {
            Subject.Load = true;
            Message.Load = true;
            Guid.Load = true;
            DeliveryPriority.Load = true;
        }
    }

    /// <summary>
    /// Request flags for an alert: eighteen scalar fields plus six nested spans for the alert's
    /// query, two representatives, parent alert and two custom notifications.
    /// </summary>
    public abstract class AlertLoadSpanBase : LoadSpanBase {
        /// <summary>
        /// Scalar fields follow the same lazy rule as in the other spans: null until their getter
        /// first runs.
        /// </summary>
        private LoadSpanProperty countColumn;
        private LoadSpanProperty columnValue;
        private LoadSpanProperty title;
        private LoadSpanProperty threshold;
        private LoadSpanProperty met;
        private LoadSpanProperty alertViaDashboard;
        private LoadSpanProperty alertViaEmail;
        private LoadSpanProperty alertViaPager;
        private LoadSpanProperty alertedViaDashboard;
        private LoadSpanProperty alertedViaEmail;
        private LoadSpanProperty alertedViaPager;
        private LoadSpanProperty reinstatementDate;
        private LoadSpanProperty dateExceeded;
        private LoadSpanProperty valueWhenExceeded;
        private LoadSpanProperty isTotalAlert;
        private LoadSpanProperty reinstatementInterval;
        private LoadSpanProperty alertComparison;
        private LoadSpanProperty datePart;
        /// <summary>
        /// Nested spans hold a whole request tree for a related record, not a single flag; they are
        /// also null until first read.
        /// </summary>
        private QueryLoadSpan query;
        private SupportRepresentativeLoadSpan author;
        private SupportRepresentativeLoadSpan assignee;
        /// <summary>
        /// Typed as AlertLoadSpan, so parents can nest to any depth; lazy creation keeps a new
        /// alert span from building an endless chain of parents.
        /// </summary>
        private AlertLoadSpan parent;
        private AlertCustomNotificationLoadSpan emailCustomNotification;
        private AlertCustomNotificationLoadSpan pagerCustomNotification;

        /// <summary>
        /// Copies the span's Load and all eighteen scalar flags, then copies only those nested
        /// spans whose own Load is true.
        /// </summary>
        protected AlertLoadSpanBase(AlertLoadSpanBase loadSpan) : this(false, null) {
            Load = loadSpan.Load;
            CountColumn.Load = loadSpan.CountColumn.Load;
            ColumnValue.Load = loadSpan.ColumnValue.Load;
            Title.Load = loadSpan.Title.Load;
            Threshold.Load = loadSpan.Threshold.Load;
            Met.Load = loadSpan.Met.Load;
            AlertViaDashboard.Load = loadSpan.AlertViaDashboard.Load;
            AlertViaEmail.Load = loadSpan.AlertViaEmail.Load;
            AlertViaPager.Load = loadSpan.AlertViaPager.Load;
            AlertedViaDashboard.Load = loadSpan.AlertedViaDashboard.Load;
            AlertedViaEmail.Load = loadSpan.AlertedViaEmail.Load;
            AlertedViaPager.Load = loadSpan.AlertedViaPager.Load;
            ReinstatementDate.Load = loadSpan.ReinstatementDate.Load;
            DateExceeded.Load = loadSpan.DateExceeded.Load;
            ValueWhenExceeded.Load = loadSpan.ValueWhenExceeded.Load;
            IsTotalAlert.Load = loadSpan.IsTotalAlert.Load;
            ReinstatementInterval.Load = loadSpan.ReinstatementInterval.Load;
            AlertComparison.Load = loadSpan.AlertComparison.Load;
            DatePart.Load = loadSpan.DatePart.Load;
            // Reading loadSpan.Query creates the source's child if it was null; an unrequested
            // child is not copied and stays null here until read.
            if (loadSpan.Query.Load) {
                query = new QueryLoadSpan(loadSpan.Query);
            }
            if (loadSpan.Author.Load) {
                author = new SupportRepresentativeLoadSpan(loadSpan.Author);
            }
            if (loadSpan.Assignee.Load) {
                assignee = new SupportRepresentativeLoadSpan(loadSpan.Assignee);
            }
            if (loadSpan.Parent.Load) {
                // Copying the parent runs this same constructor again, so a chain of requested
                // parents is copied level by level until one is not requested.
                parent = new AlertLoadSpan(loadSpan.Parent);
            }
            if (loadSpan.EmailCustomNotification.Load) {
                emailCustomNotification = new AlertCustomNotificationLoadSpan(loadSpan.EmailCustomNotification);
            }
            if (loadSpan.PagerCustomNotification.Load) {
                pagerCustomNotification = new AlertCustomNotificationLoadSpan(loadSpan.PagerCustomNotification);
            }
        }

        /// <summary>
        /// Passes both arguments to LoadSpanBase; nested spans are not created here.
        /// </summary>
        protected AlertLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

        #region LoadSpanProperties
        /// <summary>
        /// Lazily creates the property owned by this span; all eighteen scalar getters below work
        /// the same way.
        /// </summary>
        public LoadSpanProperty CountColumn {
            get {
                if (countColumn == null) {
                    countColumn = new LoadSpanProperty(this);
                }
                return countColumn;
            }
        }

        public LoadSpanProperty ColumnValue {
            get {
                if (columnValue == null) {
                    columnValue = new LoadSpanProperty(this);
                }
                return columnValue;
            }
        }

        public LoadSpanProperty Title {
            get {
                if (title == null) {
                    title = new LoadSpanProperty(this);
                }
                return title;
            }
        }

        public LoadSpanProperty Threshold {
            get {
                if (threshold == null) {
                    threshold = new LoadSpanProperty(this);
                }
                return threshold;
            }
        }

        public LoadSpanProperty Met {
            get {
                if (met == null) {
                    met = new LoadSpanProperty(this);
                }
                return met;
            }
        }

        public LoadSpanProperty AlertViaDashboard {
            get {
                if (alertViaDashboard == null) {
                    alertViaDashboard = new LoadSpanProperty(this);
                }
                return alertViaDashboard;
            }
        }

        public LoadSpanProperty AlertViaEmail {
            get {
                if (alertViaEmail == null) {
                    alertViaEmail = new LoadSpanProperty(this);
                }
                return alertViaEmail;
            }
        }

        public LoadSpanProperty AlertViaPager {
            get {
                if (alertViaPager == null) {
                    alertViaPager = new LoadSpanProperty(this);
                }
                return alertViaPager;
            }
        }

        public LoadSpanProperty AlertedViaDashboard {
            get {
                if (alertedViaDashboard == null) {
                    alertedViaDashboard = new LoadSpanProperty(this);
                }
                return alertedViaDashboard;
            }
        }

        public LoadSpanProperty AlertedViaEmail {
            get {
                if (alertedViaEmail == null) {
                    alertedViaEmail = new LoadSpanProperty(this);
                }
                return alertedViaEmail;
            }
        }

        public LoadSpanProperty AlertedViaPager {
            get {
                if (alertedViaPager == null) {
                    alertedViaPager = new LoadSpanProperty(this);
                }
                return alertedViaPager;
            }
        }

        public LoadSpanProperty ReinstatementDate {
            get {
                if (reinstatementDate == null) {
                    reinstatementDate = new LoadSpanProperty(this);
                }
                return reinstatementDate;
            }
        }

        public LoadSpanProperty DateExceeded {
            get {
                if (dateExceeded == null) {
                    dateExceeded = new LoadSpanProperty(this);
                }
                return dateExceeded;
            }
        }

        public LoadSpanProperty ValueWhenExceeded {
            get {
                if (valueWhenExceeded == null) {
                    valueWhenExceeded = new LoadSpanProperty(this);
                }
                return valueWhenExceeded;
            }
        }

        public LoadSpanProperty IsTotalAlert {
            get {
                if (isTotalAlert == null) {
                    isTotalAlert = new LoadSpanProperty(this);
                }
                return isTotalAlert;
            }
        }

        public LoadSpanProperty ReinstatementInterval {
            get {
                if (reinstatementInterval == null) {
                    reinstatementInterval = new LoadSpanProperty(this);
                }
                return reinstatementInterval;
            }
        }

        public LoadSpanProperty AlertComparison {
            get {
                if (alertComparison == null) {
                    alertComparison = new LoadSpanProperty(this);
                }
                return alertComparison;
            }
        }

        public LoadSpanProperty DatePart {
            get {
                if (datePart == null) {
                    datePart = new LoadSpanProperty(this);
                }
                return datePart;
            }
        }
        #endregion
        #region LoadSpans
        /// <summary>
        /// Creates the child with loadAllProperties false and this span as its instantiating span,
        /// so reading Query alone requests none of the query's fields.
        /// </summary>
        public QueryLoadSpan Query {
            get {
                if (query == null) {
                    query = new QueryLoadSpan(false, this);
                }
                return query;
            }
        }

        public SupportRepresentativeLoadSpan Author {
            get {
                if (author == null) {
                    author = new SupportRepresentativeLoadSpan(false, this);
                }
                return author;
            }
        }

        public SupportRepresentativeLoadSpan Assignee {
            get {
                if (assignee == null) {
                    assignee = new SupportRepresentativeLoadSpan(false, this);
                }
                return assignee;
            }
        }

        /// <summary>
        /// A first read creates one parent level only; the parent's own Parent appears only when
        /// that getter is read in turn.
        /// </summary>
        public AlertLoadSpan Parent {
            get {
                if (parent == null) {
                    parent = new AlertLoadSpan(false, this);
                }
                return parent;
            }
        }

        /// <summary>
        /// Email and pager notifications are separate span instances of the same type, so
        /// requesting fields on one does not affect the other.
        /// </summary>
        public AlertCustomNotificationLoadSpan EmailCustomNotification {
            get {
                if (emailCustomNotification == null) {
                    emailCustomNotification = new AlertCustomNotificationLoadSpan(false, this);
                }
                return emailCustomNotification;
            }
        }

        public AlertCustomNotificationLoadSpan PagerCustomNotification {
            get {
                if (pagerCustomNotification == null) {
                    pagerCustomNotification = new AlertCustomNotificationLoadSpan(false, this);
                }
                return pagerCustomNotification;
            }
        }
        #endregion

        /// <summary>
        /// Nested spans count through their own Load flag, not through their fields. Example: with
        /// only Author.Load set, the eighteen scalar flags are false, Query is read (and created if
        /// null), Author returns true, and Assignee onward are never read.
        /// </summary>
        internal virtual bool LoadProperties {
            get {
                return CountColumn.Load || ColumnValue.Load || Title.Load || Threshold.Load || Met.Load || AlertViaDashboard.Load || AlertViaEmail.Load || AlertViaPager.Load || AlertedViaDashboard.Load || AlertedViaEmail.Load || AlertedViaPager.Load || ReinstatementDate.Load || DateExceeded.Load || ValueWhenExceeded.Load || IsTotalAlert.Load || ReinstatementInterval.Load || AlertComparison.Load || DatePart.Load || Query.Load || Author.Load || Assignee.Load || Parent.Load || EmailCustomNotification.Load || PagerCustomNotification.Load;
            }
        }

        /// <summary>
        /// Includes the State of each nested span, so a dirty child makes this alert report dirty
        /// even when every scalar field is clean.
        /// </summary>
        internal bool IsBaseDirty {
            get {
                return ((object)CountColumn.State).Equals(LoadSpanState.Dirty) || ((object)ColumnValue.State).Equals(LoadSpanState.Dirty) || ((object)Title.State).Equals(LoadSpanState.Dirty) || ((object)Threshold.State).Equals(LoadSpanState.Dirty) || ((object)Met.State).Equals(LoadSpanState.Dirty) || ((object)AlertViaDashboard.State).Equals(LoadSpanState.Dirty) || ((object)AlertViaEmail.State).Equals(LoadSpanState.Dirty) || ((object)AlertViaPager.State).Equals(LoadSpanState.Dirty) || ((object)AlertedViaDashboard.State).Equals(LoadSpanState.Dirty) || ((object)AlertedViaEmail.State).Equals(LoadSpanState.Dirty) || ((object)AlertedViaPager.State).Equals(LoadSpanState.Dirty) || ((object)ReinstatementDate.State).Equals(LoadSpanState.Dirty) || ((object)DateExceeded.State).Equals(LoadSpanState.Dirty) || ((object)ValueWhenExceeded.State).Equals(LoadSpanState.Dirty) || ((object)IsTotalAlert.State).Equals(LoadSpanState.Dirty) || ((object)ReinstatementInterval.State).Equals(LoadSpanState.Dirty) || ((object)AlertComparison.State).Equals(LoadSpanState.Dirty) || ((object)DatePart.State).Equals(LoadSpanState.Dirty) || ((object)Query.State).Equals(LoadSpanState.Dirty) || ((object)Author.State).Equals(LoadSpanState.Dirty) || ((object)Assignee.State).Equals(LoadSpanState.Dirty) || ((object)Parent.State).Equals(LoadSpanState.Dirty) || ((object)EmailCustomNotification.State).Equals(LoadSpanState.Dirty) || ((object)PagerCustomNotification.State).Equals(LoadSpanState.Dirty);
            }
        }

        /// <summary>
        /// Combines scalar flags by OR first, then merges nested spans, then copies states from the
        /// argument for scalars and nested spans alike.
        /// </summary>
        internal virtual void Merge(AlertLoadSpan loadSpan) {
            CountColumn.Load = CountColumn.Load || loadSpan.CountColumn.Load;
            ColumnValue.Load = ColumnValue.Load || loadSpan.ColumnValue.Load;
            Title.Load = Title.Load || loadSpan.Title.Load;
            Threshold.Load = Threshold.Load || loadSpan.Threshold.Load;
            Met.Load = Met.Load || loadSpan.Met.Load;
            AlertViaDashboard.Load = AlertViaDashboard.Load || loadSpan.AlertViaDashboard.Load;
            AlertViaEmail.Load = AlertViaEmail.Load || loadSpan.AlertViaEmail.Load;
            AlertViaPager.Load = AlertViaPager.Load || loadSpan.AlertViaPager.Load;
            AlertedViaDashboard.Load = AlertedViaDashboard.Load || loadSpan.AlertedViaDashboard.Load;
            AlertedViaEmail.Load = AlertedViaEmail.Load || loadSpan.AlertedViaEmail.Load;
            AlertedViaPager.Load = AlertedViaPager.Load || loadSpan.AlertedViaPager.Load;
            ReinstatementDate.Load = ReinstatementDate.Load || loadSpan.ReinstatementDate.Load;
            DateExceeded.Load = DateExceeded.Load || loadSpan.DateExceeded.Load;
            ValueWhenExceeded.Load = ValueWhenExceeded.Load || loadSpan.ValueWhenExceeded.Load;
            IsTotalAlert.Load = IsTotalAlert.Load || loadSpan.IsTotalAlert.Load;
            ReinstatementInterval.Load = ReinstatementInterval.Load || loadSpan.ReinstatementInterval.Load;
            AlertComparison.Load = AlertComparison.Load || loadSpan.AlertComparison.Load;
            DatePart.Load = DatePart.Load || loadSpan.DatePart.Load;
            // A nested span is merged only when the argument requests it; otherwise this span's
            // child is left as it is, though the getter still creates it if it was null.
            if (loadSpan.Query.Load) {
                Query.Merge(loadSpan.Query);
            }
            if (loadSpan.Author.Load) {
                Author.Merge(loadSpan.Author);
            }
            if (loadSpan.Assignee.Load) {
                Assignee.Merge(loadSpan.Assignee);
            }
            if (loadSpan.Parent.Load) {
                Parent.Merge(loadSpan.Parent);
            }
            if (loadSpan.EmailCustomNotification.Load) {
                EmailCustomNotification.Merge(loadSpan.EmailCustomNotification);
            }
            if (loadSpan.PagerCustomNotification.Load) {
                PagerCustomNotification.Merge(loadSpan.PagerCustomNotification);
            }
            // All twenty-four states are taken from the argument after flags and nested spans are
            // merged.
            CountColumn.SetState(loadSpan.CountColumn.State);
            ColumnValue.SetState(loadSpan.ColumnValue.State);
            Title.SetState(loadSpan.Title.State);
            Threshold.SetState(loadSpan.Threshold.State);
            Met.SetState(loadSpan.Met.State);
            AlertViaDashboard.SetState(loadSpan.AlertViaDashboard.State);
            AlertViaEmail.SetState(loadSpan.AlertViaEmail.State);
            AlertViaPager.SetState(loadSpan.AlertViaPager.State);
            AlertedViaDashboard.SetState(loadSpan.AlertedViaDashboard.State);
            AlertedViaEmail.SetState(loadSpan.AlertedViaEmail.State);
            AlertedViaPager.SetState(loadSpan.AlertedViaPager.State);
            ReinstatementDate.SetState(loadSpan.ReinstatementDate.State);
            DateExceeded.SetState(loadSpan.DateExceeded.State);
            ValueWhenExceeded.SetState(loadSpan.ValueWhenExceeded.State);
            IsTotalAlert.SetState(loadSpan.IsTotalAlert.State);
            ReinstatementInterval.SetState(loadSpan.ReinstatementInterval.State);
            AlertComparison.SetState(loadSpan.AlertComparison.State);
            DatePart.SetState(loadSpan.DatePart.State);
            // Nested span states are copied even for children the argument did not request,
            // because this step has no Load check.
            Query.SetState(loadSpan.Query.State);
            Author.SetState(loadSpan.Author.State);
            Assignee.SetState(loadSpan.Assignee.State);
            Parent.SetState(loadSpan.Parent.State);
            EmailCustomNotification.SetState(loadSpan.EmailCustomNotification.State);
            PagerCustomNotification.SetState(loadSpan.PagerCustomNotification.State);
        }

        /// <summary>
        /// Requests every scalar field and every nested span.
        /// </summary>
        public override void LoadAllProperties() {
            CountColumn.Load = true;
            ColumnValue.Load = true;
            Title.Load = true;
            Threshold.Load = true;
            Met.Load = true;
            AlertViaDashboard.Load = true;
            AlertViaEmail.Load = true;
            AlertViaPager.Load = true;
            AlertedViaDashboard.Load = true;
            AlertedViaEmail.Load = true;
            AlertedViaPager.Load = true;
            ReinstatementDate.Load = true;
            DateExceeded.Load = true;
            ValueWhenExceeded.Load = true;
            IsTotalAlert.Load = true;
            ReinstatementInterval.Load = true;
            AlertComparison.Load = true;
            DatePart.Load = true;
            // Sets only each nested span's Load flag; the nested spans' own fields stay as they
            // were, because LoadAllProperties is not called on them.
            Query.Load = true;
            Author.Load = true;
            Assignee.Load = true;
            Parent.Load = true;
            EmailCustomNotification.Load = true;
            PagerCustomNotification.Load = true;
        }
    }
}
