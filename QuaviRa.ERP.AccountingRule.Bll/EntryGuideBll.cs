using QuaviRa.DataAccess;
using QuaviRa.DataAccess.Client;
using QuaviRa.ERP.AccountingRule.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuaviRa.ERP.AccountingRule.Bll
{
    /// <summary>
    /// Business  Layers de la table EntryGuide
    /// </summary>
    public class EntryGuideBll
    {
        /// <summary>
        /// Lister tous les guides d'écriture
        /// </summary>
        /// <param name="client">le client de connexion à la base de donénes</param>
        /// <returns></returns>
        public static List<EntryGuideModel> ListAll(IDataAccessClient client)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "EntryGuideBll", "ListAll", "début du processus");
            return client.GetDataList<EntryGuideModel>("Accounting_EntryGuide", null, null, null, 0, 0);
        }
        /// <summary>
        /// Inserer un guide d'écriture en base de données
        /// </summary>
        /// <param name="client">le client de connexion à la base de donénes</param>
        /// <param name="guide">modèle du guide d'écriture</param>
        /// <param name="userLogin">login de l'utilisateur</param>
        /// <returns></returns>
        public static EntryGuideModel Insert(IDataAccessClient client, EntryGuideModel guide, string userLogin)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "EntryGuideBll", "Insert", "début du processus");
            // The id is read from the model, so it must be set before the call. The same instance
            // is returned, unchanged by this method.
            client.CreateItem("Accounting_EntryGuide", guide, guide.Id, userLogin);
            return guide;
        }
        /// <summary>
        /// Mettre à jour un guide d'écriture en base de données
        /// </summary>
        /// <param name="client">le client de connexion à la base de donénes</param>
        /// <param name="guide">modèle du guide d'écriture</param>
        /// <param name="userLogin">login de l'utilisateur</param>
        public static void Update(IDataAccessClient client, EntryGuideModel guide, string userLogin)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "EntryGuideBll", "Update", "début du processus");

            // Unlike entry lines, a guide can be updated with no check on its state.
            client.UpdateItem("Accounting_EntryGuide", guide, guide.Id, userLogin);
        }
        /// <summary>
        /// Obtenir un guide d'écriture de la base de données
        /// </summary>
        /// <param name="client">le client de connexion à la base de donénes</param>
        /// <param name="guideId">id du guide d'écriture</param>
        /// <returns></returns>
        public static EntryGuideModel Get(IDataAccessClient client, Guid guideId)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "EntryGuideBll", "Get", "début du processus");

            // The Guid is sent as its string form because the where parameter carries a string.
            // The call gives null when no row has this id.
            return (client.GetDataList<EntryGuideModel>("Accounting_EntryGuide", "Id=@p0", new WhereParameter[] { new WhereParameter() { Name = "p0", Value = guideId.ToString() } }, null, 0, 0)).FirstOrDefault();
        }
        /// <summary>
        /// Supprimer un guide d'écriture de la base de données
        /// </summary>
        /// <param name="client">le client de connexion à la base de donénes</param>
        /// <param name="guideId">id du guide d'écriture</param>
        /// <param name="userLogin">login de l'utilisateur</param>
        public static void Delete(IDataAccessClient client, Guid guideId, string userLogin)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "EntryGuideBll", "Delete", "début du processus");
            // Lines that reference this guide are not touched here.
            client.DeleteItem("Accounting_EntryGuide", guideId, userLogin);
        }
        /// <summary>
        /// Trouver un guide d'écriture par ses clé de recherche
        /// </summary>
        /// <param name="client">le client de connexion à la base de donénes</param>
        /// <param name="name">nom</param>
        /// <param name="eventType">le type d'événenement</param>
        /// <param name="contactCategory">la catégorie de contact</param>
        /// <param name="productType">le type de produit</param>
        /// <returns></returns>
        public static EntryGuideModel Find(IDataAccessClient client, string name, string eventType, string contactCategory, string productType)
        {
            // Every guide row is loaded first and the filtering then runs in memory, so the cost
            // grows with the table size. Each criterion that is null or empty is skipped rather
            // than matched, so calling with all four empty returns the first guide of the full
            // list.
            var guides = ListAll(client).AsQueryable();
            if (!string.IsNullOrEmpty(name))
            {
                // Names are compared exactly with ==, which is case-sensitive and allows no
                // trimming. For example, "Vente" does not match "vente".
                guides = guides.Where(x => x.Name == name);
            }
            if (!string.IsNullOrEmpty(eventType))
            {
                guides = guides.Where(x => x.EventType == eventType);

            }
            if (!string.IsNullOrEmpty(contactCategory))
            {
                guides = guides.Where(x => x.ContactCategory == contactCategory);

            }
            if (!string.IsNullOrEmpty(productType))
            {
                guides = guides.Where(x => x.ProductType == productType);
            }
            // When several guides match, the first one in the order given by GetDataList wins,
            // because no sort is applied. It returns null when none match.
            return guides.FirstOrDefault();
        }
        /// <summary>
        /// Trouver un guide d'écriture par son nom
        /// </summary>
        /// <param name="client">le client de connexion à la base de donénes</param>
        /// <param name="name">le nom du guide d'écriture</param>
        /// <returns></returns>
        public static EntryGuideModel FindByName(IDataAccessClient client, string name)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "EntryGuideBll", "GetByName", "début du processus");
            // A null or empty name is passed through unchanged, unlike Find, which ignores an
            // empty name. If several guides share the name, FirstOrDefault keeps only the first
            // row returned.
            return (client.GetDataList<EntryGuideModel>("Accounting_EntryGuide", "Name=@p0", new WhereParameter[] { new WhereParameter() { Name = "p0", Value = name } }, null, 0, 0)).FirstOrDefault();
        }
    }
}
