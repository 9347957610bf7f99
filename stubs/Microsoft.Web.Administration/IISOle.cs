// Stand-in for the IIS metabase's IISOle type library (Active DS IIS Namespace Provider), written
// for this Linux build of Fenvolia c.Support: IIS and its metabase are not here. MimeMapClass is
// the value kept in a metabase MimeMap list; two maps are equal when extension and type agree.
using System;

namespace IISOle
{
	public class MimeMapClass
	{
		private string _extension = string.Empty;
		private string _mimeType = string.Empty;

		public string Extension
		{
			get { return _extension; }
			set { _extension = value ?? string.Empty; }
		}

		public string MimeType
		{
			get { return _mimeType; }
			set { _mimeType = value ?? string.Empty; }
		}

		public override bool Equals(object obj)
		{
			MimeMapClass other = obj as MimeMapClass;
			return other != null
				&& string.Equals(other.Extension, Extension, StringComparison.OrdinalIgnoreCase)
				&& string.Equals(other.MimeType, MimeType, StringComparison.OrdinalIgnoreCase);
		}

		public override int GetHashCode()
		{
			return Extension.ToLowerInvariant().GetHashCode() ^ MimeType.ToLowerInvariant().GetHashCode();
		}
	}
}
