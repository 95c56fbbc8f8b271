using System.Drawing;
using System.Windows.Forms;

namespace PelmeLio
{
    public partial class Form1 : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lbl_company;
        private Label lbl_user;
        private Label lbl_version;
        private Button bt_user;
        private Button bt_member_type;
        private Button bt_report;
        private Button bt_exit;

        public Form1()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.lbl_company = new Label();
            this.lbl_user = new Label();
            this.lbl_version = new Label();
            this.bt_user = new Button();
            this.bt_member_type = new Button();
            this.bt_report = new Button();
            this.bt_exit = new Button();
            this.SuspendLayout();

            // lbl_company
            this.lbl_company.Location = new Point(0, 20);
            this.lbl_company.Size = new Size(800, 44);
            this.lbl_company.Font = new Font("Tahoma", 16F, FontStyle.Bold);
            this.lbl_company.TextAlign = ContentAlignment.MiddleCenter;
            this.lbl_company.Name = "lbl_company";

            // lbl_user
            this.lbl_user.Location = new Point(0, 70);
            this.lbl_user.Size = new Size(800, 24);
            this.lbl_user.Font = new Font("Tahoma", 10F);
            this.lbl_user.TextAlign = ContentAlignment.MiddleCenter;
            this.lbl_user.Name = "lbl_user";

            // bt_user
            this.bt_user.Location = new Point(250, 110);
            this.bt_user.Size = new Size(300, 50);
            this.bt_user.Text = "ข้อมูลผู้ใช้งาน";
            this.bt_user.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            this.bt_user.Name = "bt_user";
            this.bt_user.Click += new System.EventHandler(this.bt_user_Click);

            // bt_member_type
            this.bt_member_type.Location = new Point(250, 170);
            this.bt_member_type.Size = new Size(300, 50);
            this.bt_member_type.Text = "ประเภทสมาชิก";
            this.bt_member_type.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            this.bt_member_type.Name = "bt_member_type";
            this.bt_member_type.Click += new System.EventHandler(this.bt_member_type_Click);

            // bt_report
            this.bt_report.Location = new Point(250, 230);
            this.bt_report.Size = new Size(300, 50);
            this.bt_report.Text = "รายงานการรับซื้อ / ขาย";
            this.bt_report.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            this.bt_report.Name = "bt_report";
            this.bt_report.Click += new System.EventHandler(this.bt_report_Click);

            // bt_exit
            this.bt_exit.Location = new Point(250, 310);
            this.bt_exit.Size = new Size(300, 50);
            this.bt_exit.Text = "ออกจากโปรแกรม";
            this.bt_exit.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            this.bt_exit.ForeColor = Color.FromArgb(192, 64, 0);
            this.bt_exit.Name = "bt_exit";
            this.bt_exit.Click += new System.EventHandler(this.bt_exit_Click);

            // lbl_version
            this.lbl_version.Location = new Point(0, 420);
            this.lbl_version.Size = new Size(790, 22);
            this.lbl_version.Font = new Font("Tahoma", 8F);
            this.lbl_version.ForeColor = Color.Gray;
            this.lbl_version.TextAlign = ContentAlignment.MiddleRight;
            this.lbl_version.Name = "lbl_version";

            // Form1
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.lbl_company);
            this.Controls.Add(this.lbl_user);
            this.Controls.Add(this.bt_user);
            this.Controls.Add(this.bt_member_type);
            this.Controls.Add(this.bt_report);
            this.Controls.Add(this.bt_exit);
            this.Controls.Add(this.lbl_version);
            this.Font = new Font("Tahoma", 10F);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Name = "Form1";
            Text = "PelmeLio";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
        }
    }
}
