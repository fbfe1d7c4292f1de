using QuaviRa.DataAccess;
using QuaviRa.DataAccess.Client;
using QuaviRa.ERP.AccountingRule.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuaviRa.ERP.AccountingRule.Bll
{
    /// <summary>
    /// Business Layers de la table EntryGuideLine
    /// </summary>
    public class EntryGuideLineBll
    {
        /// <summary>
        /// Lister tous les lignes des guides d'écriture
        /// </summary>
        /// <param name="client">le client de connexion à la base de donénes</param>
        /// <returns></returns>
        public static List<EntryGuideLineModel> ListAll(IDataAccessClient client)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "EntryGuideLineBll", "ListAll", "début du processus");
            return client.GetDataList<EntryGuideLineModel>("Accounting_EntryGuideLine", null, null, null, 0, 0);
        }
        /// <summary>
        /// Inserer une ligne du guide d'écriture en base de données
        /// </summary>
        /// <param name="client">le client de connexion à la base de donénes</param>
        /// <param name="line">modèle de la ligne du guide d'écriture</param>
        /// <param name="userLogin">login de l'utilisateur</param>
        /// <returns></returns>
        public static EntryGuideLineModel Insert(IDataAccessClient client, EntryGuideLineModel line, string userLogin)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "EntryGuideLineBll", "Insert", "début du processus");
            // No check is made here that GuideId points to an existing guide. The line is stored
            // with the Id already set on the model.
            client.CreateItem("Accounting_EntryGuideLine", line, line.Id, userLogin);
            return line;
        }
        /// <summary>
        /// Mettre à jour une ligne du guide d'écriture en base de données
        /// </summary>
        /// <param name="client">le client de connexion à la base de donénes</param>
        /// <param name="line">modèle de la ligne du guide d'écriture</param>
        /// <param name="userLogin">login de l'utilisateur</param>
        public static void Update(IDataAccessClient client, EntryGuideLineModel line, string userLogin)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "EntryGuideLineBll", "Update", "début du processus");

            // Guide lines have no lock state, so an update is always forwarded.
            client.UpdateItem("Accounting_EntryGuideLine", line, line.Id, userLogin);
        }
        /// <summary>
        /// Obtenir une ligne du guide d'écriture de la base de données
        /// </summary>
        /// <param name="client">le client de connexion à la base de donénes</param>
        /// <param name="lineId">id de la ligne du guide d'écriture</param>
        /// <returns></returns>
        public static EntryGuideLineModel Get(IDataAccessClient client, Guid lineId)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "EntryGuideLineBll", "Get", "début du processus");

            // This gives null when no guide line has this id, and it does not throw.
            return (client.GetDataList<EntryGuideLineModel>("Accounting_EntryGuideLine", "Id=@p0", new WhereParameter[] { new WhereParameter() { Name = "p0", Value = lineId.ToString() } }, null, 0, 0)).FirstOrDefault();
        }
        /// <summary>
        /// Supprimer une ligne du guide d'écriture de la base de données
        /// </summary>
        /// <param name="client">le client de connexion à la base de donénes</param>
        /// <param name="lineId">id de la ligne du guide d'écriture</param>
        /// <param name="userLogin">login de l'utilisateur</param>
        public static void Delete(IDataAccessClient client, Guid lineId, string userLogin)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "EntryGuideLineBll", "Delete", "début du processus");
            // The delete runs without reading the line first, so no existence check is made here.
            client.DeleteItem("Accounting_EntryGuideLine", lineId, userLogin);
        }
        /// <summary>
        /// Trouver une ligne d'un guide d'écriture par son guide
        /// </summary>
        /// <param name="client">le client de connexion à la base de donénes</param>
        /// <param name="guideId">identifiant du guide d'écriture</param>
        /// <returns></returns>
        public static List<EntryGuideLineModel> GetLinesForGuide(IDataAccessClient client, Guid guideId)
        {
            // The guide id is appended to the log message so the lookup can be traced.
            client.LogInfo("QuaviRa.ERP.AccountingRule", "EntryGuideLineBll", "GetLinesForGuide", "début du processus " +guideId);
            // The full table is loaded and filtered in memory. No order is applied, so the lines
            // come back in the order GetDataList returns them. An unknown guide id gives an empty
            // list, not an exception.
            return ListAll(client).Where(x => x.GuideId == guideId).ToList();
        }
    }
}
