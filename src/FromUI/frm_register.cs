/*
 * Registration dialog that the program opens at startup when the license has expired. On load it
 * shows the machine ID and sets up the trial area from the days remaining. From there the user can
 * copy the ID, view it as a QR code, enter a key or start a trial. A valid key or a new trial sets
 * DialogResult to OK, which lets the caller go on to the login form, while the exit button ends
 * the application instead.
 */
using PelmeLio.Core;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelmeLio.FromUI
{
    public class frm_register : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lbl_title;
        private Label lbl_machineId;
        private TextBox txc_machineId;
        private Button bt_copy;
        private Label lbl_key;
        private TextBox txc_licenseKey;
        private Button bt_register;
        private Button bt_cancel;
        private Button bt_trial;
        private Label lbl_trialInfo;
        private Button bt_qr;
        private Label lbl_status;

        public frm_register()
        {
            InitializeComponent();
        }

        private void frm_register_Load(object sender, EventArgs e)
        {
            txc_machineId.Text = LicenseManager.GetMachineId();
            
            // A value of -1 is the only case that shows the trial button. The button and
            // lbl_trialInfo share the same rectangle, so the label is blanked while the button is
            // visible. A positive count, such as 7, hides the button and shows 7 days left in
            // orange. A count of 0, or any other negative value, shows the expired message in red.
            int remaining = LicenseManager.GetTrialDaysRemaining();
            if (remaining == -1)
            {
                bt_trial.Visible = true;
                // The 15 here is a literal that matches the designer text; it is not read from
                // LicenseManager.
                bt_trial.Text = $"ทดลองใช้งาน {15} วัน";
                lbl_trialInfo.Text = "";
            }
            else if (remaining > 0)
            {
                bt_trial.Visible = false;
                lbl_trialInfo.ForeColor = Color.DarkOrange;
                lbl_trialInfo.Text = $"กำลังทดลองใช้งาน : เหลือ {remaining} วัน";
            }
            else
            {
                bt_trial.Visible = false;
                lbl_trialInfo.ForeColor = Color.Red;
                lbl_trialInfo.Text = "หมดอายุทดลองใช้งานแล้ว กรุณาลงทะเบียน";
            }
        }

        private void bt_copy_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(txc_machineId.Text);
            MessageBox.Show("คัดลอก Machine ID แล้ว", "แจ้งเตือน", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void bt_register_Click(object sender, EventArgs e)
        {
            // The box converts typed letters to upper case, and Trim drops surrounding whitespace.
            // An input of " abc " therefore reaches ValidateKey as "ABC".
            string inputKey = txc_licenseKey.Text.Trim();

            if (string.IsNullOrEmpty(inputKey))
            {
                lbl_status.ForeColor = Color.Red;
                lbl_status.Text = "กรุณากรอก License Key";
                return;
            }

            // SaveKey runs only after ValidateKey returns true. A rejected key keeps the dialog
            // open with a red message.
            if (LicenseManager.ValidateKey(inputKey))
            {
                LicenseManager.SaveKey(inputKey);
                MessageBox.Show("ลงทะเบียนสำเร็จ! กรุณาเปิดโปรแกรมใหม่", "สำเร็จ", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Setting DialogResult on a modal form ends ShowDialog with OK, and this is what
                // lets Main continue to login.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                lbl_status.ForeColor = Color.Red;
                lbl_status.Text = "License Key ไม่ถูกต้อง กรุณาตรวจสอบอีกครั้ง";
            }
        }

        private void bt_qr_Click(object sender, EventArgs e)
        {
            var frmQr = new frm_qr(txc_machineId.Text);
            frmQr.ShowDialog(this);
        }

        private void bt_trial_Click(object sender, EventArgs e)
        {
            // No check of the remaining days is made here. The button is visible only when the
            // load step got -1.
            LicenseManager.StartTrial();
            MessageBox.Show($"เริ่มทดลองใช้งาน {15} วันแล้ว", "ทดลองใช้งาน", MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void bt_cancel_Click(object sender, EventArgs e)
        {
            // Exit closes this dialog without an OK result, so Main returns before the login form
            // starts.
            Application.Exit();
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

        private void InitializeComponent()
        {
            this.lbl_title = new Label();
            this.lbl_machineId = new Label();
            this.txc_machineId = new TextBox();
            this.bt_copy = new Button();
            this.lbl_key = new Label();
            this.txc_licenseKey = new TextBox();
            this.bt_register = new Button();
            this.bt_cancel = new Button();
            this.bt_trial = new Button();
            this.lbl_trialInfo = new Label();
            this.bt_qr = new Button();
            this.lbl_status = new Label();
            this.SuspendLayout();

            // lbl_title
            this.lbl_title.Location = new Point(0, 15);
            this.lbl_title.Size = new Size(460, 26);
            this.lbl_title.Text = "ลงทะเบียนโปรแกรม PelmeLio";
            this.lbl_title.Font = new Font("Tahoma", 13F, FontStyle.Bold);
            this.lbl_title.TextAlign = ContentAlignment.MiddleCenter;

            // lbl_machineId
            this.lbl_machineId.AutoSize = true;
            this.lbl_machineId.Location = new Point(20, 55);
            this.lbl_machineId.Text = "รหัสเครื่อง (Machine ID) :";
            this.lbl_machineId.Font = new Font("Tahoma", 10F);

            // txc_machineId
            this.txc_machineId.Location = new Point(20, 75);
            this.txc_machineId.Size = new Size(300, 26);
            this.txc_machineId.ReadOnly = true;
            this.txc_machineId.Font = new Font("Courier New", 12F, FontStyle.Bold);
            this.txc_machineId.BackColor = Color.LightYellow;
            this.txc_machineId.Name = "txc_machineId";
            this.txc_machineId.TextAlign = HorizontalAlignment.Center;

            // bt_copy
            this.bt_copy.Location = new Point(330, 74);
            this.bt_copy.Size = new Size(50, 28);
            this.bt_copy.Text = "คัดลอก";
            this.bt_copy.Font = new Font("Tahoma", 9F);
            this.bt_copy.Name = "bt_copy";
            this.bt_copy.Click += new EventHandler(this.bt_copy_Click);

            // bt_qr
            this.bt_qr.Location = new Point(388, 74);
            this.bt_qr.Size = new Size(52, 28);
            this.bt_qr.Text = "QR";
            this.bt_qr.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.bt_qr.BackColor = Color.DimGray;
            this.bt_qr.ForeColor = Color.White;
            this.bt_qr.Name = "bt_qr";
            this.bt_qr.Click += new EventHandler(this.bt_qr_Click);

            // lbl_key
            this.lbl_key.AutoSize = true;
            this.lbl_key.Location = new Point(20, 115);
            this.lbl_key.Text = "License Key :";
            this.lbl_key.Font = new Font("Tahoma", 10F);

            // txc_licenseKey
            this.txc_licenseKey.Location = new Point(20, 135);
            this.txc_licenseKey.Size = new Size(300, 26);
            this.txc_licenseKey.Font = new Font("Courier New", 12F);
            this.txc_licenseKey.CharacterCasing = CharacterCasing.Upper;
            this.txc_licenseKey.Name = "txc_licenseKey";
            this.txc_licenseKey.TextAlign = HorizontalAlignment.Center;

            // bt_register
            this.bt_register.Location = new Point(20, 175);
            this.bt_register.Size = new Size(140, 34);
            this.bt_register.Text = "ลงทะเบียน";
            this.bt_register.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.bt_register.BackColor = Color.SteelBlue;
            this.bt_register.ForeColor = Color.White;
            this.bt_register.Name = "bt_register";
            this.bt_register.Click += new EventHandler(this.bt_register_Click);

            // bt_cancel
            this.bt_cancel.Location = new Point(295, 175);
            this.bt_cancel.Size = new Size(140, 34);
            this.bt_cancel.Text = "ออกจากโปรแกรม";
            this.bt_cancel.Font = new Font("Tahoma", 9F);
            this.bt_cancel.Name = "bt_cancel";
            this.bt_cancel.Click += new EventHandler(this.bt_cancel_Click);

            // bt_trial
            this.bt_trial.Location = new Point(20, 220);
            this.bt_trial.Size = new Size(420, 36);
            this.bt_trial.Text = "ทดลองใช้งาน 15 วัน";
            this.bt_trial.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            this.bt_trial.BackColor = Color.ForestGreen;
            this.bt_trial.ForeColor = Color.White;
            this.bt_trial.Name = "bt_trial";
            this.bt_trial.Visible = false;
            this.bt_trial.Click += new EventHandler(this.bt_trial_Click);

            // lbl_trialInfo
            this.lbl_trialInfo.Location = new Point(20, 220);
            this.lbl_trialInfo.Size = new Size(420, 36);
            this.lbl_trialInfo.Text = "";
            this.lbl_trialInfo.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.lbl_trialInfo.TextAlign = ContentAlignment.MiddleCenter;
            this.lbl_trialInfo.Name = "lbl_trialInfo";

            // lbl_status
            this.lbl_status.Location = new Point(20, 265);
            this.lbl_status.Size = new Size(420, 22);
            this.lbl_status.Text = "";
            this.lbl_status.Font = new Font("Tahoma", 9F);
            this.lbl_status.Name = "lbl_status";

            // frm_register
            this.AutoScaleDimensions = new SizeF(7F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(460, 300);
            this.Controls.Add(this.lbl_title);
            this.Controls.Add(this.lbl_machineId);
            this.Controls.Add(this.txc_machineId);
            this.Controls.Add(this.bt_copy);
            this.Controls.Add(this.lbl_key);
            this.Controls.Add(this.txc_licenseKey);
            this.Controls.Add(this.bt_register);
            this.Controls.Add(this.bt_cancel);
            this.Controls.Add(this.bt_trial);
            this.Controls.Add(this.lbl_trialInfo);
            this.Controls.Add(this.bt_qr);
            this.Controls.Add(this.lbl_status);
            this.Font = new Font("Tahoma", 10F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm_register";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "ลงทะเบียนโปรแกรม";
            this.Load += new EventHandler(this.frm_register_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
