/*
 * Maps the email server account's property names to columns of the EMAIL_SERVER_ACCOUNTS table and
 * builds the SQL fragments that the provider's queries need. The column-name constants feed two
 * helpers. ResolvePropertyName rewrites a property-based expression, such as a sort or filter
 * term, into a column reference qualified by a table alias. AddJoinsForPropertyName adds the JOIN
 * clauses that make those aliases exist in the query. Both helpers pass the rest of a dotted name
 * to the related type's DataDefinitionsBase using the same generated alias, so the resolver and
 * the join builder must agree on the alias format. The static ColumnInfo fields pair each column
 * with the parameter type and size used when values are bound.
 */
using System;
using System.Collections.Generic;

using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Providers.Generated
{
	internal abstract partial class EmailServerAccountProviderBase : ProviderBase
	{
		#region DataDefinitionsBase Class
		/// <summary>
		/// Holds only static members: string constants naming the table and its columns, two static
		/// helpers that translate property names, and ColumnInfo descriptors. No instance state
		/// lives here.
		/// </summary>
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// Both helpers fall back to this as the alias when the caller passes a null or empty
			/// one. The provider also uses it in FROM clauses and as the prefix on selected
			/// columns.
			/// </summary>
			public const string Table = "EMAIL_SERVER_ACCOUNTS";
			/// <summary>
			/// AddJoinsForPropertyName also uses this constant as the joined table's key column in
			/// each ON clause, so every join here assumes the related table names its key ID as
			/// well.
			/// </summary>
			public const string Identifier = "ID";
			public const string Name = "NAME";
			public const string Active = "ACTIVE";
			public const string UseSSL = "USE_SSL";
			public const string ServerName = "SERVER_NAME";
			public const string Username = "USERNAME";
			public const string Password = "PASSWORD";
			public const string PortNumber = "PORT_NUMBER";
			public const string ConnectionTimeout = "CONNECTION_TIMEOUT";
			public const string AttachAlternateVersion = "ATTACH_ALTERNATE_VERSION";
			public const string IncludeSubject = "INCLUDE_SUBJECT";
			public const string IncludeBody = "INCLUDE_BODY";
			public const string EnableEUDAccess = "ENABLE_EUD_ACCESS_FOR_EMAIL_CREATED_CUSTOMER";
			public const string UpdateHistoryOnExistingWorkItem = "ENABLE_UPDATE_EXISTING_WORK_ITEM";
			public const string SendIncidentUpdateNotificationToAssignee = "SEND_INCIDENT_UPDATE_NOTIF_TO_ASSIGNEE";
			public const string SendIncidentUpdateNotificationToSender = "SEND_INCIDENT_UPDATE_NOTIF_TO_SENDER";
			public const string OutboundReplyToAddress = "REPLY_TO_ADDRESS";
			public const string OutboundUseLocalSMTP = "OUTBOUND_MAIL_USE_LOCAL_SMTP";
			public const string OutboundMailServer = "OUTBOUND_MAIL_SERVER";
			public const string OutboundUsername = "OUTBOUND_MAIL_USER_NAME";
			public const string OutboundPassword = "OUTBOUND_MAIL_PASSWORD";
			public const string OutboundUseSMTPAuthentication = "OUTBOUND_MAIL_USE_SMTP_AUTHENTICATION";
			public const string OutboundPortNumber = "OUTBOUND_MAIL_PORT_NUMBER";
			public const string AppendAdditionalAddressesToOTN = "APPEND_ADDITIONAL_EMAIL_ADDRESSES_TO_OTN";
			public const string AccessProtocol = "ACCESS_PROTOCOL";
			public const string RouteMethod = "LOAD_BALANCED_ROUTE_METHOD";
			public const string DefaultPriority = "DEFAULT_PRIORITY";
			public const string OutboundMailConnectionEncryptionType = "OUTBOUND_MAIL_CONNECTION_ENCRYPTION_TYPE";
			/// <summary>
			/// The six ID_ constants from here down are foreign key columns. Their navigation
			/// prefixes in property paths are DefaultOwnerGroup, RouteGroup, RouteLocation,
			/// DefaultStatus, DefaultMapping and DefaultOwner. Each column name becomes part of a
			/// join alias, for example GROUPS__ID_DEFAULT_OWNER_GROUP.
			/// </summary>
			public const string DefaultOwnerGroupIdentifier = "ID_DEFAULT_OWNER_GROUP";
			public const string RouteGroupIdentifier = "ID_LOAD_BALANCED_ROUTE_GROUP";
			public const string RouteLocationIdentifier = "ID_LOAD_BALANCED_ROUTE_LOCATION";
			public const string DefaultStatusIdentifier = "ID_DEFAULT_INCIDENT_STATUS";
			public const string DefaultMappingIdentifier = "ID_DEFAULT_MAPPING";
			public const string DefaultOwnerIdentifier = "ID_DEFAULT_OWNER";

			#region ResolvePropertyName(string valueContainingPropertyName, string tableAlias) Method
			/// <summary>
			/// Turns an expression that starts with a property name into SQL by replacing that name
			/// with alias.COLUMN. For a dotted path, the prefix is stripped and the rest is
			/// resolved by the related type's definitions against the alias that
			/// AddJoinsForPropertyName gives the same join. The resolved text is only valid in a
			/// query that also carries those joins.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A null or empty alias falls back to the table name, so a top-level call yields
				// EMAIL_SERVER_ACCOUNTS.COLUMN.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				// The dot is built once here and prefixed to the column in each scalar branch
				// below.
				string tableAliasWithDot = tableAlias + ".";

				// For DefaultOwnerGroup.Name, the prefix is removed and Name is resolved by the
				// group definitions against alias GROUPS__ID_DEFAULT_OWNER_GROUP.
				// AddJoinsForPropertyName creates the join under exactly that alias.
				if (valueContainingPropertyName.StartsWith("DefaultOwnerGroup."))
				{
					// Replace removes every occurrence of the prefix in the string, not only the
					// leading one.
					valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultOwnerGroup.", string.Empty);
					return GroupProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "GROUPS", DefaultOwnerGroupIdentifier));
				}

				// RouteGroup also targets GROUPS, but through ID_LOAD_BALANCED_ROUTE_GROUP, which
				// gives the alias GROUPS__ID_LOAD_BALANCED_ROUTE_GROUP. Because the two group
				// links get different aliases, one query can reference both without a clash.
				if (valueContainingPropertyName.StartsWith("RouteGroup."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("RouteGroup.", string.Empty);
					return GroupProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "GROUPS", RouteGroupIdentifier));
				}

				// Location paths resolve against the alias
				// LOCATIONS__ID_LOAD_BALANCED_ROUTE_LOCATION.
				if (valueContainingPropertyName.StartsWith("RouteLocation."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("RouteLocation.", string.Empty);
					return LocationProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "LOCATIONS", RouteLocationIdentifier));
				}

				// DefaultStatus paths resolve against the INCIDENT_STATUSES join, aliased
				// INCIDENT_STATUSES__ID_DEFAULT_INCIDENT_STATUS.
				if (valueContainingPropertyName.StartsWith("DefaultStatus."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultStatus.", string.Empty);
					return IncidentStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "INCIDENT_STATUSES", DefaultStatusIdentifier));
				}

				// DefaultMapping paths resolve against the alias
				// URGENCY_IMPACT_MAPPING__ID_DEFAULT_MAPPING.
				if (valueContainingPropertyName.StartsWith("DefaultMapping."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultMapping.", string.Empty);
					return UrgencyImpactMappingProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "URGENCY_IMPACT_MAPPING", DefaultMappingIdentifier));
				}

				// A DefaultOwnerGroup. path does not match this test, because a G rather than a
				// dot follows DefaultOwner. Owner paths resolve against the alias
				// REPS__ID_DEFAULT_OWNER.
				if (valueContainingPropertyName.StartsWith("DefaultOwner."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultOwner.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", DefaultOwnerIdentifier));
				}

				// A scalar property matches when the value equals its name or starts with the name
				// followed by a space, so "Identifier DESC" matches here. With the default alias,
				// Identifier becomes EMAIL_SERVER_ACCOUNTS.ID.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", tableAliasWithDot + Identifier);
				}

				// Because of the trailing-space test, ServerName and Username do not match here
				// even though they end in Name. "Name DESC" becomes EMAIL_SERVER_ACCOUNTS.NAME
				// DESC.
				if (valueContainingPropertyName.Equals("Name") || valueContainingPropertyName.StartsWith("Name "))
				{
					return valueContainingPropertyName.Replace("Name", tableAliasWithDot + Name);
				}

				// Only the property token is rewritten and the rest of the expression is kept as
				// written: "Active = 1" with alias T becomes "T.ACTIVE = 1".
				if (valueContainingPropertyName.Equals("Active") || valueContainingPropertyName.StartsWith("Active "))
				{
					return valueContainingPropertyName.Replace("Active", tableAliasWithDot + Active);
				}

				if (valueContainingPropertyName.Equals("UseSSL") || valueContainingPropertyName.StartsWith("UseSSL "))
				{
					return valueContainingPropertyName.Replace("UseSSL", tableAliasWithDot + UseSSL);
				}

				if (valueContainingPropertyName.Equals("ServerName") || valueContainingPropertyName.StartsWith("ServerName "))
				{
					return valueContainingPropertyName.Replace("ServerName", tableAliasWithDot + ServerName);
				}

				// Username is tested before OutboundUsername. OutboundUsername does not start with
				// "Username", so it falls through to its own branch further down.
				if (valueContainingPropertyName.Equals("Username") || valueContainingPropertyName.StartsWith("Username "))
				{
					return valueContainingPropertyName.Replace("Username", tableAliasWithDot + Username);
				}

				// The same start-of-string rule keeps OutboundPassword out of this branch.
				if (valueContainingPropertyName.Equals("Password") || valueContainingPropertyName.StartsWith("Password "))
				{
					return valueContainingPropertyName.Replace("Password", tableAliasWithDot + Password);
				}

				if (valueContainingPropertyName.Equals("PortNumber") || valueContainingPropertyName.StartsWith("PortNumber "))
				{
					return valueContainingPropertyName.Replace("PortNumber", tableAliasWithDot + PortNumber);
				}

				if (valueContainingPropertyName.Equals("ConnectionTimeout") || valueContainingPropertyName.StartsWith("ConnectionTimeout "))
				{
					return valueContainingPropertyName.Replace("ConnectionTimeout", tableAliasWithDot + ConnectionTimeout);
				}

				if (valueContainingPropertyName.Equals("AttachAlternateVersion") || valueContainingPropertyName.StartsWith("AttachAlternateVersion "))
				{
					return valueContainingPropertyName.Replace("AttachAlternateVersion", tableAliasWithDot + AttachAlternateVersion);
				}

				if (valueContainingPropertyName.Equals("IncludeSubject") || valueContainingPropertyName.StartsWith("IncludeSubject "))
				{
					return valueContainingPropertyName.Replace("IncludeSubject", tableAliasWithDot + IncludeSubject);
				}

				if (valueContainingPropertyName.Equals("IncludeBody") || valueContainingPropertyName.StartsWith("IncludeBody "))
				{
					return valueContainingPropertyName.Replace("IncludeBody", tableAliasWithDot + IncludeBody);
				}

				// Here the property token and the column differ: EnableEUDAccess becomes
				// alias.ENABLE_EUD_ACCESS_FOR_EMAIL_CREATED_CUSTOMER.
				if (valueContainingPropertyName.Equals("EnableEUDAccess") || valueContainingPropertyName.StartsWith("EnableEUDAccess "))
				{
					return valueContainingPropertyName.Replace("EnableEUDAccess", tableAliasWithDot + EnableEUDAccess);
				}

				// UpdateHistoryOnExistingWorkItem maps to ENABLE_UPDATE_EXISTING_WORK_ITEM,
				// another case where the property name does not predict the column.
				if (valueContainingPropertyName.Equals("UpdateHistoryOnExistingWorkItem") || valueContainingPropertyName.StartsWith("UpdateHistoryOnExistingWorkItem "))
				{
					return valueContainingPropertyName.Replace("UpdateHistoryOnExistingWorkItem", tableAliasWithDot + UpdateHistoryOnExistingWorkItem);
				}

				if (valueContainingPropertyName.Equals("SendIncidentUpdateNotificationToAssignee") || valueContainingPropertyName.StartsWith("SendIncidentUpdateNotificationToAssignee "))
				{
					return valueContainingPropertyName.Replace("SendIncidentUpdateNotificationToAssignee", tableAliasWithDot + SendIncidentUpdateNotificationToAssignee);
				}

				if (valueContainingPropertyName.Equals("SendIncidentUpdateNotificationToSender") || valueContainingPropertyName.StartsWith("SendIncidentUpdateNotificationToSender "))
				{
					return valueContainingPropertyName.Replace("SendIncidentUpdateNotificationToSender", tableAliasWithDot + SendIncidentUpdateNotificationToSender);
				}

				// OutboundReplyToAddress resolves to alias.REPLY_TO_ADDRESS, without the
				// OUTBOUND_MAIL_ prefix that the neighbouring outbound columns carry.
				if (valueContainingPropertyName.Equals("OutboundReplyToAddress") || valueContainingPropertyName.StartsWith("OutboundReplyToAddress "))
				{
					return valueContainingPropertyName.Replace("OutboundReplyToAddress", tableAliasWithDot + OutboundReplyToAddress);
				}

				if (valueContainingPropertyName.Equals("OutboundUseLocalSMTP") || valueContainingPropertyName.StartsWith("OutboundUseLocalSMTP "))
				{
					return valueContainingPropertyName.Replace("OutboundUseLocalSMTP", tableAliasWithDot + OutboundUseLocalSMTP);
				}

				if (valueContainingPropertyName.Equals("OutboundMailServer") || valueContainingPropertyName.StartsWith("OutboundMailServer "))
				{
					return valueContainingPropertyName.Replace("OutboundMailServer", tableAliasWithDot + OutboundMailServer);
				}

				if (valueContainingPropertyName.Equals("OutboundUsername") || valueContainingPropertyName.StartsWith("OutboundUsername "))
				{
					return valueContainingPropertyName.Replace("OutboundUsername", tableAliasWithDot + OutboundUsername);
				}

				if (valueContainingPropertyName.Equals("OutboundPassword") || valueContainingPropertyName.StartsWith("OutboundPassword "))
				{
					return valueContainingPropertyName.Replace("OutboundPassword", tableAliasWithDot + OutboundPassword);
				}

				if (valueContainingPropertyName.Equals("OutboundUseSMTPAuthentication") || valueContainingPropertyName.StartsWith("OutboundUseSMTPAuthentication "))
				{
					return valueContainingPropertyName.Replace("OutboundUseSMTPAuthentication", tableAliasWithDot + OutboundUseSMTPAuthentication);
				}

				if (valueContainingPropertyName.Equals("OutboundPortNumber") || valueContainingPropertyName.StartsWith("OutboundPortNumber "))
				{
					return valueContainingPropertyName.Replace("OutboundPortNumber", tableAliasWithDot + OutboundPortNumber);
				}

				if (valueContainingPropertyName.Equals("AppendAdditionalAddressesToOTN") || valueContainingPropertyName.StartsWith("AppendAdditionalAddressesToOTN "))
				{
					return valueContainingPropertyName.Replace("AppendAdditionalAddressesToOTN", tableAliasWithDot + AppendAdditionalAddressesToOTN);
				}

				// The enum-backed properties from here down resolve to Int32 columns, so a filter
				// on them compares against the stored integer values.
				if (valueContainingPropertyName.Equals("AccessProtocol") || valueContainingPropertyName.StartsWith("AccessProtocol "))
				{
					return valueContainingPropertyName.Replace("AccessProtocol", tableAliasWithDot + AccessProtocol);
				}

				// RouteMethod resolves to alias.LOAD_BALANCED_ROUTE_METHOD.
				if (valueContainingPropertyName.Equals("RouteMethod") || valueContainingPropertyName.StartsWith("RouteMethod "))
				{
					return valueContainingPropertyName.Replace("RouteMethod", tableAliasWithDot + RouteMethod);
				}

				if (valueContainingPropertyName.Equals("DefaultPriority") || valueContainingPropertyName.StartsWith("DefaultPriority "))
				{
					return valueContainingPropertyName.Replace("DefaultPriority", tableAliasWithDot + DefaultPriority);
				}

				if (valueContainingPropertyName.Equals("OutboundMailConnectionEncryptionType") || valueContainingPropertyName.StartsWith("OutboundMailConnectionEncryptionType "))
				{
					return valueContainingPropertyName.Replace("OutboundMailConnectionEncryptionType", tableAliasWithDot + OutboundMailConnectionEncryptionType);
				}

				// Reached for any name not listed above. That includes the foreign key properties
				// under their own names, such as DefaultOwnerGroupIdentifier, and tokens followed
				// by something other than a space, such as "Name=1". The message echoes the
				// expression that failed.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
			#endregion

			#region AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias) Method
			/// <summary>
			/// Adds the JOIN clauses that a dotted property path needs, appending them to the
			/// caller's shared joins list. Each alias is joined at most once. For some prefixes the
			/// rest of the path is passed to the related definitions, so deeper paths add their own
			/// joins against this join's alias. A name with no known prefix adds nothing and raises
			/// no error.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				// The alias defaults to the table name, so a top-level join's ON clause compares
				// EMAIL_SERVER_ACCOUNTS.<foreign key> with the joined alias's ID.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				// The anonymous delegates below capture this variable. Each delegate reads the
				// value set just before it runs, so the duplicate check compares against the
				// current alias.
				string joinTableAlias = null;

				// These are separate if blocks rather than else-if. Once a branch strips its
				// prefix, the later tests run against the shortened name.
				if (valueContainingPropertyName.StartsWith("DefaultOwnerGroup."))
				{
					joinTableAlias = string.Format("{0}__{1}", "GROUPS", DefaultOwnerGroupIdentifier);

					// TrueForAll returns true for an empty list, so the first call adds the join.
					// Later calls skip it when an existing entry already contains this alias text.
					if (joins.TrueForAll(delegate(string value)
					{
						return !value.Contains(joinTableAlias);
					}))
					{
						// With innerJoin false and the default alias, this yields " LEFT OUTER
						// JOIN GROUPS AS GROUPS__ID_DEFAULT_OWNER_GROUP ON
						// EMAIL_SERVER_ACCOUNTS.ID_DEFAULT_OWNER_GROUP =
						// GROUPS__ID_DEFAULT_OWNER_GROUP.ID".
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "GROUPS", joinTableAlias, tableAlias, DefaultOwnerGroupIdentifier, Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultOwnerGroup.", string.Empty);
					// The group definitions receive this join's alias as their parent, so a longer
					// path continues with joins hung off GROUPS__ID_DEFAULT_OWNER_GROUP. The same
					// joins list and innerJoin flag are passed down.
					GroupProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("RouteGroup."))
				{
					// The route group gets its own alias, so it can be joined alongside the
					// default owner group in the same statement.
					joinTableAlias = string.Format("{0}__{1}", "GROUPS", RouteGroupIdentifier);

					if (joins.TrueForAll(delegate(string value)
					{
						return !value.Contains(joinTableAlias);
					}))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "GROUPS", joinTableAlias, tableAlias, RouteGroupIdentifier, Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("RouteGroup.", string.Empty);
					GroupProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				// For route locations the LOCATIONS join is added, and the rest of the path is not
				// handed on from here.
				if (valueContainingPropertyName.StartsWith("RouteLocation."))
				{
					joinTableAlias = string.Format("{0}__{1}", "LOCATIONS", RouteLocationIdentifier);

					if (joins.TrueForAll(delegate(string value)
					{
						return !value.Contains(joinTableAlias);
					}))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "LOCATIONS", joinTableAlias, tableAlias, RouteLocationIdentifier, Identifier));
					}
				}

				// As with RouteLocation, this block adds only the INCIDENT_STATUSES join itself.
				if (valueContainingPropertyName.StartsWith("DefaultStatus."))
				{
					joinTableAlias = string.Format("{0}__{1}", "INCIDENT_STATUSES", DefaultStatusIdentifier);

					if (joins.TrueForAll(delegate(string value)
					{
						return !value.Contains(joinTableAlias);
					}))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "INCIDENT_STATUSES", joinTableAlias, tableAlias, DefaultStatusIdentifier, Identifier));
					}
				}

				// The mapping join links ID_DEFAULT_MAPPING to the mapping table's ID under alias
				// URGENCY_IMPACT_MAPPING__ID_DEFAULT_MAPPING.
				if (valueContainingPropertyName.StartsWith("DefaultMapping."))
				{
					joinTableAlias = string.Format("{0}__{1}", "URGENCY_IMPACT_MAPPING", DefaultMappingIdentifier);

					if (joins.TrueForAll(delegate(string value)
					{
						return !value.Contains(joinTableAlias);
					}))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "URGENCY_IMPACT_MAPPING", joinTableAlias, tableAlias, DefaultMappingIdentifier, Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultMapping.", string.Empty);
					// The mapping definitions continue the path from the mapping alias, sharing
					// the same joins list.
					UrgencyImpactMappingProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				// The owner join links ID_DEFAULT_OWNER to REPS.ID under alias
				// REPS__ID_DEFAULT_OWNER, and the rest of the path then goes to the support
				// representative definitions.
				if (valueContainingPropertyName.StartsWith("DefaultOwner."))
				{
					joinTableAlias = string.Format("{0}__{1}", "REPS", DefaultOwnerIdentifier);

					if (joins.TrueForAll(delegate(string value)
					{
						return !value.Contains(joinTableAlias);
					}))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, DefaultOwnerIdentifier, Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultOwner.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
			#endregion

			#region Columns

			/// <summary>
			/// Each descriptor holds a column name, a parameter type and, for strings, a size. The
			/// provider passes these to DataAccessService.AddParameter when binding values for that
			/// column.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);
			/// <summary>
			/// String columns are ANSI with a size of 50, except the reply-to address below.
			/// </summary>
			public static readonly ColumnInfo NameColumn = new ColumnInfo(Name, ParameterType.AnsiString, 50);
			public static readonly ColumnInfo ActiveColumn = new ColumnInfo(Active, ParameterType.Boolean);
			public static readonly ColumnInfo UseSSLColumn = new ColumnInfo(UseSSL, ParameterType.Boolean);
			public static readonly ColumnInfo ServerNameColumn = new ColumnInfo(ServerName, ParameterType.AnsiString, 50);
			public static readonly ColumnInfo UsernameColumn = new ColumnInfo(Username, ParameterType.AnsiString, 50);
			public static readonly ColumnInfo PasswordColumn = new ColumnInfo(Password, ParameterType.AnsiString, 50);
			public static readonly ColumnInfo PortNumberColumn = new ColumnInfo(PortNumber, ParameterType.Int32);
			public static readonly ColumnInfo ConnectionTimeoutColumn = new ColumnInfo(ConnectionTimeout, ParameterType.Int32);
			public static readonly ColumnInfo AttachAlternateVersionColumn = new ColumnInfo(AttachAlternateVersion, ParameterType.Boolean);
			public static readonly ColumnInfo IncludeSubjectColumn = new ColumnInfo(IncludeSubject, ParameterType.Boolean);
			public static readonly ColumnInfo IncludeBodyColumn = new ColumnInfo(IncludeBody, ParameterType.Boolean);
			public static readonly ColumnInfo EnableEUDAccessColumn = new ColumnInfo(EnableEUDAccess, ParameterType.Boolean);
			public static readonly ColumnInfo UpdateHistoryOnExistingWorkItemColumn = new ColumnInfo(UpdateHistoryOnExistingWorkItem, ParameterType.Boolean);
			public static readonly ColumnInfo SendIncidentUpdateNotificationToAssigneeColumn = new ColumnInfo(SendIncidentUpdateNotificationToAssignee, ParameterType.Boolean);
			public static readonly ColumnInfo SendIncidentUpdateNotificationToSenderColumn = new ColumnInfo(SendIncidentUpdateNotificationToSender, ParameterType.Boolean);
			/// <summary>
			/// This is the longest string column in the set, sized 125.
			/// </summary>
			public static readonly ColumnInfo OutboundReplyToAddressColumn = new ColumnInfo(OutboundReplyToAddress, ParameterType.AnsiString, 125);
			public static readonly ColumnInfo OutboundUseLocalSMTPColumn = new ColumnInfo(OutboundUseLocalSMTP, ParameterType.Boolean);
			public static readonly ColumnInfo OutboundMailServerColumn = new ColumnInfo(OutboundMailServer, ParameterType.AnsiString, 50);
			public static readonly ColumnInfo OutboundUsernameColumn = new ColumnInfo(OutboundUsername, ParameterType.AnsiString, 50);
			public static readonly ColumnInfo OutboundPasswordColumn = new ColumnInfo(OutboundPassword, ParameterType.AnsiString, 50);
			public static readonly ColumnInfo OutboundUseSMTPAuthenticationColumn = new ColumnInfo(OutboundUseSMTPAuthentication, ParameterType.Boolean);
			public static readonly ColumnInfo OutboundPortNumberColumn = new ColumnInfo(OutboundPortNumber, ParameterType.Int32);
			public static readonly ColumnInfo AppendAdditionalAddressesToOTNColumn = new ColumnInfo(AppendAdditionalAddressesToOTN, ParameterType.Boolean);
			/// <summary>
			/// Enum-valued properties are stored as Int32. The provider casts the enum to int when
			/// binding and casts the int back to the enum when reading.
			/// </summary>
			public static readonly ColumnInfo AccessProtocolColumn = new ColumnInfo(AccessProtocol, ParameterType.Int32);
			public static readonly ColumnInfo RouteMethodColumn = new ColumnInfo(RouteMethod, ParameterType.Int32);
			public static readonly ColumnInfo DefaultPriorityColumn = new ColumnInfo(DefaultPriority, ParameterType.Int32);
			public static readonly ColumnInfo OutboundMailConnectionEncryptionTypeColumn = new ColumnInfo(OutboundMailConnectionEncryptionType, ParameterType.Int32);
			/// <summary>
			/// Foreign keys are bound as the Int32 identifier of the related entity, or as DBNull
			/// when no related row is linked.
			/// </summary>
			public static readonly ColumnInfo DefaultOwnerGroupIdentifierColumn = new ColumnInfo(DefaultOwnerGroupIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo RouteGroupIdentifierColumn = new ColumnInfo(RouteGroupIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo RouteLocationIdentifierColumn = new ColumnInfo(RouteLocationIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo DefaultStatusIdentifierColumn = new ColumnInfo(DefaultStatusIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo DefaultMappingIdentifierColumn = new ColumnInfo(DefaultMappingIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo DefaultOwnerIdentifierColumn = new ColumnInfo(DefaultOwnerIdentifier, ParameterType.Int32);
			#endregion
		}
		#endregion
	}
}
