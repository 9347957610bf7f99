using System;

namespace Fenvolia.Common.userControls
{
    /// <summary>
    /// Carries the category chosen in a <see cref="CategorySelect"/> to the page that listens to
    /// its CategorySelectionChanged event.
    /// </summary>
    public class CategorySelectionChangedEventArgs : EventArgs
    {
        private int _selectedCategoryID;
        private string _selectedCategoryIDs;
        private bool _showCallScript;

        /// <summary>
        /// The identifier of the category chosen; 0 when none is chosen.
        /// </summary>
        public int SelectedCategoryID
        {
            get { return _selectedCategoryID; }
            set { _selectedCategoryID = value; }
        }

        /// <summary>
        /// The identifiers of the categories chosen, separated by ';', when several may be chosen.
        /// Left unset, it holds the single chosen category, or is empty when none is chosen.
        /// </summary>
        public string SelectedCategoryIDs
        {
            get
            {
                if (_selectedCategoryIDs != null)
                {
                    return _selectedCategoryIDs;
                }
                return _selectedCategoryID > 0 ? _selectedCategoryID.ToString() : string.Empty;
            }
            set { _selectedCategoryIDs = value; }
        }

        /// <summary>
        /// True when the chosen category has a call script that the page should show.
        /// </summary>
        public bool ShowCallScript
        {
            get { return _showCallScript; }
            set { _showCallScript = value; }
        }
    }
}
