/*
 * Holds the per-session data-access client and organization setting that every operation of
 * AccountingService uses.
 */
using QuaviRa.DataAccess;
using QuaviRa.DataAccess.Client;
using QuaviRa.ERP.AccountingRule.Bll;
using QuaviRa.ERP.AccountingRule.Models;

namespace QuaviRa.ERP.AccountingRule.Wcf
{
    /// <summary>
    /// Service WCF de comptabilité.
    /// </summary>
    public partial class AccountingService : IAccountingService
    {
        #region Récupération de la conf serveur

        IDataAccessClient _client;
        AccountingOrganizationSetting _setting;

        /// <summary>
        /// Must run before any operation, because until then _client is null and is passed as null
        /// to the business layer.
        /// </summary>
        public void InitializeSession(AccountingOrganizationSetting setting)
        {
            _setting = setting;
            _client = DataAccessFactory.CreateClient(setting);
        }

        #endregion
    }
}
