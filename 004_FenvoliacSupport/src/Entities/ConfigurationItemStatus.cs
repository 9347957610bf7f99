using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Services.Exceptions;
using Fenvolia.cSupport.Utilities;

namespace Fenvolia.cSupport.Entities
{
  /// <summary>
  /// BusOrg status. Used to describe the current status of a member of the ConfigurationItemType enumeration such as Repaired.
  /// </summary>
  public class ConfigurationItemStatus : Generated.ConfigurationItemStatusBase 
  {
    protected Collections.ConfigurationItemTypeCollection members;
    /// <summary>
    /// Kept in a plain field outside the load span, so setting it does not mark the object Dirty.
    /// </summary>
    private int _position = 0;

    /// <summary>
    /// The 1-based position of this status in relation to other statuses within the same ConfigurationItemType.  This information is meant to help sort menu items.
    /// </summary>
    public int Position
    {
      get
      {
        return _position;
      }
      set
      {
        _position = value;
      }
    }

    public Collections.ConfigurationItemTypeCollection Members
    {
      get
      {
        // The same on-demand fill as the base class members.
        if (!IsLoading && IsNew == false && this.LoadSpan.Members.State == LoadSpanState.NotLoaded)
        {
          if (this.LoadSpan.Members.Load == false)
          {
            LogLazyLoad();
            this.LoadSpan.Members.Load = true;
          }
          ConfigurationItemStatusService.Fill(this);
        }
        // Gives an empty collection when nothing was loaded or assigned, so this getter never
        // returns null.
        if (this.members == null)
        {
          this.members = new ConfigurationItemTypeCollection();
          // After the merge, the collection and this status share one span instance, so load state
          // seen through either one matches.
          this.LoadSpan.Members.Merge(members.LoadSpan);
          this.members.LoadSpan = this.LoadSpan.Members;
          // Items are always read-only through this collection, and the collection itself is
          // read-only when this status is.
          this.members.IsListItemsReadOnly = true;
          if (this.IsReadOnly)
          {
            this.members.IsReadOnly = true;
          }
        }
        return this.members;
      }

      set
      {
        VerifyIsEditable();
        Collections.ConfigurationItemTypeCollection newValue = value;
        if (IsLoading)
        {
          this.LoadSpan.Members.SetState(LoadSpanState.Loaded);
        }
        else
        {
          // Compares by reference, so only assigning a different collection marks Dirty once
          // loaded.
          if (this.LoadSpan.Members.State == LoadSpanState.NotLoaded || this.members != newValue)
          {
            this.LoadSpan.Members.SetState(LoadSpanState.Dirty);
          }
        }
        this.members = newValue;
        // Null may be assigned. The next read then builds an empty collection.
        if (this.members != null)
        {
          // The merge is skipped when the collection already shares this span.
          if (this.members.LoadSpan != this.LoadSpan.Members)
          {
            this.LoadSpan.Members.Merge(this.members.LoadSpan);
            this.members.LoadSpan = this.LoadSpan.Members;
          }
          this.members.IsListItemsReadOnly = true;
          if (this.IsReadOnly)
          {
            this.members.IsReadOnly = true;
          }
        }
      }
    }

    /// <summary>
    /// Creates a new ConfigurationItemStatus.
    /// </summary>
    public ConfigurationItemStatus()
      : base(0)
    { }

    /// <summary>
    /// Creates a new ConfigurationItemStatus with the specified identifier.
    /// </summary>
    /// <param name="identifier">The unique identifier of the new ConfigurationItemStatus.</param>
    public ConfigurationItemStatus(int identifier)
      : base(identifier, new ConfigurationItemStatusLoadSpan(false))
    { }  

    /// <summary>
    /// Creates a new ConfigurationItemStatus with the specified identifier and load span.
    /// </summary>
    /// <param name="identifier">The unique identifier of the new ConfigurationItemStatus.</param>
    /// <param name="configurationItemStatusLoadSpan">The intial load span.</param>
    public ConfigurationItemStatus(int identifier, ConfigurationItemStatusLoadSpan configurationItemStatusLoadSpan)
      : base(identifier, configurationItemStatusLoadSpan)
    { }  

    /// <summary>
    /// Sets the ConfigurationItemStatus into a readonly state.
    /// This method should not be called by the developer.  Instead, n-tier reads will load objects as read only.
    /// </summary>
    internal override void SetReadOnly()
    {
      base.SetReadOnly();
      // Members are created on first read, so they may not exist yet. A collection created later
      // is made read-only in the getter.
      if(this.members != null)
      {
        this.members.IsReadOnly = true;
      }
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    public override string ToString()
    {
      // Reading Label may trigger a service fill.
      return this.Label;
    }
  }
}
