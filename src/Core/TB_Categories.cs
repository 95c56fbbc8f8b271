/*
 * Maps the category table to an object. The properties hold one category, the SQL for create,
 * insert and update is built from a single field list, and each public operation opens its own
 * db_local and reports results through cs_accessories message helpers. Callers set Category_ID and
 * the other properties, then call InsertAndUpdate or DELETE. InsertAndUpdate checks for an
 * existing row by ID and picks insert or update through SaveOrEdit. LoadData keeps its last result
 * in dt_load, AddDataToCombobox binds query results to a ComboBox, and AutoID proposes the next
 * three-digit category number from the current maximum.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace PelmeLio.Core
{
    public class TB_Categories : IDisposable
    {
        /// <summary>
        /// Table name used in every statement and in the context text of messages; changing it
        /// retargets all commands.
        /// </summary>
        public string TABLE { get; set; } = "TB_Categories"; 
        public string Category_ID { get; set; }
        public string Category_Name { get; set; }
        public string Category_Desc { get; set; }
        public DateTime FDATE { get; set; }

        public DataTable dt_load { get; set; }

        /// <summary>
        /// Returns DDL for the table with an identity AID key. Category_ID is an ordinary nullable
        /// column, so the table itself does not keep IDs unique.
        /// </summary>
        public string create()
        {
           return "create table " + TABLE + 
                "(AID decimal(18,0) identity(1,1) not null," +
                "Category_ID varchar(50) null," + 
                "Category_Name varchar(250) null," + 
                "Category_Desc varchar(250) null," + 
                "FDATE datetime null," + 
                "primary key(AID))";

}
        /// <summary>
        /// Single source of the column list for insert and update. AID is left out because the
        /// identity column fills it. Adding a column here needs a matching parameter in SaveOrEdit.
        /// </summary>
        public string getField()
        {
            return "Category_ID,Category_Name,Category_Desc,FDATE";
        }
        public string GetFieldsParam()
        {
            // Example: Category_ID,Category_Name,Category_Desc,FDATE becomes
            // @Category_ID,@Category_Name,@Category_Desc,@FDATE. Each comma gets an @ after it,
            // then one is inserted before the first name.
            return getField().Replace(",", ",@").Insert(0, "@");
        }
        public string GetFieldsParamUpdate()
        {
            // Builds Name=@Name pairs joined by commas and drops the trailing comma, giving
            // Category_ID=@Category_ID,...,FDATE=@FDATE. Category_ID is set to its own value, so
            // the matched row keeps its ID.
            string[] sTemp = getField().Split(',');
            string sFields = string.Empty;
            foreach (string s in sTemp)
            {
                sFields += string.Format("{0}=@{0},",s);
            }
            return sFields.Remove(sFields.Length - 1);
        }
        /// <summary>
        /// Runs an insert when OneInsertTwoUpdate is 1 and an update keyed on Category_ID for any
        /// other value. It returns ExcuteNonQuery's result, which InsertAndUpdate treats as success
        /// when above zero. FDATE is stamped with the current time on both paths before the
        /// parameters are built.
        /// </summary>
        public int SaveOrEdit(db_local local,int OneInsertTwoUpdate)
        {
            FDATE = DateTime.Now;
            string sCmd = "";
            if (OneInsertTwoUpdate == 1) //อินเสิท
            { 
                sCmd = "INSERT INTO " + TABLE + "(" + getField() + ") VALUES (" + GetFieldsParam() + ")";

            }
            else  
            {
                sCmd = "UPDATE " + TABLE + " SET " + GetFieldsParamUpdate() + " WHERE Category_ID = @Category_ID";
            }
            // The same four parameters serve both statements, since each statement references
            // every field.
            return local.ExcuteNonQuery(sCmd, new List<SqlParameter>() 
            {  
                new SqlParameter() { ParameterName = "@Category_ID", SqlDbType = SqlDbType.VarChar, Value = (object)Category_ID ?? DBNull.Value },
                new SqlParameter() { ParameterName = "@Category_Name", SqlDbType = SqlDbType.VarChar, Value = (object)Category_Name ?? DBNull.Value },
                new SqlParameter() { ParameterName = "@Category_Desc", SqlDbType = SqlDbType.VarChar, Value = (object)Category_Desc ?? DBNull.Value },
                new SqlParameter() { ParameterName = "@FDATE", SqlDbType = SqlDbType.DateTime, Value = FDATE } });
        }
        /// <summary>
        /// Saves the current properties: insert when no row has this Category_ID, otherwise update.
        /// Returns true only when the chosen statement reports affected rows; errors are shown and
        /// give false.
        /// </summary>
        public bool InsertAndUpdate(string sConstr)
        {
            bool bOK = false;
            try
            {
                using (db_local _local = new db_local(sConstr))
                {
                    // A null Category_ID is sent as DBNull.Value so the parameter still carries a
                    // value.
                    if (_local.GetDataTable("SELECT * FROM " + TABLE + " WHERE Category_ID = @Category_ID ",
                        new List<SqlParameter>()
                        { new SqlParameter() { ParameterName = "@Category_ID", SqlDbType = SqlDbType.VarChar, Value = (object)Category_ID ?? DBNull.Value } }).Rows.Count == 0)
                    {
                        if (SaveOrEdit(_local, 1) > 0)
                        {
                            cs_accessories.ShowSave_OK(TABLE);
                            bOK = true;
                        }
                        else { cs_accessories.ShowSave_Error(TABLE); bOK = false; }
                    }
                    else
                    {
                        if (SaveOrEdit(_local, 2) > 0)
                        {
                            cs_accessories.ShowUpdate_OK(TABLE);
                            bOK = true;
                        }
                        else { cs_accessories.ShowUpdate_Error(TABLE); bOK = false; }
                    }
                }
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, TABLE + " : InsertAndUpdate");
            }
            return bOK;
        }
        /// <summary>
        /// Deletes every row with the current Category_ID. It returns true and shows a message only
        /// when at least one row was removed; zero rows returns false with no message.
        /// </summary>
        public bool DELETE(string sConstr)
        {
            bool bOK = false;
            try
            {
                using (db_local local = new db_local(sConstr))
                {
                    if (local.ExcuteNonQuery("DELETE FROM " + TABLE + "  WHERE Category_ID=@Category_ID "
                   , new List<SqlParameter>()
                   { new SqlParameter() { ParameterName = "@Category_ID", SqlDbType = SqlDbType.VarChar, Value = Category_ID } }) > 0)

                    {
                        cs_accessories.ShowDelete_OK(TABLE); bOK = true;
                    }
                }
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, TABLE + " : DELETE");
            }
            return bOK;
        }
        /// <summary>
        /// Loads all categories ordered by Category_ID into dt_load and returns the same table
        /// object. On error, the message is shown and the returned table is empty.
        /// </summary>
        public DataTable LoadData(string sConstr)
        {
            DataTable dt = new DataTable();
            try
            {
                using (db_local _local = new db_local(sConstr))
                {
                    dt_load = new DataTable();
                    dt_load = _local.GetDataTable("SELECT * FROM " + TABLE + " ORDER BY Category_ID");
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
        /// Binds the sorted distinct values of one column, using that column as both display and
        /// value. DisPlayNameNa serves as the column name in the query and for both members, so it
        /// must name a column of the table.
        /// </summary>
        public void AddDataToCombobox(string sConstr, ComboBox cbb,string DisPlayNameNa)
        {
            try
            {
                DataTable dt = new DataTable();
                using (db_local _local = new db_local(sConstr))
                {
                    string sqlstr = "SELECT DISTINCT(" + DisPlayNameNa + ") FROM " + TABLE + " ORDER BY " + DisPlayNameNa + " ";
                    dt = _local.GetDataTable(sqlstr);
                    // DataSource is set before the member names, which then refer to columns of
                    // this table.
                    cbb.DataSource = dt;
                    cbb.DisplayMember = DisPlayNameNa; cbb.ValueMember = DisPlayNameNa;
                    cs_accessories.ChangeDataCombobox_Invoke(string.Empty, cbb);
                }
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, TABLE + " : AddDataToCombobox");
            }
        }
        /// <summary>
        /// Binds whole rows sorted by the display column, so the shown text and the selected value
        /// can come from different columns, such as a name shown and its ID returned.
        /// </summary>
        public void AddDataToCombobox(string sConstr, ComboBox cbb, string DisPlayNameNa,string ValuesNameNa)
        {
            try
            {
                DataTable dt = new DataTable();
                using (db_local _local = new db_local(sConstr))
                {
                    string sqlstr = "SELECT * FROM " + TABLE + " ORDER BY " + DisPlayNameNa + " ";
                    dt = _local.GetDataTable(sqlstr);
                    cbb.DataSource = dt;
                    cbb.DisplayMember = DisPlayNameNa; cbb.ValueMember = ValuesNameNa;
                    cs_accessories.ChangeDataCombobox_Invoke(string.Empty, cbb);
                }
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, TABLE + " : AddDataToCombobox");
            }
        }
        /// <summary>
        /// Proposes the next ID from the largest stored Category_ID, padded to at least three
        /// digits: an empty table gives 001, a maximum of 007 gives 008, and 999 gives 1000. It
        /// uses Program.connectionstring instead of a caller-supplied string. On error it shows the
        /// message and returns an empty string.
        /// </summary>
        public string AutoID()
        {
            string sAutoID = "";
            try
            {
                DataTable dt = new DataTable();
                using (db_local _local = new db_local(Program.connectionstring))
                {
                    dt = _local.GetDataTable("SELECT MAX(CAST(Category_ID AS INT)) FROM " + TABLE + " ");
                    if (dt.Rows[0][0].ToString() == "")
                    {
                        sAutoID = "001";
                    }
                    else
                    {
                        int idmax = Convert.ToInt32(dt.Rows[0][0].ToString());
                        idmax++;
                        sAutoID = idmax.ToString("000");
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
        /// Each method opens and disposes its own db_local, so nothing stays open between calls and
        /// there is nothing to release here.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
