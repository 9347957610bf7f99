/*
 * Holds load flags for fourteen software license fields and no nested spans, so every member is a
 * LoadSpanProperty built against this span. The audit history and software title spans create one
 * of these as a nested span and call its copy constructor, Merge, SetState and Load. The copy
 * constructor, Merge and LoadAllProperties each walk the same fourteen properties in the same
 * order. A field added to one of them must be added to all three and to LoadProperties and
 * IsBaseDirty, or copies and merges will silently drop it.
 */
using System;
using Fenvolia;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    public abstract class SoftwareLicenseLoadSpanBase : LoadSpanBase
    {
        /// <summary>
        /// Each field stays null until its getter first runs; the getter then builds a
        /// LoadSpanProperty, passing this span, and keeps it.
        /// </summary>
        private LoadSpanProperty name;

        private LoadSpanProperty description;

        private LoadSpanProperty comments;

        private LoadSpanProperty quantity;

        private LoadSpanProperty notificationEnabled;

        /// <summary>
        /// To, Cc and Bcc are three separate flags, so loading one recipient list does not load the
        /// others.
        /// </summary>
        private LoadSpanProperty notificationToAddresses;

        private LoadSpanProperty notificationCcAddresses;

        private LoadSpanProperty notificationBccAddresses;

        private LoadSpanProperty notificationSubject;

        private LoadSpanProperty notificationBody;

        /// <summary>
        /// acualQuantity and nofificationPriority keep these exact spellings in every member below
        /// and in their public getters, so callers must use them as written.
        /// </summary>
        private LoadSpanProperty acualQuantity;

        private LoadSpanProperty lastEvaluationDate;

        private LoadSpanProperty condition;

        private LoadSpanProperty nofificationPriority;

        /// <summary>
        /// Chains to the main constructor with false and null, then copies the span-level Load and
        /// each field's Load one by one. This constructor copies no State values, only flags.
        /// Reading each field of the source creates it there if it was missing.
        /// </summary>
        protected SoftwareLicenseLoadSpanBase(SoftwareLicenseLoadSpanBase loadSpan)
            : this(false,
                   null)
        {

            // The span-level flag is copied as is, separately from the field flags below, so the
            // copy matches the source on both.
            this.Load = loadSpan.Load;

            this.Name.Load = loadSpan.Name.Load;

            this.Description.Load = loadSpan.Description.Load;

            this.Comments.Load = loadSpan.Comments.Load;

            this.Quantity.Load = loadSpan.Quantity.Load;

            this.NotificationEnabled.Load = loadSpan.NotificationEnabled.Load;

            this.NotificationToAddresses.Load = loadSpan.NotificationToAddresses.Load;

            this.NotificationCcAddresses.Load = loadSpan.NotificationCcAddresses.Load;

            this.NotificationBccAddresses.Load = loadSpan.NotificationBccAddresses.Load;

            this.NotificationSubject.Load = loadSpan.NotificationSubject.Load;

            this.NotificationBody.Load = loadSpan.NotificationBody.Load;

            this.AcualQuantity.Load = loadSpan.AcualQuantity.Load;

            this.LastEvaluationDate.Load = loadSpan.LastEvaluationDate.Load;

            this.Condition.Load = loadSpan.Condition.Load;

            this.NofificationPriority.Load = loadSpan.NofificationPriority.Load;
        }

        /// <summary>
        /// Passes the flag and the instantiating span straight to LoadSpanBase; nothing else needs
        /// setting up because every field is created lazily.
        /// </summary>
        protected SoftwareLicenseLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {

        }

        /// <summary>
        /// First read allocates and later reads return the same instance, so a flag set through a
        /// getter persists on this span.
        /// </summary>
        public LoadSpanProperty Name
        {
            get
            {
                if (name == null) {
                    name = new LoadSpanProperty(this);
                }
                return name;
            }
        }

        public LoadSpanProperty Description
        {
            get
            {
                if (description == null) {
                    description = new LoadSpanProperty(this);
                }
                return description;
            }
        }

        public LoadSpanProperty Comments
        {
            get
            {
                if (comments == null) {
                    comments = new LoadSpanProperty(this);
                }
                return comments;
            }
        }

        public LoadSpanProperty Quantity
        {
            get
            {
                if (quantity == null) {
                    quantity = new LoadSpanProperty(this);
                }
                return quantity;
            }
        }

        public LoadSpanProperty NotificationEnabled
        {
            get
            {
                if (notificationEnabled == null) {
                    notificationEnabled = new LoadSpanProperty(this);
                }
                return notificationEnabled;
            }
        }

        public LoadSpanProperty NotificationToAddresses
        {
            get
            {
                if (notificationToAddresses == null) {
                    notificationToAddresses = new LoadSpanProperty(this);
                }
                return notificationToAddresses;
            }
        }

        public LoadSpanProperty NotificationCcAddresses
        {
            get
            {
                if (notificationCcAddresses == null) {
                    notificationCcAddresses = new LoadSpanProperty(this);
                }
                return notificationCcAddresses;
            }
        }

        public LoadSpanProperty NotificationBccAddresses
        {
            get
            {
                if (notificationBccAddresses == null) {
                    notificationBccAddresses = new LoadSpanProperty(this);
                }
                return notificationBccAddresses;
            }
        }

        public LoadSpanProperty NotificationSubject
        {
            get
            {
                if (notificationSubject == null) {
                    notificationSubject = new LoadSpanProperty(this);
                }
                return notificationSubject;
            }
        }

        public LoadSpanProperty NotificationBody
        {
            get
            {
                if (notificationBody == null) {
                    notificationBody = new LoadSpanProperty(this);
                }
                return notificationBody;
            }
        }

        public LoadSpanProperty AcualQuantity
        {
            get
            {
                if (acualQuantity == null) {
                    acualQuantity = new LoadSpanProperty(this);
                }
                return acualQuantity;
            }
        }

        public LoadSpanProperty LastEvaluationDate
        {
            get
            {
                if (lastEvaluationDate == null) {
                    lastEvaluationDate = new LoadSpanProperty(this);
                }
                return lastEvaluationDate;
            }
        }

        public LoadSpanProperty Condition
        {
            get
            {
                if (condition == null) {
                    condition = new LoadSpanProperty(this);
                }
                return condition;
            }
        }

        public LoadSpanProperty NofificationPriority
        {
            get
            {
                if (nofificationPriority == null) {
                    nofificationPriority = new LoadSpanProperty(this);
                }
                return nofificationPriority;
            }
        }


        #region LoadSpanBase

        /// <summary>
        /// True when at least one of the fourteen field flags is set; the span-level Load flag is
        /// not consulted. The || chain stops at the first true flag: Name true returns at once
        /// without creating later properties, while an all-false span reads, and so creates, all
        /// fourteen.
        /// </summary>
        internal virtual bool LoadProperties
        {
            get
            {
                return (Name.Load || Description.Load || Comments.Load || Quantity.Load || NotificationEnabled.Load || NotificationToAddresses.Load || NotificationCcAddresses.Load || NotificationBccAddresses.Load || NotificationSubject.Load || NotificationBody.Load || AcualQuantity.Load || LastEvaluationDate.Load || Condition.Load || NofificationPriority.Load);
            }
        }

        #endregion

        /// <summary>
        /// True when any field's State equals LoadSpanState.Dirty. Like LoadProperties it
        /// short-circuits, so the first dirty field ends the check and every other state value
        /// counts as not dirty.
        /// </summary>
        internal bool IsBaseDirty
        {
            get
            {
                return (Name.State.Equals(LoadSpanState.Dirty) || Description.State.Equals(LoadSpanState.Dirty) || Comments.State.Equals(LoadSpanState.Dirty) || Quantity.State.Equals(LoadSpanState.Dirty) || NotificationEnabled.State.Equals(LoadSpanState.Dirty) || NotificationToAddresses.State.Equals(LoadSpanState.Dirty) || NotificationCcAddresses.State.Equals(LoadSpanState.Dirty) || NotificationBccAddresses.State.Equals(LoadSpanState.Dirty) || NotificationSubject.State.Equals(LoadSpanState.Dirty) || NotificationBody.State.Equals(LoadSpanState.Dirty) || AcualQuantity.State.Equals(LoadSpanState.Dirty) || LastEvaluationDate.State.Equals(LoadSpanState.Dirty) || Condition.State.Equals(LoadSpanState.Dirty) || NofificationPriority.State.Equals(LoadSpanState.Dirty));
            }
        }


        /// <summary>
        /// Union of this span and the argument: each flag becomes this OR other. For example,
        /// Quantity false here and true there ends true, and true here stays true whatever the
        /// other holds. Each field's state is then overwritten from the argument through SetState,
        /// so after a merge the states follow the argument even where the flag came from this side.
        /// </summary>
        internal virtual void Merge(SoftwareLicenseLoadSpan loadSpan)
        {
            this.Name.Load = this.Name.Load || loadSpan.Name.Load;

            this.Description.Load = this.Description.Load || loadSpan.Description.Load;

            this.Comments.Load = this.Comments.Load || loadSpan.Comments.Load;

            this.Quantity.Load = this.Quantity.Load || loadSpan.Quantity.Load;

            this.NotificationEnabled.Load = this.NotificationEnabled.Load || loadSpan.NotificationEnabled.Load;

            this.NotificationToAddresses.Load = this.NotificationToAddresses.Load || loadSpan.NotificationToAddresses.Load;

            this.NotificationCcAddresses.Load = this.NotificationCcAddresses.Load || loadSpan.NotificationCcAddresses.Load;

            this.NotificationBccAddresses.Load = this.NotificationBccAddresses.Load || loadSpan.NotificationBccAddresses.Load;

            this.NotificationSubject.Load = this.NotificationSubject.Load || loadSpan.NotificationSubject.Load;

            this.NotificationBody.Load = this.NotificationBody.Load || loadSpan.NotificationBody.Load;

            this.AcualQuantity.Load = this.AcualQuantity.Load || loadSpan.AcualQuantity.Load;

            this.LastEvaluationDate.Load = this.LastEvaluationDate.Load || loadSpan.LastEvaluationDate.Load;

            this.Condition.Load = this.Condition.Load || loadSpan.Condition.Load;

            this.NofificationPriority.Load = this.NofificationPriority.Load || loadSpan.NofificationPriority.Load;


            // States are copied in a second pass, after all fourteen flags are settled.
            this.Name.SetState(loadSpan.Name.State);

            this.Description.SetState(loadSpan.Description.State);

            this.Comments.SetState(loadSpan.Comments.State);

            this.Quantity.SetState(loadSpan.Quantity.State);

            this.NotificationEnabled.SetState(loadSpan.NotificationEnabled.State);

            this.NotificationToAddresses.SetState(loadSpan.NotificationToAddresses.State);

            this.NotificationCcAddresses.SetState(loadSpan.NotificationCcAddresses.State);

            this.NotificationBccAddresses.SetState(loadSpan.NotificationBccAddresses.State);

            this.NotificationSubject.SetState(loadSpan.NotificationSubject.State);

            this.NotificationBody.SetState(loadSpan.NotificationBody.State);

            this.AcualQuantity.SetState(loadSpan.AcualQuantity.State);

            this.LastEvaluationDate.SetState(loadSpan.LastEvaluationDate.State);

            this.Condition.SetState(loadSpan.Condition.State);

            this.NofificationPriority.SetState(loadSpan.NofificationPriority.State);
        }


        /// <summary>
        /// Sets all fourteen field flags; the span-level Load flag is left as is and must be set
        /// separately if needed.
        /// </summary>
        public override void LoadAllProperties()
        {
            this.Name.Load = true;

            this.Description.Load = true;

            this.Comments.Load = true;

            this.Quantity.Load = true;

            this.NotificationEnabled.Load = true;

            this.NotificationToAddresses.Load = true;

            this.NotificationCcAddresses.Load = true;

            this.NotificationBccAddresses.Load = true;

            this.NotificationSubject.Load = true;

            this.NotificationBody.Load = true;

            this.AcualQuantity.Load = true;

            this.LastEvaluationDate.Load = true;

            this.Condition.Load = true;

            this.NofificationPriority.Load = true;
        }

    }
}
