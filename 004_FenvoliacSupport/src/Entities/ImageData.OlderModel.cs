using System;
using System.Diagnostics;
using System.Security.Permissions;

using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// This is the class you will be interacting with for all
    /// Data based operations.
    /// </summary>
    [Serializable, DebuggerStepThrough]
    public partial class ImageData : ImageDataBase
    {
        #region Class Construction

        /// <summary>
        /// Instantiates a new instance of the ImageData class.
        /// </summary>
        public ImageData()
            : base()
        {
        }

        /// <summary>
        /// Instantiates a new instance of the ImageData class.
        /// </summary>
        public ImageData(int identifier)
            : this(identifier, null)
        {
        }

        /// <summary>
        /// Instantiates a new instance of the ImageData class.
        /// </summary>
        public ImageData(int identifier, ImageDataLoadSpan loadSpan)
            : base(identifier, loadSpan)
        {
        }

        #endregion
    }
}
