/*
 * Lets an operator list, add or update, and delete user accounts, each with a user level from USER
 * or ADMIN and a set of permission flags. Load and the New button share one reset path: it
 * disables Save and Delete when the Program flags deny them, clears the inputs, reloads the user
 * table and binds the grid to that table's DataView. Clicking a grid row copies the row into the
 * editors. Save and Delete push the editor values into one shared TB_User object and reset the
 * form when the call reports success. The search box filters the same DataView the grid shows.
 */
using PelmeLio.Core;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PelmeLio.FromUI
{
    public class frm_user : Form
    {
        /// <summary>
        /// View over dtload_user that the grid is bound to; txt_find_TextChanged filters it. It
        /// stays null until LoadDataUser first succeeds.
        /// </summary>
        private DataView dv_user;

        private IContainer components = null;

        private Label lbl_showRecord;

        private Label label13;

        private Panel panel2;

        private KDLL_Controls.us_textboxFixBorder txt_find;

        private DataGridView dataGridView1;

        private Button bt_save;

        private Button bt_new;

        private KDLL_Controls.us_textboxFixBorder txt_user_repass;

        private KDLL_Controls.us_textboxFixBorder txt_desc;

        private KDLL_Controls.us_comboboxNoKeyDown cbo_user_level;

        private Label label9;

        private Label label8;

        private KDLL_Controls.us_textboxFixBorder txt_user_pass;

        private KDLL_Controls.us_textboxFixBorder txt_user_name;

        private Label label4;

        private Label label3;

        private Label label2;

        private Label label1;

        private Label label7;

        private Label label6;

        private DataGridViewTextBoxColumn AID;

        private DataGridViewTextBoxColumn User_Name;

        private DataGridViewTextBoxColumn User_Pass;

        private DataGridViewTextBoxColumn User_Level;

        private DataGridViewTextBoxColumn User_Desc;

        private DataGridViewCheckBoxColumn is_SaveEdit;

        private DataGridViewCheckBoxColumn is_Delete;

        private DataGridViewCheckBoxColumn is_Weight;

        private DataGridViewCheckBoxColumn is_edit_weight;

        private DataGridViewCheckBoxColumn is_save_stock;

        private DataGridViewTextBoxColumn FDATE;

        private Button bt_exit;

        private Button bt_delete;

        /// <summary>
        /// Single TB_User reused by every save and delete; its properties are overwritten from the
        /// editors before each call.
        /// </summary>
        private TB_User dUser = new TB_User();

        private DataTable dtload_user = new DataTable();

        private CheckBox chb_save;

        private CheckBox chb_saveStock;

        private CheckBox chb_del;

        private CheckBox chb_weight;

        private CheckBox chb_weightEdit;

        public frm_user()
        {
            InitializeComponent();
        }

        private void frm_user_Load(object sender, EventArgs e)
        {
            try
            {
                // Reuses the New handler so the first display matches the state after pressing
                // New.
                bt_new_Click(sender, e);
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, "frm_user_Load");
            }
        }

        private void bt_exit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void bt_new_Click(object sender, EventArgs e)
        {
            try
            {
                // Once disabled here, nothing in this form enables these buttons again, so the
                // gate lasts for the form's lifetime.
                if (!Program.User_isSave)
                {
                    bt_save.Enabled = false;
                }
                if (!Program.User_isDelete)
                {
                    bt_delete.Enabled = false;
                }
                // Clear the editors before the reload so no values from a previously selected row
                // remain.
                cs_accessories.ClearTextbox_in_Form(this);
                LoadDataUser();
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, "frm_user_OnClickNew");
            }
        }

        private void LoadDataUser()
        {
            try
            {
                dtload_user = dUser.LoadData(Program.connectionstring);
                // The grid is bound to the table's DefaultView rather than the table itself, so a
                // RowFilter set on dv_user hides rows in the grid.
                dv_user = dtload_user.DefaultView;
                dataGridView1.DataSource = dv_user;
                // Counts every row of the loaded table, not only the rows the current filter
                // shows; five users give "Total : 5 record".
                lbl_showRecord.Text = "Total : " + dtload_user.Rows.Count.ToString() + " record";
                // Index 0 is "USER", the first item added to cbo_user_level, so each reload resets
                // the level to USER.
                cbo_user_level.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, "LoadDataUser");
            }
        }

        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // A header-row click arrives with RowIndex -1 and is ignored.
                if (e.RowIndex >= 0)
                {
                    // The cells are read by column Name, so these strings must match the names set
                    // on the grid columns. A null value or text that is not "True" or "False"
                    // throws here, and the catch below reports it.
                    cs_accessories.ChangeDataTextbox_Invoke(dataGridView1.Rows[e.RowIndex].Cells["User_Name"].Value.ToString(), txt_user_name);
                    cs_accessories.ChangeDataTextbox_Invoke(dataGridView1.Rows[e.RowIndex].Cells["User_Pass"].Value.ToString(), txt_user_pass);
                    cs_accessories.ChangeDataCombobox_Invoke(dataGridView1.Rows[e.RowIndex].Cells["User_Level"].Value.ToString(), cbo_user_level);
                    cs_accessories.ChangeDataTextbox_Invoke(dataGridView1.Rows[e.RowIndex].Cells["User_Desc"].Value.ToString(), txt_desc);
                    // Convert.ToBoolean parses the cell's text form, such as "True", without
                    // regard to case.
                    chb_save.Checked = Convert.ToBoolean(dataGridView1.Rows[e.RowIndex].Cells["is_SaveEdit"].Value.ToString());
                    chb_del.Checked = Convert.ToBoolean(dataGridView1.Rows[e.RowIndex].Cells["is_Delete"].Value.ToString());
                    chb_weight.Checked = Convert.ToBoolean(dataGridView1.Rows[e.RowIndex].Cells["is_Weight"].Value.ToString());
                    chb_weightEdit.Checked = Convert.ToBoolean(dataGridView1.Rows[e.RowIndex].Cells["is_edit_weight"].Value.ToString());
                    chb_saveStock.Checked = Convert.ToBoolean(dataGridView1.Rows[e.RowIndex].Cells["is_save_stock"].Value.ToString());
                }
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, "dataGridView1_CellClick");
            }
        }

        private void bt_save_Click(object sender, EventArgs e)
        {
            try
            {
                // Checks run in order, and only the first failing one warns and moves focus to its
                // box. For example, an empty name is reported even if the two passwords differ.
                if (txt_user_name.Text == "")
                {
                    cs_accessories.ShowWarning("Please input user name !!!", "Warning");
                    txt_user_name.Focus();
                }
                else if (txt_user_pass.Text == "")
                {
                    cs_accessories.ShowWarning("Please input password !!!", "Warning");
                    txt_user_pass.Focus();
                }
                else if (txt_user_pass.Text != txt_user_repass.Text)
                {
                    cs_accessories.ShowWarning("Confirm password is incorrect.!!!", "Warning");
                    txt_user_repass.Focus();
                }
                else
                {
                    dUser.User_Name = txt_user_name.Text;
                    dUser.User_Pass = txt_user_pass.Text;
                    dUser.User_Level = cbo_user_level.Text;
                    dUser.User_Desc = txt_desc.Text;
                    dUser.is_SaveEdit = chb_save.Checked;
                    dUser.is_Delete = chb_del.Checked;
                    dUser.is_Weight = chb_weight.Checked;
                    dUser.is_edit_weight = chb_weightEdit.Checked;
                    dUser.is_save_stock = chb_saveStock.Checked;
                    // If the call returns false, the form keeps the entered values so they can be
                    // corrected and saved again.
                    if (dUser.InsertAndUpdate(Program.connectionstring))
                    {
                        bt_new_Click(sender, e);
                    }
                }
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, "SAVE");
            }
        }

        private void bt_delete_Click(object sender, EventArgs e)
        {
            try
            {
                // Delete needs only the user name; no other editor is read.
                if (txt_user_name.Text == "")
                {
                    cs_accessories.ShowWarning("Please input user name !!!", "Warning");
                    txt_user_name.Focus();
                }
                else
                {
                    dUser.User_Name = txt_user_name.Text;
                    // The && short-circuits, so DELETE runs only when the answer is Yes. A No
                    // leaves the data and the form unchanged.
                    if (MessageBox.Show("You want delete user name" + dUser.User_Name + " Yes or No ?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No && dUser.DELETE(Program.connectionstring))
                    {
                        bt_new_Click(sender, e);
                    }
                }
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, "DELETE");
            }
        }

        /// <summary>
        /// Filters the grid as the user types, matching the search text anywhere in the user name
        /// or the level.
        /// </summary>
        private void txt_find_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Sorting by name is set on each keystroke so filtered results stay in name order.
                dv_user.Sort = "User_Name";
                // Wraps each [, ], * and % in brackets so the filter treats it literally, and
                // doubles each single quote for the quoted literal. For example, a%b becomes a[%]b
                // and O'Neil becomes O''Neil.
                string text = System.Text.RegularExpressions.Regex.Replace(txt_find.Text.Trim(), @"[\[\]*%]", "[$0]").Replace("'", "''");
                if (!string.IsNullOrEmpty(text))
                {
                    dv_user.RowFilter = "User_Name LIKE '%" + text + "%' OR User_Level LIKE '%" + text + "%'";
                }
                else
                {
                    // An empty or all-space search removes the filter, so every loaded row shows
                    // again.
                    dv_user.RowFilter = "";
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Disposes the designer component container when it exists, then lets Form release the
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, sets its layout, and attaches the event handlers. Each grid
        /// column's DataPropertyName ties it to a column of the loaded table. The column Names are
        /// the keys that dataGridView1_CellClick reads.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frm_user));
            DataGridViewCellStyle dateStyle = new DataGridViewCellStyle();
            panel2 = new Panel();
            lbl_showRecord = new Label();
            label13 = new Label();
            txt_find = new KDLL_Controls.us_textboxFixBorder();
            dataGridView1 = new DataGridView();
            chb_weightEdit = new CheckBox();
            chb_weight = new CheckBox();
            chb_del = new CheckBox();
            chb_save = new CheckBox();
            chb_saveStock = new CheckBox();
            bt_exit = new Button();
            bt_delete = new Button();
            bt_save = new Button();
            bt_new = new Button();
            label9 = new Label();
            label8 = new Label();
            txt_user_pass = new KDLL_Controls.us_textboxFixBorder();
            txt_user_name = new KDLL_Controls.us_textboxFixBorder();
            label4 = new Label();
            label3 = new Label();
            label2 = new Label();
            label1 = new Label();
            label7 = new Label();
            label6 = new Label();
            txt_user_repass = new KDLL_Controls.us_textboxFixBorder();
            txt_desc = new KDLL_Controls.us_textboxFixBorder();
            cbo_user_level = new KDLL_Controls.us_comboboxNoKeyDown();
            AID = new DataGridViewTextBoxColumn();
            User_Name = new DataGridViewTextBoxColumn();
            User_Pass = new DataGridViewTextBoxColumn();
            User_Level = new DataGridViewTextBoxColumn();
            User_Desc = new DataGridViewTextBoxColumn();
            is_SaveEdit = new DataGridViewCheckBoxColumn();
            is_Delete = new DataGridViewCheckBoxColumn();
            is_Weight = new DataGridViewCheckBoxColumn();
            is_edit_weight = new DataGridViewCheckBoxColumn();
            is_save_stock = new DataGridViewCheckBoxColumn();
            FDATE = new DataGridViewTextBoxColumn();
            panel2.SuspendLayout();
            ((ISupportInitialize)dataGridView1).BeginInit();
            SuspendLayout();
            // 
            // panel2
            // 
            panel2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel2.BorderStyle = BorderStyle.FixedSingle;
            panel2.Controls.Add(lbl_showRecord);
            panel2.Controls.Add(label13);
            panel2.Controls.Add(txt_find);
            panel2.Controls.Add(dataGridView1);
            panel2.Location = new Point(12, 253);
            panel2.Name = "panel2";
            panel2.Size = new Size(931, 259);
            panel2.TabIndex = 263;
            // 
            // lbl_showRecord
            // 
            lbl_showRecord.AutoSize = true;
            lbl_showRecord.Font = new Font("Courier New", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lbl_showRecord.ForeColor = Color.Blue;
            lbl_showRecord.Location = new Point(3, 7);
            lbl_showRecord.Name = "lbl_showRecord";
            lbl_showRecord.Size = new Size(105, 15);
            lbl_showRecord.TabIndex = 43;
            lbl_showRecord.Text = "lbl_showRecord";
            // 
            // label13
            // 
            label13.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label13.BackColor = Color.FromArgb(255, 224, 192);
            label13.BorderStyle = BorderStyle.FixedSingle;
            label13.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 222);
            label13.Location = new Point(569, 3);
            label13.Name = "label13";
            label13.Size = new Size(187, 22);
            label13.TabIndex = 42;
            label13.Text = "ค้นหาตามชื่อผู้ใช้งาน";
            label13.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // txt_find
            // 
            txt_find.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            txt_find.BorderStyle = BorderStyle.FixedSingle;
            txt_find.DataType = KDLL_Controls.us_textboxFixBorder.TypeText.Normal;
            txt_find.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 222);
            txt_find.KeypressType = KDLL_Controls.us_textboxFixBorder.TypeKeypress.None;
            txt_find.Location = new Point(760, 3);
            txt_find.Name = "txt_find";
            txt_find.SellectAllFocus = KDLL_Controls.us_textboxFixBorder.TypeSellectAllFocus.Yes;
            txt_find.Size = new Size(166, 22);
            txt_find.TabIndex = 7;
            txt_find.TextChanged += new EventHandler(txt_find_TextChanged);
            // 
            // dataGridView1
            // 
            dataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataGridView1.BackgroundColor = Color.FromArgb(224, 224, 224);
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerStyle.BackColor = Color.Gray;
            headerStyle.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 222);
            headerStyle.ForeColor = Color.White;
            headerStyle.SelectionBackColor = SystemColors.Highlight;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            dataGridView1.ColumnHeadersDefaultCellStyle = headerStyle;
            dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView1.Columns.AddRange(new DataGridViewColumn[] { AID, User_Name, User_Pass, User_Level, User_Desc, is_SaveEdit, is_Delete, is_Weight, is_edit_weight, is_save_stock, FDATE });
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = SystemColors.Window;
            cellStyle.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 222);
            cellStyle.ForeColor = SystemColors.ControlText;
            cellStyle.SelectionBackColor = Color.FromArgb(0, 192, 192);
            cellStyle.SelectionForeColor = SystemColors.HighlightText;
            cellStyle.WrapMode = DataGridViewTriState.False;
            dataGridView1.DefaultCellStyle = cellStyle;
            dataGridView1.EnableHeadersVisualStyles = false;
            dataGridView1.Location = new Point(3, 29);
            dataGridView1.Name = "dataGridView1";
            dataGridView1.ReadOnly = true;
            dataGridView1.Size = new Size(923, 225);
            dataGridView1.TabIndex = 40;
            dataGridView1.CellClick += new DataGridViewCellEventHandler(dataGridView1_CellClick);
            // 
            // chb_weightEdit
            // 
            chb_weightEdit.AutoSize = true;
            chb_weightEdit.Location = new Point(286, 187);
            chb_weightEdit.Name = "chb_weightEdit";
            chb_weightEdit.Size = new Size(100, 17);
            chb_weightEdit.TabIndex = 267;
            chb_weightEdit.Text = "แก้ไขน้ำหนักชั่ง";
            chb_weightEdit.UseVisualStyleBackColor = true;
            chb_weightEdit.Visible = false;
            // 
            // chb_weight
            // 
            chb_weight.AutoSize = true;
            chb_weight.Location = new Point(286, 164);
            chb_weight.Name = "chb_weight";
            chb_weight.Size = new Size(73, 17);
            chb_weight.TabIndex = 266;
            chb_weight.Text = "ชั่งน้ำหนัก";
            chb_weight.UseVisualStyleBackColor = true;
            // 
            // chb_del
            // 
            chb_del.AutoSize = true;
            chb_del.Location = new Point(149, 187);
            chb_del.Name = "chb_del";
            chb_del.Size = new Size(64, 17);
            chb_del.TabIndex = 265;
            chb_del.Text = "ลบข้อมูล";
            chb_del.UseVisualStyleBackColor = true;
            // 
            // chb_save
            // 
            chb_save.AutoSize = true;
            chb_save.Location = new Point(149, 164);
            chb_save.Name = "chb_save";
            chb_save.Size = new Size(115, 17);
            chb_save.TabIndex = 264;
            chb_save.Text = "บันทึก/แก้ไข ข้อมูล";
            chb_save.UseVisualStyleBackColor = true;
            // 
            // chb_saveStock
            // 
            chb_saveStock.AutoSize = true;
            chb_saveStock.Location = new Point(149, 210);
            chb_saveStock.Name = "chb_saveStock";
            chb_saveStock.Size = new Size(109, 17);
            chb_saveStock.TabIndex = 268;
            chb_saveStock.Text = "บันทึกระบบ stock";
            chb_saveStock.UseVisualStyleBackColor = true;
            chb_saveStock.Visible = false;
            // 
            // bt_exit
            // 
            bt_exit.FlatStyle = FlatStyle.Flat;
            bt_exit.Font = new Font("Courier New", 15.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            bt_exit.ForeColor = Color.FromArgb(192, 64, 0);
            bt_exit.Image = (Image)resources.GetObject("bt_exit.Image");
            bt_exit.ImageAlign = ContentAlignment.TopLeft;
            bt_exit.Location = new Point(615, 124);
            bt_exit.Name = "bt_exit";
            bt_exit.Size = new Size(140, 50);
            bt_exit.TabIndex = 262;
            bt_exit.Text = "ปิดเมนู";
            bt_exit.TextAlign = ContentAlignment.BottomRight;
            bt_exit.UseVisualStyleBackColor = true;
            bt_exit.Click += new EventHandler(bt_exit_Click);
            // 
            // bt_delete
            // 
            bt_delete.FlatStyle = FlatStyle.Flat;
            bt_delete.Font = new Font("Courier New", 15.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            bt_delete.ForeColor = Color.FromArgb(192, 0, 0);
            bt_delete.Image = (Image)resources.GetObject("bt_delete.Image");
            bt_delete.ImageAlign = ContentAlignment.TopLeft;
            bt_delete.Location = new Point(469, 124);
            bt_delete.Name = "bt_delete";
            bt_delete.Size = new Size(140, 50);
            bt_delete.TabIndex = 261;
            bt_delete.Text = "ลบข้อมูล";
            bt_delete.TextAlign = ContentAlignment.BottomRight;
            bt_delete.UseVisualStyleBackColor = true;
            bt_delete.Click += new EventHandler(bt_delete_Click);
            // 
            // bt_save
            // 
            bt_save.FlatStyle = FlatStyle.Flat;
            bt_save.Font = new Font("Courier New", 15.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            bt_save.ForeColor = Color.FromArgb(0, 64, 0);
            bt_save.Image = (Image)resources.GetObject("bt_save.Image");
            bt_save.ImageAlign = ContentAlignment.TopLeft;
            bt_save.Location = new Point(469, 68);
            bt_save.Name = "bt_save";
            bt_save.Size = new Size(140, 50);
            bt_save.TabIndex = 260;
            bt_save.Text = "บันทึกข้อมูล";
            bt_save.TextAlign = ContentAlignment.BottomRight;
            bt_save.UseVisualStyleBackColor = true;
            bt_save.Click += new EventHandler(bt_save_Click);
            // 
            // bt_new
            // 
            bt_new.FlatStyle = FlatStyle.Flat;
            bt_new.Font = new Font("Courier New", 15.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            bt_new.ForeColor = Color.FromArgb(0, 0, 192);
            bt_new.Image = (Image)resources.GetObject("bt_new.Image");
            bt_new.ImageAlign = ContentAlignment.TopLeft;
            bt_new.Location = new Point(469, 12);
            bt_new.Name = "bt_new";
            bt_new.Size = new Size(140, 50);
            bt_new.TabIndex = 259;
            bt_new.Text = "รายการใหม่";
            bt_new.TextAlign = ContentAlignment.BottomRight;
            bt_new.UseVisualStyleBackColor = true;
            bt_new.Click += new EventHandler(bt_new_Click);
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Font = new Font("Courier New", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            label9.Location = new Point(81, 17);
            label9.Name = "label9";
            label9.Size = new Size(59, 18);
            label9.TabIndex = 258;
            label9.Text = "ชื่อผู้ใช้ :";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Font = new Font("Courier New", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            label8.Location = new Point(565, 215);
            label8.Name = "label8";
            label8.Size = new Size(366, 18);
            label8.TabIndex = 257;
            label8.Text = "USER    :    ตั้งค่าระบบและกำหนดสิทธิการใช้งานไม่ได้\r\n";
            // 
            // txt_user_pass
            // 
            txt_user_pass.BorderStyle = BorderStyle.FixedSingle;
            txt_user_pass.DataType = KDLL_Controls.us_textboxFixBorder.TypeText.Normal;
            txt_user_pass.Font = new Font("Microsoft Sans Serif", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 222);
            txt_user_pass.KeypressType = KDLL_Controls.us_textboxFixBorder.TypeKeypress.None;
            txt_user_pass.Location = new Point(146, 43);
            txt_user_pass.Name = "txt_user_pass";
            txt_user_pass.PasswordChar = '*';
            txt_user_pass.SellectAllFocus = KDLL_Controls.us_textboxFixBorder.TypeSellectAllFocus.Yes;
            txt_user_pass.Size = new Size(288, 24);
            txt_user_pass.TabIndex = 247;
            // 
            // txt_user_name
            // 
            txt_user_name.BorderStyle = BorderStyle.FixedSingle;
            txt_user_name.DataType = KDLL_Controls.us_textboxFixBorder.TypeText.Normal;
            txt_user_name.Font = new Font("Microsoft Sans Serif", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 222);
            txt_user_name.KeypressType = KDLL_Controls.us_textboxFixBorder.TypeKeypress.None;
            txt_user_name.Location = new Point(146, 13);
            txt_user_name.Name = "txt_user_name";
            txt_user_name.SellectAllFocus = KDLL_Controls.us_textboxFixBorder.TypeSellectAllFocus.Yes;
            txt_user_name.Size = new Size(288, 24);
            txt_user_name.TabIndex = 246;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new Font("Courier New", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            label4.Location = new Point(565, 197);
            label4.Name = "label4";
            label4.Size = new Size(351, 18);
            label4.TabIndex = 256;
            label4.Text = "ADMIN   :    ตั้งค่าระบบและกำหนดสิทธิการใช้งานได้";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font("Courier New", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            label3.ForeColor = Color.Red;
            label3.Location = new Point(453, 197);
            label3.Name = "label3";
            label3.Size = new Size(106, 18);
            label3.TabIndex = 255;
            label3.Text = "ระดับการใช้งาน  :";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font("Courier New", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            label2.Location = new Point(70, 107);
            label2.Name = "label2";
            label2.Size = new Size(70, 18);
            label2.TabIndex = 254;
            label2.Text = "หมายเหตุ :";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Courier New", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            label1.Location = new Point(38, 136);
            label1.Name = "label1";
            label1.Size = new Size(102, 18);
            label1.TabIndex = 253;
            label1.Text = "ระดับการใช้งาน :";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Font = new Font("Courier New", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            label7.Location = new Point(41, 77);
            label7.Name = "label7";
            label7.Size = new Size(99, 18);
            label7.TabIndex = 252;
            label7.Text = "ยืนยันรหัสผ่าน :";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new Font("Courier New", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            label6.Location = new Point(75, 47);
            label6.Name = "label6";
            label6.Size = new Size(65, 18);
            label6.TabIndex = 251;
            label6.Text = "รหัสผ่าน :";
            // 
            // txt_user_repass
            // 
            txt_user_repass.BorderStyle = BorderStyle.FixedSingle;
            txt_user_repass.DataType = KDLL_Controls.us_textboxFixBorder.TypeText.Normal;
            txt_user_repass.Font = new Font("Microsoft Sans Serif", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 222);
            txt_user_repass.KeypressType = KDLL_Controls.us_textboxFixBorder.TypeKeypress.None;
            txt_user_repass.Location = new Point(146, 73);
            txt_user_repass.Name = "txt_user_repass";
            txt_user_repass.PasswordChar = '*';
            txt_user_repass.SellectAllFocus = KDLL_Controls.us_textboxFixBorder.TypeSellectAllFocus.Yes;
            txt_user_repass.Size = new Size(288, 24);
            txt_user_repass.TabIndex = 248;
            // 
            // txt_desc
            // 
            txt_desc.BorderStyle = BorderStyle.FixedSingle;
            txt_desc.DataType = KDLL_Controls.us_textboxFixBorder.TypeText.Normal;
            txt_desc.Font = new Font("Microsoft Sans Serif", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 222);
            txt_desc.KeypressType = KDLL_Controls.us_textboxFixBorder.TypeKeypress.None;
            txt_desc.Location = new Point(146, 103);
            txt_desc.Name = "txt_desc";
            txt_desc.SellectAllFocus = KDLL_Controls.us_textboxFixBorder.TypeSellectAllFocus.Yes;
            txt_desc.Size = new Size(288, 24);
            txt_desc.TabIndex = 249;
            // 
            // cbo_user_level
            // 
            cbo_user_level.DataType = KDLL_Controls.us_comboboxNoKeyDown.TypeText.Normal;
            cbo_user_level.DropDownStyle = ComboBoxStyle.DropDownList;
            cbo_user_level.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 222);
            cbo_user_level.FormattingEnabled = true;
            cbo_user_level.IntegralHeight = false;
            cbo_user_level.Items.AddRange(new object[] { "USER", "ADMIN" });
            cbo_user_level.Location = new Point(146, 133);
            cbo_user_level.Name = "cbo_user_level";
            cbo_user_level.Size = new Size(182, 24);
            cbo_user_level.TabIndex = 250;
            // 
            // AID
            // 
            AID.DataPropertyName = "AID";
            AID.HeaderText = "AID";
            AID.Name = "AID";
            AID.ReadOnly = true;
            AID.Visible = false;
            AID.Width = 80;
            // 
            // User_Name
            // 
            User_Name.DataPropertyName = "User_Name";
            User_Name.HeaderText = "ชื่อผู้ใช้";
            User_Name.Name = "User_Name";
            User_Name.ReadOnly = true;
            User_Name.Width = 300;
            // 
            // User_Pass
            // 
            User_Pass.DataPropertyName = "User_Pass";
            User_Pass.HeaderText = "User_Pass";
            User_Pass.Name = "User_Pass";
            User_Pass.ReadOnly = true;
            User_Pass.Visible = false;
            User_Pass.Width = 150;
            // 
            // User_Level
            // 
            User_Level.DataPropertyName = "User_Level";
            User_Level.HeaderText = "ระดับใช้งาน";
            User_Level.Name = "User_Level";
            User_Level.ReadOnly = true;
            // 
            // User_Desc
            // 
            User_Desc.DataPropertyName = "User_Desc";
            User_Desc.HeaderText = "หมายเหตุ";
            User_Desc.Name = "User_Desc";
            User_Desc.ReadOnly = true;
            User_Desc.Width = 300;
            // 
            // is_SaveEdit
            // 
            is_SaveEdit.DataPropertyName = "is_SaveEdit";
            is_SaveEdit.HeaderText = "บันทึก / แก้ไข";
            is_SaveEdit.Name = "is_SaveEdit";
            is_SaveEdit.ReadOnly = true;
            // 
            // is_Delete
            // 
            is_Delete.DataPropertyName = "is_Delete";
            is_Delete.HeaderText = "ลบข้อมูล";
            is_Delete.Name = "is_Delete";
            is_Delete.ReadOnly = true;
            // 
            // is_Weight
            // 
            is_Weight.DataPropertyName = "is_Weight";
            is_Weight.HeaderText = "ชั่งน้ำหนัก";
            is_Weight.Name = "is_Weight";
            is_Weight.ReadOnly = true;
            // 
            // is_edit_weight
            // 
            is_edit_weight.DataPropertyName = "is_edit_weight";
            is_edit_weight.HeaderText = "แก้ไขน้ำหนัก";
            is_edit_weight.Name = "is_edit_weight";
            is_edit_weight.ReadOnly = true;
            is_edit_weight.Visible = false;
            // 
            // is_save_stock
            // 
            is_save_stock.DataPropertyName = "is_save_stock";
            is_save_stock.HeaderText = "บันทึกระบบ stock";
            is_save_stock.Name = "is_save_stock";
            is_save_stock.ReadOnly = true;
            is_save_stock.Visible = false;
            // 
            // FDATE
            // 
            FDATE.DataPropertyName = "FDATE";
            dateStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dateStyle.Format = "F";
            dateStyle.NullValue = null;
            FDATE.DefaultCellStyle = dateStyle;
            FDATE.HeaderText = "วันที่-เวลา อัพเดท";
            FDATE.Name = "FDATE";
            FDATE.ReadOnly = true;
            FDATE.Width = 200;
            // 
            // frm_user
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(955, 524);
            Controls.Add(panel2);
            Controls.Add(chb_weightEdit);
            Controls.Add(chb_weight);
            Controls.Add(chb_del);
            Controls.Add(chb_save);
            Controls.Add(chb_saveStock);
            Controls.Add(bt_exit);
            Controls.Add(bt_delete);
            Controls.Add(bt_save);
            Controls.Add(bt_new);
            Controls.Add(label9);
            Controls.Add(label8);
            Controls.Add(txt_user_pass);
            Controls.Add(txt_user_name);
            Controls.Add(label4);
            Controls.Add(label3);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(label7);
            Controls.Add(label6);
            Controls.Add(txt_user_repass);
            Controls.Add(txt_desc);
            Controls.Add(cbo_user_level);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "frm_user";
            Text = "ข้อมูลผู้ใช้งาน";
            Load += new EventHandler(frm_user_Load);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ((ISupportInitialize)dataGridView1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
