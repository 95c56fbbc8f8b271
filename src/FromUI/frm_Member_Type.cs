/*
 * Shows member types in a read-only grid, filters them as the user types, and edits one record at
 * a time through three text boxes. Every path that changes data ends in bt_new_Click, which
 * applies save and delete rights, clears the boxes and reloads the grid. So the first load, a
 * successful save and a successful delete all leave the screen in the same fresh state. A grid
 * click copies a row into the boxes. Save and delete copy the boxes into the shared dMemType
 * object before calling it with Program.connectionstring.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PelmeLio.FromUI
{
    public class frm_Member_Type : Form
    {
        /// <summary>
        /// One record object reused for every save, delete and auto ID; its fields are overwritten
        /// from the text boxes just before each call.
        /// </summary>
        private Core.TB_Member_Type dMemType = new Core.TB_Member_Type();
        private DataTable dtload_Memtype = new DataTable();
        /// <summary>
        /// The grid is bound to this view of dtload_Memtype and the search filter is set on it, so
        /// each reload binds a fresh view without the old sort or filter.
        /// </summary>
        private DataView dv_Memtype;

        private IContainer components;
        private Button bt_auto;
        private Panel panel2;
        private Label lbl_showRecord;
        private Label label13;
        private KDLL_Controls.us_textboxFixBorder txt_find;
        private DataGridView dataGridView1;
        private Button bt_exit;
        private Button bt_del;
        private Button bt_save;
        private Button bt_new;
        private Label label3;
        private KDLL_Controls.us_textboxFixBorder txt_desc;
        private Label label6;
        private KDLL_Controls.us_textboxFixBorder txt_name;
        private KDLL_Controls.us_textboxFixBorder txt_type_id;
        private Label label5;
        private DataGridViewTextBoxColumn AID;
        private DataGridViewTextBoxColumn Type_ID;
        private DataGridViewTextBoxColumn Type_Name;
        private DataGridViewTextBoxColumn Type_Desc;
        private DataGridViewTextBoxColumn FDATE;

        public frm_Member_Type()
        {
            InitializeComponent();
        }

        private void frm_Member_Type_Load(object sender, EventArgs e)
        {
            try
            {
                // Load reuses the New button's handler so the first display goes through the same
                // rights check, clear and reload.
                bt_new_Click(sender, e);
            }
            catch (Exception ex)
            {
                Core.cs_accessories.ShowError(ex.Message, "frm_Member_Type_Load");
            }
        }

        private void bt_new_Click(object sender, EventArgs e)
        {
            try
            {
                // Rights are only ever applied by disabling buttons; nothing on this form enables
                // them again.
                if (!Program.User_isSave)
                {
                    bt_save.Enabled = false;
                }

                if (!Program.User_isDelete)
                {
                    bt_del.Enabled = false;
                }

                Core.cs_accessories.ClearTextbox_in_Form(this);
                LoadData();
            }
            catch (Exception ex)
            {
                Core.cs_accessories.ShowError(ex.Message, "bt_new_Click");
            }
        }

        private void bt_exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void LoadData()
        {
            try
            {
                dtload_Memtype = dMemType.LoadData(Program.connectionstring);

                dv_Memtype = dtload_Memtype.DefaultView;
                dataGridView1.DataSource = dv_Memtype;

                // The count is of the whole table, not the filtered view: with 12 rows loaded it
                // reads "Total : 12 record" even while the search shows 3.
                lbl_showRecord.Text = "Total : " + dtload_Memtype.Rows.Count.ToString() + " record";
            }
            catch (Exception ex)
            {
                Core.cs_accessories.ShowError(ex.Message, "LoadData");
            }
        }

        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // A header click gives RowIndex -1, and the new-row placeholder holds no record,
                // so both are ignored.
                if (e.RowIndex < 0 || dataGridView1.Rows[e.RowIndex].IsNewRow)
                {
                    return;
                }

                // Cells are looked up by the column Name set in InitializeComponent, so renaming a
                // column there breaks these lookups.
                Core.cs_accessories.ChangeDataTextbox_Invoke(dataGridView1.Rows[e.RowIndex].Cells["Type_ID"].Value.ToString(), txt_type_id);

                Core.cs_accessories.ChangeDataTextbox_Invoke(dataGridView1.Rows[e.RowIndex].Cells["Type_Name"].Value.ToString(), txt_name);

                Core.cs_accessories.ChangeDataTextbox_Invoke(dataGridView1.Rows[e.RowIndex].Cells["Type_Desc"].Value.ToString(), txt_desc);
            }
            catch (Exception ex)
            {
                Core.cs_accessories.ShowError(ex.Message, "dataGridView1_CellClick");
            }
        }

        private void txt_find_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The sort is set on every keystroke so matching rows stay ordered by ID.
                dv_Memtype.Sort = "Type_ID";
                // Single quotes are doubled because the word goes inside a quoted RowFilter
                // literal: a'b becomes LIKE '%a''b%'. The LIKE wildcards * and % and the
                // brackets are bracketed, so they match themselves: a*b becomes a[*]b.
                string Word = System.Text.RegularExpressions.Regex.Replace(txt_find.Text.Trim(), @"[\[\]*%]", "[$0]").Replace("'", "''");
                if (!string.IsNullOrEmpty(Word))
                {
                    // Matches the word anywhere in the ID or the name, so "01" matches an ID of
                    // MT001.
                    dv_Memtype.RowFilter = "Type_ID LIKE '%" + Word + "%' OR Type_Name LIKE '%" + Word + "%'";
                }
                else
                {
                    // An empty or all-space search drops the filter and shows every loaded row.
                    dv_Memtype.RowFilter = "";
                }
            }
            catch (Exception)
            {
            }
        }

        private void bt_save_Click(object sender, EventArgs e)
        {
            try
            {
                // Only ID and name are required; the description may be empty.
                if (txt_type_id.Text == "")
                {
                    Core.cs_accessories.ShowWarning("Please input ID !!!", "Warning");
                    txt_type_id.Focus();
                    return;
                }

                if (txt_name.Text == "")
                {
                    Core.cs_accessories.ShowWarning("Please input Name !!!", "Warning");
                    txt_name.Focus();
                    return;
                }

                dMemType.Type_ID = txt_type_id.Text;
                dMemType.Type_Name = txt_name.Text;
                dMemType.Type_Desc = txt_desc.Text;

                // On true the form resets and reloads; on false the entered values stay in the
                // boxes.
                if (dMemType.InsertAndUpdate(Program.connectionstring)) bt_new_Click(sender, e);
            }
            catch (Exception ex)
            {
                Core.cs_accessories.ShowError(ex.Message, "bt_save_Click");
            }
        }

        private void bt_del_Click(object sender, EventArgs e)
        {
            try
            {
                if (txt_type_id.Text == "")
                {
                    Core.cs_accessories.ShowWarning("Please input ID !!!", "Warning");
                    txt_type_id.Focus();
                    return;
                }

                if (txt_name.Text == "")
                {
                    Core.cs_accessories.ShowWarning("Please input Name !!!", "Warning");
                    txt_name.Focus();
                    return;
                }

                dMemType.Type_ID = txt_type_id.Text;
                dMemType.Type_Name = txt_name.Text;
                dMemType.Type_Desc = txt_desc.Text;

                // The prompt shows the name from the text box, not from the grid. Answering No
                // returns before anything is sent.
                if (MessageBox.Show("You want delete name" + dMemType.Type_Name + " Yes or No ?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                if (dMemType.DELETE(Program.connectionstring)) bt_new_Click(sender, e);
            }
            catch (Exception ex)
            {
                Core.cs_accessories.ShowError(ex.Message, "bt_del_Click");
            }
        }

        private void bt_auto_Click(object sender, EventArgs e)
        {
            try
            {
                // This only fills the ID box; nothing is stored until Save is pressed.
                txt_type_id.Text = dMemType.AutoID();
            }
            catch (Exception ex)
            {
                Core.cs_accessories.ShowError(ex.Message, "bt_auto_Click");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each grid column's DataPropertyName must match a column of the table LoadData returns,
        /// or its cells stay empty. AID is hidden, and FDATE uses the full date-time "F" format.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frm_Member_Type));
            DataGridViewCellStyle dateStyle = new DataGridViewCellStyle();
            bt_auto = new Button();
            panel2 = new Panel();
            lbl_showRecord = new Label();
            label13 = new Label();
            txt_find = new KDLL_Controls.us_textboxFixBorder();
            dataGridView1 = new DataGridView();
            bt_exit = new Button();
            bt_del = new Button();
            bt_save = new Button();
            bt_new = new Button();
            label3 = new Label();
            txt_desc = new KDLL_Controls.us_textboxFixBorder();
            label6 = new Label();
            txt_name = new KDLL_Controls.us_textboxFixBorder();
            txt_type_id = new KDLL_Controls.us_textboxFixBorder();
            label5 = new Label();
            AID = new DataGridViewTextBoxColumn();
            Type_ID = new DataGridViewTextBoxColumn();
            Type_Name = new DataGridViewTextBoxColumn();
            Type_Desc = new DataGridViewTextBoxColumn();
            FDATE = new DataGridViewTextBoxColumn();
            panel2.SuspendLayout();
            ((ISupportInitialize)dataGridView1).BeginInit();
            SuspendLayout();
            // 
            // bt_auto
            // 
            bt_auto.Font = new Font("Courier New", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            bt_auto.ForeColor = Color.FromArgb(0, 0, 192);
            bt_auto.Location = new Point(329, 11);
            bt_auto.Name = "bt_auto";
            bt_auto.Size = new Size(91, 30);
            bt_auto.TabIndex = 446;
            bt_auto.Text = "AUTO ID";
            bt_auto.UseVisualStyleBackColor = true;
            bt_auto.Click += new EventHandler(bt_auto_Click);
            // 
            // panel2
            // 
            panel2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel2.BorderStyle = BorderStyle.FixedSingle;
            panel2.Controls.Add(lbl_showRecord);
            panel2.Controls.Add(label13);
            panel2.Controls.Add(txt_find);
            panel2.Controls.Add(dataGridView1);
            panel2.Location = new Point(10, 149);
            panel2.Name = "panel2";
            panel2.Size = new Size(840, 249);
            panel2.TabIndex = 445;
            // 
            // lbl_showRecord
            // 
            lbl_showRecord.AutoSize = true;
            lbl_showRecord.ForeColor = Color.Blue;
            lbl_showRecord.Location = new Point(3, 7);
            lbl_showRecord.Name = "lbl_showRecord";
            lbl_showRecord.Size = new Size(83, 13);
            lbl_showRecord.TabIndex = 43;
            lbl_showRecord.Text = "lbl_showRecord";
            // 
            // label13
            // 
            label13.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label13.BackColor = Color.FromArgb(255, 224, 192);
            label13.BorderStyle = BorderStyle.FixedSingle;
            label13.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 222);
            label13.Location = new Point(478, 3);
            label13.Name = "label13";
            label13.Size = new Size(187, 22);
            label13.TabIndex = 42;
            label13.Text = "ค้นหาตามรหัส หรือ ชื่อ";
            label13.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // txt_find
            // 
            txt_find.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            txt_find.BorderStyle = BorderStyle.FixedSingle;
            txt_find.DataType = KDLL_Controls.us_textboxFixBorder.TypeText.Text;
            txt_find.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 222);
            txt_find.KeypressType = KDLL_Controls.us_textboxFixBorder.TypeKeypress.All;
            txt_find.Location = new Point(669, 3);
            txt_find.Name = "txt_find";
            txt_find.SellectAllFocus = KDLL_Controls.us_textboxFixBorder.TypeSellectAllFocus.True;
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
            headerStyle.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 222);
            headerStyle.ForeColor = Color.White;
            headerStyle.SelectionBackColor = SystemColors.Highlight;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            dataGridView1.ColumnHeadersDefaultCellStyle = headerStyle;
            dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView1.Columns.AddRange(new DataGridViewColumn[] { AID, Type_ID, Type_Name, Type_Desc, FDATE });
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = SystemColors.Window;
            cellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 222);
            cellStyle.ForeColor = SystemColors.ControlText;
            cellStyle.SelectionBackColor = Color.FromArgb(0, 192, 192);
            cellStyle.SelectionForeColor = SystemColors.HighlightText;
            cellStyle.WrapMode = DataGridViewTriState.False;
            dataGridView1.DefaultCellStyle = cellStyle;
            dataGridView1.EnableHeadersVisualStyles = false;
            dataGridView1.Location = new Point(3, 29);
            dataGridView1.Name = "dataGridView1";
            dataGridView1.ReadOnly = true;
            dataGridView1.Size = new Size(832, 215);
            dataGridView1.TabIndex = 40;
            dataGridView1.CellClick += new DataGridViewCellEventHandler(dataGridView1_CellClick);
            // 
            // bt_exit
            // 
            bt_exit.FlatStyle = FlatStyle.Flat;
            bt_exit.Font = new Font("Courier New", 15.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            bt_exit.ForeColor = Color.FromArgb(192, 64, 0);
            bt_exit.Image = (Image)resources.GetObject("bt_exit.Image");
            bt_exit.ImageAlign = ContentAlignment.TopLeft;
            bt_exit.Location = new Point(662, 78);
            bt_exit.Name = "bt_exit";
            bt_exit.Size = new Size(140, 50);
            bt_exit.TabIndex = 444;
            bt_exit.Text = "ปิดเมนู";
            bt_exit.TextAlign = ContentAlignment.BottomRight;
            bt_exit.UseVisualStyleBackColor = true;
            bt_exit.Click += new EventHandler(bt_exit_Click);
            // 
            // bt_del
            // 
            bt_del.FlatStyle = FlatStyle.Flat;
            bt_del.Font = new Font("Courier New", 15.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            bt_del.ForeColor = Color.FromArgb(192, 0, 0);
            bt_del.Image = (Image)resources.GetObject("bt_del.Image");
            bt_del.ImageAlign = ContentAlignment.TopLeft;
            bt_del.Location = new Point(662, 22);
            bt_del.Name = "bt_del";
            bt_del.Size = new Size(140, 50);
            bt_del.TabIndex = 443;
            bt_del.Text = "ลบข้อมูล";
            bt_del.TextAlign = ContentAlignment.BottomRight;
            bt_del.UseVisualStyleBackColor = true;
            bt_del.Click += new EventHandler(bt_del_Click);
            // 
            // bt_save
            // 
            bt_save.FlatStyle = FlatStyle.Flat;
            bt_save.Font = new Font("Courier New", 15.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            bt_save.ForeColor = Color.FromArgb(0, 64, 0);
            bt_save.Image = (Image)resources.GetObject("bt_save.Image");
            bt_save.ImageAlign = ContentAlignment.TopLeft;
            bt_save.Location = new Point(516, 78);
            bt_save.Name = "bt_save";
            bt_save.Size = new Size(140, 50);
            bt_save.TabIndex = 442;
            bt_save.Text = "บันทึกข้อมูล";
            bt_save.TextAlign = ContentAlignment.BottomRight;
            bt_save.UseVisualStyleBackColor = true;
            bt_save.Click += new EventHandler(bt_save_Click);
            // 
            // bt_new
            // 
            bt_new.FlatStyle = FlatStyle.Flat;
            bt_new.Font = new Font("Courier New", 15.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            bt_new.ForeColor = Color.FromArgb(0, 0, 192);
            bt_new.Image = (Image)resources.GetObject("bt_new.Image");
            bt_new.ImageAlign = ContentAlignment.TopLeft;
            bt_new.Location = new Point(516, 22);
            bt_new.Name = "bt_new";
            bt_new.Size = new Size(140, 50);
            bt_new.TabIndex = 441;
            bt_new.Text = "รายการใหม่";
            bt_new.TextAlign = ContentAlignment.BottomRight;
            bt_new.UseVisualStyleBackColor = true;
            bt_new.Click += new EventHandler(bt_new_Click);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font("Courier New", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label3.Location = new Point(75, 77);
            label3.Name = "label3";
            label3.Size = new Size(70, 18);
            label3.TabIndex = 440;
            label3.Text = "หมายเหตุ :";
            // 
            // txt_desc
            // 
            txt_desc.BorderStyle = BorderStyle.FixedSingle;
            txt_desc.DataType = KDLL_Controls.us_textboxFixBorder.TypeText.Text;
            txt_desc.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 222);
            txt_desc.KeypressType = KDLL_Controls.us_textboxFixBorder.TypeKeypress.All;
            txt_desc.Location = new Point(151, 73);
            txt_desc.Multiline = true;
            txt_desc.Name = "txt_desc";
            txt_desc.SellectAllFocus = KDLL_Controls.us_textboxFixBorder.TypeSellectAllFocus.True;
            txt_desc.Size = new Size(336, 56);
            txt_desc.TabIndex = 439;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new Font("Courier New", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label6.Location = new Point(69, 48);
            label6.Name = "label6";
            label6.Size = new Size(76, 18);
            label6.TabIndex = 438;
            label6.Text = "ชื่อประเภท :";
            // 
            // txt_name
            // 
            txt_name.BorderStyle = BorderStyle.FixedSingle;
            txt_name.DataType = KDLL_Controls.us_textboxFixBorder.TypeText.Text;
            txt_name.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 222);
            txt_name.KeypressType = KDLL_Controls.us_textboxFixBorder.TypeKeypress.All;
            txt_name.Location = new Point(151, 43);
            txt_name.Name = "txt_name";
            txt_name.SellectAllFocus = KDLL_Controls.us_textboxFixBorder.TypeSellectAllFocus.True;
            txt_name.Size = new Size(336, 24);
            txt_name.TabIndex = 436;
            // 
            // txt_type_id
            // 
            txt_type_id.BorderStyle = BorderStyle.FixedSingle;
            txt_type_id.DataType = KDLL_Controls.us_textboxFixBorder.TypeText.Text;
            txt_type_id.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 222);
            txt_type_id.KeypressType = KDLL_Controls.us_textboxFixBorder.TypeKeypress.All;
            txt_type_id.Location = new Point(151, 13);
            txt_type_id.Name = "txt_type_id";
            txt_type_id.SellectAllFocus = KDLL_Controls.us_textboxFixBorder.TypeSellectAllFocus.True;
            txt_type_id.Size = new Size(172, 24);
            txt_type_id.TabIndex = 435;
            txt_type_id.TextAlign = HorizontalAlignment.Center;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new Font("Courier New", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label5.Location = new Point(105, 17);
            label5.Name = "label5";
            label5.Size = new Size(40, 18);
            label5.TabIndex = 437;
            label5.Text = "รหัส :";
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
            // Type_ID
            // 
            Type_ID.DataPropertyName = "Type_ID";
            Type_ID.HeaderText = "รหัส";
            Type_ID.Name = "Type_ID";
            Type_ID.ReadOnly = true;
            Type_ID.Width = 120;
            // 
            // Type_Name
            // 
            Type_Name.DataPropertyName = "Type_Name";
            Type_Name.HeaderText = "ชื่อประเภท";
            Type_Name.Name = "Type_Name";
            Type_Name.ReadOnly = true;
            Type_Name.Width = 200;
            // 
            // Type_Desc
            // 
            Type_Desc.DataPropertyName = "Type_Desc";
            Type_Desc.HeaderText = "หมายเหตุ";
            Type_Desc.Name = "Type_Desc";
            Type_Desc.ReadOnly = true;
            Type_Desc.Width = 200;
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
            // frm_Member_Type
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(860, 409);
            Controls.Add(bt_auto);
            Controls.Add(panel2);
            Controls.Add(bt_exit);
            Controls.Add(bt_del);
            Controls.Add(bt_save);
            Controls.Add(bt_new);
            Controls.Add(label3);
            Controls.Add(txt_desc);
            Controls.Add(label6);
            Controls.Add(txt_name);
            Controls.Add(txt_type_id);
            Controls.Add(label5);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "frm_Member_Type";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "ข้อมูลประเภทสมาชิก";
            Load += new EventHandler(frm_Member_Type_Load);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ((ISupportInitialize)dataGridView1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
