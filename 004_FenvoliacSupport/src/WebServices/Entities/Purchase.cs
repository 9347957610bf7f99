/*
 * Converts a data-layer purchase into the web-service purchase and adds display-only values:
 * status label, customer name, approval flag and a colon-joined list of workflow group GUIDs.
 * Identifier and EntityName are always copied. Each other field is copied only when its load span
 * has Load set or a state other than NotLoaded, so fields never requested keep their defaults.
 * Related records go through their own explicit casts and are skipped when the related entity is
 * new. Short description and comments are cleaned with HtmlUtility.RemoveInvalidHexValues.
 */
using System;
using System.Text;

using Fenvolia.cSupport.WebServices.Entities.Generated;
using cSupport = Fenvolia.cSupport.Entities.Generated;
using Fenvolia.Web;

namespace Fenvolia.cSupport.WebServices.Entities
{
	[Serializable]
	public class Purchase : PurchaseBase
	{
		/// <summary>
		/// Never assigned by the converter below, so it stays empty unless a caller sets it.
		/// </summary>
		public string Priority = string.Empty;

		#region Fields (7) 

		private string _requestedBy;
		private string _billTo;
	    private bool _isPendingApproval;
	    private string _customerName;
	    private string _header;
	    private string _footer;
	    /// <summary>
	    /// Holds the workflow group GUIDs joined by colons. It stays empty when the conversion does
	    /// not reach that step.
	    /// </summary>
	    public string WorkflowGroupGuids = string.Empty;

		#endregion Fields 

		#region Constructors (1) 

		public Purchase()
		{
		}

		#endregion Constructors 

		#region Properties (13) 

		public string RequestedBy
		{
			get { return _requestedBy; }
			set { _requestedBy = value; }
		}

		public string BillTo
		{
			get { return _billTo; }
			set { _billTo = value; }
		}

	    public string StatusLabel { get; set; }

		public string EntityName { get; set; }

		/// <summary>
		/// Returns ShortDescription and ignores assignments. Unlike Problem.Info it carries no
		/// XmlIgnore, so it is not excluded from XML serialization.
		/// </summary>
		public string Info
		{
			get { return ShortDescription; }
			set { }
		}

        public bool IsPendingApproval
        {
            get { return _isPendingApproval; }
            set { _isPendingApproval = value; }
        }

        public string CustomerName
        {
            get { return _customerName; }
            set { _customerName = value; }
        }

        /// <summary>
        /// Header and Footer are not filled by the converter; callers set them.
        /// </summary>
        public string Header
        {
            get { return _header; }
            set { _header = value; }
        }

        public string Footer
        {
            get { return _footer; }
            set { _footer = value; }
        }

		#endregion Properties 

		#region Operators (1) 

		public static explicit operator Purchase(
			Fenvolia.cSupport.Entities.Purchase purchaseEntity)
		{
			Purchase retobj = new Purchase();

			#region Simple Types

			retobj.Identifier = purchaseEntity.Identifier;
			retobj.EntityName = purchaseEntity.EntityName;

			// A field is copied if it was requested (Load) or already has a state other than
			// NotLoaded. With Load false and state NotLoaded, Number keeps its default.
			if (purchaseEntity.LoadSpan.Number.Load || purchaseEntity.LoadSpan.Number.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
			{
				retobj.Number = purchaseEntity.Number;
			}

			if (purchaseEntity.LoadSpan.CustomNumber.Load || purchaseEntity.LoadSpan.CustomNumber.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
			{
				retobj.CustomNumber = purchaseEntity.CustomNumber;
			}

			if (purchaseEntity.LoadSpan.CreatedDate.Load || purchaseEntity.LoadSpan.CreatedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
			{
				retobj.CreatedDate = purchaseEntity.CreatedDate;
			}

			if (purchaseEntity.LoadSpan.ModifiedDate.Load || purchaseEntity.LoadSpan.ModifiedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
			{
				retobj.ModifiedDate = purchaseEntity.ModifiedDate;
			}

			if (purchaseEntity.LoadSpan.ClosedDate.Load || purchaseEntity.LoadSpan.ClosedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
			{
				retobj.ClosedDate = purchaseEntity.ClosedDate;
			}

			if (purchaseEntity.LoadSpan.ShortDescription.Load || purchaseEntity.LoadSpan.ShortDescription.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
			{
				// Only ShortDescription and Comments are cleaned; BillTo, RequestedBy and
				// RequestNumber are copied as they are.
				retobj.ShortDescription = HtmlUtility.RemoveInvalidHexValues(purchaseEntity.ShortDescription);
			}

            if (purchaseEntity.LoadSpan.RequestNumber.Load || purchaseEntity.LoadSpan.RequestNumber.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
			{
				retobj.RequestNumber = purchaseEntity.RequestNumber;
			}

			if (purchaseEntity.LoadSpan.Comments.Load || purchaseEntity.LoadSpan.Comments.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
			{
				retobj.Comments = HtmlUtility.RemoveInvalidHexValues(purchaseEntity.Comments);
			}

			if (purchaseEntity.LoadSpan.AssociatedCost.Load || purchaseEntity.LoadSpan.AssociatedCost.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
			{
				retobj.AssociatedCost = purchaseEntity.AssociatedCost;
			}

			if (purchaseEntity.LoadSpan.BillTo.Load || purchaseEntity.LoadSpan.BillTo.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
			{
				retobj.BillTo = purchaseEntity.BillTo;
			}

			if (purchaseEntity.LoadSpan.RequestedBy.Load || purchaseEntity.LoadSpan.RequestedBy.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
			{
				retobj.RequestedBy = purchaseEntity.RequestedBy;
			}

            // This relation ignores the Load flag. It needs both a state other than NotLoaded and
            // a company that is not new.
            if (purchaseEntity.LoadSpan.CustomerRecipientCompany.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded &&
                !purchaseEntity.CustomerRecipientCompany.IsNew)
            {
                retobj.CustomerRecipientCompany = (Company)purchaseEntity.CustomerRecipientCompany;
            }
            if (purchaseEntity.LoadSpan.IsPendingApproval.Load || purchaseEntity.LoadSpan.IsPendingApproval.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
            {
                retobj.IsPendingApproval = purchaseEntity.IsPendingApproval;
            }
			#endregion
			
			#region Complex Types

			// The gate tests the Load flag of Status.EudLabel but the state of Status itself. The
			// status is converted by the PurchaseStatus cast, then its EudLabel is overwritten: a
			// blank or whitespace-only EudLabel falls back to Label, and StatusLabel repeats the
			// chosen text.
			if(purchaseEntity.LoadSpan.Status.EudLabel.Load || purchaseEntity.LoadSpan.Status.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
			{
                if (!purchaseEntity.Status.IsNew)
                {
                    retobj.Status = (PurchaseStatus)purchaseEntity.Status;
                    retobj.Status.EudLabel = (purchaseEntity.Status.EudLabel.Trim().Length == 0 ? purchaseEntity.Status.Label : purchaseEntity.Status.EudLabel);
                    retobj.StatusLabel = retobj.Status.EudLabel;
                }
			}

			// The relations below share one rule: the span must be requested or loaded, and a new
			// related entity is skipped.
			if (purchaseEntity.LoadSpan.CustomerRequestedBy.Load || 
                purchaseEntity.LoadSpan.CustomerRequestedBy.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
			{
                if (!purchaseEntity.CustomerRequestedBy.IsNew)
                {
                    retobj.CustomerRequestedBy = (Customer)purchaseEntity.CustomerRequestedBy;
                }
			}

            if (purchaseEntity.LoadSpan.CustomerRecipient.Load || 
                purchaseEntity.LoadSpan.CustomerRecipient.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
            {
                if (!purchaseEntity.CustomerRecipient.IsNew)
                {
                    retobj.CustomerRecipient = (Customer)purchaseEntity.CustomerRecipient;
                }
            }

			if (purchaseEntity.LoadSpan.CustomerBillTo.Load || 
                purchaseEntity.LoadSpan.CustomerBillTo.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
			{
                if (!purchaseEntity.CustomerBillTo.IsNew)
                {
                    retobj.CustomerBillTo = (Customer)purchaseEntity.CustomerBillTo;
                }
			}

			if (purchaseEntity.LoadSpan.CostCenter.Load || 
                purchaseEntity.LoadSpan.CostCenter.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
			{
                if (!purchaseEntity.CostCenter.IsNew)
                {
                    retobj.CostCenter = (CostCenter)purchaseEntity.CostCenter;
                }
			}

			if (purchaseEntity.LoadSpan.JobFunction.Load || 
                purchaseEntity.LoadSpan.JobFunction.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
			{
                if (!purchaseEntity.JobFunction.IsNew)
                {
                    retobj.JobFunction = (JobFunction)purchaseEntity.JobFunction;
                }
			}


			
			if (purchaseEntity.LoadSpan.SourceIncident.Load ||
				purchaseEntity.LoadSpan.SourceIncident.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
			{
                if (!purchaseEntity.SourceIncident.IsNew)
                {
                    retobj.SourceIncident = (Incident) purchaseEntity.SourceIncident;
                }
		    }


            if (purchaseEntity.LoadSpan.SourceProblem.Load ||
                purchaseEntity.LoadSpan.SourceProblem.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
            {
                if (!purchaseEntity.SourceProblem.IsNew)
                {
                    // Problem's cast applies its own load-span checks to the problem's relations.
                    retobj.SourceProblem = (Problem)purchaseEntity.SourceProblem;
                }
            }


            if (purchaseEntity.LoadSpan.SourceChange.Load ||
                purchaseEntity.LoadSpan.SourceChange.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
            {
                if (!purchaseEntity.SourceChange.IsNew)
                {
                    retobj.SourceChange = (Change)purchaseEntity.SourceChange;
                }
            }


            if (purchaseEntity.LoadSpan.SourceAsset.Load ||
                purchaseEntity.LoadSpan.SourceAsset.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
            {
                if (!purchaseEntity.SourceAsset.IsNew)
                {
                    retobj.SourceAsset = (Asset)purchaseEntity.SourceAsset;
                }
            }

			if (purchaseEntity.LoadSpan.Attachments.Load || 
                purchaseEntity.LoadSpan.Attachments.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
			{

                // The collection is created only when the list has items. With zero items the loop
                // adds nothing and this converter leaves Attachments unassigned. PurchaseProducts
                // and Assets below follow the same pattern.
                if (purchaseEntity.Attachments.Count > 0)
                {
                    retobj.Attachments = new Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseAttachmentCollection();
                }

                foreach (Fenvolia.cSupport.Entities.PurchaseAttachment attachmentEntity in purchaseEntity.Attachments)
				{
					retobj.Attachments.Add((PurchaseAttachment)attachmentEntity);
				}
			}

			if (purchaseEntity.LoadSpan.PurchaseProducts.Load || 
                purchaseEntity.LoadSpan.PurchaseProducts.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
			{
                if (purchaseEntity.PurchaseProducts.Count > 0)
                {
                    retobj.PurchaseProducts = new Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseProductCollection();
                }

                foreach (Fenvolia.cSupport.Entities.PurchaseProduct purchaseProductEntity in purchaseEntity.PurchaseProducts)
				{
					retobj.PurchaseProducts.Add((PurchaseProduct)purchaseProductEntity);
				}
			}

			if (purchaseEntity.LoadSpan.Assets.Load || 
                purchaseEntity.LoadSpan.Assets.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
			{
                if (purchaseEntity.Assets.Count > 0)
                {
                    retobj.Assets = new Fenvolia.cSupport.WebServices.Entities.Collections.AssetCollection();
                }

                foreach (Fenvolia.cSupport.Entities.Asset assetEntity in purchaseEntity.Assets)
				{
					retobj.Assets.Add((Asset)assetEntity);
				}
			}
            // Evaluated as Load || (loaded state && not new). A set Load flag alone reads
            // DisplayName even for a new recipient, while a loaded state also needs an existing
            // recipient.
            if (purchaseEntity.LoadSpan.CustomerRecipient.DisplayName.Load ||
                (purchaseEntity.LoadSpan.CustomerRecipient.DisplayName.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded &&
                !purchaseEntity.CustomerRecipient.IsNew))
            {
                retobj.CustomerName = purchaseEntity.CustomerRecipient.DisplayName;
            }

            // Entered when the GUID span's Load flag is set, or when its state is loaded and at
            // least one workflow group exists.
            if (purchaseEntity.LoadSpan.PurchaseWorkflowGroups.WorkflowGroupGuid.Load ||
                (purchaseEntity.LoadSpan.PurchaseWorkflowGroups.WorkflowGroupGuid.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded &&
                purchaseEntity.PurchaseWorkflowGroups.Count > 0))
            {
                StringBuilder wgGuids = new StringBuilder(string.Empty);
                foreach (Fenvolia.cSupport.Entities.PurchaseWorkflowGroup pwg in purchaseEntity.PurchaseWorkflowGroups)
                {
                    // Each GUID is written followed by a colon, so groups A and B give "A:B:".
                    wgGuids.AppendFormat("{0}:", pwg.WorkflowGroupGuid.ToString());
                }
                // TrimEnd removes the trailing colon, giving "A:B". With no groups the result is
                // an empty string.
                retobj.WorkflowGroupGuids = wgGuids.ToString().TrimEnd(':');
            }
            
			#endregion

			return retobj;
		}
		#endregion
	}
}
