#pragma warning disable 1591

namespace QuaviRa.DataAccess
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Runtime.Serialization;

	/// <summary>
	/// A language the interfaces are translated into.
	/// </summary>
	[global::System.Runtime.Serialization.DataContractAttribute()]
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Translation_Language")]
	public class Translation_Language
	{
		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		public System.Guid Id { get; set; }

		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="NVarChar(10) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		public string LanguageCode { get; set; }
	}

	/// <summary>
	/// A translation of an application's interface into one language.
	/// </summary>
	[global::System.Runtime.Serialization.DataContractAttribute()]
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Interface_Translation")]
	public class Interface_Translation
	{
		private EntityRef<Translation_Language> _Translation_Language;

		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		public System.Guid Id { get; set; }

		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="NVarChar(128) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		public string ApplicationName { get; set; }

		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="UniqueIdentifier NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		public System.Guid LanguageId { get; set; }

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Translation_Language_Interface_Translation", Storage="_Translation_Language", ThisKey="LanguageId", OtherKey="Id", IsForeignKey=true)]
		public Translation_Language Translation_Language
		{
			get
			{
				return this._Translation_Language.Entity;
			}
			set
			{
				this._Translation_Language.Entity = value;
			}
		}
	}
}
#pragma warning restore 1591
