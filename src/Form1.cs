/*
 * Main window, opened by the login form after a successful login. It shows the company, the
 * logged-in user and the build, and opens the users, member types and report screens. The users
 * screen is for the ADMIN and ADMINISTRATOR levels only, as that screen's own legend says.
 */
using System;
using System.Windows.Forms;
using PelmeLio.Core;
using PelmeLio.FromUI;

namespace PelmeLio
{
    public partial class Form1
    {
        private void Form1_Load(object sender, EventArgs e)
        {
            lbl_company.Text = Program.Company_Name;
            lbl_user.Text = "ผู้ใช้งาน : " + Program.User_Name + " (" + Program.User_Level + ")";
            lbl_version.Text = cs_accessories.GetVersionProgram();
        }

        private void bt_user_Click(object sender, EventArgs e)
        {
            if (Program.User_Level != "ADMIN" && Program.User_Level != "ADMINISTRATOR")
            {
                cs_accessories.ShowWarning("เฉพาะผู้ใช้ระดับ ADMIN เท่านั้น", "Warning");
                return;
            }
            using (frm_user frm = new frm_user())
                frm.ShowDialog(this);
        }

        private void bt_member_type_Click(object sender, EventArgs e)
        {
            using (frm_Member_Type frm = new frm_Member_Type())
                frm.ShowDialog(this);
        }

        private void bt_report_Click(object sender, EventArgs e)
        {
            using (frm_report frm = new frm_report())
                frm.ShowDialog(this);
        }

        private void bt_exit_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
