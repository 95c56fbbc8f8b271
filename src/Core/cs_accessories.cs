/*
 * Provides static helpers that forms call from any thread. Each control setter checks
 * InvokeRequired. From a worker thread it marshals the assignment through Control.Invoke so it
 * runs on the control's UI thread; otherwise it assigns directly. The clear routines walk a
 * container's direct child controls and reset each one by the first three letters of its name,
 * using those same setters. ReadXML and WriteXMLna share one Connection.xml under
 * PathFolder_Config, so WriteXMLna must have created it before ReadXML can fill the connection
 * fields on Program. Failures are reported in message boxes rather than thrown to the caller.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Deployment.Application;
using System.Drawing.Printing;
using System.Data.SqlClient;
using FastReport;
using System.Drawing.Imaging;

namespace PelmeLio.Core
{
    public class cs_accessories
    {
        /// <summary>
        /// Root folder that the other two paths are built from when the class is first used,
        /// because static field initializers run once in textual order; assigning PathFolder later
        /// leaves them unchanged.
        /// </summary>
        public static string PathFolder = @"C:\ZALNEVEL\";
        public static string PathFolder_Report = PathFolder + @"\Report";
        /// <summary>
        /// Folder that both ReadXML and WriteXMLna build the Connection.xml path from.
        /// </summary>
        public static string PathFolder_Config = PathFolder + @"\Config";

        //Start Invoke One Thread ------------------------------------------
        #region "InvokeOneThread"
        /// <summary>
        /// ShowError
        /// </summary>
        /// <param name="Err"></param>
        /// <param name="Capp"></param>
        public static void ShowError(string Err, string Capp)
        {
            // The fallback box below lets a failure in showing the first box still reach the user,
            // with the exception text under a fixed caption.
            try
            {
                MessageBox.Show(Err, Capp, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ShowError");
            }
        }

        /// <summary>
        /// ShowWarning
        /// </summary>
        /// <param name="Err"></param>
        /// <param name="Capp"></param>
        public static void ShowWarning(string Err, string Capp)
        {
            // Same pattern as ShowError but with the warning icon; its fallback box also uses the
            // caption ShowError.
            try
            {
                MessageBox.Show(Err, Capp, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ShowError");
            }
        }

        /// <summary>
        /// ShowOK
        /// </summary>
        /// <param name="Err"></param>
        /// <param name="Capp"></param>
        public static void ShowOK(string Err, string Capp)
        {
            // Asterisk is the information icon, so this is the success counterpart of ShowError
            // and ShowWarning.
            try
            {
                MessageBox.Show(Err, Capp, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ShowError");
            }
        }
        #endregion
        //End Invoke One Thread ------------------------------------------

        /// <summary>
        /// เช็ค ค่าใน textbox ว่าตรงกับ ข้อกำหนดที่เราต้องการ หรือไม่
        /// for xp 2007
        /// </summary>
        /// <param name="sValue"></param>
        /// <returns></returns>
        /// 
        #region "Check ค่าใน Textbox"
        public static bool CheckTextDouble(string sValue)
        {
            bool ch = false;
            try
            {
                if (sValue == null)
                {
                    sValue = "";
                }

                Convert.ToDouble(sValue);
                ch = true;
            }
            catch (Exception ex)
            {
                ch = false;
            }
            return ch;
        }

        //check infinity
        public static double CheckDoubleIsInfinity(double dValue)
        {
            // Infinity of either sign and NaN become 0, and every finite value passes through
            // unchanged; for example 10 / 0.0 yields 0 while 3.5 stays 3.5.
            double ch;

            try
            {
                if (double.IsInfinity(dValue))
                {
                    ch = 0.00;
                }
                else if (double.IsNaN(dValue))
                {
                    ch = 0.00;
                }
                else
                {
                    ch = dValue;
                }
            }
            catch (Exception ex)
            {
                ch = 0.00;
            }
            return ch;
        }

        /// <summary>
        ///เช็ค ค่าใน textbox ว่า ตรงกับ null และ 0
        /// </summary>
        /// <param name="sValue"></param>
        /// <returns></returns>
        public static bool CheckTextNull_OR_Zero(string sValue)
        {
            // True only for text that parses to a number greater than zero: "5" gives true; "0",
            // "-2", "abc", "" and null all give false, the last three through the catch.
            bool ch = false;
            try
            {
                if (sValue == null)
                {
                    // Same reason as in CheckTextDouble: without this, null would parse as 0
                    // rather than fail, although here both cases end as false.
                    sValue = "";
                }

                if (Convert.ToDouble(sValue) <= 0)
                {
                    ch = false;
                }
                else
                {
                    ch = true;
                }
            }
            catch (Exception ex)
            {
                ch = false;
            }
            return ch;
        }        

        //end เช็ค ค่าใน textbox ว่าตรงกับ ข้อกำหนดที่เราต้องการ ว่า ถูกต้อง หรือไม่

        #endregion

        #region "Thread Change Text Label , Textbox ...."

        delegate void delegate_text(object sender, object value);

        /// <summary>
        /// Shared target of the text setters, and it runs on the UI thread when reached through
        /// Invoke. The value must not be null, since ToString is called on it.
        /// </summary>
        private static void show_invoke_text(object sender, object value)
        {
            ((Control)sender).Text = value.ToString();
        }

        /// <summary>
        /// แทนที่ความจะในตัว object เช่น label
        /// </summary>
        /// <param name="dataNa"></param>
        /// <param name="lvl_"></param>
        public static void ChangeDataLabel_Invoke(string dataNa, Label lvl_)
        {
            // InvokeRequired is true when the caller is not the thread that created the control's
            // handle. Invoke then blocks the caller until the UI thread has run the delegate, and
            // the return stops the assignment from running a second time on the wrong thread.
            if (lvl_.InvokeRequired)
            {
                lvl_.Invoke(new delegate_text(show_invoke_text), lvl_, dataNa);   // parameter to EventHandler
                return;
            }
            show_invoke_text(lvl_, dataNa);

        }



        /// <summary>
        /// แทนที่ความจะในตัว object เช่น Textbox
        /// </summary>
        /// <param name="dataNa"></param>
        /// <param name="lvl_"></param>
        public static void ChangeDataTextbox_Invoke(string dataNa, TextBox lvl_)
        {
            // Same marshalling as ChangeDataLabel_Invoke; the clear routines use this to reset
            // text boxes.
            if (lvl_.InvokeRequired)
            {
                lvl_.Invoke(new delegate_text(show_invoke_text), lvl_, dataNa);   // parameter to EventHandler
                return;
            }
            show_invoke_text(lvl_, dataNa);
        }

        /// <summary>
        /// แทนที่ความจะในตัว object เช่น Combobox
        /// </summary>
        /// <param name="dataNa"></param>
        /// <param name="lvl_"></param>
        public static void ChangeDataCombobox_Invoke(string dataNa, ComboBox lvl_)
        {
            // Same marshalling; setting Text on a combo box also changes which item matches the
            // text.
            if (lvl_.InvokeRequired)
            {
                lvl_.Invoke(new delegate_text(show_invoke_text), lvl_, dataNa);   // parameter to EventHandler
                return;
            }
            show_invoke_text(lvl_, dataNa);
        }

        /// <summary>
        /// Setting Text on a DateTimePicker makes the control parse the string as a date in the
        /// current culture, so dataNa must be in a form it can read.
        /// </summary>
        public static void ChangeDataDateTimePicker_Invoke(string dataNa, DateTimePicker lvl_)
        {
            if (lvl_.InvokeRequired)
            {
                lvl_.Invoke(new delegate_text(show_invoke_text), lvl_, dataNa);   // parameter to EventHandler
                return;
            }
            show_invoke_text(lvl_, dataNa);
        }

        /// <summary>
        /// Invoke ใน Radio Button
        /// </summary>
        /// <param name="rdo_"></param>
        /// <param name="Bselect"></param>
        public static void RadioThred_check(RadioButton rdo_, bool Bselect)
        {
            // With AutoCheck on, checking a radio button also unchecks the others in the same
            // container, so this can change more than one control.
            if (rdo_.InvokeRequired)
            {
                rdo_.Invoke((MethodInvoker)(() =>
                {
                    rdo_.Checked = Bselect;
                }));
                return;
            }
            rdo_.Checked = Bselect;
        }

        // Start CheckBox Thred Changed

        public static void ChboxThred_check(CheckBox rdo_, bool Bselect)
        {
            // Same pattern for check boxes; ClearTextbox_in_Form calls it with false to uncheck
            // boxes named CHB.
            if (rdo_.InvokeRequired)
            {
                rdo_.Invoke((MethodInvoker)(() =>
                {
                    rdo_.Checked = Bselect;
                }));
                return;
            }
            rdo_.Checked = Bselect;
        }

        /// <summary>
        /// แทนที่ ตอน Enable button
        /// </summary>
        /// <param name="btt"></param>
        /// <param name="Bselect"></param>
        public static void ButtonThred_Enable(Button btt, bool Bselect)
        {
            // Marshalled like the other setters so that a worker thread can lock or unlock a
            // button while it runs.
            if (btt.InvokeRequired)
            {
                btt.Invoke((MethodInvoker)(() =>
                {
                    btt.Enabled = Bselect;
                }));
                return;
            }
            btt.Enabled = Bselect;
        }


        #endregion

        #region"Switch Label And Button Color"
        /// <summary>
        /// ให้เปลี่ยน สีของ ตัว label
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="data"></param>
        public static void switch_color_label(object sender, object data)
        {
            ((Label)sender).ForeColor = (Color)data;
        }

        /// <summary>
        /// ให้เปลี่ยน สีของ ตัว button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="data"></param>
        public static void switch_color_button(object sender, object data)
        {
            ((Button)sender).BackColor = (Color)data;
        }

        #endregion

        /// <summary>
        /// ThreadSafe Datasource
        /// </summary>
        /// <param name="dgv"></param>
        /// <param name="dtt"></param>
        public static void DatagridDataSourceThred(DataGridView dgv, DataTable dtt)
        {
            // The grid builds its columns and rows when DataSource changes, so the binding has to
            // run on the UI thread. Passing null unbinds the grid.
            if (dgv.InvokeRequired)
            {
                dgv.Invoke((MethodInvoker)(() =>
                {
                    dgv.DataSource = dtt;
                }));
                return;
            }
            dgv.DataSource = dtt;
        }

        /// <summary>
        /// ThreadSafe GetText
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static object GetInvokeValue(Control c)
        {
            // The lambda captures obj, so the value assigned on the UI thread is visible here once
            // the blocking Invoke returns. The result is the control's Text string, typed as
            // object.
            object obj = null;
            if (c.InvokeRequired)
            {
                c.Invoke((MethodInvoker)(() =>
                {
                    obj = c.Text;
                }));
            }
            else
            {
                obj = c.Text;
            }
            return obj;
        }

        #region "แทนที่ ของ listbox"

        delegate void delege_invoke(object sender, object data);

        /// <summary>
        /// Appends one entry and selects it, marshalled to the UI thread like the text setters.
        /// </summary>
        public static void ListBox_Invoke(string dataNa, ListBox lllb)
        {
            if (lllb.InvokeRequired)
            {
                lllb.Invoke(new delege_invoke(invoke_listbox), lllb, dataNa);
                return;
            }
            invoke_listbox(lllb, dataNa);
        }

        private static void invoke_listbox(object sender, object data)
        {
            // Sender is always the ListBox passed by ListBox_Invoke, so the as-cast yields that
            // list.
            ListBox lst_box = sender as ListBox;
            try
            {
                lst_box.Items.Add(data);
                // Selecting the last index scrolls the list so the newest entry stays in view.
                lst_box.SelectedIndex = lst_box.Items.Count - 1;
            }
            catch (Exception ex)
            {
                // On any failure the list is emptied and the entry added again, so the list
                // restarts with this single item selected at index 0.
                lst_box.Items.Clear();
                lst_box.Items.Add(data);
                lst_box.SelectedIndex = lst_box.Items.Count - 1;
            }
        }



        #endregion

        /// <summary>
        /// CLear in Panel Control
        /// </summary>
        /// <param name="pnn"></param>
        public static void ClearTextbox_in_Panel(Panel pnn)
        {

            // Only the panel's direct children are visited; controls inside nested containers keep
            // their values. Every TextBox, Label and ComboBox it reaches needs a name of at least
            // three characters. Substring(0, 3) throws on a shorter name, and the catch then ends
            // the whole loop, so the controls after it are left as they were.
            try
            {
                foreach (Control cc in pnn.Controls)
                {
                    if (cc is TextBox)
                    {
                        TextBox txb = ((TextBox)cc);

                        // Prefix rules, compared in upper case so "txi" also matches: TXI gets
                        // "0", TXD gets "0.00", TXC is left untouched, and any other name is
                        // emptied.
                        if (txb.Name.Substring(0, 3).ToUpper() == "TXI")
                        {
                            ChangeDataTextbox_Invoke("0", txb);
                        }
                        else if (txb.Name.Substring(0, 3).ToUpper() == "TXD")
                        {
                            ChangeDataTextbox_Invoke("0.00", txb);
                        }
                        else if (txb.Name.Substring(0, 3).ToUpper() == "TXC")
                        {

                        }
                        else
                        {
                            ChangeDataTextbox_Invoke("", txb);
                        }
                    }
                    else if (cc is Label)
                    {
                        Label lbl = ((Label)cc);

                        // The three prefixes exclude one another, so at most one of these tests
                        // fires, and a label with none of them keeps its text.
                        if (lbl.Name.Substring(0, 3).ToUpper() == "LBL")
                        {
                            ChangeDataLabel_Invoke("", lbl);
                        }
                        if (lbl.Name.Substring(0, 3).ToUpper() == "LBI")
                        {
                            ChangeDataLabel_Invoke("0", lbl);
                        }
                        if (lbl.Name.Substring(0, 3).ToUpper() == "LBD")
                        {
                            ChangeDataLabel_Invoke("0.00", lbl);
                        }
                    }
                    else if (cc is ComboBox)
                    {
                        ComboBox cbb = ((ComboBox)cc);
                        // Combo boxes named CBC keep their text; all others are set to empty text.
                        if (cbb.Name.Substring(0, 3).ToUpper() == "CBC")
                        {

                        }
                        else
                        {
                            ChangeDataCombobox_Invoke("", cbb);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reports only the first exception; the loop does not resume after it.
                ShowError(ex.Message, "ClearTextbox_in_From");
            }
        }

        /// <summary>
        /// CLear Form Control
        /// </summary>
        /// <param name="pnn"></param>
        public static void ClearTextbox_in_Form(Form pnn)
        {

            // Applies the same prefix rules as ClearTextbox_in_Panel to the form's direct children
            // and also unchecks check boxes named CHB. A panel on the form is not entered, so its
            // contents need a separate ClearTextbox_in_Panel call.
            try
            {
                foreach (Control cc in pnn.Controls)
                {
                    if (cc is TextBox)
                    {
                        TextBox txb = ((TextBox)cc);

                        if (txb.Name.Substring(0, 3).ToUpper() == "TXI")
                        {
                            ChangeDataTextbox_Invoke("0", txb);
                        }
                        else if (txb.Name.Substring(0, 3).ToUpper() == "TXD")
                        {
                            ChangeDataTextbox_Invoke("0.00", txb);
                        }
                        else if (txb.Name.Substring(0, 3).ToUpper() == "TXC")
                        {

                        }
                        else
                        {
                            ChangeDataTextbox_Invoke("", txb);
                        }
                    }
                    else if (cc is Label)
                    {
                        Label lbl = ((Label)cc);

                        if (lbl.Name.Substring(0, 3).ToUpper() == "LBL")
                        {
                            ChangeDataLabel_Invoke("", lbl);
                        }
                        if (lbl.Name.Substring(0, 3).ToUpper() == "LBI")
                        {
                            ChangeDataLabel_Invoke("0", lbl);
                        }
                        if (lbl.Name.Substring(0, 3).ToUpper() == "LBD")
                        {
                            ChangeDataLabel_Invoke("0.00", lbl);
                        }
                    }
                    else if (cc is ComboBox)
                    {
                        ComboBox cbb = ((ComboBox)cc);
                        if (cbb.Name.Substring(0, 3).ToUpper() == "CBC")
                        {

                        }
                        else
                        {
                            ChangeDataCombobox_Invoke("", cbb);
                        }
                    }
                    else if (cc is CheckBox)
                    {
                        CheckBox chb_ = (CheckBox)cc;
                        // Check boxes without the CHB prefix keep their state.
                        if (chb_.Name.Substring(0, 3).ToUpper() == "CHB")
                        {
                            ChboxThred_check(chb_, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowError(ex.Message, "ClearTextbox_in_From");
            }
        }

        #region "MessageBox"
        /// <summary>
        /// MessageBox OK Save
        /// </summary>
        /// <param name="sCap"></param>
        public static void ShowSave_OK(string sCap)
        {
            // The caption is the operation word followed by sCap, so an sCap of "Customer" gives
            // "SAVE Customer". The three success boxes use the information icon, and the three
            // failure boxes below use the error icon.
            MessageBox.Show("บันทึกข้อมูลเรียบร้อย...", "SAVE " + sCap, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        /// <summary>
        /// MessageBox OK Update
        /// </summary>
        /// <param name="sCap"></param>
        public static void ShowUpdate_OK(string sCap)
        {
            MessageBox.Show("แก้ไขข้อมูลเรียบร้อย...", "UPDATE " + sCap, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        /// <summary>
        /// MessageBox OK Delete
        /// </summary>
        /// <param name="sCap"></param>
        public static void ShowDelete_OK(string sCap)
        {
            MessageBox.Show("ลบข้อมูลเรียบร้อย...", "DELETE " + sCap, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        /// <summary>
        /// MessageBox ERR Save
        /// </summary>
        /// <param name="sCap"></param>
        public static void ShowSave_Error(string sCap)
        {
            // Failure counterpart of ShowSave_OK: same caption scheme, but with the error icon.
            MessageBox.Show("ผิดพลาดในการบันทึกข้อมูล !!!", "SAVE " + sCap, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        /// <summary>
        /// MessageBox Err Update
        /// </summary>
        /// <param name="sCap"></param>
        public static void ShowUpdate_Error(string sCap)
        {
            MessageBox.Show("ผิดพลาดในการแก้ไขข้อมูล !!!", "UPDATE " + sCap, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        /// <summary>
        /// MessageBox Err Delete
        /// </summary>
        /// <param name="sCap"></param>
        public static void ShowDelete_Error(string sCap)
        {
            MessageBox.Show("ผิดพลาดในการลบข้อมูล !!!", "DELETE " + sCap, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        #endregion
        //end MessageBox ------------------------------------------------------------------

        //Start การจัดการ ไฟล์ XML ------------------------------------------------------------
        /// <summary>
        /// Read XMl Config
        /// </summary>
        /// <returns></returns>
        public static bool ReadXML()
        {
            // Returns true only if Connection.xml opened and the whole document was read. A
            // missing file makes FileStream throw FileNotFoundException, which is shown in a box
            // and gives false, leaving the Program fields as they were.
            bool A = false;
            FileStream Fs = null;
            XmlTextReader Xreader = null;
            try
            {
                string Path_xml = PathFolder_Config;

                // CreateDirectory does nothing if the folder already exists. It creates only the
                // folder, not Connection.xml, so a first run without WriteXMLna still fails at the
                // FileStream below.
                if (!File.Exists(PathFolder_Config))
                {
                    Directory.CreateDirectory(Path_xml);
                }

                Fs = new FileStream(Path_xml + @"\Connection.xml", FileMode.Open);
                Xreader = new XmlTextReader(Fs);
                Xreader.WhitespaceHandling = WhitespaceHandling.None; // not show white space
                // With DTD processing prohibited, a document that contains a DOCTYPE makes Read
                // throw, and the method returns false.
                Xreader.DtdProcessing = DtdProcessing.Prohibit;
                // Each node is matched by element name rather than position, so the elements can
                // come in any order, and a later element with the same name overwrites an earlier
                // value.
                while (Xreader.Read())
                {
                    Xreader.MoveToElement();
                    if (Xreader.Name == "Server_Name")
                    {
                        // WriteXMLna writes each setting as an empty element carrying the
                        // attribute, so each name appears once as a node. An element without a
                        // value attribute makes GetAttribute return null and ToString throw, which
                        // fails the whole read.
                        Program.DB_serverName = Xreader.GetAttribute("value").ToString();
                    }
                    if (Xreader.Name == "Login_ID")
                    {
                        Program.DB_login = Xreader.GetAttribute("value").ToString();
                    }
                    if (Xreader.Name == "Login_Password")
                    {
                        Program.DB_pass = Xreader.GetAttribute("value").ToString();
                    }
                    if (Xreader.Name == "DB_Name")
                    {
                        Program.DB_name = Xreader.GetAttribute("value").ToString();
                    }
                }

                Xreader.Close();
                Fs.Close();

                A = true;
            }
            catch (Exception ex)
            {
                Xreader?.Close();
                Fs?.Close();
                MessageBox.Show(ex.Message, "ReadXML");
                A = false;
            }
            return A;
        }

        /// <summary>
        /// WriteXML Configue
        /// </summary>
        public static bool WriteXMLna(string IP, string Id, string pass, string db_name)
        {
            // FileMode.Create replaces any existing Connection.xml, so all four settings are
            // rewritten together, not merged with the old file.
            bool A = false;
            try
            {

                string Path_xml = PathFolder_Config;

                if (!File.Exists(Path_xml))
                {
                    Directory.CreateDirectory(Path_xml);
                }

                FileStream Fs = new FileStream(Path_xml + @"\Connection.xml", FileMode.Create);
                XmlTextWriter xmlwriter = new XmlTextWriter(Fs, Encoding.UTF8);

                xmlwriter.Formatting = Formatting.Indented;
                // Produces a configuration root holding Server_Name, Login_ID, Login_Password and
                // DB_Name, each with a value attribute, which is exactly the shape ReadXML looks
                // for.
                xmlwriter.WriteStartDocument();
                //root
                xmlwriter.WriteStartElement("configuration");

                xmlwriter.WriteStartElement("Server_Name");
                xmlwriter.WriteAttributeString("value", IP);
                xmlwriter.WriteEndElement();

                xmlwriter.WriteStartElement("Login_ID");
                xmlwriter.WriteAttributeString("value", Id);
                xmlwriter.WriteEndElement();

                xmlwriter.WriteStartElement("Login_Password");
                xmlwriter.WriteAttributeString("value", pass);
                xmlwriter.WriteEndElement();

                xmlwriter.WriteStartElement("DB_Name");
                xmlwriter.WriteAttributeString("value", db_name);
                xmlwriter.WriteEndElement();

                xmlwriter.WriteEndElement();

                xmlwriter.WriteEndDocument();
                // Close flushes the writer's buffered output to the stream; closing only the
                // stream first could leave the file short.
                xmlwriter.Close();
                Fs.Close();
                A = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "WriteXMLna");
                A = false;
            }
            return A;
        }

        /// <summary>
        /// Sub String By "=" Symbol
        /// </summary>
        /// <param name="sForSub"></param>
        /// <returns></returns>
        public static string SubTextLocal(string sForSub)
        {
            // Returns the trimmed text between the first '=' and the next one, if any. For
            // example, "Server = db01 " gives "db01" and "a=b=c" gives "b". Text without '=' or a
            // null input throws, shows an error and returns "".
            string sRet = "";
            try
            {
                sRet = sForSub.Split('=')[1].Trim();

            }
            catch (Exception ex)
            {
                ShowError(ex.Message, "SubTextLocal");
            }
            return sRet;
        }
        //end การจัดการ ไฟล์ XML ------------------------------------------------------------

        /// <summary>
        /// Code for Txtbox KeyPress
        /// </summary>
        /// <param name="e"></param>
        public static void Numric_Keypress(KeyPressEventArgs e)
        {
            // Call this from a KeyPress handler. Digits, control keys such as Backspace, and '.'
            // pass through, while any other key is swallowed by setting Handled. It judges single
            // keystrokes only, so text such as "1.2.3" can still be typed, and the final text
            // needs its own parse, for example with CheckTextDouble.
            if (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar) && (e.KeyChar != '.'))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// For Get Version Page
        /// </summary>
        /// <returns>string Version text</returns>
        public static string GetVersionProgram()
        {
            string sRet = "";
            try
            {
                if (ApplicationDeployment.IsNetworkDeployed)
                {
                    // A ClickOnce-installed copy reports its deployment version with all four
                    // parts, prefixed "ONLINE : v".
                    sRet = "ONLINE : " + string.Format("v{0}", ApplicationDeployment.CurrentDeployment.CurrentVersion.ToString(4));
                }
                else
                {
                    // Other copies report the last-write time of the running assembly file, so
                    // copying or rebuilding the file changes what is shown.
                    var BuildDate = new FileInfo(Assembly.GetExecutingAssembly().Location).LastWriteTime;
                    // In a custom format, '/' is replaced by the current culture's date separator,
                    // so the output can differ between machines.
                    sRet = "Build : " + BuildDate.ToString("dd/MM/yyyy HH:mm:ss");

                }
            }
            catch (Exception ex)
            {
                ShowError(ex.Message, "GetVersionProgram");
            }
            return sRet;
        }

        
    }
}
