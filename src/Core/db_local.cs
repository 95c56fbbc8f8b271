/*
 * One open SQL Server connection for the TB_ classes and forms. The constructor opens it, so a
 * server or database that can't be reached throws at once; each call runs one command on it, and
 * Dispose closes it. Errors are thrown to the caller, which shows them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace PelmeLio.Core
{
    public class db_local : IDisposable
    {
        private readonly SqlConnection conn;

        public db_local(string sConstr)
        {
            conn = new SqlConnection(sConstr);
            conn.Open();
        }

        public int ExcuteNonQuery(string sql)
        {
            return ExcuteNonQuery(sql, new List<SqlParameter>());
        }

        public int ExcuteNonQuery(string sql, List<SqlParameter> parameters)
        {
            using (SqlCommand cmd = NewCommand(sql, parameters))
            {
                try
                {
                    return cmd.ExecuteNonQuery();
                }
                finally
                {
                    cmd.Parameters.Clear();
                }
            }
        }

        public DataTable GetDataTable(string sql)
        {
            return GetDataTable(sql, new List<SqlParameter>());
        }

        public DataTable GetDataTable(string sql, List<SqlParameter> parameters)
        {
            DataTable dt = new DataTable();
            using (SqlCommand cmd = NewCommand(sql, parameters))
            using (SqlDataAdapter da = new SqlDataAdapter(cmd))
            {
                try
                {
                    da.Fill(dt);
                }
                finally
                {
                    // A parameter belongs to one command at a time; releasing them lets the
                    // caller's list be used again.
                    cmd.Parameters.Clear();
                }
            }
            return dt;
        }

        private SqlCommand NewCommand(string sql, List<SqlParameter> parameters)
        {
            SqlCommand cmd = new SqlCommand(sql, conn);
            cmd.Parameters.AddRange(parameters.ToArray());
            return cmd;
        }

        public void Dispose()
        {
            conn.Dispose();
        }
    }
}
