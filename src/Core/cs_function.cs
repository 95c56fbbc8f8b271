/*
 * Creates, builds and seeds the application's SQL Server database. CreateDatabase makes a new
 * database from master after a Yes/No prompt, then asks the application to exit.
 * EnsureDatabaseInitialized treats the user table as the sign of a ready schema; when that table
 * is absent it runs INIT. INIT creates each missing table from its table class's create() script,
 * inserts default rows only into tables it just created, then builds two views and seeds sample
 * rows. The sample helpers look each row up by key before inserting, so seeding can run again
 * without duplicating rows.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.IO;
using KDLL_Controls;


namespace PelmeLio.Core
{
    public class cs_function
    {
        /// <summary>
        /// Wraps an identifier in square brackets and doubles any closing bracket inside it, so a
        /// name such as a]b becomes [a]]b] and stays one identifier inside the concatenated
        /// statements below.
        /// </summary>
        private static string QuoteName(string sName)
        {
            return "[" + (sName ?? "").Replace("]", "]]") + "]";
        }

		/// <summary>
		/// Connects to master with the given server and credentials. It returns true only when the
		/// user answers Yes and every statement succeeds. A No answer returns false without running
		/// anything. Any exception is shown through ShowError and also yields false.
		/// Application.Exit only asks the message loops to close, so the method still returns true
		/// to its caller after a successful run.
		/// </summary>
		public static bool CreateDatabase(string sServer, string sUser, string sPass, string DataBase)
        {
            bool bVo = false;
            try
            {
                using (db_local localM = new db_local(string.Format("server={0};database=master;user id={1};password={2};", sServer, sUser, sPass)))
                {
                    if (MessageBox.Show("connection data base", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // The database name goes through QuoteName, because CREATE DATABASE cannot
                        // take the name as a parameter.
                        localM.ExcuteNonQuery("create database " + QuoteName(DataBase));

                        // The login has to exist before the sp_changedbowner call below can make
                        // it the database owner.
                        localM.ExcuteNonQuery("create login scales with password =''");

                        // sp_changedbowner acts on the current database, so the USE must run
                        // before it. Without it the owner change would target master.
                        localM.ExcuteNonQuery("use " + QuoteName(DataBase));
                        localM.ExcuteNonQuery("ALTER DATABASE " + QuoteName(DataBase) + " COLLATE Thai_CI_AS");
                        localM.ExcuteNonQuery("exec sp_changedbowner 'scales'");
                        // Set only after every statement above has run; an exception in any of
                        // them jumps to the catch with bVo still false.
                        bVo = true;
                        MessageBox.Show("Restart Application.");
                        Application.Exit();
                    }
                }
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, "CreateDatabase");
            }
            return bVo;
        }

        /// <summary>
        /// Returns true at once when the user table is found. It returns false, without calling
        /// INIT, when opening the connection or probing throws. Otherwise it returns INIT's result.
        /// A null from getTableName is taken to mean that the table does not exist.
        /// </summary>
        public static bool EnsureDatabaseInitialized(string strConnection)
        {
            try
            {
                using (db_transaction local = new db_transaction(strConnection))
                {
                    using (TB_User info = new TB_User())
                    {
                        // Only TB_User is probed here. If it exists, none of the other tables or
                        // views are checked, even if some of them are missing.
                        if (local.getTableName(info.TABLE) != null)
                            return true;
                    }
                }
            }
            catch
            {
                return false;
            }

            return INIT(strConnection);
        }

        /// <summary>
        /// TRAN is used only for the table-existence checks and for Roblack in the catch. All DDL
        /// and inserts run through the separate localM connection. Each block creates its table
        /// only when getTableName returns null, so a rerun leaves existing tables untouched.
        /// Default rows are written only into a table created in the same run. Returns false after
        /// showing the message when any step throws, and true otherwise.
        /// </summary>
        public static bool INIT(string strConnection)
        {
            using (db_transaction TRAN = new db_transaction(strConnection))
            {
                try
                {
                    using (db_local localM = new db_local(strConnection))
                    {
                        using (TB_User user = new TB_User())
                        {
                            if (TRAN.getTableName(user.TABLE) == null)
                            {
                                // create() returns the table's script, which is run as-is. Only
                                // after it succeeds are the two default accounts saved into the
                                // new table.
                                localM.ExcuteNonQuery(user.create());
                                // One TB_User instance is reused for both accounts. Its fields are
                                // overwritten before each save, so every save writes the values
                                // set just before it.
                                user.User_Name = "admin";
                                user.User_Pass = "admin";
                                user.User_Level = "ADMIN";
                                user.is_SaveEdit = true;
                                user.is_Delete = true;
                                user.is_Weight = true;
                                user.User_Desc = "create auto";
                                user.save(localM);

                                System.Threading.Thread.Sleep(100);

                                user.User_Name = "user";
                                user.User_Pass = "user";
                                user.User_Level = "USER";
                                user.is_SaveEdit = true;
                                user.is_Delete = false;
                                user.is_Weight = true;
                                user.User_Desc = "create auto";
                                user.save(localM);

                            }
                        }
                        // The single company row is inserted only on the run that creates the
                        // table, never into an existing one.
                        using (TB_Company info = new TB_Company())
                        {
                            if (TRAN.getTableName(info.TABLE) == null)
                            {
                                localM.ExcuteNonQuery(info.create());
                                info.Company_ID = "1";
                                info.Company_Name = "บ.ทดสอบระบบ จำกัด";
                                info.Company_Add = "จ.สมุทรปราการ ";
                                info.Company_Tel = "02-1234567";
                                info.Company_Fax = "02-8901234";
                                info.Company_Desc = "";
                                info.save(localM);
                            }
                        }
                        // Customer, category, product, member, member-type, wMain, wDetail and
                        // setting tables are created empty here. Their sample rows come later from
                        // INIT_SampleData, which runs whether or not the tables were just created.
                        using (TB_Customer info = new TB_Customer())
                        {
                            if (TRAN.getTableName(info.TABLE) == null)
                            {
                                localM.ExcuteNonQuery(info.create());
                            }
                        }

                        using (TB_Categories info = new TB_Categories())
                        {
                            if (TRAN.getTableName(info.TABLE) == null)
                            {
                                localM.ExcuteNonQuery(info.create());
                            }
                        }
                        using (TB_Unit info = new TB_Unit())
                        {
                            if (TRAN.getTableName(info.TABLE) == null)
                            {
                                localM.ExcuteNonQuery(info.create());

                                // The two units are saved in list order through one reused
                                // TB_Unit. Mode 1 is the same SaveOrEdit mode that every seeding
                                // helper below passes.
                                List<(string id, string name, string remark)> unitsToAdd = new List<(string, string, string)>()
                                {
                                    ("1", "กก.", "create auto"),
                                    ("2", "ตัน", "create auto"),
                                };

                                foreach (var unit in unitsToAdd)
                                {
                                    info.Unit_ID = unit.id;
                                    info.Unit_Name = unit.name;
                                    info.Unit_Desc = unit.remark;
                                    info.SaveOrEdit(localM, 1);
                                }
                            }
                        }
                        using (TB_Product info = new TB_Product())
                        {
                            if (TRAN.getTableName(info.TABLE) == null)
                            {
                                localM.ExcuteNonQuery(info.create());
                            }
                        }
                        using (TB_Member info = new TB_Member())
                        {
                            if (TRAN.getTableName(info.TABLE) == null)
                            {
                                localM.ExcuteNonQuery(info.create());
                            }
                        }

                        using (TB_Member_Type info = new TB_Member_Type())
                        {
                            if (TRAN.getTableName(info.TABLE) == null)
                            {
                                localM.ExcuteNonQuery(info.create());
                            }
                        }
                        using (TB_wMain info = new TB_wMain())
                        {
                            if (TRAN.getTableName(info.TABLE) == null)
                            {
                                localM.ExcuteNonQuery(info.create());
                            }
                        }
                        using (TB_wDetail info = new TB_wDetail())
                        {
                            if (TRAN.getTableName(info.TABLE) == null)
                            {
                                localM.ExcuteNonQuery(info.create());
                            }
                        }
                        using (TB_Setting info = new TB_Setting())
                        {
                            if (TRAN.getTableName(info.TABLE) == null)
                            {
                                localM.ExcuteNonQuery(info.create());
                            }
                        }
                        // The views run after every table they read (TB_Member, TB_Customer,
                        // TB_Product, TB_wMain, TB_wDetail) has been created above. They connect
                        // through Program.connectionstring rather than the strConnection argument,
                        // and their bool results are not checked here.
                        CreateView_MemberDetail();
                        CreateView_ProcessDetail();
                        // Sample seeding runs on every INIT call. INIT_SampleData catches its own
                        // exceptions, so a seeding failure is shown but does not make INIT return
                        // false.
                        INIT_SampleData(localM);


                    }
                }
                catch (Exception ex)
                {
                    // Roblack is called on TRAN, the connection used for the existence checks; the
                    // error text is then shown and INIT reports failure.
                    TRAN.Roblack();
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// Copies the files in the Report folder under the application's startup path into
        /// cs_accessories.PathFolder_Report, replacing files of the same name. Any exception ends
        /// the loop and shows one error, and files copied before it stay in place.
        /// </summary>
        public static void CopyReport()
        {
            try
            {
                string stUrl = Application.StartupPath + @"\Report";
                string stPath = cs_accessories.PathFolder_Report;
                if (!File.Exists(stUrl))
                {
                    Directory.CreateDirectory(stUrl);
                }
                if (!File.Exists(stPath))
                {
                    Directory.CreateDirectory(stPath);
                }


                // GetFiles lists only files directly in the folder, so subfolders and their
                // contents are not copied.
                DirectoryInfo d = new DirectoryInfo(stUrl);
                foreach (FileInfo file in d.GetFiles())
                {

                    string fileName = file.Name;
                    string stSourcePath = file.FullName;
                    string destPath = stPath + "\\" + fileName;

                    if (!Directory.Exists(stPath))
                    {
                        Directory.CreateDirectory(stPath);
                    }
                    // The overwrite flag is true, so a file already in the destination is replaced
                    // instead of throwing.
                    File.Copy(stSourcePath, destPath, true);

                }


            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, "CopyReport");
            }
        }
        /// <summary>
        /// Builds an unparameterised SELECT of one column from one table and returns true when
        /// GetDataTable hands back a table. It returns false when the result is null or when
        /// anything throws, since the empty catch swallows the exception. The names are
        /// concatenated without quoting.
        /// </summary>
        private static bool CheckField_Null(string strConnection, string sFieldName, string sTableName)
        {
            bool bVo = false;
            try
            {
                using (db_local localM = new db_local(strConnection))
                {
                    string sqlFile = "SELECT " + sFieldName + " FROM " + sTableName;

                    if (localM.GetDataTable(sqlFile) == null)
                    {
                        bVo = false;
                    }
                    else
                    {
                        bVo = true;
                    }


                }
            }
            catch (Exception)
            {

            }
            return bVo;
        }
        /// <summary>
        /// Returns true when the view already exists or when viewSql runs without error. A failure
        /// of viewSql is reported through ShowSave_Error, and a failure of the existence check
        /// through ShowError; both give false. The check matches TABLE_NAME only, so a view of that
        /// name in any schema counts as existing.
        /// </summary>
        public static bool CreateViewAuto(string sConstr, string viewName, string viewSql)
        {
            bool bVo = false;
            try
            {
                using (db_local localM = new db_local(sConstr))
                {
                    string sqlCheckView = "SELECT COUNT(*) FROM INFORMATION_SCHEMA.VIEWS WHERE TABLE_NAME = @ViewName";
                    DataTable dtViewCheck = localM.GetDataTable(sqlCheckView, new List<SqlParameter>() { new SqlParameter("@ViewName", SqlDbType.VarChar) { Value = viewName } });

                    // COUNT(*) always returns exactly one row, so Rows[0][0] is present whenever
                    // the query itself succeeds.
                    if (Convert.ToInt32(dtViewCheck.Rows[0][0]) == 0)
                    {
                        try
                        {
                            // The view text has no placeholders, so an empty parameter list is
                            // passed.
                            localM.ExcuteNonQuery(viewSql, new List<SqlParameter>());
                            bVo = true;
                        }
                        catch (Exception ex)
                        {
                            cs_accessories.ShowSave_Error("Create View " + viewName + " : " + ex.Message);
                        }
                    }
                    else
                    {
                        bVo = true;
                    }
                }
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, "CreateViewAuto : " + viewName);
            }
            return bVo;
        }

        /// <summary>
        /// Left joins keep every TB_Member row. A member whose Customer_ID or Pro_ID has no match
        /// still appears, with null customer or product columns.
        /// </summary>
        public static bool CreateView_MemberDetail()
        {
            bool bVo = false;
            try
            {
                string sqlCreateView = @"
CREATE VIEW View_MemberDetail AS
SELECT 
    M.Customer_ID,
    C.Customer_Name,
    C.Customer_Tel,
    M.Pro_ID,
    P.Pro_Name,
    P.Unit_Name,
    M.Price_Buy,
    M.Price_Sale,
    M.Member_Type,     
    M.Member_Desc,
    M.FDATE
FROM TB_Member M
LEFT JOIN TB_Customer C ON M.Customer_ID = C.Customer_ID
LEFT JOIN TB_Product P ON M.Pro_ID = P.Pro_ID";
                bVo = cs_function.CreateViewAuto(Program.connectionstring, "View_MemberDetail", sqlCreateView);
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, "CreateView_MemberDetail ");
            }
            return bVo;
        }

        /// <summary>
        /// Produces one row per detail line, with the main-bill columns repeated on each line. A
        /// bill with no detail rows still appears once, with null detail columns. isDel and FDATE
        /// exist in both tables, so they are aliased with Main_ and Detail_ prefixes to keep the
        /// view's column names unique.
        /// </summary>
        public static bool CreateView_ProcessDetail()
        {
            bool bVo = false;
            try
            {
                string sqlCreateView = @"CREATE VIEW View_ProcessDetail AS
                SELECT
                    M.AID,
                    M.Bill_No,
                    M.Seq_No,
                    M.WType,
                    M.Date_start,
                    M.Customer_ID,
                    M.Customer_Name,
                    M.Member_Type,
                    M.main_desc,
                    M.Date_start_OA,
                    M.time_start,
                    M.user_save,
                    M.user_edit,
                    M.Date_edit,
                    M.sYear,
                    M.isFinish,
                    M.isDel AS Main_isDel,
                    M.FDATE AS Main_FDATE,

                    D.Seq_ID,
                    D.Pro_ID,
                    D.Pro_Name,
                    D.Qty,
                    D.Weight_gross,
                    D.Weight_tare,
                    D.Weight_Net,
                    D.Unit_Name,
                    D.Price,
                    D.Amount,
                    D.Price_table,
                    D.desc_1,
                    D.desc_2,
                    D.desc_3,
                    D.FDATE AS Detail_FDATE,
                    D.isDel AS Detail_isDel
                    FROM TB_wMain M
                    LEFT JOIN TB_wDetail D ON M.Bill_No = D.Bill_No";

                bVo = CreateViewAuto(Program.connectionstring, "View_ProcessDetail", sqlCreateView);
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, "CreateView_ProcessDetail ");
            }
            return bVo;
        }
        /// <summary>
        /// Runs in a fixed order. Categories come first because the seeded products carry category
        /// IDs 001 to 009, and customers and products come before members because member rows carry
        /// their IDs. An exception in any step skips every later step and is shown once.
        /// </summary>
        public static void INIT_SampleData(db_local local)
        {
            try
            {
                SeedSample_Categories(local);
                SeedSample_Customers(local);
                SeedSample_MemberTypes(local);
                SeedSample_Products(local);
                SeedSample_Members(local);
                SeedSample_Settings(local);
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, "INIT_SampleData");
            }
        }

        /// <summary>
        /// A null result counts as no match, so the caller goes on to insert.
        /// </summary>
        private static bool SampleRecordExists(db_local local, string sql, List<SqlParameter> parameters)
        {
            DataTable dt = local.GetDataTable(sql, parameters);
            return dt != null && dt.Rows.Count > 0;
        }

        /// <summary>
        /// Skips the insert when Category_ID already exists. For example, a second run that finds
        /// 001 leaves the existing row and its name unchanged rather than editing it.
        /// </summary>
        private static void InsertCategoryIfNew(db_local local, string id, string name, string desc)
        {
            if (SampleRecordExists(local, "SELECT 1 FROM TB_Categories WHERE Category_ID=@Category_ID",
                new List<SqlParameter>() { new SqlParameter("@Category_ID", SqlDbType.VarChar) { Value = id } }))
                return;

            using (TB_Categories info = new TB_Categories())
            {
                info.Category_ID = id;
                info.Category_Name = name;
                info.Category_Desc = desc;
                info.SaveOrEdit(local, 1);
            }
        }

        /// <summary>
        /// Keyed on Customer_ID alone; an existing customer with the same ID keeps its current
        /// name, address and phone.
        /// </summary>
        private static void InsertCustomerIfNew(db_local local, string id, string name, string add, string tel, string desc)
        {
            if (SampleRecordExists(local, "SELECT 1 FROM TB_Customer WHERE Customer_ID=@Customer_ID",
                new List<SqlParameter>() { new SqlParameter("@Customer_ID", SqlDbType.VarChar) { Value = id } }))
                return;

            using (TB_Customer info = new TB_Customer())
            {
                info.Customer_ID = id;
                info.Customer_Name = name;
                info.Customer_Add = add;
                info.Customer_Tel = tel;
                info.Customer_Desc = desc;
                info.SaveOrEdit(local, 1);
            }
        }

        /// <summary>
        /// Keyed on Type_ID. The type names seeded here are the same strings that
        /// SeedSample_Members stores in Member_Type.
        /// </summary>
        private static void InsertMemberTypeIfNew(db_local local, string id, string name, string desc)
        {
            if (SampleRecordExists(local, "SELECT 1 FROM TB_Member_Type WHERE Type_ID=@Type_ID",
                new List<SqlParameter>() { new SqlParameter("@Type_ID", SqlDbType.VarChar) { Value = id } }))
                return;

            using (TB_Member_Type info = new TB_Member_Type())
            {
                info.Type_ID = id;
                info.Type_Name = name;
                info.Type_Desc = desc;
                info.SaveOrEdit(local, 1);
            }
        }

        /// <summary>
        /// Copies src onto a fresh TB_Product and saves that copy, so the record built by
        /// NewProduct is never saved or disposed here. The lookup key is src.Pro_ID.
        /// </summary>
        private static void InsertProductIfNew(db_local local, TB_Product src)
        {
            if (SampleRecordExists(local, "SELECT 1 FROM TB_Product WHERE Pro_ID=@Pro_ID",
                new List<SqlParameter>() { new SqlParameter("@Pro_ID", SqlDbType.VarChar) { Value = src.Pro_ID } }))
                return;

            using (TB_Product info = new TB_Product())
            {
                info.Pro_ID = src.Pro_ID;
                info.Pro_Name = src.Pro_Name;
                info.Unit_Name = src.Unit_Name;
                info.Category_ID = src.Category_ID;
                info.Category_Name = src.Category_Name;
                info.Pro_Category_ID = src.Pro_Category_ID;
                info.Price_Buy_std = src.Price_Buy_std;
                info.Price_Buy_1 = src.Price_Buy_1;
                info.Price_Buy_2 = src.Price_Buy_2;
                info.Price_Buy_3 = src.Price_Buy_3;
                info.Price_Sale_std = src.Price_Sale_std;
                info.Price_Sale_1 = src.Price_Sale_1;
                info.Price_Sale_2 = src.Price_Sale_2;
                info.Price_Sale_3 = src.Price_Sale_3;
                info.Pro_Desc = src.Pro_Desc;
                info.SaveOrEdit(local, 1);
            }
        }

        /// <summary>
        /// The key is the Customer_ID and Pro_ID pair. Customer 002 is seeded twice, with products
        /// 2 and 3, and both rows go in because the pairs differ. A repeated pair is skipped.
        /// </summary>
        private static void InsertMemberIfNew(db_local local, string customerId, string proId, decimal priceBuy, decimal priceSale, string memberType, string memberDesc)
        {
            if (SampleRecordExists(local, "SELECT 1 FROM TB_Member WHERE Customer_ID=@Customer_ID AND Pro_ID=@Pro_ID",
                new List<SqlParameter>()
                {
                    new SqlParameter("@Customer_ID", SqlDbType.VarChar) { Value = customerId },
                    new SqlParameter("@Pro_ID", SqlDbType.VarChar) { Value = proId }
                }))
                return;

            using (TB_Member info = new TB_Member())
            {
                info.Customer_ID = customerId;
                info.Pro_ID = proId;
                info.Price_Buy = priceBuy;
                info.Price_Sale = priceSale;
                info.Member_Type = memberType;
                info.Member_Desc = memberDesc;
                info.SaveOrEdit(local, 1);
            }
        }

        /// <summary>
        /// Keyed on SCALE_ID, so an existing setting row for that scale keeps its current port and
        /// print options.
        /// </summary>
        private static void InsertSettingIfNew(db_local local, TB_Setting src)
        {
            if (SampleRecordExists(local, "SELECT 1 FROM TB_Setting WHERE SCALE_ID=@SCALE_ID",
                new List<SqlParameter>() { new SqlParameter("@SCALE_ID", SqlDbType.VarChar) { Value = src.SCALE_ID } }))
                return;

            using (TB_Setting info = new TB_Setting())
            {
                info.SCALE_ID = src.SCALE_ID;
                info.S1W_comport = src.S1W_comport;
                info.S1W_buadrate = src.S1W_buadrate;
                info.S1W_databit = src.S1W_databit;
                info.S1W_paritybit = src.S1W_paritybit;
                info.S1W_stopbit = src.S1W_stopbit;
                info.S1W_capacity = src.S1W_capacity;
                info.S1W_modeWeight = src.S1W_modeWeight;
                info.S1W_stable = src.S1W_stable;
                info.S1W_timeinterval = src.S1W_timeinterval;
                info.S1W_code1 = src.S1W_code1;
                info.S1W_code2 = src.S1W_code2;
                info.S1W_endFormat = src.S1W_endFormat;
                info.S6M_FullModeProgram = src.S6M_FullModeProgram;
                info.S6M_ModeWeight = src.S6M_ModeWeight;
                info.S6M_WeightType = src.S6M_WeightType;
                info.S6M_PrintWeightIN = src.S6M_PrintWeightIN;
                info.S6M_PrintWeightOUT = src.S6M_PrintWeightOUT;
                info.S6M_PrintPreview = src.S6M_PrintPreview;
                info.S6M_PrintSlip = src.S6M_PrintSlip;
                info.S6M_TimeMessPrint = src.S6M_TimeMessPrint;
                info.S6M_etc1 = src.S6M_etc1;
                info.S6M_etc2 = src.S6M_etc2;
                info.S6M_Print_other_name = src.S6M_Print_other_name;
                info.S6M_Print_slip_name = src.S6M_Print_slip_name;
                info.SaveOrEdit(local, 1);
            }
        }

        /// <summary>
        /// Builds an unsaved product record from positional arguments: a standard buy price with
        /// three alternative buy prices, then a standard sale price with three alternative sale
        /// prices.
        /// </summary>
        private static TB_Product NewProduct(string proId, string proName, string unit, string catId, string catName, string proCatId, decimal buyStd, decimal buy1, decimal buy2, decimal buy3, decimal saleStd, decimal sale1, decimal sale2, decimal sale3, string desc)
        {
            return new TB_Product()
            {
                Pro_ID = proId,
                Pro_Name = proName,
                Unit_Name = unit,
                Category_ID = catId,
                Category_Name = catName,
                Pro_Category_ID = proCatId,
                Price_Buy_std = buyStd,
                Price_Buy_1 = buy1,
                Price_Buy_2 = buy2,
                Price_Buy_3 = buy3,
                Price_Sale_std = saleStd,
                Price_Sale_1 = sale1,
                Price_Sale_2 = sale2,
                Price_Sale_3 = sale3,
                Pro_Desc = desc
            };
        }

        /// <summary>
        /// Seeds nine categories with IDs 001 to 009. Product Category_ID values refer to these
        /// IDs.
        /// </summary>
        private static void SeedSample_Categories(db_local local)
        {
            InsertCategoryIfNew(local, "001", "ทองแดง", "create auto");
            InsertCategoryIfNew(local, "002", "อลูมิเนียม", "create auto");
            InsertCategoryIfNew(local, "003", "สแตนเลส", "create auto");
            InsertCategoryIfNew(local, "004", "แบตเตอรี่", "create auto");
            InsertCategoryIfNew(local, "005", "พลาสติก", "");
            InsertCategoryIfNew(local, "006", "ทั่วไป", "");
            InsertCategoryIfNew(local, "007", "ขวดแก้ว", "");
            InsertCategoryIfNew(local, "008", "เครื่องใช้ไฟฟ้า", "");
            InsertCategoryIfNew(local, "009", "ยานพาหนะและอะไหล่", "");
        }

        /// <summary>
        /// Seeds three customers, 001 to 003. SeedSample_Members refers to 001 and 002.
        /// </summary>
        private static void SeedSample_Customers(db_local local)
        {
            InsertCustomerIfNew(local, "001", "นาย ลูกค้า ทดสอบระบบ", "กทม. ประเทศไทย", "02-1234567", "Add Auto");
            InsertCustomerIfNew(local, "002", "ร้านส้มตำ", "", "081-5550123", "");
            InsertCustomerIfNew(local, "003", "ร้าน CJ", "", "", "");
        }

        /// <summary>
        /// Seeds five member types, 1 to 5. Members store the type name text, not the Type_ID, as
        /// the calls in SeedSample_Members show.
        /// </summary>
        private static void SeedSample_MemberTypes(db_local local)
        {
            InsertMemberTypeIfNew(local, "1", "ลูกค้าทั่วไป", "create auto");
            InsertMemberTypeIfNew(local, "2", "ลูกค้าประจำ", "create auto");
            InsertMemberTypeIfNew(local, "3", "ลูกค้า VIP", "create auto");
            InsertMemberTypeIfNew(local, "4", "ร้านค้า-บริษัทคู่ค้า", "create auto");
            InsertMemberTypeIfNew(local, "5", "ลูกค้าเงินสด", "ขาประจำ");
        }

        /// <summary>
        /// Builds 28 products with IDs 1 to 28. Pro_Category_ID joins the category ID, a dash and
        /// the product ID; for example, category 001 and product 1 give 001-1, and category 002 and
        /// product 19 give 002-19.
        /// </summary>
        private static void SeedSample_Products(db_local local)
        {
            TB_Product[] products = new TB_Product[]
            {
                NewProduct("1", "ทองแดงเปลือย", "กก.", "001", "ทองแดง", "001-1", 350.00m, 345.05m, 340.65m, 355.50m, 300.00m, 295.50m, 292.17m, 310.50m, "create auto"),
                NewProduct("2", "ทองแดงใหญ่", "กก.", "001", "ทองแดง", "001-2", 320.10m, 314.76m, 300.20m, 325.00m, 250.00m, 235.50m, 230.55m, 275.10m, "create auto"),
                NewProduct("3", "อลูมิเนียมเปลือย", "กก.", "002", "อลูมิเนียม", "002-3", 50.00m, 45.85m, 42.50m, 55.30m, 50.50m, 45.50m, 42.29m, 53.77m, "create auto"),
                NewProduct("4", "ลังเบียร์", "กก.", "006", "ทั่วไป", "006-4", 4.00m, 4.50m, 4.28m, 0.00m, 5.00m, 5.87m, 5.43m, 0.00m, ""),
                NewProduct("5", "เศษแก้วสีขาว", "กก.", "007", "ขวดแก้ว", "007-5", 1.60m, 1.61m, 1.62m, 1.65m, 1.75m, 1.76m, 1.77m, 1.80m, ""),

                NewProduct("6", "ขวดเบียร์ช้าง (เขียว) / กล่อง / สะอาด", "กก.", "007", "ขวดแก้ว", "007-6", 12.50m, 12.60m, 12.70m, 12.95m, 15.00m, 14.50m, 15.50m, 16.01m, ""),
                NewProduct("7", "ขวดไฮเนเก้น(24)/กล่อง/สะอาด", "กก.", "007", "ขวดแก้ว", "007-7", 5.00m, 4.90m, 5.25m, 5.50m, 6.00m, 5.50m, 5.85m, 6.25m, ""),
                NewProduct("8", "เศษแก้วเบียร์ (สะอาด,ไม่มีสิ่งเจือปน)", "กก.", "007", "ขวดแก้ว", "007-8", 0.80m, 0.50m, 0.75m, 1.00m, 1.50m, 1.00m, 1.25m, 1.85m, ""),
                NewProduct("9", "เศษแก้วสีชมพู", "กก.", "007", "ขวดแก้ว", "007-9", 0.70m, 0.65m, 0.71m, 1.00m, 0.95m, 0.80m, 1.00m, 1.25m, ""),
                NewProduct("10", "พลาสติกจุกน้ำปลา", "กก.", "005", "พลาสติก", "005-10", 1.00m, 0.85m, 1.20m, 1.50m, 1.50m, 1.02m, 1.55m, 1.75m, ""),

                NewProduct("11", "ขวดเบียร์ลีโอ / กล่อง / สะอาด", "กก.", "007", "ขวดแก้ว", "007-11", 7.70m, 7.25m, 7.50m, 7.90m, 8.20m, 8.00m, 8.25m, 8.55m, ""),
                NewProduct("12", "เศษแก้วสีเขียว", "กก.", "007", "ขวดแก้ว", "007-12", 1.60m, 1.50m, 1.75m, 1.88m, 2.05m, 2.00m, 2.15m, 2.50m, ""),
                NewProduct("13", "เศษแก้วรวมสี", "กก.", "007", "ขวดแก้ว", "007-13", 0.70m, 0.71m, 0.75m, 0.80m, 0.90m, 0.91m, 0.95m, 1.00m, ""),
                NewProduct("14", "ทองแดงปลอกสวย (ปอกมือ)", "กก.", "001", "ทองแดง", "001-14", 280.00m, 275.00m, 285.00m, 290.00m, 285.00m, 280.00m, 290.00m, 300.00m, ""),
                NewProduct("15", "ทองเหลืองหนา", "กก.", "001", "ทองแดง", "001-15", 160.00m, 150.00m, 165.00m, 170.00m, 170.00m, 160.00m, 175.00m, 190.00m, ""),

                NewProduct("16", "ทองแดงเส้นใหญ่ (เกรด A)", "กก.", "001", "ทองแดง", "001-16", 285.00m, 280.00m, 290.00m, 300.00m, 300.00m, 290.00m, 305.00m, 310.00m, ""),
                NewProduct("17", "สายไฟปลอก (รวม)", "กก.", "001", "ทองแดง", "001-17", 85.00m, 80.00m, 87.00m, 90.00m, 90.00m, 88.00m, 92.50m, 95.00m, ""),
                NewProduct("18", "ทองเหลืองบาง/หม้อน้ำ", "กก.", "001", "ทองแดง", "001-18", 140.00m, 137.50m, 143.25m, 150.00m, 150.00m, 145.80m, 152.00m, 155.00m, ""),
                NewProduct("19", "อลูมิเนียมหนา (เครื่อง)", "กก.", "002", "อลูมิเนียม", "002-19", 45.00m, 47.00m, 48.00m, 50.00m, 50.00m, 48.80m, 53.25m, 60.00m, ""),
                NewProduct("20", "อลูมิเนียมกระป๋อง (UBC)", "กก.", "002", "อลูมิเนียม", "002-20", 38.00m, 37.00m, 39.00m, 40.00m, 42.00m, 41.00m, 44.00m, 45.50m, ""),

                NewProduct("21", "อลูมิเนียมไฟ (ขอบหน้าต่าง)", "กก.", "002", "อลูมิเนียม", "002-21", 52.00m, 55.00m, 56.00m, 59.00m, 55.00m, 53.25m, 60.00m, 65.00m, ""),
                NewProduct("22", "แบตเตอรี่รถยนต์ (แห้ง/น้ำ)", "กก.", "004", "แบตเตอรี่", "004-22", 18.00m, 19.00m, 20.00m, 22.00m, 20.00m, 18.00m, 22.00m, 25.00m, ""),
                NewProduct("23", "แบตเตอรี่มอเตอร์ไซค์", "กก.", "004", "แบตเตอรี่", "004-23", 15.00m, 17.00m, 19.00m, 22.00m, 17.00m, 15.00m, 20.00m, 25.00m, ""),
                NewProduct("24", "แบตเตอรี่ UPS / สำรองไฟ", "กก.", "004", "แบตเตอรี่", "004-24", 14.00m, 15.00m, 16.00m, 17.00m, 20.00m, 21.00m, 21.50m, 25.00m, ""),
                NewProduct("25", "ตู้เย็นเก่า (คละขนาด)", "กก.", "008", "เครื่องใช้ไฟฟ้า", "008-25", 250.00m, 240.00m, 260.00m, 280.00m, 300.00m, 275.00m, 320.00m, 350.00m, ""),

                NewProduct("26", "เครื่องซักผ้า (ถังเดี่ยว/คู่)", "กก.", "008", "เครื่องใช้ไฟฟ้า", "008-26", 150.00m, 145.00m, 160.00m, 180.00m, 180.00m, 150.00m, 190.00m, 200.00m, ""),
                NewProduct("27", "พัดลมเก่า (คละขนาด)", "กก.", "008", "เครื่องใช้ไฟฟ้า", "008-27", 20.00m, 17.00m, 22.00m, 25.78m, 25.00m, 19.85m, 27.00m, 32.00m, ""),
                NewProduct("28", "ล้อแม็กรรถยนต์ (อลูมิเนียม)", "กก.", "009", "ยานพาหนะและอะไหล่", "009-28", 55.00m, 54.00m, 56.00m, 58.00m, 60.00m, 55.00m, 65.00m, 70.00m, "")
            };

            // Each product is checked and inserted on its own, so on a rerun only Pro_IDs missing
            // from the table are added.
            foreach (TB_Product product in products)
            {
                InsertProductIfNew(local, product);
            }
        }

        /// <summary>
        /// Uses customer IDs 001 and 002 with product IDs 2 and 3, all seeded earlier in
        /// INIT_SampleData, and type names matching seeded member types 1 and 4.
        /// </summary>
        private static void SeedSample_Members(db_local local)
        {
            InsertMemberIfNew(local, "001", "2", 314.85m, 298.01m, "ลูกค้าทั่วไป", "");
            InsertMemberIfNew(local, "002", "2", 320.12m, 250.10m, "ร้านค้า-บริษัทคู่ค้า", "");
            InsertMemberIfNew(local, "002", "3", 256.00m, 289.65m, "ร้านค้า-บริษัทคู่ค้า", "");
        }

        /// <summary>
        /// Builds one setting row for SCALE_ID 1, holding its serial-port parameters and print
        /// options, then passes it to InsertSettingIfNew.
        /// </summary>
        private static void SeedSample_Settings(db_local local)
        {
            TB_Setting info = new TB_Setting()
            {
                SCALE_ID = "1",
                S1W_comport = "COM7",
                S1W_buadrate = "9600",
                S1W_databit = "8",
                S1W_paritybit = "None",
                S1W_stopbit = "1",
                S1W_capacity = 8001m,
                S1W_modeWeight = "AUTO",
                S1W_stable = 3m,
                S1W_timeinterval = 500m,
                S1W_code1 = 1m,
                S1W_code2 = 7m,
                S1W_endFormat = "CR",
                S6M_FullModeProgram = "YES",
                S6M_ModeWeight = "AUTO",
                S6M_WeightType = "ชั่งซื้อ",
                S6M_PrintWeightIN = "YES",
                S6M_PrintWeightOUT = "YES",
                S6M_PrintPreview = "YES",
                S6M_PrintSlip = "YES",
                S6M_TimeMessPrint = 0m,
                S6M_etc1 = "",
                S6M_etc2 = "",
                S6M_Print_other_name = "",
                S6M_Print_slip_name = ""
            };

            // Inserted only if no row with SCALE_ID 1 exists, so settings edited after the first
            // run are not reset.
            InsertSettingIfNew(local, info);
        }
    }
}
