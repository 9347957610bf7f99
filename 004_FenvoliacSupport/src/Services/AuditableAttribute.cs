using System;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Auditable properties that should be audited should be marked with this attribute. This way the auditor can easily find all properties that need to be audited.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class AuditableAttribute : Attribute
    {
        /// <summary>
        /// Every field is set only by the constructor, so the attribute's metadata is fixed once it
        /// is applied to a property.
        /// </summary>
        private Boolean _recordInitialValue;
        private Boolean _compareAsDate;
        private Boolean _isEntityCollection;
        /// <summary>
        /// The order is stored as given and exposed through AuditOrder. There is no range or
        /// uniqueness check across properties.
        /// </summary>
        private int _order;
        private Boolean _showTimeAndDate;
        /// <summary>
        /// Initializes a new instance of AuditableAttribute for the only audited property of an
        /// entity: its audit order is 0, which no other property of the entity then shares.
        /// </summary>
        /// <param name="displayName">The name to use to describe the action that took place upon
        ///                           value change of the entity's property.</param>
        public AuditableAttribute(string displayName)
            : this(displayName, 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of AuditableAttribute with all the meta information specified by the developer. This will be used by the auditor when it comes time to retrieve the events. 
        /// </summary>
        /// <param name="displayName">The name to use to describe the action that took place upon
        ///                           value change of the entity's property.</param>
        /// <param name="order">Order the audits should be added to the event.</param>
        public AuditableAttribute(string displayName,                               
                                  int order)
            : this(displayName,
                    false,
                    false,
                    false,
                    false,
                    order)
        {
            
        }

        /// <summary>
        /// Initializes a new instance of AuditableAttribute with all the meta information specified by the developer. This will be used by the auditor when it comes time to retrieve the events. 
        /// </summary>
        /// <param name="displayName">The name to use to describe the action that took place upon value change of the entity's property.</param>
        /// <param name="recordInitialValue">When true, initial value is recorded to event.</param>
        /// <param name="compareAsDate">When true,the value recorded in the event is a date.</param>
        /// <param name="order">order the audits should be added to the event.</param>
        public AuditableAttribute(string displayName,                           
                                    Boolean recordInitialValue,
                                    Boolean compareAsDate,
                                    int order)
            : this(displayName,
                   recordInitialValue,
                   compareAsDate,
                   false,
                   false,
                   order)
        {
            
        }
        /// <summary>
        /// Every constructor ends in the six-argument one, which always overwrites this default. A
        /// null displayName therefore stays null.
        /// </summary>
        private string _displayName = string.Empty;

        /// <summary>
        /// Initializes a new instance of AuditableAttribute with all the meta information specified by the developer. This will be used by the auditor when it comes time to retrieve the events. 
        /// </summary>
        /// <param name="displayName">The name to use to describe the action that took place upon
        ///                           value change of the entity's property.</param>
        /// <param name="recordInitialValue">When true, initial value is recorded to event.</param>
        /// <param name="compareAsDate">When true, the value recorded in the event is a date.</param>
        /// <param name="showDateAndTime">When display name is a date, show date and time instead of just date.</param>
        /// <param name="isEntityCollection">Indicates the auditable property is an entity collection, and
        ///                         additional processing needs to take place.</param>
        /// <param name="order">Order the audits should be added to the event.</param>
        public AuditableAttribute(string displayName,
                                    Boolean recordInitialValue,
                                    Boolean compareAsDate,
                                    Boolean showDateAndTime,
                                    Boolean isEntityCollection,
                                    int order)
        
        {
            // The two shorter constructors pass false for both showDateAndTime and
            // isEntityCollection. The two-argument one also passes false for recordInitialValue
            // and compareAsDate.
            _displayName = displayName;
            _recordInitialValue = recordInitialValue;
            _compareAsDate = compareAsDate;
            _isEntityCollection = isEntityCollection;
            _order = order;
            // The showDateAndTime argument is stored in _showTimeAndDate and read back through
            // ShowDateAndTime.
            _showTimeAndDate = showDateAndTime;
        }

        /// <summary>
        /// Returns the name to use to describe the action that took place upon value change of the entity's property.
        /// </summary>
        public string DisplayName
        {
            get
            {
                // Returned as passed to the constructor, without trimming or a fallback for null.
                return _displayName;
            }
        }

        /// <summary>
        /// Returns whether or not To record the initial value to the event.
        /// </summary>
        public Boolean RecordInitialValue
        {
            get
            {
                return _recordInitialValue;
            }
        }

        /// <summary>
        /// Returns whether or not the value recorded in the event is a date. 
        /// </summary>
        public Boolean CompareAsDate
        {
            get
            {
                return _compareAsDate;
            }
        }

        /// <summary>
        /// Indicates that the auditable property is an entity collection, and additional processing needs to take place.
        /// </summary>
        public Boolean IsEntityCollection
        {
            get
            {
                // Set only by the six-argument constructor. The shorter constructors always leave
                // it false.
                return _isEntityCollection;
            }
        }

        /// <summary>
        /// Returns the order the audits should be add to the event.
        /// </summary>
        public int AuditOrder
        {
            get
            {
                return _order;
            }
        }

        /// <summary>
        /// At times one might want to show the date and time for an audit when the auditable property is a date. Set to true to enable this.
        /// </summary>
        public Boolean ShowDateAndTime
        {
            get
            {
                // Set only by the six-argument constructor. The shorter constructors always leave
                // it false.
                return _showTimeAndDate;
            }
        }
    }
}
