/*
 * Stores file attachments of ConfigurationItemCustomNotificationAttachment type, each call opening
 * and disposing its own ConfigurationItemCustomNotificationAttachmentProvider. Get loads by
 * identifier and returns the entity without filling related entities, and Fill reloads properties
 * only when the span asks for them. Save is the bulk of the code. It checks FileName, FileSize,
 * FileData and Guid in that order and throws at the first failing rule. It then inserts or updates
 * and updates the span statuses. Delete passes the entity to the provider without a transaction.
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
	/// Service class for ConfigurationItemCustomNotificationAttachment entities. External presentation and business logic components
	/// should call members of this class rather than DAO classes directly.
	/// </summary>
	public class ConfigurationItemCustomNotificationAttachmentService : ServiceBase
	{
		#region Constructors
		/// <summary>
		/// Private constructor overrides default public constructor.
		/// </summary>
		private ConfigurationItemCustomNotificationAttachmentService()
		{
		}
		#endregion // Constructors

		#region Public Methods

		#region Get

		/// <summary>
		/// Gets ConfigurationItemCustomNotificationAttachment for the specified identifier.
		/// </summary>
		public static Fenvolia.cSupport.Entities.ConfigurationItemCustomNotificationAttachment Get(int identifier, ConfigurationItemCustomNotificationAttachmentLoadSpan loadSpan)
		{
			// Both arguments are validated before any provider is created.
			ServiceBase.ValidateIdentifier(identifier);
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.ConfigurationItemCustomNotificationAttachment configurationItemCustomNotificationAttachment = null;

			using (ConfigurationItemCustomNotificationAttachmentProvider dao = new ConfigurationItemCustomNotificationAttachmentProvider())
			{
				configurationItemCustomNotificationAttachment = dao.Get(identifier, loadSpan);
			}
			
			return configurationItemCustomNotificationAttachment;
		}
		#endregion

		#region Fill

		/// <summary>
		/// Loads linked / related child entities as defined by the LoadSpan object.
		/// </summary>
		internal static void Fill(Fenvolia.cSupport.Entities.ConfigurationItemCustomNotificationAttachment configurationItemCustomNotificationAttachment)
		{
			ServiceBase.ValidateEntity(configurationItemCustomNotificationAttachment, "configurationItemCustomNotificationAttachment");

			// When LoadProperties is false, the call does nothing and opens no provider.
			if( configurationItemCustomNotificationAttachment.LoadSpan.LoadProperties )
			{
				using( ConfigurationItemCustomNotificationAttachmentProvider dao = new ConfigurationItemCustomNotificationAttachmentProvider() )
				{
					dao.Fill(configurationItemCustomNotificationAttachment);
				}
			}
		}
		#endregion

		#region Save
		/// <summary>
		/// Saves the specified ConfigurationItemCustomNotificationAttachment.
		/// </summary>
		public static void Save(Fenvolia.cSupport.Entities.ConfigurationItemCustomNotificationAttachment configurationItemCustomNotificationAttachment)
		{
			ServiceBase.ValidateEntity(configurationItemCustomNotificationAttachment, "configurationItemCustomNotificationAttachment", false);

			// An entity with nothing dirty returns at once, so no rule below runs and nothing is
			// written.
			if (configurationItemCustomNotificationAttachment.LoadSpan.IsDirty == false)
			{
				return;
			}

			// Each field follows the same pattern. A new entity must have assigned it, and any
			// assigned value, on insert or update, must pass a content rule. A new entity that
			// sets FileName but not FileSize throws for FileSize before FileData is looked at.
			if (configurationItemCustomNotificationAttachment.IsNew &&
				configurationItemCustomNotificationAttachment.LoadSpan.FileName.State != LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "configurationItemCustomNotificationAttachment.FileName");
			}

			// Null throws ArgumentNullException and the empty string throws
			// ArgumentOutOfRangeException. Any other text, including whitespace, is accepted.
			if (configurationItemCustomNotificationAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
			{
				if (configurationItemCustomNotificationAttachment.FileName == null)
				{
					throw new System.ArgumentNullException("configurationItemCustomNotificationAttachment.FileName", "The parameter cannot be null.");
				}
				else if (configurationItemCustomNotificationAttachment.FileName == string.Empty)
				{
					throw new System.ArgumentOutOfRangeException("configurationItemCustomNotificationAttachment.FileName", configurationItemCustomNotificationAttachment.FileName, "The value is not valid.");
				}
			}


			// On insert, FileSize must have been assigned. On update, an untouched size skips both
			// this check and the range check.
			if (configurationItemCustomNotificationAttachment.IsNew &&
				configurationItemCustomNotificationAttachment.LoadSpan.FileSize.State != LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "configurationItemCustomNotificationAttachment.FileSize");
			}

			if (configurationItemCustomNotificationAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
			{
				// Only positive sizes pass. For example, 0 or -1 throws, while 1 is accepted. The
				// size is not compared with FileData's actual length.
				if (configurationItemCustomNotificationAttachment.FileSize <= 0)
				{
					throw new System.ArgumentOutOfRangeException("configurationItemCustomNotificationAttachment.FileSize", configurationItemCustomNotificationAttachment.FileSize, "The value is not valid.");
				}
			}

			// On insert, FileData must have been assigned before its content is checked below.
			if (configurationItemCustomNotificationAttachment.IsNew &&
				configurationItemCustomNotificationAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "configurationItemCustomNotificationAttachment.FileData");
			}

			if (configurationItemCustomNotificationAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
			{
				// Null throws ArgumentNullException and a zero-length array throws
				// ArgumentOutOfRangeException, so at least one byte is required.
				if (configurationItemCustomNotificationAttachment.FileData == null)
				{
					throw new System.ArgumentNullException("configurationItemCustomNotificationAttachment.FileData", "The parameter cannot be null.");
				}
				else if (configurationItemCustomNotificationAttachment.FileData.Length == 0)
				{
					throw new System.ArgumentOutOfRangeException("configurationItemCustomNotificationAttachment.FileData", configurationItemCustomNotificationAttachment.FileData, "The value is not valid.");
				}
			}

			// On insert, Guid must have been assigned. On update, an untouched Guid is not
			// checked.
			if (configurationItemCustomNotificationAttachment.IsNew &&
				configurationItemCustomNotificationAttachment.LoadSpan.Guid.State != LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "configurationItemCustomNotificationAttachment.Guid");
			}

			if (configurationItemCustomNotificationAttachment.LoadSpan.Guid.State == LoadSpanState.Dirty)
			{
				// An assigned Guid equal to Guid.Empty is rejected on insert and on update alike.
				if (configurationItemCustomNotificationAttachment.Guid == Guid.Empty)
				{
					throw new System.ArgumentOutOfRangeException("configurationItemCustomNotificationAttachment.Guid", configurationItemCustomNotificationAttachment.Guid, "The value is not valid.");
				}
			}
			using (ConfigurationItemCustomNotificationAttachmentProvider dao = new ConfigurationItemCustomNotificationAttachmentProvider())
			{
				// IsNew alone decides between Insert and Update, after every rule above has
				// passed.
				if (configurationItemCustomNotificationAttachment.IsNew)
				{
					dao.Insert(configurationItemCustomNotificationAttachment);
				}
				else
				{
					dao.Update(configurationItemCustomNotificationAttachment);
				}
			}
			// Reached only when the provider write returned without throwing, so a failed write
			// keeps the dirty statuses.
			ServiceBase.UpdateDirtyLoadSpanStatuses(configurationItemCustomNotificationAttachment.LoadSpan);
		}
		#endregion
	
		#region Delete
		/// <summary>
		/// Deletes the specified ConfigurationItemCustomNotificationAttachment.
		/// </summary>
		public static void Delete(Fenvolia.cSupport.Entities.ConfigurationItemCustomNotificationAttachment configurationItemCustomNotificationAttachment)
		{
			// The entity is validated and then deleted through the provider, with no transaction
			// and no related records touched.
			ServiceBase.ValidateEntity(configurationItemCustomNotificationAttachment, "configurationItemCustomNotificationAttachment");

			using (ConfigurationItemCustomNotificationAttachmentProvider dao = new ConfigurationItemCustomNotificationAttachmentProvider())
			{
				dao.Delete(configurationItemCustomNotificationAttachment);
			}
		}
		#endregion

		#endregion // Public Methods
	}
}
