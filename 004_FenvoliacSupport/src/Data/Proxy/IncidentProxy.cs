/*
 * Defines two field-only data carriers: one for an incident record and one for an attachment. They
 * have no constructors, properties or logic. Until assigned, int fields read 0, DateTime fields
 * read DateTime.MinValue, and strings, Status and FileData read null.
 */
using System;
using System.Data.SqlTypes;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.Data;

namespace Fenvolia.cSupport.Data.Proxy
{
    public class IncidentData
    {
        public int ID;
        public int AssetID;
        public int AssigneeID;
        public int PreviousAssigneeID;
        public int AuthorID;
        public int CategoryID;
        public int ClosedByID;
        public int CustomerID;
        public int GroupID;
        public int SLAID;
        public int ParentID;
        public int TemplateID;
        public int RouteCount;
        /// <summary>
        /// Unlike the other identifier fields, this one is a string, so an unset value is null
        /// rather than 0.
        /// </summary>
        public string ContractLineID;
        public DateTime DateClosed;
        public DateTime DateCreated;
        public DateTime FollowupDate;
        public DateTime DateEscalationLastOccurred;
        public int MissedEscalations;
        public int MissedEmergencyEscalations;
        public int AutoRouteLevel;
        public string TicketNumber;
        public int PriorityLevel;
        public string IssueDescription;
        public string IssueResolution;
        public int Source;
        public IncidentStatus Status;
        public bool SLAClosureWarningSent;
        public bool ClearLoadBalancedRouteHistory;
        public DateTime ModifiedDate;
        public int ModifiedByID;
    }

    public class IncidentAttachmentData
    {
        public int ID;
        public string FileName;
        public string FileType;
        public int FileSize;
        /// <summary>
        /// Holds the raw attachment bytes. No code here ties FileSize to FileData.Length, so
        /// callers must keep the two in step.
        /// </summary>
        public byte[] FileData;
    }
}
