/*
 * Declares the WCF service contract for managing authorization rules, linking them to roles and
 * checking whether a user may use a rule. Every operation takes an OrganizationSecuritySettings,
 * and operations that change data also take an identity string.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using QuaviRa.Security.Entities;

namespace QuaviRa.Security.Wcf
{
    /// <summary>
    /// ServiceContract, together with OperationContract on each member, makes all eleven methods
    /// callable remotely. A method added without OperationContract would not be exposed.
    /// </summary>
    [ServiceContract]
    public interface IAuthorizationRuleService
    {
        [OperationContract]
        void AddRule(OrganizationSecuritySettings settings, string identity, RuleModel rule);

        [OperationContract]
        void UpdateRule(OrganizationSecuritySettings settings, string identity, RuleModel rule);

        /// <summary>
        /// Rules are deleted by Guid, while the lookups elsewhere in this contract use rule or role
        /// names.
        /// </summary>
        [OperationContract]
        void DeleteRule(OrganizationSecuritySettings settings, string identity, Guid ruleId);

        [OperationContract]
        List<RuleModel> ListAllRule(OrganizationSecuritySettings settings);

        [OperationContract]
        RuleModel GetRuleByName(OrganizationSecuritySettings settings, string name);

        [OperationContract]
        void AddRulesToRoles(OrganizationSecuritySettings settings, string identity, string[] rules, string[] roles);

        [OperationContract]
        void RemoveRuleToRoles(OrganizationSecuritySettings settings, string identity, string rule, string[] roles);

        [OperationContract]
        void RemoveRulesToRole(OrganizationSecuritySettings settings, string identity, string[] rules, string role);

        [OperationContract]
        List<RuleModel> GetRulesToRole(OrganizationSecuritySettings settings, string role);

        [OperationContract]
        List<RoleModel> GetRolesToRule(OrganizationSecuritySettings settings, string rule);

        [OperationContract]
        bool CheckIfUserAllowedForRule(OrganizationSecuritySettings settings, string userName, string ruleName);
    }
}
