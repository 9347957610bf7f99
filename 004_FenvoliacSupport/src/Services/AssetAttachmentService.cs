using System;

using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Services
{
  /// <summary>Class used for managing the <see cref="AssetAttachment"/> object.</summary>
	public class AssetAttachmentService : ServiceBase
	{
		/// <summary>This class provides static methods only.</summary>
		private AssetAttachmentService()
		{
		}

    /// <summary>
    /// This method is used to select the row that correspond to the specified <paramref name="identifier"/> and 
    /// <paramref name="loadSpan"/> and then transforms the result into a <see cref="AssetAttachment"/> object.
    /// </summary>
    /// <param name="identifier">The asset attachment unique identifier, which refers to a record in the <c>AssetAttachment</c> table.</param>
    /// <param name="loadSpan">The <see cref="AssetAttachment"/> properties span used to determine what properties are loaded.</param>
    /// <returns>The <see cref="AssetAttachment"/> object associated with the record.</returns>	
    /// <exception cref="ApplicationException">Thrown if <paramref name="loadSpan"/> is <c>null</c>.</exception> 
    /// <exception cref="ArgumentOutOfRangeException">Thrown if <paramref name="identifier"/> is not a positive number greater than zero.</exception>
    public static AssetAttachment Get(int identifier, AssetAttachmentLoadSpan loadSpan)
    {
      // Both checks run before a provider is opened; the entity is returned as the provider built
      // it.
      ValidateIdentifier(identifier);
      ValidateLoadSpan(loadSpan, "loadSpan");
      AssetAttachment obj = null;
      
      // Get the asset attachment using the provider.
      using (AssetAttachmentProvider p = new AssetAttachmentProvider())
        obj = p.Get(identifier, loadSpan);
     
      return obj;
    }

    /// <summary>
    /// Reloads only when the load span asks for properties.
    /// </summary>
    internal static void Fill(AssetAttachment assetAttachment)
		{
			ValidateEntity(assetAttachment, "assetAttachment");

      if (assetAttachment.LoadSpan.LoadProperties)
      {
        // Fill the asset attachment using the provider.
			  using (AssetAttachmentProvider p = new AssetAttachmentProvider())
          p.Fill(assetAttachment);
      }
		}

    /// <summary>
    /// This method is used to save the specified <paramref name="assetAttachment"/> to the persistent data store.
    /// </summary>
    /// <param name="assetAttachment">The <see cref="AssetAttachment"/> instance to be saved.</param>
    /// <exception cref="ApplicationException">Thrown if <paramref name="assetAttachment"/> is <c>null</c>.</exception>
    /// <exception cref="ArgumentException">Thrown if a required field is not assigned a value.</exception>
    public static void Save(AssetAttachment assetAttachment)
		{
			ValidateEntity(assetAttachment, "assetAttachment", false);

      // An attachment with no changed fields is not written, and its statuses stay as they are.
      if (assetAttachment.LoadSpan.IsDirty == false) return;

      // A new attachment needs FileName, FileSize, FileData and AssetGuid all assigned; on update
      // each one is validated only if it changed.
      if (assetAttachment.IsNew && assetAttachment.LoadSpan.FileName.State != LoadSpanState.Dirty)
        throw new ArgumentException("The field is required and must be assigned a value.", "assetAttachment.FileName");

      // A null name and an empty name are both refused, with different exception types.
      if (assetAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
      {
        if (assetAttachment.FileName == null)
          throw new ArgumentNullException("assetAttachment.FileName", "The parameter cannot be null.");

        if (assetAttachment.FileName == string.Empty)
          throw new ArgumentOutOfRangeException("assetAttachment.FileName", assetAttachment.FileName, "The value is not valid.");
      }

      if (assetAttachment.IsNew && assetAttachment.LoadSpan.FileSize.State != LoadSpanState.Dirty)
        throw new ArgumentException("The field is required and must be assigned a value.", "assetAttachment.FileSize");

      // A size of 0 is refused.
      if (assetAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
        if (assetAttachment.FileSize == 0)
          throw new ArgumentOutOfRangeException("assetAttachment.FileSize", assetAttachment.FileSize, "The value is not valid.");

      if (assetAttachment.IsNew && assetAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty)
        throw new ArgumentException("The field is required and must be assigned a value.", "assetAttachment.FileData");

      // FileData must hold at least one byte; a zero-length array such as new byte[0] throws.
      if (assetAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
        if (assetAttachment.FileData.Length == 0)
          throw new ArgumentOutOfRangeException("assetAttachment.FileData", assetAttachment.FileData, "The value is not valid.");

      if (assetAttachment.IsNew && assetAttachment.LoadSpan.AssetGuid.State != LoadSpanState.Dirty)
        throw new ArgumentException("The field is required and must be assigned a value.", "assetAttachment.AssetGuid");

      // The empty Guid is refused as the asset key.
      if (assetAttachment.LoadSpan.AssetGuid.State == LoadSpanState.Dirty)
        if (assetAttachment.AssetGuid == Guid.Empty)
          throw new ArgumentOutOfRangeException("assetAttachment.AssetGuid", assetAttachment.AssetGuid, "The value is not valid.");
        
      // Save the asset attachment using the provider.
      using (AssetAttachmentProvider p = new AssetAttachmentProvider())
        if (assetAttachment.IsNew)
          p.Insert(assetAttachment);
        else
          p.Update(assetAttachment);

      // Reached only after a write that did not throw, so a failed save keeps the fields dirty for
      // a retry.
      UpdateDirtyLoadSpanStatuses(assetAttachment.LoadSpan);
		}

    /// <summary>
    /// This method is used to delete the row/record identified by the <paramref name="assetAttachment"/> from
    /// the persistent data store.
    /// </summary>
    /// <param name="assetAttachment">The <see cref="AssetAttachment"/> instance to be deleted.</param>
    /// <exception cref="ApplicationException">Thrown if <paramref name="assetAttachment"/> is <c>null</c>.</exception> 
    public static void Delete(AssetAttachment assetAttachment)
		{
			// The load span is not consulted; the entity goes to the provider once ValidateEntity
			// passes.
			ValidateEntity(assetAttachment, "assetAttachment");

			// Deletes the asset attachment using the provider.
      using (AssetAttachmentProvider p = new AssetAttachmentProvider())
        p.Delete(assetAttachment);
		}
	}
}
