/*
 * Maps one product of TB_Product, with a standard price and three numbered tiers for buying and
 * selling, to a SQL Server table through db_local. getField is the single column list:
 * GetFieldsParam and GetFieldsParamUpdate build the INSERT values list and the UPDATE SET list
 * from it, and SaveOrEdit binds one parameter for each entry. InsertAndUpdate looks up Pro_ID and
 * then calls SaveOrEdit in insert or update mode. The load methods keep their last result in
 * dt_load. Every public database method opens its own db_local, catches any exception, reports it
 * through cs_accessories and returns a neutral value instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace PelmeLio.Core
{
    public class TB_Product : IDisposable
    {
        /// <summary>
        /// Every statement and message is built from TABLE, so changing it points all of them at
        /// another table.
        /// </summary>
        public String TABLE { get; set; } = "TB_Product";
        public String Pro_ID { get; set; }
        public String Pro_Name { get; set; }
        public String Unit_Name { get; set; }
        public String Category_ID { get; set; }
        public String Category_Name { get; set; }
        public String Pro_Category_ID { get; set; }
        public Decimal Price_Buy_std { get; set; }
        public Decimal Price_Buy_1 { get; set; }
        public Decimal Price_Buy_2 { get; set; }
        public Decimal Price_Buy_3 { get; set; }
        public Decimal Price_Sale_std { get; set; }
        public Decimal Price_Sale_1 { get; set; }
        public Decimal Price_Sale_2 { get; set; }
        public Decimal Price_Sale_3 { get; set; }
        public String Pro_Desc { get; set; }

        public DateTime FDATE { get; set; }
        /// <summary>
        /// Holds the table from the latest LoadData or LoadDataByID call. Each call replaces it and
        /// never merges into it.
        /// </summary>
        public DataTable dt_load { get; set; }
        /// <summary>
        /// AID is the identity primary key. Pro_ID is a plain nullable varchar with no unique
        /// constraint, so keeping one row per product depends on the lookup in InsertAndUpdate.
        /// Prices are decimal(18,2) and are stored with two decimal places.
        /// </summary>
        public string create()
        {
            return
                "create table " + TABLE + "(AID decimal(18,0) identity(1,1) not null," +
                "Pro_ID varchar(250) null,Pro_Name varchar(250) null,Unit_Name varchar(250) null," +
                "Category_ID varchar(250) null,Category_Name varchar(250) null,Pro_Category_ID varchar(250) null," +
                "Price_Buy_std decimal(18,2) null,Price_Buy_1 decimal(18,2) null,Price_Buy_2 decimal(18,2) null,Price_Buy_3 decimal(18,2) null," +
                "Price_Sale_std decimal(18,2) null,Price_Sale_1 decimal(18,2) null,Price_Sale_2 decimal(18,2) null,Price_Sale_3 decimal(18,2) null," +
                "Pro_Desc varchar(250) null,FDATE datetime null,primary key(AID))";
        }
        /// <summary>
        /// One list drives both the INSERT column list and its VALUES list. Each name must be a
        /// column from create and needs an @-parameter of the same name in SaveOrEdit. AID is left
        /// out because SQL Server generates it.
        /// </summary>
        public string getField()
        {
            return
                "Pro_ID,Pro_Name,Unit_Name," +
                "Category_ID,Category_Name,Pro_Category_ID," +
                "Price_Buy_std,Price_Buy_1,Price_Buy_2,Price_Buy_3," +
                "Price_Sale_std,Price_Sale_1,Price_Sale_2,Price_Sale_3," +
                "Pro_Desc,FDATE";
        }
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
            // The loop leaves a trailing comma after the last pair, and Remove drops that final
            // character.
            return sCmd.Remove(sCmd.Length - 1);
        }

        /// <summary>
        /// If OneInsertTwoUpdate is 1, the method inserts. Any other value updates every row whose
        /// Pro_ID matches. It returns the affected-row count from ExcuteNonQuery, and
        /// InsertAndUpdate treats a count above zero as success.
        /// </summary>
        public int SaveOrEdit(db_local local, Int32 OneInsertTwoUpdate)
        {
            // FDATE is overwritten with the local clock on every save, so a value set by the
            // caller is never stored.
            FDATE = System.DateTime.Now;
            String cmd = "";
            if (OneInsertTwoUpdate == 1)
            {
                cmd = "INSERT INTO " + TABLE + "(" + this.getField() + ") VALUES (" + this.GetFieldsParam() + ")";
            }
            else
            {
                cmd = "UPDATE " + TABLE + " SET " + this.GetFieldsParamUpdate() + " WHERE Pro_ID = @Pro_ID";
            }
            // One parameter list serves both statements. In the update, @Pro_ID appears in both
            // SET and WHERE.
            return local.ExcuteNonQuery(cmd, new List<SqlParameter>{
                    new SqlParameter() { ParameterName = "@Pro_ID", SqlDbType = SqlDbType.VarChar, Value = (object)Pro_ID ?? DBNull.Value },
                    new SqlParameter() { ParameterName = "@Pro_Name", SqlDbType = SqlDbType.VarChar, Value = (object)Pro_Name ?? DBNull.Value },
                    new SqlParameter() { ParameterName = "@Unit_Name", SqlDbType = SqlDbType.VarChar, Value = (object)Unit_Name ?? DBNull.Value },
                    new SqlParameter() { ParameterName = "@Category_ID", SqlDbType = SqlDbType.VarChar, Value = (object)Category_ID ?? DBNull.Value },
                    new SqlParameter() { ParameterName = "@Category_Name", SqlDbType = SqlDbType.VarChar, Value = (object)Category_Name ?? DBNull.Value },
                    new SqlParameter() { ParameterName = "@Pro_Category_ID", SqlDbType = SqlDbType.VarChar, Value = (object)Pro_Category_ID ?? DBNull.Value },
                    new SqlParameter() { ParameterName = "@Price_Buy_std", SqlDbType = SqlDbType.Decimal, Value = Price_Buy_std },
                    new SqlParameter() { ParameterName = "@Price_Buy_1", SqlDbType = SqlDbType.Decimal, Value = Price_Buy_1 },
                    new SqlParameter() { ParameterName = "@Price_Buy_2", SqlDbType = SqlDbType.Decimal, Value = Price_Buy_2 },
                    new SqlParameter() { ParameterName = "@Price_Buy_3", SqlDbType = SqlDbType.Decimal, Value = Price_Buy_3 },
                    new SqlParameter() { ParameterName = "@Price_Sale_std", SqlDbType = SqlDbType.Decimal, Value = Price_Sale_std },
                    new SqlParameter() { ParameterName = "@Price_Sale_1", SqlDbType = SqlDbType.Decimal, Value = Price_Sale_1 },
                    new SqlParameter() { ParameterName = "@Price_Sale_2", SqlDbType = SqlDbType.Decimal, Value = Price_Sale_2 },
                    new SqlParameter() { ParameterName = "@Price_Sale_3", SqlDbType = SqlDbType.Decimal, Value = Price_Sale_3 },
                    new SqlParameter() { ParameterName = "@Pro_Desc", SqlDbType = SqlDbType.VarChar, Value = (object)Pro_Desc ?? DBNull.Value },
                    new SqlParameter() { ParameterName = "@FDATE", SqlDbType = SqlDbType.DateTime, Value = FDATE }
                });
        }
        /// <summary>
        /// Upsert keyed on Pro_ID. It returns true only when the chosen statement changes at least
        /// one row. Zero rows gives false plus an error message, and an exception gives false
        /// through ShowError.
        /// </summary>
        public bool InsertAndUpdate(String sConstr)
        {
            Boolean IsSuccess = false;
            try
            {
                using (var local = new db_local(sConstr))
                {
                    // Single quotes in Pro_ID are doubled, so ab'c is sent as 'ab''c'. A null
                    // Pro_ID is searched as an empty string.
                    if (local.GetDataTable("SELECT * FROM " + TABLE + " WHERE Pro_ID = '" + (Pro_ID ?? "").Replace("'", "''") + "' ").Rows.Count == 0)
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
        /// Removes every row with a matching Pro_ID. It returns true only if at least one row was
        /// deleted. When nothing matches, it returns false without any message.
        /// </summary>
        public Boolean DELETE(String sConstr)
        {
            bool IsSuccess = false;
            try
            {
                String cmd = "";
                using (var local = new db_local(sConstr))
                {
                    cmd = @"DELETE FROM " + TABLE + @"  WHERE Pro_ID=@Pro_ID ";

                    int iResult = local.ExcuteNonQuery(cmd, new List<SqlParameter> {
                        new SqlParameter() { ParameterName = "@Pro_ID", SqlDbType = SqlDbType.VarChar, Value = (object)Pro_ID ?? DBNull.Value },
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
        /// Rows are ordered by Pro_ID as varchar text, so "10" sorts before "9". After an error the
        /// result is an empty table and dt_load keeps a fresh empty table.
        /// </summary>
        public DataTable LoadData(String sConstr)
        {
            DataTable dt = new DataTable();
            try
            {
                using (var local = new db_local(sConstr))
                {
                    this.dt_load = new DataTable();
                    this.dt_load = local.GetDataTable(@"SELECT * FROM "+ TABLE + " ORDER BY Pro_ID");
                    dt = this.dt_load;

                }
            }
            catch (Exception Ex)
            {
                cs_accessories.ShowError(Ex.Message, TABLE +" : LoadData");
            }
            return dt;
        }
        /// <summary>
        /// Exact-match lookup with the same quote doubling. It returns an empty table both when
        /// nothing matches and when the query fails.
        /// </summary>
        public DataTable LoadDataByID(String sConstr, String sID)
        {
            DataTable dt = new DataTable();
            try
            {
                using (var local = new db_local(sConstr))
                {
                    this.dt_load = new DataTable();
                    this.dt_load = local.GetDataTable(@"SELECT * FROM " + TABLE + " WHERE Pro_ID = '" + (sID ?? "").Replace("'", "''") + "'");
                    dt = this.dt_load;
                }
            }
            catch (Exception Ex)
            {
                cs_accessories.ShowError(Ex.Message, TABLE + " : LoadDataByID");
            }
            return dt;
        }

        /// <summary>
        /// Returns the next numeric ID as text: the largest Pro_ID cast to int, plus one. For
        /// example, a maximum of 41 gives "42". It uses Program.connectionstring rather than a
        /// passed string. Every stored Pro_ID must cast to int. Otherwise the query fails, the
        /// error is shown and "" is returned.
        /// </summary>
        public String AutoID()
        {
            String sAutoID = "";
            try
            {
                using (var local = new db_local(Program.connectionstring))
                {
                    DataTable dt = local.GetDataTable("SELECT MAX(CAST(Pro_ID AS INT)) FROM " + TABLE + " ");
                    // On an empty table, MAX yields NULL, which prints as "", so the first ID
                    // becomes "1".
                    if (dt.Rows[0][0].ToString() == "")
                    {
                        sAutoID = "1";
                    }
                    else
                    {
                        int idmax = Convert.ToInt32(dt.Rows[0][0].ToString());
                        idmax++;
                        sAutoID = idmax.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, TABLE + " : AutoID");
            }
            return sAutoID;
        }

        /// <summary>
        /// Nothing to release, because each method disposes its own db_local in a using block.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
