/*
 * Generated base that records which audit-history fields to load. It holds two plain property
 * flags and two nested load spans, for owner and company, and all four are created lazily with
 * this span as their owner. The copy constructor clones only loaded nested spans, and Merge ORs
 * the flags and folds in incoming spans. LoadProperties and IsBaseDirty each summarize the four
 * members.
 */
using System;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
  public abstract class CompanyAuditHistoryLoadSpanBase : LoadSpanBase
  {
    private LoadSpanProperty createdDate = null;
    private LoadSpanProperty entry = null;
    private SupportRepresentativeLoadSpan owner = null;
    private CompanyLoadSpan company = null;

    /// <summary>
    /// Starts from an empty span through this(false, null), then copies the Load flags. Owner and
    /// Company are deep-copied only when loaded; otherwise they are left null for the getters to
    /// create.
    /// </summary>
    protected CompanyAuditHistoryLoadSpanBase(CompanyAuditHistoryLoadSpanBase loadSpan) : this(false, null)
    {
      this.Load = loadSpan.Load;
      this.CreatedDate.Load = loadSpan.CreatedDate.Load;
      this.Entry.Load = loadSpan.Entry.Load;
      if (loadSpan.Owner.Load)
        this.owner = new SupportRepresentativeLoadSpan(loadSpan.Owner);
      if (loadSpan.Company.Load)
        this.company = new CompanyLoadSpan(loadSpan.Company);
    }

    protected CompanyAuditHistoryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

    public LoadSpanProperty CreatedDate
    {
      get
      {
        if(createdDate == null)
        {
          this.createdDate = new LoadSpanProperty(this);
        }
        return createdDate;
      }
    }

    public LoadSpanProperty Entry
    {
      get
      {
        if(entry == null)
        {
          this.entry = new LoadSpanProperty(this);
        }
        return entry;
      }
    }

    public SupportRepresentativeLoadSpan Owner
    {
      get
      {
        if(owner == null)
        {
          this.owner = new SupportRepresentativeLoadSpan(false, this);
        }
        return owner;
      }
    }

    public CompanyLoadSpan Company
    {
      get
      {
        if(company == null)
        {
          this.company = new CompanyLoadSpan(false, this);
        }
        return company;
      }
    }

    /// <summary>
    /// True when any of the four members is loaded. The getters can create missing members as they
    /// are read.
    /// </summary>
    internal virtual bool LoadProperties
    {
      get
      {
        return
          this.CreatedDate.Load
          || this.Entry.Load
          || this.Owner.Load
          || this.Company.Load;
      }
    }

    internal bool IsBaseDirty
    {
      get
      {
        return 
          this.CreatedDate.State.Equals(LoadSpanState.Dirty)
          || this.Entry.State.Equals(LoadSpanState.Dirty)
          || this.Owner.State.Equals(LoadSpanState.Dirty)
          || this.Company.State.Equals(LoadSpanState.Dirty);
      }
    }

    internal virtual void Merge(CompanyAuditHistoryLoadSpan loadSpan)
    {
      // Load flags are OR'd, so a merge can turn a flag on but never off: false merged with true
      // gives true, and true with false stays true.
      this.CreatedDate.Load = this.CreatedDate.Load || loadSpan.CreatedDate.Load;
      this.Entry.Load = this.Entry.Load || loadSpan.Entry.Load;
      // An unloaded incoming Owner or Company is not merged, but its state is still applied below.
      if (loadSpan.Owner.Load)
      {
        this.Owner.Merge(loadSpan.Owner);
      }
      if (loadSpan.Company.Load)
      {
        this.Company.Merge(loadSpan.Company);
      }
      // merge the states of each property (these are not load spans but the state of each is)
      this.CreatedDate.SetState(loadSpan.CreatedDate.State);
      this.Entry.SetState(loadSpan.Entry.State);
      this.Owner.SetState(loadSpan.Owner.State);
      this.Company.SetState(loadSpan.Company.State);
    }

    public override void LoadAllProperties()
    {
      this.CreatedDate.Load = true;
      this.Entry.Load = true;
      this.Owner.Load = true;
      this.Company.Load = true;
    }

  }
}
