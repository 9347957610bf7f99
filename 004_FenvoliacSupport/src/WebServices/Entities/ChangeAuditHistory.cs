/*
 * Converts a domain change audit history entry into its web-service form, copying the identifier
 * and date.
 */
using Fenvolia.cSupport.WebServices.Entities.Generated;
using Fenvolia.Web;

namespace Fenvolia.cSupport.WebServices.Entities
{
    public class ChangeAuditHistory : ChangeAuditHistoryBase
    {
        public static explicit operator ChangeAuditHistory( Fenvolia.cSupport.Entities.ChangeAuditHistory changeAuditHistoryEntity )
        {
            // Only Entry is filtered, through HtmlUtility.RemoveInvalidHexValues; the other two
            // fields are copied directly.
            return new ChangeAuditHistory() {
                Identifier = changeAuditHistoryEntity.Identifier,
                CreatedDate = changeAuditHistoryEntity.CreatedDate,
                Entry = HtmlUtility.RemoveInvalidHexValues(changeAuditHistoryEntity.Entry)
            };
        }
    }
}
