/*
 * Runs a single-day equipment utilization query against fc_equipment_utilization, shows the result
 * page by page in gvData, and exports the full result to Excel. Partial-page AJAX refreshes enter
 * through UpdatePanel1_AJAXRefresh, which routes on the CallbackArgument attribute set on first
 * load, or on the paging control's type. QueryData builds the SELECT from SQLDataString and
 * getSqlCondition, then appends the ORDER BY that sorting keeps in session. It saves the finished
 * SQL in session for the export handler and caches the returned page table for GridView paging and
 * sort-column checks. A query must run before export can work.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text;
using System.Globalization;
using Fenreno.BLL;
using SelteRia.UserControl;
using FenrenoExtendion.Common;
using System.Data.SqlClient;
namespace SelteRia.Report
{
    public partial class EquipmentUtilizationReport : PageBase
    {
        /// <summary>
        /// Rows per page; QueryData resets it from ddltopN on every run.
        /// </summary>
        int pageSize = 10;//分页codes
        private  string userID = "Admin";
        //excel导出
        string fileName = "EquipmentUtilizationReport.xls";
        string fileNameForChart = "EquipmentUtilizationReport.xls";
        //定义分页总页数
        private int TotalPageCount = 0;
        /// <summary>
        /// Filled as an out value by QueryData and used to derive TotalPageCount; both are
        /// recomputed for each query.
        /// </summary>
        private int TotalRecordCount = 0;
        RpsManage rpsManage = new RpsManage();
        DataBaseLayer DBlayer = new DataBaseLayer();
        /// <summary>
        /// ORDER BY clause kept in session so it survives partial postbacks. Only BindgvData sets
        /// it, and QueryData appends it to every later query, including paging and export. It stays
        /// null until a sort is applied, which leaves the SQL unordered.
        /// </summary>
        private string stor
        {
            get { return (string)Session["Query:stor_VIEW"]; }
            set { Session["Query:stor_VIEW"] = value; }
        }
        /// <summary>
        /// Full SQL text of the last query, saved by QueryData so the export handler can run it
        /// again without paging.
        /// </summary>
        private string toExcelSQL
        {
            get { return (string)Session["Query:toExcelSQL"]; }
            set { Session["Query:toExcelSQL"] = value; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            checkUserPermission("EquipmentUtilizationReport.aspx");
            lblFunctionTitle.Text = "Ot-02 各製程機台稼動率查詢(單日)日报 ";
            if (!this.IsPostBack)
            {
                // Session["UserID"] must be set at this point; a missing entry makes ToString
                // throw on first load.
                userID = Session["UserID"].ToString();
                SetControlsCallbackArgument();
                // The "/" in the pattern is the culture's date separator, so the Replace turns
                // dashes into slashes for cultures that use dashes.
                txtDate.Text = DateTime.Now.ToString("yyyy/MM/dd").Replace("-", "/");
            }
        }
        /// <summary>
        /// Ajax通信接口
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            // Each control is tagged with the key that UpdatePanel1_AJAXRefresh switches on to
            // decide what to run.
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
        }
        /// <summary>
        /// Ajax刷新接口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl webControl = null;
            // The paging user control is recognized by its runtime type name and is not a
            // WebControl, so it is handled before the cast; it reloads the page the control now
            // points at.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                onDataTableMovePaged();
                return;
            }
            else
            {
                webControl = (WebControl)sender;
            }
            // An unknown or missing CallbackArgument falls to default and does nothing; the
            // ucPaging case is also a no-op because paging is handled above.
            switch (webControl.Attributes["CallbackArgument"])
            {
                case "ImgBtnQuery"://查询按钮 搜索数据
                    QueryData(0);
                    break;
                case "ddltopN"://每页条数
                    ddltopN_SelectedIndexChanged();
                    break;
                case "ucPaging":
                    break;
                case "ImgBtn_Hide_show":
                    ShowOrHide();
                    break;
                default:
                    break;
            }
        }
        protected void QueryData(int pageIndex)
        {
            try
            {
                // A selection of "*" falls back to 10 rows per page rather than an unlimited
                // count.
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                string sql = SQLDataString();
                if (sql == null)
                    return;
                // The sort clause from session goes last, after the WHERE text.
                sql += stor;
                // Saved before running, so export reuses the same filter and order whatever page
                // is shown.
                toExcelSQL = sql;
                TotalRecordCount = 0;
                DataTable dataTable = rpsManage.QueryLikeCondition(sql, pageIndex, pageSize, out TotalRecordCount);
                // Ceiling division: 23 records at 10 per page give 23 % 10 = 3, so 23 / 10 + 1 = 3
                // pages; 20 records give exactly 2.
                TotalPageCount = TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1;
                // The paging control is bound even when the table is null, so its counters follow
                // the count returned by the query.
                ucPaging.BindUI(gvData.ID, dataTable, pageIndex, TotalRecordCount, TotalPageCount);
                if ((dataTable)!=null)
                {
                    // Cached under this session key for gvData_PageIndexChanging and
                    // IsSortableColumn; a null result leaves the previous table cached.
                    Session["ProStorageReport:gvData"] = dataTable;
                    gvData.DataSource = dataTable;
                    gvData.DataBind();
                }
            }
            catch (Exception ex)
            {
                // Any failure in building, running or binding is shown to the user as an AJAX
                // message instead of propagating.
                WriteClientMessageForAjax(Master.Page, MessageType.Exception, ex.Message);
            }
        }
        #region 生成SQL字符串
        /// <summary>
        /// gvData数据源字符串
        /// </summary>
        /// <returns></returns>
        private string SQLDataString()
        {
            string sql = "";
            if (dateValidator())
            {
                // Total time is truncated to one decimal, and utilization is rounded to one
                // decimal with a percent sign appended in SQL, so the grid receives utilization as
                // text.
                sql = "select trunc(totaltime,1) totaltime,round(utilization,1)||'%' utilization,shift ,eqp_no,eqp_name,t.utilization_date\r\n               from fc_equipment_utilization t ";
                sql +=getSqlCondition();
            }
            return sql;
        }
        private string getSqlCondition()
        {
            StringBuilder whereStr = new StringBuilder();
            
             if ((txtDate.Text!= string.Empty) && (txtDate.Text != null))
             {
                  // The parsed date is written back as yyyy/MM/dd with invariant formatting, so
                  // every input the parser accepts becomes that one text shape for the comparison
                  // with utilization_date.
                  string utilizationDate = Convert.ToDateTime(txtDate.Text).ToString("yyyy/MM/dd", DateTimeFormatInfo.InvariantInfo);
                 // Shift values 1 and 2 each limit the result to one shift literal; any other
                 // value leaves shift unfiltered.
                 if (ddlShift.SelectedValue == "1")
                 {
                     whereStr.Append(" where t.utilization_date='" + utilizationDate + "' and t.shift='日班'");
                 }
                 else if (ddlShift.SelectedValue == "2")
                 {
                     whereStr.Append(" where t.utilization_date='" + utilizationDate + "' and t.shift='夜班'");
                 }
                 else
                 {
                     whereStr.Append(" where t.utilization_date='" + utilizationDate + "'");
                 }
                 if (txtEqpNo.Text != string.Empty)
                 {
                     // Equipment number is a prefix match; quotes are doubled so the entered text
                     // stays inside the SQL string literal.
                     whereStr.AppendFormat(" {0} eqp_no like '{1}%' " + Environment.NewLine, "AND", txtEqpNo.Text.Replace("'", "''"));
                 }
                 // SelectedValue is the first checked item's value, so an empty value means
                 // nothing is checked and no process filter is added.
                 if (cblProcessType.SelectedValue != string.Empty && cblProcessType.SelectedValue != null)
                 {
                     whereStr.Append(" AND ");
                     whereStr.Append("(");
                     // selectedCount decides the prefix of each term: the first checked item gets
                     // none and each later one gets OR, so checking two names yields ( name1 OR
                     // name2 ).
                     int selectedCount = 0;
                     for (int i = 0; i < cblProcessType.Items.Count; i++)
                     {
                         if (cblProcessType.Items[i].Selected == true)
                         {
                             if (cblProcessType.Items[i].Value != "其它")
                             {
                                 whereStr.AppendFormat(" {0} eqp_name like '%{1}%' " + Environment.NewLine, selectedCount > 0 ? "OR" : "", cblProcessType.Items[i].Value);
                                selectedCount++;
                             }
                             if (cblProcessType.Items[i].Value == "其它")
                             {
                                 // The catch-all item matches equipment whose name fits none of
                                 // the five fixed name patterns, and it is ORed in like the
                                 // others.
                                 whereStr.AppendFormat(" {0} (t.eqp_name not like '%黑料射出机' and t.eqp_name not like '%白料射出机' and  t.eqp_name not like '%MTF%' and  t.eqp_name not like '%自动组%' and t.eqp_name not like '%镀镆机') " + Environment.NewLine, selectedCount > 0 ? "OR" : "");
                                 selectedCount++;
                            }
                         }
                     }
                     // The whole group is parenthesized so its ORs do not bind against the
                     // preceding AND conditions.
                     whereStr.Append(")");
                 }
             }
          
           return  whereStr.ToString() ;
        } 
        #endregion

        /// <summary>
        /// 日期校验
        /// </summary>
        /// <returns></returns>
        private bool dateValidator()
        {
            // Quotes are removed before the length test, so input made only of spaces and quotes
            // counts as empty.
            if (txtDate.Text.Trim().Replace("'", "").Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Info, Resources.Message.MustInput, lblDate.Text);
                return false;
            }
            try
            {
                // Parse uses the current culture, and the parsed value is discarded;
                // getSqlCondition converts the text again with Convert.ToDateTime.
                DateTime.Parse(txtDate.Text);
            }
            catch (Exception)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Info, Resources.Message.FormatError, lblDate.Text);
                return false;
            }
            return true;
        }
        /// <summary>
        /// gridview翻页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvData_PageIndexChanging(Object sender, GridViewPageEventArgs e)
        {
            // Built-in GridView paging rebinds the cached table without a new query, whereas
            // ucPaging reruns QueryData.
            gvData.PageIndex = e.NewPageIndex;
            gvData.DataSource = (DataTable)Session["ProStorageReport:gvData"];
            gvData.DataBind();
        }
        //使用自定义分页用户控件方式
        private void onDataTableMovePaged()
        {
            try
            {
                // The paging control holds the target page index; QueryData fetches only that page
                // from the database.
                int pageIndex = ucPaging.PageIndex;
                QueryData(pageIndex);
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(this.Page, MessageType.Exception, ex.Message);
            }
        }
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                DataControlRowType drt = e.Row.RowType;
                // Header, footer and pager rows get no hover scripts.
                if (drt != DataControlRowType.DataRow)
                {
                    return;
                }
                // When a row is data-bound, RowDataBound later sets these same two attribute names
                // again, so its inline color scripts replace these.
                e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
            }
            catch (Exception ex)
            {
                WriteClientMessage(this.Page, MessageType.Exception, ex.Message);
            }
        }
        /// <summary>
        /// 行数据绑定时设置鼠标悬停样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // On hover, the row's current background color is saved in the page-level script
                // variable aa, and on mouse-out it is restored from there.
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
            }
        }

        protected void ImgBtnExportToExcel(Object sender, ImageClickEventArgs e)
        {
            // Export needs a query run earlier in this session; with no saved SQL it only reports
            // that there is nothing to export.
            if ((toExcelSQL == "") || (toExcelSQL == null))
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Info, "没有数据可导出", "");
                return;
            }
            try
            {
                string message = "";
                GridView gridView = gvData;
                // Paging is turned off so every fetched row is rendered into the exported grid,
                // not just one page.
                gridView.AllowPaging = false;
                // The saved SQL runs again in full, so the export shows current data with the last
                // filter and sort, not the cached page table.
                DataTable dataTable = rpsManage.ABClearInOutQueryData(toExcelSQL);
                if (dataTable.Rows.Count == 0)
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Info, "没有数据可导出", "");
                    return;
                }
                gridView.DataSource = dataTable;
                gridView.DataBind();
                // SaveToExcel writes the grid to the response under fileName; its bool result
                // picks the success or failure message.
                if (ExcelUtil.SaveToExcel(fileName, gridView, Response, out message))
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Info, Resources.SelteRiaFace.ExportSuccess);
                }
                else
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Info, Resources.SelteRiaFace.ExportFail);
                }
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Exception, ex.Message);
            }
        }
        #region 删除文件夹中的文件
        /// <summary>
        /// 删除临时文件
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="userID"></param>
        private static void DeleteFolder(string dir, string userID)
        {
            // Deletes only files directly inside dir whose full path contains userID; it does not
            // enter subfolders or remove folders, and any IO error is rethrown to the caller.
            try
            {
                //添加匹配userId
                string[] entries = Directory.GetFileSystemEntries(dir);
                for (int i = 0; i < entries.Length; i++)
                {
                    string fullPath = entries[i];
                    if (!fullPath.Contains(userID))
                    {
                        continue;
                    }
                    // Directory entries fail File.Exists and are skipped.
                    if (File.Exists(fullPath))
                    {
                        FileInfo fi = new FileInfo(fullPath);
                        if (fi.Attributes.ToString().IndexOf("Readonly") != 1)
                        {
                            // Resetting attributes to Normal clears the read-only flag, which
                            // would otherwise make File.Delete fail.
                            fi.Attributes = FileAttributes.Normal;
                        }
                        System.IO.File.Delete(fullPath);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
        protected void ddltopN_SelectedIndexChanged()
        {
            // With "*" the GridView page size stays unchanged, and QueryData falls back to 10 rows
            // for the database page.
            if (ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                pageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }
            // The query restarts at the first page, since the old index may exceed the new page
            // count.
            QueryData(0);
            gvData.Focus();
        }
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string sortExpression = e.SortExpression;
            string sortDirection = "ASC";
            // Clicking the column that is already sorted flips its direction, while a new column
            // starts ascending; column and direction are kept in gvData attributes, which persist
            // through view state.
            if (sortExpression == gvData.Attributes["SortExpression"])
            {
                sortDirection = gvData.Attributes["SortDirection"].ToString() == sortDirection ? "DESC" : "ASC";
            }
            gvData.Attributes["SortExpression"] = sortExpression;
            gvData.Attributes["SortDirection"] = sortDirection;
            BindgvData();
        }
        /// <summary>
        /// 按排序条件重新查询
        /// </summary>
        private void BindgvData()
        {
            string sortExpression = gvData.Attributes["SortExpression"];
            string sortDirection = gvData.Attributes["SortDirection"];
            // The ORDER BY is replaced only when the direction is ASC or DESC and the expression
            // matches a declared sort expression or a column of the cached table; otherwise the
            // previous clause in stor stays in effect.
            if (!(string.IsNullOrEmpty(sortExpression) || string.IsNullOrEmpty(sortDirection))
                && (sortDirection == "ASC" || sortDirection == "DESC")
                && IsSortableColumn(sortExpression))
            {
                stor = (" ORDER BY " + string.Format("{0} {1}", sortExpression, sortDirection));//根据GridView里面的排序表达式及排序方向，对数据排序
            }
            // Queries again at the page the paging control currently shows, so the new order
            // applies without returning to page one.
            QueryData(ucPaging.PageIndex);
        }
        private bool IsSortableColumn(string sortExpression)
        {
            // Declared grid sort expressions are checked first; the cached DataTable covers
            // columns that have no declared field.
            foreach (DataControlField field in gvData.Columns)
            {
                if (field.SortExpression == sortExpression)
                    return true;
            }
            DataTable dataTable = Session["ProStorageReport:gvData"] as DataTable;
            return dataTable != null && dataTable.Columns.Contains(sortExpression);
        }
        protected void ddlSingleNumber_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }
    }
}
