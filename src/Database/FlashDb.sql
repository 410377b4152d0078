-- The flash_db database: game categories, games, and the program's start counts, with the two
-- procedures the program calls. Plain T-SQL; batches are separated by GO.
CREATE TABLE [Flash_Type] (
    [TypeID] int NOT NULL PRIMARY KEY,
    [TypeName] nvarchar(50) NOT NULL
);
CREATE TABLE [Flash_Lists] (
    [FlashID] int NOT NULL PRIMARY KEY,
    [Title] nvarchar(100) NOT NULL,
    [TypeID] int NOT NULL REFERENCES [Flash_Type] ([TypeID]),
    [LinkUrl] nvarchar(255) NOT NULL,
    [Introduce] nvarchar(2000) NULL,
    [Operate] nvarchar(1000) NULL,
    [Hit] int NOT NULL DEFAULT 0
);
CREATE TABLE [Soft_StartStat] (
    [InsertTime] datetime NOT NULL,
    [Indentity] int NOT NULL
);
GO
-- One row for each program start, under the day it started on.
CREATE PROCEDURE [sp_SoftStartStat] @InsertTime datetime, @Indentity int
AS
INSERT INTO [Soft_StartStat] ([InsertTime], [Indentity]) VALUES (@InsertTime, @Indentity);
GO
CREATE PROCEDURE [sp_UpdateFlashHit] @FlashID int
AS
UPDATE [Flash_Lists] SET [Hit] = [Hit] + 1 WHERE [FlashID] = @FlashID;
GO
