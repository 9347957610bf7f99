/*
 * Records which of three fields of a home page layout preference to load, together with a state
 * per field, using flag holders created on first read. The copy constructor copies the flags,
 * Merge ORs another span's flags in and then passes its states on, and LoadAllProperties sets all
 * three. LoadProperties and IsBaseDirty report whether any flag is set or any field is Dirty.
 */
using System;
using Fenvolia.cSupport.Entities.LoadSpans;
using Microsoft.SqlServer.Server;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
  public abstract class EudHomePageLayoutPreferenceLoadSpanBase : LoadSpanBase
  {    
    private LoadSpanProperty eudID;
    private LoadSpanProperty customerID;
    private LoadSpanProperty homePageLayout;

    /// <summary>
    /// Copies the span-level Load and the three field flags but not their states, starting from a
    /// span built with (false, null).
    /// </summary>
    protected EudHomePageLayoutPreferenceLoadSpanBase(EudHomePageLayoutPreferenceLoadSpanBase loadSpan) : this(false, null)
    {
      Load = loadSpan.Load;
      EudID.Load = loadSpan.EudID.Load;
      CustomerID.Load = loadSpan.CustomerID.Load;
      HomePageLayout.Load = loadSpan.HomePageLayout.Load;
    }

    protected EudHomePageLayoutPreferenceLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
    { }

    public LoadSpanProperty EudID
    {
      get
      {
        if (eudID == null)
        {
          eudID = new LoadSpanProperty(this);
        }

        return eudID;
      }
    }

    public LoadSpanProperty CustomerID
    {
      get
      {
        if (customerID == null)
        {
          customerID = new LoadSpanProperty(this);
        }

        return customerID;
      }
    }

    public LoadSpanProperty HomePageLayout
    {
      get
      {
        if (homePageLayout == null)
        {
          homePageLayout = new LoadSpanProperty(this);
        }

        return homePageLayout;
      }
    }

    internal virtual bool LoadProperties
    {
      get { return (EudID.Load || CustomerID.Load || HomePageLayout.Load); }
    }

    internal bool IsBaseDirty
    {
      get { return (EudID.State.Equals(LoadSpanState.Dirty) || CustomerID.State.Equals(LoadSpanState.Dirty) || HomePageLayout.State.Equals(LoadSpanState.Dirty)); }
    }

    /// <summary>
    /// Each flag becomes the OR of both sides, so a flag set on either span stays set. With no
    /// nested spans to merge, only the three states follow.
    /// </summary>
    internal virtual void Merge(EudHomePageLayoutPreferenceLoadSpan loadSpan)
    {
      EudID.Load = (EudID.Load || loadSpan.EudID.Load);
      CustomerID.Load = (CustomerID.Load || loadSpan.CustomerID.Load);
      HomePageLayout.Load = (HomePageLayout.Load || loadSpan.HomePageLayout.Load);

      // merge this state last so that
      // the instantiation of new sub LoadSpans can safely be assumed "clean"
      EudID.SetState(loadSpan.EudID.State);
      CustomerID.SetState(loadSpan.CustomerID.State);
      HomePageLayout.SetState(loadSpan.HomePageLayout.State);
    }

    public override void LoadAllProperties()
    {
      EudID.Load = true;
      CustomerID.Load = true;
      HomePageLayout.Load = true;
    }
  }
}
