/*
 * Holds shared settings and session values as static fields, then checks the license before any
 * window opens. When the status is Expired, the registration dialog runs modally, and only an OK
 * result lets the login form start the message loop. Any other result returns from Main, which
 * ends the process without showing the login form.
 */
using System;
using System.Windows.Forms;

namespace PelmeLio
{
    static class Program
    {
        public static String PassConfig = "<CONFIG_PASSWORD>";
        public static string DB_name = "DB_PF_RECYCLE";
        public static string DB_login = "scale";
        public static string DB_pass = "";
        public static string DB_serverName = "(local)\\sqlexpress";
        public static String connectionstring => "Data source="+DB_serverName+";Initial Catalog="+DB_name+";Persist Security Info=True;User ID=" + DB_login + ";Password=" + DB_pass + ";";
        public static String User_Name = "";
        public static String User_Level = "";
        public static Boolean User_isSave = false;
        public static Boolean User_isDelete = false;
        public static Boolean User_isWeight = false;
        public static Boolean User_is_edit_Weight = false;
        public static Boolean User_is_save_stock = false;
        public static Boolean chkBool_readXmlConstr = false;


        //Xml Constr ======================
        public static String Company_ID = "";
        public static String Company_Name = "";
        public static String Company_Add = "";
        public static String Company_Tel = "";
        public static String Company_Fax = "";
        public static String Company_Desc = "";
        public static String ScaleName = "1";
        public static string SuperUserPassword = "<SUPERUSER_PASSWORD>";
        public static bool IsSuperUserLicenseBypass = false;
        //Xml Constr ======================

        [STAThread]
        static void Main()
        {
            // Both calls must run before the first window is created, which is why they come ahead
            // of the license check that may open a dialog.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var licInfo = PelmeLio.Core.LicenseManager.GetStatus();
            if (licInfo.Status == PelmeLio.Core.LicenseManager.LicenseStatus.Expired)
            {
                var frmReg = new PelmeLio.FromUI.frm_register();
                // Closing the dialog without OK, whether with the exit button or the title-bar
                // close, returns from Main, so no login form is ever created.
                if (frmReg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            }

            // Reached when the license is not Expired, or after a valid key was saved or a trial
            // was started.
            Application.Run(new PelmeLio.FromUI.frm_login());
        }
    }
}
