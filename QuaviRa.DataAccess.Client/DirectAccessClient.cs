/*
 * Wraps the DirectAccess database layer behind the IDataAccess and IDataAccessClient interfaces.
 * Every data, event, history, log, media, organization and admin member hands its arguments to a
 * DirectAccess obtained from connect(). connect() builds that object from the stored settings and
 * the optional connection name, or returns the one bound to a running transaction.
 * BeginTransaction wraps the provider transaction in ClientTransaction, which ties the end of the
 * transaction to disposal of that DirectAccess. Connect(name) lets DataAccessFactory.GetConnection
 * set the connection name after construction, so it only affects calls made after it.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Data.Common;
using QuaviRa.DataAccess;
using System.Data;

namespace QuaviRa.DataAccess.Client
{
    /// <summary>
    /// Each member opens a fresh DirectAccess through connect() and disposes it before returning,
    /// so no state is kept between calls except the settings and connection name, and the pending
    /// transaction of BeginTransaction, in which the calls run until its commit or rollback.
    /// </summary>
    public class DirectAccessClient : IDataAccess, IDataAccessClient
    {
        /// <summary>
        /// Optional connection name; when null or empty, connect() uses the DirectAccess
        /// constructor that takes only the settings.
        /// </summary>
        private string _dbCnxName;
        /// <summary>
        /// Passed unchanged to every DirectAccess this client creates.
        /// </summary>
        private OrganizationSetting _settings;
        /// <summary>
        /// DirectAccess that began the current transaction; connect() returns it instead of a new
        /// one while _transaction is pending.
        /// </summary>
        private DirectAccess _transactionAccess;
        /// <summary>
        /// Holds the ClientTransaction wrapper, not the provider transaction, so connect() reads
        /// its Connection through the wrapper's DbConnection override.
        /// </summary>
        private DbTransaction _transaction;

        public DirectAccessClient(OrganizationSetting settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// Fixes the connection name at construction; Connect(name) can still replace it later.
        /// </summary>
        public DirectAccessClient(OrganizationSetting settings, string dbCnxName)
        {
            _settings = settings;
            _dbCnxName = dbCnxName;
        }

        /// <summary>
        /// The transaction check reads the inner transaction's Connection; a transaction whose
        /// Connection is null counts as ended, and the call gets a fresh DirectAccess.
        /// </summary>
        private DirectAccess connect()
        {
            // While the transaction of BeginTransaction is pending, every call runs in it.
            if (_transaction != null && _transaction.Connection != null)
                return _transactionAccess;
            DirectAccess client = null;
            // An empty string is treated the same as null, so DirectAccess(_settings) is chosen in
            // both cases.
            if (!string.IsNullOrEmpty(_dbCnxName))
                client = new DirectAccess(_settings, _dbCnxName);
            else
                client = new DirectAccess(_settings);

            return client;
        }

        #region IDataAccess Members

        public void CreateEventEntry(string tableName, string eventType, Guid newKey)
        {
            using(DirectAccess client = connect())
            {
                client.CreateEventEntry(tableName, eventType, newKey);
            }
        }

        public int CreateItem(string tableName, object data, Guid newKey, string userLogin)
        {
            using(DirectAccess client = connect())
            {
                return client.CreateItem(tableName, data, newKey, userLogin);
            }
        }

        public int DeleteItem(string tableName, Guid pkValue, string userLogin)
        {
            using(DirectAccess client = connect())
            {
                return client.DeleteItem(tableName, pkValue, userLogin);
            }
        }

        /// <summary>
        /// Paging, filtering and sorting are passed through untouched; the defaults of 0 for
        /// pageSize and pageIndex reach DirectAccess as given.
        /// </summary>
        public List<T> GetDataList<T>(string tableName, string where = null, WhereParameter[] whereArguments = null, string sort = null, int pageSize = default(int), int pageIndex = default(int)) where T : new()
        {
            using(DirectAccess client = connect())
            {
                return client.GetDataList<T>(tableName, where, whereArguments, sort, pageSize, pageIndex);
            }
        }

        public List<EventEntry> GetEventEntries(string tableName = null, string eventType = null, DateTime? startDate = default(DateTime?), DateTime? endDate = default(DateTime?), bool isExecuted = false, bool isStarted = false, string processInstance = null)
        {
            using(DirectAccess client = connect())
            {
                return client.GetEventEntries(tableName, eventType, startDate, endDate, isExecuted, isStarted, processInstance);
            }
        }

        public EventEntry GetEventEntry(string tableName, string eventType, Guid objectPrimarykey)
        {
            using(DirectAccess client = connect())
            {
                return client.GetEventEntry(tableName, eventType, objectPrimarykey);
            }
        }

        public List<History> GetHistoryForObject(string objType, Guid objPK)
        {
            using(DirectAccess client = connect())
            {
                return client.GetHistoryForObject(objType, objPK);
            }
        }

        public List<History> GetHistories(string tableName = null, DateTime? startDate = default(DateTime?), DateTime? endDate = default(DateTime?))
        {
            using(DirectAccess client = connect())
            {
                return client.GetHistories(tableName, startDate, endDate);
            }
        }

        public History GetVersionForObject(string objType, Guid objPk)
        {
            using(DirectAccess client = connect())
            {
                return client.GetVersionForObject(objType, objPk);
            }
        }

        public void UpdateEventEntry(EventEntry eventEntry)
        {
            using(DirectAccess client = connect())
            {
                client.UpdateEventEntry(eventEntry);
            }
        }

        public int UpdateItem(string tableName, object data, Guid pkValue, string userLogin)
        {
            using(DirectAccess client = connect())
            {
                return client.UpdateItem(tableName, data, pkValue, userLogin);
            }
        }

        #endregion

        #region Log Members

        /// <summary>
        /// The source is built by joining the assembly and class names with a dot, so "Core" and
        /// "Loader" become "Core.Loader".
        /// </summary>
        public void LogInfo(string Assembly, string ClassName, string method, string message)
        {
            using(DirectAccess client = connect())
            {
                client.LogInfo(Assembly + "." + ClassName, method, message);
            }
        }

        /// <summary>
        /// Same source format as LogInfo: Assembly + "." + ClassName, with method and message
        /// passed unchanged.
        /// </summary>
        public void LogWarning(string Assembly, string ClassName, string method, string message)
        {
            using(DirectAccess client = connect())
            {
                client.LogWarning(Assembly + "." + ClassName, method, message);
            }
        }

        /// <summary>
        /// Same source format as LogInfo; no exception object is taken, only the message text.
        /// </summary>
        public void LogError(string Assembly, string ClassName, string method, string message)
        {
            using(DirectAccess client = connect())
            {
                client.LogError(Assembly + "." + ClassName, method, message);
            }
        }

        public List<LogEvent> GetLogging(string source = null, int? eventLevelMinimum = default(int?), string EventSubject = null, DateTime? startDate = default(DateTime?), DateTime? endDate = default(DateTime?))
        {
            using(DirectAccess client = connect())
            {
                return client.GetLogging(source, eventLevelMinimum, EventSubject, startDate, endDate);
            }
        }

        #endregion

        #region Organization Members

        /// <summary>
        /// Read anew on each access, each time through a DirectAccess obtained from connect().
        /// </summary>
        public Organization Organization
        {
            get
            {
                using(DirectAccess client = connect())
                {
                    return client.Organization;
                }
            }
        }

        public List<Media> GetMedia(string mediaType = null, string mediaKey = null)
        {
            using(DirectAccess client = connect())
            {
                return client.GetMedia(mediaType, mediaKey);
            }
        }

        public Media AddMedia(Media media)
        {
            using(DirectAccess client = connect())
            {
                return client.AddMedia(media);
            }
        }

        public void UpdateMedia(Media media)
        {
            using(DirectAccess client = connect())
            {
                client.UpdateMedia(media);
            }
        }

        public void DeleteMedia(Guid id)
        {
            using(DirectAccess client = connect())
            {
                client.DeleteMedia(id);
            }
        }

        /// <summary>
        /// Returns the same client.Organization value as the Organization property.
        /// </summary>
        public Organization CurrentOrganization
        {
            get
            {
                using(DirectAccess client = connect())
                {
                    return client.Organization;
                }
            }
        }

        public void UpdateOrganization(Organization organization)
        {
            using(DirectAccess client = connect())
            {
                client.UpdateOrganization(organization);
            }
        }

        /// <summary>
        /// The organization id is read from the same DirectAccess before the media query runs, so
        /// both use one connection.
        /// </summary>
        public List<Media> GetMediaForOrganization(string mediaType = null, string mediaKey = null)
        {
            using(DirectAccess client = connect())
            {
                return client.GetMediaForOrganization(client.Organization.Id, mediaType, mediaKey);
            }
        }

        #endregion

        #region Admin Members

        public void ClearFinishedEventEntries()
        {
            using(DirectAccess client = connect())
            {
                client.ClearFinishedEventEntries();
            }
        }

        public void ClearLogging()
        {
            using(DirectAccess client = connect())
            {
                client.ClearLogging();
            }
        }

        /// <summary>
        /// Forwards to DirectAccess.ClearHistory.
        /// </summary>
        public void PurgeHistory()
        {
            using(DirectAccess client = connect())
            {
                client.ClearHistory();
            }
        }

        #endregion

        /// <summary>
        /// The SQL text goes straight to DirectAccess without parameters; the overload that takes
        /// DbParameterModel[] accepts values separately.
        /// </summary>
        public object ExecuteCommand(string sql)
        {
            using(DirectAccess client = connect())
            {
                return client.ExecuteCommand(sql);
            }
        }


        /// <summary>
        /// Writes through DbParameterModel values rather than an object; the key and userLogin are
        /// passed on as given.
        /// </summary>
        public void Insert(string tableName, List<DbParameterModel> parameters, Guid key, string userLogin)
        {
            using (DirectAccess client = connect())
            {
                client.Insert(tableName, parameters, key, userLogin);
            }
        }

        public void Update(string tableName, List<DbParameterModel> parameters, Guid key, string userLogin)
        {
            using (DirectAccess client = connect())
            {
                client.Update(tableName, parameters, key, userLogin);
            }
        }

        public DataTable GetDataTable(string tableName, string where = null, WhereParameter[] whereArguments = null, string sort = null, int pageSize = 0, int pageIndex = 0)
        {
            using (DirectAccess client = connect())
            {
                return client.GetDataTable(tableName, where, whereArguments, sort, pageSize, pageIndex);
            }
        }

        public List<Interface_Translation> GetInterfaceTranslation(string applicationName, string language)
        {
            using (DirectAccess client = connect())
            {
                return client.GetInterfaceTranslation(applicationName, language);
            }
        }
        /// <summary>
        /// Parameterized form of ExecuteCommand; the returned object is whatever
        /// DirectAccess.ExecuteCommand yields.
        /// </summary>
        public object ExecuteCommand(string sql, DbParameterModel[] parameters)
        {
            using (DirectAccess client = connect())
            {
                return client.ExecuteCommand(sql, parameters);
            }
        }

        /// <summary>
        /// Returns a DataTable built by DirectAccess from the SQL and the where arguments, for the
        /// given table name and user login.
        /// </summary>
        public System.Data.DataTable ExecuteCommandDataTable(string tableName, string sql, WhereParameter[] whereArguments, string userLogin)
        {
            using (DirectAccess client = connect())
            {
                return client.ExecuteCommandDataTable(tableName, sql, whereArguments, userLogin);
            }
        }


        /// <summary>
        /// The caller owns the transaction until commit or rollback; the calls made on this client
        /// in between run in it. Its commit, rollback or dispose disposes the DirectAccess created here.
        /// </summary>
        public DbTransaction BeginTransaction()
        {
            // connect() runs before _transaction is reassigned, so it still sees the earlier
            // transaction state when it picks the DirectAccess.
            _transactionAccess = connect();
            // The provider transaction comes from the DirectAccess just obtained, and storing the
            // wrapper in _transaction makes later connect() calls return that same DirectAccess.
            return _transaction = new ClientTransaction(_transactionAccess.BeginTransaction(), _transactionAccess);
        }

        /// <summary>
        /// The transaction of BeginTransaction: once it ends, the DirectAccess that holds its connection is disposed.
        /// </summary>
        private class ClientTransaction : DbTransaction
        {
            private readonly DbTransaction _inner;
            private readonly DirectAccess _access;

            public ClientTransaction(DbTransaction inner, DirectAccess access)
            {
                _inner = inner;
                _access = access;
            }

            /// <summary>
            /// Forwards to the inner transaction, so the wrapper reports the connection as present
            /// or null exactly as the provider transaction does.
            /// </summary>
            protected override DbConnection DbConnection => _inner.Connection;

            public override IsolationLevel IsolationLevel => _inner.IsolationLevel;

            /// <summary>
            /// If the inner Commit throws, the DirectAccess is not disposed here; that then happens
            /// only through Dispose.
            /// </summary>
            public override void Commit()
            {
                _inner.Commit();
                _access.Dispose();
            }

            /// <summary>
            /// Same order as Commit: the provider rollback first, then disposal of the DirectAccess
            /// that held its connection.
            /// </summary>
            public override void Rollback()
            {
                _inner.Rollback();
                _access.Dispose();
            }

            /// <summary>
            /// On an explicit Dispose both the provider transaction and its DirectAccess are
            /// released before the base class runs its own disposal.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    _inner.Dispose();
                    _access.Dispose();
                }
                base.Dispose(disposing);
            }
        }


        /// <summary>
        /// Only stores the name; nothing is opened until a later member calls connect(), which then
        /// passes this name to DirectAccess.
        /// </summary>
        internal void Connect(string name)
        {
            _dbCnxName = name;
        }
    }
}
