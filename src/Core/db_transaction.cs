/*
 * A connection with an open transaction, used while the database is set up. getTableName tells
 * whether a table exists. Roblack undoes the transaction; otherwise Dispose commits it and closes
 * the connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace PelmeLio.Core
{
    public class db_transaction : IDisposable
    {
        private readonly SqlConnection conn;
        private readonly SqlTransaction tran;

        public db_transaction(string sConstr)
        {
            conn = new SqlConnection(sConstr);
            conn.Open();
            tran = conn.BeginTransaction();
        }

        /// <summary>
        /// The table's name as the database holds it, or null when there is no such table.
        /// </summary>
        public string getTableName(string sTableName)
        {
            using (SqlCommand cmd = new SqlCommand("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @TABLE_NAME", conn, tran))
            {
                cmd.Parameters.Add(new SqlParameter("@TABLE_NAME", SqlDbType.VarChar) { Value = sTableName });
                object name = cmd.ExecuteScalar();
                return name == null || name == DBNull.Value ? null : name.ToString();
            }
        }

        public void Roblack()
        {
            if (tran.Connection != null)
                tran.Rollback();
        }

        public void Dispose()
        {
            if (tran.Connection != null)
                tran.Commit();
            conn.Dispose();
        }
    }
}
