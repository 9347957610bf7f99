using System;

using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Services
{
  /// <summary>Class used for managing the <see cref="Alert"/> object.</summary>
	public class AlertService : ServiceBase
	{
		/// <summary>This class provides static methods only.</summary>
		private AlertService()
		{
		}

    /// <summary>
    /// This method is used to select the row that correspond to the specified <paramref name="identifier"/> and 
    /// <paramref name="loadSpan"/> and then transforms the result into a <see cref="Alert"/> object.
    /// </summary>
    /// <param name="identifier">The alert unique identifier, which refers to a record in the <c>Alert</c> table.</param>
    /// <param name="loadSpan">The <see cref="Alert"/> properties span used to determine what properties are loaded.</param>
    /// <returns>The <see cref="Alert"/> object associated with the record.</returns>	
    /// <exception cref="ApplicationException">Thrown if <paramref name="loadSpan"/> is <c>null</c>.</exception> 
    /// <exception cref="ArgumentOutOfRangeException">Thrown if <paramref name="identifier"/> is not a positive number greater than zero.</exception>
    public static Alert Get(int identifier, AlertLoadSpan loadSpan)
    {
      ValidateIdentifier(identifier);
      ValidateLoadSpan(loadSpan, "loadSpan");
      Alert obj = null;
      
      // Get the alert using the provider.
      using (AlertProvider p = new AlertProvider())
        obj = p.Get(identifier, loadSpan);

      // Each related entity is filled only when the provider loaded it, it refers to an existing
      // record and its span asks for properties; a new placeholder has nothing to read.
      if (obj.LoadSpan.Query.State == LoadSpanState.Loaded && !obj.Query.IsNew && obj.LoadSpan.Query.LoadProperties)
        QueryService.Fill(obj.Query);

      if (obj.LoadSpan.Author.State == LoadSpanState.Loaded && !obj.Author.IsNew && obj.LoadSpan.Author.LoadProperties)
        SupportRepresentativeService.Fill(obj.Author);

      if (obj.LoadSpan.EmailCustomNotification.State == LoadSpanState.Loaded && !obj.EmailCustomNotification.IsNew && obj.LoadSpan.EmailCustomNotification.LoadProperties)
        AlertCustomNotificationService.Fill(obj.EmailCustomNotification);

      if (obj.LoadSpan.PagerCustomNotification.State == LoadSpanState.Loaded && !obj.PagerCustomNotification.IsNew && obj.LoadSpan.PagerCustomNotification.LoadProperties)
        AlertCustomNotificationService.Fill(obj.PagerCustomNotification);

      // Children come from a separate query keyed by a bare alert that carries only this
      // identifier.
      if (obj.LoadSpan.Children.Load)
      {
        // The loading status is on only while Children is assigned from the store.
        obj.SetLoadingStatus(true);

        // Get the value and set it to the entity.
        obj.Children = AlertCollectionService.GetChildren(new Alert(obj.Identifier), obj.LoadSpan.Children);
        
        obj.SetLoadingStatus(false);
      }
     
      return obj;
    }
    
    internal static void Fill(Alert alert)
		{
			ValidateEntity(alert, "alert");
      
      if (alert.LoadSpan.LoadProperties)
      {
        // Fill the alert using the provider.
			  using (AlertProvider p = new AlertProvider())
          p.Fill(alert);

        // Children the caller changed but has not saved (state Dirty) are not overwritten by a
        // fill.
        if (alert.LoadSpan.Children.Load && alert.LoadSpan.Children.State != LoadSpanState.Dirty)
        {
          // Set the activity indicator
          alert.SetLoadingStatus(true);

          // Get the value and set it to the entity.
          alert.Children = AlertCollectionService.GetChildren(new Alert(alert.Identifier), alert.LoadSpan.Children);
          
          //Done getting the enity.
          alert.SetLoadingStatus(false);
        }
      }
		}

    /// <summary>
    /// This method is used to save the specified <paramref name="alert"/> to the persistent data store.
    /// </summary>
    /// <param name="alert">The <see cref="Alert"/> instance to be saved.</param>
    /// <exception cref="ApplicationException">Thrown if <paramref name="alert"/> is <c>null</c>.</exception>
    /// <exception cref="ArgumentException">Thrown if a required field is not assigned a value.</exception>
    /// <exception cref="DuplicateEntryException">Thrown if the record will become a duplicate entry when saved.</exception>
    public static void Save(Alert alert)
		{
			ValidateEntity(alert, "alert", false);

      if (alert.LoadSpan.IsDirty == false) return;

      // A new alert is always checked for duplicates; an existing one only when Title or Assignee
      // changed, as set below.
      bool duplicate = alert.IsNew;
      Alert editAlert = null;

      // Pattern for each field: a new alert must have it assigned, and a value is validated only
      // when it changed, so unchanged fields of an existing alert are not rechecked.
      if (alert.IsNew && alert.LoadSpan.CountColumn.State != LoadSpanState.Dirty)
        throw new ArgumentException("The field is required and must be assigned a value.", "alert.CountColumn");

      if (alert.LoadSpan.CountColumn.State == LoadSpanState.Dirty)
        if (alert.CountColumn == null)
          throw new ArgumentNullException("alert.CountColumn", "The parameter cannot be null.");

      if (alert.IsNew && alert.LoadSpan.Title.State != LoadSpanState.Dirty)
        throw new ArgumentException("The field is required and must be assigned a value.", "alert.Title");

      // Once assigned, Title must be neither null nor empty.
      if (alert.LoadSpan.Title.State == LoadSpanState.Dirty)
      {
        if (alert.Title == null)
          throw new ArgumentNullException("alert.Title", "The parameter cannot be null.");
        
        if (alert.Title == string.Empty)
          throw new ArgumentOutOfRangeException("alert.Title", alert.Title, "The value is not valid.");
      }

      if (alert.LoadSpan.Title.State == LoadSpanState.Dirty)
        duplicate = true;

      if (alert.IsNew && alert.LoadSpan.Threshold.State != LoadSpanState.Dirty)
        throw new ArgumentException("The field is required and must be assigned a value.", "alert.Threshold");

      // Zero is a valid threshold; any negative value, for example -1, throws.
      if (alert.LoadSpan.Threshold.State == LoadSpanState.Dirty)
        if (alert.Threshold < 0)
          throw new ArgumentOutOfRangeException("alert.Threshold", alert.Threshold, "The value is not valid.");

      if (alert.IsNew && alert.LoadSpan.AlertViaDashboard.State != LoadSpanState.Dirty)
        throw new ArgumentException("The field is required and must be assigned a value.", "alert.AlertViaDashboard");

      if (alert.IsNew && alert.LoadSpan.AlertViaEmail.State != LoadSpanState.Dirty)
        throw new ArgumentException("The field is required and must be assigned a value.", "alert.AlertViaEmail");

      if (alert.IsNew && alert.LoadSpan.AlertViaPager.State != LoadSpanState.Dirty)
        throw new ArgumentException("The field is required and must be assigned a value.", "alert.AlertViaPager");

      if (alert.IsNew && alert.LoadSpan.AlertComparison.State != LoadSpanState.Dirty)
        throw new ArgumentException("The field is required and must be assigned a value.", "AlertComparison");
        
      // Only -1 is refused here; every other comparison value goes to the provider.
      if (alert.LoadSpan.AlertComparison.State == LoadSpanState.Dirty)
        if (alert.AlertComparison == -1)
          throw new ArgumentOutOfRangeException("alert.AlertComparison", alert.AlertComparison, "The value is not valid.");

      if (alert.IsNew && alert.LoadSpan.Query.State != LoadSpanState.Dirty)
        throw new ArgumentException("The field is required and must be assigned a value.", "Query");

      // Query, Author, Assignee and Parent must point to records that already exist; an unsaved
      // entity cannot be referenced.
      if (alert.LoadSpan.Query.State == LoadSpanState.Dirty)
      {
        if (alert.Query == null)
          throw new ArgumentNullException("alert.Query", "The parameter cannot be null.");

        if (alert.Query.IsNew)
          throw new ArgumentOutOfRangeException("alert.Query", alert.Query, "The value is not valid.");
      }

      if (alert.IsNew && alert.LoadSpan.Author.State != LoadSpanState.Dirty)
        throw new ArgumentException("The field is required and must be assigned a value.", "Author");

      if (alert.LoadSpan.Author.State == LoadSpanState.Dirty)
      {
        if (alert.Author == null)
          throw new ArgumentNullException("alert.Author", "The parameter cannot be null.");

        if (alert.Author.IsNew)
          throw new ArgumentOutOfRangeException("alert.Author", alert.Author, "The value is not valid.");
      }

      // Assignee and Parent are optional on insert and are validated only when assigned.
      if (alert.LoadSpan.Assignee.State == LoadSpanState.Dirty)
      {
        if (alert.Assignee == null)
          throw new ArgumentNullException("alert.Assignee", "The parameter cannot be null.");

        if (alert.Assignee.IsNew)
          throw new ArgumentOutOfRangeException("alert.Assignee", alert.Assignee, "The value is not valid.");
      }
        
      if (alert.LoadSpan.Assignee.State == LoadSpanState.Dirty)
        duplicate = true;

      if (alert.LoadSpan.Parent.State == LoadSpanState.Dirty)
      {
        if (alert.Parent == null)
          throw new ArgumentNullException("alert.Parent", "The parameter cannot be null.");

        if (alert.Parent.IsNew)
          throw new ArgumentOutOfRangeException("alert.Parent", alert.Parent, "The value is not valid.");
      }
        
      // Save the alert using the provider.
      using (AlertProvider p = new AlertProvider())
      {
        if (duplicate)
        {
          // Title and Author are marked for loading on the alert's own span before the lookup, and
          // they stay marked after Save returns.
          alert.LoadSpan.Title.Load = true;
          alert.LoadSpan.Author.Load = true;

          // The span for the returned match loads nothing; only whether a match exists is used.
          AlertLoadSpan loadSpan = new AlertLoadSpan(false);
          editAlert = p.GetDuplicateEntity(alert, loadSpan);
        }

        // Check if this is a duplicate entry.
			  if (editAlert != null)
          throw new DuplicateEntryException("Duplicate entry found.") { Parameters = { { "Title", alert.Title.ToString() }, { "Assignee", alert.Assignee.ToString() } } };

        if (alert.IsNew)
          p.Insert(alert);
        else
          p.Update(alert);
      }

      // Reached only when the write returned without throwing, so a rejected or failed save keeps
      // the fields dirty.
      UpdateDirtyLoadSpanStatuses(alert.LoadSpan);
		}

    /// <summary>
    /// This method is used to delete the row/record identified by the <paramref name="alert"/> from
    /// the persistent data store.
    /// </summary>
    /// <param name="alert">The <see cref="Alert"/> instance to be deleted.</param>
    /// <exception cref="ApplicationException">Thrown if <paramref name="alert"/> is <c>null</c>.</exception> 
    public static void Delete(Alert alert)
		{
			ValidateEntity(alert, "alert");

      //Deletes the alert using the provider.
      using (AlertProvider p = new AlertProvider())
        p.Delete(alert);
		}

    /// <summary>
    /// Builds a copy of an alert for another representative under the given identifier and does not
    /// save it. alert, assignee, alert.Author and alert.Query must be non-null because their
    /// identifiers are read.
    /// </summary>
    public static Alert Copy(Alert alert, SupportRepresentative assignee, int identifier)
    {
      Alert copied = new Alert(identifier);

      copied.AlertComparison = alert.AlertComparison;
      // Trigger state is reset so the copy starts as never alerted, never met and never exceeded,
      // whatever the source's state.
      copied.AlertedViaDashboard = false;
      copied.AlertedViaEmail = false;
      copied.AlertedViaPager = false;
      copied.AlertViaDashboard = alert.AlertViaDashboard;
      copied.AlertViaEmail = alert.AlertViaEmail;
      copied.AlertViaPager = alert.AlertViaPager;
      // Related records are referenced through new instances holding only identifiers, so the copy
      // shares no object with the source.
      copied.Assignee = new SupportRepresentative(assignee.Identifier);
      copied.Author = new SupportRepresentative(alert.Author.Identifier);
      copied.ColumnValue = alert.ColumnValue;
      copied.CountColumn = alert.CountColumn;
      copied.DateExceeded = DateTime.MinValue;
      copied.DatePart = alert.DatePart;
      copied.Met = false;
      // The source alert becomes the copy's Parent.
      copied.Parent = new Alert(alert.Identifier);
      copied.Query = new Query(alert.Query.Identifier);
      copied.ReinstatementDate = DateTime.MinValue;
      copied.Threshold = alert.Threshold;
      copied.ReinstatementInterval = alert.ReinstatementInterval;
      copied.Title = alert.Title;
      copied.IsTotalAlert = alert.IsTotalAlert;

      return copied;
    }
  }
}
