/*
 * Static create, read, update and delete operations for accounting accounts, each forwarding to
 * the IDataAccessClient the caller passes in, with no state kept between calls. Every method first
 * writes an info log entry, then reads the VW_Accounting_Account view or the Accounting_Account
 * table, or writes to that table. Insert generates the key on the client side and returns the same
 * model with Id filled in. Update and Delete then locate the row by that key. Lookups return null
 * when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuaviRa.DataAccess;
using QuaviRa.DataAccess.Client;
using QuaviRa.ERP.AccountingRule.Models;

namespace QuaviRa.ERP.AccountingRule.Bll
{
    public static class AccountBll
    {
        /// <summary>
        /// Retourne la liste des comptes
        /// </summary>
        public static List<AccountModel> ListAll(IDataAccessClient client)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "AccountingBll", "ListAll", "début du processus");
            // Reads the VW_Accounting_Account view with no filter, parameters or ordering, so
            // every account comes back in the order the view yields; GetByNumber builds on this
            // list.
            return client.GetDataList<AccountModel>("VW_Accounting_Account", null, null, null);
        }

        /// <summary>
        /// Insérer un nouveau compte
        /// </summary>
        public static AccountModel Insert(IDataAccessClient client, AccountModel accounting, string userLogin)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "AccountingBll", "Insert", "début du processus");
            // The key is generated here rather than by the database, so the same value can serve
            // both as the Id column and as the row key given to client.Insert, and then be handed
            // back to the caller.
            var id = Guid.NewGuid();
            var parameters = new List<DataAccess.DbParameterModel>()
            {
                new DataAccess.DbParameterModel() {Name = "Id", Value = id},
                new DataAccess.DbParameterModel() {Name = "Numero", Value = accounting.Numero},
                new DataAccess.DbParameterModel() {Name = "Label", Value = accounting.Label},                
                new DataAccess.DbParameterModel() {Name = "IsContactAccount", Value = accounting.IsContactAccount},
                new DataAccess.DbParameterModel() {Name = "IsProductAccount", Value = accounting.IsProductAccount},
                new DataAccess.DbParameterModel() {Name = "IsVTAAccount", Value = accounting.IsVTAAccount},
                 
            };
            client.Insert("Accounting_Account", parameters, id, userLogin);

            // The model is stamped only after client.Insert returns, so if the insert throws, the
            // caller's model keeps its previous Id.
            accounting.Id = id;

            return accounting;
        }
        /// <summary>
        /// Modifier un compte
        /// </summary>
        public static void Update(IDataAccessClient client, AccountModel account, string userLogin)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "AccountingBll", "Update", "début du processus");
           
            var parameters = new List<DataAccess.DbParameterModel>()
            {   
                new DataAccess.DbParameterModel() {Name = "Numero", Value = account.Numero},
                new DataAccess.DbParameterModel() {Name = "Label", Value = account.Label},
                new DataAccess.DbParameterModel() {Name = "IsContactAccount", Value = account.IsContactAccount},
                new DataAccess.DbParameterModel() {Name = "IsProductAccount", Value = account.IsProductAccount},
                new DataAccess.DbParameterModel() {Name = "IsVTAAccount", Value = account.IsVTAAccount},

            };
            // Id is not in the parameter list: it only selects the row, so an account's key never
            // changes while the five listed columns take the model's values.
            client.Update("Accounting_Account", parameters, account.Id, userLogin);

          
        }

        /// <summary>
        /// Retourne un compte suivant l id du compte
        /// </summary>
        public static AccountModel Get(IDataAccessClient client, Guid accountingId)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "AccountingBll", "GetAccounting", "début du processus");
            // Reads the Accounting_Account table directly rather than the view used by ListAll,
            // with the key passed as a string parameter; FirstOrDefault yields null when no row
            // has that id.
            return client.GetDataList<AccountModel>("Accounting_Account", "Id=@p0", new DataAccess.WhereParameter[] { new QuaviRa.DataAccess.WhereParameter { Name = "p0", Value = accountingId.ToString() } }).FirstOrDefault();
        }

        /// <summary>
        /// Supprimer un compte suivant l id du compte 
        /// </summary>
        public static void Delete(IDataAccessClient client, Guid accountingId, string userLogin)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "AccountingBll", "GetAccounting", "début du processus");
            client.DeleteItem("Accounting_Account", accountingId, userLogin);
        }

        /// <summary>
        /// Retourne un compte suivant le numero de compte
        /// </summary>
        public static AccountModel GetByNumber(IDataAccessClient client, string numero)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "AccountingBll", "GetAccounting", "début du processus");
            // Loads every account through ListAll and filters in memory with ordinal,
            // case-sensitive string equality, so "401" does not match " 401". The first match wins
            // if several accounts share a number, and null comes back when none does.
            return ListAll(client).FirstOrDefault(x=>x.Numero==numero);
        }
    }
}
