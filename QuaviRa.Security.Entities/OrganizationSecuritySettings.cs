/*
 * Holds security options on an OrganizationSetting subclass: a bad-password limit, flags for
 * logging logins and restricting machines or concurrent logins, a password key and a provider type
 * name.
 */
using QuaviRa.DataAccess;

namespace QuaviRa.Security.Entities
{
    public class OrganizationSecuritySettings : OrganizationSetting
    {
        public int MaxBadPasswordAllowed { get; set; }

        public bool LogBadPassword { get; set; }

        public bool RestrictPerMachine { get; set; }

        public bool RestrictConncurrencyLogin { get; set; }

        public bool LogGoodPassword { get; set; }

        public string EncryptPasswordKey { get; set; }

        public string SecurityProviderType { get; set; }

    }
}
