using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ImageData object.
	/// </summary>
	public class ImageDataCollection : EntityList<ImageData, ImageDataLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ImageDataCollection()
        {
        }
	}
}
