/*
 * A load span for knowledge entry audit history with no elements of its own. Constructors,
 * LoadProperties, IsDirty, Merge and LoadAllProperties all forward to
 * KnowledgeEntryAuditHistoryLoadSpanBase unchanged, so any behaviour change belongs in the base.
 */
using Fenvolia;
using Fenvolia.cSupport;
using Fenvolia.Data;
using System.Workflow.Activities ;
using System.Resources;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class KnowledgeEntryAuditHistoryLoadSpan : KnowledgeEntryAuditHistoryLoadSpanBase
	{
		public KnowledgeEntryAuditHistoryLoadSpan() : this(false, null)
		{
		}

		public KnowledgeEntryAuditHistoryLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		internal KnowledgeEntryAuditHistoryLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal KnowledgeEntryAuditHistoryLoadSpan(KnowledgeEntryAuditHistoryLoadSpan loadSpan) : base(loadSpan)
		{
		}

		internal override bool LoadProperties
		{
			get
			{
				return base.LoadProperties;
			}
		}

		/// <summary>
		/// IsDirty is a plain, non-virtual property, so it is reached only through a reference
		/// typed as this class. It reports the base flag unchanged.
		/// </summary>
		public bool IsDirty
		{
			get
			{
				return base.IsBaseDirty;
			}
		}

		internal override void Merge(KnowledgeEntryAuditHistoryLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}

		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
		}
	}
}
