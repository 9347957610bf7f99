USE [master]
GO
IF EXISTS (SELECT name FROM dbo.sysdatabases WHERE name = N'cSupport_Workflow')
 DROP DATABASE [cSupport_Workflow]
GO
IF EXISTS (SELECT name FROM dbo.sysdatabases WHERE name = N'cSupport')
 DROP DATABASE [cSupport]
GO
IF EXISTS (SELECT name FROM dbo.sysdatabases WHERE name = N'cSurvey')
 DROP DATABASE [cSurvey]
GO
IF EXISTS (SELECT name FROM dbo.sysdatabases WHERE name = N'cAsset')
 DROP DATABASE [cAsset]
GO
IF EXISTS (SELECT name FROM dbo.sysdatabases WHERE name = N'cSupport_Archive')
 DROP DATABASE [cSupport_Archive]
GO
