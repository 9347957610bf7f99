/*
 * Holds the per-column load requests for an archived incident as twenty-eight LoadSpanProperty
 * objects, one per field, each created on first access with this span as owner. LoadProperties
 * folds their Load flags into one answer, and IsBaseDirty folds their states into one answer.
 * Merge unions another span's requests into this one, and LoadAllProperties switches every flag
 * on. The copy constructor builds a span from another one by copying the span's own Load flag and
 * each property's Load flag. Derived classes extend this through the virtual LoadProperties and
 * Merge and by overriding LoadAllProperties.
 */
using System;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class ArchivedIncidentLoadSpanBase : LoadSpanBase
	{
		/// <summary>
		/// Every access in this class goes through the getters, so each backing field stays null
		/// and no property object exists until something reads it.
		/// </summary>
		private LoadSpanProperty company;
		private LoadSpanProperty customer;
		private LoadSpanProperty customerLocation;
		private LoadSpanProperty customerEmail;
		private LoadSpanProperty customerDepartment;
		private LoadSpanProperty customerPhone;
		private LoadSpanProperty customerAddress;
		private LoadSpanProperty customerNumber;
		private LoadSpanProperty incidentNumber;
		private LoadSpanProperty priority;
		private LoadSpanProperty assignee;
		private LoadSpanProperty group;
		private LoadSpanProperty sLA;
		private LoadSpanProperty dateFollowup;
		private LoadSpanProperty source;
		private LoadSpanProperty dateOpened;
		private LoadSpanProperty dateClosed;
		private LoadSpanProperty author;
		private LoadSpanProperty closedBy;
		private LoadSpanProperty category1;
		private LoadSpanProperty category2;
		private LoadSpanProperty category3;
		private LoadSpanProperty category4;
		private LoadSpanProperty category5;
		private LoadSpanProperty description;
		private LoadSpanProperty resolution;
		private LoadSpanProperty routeCount;
		private LoadSpanProperty escalationCount;

		/// <summary>
		/// Chains to the two-argument constructor with no instantiating span, then copies flags
		/// from the source. States are not copied, so the new span's properties start as freshly
		/// constructed LoadSpanProperty objects. Reading each source getter also creates any
		/// property the source had not built yet.
		/// </summary>
		protected ArchivedIncidentLoadSpanBase(ArchivedIncidentLoadSpanBase loadSpan)
			: this(false, null)
		{ 
			// The span's own Load flag, held by LoadSpanBase, is copied separately from the
			// per-property flags; LoadProperties in this class does not read it.
			this.Load = loadSpan.Load;
			this.Company.Load = loadSpan.Company.Load;
			this.Customer.Load = loadSpan.Customer.Load;
			this.CustomerLocation.Load = loadSpan.CustomerLocation.Load;
			this.CustomerEmail.Load = loadSpan.CustomerEmail.Load;
			this.CustomerDepartment.Load = loadSpan.CustomerDepartment.Load;
			this.CustomerPhone.Load = loadSpan.CustomerPhone.Load;
			this.CustomerAddress.Load = loadSpan.CustomerAddress.Load;
			this.CustomerNumber.Load = loadSpan.CustomerNumber.Load;
			this.IncidentNumber.Load = loadSpan.IncidentNumber.Load;
			this.Priority.Load = loadSpan.Priority.Load;
			this.Assignee.Load = loadSpan.Assignee.Load;
			this.Group.Load = loadSpan.Group.Load;
			this.SLA.Load = loadSpan.SLA.Load;
			this.DateFollowup.Load = loadSpan.DateFollowup.Load;
			this.Source.Load = loadSpan.Source.Load;
			this.DateOpened.Load = loadSpan.DateOpened.Load;
			this.DateClosed.Load = loadSpan.DateClosed.Load;
			this.Author.Load = loadSpan.Author.Load;
			this.ClosedBy.Load = loadSpan.ClosedBy.Load;
			this.Category1.Load = loadSpan.Category1.Load;
			this.Category2.Load = loadSpan.Category2.Load;
			this.Category3.Load = loadSpan.Category3.Load;
			this.Category4.Load = loadSpan.Category4.Load;
			this.Category5.Load = loadSpan.Category5.Load;
			this.Description.Load = loadSpan.Description.Load;
			this.Resolution.Load = loadSpan.Resolution.Load;
			this.RouteCount.Load = loadSpan.RouteCount.Load;
			this.EscalationCount.Load = loadSpan.EscalationCount.Load;
		}

		/// <summary>
		/// Passes both arguments to LoadSpanBase; no properties are created here, and each one
		/// appears on its first read.
		/// </summary>
		protected ArchivedIncidentLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{ }

		/// <summary>
		/// Pattern shared by every getter below: test the field for null, create the property with
		/// this span as owner on the first call, and return that same instance on every later call.
		/// </summary>
		public LoadSpanProperty Company
		{
			get 
			{
				if (this.company == null)
				{
					this.company = new LoadSpanProperty(this);
				}
				return this.company;
			}
		}

		public LoadSpanProperty Customer
		{
			get 
			{
				if (this.customer == null)
				{
					this.customer = new LoadSpanProperty(this);
				}
				return this.customer;
			}
		}

		public LoadSpanProperty CustomerLocation
		{
			get 
			{
				if (this.customerLocation == null)
				{
					this.customerLocation = new LoadSpanProperty(this);
				}
				return this.customerLocation;
			}
		}

		public LoadSpanProperty CustomerEmail
		{
			get 
			{
				if (this.customerEmail == null)
				{
					this.customerEmail = new LoadSpanProperty(this);
				}
				return this.customerEmail;
			}
		}

		public LoadSpanProperty CustomerDepartment
		{
			get 
			{
				if (this.customerDepartment == null)
				{
					this.customerDepartment = new LoadSpanProperty(this);
				}
				return this.customerDepartment;
			}
		}

		public LoadSpanProperty CustomerPhone
		{
			get 
			{
				if (this.customerPhone == null)
				{
					this.customerPhone = new LoadSpanProperty(this);
				}
				return this.customerPhone;
			}
		}

		public LoadSpanProperty CustomerAddress
		{
			get 
			{
				if (this.customerAddress == null)
				{
					this.customerAddress = new LoadSpanProperty(this);
				}
				return this.customerAddress;
			}
		}

		public LoadSpanProperty CustomerNumber
		{
			get 
			{
				if (this.customerNumber == null)
				{
					this.customerNumber = new LoadSpanProperty(this);
				}
				return this.customerNumber;
			}
		}

		public LoadSpanProperty IncidentNumber
		{
			get 
			{
				if (this.incidentNumber == null)
				{
					this.incidentNumber = new LoadSpanProperty(this);
				}
				return this.incidentNumber;
			}
		}

		public LoadSpanProperty Priority
		{
			get 
			{
				if (this.priority == null)
				{
					this.priority = new LoadSpanProperty(this);
				}
				return this.priority;
			}
		}

		public LoadSpanProperty Assignee
		{
			get 
			{
				if (this.assignee == null)
				{
					this.assignee = new LoadSpanProperty(this);
				}
				return this.assignee;
			}
		}

		public LoadSpanProperty Group
		{
			get 
			{
				if (this.group == null)
				{
					this.group = new LoadSpanProperty(this);
				}
				return this.group;
			}
		}

		public LoadSpanProperty SLA
		{
			get 
			{
				if (this.sLA == null)
				{
					this.sLA = new LoadSpanProperty(this);
				}
				return this.sLA;
			}
		}

		public LoadSpanProperty DateFollowup
		{
			get 
			{
				if (this.dateFollowup == null)
				{
					this.dateFollowup = new LoadSpanProperty(this);
				}
				return this.dateFollowup;
			}
		}

		public LoadSpanProperty Source
		{
			get 
			{
				if (this.source == null)
				{
					this.source = new LoadSpanProperty(this);
				}
				return this.source;
			}
		}

		public LoadSpanProperty DateOpened
		{
			get 
			{
				if (this.dateOpened == null)
				{
					this.dateOpened = new LoadSpanProperty(this);
				}
				return this.dateOpened;
			}
		}

		public LoadSpanProperty DateClosed
		{
			get 
			{
				if (this.dateClosed == null)
				{
					this.dateClosed = new LoadSpanProperty(this);
				}
				return this.dateClosed;
			}
		}

		public LoadSpanProperty Author
		{
			get 
			{
				if (this.author == null)
				{
					this.author = new LoadSpanProperty(this);
				}
				return this.author;
			}
		}

		public LoadSpanProperty ClosedBy
		{
			get 
			{
				if (this.closedBy == null)
				{
					this.closedBy = new LoadSpanProperty(this);
				}
				return this.closedBy;
			}
		}

		public LoadSpanProperty Category1
		{
			get 
			{
				if (this.category1 == null)
				{
					this.category1 = new LoadSpanProperty(this);
				}
				return this.category1;
			}
		}

		public LoadSpanProperty Category2
		{
			get 
			{
				if (this.category2 == null)
				{
					this.category2 = new LoadSpanProperty(this);
				}
				return this.category2;
			}
		}

		public LoadSpanProperty Category3
		{
			get 
			{
				if (this.category3 == null)
				{
					this.category3 = new LoadSpanProperty(this);
				}
				return this.category3;
			}
		}

		public LoadSpanProperty Category4
		{
			get 
			{
				if (this.category4 == null)
				{
					this.category4 = new LoadSpanProperty(this);
				}
				return this.category4;
			}
		}

		public LoadSpanProperty Category5
		{
			get 
			{
				if (this.category5 == null)
				{
					this.category5 = new LoadSpanProperty(this);
				}
				return this.category5;
			}
		}

		public LoadSpanProperty Description
		{
			get 
			{
				if (this.description == null)
				{
					this.description = new LoadSpanProperty(this);
				}
				return this.description;
			}
		}

		public LoadSpanProperty Resolution
		{
			get 
			{
				if (this.resolution == null)
				{
					this.resolution = new LoadSpanProperty(this);
				}
				return this.resolution;
			}
		}

		public LoadSpanProperty RouteCount
		{
			get 
			{
				if (this.routeCount == null)
				{
					this.routeCount = new LoadSpanProperty(this);
				}
				return this.routeCount;
			}
		}

		public LoadSpanProperty EscalationCount
		{
			get 
			{
				if (this.escalationCount == null)
				{
					this.escalationCount = new LoadSpanProperty(this);
				}
				return this.escalationCount;
			}
		}

		/// <summary>
		/// True as soon as any of the twenty-eight Load flags is true; the || chain stops at the
		/// first true flag, so a read creates properties only up to that one. With nothing
		/// requested it reads, and so creates, all of them and returns false.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get { return Company.Load || Customer.Load || CustomerLocation.Load || CustomerEmail.Load || CustomerDepartment.Load || CustomerPhone.Load || CustomerAddress.Load || CustomerNumber.Load || IncidentNumber.Load || Priority.Load || Assignee.Load || Group.Load || SLA.Load || DateFollowup.Load || Source.Load || DateOpened.Load || DateClosed.Load || Author.Load || ClosedBy.Load || Category1.Load || Category2.Load || Category3.Load || Category4.Load || Category5.Load || Description.Load || Resolution.Load || RouteCount.Load || EscalationCount.Load;}
		}

		/// <summary>
		/// Not virtual: true when any property's State equals LoadSpanState.Dirty. Derived classes
		/// call it as base.IsBaseDirty from their own IsDirty and add their own checks.
		/// </summary>
		internal bool IsBaseDirty
		{
			get { return Company.State.Equals(LoadSpanState.Dirty) || Customer.State.Equals(LoadSpanState.Dirty) || CustomerLocation.State.Equals(LoadSpanState.Dirty) || CustomerEmail.State.Equals(LoadSpanState.Dirty) || CustomerDepartment.State.Equals(LoadSpanState.Dirty) || CustomerPhone.State.Equals(LoadSpanState.Dirty) || CustomerAddress.State.Equals(LoadSpanState.Dirty) || CustomerNumber.State.Equals(LoadSpanState.Dirty) || IncidentNumber.State.Equals(LoadSpanState.Dirty) || Priority.State.Equals(LoadSpanState.Dirty) || Assignee.State.Equals(LoadSpanState.Dirty) || Group.State.Equals(LoadSpanState.Dirty) || SLA.State.Equals(LoadSpanState.Dirty) || DateFollowup.State.Equals(LoadSpanState.Dirty) || Source.State.Equals(LoadSpanState.Dirty) || DateOpened.State.Equals(LoadSpanState.Dirty) || DateClosed.State.Equals(LoadSpanState.Dirty) || Author.State.Equals(LoadSpanState.Dirty) || ClosedBy.State.Equals(LoadSpanState.Dirty) || Category1.State.Equals(LoadSpanState.Dirty) || Category2.State.Equals(LoadSpanState.Dirty) || Category3.State.Equals(LoadSpanState.Dirty) || Category4.State.Equals(LoadSpanState.Dirty) || Category5.State.Equals(LoadSpanState.Dirty) || Description.State.Equals(LoadSpanState.Dirty) || Resolution.State.Equals(LoadSpanState.Dirty) || RouteCount.State.Equals(LoadSpanState.Dirty) || EscalationCount.State.Equals(LoadSpanState.Dirty); }
		}

		/// <summary>
		/// Two passes over the same twenty-eight properties. First, each Load flag becomes this
		/// flag OR the other span's flag, so a request present on either side survives and none is
		/// cleared. For example, Priority.Load false here and true in loadSpan ends true. A null
		/// argument throws NullReferenceException at the first line.
		/// </summary>
		internal virtual void Merge(ArchivedIncidentLoadSpan loadSpan)
		{
			this.Company.Load = this.Company.Load || loadSpan.Company.Load;
			this.Customer.Load = this.Customer.Load || loadSpan.Customer.Load;
			this.CustomerLocation.Load = this.CustomerLocation.Load || loadSpan.CustomerLocation.Load;
			this.CustomerEmail.Load = this.CustomerEmail.Load || loadSpan.CustomerEmail.Load;
			this.CustomerDepartment.Load = this.CustomerDepartment.Load || loadSpan.CustomerDepartment.Load;
			this.CustomerPhone.Load = this.CustomerPhone.Load || loadSpan.CustomerPhone.Load;
			this.CustomerAddress.Load = this.CustomerAddress.Load || loadSpan.CustomerAddress.Load;
			this.CustomerNumber.Load = this.CustomerNumber.Load || loadSpan.CustomerNumber.Load;
			this.IncidentNumber.Load = this.IncidentNumber.Load || loadSpan.IncidentNumber.Load;
			this.Priority.Load = this.Priority.Load || loadSpan.Priority.Load;
			this.Assignee.Load = this.Assignee.Load || loadSpan.Assignee.Load;
			this.Group.Load = this.Group.Load || loadSpan.Group.Load;
			this.SLA.Load = this.SLA.Load || loadSpan.SLA.Load;
			this.DateFollowup.Load = this.DateFollowup.Load || loadSpan.DateFollowup.Load;
			this.Source.Load = this.Source.Load || loadSpan.Source.Load;
			this.DateOpened.Load = this.DateOpened.Load || loadSpan.DateOpened.Load;
			this.DateClosed.Load = this.DateClosed.Load || loadSpan.DateClosed.Load;
			this.Author.Load = this.Author.Load || loadSpan.Author.Load;
			this.ClosedBy.Load = this.ClosedBy.Load || loadSpan.ClosedBy.Load;
			this.Category1.Load = this.Category1.Load || loadSpan.Category1.Load;
			this.Category2.Load = this.Category2.Load || loadSpan.Category2.Load;
			this.Category3.Load = this.Category3.Load || loadSpan.Category3.Load;
			this.Category4.Load = this.Category4.Load || loadSpan.Category4.Load;
			this.Category5.Load = this.Category5.Load || loadSpan.Category5.Load;
			this.Description.Load = this.Description.Load || loadSpan.Description.Load;
			this.Resolution.Load = this.Resolution.Load || loadSpan.Resolution.Load;
			this.RouteCount.Load = this.RouteCount.Load || loadSpan.RouteCount.Load;
			this.EscalationCount.Load = this.EscalationCount.Load || loadSpan.EscalationCount.Load;
			// Second pass: each property's state from the other span is passed to SetState, only
			// after every Load flag has been merged.
			this.Company.SetState(loadSpan.Company.State);
			this.Customer.SetState(loadSpan.Customer.State);
			this.CustomerLocation.SetState(loadSpan.CustomerLocation.State);
			this.CustomerEmail.SetState(loadSpan.CustomerEmail.State);
			this.CustomerDepartment.SetState(loadSpan.CustomerDepartment.State);
			this.CustomerPhone.SetState(loadSpan.CustomerPhone.State);
			this.CustomerAddress.SetState(loadSpan.CustomerAddress.State);
			this.CustomerNumber.SetState(loadSpan.CustomerNumber.State);
			this.IncidentNumber.SetState(loadSpan.IncidentNumber.State);
			this.Priority.SetState(loadSpan.Priority.State);
			this.Assignee.SetState(loadSpan.Assignee.State);
			this.Group.SetState(loadSpan.Group.State);
			this.SLA.SetState(loadSpan.SLA.State);
			this.DateFollowup.SetState(loadSpan.DateFollowup.State);
			this.Source.SetState(loadSpan.Source.State);
			this.DateOpened.SetState(loadSpan.DateOpened.State);
			this.DateClosed.SetState(loadSpan.DateClosed.State);
			this.Author.SetState(loadSpan.Author.State);
			this.ClosedBy.SetState(loadSpan.ClosedBy.State);
			this.Category1.SetState(loadSpan.Category1.State);
			this.Category2.SetState(loadSpan.Category2.State);
			this.Category3.SetState(loadSpan.Category3.State);
			this.Category4.SetState(loadSpan.Category4.State);
			this.Category5.SetState(loadSpan.Category5.State);
			this.Description.SetState(loadSpan.Description.State);
			this.Resolution.SetState(loadSpan.Resolution.State);
			this.RouteCount.SetState(loadSpan.RouteCount.State);
			this.EscalationCount.SetState(loadSpan.EscalationCount.State);
		}

		/// <summary>
		/// Marks all twenty-eight properties for loading and creates each one in the process; it
		/// does not call base.LoadAllProperties, and ArchivedIncidentLoadSpan reaches it through
		/// its own override.
		/// </summary>
		public override void LoadAllProperties()
		{
			this.Company.Load = true;
			this.Customer.Load = true;
			this.CustomerLocation.Load = true;
			this.CustomerEmail.Load = true;
			this.CustomerDepartment.Load = true;
			this.CustomerPhone.Load = true;
			this.CustomerAddress.Load = true;
			this.CustomerNumber.Load = true;
			this.IncidentNumber.Load = true;
			this.Priority.Load = true;
			this.Assignee.Load = true;
			this.Group.Load = true;
			this.SLA.Load = true;
			this.DateFollowup.Load = true;
			this.Source.Load = true;
			this.DateOpened.Load = true;
			this.DateClosed.Load = true;
			this.Author.Load = true;
			this.ClosedBy.Load = true;
			this.Category1.Load = true;
			this.Category2.Load = true;
			this.Category3.Load = true;
			this.Category4.Load = true;
			this.Category5.Load = true;
			this.Description.Load = true;
			this.Resolution.Load = true;
			this.RouteCount.Load = true;
			this.EscalationCount.Load = true;
		}
	}
}
