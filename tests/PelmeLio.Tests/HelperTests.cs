/*
 * Tests the small static helpers that the forms rely on. These cover number checks, a keypress
 * filter, parsing a value out of a key=value line, resetting controls by the three-letter prefix
 * of their names, the build-time version text, copying report files, and copying a DataTable under
 * new column names. Helpers that report failures through a message box run inside Ui.Run with
 * Dialogs capturing the text. A test can then check both the return value and whether a dialog was
 * shown.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using PelmeLio.Core;
using Xunit;

namespace PelmeLio.Tests
{
    /// <summary>The shared helpers of cs_accessories, cs_function.CopyReport and ReportHelper.RenameColumns.</summary>
    [Collection("ui")]
    public class HelperTests
    {
        [Fact]
        public void NumberChecksAcceptOnlyWhatTheyPromise()
        {
            // CheckTextDouble accepts a plain decimal and refuses trailing text or null without
            // throwing.
            Assert.True(cs_accessories.CheckTextDouble("12.5"));
            Assert.False(cs_accessories.CheckTextDouble("12,5x"));
            Assert.False(cs_accessories.CheckTextDouble(null));

            // CheckTextNull_OR_Zero is true only for a number above zero; zero, negatives, text
            // and null are all false.
            Assert.True(cs_accessories.CheckTextNull_OR_Zero("5"));
            Assert.False(cs_accessories.CheckTextNull_OR_Zero("0"));
            Assert.False(cs_accessories.CheckTextNull_OR_Zero("-2"));
            Assert.False(cs_accessories.CheckTextNull_OR_Zero("abc"));
            Assert.False(cs_accessories.CheckTextNull_OR_Zero(null));

            // 10 / 0.0 is positive infinity. Both infinities and NaN come back as 0, while a
            // finite value passes through unchanged.
            Assert.Equal(0.0, cs_accessories.CheckDoubleIsInfinity(10 / 0.0));
            Assert.Equal(0.0, cs_accessories.CheckDoubleIsInfinity(double.NegativeInfinity));
            Assert.Equal(0.0, cs_accessories.CheckDoubleIsInfinity(double.NaN));
            Assert.Equal(3.5, cs_accessories.CheckDoubleIsInfinity(3.5));
        }

        [Fact]
        public void NumericKeypressLetsDigitsPointAndControlKeysThrough()
        {
            // A digit, the decimal point and backspace must leave Handled false so the key reaches
            // the box; a letter sets Handled and is dropped.
            foreach (char c in "7.\b")
            {
                var e = new KeyPressEventArgs(c);
                cs_accessories.Numric_Keypress(e);
                Assert.False(e.Handled);
            }
            var letter = new KeyPressEventArgs('a');
            cs_accessories.Numric_Keypress(letter);
            Assert.True(letter.Handled);
        }

        [Fact]
        public void SubTextLocalTakesTheTextAfterTheFirstEqualsSign()
        {
            // The value is trimmed. With a second equals sign, only the part between the first and
            // second one is returned: a=b=c gives b.
            Assert.Equal("db01", cs_accessories.SubTextLocal("Server = db01 "));
            Assert.Equal("b", cs_accessories.SubTextLocal("a=b=c"));
            Ui.Run(() =>
            {
                using (var dialogs = new Dialogs())
                {
                    // Without an equals sign the result is empty, and a dialog named after
                    // SubTextLocal is shown.
                    Assert.Equal("", cs_accessories.SubTextLocal("no equals sign"));
                    Assert.StartsWith("SubTextLocal|", dialogs.Messages);
                }
            });
        }

        /// <summary>
        /// Creates a control of type T with the given name and text, adds it to the parent and
        /// returns it for later checks.
        /// </summary>
        private static T Add<T>(Control parent, string name, string text) where T : Control, new()
        {
            var c = new T { Name = name, Text = text };
            parent.Controls.Add(c);
            return c;
        }

        [Fact]
        public void ClearResetsControlsByTheirNamePrefix()
        {
            Ui.Run(() =>
            {
                using (var form = new Form())
                {
                    var panel = Add<Panel>(form, "pnl_main", "");
                    var txi = Add<TextBox>(panel, "txi_qty", "9");
                    var txd = Add<TextBox>(panel, "txd_price", "9.5");
                    var txc = Add<TextBox>(panel, "txc_code", "keep");
                    var txt = Add<TextBox>(panel, "txt_name", "gone");
                    var lbd = Add<Label>(panel, "lbd_total", "7");
                    var lab = Add<Label>(panel, "label1", "stays");
                    var cbc = Add<ComboBox>(panel, "cbc_fixed", "keep");
                    var chbInPanel = Add<CheckBox>(panel, "chb_inner", "");
                    chbInPanel.Checked = true;

                    cs_accessories.ClearTextbox_in_Panel(panel);
                    // Expected resets by prefix: txi becomes 0, txd and lbd become 0.00, and txt
                    // becomes empty. txc, cbc and the unprefixed label keep their text, and the
                    // chb box inside the panel stays checked.
                    Assert.Equal(new[] { "0", "0.00", "keep", "", "0.00", "stays", "keep" },
                        new[] { txi.Text, txd.Text, txc.Text, txt.Text, lbd.Text, lab.Text, cbc.Text });
                    Assert.True(chbInPanel.Checked);

                    // These controls sit on the form itself, beside the panel rather than in it.
                    var lbi = Add<Label>(form, "lbi_count", "3");
                    var chb = Add<CheckBox>(form, "chb_save", "");
                    var check = Add<CheckBox>(form, "check_other", "");
                    chb.Checked = check.Checked = true;
                    var txtOnForm = Add<TextBox>(form, "txt_find", "x");
                    txt.Text = "inside panel";
                    // Clearing the form resets lbi to 0, empties txt and unchecks chb. It leaves
                    // check_other alone because its prefix is not chb, and it does not reach the
                    // text box inside the panel.
                    cs_accessories.ClearTextbox_in_Form(form);
                    Assert.Equal("0", lbi.Text);
                    Assert.Equal("", txtOnForm.Text);
                    Assert.False(chb.Checked);
                    Assert.True(check.Checked);
                    Assert.Equal("inside panel", txt.Text);
                }
            });
        }

        [Fact]
        public void ClearStopsAtANameShorterThanThreeLetters()
        {
            Ui.Run(() =>
            {
                using (var panel = new Panel())
                using (var dialogs = new Dialogs())
                {
                    // Controls are visited in the order added, so txt_a is cleared before the
                    // two-letter name tb ends the pass with a dialog and leaves txt_c as it was.
                    var first = Add<TextBox>(panel, "txt_a", "a");
                    Add<TextBox>(panel, "tb", "b");
                    var after = Add<TextBox>(panel, "txt_c", "c");
                    cs_accessories.ClearTextbox_in_Panel(panel);
                    Assert.Equal("", first.Text);
                    Assert.Equal("c", after.Text);
                    Assert.StartsWith("ClearTextbox_in_From|", dialogs.Messages);
                }
            });
        }

        [Fact]
        public void VersionIsTheBuildTime()
        {
            // The version reads "Build : " followed by a date of two, two and four digits and a
            // two-digit hour, minute and second.
            Assert.Matches(@"^Build : \d\d/\d\d/\d{4} \d\d:\d\d:\d\d$", cs_accessories.GetVersionProgram());
        }

        [Fact]
        public void CopyReportCopiesTheReportFilesBesideTheProgram()
        {
            // A Report folder beside the running program holds the source file. The old copy is
            // deleted so that the final read proves CopyReport wrote it.
            string source = Application.StartupPath + @"\Report";
            Directory.CreateDirectory(source);
            File.WriteAllText(Path.Combine(source, "bill.frx"), "<Report/>");
            string copy = cs_accessories.PathFolder_Report + "\\bill.frx";
            File.Delete(copy);

            Ui.Run(() =>
            {
                using (var dialogs = new Dialogs())
                {
                    cs_function.CopyReport();
                    // A successful copy shows no dialog.
                    Assert.Equal("", dialogs.Messages);
                }
            });
            Assert.Equal("<Report/>", File.ReadAllText(copy));
        }

        [Fact]
        public void RenameColumnsCopiesValuesUnderNewNames()
        {
            var source = new DataTable();
            source.Columns.Add("เลขบิล", typeof(string));
            source.Columns.Add("ยอดเงิน", typeof(decimal));
            source.Rows.Add("B-1", 12.5m);

            // Columns are picked by source name in the order given, and each takes the new name at
            // the same position: ยอดเงิน becomes Amount and เลขบิล becomes BillNo.
            DataTable renamed = ReportHelper.RenameColumns(source, new[] { "ยอดเงิน", "เลขบิล" }, new[] { "Amount", "BillNo" });

            // The decimal type of the source column is kept under the new name.
            Assert.Equal(typeof(decimal), renamed.Columns["Amount"].DataType);
            Assert.Equal(12.5m, renamed.Rows[0]["Amount"]);
            Assert.Equal("B-1", renamed.Rows[0]["BillNo"]);
            // Changing the source after the call leaves the result untouched, so the values are
            // copied, not shared.
            source.Rows[0]["เลขบิล"] = "changed";
            Assert.Equal("B-1", renamed.Rows[0]["BillNo"]);
            // A source column name that the table lacks surfaces as a NullReferenceException.
            Assert.Throws<NullReferenceException>(() => ReportHelper.RenameColumns(source, new[] { "missing" }, new[] { "X" }));
        }
    }
}
