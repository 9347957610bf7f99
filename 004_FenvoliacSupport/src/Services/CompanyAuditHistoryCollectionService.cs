/*
 * Static service that reads company audit history collections: all of them, those matching a
 * query, or those for one company identifier. Every method validates the load span, creates a
 * provider for the single call inside a using block and returns its collection; nothing is cached
 * or shared between calls.
 */
using System;

using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
  public class CompanyAuditHistoryCollectionService : ServiceBase
  {
    #region constructor
    private CompanyAuditHistoryCollectionService() { }
    #endregion

    #region Get methods
    public static CompanyAuditHistoryCollection Get(CompanyAuditHistoryLoadSpan loadSpan)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");

      using (var provider = new CompanyAuditHistoryCollectionProvider())
      {
        return provider.Get(loadSpan);
      }
    }

    public static CompanyAuditHistoryCollection Get(EntityQuery query, CompanyAuditHistoryLoadSpan loadSpan)
    {
      if (query == null)
      {
        // A null query is refused before the load span is checked.
        throw new ArgumentNullException("query");
      }

      ValidateLoadSpan(loadSpan, "loadSpan");

      using (var provider = new CompanyAuditHistoryCollectionProvider())
      {
        return provider.Get(query, loadSpan);
      }
    }

    /// <summary>
    /// Gets a collection of all the audit history for a company
    /// </summary>
    /// <param name="loadSpan"></param>
    /// <param name="companyID"></param>
    /// <returns></returns>
    public static CompanyAuditHistoryCollection Get(CompanyAuditHistoryLoadSpan loadSpan, int companyID)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");

      using (var provider = new CompanyAuditHistoryCollectionProvider())
      {
        // companyID is passed on without a range check, so zero or negative values reach the
        // provider.
        return provider.Get(loadSpan, companyID);
      }
    }
    #endregion

  }
}
