/*
 * Holds one incident history entry as public fields. They are filled either one by one after the
 * parameterless constructor or through one of two constructors.
 */
using System;
using System.Web.Services;

namespace Fenvolia.cSupport.Web.WebServices
{
    [WebService(Namespace = "http://webservices.fenvolia.com")]
    public class IncidentHistory
    {
        #region Members
        public DateTime DateCreated;
        public string Entry;
        public int Id;
        public string IncidentNumber;
        public bool IsEditable;
        public int OwnerGroupId;
        public int OwnerId;
        public int TimeWorked;
        public string OwnerName;
        #endregion

        #region Constructors
        public IncidentHistory() { }

        /// <summary>
        /// Sets every field except OwnerName, which no constructor in this class assigns.
        /// </summary>
        public IncidentHistory(DateTime dateCreated, string entry, int id, string incidentNumber, bool isEditable,
                               int ownerGroupId, int ownerId, int timeWorked)
        {
            DateCreated = dateCreated;
            Entry = entry;
            Id = id;
            IncidentNumber = incidentNumber;
            IsEditable = isEditable;
            OwnerGroupId = ownerGroupId;
            OwnerId = ownerId;
            TimeWorked = timeWorked;
        }

        /// <summary>
        /// Sets only the four values the history collection reads from a data row. IsEditable stays
        /// false, OwnerGroupId, OwnerId and TimeWorked stay 0, and OwnerName stays null.
        /// </summary>
        public IncidentHistory(DateTime dateCreated, string entry, int id, string incidentNumber)
        {
            this.DateCreated = dateCreated;
            this.Entry = entry;
            this.Id = id;
            this.IncidentNumber = incidentNumber;
        }
        #endregion
    }
}
