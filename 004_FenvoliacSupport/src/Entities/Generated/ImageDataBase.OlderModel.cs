#region

using System;
using System.Diagnostics;
using System.Security.Permissions;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

#endregion

namespace Fenvolia.cSupport.Entities.Generated
{
    /// <summary>
    /// This is the generated base class of the
    /// <see cref="ImageData"/> type.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    public abstract partial class ImageDataBase : EntityBase
    {
        #region Class Construction

        /// <summary>
        /// Instantiates a new instance of the <see cref="ImageDataBase"/> class.
        /// </summary>
        public ImageDataBase()
            : this(0, null)
        {
        }

        /// <summary>
        /// Instantiates a new instance of the <see cref="ImageDataBase"/> class.
        /// </summary>
        public ImageDataBase(int identifier)
            : this(identifier, null)
        {
        }

        /// <summary>
        /// Instantiates a new instance of the <see cref="ImageDataBase"/> class.
        /// </summary>
        public ImageDataBase(int identifier, ImageDataLoadSpan loadSpan)
            : base()
        {
            _identifier = identifier;
            // A null load span falls back to ImageDataLoadSpan.Full, so LoadSpan is never null
            // after construction.
            if (loadSpan == null)
            {
                loadSpan = ImageDataLoadSpan.Full;
            }

            _loadSpan = loadSpan;
        }

        #endregion


        #region Entity Properties

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public virtual int Identifier
        {
            get { return _identifier; }
        }

        /// <summary>
        /// Gets or sets the image.
        /// </summary>
        /// <value>The image.</value>
        public virtual System.Byte[] Image
        {
            get { return _image; }
            set
            {
                // Arrays are compared by reference. Assigning the same array instance does not
                // mark the entity dirty, but a different array with identical bytes does.
                if (_image == value)
                {
                    return;
                }

                // Only a real change of reference reaches here, so SetDirty is not raised for
                // no-op assignments.
                SetDirty();
                _image = value;
            }
        }

        /// <summary>
        /// Gets the load span.
        /// </summary>
        /// <value>The load span.</value>
        public virtual new ImageDataLoadSpan LoadSpan
        {
            get { return _loadSpan; }
        }

        #endregion
    }
}
