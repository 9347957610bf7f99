/*
 * A typed list of ScanDef entries with a name and a schedule-override flag. Items are added
 * through Add and read through the indexer. The collection can be turned into bytes with
 * BinaryFormatter and refilled from such bytes, or deep-copied with Clone. Deserialize replaces
 * the items of the receiving instance but leaves its name untouched.
 */
namespace Fenvolia.cAsset.Facade.Config {
	using System;
	using System.IO;
	using System.Collections;
	using System.Runtime.Serialization.Formatters.Binary;

	/// <summary>
	/// Lists all the scan definitions to be executed at each host.
	/// </summary>
	[Serializable]
	public class ScanDefCollection : CollectionBase, ICloneable {
		private string name;
        protected bool overrideSchedule;

		/// <summary>
		/// Creates a new instance of the ScanDefCollection class.
		/// </summary>
		/// <param name="name">The scan set collection name.</param>
		public ScanDefCollection(string name) {
			this.name = name;
		}
		/// <summary>
		/// Creates a new instance of the ScanDefCollection class.
		/// </summary>
		/// <param name="name">The scan set collection name.</param>
		/// <param name="scanDef">A scan definition to add to this collection.</param>
		public ScanDefCollection(string name, ScanDef scanDef) {
			this.name = name;
			// Goes through the virtual Add, so a subclass override also applies to the first
			// entry.
			this.Add(scanDef);
		}
		/// <summary>
		/// Gets and sets the scan set collection name.
		/// </summary>
		public string Name {
			get {return name;}
			set {name = value;}
		}
        /// <summary>
        /// Gets and sets a value indicating if the schedule should be overrided.
        /// </summary>
        public bool OverrideSchedule {
            get { return overrideSchedule; }
            set { overrideSchedule = value; }
        }
		/// <summary>
		/// Add a new scan definition to the scan definition collection.
		/// </summary>
		/// <param name="scanDef">A scan definition.</param>
		public virtual void Add(ScanDef scanDef) {
			List.Add(scanDef);
		}
		/// <summary>
		/// Accesses the scan definition within the scan definition collection
		/// at the specified index.
		/// </summary>
		public virtual ScanDef this[int index] {
			get {return (ScanDef) List[index];}
		}
		/// <summary>
		/// Serialize this instance of ScanDefCollection.
		/// </summary>
		/// <returns>The serialized object.</returns>
		public byte[] Serialize() {
			MemoryStream ms = new MemoryStream();
			BinaryFormatter bf = new BinaryFormatter();
			// The simple assembly style writes assembly names without version details, so the
			// bytes can still be read when the assembly version differs.
			bf.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
			bf.Serialize(ms, List);
			return ms.ToArray();
		}
		/// <summary>
		/// Deserializes this instance of ScanDefCollection.
		/// </summary>
		/// <param name="scanDef">The serialized scan definitions.</param>
		public void Deserialize(byte[] scanDef) {
			// A null array fails at GetLength before anything is cleared. Bytes that do not
			// deserialize throw after the clear, leaving the collection empty.
			Stream fs = new MemoryStream(scanDef, 0, scanDef.GetLength(0));
			BinaryFormatter bf = new BinaryFormatter();
			bf.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
			this.InnerList.Clear();
			// Serialize writes List, which is this collection itself, so the stored graph is read
			// back as an ICollection (as ScanSetCollection does), not as an ArrayList.
			this.InnerList.AddRange((ICollection) bf.Deserialize(fs));
		}
        
		/// <summary>
		/// Clone this instance of a scan definition collection.
		/// </summary>
		/// <returns>The cloned object.</returns>
		public object Clone() {
			ScanDefCollection sdc = new ScanDefCollection(name);
			for (int i = 0; i < this.InnerList.Count; i++) {
				// Each ScanDef is cloned too, so editing the copy's entries does not change this
				// collection.
				sdc.Add((ScanDef) (((ScanDef) this.InnerList[i]).Clone()));
			}
			return sdc;
		}
	}
}
