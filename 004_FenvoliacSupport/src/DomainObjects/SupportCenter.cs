using System;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities;
using Fenvolia.Globalization;

namespace Fenvolia.cSupport.DomainObjects {
   
    /// <summary>
    /// Holds a name, a time zone and a default flag. IsDefault is a plain flag, and nothing here
    /// keeps it unique across centers.
    /// </summary>
    public class SupportCenter : EntityBase {

        #region Constructors

        /// <summary>
        /// Instantiate a new SupportCenter object.
        /// </summary>
        public SupportCenter() {
        } // SupportCenter

        /// <summary>
        /// Instantiate a new SupportCenter object, loaded with 
        /// the data from the database.
        /// </summary>
        public SupportCenter(Int32 identifier) : base(identifier) {
        } // SupportCenter

        #endregion

        #region Private Members

        /// <summary>
        /// Holds the value for the Name property.
        /// </summary>
        private String _name = null;

        private bool _isDefault;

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
            get { return _name; }
            set { _name = value; }
        } //  Name
        #endregion

        /// <summary>
        /// IsDefault starts false.
        /// </summary>
        public Boolean IsDefault {
            get { return _isDefault; }
            set { _isDefault = value; }
        }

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
        } //  TimeZone
        #endregion

        #endregion
    }
}
