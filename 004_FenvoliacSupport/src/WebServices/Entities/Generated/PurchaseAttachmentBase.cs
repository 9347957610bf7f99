/*
 * Abstract field-only base for a purchase attachment: file name, type and integer size, a number,
 * raw file bytes, and a creation date defaulting to MinValue.
 */
#region

using System;
using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	public abstract class PurchaseAttachmentBase
	{
		public int Identifier;

		public string FileName;

		public string FileType;

		public int FileSize;

		public string Number;

		public byte[] FileData;

		public DateTime CreatedDate = DateTime.MinValue;
	}
}
