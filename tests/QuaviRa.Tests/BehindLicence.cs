using System;
using System.Configuration;
using System.Data.Common;
using System.Linq;
using System.Runtime.Serialization;
using HarmonyLib;
using QuaviRa.DataAccess;
using QuaviRa.DataAccess.Client;
using QuaviRa.DataAccess.Wcf;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace QuaviRa.Tests
{
    /// <summary>
    /// The one helper that begins behind the licence check of DirectAccess (which refuses every organization):
    /// it builds a DirectAccess in the state that openConnection leaves after the check and hands it to the real
    /// callers where they create one, DirectAccessClient.connect and DataAccessService.createclient.
    /// </summary>
    public static class BehindLicence
    {
        public const string OrganizationName = "QuaviRa";

        /// <summary>Off, the callers create their DirectAccess themselves and meet the licence check.</summary>
        public static bool Active = true;

        private static readonly Lazy<Harmony> patches = new Lazy<Harmony>(() =>
        {
            // Under Mono, ApplicationSettingsBase reads the .config of the entry assembly, which a test's AppDomain
            // has not: the infra connection string is taken from this AppDomain's App.config, as the host reads it.
            var section = (ClientSettingsSection)ConfigurationManager.GetSection("applicationSettings/QuaviRa.DataAccess.Properties.Settings");
            var infraSettings = (SettingsBase)typeof(DbInfraDataContext).Assembly.GetType("QuaviRa.DataAccess.Properties.Settings").GetProperty("Default").GetValue(null);
            infraSettings["QuaviRaInfraConnectionString"] = section.Settings.Get("QuaviRaInfraConnectionString").Value.ValueXml.InnerText;
            var harmony = new Harmony("QuaviRa.Tests.BehindLicence");
            harmony.Patch(AccessTools.Method(typeof(DirectAccessClient), "connect"), new HarmonyMethod(typeof(BehindLicence), nameof(connectPrefix)));
            harmony.Patch(AccessTools.Method(typeof(DataAccessService), "createclient"), new HarmonyMethod(typeof(BehindLicence), nameof(createclientPrefix)));
            return harmony;
        });

        /// <summary>Settings as a caller sends them, for the seeded organization.</summary>
        public static T Settings<T>(string providerType = "DirectAccess") where T : OrganizationSetting, new()
        {
            patches.Value.GetType();
            using (var db = new DbInfraDataContext())
            {
                var organization = db.Organization.Single(x => x.Name == OrganizationName);
                return new T { OrganizationName = OrganizationName, OrganizationId = organization.Id, OrganizationLicense = Guid.NewGuid(), DataAccessProviderType = providerType };
            }
        }

        public static DirectAccess Open(OrganizationSetting settings, string connectionName = null)
        {
            var access = (DirectAccess)FormatterServices.GetUninitializedObject(typeof(DirectAccess));
            var fields = Traverse.Create(access);
            using (var db = new DbInfraDataContext())
            {
                var organization = db.Organization.Single(x => x.Name == settings.OrganizationName);
                var name = string.IsNullOrEmpty(connectionName) ? organization.DatabaseCnx : connectionName;
                var connectionString = db.DataBaseConnectionStrings.Single(x => x.ConnectionName == name);
                var factory = DbProviderFactories.GetFactory(connectionString.ConnectionProvider);
                DbConnection connection = factory.CreateConnection();
                connection.ConnectionString = connectionString.ConnectionString;
                connection.Open();
                fields.Field("_settings").SetValue(settings);
                fields.Field("_dbConnectionName").SetValue(connectionName ?? string.Empty);
                fields.Field("organization").SetValue(organization);
                fields.Field("_cnxStringSetting").SetValue(connectionString);
                fields.Field("_dbProviderFactory").SetValue(factory);
                fields.Field("dbConnection").SetValue(connection);
            }
            return access;
        }

        private static bool connectPrefix(OrganizationSetting ____settings, string ____dbCnxName, ref DirectAccess __result)
        {
            if (!Active) return true;
            __result = Open(____settings, ____dbCnxName);
            return false;
        }

        private static bool createclientPrefix(OrganizationSetting settings, ref DirectAccess ___dac, ref Organization ____organization)
        {
            if (!Active) return true;
            ___dac = Open(settings);
            ____organization = ___dac.Organization;
            return false;
        }
    }
}
