#pragma warning disable 1591
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class PurchaseTemplateLoadSpanBase : LoadSpanBase
	{
		private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty name;
		private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty shortDescription;
		private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty comments;
		private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty availableToCustomers;
		private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty availableToReps;
		private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty guid;
		private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty header;
		private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty footer;
		private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty appendText;
		
		private Fenvolia.cSupport.Entities.LoadSpans.PurchaseStatusLoadSpan defaultStatus;
		private Fenvolia.cSupport.Entities.LoadSpans.CostCenterLoadSpan costCenter;
		private Fenvolia.cSupport.Entities.LoadSpans.JobFunctionLoadSpan jobFunction;
		private Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan customerRequestedBy;
		private Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan customerRecipient;
		private Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan customerBillTo;
		private Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan repRequestedBy;
		private Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan repRecipient;
		private Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan repBillTo;
		private Fenvolia.cSupport.Entities.LoadSpans.ApprovalCycleLoadSpan approvalCycle;
		private Fenvolia.cSupport.Entities.LoadSpans.CompanyLoadSpan customerRequestedByCompany;
		private Fenvolia.cSupport.Entities.LoadSpans.CompanyLoadSpan customerRecipientCompany;
		private Fenvolia.cSupport.Entities.LoadSpans.CompanyLoadSpan customerBillToCompany;
		

		protected PurchaseTemplateLoadSpanBase(PurchaseTemplateLoadSpanBase loadSpan) : this(false, null)
		{
			this.Load = loadSpan.Load;
			this.Name.Load = loadSpan.Name.Load;
			this.ShortDescription.Load = loadSpan.ShortDescription.Load;
			this.Comments.Load = loadSpan.Comments.Load;
			this.AvailableToCustomers.Load = loadSpan.AvailableToCustomers.Load;
			this.AvailableToReps.Load = loadSpan.AvailableToReps.Load;
			this.Guid.Load = loadSpan.Guid.Load;
			this.Header.Load = loadSpan.Header.Load;
			this.Footer.Load = loadSpan.Footer.Load;
			this.AppendText.Load = loadSpan.AppendText.Load;
			
			if (loadSpan.DefaultStatus.Load)
			{
				defaultStatus = new PurchaseStatusLoadSpan(loadSpan.DefaultStatus);
			}
			if (loadSpan.CostCenter.Load)
			{
				costCenter = new CostCenterLoadSpan(loadSpan.CostCenter);
			}
			if (loadSpan.JobFunction.Load)
			{
				jobFunction = new JobFunctionLoadSpan(loadSpan.JobFunction);
			}
			if (loadSpan.CustomerRequestedBy.Load)
			{
				customerRequestedBy = new CustomerLoadSpan(loadSpan.CustomerRequestedBy);
			}
			if (loadSpan.CustomerRecipient.Load)
			{
				customerRecipient = new CustomerLoadSpan(loadSpan.CustomerRecipient);
			}
			if (loadSpan.CustomerBillTo.Load)
			{
				customerBillTo = new CustomerLoadSpan(loadSpan.CustomerBillTo);
			}
			if (loadSpan.RepRequestedBy.Load)
			{
				repRequestedBy = new SupportRepresentativeLoadSpan(loadSpan.RepRequestedBy);
			}
			if (loadSpan.RepRecipient.Load)
			{
				repRecipient = new SupportRepresentativeLoadSpan(loadSpan.RepRecipient);
			}
			if (loadSpan.RepBillTo.Load)
			{
				repBillTo = new SupportRepresentativeLoadSpan(loadSpan.RepBillTo);
			}
			if (loadSpan.ApprovalCycle.Load)
			{
				approvalCycle = new ApprovalCycleLoadSpan(loadSpan.ApprovalCycle);
			}
			if (loadSpan.CustomerRequestedByCompany.Load)
			{
				customerRequestedByCompany = new CompanyLoadSpan(loadSpan.CustomerRequestedByCompany);
			}
			if (loadSpan.CustomerRecipientCompany.Load)
			{
				customerRecipientCompany = new CompanyLoadSpan(loadSpan.CustomerRecipientCompany);
			}
			if (loadSpan.CustomerBillToCompany.Load)
			{
				customerBillToCompany = new CompanyLoadSpan(loadSpan.CustomerBillToCompany);
			}			
		}
		protected PurchaseTemplateLoadSpanBase(bool loadAllProperties, Fenvolia.cSupport.Entities.LoadSpans.LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty Name
		{
			get
			{
				if (name == null)
				{
					name = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
				}

				return name;
			}
		}
		public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty ShortDescription
		{
			get
			{
				if (shortDescription == null)
				{
					shortDescription = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
				}

				return shortDescription;
			}
		}
		public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty Comments
		{
			get
			{
				if (comments == null)
				{
					comments = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
				}

				return comments;
			}
		}
		public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty AvailableToCustomers
		{
			get
			{
				if (availableToCustomers == null)
				{
					availableToCustomers = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
				}

				return availableToCustomers;
			}
		}
		public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty AvailableToReps
		{
			get
			{
				if (availableToReps == null)
				{
					availableToReps = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
				}

				return availableToReps;
			}
		}
		public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty Guid
		{
			get
			{
				if (guid == null)
				{
					guid = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
				}

				return guid;
			}
		}
		public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty Header
		{
			get
			{
				if (header == null)
				{
					header = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
				}

				return header;
			}
		}
		public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty Footer
		{
			get
			{
				if (footer == null)
				{
					footer = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
				}

				return footer;
			}
		}
		public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty AppendText
		{
			get
			{
				if (appendText == null)
				{
					appendText = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty(this);
				}

				return appendText;
			}
		}
		
		public Fenvolia.cSupport.Entities.LoadSpans.PurchaseStatusLoadSpan DefaultStatus
		{
			get
			{
				if (defaultStatus == null)
				{
					defaultStatus = new Fenvolia.cSupport.Entities.LoadSpans.PurchaseStatusLoadSpan(false, this);
				}

				return defaultStatus;
			}
		}
		public Fenvolia.cSupport.Entities.LoadSpans.CostCenterLoadSpan CostCenter
		{
			get
			{
				if (costCenter == null)
				{
					costCenter = new Fenvolia.cSupport.Entities.LoadSpans.CostCenterLoadSpan(false, this);
				}

				return costCenter;
			}
		}
		public Fenvolia.cSupport.Entities.LoadSpans.JobFunctionLoadSpan JobFunction
		{
			get
			{
				if (jobFunction == null)
				{
					jobFunction = new Fenvolia.cSupport.Entities.LoadSpans.JobFunctionLoadSpan(false, this);
				}

				return jobFunction;
			}
		}
		public Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan CustomerRequestedBy
		{
			get
			{
				if (customerRequestedBy == null)
				{
					customerRequestedBy = new Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan(false, this);
				}

				return customerRequestedBy;
			}
		}
		public Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan CustomerRecipient
		{
			get
			{
				if (customerRecipient == null)
				{
					customerRecipient = new Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan(false, this);
				}

				return customerRecipient;
			}
		}
		public Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan CustomerBillTo
		{
			get
			{
				if (customerBillTo == null)
				{
					customerBillTo = new Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan(false, this);
				}

				return customerBillTo;
			}
		}
		public Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan RepRequestedBy
		{
			get
			{
				if (repRequestedBy == null)
				{
					repRequestedBy = new Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan(false, this);
				}

				return repRequestedBy;
			}
		}
		public Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan RepRecipient
		{
			get
			{
				if (repRecipient == null)
				{
					repRecipient = new Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan(false, this);
				}

				return repRecipient;
			}
		}
		public Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan RepBillTo
		{
			get
			{
				if (repBillTo == null)
				{
					repBillTo = new Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan(false, this);
				}

				return repBillTo;
			}
		}
		public Fenvolia.cSupport.Entities.LoadSpans.ApprovalCycleLoadSpan ApprovalCycle
		{
			get
			{
				if (approvalCycle == null)
				{
					approvalCycle = new Fenvolia.cSupport.Entities.LoadSpans.ApprovalCycleLoadSpan(false, this);
				}

				return approvalCycle;
			}
		}
		public Fenvolia.cSupport.Entities.LoadSpans.CompanyLoadSpan CustomerRequestedByCompany
		{
			get
			{
				if (customerRequestedByCompany == null)
				{
					customerRequestedByCompany = new Fenvolia.cSupport.Entities.LoadSpans.CompanyLoadSpan(false, this);
				}

				return customerRequestedByCompany;
			}
		}
		public Fenvolia.cSupport.Entities.LoadSpans.CompanyLoadSpan CustomerRecipientCompany
		{
			get
			{
				if (customerRecipientCompany == null)
				{
					customerRecipientCompany = new Fenvolia.cSupport.Entities.LoadSpans.CompanyLoadSpan(false, this);
				}

				return customerRecipientCompany;
			}
		}
		public Fenvolia.cSupport.Entities.LoadSpans.CompanyLoadSpan CustomerBillToCompany
		{
			get
			{
				if (customerBillToCompany == null)
				{
					customerBillToCompany = new Fenvolia.cSupport.Entities.LoadSpans.CompanyLoadSpan(false, this);
				}

				return customerBillToCompany;
			}
		}
		

		internal virtual bool LoadProperties
		{
			get
			{
				return this.Name.Load || this.ShortDescription.Load || this.Comments.Load || this.AvailableToCustomers.Load || this.AvailableToReps.Load || this.Guid.Load || this.Header.Load || this.Footer.Load || this.AppendText.Load || this.DefaultStatus.Load || this.CostCenter.Load || this.JobFunction.Load || this.CustomerRequestedBy.Load || this.CustomerRecipient.Load || this.CustomerBillTo.Load || this.RepRequestedBy.Load || this.RepRecipient.Load || this.RepBillTo.Load || this.ApprovalCycle.Load || this.CustomerRequestedByCompany.Load || this.CustomerRecipientCompany.Load || this.CustomerBillToCompany.Load;
			}
		}
		
		internal bool IsBaseDirty
		{
			get
			{
				return this.Name.State.Equals(LoadSpanState.Dirty) || this.ShortDescription.State.Equals(LoadSpanState.Dirty) || this.Comments.State.Equals(LoadSpanState.Dirty) || this.AvailableToCustomers.State.Equals(LoadSpanState.Dirty) || this.AvailableToReps.State.Equals(LoadSpanState.Dirty) || this.Guid.State.Equals(LoadSpanState.Dirty) || this.Header.State.Equals(LoadSpanState.Dirty) || this.Footer.State.Equals(LoadSpanState.Dirty) || this.AppendText.State.Equals(LoadSpanState.Dirty) || this.DefaultStatus.State.Equals(LoadSpanState.Dirty) || this.CostCenter.State.Equals(LoadSpanState.Dirty) || this.JobFunction.State.Equals(LoadSpanState.Dirty) || this.CustomerRequestedBy.State.Equals(LoadSpanState.Dirty) || this.CustomerRecipient.State.Equals(LoadSpanState.Dirty) || this.CustomerBillTo.State.Equals(LoadSpanState.Dirty) || this.RepRequestedBy.State.Equals(LoadSpanState.Dirty) || this.RepRecipient.State.Equals(LoadSpanState.Dirty) || this.RepBillTo.State.Equals(LoadSpanState.Dirty) || this.ApprovalCycle.State.Equals(LoadSpanState.Dirty) || this.CustomerRequestedByCompany.State.Equals(LoadSpanState.Dirty) || this.CustomerRecipientCompany.State.Equals(LoadSpanState.Dirty) || this.CustomerBillToCompany.State.Equals(LoadSpanState.Dirty);
			}
		}
		
		internal virtual void Merge(PurchaseTemplateLoadSpan loadSpan)
		{
			this.Name.Load = this.Name.Load || loadSpan.Name.Load;
			this.ShortDescription.Load = this.ShortDescription.Load || loadSpan.ShortDescription.Load;
			this.Comments.Load = this.Comments.Load || loadSpan.Comments.Load;
			this.AvailableToCustomers.Load = this.AvailableToCustomers.Load || loadSpan.AvailableToCustomers.Load;
			this.AvailableToReps.Load = this.AvailableToReps.Load || loadSpan.AvailableToReps.Load;
			this.Guid.Load = this.Guid.Load || loadSpan.Guid.Load;
			this.Header.Load = this.Header.Load || loadSpan.Header.Load;
			this.Footer.Load = this.Footer.Load || loadSpan.Footer.Load;
			this.AppendText.Load = this.AppendText.Load || loadSpan.AppendText.Load;
			
			if (loadSpan.DefaultStatus.Load)
			{
				this.DefaultStatus.Merge(loadSpan.DefaultStatus);
			}
			if (loadSpan.CostCenter.Load)
			{
				this.CostCenter.Merge(loadSpan.CostCenter);
			}
			if (loadSpan.JobFunction.Load)
			{
				this.JobFunction.Merge(loadSpan.JobFunction);
			}
			if (loadSpan.CustomerRequestedBy.Load)
			{
				this.CustomerRequestedBy.Merge(loadSpan.CustomerRequestedBy);
			}
			if (loadSpan.CustomerRecipient.Load)
			{
				this.CustomerRecipient.Merge(loadSpan.CustomerRecipient);
			}
			if (loadSpan.CustomerBillTo.Load)
			{
				this.CustomerBillTo.Merge(loadSpan.CustomerBillTo);
			}
			if (loadSpan.RepRequestedBy.Load)
			{
				this.RepRequestedBy.Merge(loadSpan.RepRequestedBy);
			}
			if (loadSpan.RepRecipient.Load)
			{
				this.RepRecipient.Merge(loadSpan.RepRecipient);
			}
			if (loadSpan.RepBillTo.Load)
			{
				this.RepBillTo.Merge(loadSpan.RepBillTo);
			}
			if (loadSpan.ApprovalCycle.Load)
			{
				this.ApprovalCycle.Merge(loadSpan.ApprovalCycle);
			}
			if (loadSpan.CustomerRequestedByCompany.Load)
			{
				this.CustomerRequestedByCompany.Merge(loadSpan.CustomerRequestedByCompany);
			}
			if (loadSpan.CustomerRecipientCompany.Load)
			{
				this.CustomerRecipientCompany.Merge(loadSpan.CustomerRecipientCompany);
			}
			if (loadSpan.CustomerBillToCompany.Load)
			{
				this.CustomerBillToCompany.Merge(loadSpan.CustomerBillToCompany);
			}
			

			this.Name.SetState(loadSpan.Name.State);
			this.ShortDescription.SetState(loadSpan.ShortDescription.State);
			this.Comments.SetState(loadSpan.Comments.State);
			this.AvailableToCustomers.SetState(loadSpan.AvailableToCustomers.State);
			this.AvailableToReps.SetState(loadSpan.AvailableToReps.State);
			this.Guid.SetState(loadSpan.Guid.State);
			this.Header.SetState(loadSpan.Header.State);
			this.Footer.SetState(loadSpan.Footer.State);
			this.AppendText.SetState(loadSpan.AppendText.State);

			this.DefaultStatus.SetState(loadSpan.DefaultStatus.State);
			this.CostCenter.SetState(loadSpan.CostCenter.State);
			this.JobFunction.SetState(loadSpan.JobFunction.State);
			this.CustomerRequestedBy.SetState(loadSpan.CustomerRequestedBy.State);
			this.CustomerRecipient.SetState(loadSpan.CustomerRecipient.State);
			this.CustomerBillTo.SetState(loadSpan.CustomerBillTo.State);
			this.RepRequestedBy.SetState(loadSpan.RepRequestedBy.State);
			this.RepRecipient.SetState(loadSpan.RepRecipient.State);
			this.RepBillTo.SetState(loadSpan.RepBillTo.State);
			this.ApprovalCycle.SetState(loadSpan.ApprovalCycle.State);
			this.CustomerRequestedByCompany.SetState(loadSpan.CustomerRequestedByCompany.State);
			this.CustomerRecipientCompany.SetState(loadSpan.CustomerRecipientCompany.State);
			this.CustomerBillToCompany.SetState(loadSpan.CustomerBillToCompany.State);			
		}
		
		public override void LoadAllProperties()
		{
			this.Name.Load = true;
			this.ShortDescription.Load = true;
			this.Comments.Load = true;
			this.AvailableToCustomers.Load = true;
			this.AvailableToReps.Load = true;
			this.Guid.Load = true;
			this.Header.Load = true;
			this.Footer.Load = true;
			this.AppendText.Load = true;
			
			this.DefaultStatus.Load = true;
			this.CostCenter.Load = true;
			this.JobFunction.Load = true;
			this.CustomerRequestedBy.Load = true;
			this.CustomerRecipient.Load = true;
			this.CustomerBillTo.Load = true;
			this.RepRequestedBy.Load = true;
			this.RepRecipient.Load = true;
			this.RepBillTo.Load = true;
			this.ApprovalCycle.Load = true;
			this.CustomerRequestedByCompany.Load = true;
			this.CustomerRecipientCompany.Load = true;
			this.CustomerBillToCompany.Load = true;			
		}
	}
}
#pragma warning restore 1591
