/*
 * Checks that rows added through PuPnProLibDataClassesDataContext and submitted are read back by a
 * LINQ query from a second context on the same in-memory SQLite connection. The table is created
 * by the shipped SQL script.
 */
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;
using PPProLib_02;
using Xunit;

public class PuPnProLibDataClassesDataContextTests
{
    [Fact]
    public void RowsInsertedThroughTheContextAreReadBackByAQuery()
    {
        // An in-memory SQLite database lives only as long as its connection, so both contexts
        // share this one while it stays open.
        using (SqliteConnection connection = new SqliteConnection("Data Source=:memory:"))
        {
            connection.Open();
            using (SqliteCommand command = connection.CreateCommand())
            {
                // SQLite has no schemas: an attached database named dbo takes SQL Server's place.
                command.CommandText = "ATTACH DATABASE ':memory:' AS dbo; " + File.ReadAllText(Shipped.PathOf("PuPnProLibDataTable.sql"));
                command.ExecuteNonQuery();
            }

            PuPnProLibDataClassesDataContext writer = new PuPnProLibDataClassesDataContext(connection);
            writer.PuPnProLibDataTable.InsertOnSubmit(new PuPnProLibDataTable { FileName = "a.txt", PathName = @"C:\doc", Mark = "１０", PartName = "ボルト", ExistCount = 3, InputCount = 1 });
            // InputCount is not set on this row, and the query's filter on Mark leaves the row out
            // anyway.
            writer.PuPnProLibDataTable.InsertOnSubmit(new PuPnProLibDataTable { FileName = "b.txt", PathName = @"C:\doc", Mark = "１２", PartName = "ナット", ExistCount = 1 });
            writer.SubmitChanges();

            PuPnProLibDataClassesDataContext reader = new PuPnProLibDataClassesDataContext(connection);
            var rows = (from row in reader.PuPnProLibDataTable
                        where row.Mark == "１０"
                        select new { row.FileName, row.PartName, row.ExistCount, row.InputCount }).ToList();

            // ExistCount and InputCount are compared as int?, and anonymous objects with the same
            // property names, types and order compare equal by value.
            Assert.Equal(new[] { new { FileName = "a.txt", PartName = "ボルト", ExistCount = (int?)3, InputCount = (int?)1 } }, rows);
        }
    }
}
