/*
 * Abstract field-only base for a service contract. It holds number, custom number, name and
 * comments, used and duration counts, duration start and end, and a creation date. It also holds a
 * contract type starting at Null, a duration count type and a status.
 */
#region

using System;
using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	public abstract class ServiceContractBase
	{
		public int Identifier;

		public string Number;

		public string CustomNumber;

		public string Comments;

		public int UsedCount;

		public int DurationCount;

		public string Name;

		public DateTime DurationStart = DateTime.MinValue;

		public DateTime DurationEnd = DateTime.MinValue;

		public DateTime CreatedDate = DateTime.MinValue;

		public ServiceContractType ContractType = ServiceContractType.Null;

		public DurationCountType DurationCountType;

		public ServiceContractStatus Status;
	}
}
