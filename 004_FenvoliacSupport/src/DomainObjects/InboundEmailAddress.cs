using System;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.DomainObjects {
    /// <summary>
    /// Links an inbound mail address to the template given by TemplateIdentifier and TemplateType.
    /// Address starts null and the identifier starts at zero until assigned. Nothing here checks
    /// the address format.
    /// </summary>
    public class InboundEmailAddress : EntityBase {

        #region Public Properties

        /// <summary>
        /// Gets/sets the TemplateIdentifier for the InboundEmailAddress object.
        /// </summary>
        public Int32 TemplateIdentifier {
            get { return _templateIdentifier; }
            set { _templateIdentifier = value; }
        }  // property TemplateIdentifier

        /// <summary>
        /// Gets/sets the TemplateType for the InboundEmailAddress object.
        /// </summary>
        public TemplateTypes TemplateType {
            get { return _templateType; }
            set { _templateType = value; }
        }  // property TemplateType

        /// <summary>
        /// Gets/sets the Address for the InboundEmailAddress object.
        /// </summary>
        public String Address {
            get { return _address; }
            set { _address = value; }
        }  // property Address

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the InboundEmailAddress class.
        /// </summary>
        public InboundEmailAddress() {
        }  // constructor

        /// <summary>
        /// Initializes a new instance of the InboundEmailAddress class.
        /// </summary>
        public InboundEmailAddress(Int32 identifier) : base(identifier) {
        }  // constructor

        #endregion

        #region Private Members

        private String _address;
        private Int32 _templateIdentifier;
        private TemplateTypes _templateType;

        #endregion
    }
}
