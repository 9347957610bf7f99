using System;
using System.Data.SqlClient;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	///		Provides transaction-based, object-oriented methods for working with <see cref="ConfigurationItemWorkHistory"/> objects in a data source.
	/// </summary>
	public class ConfigurationItemWorkHistoryService : ServiceBase
	{
		#region ConfigurationItemWorkHistoryService()
		/// <summary>
		/// Prevents a default instance of the <see cref="ConfigurationItemWorkHistoryService"/> class from being created.
		/// </summary>
		private ConfigurationItemWorkHistoryService()
		{
		}
		#endregion

		#region Get(int identifier, ConfigurationItemWorkHistoryLoadSpan loadSpan)
		/// <summary>
		/// Gets a <see cref="ConfigurationItemWorkHistory"/> from the configured data source using a unique identifier.
		/// </summary>
		/// <param name="identifier">The unique identifier of the requested <see cref="ConfigurationItemWorkHistory"/>.</param>
		/// <param name="loadSpan">The load span that defines the <see cref="ConfigurationItemWorkHistory"/> properties to retrieve from the data source.</param>
		/// <returns>A <see cref="ConfigurationItemWorkHistory"/> if successful; otherwise, null.</returns>
		/// <exception cref="ArgumentOutOfRangeException">Thrown when invalid or unsupported values are passed as arguments.</exception>
		public static ConfigurationItemWorkHistory Get(int identifier, ConfigurationItemWorkHistoryLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ConfigurationItemWorkHistory configurationItemWorkHistory = null;
			using (ConfigurationItemWorkHistoryProvider provider = new ConfigurationItemWorkHistoryProvider())
			{
				configurationItemWorkHistory = provider.Get(identifier, loadSpan);
			}
			// Owner and configuration item are filled only when loaded, not new and their spans
			// ask for properties.
			if (configurationItemWorkHistory.LoadSpan.Owner.State == LoadSpanState.Loaded && !configurationItemWorkHistory.Owner.IsNew && configurationItemWorkHistory.LoadSpan.Owner.LoadProperties)
				SupportRepresentativeService.Fill(configurationItemWorkHistory.Owner);
			if (configurationItemWorkHistory.LoadSpan.ConfigurationItem.State == LoadSpanState.Loaded && !configurationItemWorkHistory.ConfigurationItem.IsNew && configurationItemWorkHistory.LoadSpan.ConfigurationItem.LoadProperties)
				ConfigurationItemService.Fill(configurationItemWorkHistory.ConfigurationItem);

			return configurationItemWorkHistory;
		}
		#endregion

		#region Fill(ConfigurationItemWorkHistory configurationItemWorkHistory)
		/// <summary>
		/// Fills the specified <see cref="ConfigurationItemWorkHistory"/> with properties from the configured data source.
		/// </summary>
		/// <param name="configurationItemWorkHistory">The <see cref="ConfigurationItemWorkHistory"/> to fill.</param>
		internal static void Fill(ConfigurationItemWorkHistory configurationItemWorkHistory)
		{
			// Properties are read only when the span requests them. Otherwise the entity is left
			// as passed in.
			ValidateEntity(configurationItemWorkHistory, "configurationItemWorkHistory");

			if (configurationItemWorkHistory.LoadSpan.LoadProperties)
			{
				using (ConfigurationItemWorkHistoryProvider provider = new ConfigurationItemWorkHistoryProvider())
				{
					provider.Fill(configurationItemWorkHistory);
				}
			}
		}
		#endregion
	
		#region Save(ConfigurationItemWorkHistory configurationItemWorkHistory)
		/// <summary>
		/// Saves the specified <see cref="ConfigurationItemWorkHistory"/> into the configured data source.
		/// </summary>
		/// <param name="configurationItemWorkHistory">The <see cref="ConfigurationItemWorkHistory"/> to save.</param>
		/// <exception cref="ArgumentException">Thrown when a required value, is missing or not well-formed.</exception>
		/// <exception cref="ArgumentNullException">Thrown when a required parameter is passed as null.</exception>
		/// <exception cref="ArgumentOutOfRangeException">Thrown when an unsupported value is passed as an argument.</exception>
		public static void Save(ConfigurationItemWorkHistory configurationItemWorkHistory)	
		{
			ValidateEntity(configurationItemWorkHistory, "configurationItemWorkHistory", false);
			// An entity with nothing dirty returns before validation, so a new entry with no
			// assigned fields is neither checked nor saved.
			if (!configurationItemWorkHistory.LoadSpan.IsDirty) return;

			#region Validate
			#region CreatedDate
			// CreatedDate is required on new entries. DateTime.MinValue and DateTime.MaxValue are
			// rejected as values, so an unset date cannot pass once assigned.
			if (configurationItemWorkHistory.IsNew && configurationItemWorkHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.", "configurationItemWorkHistory.CreatedDate");
			if (configurationItemWorkHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
			{
				if (configurationItemWorkHistory.CreatedDate == DateTime.MinValue || configurationItemWorkHistory.CreatedDate == DateTime.MaxValue)
					throw new ArgumentOutOfRangeException("configurationItemWorkHistory.CreatedDate", configurationItemWorkHistory.CreatedDate, "The value is not valid.");
			}
			#endregion
			#region Entry
			// Entry is required on new entries. Null and the empty string raise different
			// exceptions.
			if (configurationItemWorkHistory.IsNew && configurationItemWorkHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.", "configurationItemWorkHistory.Entry");
			if (configurationItemWorkHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
			{
				if (configurationItemWorkHistory.Entry == null)
					throw new ArgumentNullException("configurationItemWorkHistory.Entry", "The parameter cannot be null.");
				if (configurationItemWorkHistory.Entry == String.Empty)
					throw new ArgumentOutOfRangeException("configurationItemWorkHistory.Entry", configurationItemWorkHistory.Entry, "The value is not valid.");
			}
			#endregion
			#endregion

			#region Transaction
			using (ConfigurationItemWorkHistoryProvider provider = new ConfigurationItemWorkHistoryProvider())
			{
				if (configurationItemWorkHistory.IsNew)
					provider.Insert(configurationItemWorkHistory);
				else
					provider.Update(configurationItemWorkHistory);
			}	
			#endregion

			// update load span status
			UpdateDirtyLoadSpanStatuses(configurationItemWorkHistory.LoadSpan);
		}
		#endregion

		#region Delete(ConfigurationItemWorkHistory configurationItemWorkHistory)
		/// <summary>
		/// Deletes the specified <see cref="ConfigurationItemWorkHistory"/> from the configured data source.
		/// </summary>
		/// <param name="configurationItemWorkHistory">The <see cref="ConfigurationItemWorkHistory"/> to delete.</param>
		/// <exception cref="ArgumentException">Thrown when a required value, is missing or not well-formed.</exception>
		/// <exception cref="ArgumentOutOfRangeException">Thrown when an unsupported value is passed as an argument.</exception>	
		public static void Delete(ConfigurationItemWorkHistory configurationItemWorkHistory)
		{
			// No pending-deletion fallback exists here: any exception from the provider's delete
			// reaches the caller.
			ValidateEntity(configurationItemWorkHistory, "configurationItemWorkHistory");

            using (ConfigurationItemWorkHistoryProvider provider = new ConfigurationItemWorkHistoryProvider())
			{
				provider.Delete(configurationItemWorkHistory);
			}
		}
		#endregion
	}
}
