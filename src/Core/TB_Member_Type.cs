/*
 * Maps one TB_Member_Type row, keyed by Type_ID, to properties and writes it to SQL Server through
 * db_local. The column list, @parameter names and UPDATE pairs all come from getField.
 * InsertAndUpdate looks up Type_ID and calls SaveOrEdit with 1 for an insert or 2 for an update,
 * and DELETE removes by Type_ID. AutoID suggests the next Type_ID from the current maximum, and
 * AddDataToCombobox fills a ComboBox from one column and selects the first entry. Errors are shown
 * through cs_accessories rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace PelmeLio.Core
{
    public class TB_Member_Type : IDisposable
    {
        #region "Desc"
        public string TABLE { get; set; } = "TB_Member_Type";
        public string Type_ID { get; set; }
        public string Type_Name { get; set; }
        public string Type_Desc { get; set; }
        /// <summary>
        /// SaveOrEdit overwrites this with DateTime.Now on each write.
        /// </summary>
        public DateTime FDATE { get; set; }
        public DataTable dt_load { get; set; }
        #endregion
        
        #region "Methods"
        public string create()
        {
            // Type_ID is NOT NULL, but only AID is a key, so Type_ID uniqueness depends on the
            // lookup in InsertAndUpdate.
            return "create table " + TABLE + "(" +
                                    "AID decimal(18,0) identity(1,1) not null," +
                                    "Type_ID varchar(50) not null," +
                                    "Type_Name varchar(250) null," +
                                    "Type_Desc varchar(250) null," +
                                    "FDATE datetime null," +
                                    "primary key(AID))";
        }
        public string getField()
        {
            return "Type_ID,"
                    + "Type_Name,"
                    + "Type_Desc,"
                    + "FDATE";
        }
        public string GetFieldsParam()
        {
            // Example: "Type_ID,Type_Name,Type_Desc,FDATE" becomes
            // "@Type_ID,@Type_Name,@Type_Desc,@FDATE".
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
            // Removes the trailing comma left by the loop, producing the SET list for the UPDATE.
            return Sresult.Remove(Sresult.Length - 1);
        }
        /// <summary>
        /// A value of 1 inserts; any other value updates the row with this Type_ID.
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
                // SET includes Type_ID=@Type_ID, so the key is rewritten with the same value used
                // in the WHERE clause.
                sQuery = "UPDATE " + TABLE + " SET " + GetFieldsParamUpdate() + " WHERE Type_ID = @Type_ID";
            }

            return local.ExcuteNonQuery(sQuery,
                                        new List<SqlParameter>()
                                        {
                                            new SqlParameter(){ParameterName = "@Type_ID",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)Type_ID ?? DBNull.Value},
                                            new SqlParameter(){ParameterName = "@Type_Name",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)Type_Name ?? DBNull.Value},
                                            new SqlParameter(){ParameterName = "@Type_Desc",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)Type_Desc ?? DBNull.Value},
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
                    // A null Type_ID is sent as an empty string. No matching row leads to an
                    // insert; a match leads to an update.
                    DataTable dt = _dbLocal.GetDataTable("SELECT * FROM " + TABLE + " WHERE Type_ID = @Type_ID ",
                                        new List<SqlParameter>()
                                        {
                                            new SqlParameter(){ParameterName = "@Type_ID",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)Type_ID ?? string.Empty}
                                        });
                    /// row = 0, Insert.
                    if (dt.Rows.Count == 0)
                    {
                        // The message and the returned flag both come from the same row count.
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
        /// Delete this member type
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
                    // Removes every row with this Type_ID. Success stays false when no row
                    // matches.
                    string _query = "DELETE FROM " + TABLE + " WHERE Type_ID=@Type_ID";
                    if (_dbLocal.ExcuteNonQuery(_query,
                                        new List<SqlParameter>()
                                        {
                                            new SqlParameter(){ParameterName = "@Type_ID",SqlDbType = System.Data.SqlDbType.VarChar,Value = Type_ID}
                                        }) > 0)
                    {
                        cs_accessories.ShowDelete_OK(TABLE);
                        Success = true;
                    }
                }

            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, TABLE + " : DELETE");
            }
            return Success;
        }
        /// <summary>
        /// Load all member types.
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
                    // Type_ID is varchar, so the order is textual. Example: "10" comes before "2".
                    dt_load = _dbLocal.GetDataTable("SELECT * FROM " + TABLE + " ORDER BY Type_ID");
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
                    // actual column of TB_Member_Type. DISTINCT removes repeats, and the result is
                    // sorted by that column.
                    string _query = "SELECT DISTINCT(" + DisPlayNameNa + ") FROM " + TABLE + " ORDER BY " + DisPlayNameNa + " ";
                    dtData = _dbLocal.GetDataTable(_query);
                    cbb.DataSource = dtData;
                    cbb.DisplayMember = DisPlayNameNa;
                    cbb.ValueMember = DisPlayNameNa;
                    // The check skips the selection when the table is empty, because Rows[0] would
                    // not exist.
                    if (cbb.Items.Count > 0)
                    {
                        // The combo opens on the first value in sort order.
                        cbb.SelectedValue = dtData.Rows[0][DisPlayNameNa];
                    }
                }
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, TABLE + " : AddDataToCombobox");
            }
        }
        /// <summary>
        /// Reads the maximum Type_ID through Program.connectionstring rather than a parameter and
        /// returns it plus one as a string. It returns an empty string if an error occurs.
        /// </summary>
        public string AutoID()
        {
            string auto_id = "";
            try
            {
                DataTable dt = new DataTable();

                using (db_local _dbLocal = new db_local(Program.connectionstring))
                {
                    // MAX over an empty table still returns one row whose value is NULL.
                    dt = _dbLocal.GetDataTable("SELECT MAX(CAST(Type_ID AS INT)) FROM " + TABLE + " ");
                    // The ToString of that NULL (DBNull) is empty, so the first Type_ID becomes
                    // "1".
                    if (dt.Rows[0][0].ToString() == "")
                    {
                        auto_id = "1";
                    }
                    else
                    {
                        // Example: a maximum of 7 gives 8, returned as "8", and 10 gives "11". A
                        // Type_ID that is not a whole number makes the CAST fail, and the catch
                        // below then shows the error.
                        int StartAuto = Convert.ToInt32(dt.Rows[0][0].ToString());
                        StartAuto += 1;
                        auto_id = StartAuto.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, TABLE + " : AutoID");
            }
            // Still empty if the catch ran, so callers should check for an empty string before
            // using the ID.
            return auto_id;
        }
        #endregion
        #region "Dispose"
        public void Dispose()
        {
        }
        #endregion
    }
}
