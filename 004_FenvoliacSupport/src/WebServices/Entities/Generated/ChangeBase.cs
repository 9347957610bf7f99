/*
 * Public fields of the web-service Change. Values the conversion skips keep the defaults set here,
 * so MinValue dates, a zero cost and IncidentPriority.Null all mean the value was not copied.
 */
using System;
using Fenvolia.cSupport.WebServices.Entities.Collections;

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
    public abstract class ChangeBase
    {
        public int Identifier;
        public string Number;
        public string Reason;
        public string Description;
        public string Results;
        public DateTime CreatedDate = DateTime.MinValue;
        /// <summary>
        /// The Change operator never assigns ModifiedDate, AuthorizationDate,
        /// ActualImplementationDate, ReviewDate or DueDate, so these remain DateTime.MinValue after
        /// conversion.
        /// </summary>
        public DateTime ModifiedDate = DateTime.MinValue;
        public DateTime ClosedDate = DateTime.MinValue;
        public DateTime AuthorizationDate = DateTime.MinValue;
        public DateTime ScheduleImplementationDate = DateTime.MinValue;
        public DateTime ActualImplementationDate = DateTime.MinValue;
        public DateTime ReviewDate = DateTime.MinValue;
        public DateTime DueDate = DateTime.MinValue;
        public bool IsCourtesyTicket;
        public decimal AssociatedCost = 0.0M;
        public string CustomNumber;
        /// <summary>
        /// Stays Null when the priority span is neither requested nor loaded.
        /// </summary>
        public IncidentPriority Priority = IncidentPriority.Null;
        /// <summary>
        /// The nested objects below remain null when their spans are skipped or the related entity
        /// is new.
        /// </summary>
        public CustomChangeType ChangeType;
        public Customer Customer;
        public Company Company;
        public Category Category;
        public ChangeStatus Status;
        public Incident SourceIncident;
        public Problem SourceProblem;
        public Purchase SourcePurchase;
        public Impact Impact;
        public Urgency Urgency;
        public ServiceContract ServiceContract;
        public ChangeAttachmentCollection Attachments;

    }
}
