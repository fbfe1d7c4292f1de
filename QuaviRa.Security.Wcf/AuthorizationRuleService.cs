/*
 * Exposes authorization-rule management over WCF by implementing IAuthorizationRuleService and
 * forwarding each call unchanged to the static AuthorizationBll methods. The class keeps no
 * fields, so every call carries its own OrganizationSecuritySettings. Results and exceptions from
 * AuthorizationBll return to the caller as they are.
 */
using System;
using System.Collections.Generic;
using QuaviRa.Security;
using QuaviRa.Security.Entities;

namespace QuaviRa.Security.Wcf
{
    /// <summary>
    /// Operations that change data take an identity string along with the settings and pass both
    /// on. Read operations take only the settings and a lookup key.
    /// </summary>
    public class AuthorizationRuleService : IAuthorizationRuleService
    {
        public void AddRule(OrganizationSecuritySettings settings,string identity, RuleModel rule)
        {
            AuthorizationBll.AddRule(settings,identity, rule);
        }

        public void UpdateRule(OrganizationSecuritySettings settings, string identity, RuleModel rule)
        {
            AuthorizationBll.UpdateRule(settings,identity, rule);
        }

        public void DeleteRule(OrganizationSecuritySettings settings, string identity, Guid ruleId)
        {
            AuthorizationBll.DeleteRule(settings, identity, ruleId);
        }

        public RuleModel GetRuleByName(OrganizationSecuritySettings settings, string name)
        {
            return AuthorizationBll.GetRuleByName(settings, name);
        }

        /// <summary>
        /// ListAllRule is the operation name declared in IAuthorizationRuleService, so renaming it
        /// here would break the contract. It maps to AuthorizationBll.ListAll.
        /// </summary>
        public List<RuleModel> ListAllRule(OrganizationSecuritySettings settings)
        {
            return AuthorizationBll.ListAll(settings);
        }

        public void AddRulesToRoles(OrganizationSecuritySettings settings, string identity, string[] rules, string[] roles)
        {
            AuthorizationBll.AddRulesToRoles(settings, identity, rules, roles);
        }

        /// <summary>
        /// RemoveRuleToRoles takes one rule and many roles, while RemoveRulesToRole below takes
        /// many rules and one role. Confusing the two swaps which argument is the array.
        /// </summary>
        public void RemoveRuleToRoles(OrganizationSecuritySettings settings, string identity, string rule, string[] roles)
        {
            AuthorizationBll.RemoveRuleToRoles(settings, identity,rule, roles);
        }

        public void RemoveRulesToRole(OrganizationSecuritySettings settings, string identity, string[] rules, string role)
        {
            AuthorizationBll.RemoveRulesToRole(settings, identity, rules, role);
        }

        public List<RuleModel> GetRulesToRole(OrganizationSecuritySettings settings, string role)
        {
            return AuthorizationBll.GetRulesToRole(settings, role);
        }

        public List<RoleModel> GetRolesToRule(OrganizationSecuritySettings settings, string rule)
        {
            return AuthorizationBll.GetRolesToRule(settings, rule);
        }

        public bool CheckIfUserAllowedForRule(OrganizationSecuritySettings settings, string userName, string ruleName)
        {
            return AuthorizationBll.CheckIfUserAllowedForRule(settings, userName, ruleName);
        }
    }
}
