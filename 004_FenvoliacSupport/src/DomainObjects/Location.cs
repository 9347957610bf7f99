using System;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities;
using Fenvolia.Globalization;

namespace Fenvolia.cSupport.DomainObjects {
    /// <summary>
    /// Represents a location of an CompanyAdmin.
    /// </summary>
    public class Location : EntityBase {
        #region Constructors

        #region public Location()
        /// <summary>
        /// Instantiates a new Location object.
        /// </summary>
        public Location() {
        } // Location()
        #endregion

		#region public Location(Int32 eid)
		/// <summary>
		/// Instantiate a new Location object, loaded with 
		/// the data from the database.
		/// </summary>
		public Location(Int32 identifier) : base(identifier) {
		}
		#endregion

        #endregion

        #region Private Members

        /// <summary>
        /// Holds the value for the Name property.
        /// </summary>
        private String _name = null;

        /// <summary>
        /// Holds the value for the TimeZone property.
        /// </summary>
        private WorldTimeZoneInfo _timeZone;

        #endregion

        #region Public Properties

        #region public string Name { get; set; }
        /// <summary>
        /// Gets and sets the Name property.
        /// </summary>
        public String Name {
            // Name starts null, not empty.
            get { return _name; }
            set { _name = value; }
        }  // Name property
        #endregion

        #region public WorldTimeZoneInfo TimeZone { get; set; }
        /// <summary>
        /// Gets and sets the TimeZone property.
        /// </summary>
        public WorldTimeZoneInfo TimeZone {
            get {
                // When no zone has been assigned, the first read stores
                // WorldTimeZone.LocalTimeZone, and later reads return that same object. Assigning
                // null restores this default on the next read.
                if (_timeZone == null) {
                    _timeZone = WorldTimeZone.LocalTimeZone;
                }
                return _timeZone;
            }
            set { _timeZone = value; }
        }  // TimeZone property
        #endregion

        #endregion
    }
}
