using System;
using System.Data.SqlClient;
using Fenvolia;
using Fenvolia.cSupport.WebServices;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// EudPortalComponent is the class that holds data about a given EudPortalComponent.
    /// </summary>
    public class EudPortalComponent : Generated.EudPortalComponentBase
    {
        #region Constructors

        /// <summary>
        /// Creates a new EudPortalComponent.
        /// </summary>
        public EudPortalComponent() : base(0) { }
        
        /// <summary>
        /// Creates a new EudPortalComponent with the given primary key.
        /// </summary>
        public EudPortalComponent(int identifier) : this(identifier, new EudPortalComponentLoadSpan(false)) { }

        /// <summary>
        /// Creates a new EudPortalComponent with the given primary key.
        /// </summary>
        public EudPortalComponent(int identifier, EudPortalComponentLoadSpan eudPortalComponentLoadSpan) : base(identifier, eudPortalComponentLoadSpan) { }

        #endregion

        #region Operator Overrideds

        /// <summary>
        /// Converts the given WebService Entity.
        /// </summary>
        public static explicit operator EudPortalComponent( WebServices.Entities.EudPortalComponent webServiceEudPortalComponent )
        {
            // The setters run outside a load, so each copied field is marked Dirty when its state
            // is NotLoaded or the value differs. String fields are trimmed, and null becomes
            // empty.
            EudPortalComponent component = new EudPortalComponent( webServiceEudPortalComponent.Identifier );
            
            component.UniqueName = webServiceEudPortalComponent.UniqueName;
            component.Title = webServiceEudPortalComponent.Title;
            component.DetailPageTitle = webServiceEudPortalComponent.DetailPageTitle;
            component.Parameter_1 = webServiceEudPortalComponent.Parameter_1;
            component.Parameter_2 = webServiceEudPortalComponent.Parameter_2;
            component.Parameter_3 = webServiceEudPortalComponent.Parameter_3;
            // Casting through int to the enum performs no range check, so unmatched numbers pass
            // through unchanged.
            component.Type = (EudPortalComponentType)(int)webServiceEudPortalComponent.Type;
            // The cast from int invokes the implicit operator, which throws
            // ArgumentOutOfRangeException for codes outside -1 and 1 to 7, such as 0.
            component.WorkItemQueryType = (WorkItemViewerQueryType)(int)webServiceEudPortalComponent.WorkItemQueryType;

            return component;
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
