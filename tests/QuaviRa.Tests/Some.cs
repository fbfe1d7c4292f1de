using System;
using QuaviRa.DataAccess;

namespace QuaviRa.Tests
{
    /// <summary>Test data of each test's own: unique names, filter parameters.</summary>
    public static class Some
    {
        public static string Name(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 12);

        /// <summary>An account number of its own, starting with the given class (e.g. "70").</summary>
        public static string Number(string accountClass) => accountClass + new Random(Guid.NewGuid().GetHashCode()).Next(100000000, 999999999);

        public static WhereParameter[] Where(object value) => new[] { new WhereParameter { Name = "p0", Value = value } };

        /// <summary>The connections open on the database server under the project's user.</summary>
        public static long Connections(QuaviRa.DataAccess.Client.IDataAccessClient client) =>
            Convert.ToInt64(client.ExecuteCommand("SELECT COUNT(*) FROM information_schema.PROCESSLIST"));
    }
}
