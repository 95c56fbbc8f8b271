/*
 * Maps one row of the unit table to properties and runs its SQL through db_local, with results and
 * errors shown through cs_accessories popups. The column list in getField drives the INSERT and
 * UPDATE text built by GetFieldsParam and GetFieldsParamUpdate, so those and the parameter list in
 * SaveOrEdit must stay in step. InsertAndUpdate looks up Unit_ID first and then calls SaveOrEdit
 * with 1 or 2 on the same connection. The methods that open their own connection catch exceptions,
 * show them and return false, an empty table or an empty string instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using System.Windows.Forms;


namespace PelmeLio.Core
{
    public class TB_Unit : IDisposable
    {

        public string Unit_ID { get; set; }
        public string Unit_Name { get; set; }
        public string Unit_Desc { get; set; }
        public DateTime FDATE { get; set; }
        public string TABLE { get; set; } = "TB_Unit";
        /// <summary>
        /// Keeps the table from the last LoadData; it is left as an empty table if that query
        /// throws.
        /// </summary>
        public DataTable dt_load { get; set; }
        public string create()
        {
            // AID is the identity primary key and is never written here; Unit_ID is a separate
            // decimal column that SaveOrEdit, DELETE and AutoID match on.
            string query = "create table " + TABLE + "(AID decimal(18,0) identity(1,1) not null," +
                "Unit_ID decimal(18,0) null,Unit_Name varchar(250) null,Unit_Desc varchar(250) null," +
                "FDATE datetime null,primary key(AID))";
            return query;
        }
        public string getField()
        {

            // Order and names must match the SqlParameter names in SaveOrEdit, since both of its
            // queries are built from this string.
            return "Unit_ID,Unit_Name,Unit_Desc,FDATE";
        }
        public string GetFieldsParam()
        {
            // The Replace gives "Unit_ID,@Unit_Name,@Unit_Desc,@FDATE" and the Insert adds the
            // first @, giving "@Unit_ID,@Unit_Name,@Unit_Desc,@FDATE".
            return getField().Replace(",", ",@").Insert(0, "@");
        }

        public string GetFieldsParamUpdate()
        {
            string[] farr = getField().Split(',');
            string fstr = string.Empty;
            foreach (string item in farr)
            {
                // Builds "Unit_ID=@Unit_ID,Unit_Name=@Unit_Name,...,FDATE=@FDATE," with a comma
                // after every pair.
                fstr += string.Format("{0}=@{0},", item);
            }
            // Drops the final comma; getField is never empty, so fstr has at least one character
            // here.
            return fstr.Remove(fstr.Length - 1);
        }

        /// <summary>
        /// A value of 1 inserts and any other value updates; the caller's connection is not
        /// disposed here, and exceptions reach the caller.
        /// </summary>
        public int SaveOrEdit(db_local local, int OneInsertTwoUpdate)
        {
            // Stamped before the parameters are built, so both INSERT and UPDATE store the time of
            // this call.
            FDATE = DateTime.Now;
            string query = "";
            if (OneInsertTwoUpdate == 1)
            {
                query = "INSERT INTO " + TABLE + "(" + this.getField() + ") VALUES (" + this.GetFieldsParam() + ")";
            }
            else
            {
                // Unit_ID is in both SET and WHERE and is set to the value it matched on, so this
                // cannot change a unit's ID.
                query = "UPDATE " + TABLE + " SET " + GetFieldsParamUpdate() + " WHERE Unit_ID = @Unit_ID";
            }

            // Null strings become DBNull so the columns get SQL NULL; Unit_ID is sent typed as
            // Decimal although the property is a string, so it must hold numeric text.
            List<SqlParameter> para = new List<SqlParameter>
            {
                 new SqlParameter(){ParameterName="@Unit_ID",SqlDbType=SqlDbType.Decimal,Value=(object)Unit_ID ?? DBNull.Value},
                 new SqlParameter(){ParameterName="@Unit_Name",SqlDbType=SqlDbType.VarChar,Value=(object)Unit_Name ?? DBNull.Value},
                 new SqlParameter(){ParameterName="@Unit_Desc",SqlDbType=SqlDbType.VarChar,Value=(object)Unit_Desc ?? DBNull.Value},
                 new SqlParameter(){ParameterName="@FDATE",SqlDbType=SqlDbType.DateTime,Value=FDATE},

            };
            return local.ExcuteNonQuery(query, para);
        }

        public bool InsertAndUpdate(string sConstr)
        {
            bool status = false;
            try
            {
                using (db_local local = new db_local(sConstr))
                {
                    // A null Unit_ID is looked up as an empty string; this parameter has no
                    // SqlDbType, so its type follows the string value.
                    DataTable dt = local.GetDataTable("SELECT * FROM " + TABLE
                                              + " WHERE Unit_ID = @Unit_ID ", new List<SqlParameter>
                                              {
                                                  new SqlParameter(){ParameterName="@Unit_ID",Value=Unit_ID ?? ""}
                                              });
                    if (dt.Rows.Count == 0)
                    {
                        if (this.SaveOrEdit(local, 1) > 0)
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
                        if (this.SaveOrEdit(local, 2) > 0)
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

        public bool DELETE(string sConstr)
        {
            bool status = false;
            try
            {
                using (db_local local = new db_local(sConstr))
                {
                    // A delete that removes nothing shows no popup and returns false.
                    if (local.ExcuteNonQuery("DELETE FROM " + TABLE
                        + "  WHERE Unit_ID=@Unit_ID ", new List<SqlParameter>
                        {
                            new SqlParameter(){ParameterName="@Unit_ID",SqlDbType=SqlDbType.Decimal,Value=Unit_ID}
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

        public DataTable LoadData(string sConstr)
        {
            DataTable dt = new DataTable();
            try
            {
                using (db_local local = new db_local(sConstr))
                {
                    dt_load = new DataTable();
                    dt_load = local.GetDataTable("SELECT * FROM " + TABLE + " ORDER BY Unit_ID");
                    dt = dt_load;
                }
            }
            catch (Exception ex)
            {

                cs_accessories.ShowError(ex.Message, TABLE + " : LoadData");
            }
            return dt;
        }
        public void AddDataToCombobox(string sConstr, ComboBox cbb, string DisPlayNameNa)
        {
            try
            {
                // Unit_ID 18 , Unit_Name 250, Unit_Desc 250
                DataTable dt = new DataTable();
                using (db_local local = new db_local(sConstr))
                {
                    // The column name goes straight into the SQL text, so it must name a real
                    // column; DISTINCT removes repeated values.
                    string query_str = "SELECT DISTINCT(" + DisPlayNameNa + ") FROM " + TABLE + " ORDER BY " + DisPlayNameNa + " ";
                    dt = local.GetDataTable(query_str);
                    cbb.DataSource = dt;
                    // Display and value use the same column, so SelectedValue returns the shown
                    // value itself.
                    cbb.DisplayMember = DisPlayNameNa;
                    cbb.ValueMember = DisPlayNameNa;
                    if (cbb.Items.Count > 0)
                    {
                        // Picks the first row, the smallest value after the ORDER BY.
                        cbb.SelectedValue = dt.Rows[0][DisPlayNameNa];
                    }
                }

            }
            catch (Exception ex)
            {

                cs_accessories.ShowError(ex.Message, TABLE + " : AddDataToCombobox");
            }
        }




        public string AutoID()
        {
            string autoid = "";
            try
            {

                DataTable dt = new DataTable();
                // Uses Program.connectionstring instead of a passed-in string, unlike the other
                // methods.
                using (db_local local = new db_local(Program.connectionstring))
                {

                    dt = local.GetDataTable("SELECT MAX(Unit_ID) FROM " + TABLE + " ");
                    // MAX over an empty table gives NULL, whose ToString is "", so the first ID is
                    // "1"; otherwise a max of 7 gives "8". If the query throws, the initial empty
                    // string is returned.
                    if (dt.Rows[0][0].ToString() == "")
                    {
                        autoid = "1";
                    }
                    else
                    {
                        int i = Convert.ToInt32(dt.Rows[0][0].ToString());
                        i++;
                        autoid = i.ToString();
                    }

                }

            }
            catch (Exception ex)
            {

                cs_accessories.ShowError(ex.Message, TABLE + " : AutoID");
            }
            return autoid;
        }

        /// <summary>
        /// Empty; the class holds no connection of its own, and this only lets instances sit in
        /// using blocks.
        /// </summary>
        public void Dispose()
        {

        }


    }
}
