/*
 * Load plan for a template product line: six field flags, such as Rate, Quantity and the two date
 * intervals, plus nested spans for its purchase template and vendor product. Getters create each
 * member on first read and keep it, so flags set through them persist on this span. The copy
 * constructor copies the six flags and clones only flagged nested spans. Merge ORs the flags,
 * recurses into flagged nested spans and then copies the argument's states. LoadAllProperties
 * raises every flag here but only the span-level flags of the two nested spans.
 */
using System;
using Fenvolia;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    public abstract class TemplateProductLoadSpanBase : LoadSpanBase
    {
        /// <summary>
        /// Field flags are independent, so loading Rate, for example, does not load Quantity.
        /// </summary>
        private LoadSpanProperty rate;

        private LoadSpanProperty quantity;

        private LoadSpanProperty createAssetRecordUponReceipt;

        private LoadSpanProperty deliveryDateInterval;

        private LoadSpanProperty expectedDateInterval;

        private LoadSpanProperty comments;

        /// <summary>
        /// Nested spans stay null until read, or until the copy constructor clones a flagged
        /// source.
        /// </summary>
        private PurchaseTemplateLoadSpan template;

        private VendorProductLoadSpan vendorProduct;

        /// <summary>
        /// This constructor copies no State values, only Load flags, and reading each source getter
        /// may create members on the source.
        /// </summary>
        protected TemplateProductLoadSpanBase(TemplateProductLoadSpanBase loadSpan)
            : this(false,
                   null)
        {

            // The span-level flag is copied as is, separately from the field flags below.
            this.Load = loadSpan.Load;

            this.Rate.Load = loadSpan.Rate.Load;

            this.Quantity.Load = loadSpan.Quantity.Load;

            this.CreateAssetRecordUponReceipt.Load = loadSpan.CreateAssetRecordUponReceipt.Load;

            this.DeliveryDateInterval.Load = loadSpan.DeliveryDateInterval.Load;

            this.ExpectedDateInterval.Load = loadSpan.ExpectedDateInterval.Load;

            this.Comments.Load = loadSpan.Comments.Load;

            // The template is cloned only when the source flags it. If it is unflagged, template
            // stays null in the copy until Template is read.
            if (loadSpan.Template.Load) {
                template = new PurchaseTemplateLoadSpan(loadSpan.Template);
            }

            if (loadSpan.VendorProduct.Load) {
                vendorProduct = new VendorProductLoadSpan(loadSpan.VendorProduct);
            }
        }

        /// <summary>
        /// Also reached by the copy constructor above with false and null; nothing is set up beyond
        /// the base call, since every member is lazy.
        /// </summary>
        protected TemplateProductLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {

        }

        public LoadSpanProperty Rate
        {
            get
            {
                if (rate == null) {
                    rate = new LoadSpanProperty(this);
                }
                return rate;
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

        public LoadSpanProperty CreateAssetRecordUponReceipt
        {
            get
            {
                if (createAssetRecordUponReceipt == null) {
                    createAssetRecordUponReceipt = new LoadSpanProperty(this);
                }
                return createAssetRecordUponReceipt;
            }
        }

        public LoadSpanProperty DeliveryDateInterval
        {
            get
            {
                if (deliveryDateInterval == null) {
                    deliveryDateInterval = new LoadSpanProperty(this);
                }
                return deliveryDateInterval;
            }
        }

        public LoadSpanProperty ExpectedDateInterval
        {
            get
            {
                if (expectedDateInterval == null) {
                    expectedDateInterval = new LoadSpanProperty(this);
                }
                return expectedDateInterval;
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

        /// <summary>
        /// Built with false and this span on first read, and kept for later reads.
        /// </summary>
        public PurchaseTemplateLoadSpan Template {
            get {
                if (template == null) {
                    template = new PurchaseTemplateLoadSpan(false, this);
                }
                return template;
            }
        }

        public VendorProductLoadSpan VendorProduct {
            get {
                if (vendorProduct == null) {
                    vendorProduct = new VendorProductLoadSpan(false, this);
                }
                return vendorProduct;
            }
        }

        #region LoadSpanBase

        internal virtual bool LoadProperties
        {
            get
            {
                // True if any of the six field flags or either nested span's Load is set. An
                // all-false span reads, and so creates, all eight members.
                return (Rate.Load || Quantity.Load || CreateAssetRecordUponReceipt.Load || DeliveryDateInterval.Load || ExpectedDateInterval.Load || Comments.Load || Template.Load || VendorProduct.Load);
            }
        }

        #endregion

        internal bool IsBaseDirty
        {
            get
            {
                // True when any member's State equals Dirty; for the nested spans only their own
                // State is read, not their fields'.
                return (Rate.State.Equals(LoadSpanState.Dirty) || Quantity.State.Equals(LoadSpanState.Dirty) || CreateAssetRecordUponReceipt.State.Equals(LoadSpanState.Dirty) || DeliveryDateInterval.State.Equals(LoadSpanState.Dirty) || ExpectedDateInterval.State.Equals(LoadSpanState.Dirty) || Comments.State.Equals(LoadSpanState.Dirty) || Template.State.Equals(LoadSpanState.Dirty) || VendorProduct.State.Equals(LoadSpanState.Dirty));
            }
        }


        /// <summary>
        /// Flags only widen: Rate false here and true there ends true, and true here stays true.
        /// Nested spans merge only when flagged on the argument, so a nested span flagged here but
        /// not there keeps its own flags.
        /// </summary>
        internal virtual void Merge(TemplateProductLoadSpan loadSpan)
        {
            this.Rate.Load = this.Rate.Load || loadSpan.Rate.Load;

            this.Quantity.Load = this.Quantity.Load || loadSpan.Quantity.Load;

            this.CreateAssetRecordUponReceipt.Load = this.CreateAssetRecordUponReceipt.Load || loadSpan.CreateAssetRecordUponReceipt.Load;

            this.DeliveryDateInterval.Load = this.DeliveryDateInterval.Load || loadSpan.DeliveryDateInterval.Load;

            this.ExpectedDateInterval.Load = this.ExpectedDateInterval.Load || loadSpan.ExpectedDateInterval.Load;

            this.Comments.Load = this.Comments.Load || loadSpan.Comments.Load;

            if (loadSpan.Template.Load) {
                Template.Merge(loadSpan.Template);
            }

            if (loadSpan.VendorProduct.Load) {
                VendorProduct.Merge(loadSpan.VendorProduct);
            }


            // States are copied from the argument for all eight members once the flags settle,
            // including nested spans that were not merged.
            this.Rate.SetState(loadSpan.Rate.State);

            this.Quantity.SetState(loadSpan.Quantity.State);

            this.CreateAssetRecordUponReceipt.SetState(loadSpan.CreateAssetRecordUponReceipt.State);

            this.DeliveryDateInterval.SetState(loadSpan.DeliveryDateInterval.State);

            this.ExpectedDateInterval.SetState(loadSpan.ExpectedDateInterval.State);

            this.Comments.SetState(loadSpan.Comments.State);

            Template.SetState(loadSpan.Template.State);

            VendorProduct.SetState(loadSpan.VendorProduct.State);
        }


        public override void LoadAllProperties()
        {
            this.Rate.Load = true;

            this.Quantity.Load = true;

            this.CreateAssetRecordUponReceipt.Load = true;

            this.DeliveryDateInterval.Load = true;

            this.ExpectedDateInterval.Load = true;

            this.Comments.Load = true;

            // Nested spans get only their span-level flag; their inner fields keep theirs.
            Template.Load = true;

            VendorProduct.Load = true;
        }

    }
}
