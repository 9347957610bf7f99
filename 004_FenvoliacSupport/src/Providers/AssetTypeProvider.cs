/*
 * Deletes and looks up single asset type records through the shared DataAccessService, binding
 * values as named parameters instead of splicing them into SQL. Each method adds its parameter,
 * then runs the command or the inherited Load. It clears the service's parameters in a finally
 * block, so a parameter added here is not left behind for a later command.
 */
using System;
using System.Data;
using System.Text;
using System.DirectoryServices;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	internal class AssetTypeProvider : AssetTypeProviderBase
	{

		#region Write Methods **************************
		/// <summary>
		/// Deletes the database record corresponding to the specified 
		/// AssetType.
		/// </summary>

		internal void Delete(Fenvolia.cSupport.Entities.AssetType assetType)
		{
			ValidateEntity(assetType, "assetType");
			string sql = @"DELETE FROM ASSET_TYPES WHERE ID = @identifier";

			try
			{
				// The record is matched only by the entity's Identifier; no other fields take part
				// in the delete.
				DataAccessService.AddParameter("@identifier", AssetTypeProviderBase.DataDefinitionsBase.IdentifierColumn, assetType.Identifier);
				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
            
		}

		#endregion


		#region Special Load Methods

		internal AssetType GetAssetTypeByName(AssetType type)
		{
			// Copies the incoming entity's load span, so the result is loaded to the same depth;
			// only the entity's Type value serves as the search key.
			AssetTypeLoadSpan loadSpan = new AssetTypeLoadSpan(type.LoadSpan);
			EntityQuery query = new EntityQuery();
			
			StringBuilder sqlClauses = new StringBuilder();
			sqlClauses.Append("TYPE");
			sqlClauses.Append(" = @type AND ");
			sqlClauses.Append("PENDING_DELETION");
			sqlClauses.Append(" != 1");

			query.CustomWhereCondition = sqlClauses.ToString();

			AssetType loadedType = null;
			// Any exception from binding or loading is swallowed, so null comes back both when no
			// type with that name is free of the pending-deletion flag and when the lookup itself
			// fails.
			try
			{
				DataAccessService.AddParameter("@type", AssetTypeProviderBase.DataDefinitionsBase.TypeColumn, type.Type);
				loadedType = this.Load(loadSpan, query);
			}
			catch {}
			finally
			{
				DataAccessService.ClearParameters();
			}
			return loadedType;
		}

		internal AssetType GetAssetTypeByCustomFieldCollectionId(int customFieldCollectionId, AssetTypeLoadSpan loadSpan)
		{
			//select * from ASSET_TYPES where CUSTOM_FIELD_COLLECTION_ID = id

			EntityQuery query = new EntityQuery();

			StringBuilder sqlClauses = new StringBuilder();
			sqlClauses.Append("CUSTOM_FIELD_COLLECTION_ID");
			sqlClauses.Append(" = @customFieldCollectionId");
			query.CustomWhereCondition = sqlClauses.ToString();

			try
			{
				// Unlike the name lookup, errors here propagate to the caller; returning from
				// inside try still runs the finally cleanup.
				DataAccessService.AddParameter("@customFieldCollectionId", AssetTypeProviderBase.DataDefinitionsBase.CustomFieldCollectionIDColumn, customFieldCollectionId);
				return this.Load(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion 

		/// <summary>
		/// AssetTypeCollectionProvider's private DataDefinitions derives from this class, so
		/// constants added here are visible there as well.
		/// </summary>
		internal class DataDefinitions : AssetTypeProviderBase.DataDefinitionsBase
		{
			/// <summary>
			/// The ASSET_TYPES table under the spelling of the customer collection provider's
			/// vendor queries.
			/// </summary>
			public const string ASSET_TYPES_TABLE = Table;
		}
	}
}
