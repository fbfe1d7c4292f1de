// STAND-IN: this assembly stands for the SQL Server Compact 3.5 ADO.NET provider (System.Data.SqlServerCe),
// which cannot be had on this machine. LINQ to SQL takes this provider, registered under the invariant name
// "System.Data.SqlServerCe.3.5", for a connection string whose Data Source names a .sdf file. Here every
// statement goes to MariaDB through MySqlConnector: "Data Source=Name.sdf" selects the database Name and the
// other keys (Server, Port, User ID, Password...) are MySqlConnector's own. Only the T-SQL that MariaDB lacks
// is rewritten: [dbo]. prefixes, [brackets], SELECT TOP (n) and EXEC of a stored procedure.
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Only connections are created by this factory; the commands, parameters and other objects
    /// that SQL Server Compact's factory creates come back as null from the DbProviderFactory base
    /// methods.
    /// </summary>
    public sealed class SqlCeProviderFactory : DbProviderFactory
    {
        public static readonly SqlCeProviderFactory Instance = new SqlCeProviderFactory();

        public override DbConnection CreateConnection() => new SqlCeConnection();
    }

    public sealed class SqlCeConnection : DbConnection
    {
        internal readonly MySqlConnection Inner = new MySqlConnection();
        private string connectionString;

        public override string ConnectionString
        {
            get { return connectionString; }
            // Unlike SQL Server Compact, which opens the .sdf file itself, a Data Source ending in
            // .sdf becomes the database name here, for example "Data Source=Books.sdf;Server=db"
            // gives Database=Books. The getter still returns the string as it was set.
            set
            {
                connectionString = value;
                var builder = new DbConnectionStringBuilder { ConnectionString = value };
                var file = builder.ContainsKey("Data Source") ? (string)builder["Data Source"] : null;
                if (file != null && file.EndsWith(".sdf", StringComparison.OrdinalIgnoreCase))
                {
                    builder.Remove("Data Source");
                    builder["Database"] = IO.Path.GetFileNameWithoutExtension(file);
                }
                Inner.ConnectionString = builder.ConnectionString;
            }
        }

        public override string Database => Inner.Database;
        public override string DataSource => Inner.DataSource;
        public override string ServerVersion => Inner.ServerVersion;
        public override ConnectionState State => Inner.State;
        public override void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);
        public override void Open() => Inner.Open();
        public override void Close() => Inner.Close();
        protected override DbCommand CreateDbCommand() => new SqlCeCommand { Connection = this };

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) =>
            new SqlCeTransaction(this, Inner.BeginTransaction(isolationLevel));

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class SqlCeTransaction : DbTransaction
    {
        private readonly SqlCeConnection connection;
        internal readonly MySqlTransaction Inner;

        internal SqlCeTransaction(SqlCeConnection connection, MySqlTransaction inner)
        {
            this.connection = connection;
            Inner = inner;
        }

        protected override DbConnection DbConnection => connection;
        public override IsolationLevel IsolationLevel => Inner.IsolationLevel;
        public override void Commit() => Inner.Commit();
        public override void Rollback() => Inner.Rollback();

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class SqlCeCommand : DbCommand
    {
        private readonly MySqlCommand inner = new MySqlCommand();
        private SqlCeConnection connection;
        private SqlCeTransaction transaction;

        public override string CommandText { get; set; }
        public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return inner.CommandType; } set { inner.CommandType = value; } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get { return inner.UpdatedRowSource; } set { inner.UpdatedRowSource = value; } }
        protected override DbParameterCollection DbParameterCollection => inner.Parameters;

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set { connection = (SqlCeConnection)value; inner.Connection = connection?.Inner; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return transaction; }
            set { transaction = (SqlCeTransaction)value; inner.Transaction = transaction?.Inner; }
        }

        public override void Cancel() => inner.Cancel();
        /// <summary>
        /// This does nothing here. SQL Server Compact prepares the command on the data source.
        /// </summary>
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() => inner.CreateParameter();

        public override int ExecuteNonQuery()
        {
            prepareText();
            return inner.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            prepareText();
            return inner.ExecuteScalar();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            prepareText();
            return new SqlCeDataReader(inner.ExecuteReader(behavior));
        }

        /// <summary>
        /// SQL Server Compact runs CommandText as given, but here it is rewritten on every
        /// execution into the MySqlCommand's own text. For example, "SELECT TOP (1) [t0].[Id] FROM
        /// [dbo].[Media] AS [t0]" is sent as "SELECT `t0`.`Id` FROM `Media` AS `t0` LIMIT 1".
        /// </summary>
        private void prepareText()
        {
            var sql = CommandText.Replace("[dbo].", "");
            var exec = Regex.Match(sql, @"^\s*EXEC\s+@RETURN_VALUE\s*=\s*(\S+)(.*)$", RegexOptions.Singleline);
            if (exec.Success)
            {
                // A MariaDB procedure has no return value to read back: it stays 0.
                var returnValue = inner.Parameters["@RETURN_VALUE"];
                returnValue.Direction = ParameterDirection.Input;
                returnValue.Value = 0;
                var arguments = Regex.Matches(exec.Groups[2].Value, @"@\w+\s*=\s*(@\w+)");
                var values = new List<string>();
                foreach (Match argument in arguments)
                    values.Add(argument.Groups[1].Value);
                sql = "CALL " + exec.Groups[1].Value + "(" + string.Join(", ", values) + ")";
            }
            inner.CommandText = limitTop(quoteNames(sql));
        }

        // [name] becomes `name`, except inside quoted text.
        private static string quoteNames(string sql)
        {
            var text = new StringBuilder(sql.Length);
            bool quoted = false;
            foreach (char c in sql)
            {
                if (c == '\'') quoted = !quoted;
                text.Append(!quoted && (c == '[' || c == ']') ? '`' : c);
            }
            return text.ToString();
        }

        // SELECT TOP (n) ... becomes SELECT ... LIMIT n, at the end of that SELECT's own level of parentheses.
        private static string limitTop(string sql)
        {
            var top = Regex.Match(sql, @"\bSELECT\s+TOP\s*\((\d+)\)\s*", RegexOptions.IgnoreCase);
            if (!top.Success)
                return sql;
            int depth = 0, end = top.Index + top.Length;
            for (; end < sql.Length; end++)
            {
                if (sql[end] == '(') depth++;
                else if (sql[end] == ')' && depth-- == 0) break;
            }
            var rewritten = sql.Substring(0, top.Index) + "SELECT " + sql.Substring(top.Index + top.Length, end - top.Index - top.Length)
                + " LIMIT " + top.Groups[1].Value + sql.Substring(end);
            return limitTop(rewritten);
        }
    }

    public sealed class SqlCeDataReader : DbDataReader
    {
        private readonly MySqlDataReader inner;

        internal SqlCeDataReader(MySqlDataReader inner)
        {
            this.inner = inner;
        }

        public override object this[int ordinal] => GetValue(ordinal);
        public override object this[string name] => GetValue(GetOrdinal(name));
        public override int Depth => inner.Depth;
        public override int FieldCount => inner.FieldCount;
        public override bool HasRows => inner.HasRows;
        public override bool IsClosed => inner.IsClosed;
        public override int RecordsAffected => inner.RecordsAffected;
        public override bool NextResult() => inner.NextResult();
        public override bool Read() => inner.Read();
        public override void Close() => inner.Close();
        public override Collections.IEnumerator GetEnumerator() => inner.GetEnumerator();
        public override string GetDataTypeName(int ordinal) => inner.GetDataTypeName(ordinal);
        public override Type GetFieldType(int ordinal) => inner.GetFieldType(ordinal);
        public override string GetName(int ordinal) => inner.GetName(ordinal);
        public override int GetOrdinal(string name) => inner.GetOrdinal(name);
        public override bool IsDBNull(int ordinal) => inner.IsDBNull(ordinal);
        public override object GetValue(int ordinal) => inner.GetValue(ordinal);
        public override int GetValues(object[] values) => inner.GetValues(values);
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        public override Guid GetGuid(int ordinal) => inner.GetGuid(ordinal);
        public override DateTime GetDateTime(int ordinal) => inner.GetDateTime(ordinal);
        public override string GetString(int ordinal) => inner.GetString(ordinal);
        // SQL Server Compact gives each integer expression the type that LINQ to SQL asks for; MariaDB may
        // widen it (COUNT, CASE WHEN ... THEN 1, MAX of an INT): the value is converted.
        public override bool GetBoolean(int ordinal) => Convert.ToBoolean(inner.GetValue(ordinal));
        public override byte GetByte(int ordinal) => Convert.ToByte(inner.GetValue(ordinal));
        public override char GetChar(int ordinal) => Convert.ToChar(inner.GetValue(ordinal));
        public override short GetInt16(int ordinal) => Convert.ToInt16(inner.GetValue(ordinal));
        public override int GetInt32(int ordinal) => Convert.ToInt32(inner.GetValue(ordinal));
        public override long GetInt64(int ordinal) => Convert.ToInt64(inner.GetValue(ordinal));
        public override decimal GetDecimal(int ordinal) => Convert.ToDecimal(inner.GetValue(ordinal));
        public override double GetDouble(int ordinal) => Convert.ToDouble(inner.GetValue(ordinal));
        public override float GetFloat(int ordinal) => Convert.ToSingle(inner.GetValue(ordinal));
    }
}
