/*
 * Implements the accounting service operations by passing each account, book, entry guide, guide
 * line, entry and entry line call to the matching business-layer class, along with the shared
 * _client data-access client set by InitializeSession. Most methods are one-line pass-throughs
 * that return whatever the business layer returns. The other methods build reports on top of those
 * same calls: a per-section account listing for a book, monthly and yearly revenue and expense
 * totals, treasury totals per cash account, a twelve-month revenue and expense series, and a
 * per-account breakdown of monthly revenue. The report methods read accounts and their entries
 * again on each call and keep no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuaviRa.DataAccess;
using QuaviRa.DataAccess.Client;
using QuaviRa.ERP.AccountingRule.Bll;
using QuaviRa.ERP.AccountingRule.Models;

namespace QuaviRa.ERP.AccountingRule.Wcf
{
    /// <summary>
    /// Service WCF de comptabilité.
    /// </summary>
    public partial class AccountingService
    {
        /// <summary>
        /// The account operations each forward their arguments unchanged, with the session client,
        /// to AccountBll and return its result. How unknown ids, duplicates or a null model are
        /// handled is decided there.
        /// </summary>
        public List<AccountModel> ListAllAccount()
        {
            return AccountBll.ListAll(_client);
        }

        public AccountModel InsertAccount(AccountModel accounting, string userLogin)
        {
            return AccountBll.Insert(_client, accounting, userLogin);
        }

        public void UpdateAccount(AccountModel account, string userLogin)
        {
            AccountBll.Update(_client, account, userLogin);
        }

        public AccountModel GetAccount(Guid accountingId)
        {
            return AccountBll.Get(_client, accountingId);
        }

        public void DeleteAccount(Guid accountingId, string userLogin)
        {
            AccountBll.Delete(_client, accountingId, userLogin);
        }

        public AccountModel GetAccountByNumber(string numero)
        {
            return AccountBll.GetByNumber(_client, numero);
        }

        /// <summary>
        /// The book operations forward to BookBll in the same way. ComputeBook below reads a book's
        /// accounts through the same BookBll.GetAccountByBook call that GetAccountByBook uses.
        /// </summary>
        public List<BookModel> ListAllBook()
        {
            return BookBll.ListAll(_client);
        }

        public BookModel InsertBook(BookModel book, string userLogin)
        {
            return BookBll.Insert(_client, book, userLogin);
        }

        public void UpdateBook(BookModel book, string userLogin)
        {
            BookBll.Update(_client, book, userLogin);
        }

        public BookModel GetBook(Guid bookId)
        {
            return BookBll.GetBook(_client, bookId);
        }

        public void DeleteBook(Guid bookId, string userLogin)
        {
            BookBll.Delete(_client, bookId, userLogin);
        }

        public void AddAccountToBook(Guid bookId, Guid accountId, string section, Int32 line, string userName) 
        {
            BookBll.AddAccountToBook(_client, bookId, accountId, section, line, userName);
        }

        public List<BookAccountModel> GetAccountByBook(Guid bookId)
        {
            return BookBll.GetAccountByBook(_client, bookId);
        }

        public void UpdateBookAccount(BookAccountModel account, string userLogin)
        {
            BookBll.UpdateBookAccount(_client, account, userLogin);
        }

        public void DeleteBookAccount(BookAccountModel account, string userLogin)
        {
            BookBll.DeleteBookAccount(_client, account, userLogin);
        }

        /// <summary>
        /// The entry guide and guide line operations forward to EntryGuideBll and
        /// EntryGuideLineBll. FindEntryGuide passes all four criteria unchanged, including nulls.
        /// </summary>
        public List<EntryGuideModel> ListAllEntryGuide()
        {
            return EntryGuideBll.ListAll(_client);
        }

        public EntryGuideModel InsertEntryGuide(EntryGuideModel guide, string userLogin)
        {
            return EntryGuideBll.Insert(_client, guide, userLogin);
        }

        public void UpdateEntryGuide(EntryGuideModel guide, string userLogin)
        {
            EntryGuideBll.Update(_client, guide, userLogin);
        }

        public EntryGuideModel GetEnryGuide(Guid guideId)
        {
            return EntryGuideBll.Get(_client, guideId);
        }

        public EntryGuideModel FindEntryGuide(string name, string eventType, string contactCategory, string productType)
        {
            return EntryGuideBll.Find(_client, name, eventType, contactCategory, productType);
        }

        public void DeleteEntryGuide(Guid guideId, string userLogin)
        {
            EntryGuideBll.Delete(_client, guideId, userLogin);
        }

        public EntryGuideModel FindByNameEntryGuide(string name)
        {
            return EntryGuideBll.FindByName(_client, name);
        }

        public EntryGuideLineModel InsertGuideLine(EntryGuideLineModel line, string userLogin)
        {
            return EntryGuideLineBll.Insert(_client, line, userLogin);
        }

        public void UpdateEntryGuideLine(EntryGuideLineModel line, string userLogin)
        {
            EntryGuideLineBll.Update(_client, line, userLogin);
        }

        public EntryGuideLineModel GetEntryGuideLine(Guid lineId)
        {
            return EntryGuideLineBll.Get(_client, lineId);
        }

        public void DeleteEntryGuideLine(Guid lineId, string userLogin)
        {
            EntryGuideLineBll.Delete(_client, lineId, userLogin);
        }

        public List<EntryGuideLineModel> GetLinesForGuide(Guid guideId)
        {
            return EntryGuideLineBll.GetLinesForGuide(_client, guideId);
        }

        public EntryModel InsertEntry(EntryModel entry, string userLogin)
        {
            return EntryBll.Insert(_client, entry, userLogin);
        }

        public void UpdateEntry(EntryModel entry, string userLogin)
        {
            EntryBll.Update(_client, entry, userLogin);
        }

        public EntryModel GetEntry(Guid entryId)
        {
            return EntryBll.Get(_client, entryId);
        }

        public EntryModel ValidEntry(Guid entryId, string userLogin)
        {
            return EntryBll.ValidEntry(_client, entryId, userLogin);
        }

        /// <summary>
        /// Every optional argument is forwarded by position to EntryBll.CreateWithGuide, so the
        /// parameter order here must stay aligned with that method. A null guideId is passed
        /// through as it is.
        /// </summary>
        public EntryModel CreateEntryWithGuide(string userLogin, string name, string description,
            EntryAmountModel[] amounts, Guid? guideId = default(Guid?), string attachedFile = null,
            string eventType = null, string contactCategory = null, string contactAccountNumber = null,
            string productType = null, string productAccountNumber = null, string contactVTAAccountNumber = null)
        {
            return EntryBll.CreateWithGuide(_client, userLogin, name, description, amounts, guideId, attachedFile, 
                eventType, contactCategory, contactAccountNumber, productType, productAccountNumber, contactVTAAccountNumber);
        }

        public void DeleteEntry(Guid entryId, string userLogin)
        {
            EntryBll.Delete(_client, entryId, userLogin);
        }

        public EntryLineModel InsertEntryLine(EntryLineModel line, string userLogin)
        {
            return EntryLineBll.Insert(_client, line, userLogin);
        }

        public void UpdateEntryLine(EntryLineModel line, string userLogin)
        {
            EntryLineBll.Update(_client, line, userLogin);
        }

        public EntryLineModel GetEntryLine(Guid id)
        {
            return EntryLineBll.Get(_client, id);
        }

        public void DeleteEnryLine(Guid lineId, string userLogin)
        {
            EntryLineBll.Delete(_client, lineId, userLogin);
        }

        public List<EntryLineModel> GetLinesForEntry(Guid entryId)
        {
            return EntryLineBll.GetLinesForEntry(_client, entryId);
        }

        /// <summary>
        /// ComputeBook calls this operation for each linked account, so any change to how totals
        /// are obtained also changes the book report.
        /// </summary>
        public TotalAmountModel ComputeTotalAmountForAccount(Guid accountId)
        {
            return EntryBll.ComputeTotalAmountForAccount(_client, accountId);
        }

        public TotalAmountModel ComputeTotalAmountForBook(Guid bookId)
        {
            return EntryBll.ComputeTotalAmountForBook(_client, bookId);
        }

        public List<EntryWithTotalModel> ListEntriesForAccount(Guid accountId)
        {
            return EntryBll.ListEntriesForAccount(_client, accountId);
        }

        public List<EntryWithTotalModel> ListEntriesForBook(Guid bookId)
        {
            return EntryBll.ListEntriesForBook(_client, bookId);
        }

        public List<EntryModel> ListAllEntries()
        {
            return EntryBll.ListAll(_client);
        }

        public List<EntryWithTotalModel> ListEntriesForGuide(Guid guideId)
        {
            return EntryBll.ListEntriesForGuide(_client, guideId);
        }

        /// <summary>
        /// Builds one row per account linked to the book, grouped by section, each row carrying the
        /// account's credit and debit totals.
        /// </summary>
        public List<BookAcountComputedItemModel> ComputeBook(Guid bookId)
        {
            var book = BookBll.GetBook(_client, bookId);
            // The method throws KeyNotFoundException when the book is not found, before any
            // account is read.
            if(book == null)
            {
                throw new KeyNotFoundException("Impossible de trouver le livre " + bookId);
            }

            // recherche les comptes pour le livre

            var accounts = BookBll.GetAccountByBook(_client, bookId);

            // Recherche les sections

            var sections = accounts.Select(x => x.Section).Distinct().OrderBy(x => x).ToList();

            // Sections are made distinct and sorted by the default ordering before the loop, so
            // rows come out section by section. For example, links in sections B, A, B give the
            // row for A first, then both B rows.
            var listComputed = new List<BookAcountComputedItemModel>();

            // Pour chaque section, charger les comptes

            foreach (var section in sections)
            {
                // Within a section, accounts keep the order in which GetAccountByBook returned
                // them. The Line value is copied to the row but is not used for sorting.
                var accountsSection = accounts.Where(x => x.Section == section).ToList();
                foreach (var accountItem in accountsSection)
                {
                    // The label, number and contact/product flags come from the account record
                    // itself, not from the book link. The C and D parts of the account total are
                    // copied to TotalC and TotalD.
                    var account = AccountBll.Get(_client, accountItem.AccountId);
                    var totalAccount = ComputeTotalAmountForAccount(account.Id);

                    var computed = new BookAcountComputedItemModel()
                    {
                        Section = section,
                        Id = account.Id,
                        IsContactAccount = account.IsContactAccount,
                        IsProductAccount = account.IsProductAccount,
                        Label = account.Label,
                        Numero = account.Numero,
                        Line = accountItem.Line,
                        TotalC = totalAccount.C,
                        TotalD = totalAccount.D
                    };

                    listComputed.Add(computed);
                }
            }

            // An existing book with no linked accounts yields an empty list.
            return listComputed;
        }

        /// <summary>
        /// Returns two rows, revenue ("Recette") first and then expenses ("Dépense"), each with a
        /// month total and a year total over valid entries only.
        /// </summary>
        public List<TotalInputOutputModel> ComputeInputOutput(int year, int month)
        {
            var result = new List<TotalInputOutputModel>();

            // Charger les comptes 70 à 77

            var accounts70 = AccountBll.ListAll(_client).Where(x => int.Parse(x.Numero.Substring(0, 2)) >= 70 && int.Parse(x.Numero.Substring(0, 2)) < 78);
            // Both filters read the first two characters of Numero as an integer. Revenue takes
            // prefixes 70 to 77 and expenses take 60 to 67: "706100" gives 70 and counts as
            // revenue, while "780000" gives 78 and counts as neither. A number shorter than two
            // characters, or one not starting with two digits, makes Substring or int.Parse throw.
            // That happens when the query is enumerated in the loops below, not here.
            var accounts60 = AccountBll.ListAll(_client).Where(x => int.Parse(x.Numero.Substring(0, 2)) >= 60 && int.Parse(x.Numero.Substring(0, 2)) < 68);

            var totalMonth70 = 0m;
            var totalYear70 = 0m;
            var totalMonth60 = 0m;
            var totalYear60 = 0m;

            var startDateMonth = new DateTime(year, month, 1);
            // The month range runs from the 1st to the last day, found by adding one month and
            // stepping back one day. Month 2 gives the 1st to the 28th, or to the 29th in a leap
            // year. A month outside 1 to 12 makes the DateTime constructor throw.
            var endDateMonth = startDateMonth.AddMonths(1).AddDays(-1);

            var startDateYear = new DateTime(year, 1, 1);
            // The year range, computed the same way, runs from the 1st of January to the 31st of
            // December.
            var endDateYear = startDateYear.AddYears(1).AddDays(-1);

            foreach (var account in accounts70)
            {
                var entries = EntryBll.ListEntriesForAccount(_client, account.Id);
                // The month and year subsets are deferred filters over the same entry list, and
                // each is enumerated by its Sum.
                var entriesMonth = entries.Where(x => x.IsValid && x.EntryDate >= startDateMonth && x.EntryDate <= endDateMonth);
                var entriesYear = entries.Where(x => x.IsValid && x.EntryDate >= startDateYear && x.EntryDate <= endDateYear);

                // Revenue accounts contribute only their credit totals (TotalC), so a debit on a
                // revenue account does not reduce the sum.
                totalYear70 = totalYear70 + entriesYear.Sum(x => x.TotalC);
                totalMonth70 = totalMonth70 + entriesMonth.Sum(x => x.TotalC);
            }

            foreach (var account in accounts60)
            {
                var entries = EntryBll.ListEntriesForAccount(_client, account.Id);
                var entriesMonth = entries.Where(x => x.IsValid && x.EntryDate >= startDateMonth && x.EntryDate <= endDateMonth);
                var entriesYear = entries.Where(x => x.IsValid && x.EntryDate >= startDateYear && x.EntryDate <= endDateYear);

                // Expense accounts contribute only their debit totals (TotalD).
                totalYear60 = totalYear60 + entriesYear.Sum(x => x.TotalD);
                totalMonth60 = totalMonth60 + entriesMonth.Sum(x => x.TotalD);
            }

            result.Add(new TotalInputOutputModel() {
               Label = "Recette",
               TotalMonth = totalMonth70,
               TotalYear = totalYear70
            });

            result.Add(new TotalInputOutputModel()
            {
                Label = "Dépense",
                TotalMonth = totalMonth60,
                TotalYear = totalYear60
            });

            return result;
        }

        /// <summary>
        /// Returns one row per account whose number starts with "51" or "53", ordered by number as
        /// text. An account with no valid entries in the period still appears, with zero totals.
        /// Only debit totals (TotalD) are summed; credits are ignored.
        /// </summary>
        public List<TotalTresoreryModel> ComputeTresorery(int year, int month)
        {
            var result = new List<TotalTresoreryModel>();

            // Charger les comptes 51 et 53

            var accounts = AccountBll.ListAll(_client)
                .Where(x => x.Numero.StartsWith("51") || x.Numero.StartsWith("53"))
                .OrderBy(x => x.Numero );

            var startDateMonth = new DateTime(year, month, 1);
            var endDateMonth = startDateMonth.AddMonths(1).AddDays(-1);

            var startDateYear = new DateTime(year, 1, 1);
            var endDateYear = startDateYear.AddYears(1).AddDays(-1);

            foreach (var account in accounts)
            {
                var entries = EntryBll.ListEntriesForAccount(_client, account.Id);
                var entriesMonth = entries.Where(x => x.IsValid && x.EntryDate >= startDateMonth && x.EntryDate <= endDateMonth);
                var entriesYear = entries.Where(x => x.IsValid && x.EntryDate >= startDateYear && x.EntryDate <= endDateYear);

                // The label joins the number and the account label, so number "530" with label
                // "Cash" gives "530 - Cash".
                result.Add(new TotalTresoreryModel()
                {
                    AccountLabel = account.Numero + " - " + account.Label,
                    TotalMonth = entriesMonth.Sum(x => x.TotalD),
                    TotalYear = entriesYear.Sum(x => x.TotalD),
                });
            }

            return result;
        }

        /// <summary>
        /// Returns twelve rows, one per month of the given year. Each row holds revenue (credit
        /// totals of accounts 70 to 77) and expenses (debit totals of accounts 60 to 67) over valid
        /// entries. A month without entries keeps whatever TotalInput and TotalOutput the new model
        /// starts with.
        /// </summary>
        public List<TotalInputOutputEvolModel> GetTotalInputOutputEvol(Int32 year)
        {
            var evolution = new List<TotalInputOutputEvolModel>();

            // Charger les comptes 70 à 77

            var accounts70 = AccountBll.ListAll(_client).Where(x => int.Parse(x.Numero.Substring(0, 2)) >= 70 && int.Parse(x.Numero.Substring(0, 2)) < 78);
            // The same two-digit prefix rule and exceptions apply as in ComputeInputOutput. These
            // queries are deferred, so every month of the loop runs AccountBll.ListAll again and
            // reads each account's entries again.
            var accounts60 = AccountBll.ListAll(_client).Where(x => int.Parse(x.Numero.Substring(0, 2)) >= 60 && int.Parse(x.Numero.Substring(0, 2)) < 68);

            // Pour toutes les écritures de l'année

            var startDateYear = new DateTime(year, 1, 1);
            var endDateYear = startDateYear.AddYears(1).AddDays(-1);

            for (var i = 1; i <= 12; i++) 
            {
                // The label pads the month to two digits, so i = 3 gives the year followed by " -
                // 03".
                var item = new TotalInputOutputEvolModel() { Month = year + " - " + i.ToString().PadLeft(2, '0') };

                // Total des recettes

                foreach (var account in accounts70)
                {
                    var entries = EntryBll.ListEntriesForAccount(_client, account.Id);
                    // Months are matched on the Year and Month parts of EntryDate rather than on a
                    // date range.
                    var entriesMonth = entries.Where(x => x.IsValid
                        && x.EntryDate.Year == year && x.EntryDate.Month == i);

                    if (entriesMonth.Any())
                    {
                        item.TotalInput = item.TotalInput + entriesMonth.Sum(x => x.TotalC);
                    }
                }

                // Total des dépenses

                foreach (var account in accounts60)
                {
                    var entries = EntryBll.ListEntriesForAccount(_client, account.Id);
                    var entriesMonth = entries.Where(x => x.IsValid
                        && x.EntryDate.Year == year && x.EntryDate.Month == i);

                    if (entriesMonth.Any())
                    {
                        item.TotalOutput = item.TotalOutput + entriesMonth.Sum(x => x.TotalD);
                    }
                }

                // Ajouter dans le résultat

                evolution.Add(item);
            }

            return evolution;
        }

        /// <summary>
        /// Lists monthly revenue per account for accounts 70 to 77, summing the credit totals of
        /// valid entries in that month. Accounts with no such entries are left out, so the list can
        /// be empty. Every row carries the group "Recette".
        /// </summary>
        public List<DispatchInputModel> GetDispatchInput(Int32 year, int month)
        {
            var result = new List<DispatchInputModel>();

            // Charger les comptes 70 à 77

            var accounts70 = AccountBll.ListAll(_client).Where(x => int.Parse(x.Numero.Substring(0, 2)) >= 70 && int.Parse(x.Numero.Substring(0, 2)) < 78);
            var startDateMonth = new DateTime(year, month, 1);
            // This uses the same first-to-last-day month range as ComputeInputOutput.
            var endDateMonth = startDateMonth.AddMonths(1).AddDays(-1);

            foreach (var account in accounts70)
            {
                // ToList stores the filtered entries, so Any and Sum below read the list instead
                // of running the filter twice.
                var entries = EntryBll.ListEntriesForAccount(_client, account.Id).Where(x => x.IsValid 
                    && x.EntryDate >= startDateMonth && x.EntryDate <= endDateMonth).ToList();
                if (entries.Any())
                {
                    result.Add(new DispatchInputModel() {
                       Group = "Recette",
                       Label = account.Numero + " - " + account.Label,
                       Value = entries.Sum(x => x.TotalC)
                    });
                }
            }

            return result;
        }
    }
}
