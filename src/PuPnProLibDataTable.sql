-- The table that PuPnProLibDataClassesDataContext maps (database PuPnProLibData),
-- with the columns and key that PuPnProLibDataTable's attributes give.
CREATE TABLE dbo.PuPnProLibDataTable (
    FileName   NVARCHAR(100) NOT NULL,
    PathName   NVARCHAR(350) NOT NULL,
    Mark       NVARCHAR(80)  NULL,
    PartName   NVARCHAR(400) NULL,
    ExistCount INT           NULL,
    InputCount INT           NULL,
    CONSTRAINT PK_PuPnProLibDataTable PRIMARY KEY (FileName, PathName)
);
