// This file is generated

using System;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Represents which columns to load for a given <see cref="ProblemStatus"/> instance.
	/// </summary>
	public abstract class ProblemStatusLoadSpanBase : LoadSpanBase
	{
		#region Fields
		/// <summary>
		/// This span has only plain fields and no child relations, so copying, merging and the
		/// checks below never recurse.
		/// </summary>
		private LoadSpanProperty pendingDeletion;
		private LoadSpanProperty label;
		private LoadSpanProperty position;
		private LoadSpanProperty eudLabel;
		private LoadSpanProperty type;
		#endregion

		#region Constructors

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="loadSpan">The instance to copy.</param>
		protected ProblemStatusLoadSpanBase(ProblemStatusLoadSpanBase loadSpan)
			: this(false, null)
		{
			// The chained constructor ran with loadAllProperties false and a null instantiating
			// load span. Only the five flag values are copied; the property objects are this
			// copy's own.
			Load = loadSpan.Load;
			PendingDeletion.Load = loadSpan.PendingDeletion.Load;
			Label.Load = loadSpan.Label.Load;
			Position.Load = loadSpan.Position.Load;
			EudLabel.Load = loadSpan.EudLabel.Load;
			Type.Load = loadSpan.Type.Load;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="loadAllProperties">Whether to mark this instance and all child load spans to load or not.</param>
		/// <param name="instantiatingLoadSpan">The load span instantiating this instance.</param>
		protected ProblemStatusLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{
		}
		#endregion

		#region Load span properties

		/// <summary>
		/// Gets an instance that represents the load span for the PendingDeletion property.
		/// </summary>
		public LoadSpanProperty PendingDeletion
		{
			get
			{
				if (pendingDeletion == null)
				{
					pendingDeletion = new LoadSpanProperty(this);
				}
				return pendingDeletion;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the Label property.
		/// </summary>
		public LoadSpanProperty Label
		{
			get
			{
				if (label == null)
				{
					label = new LoadSpanProperty(this);
				}
				return label;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the Position property.
		/// </summary>
		public LoadSpanProperty Position
		{
			get
			{
				if (position == null)
				{
					position = new LoadSpanProperty(this);
				}
				return position;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the EudLabel property.
		/// </summary>
		public LoadSpanProperty EudLabel
		{
			get
			{
				if (eudLabel == null)
				{
					eudLabel = new LoadSpanProperty(this);
				}
				return eudLabel;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the Type property.
		/// </summary>
		public LoadSpanProperty Type
		{
			get
			{
				if (type == null)
				{
					type = new LoadSpanProperty(this);
				}
				return type;
			}
		}
		#endregion

		#region Miscellaneous
		internal virtual bool LoadProperties
		{
			get
			{
				// True if any of the five field flags is set; this instance's own Load flag is not
				// included. Each getter reached creates its property if missing.
				return PendingDeletion.Load ||
						Label.Load ||
						Position.Load ||
						EudLabel.Load ||
						Type.Load;
			}
		}

		internal bool IsBaseDirty
		{
			get
			{
				return PendingDeletion.State.Equals(LoadSpanState.Dirty) ||
						Label.State.Equals(LoadSpanState.Dirty) ||
						Position.State.Equals(LoadSpanState.Dirty) ||
						EudLabel.State.Equals(LoadSpanState.Dirty) ||
						Type.State.Equals(LoadSpanState.Dirty);
			}
		}

		internal virtual void Merge(ProblemStatusLoadSpan loadSpan)
		{
			// Merging by OR only adds: false here with true in the source gives true, and true
			// here is never cleared.
			PendingDeletion.Load = PendingDeletion.Load || loadSpan.PendingDeletion.Load;
			Label.Load = Label.Load || loadSpan.Label.Load;
			Position.Load = Position.Load || loadSpan.Position.Load;
			EudLabel.Load = EudLabel.Load || loadSpan.EudLabel.Load;
			Type.Load = Type.Load || loadSpan.Type.Load;

			// Each source state is applied after all Load flags are set, including for fields the
			// source did not mark.
			PendingDeletion.SetState(loadSpan.PendingDeletion.State);
			Label.SetState(loadSpan.Label.State);
			Position.SetState(loadSpan.Position.State);
			EudLabel.SetState(loadSpan.EudLabel.State);
			Type.SetState(loadSpan.Type.State);
		}

		/// <summary>
		/// Tells this instance and all of its child load spans to load all properties.
		/// </summary>
		public override void LoadAllProperties()
		{
			// This instance's own Load flag is not set here.
			PendingDeletion.Load = true;
			Label.Load = true;
			Position.Load = true;
			EudLabel.Load = true;
			Type.Load = true;
		}
		#endregion
	}
}
