/*
 * Maps one user row, including five permission flags, to properties and runs its SQL through
 * db_local, reporting outcomes with cs_accessories popups. User_Name is the key throughout:
 * InsertAndUpdate looks it up and then calls save for a new name or Update for an existing one on
 * the same connection, and DELETE removes rows by it. LOGIN matches name and password in one query
 * and, on a match, copies the user's name, level and flags into static members of Program. The
 * methods that open their own connection catch exceptions, show them and return false or an empty
 * table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace PelmeLio.Core
{
    public class TB_User : IDisposable
    {
        /// <summary>
        /// Acts as the row key: Update, DELETE, InsertAndUpdate and LOGIN all match on it.
        /// </summary>
        public string User_Name { get; set; }
        public string User_Pass { get; set; }
        public string User_Level { get; set; }
        public string User_Desc { get; set; }
        /// <summary>
        /// The five booleans are stored as bit columns and are copied into Program's permission
        /// members by LOGIN.
        /// </summary>
        public bool is_SaveEdit { get; set; }
        public bool is_Delete { get; set; }
        public bool is_Weight { get; set; }
        public bool is_edit_weight { get; set; }
        public bool is_save_stock { get; set; }
        public DateTime FDATE { get; set; }

        public string TABLE { get; set; } = "TB_User";
        /// <summary>
        /// Holds the table from the last LoadData; it is left as an empty table if that query
        /// throws.
        /// </summary>
        public DataTable dt_load { get; set; }
        /// <summary>
        /// AID is an identity primary key never written here; the schema does not make User_Name
        /// unique, so uniqueness rests on InsertAndUpdate checking before it inserts.
        /// </summary>
        public string create()
        {
            // User_Name 50, User_Pass 50, User_Level 50, User_Desc 250

            string query = "create table " + TABLE + "(AID decimal(18,0) identity(1,1) not null," +
                "User_Name varchar(50) null,User_Pass varchar(50) null,User_Level varchar(50) null,User_Desc varchar(250) null," +
                "is_SaveEdit bit null,is_Delete bit null,is_Weight bit null,is_edit_weight bit null,is_save_stock bit null," +
                "FDATE datetime null,primary key(AID))";
            return query;
        }
        public string getField()
        {

            // save and Update spell out their columns rather than building SQL from this list, so
            // adding a column means editing those query strings as well.
            return "User_Name,User_Pass,User_Level,User_Desc,is_SaveEdit,is_Delete,is_Weight,is_edit_weight,is_save_stock,FDATE";
        }
        /// <summary>
        /// Inserts without checking for an existing name, on the caller's open db_local, and lets
        /// exceptions reach the caller; InsertAndUpdate does the existence check first.
        /// </summary>
        public int save(db_local local)
        {
            FDATE = DateTime.Now;
            string query = "insert into " + TABLE + "(User_Name,User_Pass,User_Level,User_Desc,is_SaveEdit,is_Delete"
                + ",is_Weight,is_edit_weight,is_save_stock,FDATE)values(@User_Name,@User_Pass,@User_Level,@User_Desc"
                + ",@is_SaveEdit,@is_Delete,@is_Weight,@is_edit_weight,@is_save_stock,@FDATE)";

            // Null strings are sent as DBNull; the bool flags can't be null and are always written
            // as 0 or 1.
            return local.ExcuteNonQuery(query, new List<SqlParameter>
            {
                 new SqlParameter(){ParameterName="@User_Name",SqlDbType=SqlDbType.VarChar,Value=(object)User_Name ?? DBNull.Value},
                 new SqlParameter(){ParameterName="@User_Pass",SqlDbType=SqlDbType.VarChar,Value=(object)User_Pass ?? DBNull.Value},
                 new SqlParameter(){ParameterName="@User_Level",SqlDbType=SqlDbType.VarChar,Value=(object)User_Level ?? DBNull.Value},
                 new SqlParameter(){ParameterName="@User_Desc",SqlDbType=SqlDbType.VarChar,Value=(object)User_Desc ?? DBNull.Value},
                 new SqlParameter(){ParameterName="@is_SaveEdit",SqlDbType=SqlDbType.Bit,Value=is_SaveEdit},
                 new SqlParameter(){ParameterName="@is_Delete",SqlDbType=SqlDbType.Bit,Value=is_Delete},
                 new SqlParameter(){ParameterName="@is_Weight",SqlDbType=SqlDbType.Bit,Value=is_Weight},
                 new SqlParameter(){ParameterName="@is_edit_weight"
                ,SqlDbType=SqlDbType.Bit,Value=is_edit_weight},
                  new SqlParameter(){ParameterName="@is_save_stock"
                ,SqlDbType=SqlDbType.Bit,Value=is_save_stock},
                 new SqlParameter(){ParameterName="@FDATE",SqlDbType=SqlDbType.DateTime,Value=FDATE}

            });
        }
        public int Update(db_local local)
        {
            // Refreshing FDATE here makes it record the time of the last change, not of creation.
            FDATE = DateTime.Now;
            string query = "UPDATE " + TABLE + " SET User_Name=@User_Name,User_Pass=@User_Pass,User_Level=@User_Level,"
                + "User_Desc=@User_Desc,FDATE=@FDATE,is_SaveEdit = @is_SaveEdit,is_Delete = @is_Delete,is_Weight = @is_Weight,"
                + "is_edit_weight = @is_edit_weight,is_save_stock = @is_save_stock "
                + "WHERE User_Name=@User_Name ";

            return local.ExcuteNonQuery(query, new List<SqlParameter>
            {
                 new SqlParameter(){ParameterName="@User_Name",SqlDbType=SqlDbType.VarChar,Value=(object)User_Name ?? DBNull.Value},
                 new SqlParameter(){ParameterName="@User_Pass",SqlDbType=SqlDbType.VarChar,Value=(object)User_Pass ?? DBNull.Value},
                 new SqlParameter(){ParameterName="@User_Level",SqlDbType=SqlDbType.VarChar,Value=(object)User_Level ?? DBNull.Value},
                 new SqlParameter(){ParameterName="@User_Desc",SqlDbType=SqlDbType.VarChar,Value=(object)User_Desc ?? DBNull.Value},
                 new SqlParameter(){ParameterName="@is_SaveEdit",SqlDbType=SqlDbType.Bit,Value=is_SaveEdit},
                 new SqlParameter(){ParameterName="@is_Delete",SqlDbType=SqlDbType.Bit,Value=is_Delete},
                 new SqlParameter(){ParameterName="@is_Weight",SqlDbType=SqlDbType.Bit,Value=is_Weight},
                 new SqlParameter(){ParameterName="@is_edit_weight"
                ,SqlDbType=SqlDbType.Bit,Value=is_edit_weight},
                  new SqlParameter(){ParameterName="@is_save_stock"
                ,SqlDbType=SqlDbType.Bit,Value=is_save_stock},
                 new SqlParameter(){ParameterName="@FDATE",SqlDbType=SqlDbType.DateTime,Value=FDATE}

            });
        }
        public bool DELETE(string sConstr)
        {
            bool status = false;
            try
            {
                using (db_local local = new db_local(sConstr))
                {
                    // Deleting a name that does not exist shows no popup and returns false; only a
                    // positive count gives the OK popup.
                    if (local.ExcuteNonQuery("DELETE FROM " + TABLE
                        + "  WHERE User_Name=@User_Name ", new List<SqlParameter>
                        {
                            new SqlParameter(){ParameterName="@User_Name",SqlDbType=SqlDbType.VarChar,Value=User_Name}
                        }) > 0)
                    {
                        cs_accessories.ShowDelete_OK(TABLE);
                        status = true;
                    }

                }
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, TABLE + " : DELETE");
            }
            return status;
        }
        public bool InsertAndUpdate(string sConstr)
        {
            bool status = false;
            try
            {
                using (db_local local = new db_local(sConstr))
                {
                    // A null User_Name is looked up as an empty string, which decides between save
                    // and Update below.
                    DataTable dt = local.GetDataTable("SELECT * FROM " + TABLE
                                              + " WHERE User_Name = @User_Name", new List<SqlParameter>
                                              {
                                                  new SqlParameter(){ParameterName="@User_Name",SqlDbType=SqlDbType.VarChar,Value=User_Name ?? ""}
                                              });
                    // No row means save inserts a new user; any match means Update rewrites all
                    // rows with that name.
                    if (dt.Rows.Count == 0)
                    {
                        if (this.save(local) > 0)
                        {

                            cs_accessories.ShowSave_OK(TABLE);
                            status = true;
                        }
                        else
                        {
                            cs_accessories.ShowSave_Error(TABLE);
                            status = false;
                        }
                    }
                    else
                    {
                        if (this.Update(local) > 0)
                        {

                            cs_accessories.ShowUpdate_OK(TABLE);
                            status = true;
                        }
                        else
                        {
                            cs_accessories.ShowUpdate_Error(TABLE);
                            status = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, TABLE + " : InsertAndUpdate");
            }
            return status;
        }
        public DataTable LoadData(string sConstr)
        {
            DataTable dt = new DataTable();
            try
            {
                using (db_local local = new db_local(sConstr))
                {
                    dt_load = new DataTable();
                    // Rows come ordered by name; on failure dt stays the empty table created
                    // above.
                    dt_load = local.GetDataTable("SELECT * FROM " + TABLE + " ORDER BY User_Name");
                    dt = dt_load;
                }
            }
            catch (Exception ex)
            {

                cs_accessories.ShowError(ex.Message, TABLE + " : LoadData");
            }
            return dt;
        }

        /// <summary>
        /// Returns true only when a row with both the given name and password exists, so User_Name
        /// and User_Pass must be set first.
        /// </summary>
        public bool LOGIN(string sConstr)
        {
            bool status = false;
            try
            {
                using (db_local local = new db_local(sConstr))
                {
                    // Both values go in as parameters; a null name or password is sent as an empty
                    // string.
                    DataTable dt = local.GetDataTable("SELECT * FROM " + TABLE
                                              + " WHERE User_Name = @User_Name AND  User_Pass = @User_Pass ", new List<SqlParameter>
                                              {
                                                  new SqlParameter(){ParameterName="@User_Name",SqlDbType=SqlDbType.VarChar,Value=User_Name ?? ""},
                                                  new SqlParameter(){ParameterName="@User_Pass",SqlDbType=SqlDbType.VarChar,Value=User_Pass ?? ""}
                                              });
                    // A failed match shows a warning box and returns false without touching
                    // Program's members.
                    if (dt.Rows.Count == 0)
                    {
                        MessageBox.Show("Username OR Password incorrect !!!", "Warning ");
                        status = false;
                    }
                    else
                    {

                        // If several rows share the same name and password, only the first is
                        // used.
                        Program.User_Name = dt.Rows[0]["User_Name"].ToString();
                        Program.User_Level = dt.Rows[0]["User_Level"].ToString();
                        // A bit column reads back as a bool whose ToString is "True" or "False",
                        // which Convert.ToBoolean parses; a NULL flag gives "" and makes it throw,
                        // so the catch shows the error and LOGIN returns false with
                        // Program.User_Name and User_Level already set.
                        Program.User_isSave = Convert.ToBoolean(dt.Rows[0]["is_SaveEdit"].ToString());
                        Program.User_isDelete = Convert.ToBoolean(dt.Rows[0]["is_Delete"].ToString());
                        Program.User_isWeight = Convert.ToBoolean(dt.Rows[0]["is_Weight"].ToString());
                        Program.User_is_edit_Weight = Convert.ToBoolean(dt.Rows[0]["is_edit_weight"].ToString());
                        Program.User_is_save_stock = Convert.ToBoolean(dt.Rows[0]["is_save_stock"].ToString());
                        // Reached only after all seven assignments succeed.
                        status = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a connection error, shows a popup and returns false.
                cs_accessories.ShowError(ex.Message, TABLE + " : LOGIN");
            }
            return status;
        }
        /// <summary>
        /// Empty; nothing is held that needs releasing.
        /// </summary>
        public void Dispose() { }
    }
}
