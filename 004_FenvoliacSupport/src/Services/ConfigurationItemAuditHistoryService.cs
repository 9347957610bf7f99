/*
 * Loads and saves ConfigurationItemAuditHistory records, each call opening and disposing its own
 * ConfigurationItemAuditHistoryProvider. Get reads the record and then calls the related services'
 * Fill for the Owner and ConfigurationItem links. It does so only when a link was loaded, points
 * at a stored entity and asks for its properties. Save validates CreatedDate and Entry on a dirty
 * record before inserting or updating, then updates the dirty span statuses. Delete hands the
 * record to the provider.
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
	/// Service class for ConfigurationItemAuditHistory entities. External presentation and business logic components
	/// should call members of this class rather than DAO classes directly.
	/// </summary>
	public class ConfigurationItemAuditHistoryService : ServiceBase
	{
		#region Constructors
		/// <summary>
		/// Private constructor overrides default public constructor.
		/// </summary>
		private ConfigurationItemAuditHistoryService()
		{
		}
		#endregion // Constructors

		#region Public Methods

		#region Get

		/// <summary>
		/// Gets ConfigurationItemAuditHistory for the specified identifier.
		/// </summary>
		public static Fenvolia.cSupport.Entities.ConfigurationItemAuditHistory Get(int identifier, ConfigurationItemAuditHistoryLoadSpan loadSpan)
		{
			// Both arguments are validated before any provider opens.
			ServiceBase.ValidateIdentifier(identifier);
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.ConfigurationItemAuditHistory configurationItemAuditHistory = null;

			using (ConfigurationItemAuditHistoryProvider dao = new ConfigurationItemAuditHistoryProvider())
			{
				configurationItemAuditHistory = dao.Get(identifier, loadSpan);
			}

			// Three conditions must all hold: the Owner span was loaded, the owner is not a new
			// unsaved entity, and its properties were requested. When any one fails, the owner is
			// returned as the provider left it.
			if( configurationItemAuditHistory.LoadSpan.Owner.State == LoadSpanState.Loaded && !configurationItemAuditHistory.Owner.IsNew && configurationItemAuditHistory.LoadSpan.Owner.LoadProperties )
			{
				SupportRepresentativeService.Fill(configurationItemAuditHistory.Owner);
			}

			// The same three-part test is applied to the ConfigurationItem link after the Owner
			// fill. Each link is decided independently of the other.
			if( configurationItemAuditHistory.LoadSpan.ConfigurationItem.State == LoadSpanState.Loaded && !configurationItemAuditHistory.ConfigurationItem.IsNew && configurationItemAuditHistory.LoadSpan.ConfigurationItem.LoadProperties )
			{
				ConfigurationItemService.Fill(configurationItemAuditHistory.ConfigurationItem);
			}

			return configurationItemAuditHistory;
		}
		#endregion

		#region Fill

		/// <summary>
		/// Loads linked / related child entities as defined by the LoadSpan object.
		/// </summary>
		internal static void Fill(Fenvolia.cSupport.Entities.ConfigurationItemAuditHistory configurationItemAuditHistory)
		{
			ServiceBase.ValidateEntity(configurationItemAuditHistory, "configurationItemAuditHistory");

			// Does nothing and opens no provider when the entity's span does not ask for
			// properties.
			if( configurationItemAuditHistory.LoadSpan.LoadProperties )
			{
				using( ConfigurationItemAuditHistoryProvider dao = new ConfigurationItemAuditHistoryProvider() )
				{
					dao.Fill(configurationItemAuditHistory);
				}
			}
		}
		#endregion

		#region Save
		/// <summary>
		/// Saves the specified ConfigurationItemAuditHistory.
		/// </summary>
		public static void Save(Fenvolia.cSupport.Entities.ConfigurationItemAuditHistory configurationItemAuditHistory)
		{
			ServiceBase.ValidateEntity(configurationItemAuditHistory, "configurationItemAuditHistory", false);

			// A record with nothing dirty returns before any validation.
			if (configurationItemAuditHistory.LoadSpan.IsDirty == false)
			{
				return;
			}

			// Checks run in order and the first failure throws. A new record missing both
			// CreatedDate and Entry therefore reports CreatedDate.
			if (configurationItemAuditHistory.IsNew &&
				configurationItemAuditHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "configurationItemAuditHistory.CreatedDate");
			}

			if (configurationItemAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
			{
				// Both DateTime extremes are refused. default(DateTime) equals MinValue, so a date
				// marked dirty but never given a real value fails here.
				if (configurationItemAuditHistory.CreatedDate == DateTime.MinValue || configurationItemAuditHistory.CreatedDate == DateTime.MaxValue)
				{
					throw new System.ArgumentOutOfRangeException("configurationItemAuditHistory.CreatedDate", configurationItemAuditHistory.CreatedDate, "The value is not valid.");
				}
			}

			// On insert, Entry must have been assigned. On update, an untouched Entry skips both
			// this check and the content check below.
			if (configurationItemAuditHistory.IsNew &&
				configurationItemAuditHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "configurationItemAuditHistory.Entry");
			}

			if (configurationItemAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
			{
				// Null throws ArgumentNullException and an empty string throws
				// ArgumentOutOfRangeException. Text that is only whitespace passes.
				if (configurationItemAuditHistory.Entry == null)
				{
					throw new System.ArgumentNullException("configurationItemAuditHistory.Entry", "The parameter cannot be null.");
				}
				else if (configurationItemAuditHistory.Entry == string.Empty)
				{
					throw new System.ArgumentOutOfRangeException("configurationItemAuditHistory.Entry", configurationItemAuditHistory.Entry, "The value is not valid.");
				}
			}
			using (ConfigurationItemAuditHistoryProvider dao = new ConfigurationItemAuditHistoryProvider())
			{
				// IsNew alone decides between Insert and Update.
				if (configurationItemAuditHistory.IsNew)
				{
					dao.Insert(configurationItemAuditHistory);
				}
				else
				{
					dao.Update(configurationItemAuditHistory);
				}
			}
			// Reached only after the write returned without throwing, so a failed write leaves the
			// dirty statuses as they were.
			ServiceBase.UpdateDirtyLoadSpanStatuses(configurationItemAuditHistory.LoadSpan);
		}
		#endregion
	
		#region Delete
		/// <summary>
		/// Deletes the specified ConfigurationItemAuditHistory.
		/// </summary>
		public static void Delete(Fenvolia.cSupport.Entities.ConfigurationItemAuditHistory configurationItemAuditHistory)
		{
			// The record is validated and then deleted through the provider, with no transaction
			// and no related records touched.
			ServiceBase.ValidateEntity(configurationItemAuditHistory, "configurationItemAuditHistory");

			using (ConfigurationItemAuditHistoryProvider dao = new ConfigurationItemAuditHistoryProvider())
			{
				dao.Delete(configurationItemAuditHistory);
			}
		}
		#endregion

		#endregion // Public Methods
	}
}
