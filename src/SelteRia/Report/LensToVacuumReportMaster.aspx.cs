/*
 * Builds a paged, sortable daily report of lens vacuum packing output, grouped by product,
 * customer and shift, and lets the user export the full result to Excel. Query and paging requests
 * arrive through UpdatePanel1_AJAXRefresh, which dispatches to QueryData. QueryData combines
 * SQLDataString's grouped SELECT, the filter from getSqlCondition and the ORDER BY suffix kept in
 * stor. The finished SQL is saved in view state so sorting, paging and export can re-run it. The
 * product list drives the customer list, and the same filter feeds both the grid and the overall
 * quantity total.
 */
#region Using Directives
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Configuration;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using System.IO;
using Fenreno.BLL;
using FenrenoExtendion.Common;
using AjaxControlToolkit;
#endregion

namespace SelteRia.Report
{
    public partial class LensToVacuumReportMaster : PageBase
    {
        #region global variables

        /// <summary>
        /// Rows per page for the paged query; QueryData resets it from ddltopN on every call, so
        /// this starting value applies only until the first query.
        /// </summary>
        private int pageSize = 10;

        /// <summary>
        /// Both counts are recomputed on each QueryData call and are not kept between requests.
        /// </summary>
        private int TotalPageCount;
        private int TotalRecordCount;
        private string userID = "Admin";
        /// <summary>
        /// Name of the workbook that ImgBtnExportToExcel sends through ExcelUtil.SaveToExcel.
        /// </summary>
        private string fileName = "LensToVacuumReportMaster.xls";

        /// <summary>
        /// rpsManage runs the paged report query and the export query, while DBlayer below runs the
        /// unpaged lookups for dropdowns and totals.
        /// </summary>
        private RpsManage rpsManage = new RpsManage();
        FenrenoExtendion.Common.DataBaseLayer DBlayer = new FenrenoExtendion.Common.DataBaseLayer();


        /// <summary>
        /// ORDER BY suffix appended to the report SQL, kept in view state across postbacks;
        /// SQLDataString fills in a default when empty and BindgvData replaces it after a sort.
        /// </summary>
        private string stor
        {
            get { return (string)ViewState["LensToVacuumReportMaster:stor_VIEW"]; }
            set { ViewState["LensToVacuumReportMaster:stor_VIEW"] = value; }
        }

        /// <summary>
        /// Last full report SQL, including ORDER BY, kept so the Excel export can re-run it without
        /// paging; it stays null until a query has passed date validation.
        /// </summary>
        private string toExcelSQL
        {
            get { return (string)ViewState["LensToVacuumReportMaster:toExcelSQL"]; }
            set { ViewState["LensToVacuumReportMaster:toExcelSQL"] = value; }
        }


        #endregion
        #region page event


        /// <summary>
        /// The permission check runs on every request, but lists and the default date are set only
        /// on the first load, so postbacks keep the user's selections.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.checkUserPermission("LensToVacuumReportMaster.aspx");
            this.lblFunctionTitle.Text = "AS-02 Lens抽真空产出日报表";
            if (!IsPostBack)
            {
                userID = Session["UserID"].ToString();
                SetControlsCallbackArgument();
                getProduct();

                // The "/" in the format string is the culture's date separator, so Replace turns a
                // dash separator into a slash and the box always shows year/month/day with
                // slashes.
                txtDate.Text = DateTime.Now.ToString("yyyy/MM/dd").Replace("-","/");
            }
        }
        #region SetControlsCallbackArgument
        /// <summary>
        /// Tags each AJAX trigger with its own ID so UpdatePanel1_AJAXRefresh can tell which
        /// control raised the refresh.
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            this.ImgBtnQuery.Attributes.Add("CallbackArgument", this.ImgBtnQuery.ID);
            this.ddltopN.Attributes.Add("CallbackArgument", this.ddltopN.ID);
            this.ImgBtnQuery.Attributes.Add("CallbackArgument", this.ImgBtnQuery.ID);
            this.ddlProduct.Attributes.Add("CallbackArgument", this.ddlProduct.ID);
            this.ucPaging.Attributes.Add("CallbackArgument", this.ucPaging.ID);
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", this.ImgBtn_Hide_show.ID);
        }
        /// <summary>
        /// Routes every partial-page refresh to its handler. The paging user control is recognized
        /// by its runtime type name; every other sender is cast to WebControl and matched on the
        /// CallbackArgument attribute.
        /// </summary>
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl WC = null;

            // Paging events are handled here, before the cast, so the "ucPaging" case below is
            // reached only if the control is matched through its attribute.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                onDataTableMovePaged();
            }
            else
            {
                WC = (WebControl)sender;
                switch (WC.Attributes["CallbackArgument"])
                {
                    case "ImgBtnQuery":
                        QueryData(0);
                        break;
                    case "ddltopN":
                        ddltopN_SelectedIndexChanged();
                        break;
                    case "ucPaging":
                        break;
                    case "ddlProduct":
                        ddlProduct_Changed(sender,e);
                        break;
                    case "ImgBtn_Hide_show":
                        ShowOrHide();
                        break;
                }
            }
        }
        #endregion
        #endregion


        #region button event

       
        /// <summary>
        /// Runs one page of the report. The order is: build the SQL, append the sort, save it for
        /// export, then fetch the page with its total row count. If validation fails, the method
        /// returns before the grid or labels change, and any exception is shown as a message box.
        /// </summary>
        protected void QueryData(int pageIndex)
        {
            try
            {
                // The "*" option means "all" in the dropdown, but here it falls back to a page
                // size of 10.
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                string strSql = SQLDataString();
                if (strSql == null) return;

                // stor must be read after SQLDataString, because that call sets the default ORDER
                // BY when none is stored yet.
                strSql = strSql + stor;

                toExcelSQL = strSql;

                TotalRecordCount = 0;

                DataTable dt = rpsManage.QueryLikeCondition(strSql, pageIndex, pageSize, out TotalRecordCount);
                // This is ceiling division. For example, 23 records with a page size of 10 give 23
                // % 10 = 3, so 23 / 10 + 1 = 3 pages; 20 records give exactly 2.
                TotalPageCount = TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1;
                ucPaging.BindUI(this.gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);
                
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Caches only the current page's rows, which the paging and sorting handlers
                    // read back from session.
                    Session["LensToVacuumReportMaster:gvData"] = dt;
                    gvData.DataSource = dt;
                    gvData.DataBind();

                    // The label shows the quantity across the whole filter, not just the rows on
                    // this page.
                    int totalAmt =getTotalCount();

                    this.lblQuantity.Text = string.Format("{0:#,##0}", totalAmt);
                   
                }
                else
                {
                    this.lblQuantity.Text = "0";
                }
                
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.MessageBox, ex.Message);
            }
        }

        /// <summary>
        /// Validates the date box and returns the grouped SELECT with its WHERE and GROUP BY,
        /// without ORDER BY. It returns null after showing an alert when the date is blank or
        /// cannot be parsed.
        /// </summary>
        private string SQLDataString()
        {
            // Quotes are removed before the length test, so input made only of quotes and spaces
            // counts as blank.
            if (this.txtDate.Text.Trim().Replace("'", "").Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Alert, Resources.Message.MustInput, lblDate.Text);
                return null;
            }
            else
            {
                try
                {
                    DateTime.Parse(this.txtDate.Text);
                }
                catch (Exception)
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Alert, Resources.Message.FormatError, lblDate.Text);
                    return null;
                }
            }

            string sql = string.Empty;

            // The chosen date is emitted as a constant CREATE_DATE column. The CASE gives the
            // first shift label to rows whose hour is 08 through 19 and the second label to every
            // other hour.
            sql = @"SELECT '" + EscapeSql(txtDate.Text) + @"' CREATE_DATE,
                        A.PRODUCT PRODUCT,
                        A.CUSTOMER CUSTOMER,
                        (CASE WHEN (TO_CHAR(A.CREATE_DATE,'HH24')>'07' AND TO_CHAR(A.CREATE_DATE,'HH24')<'20') THEN '日班' ELSE '夜班' END)  SHIFT,
                        COUNT(DISTINCT A.INNERBOX) VACUUMCOUNT,
                        MAX(A.BOX_QTY) VACUUMQUANTITY,
                        SUM(A.BOX_QTY) QUANTITY
                        FROM ZZ_LENS_TO_VACUUM_SUMMARY A
                ";

            // GROUP BY repeats the whole CASE expression because the grouping has to match the
            // computed SHIFT column.
            sql += getSqlCondition() + @"GROUP BY A.PRODUCT,A.CUSTOMER,(CASE WHEN (TO_CHAR(A.CREATE_DATE,'HH24')>'07' AND TO_CHAR(A.CREATE_DATE,'HH24')<'20') THEN '日班' ELSE '夜班' END) ";

            // Sets the default ordering once; later sorts overwrite stor, and it persists through
            // view state.
            if (stor == "" || stor == null) stor = " ORDER BY CREATE_DATE";
            return sql;
        }
        /// <summary>
        /// Builds the WHERE clause. Each clause uses WHERE if the builder is still empty and AND
        /// otherwise, so any mix of filters gives valid SQL, and no filter gives an empty string.
        /// </summary>
        private string getSqlCondition()
        {
            StringBuilder sqlSearchString = new StringBuilder();

            string startDate = string.Empty;
            string endDate = string.Empty;

            string yesterday;
            DateTime date = Convert.ToDateTime(txtDate.Text);
            date = date.AddDays(-1);
            // The previous day is formatted with dashes to match the TO_DATE mask below, while
            // txtDate keeps its slash format.
            yesterday = date.ToString("yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo);


            if (txtDate.Text != string.Empty && txtDate.Text != null)
            {
                // The product filter compares against the item text, which is PARTNO_CATEGORY_NO,
                // not the SID stored as the item value. The blank first item means no product
                // filter.
                if (!string.IsNullOrEmpty(ddlProduct.SelectedValue.Trim()))
                {
                    sqlSearchString.AppendFormat(" {0} A.PRODUCT = '{1}' " + System.Environment.NewLine,
                        sqlSearchString.Length > 0 ? "AND" : "WHERE", EscapeSql(ddlProduct.SelectedItem.Text.Trim()));
                }

                if (ddlCustomer.SelectedValue != string.Empty && ddlCustomer.SelectedValue != null)
                {
                    sqlSearchString.AppendFormat(" {0} A.CUSTOMER = '{1}' " + System.Environment.NewLine,
                        sqlSearchString.Length > 0 ? "AND" : "WHERE", EscapeSql(ddlCustomer.SelectedValue));
                }

                // Shift windows for date D: "1" covers D 08:00 up to D 20:00, "2" covers D-1 20:00
                // up to D 08:00, and any other value covers the full 24 hours from D-1 20:00 up to
                // D 20:00.
                if (ddlShift.SelectedValue == "1")
                {
                    startDate = txtDate.Text + " 08:00:00";
                    endDate = txtDate.Text + " 20:00:00";
                }
                else if (ddlShift.SelectedValue == "2")
                {
                    startDate = yesterday + " 20:00:00";
                    endDate = txtDate.Text + " 08:00:00";
                }
                else
                {
                    startDate = yesterday + " 20:00:00";
                    endDate = txtDate.Text + " 20:00:00";
                }
                // If the shift value is empty, no time range is added at all and every date in the
                // table is included.
                if (ddlShift.SelectedValue != string.Empty && ddlShift.SelectedValue != null)
                {
                    // The range is half-open (>= start, < end), so a row at exactly 20:00 falls
                    // only in the window that starts at 20:00.
                    sqlSearchString.AppendFormat(" {0} A.CREATE_DATE >= TO_DATE('{1}','YYYY-MM-DD HH24:MI:SS') " + System.Environment.NewLine,
                        sqlSearchString.Length > 0 ? "AND" : "WHERE", EscapeSql(startDate));
                    sqlSearchString.AppendFormat(" {0} A.CREATE_DATE < TO_DATE('{1}','YYYY-MM-DD HH24:MI:SS')  " + System.Environment.NewLine,
                        sqlSearchString.Length > 0 ? "AND" : "WHERE", EscapeSql(endDate));
                }

            }
            return sqlSearchString.ToString();

        }

        /// <summary>
        /// Rebinds from the session copy instead of querying again; that copy holds only the rows
        /// of the last page that QueryData fetched.
        /// </summary>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            this.gvData.PageIndex = e.NewPageIndex;
            this.gvData.DataSource = (System.Data.DataTable)this.Session["LensToVacuumReportMaster:gvData"];
            this.gvData.DataBind();

        }

        /// <summary>
        /// Re-runs the query for the page index the paging control now reports, so the current
        /// filters and sort are kept.
        /// </summary>
        private void onDataTableMovePaged()
        {
            try
            {
                int pageIndex = ucPaging.PageIndex;

                this.QueryData(pageIndex);
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(this.Page, MessageType.MessageBox, ex.Message);
            }
        }
        /// <summary>
        /// Gives every data row the hover handlers of the page's client script; header, footer and
        /// pager rows are left unchanged.
        /// </summary>
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                switch (e.Row.RowType)
                {
                    case DataControlRowType.DataRow:
                        e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                        e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                WriteClientMessage(Page, MessageType.MessageBox, ex.Message);
            }
        }

        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
            }
        }
        /// <summary>
        /// Exports the whole result of the last query, not just the visible page, by re-running
        /// toExcelSQL. It alerts when no query has run yet or when the query returns no rows.
        /// </summary>
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            if (toExcelSQL == "" || toExcelSQL == null)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Alert, "没有数据可导出", "");
            }
            else
            {
                try
                {
                    string message = "";

                    GridView dg = gvData;
                    // Turning off paging lets the grid render every row it is given into the
                    // workbook.
                    dg.AllowPaging = false;
                    DataTable dt = rpsManage.ABClearInOutQueryData(toExcelSQL);
                    if (dt.Rows.Count == 0)
                    {
                        WriteClientMessageForAjax(Master.Page, MessageType.Alert, "没有数据可导出", "");
                        return;
                    }
                    else
                    {
                        dg.DataSource = dt;
                        dg.DataBind();
                    }
                    // SaveToExcel writes the grid through the current Response; its boolean result
                    // picks the success or failure message.
                    if (ExcelUtil.SaveToExcel(fileName, dg, Response, out message))
                    {
                         WriteClientMessageForAjax(Master.Page, MessageType.Alert, Resources.SelteRiaFace.ExportSuccess);
                    }
                    else
                    {
                        WriteClientMessageForAjax(Master.Page, MessageType.Alert, Resources.SelteRiaFace.ExportFail);
                    }
                }
                catch (Exception ex)
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.MessageBox, ex.Message);
                }

            }

        }
        /// <summary>
        /// Deletes the files directly inside dir whose path contains userID, resetting file
        /// attributes before each delete. Subdirectories are skipped, and errors are rethrown to
        /// the caller.
        /// </summary>
        private static void DeleteFolder(string dir, string userID)
        {
            try
            {
                string[] fileList = Directory.GetFileSystemEntries(dir);
                for (int i = 0; i < fileList.Length; i++)
                {
                    string file = fileList[i];
                    if (!file.Contains(userID)) continue;
                    if (File.Exists(file))
                    {
                        FileInfo fi = new FileInfo(file);

                        if (fi.Attributes.ToString().IndexOf("Readonly") != 1)
                        {
                            fi.Attributes = FileAttributes.Normal;
                        }
                        File.Delete(file);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region dropdown event
        /// <summary>
        /// Applies the chosen page size to the grid, then re-queries from the first page. With "*",
        /// the grid's page size is left as it was.
        /// </summary>
        protected void ddltopN_SelectedIndexChanged()
        {
            if (this.ddltopN.SelectedValue != "*")
            {
                this.gvData.PageSize = Convert.ToInt32(this.ddltopN.SelectedValue);
                pageSize = Convert.ToInt32(this.ddltopN.SelectedValue);
            }

            QueryData(0);

            this.gvData.Focus();
        }
        #endregion

        #region 排序
        /// <summary>
        /// Remembers the sort column and direction in the grid's attributes, then re-queries with
        /// the new ORDER BY.
        /// </summary>
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string sortExpression = e.SortExpression;
            string sortDirectionNext = "ASC";
            if (sortExpression == this.gvData.Attributes["SortExpression"])
            {
                // Clicking the same column again flips ASC to DESC and DESC to ASC; a different
                // column always starts with ASC.
                sortDirectionNext = (this.gvData.Attributes["SortDirection"].ToString() == sortDirectionNext ? "DESC" : "ASC");
            }

            this.gvData.Attributes["SortExpression"] = sortExpression;
            this.gvData.Attributes["SortDirection"] = sortDirectionNext;

            BindgvData();
        }
        /// <summary>
        /// Turns the stored sort column and direction into the stor suffix, then reloads the page
        /// shown in the paging control.
        /// </summary>
        private void BindgvData()
        {
            string Column = this.gvData.Attributes["SortExpression"];
            string Mode = this.gvData.Attributes["SortDirection"];

            System.Data.DataTable dt = (System.Data.DataTable)this.Session["LensToVacuumReportMaster:gvData"];
            // The column and direction are placed into SQL unquoted, so only ASC or DESC and a
            // column known to the grid or the cached table are accepted; otherwise the previous
            // ordering stays.
            if (!string.IsNullOrEmpty(Column) && !string.IsNullOrEmpty(Mode)
                && (Mode == "ASC" || Mode == "DESC") && IsSortableColumn(Column, dt))
            {
                this.stor = " ORDER BY " + string.Format("{0} {1}", Column, Mode);
            }
            QueryData(ucPaging.PageIndex);
        }

        /// <summary>
        /// Accepts a column if it matches a grid column's sort expression or a column of the cached
        /// DataTable. It returns false when neither matches or the cache is null.
        /// </summary>
        private bool IsSortableColumn(string column, System.Data.DataTable dt)
        {
            foreach (DataControlField field in this.gvData.Columns)
            {
                if (!string.IsNullOrEmpty(field.SortExpression) && field.SortExpression == column) return true;
            }
            return dt != null && dt.Columns.Contains(column);
        }

        #endregion

        #region Private Methord
        DataTable getResult(string sql)
        {
            return DBlayer.ExecuteQuery(sql);
        }
        /// <summary>
        /// Doubles single quotes so a value stays inside its SQL string literal; for example,
        /// O'Brien becomes O''Brien. Null is returned unchanged.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// Sums BOX_QTY with the same filter as the report but no grouping, so it is the grand
        /// total across all shifts and pages.
        /// </summary>
        private int getTotalCount()
        {
            string sql = string.Empty;
            int count = 0;
            // NVL turns the empty-set SUM into 0, so int.Parse always receives a number when a row
            // comes back.
            sql += @"SELECT NVL(SUM(A.BOX_QTY),0) QUANTITY FROM ZZ_LENS_TO_VACUUM_SUMMARY A";
            sql += getSqlCondition();
            DataTable dt = getResult(sql);
            if (dt != null && dt.Rows.Count != 0)
            {
                count = int.Parse(dt.Rows[0]["QUANTITY"].ToString());
            }
            return count;
        }
        /// <summary>
        /// Loads product categories into the product dropdown, with the number as text and the SID
        /// as value, selects the blank entry, and then refreshes the customer list to match.
        /// </summary>
        private void getProduct()
        {
            try
            {
                ddlProduct.Items.Clear();

                string sql = @" SELECT PARTNO_CATEGORY_SID,PARTNO_CATEGORY_NO,PARTNO_CATEGORY_NAME FROM ZZ_PARTNO_CATEGORY ";

                DataTable dt = DBlayer.ExecuteQuery(sql);

                if (dt != null && dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        ListItem li = new ListItem();
                        li.Text = dt.Rows[i]["PARTNO_CATEGORY_NO"].ToString();
                        li.Value = dt.Rows[i]["PARTNO_CATEGORY_SID"].ToString();
                        ddlProduct.Items.Add(li);
                    }

                }

                // The blank entry at index 0 is what getSqlCondition and getCustomer read as "no
                // product filter".
                ddlProduct.Items.Insert(0, new ListItem("", ""));
                ddlProduct.SelectedIndex = 0;

                // This call is needed because changing SelectedIndex in code does not raise the
                // change event, and the customer list would otherwise stay empty.
                ddlProduct_Changed(ddlProduct, null);
            }
            catch (Exception ex)
            {
                WriteClientMessage(this.Page, MessageType.MessageBox, ex.Message);
            }
        }
        /// <summary>
        /// Fills the customer dropdown with the distinct customers of the selected product SID, or
        /// of all products when none is selected, with a blank "any customer" entry at the top.
        /// </summary>
        private void getCustomer()
        {
            try
            {
                ddlCustomer.Items.Clear();

                // "WHERE 1=1" lets the optional product condition always be added with AND.
                string sql = @" SELECT DISTINCT CUSTOMERS FROM ZZ_PARTNO_CATEGORY_PD_PAG WHERE 1=1";
                if (!string.IsNullOrEmpty(ddlProduct.SelectedValue.Trim()))
                {
                    sql = sql + " AND PARTNO_CATEGORY_SID ='" + EscapeSql(ddlProduct.SelectedValue.Trim()) + "'";
                }
                DataTable dt = DBlayer.ExecuteQuery(sql);

                if (dt != null && dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        ListItem li = new ListItem();
                        li.Text = dt.Rows[i]["CUSTOMERS"].ToString();
                        li.Value = dt.Rows[i]["CUSTOMERS"].ToString();
                        ddlCustomer.Items.Add(li);
                    }
                }

                ddlCustomer.Items.Insert(0, new ListItem("", ""));
            }
            catch (Exception ex)
            {
                WriteClientMessage(this.Page, MessageType.MessageBox, ex.Message);
            }
        }
        #endregion

        #region 下拉框Changed事件
        /// <summary>
        /// Reloads the customer list for the newly selected product; customer errors are shown as a
        /// message box rather than breaking the refresh.
        /// </summary>
        protected void ddlProduct_Changed(object sender, EventArgs e)
        {
            try
            {
                getCustomer();

            }
            catch (Exception ex)
            {
                WriteClientMessage(this.Page, MessageType.MessageBox, ex.Message);
            }
        }
        #endregion

    }
}
