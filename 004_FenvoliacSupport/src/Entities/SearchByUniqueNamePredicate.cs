/*
 * Matches portal components whose UniqueName equals a given string, as a search condition.
 */
using System;

namespace Fenvolia.cSupport.Entities
{
    public class SearchByUniqueNamePredicate
    {
        #region Fields

        private string _uniqueName = string.Empty;

        #endregion

        #region Properties

        public string UniqueNameEquals
        {
            get { return _uniqueName; }
            set { _uniqueName = value; }
        }

        #endregion
        #region Constructors

        public SearchByUniqueNamePredicate()
        { }

        #endregion

        #region Methods

        #region Search

        /// <summary>
        /// string.Equals is ordinal and case-sensitive, and reading UniqueName may trigger a lazy
        /// load; since the setter trims stored names, a search value with surrounding spaces
        /// matches nothing.
        /// </summary>
        public bool Search( EudPortalComponent component )
        {
            return component.UniqueName.Equals( UniqueNameEquals );
        }

	    #endregion
        #endregion
    }

}
