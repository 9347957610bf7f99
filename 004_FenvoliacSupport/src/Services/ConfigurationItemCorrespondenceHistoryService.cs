/*
 * Loads and saves ConfigurationItemCorrespondenceHistory records, each call opening and disposing
 * its own ConfigurationItemCorrespondenceHistoryProvider. Get reads the record and then fills the
 * Owner and ConfigurationItem links through their services. It does so only when a link was
 * loaded, refers to a stored entity and asks for its properties. Save checks CreatedDate, Entry
 * and ConfigurationItem in that order on a dirty record, and throws at the first failure. It then
 * inserts or updates and updates the dirty statuses. Delete hands the record to the provider.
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
	/// Service class for ConfigurationItemCorrespondenceHistory entities. External presentation and business logic components
	/// should call members of this class rather than DAO classes directly.
	/// </summary>
	public class ConfigurationItemCorrespondenceHistoryService : ServiceBase
	{
		#region Constructors
		/// <summary>
		/// Private constructor overrides default public constructor.
		/// </summary>
		private ConfigurationItemCorrespondenceHistoryService()
		{
		}
		#endregion // Constructors

		#region Public Methods

		#region Get

		/// <summary>
		/// Gets ConfigurationItemCorrespondenceHistory for the specified identifier.
		/// </summary>
		public static Fenvolia.cSupport.Entities.ConfigurationItemCorrespondenceHistory Get(int identifier, ConfigurationItemCorrespondenceHistoryLoadSpan loadSpan)
		{
			// Both arguments are validated before any provider opens.
			ServiceBase.ValidateIdentifier(identifier);
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.ConfigurationItemCorrespondenceHistory configurationItemCorrespondenceHistory = null;

			using (ConfigurationItemCorrespondenceHistoryProvider dao = new ConfigurationItemCorrespondenceHistoryProvider())
			{
				configurationItemCorrespondenceHistory = dao.Get(identifier, loadSpan);
			}

			// The owner is filled only when its span was loaded, the owner is not new, and its
			// properties were requested.
			if( configurationItemCorrespondenceHistory.LoadSpan.Owner.State == LoadSpanState.Loaded && !configurationItemCorrespondenceHistory.Owner.IsNew && configurationItemCorrespondenceHistory.LoadSpan.Owner.LoadProperties )
			{
				SupportRepresentativeService.Fill(configurationItemCorrespondenceHistory.Owner);
			}

			// The same test is applied to the ConfigurationItem link, independently of the Owner
			// result.
			if( configurationItemCorrespondenceHistory.LoadSpan.ConfigurationItem.State == LoadSpanState.Loaded && !configurationItemCorrespondenceHistory.ConfigurationItem.IsNew && configurationItemCorrespondenceHistory.LoadSpan.ConfigurationItem.LoadProperties )
			{
				ConfigurationItemService.Fill(configurationItemCorrespondenceHistory.ConfigurationItem);
			}

			return configurationItemCorrespondenceHistory;
		}
		#endregion

		#region Fill

		/// <summary>
		/// Loads linked / related child entities as defined by the LoadSpan object.
		/// </summary>
		internal static void Fill(Fenvolia.cSupport.Entities.ConfigurationItemCorrespondenceHistory configurationItemCorrespondenceHistory)
		{
			ServiceBase.ValidateEntity(configurationItemCorrespondenceHistory, "configurationItemCorrespondenceHistory");

			// When LoadProperties is false, the call does nothing.
			if( configurationItemCorrespondenceHistory.LoadSpan.LoadProperties )
			{
				using( ConfigurationItemCorrespondenceHistoryProvider dao = new ConfigurationItemCorrespondenceHistoryProvider() )
				{
					dao.Fill(configurationItemCorrespondenceHistory);
				}
			}
		}
		#endregion

		#region Save
		/// <summary>
		/// Saves the specified ConfigurationItemCorrespondenceHistory.
		/// </summary>
		public static void Save(Fenvolia.cSupport.Entities.ConfigurationItemCorrespondenceHistory configurationItemCorrespondenceHistory)
		{
			ServiceBase.ValidateEntity(configurationItemCorrespondenceHistory, "configurationItemCorrespondenceHistory", false);

			// A record with nothing dirty returns at once, skipping every rule below.
			if (configurationItemCorrespondenceHistory.LoadSpan.IsDirty == false)
			{
				return;
			}

			// On insert, CreatedDate must have been assigned. On update, an untouched date is not
			// checked at all.
			if (configurationItemCorrespondenceHistory.IsNew &&
				configurationItemCorrespondenceHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "configurationItemCorrespondenceHistory.CreatedDate");
			}

			if (configurationItemCorrespondenceHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
			{
				// The minimum and maximum DateTime values are both refused. An unset default date
				// equals MinValue, so it fails here too.
				if (configurationItemCorrespondenceHistory.CreatedDate == DateTime.MinValue || configurationItemCorrespondenceHistory.CreatedDate == DateTime.MaxValue)
				{
					throw new System.ArgumentOutOfRangeException("configurationItemCorrespondenceHistory.CreatedDate", configurationItemCorrespondenceHistory.CreatedDate, "The value is not valid.");
				}
			}

			// On insert, Entry must have been assigned before its content is checked below.
			if (configurationItemCorrespondenceHistory.IsNew &&
				configurationItemCorrespondenceHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "configurationItemCorrespondenceHistory.Entry");
			}

			if (configurationItemCorrespondenceHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
			{
				// Null throws ArgumentNullException and the empty string throws
				// ArgumentOutOfRangeException. Whitespace-only text is accepted.
				if (configurationItemCorrespondenceHistory.Entry == null)
				{
					throw new System.ArgumentNullException("configurationItemCorrespondenceHistory.Entry", "The parameter cannot be null.");
				}
				else if (configurationItemCorrespondenceHistory.Entry == string.Empty)
				{
					throw new System.ArgumentOutOfRangeException("configurationItemCorrespondenceHistory.Entry", configurationItemCorrespondenceHistory.Entry, "The value is not valid.");
				}
			}


			// On insert, a ConfigurationItem link must have been assigned. The exception's
			// parameter name here is ConfigurationItem on its own.
			if (configurationItemCorrespondenceHistory.IsNew &&
				configurationItemCorrespondenceHistory.LoadSpan.ConfigurationItem.State != LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "ConfigurationItem");
			}


			// A link that was assigned, on insert or update, must be non-null and must refer to an
			// item that is already stored.
			if (configurationItemCorrespondenceHistory.LoadSpan.ConfigurationItem.State == LoadSpanState.Dirty)
			{
				if (configurationItemCorrespondenceHistory.ConfigurationItem == null)
				{
					throw new System.ArgumentNullException("configurationItemCorrespondenceHistory.ConfigurationItem", "The parameter cannot be null.");
				}
				
				// A new, unsaved item is refused, so a history record can only point at an
				// existing configuration item.
				if (configurationItemCorrespondenceHistory.ConfigurationItem.IsNew)
				{
					throw new System.ArgumentOutOfRangeException("configurationItemCorrespondenceHistory.ConfigurationItem", configurationItemCorrespondenceHistory.ConfigurationItem, "The value is not valid.");
				}
			}
			using (ConfigurationItemCorrespondenceHistoryProvider dao = new ConfigurationItemCorrespondenceHistoryProvider())
			{
				// IsNew alone decides between Insert and Update, and every check above has already
				// passed.
				if (configurationItemCorrespondenceHistory.IsNew)
				{
					dao.Insert(configurationItemCorrespondenceHistory);
				}
				else
				{
					dao.Update(configurationItemCorrespondenceHistory);
				}
			}
			// Runs only after the provider write returned without throwing.
			ServiceBase.UpdateDirtyLoadSpanStatuses(configurationItemCorrespondenceHistory.LoadSpan);
		}
		#endregion
	
		#region Delete
		/// <summary>
		/// Deletes the specified ConfigurationItemCorrespondenceHistory.
		/// </summary>
		public static void Delete(Fenvolia.cSupport.Entities.ConfigurationItemCorrespondenceHistory configurationItemCorrespondenceHistory)
		{
			// The record is validated and then deleted through the provider, with no transaction
			// around the call.
			ServiceBase.ValidateEntity(configurationItemCorrespondenceHistory, "configurationItemCorrespondenceHistory");

			using (ConfigurationItemCorrespondenceHistoryProvider dao = new ConfigurationItemCorrespondenceHistoryProvider())
			{
				dao.Delete(configurationItemCorrespondenceHistory);
			}
		}
		#endregion

		#endregion // Public Methods
	}
}
