/*
 * Four message fields, To, From, Subject and Body, with implicit values 0 to 3.
 */
namespace Fenvolia.cSupport.Web.UI.WebControls
{
    public enum FieldType
    {
        To,
        From,
        Subject,
        Body
    }
}
