/*
 * WCF service contract for accounts, books, entry guides and their lines, entries and their lines,
 * plus read-only totals and listings computed from them. Every operation runs inside a session.
 * InitializeSession is the only operation allowed to start one, so each client channel must call
 * it before anything else. Create, get, find and compute calls are request-reply and return data.
 * Update, delete and add calls are one-way, so the client never learns whether they succeeded.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using QuaviRa.ERP.AccountingRule.Models;

namespace QuaviRa.ERP.AccountingRule.Wcf
{
    /// <summary>
    /// SessionMode.Required means the service can only be exposed on a binding that supports
    /// sessions. The Namespace value becomes part of every message, so changing it breaks clients
    /// built against the current one.
    /// </summary>
    [ServiceContract(Namespace = "http://QuaviRa.ERP.AccountingRule.Wcf", SessionMode = SessionMode.Required)]
    public interface IAccountingService
    {
        #region Client session

        /// <summary>
        /// IsInitiating = true makes this the operation that opens a session. Every other operation
        /// is non-initiating, so WCF rejects any of them sent on a new channel before this call.
        /// </summary>
        [OperationContract(IsInitiating = true)]
        void InitializeSession(AccountingOrganizationSetting setting);

        #endregion

        #region Account

        /// <summary>
        /// IsInitiating = false, repeated on every operation below, means this call must follow
        /// InitializeSession on the same channel.
        /// </summary>
        [OperationContract(IsInitiating = false)]
        List<AccountModel> ListAllAccount();

        /// <summary>
        /// Insert operations are request-reply and return a model. Callers should keep the returned
        /// object rather than the one they sent.
        /// </summary>
        [OperationContract(IsInitiating = false)]
        AccountModel InsertAccount(AccountModel accounting, string userLogin);

        /// <summary>
        /// IsOneWay = true gives the caller no reply and no fault from the service. All update and
        /// delete operations here share this, so surfacing their failures means switching to
        /// request-reply and regenerating clients.
        /// </summary>
        [OperationContract(IsOneWay = true, IsInitiating = false)]
        void UpdateAccount(AccountModel account, string userLogin);

        [OperationContract(IsInitiating = false)]
        AccountModel GetAccount(Guid accountingId);

        [OperationContract(IsOneWay = true, IsInitiating = false)]
        void DeleteAccount(Guid accountingId, string userLogin);

        [OperationContract(IsInitiating = false)]
        AccountModel GetAccountByNumber(string numero);

        #endregion

        #region Book

        [OperationContract(IsInitiating = false)]
        List<BookModel> ListAllBook();

        [OperationContract(IsInitiating = false)]
        BookModel InsertBook(BookModel book, string userLogin);

        [OperationContract(IsOneWay = true, IsInitiating = false)]
        void UpdateBook(BookModel book, string userLogin);

        [OperationContract(IsInitiating = false)]
        BookModel GetBook(Guid bookId);

        [OperationContract(IsOneWay = true, IsInitiating = false)]
        void DeleteBook(Guid bookId, string userLogin);

        /// <summary>
        /// One-way like the updates. A failure while attaching the account at the given section and
        /// line is not reported back to the caller.
        /// </summary>
        [OperationContract(IsOneWay = true, IsInitiating = false)]
        void AddAccountToBook(Guid bookId, Guid accountId, String section, int line, string userName);

        /// <summary>
        /// Returns the account-to-book links, which UpdateBookAccount and DeleteBookAccount take
        /// back as whole models.
        /// </summary>
        [OperationContract(IsInitiating = false)]
        List<BookAccountModel> GetAccountByBook(Guid bookId);

        #endregion

        #region Entry guide

        [OperationContract(IsInitiating = false)]
        List<EntryGuideModel> ListAllEntryGuide();

        [OperationContract(IsInitiating = false)]
        EntryGuideModel InsertEntryGuide(EntryGuideModel guide, string userLogin);

        [OperationContract(IsOneWay = true, IsInitiating = false)]
        void UpdateEntryGuide(EntryGuideModel guide, string userLogin);

        [OperationContract(IsInitiating = false)]
        EntryGuideModel GetEnryGuide(Guid guideId);

        /// <summary>
        /// Looks a guide up by four string criteria at once. How empty or null criteria are matched
        /// is decided by the service implementation.
        /// </summary>
        [OperationContract(IsInitiating = false)]
        EntryGuideModel FindEntryGuide(string name, string eventType, string contactCategory, string productType);

        [OperationContract(IsOneWay = true, IsInitiating = false)]
        void DeleteEntryGuide(Guid guideId, string userLogin);

        [OperationContract(IsInitiating = false)]
        EntryGuideModel FindByNameEntryGuide(String name);

        #endregion

        #region Entry guide line

        [OperationContract(IsInitiating = false)]
        EntryGuideLineModel InsertGuideLine(EntryGuideLineModel line, string userLogin);

        [OperationContract(IsOneWay = true, IsInitiating = false)]
        void UpdateEntryGuideLine(EntryGuideLineModel line, string userLogin);

        [OperationContract(IsInitiating = false)]
        EntryGuideLineModel GetEntryGuideLine(Guid lineId);

        [OperationContract(IsOneWay = true, IsInitiating = false)]
        void DeleteEntryGuideLine(Guid lineId, string userLogin);

        [OperationContract(IsInitiating = false)]
        List<EntryGuideLineModel> GetLinesForGuide(Guid guideId);

        #endregion

        #region BookAccount

        [OperationContract(IsOneWay = true, IsInitiating = false)]
        void UpdateBookAccount(BookAccountModel account, string userLogin);

        [OperationContract(IsOneWay = true, IsInitiating = false)]
        void DeleteBookAccount(BookAccountModel account, string userLogin);

        #endregion

        #region Entry

        [OperationContract(IsInitiating = false)]
        EntryModel InsertEntry(EntryModel entry, string userLogin);

        [OperationContract(IsOneWay = true, IsInitiating = false)]
        void UpdateEntry(EntryModel entry, string userLogin);

        [OperationContract(IsInitiating = false)]
        EntryModel GetEntry(Guid entryId);

        [OperationContract(IsOneWay = true, IsInitiating = false)]
        void DeleteEntry(Guid entryId, string userLogin);

        /// <summary>
        /// Request-reply, unlike the other state-changing entry calls, so the caller receives the
        /// resulting entry.
        /// </summary>
        [OperationContract(IsInitiating = false)]
        EntryModel ValidEntry(Guid entryId, string userLogin);

        /// <summary>
        /// Only userLogin, name, description and amounts are required. The defaults are C#
        /// compile-time values, so a client proxy generated from service metadata does not carry
        /// them and will send every argument. guideId is nullable, so the caller can omit a
        /// specific guide.
        /// </summary>
        [OperationContract(IsInitiating = false)]
        EntryModel CreateEntryWithGuide(string userLogin,
             string name,
             string description,
             EntryAmountModel[] amounts,
             Guid? guideId = null,
             string attachedFile = null,
             string eventType = null,
             string contactCategory = null,
             string contactAccountNumber = null,
             string productType = null,
             string productAccountNumber = null,
             string contactVTAAccountNumber = null);
        #endregion

        #region Entry line

        [OperationContract(IsInitiating = false)]
        EntryLineModel InsertEntryLine(EntryLineModel line, string userLogin);

        [OperationContract(IsOneWay = true, IsInitiating = false)]
        void UpdateEntryLine(EntryLineModel line, string userLogin);

        [OperationContract(IsInitiating = false)]
        EntryLineModel GetEntryLine(Guid id);

        /// <summary>
        /// One-way, so deleting an entry line gives the caller no confirmation.
        /// </summary>
        [OperationContract(IsOneWay = true, IsInitiating = false)]
        void DeleteEnryLine(Guid lineId, string userLogin);

        [OperationContract(IsInitiating = false)]
        List<EntryLineModel> GetLinesForEntry(Guid entryId);

        #endregion

        #region ComputeAccount

        /// <summary>
        /// Returns a single total for one account. ListEntriesForAccount returns the entries behind
        /// it, each with its own total.
        /// </summary>
        [OperationContract(IsInitiating = false)]
        TotalAmountModel ComputeTotalAmountForAccount(Guid accountId);

        [OperationContract(IsInitiating = false)]
        List<EntryWithTotalModel> ListEntriesForAccount(Guid accountId);
        #endregion

        #region Compute book

        [OperationContract(IsInitiating = false)]
        List<EntryWithTotalModel> ListEntriesForBook(Guid bookId);
        #endregion

        #region Compute Entry

        [OperationContract(IsInitiating = false)]
        List<EntryWithTotalModel> ListEntriesForGuide(Guid guideId);

        [OperationContract(IsInitiating = false)]
        List<EntryModel> ListAllEntries();

        #endregion

        #region Compute Account

        /// <summary>
        /// Returns one computed item per book account, while ComputeTotalAmountForBook returns a
        /// single total for the same book id.
        /// </summary>
        [OperationContract(IsInitiating = false)]
        List<BookAcountComputedItemModel> ComputeBook(Guid bookId);

        [OperationContract(IsInitiating = false)]
        TotalAmountModel ComputeTotalAmountForBook(Guid bookId);

        /// <summary>
        /// Year and month are plain ints. The contract enforces no range, so month validity is left
        /// to the implementation.
        /// </summary>
        [OperationContract(IsInitiating = false)]
        List<TotalInputOutputModel> ComputeInputOutput(int year, int month);

        [OperationContract(IsInitiating = false)]
        List<TotalTresoreryModel> ComputeTresorery(int year, int month);

        /// <summary>
        /// Takes only a year and returns a list of models, unlike the per-month operations around
        /// it.
        /// </summary>
        [OperationContract(IsInitiating = false)]
        List<TotalInputOutputEvolModel> GetTotalInputOutputEvol(int year);

        [OperationContract(IsInitiating = false)]
        List<DispatchInputModel> GetDispatchInput(int year, int month);

        #endregion
        
    }
}
