/*
 * Checks that AuthorizationRoles round-trips through its byte serialization, keeps its current
 * roles when given bytes it cannot read, and enumerates permissions as module, access level and
 * permission entries. Each test builds its own role set, so no state is shared between them.
 */
using System.Collections.Generic;
using mivaTix.Framework.Web;
using Xunit;

namespace Fenvolia.Tests
{
	public class AuthorizationRolesTests
	{
		[Fact]
		public void RolesSurviveSerializationAndUngrantedRolesAreRefused()
		{
			AuthorizationRoles roles = new AuthorizationRoles();
			roles.Add(ModuleRoleTypes.Incidents);
			roles.Add(AccessRoleTypes.Incident_Reader);

			AuthorizationRoles restored = new AuthorizationRoles();
			restored.DeserializeRoles(roles.SerializeRoles());

			Assert.True(restored.Contains(ModuleRoleTypes.Incidents));
			Assert.True(restored.Contains(AccessRoleTypes.Incident_Reader));
			Assert.False(restored.Contains(AccessRoleTypes.Incident_Editor));
			// Only the module role's number appears in the role string; the access role added
			// beside it is left out.
			Assert.Equal(((int)ModuleRoleTypes.Incidents).ToString(), restored.GetRolesString(';'));
		}

		[Fact]
		public void DefaultRolesGrantIncidentEditingAndBadBytesKeepCurrentRoles()
		{
			Assert.True(AuthorizationRoles.DefaultRoles.Contains(AccessRoleTypes.Incident_Editor));

			AuthorizationRoles roles = new AuthorizationRoles();
			roles.Add(ModuleRoleTypes.Incidents);
			// These bytes do not form a serialized role set, so the roles already held stay as
			// they were.
			roles.DeserializeRoles(new byte[] { 1, 2, 3 });

			Assert.Equal(1, roles.Count);
			Assert.True(roles.Contains(ModuleRoleTypes.Incidents));
		}

		[Fact]
		public void ImpactAndUrgencyPermissionsAreListedUnderIncidentEditing()
		{
			AuthorizationRoles roles = new AuthorizationRoles();
			roles.Add(PermissionRoleTypes.Incident_Change_Impact);
			roles.Add(PermissionRoleTypes.Incident_Change_Urgency);

			List<string> listed = new List<string>();
			foreach (AuthorizationRoleInfo info in roles)
			{
				listed.Add(info.Module.DisplayName + "/" + info.AccessLevel.DisplayName + "/" + info.Permission.DisplayName);
			}

			// Each permission is reported with both the module and the access level it sits under,
			// in the order it was added.
			Assert.Equal(new[] { "Incidents/Editor/Change Impact", "Incidents/Editor/Change Urgency" }, listed);
		}
	}
}
