/*
 * Holds one incident correspondence entry: its creation time, text, incident number and owning
 * support representative. Reading a field of a persisted entity outside a load calls
 * IncidentCorrespondenceHistoryService.Fill when that field's entry in the
 * IncidentCorrespondenceHistoryLoadSpan is still NotLoaded. Setters check editability, normalise
 * the value, and record in the span whether the assignment was part of loading (Loaded) or a
 * change (Dirty). The owner is linked to this entity by sharing the LoadSpan.Owner span object,
 * and it is kept read-only.
 */
namespace Fenvolia.cSupport.Entities.Generated
{
    using System;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Services;
    public abstract class IncidentCorrespondenceHistoryBase : EntityBase
    {
        /// <summary>
        /// These defaults are what the getters return for a new entity or for a field that has not
        /// been filled. createdDate starts at DateTime.MinValue rather than a real time.
        /// </summary>
        protected DateTime createdDate = DateTime.MinValue;
        protected string entry = string.Empty;
        protected string incidentNumber = string.Empty;
        protected SupportRepresentative owner;
        private IncidentCorrespondenceHistoryLoadSpan loadSpan;
        #region Constructors
        public IncidentCorrespondenceHistoryBase() :
            this(0)
        {
        }
        public IncidentCorrespondenceHistoryBase(int identifier) :
            this(identifier, null)
        {
        }
        /// <summary>
        /// Both shorter constructors chain here with identifier 0 and/or a null span. A null span
        /// is replaced by a fresh span built with false. Otherwise a new span is built from the
        /// argument, so this entity never holds the caller's span object.
        /// </summary>
        public IncidentCorrespondenceHistoryBase(
            int identifier,
            IncidentCorrespondenceHistoryLoadSpan incidentCorrespondenceHistoryLoadSpan) :
            base(identifier)
        {
            if (incidentCorrespondenceHistoryLoadSpan == null)
            {
                loadSpan = new IncidentCorrespondenceHistoryLoadSpan(false);
            }
            else
            {
                loadSpan = new IncidentCorrespondenceHistoryLoadSpan(incidentCorrespondenceHistoryLoadSpan);
            }
        }
        #endregion
        /// <summary>
        /// Unlike the constructor, this stores the given instance by reference, so the entity then
        /// shares that span with whoever passed it. Null throws ArgumentNullException.
        /// </summary>
        internal void SetLoadSpan(IncidentCorrespondenceHistoryLoadSpan loadSpan)
        {
            if (loadSpan == null)
            {
                throw new System.ArgumentNullException("loadSpan");
            }

            this.loadSpan = loadSpan;
        }
        #region Properties
        public IncidentCorrespondenceHistoryLoadSpan LoadSpan
        {
            get
            {
                if (loadSpan == null)
                {
                    loadSpan = new IncidentCorrespondenceHistoryLoadSpan(false);
                }

                return loadSpan;
            }
        }
        public virtual DateTime CreatedDate
        {
            get
            {
                // Only a persisted entity (not IsNew), read outside a load while CreatedDate is
                // still NotLoaded, goes to the service. The Load flag is set and LogLazyLoad
                // called only the first time. Fill is called again on every such read until the
                // state leaves NotLoaded.
                if (!IsLoading
                  && !IsNew
                  && LoadSpan.CreatedDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.CreatedDate.Load)
                    {
                        LogLazyLoad();
                        loadSpan.CreatedDate.Load = true;
                    }
                    IncidentCorrespondenceHistoryService.Fill((IncidentCorrespondenceHistory)this);
                }

                return createdDate;
            }
            set
            {
                VerifyIsEditable();
                DateTime newValue = value;
                // Assignments made while IsLoading count as Loaded. Otherwise an unloaded field
                // turns Dirty even when the value equals the default, because the stored value is
                // unknown. A loaded field turns Dirty only on a real change; for example, setting
                // a loaded MinValue to MinValue leaves the state as it was.
                if (IsLoading)
                {
                    LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.CreatedDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ||
                  createdDate != newValue)
                {
                    LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
                }

                createdDate = newValue;
            }
        }
        public virtual string Entry
        {
            get
            {
                if (!IsLoading
                  && !IsNew
                  && LoadSpan.Entry.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.Entry.Load)
                    {
                        LogLazyLoad();
                        loadSpan.Entry.Load = true;
                    }
                    IncidentCorrespondenceHistoryService.Fill((IncidentCorrespondenceHistory)this);
                }

                return entry;
            }
            set
            {
                VerifyIsEditable();
                // Null becomes empty and surrounding whitespace is trimmed before the comparison.
                // So if the loaded Entry is "Called customer", assigning "  Called customer " is
                // not treated as a change.
                string newValue = value == null ? string.Empty : value.Trim();

                if (IsLoading)
                {
                    LoadSpan.Entry.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Entry.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ||
                  entry != newValue)
                {
                    LoadSpan.Entry.SetState(LoadSpanState.Dirty);
                }

                entry = newValue;
            }
        }
        public virtual string IncidentNumber
        {
            get
            {
                if (!IsLoading
                  && !IsNew
                  && LoadSpan.IncidentNumber.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.IncidentNumber.Load)
                    {
                        LogLazyLoad();
                        loadSpan.IncidentNumber.Load = true;
                    }
                    IncidentCorrespondenceHistoryService.Fill((IncidentCorrespondenceHistory)this);
                }

                return incidentNumber;
            }
            set
            {
                VerifyIsEditable();
                string newValue = value == null ? string.Empty : value.Trim();

                if (IsLoading)
                {
                    LoadSpan.IncidentNumber.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.IncidentNumber.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ||
                  incidentNumber != newValue)
                {
                    LoadSpan.IncidentNumber.SetState(LoadSpanState.Dirty);
                }

                incidentNumber = newValue;
            }
        }
        public virtual SupportRepresentative Owner
        {
            get
            {
                if (!IsLoading
                  && !IsNew
                  && LoadSpan.Owner.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.Owner.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.Owner.Load = true;
                    }
                    IncidentCorrespondenceHistoryService.Fill((IncidentCorrespondenceHistory)this);
                }
                // Readers always get a representative. If none was set or filled, a blank
                // SupportRepresentative is created and its span is merged into LoadSpan.Owner. It
                // is then given that shared span and made read-only before being cached.
                if (owner == null)
                {
                    owner = new SupportRepresentative();
                    LoadSpan.Owner.Merge(owner.LoadSpan);
                    owner.SetLoadSpan(LoadSpan.Owner);
                    owner.SetReadOnly();
                }

                return owner;
            }
            set
            {
                VerifyIsEditable();
                SupportRepresentative newValue = value;
                if (IsLoading)
                {
                    LoadSpan.Owner.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Owner.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ||
                  owner != newValue)
                {
                    LoadSpan.Owner.SetState(LoadSpanState.Dirty);
                }

                owner = newValue;
                // Null is accepted and clears the owner. The state is then Loaded or Dirty, so the
                // next read skips Fill and creates the blank placeholder above.
                if (owner != null)
                {
                    // The merge and share happen only when the representative is not already using
                    // this entity's Owner span, so reassigning the same one does not merge a span
                    // into itself. In every case the representative ends up read-only.
                    if (owner.LoadSpan != LoadSpan.Owner)
                    {
                        LoadSpan.Owner.Merge(owner.LoadSpan);
                        owner.SetLoadSpan(LoadSpan.Owner);
                    }
                    owner.SetReadOnly();
                }
            }
        }
        #endregion
        #region ReadOnly
        /// <summary>
        /// This reads the owner field rather than the Owner property, so marking read-only neither
        /// triggers a Fill nor creates the placeholder. A null owner is skipped.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();
            if (owner != null)
            {
                owner.SetReadOnly();
            }
        }
        #endregion
    }
}
