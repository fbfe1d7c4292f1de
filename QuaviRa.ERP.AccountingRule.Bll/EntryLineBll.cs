using QuaviRa.DataAccess;
using QuaviRa.DataAccess.Client;
using QuaviRa.ERP.AccountingRule.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuaviRa.ERP.AccountingRule.Bll
{
    /// <summary>
    /// Business Layers de la table EntryLine
    /// </summary>
    public class EntryLineBll
    {
        /// <summary>
        /// Lister tous les lignes d'écriture
        /// </summary>
        /// <param name="client">le client de connexion à la base de donénes</param>
        /// <returns></returns>
        public static List<EntryLineModel> ListAll(IDataAccessClient client)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "EntryLineBll", "ListAll", "début du processus");
            return client.GetDataList<EntryLineModel>("Accounting_EntryLine", null, null, null, 0, 0);
        }
        /// <summary>
        /// Inserer une ligne d'écriture en base de données
        /// </summary>
        /// <param name="client">le client de connexion à la base de donénes</param>
        /// <param name="line">modèle de la ligne d'écriture</param>
        /// <param name="userLogin">login de l'utilisateur</param>
        /// <returns></returns>
        public static EntryLineModel Insert(IDataAccessClient client, EntryLineModel line, string userLogin)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "EntryLineBll", "Insert", "début du processus");
            // The parent entry is looked up through line.EntryId. An unknown or already validated
            // entry blocks the insert, so lines can never be added to a validated entry.
            var entry = EntryBll.Get(client, line.EntryId);
            if (entry == null)
            {
                throw new NotSupportedException("impossible d'ajouter une ligne pour une écriture qui n'existe pas !");
            }
            if (entry.IsValid)
            {
                throw new NotSupportedException("impossible d'ajouter une ligne pour une écriture qui déjà validée !");

            }
            // This runs only after both checks have passed. The line keeps the Id it was given,
            // and the same object is returned.
            client.CreateItem("Accounting_EntryLine", line, line.Id, userLogin);
            return line;
        }
        /// <summary>
        /// Mettre à jour une ligne d'écriture en base de données
        /// </summary>
        /// <param name="client">le client de connexion à la base de donénes</param>
        /// <param name="line">modèle de la ligne d'écriture</param>
        /// <param name="userLogin">login de l'utilisateur</param>
        public static void Update(IDataAccessClient client, EntryLineModel line, string userLogin)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "EntryLineBll", "Update", "début du processus");
            // The entry is checked using the EntryId from the incoming model, and the stored line's
            // own entry too, so a line cannot be moved out of a validated entry.
            var entry = EntryBll.Get(client, line.EntryId);
            if (entry == null)
            {
                throw new NotSupportedException("impossible de modifier une ligne pour une écriture qui n'existe pas !");
            }
            var stored = Get(client, line.Id);
            if (entry.IsValid || (stored != null && stored.EntryId != line.EntryId && EntryBll.Get(client, stored.EntryId)?.IsValid == true))
            {
                throw new NotSupportedException("impossible de modifier une ligne pour une écriture qui déjà validée !");

            }
            client.UpdateItem("Accounting_EntryLine", line, line.Id, userLogin);
        }
        /// <summary>
        /// Obtenir une ligne d'écriture de la base de données
        /// </summary>
        /// <param name="client">le client de connexion à la base de donénes</param>
        /// <param name="lineId">id de la ligne d'écriture</param>
        /// <returns></returns>
        public static EntryLineModel Get(IDataAccessClient client, Guid lineId)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "EntryLineBll", "Get", "début du processus");
            return (client.GetDataList<EntryLineModel>("Accounting_EntryLine", "Id=@p0", new WhereParameter[] { new WhereParameter() { Name = "p0", Value = lineId.ToString() } }, null, 0, 0)).FirstOrDefault();
        }
        /// <summary>
        /// Supprimer une ligne d'écriture de la base de données
        /// </summary>
        /// <param name="client">le client de connexion à la base de donénes</param>
        /// <param name="lineId">id de la ligne d'écriture</param>
        /// <param name="userLogin">login de l'utilisateur</param>
        public static void Delete(IDataAccessClient client, Guid lineId, string userLogin)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "EntryLineBll", "Delete", "début du processus");
            // The stored line is read first because only its EntryId says which entry must be
            // checked. A missing line throws IndexOutOfRangeException, while an entry problem
            // throws NotSupportedException.
            var line = Get(client, lineId);
            if (line == null)
            {
                throw new IndexOutOfRangeException("impossible de trouver la ligne");
            }
            var entry = EntryBll.Get(client, line.EntryId);
            if (entry == null)
            {
                throw new NotSupportedException("impossible de supprimer une ligne pour une écriture qui n'existe pas !");
            }
            if (entry.IsValid)
            {
                throw new NotSupportedException("impossible supprimer une ligne pour une écriture qui déjà validée !");

            }
            // This is reached only when the line exists and its entry exists and is not validated.
            client.DeleteItem("Accounting_EntryLine", lineId, userLogin);
        }
        /// <summary>
        /// Obtenir les lignes d'écriture liées à une écriture
        /// </summary>
        /// <param name="client">le client de connexion à la base de donénes</param>
        /// <param name="entryId">id de l'écriture</param>
        /// <returns></returns>
        public static List<EntryLineModel> GetLinesForEntry(IDataAccessClient client, Guid entryId)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "EntryLineBll", "GetLinesForEntry", "début du processus");
            // An unknown entry throws instead of returning an empty list. An existing entry with
            // no lines still gives an empty list.
            var entry = EntryBll.Get(client, entryId);
            if (entry == null)
            {
                throw new IndexOutOfRangeException("impossible de trouver l'écriture");
            }
            // All lines are loaded and then filtered in memory. The LineNumber sort gives callers
            // a stable order, for example lines 1, 2, 3, whatever the storage order.
            return ListAll(client).Where(x => x.EntryId == entryId).OrderBy(x => x.LineNumber).ToList();
        }
    }
}
