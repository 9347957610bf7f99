using System;
using System.Web.UI;

using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    /// <summary>
    /// Base of the printable views of one entry. <see cref="PrintPage"/> loads one control per
    /// selected entry and hands it the entry's identifier, the print options summed from the
    /// option check boxes and the kind of work item printed.
    /// </summary>
    public class PrintControl : UserControl
    {
        #region Members

        private const string SourceEntryIdentifierKey = "PrintControl.SourceEntryIdentifier";
        private const string SelectedOptionsKey = "PrintControl.SelectedOptions";

        private EntityBase _workItem = null;

        #endregion

        #region Properties

        /// <summary>
        /// The identifier of the entry printed, as it came in the query string or the selected
        /// identifiers. It is kept in the view state, so it survives a postback of the print page.
        /// </summary>
        public string SourceEntryIdentifier
        {
            get { return (string)ViewState[SourceEntryIdentifierKey] ?? string.Empty; }
            set { ViewState[SourceEntryIdentifierKey] = value; }
        }

        /// <summary>
        /// The print options as a bit mask: each option check box carries a distinct power of two,
        /// and a field is printed when its bit is set.
        /// </summary>
        public long SelectedOptions
        {
            get
            {
                object value = ViewState[SelectedOptionsKey];
                return value == null ? 0 : (long)value;
            }
            set { ViewState[SelectedOptionsKey] = value; }
        }

        /// <summary>
        /// An empty instance of the kind of work item printed (an Incident, a Change, ...), which
        /// tells a control that prints several kinds which one to load; null when the print page
        /// was not told the kind.
        /// </summary>
        public EntityBase WorkItem
        {
            get { return _workItem; }
            set { _workItem = value; }
        }

        #endregion
    }
}
