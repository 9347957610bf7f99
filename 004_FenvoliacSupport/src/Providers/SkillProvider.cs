using System.Data;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides functionality for the <see cref="Skill"/> entity type.
	/// </summary>
	internal class SkillProvider : SkillProviderBase
	{
		#region Methods : Internal

		#region Delete

		/// <summary>
		/// Delete runs a single attempt, with no deadlock retry like the one Insert and Update
		/// have.
		/// </summary>
		internal void Delete(Skill skill)
		{
			//validate parameters
			this.ValidateEntity(skill, "skill");

			//build sql statement
			string sql = "DELETE FROM REP_SKILLS WHERE ID = @identifier";

			// The parameter is cleared in finally, so a failed delete leaves no stale @identifier
			// behind.
			try
			{
				//add parameters
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, skill.Identifier);

				//execute
				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			finally
			{
				//clear the parameters from execute
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		#endregion

		#region Nested Types : DataDefinitions

		/// <summary>
		/// Provides quick references to database table and column names
		/// for the <see cref="Skill"/> entity.
		/// </summary>
		internal new class DataDefinitions : SkillProviderBase.DataDefinitionsBase
		{

		}

		#endregion
	}
}
