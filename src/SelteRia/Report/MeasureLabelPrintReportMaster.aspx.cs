/*
 * Serves a report page that lists measurement-label print records from ZZ_MEASURE_LABEL, filtered
 * by a required date range and optional part number, measure type, area, equipment, P number, mold
 * type and print user, with paging, column sorting and Excel export. On the first request it fills
 * the part and area dropdowns and defaults the dates to today and tomorrow. Later clicks arrive
 * through UpdatePanel1_AJAXRefresh, which dispatches on the CallbackArgument attribute set in
 * SetControlsCallbackArgument or on the paging control's type. QueryData is the central path:
 * SQLDataString validates the dates and joins the base SELECT with getSqlCondition's clauses, then
 * the ORDER BY kept in view state is appended. The finished SQL is saved in view state so the
 * export can re-run it without paging. Sorting and page-size changes only rewrite that state and
 * then call QueryData again.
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
using Fenreno.BLL;
using SelteRia.UserControl;
using FenrenoExtendion.Common;


namespace SelteRia.Report
{
    public partial class MeasureLabelPrintReportMaster : PageBase
    {
        /// <summary>
        /// gridview 每頁顯示筆數
        /// </summary>
        private int pageSize = 10;
        /// <summary>
        /// totalPageCount：最大顯示之總頁數
        /// totalRecordCount：最大顯示之總記數
        /// </summary>
        private int TotalPageCount;
        /// <summary>
        /// Filled through the out parameter of rpsManage.QueryLikeCondition in QueryData and used
        /// to compute TotalPageCount.
        /// </summary>
        private int TotalRecordCount;
        //define user object
        private string userID = "Admin";
        /// <summary>
        /// Name handed to ExcelUtil.SaveToExcel for the exported workbook.
        /// </summary>
        private string fileName = "MeasureLabelPrintReportMaster.xls";
        /// <summary>
        /// Runs both the paged grid query and the unpaged export query.
        /// </summary>
        private RpsManage rpsManage = new RpsManage();
        /// <summary>
        /// Runs the lookup queries that fill the part, area and equipment dropdowns.
        /// </summary>
        private DataBaseLayer DBlayer = new DataBaseLayer();

        /// <summary>
        /// gridview欄位Sorting
        /// </summary>
        private string stor
        {
            get
            {
                // Holds a complete ORDER BY clause with a leading space, or null until the first
                // query or sort sets it.
                return (string)ViewState["MeasureLabelPrintReportMaster:stor_VIEW"];
            }
            set { ViewState["MeasureLabelPrintReportMaster:stor_VIEW"] = value; }
        }
        /// <summary>
        /// toExcelSQL：調用toExcel功能時，將此級狀態變數值轉做sql語法調用
        /// </summary>
        private string toExcelSQL
        {
            get
            {
                // Null until a query passes date validation, which is how the export detects that
                // there is nothing to export yet.
                return (string)ViewState["MeasureLabelPrintReportMaster:toExcelSQL"];
            }
            set
            {
                ViewState["MeasureLabelPrintReportMaster:toExcelSQL"] = value;
            }
        }
        /// <summary>
        /// 頁面加載事件(流程、數據展示、界面編碼)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            //權限認證
            checkUserPermission("MeasureLabelPrintReportMaster.aspx");
            lblFunctionTitle.Text = "量测标签打印明细查询";
            // Dropdowns and default dates are set only on the first request, so later postbacks
            // keep the user's selections restored from view state.
            if (!IsPostBack)
            {
                // Session["UserID"] must be set before the page loads; a missing value makes
                // ToString throw here.
                userID = Session["UserID"].ToString();
                SetControlsCallbackArgument();
                getProduct();
                getAreaName();
                // In a custom format, '/' stands for the culture's date separator, so the Replace
                // normalises it to slashes to match the 'YYYY/MM/DD' text that getSqlCondition
                // compares against.
                txtStartDate.Text = DateTime.Now.ToString("yyyy/MM/dd").Replace("-", "/");
                // The end date defaults to tomorrow, and the end filter uses <=, so the default
                // range covers all of today and tomorrow.
                txtEndDate.Text = DateTime.Now.AddDays(1).ToString("yyyy/MM/dd").Replace("-", "/");
            }
        }
        /// <summary>
        /// 獲取頁面楓控件屬性，方便AJax機制調用
        /// </summary>
        private void SetControlsCallbackArgument() {
            // 為Button、gridview分頁控件設屬性;
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            // These values are the keys the switch in UpdatePanel1_AJAXRefresh reads to decide
            // what to run.
            ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
        }
        /// <summary>
        /// AJax事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl controlSource = null;
            // The paging user control is recognised by its runtime type name and re-queries at its
            // own page index. Every other sender is cast to WebControl and routed by its
            // CallbackArgument.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                onDataTableMovePaged();
            }
            else
            {
                controlSource = (WebControl)sender;
                switch (controlSource.Attributes["CallbackArgument"])
                {
                    // A new search always restarts at the first page.
                    case "ImgBtnQuery": QueryData(0);
                        break;
                    case "ddltopN": ddltopN_SelectedIndexChanged();
                        break;
                    // Matches the attribute on ucPaging but does nothing, because paging requests
                    // are handled by the type check above.
                    case "ucPaging":
                        break;
                    case "ImgBtn_Hide_show": ShowOrHide();
                        break;
                }
            }
        }
        /// <summary>
        /// QueryData(資料查詢展示功能主體模塊)
        /// 查詢條件處理、查詢數據處理、查詢結果處理
        /// </summary>
        /// <param name="pageIndex"></param>
        protected void QueryData(int pageIndex)
        {
            try
            {
                // "*" falls back to 10 rows per page; any other value, such as "20", becomes the
                // page size.
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                String SQLString = SQLDataString();
                // Null means SQLDataString already showed a validation message, so the grid and
                // saved SQL are left as they were.
                if (SQLString == null) return;
                // Must come after SQLDataString, which sets the default ORDER BY on the first
                // query.
                SQLString += stor;
                // Saved before execution so the export repeats exactly these filters and this
                // ordering.
                toExcelSQL = SQLString;
                TotalRecordCount = 0;

                //查詢數據
                DataTable dt = rpsManage.QueryLikeCondition(SQLString, pageIndex, pageSize, out TotalRecordCount);
                //計算一共有多少页
                TotalPageCount = TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1;
                //將查詢條數結果展示到頁面中
                ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);
                //有記錄添加到GRIDVIEW
                if (dt != null && dt.Rows.Count > 0)
                {
                    // This copy feeds gvData_PageIndexChanging, which rebinds without querying
                    // again.
                    Session["MeasureLabelPrintReportMaster:gvData"] = dt;  //Session 其值用來保持Grid中的資料
                    gvData.DataSource = dt;
                    gvData.DataBind();
                }
            }
            catch (Exception exc)
            {
                // 異常處理
                WriteClientMessageForAjax(Master.Page, MessageType.OperationFailed, exc.Message);
            }
        }
        /// <summary>
        /// SQLDataString--查詢條件拼分
        /// </summary>
        /// <returns></returns>
        private string SQLDataString()
        {
            // Trim runs before quotes are removed, so an entry of only quotes, such as '', counts
            // as empty.
            if (txtStartDate.Text.Trim().Replace("'", "").Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.ValidateInput, Resources.Message.MustInput, lblStartDate.Text);  //当日开始日期不能为空
                return null;
            }
            else
            {
                try
                {
                    // The parse only checks the format with the current culture; the parsed value
                    // is discarded and the raw text is what getSqlCondition uses.
                    DateTime.Parse(txtStartDate.Text);
                }
                catch (Exception)
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.ValidateInput, Resources.Message.FormatError, lblStartDate.Text);  // 開始日期格式不正確
                    return null;
                }
            }
            if (txtEndDate.Text.Trim().Replace("'", "").Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.ValidateInput, Resources.Message.MustInput, lblEndDate.Text);  //当日結束日期不能為空
                return null;
            }
            else
            {
                try
                {
                    DateTime.Parse(txtEndDate.Text);
                }
                catch (Exception)
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.ValidateInput, Resources.Message.FormatError, lblEndDate.Text);  //結束日期格式不正確
                    return null;
                }
            }
            #region query sql
            string sqlstr = string.Empty;
            // The SUBSTR/INSTR pair keeps the area name up to its first space, so 'A1 X' gives
            // 'A1'. In Oracle, a name with no space yields NULL here, which getAreaName labels
            // with a fallback text.
            sqlstr = @"SELECT M.MEASURE_TYPE,M.LABEL_NO,SUBSTR(M.AREA_NAME,0,INSTR(M.AREA_NAME,' ')-1) AREA_NAME,M.EQP_NO,M.PART_NO,
                        M.P_NO,M.MOLD_TYPE,M.CREATE_USER,M.SHOOT_DATE,M.CREATE_DATE,M.REMARK
                    FROM ZZ_MEASURE_LABEL M    
                ";

                           
            StringBuilder condition = getSqlCondition();
            // The base SELECT has no WHERE, so this branch applies only if one is added. It then
            // turns every WHERE in the condition text into AND.
            if (sqlstr.IndexOf("WHERE") > 0) //已经有where，则换成and
            {
                condition = condition.Replace("WHERE", "AND");
            }

            // The condition is never empty on this path, because both dates were required above
            // and each adds a clause.
            sqlstr += condition; //带入条件
            //默認按量測類型代碼排序
            if (stor == "" || stor == null)
                stor = " ORDER BY M.MEASURE_TYPE";
            #endregion
            return sqlstr;
        }
        /// <summary>
        /// 查詢條件拼接
        /// </summary>
        /// <returns></returns>
        private StringBuilder getSqlCondition()
        {
            // Each clause opens with WHERE when the builder is still empty and with AND otherwise.
            // For example, a part number plus a start date gives " WHERE M.PART_NO = '…' "
            // followed by " AND TO_CHAR(...) >= '…' ".
            StringBuilder strwhere = new StringBuilder();
            if (ddlPartNo.SelectedValue != string.Empty && ddlPartNo.SelectedValue != null)  //料号查询
            {
                // Dropdown values have their quotes doubled, while the text-box values below have
                // quotes stripped instead.
                strwhere.AppendFormat(" {0} M.PART_NO = '{1}' " + Environment.NewLine, strwhere.Length > 0 ? "AND" : "WHERE", ddlPartNo.SelectedValue.Replace("'", "''"));
            }
            if (ddlMeasureType.SelectedValue != string.Empty && ddlMeasureType.SelectedValue != null)  //量测类型查询
            {
                // The special value "P*" becomes a prefix match on 'P'; any other value is an
                // exact match.
                if (ddlMeasureType.SelectedValue=="P*")
                {
                    strwhere.AppendFormat(" {0} M.MEASURE_TYPE LIKE 'P%' " + Environment.NewLine, strwhere.Length > 0 ? "AND" : "WHERE");
                }
                else
                {
                    strwhere.AppendFormat(" {0} M.MEASURE_TYPE = '{1}' " + Environment.NewLine, strwhere.Length > 0 ? "AND" : "WHERE", ddlMeasureType.SelectedValue.Replace("'", "''"));
                }
                
            }
            if (ddlAreaName.SelectedValue != string.Empty && ddlAreaName.SelectedValue != null)  //车间查询
            {
                strwhere.AppendFormat(" {0} M.AREA_NAME = '{1}' " + Environment.NewLine, strwhere.Length > 0 ? "AND" : "WHERE", ddlAreaName.SelectedValue.Replace("'", "''"));
            }
            if (ddlEqpNo.SelectedValue != string.Empty && ddlEqpNo.SelectedValue != null)  //机台查询
            {
                // Equipment is matched as a prefix, so the chosen number also matches longer
                // numbers that start with it.
                strwhere.AppendFormat(" {0} M.EQP_NO LIKE '{1}%' " + Environment.NewLine, strwhere.Length > 0 ? "AND" : "WHERE", ddlEqpNo.SelectedValue.Replace("'", "''"));
            }
            if (txtPNo.Text.Trim() != string.Empty && txtPNo.Text.Trim() != null)  //p条码查询
            {
                // The trimmed text with quotes removed is compared for exact equality.
                string PNo = txtPNo.Text.Trim().Replace("'", "");
                strwhere.AppendFormat(" {0} M.P_NO = '{1}' " + Environment.NewLine, strwhere.Length > 0 ? "AND" : "WHERE", PNo);
            }
            if (txtMoldType.Text.Trim() != string.Empty && txtMoldType.Text.Trim() != null) //模穴查询
            {
                string MoldType = txtMoldType.Text.Trim().Replace("'", "");
                strwhere.AppendFormat(" {0} M.MOLD_TYPE = '{1}' " + Environment.NewLine, strwhere.Length > 0 ? "AND" : "WHERE", MoldType);
            }
            if (txtCreateUser.Text.Trim() != string.Empty && txtCreateUser.Text.Trim() != null)  //打印人员查询
            {
                string CreateUser = txtCreateUser.Text.Trim().Replace("'", "");
                strwhere.AppendFormat(" {0} M.CREATE_USER = '{1}' " + Environment.NewLine, strwhere.Length > 0 ? "AND" : "WHERE", CreateUser);
            }            
            if (txtStartDate.Text.Trim() != string.Empty && txtStartDate.Text.Trim() != null) //开始时间
            {
                // Dates are compared as 'YYYY/MM/DD' strings, which order correctly only when the
                // box holds the same zero-padded yyyy/MM/dd form the page fills in.
                strwhere.AppendFormat(" {0} TO_CHAR(M.CREATE_DATE,'YYYY/MM/DD') >= '{1}' " + Environment.NewLine, strwhere.Length > 0 ? "AND" : "WHERE", txtStartDate.Text.Trim());
            }
            if (txtEndDate.Text.Trim() != string.Empty && txtEndDate.Text.Trim() != null)  //结束时间
            {
                // Comparing on whole days makes the end date inclusive.
                strwhere.AppendFormat(" {0} TO_CHAR(M.CREATE_DATE,'YYYY/MM/DD') <= '{1}' " + Environment.NewLine, strwhere.Length > 0 ? "AND" : "WHERE", txtEndDate.Text.Trim());
            }
            return strwhere;
        }
        /// <summary>
        /// gridview 之Paging
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvData_PageIndexChanging(Object sender, GridViewPageEventArgs e)
        {
            gvData.PageIndex = e.NewPageIndex;
            // Rebinds from the session copy kept by QueryData rather than running the query again.
            gvData.DataSource = (DataTable)Session["MeasureLabelPrintReportMaster:gvData"];
            gvData.DataBind();
        }
        /// <summary>
        /// 分頁控件換頁時重新查詢
        /// </summary>
        private void onDataTableMovePaged()
        {
            try
            {
                // Uses the page index the paging control reports after the user moves.
                QueryData(ucPaging.PageIndex);
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(this.Page, MessageType.OperationFailed, ex.Message);
            }

        }

        /// <summary>
        /// gvData_RowCreated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                DataControlRowType RowType = e.Row.RowType;
                switch (RowType)
                {
                    case DataControlRowType.DataRow:
                        // SetNewStyle and SetOldStyle are page scripts. For rows built by
                        // DataBind, gvData_RowDataBound runs after this and writes the same two
                        // attribute names.
                        e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                        e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
                        break;

                    default:
                        break;
                }
            }
            catch (Exception exc)
            {
                WriteClientMessage(this.Page, MessageType.OperationFailed, exc.Message);
            }
        }

        /// <summary>
        /// gvData_RowDataBound(利用滑鼠選定某一資料列會呈現亮色)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The previous background colour is kept in the script variable aa so that
                // onmouseout can restore it.
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
            }
        }
        /// <summary>
        /// Excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            // Nothing has been queried successfully yet in this page's view state.
            if (toExcelSQL == "" || toExcelSQL == null)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.ValidateInput, "没有数据可导出", "");
                return;
            }
            try
            {
                string message = "";
                GridView _gridView = gvData;
                // Paging is turned off so the grid renders every exported row instead of one page.
                _gridView.AllowPaging = false;
                // Re-runs the saved SQL, so the file reflects the last query's filters and sort,
                // not inputs changed since then.
                DataTable dt = rpsManage.ABClearInOutQueryData(toExcelSQL);
                if (dt.Rows.Count == 0)
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.ValidateInput, "没有数据可导出", "");
                    return;
                }
                _gridView.DataSource = dt;
                _gridView.DataBind();
                // The grid is rendered into the Response; the boolean result picks the success or
                // failure message.
                if (ExcelUtil.SaveToExcel(fileName, _gridView, Response, out message))
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.ValidateInput, Resources.SelteRiaFace.ExportSuccess);
                }
                else
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.ValidateInput, Resources.SelteRiaFace.ExportFail);
                }
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.OperationFailed, ex.Message);
            }
        }
        /// <summary>
        /// DeleteFolder--导出Excel之前要看该文件是否存在，如果存在先删除该文件
        /// </summary>
        /// <param name="dir"></param>
        private static void DeleteFolder(string dir, string userID)
        {
            try
            {
                // Entries include both files and subdirectories of dir.
                string[] fileSystemEntries = Directory.GetFileSystemEntries(dir);
                for (int i = 0; i < fileSystemEntries.Length; i++)
                {
                    string file = fileSystemEntries[i];
                    // Only entries whose path contains userID are considered.
                    if (!file.Contains(userID))
                    {
                        continue;
                    }
                    // Directories fail File.Exists and are passed over, so only files are deleted.
                    if (File.Exists(file))//判断是否为文件
                    {
                        FileInfo fi = new FileInfo(file);
                        if (fi.Attributes.ToString().IndexOf("Readonly") != 1)
                            fi.Attributes = FileAttributes.Normal;
                        File.Delete(file);    //直接删除最后的文件名
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// ddltopN
        /// </summary>
        protected void ddltopN_SelectedIndexChanged()
        {
            // For "*", the grid's PageSize is left unchanged; QueryData still resets pageSize to
            // 10 in that case.
            if (ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                pageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }
            // A new page size restarts the listing at the first page.
            QueryData(0);
            gvData.Focus();
        }
        /// <summary>
        /// 功能：Sorting 事件
        /// 通過給attributes屬性的值重新 Assign確定點某一欄位先後查詢(以降序、升序呈現)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string sortExpression = e.SortExpression;
            //初始值先設為升序
            string sortDirection = "ASC";
            //如果是相同欄位則把目前自訂欄位屬性值取出來傳值給sortDirection判斷資料顯示降序
            if (sortExpression == gvData.Attributes["SortExpression"])
            {
                // Clicking the same column again flips ASC to DESC or DESC to ASC; a different
                // column starts at ASC. The grid's Attributes carry the last column and direction
                // across postbacks.
                sortDirection = gvData.Attributes["SortDirection"].ToString() == sortDirection ? "DESC" : "ASC";
            }
            //儲存欄位名稱和排序方式至自訂欄位屬性值
            gvData.Attributes["SortExpression"] = sortExpression;
            gvData.Attributes["SortDirection"] = sortDirection;
            // BindgvData turns the saved attributes into the ORDER BY used by the next query.
            BindgvData();
        }
        /// <summary>
        /// 功能： 以資料格式化方式構建SQL查詢條件
        /// </summary>
        private void BindgvData()
        {
            string sortExpression = gvData.Attributes["SortExpression"];
            string sortDirection = gvData.Attributes["SortDirection"];
            if (!(string.IsNullOrEmpty(sortExpression) || string.IsNullOrEmpty(sortDirection)))
            {
                // The sort expression is inserted as given; for example, M.EQP_NO with DESC
                // becomes " ORDER BY M.EQP_NO DESC", which replaces the default order.
                stor = " ORDER BY " + string.Format("{0} {1}", sortExpression, sortDirection);
            }
            // Sorting keeps the pager's current page instead of returning to the first page.
            QueryData(ucPaging.PageIndex);
        }

        /// <summary>
        /// 公共方法主題（品號和料號）
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        private DataTable getResult(string sql)
        {
            // Passes the SQL text straight to DBlayer and returns its table.
            return DBlayer.ExecuteQuery(sql);
        }
        /// <summary>
        /// 獲取產品料號
        /// </summary>
        /// <returns></returns>
        private void getProduct()
        {
            // Cleared first so repeated calls do not append duplicate items.
            ddlPartNo.Items.Clear();
            string sql = @" SELECT PARTNO_CATEGORY_NO,PARTNO_CATEGORY_NAME FROM ZZ_PARTNO_CATEGORY ORDER BY PARTNO_CATEGORY_NAME";
            DataTable dt = DBlayer.ExecuteQuery(sql);
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ListItem li = new ListItem();
                    // The text shows the category number, while the value holds the category name;
                    // getSqlCondition compares the value with M.PART_NO.
                    li.Text = dt.Rows[i]["PARTNO_CATEGORY_NO"].ToString();
                    li.Value = dt.Rows[i]["PARTNO_CATEGORY_NAME"].ToString();
                    ddlPartNo.Items.Add(li);
                }
            }
            // The blank first item means no part filter, since getSqlCondition skips empty values.
            ddlPartNo.Items.Insert(0, new ListItem("", ""));
        }
        private void getAreaName()
        {
            ddlAreaName.Items.Clear();
            // Each raw area name comes with a display form cut at the first space; NVL labels
            // names without a space.
            string sql = @" SELECT DISTINCT M.AREA_NAME,NVL(SUBSTR(M.AREA_NAME,0,INSTR(M.AREA_NAME,' ')-1),'未设定车间') AREA_NAME1
                            FROM ZZ_MEASURE_LABEL M ORDER BY M.AREA_NAME";
            DataTable dt = DBlayer.ExecuteQuery(sql);
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ListItem li = new ListItem();
                    li.Text = dt.Rows[i]["AREA_NAME1"].ToString();
                    // The full raw name is kept as the value so the filter in getSqlCondition
                    // matches M.AREA_NAME exactly.
                    li.Value = dt.Rows[i]["AREA_NAME"].ToString();
                    ddlAreaName.Items.Add(li);
                }
            }
            ddlAreaName.Items.Insert(0, new ListItem("", ""));
        }

        /// <summary>
        /// Rebuilds the equipment list for the chosen area. In Oracle, the blank area's empty
        /// string compares as NULL, so it leaves only the blank item.
        /// </summary>
        protected void ddlAreaName_onSelectedChanged(object sender, EventArgs e)
        {
            ddlEqpNo.Items.Clear();
            // GROUP BY makes each equipment number appear once for the area.
            string sql = @"SELECT M.EQP_NO FROM ZZ_MEASURE_LABEL M
                        WHERE M.AREA_NAME='" + ddlAreaName.SelectedValue.Replace("'", "''") + "' GROUP BY M.EQP_NO";
            DataTable dt = DBlayer.ExecuteQuery(sql);
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ListItem li = new ListItem();
                    li.Text = dt.Rows[i]["EQP_NO"].ToString();
                    li.Value = dt.Rows[i]["EQP_NO"].ToString();
                    ddlEqpNo.Items.Add(li);
                }
            }
            // The blank first item means no equipment filter, since getSqlCondition skips empty
            // values.
            ddlEqpNo.Items.Insert(0, new ListItem("", ""));
        }
    }
}
