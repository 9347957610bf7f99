using System;
using System.Xml.Serialization;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
namespace Fenvolia.cSupport.Entities.Generated
{
    #region CustomerAuditHistoryBase abstract class
    /// <summary>
    /// CustomerAuditHistoryBase generated abstract base class for CustomerAuditHistory.
    /// </summary>
    public abstract class CustomerAuditHistoryBase : EntityBase
    {
        #region Constructors
        /// <summary>
        /// Chains down to a null span, which the model constructor replaces with a new
        /// CustomerAuditHistoryLoadSpan(false).
        /// </summary>
        public CustomerAuditHistoryBase() : this(0) { }
        public CustomerAuditHistoryBase(int identifier) : this(identifier, null) { }

        /// <summary>
        /// Model constructor for CustomerAuditHistoryBase
        /// </summary>
        public CustomerAuditHistoryBase(int identifier, CustomerAuditHistoryLoadSpan customerAuditHistoryLoadSpan)
            : base(identifier)
        {
            // A supplied span is passed to a new CustomerAuditHistoryLoadSpan instead of being
            // stored directly.
            if (null == customerAuditHistoryLoadSpan)
            {
                loadSpan = new CustomerAuditHistoryLoadSpan(false);
            }
            else
            {
                loadSpan = new CustomerAuditHistoryLoadSpan(customerAuditHistoryLoadSpan);
            }
        }
        #endregion


        #region Public Properties
        /// <summary>
        /// Gets the CustomerAuditHistoryLoadSpan associated with this CustomerAuditHistory.
        /// </summary>
        public CustomerAuditHistoryLoadSpan LoadSpan
        {
            get
            {
                // Creates a default span on demand, so this getter never returns null.
                if (null == loadSpan)
                {
                    loadSpan = new CustomerAuditHistoryLoadSpan(false);
                }
                return loadSpan;
            }
        }

        /// <summary>
        /// MinValue is what a new entry reads before any value is set.
        /// </summary>
        protected DateTime createdDate = DateTime.MinValue;

        /// <summary>
        /// Provides access to the CreatedDate for CustomerAuditHistory
        /// </summary>
        public virtual DateTime CreatedDate
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.CreatedDate.State == LoadSpanState.Unloaded)
                {
                    if (!LoadSpan.CreatedDate.Load)
                    {
                        LogLazyLoad();
                        // Writes through the field. The LoadSpan read just above guarantees the
                        // field is not null.
                        loadSpan.CreatedDate.Load = true;
                    }
                    // Fill takes the concrete type. For any other subclass of this base, the cast
                    // throws InvalidCastException.
                    CustomerAuditHistoryService.Fill((CustomerAuditHistory)this);
                }

                return createdDate;
            }
            set
            {
                VerifyIsEditable();
                DateTime newValue = value;

                // Define state for the New Value
                // Load Span values are only used to determine state, they are never directly set
                if (IsLoading)
                {
                    // In cases where no non LoadSpan attributes are set, we do not want this
                    // to result in a dirty Load Span (through setting of LoadSpan Dirty flags)
                    LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.CreatedDate.State == LoadSpanState.Unloaded || createdDate != newValue)
                {
                    LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
                }

                createdDate = newValue;
            }
        }

        protected string entry = string.Empty;

        /// <summary>
        /// Provides access to the Entry for CustomerAuditHistory
        /// </summary>
        public virtual string Entry
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.Entry.State == LoadSpanState.Unloaded)
                {
                    if (!LoadSpan.Entry.Load)
                    {
                        LogLazyLoad();
                        loadSpan.Entry.Load = true;
                    }
                    CustomerAuditHistoryService.Fill((CustomerAuditHistory)this);
                }

                return entry;
            }
            set
            {
                VerifyIsEditable();

                // Null becomes empty and whitespace is trimmed before the comparison below. So "
                // note " after "note" counts as the same value and does not dirty the span.
                string newValue = (null == value) ? string.Empty : value.Trim();

                // Define state for the New Value
                // Load Span values are only used to determine state, they are never directly set
                if (IsLoading)
                {
                    // In cases where no non LoadSpan attributes are set, we do not want this
                    // to result in a dirty Load Span (through setting of LoadSpan Dirty flags)
                    LoadSpan.Entry.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Entry.State == LoadSpanState.Unloaded || entry != newValue)
                {
                    LoadSpan.Entry.SetState(LoadSpanState.Dirty);
                }

                entry = newValue;
            }
        }

        protected SupportRepresentative owner;

        /// <summary>
        /// Provides access to the associated SupportRepresentative for the Owner property.
        /// </summary>
        public virtual SupportRepresentative Owner
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.Owner.State == LoadSpanState.Unloaded)
                {
                    if (!LoadSpan.Owner.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.Owner.Load = true;
                    }
                    CustomerAuditHistoryService.Fill((CustomerAuditHistory)this);
                }

                // The getter never returns null. A blank read-only SupportRepresentative, bound to
                // the Owner span, stands in for a missing owner.
                if (owner == null)
                {
                    owner = new SupportRepresentative();
                    LoadSpan.Owner.Merge(owner.LoadSpan);
                    owner.SetLoadSpan(LoadSpan.Owner);
                    // The owner is made read-only both when created here and when assigned.
                    owner.SetReadOnly();
                }

                return owner;
            }
            set
            {
                VerifyIsEditable();
                SupportRepresentative newValue = value;

                // Define state for the New Value
                // Load Span values are only used to determine state, they are never directly set
                if (IsLoading)
                {
                    // In cases where no non LoadSpan attributes are set, we do not want this
                    // to result in a dirty Load Span (through setting of LoadSpan Dirty flags)
                    LoadSpan.Owner.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Owner.State == LoadSpanState.Unloaded || owner != newValue)
                {
                    LoadSpan.Owner.SetState(LoadSpanState.Dirty);
                }

                owner = newValue;
                if (owner != null)
                {
                    if (owner.LoadSpan != LoadSpan.Owner)
                    {
                        LoadSpan.Owner.Merge(owner.LoadSpan);
                        owner.SetLoadSpan(LoadSpan.Owner);
                    }
                    owner.SetReadOnly();
                }
            }
        }

        protected Customer customer;

        /// <summary>
        /// Provides access to the associated Customer for the Customer property.
        /// </summary>
        public virtual Customer Customer
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.Customer.State == LoadSpanState.Unloaded)
                {
                    if (!LoadSpan.Customer.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.Customer.Load = true;
                    }
                    CustomerAuditHistoryService.Fill((CustomerAuditHistory)this);
                }

                if (customer == null)
                {
                    // Same placeholder rule as Owner. Setting a Customer read-only also marks its
                    // existing collections read-only.
                    customer = new Customer();
                    LoadSpan.Customer.Merge(customer.LoadSpan);
                    customer.SetLoadSpan(LoadSpan.Customer);
                    customer.SetReadOnly();
                }

                return customer;
            }
            set
            {
                VerifyIsEditable();
                Customer newValue = value;

                // Define state for the New Value
                // Load Span values are only used to determine state, they are never directly set
                if (IsLoading)
                {
                    // In cases where no non LoadSpan attributes are set, we do not want this
                    // to result in a dirty Load Span (through setting of LoadSpan Dirty flags)
                    LoadSpan.Customer.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Customer.State == LoadSpanState.Unloaded || customer != newValue)
                {
                    LoadSpan.Customer.SetState(LoadSpanState.Dirty);
                }

                customer = newValue;
                if (customer != null)
                {
                    if (customer.LoadSpan != LoadSpan.Customer)
                    {
                        LoadSpan.Customer.Merge(customer.LoadSpan);
                        customer.SetLoadSpan(LoadSpan.Customer);
                    }
                    customer.SetReadOnly();
                }
            }
        }


        /// <summary>
        /// Sets the load span associated with this object.
        /// </summary>
        internal void SetLoadSpan(CustomerAuditHistoryLoadSpan loadSpan)
        {
            // A null span is rejected here rather than falling back to the default the LoadSpan
            // getter creates.
            if (null == loadSpan)
            {
                throw new ArgumentNullException("loadSpan");
            }
            this.loadSpan = loadSpan;
        }

        private CustomerAuditHistoryLoadSpan loadSpan;

        #endregion

        /// <summary>
        /// Sets this object, and all child objects, to a read only state.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();


            // Only children that already exist are marked, and fields are read directly, so no
            // lazy load runs.
            if (owner != null)
            {
                owner.SetReadOnly();
            }

            if (customer != null)
            {
                customer.SetReadOnly();
            }
        }
    }
    #endregion CustomerAuditHistoryBase abstract class
}
