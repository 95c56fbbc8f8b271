/*
 * Drives the users and member types screens on a fresh database. Each test sets the save and
 * delete rights before showing the form, then works through the form's controls, or calls its
 * click handlers directly when the rights disable the buttons. Listed counts the rows of the
 * form's DataView, which the find box filters. ClickRow raises the grid's CellClick handler for
 * the row that holds a given value. Dialogs records every message box in Seen and answers
 * confirmations in order from the results it was built with, so each test ends by comparing the
 * full sequence of messages.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using PelmeLio.Core;
using PelmeLio.FromUI;
using Xunit;

namespace PelmeLio.Tests
{
    /// <summary>The users and member types screens, through their own controls and handlers.</summary>
    [Collection("ui")]
    public class ScreenTests
    {
        private static void SetRights(bool save, bool delete)
        {
            // Both rights are written to Prog before the form is shown, because the tests check
            // the buttons' Enabled state right after frm.Show.
            Prog.Set("User_isSave", save);
            Prog.Set("User_isDelete", delete);
        }

        /// <summary>
        /// The count comes from the form's DataView field named by view, so it reflects the find
        /// box filter rather than the size of the table.
        /// </summary>
        private static int Listed(Form form, string view) => Ui.Get<DataView>(form, view).Count;

        private static void ClickRow(Form form, string column, string value)
        {
            var grid = Ui.Get<DataGridView>(form, "dataGridView1");
            // IsNewRow is checked first, so the blank new row, whose cell value can be null, is
            // never converted to a string. First throws if no row holds the value.
            int row = grid.Rows.Cast<DataGridViewRow>().First(r => !r.IsNewRow && r.Cells[column].Value.ToString() == value).Index;
            // Column 0 and the row index found above are passed in, and the handler loads that row
            // into the edit fields.
            Ui.Call(form, "dataGridView1_CellClick", new DataGridViewCellEventArgs(0, row));
        }

        [Fact]
        public void UsersScreenListsSearchesAddsUpdatesAndDeletes()
        {
            TestDb.CreateInitialized();
            SetRights(true, true);
            Ui.Run(() =>
            {
                // The five results answer, in order, the save message, the update message, the
                // first delete confirmation (No), the second one (Yes) and the delete message.
                using (var dialogs = new Dialogs(DialogResult.OK, DialogResult.OK, DialogResult.No, DialogResult.Yes, DialogResult.OK))
                using (var frm = new frm_user())
                {
                    frm.Show();
                    Assert.Equal(2, Listed(frm, "dv_user"));
                    Assert.Equal("Total : 2 record", Ui.Get<Label>(frm, "lbl_showRecord").Text);
                    // "adm" matches one of the two users, so the find text filters on part of the
                    // name.
                    Ui.Get<TextBox>(frm, "txt_find").Text = "adm";
                    Assert.Equal(1, Listed(frm, "dv_user"));
                    Ui.Get<TextBox>(frm, "txt_find").Text = "";

                    // Clicking "user" fills the fields from that row, including its level and its
                    // save and delete rights.
                    ClickRow(frm, "User_Name", "user");
                    Assert.Equal("user", Ui.Get<TextBox>(frm, "txt_user_name").Text);
                    Assert.Equal("USER", Ui.Get<ComboBox>(frm, "cbo_user_level").Text);
                    Assert.True(Ui.Get<CheckBox>(frm, "chb_save").Checked);
                    Assert.False(Ui.Get<CheckBox>(frm, "chb_del").Checked);

                    // Renaming the loaded user and saving adds a new user named clerk and leaves
                    // "user" as it was. The count goes from 2 to 3, and the fields are cleared.
                    Ui.Get<TextBox>(frm, "txt_user_name").Text = "clerk";
                    Ui.Get<TextBox>(frm, "txt_user_pass").Text = "p1";
                    Ui.Get<TextBox>(frm, "txt_user_repass").Text = "p1";
                    Ui.Get<Button>(frm, "bt_save").PerformClick();
                    Assert.Equal(3, Listed(frm, "dv_user"));
                    Assert.Equal("", Ui.Get<TextBox>(frm, "txt_user_name").Text);

                    // Saving under a name that already exists updates that user. The count stays
                    // 3, and LOGIN below accepts the new password and level.
                    ClickRow(frm, "User_Name", "clerk");
                    Ui.Get<TextBox>(frm, "txt_user_pass").Text = "p2";
                    Ui.Get<TextBox>(frm, "txt_user_repass").Text = "p2";
                    Ui.Get<ComboBox>(frm, "cbo_user_level").Text = "ADMIN";
                    Ui.Get<Button>(frm, "bt_save").PerformClick();
                    Assert.Equal(3, Listed(frm, "dv_user"));
                    using (var login = new TB_User { User_Name = "clerk", User_Pass = "p2" })
                        Assert.True(login.LOGIN(TestDb.Connection));
                    // LOGIN copies the user's level and rights into Prog. Clerk has no delete
                    // right because it was made from the fields of "user", yet the deletes below
                    // still go through.
                    Assert.Equal("ADMIN", Prog.Get<string>("User_Level"));
                    Assert.False(Prog.Get<bool>("User_isDelete"));

                    // Delete works from the name in the text box. The first click is answered No
                    // and keeps three users; the second is answered Yes and removes clerk.
                    Ui.Get<TextBox>(frm, "txt_user_name").Text = "clerk";
                    Ui.Get<Button>(frm, "bt_delete").PerformClick();
                    Assert.Equal(3, Listed(frm, "dv_user"));
                    Ui.Get<TextBox>(frm, "txt_user_name").Text = "clerk";
                    Ui.Get<Button>(frm, "bt_delete").PerformClick();
                    Assert.Equal(2, Listed(frm, "dv_user"));

                    Assert.Equal(new[]
                    {
                        "SAVE TB_User|บันทึกข้อมูลเรียบร้อย...", "UPDATE TB_User|แก้ไขข้อมูลเรียบร้อย...",
                        "Warning|You want delete user nameclerk Yes or No ?", "Warning|You want delete user nameclerk Yes or No ?",
                        "DELETE TB_User|ลบข้อมูลเรียบร้อย..."
                    }, dialogs.Seen);
                }
            });
        }

        [Fact]
        public void UsersScreenWarnsOfMissingNameOrPasswordAndAMismatch_AndFollowsRights()
        {
            TestDb.CreateInitialized();
            SetRights(false, false);
            Ui.Run(() =>
            {
                using (var dialogs = new Dialogs())
                using (var frm = new frm_user())
                {
                    frm.Show();
                    // With both rights off the buttons are disabled, and PerformClick does nothing
                    // on a disabled button, so the handlers are called through Ui.Call.
                    Assert.False(Ui.Get<Button>(frm, "bt_save").Enabled);
                    Assert.False(Ui.Get<Button>(frm, "bt_delete").Enabled);

                    // Each call stops at the first problem: an empty name, then an empty password,
                    // then a confirmation that differs from the password, and finally a delete
                    // with no name.
                    Ui.Call(frm, "bt_save_Click");
                    Ui.Get<TextBox>(frm, "txt_user_name").Text = "clerk";
                    Ui.Call(frm, "bt_save_Click");
                    Ui.Get<TextBox>(frm, "txt_user_pass").Text = "p1";
                    Ui.Get<TextBox>(frm, "txt_user_repass").Text = "p2";
                    Ui.Call(frm, "bt_save_Click");
                    Ui.Get<TextBox>(frm, "txt_user_name").Text = "";
                    Ui.Call(frm, "bt_delete_Click");

                    Assert.Equal(new[]
                    {
                        "Warning|Please input user name !!!", "Warning|Please input password !!!",
                        "Warning|Confirm password is incorrect.!!!", "Warning|Please input user name !!!"
                    }, dialogs.Seen);
                    // None of these calls changed the two seeded users.
                    Assert.Equal(2, TestDb.Count("SELECT COUNT(*) FROM TB_User"));
                }
            });
        }

        [Fact]
        public void MemberTypesScreenListsSearchesProposesAnIdAddsUpdatesAndDeletes()
        {
            TestDb.CreateInitialized();
            SetRights(true, true);
            Ui.Run(() =>
            {
                // The answers come in the same order as in the users test: save, update, No, Yes,
                // then the delete message.
                using (var dialogs = new Dialogs(DialogResult.OK, DialogResult.OK, DialogResult.No, DialogResult.Yes, DialogResult.OK))
                using (var frm = new frm_Member_Type())
                {
                    frm.Show();
                    // Five member types are seeded, and "VIP" matches one of them.
                    Assert.Equal(5, Listed(frm, "dv_Memtype"));
                    Ui.Get<TextBox>(frm, "txt_find").Text = "VIP";
                    Assert.Equal(1, Listed(frm, "dv_Memtype"));
                    Ui.Get<TextBox>(frm, "txt_find").Text = "";

                    ClickRow(frm, "Type_ID", "5");
                    Assert.Equal("ลูกค้าเงินสด", Ui.Get<TextBox>(frm, "txt_name").Text);
                    Assert.Equal("ขาประจำ", Ui.Get<TextBox>(frm, "txt_desc").Text);

                    // With five types up to ID 5, bt_auto proposes 6 for the new type.
                    Ui.Get<Button>(frm, "bt_auto").PerformClick();
                    Assert.Equal("6", Ui.Get<TextBox>(frm, "txt_type_id").Text);
                    Ui.Get<TextBox>(frm, "txt_name").Text = "ลูกค้าส่ง";
                    Ui.Get<Button>(frm, "bt_save").PerformClick();
                    Assert.Equal(6, Listed(frm, "dv_Memtype"));

                    // Saving with an existing ID updates that type, so the count stays 6. The find
                    // box then matches the new name by part of it.
                    ClickRow(frm, "Type_ID", "6");
                    Ui.Get<TextBox>(frm, "txt_name").Text = "ลูกค้าส่งรายใหญ่";
                    Ui.Get<Button>(frm, "bt_save").PerformClick();
                    Assert.Equal(6, Listed(frm, "dv_Memtype"));
                    Ui.Get<TextBox>(frm, "txt_find").Text = "รายใหญ่";
                    Assert.Equal(1, Listed(frm, "dv_Memtype"));

                    ClickRow(frm, "Type_ID", "6");
                    // The first delete is answered No, so the table still has six rows.
                    Ui.Get<Button>(frm, "bt_del").PerformClick();
                    Assert.Equal(6, TestDb.Count("SELECT COUNT(*) FROM TB_Member_Type"));
                    Ui.Get<Button>(frm, "bt_del").PerformClick();
                    // Five rows are listed, although the find box still holds text that only the
                    // deleted type matched, so the view no longer applies that search after the
                    // delete.
                    Assert.Equal(5, Listed(frm, "dv_Memtype"));

                    Assert.Equal(new[]
                    {
                        "SAVE TB_Member_Type|บันทึกข้อมูลเรียบร้อย...", "UPDATE TB_Member_Type|แก้ไขข้อมูลเรียบร้อย...",
                        "Warning|You want delete nameลูกค้าส่งรายใหญ่ Yes or No ?", "Warning|You want delete nameลูกค้าส่งรายใหญ่ Yes or No ?",
                        "DELETE TB_Member_Type|ลบข้อมูลเรียบร้อย..."
                    }, dialogs.Seen);
                }
            });
        }

        [Fact]
        public void MemberTypesScreenWarnsOfMissingIdOrName_AndFollowsRights()
        {
            TestDb.CreateInitialized();
            SetRights(false, false);
            Ui.Run(() =>
            {
                using (var dialogs = new Dialogs())
                using (var frm = new frm_Member_Type())
                {
                    frm.Show();
                    Assert.False(Ui.Get<Button>(frm, "bt_save").Enabled);
                    Assert.False(Ui.Get<Button>(frm, "bt_del").Enabled);

                    // Without an ID, save warns about the ID first. With ID 9 but no name, both
                    // save and delete warn about the name, and no member type is added or removed.
                    Ui.Call(frm, "bt_save_Click");
                    Ui.Get<TextBox>(frm, "txt_type_id").Text = "9";
                    Ui.Call(frm, "bt_save_Click");
                    Ui.Call(frm, "bt_del_Click");
                    Assert.Equal(new[] { "Warning|Please input ID !!!", "Warning|Please input Name !!!", "Warning|Please input Name !!!" }, dialogs.Seen);
                    Assert.Equal(5, TestDb.Count("SELECT COUNT(*) FROM TB_Member_Type"));
                }
            });
        }
    }
}
