/*
 * Holds one scale's settings row from TB_Setting and drives that scale's serial indicator. The
 * database half mirrors TB_Product: getField feeds the INSERT and UPDATE builders, SaveOrEdit
 * binds the parameters, InsertAndUpdate chooses insert or update by SCALE_ID, and LoadDataSelect
 * copies a stored row into the properties. The serial half reads those properties. OpenPort_weight
 * builds the port from the S1W_ settings, ReadWeight is polled again and again to split buffered
 * text into frames and cut a weight from one of them, and CheckTidLob rewrites the first character
 * of a fixed slice. Counters and last-value fields persist between ReadWeight calls, so one instance
 * carries the state of one port.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO.Ports;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Threading;

namespace PelmeLio.Core
{
    public class TB_Setting : IDisposable
    {
        /// <summary>
        /// Every statement and message is built from TABLE.
        /// </summary>
        public String TABLE { get; set; } = "TB_Setting";

        /// <summary>
        /// Key for update, delete and select. The table itself enforces no uniqueness on it.
        /// </summary>
        public String SCALE_ID { get; set; }
        /// <summary>
        /// Port settings are kept as text and converted only in OpenPort_weight, so bad values
        /// surface there and not when they are saved.
        /// </summary>
        public String S1W_comport { get; set; }
        public String S1W_buadrate { get; set; }
        public String S1W_databit { get; set; }
        public String S1W_paritybit { get; set; }
        public String S1W_stopbit { get; set; }
        public Decimal S1W_capacity { get; set; }
        /// <summary>
        /// "AUTO" makes ReadWeight pull the first number out of the frame by pattern. Any other
        /// value cuts a fixed slice using S1W_code1 and S1W_code2.
        /// </summary>
        public String S1W_modeWeight { get; set; }
        public Decimal S1W_stable { get; set; }
        /// <summary>
        /// Milliseconds ReadWeight sleeps after each read, through Thread.Sleep.
        /// </summary>
        public Decimal S1W_timeinterval { get; set; }
        /// <summary>
        /// Start index of the fixed slice taken from a frame when the mode is not "AUTO".
        /// </summary>
        public Decimal S1W_code1 { get; set; }
        /// <summary>
        /// Length of that fixed slice.
        /// </summary>
        public Decimal S1W_code2 { get; set; }
        /// <summary>
        /// Frame terminator. "LF" and "CR" are recognised by name, and any other value must be
        /// exactly one character.
        /// </summary>
        public String S1W_endFormat { get; set; }
        public String S6M_FullModeProgram { get; set; }
        public String S6M_ModeWeight { get; set; }
        public String S6M_WeightType { get; set; }
        public String S6M_PrintWeightIN { get; set; }
        public String S6M_PrintWeightOUT { get; set; }
        public String S6M_PrintPreview { get; set; }
        public String S6M_PrintSlip { get; set; }
        public Decimal S6M_TimeMessPrint { get; set; }
        public String S6M_etc1 { get; set; }
        public String S6M_etc2 { get; set; }
        public String S6M_Print_other_name { get; set; }
        public String S6M_Print_slip_name { get; set; }
        public DateTime FDATE { get; set; }
        public DataTable dt_load { get; set; }
        /// <summary>
        /// Numeric settings use decimal(18,0), so interval, slice positions, stable and print time
        /// are stored as whole numbers.
        /// </summary>
        public string create()
        {
            return
                "create table " + TABLE + "(AID decimal(18,0) identity(1,1) not null," +
                "SCALE_ID varchar(50) null,S1W_comport varchar(250) null,S1W_buadrate varchar(250) null,S1W_databit varchar(250) null," +
                "S1W_paritybit varchar(250) null,S1W_stopbit varchar(250) null,S1W_capacity decimal(18,0) null,S1W_modeWeight varchar(250) null,S1W_stable decimal(18,0) null,S1W_timeinterval decimal(18,0) null," +
                "S1W_code1 decimal(18,0) null,S1W_code2 decimal(18,0) null,S1W_endFormat varchar(250) null," +
                "S6M_FullModeProgram varchar(50) null,S6M_ModeWeight varchar(50) null,S6M_WeightType varchar(50) null,S6M_PrintWeightIN varchar(50) null,S6M_PrintWeightOUT varchar(50) null,S6M_PrintPreview varchar(50) null,S6M_PrintSlip varchar(50) null,S6M_TimeMessPrint decimal(18,0) null,S6M_etc1 varchar(250) null,S6M_etc2 varchar(250) null," +
                "S6M_Print_other_name varchar(250) null,S6M_Print_slip_name varchar(250) null,FDATE datetime null,primary key(AID))";
        }
        /// <summary>
        /// Twenty-six columns in one order. They must match create and the parameter names bound in
        /// SaveOrEdit.
        /// </summary>
        public string getField()
        {
            return
                "SCALE_ID,S1W_comport,S1W_buadrate,S1W_databit,S1W_paritybit,S1W_stopbit,S1W_capacity,S1W_modeWeight,S1W_stable,S1W_timeinterval,S1W_code1,S1W_code2,S1W_endFormat," +
                "S6M_FullModeProgram,S6M_ModeWeight,S6M_WeightType,S6M_PrintWeightIN,S6M_PrintWeightOUT,S6M_PrintPreview,S6M_PrintSlip,S6M_TimeMessPrint,S6M_etc1,S6M_etc2,S6M_Print_other_name,S6M_Print_slip_name,FDATE";
        }
        /// <summary>
        /// Prefixes each name with @ in getField order to form the VALUES list.
        /// </summary>
        public string GetFieldsParam()
        {
            return getField().Replace(",", ",@").Insert(0, "@");
        }
        public string GetFieldsParamUpdate()
        {
            string[] words = getField().Split(',');
            string sCmd = string.Empty;
            foreach (string word in words)
            {
                sCmd += string.Format("{0}=@{0},", word);
            }
            return sCmd.Remove(sCmd.Length - 1);
        }
        /// <summary>
        /// 1 inserts; any other value updates every row with the same SCALE_ID. It returns the
        /// affected-row count, and FDATE is always reset to now first.
        /// </summary>
        public int SaveOrEdit(db_local local, Int32 OneInsertTwoUpdate)
        {
            FDATE = System.DateTime.Now;
            String cmd = "";
            if (OneInsertTwoUpdate == 1)
            {
                cmd = "insert into " + TABLE + "(" + this.getField() + ") values (" + this.GetFieldsParam() + ")";
            }
            else
            {
                cmd = "UPDATE " + TABLE + " SET " + this.GetFieldsParamUpdate() + " WHERE SCALE_ID = @SCALE_ID";
            }
            return local.ExcuteNonQuery(cmd, new List<SqlParameter>{
                    new SqlParameter() { ParameterName = "@SCALE_ID", SqlDbType = SqlDbType.VarChar, Value = (object)SCALE_ID ?? DBNull.Value },
                    new SqlParameter() { ParameterName = "@S1W_comport", SqlDbType = SqlDbType.VarChar, Value = (object)S1W_comport ?? DBNull.Value },
                    new SqlParameter() { ParameterName = "@S1W_buadrate", SqlDbType = SqlDbType.VarChar, Value = (object)S1W_buadrate ?? DBNull.Value },
                    new SqlParameter() { ParameterName = "@S1W_databit", SqlDbType = SqlDbType.VarChar, Value = (object)S1W_databit ?? DBNull.Value },
                    new SqlParameter() { ParameterName = "@S1W_paritybit", SqlDbType = SqlDbType.VarChar, Value = (object)S1W_paritybit ?? DBNull.Value },
                    new SqlParameter() { ParameterName = "@S1W_stopbit", SqlDbType = SqlDbType.VarChar, Value = (object)S1W_stopbit ?? DBNull.Value },
                    new SqlParameter() { ParameterName = "@S1W_capacity", SqlDbType = SqlDbType.Decimal, Value = S1W_capacity },
                    new SqlParameter() { ParameterName = "@S1W_modeWeight", SqlDbType = SqlDbType.VarChar, Value = (object)S1W_modeWeight ?? DBNull.Value },
                    new SqlParameter() { ParameterName = "@S1W_stable", SqlDbType = SqlDbType.Decimal, Value = S1W_stable },
                    new SqlParameter() { ParameterName = "@S1W_timeinterval", SqlDbType = SqlDbType.Decimal, Value = S1W_timeinterval },
                    new SqlParameter() { ParameterName = "@S1W_code1", SqlDbType = SqlDbType.Decimal, Value = S1W_code1 },
                    new SqlParameter() { ParameterName = "@S1W_code2", SqlDbType = SqlDbType.Decimal, Value = S1W_code2 },
                    new SqlParameter() { ParameterName = "@S1W_endFormat", SqlDbType = SqlDbType.VarChar, Value = (object)S1W_endFormat ?? DBNull.Value },
                    new SqlParameter() { ParameterName = "@S6M_FullModeProgram", SqlDbType = SqlDbType.VarChar, Value = (object)S6M_FullModeProgram ?? DBNull.Value },
                    new SqlParameter() { ParameterName = "@S6M_ModeWeight", SqlDbType = SqlDbType.VarChar, Value = (object)S6M_ModeWeight ?? DBNull.Value },
                    new SqlParameter() { ParameterName = "@S6M_WeightType", SqlDbType = SqlDbType.VarChar, Value = (object)S6M_WeightType ?? DBNull.Value },
                    new SqlParameter() { ParameterName = "@S6M_PrintWeightIN", SqlDbType = SqlDbType.VarChar, Value = (object)S6M_PrintWeightIN ?? DBNull.Value },
                    new SqlParameter() { ParameterName = "@S6M_PrintWeightOUT", SqlDbType = SqlDbType.VarChar, Value = (object)S6M_PrintWeightOUT ?? DBNull.Value },
                    new SqlParameter() { ParameterName = "@S6M_PrintPreview", SqlDbType = SqlDbType.VarChar, Value = (object)S6M_PrintPreview ?? DBNull.Value },
                    new SqlParameter() { ParameterName = "@S6M_PrintSlip", SqlDbType = SqlDbType.VarChar, Value = (object)S6M_PrintSlip ?? DBNull.Value },
                    new SqlParameter() { ParameterName = "@S6M_TimeMessPrint", SqlDbType = SqlDbType.Decimal, Value = S6M_TimeMessPrint },
                    new SqlParameter() { ParameterName = "@S6M_etc1", SqlDbType = SqlDbType.VarChar, Value = (object)S6M_etc1 ?? DBNull.Value },
                    new SqlParameter() { ParameterName = "@S6M_etc2", SqlDbType = SqlDbType.VarChar, Value = (object)S6M_etc2 ?? DBNull.Value },
                    new SqlParameter() { ParameterName = "@S6M_Print_other_name", SqlDbType = SqlDbType.VarChar, Value = (object)S6M_Print_other_name ?? DBNull.Value },
                    new SqlParameter() { ParameterName = "@S6M_Print_slip_name", SqlDbType = SqlDbType.VarChar, Value = (object)S6M_Print_slip_name ?? DBNull.Value },
                    new SqlParameter() { ParameterName = "@FDATE", SqlDbType = SqlDbType.DateTime, Value = FDATE }
                });
        }
        /// <summary>
        /// Deletes every row with this SCALE_ID. It returns true only if a row was removed. No
        /// match gives false without a message.
        /// </summary>
        public Boolean DELETE(String sConstr)
        {
            bool IsSuccess = false;
            try
            {
                String cmd = "";
                using (var local = new db_local(sConstr))
                {
                    cmd = @"DELETE FROM " + TABLE + @"  WHERE SCALE_ID=@SCALE_ID ";

                    int iResult = local.ExcuteNonQuery(cmd, new List<SqlParameter> {
                        new SqlParameter() { ParameterName = "@SCALE_ID", SqlDbType = SqlDbType.VarChar, Value = SCALE_ID },
                    });
                    if (iResult > 0)
                    {
                        cs_accessories.ShowDelete_OK(TABLE);
                        IsSuccess = true;
                    }
                }
            }
            catch (Exception Ex)
            {
                cs_accessories.ShowError(Ex.Message, TABLE + " : DELETE");
            }
            return IsSuccess;
        }
        /// <summary>
        /// Upsert keyed on SCALE_ID. It returns true only when at least one row is written. Errors
        /// are reported through cs_accessories and give false.
        /// </summary>
        public Boolean InsertAndUpdate(String sConstr)
        {
            Boolean IsSuccess = false;
            try
            {
                using (var local = new db_local(sConstr))
                {
                    // Quotes in SCALE_ID are doubled before concatenation, and null is searched as
                    // an empty string.
                    if (local.GetDataTable("SELECT * FROM " + TABLE + " WHERE SCALE_ID = '" + (SCALE_ID ?? "").Replace("'", "''") + "' ").Rows.Count == 0)
                    {

                        int iResult = SaveOrEdit(local, 1);
                        if (iResult > 0)
                        {
                            cs_accessories.ShowSave_OK(TABLE);
                            IsSuccess = true;
                        }
                        else
                        {
                            cs_accessories.ShowSave_Error(TABLE);
                            IsSuccess = false;
                        }
                    }
                    else
                    {

                        int iResult = SaveOrEdit(local, 2);
                        if (iResult > 0)
                        {
                            cs_accessories.ShowUpdate_OK(TABLE);
                            IsSuccess = true;
                        }
                        else
                        {
                            cs_accessories.ShowUpdate_Error(TABLE);
                            IsSuccess = false;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                cs_accessories.ShowError(Ex.Message, TABLE + " : InsertAndUpdate");
            }
            return IsSuccess;
        }

        /// <summary>
        /// All scales ordered by SCALE_ID as text. An empty table is returned on error.
        /// </summary>
        public DataTable LoadDataAll(String sConstr)
        {
            DataTable dt = new DataTable();
            try
            {
                using (var local = new db_local(sConstr))
                {
                    this.dt_load = new DataTable();
                    this.dt_load = local.GetDataTable(@"SELECT * FROM " + TABLE + " ORDER BY SCALE_ID ASC");
                    dt = this.dt_load;
                }
            }
            catch (Exception Ex)
            {
                cs_accessories.ShowError(Ex.Message, TABLE + " : LoadDataAll");
            }
            return dt;
        }

        /// <summary>
        /// Returns the matching rows and, when there is at least one, copies the first into the
        /// properties so OpenPort_weight and ReadWeight can use them. If a conversion fails
        /// part-way, fields already assigned keep their new values, later fields keep their old
        /// ones, and the table is still returned because dt was set before the copy. FDATE is not
        /// read back.
        /// </summary>
        public DataTable LoadDataSelect(String sConstr, String sScaleIDD)
        {
            DataTable dt = new DataTable();
            try
            {
                using (var local = new db_local(sConstr))
                {
                    this.dt_load = new DataTable();
                    this.dt_load = local.GetDataTable(@"SELECT * FROM " + TABLE + @" WHERE SCALE_ID = '" + (sScaleIDD ?? "").Replace("'", "''") + "' ORDER BY SCALE_ID ASC");
                    dt = this.dt_load;
                    if (dt.Rows.Count > 0)
                    {
                        // SCALE_ID comes from the argument, not the row, which is the same value
                        // because the WHERE clause matched it.
                        SCALE_ID = sScaleIDD;
                        S1W_comport = dt.Rows[0]["S1W_comport"].ToString();
                        S1W_buadrate = dt.Rows[0]["S1W_buadrate"].ToString();
                        S1W_databit = dt.Rows[0]["S1W_databit"].ToString();
                        S1W_paritybit = dt.Rows[0]["S1W_paritybit"].ToString();
                        S1W_stopbit = dt.Rows[0]["S1W_stopbit"].ToString();
                        // A NULL column prints as "", and Convert.ToDecimal("") throws, so a row
                        // with any empty numeric setting stops the copy here or at the later
                        // decimal fields.
                        S1W_capacity = Convert.ToDecimal(dt.Rows[0]["S1W_capacity"].ToString());
                        S1W_modeWeight = dt.Rows[0]["S1W_modeWeight"].ToString();
                        S1W_stable = Convert.ToDecimal(dt.Rows[0]["S1W_stable"].ToString());
                        S1W_timeinterval = Convert.ToDecimal(dt.Rows[0]["S1W_timeinterval"].ToString());
                        S1W_code1 = Convert.ToDecimal(dt.Rows[0]["S1W_code1"].ToString());
                        S1W_code2 = Convert.ToDecimal(dt.Rows[0]["S1W_code2"].ToString());
                        S1W_endFormat = dt.Rows[0]["S1W_endFormat"].ToString();
                        S6M_FullModeProgram = dt.Rows[0]["S6M_FullModeProgram"].ToString();
                        S6M_ModeWeight = dt.Rows[0]["S6M_ModeWeight"].ToString();
                        S6M_PrintPreview = dt.Rows[0]["S6M_PrintPreview"].ToString();
                        S6M_PrintSlip = dt.Rows[0]["S6M_PrintSlip"].ToString();
                        S6M_PrintWeightIN = dt.Rows[0]["S6M_PrintWeightIN"].ToString();
                        S6M_PrintWeightOUT = dt.Rows[0]["S6M_PrintWeightOUT"].ToString();
                        S6M_WeightType = dt.Rows[0]["S6M_WeightType"].ToString();
                        S6M_TimeMessPrint = Convert.ToDecimal(dt.Rows[0]["S6M_TimeMessPrint"].ToString());
                        S6M_etc1 = dt.Rows[0]["S6M_etc1"].ToString();
                        S6M_etc2 = dt.Rows[0]["S6M_etc2"].ToString();
                        S6M_Print_other_name = dt.Rows[0]["S6M_Print_other_name"].ToString();
                        S6M_Print_slip_name = dt.Rows[0]["S6M_Print_slip_name"].ToString();
                    }

                }
            }
            catch (Exception Ex)
            {
                cs_accessories.ShowError(Ex.Message, TABLE + " : LoadDataSelect");
            }
            return dt;
        }
        //------------------------ [1] Port weight ------------------------
        public String sWeight_receive1_all = "";
        /// <summary>
        /// Together with sWeight_receive1_all above, this keeps the last raw chunk, the frame
        /// picked from it and the final weight text from ReadWeight. Each is overwritten only when
        /// its stage is reached.
        /// </summary>
        public String sWeight_receive2_sub = "";
        public String sWeight_receive3_OK = "";

        /// <summary>
        /// Stays null until OpenPort_weight runs.
        /// </summary>
        SerialPort sPort_weight;
        /// <summary>
        /// ReadWeight does nothing while this is false, and it is set only after Open succeeds.
        /// </summary>
        public Boolean Connect_Indicator_OK = false; //มีการ connect port แล้วหรือยัง
        public Boolean Connect_RFID_OK = false;
        public Boolean Connect_LAMP_OK = false;

        /// <summary>
        /// Last non-empty chunk, last exception message from ReadWeight or CheckTidLob, and the
        /// piece count from the latest split.
        /// </summary>
        String DataAll = "";
        String DataErr = "";
        String DataArrlen = "";

        /// <summary>
        /// Counts polls without a usable frame: empty reads and reads with no terminator share this
        /// counter. Only a parsed frame resets it.
        /// </summary>
        Int32 iTimeOut = 0;
        /// <summary>
        /// Becomes true once the counter passes 20, and goes false as soon as any text arrives.
        /// </summary>
        public Boolean DataTimeOutSure = false;
        /// <summary>
        /// Expects the S1W_ properties to be loaded first. A non-numeric baud rate or data bits, a
        /// bad port name or a port already in use throws. The catch shows a message box, returns
        /// false and leaves Connect_Indicator_OK unchanged.
        /// </summary>
        public Boolean OpenPort_weight()
        {
            Boolean IsSuccess = false;
            try
            {
                if (sPort_weight != null && sPort_weight.IsOpen) { sPort_weight.Close(); }
                sPort_weight = new SerialPort();
                sPort_weight.PortName = S1W_comport;
                sPort_weight.BaudRate = Convert.ToInt32(S1W_buadrate);
                sPort_weight.DataBits = Convert.ToInt32(S1W_databit);

                //Parity,StopBits
                if (S1W_paritybit == "Even")
                {
                    sPort_weight.Parity = System.IO.Ports.Parity.Even;
                }
                else if (S1W_paritybit == "Mark")
                {
                    sPort_weight.Parity = System.IO.Ports.Parity.Mark;
                }
                else if (S1W_paritybit == "Odd")
                {
                    sPort_weight.Parity = System.IO.Ports.Parity.Odd;
                }
                else if (S1W_paritybit == "Space")
                {
                    sPort_weight.Parity = System.IO.Ports.Parity.Space;
                }
                else
                {
                    sPort_weight.Parity = System.IO.Ports.Parity.None;
                }

                // "1.5" and "2" select the matching stop bits; "1" and any other value select one.
                if (S1W_stopbit == "1")
                {
                    sPort_weight.StopBits = System.IO.Ports.StopBits.One;
                }
                else if (S1W_stopbit == "1.5")
                {
                    sPort_weight.StopBits = System.IO.Ports.StopBits.OnePointFive;
                }
                else if (S1W_stopbit == "2")
                {
                    sPort_weight.StopBits = System.IO.Ports.StopBits.Two;
                }
                else
                {
                    sPort_weight.StopBits = System.IO.Ports.StopBits.One;
                }

                sPort_weight.Handshake = System.IO.Ports.Handshake.None;
                // DiscardNull stays false: Mono's SerialPort throws NotImplementedException when it
                // is set, so null bytes reach the split in ReadWeight.
                sPort_weight.DtrEnable = true; //data terminal พร้อมใช้งาน
                sPort_weight.RtsEnable = true; // พร้อมใช้งาน                                                                                       
                sPort_weight.Open();
                IsSuccess = true;
                // Set only after Open returns, so a failed open never enables reading.
                Connect_Indicator_OK = true;

            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, "OpenPort_weight");
            }
            return IsSuccess;
        }

        /// <summary>
        /// Works on the port created by OpenPort_weight. The flag is cleared only after Close,
        /// which stops ReadWeight from touching the port.
        /// </summary>
        public Boolean ClosePort_weight()
        {
            Boolean IsSuccess = false;
            try
            {
                if (sPort_weight.IsOpen) { sPort_weight.Close(); }
                Connect_Indicator_OK = false;
                IsSuccess = true;
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, "ClosePort_weight");
            }
            return IsSuccess;
        }

        /// <summary>
        /// Polled repeatedly. It returns the weight text when a frame is parsed, "------" once text
        /// without a terminator has kept arriving for more than 20 polls, and "" in every other
        /// case: flag off, no data, too few pieces below the limit, or an exception.
        /// </summary>
        public String ReadWeight()
        {
            String sRet = "";
            try
            {
                if (Connect_Indicator_OK == true)
                {
                    // ReadExisting returns whatever is buffered at this moment without waiting.
                    // That may be part of a frame or several frames.
                    String s = sPort_weight.ReadExisting();
                    // Each call blocks for the configured interval, so with 100 it takes at least
                    // 100 ms, which paces the polling.
                    Thread.Sleep(Convert.ToInt32(S1W_timeinterval));
                    sWeight_receive1_all = s;

                    // Example: the 21st empty poll in a row sets DataTimeOutSure and returns "".
                    // Every following empty poll does the same until text arrives.
                    if (s == "")
                    {
                        iTimeOut++;
                        if (iTimeOut > 20)
                        {
                            DataTimeOutSure = true;
                            return "";
                        }
                    }
                    else
                    {
                        // Any text clears the flag, but the counter keeps its value until a whole
                        // frame is parsed.
                        DataTimeOutSure = false;
                        DataAll = s;

                        String[] sub;
                        if (S1W_endFormat == "LF")
                        {
                            sub = s.Split('\n');
                        }
                        else if (S1W_endFormat == "CR")
                        {
                            sub = s.Split('\r');
                        }
                        else
                        {
                            // Convert.ToChar needs a one-character string. Anything longer throws,
                            // which is caught below and leaves the result "".
                            sub = s.Split(Convert.ToChar(S1W_endFormat));
                        }

                        DataArrlen = sub.Length.ToString();
                        // At least one terminator is required, because sub[1] is the text between
                        // the first and second terminator. With LF,
                        // "ST,+0012.50kg\r\nST,+0012.55kg\r\n" splits into three pieces, and
                        // sub[1] is "ST,+0012.55kg\r".
                        if (sub.Length > 1)
                        {
                            iTimeOut = 0;
                            sWeight_receive2_sub = sub[1];
                            String SWOK = "";


                            if (S1W_modeWeight == "AUTO")
                            {
                                // Takes the first run of digits, with an optional leading minus
                                // and decimal part. From "ST,+0012.55kg\r" that is "0012.55",
                                // because "+" is not part of the pattern. With no digits the match
                                // is "". The match keeps a real minus itself, so its first digit is
                                // never read as a sign code: "ST,+2500kg" gives "2500".
                                String realWeight = Regex.Match(sWeight_receive2_sub, @"-?\d+(?:\.\d+)?").Value;

                                SWOK = realWeight;
                                SWOK = SWOK.Trim();
                            }
                            else
                            {
                                // Fixed slice: start S1W_code1, length S1W_code2. With
                                // "ST,+0012.55kg", start 4 and length 7 give "0012.55". A slice
                                // past the end throws and the poll returns "".
                                SWOK = sub[1].Substring(Convert.ToInt32(S1W_code1), Convert.ToInt32(S1W_code2));
                                SWOK = CheckTidLob(SWOK);
                                SWOK = SWOK.Trim();
                            }

                            sWeight_receive3_OK = SWOK;
                            return SWOK;
                        }
                        else
                        {
                            // Text arrived but held no terminator. It counts toward the same
                            // limit, and past it the method returns "------" instead of "".
                            iTimeOut++;
                            if (iTimeOut > 20)
                            {
                                DataTimeOutSure = true;
                                return "------";
                            }
                        }
                    }

                }
            }
            catch (Exception Ex)
            {
                DataErr = Ex.Message;
            }
            return sRet;
        }
        /// <summary>
        /// Returns "" for empty input. Otherwise, if the first character equals any entry of
        /// ArrData, that character is replaced with "-" and the rest is trimmed. Any other first
        /// character leaves the value unchanged.
        /// </summary>
        private String CheckTidLob(String sValue)
        {
            String sResult = sValue;
            try
            {
                String[] ArrData = new String[] { "-", "2", ":", "6", "-" };

                // Guards Substring(0, 1), which would throw on an empty string.
                if (sValue == "")
                {
                    return "";
                }
                Boolean haveHide = false;
                String check0 = "";
                String checknow = sValue.Substring(0, 1);

                foreach (String val in ArrData)
                {
                    if (checknow == val)
                    {
                        check0 = "-";
                        haveHide = true;
                        break;
                    }
                }

                String troW = "";
                if (haveHide == true)
                {
                    // Example: "- 12.5" starts with "-", the remainder " 12.5" is trimmed, and the
                    // result is "-12.5".
                    troW = check0 + sValue.Substring(1, sValue.Length - 1).Trim();
                }
                else
                {
                    troW = sValue;
                }

                sResult = troW;
            }
            catch (Exception Ex)
            {
                // On an exception the message is kept and the input is returned unchanged, because
                // sResult was set to it first.
                DataErr = Ex.Message;
            }
            return sResult;
        }

        //------------------------ [End 1] Port weight ------------------------


        public void Dispose()
        {
            if (sPort_weight != null && sPort_weight.IsOpen) { sPort_weight.Close(); }
        }
    }
}
