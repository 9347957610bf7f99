using System;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities
{

    /// <summary>
    /// Inherits from <see cref="Fenvolia.cSupport.Entities.Generated.ConfigurationItemWorkHistoryBase" />.  Represents a ConfigurationItemWorkHistory.
    /// </summary>
    /// <seealso cref="EntityBase" />
	public class ConfigurationItemWorkHistory : Fenvolia.cSupport.Entities.Generated.ConfigurationItemWorkHistoryBase, IHistoryContainer
    {
        #region Constructors
        /// <summary>
        /// Initializes a ConfigurationItemWorkHistory by default values.
        /// </summary>
        public ConfigurationItemWorkHistory() : base(default(int))
        {
        }

        /// <summary>
        /// Initializes a ConfigurationItemWorkHistory by identifier.
        /// </summary>
        public ConfigurationItemWorkHistory(int identifier)
            : base(identifier, new Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemWorkHistoryLoadSpan(false))
        {
        }

        /// <summary>
        /// Initializes a ConfigurationItemWorkHistory by identifier and indicates whether to fully load.
        /// By setting load to false, many entities can be loaded quickly with minimal information which is
        /// useful when it is known that the full entity information will not be needed.
        /// </summary>
        public ConfigurationItemWorkHistory(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemWorkHistoryLoadSpan configurationItemWorkHistoryLoadSpan)
            : base(identifier, configurationItemWorkHistoryLoadSpan)
        {
        }
        #endregion

        #region IHistoryContainer Properties

        /// <summary>
        /// Fixed for every instance; it depends on no field.
        /// </summary>
        public int HistoryType
        {
            get { return 2; }
        }

        /// <summary>
        /// IHistoryContainer interface.
        /// Returns no time worked.
        /// </summary>
        public int TimeWorked
        {
            // TimeSpan.Zero has 0 total minutes, so this always returns 0.
            get { return (int)TimeSpan.Zero.TotalMinutes; }
            // Assignments are discarded; reading back still gives 0.
            set { }
        }
        #endregion
       
        #region Overrides
        internal override void SetReadOnly()
        {
            // Adds nothing beyond the base cascade over Owner and ConfigurationItem.
            base.SetReadOnly();
        }
        #endregion
        
    }

}
