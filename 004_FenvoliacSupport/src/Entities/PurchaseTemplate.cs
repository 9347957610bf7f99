/*
 * Wraps the generated purchase template entity and adds its template product collection, which is
 * loaded lazily through PurchaseTemplateService. It also adds name helpers for the bill-to,
 * requester and recipient parties. The collection shares the template's TemplateProducts load
 * span, which records whether the collection is not loaded, loaded or dirty. The getter, setter
 * and SetReadOnly keep the collection's read-only flags in step with the template.
 */
using System;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    public class PurchaseTemplate : Fenvolia.cSupport.Entities.Generated.PurchaseTemplateBase, IAttachmentContainer
    {       
		#region Methods

        #region Constructors

        public PurchaseTemplate()
            : base()
        {
        }

        public PurchaseTemplate(Int32 identifier)
            : base(identifier, new LoadSpans.PurchaseTemplateLoadSpan(false))
        {
        }

        public PurchaseTemplate(Int32 identifier, LoadSpans.PurchaseTemplateLoadSpan purchaseTemplateLoadSpan)
            : base(identifier, purchaseTemplateLoadSpan)
        {
        }
        #endregion

        #region Internal Methods

        internal override void SetReadOnly()
        {
            base.SetReadOnly();

            // The collection may not exist yet; when the getter or setter creates or assigns it
            // later, it applies the read-only flag itself.
            if (templateProducts != null)
            {
                templateProducts.IsReadOnly = true;
            }
        }

        #endregion

        #endregion

        #region Properties

        #region Relationships

        /// <summary>
        /// Backing field for TemplateProducts; it stays null until the getter, the setter or a
        /// service fill provides a collection.
        /// </summary>
        protected TemplateProductCollection templateProducts;

        public TemplateProductCollection TemplateProducts
        {
            get
            {
                // A template that is not new, not being loaded and still NotLoaded is filled from
                // the service. A lazy load is logged only when the Load flag had not already been
                // requested.
                if (!this.IsLoading && !this.IsNew && this.LoadSpan.TemplateProducts.State == LoadSpanState.NotLoaded)
                {
                    if (!this.LoadSpan.TemplateProducts.Load)
                    {
                        this.LogLazyLoad();
                        this.LoadSpan.TemplateProducts.Load = true;
                    }
                    PurchaseTemplateService.Fill(this);
                }

                // Reached when nothing was filled, such as for a new template or after null was
                // assigned. An empty collection is created, and its load span is merged into the
                // template's and then replaced by it, so both refer to one span.
                if (templateProducts == null)
                {
                    templateProducts = new TemplateProductCollection();
                    this.LoadSpan.TemplateProducts.Merge(templateProducts.LoadSpan);
                    templateProducts.LoadSpan = this.LoadSpan.TemplateProducts;
                    templateProducts.IsListItemsReadOnly = true;

                    if (this.IsReadOnly)
                    {
                        templateProducts.IsReadOnly = true;
                    }
                }
                return templateProducts;
            }

            set
            {
                this.VerifyIsEditable();
                TemplateProductCollection newTemplateProducts = value;

                // Assignment during loading records the collection as Loaded. Otherwise it becomes
                // Dirty when the span was NotLoaded or the reference changes, so reassigning the
                // same loaded instance stays clean.
                if (this.IsLoading)
                {
                    this.LoadSpan.TemplateProducts.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.TemplateProducts.State == LoadSpanState.NotLoaded || templateProducts != newTemplateProducts)
                {
                    this.LoadSpan.TemplateProducts.SetState(LoadSpanState.Dirty);
                }

                templateProducts = newTemplateProducts;
                if (templateProducts != null)
                {
                    // The spans are merged and shared only when the new collection does not
                    // already use the template's span, as when the same instance is assigned back.
                    if (templateProducts.LoadSpan != this.LoadSpan.TemplateProducts)
                    {
                        this.LoadSpan.TemplateProducts.Merge(templateProducts.LoadSpan);
                        templateProducts.LoadSpan = this.LoadSpan.TemplateProducts;
                    }

                    templateProducts.IsListItemsReadOnly = true;

                    if (this.IsReadOnly)
                    {
                        templateProducts.IsReadOnly = true;
                    }
                }
            }
        }
        #endregion

        #region Helper Properties

        public string BillTo
        {
            get
            {
                // A party counts as assigned when it is not new. The customer is preferred over
                // the representative, and "Unassigned" is returned when both are new; RequestedBy
                // and Recipient follow the same order.
                if (!this.CustomerBillTo.IsNew)
                    return this.CustomerBillTo.DisplayName;
                else if (!this.RepBillTo.IsNew)
                    return this.RepBillTo.DisplayName;
                else
                    return "Unassigned";
            }
        }

        public string RequestedBy
        {
            get
            {
                if (!this.CustomerRequestedBy.IsNew)
                    return this.CustomerRequestedBy.DisplayName;
                else if (!this.RepRequestedBy.IsNew)
                    return this.RepRequestedBy.DisplayName;
                else
                    return "Unassigned";
            }
        }

        public string Recipient
        {
            get
            {
                if (!this.CustomerRecipient.IsNew)
                    return this.CustomerRecipient.DisplayName;
                else if (!this.RepRecipient.IsNew)
                    return this.RepRecipient.DisplayName;
                else
                    return "Unassigned";
            }

        }
        #endregion
        #endregion // end Properties region
    }
}
