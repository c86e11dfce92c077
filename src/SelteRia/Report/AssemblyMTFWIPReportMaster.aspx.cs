/*
 * Lists the lots in status Wait at operation MTF1 that have an equipment-load history record, with
 * filters for product, department, equipment, work order, match code and lot prefix. AJAX
 * callbacks reach UpdatePanel1_AJAXRefresh, which routes on each control's CallbackArgument
 * attribute (set on first load) or on the pager's type. QueryData builds the SQL from
 * SQLDataString plus the sort clause in stor, fetches one page through rpsManage, and binds both
 * the grid and the pager. The full SQL is kept in ViewState as toExcelSQL, so the export reruns
 * the same filters and sort without paging. The ViewState flag doQuery limits the separate
 * total-quantity query to runs after a new search, so moving between pages does not repeat it.
 */
#region USING NAMESPACE
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using Fenreno.BLL;
using System.Text;
using System.IO;
using FenrenoExtendion.Common;
#endregion
namespace SelteRia.Report
{
    public partial class AssemblyMTFWIPReportMaster : PageBase
    {
        #region 属性
        /// <summary>
        /// Plain fields, so their values do not survive a postback; QueryData recomputes both on
        /// every query.
        /// </summary>
        private int TotalPageCount;
        private int TotalRecordCount;
        //排序
        private RpsManage rpsManage = new RpsManage();
        /// <summary>
        /// ORDER BY clause appended to the list query, kept in ViewState so a sort survives
        /// postbacks; it is null until a column is sorted, and appending null adds nothing.
        /// </summary>
        private string stor
        {
            get
            {
                return (string)ViewState["AssemblyMTFWIPReportMaster:stor_VIEW"];
            }
            set
            {
                ViewState["AssemblyMTFWIPReportMaster:stor_VIEW"] = value;
            }
        }

        //excel
        private string toExcelSQL
        {
            get
            {
                // Last list query including its sort, written by QueryData; null or empty means no
                // query has run yet, which the export checks.
                return (string)ViewState["AssemblyMTFWIPReportMaster:toExcelSQL"];
            }
            set
            {
                ViewState["AssemblyMTFWIPReportMaster:toExcelSQL"] = value;
            }
        }
        //Query設置是否查詢數量
        private bool doQuery
        {
            get
            {
                // Defaults to true when unset, so the first query on the page also computes the
                // total quantity.
                if (ViewState["AssemblyMTFWIPReportMaster:doQuery"] == null)
                    ViewState["AssemblyMTFWIPReportMaster:doQuery"] = true;
                return (bool)ViewState["AssemblyMTFWIPReportMaster:doQuery"];
            }
            set
            {
                ViewState["AssemblyMTFWIPReportMaster:doQuery"] = value;
            }
        }
        /// <summary>
        /// Default only; QueryData overwrites it from ddltopN on every query.
        /// </summary>
        private int pageSize = 10;
        /// <summary>
        /// Replaced from Session on first load only; because it is a field, every postback starts
        /// again from this default.
        /// </summary>
        private string userID = "Admin";
        private string fileName = "AssemblyMTFWIPReportMaster.xls";
        DataBaseLayer DBlayer = new DataBaseLayer();
        #endregion
        #region PAGE

        protected void Page_Load(object sender, EventArgs e)
        {
            // The permission check runs on every request, before the first-load setup.
            checkUserPermission("AssemblyMTFWIPReportMaster.aspx");
            lblFunctionTitle.Text = "AS-08 MTF在制品明细查询";
            if (!IsPostBack)
            {
                // ToString throws if the session has no UserID entry.
                userID = this.Session["UserID"].ToString();
                SetControlsCallbackArgument();
                getProduct();
            }
        }
        #endregion
        #region 事件
        /// <summary>
        /// 与Javascript Function SendToServer（）回调函数参数
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            //工具栏
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            // These attribute values are the keys UpdatePanel1_AJAXRefresh switches on, so they
            // must match its case labels.
            ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddlProduct.Attributes.Add("CallbackArgument", "ddlProduct");
            //グレビュー
            ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
            //条件
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");

        }
        /// <summary>
        /// updatepanel刷新
        /// AJAX刷新
        /// </summary>
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl webcontrol = null;

            // The pager user control is recognised by its runtime type name rather than by an
            // attribute, and its events always mean a page move.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                //迁移
                onDataTableMovePaged();
                return;
            }
            else
            {
                // Any other sender is assumed to be a WebControl carrying a CallbackArgument
                // attribute.
                webcontrol = (WebControl)sender;
                switch (webcontrol.Attributes["CallbackArgument"])
                {
                    case "ImgBtnQuery":
                        // A new search sets doQuery so the total is recomputed, and restarts at
                        // page 0.
                        doQuery = true;
                        QueryData(0);
                        break;
                    case "ddltopN":
                        ddltopN_SelectedIndexChanged();
                        break;
                    // Nothing to do here, because pager events already returned above.
                    case "ucPaging":
                        break;
                    case "ImgBtn_Hide_show":
                        ShowOrHide();
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 查询按钮
        /// 根据条件查询数据
        /// </summary>
        protected void QueryData(int pageIndex)
        {
            try
            {
                // "*" falls back to 10 rows; for example, "50" gives a page size of 50.
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                string sql = SQLDataString();
                if (sql == null) return;
                //拼接排序
                sql += stor;
                // Saved before the query runs, so the export uses the same filters and sort.
                toExcelSQL = sql;
                TotalRecordCount = 0;
                // Returns only the requested page and reports the overall match count through the
                // out parameter.
                DataTable dt = rpsManage.QueryLikeCondition(sql, pageIndex, pageSize, out TotalRecordCount);
                // Ceiling division: 23 records at page size 10 gives 23 % 10 = 3, so 2 + 1 = 3
                // pages, while 20 records give exactly 2.
                TotalPageCount = TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1;
                // The pager is bound even when the result is empty, so it shows zero records.
                ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);

                if (dt != null && dt.Rows.Count > 0)
                {
                    // The page's table is cached for gvData_PageIndexChanging, which rebinds it
                    // without querying.
                    this.Session["AssemblyMTFWIPReportMaster:gvData"] = dt;
                    this.gvData.DataSource = dt;
                    this.gvData.DataBind();
                    // The total is queried only after a new search or a filter change; clearing
                    // the flag lets later page moves keep the label.
                    if (doQuery)
                    {
                        string[] sum = getTotalCount();
                        // Thousands separators are added; for example, "12345" is shown as
                        // "12,345".
                        lblQuantity.Text = string.Format("{0:#,##0}", int.Parse(sum[0]));
                        doQuery = false;
                    }                    
                }
                else
                {
                    // An empty result sets the label directly and leaves doQuery unchanged.
                    lblQuantity.Text = "0";
                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the client through the AJAX message instead of being
                // rethrown.
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }


        }
        /// <summary>
        /// 查询SQL语句，拼接where语句
        /// </summary>
        /// <returns></returns>
        private string SQLDataString()
        {

            string sql = string.Empty;
            // The hour is compared as a two-digit string, so hours 08 to 19 count as the day shift
            // (日班) and all others as the night shift (夜班); for example, '07' and '20' are both
            // night.
            sql = @"SELECT 
                        W.UPDATE_DATE CREATE_DATE,
                        E.EQP_NO EQPNO,
                        W.WO WO,
                        W.LOT LOT,
                        W.ATTRIBUTE_02 MATCHCODE,
                        W.ATTRIBUTE_01 PARTNO,
                        W.QUANTITY QUANTITY,
                        fn_get_user_department(W.UPDATE_USER) DEPARTMENT,
                        (CASE WHEN (TO_CHAR(W.UPDATE_DATE,'HH24')>'07' AND TO_CHAR(W.UPDATE_DATE,'HH24')<'20') THEN '日班' ELSE '夜班' END) SHIFT
                    FROM WP_LOT W
                    LEFT JOIN WP_LOT_HIST H ON W.LOT_SID = H.LOT_SID
                    JOIN WP_EQP_TRACE E ON H.ACTION_LINK_SID = E.ACTION_LINK_SID
                    WHERE H.ACTION = 'EQP_LOAD_LOT'
                    AND H.APPLICATION_NAME='AssemblyCheckOut' 
                    AND E.ACTION='EQP_LOAD_LOT'
                    AND W.STATUS = 'Wait'
                    AND W.OPERATION='MTF1' 
                    AND W.FUN_NAME='Assembly-0012'   
                ";
            string condition = getSqlCondition();
            // The base query already has a WHERE, so the leading WHERE produced by getSqlCondition
            // is turned into AND.
            if (sql.IndexOf("WHERE") > 0)
            {
                condition = condition.Replace("WHERE", "AND");
            }
            sql += condition;
            return sql;
        }

        private string getSqlCondition()
        {
            // Each filled filter adds one line; the first gets WHERE and the rest get AND, decided
            // by whether sb is still empty. Product X with work order A1 gives " WHERE
            // W.ATTRIBUTE_01 = 'X'" followed by " AND W.WO LIKE 'A1%'".
            StringBuilder sb = new StringBuilder();
            if ((ddlProduct.SelectedValue) != string.Empty && ddlProduct.SelectedValue != null)
            {
                // Product is an exact match on the dropdown value, with single quotes doubled.
                sb.AppendFormat(" {0} W.ATTRIBUTE_01 = '{1}' " + Environment.NewLine, sb.Length > 0 ? "AND" : "WHERE", ddlProduct.SelectedValue.Replace("'", "''"));
            }

            if (txtDepartment.Text!=string.Empty && txtDepartment.Text != null)
            {
                // Text filters are prefix matches (LIKE 'value%'), trimmed, with single quotes
                // removed.
                string department = txtDepartment.Text.Trim().Replace("'", "");
                sb.AppendFormat(" {0} fn_get_user_department(W.UPDATE_USER) LIKE '{1}%' " + Environment.NewLine, sb.Length > 0 ? "AND" : "WHERE", department);
            }
            if (txtEQPNO.Text!=string.Empty && txtEQPNO.Text != null)
            {
                string eqpno = txtEQPNO.Text.Trim().Replace("'", "");
                sb.AppendFormat(" {0} E.EQP_NO LIKE '{1}%' " + Environment.NewLine, sb.Length > 0 ? "AND" : "WHERE", eqpno);
            }

            if (txtWO.Text != string.Empty && txtWO.Text != null)
            {
                string wo = txtWO.Text.Trim().Replace("'", "");
                sb.AppendFormat(" {0} W.WO LIKE '{1}%' " + Environment.NewLine, sb.Length > 0 ? "AND" : "WHERE", wo);
            }

            if (txtMatchCode.Text != string.Empty && txtMatchCode.Text != null)
            {
                string matchcode = txtMatchCode.Text.Trim().Replace("'", "");
                sb.AppendFormat(" {0} W.ATTRIBUTE_02 LIKE '{1}%' " + Environment.NewLine, sb.Length > 0 ? "AND" : "WHERE", matchcode);
            }
            if (txtMatchNo.Text != string.Empty && txtMatchNo.Text != null)
            {
                string matchno = txtMatchNo.Text.Trim().Replace("'", "");
                sb.AppendFormat(" {0} W.LOT LIKE '{1}%' " + Environment.NewLine, sb.Length > 0 ? "AND" : "WHERE", matchno);
            }
            return sb.ToString();
        }
        /// <summary>
        /// 缓存当前页控件数据
        /// 实现控件上数据分页功能
        /// </summary>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The grid's own paging reuses the table cached in Session by QueryData instead of
            // querying again.
            gvData.PageIndex = e.NewPageIndex;
            gvData.DataSource = (DataTable)this.Session["AssemblyMTFWIPReportMaster:gvData"];
            gvData.DataBind();
        }
        /// <summary>
        /// 迁移分页还原
        /// </summary>
        private void onDataTableMovePaged()
        {
            try
            {
                // The pager's current index is passed on; doQuery is untouched here, so the total
                // is not recomputed on a page move.
                Int32 currentPageIndex = ucPaging.PageIndex;
                QueryData(currentPageIndex);
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(this.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// 设置样式、类型、绑定
        /// 判断是否有数据行
        /// </summary>
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {

                DataControlRowType EGridViewRowType = e.Row.RowType;
                // Header, footer and pager rows get no hover handlers.
                if (EGridViewRowType != DataControlRowType.DataRow) return;

                // Calls the client functions SetNewStyle and SetOldStyle.
                e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
            }
            catch (Exception ex)
            {
                WriteClientMessage(this.Page, MessageType.Error, ex.Message);

            }

        }

        /// <summary>
        /// 重置数据
        /// </summary>
        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Stores the row's current background in the client variable aa on mouseover and
                // restores it on mouseout.
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
            }
        }
        /// <summary>
        /// 導出Excel
        /// </summary>
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            string strMessage;
            GridView gv = gvData;
            // No query has run yet on this page, so there is nothing to export.
            if ((toExcelSQL == "") || (toExcelSQL == null))
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Information, "没有数据可导出", "");
            }
            else
            {
                try
                {
                    strMessage = "";
                    // Paging is turned off so the grid renders every row for the file.
                    gv.AllowPaging = false;
                    // Reruns the saved SQL as one unpaged query.
                    DataTable dt = rpsManage.ABClearInOutQueryData(toExcelSQL);
                    if (dt.Rows.Count == 0)
                    {
                        WriteClientMessageForAjax(Master.Page, MessageType.Information, "没有数据可导出", "");
                        return;
                    }
                    gv.DataSource = dt;
                    gv.DataBind();

                    // ExcelUtil writes the grid to the response under fileName and reports success
                    // through its return value.
                    if (ExcelUtil.SaveToExcel(fileName, gv, Response, out strMessage))
                    {
                        WriteClientMessageForAjax(Master.Page, MessageType.Information, Resources.SelteRiaFace.ExportSuccess);
                    }
                    else
                    {
                        WriteClientMessageForAjax(Master.Page, MessageType.Information, Resources.SelteRiaFace.ExportFail);
                    }
                }
                catch (Exception ex)
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
                }


            }
        }

        /// <summary>
        /// 删除历史文件
        /// </summary>
        /// <param name="dir"></param>
        private static void DeleteFolder(string dir, string userID)
        {
            try
            {
                // 去除文件夹和子文件夹没有写权限的文件属性
                string[] fileList = Directory.GetFileSystemEntries(dir);
                // Only entries whose path contains userID are touched; every other entry is
                // skipped.
                for (int i = 0; i < fileList.Length; i++)
                {
                    string file = fileList[i];
                    if (!file.Contains(userID))
                        continue;
                    // Directories are not deleted; only files are removed.
                    if (File.Exists(file))
                    {
                        FileInfo fi = new FileInfo(file);
                        if (fi.Attributes.ToString().IndexOf("Readonly") != 1)
                        {
                            // Resetting attributes to Normal lets File.Delete remove a read-only
                            // file, which it otherwise refuses.
                            fi.Attributes = FileAttributes.Normal;
                        }
                        File.Delete(file);
                    }

                }

            }
            catch (Exception)
            {
                // The exception is rethrown unchanged to the caller.
                throw;
            }
        }

        /// <summary>
        /// 查询起始条数
        /// </summary>
        protected void ddltopN_SelectedIndexChanged()
        {
            // "*" leaves the grid's page size as it is, and QueryData then uses 10 rows.
            if (ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                pageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }
            // Reloads from the first page without setting doQuery, so the total label is kept.
            QueryData(0);
            gvData.Focus();
        }
        /// <summary>
        /// 排序
        /// </summary>
        protected void gvData_Sorting(Object sender, GridViewSortEventArgs e)
        {

            string sortExpression = e.SortExpression;
            string sortDirection = "ASC";
            // Clicking the same column again toggles the direction (ASC becomes DESC and back); a
            // different column starts at ASC.
            if (sortExpression == gvData.Attributes["SortExpression"])
                sortDirection = gvData.Attributes["SortDirection"].ToString() == sortDirection ? "DESC" : "ASC";
            gvData.Attributes["SortExpression"] = sortExpression;
            gvData.Attributes["SortDirection"] = sortDirection;
            BindgvData();
        }

        /// <summary>
        /// 排序绑定
        /// </summary>
        private void BindgvData()
        {
            string sortExpression = gvData.Attributes["SortExpression"];
            string sortDirection = gvData.Attributes["SortDirection"];
            if (!(string.IsNullOrEmpty(sortExpression) || string.IsNullOrEmpty(sortDirection)))
            {
                // Builds, for example, " ORDER BY WO DESC" and stores it in stor; with no column
                // or direction recorded, the previous stor stays.
                stor = " ORDER BY " + string.Format("{0} {1}", sortExpression, sortDirection);
            }
            // Requeries at the pager's current page, so the sort applies without leaving that
            // page.
            QueryData(ucPaging.PageIndex);
        }        
        /// <summary>
        /// 查詢結果
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        private DataTable getResult(string sql)
        {
            DataTable dt = DBlayer.ExecuteQuery(sql);
            return dt;
        }

        /// <summary>
        /// 总数量
        /// </summary>
        /// <returns></returns>
        private string[] getTotalCount()
        {
            string strSQL = string.Empty;
            // One element, which stays null if the query returns no row.
            string[] sum = new string[1];
            // Same base filters as the list query, but summing QUANTITY; NVL turns a sum with no
            // matches into 0.
            strSQL += @"SELECT NVL(SUM(W.QUANTITY),0) QUANTITY
                    FROM WP_LOT W
                    LEFT JOIN WP_LOT_HIST H ON W.LOT_SID = H.LOT_SID
                    JOIN WP_EQP_TRACE E ON H.ACTION_LINK_SID = E.ACTION_LINK_SID 
                    WHERE H.ACTION = 'EQP_LOAD_LOT'
                    AND H.APPLICATION_NAME='AssemblyCheckOut' 
                    AND E.ACTION='EQP_LOAD_LOT'
                    AND W.STATUS = 'Wait'
                    AND W.OPERATION='MTF1' 
                    AND W.FUN_NAME='Assembly-0012' ";
            // Uses the same conditions as the list, so the total covers every filtered row across
            // all pages.
            string condition = getSqlCondition();
            if(strSQL.IndexOf("WHERE")>0)
            {
                condition = condition.Replace("WHERE","AND");
            }
            strSQL+= condition;
             DataTable dt = getResult(strSQL);
            if (dt != null && dt.Rows.Count > 0)
            {
                sum[0] = dt.Rows[0]["QUANTITY"].ToString();
            }
            return sum;
        }

        /// <summary>
        /// 产品名称
        /// </summary>
        private void getProduct()
        {
            ddlProduct.Items.Clear();

            string strSQL = " SELECT PARTNO_CATEGORY_NO,PARTNO_CATEGORY_NAME FROM ZZ_PARTNO_CATEGORY ";
            DataTable dt = DBlayer.ExecuteQuery(strSQL);
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ListItem li = new ListItem();
                    // The category number is shown as the text, while the category name is the
                    // value that the filter compares with ATTRIBUTE_01.
                    li.Text = dt.Rows[i]["PARTNO_CATEGORY_NO"].ToString();
                    li.Value = dt.Rows[i]["PARTNO_CATEGORY_NAME"].ToString();
                    ddlProduct.Items.Add(li);
                }
            }
            // A blank first item means no product filter, because getSqlCondition skips an empty
            // value.
            ddlProduct.Items.Insert(0, new ListItem("", ""));
        }
        /// <summary>
        /// product下拉选项修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlProduct_Onchange(object sender, EventArgs e)
        {
            // Makes the next query recompute the total quantity for the new product.
            doQuery = true;
        }
          /// <summary>
        /// 條碼修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtMatchNo_Onchange(object sender, EventArgs e)
        {
            // Makes the next query recompute the total quantity for the new lot filter.
            doQuery = true;
        }
        #endregion
    }
}
