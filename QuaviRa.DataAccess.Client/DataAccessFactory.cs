using System;
using System.Linq;
using System.ServiceModel;
using QuaviRa.DataAccess;

namespace QuaviRa.DataAccess.Client
{
    /// <summary>
    /// Factory for creating DataAccess objects from the given settings.
    /// </summary>
    public static class DataAccessFactory
    {
        /// <summary>
        /// Create a DataAccess client for the given settings.
        /// </summary>
        /// <param name="settings">Organization settings</param>
        /// <returns>Data access client</returns>
        public static IDataAccessClient CreateClient(OrganizationSetting settings)
        {
            IDataAccessClient client = null;
            // The provider name is matched exactly and case-sensitively; "DirectAccess" and "DAC"
            // are aliases for the same direct client.
            switch (settings.DataAccessProviderType)
            {
                case "DirectAccess":
                case "DAC":
                    client = new DirectAccessClient(settings);
                    break;
                case "WCF":
                    client = new WcfDataAccessClient(settings);
                    break;
                default:
                    // Any other value, including null or empty, fails here, so a misspelled
                    // setting surfaces at creation rather than on first use.
                    throw new System.NotSupportedException("Provider");
            }
            return client;
        }

        /// <summary>
        /// Get a direct database connection to the framework database.
        /// </summary>
        /// <param name="setting">Settings</param>
        /// <param name="name">Connection string name</param>
        /// <returns>Data access client</returns>
        public static IDataAccessClient GetConnection(OrganizationSetting setting, string name)
        {
            DirectAccessClient client = new DirectAccessClient(setting);
            // Connect only records the name; no database work happens until the first call on the
            // returned client.
            client.Connect(name);
            return client;
        }
    }
}
