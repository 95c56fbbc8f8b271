using System;
using PelmeLio.Core;
using Xunit;

namespace PelmeLio.Tests
{
    /// <summary>Databases on the SQL Server stand-in that the test command started.</summary>
    public static class TestDb
    {
        public static readonly string Server = "127.0.0.1," + (Environment.GetEnvironmentVariable("PELMELIO_SQL_PORT") ?? "14331");

        public static string Connection => Prog.Get<string>("connectionstring");

        /// <summary>Points Program at a new, empty database and returns its name.</summary>
        public static string CreateEmpty()
        {
            string name = "T" + Guid.NewGuid().ToString("N").Substring(0, 12);
            using (var master = new db_local("server=" + Server + ";database=master;user id=scale;password=;"))
                master.ExcuteNonQuery("create database [" + name + "]");
            Prog.Set("DB_serverName", Server);
            Prog.Set("DB_login", "scale");
            Prog.Set("DB_pass", "");
            Prog.Set("DB_name", name);
            return name;
        }

        /// <summary>Points Program at a new database with the program's tables and sample data.</summary>
        public static string CreateInitialized()
        {
            string name = CreateEmpty();
            Ui.Run(() =>
            {
                using (var dialogs = new Dialogs())
                {
                    Assert.True(cs_function.EnsureDatabaseInitialized(Connection));
                    Assert.Equal("", dialogs.Messages);
                }
            });
            return name;
        }

        public static int Count(string sql)
        {
            using (var local = new db_local(Connection))
                return Convert.ToInt32(local.GetDataTable(sql).Rows[0][0]);
        }
    }
}
