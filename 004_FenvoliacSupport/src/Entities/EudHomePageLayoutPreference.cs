using System.Data.SqlClient;
using Fenvolia;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// EudHomePageLayoutPreference is the class that holds data about a given EudHomePageLayoutPreference.
    /// </summary>
    public class EudHomePageLayoutPreference : Generated.EudHomePageLayoutPreferenceBase
    {
        #region Constructors

        /// <summary>
        /// Creates a new EudHomePageLayoutPreference.
        /// </summary>
        public EudHomePageLayoutPreference() : base(0) { }
        
        /// <summary>
        /// Creates a new EudHomePageLayoutPreference with the given primary key.
        /// </summary>
        public EudHomePageLayoutPreference(int identifier) : this(identifier, new EudHomePageLayoutPreferenceLoadSpan(false)) { }

        /// <summary>
        /// Creates a new EudHomePageLayoutPreference with the given primary key.
        /// </summary>
        public EudHomePageLayoutPreference(int identifier, EudHomePageLayoutPreferenceLoadSpan eudHomePageLayoutPreferenceLoadSpan) : base(identifier, eudHomePageLayoutPreferenceLoadSpan) { }

        #endregion

        #region Operator Overrideds

        /// <summary>
        /// Converts the given WebService Entity.
        /// </summary>
        public static explicit operator EudHomePageLayoutPreference( Fenvolia.cSupport.WebServices.Entities.EudHomePageLayoutPreference webServiceEudHomePageLayoutPreference )
        {
            // The span is the one built with false by the identifier constructor. The setters run
            // outside a load, so each field is marked Dirty when its state is NotLoaded or the
            // value differs. HomePageLayout is trimmed, and null becomes empty. A null argument
            // throws NullReferenceException.
            EudHomePageLayoutPreference prefs = new EudHomePageLayoutPreference( webServiceEudHomePageLayoutPreference.Identifier );
            prefs.EudID = webServiceEudHomePageLayoutPreference.EudID;
            prefs.CustomerID = webServiceEudHomePageLayoutPreference.CustomerID;
            prefs.HomePageLayout = webServiceEudHomePageLayoutPreference.HomePageLayout;

            return prefs;
        }

        #endregion

        #region Methods

        #region Internal Methods

        internal override void SetReadOnly() {
            base.SetReadOnly();
        }
        #endregion

        #endregion
    }
}
