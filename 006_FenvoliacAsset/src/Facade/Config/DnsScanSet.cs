/*
 * A scan set whose hosts are an explicit list of names, kept as given. The IScanSet members expose
 * that list, the base WMI credentials, the identifier and the scan definitions.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using Fenvolia.cAsset.Facade.Config;

namespace Fenvolia.cAsset.Facade.Config {
    [Serializable]
    public class DnsScanSet : ScanSet, IScanSet {
        private string[] hosts;

        public DnsScanSet(string name) {
            this.name = name;
        }

        public string[] Hosts {
            get { return this.hosts; }
            set { this.hosts = value; }
        }

        #region IScanSet Members

        string[] IScanSet.Hosts {
            // Returns the same array instance that was assigned, so the scanner sees any later
            // changes to it. It is null until Hosts is set.
            get { return this.hosts; }
        }

        string IScanSet.Username {
            get { return this.wmiUsername; }
        }

        string IScanSet.Password {
            get { return this.wmiPassword; }
        }

        string IScanSet.IdentifierString {
            get { return this.Identifier; }
        }

        ScanDefCollection IScanSet.ScanDefinitions {
            get { return this.scanDefinitions; }
        }

        #endregion
    }
}
