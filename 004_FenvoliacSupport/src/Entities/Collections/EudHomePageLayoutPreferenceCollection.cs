using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the EudHomePageLayoutPreference object.
	/// </summary>
	public class EudHomePageLayoutPreferenceCollection : EntityList<EudHomePageLayoutPreference, EudHomePageLayoutPreferenceLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public EudHomePageLayoutPreferenceCollection()
        {
        }
	}
}
