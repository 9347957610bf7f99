/*
 * Reads and writes rows of the REPS table for SupportRepresentative entities by building SQL text
 * at run time and running it through the inherited DataAccessService. The load span drives every
 * statement. Its Load flags choose the columns that GetColumnsToSelect selects and LoadFromReader
 * copies back, and its Dirty states choose the columns that Insert and Update write. Reads flow
 * from Get, Fill, LoadCollection or GetDuplicateEntity through GetReader and GetSelectStatement
 * into LoadFromReader, and the nested DataDefinitionsBase turns EntityQuery property paths into
 * qualified columns and joins. Parameters live on the shared DataAccessService, so each method
 * binds them just before executing and clears them in a finally block. Most operations retry once
 * when SQL Server reports error 1205.
 */
namespace Fenvolia.cSupport.Providers.Generated
{
	using System;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.Data.Access;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using System.Text;
	using Fenvolia.Exceptions;

	/// <summary>
	///  This class acts as a base class for providers that interact with the REPS table.
	///  The class has methods that implement data access CRUD (Create-Read-Update-Delete)
	///  opperations against the underlying REPS table.
	/// </summary>
	internal abstract class SupportRepresentativeProviderBase : ProviderBase
	{

		#region Methods

		#region Get Method

		/// <summary>
		///  This function loads the <see cref="Fenvolia.cSupport.Entities.SupportRepresentative"/> with the associated data
		///  in the underlying REPS table. The <see cref="Fenvolia.cSupport.Entities.SupportRepresentative"/> is uniquely identified
		///  by a composite of the values of <paramref name="identifier"/>.
		/// </summary>
		/// <remarks>
		///  Pass a value of null or Nothing for <paramref name="loadSpan"/> to indicate
		///  that no related entities should be loaded.
		/// </remarks>
		internal virtual Fenvolia.cSupport.Entities.SupportRepresentative Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan loadSpan)
		{
			// Both checks run before any entity is built, so a rejected identifier or load span
			// fails before the database is touched. The rules they apply live outside this method.
			ValidateIdentifier(identifier);
			
			ValidateLoadSpan(loadSpan, "loadSpan");

			//Create the entity
			Fenvolia.cSupport.Entities.SupportRepresentative supportRepresentative;
			// The new entity starts with only its identifier and load span. Load then reads the
			// entity's LoadSpan to choose columns, fills the properties from the row whose ID
			// matches, and returns the same object.
			supportRepresentative = new Fenvolia.cSupport.Entities.SupportRepresentative(identifier, loadSpan);

			// Unlike Load(loadSpan, entityQuery), which returns null when nothing matches, this
			// path throws EntryNotFoundException when no REPS row has the identifier. Callers of
			// Get must catch that exception rather than test the result for null.
			return Load(supportRepresentative);
		}
		
		#endregion

		#region Fill Method

		/// <summary>
		///  This method fills the supplied <see cref="Fenvolia.cSupport.Entities.SupportRepresentative"/> with data from the underlying
		///  REPS table.
		/// </summary>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.SupportRepresentativeBase supportRepresentative)
		{
			// Reuses the single-entity Load and discards its return value, because LoadFromReader
			// writes into the very object passed in. The argument must be a SupportRepresentative
			// at run time, since the three-argument Load casts it to that type before filling it.
			Load(supportRepresentative);
		}

		#endregion

		#region Insert Method

		/// <summary>
		///  This method inserts the <see cref="Fenvolia.cSupport.Entities.SupportRepresentative"/> into the underlying REPS table.
		/// </summary>
		internal virtual void Insert(Fenvolia.cSupport.Entities.SupportRepresentative supportRepresentative)
		{
			// The internal entry point always allows one deadlock retry. The private overload
			// calls itself with false, so a second deadlock is rethrown instead of being retried
			// again.
			Insert(supportRepresentative, true);
		}



		/// <summary>
		///  This method inserts the <see cref="Fenvolia.cSupport.Entities.SupportRepresentative"/> into the underlying REPS table.
		/// </summary>
		private void Insert(Fenvolia.cSupport.Entities.SupportRepresentative supportRepresentative, bool reTryOnSqlException)
		{
			// Both checks sit outside the try block, so a validation failure is never seen by the
			// deadlock handler and leaves the shared parameter list untouched. The entity's own
			// load span is validated too, because it decides which columns are written.
			this.ValidateEntity(supportRepresentative, "supportRepresentative", false);
			this.ValidateLoadSpan(supportRepresentative.LoadSpan, "supportRepresentative.LoadSpan");

			// Starts at 0 and is only overwritten from the @identifier output parameter after
			// Execute succeeds. SetIdentifier at the end of the method receives this value.
			int identifier = 0;

			// Building and executing share one try block, so a failure at any step still reaches
			// the finally block that clears every parameter bound so far.
			try
			{
				// The statement is assembled in two builders. queryStatement collects the
				// bracketed column names and parameters collects the matching @names, both in the
				// same order, so the Nth column always pairs with the Nth value.
				StringBuilder queryStatement = new StringBuilder("INSERT INTO REPS");
				
				// When the load span reports nothing dirty, the row is created with DEFAULT VALUES
				// instead of an empty column list, and the table's defaults fill every column. For
				// example, an untouched entity produces INSERT INTO REPS DEFAULT VALUES SET
				// @identifier = SCOPE_IDENTITY().
				if (supportRepresentative.LoadSpan.IsDirty)
				{
					queryStatement.Append(" (");
				
					StringBuilder parameters = new StringBuilder(" VALUES (");
					
					// Every block below follows one pattern. A property is written only if its
					// load-span state is Dirty. Its value is bound to a named parameter typed by
					// the matching ColumnInfo, and the bracketed column name and the @name are
					// each appended with a trailing comma.
					if (supportRepresentative.LoadSpan.Guid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						// Guid.Empty is sent as DBNull, so a Guid that was never assigned becomes
						// NULL in the GUID column rather than a stored value.
						if (supportRepresentative.Guid == Guid.Empty)
						{
							base.DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, System.DBNull.Value);
						}
						else
						{							
							base.DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, supportRepresentative.Guid);
						}

						queryStatement.AppendFormat("[{0}],", "GUID");
						parameters.Append("@Guid,");
					}

					if (supportRepresentative.LoadSpan.FirstName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						// Text properties map a null reference to DBNull so the column becomes
						// NULL. An empty string is not null, so it is sent as an empty string.
						if (supportRepresentative.FirstName == null)
						{
							base.DataAccessService.AddParameter("@FirstName", DataDefinitionsBase.FirstNameColumn, System.DBNull.Value);
						}
						else
						{							
							base.DataAccessService.AddParameter("@FirstName", DataDefinitionsBase.FirstNameColumn, supportRepresentative.FirstName);
						}

						queryStatement.AppendFormat("[{0}],", "FNAME");
						parameters.Append("@FirstName,");
					}

					if (supportRepresentative.LoadSpan.LastName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (supportRepresentative.LastName == null)
						{
							base.DataAccessService.AddParameter("@LastName", DataDefinitionsBase.LastNameColumn, System.DBNull.Value);
						}
						else
						{							
							base.DataAccessService.AddParameter("@LastName", DataDefinitionsBase.LastNameColumn, supportRepresentative.LastName);
						}

						queryStatement.AppendFormat("[{0}],", "LNAME");
						parameters.Append("@LastName,");
					}

					if (supportRepresentative.LoadSpan.EmailAddress.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (supportRepresentative.EmailAddress == null)
						{
							base.DataAccessService.AddParameter("@EmailAddress", DataDefinitionsBase.EmailAddressColumn, System.DBNull.Value);
						}
						else
						{							
							base.DataAccessService.AddParameter("@EmailAddress", DataDefinitionsBase.EmailAddressColumn, supportRepresentative.EmailAddress);
						}

						queryStatement.AppendFormat("[{0}],", "EMAIL");
						parameters.Append("@EmailAddress,");
					}

					if (supportRepresentative.LoadSpan.Login.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (supportRepresentative.Login == null)
						{
							base.DataAccessService.AddParameter("@Login", DataDefinitionsBase.LoginColumn, System.DBNull.Value);
						}
						else
						{							
							base.DataAccessService.AddParameter("@Login", DataDefinitionsBase.LoginColumn, supportRepresentative.Login);
						}

						queryStatement.AppendFormat("[{0}],", "LOGIN");
						parameters.Append("@Login,");
					}

					if (supportRepresentative.LoadSpan.Password.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (supportRepresentative.Password == null)
						{
							base.DataAccessService.AddParameter("@Password", DataDefinitionsBase.PasswordColumn, System.DBNull.Value);
						}
						else
						{							
							base.DataAccessService.AddParameter("@Password", DataDefinitionsBase.PasswordColumn, supportRepresentative.Password);
						}

						queryStatement.AppendFormat("[{0}],", "PASSWORD");
						parameters.Append("@Password,");
					}

					if (supportRepresentative.LoadSpan.PagerAddress.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (supportRepresentative.PagerAddress == null)
						{
							base.DataAccessService.AddParameter("@PagerAddress", DataDefinitionsBase.PagerAddressColumn, System.DBNull.Value);
						}
						else
						{							
							base.DataAccessService.AddParameter("@PagerAddress", DataDefinitionsBase.PagerAddressColumn, supportRepresentative.PagerAddress);
						}

						queryStatement.AppendFormat("[{0}],", "PAGER");
						parameters.Append("@PagerAddress,");
					}

					if (supportRepresentative.LoadSpan.HomeView.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (supportRepresentative.HomeView == null)
						{
							base.DataAccessService.AddParameter("@HomeView", DataDefinitionsBase.HomeViewColumn, System.DBNull.Value);
						}
						else
						{							
							base.DataAccessService.AddParameter("@HomeView", DataDefinitionsBase.HomeViewColumn, supportRepresentative.HomeView);
						}

						queryStatement.AppendFormat("[{0}],", "HOME_VIEW");
						parameters.Append("@HomeView,");
					}

					// Flag and count properties from here on are bound directly with their current
					// value. There is no DBNull mapping for them, so a dirty flag always writes
					// true or false.
					if (supportRepresentative.LoadSpan.PendingDeletion.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{							
						base.DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, supportRepresentative.PendingDeletion);

						queryStatement.AppendFormat("[{0}],", "PENDING_DELETION");
						parameters.Append("@PendingDeletion,");
					}

					if (supportRepresentative.LoadSpan.ShowConfigurationWizard.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{							
						base.DataAccessService.AddParameter("@ShowConfigurationWizard", DataDefinitionsBase.ShowConfigurationWizardColumn, supportRepresentative.ShowConfigurationWizard);

						queryStatement.AppendFormat("[{0}],", "SHOW_CONFIGURATION_WIZARD");
						parameters.Append("@ShowConfigurationWizard,");
					}

					if (supportRepresentative.LoadSpan.IsAdministrator.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{							
						base.DataAccessService.AddParameter("@IsAdministrator", DataDefinitionsBase.IsAdministratorColumn, supportRepresentative.IsAdministrator);

						queryStatement.AppendFormat("[{0}],", "IS_ADMIN");
						parameters.Append("@IsAdministrator,");
					}

					if (supportRepresentative.LoadSpan.IsAvailableForRouting.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{							
						base.DataAccessService.AddParameter("@IsAvailableForRouting", DataDefinitionsBase.IsAvailableForRoutingColumn, supportRepresentative.IsAvailableForRouting);

						queryStatement.AppendFormat("[{0}],", "IS_AVAILABLE");
						parameters.Append("@IsAvailableForRouting,");
					}

					if (supportRepresentative.LoadSpan.IsKnowledgeApprover.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{							
						base.DataAccessService.AddParameter("@IsKnowledgeApprover", DataDefinitionsBase.IsKnowledgeApproverColumn, supportRepresentative.IsKnowledgeApprover);

						queryStatement.AppendFormat("[{0}],", "IS_KB_ADMIN");
						parameters.Append("@IsKnowledgeApprover,");
					}

					if (supportRepresentative.LoadSpan.AllowIncidentDataOverride.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{							
						base.DataAccessService.AddParameter("@AllowIncidentDataOverride", DataDefinitionsBase.AllowIncidentDataOverrideColumn, supportRepresentative.AllowIncidentDataOverride);

						queryStatement.AppendFormat("[{0}],", "ALLOW_INC_DATA_OVERRIDE");
						parameters.Append("@AllowIncidentDataOverride,");
					}

					if (supportRepresentative.LoadSpan.AllowApproverOverride.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{							
						base.DataAccessService.AddParameter("@AllowApproverOverride", DataDefinitionsBase.AllowApproverOverrideColumn, supportRepresentative.AllowApproverOverride);

						queryStatement.AppendFormat("[{0}],", "ALLOW_APPROVER_OVERRIDE");
						parameters.Append("@AllowApproverOverride,");
					}

					if (supportRepresentative.LoadSpan.EnableTab.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{							
						base.DataAccessService.AddParameter("@EnableTab", DataDefinitionsBase.EnableTabColumn, supportRepresentative.EnableTab);

						queryStatement.AppendFormat("[{0}],", "ENABLE_TAB");
						parameters.Append("@EnableTab,");
					}

					// Bound through ViewPageSizeColumn, which is declared as a Short column. This
					// matches the (short)0 default that LoadFromReader uses when it reads the
					// value back.
					if (supportRepresentative.LoadSpan.ViewPageSize.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{							
						base.DataAccessService.AddParameter("@ViewPageSize", DataDefinitionsBase.ViewPageSizeColumn, supportRepresentative.ViewPageSize);

						queryStatement.AppendFormat("[{0}],", "VIEW_PAGE_SIZE");
						parameters.Append("@ViewPageSize,");
					}

					if (supportRepresentative.LoadSpan.Phone.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (supportRepresentative.Phone == null)
						{
							base.DataAccessService.AddParameter("@Phone", DataDefinitionsBase.PhoneColumn, System.DBNull.Value);
						}
						else
						{							
							base.DataAccessService.AddParameter("@Phone", DataDefinitionsBase.PhoneColumn, supportRepresentative.Phone);
						}

						queryStatement.AppendFormat("[{0}],", "PHONE");
						parameters.Append("@Phone,");
					}

					if (supportRepresentative.LoadSpan.IsVendor.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{							
						base.DataAccessService.AddParameter("@IsVendor", DataDefinitionsBase.IsVendorColumn, supportRepresentative.IsVendor);

						queryStatement.AppendFormat("[{0}],", "IS_VENDOR");
						parameters.Append("@IsVendor,");
					}

					if (supportRepresentative.LoadSpan.ShowConfigTab.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{							
						base.DataAccessService.AddParameter("@ShowConfigTab", DataDefinitionsBase.ShowConfigTabColumn, supportRepresentative.ShowConfigTab);

						queryStatement.AppendFormat("[{0}],", "SHOW_CONFIG_TAB");
						parameters.Append("@ShowConfigTab,");
					}

					if (supportRepresentative.LoadSpan.UseSilverlightCharts.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{							
						base.DataAccessService.AddParameter("@UseSilverlightCharts", DataDefinitionsBase.UseSilverlightChartsColumn, supportRepresentative.UseSilverlightCharts);

						queryStatement.AppendFormat("[{0}],", "USE_SILVERLIGHT_CHARTS");
						parameters.Append("@UseSilverlightCharts,");
					}

					if (supportRepresentative.LoadSpan.AllowMobileAccess.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{							
						base.DataAccessService.AddParameter("@AllowMobileAccess", DataDefinitionsBase.AllowMobileAccessColumn, supportRepresentative.AllowMobileAccess);

						queryStatement.AppendFormat("[{0}],", "ALLOW_MOBILE_ACCESS");
						parameters.Append("@AllowMobileAccess,");
					}

					if (supportRepresentative.LoadSpan.EnableMobileStyles.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{							
						base.DataAccessService.AddParameter("@EnableMobileStyles", DataDefinitionsBase.EnableMobileStylesColumn, supportRepresentative.EnableMobileStyles);

						queryStatement.AppendFormat("[{0}],", "ENABLE_MOBILE_STYLES");
						parameters.Append("@EnableMobileStyles,");
					}

					// MobileCustomFieldCountColumn is an Integer with size 4, and LoadFromReader
					// reads it back with an int default of 0.
					if (supportRepresentative.LoadSpan.MobileCustomFieldCount.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{							
						base.DataAccessService.AddParameter("@MobileCustomFieldCount", DataDefinitionsBase.MobileCustomFieldCountColumn, supportRepresentative.MobileCustomFieldCount);

						queryStatement.AppendFormat("[{0}],", "MOBILE_CUSTOM_FIELD_COUNT");
						parameters.Append("@MobileCustomFieldCount,");
					}

					if (supportRepresentative.LoadSpan.ShowReportsTab.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{							
						base.DataAccessService.AddParameter("@ShowReportsTab", DataDefinitionsBase.ShowReportsTabColumn, supportRepresentative.ShowReportsTab);

						queryStatement.AppendFormat("[{0}],", "SHOW_REPORTS_TAB");
						parameters.Append("@ShowReportsTab,");
					}

					// TimeZoneKey and DesktopCreateToolbarSettings are text columns with larger
					// ColumnInfo sizes, 300 and 255, than the 50 used by the other text columns.
					// They follow the same null-to-DBNull rule.
					if (supportRepresentative.LoadSpan.TimeZoneKey.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (supportRepresentative.TimeZoneKey == null)
						{
							base.DataAccessService.AddParameter("@TimeZoneKey", DataDefinitionsBase.TimeZoneKeyColumn, System.DBNull.Value);
						}
						else
						{							
							base.DataAccessService.AddParameter("@TimeZoneKey", DataDefinitionsBase.TimeZoneKeyColumn, supportRepresentative.TimeZoneKey);
						}

						queryStatement.AppendFormat("[{0}],", "TIME_ZONE_KEY");
						parameters.Append("@TimeZoneKey,");
					}

					if (supportRepresentative.LoadSpan.DesktopCreateToolbarSettings.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (supportRepresentative.DesktopCreateToolbarSettings == null)
						{
							base.DataAccessService.AddParameter("@DesktopCreateToolbarSettings", DataDefinitionsBase.DesktopCreateToolbarSettingsColumn, System.DBNull.Value);
						}
						else
						{							
							base.DataAccessService.AddParameter("@DesktopCreateToolbarSettings", DataDefinitionsBase.DesktopCreateToolbarSettingsColumn, supportRepresentative.DesktopCreateToolbarSettings);
						}

						queryStatement.AppendFormat("[{0}],", "DESKTOP_CREATE_TOOLBAR_SETTINGS");
						parameters.Append("@DesktopCreateToolbarSettings,");
					}

					if (supportRepresentative.LoadSpan.ToolbarMode.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{							
						// The enum is cast to int because ToolbarModeColumn is declared as an
						// Integer column. LoadFromReader casts the stored integer back to the enum
						// type.
						base.DataAccessService.AddParameter("@ToolbarMode", DataDefinitionsBase.ToolbarModeColumn, (int)supportRepresentative.ToolbarMode);

						queryStatement.AppendFormat("[{0}],", "TOOLBAR_MODE");
						parameters.Append("@ToolbarMode,");
					}

					if (supportRepresentative.LoadSpan.DesktopCreateToolbarLocation.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{							
						base.DataAccessService.AddParameter("@DesktopCreateToolbarLocation", DataDefinitionsBase.DesktopCreateToolbarLocationColumn, (int)supportRepresentative.DesktopCreateToolbarLocation);

						queryStatement.AppendFormat("[{0}],", "DESKTOP_CREATE_TOOLBAR_LOCATION");
						parameters.Append("@DesktopCreateToolbarLocation,");
					}

					// Related entities are stored by their foreign key. A null reference, or an
					// entity whose IsNew is true, writes NULL; any other entity writes its
					// Identifier. For example, a DefaultDashboard with Identifier 7 writes 7 to
					// ID_DEFAULT_DASHBOARD.
					if (supportRepresentative.LoadSpan.DefaultDashboard.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{						
						if (supportRepresentative.DefaultDashboard == null || supportRepresentative.DefaultDashboard.IsNew)
						{
							base.DataAccessService.AddParameter("@DefaultDashboardIdentifier", DataDefinitionsBase.DefaultDashboardIdentifierColumn, System.DBNull.Value);
						}
						else
						{							
							base.DataAccessService.AddParameter("@DefaultDashboardIdentifier", DataDefinitionsBase.DefaultDashboardIdentifierColumn, supportRepresentative.DefaultDashboard.Identifier);
						}

						queryStatement.AppendFormat("[{0}],", "ID_DEFAULT_DASHBOARD");
						parameters.Append("@DefaultDashboardIdentifier,");
					}

					// FirstRepToNotify and SecondRepToNotify refer to other REPS rows through
					// ID_MGR1 and ID_MGR2, and use the same null-or-IsNew rule as the other
					// related entities.
					if (supportRepresentative.LoadSpan.FirstRepToNotify.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{						
						if (supportRepresentative.FirstRepToNotify == null || supportRepresentative.FirstRepToNotify.IsNew)
						{
							base.DataAccessService.AddParameter("@FirstRepToNotifyIdentifier", DataDefinitionsBase.FirstRepToNotifyIdentifierColumn, System.DBNull.Value);
						}
						else
						{							
							base.DataAccessService.AddParameter("@FirstRepToNotifyIdentifier", DataDefinitionsBase.FirstRepToNotifyIdentifierColumn, supportRepresentative.FirstRepToNotify.Identifier);
						}

						queryStatement.AppendFormat("[{0}],", "ID_MGR1");
						parameters.Append("@FirstRepToNotifyIdentifier,");
					}

					if (supportRepresentative.LoadSpan.SecondRepToNotify.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{						
						if (supportRepresentative.SecondRepToNotify == null || supportRepresentative.SecondRepToNotify.IsNew)
						{
							base.DataAccessService.AddParameter("@SecondRepToNotifyIdentifier", DataDefinitionsBase.SecondRepToNotifyIdentifierColumn, System.DBNull.Value);
						}
						else
						{							
							base.DataAccessService.AddParameter("@SecondRepToNotifyIdentifier", DataDefinitionsBase.SecondRepToNotifyIdentifierColumn, supportRepresentative.SecondRepToNotify.Identifier);
						}

						queryStatement.AppendFormat("[{0}],", "ID_MGR2");
						parameters.Append("@SecondRepToNotifyIdentifier,");
					}

					if (supportRepresentative.LoadSpan.Location.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{						
						if (supportRepresentative.Location == null || supportRepresentative.Location.IsNew)
						{
							base.DataAccessService.AddParameter("@LocationIdentifier", DataDefinitionsBase.LocationIdentifierColumn, System.DBNull.Value);
						}
						else
						{							
							base.DataAccessService.AddParameter("@LocationIdentifier", DataDefinitionsBase.LocationIdentifierColumn, supportRepresentative.Location.Identifier);
						}

						queryStatement.AppendFormat("[{0}],", "ID_LOCATION");
						parameters.Append("@LocationIdentifier,");
					}

					if (supportRepresentative.LoadSpan.DefaultGroup.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{						
						if (supportRepresentative.DefaultGroup == null || supportRepresentative.DefaultGroup.IsNew)
						{
							base.DataAccessService.AddParameter("@DefaultGroupIdentifier", DataDefinitionsBase.DefaultGroupIdentifierColumn, System.DBNull.Value);
						}
						else
						{							
							base.DataAccessService.AddParameter("@DefaultGroupIdentifier", DataDefinitionsBase.DefaultGroupIdentifierColumn, supportRepresentative.DefaultGroup.Identifier);
						}

						queryStatement.AppendFormat("[{0}],", "ID_DEFAULT_GROUP");
						parameters.Append("@DefaultGroupIdentifier,");
					}

					if (supportRepresentative.LoadSpan.AssociatedConfigurationItem.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{						
						if (supportRepresentative.AssociatedConfigurationItem == null || supportRepresentative.AssociatedConfigurationItem.IsNew)
						{
							base.DataAccessService.AddParameter("@AssociatedConfigurationItemIdentifier", DataDefinitionsBase.AssociatedConfigurationItemIdentifierColumn, System.DBNull.Value);
						}
						else
						{							
							base.DataAccessService.AddParameter("@AssociatedConfigurationItemIdentifier", DataDefinitionsBase.AssociatedConfigurationItemIdentifierColumn, supportRepresentative.AssociatedConfigurationItem.Identifier);
						}

						queryStatement.AppendFormat("[{0}],", "ID_CONFIGURATION_ITEM");
						parameters.Append("@AssociatedConfigurationItemIdentifier,");
					}

					if (supportRepresentative.LoadSpan.AvatarImage.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{						
						if (supportRepresentative.AvatarImage == null || supportRepresentative.AvatarImage.IsNew)
						{
							base.DataAccessService.AddParameter("@AvatarImageIdentifier", DataDefinitionsBase.AvatarImageIdentifierColumn, System.DBNull.Value);
						}
						else
						{							
							base.DataAccessService.AddParameter("@AvatarImageIdentifier", DataDefinitionsBase.AvatarImageIdentifierColumn, supportRepresentative.AvatarImage.Identifier);
						}

						queryStatement.AppendFormat("[{0}],", "ID_USER_AVATAR_IMAGE");
						parameters.Append("@AvatarImageIdentifier,");
					}

					// Remove the trailing comma from the columns and parameters strings

					queryStatement.Remove(queryStatement.Length - 1, 1);
						
					// The values list gets the same one-character trim before its closing
					// parenthesis. Traced with only FirstName and Login dirty, the columns become
					// INSERT INTO REPS ([FNAME],[LOGIN] and the values become VALUES
					// (@FirstName,@Login). Joined, they read INSERT INTO REPS ([FNAME],[LOGIN])
					// VALUES (@FirstName,@Login).
					parameters.Remove(parameters.Length - 1, 1);
					parameters.Append(")");

					// The column list is closed only after its trailing comma is removed. The
					// VALUES clause is then appended directly after it.
					queryStatement.Append(")");
					queryStatement.Append(parameters.ToString());
				}
				else
				{
					queryStatement.Append(" DEFAULT VALUES");
				}
				
				// Retreive the identity of the inserted row				

				base.DataAccessService.AddParameter("@identifier", ParameterDirection.Output, Fenvolia.Data.Access.ParameterType.Integer, 4);
				// The identity read is appended to the same command text, so it runs in the same
				// batch and scope as the INSERT. SCOPE_IDENTITY() then returns the ID generated by
				// this INSERT and not one produced elsewhere on the connection. The output
				// parameter bound just above is a 4-byte integer.
				queryStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

				// Insert the row into the table

				base.DataAccessService.Execute(CommandType.Text, queryStatement.ToString());

				// The output value is read inside the try block, before the finally block clears
				// the shared parameter list.
				base.DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException e)
			{
				// Only SQL Server error 1205, which the server raises for the transaction it picks
				// as the deadlock victim, is retried, and only while reTryOnSqlException is true.
				// Every other SqlException, and a deadlock on the second attempt, is rethrown.
				if (reTryOnSqlException && e.Number == 1205)
				{
					// A deadlock situation has occurred.  By default, SQL will choose the 
					// transaction that caused the deadlock as the victim.  Reattempt the
					// insert statement 1 more time.

					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(e)), Fenvolia.LoggingManagement.LogEntryLevel.Error);

					// Cleared first because the recursive call binds every parameter again from
					// the entity. The retry therefore starts from an empty list, and none of the
					// values from the failed attempt remain.
					base.DataAccessService.ClearParameters();										
					Insert(supportRepresentative, false);
					// This return is needed. The retry has already called SetIdentifier with the
					// new ID. Falling through would call SetIdentifier again with this frame's
					// identifier, which is still 0 because Execute failed here.
					return;
				}
				else
				{
					// A bare throw keeps the original stack trace and error number of the
					// SqlException for the caller.
					throw;
				}
			}
			finally
			{
				// Runs after success, failure and a completed retry alike, so no parameter from
				// this insert stays on the shared DataAccessService for the next operation.
				base.DataAccessService.ClearParameters();
			}
			
			// Only reached when the try block finished normally. It hands the database-generated
			// ID to the entity, so later Update, Load and GetDuplicateEntity calls can target the
			// row through @identifier.
			supportRepresentative.SetIdentifier(identifier);
		}
		
		#endregion

		#region Update Methods
		
		/// <summary>
		///  This method updates the <see cref="Fenvolia.cSupport.Entities.SupportRepresentative"/> in the underlying REPS table.
		/// </summary>
		internal virtual void Update(Fenvolia.cSupport.Entities.SupportRepresentative supportRepresentative)
		{
			// Same one-retry arrangement as Insert: the private overload receives true here and
			// passes false on its own retry.
			Update(supportRepresentative, true);
		}


		/// <summary>
		///  This method updates the <see cref="Fenvolia.cSupport.Entities.SupportRepresentative"/> in the underlying REPS table.
		/// </summary>
		private void Update(Fenvolia.cSupport.Entities.SupportRepresentative supportRepresentative, bool reTryOnSqlException)
		{
			// Uses the two-argument ValidateEntity, the form the Load methods also use. Insert and
			// GetDuplicateEntity pass an extra false.
			this.ValidateEntity(supportRepresentative, "supportRepresentative");
			this.ValidateLoadSpan(supportRepresentative.LoadSpan, "supportRepresentative.LoadSpan");

			// IsBaseDirty, not the IsDirty flag that Insert checks, decides whether an UPDATE is
			// sent. When it is false, the method returns before any parameter is bound or any text
			// is built, so an unchanged entity costs no round trip.
			bool isDirty = supportRepresentative.LoadSpan.IsBaseDirty;

			if (!isDirty)
			{
				return;
			}

			StringBuilder queryStatement;
			queryStatement = new StringBuilder("UPDATE REPS SET ");

			// Statement building is inside the try block, so any parameter already bound is still
			// cleared by finally if a later step throws.
			try
			{			
				// The SET list is built like Insert's column list. Each Dirty property appends
				// [COLUMN] = @Name with a trailing comma and binds @Name. Properties that are not
				// Dirty never appear in the statement, so their stored values stay as they are.
				if (supportRepresentative.LoadSpan.Guid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// As in Insert, Guid.Empty is written as NULL rather than as a Guid value.
					if (supportRepresentative.Guid == Guid.Empty)
					{						
						base.DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, System.DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, supportRepresentative.Guid);
					}

					queryStatement.AppendFormat("[{0}]{1}", "GUID", " = @Guid,");
				}

				if (supportRepresentative.LoadSpan.FirstName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
					base.DataAccessService.AddParameter("@FirstName", DataDefinitionsBase.FirstNameColumn, supportRepresentative.FirstName);

					queryStatement.AppendFormat("[{0}]{1}", "FNAME", " = @FirstName,");
				}

				if (supportRepresentative.LoadSpan.LastName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
					base.DataAccessService.AddParameter("@LastName", DataDefinitionsBase.LastNameColumn, supportRepresentative.LastName);

					queryStatement.AppendFormat("[{0}]{1}", "LNAME", " = @LastName,");
				}

				if (supportRepresentative.LoadSpan.EmailAddress.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
					base.DataAccessService.AddParameter("@EmailAddress", DataDefinitionsBase.EmailAddressColumn, supportRepresentative.EmailAddress);

					queryStatement.AppendFormat("[{0}]{1}", "EMAIL", " = @EmailAddress,");
				}

				if (supportRepresentative.LoadSpan.Login.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
					base.DataAccessService.AddParameter("@Login", DataDefinitionsBase.LoginColumn, supportRepresentative.Login);

					queryStatement.AppendFormat("[{0}]{1}", "LOGIN", " = @Login,");
				}

				if (supportRepresentative.LoadSpan.Password.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
					base.DataAccessService.AddParameter("@Password", DataDefinitionsBase.PasswordColumn, supportRepresentative.Password);

					queryStatement.AppendFormat("[{0}]{1}", "PASSWORD", " = @Password,");
				}

				if (supportRepresentative.LoadSpan.PagerAddress.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
					base.DataAccessService.AddParameter("@PagerAddress", DataDefinitionsBase.PagerAddressColumn, supportRepresentative.PagerAddress);

					queryStatement.AppendFormat("[{0}]{1}", "PAGER", " = @PagerAddress,");
				}

				if (supportRepresentative.LoadSpan.HomeView.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
					base.DataAccessService.AddParameter("@HomeView", DataDefinitionsBase.HomeViewColumn, supportRepresentative.HomeView);

					queryStatement.AppendFormat("[{0}]{1}", "HOME_VIEW", " = @HomeView,");
				}

				if (supportRepresentative.LoadSpan.PendingDeletion.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
						base.DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, supportRepresentative.PendingDeletion);

					queryStatement.AppendFormat("[{0}]{1}", "PENDING_DELETION", " = @PendingDeletion,");
				}

				if (supportRepresentative.LoadSpan.ShowConfigurationWizard.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
						base.DataAccessService.AddParameter("@ShowConfigurationWizard", DataDefinitionsBase.ShowConfigurationWizardColumn, supportRepresentative.ShowConfigurationWizard);

					queryStatement.AppendFormat("[{0}]{1}", "SHOW_CONFIGURATION_WIZARD", " = @ShowConfigurationWizard,");
				}

				if (supportRepresentative.LoadSpan.IsAdministrator.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
						base.DataAccessService.AddParameter("@IsAdministrator", DataDefinitionsBase.IsAdministratorColumn, supportRepresentative.IsAdministrator);

					queryStatement.AppendFormat("[{0}]{1}", "IS_ADMIN", " = @IsAdministrator,");
				}

				if (supportRepresentative.LoadSpan.IsAvailableForRouting.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
						base.DataAccessService.AddParameter("@IsAvailableForRouting", DataDefinitionsBase.IsAvailableForRoutingColumn, supportRepresentative.IsAvailableForRouting);

					queryStatement.AppendFormat("[{0}]{1}", "IS_AVAILABLE", " = @IsAvailableForRouting,");
				}

				if (supportRepresentative.LoadSpan.IsKnowledgeApprover.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
						base.DataAccessService.AddParameter("@IsKnowledgeApprover", DataDefinitionsBase.IsKnowledgeApproverColumn, supportRepresentative.IsKnowledgeApprover);

					queryStatement.AppendFormat("[{0}]{1}", "IS_KB_ADMIN", " = @IsKnowledgeApprover,");
				}

				if (supportRepresentative.LoadSpan.AllowIncidentDataOverride.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
						base.DataAccessService.AddParameter("@AllowIncidentDataOverride", DataDefinitionsBase.AllowIncidentDataOverrideColumn, supportRepresentative.AllowIncidentDataOverride);

					queryStatement.AppendFormat("[{0}]{1}", "ALLOW_INC_DATA_OVERRIDE", " = @AllowIncidentDataOverride,");
				}

				if (supportRepresentative.LoadSpan.AllowApproverOverride.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
						base.DataAccessService.AddParameter("@AllowApproverOverride", DataDefinitionsBase.AllowApproverOverrideColumn, supportRepresentative.AllowApproverOverride);

					queryStatement.AppendFormat("[{0}]{1}", "ALLOW_APPROVER_OVERRIDE", " = @AllowApproverOverride,");
				}

				if (supportRepresentative.LoadSpan.EnableTab.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
						base.DataAccessService.AddParameter("@EnableTab", DataDefinitionsBase.EnableTabColumn, supportRepresentative.EnableTab);

					queryStatement.AppendFormat("[{0}]{1}", "ENABLE_TAB", " = @EnableTab,");
				}

				if (supportRepresentative.LoadSpan.ViewPageSize.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
						base.DataAccessService.AddParameter("@ViewPageSize", DataDefinitionsBase.ViewPageSizeColumn, supportRepresentative.ViewPageSize);

					queryStatement.AppendFormat("[{0}]{1}", "VIEW_PAGE_SIZE", " = @ViewPageSize,");
				}

				if (supportRepresentative.LoadSpan.Phone.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
					base.DataAccessService.AddParameter("@Phone", DataDefinitionsBase.PhoneColumn, supportRepresentative.Phone);

					queryStatement.AppendFormat("[{0}]{1}", "PHONE", " = @Phone,");
				}

				if (supportRepresentative.LoadSpan.IsVendor.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
						base.DataAccessService.AddParameter("@IsVendor", DataDefinitionsBase.IsVendorColumn, supportRepresentative.IsVendor);

					queryStatement.AppendFormat("[{0}]{1}", "IS_VENDOR", " = @IsVendor,");
				}

				if (supportRepresentative.LoadSpan.ShowConfigTab.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
						base.DataAccessService.AddParameter("@ShowConfigTab", DataDefinitionsBase.ShowConfigTabColumn, supportRepresentative.ShowConfigTab);

					queryStatement.AppendFormat("[{0}]{1}", "SHOW_CONFIG_TAB", " = @ShowConfigTab,");
				}

				if (supportRepresentative.LoadSpan.UseSilverlightCharts.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
						base.DataAccessService.AddParameter("@UseSilverlightCharts", DataDefinitionsBase.UseSilverlightChartsColumn, supportRepresentative.UseSilverlightCharts);

					queryStatement.AppendFormat("[{0}]{1}", "USE_SILVERLIGHT_CHARTS", " = @UseSilverlightCharts,");
				}

				if (supportRepresentative.LoadSpan.AllowMobileAccess.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
						base.DataAccessService.AddParameter("@AllowMobileAccess", DataDefinitionsBase.AllowMobileAccessColumn, supportRepresentative.AllowMobileAccess);

					queryStatement.AppendFormat("[{0}]{1}", "ALLOW_MOBILE_ACCESS", " = @AllowMobileAccess,");
				}

				if (supportRepresentative.LoadSpan.EnableMobileStyles.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
						base.DataAccessService.AddParameter("@EnableMobileStyles", DataDefinitionsBase.EnableMobileStylesColumn, supportRepresentative.EnableMobileStyles);

					queryStatement.AppendFormat("[{0}]{1}", "ENABLE_MOBILE_STYLES", " = @EnableMobileStyles,");
				}

				if (supportRepresentative.LoadSpan.MobileCustomFieldCount.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
						base.DataAccessService.AddParameter("@MobileCustomFieldCount", DataDefinitionsBase.MobileCustomFieldCountColumn, supportRepresentative.MobileCustomFieldCount);

					queryStatement.AppendFormat("[{0}]{1}", "MOBILE_CUSTOM_FIELD_COUNT", " = @MobileCustomFieldCount,");
				}

				if (supportRepresentative.LoadSpan.ShowReportsTab.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
						base.DataAccessService.AddParameter("@ShowReportsTab", DataDefinitionsBase.ShowReportsTabColumn, supportRepresentative.ShowReportsTab);

					queryStatement.AppendFormat("[{0}]{1}", "SHOW_REPORTS_TAB", " = @ShowReportsTab,");
				}

				if (supportRepresentative.LoadSpan.TimeZoneKey.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
					base.DataAccessService.AddParameter("@TimeZoneKey", DataDefinitionsBase.TimeZoneKeyColumn, supportRepresentative.TimeZoneKey);

					queryStatement.AppendFormat("[{0}]{1}", "TIME_ZONE_KEY", " = @TimeZoneKey,");
				}

				if (supportRepresentative.LoadSpan.DesktopCreateToolbarSettings.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
					base.DataAccessService.AddParameter("@DesktopCreateToolbarSettings", DataDefinitionsBase.DesktopCreateToolbarSettingsColumn, supportRepresentative.DesktopCreateToolbarSettings);

					queryStatement.AppendFormat("[{0}]{1}", "DESKTOP_CREATE_TOOLBAR_SETTINGS", " = @DesktopCreateToolbarSettings,");
				}

				if (supportRepresentative.LoadSpan.ToolbarMode.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
						// The enum is written as its int value, matching the Integer type of
						// ToolbarModeColumn and the cast LoadFromReader applies when reading.
						base.DataAccessService.AddParameter("@ToolbarMode", DataDefinitionsBase.ToolbarModeColumn, (int)supportRepresentative.ToolbarMode);

					queryStatement.AppendFormat("[{0}]{1}", "TOOLBAR_MODE", " = @ToolbarMode,");
				}

				if (supportRepresentative.LoadSpan.DesktopCreateToolbarLocation.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
						base.DataAccessService.AddParameter("@DesktopCreateToolbarLocation", DataDefinitionsBase.DesktopCreateToolbarLocationColumn, (int)supportRepresentative.DesktopCreateToolbarLocation);

					queryStatement.AppendFormat("[{0}]{1}", "DESKTOP_CREATE_TOOLBAR_LOCATION", " = @DesktopCreateToolbarLocation,");
				}

				// Related entities write NULL when IsNew is true and their Identifier otherwise.
				// For example, a DefaultDashboard with Identifier 12 sets ID_DEFAULT_DASHBOARD =
				// 12.
				if (supportRepresentative.LoadSpan.DefaultDashboard.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
					if (supportRepresentative.DefaultDashboard.IsNew)
					{
						base.DataAccessService.AddParameter("@DefaultDashboardIdentifier", DataDefinitionsBase.DefaultDashboardIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter("@DefaultDashboardIdentifier", DataDefinitionsBase.DefaultDashboardIdentifierColumn, supportRepresentative.DefaultDashboard.Identifier);
					}

					queryStatement.AppendFormat("[{0}]{1}", "ID_DEFAULT_DASHBOARD", " = @DefaultDashboardIdentifier,");
				}

				if (supportRepresentative.LoadSpan.FirstRepToNotify.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
					if (supportRepresentative.FirstRepToNotify.IsNew)
					{
						base.DataAccessService.AddParameter("@FirstRepToNotifyIdentifier", DataDefinitionsBase.FirstRepToNotifyIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter("@FirstRepToNotifyIdentifier", DataDefinitionsBase.FirstRepToNotifyIdentifierColumn, supportRepresentative.FirstRepToNotify.Identifier);
					}

					queryStatement.AppendFormat("[{0}]{1}", "ID_MGR1", " = @FirstRepToNotifyIdentifier,");
				}

				if (supportRepresentative.LoadSpan.SecondRepToNotify.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
					if (supportRepresentative.SecondRepToNotify.IsNew)
					{
						base.DataAccessService.AddParameter("@SecondRepToNotifyIdentifier", DataDefinitionsBase.SecondRepToNotifyIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter("@SecondRepToNotifyIdentifier", DataDefinitionsBase.SecondRepToNotifyIdentifierColumn, supportRepresentative.SecondRepToNotify.Identifier);
					}

					queryStatement.AppendFormat("[{0}]{1}", "ID_MGR2", " = @SecondRepToNotifyIdentifier,");
				}

				if (supportRepresentative.LoadSpan.Location.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
					if (supportRepresentative.Location.IsNew)
					{
						base.DataAccessService.AddParameter("@LocationIdentifier", DataDefinitionsBase.LocationIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter("@LocationIdentifier", DataDefinitionsBase.LocationIdentifierColumn, supportRepresentative.Location.Identifier);
					}

					queryStatement.AppendFormat("[{0}]{1}", "ID_LOCATION", " = @LocationIdentifier,");
				}

				if (supportRepresentative.LoadSpan.DefaultGroup.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
					if (supportRepresentative.DefaultGroup.IsNew)
					{
						base.DataAccessService.AddParameter("@DefaultGroupIdentifier", DataDefinitionsBase.DefaultGroupIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter("@DefaultGroupIdentifier", DataDefinitionsBase.DefaultGroupIdentifierColumn, supportRepresentative.DefaultGroup.Identifier);
					}

					queryStatement.AppendFormat("[{0}]{1}", "ID_DEFAULT_GROUP", " = @DefaultGroupIdentifier,");
				}

				if (supportRepresentative.LoadSpan.AssociatedConfigurationItem.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
					if (supportRepresentative.AssociatedConfigurationItem.IsNew)
					{
						base.DataAccessService.AddParameter("@AssociatedConfigurationItemIdentifier", DataDefinitionsBase.AssociatedConfigurationItemIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter("@AssociatedConfigurationItemIdentifier", DataDefinitionsBase.AssociatedConfigurationItemIdentifierColumn, supportRepresentative.AssociatedConfigurationItem.Identifier);
					}

					queryStatement.AppendFormat("[{0}]{1}", "ID_CONFIGURATION_ITEM", " = @AssociatedConfigurationItemIdentifier,");
				}

				if (supportRepresentative.LoadSpan.AvatarImage.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{					
					if (supportRepresentative.AvatarImage.IsNew)
					{
						base.DataAccessService.AddParameter("@AvatarImageIdentifier", DataDefinitionsBase.AvatarImageIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter("@AvatarImageIdentifier", DataDefinitionsBase.AvatarImageIdentifierColumn, supportRepresentative.AvatarImage.Identifier);
					}

					queryStatement.AppendFormat("[{0}]{1}", "ID_USER_AVATAR_IMAGE", " = @AvatarImageIdentifier,");
				}


				// Remove the trailing comma from the columns string
				queryStatement.Remove(queryStatement.Length - 1, 1);

				// The row is chosen by ID through @identifier, which is bound after all the SET
				// values. Traced with only LastName and IsVendor dirty: UPDATE REPS SET [LNAME] =
				// @LastName,[IS_VENDOR] = @IsVendor WHERE ID = @identifier.
				queryStatement.Append(" WHERE ID = @identifier");

				// Add the parameters to the data access service

				base.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, supportRepresentative.Identifier);

				// Perform the Update
				base.DataAccessService.Execute(CommandType.Text, queryStatement.ToString());
			}
			catch (SqlException e)
			{
				// Same 1205-only rule as Insert. No return is needed after the retry here, because
				// nothing follows the try statement except the finally block.
				if (reTryOnSqlException && e.Number == 1205)
				{
					// A deadlock situation has occurred.  By default, SQL will choose the 
					// transaction that caused the deadlock as the victim.  Reattempt the
					// update statement 1 more time.  
					
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(e)), Fenvolia.LoggingManagement.LogEntryLevel.Error);
					
					// Cleared so the recursive call can bind every SET value and @identifier again
					// from the entity.
					base.DataAccessService.ClearParameters();
					Update(supportRepresentative, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Leaves the shared parameter list empty whether the update succeeded, was retried
				// or threw.
				base.DataAccessService.ClearParameters();
			}
		}


		#endregion

		#region Load Methods

		/// <summary>
		///  This method is called using an existing <see cref="Fenvolia.cSupport.Entities.Generated.SupportRepresentativeBase"/>
		///  to load all properties in the supplied <see cref="Fenvolia.cSupport.Entities.SupportRepresentative"/> with data from the underlying 
		///  REPS table.
		/// </summary>
		protected Fenvolia.cSupport.Entities.SupportRepresentative Load(Fenvolia.cSupport.Entities.Generated.SupportRepresentativeBase supportRepresentative)
		{
			// Validation runs before @identifier is bound, so a rejected entity never leaves a
			// parameter behind on the shared service.
			this.ValidateEntity(supportRepresentative, "supportRepresentative");

			// An EntityQuery carrying only a custom where condition limits the SELECT to the
			// entity's row. The condition text, REPS.ID = @identifier, is built from the
			// DataDefinitionsBase constants, and GetSelectStatement adds the query's where clause
			// after FROM.
			EntityQuery entityQuery = new EntityQuery();

			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				// The parameter must be on the shared DataAccessService before GetReader executes
				// the SELECT. It stays bound through a deadlock retry, because the three-argument
				// Load never clears parameters. This method's finally block removes it once
				// loading ends.
				base.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, supportRepresentative.Identifier);

				// Propagates EntryNotFoundException from the three-argument Load when no row
				// matches the identifier.
				return Load(supportRepresentative, entityQuery);
			}
			finally
			{
				base.DataAccessService.ClearParameters();
			}
		}


		/// <summary>
		///  This function loads the <see cref="Fenvolia.cSupport.Entities.Generated.SupportRepresentativeBase"/> with the associated data
		///  in the underlying REPS table.  The <see cref="Fenvolia.cSupport.Entities.Generated.SupportRepresentativeBase"/> is loaded using the supplied entityQuery.
		/// </summary>
		protected Fenvolia.cSupport.Entities.SupportRepresentative Load(Fenvolia.cSupport.Entities.Generated.SupportRepresentativeBase supportRepresentative, EntityQuery entityQuery)
		{
			// Enables the single deadlock retry. The private overload passes false when it calls
			// itself.
			return Load(supportRepresentative, entityQuery, true);
		}

		/// <summary>
		///  This function loads the <see cref="Fenvolia.cSupport.Entities.Generated.SupportRepresentativeBase"/> with the associated data
		///  in the underlying REPS table.  The <see cref="Fenvolia.cSupport.Entities.Generated.SupportRepresentativeBase"/> is loaded using the supplied entityQuery.
		/// </summary>
		private Fenvolia.cSupport.Entities.SupportRepresentative Load(Fenvolia.cSupport.Entities.Generated.SupportRepresentativeBase supportRepresentative, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateEntity(supportRepresentative, "supportRepresentative");

			IDataReader reader = null;

			try
			{				
				// GetReader receives the entity's own load span, so the selected columns are
				// exactly the ones LoadFromReader will read for this entity. It runs with the
				// fixed timeout of 30.
				reader = GetReader(supportRepresentative.LoadSpan, entityQuery);

				// Only the first row is read, and any further rows the query returns are ignored.
				// A null reader is handled the same way as an empty result.
				if (reader != null && reader.Read())
				{
					// The cast requires the argument to be a SupportRepresentative at run time.
					// LoadFromReader writes into that same object and returns it, so Get and Fill
					// see the loaded values on the instance they passed in.
					return LoadFromReader((Fenvolia.cSupport.Entities.SupportRepresentative)supportRepresentative, reader);
				}
				else
				{
					// On this path a missing row is an error. The exception records the searched
					// identifier under the key Identifier in AdditionalInformation.
					EntryNotFoundException exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");

					exception.AdditionalInformation.Add("Identifier", supportRepresentative.Identifier.ToString());

					throw exception;
				}
			}
			catch (SqlException e)
			{
				if (reTryOnSqlException && e.Number == 1205)
				{
					// A deadlock situation has occurred.  By default, SQL will choose the 
					// transaction that caused the deadlock as the victim.  Reattempt the
					// select statement 1 more time.

					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(e)), Fenvolia.LoggingManagement.LogEntryLevel.Error);

					// The reader from the failed attempt is closed before the retry opens a new
					// one. The finally block of this frame closes it again after the retry
					// returns.
					if (reader != null)
					{
						reader.Close();						
					}

					// Parameters are not cleared here, so any the caller bound, such as
					// @identifier from the single-entity Load, are reused by the retried SELECT.
					return Load(supportRepresentative, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Closing here covers the success path, the EntryNotFoundException path and
				// rethrown errors alike. The returned entity no longer needs the reader once
				// LoadFromReader has copied the values.
				if (reader != null)
				{
					reader.Close();					
				}
			}
		}
		

		#region using LoadSpan object

		/// <summary>
		///  This function loads the <see cref="Fenvolia.cSupport.Entities.SupportRepresentative"/> with the associated data
		///  in the underlying REPS table.  The <see cref="Fenvolia.cSupport.Entities.SupportRepresentative"/> is loaded using the supplied entityQuery.
		/// </summary>
		/// <remarks>
		///  Pass a value of null or Nothing for <paramref name="loadSpan"/> to indicate
		///  that no related entities should be loaded.
		/// </remarks>
		protected Fenvolia.cSupport.Entities.SupportRepresentative Load(Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		///  This function loads the <see cref="Fenvolia.cSupport.Entities.SupportRepresentative"/> with the associated data
		///  in the underlying REPS table.  The <see cref="Fenvolia.cSupport.Entities.SupportRepresentative"/> is loaded using the supplied entityQuery.
		/// </summary>
		/// <remarks>
		///  Pass a value of null or Nothing for <paramref name="loadSpan"/> to indicate
		///  that no related entities should be loaded.
		/// </remarks>
		private Fenvolia.cSupport.Entities.SupportRepresentative Load(Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			// Unlike the entity-based overload, this one starts without an entity. The load span
			// is checked first, and an entity is created only after a row is found.
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);

				// Returns null when the query matches nothing, rather than throwing. Only the
				// first matching row becomes an entity.
				if (reader != null && reader.Read())
				{
					// The identifier comes from the ID column, which GetColumnsToSelect always
					// puts first in the select list, with 0 as the default passed to the helper.
					// The new entity is then filled from the same row.
					return LoadFromReader(new Fenvolia.cSupport.Entities.SupportRepresentative(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}

				return null;
			}
			catch (SqlException e)
			{
				if (reTryOnSqlException && e.Number == 1205)
				{
					// A deadlock situation has occurred.  By default, SQL will choose the 
					// transaction that caused the deadlock as the victim.  Reattempt the
					// select statement 1 more time.

					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(e)), Fenvolia.LoggingManagement.LogEntryLevel.Error);

					if (reader != null)
					{
						reader.Close();						
					}

					// The retry reuses the same load span and query with retrying turned off.
					// Parameters bound by the caller stay in place for the second SELECT.
					return Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();					
				}
			}
		}
		

		/// <summary>
		///  This method returns a SupportRepresentativeCollection instance configured with Total objects for
		///  each of the matching records in the REPS table.
		/// </summary>
		/// <remarks>
		///  Pass a value of null or Nothing for <paramref name="loadSpan"/> to indicate
		///  that no related entities should be loaded.
		/// </remarks>
		protected virtual Fenvolia.cSupport.Entities.Collections.SupportRepresentativeCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// The timeout is entityQuery.SqlTimeout when a query is given. Without a query it
			// falls back to 30, the same value GetReader(loadSpan, entityQuery) and
			// GetCollectionCount use.
			if (entityQuery != null)
			{
				return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			return this.LoadCollection(loadSpan, entityQuery, 30);
		}

		/// <summary>
		///  This method returns a SupportRepresentativeCollection instance configured with Total objects for
		///  each of the matching records in the REPS table.
		/// </summary>
		/// <remarks>
		///  Pass a value of null or Nothing for <paramref name="loadSpan"/> to indicate
		///  that no related entities should be loaded.
		/// </remarks>
		protected virtual Fenvolia.cSupport.Entities.Collections.SupportRepresentativeCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			// Enables the single deadlock retry for collection loads.
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		///  This method returns a SupportRepresentativeCollection instance configured with Total objects for
		///  each of the matching records in the REPS table.
		/// </summary>
		/// <remarks>
		///  Pass a value of null or Nothing for <paramref name="loadSpan"/> to indicate
		///  that no related entities should be loaded.
		/// </remarks>
		private Fenvolia.cSupport.Entities.Collections.SupportRepresentativeCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{		
			// The load span is checked before the collection is created or any SQL is built.
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			// Created before the query runs, so the method returns an empty collection, not null,
			// when no rows match.
			Fenvolia.cSupport.Entities.Collections.SupportRepresentativeCollection supportRepresentatives = new Fenvolia.cSupport.Entities.Collections.SupportRepresentativeCollection();

			try
			{				
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

				// The first Read happens here, so the do-while loop below starts on a row without
				// testing again. IsLoading is only touched when at least one row exists.
				if (reader != null && reader.Read())
				{
					// IsLoading stays true while rows are added and is reset after the last one.
					// What the collection does differently while loading is decided in the
					// collection's own code.
					supportRepresentatives.IsLoading = true;
				
					Fenvolia.cSupport.Entities.SupportRepresentative supportRepresentative = null;

					do 
					{
						// A new entity is built for each row from that row's ID and the shared
						// load span, so every element selects and loads the same columns.
						// LoadFromReader reads the current row without advancing; the while
						// condition does the advancing.
						supportRepresentative = new Fenvolia.cSupport.Entities.SupportRepresentative(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						supportRepresentatives.Add(this.LoadFromReader(supportRepresentative, reader));
					} while (reader.Read());

					supportRepresentatives.IsLoading = false;
				}

				return supportRepresentatives;
			}
			catch (SqlException e)
			{
				if (reTryOnSqlException && e.Number == 1205)
				{
					// A deadlock situation has occurred.  By default, SQL will choose the 
					// transaction that caused the deadlock as the victim.  Reattempt the
					// select statement 1 more time.

					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(e)), Fenvolia.LoggingManagement.LogEntryLevel.Error);

					if (reader != null)
					{
						reader.Close();						
					}

					// A retry builds its result from scratch. The collection from the failed
					// attempt, with any rows already added, is discarded, and the collection from
					// the recursive call is returned instead.
					return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();					
				}
			}
		}
		
		#endregion

		#region GetCollectionCount Methods
		/// <summary>
		/// Counts REPS rows that match an optional EntityQuery. When includePendingDeletion is
		/// false, only rows with PENDING_DELETION other than 1 are counted. The timeout is the
		/// query's SqlTimeout, or 30 when there is no query.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion)
		{
			if (entityQuery != null)
			{
				return this.GetCollectionCount(entityQuery, includePendingDeletion, entityQuery.SqlTimeout);
			}
			return this.GetCollectionCount(entityQuery, includePendingDeletion, 30);
		}

		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout)
		{
			// Enables the single deadlock retry for counts.
			return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, true);
		}

		private int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder queryStatement;
            queryStatement = new StringBuilder();
            // Starts as SELECT COUNT(REPS.ID) FROM REPS. COUNT over the ID column counts the rows
            // of the joined result that have a non-NULL ID.
            queryStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (!includePendingDeletion)
			{
				// With a query, the pending-deletion filter is appended to
				// entityQuery.CustomWhereCondition, the same object that is later resolved into
				// the where clause. The caller's query therefore still carries the filter
				// afterwards. An empty condition becomes " REPS.PENDING_DELETION != 1 ", and a
				// condition X becomes "X AND REPS.PENDING_DELETION != 1 ".
				if (entityQuery != null)
				{
                    entityQuery.CustomWhereCondition += string.Format("{0}{1}.{2} != 1 ", string.IsNullOrEmpty(entityQuery.CustomWhereCondition) ? " " : " AND ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
				}
				else 
				{
                    // Without a query there is no where clause to extend, so the filter is written
                    // as one directly: SELECT COUNT(REPS.ID) FROM REPS WHERE REPS.PENDING_DELETION
                    // != 1 .
                    queryStatement.AppendFormat(" WHERE {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
				}
			}			

			if (entityQuery != null)
			{
				// Joins are appended before the where clause, so conditions on related paths can
				// use the joined aliases. The same two DataDefinitionsBase callbacks that
				// GetSelectStatement passes are used, so counts and loads resolve property names
				// the same way.
				queryStatement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				queryStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{	
					// The scalar is unboxed straight to int, which matches the int type SQL Server
					// gives COUNT. The command runs with the timeout chosen by the caller.
					return (int)DataAccessService.ExecuteScalar(CommandType.Text, queryStatement.ToString(), commandTimeout);
			}
			catch (SqlException e)
			{
				if (reTryOnSqlException && e.Number == 1205)
				{
					// A deadlock situation has occurred.  By default, SQL will choose the 
					// transaction that caused the deadlock as the victim.  Reattempt the
					// select statement 1 more time.

					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(e)), Fenvolia.LoggingManagement.LogEntryLevel.Error);

					// No parameters are bound or cleared here, so the retry simply runs the same
					// text again with retrying turned off.
					return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		#endregion

		#region GetReader Methods

		/// <summary>
		///  This method returns a <see cref="System.Data.IDataReader"/> instance configured from executing
		///  the select statement against the underlying REPS table.
		/// </summary>
		/// <remarks>
		///  Pass a value of null or Nothing for <paramref name="loadSpan"/> to indicate
		///  that no related entities should be loaded.
		/// </remarks>
		protected System.Data.IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Always uses a timeout of 30 and does not consult entityQuery.SqlTimeout.
			// LoadCollection instead calls the three-argument overload with the query's timeout.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		///  This method returns a <see cref="System.Data.IDataReader"/> instance configured from executing
		///  the select statement against the underlying REPS table.
		/// </summary>
		/// <remarks>
		///  Pass a value of null or Nothing for <paramref name="loadSpan"/> to indicate
		///  that no related entities should be loaded.
		/// </remarks>
		protected System.Data.IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			System.Data.IDataReader reader = null;

			// The complete SELECT text comes from GetSelectStatement, so the columns in the reader
			// match the load span's Load and Dirty states.
			string queryStatement = this.GetSelectStatement(loadSpan, entityQuery);

			// Any parameter the statement refers to, such as @identifier or @Login, must already
			// be bound on DataAccessService. The reader is returned open, and every caller in this
			// class closes it in a finally block.
			DataAccessService.Execute(CommandType.Text, queryStatement, out reader, commandTimeout);

			return reader;
		}
		#endregion

		#region LoadFromReader

		/// <summary>
		///  This method takes the values from the supplied <see cref="System.Data.IDataReader"/>
		///  and applies them to a new instance of <see cref="Fenvolia.cSupport.Entities.SupportRepresentative"/>.
		///  Only those columns mapped in the supplied <see cref="Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan"/> are extracted from the 
		///  supplied <see cref="System.Data.IDataReader"/>.  Extracting the data from the <see cref="System.Data.IDataReader"/>
		///  does not cause the <see cref="System.Data.IDataReader"/> to advance one row.
		/// </summary>
		protected Fenvolia.cSupport.Entities.SupportRepresentative LoadFromReader(Fenvolia.cSupport.Entities.SupportRepresentative supportRepresentative, System.Data.IDataReader reader)
		{
			ValidateEntity(supportRepresentative, "supportRepresentative");

			// When LoadProperties is false, no value is copied and the entity is returned
			// unchanged, even though the row was fetched.
			if (supportRepresentative.LoadSpan.LoadProperties)
			{
				// Set the loading status to true
				supportRepresentative.SetLoadingStatus(true);

				// Each property is copied only if the span loads it and it is not Dirty, which is
				// exactly the test GetColumnsToSelect uses, so every column read here is in the
				// result set. Dirty properties are skipped so unsaved edits on the entity are not
				// overwritten by stored values.
				if (supportRepresentative.LoadSpan.Guid.Load && supportRepresentative.LoadSpan.Guid.State != LoadSpanState.Dirty)
				{
					supportRepresentative.Guid = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Guid, Guid.Empty);
				}

				if (supportRepresentative.LoadSpan.FirstName.Load && supportRepresentative.LoadSpan.FirstName.State != LoadSpanState.Dirty)
				{
					// Text columns pass string.Empty as the default to the helper, and the flag
					// columns below pass false.
					supportRepresentative.FirstName = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FirstName, string.Empty);
				}

				if (supportRepresentative.LoadSpan.LastName.Load && supportRepresentative.LoadSpan.LastName.State != LoadSpanState.Dirty)
				{
					supportRepresentative.LastName = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.LastName, string.Empty);
				}

				if (supportRepresentative.LoadSpan.EmailAddress.Load && supportRepresentative.LoadSpan.EmailAddress.State != LoadSpanState.Dirty)
				{
					supportRepresentative.EmailAddress = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.EmailAddress, string.Empty);
				}

				if (supportRepresentative.LoadSpan.Login.Load && supportRepresentative.LoadSpan.Login.State != LoadSpanState.Dirty)
				{
					supportRepresentative.Login = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Login, string.Empty);
				}

				if (supportRepresentative.LoadSpan.Password.Load && supportRepresentative.LoadSpan.Password.State != LoadSpanState.Dirty)
				{
					supportRepresentative.Password = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Password, string.Empty);
				}

				if (supportRepresentative.LoadSpan.PagerAddress.Load && supportRepresentative.LoadSpan.PagerAddress.State != LoadSpanState.Dirty)
				{
					supportRepresentative.PagerAddress = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PagerAddress, string.Empty);
				}

				if (supportRepresentative.LoadSpan.HomeView.Load && supportRepresentative.LoadSpan.HomeView.State != LoadSpanState.Dirty)
				{
					supportRepresentative.HomeView = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.HomeView, string.Empty);
				}

				if (supportRepresentative.LoadSpan.PendingDeletion.Load && supportRepresentative.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty)
				{
					supportRepresentative.PendingDeletion = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PendingDeletion, false);
				}

				if (supportRepresentative.LoadSpan.ShowConfigurationWizard.Load && supportRepresentative.LoadSpan.ShowConfigurationWizard.State != LoadSpanState.Dirty)
				{
					supportRepresentative.ShowConfigurationWizard = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ShowConfigurationWizard, false);
				}

				if (supportRepresentative.LoadSpan.IsAdministrator.Load && supportRepresentative.LoadSpan.IsAdministrator.State != LoadSpanState.Dirty)
				{
					supportRepresentative.IsAdministrator = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IsAdministrator, false);
				}

				if (supportRepresentative.LoadSpan.IsAvailableForRouting.Load && supportRepresentative.LoadSpan.IsAvailableForRouting.State != LoadSpanState.Dirty)
				{
					supportRepresentative.IsAvailableForRouting = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IsAvailableForRouting, false);
				}

				if (supportRepresentative.LoadSpan.IsKnowledgeApprover.Load && supportRepresentative.LoadSpan.IsKnowledgeApprover.State != LoadSpanState.Dirty)
				{
					supportRepresentative.IsKnowledgeApprover = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IsKnowledgeApprover, false);
				}

				if (supportRepresentative.LoadSpan.AllowIncidentDataOverride.Load && supportRepresentative.LoadSpan.AllowIncidentDataOverride.State != LoadSpanState.Dirty)
				{
					supportRepresentative.AllowIncidentDataOverride = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AllowIncidentDataOverride, false);
				}

				if (supportRepresentative.LoadSpan.AllowApproverOverride.Load && supportRepresentative.LoadSpan.AllowApproverOverride.State != LoadSpanState.Dirty)
				{
					supportRepresentative.AllowApproverOverride = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AllowApproverOverride, false);
				}

				if (supportRepresentative.LoadSpan.EnableTab.Load && supportRepresentative.LoadSpan.EnableTab.State != LoadSpanState.Dirty)
				{
					supportRepresentative.EnableTab = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.EnableTab, false);
				}

				if (supportRepresentative.LoadSpan.ViewPageSize.Load && supportRepresentative.LoadSpan.ViewPageSize.State != LoadSpanState.Dirty)
				{
					// The default is cast to short so it has the same type as the ViewPageSize
					// column, which is declared Short in DataDefinitionsBase.
					supportRepresentative.ViewPageSize = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ViewPageSize, (short)0);
				}

				if (supportRepresentative.LoadSpan.Phone.Load && supportRepresentative.LoadSpan.Phone.State != LoadSpanState.Dirty)
				{
					supportRepresentative.Phone = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Phone, string.Empty);
				}

				if (supportRepresentative.LoadSpan.IsVendor.Load && supportRepresentative.LoadSpan.IsVendor.State != LoadSpanState.Dirty)
				{
					supportRepresentative.IsVendor = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IsVendor, false);
				}

				if (supportRepresentative.LoadSpan.ShowConfigTab.Load && supportRepresentative.LoadSpan.ShowConfigTab.State != LoadSpanState.Dirty)
				{
					supportRepresentative.ShowConfigTab = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ShowConfigTab, false);
				}

				if (supportRepresentative.LoadSpan.UseSilverlightCharts.Load && supportRepresentative.LoadSpan.UseSilverlightCharts.State != LoadSpanState.Dirty)
				{
					supportRepresentative.UseSilverlightCharts = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.UseSilverlightCharts, false);
				}

				if (supportRepresentative.LoadSpan.AllowMobileAccess.Load && supportRepresentative.LoadSpan.AllowMobileAccess.State != LoadSpanState.Dirty)
				{
					supportRepresentative.AllowMobileAccess = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AllowMobileAccess, false);
				}

				if (supportRepresentative.LoadSpan.EnableMobileStyles.Load && supportRepresentative.LoadSpan.EnableMobileStyles.State != LoadSpanState.Dirty)
				{
					supportRepresentative.EnableMobileStyles = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.EnableMobileStyles, false);
				}

				if (supportRepresentative.LoadSpan.MobileCustomFieldCount.Load && supportRepresentative.LoadSpan.MobileCustomFieldCount.State != LoadSpanState.Dirty)
				{
					supportRepresentative.MobileCustomFieldCount = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.MobileCustomFieldCount, 0);
				}

				if (supportRepresentative.LoadSpan.ShowReportsTab.Load && supportRepresentative.LoadSpan.ShowReportsTab.State != LoadSpanState.Dirty)
				{
					supportRepresentative.ShowReportsTab = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ShowReportsTab, false);
				}

				if (supportRepresentative.LoadSpan.TimeZoneKey.Load && supportRepresentative.LoadSpan.TimeZoneKey.State != LoadSpanState.Dirty)
				{
					supportRepresentative.TimeZoneKey = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.TimeZoneKey, string.Empty);
				}

				if (supportRepresentative.LoadSpan.DesktopCreateToolbarSettings.Load && supportRepresentative.LoadSpan.DesktopCreateToolbarSettings.State != LoadSpanState.Dirty)
				{
					supportRepresentative.DesktopCreateToolbarSettings = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DesktopCreateToolbarSettings, string.Empty);
				}

				if (supportRepresentative.LoadSpan.ToolbarMode.Load && supportRepresentative.LoadSpan.ToolbarMode.State != LoadSpanState.Dirty)
				{
					// The stored integer is cast to the enum type, with -1 given to the helper as
					// the default. The cast applies to whatever integer the helper returns.
					supportRepresentative.ToolbarMode = (Fenvolia.cSupport.Entities.ToolbarMode)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ToolbarMode, -1);
				}

				if (supportRepresentative.LoadSpan.DesktopCreateToolbarLocation.Load && supportRepresentative.LoadSpan.DesktopCreateToolbarLocation.State != LoadSpanState.Dirty)
				{
					supportRepresentative.DesktopCreateToolbarLocation = (Fenvolia.cSupport.Entities.DesktopCreateToolbarLocations)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DesktopCreateToolbarLocation, -1);
				}

				// Shared by all the related-entity blocks below. Each block assigns it before
				// reading it.
				int temp = 0;
				
				if (supportRepresentative.LoadSpan.DefaultDashboard.Load && supportRepresentative.LoadSpan.DefaultDashboard.State != LoadSpanState.Dirty)
				{
					// A key of 0 or less, including the 0 default, resets the reference to a new,
					// empty NewDashboard. A positive key that differs from the current one
					// replaces the reference with a NewDashboard built from that key. An equal key
					// keeps the existing object. For example, stored 7 with current Identifier 7
					// keeps the object, while stored 9 gives NewDashboard(9).
					temp = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DefaultDashboardIdentifier, 0);
					if (temp > 0)
					{
						// Comparing before replacing keeps an already populated related object,
						// and anything loaded into it, when the key has not changed.
						if (temp != supportRepresentative.DefaultDashboard.Identifier)
						{
							supportRepresentative.DefaultDashboard = new Fenvolia.cSupport.Entities.NewDashboard(temp);
						}
					}
					else
					{
						supportRepresentative.DefaultDashboard = new Fenvolia.cSupport.Entities.NewDashboard();
					}					
				}
				
				// The same three-way rule applies to every related reference below.
				// FirstRepToNotify and SecondRepToNotify become SupportRepresentative objects
				// built only from an ID; nothing loads their other properties here.
				if (supportRepresentative.LoadSpan.FirstRepToNotify.Load && supportRepresentative.LoadSpan.FirstRepToNotify.State != LoadSpanState.Dirty)
				{
					temp = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FirstRepToNotifyIdentifier, 0);
					if (temp > 0)
					{
						if (temp != supportRepresentative.FirstRepToNotify.Identifier)
						{
							supportRepresentative.FirstRepToNotify = new Fenvolia.cSupport.Entities.SupportRepresentative(temp);
						}
					}
					else
					{
						supportRepresentative.FirstRepToNotify = new Fenvolia.cSupport.Entities.SupportRepresentative();
					}					
				}
				
				if (supportRepresentative.LoadSpan.SecondRepToNotify.Load && supportRepresentative.LoadSpan.SecondRepToNotify.State != LoadSpanState.Dirty)
				{
					temp = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SecondRepToNotifyIdentifier, 0);
					if (temp > 0)
					{
						if (temp != supportRepresentative.SecondRepToNotify.Identifier)
						{
							supportRepresentative.SecondRepToNotify = new Fenvolia.cSupport.Entities.SupportRepresentative(temp);
						}
					}
					else
					{
						supportRepresentative.SecondRepToNotify = new Fenvolia.cSupport.Entities.SupportRepresentative();
					}					
				}
				
				if (supportRepresentative.LoadSpan.Location.Load && supportRepresentative.LoadSpan.Location.State != LoadSpanState.Dirty)
				{
					temp = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.LocationIdentifier, 0);
					if (temp > 0)
					{
						if (temp != supportRepresentative.Location.Identifier)
						{
							supportRepresentative.Location = new Fenvolia.cSupport.Entities.Location(temp);
						}
					}
					else
					{
						supportRepresentative.Location = new Fenvolia.cSupport.Entities.Location();
					}					
				}
				
				if (supportRepresentative.LoadSpan.DefaultGroup.Load && supportRepresentative.LoadSpan.DefaultGroup.State != LoadSpanState.Dirty)
				{
					temp = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DefaultGroupIdentifier, 0);
					if (temp > 0)
					{
						if (temp != supportRepresentative.DefaultGroup.Identifier)
						{
							supportRepresentative.DefaultGroup = new Fenvolia.cSupport.Entities.Group(temp);
						}
					}
					else
					{
						supportRepresentative.DefaultGroup = new Fenvolia.cSupport.Entities.Group();
					}					
				}
				
				if (supportRepresentative.LoadSpan.AssociatedConfigurationItem.Load && supportRepresentative.LoadSpan.AssociatedConfigurationItem.State != LoadSpanState.Dirty)
				{
					temp = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AssociatedConfigurationItemIdentifier, 0);
					if (temp > 0)
					{
						if (temp != supportRepresentative.AssociatedConfigurationItem.Identifier)
						{
							supportRepresentative.AssociatedConfigurationItem = new Fenvolia.cSupport.Entities.ConfigurationItem(temp);
						}
					}
					else
					{
						supportRepresentative.AssociatedConfigurationItem = new Fenvolia.cSupport.Entities.ConfigurationItem();
					}					
				}
				
				if (supportRepresentative.LoadSpan.AvatarImage.Load && supportRepresentative.LoadSpan.AvatarImage.State != LoadSpanState.Dirty)
				{
					temp = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AvatarImageIdentifier, 0);
					if (temp > 0)
					{
						if (temp != supportRepresentative.AvatarImage.Identifier)
						{
							supportRepresentative.AvatarImage = new Fenvolia.cSupport.Entities.UserAvatarImage(temp);
						}
					}
					else
					{
						supportRepresentative.AvatarImage = new Fenvolia.cSupport.Entities.UserAvatarImage();
					}					
				}
				
				// set the loading status back to false
				supportRepresentative.SetLoadingStatus(false);				
			}

			// Returns the same instance it was given, so callers may use either the argument or
			// the result.
			return supportRepresentative;
		}
		#endregion

		#region GetSelectStatement
		/// <summary>
		///  This method returns a string that reprents the ending SQL select 
		///  statement used when executing the base reader methods that return
		///  a <see cref="Fenvolia.Data.Access.DataAccessService"/>. This method is useful when performing
		///  custom overrides of the base executed reader methods as it removes the
		///  burden or maintaing the SQL statement manually.
		/// </summary>
		/// <remarks>
		///  Pass a value of null or Nothing for <paramref name="loadSpan"/> to indicate
		///  that no related entities should be loaded.
		/// </remarks>
		protected string GetSelectStatement(Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Checked before the load span is read to build the column list.
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder queryStatement = new StringBuilder("SELECT ");

			// Kept in a variable because the paging wrapper below repeats the same list in its
			// outer SELECT.
			string columnsToSelect = this.GetColumnsToSelect(loadSpan);
			queryStatement.Append(columnsToSelect);

			// The row number lets us get a specific page of records
			// in the resultset.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
                // With paging on, every row gets a RowNum computed in the requested sort order, or
                // in REPS.ID order when no sort expression is set. The wrapper then filters on
                // RowNum.
                queryStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");

				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
                    queryStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else 
				{
					// Sort expressions use property names, such as "LastName DESC", which
					// ResolvePropertyName turns into REPS.LNAME DESC.
					queryStatement.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName))); 
				}

				queryStatement.Append(") as RowNum");
			}

			// FROM uses the bare table name, which the REPS.-qualified columns in the select list
			// refer to.
			queryStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);
			
			// Append any custom joins
			if (entityQuery != null)
			{
				// Joins come before the where clause so its conditions can refer to the joined
				// aliases.
				queryStatement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName))); 
			}
			
			if (entityQuery != null)
			{
				queryStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName))); 
			}

			// A plain ORDER BY is added only without paging. With paging, the sort is already
			// inside ROW_NUMBER() and the wrapper orders by RowNum, and SQL Server does not accept
			// ORDER BY inside a derived table without TOP.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				queryStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName))); 
			}

			// Wrap the query to allow for specific pages of records to be retrieved
			// when row paging is enabled.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
                // The inner query becomes a derived table aliased REPS, so the outer SELECT can
                // reuse the same REPS.-qualified column list, and RowNum stays out of the outer
                // result.
                queryStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));

                // StartRowIndex counts from zero and RowNum from one, hence the +1. For example,
                // StartRowIndex 20 and MaximumRows 10 give WHERE RowNum BETWEEN 21 AND 30, which
                // is the third page of ten.
                queryStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return queryStatement.ToString();
		}

		/// <summary>
		/// Holds the REPS table and column names as constants for SQL text, and ColumnInfo values
		/// that give parameters their type and size. It also holds the two static callbacks
		/// EntityQuery uses to turn property names into columns and joins. Paths that cross into
		/// other tables are passed on to those providers' DataDefinitionsBase classes.
		/// </summary>
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// Used both as the FROM target and as the default alias when columns are qualified.
			/// </summary>
			public const string Table = "REPS";
			/// <summary>
			/// Each column has a pair: a ColumnInfo used when binding parameters, and a string
			/// constant used in SQL text and when reading the reader. Both members of a pair must
			/// name the same column.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", Fenvolia.Data.Access.ParameterType.Integer);
			public const string Identifier = "ID";
			/// <summary>
			/// Guid parameters are declared with size 16, the byte length of a Guid.
			/// </summary>
			public static readonly ColumnInfo GuidColumn = new ColumnInfo("GUID", Fenvolia.Data.Access.ParameterType.Guid, 16);
			public const string Guid = "GUID";
			public static readonly ColumnInfo FirstNameColumn = new ColumnInfo("FNAME", Fenvolia.Data.Access.ParameterType.String, 50);
			public const string FirstName = "FNAME";
			public static readonly ColumnInfo LastNameColumn = new ColumnInfo("LNAME", Fenvolia.Data.Access.ParameterType.String, 50);
			public const string LastName = "LNAME";
			public static readonly ColumnInfo EmailAddressColumn = new ColumnInfo("EMAIL", Fenvolia.Data.Access.ParameterType.String, 50);
			public const string EmailAddress = "EMAIL";
			public static readonly ColumnInfo LoginColumn = new ColumnInfo("LOGIN", Fenvolia.Data.Access.ParameterType.String, 50);
			public const string Login = "LOGIN";
			public static readonly ColumnInfo PasswordColumn = new ColumnInfo("PASSWORD", Fenvolia.Data.Access.ParameterType.String, 50);
			public const string Password = "PASSWORD";
			public static readonly ColumnInfo PagerAddressColumn = new ColumnInfo("PAGER", Fenvolia.Data.Access.ParameterType.String, 50);
			public const string PagerAddress = "PAGER";
			public static readonly ColumnInfo HomeViewColumn = new ColumnInfo("HOME_VIEW", Fenvolia.Data.Access.ParameterType.String, 50);
			public const string HomeView = "HOME_VIEW";
			/// <summary>
			/// Flag columns are declared Boolean with size 1.
			/// </summary>
			public static readonly ColumnInfo PendingDeletionColumn = new ColumnInfo("PENDING_DELETION", Fenvolia.Data.Access.ParameterType.Boolean, 1);
			public const string PendingDeletion = "PENDING_DELETION";
			public static readonly ColumnInfo ShowConfigurationWizardColumn = new ColumnInfo("SHOW_CONFIGURATION_WIZARD", Fenvolia.Data.Access.ParameterType.Boolean, 1);
			public const string ShowConfigurationWizard = "SHOW_CONFIGURATION_WIZARD";
			public static readonly ColumnInfo IsAdministratorColumn = new ColumnInfo("IS_ADMIN", Fenvolia.Data.Access.ParameterType.Boolean, 1);
			public const string IsAdministrator = "IS_ADMIN";
			public static readonly ColumnInfo IsAvailableForRoutingColumn = new ColumnInfo("IS_AVAILABLE", Fenvolia.Data.Access.ParameterType.Boolean, 1);
			public const string IsAvailableForRouting = "IS_AVAILABLE";
			public static readonly ColumnInfo IsKnowledgeApproverColumn = new ColumnInfo("IS_KB_ADMIN", Fenvolia.Data.Access.ParameterType.Boolean, 1);
			public const string IsKnowledgeApprover = "IS_KB_ADMIN";
			public static readonly ColumnInfo AllowIncidentDataOverrideColumn = new ColumnInfo("ALLOW_INC_DATA_OVERRIDE", Fenvolia.Data.Access.ParameterType.Boolean, 1);
			public const string AllowIncidentDataOverride = "ALLOW_INC_DATA_OVERRIDE";
			public static readonly ColumnInfo AllowApproverOverrideColumn = new ColumnInfo("ALLOW_APPROVER_OVERRIDE", Fenvolia.Data.Access.ParameterType.Boolean, 1);
			public const string AllowApproverOverride = "ALLOW_APPROVER_OVERRIDE";
			public static readonly ColumnInfo EnableTabColumn = new ColumnInfo("ENABLE_TAB", Fenvolia.Data.Access.ParameterType.Boolean, 1);
			public const string EnableTab = "ENABLE_TAB";
			public static readonly ColumnInfo ViewPageSizeColumn = new ColumnInfo("VIEW_PAGE_SIZE", Fenvolia.Data.Access.ParameterType.Short);
			public const string ViewPageSize = "VIEW_PAGE_SIZE";
			public static readonly ColumnInfo PhoneColumn = new ColumnInfo("PHONE", Fenvolia.Data.Access.ParameterType.String, 50);
			public const string Phone = "PHONE";
			public static readonly ColumnInfo IsVendorColumn = new ColumnInfo("IS_VENDOR", Fenvolia.Data.Access.ParameterType.Boolean, 1);
			public const string IsVendor = "IS_VENDOR";
			public static readonly ColumnInfo ShowConfigTabColumn = new ColumnInfo("SHOW_CONFIG_TAB", Fenvolia.Data.Access.ParameterType.Boolean, 1);
			public const string ShowConfigTab = "SHOW_CONFIG_TAB";
			public static readonly ColumnInfo UseSilverlightChartsColumn = new ColumnInfo("USE_SILVERLIGHT_CHARTS", Fenvolia.Data.Access.ParameterType.Boolean, 1);
			public const string UseSilverlightCharts = "USE_SILVERLIGHT_CHARTS";
			public static readonly ColumnInfo AllowMobileAccessColumn = new ColumnInfo("ALLOW_MOBILE_ACCESS", Fenvolia.Data.Access.ParameterType.Boolean, 1);
			public const string AllowMobileAccess = "ALLOW_MOBILE_ACCESS";
			public static readonly ColumnInfo EnableMobileStylesColumn = new ColumnInfo("ENABLE_MOBILE_STYLES", Fenvolia.Data.Access.ParameterType.Boolean, 1);
			public const string EnableMobileStyles = "ENABLE_MOBILE_STYLES";
			public static readonly ColumnInfo MobileCustomFieldCountColumn = new ColumnInfo("MOBILE_CUSTOM_FIELD_COUNT", Fenvolia.Data.Access.ParameterType.Integer, 4);
			public const string MobileCustomFieldCount = "MOBILE_CUSTOM_FIELD_COUNT";
			public static readonly ColumnInfo ShowReportsTabColumn = new ColumnInfo("SHOW_REPORTS_TAB", Fenvolia.Data.Access.ParameterType.Boolean, 1);
			public const string ShowReportsTab = "SHOW_REPORTS_TAB";
			/// <summary>
			/// TIME_ZONE_KEY allows 300 characters, more than the 50 declared for most text
			/// columns.
			/// </summary>
			public static readonly ColumnInfo TimeZoneKeyColumn = new ColumnInfo("TIME_ZONE_KEY", Fenvolia.Data.Access.ParameterType.String, 300);
			public const string TimeZoneKey = "TIME_ZONE_KEY";
			public static readonly ColumnInfo DesktopCreateToolbarSettingsColumn = new ColumnInfo("DESKTOP_CREATE_TOOLBAR_SETTINGS", Fenvolia.Data.Access.ParameterType.String, 255);
			public const string DesktopCreateToolbarSettings = "DESKTOP_CREATE_TOOLBAR_SETTINGS";
			public static readonly ColumnInfo ToolbarModeColumn = new ColumnInfo("TOOLBAR_MODE", Fenvolia.Data.Access.ParameterType.Integer);
			public const string ToolbarMode = "TOOLBAR_MODE";
			public static readonly ColumnInfo DesktopCreateToolbarLocationColumn = new ColumnInfo("DESKTOP_CREATE_TOOLBAR_LOCATION", Fenvolia.Data.Access.ParameterType.Integer);
			public const string DesktopCreateToolbarLocation = "DESKTOP_CREATE_TOOLBAR_LOCATION";
			/// <summary>
			/// Foreign keys to related tables are plain Integer columns. ID_MGR1 and ID_MGR2 point
			/// back into REPS itself.
			/// </summary>
			public static readonly ColumnInfo DefaultDashboardIdentifierColumn = new ColumnInfo("ID_DEFAULT_DASHBOARD", Fenvolia.Data.Access.ParameterType.Integer);
			public const string DefaultDashboardIdentifier = "ID_DEFAULT_DASHBOARD";
			public static readonly ColumnInfo FirstRepToNotifyIdentifierColumn = new ColumnInfo("ID_MGR1", Fenvolia.Data.Access.ParameterType.Integer);
			public const string FirstRepToNotifyIdentifier = "ID_MGR1";
			public static readonly ColumnInfo SecondRepToNotifyIdentifierColumn = new ColumnInfo("ID_MGR2", Fenvolia.Data.Access.ParameterType.Integer);
			public const string SecondRepToNotifyIdentifier = "ID_MGR2";
			public static readonly ColumnInfo LocationIdentifierColumn = new ColumnInfo("ID_LOCATION", Fenvolia.Data.Access.ParameterType.Integer);
			public const string LocationIdentifier = "ID_LOCATION";
			public static readonly ColumnInfo DefaultGroupIdentifierColumn = new ColumnInfo("ID_DEFAULT_GROUP", Fenvolia.Data.Access.ParameterType.Integer);
			public const string DefaultGroupIdentifier = "ID_DEFAULT_GROUP";
			public static readonly ColumnInfo AssociatedConfigurationItemIdentifierColumn = new ColumnInfo("ID_CONFIGURATION_ITEM", Fenvolia.Data.Access.ParameterType.Integer);
			public const string AssociatedConfigurationItemIdentifier = "ID_CONFIGURATION_ITEM";
			public static readonly ColumnInfo AvatarImageIdentifierColumn = new ColumnInfo("ID_USER_AVATAR_IMAGE", Fenvolia.Data.Access.ParameterType.Integer);
			public const string AvatarImageIdentifier = "ID_USER_AVATAR_IMAGE";

			/// <summary>
			/// Turns a property-name expression into a column qualified by tableAlias. The
			/// expression may be followed by a space and more text, such as a sort direction. For
			/// example, "LastName DESC" becomes "REPS.LNAME DESC". Paths through a related entity
			/// are passed on using the alias AddJoinsForPropertyName gives the joined table.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
				{
					// A null or empty alias means the base table itself.
					tableAlias = Table;
				}
				
				string columnPrefix = tableAlias + ".";

				// The prefix is removed, and NewDashboardProviderBase's resolver handles the rest
				// against the alias DASHBOARDS__ID_DEFAULT_DASHBOARD. This is the same alias
				// AddJoinsForPropertyName gives that join, so the column and the join line up.
				if (valueContainingPropertyName.StartsWith("DefaultDashboard."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultDashboard.", string.Empty);

					return Fenvolia.cSupport.Providers.Generated.NewDashboardProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "DASHBOARDS", DefaultDashboardIdentifier));
				}
				
				if (valueContainingPropertyName.StartsWith("FirstRepToNotify."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("FirstRepToNotify.", string.Empty);

					// Self-references recurse into this same method with the alias REPS__ID_MGR1,
					// so "FirstRepToNotify.LastName" becomes "REPS__ID_MGR1.LNAME".
					return ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", Table, FirstRepToNotifyIdentifier));
				}
				
				if (valueContainingPropertyName.StartsWith("SecondRepToNotify."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("SecondRepToNotify.", string.Empty);

					return ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", Table, SecondRepToNotifyIdentifier));
				}
				
				if (valueContainingPropertyName.StartsWith("Location."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Location.", string.Empty);

					return Fenvolia.cSupport.Providers.Generated.LocationProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "LOCATIONS", LocationIdentifier));
				}
				
				if (valueContainingPropertyName.StartsWith("DefaultGroup."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultGroup.", string.Empty);

					return Fenvolia.cSupport.Providers.Generated.GroupProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "GROUPS", DefaultGroupIdentifier));
				}
				
				if (valueContainingPropertyName.StartsWith("AssociatedConfigurationItem."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("AssociatedConfigurationItem.", string.Empty);

					return Fenvolia.cSupport.Providers.Generated.ConfigurationItemProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CONFIGURATION_ITEMS", AssociatedConfigurationItemIdentifier));
				}
				
				if (valueContainingPropertyName.StartsWith("AvatarImage."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("AvatarImage.", string.Empty);

					return Fenvolia.cSupport.Providers.Generated.UserAvatarImageProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "USER_AVATAR_IMAGES", AvatarImageIdentifier));
				}
				
				// Scalar properties match either the exact name or the name followed by a space.
				// "FirstName ASC" becomes "REPS.FNAME ASC", while "LastNameX" matches nothing.
				// Replace rewrites every occurrence of the name in the string.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", columnPrefix + DataDefinitionsBase.Identifier);
				}

				if (valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid "))
				{
					return valueContainingPropertyName.Replace("Guid", columnPrefix + DataDefinitionsBase.Guid);
				}

				if (valueContainingPropertyName.Equals("FirstName") || valueContainingPropertyName.StartsWith("FirstName "))
				{
					return valueContainingPropertyName.Replace("FirstName", columnPrefix + DataDefinitionsBase.FirstName);
				}

				if (valueContainingPropertyName.Equals("LastName") || valueContainingPropertyName.StartsWith("LastName "))
				{
					return valueContainingPropertyName.Replace("LastName", columnPrefix + DataDefinitionsBase.LastName);
				}

				if (valueContainingPropertyName.Equals("EmailAddress") || valueContainingPropertyName.StartsWith("EmailAddress "))
				{
					return valueContainingPropertyName.Replace("EmailAddress", columnPrefix + DataDefinitionsBase.EmailAddress);
				}

				if (valueContainingPropertyName.Equals("Login") || valueContainingPropertyName.StartsWith("Login "))
				{
					return valueContainingPropertyName.Replace("Login", columnPrefix + DataDefinitionsBase.Login);
				}

				if (valueContainingPropertyName.Equals("Password") || valueContainingPropertyName.StartsWith("Password "))
				{
					return valueContainingPropertyName.Replace("Password", columnPrefix + DataDefinitionsBase.Password);
				}

				if (valueContainingPropertyName.Equals("PagerAddress") || valueContainingPropertyName.StartsWith("PagerAddress "))
				{
					return valueContainingPropertyName.Replace("PagerAddress", columnPrefix + DataDefinitionsBase.PagerAddress);
				}

				if (valueContainingPropertyName.Equals("HomeView") || valueContainingPropertyName.StartsWith("HomeView "))
				{
					return valueContainingPropertyName.Replace("HomeView", columnPrefix + DataDefinitionsBase.HomeView);
				}

				if (valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion "))
				{
					return valueContainingPropertyName.Replace("PendingDeletion", columnPrefix + DataDefinitionsBase.PendingDeletion);
				}

				if (valueContainingPropertyName.Equals("ShowConfigurationWizard") || valueContainingPropertyName.StartsWith("ShowConfigurationWizard "))
				{
					return valueContainingPropertyName.Replace("ShowConfigurationWizard", columnPrefix + DataDefinitionsBase.ShowConfigurationWizard);
				}

				if (valueContainingPropertyName.Equals("IsAdministrator") || valueContainingPropertyName.StartsWith("IsAdministrator "))
				{
					return valueContainingPropertyName.Replace("IsAdministrator", columnPrefix + DataDefinitionsBase.IsAdministrator);
				}

				if (valueContainingPropertyName.Equals("IsAvailableForRouting") || valueContainingPropertyName.StartsWith("IsAvailableForRouting "))
				{
					return valueContainingPropertyName.Replace("IsAvailableForRouting", columnPrefix + DataDefinitionsBase.IsAvailableForRouting);
				}

				if (valueContainingPropertyName.Equals("IsKnowledgeApprover") || valueContainingPropertyName.StartsWith("IsKnowledgeApprover "))
				{
					return valueContainingPropertyName.Replace("IsKnowledgeApprover", columnPrefix + DataDefinitionsBase.IsKnowledgeApprover);
				}

				if (valueContainingPropertyName.Equals("AllowIncidentDataOverride") || valueContainingPropertyName.StartsWith("AllowIncidentDataOverride "))
				{
					return valueContainingPropertyName.Replace("AllowIncidentDataOverride", columnPrefix + DataDefinitionsBase.AllowIncidentDataOverride);
				}

				if (valueContainingPropertyName.Equals("AllowApproverOverride") || valueContainingPropertyName.StartsWith("AllowApproverOverride "))
				{
					return valueContainingPropertyName.Replace("AllowApproverOverride", columnPrefix + DataDefinitionsBase.AllowApproverOverride);
				}

				if (valueContainingPropertyName.Equals("EnableTab") || valueContainingPropertyName.StartsWith("EnableTab "))
				{
					return valueContainingPropertyName.Replace("EnableTab", columnPrefix + DataDefinitionsBase.EnableTab);
				}

				if (valueContainingPropertyName.Equals("ViewPageSize") || valueContainingPropertyName.StartsWith("ViewPageSize "))
				{
					return valueContainingPropertyName.Replace("ViewPageSize", columnPrefix + DataDefinitionsBase.ViewPageSize);
				}

				if (valueContainingPropertyName.Equals("Phone") || valueContainingPropertyName.StartsWith("Phone "))
				{
					return valueContainingPropertyName.Replace("Phone", columnPrefix + DataDefinitionsBase.Phone);
				}

				if (valueContainingPropertyName.Equals("IsVendor") || valueContainingPropertyName.StartsWith("IsVendor "))
				{
					return valueContainingPropertyName.Replace("IsVendor", columnPrefix + DataDefinitionsBase.IsVendor);
				}

				if (valueContainingPropertyName.Equals("ShowConfigTab") || valueContainingPropertyName.StartsWith("ShowConfigTab "))
				{
					return valueContainingPropertyName.Replace("ShowConfigTab", columnPrefix + DataDefinitionsBase.ShowConfigTab);
				}

				if (valueContainingPropertyName.Equals("UseSilverlightCharts") || valueContainingPropertyName.StartsWith("UseSilverlightCharts "))
				{
					return valueContainingPropertyName.Replace("UseSilverlightCharts", columnPrefix + DataDefinitionsBase.UseSilverlightCharts);
				}

				if (valueContainingPropertyName.Equals("AllowMobileAccess") || valueContainingPropertyName.StartsWith("AllowMobileAccess "))
				{
					return valueContainingPropertyName.Replace("AllowMobileAccess", columnPrefix + DataDefinitionsBase.AllowMobileAccess);
				}

				if (valueContainingPropertyName.Equals("EnableMobileStyles") || valueContainingPropertyName.StartsWith("EnableMobileStyles "))
				{
					return valueContainingPropertyName.Replace("EnableMobileStyles", columnPrefix + DataDefinitionsBase.EnableMobileStyles);
				}

				if (valueContainingPropertyName.Equals("MobileCustomFieldCount") || valueContainingPropertyName.StartsWith("MobileCustomFieldCount "))
				{
					return valueContainingPropertyName.Replace("MobileCustomFieldCount", columnPrefix + DataDefinitionsBase.MobileCustomFieldCount);
				}

				if (valueContainingPropertyName.Equals("ShowReportsTab") || valueContainingPropertyName.StartsWith("ShowReportsTab "))
				{
					return valueContainingPropertyName.Replace("ShowReportsTab", columnPrefix + DataDefinitionsBase.ShowReportsTab);
				}

				if (valueContainingPropertyName.Equals("TimeZoneKey") || valueContainingPropertyName.StartsWith("TimeZoneKey "))
				{
					return valueContainingPropertyName.Replace("TimeZoneKey", columnPrefix + DataDefinitionsBase.TimeZoneKey);
				}

				if (valueContainingPropertyName.Equals("DesktopCreateToolbarSettings") || valueContainingPropertyName.StartsWith("DesktopCreateToolbarSettings "))
				{
					return valueContainingPropertyName.Replace("DesktopCreateToolbarSettings", columnPrefix + DataDefinitionsBase.DesktopCreateToolbarSettings);
				}

				if (valueContainingPropertyName.Equals("ToolbarMode") || valueContainingPropertyName.StartsWith("ToolbarMode "))
				{
					return valueContainingPropertyName.Replace("ToolbarMode", columnPrefix + DataDefinitionsBase.ToolbarMode);
				}

				if (valueContainingPropertyName.Equals("DesktopCreateToolbarLocation") || valueContainingPropertyName.StartsWith("DesktopCreateToolbarLocation "))
				{
					return valueContainingPropertyName.Replace("DesktopCreateToolbarLocation", columnPrefix + DataDefinitionsBase.DesktopCreateToolbarLocation);
				}

				// Anything left unmatched throws NotSupportedException naming the input. This
				// includes a related property given without a dot, such as "DefaultGroup".
				throw new System.NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// Adds to joins the JOIN clauses a property path needs before it can be resolved, and
			/// adds nothing for plain column names. innerJoin chooses INNER or LEFT OUTER for each
			/// new join. tableAlias, which defaults to REPS, is the side the foreign key is read
			/// from.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				if (valueContainingPropertyName.StartsWith("DefaultDashboard."))
				{
					// The alias combines the table name and the foreign-key column, so each
					// relationship gets its own alias even when two relationships reach the same
					// table.
					string joinTableAlias = string.Format("{0}__{1}", "DASHBOARDS", DefaultDashboardIdentifier);

					// The join is skipped when any existing entry already contains the alias, so
					// several conditions on one relationship share one join. With innerJoin false
					// this adds " LEFT OUTER JOIN DASHBOARDS AS DASHBOARDS__ID_DEFAULT_DASHBOARD
					// ON REPS.ID_DEFAULT_DASHBOARD = DASHBOARDS__ID_DEFAULT_DASHBOARD.ID".
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						// The joined table's key is written with this class's Identifier constant,
						// ID.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "DASHBOARDS", joinTableAlias, tableAlias, DefaultDashboardIdentifier, Identifier)); 
					}

                    valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultDashboard.", string.Empty);
                    // The rest of the path goes to the related provider, which can add joins for
                    // deeper paths relative to the new alias.
                    Fenvolia.cSupport.Providers.Generated.NewDashboardProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				
				if (valueContainingPropertyName.StartsWith("FirstRepToNotify."))
				{
					// Self-joins give REPS the alias REPS__ID_MGR1, so the joined copy never
					// clashes with the outer REPS name.
					string joinTableAlias = string.Format("{0}__{1}", Table, FirstRepToNotifyIdentifier);

					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", Table, joinTableAlias, tableAlias, FirstRepToNotifyIdentifier, Identifier)); 
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("FirstRepToNotify.", string.Empty);
					// Recursing on the stripped path adds any joins the rest of the path needs,
					// this time relative to the REPS__ID_MGR1 alias.
					AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				
				if (valueContainingPropertyName.StartsWith("SecondRepToNotify."))
				{
					string joinTableAlias = string.Format("{0}__{1}", Table, SecondRepToNotifyIdentifier);

					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", Table, joinTableAlias, tableAlias, SecondRepToNotifyIdentifier, Identifier)); 
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("SecondRepToNotify.", string.Empty);
					AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				
				if (valueContainingPropertyName.StartsWith("Location."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "LOCATIONS", LocationIdentifier);

					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "LOCATIONS", joinTableAlias, tableAlias, LocationIdentifier, Identifier)); 
					}
				}
				
				if (valueContainingPropertyName.StartsWith("DefaultGroup."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "GROUPS", DefaultGroupIdentifier);

					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "GROUPS", joinTableAlias, tableAlias, DefaultGroupIdentifier, Identifier)); 
					}

                    valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultGroup.", string.Empty);
                    Fenvolia.cSupport.Providers.Generated.GroupProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				
				if (valueContainingPropertyName.StartsWith("AssociatedConfigurationItem."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "CONFIGURATION_ITEMS", AssociatedConfigurationItemIdentifier);

					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CONFIGURATION_ITEMS", joinTableAlias, tableAlias, AssociatedConfigurationItemIdentifier, Identifier)); 
					}

                    valueContainingPropertyName = valueContainingPropertyName.Replace("AssociatedConfigurationItem.", string.Empty);
                    Fenvolia.cSupport.Providers.Generated.ConfigurationItemProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				
				if (valueContainingPropertyName.StartsWith("AvatarImage."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "USER_AVATAR_IMAGES", AvatarImageIdentifier);

					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "USER_AVATAR_IMAGES", joinTableAlias, tableAlias, AvatarImageIdentifier, Identifier)); 
					}
				}
			}
			
		}

		#region GetColumnsToSelect

		/// <summary>
		/// Builds the comma-separated select list. REPS.ID always comes first, because the loaders
		/// that create entities read the identifier from every row. Other columns follow in a fixed
		/// order when the span loads them and they are not Dirty. For example, a span loading
		/// FirstName and DefaultGroup gives "REPS.ID, REPS.[FNAME], REPS.[ID_DEFAULT_GROUP]".
		/// </summary>
		protected string GetColumnsToSelect(Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect;

			columnsToSelect = new StringBuilder();

			columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			
			// This test mirrors LoadFromReader's exactly. Changing one without the other makes
			// LoadFromReader ask for a column the reader lacks, or selects data nobody reads.
			if (loadSpan.Guid.Load && loadSpan.Guid.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Guid);
			}

			if (loadSpan.FirstName.Load && loadSpan.FirstName.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FirstName);
			}

			if (loadSpan.LastName.Load && loadSpan.LastName.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LastName);
			}

			if (loadSpan.EmailAddress.Load && loadSpan.EmailAddress.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EmailAddress);
			}

			if (loadSpan.Login.Load && loadSpan.Login.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Login);
			}

			if (loadSpan.Password.Load && loadSpan.Password.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Password);
			}

			if (loadSpan.PagerAddress.Load && loadSpan.PagerAddress.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PagerAddress);
			}

			if (loadSpan.HomeView.Load && loadSpan.HomeView.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.HomeView);
			}

			if (loadSpan.PendingDeletion.Load && loadSpan.PendingDeletion.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
			}

			if (loadSpan.ShowConfigurationWizard.Load && loadSpan.ShowConfigurationWizard.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ShowConfigurationWizard);
			}

			if (loadSpan.IsAdministrator.Load && loadSpan.IsAdministrator.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IsAdministrator);
			}

			if (loadSpan.IsAvailableForRouting.Load && loadSpan.IsAvailableForRouting.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IsAvailableForRouting);
			}

			if (loadSpan.IsKnowledgeApprover.Load && loadSpan.IsKnowledgeApprover.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IsKnowledgeApprover);
			}

			if (loadSpan.AllowIncidentDataOverride.Load && loadSpan.AllowIncidentDataOverride.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AllowIncidentDataOverride);
			}

			if (loadSpan.AllowApproverOverride.Load && loadSpan.AllowApproverOverride.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AllowApproverOverride);
			}

			if (loadSpan.EnableTab.Load && loadSpan.EnableTab.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EnableTab);
			}

			if (loadSpan.ViewPageSize.Load && loadSpan.ViewPageSize.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ViewPageSize);
			}

			if (loadSpan.Phone.Load && loadSpan.Phone.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Phone);
			}

			if (loadSpan.IsVendor.Load && loadSpan.IsVendor.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IsVendor);
			}

			if (loadSpan.ShowConfigTab.Load && loadSpan.ShowConfigTab.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ShowConfigTab);
			}

			if (loadSpan.UseSilverlightCharts.Load && loadSpan.UseSilverlightCharts.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.UseSilverlightCharts);
			}

			if (loadSpan.AllowMobileAccess.Load && loadSpan.AllowMobileAccess.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AllowMobileAccess);
			}

			if (loadSpan.EnableMobileStyles.Load && loadSpan.EnableMobileStyles.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EnableMobileStyles);
			}

			if (loadSpan.MobileCustomFieldCount.Load && loadSpan.MobileCustomFieldCount.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MobileCustomFieldCount);
			}

			if (loadSpan.ShowReportsTab.Load && loadSpan.ShowReportsTab.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ShowReportsTab);
			}

			if (loadSpan.TimeZoneKey.Load && loadSpan.TimeZoneKey.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.TimeZoneKey);
			}

			if (loadSpan.DesktopCreateToolbarSettings.Load && loadSpan.DesktopCreateToolbarSettings.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DesktopCreateToolbarSettings);
			}

			if (loadSpan.ToolbarMode.Load && loadSpan.ToolbarMode.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ToolbarMode);
			}

			if (loadSpan.DesktopCreateToolbarLocation.Load && loadSpan.DesktopCreateToolbarLocation.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DesktopCreateToolbarLocation);
			}

			// For related entities only the foreign-key column is selected. LoadFromReader builds
			// the related object from that key.
			if (loadSpan.DefaultDashboard.Load && loadSpan.DefaultDashboard.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DefaultDashboardIdentifier);
			}

			if (loadSpan.FirstRepToNotify.Load && loadSpan.FirstRepToNotify.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FirstRepToNotifyIdentifier);
			}

			if (loadSpan.SecondRepToNotify.Load && loadSpan.SecondRepToNotify.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SecondRepToNotifyIdentifier);
			}

			if (loadSpan.Location.Load && loadSpan.Location.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LocationIdentifier);
			}

			if (loadSpan.DefaultGroup.Load && loadSpan.DefaultGroup.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DefaultGroupIdentifier);
			}

			if (loadSpan.AssociatedConfigurationItem.Load && loadSpan.AssociatedConfigurationItem.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AssociatedConfigurationItemIdentifier);
			}

			if (loadSpan.AvatarImage.Load && loadSpan.AvatarImage.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AvatarImageIdentifier);
			}
		
			return columnsToSelect.ToString();
		}

		#endregion

		#endregion

		#endregion


		#endregion Methods
		#region Duplicate Methods
		/// <summary>
		/// Looks for a different REPS row with the same login, compared without regard to case,
		/// that is not pending deletion. Returns that row loaded with the given span, or null when
		/// there is none. Only the first match is returned.
		/// </summary>
		internal virtual Fenvolia.cSupport.Entities.SupportRepresentative GetDuplicateEntity(Fenvolia.cSupport.Entities.SupportRepresentative supportRepresentative, Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan loadSpan)
		{
			this.ValidateEntity(supportRepresentative, "supportRepresentative", false);
			
			// The span is checked before any parameter is bound, and it decides which columns the
			// returned duplicate carries.
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			StringBuilder duplicateHandlingClause = new StringBuilder();
			duplicateHandlingClause.Append(DataDefinitionsBase.Identifier);
			// The condition is built as text with parameters for both values. Traced in full it
			// reads "ID != @identifier  AND LOWER([LOGIN]) = LOWER(@Login) AND PENDING_DELETION !=
			// 1".
			duplicateHandlingClause.Append(" != @identifier " );
			
			try
			{
				// Excluding the entity's own ID keeps a stored representative from matching
				// itself. An entity whose identifier matches no row is compared against every row.
				base.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, supportRepresentative.Identifier);


				// Login is bound as a parameter, so its text never becomes part of the SQL. LOWER
				// on both sides makes "ABC" and "abc" count as the same login.
				base.DataAccessService.AddParameter("@Login", DataDefinitionsBase.LoginColumn, supportRepresentative.Login);


                duplicateHandlingClause.Append(" AND LOWER(");
				duplicateHandlingClause.AppendFormat("[{0}]", DataDefinitionsBase.Login);
                duplicateHandlingClause.Append(") = LOWER(@Login)");

				// Rows with PENDING_DELETION = 1 are never reported as duplicates.
				duplicateHandlingClause.AppendFormat(" AND {0} != 1", DataDefinitionsBase.PendingDeletion);

				EntityQuery entityQuery = new EntityQuery();
				entityQuery.CustomWhereCondition = duplicateHandlingClause.ToString();

				// Runs with GetReader's fixed timeout of 30. Both parameters must stay bound until
				// this executes, which is why clearing waits for the finally block.
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The duplicate is built from its own ID and the given load span, then filled
					// from the same row, like the single-row Load.
					Fenvolia.cSupport.Entities.SupportRepresentative instance = new Fenvolia.cSupport.Entities.SupportRepresentative(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return this.LoadFromReader(instance, reader);
				}

				return null;
			}
			finally
			{
				// Both cleanup steps run whether a duplicate was found, none was found, or the
				// query threw. This method has no deadlock retry, so a SqlException propagates
				// after cleanup.
				base.DataAccessService.ClearParameters();
				
				if (reader != null)
				{
					reader.Close();					
				}
			}
		}

		#endregion
	}
}
