/*
 * Tests of the accounting service, in which each test writes its own accounts, books, guides and
 * entries and then checks what the service reads back, refuses or sums. xUnit builds a new
 * instance of the class for each test, so every test gets its own service, whose session the
 * constructor opens with the settings from BehindLicence.Settings. Rows written by other tests and
 * earlier runs are not removed. The tests therefore find their own rows by Id, or by accounts and
 * books they have just created, instead of counting whole tables. The helpers insert everything as
 * the user "comptable".
 */
using System;
using System.Linq;
using QuaviRa.ERP.AccountingRule.Models;
using QuaviRa.ERP.AccountingRule.Wcf;
using Xunit;

namespace QuaviRa.Tests
{
    /// <summary>Accounts, books, guides, entries, totals and reports, through the accounting service in one session.</summary>
    public class AccountingTests
    {
        private readonly AccountingService service = new AccountingService();

        public AccountingTests()
        {
            service.InitializeSession(BehindLicence.Settings<AccountingOrganizationSetting>());
        }

        /// <summary>
        /// Inserts an account numbered by Some.Number for the given class and returns the model the
        /// service gives back. Later calls use the Id of that returned model.
        /// </summary>
        private AccountModel account(string accountClass, bool contact = false, bool product = false, bool vat = false) =>
            service.InsertAccount(new AccountModel { Numero = Some.Number(accountClass), Label = Some.Name("compte"), IsContactAccount = contact, IsProductAccount = product, IsVTAAccount = vat }, "comptable");

        private EntryModel entry(DateTime date, params object[] lines)
        {
            var entry = service.InsertEntry(new EntryModel { Id = Guid.NewGuid(), EntryDate = date, Name = Some.Name("ecriture") }, "comptable");
            for (int i = 0; i < lines.Length; i += 3)
                service.InsertEntryLine(new EntryLineModel { Id = Guid.NewGuid(), EntryId = entry.Id, LineNumber = i / 3 + 1, AccountId = ((AccountModel)lines[i]).Id, AmountDirection = (string)lines[i + 1], Amount = Convert.ToDecimal(lines[i + 2]) }, "comptable");
            return entry;
        }

        /// <summary>
        /// Inserts the entry and its lines, then validates it as "comptable" and returns the model
        /// that ValidEntry gives back.
        /// </summary>
        private EntryModel validEntry(DateTime date, params object[] lines) => service.ValidEntry(entry(date, lines).Id, "comptable");

        /// <summary>
        /// The triples here are account, direction and amount type. Every guide gets EventType
        /// "Vente", ProductType "Service" and ContactCategory "Client", and the tests that find a
        /// guide by these values depend on them.
        /// </summary>
        private EntryGuideModel guide(BookModel book, params object[] lines)
        {
            var guide = service.InsertEntryGuide(new EntryGuideModel { Id = Guid.NewGuid(), BookId = book.Id, Name = Some.Name("guide"), EventType = "Vente", ProductType = "Service", ContactCategory = "Client" }, "comptable");
            for (int i = 0; i < lines.Length; i += 3)
                service.InsertGuideLine(new EntryGuideLineModel { Id = Guid.NewGuid(), GuideId = guide.Id, LineNumber = i / 3 + 1, AccountId = ((AccountModel)lines[i]).Id, AmmountDirection = (string)lines[i + 1], AmmountType = (string)lines[i + 2] }, "comptable");
            return guide;
        }

        /// <summary>
        /// The constructor's session must answer a query, while settings built with "Inconnu" must
        /// make InitializeSession throw NotSupportedException on a fresh service.
        /// </summary>
        [Fact]
        public void TheSessionTakesItsProviderFromTheSettings()
        {
            Assert.NotNull(service.ListAllAccount());
            var settings = BehindLicence.Settings<AccountingOrganizationSetting>("Inconnu");
            Assert.Throws<NotSupportedException>(() => new AccountingService().InitializeSession(settings));
        }

        [Fact]
        public void AccountsAreInsertedUpdatedFoundListedWithTotalsAndDeleted()
        {
            var sales = account("70", product: true);
            var bank = account("51");
            Assert.NotEqual(Guid.Empty, sales.Id);
            Assert.True(service.GetAccount(sales.Id).IsProductAccount);
            Assert.Equal(sales.Id, service.GetAccountByNumber(sales.Numero).Id);

            sales.Label = "Ventes de services";
            service.UpdateAccount(sales, "comptable");
            Assert.Equal("Ventes de services", service.GetAccount(sales.Id).Label);

            // Only the validated entry counts toward the totals. Sales get a credit of 120, and
            // the draft's 5 is left out, so TotalC is 120 and TotalD is 0.
            validEntry(DateTime.Today, bank, "D", 120, sales, "C", 120);
            entry(DateTime.Today, bank, "D", 5, sales, "C", 5);
            var listed = service.ListAllAccount().Single(x => x.Id == sales.Id);
            Assert.Equal(120m, listed.TotalC);
            Assert.Equal(0m, listed.TotalD);

            // Bank still has entry lines, yet the deletion is expected to succeed and both lookups
            // to find nothing.
            service.DeleteAccount(bank.Id, "comptable");
            Assert.Null(service.GetAccount(bank.Id));
            Assert.Null(service.GetAccountByNumber(bank.Numero));
        }

        [Fact]
        public void BooksHoldAccountsByLineAndCountTheirEntriesAndTotals()
        {
            var book = service.InsertBook(new BookModel { Name = Some.Name("journal"), Description = "ventes" }, "comptable");
            book.Description = "journal des ventes";
            service.UpdateBook(book, "comptable");
            Assert.Equal("journal des ventes", service.GetBook(book.Id).Description);

            var client = account("41", contact: true);
            var sales = account("70");
            var bank = account("51");
            // The arguments after the two ids are a section and a line. The expected order client
            // (A,2), bank (B,9), sales (B,10) shows that the book's accounts come back sorted by
            // section and then by line.
            service.AddAccountToBook(book.Id, sales.Id, "B", 10, "comptable");
            service.AddAccountToBook(book.Id, client.Id, "A", 2, "comptable");
            service.AddAccountToBook(book.Id, bank.Id, "B", 9, "comptable");
            var bookAccounts = service.GetAccountByBook(book.Id);
            Assert.Equal(new[] { client.Id, bank.Id, sales.Id }, bookAccounts.Select(x => x.AccountId));
            Assert.Equal(book.Name, bookAccounts[0].BookName);
            Assert.True(bookAccounts[0].IsContactAccount);

            validEntry(DateTime.Today, client, "D", 60, sales, "C", 60);
            entry(DateTime.Today, client, "D", 7, sales, "C", 7);
            var listed = service.ListAllBook().Single(x => x.Id == book.Id);
            Assert.Equal(60m, listed.TotalD);
            Assert.Equal(60m, listed.TotalC);
            // EntryCount includes the draft and gives 2, while the totals hold only the validated
            // 60.
            Assert.Equal(2, listed.EntryCount);
            Assert.Equal(60m, service.GetAccountByBook(book.Id).Single(x => x.AccountId == sales.Id).TotalC);

            // bookAccounts[1] is the bank link. Moving it to section "C" puts it after section
            // "B", so it comes last.
            var link = bookAccounts[1];
            link.Section = "C";
            link.Line = 1;
            service.UpdateBookAccount(link, "comptable");
            Assert.Equal(bank.Id, service.GetAccountByBook(book.Id).Last().AccountId);
            service.DeleteBookAccount(link, "comptable");
            Assert.Equal(2, service.GetAccountByBook(book.Id).Count);

            service.DeleteBook(book.Id, "comptable");
            Assert.Null(service.GetBook(book.Id));
        }

        [Fact]
        public void EntryGuidesAndTheirLinesAreKeptFoundAndDeleted()
        {
            var book = service.InsertBook(new BookModel { Name = Some.Name("journal") }, "comptable");
            var sales = account("70");
            var client = account("41");
            var saved = guide(book, client, "D", "TTC", sales, "C", "HT");

            Assert.Equal(saved.Name, service.GetEnryGuide(saved.Id).Name);
            Assert.Equal(saved.Id, service.FindByNameEntryGuide(saved.Name).Id);
            Assert.Equal(saved.Id, service.FindEntryGuide(saved.Name, "Vente", "Client", "Service").Id);
            // A guide whose event type differs is not found, even when its name matches.
            Assert.Null(service.FindEntryGuide(saved.Name, "Achat", null, null));
            Assert.Contains(service.ListAllEntryGuide(), x => x.Id == saved.Id);

            saved.IsRequiredFile = true;
            service.UpdateEntryGuide(saved, "comptable");
            Assert.True(service.GetEnryGuide(saved.Id).IsRequiredFile);

            // The lines are sorted by LineNumber here, so that lines[0] is TTC and lines[1] is HT.
            var lines = service.GetLinesForGuide(saved.Id).OrderBy(x => x.LineNumber).ToList();
            Assert.Equal(new[] { "TTC", "HT" }, lines.Select(x => x.AmmountType));
            lines[1].AmmountType = "HTVA";
            service.UpdateEntryGuideLine(lines[1], "comptable");
            Assert.Equal("HTVA", service.GetEntryGuideLine(lines[1].Id).AmmountType);
            service.DeleteEntryGuideLine(lines[0].Id, "comptable");
            Assert.Equal(lines[1].Id, Assert.Single(service.GetLinesForGuide(saved.Id)).Id);

            service.DeleteEntryGuide(saved.Id, "comptable");
            Assert.Null(service.GetEnryGuide(saved.Id));
        }

        [Fact]
        public void EntriesAreKeptUntilValidatedThenFrozen()
        {
            var bank = account("51");
            var sales = account("70");
            // Debits of 100 against credits of 80 leave this entry unbalanced on purpose.
            var saved = entry(DateTime.Today, bank, "D", 100, sales, "C", 80);
            Assert.Contains(service.ListAllEntries(), x => x.Id == saved.Id);

            saved.Description = "facture 12";
            service.UpdateEntry(saved, "comptable");
            Assert.Equal("facture 12", service.GetEntry(saved.Id).Description);

            var unbalanced = Assert.Throws<NotSupportedException>(() => service.ValidEntry(saved.Id, "comptable"));
            Assert.Equal("Impossible de valider l'écriture total débit <> total crédit", unbalanced.Message);
            Assert.False(service.GetEntry(saved.Id).IsValid);

            // The extra credit of 20 brings the credits to 100, which equals the debits, so the
            // validation succeeds. ValidateBy records the user passed to ValidEntry.
            service.InsertEntryLine(new EntryLineModel { Id = Guid.NewGuid(), EntryId = saved.Id, LineNumber = 3, AccountId = sales.Id, AmountDirection = "C", Amount = 20 }, "comptable");
            var valid = service.ValidEntry(saved.Id, "chef");
            Assert.True(service.GetEntry(saved.Id).IsValid);
            Assert.Equal("chef", service.GetEntry(saved.Id).ValidateBy);
            // A validated entry is frozen, and it stays frozen even when the model sent has
            // IsValid set to false.
            Assert.Throws<NotSupportedException>(() => service.UpdateEntry(valid, "comptable"));
            valid.IsValid = false;
            Assert.Throws<NotSupportedException>(() => service.UpdateEntry(valid, "comptable"));
            Assert.True(service.GetEntry(saved.Id).IsValid);
            // An unknown entry id gives IndexOutOfRangeException, not null.
            Assert.Throws<IndexOutOfRangeException>(() => service.ValidEntry(Guid.NewGuid(), "chef"));

            // The lines of a deleted draft stay, and count in no total of their account.
            var draft = entry(DateTime.Today, bank, "D", 4);
            service.DeleteEntry(draft.Id, "comptable");
            Assert.Null(service.GetEntry(draft.Id));
            // The total of 100 comes only from the validated entry; the deleted draft's debit of 4
            // is not in it.
            Assert.Equal(100m, service.ComputeTotalAmountForAccount(bank.Id).D);
            Assert.Equal(saved.Id, Assert.Single(service.ListEntriesForAccount(bank.Id)).Id);
        }

        [Fact]
        public void EntryLinesAreKeptInOrderAndRefusedForAMissingOrValidatedEntry()
        {
            var bank = account("51");
            var sales = account("70");
            var saved = entry(DateTime.Today, sales, "C", 30, bank, "D", 10);
            var lines = service.GetLinesForEntry(saved.Id);
            // The numbers 1 and 2 are the ones the entry helper gave, not numbers chosen by the
            // service.
            Assert.Equal(new[] { 1, 2 }, lines.Select(x => x.LineNumber));

            lines[1].Amount = 30;
            service.UpdateEntryLine(lines[1], "comptable");
            Assert.Equal(30m, service.GetEntryLine(lines[1].Id).Amount);
            var extra = new EntryLineModel { Id = Guid.NewGuid(), EntryId = saved.Id, LineNumber = 3, AccountId = bank.Id, AmountDirection = "D", Amount = 1 };
            service.InsertEntryLine(extra, "comptable");
            service.DeleteEnryLine(extra.Id, "comptable");
            Assert.Null(service.GetEntryLine(extra.Id));

            // The orphan line points to an entry that does not exist. Inserting or updating it
            // throws NotSupportedException, while deleting it or listing its entry's lines throws
            // IndexOutOfRangeException.
            var orphan = new EntryLineModel { Id = Guid.NewGuid(), EntryId = Guid.NewGuid(), AccountId = bank.Id, AmountDirection = "D", Amount = 1 };
            Assert.Throws<NotSupportedException>(() => service.InsertEntryLine(orphan, "comptable"));
            Assert.Throws<NotSupportedException>(() => service.UpdateEntryLine(orphan, "comptable"));
            Assert.Throws<IndexOutOfRangeException>(() => service.DeleteEnryLine(orphan.Id, "comptable"));
            Assert.Throws<IndexOutOfRangeException>(() => service.GetLinesForEntry(orphan.EntryId));

            service.ValidEntry(saved.Id, "chef");
            extra.Id = Guid.NewGuid();
            Assert.Throws<NotSupportedException>(() => service.InsertEntryLine(extra, "comptable"));
            Assert.Throws<NotSupportedException>(() => service.UpdateEntryLine(lines[0], "comptable"));
            // The line is moved to a new draft with no lines, and the update is still refused,
            // because the line's current entry is validated.
            lines[0].EntryId = entry(DateTime.Today).Id;
            Assert.Throws<NotSupportedException>(() => service.UpdateEntryLine(lines[0], "comptable"));
            Assert.Throws<NotSupportedException>(() => service.DeleteEnryLine(lines[0].Id, "comptable"));
            Assert.Equal(2, service.GetLinesForEntry(saved.Id).Count);
        }

        [Fact]
        public void AnEntryIsCreatedFromAGuideWithAccountOverridesAndAmountsByType()
        {
            var book = service.InsertBook(new BookModel { Name = Some.Name("journal") }, "comptable");
            var anyClient = account("41", contact: true);
            var anySale = account("70", product: true);
            var anyVat = account("44", vat: true);
            // The guide's lines are a debit of TTC on anyClient, a credit of HT on anySale and a
            // credit of TVA on anyVat.
            var saved = guide(book, anyClient, "D", "TTC", anySale, "C", "HT", anyVat, "C", "TVA");
            var client = account("41");
            var sale = account("70");
            var amounts = new[] { new EntryAmountModel { AmountType = "HT", Amount = 100 }, new EntryAmountModel { AmountType = "TVA", Amount = 20 }, new EntryAmountModel { AmountType = "TTC", Amount = 120 } };

            // The amounts are matched to the lines by type, giving 120, 100 and 20. The contact
            // and product account numbers replace the guide's client and sale accounts, while the
            // VAT line keeps anyVat.
            var created = service.CreateEntryWithGuide("comptable", saved.Name, "facture", amounts, saved.Id, contactAccountNumber: client.Numero, productAccountNumber: sale.Numero);
            Assert.Equal(saved.Id, created.GuideId);
            var lines = service.GetLinesForEntry(created.Id);
            Assert.Equal(new[] { client.Id, sale.Id, anyVat.Id }, lines.Select(x => x.AccountId));
            Assert.Equal(new[] { "D", "C", "C" }, lines.Select(x => x.AmountDirection));
            Assert.Equal(new[] { 120m, 100m, 20m }, lines.Select(x => x.Amount));

            // No guide id is passed here, only the event type, contact category and product type
            // values that the guide helper set. With no account numbers, the guide's own accounts
            // stay.
            var byName = service.CreateEntryWithGuide("comptable", saved.Name, "facture", amounts, null, null, "Vente", "Client", null, "Service");
            Assert.Equal(new[] { anyClient.Id, anySale.Id, anyVat.Id }, service.GetLinesForEntry(byName.Id).Select(x => x.AccountId));

            var incomplete = Some.Name("incomplete");
            // Without a TVA amount, the third line cannot be filled. The next assertion checks
            // that no entry with this description was left, so a failed creation saves nothing.
            var missing = Assert.Throws<IndexOutOfRangeException>(() => service.CreateEntryWithGuide("comptable", saved.Name, incomplete, amounts.Where(x => x.AmountType != "TVA").ToArray(), saved.Id));
            Assert.Equal("impossible de trouver le montant TVA", missing.Message);
            Assert.DoesNotContain(service.ListAllEntries(), x => x.Description == incomplete);
            // A contact account number that matches no account makes the creation throw.
            Assert.Throws<IndexOutOfRangeException>(() => service.CreateEntryWithGuide("comptable", saved.Name, "facture", amounts, saved.Id, contactAccountNumber: "41inconnu"));
            Assert.Equal("impossible de trouver le guide", Assert.Throws<IndexOutOfRangeException>(() => service.CreateEntryWithGuide("comptable", Some.Name("aucun"), "x", amounts)).Message);
        }

        [Fact]
        public void TotalsOfAnAccountAndABookCountValidatedEntriesAndListTheirEntries()
        {
            var book = service.InsertBook(new BookModel { Name = Some.Name("journal") }, "comptable");
            var bank = account("51");
            var sales = account("70");
            service.AddAccountToBook(book.Id, sales.Id, "A", 1, "comptable");
            var saved = guide(book, bank, "D", "TTC", sales, "C", "TTC");
            var first = validEntry(DateTime.Today, bank, "D", 50, sales, "C", 50);
            var second = validEntry(DateTime.Today, sales, "D", 5, sales, "C", 10, bank, "D", 5);
            entry(DateTime.Today, bank, "D", 1000, sales, "C", 1000);
            // Amounts of one TTC type fill both guide lines, with 9 each. The totals below leave
            // this entry out, which shows that an entry created from a guide is not validated.
            var fromGuide = service.CreateEntryWithGuide("comptable", saved.Name, null, new[] { new EntryAmountModel { AmountType = "TTC", Amount = 9 } }, saved.Id);

            // For sales, the debit is 5 from the second entry and the credits are 50 plus 10,
            // giving 60; the draft's 1000 and the guide entry's 9 are left out. The book's only
            // account is sales, so its totals are the same.
            var total = service.ComputeTotalAmountForAccount(sales.Id);
            Assert.Equal(5m, total.D);
            Assert.Equal(60m, total.C);
            var forBook = service.ComputeTotalAmountForBook(book.Id);
            Assert.Equal(5m, forBook.D);
            Assert.Equal(60m, forBook.C);

            // The entry lists include drafts, so bank has 4 entries: first, second, the draft and
            // fromGuide. The totals of each listed entry cover only bank's lines, so second shows
            // a debit of 5 and a credit of 0.
            var ofAccount = service.ListEntriesForAccount(bank.Id);
            Assert.Equal(4, ofAccount.Count);
            Assert.Equal(5m, ofAccount.Single(x => x.Id == second.Id).TotalD);
            Assert.Equal(0m, ofAccount.Single(x => x.Id == second.Id).TotalC);
            Assert.Equal(4, service.ListEntriesForBook(book.Id).Count);
            Assert.Equal(10m, service.ListEntriesForBook(book.Id).Single(x => x.Id == second.Id).TotalC);
            var ofGuide = Assert.Single(service.ListEntriesForGuide(saved.Id));
            Assert.Equal(fromGuide.Id, ofGuide.Id);
            Assert.Equal(9m, ofGuide.TotalD);
            // An unknown account throws IndexOutOfRangeException, while a new account with no
            // lines gives totals of 0.
            Assert.Throws<IndexOutOfRangeException>(() => service.ComputeTotalAmountForAccount(Guid.NewGuid()));
            Assert.Equal(0m, service.ComputeTotalAmountForAccount(account("51").Id).D);
        }

        [Fact]
        public void ReportsSumValidatedEntriesByMonthAndAccountClass()
        {
            // Random.Next's upper bound is exclusive, so the year falls between 3000 and 8999. The
            // month and year sums therefore see only this test's entries, unless another run picks
            // the same year.
            var year = new Random(Guid.NewGuid().GetHashCode()).Next(3000, 9000);
            var march = new DateTime(year, 3, 15);
            var book = service.InsertBook(new BookModel { Name = Some.Name("journal") }, "comptable");
            var bank = account("51");
            var cash = account("53");
            var sales = account("70");
            var fees = account("77");
            var purchases = account("60");
            var other = account("68");
            service.AddAccountToBook(book.Id, bank.Id, "Trésorerie", 1, "comptable");
            service.AddAccountToBook(book.Id, sales.Id, "Produits", 1, "comptable");

            validEntry(march, bank, "D", 100, sales, "C", 100);
            validEntry(march.AddDays(1), cash, "D", 30, fees, "C", 30);
            validEntry(march, purchases, "D", 40, other, "D", 7, bank, "C", 47);
            validEntry(new DateTime(year, 5, 2), bank, "D", 200, sales, "C", 200);
            entry(march, bank, "D", 999, sales, "C", 999);

            // In March, Recette is 100 of sales plus 30 of fees, giving 130, and adding May's 200
            // gives 330 for the year. Dépense is the 40 of purchases, and the 7 on the class-68
            // account is not in it. The draft's 999 appears in no sum.
            var inOut = service.ComputeInputOutput(year, 3);
            Assert.Equal(new[] { "Recette", "Dépense" }, inOut.Select(x => x.Label));
            Assert.Equal(130m, inOut[0].TotalMonth);
            Assert.Equal(330m, inOut[0].TotalYear);
            Assert.Equal(40m, inOut[1].TotalMonth);
            Assert.Equal(40m, inOut[1].TotalYear);

            // Bank's year total of 300 is its debits of 100 and 200; the credit of 47 is not
            // subtracted.
            var treasury = service.ComputeTresorery(year, 5);
            Assert.Equal(200m, treasury.Single(x => x.AccountLabel == bank.Numero + " - " + bank.Label).TotalMonth);
            Assert.Equal(300m, treasury.Single(x => x.AccountLabel == bank.Numero + " - " + bank.Label).TotalYear);
            Assert.Equal(30m, treasury.Single(x => x.AccountLabel == cash.Numero + " - " + cash.Label).TotalYear);
            Assert.DoesNotContain(treasury, x => x.AccountLabel.StartsWith(sales.Numero));

            // There is one row per month, with March at index 2 labelled with the year and " -
            // 03". The inputs by month are 0, 0, 130, 0 and 200.
            var evolution = service.GetTotalInputOutputEvol(year);
            Assert.Equal(12, evolution.Count);
            Assert.Equal(year + " - 03", evolution[2].Month);
            Assert.Equal(new[] { 0m, 0m, 130m, 0m, 200m }, evolution.Take(5).Select(x => x.TotalInput));
            Assert.Equal(40m, evolution[2].TotalOutput);

            var dispatch = service.GetDispatchInput(year, 3);
            // March's input is split by account, with 100 on sales and 30 on fees, and every part
            // is grouped as "Recette".
            Assert.Equal(new[] { 100m, 30m }, new[] { sales, fees }.Select(a => dispatch.Single(x => x.Label == a.Numero + " - " + a.Label).Value));
            Assert.All(dispatch, x => Assert.Equal("Recette", x.Group));

            // There is one row per section of the book's accounts, ordered by section name.
            // Produits holds sales' credits of 100 plus 200, and Trésorerie holds bank's debits of
            // 300 and its credit of 47. An unknown book throws KeyNotFoundException.
            var computed = service.ComputeBook(book.Id);
            Assert.Equal(new[] { "Produits", "Trésorerie" }, computed.Select(x => x.Section));
            Assert.Equal(300m, computed[0].TotalC);
            Assert.Equal(300m, computed[1].TotalD);
            Assert.Equal(47m, computed[1].TotalC);
            Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => service.ComputeBook(Guid.NewGuid()));
        }
    }
}
