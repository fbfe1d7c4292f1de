/*
 * Serves each data request of a service call by building a new DirectAccess from the
 * OrganizationSetting the caller passes, then forwarding the call to it. Each public method first
 * calls createclient, which disposes the DirectAccess left by the previous call, creates the new
 * one and copies its Organization into _organization; the method then uses dac or _organization
 * within that same call. Typed items travel as strings: DataSerializer turns incoming data into
 * objects for CreateItem and UpdateItem, and turns result lists back into a string in GetDataList.
 * The log methods hand the settings to LogManager instead of going through dac.
 */
namespace QuaviRa.DataAccess.Wcf
{
    using QuaviRa.DataAccess;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Reflection;

    public class DataAccessService : IDataAccessService, IDisposable
    {
        /// <summary>
        /// Access object for the current call only; createclient replaces it on every call and
        /// Dispose releases the last one, so no method may rely on a value left from an earlier
        /// call.
        /// </summary>
        DirectAccess dac;
        /// <summary>
        /// Organization for the settings of the latest call, set by createclient;
        /// UpdateOrganization overwrites it, but the next call's createclient replaces it again
        /// with dac.Organization.
        /// </summary>
        Organization _organization;


        /// <summary>
        /// Must run before any use of dac or _organization in a method, because both fields
        /// otherwise hold whatever the previous call left; the settings passed to the current call
        /// decide which organization and connection the method works with.
        /// </summary>
        private void createclient(OrganizationSetting settings)
        {
            // The instance may serve call after call: the DirectAccess of the previous call closes its connection.
            if (dac != null)
                dac.Dispose();
            dac = new DirectAccess(settings);
            _organization = dac.Organization;
        }



        public void CreateEventEntry(OrganizationSetting settings, string tableName, string eventType, Guid key)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible de connecter");

            dac.CreateEventEntry(tableName, eventType, key);

        }

        public int CreateItem(OrganizationSetting settings, string tableName, string objType, string data, Guid key, string userLogin)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible de connecter");

            // The data string is turned back into an object of the type named by objType before it
            // is handed to DirectAccess; the int returned is whatever DirectAccess.CreateItem
            // reports.
            return dac.CreateItem(tableName, DataSerializer.DeserializeItem(data, objType), key, userLogin);
        }

        public int DeleteItem(OrganizationSetting settings, string tableName, Guid pkValue, string userLogin)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible de connecter");

           return dac.DeleteItem(tableName, pkValue, userLogin);
        }

        public string GetDataList(OrganizationSetting settings, string tableName, string objTypeName, string where = null, WhereParameter[] whereArguments = null, string sort = null, int pageSize = 0, int pageIndex = 0)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible de connecter");

            // Scans every assembly loaded in the AppDomain for a type whose full name equals
            // objTypeName exactly, namespace included, so a bare class name without its namespace
            // matches nothing and leads to the exception below; only the first matching assembly
            // is used.
            var myAssembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(x => x.DefinedTypes.Any(t => t.FullName == objTypeName));
            if (myAssembly == null)
                throw new IndexOutOfRangeException("impossible de trouver l'objet " + objTypeName);
            Type objType = myAssembly.GetType(objTypeName);

            // where, sort, pageSize and pageIndex pass through unchanged, so the meaning of a
            // pageSize of 0 is the one DirectAccess gives it; the resulting objects are serialized
            // with the same Type, so the caller can read them back with the name it sent.
            List<object> data = dac.GetDataList(tableName, objType, where, whereArguments, sort, pageSize, pageIndex);
            return DataSerializer.SerializeList(data, objType);
        }

        public List<EventEntry> GetEventEntries(OrganizationSetting settings, string tableName = null, string eventType = null, DateTime? startDate = null, DateTime? endDate = null, bool isExecuted = false, bool isStarted = false, string processInstance = null)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible de connecter");

            return dac.GetEventEntries(tableName, eventType, startDate, endDate, isExecuted, isStarted, processInstance);

        }

        public EventEntry GetEventEntry(OrganizationSetting settings, string tableName, string eventType, Guid objectPrimarykey)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible de connecter");

            return dac.GetEventEntry(tableName, eventType, objectPrimarykey);

        }

        public List<History> GetHistoryForObject(OrganizationSetting settings, string objType, Guid objPK)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible de connecter");

            return dac.GetHistoryForObject(objType, objPK);

        }

        public History GetVersionForObject(OrganizationSetting settings, string objType, Guid objPk)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible de connecter");

            return dac.GetVersionForObject(objType, objPk);

        }

        public void UpdateEventEntry(OrganizationSetting settings, EventEntry eventEntry)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible de connecter");

            dac.UpdateEventEntry(eventEntry);
        }

        public int UpdateItem(OrganizationSetting settings, string tableName, string objType, string data, Guid pkValue, string userLogin)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible de connecter");

            // As in CreateItem, the object is rebuilt from the string by DataSerializer, and
            // pkValue selects the row that DirectAccess updates.
            return dac.UpdateItem(tableName, DataSerializer.DeserializeItem(data, objType), pkValue, userLogin);
        }

        public void LogInfo(OrganizationSetting settings, string Assembly, string ClassName, string method, string message)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible de connecter");

            // LogManager receives the settings itself, with a source joined as Assembly + "." +
            // ClassName; for example "Sales" and "Invoice" give "Sales.Invoice".
            LogManager.LogWriteInfo(settings, Assembly + "." + ClassName, method, message);
        }

        public void LogWarning(OrganizationSetting settings, string Assembly, string ClassName, string method, string message)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible de connecter");

            LogManager.LogWarning(settings, Assembly + "." + ClassName, method, message);
        }

        public void LogError(OrganizationSetting settings, string Assembly, string ClassName, string method, string message)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible de connecter");

            LogManager.LogError(settings, Assembly + "." + ClassName, method, message);
        }

        public List<History> GetHistories(OrganizationSetting settings, string tableName = null, DateTime? startDate = null, DateTime? endDate = null)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible de connecter");

            return dac.GetHistories(tableName, startDate, endDate);
        }

        public List<LogEvent> GetLogging(OrganizationSetting settings, string source = null, int? eventLevelMinimum = null, string EventSubject = null, DateTime? startDate = null, DateTime? endDate = null)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible de connecter");

            return dac.GetLogging(source, eventLevelMinimum, EventSubject, startDate, endDate);
        }

        public Organization GetCurrentOrganization(OrganizationSetting settings)
        {
            // The returned value is the one createclient has just read from the new DirectAccess,
            // so it matches the settings of this call.
            createclient(settings);

            return _organization;
        }

        public List<Media> GetMedia(OrganizationSetting settings, string mediaType = null, string mediaKey = null)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible de connecter");

            return  dac.GetMedia(mediaType, mediaKey);
        }

        /// <summary>
        /// This overload, taking an explicit organizationId, is not declared in IDataAccessService,
        /// so only code holding the class itself can call it.
        /// </summary>
        public List<Media> GetMediaForOrganization(OrganizationSetting settings, Guid organizationId, string mediaType = null, string mediaKey = null)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible de connecter");

            return dac.GetMediaForOrganization(organizationId, mediaType, mediaKey);
        }

        public Media AddMedia(OrganizationSetting settings, Media media)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible de connecter");

            return dac.AddMedia(media);
        }

        public void UpdateMedia(OrganizationSetting settings, Media media)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible de connecter");

            dac.UpdateMedia(media);
        }

        public void DeleteMedia(OrganizationSetting settings, Guid id)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible de connecter");

            dac.DeleteMedia(id);
        }

        public void UpdateOrganization(OrganizationSetting settings, Organization organization)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible de connecter");

            dac.UpdateOrganization(organization);
            // Keeps the cached organization in step with what was just written, until the next
            // call's createclient replaces it with dac.Organization of that call.
            _organization = organization;
        }

        public void ClearFinishedEventEntries(OrganizationSetting settings)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible de connecter");

            dac.ClearFinishedEventEntries();
        }

        public void ClearHistory(OrganizationSetting settings)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible de connecter");

            dac.ClearHistory();
        }

        public void ClearLogging(OrganizationSetting settings)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible de connecter");

            dac.ClearLogging();
        }

        public object ExecuteCommand(OrganizationSetting settings, string sql)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible d'exécuter la commande");

            // The SQL text goes to DirectAccess as given, and the object returned is whatever
            // DirectAccess.ExecuteCommand yields.
            return dac.ExecuteCommand(sql);
        }

        public void Insert(OrganizationSetting settings, string tableName, List<DbParameterModel> parameters, Guid key, string userLogin)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible d'exécuter la commande");

            dac.Insert(tableName, parameters, key, userLogin);
        }

        public void Update(OrganizationSetting settings, string tableName, List<DbParameterModel> parameters, Guid key, string userLogin)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible d'exécuter la commande");

            dac.Update(tableName, parameters, key, userLogin);
        }

        public DataTable GetDataTable(OrganizationSetting settings, string tableName, string where = null, WhereParameter[] whereArguments = null, string sort = null, int pageSize = 0, int pageIndex = 0)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible d'exécuter la commande");

            return dac.GetDataTable(tableName, where, whereArguments, sort, pageSize, pageIndex);
        }

        /// <summary>
        /// The contract's version: the id comes from _organization, which createclient has just set
        /// from these settings, so it lists the media of the caller's own organization.
        /// </summary>
        public List<Media> GetMediaForOrganization(OrganizationSetting settings, string mediaType = null, string mediaKey = null)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible d'exécuter la commande");

            return dac.GetMediaForOrganization(_organization.Id, mediaType, mediaKey);
        }

        public List<Interface_Translation> GetInterfaceTranslation(OrganizationSetting settings, string applicationName, string language)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible d'exécuter la commande");

            return dac.GetInterfaceTranslation(applicationName, language);
        }

        public object ExecuteCommandWithParameters(OrganizationSetting settings, string sql, DbParameterModel[] parameters)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible d'exécuter la commande");

            // Same DirectAccess.ExecuteCommand as ExecuteCommand, with the parameter values sent
            // alongside the SQL.
            return dac.ExecuteCommand(sql, parameters);
        }

        public DataTable ExecuteCommandDataTable(OrganizationSetting settings, string tableName, string sql, WhereParameter[] whereArguments, string userLogin)
        {
            createclient(settings);
            if (dac == null)
                throw new Exception("impossible d'exécuter la commande");

            // tableName, whereArguments and userLogin pass through unchanged, and the DataTable
            // returned is the one DirectAccess builds from the SQL.
            return dac.ExecuteCommandDataTable(tableName, sql, whereArguments, userLogin);
        }

        // Where WCF disposes the service instance after its call, the DirectAccess of the call closes its connection.
        public void Dispose()
        {
            if (dac != null)
                dac.Dispose();
        }

    }
}
