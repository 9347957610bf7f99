/*
 * Represents one dashboard component. It adds a display string derived from the component's width
 * and a small predicate type for finding a component by identifier.
 */
using System;
using Fenvolia.cSupport.Api.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// This class has Generated Code
    /// </summary>
    public class PortalComponent : Generated.PortalComponentBase
    {
        #region Properties
        /// <summary>
        /// This will take the decimal value and return the percentage as a string
        /// </summary>
        public string WidthDisplay
        {
            get
            {
                // These are exact decimal comparisons, and decimal equality ignores trailing
                // zeros: 31.6 matches 31.60 and gives "30%", 48 gives "50%" and 64.5 gives "70%".
                // Any other width, such as 50 or 48.1, falls through to "100%".
                if (Width == 48M)
                {
                    return "50%";
                }
                else if (Width == 31.60M)
                {
                    return "30%";
                }
                else if (Width == 64.50M)
                {
                    return "70%";
                }
                else
                {
                    return "100%";
                }
            }
        }

        #endregion 
        #region Constructors

        public PortalComponent() : base(0) { }
        public PortalComponent(int identifier) : base(identifier, new PortalComponentLoadSpan(false)) { }
        public PortalComponent(int identifier, PortalComponentLoadSpan portalComponentLoadSpan) : base(identifier, portalComponentLoadSpan) { }

        #endregion Constructors

        #region Methods

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
		}

        #endregion Methods

        #region Utility Methods

        /// <summary>
        /// Holds the identifier to look for, so that Search can be passed as a
        /// Predicate&lt;PortalComponent&gt;, for example list.Find(new SearchByIDPredicate {
        /// IdentifierEquals = 7 }.Search).
        /// </summary>
        public class SearchByIDPredicate
        {
            #region private fields

            /// <summary>
            /// Defaults to 0 until IdentifierEquals is set, so an unset predicate matches
            /// components whose identifier is 0.
            /// </summary>
            private int _id;

            #endregion
            #region Properties

            public int IdentifierEquals
            {
                get { return _id; }
                set { _id = value; }
            }

            #endregion

            #region Constructors

            public SearchByIDPredicate() { }

            #endregion
            /// <summary>
            /// Checks to see if the supplied PortalComponent has the right identifier
            /// </summary>
            public bool Search(PortalComponent component)
            {
                return component.Identifier.Equals(this.IdentifierEquals);
            }
        }
        #endregion
    }
}
