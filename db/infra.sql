-- Infra database: the tables of the LINQ to SQL mapping of QuaviRa.DataAccess (DbInfraDataContext) and its
-- stored procedures, for MariaDB. Guid CHAR(36), bool TINYINT(1), DateTime DATETIME(6), NVarChar VARCHAR(n).
CREATE TABLE Organization (
  Id CHAR(36) CHARACTER SET ascii NOT NULL PRIMARY KEY,
  Name VARCHAR(128) NOT NULL,
  DatabaseCnx VARCHAR(128) NOT NULL,
  LicenseKey VARCHAR(128) NOT NULL,
  StartUsageDate DATETIME(6) NOT NULL,
  EndUsageDate DATETIME(6) NULL,
  LogoFile VARCHAR(255) NULL,
  SkinPath VARCHAR(255) NULL,
  CompanyName VARCHAR(500) NULL,
  CompanyInfo VARCHAR(500) NULL,
  Address1 LONGTEXT NULL,
  Address2 LONGTEXT NULL,
  ZipCode VARCHAR(50) NULL,
  City VARCHAR(255) NULL,
  Country VARCHAR(500) NULL,
  SalesPhone VARCHAR(500) NULL,
  SupportPhone VARCHAR(500) NULL,
  SalesEmail VARCHAR(500) NULL,
  SupportEmail VARCHAR(500) NULL,
  WebSite VARCHAR(128) NULL
);

CREATE TABLE LogEvent (
  Id CHAR(36) CHARACTER SET ascii NOT NULL PRIMARY KEY,
  OrganizationId CHAR(36) CHARACTER SET ascii NOT NULL,
  EventDate DATETIME(6) NOT NULL,
  EventSource VARCHAR(128) NOT NULL,
  EventLevel INT NOT NULL,
  EventSubject VARCHAR(500) NOT NULL,
  EventMessage LONGTEXT NOT NULL
);

CREATE TABLE EventEntry (
  Id CHAR(36) CHARACTER SET ascii NOT NULL PRIMARY KEY,
  OrganizationId CHAR(36) CHARACTER SET ascii NOT NULL,
  EventDate DATETIME(6) NOT NULL,
  ObjectType VARCHAR(128) NOT NULL,
  EventType VARCHAR(25) NOT NULL,
  ObjectPrimarykey CHAR(36) CHARACTER SET ascii NULL,
  IsExecuted TINYINT(1) NOT NULL,
  ExecuteDate DATETIME(6) NULL,
  ExecuteResultat INT NULL,
  ExecuteResultatMessage LONGTEXT NULL,
  IsStarted TINYINT(1) NULL,
  StartedDate DATETIME(6) NULL,
  StartBy VARCHAR(128) NULL,
  StartOn VARCHAR(255) NULL,
  ProcessorInstance VARCHAR(255) NULL,
  EventArgument LONGTEXT NULL
);

CREATE TABLE History (
  Id CHAR(36) CHARACTER SET ascii NOT NULL PRIMARY KEY,
  OrganizationId CHAR(36) CHARACTER SET ascii NOT NULL,
  ObjectType VARCHAR(128) NOT NULL,
  HistoryDate DATETIME(6) NOT NULL,
  HistoryVersion INT NOT NULL,
  ObjectPrimaryKey CHAR(36) CHARACTER SET ascii NOT NULL,
  UserLogin VARCHAR(255) NOT NULL
);

CREATE TABLE Media (
  Id CHAR(36) CHARACTER SET ascii NOT NULL PRIMARY KEY,
  OrganizationId CHAR(36) CHARACTER SET ascii NOT NULL,
  MediaType VARCHAR(128) NOT NULL,
  MediaKey VARCHAR(255) NOT NULL,
  MediaContent LONGBLOB NULL
);

CREATE TABLE Translation_Language (
  Id CHAR(36) CHARACTER SET ascii NOT NULL PRIMARY KEY,
  LanguageCode VARCHAR(10) NOT NULL
);

CREATE TABLE Interface_Translation (
  Id CHAR(36) CHARACTER SET ascii NOT NULL PRIMARY KEY,
  ApplicationName VARCHAR(128) NOT NULL,
  LanguageId CHAR(36) CHARACTER SET ascii NOT NULL
);

CREATE TABLE DataBaseConnectionStrings (
  ConnectionName VARCHAR(128) NOT NULL PRIMARY KEY,
  ConnectionString LONGTEXT NOT NULL,
  ConnectionProvider VARCHAR(255) NOT NULL
);

-- For each object type and key, its History row of highest version.
CREATE PROCEDURE PRC_Get_History_LastVersion()
  SELECT h.* FROM History h
  WHERE h.HistoryVersion = (SELECT MAX(l.HistoryVersion) FROM History l
                            WHERE l.ObjectType = h.ObjectType AND l.ObjectPrimaryKey = h.ObjectPrimaryKey);

CREATE PROCEDURE PRC_PURGE_HISTORY()
  DELETE FROM History;

CREATE PROCEDURE PRC_PURGE_LOGGING()
  DELETE FROM LogEvent;
