/*
 * Serves a daily report of coated-product QC results from zz_coatedqcbyday_summary, filtered by a
 * date-hour range and several text or dropdown filters. The query button runs SQLDataString, which
 * validates the range and builds the SQL. QueryData then fetches one page for the grid and the
 * full result for the session. Sorting, paging and page-size changes all come back through
 * UpdatePanel1_AJAXRefresh, which dispatches on the sender's CallbackArgument attribute and
 * re-runs QueryData. Excel export and the grid footer totals both read the full result stored in
 * Session under "CoatedQCByDay:dtTotal", so a query must run before either gives data.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using Fenreno.BLL;
using AjaxControlToolkit;
using FenrenoExtendion.Common;
using System.Web.UI.DataVisualization.Charting;
using System.Xml.Schema;
using System.Xml.XPath;

namespace SelteRia.Report
{
    /// <summary>
    /// Report page whose grid, pager, filters and export share the session keys prefixed
    /// "CoatedQCByDay:" to carry results between postbacks.
    /// </summary>
    public class CoatedQCByDay : PageBase
    {

        #region Variable

        /// <summary>
        /// Default rows per page; QueryData and onDataTableMovePaged overwrite it from ddltopN
        /// before each query.
        /// </summary>
        int pageSize = 15;
        /// <summary>
        /// Replaced on first load with the session's UserID value.
        /// </summary>
        string userID = "Admin";
        string fileName = "CoatedQCByDay.xls";



        /// <summary>
        /// Derived in QueryData from the total record count and pageSize, then handed to the pager.
        /// </summary>
        private int TotalPageCount;
        private int TotalRecordCount;

        private RpsManage rpsManage = new RpsManage();
        private DataBaseLayer DBlayer = new DataBaseLayer();

        /// <summary>
        /// Grid data source reused across queries; QueryData clears it and merges in each new page.
        /// </summary>
        DataTable dv = new DataTable();

        protected Label lblFunctionTitle;
        protected DropDownList ddltopN;
        protected ImageButton ImgBtn_Hide_show;
        protected ImageButton ImgBtnExport;
        protected ImageButton ImgBtnQuery;
        protected UpdatePanel UpdatePanel4;
        protected HtmlGenericControl div_condition;
        protected Label lbstartdate;
        protected TextBox txtStartDate;
        protected CalendarExtender CalendarExtender1;
        protected DropDownList ddlStartTime;
        protected Label lblenddate;
        protected TextBox txtEndDate;
        protected CalendarExtender CalendarExtender2;
        protected DropDownList ddlEndTime;
        protected Label lblMatchlabelno;
        protected TextBox txtMatchlabelno;
        protected Label lblDeptName;
        protected DropDownList ddlShiftGroup;
        protected Label lblQCEmpNo;
        protected TextBox txtQCEmpNo;
        protected Label lblMachineType;
        protected DropDownList ddlType;
        protected Label lblMatch;
        protected TextBox txtMatch;
        protected Label lblCustSpec;
        protected TextBox txtCustSpec;
        protected HtmlGenericControl divData;
        protected TabContainer TabContainer1;
        protected TabPanel TabPanel1;
        protected HtmlGenericControl Div1;
        protected GridView gvData;
        protected SelteRia.UserControl.GridPagingControl ucPaging;
        protected Syncfusion.Web.UI.WebControls.Shared.WaitingPopup WaitingPopup1;

        #endregion


        #region Property

        /// <summary>
        /// Holds the "date hour:00:00" text while it is validated, then GetDate replaces it with an
        /// Oracle to_date(...) expression that is spliced into the SQL.
        /// </summary>
        private string StartDate
        {
            get;
            set;
        }
        private string EndDate
        {
            get;
            set;
        }



        #endregion

        #region Function define

        #region onDataTableMovePaged
        /// <summary>
        /// Handles pager navigation: it re-reads the page size and rebinds through BindgvData,
        /// which keeps any sort order and queries the pager's current page index.
        /// </summary>
        private void onDataTableMovePaged()
        {
            try
            {
                // "*" maps to 10 rows per page.
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);

                BindgvData();
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Page, MessageType.Attention, ex.Message);
            }
        }
        #endregion

        #region QueryData
        /// <summary>
        /// Runs the report query for one page and fills the grid, the pager and both session
        /// caches. It does nothing if SQLDataString rejects the input, and any exception is
        /// replaced by a generic search-failed message.
        /// </summary>
        protected void QueryData(int pageIndex)
        {
            try
            {
                // Clearing first means the merge below shows only this query's rows and not the
                // previous page.
                dv.Clear();

                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                string sqlData = SQLDataString();
                // Null means validation failed and a message has already been sent.
                if (sqlData == null) return;
                // rowFilter holds the " order by ..." clause set by BindgvData, so it lands after
                // the group by.
                sqlData += this.rowFilter;
                TotalRecordCount = 0;
                DataTable dt = rpsManage.QueryLikeCondition(sqlData, pageIndex, pageSize, out TotalRecordCount);

                // The unpaged result is cached for Excel export and for the footer totals in
                // gvData_RowDataBound.
                Session["CoatedQCByDay:dtTotal"] = rpsManage.ABClearInOutQueryData(sqlData);


                // Ceiling division: 31 records at 15 per page gives 31 / 15 = 2 with remainder 1,
                // so 3 pages, while 30 records gives exactly 2.
                TotalPageCount = (TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1);
                if (dt != null)
                {
                    ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);
                    Session["CoatedQCByDay:gvData"] = dt;
                    dv.Merge(dt);
                    gvData.DataSource = dv;
                    gvData.DataBind();
                }

            }
            catch (Exception e)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Attention, Resources.SelteRiaFace.SearchFail);
            }
        }
        #endregion
        #region SQLDataString
        /// <summary>
        /// Validates the date inputs and returns the report SQL, or null after sending the user a
        /// message. The start hour is widened to its first second and the end hour to its last, so
        /// whole hours are covered.
        /// </summary>
        private string SQLDataString()
        {
            if (txtStartDate.Text.Trim().Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Information, Resources.Message.MustInput, lbstartdate.Text);
                return null;
            }
            if (txtEndDate.Text.Trim().Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Information, Resources.Message.MustInput, lblenddate.Text);
                return null;
            }



            // Start hour "08" becomes "... 08:00:00" and end hour "17" becomes "... 17:59:59".
            StartDate = txtStartDate.Text.Trim() + " " + ddlStartTime.SelectedValue.Trim() + ":00:00";
            EndDate = txtEndDate.Text.Trim() + " " + ddlEndTime.SelectedValue.Trim() + ":59:59";

            // Parsing must happen here, before GetDate wraps the strings in to_date(...) and they
            // stop being parseable dates.
            DateTime startTime = Convert.ToDateTime(StartDate);
            DateTime endTime = Convert.ToDateTime(EndDate);

            if (endTime < startTime)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Information, "结束时间不能大于开始时间!");
                return null;
            }

            // The span may be at most 24 hours. Start 08:00:00 and end 07:59:59 the next day
            // passes, but end 08:59:59 the next day is rejected.
            if (startTime.AddDays(1) < endTime)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Information, "查询区间不得大于1天!");
                return null;
            }
            GetDate();
            // Filter shapes differ by field. matchlabelno, pdxz and cust_spec match anywhere.
            // deptname and partno_category_no must end with the value, so the "%" all-option gives
            // '%%'. create_user must start with the QC employee number. Rows are grouped down to
            // the second of create_date, with qtyin and qtyout summed per group.
            string sqldata = @" select to_char(create_date,'yyyy/MM/dd') day,
                            to_char(create_date,'hh24:mi:ss') Dtime,qc_no,shift,create_user,
                            matchlabelno, 
                            partno_category_no, 
                            pdxz, cust_spec, 
                            deptname, 
                            result,
                            sum(qtyin) qtyin,
                            sum(qtyout) qtyout
                            from zz_coatedqcbyday_summary
                            where create_date>=" + StartDate
                            + " and create_date<=" + EndDate
                            + " and matchlabelno like '%" + EscapeSql(txtMatchlabelno.Text) + "%'"
                            + @" and deptname like '%" + EscapeSql(ddlShiftGroup.SelectedValue) + @"'
                            and create_user like '" + EscapeSql(txtQCEmpNo.Text.Trim()) + @"%'
                            and partno_category_no like '%" + EscapeSql(ddlType.SelectedValue) + @"'
                            and pdxz like '%" + EscapeSql(txtMatch.Text.Trim()) + @"%'
                            and cust_spec like '%" + EscapeSql(txtCustSpec.Text.Trim()) + @"%'
                            group by qc_no,
                            matchlabelno, 
                            partno_category_no, 
                            pdxz, cust_spec, 
                            deptname,  to_char(create_date,'hh24:mi:ss'),create_user,shift,to_char(create_date,'yyyy/MM/dd'),
                            result  ";
            return sqldata;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside its SQL string literal, so O'Neil
        /// becomes O''Neil. Null becomes an empty string, which turns the surrounding pattern into
        /// a match-all.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }
        #endregion

        #region Btn_DowmloadALL_Click
        /// <summary>
        /// Exports the full cached result, not just the visible page, by rebinding gvData without
        /// paging and passing it to ExcelUtil, which writes to this response under fileName.
        /// </summary>
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            try
            {
                string message = "";
                GridView excelGridView = gvData;
                excelGridView.AllowPaging = false;
                // A null session entry here means no query has run in this session.
                excelGridView.DataSource = (DataTable)Session["CoatedQCByDay:dtTotal"];
                excelGridView.DataBind();
                if (ExcelUtil.SaveToExcel(fileName, excelGridView, this.Response, out message))
                {
                    WriteClientMessageForAjax(base.Master.Page, MessageType.Attention, Resources.SelteRiaFace.ExportSuccess);
                }
                else
                {
                    WriteClientMessageForAjax(base.Master.Page, MessageType.Attention, Resources.SelteRiaFace.ExportFail);
                }
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Attention, ex.Message);
            }
        }
        #endregion

        #region DeleteFolder
        /// <summary>
        /// Deletes files directly inside dir whose path contains userID, clearing their attributes
        /// first. Subdirectories are skipped because File.Exists is false for them, and errors are
        /// rethrown to the caller.
        /// </summary>
        private static void DeleteFolder(string dir, string userID)
        {
            try
            {
                //Directory.GetFileSystemEntries returns both files and directories
                string[] entries = Directory.GetFileSystemEntries(dir);

                // Loop through the contents of the directory.
                for (int i = 0; i < entries.Length; i++)
                {
                    string entry = entries[i];
                    if (!entry.Contains(userID)) continue;
                    // If we find a file delete it.
                    if (File.Exists(entry))
                    {
                        FileInfo fileInfo = new FileInfo(entry);
                        if (fileInfo.Attributes.ToString().IndexOf("Readonly") != 1)
                            fileInfo.Attributes = FileAttributes.Normal;
                        File.Delete(entry);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region ddltopN_SelectedIndexChanged
        /// <summary>
        /// TopN下拉列表发生改变时调用的方法
        /// </summary>
        protected void ddltopN_SelectedIndexChanged()
        {
            // With "*" the grid's own PageSize is left unchanged; QueryData still uses 10 for the
            // query.
            if (ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                pageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }
            this.Page.Focus();
            // Changing the page size restarts at the first page, since the old index may not exist
            // at the new size.
            QueryData(0);
        }
        #endregion

        #region gvData_Sorting
        /// <summary>
        /// 表的排序事件
        /// </summary>
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            // Toggles direction only when the same column is clicked again. A new column starts
            // ascending, so clicking qtyin twice gives ASC and then DESC. The state lives in the
            // grid's Attributes.
            string sortExpression = e.SortExpression;
            const string ASC = "ASC";
            const string DESC = "DESC";
            string direction = ASC;
            if (sortExpression == gvData.Attributes["SortExpression"])
            {
                direction = gvData.Attributes["SortDirection"].ToString() == ASC ? DESC : ASC;
            }
            gvData.Attributes["SortExpression"] = sortExpression;
            gvData.Attributes["SortDirection"] = direction;
            this.BindgvData();
        }
        /// <summary>
        /// Turns the stored sort state into an " order by" clause for QueryData and re-queries the
        /// pager's current page. With no sort state, rowFilter keeps whatever it already holds.
        /// </summary>
        private void BindgvData()
        {
            string SortName = gvData.Attributes["SortExpression"];
            string SortType = gvData.Attributes["SortDirection"];

            if (!string.IsNullOrEmpty(SortName) && !string.IsNullOrEmpty(SortType))
            {
                this.rowFilter = " order by " + string.Format("{0} {1}", SortName, SortType);
            }
            this.QueryData(this.ucPaging.PageIndex);
        }
        #endregion
        /// <summary>
        /// 合计汇总值
        /// </summary>
        private DataTable SummaryData(DataTable dt)
        {
            try
            {
                // Builds a one-row table with the same schema whose qtyin and qtyout hold column
                // totals. Empty cells count as 0, so rows of 120, "" and 30 total 150.
                DataTable dtTotal = dt.Clone();
                DataRow dr = dtTotal.NewRow();
                dr["qtyin"] = 0;
                dr["qtyout"] = 0;
                foreach (DataRow drow in dt.Rows)
                {
                    dr["qtyin"] = Convert.ToInt32(dr["qtyin"].ToString()) + Convert.ToInt32(drow["qtyin"].ToString() == "" ? "0" : drow["qtyin"].ToString());
                    dr["qtyout"] = Convert.ToInt32(dr["qtyout"].ToString()) + Convert.ToInt32(drow["qtyout"].ToString() == "" ? "0" : drow["qtyout"].ToString());
                }
                dtTotal.Rows.Add(dr);
                return dtTotal;
            }
            catch (Exception)
            {
                throw;
            }
        }


        #region BindType
        protected void BindType()
        {
            try
            {
                // Fills the machine-type filter with distinct categories, leaving out null and
                // 'ALL'.
                string strsql = " select distinct  partno_category_no    from zz_partno_category_pinfo where partno_category_no not in('ALL') and partno_category_no is not null";
                Session["CoatedQCByDay:Type"] = DBlayer.ExecuteQuery(strsql);

                ddlType.DataSource = (DataTable)Session["CoatedQCByDay:Type"];
                ddlType.DataTextField = "partno_category_no";
                ddlType.DataValueField = "partno_category_no";
                ddlType.DataBind();
                // The "%" item is appended last and selected, so the default filter matches every
                // category.
                ddlType.Items.Add(new ListItem("==选择全部机种==", "%"));
                ddlType.SelectedValue = "%";
            }
            catch (Exception ex)
            {

                WriteClientMessageForAjax(Master.Page, MessageType.Attention, ex.Message);
            }
        }
        #endregion


        #region BindShiftGroup
        /// <summary>
        /// Fills the shift-group filter from the distinct non-null deptname values in the report
        /// table, then selects the "%" all-option.
        /// </summary>
        public void BindShiftGroup()
        {
            string strSQLQryCondtion = "SELECT DISTINCT deptname FROM zz_coatedqcbyday_summary where deptname is not null";
            ddlShiftGroup.DataSource = DBlayer.ExecuteQuery(strSQLQryCondtion);
            ddlShiftGroup.DataTextField = "deptname";
            ddlShiftGroup.DataValueField = "deptname";
            ddlShiftGroup.DataBind();
            ddlShiftGroup.Items.Add(new ListItem("==选择全部班组==", "%"));
            ddlShiftGroup.SelectedValue = "%";
        }
        #endregion
        #region GetDate
        /// <summary>
        /// Must run after the range checks in SQLDataString, because it replaces the plain date
        /// text with to_date expressions whose format matches the "yyyy/MM/dd hh:00:00" text built
        /// there.
        /// </summary>
        protected void GetDate()
        {
            StartDate = "to_date('" + StartDate + "','yyyy/MM/dd hh24:mi:ss')";
            EndDate = "to_date('" + EndDate + "','yyyy/MM/dd hh24:mi:ss')";
        }
        #endregion
        #endregion


        #region ====Internal==IPostBackEventHandler==Event===

        #region page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            // The permission check and title run on every request, postbacks included.
            this.checkUserPermission("CoatedQCByDay.aspx");

            lblFunctionTitle.Text = this.GetProName("CoatedQCByDay.aspx");

            if (!IsPostBack)
            {
                // Readonly forces dates to come from the calendar extenders, keeping the
                // yyyy/MM/dd shape that to_date expects.
                this.txtStartDate.Attributes.Add("readonly", "true");
                this.txtEndDate.Attributes.Add("readonly", "true");


                userID = Session["UserID"].ToString();

                SetControlsCallbackArgument();

                BindShiftGroup();
                BindType();

                // Dashes are replaced by slashes to fit the 'yyyy/MM/dd' format used by GetDate.
                txtStartDate.Text = System.DateTime.Now.ToShortDateString().Replace("-", "/");
                txtEndDate.Text = System.DateTime.Now.ToShortDateString().Replace("-", "/");

            }
        }
        #endregion

        #region SetControlsCallbackArgument
        /// <summary>
        /// Tags each control with its own ID so UpdatePanel1_AJAXRefresh can tell which one raised
        /// the callback.
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            ImgBtnQuery.Attributes.Add("CallbackArgument", ImgBtnQuery.ID);
            ddltopN.Attributes.Add("CallbackArgument", ddltopN.ID);
            ImgBtnQuery.Attributes.Add("CallbackArgument", ImgBtnQuery.ID);
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", ImgBtn_Hide_show.ID);
            ucPaging.Attributes.Add("CallbackArgument", ucPaging.ID);
            txtStartDate.Attributes.Add("CallbackArgument", txtStartDate.ID);
        }
        #endregion

        /// <summary>
        /// Single dispatcher for the async postbacks; the action depends on which control raised
        /// it.
        /// </summary>
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl control = null;
            // The paging user control is recognized by its runtime type name instead of an
            // attribute.
            if (sender.GetType().ToString().Equals("ASP.usercontrol_gridpagingcontrol_ascx"))
            {
                onDataTableMovePaged();
            }
            else
            {
                control = (WebControl)sender;
                string argument = control.Attributes["CallbackArgument"];
                switch (argument)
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
                    case "txtStartDate":
                        // Copying the start date to the end date keeps the default range within
                        // one day, which SQLDataString requires.
                        txtEndDate.Text = txtStartDate.Text;
                        break;
                }
            }
        }

        #region gvData_PageIndexChanging
        /// <summary>
        /// Re-pages the grid from the cached current page table without querying again.
        /// </summary>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvData.PageIndex = e.NewPageIndex;
            gvData.DataSource = (DataTable)Session["CoatedQCByDay:gvData"];
            gvData.DataBind();
        }
        #endregion

        #region gvData_RowCreated
        /// <summary>
        /// Attaches the client-side hover handlers to data rows only; header, footer and pager rows
        /// are left alone.
        /// </summary>
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                DataControlRowType rowType = e.Row.RowType;
                if (rowType != DataControlRowType.DataRow)
                {
                    return;
                }
                //方法：onmouseover==当鼠标滑过该行时将此行的背景色改变成灰色
                e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                //方法：onmouseout==当鼠标离开该行时将此行的背景色改变成原来的颜色
                e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
            }
            catch (Exception ex)
            {

                WriteClientMessage(Page, MessageType.Attention, ex.Message);
            }
        }
        #endregion

        #region gvData_RowDataBound
        /// <summary>
        /// Formats data rows and fills the footer. Cells 10 and 11 are shown with group separators,
        /// so 12345 becomes "12,345" under a comma-grouping culture.
        /// </summary>
        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");

                e.Row.Cells[10].Text = String.Format("{0:N0}", Convert.ToInt32(e.Row.Cells[10].Text));
                e.Row.Cells[11].Text = String.Format("{0:N0}", Convert.ToInt32(e.Row.Cells[11].Text));

            }
            else if (e.Row.RowType == DataControlRowType.Footer)
            {
                // Footer totals come from the full cached result, so they cover every matching
                // row, not just the rows on this page.
                DataTable dtTotal = SummaryData((DataTable)Session["CoatedQCByDay:dtTotal"]);
                e.Row.Cells[0].Text = Resources.SelteRiaFace.Summary;
                e.Row.Cells[10].Text = String.Format("{0:N0}", Convert.ToInt32(dtTotal.Rows[0]["qtyin"].ToString()));
                e.Row.Cells[11].Text = String.Format("{0:N0}", Convert.ToInt32(dtTotal.Rows[0]["qtyout"].ToString()));



            }
        }
        #endregion




        #endregion




    }
}
