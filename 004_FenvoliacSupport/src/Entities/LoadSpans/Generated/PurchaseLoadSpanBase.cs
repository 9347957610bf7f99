/*
 * Describes which fields and related records of a purchase are to be loaded, and tracks a change
 * state for each of them, as a tree of flags under this span. Each of the 17 scalar members is a
 * LoadSpanProperty, and each of the 21 related members is a child span of its own type. Every
 * member is created lazily by its getter with this span as owner. The copy constructor clones the
 * flags, Merge widens them with another span's flags and takes that span's states, and
 * LoadAllProperties switches every member on. LoadProperties and IsBaseDirty report whether any
 * member is flagged for loading or is dirty, and because the getters build members on first read,
 * no member property ever returns null.
 */
using System;
using System.Web;
using System.Diagnostics.CodeAnalysis;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Concrete purchase spans derive from this abstract class, and Merge takes that derived
	/// PurchaseLoadSpan type rather than this base, so a plain base instance cannot be passed to
	/// it.
	/// </summary>
	public abstract class PurchaseLoadSpanBase : LoadSpanBase
	{
    /// <summary>
    /// Backing fields for the scalar members. Each stays null until its getter first runs, so code
    /// in this class should read members through the properties, as every method below does.
    /// </summary>
    private LoadSpanProperty number;
    private LoadSpanProperty createdDate;
    private LoadSpanProperty modifiedDate;
    private LoadSpanProperty closedDate;
    private LoadSpanProperty shortDescription;
    private LoadSpanProperty requestNumber;
    private LoadSpanProperty comments;
    private LoadSpanProperty currentApprovalWorkflowGuid;
    private LoadSpanProperty isCurrentApprovalCycleAdHoc;
    private LoadSpanProperty allItemsReceivedNotificationSent;
    private LoadSpanProperty customNumber;
    private LoadSpanProperty fromServiceCatalog;
    private LoadSpanProperty associatedCost;
    private LoadSpanProperty totalAmount;
    private LoadSpanProperty totalTimeWorked;
    private LoadSpanProperty currentWorkflowGroup;
    private LoadSpanProperty approvalState;
    /// <summary>
    /// Backing fields for related-record spans. Several roles share a type, such as
    /// SupportRepresentativeLoadSpan for author, modifier, closer and the three rep roles. Each
    /// role is still a separate instance with its own flags, so requesting one role never requests
    /// another.
    /// </summary>
    private SupportRepresentativeLoadSpan author;
    private SupportRepresentativeLoadSpan modifiedBy;
    private SupportRepresentativeLoadSpan closedBy;
    private PurchaseStatusLoadSpan status;
    private CustomerLoadSpan customerRequestedBy;
    private CustomerLoadSpan customerRecipient;
    private CustomerLoadSpan customerBillTo;
    private SupportRepresentativeLoadSpan repRequestedBy;
    private SupportRepresentativeLoadSpan repRecipient;
    private SupportRepresentativeLoadSpan repBillTo;
    private CostCenterLoadSpan costCenter;
    private JobFunctionLoadSpan jobFunction;
    private ApprovalCycleLoadSpan currentApprovalCycle;
    private IncidentLoadSpan sourceIncident;
    private ProblemLoadSpan sourceProblem;
    private ChangeLoadSpan sourceChange;
    private AssetLoadSpan sourceAsset;
    private PurchaseTemplateLoadSpan template;
    private CompanyLoadSpan customerRequestedByCompany;
    private CompanyLoadSpan customerRecipientCompany;
    private CompanyLoadSpan customerBillToCompany;

	  /// <summary>
	  /// Chains to the flag constructor with false and no instantiating span, so the copy starts
	  /// with nothing requested and no parent link, and then takes the source's flags. Only Load
	  /// flags are copied here; the source's State values are not.
	  /// </summary>
	  protected PurchaseLoadSpanBase(PurchaseLoadSpanBase loadSpan)
		 : this(false, null)
	  {
	    // Copies the span's own flag kept by the base class. The scalar lines below read the
	    // source's getters, which builds any member the source had not created yet.
	    Load = loadSpan.Load;
      // Writing through this span's getter builds a new LoadSpanProperty owned by the copy, so the
      // copy and the source never share scalar property objects.
      Number.Load = loadSpan.Number.Load;
      CreatedDate.Load = loadSpan.CreatedDate.Load;
      ModifiedDate.Load = loadSpan.ModifiedDate.Load;
      ClosedDate.Load = loadSpan.ClosedDate.Load;
      ShortDescription.Load = loadSpan.ShortDescription.Load;
      RequestNumber.Load = loadSpan.RequestNumber.Load;
      Comments.Load = loadSpan.Comments.Load;
      CurrentApprovalWorkflowGuid.Load = loadSpan.CurrentApprovalWorkflowGuid.Load;
      IsCurrentApprovalCycleAdHoc.Load = loadSpan.IsCurrentApprovalCycleAdHoc.Load;
      AllItemsReceivedNotificationSent.Load = loadSpan.AllItemsReceivedNotificationSent.Load;
      CustomNumber.Load = loadSpan.CustomNumber.Load;
      FromServiceCatalog.Load = loadSpan.FromServiceCatalog.Load;
      AssociatedCost.Load = loadSpan.AssociatedCost.Load;
      TotalAmount.Load = loadSpan.TotalAmount.Load;
      TotalTimeWorked.Load = loadSpan.TotalTimeWorked.Load;
      CurrentWorkflowGroup.Load = loadSpan.CurrentWorkflowGroup.Load;
      ApprovalState.Load = loadSpan.ApprovalState.Load;
	    // A related span is cloned only when the source requested it, using the child type's own
	    // copy constructor. Otherwise the field stays null and the getter later creates an empty
	    // child owned by this copy. Example: a source with Author.Load false and Status.Load true
	    // gives a copy whose status is a clone and whose author is created only on demand.
	    if ( loadSpan.Author.Load )
	    {
	      this.author = new SupportRepresentativeLoadSpan(loadSpan.Author);
	    }
	    if ( loadSpan.ModifiedBy.Load )
	    {
	      this.modifiedBy = new SupportRepresentativeLoadSpan(loadSpan.ModifiedBy);
	    }
	    if ( loadSpan.ClosedBy.Load )
	    {
	      this.closedBy = new SupportRepresentativeLoadSpan(loadSpan.ClosedBy);
	    }
	    if ( loadSpan.Status.Load )
	    {
	      this.status = new PurchaseStatusLoadSpan(loadSpan.Status);
	    }
	    if ( loadSpan.CustomerRequestedBy.Load )
	    {
	      this.customerRequestedBy = new CustomerLoadSpan(loadSpan.CustomerRequestedBy);
	    }
	    if ( loadSpan.CustomerRecipient.Load )
	    {
	      this.customerRecipient = new CustomerLoadSpan(loadSpan.CustomerRecipient);
	    }
	    if ( loadSpan.CustomerBillTo.Load )
	    {
	      this.customerBillTo = new CustomerLoadSpan(loadSpan.CustomerBillTo);
	    }
	    if ( loadSpan.RepRequestedBy.Load )
	    {
	      this.repRequestedBy = new SupportRepresentativeLoadSpan(loadSpan.RepRequestedBy);
	    }
	    if ( loadSpan.RepRecipient.Load )
	    {
	      this.repRecipient = new SupportRepresentativeLoadSpan(loadSpan.RepRecipient);
	    }
	    if ( loadSpan.RepBillTo.Load )
	    {
	      this.repBillTo = new SupportRepresentativeLoadSpan(loadSpan.RepBillTo);
	    }
	    if ( loadSpan.CostCenter.Load )
	    {
	      this.costCenter = new CostCenterLoadSpan(loadSpan.CostCenter);
	    }
	    if ( loadSpan.JobFunction.Load )
	    {
	      this.jobFunction = new JobFunctionLoadSpan(loadSpan.JobFunction);
	    }
	    if ( loadSpan.CurrentApprovalCycle.Load )
	    {
	      this.currentApprovalCycle = new ApprovalCycleLoadSpan(loadSpan.CurrentApprovalCycle);
	    }
	    if ( loadSpan.SourceIncident.Load )
	    {
	      this.sourceIncident = new IncidentLoadSpan(loadSpan.SourceIncident);
	    }
	    if ( loadSpan.SourceProblem.Load )
	    {
	      this.sourceProblem = new ProblemLoadSpan(loadSpan.SourceProblem);
	    }
	    if ( loadSpan.SourceChange.Load )
	    {
	      this.sourceChange = new ChangeLoadSpan(loadSpan.SourceChange);
	    }
	    if ( loadSpan.SourceAsset.Load )
	    {
	      this.sourceAsset = new AssetLoadSpan(loadSpan.SourceAsset);
	    }
	    if ( loadSpan.Template.Load )
	    {
	      this.template = new PurchaseTemplateLoadSpan(loadSpan.Template);
	    }
	    if ( loadSpan.CustomerRequestedByCompany.Load )
	    {
	      this.customerRequestedByCompany = new CompanyLoadSpan(loadSpan.CustomerRequestedByCompany);
	    }
	    if ( loadSpan.CustomerRecipientCompany.Load )
	    {
	      this.customerRecipientCompany = new CompanyLoadSpan(loadSpan.CustomerRecipientCompany);
	    }
	    if ( loadSpan.CustomerBillToCompany.Load )
	    {
	      this.customerBillToCompany = new CompanyLoadSpan(loadSpan.CustomerBillToCompany);
	    }
	  }

	  /// <summary>
	  /// Both arguments go straight to LoadSpanBase, which decides what loadAllProperties and the
	  /// instantiating span mean. No member is created here, so all of them stay null until first
	  /// read.
	  /// </summary>
	  protected PurchaseLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
      : base(loadAllProperties, instantiatingLoadSpan)
    {
    }

    /// <summary>
    /// Lazy getter: the first read creates the property with this span as owner and caches it, and
    /// later reads return that same object, so flags set on it persist. Every scalar member below
    /// follows the same pattern.
    /// </summary>
    public LoadSpanProperty Number
    {
      get
      {
        if ( number == null )
        {
          number = new LoadSpanProperty(this);
        }
        return number;
      }
    }
    public LoadSpanProperty CreatedDate
    {
      get
      {
        if ( createdDate == null )
        {
          createdDate = new LoadSpanProperty(this);
        }
        return createdDate;
      }
    }
    public LoadSpanProperty ModifiedDate
    {
      get
      {
        if ( modifiedDate == null )
        {
          modifiedDate = new LoadSpanProperty(this);
        }
        return modifiedDate;
      }
    }
    public LoadSpanProperty ClosedDate
    {
      get
      {
        if ( closedDate == null )
        {
          closedDate = new LoadSpanProperty(this);
        }
        return closedDate;
      }
    }
    public LoadSpanProperty ShortDescription
    {
      get
      {
        if ( shortDescription == null )
        {
          shortDescription = new LoadSpanProperty(this);
        }
        return shortDescription;
      }
    }
    public LoadSpanProperty RequestNumber
    {
      get
      {
        if ( requestNumber == null )
        {
          requestNumber = new LoadSpanProperty(this);
        }
        return requestNumber;
      }
    }
    public LoadSpanProperty Comments
    {
      get
      {
        if ( comments == null )
        {
          comments = new LoadSpanProperty(this);
        }
        return comments;
      }
    }
    public LoadSpanProperty CurrentApprovalWorkflowGuid
    {
      get
      {
        if ( currentApprovalWorkflowGuid == null )
        {
          currentApprovalWorkflowGuid = new LoadSpanProperty(this);
        }
        return currentApprovalWorkflowGuid;
      }
    }
    public LoadSpanProperty IsCurrentApprovalCycleAdHoc
    {
      get
      {
        if ( isCurrentApprovalCycleAdHoc == null )
        {
          isCurrentApprovalCycleAdHoc = new LoadSpanProperty(this);
        }
        return isCurrentApprovalCycleAdHoc;
      }
    }
    public LoadSpanProperty AllItemsReceivedNotificationSent
    {
      get
      {
        if ( allItemsReceivedNotificationSent == null )
        {
          allItemsReceivedNotificationSent = new LoadSpanProperty(this);
        }
        return allItemsReceivedNotificationSent;
      }
    }
    public LoadSpanProperty CustomNumber
    {
      get
      {
        if ( customNumber == null )
        {
          customNumber = new LoadSpanProperty(this);
        }
        return customNumber;
      }
    }
    public LoadSpanProperty FromServiceCatalog
    {
      get
      {
        if ( fromServiceCatalog == null )
        {
          fromServiceCatalog = new LoadSpanProperty(this);
        }
        return fromServiceCatalog;
      }
    }
    public LoadSpanProperty AssociatedCost
    {
      get
      {
        if ( associatedCost == null )
        {
          associatedCost = new LoadSpanProperty(this);
        }
        return associatedCost;
      }
    }
    public LoadSpanProperty TotalAmount
    {
      get
      {
        if ( totalAmount == null )
        {
          totalAmount = new LoadSpanProperty(this);
        }
        return totalAmount;
      }
    }
    public LoadSpanProperty TotalTimeWorked
    {
      get
      {
        if ( totalTimeWorked == null )
        {
          totalTimeWorked = new LoadSpanProperty(this);
        }
        return totalTimeWorked;
      }
    }
    public LoadSpanProperty CurrentWorkflowGroup
    {
      get
      {
        if ( currentWorkflowGroup == null )
        {
          currentWorkflowGroup = new LoadSpanProperty(this);
        }
        return currentWorkflowGroup;
      }
    }
    public LoadSpanProperty ApprovalState
    {
      get
      {
        if ( approvalState == null )
        {
          approvalState = new LoadSpanProperty(this);
        }
        return approvalState;
      }
    }
    
		/// <summary>
		/// Related-record getter: the child is created with false and this span as its
		/// instantiating span, so it starts with nothing requested and is linked back to this
		/// purchase span. A read never returns null, but it does allocate the child, and the
		/// methods below trigger that for every member they reach.
		/// </summary>
		public SupportRepresentativeLoadSpan Author
		{
			get
			{
				if ( author == null )
				{
					author = new SupportRepresentativeLoadSpan(false, this);
				}
				return author;
			}
		}
    public SupportRepresentativeLoadSpan ModifiedBy
		{
			get
			{
				if ( modifiedBy == null )
				{
					modifiedBy = new SupportRepresentativeLoadSpan(false, this);
				}
				return modifiedBy;
			}
		}
    public SupportRepresentativeLoadSpan ClosedBy
		{
			get
			{
				if ( closedBy == null )
				{
					closedBy = new SupportRepresentativeLoadSpan(false, this);
				}
				return closedBy;
			}
		}
    public PurchaseStatusLoadSpan Status
		{
			get
			{
				if ( status == null )
				{
					status = new PurchaseStatusLoadSpan(false, this);
				}
				return status;
			}
		}
    public CustomerLoadSpan CustomerRequestedBy
		{
			get
			{
				if ( customerRequestedBy == null )
				{
					customerRequestedBy = new CustomerLoadSpan(false, this);
				}
				return customerRequestedBy;
			}
		}
    public CustomerLoadSpan CustomerRecipient
		{
			get
			{
				if ( customerRecipient == null )
				{
					customerRecipient = new CustomerLoadSpan(false, this);
				}
				return customerRecipient;
			}
		}
    public CustomerLoadSpan CustomerBillTo
		{
			get
			{
				if ( customerBillTo == null )
				{
					customerBillTo = new CustomerLoadSpan(false, this);
				}
				return customerBillTo;
			}
		}
    public SupportRepresentativeLoadSpan RepRequestedBy
		{
			get
			{
				if ( repRequestedBy == null )
				{
					repRequestedBy = new SupportRepresentativeLoadSpan(false, this);
				}
				return repRequestedBy;
			}
		}
    public SupportRepresentativeLoadSpan RepRecipient
		{
			get
			{
				if ( repRecipient == null )
				{
					repRecipient = new SupportRepresentativeLoadSpan(false, this);
				}
				return repRecipient;
			}
		}
    public SupportRepresentativeLoadSpan RepBillTo
		{
			get
			{
				if ( repBillTo == null )
				{
					repBillTo = new SupportRepresentativeLoadSpan(false, this);
				}
				return repBillTo;
			}
		}
    public CostCenterLoadSpan CostCenter
		{
			get
			{
				if ( costCenter == null )
				{
					costCenter = new CostCenterLoadSpan(false, this);
				}
				return costCenter;
			}
		}
    public JobFunctionLoadSpan JobFunction
		{
			get
			{
				if ( jobFunction == null )
				{
					jobFunction = new JobFunctionLoadSpan(false, this);
				}
				return jobFunction;
			}
		}
    public ApprovalCycleLoadSpan CurrentApprovalCycle
		{
			get
			{
				if ( currentApprovalCycle == null )
				{
					currentApprovalCycle = new ApprovalCycleLoadSpan(false, this);
				}
				return currentApprovalCycle;
			}
		}
    /// <summary>
    /// The four source members for incident, problem, change and asset are independent spans, so a
    /// caller can request any combination of them.
    /// </summary>
    public IncidentLoadSpan SourceIncident
		{
			get
			{
				if ( sourceIncident == null )
				{
					sourceIncident = new IncidentLoadSpan(false, this);
				}
				return sourceIncident;
			}
		}
    public ProblemLoadSpan SourceProblem
		{
			get
			{
				if ( sourceProblem == null )
				{
					sourceProblem = new ProblemLoadSpan(false, this);
				}
				return sourceProblem;
			}
		}
    public ChangeLoadSpan SourceChange
		{
			get
			{
				if ( sourceChange == null )
				{
					sourceChange = new ChangeLoadSpan(false, this);
				}
				return sourceChange;
			}
		}
    public AssetLoadSpan SourceAsset
		{
			get
			{
				if ( sourceAsset == null )
				{
					sourceAsset = new AssetLoadSpan(false, this);
				}
				return sourceAsset;
			}
		}
    public PurchaseTemplateLoadSpan Template
		{
			get
			{
				if ( template == null )
				{
					template = new PurchaseTemplateLoadSpan(false, this);
				}
				return template;
			}
		}
    /// <summary>
    /// These company spans are separate from the customer spans above. Nothing in this class ties
    /// them together, so requesting CustomerRequestedBy does not request
    /// CustomerRequestedByCompany, and each must be flagged by itself.
    /// </summary>
    public CompanyLoadSpan CustomerRequestedByCompany
		{
			get
			{
				if ( customerRequestedByCompany == null )
				{
					customerRequestedByCompany = new CompanyLoadSpan(false, this);
				}
				return customerRequestedByCompany;
			}
		}
    public CompanyLoadSpan CustomerRecipientCompany
		{
			get
			{
				if ( customerRecipientCompany == null )
				{
					customerRecipientCompany = new CompanyLoadSpan(false, this);
				}
				return customerRecipientCompany;
			}
		}
    public CompanyLoadSpan CustomerBillToCompany
		{
			get
			{
				if ( customerBillToCompany == null )
				{
					customerBillToCompany = new CompanyLoadSpan(false, this);
				}
				return customerBillToCompany;
			}
		}

		/// <summary>
		/// True when at least one of the 38 members is flagged for loading: a scalar by its own
		/// Load, a related record by its child span's Load. The span's own Load flag from the base
		/// is not part of the test. Evaluation stops at the first true member, so only members up
		/// to that point are built by their getters. On an untouched span all 38 are built and the
		/// result is false.
		/// </summary>
		virtual internal bool LoadProperties
		{
			get
			{
				return Number.Load
				|| CreatedDate.Load
				|| ModifiedDate.Load
				|| ClosedDate.Load
				|| ShortDescription.Load
				|| RequestNumber.Load
				|| Comments.Load
				|| CurrentApprovalWorkflowGuid.Load
				|| IsCurrentApprovalCycleAdHoc.Load
				|| AllItemsReceivedNotificationSent.Load
				|| CustomNumber.Load
				|| FromServiceCatalog.Load
				|| AssociatedCost.Load
				|| TotalAmount.Load
				|| TotalTimeWorked.Load
				|| CurrentWorkflowGroup.Load
				|| ApprovalState.Load
				|| Author.Load
				|| ModifiedBy.Load
				|| ClosedBy.Load
				|| Status.Load
				|| CustomerRequestedBy.Load
				|| CustomerRecipient.Load
				|| CustomerBillTo.Load
				|| RepRequestedBy.Load
				|| RepRecipient.Load
				|| RepBillTo.Load
				|| CostCenter.Load
				|| JobFunction.Load
				|| CurrentApprovalCycle.Load
				|| SourceIncident.Load
				|| SourceProblem.Load
				|| SourceChange.Load
				|| SourceAsset.Load
				|| Template.Load
				|| CustomerRequestedByCompany.Load
				|| CustomerRecipientCompany.Load
				|| CustomerBillToCompany.Load;
			}
		}

    /// <summary>
    /// True when any of the 38 members reports LoadSpanState.Dirty. For a related record only the
    /// child span's State is read here, and whether that reflects the child's own members depends
    /// on the child type. Like LoadProperties, it stops at the first match and otherwise builds
    /// every member through its getter.
    /// </summary>
    internal bool IsBaseDirty
    {
      get
      {
        return Number.State.Equals(LoadSpanState.Dirty)
        || CreatedDate.State.Equals(LoadSpanState.Dirty)
        || ModifiedDate.State.Equals(LoadSpanState.Dirty)
        || ClosedDate.State.Equals(LoadSpanState.Dirty)
        || ShortDescription.State.Equals(LoadSpanState.Dirty)
        || RequestNumber.State.Equals(LoadSpanState.Dirty)
        || Comments.State.Equals(LoadSpanState.Dirty)
        || CurrentApprovalWorkflowGuid.State.Equals(LoadSpanState.Dirty)
        || IsCurrentApprovalCycleAdHoc.State.Equals(LoadSpanState.Dirty)
        || AllItemsReceivedNotificationSent.State.Equals(LoadSpanState.Dirty)
        || CustomNumber.State.Equals(LoadSpanState.Dirty)
        || FromServiceCatalog.State.Equals(LoadSpanState.Dirty)
        || AssociatedCost.State.Equals(LoadSpanState.Dirty)
        || TotalAmount.State.Equals(LoadSpanState.Dirty)
        || TotalTimeWorked.State.Equals(LoadSpanState.Dirty)
        || CurrentWorkflowGroup.State.Equals(LoadSpanState.Dirty)
        || ApprovalState.State.Equals(LoadSpanState.Dirty)
				|| Author.State.Equals(LoadSpanState.Dirty)
				|| ModifiedBy.State.Equals(LoadSpanState.Dirty)
				|| ClosedBy.State.Equals(LoadSpanState.Dirty)
				|| Status.State.Equals(LoadSpanState.Dirty)
				|| CustomerRequestedBy.State.Equals(LoadSpanState.Dirty)
				|| CustomerRecipient.State.Equals(LoadSpanState.Dirty)
				|| CustomerBillTo.State.Equals(LoadSpanState.Dirty)
				|| RepRequestedBy.State.Equals(LoadSpanState.Dirty)
				|| RepRecipient.State.Equals(LoadSpanState.Dirty)
				|| RepBillTo.State.Equals(LoadSpanState.Dirty)
				|| CostCenter.State.Equals(LoadSpanState.Dirty)
				|| JobFunction.State.Equals(LoadSpanState.Dirty)
				|| CurrentApprovalCycle.State.Equals(LoadSpanState.Dirty)
				|| SourceIncident.State.Equals(LoadSpanState.Dirty)
				|| SourceProblem.State.Equals(LoadSpanState.Dirty)
				|| SourceChange.State.Equals(LoadSpanState.Dirty)
				|| SourceAsset.State.Equals(LoadSpanState.Dirty)
				|| Template.State.Equals(LoadSpanState.Dirty)
				|| CustomerRequestedByCompany.State.Equals(LoadSpanState.Dirty)
				|| CustomerRecipientCompany.State.Equals(LoadSpanState.Dirty)
				|| CustomerBillToCompany.State.Equals(LoadSpanState.Dirty);
      }
    }

		/// <summary>
		/// Folds another purchase span into this one. Load flags are only widened: a member
		/// requested by either span stays requested, and nothing is ever cleared. Example: this
		/// Number.Load true and the other false gives true, and this Comments.Load false and the
		/// other true also gives true. States are handled differently and are taken from the other
		/// span at the end.
		/// </summary>
		virtual internal void Merge(PurchaseLoadSpan loadSpan)
		{
	    // Each scalar flag becomes the logical OR of both spans. Reading loadSpan's getter on the
	    // right also builds that member on the other span if it was absent.
	    Number.Load = Number.Load || loadSpan.Number.Load;
      CreatedDate.Load = CreatedDate.Load || loadSpan.CreatedDate.Load;
      ModifiedDate.Load = ModifiedDate.Load || loadSpan.ModifiedDate.Load;
      ClosedDate.Load = ClosedDate.Load || loadSpan.ClosedDate.Load;
      ShortDescription.Load = ShortDescription.Load || loadSpan.ShortDescription.Load;
      RequestNumber.Load = RequestNumber.Load || loadSpan.RequestNumber.Load;
      Comments.Load = Comments.Load || loadSpan.Comments.Load;
      CurrentApprovalWorkflowGuid.Load = CurrentApprovalWorkflowGuid.Load || loadSpan.CurrentApprovalWorkflowGuid.Load;
      IsCurrentApprovalCycleAdHoc.Load = IsCurrentApprovalCycleAdHoc.Load || loadSpan.IsCurrentApprovalCycleAdHoc.Load;
      AllItemsReceivedNotificationSent.Load = AllItemsReceivedNotificationSent.Load || loadSpan.AllItemsReceivedNotificationSent.Load;
      CustomNumber.Load = CustomNumber.Load || loadSpan.CustomNumber.Load;
      FromServiceCatalog.Load = FromServiceCatalog.Load || loadSpan.FromServiceCatalog.Load;
      AssociatedCost.Load = AssociatedCost.Load || loadSpan.AssociatedCost.Load;
      TotalAmount.Load = TotalAmount.Load || loadSpan.TotalAmount.Load;
      TotalTimeWorked.Load = TotalTimeWorked.Load || loadSpan.TotalTimeWorked.Load;
      CurrentWorkflowGroup.Load = CurrentWorkflowGroup.Load || loadSpan.CurrentWorkflowGroup.Load;
      ApprovalState.Load = ApprovalState.Load || loadSpan.ApprovalState.Load;
			// A related child is merged only when the other span requested it, and the child
			// type's own Merge combines the nested flags. If the other span did not request it,
			// this side's child keeps its current flags unchanged.
			if ( loadSpan.Author.Load )
			{
				Author.Merge(loadSpan.Author);
			}
      if ( loadSpan.ModifiedBy.Load )
			{
				ModifiedBy.Merge(loadSpan.ModifiedBy);
			}
      if ( loadSpan.ClosedBy.Load )
			{
				ClosedBy.Merge(loadSpan.ClosedBy);
			}
      if ( loadSpan.Status.Load )
			{
				Status.Merge(loadSpan.Status);
			}
      if ( loadSpan.CustomerRequestedBy.Load )
			{
				CustomerRequestedBy.Merge(loadSpan.CustomerRequestedBy);
			}
      if ( loadSpan.CustomerRecipient.Load )
			{
				CustomerRecipient.Merge(loadSpan.CustomerRecipient);
			}
      if ( loadSpan.CustomerBillTo.Load )
			{
				CustomerBillTo.Merge(loadSpan.CustomerBillTo);
			}
      if ( loadSpan.RepRequestedBy.Load )
			{
				RepRequestedBy.Merge(loadSpan.RepRequestedBy);
			}
      if ( loadSpan.RepRecipient.Load )
			{
				RepRecipient.Merge(loadSpan.RepRecipient);
			}
      if ( loadSpan.RepBillTo.Load )
			{
				RepBillTo.Merge(loadSpan.RepBillTo);
			}
      if ( loadSpan.CostCenter.Load )
			{
				CostCenter.Merge(loadSpan.CostCenter);
			}
      if ( loadSpan.JobFunction.Load )
			{
				JobFunction.Merge(loadSpan.JobFunction);
			}
      if ( loadSpan.CurrentApprovalCycle.Load )
			{
				CurrentApprovalCycle.Merge(loadSpan.CurrentApprovalCycle);
			}
      if ( loadSpan.SourceIncident.Load )
			{
				SourceIncident.Merge(loadSpan.SourceIncident);
			}
      if ( loadSpan.SourceProblem.Load )
			{
				SourceProblem.Merge(loadSpan.SourceProblem);
			}
      if ( loadSpan.SourceChange.Load )
			{
				SourceChange.Merge(loadSpan.SourceChange);
			}
      if ( loadSpan.SourceAsset.Load )
			{
				SourceAsset.Merge(loadSpan.SourceAsset);
			}
      if ( loadSpan.Template.Load )
			{
				Template.Merge(loadSpan.Template);
			}
      if ( loadSpan.CustomerRequestedByCompany.Load )
			{
				CustomerRequestedByCompany.Merge(loadSpan.CustomerRequestedByCompany);
			}
      if ( loadSpan.CustomerRecipientCompany.Load )
			{
				CustomerRecipientCompany.Merge(loadSpan.CustomerRecipientCompany);
			}
      if ( loadSpan.CustomerBillToCompany.Load )
			{
				CustomerBillToCompany.Merge(loadSpan.CustomerBillToCompany);
			}

			// After all flags are merged, SetState is called for all 38 members with the other
			// span's state, whatever that member's Load flag is on either side. Members that were
			// skipped in the merge above still receive the other span's state here.
			Number.SetState(loadSpan.Number.State);
			CreatedDate.SetState(loadSpan.CreatedDate.State);
			ModifiedDate.SetState(loadSpan.ModifiedDate.State);
			ClosedDate.SetState(loadSpan.ClosedDate.State);
			ShortDescription.SetState(loadSpan.ShortDescription.State);
			RequestNumber.SetState(loadSpan.RequestNumber.State);
			Comments.SetState(loadSpan.Comments.State);
			CurrentApprovalWorkflowGuid.SetState(loadSpan.CurrentApprovalWorkflowGuid.State);
			IsCurrentApprovalCycleAdHoc.SetState(loadSpan.IsCurrentApprovalCycleAdHoc.State);
			AllItemsReceivedNotificationSent.SetState(loadSpan.AllItemsReceivedNotificationSent.State);
			CustomNumber.SetState(loadSpan.CustomNumber.State);
			FromServiceCatalog.SetState(loadSpan.FromServiceCatalog.State);
			AssociatedCost.SetState(loadSpan.AssociatedCost.State);
			TotalAmount.SetState(loadSpan.TotalAmount.State);
			TotalTimeWorked.SetState(loadSpan.TotalTimeWorked.State);
			CurrentWorkflowGroup.SetState(loadSpan.CurrentWorkflowGroup.State);
			ApprovalState.SetState(loadSpan.ApprovalState.State);
			Author.SetState(loadSpan.Author.State);
			ModifiedBy.SetState(loadSpan.ModifiedBy.State);
			ClosedBy.SetState(loadSpan.ClosedBy.State);
			Status.SetState(loadSpan.Status.State);
			CustomerRequestedBy.SetState(loadSpan.CustomerRequestedBy.State);
			CustomerRecipient.SetState(loadSpan.CustomerRecipient.State);
			CustomerBillTo.SetState(loadSpan.CustomerBillTo.State);
			RepRequestedBy.SetState(loadSpan.RepRequestedBy.State);
			RepRecipient.SetState(loadSpan.RepRecipient.State);
			RepBillTo.SetState(loadSpan.RepBillTo.State);
			CostCenter.SetState(loadSpan.CostCenter.State);
			JobFunction.SetState(loadSpan.JobFunction.State);
			CurrentApprovalCycle.SetState(loadSpan.CurrentApprovalCycle.State);
			SourceIncident.SetState(loadSpan.SourceIncident.State);
			SourceProblem.SetState(loadSpan.SourceProblem.State);
			SourceChange.SetState(loadSpan.SourceChange.State);
			SourceAsset.SetState(loadSpan.SourceAsset.State);
			Template.SetState(loadSpan.Template.State);
			CustomerRequestedByCompany.SetState(loadSpan.CustomerRequestedByCompany.State);
			CustomerRecipientCompany.SetState(loadSpan.CustomerRecipientCompany.State);
			CustomerBillToCompany.SetState(loadSpan.CustomerBillToCompany.State);
		}

	  /// <summary>
	  /// Flags every member of this purchase span for loading, after which LoadProperties returns
	  /// true. The span's own Load flag from the base is not touched.
	  /// </summary>
	  public override void LoadAllProperties()
	  {
      Number.Load = true;
      CreatedDate.Load = true;
      ModifiedDate.Load = true;
      ClosedDate.Load = true;
      ShortDescription.Load = true;
      RequestNumber.Load = true;
      Comments.Load = true;
      CurrentApprovalWorkflowGuid.Load = true;
      IsCurrentApprovalCycleAdHoc.Load = true;
      AllItemsReceivedNotificationSent.Load = true;
      CustomNumber.Load = true;
      FromServiceCatalog.Load = true;
      AssociatedCost.Load = true;
      TotalAmount.Load = true;
      TotalTimeWorked.Load = true;
      CurrentWorkflowGroup.Load = true;
      ApprovalState.Load = true;
      // For related records only the child span's own Load is set, after the getter builds it if
      // needed. The child's LoadAllProperties is not called, so the child's nested members keep
      // whatever flags they had.
      Author.Load = true;
      ModifiedBy.Load = true;
      ClosedBy.Load = true;
      Status.Load = true;
      CustomerRequestedBy.Load = true;
      CustomerRecipient.Load = true;
      CustomerBillTo.Load = true;
      RepRequestedBy.Load = true;
      RepRecipient.Load = true;
      RepBillTo.Load = true;
      CostCenter.Load = true;
      JobFunction.Load = true;
      CurrentApprovalCycle.Load = true;
      SourceIncident.Load = true;
      SourceProblem.Load = true;
      SourceChange.Load = true;
      SourceAsset.Load = true;
      Template.Load = true;
      CustomerRequestedByCompany.Load = true;
      CustomerRecipientCompany.Load = true;
      CustomerBillToCompany.Load = true;
	  }
	}
}
