/*
 * Serves a detail report over zz_vcmsingle_summary. Each query lists individual rows for the
 * 20:00-to-20:00 window ending on the chosen day, narrowed by contains-matches from several text
 * boxes and drop-downs. UpdatePanel1_AJAXRefresh dispatches async postbacks by a CallbackArgument
 * attribute. QueryData fetches one page plus a total count and caches both the page and the full
 * unpaged result in session. gvData_Sorting and BindgvData feed an ORDER BY through rowFilter. The
 * footer sums qty over the whole cached result, and the Excel export rebinds the grid to that same
 * result.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.IO;
using Fenreno.BLL;
using FenrenoExtendion;
using SelteRia.UserControl;

namespace SelteRia.Report
{
    /// <summary>
    /// Relies on members not declared in this class, such as checkUserPermission, GetProName,
    /// rowFilter, ShowOrHide and the message helpers. They come from its base types.
    /// </summary>
    public class VCMSingleLensDetail : PageBase
    {
        protected Label lblFunctionTitle;
        protected DropDownList ddltopN;
        protected ImageButton ImgBtn_Hide_show;
        protected ImageButton ImgBtnExport;
        protected ImageButton ImgBtnQuery;
        protected UpdatePanel UpdatePanel4;
        protected HtmlGenericControl div_condition;
        protected Label lbstartdate;
        protected TextBox txtStartDate;
        protected AjaxControlToolkit.CalendarExtender CalendarExtender2;
        protected Label Label6;
        protected TextBox txtvcmcode;
        protected Label lblDCPiaoNo;
        protected TextBox txtwo;
        protected Label Label7;
        protected TextBox txtplateno;
        protected Label lblMachineType;
        protected DropDownList ddlMachineType;
        protected Label Label8;
        protected TextBox txtGSEO_NO;
        protected Label lblEmpNo;
        protected TextBox txtEmpNo;
        protected Label lblMachine;
        protected TextBox txtcustomer;
        protected Label Label5;
        protected DropDownList ddlShiftGroup;
        protected Label Label3;
        protected DropDownList ddlShift;
        protected HtmlGenericControl divData;
        protected AjaxControlToolkit.TabContainer TabContainer1;
        protected AjaxControlToolkit.TabPanel TabPanel1;
        protected HtmlGenericControl Div1;
        protected GridView gvData;
        protected GridPagingControl ucPaging;
        protected Syncfusion.Web.UI.WebControls.Shared.WaitingPopup WaitingPopup1;

        /// <summary>
        /// Per-request values filled by QueryData. A new page object is created for each request,
        /// so they restart at zero.
        /// </summary>
        private int TotalPageCount;
        private int TotalRecordCount;
        /// <summary>
        /// Replaced from ddltopN before every query, with "*" giving 10. The 15 is only the
        /// initializer.
        /// </summary>
        private int pageSize = 15;
        /// <summary>
        /// Set from the session only on first load. Postbacks see the "Admin" initializer.
        /// </summary>
        private string userID = "Admin";
        private string fileName = "VCMSingleLensDetail.xls";
        RpsManage rpsManage = new RpsManage();
        FenrenoExtendion.Common.DataBaseLayer DBlayer = new FenrenoExtendion.Common.DataBaseLayer();
        /// <summary>
        /// Grid data source, emptied and then merged with the current page on each query.
        /// </summary>
        DataTable dv = new DataTable();
        #region 页面初始化
        protected void Page_Load(object sender, EventArgs e)
        {
            // The permission check runs on every request, including async postbacks, before any
            // handler.
            this.checkUserPermission("VCMSingleLensDetail.aspx");

            lblFunctionTitle.Text = this.GetProName("VCMSingleLensDetail.aspx");//根据页面名称读取功能名称 
            if (!IsPostBack)
            {
                // Read-only in the browser so the calendar extender supplies the date. The server
                // still parses the posted text.
                txtStartDate.Attributes.Add("readonly", "true");
                userID = Session["UserID"].ToString();
                SetControlsCallbackArgument();
                BindType();
                BindShiftGroup();
                // Slashes replace dashes for cultures whose short date format uses dashes.
                txtStartDate.Text = DateTime.Now.ToShortDateString().Replace("-", "/");
            }
        }

        /// <summary>
        /// Gives each control the key that UpdatePanel1_AJAXRefresh dispatches on. Without it, the
        /// control's postback hits the default case and is ignored.
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
            ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
        }
        #endregion

        #region  AJAX调用方法

        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl ctrl = null;
            // The paging user control is identified by runtime type name and handled before the
            // cast, so the "ucPaging" case below stays empty.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                onDataTableMovePaged();
            }
            else
            {
                // Throws InvalidCastException if a non-WebControl sender gets past the type check.
                ctrl = (WebControl)sender;
                switch (ctrl.Attributes["CallbackArgument"])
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
        #endregion

        #region 查询，初始化界面

        //第一次进入页面，对页面进行绑定（查询）
        protected void QueryData(int pageIndex)
        {
            try
            {
                dv.Clear();
                // "*" yields 10 rows per page.
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                string strSql = SQLDataString();
                // A null statement means the date was empty and a message was already sent.
                if (strSql == null) return;
                // Appends the ORDER BY from BindgvData directly after the WHERE clause, since this
                // query has no GROUP BY.
                strSql = strSql + rowFilter;
                TotalRecordCount = 0;
                // Returns only the rows of pageIndex, with the full match count in
                // TotalRecordCount.
                DataTable dt = rpsManage.QueryLikeCondition(strSql, pageIndex, pageSize, out TotalRecordCount);
                // Runs the statement again without paging. The footer total and the Excel export
                // read this session entry.
                Session["VCMSingleLensDetail:dtTotal"] = rpsManage.ABClearInOutQueryData(strSql);
                // Rounds the page count up; for example, 46 records at 15 per page give 3 full
                // pages plus 1, so 4.
                TotalPageCount = TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1;
                if (dt != null)
                {
                    // Hands the pager the current index and totals so it can render its
                    // navigation.
                    ucPaging.BindUI(this.gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);
                    // Cached for gvData_PageIndexChanging and the column fallback in
                    // IsSortableColumn.
                    Session["VCMSingleLensDetail:gvData"] = dt;
                    dv.Merge(dt);
                    gvData.DataSource = dv;
                    gvData.DataBind();
                }
            }
            catch (Exception)
            {
                // Every exception is reduced to the generic search-failure text.
                WriteClientMessageForAjax(Master.Page, MessageType.Error, Resources.SelteRiaFace.SearchFail);
            }
        }

        //拼装SQL语句
        private string SQLDataString()
        {
            // Without a date, the user is told which field is required and no SQL is built.
            if (txtStartDate.Text.Trim().Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Info, Resources.Message.MustInput, lbstartdate.Text);
                return null;
            }
            string startTime, endTime, sql;
            // The window opens at 20:00 on the day before the chosen date and closes, exclusively,
            // 24 hours later. Day D gives D-1 20:00:00 to D 20:00:00.
            startTime = Convert.ToDateTime(txtStartDate.Text.Trim()).AddDays(-1).ToString("yyyy/MM/dd") + " 20:00:00";
            endTime = Convert.ToDateTime(startTime).AddDays(1).ToString("yyyy/MM/dd HH:mm:ss");
            // Each filter wraps its value as '%value%', so an empty text box gives '%%' and the
            // "%" all-items give '%%%'. Any LIKE against NULL is not true, so rows with a null in
            // any filtered column never appear, even when that filter is blank. nvl turns a
            // missing qty into 0, and date and time come back as separate text columns.
            sql = @"select
                                    to_char(create_date,'yyyy/MM/dd') day, 
                                    to_char(create_date,'HH24:mi:ss') time, 
                                    vcmcode,
                                    plateno,
                                    partno,
                                    matchno, 
                                    gseo_pn,
                                    nvl(qty,0) qty,
                                    customer,
                                    create_user, 
                                    deptname,
                                    sdate,
                                    shift,
                                    wo from zz_vcmsingle_summary t
                    where create_Date >= to_date('" + startTime + @"','yyyy/MM/dd hh24:mi:ss') and create_date < to_date('" + endTime + @"','yyyy/MM/dd hh24:mi:ss') 
                    and t.vcmcode like '%" + EscapeSql(txtvcmcode.Text.Trim()) + @"%' and t.plateno like '%" + EscapeSql(txtplateno.Text.Trim()) + @"%' and t.partno like '%" + EscapeSql(ddlMachineType.SelectedValue) + @"%' and t.gseo_pn like '%" + EscapeSql(txtGSEO_NO.Text.Trim()) + @"%' and t.customer like '%" + EscapeSql(txtcustomer.Text.Trim()) + @"%' and t.create_user like '%" + EscapeSql(txtEmpNo.Text.Trim()) + @"%'
                    and t.deptname like '%" + EscapeSql(ddlShiftGroup.SelectedItem.Value) + "%' and t.wo like '%" + EscapeSql(txtwo.Text.Trim()) + @"%' and t.shift like '%" + EscapeSql(ddlShift.SelectedItem.Value) + "%'";

            // The statement is returned with no ORDER BY; sorting is added later through
            // rowFilter.
            return sql;
        }

        /// <summary>
        /// Doubles single quotes so text-box input cannot close the SQL literal, e.g. x'y becomes
        /// x''y. Null passes through, and % or _ typed by the user still act as LIKE wildcards.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        #endregion

        #region 分页排序

        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Rebinds from the page cached in session rather than querying again.
            gvData.PageIndex = e.NewPageIndex;
            gvData.DataSource = (DataTable)Session["VCMSingleLensDetail:gvData"];
            gvData.DataBind();
        }

        //分页控件
        private void onDataTableMovePaged()
        {
            try
            {
                //每页条数
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                // Queries again at the paging control's PageIndex, keeping the current sort and
                // filters.
                BindgvData();
            }
            catch (Exception ex)
            {
                // Shows the exception text itself, unlike QueryData's generic message.
                WriteClientMessageForAjax(Page, MessageType.Error, ex.Message);
            }
        }

        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                switch (e.Row.RowType)
                {
                    case DataControlRowType.Header:
                        break;

                    case DataControlRowType.DataRow:
                        // Hover script hooks go on data rows only. Header, footer and pager rows
                        // are left alone.
                        e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                        e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
                        break;
                }
            }
            catch (Exception ex)
            {
                WriteClientMessage(Page, MessageType.Error, ex.Message);
            }
        }

        //绑定到GridView

        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Keeps the row's old background in the script variable aa and puts it back on
                // mouseout.
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
                // Cell 5 is reformatted as a whole number with group separators; for example, 2500
                // becomes 2,500 in a comma-grouping culture. Non-numeric text throws.
                e.Row.Cells[5].Text = string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[5].Text));

            }
            else if (e.Row.RowType == DataControlRowType.Footer)
            {
                // The footer total comes from the full cached result, not the visible page. A
                // missing session entry makes SummaryData throw.
                DataTable dt = SummaryData((DataTable)Session["VCMSingleLensDetail:dtTotal"]);
                e.Row.Cells[5].Text = string.Format("{0:N0}", Convert.ToDecimal(dt.Rows[0]["qty"].ToString()));

            }
        }


        #endregion

        #region 导出Excel

        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            try
            {
                //从Table对象构建到Excel
                string message = "";
                // The same grid object, not a copy. Disabling paging and binding every row affects
                // the grid for the rest of this request.
                GridView new_gvData = this.gvData;
                new_gvData.AllowPaging = false;
                new_gvData.DataSource = (DataTable)Session["VCMSingleLensDetail:dtTotal"];
                new_gvData.DataBind();
                // Streams the grid to the response as fileName. The returned flag selects the
                // success or failure message, and the message out value is ignored.
                if (ExcelUtil.SaveToExcel(fileName, new_gvData, Response, out message))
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
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }

        }

        private static void DeleteFolder(string dir, string userID)
        {
            try
            {
                // Returns both files and directories. Entries without userID in their path are
                // skipped, and File.Exists filters out directories.
                string[] fileList = Directory.GetFileSystemEntries(dir);

                foreach (string file in fileList)
                {
                    if (!file.Contains(userID)) continue;

                    if (File.Exists(file))
                    {
                        // Attributes are set to Normal before deletion when the check below
                        // passes, removing a read-only flag that would block File.Delete.
                        FileInfo fi = new FileInfo(file);
                        if (fi.Attributes.ToString().IndexOf("Readonly") != 1)
                            fi.Attributes = FileAttributes.Normal;
                        File.Delete(file);
                    }
                }
            }
            catch (Exception)
            {
                // Rethrows unchanged, so the caller sees the original IO exception.
                throw;
            }
        }
        #endregion

        #region 事件
        //设置TOP
        protected void ddltopN_SelectedIndexChanged()
        {
            // For "*", the grid's PageSize stays as it was, and QueryData still uses 10.
            if (ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                pageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }
            Page.Focus();
            // Starts again at page 0, because the page length changed.
            QueryData(0);
        }

        //排序
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string sortExpression = e.SortExpression;
            // Sort names go into the SQL text, so only a grid column's SortExpression or a column
            // of the cached page is accepted. Otherwise the click is ignored.
            if (!IsSortableColumn(sortExpression)) return;
            string sortDir = "ASC";
            // A repeated column toggles between ASC and DESC; any other column starts at ASC. The
            // choice is stored on gvData.Attributes for the next sort and for BindgvData.
            if (sortExpression == gvData.Attributes["SortExpression"])
            {
                sortDir = gvData.Attributes["SortDirection"].ToString() == sortDir ? "DESC" : "ASC";

            }
            gvData.Attributes["SortExpression"] = sortExpression;
            gvData.Attributes["SortDirection"] = sortDir;
            BindgvData();
        }
        private void BindgvData()
        {
            // If no sort was stored, rowFilter is left as it was.
            string sortExpression = gvData.Attributes["SortExpression"];
            string sortDir = gvData.Attributes["SortDirection"];

            if (!string.IsNullOrEmpty(sortExpression) && !string.IsNullOrEmpty(sortDir))
            {
                rowFilter = " order by " + string.Format("{0} {1}", sortExpression, sortDir);
            }

            // Keeps the paging control's current index, so a re-sort does not jump back to page 0.
            QueryData(ucPaging.PageIndex);
        }

        private bool IsSortableColumn(string sortExpression)
        {
            // A null or empty expression is never sortable.
            if (string.IsNullOrEmpty(sortExpression)) return false;
            foreach (DataControlField field in gvData.Columns)
            {
                if (string.Equals(field.SortExpression, sortExpression, StringComparison.OrdinalIgnoreCase)) return true;
            }
            // Falls back to the cached page's columns. Without a cached page, the expression is
            // refused.
            DataTable dt = Session["VCMSingleLensDetail:gvData"] as DataTable;
            return dt != null && dt.Columns.Contains(sortExpression);
        }

        /// <summary>
        /// Returns a single-row copy of the input schema whose qty is the sum over all rows, e.g.
        /// 3, 4 and 5 give 12. Empty text counts as 0, and Convert.ToInt32 throws on overflow,
        /// non-integer text or a null table; the catch only rethrows.
        /// </summary>
        private DataTable SummaryData(DataTable dt)
        {
            try {
                DataTable dtSummary = dt.Clone();
                DataRow drNew = dtSummary.NewRow();
                drNew["qty"] = 0;

                foreach (DataRow dr in dt.Rows)
                {
                    drNew["qty"] = Convert.ToInt32(drNew["qty"].ToString()) + Convert.ToInt32((dr["qty"].ToString() == "" ? "0" : dr["qty"].ToString()));
                }

                dtSummary.Rows.Add(drNew);
                return dtSummary;
            }
            catch (Exception) { throw; }
           
        }
        #endregion

        /// <summary>
        /// Lists distinct non-null partno values from the detail table, caches them in session, and
        /// adds a "%" item that is selected by default. With the surrounding wildcards in
        /// SQLDataString, that item matches every non-null partno.
        /// </summary>
        protected void BindType()
        {
            try
            {
                ddlMachineType.Items.Clear();
                string strSql = @"select  distinct p.partno 
                        from zz_vcmsingle_summary p where p.partno is not null";

                Session["VCMSingleLensDetail:Type"] = DBlayer.ExecuteQuery(strSql);
                ddlMachineType.DataSource = (DataTable)Session["VCMSingleLensDetail:Type"];
                ddlMachineType.DataTextField = "partno";
                ddlMachineType.DataValueField = "partno";
                ddlMachineType.DataBind();
                ddlMachineType.Items.Add(new ListItem("==选择全部机种==", "%"));
                ddlMachineType.SelectedValue = "%";
            }
            catch (Exception ex)
            {
                // The list was cleared first, so a failed query leaves it empty, apart from the
                // message shown to the user.
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Fills the group list from non-null deptname values with a default "%" item. Without a
        /// try/catch, a query error escapes Page_Load.
        /// </summary>
        public void BindShiftGroup()
        {
            string cmdShift = "SELECT DISTINCT deptname FROM zz_vcmsingle_summary where deptname is not null";
            ddlShiftGroup.DataSource = DBlayer.ExecuteQuery(cmdShift);
            ddlShiftGroup.DataTextField = "deptname";
            ddlShiftGroup.DataValueField = "deptname";
            ddlShiftGroup.DataBind();
            ddlShiftGroup.Items.Add(new ListItem("==选择全部班组==", "%"));
            ddlShiftGroup.SelectedValue = "%";

        }

    }
}
