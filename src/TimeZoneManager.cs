/*
 * A console program that reads a one-letter option and then lists, inserts, deletes or renames
 * rows of the time_zone_name table in a local MySQL database. Main dispatches on the option and
 * reads further lines as arguments. Each data method calls open_conn, sets text and parameters on
 * the shared static command, runs it and closes the shared connection. Because conn and cmd are
 * shared statics, only one operation can run at a time, and each must close the connection before
 * the next opens it.
 */
using System;
using System.Linq;

public class TimeZoneManager
{
    /// <summary>
    /// Compared case-sensitively below, so "S" or " s" match no branch and Main goes straight to
    /// the final Read.
    /// </summary>
    private static string opt;
    private static MySql.Data.MySqlClient.MySqlConnection conn = new MySql.Data.MySqlClient.MySqlConnection();
    private static MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand();
    [System.STAThread()]
    public static void Main()
    {
        System.Console.WriteLine("s,i,d,u of time_zone_id,name in time_zone_name");
        opt = System.Console.ReadLine();
        // Separate ifs rather than else-if; since opt equals at most one of the letters, at most
        // one branch runs.
        if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(opt, "s", false) == 0)
        {
            // ToInteger throws on input that is not a number, for example an empty line.
            int l1 = Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(System.Console.ReadLine());
            int l2 = Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(System.Console.ReadLine());
            System.Console.Write(select_zone(l1, l2));
        }
        if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(opt, "i", false) == 0)
        {
            string zid;
            string zname;
            zid = System.Console.ReadLine();
            zname = System.Console.ReadLine();
            insert_zone(zid, zname);
            // Prints the same fixed window as entering s with 1680 and 1750.
            System.Console.Write(select_zone(1680, 1750));
        }
        if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(opt, "d", false) == 0)
        {
            string zid;
            zid = System.Console.ReadLine();
            delete_zone(zid);
            System.Console.Write(select_zone(1680, 1750));
        }
        if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(opt, "u", false) == 0)
        {
            string zid;
            string zname;
            zid = System.Console.ReadLine();
            zname = System.Console.ReadLine();
            update_zone(zid, zname);
            System.Console.Write(select_zone(1680, 1750));
        }
        // Waits for a key so the output stays visible.
        System.Console.Read();
    }
    public static void open_conn()
    {
        // The connection string is set only on the first call, and later calls reuse it.
        if (Microsoft.VisualBasic.Strings.Len(conn.ConnectionString) == 0) 
            conn.ConnectionString = "server=127.0.0.1;user id=root;password=;database=mysql;charset=tis620;";
        cmd.Connection = conn;
        // Open throws if the connection is still open, which is why every caller closes it.
        conn.Open();
    }
    public static string select_zone(int l1, int l2)
    {
        MySql.Data.MySqlClient.MySqlDataReader reader;
        string msg = "";
        open_conn();
        // LIMIT a,b reads as offset a then b rows, so rows l1 to l2 take l2-l1+1 rows: (1680,1750)
        // skips 1679 rows and returns up to 71. checked throws OverflowException when these overflow.
        cmd.CommandText = "select name,time_zone_id from time_zone_name limit " + checked(l1 - 1).ToString() + "," + checked(l2 - l1 + 1).ToString();
        reader = cmd.ExecuteReader();
        while (reader.Read())
            msg = Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(msg, Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(reader[0], reader[1]), '\n')));
        conn.Close();
        return msg;
    }
    public static void insert_zone(string zid, string zname)
    {
        int r;

        open_conn();
        cmd.CommandText = "insert into time_zone_name (time_zone_id,name)values(@zid,@zname)";
        // Clearing is needed because the command is shared, and parameters from an earlier call
        // would otherwise remain.
        cmd.Parameters.Clear();
        cmd.Parameters.AddWithValue("@zid", zid);
        cmd.Parameters.AddWithValue("@zname", zname);
        r = cmd.ExecuteNonQuery();
        conn.Close();
    }
    public static void delete_zone(string zid)
    {
        int r;
        open_conn();
        cmd.CommandText = "delete from time_zone_name where time_zone_id = @zid";
        cmd.Parameters.Clear();
        cmd.Parameters.AddWithValue("@zid", zid);
        // ExecuteNonQuery returns 0 when no row has that id; this is not an error.
        r = cmd.ExecuteNonQuery();
        conn.Close();
    }
    public static void update_zone(string zid, string zname)
    {
        int r;
        open_conn();
        cmd.CommandText = "update time_zone_name set name = @zname where time_zone_id = @zid";
        cmd.Parameters.Clear();
        cmd.Parameters.AddWithValue("@zname", zname);
        cmd.Parameters.AddWithValue("@zid", zid);
        r = cmd.ExecuteNonQuery();
        conn.Close();
    }
}
