using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Services.Exceptions;
using Fenvolia.cSupport.Utilities;

namespace Fenvolia.cSupport.Entities
{
  /// <summary>
  /// The map of a relationship between two related ConfigurationItems.
  /// </summary>
  public class ConfigurationItemRelationshipMap : Generated.ConfigurationItemRelationshipMapBase
  {
    /// <summary>
    /// Null in these fields means "not resolved yet"; each is filled on first read and cleared when
    /// CurrentConfigurationItem is set.
    /// </summary>
    private ConfigurationItem _currentConfigurationItem = null;
    private ConfigurationItem _resolvedRelatedConfigurationItem = null;
    private string _resolvedRelationshipLabel = null;
    private string _resolvedCorrespondingRelationshipLabel = null;
    private int? _resolvedRelationshipStyle = null;
    private string _resolvedRelationshipColor = null;

    /// <summary>
    /// Creates a new ConfigurationItemRelationshipMap.
    /// </summary>
    public ConfigurationItemRelationshipMap()
      : base(0)
    { }

    /// <summary>
    /// Creates a new ConfigurationItemRelationshipMap with the specified identifier.
    /// </summary>
    /// <param name="identifier">The unique identifier of the new ConfigurationItemRelationshipMap.</param>
    public ConfigurationItemRelationshipMap(int identifier)
      : base(identifier, new ConfigurationItemRelationshipMapLoadSpan(false))
    { }

    /// <summary>
    /// Creates a new ConfigurationItemRelationshipMap with the specified identifier and load span.
    /// </summary>
    /// <param name="identifier">The unique identifier of the new ConfigurationItemRelationshipMap.</param>
    /// <param name="configurationItemRelationshipMapLoadSpan">The intial load span.</param>
    public ConfigurationItemRelationshipMap(int identifier, ConfigurationItemRelationshipMapLoadSpan configurationItemRelationshipMapLoadSpan)
      : base(identifier, configurationItemRelationshipMapLoadSpan)
    { }

    /// <summary>
    /// Used to set the ConfigurationItem that should be described as the "current" configuration item during resolution.  This value must be set if the resolved members are used.
    /// </summary>
    public ConfigurationItem CurrentConfigurationItem
    {
      get
      {
        return _currentConfigurationItem;
      }

      set
      {
        _currentConfigurationItem = value;
        // Clear every resolved value so each one is worked out again from the new item's side
        // instead of keeping the old side's answer.
        _resolvedRelatedConfigurationItem = null;
        _resolvedRelationshipLabel = null;
        _resolvedCorrespondingRelationshipLabel = null;
        _resolvedRelationshipStyle = null;
        _resolvedRelationshipColor = null;
      }
    }

    /// <summary>
    /// The ConfigurationItem at the end of this relationship that is not the CurrentConfigurationItem.
    /// </summary>
    public ConfigurationItem ResolvedRelatedConfigurationItem
    {
      get
      {
        // A null result is not kept, so it is resolved again on every read.
        if (_resolvedRelatedConfigurationItem == null)
        {
          // Any current item that is not the parent, including an unset one, is treated as the
          // child's side, so the parent is returned.
          if(this.ParentConfigurationItem == CurrentConfigurationItem)
          {
            _resolvedRelatedConfigurationItem = this.ChildConfigurationItem;
          }
          else
          {
            _resolvedRelatedConfigurationItem = this.ParentConfigurationItem;
          }
        }
        return _resolvedRelatedConfigurationItem;
      }
    }

    /// <summary>
    /// The identifier of the ConfigurationItem at the end of this relationship that is not the CurrentConfigurationItem.
    /// </summary>
    public int ResolvedRelatedConfigurationItemIdentifier
    {
      get
      {
        // Throws if the related item resolves to null.
        return ResolvedRelatedConfigurationItem.Identifier;
      }
    }

    /// <summary>
    /// The label, from the perspective of the CurrentConfigurationItem instance, of the relationship.
    /// </summary>
    public string ResolvedRelationshipLabel
    {
      get
      {
        if (_resolvedRelationshipLabel == null)
        {
          // The parent's side reads the opposite label and the child's side reads the label.
          // ResolvedCorrespondingRelationshipLabel swaps these two.
          if (this.ParentConfigurationItem == CurrentConfigurationItem)
          {
            _resolvedRelationshipLabel = Relationship.OppositeLabel;
          }
          else
          {
            _resolvedRelationshipLabel = Relationship.Label;
          }
        }
        return _resolvedRelationshipLabel;
      }
    }

    /// <summary>
    /// The opposite label, from the perspective of the CurrentConfigurationItem instance, of the relationship.
    /// </summary>
    public string ResolvedCorrespondingRelationshipLabel
    {
      get
      {
        if (_resolvedCorrespondingRelationshipLabel == null)
        {
          if (this.ParentConfigurationItem == CurrentConfigurationItem)
          {
            _resolvedCorrespondingRelationshipLabel = Relationship.Label;
          }
          else
          {
            _resolvedCorrespondingRelationshipLabel = Relationship.OppositeLabel;
          }
        }
        return _resolvedCorrespondingRelationshipLabel;
      }
    }

    /// <summary>
    /// The line style, from the perspective of the CurrentConfigurationItem instance, of the relationship.
    /// </summary>
    public int ResolvedRelationshipStyle
    {
      get
      {
        // The nullable field lets null mean "unresolved", as it does for the other cached values.
        if (_resolvedRelationshipStyle == null)
        {
          if (this.ParentConfigurationItem == CurrentConfigurationItem)
          {
            _resolvedRelationshipStyle = Relationship.OppositeLineStyle;
          }
          else
          {
            _resolvedRelationshipStyle = Relationship.LineStyle;
          }
        }
        // Gives 0 if resolution still left the style null.
        return _resolvedRelationshipStyle ?? 0;
      }
    }

    /// <summary>
    /// The line color, from the perspective of the CurrentConfigurationItem instance, of the relationship.
    /// </summary>
    public string ResolvedRelationshipColor
    {
      get
      {
        if (_resolvedRelationshipColor == null)
        {
          if (this.ParentConfigurationItem == CurrentConfigurationItem)
          {
            _resolvedRelationshipColor = Relationship.OppositeLineColor;
          }
          else
          {
            _resolvedRelationshipColor = Relationship.LineColor;
          }
        }
        return _resolvedRelationshipColor;
      }
    }

    /// <summary>
    /// Sets the ConfigurationItemRelationshipMap into a readonly state.
    /// This method should not be called by the developer.  Instead, n-tier reads will load objects as read only.
    /// </summary>
    internal override void SetReadOnly()
    {
      base.SetReadOnly();
    }

    /// <summary>
    /// Overrides default and returns a string that represents the current ConfigurationItem in the context of this relationship.  For instance, if the ConfigurationItem is X and my name is Bob, the string would be '[my link to X] is Bob'.
    /// </summary>
    public override string ToString()
    {
      // With a label of "depends on" and a related item named X, this gives "depends on X". It
      // throws if the related item is null.
      return string.Format("{0} {1}", ResolvedRelationshipLabel, ResolvedRelatedConfigurationItem.Name);
    }
  }
}
