/*
 * Runs report SQL through DataBaseLayer and returns either every row or one page cut from them in
 * memory.
 */
using System.Data;
using FenrenoExtendion.Common;

namespace Fenreno.BLL
{
    /// <summary>
    /// 报表查询
    /// </summary>
    public class RpsManage
    {
        private DataBaseLayer DBlayer = new DataBaseLayer();

        /// <summary>
        /// 分页查询：返回第 pageIndex 页(从 0 起)的数据，totalRecordCount 为全部笔数
        /// </summary>
        public DataTable QueryLikeCondition(string strSql, int pageIndex, int pageSize, out int totalRecordCount)
        {
            DataTable dtAll = DBlayer.ExecuteQuery(strSql);
            totalRecordCount = dtAll.Rows.Count;
            DataTable dt = dtAll.Clone();
            // The whole result is fetched first. Paging then copies rows from pageIndex*pageSize
            // up to the next page start: pageIndex 2 with pageSize 10 over 25 rows gives rows 20
            // to 24, and a page past the end gives an empty table with the same columns.
            for (int i = pageIndex * pageSize; i < totalRecordCount && i < (pageIndex + 1) * pageSize; i++)
            {
                dt.ImportRow(dtAll.Rows[i]);
            }
            return dt;
        }

        /// <summary>
        /// 查询全部数据
        /// </summary>
        public DataTable ABClearInOutQueryData(string strSql)
        {
            return DBlayer.ExecuteQuery(strSql);
        }
    }
}
