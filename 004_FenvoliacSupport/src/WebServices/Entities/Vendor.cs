/*
 * Holds vendor display data for web-service callers as a plain object with no base class and no
 * conversion operator; instances are filled either through the four-value constructor or through
 * the property setters.
 */
namespace Fenvolia.cSupport.WebServices.Entities
{
	public class Vendor
	{
		public Vendor() { }
		/// <summary>
		/// Assigns the four values as given, so null arguments replace the empty-string defaults.
		/// </summary>
		public Vendor(int id, string disName, string vendInfo, string disNameAndVendorType)
		{
			this.Identifier = id;
			this.DisplayName = disName;
			this.VendorInfo = vendInfo;
			this.DisplayNameAndVendorType = disNameAndVendorType;
		}

		private int identifier;
		public int Identifier {
			get { return this.identifier; }
			set { this.identifier = value; }
		}

		private string displayName = string.Empty;
		public string DisplayName {
			get { return this.displayName; }
			set { this.displayName = value; }
		}

		private string vendorInfo = string.Empty;
		public string VendorInfo {
			get { return this.vendorInfo; }
			set { this.vendorInfo = value; }
		}

		private string displayNameAndVendorType = string.Empty;
		public string DisplayNameAndVendorType {
			get { return this.displayNameAndVendorType; }
			set { this.displayNameAndVendorType = value; }
		}
	}
}
