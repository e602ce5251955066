/*
 * These tests type answers into TimeZoneManager.Main() through a redirected console and check what
 * it prints against direct SQL on the mysql.time_zone_name table. Run feeds the input and captures
 * the output; Query reads the database on its own connection to set up rows and compute expected
 * text.
 */
using System;
using System.IO;
using MySql.Data.MySqlClient;
using Xunit;

// Drives TimeZoneManager.Main() as a user does, against the MariaDB server that db/setup.sh starts.
// One class, so runs never overlap on the shared console and connection; each test removes the
// row 990001, which the zoneinfo rows don't hold.
public class TimeZoneManagerTests : IDisposable
{
    private const string Prompt = "s,i,d,u of time_zone_id,name in time_zone_name\n";

    /// <summary>
    /// xUnit builds a fresh instance for each test, so this clears row 990001 before every test, as
    /// Dispose does after it.
    /// </summary>
    public TimeZoneManagerTests() => Query("delete from time_zone_name where time_zone_id = @id");

    public void Dispose() => Query("delete from time_zone_name where time_zone_id = @id");

    private static string Run(params string[] typed)
    {
        var output = new StringWriter();
        // Each typed answer goes on its own line, and one empty line follows the last answer.
        Console.SetIn(new StringReader(string.Join("\n", typed) + "\n\n"));
        Console.SetOut(output);
        TimeZoneManager.Main();
        return output.ToString();
    }

    private static string Query(string sql, string name = null)
    {
        using var conn = new MySqlConnection("server=127.0.0.1;user id=root;password=;database=mysql;charset=tis620;");
        conn.Open();
        var cmd = new MySqlCommand(sql, conn);
        // Every statement gets @id bound to 990001, so tests can only touch that row.
        cmd.Parameters.AddWithValue("@id", 990001);
        cmd.Parameters.AddWithValue("@name", name);
        using var reader = cmd.ExecuteReader();
        var rows = "";
        // Only the first column is read, one line per row, so "a\nb\nc\n" stands for three rows.
        while (reader.Read())
            rows += reader.GetString(0) + "\n";
        return rows;
    }

    [Fact]
    public void SelectListsRowsFromFirstToLastAsNameThenId()
    {
        // Offset 2 with count 3 gives rows 3 to 5, which is what typing first 3 and last 5 should
        // list.
        string expected = Query("select concat(name, time_zone_id) from time_zone_name limit 2, 3");
        // Splitting "a\nb\nc\n" gives four parts, and minus one leaves three.
        Assert.Equal(3, expected.Split('\n').Length - 1);
        Assert.Equal(Prompt + expected, Run("s", "3", "5"));
    }

    [Fact]
    public void InsertAddsRowAndShowsWindow()
    {
        string output = Run("i", "990001", "Test/Inserted");
        Assert.Equal("Test/Inserted\n", Query("select name from time_zone_name where time_zone_id = @id"));
        Assert.Equal(Prompt + Query("select concat(name, time_zone_id) from time_zone_name limit 1679, 71"), output);
    }

    [Fact]
    public void UpdateRenamesRow()
    {
        // The row is seeded directly, so this test does not depend on the insert option.
        Query("insert into time_zone_name (time_zone_id, name) values (@id, @name)", "Test/Before");
        Run("u", "990001", "Test/Renamed");
        Assert.Equal("Test/Renamed\n", Query("select name from time_zone_name where time_zone_id = @id"));
    }

    [Fact]
    public void DeleteRemovesRow()
    {
        Query("insert into time_zone_name (time_zone_id, name) values (@id, @name)", "Test/Doomed");
        string output = Run("d", "990001");
        Assert.Equal("", Query("select name from time_zone_name where time_zone_id = @id"));
        Assert.DoesNotContain("Test/Doomed", output);
    }

    [Fact]
    public void UnknownOptionOnlyPrintsPromptAndLeavesTable()
    {
        string before = Query("select concat(name, time_zone_id) from time_zone_name");
        Assert.Equal(Prompt, Run("x"));
        Assert.Equal(before, Query("select concat(name, time_zone_id) from time_zone_name"));
    }
}
