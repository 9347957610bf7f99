using System;

using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Services
{
  /// <summary>Class used for managing the <see cref="AssetCustomNotificationAttachment"/> object.</summary>
	public class AssetCustomNotificationAttachmentService : ServiceBase
	{
		/// <summary>This class provides static methods only.</summary>
		private AssetCustomNotificationAttachmentService()
		{
		}

    /// <summary>
    /// This method is used to select the row that correspond to the specified <paramref name="identifier"/> and 
    /// <paramref name="loadSpan"/> and then transforms the result into a <see cref="AssetCustomNotificationAttachment"/> object.
    /// </summary>
    /// <param name="identifier">The asset custom notification attachment unique identifier, which refers to a record in the <c>AssetCustomNotificationAttachment</c> table.</param>
    /// <param name="loadSpan">The <see cref="AssetCustomNotificationAttachment"/> properties span used to determine what properties are loaded.</param>
    /// <returns>The <see cref="AssetCustomNotificationAttachment"/> object associated with the record.</returns>	
    /// <exception cref="ApplicationException">Thrown if <paramref name="loadSpan"/> is <c>null</c>.</exception> 
    /// <exception cref="ArgumentOutOfRangeException">Thrown if <paramref name="identifier"/> is not a positive number greater than zero.</exception>
    public static AssetCustomNotificationAttachment Get(int identifier, AssetCustomNotificationAttachmentLoadSpan loadSpan)
    {
      // Both checks run before a provider is opened, so an invalid identifier or a null span never
      // reaches the store; the entity is returned as the provider built it.
      ValidateIdentifier(identifier);
      ValidateLoadSpan(loadSpan, "loadSpan");
      AssetCustomNotificationAttachment obj = null;
      
      // Get the asset custom notification attachment using the provider.
      using (AssetCustomNotificationAttachmentProvider p = new AssetCustomNotificationAttachmentProvider())
        obj = p.Get(identifier, loadSpan);
     
      return obj;
    }

    /// <summary>
    /// Reloads the entity only when its load span asks for properties; otherwise it is left
    /// untouched.
    /// </summary>
    internal static void Fill(AssetCustomNotificationAttachment assetCustomNotificationAttachment)
		{
			ValidateEntity(assetCustomNotificationAttachment, "assetCustomNotificationAttachment");

      if (assetCustomNotificationAttachment.LoadSpan.LoadProperties)
      {
        // Fill the asset custom notification attachment using the provider.
			  using (AssetCustomNotificationAttachmentProvider p = new AssetCustomNotificationAttachmentProvider())
          p.Fill(assetCustomNotificationAttachment);
      }
		}

    /// <summary>
    /// This method is used to save the specified <paramref name="assetCustomNotificationAttachment"/> to the persistent data store.
    /// </summary>
    /// <param name="assetCustomNotificationAttachment">The <see cref="AssetCustomNotificationAttachment"/> instance to be saved.</param>
    /// <exception cref="ApplicationException">Thrown if <paramref name="assetCustomNotificationAttachment"/> is <c>null</c>.</exception>
    /// <exception cref="ArgumentException">Thrown if a required field is not assigned a value.</exception>
    public static void Save(AssetCustomNotificationAttachment assetCustomNotificationAttachment)
		{
			ValidateEntity(assetCustomNotificationAttachment, "assetCustomNotificationAttachment", false);

      // An attachment with no changed fields is not written, and its load span statuses are left
      // as they are.
      if (assetCustomNotificationAttachment.LoadSpan.IsDirty == false) return;

      // A new attachment needs FileName, FileSize, FileData and Guid all assigned; on update each
      // one is validated only if it changed, so unchanged fields are not rechecked.
      if (assetCustomNotificationAttachment.IsNew && assetCustomNotificationAttachment.LoadSpan.FileName.State != LoadSpanState.Dirty)
        throw new ArgumentException("The field is required and must be assigned a value.", "assetCustomNotificationAttachment.FileName");

      // A null name and an empty name are both refused, with different exception types.
      if (assetCustomNotificationAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
      {
        if (assetCustomNotificationAttachment.FileName == null)
          throw new ArgumentNullException("assetCustomNotificationAttachment.FileName", "The parameter cannot be null.");

        if (assetCustomNotificationAttachment.FileName == string.Empty)
          throw new ArgumentOutOfRangeException("assetCustomNotificationAttachment.FileName", assetCustomNotificationAttachment.FileName, "The value is not valid.");
      }

      if (assetCustomNotificationAttachment.IsNew && assetCustomNotificationAttachment.LoadSpan.FileSize.State != LoadSpanState.Dirty)
        throw new ArgumentException("The field is required and must be assigned a value.", "assetCustomNotificationAttachment.FileSize");

      // A size of 0 is refused; any other value passes this check.
      if (assetCustomNotificationAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
        if (assetCustomNotificationAttachment.FileSize == 0)
          throw new ArgumentOutOfRangeException("assetCustomNotificationAttachment.FileSize", assetCustomNotificationAttachment.FileSize, "The value is not valid.");

      if (assetCustomNotificationAttachment.IsNew && assetCustomNotificationAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty)
        throw new ArgumentException("The field is required and must be assigned a value.", "assetCustomNotificationAttachment.FileData");

      // FileData must hold at least one byte; a zero-length array such as new byte[0] throws.
      if (assetCustomNotificationAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
        if (assetCustomNotificationAttachment.FileData.Length == 0)
          throw new ArgumentOutOfRangeException("assetCustomNotificationAttachment.FileData", assetCustomNotificationAttachment.FileData, "The value is not valid.");

      if (assetCustomNotificationAttachment.IsNew && assetCustomNotificationAttachment.LoadSpan.Guid.State != LoadSpanState.Dirty)
        throw new ArgumentException("The field is required and must be assigned a value.", "assetCustomNotificationAttachment.Guid");

      // The empty Guid is refused whether the record is new or existing.
      if (assetCustomNotificationAttachment.LoadSpan.Guid.State == LoadSpanState.Dirty)
        if (assetCustomNotificationAttachment.Guid == Guid.Empty)
          throw new ArgumentOutOfRangeException("assetCustomNotificationAttachment.Guid", assetCustomNotificationAttachment.Guid, "The value is not valid.");
        
      // Save the asset custom notification attachment using the provider.
      using (AssetCustomNotificationAttachmentProvider p = new AssetCustomNotificationAttachmentProvider())
        if (assetCustomNotificationAttachment.IsNew)
          p.Insert(assetCustomNotificationAttachment);
        else
          p.Update(assetCustomNotificationAttachment);

      // Reached only after Insert or Update returned without throwing, so a failed save leaves the
      // fields dirty and the call can be repeated.
      UpdateDirtyLoadSpanStatuses(assetCustomNotificationAttachment.LoadSpan);
		}

    /// <summary>
    /// This method is used to delete the row/record identified by the <paramref name="assetCustomNotificationAttachment"/> from
    /// the persistent data store.
    /// </summary>
    /// <param name="assetCustomNotificationAttachment">The <see cref="AssetCustomNotificationAttachment"/> instance to be deleted.</param>
    /// <exception cref="ApplicationException">Thrown if <paramref name="assetCustomNotificationAttachment"/> is <c>null</c>.</exception> 
    public static void Delete(AssetCustomNotificationAttachment assetCustomNotificationAttachment)
		{
			// The load span is not consulted; any entity that passes ValidateEntity goes straight
			// to the provider.
			ValidateEntity(assetCustomNotificationAttachment, "assetCustomNotificationAttachment");

			// Deletes the asset custom notification attachment using the provider.
      using (AssetCustomNotificationAttachmentProvider p = new AssetCustomNotificationAttachmentProvider())
        p.Delete(assetCustomNotificationAttachment);
		}
	}
}
