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
 [REQUIRED] bit NULL DEFAULT 0,
 [PENDING_DELETION] bit NULL DEFAULT 0,
 [IMAGE] varbinary(max) NULL,
 [IMAGE_TYPE] nvarchar(255) NULL,
 [CHOICES] nvarchar(2048) NULL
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
 [TITLE] nvarchar(256) NULL,
 [DESCRIPTION] nvarchar(1024) NULL,
 [ACTIVE] bit NULL DEFAULT 0,
 [ANONYMOUS] bit NULL DEFAULT 0,
 [REP_ACCESSIBLE] bit NULL DEFAULT 0,
 [MESSAGE_BODY] nvarchar(max) NULL,
 [MESSAGE_SUBJECT] nvarchar(2048) NULL,
 [EXPIRATION_TEXT] nvarchar(1024) NULL,
 [PENDING_DELETION] bit NULL DEFAULT 0,
 [FREQUENCY_INCIDENT] int NULL,
 [FREQUENCY_DAY] int NULL,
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
 [RESPONSE] nvarchar(2048) NULL,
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
-- A survey that was sent or answered, and a question that a survey or a response holds, are kept; a survey's questions
-- and categories go with it.
ALTER TABLE [dbo].[REQUEST] ADD CONSTRAINT [FK_REQUEST_ID_SURVEY] FOREIGN KEY ([ID_SURVEY]) REFERENCES [dbo].[SURVEY] ([ID])
GO
ALTER TABLE [dbo].[RESPONSE] ADD CONSTRAINT [FK_RESPONSE_ID_SURVEY] FOREIGN KEY ([ID_SURVEY]) REFERENCES [dbo].[SURVEY] ([ID])
GO
ALTER TABLE [dbo].[SURVEY_QUESTIONS] ADD CONSTRAINT [FK_SURVEY_QUESTIONS_ID_SURVEY] FOREIGN KEY ([ID_SURVEY]) REFERENCES [dbo].[SURVEY] ([ID]) ON DELETE CASCADE
GO
ALTER TABLE [dbo].[SURVEY_CATEGORIES] ADD CONSTRAINT [FK_SURVEY_CATEGORIES_ID_SURVEY] FOREIGN KEY ([ID_SURVEY]) REFERENCES [dbo].[SURVEY] ([ID]) ON DELETE CASCADE
GO
ALTER TABLE [dbo].[SURVEY_QUESTIONS] ADD CONSTRAINT [FK_SURVEY_QUESTIONS_ID_QUESTION] FOREIGN KEY ([ID_QUESTION]) REFERENCES [dbo].[QUESTION] ([ID])
GO
ALTER TABLE [dbo].[RESPONSE] ADD CONSTRAINT [FK_RESPONSE_ID_QUESTION] FOREIGN KEY ([ID_QUESTION]) REFERENCES [dbo].[QUESTION] ([ID])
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
SELECT [ID], [TYPE], [LABEL], [DESCRIPTION], [REQUIRED], [PENDING_DELETION], [IMAGE_TYPE], [CHOICES] FROM [dbo].[QUESTION] WHERE ISNULL([PENDING_DELETION], 0) = 0 ORDER BY [LABEL]
GO
CREATE PROCEDURE [dbo].[GET_ALL_SURVEYS]

AS
SET NOCOUNT ON
SELECT * FROM [dbo].[SURVEY] WHERE ISNULL([PENDING_DELETION], 0) = 0 ORDER BY [TITLE]
GO
CREATE PROCEDURE [dbo].[GET_AVAILABLE_SURVEYS_FOR_SENDING]

AS
SET NOCOUNT ON
-- The surveys due for sending: active, not being deleted, activated by now and not yet expired.
SELECT * FROM [dbo].[SURVEY]
WHERE [ACTIVE] = 1 AND ISNULL([PENDING_DELETION], 0) = 0
 AND [DT_ACTIVATED] IS NOT NULL AND [DT_ACTIVATED] <= GETDATE()
 AND ([DT_EXPIRE] IS NULL OR [DT_EXPIRE] > GETDATE())
ORDER BY [ID]
GO
CREATE PROCEDURE [dbo].[GET_IMAGE_FOR_QUESTION]
@questionID int = NULL
AS
SET NOCOUNT ON
SELECT [ID], [IMAGE], [IMAGE_TYPE] FROM [dbo].[QUESTION] WHERE [ID] = @questionID
GO
CREATE PROCEDURE [dbo].[GET_LAST_SENT_SURVEY_DATE_FOR_CUSTOMER]
@surveyID int = NULL,
@customerID int = NULL,
@dateSent datetime = NULL OUTPUT
AS
SET NOCOUNT ON
-- When this survey was last sent to this customer; NULL when never.
SELECT @dateSent = MAX([DT_SENT]) FROM [dbo].[REQUEST]
WHERE [ID_SURVEY] = @surveyID AND [ID_RECIPIENT] = @customerID AND ISNULL([PENDING_DELETION], 0) = 0
GO
CREATE PROCEDURE [dbo].[GET_QUESTIONS_FOR_SURVEY]
@idSurvey int = NULL
AS
SET NOCOUNT ON
-- The survey's questions in their order.
SELECT q.[ID], q.[TYPE], q.[LABEL], q.[DESCRIPTION], q.[REQUIRED], q.[IMAGE_TYPE], q.[CHOICES], sq.[POS]
FROM [dbo].[SURVEY_QUESTIONS] AS sq
INNER JOIN [dbo].[QUESTION] AS q ON q.[ID] = sq.[ID_QUESTION]
WHERE sq.[ID_SURVEY] = @idSurvey
ORDER BY sq.[POS], sq.[ID]
GO
CREATE PROCEDURE [dbo].[GET_QUESTIONS_RESPONSES_FOR_REQUEST]
@requestUNID uniqueidentifier = NULL
AS
SET NOCOUNT ON
-- The request's survey questions in order, each with the answer given to it (RESPONSE, NULL when
-- unanswered). REQUEST.UNID holds the GUID as text, with or without braces.
DECLARE @requestId int
DECLARE @surveyId int
SELECT TOP 1 @requestId = [ID], @surveyId = [ID_SURVEY] FROM [dbo].[REQUEST]
WHERE LOWER(REPLACE(REPLACE([UNID], N'{', N''), N'}', N'')) = LOWER(CAST(@requestUNID AS nvarchar(36)))
ORDER BY [ID]
SELECT q.[ID], q.[TYPE], q.[LABEL], q.[DESCRIPTION], q.[REQUIRED], q.[CHOICES], sq.[POS],
 r.[RESPONSE], r.[DT_SUBMITTED], @requestId AS [ID_REQUEST], @surveyId AS [ID_SURVEY]
FROM [dbo].[SURVEY_QUESTIONS] AS sq
INNER JOIN [dbo].[QUESTION] AS q ON q.[ID] = sq.[ID_QUESTION]
LEFT OUTER JOIN [dbo].[RESPONSE] AS r ON r.[ID_REQUEST] = @requestId AND r.[ID_QUESTION] = q.[ID]
WHERE sq.[ID_SURVEY] = @surveyId
ORDER BY sq.[POS], sq.[ID]
GO
CREATE PROCEDURE [dbo].[GET_QUESTION_DETAILS]
@id int = NULL
AS
SET NOCOUNT ON
-- The question, then whether answers (1) and surveys (1) use it, as the question dialog reads them.
SELECT * FROM [dbo].[QUESTION] WHERE (@id IS NULL OR [ID] = @id)
SELECT CASE WHEN EXISTS (SELECT 1 FROM [dbo].[RESPONSE] WHERE [ID_QUESTION] = @id) THEN 1 ELSE 0 END AS [USED_IN_RESPONSE]
SELECT CASE WHEN EXISTS (SELECT 1 FROM [dbo].[SURVEY_QUESTIONS] WHERE [ID_QUESTION] = @id) THEN 1 ELSE 0 END AS [USED_IN_SURVEY]
GO
CREATE PROCEDURE [dbo].[GET_SURVEY]
@id int = NULL,
@UNID uniqueidentifier = NULL
AS
SET NOCOUNT ON
-- The survey with the names of the reps who made it and last changed it, then its questions in their order and its
-- categories, as the survey dialog shows them.
SELECT s.*, LTRIM(ISNULL(author.[FNAME], N'') + N' ' + ISNULL(author.[LNAME], N'')) AS [AUTHOR_NAME], LTRIM(ISNULL(editor.[FNAME], N'') + N' ' + ISNULL(editor.[LNAME], N'')) AS [EDITOR_NAME]
FROM [dbo].[SURVEY] AS s
LEFT OUTER JOIN [cSupport].[dbo].[REPS] AS author ON author.[ID] = s.[ID_AUTHOR]
LEFT OUTER JOIN [cSupport].[dbo].[REPS] AS editor ON editor.[ID] = s.[ID_EDITOR]
WHERE (@id IS NULL OR s.[ID] = @id)
SELECT q.[ID], q.[LABEL] FROM [dbo].[SURVEY_QUESTIONS] AS sq INNER JOIN [dbo].[QUESTION] AS q ON q.[ID] = sq.[ID_QUESTION] WHERE sq.[ID_SURVEY] = @id ORDER BY sq.[POS]
SELECT [ID_CATEGORY] FROM [dbo].[SURVEY_CATEGORIES] WHERE [ID_SURVEY] = @id
GO
CREATE PROCEDURE [dbo].[GET_SURVEYS_FOR_A_CATEGORY]
@catID1 int = NULL,
@catID2 int = NULL,
@catID3 int = NULL,
@catID4 int = NULL,
@catID5 int = NULL,
@catID6 int = NULL,
@catID7 int = NULL,
@catID8 int = NULL,
@catID9 int = NULL,
@catID10 int = NULL
AS
SET NOCOUNT ON
-- The surveys (not being deleted) tied to the category or any of its ancestors (@catID1 the
-- top of the ancestry, down to the category itself).
SELECT s.* FROM [dbo].[SURVEY] AS s
WHERE ISNULL(s.[PENDING_DELETION], 0) = 0
 AND s.[ID] IN (SELECT sc.[ID_SURVEY] FROM [dbo].[SURVEY_CATEGORIES] AS sc
  WHERE sc.[ID_CATEGORY] IN (@catID1, @catID2, @catID3, @catID4, @catID5, @catID6, @catID7, @catID8, @catID9, @catID10))
ORDER BY s.[TITLE]
GO
CREATE PROCEDURE [dbo].[GET_SURVEY_RECIPIENT_EMAIL]
@recipientID int = NULL,
@emailAddress nvarchar(255) = NULL OUTPUT
AS
SET NOCOUNT ON
-- The customer's e-mail address; an empty string (nothing is sent) when there is none.
SET @emailAddress = N''
SELECT @emailAddress = ISNULL(LTRIM(RTRIM([EMAIL])), N'') FROM [cSupport].[dbo].[CUSTOMERS] WHERE [ID] = @recipientID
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
-- Another survey with the same title: -10001, which SurveyProxyService turns into a duplicate error.
IF EXISTS (SELECT 1 FROM [dbo].[SURVEY] WHERE LOWER([TITLE]) = LOWER(@title) AND [ID] <> ISNULL(@id, 0) AND ISNULL([PENDING_DELETION], 0) = 0)
 RETURN -10001
DECLARE @surveyId int
DECLARE @wasActive bit
IF @id IS NOT NULL AND @id > 0 AND EXISTS (SELECT 1 FROM [dbo].[SURVEY] WHERE ID = @id)
BEGIN
 SET @surveyId = @id
 SELECT @wasActive = ISNULL([ACTIVE], 0) FROM [dbo].[SURVEY] WHERE [ID] = @id
 UPDATE [dbo].[SURVEY] SET [ID_EDITOR] = @editorID, [DT_EXPIRE] = @expiryDate, [DT_MODIFIED] = ISNULL(@modifyDate, GETDATE()),
  [TITLE] = @title, [DESCRIPTION] = @description, [ACTIVE] = @active, [ANONYMOUS] = @anonymous, [REP_ACCESSIBLE] = @accessibleToRep,
  [MESSAGE_BODY] = @messageBody, [MESSAGE_SUBJECT] = @messageSubject, [EXPIRATION_TEXT] = @expirationText,
  [FREQUENCY_INCIDENT] = @incidentFrequency, [FREQUENCY_DAY] = @dayFrequency,
  [DISPLAY_INC_NUMBER] = @displayIncNumber, [DISPLAY_INC_DT_CREATED] = @displayIncDateCreated, [DISPLAY_INC_DT_CLOSED] = @displayIncDateClosed,
  [DISPLAY_INC_DESC] = @displayIncDescription, [DISPLAY_INC_RES] = @displayIncReslotion, [DISPLAY_INC_CUST_URL] = @displayIncCustUrl,
  [DISPLAY_INC_REP_URL] = @displayIncRepUrl, [DISPLAY_INC_FIELDS_ABOVE_SURVEY] = @displayIncFieldsAboveSurvey
 WHERE [ID] = @id
 -- Activation starts the sending window: incidents closed from then on are surveyed.
 IF @active = 1 AND @wasActive = 0
  UPDATE [dbo].[SURVEY] SET [DT_ACTIVATED] = GETDATE() WHERE [ID] = @id
END
ELSE
BEGIN
 INSERT INTO [dbo].[SURVEY] ([ID_AUTHOR], [ID_EDITOR], [DT_CREATED], [DT_EXPIRE], [DT_MODIFIED], [DT_ACTIVATED], [TITLE], [DESCRIPTION], [ACTIVE], [ANONYMOUS],
  [REP_ACCESSIBLE], [MESSAGE_BODY], [MESSAGE_SUBJECT], [EXPIRATION_TEXT], [PENDING_DELETION], [FREQUENCY_INCIDENT], [FREQUENCY_DAY],
  [DISPLAY_INC_NUMBER], [DISPLAY_INC_DT_CREATED], [DISPLAY_INC_DT_CLOSED], [DISPLAY_INC_DESC], [DISPLAY_INC_RES], [DISPLAY_INC_CUST_URL],
  [DISPLAY_INC_REP_URL], [DISPLAY_INC_FIELDS_ABOVE_SURVEY])
 VALUES (@authorID, @editorID, ISNULL(@dateCreated, GETDATE()), @expiryDate, ISNULL(@modifyDate, GETDATE()), CASE WHEN @active = 1 THEN GETDATE() ELSE NULL END,
  @title, @description, @active, @anonymous, @accessibleToRep, @messageBody, @messageSubject, @expirationText, 0, @incidentFrequency, @dayFrequency,
  @displayIncNumber, @displayIncDateCreated, @displayIncDateClosed, @displayIncDescription, @displayIncReslotion, @displayIncCustUrl,
  @displayIncRepUrl, @displayIncFieldsAboveSurvey)
 SET @surveyId = SCOPE_IDENTITY()
END
-- The questions (in the order given) and categories: comma-separated identifiers, a trailing comma allowed.
DECLARE @list nvarchar(1024)
DECLARE @pos int
DECLARE @item nvarchar(32)
DECLARE @n int
IF @surveyQuestionIDs IS NOT NULL
BEGIN
 DELETE FROM [dbo].[SURVEY_QUESTIONS] WHERE [ID_SURVEY] = @surveyId
 SET @list = @surveyQuestionIDs + N','
 SET @n = 0
 WHILE LEN(@list) > 0
 BEGIN
  SET @pos = CHARINDEX(N',', @list)
  SET @item = LTRIM(RTRIM(SUBSTRING(@list, 1, @pos - 1)))
  SET @list = SUBSTRING(@list, @pos + 1, LEN(@list))
  IF LEN(@item) > 0
  BEGIN
   SET @n = @n + 1
   INSERT INTO [dbo].[SURVEY_QUESTIONS] ([ID_SURVEY], [ID_QUESTION], [POS]) VALUES (@surveyId, CAST(@item AS int), @n)
  END
 END
END
IF @categoryIDs IS NOT NULL
BEGIN
 DELETE FROM [dbo].[SURVEY_CATEGORIES] WHERE [ID_SURVEY] = @surveyId
 SET @list = @categoryIDs + N','
 WHILE LEN(@list) > 0
 BEGIN
  SET @pos = CHARINDEX(N',', @list)
  SET @item = LTRIM(RTRIM(SUBSTRING(@list, 1, @pos - 1)))
  SET @list = SUBSTRING(@list, @pos + 1, LEN(@list))
  IF LEN(@item) > 0
   INSERT INTO [dbo].[SURVEY_CATEGORIES] ([ID_SURVEY], [ID_CATEGORY]) VALUES (@surveyId, CAST(@item AS int))
 END
END
RETURN @surveyId
GO
CREATE PROCEDURE [dbo].[GET_DB_VERSION]
@DBVersion nvarchar(32) = NULL OUTPUT
AS
SET NOCOUNT ON
SELECT TOP 1 @DBVersion = [VERSION] FROM [dbo].[DB_VERSION] ORDER BY ID DESC
GO
