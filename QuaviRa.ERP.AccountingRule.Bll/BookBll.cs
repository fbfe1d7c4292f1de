/*
 * Static operations for accounting books and for the links that attach an account to a book at a
 * given section and line. Every method logs an info entry, then reads the VW_AccountingBook or
 * VW_Accounting_BookAccount views, or writes the Accounting_Book or Accounting_BookAccount tables
 * through the caller's IDataAccessClient. Keys for new books and links are generated on the client
 * side with Guid.NewGuid, and updates and deletes find rows by those keys. A link added by
 * AddAccountToBook is read back through GetAccountByBook, then changed or removed with the Id of
 * the returned BookAccountModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuaviRa.DataAccess;
using QuaviRa.DataAccess.Client;
using QuaviRa.ERP.AccountingRule.Models;

namespace QuaviRa.ERP.AccountingRule.Bll
{
    /// <summary>
    /// All members are static, so no instance is needed to use them.
    /// </summary>
    public class BookBll
    {
        /// <summary>
        /// Retourne la liste des journaux
        /// </summary>
        public static List<BookModel> ListAll(IDataAccessClient client)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "BookBll", "ListAll", "début du processus");
            // Unfiltered, unordered read of the VW_AccountingBook view.
            return client.GetDataList<BookModel>("VW_AccountingBook", null, null, null);
        }

        /// <summary>
        /// Insérer un nouveau journal
        /// </summary>
        public static BookModel Insert(IDataAccessClient client, BookModel book, string userLogin)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "BookBll", "Insert", "début du processus");
            // Unlike AccountBll.Insert, the Id is set on the caller's model before the insert, so
            // the model already carries the new key even if client.Insert throws.
            book.Id = Guid.NewGuid();
            var parameters = new List<DataAccess.DbParameterModel>()
            {
                new DataAccess.DbParameterModel() {Name = "Id", Value = book.Id},
                new DataAccess.DbParameterModel() {Name = "Name", Value = book.Name},
                new DataAccess.DbParameterModel() {Name = "Description", Value = book.Description},
                 
            };
            client.Insert("Accounting_Book", parameters, book.Id, userLogin);
         
            return book;
        }

        /// <summary>
        /// Retourne un journal selon son id
        /// </summary>
        public static BookModel GetBook(IDataAccessClient client, Guid bookId)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "BookBll", "GetAccounting", "début du processus");
            // Reads the view, not the Accounting_Book table that Insert and Update write, and
            // returns null when no book has this id.
            return client.GetDataList<BookModel>("VW_AccountingBook", "Id=@p0", new DataAccess.WhereParameter[] { new QuaviRa.DataAccess.WhereParameter { Name = "p0", Value = bookId.ToString() } }).FirstOrDefault();
        }

        /// <summary>
        /// Modifier un journal
        /// </summary>
        public static void Update(IDataAccessClient client, BookModel book, string userLogin)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "BookBll", "Insert", "début du processus");
            var parameters = new List<DataAccess.DbParameterModel>()
            {
                 new DataAccess.DbParameterModel() {Name = "Name", Value = book.Name},
                new DataAccess.DbParameterModel() {Name = "Description", Value = book.Description},

            };

            // Only Name and Description are written; the book's Id just selects the row and is
            // never changed.
            client.Update("Accounting_Book", parameters, book.Id, userLogin);

        }

        /// <summary>
        /// Supprimer un journal suivant son id
        /// </summary>
        public static void Delete(IDataAccessClient client, Guid bookId, string userLogin)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "BookBll", "Delete", "début du processus");
            // Issues a delete for the Accounting_Book row only; this method sends no delete for
            // Accounting_BookAccount links that point to the book.
            client.DeleteItem("Accounting_Book", bookId, userLogin);
        }

        /// <summary>
        /// Ajouter un compte à un journal
        /// </summary>
        public static void AddAccountToBook(IDataAccessClient client,Guid bookId, Guid accountId, string section, int line, string userName)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "BookBll", "AddAccountToBook", "début du processus");
            // The link's key is generated here but not returned, so a caller that needs it must
            // read it back through GetAccountByBook.
            var id = Guid.NewGuid();
            var parameters = new List<DataAccess.DbParameterModel>()
            {
                new DataAccess.DbParameterModel() {Name = "Id", Value = id},
                new DataAccess.DbParameterModel() {Name = "BookId", Value = bookId},
                new DataAccess.DbParameterModel() {Name = "AccountId", Value = accountId},
                new DataAccess.DbParameterModel() {Name = "Section", Value = section},
                new DataAccess.DbParameterModel() {Name = "Line", Value = line},
                 
            };
            client.Insert("Accounting_BookAccount", parameters, id, userName);
        }

        /// <summary>
        /// Retourner une list de compte qui sont liés au journal
        /// </summary>
        public static List<BookAccountModel> GetAccountByBook(IDataAccessClient client, Guid bookId)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "BookBll", "GetAccountByBook", "début du processus");
            // Filters on BookId and orders by section, then line. Accounts come back grouped by
            // section, with lines ascending within each section.
            return client.GetDataList<BookAccountModel>("VW_Accounting_BookAccount", "BookId=@p0", new DataAccess.WhereParameter[] { new QuaviRa.DataAccess.WhereParameter { Name = "p0", Value = bookId.ToString() } }, "section, line").ToList();
        }

        /// <summary>
        /// Modification d'un  journal compte
        /// </summary>
        public static void UpdateBookAccount(IDataAccessClient client,BookAccountModel account, string userLogin)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "BookBll", "UpdateBookAccount", "début du processus");
            var parameters = new List<DataAccess.DbParameterModel>()
            {   
                  new DataAccess.DbParameterModel() {Name = "AccountID", Value = account.AccountId},
                new DataAccess.DbParameterModel() {Name = "Section", Value = account.Section},
                new DataAccess.DbParameterModel() {Name = "Line", Value = account.Line},

            };
            // BookId is not among the parameters, so an existing link can be moved to another
            // account, section or line but never to another book.
            client.Update("Accounting_BookAccount", parameters, account.Id, userLogin);
        }

        /// <summary>
        /// Supprimer un compte de journal
        /// </summary>
        public static void DeleteBookAccount(IDataAccessClient client, BookAccountModel account, string userLogin)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "BookBll", "UpdateBookAccount", "début du processus");
            // Only account.Id is used. The Accounting_BookAccount link row is deleted, while the
            // account in Accounting_Account is not targeted.
            client.DeleteItem("Accounting_BookAccount", account.Id, userLogin);
        }
    }
}
