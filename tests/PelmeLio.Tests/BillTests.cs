/*
 * Drives the bill classes against a freshly initialized test database inside Ui.Run, with a
 * Dialogs scope recording the messages they show. NewBill numbers a header through GetMaxID and
 * GetMaxSeq before saving it, as the tests expect the numbering to happen before the save. Line
 * builds detail rows priced at 350 per unit of net weight. Each test then checks three things:
 * numbering per type and per day, listing by type and date range, and deletion, where headers are
 * only flagged while lines are removed.
 */
using System;
using System.Data;
using System.Linq;
using PelmeLio.Core;
using Xunit;
using static PelmeLio.Core.TB_wMain.sWeightType;

namespace PelmeLio.Tests
{
    /// <summary>Weighing bills: headers (TB_wMain) and their lines (TB_wDetail).</summary>
    [Collection("ui")]
    public class BillTests
    {
        /// <summary>
        /// Taken once per test run, so a run crossing midnight compares against the day it started.
        /// </summary>
        private static readonly string Today = DateTime.Now.ToString("yyyyMMdd");

        /// <summary>Numbers and saves a new bill of today the way a weighing screen does.</summary>
        internal static TB_wMain NewBill(TB_wMain.sWeightType type, string customer, string memberType = "ลูกค้าทั่วไป")
        {
            var bill = new TB_wMain
            {
                wType = type.ToString(), Date_start = DateTime.Now, Customer_ID = "", Customer_Name = customer,
                Member_Type = memberType, main_desc = "", time_start = DateTime.Now.ToString("HH:mm"),
                user_save = "admin", user_edit = "", Date_edit = DateTime.Now, sYear = Today
            };
            // Bill_No and Seq_No are set before the save. The first test expects them to come out
            // as B- plus the date plus 001, with sequence 1, for the first BUY bill of the day.
            bill.Bill_No = bill.GetMaxID(TestDb.Connection, type);
            bill.Seq_No = bill.GetMaxSeq(TestDb.Connection, type).ToString();
            Assert.True(bill.InsertAndUpdate(TestDb.Connection));
            return bill;
        }

        private static TB_wDetail Line(string billNo, int seq, decimal net)
        {
            return new TB_wDetail
            {
                Bill_No = billNo, Seq_ID = seq, Pro_ID = "1", Pro_Name = "ทองแดงเปลือย", Qty = 1, Weight_gross = net + 1,
                Weight_tare = 1, Weight_Net = net, Unit_Name = "กก.", Price = 350m, Amount = net * 350m
            };
        }

        private static string[] Bills(DataTable dt) => dt.Rows.Cast<DataRow>().Select(r => (string)r["Bill_No"]).ToArray();

        [Fact]
        public void ABillIsNumberedSavedListedForTodayAndDeletedWithItsLines()
        {
            TestDb.CreateInitialized();
            string c = TestDb.Connection;
            Ui.Run(() =>
            {
                using (var dialogs = new Dialogs())
                {
                    TB_wMain bill = NewBill(BUY, "ร้าน CJ");
                    Assert.Equal("B-" + Today + "001", bill.Bill_No);
                    Assert.Equal("1", bill.Seq_No);
                    Assert.True(Line(bill.Bill_No, 1, 12.5m).InsertAndUpdate(c));
                    // With one line saved at Seq_ID 1, the next free line sequence for the bill is
                    // 2.
                    Assert.Equal(2, new TB_wDetail().GetMaxSeq_ID(c, bill.Bill_No));
                    Assert.Equal(new[] { bill.Bill_No }, Bills(bill.LoadData(c, BUY, DateTime.Today, DateTime.Today)));

                    Assert.True(bill.DELETE(c));
                    Assert.True(new TB_wDetail { Bill_No = bill.Bill_No }.DeleteByBillNo(c));
                    Assert.Empty(bill.LoadData(c, BUY, DateTime.Today, DateTime.Today).Rows);
                    // Deleting the header only flags it with isDel = 1, so it drops out of
                    // LoadData but its row remains, while DeleteByBillNo removes the lines
                    // outright.
                    Assert.Equal(1, TestDb.Count("SELECT COUNT(*) FROM TB_wMain WHERE isDel = 1"));
                    Assert.Equal(0, TestDb.Count("SELECT COUNT(*) FROM TB_wDetail"));
                    // Messages joins the shown messages with a newline. Only the line save and the
                    // header delete appear, so the expected text shows that the header save in
                    // NewBill shows no message.
                    Assert.Equal("SAVE TB_wDetail|บันทึกข้อมูลเรียบร้อย...\nDELETE TB_wMain|ลบข้อมูลเรียบร้อย...", dialogs.Messages);
                }
            });
        }

        [Fact]
        public void CountersRunPerTypeOverTodaysBillsAndListsKeepTheirTypeAndDays()
        {
            TestDb.CreateInitialized();
            string c = TestDb.Connection;
            Ui.Run(() =>
            {
                using (var dialogs = new Dialogs())
                {
                    TB_wMain first = NewBill(BUY, "A"), second = NewBill(BUY, "B"), sale = NewBill(SALE, "C");
                    Assert.Equal("B-" + Today + "002|2", second.Bill_No + "|" + second.Seq_No);
                    Assert.Equal("S-" + Today + "001|1", sale.Bill_No + "|" + sale.Seq_No);

                    // A bill of yesterday, numbered 7 on its day, counts neither today's numbers nor
                    // today's list.
                    string yesterday = DateTime.Now.AddDays(-1).ToString("yyyyMMdd");
                    // This is the third BUY bill of today (003). It is then renamed to yesterday's
                    // number 007 and its Date_start_OA is lowered by one, which the listing checks
                    // below treat as the previous day.
                    var old = NewBill(BUY, "D");
                    using (var db = new db_local(c))
                        db.ExcuteNonQuery($"UPDATE TB_wMain SET Bill_No = 'B-{yesterday}007', Seq_No = 7, sYear = '{yesterday}', " +
                                          $"Date_start_OA = Date_start_OA - 1 WHERE Bill_No = '{old.Bill_No}'");
                    // A deleted bill keeps its number.
                    Assert.True(second.DELETE(c));
                    Assert.False(new TB_wMain { Bill_No = "B-none" }.DELETE(c));
                    // The next number is 003 because the deleted second bill (002) still counts
                    // while the moved bill no longer counts for today. Sequences are counted per
                    // type: 3 for BUY after two bills, and 2 for SALE after one bill.
                    Assert.Equal("B-" + Today + "003", first.GetMaxID(c, BUY));
                    Assert.Equal(3, first.GetMaxSeq(c, BUY));
                    Assert.Equal(2, first.GetMaxSeq(c, SALE));

                    Assert.Equal(new[] { first.Bill_No }, Bills(first.LoadData(c, BUY, DateTime.Now, DateTime.Now)));
                    // A range from yesterday to today lists the moved bill before today's, and
                    // leaves out the deleted second bill.
                    Assert.Equal(new[] { "B-" + yesterday + "007", first.Bill_No },
                        Bills(first.LoadData(c, BUY, DateTime.Now.AddDays(-1), DateTime.Today)));
                    Assert.Equal(new[] { sale.Bill_No }, Bills(first.LoadData(c, SALE, DateTime.Today, DateTime.Today)));

                    // Saving a bill again edits it in place: its number, sequence and first user stay.
                    first.Customer_Name = "A2";
                    first.Seq_No = "9";
                    first.user_save = "user";
                    first.user_edit = "user";
                    // The edit keeps Seq_No at 1 and user_save at admin even though both were
                    // changed on the object; only the customer name and user_edit take the new
                    // values.
                    Assert.True(first.InsertAndUpdate(c));
                    DataRow row = Assert.Single(first.LoadData(c, BUY, DateTime.Today, DateTime.Today).Rows.Cast<DataRow>());
                    Assert.Equal("A2|1|admin|user", string.Join("|", row["Customer_Name"], row["Seq_No"], row["user_save"], row["user_edit"]));
                    // The failed DELETE of an unknown bill number shows no message, since only the
                    // one successful header delete is recorded.
                    Assert.Equal("DELETE TB_wMain|ลบข้อมูลเรียบร้อย...", dialogs.Messages);
                }
            });
        }

        [Fact]
        public void LinesAreUpdatedByTheirAIDAndDeletedOneAtATime()
        {
            TestDb.CreateInitialized();
            string c = TestDb.Connection;
            Ui.Run(() =>
            {
                using (var dialogs = new Dialogs())
                {
                    TB_wDetail one = Line("B-1", 1, 10m), two = Line("B-1", 2, 5m);
                    // A line without a product is stored with NULLs, on insert and on update.
                    two.Pro_ID = two.Pro_Name = two.Unit_Name = null;
                    Assert.True(one.InsertAndUpdate(c));
                    Assert.True(two.InsertAndUpdate(c));
                    // Setting AID from the stored row is what makes the next InsertAndUpdate an
                    // update rather than a second insert. The count stays 2 and the message is
                    // UPDATE.
                    one.AID = TestDb.Count("SELECT AID FROM TB_wDetail WHERE Seq_ID = 1");
                    one.Weight_Net = 8.75m;
                    one.Unit_Name = null;
                    Assert.True(one.InsertAndUpdate(c));
                    Assert.Equal(2, TestDb.Count("SELECT COUNT(*) FROM TB_wDetail"));
                    using (var db = new db_local(c))
                        Assert.Equal(8.75m, db.GetDataTable("SELECT Weight_Net FROM TB_wDetail WHERE Seq_ID = 1").Rows[0][0]);

                    Assert.True(two.DELETE(c));
                    // A second delete of the same line finds no row, returns false and shows the
                    // error message that is last in the list below.
                    Assert.False(two.DELETE(c));
                    Assert.Equal(2, two.GetMaxSeq_ID(c, "B-1"));
                    Assert.Equal(1, two.GetMaxSeq_ID(c, "B-2"));
                    // A bill without lines is cleared all the same.
                    Assert.True(new TB_wDetail { Bill_No = "B-2" }.DeleteByBillNo(c));
                    Assert.Equal(new[]
                    {
                        "SAVE TB_wDetail|บันทึกข้อมูลเรียบร้อย...", "SAVE TB_wDetail|บันทึกข้อมูลเรียบร้อย...",
                        "UPDATE TB_wDetail|แก้ไขข้อมูลเรียบร้อย...", "DELETE TB_wDetail|ลบข้อมูลเรียบร้อย...",
                        "DELETE TB_wDetail|ผิดพลาดในการลบข้อมูล !!!"
                    }, dialogs.Seen);
                }
            });
        }
    }
}
