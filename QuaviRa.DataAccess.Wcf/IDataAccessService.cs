/*
 * Declares the WCF service contract that DataAccessService implements, one operation per data,
 * event, history, log, media, organization and command call, each taking the caller's
 * OrganizationSetting first. Operations marked IsOneWay return void and the caller does not wait
 * for them to finish, while the others are request-reply and carry their results or faults back.
 */
namespace QuaviRa.DataAccess.Wcf
{
    using QuaviRa.DataAccess;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.ServiceModel;

    [ServiceContract(Namespace = "http://QuaviRa.DataAccess.Wcf")]
    public interface IDataAccessService
    {
        /// <summary>
        /// One-way: the caller gets no reply, so an exception thrown by the service, such as the
        /// failed-connection one, does not reach it.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void CreateEventEntry(OrganizationSetting settings, string tableName, string eventType, Guid key);

        [OperationContract()]
        int CreateItem(OrganizationSetting settings, string tableName, string objType, string data, Guid key, string userLogin);

        [OperationContract()]
        int DeleteItem(OrganizationSetting settings, string tableName, Guid pkValue, string userLogin);

        /// <summary>
        /// The defaults on these optional parameters are C# defaults, applied only at call sites
        /// compiled against this interface; the string returned is the list serialized by
        /// DataSerializer.
        /// </summary>
        [OperationContract()]
        string GetDataList(OrganizationSetting settings, string tableName, string objTypeName, string where = null, WhereParameter[] whereArguments = null, string sort = null, int pageSize = 0, int pageIndex = 0);

        [OperationContract()]
        List<EventEntry> GetEventEntries(OrganizationSetting settings, string tableName = null, string eventType = null, DateTime? startDate = null, DateTime? endDate = null, bool isExecuted = false, bool isStarted = false, string processInstance = null);

        [OperationContract()]
        EventEntry GetEventEntry(OrganizationSetting settings, string tableName, string eventType, Guid objectPrimarykey);

        [OperationContract()]
        List<History> GetHistoryForObject(OrganizationSetting settings, string objType, Guid objPK);

        [OperationContract()]
        History GetVersionForObject(OrganizationSetting settings, string objType, Guid objPk);

        [OperationContract(IsOneWay = true)]
        void UpdateEventEntry(OrganizationSetting settings, EventEntry eventEntry);

        [OperationContract()]
        int UpdateItem(OrganizationSetting settings, string tableName, string objType, string data, Guid pkValue, string userLogin);

        [OperationContract()]
        void LogInfo(OrganizationSetting settings, string Assembly, string ClassName, string method, string message);

        [OperationContract()]
        void LogWarning(OrganizationSetting settings, string Assembly, string ClassName, string method, string message);

        [OperationContract()]
        void LogError(OrganizationSetting settings, string Assembly, string ClassName, string method, string message);

        [OperationContract()]
        List<History> GetHistories(OrganizationSetting settings, string tableName = null, DateTime? startDate = null, DateTime? endDate = null);

        [OperationContract()]
        List<LogEvent> GetLogging(OrganizationSetting settings, string source = null, int? eventLevelMinimum = null, string EventSubject = null, DateTime? startDate = null, DateTime? endDate = null);

        /// <summary>
        /// Request-reply, so the Organization read for the given settings comes back to the caller.
        /// </summary>
        [OperationContract()]
        Organization GetCurrentOrganization(OrganizationSetting settings);

        [OperationContract()]
        List<Media> GetMedia(OrganizationSetting settings, string mediaType = null, string mediaKey = null);

        /// <summary>
        /// Only this overload, without an organization id, is an operation; the service takes the
        /// organization from the settings.
        /// </summary>
        [OperationContract()]
        List<Media> GetMediaForOrganization(OrganizationSetting settings, string mediaType = null, string mediaKey = null);

        [OperationContract()]
        Media AddMedia(OrganizationSetting settings, Media media);

        [OperationContract(IsOneWay = true)]
        void UpdateMedia(OrganizationSetting settings, Media media);

        [OperationContract(IsOneWay = true)]
        void DeleteMedia(OrganizationSetting settings, Guid id);

        /// <summary>
        /// One-way like the media writes and clear operations around it, so callers cannot learn
        /// from the reply whether the write succeeded.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void UpdateOrganization(OrganizationSetting settings, Organization organization);

        [OperationContract(IsOneWay = true)]
        void ClearFinishedEventEntries(OrganizationSetting settings);

        [OperationContract(IsOneWay = true)]
        void ClearHistory(OrganizationSetting settings);

        [OperationContract(IsOneWay = true)]
        void ClearLogging(OrganizationSetting settings);

        /// <summary>
        /// Request-reply so that the object produced by running the SQL comes back to the caller.
        /// </summary>
        [OperationContract()]
        object ExecuteCommand(OrganizationSetting settings, string sql);

        /// <summary>
        /// Unlike CreateItem and UpdateItem, Insert and Update are one-way and give the caller no
        /// row count.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Insert(OrganizationSetting settings, string tableName, List<DbParameterModel> parameters, Guid key, string userLogin);

        [OperationContract(IsOneWay = true)]
        void Update(OrganizationSetting settings, string tableName, List<DbParameterModel> parameters, Guid key, string userLogin);


        /// <summary>
        /// IsOneWay = false is the default, so this acts like the other request-reply operations
        /// and returns the DataTable.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        DataTable GetDataTable(OrganizationSetting settings, string tableName, string where = null, WhereParameter[] whereArguments = null, string sort = null, int pageSize = 0, int pageIndex = 0);

        [OperationContract()]
        List<Interface_Translation> GetInterfaceTranslation(OrganizationSetting settings, string applicationName, string language);

        [OperationContract()]
        object ExecuteCommandWithParameters(OrganizationSetting settings, string sql, DbParameterModel[] parameters);

        [OperationContract()]
        DataTable ExecuteCommandDataTable(OrganizationSetting settings, string tableName, string sql, WhereParameter[] whereArguments, string userLogin);
    }



}
