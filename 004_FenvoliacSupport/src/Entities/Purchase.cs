/*
 * Extends the generated purchase entity with lazily loaded child collections, display helpers for
 * the people linked to a purchase, a conversion from the web-service purchase message, and the
 * work-item members it exposes. Every collection property follows one pattern. Reading it on a
 * saved purchase that is not mid-load, while that collection's span is still UnLoaded, flags the
 * span for loading and calls PurchaseService.Fill with the whole purchase. If no collection exists
 * after that, an empty one is created. Collections share LoadSpan objects with the purchase, so
 * state recorded on either side is seen by both. SetReadOnly and the getters together keep the
 * collections read-only once the purchase is.
 */
using System;

using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// This object represents a Purchase in the system.
	/// This class inherits a great deal of functionality from <see cref="PurchaseBase"/>.
	/// </summary>
	public class Purchase : PurchaseBase, ICorrespondenceContainer, IWorkItem, IAssetContainer, IAttachmentContainer
	{
		#region Fields

		/// <summary>
		/// Backing fields for the lazily loaded collections. They stay null until first read or
		/// assignment, and SetReadOnly only touches the ones already created.
		/// </summary>
		protected PurchaseAttachmentCollection attachments;
		protected PurchaseProductCollection purchaseProducts;

		protected IncidentCollection associatedIncidents;
		protected ProblemCollection associatedProblems;
		protected ChangeCollection associatedChanges;
		protected PurchaseCollection associatedPurchases;
		protected AssetCollection assets;

		/// <summary>
		/// Starts as an empty string rather than null, so AssetsToReverse returns a string even if
		/// it was never set.
		/// </summary>
		private string _assetsToReverse = string.Empty;

		protected PurchaseWorkflowGroupCollection purchaseWorkflowGroups;

		protected Guid guid = Guid.Empty;

		#endregion

		#region Properties

		#region AssetsToReverse

		/// <summary>
		/// Plain pass-through to _assetsToReverse. Unlike the collection properties, it has no
		/// editability check and no load-span tracking.
		/// </summary>
		public string AssetsToReverse
		{
			get { return _assetsToReverse; }
			set { _assetsToReverse = value; }
		}

		#endregion

		#region Attachments

		public PurchaseAttachmentCollection Attachments
		{
			//Lazy Loaded by &PurchaseID&, [LoadPurchase]
			//Derived From: Purchase
			//Parent Key(s): Purchase
			//Primary Key(s): PurchaseAttachmentID,ObjectID
			//Load Method: PartialLoad
			get
			{
				// The fetch happens only for a saved purchase outside a load in progress, and only
				// while this collection's span is UnLoaded. New purchases skip it and get an empty
				// collection below.
				if (!IsLoading && !IsNew && LoadSpan.Attachments.State == LoadSpanState.UnLoaded)
				{
					// The lazy load is logged and the Load flag is set only the first time. If
					// Fill leaves the state UnLoaded, later reads call Fill again without logging
					// again.
					if (!LoadSpan.Attachments.Load)
					{
						LogLazyLoad();
						LoadSpan.Attachments.Load = true;
					}
					// Fill receives the whole purchase; the Load flag set above is what marks this
					// collection as wanted.
					PurchaseService.Fill(this);
				}

				// Whatever Fill produced, this getter never returns null: when the field is still
				// empty, an empty collection is made here and joined to the purchase's span.
				if (attachments == null)
				{
					attachments = new PurchaseAttachmentCollection();
					// Merge folds the new collection's own span into the purchase's span first.
					// The collection is then pointed at the purchase's span object, so both track
					// a single state.
					LoadSpan.Attachments.Merge(attachments.LoadSpan);
					attachments.LoadSpan = LoadSpan.Attachments;
					// The list's items are always flagged read-only. The collection itself becomes
					// read-only only when the purchase is.
					attachments.IsListItemsReadOnly = true;

					if (IsReadOnly)
						attachments.IsReadOnly = true;
				}

				return attachments;
			}
			set
			{
				// Called before anything changes, so if it throws, the span state and the field
				// are left as they were.
				VerifyIsEditable();

				// During a load, the assignment is recorded as Loaded. Otherwise the span turns
				// Dirty when it was still UnLoaded or when a different collection object is
				// assigned. Reassigning the same object to an already loaded span leaves the state
				// unchanged, and assigning null still updates the state.
				PurchaseAttachmentCollection newValue = value;

				//Determine load span state.
				if (IsLoading)
					LoadSpan.Attachments.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.Attachments.State == LoadSpanState.UnLoaded || attachments != newValue)
					LoadSpan.Attachments.SetState(LoadSpanState.Dirty);

				//Wire up the new values.
				attachments = newValue;

				// A null value is stored as given; the next read of the property then creates an
				// empty collection in its place.
				if (attachments != null)
				{
					// Skipped when the collection already shares this span, as when the same
					// object is reassigned, so the span is never merged into itself.
					if (attachments.LoadSpan != LoadSpan.Attachments)
					{
						LoadSpan.Attachments.Merge(attachments.LoadSpan);
						attachments.LoadSpan = LoadSpan.Attachments;
					}

					// Reapplied on every assignment, because a collection passed in from outside
					// may not have these flags set.
					attachments.IsListItemsReadOnly = true;

					if (IsReadOnly)
						attachments.IsReadOnly = true;
				}

			}
		}

		#endregion

		#region PurchaseProducts

		/// <summary>
		/// Same load and wiring pattern as Attachments. AllProductsRecieved reads this property, so
		/// checking receipt can itself trigger a Fill.
		/// </summary>
		public PurchaseProductCollection PurchaseProducts
		{
			get
			{
				// For example, a saved purchase read for the first time with an UnLoaded product
				// span logs once, sets Load, and calls Fill before the null check below.
				if (!IsLoading && !IsNew && LoadSpan.PurchaseProducts.State == LoadSpanState.UnLoaded)
				{
					if (!LoadSpan.PurchaseProducts.Load)
					{
						LogLazyLoad();
						LoadSpan.PurchaseProducts.Load = true;
					}
					PurchaseService.Fill(this);
				}

				if (purchaseProducts == null)
				{
					// Reached for new purchases, and for saved ones where Fill did not assign a
					// collection.
					purchaseProducts = new PurchaseProductCollection();
					LoadSpan.PurchaseProducts.Merge(purchaseProducts.LoadSpan);
					purchaseProducts.LoadSpan = LoadSpan.PurchaseProducts;
					purchaseProducts.IsListItemsReadOnly = true;

					if (IsReadOnly)
						purchaseProducts.IsReadOnly = true;
				}

				return purchaseProducts;
			}
			set
			{
				// Same guarded setter as Attachments: the editability check runs first, then the
				// span state, then the span wiring.
				VerifyIsEditable();

				PurchaseProductCollection newValue = value;

				//Determine load span state.
				if (IsLoading)
					LoadSpan.PurchaseProducts.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.PurchaseProducts.State == LoadSpanState.UnLoaded || purchaseProducts != newValue)
					LoadSpan.PurchaseProducts.SetState(LoadSpanState.Dirty);

				//Wire up the new values.
				purchaseProducts = newValue;

				if (purchaseProducts != null)
				{
					if (purchaseProducts.LoadSpan != LoadSpan.PurchaseProducts)
					{
						LoadSpan.PurchaseProducts.Merge(purchaseProducts.LoadSpan);
						purchaseProducts.LoadSpan = LoadSpan.PurchaseProducts;
					}

					purchaseProducts.IsListItemsReadOnly = true;

					if (IsReadOnly)
						purchaseProducts.IsReadOnly = true;
				}

			}
		}

		#endregion

		#region AssociatedChanges

		/// <summary>
		/// Associated changes use the same lazy-load and setter logic as Attachments, with their
		/// own span entry.
		/// </summary>
		[Auditable("Associated Changes", false, false, false, true, 11)]
		public ChangeCollection AssociatedChanges
		{
			//Lazy Loaded by &PurchaseID&, [LoadPurchase]
			//Derived From: Purchase
			//Parent Key(s): Purchase
			//Primary Key(s): SourceChangeID
			//Load Method: PartialLoad
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.AssociatedChanges.State == LoadSpanState.UnLoaded)
				{
					if (!LoadSpan.AssociatedChanges.Load)
					{
						LogLazyLoad();
						LoadSpan.AssociatedChanges.Load = true;
					}
					PurchaseService.Fill(this);
				}

				// Guarantees a non-null result even when no changes are associated.
				if (associatedChanges == null)
				{
					associatedChanges = new ChangeCollection();
					LoadSpan.AssociatedChanges.Merge(associatedChanges.LoadSpan);
					associatedChanges.LoadSpan = LoadSpan.AssociatedChanges;
					associatedChanges.IsListItemsReadOnly = true;

					if (IsReadOnly)
						associatedChanges.IsReadOnly = true;
				}

				return associatedChanges;
			}
			set
			{
				VerifyIsEditable();

				ChangeCollection newValue = value;

				//Determine load span state.
				if (IsLoading)
					LoadSpan.AssociatedChanges.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.AssociatedChanges.State == LoadSpanState.UnLoaded || associatedChanges != newValue)
					LoadSpan.AssociatedChanges.SetState(LoadSpanState.Dirty);

				//Wire up the new values.
				associatedChanges = newValue;

				if (associatedChanges != null)
				{
					if (associatedChanges.LoadSpan != LoadSpan.AssociatedChanges)
					{
						LoadSpan.AssociatedChanges.Merge(associatedChanges.LoadSpan);
						associatedChanges.LoadSpan = LoadSpan.AssociatedChanges;
					}

					associatedChanges.IsListItemsReadOnly = true;

					if (IsReadOnly)
						associatedChanges.IsReadOnly = true;
				}

			}
		}

		#endregion

		#region AssociatedIncidents

		/// <summary>
		/// Associated incidents follow the identical pattern, keyed by their own span entry.
		/// </summary>
		[Auditable("Associated Incidents", false, false, false, true, 9)]
		public IncidentCollection AssociatedIncidents
		{
			//Lazy Loaded by &PurchaseID&, [LoadPurchase]
			//Derived From: Purchase
			//Parent Key(s): Purchase
			//Primary Key(s): SourceIncidentID
			//Load Method: PartialLoad
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.AssociatedIncidents.State == LoadSpanState.UnLoaded)
				{
					if (!LoadSpan.AssociatedIncidents.Load)
					{
						LogLazyLoad();
						LoadSpan.AssociatedIncidents.Load = true;
					}
					PurchaseService.Fill(this);
				}

				if (associatedIncidents == null)
				{
					associatedIncidents = new IncidentCollection();
					LoadSpan.AssociatedIncidents.Merge(associatedIncidents.LoadSpan);
					associatedIncidents.LoadSpan = LoadSpan.AssociatedIncidents;
					associatedIncidents.IsListItemsReadOnly = true;

					if (IsReadOnly)
						associatedIncidents.IsReadOnly = true;
				}

				return associatedIncidents;
			}
			set
			{
				VerifyIsEditable();

				IncidentCollection newValue = value;

				//Determine load span state.
				if (IsLoading)
					LoadSpan.AssociatedIncidents.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.AssociatedIncidents.State == LoadSpanState.UnLoaded || associatedIncidents != newValue)
					LoadSpan.AssociatedIncidents.SetState(LoadSpanState.Dirty);

				//Wire up the new values.
				associatedIncidents = newValue;

				if (associatedIncidents != null)
				{
					if (associatedIncidents.LoadSpan != LoadSpan.AssociatedIncidents)
					{
						LoadSpan.AssociatedIncidents.Merge(associatedIncidents.LoadSpan);
						associatedIncidents.LoadSpan = LoadSpan.AssociatedIncidents;
					}

					associatedIncidents.IsListItemsReadOnly = true;

					if (IsReadOnly)
						associatedIncidents.IsReadOnly = true;
				}

			}
		}

		#endregion

		#region AssociatedProblems

		/// <summary>
		/// Associated problems follow the identical pattern, keyed by their own span entry.
		/// </summary>
		[Auditable("Associated Problems", false, false, false, true, 10)]
		public ProblemCollection AssociatedProblems
		{
			//Lazy Loaded by &PurchaseID&, [LoadPurchase]
			//Derived From: Purchase
			//Parent Key(s): Purchase
			//Primary Key(s): SourceProblemID
			//Load Method: PartialLoad
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.AssociatedProblems.State == LoadSpanState.UnLoaded)
				{
					if (!LoadSpan.AssociatedProblems.Load)
					{
						LogLazyLoad();
						LoadSpan.AssociatedProblems.Load = true;
					}
					PurchaseService.Fill(this);
				}

				if (associatedProblems == null)
				{
					associatedProblems = new ProblemCollection();
					LoadSpan.AssociatedProblems.Merge(associatedProblems.LoadSpan);
					associatedProblems.LoadSpan = LoadSpan.AssociatedProblems;
					associatedProblems.IsListItemsReadOnly = true;

					if (IsReadOnly)
						associatedProblems.IsReadOnly = true;
				}

				return associatedProblems;
			}
			set
			{
				VerifyIsEditable();

				ProblemCollection newValue = value;

				//Determine load span state.
				if (IsLoading)
					LoadSpan.AssociatedProblems.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.AssociatedProblems.State == LoadSpanState.UnLoaded || associatedProblems != newValue)
					LoadSpan.AssociatedProblems.SetState(LoadSpanState.Dirty);

				//Wire up the new values.
				associatedProblems = newValue;

				if (associatedProblems != null)
				{
					if (associatedProblems.LoadSpan != LoadSpan.AssociatedProblems)
					{
						LoadSpan.AssociatedProblems.Merge(associatedProblems.LoadSpan);
						associatedProblems.LoadSpan = LoadSpan.AssociatedProblems;
					}

					associatedProblems.IsListItemsReadOnly = true;

					if (IsReadOnly)
						associatedProblems.IsReadOnly = true;
				}

			}
		}

		#endregion

		#region AssociatedPurchases

		/// <summary>
		/// Associated purchases follow the identical pattern; the collection holds other Purchase
		/// objects, each with its own spans.
		/// </summary>
		[Auditable("Associated Purchases", false, false, false, true, 14)]
		public PurchaseCollection AssociatedPurchases
		{
			//Lazy Loaded by &PurchaseID&, [LoadPurchase]
			//Derived From: Purchase
			//Parent Key(s): Purchase
			//Primary Key(s): PurchaseID, RequestID
			//Load Method: PartialLoad
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.AssociatedPurchases.State == LoadSpanState.UnLoaded)
				{
					if (!LoadSpan.AssociatedPurchases.Load)
					{
						LogLazyLoad();
						LoadSpan.AssociatedPurchases.Load = true;
					}
					PurchaseService.Fill(this);
				}

				if (associatedPurchases == null)
				{
					associatedPurchases = new PurchaseCollection();
					LoadSpan.AssociatedPurchases.Merge(associatedPurchases.LoadSpan);
					associatedPurchases.LoadSpan = LoadSpan.AssociatedPurchases;
					associatedPurchases.IsListItemsReadOnly = true;

					if (IsReadOnly)
						associatedPurchases.IsReadOnly = true;
				}

				return associatedPurchases;
			}
			set
			{
				VerifyIsEditable();

				PurchaseCollection newValue = value;

				//Determine load span state.
				if (IsLoading)
					LoadSpan.AssociatedPurchases.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.AssociatedPurchases.State == LoadSpanState.UnLoaded || associatedPurchases != newValue)
					LoadSpan.AssociatedPurchases.SetState(LoadSpanState.Dirty);

				//Wire up the new values.
				associatedPurchases = newValue;

				if (associatedPurchases != null)
				{
					if (associatedPurchases.LoadSpan != LoadSpan.AssociatedPurchases)
					{
						LoadSpan.AssociatedPurchases.Merge(associatedPurchases.LoadSpan);
						associatedPurchases.LoadSpan = LoadSpan.AssociatedPurchases;
					}

					associatedPurchases.IsListItemsReadOnly = true;

					if (IsReadOnly)
						associatedPurchases.IsReadOnly = true;
				}

			}
		}

		#endregion

		#region Assets

		/// <summary>
		/// Same pattern. The conversion operator assigns this through the setter, which moves the
		/// span off UnLoaded, so its following Add calls do not trigger a Fill.
		/// </summary>
		[Auditable("Assets", false, false, false, true, 12)]
		public AssetCollection Assets
		{
			//Lazy Loaded by &PurchaseID&, [LoadPurchase]
			//Derived From: Purchase
			//Parent Key(s): Purchase
			//Primary Key(s): AssetID
			//Load Method: PartialLoad
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Assets.State == LoadSpanState.UnLoaded)
				{
					if (!LoadSpan.Assets.Load)
					{
						LogLazyLoad();
						LoadSpan.Assets.Load = true;
					}
					PurchaseService.Fill(this);
				}

				if (assets == null)
				{
					assets = new AssetCollection();
					LoadSpan.Assets.Merge(assets.LoadSpan);
					assets.LoadSpan = LoadSpan.Assets;
					assets.IsListItemsReadOnly = true;

					if (IsReadOnly)
						assets.IsReadOnly = true;
				}

				return assets;
			}
			set
			{
				VerifyIsEditable();

				AssetCollection newValue = value;

				//Determine load span state.
				if (IsLoading)
					LoadSpan.Assets.SetState(LoadSpanState.Loaded);
				else if (LoadSpan.Assets.State == LoadSpanState.UnLoaded || assets != newValue)
					LoadSpan.Assets.SetState(LoadSpanState.Dirty);

				//Wire up the new values.
				assets = newValue;

				if (assets != null)
				{
					if (assets.LoadSpan != LoadSpan.Assets)
					{
						LoadSpan.Assets.Merge(assets.LoadSpan);
						assets.LoadSpan = LoadSpan.Assets;
					}

					assets.IsListItemsReadOnly = true;

					if (IsReadOnly)
						assets.IsReadOnly = true;
				}

			}
		}

		#endregion

		public bool IsRequest
		{
			get
			{
				// A purchase counts as a request while it has an approval workflow running, while
				// it is unsaved, or while no approval action is recorded on it yet (ApprovalState
				// Null). Only when none of these apply is it an order.
				return IsPendingApproval || IsNew || ApprovalState == ApprovalRequestAction.Null;
			}
		}

		/// <summary>
		/// Recomputed on each read from IsRequest. A new purchase is always titled a request, and
		/// the title switches to order only once an approval action is recorded and no approval
		/// workflow is pending.
		/// </summary>
		public string Title
		{
			get
			{
				if (IsRequest)
					return "Purchase Request";

				return "Purchase Order";
			}
		}

		#region BillTo

		[Auditable("Bill To", true, false, false, false, 6)]
		public string BillTo
		{
			// The customer takes precedence over the representative: if both are saved (not new),
			// the customer's name is shown. Unassigned is returned when neither is.
			get
			{
				if (!CustomerBillTo.IsNew)
					return CustomerBillTo.DisplayName;

				if (!RepBillTo.IsNew)
					return RepBillTo.DisplayName;
             
				return "Unassigned";
			}
		}

        /// <summary>
        /// Same precedence as BillTo, but returns the entity itself, or null when neither party is
        /// saved, so callers must handle null where BillTo would show Unassigned.
        /// </summary>
        public EntityBase BillToEntity
        {
            get
            {
                if (!CustomerBillTo.IsNew)
                    return CustomerBillTo;

                if (!RepBillTo.IsNew)
                    return RepBillTo;

                return null;
            }
        }

		#endregion

		#region RequestedBy

		[Auditable("Requested By", true, false, false, false, 4)]
		public string RequestedBy
		{
			// Same customer-first rule as BillTo, applied to the requesting party.
			get
			{
				if (!CustomerRequestedBy.IsNew)
					return CustomerRequestedBy.DisplayName;

				if (!RepRequestedBy.IsNew)
					return RepRequestedBy.DisplayName;
               
				return "Unassigned";
			}
		}

        /// <summary>
        /// Returns null rather than a placeholder when neither requester is saved.
        /// </summary>
        public EntityBase RequestedByEntity
        {
            get
            {
                if (!CustomerRequestedBy.IsNew)
                    return CustomerRequestedBy;

                if (!RepRequestedBy.IsNew)
                    return RepRequestedBy;

                return null;
            }
        }

		#endregion

		#region Recipient

		[Auditable("Recipient", true, false, false, false, 5)]
		public string Recipient
		{
			// Same customer-first rule, applied to the recipient. The work-item Customer member
			// also uses CustomerRecipient, but without the representative fallback.
			get
			{
				if (!CustomerRecipient.IsNew)
					return CustomerRecipient.DisplayName;

				if (!RepRecipient.IsNew)
					return RepRecipient.DisplayName;
               
				return "Unassigned";
			}
		}

        /// <summary>
        /// Returns null when neither recipient is saved.
        /// </summary>
        public EntityBase RecipientEntity
        {
            get
            {
                if (!CustomerRecipient.IsNew)
                    return CustomerRecipient;

                if (!RepRecipient.IsNew)
                    return RepRecipient;

                return null;
            }
        }

		#endregion

        #region AllProductsRecieved

        public bool AllProductsRecieved
        {
            get
            {
                // An empty product list counts as not received, so a purchase with no products
                // never reports complete.
                if (PurchaseProducts.Count == 0)
                    return false;

                foreach (PurchaseProduct product in PurchaseProducts)
                {
                    // Each product must match exactly. For example, Quantity 5 with
                    // QuantityReceived 3 or 6 both return false; only 5 and 5 passes for that
                    // product.
                    if (product.Quantity != product.QuantityReceived)
                        return false;
                }

                return true;
            }
        }

        #endregion
        #region IsPendingApproval

        public virtual bool IsPendingApproval
        {
            get
            {
                // Pending exactly when a current approval workflow Guid is set. The property is
                // virtual, so an override also changes what IsRequest and Title report.
                return CurrentApprovalWorkflowGuid != Guid.Empty;
            }
        }

        #endregion

        #region PurchaseWorkflowGroups

        /// <summary>
        /// Same lazy-load pattern as the other collections, but it has no Auditable attribute and
        /// the conversion operator does not copy it.
        /// </summary>
        public PurchaseWorkflowGroupCollection PurchaseWorkflowGroups
        {
            //Load by GetCurrentApprovalState
            //Derived From: Purchase
            //Parent Key(s): Purchase
            //Primary Key(s): ApproverGroups, ApprovalState
            //Load Method: PartialLoad
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.PurchaseWorkflowGroups.State == LoadSpanState.UnLoaded)
                {
                    if (!LoadSpan.PurchaseWorkflowGroups.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.PurchaseWorkflowGroups.Load = true;
                    }
                    PurchaseService.Fill(this);
                }

                if (purchaseWorkflowGroups == null)
                {
                    purchaseWorkflowGroups = new PurchaseWorkflowGroupCollection();
                    LoadSpan.PurchaseWorkflowGroups.Merge(purchaseWorkflowGroups.LoadSpan);
                    purchaseWorkflowGroups.LoadSpan = LoadSpan.PurchaseWorkflowGroups;
                    purchaseWorkflowGroups.IsListItemsReadOnly = true;

                    if (IsReadOnly)
                        purchaseWorkflowGroups.IsReadOnly = true;
                }

                return purchaseWorkflowGroups;
            }
            set
            {
                VerifyIsEditable();

                PurchaseWorkflowGroupCollection newValue = value;

                //Determine load span state.
                if (IsLoading)
                    LoadSpan.PurchaseWorkflowGroups.SetState(LoadSpanState.Loaded);
                else if (LoadSpan.PurchaseWorkflowGroups.State == LoadSpanState.UnLoaded || purchaseWorkflowGroups != newValue)
                    LoadSpan.PurchaseWorkflowGroups.SetState(LoadSpanState.Dirty);

                //Wire up the new values.
                purchaseWorkflowGroups = newValue;

                if (purchaseWorkflowGroups != null)
                {
                    if (purchaseWorkflowGroups.LoadSpan != LoadSpan.PurchaseWorkflowGroups)
                    {
                        LoadSpan.PurchaseWorkflowGroups.Merge(purchaseWorkflowGroups.LoadSpan);
                        purchaseWorkflowGroups.LoadSpan = LoadSpan.PurchaseWorkflowGroups;
                    }

                    purchaseWorkflowGroups.IsListItemsReadOnly = true;

                    if (IsReadOnly)
                        purchaseWorkflowGroups.IsReadOnly = true;
                }

            }
        }

        #endregion

		#endregion

		#region Constructors

		/// <summary>
		/// The parameterless form passes identifier 0 to the base without a span. The other two
		/// pass a span, using PurchaseLoadSpan(false) when none is given.
		/// </summary>
		public Purchase() : base(0) { }
		public Purchase(int identifier) : base(identifier, new PurchaseLoadSpan(false)) { }
        public Purchase(int identifier, PurchaseLoadSpan purchaseLoadSpan) : base(identifier, purchaseLoadSpan) { }

		#endregion

		#region Conversion Operators

		/// <summary>
		/// Builds a purchase from the web-service message. Scalar fields are copied directly. Each
		/// referenced entity is recreated from its identifier alone, with a load span naming the
		/// fields to load for it. Child collections are rebuilt item by item using each element
		/// type's own explicit conversion. A reference that is null or has an identifier of zero or
		/// less is left at the purchase's default.
		/// </summary>
		public static explicit operator Purchase(WebServices.Entities.Purchase webServicePurchase)
		{
			// The collection assignments further down go through their property setters, so
			// VerifyIsEditable and the span-state rules apply to them.
			Purchase purchase = new Purchase(webServicePurchase.Identifier);

			purchase.Number = webServicePurchase.Number;
			purchase.CreatedDate = webServicePurchase.CreatedDate;
			purchase.ModifiedDate = webServicePurchase.ModifiedDate;
			purchase.ClosedDate = webServicePurchase.ClosedDate;
			purchase.ShortDescription = webServicePurchase.ShortDescription;
			purchase.RequestNumber = webServicePurchase.RequestNumber;
			purchase.Comments = webServicePurchase.Comments;
			purchase.CustomNumber = webServicePurchase.CustomNumber;
			purchase.AssociatedCost = webServicePurchase.AssociatedCost;
			
			//Don't hydrate PurchaseRequestType
			
			if (webServicePurchase.Status != null && webServicePurchase.Status.Identifier > 0)
			{
				// The status is created from its identifier only. Its span lists Label, Position
				// and EudLabel as the fields to load.
				PurchaseStatusLoadSpan purchaseStatusLoadSpan = new PurchaseStatusLoadSpan(false);
				purchaseStatusLoadSpan.Label.Load = true;
				purchaseStatusLoadSpan.Position.Load = true;
				purchaseStatusLoadSpan.EudLabel.Load = true;

				purchase.Status = new PurchaseStatus(webServicePurchase.Status.Identifier, purchaseStatusLoadSpan);
			}

			//Don't hydrate ApprovalState

			if (webServicePurchase.CustomerRequestedBy != null && webServicePurchase.CustomerRequestedBy.Identifier > 0)
			{
				// Each of the three customer references builds its own span object with the same
				// five fields, so no span is shared between them.
				CustomerLoadSpan customerLoadSpan = new CustomerLoadSpan(false);
				customerLoadSpan.FirstName.Load = true;
				customerLoadSpan.LastName.Load = true;
				customerLoadSpan.EmailAddress.Load = true;
				customerLoadSpan.Location.Load = true;
				customerLoadSpan.Phone.Load = true;

				purchase.CustomerRequestedBy = new Customer(webServicePurchase.CustomerRequestedBy.Identifier, customerLoadSpan);
			}

			if (webServicePurchase.CustomerRecipient != null && webServicePurchase.CustomerRecipient.Identifier > 0)
			{
				CustomerLoadSpan customerLoadSpan = new CustomerLoadSpan(false);
				customerLoadSpan.FirstName.Load = true;
				customerLoadSpan.LastName.Load = true;
				customerLoadSpan.EmailAddress.Load = true;
				customerLoadSpan.Location.Load = true;
				customerLoadSpan.Phone.Load = true;

				purchase.CustomerRecipient = new Customer(webServicePurchase.CustomerRecipient.Identifier, customerLoadSpan);
			}

			if (webServicePurchase.CustomerBillTo != null && webServicePurchase.CustomerBillTo.Identifier > 0)
			{
				CustomerLoadSpan customerLoadSpan = new CustomerLoadSpan(false);
				customerLoadSpan.FirstName.Load = true;
				customerLoadSpan.LastName.Load = true;
				customerLoadSpan.EmailAddress.Load = true;
				customerLoadSpan.Location.Load = true;
				customerLoadSpan.Phone.Load = true;

				purchase.CustomerBillTo = new Customer(webServicePurchase.CustomerBillTo.Identifier, customerLoadSpan);
			}

			// The cost center needs only its name and custom field collection identifier.
			if (webServicePurchase.CostCenter != null && webServicePurchase.CostCenter.Identifier > 0)
			{
				CostCenterLoadSpan costCenterLoadSpan = new CostCenterLoadSpan(false);
				costCenterLoadSpan.Name.Load = true;
				costCenterLoadSpan.CustomFieldCollectionIdentifier.Load = true;

				purchase.CostCenter = new CostCenter(webServicePurchase.CostCenter.Identifier, costCenterLoadSpan);
			}

			// The job function is reduced to its name.
			if (webServicePurchase.JobFunction != null && webServicePurchase.JobFunction.Identifier > 0)
			{
				JobFunctionLoadSpan jobFunctionLoadSpan = new JobFunctionLoadSpan(false);
				jobFunctionLoadSpan.Name.Load = true;

				purchase.JobFunction = new JobFunction(webServicePurchase.JobFunction.Identifier, jobFunctionLoadSpan);
			}

			//Don't hydrate RepBillTo from the web service

			//Don't hydrate RepRequestedBy from the web service message

			//Don't hydrate RepRecipient from the web service message

			if (webServicePurchase.SourceIncident != null && webServicePurchase.SourceIncident.Identifier > 0)
			{
				// The source incident asks for its creation date, number and issue description.
				IncidentLoadSpan incidentLoadSpan = new IncidentLoadSpan(false);
				incidentLoadSpan.CreatedDate.Load = true;
				incidentLoadSpan.Number.Load = true;
				incidentLoadSpan.IssueDescription.Load = true;

				purchase.SourceIncident = new Incident(webServicePurchase.SourceIncident.Identifier, incidentLoadSpan);
			}

			if (webServicePurchase.SourceProblem != null && webServicePurchase.SourceProblem.Identifier > 0)
			{
				// The source problem and source change ask for far more fields than the other
				// references, including their own Attachments.
				ProblemLoadSpan problemLoadSpan = new ProblemLoadSpan(false);
				problemLoadSpan.Number.Load = true;
				problemLoadSpan.CreatedDate.Load = true;
				problemLoadSpan.ModifiedDate.Load = true;
				problemLoadSpan.ClosedDate.Load = true;
				problemLoadSpan.ShortDescription.Load = true;
				problemLoadSpan.LongDescription.Load = true;
				problemLoadSpan.RootCause.Load = true;
				problemLoadSpan.WorkAround.Load = true;
				problemLoadSpan.Resolution.Load = true;
				problemLoadSpan.Category.Load = true;
				problemLoadSpan.Status.Load = true;
				problemLoadSpan.SourceIncident.Load = true;
				problemLoadSpan.SourcePurchase.Load = true;
				problemLoadSpan.Impact.Load = true;
				problemLoadSpan.Urgency.Load = true;
				problemLoadSpan.Attachments.Load = true;

				purchase.SourceProblem = new Problem(webServicePurchase.SourceProblem.Identifier, problemLoadSpan);
			}

			if (webServicePurchase.SourceChange != null && webServicePurchase.SourceChange.Identifier > 0)
			{
				// The change span flags dates, descriptive text, classification and source links,
				// so one load of the change brings all of them.
				ChangeLoadSpan changeLoadSpan = new ChangeLoadSpan(false);
				changeLoadSpan.Number.Load = true;
				changeLoadSpan.CreatedDate.Load = true;
				changeLoadSpan.ModifiedDate.Load = true;
				changeLoadSpan.ClosedDate.Load = true;
				changeLoadSpan.AuthorizationDate.Load = true;
				changeLoadSpan.ScheduleImplementationDate.Load = true;
				changeLoadSpan.ActualImplementationDate.Load = true;
				changeLoadSpan.ReviewDate.Load = true;
				changeLoadSpan.DueDate.Load = true;
				changeLoadSpan.Reason.Load = true;
				changeLoadSpan.Description.Load = true;
				changeLoadSpan.Results.Load = true;
				changeLoadSpan.ChangeType.Load = true;
				changeLoadSpan.Customer.Load = true;
				changeLoadSpan.Category.Load = true;
				changeLoadSpan.Status.Load = true;
				changeLoadSpan.SourceIncident.Load = true;
				changeLoadSpan.SourceProblem.Load = true;
				changeLoadSpan.SourcePurchase.Load = true;
				changeLoadSpan.Impact.Load = true;
				changeLoadSpan.Urgency.Load = true;
				changeLoadSpan.Attachments.Load = true;

				purchase.SourceChange = new Change(webServicePurchase.SourceChange.Identifier, changeLoadSpan);
			}

			if (webServicePurchase.SourceAsset != null && webServicePurchase.SourceAsset.Identifier > 0)
			{
				// The source asset asks for name, tag and serial number.
				AssetLoadSpan assetLoadSpan = new AssetLoadSpan(false);
				assetLoadSpan.Name.Load = true;
				assetLoadSpan.TagNumber.Load = true;
				assetLoadSpan.SerialNumber.Load = true;

				purchase.SourceAsset = new Asset(webServicePurchase.SourceAsset.Identifier, assetLoadSpan);
			}

			// Only a non-empty web collection replaces Attachments. When the list is null or
			// empty, the property is left as it was, and a later read may lazily load it from the
			// service.
			if (webServicePurchase.Attachments != null && webServicePurchase.Attachments.Count > 0)
			{
				// The setter has just moved the span to Loaded or Dirty, so the Add calls below,
				// which read the property back, do not trigger a Fill.
				purchase.Attachments = new PurchaseAttachmentCollection();

				foreach (WebServices.Entities.PurchaseAttachment webServiceAttachment in webServicePurchase.Attachments)
					purchase.Attachments.Add((PurchaseAttachment)webServiceAttachment);
			}

			// Products follow the same rule: they are replaced only when the message carries at
			// least one.
			if (webServicePurchase.PurchaseProducts != null && webServicePurchase.PurchaseProducts.Count > 0)
			{
				purchase.PurchaseProducts = new PurchaseProductCollection();

				foreach (WebServices.Entities.PurchaseProduct webServiceProduct in webServicePurchase.PurchaseProducts)
					purchase.PurchaseProducts.Add((PurchaseProduct)webServiceProduct);
			}

			// Assets follow the same rule. The source asset handled above is separate from this
			// list.
			if (webServicePurchase.Assets != null && webServicePurchase.Assets.Count > 0)
			{
				purchase.Assets = new AssetCollection();

				foreach (WebServices.Entities.Asset webServiceAsset in webServicePurchase.Assets)
					purchase.Assets.Add((Asset)webServiceAsset);
			}

			// The returned purchase has RepBillTo, RepRequestedBy, RepRecipient, ApprovalState and
			// PurchaseRequestType left unset by this conversion.
			return purchase;
		}

		#endregion

		#region Methods

		#region SetReadOnly

		/// <summary>
		/// Runs the base read-only step, then marks each collection already created. Collections
		/// created later pick up read-only through the IsReadOnly check in their getters.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();

			if (attachments != null)
				attachments.IsReadOnly = true;

			if (purchaseProducts != null)
				purchaseProducts.IsReadOnly = true;

			if (associatedIncidents != null)
				associatedIncidents.IsReadOnly = true;

			if (associatedProblems != null)
				associatedProblems.IsReadOnly = true;

			if (associatedChanges != null)
				associatedChanges.IsReadOnly = true;

			if (associatedPurchases != null)
				associatedPurchases.IsReadOnly = true;

			if (assets != null)
				assets.IsReadOnly = true;

			if (purchaseWorkflowGroups != null)
				purchaseWorkflowGroups.IsReadOnly = true;
		}

		#endregion

		/// <summary>
		/// Uses Number alone, so two purchases with the same Number print identically.
		/// </summary>
		public override string ToString()
		{
			return Number;
		}

		#endregion

		#region IWorkItem Members

		public string StatusLabel
		{
			// Reads Status.Label directly, so it depends on Status being assigned.
			get { return Status.Label; }
		}

		public string EntityName
		{
			// Gives Purchase Request or Purchase Order, by way of IsRequest.
			get { return Title; }
		}

		public EntityTypes EntityType
		{
			get { return EntityTypes.Purchase; }
		}

		public string DataKey
		{
			// The key is identifier, numeric entity type, source incident identifier and a fixed
			// 0. For example, purchase 42 with source incident 7 gives 42:T:7:0, where T is the
			// integer value of EntityTypes.Purchase.
			get { return string.Format("{0}:{1}:{2}:0", Identifier, (int)EntityType, SourceIncident.Identifier); }
		}

		public int PriorityInt
		{
			// Every purchase reports -1, in line with Priority returning IncidentPriority.Null.
			get { return -1; }
		}

		public Customer Customer
		{
			// The work-item customer is the recipient customer, not the requester or the bill-to
			// party.
			get { return CustomerRecipient; }
		}

		public Company Company
		{
			// Company, Assignee, ServiceContract and Category each return a new empty object on
			// every read, so two reads never yield the same reference.
			get { return new Company(); }
		}

		public SupportRepresentative Assignee
		{
			get { return new SupportRepresentative(); }
		}

		public IncidentPriority Priority
		{
			get { return IncidentPriority.Null; }
		}

		public ServiceContract ServiceContract
		{
			get { return new ServiceContract(); }
		}

		public bool IsCourtesyTicket
		{
			// Every purchase reports false.
			get { return false; }
		}

		public string Info
		{
			get { return ShortDescription; }
		}

		public Category Category
		{
			get { return new Category(); }
		}

		public PriorityTimelineEventCollection PriorityTimelineEvents
		{
			// Each timeline read returns a new empty collection, so items added to it are not kept
			// by the purchase.
			get { return new PriorityTimelineEventCollection(); }
		}

		public AssigneeTimelineEventCollection AssigneeTimelineEvents
		{
			get { return new AssigneeTimelineEventCollection(); }
		}

		public CategoryTimelineEventCollection CategoryTimelineEvents
		{
			get { return new CategoryTimelineEventCollection(); }
		}

		public StatusTimelineEventCollection StatusTimelineEvents
		{
			get { return new StatusTimelineEventCollection(); }
		}

		public IStatus IStatus
		{
			// Exposes Status through the IStatus interface without copying it.
			get { return Status; }
		}

		public string HtmlLink
		{
			// Delegates link building to PurchaseService, passing the whole purchase.
			get { return PurchaseService.GetPurchaseLink(this); }
		}

		public string Description
		{
			get { return ShortDescription; }
		}

		public string DescriptionSortExpression
		{
			// Names the ShortDescription field for sorting, matching what Description returns.
			get { return "ShortDescription"; }
		}

		public Guid Guid
		{
			get { return Guid.Empty; }
			set { guid = value; }
		}

		#endregion
	}
}
