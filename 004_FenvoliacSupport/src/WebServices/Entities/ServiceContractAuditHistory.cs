/*
 * Converts a persisted service contract audit-history record into its web-service form, copying
 * only the identifier, creation date and entry text into a new object built on every call; no
 * related objects are read.
 */
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.WebServices.Entities
{
	public class ServiceContractAuditHistory : Fenvolia.cSupport.WebServices.Entities.Generated.ServiceContractAuditHistoryBase
	{
	    public static explicit operator ServiceContractAuditHistory(Fenvolia.cSupport.Entities.ServiceContractAuditHistory serviceContractAuditHistoryEntity)
		{
					
			ServiceContractAuditHistory serviceContractAuditHistoryBo = new ServiceContractAuditHistory();
			serviceContractAuditHistoryBo.Identifier = serviceContractAuditHistoryEntity.Identifier;
			
			serviceContractAuditHistoryBo.CreatedDate = serviceContractAuditHistoryEntity.CreatedDate;
			serviceContractAuditHistoryBo.Entry = serviceContractAuditHistoryEntity.Entry;
			
			
			return serviceContractAuditHistoryBo;
		}
	}
}
