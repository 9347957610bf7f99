/*
 * Builds a typed list of IncidentHistory items for one incident number. It asks the history proxy
 * for all incident history entries and turns each row of the first returned table into an item.
 * The parameterless constructor leaves the list empty. Add and the indexer wrap the untyped
 * CollectionBase storage, casting on the way out.
 */
using System;
using System.Collections;
using System.Data;
using System.Web.Services;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.Web;

namespace Fenvolia.cSupport.Web.WebServices
{
    [WebService(Namespace = "http://webservices.fenvolia.com")]
    public class IncidentHistoryCollection : CollectionBase
    {
        #region Constructors
        public IncidentHistoryCollection() {}

        public IncidentHistoryCollection(string incidentNumber)
        {
            using (HistoryProxyService historyProxyService = new HistoryProxyService())
            {
                DataSet historyData = historyProxyService.GetHistoryEntries(HistoryTypes.IncidentAll, incidentNumber);

                // A missing or empty first table makes the constructor return with an empty
                // collection instead of failing.
                if (historyData.Tables == null ||
                    historyData.Tables.Count < 1 ||
                    historyData.Tables[0].Rows == null ||
                    historyData.Tables[0].Rows.Count < 1)
                    return;

                foreach (DataRow historyRow in historyData.Tables[0].Rows)
                {
                    // If DT_CREATED, ENTRY or ID is null or of another type, the cast throws and
                    // the empty catch skips that row alone, so Count can be smaller than the
                    // number of rows returned.
                    try
                    {
                        DateTime CreationDate = (DateTime)historyRow["DT_CREATED"];
                        string Entry = HtmlUtility.RemoveInvalidHexValues((string)historyRow["ENTRY"]);
                        int Id = (int)historyRow["ID"];

                        IncidentHistory incidentHistory =
                            new IncidentHistory(CreationDate, Entry, Id, incidentNumber);

                        Add(incidentHistory);
                    }
                    catch { }
                }
            }
        }
        #endregion

        #region CollectionBase Implementation
        public virtual void Add(IncidentHistory obj)
        {
            this.List.Add(obj);
        }

        public virtual IncidentHistory this[int index]
        {
            // Casts the stored object back to IncidentHistory; an index outside 0 to Count-1
            // throws ArgumentOutOfRangeException.
            get { return (IncidentHistory)this.List[index]; }
        }
        #endregion
    }
}
