/*
 * Declares the data-access operations a client offers, all addressed by table or object-type name.
 * They cover Guid-keyed item writes that carry a user login, typed and DataTable queries with a
 * where clause, bound arguments, sort and paging, event entries, history, logging, media,
 * organization data, and raw SQL commands. WcfDataAccessClient implements each operation by
 * forwarding it to a remote data service.
 */
using System;
using System.Collections.Generic;
using QuaviRa.DataAccess;
using System.Data;

namespace QuaviRa.DataAccess.Client
{
    /*
     * The IDataAccessClient is the interface for accessing data as defined for the QuaviRa DataAccess Client.
     */
    public interface IDataAccessClient
    {
        void CreateEventEntry(string tableName, string eventType, Guid newKey);

        int CreateItem(string tableName, object data, Guid newKey, string userLogin);

        int DeleteItem(string tableName, Guid pkValue, string userLogin);

        /// <summary>
        /// T needs a parameterless constructor. In the WCF client, T's full type name goes to the
        /// service and the returned data is deserialized into T. pageSize and pageIndex default to
        /// 0.
        /// </summary>
        List<T> GetDataList<T>(string tableName, string where = null, WhereParameter[] whereArguments = null, string sort = null, int pageSize = 0, int pageIndex = 0) where T : new();

        List<EventEntry> GetEventEntries(string tableName = null, string eventType = null, DateTime? startDate = null, DateTime? endDate = null, bool isExecuted = false, bool isStarted = false, string processInstance = null);

        EventEntry GetEventEntry(string tableName, string eventType, Guid objectPrimarykey);

        List<History> GetHistoryForObject(string objType, Guid objPK);

        History GetVersionForObject(string objType, Guid objPk);

        void UpdateEventEntry(EventEntry eventEntry);

        int UpdateItem(string tableName, object data, Guid pkValue, string userLogin);

        void LogInfo(string Assembly, string ClassName, string method, string message);

        void LogWarning(string Assembly, string ClassName, string method, string message);

        void LogError(string Assembly, string ClassName, string method, string message);

        List<History> GetHistories(string tableName = null, DateTime? startDate = null, DateTime? endDate = null);

        List<LogEvent> GetLogging(string source = null, int? eventLevelMinimum = null, string EventSubject = null, DateTime? startDate = null, DateTime? endDate = null);

        Organization CurrentOrganization { get; }

        List<Media> GetMedia(string mediaType = null, string mediaKey = null);

        List<Media> GetMediaForOrganization(string mediaType = null, string mediaKey = null);

        Media AddMedia(Media media);

        void UpdateMedia(Media media);

        void DeleteMedia(Guid id);

        void UpdateOrganization(Organization organization);

        void ClearFinishedEventEntries();

        void ClearLogging();

        /// <summary>
        /// The WCF client sends this overload to the service's ExecuteCommand and the parameterized
        /// one to ExecuteCommandWithParameters.
        /// </summary>
        object ExecuteCommand(string sql);

        object ExecuteCommand(string sql, DbParameterModel[] parameters);

        /// <summary>
        /// In the WCF client this maps to the service operation named ClearHistory.
        /// </summary>
        void PurgeHistory();

        /// <summary>
        /// The list is converted to an array before it is sent, so it must not be null.
        /// </summary>
        void Insert(string tableName, List<DbParameterModel> parameters, Guid key, string userLogin);

        void Update(string tableName, List<DbParameterModel> parameters, Guid key, string userLogin);

        DataTable GetDataTable(string tableName, string where = null, WhereParameter[] whereArguments = null, string sort = null, int pageSize = 0, int pageIndex = 0);

        List<Interface_Translation> GetInterfaceTranslation(string applicationName, string language);

        DataTable ExecuteCommandDataTable(string tableName, string sql, WhereParameter[] whereArguments, string userLogin);
        
        /// <summary>
        /// The WCF client throws NotSupportedException here.
        /// </summary>
        System.Data.Common.DbTransaction BeginTransaction();
    }
}
