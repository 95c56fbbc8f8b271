/*
 * Tests the licence gate: the trial record and licence key kept under a registry key for the
 * current user, the start-up path through Prog.Main that shows registration or login, and the
 * registration and QR dialogs. Private helpers read, write and delete that key directly, so a test
 * can start from no licence and inspect or tamper with the stored trial record. RunMain runs Main
 * inside Ui.Run, acting on each form as Dialogs reports it and recording every form and message
 * seen. Most tests begin by clearing the key, and Dispose, which xUnit calls after each test,
 * leaves a fresh trial behind.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using PelmeLio.Core;
using PelmeLio.FromUI;
using Xunit;

namespace PelmeLio.Tests
{
    /// <summary>
    /// The licence gate, the start, the registration dialog and the QR dialog. The licence state
    /// lives in the Mono registry under the throw-away HOME that the test command sets.
    /// </summary>
    [Collection("ui")]
    public class LicenceTests : IDisposable
    {
        private const string RegPath = @"SOFTWARE\PelmeLio";

        /// <summary>The other tests go on behind the gate, in a trial.</summary>
        public void Dispose()
        {
            // Clearing first matters, because StartTrial refuses to replace an existing record and
            // the trial would otherwise not restart.
            ClearLicence();
            LicenseManager.StartTrial();
        }

        private static void ClearLicence()
        {
            // Passing false means a key that is already absent is not an error.
            Registry.CurrentUser.DeleteSubKeyTree(RegPath, false);
        }

        private static string TrialRecord()
        {
            // Returns null when either the key or the TrialStart value is absent.
            using (var key = Registry.CurrentUser.OpenSubKey(RegPath))
                return key?.GetValue("TrialStart") as string;
        }

        private static void SetTrialRecord(string value)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(RegPath))
                key.SetValue("TrialStart", value);
        }

        [Fact]
        public void NoTrialIsExpired_StartedTrialHasFifteenDays_SecondStartKeepsTheFirstRecord()
        {
            ClearLicence();
            // With no trial record at all, the status is Expired and the days remaining are -1.
            Assert.Equal(LicenseManager.LicenseStatus.Expired, LicenseManager.GetStatus().Status);
            Assert.Equal(-1, LicenseManager.GetTrialDaysRemaining());

            Assert.True(LicenseManager.StartTrial());
            var status = LicenseManager.GetStatus();
            Assert.Equal(LicenseManager.LicenseStatus.Trial, status.Status);
            // A trial started today reports all 15 days.
            Assert.Equal(15, status.DaysLeft);

            string first = TrialRecord();
            // A second start returns false and leaves the stored record exactly as it was, so
            // starting again cannot extend the trial.
            Assert.False(LicenseManager.StartTrial());
            Assert.Equal(first, TrialRecord());
        }

        [Fact]
        public void EditedOrBrokenTrialRecordIsExpired()
        {
            ClearLicence();
            LicenseManager.StartTrial();
            string record = TrialRecord();
            // The record ends in a bar-separated signature. The substring keeps the bar, so a
            // record shaped date|sig gives |sig.
            string signature = record.Substring(record.LastIndexOf('|'));

            // Moving the date five days later while keeping the old signature must be rejected,
            // which shows the signature depends on the date.
            SetTrialRecord(DateTime.Today.AddDays(5).ToString("yyyy-MM-dd") + signature);
            Assert.Equal(LicenseManager.LicenseStatus.Expired, LicenseManager.GetStatus().Status);

            // A record without a bar cannot be split and is also treated as Expired.
            SetTrialRecord(record.Replace("|", ""));
            Assert.Equal(LicenseManager.LicenseStatus.Expired, LicenseManager.GetStatus().Status);
        }

        [Fact]
        public void KeyIsCheckedAgainstThisMachine()
        {
            ClearLicence();
            // Neither an empty key nor a key that fails the check is accepted. Saving such a key
            // still leaves the program unlicensed.
            Assert.False(LicenseManager.ValidateKey(""));
            Assert.False(LicenseManager.ValidateKey("0000-0000-0000-0000"));
            LicenseManager.SaveKey("0000-0000-0000-0000");
            Assert.False(LicenseManager.IsLicensed());
            Assert.Equal(LicenseManager.LicenseStatus.Expired, LicenseManager.GetStatus().Status);
            // The machine ID is 16 upper-case hex characters.
            Assert.Matches("^[0-9A-F]{16}$", LicenseManager.GetMachineId());
        }

        /// <summary>Runs Main with a handler for the forms it opens; returns what was seen.</summary>
        private static string RunMain(Func<Form, Action> handle)
        {
            string seen = null;
            Ui.Run(() =>
            {
                using (var dialogs = new Dialogs())
                {
                    // Handle receives each form as it is shown and returns the action to run on
                    // it, or null to leave it alone.
                    dialogs.Handle = handle;
                    Prog.Main();
                    seen = dialogs.Messages;
                }
            });
            return seen;
        }

        [Fact]
        public void ExpiredStartShowsRegistration_TrialButtonLeadsToLogin()
        {
            ClearLicence();
            // On the registration form the trial button is clicked; the login form is closed so
            // that Main can return.
            string seen = RunMain(f =>
                f is frm_register ? () => Ui.Call(f, "bt_trial_Click")
                : f is frm_login ? f.Close : (Action)null);

            // The recorded order is the registration form first, then the trial-started notice,
            // then the login form.
            Assert.StartsWith("frm_register", seen);
            Assert.Contains("ทดลองใช้งาน|เริ่มทดลองใช้งาน 15 วันแล้ว", seen);
            Assert.EndsWith("frm_login", seen);
            Assert.Equal(LicenseManager.LicenseStatus.Trial, LicenseManager.GetStatus().Status);
        }

        [Fact]
        public void ExitOnRegistrationEndsWithoutLogin_TrialStartGoesStraightToLogin()
        {
            ClearLicence();
            // Cancelling on the registration form ends Main with only that form recorded.
            string seen = RunMain(f => f is frm_register ? () => Ui.Call(f, "bt_cancel_Click") : (Action)null);
            Assert.Equal("frm_register", seen);
            Ui.Run(Ui.TakeQuit);

            // With a trial in place the gate is passed, and login is the first form shown.
            LicenseManager.StartTrial();
            seen = RunMain(f => f is frm_login ? f.Close : (Action)null);
            Assert.DoesNotContain("frm_register", seen);
            Assert.EndsWith("frm_login", seen);
        }

        [Fact]
        public void RegistrationDialogShowsMachineIdAndRejectsEmptyAndWrongKeys()
        {
            ClearLicence();
            Ui.Run(() =>
            {
                using (var frm = new frm_register())
                using (var dialogs = new Dialogs())
                {
                    frm.Show();
                    Assert.Equal(LicenseManager.GetMachineId(), Ui.Get<TextBox>(frm, "txc_machineId").Text);
                    // With no trial yet, the trial button is offered.
                    Assert.True(Ui.Get<Button>(frm, "bt_trial").Visible);

                    var status = Ui.Get<Label>(frm, "lbl_status");
                    // An empty key gets a prompt in the status label instead of a check.
                    Ui.Call(frm, "bt_register_Click");
                    Assert.Equal("กรุณากรอก License Key", status.Text);

                    Ui.Get<TextBox>(frm, "txc_licenseKey").Text = "abcd-0000-0000-0000";
                    Ui.Call(frm, "bt_register_Click");
                    Assert.Equal("License Key ไม่ถูกต้อง กรุณาตรวจสอบอีกครั้ง", status.Text);
                    Assert.Equal(Color.Red, status.ForeColor);
                    // A wrong key turns the status red and leaves DialogResult as None, so the
                    // dialog stays open and nothing is licensed.
                    Assert.Equal(DialogResult.None, frm.DialogResult);
                    Assert.False(LicenseManager.IsLicensed());

                    // Copy puts the machine ID on the clipboard and shows a notice. The QR button
                    // then opens frm_qr, and Seen records both in that order.
                    Ui.Call(frm, "bt_copy_Click");
                    Assert.Equal(LicenseManager.GetMachineId(), Clipboard.GetText());
                    Ui.Call(frm, "bt_qr_Click");
                    Assert.Equal(new[] { "แจ้งเตือน|คัดลอก Machine ID แล้ว", "frm_qr" }, dialogs.Seen);
                }
            });
        }

        [Fact]
        public void RegistrationDialogDuringTrialShowsDaysLeft()
        {
            ClearLicence();
            LicenseManager.StartTrial();
            Ui.Run(() =>
            {
                using (var frm = new frm_register())
                {
                    frm.Show();
                    // During a trial the trial button is hidden, and the label counts the 15 days
                    // left.
                    Assert.False(Ui.Get<Button>(frm, "bt_trial").Visible);
                    Assert.Equal("กำลังทดลองใช้งาน : เหลือ 15 วัน", Ui.Get<Label>(frm, "lbl_trialInfo").Text);
                }
            });
        }

        [Fact]
        public void QrDialogDrawsTheMachineId()
        {
            Ui.Run(() =>
            {
                using (var frm = new frm_qr("57A52CEAE7AFE982"))
                {
                    frm.Show();
                    // The ID is shown as text and drawn as an image at least 210 pixels wide.
                    Assert.Equal("57A52CEAE7AFE982", Ui.Get<Label>(frm, "lbl_value").Text);
                    Image image = Ui.Get<PictureBox>(frm, "pic_qr").Image;
                    Assert.NotNull(image);
                    Assert.True(image.Width >= 210);
                }
            });
        }
    }
}
