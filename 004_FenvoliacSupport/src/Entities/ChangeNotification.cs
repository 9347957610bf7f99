/*
 * Extends the generated change-notification entity with working fields used around approvals,
 * escalation and e-mail delivery. These fields are plain backing fields. Unlike the inherited
 * properties, their setters do not call VerifyIsEditable and do not touch the load span, so they
 * stay writable after SetReadOnly and are never filled by lazy loading. The constructors only
 * decide which identifier and load span reach the base class.
 */
using System;
using System.Collections.Generic;

using Fenvolia.Globalization;

namespace Fenvolia.cSupport.Entities {
	public class ChangeNotification : Fenvolia.cSupport.Entities.Generated.ChangeNotificationBase {
		private string approvalComment;
		private IApprover approvalApprover;
		private SupportRepresentative approvalApproverOverrider;
		private ApprovalCycleNotificationOrderType approvalCycleNotificationOrder;
		private ApprovalCycle approvalCycle;
		private List<IApprover> approvers;
		private string emailSenderAddress;
		private bool sendNotificationToSender;
		private bool sendNotificationToAssignee;
		/// <summary>
		/// Stays at DateTime.MinValue until a caller assigns an escalation date.
		/// </summary>
		private DateTime _nextEscalationDate = DateTime.MinValue;
		private WorldTimeZoneInfo _currentRepTimeZone;

		/// <summary>
		/// Identifier 0 with no span; the base constructor then creates a default span with loading
		/// off.
		/// </summary>
		public ChangeNotification()
			: base(0) {
		}
		/// <summary>
		/// Supplies an explicit span with loading off; the base builds its own span instance from
		/// it rather than keeping this one.
		/// </summary>
		public ChangeNotification(int identifier)
			: base(identifier, new Fenvolia.cSupport.Entities.LoadSpans.ChangeNotificationLoadSpan(false)) {
		}
		public ChangeNotification(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ChangeNotificationLoadSpan changeNotificationLoadSpan)
			: base(identifier, changeNotificationLoadSpan) {
		}

		public DateTime NextEscalationDate {
			get { return _nextEscalationDate; }
			set { _nextEscalationDate = value; }
		}
		public string EmailSenderAddress {
			// A null address is replaced with an empty string on first read and stored, so this
			// getter never returns null.
			get { return emailSenderAddress ?? (emailSenderAddress = string.Empty); }
			set { emailSenderAddress = value; }
		}
		public WorldTimeZoneInfo CurrentRepTimeZone {
			get { return _currentRepTimeZone; }
			set { _currentRepTimeZone = value; }
		}
		public string ApprovalComment {
			get {
				if (this.approvalComment == null) {
					this.approvalComment = String.Empty;
				}
				return this.approvalComment;
			}
			set {
				this.approvalComment = value;
			}
		}
		public IApprover ApprovalApprover {
			get { return this.approvalApprover; }
			set { this.approvalApprover = value; }
		}
		public SupportRepresentative ApprovalApproverOverrider {
			get {
				// When unset, a fresh SupportRepresentative is created on first read. It is not
				// attached to any load span or made read-only, unlike the inherited representative
				// properties.
				if (this.approvalApproverOverrider == null) {
					this.approvalApproverOverrider = new SupportRepresentative();
				}
				return this.approvalApproverOverrider;
			}
			set { this.approvalApproverOverrider = value; }
		}
		public ApprovalCycleNotificationOrderType ApprovalCycleNotificationOrder {
			get { return this.approvalCycleNotificationOrder; }
			set { this.approvalCycleNotificationOrder = value; }
		}
		public ApprovalCycle ApprovalCycle {
			get { return this.approvalCycle; }
			set { this.approvalCycle = value; }
		}
		/// <summary>
		/// There is no default list, so this returns null until a list is assigned.
		/// </summary>
		public List<IApprover> Approvers {
			get { return this.approvers; }
			set { this.approvers = value; }
		}
		public bool SendNotificationToSender {
			get { return (this.sendNotificationToSender); }
			set { this.sendNotificationToSender = value; }
		}
		public bool SendNotificationToAssignee {
			get { return (this.sendNotificationToAssignee); }
			set { this.sendNotificationToAssignee = value; }
		}

		/// <summary>
		/// Only delegates to the base; none of the extra fields above are locked or cascaded.
		/// </summary>
		internal override void SetReadOnly() {
			base.SetReadOnly();
		}
	}
}
