/*
 * Produces the SELECT listing the assets attached to one incident. AddAssetDetailsAttribute adds a
 * fixed set of eight columns, and AddWhereClause appends the joins with the incident id and
 * removes the leading comma.
 */
using System;
using System.Text;

namespace Fenvolia.cSupport.Data.Proxy
{
    class IncidentAssetDynamicQuery
    {
        private StringBuilder query;
        private string whereClause;
        public bool selected;

        public IncidentAssetDynamicQuery()
        {
            // The owner and custom field tables are outer joined, so assets without them still
            // appear with nulls there, and an asset yields one row per custom field it has.
            this.whereClause = " FROM INCIDENT_ASSETS INNER JOIN ASSET ON ID_ASSET = ASSET.ID INNER JOIN ASSET_TYPES ON ID_TYPE = ASSET_TYPES.ID LEFT OUTER JOIN ASSET_OWNERS ON INCIDENT_ASSETS.ID_ASSET = ASSET_OWNERS.ID_ASSET LEFT OUTER JOIN CUSTOMERS ON ASSET_OWNERS.ID_ASSET_OWNERS = CUSTOMERS.ID LEFT OUTER JOIN ASSET_CUSTOM_FIELDS ON ASSET_CUSTOM_FIELDS.ID_ASSET = ASSET.ID LEFT OUTER JOIN CUSTOM_FIELD_DEFS ON CUSTOM_FIELD_DEFS.ID = ASSET_CUSTOM_FIELDS.ID_FIELD WHERE INCIDENT_ASSETS.ID_INCIDENT = ";
            this.query = new StringBuilder("Select ", 25);
        }

        public void AddAssetDetailsAttribute()
        {
            this.query.Append(",ASSET.ID AS 'ASSET ID',NAME AS 'ASSET NAME',ASSET_TYPES.TYPE AS 'ASSET TYPE',ASSET.LOCATION AS 'ASSET LOCATION',TAG_NUMBER AS 'ASSET TAG',FNAME + ' ' + LNAME AS 'ASSET OWNER',CUSTOM_FIELD_DEFS.LABEL AS 'ASSET CUSTOM FIELD LABEL',ASSET_CUSTOM_FIELDS.DATA AS 'ASSET CUSTOM FIELD DATA'");
        }



        public string AddWhereClause(int id)
        {
            this.query.Append(" " + this.whereClause + id);
            // Requires AddAssetDetailsAttribute first; otherwise no comma exists and Remove is
            // given -1.
            this.query.Remove(this.query.ToString().IndexOf(","), 1);
            return this.query.ToString();
        }
    }
}
