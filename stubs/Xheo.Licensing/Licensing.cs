// Stand-in for the outside library Xheo.Licensing, written for this build on Linux.
// The provider grants no licence at all: every check ends in a LicenseException (or no licence
// when exceptions are not allowed). No key is read or made, and nothing here can create a licence.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Web;
using System.Xml;

namespace Xheo.Licensing
{
	/// <summary>The licence provider of the product's licensed types; it always refuses.</summary>
	public class ExtendedLicenseProvider : LicenseProvider
	{
		public const string RefusalReason = "No valid licence is available for this installation.";

		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			if (allowExceptions) throw new LicenseException(type, instance, RefusalReason);
			return null;
		}
	}

	/// <summary>A granted licence with its limits. Only a provider could create one, and this one never does.</summary>
	public class ExtendedLicense : License
	{
		internal ExtendedLicense() { Limits = new LimitCollection(this); }

		/// <summary>Whether the current request is a web request.</summary>
		public static bool IsWebRequest { get { return HttpContext.Current != null; } }

		public LimitCollection Limits { get; private set; }
		public bool IsTrial { get; internal set; }
		public DateTime Expires { get; internal set; }
		public string Organization { get; internal set; }
		public string SerialNumber { get; internal set; }
		public string InvalidReason { get; set; }
		public override string LicenseKey { get { return SerialNumber ?? ""; } }
		public override void Dispose() { }
	}

	public class LimitCollection : Collection<Limit>
	{
		private readonly ExtendedLicense license;
		internal LimitCollection(ExtendedLicense license) { this.license = license; }

		protected override void InsertItem(int index, Limit item)
		{
			item.License = license;
			base.InsertItem(index, item);
		}
	}

	/// <summary>A condition of a licence, stored as an XML element and checked when the licence is validated.</summary>
	public abstract class Limit
	{
		private bool readOnly;

		/// <summary>The licence the limit belongs to.</summary>
		public ExtendedLicense License { get; internal set; }

		public abstract string Name { get; }
		public abstract string Description { get; }
		public abstract bool LoadFromXml(XmlNode node);
		public abstract XmlNode SaveToXml(XmlNode parent);
		public abstract bool Validate(LicenseContext context, Type type, object instance);

		/// <summary>Called once the licence has been granted.</summary>
		public virtual void Granted(LicenseContext context, Type type, object instance) { }

		public virtual string GetDetailsDescription() { return Description; }

		public bool IsReadOnly { get { return readOnly; } }
		public void MakeReadOnly() { readOnly = true; }

		protected void AssertNotReadOnly()
		{
			if (readOnly) throw new InvalidOperationException("The limit " + Name + " is read-only.");
		}
	}

	/// <summary>Marks a trial licence; it passes until the licence expires.</summary>
	public class TrialLimit : Limit
	{
		public override string Name { get { return "Trial"; } }
		public override string Description { get { return "Limits the licence to a trial period."; } }
		public override bool LoadFromXml(XmlNode node) { return node.Attributes != null && node.Attributes["type"] != null && node.Attributes["type"].Value == Name; }

		public override XmlNode SaveToXml(XmlNode parent)
		{
			XmlElement node = parent.OwnerDocument.CreateElement("Limit");
			node.SetAttribute("type", Name);
			parent.AppendChild(node);
			return node;
		}

		public override bool Validate(LicenseContext context, Type type, object instance)
		{
			return License != null && License.Expires > DateTime.Now;
		}
	}
}
