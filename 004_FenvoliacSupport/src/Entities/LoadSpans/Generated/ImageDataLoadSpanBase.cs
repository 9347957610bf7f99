/*
 * Generated base for image-data load spans. It has six plain flags and a Parent span of the same
 * ImageDataLoadSpan type, so a selection can reach up a chain of parent entries. Plain flags and
 * the parent are created lazily on first read, with this span as owner or instantiating span. The
 * copy constructor and Merge recurse into Parent only while the source's parent is loaded, so
 * their depth follows the length of the loaded chain. LoadProperties and IsBaseDirty read just the
 * direct parent's flag and state.
 */
using System;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    public abstract class ImageDataLoadSpanBase : LoadSpanBase
    {
        #region Member Variables
        private LoadSpanProperty name;
        private LoadSpanProperty mimeType;
        private LoadSpanProperty isDirectory;
        private LoadSpanProperty isAvailableToEud;
        private LoadSpanProperty size;
        private LoadSpanProperty content;
        /// <summary>
        /// Same type as the owning span; null until read, or until copied from a loaded source
        /// parent.
        /// </summary>
        private ImageDataLoadSpan parent;
        #endregion

        #region Constructors
        /// <summary>
        /// Starts blank through this(false, null), then copies the source's Load flag and the six
        /// plain flags, but no states.
        /// </summary>
        protected ImageDataLoadSpanBase(ImageDataLoadSpanBase loadSpan)
            : this(false, null)
        {
            Load = loadSpan.Load;

            Name.Load = loadSpan.Name.Load;
            MimeType.Load = loadSpan.MimeType.Load;
            IsDirectory.Load = loadSpan.IsDirectory.Load;
            IsAvailableToEud.Load = loadSpan.IsAvailableToEud.Load;
            Size.Load = loadSpan.Size.Load;
            Content.Load = loadSpan.Content.Load;

            // Recursion example: copying a span whose parent and grandparent are loaded copies two
            // levels, and stops at the first parent whose Load is false.
            if (loadSpan.Parent.Load)
            {
                parent = new ImageDataLoadSpan(loadSpan.Parent);
            }


        }

        protected ImageDataLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        { }
        #endregion

        #region Properties
        /// <summary>
        /// Each plain getter builds its LoadSpanProperty once, owned by this span, and reuses it
        /// afterwards.
        /// </summary>
        public LoadSpanProperty Name
        {
            get
            {
                if (name == null)
                {
                    name = new LoadSpanProperty(this);
                }

                return name;
            }
        }

        public LoadSpanProperty MimeType
        {
            get
            {
                if (mimeType == null)
                {
                    mimeType = new LoadSpanProperty(this);
                }

                return mimeType;
            }
        }

        public LoadSpanProperty IsDirectory
        {
            get
            {
                if (isDirectory == null)
                {
                    isDirectory = new LoadSpanProperty(this);
                }

                return isDirectory;
            }
        }

        public LoadSpanProperty IsAvailableToEud
        {
            get
            {
                if (isAvailableToEud == null)
                {
                    isAvailableToEud = new LoadSpanProperty(this);
                }

                return isAvailableToEud;
            }
        }

        public LoadSpanProperty Size
        {
            get
            {
                if (size == null)
                {
                    size = new LoadSpanProperty(this);
                }

                return size;
            }
        }

        public LoadSpanProperty Content
        {
            get
            {
                if (content == null)
                {
                    content = new LoadSpanProperty(this);
                }

                return content;
            }
        }

        public ImageDataLoadSpan Parent 
        { 
            get 
            { 
                if(parent == null) 
                { 
                    // A parent reached only by reading starts with nothing loaded and this span as
                    // its instantiating span; its own Parent stays null until read.
                    parent = new ImageDataLoadSpan(false, this); 
                } 
 
                return parent; 
            } 
        } 
        
        #endregion

        #region Methods

        internal virtual bool LoadProperties
        {
            // Reads only Parent.Load, not Parent.LoadProperties, so this check never walks the
            // chain; it stops at the first true flag.
            get { return Name.Load || MimeType.Load || IsDirectory.Load || IsAvailableToEud.Load || Size.Load || Content.Load || Parent.Load; }
        }

        internal bool IsBaseDirty
        {
            // As in LoadProperties, only the direct parent's State is checked, not the parent's
            // children.
            get { return Name.State.Equals (LoadSpanState.Dirty) || MimeType.State.Equals (LoadSpanState.Dirty) || IsDirectory.State.Equals (LoadSpanState.Dirty) || IsAvailableToEud.State.Equals (LoadSpanState.Dirty) || Size.State.Equals (LoadSpanState.Dirty) || Content.State.Equals (LoadSpanState.Dirty) || Parent.State.Equals(LoadSpanState.Dirty) || false; }
        }

        internal virtual void Merge(ImageDataLoadSpan loadSpan)
        {
            // Each flag is ORed with the incoming one; for example, Content false here and true
            // incoming becomes true.
            Name.Load = Name.Load || loadSpan.Name.Load;
            MimeType.Load = MimeType.Load || loadSpan.MimeType.Load;
            IsDirectory.Load = IsDirectory.Load || loadSpan.IsDirectory.Load;
            IsAvailableToEud.Load = IsAvailableToEud.Load || loadSpan.IsAvailableToEud.Load;
            Size.Load = Size.Load || loadSpan.Size.Load;
            Content.Load = Content.Load || loadSpan.Content.Load;

            // Recursing only into a loaded incoming parent bounds the merge by the incoming span's
            // loaded chain.
            if (loadSpan.Parent.Load)
            {
                Parent.Merge(loadSpan.Parent);
            }

            // Every child, including Parent, ends in the incoming span's state, set after the
            // flags.
            Name.SetState(loadSpan.Name.State);
            MimeType.SetState(loadSpan.MimeType.State);
            IsDirectory.SetState(loadSpan.IsDirectory.State);
            IsAvailableToEud.SetState(loadSpan.IsAvailableToEud.State);
            Size.SetState(loadSpan.Size.State);
            Content.SetState(loadSpan.Content.State);
            Parent.SetState(loadSpan.Parent.State);
        }

        public override void LoadAllProperties()
        {
            Name.Load = true;
            MimeType.Load = true;
            IsDirectory.Load = true;
            IsAvailableToEud.Load = true;
            Size.Load = true;
            Content.Load = true;
            // Marks the parent span loaded without selecting any of its properties or its own
            // Parent.
            Parent.Load = true;
        }
        #endregion
    }
}
