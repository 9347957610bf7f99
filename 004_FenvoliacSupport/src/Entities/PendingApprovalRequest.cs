/*
 * Represents an approval request sent either to a customer or to a support representative, and
 * tied to one incident, change or purchase. The recipient is chosen by checking which of the two
 * stored references has been saved. The pending entity is kept as a type plus an identifier and is
 * rebuilt as a lightweight instance on every read.
 */
using System;

using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
	public class PendingApprovalRequest : Generated.PendingApprovalRequestBase
	{
		#region Constructors

		public PendingApprovalRequest() : base(0) { }
		public PendingApprovalRequest(int identifier) : base(identifier, new PendingApprovalRequestLoadSpan(false)) { }
		public PendingApprovalRequest(int identifier, PendingApprovalRequestLoadSpan pendingApprovalRequestLoadSpan) : base(identifier, pendingApprovalRequestLoadSpan) { }
		
		#endregion Constructors

		#region Properties
				
		public IApprover Recipient
		{
			get
			{
				// A stored customer takes priority; otherwise the rep is returned, even if it is
				// new as well. Before returning, the listed properties are flagged to load on the
				// chosen recipient's span.
				if (!CustomerRecipient.IsNew)
				{
					CustomerRecipient.LoadSpan.DisplayName.Load = true;
					CustomerRecipient.LoadSpan.EmailAddress.Load = true;
					return CustomerRecipient;
				}
				else
				{
					RepRecipient.LoadSpan.DisplayName.Load = true;
					RepRecipient.LoadSpan.EmailAddress.Load = true;
					RepRecipient.LoadSpan.PagerAddress.Load = true;
					return RepRecipient;
				}
			}
			
			set
			{
				// Only Customer and SupportRepresentative values are accepted; any other IApprover
				// type is ignored. Setting one side does not clear the other, so a stored customer
				// still wins in the getter.
				if (value is Customer)
					CustomerRecipient = (Customer) value;

				else if (value is SupportRepresentative)
					RepRecipient = (SupportRepresentative) value;
			}
		}

		public IWorkItem EntityPendingApproval
		{
			get 
			{
				// Each read builds a new instance that loads just Number, so two reads never
				// return the same object. Any other stored type returns null.
				if (EntityPendingApprovalType == EntityTypes.Incident)
					return new Incident(EntityPendingApprovalIdentifier, new IncidentLoadSpan(false){Number={Load=true}});
				else if (EntityPendingApprovalType == EntityTypes.Change)
					return new Change(EntityPendingApprovalIdentifier, new ChangeLoadSpan(false){Number={Load=true}});
				else if (EntityPendingApprovalType == EntityTypes.Purchase)
					return new Purchase(EntityPendingApprovalIdentifier, new PurchaseLoadSpan(false){Number={Load=true}}); 
				else return null;
			}
			set 
			{
				// A null value fails every type test and so throws ArgumentException before
				// Identifier is read. On success the type is set before the identifier.
				if (value is Incident)
					EntityPendingApprovalType = EntityTypes.Incident;
				else if (value is Change)
					EntityPendingApprovalType = EntityTypes.Change;
				else if (value is Purchase)
					EntityPendingApprovalType = EntityTypes.Purchase;
				else
					throw new System.ArgumentException("EntityRequiringApproval must be Incident, Change or Purchase");
				EntityPendingApprovalIdentifier = value.Identifier; 
			}
		}
		
		#endregion Properties

		#region Methods

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}

		#endregion Methods

	}
}
