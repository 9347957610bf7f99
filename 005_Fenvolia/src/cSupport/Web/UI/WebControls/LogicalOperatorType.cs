/*
 * Two ways of joining conditions: OR has value 0 and AND has value 1.
 */
namespace Fenvolia.cSupport.Web.UI.WebControls
{
    public enum LogicalOperatorType
    {
        OR,
        AND
    }
}
