/*
 * A load span for rep work history that adds no elements. Each constructor and member defers to
 * RepWorkHistoryLoadSpanBase, keeping its selection, merge and dirty rules.
 */
using Fenvolia;
using Fenvolia.cSupport;
using Fenvolia.Data;
using System.Workflow.Activities ;
using System.Resources;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class RepWorkHistoryLoadSpan : RepWorkHistoryLoadSpanBase
	{
		public RepWorkHistoryLoadSpan() : this(false, null)
		{
		}

		public RepWorkHistoryLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		internal RepWorkHistoryLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal RepWorkHistoryLoadSpan(RepWorkHistoryLoadSpan loadSpan) : base(loadSpan)
		{
		}

		internal override bool LoadProperties
		{
			get
			{
				return base.LoadProperties;
			}
		}

		public bool IsDirty
		{
			get
			{
				return base.IsBaseDirty;
			}
		}

		/// <summary>
		/// Merging is left entirely to the base. Because this class adds no elements, there is
		/// nothing further to combine after base.Merge.
		/// </summary>
		internal override void Merge(RepWorkHistoryLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}

		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
		}
	}
}
