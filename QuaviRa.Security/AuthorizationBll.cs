/*
 * Static methods that manage authorization rules in the "Rules" collection and the rule-to-role
 * links in "RoleRules", using a data-access client built from the organization settings on each
 * call. Every method creates its own client and logs a start entry through it, and most also log
 * an end entry. Rule and role names are turned into ids through GetRuleByName and
 * RoleBll.GetRoleByName, and names that match nothing are skipped without error. The link methods
 * and CheckIfUserAllowedForRule all depend on the RoleId/RuleId pairs stored in RoleRules.
 */
using QuaviRa.Security.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using QuaviRa.DataAccess;
using QuaviRa.DataAccess.Client;

namespace QuaviRa.Security
{
    public class AuthorizationBll
    {
        /// <summary>
        /// The assembly name and class name are passed as the first two arguments of every LogInfo
        /// call in this class.
        /// </summary>
        private static string _assemblyName = AssemblyValue.AssemblyName;
        private static string _className = "AuthorizationBll";
        #region Rules
        /// <summary>
        /// The rule is stored under its own Id, so the caller must set Id before calling; identity
        /// is handed to the data layer with the write.
        /// </summary>
        public static void AddRule(OrganizationSecuritySettings settings, string identity, RuleModel rule)
        {
            IDataAccessClient dal = DataAccessFactory.CreateClient(settings);
            dal.LogInfo(_assemblyName, _className, "AddRule", "démarrage " + rule.RuleName);
            dal.CreateItem("Rules", rule, rule.Id, identity);
            dal.LogInfo(_assemblyName, _className, "AddRule", "Fin " + rule.RuleName);
        }
        /// <summary>
        /// The record to replace is found by rule.Id, not by RuleName, so renaming a rule through
        /// this method keeps its links in RoleRules.
        /// </summary>
        public static void UpdateRule(OrganizationSecuritySettings settings, string identity, RuleModel rule)
        {
            IDataAccessClient dal = DataAccessFactory.CreateClient(settings);
            dal.LogInfo(_assemblyName, _className, "UpdateRule", "démarrage " + rule.RuleName);
            dal.UpdateItem("Rules", rule, rule.Id, identity);
            dal.LogInfo(_assemblyName, _className, "Update", "Fin " + rule.RuleName);
        }
        /// <summary>
        /// Only the Rules record is deleted here; RoleRules entries that point to this id are not
        /// touched by this method.
        /// </summary>
        public static void DeleteRule(OrganizationSecuritySettings settings, string identity, Guid ruleId)
        {
            IDataAccessClient dal = DataAccessFactory.CreateClient(settings);
            dal.LogInfo(_assemblyName, _className, "DeleteRule", "démarrage " + ruleId);
            dal.DeleteItem("Rules", ruleId, identity);
            dal.LogInfo(_assemblyName, _className, "DeleteRule", "Fin " + ruleId);
        }
        /// <summary>
        /// GetDataList is given a null filter and no parameters, unlike the name-filtered queries
        /// elsewhere in this class.
        /// </summary>
        public static List<RuleModel> ListAll(OrganizationSecuritySettings settings)
        {
            IDataAccessClient dal = DataAccessFactory.CreateClient(settings);
            dal.LogInfo(_assemblyName, _className, "ListAll", "démarrage");
            List<RuleModel> rules = dal.GetDataList<RuleModel>("Rules", null);
            dal.LogInfo(_assemblyName, _className, "ListAll", "Fin");
            return rules;
        }
        /// <summary>
        /// The name is sent as parameter p0 rather than joined into the filter text. The first
        /// returned match is used, and null comes back when no rule has the name, which callers
        /// treat as "skip" or "not allowed".
        /// </summary>
        public static RuleModel GetRuleByName(OrganizationSecuritySettings settings, string name)
        {
            IDataAccessClient dal = DataAccessFactory.CreateClient(settings);
            dal.LogInfo(_assemblyName, _className, "ListAll", "démarrage");
            List<RuleModel> rules = dal.GetDataList<RuleModel>("Rules", "RuleName=@p0", new[] { new WhereParameter { Name = "p0", Value = name } });
            dal.LogInfo(_assemblyName, _className, "ListAll", "Fin");
            return rules.FirstOrDefault();
        }
        #endregion

        #region Rules to Roles
        /// <summary>
        /// Links every known rule to every known role. For example, rules {A, B} and roles {X, Y}
        /// give up to four links: A-X, A-Y, B-X and B-Y. Each role is looked up again for each
        /// rule, and each lookup builds its own client.
        /// </summary>
        public static void AddRulesToRoles(OrganizationSecuritySettings settings, string identity, string[] rules, string[] roles)
        {
            IDataAccessClient dal = DataAccessFactory.CreateClient(settings);
            dal.LogInfo(_assemblyName, _className, "AddRulesToRoles", "démarrage " + string.Join(",", rules) + "|" + string.Join(",", roles));
            foreach (string rule in rules)
            {
                var r = GetRuleByName(settings, rule);
                if (r == null) continue;
                foreach (string role in roles)
                {
                    var ro = RoleBll.GetRoleByName(settings, role);
                    if (ro == null) continue;
                    List<RoleRuleModel> rrs = dal.GetDataList<RoleRuleModel>("RoleRules", "RoleId=@p0 AND RuleId=@p1", new[] { new WhereParameter { Name = "p0", Value = ro.Id.ToString() }, new WhereParameter { Name = "p1", Value = r.Id.ToString() } });
                    // Skipping an existing RoleId/RuleId pair makes repeated calls idempotent, so
                    // a pair is never stored twice by this method.
                    if (rrs != null && rrs.Any()) continue;
                    // Each link gets a new Guid as its own key, separate from the role and rule
                    // ids it joins.
                    var rr = new RoleRuleModel() { Id = Guid.NewGuid(), RoleId = ro.Id, RuleId = r.Id };
                    dal.CreateItem("RoleRules", rr, rr.Id, identity);
                }
            }
            dal.LogInfo(_assemblyName, _className, "AddRulesToRoles", "fin " + string.Join(",", rules) + "|" + string.Join(",", roles));
        }
        /// <summary>
        /// Unlinks one rule from several roles, and returns at once when the rule name is unknown,
        /// so no role is looked up.
        /// </summary>
        public static void RemoveRuleToRoles(OrganizationSecuritySettings settings, string identity, string ruleName, string[] roles)
        {
            IDataAccessClient dal = DataAccessFactory.CreateClient(settings);
            dal.LogInfo(_assemblyName, _className, "RemoveRuleToRoles", "démarrage " + ruleName + "|" + string.Join(",", roles));
            var r = GetRuleByName(settings, ruleName);
            if (r == null) return;
            foreach (string role in roles)
            {
                var ro = RoleBll.GetRoleByName(settings, role);
                if (ro == null) continue;
                var rr = dal.GetDataList<RoleRuleModel>("RoleRules", "RoleId=@p0 AND RuleId=@p1", new[] { new WhereParameter { Name = "p0", Value = ro.Id.ToString() }, new WhereParameter { Name = "p1", Value = r.Id.ToString() } }).FirstOrDefault();
                // Only the first matching link for a pair is deleted, so a pair stored twice would
                // still be linked afterward.
                if (rr != null) dal.DeleteItem("RoleRules", rr.Id, identity);
            }
            dal.LogInfo(_assemblyName, _className, "RemoveRuleToRoles", "fin " + ruleName + "|" + string.Join(",", roles));
        }
        /// <summary>
        /// Mirror of RemoveRuleToRoles: one role and several rules, and it stops early when the
        /// role is unknown.
        /// </summary>
        public static void RemoveRulesToRole(OrganizationSecuritySettings settings, string identity, string[] rules, string roleName)
        {
            IDataAccessClient dal = DataAccessFactory.CreateClient(settings);
            dal.LogInfo(_assemblyName, _className, "RemoveRulesToRole", "démarrage " + string.Join(",", rules) + "|" + roleName);
            var ro = RoleBll.GetRoleByName(settings, roleName);
            if (ro == null) return;
            foreach (string rule in rules)
            {
                var r = GetRuleByName(settings, rule);
                if (r == null) continue;
                var rr = dal.GetDataList<RoleRuleModel>("RoleRules", "RoleId=@p0 AND RuleId=@p1", new[] { new WhereParameter { Name = "p0", Value = ro.Id.ToString() }, new WhereParameter { Name = "p1", Value = r.Id.ToString() } }).FirstOrDefault();
                if (rr != null) dal.DeleteItem("RoleRules", rr.Id, identity);
            }
            dal.LogInfo(_assemblyName, _className, "RemoveRulesToRole", "fin " + string.Join(",", rules) + "|" + roleName);
        }
        /// <summary>
        /// Returns null for an unknown role but an empty list for a known role with no links, and
        /// callers can tell the two apart. It loads all rules, then keeps the ones whose Id appears
        /// among the role's links.
        /// </summary>
        public static List<RuleModel> GetRulesToRole(OrganizationSecuritySettings settings, string roleName)
        {
            IDataAccessClient dal = DataAccessFactory.CreateClient(settings);
            dal.LogInfo(_assemblyName, _className, "GetRulesToRole", "démarrage " + roleName);
            var ro = RoleBll.GetRoleByName(settings, roleName);
            if (ro == null) return null;
            List<RuleModel> allRules = ListAll(settings);
            var rrs = dal.GetDataList<RoleRuleModel>("RoleRules", "RoleId=@p0", new[] { new WhereParameter { Name = "p0", Value = ro.Id.ToString() } });
            // For example, if the rules have ids 1, 2 and 3 and the role's links point to 3 and 1,
            // the result is rules 1 and 3, in the order ListAll returned them.
            var rules = allRules.Where(x => rrs.Any(r => r.RuleId == x.Id)).ToList();
            dal.LogInfo(_assemblyName, _className, "GetRulesToRole", "fin " + string.Join(",", allRules) + "|" + roleName);
            return rules;
        }
        /// <summary>
        /// Mirror of GetRulesToRole. It returns null for an unknown rule, otherwise every role
        /// whose Id appears in one of the rule's links.
        /// </summary>
        public static List<RoleModel> GetRolesToRule(OrganizationSecuritySettings settings, string ruleName)
        {
            IDataAccessClient dal = DataAccessFactory.CreateClient(settings);
            dal.LogInfo(_assemblyName, _className, "GetRolesToRule", "démarrage " + ruleName);
            var r = GetRuleByName(settings, ruleName);
            if (r == null) return null;
            List<RoleModel> allRoles = RoleBll.GetAllRoles(settings);
            var rrs = dal.GetDataList<RoleRuleModel>("RoleRules", "RuleId=@p0", new[] { new WhereParameter { Name = "p0", Value = r.Id.ToString() } });
            var roles = allRoles.Where(x => rrs.Any(rr => rr.RoleId == x.Id)).ToList();
            dal.LogInfo(_assemblyName, _className, "GetRulesToRole", "fin " + ruleName);
            return roles;
        }
        /// <summary>
        /// A user is allowed when at least one of their roles has a RoleRules link to the rule. An
        /// unknown rule or a user with no roles gives false.
        /// </summary>
        public static bool CheckIfUserAllowedForRule(OrganizationSecuritySettings settings, string userName, string ruleName)
        {
            IDataAccessClient dal = DataAccessFactory.CreateClient(settings);
            dal.LogInfo(_assemblyName, _className, "CheckIfUserAllowedForRule", "démarrage " + userName);
            var r = GetRuleByName(settings, ruleName);
            if (r == null) return false;
            var ros = RoleBll.GetRolesForUser(settings, userName);
            foreach (RoleModel ro in ros)
            {
                // One query is run per role, so the cost grows with the number of roles the user
                // holds.
                RoleRuleModel rr = dal.GetDataList<RoleRuleModel>("RoleRules", "RoleId=@p0 AND RuleId=@p1", new[] { new WhereParameter { Name = "p0", Value = ro.Id.ToString() }, new WhereParameter { Name = "p1", Value = r.Id.ToString() } }).FirstOrDefault();
                if (rr == null) continue;
                // Returns on the first linked role, so the remaining roles are not queried.
                return true;
            }
            return false;
        }
        #endregion
    }
}
