/*
 * Login form that Main runs after the licence check. On load it reads Connection.xml into the
 * Program connection fields and, when that worked, makes sure the database has its tables and
 * loads the company. The connection settings can be saved only with the configuration password;
 * saving rereads them and, when the database can't be opened, offers to create it. A successful
 * login hides this form and opens the main window, and closing the main window ends the program.
 */
using PelmeLio.Core;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelmeLio.FromUI
{
    public class frm_login : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lbl_title;
        private Label lbl_user;
        private TextBox txt_user;
        private Label lbl_pass;
        private TextBox txt_pass;
        private Button bt_login;
        private Button bt_exit;
        private GroupBox grp_config;
        private Label lbl_server;
        private TextBox txt_server;
        private Label lbl_login_id;
        private TextBox txt_login_id;
        private Label lbl_login_pass;
        private TextBox txt_login_pass;
        private Label lbl_db_name;
        private TextBox txt_db_name;
        private Label lbl_pass_config;
        private TextBox txt_pass_config;
        private Button bt_save_config;

        public frm_login()
        {
            InitializeComponent();
        }

        private void frm_login_Load(object sender, EventArgs e)
        {
            // ReadXML's result is kept in Program.chkBool_readXmlConstr, and when it is false the
            // database is not touched on load, so the form still opens and the connection boxes
            // can be filled in and saved.
            Program.chkBool_readXmlConstr = cs_accessories.ReadXML();
            // Runs whether or not the read worked, so the boxes always show whatever the Program
            // connection fields hold at this point.
            ShowConnection();
            if (Program.chkBool_readXmlConstr)
                PrepareDatabase();
        }

        private void ShowConnection()
        {
            txt_server.Text = Program.DB_serverName;
            txt_login_id.Text = Program.DB_login;
            txt_login_pass.Text = Program.DB_pass;
            txt_db_name.Text = Program.DB_name;
        }

        /// <summary>
        /// Creates the missing tables, views and sample rows and loads the company. False when the
        /// database can't be opened.
        /// </summary>
        private bool PrepareDatabase()
        {
            // The database check comes first, so the company is loaded only after
            // EnsureDatabaseInitialized reports true; on false nothing is loaded and the caller
            // decides what to do.
            if (!cs_function.EnsureDatabaseInitialized(Program.connectionstring))
                return false;
            // The company object lives only for this one load, and LoadCompanyNoID is given the
            // connection string rather than an open connection.
            using (TB_Company company = new TB_Company())
                company.LoadCompanyNoID(Program.connectionstring);
            return true;
        }

        private void bt_save_config_Click(object sender, EventArgs e)
        {
            // A plain, case-sensitive string comparison; on a mismatch nothing is written and
            // focus goes back to the password box.
            if (txt_pass_config.Text != Program.PassConfig)
            {
                cs_accessories.ShowWarning("รหัสผ่านตั้งค่าไม่ถูกต้อง !!!", "Warning");
                txt_pass_config.Focus();
                return;
            }
            // When writing fails, the method returns before rereading, so the Program connection
            // fields keep their earlier values.
            if (!cs_accessories.WriteXMLna(txt_server.Text, txt_login_id.Text, txt_login_pass.Text, txt_db_name.Text))
                return;
            // Rereading the file just written means PrepareDatabase works from the saved settings
            // and not straight from the text boxes.
            Program.chkBool_readXmlConstr = cs_accessories.ReadXML();
            // On false, CreateDatabase is given the four separate settings instead of the
            // connection string.
            if (PrepareDatabase())
                cs_accessories.ShowOK("บันทึกการเชื่อมต่อเรียบร้อย...", "Connection");
            else
                cs_function.CreateDatabase(Program.DB_serverName, Program.DB_login, Program.DB_pass, Program.DB_name);
        }

        private void bt_login_Click(object sender, EventArgs e)
        {
            // The user object is disposed before the main window opens, and only the result of
            // LOGIN is used here; on false this form stays as it is.
            using (TB_User user = new TB_User())
            {
                user.User_Name = txt_user.Text;
                user.User_Pass = txt_pass.Text;
                if (!user.LOGIN(Program.connectionstring))
                    return;
            }
            Form1 main = new Form1();
            // Subscribing before Show means that closing the main window also closes this hidden
            // form.
            main.FormClosed += (s, a) => Close();
            Hide();
            main.Show();
        }

        private void bt_exit_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer code

        /// <summary>
        /// AcceptButton makes Enter in any text box, including the configuration boxes, run the
        /// login, not the save.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl_title = new Label();
            this.lbl_user = new Label();
            this.txt_user = new TextBox();
            this.lbl_pass = new Label();
            this.txt_pass = new TextBox();
            this.bt_login = new Button();
            this.bt_exit = new Button();
            this.grp_config = new GroupBox();
            this.lbl_server = new Label();
            this.txt_server = new TextBox();
            this.lbl_login_id = new Label();
            this.txt_login_id = new TextBox();
            this.lbl_login_pass = new Label();
            this.txt_login_pass = new TextBox();
            this.lbl_db_name = new Label();
            this.txt_db_name = new TextBox();
            this.lbl_pass_config = new Label();
            this.txt_pass_config = new TextBox();
            this.bt_save_config = new Button();
            this.grp_config.SuspendLayout();
            this.SuspendLayout();

            // lbl_title
            this.lbl_title.Location = new Point(0, 15);
            this.lbl_title.Size = new Size(460, 26);
            this.lbl_title.Text = "เข้าสู่ระบบ";
            this.lbl_title.Font = new Font("Tahoma", 13F, FontStyle.Bold);
            this.lbl_title.TextAlign = ContentAlignment.MiddleCenter;

            // lbl_user
            this.lbl_user.Location = new Point(20, 58);
            this.lbl_user.Size = new Size(130, 22);
            this.lbl_user.Text = "ชื่อผู้ใช้ :";

            // txt_user
            this.txt_user.Location = new Point(150, 55);
            this.txt_user.Size = new Size(290, 26);
            this.txt_user.Name = "txt_user";

            // lbl_pass
            this.lbl_pass.Location = new Point(20, 93);
            this.lbl_pass.Size = new Size(130, 22);
            this.lbl_pass.Text = "รหัสผ่าน :";

            // txt_pass
            this.txt_pass.Location = new Point(150, 90);
            this.txt_pass.Size = new Size(290, 26);
            this.txt_pass.PasswordChar = '*';
            this.txt_pass.Name = "txt_pass";

            // bt_login
            this.bt_login.Location = new Point(150, 128);
            this.bt_login.Size = new Size(140, 34);
            this.bt_login.Text = "เข้าสู่ระบบ";
            this.bt_login.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.bt_login.BackColor = Color.SteelBlue;
            this.bt_login.ForeColor = Color.White;
            this.bt_login.Name = "bt_login";
            this.bt_login.Click += new EventHandler(this.bt_login_Click);

            // bt_exit
            this.bt_exit.Location = new Point(300, 128);
            this.bt_exit.Size = new Size(140, 34);
            this.bt_exit.Text = "ออกจากโปรแกรม";
            this.bt_exit.Font = new Font("Tahoma", 9F);
            this.bt_exit.Name = "bt_exit";
            this.bt_exit.Click += new EventHandler(this.bt_exit_Click);

            // lbl_server
            this.lbl_server.Location = new Point(10, 28);
            this.lbl_server.Size = new Size(150, 22);
            this.lbl_server.Text = "Server :";

            // txt_server
            this.txt_server.Location = new Point(160, 25);
            this.txt_server.Size = new Size(250, 26);
            this.txt_server.Name = "txt_server";

            // lbl_login_id
            this.lbl_login_id.Location = new Point(10, 60);
            this.lbl_login_id.Size = new Size(150, 22);
            this.lbl_login_id.Text = "Login ID :";

            // txt_login_id
            this.txt_login_id.Location = new Point(160, 57);
            this.txt_login_id.Size = new Size(250, 26);
            this.txt_login_id.Name = "txt_login_id";

            // lbl_login_pass
            this.lbl_login_pass.Location = new Point(10, 92);
            this.lbl_login_pass.Size = new Size(150, 22);
            this.lbl_login_pass.Text = "Password :";

            // txt_login_pass
            this.txt_login_pass.Location = new Point(160, 89);
            this.txt_login_pass.Size = new Size(250, 26);
            this.txt_login_pass.PasswordChar = '*';
            this.txt_login_pass.Name = "txt_login_pass";

            // lbl_db_name
            this.lbl_db_name.Location = new Point(10, 124);
            this.lbl_db_name.Size = new Size(150, 22);
            this.lbl_db_name.Text = "Database :";

            // txt_db_name
            this.txt_db_name.Location = new Point(160, 121);
            this.txt_db_name.Size = new Size(250, 26);
            this.txt_db_name.Name = "txt_db_name";

            // lbl_pass_config
            this.lbl_pass_config.Location = new Point(10, 156);
            this.lbl_pass_config.Size = new Size(150, 22);
            this.lbl_pass_config.Text = "รหัสผ่านตั้งค่า :";

            // txt_pass_config
            this.txt_pass_config.Location = new Point(160, 153);
            this.txt_pass_config.Size = new Size(250, 26);
            this.txt_pass_config.PasswordChar = '*';
            this.txt_pass_config.Name = "txt_pass_config";

            // bt_save_config
            this.bt_save_config.Location = new Point(160, 188);
            this.bt_save_config.Size = new Size(250, 32);
            this.bt_save_config.Text = "บันทึกการเชื่อมต่อ";
            this.bt_save_config.Name = "bt_save_config";
            this.bt_save_config.Click += new EventHandler(this.bt_save_config_Click);

            // grp_config
            this.grp_config.Location = new Point(20, 180);
            this.grp_config.Size = new Size(420, 232);
            this.grp_config.Text = "ตั้งค่าการเชื่อมต่อฐานข้อมูล";
            this.grp_config.Font = new Font("Tahoma", 9F);
            this.grp_config.Controls.Add(this.lbl_server);
            this.grp_config.Controls.Add(this.txt_server);
            this.grp_config.Controls.Add(this.lbl_login_id);
            this.grp_config.Controls.Add(this.txt_login_id);
            this.grp_config.Controls.Add(this.lbl_login_pass);
            this.grp_config.Controls.Add(this.txt_login_pass);
            this.grp_config.Controls.Add(this.lbl_db_name);
            this.grp_config.Controls.Add(this.txt_db_name);
            this.grp_config.Controls.Add(this.lbl_pass_config);
            this.grp_config.Controls.Add(this.txt_pass_config);
            this.grp_config.Controls.Add(this.bt_save_config);

            // frm_login
            this.AcceptButton = this.bt_login;
            this.AutoScaleDimensions = new SizeF(7F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(460, 430);
            this.Controls.Add(this.lbl_title);
            this.Controls.Add(this.lbl_user);
            this.Controls.Add(this.txt_user);
            this.Controls.Add(this.lbl_pass);
            this.Controls.Add(this.txt_pass);
            this.Controls.Add(this.bt_login);
            this.Controls.Add(this.bt_exit);
            this.Controls.Add(this.grp_config);
            this.Font = new Font("Tahoma", 10F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frm_login";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "เข้าสู่ระบบ";
            this.Load += new EventHandler(this.frm_login_Load);
            this.grp_config.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
