/*
 * Converts a domain change into the web-service Change, copying each field only when the entity's
 * load span marks it as requested or as not Unloaded; skipped fields keep ChangeBase defaults such
 * as null, DateTime.MinValue and IncidentPriority.Null. Related entities are either converted
 * through their own explicit operators or reduced to a label or name. Reason, Description and
 * Results pass through HtmlUtility.RemoveInvalidHexValues. The extra members declared here hold
 * flattened display values: labels, names and a colon-joined list of workflow group GUIDs.
 */
using System;
using System.Text;
using Fenvolia.cSupport.WebServices.Entities.Generated;
using Fenvolia.Web;

namespace Fenvolia.cSupport.WebServices.Entities
{
    public class Change : ChangeBase
    {
        /// <summary>
        /// Set by the conversion to Category.ToEudString() only when the category is loaded or
        /// requested and is not new; otherwise it stays null.
        /// </summary>
        private string _categoryLabel;
        public string CategoryLabel
        {
            get { return _categoryLabel; }
            set { _categoryLabel = value; }
        }
        /// <summary>
        /// Mirrors Status.EudLabel after that label's fallback to Label, so both always hold the
        /// same text when set by the conversion.
        /// </summary>
        public string StatusLabel
        {
            get;
            set;
        }
        /// <summary>
        /// Copied from the entity unconditionally, unlike most fields, which depend on the load
        /// span.
        /// </summary>
        public string EntityName
        {
            get;
            set;
        }
        /// <summary>
        /// Reads always return Description, and assignments are discarded, so Info is null until
        /// Description has been copied.
        /// </summary>
        public string Info
        {
            get { return Description; }
            set { return; }
        }
        /// <summary>
        /// GUIDs of the change's workflow groups joined with ':'. It stays empty when the workflow
        /// group span is neither requested nor loaded.
        /// </summary>
        public string WorkflowGroupGuids = string.Empty;

        /// <summary>
        /// Defaults to false and is overwritten only when the IsPendingApproval span is requested
        /// or loaded.
        /// </summary>
        private bool _isPendingApproval = false;
        public bool IsPendingApproval
        {
            get
            {
                return _isPendingApproval;
            }
            set
            {
                _isPendingApproval = value;
            }
        }

        private string _customerName;
        public string CustomerName
        {
            get { return _customerName; }
            set { _customerName = value; }
        }

        private string _assigneeName;
        public string AssigneeName
        {
            get { return _assigneeName; }
            set { _assigneeName = value; }
        }

        /// <summary>
        /// Header and Footer are plain holders; the conversion below never assigns them.
        /// </summary>
        private string _header;
        public string Header
        {
            get { return _header; }
            set { _header = value; }
        }

        private string _footer;
        public string Footer
        {
            get { return _footer; }
            set { _footer = value; }
        }

        /// <summary>
        /// Explicit cast from the domain change. Each block tests the same rule: copy when
        /// span.Load is true OR span.State is not Unloaded. For example, Load false with State
        /// Unloaded skips the field, while Load true copies it even if State is still Unloaded.
        /// </summary>
        public static explicit operator Change( Fenvolia.cSupport.Entities.Change changeEntity )
        {
            Change change = new Change();

            // Identifier is copied without any span check, so every converted change carries it.
            change.Identifier = changeEntity.Identifier;
            change.EntityName = changeEntity.EntityName;
            if(changeEntity.LoadSpan.Number.Load || changeEntity.LoadSpan.Number.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                change.Number = changeEntity.Number;
            }
            if(changeEntity.LoadSpan.CustomNumber.Load || changeEntity.LoadSpan.CustomNumber.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                change.CustomNumber = changeEntity.CustomNumber;
            }
            if(changeEntity.LoadSpan.CreatedDate.Load || changeEntity.LoadSpan.CreatedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                change.CreatedDate = changeEntity.CreatedDate;
            }
            if(changeEntity.LoadSpan.ClosedDate.Load || changeEntity.LoadSpan.ClosedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                change.ClosedDate = changeEntity.ClosedDate;
            }
            if(changeEntity.LoadSpan.ScheduleImplementationDate.Load || changeEntity.LoadSpan.ScheduleImplementationDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                change.ScheduleImplementationDate = changeEntity.ScheduleImplementationDate;
            }
            if( changeEntity.LoadSpan.Reason.Load || changeEntity.LoadSpan.Reason.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ) {
                // The three long text fields are filtered through
                // HtmlUtility.RemoveInvalidHexValues; the other strings are copied as they are.
                change.Reason = HtmlUtility.RemoveInvalidHexValues(changeEntity.Reason);
            }
            if( changeEntity.LoadSpan.Description.Load || changeEntity.LoadSpan.Description.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ) {
                change.Description = HtmlUtility.RemoveInvalidHexValues(changeEntity.Description);
            }
            if( changeEntity.LoadSpan.Results.Load || changeEntity.LoadSpan.Results.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ) {
                change.Results = HtmlUtility.RemoveInvalidHexValues(changeEntity.Results);
            }
            if( changeEntity.LoadSpan.Priority.Load || changeEntity.LoadSpan.Priority.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ) {
                // Maps between the two priority enums by numeric value through int, so only the
                // underlying numbers need to line up, not the member names.
                change.Priority = (IncidentPriority) (int)changeEntity.Priority;
            }
            if( changeEntity.LoadSpan.IsPendingApproval.Load || changeEntity.LoadSpan.IsPendingApproval.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ) {
                change.IsPendingApproval = changeEntity.IsPendingApproval;
            }
            if( changeEntity.LoadSpan.AssociatedCost.Load || changeEntity.LoadSpan.AssociatedCost.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ) {
                change.AssociatedCost = changeEntity.AssociatedCost;
            }
            if( changeEntity.LoadSpan.IsCourtesyTicket.Load || changeEntity.LoadSpan.IsCourtesyTicket.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ) {
                change.IsCourtesyTicket = changeEntity.IsCourtesyTicket;
            }
            // Guarded by the EudLabel span of ChangeType, not by ChangeType itself. Only EudLabel
            // is filled on the new CustomChangeType; a blank or whitespace EudLabel such as "  "
            // falls back to the entity's Label.
            if( changeEntity.LoadSpan.ChangeType.EudLabel.Load || changeEntity.LoadSpan.ChangeType.EudLabel.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ) {
                if( !changeEntity.ChangeType.IsNew ) {
                    change.ChangeType = new CustomChangeType();
                    change.ChangeType.EudLabel = (changeEntity.ChangeType.EudLabel.Trim().Length == 0)
                        ? changeEntity.ChangeType.Label
                        : changeEntity.ChangeType.EudLabel;
                }
            }
            // A new customer is skipped, leaving Customer null; otherwise the Customer explicit
            // operator builds the nested object.
            if( changeEntity.LoadSpan.Customer.Load || changeEntity.LoadSpan.Customer.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ) {
                if( !changeEntity.Customer.IsNew ) {
                    change.Customer = (Customer) changeEntity.Customer;
                }
            }
            // Only State is checked here, with no Load test, so a requested but still Unloaded
            // company is not copied.
            if( changeEntity.LoadSpan.Company.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ) {
                if( !changeEntity.Company.IsNew ) {
                    change.Company = (Company) changeEntity.Company;
                }
            }
            // Category and CategoryLabel are set together, so CategoryLabel is non-null only when
            // Category is.
            if( changeEntity.LoadSpan.Category.Load || changeEntity.LoadSpan.Category.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ) {
                if( !changeEntity.Category.IsNew ) {
                    change.Category = (Category) changeEntity.Category;
                    change.CategoryLabel = changeEntity.Category.ToEudString();
                }
            }
            // Builds a fresh ChangeStatus holding only EudLabel, with the same blank-to-Label
            // fallback as ChangeType, and copies that text into StatusLabel.
            if( changeEntity.LoadSpan.Status.EudLabel.Load || changeEntity.LoadSpan.Status.EudLabel.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ) {
                if( !changeEntity.Status.IsNew ) {
                    change.Status = new ChangeStatus();
                    change.Status.EudLabel = (changeEntity.Status.EudLabel.Trim().Length == 0)
                        ? changeEntity.Status.Label
                        : changeEntity.Status.EudLabel;
                    change.StatusLabel = change.Status.EudLabel;
                }
            }
            // Each source record is converted through its own explicit operator and only when that
            // record is not new.
            if( changeEntity.LoadSpan.SourceIncident.Load || changeEntity.LoadSpan.SourceIncident.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ) {
                if( !changeEntity.SourceIncident.IsNew ) {
                    change.SourceIncident = (Incident) changeEntity.SourceIncident;
                }
            }
            if( changeEntity.LoadSpan.SourceProblem.Load || changeEntity.LoadSpan.SourceProblem.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ) {
                if( !changeEntity.SourceProblem.IsNew ) {
                    change.SourceProblem = (Problem) changeEntity.SourceProblem;
                }
            }
            if( changeEntity.LoadSpan.SourcePurchase.Load || changeEntity.LoadSpan.SourcePurchase.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ) {
                if( !changeEntity.SourcePurchase.IsNew ) {
                    change.SourcePurchase = (Purchase) changeEntity.SourcePurchase;
                }
            }
            // Impact and Urgency are reduced to objects carrying only Name, gated by the Name
            // sub-span.
            if( changeEntity.LoadSpan.Impact.Name.Load || changeEntity.LoadSpan.Impact.Name.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ) {
                if( !changeEntity.Impact.IsNew ) {
                    change.Impact = new Impact();
                    change.Impact.Name = changeEntity.Impact.Name;
                }
            }
            if( changeEntity.LoadSpan.Urgency.Name.Load || changeEntity.LoadSpan.Urgency.Name.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ) {
                if( !changeEntity.Urgency.IsNew ) {
                    change.Urgency = new Urgency();
                    change.Urgency.Name = changeEntity.Urgency.Name;
                }
            }
            // Like Company, this checks State only.
            if( changeEntity.LoadSpan.ServiceContract.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ) {
                if( !changeEntity.ServiceContract.IsNew ) {
                    change.ServiceContract = (ServiceContract) changeEntity.ServiceContract;
                }
            }
            // A new collection is built whenever the span qualifies, so an entity with no
            // attachments yields an empty collection rather than null; each item goes through the
            // ChangeAttachment operator.
            if( changeEntity.LoadSpan.Attachments.Load || changeEntity.LoadSpan.Attachments.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ) {
                change.Attachments = new Collections.ChangeAttachmentCollection();
                foreach( Fenvolia.cSupport.Entities.ChangeAttachment changeAttachmentEntity in changeEntity.Attachments ) {
                    change.Attachments.Add( (Fenvolia.cSupport.WebServices.Entities.ChangeAttachment) changeAttachmentEntity );
                }
            }
            // With Load set, DisplayName is read even for a new customer. Without Load, the span
            // must be loaded and the customer must not be new. The assignee test below follows the
            // same pattern.
            if( changeEntity.LoadSpan.Customer.DisplayName.Load || ( changeEntity.LoadSpan.Customer.DisplayName.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded && !changeEntity.Customer.IsNew ) ) {
                change.CustomerName = changeEntity.Customer.DisplayName;
            }
            if( changeEntity.LoadSpan.Assignee.DisplayName.Load || ( changeEntity.LoadSpan.Assignee.DisplayName.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded && !changeEntity.Assignee.IsNew ) ) {
                change.AssigneeName = changeEntity.Assignee.DisplayName;
            }
            // With Load set, the loop runs even for zero groups and produces an empty string. For
            // example, groups a and b build "a:b:", and the trim yields "a:b".
            if( changeEntity.LoadSpan.ChangeWorkflowGroups.WorkflowGroupGuid.Load || ( changeEntity.LoadSpan.ChangeWorkflowGroups.WorkflowGroupGuid.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded && changeEntity.ChangeWorkflowGroups.Count > 0 ) ) {
                StringBuilder workflowGroupGuids = new StringBuilder( string.Empty );
                foreach( Fenvolia.cSupport.Entities.ChangeWorkflowGroup changeWorkflowGroup in changeEntity.ChangeWorkflowGroups ) {
                    workflowGroupGuids.AppendFormat( "{0}:", changeWorkflowGroup.WorkflowGroupGuid.ToString() );
                }
                // TrimEnd strips the trailing separator left by the loop.
                change.WorkflowGroupGuids = workflowGroupGuids.ToString().TrimEnd( new char[] { ':' } );
            }

            return change;
        }
    }
}
