/*
 * Extends the generated urgency entity with a lazily loaded collection of urgency-impact mappings,
 * and with conversions from web service and API urgency objects. Reading Mappings on a stored
 * urgency outside loading calls UrgencyService.Fill once, then makes sure a collection exists that
 * shares the urgency's Mappings load span. The setter records Loaded or Dirty on that span.
 * SetReadOnly and the getter keep the collection read-only whenever the urgency is.
 */
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using System;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    public class Urgency : Fenvolia.cSupport.Entities.Generated.UrgencyBase
    {
        #region Members
        protected UrgencyImpactMappingCollection mappings;
        #endregion Members

        #region Properties
        public UrgencyImpactMappingCollection Mappings
        {
            get
            {

                // No fill runs during loading or for new urgencies, and none runs once the span
                // has left NotLoaded, so an assigned collection is never replaced by a fill.
                if (!IsLoading && !IsNew && LoadSpan.Mappings.State == LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.Mappings.Load)
                    {
                        LogLazyLoad();


                        LoadSpan.Mappings.Load = true;
                    }

                    UrgencyService.Fill(this);
                }

                // The empty collection's span is merged into the urgency's span and then replaced
                // by it, so both track a single state.
                if (mappings == null)
                {
                    mappings = new UrgencyImpactMappingCollection();

                    LoadSpan.Mappings.Merge(mappings.LoadSpan);
                    mappings.LoadSpan = LoadSpan.Mappings;
                    mappings.IsListItemsReadOnly = true;

                    if (IsReadOnly)
                        mappings.IsReadOnly = true;
                }

                return mappings;
            }
            set
            {
                VerifyIsEditable();

                UrgencyImpactMappingCollection newMappings = value;

                // Values assigned during loading count as Loaded. Otherwise a never-loaded span,
                // or a different instance, marks it Dirty, while reassigning the same instance
                // leaves the state unchanged.
                if (IsLoading)
                    LoadSpan.Mappings.SetState(LoadSpanState.Loaded);
                else if (LoadSpan.Mappings.State == LoadSpanState.NotLoaded || this.mappings != newMappings)
                    LoadSpan.Mappings.SetState(LoadSpanState.Dirty);

                mappings = newMappings;

                if (mappings != null)
                {
                    // A collection that arrives with its own span has that span merged in before
                    // it is swapped for the urgency's span.
                    if (mappings.LoadSpan != LoadSpan.Mappings)
                    {
                        LoadSpan.Mappings.Merge(mappings.LoadSpan);
                        mappings.LoadSpan = LoadSpan.Mappings;
                    }

                    mappings.IsListItemsReadOnly = true;

                    if (IsReadOnly)
                        mappings.IsReadOnly = true;
                }
            }
        }
        #endregion Properties

        #region Constructors

        public Urgency()
            : base(0)
        {
        }

        public Urgency(Int32 identifier)
            : base(identifier, new LoadSpans.UrgencyLoadSpan(false))
        {
        }

        public Urgency(Int32 identifier, LoadSpans.UrgencyLoadSpan urgencyLoadSpan)
            : base(identifier, urgencyLoadSpan)
        {
        }

        #endregion

        #region WebServices

        public static explicit operator Urgency(WebServices.Entities.Urgency webServiceUrgency)
        {
            // Only the identifier, Name and Position are copied, so reading Mappings later goes
            // through the lazy getter.
            var result = new Urgency(webServiceUrgency.Identifier);
            result.Name = webServiceUrgency.Name;
            result.Position = webServiceUrgency.Position;
            return result;
        }

        #endregion WebServices        

        #region API
        public static explicit operator Urgency(Api.Entities.Urgency apiUrgency)
        {
            // Same as the web service conversion, plus PendingDeletion.
            var result = new Urgency(apiUrgency.Identifier);
            result.Name = apiUrgency.Name;
            result.Position = apiUrgency.Position;
            result.PendingDeletion = apiUrgency.PendingDeletion;
            return result;
        }

        #endregion
        #region Internal Methods

        internal override void SetReadOnly()
        {
            base.SetReadOnly();

            // A collection created later gets read-only from the getter instead.
            if (mappings != null)
                mappings.IsReadOnly = true;
        }

        #endregion

        #region Public Methods

        public override string ToString()
        {
            LoadSpan.Name.Load = true;

            return this.Name;
        }

        #endregion
    }
}
