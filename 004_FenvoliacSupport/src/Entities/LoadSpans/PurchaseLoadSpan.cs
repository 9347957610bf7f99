/*
 * Extends the generated Purchase load span with child spans for attachments, products, associated
 * incidents, problems, changes and purchases, assets and workflow groups, plus a pending-approval
 * flag and three derived properties. Each child is created lazily by its getter with Load false
 * and this span as its instantiating span, so the getters never return null. The copy constructor
 * copies only children whose Load is set, Merge merges loaded children and then copies every
 * child's state, and LoadProperties and IsDirty OR the base result with every child. Setting
 * IsPendingApproval's load also turns on CurrentApprovalWorkflowGuid through an event handler.
 */
using System;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    /// <summary>
    /// This is a class that derives from the generated load span class.  If you 
    /// need to extend the functionality of the load span class, do it here.
    /// </summary>
    public class PurchaseLoadSpan
        : Generated.PurchaseLoadSpanBase, IWorkItemLoadSpan
    {
        #region Private Members

        /// <summary>
        /// These child fields stay null until a getter or the copy constructor fills them; Merge,
        /// LoadAllProperties, LoadProperties and IsDirty all go through the getters, so they never
        /// see a null field.
        /// </summary>
        PurchaseAttachmentLoadSpan attachments;
        PurchaseProductLoadSpan purchaseProducts;
        IncidentLoadSpan associatedIncidents;
        ProblemLoadSpan associatedProblems;
        ChangeLoadSpan associatedChanges;
        PurchaseLoadSpan associatedPurchases;
        AssetLoadSpan assets;
        /// <summary>
        /// requestedBy, recipient and billTo hold no state of their own between reads: their
        /// getters overwrite it each time from the customer and rep pairs.
        /// </summary>
        LoadSpanProperty requestedBy;
        LoadSpanProperty recipient;
        LoadSpanProperty billTo;
		PurchaseWorkflowGroupLoadSpan purchaseWorkflowGroups;
        LoadSpanProperty _isPendingApproval;
        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseLoadSpan"/> class.
        /// </summary>
        public PurchaseLoadSpan()
            : this(false, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseLoadSpan"/> class.
        /// </summary>
        /// <param name="loadAllProperties">if set to <c>true</c>, all Purchase properties will be loaded.</param>
        public PurchaseLoadSpan(bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        internal PurchaseLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {

        }

        /// <summary>
        /// Copies only children whose Load is true; the rest stay null and are later recreated by
        /// the getters with Load false and this span as parent. Reading each child through the
        /// source's getter creates that child on the source if it was missing.
        /// </summary>
        internal PurchaseLoadSpan(PurchaseLoadSpan loadSpan)
            : base(loadSpan)
        {
            if (loadSpan.Attachments.Load)
            {
                this.attachments = new PurchaseAttachmentLoadSpan(loadSpan.Attachments);
            }
        if (loadSpan.PurchaseProducts.Load)
        {
            this.purchaseProducts = new PurchaseProductLoadSpan(loadSpan.PurchaseProducts);
        }
                        if (loadSpan.AssociatedIncidents.Load)
            {
                this.associatedIncidents = new IncidentLoadSpan(loadSpan.AssociatedIncidents);
            }
                                if (loadSpan.AssociatedProblems.Load)
            {
                this.associatedProblems = new ProblemLoadSpan(loadSpan.AssociatedProblems);
            }
                                if (loadSpan.AssociatedChanges.Load)
            {
                this.associatedChanges = new ChangeLoadSpan(loadSpan.AssociatedChanges);
            }
                                if (loadSpan.AssociatedPurchases.Load)
            {
                // This recurses into the same constructor, so nesting is copied only as deep as
                // the source has AssociatedPurchases spans with Load set.
                this.associatedPurchases = new PurchaseLoadSpan(loadSpan.AssociatedPurchases);
            }
        if (loadSpan.Assets.Load)
        {
            this.assets = new AssetLoadSpan(loadSpan.Assets);
        }
		if (loadSpan.PurchaseWorkflowGroups.Load)
		{
			this.purchaseWorkflowGroups = new PurchaseWorkflowGroupLoadSpan(loadSpan.PurchaseWorkflowGroups);
		}
            // Only the flag is copied, and through the getter, so the new instance gets its own
            // element with the LoadSetTrue handler attached; RequestedBy, Recipient and BillTo are
            // not copied because their getters derive them on every read.
            this.IsPendingApproval.Load = loadSpan.IsPendingApproval.Load;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Lazy getter: the first read creates the child with Load false and this span as its
        /// instantiating span, so a read allocates as a side effect; the getters below follow the
        /// same pattern.
        /// </summary>
        public PurchaseAttachmentLoadSpan Attachments
        {
            get
            {
                if (this.attachments == null)
                {
                    this.attachments = new PurchaseAttachmentLoadSpan(false, this);
                }
                return attachments;
            }
        }
        public PurchaseProductLoadSpan PurchaseProducts
        {
            get
            {
                if (this.purchaseProducts == null)
                {
                    this.purchaseProducts = new PurchaseProductLoadSpan(false, this);
                }
                return this.purchaseProducts;
            }
        }
                        public IncidentLoadSpan AssociatedIncidents
            {
                get
                {
                    if (this.associatedIncidents == null)
                    {
                        this.associatedIncidents = new IncidentLoadSpan(false, this);
                    }
                    return associatedIncidents;
                }
            }
                                public ProblemLoadSpan AssociatedProblems
            {
                get
                {
                    if (this.associatedProblems == null)
                    {
                        this.associatedProblems = new ProblemLoadSpan(false, this);
                    }
                    return associatedProblems;
                }
            }
                                public ChangeLoadSpan AssociatedChanges
            {
                get
                {
                    if (this.associatedChanges == null)
                    {
                        this.associatedChanges = new ChangeLoadSpan(false, this);
                    }
                    return associatedChanges;
                }
            }
                                public PurchaseLoadSpan AssociatedPurchases
            {
                get
                {
                    if (this.associatedPurchases == null)
                    {
                        this.associatedPurchases = new PurchaseLoadSpan(false, this);
                    }
                    return associatedPurchases;
                }
            }
    public AssetLoadSpan Assets
    {
        get
        {
            if (this.assets == null)
            {
                this.assets = new AssetLoadSpan(false, this);
            }
            return assets;
        }
    }

        /// <summary>
        /// This property is set to true if the purchase is pending approval of someone.
        /// </summary>
        public LoadSpanProperty IsPendingApproval
        {
            // The handler is attached only once, when the element is first created, so repeated
            // reads do not stack subscriptions.
            get
            {
                if (_isPendingApproval == null)
                {
                    _isPendingApproval = new LoadSpanProperty(this);
                    _isPendingApproval.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(IsPendingApproval_LoadSetTrue);
                }
                return _isPendingApproval;
            }
        }

        /// <summary>
        /// Every read resets the state to Loaded and then raises it to Dirty if either
        /// CustomerRequestedBy or RepRequestedBy is Dirty, so a state set on this element from
        /// outside lasts only until the next read. Example: customer Loaded and rep Dirty gives
        /// Dirty; both Loaded gives Loaded.
        /// </summary>
        public LoadSpanProperty RequestedBy
        {
            get
            {
                if (requestedBy == null)
                {
                    requestedBy = new LoadSpanProperty(this);
                }
                requestedBy.SetState(LoadSpanState.Loaded);

                if (CustomerRequestedBy.State == LoadSpanState.Dirty || RepRequestedBy.State == LoadSpanState.Dirty)
                {
                    requestedBy.SetState(LoadSpanState.Dirty);
                }

                return requestedBy;
            }
        }

        /// <summary>
        /// Same derivation as RequestedBy, from CustomerRecipient and RepRecipient: Loaded unless
        /// either of them is Dirty.
        /// </summary>
        public LoadSpanProperty Recipient
        {
            get
            {
                if (recipient == null)
                {
                    recipient = new LoadSpanProperty(this);
                }
                recipient.SetState(LoadSpanState.Loaded);

                if (CustomerRecipient.State == LoadSpanState.Dirty || RepRecipient.State == LoadSpanState.Dirty)
                {
                    recipient.SetState(LoadSpanState.Dirty);
                }

                return recipient;
            }
        }

        /// <summary>
        /// Same derivation again, from CustomerBillTo and RepBillTo, recomputed on every read.
        /// </summary>
        public LoadSpanProperty BillTo
        {
            get
            {
                if (billTo == null)
                {
                    billTo = new LoadSpanProperty(this);
                }
                billTo.SetState(LoadSpanState.Loaded);

                if (CustomerBillTo.State == LoadSpanState.Dirty || RepBillTo.State == LoadSpanState.Dirty)
                {
                    billTo.SetState(LoadSpanState.Dirty);
                }

                return billTo;
            }
        }
	    public PurchaseWorkflowGroupLoadSpan PurchaseWorkflowGroups
	    {
		    get
		    {
			    if (purchaseWorkflowGroups == null)
			    {
				    purchaseWorkflowGroups = new PurchaseWorkflowGroupLoadSpan(false, this);
			    }
			    return purchaseWorkflowGroups;
		    }
	    }

		#endregion

		#region Public Methods

		internal override bool LoadProperties
        {
            get
            {
	            // True if the base or any child span or IsPendingApproval has Load set; evaluating
	            // it creates any child not yet created, since each operand goes through its
	            // getter.
	            return base.LoadProperties || Attachments.Load || IsPendingApproval.Load || PurchaseProducts.Load || AssociatedIncidents.Load || AssociatedProblems.Load || AssociatedChanges.Load || AssociatedPurchases.Load || Assets.Load || PurchaseWorkflowGroups.Load;
            }
        }

        public bool IsDirty
        {
            get
            {
	            // Base access reads the generated class's IsBaseDirty, not the private property
	            // below; the result is also true if any child or IsPendingApproval is Dirty, while
	            // RequestedBy, Recipient and BillTo are not part of it.
	            return base.IsBaseDirty || Attachments.State.Equals(LoadSpanState.Dirty) || IsPendingApproval.State.Equals(LoadSpanState.Dirty) || PurchaseProducts.State.Equals(LoadSpanState.Dirty) || AssociatedIncidents.State.Equals(LoadSpanState.Dirty) || AssociatedProblems.State.Equals(LoadSpanState.Dirty) || AssociatedChanges.State.Equals(LoadSpanState.Dirty) || AssociatedPurchases.State.Equals(LoadSpanState.Dirty) || Assets.State.Equals(LoadSpanState.Dirty) || PurchaseWorkflowGroups.State.Equals(LoadSpanState.Dirty);
            }
        }

        bool IsBaseDirty
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Runs the base merge first, then merges each child only where the source child has Load
        /// set, so children the source never asked for are left as they are.
        /// </summary>
        internal override void Merge(PurchaseLoadSpan loadSpan)
        {
            base.Merge(loadSpan);

            if (loadSpan.Attachments.Load)
            {
                this.Attachments.Merge(loadSpan.Attachments);
            }
        if (loadSpan.PurchaseProducts.Load)
        {
            this.PurchaseProducts.Merge(loadSpan.PurchaseProducts);
        }
                        if (loadSpan.AssociatedIncidents.Load)
            {
                this.AssociatedIncidents.Merge(loadSpan.AssociatedIncidents);
            }
                                if (loadSpan.AssociatedProblems.Load)
            {
                this.AssociatedProblems.Merge(loadSpan.AssociatedProblems);
            }
                                if (loadSpan.AssociatedChanges.Load)
            {
                this.AssociatedChanges.Merge(loadSpan.AssociatedChanges);
            }
                                if (loadSpan.AssociatedPurchases.Load)
            {
                this.AssociatedPurchases.Merge(loadSpan.AssociatedPurchases);
            }
        if (loadSpan.Assets.Load)
        {
            this.Assets.Merge(loadSpan.Assets);
        }
		if (loadSpan.PurchaseWorkflowGroups.Load)
		{
			this.PurchaseWorkflowGroups.Merge(loadSpan.PurchaseWorkflowGroups);
		}
            // These state copies run after all merges and for every child whether or not it was
            // loaded, so the source's state replaces this span's, Dirty included.
            this.Attachments.SetState(loadSpan.Attachments.State);
            this.PurchaseProducts.SetState(loadSpan.PurchaseProducts.State);
            this.IsPendingApproval.SetState(loadSpan.IsPendingApproval.State);
            this.AssociatedIncidents.SetState(loadSpan.AssociatedIncidents.State);
            this.AssociatedProblems.SetState(loadSpan.AssociatedProblems.State);
            this.AssociatedChanges.SetState(loadSpan.AssociatedChanges.State);
            this.AssociatedPurchases.SetState(loadSpan.AssociatedPurchases.State);
            this.Assets.SetState(loadSpan.Assets.State);
		    this.PurchaseWorkflowGroups.SetState(loadSpan.PurchaseWorkflowGroups.State);
        }

        /// <summary>
        /// Sets Load on every child and on IsPendingApproval after the base pass; the
        /// IsPendingApproval assignment also reaches CurrentApprovalWorkflowGuid through the
        /// LoadSetTrue handler, while RequestedBy, Recipient and BillTo are not touched because
        /// their state is derived.
        /// </summary>
        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
            this.Attachments.Load = true;
            this.PurchaseProducts.Load = true;
            this.AssociatedIncidents.Load = true;
            this.AssociatedProblems.Load = true;
            this.AssociatedChanges.Load = true;
            this.AssociatedPurchases.Load = true;
            this.Assets.Load = true;
            this.IsPendingApproval.Load = true;
	    this.PurchaseWorkflowGroups.Load = true;
        }
        #endregion

        /// <summary>
        /// Ties the two elements together: loading the pending-approval flag also loads
        /// CurrentApprovalWorkflowGuid from the generated base.
        /// </summary>
        private void IsPendingApproval_LoadSetTrue()
        {
            CurrentApprovalWorkflowGuid.Load = true;
        }
		/// <summary>
		/// Returns CustomerRecipient, not CustomerRequestedBy or CustomerBillTo.
		/// </summary>
		public CustomerLoadSpan Customer
		{
			get { return CustomerRecipient; }
		}
	    /// <summary>
	    /// Each read returns a fresh CompanyLoadSpan with loadAllProperties false, so settings made
	    /// on the returned object are not kept by this span.
	    /// </summary>
	    CompanyLoadSpan IWorkItemLoadSpan.Company
	    {
		    get { return new CompanyLoadSpan(false); }
	    }
	}
}
