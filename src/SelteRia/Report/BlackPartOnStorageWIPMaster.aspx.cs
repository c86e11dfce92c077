/*
 * Builds a paged, filterable report of lot quantities from WP_LOT rows that sit at function
 * Black0016 with next function Black0015 in Run or Hold status, summed per part, mould type, cave
 * and status, with a list of QC-passed mould numbers joined in per product and mould type.
 * Cascading dropdowns (product, then mould type, then cave) and a status checklist feed
 * getSqlCondition, whose text is appended both to the grid query in SQLDataString and to the total
 * in getTotalCount. AJAX refreshes are routed by UpdatePanel1_AJAXRefresh using a CallbackArgument
 * attribute set on controls at first load. Session keeps the last query SQL for Excel export, the
 * ORDER BY suffix chosen by sorting and the DataTable last bound to the grid, while the ViewState
 * flag doQuery makes the grand total recompute only after filters change or Query is pressed.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Text;
using System.Data;
using Fenreno.BLL;
using FenrenoExtendion.Common;
using System.Web.UI.DataVisualization.Charting;

namespace SelteRia.Report
{
    public partial class BlackPartOnStorageWIPMaster : PageBase
    {
        /// <summary>
        /// Filled by QueryData on each query from the record count returned with the paged data;
        /// page instances are rebuilt per request, so these hold nothing between postbacks.
        /// </summary>
        int TotalPageCount;
        int TotalRecordCount;
        /// <summary>
        /// Default only; QueryData overwrites it from ddltopN before every query.
        /// </summary>
        int pageSize = 10;

        #region ViewState

        /// <summary>
        /// ORDER BY suffix set by BindgvData and appended after the GROUP BY in QueryData; it is
        /// kept in Session, so it survives postbacks. While it is still null, string concatenation
        /// adds nothing and the query runs unsorted.
        /// </summary>
        private string stor
        {
            get { return ((string)(this.Session["BlackPartOnStorageWIPMaster:stor_VIEW"])); }
            set { this.Session["BlackPartOnStorageWIPMaster:stor_VIEW"] = value; }
        }

        /// <summary>
        /// Full SQL of the last query, including any sort suffix, stored before paging is applied
        /// so the export can rerun it for every row.
        /// </summary>
        private string toExcelSQL
        {
            get { return ((string)(this.Session["BlackPartOnStorageWIPMaster:toExcelSQL"])); }
            set { this.Session["BlackPartOnStorageWIPMaster:toExcelSQL"] = value; }
        }

        /// <summary>
        /// Reading it while unset stores and returns true, so the first query on a fresh page
        /// computes the grand total. QueryData clears it once the total is shown, and filter
        /// changes or the Query button set it again.
        /// </summary>
        private bool doQuery
        {
            get
            {
                if ((this.ViewState["BlackPartOnStorageWIPMaster:doQuery"] == null))
                {
                    this.ViewState["BlackPartOnStorageWIPMaster:doQuery"] = true;
                }
                return ((bool)(this.ViewState["BlackPartOnStorageWIPMaster:doQuery"]));
            }
            set
            {
                this.ViewState["BlackPartOnStorageWIPMaster:doQuery"] = value;
            }
        }
        #endregion

        #region param

        /// <summary>
        /// Replaced from Session only on the first load; on postbacks a new page instance starts
        /// with this default again.
        /// </summary>
        private string userID = "Admin";
        private string fileNameForData = "BlackPartOnStorageWIPMaster.xls";//导出文件名称
        private string fileNameForChart = "BlackPartOnStorageChart.xls";
        private string numChartLotName = "黑料每H入库.png";
        private string HourName = string.Empty;
        /// <summary>
        /// rpsManage runs the paged grid query and the unpaged export query; DBlayer runs the
        /// dropdown lookups and the total.
        /// </summary>
        RpsManage rpsManage = new RpsManage();
        DataBaseLayer DBlayer = new DataBaseLayer();
        #endregion

        #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {

            // The permission check runs on every request, postbacks included, before any data
            // work.
            this.checkUserPermission("BlackPartOnStorageWIPMaster.aspx");
            this.lblFunctionTitle.Text = "WH-01 下座各模穴库存明细E04";
            if (!IsPostBack)
            {
                // Filters and the product list are set up only on the initial GET; on postbacks
                // the dropdowns keep their items through view state.
                userID = this.Session["UserID"].ToString();
                SetControlsCallbackArgument();
                getBlackType();
            }
        }

        /// <summary>
        /// Each attribute value is a key matched by the switch in UpdatePanel1_AJAXRefresh.
        /// ddlProduct gets a key with no case there, so its refresh does nothing in that handler
        /// and ddlProduct_Changed does the work.
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            this.ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            this.ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            this.ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            this.ddlProduct.Attributes.Add("CallbackArgument", "ddlProduct");
            this.ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
            this.ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
        }
        /// <summary>
        /// Javascript调用AJAX刷新UI接口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            System.Web.UI.WebControls.WebControl control = null;

            // The paging user control is recognised by its generated type name and handled before
            // the cast below, which expects a WebControl.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                this.onDataTableMovePaged();
            }
            else
            {
                control = (System.Web.UI.WebControls.WebControl)sender;
                // Controls without the attribute give null and are ignored.
                string arg = control.Attributes["CallbackArgument"];

                if (arg != null)
                {
                    switch (arg)
                    {
                        case "ImgBtnQuery":
                            // Forces the grand total to be recomputed and restarts at the first
                            // page.
                            doQuery = true;
                            QueryData(0);
                            break;
                        case "ddltopN":
                            this.ddltopN_SelectedIndexChanged();
                            break;
                        // The pager is already handled by the type check above, so nothing is done
                        // here.
                        case "ucPaging":
                            break;
                        case "ImgBtn_Hide_show":
                            this.ShowOrHide();
                            break;

                        default:
                            break;
                    }
                }
            }

        }

        #endregion

        #region QueryData
        /// <summary>
        /// Runs the filtered, sorted query for one page, binds the pager and grid, and refreshes
        /// the total label when doQuery is set. Errors are shown to the client instead of
        /// propagating.
        /// </summary>
        protected void QueryData(int pageIndex)
        {
            try
            {
                // "*" maps to 10, so pageSize is never zero and the page-count division below
                // cannot divide by zero.
                pageSize = (ddltopN.SelectedValue == "*") ? 10 : Convert.ToInt32(ddltopN.SelectedValue);

                string SQL = SQLDataString();
                if (SQL == null)
                {
                    return;
                }

                // The sort suffix goes after the GROUP BY that SQLDataString appends, so ORDER BY
                // ends the statement.
                SQL += stor;

                toExcelSQL = SQL;
                TotalRecordCount = 0;
                DataTable dtResult = rpsManage.QueryLikeCondition(SQL, pageIndex, pageSize, out TotalRecordCount);

                // Rounds up: 23 records at size 10 gives 23 % 10 = 3, so 23 / 10 + 1 = 3 pages,
                // while 20 records gives exactly 2.
                TotalPageCount = (TotalRecordCount % pageSize) == 0 ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1;
                // The pager is bound even when the result is empty, so it resets to show no pages.
                ucPaging.BindUI(gvData.ID, dtResult, pageIndex, TotalRecordCount, TotalPageCount);
                if (dtResult != null && dtResult.Rows.Count > 0)
                {
                    // This cached page is reused by gvData_PageIndexChanging and by
                    // IsSortableColumn.
                    Session["BlackPartOnStorageWIPMaster:gvData"] = dtResult;
                    gvData.DataSource = dtResult;
                    gvData.DataBind();
                    // The total covers all matching rows, not just this page; once it is shown the
                    // flag is cleared, so paging and sorting keep the label text from view state
                    // instead of querying again.
                    if (doQuery)
                    {
                        long quantity = getTotalCount();

                        lblQuantity.Text = string.Format("{0:#,##0}", quantity);
                        doQuery = false;
                    }
                }
                else
                {
                    // An empty result shows 0 and leaves doQuery unchanged, so the next non-empty
                    // query recomputes the total.
                    lblQuantity.Text = "0";
                }
            }
            catch (Exception ex)
            {
                this.WriteClientMessageForAjax(this.Master.Page, MessageType.Attention, ex.Message);
            }
        }
        /// <summary>
        /// 构造SQL
        /// </summary>
        /// <returns></returns>
        private string SQLDataString()
        {
            string SQL = string.Empty;

            // Lots are summed per part, mould type, cave and status. Subquery D takes, for each
            // product and mould type, the latest Finish QC record and its non-NG mould numbers,
            // numbers them in mould-type then numeric mould order, and links each row to its next
            // lower number with LEAD. CONNECT BY then walks upward from the lowest, and MAX keeps
            // the longest path. Example: passing moulds 3, 1, 2 give ",1,2,3", and the outer
            // SUBSTR drops the leading comma to show "1,2,3".
            SQL = @"SELECT TO_CHAR(SYSDATE,'YYYY-MM-DD') TODAY,
                       W.ATTRIBUTE_01 PARTNO,
                       W.ATTRIBUTE_03 MOLDTYPE,
                       W.ATTRIBUTE_04 MOLDCAVE,
                       SUM(W.QUANTITY) QUANTITY,
                       SUBSTR(D.MOULD_NO,2,LENGTH(D.MOULD_NO)-1) OKMOLDCAVE,
                       W.STATUS STATUS
                  FROM WP_LOT W
                  LEFT JOIN (SELECT C.PRODUCT,
                               C.MOULD_TYPE MOULD_TYPE,
                               SUBSTR(MAX(SYS_CONNECT_BY_PATH(C.MOULD_NO, ',')), 1) MOULD_NO
                          FROM (SELECT B.PRODUCT,
                                       B.MOULD_TYPE,
                                       B.MOULD_NO,
                                       B.RN,
                                       LEAD(RN) OVER(PARTITION BY B.PRODUCT, B.MOULD_TYPE ORDER BY RN DESC) RN1
                                  FROM (SELECT A.PRODUCT,
                                               A.MOULD_TYPE,
                                               A.MOULD_NO,
                                               ROW_NUMBER() OVER(ORDER BY A.MOULD_TYPE, TO_NUMBER(A.MOULD_NO)) RN
                                          FROM (SELECT Q.PRODUCT,
                                                       Q.MOULD_TYPE,
                                                       R.MOULD_NO,
                                                       R.RESULT
                                                  FROM (SELECT DISTINCT FIRST_VALUE(Q.MOULD_TYPE) OVER(PARTITION BY Q.PRODUCT,Q.MOULD_TYPE ORDER BY Q.CREATE_DATE DESC) MOULD_TYPE,
                                                                FIRST_VALUE(Q.PRODUCT) OVER(PARTITION BY Q.PRODUCT,Q.MOULD_TYPE ORDER BY Q.CREATE_DATE DESC) PRODUCT,
                                                                FIRST_VALUE(Q.ZZ_BLACK_QC_SID) OVER(PARTITION BY Q.PRODUCT,Q.MOULD_TYPE ORDER BY Q.CREATE_DATE DESC) ZZ_BLACK_QC_SID
                                                        FROM ZZ_BLACK_QC Q
                                                        WHERE Q.STATUS = 'Finish') Q
                                                  JOIN ZZ_BLACK_QC_RESULT R
                                                    ON Q.ZZ_BLACK_QC_SID = R.ZZ_BLACK_QC_SID
                                                 WHERE R.RESULT <> 'NG') A) B) C
                         START WITH RN1 IS NULL
                        CONNECT BY RN1 = PRIOR RN
                         GROUP BY C.MOULD_TYPE, C.PRODUCT) D
                    ON W.ATTRIBUTE_01 = D.PRODUCT
                   AND W.ATTRIBUTE_03 = D.MOULD_TYPE
                 WHERE W.FUN_NAME = 'Black0016'
                   AND W.NEXT_FUN_NAME = 'Black0015'
                   AND W.STATUS IN ('Run','Hold')
                ";


            string Condition = getSqlCondition();
            // The base SQL already has a WHERE, so a leading WHERE from the filter text becomes
            // AND.
            if (SQL.IndexOf("WHERE") >= 0)
            {
                Condition = Condition.Replace("WHERE", "AND");
            }
            SQL += Condition;

            // GROUP BY has to follow the filters; each filter line and the literal itself end in
            // whitespace, so the clauses stay separated even when no filter is set.
            SQL += "GROUP BY TO_CHAR(SYSDATE,'YYYY-MM-DD'),W.ATTRIBUTE_01,W.ATTRIBUTE_03,W.ATTRIBUTE_04,D.MOULD_NO,W.STATUS";

            return SQL;
        }
        /// <summary>
        /// 拼合查询条件
        /// </summary>
        /// <returns></returns>
        private string getSqlCondition()
        {
            // The first of the three dropdown filters gets WHERE and later ones get AND; callers
            // rewrite that WHERE to AND because their base SQL already has one. Single quotes in
            // values are doubled for SQL literals.
            StringBuilder sbWhereCluase = new StringBuilder();
            if (ddlProduct.SelectedValue != string.Empty && ddlProduct.SelectedValue != null)
            {
             sbWhereCluase.AppendFormat(" {0} W.ATTRIBUTE_01 = '{1}' " + Environment.NewLine, sbWhereCluase.Length > 0 ? "AND" : "WHERE", ddlProduct.SelectedValue.Replace("'", "''"));
            }
            if (ddlMoldType.SelectedValue != string.Empty && ddlMoldType.SelectedValue != null)
            {
                // Uses the item text rather than the value, because the value holds "type~count"
                // for getMoldNum.
                sbWhereCluase.AppendFormat(" {0} W.ATTRIBUTE_03 = '{1}' " + Environment.NewLine, sbWhereCluase.Length > 0 ? "AND" : "WHERE", ddlMoldType.SelectedItem.Text.Trim().Replace("'", "''"));
                
            }
            if (ddlMoldCave.SelectedValue != string.Empty && ddlMoldCave.SelectedValue != null)
            {
                sbWhereCluase.AppendFormat(" {0} W.ATTRIBUTE_04 = '{1}' " + Environment.NewLine, sbWhereCluase.Length > 0 ? "AND" : "WHERE", ddlMoldCave.SelectedValue.Replace("'", "''"));
            }
            // A CheckBoxList's SelectedValue is empty when nothing is checked, so this block runs
            // only when at least one status is ticked.
            if(cblStatus.SelectedValue != string.Empty && cblStatus.SelectedValue != null)
                {
                   // Always starts with AND, relying on the caller's base WHERE. With Run and Hold
                   // checked it produces " AND ( W.STATUS = 'Run' OR W.STATUS = 'Hold' )".
                   sbWhereCluase.Append(" AND ");
                   sbWhereCluase.Append("(");
                   int j = 0;
                   for (int i = 0; i < cblStatus.Items.Count; i++)
                   {
                       if (cblStatus.Items[i].Selected)
                       {
                               sbWhereCluase.AppendFormat(" {0} W.STATUS = '{1}' " + Environment.NewLine, j > 0 ? "OR" : "", cblStatus.Items[i].Value.Replace("'", "''"));
                               j = j + 1;
                       }
                   }
                   sbWhereCluase.Append(")");
                }
            

            return sbWhereCluase.ToString();
        }
        #endregion

        #region Gridview
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {

            // Rebinds the cached table from Session without querying the database again.
            gvData.PageIndex = e.NewPageIndex;
            gvData.DataSource = (DataTable)Session["BlackPartOnStorageWIPMaster:gvData"];
            gvData.DataBind();

        }

        private void onDataTableMovePaged()
        {
            try
            {
                // Reruns the query for the page the pager now shows; doQuery is left as it is, so
                // the total is normally not recomputed.
                int pageIndex = ucPaging.PageIndex;
                QueryData(pageIndex);
            }
            catch (Exception ex)
            {
                this.WriteClientMessageForAjax(this.Page, MessageType.Attention, ex.Message);
            }
        }

        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                DataControlRowType dcType = e.Row.RowType;

                // Header, footer and pager rows get no hover handlers.
                if (dcType != DataControlRowType.DataRow)
                {
                    return;
                }

                e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
            }
            catch (Exception ex)
            {
                WriteClientMessage(Page, MessageType.Attention, ex.Message);
            }
        }
        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            // For rows bound in this request, this runs after gvData_RowCreated and writes the
            // same two attribute keys.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");

            }

        }

        /// <summary>
        /// 导出Excel按钮点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ImgBtnExportToExcel(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // toExcelSQL stays empty until a query has run in this session.
            if (toExcelSQL == "" || toExcelSQL == null)
            {
                this.WriteClientMessageForAjax(this.Master.Page, MessageType.Information, "没有数据可导出", "");
            }
            else
            {
                try
                {
                    string Message = "";
                    GridView GridViewToAssist = gvData;

                    // Paging is turned off so every row of the unpaged result is rendered into the
                    // exported grid.
                    GridViewToAssist.AllowPaging = false;
                    // Reruns the stored SQL without paging, so the export holds all matching rows
                    // in the current sort order.
                    DataTable QueryTable = rpsManage.ABClearInOutQueryData(toExcelSQL);
                    if (QueryTable.Rows.Count == 0)
                    {
                        this.WriteClientMessageForAjax(this.Master.Page, MessageType.Information, "没有数据可导出", "");
                        return;
                    }
                    GridViewToAssist.DataSource = QueryTable;
                    GridViewToAssist.DataBind();
                    // The grid and the HTTP response are handed to ExcelUtil.SaveToExcel, and its
                    // boolean result chooses which message is shown.
                    if (Fenreno.BLL.ExcelUtil.SaveToExcel(fileNameForData, GridViewToAssist, Response, out Message))
                    {
                        this.WriteClientMessageForAjax(this.Master.Page, MessageType.Information, Resources.SelteRiaFace.ExportSuccess);
                    }
                    else
                    {
                        this.WriteClientMessageForAjax(this.Master.Page, MessageType.Information, Resources.SelteRiaFace.ExportFail);
                    }
                }
                catch (Exception ex)
                {
                    this.WriteClientMessageForAjax(this.Master.Page, MessageType.Attention, ex.Message);
                }
            }
        }
        #endregion

        /// <summary>
        /// Deletes the files directly in dir whose path contains userID; entries that are not
        /// files, such as subfolders, fail File.Exists and are left alone. Attributes are reset
        /// before each delete.
        /// </summary>
        private static void DeleteFolder(string dir, string userID)
        {
            try
            {
                string[] files = System.IO.Directory.GetFileSystemEntries(dir);
                for (int i = 0; i < files.Length; i++)
                {

                    string file = files[i];
                    if (!file.Contains(userID))
                        continue;
                    if (System.IO.File.Exists(file))
                    {
                        System.IO.FileInfo fi = new System.IO.FileInfo(file);
                        if (fi.Attributes.ToString().IndexOf("Readonly") != 1)
                        {
                            fi.Attributes = System.IO.FileAttributes.Normal;//去掉其只读属性
                        }
                        System.IO.File.Delete(file);
                    }

                }
            }
            catch (Exception)
            {
                throw;
            }

        }

        protected void ddltopN_SelectedIndexChanged()
        {
            // With "*" the grid's PageSize is left unchanged; QueryData derives its own page size
            // from the dropdown anyway.
            if (ddltopN.SelectedValue != "*")
            {
                this.gvData.PageSize = Convert.ToInt32(this.ddltopN.SelectedValue);
                pageSize = System.Convert.ToInt32(ddltopN.SelectedValue);
            }

            // A new page size restarts at the first page.
            QueryData(0);
            gvData.Focus();


        }

        #region Gridview排序
        /// <summary>
        /// Clicking the same column again flips ASC and DESC, and a new column starts at ASC. The
        /// choice is kept in gvData.Attributes, which the grid keeps across postbacks.
        /// </summary>
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {

            string sortExpression = e.SortExpression;
            string sortDirection = "ASC";

            if (sortExpression == gvData.Attributes["SortExpression"])
            {
                sortDirection = (gvData.Attributes["SortDirection"].ToString() == sortDirection) ? "DESC" : "ASC";
            }

            gvData.Attributes["SortExpression"] = sortExpression;
            gvData.Attributes["SortDirection"] = sortDirection;

            BindgvData();
        }

        private void BindgvData()
        {

            string sortExpression = gvData.Attributes["SortExpression"];
            string sortDirection = gvData.Attributes["SortDirection"];

            DataTable dtTemp = (DataTable)Session["BlackPartOnStorageWIPMaster:gvData"];
            // The suffix is rebuilt only for ASC or DESC and a column that passes
            // IsSortableColumn; otherwise the previous stor value stays in use. Example: PARTNO
            // clicked twice gives " ORDER BY PARTNO DESC".
            if (!string.IsNullOrEmpty(sortExpression) && !string.IsNullOrEmpty(sortDirection)
                && (sortDirection == "ASC" || sortDirection == "DESC")
                && IsSortableColumn(sortExpression, dtTemp))
            {
                this.stor = " ORDER BY " + string.Format("{0} {1}", sortExpression, sortDirection);
            }

            // Requeries the current pager page with the new order instead of re-sorting the cached
            // page.
            this.QueryData(ucPaging.PageIndex);
        }

        /// <summary>
        /// A sort expression counts as sortable when it matches a declared grid field's sort
        /// expression or a column of the cached table; when the table is null, only the field check
        /// can succeed.
        /// </summary>
        private bool IsSortableColumn(string sortExpression, DataTable dt)
        {
            foreach (DataControlField field in gvData.Columns)
            {
                if (field.SortExpression == sortExpression)
                {
                    return true;
                }
            }
            return dt != null && dt.Columns.Contains(sortExpression);
        }
        #endregion

        private DataTable getResult(string sql)
        {
            return DBlayer.ExecuteQuery(sql);
        }
        #region 结果统计
      
        /// <summary>
        /// Sums quantity over every lot that matches the same filters as the grid, without the QC
        /// join or grouping, so it is the grand total across all pages.
        /// </summary>
        private long getTotalCount()
        {
            string SQL = string.Empty;
            long totalQuantity = 0;

            SQL = @"SELECT SUM(W.QUANTITY) QUANTITY
                    FROM WP_LOT W 
                    WHERE W.FUN_NAME = 'Black0016'
                    AND W.NEXT_FUN_NAME = 'Black0015'
                    AND W.STATUS IN ('Run','Hold')";

            string Condition = getSqlCondition();
            // The SQL starts with SELECT, so any WHERE is found at a positive index and the
            // filter's WHERE becomes AND.
            if (SQL.IndexOf("WHERE") > 0)
            {
                Condition = Condition.Replace("WHERE", "AND");
            }

            SQL += Condition;

            DataTable dt = getResult(SQL);
            if (dt != null && dt.Rows.Count > 0)
            {
                // QueryData calls this only after the paged query returned rows for the same
                // filters.
                totalQuantity = long.Parse(dt.Rows[0]["QUANTITY"].ToString());
            }

            return totalQuantity;
        }

        #endregion 结果统计

        #region 下拉菜单
      
        /// <summary>
        /// 得到黑料标识
        /// </summary>
        /// <returns></returns>
        private string getBlackTypeSID()
        {
                // Two lookups: the BLACK_PART_TYPE parameter gives a part-type number, and that
                // number gives its SID. Either step returns an empty string when no row is found.
                ddlProduct.Items.Clear();
                string parValue = string.Empty;
                string blackSID=string.Empty;
               string SQL = @" SELECT PARAMETER_VALUE FROM AD_PARAMETER  WHERE PARAMETER_NO = 'BLACK_PART_TYPE'";
               DataTable dt = DBlayer.ExecuteQuery(SQL);
                if (dt != null && dt.Rows.Count > 0)
                {
                   parValue = dt.Rows[0]["PARAMETER_VALUE"].ToString();
                   
                }
                SQL = @"SELECT PARTNO_TYPE_SID FROM  PF_PARTNO_TYPE WHERE PARTNO_TYPE_NO = '"+ parValue.Replace("'", "''") +"'";
                dt = DBlayer.ExecuteQuery(SQL);
                if (dt != null && dt.Rows.Count > 0)
                {
                    blackSID = dt.Rows[0]["PARTNO_TYPE_SID"].ToString();
                }
             return blackSID;
        }
        /// <summary>
        /// 得到料号
        /// </summary>
        private void getBlackType()
        {
            // Product items show PART_NAME and carry PARTNO as their value; getSqlCondition
            // filters on that value.
            ddlProduct.Items.Clear();
            string SID = getBlackTypeSID();
            string SQL = @" SELECT PARTNO,PART_NAME FROM PF_PARTNO WHERE PARTNO_TYPE_SID = '"+SID.Replace("'", "''") +"'";
            DataTable dt = DBlayer.ExecuteQuery(SQL);
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ListItem li = new ListItem();
                    li.Text = dt.Rows[i]["PART_NAME"].ToString();
                    li.Value = dt.Rows[i]["PARTNO"].ToString();
                    ddlProduct.Items.Add(li);
                }
            }

            // The blank first item means no product filter, since getSqlCondition skips empty
            // values.
            ddlProduct.Items.Insert(0, new ListItem("", ""));
        }

        private void getMoldType(string partNO)
        {
            ddlMoldType.Items.Clear();
            // A null part number is treated as empty and the lookup returns no rows.
            string SQL = @" SELECT MOULD_TYPE,MOULD_NUM FROM ZZ_MOULD WHERE PARTNO='" + (partNO ?? string.Empty).Replace("'", "''") + "' AND TYPE = 'Black' ORDER BY MOULD_TYPE";
            DataTable dt = DBlayer.ExecuteQuery(SQL);
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ListItem li = new ListItem();
                    li.Text = dt.Rows[i]["MOULD_TYPE"].ToString();
                    // The value packs the mould type and its cave count, for example "A~4", which
                    // getMoldNum splits.
                    li.Value = dt.Rows[i]["MOULD_TYPE"].ToString() + "~" + dt.Rows[i]["MOULD_NUM"].ToString();
                    ddlMoldType.Items.Add(li);
                }
            }
            ddlMoldType.Items.Insert(0, new ListItem("", ""));
        }
     
        /// <summary>
        /// 获得模穴数
        /// </summary>
      
        private void getMoldNum()
        {
            try
            {
                ddlMoldCave.Items.Clear();
                string moldTypeValue = ddlMoldType.SelectedValue;
                // Takes the count after the "~": "A~4" yields caves 1 to 4 plus a blank first
                // item. A value without "~" throws, and the catch below reports it.
                int moldNum = int.Parse(moldTypeValue.Split('~')[1]);
                for (int i = 1; i <= moldNum; i++)
                {
                    ListItem li = new ListItem();
                    li.Text = i.ToString();
                    li.Value = i.ToString();
                    ddlMoldCave.Items.Add(li);
                }
                ddlMoldCave.Items.Insert(0, new ListItem("", ""));
            }
            catch (Exception ex)
            {
                this.WriteClientMessage(this.Page, MessageType.Attention, ex.Message);
            }
        }
       
        #endregion

        #region 下拉菜单

        #region 菜单改变事件操作

        /// <summary>
        /// 料号改变触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlProduct_Changed(object sender, EventArgs e)
        {
            try
            {
                // Any filter change sets doQuery so the next query recomputes the total.
                doQuery = true;
                // Dependent lists are cleared first so a stale mould type or cave cannot keep
                // filtering after the product changes.
                ddlMoldType.Items.Clear();
                ddlMoldCave.Items.Clear();
                if (ddlProduct.SelectedValue != string.Empty && ddlProduct.SelectedValue != null)
                {
                    getMoldType(ddlProduct.SelectedValue);
                    ddlMoldCave.Items.Clear();
                }
            }
            catch (Exception ex)
            {
                this.WriteClientMessage(this.Page, MessageType.Attention, ex.Message);
            }
        }
        /// <summary>
        /// 模具型式改变活动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlMoldType_Changed(object sender, EventArgs e)
        {
            try
            {
                doQuery = true;
                // Caves are rebuilt from the newly chosen type; a blank type leaves the cave list
                // empty.
                ddlMoldCave.Items.Clear();
                if (ddlMoldType.SelectedValue != string.Empty && ddlMoldType.SelectedValue != null)
                {
                    getMoldNum();
                }
            }
            catch (Exception ex)
            {
                this.WriteClientMessage(this.Page, MessageType.Attention, ex.Message);
            }
        }
        /// <summary>
        /// 模穴改变活动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlMoldCave_Onchange(object sender, EventArgs e)
        {
            // A cave change only marks the total for recomputation; the grid updates on the next
            // query.
            doQuery = true;
        }
        #endregion
      
        #endregion
      
       
       
    }
}
