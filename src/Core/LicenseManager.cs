/*
 * Decides whether the application may run. A saved key counts only if it equals an HMAC-SHA256
 * value derived from a hardware fingerprint; otherwise a signed trial start date in the current
 * user's registry gives the days left. GetMachineId hashes the first processor id, the first
 * active non-loopback adapter address and the first disk serial. GenerateKey and SignDate both
 * depend on that id, so changing that hardware invalidates the saved key and the trial record
 * alike. Every check rereads the registry and the hardware, and nothing is cached.
 */
using System;
using System.Globalization;
using System.Management;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace PelmeLio.Core
{
    public static class LicenseManager
    {
        /// <summary>
        /// Opened under HKEY_CURRENT_USER, so each Windows user has a separate licence key and
        /// trial record.
        /// </summary>
        private const string REG_PATH = @"SOFTWARE\PelmeLio";
        private const string REG_KEY = "License";
        private const string REG_TRIAL = "TrialStart";
        private const string APP_SECRET = "APP_SECRET_PLACEHOLDER";
        public const int TRIAL_DAYS = 15;

        public class LicenseInfo
        {
            public LicenseStatus Status { get; set; }
            /// <summary>
            /// Zero for Licensed and Expired, and 1 to TRIAL_DAYS for Trial.
            /// </summary>
            public int DaysLeft { get; set; }
        }

        public enum LicenseStatus { Licensed, Trial, Expired }

        public static LicenseInfo GetStatus()
        {
            // The licence is checked first, then the trial. A trial never started, or one whose
            // record fails its signature, gives -1 and is therefore reported as Expired.
            if (IsLicensed())
                return new LicenseInfo { Status = LicenseStatus.Licensed, DaysLeft = 0 };

            var left = GetTrialDaysRemaining();
            if (left > 0)
                return new LicenseInfo { Status = LicenseStatus.Trial, DaysLeft = left };

            return new LicenseInfo { Status = LicenseStatus.Expired, DaysLeft = 0 };
        }

        /// <summary>
        /// นับวันที่เหลือของทดลองใช้ (จากการ sign กันแก้/ถอยวัน)
        /// ถ้าวันที่ถูกแก้ให้ย้อนหลัง ลายเซ็นพัง -> ถือหมดอายุทันที
        /// </summary>
        public static int GetTrialDaysRemaining()
        {
            string stored = LoadTrialStart();
            if (string.IsNullOrEmpty(stored))
                return -1; // ยังไม่เริ่ม

            // The record is date|signature; splitting at the last bar separates the two parts.
            int sep = stored.LastIndexOf('|');
            if (sep < 0)
                return -1;
            string datePart = stored.Substring(0, sep);
            // The signature binds the date to this machine's id, so an edited date or a record
            // copied from another machine fails here.
            if (stored.Substring(sep + 1) != SignDate(datePart))
                return -1; // ถูกแก้ -> ถือว่าหมดอายุ

            DateTime start;
            if (!DateTime.TryParseExact(datePart, "yyyy-MM-dd",
                CultureInfo.InvariantCulture, DateTimeStyles.None, out start))
                return -1;

            // แปลง พ.ศ. เป็น ค.ศ.
            if (start.Year > DateTime.Today.Year + 1 && start.Year >= 2400)
                start = new DateTime(start.Year - 543, start.Month, start.Day);

            // Before this point, a stored year at or above 2400 that is also later than next year
            // is read as that year minus 543. With a start 4 days ago, used is 4 and 15 - 4 = 11
            // days are left; from day 15 on the result is 0. A future start clamps used to 0, so
            // at most TRIAL_DAYS is returned.
            int used = (DateTime.Today - start).Days;
            if (used < 0) used = 0;
            int left = TRIAL_DAYS - used;
            if (left > TRIAL_DAYS) left = TRIAL_DAYS;
            return left <= 0 ? 0 : left;
        }

        public static bool StartTrial()
        {
            // Only the first call writes the record; later calls return false and the original
            // start date stands.
            if (!string.IsNullOrEmpty(LoadTrialStart()))
                return false; // เริ่มไปแล้ว
            // Invariant culture keeps the Gregorian yyyy-MM-dd text that TryParseExact reads back.
            string today = DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            string sig = SignDate(today);
            using (var key = Registry.CurrentUser.CreateSubKey(REG_PATH))
                key.SetValue(REG_TRIAL, today + "|" + sig);
            return true;
        }

        public static bool IsTrialStarted()
        {
            return !string.IsNullOrEmpty(LoadTrialStart());
        }

        /// <summary>
        /// สร้าง ID เครื่อง 16 ตัวฮาด (ยึดกับ CPU + MAC + HDD Serial)
        /// </summary>
        public static string GetMachineId()
        {
            string cpu = GetCpuId();
            string mac = GetMacAddress();
            string hdd = GetHddSerial();
            // A failed query contributes its fallback word, so the id stays stable as long as the
            // same parts keep failing.
            string raw = cpu + "|" + mac + "|" + hdd;

            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(raw));
                var sb = new StringBuilder();
                // Only the first 8 of the 16 MD5 bytes are kept, giving 16 uppercase hex
                // characters.
                for (int i = 0; i < 8; i++)
                    sb.Append(hash[i].ToString("X2"));
                return sb.ToString();
            }
        }

        public static string GenerateKey(string machineId)
        {
            // Normalised so that an id typed in lower case or with surrounding spaces yields the
            // same key.
            machineId = machineId.ToUpperInvariant().Trim();

            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(APP_SECRET)))
            {
                var mac = hmac.ComputeHash(Encoding.UTF8.GetBytes(machineId));
                var sb = new StringBuilder();
                for (int i = 0; i < 8; i++)
                    sb.Append(mac[i].ToString("X2"));
                string hex = sb.ToString();
                // The first 8 HMAC bytes as 16 hex characters, split into four groups of four
                // joined by hyphens.
                return hex.Substring(0, 4) + "-" + hex.Substring(4, 4) + "-"
                     + hex.Substring(8, 4) + "-" + hex.Substring(12, 4);
            }
        }

        public static bool ValidateKey(string licenseKey)
        {
            if (string.IsNullOrWhiteSpace(licenseKey))
                return false;
            string expected = GenerateKey(GetMachineId());
            // The entered key is trimmed and upper-cased before comparing. The hyphens are part of
            // the match, so a key entered without them fails.
            return string.Equals(licenseKey.Trim().ToUpperInvariant(),
                                 expected.ToUpperInvariant(),
                                 StringComparison.Ordinal);
        }

        public static void SaveKey(string licenseKey)
        {
            // Stores whatever it is given, valid or not; IsLicensed rechecks the stored value
            // against this machine on every call.
            using (var key = Registry.CurrentUser.CreateSubKey(REG_PATH))
                key.SetValue(REG_KEY, licenseKey.Trim().ToUpperInvariant());
        }

        public static string LoadSavedKey()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(REG_PATH))
                return key?.GetValue(REG_KEY) as string ?? string.Empty;
        }

        public static bool IsLicensed()
        {
            return ValidateKey(LoadSavedKey());
        }

        private static string GetCpuId()
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher(
                    "SELECT ProcessorId FROM Win32_Processor"))
                {
                    // Returns from inside the loop, so only the first processor found is used.
                    foreach (ManagementObject mo in searcher.Get())
                        return mo["ProcessorId"]?.ToString() ?? "NOCPU";
                }
            }
            catch { }
            return "NOCPU";
        }

        private static string GetMacAddress()
        {
            try
            {
                foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    // The order returned by GetAllNetworkInterfaces decides which adapter counts,
                    // so a different adapter coming up first changes the machine id.
                    if (nic.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
                        nic.OperationalStatus == OperationalStatus.Up)
                        return nic.GetPhysicalAddress().ToString();
                }
            }
            catch { }
            return "NOMAC";
        }

        private static string GetHddSerial()
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher(
                    "SELECT SerialNumber FROM Win32_DiskDrive"))
                {
                    // Only the first disk found is used; its serial is trimmed because WMI can pad
                    // it with spaces.
                    foreach (ManagementObject mo in searcher.Get())
                        return mo["SerialNumber"]?.ToString()?.Trim() ?? "NOHDD";
                }
            }
            catch { }
            return "NOHDD";
        }

        private static string LoadTrialStart()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(REG_PATH))
                return key?.GetValue(REG_TRIAL) as string ?? string.Empty;
        }

        private static string SignDate(string dateStr)
        {
            string mid = GetMachineId();
            // The HMAC key combines APP_SECRET with the machine id, so the same date signs
            // differently on each machine.
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(APP_SECRET + mid)))
            {
                var mac = hmac.ComputeHash(Encoding.UTF8.GetBytes(dateStr));
                var sb = new StringBuilder();
                for (int i = 0; i < 8; i++)
                    sb.Append(mac[i].ToString("X2"));
                return sb.ToString();
            }
        }
    }
}
