IF EXISTS (SELECT name FROM master.dbo.sysdatabases WHERE name IN (N'cSupport', N'cSupport_Archive', N'cSurvey', N'cAsset', N'cSupport_Workflow'))
 RAISERROR('The c.Support databases already exist on this server.', 16, 1)
