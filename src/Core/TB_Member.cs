/*
 * Keeps one customer's buy and sell price for one product in TB_Member, identified by the pair
 * Customer_ID and Pro_ID rather than by a single ID. The column list, the @parameter names and the
 * UPDATE pairs all come from getField, and SaveOrEdit binds one SqlParameter per column.
 * InsertAndUpdate looks up the pair to choose between insert and update, and DELETE removes by the
 * same pair. LoadData reads the table, LoadDataView reads View_MemberDetail, and LoadMemberDetail
 * joins TB_Customer and TB_Product to add names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace PelmeLio.Core
{
    public class TB_Member : IDisposable
    {
        #region "Desc"
        public string TABLE { get; set; } = "TB_Member";
        public string Customer_ID { get; set; }
        public string Pro_ID { get; set; }
        /// <summary>
        /// The prices are non-nullable decimals, so an unset price is 0 and is always sent as a
        /// value, never as NULL. The table stores them as decimal(18,2).
        /// </summary>
        public decimal Price_Buy { get; set; }
        public decimal Price_Sale { get; set; }
        public string Member_Type { get; set; }
        public string Member_Desc { get; set; }
        /// <summary>
        /// SaveOrEdit overwrites this with DateTime.Now on each write.
        /// </summary>
        public DateTime FDATE { get; set; }
        public DataTable dt_load { get; set; }
        #endregion
        
        #region "Methods"
        public string create()
        {
            // Customer_ID and Pro_ID are NOT NULL, so SQL Server rejects an insert that lacks
            // either one. AID is still the only key, so the schema alone does not keep the pair
            // unique.
            return "create table " + TABLE + "(" +
                                    "AID decimal(18,0) identity(1,1) not null," +
                                    "Customer_ID varchar(50) not null," +
                                    "Pro_ID varchar(50) not null," +
                                    "Price_Buy decimal(18,2) null," +
                                    "Price_Sale decimal(18,2) null," +
                                    "Member_Type varchar(250) null," +
                                    "Member_Desc varchar(250) null," +
                                    "FDATE datetime null," +
                                    "primary key(AID))";
        }
        public string getField()
        {
            // The order here sets the INSERT column order and, through GetFieldsParam, the order
            // of the VALUES parameters.
            return "Customer_ID,"
                    + "Pro_ID,"
                    + "Price_Buy,"
                    + "Price_Sale,"
                    + "Member_Type,"
                    + "Member_Desc,"
                    + "FDATE";
        }
        public string GetFieldsParam()
        {
            // Example: "Customer_ID,Pro_ID" becomes "@Customer_ID,@Pro_ID".
            string sFieldParameter = getField().Replace(",", ",@").Insert(0, "@");
            return sFieldParameter;
        }
        public string GetFieldsParamUpdate()
        {
            string[] sSplit = getField().Split(',');
            string Sresult = string.Empty;
            foreach (string params1 in sSplit)
            {
                Sresult = Sresult + string.Format("{0}=@{0},", params1);
            }
            // Removes the comma that the loop adds after the last pair.
            return Sresult.Remove(Sresult.Length - 1);
        }
        /// <summary>
        /// A value of 1 inserts; any other value updates the row identified by both Customer_ID and
        /// Pro_ID.
        /// </summary>
        public int SaveOrEdit(db_local local, int OneInsertTwoUpdate)
        {
            FDATE = DateTime.Now;
            string sQuery = "";
            if (OneInsertTwoUpdate == 1)
            {
                sQuery = "INSERT INTO " + TABLE + "(" + getField() + ") VALUES (" + GetFieldsParam() + ")";
            }
            else
            {
                // The WHERE clause matches on both keys, and SET writes both keys back with their
                // own values. An update therefore changes only prices, type, description and
                // FDATE; it cannot move a price to another customer or product.
                sQuery = "UPDATE " + TABLE + " SET " + GetFieldsParamUpdate() + " WHERE Customer_ID = @Customer_ID AND Pro_ID = @Pro_ID";
            }

            // Returns the number of affected rows. For an update, 0 means this customer has no
            // price for this product yet.
            return local.ExcuteNonQuery(sQuery,
                                        new List<SqlParameter>()
                                        {
                                            new SqlParameter(){ParameterName = "@Customer_ID",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)Customer_ID ?? DBNull.Value},
                                            new SqlParameter(){ParameterName = "@Pro_ID",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)Pro_ID ?? DBNull.Value},
                                            new SqlParameter(){ParameterName = "@Price_Buy",SqlDbType = System.Data.SqlDbType.Decimal,Value = Price_Buy},
                                            new SqlParameter(){ParameterName = "@Price_Sale",SqlDbType = System.Data.SqlDbType.Decimal,Value = Price_Sale},
                                            new SqlParameter(){ParameterName = "@Member_Type",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)Member_Type ?? DBNull.Value},
                                            new SqlParameter(){ParameterName = "@Member_Desc",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)Member_Desc ?? DBNull.Value},
                                            new SqlParameter(){ParameterName = "@FDATE",SqlDbType = System.Data.SqlDbType.DateTime,Value = FDATE}
                                        });
        }

        /// <summary>
        /// Insert or Update to database.
        /// </summary>
        /// <param name="sConstr">Connection</param>
        /// <returns>result > 0, SucSuccess = true.</returns>
        public bool InsertAndUpdate(string sConstr)
        {
            bool Success = false;
            try
            {
                using (db_local _dbLocal = new db_local(sConstr))
                {
                    // Both keys are sent, with null turned into an empty string. Example: if C01
                    // already has a price for P05, one row is found and the price is updated; for
                    // C01 with a new product P06, no row is found and a price is inserted.
                    DataTable dt = _dbLocal.GetDataTable("SELECT * FROM " + TABLE + " WHERE Customer_ID = @Customer_ID AND Pro_ID = @Pro_ID ",
                                        new List<SqlParameter>()
                                        {
                                            new SqlParameter(){ParameterName = "@Customer_ID",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)Customer_ID ?? string.Empty},
                                            new SqlParameter(){ParameterName = "@Pro_ID",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)Pro_ID ?? string.Empty}
                                        });
                    /// row = 0, Insert.
                    if (dt.Rows.Count == 0)
                    {
                        // Success is taken straight from the row count, so the message shown and
                        // the value returned always agree.
                        Success = SaveOrEdit(_dbLocal, 1) > 0;
                        if (Success)
                            cs_accessories.ShowSave_OK(TABLE);
                        else
                            cs_accessories.ShowSave_Error(TABLE);
                    }
                    // Row != 0 , Update.
                    else
                    {
                        Success = SaveOrEdit(_dbLocal, 2) > 0;
                        if (Success)
                            cs_accessories.ShowUpdate_OK(TABLE);
                        else
                            cs_accessories.ShowUpdate_Error(TABLE);
                    }
                }
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, TABLE + " : InsertAndUpdate");
            }
            return Success;
        }
        /// <summary>
        /// Delete this member price entry
        /// </summary>
        /// <param name="sConstr">Connection</param>
        /// <returns>result > 0 success.</returns>
        public bool DELETE(string sConstr)
        {
            bool Success = false;
            try
            {
                using (db_local _dbLocal = new db_local(sConstr))
                {
                    // Both conditions must match, so only this customer's price for this product
                    // is removed. The customer's other products stay.
                    string _query = "DELETE FROM " + TABLE + " WHERE Customer_ID=@Customer_ID AND Pro_ID=@Pro_ID";
                    if (_dbLocal.ExcuteNonQuery(_query,
                                        new List<SqlParameter>()
                                        {
                                            new SqlParameter(){ParameterName = "@Customer_ID",SqlDbType = System.Data.SqlDbType.VarChar,Value = Customer_ID},
                                            new SqlParameter(){ParameterName = "@Pro_ID",SqlDbType = System.Data.SqlDbType.VarChar,Value = Pro_ID}
                                        }) > 0)
                    {
                        cs_accessories.ShowDelete_OK(TABLE);
                        Success = true;
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions are shown and swallowed, so the caller only sees false.
                cs_accessories.ShowError(ex.Message, TABLE + " : DELETE");
            }
            return Success;
        }
        /// <summary>
        /// Load all member price entries.
        /// </summary>
        /// <param name="sConstr">Connection</param>
        /// <returns>DataTable of list</returns>
        public DataTable LoadData(string sConstr)
        {
            DataTable dtData = new DataTable();
            try
            {
                using (db_local _dbLocal = new db_local(sConstr))
                {
                    // Sorted by customer, then by product within each customer, both as text.
                    dt_load = _dbLocal.GetDataTable("SELECT * FROM " + TABLE + " ORDER BY Customer_ID, Pro_ID");
                    dtData = dt_load;
                }
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, TABLE + " : LoadData");
            }
            return dtData;
        }
        /// <summary>
        /// Load all member price entries from the detail view.
        /// </summary>
        /// <param name="sConstr">Connection</param>
        /// <returns>DataTable of list</returns>
        public DataTable LoadDataView(string sConstr)
        {
            DataTable dtData = new DataTable();
            try
            {
                using (db_local _dbLocal = new db_local(sConstr))
                {
                    // The view is named directly rather than through TABLE, so changing TABLE does
                    // not affect this query. The view must expose Customer_ID and Pro_ID for the
                    // ORDER BY to work.
                    dt_load = _dbLocal.GetDataTable("SELECT * FROM View_MemberDetail ORDER BY Customer_ID, Pro_ID");
                    dtData = dt_load;
                }
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, TABLE + " : LoadDataView");
            }
            return dtData;
        }

        /// <summary>
        /// Load member details with customer and product information
        /// </summary>
        /// <param name="sConstr">Connection string</param>
        /// <returns>DataTable with member details</returns>
        public DataTable LoadMemberDetail(string sConstr)
        {
            DataTable dtData = new DataTable();
            try
            {
                using (db_local _dbLocal = new db_local(sConstr))
                {
                    // The LEFT JOINs keep price rows whose customer or product no longer exists,
                    // giving NULL names for them. Because the WHERE uses OR, both sets are
                    // returned: with Customer_ID C01 and Pro_ID P05, the result is every C01 price
                    // plus every customer's P05 price.
                    string query = @"
                        SELECT M.Customer_ID, C.Customer_Name, C.Customer_Tel, 
                               M.Pro_ID, P.Pro_Name, P.Unit_Name, 
                               M.Price_Buy, M.Price_Sale, M.Member_Type, M.Member_Desc, M.FDATE
                        FROM TB_Member M
                        LEFT JOIN TB_Customer C ON M.Customer_ID = C.Customer_ID
                        LEFT JOIN TB_Product P ON M.Pro_ID = P.Pro_ID
                        WHERE M.Customer_ID = @Customer_ID OR M.Pro_ID = @Pro_ID";
                    
                    // Unlike the other load methods, this result is not stored in dt_load.
                    dtData = _dbLocal.GetDataTable(query, new List<SqlParameter>()
                    {
                        new SqlParameter(){ParameterName = "@Customer_ID",SqlDbType = System.Data.SqlDbType.VarChar,Value = Customer_ID},
                        new SqlParameter(){ParameterName = "@Pro_ID",SqlDbType = System.Data.SqlDbType.VarChar,Value = Pro_ID}
                    });
                }
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, TABLE + " : LoadMemberDetail");
            }
            return dtData;
        }
        #endregion

        #region "Dispose"
        public void Dispose()
        {
        }
        #endregion
    }
}
