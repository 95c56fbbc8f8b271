namespace PelmeLio.FromUI
{
    partial class frm_report
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_report));
            dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            groupBox1       = new System.Windows.Forms.GroupBox();
            cbo_Membertype  = new System.Windows.Forms.ComboBox();
            chb_Membertype  = new System.Windows.Forms.CheckBox();
            cbo_product     = new System.Windows.Forms.ComboBox();
            chb_product     = new System.Windows.Forms.CheckBox();
            cbo_customer    = new System.Windows.Forms.ComboBox();
            chb_customer    = new System.Windows.Forms.CheckBox();
            label2          = new System.Windows.Forms.Label();
            dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            label1          = new System.Windows.Forms.Label();
            tabControl1     = new System.Windows.Forms.TabControl();
            tabPage1        = new System.Windows.Forms.TabPage();
            dgv_buy         = new System.Windows.Forms.DataGridView();
            lbl_sum_buy     = new System.Windows.Forms.Label();
            tabPage2        = new System.Windows.Forms.TabPage();
            dgv_sale        = new System.Windows.Forms.DataGridView();
            lbl_sum_sale    = new System.Windows.Forms.Label();
            bt_print        = new System.Windows.Forms.Button();
            bt_exit         = new System.Windows.Forms.Button();
            bt_del          = new System.Windows.Forms.Button();
            bt_find         = new System.Windows.Forms.Button();
            groupBox1.SuspendLayout();
            tabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgv_buy).BeginInit();
            tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgv_sale).BeginInit();
            SuspendLayout();

            // dateTimePicker1
            dateTimePicker1.Font     = new System.Drawing.Font("Microsoft Sans Serif", 9.75F,
                                           System.Drawing.FontStyle.Regular,
                                           System.Drawing.GraphicsUnit.Point, 222);
            dateTimePicker1.Location = new System.Drawing.Point(88, 21);
            dateTimePicker1.Name     = "dateTimePicker1";
            dateTimePicker1.Size     = new System.Drawing.Size(170, 22);
            dateTimePicker1.TabIndex = 0;

            // groupBox1
            groupBox1.Controls.Add(cbo_Membertype);
            groupBox1.Controls.Add(chb_Membertype);
            groupBox1.Controls.Add(cbo_product);
            groupBox1.Controls.Add(chb_product);
            groupBox1.Controls.Add(cbo_customer);
            groupBox1.Controls.Add(chb_customer);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(dateTimePicker2);
            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(dateTimePicker1);
            groupBox1.Font       = new System.Drawing.Font("Microsoft Sans Serif", 9.75F,
                                       System.Drawing.FontStyle.Regular,
                                       System.Drawing.GraphicsUnit.Point, 222);
            groupBox1.ForeColor  = System.Drawing.Color.WhiteSmoke;
            groupBox1.Location   = new System.Drawing.Point(12, 12);
            groupBox1.Name       = "groupBox1";
            groupBox1.Size       = new System.Drawing.Size(547, 164);
            groupBox1.TabIndex   = 1;
            groupBox1.TabStop    = false;
            groupBox1.Text       = "เงื่อนไขการค้นหา";

            // cbo_Membertype
            cbo_Membertype.FormattingEnabled = true;
            cbo_Membertype.Location = new System.Drawing.Point(160, 117);
            cbo_Membertype.Name     = "cbo_Membertype";
            cbo_Membertype.Size     = new System.Drawing.Size(247, 24);
            cbo_Membertype.TabIndex = 440;
            // chb_Membertype
            chb_Membertype.AutoSize = true;
            chb_Membertype.Location = new System.Drawing.Point(39, 119);
            chb_Membertype.Name     = "chb_Membertype";
            chb_Membertype.Size     = new System.Drawing.Size(115, 20);
            chb_Membertype.TabIndex = 439;
            chb_Membertype.Text     = "ตามประเภทสมาชิก";
            chb_Membertype.UseVisualStyleBackColor = true;
            chb_Membertype.CheckedChanged += chb_Membertype_CheckedChanged;

            // cbo_product
            cbo_product.FormattingEnabled = true;
            cbo_product.Location = new System.Drawing.Point(160, 87);
            cbo_product.Name     = "cbo_product";
            cbo_product.Size     = new System.Drawing.Size(247, 24);
            cbo_product.TabIndex = 438;
            // chb_product
            chb_product.AutoSize = true;
            chb_product.Location = new System.Drawing.Point(39, 89);
            chb_product.Name     = "chb_product";
            chb_product.Size     = new System.Drawing.Size(85, 20);
            chb_product.TabIndex = 437;
            chb_product.Text     = "ตามชื่อสินค้า";
            chb_product.UseVisualStyleBackColor = true;
            chb_product.CheckedChanged += chb_product_CheckedChanged;

            // cbo_customer
            cbo_customer.FormattingEnabled = true;
            cbo_customer.Location = new System.Drawing.Point(160, 57);
            cbo_customer.Name     = "cbo_customer";
            cbo_customer.Size     = new System.Drawing.Size(247, 24);
            cbo_customer.TabIndex = 436;
            // chb_customer
            chb_customer.AutoSize = true;
            chb_customer.Location = new System.Drawing.Point(39, 59);
            chb_customer.Name     = "chb_customer";
            chb_customer.Size     = new System.Drawing.Size(83, 20);
            chb_customer.TabIndex = 435;
            chb_customer.Text     = "ตามชื่อลูกค้า";
            chb_customer.UseVisualStyleBackColor = true;
            chb_customer.CheckedChanged += chb_customer_CheckedChanged;

            // label2
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(268, 26);
            label2.Name     = "label2";
            label2.Size     = new System.Drawing.Size(63, 16);
            label2.TabIndex = 434;
            label2.Text     = "วันที่สิ้นสุด :";

            // dateTimePicker2
            dateTimePicker2.Font     = new System.Drawing.Font("Microsoft Sans Serif", 9.75F,
                                           System.Drawing.FontStyle.Regular,
                                           System.Drawing.GraphicsUnit.Point, 222);
            dateTimePicker2.Location = new System.Drawing.Point(337, 21);
            dateTimePicker2.Name     = "dateTimePicker2";
            dateTimePicker2.Size     = new System.Drawing.Size(170, 22);
            dateTimePicker2.TabIndex = 433;

            // label1
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(17, 25);
            label1.Name     = "label1";
            label1.Size     = new System.Drawing.Size(65, 16);
            label1.TabIndex = 432;
            label1.Text     = "วันที่เริ่มต้น :";

            // tabControl1
            tabControl1.Anchor = System.Windows.Forms.AnchorStyles.Top
                              | System.Windows.Forms.AnchorStyles.Bottom
                              | System.Windows.Forms.AnchorStyles.Left
                              | System.Windows.Forms.AnchorStyles.Right;
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage2);
            tabControl1.Font     = new System.Drawing.Font("Microsoft Sans Serif", 9F,
                                        System.Drawing.FontStyle.Regular,
                                        System.Drawing.GraphicsUnit.Point, 222);
            tabControl1.Location = new System.Drawing.Point(12, 182);
            tabControl1.Name     = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size     = new System.Drawing.Size(953, 407);
            tabControl1.TabIndex = 2;

            // tabPage1 – บันทึกการรับซื้อ
            tabPage1.Controls.Add(dgv_buy);
            tabPage1.Controls.Add(lbl_sum_buy);
            tabPage1.Location   = new System.Drawing.Point(4, 24);
            tabPage1.Name       = "tabPage1";
            tabPage1.Padding    = new System.Windows.Forms.Padding(3);
            tabPage1.Size       = new System.Drawing.Size(945, 379);
            tabPage1.TabIndex   = 0;
            tabPage1.Text       = "บันทึกการรับซื้อ";
            tabPage1.UseVisualStyleBackColor = true;

            // dgv_buy
            dgv_buy.AllowUserToAddRows    = false;
            dgv_buy.AllowUserToDeleteRows = false;
            dgv_buy.Anchor = System.Windows.Forms.AnchorStyles.Top
                          | System.Windows.Forms.AnchorStyles.Bottom
                          | System.Windows.Forms.AnchorStyles.Left
                          | System.Windows.Forms.AnchorStyles.Right;
            dgv_buy.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            dataGridViewCellStyle3.Alignment          = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor          = System.Drawing.Color.FromArgb(0, 102, 204);
            dataGridViewCellStyle3.Font               = new System.Drawing.Font("Microsoft Sans Serif", 9F,
                                                            System.Drawing.FontStyle.Regular,
                                                            System.Drawing.GraphicsUnit.Point, 222);
            dataGridViewCellStyle3.ForeColor          = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode           = System.Windows.Forms.DataGridViewTriState.True;
            dgv_buy.ColumnHeadersDefaultCellStyle     = dataGridViewCellStyle3;
            dgv_buy.EnableHeadersVisualStyles         = false;
            dgv_buy.Font                              = new System.Drawing.Font("Microsoft Sans Serif", 9F,
                                                            System.Drawing.FontStyle.Regular,
                                                            System.Drawing.GraphicsUnit.Point, 222);
            dgv_buy.Location    = new System.Drawing.Point(6, 6);
            dgv_buy.Name        = "dgv_buy";
            dgv_buy.ReadOnly    = true;
            dgv_buy.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dgv_buy.Size        = new System.Drawing.Size(933, 345);
            dgv_buy.TabIndex    = 0;

            // lbl_sum_buy
            lbl_sum_buy.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
            lbl_sum_buy.Dock      = System.Windows.Forms.DockStyle.Bottom;
            lbl_sum_buy.Font      = new System.Drawing.Font("Microsoft Sans Serif", 9.75F,
                                        System.Drawing.FontStyle.Bold,
                                        System.Drawing.GraphicsUnit.Point, 222);
            lbl_sum_buy.ForeColor = System.Drawing.Color.White;
            lbl_sum_buy.Location  = new System.Drawing.Point(3, 353);
            lbl_sum_buy.Name      = "lbl_sum_buy";
            lbl_sum_buy.Size      = new System.Drawing.Size(939, 23);
            lbl_sum_buy.TabIndex  = 1;
            lbl_sum_buy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // tabPage2 – บันทึกการขาย
            tabPage2.Controls.Add(dgv_sale);
            tabPage2.Controls.Add(lbl_sum_sale);
            tabPage2.Location  = new System.Drawing.Point(4, 24);
            tabPage2.Name      = "tabPage2";
            tabPage2.Padding   = new System.Windows.Forms.Padding(3);
            tabPage2.Size      = new System.Drawing.Size(945, 379);
            tabPage2.TabIndex  = 1;
            tabPage2.Text      = "บันทึกการขาย";
            tabPage2.UseVisualStyleBackColor = true;

            // dgv_sale
            dgv_sale.AllowUserToAddRows    = false;
            dgv_sale.AllowUserToDeleteRows = false;
            dgv_sale.Anchor = System.Windows.Forms.AnchorStyles.Top
                           | System.Windows.Forms.AnchorStyles.Bottom
                           | System.Windows.Forms.AnchorStyles.Left
                           | System.Windows.Forms.AnchorStyles.Right;
            dgv_sale.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            dataGridViewCellStyle4.Alignment          = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor          = System.Drawing.Color.FromArgb(0, 153, 76);
            dataGridViewCellStyle4.Font               = new System.Drawing.Font("Microsoft Sans Serif", 9F,
                                                            System.Drawing.FontStyle.Regular,
                                                            System.Drawing.GraphicsUnit.Point, 222);
            dataGridViewCellStyle4.ForeColor          = System.Drawing.Color.White;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode           = System.Windows.Forms.DataGridViewTriState.True;
            dgv_sale.ColumnHeadersDefaultCellStyle    = dataGridViewCellStyle4;
            dgv_sale.EnableHeadersVisualStyles        = false;
            dgv_sale.Font                             = new System.Drawing.Font("Microsoft Sans Serif", 9F,
                                                            System.Drawing.FontStyle.Regular,
                                                            System.Drawing.GraphicsUnit.Point, 222);
            dgv_sale.Location   = new System.Drawing.Point(6, 6);
            dgv_sale.Name       = "dgv_sale";
            dgv_sale.ReadOnly   = true;
            dgv_sale.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dgv_sale.Size       = new System.Drawing.Size(933, 344);
            dgv_sale.TabIndex   = 0;

            // lbl_sum_sale
            lbl_sum_sale.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
            lbl_sum_sale.Dock      = System.Windows.Forms.DockStyle.Bottom;
            lbl_sum_sale.Font      = new System.Drawing.Font("Microsoft Sans Serif", 9.75F,
                                         System.Drawing.FontStyle.Bold,
                                         System.Drawing.GraphicsUnit.Point, 222);
            lbl_sum_sale.ForeColor = System.Drawing.Color.White;
            lbl_sum_sale.Location  = new System.Drawing.Point(3, 353);
            lbl_sum_sale.Name      = "lbl_sum_sale";
            lbl_sum_sale.Size      = new System.Drawing.Size(939, 23);
            lbl_sum_sale.TabIndex  = 1;
            lbl_sum_sale.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // bt_print
            bt_print.BackColor = System.Drawing.SystemColors.Control;
            bt_print.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            bt_print.Font      = new System.Drawing.Font("Courier New", 15.75F,
                                     System.Drawing.FontStyle.Bold,
                                     System.Drawing.GraphicsUnit.Point, 0);
            bt_print.ForeColor = System.Drawing.Color.Purple;
            bt_print.Image      = ((System.Drawing.Image)(resources.GetObject("bt_print.Image")));
            bt_print.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            bt_print.Location   = new System.Drawing.Point(581, 106);
            bt_print.Name       = "bt_print";
            bt_print.Size       = new System.Drawing.Size(140, 50);
            bt_print.TabIndex   = 425;
            bt_print.Text       = "พิมพ์รายงาน";
            bt_print.TextAlign  = System.Drawing.ContentAlignment.BottomRight;
            bt_print.UseVisualStyleBackColor = false;
            bt_print.Click += bt_print_Click;

            // bt_exit
            bt_exit.BackColor = System.Drawing.SystemColors.Control;
            bt_exit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            bt_exit.Font      = new System.Drawing.Font("Courier New", 15.75F,
                                    System.Drawing.FontStyle.Bold,
                                    System.Drawing.GraphicsUnit.Point, 0);
            bt_exit.ForeColor = System.Drawing.Color.FromArgb(192, 64, 0);
            bt_exit.Image      = ((System.Drawing.Image)(resources.GetObject("bt_exit.Image")));
            bt_exit.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            bt_exit.Location   = new System.Drawing.Point(727, 106);
            bt_exit.Name       = "bt_exit";
            bt_exit.Size       = new System.Drawing.Size(140, 50);
            bt_exit.TabIndex   = 424;
            bt_exit.Text       = "ปิดเมนู";
            bt_exit.TextAlign  = System.Drawing.ContentAlignment.BottomRight;
            bt_exit.UseVisualStyleBackColor = false;
            bt_exit.Click += bt_exit_Click;

            // bt_del
            bt_del.BackColor = System.Drawing.SystemColors.Control;
            bt_del.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            bt_del.Font      = new System.Drawing.Font("Courier New", 15.75F,
                                   System.Drawing.FontStyle.Bold,
                                   System.Drawing.GraphicsUnit.Point, 0);
            bt_del.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
            bt_del.Image      = ((System.Drawing.Image)(resources.GetObject("bt_del.Image")));
            bt_del.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            bt_del.Location   = new System.Drawing.Point(727, 50);
            bt_del.Name       = "bt_del";
            bt_del.Size       = new System.Drawing.Size(140, 50);
            bt_del.TabIndex   = 423;
            bt_del.Text       = "ลบข้อมูล";
            bt_del.TextAlign  = System.Drawing.ContentAlignment.BottomRight;
            bt_del.UseVisualStyleBackColor = false;
            bt_del.Click += bt_del_Click;

            // bt_find
            bt_find.BackColor = System.Drawing.SystemColors.Control;
            bt_find.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            bt_find.Font      = new System.Drawing.Font("Courier New", 15.75F,
                                    System.Drawing.FontStyle.Bold,
                                    System.Drawing.GraphicsUnit.Point, 0);
            bt_find.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            bt_find.Image      = ((System.Drawing.Image)(resources.GetObject("bt_find.Image")));
            bt_find.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            bt_find.Location   = new System.Drawing.Point(581, 50);
            bt_find.Name       = "bt_find";
            bt_find.Size       = new System.Drawing.Size(140, 50);
            bt_find.TabIndex   = 426;
            bt_find.Text       = "ค้นหา";
            bt_find.TextAlign  = System.Drawing.ContentAlignment.BottomRight;
            bt_find.UseVisualStyleBackColor = false;
            bt_find.Click += bt_find_Click;

            // frm_report
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode       = System.Windows.Forms.AutoScaleMode.Font;
            BackColor           = System.Drawing.Color.Gray;
            ClientSize          = new System.Drawing.Size(977, 601);
            Controls.Add(bt_find);
            Controls.Add(bt_print);
            Controls.Add(bt_exit);
            Controls.Add(bt_del);
            Controls.Add(tabControl1);
            Controls.Add(groupBox1);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Name = "frm_report";
            Text = "REPORT";
            Load += frm_report_Load;
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            tabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dgv_buy).EndInit();
            tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dgv_sale).EndInit();
            ResumeLayout(false);
        }

        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dateTimePicker2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbo_Membertype;
        private System.Windows.Forms.CheckBox chb_Membertype;
        private System.Windows.Forms.ComboBox cbo_product;
        private System.Windows.Forms.CheckBox chb_product;
        private System.Windows.Forms.ComboBox cbo_customer;
        private System.Windows.Forms.CheckBox chb_customer;
        private System.Windows.Forms.DataGridView dgv_buy;
        private System.Windows.Forms.DataGridView dgv_sale;
        private System.Windows.Forms.Label lbl_sum_buy;
        private System.Windows.Forms.Label lbl_sum_sale;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button bt_print;
        private System.Windows.Forms.Button bt_exit;
        private System.Windows.Forms.Button bt_del;
        private System.Windows.Forms.Button bt_find;
    }
}
