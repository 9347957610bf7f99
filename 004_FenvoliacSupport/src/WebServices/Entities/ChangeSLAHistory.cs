/*
 * Converts a domain change SLA history entry into its web-service form, copying the identifier and
 * date.
 */
using Fenvolia.cSupport.WebServices.Entities.Generated;
using Fenvolia.Web;

namespace Fenvolia.cSupport.WebServices.Entities
{
    public class ChangeSLAHistory : ChangeSLAHistoryBase
    {
        public static explicit operator ChangeSLAHistory( Fenvolia.cSupport.Entities.ChangeSLAHistory changeSLAHistoryEntity )
        {
            // Entry is filtered through HtmlUtility.RemoveInvalidHexValues; the remaining fields
            // are copied directly.
            return new ChangeSLAHistory() {
                Identifier = changeSLAHistoryEntity.Identifier,
                CreatedDate = changeSLAHistoryEntity.CreatedDate,
                Entry = HtmlUtility.RemoveInvalidHexValues(changeSLAHistoryEntity.Entry)
            };
        }
    }
}
