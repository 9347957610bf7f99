/*
 * Converts a domain change customer work history entry into its web-service form, keeping its
 * identifier and creation date.
 */
using Fenvolia.cSupport.WebServices.Entities.Generated;
using Fenvolia.Web;

namespace Fenvolia.cSupport.WebServices.Entities
{
    public class ChangeCustomerWorkHistory : ChangeCustomerWorkHistoryBase
    {
        public static explicit operator ChangeCustomerWorkHistory( Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory changeCustomerWorkHistoryEntity )
        {
            // Entry is passed through HtmlUtility.RemoveInvalidHexValues, while Identifier and
            // CreatedDate are copied unchanged.
            return new ChangeCustomerWorkHistory() {
                Identifier = changeCustomerWorkHistoryEntity.Identifier,
                CreatedDate = changeCustomerWorkHistoryEntity.CreatedDate,
                Entry = HtmlUtility.RemoveInvalidHexValues(changeCustomerWorkHistoryEntity.Entry)
            };
        }
    }
}
