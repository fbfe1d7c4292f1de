-- Data database of an organization: the tables that the security and accounting rules write and read,
-- with the columns of their models, and the views of the accounts and books with their totals.
-- Guid CHAR(36), bool TINYINT(1), money DECIMAL(18,2), DateTime DATETIME(6).
CREATE TABLE Users (
  Id CHAR(36) CHARACTER SET ascii NOT NULL PRIMARY KEY,
  Name VARCHAR(255) NULL,
  Email VARCHAR(255) NULL,
  Login VARCHAR(255) NULL,
  Password VARCHAR(255) NULL,
  IsLocked TINYINT(1) NOT NULL,
  LockedDate DATETIME(6) NULL,
  LastLoginDate DATETIME(6) NULL,
  IsLogged TINYINT(1) NOT NULL,
  LogginOnMachine VARCHAR(255) NULL,
  LoginBadPasswordAttempted INT NOT NULL,
  PasswordQuestion VARCHAR(500) NULL,
  PasswordQuestionAnswer VARCHAR(500) NULL,
  Comment VARCHAR(1000) NULL,
  IsApproved TINYINT(1) NOT NULL,
  CreateDate DATETIME(6) NOT NULL,
  LastActivityDate DATETIME(6) NULL,
  LastPasswordChanged DATETIME(6) NULL,
  LastLockOutDate DATETIME(6) NULL
);

CREATE TABLE Roles (
  Id CHAR(36) CHARACTER SET ascii NOT NULL PRIMARY KEY,
  Name VARCHAR(255) NULL,
  Description VARCHAR(1000) NULL
);

CREATE TABLE UserRoles (
  Id CHAR(36) CHARACTER SET ascii NOT NULL PRIMARY KEY,
  UserId CHAR(36) CHARACTER SET ascii NOT NULL,
  RoleId CHAR(36) CHARACTER SET ascii NOT NULL
);

CREATE TABLE Rules (
  Id CHAR(36) CHARACTER SET ascii NOT NULL PRIMARY KEY,
  RuleName VARCHAR(255) NULL,
  RuleDescription VARCHAR(1000) NULL
);

CREATE TABLE RoleRules (
  Id CHAR(36) CHARACTER SET ascii NOT NULL PRIMARY KEY,
  RoleId CHAR(36) CHARACTER SET ascii NOT NULL,
  RuleId CHAR(36) CHARACTER SET ascii NOT NULL
);

CREATE TABLE Accounting_Account (
  Id CHAR(36) CHARACTER SET ascii NOT NULL PRIMARY KEY,
  Numero VARCHAR(50) NULL,
  Label VARCHAR(255) NULL,
  IsContactAccount TINYINT(1) NOT NULL,
  IsProductAccount TINYINT(1) NOT NULL,
  IsVTAAccount TINYINT(1) NOT NULL
);

CREATE TABLE Accounting_Book (
  Id CHAR(36) CHARACTER SET ascii NOT NULL PRIMARY KEY,
  Name VARCHAR(255) NULL,
  Description VARCHAR(1000) NULL
);

CREATE TABLE Accounting_BookAccount (
  Id CHAR(36) CHARACTER SET ascii NOT NULL PRIMARY KEY,
  BookId CHAR(36) CHARACTER SET ascii NOT NULL,
  AccountId CHAR(36) CHARACTER SET ascii NOT NULL,
  Section VARCHAR(255) NULL,
  Line INT NOT NULL
);

CREATE TABLE Accounting_EntryGuide (
  Id CHAR(36) CHARACTER SET ascii NOT NULL PRIMARY KEY,
  BookId CHAR(36) CHARACTER SET ascii NOT NULL,
  Name VARCHAR(255) NULL,
  Description VARCHAR(1000) NULL,
  IsRequiredFile TINYINT(1) NOT NULL,
  EntryCode VARCHAR(50) NULL,
  EventType VARCHAR(255) NULL,
  ProductType VARCHAR(255) NULL,
  ContactCategory VARCHAR(255) NULL
);

CREATE TABLE Accounting_EntryGuideLine (
  Id CHAR(36) CHARACTER SET ascii NOT NULL PRIMARY KEY,
  GuideId CHAR(36) CHARACTER SET ascii NOT NULL,
  AccountId CHAR(36) CHARACTER SET ascii NOT NULL,
  LineNumber INT NOT NULL,
  AmmountType VARCHAR(255) NULL,
  AmmountDirection VARCHAR(1) NULL
);

CREATE TABLE Accounting_Entry (
  Id CHAR(36) CHARACTER SET ascii NOT NULL PRIMARY KEY,
  EntryDate DATETIME(6) NOT NULL,
  GuideId CHAR(36) CHARACTER SET ascii NULL,
  Name VARCHAR(255) NULL,
  Description VARCHAR(1000) NULL,
  AttachedFile VARCHAR(1000) NULL,
  EventType VARCHAR(255) NULL,
  ProductType VARCHAR(255) NULL,
  ContactCategory VARCHAR(255) NULL,
  IsValid TINYINT(1) NOT NULL,
  ValidateDate DATETIME(6) NULL,
  ValidateBy VARCHAR(255) NULL
);

CREATE TABLE Accounting_EntryLine (
  Id CHAR(36) CHARACTER SET ascii NOT NULL PRIMARY KEY,
  LineNumber INT NOT NULL,
  EntryId CHAR(36) CHARACTER SET ascii NOT NULL,
  AccountId CHAR(36) CHARACTER SET ascii NOT NULL,
  Amount DECIMAL(18,2) NOT NULL,
  AmountDirection VARCHAR(1) NULL
);

-- Lines of validated entries, the debits (D) and the credits (C) apart.
CREATE VIEW VW_Accounting_ValidLine AS
  SELECT l.AccountId, l.EntryId, l.AmountDirection, l.Amount
  FROM Accounting_EntryLine l JOIN Accounting_Entry e ON e.Id = l.EntryId
  WHERE e.IsValid = 1;

CREATE VIEW VW_Accounting_Account AS
  SELECT a.Id, a.Numero, a.Label, a.IsContactAccount, a.IsProductAccount, a.IsVTAAccount,
    CAST((SELECT COALESCE(SUM(v.Amount), 0) FROM VW_Accounting_ValidLine v
          WHERE v.AccountId = a.Id AND v.AmountDirection = 'D') AS DECIMAL(18,2)) AS TotalD,
    CAST((SELECT COALESCE(SUM(v.Amount), 0) FROM VW_Accounting_ValidLine v
          WHERE v.AccountId = a.Id AND v.AmountDirection = 'C') AS DECIMAL(18,2)) AS TotalC
  FROM Accounting_Account a;

-- A book holds the entries that have lines on its accounts; its totals count only the lines on its accounts.
-- FLOOR(CAST(... AS DECIMAL(9,0))) gives an INT column, as BookModel.EntryCount is (a COUNT is a BIGINT).
CREATE VIEW VW_AccountingBook AS
  SELECT b.Id, b.Name, b.Description,
    CAST((SELECT COALESCE(SUM(v.Amount), 0) FROM VW_Accounting_ValidLine v
          WHERE v.AmountDirection = 'D'
            AND v.AccountId IN (SELECT ba.AccountId FROM Accounting_BookAccount ba WHERE ba.BookId = b.Id)) AS DECIMAL(18,2)) AS TotalD,
    CAST((SELECT COALESCE(SUM(v.Amount), 0) FROM VW_Accounting_ValidLine v
          WHERE v.AmountDirection = 'C'
            AND v.AccountId IN (SELECT ba.AccountId FROM Accounting_BookAccount ba WHERE ba.BookId = b.Id)) AS DECIMAL(18,2)) AS TotalC,
    FLOOR(CAST((SELECT COUNT(DISTINCT l.EntryId) FROM Accounting_EntryLine l
          WHERE l.AccountId IN (SELECT ba.AccountId FROM Accounting_BookAccount ba WHERE ba.BookId = b.Id)) AS DECIMAL(9,0))) AS EntryCount
  FROM Accounting_Book b;

-- An account as it stands in a book; its totals count the lines of validated entries on that account.
CREATE VIEW VW_Accounting_BookAccount AS
  SELECT ba.Id, ba.Section, ba.Line, ba.AccountId, a.Numero, a.Label AS AccountName,
    a.IsContactAccount, a.IsProductAccount, ba.BookId, b.Name AS BookName, b.Description AS BookDescription,
    a.TotalD, a.TotalC
  FROM Accounting_BookAccount ba
  JOIN VW_Accounting_Account a ON a.Id = ba.AccountId
  JOIN Accounting_Book b ON b.Id = ba.BookId;
