/*
 * Stores one installed software title for an asset through INSERT_SOFTWARE_TITLE and returns the
 * identifier the procedure reports. The text properties are bound as Memo strings and the install
 * date through a helper. The return code is then read from a return-value slot. Errors become -1,
 * and the parameters are cleared on every exit.
 */
using System;
using Fenvolia.Data.Access;
using Fenvolia.cAsset.Facade.Schema.Software;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
	internal class SoftwareTitleProxyService : DataProxyService
	{
		public SoftwareTitleProxyService()
		{
		}
		
		public Int32 Insert(Int32 assetIdentifier, SoftwareTitle item)
		{
			Int32 identifier = 0;

			try
			{
				das.AddParameter("@ID_ASSET", System.Data.ParameterDirection.Input, ParameterType.Int32, 4, assetIdentifier);

				
				das.AddParameter("@NAME_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.Name.Value);
				
				das.AddParameter("@VERSION_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.Version.Value);
				
				das.AddParameter("@URL_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.Url.Value);
				
				das.AddParameter("@PUBLISHER_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.Publisher.Value);
				
				das.AddParameter("@COMMENTS_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.Comments.Value);
				
				// The install date goes through the inherited AddInputParameter helper with 1
				// January 1900 as its third argument, unlike the string fields.
				AddInputParameter("@INSTALL_DATE", (System.DateTime)item.InstallDate.Value, new System.DateTime(1900, 01, 01));
				
				das.AddParameter("@INSTALL_LOCATION_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.InstallLocation.Value);
				

				das.AddParameter("@return", System.Data.ParameterDirection.ReturnValue, ParameterType.Int32, 4);

				das.Execute(System.Data.CommandType.StoredProcedure, "INSERT_SOFTWARE_TITLE");
				das.GetParameterValue("@return", out identifier);
				das.ClearParameters();

				// Zero or negative codes from the procedure are returned unchanged, just as
				// positive identifiers are.
				if (identifier <= 0)
					return identifier;
			}
			catch (Exception)
			{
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
