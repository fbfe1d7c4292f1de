-- What the start needs: one organization and the row of its data database. The licence check of
-- DirectAccess stays in force: this key opens nothing.
INSERT INTO QuaviRaInfra.Organization (Id, Name, DatabaseCnx, LicenseKey, StartUsageDate, EndUsageDate)
VALUES ('6f1c2a4e-0b7d-4c55-9a3e-2d8f7e1b5c90', 'QuaviRa', 'QuaviRaData', '0c6d1f0e-7a43-4b8e-a0a5-93c1e6f2d417', '2026-01-01', NULL);

INSERT INTO QuaviRaInfra.DataBaseConnectionStrings (ConnectionName, ConnectionString, ConnectionProvider)
VALUES ('QuaviRaData', 'Server=127.0.0.1;Port=3306;Database=QuaviRaData;User ID=quavira;Password=quavira', 'MySqlConnector');
