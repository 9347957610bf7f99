using System;

using Fenvolia.cSupport.Entities;

namespace Fenvolia.Desktop.UserControls
{
    /// <summary>
    /// Carries the saved settings of a desktop component to the dock that shows it, when its
    /// configuration has been changed (see TableDesktopContainer.ConfigurationChanged).
    /// </summary>
    public class ConfigurationChangedEventArgs : EventArgs
    {
        private string _parentDockID = string.Empty;
        private decimal _width;
        private string _title = string.Empty;
        private string _parameter1 = string.Empty;
        private string _parameter2 = string.Empty;
        private PortalComponentType _portalComponentType;
        private string _portalId = string.Empty;

        /// <summary>The client identifier of the dock that holds the component.</summary>
        public string ParentDockID
        {
            get { return _parentDockID; }
            set { _parentDockID = value ?? string.Empty; }
        }

        /// <summary>The width of the component, as stored with it.</summary>
        public decimal Width
        {
            get { return _width; }
            set { _width = value; }
        }

        /// <summary>The title of the component (its name).</summary>
        public string Title
        {
            get { return _title; }
            set { _title = value ?? string.Empty; }
        }

        /// <summary>The first parameter of the component (a feed, an address, a query ...).</summary>
        public string Parameter1
        {
            get { return _parameter1; }
            set { _parameter1 = value ?? string.Empty; }
        }

        /// <summary>The second parameter of the component.</summary>
        public string Parameter2
        {
            get { return _parameter2; }
            set { _parameter2 = value ?? string.Empty; }
        }

        /// <summary>The kind of component.</summary>
        public PortalComponentType PortalComponentType
        {
            get { return _portalComponentType; }
            set { _portalComponentType = value; }
        }

        /// <summary>The identifier of the component, as text.</summary>
        public string PortalId
        {
            get { return _portalId; }
            set { _portalId = value ?? string.Empty; }
        }
    }
}
