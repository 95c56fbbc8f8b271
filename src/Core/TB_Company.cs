/*
 * Maps one row of the TB_Company table to properties and moves it between the forms and SQL Server
 * through db_local. The properties hold a single company's values. InsertAndUpdate, DELETE and the
 * load methods each open their own db_local from a connection string, run one parameterized
 * command and report the result through cs_accessories messages instead of throwing. save and
 * Update take a db_local that is already open, and InsertAndUpdate calls one or the other after
 * looking up Company_ID. LoadCompany and LoadCompanyNoID copy the chosen row into static fields on
 * Program, and the LoadData methods also keep their result in dt_load.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace PelmeLio.Core
{
    /// <summary>
    /// Dispose has an empty body, so a using block around this class releases nothing. The db_local
    /// objects created inside each method are disposed by their own using blocks.
    /// </summary>
    public class TB_Company : IDisposable
    {
        #region "Desc"
        /// <summary>
        /// This name is joined into every SQL string and every message caption in the class.
        /// Because it is settable, changing it points all queries and create() at another table
        /// with the same columns.
        /// </summary>
        public string TABLE { get; set; } = "TB_Company";
        public string Company_ID { get; set; }
        public string Company_Name { get; set; }
        public string Company_Add { get; set; }
        public string Company_Tel { get; set; }
        public string Company_Fax { get; set; }
        public string Company_Desc { get; set; }
        /// <summary>
        /// save and Update set this to DateTime.Now just before they build their parameters, so any
        /// value the caller assigns is overwritten. It records when the row was last written.
        /// </summary>
        public DateTime FDATE { get; set; }

        /// <summary>
        /// Holds the table returned by the last LoadData or LoadDataNoID call. The same object is
        /// also returned to the caller, so both references share the same rows.
        /// </summary>
        public DataTable dt_load { get; set; }
        #endregion

        #region "Methods"
        public string create()
        {
            // Only builds the CREATE TABLE text; nothing here runs it. AID is an identity column
            // and the only primary key, so the schema does not stop two rows from having the same
            // Company_ID.
            string strcre = "create table " + TABLE + "(" +
                                            "AID decimal(18,0) identity(1,1) not null," +
                                            "Company_ID varchar(50) null," +
                                            "Company_Name varchar(250) null," +
                                            "Company_Add varchar(250) null," +
                                            "Company_Tel varchar(50) null," +
                                            "Company_Fax varchar(50) null," +
                                            "Company_Desc varchar(250) null," +
                                            "FDATE datetime null," +
                                            "primary key(AID))";
            return strcre;
        }
        public string getField()
        {
            // The INSERT in save matches these columns to its VALUES list by position. A column
            // added here needs an @parameter in the same place in that list and a SqlParameter in
            // the parameter list. AID is left out so the identity fills it.
            return "Company_ID,"
                    + "Company_Name,"
                    + "Company_Add,"
                    + "Company_Tel,"
                    + "Company_Fax,"
                    + "Company_Desc,"
                    + "FDATE";
        }

        /// <summary>
        /// Insert company to database.
        /// </summary>
        /// <param name="local"> database local</param>
        /// <returns>result > 0 success.</returns>
        public int save(db_local local)
        {
            // The timestamp is set before the parameter list is built, so @FDATE carries the time
            // of this insert.
            FDATE = DateTime.Now;
            // Returns the affected-row count from db_local.ExcuteNonQuery, and InsertAndUpdate
            // treats any value above zero as success. Only the table name is joined into the SQL
            // text; all the values travel as typed SqlParameters.
            return local.ExcuteNonQuery("insert into " + TABLE +
                                        "(" + getField() + ")" +
                                        @"values(@Company_ID,
                                                 @Company_Name,
                                                 @Company_Add,
                                                 @Company_Tel,
                                                 @Company_Fax,
                                                 @Company_Desc,
                                                 @FDATE)",
                                        new List<SqlParameter>()
                                        {
                                            new SqlParameter(){ParameterName = "@Company_ID",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)Company_ID ?? DBNull.Value},
                                            new SqlParameter(){ParameterName = "@Company_Name",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)Company_Name ?? DBNull.Value},
                                            new SqlParameter(){ParameterName = "@Company_Add",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)Company_Add ?? DBNull.Value},
                                            new SqlParameter(){ParameterName = "@Company_Tel",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)Company_Tel ?? DBNull.Value},
                                            new SqlParameter(){ParameterName = "@Company_Fax",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)Company_Fax ?? DBNull.Value},
                                            new SqlParameter(){ParameterName = "@Company_Desc",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)Company_Desc ?? DBNull.Value},
                                            new SqlParameter(){ParameterName = "@FDATE",SqlDbType = System.Data.SqlDbType.DateTime,Value = FDATE}
                        });
        }

        /// <summary>
        /// Update company to database.
        /// </summary>
        /// <param name="local"> database local</param>
        /// <returns>result > 0 success.</returns>
        public int Update(db_local local)
        {
            // The timestamp is set before the parameters are built, so the updated row gets the
            // time of this write.
            FDATE = DateTime.Now;
            // The WHERE clause and the SET clause both use @Company_ID, so the key is written back
            // with the same value. Every row with that ID is updated, and the count of those rows
            // is what the method returns.
            string _query = @"UPDATE " + TABLE + @" SET Company_ID=@Company_ID,
                                                        Company_Name=@Company_Name,
                                                        Company_Add=@Company_Add,
                                                        Company_Tel=@Company_Tel,
                                                        Company_Fax=@Company_Fax,
                                                        Company_Desc=@Company_Desc,
                                                        FDATE=@FDATE
                                                         WHERE Company_ID=@Company_ID ";
            // A return of 0 means no row had this Company_ID. InsertAndUpdate shows that case as
            // an update error.
            return local.ExcuteNonQuery(_query,
                                        new List<SqlParameter>()
                                        {
                                            new SqlParameter(){ParameterName = "@Company_ID",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)Company_ID ?? DBNull.Value},
                                            new SqlParameter(){ParameterName = "@Company_Name",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)Company_Name ?? DBNull.Value},
                                            new SqlParameter(){ParameterName = "@Company_Add",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)Company_Add ?? DBNull.Value},
                                            new SqlParameter(){ParameterName = "@Company_Tel",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)Company_Tel ?? DBNull.Value},
                                            new SqlParameter(){ParameterName = "@Company_Fax",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)Company_Fax ?? DBNull.Value},
                                            new SqlParameter(){ParameterName = "@Company_Desc",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)Company_Desc ?? DBNull.Value},
                                            new SqlParameter(){ParameterName = "@FDATE",SqlDbType = System.Data.SqlDbType.DateTime,Value = FDATE}
                        });
        }
        /// <summary>
        /// Delete this company
        /// </summary>
        /// <param name="sConstr">Connection</param>
        /// <returns>result > 0 success.</returns>
        public bool DELETE(string sConstr)
        {
            // Stays false unless at least one row is deleted. A delete that matches no row shows
            // no message and returns false.
            bool Success = false;
            try
            {
                // Each public operation opens and disposes its own db_local, so separate calls
                // never share a connection.
                using (db_local _dbLocal = new db_local(sConstr))
                {
                    // Removes every row whose Company_ID equals the current property value.
                    string _query = @"DELETE FROM " + TABLE + @"  WHERE Company_ID=@Company_ID ";
                    if (_dbLocal.ExcuteNonQuery(_query,
                                        new List<SqlParameter>()
                                        {
                                            new SqlParameter(){ParameterName = "@Company_ID",SqlDbType = System.Data.SqlDbType.VarChar,Value = Company_ID}
                        }) > 0)
                    {
                        cs_accessories.ShowDelete_OK(TABLE);
                        Success = true;
                    }
                }

            }
            catch (Exception ex)
            {
                // Errors from opening the connection or running the command are shown to the user
                // and then swallowed, so the caller only sees false. The caption names the table
                // and the method.
                cs_accessories.ShowError(ex.Message, TABLE + " : DELETE");
            }
            return Success;
        }

        /// <summary>
        /// Insert or Update to database.
        /// </summary>
        /// <param name="sConstr">Connection</param>
        /// <returns>result > 0, SucSuccess = true.</returns>
        public bool InsertAndUpdate(string sConstr)
        {
            // Set only from the insert or update branch. An exception leaves it false.
            bool Success = false;
            try
            {
                using (db_local _dbLocal = new db_local(sConstr))
                {
                    // A null Company_ID is sent as an empty string, so the lookup still runs but
                    // only finds rows whose ID is empty. Example: for "C01" with no stored row the
                    // count is 0 and save inserts it; with one or more rows Update rewrites them.
                    DataTable dt = _dbLocal.GetDataTable("SELECT * FROM " + TABLE + " WHERE Company_ID = @Company_ID",
                                        new List<SqlParameter>()
                                        {
                                            new SqlParameter(){ParameterName = "@Company_ID",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)Company_ID ?? string.Empty}
                                        });
                    /// row = 0, Insert.
                    if (dt.Rows.Count == 0)
                    {
                        // save runs on the db_local opened above, so the lookup and the write use
                        // the same object, but they are still two separate statements.
                        if (save(_dbLocal) > 0)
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
                        if (Update(_dbLocal) > 0)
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
                // Shows the exception text with a caption that names the operation. Success keeps
                // whatever value it had when the exception was thrown.
                cs_accessories.ShowError(ex.Message, TABLE + " : InsertAndUpdate");
            }
            return Success;
        }

        /// <summary>
        /// Load all companies.
        /// </summary>
        /// <param name="sConstr">Connection</param>
        /// <returns>DataTable of list</returns>
        public DataTable LoadData(string sConstr)
        {
            // Starts as an empty table, so a failed query returns an empty DataTable instead of
            // null.
            DataTable dtData = new DataTable();
            try
            {
                using (db_local _dbLocal = new db_local(sConstr))
                {
                    dt_load = new DataTable();
                    // Company_ID is varchar, so the rows are sorted as text. Example: "10" comes
                    // before "9".
                    dt_load = _dbLocal.GetDataTable("SELECT * FROM " + TABLE + " ORDER BY Company_ID");
                    dtData = dt_load;
                }
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, TABLE + " : LoadData1");
            }
            return dtData;
        }
        /// <summary>
        /// Load one company by its ID.
        /// </summary>
        /// <param name="sConstr">Connection</param>
        /// <param name="sComID">Company ID.</param>
        /// <returns>DataTable of list</returns>
        public DataTable LoadData(string sConstr, string sComID)
        {
            // Starts empty for the same reason as in the overload above.
            DataTable dtData = new DataTable();
            try
            {
                using (db_local _dbLocal = new db_local(sConstr))
                {
                    dt_load = new DataTable();
                    // A null sComID is sent as an empty string, so it matches only rows whose
                    // Company_ID is empty.
                    dt_load = _dbLocal.GetDataTable("SELECT * FROM " + TABLE + " WHERE Company_ID = @Company_ID ",
                                        new List<SqlParameter>()
                                        {
                                            new SqlParameter(){ParameterName = "@Company_ID",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)sComID ?? string.Empty}
                                        });
                    dtData = dt_load;
                }
            }
            catch (Exception ex)
            {
                // This overload uses the same caption as the one above, so the message does not
                // show which overload failed.
                cs_accessories.ShowError(ex.Message, TABLE + " : LoadData1");
            }
            return dtData;
        }
        /// <summary>
        /// Load all companies without ordering.
        /// </summary>
        /// <param name="sConstr">Connection</param>
        /// <returns>DataTable of list</returns>
        public DataTable LoadDataNoID(string sConstr)
        {
            DataTable dtData = new DataTable();
            try
            {
                using (db_local _dbLocal = new db_local(sConstr))
                {
                    dt_load = new DataTable();
                    // There is no ORDER BY, so the row order is whatever SQL Server returns.
                    dt_load = _dbLocal.GetDataTable("SELECT * FROM " + TABLE + " ");
                    dtData = dt_load;
                }
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, TABLE + " : LoadDataNoID");
            }
            return dtData;
        }
        /// <summary>
        /// Load company details into the program settings.
        /// </summary>
        /// <param name="sConstr">Connection</param>
        /// <param name="sComID">Company ID.</param>
        public void LoadCompany(string sConstr, string sComID)
        {
            try
            {
                using (db_local _dbLocal = new db_local(sConstr))
                {
                    DataTable dt = _dbLocal.GetDataTable("SELECT * FROM " + TABLE + " WHERE Company_ID = @Company_ID ",
                                        new List<SqlParameter>()
                                        {
                                            new SqlParameter(){ParameterName = "@Company_ID",SqlDbType = System.Data.SqlDbType.VarChar,Value = (object)sComID ?? string.Empty}
                                        });

                    // If no row matches, the Program fields keep their earlier values. If several
                    // rows match, only the first is used. ToString turns a NULL column (DBNull)
                    // into an empty string.
                    if (dt.Rows.Count > 0)
                    {
                        // These static fields on Program are where the rest of the application
                        // reads the shop's own company details from.
                        Program.Company_ID = dt.Rows[0]["Company_ID"].ToString();
                        Program.Company_Name = dt.Rows[0]["Company_Name"].ToString();
                        Program.Company_Add = dt.Rows[0]["Company_Add"].ToString();
                        Program.Company_Tel = dt.Rows[0]["Company_Tel"].ToString();
                        Program.Company_Fax = dt.Rows[0]["Company_Fax"].ToString();
                        Program.Company_Desc = dt.Rows[0]["Company_Desc"].ToString();

                    }

                }
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, TABLE + " : LoadCompany1");
            }
        }
        public void LoadCompanyNoID(string sConstr)
        {
            try
            {
                using (db_local _dbLocal = new db_local(sConstr))
                {
                    // Without a WHERE clause or an ORDER BY, the first row is whichever row SQL
                    // Server returns first. This is the company that gets copied when the caller
                    // has no ID.
                    DataTable dt = _dbLocal.GetDataTable("SELECT * FROM " + TABLE + "  ");

                    // An empty table leaves the Program fields unchanged, and no message is shown.
                    if (dt.Rows.Count > 0)
                    {
                        Program.Company_ID = dt.Rows[0]["Company_ID"].ToString();
                        Program.Company_Name = dt.Rows[0]["Company_Name"].ToString();
                        Program.Company_Add = dt.Rows[0]["Company_Add"].ToString();
                        Program.Company_Tel = dt.Rows[0]["Company_Tel"].ToString();
                        Program.Company_Fax = dt.Rows[0]["Company_Fax"].ToString();
                        Program.Company_Desc = dt.Rows[0]["Company_Desc"].ToString();

                    }

                }
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, TABLE + " : LoadCompanyNoID");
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
