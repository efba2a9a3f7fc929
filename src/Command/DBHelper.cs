/*
 * The local cache database behind DBOpration. Mono has no working OleDb, so DBOpration's SQL runs
 * on an SQLite file through Mono.Data.Sqlite (it ships with Mono and uses the system libsqlite3).
 * Every call opens the file named by connectionString, gives a new file the tables DBOpration
 * reads and writes, runs the one statement and closes it again. cdata is each cache table's
 * second column, the one DBOpration reads back.
 */
using System.Data;
using Mono.Data.Sqlite;

namespace DraneTro.Command
{
    internal static class DBHelper
    {
        /// <summary>
        /// {0} the database file; {1}, the database password, has no place in it: the system's
        /// SQLite has no encryption.
        /// </summary>
        public static string connectStringFormat = "Data Source={0}";

        public static string connectionString;

        const string schema =
            "create table if not exists tb_gg_city(id integer primary key autoincrement, cdata text, host text, passport text);" +
            "create table if not exists tb_gg_hero(id integer primary key autoincrement, cdata text, host text, passport text);" +
            "create table if not exists tb_gg_goods(id integer primary key autoincrement, cdata text, host text, passport text);" +
            "create table if not exists tb_alternate_lang(id integer primary key autoincrement, host text, gametype integer, gamepath text, " +
            "bloodwarcmd text, pinao_version integer, pinao_passType text, pinao_userType integer, AutoLogCan text);";

        static SqliteConnection Open()
        {
            SqliteConnection conn = new SqliteConnection(connectionString);
            conn.Open();
            using (SqliteCommand cmd = new SqliteCommand(schema, conn))
            {
                cmd.ExecuteNonQuery();
            }
            return conn;
        }

        public static DataTable GetDataSet(string sql)
        {
            using (SqliteConnection conn = Open())
            using (SqliteDataAdapter da = new SqliteDataAdapter(sql, conn))
            {
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
        }

        public static int ExecuteCommand(string sql)
        {
            using (SqliteConnection conn = Open())
            using (SqliteCommand cmd = new SqliteCommand(sql, conn))
            {
                return cmd.ExecuteNonQuery();
            }
        }
    }
}
