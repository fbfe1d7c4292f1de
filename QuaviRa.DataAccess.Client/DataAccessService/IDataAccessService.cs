namespace QuaviRa.DataAccess.Client.DataAccessService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://QuaviRa.DataAccess.Wcf", ConfigurationName="DataAccessService.IDataAccessService")]
    public interface IDataAccessService {
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/CreateEventEntry")]
        void CreateEventEntry(QuaviRa.DataAccess.OrganizationSetting settings, string tableName, string eventType, System.Guid key);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/CreateEventEntry")]
        System.Threading.Tasks.Task CreateEventEntryAsync(QuaviRa.DataAccess.OrganizationSetting settings, string tableName, string eventType, System.Guid key);

        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/CreateItem", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/CreateItemResponse")]
        int CreateItem(QuaviRa.DataAccess.OrganizationSetting settings, string tableName, string objType, string data, System.Guid key, string userLogin);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/CreateItem", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/CreateItemResponse")]
        System.Threading.Tasks.Task<int> CreateItemAsync(QuaviRa.DataAccess.OrganizationSetting settings, string tableName, string objType, string data, System.Guid key, string userLogin);

        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/DeleteItem", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/DeleteItemResponse")]
        int DeleteItem(QuaviRa.DataAccess.OrganizationSetting settings, string tableName, System.Guid pkValue, string userLogin);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/DeleteItem", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/DeleteItemResponse")]
        System.Threading.Tasks.Task<int> DeleteItemAsync(QuaviRa.DataAccess.OrganizationSetting settings, string tableName, System.Guid pkValue, string userLogin);

        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetDataList", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetDataListResponse")]
        string GetDataList(QuaviRa.DataAccess.OrganizationSetting settings, string tableName, string objTypeName, string where, QuaviRa.DataAccess.WhereParameter[] whereArguments, string sort, int pageSize, int pageIndex);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetDataList", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetDataListResponse")]
        System.Threading.Tasks.Task<string> GetDataListAsync(QuaviRa.DataAccess.OrganizationSetting settings, string tableName, string objTypeName, string where, QuaviRa.DataAccess.WhereParameter[] whereArguments, string sort, int pageSize, int pageIndex);

        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetEventEntries", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetEventEntriesResponse")]
        QuaviRa.DataAccess.EventEntry[] GetEventEntries(QuaviRa.DataAccess.OrganizationSetting settings, string tableName, string eventType, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate, bool isExecuted, bool isStarted, string processInstance);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetEventEntries", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetEventEntriesResponse")]
        System.Threading.Tasks.Task<QuaviRa.DataAccess.EventEntry[]> GetEventEntriesAsync(QuaviRa.DataAccess.OrganizationSetting settings, string tableName, string eventType, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate, bool isExecuted, bool isStarted, string processInstance);

        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetEventEntry", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetEventEntryResponse")]
        QuaviRa.DataAccess.EventEntry GetEventEntry(QuaviRa.DataAccess.OrganizationSetting settings, string tableName, string eventType, System.Guid objectPrimarykey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetEventEntry", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetEventEntryResponse")]
        System.Threading.Tasks.Task<QuaviRa.DataAccess.EventEntry> GetEventEntryAsync(QuaviRa.DataAccess.OrganizationSetting settings, string tableName, string eventType, System.Guid objectPrimarykey);

        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetHistoryForObject", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetHistoryForObjectResponse")]
        QuaviRa.DataAccess.History[] GetHistoryForObject(QuaviRa.DataAccess.OrganizationSetting settings, string objType, System.Guid objPK);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetHistoryForObject", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetHistoryForObjectResponse")]
        System.Threading.Tasks.Task<QuaviRa.DataAccess.History[]> GetHistoryForObjectAsync(QuaviRa.DataAccess.OrganizationSetting settings, string objType, System.Guid objPK);

        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetVersionForObject", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetVersionForObjectResponse")]
        QuaviRa.DataAccess.History GetVersionForObject(QuaviRa.DataAccess.OrganizationSetting settings, string objType, System.Guid objPk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetVersionForObject", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetVersionForObjectResponse")]
        System.Threading.Tasks.Task<QuaviRa.DataAccess.History> GetVersionForObjectAsync(QuaviRa.DataAccess.OrganizationSetting settings, string objType, System.Guid objPk);

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/UpdateEventEntry")]
        void UpdateEventEntry(QuaviRa.DataAccess.OrganizationSetting settings, QuaviRa.DataAccess.EventEntry eventEntry);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/UpdateEventEntry")]
        System.Threading.Tasks.Task UpdateEventEntryAsync(QuaviRa.DataAccess.OrganizationSetting settings, QuaviRa.DataAccess.EventEntry eventEntry);

        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/UpdateItem", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/UpdateItemResponse")]
        int UpdateItem(QuaviRa.DataAccess.OrganizationSetting settings, string tableName, string objType, string data, System.Guid pkValue, string userLogin);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/UpdateItem", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/UpdateItemResponse")]
        System.Threading.Tasks.Task<int> UpdateItemAsync(QuaviRa.DataAccess.OrganizationSetting settings, string tableName, string objType, string data, System.Guid pkValue, string userLogin);

        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/LogInfo", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/LogInfoResponse")]
        void LogInfo(QuaviRa.DataAccess.OrganizationSetting settings, string Assembly, string ClassName, string method, string message);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/LogInfo", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/LogInfoResponse")]
        System.Threading.Tasks.Task LogInfoAsync(QuaviRa.DataAccess.OrganizationSetting settings, string Assembly, string ClassName, string method, string message);

        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/LogWarning", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/LogWarningResponse")]
        void LogWarning(QuaviRa.DataAccess.OrganizationSetting settings, string Assembly, string ClassName, string method, string message);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/LogWarning", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/LogWarningResponse")]
        System.Threading.Tasks.Task LogWarningAsync(QuaviRa.DataAccess.OrganizationSetting settings, string Assembly, string ClassName, string method, string message);

        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/LogError", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/LogErrorResponse")]
        void LogError(QuaviRa.DataAccess.OrganizationSetting settings, string Assembly, string ClassName, string method, string message);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/LogError", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/LogErrorResponse")]
        System.Threading.Tasks.Task LogErrorAsync(QuaviRa.DataAccess.OrganizationSetting settings, string Assembly, string ClassName, string method, string message);

        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetHistories", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetHistoriesResponse")]
        QuaviRa.DataAccess.History[] GetHistories(QuaviRa.DataAccess.OrganizationSetting settings, string tableName, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetHistories", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetHistoriesResponse")]
        System.Threading.Tasks.Task<QuaviRa.DataAccess.History[]> GetHistoriesAsync(QuaviRa.DataAccess.OrganizationSetting settings, string tableName, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate);

        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetLogging", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetLoggingResponse")]
        QuaviRa.DataAccess.LogEvent[] GetLogging(QuaviRa.DataAccess.OrganizationSetting settings, string source, System.Nullable<int> eventLevelMinimum, string EventSubject, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetLogging", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetLoggingResponse")]
        System.Threading.Tasks.Task<QuaviRa.DataAccess.LogEvent[]> GetLoggingAsync(QuaviRa.DataAccess.OrganizationSetting settings, string source, System.Nullable<int> eventLevelMinimum, string EventSubject, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate);

        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetCurrentOrganization", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetCurrentOrganizationResponse")]
        QuaviRa.DataAccess.Organization GetCurrentOrganization(QuaviRa.DataAccess.OrganizationSetting settings);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetCurrentOrganization", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetCurrentOrganizationResponse")]
        System.Threading.Tasks.Task<QuaviRa.DataAccess.Organization> GetCurrentOrganizationAsync(QuaviRa.DataAccess.OrganizationSetting settings);

        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetMedia", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetMediaResponse")]
        QuaviRa.DataAccess.Media[] GetMedia(QuaviRa.DataAccess.OrganizationSetting settings, string mediaType, string mediaKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetMedia", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetMediaResponse")]
        System.Threading.Tasks.Task<QuaviRa.DataAccess.Media[]> GetMediaAsync(QuaviRa.DataAccess.OrganizationSetting settings, string mediaType, string mediaKey);

        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetMediaForOrganization", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetMediaForOrganizationResponse")]
        QuaviRa.DataAccess.Media[] GetMediaForOrganization(QuaviRa.DataAccess.OrganizationSetting settings, string mediaType, string mediaKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetMediaForOrganization", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetMediaForOrganizationResponse")]
        System.Threading.Tasks.Task<QuaviRa.DataAccess.Media[]> GetMediaForOrganizationAsync(QuaviRa.DataAccess.OrganizationSetting settings, string mediaType, string mediaKey);

        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/AddMedia", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/AddMediaResponse")]
        QuaviRa.DataAccess.Media AddMedia(QuaviRa.DataAccess.OrganizationSetting settings, QuaviRa.DataAccess.Media media);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/AddMedia", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/AddMediaResponse")]
        System.Threading.Tasks.Task<QuaviRa.DataAccess.Media> AddMediaAsync(QuaviRa.DataAccess.OrganizationSetting settings, QuaviRa.DataAccess.Media media);

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/UpdateMedia")]
        void UpdateMedia(QuaviRa.DataAccess.OrganizationSetting settings, QuaviRa.DataAccess.Media media);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/UpdateMedia")]
        System.Threading.Tasks.Task UpdateMediaAsync(QuaviRa.DataAccess.OrganizationSetting settings, QuaviRa.DataAccess.Media media);

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/DeleteMedia")]
        void DeleteMedia(QuaviRa.DataAccess.OrganizationSetting settings, System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/DeleteMedia")]
        System.Threading.Tasks.Task DeleteMediaAsync(QuaviRa.DataAccess.OrganizationSetting settings, System.Guid id);

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/UpdateOrganization")]
        void UpdateOrganization(QuaviRa.DataAccess.OrganizationSetting settings, QuaviRa.DataAccess.Organization organization);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/UpdateOrganization")]
        System.Threading.Tasks.Task UpdateOrganizationAsync(QuaviRa.DataAccess.OrganizationSetting settings, QuaviRa.DataAccess.Organization organization);

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/ClearFinishedEventEntries")]
        void ClearFinishedEventEntries(QuaviRa.DataAccess.OrganizationSetting settings);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/ClearFinishedEventEntries")]
        System.Threading.Tasks.Task ClearFinishedEventEntriesAsync(QuaviRa.DataAccess.OrganizationSetting settings);

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/ClearHistory")]
        void ClearHistory(QuaviRa.DataAccess.OrganizationSetting settings);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/ClearHistory")]
        System.Threading.Tasks.Task ClearHistoryAsync(QuaviRa.DataAccess.OrganizationSetting settings);

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/ClearLogging")]
        void ClearLogging(QuaviRa.DataAccess.OrganizationSetting settings);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/ClearLogging")]
        System.Threading.Tasks.Task ClearLoggingAsync(QuaviRa.DataAccess.OrganizationSetting settings);

        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/ExecuteCommand", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/ExecuteCommandResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.WhereParameter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Data.Linq.Binary))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.EventEntry[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.Interface_Translation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.LogEvent[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.Interface_Translation[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.WhereParameter[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.EventEntry))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.History[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.History))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.OrganizationSetting))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.LogEvent))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.Organization))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.Media[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.Media))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.DbParameterModel[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.DbParameterModel))]
        object ExecuteCommand(QuaviRa.DataAccess.OrganizationSetting settings, string sql);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/ExecuteCommand", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/ExecuteCommandResponse")]
        System.Threading.Tasks.Task<object> ExecuteCommandAsync(QuaviRa.DataAccess.OrganizationSetting settings, string sql);

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/Insert")]
        void Insert(QuaviRa.DataAccess.OrganizationSetting settings, string tableName, QuaviRa.DataAccess.DbParameterModel[] parameters, System.Guid key, string userLogin);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/Insert")]
        System.Threading.Tasks.Task InsertAsync(QuaviRa.DataAccess.OrganizationSetting settings, string tableName, QuaviRa.DataAccess.DbParameterModel[] parameters, System.Guid key, string userLogin);

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/Update")]
        void Update(QuaviRa.DataAccess.OrganizationSetting settings, string tableName, QuaviRa.DataAccess.DbParameterModel[] parameters, System.Guid key, string userLogin);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/Update")]
        System.Threading.Tasks.Task UpdateAsync(QuaviRa.DataAccess.OrganizationSetting settings, string tableName, QuaviRa.DataAccess.DbParameterModel[] parameters, System.Guid key, string userLogin);

        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetDataTable", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetDataTableResponse")]
        System.Data.DataTable GetDataTable(QuaviRa.DataAccess.OrganizationSetting settings, string tableName, string where, QuaviRa.DataAccess.WhereParameter[] whereArguments, string sort, int pageSize, int pageIndex);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetDataTable", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetDataTableResponse")]
        System.Threading.Tasks.Task<System.Data.DataTable> GetDataTableAsync(QuaviRa.DataAccess.OrganizationSetting settings, string tableName, string where, QuaviRa.DataAccess.WhereParameter[] whereArguments, string sort, int pageSize, int pageIndex);

        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetInterfaceTranslation", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetInterfaceTranslationResponse")]
        QuaviRa.DataAccess.Interface_Translation[] GetInterfaceTranslation(QuaviRa.DataAccess.OrganizationSetting settings, string applicationName, string language);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetInterfaceTranslation", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/GetInterfaceTranslationResponse")]
        System.Threading.Tasks.Task<QuaviRa.DataAccess.Interface_Translation[]> GetInterfaceTranslationAsync(QuaviRa.DataAccess.OrganizationSetting settings, string applicationName, string language);

        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/ExecuteCommandWithParameters", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/ExecuteCommandWithParametersResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.DbParameterModel))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.History))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.LogEvent[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.Interface_Translation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.OrganizationSetting))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.WhereParameter[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.WhereParameter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.EventEntry[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.EventEntry))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.History[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Data.Linq.Binary))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.LogEvent))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.Organization))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.Media[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.Media))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.DbParameterModel[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuaviRa.DataAccess.Interface_Translation[]))]
        object ExecuteCommandWithParameters(QuaviRa.DataAccess.OrganizationSetting settings, string sql, QuaviRa.DataAccess.DbParameterModel[] parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/ExecuteCommandWithParameters", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/ExecuteCommandWithParametersResponse")]
        System.Threading.Tasks.Task<object> ExecuteCommandWithParametersAsync(QuaviRa.DataAccess.OrganizationSetting settings, string sql, QuaviRa.DataAccess.DbParameterModel[] parameters);

        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/ExecuteCommandDataTable", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/ExecuteCommandDataTableResponse")]
        System.Data.DataTable ExecuteCommandDataTable(QuaviRa.DataAccess.OrganizationSetting settings, string tableName, string sql, QuaviRa.DataAccess.WhereParameter[] whereArguments, string userLogin);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://QuaviRa.DataAccess.Wcf/IDataAccessService/ExecuteCommandDataTable", ReplyAction="http://QuaviRa.DataAccess.Wcf/IDataAccessService/ExecuteCommandDataTableResponse")]
        System.Threading.Tasks.Task<System.Data.DataTable> ExecuteCommandDataTableAsync(QuaviRa.DataAccess.OrganizationSetting settings, string tableName, string sql, QuaviRa.DataAccess.WhereParameter[] whereArguments, string userLogin);
    }
}
