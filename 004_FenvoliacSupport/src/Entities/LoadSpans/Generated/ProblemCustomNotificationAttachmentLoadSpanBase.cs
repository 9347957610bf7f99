/*
 * Tracks which of five values should be loaded and what change state each carries, using one
 * flag-and-state pair per value that its getter creates on first use. The copy constructor clones
 * another span's load flags. Merge widens this span's flags with another's and passes on its
 * states, and LoadAllProperties flags every value. LoadProperties and IsBaseDirty each reduce the
 * five pairs to one boolean.
 */
using System;

using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated {
	/// <summary>
	/// Provides the base class for the <see cref="ProblemCustomNotificationAttachmentLoadSpan"/> helper class.
	/// </summary>
	/// <remarks>
	/// This class is not intended to be used directly in the context of a controller/view or display renderer.
	/// Changes here will be lost on generation.
	/// </remarks>
	public abstract class ProblemCustomNotificationAttachmentLoadSpanBase : LoadSpanBase
	{
		#region Fields

		/// <summary>
		/// Null until the matching getter first runs; the getter then creates a pair and passes
		/// this span to it.
		/// </summary>
		private LoadSpanProperty fileName;
		private LoadSpanProperty fileType;
		private LoadSpanProperty fileSize;
		private LoadSpanProperty fileData;
		private LoadSpanProperty guid;

		#endregion Fields
		#region Constructors

		/// <summary>
		/// Chains to this(false, null), then copies the span's own Load and each value's Load.
		/// States are left as the freshly created pairs hold them.
		/// </summary>
		protected ProblemCustomNotificationAttachmentLoadSpanBase(
			ProblemCustomNotificationAttachmentLoadSpanBase loadSpan)
			: this(false, null)
		{
			// Set load for whole load span.
			this.Load = loadSpan.Load;
			this.FileName.Load = loadSpan.FileName.Load;
			this.FileType.Load = loadSpan.FileType.Load;
			this.FileSize.Load = loadSpan.FileSize.Load;
			this.FileData.Load = loadSpan.FileData.Load;
			this.Guid.Load = loadSpan.Guid.Load;
		}

		protected ProblemCustomNotificationAttachmentLoadSpanBase(
			bool loadAllProperties,
			LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		#endregion Constructors
	
		#region Properties

		public LoadSpanProperty FileName
		{
			get
			{
				if (this.fileName == null)
				{
					this.fileName = new LoadSpanProperty(this);
				}
				return this.fileName;
			}
		}

		public LoadSpanProperty FileType
		{
			get
			{
				if (this.fileType == null)
				{
					this.fileType = new LoadSpanProperty(this);
				}
				return this.fileType;
			}
		}

		public LoadSpanProperty FileSize
		{
			get
			{
				if (this.fileSize == null)
				{
					this.fileSize = new LoadSpanProperty(this);
				}
				return this.fileSize;
			}
		}

		public LoadSpanProperty FileData
		{
			get
			{
				if (this.fileData == null)
				{
					this.fileData = new LoadSpanProperty(this);
				}
				return this.fileData;
			}
		}

		public LoadSpanProperty Guid
		{
			get
			{
				if (this.guid == null)
				{
					this.guid = new LoadSpanProperty(this);
				}
				return this.guid;
			}
		}
		#endregion

		#region Methods

		internal virtual bool LoadProperties
		{
			get
			{
				// The OR short-circuits, so once a flag is true the remaining getters are not
				// called and their pairs stay unallocated.
				return 
					this.FileName.Load ||
					this.FileType.Load ||
					this.FileSize.Load ||
					this.FileData.Load ||
					this.Guid.Load;
			}
		}

		internal bool IsBaseDirty
		{
			get
			{
				// A single Dirty pair is enough to make the whole span report dirty.
				return 
					this.FileName.State.Equals(LoadSpanState.Dirty) ||
					this.FileType.State.Equals(LoadSpanState.Dirty) ||
					this.FileSize.State.Equals(LoadSpanState.Dirty) ||
					this.FileData.State.Equals(LoadSpanState.Dirty) ||
					this.Guid.State.Equals(LoadSpanState.Dirty);
			}
		}

		/// <summary>
		/// Load flags only widen: a flag already true stays true, and a false flag takes the
		/// incoming value.
		/// </summary>
		internal virtual void Merge(Fenvolia.cSupport.Entities.LoadSpans.ProblemCustomNotificationAttachmentLoadSpan loadSpan)
		{
			// Merge the load span with the existing values and refresh the state.
			this.FileName.Load = this.FileName.Load || loadSpan.FileName.Load;
			this.FileType.Load = this.FileType.Load || loadSpan.FileType.Load;
			this.FileSize.Load = this.FileSize.Load || loadSpan.FileSize.Load;
			this.FileData.Load = this.FileData.Load || loadSpan.FileData.Load;
			this.Guid.Load = this.Guid.Load || loadSpan.Guid.Load;

			// The state is passed on for every value, whether or not either span flags it.
			this.FileName.SetState(loadSpan.FileName.State);
			this.FileType.SetState(loadSpan.FileType.State);
			this.FileSize.SetState(loadSpan.FileSize.State);
			this.FileData.SetState(loadSpan.FileData.State);
			this.Guid.SetState(loadSpan.Guid.State);
		}

		public override void LoadAllProperties()
		{
			// Sets all five flags. Each getter runs, so all five pairs exist afterwards.
			this.FileName.Load = true;
			this.FileType.Load = true;
			this.FileSize.Load = true;
			this.FileData.Load = true;
			this.Guid.Load = true;
		}

		#endregion Methods
	}
}
