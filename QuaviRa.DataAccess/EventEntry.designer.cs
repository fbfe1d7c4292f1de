#pragma warning disable 1591

namespace QuaviRa.DataAccess
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System.Runtime.Serialization;
	using System;

	[global::System.Runtime.Serialization.DataContractAttribute()]
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.EventEntry")]
	public class EventEntry : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _Id;
		
		private System.Guid _OrganizationId;
		
		private System.DateTime _EventDate;
		
		private string _ObjectType;
		
		private string _EventType;
		
		private System.Nullable<System.Guid> _ObjectPrimarykey;
		
		private bool _IsExecuted;
		
		private System.Nullable<System.DateTime> _ExecuteDate;
		
		private System.Nullable<int> _ExecuteResultat;
		
		private string _ExecuteResultatMessage;
		
		private System.Nullable<bool> _IsStarted;
		
		private System.Nullable<System.DateTime> _StartedDate;
		
		private string _StartBy;
		
		private string _StartOn;
		
		private string _ProcessorInstance;
		
		private string _EventArgument;
		
		private EntityRef<Organization> _Organization;

		public EventEntry()
		{
			this.Initialize();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Id", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OrganizationId", DbType="UniqueIdentifier NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EventDate", DbType="DateTime NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		public System.DateTime EventDate
		{
			get
			{
				return this._EventDate;
			}
			set
			{
				if ((this._EventDate != value))
				{
					this.SendPropertyChanging();
					this._EventDate = value;
					this.SendPropertyChanged("EventDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ObjectType", DbType="NVarChar(128) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EventType", DbType="NVarChar(25) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
		public string EventType
		{
			get
			{
				return this._EventType;
			}
			set
			{
				if ((this._EventType != value))
				{
					this.SendPropertyChanging();
					this._EventType = value;
					this.SendPropertyChanged("EventType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ObjectPrimarykey", DbType="UniqueIdentifier")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
		public System.Nullable<System.Guid> ObjectPrimarykey
		{
			get
			{
				return this._ObjectPrimarykey;
			}
			set
			{
				if ((this._ObjectPrimarykey != value))
				{
					this.SendPropertyChanging();
					this._ObjectPrimarykey = value;
					this.SendPropertyChanged("ObjectPrimarykey");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsExecuted", DbType="Bit NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]
		public bool IsExecuted
		{
			get
			{
				return this._IsExecuted;
			}
			set
			{
				if ((this._IsExecuted != value))
				{
					this.SendPropertyChanging();
					this._IsExecuted = value;
					this.SendPropertyChanged("IsExecuted");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExecuteDate", DbType="DateTime")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8)]
		public System.Nullable<System.DateTime> ExecuteDate
		{
			get
			{
				return this._ExecuteDate;
			}
			set
			{
				if ((this._ExecuteDate != value))
				{
					this.SendPropertyChanging();
					this._ExecuteDate = value;
					this.SendPropertyChanged("ExecuteDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExecuteResultat", DbType="Int")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=9)]
		public System.Nullable<int> ExecuteResultat
		{
			get
			{
				return this._ExecuteResultat;
			}
			set
			{
				if ((this._ExecuteResultat != value))
				{
					this.SendPropertyChanging();
					this._ExecuteResultat = value;
					this.SendPropertyChanged("ExecuteResultat");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExecuteResultatMessage", DbType="NVarChar(MAX)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=10)]
		public string ExecuteResultatMessage
		{
			get
			{
				return this._ExecuteResultatMessage;
			}
			set
			{
				if ((this._ExecuteResultatMessage != value))
				{
					this.SendPropertyChanging();
					this._ExecuteResultatMessage = value;
					this.SendPropertyChanged("ExecuteResultatMessage");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsStarted", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=11)]
		public System.Nullable<bool> IsStarted
		{
			get
			{
				return this._IsStarted;
			}
			set
			{
				if ((this._IsStarted != value))
				{
					this.SendPropertyChanging();
					this._IsStarted = value;
					this.SendPropertyChanged("IsStarted");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StartedDate", DbType="DateTime")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=12)]
		public System.Nullable<System.DateTime> StartedDate
		{
			get
			{
				return this._StartedDate;
			}
			set
			{
				if ((this._StartedDate != value))
				{
					this.SendPropertyChanging();
					this._StartedDate = value;
					this.SendPropertyChanged("StartedDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StartBy", DbType="NVarChar(128)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=13)]
		public string StartBy
		{
			get
			{
				return this._StartBy;
			}
			set
			{
				if ((this._StartBy != value))
				{
					this.SendPropertyChanging();
					this._StartBy = value;
					this.SendPropertyChanged("StartBy");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StartOn", DbType="NVarChar(255)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=14)]
		public string StartOn
		{
			get
			{
				return this._StartOn;
			}
			set
			{
				if ((this._StartOn != value))
				{
					this.SendPropertyChanging();
					this._StartOn = value;
					this.SendPropertyChanged("StartOn");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProcessorInstance", DbType="NVarChar(255)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=15)]
		public string ProcessorInstance
		{
			get
			{
				return this._ProcessorInstance;
			}
			set
			{
				if ((this._ProcessorInstance != value))
				{
					this.SendPropertyChanging();
					this._ProcessorInstance = value;
					this.SendPropertyChanged("ProcessorInstance");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EventArgument", DbType="NVarChar(MAX)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=16)]
		public string EventArgument
		{
			get
			{
				return this._EventArgument;
			}
			set
			{
				if ((this._EventArgument != value))
				{
					this.SendPropertyChanging();
					this._EventArgument = value;
					this.SendPropertyChanged("EventArgument");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Organization_EventEntry", Storage="_Organization", ThisKey="OrganizationId", OtherKey="Id", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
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
						previousValue.EventEntry.Remove(this);
					}
					this._Organization.Entity = value;
					if ((value != null))
					{
						value.EventEntry.Add(this);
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
		
		private void Initialize()
		{
			this._Organization = default(EntityRef<Organization>);
		}
		
		[global::System.Runtime.Serialization.OnDeserializingAttribute()]
		[global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			Initialize();
		}
	}
}
#pragma warning restore 1591
