/*
 * Tests the database plumbing through the program's static helpers: writing and reading the
 * connection settings file, creating a database behind a confirmation dialog, and seeding a new
 * database with tables, views and sample rows. Calls that can show a message box run inside
 * Ui.Run. Dialogs feeds its queued answers to those dialogs in order and records each one as
 * caption and text joined by a bar. The tests share the program's settings store (Prog) and the
 * settings file on disk, so the first test removes that file both before and after it runs.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using PelmeLio.Core;
using Xunit;

namespace PelmeLio.Tests
{
    /// <summary>Connection settings, database creation and initialisation on the stand-in.</summary>
    [Collection("ui")]
    public class DatabaseTests
    {
        [Fact]
        public void SettingsAreWrittenAndReadBackIntoTheConnectionString()
        {
            string file = cs_accessories.PathFolder_Config + @"\Connection.xml";
            // The file is removed first so that ReadXML meets no settings file and must fail with
            // a dialog whose caption is ReadXML.
            File.Delete(file);
            Ui.Run(() =>
            {
                using (var dialogs = new Dialogs())
                {
                    Assert.False(cs_accessories.ReadXML());
                    Assert.StartsWith("ReadXML|", dialogs.Messages);
                }
            });

            Assert.True(cs_accessories.WriteXMLna("127.0.0.1,14339", "clerk", "secret", "DB_SHOP"));
            // DB_name is set to another value first to show that ReadXML takes the name from the
            // file, not from what the program already holds.
            Prog.Set("DB_name", "other");
            Assert.True(cs_accessories.ReadXML());

            Assert.Equal("127.0.0.1,14339", Prog.Get<string>("DB_serverName"));
            Assert.Equal("clerk", Prog.Get<string>("DB_login"));
            Assert.Equal("secret", Prog.Get<string>("DB_pass"));
            Assert.Equal("DB_SHOP", Prog.Get<string>("DB_name"));
            // The connection string is built from the four values just read, and TestDb.Connection
            // has to carry them.
            Assert.Contains("Data source=127.0.0.1,14339;Initial Catalog=DB_SHOP;", TestDb.Connection);
            Assert.Contains("User ID=clerk;Password=secret;", TestDb.Connection);
            File.Delete(file);
        }

        [Fact]
        public void CreateDatabaseMakesTheDatabaseOnlyAfterYes()
        {
            // A fresh name, C followed by 12 hex digits of a new GUID, keeps each run from meeting
            // a database left by an earlier one.
            string name = "C" + Guid.NewGuid().ToString("N").Substring(0, 12);
            string master = "server=" + TestDb.Server + ";database=master;user id=scale;password=;";
            Ui.Run(() =>
            {
                // The single queued No answers the confirmation, so no database may be made.
                using (var dialogs = new Dialogs(DialogResult.No))
                {
                    cs_function.CreateDatabase(TestDb.Server, "scale", "", name);
                    Assert.Equal("Confirm|connection data base", dialogs.Messages);
                }
                // Without pooling, so that this failed login is not remembered for the next one.
                Assert.Throws<System.Data.SqlClient.SqlException>(() => new db_local(master.Replace("master", name) + "Pooling=false;").Dispose());

                // Yes answers the confirmation, and OK dismisses the restart notice that follows a
                // successful creation.
                using (var dialogs = new Dialogs(DialogResult.Yes, DialogResult.OK))
                {
                    cs_function.CreateDatabase(TestDb.Server, "scale", "", name);
                    Assert.Equal("Confirm|connection data base\n|Restart Application.", dialogs.Messages);
                }
                Ui.TakeQuit();
            });
            // Outside the UI run, one row back from SELECT 1 proves the new database exists and
            // opens.
            using (var created = new db_local(master.Replace("master", name)))
                Assert.Single(created.GetDataTable("SELECT 1").Rows);
        }

        [Fact]
        public void InitialisationMakesTablesViewsAndSampleDataOnce()
        {
            TestDb.CreateInitialized();

            // Counts after a fresh initialisation: 11 base tables, 2 views and the sample rows of
            // each seeded table.
            Assert.Equal(11, TestDb.Count("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'BASE TABLE'"));
            Assert.Equal(2, TestDb.Count("SELECT COUNT(*) FROM INFORMATION_SCHEMA.VIEWS"));
            Assert.Equal(28, TestDb.Count("SELECT COUNT(*) FROM TB_Product"));
            Assert.Equal(5, TestDb.Count("SELECT COUNT(*) FROM TB_Member_Type"));
            Assert.Equal(1, TestDb.Count("SELECT COUNT(*) FROM TB_Company"));
            Assert.Equal(3, TestDb.Count("SELECT COUNT(*) FROM TB_Member"));
            Assert.Equal(1, TestDb.Count("SELECT COUNT(*) FROM TB_Setting"));
            using (var users = new TB_User())
            {
                DataTable dt = users.LoadData(TestDb.Connection);
                Assert.Equal(new[] { "admin", "user" }, new[] { dt.Rows[0]["User_Name"], dt.Rows[1]["User_Name"] });
            }

            // Removing one sample product and then initialising again shows that seeding is not
            // repeated: 28 minus 1 leaves 27, and the two users are not added a second time.
            using (var local = new db_local(TestDb.Connection))
                local.ExcuteNonQuery("DELETE FROM TB_Product WHERE Pro_ID = '1'");
            Assert.True(cs_function.EnsureDatabaseInitialized(TestDb.Connection));
            Assert.Equal(27, TestDb.Count("SELECT COUNT(*) FROM TB_Product"));
            Assert.Equal(2, TestDb.Count("SELECT COUNT(*) FROM TB_User"));
        }

        [Fact]
        public void InitialisationReportsADatabaseThatCannotBeOpened()
        {
            // A database that cannot be opened yields false instead of an exception.
            Assert.False(cs_function.EnsureDatabaseInitialized(
                "Data source=" + TestDb.Server + ";Initial Catalog=NoSuchDb;User ID=scale;Password=;"));
        }
    }
}
