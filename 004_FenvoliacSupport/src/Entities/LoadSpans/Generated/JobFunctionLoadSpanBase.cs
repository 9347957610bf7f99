/*
 * Records which JobFunction columns, Name and PendingDeletion, a query should load; there are no
 * related entity spans. Both flags are created lazily on first read. The copy constructor copies
 * the flags, Merge ORs another span's flags in and then adopts its states, and LoadAllProperties
 * sets both.
 */
using System;
using System.Linq;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Contains information about what data to load when retrieving a <see cref="JobFunction"/> instance from
	/// the database.
	/// </summary>
	public abstract class JobFunctionLoadSpanBase : LoadSpanBase
	{
		private LoadSpanProperty name;
		private LoadSpanProperty pendingDeletion;

		protected JobFunctionLoadSpanBase(JobFunctionLoadSpanBase loadSpan)
			: this(false, null)
		{
			Load = loadSpan.Load;
			Name.Load = loadSpan.Name.Load;
			PendingDeletion.Load = loadSpan.PendingDeletion.Load;
		}

		protected JobFunctionLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		public LoadSpanProperty Name
		{
			get
			{
				if (name == null)
					name = new LoadSpanProperty(this);
				return name;
			}
		}

		public LoadSpanProperty PendingDeletion
		{
			get
			{
				if (pendingDeletion == null)
					pendingDeletion = new LoadSpanProperty(this);
				return pendingDeletion;
			}
		}

		/// <summary>
		/// Stops at the first true value: with Name on, PendingDeletion is never read, and it stays
		/// uncreated if nothing else has accessed it.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				return
					Name.Load
					|| PendingDeletion.Load
				;
			}
		}

		internal bool IsBaseDirty
		{
			get 
			{
				return
					Name.State.Equals(LoadSpanState.Dirty)
					|| PendingDeletion.State.Equals(LoadSpanState.Dirty)
				;
			}
		}

		/// <summary>
		/// OR keeps any flag already requested, so true here with false in the argument stays true.
		/// States are then overwritten from the argument.
		/// </summary>
		internal virtual void Merge(JobFunctionLoadSpan loadSpan)
		{
			Name.Load = Name.Load || loadSpan.Name.Load;
			PendingDeletion.Load = PendingDeletion.Load || loadSpan.PendingDeletion.Load;

			Name.SetState(loadSpan.Name.State);
			PendingDeletion.SetState(loadSpan.PendingDeletion.State);
		}

		public override void LoadAllProperties()
		{
			Name.Load = true;
			PendingDeletion.Load = true;
		}
	}
}
