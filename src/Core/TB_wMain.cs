/*
 * Keeps the header rows of buy and sell weighing bills in one SQL Server table, building its DDL
 * and parameter lists from one ordered column string. Callers set the public properties and then
 * call InsertAndUpdate, which picks Insert or Update by whether Bill_No already exists. DELETE
 * only flags a row, and LoadData then skips flagged rows. GetMaxID and GetMaxSeq derive the next
 * bill number and sequence from rows stamped with today's yyyyMMdd in sYear, so new bills must
 * store that same text in sYear for the counters to advance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace PelmeLio.Core {
    /// <summary>
    /// Every public method opens and disposes its own db_local from a connection string, so an
    /// instance holds no connection between calls.
    /// </summary>
    public class TB_wMain : IDisposable {
        /// <summary>
        /// BUY casts to 0 and SALE to 1; the methods below test for 0 and treat any other value as
        /// SALE.
        /// </summary>
        public enum sWeightType { BUY, SALE }
        /// <summary>
        /// Every statement interpolates this name, so changing it retargets all SQL, including the
        /// table create() defines.
        /// </summary>
        public string TABLE { get; set; } = "TB_wMain";

        public string Bill_No { get; set; }
        /// <summary>
        /// Held as text but sent through an Int parameter, so it must hold digits when saved.
        /// </summary>
        public string Seq_No { get; set; }
        public string wType { get; set; }
        public DateTime Date_start { get; set; }
        public string Customer_ID { get; set; }
        public string Customer_Name { get; set; }
        public string Member_Type { get; set; }
        public string main_desc { get; set; }
        /// <summary>
        /// Whole part is the OLE Automation day number; LoadData filters on this column rather than
        /// Date_start.
        /// </summary>
        public double Date_start_OA { get; set; }
        public string time_start { get; set; }
        public string user_save { get; set; }
        public string user_edit { get; set; }
        public DateTime Date_edit { get; set; }
        /// <summary>
        /// GetMaxID and GetMaxSeq match this against today's yyyyMMdd, so it holds a day string
        /// despite its name.
        /// </summary>
        public string sYear { get; set; }
        /// <summary>
        /// 0 for live rows and 1 after DELETE; Insert always writes 0.
        /// </summary>
        public int isDel { get; set; }
        public bool isFinish { get; set; }
        public DateTime FDATE { get; set; }
        /// <summary>
        /// Keeps the last table LoadData read, the same object it returns.
        /// </summary>
        public DataTable dt_load { get; set; }

        /// <summary>
        /// AID is an identity primary key and is left out of getField, so the database assigns it
        /// on insert.
        /// </summary>
        public string create() {
            return "create table " + TABLE + "(" +
                 $"AID decimal(18,0) identity(1,1) not null," +
                 $"Bill_No varchar(50) not null," +
                 $"Seq_No int null," +
                 $"wType varchar(5) null," +
                 $"Date_start datetime null," +
                 $"Customer_ID varchar(50) null," +
                 $"Customer_Name varchar(250) null," +
                 $"Member_Type varchar(250) null," +
                 $"main_desc  varchar(250) null," +
                 $"Date_start_OA float null," +
                 $"time_start varchar(50) null," +
                 $"user_save varchar(250) null," +
                 $"user_edit varchar(250) null," +
                 $"Date_edit datetime not null," +
                 $"sYear varchar(50) not null," +
                 $"isFinish bit null default(0),"+
                 $"isDel int null," +
                 $"FDATE datetime null," +
                 $"primary key(AID))";
        }
        /// <summary>
        /// Insert depends on this order and these names matching its parameter list one for one.
        /// </summary>
        public string getField() {
            return $"Bill_No,Seq_No,wType,Date_start,Customer_ID,Customer_Name,Member_Type,main_desc,Date_start_OA,time_start," +
                    $"user_save,user_edit,Date_edit,sYear,isFinish,isDel,FDATE";
        }
        public string GetFieldsParam() {
            // Prefixes every name with @, turning "Bill_No,Seq_No" into "@Bill_No,@Seq_No" for the
            // VALUES clause.
            return getField().Replace(",", ",@").Insert(0, "@");
        }
        public string GetFieldsParamUpdate() {
            // Builds "Bill_No=@Bill_No,Seq_No=@Seq_No," and so on, then drops the trailing comma.
            string[] x = getField().Split(',');
            string s = string.Empty;
            foreach(string c in x) {
                s +=  $"{c}=@{c},"; 
            }
            return s.Remove(s.Length-1);
        }
        public int Insert(db_local local) {
            // FDATE, isDel and Date_start_OA are overwritten here, so values the caller set are
            // ignored; Date_start_OA comes from the current time, not Date_start.
            FDATE = DateTime.Now;
            isDel = 0;
            Date_start_OA = DateTime.Now.ToOADate();
            string sql = $"INSERT INTO {TABLE}({getField()}) VALUES ({GetFieldsParam()})";
            return local.ExcuteNonQuery(sql, new List<SqlParameter>() {
                   new SqlParameter("@Bill_No",SqlDbType.VarChar){Value = Bill_No}
                  ,new SqlParameter("@Seq_No",SqlDbType.Int){Value = (object)Seq_No ?? DBNull.Value}
                  ,new SqlParameter("@wType",SqlDbType.VarChar){Value = (object)wType ?? DBNull.Value}
                  ,new SqlParameter("@Date_start",SqlDbType.DateTime){Value = Date_start}
                  ,new SqlParameter("@Customer_ID",SqlDbType.VarChar){Value = (object)Customer_ID ?? DBNull.Value}
                  ,new SqlParameter("@Customer_Name",SqlDbType.VarChar){Value = (object)Customer_Name ?? DBNull.Value}
                  ,new SqlParameter("@Member_Type",SqlDbType.VarChar){Value = (object)Member_Type ?? DBNull.Value}
                  ,new SqlParameter("@main_desc",SqlDbType.VarChar){Value = (object)main_desc ?? DBNull.Value}
                  ,new SqlParameter("@Date_start_OA",SqlDbType.Float){Value = Date_start_OA}
                  ,new SqlParameter("@time_start",SqlDbType.VarChar){Value = (object)time_start ?? DBNull.Value}
                  ,new SqlParameter("@user_save",SqlDbType.VarChar){Value = (object)user_save ?? DBNull.Value}
                  ,new SqlParameter("@user_edit",SqlDbType.VarChar){Value = (object)user_edit ?? DBNull.Value}
                  ,new SqlParameter("@Date_edit",SqlDbType.DateTime){Value = Date_edit}
                  ,new SqlParameter("@sYear",SqlDbType.VarChar){Value = sYear}
                  ,new SqlParameter("@isFinish",SqlDbType.Bit){Value = isFinish}
                  ,new SqlParameter("@isDel",SqlDbType.Int){Value = isDel}
                  ,new SqlParameter("@FDATE",SqlDbType.DateTime){Value = FDATE}
            });
        }
        /// <summary>
        /// Only the columns in SET change. Bill_No, Seq_No, Date_start, Date_start_OA, sYear,
        /// user_save and isDel keep their stored values.
        /// </summary>
        public int Update(db_local local) {
            Date_edit = DateTime.Now;
            FDATE = DateTime.Now;
            string sql = $"UPDATE {TABLE} SET wType=@wType,Customer_ID=@Customer_ID,Customer_Name=@Customer_Name,Member_Type=@Member_Type,main_desc=@main_desc,user_edit=@user_edit,Date_edit=@Date_edit,isFinish=@isFinish,FDATE=@FDATE WHERE Bill_No=@Bill_No ";
            return local.ExcuteNonQuery(sql, new List<SqlParameter>() {
                  new SqlParameter("@Bill_No",SqlDbType.VarChar){Value = Bill_No}
                  ,new SqlParameter("@Seq_No",SqlDbType.Int){Value = (object)Seq_No ?? DBNull.Value}
                  ,new SqlParameter("@wType",SqlDbType.VarChar){Value = (object)wType ?? DBNull.Value}
                  ,new SqlParameter("@Customer_ID",SqlDbType.VarChar){Value = (object)Customer_ID ?? DBNull.Value}
                  ,new SqlParameter("@Customer_Name",SqlDbType.VarChar){Value = (object)Customer_Name ?? DBNull.Value}
                  ,new SqlParameter("@Member_Type",SqlDbType.VarChar){Value = (object)Member_Type ?? DBNull.Value}
                  ,new SqlParameter("@main_desc",SqlDbType.VarChar){Value = (object)main_desc ?? DBNull.Value}
                  ,new SqlParameter("@user_edit",SqlDbType.VarChar){Value = (object)user_edit ?? DBNull.Value}
                  ,new SqlParameter("@Date_edit",SqlDbType.DateTime){Value = Date_edit}
                  ,new SqlParameter("@isFinish",SqlDbType.Bit){Value = isFinish}
                  ,new SqlParameter("@FDATE",SqlDbType.DateTime){Value = FDATE}
            });
        }
        public bool InsertAndUpdate(string sConstr) {
            bool isPass = false;
            try {
                using (db_local local = new db_local(sConstr)) {
                    // A null Bill_No is sent as DBNull, which matches no row under =, so it always
                    // goes to Insert.
                    var dt = local.GetDataTable($"SELECT * FROM {TABLE} WHERE Bill_No = @Bill_No  ", new List<SqlParameter>() {
                            new SqlParameter("@Bill_No", SqlDbType.VarChar) { Value = (object)Bill_No ?? DBNull.Value },
                    });
                    // Success means at least one row affected; zero rows shows the save or update
                    // error and returns false.
                    if (dt.Rows.Count == 0) {
                        isPass = Insert(local) > 0;
                        if (!isPass) {
                             cs_accessories.ShowSave_Error(TABLE);
                        }
                    } else {
                        isPass = Update(local) > 0;
                        if (!isPass) {
                             cs_accessories.ShowUpdate_Error(TABLE);
                        }
                    }
                }
            }
            catch (Exception ex) {
                cs_accessories.ShowError(ex.Message, TABLE + " : InsertAndUpdate");
            }
            return isPass;
        }
        public bool DELETE(string sConstr) {
            bool isPass = false;
            try {
                using (db_local local = new db_local(sConstr)) {
                    string sql = $"UPDATE {TABLE} SET isDel = 1  WHERE Bill_No = @Bill_No ";
                    // If no row matches Bill_No, nothing is shown and false is returned; an
                    // already deleted bill is flagged again and still counts as success.
                    if(local.ExcuteNonQuery(sql, new List<SqlParameter>() {
                            new SqlParameter(){ParameterName = "@Bill_No",SqlDbType = SqlDbType.VarChar,Value=Bill_No},
                        }) > 0){
                        cs_accessories.ShowDelete_OK(TABLE);
                        isPass = true;
                    }
                }
            }
            catch (Exception ex) {
                cs_accessories.ShowError(ex.Message, TABLE + " : DELETE");
            }
            return isPass;
        }
        public DataTable LoadData(string sConstr, sWeightType ssWeightT, DateTime startDate, DateTime endDate) {
            DataTable dt = new DataTable();
            try {
                using (db_local local = new db_local(sConstr)) {
                    // sType comes only from the enum, so only BUY or SALE reaches the interpolated
                    // SQL.
                    string sType = ssWeightT == sWeightType.BUY ? "BUY" : "SALE";
                    // The casts drop the time of day. For start 45000.75 and end 45001.3 the range
                    // is 45000 to 45001, and FLOOR turns a row stamped 45001.5 on the end day into
                    // 45001, inside the inclusive BETWEEN.
                    int s_start = (int)startDate.ToOADate();
                    int s_end = (int)endDate.ToOADate();
                    string sql = $@"
                SELECT *  
                FROM {TABLE}  
                WHERE isDel = 0  
                  AND wType = '{sType}'  
                  AND FLOOR(Date_start_OA) BETWEEN {s_start} AND {s_end}
                ORDER BY Date_start_OA, Seq_No";
                    dt_load = local.GetDataTable(sql);
                    dt = dt_load;
                }
            }
            catch (Exception ex) {
                cs_accessories.ShowError(ex.Message, TABLE + " : LoadData");
            }
            // After an exception this is the empty table created at the start.
            return dt;
        }

        /// <summary>
        /// Builds a bill number from a type letter, a dash, an 8-digit day and a 3-digit counter,
        /// such as B- followed by the day and then 008.
        /// </summary>
        public string GetMaxID(string sConstr, sWeightType ssWeightT) {
            string xOut = "";
            try {
                string today = DateTime.Now.ToString("yyyyMMdd");
                string newBillNo = "";
                using (db_local local = new db_local(sConstr)) {
                    var ss = ssWeightT == sWeightType.BUY ? "B" : "S";
                    var sType = ssWeightT == sWeightType.BUY ? "BUY" : "SALE";
                    // SUBSTRING from position 11 with length 3 skips the letter, the dash and the
                    // 8 date digits, reading just the counter; the CAST fails on any Bill_No of
                    // this type and day whose slice is not numeric.
                    string sql = "SELECT MAX(CAST(SUBSTRING(Bill_No, 11, 3) AS INT)) FROM " + TABLE + " WHERE sYear = @YearMonth AND wType = @wType";
                    DataTable dtMax = local.GetDataTable(sql, new List<SqlParameter>() {
                            new SqlParameter(){ ParameterName ="@YearMonth",SqlDbType =SqlDbType.VarChar,Value = today},
                            new SqlParameter(){ ParameterName ="@wType",SqlDbType =SqlDbType.VarChar,Value = sType},
                    });
                    // MAX over no rows returns a single NULL row, which is the usual first-of-day
                    // case.
                    if (dtMax.Rows.Count == 0 || dtMax.Rows[0][0] == DBNull.Value) {
                        newBillNo = "001";
                    } else {
                        // A stored maximum of 7 becomes 8 and is formatted as "008"; after 999 the
                        // format gives "1000", a four-digit tail.
                        int maxLastNum = Convert.ToInt32(dtMax.Rows[0][0].ToString());
                        maxLastNum++;
                        newBillNo = maxLastNum.ToString("000");
                    }
                    xOut = ss + "-" + today + newBillNo;
                }
            } catch (Exception ex) {cs_accessories.ShowError(ex.Message, "TB_Weight_Main : GetMaxID");}
            // Empty when the query fails, so callers get no usable number.
            return xOut;
        }
        /// <summary>
        /// Counts independently of GetMaxID, per type and per sYear day, starting from 1.
        /// </summary>
        public int GetMaxSeq(string sConstr, sWeightType ssWeightT) {
            int seq = 1;
            try {
                string today = DateTime.Now.ToString("yyyyMMdd");
                using (db_local local = new db_local(sConstr)) {
                    var sType = ssWeightT == sWeightType.BUY ? "BUY" : "SALE";
                    string sql = "SELECT MAX(Seq_No) FROM " + TABLE + " WHERE sYear = @today AND wType = @wType";
                    DataTable dt = local.GetDataTable(sql, new List<SqlParameter> {
                        new SqlParameter("@today", SqlDbType.VarChar) { Value = today },
                        new SqlParameter("@wType", SqlDbType.VarChar) { Value = sType }
                        });

                    if (dt.Rows.Count > 0 && dt.Rows[0][0] != DBNull.Value) {
                        // A stored maximum of 12 gives 13; no matching rows give NULL and leave 1.
                        seq = Convert.ToInt32(dt.Rows[0][0]) + 1;
                    } else {
                        seq = 1;
                    }
                }
            }
            catch (Exception ex) {
                cs_accessories.ShowError(ex.Message, TABLE + " : GetMaxSeq");
            }
            // A failed query also yields 1, the same as the first bill of the day.
            return seq;
        }

        /// <summary>
        /// Empty because nothing is held between calls; it only lets callers use the object in a
        /// using block.
        /// </summary>
        public void Dispose() {
            
        }
    }
}
