/*
 * Reads, validates, writes and deletes ConfigurationItemAttachment entities through
 * ConfigurationItemAttachmentProvider. Each call creates a new provider and disposes it when the
 * call ends. Get loads by identifier under a load span, and Fill reloads properties only when the
 * entity's span asks for them. Save checks required fields on a dirty entity before choosing
 * insert or update. Delete passes the entity straight to the provider with no transaction.
 */
namespace Fenvolia.cSupport.Services
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	
	using Fenvolia.Data.Access;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Providers;
	using Fenvolia.cSupport.Services;
	
	/// <summary>
	/// Service class for ConfigurationItemAttachment entities. External presentation and business logic components
	/// should call members of this class rather than DAO classes directly.
	/// </summary>
	public class ConfigurationItemAttachmentService : ServiceBase
	{
		#region Constructors
		/// <summary>
		/// Private constructor overrides default public constructor.
		/// </summary>
		private ConfigurationItemAttachmentService()
		{
		}
		#endregion // Constructors

		#region Public Methods

		#region Get

		/// <summary>
		/// Gets ConfigurationItemAttachment for the specified identifier.
		/// </summary>
		public static Fenvolia.cSupport.Entities.ConfigurationItemAttachment Get(int identifier, ConfigurationItemAttachmentLoadSpan loadSpan)
		{
			// Both arguments are validated before a provider is opened. The entity the provider
			// produced is returned as is, with no related entities filled afterwards.
			ServiceBase.ValidateIdentifier(identifier);
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.ConfigurationItemAttachment configurationItemAttachment = null;

			using (ConfigurationItemAttachmentProvider dao = new ConfigurationItemAttachmentProvider())
			{
				configurationItemAttachment = dao.Get(identifier, loadSpan);
			}
			
			return configurationItemAttachment;
		}
		#endregion

		#region Fill

		/// <summary>
		/// Loads linked / related child entities as defined by the LoadSpan object.
		/// </summary>
		internal static void Fill(Fenvolia.cSupport.Entities.ConfigurationItemAttachment configurationItemAttachment)
		{
			ServiceBase.ValidateEntity(configurationItemAttachment, "configurationItemAttachment");

			// When LoadProperties is false, the call does nothing and opens no provider.
			if( configurationItemAttachment.LoadSpan.LoadProperties )
			{
				using( ConfigurationItemAttachmentProvider dao = new ConfigurationItemAttachmentProvider() )
				{
					dao.Fill(configurationItemAttachment);
				}
			}
		}
		#endregion

		#region Save
		/// <summary>
		/// Saves the specified ConfigurationItemAttachment.
		/// </summary>
		public static void Save(Fenvolia.cSupport.Entities.ConfigurationItemAttachment configurationItemAttachment)
		{
			ServiceBase.ValidateEntity(configurationItemAttachment, "configurationItemAttachment", false);

			// An entity with nothing dirty returns at once, so neither validation nor any database
			// call happens.
			if (configurationItemAttachment.LoadSpan.IsDirty == false)
			{
				return;
			}
			// On insert, FileData must have been assigned. Only its dirty state is checked here,
			// not its content.
			if (configurationItemAttachment.IsNew)
			{
				if (configurationItemAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty)
				{
					throw new System.ArgumentException("The field is required and must be assigned a value.", "configurationItemAttachment.FileData");
				}
			}

			// On insert, Guid must have been assigned as well. A new entity missing both FileData
			// and Guid reports FileData, because that check runs first.
			if (configurationItemAttachment.IsNew)
			{
				if (configurationItemAttachment.LoadSpan.Guid.State != LoadSpanState.Dirty)
				{
					throw new System.ArgumentException("The field is required and must be assigned a value.", "configurationItemAttachment.Guid");
				}
			}

			// Guid.Empty is rejected whenever Guid was assigned, on insert or update. Any new
			// entity that reaches this point has a dirty Guid because of the check above.
			if (configurationItemAttachment.LoadSpan.Guid.State == LoadSpanState.Dirty)
			{
				if (configurationItemAttachment.Guid == Guid.Empty)
				{
					throw new System.ArgumentOutOfRangeException("configurationItemAttachment.Guid", configurationItemAttachment.Guid, "The value is not valid.");
				}
			}
			using (ConfigurationItemAttachmentProvider dao = new ConfigurationItemAttachmentProvider())
			{
				// IsNew alone decides between Insert and Update.
				if (configurationItemAttachment.IsNew)
				{
					dao.Insert(configurationItemAttachment);
				}
				else
				{
					dao.Update(configurationItemAttachment);
				}
			}
			// Runs only after the write returned without throwing, so the span stays dirty when
			// the write fails.
			ServiceBase.UpdateDirtyLoadSpanStatuses(configurationItemAttachment.LoadSpan);
		}
		#endregion
	
		#region Delete
		/// <summary>
		/// Deletes the specified ConfigurationItemAttachment.
		/// </summary>
		public static void Delete(Fenvolia.cSupport.Entities.ConfigurationItemAttachment configurationItemAttachment)
		{
			// The entity is validated and then handed to the provider's Delete, with nothing else
			// cleared first.
			ServiceBase.ValidateEntity(configurationItemAttachment, "configurationItemAttachment");

			using (ConfigurationItemAttachmentProvider dao = new ConfigurationItemAttachmentProvider())
			{
				dao.Delete(configurationItemAttachment);
			}
		}
		#endregion

		#endregion // Public Methods
	}
}
