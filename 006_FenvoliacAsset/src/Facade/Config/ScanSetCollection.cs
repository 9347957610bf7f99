namespace Fenvolia.cAsset.Facade.Config {
	using System;
	using System.IO;
	using System.Collections;
	using System.Runtime.Serialization.Formatters.Binary;

	/// <summary>
	/// Lists all scan sets in a ScanSetCollection.
	/// </summary>
	[Serializable]
	public class ScanSetCollection : CollectionBase {
		/// <summary>
		/// Creates a new instance of the ScanSetCollection.
		/// </summary>
		public ScanSetCollection() {}
		/// <summary>
		/// Creates a new instance of the ScanSetCollection.
		/// </summary>
		/// <param name="scanSet">A scan set.</param>
		public ScanSetCollection(ScanSet scanSet) {
			this.Add(scanSet);
		}
		/// <summary>
		/// Accesses the scan set within the scan set collection.
		/// </summary>
		public virtual ScanSet this[int index] {
			get {return (ScanSet) List[index];}
			set {List[index] = value;}
		}
		/// <summary>
		/// Add a new scan set to the scan set collection.
		/// </summary>
		/// <param name="scanSet">A scan set.</param>
		public virtual void Add(ScanSet scanSet) {
			List.Add(scanSet);
		}
		/// <summary>
		/// Gets the index of the specified scan set.
		/// </summary>
		/// <param name="value">The scan set.</param>
		/// <returns>The index of the scan set, or -1 if it is not found.</returns>
		public virtual int IndexOf(object value) {
			return List.IndexOf(value);
        }
        /// <summary>
        /// Gets a scan set by the identifier.
        /// </summary>
        /// <param name="identifier">The scan set identifier.</param>
        /// <returns>A scan set.</returns>
        public ScanSet GetScanSet(string identifier) {
            foreach (ScanSet ss in this.List) {
                if (ss.Identifier.Equals(identifier)) {
                    return ss;
                }
            }
            return null;
        }
        /// <summary>
        /// Gets wheather a scan set with the following name already exists.
        /// </summary>
        /// <param name="name">The name of the scan set.</param>
        /// <returns>true or false.</returns>
        public bool ContainsScanSetName(string name) {
            foreach (ScanSet ss in this.List) {
                if (ss.Name.Equals(name)) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Gets wheather a scan set with the following identifier already exists.
        /// </summary>
        /// <param name="identifier">The identifier of the scan set.</param>
        /// <returns>true or false.</returns>
        public bool ContainsScanSetIdentifier(string identifier) {
            foreach (ScanSet ss in this.List) {
                if (ss.Identifier.Equals(identifier)) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Serialize this scan set collection.
        /// </summary>
        /// <returns>The serialized object.</returns>
        public byte[] Serialize() {
            MemoryStream ms = new MemoryStream();
            BinaryFormatter bf = new BinaryFormatter();
            bf.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
            bf.Serialize(ms, List);
            return ms.ToArray();
        }
        /// <summary>
        /// Deserialize an instance of ScanSetCollection.
        /// </summary>
        /// <param name="scanSets">The serialized scan sets.</param>
        public void Deserialize(byte[] scanSets) {
            BinaryFormatter bf = new BinaryFormatter();
            Stream fs = new MemoryStream(scanSets, 0, scanSets.GetLength(0));
            bf.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
            this.InnerList.Clear();
            this.InnerList.AddRange((ICollection) bf.Deserialize(fs));
        }
        /// <summary>
        /// Gets a string array identifying all of the hosts that have to be scanned.
        /// </summary>
        public string[] Hosts {
            get {
                this.InnerList.TrimToSize();
                ArrayList hosts = new ArrayList();
                foreach (IScanSet ss in this.List) {
                    hosts.AddRange(ss.Hosts);
                }
                return (string[]) hosts.ToArray(typeof(string));
            }
        }
	}
}
