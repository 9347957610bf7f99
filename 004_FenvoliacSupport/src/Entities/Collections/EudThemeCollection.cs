using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the EudTheme object.
	/// </summary>
	public class EudThemeCollection : EntityList<EudTheme, EudThemeLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public EudThemeCollection()
        {
        }
	}
}
