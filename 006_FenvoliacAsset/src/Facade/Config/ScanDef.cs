/*
 * A serializable, cloneable pair of a name and a WMI query text, forming one entry of a
 * ScanDefCollection.
 */
namespace Fenvolia.cAsset.Facade.Config {
	using System;

	/// <summary>
	/// ScanDef defines a WMI query that is part of a scan set.
	/// </summary>
	[Serializable]
    public class ScanDef : ICloneable {
		private string name;
		private string query;
		/// <summary>
		/// ScanDef constructor.
		/// </summary>
		/// <param name="name">The scan definition name</param>
		/// <param name="query">The WMI query to execute when this scan definition is executed.</param>
		public ScanDef(string name, string query) {
			this.name = name;
			this.query = query;
		}

		/// <summary>
		/// Gets and sets the scan definition name.
		/// </summary>
		public string Name {
			get {return name;}
			set {name = value;}
		}

		/// <summary>
		/// Gets and sets the WMI query.
		/// </summary>
		public string Query {
			get {return query;}
			set {query = value;}
		}

		/// <summary>
		/// Clone this object.
		/// </summary>
		/// <returns>The cloned object.</returns>
		public object Clone() {
			// Makes a new instance holding the same name and query. The string references are
			// shared, and strings cannot be changed in place.
			return new ScanDef(name, query);
		}
    }
}
