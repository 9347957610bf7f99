using System;

namespace Fenvolia.cSupport.Entities.Generated
{
    public abstract class CompanyAuditHistoryBase : EntityBase
    {
        protected SupportRepresentative owner;

        protected Company company;


        private LoadSpans.CompanyAuditHistoryLoadSpan loadSpan;


        public CompanyAuditHistoryBase() : this(0) { }
        public CompanyAuditHistoryBase(int identifier) : this(identifier, (LoadSpans.CompanyAuditHistoryLoadSpan)null) { }
        /// <summary>
        /// MinValue means no date has been set or loaded.
        /// </summary>
        protected DateTime createdDate = DateTime.MinValue;

        protected string entry = String.Empty;



        /// <summary>
        /// This constructor will fetch an instance of the object using the primary
        /// key values passed into it.
        /// </summary>
        /// <param name="identifier">The value of the object's primary key.</param>
        public CompanyAuditHistoryBase(int identifier, LoadSpans.CompanyAuditHistoryLoadSpan companyAuditHistoryLoadSpan) : base(identifier)
        {
            // Without a span, nothing is fetched eagerly. With one, the object builds its own span
            // from it and does not hold the caller's reference.
            if (null == companyAuditHistoryLoadSpan)
            {
                loadSpan = new LoadSpans.CompanyAuditHistoryLoadSpan(false);
            }
            else
            {
                loadSpan = new LoadSpans.CompanyAuditHistoryLoadSpan(companyAuditHistoryLoadSpan);
            }
        }

        /// <summary>
        /// The internal LoadSpan structure.
        /// </summary>
        public LoadSpans.CompanyAuditHistoryLoadSpan LoadSpan
        {
            get
            {
                // Ensures the getter never returns null.
                if (null == loadSpan)
                {
                    loadSpan = new LoadSpans.CompanyAuditHistoryLoadSpan(false);
                }
                return loadSpan;
            }
        }
        /// <summary>
        /// This property represents the date and time an audit entry was created.
        /// </summary>
        public virtual DateTime CreatedDate
        {
            // Same lazy-load rule as the other entities. Fill takes a CompanyAuditHistory, so the
            // runtime type must be that class or a subclass, or the cast throws.
            get
            {
                // Lazy load logic
                if (false == IsLoading && false == IsNew && LoadSpans.LoadSpanState.Unloaded == LoadSpan.CreatedDate.State)
                {
                    // Log a lazy load if the CLSA was not explicitly set
                    if (false == LoadSpan.CreatedDate.Load)
                    {
                        LogLazyLoad();
                        // The field is the same object as LoadSpan here, since the condition above
                        // has just created it if it was missing.
                        loadSpan.CreatedDate.Load = true;
                    }

                    //
                    // Fetch the data
                    //
                    Services.CompanyAuditHistoryService.Fill((Entities.CompanyAuditHistory)this);
                }
                return createdDate;
            }
            set
            {
                VerifyIsEditable();

                // Marking as dirty if not loading (hydrating/backup)
                System.DateTime actualValue = value;
                if (IsLoading)
                {
                    LoadSpan.CreatedDate.SetState(LoadSpans.LoadSpanState.Loaded);
                }
                else if (LoadSpans.LoadSpanState.Unloaded == LoadSpan.CreatedDate.State || createdDate != value)
                {
                    LoadSpan.CreatedDate.SetState(LoadSpans.LoadSpanState.Dirty);
                }

                // Assign the new value
                createdDate = actualValue;
            }
        }
        /// <summary>
        /// This property represents the audit entry for manual modifications.
        /// </summary>
        public virtual string Entry
        {
            get
            {
                // Lazy load logic
                if (false == IsLoading && false == IsNew && LoadSpans.LoadSpanState.Unloaded == LoadSpan.Entry.State)
                {
                    // Log a lazy load if the CLSA was not explicitly set
                    if (false == LoadSpan.Entry.Load)
                    {
                        LogLazyLoad();
                        loadSpan.Entry.Load = true;
                    }

                    //
                    // Fetch the data
                    //
                    Services.CompanyAuditHistoryService.Fill((Entities.CompanyAuditHistory)this);
                }
                return entry;
            }
            set
            {
                VerifyIsEditable();

                // Null becomes empty and whitespace is trimmed. The dirty check compares the
                // trimmed value, so setting " x " over "x" leaves it clean.
                string upperBoundTest = value == null ? string.Empty : value.Trim();
                // Marking as dirty if not loading (hydrating/backup)
                string actualValue = upperBoundTest;
                if (IsLoading)
                {
                    LoadSpan.Entry.SetState(LoadSpans.LoadSpanState.Loaded);
                }
                else if (LoadSpans.LoadSpanState.Unloaded == LoadSpan.Entry.State || entry != actualValue)
                {
                    LoadSpan.Entry.SetState(LoadSpans.LoadSpanState.Dirty);
                }

                // Assign the new value
                entry = actualValue;
            }
        }

        /// <summary>
        /// This property represents the user responsible for this audit change.
        /// </summary>
        public virtual SupportRepresentative Owner
        {
            get
            {
                // Lazy load logic
                if (false == IsLoading && false == IsNew && LoadSpans.LoadSpanState.Unloaded == LoadSpan.Owner.State)
                {
                    // Log a lazy load if the CLSA was not explicitly set
                    if (false == LoadSpan.Owner.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.Owner.Load = true;
                    }

                    //
                    // Fetch the data
                    //
                    Services.CompanyAuditHistoryService.Fill((Entities.CompanyAuditHistory)this);
                }

                // Initialize the member variable if not already instantiated
                if (null == owner)
                {
                    // A missing owner is a blank, read-only SupportRepresentative, never null.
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

                // Marking as dirty if not loading (hydrating/backup)
                SupportRepresentative actualValue = value;
                if (IsLoading)
                {
                    LoadSpan.Owner.SetState(LoadSpans.LoadSpanState.Loaded);
                }
                else if (LoadSpans.LoadSpanState.Unloaded == LoadSpan.Owner.State || owner != value)
                {
                    LoadSpan.Owner.SetState(LoadSpans.LoadSpanState.Dirty);
                }

                // Assign the new value
                owner = actualValue;
                if (null != owner)
                {
                    if (owner.LoadSpan != LoadSpan.Owner)
                    {
                        LoadSpan.Owner.Merge(owner.LoadSpan);
                        owner.SetLoadSpan(LoadSpan.Owner);
                    }
                    // The owner is forced read-only on every assignment, so no audit entry can
                    // edit a representative.
                    owner.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// This property represents the company that is associated with the audit history..
        /// </summary>
        public virtual Company Company
        {
            get
            {
                // Lazy load logic
                if (false == IsLoading && false == IsNew && LoadSpans.LoadSpanState.Unloaded == LoadSpan.Company.State)
                {
                    // Log a lazy load if the CLSA was not explicitly set
                    if (false == LoadSpan.Company.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.Company.Load = true;
                    }

                    //
                    // Fetch the data
                    //
                    Services.CompanyAuditHistoryService.Fill((Entities.CompanyAuditHistory)this);
                }

                // Initialize the member variable if not already instantiated
                if (null == company)
                {
                    // A missing company is a blank, read-only Company, never null.
                    company = new Company();
                    LoadSpan.Company.Merge(company.LoadSpan);
                    company.SetLoadSpan(LoadSpan.Company);
                    company.SetReadOnly();
                }

                return company;
            }
            set
            {
                VerifyIsEditable();

                // Marking as dirty if not loading (hydrating/backup)
                Company actualValue = value;
                if (IsLoading)
                {
                    LoadSpan.Company.SetState(LoadSpans.LoadSpanState.Loaded);
                }
                else if (LoadSpans.LoadSpanState.Unloaded == LoadSpan.Company.State || company != value)
                {
                    LoadSpan.Company.SetState(LoadSpans.LoadSpanState.Dirty);
                }

                // Assign the new value
                company = actualValue;
                if (null != company)
                {
                    if (company.LoadSpan != LoadSpan.Company)
                    {
                        LoadSpan.Company.Merge(company.LoadSpan);
                        company.SetLoadSpan(LoadSpan.Company);
                    }
                    // The company is forced read-only on every assignment, so no audit entry can
                    // edit a company.
                    company.SetReadOnly();
                }
            }
        }

        internal void SetLoadSpan(LoadSpans.CompanyAuditHistoryLoadSpan loadSpan)
        {
            // Rejected so the span can never be set to null.
            if (null == loadSpan)
            {
                throw new ArgumentNullException("loadSpan");
            }
            this.loadSpan = loadSpan;
        }

        /// <summary>
        /// This method is used internally by web services.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();

            // Unlike Company, the references here are read-only already. This call repeats that
            // for the ones present.
            if (null != owner)
                owner.SetReadOnly();

            if (null != company)
                company.SetReadOnly();

        }




    }
}
