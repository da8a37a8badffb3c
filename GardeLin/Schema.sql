-- Tables of GardeLin's profile and tag-log databases, with the columns Database.cs names.
-- DatabaseSchema.CreateIfMissing runs this in each database file the connection-string
-- settings name when that file is missing. It is split into statements at each semicolon.
CREATE TABLE PROFILETABLE (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Name NVARCHAR(100),
    ApplyPosition FLOAT,
    GatePosition FLOAT
);
CREATE TABLE LOGGINGTABLE (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    TagData NVARCHAR(100),
    ResultCode NVARCHAR(255),
    Mach1ErrorCode NVARCHAR(100),
    WriteAttempts INT,
    ProcessTimeMS INT,
    Time_Stamp DATETIME
);
