/*
 * Adds nothing of its own to the generated audit-history load span: the constructors chain to the
 * base, and LoadProperties, Merge and LoadAllProperties pass straight through.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans
{
  public class CompanyAuditHistoryLoadSpan : Generated.CompanyAuditHistoryLoadSpanBase
  {
    public CompanyAuditHistoryLoadSpan() : this(false, null) { }
    public CompanyAuditHistoryLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }
    internal CompanyAuditHistoryLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }
    internal CompanyAuditHistoryLoadSpan(CompanyAuditHistoryLoadSpan loadSpan) : base(loadSpan) { }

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
        // The base. qualifier reads the generated class's IsBaseDirty, not the private property of
        // the same name declared below.
        return base.IsBaseDirty;
      }
    }

    private bool IsBaseDirty
    {
      get
      {
        return true;
      }
    }

    internal override void Merge(CompanyAuditHistoryLoadSpan loadSpan)
    {
      base.Merge(loadSpan);
    }
    public override void LoadAllProperties()
    {
      base.LoadAllProperties();
    }
  }
}
