#pragma warning disable 1591

namespace QuaviRa.DataAccess
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Reflection;
	using System.Linq.Expressions;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="QuaviRaInfra")]
	public class DbInfraDataContext : System.Data.Linq.DataContext
	{
		
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

		public DbInfraDataContext() : 
				base(global::QuaviRa.DataAccess.Properties.Settings.Default.QuaviRaInfraConnectionString, mappingSource)
		{
		}
		
		public DbInfraDataContext(string connection) : 
				base(connection, mappingSource)
		{
		}
		
		public DbInfraDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
		}
		
		public DbInfraDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		public DbInfraDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}

		public System.Data.Linq.Table<LogEvent> LogEvent
		{
			get
			{
				return this.GetTable<LogEvent>();
			}
		}
		
		public System.Data.Linq.Table<EventEntry> EventEntry
		{
			get
			{
				return this.GetTable<EventEntry>();
			}
		}
		
		public System.Data.Linq.Table<History> History
		{
			get
			{
				return this.GetTable<History>();
			}
		}
		
		public System.Data.Linq.Table<Organization> Organization
		{
			get
			{
				return this.GetTable<Organization>();
			}
		}
		
		public System.Data.Linq.Table<Media> Media
		{
			get
			{
				return this.GetTable<Media>();
			}
		}
		
		public System.Data.Linq.Table<Translation_Language> Translation_Language
		{
			get
			{
				return this.GetTable<Translation_Language>();
			}
		}
		
		public System.Data.Linq.Table<Interface_Translation> Interface_Translation
		{
			get
			{
				return this.GetTable<Interface_Translation>();
			}
		}
		
		public System.Data.Linq.Table<DataBaseConnectionString> DataBaseConnectionStrings
		{
			get
			{
				return this.GetTable<DataBaseConnectionString>();
			}
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.PRC_Get_History_LastVersion")]
		public ISingleResult<History> PRC_Get_History_LastVersion()
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())));
			return ((ISingleResult<History>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.PRC_PURGE_HISTORY")]
		public int PRC_PURGE_HISTORY()
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.PRC_PURGE_LOGGING")]
		public int PRC_PURGE_LOGGING()
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())));
			return ((int)(result.ReturnValue));
		}
	}
}
#pragma warning restore 1591
