/*
 * Writes one system slot row for an asset through INSERT_SYSTEM_SLOT and returns the identifier
 * the procedure reports. Coded properties travel twice, as a number and as text, while the plain
 * strings travel once. After execution the return code is read from a return-value slot. The
 * parameter list is cleared whether the call succeeds or throws.
 */
using System;
using Fenvolia.Data.Access;
using Fenvolia.cAsset.Facade.Schema.Hardware;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
	internal class SystemSlotProxyService : DataProxyService
	{
		public SystemSlotProxyService()
		{
		}
		
		public Int32 Insert(Int32 assetIdentifier, SystemSlot item)
		{
			Int32 identifier = 0;

			try
			{
				das.AddParameter("@ID_ASSET", System.Data.ParameterDirection.Input, ParameterType.Int32, 4, assetIdentifier);

				
				// CurrentUsage, MaxDataWidth and Number each bind Value as Int32 of size 4, plus
				// Text as a matching _STRING Memo.
				das.AddParameter("@CURRENT_USAGE", System.Data.ParameterDirection.Input, ParameterType.Int32, 4, item.CurrentUsage.Value);
				das.AddParameter("@CURRENT_USAGE_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.CurrentUsage.Text);
				
				das.AddParameter("@MAX_DATA_WIDTH", System.Data.ParameterDirection.Input, ParameterType.Int32, 4, item.MaxDataWidth.Value);
				das.AddParameter("@MAX_DATA_WIDTH_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.MaxDataWidth.Text);
				
				das.AddParameter("@NUMBER", System.Data.ParameterDirection.Input, ParameterType.Int32, 4, item.Number.Value);
				das.AddParameter("@NUMBER_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.Number.Text);
				
				das.AddParameter("@SLOT_DESIGNATION_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.SlotDesignation.Value);
				
				das.AddParameter("@STATUS_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.Status.Value);
				
				// Hot-plug support is the only Boolean here and is sent with size 1, alongside its
				// text form.
				das.AddParameter("@SUPPORTS_HOT_PLUG", System.Data.ParameterDirection.Input, ParameterType.Boolean, 1, item.SupportsHotPlug.Value);
				das.AddParameter("@SUPPORTS_HOT_PLUG_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.SupportsHotPlug.Text);
				
				das.AddParameter("@TAG_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.Tag.Value);
				

				das.AddParameter("@return", System.Data.ParameterDirection.ReturnValue, ParameterType.Int32, 4);

				das.Execute(System.Data.CommandType.StoredProcedure, "INSERT_SYSTEM_SLOT");
				das.GetParameterValue("@return", out identifier);
				das.ClearParameters();

				if (identifier <= 0)
					return identifier;
			}
			catch (Exception)
			{
				// Any exception during binding, execution or reading yields -1 instead of
				// propagating.
				return -1;
			}
			finally
			{
				das.ClearParameters();
			}

			return identifier;
		}

	}
}
