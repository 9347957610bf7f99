/*
 * Reads a license file written as XML and exposes what it found through read-only properties.
 * Initialize must be called first. Until then, and whenever the file is absent, every property
 * keeps its field default: a Full license that is not an evaluation, zero limits, EUD usage
 * permitted, an empty organization and serial number, and both dates at DateTime.MaxValue. Parsing
 * takes two passes: every Limit element sets one field chosen by its type attribute, then the
 * License element under the root supplies the assembly version, organization, expiration date and
 * serial number.
 */
using System;
using System.IO;
using System.Xml;
using System.Web;

namespace Fenvolia.cSupport.Data.Proxy.Config
{
   public class LicenseProvider
    {
       public enum LicenseTypes {Full, Limited, LimitedMobile, AssetManagement, Null }
       /// <summary>
       /// Stays at Full, the enum's zero value, unless a features Limit element names another
       /// edition.
       /// </summary>
       private LicenseTypes licenseType;
       private bool isEval;
       private int customerEudAccessLimit;
       /// <summary>
       /// Starts true, so a license with no eud Limit allows EUD usage. A present but unparsable
       /// UsagePermitted value turns it false, because bool.TryParse writes false on failure.
       /// </summary>
       private bool eudUsagePermitted = true;
       int repSessionLimit;

       private string organization = string.Empty;
       private string serialNumber = string.Empty;
       /// <summary>
       /// MaxValue remains when the file has no Expires element or its text does not parse.
       /// </summary>
       private DateTime expirationDate = DateTime.MaxValue;
       private DateTime maintenanceExpirationDate = DateTime.MaxValue;

       private int assemblyVersion;


       private const string ORGANIZATION_NODE = "Organization";
       private const string EXPIRATION_NODE = "Expires";
       private const string SERIAL_NUMBER_NODE = "SerialNumber";
       private const string LIMIT_NODE = "Limit";
       private const string LIMIT_TYPE_ATTRIBUTE = "type";
       private const string TRIAL_TYPE = "trial";
       private const string FEATURE_TYPE = "features";
       private const string EDITION_ATTRIBUTE = "Edition";
       private const string LIMITED_FEATURE_VALUE = "limited";
       private const string MOBILE_LIMITED_FEATURE_VALUE = "limited_mobile";
       private const string ASSET_MANAGEMENT_FEATURE_VALUE = "asset_management";
       private const string EUD_TYPE = "eud";
       private const string APPROVED_CUSTOMERS_ATTRIBUTE = "NumberOfApprovedCustomers";
       private const string USAGE_PERMITTED_ATTRIBUTE = "UsagePermitted";
       private const string SESSIONS_TYPE = "sessions";
       private const string REPS_ALLOWED = "allowed";


       private const string LICENSE_NODE = "License";
       private const string ASSEMBLY_NAME_ATTRIBUTE = "assemblyName";
       private const string MAINTENANCE_EXPIRATION_TYPE = "maintenanceexpiration";
       private const string MAINTENANCE_EXPIRATION_DATE_ATTRIBUTE = "Date";

       public LicenseProvider()
       {
           
       }

       public void Initialize()
       {
           // Resolves license.lic in the bin folder under the web application's root directory, so
           // this overload needs a hosted ASP.NET app domain.
           this.Initialize(Path.Combine(HttpRuntime.AppDomainAppPath, "bin\\license.lic"));
       }

       public void Initialize(string path)
       {
           XmlDocument xmldoc = new XmlDocument();
           // A missing file is not an error: the method returns with all defaults intact.
           if (File.Exists(path))
           {
               // Load throws on malformed XML, and nothing in this method catches it.
               xmldoc.Load(path);

               if (xmldoc.HasChildNodes)
               {
                   // GetElementsByTagName matches Limit elements at any depth. When several share
                   // a type, the last one in document order wins because each overwrites the same
                   // field. Type and Edition values are compared after ToLower, so "Trial" matches
                   // "trial". A Limit without a type attribute, or one missing the value attribute
                   // its type reads, throws NullReferenceException out of Initialize.
                   XmlNodeList nodelist = xmldoc.GetElementsByTagName(LIMIT_NODE);
                   foreach (XmlNode node in nodelist)
                   {
                       if (node.Attributes[LIMIT_TYPE_ATTRIBUTE].Value.ToLower() == TRIAL_TYPE)
                       {
                           this.isEval = true;
                       }
                       else if (node.Attributes[LIMIT_TYPE_ATTRIBUTE].Value.ToLower() == FEATURE_TYPE)
                       {
                           if (node.Attributes[EDITION_ATTRIBUTE].Value.ToLower() == LIMITED_FEATURE_VALUE)
                           {
                               this.licenseType = LicenseTypes.Limited;
                           }
                           else if (node.Attributes[EDITION_ATTRIBUTE].Value.ToLower() == MOBILE_LIMITED_FEATURE_VALUE)
                           {
                               this.licenseType = LicenseTypes.LimitedMobile;
                           }
                           else if (node.Attributes[EDITION_ATTRIBUTE].Value.ToLower() == ASSET_MANAGEMENT_FEATURE_VALUE)
                           {
                               this.licenseType = LicenseTypes.AssetManagement;
                           }
                           else
                           {
                               // Any edition text other than the three recognised ones yields
                               // Full.
                               this.licenseType = LicenseTypes.Full;
                           }
                       }
                       else if (node.Attributes[LIMIT_TYPE_ATTRIBUTE].Value.ToLower() == EUD_TYPE)
                       {
                           // TryParse writes zero on failure, so an unparsable
                           // NumberOfApprovedCustomers sets the limit to 0 rather than keeping an
                           // earlier value.
                           int.TryParse(node.Attributes[APPROVED_CUSTOMERS_ATTRIBUTE].Value, out this.customerEudAccessLimit);
                           bool.TryParse(node.Attributes[USAGE_PERMITTED_ATTRIBUTE].Value, out this.eudUsagePermitted);
                       }

                       else if (node.Attributes[LIMIT_TYPE_ATTRIBUTE].Value.ToLower() == SESSIONS_TYPE)
                       {
                           int.TryParse(node.Attributes[REPS_ALLOWED].Value, out this.repSessionLimit);
                       }

                       else if (node.Attributes[LIMIT_TYPE_ATTRIBUTE].Value.ToLower() == MAINTENANCE_EXPIRATION_TYPE)
                       {
                           // A failed TryParse sets DateTime.MinValue here, replacing the MaxValue
                           // default. An unparsable Date therefore gives the earliest possible
                           // date, while an absent element leaves the latest.
                           DateTime.TryParse(node.Attributes[MAINTENANCE_EXPIRATION_DATE_ATTRIBUTE].Value, out this.maintenanceExpirationDate);
                       }
                   }


                   // SelectSingleNode with a bare name looks only at direct children of the root,
                   // so the License element must sit immediately under the root element; the
                   // following lines expect it to exist.
                   XmlNode licenseNode = xmldoc.DocumentElement.SelectSingleNode(LICENSE_NODE);

                   XmlNode assemblyNameNode = licenseNode.Attributes.GetNamedItem(ASSEMBLY_NAME_ATTRIBUTE);

                   if (assemblyNameNode != null)
                   {
                       try
                       {
                        
                           //parse and extract the associated assembly version
                           int indexComma = assemblyNameNode.Value.IndexOf("=");
                           this.assemblyVersion = int.Parse(assemblyNameNode.Value.Substring(indexComma + 1, 1));
                       }
                       catch { }
                   }


                   XmlNode organizationNode = licenseNode.SelectSingleNode(ORGANIZATION_NODE);
                   if (organizationNode != null)
                       this.organization = organizationNode.InnerText;
                   XmlNode expirationNode = licenseNode.SelectSingleNode(EXPIRATION_NODE);
                   if (expirationNode != null)
                   {
                       try
                       {
                           // DateTime.Parse uses the current culture, so the same text can parse
                           // differently under different regional settings. A failure keeps
                           // MaxValue.
                           this.expirationDate = DateTime.Parse(expirationNode.InnerText);
                       }
                       catch { }
                   }

                   XmlNode serialNode = licenseNode.SelectSingleNode(SERIAL_NUMBER_NODE);
                   if (serialNode != null)
                       this.serialNumber = serialNode.InnerText;
               }
           }
       }

       public LicenseTypes LicenseType
       {
           get { return licenseType; }
       }

       /// <summary>
       /// Returns true if the AssetManagement license type dictates that no portal icons will show up // CR68888
       /// and the batch configuration screen will not see all possible configuration options
       /// </summary>
       public bool IsAssetManagementOnly
       {
           get { return this.licenseType == LicenseTypes.AssetManagement; }
       }

       public bool IsEval
       {
           get { return this.isEval; }
       }

       public int CustomerEudAccessLimit
       {
           get { return customerEudAccessLimit; }
       }

       public bool EudUsagePermitted
       {
           get { return eudUsagePermitted; }
       }

       public int RepSessionLimit
       {
           get { return repSessionLimit; }
       }

       public int AssemblyVersion
       {
           get { return assemblyVersion; }
       }
       public string Organization
       {
           get { return organization; }
       }
       public string SerialNumber
       {
           get { return serialNumber; }
       }
       public DateTime ExpirationDate
       {
           get { return this.expirationDate; }
       }

       public DateTime MaintenanceExpirationDate
       {
           get { return this.maintenanceExpirationDate; }
       }

    }
}
