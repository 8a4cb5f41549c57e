CREATE TYPE dbo.Codes AS TABLE (
    ID int NOT NULL
);
GO
