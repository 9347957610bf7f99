using System;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.DomainObjects
{
	/// <summary>
	/// Summary description for IncidentTemplate.
	/// </summary>
	public class IncidentTemplate : EntityBase
	{
        #region Public Properties

        /// <summary>
        /// Gets/sets the Name for the IncidentTemplate object.
        /// </summary>
        public String Name {
            get { return _name; }
            set { _name = value; }
        }  // property Name

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the IncidentTemplate class.
        /// </summary>
        public IncidentTemplate() {
        }  // constructor

        /// <summary>
        /// Initializes a new instance of the IncidentTemplate class.
        /// </summary>
        public IncidentTemplate(Int32 identifier) : base(identifier) {
        }  // constructor

        #endregion

        #region Private Members

        /// <summary>
        /// Name has no initializer, so it is null until assigned. Besides the base identifier, the
        /// name is the only data held here.
        /// </summary>
        private String _name;

        #endregion
	}
}
