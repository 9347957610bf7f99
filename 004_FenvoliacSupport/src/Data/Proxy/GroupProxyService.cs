/*
 * Reads the groups that have available reps from one stored procedure, optionally for a given rep.
 */
using Fenvolia.Data.Access;
using System.Data;

namespace Fenvolia.cSupport.Data.Proxy
{
	public class GroupProxyService : DataProxyService
	{
		public DataSet GetGroupsWithAvailableReps()
		{
			// Passes -1 as the rep ID when no rep is given.
			return GetGroupsWithAvailableReps(-1);
		}

		public DataSet GetGroupsWithAvailableReps(int repID)
		{
			das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, repID);

			DataSet groupsWithReps;
			das.Execute(CommandType.StoredProcedure, "GET_GROUPS_WITH_AVAILABLE_REPS", "GROUPS", out groupsWithReps);

			return groupsWithReps;
		}
	}
}
