/*
 * Declares the contract for a data store: creating, updating and deleting items keyed by a Guid
 * and attributed to a user login, paged queries that return typed lists or DataTables, event
 * entries, object history and media records. Callers pass filters as a where string plus
 * WhereParameter name/value pairs, not as values written into the SQL.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace QuaviRa.DataAccess
{
    public interface IDataAccess
    {
        //Data Logic
        void CreateEventEntry(string tableName, string eventType, Guid key);

        int CreateItem(string tableName, object data, Guid key, string userLogin);

        int DeleteItem(string tableName, Guid pkValue, string userLogin);

        /// <summary>
        /// The new() constraint lets an implementation create each T before filling it.
        /// GetDataTable takes the same filter, sort and paging arguments but returns untyped rows.
        /// </summary>
        List<T> GetDataList<T>(string tableName, string where = null, WhereParameter[] whereArguments = null, string sort = null, int pageSize = 0, int pageIndex = 0) where T : new();

        List<EventEntry> GetEventEntries(string tableName = null, string eventType = null, DateTime? startDate = null, DateTime? endDate = null, bool isExecuted = false, bool isStarted = false, string processInstance = null);

        EventEntry GetEventEntry(string tableName, string eventType, Guid objectPrimarykey);

        List<History> GetHistoryForObject(string objType, Guid objPK);

        History GetVersionForObject(string objType, Guid objPk);

        void UpdateEventEntry(EventEntry eventEntry);

        int UpdateItem(string tableName, object data, Guid pkValue, string userLogin);


        List<History> GetHistories(string tableName = null, DateTime? startDate = null, DateTime? endDate = null);


        //Media
        List<Media> GetMedia(string mediaType = null, string mediaKey = null);
        Media AddMedia(Media media);
        void UpdateMedia(Media media);
        void DeleteMedia(Guid id);


        object ExecuteCommand(string sql);

        DataTable GetDataTable(string tableName, string where = null, WhereParameter[] whereArguments = null, string sort = null, int pageSize = 0, int pageIndex = 0);

        DataTable ExecuteCommandDataTable(string tableName, string sql, WhereParameter[] whereArguments, string userLogin);
    }
}
