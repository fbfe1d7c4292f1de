/*
 * Gives one organization read and write access to its business database through provider-neutral
 * ADO.NET, while its event, history, media, log, translation and organization records live in a
 * separate store reached through DbInfraDataContext. Construction finds the organization by name,
 * checks its license key and usage dates, resolves a named connection string and provider, and
 * opens one DbConnection that later commands reuse. Writes build INSERT, UPDATE or DELETE text
 * from an object's properties or from a name/value list, run it, then add an event entry and a new
 * history version for the row's key. Reads build SELECT text and map columns to properties by
 * name. BeginTransaction stores a transaction on the shared connection that later reads and writes
 * join until the caller commits or rolls it back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace QuaviRa.DataAccess
{
    /// <summary>
    /// An instance stays bound to the organization and connection validated by its constructor.
    /// Methods that use the infrastructure store open a fresh context for each call, so they do not
    /// share the business connection or its transaction.
    /// </summary>
    public class DirectAccess : IDisposable, IDataAccess
    {
        /// <summary>
        /// Source name for the log lines this class writes through LogManager itself; the public
        /// Log methods take the caller's source instead.
        /// </summary>
        private const string eventSource = "QuaviRa.DataAccess.DirectAccess";
        /// <summary>
        /// Supplies the organization name and license that openConnection checks, and is passed to
        /// every LogManager call.
        /// </summary>
        private OrganizationSetting _settings = null;
        /// <summary>
        /// Empty means openConnection uses the organization's own DatabaseCnx; the two-argument
        /// constructor stores another connection name to look up instead.
        /// </summary>
        private string _dbConnectionName = string.Empty;
        /// <summary>
        /// Set once by openConnection; while it is not null, checkDbConnection does nothing, so
        /// every command of this instance runs on this same connection.
        /// </summary>
        private DbConnection dbConnection = null;
        /// <summary>
        /// Infrastructure row holding the provider invariant name and the connection string for the
        /// chosen connection name.
        /// </summary>
        private DataBaseConnectionString _cnxStringSetting = null;
        /// <summary>
        /// Kept after connecting so GetDataTable and ExecuteCommandDataTable can create data
        /// adapters from the same provider as the connection.
        /// </summary>
        private DbProviderFactory _dbProviderFactory = null;
        /// <summary>
        /// Set only by BeginTransaction; commands attach to it while transactionPending holds.
        /// </summary>
        private DbTransaction _transaction;
        /// <summary>
        /// Loaded and validated in openConnection; its Id is the tenant filter for the event,
        /// history, log and media queries.
        /// </summary>
        private Organization organization = null;

        // The transaction of BeginTransaction is pending until its commit or rollback takes its connection.
        private bool transactionPending => _transaction != null && _transaction.Connection != null;

        /// <summary>
        /// Setting this changes which OrganizationId later event, history, log and media calls use,
        /// without reconnecting or checking the license again.
        /// </summary>
        public Organization Organization
        {
            get { return organization; }
            set { organization = value; }
        }

        /// <summary>
        /// Connects with the organization's default connection. A failed lookup, license check or
        /// Open throws out of the constructor, so a constructed instance always has an opened
        /// connection.
        /// </summary>
        public DirectAccess(OrganizationSetting settings)
        {
            _settings = settings;
            checkDbConnection();
        }
        /// <summary>
        /// The connection name is stored before checkDbConnection runs, so openConnection looks up
        /// this name rather than the organization's DatabaseCnx.
        /// </summary>
        public DirectAccess(OrganizationSetting settings,string dbConnectionName)
        {
            _settings = settings;
            _dbConnectionName = dbConnectionName;
            checkDbConnection();      
        }

       

        /// <summary>
        /// Called at the top of most public methods, but it connects only while dbConnection is
        /// null, which in practice means once, from the constructor.
        /// </summary>
        private void checkDbConnection()
        {
            if (dbConnection == null)
            {
                openConnection();              
                if (dbConnection.State == ConnectionState.Closed)
                    dbConnection.Open();
            }
        }

        /// <summary>
        /// Validates the organization and opens the business connection in order: find the
        /// organization by name, compare its license key, reject a start date still to come or an
        /// end date already past, then resolve the connection name. Each check throws a plain
        /// Exception with a French message. Provider lookup and Open are wrapped separately, so the
        /// message tells a misconfigured provider apart from an unreachable database, with the
        /// inner message appended.
        /// </summary>
        private void openConnection()
        {
            using (DbInfraDataContext db = new DbInfraDataContext())
            {
                organization = db.Organization.FirstOrDefault(x => x.Name == _settings.OrganizationName);

                if (organization == null)
                    throw new Exception("Impossible de trouver l'organisation " + _settings.OrganizationName);

                if (!organization.LicenseKey.Equals(_settings.OrganizationLicense))
                {
                    throw new Exception("Vous ne pouvez pas vous connecter à l'organisation " + _settings.OrganizationName + " la licence est invalide !");
                }
                // The start date is compared with DateTime.Now, time of day included, while the
                // end date below is compared with DateTime.Today. An EndUsageDate of today at
                // midnight is not less than Today, so the license still works for the whole of its
                // last day.
                if (organization.StartUsageDate > DateTime.Now)
                    throw new Exception("Vous ne pouvez pas vous connecter à l'organisation " + _settings.OrganizationName + " la date de début de la licence est supérieur à aujourd'hui !");
                if (organization.EndUsageDate != null && organization.EndUsageDate < DateTime.Today)
                    throw new Exception("Vous ne pouvez pas vous connecter à l'organisation " + _settings.OrganizationName + " la date de fin de la licence est supérieur à aujourd'hui !");
                string cnxStringName = string.Empty;
                // An explicit connection name from the constructor wins over the organization's
                // DatabaseCnx; either one is matched against ConnectionName in the infrastructure
                // store.
                if (string.IsNullOrEmpty(_dbConnectionName))
                    cnxStringName = organization.DatabaseCnx;
                else
                    cnxStringName = _dbConnectionName;
                _cnxStringSetting = db.DataBaseConnectionStrings.FirstOrDefault(x => x.ConnectionName == cnxStringName);
                if (_cnxStringSetting == null)
                    throw new Exception("la connection " + cnxStringName + " n'existe pas !");


                try
                {
                    // ConnectionProvider must be a provider invariant name registered with
                    // DbProviderFactories; otherwise GetFactory throws, and the catch below
                    // rethrows it with the configuration message.
                    _dbProviderFactory = DbProviderFactories.GetFactory(_cnxStringSetting.ConnectionProvider);
                    dbConnection = _dbProviderFactory.CreateConnection();

                }
                catch (Exception ex)
                {
                    throw new Exception("la connection " + organization.DatabaseCnx + " est mal configurée " + "\n" + ex.Message);
                }

                try
                {
                    // CreateConnection returns an unconfigured connection, so the connection
                    // string has to be set before Open.
                    dbConnection.ConnectionString = _cnxStringSetting.ConnectionString;
                    dbConnection.Open();
                }
                catch (Exception ex)
                {
                    throw new Exception("Impossible de se connecter à la connexion " + organization.DatabaseCnx + " " + "\n" + ex.Message);
                }
            }
        }

        

        /// <summary>
        /// Once dbConnection is set it is never reset to null, so after Dispose, checkDbConnection
        /// will not create a new connection for this instance.
        /// </summary>
        public void Dispose()
        {
            // The connection of a pending transaction stays open for it, until its commit or rollback.
            if (transactionPending)
                return;
            if (dbConnection != null)
            {
                if (dbConnection.State == ConnectionState.Open)
                    dbConnection.Close();
                dbConnection.Dispose();
            }
        }

        /// <summary>
        /// Inserts one row built from data's public value-type and string properties, then records
        /// an Insert event and a history version under key. The key is used only for those records;
        /// it reaches the row only if data also carries it as a property. Returns the provider's
        /// affected-row count.
        /// </summary>
        public int CreateItem(string tableName, object data, Guid key, string userLogin)
        {
            string method = "CreateItem" + tableName;
            checkDbConnection();
            LogManager.LogWriteInfo(_settings, eventSource, method, "Début");
            LogManager.LogWriteInfo(_settings, eventSource, method, "tableName:" + tableName);
            
            DbCommand command = buildInsertSql(tableName, data);
            int nbRows = ExecuteCommand(tableName, "Insert", command,key,userLogin);
             LogManager.LogWriteInfo(_settings, eventSource, method, "Fin");
            return nbRows;
        }

        /// <summary>
        /// Every write path goes through here. Null parameter values are replaced with DBNull
        /// because ADO.NET providers do not send a null Value as SQL NULL. The event entry and
        /// history record are written through their own infrastructure contexts, not through
        /// command.
        /// </summary>
        private int ExecuteCommand(string tableName, string eventType, DbCommand command, Guid key, string userLogin)
        {
            foreach (DbParameter item in command.Parameters)
            {
                if (item.Value == null)
                    item.Value = System.DBNull.Value;
            }
            // A write joins the pending transaction of BeginTransaction, as the reads do, or else runs in its own.
            using (DbTransaction transaction = transactionPending ? null : command.Connection.BeginTransaction())
            {
                command.Transaction = transaction ?? _transaction;
                // If ExecuteNonQuery or either record call throws, the using block disposes the
                // local transaction without a commit, which rolls it back; a pending caller
                // transaction is left for its owner.
                int nbRows = command.ExecuteNonQuery();
                CreateEventEntry(tableName, eventType, key);
                CreateHistoryObject(tableName, key, userLogin);
                transaction?.Commit();
                return nbRows;
            }
        }

        /// <summary>
        /// Numbers history per organization, table name and key. The first record gets version 1
        /// and later ones the current maximum plus one, so existing versions 1 and 2 give 3. Each
        /// write through ExecuteCommand adds one record, so an insert, two updates and a delete of
        /// one key produce versions 1 to 4.
        /// </summary>
        private void CreateHistoryObject(string tableName, Guid key, string userLogin)
        {
            using (DbInfraDataContext db = new DbInfraDataContext())
            {
                IQueryable<History> iqueryableHistory=db.History.Where(x => x.OrganizationId == this.organization.Id && x.ObjectType == tableName && x.ObjectPrimaryKey == key);
                int version = 1;
                if (iqueryableHistory != null && iqueryableHistory.Any())
                {
                    version = iqueryableHistory.Max(x => x.HistoryVersion);
                    version++;
                }
                
                // HistoryDate is local time, as EventDate is in CreateEventEntry.
                History item = new History()
                {
                    Id = Guid.NewGuid(),  
                    ObjectType = tableName,                  
                    OrganizationId = organization.Id,
                    HistoryDate = DateTime.Now,
                    HistoryVersion = version,
                    UserLogin = userLogin,
                    ObjectPrimaryKey = key
                };

                db.History.InsertOnSubmit(item);
                db.SubmitChanges();
            }
        }

        private DbCommand buildInsertSql(string tableName, object data)
        {
            DbCommand command = dbConnection.CreateCommand();
            string sql = "Insert Into " + tableName;
            string insertColumns = getInsertColumns(tableName, data);
            sql += "(" + insertColumns + ")";
            string valuesInsertColumns = getValuesInsertColumns(tableName, data, command);
            sql += " VALUES (" + valuesInsertColumns + ")";

            command.CommandText = sql;


            return command;
        }

        /// <summary>
        /// Adds one parameter per mapped property, named with an @ prefix, and returns those names
        /// for the VALUES list. The filter keeps value types, which include enums, nullable types
        /// and structs, plus string; the string test compares the short type name, which for
        /// System.String is String. tableName is not used here.
        /// </summary>
        private string getValuesInsertColumns(string tableName, object data, DbCommand command)
        {
            List<string> columns = new List<string>();
            foreach (var property in data.GetType().GetProperties())
            {
                if (property.PropertyType.IsValueType || property.PropertyType.Name.Equals("string", StringComparison.InvariantCultureIgnoreCase))
                {
                    DbParameter parameter = command.CreateParameter();
                    string nom = "@" + property.Name;
                    parameter.ParameterName = nom;
                    parameter.Value = property.GetValue(data);
                    command.Parameters.Add(parameter);
                    columns.Add(nom);
                }
            }
            return string.Join(",", columns.ToArray());
        }

        /// <summary>
        /// Returns the property names as they are, so each mapped property must be named like a
        /// column of the table.
        /// </summary>
        private string getInsertColumns(string tableName, object data)
        {
            List<string> columns = new List<string>();
            foreach (var property in data.GetType().GetProperties())
            {
                if (property.PropertyType.IsValueType || property.PropertyType.Name.Equals("string", StringComparison.InvariantCultureIgnoreCase))
                {
                    columns.Add(property.Name);
                }
            }
            return string.Join(",", columns.ToArray());
        }

        /// <summary>
        /// Selects every column of tableName and appends where and sort as SQL text. whereArguments
        /// are bound only when a where clause is given, and their names must match the placeholders
        /// written into where. T needs a public parameterless constructor because
        /// parseItem&lt;T&gt; creates each row with new T().
        /// </summary>
        public List<T> GetDataList<T>(string tableName, string where = null, WhereParameter[] whereArguments = null, string sort = null, int pageSize = 0, int pageIndex = 0) where T : new()
        {
            List<T> listResult = new List<T>();
            string method = "GetDataList" + tableName;
            checkDbConnection();
            LogManager.LogWriteInfo(_settings, eventSource, method, "Début");
            LogManager.LogWriteInfo(_settings, eventSource, method, string.Format("GetDataList tableName={0} where={1} sort={2} pageSize={3} pageIndex={4}", tableName, where, sort, pageSize, pageIndex));
          
            using(DbCommand command=dbConnection.CreateCommand())
            {
                // Attaching the pending transaction lets the read see that transaction's own
                // uncommitted writes, and some providers refuse a command on a connection with an
                // open transaction unless the command carries it.
                if(transactionPending)
                    command.Transaction=_transaction; 
                string sql = string.Format("Select * FROM {0}",tableName);
                if (!string.IsNullOrEmpty(where))
                {
                    sql += " WHERE " + where;
                } 
               

                if (!string.IsNullOrEmpty(sort))
                    sql += " ORDER BY " + sort;

                command.CommandText = sql;
                // Arguments given without a where clause are not bound, since the text would have
                // no placeholders for them.
                if (!string.IsNullOrEmpty(where)&& whereArguments!=null && whereArguments.Any())
                {
                    parseWhereArguments( command, whereArguments);
                }
               
               
                try
                {
                    LogManager.LogWriteInfo(_settings, eventSource, method, "Début ExecuteReader");
                    // The reader is closed by the finally block or the else branch below; a throw
                    // from ExecuteReader itself leaves no reader to close.
                    DbDataReader reader = command.ExecuteReader();
                    int index = 0;
                    // Paging happens here, not in SQL: rows are counted from 1 and only those in
                    // (firstRow, firstRow + pageSize] are mapped. pageSize 20 with pageIndex 2
                    // gives firstRow 40 and keeps rows 41 to 60. pageSize 0 makes firstRow 0 and
                    // keeps every row.
                    int firstRow = pageSize * pageIndex;
                    LogManager.LogWriteInfo(_settings, eventSource, method, "Fin ExecuteReader");
                    if (reader.HasRows)
                    {
                        LogManager.LogWriteInfo(_settings, eventSource, method, "Des lignes ont été trouvés vont être mappés.");
                        try
                        {
                            // The loop goes on past the last row of the page, so the whole result
                            // set is read even when only one small page is kept.
                            while (reader.Read())
                            {
                                index++;
                                if (index > firstRow && (pageSize == 0 || index <= firstRow + pageSize))
                                {
                                    T item = parseItem<T>(reader);
                                    listResult.Add(item);
                                }

                            }
                        }
                        finally
                        {
                            if (!reader.IsClosed)
                                reader.Close();
                        }
                        LogManager.LogWriteInfo(_settings, eventSource, method, "Fin du mapping il y a eu." + listResult.Count);
                    }
                    else
                    {
                        reader.Close();
                        LogManager.LogWriteInfo(_settings,eventSource, "GetDataList", "Aucune ligne n'a été trouvée et va être mappée.");
                    }
                }
                catch (DbException ex)
                {
                    LogManager.LogException(_settings, eventSource, method,ex);
                    throw;
                }
            }
            LogManager.LogWriteInfo(_settings, eventSource, method, "Fin");
            return listResult;
        }

        /// <summary>
        /// Same query, paging and logging as GetDataList&lt;T&gt;, for a type known only at run
        /// time. Each row is created with Activator.CreateInstance, so type needs a public
        /// parameterless constructor, and the items come back typed as object.
        /// </summary>
        public List<object> GetDataList(string tableName, Type type, string where = null, WhereParameter[] whereArguments = null, string sort = null, int pageSize = 0, int pageIndex = 0) 
        {
            List<object> listResult = new List<object>();
            string method = "GetDataList" + tableName;
            checkDbConnection();
            LogManager.LogWriteInfo(_settings, eventSource, method, "Début");
            LogManager.LogWriteInfo(_settings, eventSource, method, string.Format("GetDataList tableName={0} where={1} sort={2} pageSize={3} pageIndex={4}", tableName, where, sort, pageSize, pageIndex));

            using (DbCommand command = dbConnection.CreateCommand())
            {
                if (transactionPending)
                    command.Transaction = _transaction;
                string sql = string.Format("Select * FROM {0}", tableName);
                if (!string.IsNullOrEmpty(where))
                {
                    sql += " WHERE " + where;
                }


                if (!string.IsNullOrEmpty(sort))
                    sql += " ORDER BY " + sort;

                command.CommandText = sql;
                if (!string.IsNullOrEmpty(where) && whereArguments != null && whereArguments.Any())
                {
                    parseWhereArguments(command, whereArguments);
                }


                try
                {
                    LogManager.LogWriteInfo(_settings, eventSource, method, "Début ExecuteReader");
                    DbDataReader reader = command.ExecuteReader();
                    int index = 0;
                    int firstRow = pageSize * pageIndex;
                    LogManager.LogWriteInfo(_settings, eventSource, method, "Fin ExecuteReader");
                    if (reader.HasRows)
                    {
                        LogManager.LogWriteInfo(_settings, eventSource, method, "Des lignes ont été trouvés vont être mappés.");
                        try
                        {
                            while (reader.Read())
                            {
                                index++;
                                if (index > firstRow && (pageSize == 0 || index <= firstRow + pageSize))
                                {
                                    object item = parseItem(reader,type);
                                    listResult.Add(item);
                                }

                            }
                        }
                        finally
                        {
                            if (!reader.IsClosed)
                                reader.Close();
                        }
                        LogManager.LogWriteInfo(_settings, eventSource, method, "Fin du mapping il y a eu." + listResult.Count);
                    }
                    else
                    {
                        reader.Close();
                        LogManager.LogWriteInfo(_settings, eventSource, "GetDataList", "Aucune ligne n'a été trouvée et va être mappée.");
                    }
                }
                catch (DbException ex)
                {
                    LogManager.LogException(_settings, eventSource, method, ex);
                    throw;
                }
            }
            LogManager.LogWriteInfo(_settings, eventSource, method, "Fin");
            return listResult;
        }

        private void parseWhereArguments(DbCommand dbCommand, WhereParameter[] whereArguments)
        {
            foreach (var whereArgument in whereArguments)
            {
                var parameter = dbCommand.CreateParameter();
                parameter.ParameterName = whereArgument.Name;
                parameter.Value = whereArgument.Value;
                dbCommand.Parameters.Add(parameter);
            }
        }
        /// <summary>
        /// Maps by name: for each value-type or string property, GetOrdinal looks up the column of
        /// the same name. When the result has no such column GetOrdinal throws, the catch keeps
        /// ordinal at -1, and the property is skipped. NULL columns are skipped too, so the
        /// property keeps the default from new T(). A value SetValue cannot assign to the property
        /// type throws ArgumentException.
        /// </summary>
        private T parseItem<T>(DbDataReader reader) where T : new()
        {
            T item = new T();
            foreach (var property in typeof(T).GetProperties())
            {
                if (property.PropertyType.IsValueType || property.PropertyType.Name.Equals("string", StringComparison.InvariantCultureIgnoreCase))
                {
                    int ordinal = -1;
                    try
                    {
                        ordinal = reader.GetOrdinal(property.Name);
                    }
                    catch { } //erreur geree dans le testpour eviter le raise du error
                    if (ordinal < 0)
                        continue;
                    if (reader.IsDBNull(ordinal))
                        continue;
                    property.SetValue(item, reader.GetValue(ordinal));
                }
            }
            return item;
        }

        /// <summary>
        /// Same name-based mapping as parseItem&lt;T&gt;, over the properties of the runtime type,
        /// on an instance from Activator.CreateInstance.
        /// </summary>
        private object parseItem( DbDataReader reader, Type type)
        {
            Object item = Activator.CreateInstance(type);
            
            foreach (var property in type.GetProperties())
            {
                if (property.PropertyType.IsValueType || property.PropertyType.Name.Equals("string", StringComparison.InvariantCultureIgnoreCase))
                {
                    int ordinal = -1;
                    try
                    {
                        ordinal = reader.GetOrdinal(property.Name);
                    }
                    catch { } //erreur geree dans le testpour eviter le raise du error
                    if (ordinal < 0)
                        continue;

                    if (reader.IsDBNull(ordinal))
                        continue;
                    property.SetValue(item, reader.GetValue(ordinal));
                }
            }
            return item;
        }

        /// <summary>
        /// Returns the first entry of the current organization that matches table, event type and
        /// key, or null when none does. No order is applied, so with several matches which one is
        /// returned is not defined.
        /// </summary>
        public EventEntry GetEventEntry(string tableName, string eventType, Guid objectPrimarykey)
        {
            checkDbConnection();
            using (DbInfraDataContext db = new DbInfraDataContext())
            {
                return db.EventEntry.FirstOrDefault(x => x.OrganizationId == organization.Id && x.ObjectType == tableName && x.EventType == eventType && x.ObjectPrimarykey ==objectPrimarykey);

            }
        }

        /// <summary>
        /// Updates the row whose Id equals pkValue with every mapped property of data except Id,
        /// then records an Update event and a history version. The count is 0 when no row has that
        /// Id, and the event and history records are written in that case as well.
        /// </summary>
        public int UpdateItem(string tableName, object data, Guid pkValue, string userLogin)
        {
            string method = "UpdateItem" + tableName;
            checkDbConnection();
            LogManager.LogWriteInfo(_settings, eventSource, method, "Début");
            LogManager.LogWriteInfo(_settings, eventSource, method, "tableName:" + tableName);


            DbCommand command = buildUpdateSql(tableName, data, pkValue);
            int nbRows = ExecuteCommand(tableName, "Update", command, pkValue, userLogin);
            LogManager.LogWriteInfo(_settings, eventSource, method, "Fin");
            return nbRows;
        }

        private DbCommand buildUpdateSql(string tableName, object data, Guid pkValue)
        {
            DbCommand command = dbConnection.CreateCommand();
            string sql = "Update " + tableName;
            string updateColumns = getSqlUpdate(tableName, data, command);
            sql += " Set " + updateColumns;
            sql += " WHERE Id=@pk";
            command.CommandText = sql;
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = "@pk";
            parameter.Value = pkValue;
            command.Parameters.Add(parameter);

            return command;
        }

        private string getSqlUpdate(string tableName, object data, DbCommand command)
        {
            List<string> updates = new List<string>();
            foreach (var property in data.GetType().GetProperties())
            {
                if (property.PropertyType.IsValueType || property.PropertyType.Name.Equals("string", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (property.Name == "Id")
                        continue;
                   updates.Add(property.Name + "=@" + property.Name);
                   DbParameter parameter = command.CreateParameter();
                   parameter.ParameterName = property.Name;
                   parameter.Value = property.GetValue(data);
                   command.Parameters.Add(parameter);
               }
            }
            return string.Join(",", updates.ToArray());
        }

        /// <summary>
        /// Deletes the row whose Id equals pkValue, then records a Delete event and one more
        /// history version for that key, so the key's history outlives the row.
        /// </summary>
        public int DeleteItem(string tableName, Guid pkValue, string userLogin)
        {
            string method = "UpdateItem" + tableName;
            checkDbConnection();
            LogManager.LogWriteInfo(_settings, eventSource, method, "Début");
            LogManager.LogWriteInfo(_settings, eventSource, method, "tableName:" + tableName);

            DbCommand command = buildDeleteSql(tableName,pkValue);
            int nbRows = ExecuteCommand(tableName,"Delete" ,command, pkValue,userLogin);
            LogManager.LogWriteInfo(_settings, eventSource, method, "Fin");
            return nbRows;
        }

        private DbCommand buildDeleteSql(string tableName,Guid pkValue)
        {
            DbCommand command = dbConnection.CreateCommand();
            string sql = "DELETE FROM " + tableName;
            sql += " WHERE Id=@pk";
            command.CommandText = sql;
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = "@pk";
            parameter.Value = pkValue;
            command.Parameters.Add(parameter);

            return command;
        }

        /// <summary>
        /// isExecuted and isStarted are always exact filters, so the defaults return only entries
        /// neither started nor executed, the state CreateEventEntry writes. tableName and eventType
        /// go through SQL LIKE and may carry % and _ wildcards; both date bounds are exclusive, and
        /// processInstance must match exactly.
        /// </summary>
        public List<EventEntry> GetEventEntries(string tableName = null, string eventType = null, DateTime? startDate = default(DateTime?), DateTime? endDate = default(DateTime?), bool isExecuted = false, bool isStarted = false, string processInstance = null)
        {
            using (DbInfraDataContext db = new DbInfraDataContext())
            {
                checkDbConnection();
                IQueryable<EventEntry> iqueryableResult = db.EventEntry.Where(x => x.OrganizationId == this.Organization.Id && x.IsExecuted == isExecuted && x.IsStarted == isStarted);

                if (!string.IsNullOrEmpty(tableName))
                {
                    iqueryableResult = iqueryableResult.Where(x => System.Data.Linq.SqlClient.SqlMethods.Like(x.ObjectType, tableName));
                }
                if (!string.IsNullOrEmpty(eventType))
                    iqueryableResult = iqueryableResult.Where(x => System.Data.Linq.SqlClient.SqlMethods.Like(x.EventType, eventType));

                if (startDate != null && startDate.HasValue)
                    iqueryableResult = iqueryableResult.Where(x => x.EventDate > startDate.Value);
                if (endDate != null && endDate.HasValue)
                    iqueryableResult = iqueryableResult.Where(x => x.EventDate < endDate.Value);

                if (!string.IsNullOrEmpty(processInstance))
                    iqueryableResult = iqueryableResult.Where(x => x.ProcessorInstance == processInstance);


                return iqueryableResult.ToList();
            }
        }


        /// <summary>
        /// Filters history of the current organization: tableName as a LIKE pattern, opk as an
        /// exact key, with inclusive date bounds, unlike the overload without a key.
        /// </summary>
        public List<History> GetHistories(string tableName = null, Guid? opk = default(Guid?), DateTime? startDate = default(DateTime?), DateTime? endDate = default(DateTime?))
        {
            using (DbInfraDataContext db = new DbInfraDataContext())
            {
                IQueryable<History> iqueryableResult = db.History.Where(x => x.OrganizationId == this.Organization.Id);

                if (!string.IsNullOrEmpty(tableName))
                    iqueryableResult = iqueryableResult.Where(x => System.Data.Linq.SqlClient.SqlMethods.Like(x.ObjectType, tableName));
                if (opk != null && opk.HasValue)
                {
                    iqueryableResult = iqueryableResult.Where(x => x.ObjectPrimaryKey == opk);
                }

                if (startDate != null && startDate.HasValue)
                    iqueryableResult = iqueryableResult.Where(x => x.HistoryDate >= startDate.Value);
                if (endDate != null && endDate.HasValue)
                    iqueryableResult = iqueryableResult.Where(x => x.HistoryDate <= endDate.Value);
                return iqueryableResult.ToList();
            }
        }
        /// <summary>
        /// Saves one new entry, not started and not executed, with a new Id and the current local
        /// time. ExecuteCommand calls it after each write; since it is public, callers can also
        /// record events for changes made elsewhere.
        /// </summary>
        public void CreateEventEntry(string tableName, string eventType, Guid key)
        {
            using (DbInfraDataContext db = new DbInfraDataContext())
            {
                checkDbConnection();
                EventEntry eventEntry = new EventEntry()
                {
                    Id = Guid.NewGuid(),
                    OrganizationId = this.Organization.Id,
                    EventDate = DateTime.Now,
                    ObjectType = tableName,
                    EventType = eventType,
                    ObjectPrimarykey = key,
                    IsExecuted = false,
                    IsStarted = false
                };
                db.EventEntry.InsertOnSubmit(eventEntry);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Loads the stored entry by Id and overwrites it from eventEntry before saving. An unknown
        /// Id leaves current null, so the copy throws NullReferenceException.
        /// </summary>
        public void UpdateEventEntry(EventEntry eventEntry)
        {
            using (DbInfraDataContext db = new DbInfraDataContext())
            {
                checkDbConnection();
                EventEntry current = db.EventEntry.FirstOrDefault(x => x.Id == eventEntry.Id);
                updateEventEntry(current,eventEntry);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Copies every value-type and string property, Id and OrganizationId included, so the
        /// caller's object must carry the stored values of fields it does not mean to change. Here
        /// the string test is an exact match on the short name String.
        /// </summary>
        private void updateEventEntry(EventEntry current, EventEntry eventEntry)
        {
            foreach (var property in current.GetType().GetProperties())
            {
                if (property.PropertyType.IsValueType || property.PropertyType.Name == "String")
                {
                    property.SetValue(current, property.GetValue(eventEntry), null);
                }
            }
        }

        /// <summary>
        /// Filters the rows returned by the PRC_Get_History_LastVersion procedure for the type and
        /// key and returns the first match, or null; no organization filter is applied here.
        /// </summary>
        public History GetVersionForObject(string objType, Guid objPk)
        {
            using (DbInfraDataContext db = new DbInfraDataContext())
            {
                return db.PRC_Get_History_LastVersion().FirstOrDefault(x=>x.ObjectType==objType && x.ObjectPrimaryKey==objPk);
            }            
        }

        /// <summary>
        /// Lists every history version of one object, newest first; only type and key are filtered,
        /// not the organization.
        /// </summary>
        public List<History> GetHistoryForObject(string objType, Guid objPK)
        {
            using (DbInfraDataContext db = new DbInfraDataContext())
            {
                return db.History.Where(x => x.ObjectType == objType && x.ObjectPrimaryKey == objPK).OrderByDescending(x=>x.HistoryVersion).ToList();
            }
        }




        /// <summary>
        /// The three Log methods forward to LogManager with this instance's settings and the
        /// caller's own source name.
        /// </summary>
        public void LogInfo(string source, string method, string message)
        {
            LogManager.LogWriteInfo(_settings, source, method, message);
        }

        public void LogWarning(string source, string method, string message)
        {
            LogManager.LogWarning(_settings, source, method, message);
        }

        public void LogError(string source, string method, string message)
        {
            LogManager.LogError(_settings, source, method, message);
        }

        /// <summary>
        /// Same as the keyed overload without the key filter, but with exclusive date bounds; it
        /// calls checkDbConnection first.
        /// </summary>
        public List<History> GetHistories(string tableName = null, DateTime? startDate = default(DateTime?), DateTime? endDate = default(DateTime?))
        {
            using (DbInfraDataContext db = new DbInfraDataContext())
            {
                checkDbConnection();
                IQueryable<History> iqueryableResult = db.History.Where(x => x.OrganizationId == this.Organization.Id);

                if (!string.IsNullOrEmpty(tableName))
                {
                    iqueryableResult = iqueryableResult.Where(x => System.Data.Linq.SqlClient.SqlMethods.Like(x.ObjectType, tableName));
                }
                if (startDate != null && startDate.HasValue)
                    iqueryableResult = iqueryableResult.Where(x => x.HistoryDate > startDate.Value);
                if (endDate != null && endDate.HasValue)
                    iqueryableResult = iqueryableResult.Where(x => x.HistoryDate < endDate.Value);

                return iqueryableResult.ToList();
            }
        }

        /// <summary>
        /// source and EventSubject are wrapped in % on both sides, so they match anywhere in the
        /// field; source Access matches QuaviRa.DataAccess.DirectAccess. eventLevelMinimum keeps
        /// levels at or above it, and both date bounds are inclusive. Results come newest first,
        /// then by source, subject and level.
        /// </summary>
        public List<LogEvent> GetLogging(string source = null, int? eventLevelMinimum = default(int?), string EventSubject = null, DateTime? startDate = default(DateTime?), DateTime? endDate = default(DateTime?))
        {
            using (DbInfraDataContext db = new DbInfraDataContext())
            {
                checkDbConnection();
                IQueryable<LogEvent> iqueryableResult = db.LogEvent.Where(x => x.OrganizationId == organization.Id);

                if (!string.IsNullOrEmpty(source))
                {
                    iqueryableResult = iqueryableResult.Where(x => System.Data.Linq.SqlClient.SqlMethods.Like(x.EventSource, "%"+source+"%"));
                }
                if (eventLevelMinimum != null && eventLevelMinimum.HasValue)
                    iqueryableResult = iqueryableResult.Where(x => x.EventLevel >= eventLevelMinimum);
                if (!string.IsNullOrEmpty(EventSubject))
                    iqueryableResult = iqueryableResult.Where(x => System.Data.Linq.SqlClient.SqlMethods.Like(x.EventSubject, "%" + EventSubject + "%"));
                if (startDate != null && startDate.HasValue)
                    iqueryableResult = iqueryableResult.Where(x => x.EventDate >= startDate.Value);
                if (endDate != null && endDate.HasValue)
                    iqueryableResult = iqueryableResult.Where(x => x.EventDate <= endDate.Value);
                return iqueryableResult.OrderByDescending(x=>x.EventDate).ThenBy(x=>x.EventSource).ThenBy(x=>x.EventSubject).ThenBy(x=>x.EventLevel).ToList();
            }
        }

        /// <summary>
        /// Media of the current organization; mediaType and mediaKey are LIKE patterns used as
        /// given, so without wildcards they match the whole value.
        /// </summary>
        public List<Media> GetMedia(string mediaType = null, string mediaKey = null)
        {
            using (DbInfraDataContext db = new DbInfraDataContext())
            {
                checkDbConnection();
                IQueryable<Media> iqueryableResult = db.Media.Where(x => x.OrganizationId == organization.Id);

                if (!string.IsNullOrEmpty(mediaType))
                {
                    iqueryableResult = iqueryableResult.Where(x => System.Data.Linq.SqlClient.SqlMethods.Like(x.MediaType, mediaType));
                }

                if (!string.IsNullOrEmpty(mediaKey))
                {
                    iqueryableResult = iqueryableResult.Where(x => System.Data.Linq.SqlClient.SqlMethods.Like(x.MediaKey, mediaKey));
                }

                return iqueryableResult.ToList();
            }
        }

        /// <summary>
        /// Same filters as GetMedia, for any organization id rather than the connected one.
        /// </summary>
        public List<Media> GetMediaForOrganization(Guid organizationId,string mediaType = null, string mediaKey = null)
        {
            using (DbInfraDataContext db = new DbInfraDataContext())
            {
                checkDbConnection();
                IQueryable<Media> iqueryableResult = db.Media.Where(x => x.OrganizationId == organizationId);

                if (!string.IsNullOrEmpty(mediaType))
                {
                    iqueryableResult = iqueryableResult.Where(x => System.Data.Linq.SqlClient.SqlMethods.Like(x.MediaType, mediaType));
                }

                if (!string.IsNullOrEmpty(mediaKey))
                {
                    iqueryableResult = iqueryableResult.Where(x => System.Data.Linq.SqlClient.SqlMethods.Like(x.MediaKey, mediaKey));
                }

                return iqueryableResult.ToList();
            }
        }

        /// <summary>
        /// Assigns a new Id when the caller left it empty and writes it back into media, which is
        /// returned. The stored row is a new object built from five fields, so media itself is not
        /// attached to the context. OrganizationId comes from media; the connected organization
        /// only appears in the log line.
        /// </summary>
        public Media AddMedia(Media media)
        {      
            LogInfo("DireAccess", "AddMedia", "Add media to organization " + media.MediaType +"/"+media.MediaKey+"/" +organization.Name);       
            using (DbInfraDataContext db = new DbInfraDataContext())
            {
                if (media.Id==Guid.Empty)
                    media.Id = Guid.NewGuid();
                db.Media.InsertOnSubmit(new Media() { Id = media.Id, MediaContent = media.MediaContent, MediaKey = media.MediaKey, MediaType = media.MediaType, OrganizationId = media.OrganizationId });
                db.SubmitChanges();
                return media;
            }
        }

        /// <summary>
        /// Copies organization, type, key and content onto the stored row with the same Id; an
        /// unknown Id leaves mediaItem null and the first assignment throws.
        /// </summary>
        public void UpdateMedia(Media media)
        {
            LogInfo("DireAccess", "UpdateMedia", "Update media " + media.MediaType + "/" + media.MediaKey + "/" + organization.Name);      
            using (DbInfraDataContext db = new DbInfraDataContext())
            {
                Media mediaItem = db.Media.FirstOrDefault(x => x.Id == media.Id);
                mediaItem.OrganizationId = media.OrganizationId;
                mediaItem.MediaType = media.MediaType;
                mediaItem.MediaKey = media.MediaKey;
                mediaItem.MediaContent = media.MediaContent;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// The row is loaded first, both to log its type and key and to delete it through the
        /// context; an unknown id gives null, and the log line throws before any delete.
        /// </summary>
        public void DeleteMedia(Guid id)
        {

            using (DbInfraDataContext db = new DbInfraDataContext())
            {
                Media mediaItem = db.Media.FirstOrDefault(x => x.Id == id);
                LogInfo("DireAccess", "DeleteMedia", "Delete media " + mediaItem.MediaType + "/" + mediaItem.MediaKey + "/" + organization.Name);
                db.Media.DeleteOnSubmit(mediaItem);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Copies the profile, license and connection fields onto the stored organization with the
        /// same Id. The parameter hides the field, hence this.organization below.
        /// </summary>
        public void UpdateOrganization(Organization organization)
        {
            using (DbInfraDataContext db = new DbInfraDataContext())
            {
                Organization org = db.Organization.FirstOrDefault(x => x.Id == organization.Id);
                org.Address1 = organization.Address1;
                org.Address2 = organization.Address2;
                org.City =organization.City;
                org.CompanyInfo=organization.CompanyInfo;
                org.CompanyName=organization.CompanyName;
                org.Country=organization.Country;
                org.DatabaseCnx=organization.DatabaseCnx;
                org.LicenseKey=organization.LicenseKey;
                org.StartUsageDate=organization.StartUsageDate;
                org.EndUsageDate = organization.EndUsageDate;
                org.LogoFile=organization.LogoFile;
                org.Name=organization.Name;
                org.SalesEmail=organization.SalesEmail;
                org.SalesPhone=organization.SalesPhone;
                org.SkinPath=organization.SkinPath;
                org.SupportEmail=organization.SupportEmail;
                org.SupportPhone=organization.SupportPhone;
                org.ZipCode=organization.ZipCode;
                // When the connected organization is the one updated, the cached field is replaced
                // by the tracked entity, so later license checks and names use the saved values;
                // the open connection is kept even if DatabaseCnx changed.
                if (org.Id == this.organization?.Id)
                    this.organization = org;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Deletes executed entries of every organization, not only the connected one, whatever
        /// their IsStarted value.
        /// </summary>
        public void ClearFinishedEventEntries()
        {
            using (DbInfraDataContext db = new DbInfraDataContext())
            {
                IQueryable<EventEntry> eventEntries = db.EventEntry.Where(x => x.IsExecuted==true);
                db.EventEntry.DeleteAllOnSubmit(eventEntries);
                db.SubmitChanges();
            }

        }

        /// <summary>
        /// The purge is done entirely by the PRC_PURGE_HISTORY procedure; no filter is applied
        /// here, and ClearLogging below works the same way with PRC_PURGE_LOGGING.
        /// </summary>
        public void ClearHistory()
        {
            using (DbInfraDataContext db = new DbInfraDataContext())
            {
                db.PRC_PURGE_HISTORY();
            }
        }

        public void ClearLogging()
        {
            using (DbInfraDataContext db = new DbInfraDataContext())
            {
                db.PRC_PURGE_LOGGING();
            }
        }

        /// <summary>
        /// Runs any SQL on the business connection and returns the first column of the first row,
        /// or null when there is no row. No event or history record is written, and the whole SQL
        /// text becomes part of the logged method name.
        /// </summary>
        public object ExecuteCommand(string sql)
        {
            string method = "Execute SQL" + sql;
            checkDbConnection();
            LogManager.LogWriteInfo(_settings, eventSource, method, "Début");

            DbCommand command = dbConnection.CreateCommand();
            command.CommandText = sql;
            if(transactionPending)
                command.Transaction=_transaction;
            object result = command.ExecuteScalar();
            LogManager.LogWriteInfo(_settings, eventSource, method, "Fin");

            return result;
        }

        /// <summary>
        /// Same flow as CreateItem, but columns and values come from an explicit name/value list,
        /// so no matching class is needed; the affected-row count is returned boxed.
        /// </summary>
        public object Insert(string tableName, List<DbParameterModel> data, Guid key, string userLogin)
        {
            checkDbConnection();
            string method = "Insert " + tableName;
            LogManager.LogWriteInfo(_settings, eventSource, method, "Début");
            LogManager.LogWriteInfo(_settings, eventSource, method, "tableName:" + tableName);

            // Overload resolution picks the List<DbParameterModel> builder here, as a better match
            // than the object one.
            DbCommand command = buildInsertSql(tableName, data);
            int nbRows = ExecuteCommand(tableName, "Insert", command, key, userLogin);
            LogManager.LogWriteInfo(_settings, eventSource, method, "Fin");
            return nbRows;
        }

        private DbCommand buildInsertSql(string tableName, List<DbParameterModel> data)
        {
            DbCommand command = dbConnection.CreateCommand();
            string sql = "Insert Into " + tableName;
            string insertColumns = getInsertColumns(tableName, data);
            sql += "(" + insertColumns + ")";
            string valuesInsertColumns = getValuesInsertColumns(tableName, data, command);
            sql += " VALUES (" + valuesInsertColumns + ")";
            
            command.CommandText = sql;
           return command;
        }

        private string getValuesInsertColumns(string tableName, List<DbParameterModel> data, DbCommand command)
        {
            List<string> columns = new List<string>();
            foreach (var item in data)
            {             
                 DbParameter parameter = command.CreateParameter();
                string nom = "@" + item.Name;
                parameter.ParameterName = nom;
                parameter.Value = item.Value;
                command.Parameters.Add(parameter);
                columns.Add(nom);
            }
            return string.Join(",", columns.ToArray());
        }

        private string getInsertColumns(string tableName, List<DbParameterModel> data)
        {
            return string.Join(",", data.Select(x => x.Name));
        }

        /// <summary>
        /// Same as UpdateItem but from a name/value list, and the count is not returned. Unlike the
        /// object path, an item named Id is not skipped, so it goes into the SET list.
        /// </summary>
        public void Update(string tableName, List<DbParameterModel> data, Guid key, string userLogin)
        {
            
            checkDbConnection();
            string method = "UpdateItem" + tableName;
            LogManager.LogWriteInfo(_settings, eventSource, method, "Début");
            LogManager.LogWriteInfo(_settings, eventSource, method, "tableName:" + tableName);


            DbCommand command = buildUpdateSql(tableName, data, key);
            int nbRows = ExecuteCommand(tableName, "Update", command, key, userLogin);
            LogManager.LogWriteInfo(_settings, eventSource, method, "Fin");
        }

        private DbCommand buildUpdateSql(string tableName, List<DbParameterModel> data, Guid pkValue)
        {
            DbCommand command = dbConnection.CreateCommand();
            string sql = "Update " + tableName;
            string updateColumns = getSqlUpdate(tableName, data, command);
            sql += " Set " + updateColumns;
            sql += " WHERE Id=@pk";
            command.CommandText = sql;
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = "@pk";
            parameter.Value = pkValue;
            command.Parameters.Add(parameter);

            return command;
        }

        private string getSqlUpdate(string tableName, List<DbParameterModel> data, DbCommand command)
        {
            List<string> updates = new List<string>();
            foreach (var item in data)
            {
                updates.Add(item.Name + "=@" + item.Name);
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = item.Name;
                parameter.Value = item.Value;
                command.Parameters.Add(parameter);
            }
            return string.Join(",", updates.ToArray());
        }

        /// <summary>
        /// Same SELECT text and parameter rules as GetDataList, but a data adapter from the
        /// connection's own provider fills a DataTable named after tableName with every returned
        /// row.
        /// </summary>
        public DataTable GetDataTable(string tableName, string where = null, WhereParameter[] whereArguments = null, string sort = null, int pageSize = 0, int pageIndex = 0)
        {
            DataTable dt=new DataTable(tableName);
            string method = "GetDataList" + tableName;
            checkDbConnection();
            LogManager.LogWriteInfo(_settings, eventSource, method, "Début");
            LogManager.LogWriteInfo(_settings, eventSource, method, string.Format("GetDataList tableName={0} where={1} sort={2} pageSize={3} pageIndex={4}", tableName, where, sort, pageSize, pageIndex));

            using (DbCommand command = dbConnection.CreateCommand())
            {
                if (transactionPending)
                    command.Transaction = _transaction;
                string sql = string.Format("Select * FROM {0}", tableName);
                if (!string.IsNullOrEmpty(where))
                {
                    sql += " WHERE " + where;
                }


                if (!string.IsNullOrEmpty(sort))
                    sql += " ORDER BY " + sort;

                command.CommandText = sql;
                if (!string.IsNullOrEmpty(where) && whereArguments != null && whereArguments.Any())
                {
                    parseWhereArguments(command, whereArguments);
                }


                try
                {
                    LogManager.LogWriteInfo(_settings, eventSource, method, "Début lecture des données");
                    // Fill opens and closes the connection only when it finds it closed; here it
                    // is already open, so it stays open for later calls.
                    DbDataAdapter dbDataAdapter = _dbProviderFactory.CreateDataAdapter();
                    dbDataAdapter.SelectCommand = command; 
                    dbDataAdapter.Fill(dt);
                    LogManager.LogWriteInfo(_settings, eventSource, method, "Fin lecture des données il y a eu." + dt.Rows.Count);
                }
                catch (DbException ex)
                {
                    LogManager.LogException(_settings, eventSource, method, ex);
                    throw;
                }
            }
            LogManager.LogWriteInfo(_settings, eventSource, method, "Fin");
            return dt;
        }


        /// <summary>
        /// Matches the application name exactly and the language through the related
        /// Translation_Language row's LanguageCode; the connected organization is not used.
        /// </summary>
        public List<Interface_Translation> GetInterfaceTranslation(string applicationName, string language)
        {
            using(DbInfraDataContext db=new DbInfraDataContext())
            {
                return db.Interface_Translation.Where(x=>x.ApplicationName==applicationName && x.Translation_Language.LanguageCode==language).ToList();
            }
        }


        /// <summary>
        /// Like the overload without parameters, but binds each DbParameterModel under its Name as
        /// given, turning null values into DBNull.
        /// </summary>
        public object ExecuteCommand(string sql, DbParameterModel[] parameters)
        {
            string method = "Execute SQL" + sql;
            checkDbConnection();
            LogManager.LogWriteInfo(_settings, eventSource, method, "Début");

            DbCommand command = dbConnection.CreateCommand();
            command.CommandText = sql;
            if (transactionPending)
                command.Transaction = _transaction;
            foreach (var item in parameters)
            {
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = item.Name;
                if (item.Value == null)
                    parameter.Value = System.DBNull.Value;
                else
                    parameter.Value = item.Value;
                command.Parameters.Add(parameter);
            }
            object result = command.ExecuteScalar();
            LogManager.LogWriteInfo(_settings, eventSource, method, "Fin");
            return result;
        }

        /// <summary>
        /// Fills a DataTable from caller-written SQL. whereArguments are bound whenever any are
        /// given, since there is no separate where text to test, and userLogin only goes into the
        /// log.
        /// </summary>
        public DataTable ExecuteCommandDataTable(string tableName, string sql, WhereParameter[] whereArguments, string userLogin)
        {
            DataTable dt = new DataTable(tableName);
            checkDbConnection();
            LogManager.LogWriteInfo(_settings, eventSource, "ExecuteCommandDataTable", "Début");
            LogManager.LogWriteInfo(_settings, eventSource, "ExecuteCommandDataTable", "table:"+tableName + "/user :" + userLogin);

            using (DbCommand command = dbConnection.CreateCommand())
            {
                command.CommandText = sql;
                if (transactionPending)
                    command.Transaction = _transaction;

                if (whereArguments != null && whereArguments.Any())
                {
                    parseWhereArguments(command, whereArguments);
                }


                try
                {
                    LogManager.LogWriteInfo(_settings, eventSource, "ExecuteCommandDataTable", "Début lecture des données");
                    DbDataAdapter dbDataAdapter = _dbProviderFactory.CreateDataAdapter();
                    dbDataAdapter.SelectCommand = command;
                    dbDataAdapter.Fill(dt);
                    

                    LogManager.LogWriteInfo(_settings, eventSource, "ExecuteCommandDataTable", "Fin lecture des données il y a eu." + dt.Rows.Count);
                    
                }
                catch (DbException ex)
                {
                    LogManager.LogException(_settings, eventSource, "ExecuteCommandDataTable", ex);
                    throw;
                }
            }
            LogManager.LogWriteInfo(_settings, eventSource, "ExecuteCommandDataTable", "Fin");
            return dt;
        }

        /// <summary>
        /// Starts a transaction on the shared connection and keeps it, so later reads and writes of
        /// this instance join it. The caller owns the returned transaction and ends it with its own
        /// commit or rollback.
        /// </summary>
        public DbTransaction BeginTransaction()
        {
            checkDbConnection();

            _transaction = dbConnection.BeginTransaction();
            return _transaction;

        }
    }

    }
