/*
 * Declares the WCF service contract for roles: creating, updating and deleting them, assigning
 * users to roles and removing them, and querying roles and their users. All operations take an
 * OrganizationSecuritySettings, and those that change data also take an identity.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using QuaviRa.Security.Entities;

namespace QuaviRa.Security.Wcf
{
    [ServiceContract]
    public interface IRoleProviderService
    {

        [OperationContract]
        void CreateRole(OrganizationSecuritySettings settings, string Identity, string roleName, string description);

        [OperationContract]
        void UpdateRole(OrganizationSecuritySettings settings, string Identity, RoleModel role);

        [OperationContract]
        bool DeleteRole(OrganizationSecuritySettings settings, string Identity, string roleName);

        [OperationContract]
        RoleModel GetRoleByName(OrganizationSecuritySettings settings, string name);

        /// <summary>
        /// Both arrays are passed whole, so one call can link several users to several roles.
        /// </summary>
        [OperationContract]
        void AddUsersToRoles(OrganizationSecuritySettings settings, string Identity, string[] usernames, string[] roleNames);

        [OperationContract]
        List<RoleModel> GetAllRoles(OrganizationSecuritySettings settings);

        [OperationContract]
        List<UserModel> GetUsersForRole(OrganizationSecuritySettings settings, string roleName);

        [OperationContract]
        List<RoleModel> GetRolesForUser(OrganizationSecuritySettings settings, string username);

        [OperationContract]
        void RemoveUsersFromRoles(OrganizationSecuritySettings settings, string identity, string[] usernames, string[] roles);

        [OperationContract]
        bool RoleExists(OrganizationSecuritySettings settings, string roleName);

        /// <summary>
        /// ListAllRoles has the same signature as GetAllRoles, and ListAllUserByRole has the same
        /// signature as GetUsersForRole. RoleProviderService answers each pair with the same
        /// business call.
        /// </summary>
        [OperationContract]
        List<RoleModel> ListAllRoles(OrganizationSecuritySettings settings);

        [OperationContract]
        RoleModel GetRole(OrganizationSecuritySettings settings, Guid id);

        [OperationContract]
        List<UserModel> ListAllUserByRole(OrganizationSecuritySettings settings, string roleName);
    }
}
