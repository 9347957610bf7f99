USE [master]
GO
CREATE DATABASE [cSupport_Workflow]
GO
USE [cSupport_Workflow]
GO
CREATE TABLE [dbo].[InstanceState] (
 [uidInstanceID] uniqueidentifier NOT NULL PRIMARY KEY,
 [state] varbinary(max) NULL,
 [status] int NULL,
 [unlocked] int NULL,
 [blocked] int NULL,
 [info] nvarchar(max) NULL,
 [modified] datetime NOT NULL DEFAULT GETUTCDATE(),
 [ownerID] uniqueidentifier NULL,
 [ownedUntil] datetime NULL,
 [nextTimer] datetime NULL
)
GO
CREATE TABLE [dbo].[CompletedScope] (
 [uidInstanceID] uniqueidentifier NOT NULL,
 [completedScopeID] uniqueidentifier NOT NULL PRIMARY KEY,
 [state] varbinary(max) NOT NULL,
 [modified] datetime NOT NULL DEFAULT GETUTCDATE()
)
GO
CREATE PROCEDURE [dbo].[InsertInstanceState]
@uidInstanceID uniqueidentifier, @state varbinary(max), @status int, @unlocked int, @blocked int, @info nvarchar(max),
@ownerID uniqueidentifier = NULL, @ownedUntil datetime = NULL, @nextTimer datetime, @result int OUTPUT, @currentOwnerID uniqueidentifier OUTPUT
AS
SET NOCOUNT ON
SET @result = 0
SET @currentOwnerID = @ownerID
DECLARE @now datetime
SET @now = GETUTCDATE()
IF @status = 1 OR @status = 3
BEGIN
 DELETE FROM [dbo].[InstanceState] WHERE uidInstanceID = @uidInstanceID AND ((ownerID = @ownerID AND ownedUntil >= @now) OR (ownerID IS NULL AND @ownerID IS NULL))
 IF @@ROWCOUNT = 0
 BEGIN
  SET @currentOwnerID = NULL
  SELECT @currentOwnerID = ownerID FROM [dbo].[InstanceState] WHERE uidInstanceID = @uidInstanceID
  IF @currentOwnerID IS NOT NULL SET @result = -2
 END
 ELSE
  DELETE FROM [dbo].[CompletedScope] WHERE uidInstanceID = @uidInstanceID
 RETURN
END
IF NOT EXISTS (SELECT 1 FROM [dbo].[InstanceState] WHERE uidInstanceID = @uidInstanceID)
BEGIN
 IF @unlocked = 0
  INSERT INTO [dbo].[InstanceState] (uidInstanceID, state, status, unlocked, blocked, info, modified, ownerID, ownedUntil, nextTimer)
  VALUES (@uidInstanceID, @state, @status, @unlocked, @blocked, @info, @now, @ownerID, @ownedUntil, @nextTimer)
 ELSE
  INSERT INTO [dbo].[InstanceState] (uidInstanceID, state, status, unlocked, blocked, info, modified, nextTimer)
  VALUES (@uidInstanceID, @state, @status, @unlocked, @blocked, @info, @now, @nextTimer)
 RETURN
END
IF EXISTS (SELECT 1 FROM [dbo].[InstanceState] WHERE uidInstanceID = @uidInstanceID AND ownerID IS NOT NULL AND ownerID <> ISNULL(@ownerID, '00000000-0000-0000-0000-000000000000') AND ownedUntil >= @now)
BEGIN
 SELECT @currentOwnerID = ownerID FROM [dbo].[InstanceState] WHERE uidInstanceID = @uidInstanceID
 SET @result = -2
 RETURN
END
IF @unlocked = 0
 UPDATE [dbo].[InstanceState] SET state = @state, status = @status, unlocked = @unlocked, blocked = @blocked, info = @info, modified = @now, ownerID = @ownerID, ownedUntil = @ownedUntil, nextTimer = @nextTimer WHERE uidInstanceID = @uidInstanceID
ELSE
 UPDATE [dbo].[InstanceState] SET state = @state, status = @status, unlocked = @unlocked, blocked = @blocked, info = @info, modified = @now, ownerID = NULL, ownedUntil = NULL, nextTimer = @nextTimer WHERE uidInstanceID = @uidInstanceID
GO
CREATE PROCEDURE [dbo].[RetrieveInstanceState]
@uidInstanceID uniqueidentifier, @ownerID uniqueidentifier = NULL, @ownedUntil datetime = NULL, @result int OUTPUT, @currentOwnerID uniqueidentifier OUTPUT
AS
SET NOCOUNT ON
SET @result = 0
SET @currentOwnerID = NULL
DECLARE @now datetime
SET @now = GETUTCDATE()
IF @ownerID IS NOT NULL
BEGIN
 UPDATE [dbo].[InstanceState] SET ownerID = @ownerID, ownedUntil = @ownedUntil
 WHERE uidInstanceID = @uidInstanceID AND (ownerID = @ownerID OR ownerID IS NULL OR ownedUntil < @now)
 IF @@ROWCOUNT = 0
 BEGIN
  SELECT @currentOwnerID = ownerID FROM [dbo].[InstanceState] WHERE uidInstanceID = @uidInstanceID
  IF @currentOwnerID IS NULL SET @result = -1 ELSE SET @result = -2
  RETURN
 END
END
SELECT state FROM [dbo].[InstanceState] WHERE uidInstanceID = @uidInstanceID
SET @result = @@ROWCOUNT
IF @result = 0 SET @result = -1
GO
CREATE PROCEDURE [dbo].[UnlockInstanceState]
@uidInstanceID uniqueidentifier, @ownerID uniqueidentifier = NULL
AS
SET NOCOUNT ON
UPDATE [dbo].[InstanceState] SET ownerID = NULL, ownedUntil = NULL WHERE uidInstanceID = @uidInstanceID AND ((ownerID = @ownerID AND ownedUntil >= GETUTCDATE()) OR (ownerID IS NULL AND @ownerID IS NULL))
GO
CREATE PROCEDURE [dbo].[RetrieveNonblockingInstanceStateIds]
@ownerID uniqueidentifier = NULL, @ownedUntil datetime = NULL, @now datetime
AS
SET NOCOUNT ON
UPDATE [dbo].[InstanceState] SET ownerID = @ownerID, ownedUntil = @ownedUntil
WHERE blocked = 0 AND status NOT IN (1, 2, 3) AND (ownerID IS NULL OR ownedUntil < @now)
SELECT uidInstanceID FROM [dbo].[InstanceState] WHERE blocked = 0 AND status NOT IN (1, 2, 3) AND ownerID = @ownerID
GO
CREATE PROCEDURE [dbo].[RetrieveANonblockingInstanceStateId]
@ownerID uniqueidentifier = NULL, @ownedUntil datetime = NULL, @uidInstanceID uniqueidentifier = NULL OUTPUT, @found bit = NULL OUTPUT
AS
SET NOCOUNT ON
SET @found = 0
SET @uidInstanceID = NULL
SELECT TOP 1 @uidInstanceID = uidInstanceID FROM [dbo].[InstanceState] WHERE blocked = 0 AND status NOT IN (1, 2, 3) AND (ownerID IS NULL OR ownedUntil < GETUTCDATE())
IF @uidInstanceID IS NOT NULL
BEGIN
 UPDATE [dbo].[InstanceState] SET ownerID = @ownerID, ownedUntil = @ownedUntil WHERE uidInstanceID = @uidInstanceID
 SET @found = 1
END
GO
CREATE PROCEDURE [dbo].[RetrieveExpiredTimerIds]
@ownerID uniqueidentifier = NULL, @ownedUntil datetime = NULL, @now datetime
AS
SET NOCOUNT ON
SELECT uidInstanceID FROM [dbo].[InstanceState] WHERE nextTimer < @now AND status <> 1 AND status <> 3 AND status <> 2 AND ((unlocked = 1 AND ownerID IS NULL) OR ownedUntil < GETUTCDATE())
GO
CREATE PROCEDURE [dbo].[RetrieveAllInstanceDescriptions]
AS
SET NOCOUNT ON
SELECT uidInstanceID, status, blocked, info, nextTimer FROM [dbo].[InstanceState]
GO
CREATE PROCEDURE [dbo].[InsertCompletedScope]
@instanceID uniqueidentifier, @completedScopeID uniqueidentifier, @state varbinary(max)
AS
SET NOCOUNT ON
UPDATE [dbo].[CompletedScope] SET state = @state, modified = GETUTCDATE() WHERE completedScopeID = @completedScopeID
IF @@ROWCOUNT = 0
 INSERT INTO [dbo].[CompletedScope] (uidInstanceID, completedScopeID, state, modified) VALUES (@instanceID, @completedScopeID, @state, GETUTCDATE())
GO
CREATE PROCEDURE [dbo].[RetrieveCompletedScope]
@completedScopeID uniqueidentifier, @result int OUTPUT
AS
SET NOCOUNT ON
SELECT state FROM [dbo].[CompletedScope] WHERE completedScopeID = @completedScopeID
SET @result = @@ROWCOUNT
GO
CREATE PROCEDURE [dbo].[DeleteCompletedScope]
@completedScopeID uniqueidentifier
AS
SET NOCOUNT ON
DELETE FROM [dbo].[CompletedScope] WHERE completedScopeID = @completedScopeID
GO
