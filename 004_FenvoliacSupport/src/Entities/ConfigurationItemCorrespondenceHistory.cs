/*
 * Correspondence-history entity for a configuration item. It adds the IHistoryContainer members
 * and an explicit conversion from the web-service type of the same name, with HistoryType
 * reporting the correspondence kind and TimeWorked fixed at zero.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Represents a ConfigurationItemCorrespondenceHistory entity object.
	/// </summary>
	public class ConfigurationItemCorrespondenceHistory : ConfigurationItemCorrespondenceHistoryBase, IHistoryContainer
	{
		#region Constructors

		public ConfigurationItemCorrespondenceHistory() : base() { }
		public ConfigurationItemCorrespondenceHistory(Int32 identifier) : base(identifier, new ConfigurationItemCorrespondenceHistoryLoadSpan(false)) { }
		public ConfigurationItemCorrespondenceHistory(Int32 identifier, ConfigurationItemCorrespondenceHistoryLoadSpan configurationItemCorrespondenceHistoryLoadSpan) : base(identifier, configurationItemCorrespondenceHistoryLoadSpan) { }

		#endregion

		#region Operator Overloads
		/// <summary>
		/// Only the identifier, CreatedDate and Entry are copied, so Owner and ConfigurationItem
		/// stay unset. The values pass through the base setters like any other write, so an Entry
		/// of " re: call " is stored as "re: call". A null source throws on its first member
		/// access.
		/// </summary>
		public static explicit operator ConfigurationItemCorrespondenceHistory(Fenvolia.cSupport.WebServices.Entities.ConfigurationItemCorrespondenceHistory webServiceConfigurationItemCorrespondenceHistory)
		{
			return new ConfigurationItemCorrespondenceHistory(webServiceConfigurationItemCorrespondenceHistory.Identifier) { CreatedDate = webServiceConfigurationItemCorrespondenceHistory.CreatedDate, Entry = webServiceConfigurationItemCorrespondenceHistory.Entry };
		}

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
			get { return (int)Fenvolia.cSupport.Enums.HistoryTypes.CorrespondenceHistory; }
		}

		public int TimeWorked
		{
			// Correspondence records no time worked, so reads give 0 and writes are ignored.
			get { return 0; }
// ReSharper disable ValueParameterNotUsed
			set { }
// ReSharper restore ValueParameterNotUsed

		}

		#endregion

	}
}
