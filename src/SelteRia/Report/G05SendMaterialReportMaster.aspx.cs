/*
 * Builds a daily material-issue report page that filters the ZZ_G05_SEND_MATERIAL_SUMMARY table by
 * date, shift, work order, product and match code, then shows grouped hourly white and black
 * quantities in a paged grid. Query, page-size, paging and show/hide requests come through a
 * single AJAX refresh handler, which routes to QueryData. QueryData builds its SQL from
 * SQLDataString and getSqlCondition, appends the ORDER BY held in view state, and fetches one
 * page. It also fills grand totals through a second aggregate query that uses the same condition.
 * The last full SQL is kept so the Excel export can rerun it without paging, and sorting rewrites
 * the stored ORDER BY before querying again.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenreno.BLL;
using FenrenoExtendion.Common;
using System.Data;
using System.Globalization;
using System.Text;
using System.IO;

namespace SelteRia.Report
{
    public partial class G05SendMaterialReportMaster : PageBase
    {
        #region 变量定义
        /// <summary>
        /// ORDER BY clause appended to every query, kept in view state so a chosen sort survives
        /// postbacks; SQLDataString fills in an hour-based default when it is empty, and BindgvData
        /// replaces it after a column sort.
        /// </summary>
        private string stor
        {
            get
            {
                return (string)ViewState["G05SendMaterialReportMaster:stor_VIEW"];
            }
            set
            {
                ViewState["G05SendMaterialReportMaster:stor_VIEW"] = value;
            }
        }                                       //生成DataGrid的ORDER BY

        /// <summary>
        /// Full SQL of the last successful query build, ORDER BY included, kept in view state so
        /// the export button can rerun it; export refuses to run while this is null or empty.
        /// </summary>
        private string toExcelSQL
        {
            get
            {
                return (string)ViewState["G05SendMaterialReportMaster:toExcelSQL"];
            }
            set
            {
                ViewState["G05SendMaterialReportMaster:toExcelSQL"] = value;
            }
        }                                      //excel SQL

        /// <summary>
        /// Per-request paging figures written by QueryData and passed to the paging control; they
        /// are not persisted between requests.
        /// </summary>
        private int TotalPageCount = 0;
        private int TotalRecordCount = 0;
        private int pageSize = 10;

        private string userID = "Admin";
        private string fileName = "G05SendMaterialReportMaster.xls";

        private RpsManage rpsManage = new RpsManage();
        private DataBaseLayer DBlayer = new DataBaseLayer();

        #endregion

        #region 初始化页面
        /// <summary>
        /// The permission check runs on every request before any control is filled; first-load
        /// setup only happens when the page is not a postback.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //用户权限控制
            checkUserPermission("G05SendMaterialReportMaster.aspx");

            lblFunctionTitle.Text = "WH-03 G05仓发料日报表";

            if (!IsPostBack)
            {
                this.userID = this.Session["UserID"].ToString();

                SetControlsCallbackArgument();

                getProduct();

                // In a custom format "/" becomes the culture's date separator, so a culture using
                // "-" would give "yyyy-MM-dd"; the Replace turns that back into slashes.
                txtDate.Text = DateTime.Now.ToString("yyyy/MM/dd").Replace("-", "/");
            }
        }
        #endregion

        #region AJAX刷新
        private void SetControlsCallbackArgument()
        {
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddlProduct.Attributes.Add("CallbackArgument", "ddlProduct");
            ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
            this.ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
        }
        /// <summary>
        /// The paging user control is recognised by its runtime type name and always triggers a
        /// page move; every other sender is dispatched on the CallbackArgument attribute set in
        /// SetControlsCallbackArgument, and values with no case, such as "ddlProduct", do nothing.
        /// </summary>
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl wc = null;
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                onDataTableMovePaged();
            }
            else
            {
                wc = (WebControl)sender;
                string callbackArgument = wc.Attributes["CallbackArgument"];
                if (callbackArgument != null)
                {
                    switch (callbackArgument)
                    {
                        case "ImgBtnQuery":
                            QueryData(0);
                            break;
                        case "ddltopN":
                            ddltopN_SelectedIndexChanged();
                            break;
                        case "ucPaging":
                            break;
                        case "ImgBtn_Hide_show":
                            base.ShowOrHide();
                            break;
                    }
                }
            }
        }
        #endregion

        #region 查询
        /// <summary>
        /// 查詢數據
        /// </summary>
        /// <param name="pageIndex"></param>
        protected void QueryData(int pageIndex)
        {
            try
            {
                // "*" in the page-size list has no number, so it falls back to 10 rows per page
                // here.
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);

                // SQLDataString has to run before stor is read, because it sets the default ORDER
                // BY when none is stored; a null result means validation already showed a message.
                string sql = SQLDataString();
                if (sql == null) return;

                sql += stor;
                toExcelSQL = sql;

                //界面呈现
                TotalRecordCount = 0;
                DataTable dt = rpsManage.QueryLikeCondition(sql, pageIndex, pageSize, out TotalRecordCount);

                // Rounds up to whole pages: 25 records at 10 per page gives 25 % 10 = 5, so 25 /
                // 10 + 1 = 3 pages; 20 records gives exactly 2.
                TotalPageCount = TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1;

                ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);

                if (dt != null && dt.Rows.Count > 0)
                {
                    // The fetched page is cached in session so gvData_PageIndexChanging can rebind
                    // without a new query.
                    Session["G05SendMaterialReportMaster:gvData"] = dt;

                    gvData.DataSource = dt;
                    gvData.DataBind();

                    // The totals come from a separate query over the whole filtered range, not
                    // from the rows of the current page.
                    int[] totalCount = getTotalCount();
                    lblWhiteQty.Text = string.Format("{0:#,##0}", totalCount[0]);
                    lblBlackQty.Text = string.Format("{0:#,##0}", totalCount[1]);
                }
                else {
                    // With no rows the totals are reset to zero and the grid is not rebound.
                    lblWhiteQty.Text = "0";
                    lblBlackQty.Text = "0";
                }
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }

        //get the searching condition from interface--the first start
        private string SQLDataString()
        {
            if (txtDate.Text.Trim().Replace("'", "").Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Waring, Resources.Message.MustInput, lblDate.Text);
                return null;
            }

            try
            {
                DateTime.Parse(txtDate.Text);
            }
            catch (Exception)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Waring, Resources.Message.FormatError, lblDate.Text);
                return null;
            }

            string strSql = string.Empty;

            // Rows are grouped per hour, work order, product and match code; hours "08" to "19"
            // are labelled as the day shift and all other hours as the night shift, compared as
            // two-digit strings.
            strSql = @"SELECT TO_CHAR(A.CREATE_DATE,'YYYY-MM-DD HH24') CREATE_DATE,
                        A.WO WO,
                        (CASE WHEN (TO_CHAR(A.CREATE_DATE,'HH24')>'07' AND TO_CHAR(A.CREATE_DATE,'HH24')<'20') THEN '日班' ELSE '夜班' END) SHIFT,
                        A.PRODUCT PRODUCT,
                        A.MATCHCODE MATCHCODE,
                        SUM(A.WHITE_QTY) WHITE_QTY,
                        SUM(A.BLACK_QTY) BLACK_QTY
                        FROM ZZ_G05_SEND_MATERIAL_SUMMARY A      
                ";

            string strCondition = getSqlCondition();

            // The base SELECT has no WHERE of its own, so the condition keeps its leading WHERE
            // here.
            if (strSql.IndexOf("WHERE") > 0)//如果有where后面的另外的条件
            {
                strCondition = strCondition.Replace("WHERE", "AND");
            }

            strSql += strCondition;

            strSql += @"GROUP BY TO_CHAR(A.CREATE_DATE,'YYYY-MM-DD HH24'),A.PRODUCT,A.MATCHCODE,A.WO,(CASE WHEN (TO_CHAR(A.CREATE_DATE,'HH24')>'07' AND TO_CHAR(A.CREATE_DATE,'HH24')<'20') THEN '日班' ELSE '夜班' END)";

            if (stor == "" || stor == null)//如果没有排序
                stor = " ORDER BY TO_CHAR(A.CREATE_DATE,'YYYY-MM-DD HH24') ";

            return strSql;
        }

        /// <summary>
        /// get the searching condition from interface
        /// </summary>
        /// <returns></returns>
        private string getSqlCondition()
        {
            StringBuilder strCondition = new StringBuilder();
            string startDate = string.Empty;
            string endDate = string.Empty;

            string preCreateDate;
            // The previous calendar day is needed because the night-shift and all-day windows
            // start at 20:00 on the day before the selected date.
            DateTime predate = Convert.ToDateTime(txtDate.Text);
            predate = predate.AddDays(-1);
            preCreateDate = predate.ToString("yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo);

            if (txtDate.Text != string.Empty && txtDate.Text != null)
            {
                if (ddlProduct.SelectedValue != string.Empty && ddlProduct.SelectedValue != null)
                {
                    // The product value has single quotes doubled, whereas the work order and
                    // match code below have them removed and are matched as prefixes with LIKE.
                    strCondition.AppendFormat(" {0} A.PRODUCT = '{1}' " + Environment.NewLine, strCondition.Length > 0 ? "AND" : "WHERE", ddlProduct.SelectedValue.Replace("'", "''"));
                }

                if (txtWO.Text != string.Empty && txtWO.Text != null)
                {
                    string wo = txtWO.Text.Trim().Replace("'", "");
                    strCondition.AppendFormat(" {0} A.WO LIKE '{1}%' " + Environment.NewLine, strCondition.Length > 0 ? "AND" : "WHERE", wo);
                }

                if (txtMatchCode.Text != string.Empty && txtMatchCode.Text != null)
                {
                    string matchcode = txtMatchCode.Text.Trim().Replace("'", "");
                    strCondition.AppendFormat(" {0} A.MATCHCODE LIKE '{1}%' " + Environment.NewLine, strCondition.Length > 0 ? "AND" : "WHERE", matchcode);
                }

                // For a selected date D: shift "1" covers D 08:00:00 up to D 20:00:00, shift "2"
                // covers D-1 20:00:00 up to D 08:00:00, and any other value covers D-1 20:00:00 up
                // to D 20:00:00.
                if (ddlShift.SelectedValue == "1") // 08:00~最新20:00
                {
                    startDate = txtDate.Text + " 08:00:00";
                    endDate = txtDate.Text + " 20:00:00";
                }
                else if (ddlShift.SelectedValue == "2")  // 20:00~隔天08:00
                {
                    startDate = preCreateDate + " 20:00:00";
                    endDate = txtDate.Text + " 08:00:00";
                }
                else // 前一晚20:00~最新20:00
                {
                    startDate = preCreateDate + " 20:00:00";
                    endDate = txtDate.Text + " 20:00:00";
                }

                // The time window is only added when a shift value is set; with an empty value the
                // query has no date range at all, even though one was computed.
                if (ddlShift.SelectedValue != string.Empty && ddlShift.SelectedValue != null)
                {
                    // The lower bound is inclusive and the upper bound exclusive, so a record
                    // stamped exactly 20:00:00 falls into the window that starts then.
                    strCondition.AppendFormat(" {0} A.CREATE_DATE >= TO_DATE('{1}','YYYY-MM-DD HH24:MI:SS') " + Environment.NewLine, strCondition.Length > 0 ? "AND" : "WHERE", startDate);
                    strCondition.AppendFormat(" {0} A.CREATE_DATE < TO_DATE('{1}','YYYY-MM-DD HH24:MI:SS')  " + Environment.NewLine, strCondition.Length > 0 ? "AND" : "WHERE", endDate);
                }
            }

            return strCondition.ToString();
        }

        /// <summary>
        /// Rebinds from the session copy made by QueryData, so it shows only the rows of the last
        /// fetched page.
        /// </summary>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            this.gvData.PageIndex = e.NewPageIndex;
            this.gvData.DataSource = (DataTable)Session["G05SendMaterialReportMaster:gvData"];
            this.gvData.DataBind();
        }
        #endregion

        #region 頁碼移動
        /// <summary>
        /// Reads the page index the paging control now holds and reruns the query for that page
        /// with the current filters and sort.
        /// </summary>
        private void onDataTableMovePaged()
        {
            try
            {
                int pageIndex = ucPaging.PageIndex;
                QueryData(pageIndex);
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(this.Page, MessageType.Error, ex.Message);
            }
        }
        #endregion

        #region gvData 事件(RowCreated,RowDataBound)
        /// <summary>
        /// Hover script is attached only to data rows; header, footer and pager rows are skipped.
        /// </summary>
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                DataControlRowType dctRowType = e.Row.RowType;

                if (dctRowType != DataControlRowType.DataRow) return;

                // Dynamically assign CSS styles to the row for changing color effect.
                // Setting the border on MouseEnter. 
                e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");

                // Initializing MouseLeave to the OldCSS style. 
                e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
            }
            catch (Exception ex)
            {
                this.WriteClientMessage(this.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// For rows that get data-bound, this runs after RowCreated, and adding the same attribute
        /// keys replaces the handlers set there with an inline colour swap that saves the old
        /// background in a script variable.
        /// </summary>
        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
            }
        }

        #endregion

        #region 導出EXCEL
        /// <summary>
        /// 导出Excel文件
        /// </summary>
        protected void ImgBtnExportToExcel(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (toExcelSQL == "" || toExcelSQL == null)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Waring, "没有数据可导出", "");
                return;
            }

            try
            {
                string message = "";

                GridView gv = this.gvData;
                gv.AllowPaging = false;

                DataTable dt = rpsManage.ABClearInOutQueryData(toExcelSQL);//这个部分用到的时候调用到数据库

                // An empty result stops the export before the grid is rebound, so the page keeps
                // what it was showing.
                if (dt.Rows.Count == 0)
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Waring, "没有数据可导出", "");
                    return;
                }

                gv.DataSource = dt;
                gv.DataBind();

                //-------导出excel-------------------------
                if (ExcelUtil.SaveToExcel(fileName, gv, Response, out message))
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Waring, Resources.SelteRiaFace.ExportSuccess);
                }
                else
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Waring, Resources.SelteRiaFace.ExportFail);
                }
                //-------导出excel-------------------------

            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// 删除生成的Excel文件
        /// </summary>
        /// <param name="dir"></param>
        private static void DeleteFolder(string dir, string userID)
        {
            try
            {
                //返回是目录中的文件和目录的名称数组
                string[] entries = Directory.GetFileSystemEntries(dir);

                for (int i = 0; i < entries.Length; i++)
                {
                    string file = entries[i];

                    if (!file.Contains(userID)) continue;

                    //判断file是文件还是文件夹
                    if (File.Exists(file))//是文件
                    {
                        FileInfo fileinfo = new FileInfo(file);
                        //去除文件的只读属性
                        if (fileinfo.Attributes.ToString().IndexOf("Readonly") != 1)
                        {
                            fileinfo.Attributes = FileAttributes.Normal;
                        }
                        File.Delete(file);//如果是文件则删除
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region 頂數量下拉改變索引執行方法
        /// <summary>
        /// Changes the grid's page size only for numeric choices, then queries again from the first
        /// page; QueryData reads the list again, so "*" ends up as 10 rows.
        /// </summary>
        protected void ddltopN_SelectedIndexChanged()
        {
            if (ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                pageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }

            QueryData(0);
            this.gvData.Focus();
        }

        #endregion

        #region gvData 排序
        /// <summary>
        /// Clicking the same column twice flips between ASC and DESC, and a new column always
        /// starts at ASC; the column and direction are kept in the grid's attributes for
        /// BindgvData.
        /// </summary>
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string sortByExpression = e.SortExpression;//获取用户点击列的sortexpression
            string sortDirection = "ASC";//默认排序方向
            if (sortByExpression == gvData.Attributes["SortExpression"])//如果两次点击的列相同
            {
                sortDirection = (gvData.Attributes["SortDirection"].ToString() == sortDirection) ? "DESC" : "ASC";//改变排序方向
            }

            gvData.Attributes["SortExpression"] = sortByExpression;//保存此次的SortExpression
            gvData.Attributes["SortDirection"] = sortDirection;//保存此次的SortDirection
            BindgvData();//重新绑定gvData
        }

        /// <summary>
        /// 重新绑定gvData
        /// </summary>
        private void BindgvData()
        {
            string sortExpression = gvData.Attributes["SortExpression"];
            string sortDirection = gvData.Attributes["SortDirection"];

            // The ORDER BY is only replaced when both the column and the direction are present;
            // otherwise the stored sort stays as it is.
            if (!(string.IsNullOrEmpty(sortExpression) || string.IsNullOrEmpty(sortDirection)))
            {
                stor = " ORDER BY " + string.Format("{0} {1}", sortExpression, sortDirection);
            }

            // The query reruns at the page the paging control is on, so the new sort is applied
            // without going back to the first page.
            QueryData(ucPaging.PageIndex);
        }
        #endregion

        /// <summary>
        /// get the result
        /// </summary>
        /// <returns>result</returns>
        private DataTable getResult(string sql)
        {
            return DBlayer.ExecuteQuery(sql);
        }

        /// <summary>
        /// Returns the white and black quantity totals as a two-element array, index 0 for white
        /// and 1 for black, both 0 when the query returns nothing.
        /// </summary>
        private int[] getTotalCount()
        {
            string sql = string.Empty;
            int WHITE = 0;
            int BLACK = 0;
            int[] totalCount = new int[2];

            // NVL makes the sums 0 instead of NULL when no row matches, so the int.Parse calls
            // below get a number.
            sql += @"SELECT NVL(SUM(A.WHITE_QTY),0) WHITE_QTY,
                        NVL(SUM(A.BLACK_QTY),0) BLACK_QTY 
                        FROM ZZ_G05_SEND_MATERIAL_SUMMARY A";

            // Uses the same condition as the grid query, so the totals cover the same product,
            // work order, match code and time window.
            string strCondition = getSqlCondition();

            if (sql.IndexOf("WHERE") > 0)//如果有where后面的另外的条件
            {
                strCondition = strCondition.Replace("WHERE", "AND");
            }

            sql += strCondition;

            DataTable dtCounts = getResult(sql);

            if (dtCounts != null && dtCounts.Rows.Count > 0)
            {
                WHITE = int.Parse(dtCounts.Rows[0]["WHITE_QTY"].ToString());
                BLACK = int.Parse(dtCounts.Rows[0]["BLACK_QTY"].ToString());
            }

            totalCount[0] = WHITE;
            totalCount[1] = BLACK;

            return totalCount;
        }

        /// <summary>
        /// Fills the product list from the category table, using the category number as the shown
        /// text and the category name as the value that getSqlCondition compares with A.PRODUCT.
        /// </summary>
        private void getProduct()
        {
            ddlProduct.Items.Clear();

            string sSql = " SELECT PARTNO_CATEGORY_NO,PARTNO_CATEGORY_NAME FROM ZZ_PARTNO_CATEGORY ";

            DataTable dt = DBlayer.ExecuteQuery(sSql);

            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ListItem li = new ListItem();
                    li.Text = dt.Rows[i]["PARTNO_CATEGORY_NO"].ToString();
                    li.Value = dt.Rows[i]["PARTNO_CATEGORY_NAME"].ToString();
                    ddlProduct.Items.Add(li);
                }
            }

            // The blank first item is added after loading, so choosing it sends an empty value and
            // no product filter is applied.
            ddlProduct.Items.Insert(0, new ListItem("", ""));
        }
    }
}
