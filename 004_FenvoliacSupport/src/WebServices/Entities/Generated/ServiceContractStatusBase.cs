/*
 * Abstract field-only base for a service contract status: an identifier, a label, an integer
 * position, a separate EudLabel and a ServiceContractStatusTypes value.
 */
#region

using System;
using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	public abstract class ServiceContractStatusBase
	{
		public int Identifier;

		public string Label;

		public int Position;

		public string EudLabel;

		public ServiceContractStatusTypes Type;
	}
}
