using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
  /// <summary>
  /// Service used to make single calls to data layer to handle processing around entity collections.
  /// </summary>
  public class IncidentTemplateAttachmentCollectionService : ServiceBase
  {
    /// <summary>
    /// Only static members are used; the private constructor keeps the class from being
    /// instantiated.
    /// </summary>
    private IncidentTemplateAttachmentCollectionService()
    { }

    /// <summary>
    /// Gets Collection of IncidentTemplateAttachment objects using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    public static IncidentTemplateAttachmentCollection Get(IncidentTemplateAttachmentLoadSpan loadSpan)
    {
      // Validated before the provider is created; the using block disposes the provider when the
      // call returns or throws.
      ValidateLoadSpan(loadSpan, "loadSpan");

      using (IncidentTemplateAttachmentCollectionProvider collectionProvider = new IncidentTemplateAttachmentCollectionProvider())
        return collectionProvider.Get(loadSpan);
    }

    /// <summary>
    /// Gets collection of IncidentTemplateAttachment objects based on a query using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="query">An object containing query parameters, such as search filters and sort information.</param>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    public static IncidentTemplateAttachmentCollection Get(EntityQuery query, IncidentTemplateAttachmentLoadSpan loadSpan)
    {
      // Get rejects a null query, but GetCount accepts one. This check comes first, so when both
      // are null the exception names "query".
      if (query == null)
        throw new ArgumentNullException("query");

      ValidateLoadSpan(loadSpan, "loadSpan");

      using (IncidentTemplateAttachmentCollectionProvider collectionProvider = new IncidentTemplateAttachmentCollectionProvider())
        return collectionProvider.Get(query, loadSpan);
    }

    /// <summary>
    /// Gets collection of IncidentTemplateAttachment objects by template using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="template">Template to use to get attachments for</param>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    public static IncidentTemplateAttachmentCollection Get(IncidentTemplate template, IncidentTemplateAttachmentLoadSpan loadSpan)
    {
      // template is not checked here; it goes to the provider as it is.
      ValidateLoadSpan(loadSpan, "loadSpan");

      using (IncidentTemplateAttachmentCollectionProvider collectionProvider = new IncidentTemplateAttachmentCollectionProvider())
        return collectionProvider.Get(template, loadSpan);
    }

    /// <summary>
    /// Gets Count of IncidentTemplateAttachment objects
    /// </summary>
    public static int GetCount()
    {
      // The cast selects the EntityQuery overload explicitly, so the call stays unambiguous if
      // another single-argument GetCount is added.
      return GetCount((EntityQuery)null);
    }

    /// <summary>
    /// Gets count of IncidentTemplateAttachment objects based on a query
    /// </summary>
    public static int GetCount(EntityQuery query)
    {
      using (IncidentTemplateAttachmentCollectionProvider collectionProvider = new IncidentTemplateAttachmentCollectionProvider())
        return collectionProvider.GetCollectionCount(query);
    }

    /// <summary>
    /// Copies attachments for a template to an incident, used while creating incidents from a template
    /// </summary>
    /// <param name="template">Template that has attachments to copy</param>
    /// <param name="incident">Incident to copy the template attachments to</param>
    public static void CopyIncidentTemplateAttachments(IncidentTemplate template, Incident incident)
    {
      // A fresh load span, built with true, is used for each copy run.
      IncidentTemplateAttachmentLoadSpan loadSpan = new IncidentTemplateAttachmentLoadSpan(true);
      // If the template has no attachments, the loop does nothing and the incident is left
      // untouched.
      IncidentTemplateAttachmentCollection templateAttachments = Get(template, loadSpan);

      // Attachments are copied one at a time, in collection order. An exception stops the loop, so
      // later attachments are not copied.
      foreach (IncidentTemplateAttachment templateAttachment in templateAttachments)
      {
        IncidentTemplateAttachmentService.CopyIncidentTemplateAttachment(templateAttachment, incident);
      }
    }
    
    /// <summary>
    /// In case of editing Template, Copy attachments for a template to an incident
    /// </summary>
    /// <param name="templateToCopyAttachmentsFrom">Template that has attachments to copy</param>
    /// <param name="incidentToCopyAttachmentsTo">Incident to copy the template attachments to</param>
    public static void CopyIncidentAttachments(IncidentTemplate templateToCopyAttachmentsFrom,
                                                            Incident incidentToCopyAttachmentsTo)
    {
      // Runs the same steps, with the same load span, as CopyIncidentTemplateAttachments.
      IncidentTemplateAttachmentLoadSpan loadSpan = new IncidentTemplateAttachmentLoadSpan(true);
      IncidentTemplateAttachmentCollection templateAttachments = Get(templateToCopyAttachmentsFrom, loadSpan);

      foreach (IncidentTemplateAttachment templateAttachment in templateAttachments)
      {
        IncidentTemplateAttachmentService.CopyIncidentTemplateAttachment(templateAttachment, incidentToCopyAttachmentsTo);
      }
    }
  }
}
