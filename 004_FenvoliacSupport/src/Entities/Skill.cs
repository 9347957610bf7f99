using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
  /// <summary>
  /// Represents the relationship between a SupportRepresentative and a Category: Associates a SupportRepresentative to a Category
  /// </summary>
  public class Skill : SkillBase
  {
    /// <summary>
    /// Kept between reads of LevelLabel. It starts empty.
    /// </summary>
    private string levelLabel = string.Empty;

    #region Constructors

    /// <summary>
    /// Constructor for an instance of a new, unsaved Skill.
    /// </summary>
    public Skill() : base(0) { }

    /// <summary>
    /// Constructor for an instance of an existing Skill.
    /// </summary>
    public Skill(int identifier) : base(identifier, new SkillLoadSpan(false)) { }

		public Skill(int identifier, SkillLoadSpan skillLoadSpan)
			: base(identifier, skillLoadSpan) { }
    #endregion

    #region Computed Properties
    public virtual string LevelLabel
    {
      get
      {
        // Levels 1 to 4 map to configured labels. Any other level leaves the field untouched, so
        // the label from the previous read is returned, or empty if there was none.
        switch (Level)
        {
          case 1:
            levelLabel = SysConfig.Incident.Routing.SkillsBased.Level1Label;
            break;
          case 2:
            levelLabel = SysConfig.Incident.Routing.SkillsBased.Level2Label;
            break;
          case 3:
            levelLabel = SysConfig.Incident.Routing.SkillsBased.Level3Label;
            break;
          case 4:
            levelLabel = SysConfig.Incident.Routing.SkillsBased.Level4Label;
            break;
        }
        return levelLabel;
      }
    }

    /// <summary>
    /// Both values are read through SupportRepresentative, so reading them can trigger its fetch.
    /// </summary>
    public virtual string RepDisplayName
    {
      get { return SupportRepresentative.DisplayName; }
    }

		public virtual int RepId
		{
			get { return SupportRepresentative.Identifier; }
		}
    #endregion
    
    internal override void SetReadOnly()
    {
      base.SetReadOnly();
    }

    /// <summary>
    /// Shows the identifier, so an unsaved skill shows 0.
    /// </summary>
    public override string ToString()
    {
      return Identifier.ToString();
    }
  }
}
