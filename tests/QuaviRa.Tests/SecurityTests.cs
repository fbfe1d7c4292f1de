/*
 * Exercises the membership, role and authorization-rule service classes by calling them directly
 * with shared organization security settings. xUnit makes a new instance for each test, so each
 * test gets fresh service objects and settings. The settings get a password key, a limit of two
 * bad passwords, login logging and a one-machine restriction. Each test creates its own users,
 * roles and rules under unique names so tests never see each other's rows. Helpers re-read a user
 * by Id to check what was stored, and they read the log entries written under the
 * "QuaviRa.Security.UserBll" source. The last test converts between UserModel and MembershipUser
 * and puts ConfigurationManager's configuration system back afterwards.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Security.Authentication;
using System.Web.Security;
using QuaviRa.DataAccess;
using QuaviRa.DataAccess.Client;
using QuaviRa.Security.Entities;
using QuaviRa.Security.Wcf;
using Xunit;

namespace QuaviRa.Tests
{
    /// <summary>Users, logins, roles and rules, through the security services as a WCF caller reaches them.</summary>
    public class SecurityTests
    {
        /// <summary>
        /// The settings are filled from BehindLicence and then changed by the constructor. They are
        /// shared by all three services within one test.
        /// </summary>
        private readonly OrganizationSecuritySettings settings = BehindLicence.Settings<OrganizationSecuritySettings>();
        private readonly MemberShipProviderService members = new MemberShipProviderService();
        private readonly RoleProviderService roles = new RoleProviderService();
        private readonly AuthorizationRuleService rules = new AuthorizationRuleService();

        public SecurityTests()
        {
            settings.EncryptPasswordKey = "clé de l'organisation";
            // With a limit of two, the first bad password counts 1 and leaves the account open,
            // and the second reaches 2 and locks it.
            settings.MaxBadPasswordAllowed = 2;
            settings.LogBadPassword = true;
            settings.LogGoodPassword = true;
            // With this flag, a logged-in user may validate again from the same machine but not
            // from another one until logged off.
            settings.RestrictPerMachine = true;
        }

        /// <summary>
        /// The default "secret" is the password the tests later validate with. The login also forms
        /// the e-mail, so FindUsersByEmail finds exactly one user.
        /// </summary>
        private UserModel createUser(string password = "secret")
        {
            var login = Some.Name("user");
            MembershipCreateStatus status;
            var user = members.CreateUser(settings, "admin", login, password, login + "@quavira.fr", "question", "réponse", true, null, out status);
            Assert.Equal(MembershipCreateStatus.Success, status);
            return user;
        }

        /// <summary>
        /// Re-reading by Id shows the stored state rather than the caller's edited copy, and gives
        /// null once the user is deleted.
        /// </summary>
        private UserModel stored(UserModel user) => members.FindUser(settings, "admin", user.Id);

        /// <summary>
        /// Entries are filtered by source and by subject, such as "LoginUser", with null for the
        /// middle argument. The client is made from the same settings, so it reads the same
        /// organization.
        /// </summary>
        private string[] messages(string subject) =>
            DataAccessFactory.CreateClient(settings).GetLogging("QuaviRa.Security.UserBll", null, subject).Select(x => x.EventMessage).ToArray();

        [Fact]
        public void UsersAreCreatedFoundListedUpdatedAndDeleted()
        {
            var user = createUser();
            // The stored password must differ from the clear text that was given.
            Assert.NotEqual("secret", stored(user).Password);
            Assert.True(stored(user).IsApproved);
            Assert.Equal(user.Id, Assert.Single(members.FindUsersByEmail(settings, "admin", user.Email)).Id);
            Assert.Equal(user.Id, Assert.Single(members.FindUsersByName(settings, "admin", user.Login)).Id);
            Assert.Contains(members.GetAllUsers(settings, "admin"), x => x.Id == user.Id);

            user.Comment = "modifié";
            user.IsApproved = false;
            // UpdateUser takes the whole model, and both fields changed locally must come back
            // changed after the re-read.
            members.UpdateUser(settings, "admin", user);
            Assert.Equal("modifié", stored(user).Comment);
            Assert.False(stored(user).IsApproved);

            // Deletion goes by login while stored looks up by Id, so the null result shows the
            // same row was removed.
            Assert.True(members.DeleteUser(settings, "admin", user.Login));
            Assert.Null(stored(user));
        }

        [Fact]
        public void ADuplicateLoginIsRejected()
        {
            var user = createUser();
            // The status is preset to Success, so the check below proves the call wrote
            // UserRejected into the caller's variable before it threw.
            var status = MembershipCreateStatus.Success;
            Assert.Throws<DuplicateWaitObjectException>(() => members.CreateUser(settings, "admin", user.Login, "autre", "autre@quavira.fr", "q", "r", true, null, out status));
            Assert.Equal(MembershipCreateStatus.UserRejected, status);
            // The rejected call must not have added a second user with the same login.
            Assert.Single(members.FindUsersByName(settings, "admin", user.Login));
        }

        [Fact]
        public void LoginOnOneMachineAtATimeIsLoggedThenLoggedOffAndSetOnline()
        {
            var user = createUser();
            Assert.True(members.ValidateUsers(settings, "admin", user.Login, "secret", "poste1"));
            Assert.True(stored(user).IsLogged);
            Assert.Equal("poste1", stored(user).LogginOnMachine);
            // The log message joins login and machine with "//".
            Assert.Contains("identification de l'utilisateur " + user.Login + "//poste1", messages("LoginUser"));

            // While the user is logged on "poste1", "poste2" is refused, yet "poste1" may validate
            // again.
            var elsewhere = Assert.Throws<AuthenticationException>(() => members.ValidateUsers(settings, "admin", user.Login, "secret", "poste2"));
            Assert.Equal("user is logged on another machine", elsewhere.Message);
            Assert.True(members.ValidateUsers(settings, "admin", user.Login, "secret", "poste1"));

            // LogOff clears IsLogged, after which another machine may log in.
            members.LogOff(settings, user.Login);
            Assert.False(stored(user).IsLogged);
            Assert.True(members.ValidateUsers(settings, "admin", user.Login, "secret", "poste2"));

            members.LogOff(settings, user.Login);
            // SetOnline marks the user logged again and stamps a last activity date.
            members.SetOnline(settings, "admin", user.Login);
            Assert.True(stored(user).IsLogged);
            Assert.NotNull(stored(user).LastActivityDate);
        }

        [Fact]
        public void BadPasswordsAreCountedLoggedAndLockTheAccountAtTheMaximum()
        {
            var user = createUser();
            // With the limit set to 2, this first bad password leaves the count at 1 and the
            // account unlocked.
            Assert.Throws<AuthenticationException>(() => members.ValidateUsers(settings, "admin", user.Login, "faux", "poste1"));
            Assert.Equal(1, stored(user).LoginBadPasswordAttempted);
            Assert.False(stored(user).IsLocked);
            Assert.Contains("impossible d'identifier l'utilisateur " + user.Login + "//poste1", messages("LoginUser"));

            Assert.Throws<AuthenticationException>(() => members.ValidateUsers(settings, "admin", user.Login, "faux", "poste1"));
            // The second bad password reaches the limit, which locks the account and sets
            // LockedDate. Even the right password is then refused with the generic message.
            Assert.True(stored(user).IsLocked);
            Assert.NotNull(stored(user).LockedDate);
            var locked = Assert.Throws<AuthenticationException>(() => members.ValidateUsers(settings, "admin", user.Login, "secret", "poste1"));
            Assert.Equal("Mot de passe incorrect ou compte désactivé", locked.Message);

            // Unlocked, the account counts its bad passwords anew and locks again at the maximum.
            Assert.True(members.UnlockUser(settings, "admin", user.Login));
            Assert.Throws<AuthenticationException>(() => members.ValidateUsers(settings, "admin", user.Login, "faux", "poste1"));
            Assert.False(stored(user).IsLocked);
            Assert.Throws<AuthenticationException>(() => members.ValidateUsers(settings, "admin", user.Login, "faux", "poste1"));
            Assert.True(stored(user).IsLocked);

            var unknown = Some.Name("personne");
            // An unknown login gets its own message, which names the login.
            Assert.Equal("impossible de trouver l'utilisateur " + unknown,
                Assert.Throws<AuthenticationException>(() => members.ValidateUsers(settings, "admin", unknown, "secret", "poste1")).Message);
        }

        [Fact]
        public void PasswordsAndQuestionsAreChangedOrResetAndAccountsLockedAndUnlocked()
        {
            var user = createUser();
            Assert.True(members.ChangePassword(settings, "admin", user.Login, "secret", "nouveau"));
            // The old password now fails. The failure is counted as one bad attempt, below the
            // limit, so the new password still validates.
            Assert.Throws<AuthenticationException>(() => members.ChangePassword(settings, "admin", user.Login, "secret", "autre"));
            Assert.Equal(1, stored(user).LoginBadPasswordAttempted);
            Assert.True(members.ValidateUsers(settings, "admin", user.Login, "nouveau", "poste1"));

            // ResetPassword sets "oublié" as the password, which the later calls use as the
            // current one.
            members.ResetPassword(settings, "admin", user.Login, "oublié");
            Assert.True(members.ChangePasswordQuestionAndAnswer(settings, "admin", user.Login, "oublié", "ville ?", "Lyon"));
            Assert.Equal("ville ?", stored(user).PasswordQuestion);
            Assert.Equal("Lyon", stored(user).PasswordQuestionAnswer);

            // While the account is locked, both the password change and the question change are
            // refused.
            members.LockUser(settings, "admin", user.Login);
            Assert.True(stored(user).IsLocked);
            Assert.Throws<AuthenticationException>(() => members.ChangePassword(settings, "admin", user.Login, "oublié", "autre"));
            Assert.Throws<AuthenticationException>(() => members.ChangePasswordQuestionAndAnswer(settings, "admin", user.Login, "oublié", "q", "r"));
            // Unlocking clears LockedDate but keeps the question, and the password set before the
            // lock works again.
            Assert.True(members.UnlockUser(settings, "admin", user.Login));
            Assert.False(stored(user).IsLocked);
            Assert.Null(stored(user).LockedDate);
            Assert.Equal("ville ?", stored(user).PasswordQuestion);
            Assert.True(members.ChangePassword(settings, "admin", user.Login, "oublié", "autre"));
            // UnlockUser returns false for an unknown login rather than throwing.
            Assert.False(members.UnlockUser(settings, "admin", Some.Name("personne")));
        }

        [Fact]
        public void RolesAreCreatedFoundUpdatedListedAndDeleted()
        {
            var name = Some.Name("role");
            roles.CreateRole(settings, "admin", name, "description");
            var role = roles.GetRoleByName(settings, name);
            Assert.Equal("description", role.Description);
            Assert.Equal(name, roles.GetRole(settings, role.Id).Name);
            Assert.True(roles.RoleExists(settings, name));
            Assert.Contains(roles.ListAllRoles(settings), x => x.Id == role.Id);

            role.Description = "modifiée";
            roles.UpdateRole(settings, "admin", role);
            Assert.Equal("modifiée", roles.GetRoleByName(settings, name).Description);

            Assert.True(roles.DeleteRole(settings, "admin", name));
            Assert.False(roles.RoleExists(settings, name));
            // A second delete of the same name returns false, and the lookup by name then gives
            // null.
            Assert.False(roles.DeleteRole(settings, "admin", name));
            Assert.Null(roles.GetRoleByName(settings, name));
        }

        [Fact]
        public void UsersAreAddedToAndRemovedFromRoles()
        {
            var user = createUser();
            var sales = Some.Name("ventes");
            var buying = Some.Name("achats");
            roles.CreateRole(settings, "admin", sales, null);
            roles.CreateRole(settings, "admin", buying, null);

            // The unknown user and the unknown role in the lists must not stop the known pair from
            // being assigned.
            roles.AddUsersToRoles(settings, "admin", new[] { user.Login, Some.Name("personne") }, new[] { sales, buying, Some.Name("inconnu") });
            // The repeated assignment must not create a second link, as the single user found for
            // sales shows.
            roles.AddUsersToRoles(settings, "admin", new[] { user.Login }, new[] { sales });
            // Both sides are sorted, since the order of returned roles is not part of what is
            // checked.
            Assert.Equal(new[] { buying, sales }.OrderBy(x => x), roles.GetRolesForUser(settings, user.Login).Select(x => x.Name).OrderBy(x => x));
            Assert.Equal(user.Id, Assert.Single(roles.GetUsersForRole(settings, sales)).Id);
            Assert.Equal(user.Id, Assert.Single(roles.ListAllUserByRole(settings, buying)).Id);

            roles.RemoveUsersFromRoles(settings, "admin", new[] { user.Login }, new[] { sales });
            Assert.Equal(buying, Assert.Single(roles.GetRolesForUser(settings, user.Login)).Name);
            Assert.Empty(roles.GetUsersForRole(settings, sales));

            // An unknown role or user throws IndexOutOfRangeException rather than giving an empty
            // list.
            Assert.Throws<IndexOutOfRangeException>(() => roles.GetUsersForRole(settings, Some.Name("inconnu")));
            Assert.Throws<IndexOutOfRangeException>(() => roles.GetRolesForUser(settings, Some.Name("personne")));
        }

        [Fact]
        public void RulesAreAddedUpdatedListedFoundByNameAndDeleted()
        {
            var rule = new RuleModel { Id = Guid.NewGuid(), RuleName = Some.Name("regle"), RuleDescription = "lire" };
            rules.AddRule(settings, "admin", rule);
            Assert.Equal("lire", rules.GetRuleByName(settings, rule.RuleName).RuleDescription);

            rule.RuleDescription = "écrire";
            rules.UpdateRule(settings, "admin", rule);
            Assert.Equal("écrire", rules.ListAllRule(settings).Single(x => x.Id == rule.Id).RuleDescription);

            // The rule is deleted by Id and looked up by name, and the lookup must find nothing.
            rules.DeleteRule(settings, "admin", rule.Id);
            Assert.Null(rules.GetRuleByName(settings, rule.RuleName));
        }

        [Fact]
        public void RulesAreGrantedToRolesAndAllowTheirUsers()
        {
            var user = createUser();
            var outsider = createUser();
            var role = Some.Name("role");
            roles.CreateRole(settings, "admin", role, null);
            roles.AddUsersToRoles(settings, "admin", new[] { user.Login }, new[] { role });
            var read = new RuleModel { Id = Guid.NewGuid(), RuleName = Some.Name("lire") };
            var write = new RuleModel { Id = Guid.NewGuid(), RuleName = Some.Name("ecrire") };
            rules.AddRule(settings, "admin", read);
            rules.AddRule(settings, "admin", write);

            // The unknown rule name is passed over, and granting read a second time adds no link,
            // so the role holds exactly 2 rules.
            rules.AddRulesToRoles(settings, "admin", new[] { read.RuleName, write.RuleName, Some.Name("inconnue") }, new[] { role });
            rules.AddRulesToRoles(settings, "admin", new[] { read.RuleName }, new[] { role });
            Assert.Equal(2, rules.GetRulesToRole(settings, role).Count);
            Assert.Equal(role, Assert.Single(rules.GetRolesToRule(settings, read.RuleName)).Name);
            // A user is allowed a rule only through a role that holds it. The outsider has no
            // role, and an unknown rule is refused.
            Assert.True(rules.CheckIfUserAllowedForRule(settings, user.Login, read.RuleName));
            Assert.False(rules.CheckIfUserAllowedForRule(settings, outsider.Login, read.RuleName));
            Assert.False(rules.CheckIfUserAllowedForRule(settings, user.Login, Some.Name("inconnue")));

            // RemoveRuleToRoles takes one rule and many roles, while RemoveRulesToRole below takes
            // many rules and one role.
            rules.RemoveRuleToRoles(settings, "admin", read.RuleName, new[] { role });
            Assert.Equal(write.Id, Assert.Single(rules.GetRulesToRole(settings, role)).Id);
            Assert.False(rules.CheckIfUserAllowedForRule(settings, user.Login, read.RuleName));
            rules.RemoveRulesToRole(settings, "admin", new[] { write.RuleName }, role);
            Assert.Empty(rules.GetRulesToRole(settings, role));
            Assert.Empty(rules.GetRolesToRule(settings, write.RuleName));

            // Unknown names give null here, while a known role or rule with no links gives an
            // empty list.
            Assert.Null(rules.GetRulesToRole(settings, Some.Name("inconnu")));
            Assert.Null(rules.GetRolesToRule(settings, Some.Name("inconnue")));
        }

        [Fact]
        public void UserModelConvertsToAndFromMembershipUser()
        {
            var model = new UserModel
            {
                Id = Guid.NewGuid(), Name = "jdupont", Login = "jdupont", Email = "j@quavira.fr", PasswordQuestion = "ville ?", Comment = "c",
                IsApproved = true, IsLocked = true, CreateDate = new DateTime(2026, 1, 2), LastLoginDate = new DateTime(2026, 2, 3)
            };
            // The second argument is the provider name that the MembershipUser carries.
            var member = UserModel.ParseModelToMemberShip(model, "QuaviRa");
            Assert.Equal("jdupont", member.UserName);
            Assert.Equal(model.Id, member.ProviderUserKey);
            Assert.True(member.IsLockedOut);
            // LastActivityDate, left unset on the model, comes out as SqlDateTime.MinValue rather
            // than DateTime.MinValue.
            Assert.Equal(System.Data.SqlTypes.SqlDateTime.MinValue.Value, member.LastActivityDate);

            // Under Mono, MembershipUser.IsOnline starts System.Web, whose configuration system then stands in
            // for this process's App.config (WCF endpoints and clients): the process's own is put back.
            var configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            // The value is kept before the conversion and restored in finally, so it comes back
            // even if the conversion throws.
            var ownConfiguration = configSystem.GetValue(null);
            UserModel back;
            try
            {
                back = UserModel.ParseUserToModel(member);
            }
            finally
            {
                configSystem.SetValue(null, ownConfiguration);
            }
            Assert.Equal(model.Id, back.Id);
            Assert.Equal("jdupont", back.Login);
            Assert.Equal("j@quavira.fr", back.Email);
            Assert.Equal("ville ?", back.PasswordQuestion);
            Assert.True(back.IsApproved);
            Assert.Equal(model.LastLoginDate, back.LastLoginDate);
            // LockedDate must come back equal to LastLockOutDate, whatever value the conversion
            // gives that field.
            Assert.Equal(back.LastLockOutDate, back.LockedDate);
        }
    }
}
