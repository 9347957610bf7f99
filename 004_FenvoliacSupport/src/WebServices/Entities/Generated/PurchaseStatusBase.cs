/*
 * Abstract field-only base for a purchase status: an identifier, a label, an integer position, a
 * separate EudLabel and a PurchaseStatusTypes value.
 */
#region

using System;
using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	public abstract class PurchaseStatusBase
	{
		public int Identifier;

		public string Label;

		public int Position;

		public string EudLabel;

		public PurchaseStatusTypes Type;
	}
}
