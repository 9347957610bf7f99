/*
 * Converts a persisted service contract into its web-service form and adds two display strings.
 * The operator copies the scalar fields and maps both enums by numeric value. It converts the
 * status only when that status is loaded and not new, and then builds an HTML duration label from
 * the contract type.
 */
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.WebServices.Entities
{
	public class ServiceContract : Fenvolia.cSupport.WebServices.Entities.Generated.ServiceContractBase
	{
		/// <summary>
		/// StatusLabel stays null when the status is not loaded; DurationLabel is empty for
		/// unrecognized contract types.
		/// </summary>
		public string StatusLabel { get; set; }
		public string DurationLabel { get; set; }

		public static explicit operator ServiceContract(Fenvolia.cSupport.Entities.ServiceContract serviceContractEntity)
		{
			ServiceContract serviceContractBo = new ServiceContract();
			serviceContractBo.Identifier = serviceContractEntity.Identifier;
			
			serviceContractBo.Number = serviceContractEntity.Number;
			serviceContractBo.CustomNumber = serviceContractEntity.CustomNumber;
			serviceContractBo.Comments = serviceContractEntity.Comments;
			serviceContractBo.UsedCount = serviceContractEntity.UsedCount;
			serviceContractBo.DurationCount = serviceContractEntity.DurationCount;
			serviceContractBo.DurationStart = serviceContractEntity.DurationStart;
			serviceContractBo.DurationEnd = serviceContractEntity.DurationEnd;
			serviceContractBo.Name = serviceContractEntity.Name;
			serviceContractBo.CreatedDate = serviceContractEntity.CreatedDate;
			serviceContractBo.ContractType = (ServiceContractType)(int)serviceContractEntity.ContractType;
			serviceContractBo.DurationCountType = (DurationCountType)(int)serviceContractEntity.DurationCountType;

			if((serviceContractEntity.LoadSpan.Status.State != 0) && (!serviceContractEntity.Status.IsNew))
			{
				serviceContractBo.Status = (ServiceContractStatus)serviceContractEntity.Status;
				// A blank or whitespace-only EudLabel on the entity falls back to Label,
				// overriding the EudLabel copied by the status conversion; StatusLabel then
				// repeats the chosen text.
				serviceContractBo.Status.EudLabel = (serviceContractEntity.Status.EudLabel.Trim().Length == 0) ? serviceContractEntity.Status.Label : serviceContractEntity.Status.EudLabel;
				serviceContractBo.StatusLabel = serviceContractBo.Status.EudLabel;
			}

			serviceContractBo.DurationLabel = SetDurationLabel(serviceContractEntity);
			
			return serviceContractBo;
		}

		private static string SetDurationLabel(Fenvolia.cSupport.Entities.ServiceContract serviceContract) 
		{
			string durationLabel = string.Empty;

			// Switches on the numeric contract type, and any value other than 0, 1 or 2 returns
			// the empty string. The counts shown are the adjusted ones, not UsedCount and
			// DurationCount: type 1 with adjusted counts 3 and 10 gives "3 / 10 " followed by the
			// count type.
			switch ((int)serviceContract.ContractType)
			{
				case 0: // Calendar
					durationLabel = string.Format("Start: {0}<br />End: {1}", serviceContract.DurationStart, serviceContract.DurationEnd);
					break;
				case 1: // Tracker
					durationLabel = string.Format("{0} / {1} {2}", serviceContract.AdjustedUsedCount, serviceContract.AdjustedDurationCount, serviceContract.DurationCountType);
					break;
				case 2: // CalendarTracker
					durationLabel = string.Format("Count: {0} / {1} {2}<br />Start: {3}<br />End: {4}", serviceContract.AdjustedUsedCount, serviceContract.AdjustedDurationCount, serviceContract.DurationCountType, serviceContract.DurationStart, serviceContract.DurationEnd);
					break;
			}

			return durationLabel;
		}
	}
}
