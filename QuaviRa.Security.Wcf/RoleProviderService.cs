/*
 * Implements the role contract over WCF by forwarding to the static RoleBll methods. DeleteRole
 * resolves a role name to its Id before deleting. RoleExists and GetRole load every role and
 * search the list in memory. The class holds no fields, so each call depends only on the settings
 * and arguments it receives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuaviRa.Security;
using QuaviRa.Security.Entities;

namespace QuaviRa.Security.Wcf
{
    public class RoleProviderService : IRoleProviderService
    {

        public void CreateRole(OrganizationSecuritySettings settings, string Identity, string roleName, string description)
        {
            RoleBll.CreateRole(settings, Identity, roleName, description);
        }

        public void UpdateRole(OrganizationSecuritySettings settings, string Identity, RoleModel role)
        {
            RoleBll.UpdateRole(settings, Identity, role);
        }

        public bool DeleteRole(OrganizationSecuritySettings settings, string Identity, string roleName)
        {
            // A name that GetRoleByName does not find returns false and deletes nothing. Otherwise
            // RoleBll.DeleteRole runs with the role's Id, and true is returned once it finishes
            // without throwing.
            var role = GetRoleByName(settings, roleName);
            if (role == null)
                return false;
            RoleBll.DeleteRole(settings, Identity, role.Id);
            return true;
        }

        public RoleModel GetRoleByName(OrganizationSecuritySettings settings, string name)
        {
            return RoleBll.GetRoleByName(settings, name);
        }

        public void AddUsersToRoles(OrganizationSecuritySettings settings, string Identity, string[] usernames, string[] roleNames)
        {
            RoleBll.AddUsersToRoles(settings, Identity, usernames, roleNames);
        }

        public List<RoleModel> GetAllRoles(OrganizationSecuritySettings settings)
        {
            return RoleBll.GetAllRoles(settings);
        }

        public List<UserModel> GetUsersForRole(OrganizationSecuritySettings settings, string roleName)
        {
            return RoleBll.GetUsersForRole(settings, roleName);
        }

        public List<RoleModel> GetRolesForUser(OrganizationSecuritySettings settings, string username)
        {
            return RoleBll.GetRolesForUser(settings, username);
        }

        public void RemoveUsersFromRoles(OrganizationSecuritySettings settings, string identity, string[] usernames, string[] roles)
        {
            RoleBll.RemoveUsersFromRoles(settings, identity, usernames, roles);
        }

        public bool RoleExists(OrganizationSecuritySettings settings, string roleName)
        {
            // Compares Name with ordinal, case-sensitive equality, so if the only role is named
            // Admin, RoleExists for admin returns false.
            return RoleBll.GetAllRoles(settings).Any(x => x.Name == roleName);
        }

        public List<RoleModel> ListAllRoles(OrganizationSecuritySettings settings)
        {
            return RoleBll.GetAllRoles(settings);
        }

        public RoleModel GetRole(OrganizationSecuritySettings settings, Guid id)
        {
            // Returns the first role whose Id matches, or the default value when none does.
            return RoleBll.GetAllRoles(settings).FirstOrDefault(x => x.Id == id);
        }

        public List<UserModel> ListAllUserByRole(OrganizationSecuritySettings settings, string roleName)
        {
            // This is the same business call as GetUsersForRole, so both operations return
            // identical lists for a given role name.
            return RoleBll.GetUsersForRole(settings, roleName);
        }
    }
}
