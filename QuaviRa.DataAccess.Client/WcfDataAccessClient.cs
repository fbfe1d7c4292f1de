/*
 * Implements IDataAccessClient by relaying each call to a WCF DataAccessServiceClient proxy. Every
 * operation calls connect(), which opens a new proxy, asks the service for the current
 * organization and writes its id into this instance's private settings copy. That same settings
 * object is then passed as the first argument of the real request, and the using block disposes
 * the proxy afterwards. Objects being written are serialized by DataSerializer under their runtime
 * type names, and typed reads are deserialized back into T. Collection results from the proxy are
 * turned into List<T> before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuaviRa.DataAccess;
using QuaviRa.DataAccess.Wcf;
using QuaviRa.DataAccess.Client.DataAccessService;
using System.Data;

namespace QuaviRa.DataAccess.Client
{
    public class WcfDataAccessClient : IDataAccessClient
    {
        private string _dbCnxName;

        /// <summary>
        /// Private copy owned by this instance and shared by every call. connect() overwrites its
        /// OrganizationId each time, so each request carries the id resolved just before it.
        /// </summary>
        private OrganizationSetting _settings;

        /// <summary>
        /// The settings are copied into a plain OrganizationSetting, the type the data service takes: a
        /// derived settings object (security, accounting) is not a type its contract knows. A null
        /// value fails here.
        /// </summary>
        public WcfDataAccessClient(OrganizationSetting settings)
        {
            _settings = DataSerializer.CopyObject<OrganizationSetting>(settings);
        }

        /// <summary>
        /// Copies the settings the same way as the one-argument constructor, then records the
        /// connection name.
        /// </summary>
        public WcfDataAccessClient(OrganizationSetting settings, string dbCnxName)
        {
            _settings = DataSerializer.CopyObject<OrganizationSetting>(settings);
            _dbCnxName = dbCnxName;
        }

        /// <summary>
        /// Creates a service client and stamps the resolved organization id onto the
        /// settings. Every operation depends on this because the settings object is then sent along
        /// with the actual request. It costs one extra round trip per call.
        /// </summary>
        private DataAccessServiceClient connect()
        {
            // The proxy's parameterless constructor takes its endpoint from the application's WCF
            // client configuration. A new proxy is created for every operation.
            var dalc = new DataAccessServiceClient();
            // The lookup sends the settings as they stand. On the first call that is the
            // OrganizationId held by the copied settings, and on later calls it is the id written
            // by the previous connect().
            var org = dalc.GetCurrentOrganization(_settings);
            // Mutates this client's copy of the settings; the caller's object keeps its own
            // OrganizationId.
            _settings.OrganizationId = org.Id;
            return dalc;
        }

        public void CreateEventEntry(string tableName, string eventType, Guid newKey)
        {
            using (var dalc = connect())
            {
                dalc.CreateEventEntry(_settings, tableName, eventType, newKey);
            }
        }

        public int CreateItem(string tableName, object data, Guid newKey, string userLogin)
        {
            using (var dalc = connect())
            {
                // data must not be null because GetType() is called on it twice. For an object of
                // class Order in namespace Shop, the service receives "Shop.Order" as the type and
                // a payload serialized under the short name "Order".
                return dalc.CreateItem(_settings, tableName, data.GetType().FullName, DataSerializer.SerializeItem(data,data.GetType().Name), newKey, userLogin);
            }
        }

        public int DeleteItem(string tableName, Guid pkValue, string userLogin)
        {
            using (var dalc = connect())
            {
                return dalc.DeleteItem(_settings, tableName, pkValue, userLogin);
            }
        }

        public List<T> GetDataList<T>(string tableName, string where = null, WhereParameter[] whereArguments = null, string sort = null, int pageSize = 0, int pageIndex = 0) where T : new()
        {
            using (var dalc = connect())
            {
                // The service gets typeof(T).FullName to pick the type, and DataSerializer turns
                // the returned payload into a List<T>.
                return DataSerializer.DeserializeData<T>(dalc.GetDataList(_settings, tableName, typeof(T).FullName, where, whereArguments, sort, pageSize, pageIndex));
            }
        }

        public List<EventEntry> GetEventEntries(string tableName = null, string eventType = null, DateTime? startDate = null, DateTime? endDate = null, bool isExecuted = false, bool isStarted = false, string processInstance = null)
        {
            using (var dalc = connect())
            {
                // ToList() copies the proxy's collection result into the List the interface
                // promises.
                return dalc.GetEventEntries(_settings, tableName, eventType, startDate, endDate, isExecuted, isStarted, processInstance).ToList();
            }
        }

        public EventEntry GetEventEntry(string tableName, string eventType, Guid objectPrimarykey)
        {
            using (var dalc = connect())
            {
                return dalc.GetEventEntry(_settings, tableName, eventType, objectPrimarykey);
            }
        }

        public List<History> GetHistoryForObject(string objType, Guid objPK)
        {
            using (var dalc = connect())
            {
                return dalc.GetHistoryForObject(_settings, objType, objPK).ToList();
            }
        }

        public History GetVersionForObject(string objType, Guid objPk)
        {
            using (var dalc = connect())
            {
                return dalc.GetVersionForObject(_settings, objType, objPk);
            }
        }

        public void UpdateEventEntry(EventEntry eventEntry)
        {
            using (var dalc = connect())
            {
                // The whole EventEntry object is sent back as given.
                dalc.UpdateEventEntry(_settings, eventEntry);
            }
        }

        public int UpdateItem(string tableName, object data, Guid pkValue, string userLogin)
        {
            using (var dalc = connect())
            {
                // Serializes exactly like CreateItem, under the full and the short runtime type
                // names; pkValue picks the row to change.
                return dalc.UpdateItem(_settings, tableName, data.GetType().FullName, DataSerializer.SerializeItem(data, data.GetType().Name), pkValue, userLogin);
            }
        }

        /// <summary>
        /// Each log call costs two round trips, the organization lookup in connect() followed by
        /// the log write.
        /// </summary>
        public void LogInfo(string Assembly, string ClassName, string method, string message)
        {
            using (var dalc = connect())
            {
                dalc.LogInfo(_settings, Assembly, ClassName, method, message);
            }
        }

        public void LogWarning(string Assembly, string ClassName, string method, string message)
        {
            using (var dalc = connect())
            {
                dalc.LogWarning(_settings, Assembly, ClassName, method, message);
            }
        }

        public void LogError(string Assembly, string ClassName, string method, string message)
        {
            using (var dalc = connect())
            {
                dalc.LogError(_settings, Assembly, ClassName, method, message);
            }
        }

        public List<History> GetHistories(string tableName = null, DateTime? startDate = null, DateTime? endDate = null)
        {
            using (var dalc = connect())
            {
                // Null arguments are passed through unchanged to the service.
                return dalc.GetHistories(_settings, tableName, startDate, endDate).ToList();
            }

        }

        public List<LogEvent> GetLogging(string source = null, int? eventLevelMinimum = null, string EventSubject = null, DateTime? startDate = null, DateTime? endDate = null)
        {
            using (var dalc = connect())
            {
                return dalc.GetLogging(_settings, source, eventLevelMinimum, EventSubject, startDate, endDate).ToList();
            }
        }

        public List<Media> GetMedia(string mediaType = null, string mediaKey = null)
        {
            using (var dalc = connect())
            {
                return dalc.GetMedia(_settings, mediaType, mediaKey).ToList();
            }
        }

        public Media AddMedia(Media media)
        {
            using (var dalc = connect())
            {
                return dalc.AddMedia(_settings, media);
            }
        }

        public void UpdateMedia(Media media)
        {
            using (var dalc = connect())
            {
                dalc.UpdateMedia(_settings, media);
            }
        }

        public void DeleteMedia(Guid id)
        {
            using (var dalc = connect())
            {
                dalc.DeleteMedia(_settings, id);
            }
        }

        /// <summary>
        /// Each read makes two service calls, one inside connect() and one here, and returns a
        /// newly received Organization object every time.
        /// </summary>
        public Organization CurrentOrganization
        {
            get 
            {
                using (var dalc = connect())
                {
                    return dalc.GetCurrentOrganization(_settings);
                }
            }
        }


        public void UpdateOrganization(Organization organization)
        {
            using (var dalc = connect())
            {
                // The organization sent here is separate from _settings; it does not change the
                // OrganizationId that connect() stamps.
                dalc.UpdateOrganization(_settings, organization);
            }
        }

        public List<Media> GetMediaForOrganization(string mediaType = null, string mediaKey = null)
        {
            using (var dalc = connect())
            {
                return dalc.GetMediaForOrganization(_settings, mediaType, mediaKey).ToList();
            }
        }

        public void ClearFinishedEventEntries()
        {
            using (var dalc = connect())
            {
                dalc.ClearFinishedEventEntries(_settings);
            }
        }

        public void ClearLogging()
        {
            using (var dalc = connect())
            {
                dalc.ClearLogging(_settings);
            }
        }

        /// <summary>
        /// The interface name PurgeHistory maps to the service operation ClearHistory.
        /// </summary>
        public void PurgeHistory()
        {
            using (var dalc = connect())
            {
                dalc.ClearHistory(_settings);
            }
        }

        public object ExecuteCommand(string sql)
        {
            using (var dalc = connect())
            {
                // The SQL text is sent as is, and the service's result object is returned
                // untouched.
                return dalc.ExecuteCommand(_settings, sql);
            }
        }

        public object ExecuteCommand(string sql, DbParameterModel[] parameters)
        {
            using (var dalc = connect())
            {
                // The parameterized form uses a separately named service operation.
                return dalc.ExecuteCommandWithParameters(_settings, sql, parameters);
            }
        }

        public void Insert(string tableName, List<DbParameterModel> parameters, Guid key, string userLogin)
        {
            using (var dalc = connect())
            {
                // parameters is converted with ToArray() after connect() has run. A null list
                // therefore throws only after the proxy is opened, and the using block still
                // disposes it.
                dalc.Insert(_settings, tableName, parameters.ToArray(), key, userLogin);
            }
        }

        public void Update(string tableName, List<DbParameterModel> parameters, Guid key, string userLogin)
        {
            using (var dalc = connect())
            {
                dalc.Update(_settings, tableName, parameters.ToArray(), key, userLogin);
            }
        }

        public DataTable GetDataTable(string tableName, string where = null, WhereParameter[] whereArguments = null, string sort = null, int pageSize = 0, int pageIndex = 0)
        {
            using (var dalc = connect())
            {
                // The DataTable comes straight from the proxy with no deserialization step.
                return dalc.GetDataTable(_settings, tableName, where, whereArguments, sort, pageSize, pageIndex);
            }
        }

        public List<Interface_Translation> GetInterfaceTranslation(string applicationName, string language)
        {
            using (var dalc = connect())
            {
                return dalc.GetInterfaceTranslation(_settings, applicationName, language).ToList();
            }
        }

        public DataTable ExecuteCommandDataTable(string tableName, string sql, WhereParameter[] whereArguments, string userLogin)
        {
            using (var dalc = connect())
            {
                // tableName and userLogin go along with the SQL and its bound arguments.
                return dalc.ExecuteCommandDataTable(_settings, tableName, sql, whereArguments, userLogin);
            }
        }

        public System.Data.Common.DbTransaction BeginTransaction()
        {
            // The service proxy offers no transaction, so this always throws
            // NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
