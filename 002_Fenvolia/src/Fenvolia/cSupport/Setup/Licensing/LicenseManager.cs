using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;

using Fenvolia.cSupport.Setup;

namespace Fenvolia.cSupport.Web.Licensing
{
	/// <summary>
	/// The setup's licence check. A licence file is the signed XML that the vendor issues; it is
	/// accepted only when its XML signature verifies against the vendor's public key, which the
	/// setup program carries as the resource LICENSE_KEY_RESOURCE. Without that key, or with a
	/// file that is unsigned, altered or signed by anyone else, the licence is Invalid. A valid
	/// licence for an older major version is OldLicense, and one whose maintenance ended before
	/// this build is ExpiredMaint.
	/// </summary>
	public class LicenseManager
	{
		/// <summary>
		/// The vendor's RSA public key (RSAKeyValue XML) embedded in the setup program.
		/// </summary>
		public const string LICENSE_KEY_RESOURCE = "Fenvolia.cSupport.Setup.LicensePublicKey.xml";

		private const string LICENSE_NODE = "License";
		private const string LIMIT_NODE = "Limit";
		private const string ORGANIZATION_NODE = "Organization";
		private const string SERIAL_NUMBER_NODE = "SerialNumber";
		private const string ASSEMBLY_NAME_ATTRIBUTE = "assemblyName";

		/// <summary>
		/// The editions, in the order of LicenseProvider.LicenseTypes, so that one casts to the
		/// other. FullLicense is the older name of Full.
		/// </summary>
		public enum LicenseTypes { Full, Limited, LimitedMobile, AssetManagement, Null, FullLicense = Full };

		/// <summary>
		/// What a licence file says about its holder.
		/// </summary>
		public class LicenseDetails
		{
			private LicenseTypes _licenseType = LicenseTypes.Full;
			private bool _isEval;
			private string _organization = string.Empty;
			private string _serialNumber = string.Empty;
			private int _majorVersion;
			private DateTime _maintenanceExpirationDate = DateTime.MaxValue;

			public LicenseTypes LicenseType
			{
				get { return _licenseType; }
				set { _licenseType = value; }
			}

			public bool IsEval
			{
				get { return _isEval; }
				set { _isEval = value; }
			}

			public string Organization
			{
				get { return _organization; }
				set { _organization = value; }
			}

			public string SerialNumber
			{
				get { return _serialNumber; }
				set { _serialNumber = value; }
			}

			/// <summary>
			/// The major version of the product the licence was issued for; zero when the
			/// licence does not say.
			/// </summary>
			public int MajorVersion
			{
				get { return _majorVersion; }
				set { _majorVersion = value; }
			}

			public DateTime MaintenanceExpirationDate
			{
				get { return _maintenanceExpirationDate; }
				set { _maintenanceExpirationDate = value; }
			}
		}

		/// <summary>
		/// Checks the licence file for this product version. details is filled whenever the file
		/// is readable XML, whether or not it is accepted, so the screens can show the holder.
		/// </summary>
		public static LicenseStates Validate(string licensePath, string productVersion, out LicenseDetails details)
		{
			details = null;

			if (!File.Exists(licensePath))
			{
				return LicenseStates.Invalid;
			}

			XmlDocument document = new XmlDocument();
			document.PreserveWhitespace = true;
			document.XmlResolver = null;
			try
			{
				document.Load(licensePath);
			}
			catch (XmlException)
			{
				return LicenseStates.Invalid;
			}

			details = ReadDetails(document);

			if (!IsSignedByVendor(document))
			{
				return LicenseStates.Invalid;
			}

			Version version = new Version(productVersion);
			if (details.MajorVersion != 0 && details.MajorVersion < version.Major)
			{
				return LicenseStates.OldLicense;
			}

			if (details.MaintenanceExpirationDate < BuildDate)
			{
				return LicenseStates.ExpiredMaint;
			}

			return LicenseStates.Valid;
		}

		/// <summary>
		/// The date this setup program was built (its file's last write).
		/// </summary>
		private static DateTime BuildDate
		{
			get { return File.GetLastWriteTime(typeof(LicenseManager).Assembly.Location); }
		}

		/// <summary>
		/// Reads the limits the way the web application's LicenseProvider does: the edition and
		/// trial flag from the Limit nodes, holder and serial number from the License node.
		/// </summary>
		private static LicenseDetails ReadDetails(XmlDocument document)
		{
			LicenseDetails details = new LicenseDetails();

			foreach (XmlNode node in document.GetElementsByTagName(LIMIT_NODE))
			{
				XmlAttribute type = node.Attributes["type"];
				if (type == null)
				{
					continue;
				}

				switch (type.Value.ToLower())
				{
					case "trial":
						details.IsEval = true;
						break;
					case "features":
						XmlAttribute edition = node.Attributes["Edition"];
						string value = edition == null ? string.Empty : edition.Value.ToLower();
						if (value == "limited")
						{
							details.LicenseType = LicenseTypes.Limited;
						}
						else if (value == "limited_mobile")
						{
							details.LicenseType = LicenseTypes.LimitedMobile;
						}
						else if (value == "asset_management")
						{
							details.LicenseType = LicenseTypes.AssetManagement;
						}
						else
						{
							details.LicenseType = LicenseTypes.Full;
						}
						break;
					case "maintenanceexpiration":
						XmlAttribute date = node.Attributes["Date"];
						DateTime expiration;
						if (date != null && DateTime.TryParse(date.Value, out expiration))
						{
							details.MaintenanceExpirationDate = expiration;
						}
						break;
				}
			}

			XmlNode licenseNode = document.DocumentElement == null ? null : document.DocumentElement.SelectSingleNode(LICENSE_NODE);
			if (licenseNode != null)
			{
				XmlNode organization = licenseNode.SelectSingleNode(ORGANIZATION_NODE);
				if (organization != null)
				{
					details.Organization = organization.InnerText;
				}

				XmlNode serial = licenseNode.SelectSingleNode(SERIAL_NUMBER_NODE);
				if (serial != null)
				{
					details.SerialNumber = serial.InnerText;
				}

				// "...Version=9..." names the major version the licence was issued for.
				XmlAttribute assemblyName = licenseNode.Attributes == null ? null : licenseNode.Attributes[ASSEMBLY_NAME_ATTRIBUTE];
				if (assemblyName != null)
				{
					int index = assemblyName.Value.IndexOf("Version=", StringComparison.OrdinalIgnoreCase);
					int major;
					if (index >= 0)
					{
						string rest = assemblyName.Value.Substring(index + "Version=".Length);
						int end = rest.IndexOfAny(new char[] { '.', ',' });
						if (int.TryParse(end < 0 ? rest : rest.Substring(0, end), out major))
						{
							details.MajorVersion = major;
						}
					}
				}
			}

			return details;
		}

		/// <summary>
		/// True only when the document carries one XML signature and it verifies against the
		/// vendor's key. A key embedded in the licence itself is never trusted.
		/// </summary>
		private static bool IsSignedByVendor(XmlDocument document)
		{
			RSA vendorKey = LoadVendorKey();
			if (vendorKey == null)
			{
				return false;
			}

			XmlNodeList signatures = document.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
			if (signatures.Count != 1)
			{
				return false;
			}

			try
			{
				SignedXml signedXml = new SignedXml(document);
				signedXml.LoadXml((XmlElement)signatures[0]);
				return signedXml.CheckSignature(vendorKey);
			}
			catch (CryptographicException)
			{
				return false;
			}
		}

		private static RSA LoadVendorKey()
		{
			using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(LICENSE_KEY_RESOURCE))
			{
				if (stream == null)
				{
					return null;
				}

				using (StreamReader reader = new StreamReader(stream))
				{
					RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
					rsa.FromXmlString(reader.ReadToEnd());
					return rsa;
				}
			}
		}
	}
}
