/*
 * Holds the load flags and dirty state for a schedule relationship, whose only members are the
 * Parent and Child IncidentLoadSpan, both created lazily by their getters. The copy constructor
 * deep-copies a nested span only when the source marks it to load. Merge merges each nested span
 * whose argument counterpart has Load set, then copies both states from the argument.
 */
using System;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// A loadspan that provides additional control over lazy-loading behavior.
	/// </summary>
	public abstract class ScheduleRelationshipLoadSpanBase : LoadSpanBase
	{
				private IncidentLoadSpan parent;
		private IncidentLoadSpan child;

		protected ScheduleRelationshipLoadSpanBase(ScheduleRelationshipLoadSpanBase loadSpan) : this(false, null)
		{
			Load = loadSpan.Load;
			if (loadSpan.Parent.Load) parent = new IncidentLoadSpan(loadSpan.Parent);
			if (loadSpan.Child.Load) child = new IncidentLoadSpan(loadSpan.Child);
		}

		protected ScheduleRelationshipLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

				public IncidentLoadSpan Parent
		{
			get{ if (parent == null) parent = new IncidentLoadSpan(false, this); return parent; }
		}

		public IncidentLoadSpan Child
		{
			get{ if (child == null) child = new IncidentLoadSpan(false, this); return child; }
		}

		
		internal virtual bool LoadProperties
		{
			get
			{
				// Only the nested spans' own Load flags count. Short-circuiting may leave Child
				// uncreated.
				return (this.Parent.Load || this.Child.Load);
			}
		}

		internal bool IsBaseDirty
		{
			get
			{
				return
					this.Parent.State.Equals(LoadSpanState.Dirty) || this.Child.State.Equals(LoadSpanState.Dirty);
			}
		}
		
		internal virtual void Merge(ScheduleRelationshipLoadSpan loadSpan)
		{
			if (loadSpan.Parent.Load) Parent.Merge(loadSpan.Parent);
			if (loadSpan.Child.Load) Child.Merge(loadSpan.Child);
			this.Parent.SetState(loadSpan.Parent.State);
			this.Child.SetState(loadSpan.Child.State);
		}
		
		public override void LoadAllProperties()
		{
			Parent.Load = true;
			Child.Load = true;
		}
	}
}
