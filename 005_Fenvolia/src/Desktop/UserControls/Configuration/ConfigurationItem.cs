/*
 * Holds the attribute values of one configuration menu node as plain strings. Shared builds it
 * from the menu XML, and the icon control reads it for link text, URL and icon. It is marked
 * Serializable, and each property is a plain get/set over its backing field.
 */
namespace Fenvolia.Desktop.UserControls.Configuration
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    internal class ConfigurationItem
    {
        /// <summary>
        /// All seven parameters are strings, so arguments must be passed in exactly this order,
        /// with the icon image before the text. A swapped pair still compiles.
        /// </summary>
        public ConfigurationItem(string id, string iconImage, string tileImage, string text, string url, string description, string contextHelpID)
        {
            _id = id;
            _iconImage = iconImage;
            _tileImage = tileImage;
            _text = text;
            _url = url;
            _description = description;
            _contextHelpID = contextHelpID;
        }

        #region Properties

        private string _id;
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _iconImage;
        public string IconImage
        {
            get { return _iconImage; }
            set { _iconImage = value; }
        }

        private string _tileImage;
        public string TileImage
        {
            get { return _tileImage; }
            set { _tileImage = value; }
        }

        private string _text;
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        private string _url;
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        private string _description;
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Starts as an empty list and is not set by the constructor, so it is non-null unless a
        /// caller assigns null.
        /// </summary>
        private List<ConfigurationItem> _children = new List<ConfigurationItem>();
        public List<ConfigurationItem> Children
        {
            get { return _children; }
            set { _children = value; }
        }

        private string _contextHelpID;
        public string ContextHelpID
        {
            get { return _contextHelpID; }
            set { _contextHelpID = value; }
        }

        #endregion
    }
}
