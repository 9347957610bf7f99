/*
 * Audit-history entity for a configuration item. It adds the IHistoryContainer members to the
 * generated base: HistoryType reports the audit kind, and TimeWorked is fixed at zero.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Represents a ConfigurationItemAuditHistory entity object.
	/// </summary>
	public class ConfigurationItemAuditHistory : ConfigurationItemAuditHistoryBase, IHistoryContainer
	{
		#region Constructors

		public ConfigurationItemAuditHistory() : base() { }
		/// <summary>
		/// The load span passed here is a new one built with false, the same default the base
		/// builds for a null span.
		/// </summary>
		public ConfigurationItemAuditHistory(Int32 identifier) : base(identifier, new ConfigurationItemAuditHistoryLoadSpan(false)) { }
		public ConfigurationItemAuditHistory(Int32 identifier, ConfigurationItemAuditHistoryLoadSpan configurationItemAuditHistoryLoadSpan) : base(identifier, configurationItemAuditHistoryLoadSpan) { }

		#endregion

		#region Internal Methods

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
		#endregion

		#region IHistoryContainer Implementation
		public int HistoryType
		{
			get { return (int)Fenvolia.cSupport.Enums.HistoryTypes.AuditHistory; }
		}

		public int TimeWorked
		{
			// Audit entries carry no time, so reads give 0 and the setter drops its value.
			get { return 0; }
// ReSharper disable ValueParameterNotUsed
			set { }
// ReSharper restore ValueParameterNotUsed

		}

		#endregion

	}
}
