/*
 * Applies accounting rules to journal entries stored in the "Accounting_Entry" data set, doing all
 * reads and writes through the IDataAccessClient passed to each static method. An entry is created
 * either directly or from a guide, whose ordered lines each become an entry line with an account
 * and an amount picked by type. Validation freezes an entry once its debit and credit lines
 * balance. The reporting methods gather entry lines by account, book or guide, group them by
 * entry, and sum the "D" and "C" amounts. No state is kept between calls, and each public method
 * logs a start message first.
 */
namespace QuaviRa.ERP.AccountingRule.Bll
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Data.Common;
    using QuaviRa.DataAccess;
    using QuaviRa.DataAccess.Client;
    using QuaviRa.ERP.AccountingRule.Models;
    using QuaviRa.DataAccess.Wcf;

    /// <summary>
    /// Stateless holder of static methods; every call needs the client to reach storage.
    /// </summary>
    public class EntryBll
    {
        /// <summary>
        /// Returns every stored entry, validated or not, with no filter; ListEntriesForGuide
        /// filters this list in memory.
        /// </summary>
        public static List<EntryModel> ListAll(IDataAccessClient client)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "EntryBll", "ListAll", "début du processus");

            return client.GetDataList<EntryModel>("Accounting_Entry");
        }

        /// <summary>
        /// Stores the entry under the Id already set on it, so the caller must assign Id first, as
        /// createEntry does with a new Guid. The same object passed in is returned.
        /// </summary>
        public static EntryModel Insert(IDataAccessClient client, EntryModel entry, string userLogin)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "EntryBll", "Insert", "début du processus");

            client.CreateItem("Accounting_Entry", entry, entry.Id, userLogin);

            return entry;
        }

        /// <summary>
        /// Saves changes to an existing entry, matched by entry.Id.
        /// </summary>
        public static void Update(IDataAccessClient client, EntryModel entry, string userLogin)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "EntryBll", "Update", "début du processus");

            // A validated entry is frozen, as the model or the stored entry says. ValidEntry sets
            // IsValid and saves through client.UpdateItem directly, because this method would
            // refuse the change.
            if (entry.IsValid || Get(client, entry.Id)?.IsValid == true)
                throw new System.NotSupportedException("Impossible de modifier une écriture déjà validée !");

            client.UpdateItem("Accounting_Entry", entry, entry.Id, userLogin);
        }

        /// <summary>
        /// Looks up by Id through a parameterized filter, passing the Guid as its string form.
        /// Returns null when no row matches, which the listing methods use to skip lines whose
        /// entry is gone.
        /// </summary>
        public static EntryModel Get(IDataAccessClient client, Guid entryId)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "EntryBll", "Get", "début du processus");

            return client.GetDataList<EntryModel>("Accounting_Entry",
                "Id=@p0",
                new[] { new WhereParameter() { Name = "p0", Value = entryId.ToString() } }
                ).FirstOrDefault();
        }

        /// <summary>
        /// Deletes the entry row by Id.
        /// </summary>
        public static void Delete(IDataAccessClient client, Guid entryId, string userLogin)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "EntryBll", "Delete", "début du processus");

            client.DeleteItem("Accounting_Entry", entryId, userLogin);
        }

        /// <summary>
        /// Validates only a balanced entry. Example: lines D 100, C 60 and C 40 give 100 against
        /// 100, so the entry is marked valid. Lines D 100 and C 90 throw. Lines whose direction is
        /// neither "D" nor "C" are in neither total.
        /// </summary>
        public static EntryModel ValidEntry(IDataAccessClient client, Guid entryId, string userLogin)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "EntryBll", "ValidEntry", "début du processus");

            EntryModel entry = EntryBll.Get(client, entryId);

            // Verifications
            if (entry == null) throw new IndexOutOfRangeException("impossible de trouver l'enregistrement !");

            // An entry with no lines has both totals at zero, so it passes the balance check.
            List<EntryLineModel> lines = EntryLineBll.GetLinesForEntry(client, entry.Id);
            decimal totalDebit = lines.Where(x => x.AmountDirection == "D").Sum(x => x.Amount);
            decimal totalCredit = lines.Where(x => x.AmountDirection == "C").Sum(x => x.Amount);

            if (totalDebit != totalCredit) throw new System.NotSupportedException("Impossible de valider l'écriture total débit <> total crédit");

            // Update
            entry.IsValid = true;
            entry.ValidateBy = userLogin;
            // The validation time is local time, from DateTime.Now.
            entry.ValidateDate = DateTime.Now;
            client.UpdateItem("Accounting_Entry", entry, entry.Id, userLogin);

            return entry;
        }

        /// <summary>
        /// The guide is taken by Id when one is given, otherwise it is found from name, event type,
        /// contact category and product type. The entry and its lines are written inside a
        /// transaction begun on the client, and Commit runs only after every line is added. The
        /// optional account numbers replace guide accounts by account kind in addLine.
        /// </summary>
        public static EntryModel CreateWithGuide(IDataAccessClient client, string userLogin, string name, string description, EntryAmountModel[] amounts, Guid? guideId = null, string attachedFile = null, string eventType = null, string contactCategory = null, string contactAccountNumber = null, string productType = null, string productAccountNumber = null, string contactVTAAccountNumber = null)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "EntryBll", "CreateWithGuide", "début du processus");

            // Get The Saved Guide
            EntryGuideModel guide = null;
            // Starts empty; createEntry fills it and inserts it.
            EntryModel entry = new EntryModel();

            if (guideId.HasValue)
                guide = EntryGuideBll.Get(client, guideId.Value);
            else
                guide = EntryGuideBll.Find(client, name, eventType, contactCategory, productType);

            // Verification
            if (guide == null) throw new IndexOutOfRangeException("impossible de trouver le guide");

            //Gestion de la TRANSACTION
            using (DbTransaction tr = client.BeginTransaction())
            {
                // The entry is inserted before any line, so its new Id exists when the lines
                // reference it.
                entry = createEntry(client, userLogin, name, description, attachedFile, eventType, contactCategory, productType, guide, entry);

                List<EntryGuideLineModel> lines = EntryGuideLineBll.GetLinesForGuide(client, guide.Id);

                // Verifications
                if (lines == null) throw new IndexOutOfRangeException("impossible de trouver des lignes d'écriture pour le guide " + guide.Name);
                // Lines are added in LineNumber order. Any line that fails throws before Commit,
                // so the transaction leaves the using block uncommitted.
                foreach (EntryGuideLineModel line in lines.OrderBy(x => x.LineNumber)) addLine(client, userLogin, amounts, contactAccountNumber, productAccountNumber, entry, line, contactVTAAccountNumber);

                tr.Commit();
            }

            return entry;
        }

        /// <summary>
        /// Resolves the line's account, starting from the guide line's account. If that account is
        /// a contact account and contactAccountNumber is given, the account with that number is
        /// used instead. Otherwise the product and then the VAT flags are checked the same way.
        /// Only the first match counts: an account flagged as both contact and product, with both
        /// numbers given, takes the contact number.
        /// </summary>
        private static void addLine(IDataAccessClient client, string userLogin, EntryAmountModel[] amounts, string contactAccountNumber, string productAccountNumber, EntryModel entry, EntryGuideLineModel line, string contactVTAAccountNumber = null)
        {
            // Get The Account
            AccountModel account = AccountBll.Get(client, line.AccountId);
            if (account == null) throw new IndexOutOfRangeException("impossible de trouver le compte " + contactAccountNumber);
            string accountNumber = string.Empty;

            if (account.IsContactAccount && !string.IsNullOrEmpty(contactAccountNumber)) accountNumber = contactAccountNumber;
            else if (account.IsProductAccount && !string.IsNullOrEmpty(productAccountNumber)) accountNumber = productAccountNumber;
            else if (account.IsVTAAccount && !string.IsNullOrEmpty(contactVTAAccountNumber)) accountNumber = contactVTAAccountNumber;

            // An empty accountNumber keeps the guide line's own account.
            if (!string.IsNullOrEmpty(accountNumber))
                account = AccountBll.GetByNumber(client, accountNumber);

            // Verification
            if (account == null) throw new IndexOutOfRangeException("impossible de trouver le compte " + contactAccountNumber);

            // Verification
            var amount = amounts.FirstOrDefault(x => x.AmountType == line.AmmountType);
            // The first amount whose AmountType matches the guide line is used, and later
            // duplicates are ignored. A type with no amount throws.
            if (amount == null)
                throw new IndexOutOfRangeException("impossible de trouver le montant " + line.AmmountType);

            // The new line takes its number and direction from the guide line, its account from
            // the resolution above and its amount from the matched amount.
            EntryLineBll.Insert(client,
                new EntryLineModel()
                {
                    Id = Guid.NewGuid(),
                    EntryId = entry.Id,
                    LineNumber = line.LineNumber,
                    AccountId = account.Id,
                    AmountDirection = line.AmmountDirection,
                    Amount = amount.Amount
                },
            userLogin);
        }

        /// <summary>
        /// Fills the passed entry with a new Id, the guide Id, the descriptive fields and the
        /// current local time as EntryDate, then inserts it. It returns that same object.
        /// </summary>
        private static EntryModel createEntry(IDataAccessClient client, string userLogin, string name, string description, string attachedFile, string eventType, string contactCategory, string productType, EntryGuideModel guide, EntryModel entry)
        {
            // Save The Entry
            entry.Id = Guid.NewGuid();
            entry.GuideId = guide.Id;
            entry.Name = name;
            entry.Description = description;
            entry.AttachedFile = attachedFile;
            entry.EventType = eventType;
            entry.ProductType = productType;
            entry.ContactCategory = contactCategory;
            entry.EntryDate = System.DateTime.Now;

            return Insert(client, entry, userLogin); // sauvegarde 
        }

        /// <summary>
        /// The book totals are the sums of the per-entry totals from ListEntriesForBook, which
        /// count only lines on the book's accounts. Example: valid entries with TotalD 50 and 30
        /// give D = 80.
        /// </summary>
        public static TotalAmountModel ComputeTotalAmountForBook(IDataAccessClient client, Guid bookId)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "EntryBll", "ComputeTotalAmountForBook", "début du processus");

            // Only validated entries count toward the book totals. A null account list, for which
            // ListEntriesForBook returns null, gives zero totals.
            var entries = (ListEntriesForBook(client, bookId) ?? new List<EntryWithTotalModel>()).Where(x => x.IsValid); // récupère la liste des écritures

            // Création du résult
            var result = new TotalAmountModel()
            {
                C = entries.Sum(x => x.TotalC),
                D = entries.Sum(x => x.TotalD)
            };

            return result;
        }

        /// <summary>
        /// Calcule le total débit et crédit pour un compte
        /// </summary>
        public static TotalAmountModel ComputeTotalAmountForAccount(IDataAccessClient client, Guid accountId)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "EntryBll", "ComputeTotalAmountForAccount", "début du processus");

            // Verifications
            AccountModel acc = AccountBll.Get(client, accountId);
            if (acc == null) throw new IndexOutOfRangeException("impossible de trouver le compte " + accountId);

            // Reads every entry line, then keeps this account's lines in memory.
            List<EntryLineModel> lines = EntryLineBll.ListAll(client).Where(x => x.AccountId == accountId).ToList();
            // With no lines, a new TotalAmountModel is returned with no totals set.
            if (lines == null || !lines.Any()) return new TotalAmountModel();

            // Each line's entry is fetched through entryIsValid, once per line in each direction.
            // Example: a line D 100 on a validated entry and a line C 40 on an unvalidated one
            // give D = 100 and C = 0.
            decimal totalDebit = lines.Where(x => entryIsValid(x.EntryId, client) && x.AmountDirection == "D").Sum(x => x.Amount);
            decimal totalCredit = lines.Where(x => entryIsValid(x.EntryId, client) && x.AmountDirection == "C").Sum(x => x.Amount);

            return new TotalAmountModel() { D = totalDebit, C = totalCredit };
        }

        /// <summary>
        /// True only when the entry still exists and is validated.
        /// </summary>
        private static bool entryIsValid(Guid entryId, IDataAccessClient client)
        {
            // A line whose entry was deleted counts as not validated.
            var entry = EntryBll.Get(client, entryId);
            return entry != null && entry.IsValid;
        }

        /// <summary>
        /// Retourne la liste des écritures comptables qui contiennent des mouvement suivant le compte demandé
        /// </summary>
        public static List<EntryWithTotalModel> ListEntriesForAccount(IDataAccessClient client, Guid accountId)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "EntryBll", "ListEntriesForAccount", "début du processus");

            // Verifications
            AccountModel acc = AccountBll.Get(client, accountId);
            if (acc == null) throw new IndexOutOfRangeException("impossible de trouver le compte " + accountId);

            // Uses the same line filter as ComputeTotalAmountForAccount, but it keeps entries
            // whether or not they are validated.
            List<EntryLineModel> lines = EntryLineBll.ListAll(client).Where(x => x.AccountId == accountId).ToList();
            if (lines == null || !lines.Any()) return new List<EntryWithTotalModel>();

            var result = new List<EntryWithTotalModel>();
            // Each entry appears once, however many of its lines hit the account.
            foreach (Guid entryId in lines.Select(x => x.EntryId).Distinct())
            {
                // Récupère l'écriture; the lines of a deleted entry are left out
                var entry = EntryBll.Get(client, entryId);
                if (entry == null) continue;

                // Converti et ajoute les totaux
                // The copy starts from the entry's own fields, and the totals are added
                // afterwards. The totals cover only this account's lines, not the whole entry.
                var ewt = DataSerializer.CopyObject<EntryWithTotalModel>(entry);

                // Example: entry E with lines D 100 and D 20 on this account gives TotalD = 120
                // and TotalC = 0.
                ewt.TotalD = lines.Where(x => x.EntryId == entryId && x.AmountDirection == "D").Sum(x => x.Amount);
                ewt.TotalC = lines.Where(x => x.EntryId == entryId && x.AmountDirection == "C").Sum(x => x.Amount);

                result.Add(ewt);
            }

            return result;
        }

        /// <summary>
        /// Lists each entry that has lines on any account of the book. The book must exist. A null
        /// account list returns null rather than an empty list, and ComputeTotalAmountForBook
        /// allows for that.
        /// </summary>
        public static List<EntryWithTotalModel> ListEntriesForBook(IDataAccessClient client, Guid bookId)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "EntryBll", "ListEntriesForBook", "début du processus");

            // Verification
            BookModel book = BookBll.GetBook(client, bookId);
            // The accounts are read before the book check, so both reads happen even when the book
            // is missing.
            List<BookAccountModel> accounts = BookBll.GetAccountByBook(client, bookId);

            if (book == null) throw new Exception("impossible de trouver le livre " + bookId);
            if (accounts == null) return null; // si pas de comptes dans le livre: retourne null

            // Search All Lines For The Accounts
            List<EntryLineModel> lines = EntryLineBll.ListAll(client).Where(x => accounts.Any(a => a.AccountId == x.AccountId)).ToList(); // filtre les écritures liées aux comptes
            // A line counts if its account matches any of the book's accounts. An empty account
            // list therefore gives an empty result here.
            if (lines == null || !lines.Any()) return new List<EntryWithTotalModel>();

            var result = new List<EntryWithTotalModel>();
            // An entry whose lines span several of the book's accounts appears once. Its totals
            // add the lines on all of those accounts.
            foreach (Guid entryId in lines.Select(x => x.EntryId).Distinct()) // trouve les id des écritures
            {
                // Récupère l'écriture; the lines of a deleted entry are left out
                var entry = EntryBll.Get(client, entryId);
                if (entry == null) continue;

                var ewt = DataSerializer.CopyObject<EntryWithTotalModel>(entry);

                ewt.TotalD = lines.Where(x => x.EntryId == entryId && x.AmountDirection == "D").Sum(x => x.Amount);
                ewt.TotalC = lines.Where(x => x.EntryId == entryId && x.AmountDirection == "C").Sum(x => x.Amount);

                result.Add(ewt); // ajoute
            }

            return result;
        }

        /// <summary>
        /// Lists every entry created from the guide, validated or not. Unlike the account and book
        /// lists, its totals cover all lines of each entry.
        /// </summary>
        public static List<EntryWithTotalModel> ListEntriesForGuide(IDataAccessClient client, Guid guideId)
        {
            client.LogInfo("QuaviRa.ERP.AccountingRule", "EntryBll", "ComputeTotalAmountForAccount", "début du processus");

            // Verification
            EntryGuideModel guide = EntryGuideBll.Get(client, guideId);
            if (guide == null) throw new Exception("impossible de trouver le guide " + guideId);

            // Filters the full entry list in memory by GuideId.
            var entries = ListAll(client).Where(x => x.GuideId == guide.Id);

            var result = new List<EntryWithTotalModel>();
            foreach (EntryModel entry in entries)
            {
                EntryWithTotalModel ewt = DataSerializer.CopyObject<EntryWithTotalModel>(entry);

                // Reads the lines one entry at a time, so the number of reads grows with the
                // number of entries.
                List<EntryLineModel> lines = EntryLineBll.GetLinesForEntry(client, entry.Id);
                ewt.TotalD = lines.Where(x => x.AmountDirection == "D").Sum(x => x.Amount);
                ewt.TotalC = lines.Where(x => x.AmountDirection == "C").Sum(x => x.Amount);

                result.Add(ewt);
            }
            return result;
        }
    }
}
