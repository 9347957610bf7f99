/*
 * Converts a data-layer purchase status into the web-service status with one explicit cast that
 * copies identifier, labels and position unchanged.
 */
using System;

using Fenvolia.cSupport.WebServices.Entities.Generated;
using cSupport = Fenvolia.cSupport.Entities.Generated;

namespace Fenvolia.cSupport.WebServices.Entities
{
	[Serializable]
	public class PurchaseStatus : PurchaseStatusBase
	{
		#region Operators (1) 

		public static explicit operator PurchaseStatus(Fenvolia.cSupport.Entities.PurchaseStatus PurchaseStatusEntity)
		{
			PurchaseStatus retobj = new PurchaseStatus();

			#region Simple Types

			retobj.Identifier = PurchaseStatusEntity.Identifier;
			retobj.Label = PurchaseStatusEntity.Label;
			retobj.Position = PurchaseStatusEntity.Position;
			retobj.EudLabel = PurchaseStatusEntity.EudLabel;
			// The type enum is converted by its numeric value. Purchase's converter later replaces
			// a blank EudLabel.
			retobj.Type = (PurchaseStatusTypes)(int)PurchaseStatusEntity.Type;
			#endregion

			return retobj;
		}
		#endregion
	}
}
