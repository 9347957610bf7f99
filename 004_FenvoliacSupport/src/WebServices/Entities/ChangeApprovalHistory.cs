/*
 * Converts a domain change approval history entry into its web-service form, copying the
 * identifier and date and filtering the entry text.
 */
using Fenvolia.cSupport.WebServices.Entities.Generated;
using Fenvolia.Web;

namespace Fenvolia.cSupport.WebServices.Entities
{
    public class ChangeApprovalHistory : ChangeApprovalHistoryBase
    {
        public static explicit operator ChangeApprovalHistory( Fenvolia.cSupport.Entities.ChangeApprovalHistory changeApprovalHistoryEntity )
        {
            // Entry passes through HtmlUtility.RemoveInvalidHexValues; Identifier and CreatedDate
            // are copied unchanged.
            return new ChangeApprovalHistory() {
                Identifier = changeApprovalHistoryEntity.Identifier,
                CreatedDate = changeApprovalHistoryEntity.CreatedDate,
                Entry = HtmlUtility.RemoveInvalidHexValues(changeApprovalHistoryEntity.Entry)
            };
        }
    }
}
