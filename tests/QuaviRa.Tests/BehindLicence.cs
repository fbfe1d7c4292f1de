using System;
using System.Configuration;
using System.Data.Common;
using System.Linq;
using HarmonyLib;
using QuaviRa.DataAccess;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace QuaviRa.Tests
{
    /// <summary>
    /// The one helper that begins behind the licence check of DirectAccess (which refuses every organization):
    /// where the program creates a DirectAccess (DirectAccessClient, DataAccessService), it is built in the state
    /// that openConnection leaves after the check: its organization, connection-string row, provider factory and
    /// open connection.
    /// </summary>
    public static class BehindLicence
    {
        public const string OrganizationName = "QuaviRa";

        /// <summary>Off, DirectAccess runs its own constructor and meets the licence check.</summary>
        public static bool Active = true;

        private static readonly Lazy<Harmony> patches = new Lazy<Harmony>(() =>
        {
            // Under Mono, ApplicationSettingsBase reads the .config of the entry assembly, which a test's AppDomain
            // has not: the infra connection string is taken from this AppDomain's App.config, as the host reads it.
            var section = (ClientSettingsSection)ConfigurationManager.GetSection("applicationSettings/QuaviRa.DataAccess.Properties.Settings");
            var infraSettings = (SettingsBase)typeof(DbInfraDataContext).Assembly.GetType("QuaviRa.DataAccess.Properties.Settings").GetProperty("Default").GetValue(null);
            infraSettings["QuaviRaInfraConnectionString"] = section.Settings.Get("QuaviRaInfraConnectionString").Value.ValueXml.InnerText;
            var harmony = new Harmony("QuaviRa.Tests.BehindLicence");
            harmony.Patch(AccessTools.Constructor(typeof(DirectAccess), new[] { typeof(OrganizationSetting) }), new HarmonyMethod(typeof(BehindLicence), nameof(constructorPrefix)));
            harmony.Patch(AccessTools.Constructor(typeof(DirectAccess), new[] { typeof(OrganizationSetting), typeof(string) }), new HarmonyMethod(typeof(BehindLicence), nameof(namedConstructorPrefix)));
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

        private static bool constructorPrefix(DirectAccess __instance, OrganizationSetting settings) => namedConstructorPrefix(__instance, settings, string.Empty);

        private static bool namedConstructorPrefix(DirectAccess __instance, OrganizationSetting settings, string dbConnectionName)
        {
            if (!Active) return true;
            var fields = Traverse.Create(__instance);
            using (var db = new DbInfraDataContext())
            {
                var organization = db.Organization.Single(x => x.Name == settings.OrganizationName);
                var name = string.IsNullOrEmpty(dbConnectionName) ? organization.DatabaseCnx : dbConnectionName;
                var connectionString = db.DataBaseConnectionStrings.Single(x => x.ConnectionName == name);
                var factory = DbProviderFactories.GetFactory(connectionString.ConnectionProvider);
                DbConnection connection = factory.CreateConnection();
                connection.ConnectionString = connectionString.ConnectionString;
                connection.Open();
                fields.Field("_settings").SetValue(settings);
                fields.Field("_dbConnectionName").SetValue(dbConnectionName);
                fields.Field("organization").SetValue(organization);
                fields.Field("_cnxStringSetting").SetValue(connectionString);
                fields.Field("_dbProviderFactory").SetValue(factory);
                fields.Field("dbConnection").SetValue(connection);
            }
            return false;
        }
    }
}
