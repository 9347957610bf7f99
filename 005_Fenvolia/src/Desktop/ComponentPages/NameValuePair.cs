using System;

namespace Fenvolia.Desktop.ComponentPages
{
    /// <summary>
    /// One setting of an <see cref="OrderedTable"/>: a name and its value. Serializable, so a
    /// table of settings can be kept in the view state or the session.
    /// </summary>
    [Serializable]
    public class NameValuePair
    {
        private string _name;
        private object _value;

        /// <summary>
        /// Creates an empty setting, as the XML serializer of a report dock's saved parameters
        /// (ReportViewer.SerializeParameters) reads one back.
        /// </summary>
        public NameValuePair()
        {
        }

        /// <summary>
        /// Creates a setting with the given name and value.
        /// </summary>
        public NameValuePair(string name, object value)
        {
            _name = name;
            _value = value;
        }

        /// <summary>The name of the setting.</summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>The value of the setting.</summary>
        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>Shows the pair as "name=value".</summary>
        public override string ToString()
        {
            return string.Format("{0}={1}", _name, _value);
        }
    }
}
