namespace QuaviRa.DataAccess
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// Description of the Organization table associated with the organization (also named tenant). This table contains the Id (primary key), the name of the organization, the connexion
	/// string, the license key and the time window of this license.
	/// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute()]
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Organization")]
	public class Organization : INotifyPropertyChanging, INotifyPropertyChanged
	{

        #region Attributes 

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private System.Guid _Id;

		private string _Name;

		private string _DatabaseCnx;

		private string _LicenseKey;

		private System.DateTime _StartUsageDate;

		private System.Nullable<System.DateTime> _EndUsageDate;

		private string _LogoFile;

		private string _SkinPath;

		private string _CompanyName;

		private string _CompanyInfo;

		private string _Address1;

		private string _Address2;

		private string _ZipCode;

		private string _City;

		private string _Country;

		private string _SalesPhone;

		private string _SupportPhone;

		private string _SalesEmail;

		private string _SupportEmail;

		private string _WebSite;

		private EntitySet<LogEvent> _LogEvent;

		private EntitySet<EventEntry> _EventEntry;

		private EntitySet<History> _History;

		private EntitySet<Media> _Media;

        private bool serializing;
		#endregion

        #region Constructors 

		public Organization()
		{
			this.Initialize();
		}

        #endregion 

        #region Properties 

		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 1)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Id", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				if ((this._Id != value))
				{
					this.SendPropertyChanging();
					this._Id = value;
					this.SendPropertyChanged("Id");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(128) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 2)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if ((this._Name != value))
				{
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 3)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DatabaseCnx", DbType="NVarChar(128) NOT NULL", CanBeNull=false)]
		public string DatabaseCnx
		{
			get
			{
				return this._DatabaseCnx;
			}
			set
			{
				if ((this._DatabaseCnx != value))
				{
					this.SendPropertyChanging();
					this._DatabaseCnx = value;
					this.SendPropertyChanged("DatabaseCnx");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 4)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LicenseKey", DbType="NVarChar(128) NOT NULL", CanBeNull=false)]
		public string LicenseKey
		{
			get
			{
				return this._LicenseKey;
			}
			set
			{
				if ((this._LicenseKey != value))
				{
					this.SendPropertyChanging();
					this._LicenseKey = value;
					this.SendPropertyChanged("LicenseKey");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StartUsageDate", DbType="DateTime NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 5)]
		public System.DateTime StartUsageDate
		{
			get
			{
				return this._StartUsageDate;
			}
			set
			{
				if ((this._StartUsageDate != value))
				{
					this.SendPropertyChanging();
					this._StartUsageDate = value;
					this.SendPropertyChanged("StartUsageDate");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EndUsageDate", DbType="DateTime")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 6)]
		public System.Nullable<System.DateTime> EndUsageDate
		{
			get
			{
				return this._EndUsageDate;
			}
			set
			{
				if ((this._EndUsageDate != value))
				{
					this.SendPropertyChanging();
					this._EndUsageDate = value;
					this.SendPropertyChanged("EndUsageDate");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LogoFile", DbType="NVarChar(255)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 7)]
		public string LogoFile
		{
			get
			{
				return this._LogoFile;
			}
			set
			{
				if ((this._LogoFile != value))
				{
					this.SendPropertyChanging();
					this._LogoFile = value;
					this.SendPropertyChanged("LogoFile");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 8)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SkinPath", DbType="NVarChar(255)")]
		public string SkinPath
		{
			get
			{
				return this._SkinPath;
			}
			set
			{
				if ((this._SkinPath != value))
				{
					this.SendPropertyChanging();
					this._SkinPath = value;
					this.SendPropertyChanged("SkinPath");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 9)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyName", DbType="NVarChar(500)")]
		public string CompanyName
		{
			get
			{
				return this._CompanyName;
			}
			set
			{
				if ((this._CompanyName != value))
				{
					this.SendPropertyChanging();
					this._CompanyName = value;
					this.SendPropertyChanged("CompanyName");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyInfo", DbType="NVarChar(500)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 10)]
		public string CompanyInfo
		{
			get
			{
				return this._CompanyInfo;
			}
			set
			{
				if ((this._CompanyInfo != value))
				{
					this.SendPropertyChanging();
					this._CompanyInfo = value;
					this.SendPropertyChanged("CompanyInfo");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 11)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Address1", DbType="NVarChar(MAX)")]
		public string Address1
		{
			get
			{
				return this._Address1;
			}
			set
			{
				if ((this._Address1 != value))
				{
					this.SendPropertyChanging();
					this._Address1 = value;
					this.SendPropertyChanged("Address1");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Address2", DbType="NVarChar(MAX)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 12)]
		public string Address2
		{
			get
			{
				return this._Address2;
			}
			set
			{
				if ((this._Address2 != value))
				{
					this.SendPropertyChanging();
					this._Address2 = value;
					this.SendPropertyChanged("Address2");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ZipCode", DbType="NVarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 13)]
		public string ZipCode
		{
			get
			{
				return this._ZipCode;
			}
			set
			{
				if ((this._ZipCode != value))
				{
					this.SendPropertyChanging();
					this._ZipCode = value;
					this.SendPropertyChanged("ZipCode");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 14)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_City", DbType="NVarChar(255)")]
		public string City
		{
			get
			{
				return this._City;
			}
			set
			{
				if ((this._City != value))
				{
					this.SendPropertyChanging();
					this._City = value;
					this.SendPropertyChanged("City");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Country", DbType="NVarChar(500)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 15)]
		public string Country
		{
			get
			{
				return this._Country;
			}
			set
			{
				if ((this._Country != value))
				{
					this.SendPropertyChanging();
					this._Country = value;
					this.SendPropertyChanged("Country");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 16)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SalesPhone", DbType="NVarChar(500)")]
		public string SalesPhone
		{
			get
			{
				return this._SalesPhone;
			}
			set
			{
				if ((this._SalesPhone != value))
				{
					this.SendPropertyChanging();
					this._SalesPhone = value;
					this.SendPropertyChanged("SalesPhone");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SupportPhone", DbType="NVarChar(500)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 17)]
		public string SupportPhone
		{
			get
			{
				return this._SupportPhone;
			}
			set
			{
				if ((this._SupportPhone != value))
				{
					this.SendPropertyChanging();
					this._SupportPhone = value;
					this.SendPropertyChanged("SupportPhone");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SalesEmail", DbType="NVarChar(500)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 18)]
		public string SalesEmail
		{
			get
			{
				return this._SalesEmail;
			}
			set
			{
				if ((this._SalesEmail != value))
				{
					this.SendPropertyChanging();
					this._SalesEmail = value;
					this.SendPropertyChanged("SalesEmail");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SupportEmail", DbType="NVarChar(500)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 19)]
		public string SupportEmail
		{
			get
			{
				return this._SupportEmail;
			}
			set
			{
				if ((this._SupportEmail != value))
				{
					this.SendPropertyChanging();
					this._SupportEmail = value;
					this.SendPropertyChanged("SupportEmail");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 20)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WebSite", DbType="NVarChar(128)")]
		public string WebSite
		{
			get
			{
				return this._WebSite;
			}
			set
			{
				if ((this._WebSite != value))
				{
					this.SendPropertyChanging();
					this._WebSite = value;
					this.SendPropertyChanged("WebSite");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Organization_LogEvent", Storage="_LogEvent", ThisKey="Id", OtherKey="OrganizationId")]
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order = 21)]
        public EntitySet<LogEvent> LogEvent
        {
            get
            {
                if (this.serializing
                            && (this._LogEvent.HasLoadedOrAssignedValues == false))
                {
                    return null;
                }
                return this._LogEvent;
            }
            set
            {
                this._LogEvent.Assign(value);
            }
        }

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Organization_EventEntry", Storage="_EventEntry", ThisKey="Id", OtherKey="OrganizationId")]
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order = 22)]
        public EntitySet<EventEntry> EventEntry
        {
            get
            {
                if (this.serializing
                            && (this._EventEntry.HasLoadedOrAssignedValues == false))
                {
                    return null;
                }
                return this._EventEntry;
            }
            set
            {
                this._EventEntry.Assign(value);
            }
        }

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Organization_History", Storage="_History", ThisKey="Id", OtherKey="OrganizationId")]
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order = 23)]
        public EntitySet<History> History
        {
            get
            {
                if (this.serializing
                            && (this._History.HasLoadedOrAssignedValues == false))
                {
                    return null;
                }
                return this._History;
            }
            set
            {
                this._History.Assign(value);
            }
        }

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Organization_Media", Storage="_Media", ThisKey="Id", OtherKey="OrganizationId")]
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order = 24)]
        public EntitySet<Media> Media
        {
            get
            {
                if (this.serializing
                            && (this._Media.HasLoadedOrAssignedValues == false))
                {
                    return null;
                }
                return this._Media;
            }
            set
            {
                this._Media.Assign(value);
            }
        }
		#endregion

        #region INotifyPropertyChanging and INotifyPropertyChanged Members 

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion 

        #region Methods

		private void attach_LogEvent(LogEvent entity)
		{
			this.SendPropertyChanging();
			entity.Organization = this;
		}
		
		private void detach_LogEvent(LogEvent entity)
		{
			this.SendPropertyChanging();
			entity.Organization = null;
		}
		
		private void attach_EventEntry(EventEntry entity)
		{
			this.SendPropertyChanging();
			entity.Organization = this;
		}
		
		private void detach_EventEntry(EventEntry entity)
		{
			this.SendPropertyChanging();
			entity.Organization = null;
		}
		
		private void attach_History(History entity)
		{
			this.SendPropertyChanging();
			entity.Organization = this;
		}
		
		private void detach_History(History entity)
		{
			this.SendPropertyChanging();
			entity.Organization = null;
		}
		
		private void attach_Media(Media entity)
		{
			this.SendPropertyChanging();
			entity.Organization = this;
		}
		
		private void detach_Media(Media entity)
		{
			this.SendPropertyChanging();
			entity.Organization = null;
		}

		private void Initialize()
		{
			this._LogEvent = new EntitySet<LogEvent>(new Action<LogEvent>(this.attach_LogEvent), new Action<LogEvent>(this.detach_LogEvent));
			this._EventEntry = new EntitySet<EventEntry>(new Action<EventEntry>(this.attach_EventEntry), new Action<EventEntry>(this.detach_EventEntry));
			this._History = new EntitySet<History>(new Action<History>(this.attach_History), new Action<History>(this.detach_History));
			this._Media = new EntitySet<Media>(new Action<Media>(this.attach_Media), new Action<Media>(this.detach_Media));
		}

		[global::System.Runtime.Serialization.OnSerializing]
		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		public void OnSerializing(global::System.Runtime.Serialization.StreamingContext context)
		{
			this.serializing = true;
		}

		[global::System.Runtime.Serialization.OnSerialized]
		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		public void OnSerialized(global::System.Runtime.Serialization.StreamingContext context)
		{
			this.serializing = false;
		}
		[global::System.Runtime.Serialization.OnDeserializing()]
		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		public void OnDeserializing(global::System.Runtime.Serialization.StreamingContext context)
		{
			this.Initialize();
		}
		#endregion 
	}

	/// <summary>
	/// Description of the global history table, which allows to track all data modification that occurs in the database. It contains the object type, the date when the modification occur, 
	/// the user who made the modification and a version number.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.History")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class History : INotifyPropertyChanging, INotifyPropertyChanged
	{
        #region Attributes 

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private System.Guid _Id;

		private System.Guid _OrganizationId;

		private string _ObjectType;

		private System.DateTime _HistoryDate;

		private int _HistoryVersion;

		private System.Guid _ObjectPrimaryKey;

		private string _UserLogin;

		private EntityRef<Organization> _Organization;
		#endregion

        #region Constructors 

		public History()
		{
			this.Initialize();
		}

        #endregion 

        #region Public Properties 

		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 1)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Id", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				if ((this._Id != value))
				{
					this.SendPropertyChanging();
					this._Id = value;
					this.SendPropertyChanged("Id");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 2)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OrganizationId", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid OrganizationId
		{
			get
			{
				return this._OrganizationId;
			}
			set
			{
				if ((this._OrganizationId != value))
				{
					if (this._Organization.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._OrganizationId = value;
					this.SendPropertyChanged("OrganizationId");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 3)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ObjectType", DbType="NVarChar(128) NOT NULL", CanBeNull=false)]
		public string ObjectType
		{
			get
			{
				return this._ObjectType;
			}
			set
			{
				if ((this._ObjectType != value))
				{
					this.SendPropertyChanging();
					this._ObjectType = value;
					this.SendPropertyChanged("ObjectType");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 4)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HistoryDate", DbType="DateTime NOT NULL")]
		public System.DateTime HistoryDate
		{
			get
			{
				return this._HistoryDate;
			}
			set
			{
				if ((this._HistoryDate != value))
				{
					this.SendPropertyChanging();
					this._HistoryDate = value;
					this.SendPropertyChanged("HistoryDate");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HistoryVersion", DbType="Int NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 5)]
		public int HistoryVersion
		{
			get
			{
				return this._HistoryVersion;
			}
			set
			{
				if ((this._HistoryVersion != value))
				{
					this.SendPropertyChanging();
					this._HistoryVersion = value;
					this.SendPropertyChanged("HistoryVersion");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 6)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ObjectPrimaryKey", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ObjectPrimaryKey
		{
			get
			{
				return this._ObjectPrimaryKey;
			}
			set
			{
				if ((this._ObjectPrimaryKey != value))
				{
					this.SendPropertyChanging();
					this._ObjectPrimaryKey = value;
					this.SendPropertyChanged("ObjectPrimaryKey");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 7)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserLogin", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		public string UserLogin
		{
			get
			{
				return this._UserLogin;
			}
			set
			{
				if ((this._UserLogin != value))
				{
					this.SendPropertyChanging();
					this._UserLogin = value;
					this.SendPropertyChanged("UserLogin");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Organization_History", Storage="_Organization", ThisKey="OrganizationId", OtherKey="Id", IsForeignKey=true, DeleteRule="CASCADE", DeleteOnNull=true)]
		public Organization Organization
		{
			get
			{
				return this._Organization.Entity;
			}
			set
			{
				Organization previousValue = this._Organization.Entity;
				if (((previousValue != value) 
							|| (this._Organization.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Organization.Entity = null;
						previousValue.History.Remove(this);
					}
					this._Organization.Entity = value;
					if ((value != null))
					{
						value.History.Add(this);
						this._OrganizationId = value.Id;
					}
					else
					{
						this._OrganizationId = default(System.Guid);
					}
					this.SendPropertyChanged("Organization");
				}
			}
		}
		#endregion

        #region INotifyPropertyChanging and INotifyPropertyChanged Members 

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

        #region Methods

		private void Initialize()
		{
			this._Organization = default(EntityRef<Organization>);
		}

		[global::System.Runtime.Serialization.OnDeserializing()]
		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		public void OnDeserializing(global::System.Runtime.Serialization.StreamingContext context)
		{
			this.Initialize();
		}
		#endregion 
    }
}
#pragma warning restore 1591
