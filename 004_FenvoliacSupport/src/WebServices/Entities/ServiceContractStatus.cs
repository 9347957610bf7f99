/*
 * Converts a persisted service contract status into its web-service form, copying identifier,
 * label, position and EudLabel as they are and mapping Type by numeric value, so both enums must
 * keep matching values. The ServiceContract conversion may replace the copied EudLabel afterwards.
 */
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.WebServices.Entities
{
	public class ServiceContractStatus : Fenvolia.cSupport.WebServices.Entities.Generated.ServiceContractStatusBase
	{
	    public static explicit operator ServiceContractStatus(Fenvolia.cSupport.Entities.ServiceContractStatus serviceContractStatusEntity)
		{
			
			ServiceContractStatus serviceContractStatusBo = new ServiceContractStatus();
			serviceContractStatusBo.Identifier = serviceContractStatusEntity.Identifier;
			serviceContractStatusBo.Label = serviceContractStatusEntity.Label;
			serviceContractStatusBo.Position = serviceContractStatusEntity.Position;
			serviceContractStatusBo.EudLabel = serviceContractStatusEntity.EudLabel;
			serviceContractStatusBo.Type = (ServiceContractStatusTypes)(int)serviceContractStatusEntity.Type;

			return serviceContractStatusBo;
		}
	}
}
