/*
 * Tests the path from start-up to the main window. The login form reads the saved connection
 * settings, prepares that database and loads the company. The configuration save is guarded by a
 * password and offers to create a missing database. TB_User.LOGIN sets the user's rights in Prog,
 * and the main window opens each screen according to the user's level. Prog values are set to
 * wrong or empty values before a step, so the assertions show that the code replaced them. The
 * first two tests delete the Connection.xml they write when they finish.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PelmeLio.Core;
using PelmeLio.FromUI;
using Xunit;

namespace PelmeLio.Tests
{
    /// <summary>The login form, TB_User.LOGIN and the main window.</summary>
    [Collection("ui")]
    public class LoginTests
    {
        [Fact]
        public void LoginFormPreparesTheSavedDatabaseAndOpensTheMainWindow()
        {
            string name = TestDb.CreateEmpty();
            // The settings file names the empty database. DB_name and the company are then set to
            // other values, so that only the form's load can restore them.
            cs_accessories.WriteXMLna(TestDb.Server, "scale", "", name);
            Prog.Set("DB_name", "elsewhere");
            Prog.Set("Company_Name", "");
            Ui.Run(() =>
            {
                using (var dialogs = new Dialogs())
                using (var login = new frm_login())
                {
                    login.Show();
                    // Loading the form shows no dialog, fills the name box from the file, loads
                    // the sample company and seeds 28 products into the empty database.
                    Assert.Equal("", dialogs.Messages);
                    Assert.Equal(name, Ui.Get<TextBox>(login, "txt_db_name").Text);
                    Assert.Equal("บ.ทดสอบระบบ จำกัด", Prog.Get<string>("Company_Name"));
                    Assert.Equal(28, TestDb.Count("SELECT COUNT(*) FROM TB_Product"));

                    Ui.Get<TextBox>(login, "txt_user").Text = "admin";
                    Ui.Get<TextBox>(login, "txt_pass").Text = "admin";
                    // Logging in as admin/admin opens exactly one Form1 and hides the login form.
                    Ui.Call(login, "bt_login_Click");
                    Form1 main = Application.OpenForms.OfType<Form1>().Single();
                    Assert.False(login.Visible);
                    Assert.Equal("บ.ทดสอบระบบ จำกัด", Ui.Get<Label>(main, "lbl_company").Text);
                    Assert.StartsWith("Build : ", Ui.Get<Label>(main, "lbl_version").Text);

                    // Closing the main window must also close or hide the login form, leaving no
                    // login form open.
                    main.Close();
                    Assert.True(login.IsDisposed || !login.Visible);
                    Assert.Empty(Application.OpenForms.OfType<frm_login>());
                }
            });
            File.Delete(cs_accessories.PathFolder_Config + @"\Connection.xml");
        }
    
        [Fact]
        public void ConnectionSettingsNeedTheConfigPasswordAndOfferToCreateAMissingDatabase()
        {
            string file = cs_accessories.PathFolder_Config + @"\Connection.xml";
            File.Delete(file);
            string missing = "M" + Guid.NewGuid().ToString("N").Substring(0, 12);
            Ui.Run(() =>
            {
                // Three queued answers, in order: OK for the missing-file message on load, OK for
                // the wrong-password warning, and No to creating the missing database.
                using (var dialogs = new Dialogs(DialogResult.OK, DialogResult.OK, DialogResult.No))
                using (var login = new frm_login())
                {
                    login.Show();
                    Assert.False(Prog.Get<bool>("chkBool_readXmlConstr"));
                    Ui.Get<TextBox>(login, "txt_server").Text = TestDb.Server;
                    Ui.Get<TextBox>(login, "txt_db_name").Text = missing;
                    Ui.Get<TextBox>(login, "txt_pass_config").Text = "wrong";
                    Ui.Call(login, "bt_save_config_Click");
                    // A wrong configuration password writes nothing.
                    Assert.False(File.Exists(file));

                    // With the right password, the server and database name are taken into Prog
                    // even though the database does not exist, and the create prompt follows.
                    Ui.Get<TextBox>(login, "txt_pass_config").Text = Prog.Get<string>("PassConfig");
                    Ui.Call(login, "bt_save_config_Click");
                    Assert.Equal(missing, Prog.Get<string>("DB_name"));
                    Assert.Equal(TestDb.Server, Prog.Get<string>("DB_serverName"));

                    string[] seen = dialogs.Seen.ToArray();
                    // Exactly three dialogs appear: the failed file read, the password warning and
                    // the create confirmation.
                    Assert.Equal(3, seen.Length);
                    Assert.StartsWith("ReadXML|", seen[0]);
                    Assert.Equal("Warning|รหัสผ่านตั้งค่าไม่ถูกต้อง !!!", seen[1]);
                    Assert.Equal("Confirm|connection data base", seen[2]);

                    // For an existing empty database, the save reports success. The sample company
                    // name coming back shows that the save also prepared the database.
                    string name = TestDb.CreateEmpty();
                    Prog.Set("Company_Name", "");
                    Ui.Get<TextBox>(login, "txt_db_name").Text = name;
                    Ui.Call(login, "bt_save_config_Click");
                    Assert.Equal("Connection|บันทึกการเชื่อมต่อเรียบร้อย...", dialogs.Seen.Last());
                    Assert.Equal("บ.ทดสอบระบบ จำกัด", Prog.Get<string>("Company_Name"));
                }
            });
            File.Delete(file);
        }

        [Fact]
        public void LoginSetsTheUsersRightsAndRefusesWrongOrEmptyNames()
        {
            TestDb.CreateInitialized();
            Ui.Run(() =>
            {
                using (var dialogs = new Dialogs())
                using (var user = new TB_User())
                {
                    user.User_Name = "user";
                    user.User_Pass = "user";
                    // The user account gets the USER level and may save and weigh, but not delete.
                    Assert.True(user.LOGIN(TestDb.Connection));
                    Assert.Equal("USER", Prog.Get<string>("User_Level"));
                    Assert.True(Prog.Get<bool>("User_isSave"));
                    Assert.False(Prog.Get<bool>("User_isDelete"));
                    Assert.True(Prog.Get<bool>("User_isWeight"));

                    user.User_Name = "admin";
                    user.User_Pass = "admin";
                    // The admin account gets the ADMIN level and may delete, and successful logins
                    // show no dialog.
                    Assert.True(user.LOGIN(TestDb.Connection));
                    Assert.Equal("admin", Prog.Get<string>("User_Name"));
                    Assert.Equal("ADMIN", Prog.Get<string>("User_Level"));
                    Assert.True(Prog.Get<bool>("User_isDelete"));
                    Assert.Equal("", dialogs.Messages);

                    // Each of the next three attempts fails: admin with the user's password, then
                    // an empty name and password, then the empty name with another password.
                    user.User_Pass = "user";
                    Assert.False(user.LOGIN(TestDb.Connection));
                    user.User_Name = "";
                    user.User_Pass = "";
                    Assert.False(user.LOGIN(TestDb.Connection));
                    // No built-in password stands in for a stored user.
                    user.User_Pass = "ADMIN_PASSWORD_PLACEHOLDER";
                    Assert.False(user.LOGIN(TestDb.Connection));
                    // Each failure shows the same warning and leaves User_Name at admin from the
                    // last successful login.
                    Assert.Equal(Enumerable.Repeat("Warning |Username OR Password incorrect !!!", 3), dialogs.Seen);
                    Assert.Equal("admin", Prog.Get<string>("User_Name"));
                }
            });
        }

        [Fact]
        public void MainWindowOpensEachScreen_TheUsersScreenOnlyForAdmins()
        {
            TestDb.CreateInitialized();
            // Save and delete rights are granted directly, without a login.
            Prog.Set("User_isSave", true);
            Prog.Set("User_isDelete", true);
            Ui.Run(() =>
            {
                using (var main = new Form1())
                using (var dialogs = new Dialogs())
                {
                    main.Show();
                    Prog.Set("User_Level", "ADMIN");
                    // As ADMIN, each button opens its screen, and the screens are recorded by form
                    // name in order.
                    foreach (string button in new[] { "bt_user", "bt_member_type", "bt_report" })
                        Ui.Get<Button>(main, button).PerformClick();
                    Assert.Equal(new[] { "frm_user", "frm_Member_Type", "frm_report" }, dialogs.Seen);

                    Prog.Set("User_Level", "USER");
                    Ui.Get<Button>(main, "bt_user").PerformClick();
                    Prog.Set("User_Level", "ADMINISTRATOR");
                    Ui.Get<Button>(main, "bt_user").PerformClick();
                    // USER is refused with a warning, while ADMINISTRATOR opens the users screen,
                    // so the check does not require the exact text ADMIN.
                    Assert.Equal(new[] { "Warning|เฉพาะผู้ใช้ระดับ ADMIN เท่านั้น", "frm_user" }, dialogs.Seen.Skip(3));

                    // The exit button hides the main window.
                    Ui.Get<Button>(main, "bt_exit").PerformClick();
                    Assert.False(main.Visible);
                }
            });
        }
    }
}
