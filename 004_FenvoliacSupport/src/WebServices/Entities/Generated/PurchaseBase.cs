/*
 * Abstract field-only base for a purchase. It holds number and request number, description and
 * comments, an associated cost starting at zero, and created, modified and closed dates. It also
 * holds the status, three customer roles, cost center and job function, the source incident,
 * problem, change and asset, the recipient's company, and collections of attachments, purchase
 * products and assets.
 */
#region

using System;
using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	public abstract class PurchaseBase
	{
		public int Identifier;

		public string Number;

		public string ShortDescription;

		public string RequestNumber;

		public decimal AssociatedCost = (decimal) 0.0;

		public string Comments;

		public string CustomNumber;

		public DateTime CreatedDate = DateTime.MinValue;

		public DateTime ModifiedDate = DateTime.MinValue;

		public DateTime ClosedDate = DateTime.MinValue;

		public PurchaseStatus Status;

		public Customer CustomerRequestedBy;

		public Customer CustomerRecipient;

		public Customer CustomerBillTo;

		public CostCenter CostCenter;

		public JobFunction JobFunction;

		public Incident SourceIncident;

		public Problem SourceProblem;

		public Change SourceChange;

		public Asset SourceAsset;

		public Company CustomerRecipientCompany;

		public PurchaseAttachmentCollection Attachments;

		public PurchaseProductCollection PurchaseProducts;

		public AssetCollection Assets;
	}
}
