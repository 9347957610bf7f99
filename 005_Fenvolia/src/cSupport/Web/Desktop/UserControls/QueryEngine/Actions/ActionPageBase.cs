/*
 * Base page for query-engine action dialogs. Before a derived page's own init and load run, it
 * reads the caller's posted txtSelectedIdentifiers and txtModule form fields into
 * SelectedIdentifiers and Module.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Web.UI;

namespace Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions
{
    public class ActionPageBase : PageBase
    {
        #region Fields

        private string[] _selectedIdentifiers;
        private QueryEngineModule _module;

        #endregion

        #region Properties

        /// <summary>
        /// Returns the selected identifiers list
        /// </summary>
        public string[] SelectedIdentifiers
        {
            get { return _selectedIdentifiers; }
            set { _selectedIdentifiers = value; }
        }

        /// <summary>
        /// Returns the module type
        /// </summary>
        public QueryEngineModule Module
        {
            get { return _module; }
            set { _module = value; }
        }

        #endregion

        protected override void OnInit(EventArgs e)
        {
            // Example: a posted "5,9" yields {"5","9"}. A missing or empty field leaves the array
            // untouched, so it stays null unless something sets it.
            string selectedIdentifierString = Request.Form["txtSelectedIdentifiers"];
            if (selectedIdentifierString != null && selectedIdentifierString.Length > 0)
            {
                _selectedIdentifiers = selectedIdentifierString.Split(',');
            }
            string moduleString = Request.Form["txtModule"];
            if (moduleString != null && moduleString.Length > 0)
            {
                // Int32.Parse throws on non-numeric text, and the cast accepts any int.
                _module = (QueryEngineModule)Int32.Parse(moduleString);
            }
            base.OnInit(e);
        }
    }
} 
