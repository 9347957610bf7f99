USE [master]
GO
CREATE DATABASE [cSurvey]
GO
USE [cSurvey]
GO
CREATE TABLE [dbo].[QUESTION] (
 [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
 [TYPE] nvarchar(255) NULL,
 [LABEL] nvarchar(255) NULL,
 [DESCRIPTION] nvarchar(255) NULL,
 [REQUIRED] nvarchar(255) NULL,
 [PENDING_DELETION] bit NULL DEFAULT 0,
 [IMAGE] nvarchar(255) NULL,
 [IMAGE_TYPE] nvarchar(255) NULL,
 [CHOICES] nvarchar(255) NULL
)
GO
CREATE TABLE [dbo].[SURVEY_CATEGORIES] (
 [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
 [ID_SURVEY] int NULL,
 [ID_CATEGORY] int NULL
)
GO
CREATE TABLE [dbo].[SURVEY] (
 [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
 [ID_AUTHOR] int NULL,
 [ID_EDITOR] int NULL,
 [DT_ACTIVATED] datetime NULL,
 [DT_CREATED] datetime NULL,
 [DT_EXPIRE] datetime NULL,
 [DT_MODIFIED] datetime NULL,
 [TITLE] nvarchar(255) NULL,
 [DESCRIPTION] nvarchar(255) NULL,
 [ACTIVE] nvarchar(255) NULL,
 [ANONYMOUS] nvarchar(255) NULL,
 [REP_ACCESSIBLE] nvarchar(255) NULL,
 [MESSAGE_BODY] nvarchar(255) NULL,
 [MESSAGE_SUBJECT] nvarchar(255) NULL,
 [EXPIRATION_TEXT] nvarchar(255) NULL,
 [PENDING_DELETION] bit NULL DEFAULT 0,
 [FREQUENCY_INCIDENT] nvarchar(255) NULL,
 [FREQUENCY_DAY] nvarchar(255) NULL,
 [DISPLAY_INC_NUMBER] bit NULL DEFAULT 0,
 [DISPLAY_INC_DT_CREATED] bit NULL DEFAULT 0,
 [DISPLAY_INC_DT_CLOSED] bit NULL DEFAULT 0,
 [DISPLAY_INC_DESC] bit NULL DEFAULT 0,
 [DISPLAY_INC_RES] bit NULL DEFAULT 0,
 [DISPLAY_INC_CUST_URL] bit NULL DEFAULT 0,
 [DISPLAY_INC_REP_URL] bit NULL DEFAULT 0,
 [DISPLAY_INC_FIELDS_ABOVE_SURVEY] bit NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[SURVEY_QUESTIONS] (
 [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
 [ID_SURVEY] int NULL,
 [ID_QUESTION] int NULL,
 [POS] int NULL
)
GO
CREATE TABLE [dbo].[REQUEST] (
 [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
 [ID_SURVEY] int NULL,
 [ID_RECIPIENT] int NULL,
 [ID_SENDER] int NULL,
 [UNID] nvarchar(255) NULL,
 [INCIDENT_NUMBER] nvarchar(255) NULL,
 [METHOD] nvarchar(255) NULL,
 [DT_SENT] datetime NULL,
 [PENDING_DELETION] bit NULL DEFAULT 0,
 [DT_SUBMITTED] datetime NULL
)
GO
CREATE TABLE [dbo].[RESPONSE] (
 [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
 [ID_REQUEST] int NULL,
 [ID_SURVEY] int NULL,
 [ID_QUESTION] int NULL,
 [RESPONSE] nvarchar(255) NULL,
 [DT_SUBMITTED] datetime NULL
)
GO
CREATE TABLE [dbo].[DB_VERSION] (
 [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
 [VERSION] nvarchar(32) NULL
)
GO
INSERT INTO [dbo].[DB_VERSION] ([VERSION]) VALUES (N'1.0.0.0')
GO
CREATE PROCEDURE [dbo].[DELETE_QUESTION]
@id int = NULL
AS
SET NOCOUNT ON
DELETE FROM [dbo].[QUESTION] WHERE [ID] = @id
GO
CREATE PROCEDURE [dbo].[DELETE_SURVEY]
@id int = NULL
AS
SET NOCOUNT ON
DELETE FROM [dbo].[SURVEY] WHERE [ID] = @id
GO
CREATE PROCEDURE [dbo].[GET_ALL_QUESTIONS]

AS
SET NOCOUNT ON
SELECT * FROM [dbo].[QUESTION]
GO
CREATE PROCEDURE [dbo].[GET_ALL_SURVEYS]

AS
SET NOCOUNT ON
SELECT * FROM [dbo].[SURVEY]
GO
CREATE PROCEDURE [dbo].[GET_AVAILABLE_SURVEYS_FOR_SENDING]

AS
SET NOCOUNT ON
SELECT * FROM [dbo].[SURVEY]
GO
CREATE PROCEDURE [dbo].[GET_IMAGE_FOR_QUESTION]
@questionID int = NULL
AS
SET NOCOUNT ON
SELECT * FROM [dbo].[QUESTION]
GO
CREATE PROCEDURE [dbo].[GET_LAST_SENT_SURVEY_DATE_FOR_CUSTOMER]
@surveyID int = NULL,
@customerID int = NULL,
@dateSent datetime = NULL OUTPUT
AS
SET NOCOUNT ON
SELECT * FROM [dbo].[SURVEY]
SET @dateSent = NULL
GO
CREATE PROCEDURE [dbo].[GET_QUESTIONS_FOR_SURVEY]
@idSurvey int = NULL
AS
SET NOCOUNT ON
SELECT * FROM [dbo].[QUESTION]
GO
CREATE PROCEDURE [dbo].[GET_QUESTIONS_RESPONSES_FOR_REQUEST]
@requestUNID uniqueidentifier = NULL
AS
SET NOCOUNT ON
SELECT * FROM [dbo].[QUESTION]
GO
CREATE PROCEDURE [dbo].[GET_QUESTION_DETAILS]
@id int = NULL
AS
SET NOCOUNT ON
SELECT * FROM [dbo].[QUESTION] WHERE (@id IS NULL OR [ID] = @id)
GO
CREATE PROCEDURE [dbo].[GET_SURVEY]
@id int = NULL,
@UNID uniqueidentifier = NULL
AS
SET NOCOUNT ON
SELECT * FROM [dbo].[SURVEY] WHERE (@id IS NULL OR [ID] = @id)
GO
CREATE PROCEDURE [dbo].[GET_SURVEYS_FOR_A_CATEGORY]

AS
SET NOCOUNT ON
SELECT * FROM [dbo].[SURVEY]
GO
CREATE PROCEDURE [dbo].[GET_SURVEY_RECIPIENT_EMAIL]
@recipientID int = NULL,
@emailAddress nvarchar(50) = NULL OUTPUT
AS
SET NOCOUNT ON
SELECT * FROM [dbo].[SURVEY]
SET @emailAddress = NULL
GO
CREATE PROCEDURE [dbo].[SAVE_QUESTION]
@image varbinary(max) = NULL,
@imageType nvarchar(255) = NULL,
@id int = NULL,
@type int = NULL,
@label nvarchar(255) = NULL,
@description nvarchar(255) = NULL,
@required bit = NULL,
@choices nvarchar(2048) = NULL
AS
SET NOCOUNT ON
IF @id IS NOT NULL AND @id > 0 AND EXISTS (SELECT 1 FROM [dbo].[QUESTION] WHERE ID = @id)
BEGIN
 UPDATE [dbo].[QUESTION] SET [IMAGE] = @image, [IMAGE_TYPE] = @imageType, [TYPE] = @type, [LABEL] = @label, [DESCRIPTION] = @description, [REQUIRED] = @required, [CHOICES] = @choices WHERE ID = @id
 RETURN @id
END
INSERT INTO [dbo].[QUESTION] ([IMAGE], [IMAGE_TYPE], [TYPE], [LABEL], [DESCRIPTION], [REQUIRED], [CHOICES]) VALUES (@image, @imageType, @type, @label, @description, @required, @choices)
RETURN SCOPE_IDENTITY()
GO
CREATE PROCEDURE [dbo].[SAVE_REQUEST]
@id int = NULL,
@idSurvey int = NULL,
@idRecipient int = NULL,
@idSender int = NULL,
@method int = NULL,
@UNID uniqueidentifier = NULL,
@incidentNumber varchar(10) = NULL,
@dtSent datetime = NULL,
@pendingDeletion bit = NULL
AS
SET NOCOUNT ON
IF @id IS NOT NULL AND @id > 0 AND EXISTS (SELECT 1 FROM [dbo].[REQUEST] WHERE ID = @id)
BEGIN
 UPDATE [dbo].[REQUEST] SET [ID_SURVEY] = @idSurvey, [ID_RECIPIENT] = @idRecipient, [ID_SENDER] = @idSender, [METHOD] = @method, [UNID] = @UNID, [INCIDENT_NUMBER] = @incidentNumber, [DT_SENT] = @dtSent, [PENDING_DELETION] = @pendingDeletion WHERE ID = @id
 RETURN 0
END
INSERT INTO [dbo].[REQUEST] ([ID_SURVEY], [ID_RECIPIENT], [ID_SENDER], [METHOD], [UNID], [INCIDENT_NUMBER], [DT_SENT], [PENDING_DELETION]) VALUES (@idSurvey, @idRecipient, @idSender, @method, @UNID, @incidentNumber, @dtSent, @pendingDeletion)
GO
CREATE PROCEDURE [dbo].[SAVE_RESPONSE]
@idRequest int = NULL,
@idSurvey int = NULL,
@idQuestion int = NULL,
@response nvarchar(2048) = NULL,
@dtSubmitted datetime = NULL
AS
SET NOCOUNT ON
INSERT INTO [dbo].[RESPONSE] ([ID_REQUEST], [ID_SURVEY], [ID_QUESTION], [RESPONSE], [DT_SUBMITTED]) VALUES (@idRequest, @idSurvey, @idQuestion, @response, @dtSubmitted)
GO
CREATE PROCEDURE [dbo].[SAVE_SURVEY]
@id int = NULL,
@authorID int = NULL,
@editorID int = NULL,
@dateCreated datetime = NULL,
@expiryDate datetime = NULL,
@modifyDate datetime = NULL,
@title nvarchar(256) = NULL,
@description nvarchar(1024) = NULL,
@active bit = NULL,
@anonymous bit = NULL,
@accessibleToRep bit = NULL,
@messageBody nvarchar(max) = NULL,
@messageSubject nvarchar(2048) = NULL,
@expirationText nvarchar(1024) = NULL,
@incidentFrequency int = NULL,
@dayFrequency int = NULL,
@surveyQuestionIDs nvarchar(1024) = NULL,
@categoryIDs nvarchar(256) = NULL,
@displayIncNumber bit = NULL,
@displayIncDateCreated bit = NULL,
@displayIncDateClosed bit = NULL,
@displayIncDescription bit = NULL,
@displayIncReslotion bit = NULL,
@displayIncCustUrl bit = NULL,
@displayIncRepUrl bit = NULL,
@displayIncFieldsAboveSurvey bit = NULL
AS
SET NOCOUNT ON
IF @id IS NOT NULL AND @id > 0 AND EXISTS (SELECT 1 FROM [dbo].[SURVEY] WHERE ID = @id)
BEGIN
 UPDATE [dbo].[SURVEY] SET [TITLE] = @title, [DESCRIPTION] = @description, [ACTIVE] = @active, [ANONYMOUS] = @anonymous, [MESSAGE_BODY] = @messageBody, [MESSAGE_SUBJECT] = @messageSubject, [EXPIRATION_TEXT] = @expirationText, [DISPLAY_INC_NUMBER] = @displayIncNumber, [DISPLAY_INC_CUST_URL] = @displayIncCustUrl, [DISPLAY_INC_REP_URL] = @displayIncRepUrl, [DISPLAY_INC_FIELDS_ABOVE_SURVEY] = @displayIncFieldsAboveSurvey WHERE ID = @id
 RETURN @id
END
INSERT INTO [dbo].[SURVEY] ([TITLE], [DESCRIPTION], [ACTIVE], [ANONYMOUS], [MESSAGE_BODY], [MESSAGE_SUBJECT], [EXPIRATION_TEXT], [DISPLAY_INC_NUMBER], [DISPLAY_INC_CUST_URL], [DISPLAY_INC_REP_URL], [DISPLAY_INC_FIELDS_ABOVE_SURVEY]) VALUES (@title, @description, @active, @anonymous, @messageBody, @messageSubject, @expirationText, @displayIncNumber, @displayIncCustUrl, @displayIncRepUrl, @displayIncFieldsAboveSurvey)
RETURN SCOPE_IDENTITY()
GO
CREATE PROCEDURE [dbo].[GET_DB_VERSION]
@DBVersion nvarchar(32) = NULL OUTPUT
AS
SET NOCOUNT ON
SELECT TOP 1 @DBVersion = [VERSION] FROM [dbo].[DB_VERSION] ORDER BY ID DESC
GO
