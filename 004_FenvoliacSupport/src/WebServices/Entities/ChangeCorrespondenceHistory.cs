/*
 * Converts a domain change correspondence history entry into its web-service form, copying its
 * identifier and creation date.
 */
using Fenvolia.cSupport.WebServices.Entities.Generated;
using Fenvolia.Web;

namespace Fenvolia.cSupport.WebServices.Entities
{
    public class ChangeCorrespondenceHistory : ChangeCorrespondenceHistoryBase
    {
        public static explicit operator ChangeCorrespondenceHistory( Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory changeCorrespondenceHistoryEntity )
        {
            // The entry text goes through HtmlUtility.RemoveInvalidHexValues before assignment;
            // Identifier and CreatedDate are copied as they are.
            return new ChangeCorrespondenceHistory() {
                Identifier = changeCorrespondenceHistoryEntity.Identifier,
                CreatedDate = changeCorrespondenceHistoryEntity.CreatedDate,
                Entry = HtmlUtility.RemoveInvalidHexValues(changeCorrespondenceHistoryEntity.Entry)
            };
        }
    }
}
