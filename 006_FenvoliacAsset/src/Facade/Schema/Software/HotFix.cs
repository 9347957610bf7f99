/*
 * Holds a hotfix's name and comments as an asset, and derives a support-article link from the
 * digits in its name.
 */
using System;

namespace Fenvolia.cAsset.Facade.Schema.Software
{
	[Serializable]
	[AssetClass(Caption = "Hot Fix", Description = "")]
	public class HotFix : AssetBase
	{
		internal string _name = string.Empty;
		internal string _comments = string.Empty;

		/// <summary>
		/// Stores information about a hotfix installed on the computer system.
		/// </summary>
		public HotFix()
		{}

		#region Properties

		[AssetProperty(Caption = "", Description = "", Type = typeof(string))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty Name
		{
			get { return new AssetProperty(GetType(), "Name", _name); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(string))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty Comments
		{
			get { return new AssetProperty(GetType(), "Comments", _comments); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(string))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty Url
		{
			get
			{
				// Each character of _name is cast to a byte and kept only if it falls in 48–57,
				// the ASCII digits '0'–'9', and then its digit value is appended. For "KB123456",
				// s becomes "123456". A name with no digits leaves s empty, so no link is formed.
				string s = "";
				foreach(byte b in _name)
					if(b >= 48 && b <= 57)
						s = s + (b-48);
				if(s != "")
					s = String.Format("http://support.microsoft.com/?kbid={0}", s);
				return new AssetProperty(GetType(), "Url", s);
			}
		}

		#endregion
	}
}
