/*
 * Exercises the report form over bills saved straight to the test database. Each test resets the
 * database, builds today's bills with MakeBill and DeleteLine, then opens frm_report inside Ui.Run
 * and checks it through its own controls. Listed turns a tab's bound DataTable into short strings.
 * Filter drives a check box, a combo and the find button, and Texts collects the text of the
 * prepared report pages. Dialogs wraps each UI step, so message boxes are recorded and answered in
 * the order given, and each test compares them at the end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using FastReport;
using FastReport.Preview;
using PelmeLio.Core;
using PelmeLio.FromUI;
using Xunit;

namespace PelmeLio.Tests
{
    /// <summary>The report screen over bills made through TB_wMain and TB_wDetail, with the
    /// reports checked in what the FastReport stand-in laid out.</summary>
    [Collection("ui")]
    public class ReportTests
    {
        /// <summary>Saves a bill of today with one detail line per (product id, name, kg, price).</summary>
        private static string MakeBill(TB_wMain.sWeightType type, string customer, string memberType, params (string id, string name, decimal kg, decimal price)[] lines)
        {
            string conn = TestDb.Connection;
            // billNo is assigned inside the callback and returned after Ui.Run, so the result
            // relies on Ui.Run having run the callback before it returns.
            string billNo = null;
            Ui.Run(() =>
            {
                using (new Dialogs())
                {
                    billNo = BillTests.NewBill(type, customer, memberType).Bill_No;
                    // Seq_ID counts from 1 in the order the lines are given, so the third line is
                    // Seq_ID 3, which DeleteLine(b1, 3) removes in the tests. Each line is one
                    // unit with no tare, so net equals gross and Amount is kg times price: 10 kg
                    // at 350 gives 3500.
                    int seq = 1;
                    foreach (var line in lines)
                        using (var detail = new TB_wDetail
                        {
                            Bill_No = billNo, Seq_ID = seq++, Pro_ID = line.id, Pro_Name = line.name, Qty = 1,
                            Weight_gross = line.kg, Weight_tare = 0, Weight_Net = line.kg, Unit_Name = "กก.",
                            Price = line.price, Amount = line.kg * line.price
                        })
                            Assert.True(detail.InsertAndUpdate(conn));
                }
            });
            return billNo;
        }

        private static void DeleteLine(string billNo, int seq)
        {
            Ui.Run(() =>
            {
                // Only the bill number and Seq_ID are set, which is enough for DELETE to pick one
                // detail line. The assertion fails the test if the delete returns false.
                using (new Dialogs())
                using (var detail = new TB_wDetail { Bill_No = billNo, Seq_ID = seq })
                    Assert.True(detail.DELETE(TestDb.Connection));
            });
        }

        /// <summary>Each listed bill as "bill weight amount lines".</summary>
        private static string[] Listed(frm_report frm, string grid)
        {
            // The grid's DataSource is cast to DataTable, so this throws if the form binds
            // anything else. The 0.## format drops trailing zeros, so 15.00 prints as "15" and
            // 4.25 stays "4.25".
            var dt = (DataTable)Ui.Get<DataGridView>(frm, grid).DataSource;
            return dt.Rows.Cast<DataRow>().Select(r => string.Format("{0} {1:0.##} {2:0.##} {3}",
                r["เลขบิล"], Convert.ToDecimal(r["น้ำหนักรวม (กก.)"]), Convert.ToDecimal(r["ยอดเงิน (บาท)"]), r["จำนวนรายการ"])).ToArray();
        }

        private static void Filter(frm_report frm, string box, string combo, string value)
        {
            // A null value unchecks the box, which clears that filter, and leaves the combo as it
            // is. The find button is clicked in both cases, so the grids reload.
            Ui.Get<CheckBox>(frm, box).Checked = value != null;
            if (value != null) Ui.Get<ComboBox>(frm, combo).SelectedValue = value;
            Ui.Get<Button>(frm, "bt_find").PerformClick();
        }

        /// <summary>
        /// Pages and their objects are taken in order, so the first entries are the report header
        /// texts that the tests check with Take(2).
        /// </summary>
        private static string[] Texts(PreviewForm preview) =>
            preview.Report.PreparedPages.SelectMany(p => p.Objects).Where(o => o.Text != null).Select(o => o.Text).ToArray();

        private static void SetUp()
        {
            // Every test starts from a fresh initialized database. The delete right is set for the
            // bt_del test, and the company name is the first text of a printed list.
            TestDb.CreateInitialized();
            Prog.Set("User_isDelete", true);
            Prog.Set("Company_Name", "บ.ทดสอบระบบ จำกัด");
        }

        [Fact]
        public void ReportListsTodaysBillsByTypeWithEachFilterAndTheTotals()
        {
            SetUp();
            string b1 = MakeBill(TB_wMain.sWeightType.BUY, "นาย ลูกค้า ทดสอบระบบ", "ลูกค้าทั่วไป",
                ("1", "ทองแดงเปลือย", 10m, 350m), ("3", "อลูมิเนียมเปลือย", 5m, 50m), ("5", "เศษแก้วสีขาว", 2m, 1.6m));
            // Removing the glass line leaves b1 with 10 kg × 350 + 5 kg × 50 = 3750 baht over 15
            // kg and two lines, which are the figures the buy grid shows below.
            DeleteLine(b1, 3);
            string b2 = MakeBill(TB_wMain.sWeightType.BUY, "ร้านส้มตำ", "ร้านค้า-บริษัทคู่ค้า", ("3", "อลูมิเนียมเปลือย", 4.25m, 50m));
            string s1 = MakeBill(TB_wMain.sWeightType.SALE, "ร้าน CJ", "ลูกค้าทั่วไป", ("1", "ทองแดงเปลือย", 1.5m, 300m));
            Ui.Run(() =>
            {
                using (var dialogs = new Dialogs())
                using (var frm = new frm_report())
                {
                    frm.Show();
                    Assert.Equal(new[] { b1 + " 15 3750 2", b2 + " 4.25 212.5 1" }, Listed(frm, "dgv_buy"));
                    Assert.Equal(new[] { s1 + " 1.5 450 1" }, Listed(frm, "dgv_sale"));
                    // The buy total adds b1 and b2: 15 + 4.25 = 19.25 kg and 3750 + 212.5 = 3962.5
                    // baht. The sale bill is not counted.
                    Assert.Equal($"  รวม 2 บิล  |  น้ำหนักรวม: {19.25m:N2} กก.  |  ยอดเงินรวม: {3962.5m:N2} บาท", Ui.Get<Label>(frm, "lbl_sum_buy").Text);

                    // The customer filter applies to both tabs, so the sale grid empties and its
                    // total label shows zero bills.
                    Filter(frm, "chb_customer", "cbo_customer", "ร้านส้มตำ");
                    Assert.Equal(new[] { b2 + " 4.25 212.5 1" }, Listed(frm, "dgv_buy"));
                    Assert.Empty(Listed(frm, "dgv_sale"));
                    Assert.Equal($"  รวม 0 บิล  |  น้ำหนักรวม: {0m:N2} กก.  |  ยอดเงินรวม: {0m:N2} บาท", Ui.Get<Label>(frm, "lbl_sum_sale").Text);
                    Filter(frm, "chb_customer", "cbo_customer", null);

                    // A product filter keeps the bills that have a line for that product, but the
                    // totals shown are still those of the whole bill, so b1 still lists 15 kg and
                    // 3750. Filtering by glass lists nothing, because b1's glass line was deleted.
                    Filter(frm, "chb_product", "cbo_product", "ทองแดงเปลือย");
                    Assert.Equal(new[] { b1 + " 15 3750 2" }, Listed(frm, "dgv_buy"));
                    Assert.Equal(new[] { s1 + " 1.5 450 1" }, Listed(frm, "dgv_sale"));
                    Filter(frm, "chb_product", "cbo_product", "เศษแก้วสีขาว");
                    Assert.Empty(Listed(frm, "dgv_buy"));
                    Filter(frm, "chb_product", "cbo_product", null);

                    Filter(frm, "chb_Membertype", "cbo_Membertype", "ร้านค้า-บริษัทคู่ค้า");
                    Assert.Equal(new[] { b2 + " 4.25 212.5 1" }, Listed(frm, "dgv_buy"));
                    Assert.Empty(Listed(frm, "dgv_sale"));
                    Filter(frm, "chb_Membertype", "cbo_Membertype", null);

                    // A range from a week ago to yesterday leaves out every bill, since all of
                    // them were made today.
                    Ui.Get<DateTimePicker>(frm, "dateTimePicker1").Value = DateTime.Today.AddDays(-7);
                    Ui.Get<DateTimePicker>(frm, "dateTimePicker2").Value = DateTime.Today.AddDays(-1);
                    Ui.Get<Button>(frm, "bt_find").PerformClick();
                    Assert.Empty(Listed(frm, "dgv_buy"));
                    Assert.Empty(Listed(frm, "dgv_sale"));
                    // No message box was shown during any of the listing and filtering.
                    Assert.Equal("", dialogs.Messages);
                }
            });
        }

        [Fact]
        public void DeleteRemovesTheSelectedBillOnlyAfterYes()
        {
            SetUp();
            string b1 = MakeBill(TB_wMain.sWeightType.BUY, "ร้าน CJ", "ลูกค้าทั่วไป", ("1", "ทองแดงเปลือย", 1m, 350m));
            string b2 = MakeBill(TB_wMain.sWeightType.BUY, "ร้านส้มตำ", "ลูกค้าประจำ", ("3", "อลูมิเนียมเปลือย", 2m, 50m), ("1", "ทองแดงเปลือย", 1m, 350m));
            Ui.Run(() =>
            {
                // The answers go to the confirmation boxes in order: the first delete gets No and
                // keeps both bills, and the second gets Yes.
                using (var dialogs = new Dialogs(DialogResult.No, DialogResult.Yes))
                using (var frm = new frm_report())
                {
                    frm.Show();
                    var grid = Ui.Get<DataGridView>(frm, "dgv_buy");
                    // Row 1 holds b2, the second bill made, as the confirmation text below shows.
                    // CurrentCell picks the bill that bt_del acts on.
                    grid.CurrentCell = grid.Rows[1].Cells[0];
                    Ui.Get<Button>(frm, "bt_del").PerformClick();
                    Assert.Equal(2, Listed(frm, "dgv_buy").Length);

                    grid.CurrentCell = grid.Rows[1].Cells[0];
                    Ui.Get<Button>(frm, "bt_del").PerformClick();
                    Assert.Equal(new[] { b1 + " 1 350 1" }, Listed(frm, "dgv_buy"));
                    Assert.Equal(new[] { $"ยืนยันการลบ|ต้องการลบบิล {b2} และรายการสินค้าทั้งหมดหรือไม่?", $"ยืนยันการลบ|ต้องการลบบิล {b2} และรายการสินค้าทั้งหมดหรือไม่?", "DELETE TB_wMain|ลบข้อมูลเรียบร้อย..." }, dialogs.Seen);
                }
            });
            // After the delete, the header row of b2 is still there with isDel = 1, while all of
            // its detail lines are gone. The single line of b1 is untouched.
            Assert.Equal(1, TestDb.Count($"SELECT COUNT(*) FROM TB_wMain WHERE isDel = 1 AND Bill_No = '{b2}'"));
            Assert.Equal(0, TestDb.Count($"SELECT COUNT(*) FROM TB_wDetail WHERE Bill_No = '{b2}'"));
            Assert.Equal(1, TestDb.Count($"SELECT COUNT(*) FROM TB_wDetail WHERE Bill_No = '{b1}'"));
        }

        [Fact]
        public void PrintsTheListOfATabAndABillWithItsLinesAndTotals()
        {
            SetUp();
            // Square brackets in a name are printed as they are.
            string b1 = MakeBill(TB_wMain.sWeightType.BUY, "นาย ลูกค้า ทดสอบระบบ [สาขา 2]", "ลูกค้าทั่วไป",
                ("1", "ทองแดงเปลือย", 10m, 350m), ("3", "อลูมิเนียมเปลือย", 5m, 50m), ("5", "เศษแก้วสีขาว", 2m, 1.6m));
            DeleteLine(b1, 3);
            Ui.Run(() =>
            {
                using (var dialogs = new Dialogs())
                using (var frm = new frm_report())
                {
                    frm.Show();
                    // With the buy tab selected, print opens one PreviewForm. Single fails if none
                    // or more than one is open.
                    Ui.Get<Button>(frm, "bt_print").PerformClick();
                    PreviewForm list = Application.OpenForms.OfType<PreviewForm>().Single();
                    Assert.Single(list.Report.PreparedPages);
                    // The list is printed wider than it is high, while the bill below is higher
                    // than it is wide.
                    Assert.True(list.Report.PreparedPages[0].Size.Width > list.Report.PreparedPages[0].Size.Height);
                    string[] texts = Texts(list);
                    Assert.Equal(new[] { "บ.ทดสอบระบบ จำกัด", "รายงานการรับซื้อ" }, texts.Take(2));
                    Assert.Contains(b1, texts);
                    Assert.Contains("นาย ลูกค้า ทดสอบระบบ [สาขา 2]", texts);
                    Assert.Contains("ยังไม่ปิด", texts);
                    Assert.Contains("หน้า 1 / 1", texts);
                    list.Close();

                    // Tab 1 holds the sale list, which is empty here, so printing it shows a
                    // warning instead of a preview.
                    Ui.Get<TabControl>(frm, "tabControl1").SelectedIndex = 1;
                    Ui.Get<Button>(frm, "bt_print").PerformClick();
                    Assert.Equal("แจ้งเตือน|ไม่มีข้อมูลในแท็บนี้", dialogs.Seen.Last());

                    var grid = Ui.Get<DataGridView>(frm, "dgv_buy");
                    // The handler is called directly with the print-bill column, row 0 and the
                    // grid as sender, as a click on that cell would call it.
                    Ui.Call(frm, "dgv_CellContentClick", new DataGridViewCellEventArgs(grid.Columns["col_print_bill"].Index, 0), grid);
                    // The filter leaves out the list preview in case it is still among the open
                    // forms.
                    PreviewForm bill = Application.OpenForms.OfType<PreviewForm>().Single(f => f != list);
                    Assert.True(bill.Report.PreparedPages[0].Size.Width < bill.Report.PreparedPages[0].Size.Height);
                    texts = Texts(bill);
                    Assert.Equal("ใบรับซื้อ", texts[1]);
                    Assert.Contains("เลขบิล : " + b1, texts);
                    Assert.Contains("ลูกค้า : นาย ลูกค้า ทดสอบระบบ [สาขา 2]", texts);
                    // The twelve texts after the "ยอดเงิน" heading are two lines of six cells
                    // each: sequence, name, quantity, kg, price and amount. Amounts are printed
                    // with a thousands separator, as in 3,500.00.
                    Assert.Equal(new[] { "1", "ทองแดงเปลือย", "1", "10.00", "350.00", "3,500.00", "2", "อลูมิเนียมเปลือย", "1", "5.00", "50.00", "250.00" },
                        texts.SkipWhile(t => t != "ยอดเงิน").Skip(1).Take(12));
                    Assert.DoesNotContain("เศษแก้วสีขาว", texts);
                    // The totals come from the two remaining lines, 15 kg and 3750 baht, in N2
                    // format.
                    Assert.Contains($"{15m:N2} กก.", texts);
                    Assert.Contains($"{3750m:N2} บาท", texts);
                    Assert.Contains("หน้า 1 / 1", texts);

                    // A bill number that has no saved bill gives a warning that names that number.
                    ReportHelper.PrintBill("B-NOPE", TestDb.Connection);
                    Assert.Equal("แจ้งเตือน|ไม่พบข้อมูลบิล B-NOPE", dialogs.Seen.Last());
                }
            });
        }
    }
}
