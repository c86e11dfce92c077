/*
 * Runs a product storage report page. The user picks a day, shift, category, customer, part number
 * and barcode prefixes. The page builds a SQL query over ZZ_PROSTORAGEREPORT_SUMMARY, fetches one
 * page of rows and binds it to gvData. Toolbar controls raise one AJAX refresh handler, which
 * dispatches on a CallbackArgument attribute stamped on each control at first load. A new page
 * object is built on every request, so fields like pageSize are reset each time; query results,
 * totals and dropdown sources are kept in Session instead. A sort choice is stored on the grid's
 * attributes and becomes an ORDER BY on the next query.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Fenreno.BLL;
using FenrenoExtendion.Common;
using Resources;
namespace SelteRia.Report
{
    public partial class ProStorageReport : PageBase
    {
        /// <summary>
        /// Only a starting value; QueryData and onDataTableMovePaged overwrite it from ddltopN
        /// before it is used.
        /// </summary>
        int pageSize = 15;
        /// <summary>
        /// Replaced from Session only on the first, non-postback load; on postbacks it keeps this
        /// value.
        /// </summary>
        string userID = "Admin";
        string fileName = "ProStorageReport.xls";
        private RpsManage rpsManage = new RpsManage();
        FenrenoExtendion.Common.DataBaseLayer DBlayer = new FenrenoExtendion.Common.DataBaseLayer();
        /// <summary>
        /// Cleared and refilled by QueryData, then used as the grid's data source.
        /// </summary>
        DataTable dv = new DataTable();
        private int TotalPageCount;
        private int TotalRecordCount;
        protected void Page_Load(object sender, EventArgs e)
        {
            checkUserPermission("ProStorageReport.aspx");
            lblFunctionTitle.Text = GetProName("ProStorageReport.aspx");
            // Runs on every request, but the field starts fresh each time, so the name is always
            // the page title followed by ProStorageReport.xls.
            fileName = lblFunctionTitle.Text + fileName;
            if (!IsPostBack)
            {
                txtStartDate.Attributes.Add("readonly", "true");
                txtEndDate.Attributes.Add("readonly", "true");
                // Throws if the session holds no UserID, because ToString is called on a null.
                userID = Session["UserID"].ToString();
                // The tags must be set before any refresh, since UpdatePanel1_AJAXRefresh finds
                // the action only through them.
                SetControlsCallbackArgument();
                //首次进来，分别获取“机种，客户，品名”下拉列表的值
                BindType();
                // "%" is the value of each list's "all" item, so the lists start unfiltered.
                BindCustomer("%");             
                BindDrameriaPn("%", "%");

                // Turning dashes into slashes lets a culture that writes yyyy-MM-dd give the
                // yyyy/MM/dd form the query compares against.
                txtEndDate.Text  = DateTime.Now.ToShortDateString().Replace("-","/");
                txtStartDate.Text = DateTime.Now.ToShortDateString().Replace("-", "/");
            }
        }
        private void SetControlsCallbackArgument()
        {
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
            ddlType.Attributes.Add("CallbackArgument", "ddlType");
            ddlCustomer.Attributes.Add("CallbackArgument", "ddlCustomer");            
            ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
        }
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {

            WebControl myControl = null;


            // The paging user control is recognised by its generated type name, not by a tag, so
            // it is checked before the cast to WebControl.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                this.onDataTableMovePaged();
            }
            else
            {
                myControl = (WebControl)sender;
                // Only the query, page-size and show/hide tags do anything; the other tags reach
                // an empty branch.
                switch (myControl.Attributes["CallbackArgument"])
                {
                    case "ImgBtnQuery":
                        QueryData(0);
                        break;
                    case "ddltopN":
                        ddltopN_SelectedIndexChanged();
                        break;
                    case "ImgBtn_Hide_show":
                        ShowOrHide();
                        break;
                    case "ucPaging":
                        break;
                    default:
                        break;
                }
            }
        }
        //查询操作
        protected void QueryData(int pageIndex)
        {
            try
            {
                // Clearing dv first stops rows from an earlier query being merged with the new
                // page.
                dv.Clear();
                // "*" means every row, but it is still read as a page size of 10.
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                string SQLDataString = this.SQLDataString();
                // A null means a required input was missing, and SQLDataString has already shown
                // the message.
                if (SQLDataString == null)
                    return;
                // rowFilter holds the ORDER BY clause built by BindgvData, if a sort is active.
                SQLDataString = SQLDataString + rowFilter;
                TotalRecordCount = 0;
                // TotalRecordCount receives the full match count. ProcessData then blanks repeated
                // inner-box quantities in the returned page.
                DataTable dt = ProcessData(rpsManage.QueryLikeCondition(SQLDataString, pageIndex, pageSize, out TotalRecordCount));

                // The result for the same SQL without page arguments is kept for the footer totals
                // and the Excel export.
                Session["ProStorageReport:dtTotal"] = rpsManage.ABClearInOutQueryData(SQLDataString);
                // Ceiling division, for example 31 records at 15 per page gives 2 remainder 1, so
                // 3 pages.
                TotalPageCount = TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1;
                if (dt != null)
                {
                    ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);
                    Session["ProStorageReport:gvData"] = dt;
                    dv.Merge(dt);
                    gvData.DataSource = dv;
                    gvData.DataBind();
                }

            }
            catch (Exception ex)
            {
                // Any failure, including a bad page size or a database error, shows the same
                // generic search-failure message.
                WriteClientMessageForAjax(Master.Page, MessageType.ERROR, Resources.SelteRiaFace.SearchFail);
            }

        }
        //拼接操作
        private string SQLDataString()
        {
            string strstartdate;
            if (txtStartDate.Text.Trim().Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.INFO, Message.MustInput, lbstartdate.Text);
                return null;
            }
            if (txtEndDate.Text.Trim().Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.INFO, Message.MustInput, lbenddate.Text);
                return null;
            }


            if (ddlType.SelectedValue == "#")
            {
                WriteClientMessageForAjax(Master.Page, MessageType.INFO, Message.MustInput, lbProducts.Text);
                return null;
            }

            // Only the start date filters the query; it must match the day of create_date exactly.
            strstartdate = txtStartDate.Text.Trim();
            // Each user value goes through EscapeSql before being placed in a quoted LIKE.
            // Customer, category and both barcodes get a trailing %, so they match by prefix, and
            // an empty box text matches any value. Part number and shift are used as given, so
            // their "%" items match everything.
            String Sql = " select distinct t.create_date,t.gkind,t.littlebox_barcode,t.lot_no,t.littlepkg_num,\r\n" +
                            "t.cust,t.drameria_pin,t.cust_liaono,t.pkgplate_barcode,t.pkgplate_num,t.create_user,\r\n" +
                            "t.period_endtime,substr(dateshift(t.create_date),9,2) Shift " +
                            "from ZZ_PROSTORAGEREPORT_SUMMARY t \r\n" +
                            "where \r\n" +
                            " to_char(t.create_date,'yyyy/MM/dd')='" + EscapeSql(strstartdate) +
                            "'" + "  and t.drameria_pin like '" + EscapeSql(ddlDrameria_Pn.SelectedValue) + "' " +
                            "and t.cust like '" + EscapeSql(ddlCustomer.SelectedValue) + "%' " +
                             "and t.gkind like '" + EscapeSql(ddlType.SelectedValue) + "%' " +
                            "and substr(dateshift(t.create_date),9,2) like '" + EscapeSql(ddlShift.SelectedValue) + "' " +
                             "and t.littlebox_barcode like '" + EscapeSql(txtInnerBox.Text.Trim()) + "%' " +
                             "and t.pkgplate_barcode like '" + EscapeSql(txtBox_NO.Text.Trim()) + "%' ";
            return Sql;
        }

        //SQL字符串中的单引号转义
        private static string EscapeSql(string value)
        {
            // Doubling quotes keeps a value inside its SQL literal; for example, O'Neil becomes
            // O''Neil.
            return value == null ? null : value.Replace("'", "''");
        }

        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvData.PageIndex = e.NewPageIndex;
            // Rebinds from the page stored in session, without querying again.
            gvData.DataSource = (DataTable)Session["ProStorageReport:gvData"];
            gvData.DataBind();
        }
        private void onDataTableMovePaged()
        {
            try
            {
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                // Reloads at the paging control's current index and keeps any active sort.
                BindgvData();
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Page, MessageType.ERROR, ex.Message);

            }
        }
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                DataControlRowType rowType = e.Row.RowType;
                if (rowType != DataControlRowType.DataRow)
                    return;
                // Only data rows get hover handlers; header, footer and pager rows return early.
                e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
            }
            catch (Exception ex)
            {
                WriteClientMessage(Page, MessageType.ERROR, ex.Message);
            }
        }

        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            DataTable dt;
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
                // The text is parsed and shown with group separators, for example 1234 becomes
                // 1,234 in an en-US culture; non-numeric text throws.
                e.Row.Cells[7].Text = string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[7].Text));
                // A cell holding exactly "0" is shown blank instead of a number.
                e.Row.Cells[2].Text = e.Row.Cells[2].Text == "0" ? "" : string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[2].Text));
            }
            else
            {
                if (e.Row.RowType == DataControlRowType.Footer)
                {
                    // The footer total comes from the unpaged data in session, not from the rows
                    // on screen.
                    dt = SummaryData((DataTable)Session["ProStorageReport:dtTotal"]);
                    e.Row.Cells[0].Text = Resources.SelteRiaFace.Summary;
                    e.Row.Cells[7].Text = string.Format("{0:N0}", Convert.ToDecimal(dt.Rows[0]["pkgplate_num"].ToString()));
                }
            }
        }
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            try
            {
                String message = "";
                System.Web.UI.WebControls.GridView dgimp = this.gvData;
                // Turning off paging makes the export include every row in dtTotal, not just the
                // current page.
                dgimp.AllowPaging = false;
                dgimp.DataSource = (DataTable)Session["ProStorageReport:dtTotal"];
                dgimp.DataBind();
                // SaveToExcel writes the grid to the response under fileName and reports failure
                // through its return value and message.
                if (ExcelUtil.SaveToExcel(fileName, dgimp, Response, out message))
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.INFO, Resources.SelteRiaFace.ExportSuccess);
                }
                else
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.INFO, Resources.SelteRiaFace.ExportFail);
                }                
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.ERROR, ex.Message);
            }
        }

        /// <summary>
        /// Deletes the plain files in dir whose full path contains userID. Subfolders are not
        /// entered, and errors are rethrown to the caller.
        /// </summary>
        private static void DeleteFolder(String dir, String userID)
        {
            try
            {
                String[] paths = Directory.GetFileSystemEntries(dir);
                foreach (String p in paths)
                {
                    if (!p.Contains(userID))
                        continue;
                    if (File.Exists(p))
                    {
                        FileInfo dInfo = new FileInfo(p);
                        if (dInfo.Attributes.ToString().IndexOf("Readonly") != 1)
                        {
                            dInfo.Attributes = FileAttributes.Normal;
                        }
                        File.Delete(p);
                    }
                }
            }
            catch (Exception e)
            {
                throw;
            }
        }

        #region  内部方法
        /// <summary>
        /// 记录页面下拉列表事件
        /// </summary>
        protected void ddltopN_SelectedIndexChanged()
        {

            // For "*", the grid's own page size is left unchanged, and QueryData reads it as 10.
            if (ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                pageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }
            // A new page size restarts the result at the first page.
            QueryData(0);
        }
        #region 排序方法
        protected void gvData_Sorting(Object sender, GridViewSortEventArgs e)
        {

            ////////记录排序SortExpression,SortDirection值/////////////////
            string sortExpression = e.SortExpression;//dataview 只支持按名称排序
            // A new column always starts ascending; clicking the same column again flips the
            // direction, so ASC becomes DESC and DESC becomes ASC.
            string sortDirection = "ASC";
            if (sortExpression == gvData.Attributes["SortExpression"])//再次排序
            {
                sortDirection = gvData.Attributes["SortDirection"].ToString() == sortDirection ? "DESC" : "ASC";
            }
            // Kept in the grid's attributes, which persist across postbacks through view state, so
            // BindgvData can read them later.
            gvData.Attributes["SortExpression"] = sortExpression;
            gvData.Attributes["SortDirection"] = sortDirection;
            BindgvData();

        }
        #region 根据存储在gvBindList控件属性中的PageIndex获取数据视图控件数据
        private void BindgvData()
        {
            string sortExpression = gvData.Attributes["SortExpression"];
            string sortDirection = gvData.Attributes["SortDirection"];
            // Column names cannot be escaped like values, so only a SortExpression defined on the
            // grid and ASC or DESC reach the ORDER BY. Otherwise rowFilter stays as it was.
            if (!(String.IsNullOrEmpty(sortExpression) || String.IsNullOrEmpty(sortDirection))
                && IsSortableColumn(sortExpression)
                && (sortDirection == "ASC" || sortDirection == "DESC"))
            {
                rowFilter = " order by " + String.Format("{0} {1}", sortExpression, sortDirection);
            }
            // Requeries the current page so the sort is applied on the database side.
            QueryData(ucPaging.PageIndex);
        }

        //排序字段必须是gvData列上定义的SortExpression
        private bool IsSortableColumn(string sortExpression)
        {
            foreach (DataControlField field in gvData.Columns)
            {
                // An exact, case-sensitive match is required; columns without a SortExpression
                // never match.
                if (!String.IsNullOrEmpty(field.SortExpression) && String.Equals(field.SortExpression, sortExpression, StringComparison.Ordinal))
                    return true;
            }
            return false;
        }
        #endregion
        #endregion

        #region 绑定机种下拉框


        //绑定机种
        protected void BindType()
        {
            try {
                ddlType.Items.Clear();
                string strType = " select  distinct p.partno_category_no " + 
                        "from zz_partno_category p WHERE p.partno_category_no NOT IN ('ALL') ";
                // Kept in session so the list's source outlives this request.
                Session["ProStorageReport:Type"] = DBlayer.ExecuteQuery(strType);
                ddlType.DataSource = (DataTable)Session["ProStorageReport:Type"]; ;
                ddlType.DataTextField = "partno_category_no";
                ddlType.DataValueField = "partno_category_no";
                ddlType.DataBind();
                ddlType.Items.Add(new ListItem("==选择全部机种==", "%"));
                // The "all" item is added after DataBind so it stays at the end of the list, and
                // it is selected by default.
                ddlType.SelectedValue = "%";
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.ERROR, ex.Message);
            }
        }
        #endregion

        #region 绑定客户下拉列表
        //绑定客户，接收参数
        protected void BindCustomer(string TypeName)
        {
            try
            {
                ddlCustomer.Items.Clear();
                string strSql = " select  distinct p.customers" +
                        " from  zz_partno_category_custpn p " +
                        "where  p.partno_category_no like '" + EscapeSql(TypeName) + "%'";
                Session["ProStorageReport:Customer"] = DBlayer.ExecuteQuery(strSql);
                ddlCustomer.DataSource = (DataTable)Session["ProStorageReport:Customer"];
                ddlCustomer.DataTextField = "customers";
                ddlCustomer.DataValueField = "customers";
                ddlCustomer.DataBind();
                ddlCustomer.Items.Add(new ListItem("==选择全部客户==", "%"));
                ddlCustomer.SelectedValue = "%";
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.ERROR, ex.Message);

            }
        }
        #endregion
        #region 绑定品名下拉列表
        //绑定品名，接收机种和客户参数
        protected void BindDrameriaPn(string TypeName, string CustomeName)
        {
            try
            {
                ddlDrameria_Pn.Items.Clear();
                string strSql = "select  distinct drameria_partno " +
                        "from  zz_partno_category_custpn p " +
                        "where  p.partno_Category_No like '%" + EscapeSql(TypeName) + "%' and p.customers like '%"+ EscapeSql(CustomeName) + "%'";
                Session["ProStorageReport:DrameriaPn"] = DBlayer.ExecuteQuery(strSql);
                ddlDrameria_Pn.DataSource = (DataTable)Session["ProStorageReport:DrameriaPn"];
                ddlDrameria_Pn.DataTextField = "drameria_partno";
                ddlDrameria_Pn.DataValueField = "drameria_partno";
                ddlDrameria_Pn.DataBind();
                ddlDrameria_Pn.Items.Add(new ListItem("==选择全部厂内品名==", "%"));
                ddlDrameria_Pn.SelectedValue = "%";
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.ERROR, ex.Message);

            }
        }
        #endregion

        //统计总的LITTLEPKG_NUM,PKGPLATE_NUM
        private DataTable SummaryData(DataTable dt)
        {
            try
            {
                // Clone copies only the schema, so the result is a single row holding the totals.
                DataTable dtTotal = dt.Clone();
                DataRow dr = dtTotal.NewRow();
                dr["littlepkg_num"] = 0;
                dr["pkgplate_num"] = 0;
                foreach (DataRow row in dt.Rows)
                {
                    // Blank values count as 0, so rows of 5, blank and 3 sum to 8. Non-integer
                    // text throws and is rethrown.
                    dr["littlepkg_num"] = Convert.ToInt32(dr["littlepkg_num"].ToString()) + Convert.ToInt32(row["littlepkg_num"].ToString() == "" ? "0" : row["littlepkg_num"].ToString());
                    dr["pkgplate_num"] = Convert.ToInt32(dr["pkgplate_num"].ToString()) + Convert.ToInt32(row["pkgplate_num"].ToString() == "" ? "0" : row["pkgplate_num"].ToString());
                }
                dtTotal.Rows.Add(dr);
                return dtTotal;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        //同一内盒条码连续出现时，数量只保留第一行
        public DataTable ProcessData(DataTable dt)
        { 
        try
            {
                // The copy leaves the caller's table untouched while quantities are zeroed.
                DataTable Newdt = dt.Copy();
                String previousBarcode = "";
                foreach (DataRow rdata in Newdt.Rows)
                {
                    // A row with an empty barcode is treated like the first row, so the next row
                    // is never zeroed against it.
                    if (previousBarcode == "")
                    {
                        previousBarcode = rdata["littlebox_barcode"].ToString();

                    }
                    else
                    {
                        if (previousBarcode == rdata["littlebox_barcode"].ToString())
                        {
                            // Only adjacent repeats are zeroed: barcodes A, A, B, A with quantity
                            // 4, 4, 2, 4 become 4, 0, 2, 4.
                            rdata["littlepkg_num"] = 0;
                        }
                        else previousBarcode = rdata["littlebox_barcode"].ToString();
                    }
                }
                return Newdt;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #endregion
    }
}
