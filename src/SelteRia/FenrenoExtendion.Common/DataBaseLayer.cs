/*
 * Runs a SQL string on PostgreSQL through Npgsql after passing it through
 * OracleToPostgreSql.Translate, and returns the rows in a DataTable.
 */
using System.Configuration;
using System.Data;
using Npgsql;
using OracleSql;

namespace FenrenoExtendion.Common
{
    /// <summary>
    /// 数据库访问层
    /// </summary>
    public class DataBaseLayer
    {
        /// <summary>
        /// Read once, when the type is first used, from the "SelteRia" connection string.
        /// </summary>
        private static readonly string connectionString = ConfigurationManager.ConnectionStrings["SelteRia"].ConnectionString;

        /// <summary>
        /// 执行查询，返回结果表
        /// </summary>
        public DataTable ExecuteQuery(string strSql)
        {
            DataTable dt = new DataTable();
            using (NpgsqlConnection conn = new NpgsqlConnection(connectionString))
            using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(OracleToPostgreSql.Translate(strSql), conn))
            {
                // Fill opens and closes the connection itself, so no Open call is needed.
                adapter.Fill(dt);
            }
            return dt;
        }
    }
}
