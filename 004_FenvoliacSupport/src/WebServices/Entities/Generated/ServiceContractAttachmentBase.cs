/*
 * Abstract field-only base for a service contract attachment: file name, type and integer size,
 * raw file bytes, and a creation date.
 */
#region

using System;
using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	public abstract class ServiceContractAttachmentBase
	{
		public int Identifier;

		public string FileName;

		public string FileType;

		public int FileSize;

		public byte[] FileData;

		public DateTime CreatedDate = DateTime.MinValue;
	}
}
