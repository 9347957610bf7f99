using System;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.DomainObjects
{
	/// <summary>
	/// Summary description for EndUserDesktop.
	/// </summary>
	public class EndUserDesktop : EntityBase
	{
        // members
		private Boolean			_enabled;
        /// <summary>
        /// Each feature object is created up front, so the properties return non-null values until
        /// a caller assigns null.
        /// </summary>
        private EUDFeatures features = new EUDFeatures();
        private EUDIncident incidentFeatures = new EUDIncident();
        private EUDProblem problemFeatures = new EUDProblem();
        private EUDChange changeFeatures = new EUDChange();
        private EUDPurchase purchaseFeatures = new EUDPurchase();
        private EUDServiceContract serviceContractFeatures = new EUDServiceContract();
        private EUDKnowledgeBase knowledgeBaseFeatures = new EUDKnowledgeBase();
        private EudNavigator _navigator = new EudNavigator();

		/// <summary>
		/// Gets or sets the component identifier.
		/// </summary>
		/// <value>The component identifier.</value>
		public Int32 Identifier
		{
			// This property hides the base Identifier. Setting it goes through SetIdentifier
			// rather than through a field of this class.
			get { return base.Identifier; }
			set { SetIdentifier ( value ); }
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="EndUserDesktop"/> class.
        /// </summary>
        public EndUserDesktop() {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EndUserDesktop"/> class.
        /// </summary>
        public EndUserDesktop(Int32 identifier) : base(identifier) {

        }
		/// <summary>
		/// Gets or sets the flag determining whether the end user desktop is enabled or not.
		/// </summary>
		/// <value></value>
		public Boolean Enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}

        /// <summary>
        /// Gets or sets the URL for the end user desktop.
        /// </summary>
        public String URL
        {
            // URL lives on Features, so it follows the trimming rules of EUDFeatures.URL and
            // changes when Features is replaced. It throws NullReferenceException if Features has
            // been set to null.
            get { return features.URL; }
            set { features.URL = value; }
        }

        /// <summary>
        /// Gets/sets the EUD features object.
        /// </summary>
        public EUDFeatures Features
        {
            get { return features; }
            set { features = value; }
        }

        public EUDIncident Incident
        {
            get { return incidentFeatures; }
            set { incidentFeatures = value; }
        }

        public EUDProblem Problem
        {
            get { return problemFeatures; }
            set { problemFeatures = value; }
        }

        public EUDChange Change
        {
            get { return changeFeatures; }
            set { changeFeatures = value; }
        }

        /// <summary>
        /// Gets/sets the EUD purchase object.
        /// </summary>
        public EUDPurchase Purchase
        {
            get { return purchaseFeatures; }
            set { purchaseFeatures = value; }
        }

        public EUDServiceContract ServiceContract
        {
            get { return serviceContractFeatures; }
            set { serviceContractFeatures = value; }
        }

        /// <summary>
        /// Gets/sets the EUD KB object.
        /// </summary>
        public EUDKnowledgeBase KnowledgeBase
        {
            get { return knowledgeBaseFeatures; }
            set { knowledgeBaseFeatures = value; }
        }

        /// <summary>
        /// Gets or sets the local navigator.
        /// </summary>
        /// <value>The navigator.</value>
        public EudNavigator Navigator
        {
            // This starts as an empty navigator, not null.
            get { return _navigator; }
            set { _navigator = value; }
        }
	}
}
