/*
 * Maps one TB_Customer row to properties and writes it to SQL Server through db_local, choosing an
 * insert or an update by looking up Customer_ID. The SQL is generated from getField:
 * GetFieldsParam turns the column list into @parameter names, GetFieldsParamUpdate turns it into
 * column=@column pairs, and SaveOrEdit binds one SqlParameter for each column. InsertAndUpdate,
 * DELETE, LoadData and AddDataToCombobox each open their own db_local and show a cs_accessories
 * message instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace PelmeLio.Core
{
    public class TB_Customer : IDisposable
    {
        #region "Desc"
        public string TABLE { get; set; } = "TB_Customer";
        public string Customer_ID { get; set; }
        public string Customer_Name { get; set; }
        public string Customer_Add { get; set; }
        public string Customer_Tel { get; set; }
        public string Customer_Desc { get; set; }
        /// <summary>
        /// SaveOrEdit overwrites this with DateTime.Now on every insert and update.
        /// </summary>
        public DateTime FDATE { get; set; }
        public DataTable dt_load { get; set; }
        #endregion
        #region "Methods"
        public string create()
        {
            // AID is the only key, so whether two rows can share a Customer_ID depends on the
            // lookup in InsertAndUpdate, not on the table definition.
            string strcre = "create table " + TABLE + "(AID decimal(18,0) identity(1,1) not null," +
                                            "Customer_ID varchar(50) null," +
                                            "Customer_Name varchar(250) null," +
                                            "Customer_Add varchar(250) null," +
                                            "Customer_Tel varchar(250) null," +
                                            "Customer_Desc varchar(250) null," +
                                            "FDATE datetime null," +
                                            "primary key(AID))";
            return strcre;
        }
        public string getField()
        {
            // This one list drives the INSERT columns, the VALUES parameters and the UPDATE SET
            // list. Every name here needs a matching @name SqlParameter in SaveOrEdit.
            return "Customer_ID,"
                    + "Customer_Name,"
                    + "Customer_Add,"
                    + "Customer_Tel,"
                    + "Customer_Desc,"
                    + "FDATE";
        }
        public string GetFieldsParam()
        {
            // Every comma becomes ",@" and one "@" is added at the front. Example:
            // "Customer_ID,FDATE" becomes "@Customer_ID,@FDATE".
            string sFieldParameter = getField().Replace(",", ",@").Insert(0, "@");
            return sFieldParameter;
        }
        public string GetFieldsParamUpdate()
        {
            string[] sSplit = getField().Split(',');
            string Sresult = string.Empty;
            foreach (string params1 in sSplit)
            {
                // Each column adds "name=@name,", so the text always ends with a comma.
                Sresult = Sresult + string.Format("{0}=@{0},", params1);
            }
            // Drops that trailing comma. Example: "Customer_ID=@Customer_ID,FDATE=@FDATE," becomes
            // "Customer_ID=@Customer_ID,FDATE=@FDATE". getField is never empty, so Length - 1 is
            // never negative.
            return Sresult.Remove(Sresult.Length - 1);
        }
        /// <summary>
        /// OneInsertTwoUpdate set to 1 builds an INSERT. Any other value builds an UPDATE keyed on
        /// Customer_ID. The same six parameters serve both statements because both use every
        /// column.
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
                // The SET list includes Customer_ID=@Customer_ID, so the key is written back with
                // the same value used in the WHERE clause.
                sQuery = "UPDATE " + TABLE + " SET " + GetFieldsParamUpdate() + " WHERE Customer_ID = @Customer_ID";
            }

            // Returns the number of affected rows. For an update, 0 means no row had this
            // Customer_ID.
            return local.ExcuteNonQuery(sQuery,
                                        new List<SqlParameter>()
                                        {
                                            new SqlParameter(){ParameterName = "@Customer_ID",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)Customer_ID ?? DBNull.Value},
                                            new SqlParameter(){ParameterName = "@Customer_Name",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)Customer_Name ?? DBNull.Value},
                                            new SqlParameter(){ParameterName = "@Customer_Add",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)Customer_Add ?? DBNull.Value},
                                            new SqlParameter(){ParameterName = "@Customer_Tel",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)Customer_Tel ?? DBNull.Value},
                                            new SqlParameter(){ParameterName = "@Customer_Desc",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)Customer_Desc ?? DBNull.Value},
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
                    // A null Customer_ID is sent as an empty string, so the lookup matches only
                    // rows with an empty ID. Zero rows leads to an insert; one or more leads to an
                    // update.
                    DataTable dt = _dbLocal.GetDataTable("SELECT * FROM " + TABLE + " WHERE Customer_ID = @Customer_ID ",
                                        new List<SqlParameter>()
                                        {
                                            new SqlParameter(){ParameterName = "@Customer_ID",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)Customer_ID ?? string.Empty}
                                        });
                    /// row = 0, Insert.
                    if (dt.Rows.Count == 0)
                    {
                        if (SaveOrEdit(_dbLocal, 1) > 0)
                        {
                            cs_accessories.ShowSave_OK(TABLE);
                            Success = true;
                        }
                        else
                        {
                            cs_accessories.ShowSave_Error(TABLE);
                            Success = false;
                        }
                    }
                    // Row != 0 , Update.
                    else
                    {
                        // 2 is passed here, but SaveOrEdit treats any value other than 1 as an
                        // update.
                        if (SaveOrEdit(_dbLocal, 2) > 0)
                        {
                            cs_accessories.ShowUpdate_OK(TABLE);
                            Success = true;
                        }
                        else
                        {
                            cs_accessories.ShowUpdate_Error(TABLE);
                            Success = false;
                        }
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
        /// Delete this customer
        /// </summary>
        /// <param name="sConstr">Connection</param>
        /// <returns>result > 0 success.</returns>
        public bool DELETE(string sConstr)
        {
            // Becomes true only when at least one row is deleted. No match returns false and shows
            // no message.
            bool Success = false;
            try
            {
                using (db_local _dbLocal = new db_local(sConstr))
                {
                    string _query = @"DELETE FROM " + TABLE + @"  WHERE Customer_ID=@Customer_ID ";
                    if (_dbLocal.ExcuteNonQuery(_query,
                                        new List<SqlParameter>()
                                        {
                                            new SqlParameter(){ParameterName = "@Customer_ID",SqlDbType = System.Data.SqlDbType.VarChar,Value = Customer_ID}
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
        /// Load all customers.
        /// </summary>
        /// <param name="sConstr">Connection</param>
        /// <returns>DataTable of list</returns>
        public DataTable LoadData(string sConstr)
        {
            // An empty table is returned if the query fails, never null.
            DataTable dtData = new DataTable();
            try
            {
                using (db_local _dbLocal = new db_local(sConstr))
                {
                    dt_load = new DataTable();
                    // Customer_ID is varchar, so the order is textual. Example: "C10" sorts before
                    // "C2".
                    dt_load = _dbLocal.GetDataTable("SELECT * FROM " + TABLE + " ORDER BY Customer_ID");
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
        /// Load combobox with distinct values of a column.
        /// </summary>
        /// <param name="cbb">COMBOBOX</param>
        /// <param name="DisPlayNameNa">Column Name.</param>
        public void AddDataToCombobox(String sConstr, ComboBox cbb, String DisPlayNameNa)
        {
            try
            {
                DataTable dtData = new DataTable();
                using (db_local _dbLocal = new db_local(sConstr))
                {
                    // DisPlayNameNa goes into the SQL text as a column name, so it must be an
                    // actual column of TB_Customer. DISTINCT removes repeated values, and the list
                    // is sorted by that column.
                    string _query = "SELECT DISTINCT(" + DisPlayNameNa + ") FROM " + TABLE + " ORDER BY " + DisPlayNameNa + " ";
                    dtData = _dbLocal.GetDataTable(_query);
                    cbb.DataSource = dtData;
                    cbb.DisplayMember = DisPlayNameNa;
                    // Display and value use the same column, so SelectedValue returns the text the
                    // user sees.
                    cbb.ValueMember = DisPlayNameNa;
                    cs_accessories.ChangeDataCombobox_Invoke("", cbb);
                }
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, TABLE + " : AddDataToCombobox");
            }
        }
        #endregion
        #region "Dispose"
        public void Dispose()
        {
        }
        #endregion
    }
}
