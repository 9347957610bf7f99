// This file is generated

using System;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Represents which columns to load for a given <see cref="ProblemWorkHistory"/> instance.
	/// </summary>
	public abstract class ProblemWorkHistoryLoadSpanBase : LoadSpanBase
	{
		#region Fields
		private LoadSpanProperty createdDate;
		private LoadSpanProperty entry;
		private LoadSpanProperty problemNumber;
		private LoadSpanProperty timeWorked;

		private SupportRepresentativeLoadSpan owner;
		#endregion

		#region Constructors

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="loadSpan">The instance to copy.</param>
		protected ProblemWorkHistoryLoadSpanBase(ProblemWorkHistoryLoadSpanBase loadSpan)
			: this(false, null)
		{
			// The chained constructor ran with loadAllProperties false and a null instantiating
			// load span. Only flag values are copied into property objects owned by this copy.
			Load = loadSpan.Load;
			CreatedDate.Load = loadSpan.CreatedDate.Load;
			Entry.Load = loadSpan.Entry.Load;
			ProblemNumber.Load = loadSpan.ProblemNumber.Load;
			TimeWorked.Load = loadSpan.TimeWorked.Load;

			// Owner is copied only when the source marks it; otherwise the getter builds a fresh
			// child later. Reading loadSpan.Owner creates it on the source if it was missing.
			if (loadSpan.Owner.Load)
			{
				owner = new SupportRepresentativeLoadSpan(loadSpan.Owner);
			}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="loadAllProperties">Whether to mark this instance and all child load spans to load or not.</param>
		/// <param name="instantiatingLoadSpan">The load span instantiating this instance.</param>
		protected ProblemWorkHistoryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{
		}
		#endregion

		#region Load span properties

		/// <summary>
		/// Gets an instance that represents the load span for the CreatedDate property.
		/// </summary>
		public LoadSpanProperty CreatedDate
		{
			get
			{
				if (createdDate == null)
				{
					createdDate = new LoadSpanProperty(this);
				}
				return createdDate;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the Entry property.
		/// </summary>
		public LoadSpanProperty Entry
		{
			get
			{
				if (entry == null)
				{
					entry = new LoadSpanProperty(this);
				}
				return entry;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the ProblemNumber property.
		/// </summary>
		public LoadSpanProperty ProblemNumber
		{
			get
			{
				if (problemNumber == null)
				{
					problemNumber = new LoadSpanProperty(this);
				}
				return problemNumber;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the TimeWorked property.
		/// </summary>
		public LoadSpanProperty TimeWorked
		{
			get
			{
				if (timeWorked == null)
				{
					timeWorked = new LoadSpanProperty(this);
				}
				return timeWorked;
			}
		}
		#endregion

		#region Load span child relations

		/// <summary>
		/// Gets an instance that represents the load span for the Owner child relation.
		/// </summary>
		public SupportRepresentativeLoadSpan Owner
		{
			get
			{
				if (owner == null)
				{
					owner = new SupportRepresentativeLoadSpan(false, this);
				}
				return owner;
			}
		}
		#endregion

		#region Miscellaneous
		internal virtual bool LoadProperties
		{
			get
			{
				// This instance's own Load flag is not included. Each getter reached creates its
				// object if missing.
				return CreatedDate.Load ||
						Entry.Load ||
						ProblemNumber.Load ||
						TimeWorked.Load ||
						Owner.Load;
			}
		}

		internal bool IsBaseDirty
		{
			get
			{
				// Only Owner's own State is read, not its nested fields.
				return CreatedDate.State.Equals(LoadSpanState.Dirty) ||
						Entry.State.Equals(LoadSpanState.Dirty) ||
						ProblemNumber.State.Equals(LoadSpanState.Dirty) ||
						TimeWorked.State.Equals(LoadSpanState.Dirty) ||
				Owner.State.Equals(LoadSpanState.Dirty);
			}
		}

		internal virtual void Merge(ProblemWorkHistoryLoadSpan loadSpan)
		{
			// Flags combine by OR, so a merge can set a flag but never clear one.
			CreatedDate.Load = CreatedDate.Load || loadSpan.CreatedDate.Load;
			Entry.Load = Entry.Load || loadSpan.Entry.Load;
			ProblemNumber.Load = ProblemNumber.Load || loadSpan.ProblemNumber.Load;
			TimeWorked.Load = TimeWorked.Load || loadSpan.TimeWorked.Load;

			if (loadSpan.Owner.Load)
			{
				Owner.Merge(loadSpan.Owner);
			}

			// States are applied after the Load flags and the Owner merge, for every entry.
			CreatedDate.SetState(loadSpan.CreatedDate.State);
			Entry.SetState(loadSpan.Entry.State);
			ProblemNumber.SetState(loadSpan.ProblemNumber.State);
			TimeWorked.SetState(loadSpan.TimeWorked.State);
			Owner.SetState(loadSpan.Owner.State);
		}

		/// <summary>
		/// Tells this instance and all of its child load spans to load all properties.
		/// </summary>
		public override void LoadAllProperties()
		{
			CreatedDate.Load = true;
			Entry.Load = true;
			ProblemNumber.Load = true;
			TimeWorked.Load = true;
			// Owner only gets Load = true; its LoadAllProperties is not called here.
			Owner.Load = true;
		}
		#endregion
	}
}
