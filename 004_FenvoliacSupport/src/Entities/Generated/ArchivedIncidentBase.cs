using System;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
    /// <summary>
    /// Base class for the ArchivedIncident class.
    /// </summary>
    public abstract class ArchivedIncidentBase :  EntityBase
    {
        #region Class Member Declarations
        /// <summary>
        /// String fields start empty, and the setters below store empty for null, so within this
        /// class they never read back as null. The initial value is only a placeholder until the
        /// field's load-span entry leaves Unloaded.
        /// </summary>
        protected string company = string.Empty;
        protected string customer = string.Empty;
        protected string customerLocation = string.Empty;
        protected string customerEmail = string.Empty;
        protected string customerDepartment = string.Empty;
        protected string customerPhone = string.Empty;
        protected string customerAddress = string.Empty;
        protected string customerNumber = string.Empty;
        protected string incidentNumber = string.Empty;
        protected string priority = string.Empty;
        protected string assignee = string.Empty;
        protected string group = string.Empty;
        protected string sLA = string.Empty;
        /// <summary>
        /// Dates start at DateTime.MinValue and are stored exactly as given, with no trimming or
        /// Kind adjustment.
        /// </summary>
        protected System.DateTime dateFollowup = System.DateTime.MinValue;
        protected string source = string.Empty;
        protected System.DateTime dateOpened = System.DateTime.MinValue;
        protected System.DateTime dateClosed = System.DateTime.MinValue;
        protected string author = string.Empty;
        protected string closedBy = string.Empty;
        protected string category1 = string.Empty;
        protected string category2 = string.Empty;
        protected string category3 = string.Empty;
        protected string category4 = string.Empty;
        protected string category5 = string.Empty;
        protected string description = string.Empty;
        protected string resolution = string.Empty;
        /// <summary>
        /// Counts start at 0, which looks the same as a stored zero. Only the load-span state tells
        /// an unfetched count from a real 0.
        /// </summary>
        protected int routeCount;
        protected int escalationCount;

        /// <summary>
        /// Per-field load state for this entity. Only the constructor, SetLoadSpan and the LoadSpan
        /// getter assign it, and none of them leave it null.
        /// </summary>
        private ArchivedIncidentLoadSpan loadSpan;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the ArchivedIncidentBase class.
        /// </summary>
        public ArchivedIncidentBase() : this(0) {}

        /// <summary>
        /// Initializes a new instance of the ArchivedIncidentBase class.
        /// </summary>
        /// <param name="identifier">The items internal identifier</param>
        public ArchivedIncidentBase(int identifier) : this(identifier, null) {}

        /// <summary>
        /// Initializes a new instance of the ArchivedIncidentBase class.
        /// </summary>
        /// <param name="identifier">The items internal identifier</param>
        /// <param name="loadSpan">A ArchivedIncidentLoadSpan object</param>
        /// <remarks>Pass in a null loadSpan to indicate that all values are loaded, and do not try to load any unloaded values.</remarks>
        public ArchivedIncidentBase(int identifier, ArchivedIncidentLoadSpan archivedIncidentLoadSpan) : base(identifier)
        {
            // A null argument gives the entity a span built with false. A non-null argument is not
            // stored as is. It is passed to ArchivedIncidentLoadSpan's constructor, so this entity
            // holds a different span object from the caller's.
            if(archivedIncidentLoadSpan == null)
            {
                this.loadSpan = new ArchivedIncidentLoadSpan(false);
            }
            else
            {
                this.loadSpan = new ArchivedIncidentLoadSpan(archivedIncidentLoadSpan);
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the load span.
        /// </summary>
        /// <value></value>
        public ArchivedIncidentLoadSpan LoadSpan
        {
            get
            {
                // Creates a span built with false if none is set, so the property never returns
                // null.
                if (this.loadSpan == null)
                {
                    this.loadSpan = new ArchivedIncidentLoadSpan(false);
                }
                return this.loadSpan;
            }
        }

        /// <summary>
        /// Gets or sets the Company value.<br />
		/// Stores the Company info.
        /// </summary>
        public virtual string Company
        {
            get 
            {
				// Fill runs only when three things hold: no load is in progress, the entity is not
				// new, and this field is still Unloaded. The IsLoading check stops values assigned
				// during Fill from starting another Fill. Once the field is Loaded or Dirty, reads
				// return the field without touching storage.
				if (!IsLoading && !IsNew && this.LoadSpan.Company.State == LoadSpanState.Unloaded)
				{
					// Fetch load span if it has not been loaded
					if (!this.LoadSpan.Company.Load)
					{
						// The Load flag marks this field as wanted before Fill runs. LogLazyLoad
						// fires only when the flag is first switched on, so a later read of a
						// field that is still Unloaded calls Fill again without logging.
						LogLazyLoad();
                		// The field can be used directly here because LoadSpan, read in the
                		// condition above, creates it if it is missing.
                		this.loadSpan.Company.Load = true;
					}
					// The cast throws InvalidCastException when this instance is a subclass of
					// ArchivedIncidentBase other than ArchivedIncident. An exception from Fill
					// leaves the Load flag set and propagates out of the getter.
					ArchivedIncidentService.Fill((ArchivedIncident) this);
				}
				return this.company; 
            }
            set
            {
				// This check comes first, so if it throws, neither the value nor its load state
				// has been changed.
				VerifyIsEditable();
        		// Null becomes empty and surrounding whitespace is removed. "  abc " is stored as
        		// "abc", and "   " is stored as an empty string.
        		string newValue = value != null ? value.Trim() : string.Empty;
				// Values assigned during a load come from storage, so they mark the field Loaded
				// and never Dirty.
				if (IsLoading)
				{
					this.LoadSpan.Company.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Company.State == LoadSpanState.Unloaded
					|| this.company != newValue)
				{
					// The field turns Dirty when it was never fetched, because there is nothing to
					// compare against, or when the trimmed value differs. Setting "" on an
					// Unloaded field still marks it Dirty, while setting " abc" over a loaded
					// "abc" changes nothing. A Dirty field stays Dirty even if it is set back to
					// its earlier value. The comparison reads the field, not the property, so a
					// setter never triggers Fill.
					this.LoadSpan.Company.SetState(LoadSpanState.Dirty);
				}
				// The value is assigned in every branch, including when it is unchanged.
				this.company = newValue; 
            }
        }

        /// <summary>
        /// Gets or sets the Customer value.<br />
		/// Stores the Customer info.
        /// </summary>
        public virtual string Customer
        {
            get 
            {
				// Uses the same fetch rule as Company: outside loading, for an existing entity,
				// and only while Customer is Unloaded.
				if (!IsLoading && !IsNew && this.LoadSpan.Customer.State == LoadSpanState.Unloaded)
				{
					// Fetch load span if it has not been loaded
					if (!this.LoadSpan.Customer.Load)
					{
						LogLazyLoad();
                		this.loadSpan.Customer.Load = true;
					}
					ArchivedIncidentService.Fill((ArchivedIncident) this);
				}
				return this.customer; 
            }
            set
            {
				VerifyIsEditable();
        		// Trimmed, with null stored as empty, as in Company. The comparison below uses the
        		// trimmed value.
        		string newValue = value != null ? value.Trim() : string.Empty;
				if (IsLoading)
				{
					this.LoadSpan.Customer.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Customer.State == LoadSpanState.Unloaded
					|| this.customer != newValue)
				{
					this.LoadSpan.Customer.SetState(LoadSpanState.Dirty);
				}
				this.customer = newValue; 
            }
        }

        /// <summary>
        /// Gets or sets the CustomerLocation value.<br />
		/// Stores the Location info.
        /// </summary>
        public virtual string CustomerLocation
        {
            get 
            {
				if (!IsLoading && !IsNew && this.LoadSpan.CustomerLocation.State == LoadSpanState.Unloaded)
				{
					// Fetch load span if it has not been loaded
					if (!this.LoadSpan.CustomerLocation.Load)
					{
						LogLazyLoad();
                		this.loadSpan.CustomerLocation.Load = true;
					}
					// A repeated read of a field that is still Unloaded calls Fill again. The log
					// entry is made only once, when Load is first set.
					ArchivedIncidentService.Fill((ArchivedIncident) this);
				}
				return this.customerLocation; 
            }
            set
            {
				VerifyIsEditable();
        		// "  x" and "x" count as equal after trimming, so re-entering padded text does not
        		// mark the field Dirty.
        		string newValue = value != null ? value.Trim() : string.Empty;
				if (IsLoading)
				{
					this.LoadSpan.CustomerLocation.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CustomerLocation.State == LoadSpanState.Unloaded
					|| this.customerLocation != newValue)
				{
					this.LoadSpan.CustomerLocation.SetState(LoadSpanState.Dirty);
				}
				this.customerLocation = newValue; 
            }
        }

        /// <summary>
        /// Gets or sets the CustomerEmail value.<br />
		/// Stores the Email info.
        /// </summary>
        public virtual string CustomerEmail
        {
            get 
            {
				if (!IsLoading && !IsNew && this.LoadSpan.CustomerEmail.State == LoadSpanState.Unloaded)
				{
					// Fetch load span if it has not been loaded
					if (!this.LoadSpan.CustomerEmail.Load)
					{
						LogLazyLoad();
                		this.loadSpan.CustomerEmail.Load = true;
					}
					ArchivedIncidentService.Fill((ArchivedIncident) this);
				}
				return this.customerEmail; 
            }
            set
            {
				VerifyIsEditable();
        		// The setter trims but does not otherwise normalise, so case differences still
        		// count as a change and mark the field Dirty.
        		string newValue = value != null ? value.Trim() : string.Empty;
				if (IsLoading)
				{
					this.LoadSpan.CustomerEmail.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CustomerEmail.State == LoadSpanState.Unloaded
					|| this.customerEmail != newValue)
				{
					this.LoadSpan.CustomerEmail.SetState(LoadSpanState.Dirty);
				}
				this.customerEmail = newValue; 
            }
        }

        /// <summary>
        /// Gets or sets the CustomerDepartment value.<br />
		/// Stores the Department info.
        /// </summary>
        public virtual string CustomerDepartment
        {
            get 
            {
				if (!IsLoading && !IsNew && this.LoadSpan.CustomerDepartment.State == LoadSpanState.Unloaded)
				{
					// Fetch load span if it has not been loaded
					if (!this.LoadSpan.CustomerDepartment.Load)
					{
						LogLazyLoad();
                		this.loadSpan.CustomerDepartment.Load = true;
					}
					ArchivedIncidentService.Fill((ArchivedIncident) this);
				}
				return this.customerDepartment; 
            }
            set
            {
				VerifyIsEditable();
        		string newValue = value != null ? value.Trim() : string.Empty;
				if (IsLoading)
				{
					this.LoadSpan.CustomerDepartment.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CustomerDepartment.State == LoadSpanState.Unloaded
					|| this.customerDepartment != newValue)
				{
					this.LoadSpan.CustomerDepartment.SetState(LoadSpanState.Dirty);
				}
				this.customerDepartment = newValue; 
            }
        }

        /// <summary>
        /// Gets or sets the CustomerPhone value.<br />
		/// Stores the Phone info.
        /// </summary>
        public virtual string CustomerPhone
        {
            get 
            {
				if (!IsLoading && !IsNew && this.LoadSpan.CustomerPhone.State == LoadSpanState.Unloaded)
				{
					// Fetch load span if it has not been loaded
					if (!this.LoadSpan.CustomerPhone.Load)
					{
						LogLazyLoad();
                		this.loadSpan.CustomerPhone.Load = true;
					}
					// Reading any Unloaded property on an existing entity reaches
					// ArchivedIncidentService.Fill through the same cast.
					ArchivedIncidentService.Fill((ArchivedIncident) this);
				}
				return this.customerPhone; 
            }
            set
            {
				VerifyIsEditable();
        		string newValue = value != null ? value.Trim() : string.Empty;
				if (IsLoading)
				{
					this.LoadSpan.CustomerPhone.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CustomerPhone.State == LoadSpanState.Unloaded
					|| this.customerPhone != newValue)
				{
					this.LoadSpan.CustomerPhone.SetState(LoadSpanState.Dirty);
				}
				this.customerPhone = newValue; 
            }
        }

        /// <summary>
        /// Gets or sets the CustomerAddress value.<br />
		/// Stores the Address info.
        /// </summary>
        public virtual string CustomerAddress
        {
            get 
            {
				if (!IsLoading && !IsNew && this.LoadSpan.CustomerAddress.State == LoadSpanState.Unloaded)
				{
					// Fetch load span if it has not been loaded
					if (!this.LoadSpan.CustomerAddress.Load)
					{
						LogLazyLoad();
                		this.loadSpan.CustomerAddress.Load = true;
					}
					ArchivedIncidentService.Fill((ArchivedIncident) this);
				}
				return this.customerAddress; 
            }
            set
            {
				VerifyIsEditable();
        		// As with other text fields, whitespace inside the value is kept and only the ends
        		// are trimmed.
        		string newValue = value != null ? value.Trim() : string.Empty;
				if (IsLoading)
				{
					this.LoadSpan.CustomerAddress.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CustomerAddress.State == LoadSpanState.Unloaded
					|| this.customerAddress != newValue)
				{
					this.LoadSpan.CustomerAddress.SetState(LoadSpanState.Dirty);
				}
				this.customerAddress = newValue; 
            }
        }

        /// <summary>
        /// Gets or sets the CustomerNumber value.<br />
		/// Stores the Customer number.
        /// </summary>
        public virtual string CustomerNumber
        {
            get 
            {
				if (!IsLoading && !IsNew && this.LoadSpan.CustomerNumber.State == LoadSpanState.Unloaded)
				{
					// Fetch load span if it has not been loaded
					if (!this.LoadSpan.CustomerNumber.Load)
					{
						LogLazyLoad();
                		this.loadSpan.CustomerNumber.Load = true;
					}
					ArchivedIncidentService.Fill((ArchivedIncident) this);
				}
				return this.customerNumber; 
            }
            set
            {
				VerifyIsEditable();
        		// Stored as text and trimmed like the other strings, so leading and trailing
        		// spaces are never kept.
        		string newValue = value != null ? value.Trim() : string.Empty;
				if (IsLoading)
				{
					this.LoadSpan.CustomerNumber.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CustomerNumber.State == LoadSpanState.Unloaded
					|| this.customerNumber != newValue)
				{
					this.LoadSpan.CustomerNumber.SetState(LoadSpanState.Dirty);
				}
				this.customerNumber = newValue; 
            }
        }

        /// <summary>
        /// Gets or sets the IncidentNumber value.<br />
		/// Stores the Ticket number.
        /// </summary>
        public virtual string IncidentNumber
        {
            get 
            {
				if (!IsLoading && !IsNew && this.LoadSpan.IncidentNumber.State == LoadSpanState.Unloaded)
				{
					// Fetch load span if it has not been loaded
					if (!this.LoadSpan.IncidentNumber.Load)
					{
						LogLazyLoad();
                		this.loadSpan.IncidentNumber.Load = true;
					}
					ArchivedIncidentService.Fill((ArchivedIncident) this);
				}
				return this.incidentNumber; 
            }
            set
            {
				VerifyIsEditable();
        		// Whitespace-only input becomes an empty string. On an Unloaded field that still
        		// marks it Dirty.
        		string newValue = value != null ? value.Trim() : string.Empty;
				if (IsLoading)
				{
					this.LoadSpan.IncidentNumber.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.IncidentNumber.State == LoadSpanState.Unloaded
					|| this.incidentNumber != newValue)
				{
					this.LoadSpan.IncidentNumber.SetState(LoadSpanState.Dirty);
				}
				this.incidentNumber = newValue; 
            }
        }

        /// <summary>
        /// Gets or sets the Priority value.<br />
		/// Stores the priority of the problem.
        /// </summary>
        public virtual string Priority
        {
            get 
            {
				if (!IsLoading && !IsNew && this.LoadSpan.Priority.State == LoadSpanState.Unloaded)
				{
					// Fetch load span if it has not been loaded
					if (!this.LoadSpan.Priority.Load)
					{
						LogLazyLoad();
                		this.loadSpan.Priority.Load = true;
					}
					ArchivedIncidentService.Fill((ArchivedIncident) this);
				}
				return this.priority; 
            }
            set
            {
				VerifyIsEditable();
        		// Stored as free text, with no check against a fixed set of values.
        		string newValue = value != null ? value.Trim() : string.Empty;
				if (IsLoading)
				{
					this.LoadSpan.Priority.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Priority.State == LoadSpanState.Unloaded
					|| this.priority != newValue)
				{
					this.LoadSpan.Priority.SetState(LoadSpanState.Dirty);
				}
				this.priority = newValue; 
            }
        }

        /// <summary>
        /// Gets or sets the Assignee value.<br />
		/// Stores the name of on whom the ticket is assigned.
        /// </summary>
        public virtual string Assignee
        {
            get 
            {
				if (!IsLoading && !IsNew && this.LoadSpan.Assignee.State == LoadSpanState.Unloaded)
				{
					// Fetch load span if it has not been loaded
					if (!this.LoadSpan.Assignee.Load)
					{
						LogLazyLoad();
                		this.loadSpan.Assignee.Load = true;
					}
					ArchivedIncidentService.Fill((ArchivedIncident) this);
				}
				return this.assignee; 
            }
            set
            {
				VerifyIsEditable();
        		string newValue = value != null ? value.Trim() : string.Empty;
				if (IsLoading)
				{
					this.LoadSpan.Assignee.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Assignee.State == LoadSpanState.Unloaded
					|| this.assignee != newValue)
				{
					this.LoadSpan.Assignee.SetState(LoadSpanState.Dirty);
				}
				this.assignee = newValue; 
            }
        }

        /// <summary>
        /// Gets or sets the Group value.<br />
		/// Stores the group the problem is assigned to
        /// </summary>
        public virtual string Group
        {
            get 
            {
				if (!IsLoading && !IsNew && this.LoadSpan.Group.State == LoadSpanState.Unloaded)
				{
					// Fetch load span if it has not been loaded
					if (!this.LoadSpan.Group.Load)
					{
						LogLazyLoad();
                		this.loadSpan.Group.Load = true;
					}
					ArchivedIncidentService.Fill((ArchivedIncident) this);
				}
				return this.group; 
            }
            set
            {
				VerifyIsEditable();
        		string newValue = value != null ? value.Trim() : string.Empty;
				if (IsLoading)
				{
					this.LoadSpan.Group.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Group.State == LoadSpanState.Unloaded
					|| this.group != newValue)
				{
					this.LoadSpan.Group.SetState(LoadSpanState.Dirty);
				}
				this.group = newValue; 
            }
        }

        /// <summary>
        /// Gets or sets the SLA value.<br />
		/// Stores the service level agreement under which problem belongs like priority 1-2 hour elaps eetc..
        /// </summary>
        public virtual string SLA
        {
            get 
            {
				if (!IsLoading && !IsNew && this.LoadSpan.SLA.State == LoadSpanState.Unloaded)
				{
					// Fetch load span if it has not been loaded
					if (!this.LoadSpan.SLA.Load)
					{
						LogLazyLoad();
                		this.loadSpan.SLA.Load = true;
					}
					ArchivedIncidentService.Fill((ArchivedIncident) this);
				}
				return this.sLA; 
            }
            set
            {
				VerifyIsEditable();
        		// Stored as free text, with no check against a fixed set of values.
        		string newValue = value != null ? value.Trim() : string.Empty;
				if (IsLoading)
				{
					this.LoadSpan.SLA.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.SLA.State == LoadSpanState.Unloaded
					|| this.sLA != newValue)
				{
					this.LoadSpan.SLA.SetState(LoadSpanState.Dirty);
				}
				this.sLA = newValue; 
            }
        }

        /// <summary>
        /// Gets or sets the DateFollowup value.<br />
		/// Stores the schduled date of follow up.
        /// </summary>
        public virtual System.DateTime DateFollowup
        {
            get 
            {
				// Uses the same fetch rule as the string properties. DateTime.MinValue is returned
				// both before a fetch on a new entity and when MinValue was stored.
				if (!IsLoading && !IsNew && this.LoadSpan.DateFollowup.State == LoadSpanState.Unloaded)
				{
					// Fetch load span if it has not been loaded
					if (!this.LoadSpan.DateFollowup.Load)
					{
						LogLazyLoad();
                		this.loadSpan.DateFollowup.Load = true;
					}
					ArchivedIncidentService.Fill((ArchivedIncident) this);
				}
				return this.dateFollowup; 
            }
            set
            {
				VerifyIsEditable();
        		// Dates are taken as given, with no trimming equivalent. DateTime.MinValue is
        		// accepted like any other date.
        		System.DateTime newValue = value;
				if (IsLoading)
				{
					this.LoadSpan.DateFollowup.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DateFollowup.State == LoadSpanState.Unloaded
					|| this.dateFollowup != newValue)
				{
					// DateTime inequality compares ticks only, so a value that differs only in
					// Kind does not mark the field Dirty. Setting MinValue on an Unloaded field
					// still marks it Dirty.
					this.LoadSpan.DateFollowup.SetState(LoadSpanState.Dirty);
				}
				this.dateFollowup = newValue; 
            }
        }

        /// <summary>
        /// Gets or sets the Source value.<br />
		/// Stores the Source of problem.
        /// </summary>
        public virtual string Source
        {
            get 
            {
				if (!IsLoading && !IsNew && this.LoadSpan.Source.State == LoadSpanState.Unloaded)
				{
					// Fetch load span if it has not been loaded
					if (!this.LoadSpan.Source.Load)
					{
						LogLazyLoad();
                		this.loadSpan.Source.Load = true;
					}
					ArchivedIncidentService.Fill((ArchivedIncident) this);
				}
				return this.source; 
            }
            set
            {
				VerifyIsEditable();
        		string newValue = value != null ? value.Trim() : string.Empty;
				if (IsLoading)
				{
					this.LoadSpan.Source.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Source.State == LoadSpanState.Unloaded
					|| this.source != newValue)
				{
					this.LoadSpan.Source.SetState(LoadSpanState.Dirty);
				}
				this.source = newValue; 
            }
        }

        /// <summary>
        /// Gets or sets the DateOpened value.<br />
		/// Stores the date on which the ticket was created.
        /// </summary>
        public virtual System.DateTime DateOpened
        {
            get 
            {
				if (!IsLoading && !IsNew && this.LoadSpan.DateOpened.State == LoadSpanState.Unloaded)
				{
					// Fetch load span if it has not been loaded
					if (!this.LoadSpan.DateOpened.Load)
					{
						LogLazyLoad();
                		this.loadSpan.DateOpened.Load = true;
					}
					ArchivedIncidentService.Fill((ArchivedIncident) this);
				}
				return this.dateOpened; 
            }
            set
            {
				VerifyIsEditable();
        		// No ordering is enforced between DateOpened and DateClosed, or against
        		// DateFollowup.
        		System.DateTime newValue = value;
				if (IsLoading)
				{
					this.LoadSpan.DateOpened.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DateOpened.State == LoadSpanState.Unloaded
					|| this.dateOpened != newValue)
				{
					this.LoadSpan.DateOpened.SetState(LoadSpanState.Dirty);
				}
				this.dateOpened = newValue; 
            }
        }

        /// <summary>
        /// Gets or sets the DateClosed value.<br />
		/// Stores the date on which the ticket was closed.
        /// </summary>
        public virtual System.DateTime DateClosed
        {
            get 
            {
				if (!IsLoading && !IsNew && this.LoadSpan.DateClosed.State == LoadSpanState.Unloaded)
				{
					// Fetch load span if it has not been loaded
					if (!this.LoadSpan.DateClosed.Load)
					{
						LogLazyLoad();
                		this.loadSpan.DateClosed.Load = true;
					}
					ArchivedIncidentService.Fill((ArchivedIncident) this);
				}
				return this.dateClosed; 
            }
            set
            {
				VerifyIsEditable();
        		System.DateTime newValue = value;
				if (IsLoading)
				{
					this.LoadSpan.DateClosed.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DateClosed.State == LoadSpanState.Unloaded
					|| this.dateClosed != newValue)
				{
					// Marked Dirty on the first assignment after construction unless loading,
					// because a field that starts Unloaded cannot be compared.
					this.LoadSpan.DateClosed.SetState(LoadSpanState.Dirty);
				}
				this.dateClosed = newValue; 
            }
        }

        /// <summary>
        /// Gets or sets the Author value.<br />
		/// Stores the creator of ticket.
        /// </summary>
        public virtual string Author
        {
            get 
            {
				if (!IsLoading && !IsNew && this.LoadSpan.Author.State == LoadSpanState.Unloaded)
				{
					// Fetch load span if it has not been loaded
					if (!this.LoadSpan.Author.Load)
					{
						LogLazyLoad();
                		this.loadSpan.Author.Load = true;
					}
					ArchivedIncidentService.Fill((ArchivedIncident) this);
				}
				return this.author; 
            }
            set
            {
				VerifyIsEditable();
        		string newValue = value != null ? value.Trim() : string.Empty;
				if (IsLoading)
				{
					this.LoadSpan.Author.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Author.State == LoadSpanState.Unloaded
					|| this.author != newValue)
				{
					this.LoadSpan.Author.SetState(LoadSpanState.Dirty);
				}
				this.author = newValue; 
            }
        }

        /// <summary>
        /// Gets or sets the ClosedBy value.<br />
		/// Stores the name of person who closed the ticket.
        /// </summary>
        public virtual string ClosedBy
        {
            get 
            {
				if (!IsLoading && !IsNew && this.LoadSpan.ClosedBy.State == LoadSpanState.Unloaded)
				{
					// Fetch load span if it has not been loaded
					if (!this.LoadSpan.ClosedBy.Load)
					{
						LogLazyLoad();
                		this.loadSpan.ClosedBy.Load = true;
					}
					ArchivedIncidentService.Fill((ArchivedIncident) this);
				}
				return this.closedBy; 
            }
            set
            {
				VerifyIsEditable();
        		string newValue = value != null ? value.Trim() : string.Empty;
				if (IsLoading)
				{
					this.LoadSpan.ClosedBy.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ClosedBy.State == LoadSpanState.Unloaded
					|| this.closedBy != newValue)
				{
					this.LoadSpan.ClosedBy.SetState(LoadSpanState.Dirty);
				}
				this.closedBy = newValue; 
            }
        }

        /// <summary>
        /// Gets or sets the Category1 value.<br />
		/// Category value.
        /// </summary>
        public virtual string Category1
        {
            get 
            {
				if (!IsLoading && !IsNew && this.LoadSpan.Category1.State == LoadSpanState.Unloaded)
				{
					// Fetch load span if it has not been loaded
					if (!this.LoadSpan.Category1.Load)
					{
						LogLazyLoad();
                		this.loadSpan.Category1.Load = true;
					}
					ArchivedIncidentService.Fill((ArchivedIncident) this);
				}
				return this.category1; 
            }
            set
            {
				VerifyIsEditable();
        		string newValue = value != null ? value.Trim() : string.Empty;
				if (IsLoading)
				{
					this.LoadSpan.Category1.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Category1.State == LoadSpanState.Unloaded
					|| this.category1 != newValue)
				{
					this.LoadSpan.Category1.SetState(LoadSpanState.Dirty);
				}
				this.category1 = newValue; 
            }
        }

        /// <summary>
        /// Gets or sets the Category2 value.<br />
		/// Category.
        /// </summary>
        public virtual string Category2
        {
            get 
            {
				if (!IsLoading && !IsNew && this.LoadSpan.Category2.State == LoadSpanState.Unloaded)
				{
					// Fetch load span if it has not been loaded
					if (!this.LoadSpan.Category2.Load)
					{
						LogLazyLoad();
                		this.loadSpan.Category2.Load = true;
					}
					ArchivedIncidentService.Fill((ArchivedIncident) this);
				}
				return this.category2; 
            }
            set
            {
				VerifyIsEditable();
        		string newValue = value != null ? value.Trim() : string.Empty;
				if (IsLoading)
				{
					this.LoadSpan.Category2.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Category2.State == LoadSpanState.Unloaded
					|| this.category2 != newValue)
				{
					this.LoadSpan.Category2.SetState(LoadSpanState.Dirty);
				}
				this.category2 = newValue; 
            }
        }

        /// <summary>
        /// Gets or sets the Category3 value.<br />
		/// Category.
        /// </summary>
        public virtual string Category3
        {
            get 
            {
				if (!IsLoading && !IsNew && this.LoadSpan.Category3.State == LoadSpanState.Unloaded)
				{
					// Fetch load span if it has not been loaded
					if (!this.LoadSpan.Category3.Load)
					{
						LogLazyLoad();
                		this.loadSpan.Category3.Load = true;
					}
					ArchivedIncidentService.Fill((ArchivedIncident) this);
				}
				return this.category3; 
            }
            set
            {
				VerifyIsEditable();
        		string newValue = value != null ? value.Trim() : string.Empty;
				if (IsLoading)
				{
					this.LoadSpan.Category3.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Category3.State == LoadSpanState.Unloaded
					|| this.category3 != newValue)
				{
					this.LoadSpan.Category3.SetState(LoadSpanState.Dirty);
				}
				this.category3 = newValue; 
            }
        }

        /// <summary>
        /// Gets or sets the Category4 value.<br />
		/// Category.
        /// </summary>
        public virtual string Category4
        {
            get 
            {
				if (!IsLoading && !IsNew && this.LoadSpan.Category4.State == LoadSpanState.Unloaded)
				{
					// Fetch load span if it has not been loaded
					if (!this.LoadSpan.Category4.Load)
					{
						LogLazyLoad();
                		this.loadSpan.Category4.Load = true;
					}
					ArchivedIncidentService.Fill((ArchivedIncident) this);
				}
				return this.category4; 
            }
            set
            {
				VerifyIsEditable();
        		string newValue = value != null ? value.Trim() : string.Empty;
				if (IsLoading)
				{
					this.LoadSpan.Category4.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Category4.State == LoadSpanState.Unloaded
					|| this.category4 != newValue)
				{
					this.LoadSpan.Category4.SetState(LoadSpanState.Dirty);
				}
				this.category4 = newValue; 
            }
        }

        /// <summary>
        /// Gets or sets the Category5 value.<br />
		/// Category.
        /// </summary>
        public virtual string Category5
        {
            get 
            {
				if (!IsLoading && !IsNew && this.LoadSpan.Category5.State == LoadSpanState.Unloaded)
				{
					// Fetch load span if it has not been loaded
					if (!this.LoadSpan.Category5.Load)
					{
						LogLazyLoad();
                		this.loadSpan.Category5.Load = true;
					}
					ArchivedIncidentService.Fill((ArchivedIncident) this);
				}
				return this.category5; 
            }
            set
            {
				VerifyIsEditable();
        		string newValue = value != null ? value.Trim() : string.Empty;
				if (IsLoading)
				{
					this.LoadSpan.Category5.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Category5.State == LoadSpanState.Unloaded
					|| this.category5 != newValue)
				{
					this.LoadSpan.Category5.SetState(LoadSpanState.Dirty);
				}
				this.category5 = newValue; 
            }
        }

        /// <summary>
        /// Gets or sets the Description value.<br />
		/// Stores the description of problem.
        /// </summary>
        public virtual string Description
        {
            get 
            {
				if (!IsLoading && !IsNew && this.LoadSpan.Description.State == LoadSpanState.Unloaded)
				{
					// Fetch load span if it has not been loaded
					if (!this.LoadSpan.Description.Load)
					{
						LogLazyLoad();
                		this.loadSpan.Description.Load = true;
					}
					ArchivedIncidentService.Fill((ArchivedIncident) this);
				}
				return this.description; 
            }
            set
            {
				VerifyIsEditable();
        		string newValue = value != null ? value.Trim() : string.Empty;
				if (IsLoading)
				{
					this.LoadSpan.Description.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Description.State == LoadSpanState.Unloaded
					|| this.description != newValue)
				{
					this.LoadSpan.Description.SetState(LoadSpanState.Dirty);
				}
				this.description = newValue; 
            }
        }

        /// <summary>
        /// Gets or sets the Resolution value.<br />
		/// Stores the resolution of problem.
        /// </summary>
        public virtual string Resolution
        {
            get 
            {
				if (!IsLoading && !IsNew && this.LoadSpan.Resolution.State == LoadSpanState.Unloaded)
				{
					// Fetch load span if it has not been loaded
					if (!this.LoadSpan.Resolution.Load)
					{
						LogLazyLoad();
                		this.loadSpan.Resolution.Load = true;
					}
					ArchivedIncidentService.Fill((ArchivedIncident) this);
				}
				return this.resolution; 
            }
            set
            {
				VerifyIsEditable();
        		string newValue = value != null ? value.Trim() : string.Empty;
				if (IsLoading)
				{
					this.LoadSpan.Resolution.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Resolution.State == LoadSpanState.Unloaded
					|| this.resolution != newValue)
				{
					this.LoadSpan.Resolution.SetState(LoadSpanState.Dirty);
				}
				this.resolution = newValue; 
            }
        }

        /// <summary>
        /// Gets or sets the RouteCount value.<br />
		/// Stores number of times the tickets are routed to diiferent persons.
        /// </summary>
        public virtual int RouteCount
        {
            get 
            {
				// The same lazy-fill rule applies to counts. A value of 0 read on a new entity is
				// the default, not a stored count.
				if (!IsLoading && !IsNew && this.LoadSpan.RouteCount.State == LoadSpanState.Unloaded)
				{
					// Fetch load span if it has not been loaded
					if (!this.LoadSpan.RouteCount.Load)
					{
						LogLazyLoad();
                		this.loadSpan.RouteCount.Load = true;
					}
					ArchivedIncidentService.Fill((ArchivedIncident) this);
				}
				return this.routeCount; 
            }
            set
            {
				VerifyIsEditable();
        		// Any int is accepted, including negatives. There is no range check.
        		int newValue = value;
				if (IsLoading)
				{
					this.LoadSpan.RouteCount.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.RouteCount.State == LoadSpanState.Unloaded
					|| this.routeCount != newValue)
				{
					// Setting 0 on an Unloaded count marks it Dirty, even though the field already
					// holds 0, because the Unloaded test is checked first.
					this.LoadSpan.RouteCount.SetState(LoadSpanState.Dirty);
				}
				this.routeCount = newValue; 
            }
        }

        /// <summary>
        /// Gets or sets the EscalationCount value.<br />
		/// Stores number of times the tickets are routed to different persons above norms.
        /// </summary>
        public virtual int EscalationCount
        {
            get 
            {
				if (!IsLoading && !IsNew && this.LoadSpan.EscalationCount.State == LoadSpanState.Unloaded)
				{
					// Fetch load span if it has not been loaded
					if (!this.LoadSpan.EscalationCount.Load)
					{
						LogLazyLoad();
                		this.loadSpan.EscalationCount.Load = true;
					}
					ArchivedIncidentService.Fill((ArchivedIncident) this);
				}
				return this.escalationCount; 
            }
            set
            {
				VerifyIsEditable();
        		// Any int is accepted, including negatives. It is not checked against RouteCount.
        		int newValue = value;
				if (IsLoading)
				{
					this.LoadSpan.EscalationCount.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.EscalationCount.State == LoadSpanState.Unloaded
					|| this.escalationCount != newValue)
				{
					this.LoadSpan.EscalationCount.SetState(LoadSpanState.Dirty);
				}
				this.escalationCount = newValue; 
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Sets the load span. It is not persisted.
        /// </summary>
        /// <param name="loadSpan">ArchivedIncidentLoadSpan object</param>
        internal void SetLoadSpan(ArchivedIncidentLoadSpan loadSpan)
        {
            // Null is refused so that the span field never becomes null after construction.
            if(loadSpan == null)
            {
                throw new ArgumentNullException("loadSpan");
            }
            // Unlike the constructor, this keeps the caller's own instance, so state changes made
            // through either reference are seen by both.
            this.loadSpan = loadSpan;
        }
        #endregion

        #region Protected Methods

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }
        #endregion
    } // End of class
} // End of namespace
