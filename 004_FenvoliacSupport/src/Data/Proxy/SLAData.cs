/*
 * Holds one SLA's settings as public fields, which SLAProxyService.SaveSLA copies one by one into
 * SAVE_SLA parameters. The fields fall into groups: event notification flags, four AR levels and
 * four IP levels (each with an exceed threshold, a warning interval and two notify flags), close
 * settings, and a start and end time for each weekday.
 */
using System;
using System.Data.SqlClient;

namespace Fenvolia.cSupport.Data.Proxy
{
	public class SLAData
	{
		public int ID;
		public string Name;
		public bool IsDefault;
		public SLAEscalationType Type;
		public int DaysEnabled;
		public int NotifyOnRepCreate;
		public int NotifyOnCustCreate;
		public int NotifyOnEmailReceive;
		public int NotifyOnReopen;
		public int NotifyOnRoute;
		public int NotifyOnCustWorkHistorySave;
		public SLAAutoReassignRoutingType ARRoutingType;
		public int AR1ExceedSLAThreshold;
		public int NotifyOnAR1ExceedSLA;
		public int AR1WarningInterval;
		public int NotifyOnAR1Warning;
		public int AR2ExceedSLAThreshold;
		public int NotifyOnAR2ExceedSLA;
		public int AR2WarningInterval;
		public int NotifyOnAR2Warning;
		public int AR3ExceedSLAThreshold;
		public int NotifyOnAR3ExceedSLA;
		public int AR3WarningInterval;
		public int NotifyOnAR3Warning;
		public int AR4ExceedSLAThreshold;
		public int NotifyOnAR4ExceedSLA;
		public int AR4WarningInterval;
		public int NotifyOnAR4Warning;
		public int IP1ExceedSLAThreshold;
		public int NotifyOnIP1ExceedSLA;
		public int IP1WarningInterval;
		public int NotifyOnIP1Warning;
		public int IP2ExceedSLAThreshold;
		public int NotifyOnIP2ExceedSLA;
		public int IP2WarningInterval;
		public int NotifyOnIP2Warning;
		public int IP3ExceedSLAThreshold;
		public int NotifyOnIP3ExceedSLA;
		public int IP3WarningInterval;
		public int NotifyOnIP3Warning;
		public int IP4ExceedSLAThreshold;
		public int NotifyOnIP4ExceedSLA;
		public int IP4WarningInterval;
		public int NotifyOnIP4Warning;
		/// <summary>
		/// Has no matching field for the AR levels or for IP1 to IP3.
		/// </summary>
		public int MaxIP4Timestamps;
		public int NotifyOnClose;
		public int CloseExceedSLAThreshold;
		public int NotifyOnCloseExceedSLA;
		public int CloseWarningInterval;
		public int NotifyOnCloseWarning;
		/// <summary>
		/// Sent as a one-character NChar parameter, as are IsDefault and RequireApproval.
		/// </summary>
		public bool SendResolutionToCustOnClose;
		public int SunStartTime;
		public int SunEndTime;
		public int MonStartTime;
		public int MonEndTime;
		public int TueStartTime;
		public int TueEndTime;
		public int WedStartTime;
		public int WedEndTime;
		public int ThuStartTime;
		public int ThuEndTime;
		public int FriStartTime;
		public int FriEndTime;
		public int SatStartTime;
		public int SatEndTime;
		public bool RequireApproval;
	}
}
