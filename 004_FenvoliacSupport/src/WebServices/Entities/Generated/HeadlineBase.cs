/*
 * Abstract field-only base for a headline: an identifier, message and details text, an expiration
 * date starting at MinValue, and an audience starting at HeadlineAudience.Null.
 */
#region

using System;
using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	public abstract class HeadlineBase
	{
		public int Identifier;

		public string Message;

		public string Details;

		public DateTime ExpirationDate = DateTime.MinValue;

		public HeadlineAudience Audience = HeadlineAudience.Null;
	}
}
