/*
 * Adds one string property to OrganizationSetting and, unlike the other models here, carries no
 * DataContract attribute.
 */
using QuaviRa.DataAccess;

namespace QuaviRa.ERP.AccountingRule.Models
{
    public class AccountingOrganizationSetting : OrganizationSetting
    {
        public string AccountProviderType { get; set; }
    }
}
