/*
 * Defines a custom license limit that carries a maintenance expiration date inside the license
 * XML. LoadFromXml reads the date from a Limit element and SaveToXml writes one, both in the
 * invariant yyyy-MM-dd format, so a saved date reads back unchanged. Validate accepts in every
 * case, so the limit only supplies data, which LicenseManager.Validate copies into LicenseDetails.
 */
using System;
using Xheo.Licensing;
using System.Xml;
using System.ComponentModel;
using System.Globalization;

namespace Fenvolia.cSupport.Web.Licensing
{
    public class MaintenanceExpirationLimit : Limit
    {
        /// <summary>
        /// Written as the type attribute on save and required to match it on load, so both methods
        /// depend on this one value.
        /// </summary>
        private const string LIMIT_TYPE = "MaintenanceExpiration";
        private const string DATE_ATTRIBUTE = "Date";

        private DateTime _maintenanceExpirationDate = DateTime.MinValue;

        public MaintenanceExpirationLimit()
        {
        }

        public MaintenanceExpirationLimit(DateTime maintenanceExpirationDate)
        {
            _maintenanceExpirationDate = maintenanceExpirationDate;
        }

        public override string Description
        {
            get { return "Specifies maintenance expiration date."; }
        }

        public DateTime MaintenanceExpirationDate
        {
            get { return _maintenanceExpirationDate; }
        }

        public override bool LoadFromXml(XmlNode node)
        {

            // Ordinal, case-sensitive match on the type attribute. Returning false for any other
            // type reports that this node is not this limit.
            if (string.Compare(node.Attributes["type"].Value, LIMIT_TYPE,
                false, CultureInfo.InvariantCulture) != 0)
                return false;

            // A missing Date attribute is still accepted and keeps the current date, which is
            // MinValue for a default-constructed limit. A value not in yyyy-MM-dd form makes
            // ParseExact throw a FormatException.
            if (node.Attributes[DATE_ATTRIBUTE] != null)
                _maintenanceExpirationDate = DateTime.ParseExact(node.Attributes[DATE_ATTRIBUTE].Value,
                    "yyyy-MM-dd", CultureInfo.InvariantCulture);

            return true;
        }

        public override string Name
        {
            get { return LIMIT_TYPE; }
        }

        public override XmlNode SaveToXml(XmlNode parent)
        {
            XmlNode limitNode = parent.OwnerDocument.CreateElement("Limit");

            XmlAttribute typeAttribute = parent.OwnerDocument.CreateAttribute("type");
            typeAttribute.Value = LIMIT_TYPE;
            limitNode.Attributes.Append(typeAttribute);

            XmlAttribute dateAttribute = parent.OwnerDocument.CreateAttribute(DATE_ATTRIBUTE);
            // Only the date part is written, so any time of day on the stored value is lost on a
            // round trip.
            dateAttribute.Value = _maintenanceExpirationDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            limitNode.Attributes.Append(dateAttribute);

            parent.AppendChild(limitNode);

            return limitNode;
        }

        public override bool Validate(LicenseContext context, Type type, object instance)
        {
            return true;
        }
    }
}
