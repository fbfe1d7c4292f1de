#pragma warning disable 1591

namespace QuaviRa.DataAccess
{
	using System.Data.Linq.Mapping;

	/// <summary>
	/// A named connection to an organization's data database: its connection string and the invariant
	/// name of the ADO.NET provider that opens it.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.DataBaseConnectionStrings")]
	public class DataBaseConnectionString
	{
		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="NVarChar(128) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string ConnectionName { get; set; }

		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string ConnectionString { get; set; }

		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		public string ConnectionProvider { get; set; }
	}
}
#pragma warning restore 1591
