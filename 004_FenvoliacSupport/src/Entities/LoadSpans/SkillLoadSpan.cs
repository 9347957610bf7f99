/*
 * Extends the generated skill load span with request flags for three computed values: LevelLabel,
 * RepDisplayName and RepId. Each flag is created on first access with this span as its owner.
 * Setting LevelLabel or RepDisplayName to load raises LoadSetTrue, and the handler requests the
 * stored data the computed value reads: Level, or the representative's DisplayName. Merge ORs the
 * flags together, and LoadAllProperties turns all three on.
 */
using System;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class SkillLoadSpan : SkillLoadSpanBase
	{
		private LoadSpanProperty levelLabel;
		private LoadSpanProperty repDisplayName;
		private LoadSpanProperty repId;
    private SupportRepresentativeLoadSpan supportRepresentative;
    private CategoryLoadSpan category;
     
    #region SkillLoadSpan Load Spans

    #endregion

    public SkillLoadSpan() : this(false, null) { }

		public SkillLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }

		internal SkillLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan) { }

		/// <summary>
		/// The representative and category child spans are cloned only when the source requested
		/// them. The three computed-value flags are not copied, so they start unrequested.
		/// </summary>
		internal SkillLoadSpan(SkillLoadSpan loadSpan)
			: base(loadSpan)
		{
      if (loadSpan.SupportRepresentative.Load)
      {
        supportRepresentative = new SupportRepresentativeLoadSpan(loadSpan.SupportRepresentative);
      }
      if (loadSpan.Category.Load)
      {
        category = new CategoryLoadSpan(loadSpan.Category);
      }
		}

		internal override bool LoadProperties
		{
			get 
      { 
        // The three flags count as requests, so asking only for a computed value still makes
        // LoadProperties true.
        return (base.LoadProperties || LevelLabel.Load || RepDisplayName.Load || RepId.Load);
      }
		}

    public LoadSpanProperty LevelLabel
		{
			get
			{
				if (levelLabel == null)
				{
					levelLabel = new LoadSpanProperty(this);
					// Skill.LevelLabel is chosen from Level, so requesting the label must also
					// request Level.
					levelLabel.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(levelLabel_LoadSetTrue);
				}
				return levelLabel;
			}
		}

		private void levelLabel_LoadSetTrue()
		{
			Level.Load = true;
		}

		public LoadSpanProperty RepDisplayName
		{
			get
			{
				if (repDisplayName == null)
				{
					repDisplayName = new LoadSpanProperty(this);
					// This request cascades: the representative span's DisplayName handler then
					// also requests FirstName and LastName.
					repDisplayName.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(repDisplayName_LoadSetTrue);
				}
				return repDisplayName;
			}
		}

		private void repDisplayName_LoadSetTrue()
		{
			SupportRepresentative.DisplayName.Load = true;
		}

		public LoadSpanProperty RepId
		{
			get
			{
				if (repId == null)
				{
					// No handler is attached, so requesting RepId adds no other request through
					// this flag.
					repId = new LoadSpanProperty(this);
				}
				return repId;
			}
		}

    public bool IsDirty
    {
			get { return base.IsBaseDirty || LevelLabel.State.Equals(LoadSpanState.Dirty) || RepDisplayName.State.Equals(LoadSpanState.Dirty) || RepId.State.Equals(LoadSpanState.Dirty); }
    }

    private bool IsBaseDirty
    {
      get { return true; }
    }

    internal override void Merge(SkillLoadSpan loadSpan)
    {
      base.Merge(loadSpan);

			// The flags are OR-merged: a request set on either span stays set, and a merge never
			// clears one.
			LevelLabel.Load = LevelLabel.Load || loadSpan.LevelLabel.Load;
			RepDisplayName.Load = RepDisplayName.Load || loadSpan.RepDisplayName.Load;
			RepId.Load = RepId.Load || loadSpan.RepId.Load;
    }

    public override void LoadAllProperties()
    {
      base.LoadAllProperties();

			// Turning these flags on also requests Level and the representative's DisplayName
			// through the handlers attached when the flags were created.
			LevelLabel.Load = true;
			RepDisplayName.Load = true;
			RepId.Load = true;
    }
	}
}
