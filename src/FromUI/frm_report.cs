/*
 * Fills two grids, one for purchase bills (WType "BUY") and one for sale bills (WType "SALE"),
 * from the same query built twice with a different type. On load the form sets both dates to
 * today, disables the filter combos, wires the print-button clicks, fills the combos and runs the
 * first search. SearchData calls BuildSQL for each grid, binds the result, adds the print column
 * and writes the totals label. Delete and list print act on whichever tab is selected. The Thai
 * column aliases in the SQL are shared keys: the grid cell lookups, UpdateSummary and the print
 * rename arrays all depend on them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using PelmeLio.Core;

namespace PelmeLio.FromUI
{
    public partial class frm_report : Form
    {
        /// <summary>
        /// dgv_CellContentClick uses this name to tell a print click from clicks on other cells,
        /// and AddBillButtonColumn uses it to avoid adding the column twice.
        /// </summary>
        private const string COL_PRINT_BILL = "col_print_bill";

        /// <summary>
        /// Each table object is used only in LoadCombos, to fill one filter combo.
        /// </summary>
        private readonly TB_Customer    dCustomer    = new TB_Customer();
        private readonly TB_Product     dProduct     = new TB_Product();
        private readonly TB_Member_Type dMemberType  = new TB_Member_Type();

        public frm_report()
        {
            InitializeComponent();
        }

        private void frm_report_Load(object sender, EventArgs e)
        {
            try
            {
                // Both pickers start at today, so the first search lists only today's bills.
                dateTimePicker1.Value = DateTime.Today;
                dateTimePicker2.Value = DateTime.Today;

                // Each combo stays disabled until its check box is ticked, and the CheckedChanged
                // handlers keep Enabled equal to Checked.
                cbo_customer.Enabled    = false;
                cbo_product.Enabled     = false;
                cbo_Membertype.Enabled  = false;

                // One handler serves both grids and reads the grid from sender.
                dgv_buy.CellContentClick  += dgv_CellContentClick;
                dgv_sale.CellContentClick += dgv_CellContentClick;

                LoadCombos();

                // This is the only permission check on this form, so without the right the delete
                // button stays disabled.
                if (!Program.User_isDelete)
                    bt_del.Enabled = false;

                // SearchData catches and shows its own errors, so this catch handles only the
                // setup steps above.
                SearchData();
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, "frm_report_Load");
            }
        }

        private void LoadCombos()
        {
            try
            {
                DataTable dtCust = dCustomer.LoadData(Program.connectionstring);
                // Clearing the binding first makes a repeated call rebind from scratch.
                cbo_customer.DataSource    = null;
                cbo_customer.DataSource    = dtCust;
                cbo_customer.DisplayMember = "Customer_Name";
                // The value member is the same column as the display member, so the selected value
                // is the name itself, which BuildSQL reads through Text.
                cbo_customer.ValueMember   = "Customer_Name";

                DataTable dtProd = dProduct.LoadData(Program.connectionstring);
                cbo_product.DataSource    = null;
                cbo_product.DataSource    = dtProd;
                cbo_product.DisplayMember = "Pro_Name";
                cbo_product.ValueMember   = "Pro_Name";

                DataTable dtMt = dMemberType.LoadData(Program.connectionstring);
                cbo_Membertype.DataSource    = null;
                cbo_Membertype.DataSource    = dtMt;
                cbo_Membertype.DisplayMember = "Type_Name";
                cbo_Membertype.ValueMember   = "Type_Name";
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, "LoadCombos");
            }
        }

        /// <summary>
        /// Returns the SQL for one bill type and passes a fresh parameter list back through parms.
        /// ToOADate counts days as a whole number plus a fraction for the time, and .Date drops the
        /// time, so the cast yields whole day numbers. A bill at day N, 14:00 has an OA date of
        /// about N.583, FLOOR makes it N, and it matches when start and end are both N. If the
        /// start is later than the end, BETWEEN matches nothing and the grid is empty.
        /// </summary>
        private string BuildSQL(string wType, out List<SqlParameter> parms)
        {
            // ── วันที่ OA สำหรับกรอง ──
            int startOA = (int)dateTimePicker1.Value.Date.ToOADate();
            int endOA   = (int)dateTimePicker2.Value.Date.ToOADate();

            parms = new List<SqlParameter>
            {
                new SqlParameter("@wType",   SqlDbType.VarChar) { Value = wType },
                new SqlParameter("@startOA", SqlDbType.Int)     { Value = startOA },
                new SqlParameter("@endOA",   SqlDbType.Int)     { Value = endOA }
            };

            // A filter is added only when its box is ticked and an item is selected. Each added
            // clause adds its own parameter, so the placeholders and the list stay in step.
            string extra = "";

            if (chb_customer.Checked && cbo_customer.SelectedItem != null)
            {
                extra += " AND Customer_Name = @Customer";
                parms.Add(new SqlParameter("@Customer", SqlDbType.VarChar) { Value = cbo_customer.Text });
            }
            if (chb_product.Checked && cbo_product.SelectedItem != null)
            {
                // This keeps bills that have at least one non-deleted line of that product, while
                // the totals still cover every line of those bills.
                extra += " AND Bill_No IN (SELECT Bill_No FROM View_ProcessDetail WHERE Pro_Name = @Product AND Detail_isDel = 0)";
                parms.Add(new SqlParameter("@Product", SqlDbType.VarChar) { Value = cbo_product.Text });
            }
            if (chb_Membertype.Checked && cbo_Membertype.SelectedItem != null)
            {
                extra += " AND Member_Type = @MemberType";
                parms.Add(new SqlParameter("@MemberType", SqlDbType.VarChar) { Value = cbo_Membertype.Text });
            }

            // The query returns one row per bill header. Deleted detail lines are left out of the
            // sums by CASE, and out of the count because COUNT skips the NULL that CASE gives
            // them. For example, lines of 10, 5 and 2 kg with the 2 kg line deleted give 15 kg and
            // a count of 2. Style 105 renders the date as dd-mm-yyyy text. Date_start_OA is
            // grouped so that ORDER BY can sort by it.
            return $@"
                SELECT
                    Bill_No        AS [เลขบิล],
                    Seq_No         AS [ลำดับ],
                    CONVERT(varchar(10), Date_start, 105) AS [วันที่],
                    time_start     AS [เวลา],
                    Customer_Name  AS [ลูกค้า],
                    Member_Type    AS [ประเภทสมาชิก],
                    ISNULL(SUM(CASE WHEN Detail_isDel = 0 THEN Weight_Net ELSE 0 END), 0) AS [น้ำหนักรวม (กก.)],
                    ISNULL(SUM(CASE WHEN Detail_isDel = 0 THEN Amount     ELSE 0 END), 0) AS [ยอดเงิน (บาท)],
                    ISNULL(COUNT(CASE WHEN Detail_isDel = 0 THEN Seq_ID END), 0)          AS [จำนวนรายการ],
                    main_desc      AS [หมายเหตุ],
                    user_save      AS [ผู้บันทึก],
                    CASE WHEN isFinish = 1 THEN 'ปิดแล้ว' ELSE 'ยังไม่ปิด' END AS [สถานะ]
                FROM View_ProcessDetail
                WHERE Main_isDel = 0
                  AND WType      = @wType
                  AND FLOOR(Date_start_OA) BETWEEN @startOA AND @endOA{extra}
                GROUP BY Bill_No, Seq_No, Date_start, time_start,
                         Customer_Name, Member_Type, main_desc, user_save, isFinish,
                         Date_start_OA
                ORDER BY Date_start_OA, Seq_No";
                }

        // ════════════════════════════════════════════════
        // ADD button column เข้า DataGridView
        // ════════════════════════════════════════════════
        private void AddBillButtonColumn(DataGridView dgv)
        {
            // SearchData runs on every search, so without this check each search would add another
            // button column.
            if (dgv.Columns.Contains(COL_PRINT_BILL)) return;

            var btnCol = new DataGridViewButtonColumn
            {
                Name                    = COL_PRINT_BILL,
                HeaderText              = "บิล",
                Text                    = "พิมพ์บิล",
                UseColumnTextForButtonValue = true,
                Width                   = 75,
                FlatStyle               = FlatStyle.Flat
            };
            dgv.Columns.Add(btnCol);
        }

        private void SearchData()
        {
            try
            {
                // Each BuildSQL call creates new SqlParameter objects, so no parameter is shared
                // between the two commands.
                List<SqlParameter> parms;

                // ── บันทึกการรับซื้อ ──
                string sqlBuy = BuildSQL("BUY", out parms);
                // Each query opens and disposes its own db_local.
                using (db_local db = new db_local(Program.connectionstring))
                {
                    DataTable dtBuy = db.GetDataTable(sqlBuy, parms);
                    dgv_buy.DataSource = dtBuy;
                    AddBillButtonColumn(dgv_buy);
                    UpdateSummary(dtBuy, lbl_sum_buy);
                }

                // ── บันทึกการขาย ──
                string sqlSale = BuildSQL("SALE", out parms);
                using (db_local db = new db_local(Program.connectionstring))
                {
                    DataTable dtSale = db.GetDataTable(sqlSale, parms);
                    dgv_sale.DataSource = dtSale;
                    AddBillButtonColumn(dgv_sale);
                    UpdateSummary(dtSale, lbl_sum_sale);
                }
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, "SearchData");
            }
        }

        // ── Click ปุ่ม ไอคอน พิมพ์บิล ──
        private void dgv_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                DataGridView dgv = sender as DataGridView;
                // A negative RowIndex means the header row was clicked.
                if (dgv == null || e.RowIndex < 0) return;
                if (dgv.Columns[e.ColumnIndex].Name != COL_PRINT_BILL) return;

                // The bill number is read through the alias set in BuildSQL, and an empty cell
                // stops the print.
                string billNo = dgv.Rows[e.RowIndex].Cells["เลขบิล"].Value?.ToString();
                if (string.IsNullOrEmpty(billNo)) return;

                ReportHelper.PrintBill(billNo, Program.connectionstring);
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, "dgv_CellContentClick");
            }
        }

        /// <summary>
        /// Adds up the weight and money of every listed bill. ISNULL in the query turns missing
        /// sums into 0, so Convert.ToDecimal never sees DBNull here. Bills of 15.5 and 4.25 kg give
        /// "รวม 2 บิล" with 19.75 kg, shown with two decimals by N2. Any error leaves the label
        /// unchanged.
        /// </summary>
        private void UpdateSummary(DataTable dt, Label lbl)
        {
            try
            {
                decimal sumWeight = 0, sumAmount = 0;
                foreach (DataRow row in dt.Rows)
                {
                    if (dt.Columns.Contains("น้ำหนักรวม (กก.)"))
                        sumWeight += Convert.ToDecimal(row["น้ำหนักรวม (กก.)"]);
                    if (dt.Columns.Contains("ยอดเงิน (บาท)"))
                        sumAmount += Convert.ToDecimal(row["ยอดเงิน (บาท)"]);
                }
                lbl.Text = $"  รวม {dt.Rows.Count} บิล  |  น้ำหนักรวม: {sumWeight:N2} กก.  |  ยอดเงินรวม: {sumAmount:N2} บาท";
            }
            catch { }
        }

        private void bt_find_Click(object sender, EventArgs e)
        {
            SearchData();
        }

        private void bt_del_Click(object sender, EventArgs e)
        {
            try
            {
                // Tab index 0 is the purchase tab, and any other index means the sale grid.
                DataGridView dgv = tabControl1.SelectedIndex == 0 ? dgv_buy : dgv_sale;
                // CurrentRow is null when the grid has no rows.
                if (dgv.CurrentRow == null || dgv.CurrentRow.Index < 0) return;

                string billNo = dgv.CurrentRow.Cells["เลขบิล"].Value?.ToString();
                if (string.IsNullOrEmpty(billNo)) return;

                DialogResult result = MessageBox.Show(
                    $"ต้องการลบบิล {billNo} และรายการสินค้าทั้งหมดหรือไม่?",
                    "ยืนยันการลบ",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);

                if (result != DialogResult.Yes) return;

                // The bill header is deleted first, then every detail line with the same bill
                // number.
                using (TB_wMain M = new TB_wMain())
                {
                    M.Bill_No = billNo;
                    M.DELETE(Program.connectionstring);
                }
                using (TB_wDetail D = new TB_wDetail())
                {
                    D.Bill_No = billNo;
                    D.DeleteByBillNo(Program.connectionstring);
                }

                // The search runs again so that both grids and their totals reflect the deletion.
                SearchData();
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, "bt_del_Click");
            }
        }

        private void bt_print_Click(object sender, EventArgs e)
        {
            try
            {
                bool isBuy = tabControl1.SelectedIndex == 0;
                // The cast holds because SearchData always binds a DataTable. Before any search
                // the DataSource is null and the message below is shown.
                DataTable sourceDt = (DataTable)(isBuy ? dgv_buy.DataSource : dgv_sale.DataSource);

                if (sourceDt == null || sourceDt.Rows.Count == 0)
                {
                    MessageBox.Show("ไม่มีข้อมูลในแท็บนี้",
                        "แจ้งเตือน", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The two arrays pair by position, so thaiNames[i] is renamed to engNames[i]. They
                // must keep the order and the exact aliases of BuildSQL.
                string[] thaiNames  = { "เลขบิล", "ลำดับ", "วันที่", "เวลา", "ลูกค้า",
                                        "ประเภทสมาชิก", "น้ำหนักรวม (กก.)", "ยอดเงิน (บาท)",
                                        "จำนวนรายการ", "หมายเหตุ", "ผู้บันทึก", "สถานะ" };
                string[] engNames   = { "BillNo", "SeqNo", "Date", "Time", "Customer",
                                        "MemberType", "WeightNet", "Amount",
                                        "ItemCount", "Desc", "UserSave", "Status" };

                DataTable printDt = ReportHelper.RenameColumns(sourceDt, thaiNames, engNames);

                // Only a subset is printed: SeqNo and Desc are renamed but get no column. The
                // number is each column's width, and numeric columns are right-aligned.
                ReportHelper.ShowListReport(
                    isBuy ? "รายงานการรับซื้อ" : "รายงานการขาย",
                    printDt,
                    new[]
                    {
                        new ReportHelper.ColumnDef("BillNo",     "เลขบิล",         3f, FastReport.HorzAlign.Left),
                        new ReportHelper.ColumnDef("Date",       "วันที่",          2.5f, FastReport.HorzAlign.Left),
                        new ReportHelper.ColumnDef("Time",       "เวลา",           2f, FastReport.HorzAlign.Left),
                        new ReportHelper.ColumnDef("Customer",   "ลูกค้า",         5f, FastReport.HorzAlign.Left),
                        new ReportHelper.ColumnDef("MemberType", "ประเภทสมาชิก",  3.5f, FastReport.HorzAlign.Left),
                        new ReportHelper.ColumnDef("WeightNet",  "น้ำหนักรวม (กก.)", 3f, FastReport.HorzAlign.Right),
                        new ReportHelper.ColumnDef("Amount",     "ยอดเงิน (บาท)",   3f, FastReport.HorzAlign.Right),
                        new ReportHelper.ColumnDef("ItemCount",  "รายการ",          2f, FastReport.HorzAlign.Right),
                        new ReportHelper.ColumnDef("UserSave",   "ผู้บันทึก",       3f, FastReport.HorzAlign.Left),
                        new ReportHelper.ColumnDef("Status",     "สถานะ",           2.5f, FastReport.HorzAlign.Left),
                    },
                    landscape: true);
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, "bt_print_Click");
            }
        }

        private void bt_exit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// BuildSQL reads Checked rather than Enabled, so ticking the box is what turns the filter
        /// on.
        /// </summary>
        private void chb_customer_CheckedChanged(object sender, EventArgs e)
        {
            cbo_customer.Enabled = chb_customer.Checked;
        }

        private void chb_product_CheckedChanged(object sender, EventArgs e)
        {
            cbo_product.Enabled = chb_product.Checked;
        }

        private void chb_Membertype_CheckedChanged(object sender, EventArgs e)
        {
            cbo_Membertype.Enabled = chb_Membertype.Checked;
        }
    }
}
