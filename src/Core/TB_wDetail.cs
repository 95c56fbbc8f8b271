/*
 * Maps one detail line of a bill (product, quantity, weights, price and amount) to properties and
 * writes it through db_local. getField lists every column except AID, and GetFieldsParam and
 * GetFieldsParamUpdate turn it into the INSERT values list and the UPDATE SET list, so it must
 * match the parameter names in Insert and Update. InsertAndUpdate uses AID to choose between
 * Insert and Update, while DELETE, DeleteByBillNo and GetMaxSeq_ID work by Bill_No, with Seq_ID
 * numbering lines within one bill. GetMaxSeq_ID returns the next free Seq_ID for a given bill.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace PelmeLio.Core
{
    public class TB_wDetail : IDisposable
    {
        /// <summary>
        /// Identity key assigned by the database; it is 0 on a new object, which sends
        /// InsertAndUpdate to Insert.
        /// </summary>
        public decimal AID { get; set; }
        public string Bill_No { get; set; }
        public int Seq_ID { get; set; }
        public string Pro_ID { get; set; }
        public string Pro_Name { get; set; }
        public decimal Qty { get; set; }
        public decimal Weight_gross { get; set; }
        public decimal Weight_tare { get; set; }
        public decimal Weight_Net { get; set; }
        public string Unit_Name { get; set; }
        public decimal Price { get; set; }
        public decimal Amount { get; set; }
        public string Price_table { get; set; }
        public string desc_1 { get; set; }
        public string desc_2 { get; set; }
        public string desc_3 { get; set; }
        public DateTime FDATE { get; set; }
        /// <summary>
        /// Insert always sets this to 0; Update writes whatever the caller put here.
        /// </summary>
        public int isDel { get; set; }

        public string TABLE { get; set; } = "TB_wDetail";
        public string create()
        {
            // Apart from AID, Bill_No is the only NOT NULL column, so every insert and update
            // needs a Bill_No value.
            return "CREATE TABLE " + TABLE + "(AID decimal(18,0) identity(1,1) not null," +
                   "Bill_No varchar(50) not null,Seq_ID int null,Pro_ID varchar(50) null,Pro_Name varchar(250) null," +
                   "Qty decimal(18,2) null,Weight_gross decimal(18,2) null,Weight_tare decimal(18,2) null," +
                   "Weight_Net decimal(18,2) null,Unit_Name varchar(50) null,Price decimal(18,2) null," +
                   "Amount decimal(18,2) null,Price_table varchar(50) null,desc_1 varchar(250) null,desc_2 varchar(250) null,desc_3 varchar(250) null," +
                   "FDATE datetime null,isDel int null default(0),primary key(AID))";
        }
        public string getField()
        {
            return "Bill_No,Seq_ID,Pro_ID,Pro_Name,Qty,Weight_gross,Weight_tare,Weight_Net,Unit_Name,Price,Amount,Price_table,desc_1,desc_2,desc_3,FDATE,isDel";
        }
        public string GetFieldsParam()
        {
            // Prefixes each name, turning "Bill_No,Seq_ID,...,isDel" into
            // "@Bill_No,@Seq_ID,...,@isDel".
            return "@" + this.getField().Replace(",", ",@");
        }
        public string GetFieldsParamUpdate()
        {
            string[] f = getField().Split(',');
            string result = "";
            foreach (var item in f)
            {
                // Builds "Bill_No=@Bill_No,Seq_ID=@Seq_ID,...,isDel=@isDel," before TrimEnd
                // removes the final comma.
                result += $"{item}=@{item},";
            }
            return result.TrimEnd(',');
        }

        /// <summary>
        /// Uses the caller's connection and lets exceptions reach the caller; AID is left to the
        /// identity column.
        /// </summary>
        public int Insert(db_local local)
        {
            // Stamps the current time and clears isDel, overwriting whatever the caller set.
            FDATE = DateTime.Now;
            isDel = 0;
            string query = "INSERT INTO " + TABLE + "(" + this.getField() + ") VALUES(" + this.GetFieldsParam() + ")";
            // Parameter types are inferred from the .NET values; nullable strings become DBNull,
            // while Bill_No is passed as it stands.
            return local.ExcuteNonQuery(query, new List<SqlParameter>
        {
            new SqlParameter("@Bill_No", Bill_No),
            new SqlParameter("@Seq_ID", Seq_ID),
            new SqlParameter("@Pro_ID", Pro_ID ?? (object)DBNull.Value),
            new SqlParameter("@Pro_Name", Pro_Name ?? (object)DBNull.Value),
            new SqlParameter("@Qty", Qty),
            new SqlParameter("@Weight_gross", Weight_gross),
            new SqlParameter("@Weight_tare", Weight_tare),
            new SqlParameter("@Weight_Net", Weight_Net),
            new SqlParameter("@Unit_Name", Unit_Name ?? (object)DBNull.Value),
            new SqlParameter("@Price", Price),
            new SqlParameter("@Amount", Amount),
            new SqlParameter("@Price_table", Price_table ?? (object)DBNull.Value),
            new SqlParameter("@desc_1", desc_1 ?? (object)DBNull.Value),
            new SqlParameter("@desc_2", desc_2 ?? (object)DBNull.Value),
            new SqlParameter("@desc_3", desc_3 ?? (object)DBNull.Value),
            new SqlParameter("@FDATE", FDATE),
            new SqlParameter("@isDel", isDel)
        });
        }

        /// <summary>
        /// Unlike Insert, this neither stamps FDATE nor resets isDel, so the row gets whatever
        /// values the object holds.
        /// </summary>
        public int Update(db_local local)
        {
            // Matches by AID and rewrites every column in getField, including Bill_No and Seq_ID.
            string query = "UPDATE " + TABLE + " SET " + GetFieldsParamUpdate() + " WHERE AID=@AID";
            return local.ExcuteNonQuery(query, new List<SqlParameter>
        {
            new SqlParameter("@AID", AID),
            new SqlParameter("@Bill_No", Bill_No),
            new SqlParameter("@Seq_ID", Seq_ID),
            new SqlParameter("@Pro_ID", Pro_ID ?? (object)DBNull.Value),
            new SqlParameter("@Pro_Name", Pro_Name ?? (object)DBNull.Value),
            new SqlParameter("@Qty", Qty),
            new SqlParameter("@Weight_gross", Weight_gross),
            new SqlParameter("@Weight_tare", Weight_tare),
            new SqlParameter("@Weight_Net", Weight_Net),
            new SqlParameter("@Unit_Name", Unit_Name ?? (object)DBNull.Value),
            new SqlParameter("@Price", Price),
            new SqlParameter("@Amount", Amount),
            new SqlParameter("@Price_table", Price_table ?? (object)DBNull.Value),
            new SqlParameter("@desc_1", desc_1 ?? (object)DBNull.Value),
            new SqlParameter("@desc_2", desc_2 ?? (object)DBNull.Value),
            new SqlParameter("@desc_3", desc_3 ?? (object)DBNull.Value),
            new SqlParameter("@FDATE", FDATE),
            new SqlParameter("@isDel", isDel)
        });
        }


        public bool InsertAndUpdate(string sConstr)
        {
            bool stat = false;
            try
            {
                using (db_local local = new db_local(sConstr))
                {
                    // AID is written into the SQL text; a new object with AID 0 matches no row
                    // because the identity starts at 1, so it is inserted.
                    var dt = local.GetDataTable($"SELECT * FROM {TABLE} WHERE AID={AID}");
                    if (dt.Rows.Count == 0)
                    {
                        stat = Insert(local) > 0;
                        if (stat) cs_accessories.ShowSave_OK(TABLE);
                        else cs_accessories.ShowSave_Error(TABLE);
                    }
                    else
                    {
                        stat = Update(local) > 0;
                        if (stat) cs_accessories.ShowUpdate_OK(TABLE);
                        else cs_accessories.ShowUpdate_Error(TABLE);
                    }
                }
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, TABLE + " : InsertAndUpdate");
            }
            return stat;
        }

        public bool DELETE(string sConstr)
        {
            bool stat = false;
            try
            {
                using (var local = new db_local(sConstr))
                {
                    // Removes one line by bill and sequence rather than by AID; when nothing is
                    // deleted the delete-error popup appears.
                    string q = "DELETE FROM " + TABLE + " WHERE Bill_No=@Bill_No AND Seq_ID=@Seq_ID";
                    if (local.ExcuteNonQuery(q, new List<SqlParameter>
                {
                    new SqlParameter("@Bill_No", Bill_No),
                    new SqlParameter("@Seq_ID", Seq_ID)
                }) > 0)
                    {
                        cs_accessories.ShowDelete_OK(TABLE);
                        stat = true;
                    }
                    else
                    {
                        cs_accessories.ShowDelete_Error(TABLE);
                    }
                }
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, TABLE + " : DELETE");
            }
            return stat;
        }
        public bool DeleteByBillNo(string sConstr)
        {
            bool stat = false;
            try
            {
                using (var local = new db_local(sConstr))
                {
                    string q = "DELETE FROM " + TABLE + " WHERE Bill_No=@Bill_No";
                    // The >= 0 test counts a bill with no lines as success; no popup is shown on
                    // success, only on an exception.
                    stat = local.ExcuteNonQuery(q, new List<SqlParameter>
            {
                new SqlParameter("@Bill_No", SqlDbType.VarChar) { Value = Bill_No }
            }) >= 0;
                }
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, TABLE + " : DeleteByBillNo");
            }
            return stat;
        }
        /// <summary>
        /// Uses the billNo argument, not the Bill_No property.
        /// </summary>
        public int GetMaxSeq_ID(string sConstr, string billNo)
        {
            int result = 1;
            try
            {
                using (var local = new db_local(sConstr))
                {
                    string q = "SELECT MAX(Seq_ID) FROM " + TABLE + " WHERE Bill_No=@Bill_No";
                    var dt = local.GetDataTable(q, new List<SqlParameter>
            {
                new SqlParameter("@Bill_No", SqlDbType.VarChar) { Value = billNo }
            });
                    if (dt.Rows.Count > 0 && dt.Rows[0][0] != DBNull.Value)
                    {
                        result = Convert.ToInt32(dt.Rows[0][0]) + 1;
                    }
                    else
                    {
                        result = 1;
                    }
                }
            }
            catch (Exception ex)
            {
                // On error the popup appears and the initial 1 is returned.
                cs_accessories.ShowError(ex.Message, TABLE + " : GetMaxSeq_ID");
            }
            return result;
        }

        /// <summary>
        /// Empty; nothing is held that needs releasing.
        /// </summary>
        public void Dispose() { }
    }
}
