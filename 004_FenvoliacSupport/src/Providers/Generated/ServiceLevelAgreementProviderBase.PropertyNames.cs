/*
 * Maps a service level agreement property name, optionally followed by a space and further text
 * such as a sort direction or a comparison, to a column reference qualified by a table alias. The
 * one method first checks six dotted prefixes that lead into approval cycle records. For those it
 * hands the rest of the string to the approval cycle provider's resolver, with an alias built from
 * a fixed text plus one of this table's identifier members. Any other input goes through a fixed
 * chain of column checks in source order, and the first match is rewritten. Input that matches
 * nothing ends in a NotSupportedException.
 */
using System;
using System.Data.SqlTypes;

namespace Fenvolia.cSupport.Providers.Generated
{
	internal abstract partial class ServiceLevelAgreementProviderBase : ProviderBase
	{
	#region DataDefinitionsBase
		
		internal partial class DataDefinitionsBase
		{
			/// <summary>
			/// Returns the input with its property name replaced by the alias, a period and the
			/// value of the member that has the same name. Text after the name is kept, except for
			/// any later occurrence of the name itself. The input must begin with the property name
			/// exactly and with the same case, so 'name' or ' Name' (with a leading space) falls
			/// through to the exception. A null input throws from the first StartsWith call before
			/// any branch is tried. Each call tests the branches in order until one returns, so an
			/// unknown name runs through every check first.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// Set the default value for the table alias if its not supplied.
				if(string.IsNullOrEmpty(tableAlias))
				{
					// Only a null or empty alias falls back to the Table member. A whitespace
					// alias such as ' ' is kept as given and yields ' .' in front of every column.
					tableAlias = ServiceLevelAgreementProviderBase.DataDefinitionsBase.Table;
				}
				
				// This is built once so that every branch below prefixes its column the same way.
				// The alias is expected without its own period, because 's.' would produce 's..'
				// here. Example: alias 's' gives 's.', and 'Name' then becomes 's.' followed by
				// the Name member's value.
				string aliasAndPeriod = tableAlias + ".";

				#region Table ApprovalCycles Property
				// Dotted paths into related approval cycle records are handled before the column
				// checks. The trailing period in each prefix means the bare word
				// 'ApprovalCycleToRunFirst' is not treated as a path. It is not among the column
				// checks either, so it reaches the exception.
				if(valueContainingPropertyName.StartsWith("ApprovalCycleToRunFirst."))
				{
					// Replace removes every occurrence of the prefix, not only the leading one, so
					// trailing text that repeats the prefix is stripped as well. Example:
					// 'ApprovalCycleToRunFirst.Name DESC' becomes 'Name DESC' before it is passed
					// on.
					valueContainingPropertyName = valueContainingPropertyName.Replace("ApprovalCycleToRunFirst.", string.Empty);
					// The remainder is resolved by the approval cycle provider against an alias
					// made of 'APPROVAL_CYCLES__' and the ApprovalCycleToRunFirstIdentifier
					// member. The same approval cycle column therefore gets a different alias for
					// each of the six links. The returned text names that alias and only fits a
					// query that introduces it. Whatever that resolver returns or throws is passed
					// straight back to the caller.
					return Fenvolia.cSupport.Providers.Generated.ApprovalCycleProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, "APPROVAL_CYCLES__" + ApprovalCycleToRunFirstIdentifier);
				}

				// Same pattern for the entity-check-default link. Its alias differs only in the
				// identifier member appended, which keeps it apart from the first-run and last-run
				// cycle aliases.
				if(valueContainingPropertyName.StartsWith("ApprovalCycleEntityCheckDefault."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ApprovalCycleEntityCheckDefault.", string.Empty);
					return Fenvolia.cSupport.Providers.Generated.ApprovalCycleProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, "APPROVAL_CYCLES__" + ApprovalCycleEntityCheckDefaultIdentifier);
				}

				// Same handling for the last-run cycle link, with its own identifier member in the
				// alias.
				if(valueContainingPropertyName.StartsWith("ApprovalCycleToRunLast."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ApprovalCycleToRunLast.", string.Empty);
					return Fenvolia.cSupport.Providers.Generated.ApprovalCycleProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, "APPROVAL_CYCLES__" + ApprovalCycleToRunLastIdentifier);
				}

				// The Change forms are separate keys, not the unprefixed ones with extra text.
				// 'ChangeApprovalCycleToRunFirst.X' does not start with
				// 'ApprovalCycleToRunFirst.', so the checks above never catch it, and the order of
				// these blocks does not affect matching.
				if(valueContainingPropertyName.StartsWith("ChangeApprovalCycleToRunFirst."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ChangeApprovalCycleToRunFirst.", string.Empty);
					return Fenvolia.cSupport.Providers.Generated.ApprovalCycleProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, "APPROVAL_CYCLES__" + ChangeApprovalCycleToRunFirstIdentifier);
				}

				// Here the alias is built from the ChangeApprovalCycleEntityCheckDefaultIdentifier
				// member.
				if(valueContainingPropertyName.StartsWith("ChangeApprovalCycleEntityCheckDefault."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ChangeApprovalCycleEntityCheckDefault.", string.Empty);
					return Fenvolia.cSupport.Providers.Generated.ApprovalCycleProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, "APPROVAL_CYCLES__" + ChangeApprovalCycleEntityCheckDefaultIdentifier);
				}

				// This is the last of the six links. Any other dotted path, such as a column of
				// this table written after a period, fails every column check below and ends at
				// the exception.
				if(valueContainingPropertyName.StartsWith("ChangeApprovalCycleToRunLast."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ChangeApprovalCycleToRunLast.", string.Empty);
					return Fenvolia.cSupport.Providers.Generated.ApprovalCycleProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, "APPROVAL_CYCLES__" + ChangeApprovalCycleToRunLastIdentifier);
				}

				#endregion

				#region Table SERVICE_LEVEL_AGREEMENTS Properties

				// Each column check accepts the exact name, or the name followed by a single space
				// and more text. The space requirement stops a longer name that merely begins with
				// this one, such as 'IdentifierX', from matching here. A tab, an equals sign or
				// any other separator directly after the name is not accepted.
				if(valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					 // Worked example: alias 's' and input 'Identifier DESC' return 's.' plus the
					 // Identifier member's value plus ' DESC'. Because Replace rewrites every
					 // occurrence, 'Identifier = Identifier' has both sides qualified.
					 return valueContainingPropertyName.Replace("Identifier", (aliasAndPeriod + Identifier));
				}

				// 'Names' fails both tests and continues down the chain. No branch declares that
				// key, so it ends in the exception.
				if(valueContainingPropertyName.Equals("Name") || valueContainingPropertyName.StartsWith("Name "))
				{
					 return valueContainingPropertyName.Replace("Name", (aliasAndPeriod + Name));
				}

				// Example: with no alias supplied, 'IsDefault = 1' returns the Table member's
				// value, a period, the IsDefault member's value and ' = 1'.
				if(valueContainingPropertyName.Equals("IsDefault") || valueContainingPropertyName.StartsWith("IsDefault "))
				{
					 return valueContainingPropertyName.Replace("IsDefault", (aliasAndPeriod + IsDefault));
				}

				// There are fourteen weekday checks, a start time and an end time for each day
				// from Sunday to Saturday, all using the same pattern. No name among them is
				// another name followed by a space, so their order does not change which branch
				// matches.
				if(valueContainingPropertyName.Equals("SundayStartTime") || valueContainingPropertyName.StartsWith("SundayStartTime "))
				{
					 return valueContainingPropertyName.Replace("SundayStartTime", (aliasAndPeriod + SundayStartTime));
				}

				// Example: alias 't' and 'SundayEndTime >= @end' return 't.', the SundayEndTime
				// member's value and ' >= @end'. The parameter text is passed through untouched.
				if(valueContainingPropertyName.Equals("SundayEndTime") || valueContainingPropertyName.StartsWith("SundayEndTime "))
				{
					 return valueContainingPropertyName.Replace("SundayEndTime", (aliasAndPeriod + SundayEndTime));
				}

				if(valueContainingPropertyName.Equals("MondayStartTime") || valueContainingPropertyName.StartsWith("MondayStartTime "))
				{
					 return valueContainingPropertyName.Replace("MondayStartTime", (aliasAndPeriod + MondayStartTime));
				}

				if(valueContainingPropertyName.Equals("MondayEndTime") || valueContainingPropertyName.StartsWith("MondayEndTime "))
				{
					 return valueContainingPropertyName.Replace("MondayEndTime", (aliasAndPeriod + MondayEndTime));
				}

				// A lowercase 'tuesdayStartTime' is not matched, because both Equals and
				// StartsWith here compare case-sensitively.
				if(valueContainingPropertyName.Equals("TuesdayStartTime") || valueContainingPropertyName.StartsWith("TuesdayStartTime "))
				{
					 return valueContainingPropertyName.Replace("TuesdayStartTime", (aliasAndPeriod + TuesdayStartTime));
				}

				if(valueContainingPropertyName.Equals("TuesdayEndTime") || valueContainingPropertyName.StartsWith("TuesdayEndTime "))
				{
					 return valueContainingPropertyName.Replace("TuesdayEndTime", (aliasAndPeriod + TuesdayEndTime));
				}

				if(valueContainingPropertyName.Equals("WednesdayStartTime") || valueContainingPropertyName.StartsWith("WednesdayStartTime "))
				{
					 return valueContainingPropertyName.Replace("WednesdayStartTime", (aliasAndPeriod + WednesdayStartTime));
				}

				if(valueContainingPropertyName.Equals("WednesdayEndTime") || valueContainingPropertyName.StartsWith("WednesdayEndTime "))
				{
					 return valueContainingPropertyName.Replace("WednesdayEndTime", (aliasAndPeriod + WednesdayEndTime));
				}

				if(valueContainingPropertyName.Equals("ThursdayStartTime") || valueContainingPropertyName.StartsWith("ThursdayStartTime "))
				{
					 return valueContainingPropertyName.Replace("ThursdayStartTime", (aliasAndPeriod + ThursdayStartTime));
				}

				if(valueContainingPropertyName.Equals("ThursdayEndTime") || valueContainingPropertyName.StartsWith("ThursdayEndTime "))
				{
					 return valueContainingPropertyName.Replace("ThursdayEndTime", (aliasAndPeriod + ThursdayEndTime));
				}

				if(valueContainingPropertyName.Equals("FridayStartTime") || valueContainingPropertyName.StartsWith("FridayStartTime "))
				{
					 return valueContainingPropertyName.Replace("FridayStartTime", (aliasAndPeriod + FridayStartTime));
				}

				if(valueContainingPropertyName.Equals("FridayEndTime") || valueContainingPropertyName.StartsWith("FridayEndTime "))
				{
					 return valueContainingPropertyName.Replace("FridayEndTime", (aliasAndPeriod + FridayEndTime));
				}

				if(valueContainingPropertyName.Equals("SaturdayStartTime") || valueContainingPropertyName.StartsWith("SaturdayStartTime "))
				{
					 return valueContainingPropertyName.Replace("SaturdayStartTime", (aliasAndPeriod + SaturdayStartTime));
				}

				if(valueContainingPropertyName.Equals("SaturdayEndTime") || valueContainingPropertyName.StartsWith("SaturdayEndTime "))
				{
					 return valueContainingPropertyName.Replace("SaturdayEndTime", (aliasAndPeriod + SaturdayEndTime));
				}

				// A long flag name must still be followed by a space when more text comes after
				// it. 'IncludeResolutionInClosureNotification=1', written without a space, falls
				// through to the exception.
				if(valueContainingPropertyName.Equals("IncludeResolutionInClosureNotification") || valueContainingPropertyName.StartsWith("IncludeResolutionInClosureNotification "))
				{
					 return valueContainingPropertyName.Replace("IncludeResolutionInClosureNotification", (aliasAndPeriod + IncludeResolutionInClosureNotification));
				}

				// Priority settings come as threshold and warning-interval pairs for low, medium,
				// high and emergency. 'ChangeLowPriorityThreshold' is not caught here because it
				// does not start with 'LowPriorityThreshold'; it has its own branch further down.
				if(valueContainingPropertyName.Equals("LowPriorityThreshold") || valueContainingPropertyName.StartsWith("LowPriorityThreshold "))
				{
					 return valueContainingPropertyName.Replace("LowPriorityThreshold", (aliasAndPeriod + LowPriorityThreshold));
				}

				if(valueContainingPropertyName.Equals("LowPriorityWarningInterval") || valueContainingPropertyName.StartsWith("LowPriorityWarningInterval "))
				{
					 return valueContainingPropertyName.Replace("LowPriorityWarningInterval", (aliasAndPeriod + LowPriorityWarningInterval));
				}

				// 'MediumPriorityThreshold ASC' and 'MediumPriorityThreshold' both match here.
				// 'MediumPriorityThresholds' does not, and since no later branch declares it, it
				// ends in the exception.
				if(valueContainingPropertyName.Equals("MediumPriorityThreshold") || valueContainingPropertyName.StartsWith("MediumPriorityThreshold "))
				{
					 return valueContainingPropertyName.Replace("MediumPriorityThreshold", (aliasAndPeriod + MediumPriorityThreshold));
				}

				if(valueContainingPropertyName.Equals("MediumPriorityWarningInterval") || valueContainingPropertyName.StartsWith("MediumPriorityWarningInterval "))
				{
					 return valueContainingPropertyName.Replace("MediumPriorityWarningInterval", (aliasAndPeriod + MediumPriorityWarningInterval));
				}

				if(valueContainingPropertyName.Equals("HighPriorityThreshold") || valueContainingPropertyName.StartsWith("HighPriorityThreshold "))
				{
					 return valueContainingPropertyName.Replace("HighPriorityThreshold", (aliasAndPeriod + HighPriorityThreshold));
				}

				if(valueContainingPropertyName.Equals("HighPriorityWarningInterval") || valueContainingPropertyName.StartsWith("HighPriorityWarningInterval "))
				{
					 return valueContainingPropertyName.Replace("HighPriorityWarningInterval", (aliasAndPeriod + HighPriorityWarningInterval));
				}

				if(valueContainingPropertyName.Equals("EmergencyPriorityThreshold") || valueContainingPropertyName.StartsWith("EmergencyPriorityThreshold "))
				{
					 return valueContainingPropertyName.Replace("EmergencyPriorityThreshold", (aliasAndPeriod + EmergencyPriorityThreshold));
				}

				if(valueContainingPropertyName.Equals("EmergencyPriorityWarningInterval") || valueContainingPropertyName.StartsWith("EmergencyPriorityWarningInterval "))
				{
					 return valueContainingPropertyName.Replace("EmergencyPriorityWarningInterval", (aliasAndPeriod + EmergencyPriorityWarningInterval));
				}

				// The key is compared letter for letter as written,
				// 'EmergencyPriorityMaxEscalaions', so a caller must pass that exact spelling. The
				// column comes from the member with the same name.
				if(valueContainingPropertyName.Equals("EmergencyPriorityMaxEscalaions") || valueContainingPropertyName.StartsWith("EmergencyPriorityMaxEscalaions "))
				{
					 return valueContainingPropertyName.Replace("EmergencyPriorityMaxEscalaions", (aliasAndPeriod + EmergencyPriorityMaxEscalaions));
				}

				// Four auto-route levels follow, each with a threshold and a warning interval. The
				// ordinal word at the start of each name keeps every key distinct.
				if(valueContainingPropertyName.Equals("FirstAutoRouteThreshold") || valueContainingPropertyName.StartsWith("FirstAutoRouteThreshold "))
				{
					 return valueContainingPropertyName.Replace("FirstAutoRouteThreshold", (aliasAndPeriod + FirstAutoRouteThreshold));
				}

				if(valueContainingPropertyName.Equals("FirstAutoRouteWarningInterval") || valueContainingPropertyName.StartsWith("FirstAutoRouteWarningInterval "))
				{
					 return valueContainingPropertyName.Replace("FirstAutoRouteWarningInterval", (aliasAndPeriod + FirstAutoRouteWarningInterval));
				}

				// 'SecondAutoRouteThreshold' cannot collide with 'ChangeSecondAutoRouteThreshold',
				// which is tested later, because StartsWith compares from the first character.
				if(valueContainingPropertyName.Equals("SecondAutoRouteThreshold") || valueContainingPropertyName.StartsWith("SecondAutoRouteThreshold "))
				{
					 return valueContainingPropertyName.Replace("SecondAutoRouteThreshold", (aliasAndPeriod + SecondAutoRouteThreshold));
				}

				if(valueContainingPropertyName.Equals("SecondAutoRouteWarningInterval") || valueContainingPropertyName.StartsWith("SecondAutoRouteWarningInterval "))
				{
					 return valueContainingPropertyName.Replace("SecondAutoRouteWarningInterval", (aliasAndPeriod + SecondAutoRouteWarningInterval));
				}

				if(valueContainingPropertyName.Equals("ThirdAutoRouteThreshold") || valueContainingPropertyName.StartsWith("ThirdAutoRouteThreshold "))
				{
					 return valueContainingPropertyName.Replace("ThirdAutoRouteThreshold", (aliasAndPeriod + ThirdAutoRouteThreshold));
				}

				if(valueContainingPropertyName.Equals("ThirdAutoRouteWarningInterval") || valueContainingPropertyName.StartsWith("ThirdAutoRouteWarningInterval "))
				{
					 return valueContainingPropertyName.Replace("ThirdAutoRouteWarningInterval", (aliasAndPeriod + ThirdAutoRouteWarningInterval));
				}

				if(valueContainingPropertyName.Equals("FourthAutoRouteThreshold") || valueContainingPropertyName.StartsWith("FourthAutoRouteThreshold "))
				{
					 return valueContainingPropertyName.Replace("FourthAutoRouteThreshold", (aliasAndPeriod + FourthAutoRouteThreshold));
				}

				if(valueContainingPropertyName.Equals("FourthAutoRouteWarningInterval") || valueContainingPropertyName.StartsWith("FourthAutoRouteWarningInterval "))
				{
					 return valueContainingPropertyName.Replace("FourthAutoRouteWarningInterval", (aliasAndPeriod + FourthAutoRouteWarningInterval));
				}

				// The Change-prefixed settings start here and mirror the unprefixed ones above,
				// each mapped to its own member. Every key from here on begins with 'Change', so
				// none of the earlier column checks can have taken it.
				if(valueContainingPropertyName.Equals("ChangeLowPriorityThreshold") || valueContainingPropertyName.StartsWith("ChangeLowPriorityThreshold "))
				{
					 return valueContainingPropertyName.Replace("ChangeLowPriorityThreshold", (aliasAndPeriod + ChangeLowPriorityThreshold));
				}

				if(valueContainingPropertyName.Equals("ChangeLowPriorityWarningInterval") || valueContainingPropertyName.StartsWith("ChangeLowPriorityWarningInterval "))
				{
					 return valueContainingPropertyName.Replace("ChangeLowPriorityWarningInterval", (aliasAndPeriod + ChangeLowPriorityWarningInterval));
				}

				if(valueContainingPropertyName.Equals("ChangeMediumPriorityThreshold") || valueContainingPropertyName.StartsWith("ChangeMediumPriorityThreshold "))
				{
					 return valueContainingPropertyName.Replace("ChangeMediumPriorityThreshold", (aliasAndPeriod + ChangeMediumPriorityThreshold));
				}

				if(valueContainingPropertyName.Equals("ChangeMediumPriorityWarningInterval") || valueContainingPropertyName.StartsWith("ChangeMediumPriorityWarningInterval "))
				{
					 return valueContainingPropertyName.Replace("ChangeMediumPriorityWarningInterval", (aliasAndPeriod + ChangeMediumPriorityWarningInterval));
				}

				// Example: 'ChangeHighPriorityThreshold > 4' returns the alias, a period, the
				// ChangeHighPriorityThreshold member's value and ' > 4'.
				if(valueContainingPropertyName.Equals("ChangeHighPriorityThreshold") || valueContainingPropertyName.StartsWith("ChangeHighPriorityThreshold "))
				{
					 return valueContainingPropertyName.Replace("ChangeHighPriorityThreshold", (aliasAndPeriod + ChangeHighPriorityThreshold));
				}

				if(valueContainingPropertyName.Equals("ChangeHighPriorityWarningInterval") || valueContainingPropertyName.StartsWith("ChangeHighPriorityWarningInterval "))
				{
					 return valueContainingPropertyName.Replace("ChangeHighPriorityWarningInterval", (aliasAndPeriod + ChangeHighPriorityWarningInterval));
				}

				if(valueContainingPropertyName.Equals("ChangeEmergencyPriorityThreshold") || valueContainingPropertyName.StartsWith("ChangeEmergencyPriorityThreshold "))
				{
					 return valueContainingPropertyName.Replace("ChangeEmergencyPriorityThreshold", (aliasAndPeriod + ChangeEmergencyPriorityThreshold));
				}

				if(valueContainingPropertyName.Equals("ChangeEmergencyPriorityWarningInterval") || valueContainingPropertyName.StartsWith("ChangeEmergencyPriorityWarningInterval "))
				{
					 return valueContainingPropertyName.Replace("ChangeEmergencyPriorityWarningInterval", (aliasAndPeriod + ChangeEmergencyPriorityWarningInterval));
				}

				// The same spelling rule as the unprefixed emergency escalation key applies:
				// callers must pass 'ChangeEmergencyPriorityMaxEscalaions' exactly.
				if(valueContainingPropertyName.Equals("ChangeEmergencyPriorityMaxEscalaions") || valueContainingPropertyName.StartsWith("ChangeEmergencyPriorityMaxEscalaions "))
				{
					 return valueContainingPropertyName.Replace("ChangeEmergencyPriorityMaxEscalaions", (aliasAndPeriod + ChangeEmergencyPriorityMaxEscalaions));
				}

				// These are the Change auto-route levels one to four, each with a threshold and a
				// warning interval.
				if(valueContainingPropertyName.Equals("ChangeFirstAutoRouteThreshold") || valueContainingPropertyName.StartsWith("ChangeFirstAutoRouteThreshold "))
				{
					 return valueContainingPropertyName.Replace("ChangeFirstAutoRouteThreshold", (aliasAndPeriod + ChangeFirstAutoRouteThreshold));
				}

				if(valueContainingPropertyName.Equals("ChangeFirstAutoRouteWarningInterval") || valueContainingPropertyName.StartsWith("ChangeFirstAutoRouteWarningInterval "))
				{
					 return valueContainingPropertyName.Replace("ChangeFirstAutoRouteWarningInterval", (aliasAndPeriod + ChangeFirstAutoRouteWarningInterval));
				}

				if(valueContainingPropertyName.Equals("ChangeSecondAutoRouteThreshold") || valueContainingPropertyName.StartsWith("ChangeSecondAutoRouteThreshold "))
				{
					 return valueContainingPropertyName.Replace("ChangeSecondAutoRouteThreshold", (aliasAndPeriod + ChangeSecondAutoRouteThreshold));
				}

				if(valueContainingPropertyName.Equals("ChangeSecondAutoRouteWarningInterval") || valueContainingPropertyName.StartsWith("ChangeSecondAutoRouteWarningInterval "))
				{
					 return valueContainingPropertyName.Replace("ChangeSecondAutoRouteWarningInterval", (aliasAndPeriod + ChangeSecondAutoRouteWarningInterval));
				}

				if(valueContainingPropertyName.Equals("ChangeThirdAutoRouteThreshold") || valueContainingPropertyName.StartsWith("ChangeThirdAutoRouteThreshold "))
				{
					 return valueContainingPropertyName.Replace("ChangeThirdAutoRouteThreshold", (aliasAndPeriod + ChangeThirdAutoRouteThreshold));
				}

				if(valueContainingPropertyName.Equals("ChangeThirdAutoRouteWarningInterval") || valueContainingPropertyName.StartsWith("ChangeThirdAutoRouteWarningInterval "))
				{
					 return valueContainingPropertyName.Replace("ChangeThirdAutoRouteWarningInterval", (aliasAndPeriod + ChangeThirdAutoRouteWarningInterval));
				}

				if(valueContainingPropertyName.Equals("ChangeFourthAutoRouteThreshold") || valueContainingPropertyName.StartsWith("ChangeFourthAutoRouteThreshold "))
				{
					 return valueContainingPropertyName.Replace("ChangeFourthAutoRouteThreshold", (aliasAndPeriod + ChangeFourthAutoRouteThreshold));
				}

				if(valueContainingPropertyName.Equals("ChangeFourthAutoRouteWarningInterval") || valueContainingPropertyName.StartsWith("ChangeFourthAutoRouteWarningInterval "))
				{
					 return valueContainingPropertyName.Replace("ChangeFourthAutoRouteWarningInterval", (aliasAndPeriod + ChangeFourthAutoRouteWarningInterval));
				}

				// Closure and acknowledgment settings each pair an exceeded threshold with a
				// warning interval.
				if(valueContainingPropertyName.Equals("ClosureExceededThreshold") || valueContainingPropertyName.StartsWith("ClosureExceededThreshold "))
				{
					 return valueContainingPropertyName.Replace("ClosureExceededThreshold", (aliasAndPeriod + ClosureExceededThreshold));
				}

				// 'ClosureWarningInterval' does not collide with 'ClosureWarningWhoToNotify'
				// further down, because each check needs the whole name before any space.
				if(valueContainingPropertyName.Equals("ClosureWarningInterval") || valueContainingPropertyName.StartsWith("ClosureWarningInterval "))
				{
					 return valueContainingPropertyName.Replace("ClosureWarningInterval", (aliasAndPeriod + ClosureWarningInterval));
				}

				if(valueContainingPropertyName.Equals("AcknowledgmentExceededThreshold") || valueContainingPropertyName.StartsWith("AcknowledgmentExceededThreshold "))
				{
					 return valueContainingPropertyName.Replace("AcknowledgmentExceededThreshold", (aliasAndPeriod + AcknowledgmentExceededThreshold));
				}

				if(valueContainingPropertyName.Equals("AcknowledgmentWarningInterval") || valueContainingPropertyName.StartsWith("AcknowledgmentWarningInterval "))
				{
					 return valueContainingPropertyName.Replace("AcknowledgmentWarningInterval", (aliasAndPeriod + AcknowledgmentWarningInterval));
				}

				// 'ApprovalRequired' and 'ChangeApprovalRequired' map to separate members. This
				// check cannot catch the second key, since it does not begin with
				// 'ApprovalRequired'.
				if(valueContainingPropertyName.Equals("ApprovalRequired") || valueContainingPropertyName.StartsWith("ApprovalRequired "))
				{
					 return valueContainingPropertyName.Replace("ApprovalRequired", (aliasAndPeriod + ApprovalRequired));
				}

				if(valueContainingPropertyName.Equals("ChangeApprovalRequired") || valueContainingPropertyName.StartsWith("ChangeApprovalRequired "))
				{
					 return valueContainingPropertyName.Replace("ChangeApprovalRequired", (aliasAndPeriod + ChangeApprovalRequired));
				}

				// Example: 'PendingDeletion = 0' with alias 'sla' returns 'sla.', the
				// PendingDeletion member's value and ' = 0'.
				if(valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion "))
				{
					 return valueContainingPropertyName.Replace("PendingDeletion", (aliasAndPeriod + PendingDeletion));
				}

				// The date-based warning intervals for scheduled implementation, review and due
				// dates follow the same rule: the exact name, or the name plus a space.
				if(valueContainingPropertyName.Equals("ScheduledImplementationDateWarningInterval") || valueContainingPropertyName.StartsWith("ScheduledImplementationDateWarningInterval "))
				{
					 return valueContainingPropertyName.Replace("ScheduledImplementationDateWarningInterval", (aliasAndPeriod + ScheduledImplementationDateWarningInterval));
				}

				if(valueContainingPropertyName.Equals("ReviewDateWarningInterval") || valueContainingPropertyName.StartsWith("ReviewDateWarningInterval "))
				{
					 return valueContainingPropertyName.Replace("ReviewDateWarningInterval", (aliasAndPeriod + ReviewDateWarningInterval));
				}

				if(valueContainingPropertyName.Equals("DueDateWarningInterval") || valueContainingPropertyName.StartsWith("DueDateWarningInterval "))
				{
					 return valueContainingPropertyName.Replace("DueDateWarningInterval", (aliasAndPeriod + DueDateWarningInterval));
				}

				// DaysOpen, EscalationType and RouteMethod are single settings with no Change
				// counterpart in this chain, so inputs such as 'ChangeEscalationType' reach the
				// exception.
				if(valueContainingPropertyName.Equals("DaysOpen") || valueContainingPropertyName.StartsWith("DaysOpen "))
				{
					 return valueContainingPropertyName.Replace("DaysOpen", (aliasAndPeriod + DaysOpen));
				}

				if(valueContainingPropertyName.Equals("EscalationType") || valueContainingPropertyName.StartsWith("EscalationType "))
				{
					 return valueContainingPropertyName.Replace("EscalationType", (aliasAndPeriod + EscalationType));
				}

				if(valueContainingPropertyName.Equals("RouteMethod") || valueContainingPropertyName.StartsWith("RouteMethod "))
				{
					 return valueContainingPropertyName.Replace("RouteMethod", (aliasAndPeriod + RouteMethod));
				}

				// The notification-list columns start here. The three incident-creation keys
				// differ only in their leading word, so each needs its own branch.
				if(valueContainingPropertyName.Equals("DesktopIncidentCreateWhoToNotify") || valueContainingPropertyName.StartsWith("DesktopIncidentCreateWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("DesktopIncidentCreateWhoToNotify", (aliasAndPeriod + DesktopIncidentCreateWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("EudIncidentCreateWhoToNotify") || valueContainingPropertyName.StartsWith("EudIncidentCreateWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("EudIncidentCreateWhoToNotify", (aliasAndPeriod + EudIncidentCreateWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("EmailIncidentCreateWhoToNotify") || valueContainingPropertyName.StartsWith("EmailIncidentCreateWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("EmailIncidentCreateWhoToNotify", (aliasAndPeriod + EmailIncidentCreateWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("IncidentRouteWhoToNotify") || valueContainingPropertyName.StartsWith("IncidentRouteWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("IncidentRouteWhoToNotify", (aliasAndPeriod + IncidentRouteWhoToNotify));
				}

				// 'CustomerHistoryAddWhoToNotify' is an incident-side key. The change side uses
				// the differently worded 'ChangeCustomerWorkHistoryAddWhoToNotify' further down,
				// and neither check matches the other's input.
				if(valueContainingPropertyName.Equals("CustomerHistoryAddWhoToNotify") || valueContainingPropertyName.StartsWith("CustomerHistoryAddWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("CustomerHistoryAddWhoToNotify", (aliasAndPeriod + CustomerHistoryAddWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("IncidentClosureWhoToNotify") || valueContainingPropertyName.StartsWith("IncidentClosureWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("IncidentClosureWhoToNotify", (aliasAndPeriod + IncidentClosureWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("IncidentReopenWhoToNotify") || valueContainingPropertyName.StartsWith("IncidentReopenWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("IncidentReopenWhoToNotify", (aliasAndPeriod + IncidentReopenWhoToNotify));
				}

				// Each priority has a main notification key and a warning notification key.
				// 'LowPriorityWarningWhoToNotify' is not caught by this check because the two
				// names diverge after 'LowPriority', so the order of the pair does not affect
				// matching.
				if(valueContainingPropertyName.Equals("LowPriorityWhoToNotify") || valueContainingPropertyName.StartsWith("LowPriorityWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("LowPriorityWhoToNotify", (aliasAndPeriod + LowPriorityWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("LowPriorityWarningWhoToNotify") || valueContainingPropertyName.StartsWith("LowPriorityWarningWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("LowPriorityWarningWhoToNotify", (aliasAndPeriod + LowPriorityWarningWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("MediumPriorityWhoToNotify") || valueContainingPropertyName.StartsWith("MediumPriorityWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("MediumPriorityWhoToNotify", (aliasAndPeriod + MediumPriorityWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("MediumPriorityWarningWhoToNotify") || valueContainingPropertyName.StartsWith("MediumPriorityWarningWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("MediumPriorityWarningWhoToNotify", (aliasAndPeriod + MediumPriorityWarningWhoToNotify));
				}

				// Example: 'HighPriorityWhoToNotify IS NULL' keeps ' IS NULL' after the qualified
				// column.
				if(valueContainingPropertyName.Equals("HighPriorityWhoToNotify") || valueContainingPropertyName.StartsWith("HighPriorityWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("HighPriorityWhoToNotify", (aliasAndPeriod + HighPriorityWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("HighPriorityWarningWhoToNotify") || valueContainingPropertyName.StartsWith("HighPriorityWarningWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("HighPriorityWarningWhoToNotify", (aliasAndPeriod + HighPriorityWarningWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("EmergencyPriorityWhoToNotify") || valueContainingPropertyName.StartsWith("EmergencyPriorityWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("EmergencyPriorityWhoToNotify", (aliasAndPeriod + EmergencyPriorityWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("EmergencyPriorityWarningWhoToNotify") || valueContainingPropertyName.StartsWith("EmergencyPriorityWarningWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("EmergencyPriorityWarningWhoToNotify", (aliasAndPeriod + EmergencyPriorityWarningWhoToNotify));
				}

				// These are the auto-route notification keys for levels one to four, each with a
				// main key and a warning key.
				if(valueContainingPropertyName.Equals("FirstAutoRouteWhoToNotify") || valueContainingPropertyName.StartsWith("FirstAutoRouteWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("FirstAutoRouteWhoToNotify", (aliasAndPeriod + FirstAutoRouteWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("FirstAutoRouteWarningWhoToNotify") || valueContainingPropertyName.StartsWith("FirstAutoRouteWarningWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("FirstAutoRouteWarningWhoToNotify", (aliasAndPeriod + FirstAutoRouteWarningWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("SecondAutoRouteWhoToNotify") || valueContainingPropertyName.StartsWith("SecondAutoRouteWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("SecondAutoRouteWhoToNotify", (aliasAndPeriod + SecondAutoRouteWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("SecondAutoRouteWarningWhoToNotify") || valueContainingPropertyName.StartsWith("SecondAutoRouteWarningWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("SecondAutoRouteWarningWhoToNotify", (aliasAndPeriod + SecondAutoRouteWarningWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("ThirdAutoRouteWhoToNotify") || valueContainingPropertyName.StartsWith("ThirdAutoRouteWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ThirdAutoRouteWhoToNotify", (aliasAndPeriod + ThirdAutoRouteWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("ThirdAutoRouteWarningWhoToNotify") || valueContainingPropertyName.StartsWith("ThirdAutoRouteWarningWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ThirdAutoRouteWarningWhoToNotify", (aliasAndPeriod + ThirdAutoRouteWarningWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("FourthAutoRouteWhoToNotify") || valueContainingPropertyName.StartsWith("FourthAutoRouteWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("FourthAutoRouteWhoToNotify", (aliasAndPeriod + FourthAutoRouteWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("FourthAutoRouteWarningWhoToNotify") || valueContainingPropertyName.StartsWith("FourthAutoRouteWarningWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("FourthAutoRouteWarningWhoToNotify", (aliasAndPeriod + FourthAutoRouteWarningWhoToNotify));
				}

				// The Change-prefixed notification keys mirror the incident ones above and map to
				// their own members.
				if(valueContainingPropertyName.Equals("ChangeLowPriorityWhoToNotify") || valueContainingPropertyName.StartsWith("ChangeLowPriorityWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ChangeLowPriorityWhoToNotify", (aliasAndPeriod + ChangeLowPriorityWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("ChangeLowPriorityWarningWhoToNotify") || valueContainingPropertyName.StartsWith("ChangeLowPriorityWarningWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ChangeLowPriorityWarningWhoToNotify", (aliasAndPeriod + ChangeLowPriorityWarningWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("ChangeMediumPriorityWhoToNotify") || valueContainingPropertyName.StartsWith("ChangeMediumPriorityWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ChangeMediumPriorityWhoToNotify", (aliasAndPeriod + ChangeMediumPriorityWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("ChangeMediumPriorityWarningWhoToNotify") || valueContainingPropertyName.StartsWith("ChangeMediumPriorityWarningWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ChangeMediumPriorityWarningWhoToNotify", (aliasAndPeriod + ChangeMediumPriorityWarningWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("ChangeHighPriorityWhoToNotify") || valueContainingPropertyName.StartsWith("ChangeHighPriorityWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ChangeHighPriorityWhoToNotify", (aliasAndPeriod + ChangeHighPriorityWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("ChangeHighPriorityWarningWhoToNotify") || valueContainingPropertyName.StartsWith("ChangeHighPriorityWarningWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ChangeHighPriorityWarningWhoToNotify", (aliasAndPeriod + ChangeHighPriorityWarningWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("ChangeEmergencyPriorityWhoToNotify") || valueContainingPropertyName.StartsWith("ChangeEmergencyPriorityWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ChangeEmergencyPriorityWhoToNotify", (aliasAndPeriod + ChangeEmergencyPriorityWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("ChangeEmergencyPriorityWarningWhoToNotify") || valueContainingPropertyName.StartsWith("ChangeEmergencyPriorityWarningWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ChangeEmergencyPriorityWarningWhoToNotify", (aliasAndPeriod + ChangeEmergencyPriorityWarningWhoToNotify));
				}

				// 'ChangeFirstAutoRouteWhoToNotify' maps through its member like the other levels;
				// only its warning key below uses literal text.
				if(valueContainingPropertyName.Equals("ChangeFirstAutoRouteWhoToNotify") || valueContainingPropertyName.StartsWith("ChangeFirstAutoRouteWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ChangeFirstAutoRouteWhoToNotify", (aliasAndPeriod + ChangeFirstAutoRouteWhoToNotify));
				}

				// Unlike its neighbours, this branch qualifies a literal column name rather than a
				// member value. Renaming that column means editing the text here and in the branch
				// below.
				if(valueContainingPropertyName.Equals("ChangeFirstAutoRouteWarningWhoToNotify") || valueContainingPropertyName.StartsWith("ChangeFirstAutoRouteWarningWhoToNotify "))
				{
					 // Example: alias 's' and 'ChangeFirstAutoRouteWarningWhoToNotify DESC' return
					 // 's.CHANGE_AR1_WARNING_NOTIFY_LIST DESC'.
					 return valueContainingPropertyName.Replace("ChangeFirstAutoRouteWarningWhoToNotify", (aliasAndPeriod + "CHANGE_AR1_WARNING_NOTIFY_LIST"));
				}

				// This second key, with 'Change' written twice, resolves to the same literal
				// column as the branch above, so both spellings reach one column. It is not caught
				// above because it does not start with 'ChangeFirstAutoRoute'.
				if(valueContainingPropertyName.Equals("ChangeChangeFirstAutoRouteWarningWhoToNotify") || valueContainingPropertyName.StartsWith("ChangeChangeFirstAutoRouteWarningWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ChangeChangeFirstAutoRouteWarningWhoToNotify", (aliasAndPeriod + "CHANGE_AR1_WARNING_NOTIFY_LIST"));
				}

				if(valueContainingPropertyName.Equals("ChangeSecondAutoRouteWhoToNotify") || valueContainingPropertyName.StartsWith("ChangeSecondAutoRouteWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ChangeSecondAutoRouteWhoToNotify", (aliasAndPeriod + ChangeSecondAutoRouteWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("ChangeSecondAutoRouteWarningWhoToNotify") || valueContainingPropertyName.StartsWith("ChangeSecondAutoRouteWarningWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ChangeSecondAutoRouteWarningWhoToNotify", (aliasAndPeriod + ChangeSecondAutoRouteWarningWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("ChangeThirdAutoRouteWhoToNotify") || valueContainingPropertyName.StartsWith("ChangeThirdAutoRouteWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ChangeThirdAutoRouteWhoToNotify", (aliasAndPeriod + ChangeThirdAutoRouteWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("ChangeThirdAutoRouteWarningWhoToNotify") || valueContainingPropertyName.StartsWith("ChangeThirdAutoRouteWarningWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ChangeThirdAutoRouteWarningWhoToNotify", (aliasAndPeriod + ChangeThirdAutoRouteWarningWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("ChangeFourthAutoRouteWhoToNotify") || valueContainingPropertyName.StartsWith("ChangeFourthAutoRouteWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ChangeFourthAutoRouteWhoToNotify", (aliasAndPeriod + ChangeFourthAutoRouteWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("ChangeFourthAutoRouteWarningWhoToNotify") || valueContainingPropertyName.StartsWith("ChangeFourthAutoRouteWarningWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ChangeFourthAutoRouteWarningWhoToNotify", (aliasAndPeriod + ChangeFourthAutoRouteWarningWhoToNotify));
				}

				// These are the closure and acknowledgment notification keys. Acknowledgment has
				// three lists, a main, an exceeded and a warning list, and each is checked
				// separately.
				if(valueContainingPropertyName.Equals("ClosureExceededWhoToNotify") || valueContainingPropertyName.StartsWith("ClosureExceededWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ClosureExceededWhoToNotify", (aliasAndPeriod + ClosureExceededWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("ClosureWarningWhoToNotify") || valueContainingPropertyName.StartsWith("ClosureWarningWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ClosureWarningWhoToNotify", (aliasAndPeriod + ClosureWarningWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("AcknowledgmentWhoToNotify") || valueContainingPropertyName.StartsWith("AcknowledgmentWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("AcknowledgmentWhoToNotify", (aliasAndPeriod + AcknowledgmentWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("AcknowledgmentExceededWhoToNotify") || valueContainingPropertyName.StartsWith("AcknowledgmentExceededWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("AcknowledgmentExceededWhoToNotify", (aliasAndPeriod + AcknowledgmentExceededWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("AcknowledgmentWarningWhoToNotify") || valueContainingPropertyName.StartsWith("AcknowledgmentWarningWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("AcknowledgmentWarningWhoToNotify", (aliasAndPeriod + AcknowledgmentWarningWhoToNotify));
				}

				// These are the converted and pending-assignment notification keys on the incident
				// side. Their Change counterparts come at the end of the chain.
				if(valueContainingPropertyName.Equals("ConvertedWhoToNotify") || valueContainingPropertyName.StartsWith("ConvertedWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ConvertedWhoToNotify", (aliasAndPeriod + ConvertedWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("ConvertedWarningWhoToNotify") || valueContainingPropertyName.StartsWith("ConvertedWarningWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ConvertedWarningWhoToNotify", (aliasAndPeriod + ConvertedWarningWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("PendingAssignmentWhoToNotify") || valueContainingPropertyName.StartsWith("PendingAssignmentWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("PendingAssignmentWhoToNotify", (aliasAndPeriod + PendingAssignmentWhoToNotify));
				}

				// The approval entity keys come in First, Second and Third order for incidents,
				// and again with a Change prefix. Each maps to its own member.
				if(valueContainingPropertyName.Equals("ApprovalEntityToCheckFirst") || valueContainingPropertyName.StartsWith("ApprovalEntityToCheckFirst "))
				{
					 return valueContainingPropertyName.Replace("ApprovalEntityToCheckFirst", (aliasAndPeriod + ApprovalEntityToCheckFirst));
				}

				if(valueContainingPropertyName.Equals("ApprovalEntityToCheckSecond") || valueContainingPropertyName.StartsWith("ApprovalEntityToCheckSecond "))
				{
					 return valueContainingPropertyName.Replace("ApprovalEntityToCheckSecond", (aliasAndPeriod + ApprovalEntityToCheckSecond));
				}

				if(valueContainingPropertyName.Equals("ApprovalEntityToCheckThird") || valueContainingPropertyName.StartsWith("ApprovalEntityToCheckThird "))
				{
					 return valueContainingPropertyName.Replace("ApprovalEntityToCheckThird", (aliasAndPeriod + ApprovalEntityToCheckThird));
				}

				if(valueContainingPropertyName.Equals("ChangeApprovalEntityToCheckFirst") || valueContainingPropertyName.StartsWith("ChangeApprovalEntityToCheckFirst "))
				{
					 return valueContainingPropertyName.Replace("ChangeApprovalEntityToCheckFirst", (aliasAndPeriod + ChangeApprovalEntityToCheckFirst));
				}

				if(valueContainingPropertyName.Equals("ChangeApprovalEntityToCheckSecond") || valueContainingPropertyName.StartsWith("ChangeApprovalEntityToCheckSecond "))
				{
					 return valueContainingPropertyName.Replace("ChangeApprovalEntityToCheckSecond", (aliasAndPeriod + ChangeApprovalEntityToCheckSecond));
				}

				if(valueContainingPropertyName.Equals("ChangeApprovalEntityToCheckThird") || valueContainingPropertyName.StartsWith("ChangeApprovalEntityToCheckThird "))
				{
					 return valueContainingPropertyName.Replace("ChangeApprovalEntityToCheckThird", (aliasAndPeriod + ChangeApprovalEntityToCheckThird));
				}

				// These are the Change lifecycle notification keys for creation, closure, work
				// history and reassignment, with customer variants for creation and work history.
				if(valueContainingPropertyName.Equals("ChangeCreationWhoToNotify") || valueContainingPropertyName.StartsWith("ChangeCreationWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ChangeCreationWhoToNotify", (aliasAndPeriod + ChangeCreationWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("ChangeCustomerCreationWhoToNotify") || valueContainingPropertyName.StartsWith("ChangeCustomerCreationWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ChangeCustomerCreationWhoToNotify", (aliasAndPeriod + ChangeCustomerCreationWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("ChangeClosedWhoToNotify") || valueContainingPropertyName.StartsWith("ChangeClosedWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ChangeClosedWhoToNotify", (aliasAndPeriod + ChangeClosedWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("ChangeWorkHistoryAddWhoToNotify") || valueContainingPropertyName.StartsWith("ChangeWorkHistoryAddWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ChangeWorkHistoryAddWhoToNotify", (aliasAndPeriod + ChangeWorkHistoryAddWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("ChangeCustomerWorkHistoryAddWhoToNotify") || valueContainingPropertyName.StartsWith("ChangeCustomerWorkHistoryAddWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ChangeCustomerWorkHistoryAddWhoToNotify", (aliasAndPeriod + ChangeCustomerWorkHistoryAddWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("ChangeReassignmentWhoToNotify") || valueContainingPropertyName.StartsWith("ChangeReassignmentWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ChangeReassignmentWhoToNotify", (aliasAndPeriod + ChangeReassignmentWhoToNotify));
				}

				// Scheduled implementation, review and due keys each come as a warning list and a
				// main list. Neither key of a pair starts with the other plus a space, so listing
				// the warning key first does not affect matching.
				if(valueContainingPropertyName.Equals("ScheduledImplementationWarningWhoToNotify") || valueContainingPropertyName.StartsWith("ScheduledImplementationWarningWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ScheduledImplementationWarningWhoToNotify", (aliasAndPeriod + ScheduledImplementationWarningWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("ScheduledImplementationWhoToNotify") || valueContainingPropertyName.StartsWith("ScheduledImplementationWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ScheduledImplementationWhoToNotify", (aliasAndPeriod + ScheduledImplementationWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("ReviewWarningWhoToNotify") || valueContainingPropertyName.StartsWith("ReviewWarningWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ReviewWarningWhoToNotify", (aliasAndPeriod + ReviewWarningWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("ReviewWhoToNotify") || valueContainingPropertyName.StartsWith("ReviewWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ReviewWhoToNotify", (aliasAndPeriod + ReviewWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("DueWarningWhoToNotify") || valueContainingPropertyName.StartsWith("DueWarningWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("DueWarningWhoToNotify", (aliasAndPeriod + DueWarningWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("DueWhoToNotify") || valueContainingPropertyName.StartsWith("DueWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("DueWhoToNotify", (aliasAndPeriod + DueWhoToNotify));
				}

				// 'ResultsRecordedWhoToNotify' has no warning counterpart in this chain.
				if(valueContainingPropertyName.Equals("ResultsRecordedWhoToNotify") || valueContainingPropertyName.StartsWith("ResultsRecordedWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ResultsRecordedWhoToNotify", (aliasAndPeriod + ResultsRecordedWhoToNotify));
				}

				// These are the Change-side converted keys, matching the incident keys earlier.
				if(valueContainingPropertyName.Equals("ChangeConvertedWhoToNotify") || valueContainingPropertyName.StartsWith("ChangeConvertedWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ChangeConvertedWhoToNotify", (aliasAndPeriod + ChangeConvertedWhoToNotify));
				}

				if(valueContainingPropertyName.Equals("ChangeConvertedWarningWhoToNotify") || valueContainingPropertyName.StartsWith("ChangeConvertedWarningWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ChangeConvertedWarningWhoToNotify", (aliasAndPeriod + ChangeConvertedWarningWhoToNotify));
				}


				// This is the last column check. A new property needs its own branch above the
				// throw, with its key spelled exactly as callers will pass it.
				if(valueContainingPropertyName.Equals("ChangePendingAssignmentWhoToNotify") || valueContainingPropertyName.StartsWith("ChangePendingAssignmentWhoToNotify "))
				{
					 return valueContainingPropertyName.Replace("ChangePendingAssignmentWhoToNotify", (aliasAndPeriod + ChangePendingAssignmentWhoToNotify));
				}
				#endregion
				// This is reached when no prefix or column check matched. The message embeds the
				// full input, including any trailing text, so 'Foo DESC' is reported as not found
				// in "Foo DESC". The failure is always thrown and never returned as a string.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
		}
		#endregion
	}
}
