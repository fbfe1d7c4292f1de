/*
 * Starts the host's WCF services once per test class through an xUnit class fixture, then checks
 * over real channels that the data, membership, role, rule and accounting services answer with
 * stored data. RunningHost opens the hosts when it is built and makes each channel from the one
 * endpoint whose contract matches the requested interface. It closes every host when xUnit
 * disposes the fixture. A second test drives the data-access client made from "WCF" settings and
 * checks that twenty calls leave the server's connection count within a margin. A third switches
 * the licence off and expects its refusal as the fault of each call, restoring it in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Transactions;
using System.Web.Security;
using QuaviRa.DataAccess;
using QuaviRa.DataAccess.Client;
using QuaviRa.DataAccess.Wcf;
using QuaviRa.ERP.AccountingRule.Models;
using QuaviRa.ERP.AccountingRule.Wcf;
using QuaviRa.Security.Entities;
using QuaviRa.Security.Wcf;
using Xunit;

namespace QuaviRa.Tests
{
    /// <summary>The host program's services, opened in this process with its own App.config.</summary>
    /// <remarks>
    /// Under Mono, building a net.tcp listener or channel leaves an ambient transaction that is never completed on
    /// the building thread (the host's start, a test's own client), into which LINQ to SQL would then enlist:
    /// it is cleared there.
    /// </remarks>
    public sealed class RunningHost : IDisposable
    {
        /// <summary>
        /// The field initializer runs before the constructor body, so every listener is already
        /// built when the constructor clears Transaction.Current.
        /// </summary>
        public readonly List<ServiceHost> Hosts = Host.Program.Open();

        public RunningHost()
        {
            Transaction.Current = null;
        }

        public T Channel<T>()
        {
            // Single throws if no endpoint, or more than one across all hosts, carries contract T,
            // so each contract must be exposed exactly once. Binding and address come from the
            // host's own description, so no client section is needed.
            var endpoint = Hosts.SelectMany(x => x.Description.Endpoints).Single(x => x.Contract.ContractType == typeof(T));
            // A new ChannelFactory is made on each call and is neither kept nor closed here.
            var channel = new ChannelFactory<T>(endpoint.Binding, endpoint.Address).CreateChannel();
            // Cleared after CreateChannel, because building the channel is the last step that can
            // leave the ambient transaction on the calling thread.
            Transaction.Current = null;
            return channel;
        }

        public void Dispose()
        {
            // Closes the hosts in the order Open returned them.
            foreach (var host in Hosts)
                host.Close();
        }
    }

    /// <summary>
    /// xUnit builds one RunningHost for all tests of this class and disposes it after the last one,
    /// so the tests share the open hosts.
    /// </summary>
    public class HostTests : IClassFixture<RunningHost>
    {
        private readonly RunningHost host;

        public HostTests(RunningHost host)
        {
            this.host = host;
        }

        [Fact]
        public void EachServiceAnswersWithDataThroughWcf()
        {
            var plain = BehindLicence.Settings<OrganizationSetting>();
            // The organization read for licensed settings must carry
            // BehindLicence.OrganizationName, and its settings make the round trip through
            // serialization.
            Assert.Equal(BehindLicence.OrganizationName, host.Channel<IDataAccessService>().GetCurrentOrganization(plain).Name);

            var settings = BehindLicence.Settings<OrganizationSecuritySettings>();
            settings.EncryptPasswordKey = "clé";
            // A unique login from Some.Name keeps this run clear of rows left by earlier runs.
            var login = Some.Name("user");
            MembershipCreateStatus status;
            // The out status comes back across the channel and must be Success before the user is
            // looked up by the Id it returned.
            var user = host.Channel<IMemberShipProviderService>().CreateUser(settings, "admin", login, "secret", "u@quavira.fr", "q", "r", true, null, out status);
            Assert.Equal(MembershipCreateStatus.Success, status);
            Assert.Equal(login, host.Channel<IMemberShipProviderService>().FindUser(settings, "admin", user.Id).Login);

            var role = Some.Name("role");
            host.Channel<IRoleProviderService>().CreateRole(settings, "admin", role, "description");
            Assert.Equal("description", host.Channel<IRoleProviderService>().GetRoleByName(settings, role).Description);

            var rule = new RuleModel { Id = Guid.NewGuid(), RuleName = Some.Name("regle") };
            host.Channel<IAuthorizationRuleService>().AddRule(settings, "admin", rule);
            host.Channel<IAuthorizationRuleService>().AddRulesToRoles(settings, "admin", new[] { rule.RuleName }, new[] { role });
            // The rule is granted and then removed, so the new role must come back with an empty
            // list. For an unknown role the same call returns null.
            host.Channel<IAuthorizationRuleService>().RemoveRulesToRole(settings, "admin", new[] { rule.RuleName }, role);
            Assert.Empty(host.Channel<IAuthorizationRuleService>().GetRulesToRole(settings, role));

            var accounting = host.Channel<IAccountingService>();
            // The same channel object is reused after InitializeSession, so the following calls
            // belong to that session.
            accounting.InitializeSession(BehindLicence.Settings<AccountingOrganizationSetting>());
            // Some.Number("51") gives "51" followed by nine random digits, for example "51" and
            // 123456789 give "51123456789".
            var account = accounting.InsertAccount(new AccountModel { Numero = Some.Number("51"), Label = "Banque", IsVTAAccount = true }, "comptable");
            Assert.True(accounting.GetAccount(account.Id).IsVTAAccount);
        }

        [Fact]
        public void TheWcfProviderDoesTheDataJobsThroughTheDataService()
        {
            // The "WCF" settings pick the client under test, and every write below is checked by
            // reading it back through the same client.
            var settings = BehindLicence.Settings<OrganizationSecuritySettings>("WCF");
            var client = DataAccessFactory.CreateClient(settings);
            var role = new RoleModel { Id = Guid.NewGuid(), Name = Some.Name("role"), Description = "avant" };
            // Each write must report exactly one affected row. The login strings passed are
            // recorded against the versions.
            Assert.Equal(1, client.CreateItem("Roles", role, role.Id, "createur"));
            role.Description = "après";
            Assert.Equal(1, client.UpdateItem("Roles", role, role.Id, "modificateur"));
            Assert.Equal("après", Assert.Single(client.GetDataList<RoleModel>("Roles", "Name=@p0", Some.Where(role.Name))).Description);
            // A create followed by one update gives two history entries, newest first: version 2,
            // then version 1.
            Assert.Equal(new[] { 2, 1 }, client.GetHistoryForObject("Roles", role.Id).Select(x => x.HistoryVersion));
            // The current version is credited to the updater's login, not the creator's.
            Assert.Equal("modificateur", client.GetVersionForObject("Roles", role.Id).UserLogin);
            Assert.NotNull(client.GetEventEntry("Roles", "Update", role.Id));
            Assert.Equal("après", client.GetDataTable("Roles", "Id=@p0", Some.Where(role.Id.ToString())).Rows[0]["Description"]);
            // ExecuteCommandDataTable takes WhereParameter values named "p0" without "@", while
            // ExecuteCommand takes DbParameterModel named "@p0".
            Assert.Equal(role.Name, client.ExecuteCommandDataTable("R", "SELECT Name FROM Roles WHERE Id=@p0", Some.Where(role.Id.ToString()), "lecteur").Rows[0]["Name"]);
            Assert.Equal(role.Name, client.ExecuteCommand("SELECT Name FROM Roles WHERE Id=@p0", new[] { new DbParameterModel { Name = "@p0", Value = role.Id.ToString() } }));
            Assert.Equal(1, client.DeleteItem("Roles", role.Id, "effaceur"));

            var source = Some.Name("Source");
            client.LogWarning(source, "Classe", "Methode", "attention");
            Assert.Equal("attention", Assert.Single(client.GetLogging(source)).EventMessage);
            var key = Some.Name("logo");
            // The media belongs to the client's current organization, and a null first argument to
            // GetMedia still finds the single row by key.
            client.AddMedia(new Media { OrganizationId = client.CurrentOrganization.Id, MediaType = "image/png", MediaKey = key, MediaContent = new System.Data.Linq.Binary(new byte[] { 7 }) });
            Assert.Equal(new byte[] { 7 }, Assert.Single(client.GetMedia(null, key)).MediaContent.ToArray());

            var roleName = Some.Name("role");
            // RoleProviderService is built in-process but given the "WCF" settings, and the role
            // it creates is read back through the same settings.
            new RoleProviderService().CreateRole(settings, "admin", roleName, "par le service de données");
            Assert.Equal("par le service de données", new RoleProviderService().GetRoleByName(settings, roleName).Description);

            // Each call of the data service releases the connection of its DirectAccess.
            var connections = Some.Connections(client);
            // Twenty unfiltered reads are made. If 12 connections were open before, at most 17 may
            // be open after, which allows for other activity but not for one left open per call.
            for (int i = 0; i < 20; i++)
                client.GetDataTable("Roles", null);
            Assert.InRange(Some.Connections(client), 0, connections + 5);
        }

        [Fact]
        public void TheLicenceRefusalComesBackAsTheFaultOfEachCallOfASession()
        {
            // BehindLicence.Active is static state seen by every other test, so it is set back in
            // finally even when an assertion fails.
            BehindLicence.Active = false;
            try
            {
                const string refusal = "Vous ne pouvez pas vous connecter à l'organisation QuaviRa la licence est invalide !";
                // ThrowsAny accepts FaultException or any subclass such as FaultException<T>, so
                // the check holds whatever detail type the host attaches.
                var data = Assert.ThrowsAny<FaultException>(() => host.Channel<IDataAccessService>().GetCurrentOrganization(BehindLicence.Settings<OrganizationSetting>()));
                Assert.Equal(refusal, data.Message);

                var accounting = host.Channel<IAccountingService>();
                // InitializeSession is not expected to fault here; the refusal is expected on each
                // later call of the session.
                accounting.InitializeSession(BehindLicence.Settings<AccountingOrganizationSetting>());
                Assert.Equal(refusal, Assert.ThrowsAny<FaultException>(() => accounting.ListAllAccount()).Message);
                Assert.Equal(refusal, Assert.ThrowsAny<FaultException>(() => accounting.ListAllBook()).Message);
            }
            finally
            {
                BehindLicence.Active = true;
            }
        }
    }
}
