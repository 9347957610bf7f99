/*
 * Holds skills-based routing settings: the enabled flag, routing method, a category level and
 * labels for four skill levels. All are internal fields with read-only properties.
 */
namespace Fenvolia.cSupport.Data.Proxy.Config
{
  public class SkillsBasedRoutingConfig
  {
    internal bool enabled;
    internal RoutingMethod method;
    /// <summary>
    /// Defaults to 3 until code in the assembly assigns another value.
    /// </summary>
    internal int categoryLevel =	3;
    /// <summary>
    /// The four labels default to Novice through Expert, in order from level 1 to level 4.
    /// </summary>
    internal string level1Label =	"Novice";
    internal string level2Label =	"Intermediate";
    internal string level3Label =	"Advanced";
    internal string level4Label =	"Expert";

    public bool Enabled
    {
      get
      {
        return enabled;
      }
    }

    public RoutingMethod Method
    {
      get
      {
        return method;
      }
    }

    public int CategoryLevel
    {
      get
      {
        return categoryLevel;
      }
    }

    public string Level1Label
    {
      get
      {
        return level1Label;
      }
    }

    public string Level2Label
    {
      get
      {
        return level2Label;
      }
    }

    public string Level3Label
    {
      get
      {
        return level3Label;
      }
    }

    public string Level4Label
    {
      get
      {
        return level4Label;
      }
    }
  }
}
