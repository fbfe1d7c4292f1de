/*
 * Manages roles and user-to-role membership for an organization's security store, using "Roles"
 * rows for roles and "UserRoles" rows that link a user Guid to a role Guid. Every method is
 * static, builds its own data client from the given settings and logs an info entry before doing
 * any work; the two logging labels are the only shared state. Membership methods resolve usernames
 * through UserBll and role names through GetRoleByName, then query or write UserRoles rows by
 * those Guids. Unknown users or roles are skipped by the bulk add and remove methods but raise an
 * exception in the per-role and per-user queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuaviRa.DataAccess;
using QuaviRa.DataAccess.Client;
using QuaviRa.Security.Entities;

namespace QuaviRa.Security
{
    public class RoleBll
    {
        /// <summary>
        /// Assembly and class labels passed to every LogInfo call so that entries can be traced to
        /// this class.
        /// </summary>
        private static string _assemblyName = AssemblyValue.AssemblyName;
        private static string _className = "RoleBll";

        /// <summary>
        /// The role gets a fresh Guid here, so callers cannot choose its Id; identity is handed to
        /// CreateItem as the acting user. Returns the same object that was stored.
        /// </summary>
        public static RoleModel CreateRole(OrganizationSecuritySettings settings, string identity, string name,
            string description)
        {
            var client = DataAccessFactory.CreateClient(settings);
            client.LogInfo(_assemblyName, _className, "CreateRole", $"début du processus {name}");
            var role = new RoleModel()
            {
                Id = Guid.NewGuid(),
                Name = name,
                Description = description
            };
            client.CreateItem("Roles", role, role.Id, identity);
            return role;
        }

        /// <summary>
        /// Filters on Name with a bound parameter rather than putting the name into the filter
        /// text. Returns null when nothing matches; if several roles share a name, the first row of
        /// the list wins.
        /// </summary>
        public static RoleModel GetRoleByName(OrganizationSecuritySettings settings, string name)
        {
            var client = DataAccessFactory.CreateClient(settings);
            client.LogInfo(_assemblyName, _className, "GetRoleByName", $"début du processus {name}");
            return client.GetDataList<RoleModel>("Roles", $"{nameof(RoleModel.Name)}=@p0",
                new[] {new WhereParameter {Name = "p0", Value = name}}).FirstOrDefault();
        }

        /// <summary>
        /// The row is located by role.Id, so the caller must pass a role that carries its stored
        /// Id. The same instance that was passed in is returned, not a fresh read.
        /// </summary>
        public static RoleModel UpdateRole(OrganizationSecuritySettings settings, string identity, RoleModel role)
        {
            var client = DataAccessFactory.CreateClient(settings);
            client.LogInfo(_assemblyName, _className, "UpdateRole", $"début du processus {role.Name}");
            client.UpdateItem("Roles", role, role.Id, identity);
            return role;
        }

        public static void DeleteRole(OrganizationSecuritySettings settings, string identity, Guid roleId)
        {
            var client = DataAccessFactory.CreateClient(settings);
            client.LogInfo(_assemblyName, _className, "DeleteRole", "début du processus " + roleId);
            client.DeleteItem("Roles", roleId, identity);
        }

        /// <summary>
        /// Adds every known user to every known role, without duplicates. Unknown logins and role
        /// names are skipped silently. Calling it again with the same input adds nothing, because
        /// existing links are detected first.
        /// </summary>
        public static void AddUsersToRoles(OrganizationSecuritySettings settings, string identity, string[] usernames,
            string[] roleNames)
        {
            var client = DataAccessFactory.CreateClient(settings);
            client.LogInfo(_assemblyName, _className, "AddUsersToRoles",
                $"début du processus {string.Join(",", usernames)}|{string.Join(",", roleNames)}");
            foreach (var username in usernames)
            {
                // Users are matched on the Login column, and the first match is taken.
                var userModel = UserBll
                    .FindUsers(settings, $"{nameof(UserModel.Login)}=@p0",
                        new[] {new WhereParameter {Name = "p0", Value = username}}, null, 0, 0).FirstOrDefault();
                if (userModel == null)
                    continue;
                foreach (var roleName in roleNames)
                {
                    // The role is looked up again for each user. For example, 2 users and 3 roles
                    // mean 6 role queries and up to 6 link checks.
                    var role = GetRoleByName(settings, roleName);
                    if (role == null)
                        continue;
                    var userRoles = client.GetDataList<UserRoleModel>("UserRoles",
                        $"{nameof(UserRoleModel.UserId)}=@p0 AND {nameof(UserRoleModel.RoleId)}=@p1",
                        new[]
                        {
                            new WhereParameter {Name = "p0", Value = userModel.Id.ToString()},
                            new WhereParameter {Name = "p1", Value = role.Id.ToString()}
                        });
                    // An existing link for this user and role pair means there is nothing to add;
                    // this check is what keeps the method free of duplicate links.
                    if (userRoles != null && userRoles.Any())
                        continue;


                    var userRole = new UserRoleModel()
                    {
                        Id = Guid.NewGuid(),
                        UserId = userModel.Id,
                        RoleId = role.Id
                    };
                    client.CreateItem("UserRoles", userRole, userRole.Id, identity);
                }
            }

            client.LogInfo(_assemblyName, _className, "AddUsersToRoles",
                $"fin du processus {string.Join(",", usernames)}|{string.Join(",", roleNames)}");
        }

        public static List<RoleModel> GetAllRoles(OrganizationSecuritySettings settings)
        {
            var client = DataAccessFactory.CreateClient(settings);
            client.LogInfo(_assemblyName, _className, "GetAllRoles", "début du processus");
            return client.GetDataList<RoleModel>("Roles", null, null, null, 0, 0);
        }

        /// <summary>
        /// Returns the users linked to roleName. All users are loaded before the role is checked. A
        /// missing role raises IndexOutOfRangeException, and a null link list gives null rather
        /// than an empty list.
        /// </summary>
        public static List<UserModel> GetUsersForRole(OrganizationSecuritySettings settings, string roleName)
        {
            var client = DataAccessFactory.CreateClient(settings);
            client.LogInfo(_assemblyName, _className, "GetUsersForRole", "début du processus");
            var users = UserBll.ListAll(settings);
            var role = GetRoleByName(settings, roleName);

            if (role == null)
                throw new IndexOutOfRangeException($"impossible de trouver le rôle {roleName}");
            var userRoles = client.GetDataList<UserRoleModel>("UserRoles",
                $"{nameof(UserRoleModel.RoleId)}=@p0",
                new[] {new WhereParameter {Name = "p0", Value = role.Id.ToString()}});
            if (userRoles == null)
                return null;

            // Joins in memory: a user is kept when any link row carries its Id. For example, with
            // 3 users and link rows for users A and C, the result holds A and C.
            return users.Where(x => userRoles.Any(r => r.UserId == x.Id)).ToList();
        }

        /// <summary>
        /// Mirror of GetUsersForRole. It throws when the user is unknown, returns null when either
        /// the role list or the link list is null, and otherwise keeps the roles whose Id appears
        /// among the user's link rows.
        /// </summary>
        public static List<RoleModel> GetRolesForUser(OrganizationSecuritySettings settings, string username)
        {
            var client = DataAccessFactory.CreateClient(settings);
            client.LogInfo(_assemblyName, _className, "GetUsersForRole", "début du processus");
            var user = UserBll.GetUserByName(settings, username);

            if (user == null)
                throw new IndexOutOfRangeException($"impossible de trouver l'utilisateur {username}");
            var roles = GetAllRoles(settings);
            if (roles == null)
                return null;
            var userRoles = client.GetDataList<UserRoleModel>("UserRoles",
                $"{nameof(UserRoleModel.UserId)}=@p0",
                new[] {new WhereParameter {Name = "p0", Value = user.Id.ToString()}});
            if (userRoles == null)
                return null;

            return roles.Where(x => userRoles.Any(r => r.RoleId == x.Id)).ToList();
        }

        /// <summary>
        /// Unknown users and roles are skipped. For each pair, only the first matching link row is
        /// deleted, so any extra rows for the same pair would remain.
        /// </summary>
        public static void RemoveUsersFromRoles(OrganizationSecuritySettings settings, string identity,
            string[] usernames, string[] roles)
        {
            var client = DataAccessFactory.CreateClient(settings);
            client.LogInfo(_assemblyName, _className, "GetUsersForRole", "début du processus");
            foreach (var username in usernames)
            {
                var user = UserBll.GetUserByName(settings, username);
                if (user == null)
                    continue;
                foreach (var roleName in roles)
                {
                    var role = GetRoleByName(settings, roleName);
                    if (role == null)
                        continue;
                    var userRole = client.GetDataList<UserRoleModel>("UserRoles",
                        $"{nameof(UserRoleModel.UserId)}=@p0 And {nameof(UserRoleModel.RoleId)}=@p1",
                        new[]
                        {
                            new WhereParameter {Name = "p0", Value = user.Id.ToString()},
                            new WhereParameter {Name = "p1", Value = role.Id}
                        }).FirstOrDefault();
                    if (userRole != null)
                        client.DeleteItem("UserRoles", userRole.Id, identity);
                }
            }
        }
    }
}
