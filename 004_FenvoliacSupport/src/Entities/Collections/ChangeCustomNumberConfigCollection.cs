using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ChangeCustomNumberConfig object.
	/// </summary>
	public class ChangeCustomNumberConfigCollection : EntityList<ChangeCustomNumberConfig, ChangeCustomNumberConfigLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ChangeCustomNumberConfigCollection()
        {
        }
	}
}
