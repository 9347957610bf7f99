/*
 * Six text comparisons, numbered 0 to 5 in declaration order, so reordering them changes their
 * values.
 */
namespace Fenvolia.cSupport.Web.UI.WebControls
{
    public enum MatchingType
    {
        Contains,
        DoesNotContain,
        Is,
        IsNot,
        StartsWith,
        EndsWith
    }
}
