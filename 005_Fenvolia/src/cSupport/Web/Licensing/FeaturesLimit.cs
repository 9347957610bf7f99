namespace Fenvolia.cSupport.Web.Licensing
{
    using System;
    using System.Xml;
    using Xheo.Licensing;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.Collections;
    using Fenvolia.cSupport.Services;


    /// <summary>
    /// Defines a feature/functionality limit for the 'cSupport' product.
    /// </summary>
    public class FeaturesLimit : Xheo.Licensing.Limit
    {
        # region Private Constants

        /// <summary>
        /// Defines what 'type' string represents this limit type in the XML file.
        /// </summary>
        private const string LIMIT_TYPE = "Features";


        /// <summary>
        /// Defines the string value that represents the 'Edition' attribute tag in the XML file.
        /// </summary>
        private const string EDITION_ATTRIBUTE = "Edition";


        /// <summary>
        /// Defines the string value that represents the 'Full Featured' attribute value in the XML file.
        /// </summary>
        private const string FULL_FEATURE_VALUE = "standard";


        /// <summary>
        /// Defines the string value that represents the 'Limited' attribute value in the XML file.
        /// </summary>
        private const string LIMITED_FEATURE_VALUE = "limited";


        /// <summary>
        /// Defines the string value that represents the 'Limited-Mobile' attribute value in the XML file.
        /// </summary>
        private const string MOBILE_LIMITED_FEATURE_VALUE = "limited_mobile";


        /// <summary>
        /// Defines the string value that represents the 'Asset Management' attribute value in the XML file.
        /// </summary>
        private const string ASSET_MANAGEMENT_FEATURE_VALUE = "asset_management";

        # endregion


        /// <summary>
        /// Stores the licensed feature type.
        /// </summary>
        private LicenseManager.LicenseTypes _features = LicenseManager.LicenseTypes.Null;


        #region FeaturesLimit()

        /// <summary>
        /// Default constructor.
        /// </summary>
        public FeaturesLimit() { }

        #endregion


        #region FeaturesLimit(LicenseManager.LicenseTypes features)

        /// <summary>
        /// Sets a new limit using the given LicenseTypes value.
        /// </summary>
        /// <param name="features"></param>
        public FeaturesLimit(LicenseManager.LicenseTypes features)
        {
            _features = features;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Description of this Limitation object.
        /// </summary>
        public override string Description
        {
            get
            {
                return "Restricts certain features/functionality.";
            }
        }

        #endregion


        #region public override bool LoadFromXml(XmlNode node)

        /// <summary>
        /// A function to read limitation data from the given XmlNode and load it into the object.
        /// </summary>
        /// <param name="node"></param>
        /// <returns>Successful load flag.</returns>
        public override bool LoadFromXml(XmlNode node)
        {
            // only nodes of this limit type are loaded.
            if (String.Compare(node.Attributes["type"].Value, LIMIT_TYPE, false, System.Globalization.CultureInfo.InvariantCulture) != 0)
            {
                return false;
            }
            
            // A missing Edition attribute is treated as the limited edition. Matching is exact and
            // case-sensitive, so any other or unknown value, including "standard", falls through
            // to Full.
            if (node.Attributes[EDITION_ATTRIBUTE] == null || node.Attributes[EDITION_ATTRIBUTE].Value == LIMITED_FEATURE_VALUE)
            {
                _features = LicenseManager.LicenseTypes.Limited;
            }
            else if (node.Attributes[EDITION_ATTRIBUTE] == null || node.Attributes[EDITION_ATTRIBUTE].Value == MOBILE_LIMITED_FEATURE_VALUE)
            {
                _features = LicenseManager.LicenseTypes.LimitedMobile;
            }
            else if (node.Attributes[EDITION_ATTRIBUTE] == null || node.Attributes[EDITION_ATTRIBUTE].Value == ASSET_MANAGEMENT_FEATURE_VALUE)
            {
                _features = LicenseManager.LicenseTypes.AssetManagement;
            }
            else
            {
                _features = LicenseManager.LicenseTypes.Full;
            }

            return true;
        }
        #endregion


        #region string Name

        /// <summary>
        /// The 'type' defined in the XML file for this limit.
        /// </summary>
        public override string Name
        {
            get
            {
                // This must equal the type attribute that LoadFromXml accepts and SaveToXml
                // writes.
                return LIMIT_TYPE;
            }
        }

        #endregion


        #region public LicenseManager.LicenseTypes Type

        /// <summary>
        /// Returns the type of application to which this license is licensed (General, Mobile, etc.)
        /// </summary>
        public LicenseManager.LicenseTypes Type
        {
            get
            {
                // This stays Null until it is set by the constructor or by a successful
                // LoadFromXml.
                return _features;
            }
        }

        #endregion


        #region public override XmlNode SaveToXml(XmlNode parent)

        /// <summary>
        /// Gets a string of XML data that contains all information this limit object needs.
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        public override XmlNode SaveToXml(XmlNode parent)
        {
            // create a limit node
            XmlNode node = parent.OwnerDocument.CreateElement("Limit");

            // create a type attribute, add it to the node
            XmlAttribute attrib = parent.OwnerDocument.CreateAttribute("type");
            attrib.Value = LIMIT_TYPE;
            node.Attributes.Append(attrib);

            // create the edition attribute
            attrib = parent.OwnerDocument.CreateAttribute(EDITION_ATTRIBUTE);

            // translate our current limit type into the proper string representation
            string value = string.Empty;
            //default to full featured.


            switch(this._features)
            {
                case LicenseManager.LicenseTypes.Full:
                    value = FULL_FEATURE_VALUE;
                    break;
                case LicenseManager.LicenseTypes.Limited:
                    value = LIMITED_FEATURE_VALUE;
                    break;
                case LicenseManager.LicenseTypes.LimitedMobile:
                    value = MOBILE_LIMITED_FEATURE_VALUE;
                    break;
                case LicenseManager.LicenseTypes.AssetManagement:
                    value = ASSET_MANAGEMENT_FEATURE_VALUE;
                    break;
                // Null, the value of a default-constructed limit, is written as "standard" and
                // therefore reads back as Full.
                default:
                    value = FULL_FEATURE_VALUE;
                    break;
            }

            // append the attribute containing the string represenation of this limit's type
            attrib.Value = value;
            node.Attributes.Append(attrib);

            // append the limit tag to the node
            parent.AppendChild(node);

            // return the built node
            return node;
        }
        #endregion


        #region public override bool Validate(LicenseContext context, Type type, object instance)

        /// <summary>
        /// Currently unused/unsupported.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="type"></param>
        /// <param name="instance"></param>
        /// <returns></returns>
        public override bool Validate(System.ComponentModel.LicenseContext context, System.Type type, object instance)
        {
            // This always returns true, so this limit never causes validation to fail; it only
            // records which edition is licensed for callers reading Type.
            return true;
        }
        #endregion
    }
}
