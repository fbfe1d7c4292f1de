/*
 * Tests the data layer through the client that DataAccessFactory builds, against the seeded
 * organization's database, with every DirectAccess built past the licence check by BehindLicence.
 * Each test makes its own rows under names from Some.Name and then filters on those names, so
 * Assert.Single and Assert.Empty hold only if those names are not already in the tables. The tests
 * cover records with their history and event entries, paging, raw commands inside transactions,
 * logging, media, the organization, translations and the choice of provider. BehindLicence.Active
 * and LogManager's level are static and shared, and some tests change them, so these tests rely on
 * the assembly running its tests one at a time.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using QuaviRa.DataAccess;
using QuaviRa.DataAccess.Client;
using QuaviRa.DataAccess.Wcf;
using QuaviRa.ERP.AccountingRule.Models;
using QuaviRa.Security.Entities;
using Xunit;

namespace QuaviRa.Tests
{
    /// <summary>The data layer, through DataAccessFactory's client as the Bll classes join it.</summary>
    public class DataAccessTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets fresh settings. A test
        /// that changes OrganizationName or DataAccessProviderType on them does not affect the next
        /// test.
        /// </summary>
        private readonly OrganizationSetting settings = BehindLicence.Settings<OrganizationSetting>();
        private readonly IDataAccessClient client;

        public DataAccessTests()
        {
            // Built once per test from the settings above, so later changes to the settings reach
            // only clients that are created afterwards.
            client = DataAccessFactory.CreateClient(settings);
        }

        /// <summary>
        /// Inserts a role whose Description is "avant" and asserts one affected row. The returned
        /// model is what callers later update, delete or filter by Id or Name.
        /// </summary>
        private RoleModel createRole(string name = null)
        {
            var role = new RoleModel { Id = Guid.NewGuid(), Name = name ?? Some.Name("role"), Description = "avant" };
            Assert.Equal(1, client.CreateItem("Roles", role, role.Id, "createur"));
            return role;
        }

        [Fact]
        public void LicenceCheckRefusesTheSeededOrganizationAndAnUnknownOne()
        {
            // With Active off, the DirectAccess constructors run their own code, licence check
            // included. The finally block turns it back on so that the tests that follow keep
            // building clients.
            BehindLicence.Active = false;
            try
            {
                // Creating the client and reading from it share one lambda, so the assertion
                // passes wherever in that chain the exception is thrown. Assert.Throws<Exception>
                // needs that exact type, not a subclass.
                var refused = Assert.Throws<Exception>(() => DataAccessFactory.CreateClient(settings).GetDataList<RoleModel>("Roles"));
                Assert.Equal("Vous ne pouvez pas vous connecter à l'organisation QuaviRa la licence est invalide !", refused.Message);

                var unknown = Some.Name("Inconnue");
                // This changes only this test's settings instance, so the next test still uses the
                // seeded name.
                settings.OrganizationName = unknown;
                var notFound = Assert.Throws<Exception>(() => DataAccessFactory.CreateClient(settings).GetDataList<RoleModel>("Roles"));
                Assert.Equal("Impossible de trouver l'organisation " + unknown, notFound.Message);
            }
            finally
            {
                BehindLicence.Active = true;
            }
        }

        [Fact]
        public void CreateUpdateDeleteRecordEventEntriesAndHistoryVersions()
        {
            var role = createRole();
            role.Description = "après";
            Assert.Equal(1, client.UpdateItem("Roles", role, role.Id, "modificateur"));

            // Some.Where supplies the value bound to @p0 in the filter text.
            var stored = Assert.Single(client.GetDataList<RoleModel>("Roles", "Name=@p0", Some.Where(role.Name)));
            Assert.Equal(role.Id, stored.Id);
            Assert.Equal("après", stored.Description);
            Assert.NotNull(client.GetEventEntry("Roles", "Insert", role.Id));
            Assert.NotNull(client.GetEventEntry("Roles", "Update", role.Id));

            Assert.Equal(1, client.DeleteItem("Roles", role.Id, "effaceur"));
            Assert.Empty(client.GetDataList<RoleModel>("Roles", "Name=@p0", Some.Where(role.Name)));
            Assert.NotNull(client.GetEventEntry("Roles", "Delete", role.Id));
            // History comes back newest first, and the delete also records a version under its own
            // user, so there are three entries in reverse order.
            Assert.Equal(new[] { "effaceur", "modificateur", "createur" }, client.GetHistoryForObject("Roles", role.Id).Select(x => x.UserLogin));
        }

        [Fact]
        public void InsertAndUpdateFromAParameterList()
        {
            var id = Guid.NewGuid();
            var name = Some.Name("livre");
            // Description is passed explicitly as null, so the row starts with no description.
            client.Insert("Accounting_Book", new List<DbParameterModel>
            {
                new DbParameterModel { Name = "Id", Value = id },
                new DbParameterModel { Name = "Name", Value = name },
                new DbParameterModel { Name = "Description", Value = null }
            }, id, "createur");
            // Only Description is sent, and the Name check below shows that columns left out of an
            // update keep their values.
            client.Update("Accounting_Book", new List<DbParameterModel> { new DbParameterModel { Name = "Description", Value = "ventes" } }, id, "modificateur");

            var book = Assert.Single(client.GetDataList<BookModel>("Accounting_Book", "Id=@p0", Some.Where(id.ToString())));
            Assert.Equal(name, book.Name);
            Assert.Equal("ventes", book.Description);
            // One insert plus one update gives version 2.
            Assert.Equal(2, client.GetVersionForObject("Accounting_Book", id).HistoryVersion);
        }

        [Fact]
        public void ListsFilterSortAndPageTypedAndByTypeNameThroughTheService()
        {
            var prefix = Some.Name("page");
            // The roles are inserted in the order c, a, b, so the results below follow the sort
            // and not the insert order.
            foreach (var suffix in new[] { "c", "a", "b" })
                createRole(prefix + suffix);
            var filter = Some.Where(prefix + "%");

            Func<int, int, IEnumerable<string>> page = (size, index) =>
                client.GetDataList<RoleModel>("Roles", "Name LIKE @p0", filter, "Name DESC", size, index).Select(x => x.Name.Substring(prefix.Length));
            // A size of 0 turns paging off and returns all three rows.
            Assert.Equal(new[] { "c", "b", "a" }, page(0, 0));
            Assert.Equal(new[] { "c", "b" }, page(2, 0));
            Assert.Equal(new[] { "a" }, page(2, 1));
            Assert.Equal(new[] { "b" }, page(1, 1));

            // The service takes the model type by its full name and returns XML. An ascending sort
            // with a page of 2 gives a then b.
            var xml = new DataAccessService().GetDataList(settings, "Roles", typeof(RoleModel).FullName, "Name LIKE @p0", filter, "Name", 2, 0);
            Assert.Equal(new[] { "a", "b" }, DataSerializer.DeserializeData<RoleModel>(xml).Select(x => x.Name.Substring(prefix.Length)));
        }

        [Fact]
        public void DataTablesAndRawCommands()
        {
            var role = createRole();

            var table = client.GetDataTable("Roles", "Name=@p0", Some.Where(role.Name));
            Assert.Equal("Roles", table.TableName);
            Assert.Equal("avant", Assert.Single(table.Rows.Cast<System.Data.DataRow>())["Description"]);

            var command = client.ExecuteCommandDataTable("RoleNames", "SELECT Name FROM Roles WHERE Id=@p0", Some.Where(role.Id.ToString()), "lecteur");
            Assert.Equal(role.Name, command.Rows[0]["Name"]);

            // These parameters are named with their @ prefix, unlike the @p0 values built by
            // Some.Where.
            client.ExecuteCommand("UPDATE Roles SET Description=@description WHERE Id=@id", new[]
            {
                new DbParameterModel { Name = "@description", Value = "commande" },
                new DbParameterModel { Name = "@id", Value = role.Id.ToString() }
            });
            Assert.Equal("commande", client.GetDataList<RoleModel>("Roles", "Id=@p0", Some.Where(role.Id.ToString())).Single().Description);
            // Both counts are converted to Int64 because the type of the scalar returned by
            // COUNT(*) depends on the provider.
            Assert.Equal(Convert.ToInt64(client.GetDataList<RoleModel>("Roles").Count), Convert.ToInt64(client.ExecuteCommand("SELECT COUNT(*) FROM Roles")));

            // In a pending transaction, the tables and commands run in it; each transaction's connection is released at its end.
            var connections = Some.Connections(client);
            for (int i = 0; i < 20; i++)
                using (client.BeginTransaction())
                {
                    client.ExecuteCommand("UPDATE Roles SET Description=@description WHERE Id=@id", new[]
                    {
                        new DbParameterModel { Name = "@description", Value = "en cours" },
                        new DbParameterModel { Name = "@id", Value = role.Id.ToString() }
                    });
                    // Reads made inside the open transaction see its uncommitted update, both
                    // through GetDataTable and through a raw command.
                    Assert.Equal("en cours", client.GetDataTable("Roles", "Id=@p0", Some.Where(role.Id.ToString())).Rows[0]["Description"]);
                    Assert.Equal("en cours", client.ExecuteCommandDataTable("R", "SELECT Description FROM Roles WHERE Id=@p0", Some.Where(role.Id.ToString()), "lecteur").Rows[0]["Description"]);
                }
            // The transaction is disposed without a commit, and the original value is back, so
            // disposal rolls the update back.
            Assert.Equal("commande", client.GetDataTable("Roles", "Id=@p0", Some.Where(role.Id.ToString())).Rows[0]["Description"]);
            Assert.InRange(Some.Connections(client), 0, connections + 5);
        }

        [Fact]
        public void EventEntriesAreCreatedFilteredUpdatedAndClearedOnceFinished()
        {
            var table = Some.Name("Table");
            var key = Guid.NewGuid();
            client.CreateEventEntry(table, "Import", key);

            var entry = client.GetEventEntry(table, "Import", key);
            // A new entry starts as not executed.
            Assert.False(entry.IsExecuted);
            Assert.Single(client.GetEventEntries(table, "Import", DateTime.Now.AddHours(-1), DateTime.Now.AddHours(1)));
            Assert.Empty(client.GetEventEntries(table, "Export"));
            // A start date an hour ahead excludes the entry created just now.
            Assert.Empty(client.GetEventEntries(table, startDate: DateTime.Now.AddHours(1)));

            entry.IsStarted = true;
            entry.IsExecuted = true;
            entry.ExecuteResultat = 0;
            entry.ProcessorInstance = "traitement";
            client.UpdateEventEntry(entry);
            // Once the entry is started and executed, it no longer appears when only the table is
            // given, so the default filters leave such entries out.
            Assert.Empty(client.GetEventEntries(table));
            Assert.Equal(key, client.GetEventEntries(table, isExecuted: true, isStarted: true, processInstance: "traitement").Single().ObjectPrimarykey);

            // Removes the finished entry, after which a lookup returns null instead of throwing.
            client.ClearFinishedEventEntries();
            Assert.Null(client.GetEventEntry(table, "Import", key));
        }

        [Fact]
        public void HistoryByObjectLastVersionByTableAndDatesThenPurged()
        {
            var before = DateTime.Now.AddSeconds(-1);
            var role = createRole();
            // An update of the unchanged model still adds version 2.
            client.UpdateItem("Roles", role, role.Id, "modificateur");

            Assert.Equal(new[] { 2, 1 }, client.GetHistoryForObject("Roles", role.Id).Select(x => x.HistoryVersion));
            var last = client.GetVersionForObject("Roles", role.Id);
            Assert.Equal(2, last.HistoryVersion);
            Assert.Equal("modificateur", last.UserLogin);
            // The window from before to one second ahead contains both versions of this role.
            Assert.Equal(2, client.GetHistories("Roles", before, DateTime.Now.AddSeconds(1)).Count(x => x.ObjectPrimaryKey == role.Id));
            Assert.DoesNotContain(client.GetHistories("Accounting_Book", before), x => x.ObjectPrimaryKey == role.Id);

            // Removes every history row, and afterwards GetVersionForObject returns null rather
            // than throwing.
            client.PurgeHistory();
            Assert.Empty(client.GetHistoryForObject("Roles", role.Id));
            Assert.Null(client.GetVersionForObject("Roles", role.Id));
        }

        [Fact]
        public void LoggingByLevelAndFiltersThenCleared()
        {
            var source = Some.Name("Source");
            client.LogInfo(source, "Classe", "Lire", "info");
            client.LogWarning(source, "Classe", "Ecrire", "attention");
            client.LogError(source, "Classe", "Ecrire", "erreur");

            var logs = client.GetLogging(source);
            // Info, warning and error are stored as levels 1, 2 and 3.
            Assert.Equal(new[] { 1, 2, 3 }, logs.Select(x => x.EventLevel).OrderBy(x => x));
            // The stored source joins the source and the class name with a dot.
            Assert.All(logs, x => Assert.Equal(source + ".Classe", x.EventSource));
            // A level filter of Warning keeps warning and error, so it works as a minimum level.
            Assert.Equal(new[] { "attention", "erreur" }, client.GetLogging(source, (int)OperationLevels.Warning).Select(x => x.EventMessage).OrderBy(x => x));
            // A null level with the method "Ecrire" and an hour-wide window matches the warning
            // and the error.
            Assert.Equal(2, client.GetLogging(source, null, "Ecrire", DateTime.Now.AddHours(-1), DateTime.Now.AddHours(1)).Count);

            client.ClearLogging();
            Assert.Empty(client.GetLogging(source));
        }

        [Fact]
        public void LogThresholdDropsLevelsBelowIt()
        {
            // LogManager keeps its threshold in a private static field, so the test sets it
            // through reflection.
            var threshold = typeof(LogManager).GetField("_LogLevel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            var source = Some.Name("Seuil");
            threshold.SetValue(null, (int)OperationLevels.Error);
            try
            {
                LogManager.LogWriteInfo(settings, source, "s", "info");
                LogManager.LogWarning(settings, source, "s", "attention");
                LogManager.LogError(settings, source, "s", "erreur");
            }
            finally
            {
                threshold.SetValue(null, 1);
            }
            // With the threshold at Error, only the error call reached the log.
            Assert.Equal(new[] { "erreur" }, client.GetLogging(source).Select(x => x.EventMessage));
        }

        [Fact]
        public void MediaAreAddedFoundUpdatedAndDeleted()
        {
            var key = Some.Name("logo");
            // AddMedia returns the media with its Id filled in.
            var media = client.AddMedia(new Media { OrganizationId = settings.OrganizationId, MediaType = "image/png", MediaKey = key, MediaContent = new Binary(new byte[] { 1, 2, 3 }) });
            Assert.NotEqual(Guid.Empty, media.Id);

            // The media type is matched as a LIKE pattern, so "image/%" finds "image/png".
            Assert.Equal(new byte[] { 1, 2, 3 }, Assert.Single(client.GetMedia("image/%", key)).MediaContent.ToArray());
            Assert.Empty(client.GetMedia("text/plain", key));
            Assert.Contains(client.GetMediaForOrganization(), x => x.Id == media.Id);

            media.MediaContent = new Binary(new byte[] { 4 });
            client.UpdateMedia(media);
            // A null media type matches any type.
            Assert.Equal(new byte[] { 4 }, client.GetMedia(null, key).Single().MediaContent.ToArray());

            client.DeleteMedia(media.Id);
            Assert.Empty(client.GetMedia(null, key));
        }

        [Fact]
        public void CurrentOrganizationIsUpdatedAndItsTranslationsFoundByApplicationAndLanguage()
        {
            var organization = client.CurrentOrganization;
            Assert.Equal(BehindLicence.OrganizationName, organization.Name);
            organization.City = Some.Name("Ville");
            client.UpdateOrganization(organization);
            Assert.Equal(organization.City, client.CurrentOrganization.City);

            var other = new Organization { Id = Guid.NewGuid(), Name = Some.Name("Autre"), DatabaseCnx = "QuaviRaData", LicenseKey = Guid.NewGuid().ToString(), StartUsageDate = DateTime.Today };
            using (var db = new DbInfraDataContext())
            {
                db.Organization.InsertOnSubmit(other);
                db.SubmitChanges();
            }
            // Built with the same settings, this DirectAccess can update another organization
            // while its own Organization stays the seeded one.
            using (var access = new DirectAccess(settings))
            {
                other.City = Some.Name("Ville");
                access.UpdateOrganization(other);
                Assert.Equal(organization.Id, access.Organization.Id);
            }

            var application = Some.Name("Appli");
            using (var db = new DbInfraDataContext())
            {
                // A language and a translation for a new application are inserted straight into
                // the infra database, so the client's lookup by application and language code can
                // find them.
                var french = new Translation_Language { Id = Guid.NewGuid(), LanguageCode = "fr" };
                db.Translation_Language.InsertOnSubmit(french);
                db.Interface_Translation.InsertOnSubmit(new Interface_Translation { Id = Guid.NewGuid(), ApplicationName = application, LanguageId = french.Id });
                db.SubmitChanges();
            }
            Assert.Equal(application, Assert.Single(client.GetInterfaceTranslation(application, "fr")).ApplicationName);
            Assert.Empty(client.GetInterfaceTranslation(application, "en"));
        }

        [Fact]
        public void FactoryPicksTheProviderByNameAndOpensAConnectionByName()
        {
            Func<string, IDataAccessClient> create = type =>
            {
                // Each call overwrites the provider type on this test's settings before the
                // factory reads it.
                settings.DataAccessProviderType = type;
                return DataAccessFactory.CreateClient(settings);
            };
            Assert.IsType<DirectAccessClient>(create("DirectAccess"));
            Assert.IsType<DirectAccessClient>(create("DAC"));
            Assert.IsType<WcfDataAccessClient>(create("WCF"));
            Assert.Equal("Provider", Assert.Throws<NotSupportedException>(() => create("wcf")).Message);
            Assert.Throws<NotSupportedException>(() => create(null));

            var role = createRole();
            var byName = DataAccessFactory.GetConnection(settings, "QuaviRaData");
            Assert.Equal(role.Name, byName.GetDataList<RoleModel>("Roles", "Id=@p0", Some.Where(role.Id.ToString())).Single().Name);
        }
    }
}
