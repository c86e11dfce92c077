/*
 * Builds a daily output report of packed L+V vacuum boxes from ZZ_VCM_TO_VACUUM_SUMMARY, grouped
 * by product, customer and day or night shift, with paging, sorting and Excel export. Each AJAX
 * callback comes through UpdatePanel1_AJAXRefresh, which dispatches on the sender to QueryData or
 * to the list handlers. QueryData builds the SQL through SQLDataString and getSqlCondition,
 * appends the sort clause kept in view state, fetches one page and shows the overall box total
 * from getTotalCount. The last full SQL is saved in view state so a later export can rerun it
 * without paging. The product list fills the customer list, so getProduct must run before the
 * customer filter is usable.
 */
using System;
using System.Security;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using FenrenoExtendion.Common;
using System.Data.SqlClient;
using AjaxControlToolkit;
using Fenreno.BLL;
using SelteRia.UserControl;
using System.Globalization;
using System.Text;

namespace SelteRia.Report
{
    public partial class LVToVacuumReportMaster : Fenreno.BLL.PageBase
    {
        #region 連接池物件
        /// <summary>
        /// Rows per page; QueryData resets it from ddltopN on every query, so this default only
        /// matters before a query runs.
        /// </summary>
        private int pageSize = 10;               // 每頁顯示多少筆
        private string userID = "Admin";
        private string fileName = "LVToVacuumReportMaster.xls";
        private RpsManage rpsManage = new RpsManage();
        private DataBaseLayer DBlayer = new DataBaseLayer();
        /// <summary>
        /// Recomputed on each query; unlike stor and toExcelSQL they are not kept across postbacks.
        /// </summary>
        private int TotalPageCount, TotalRecordCount;
        #endregion

        /// <summary>
        /// ORDER BY clause appended to the query; kept in view state so a chosen sort survives
        /// paging and later queries.
        /// </summary>
        private string stor { get { return (string)this.ViewState["LVToVacuumReportMaster:stor_VIEW"]; } set { this.ViewState["LVToVacuumReportMaster:stor_VIEW"] = value; } }
        /// <summary>
        /// Full SQL of the last successful query, sort included; the export button reruns it, so it
        /// is empty until a query has run.
        /// </summary>
        private string toExcelSQL { get { return (string)this.ViewState["LVToVacuumReportMaster:toExcelSQL"]; } set { this.ViewState["LVToVacuumReportMaster:toExcelSQL"] = value; } }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before any control is set up.
            checkUserPermission("LVToVacuumReportMaster.aspx");
            lblFunctionTitle.Text = "AS-03 L+V抽真空产出日报表";
            if (!IsPostBack)
            {
                userID = Session["UserID"].ToString();
                // WebControl attributes are kept in view state, so setting the callback tags once
                // on first load still lets postbacks be dispatched.
                SetControlsCallbackArgument();
                // Also fills the customer list, because getProduct ends by calling
                // ddlProduct_Changed.
                getProduct();
                // With a "/" in a custom format, .NET writes the culture's date separator; the
                // Replace turns a dash separator back into a slash.
                txtDate.Text = DateTime.Now.ToString("yyyy/MM/dd").Replace("-", "/");
            }
        }

        private void SetControlsCallbackArgument()
        {
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddlProduct.Attributes.Add("CallbackArgument", "ddlProduct");
            ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
        }

        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl wc = null;
            // The paging user control is recognised by its compiled ASP.NET type name; every other
            // sender must carry a CallbackArgument attribute or the cast and switch below do not
            // apply.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx") { onDataTableMovePaged(); }
            else
            {
                wc = (WebControl)sender;
                switch (wc.Attributes["CallbackArgument"])
                {
                    case "ImgBtnQuery": QueryData(0); break;
                    case "ddltopN": ddltopN_SelectedIndexChanged(); break;
                    case "ucPaging": break;
                    case "ddlProduct":ddlProduct_Changed(sender, e); break;
                    case "ImgBtn_Hide_show": ShowOrHide(); break;
                }
            }
        }

        #region 控件事件

        /// <summary>
        /// 查询方法
        /// </summary>
        protected void QueryData(int pageIndex)
        {
            try
            {
                // "*" has no numeric value, so it falls back to 10 rows.
                pageSize = this.ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(this.ddltopN.SelectedValue);
                string strSql = SQLDataString();
                // A null query means the date check failed and a message was already sent to the
                // client.
                if (strSql == null)
                    return;
                else
                    strSql += this.stor;
                toExcelSQL = strSql;
                TotalRecordCount = 0;
                DataTable dt = rpsManage.QueryLikeCondition(strSql, pageIndex, pageSize, out this.TotalRecordCount);
                // Ceiling division, e.g. 25 records at 10 per page gives 25 / 10 = 2 plus 1 for
                // the remainder, so 3 pages.
                TotalPageCount = (TotalRecordCount % pageSize == 0) ? TotalRecordCount / pageSize : (TotalRecordCount / pageSize) + 1;
                ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Cached so gvData_PageIndexChanging can rebind without querying again; it is
                    // only replaced when the query returns rows.
                    this.Session["LVToVacuumReportMaster:gvData"] = dt;
                    this.gvData.DataSource = dt;
                    this.gvData.DataBind();
                    // The total comes from a separate SUM over all matching rows, not just the
                    // rows on this page.
                    int count = getTotalCount();
                    lblQuantity.Text = string.Format("{0:#,##0}", count);
                }
                else
                {
                    lblQuantity.Text = "0";
                }
            }
            catch (Exception ex)
            {
                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// 根據傳入條件返回sql語側
        /// </summary>
        private string SQLDataString()
        {
            // Quotes are removed before measuring, so a date made only of quotes counts as empty.
            if (txtDate.Text.Trim().Replace("'", "").Length == 0)
            {
                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Tips, Resources.Message.MustInput, lblDate.Text);
                return null;
            }
            try
            {
                // Only checks the format; the parsed value is thrown away and the text is used as
                // typed.
                DateTime.Parse(txtDate.Text);
            }
            catch (Exception)
            {
                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Tips, Resources.Message.FormatError, lblDate.Text);
                return null;
            }
            
            string strSql = string.Empty;
            
            #region sql
            // The CREATE_DATE column is the typed date text placed in every row, not a value read
            // from the table.
            strSql =@"SELECT '"+EscapeSql(txtDate.Text)+@"' CREATE_DATE,
                        A.PRODUCT PRODUCT,
                        A.CUSTOMER CUSTOMER,
                        (CASE WHEN (TO_CHAR(A.CREATE_DATE,'HH24')>'07' AND TO_CHAR(A.CREATE_DATE,'HH24')<'20') THEN '日班' ELSE '夜班' END)  SHIFT,
                        COUNT(DISTINCT A.INNERBOX) VACUUMCOUNT,
                        MAX(A.BOX_QTY) VACUUMQUANTITY,
                        SUM(A.BOX_QTY) QUANTITY
                        FROM ZZ_VCM_TO_VACUUM_SUMMARY A
                ";

            #endregion
            string SqlCondition = getSqlCondition();

            strSql += SqlCondition;
            // The shift CASE is repeated because Oracle cannot group by a select-list alias.
            strSql += "GROUP BY A.PRODUCT,A.CUSTOMER,(CASE WHEN (TO_CHAR(A.CREATE_DATE,'HH24')>'07' AND TO_CHAR(A.CREATE_DATE,'HH24')<'20') THEN '日班' ELSE '夜班' END) ";
            if (stor == "" || stor == null) stor = " ORDER BY CREATE_DATE ";
            return strSql;
        }

        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value stays inside a SQL string literal, e.g. a'b
            // becomes a''b; null passes through.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds the WHERE clause shared by the report and the total queries; the first condition
        /// gets WHERE and later ones AND, and with no conditions it returns an empty string.
        /// </summary>
        private string getSqlCondition()
        {
            StringBuilder sbstrSql = new StringBuilder();
            string dateFrom = string.Empty;
            string dateEnd = string.Empty;
            string yesterday;
            DateTime nowdate = Convert.ToDateTime(txtDate.Text);
            nowdate = nowdate.AddDays(-1);
            // The previous day is formatted with dashes for the night-shift start, while the typed
            // date is used with its own separators.
            yesterday = nowdate.ToString("yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo);
            if (txtDate.Text != string.Empty && txtDate.Text != null)
            {
                if (!string.IsNullOrEmpty(ddlProduct.SelectedValue.Trim()))
                {
                    // Filters by the selected item's text, the category number, while getCustomer
                    // filters by the item's value, the category SID.
                    sbstrSql.AppendFormat(" {0} A.PRODUCT = '{1}' " + Environment.NewLine, sbstrSql.Length > 0 ? "AND" : "WHERE", EscapeSql(ddlProduct.SelectedItem.Text.Trim()));
                }
                //取客戶代碼
                if (ddlCustomer.SelectedValue != string.Empty && ddlCustomer.SelectedValue != null)
                {
                    sbstrSql.AppendFormat(" {0} A.CUSTOMER = '{1}' " + Environment.NewLine, sbstrSql.Length > 0 ? "AND" : "WHERE", EscapeSql(ddlCustomer.SelectedValue));
                }
                //取輸入日期--班別
                if (ddlShift.SelectedValue == "1")
                {
                    dateFrom = txtDate.Text + " 08:00:00";
                    dateEnd = txtDate.Text + " 20:00:00";
                }
                else if (ddlShift.SelectedValue == "2")
                {
                    dateFrom = yesterday + " 20:00:00";
                    dateEnd = txtDate.Text + " 08:00:00";
                }
                else
                {
                    dateFrom = yesterday + " 20:00:00";
                    dateEnd = txtDate.Text + " 20:00:00";
                }
                // The time window is applied only when a shift value is chosen; with an empty
                // value no date filter is added at all.
                if (ddlShift.SelectedValue != string.Empty && ddlShift.SelectedValue != null)
                {
                    sbstrSql.AppendFormat(" {0} A.CREATE_DATE >= TO_DATE('{1}','YYYY-MM-DD HH24:MI:SS') " + Environment.NewLine, sbstrSql.Length > 0 ? "AND" : "WHERE", EscapeSql(dateFrom));
                    // The end bound is exclusive, so a record stamped exactly at the end time
                    // belongs to the next window.
                    sbstrSql.AppendFormat(" {0} A.CREATE_DATE < TO_DATE('{1}','YYYY-MM-DD HH24:MI:SS')  " + Environment.NewLine, sbstrSql.Length > 0 ? "AND" : "WHERE", EscapeSql(dateEnd));
                }
            }
            return sbstrSql.ToString();
        }

        /// <summary>
        /// gridview分頁功能實現.
        /// </summary>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            this.gvData.PageIndex = e.NewPageIndex;
            // Rebinds from the table cached by the last QueryData that returned rows.
            this.gvData.DataSource = (DataTable)this.Session["LVToVacuumReportMaster:gvData"];
            this.gvData.DataBind();
        }
        /// <summary>
        /// 上一頁/下一頁顯示多頁記錄
        /// </summary>
        private void onDataTableMovePaged()
        {
            try
            {
                // The paging control already holds the page the user moved to; the query runs
                // again for just that page.
                int pageIndex = ucPaging.PageIndex;
                QueryData(pageIndex);
            }
            catch (Exception ex)
            {
                base.WriteClientMessageForAjax(this.Page, MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// gridview 突出顯示
        /// </summary>
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    // Calls client script functions that must be defined on the page or its
                    // master.
                    e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                    e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
                }
            }
            catch (Exception ex)
            {
                base.WriteClientMessage(this.Page, MessageType.Error, ex.Message);
            }
        }
        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The row's original colour is saved in the page-global variable aa, and
                // onmouseout restores it.
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
            }
        }
        /// <summary>
        /// 導出excel按鈕事件
        /// </summary>
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            // Export needs a prior query, because it reruns the SQL that QueryData saved.
            if (toExcelSQL == "" || toExcelSQL == null)
            {
                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Tips, "没有数据可导出", "");
                return;
            }
            try
            {
                string strError = "";
                // 查詢sql
                GridView dg = gvData;
                // Paging is turned off so the grid renders every row of the rerun query into the
                // file.
                dg.AllowPaging = false;
                // 返回類型data
                DataTable dt = rpsManage.ABClearInOutQueryData(toExcelSQL);
                if (dt.Rows.Count == 0)
                {
                    base.WriteClientMessageForAjax(base.Master.Page, MessageType.Tips, "没有数据可导出", "");
                    return;
                }
                dg.DataSource = dt;
                dg.DataBind();
                // The file is written through the current Response under fileName; strError
                // receives the failure text.
                if (Fenreno.BLL.ExcelUtil.SaveToExcel(fileName, dg, Response, out strError))
                {
                    base.WriteClientMessageForAjax(base.Master.Page, MessageType.Tips, Resources.SelteRiaFace.ExportSuccess);
                }
                else
                {
                    base.WriteClientMessageForAjax(base.Master.Page, MessageType.Tips, Resources.SelteRiaFace.ExportFail);
                }
            }
            catch (Exception ex)
            {
                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Error, ex.Message);
            }
        }
        #endregion

        #region 控件事件

        protected void ddltopN_SelectedIndexChanged()
        {
            // With "*" the grid page size is left unchanged; QueryData then uses 10.
            if (ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(this.ddltopN.SelectedValue);
                pageSize = Convert.ToInt32(this.ddltopN.SelectedValue);
            }
            // Restarts from the first page, since the old page index may not exist at the new page
            // size.
            QueryData(0);
            gvData.Focus();
        }

        /// <summary>
        /// 排序
        /// </summary>
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string sortExpression = e.SortExpression;
            String direction = "ASC";
            // Clicking the column already sorted flips ASC to DESC and back; a new column always
            // starts at ASC.
            if (sortExpression == gvData.Attributes["SortExpression"]) // 同一列排序
            {
                direction = gvData.Attributes["SortDirection"].ToString() == direction ? "DESC" : "ASC";
            }
            gvData.Attributes["SortExpression"] = sortExpression;
            gvData.Attributes["SortDirection"] = direction;
            BindgvData();
        }

        /// <summary>
        /// 排序後台方法
        /// </summary>
        private void BindgvData()
        {
            string sortExpression = gvData.Attributes["SortExpression"];
            string sortDirection = gvData.Attributes["SortDirection"];

            if (!string.IsNullOrEmpty(sortExpression) && !string.IsNullOrEmpty(sortDirection))
            {
                // The sort expression comes from the grid column and becomes the ORDER BY appended
                // by QueryData.
                this.stor = " ORDER BY " + string.Format("{0} {1}", sortExpression, sortDirection);
            }
            // Requeries at the paging control's current page, so the new order applies to that
            // page.
            QueryData(ucPaging.PageIndex);
        }
        #endregion
        /// <summary>
        /// 根據語句返回result
        /// </summary>
        private DataTable getResult(string sql)
        {
            return DBlayer.ExecuteQuery(sql);
        }

        private int getTotalCount()
        {
            string strSql = string.Empty;
            int count = 0;
            #region
            // NVL turns a SUM with no matching rows into 0 instead of null, so the parse below
            // always gets a number.
            strSql += @"SELECT NVL(SUM(A.BOX_QTY),0) QUANTITY FROM ZZ_VCM_TO_VACUUM_SUMMARY A";

            #endregion
            // Uses the same conditions as the report query, so the total matches the rows shown
            // across all pages.
            strSql += getSqlCondition();
           
            DataTable dt = getResult(strSql);

            if (!(dt == null || dt.Rows.Count == 0))
            {
                count = int.Parse(dt.Rows[0]["QUANTITY"].ToString());
            }

            return count;
        }
        private void getProduct()
        {
            try
            {
                ddlProduct.Items.Clear();
                string strSql = @" SELECT PARTNO_CATEGORY_SID,PARTNO_CATEGORY_NO,PARTNO_CATEGORY_NAME FROM ZZ_PARTNO_CATEGORY ";
                DataTable dt = DBlayer.ExecuteQuery(strSql);

                if (dt != null && dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        ListItem _item = new ListItem();
                        // The number is shown and the SID is kept as the value; the customer query
                        // filters on the SID.
                        _item.Text = dt.Rows[i]["PARTNO_CATEGORY_NO"].ToString();
                        _item.Value = dt.Rows[i]["PARTNO_CATEGORY_SID"].ToString();
                        ddlProduct.Items.Add(_item);
                    }
                }

                // The blank first item means "all products" and adds no product filter.
                ddlProduct.Items.Insert(0, new ListItem("", ""));
                ddlProduct.SelectedIndex = 0;
                // Called directly on first load so the customer list is filled for all products.
                ddlProduct_Changed(ddlProduct, null);
            }
            catch (Exception ex)
            {
                base.WriteClientMessage(this.Page, MessageType.Error, ex.Message);
            }
        }
        private void getCustomer()
        {
            try
            {
                ddlCustomer.Items.Clear();
                // WHERE 1=1 lets the optional product filter always be appended with AND.
                string strSql = @" SELECT DISTINCT CUSTOMERS FROM ZZ_PARTNO_CATEGORY_PD_PAG WHERE 1=1";
                if (!string.IsNullOrEmpty(ddlProduct.SelectedValue.Trim()))
                {
                    strSql = strSql + " AND PARTNO_CATEGORY_SID ='" + EscapeSql(ddlProduct.SelectedValue.Trim()) + "'";
                }

                DataTable dt = DBlayer.ExecuteQuery(strSql);

                if (dt != null && dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        ListItem _item = new ListItem();
                        _item.Text = dt.Rows[i]["CUSTOMERS"].ToString();
                        _item.Value = dt.Rows[i]["CUSTOMERS"].ToString();
                        ddlCustomer.Items.Add(_item);
                    }
                }

                // The blank first item means "all customers" and adds no customer filter.
                ddlCustomer.Items.Insert(0, new ListItem("", ""));
            }
            catch (Exception ex)
            {
                base.WriteClientMessage(this.Page, MessageType.Error, ex.Message);
            }
        }
        protected void ddlProduct_Changed(object sender, EventArgs e)
        {
            try
            {
                // Rebuilds the customer list for the product now selected, clearing any earlier
                // customer choice.
                getCustomer();
            }
            catch (Exception ex)
            {
                base.WriteClientMessage(this.Page, MessageType.Error, ex.Message);
            }
        }
    }
}
