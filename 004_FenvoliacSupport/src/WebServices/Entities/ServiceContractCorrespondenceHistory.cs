/*
 * Converts a persisted service contract correspondence-history record into its web-service form by
 * copying the identifier, creation date and entry text into a new object; it mirrors the
 * audit-history conversion and reads no related objects.
 */
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.WebServices.Entities
{
	public class ServiceContractCorrespondenceHistory : Fenvolia.cSupport.WebServices.Entities.Generated.ServiceContractCorrespondenceHistoryBase
	{
		public static explicit operator ServiceContractCorrespondenceHistory(Fenvolia.cSupport.Entities.ServiceContractCorrespondenceHistory serviceContractCorrespondenceHistoryEntity)
		{
			ServiceContractCorrespondenceHistory serviceContractCorrespondenceHistoryBo = new ServiceContractCorrespondenceHistory();
			serviceContractCorrespondenceHistoryBo.Identifier = serviceContractCorrespondenceHistoryEntity.Identifier;			
			serviceContractCorrespondenceHistoryBo.CreatedDate = serviceContractCorrespondenceHistoryEntity.CreatedDate;
			serviceContractCorrespondenceHistoryBo.Entry = serviceContractCorrespondenceHistoryEntity.Entry;
			
			
			return serviceContractCorrespondenceHistoryBo;
		}
	}
}
