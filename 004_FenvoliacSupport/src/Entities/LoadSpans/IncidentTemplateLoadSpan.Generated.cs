/*
 * A load span for incident templates that adds nothing of its own. Every member hands straight to
 * IncidentTemplateLoadSpanBase, so property selection, dirtiness, merging and select-all behave
 * exactly as the base defines them.
 */
using Fenvolia;
using Fenvolia.cSupport;
using Fenvolia.Data;
using System.Workflow.Activities ;
using System.Resources;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class IncidentTemplateLoadSpan : IncidentTemplateLoadSpanBase
	{
		/// <summary>
		/// The parameterless form chains to the internal constructor, passing false for
		/// loadAllProperties and null for the instantiating span.
		/// </summary>
		public IncidentTemplateLoadSpan() : this(false, null)
		{
		}

		public IncidentTemplateLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		internal IncidentTemplateLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal IncidentTemplateLoadSpan(IncidentTemplateLoadSpan loadSpan) : base(loadSpan)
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

		internal override void Merge(IncidentTemplateLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}

		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
		}
	}
}
