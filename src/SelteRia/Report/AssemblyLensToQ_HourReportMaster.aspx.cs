/*
 * Serves an hourly report of lens quantities sent to Q, read from ZZ_LENS_TO_Q_SUMMARY and
 * filtered by team prefix, product and a start/end hour window of at most 24 hours. Async
 * callbacks arrive at UpdatePanel1_AJAXRefresh, which dispatches on each control's
 * CallbackArgument attribute to QueryData, paging or show/hide. It then redraws the chart when the
 * chart tab is active. QueryData builds the grouped SQL and appends the ORDER BY kept in
 * ViewState, and it saves the full statement for the Excel export. dateValidator gates every
 * query. The chart path builds an hour list, queries hourly totals, zero-fills missing hours and
 * saves a PNG for each user.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Fenreno.BLL;
using Resources;
using FenrenoExtendion.Common;


namespace SelteRia.Report
{
    public partial class AssemblyLensToQ_HourReportMaster : PageBase
    {
        protected System.Web.UI.WebControls.Label lblFunctionTitle;
        protected System.Web.UI.WebControls.DropDownList ddltopN;
        protected System.Web.UI.WebControls.ImageButton ImgBtn_Hide_show;
        protected System.Web.UI.WebControls.ImageButton ImgBtnExport;
        protected System.Web.UI.WebControls.ImageButton ImgBtnQuery;
        protected System.Web.UI.UpdatePanel UpdatePanel4;
        protected System.Web.UI.HtmlControls.HtmlGenericControl div_condition;
        protected System.Web.UI.WebControls.Label lblStartDate;
        protected System.Web.UI.WebControls.TextBox txtStartDate;
        protected AjaxControlToolkit.CalendarExtender CalendarExtender2;
        protected System.Web.UI.WebControls.DropDownList ddlStartTime;
        protected System.Web.UI.WebControls.Label lblEndDate;
        protected System.Web.UI.WebControls.TextBox txtEndDate;
        protected AjaxControlToolkit.CalendarExtender CalendarExtender1;
        protected System.Web.UI.WebControls.DropDownList ddlEndTime;
        protected System.Web.UI.WebControls.Label lblTeam;
        protected System.Web.UI.WebControls.TextBox txtTeam;
        protected System.Web.UI.WebControls.Label lblProduct;
        protected System.Web.UI.WebControls.DropDownList ddlProduct;
        protected System.Web.UI.WebControls.Label lblTargetValue;
        protected System.Web.UI.WebControls.TextBox txtTargetValue;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divData;
        protected AjaxControlToolkit.TabContainer TabContainer1;
        protected AjaxControlToolkit.TabPanel TabPanel1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        protected System.Web.UI.WebControls.GridView gvData;
        protected System.Web.UI.WebControls.Label lblCount;
        protected SelteRia.UserControl.GridPagingControl ucPaging;
        protected AjaxControlToolkit.TabPanel TabPanel2;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div3;
        protected System.Web.UI.DataVisualization.Charting.Chart DataChartLot;
        protected Syncfusion.Web.UI.WebControls.Shared.WaitingPopup WaitingPopup1;
        /// <summary>
        /// Page size for the paged query; QueryData reassigns it from ddltopN on every call, and
        /// the "*" choice maps to 10.
        /// </summary>
        private int pageSize = 10;
        /// <summary>
        /// Semicolon-separated two-digit hours written by getChart and split by BindChart; it is a
        /// per-request field, so it starts empty on each request.
        /// </summary>
        private string HourName = string.Empty;
        private int TotalPageCount;
        private int TotalRecordCount;
        /// <summary>
        /// Replaced in Page_Load from the session; names this user's chart image and selects which
        /// old images DeleteFolder removes.
        /// </summary>
        private String userID = "Admin";
        private string fileName = "AssemblyLensToQ_HourReport.xls";
        /// <summary>
        /// Suffix of the saved chart image, prefixed with userID and "_".
        /// </summary>
        private string numChartLotName = "单lensL每H送Q.png";

        /// <summary>
        /// Runs the paged grid query and the export query.
        /// </summary>
        RpsManage rpsManage = new RpsManage();
        /// <summary>
        /// Runs the product list, total and chart queries.
        /// </summary>
        private FenrenoExtendion.Common.DataBaseLayer DBlayer = new FenrenoExtendion.Common.DataBaseLayer();

        /// <summary>
        /// ORDER BY clause kept in ViewState across postbacks; SQLDataString sets " ORDER BY
        /// PERIOD" when it is empty, and BindgvData replaces it after a sort.
        /// </summary>
        private string stor
        {
            get { return (string)(this.ViewState["Query:stor_VIEW"]); }
            set { this.ViewState["Query:stor_VIEW"] = value; }
        }

        /// <summary>
        /// Last grid statement including its ORDER BY, kept in ViewState; it stays null until a
        /// query passes validation, which the export checks.
        /// </summary>
        private string toExcelSQL
        {
            get { return (string)(this.ViewState["Query:toExcelSQL"]); }
            set { this.ViewState["Query:toExcelSQL"] = value; }
        }

        #region 加载

        protected void Page_Load(object sender, EventArgs e)
        {
            // Permission check runs on every request, postbacks included, before anything else.
            base.checkUserPermission("AssemblyLensToQ_HourReportMaster.aspx");
            lblFunctionTitle.Text = "AS-05 单镜头产出(送Q)每H查询";
            // Requires Session["UserID"] to be set; a missing value makes ToString throw before
            // the page is built.
            userID = this.Session["UserID"].ToString();
            if (!IsPostBack)
            {
                SetControlsCallbackArgument();

                BindProduct();
                //查询开始、结束日期
                txtStartDate.Text = DateTime.Now.ToString("yyyy/MM/dd").Replace("-", "/");
                txtEndDate.Text = DateTime.Now.ToString("yyyy/MM/dd").Replace("-", "/");

                // Fills both hour lists with "00" to "23" (format "#00" turns 5 into "05"); the
                // same ListItem object is added to both lists.
                for (int i = 0; i < 24; i++)
                {
                    ListItem li = new ListItem();
                    li.Value = i.ToString("#00");
                    li.Text = i.ToString("#00");
                    ddlStartTime.Items.Add(li);
                    ddlEndTime.Items.Add(li);
                }
            }
        }
        #endregion

        #region 控件附加CallbackArgument属性

        /// <summary>
        /// Tags controls so UpdatePanel1_AJAXRefresh can tell which one raised the callback; a new
        /// value here needs a matching case there.
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
        }
        #endregion

        #region Ajax事件

        /// <summary>
        /// The paging user control is recognised by its runtime type name and sends the pager index
        /// to onDataTableMovePaged; any other sender must be a WebControl carrying a
        /// CallbackArgument.
        /// </summary>
        protected void UpdatePanel1_AJAXRefresh(Object sender, System.EventArgs e)
        {
            WebControl wb = null;
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                this.onDataTableMovePaged();
            }
            else
            {
                wb = (WebControl)sender;

                switch (wb.Attributes["CallbackArgument"])
                {
                    case "ImgBtnQuery":
                        this.QueryData(0);
                        break;
                    case "ddltopN":
                        ddltopN_SelectedIndexChanged();
                        break;
                    case "ImgBtn_Hide_show":
                        base.ShowOrHide();
                        break;
                    default:
                        break;
                }
                // Tab index 1 holds the chart, so each callback rebuilds it from the current
                // filters while that tab is shown.
                int tabidx = TabContainer1.ActiveTabIndex;
                switch (tabidx)
                {
                    case 1:
                        getChart();
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion
         
        #region 自定义事件

        /// <summary>
        /// Runs the grid query for one page; the query button and the page-size dropdown pass 0,
        /// and paging and sorting pass the pager's current index.
        /// </summary>
        protected void QueryData(int pageIndex)
        {
            try
            {
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);

                string sql = SQLDataString();
                // Null means dateValidator rejected the input and has already shown its message.
                if (sql == null) return;
                // stor is read only after SQLDataString has run, because that call sets the
                // default order when none exists.
                sql += stor;
                // The full statement is saved before paging so the export gets every row and not
                // only this page.
                toExcelSQL = sql;
                this.TotalRecordCount = 0;
                DataTable dt = rpsManage.QueryLikeCondition(sql, pageIndex, pageSize, out TotalRecordCount);
                // 计算页数
                TotalPageCount = (TotalRecordCount % pageSize == 0) ? (TotalRecordCount / pageSize) : (TotalRecordCount / pageSize) + 1;

                // The pager is bound even when the result is empty, so its counts reset to zero.
                ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);

                if (dt != null && dt.Rows.Count > 0)
                {
                    // Cached in the session for gvData_PageIndexChanging, which rebinds without
                    // querying again.
                    this.Session["AssemblyLensToQ_HourReport:gvData"] = dt;
                    gvData.DataSource = dt;
                    gvData.DataBind();
                    // The total comes from a separate query over all matching rows, not from the
                    // rows on this page.
                    lblCount.Text = SumDataString(); 
                }
                else
                {
                    lblCount.Text = "0";
                }
            }
            catch (Exception ex)
            {
                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Builds the grid query, one row per hour string, shift code, product, customer and shift,
        /// with distinct QC count, lot count and lens sum. The start bound is exclusive at hh:00:00
        /// and the end bound is exclusive at hh:59:59. For example, start hour 08 gives "&lt;start
        /// date&gt; 08:00:00". The same filters are repeated in SumDataString and getSqlCondition,
        /// so a change here must be made there too.
        /// </summary>
        private string SQLDataString()
        {
            if (!dateValidator())
            {
                return null;
            }
            string sql = @"SELECT TO_CHAR(CREATE_DATE,'YYYY-MM-DD HH24')||' 时' PERIOD ,SHIFTCODE,PRODUCT,CUSTOMER,SHIFT,COUNT(DISTINCT QC_NO) LENSTOQCOUNT ,COUNT(LOT) LENSTOQLOTCOUNT,SUM(LENSQTY) LENSQTY
                             FROM ZZ_LENS_TO_Q_SUMMARY t WHERE 1=1";
            // An empty team box adds no filter; otherwise it is a prefix match on the shift code,
            // with single quotes removed.
            if (txtTeam.Text.Trim().Replace("'", "") != "")
            {
                sql += " AND SHIFTCODE LIKE '" + txtTeam.Text.Trim().Replace("'", "") + "%'";
            }
            switch (ddlProduct.SelectedValue)
            {
                // "%" is the blank first item inserted by BindProduct and means all products, so
                // no product filter is added.
                case "%":
                    sql = sql ?? "";
                    break;
                default:
                    sql += " and PRODUCT = '" + (ddlProduct.SelectedValue ?? "").Replace("'", "''") + "'";
                    break;
            }
            if (ddlStartTime.SelectedValue != string.Empty && ddlStartTime.SelectedValue != null)
            {
                string StartTime = txtStartDate.Text + " " + ddlStartTime.SelectedValue + ":00:00";
                sql += " AND CREATE_DATE > TO_DATE('" + StartTime + "','yyyy-MM-dd HH24:MI:SS') ";
            }
            if (ddlEndTime.SelectedValue != string.Empty && ddlEndTime.SelectedValue != null)
            {
                string EndTime = txtEndDate.Text + " " + ddlEndTime.SelectedValue + ":59:59";
                sql += " AND CREATE_DATE < TO_DATE('" + EndTime + "','yyyy-MM-dd HH24:MI:SS') ";
            }
            sql += " GROUP BY TO_CHAR(CREATE_DATE,'YYYY-MM-DD HH24'),SHIFTCODE,PRODUCT,CUSTOMER,SHIFT";
            // Writes the default order into ViewState as a side effect; QueryData appends it after
            // this call returns.
            if (stor == "" || stor == null) stor = " ORDER BY PERIOD";
            return sql;
        }

        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Rebinds from the session copy of the last page's data without running the query
            // again.
            gvData.PageIndex = e.NewPageIndex;
            gvData.DataSource = (DataTable)this.Session["AssemblyLensToQ_HourReport:gvData"];
            gvData.DataBind();
        }

        /// <summary>
        /// 执行功能描述： 本页分页用户控件的分页按钮事件触发
        /// </summary>
        private void onDataTableMovePaged()
        {
            try
            {
                // Re-runs the query for the page index chosen in the pager control.
                int currPageIndex = ucPaging.PageIndex;
                QueryData(currPageIndex);
            }
            catch (Exception ex)
            {
                base.WriteClientMessageForAjax(this.Page, MessageType.Error, ex.Message);
            }
        }
        #endregion

        #region 样式事件

        /// <summary>
        /// Hooks the page's SetNewStyle/SetOldStyle script functions to data rows only; header and
        /// footer rows return early.
        /// </summary>
        protected void gvData_RowCreated(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.RowType != DataControlRowType.DataRow) return;

                e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
            }
            catch (Exception ex)
            {
                base.WriteClientMessage(this.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Highlights a data row on hover, saving its colour in the script variable aa and
        /// restoring it on mouse out.
        /// </summary>
        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
            }
        }

        /// <summary>
        /// Exports the rows from the last grid query. The grid's paging is turned off and it is
        /// rebound to all rows before being written to the response. If no query has run, or the
        /// query returns no rows, only an information message is shown.
        /// </summary>
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            if (toExcelSQL == "" || toExcelSQL == null)
            {
                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Information, "没有数据可导出", "");
                return;
            }
            try
            {
                String message = "";
                GridView myGrid = gvData;
                myGrid.AllowPaging = false;
                DataTable dt = rpsManage.ABClearInOutQueryData(toExcelSQL);
                if (dt.Rows.Count == 0)
                {
                    base.WriteClientMessageForAjax(base.Master.Page, MessageType.Information, "没有数据可导出", "");
                    return;
                }
                myGrid.DataSource = dt;
                myGrid.DataBind();
                if (ExcelUtil.SaveToExcel(fileName, myGrid, base.Response, out message))
                {
                    base.WriteClientMessageForAjax(base.Master.Page, MessageType.Information, SelteRiaFace.ExportSuccess);
                }
                else
                {
                    base.WriteClientMessageForAjax(base.Master.Page, MessageType.Information, SelteRiaFace.ExportFail);
                }
            }
            catch (Exception ex)
            {
                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Deletes every file in dir whose path contains userID, skipping other users' files;
        /// subfolders are skipped because File.Exists is false for them. Exceptions are rethrown to
        /// the caller, and BindChart catches them.
        /// </summary>
        private static void DeleteFolder(string dir, String userID)
        {
            try
            {
                foreach (string d in Directory.GetFileSystemEntries(dir))
                {
                    if (!d.Contains(userID))
                    {
                        continue;
                    }
                    if (File.Exists(d))
                    {
                        FileInfo fi = new FileInfo(d);
                        if (fi.Attributes.ToString().IndexOf("Readonly") != 1)
                        {
                            fi.Attributes = FileAttributes.Normal;
                        }
                        File.Delete(d);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region DropDownList事件
        /// <summary>
        /// "*" leaves the grid's page size unchanged; QueryData reads the dropdown again in any
        /// case and restarts at the first page.
        /// </summary>
        protected void ddltopN_SelectedIndexChanged()
        {
            if (ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                pageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }
            QueryData(0);
            gvData.Focus();
        }
        #endregion
        #region 排序

        /// <summary>
        /// Clicking the column already sorted flips ASC and DESC, and a new column starts at ASC;
        /// the state is kept in the grid's Attributes between requests.
        /// </summary>
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string column = e.SortExpression;
            string order = "ASC";
            if (column == gvData.Attributes["SortExpression"])
            {
                order = gvData.Attributes["SortDirection"].ToString() == order ? "DESC" : "ASC";
            }
            gvData.Attributes["SortExpression"] = column;
            gvData.Attributes["SortDirection"] = order;

            BindgvData();
        }

        /// <summary>
        /// Turns the stored sort into the ViewState ORDER BY, using the sort expression as the
        /// column name, then re-queries the current pager page.
        /// </summary>
        private void BindgvData()
        {
            string sortExpression = gvData.Attributes["SortExpression"];
            string sortDirection = gvData.Attributes["SortDirection"];

            if (!(string.IsNullOrEmpty(sortExpression) || string.IsNullOrEmpty(sortDirection)))
            {
                stor =" ORDER BY " + string.Format("{0} {1}", sortExpression, sortDirection);
            }
            QueryData(ucPaging.PageIndex);
        }

        #endregion
        #region 下拉框赋值
        /// <summary>
        /// Loads product categories; both text and value are PARTNO_CATEGORY_NO, and a blank item
        /// with value "%" is put first and selected to mean all products.
        /// </summary>
        protected void BindProduct()
        {
            try
            {
                ddlProduct.Items.Clear();

                String sql = "SELECT PARTNO_CATEGORY_SID,PARTNO_CATEGORY_NO,PARTNO_CATEGORY_NAME FROM  ZZ_PARTNO_CATEGORY";
                
                this.Session["AssemblyLensToQ_HourReport:Product"] = DBlayer.ExecuteQuery(sql);

                ddlProduct.DataSource = (DataTable)this.Session["AssemblyLensToQ_HourReport:Product"];
                ddlProduct.DataTextField = "PARTNO_CATEGORY_NO";
                ddlProduct.DataValueField = "PARTNO_CATEGORY_NO";
                ddlProduct.DataBind();
                ddlProduct.Items.Insert(0, new ListItem("", "%"));
                ddlProduct.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Error, ex.Message);
            }
        }       
        #endregion

        #region 合计
        /// <summary>
        /// Sums LENSQTY over the same grouped rows as the grid query, wrapped in an outer SELECT,
        /// and formats it with thousands separators, so 12345 becomes "12,345". It returns an empty
        /// string when no row comes back.
        /// </summary>
        private string SumDataString()
        {
            if (!dateValidator())
            {
                return null;
            }
            string sql = @"SELECT SUM(LENSQTY) FROM (SELECT TO_CHAR(CREATE_DATE,'YYYY-MM-DD HH24')||' 时' PERIOD ,SHIFTCODE,PRODUCT,CUSTOMER,SHIFT,COUNT(DISTINCT QC_NO) LENSTOQCOUNT ,COUNT(LOT) LENSTOQLOTCOUNT,SUM(LENSQTY) LENSQTY
                             FROM ZZ_LENS_TO_Q_SUMMARY t WHERE 1=1";
            if (txtTeam.Text.Trim().Replace("'", "") != "")
            {
                sql +=  " AND SHIFTCODE LIKE '" + txtTeam.Text.Trim().Replace("'", "") + "%'";
            }
            switch (ddlProduct.SelectedValue)
            {
                case "%":
                    sql = sql ?? "";
                    break;
                default:
                    sql += " and PRODUCT = '" + (ddlProduct.SelectedValue ?? "").Replace("'", "''") + "'";
                    break;
            }
            if (ddlStartTime.SelectedValue != string.Empty && ddlStartTime.SelectedValue != null)
            {
                string StartTime = txtStartDate.Text + " " + ddlStartTime.SelectedValue + ":00:00";
                sql += " AND CREATE_DATE > TO_DATE('" + StartTime + "','yyyy-MM-dd HH24:MI:SS') ";
            }
            if (ddlEndTime.SelectedValue != string.Empty && ddlEndTime.SelectedValue != null)
            {
                string EndTime = txtEndDate.Text + " " + ddlEndTime.SelectedValue + ":59:59";
                sql += " AND CREATE_DATE < TO_DATE('" + EndTime + "','yyyy-MM-dd HH24:MI:SS') ";
            }
            sql += " GROUP BY TO_CHAR(CREATE_DATE,'YYYY-MM-DD HH24'),SHIFTCODE,PRODUCT,CUSTOMER,SHIFT)";

            DataTable dt = DBlayer.ExecuteQuery(sql);

            string sum = "";
            if (dt != null && dt.Rows.Count != 0)
            {
                sum = String.Format("{0:#,##0}", int.Parse(dt.Rows[0][0].ToString()));
            }
            return sum;

        }
        #endregion

        #region Date格式化以及检查
        /// <summary>
        /// Checks that both dates are present and parse, then that the combined window is positive
        /// and at most 24 hours. For example, start 08 and end 08 on the same day gives 08:00:00 to
        /// 08:59:59 and passes; start 08 and end 07 the next day gives 23:59:59 and passes; start
        /// 08 and end 08 the next day gives 24:59:59 and fails.
        /// </summary>
        private bool dateValidator()
        {
            if (txtStartDate.Text.Trim().Replace("'", "").Length == 0)
            {
                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Information, Resources.Message.MustInput, lblStartDate.Text);
                return false;
            }
            else
            {
                try
                {
                    // The parse only tests the format; its result is not used.
                    DateTime.Parse(txtStartDate.Text);
                }
                catch (Exception ex)
                {
                    base.WriteClientMessageForAjax(base.Master.Page, MessageType.Information, Resources.Message.FormatError, lblStartDate.Text);
                    return false;
                }

            }

            if (txtEndDate.Text.Trim().Replace("'", "").Length == 0)
            {
                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Information, Resources.Message.MustInput, lblEndDate.Text);
                return false;
            }
            else
            {
                try
                {
                    DateTime.Parse(txtEndDate.Text);
                }
                catch (Exception ex)
                {
                    base.WriteClientMessageForAjax(base.Master.Page, MessageType.Information, Resources.Message.FormatError, lblEndDate.Text);
                    return false;
                }
            }
            // The end time uses :59:59, so the chosen end hour is counted in full, as in the SQL
            // bounds.
            string StartDate = txtStartDate.Text + " " + ddlStartTime.SelectedValue + ":00:00";
            string EndDate = txtEndDate.Text + " " + ddlEndTime.SelectedValue + ":59:59";
            DateTime StartTime = DateTime.Parse(StartDate);
            DateTime EndTime = DateTime.Parse(EndDate);
            if ((EndTime - StartTime).TotalHours <= 0)
            {
                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Information, "结束时间必须大于开始时间");
                return false;
            }
            if ((EndTime - StartTime).TotalHours > 24)
            {
                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Information, "查询时间区间不能大于24小时");
                return false;
            }

            return true;
        }
        #endregion

        #region 绘图
        /// <summary>
        /// Builds the list of hours from the start hour to the end hour inclusive, then queries and
        /// draws. The end uses :00:00 here, so start 22 and end 02 the next day gives 4 hours + 1 =
        /// 5 entries: "22;23;00;01;02". With a window the validator accepts, each hour number
        /// appears at most once.
        /// </summary>
        private void getChart()
        {
            try
            {
                DateTime StartTime = Convert.ToDateTime(txtStartDate.Text.Trim() + " " + ddlStartTime.SelectedValue.Trim() + ":00:00");
                DateTime EndTime = Convert.ToDateTime(txtEndDate.Text.Trim() + " " + ddlEndTime.SelectedValue.Trim() + ":00:00");
                double count = (EndTime - StartTime).TotalHours+1;
                for (int i = 0; i < count;i++ )
                {
                    HourName +=  StartTime.AddHours(i).Hour.ToString("#00");
                    // No separator is added after the last hour, so Split(';') gives no empty
                    // entry.
                    if (i == count-1){}
                    else HourName += ";";
                }
                DataTable dt = GetChartData();
                BindChart(dt.DefaultView);
            }
            catch (Exception ex)
            {
                base.WriteClientMessage(this.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Returns one row for each hour string with the lens sum divided by 1000 and rounded to 2
        /// decimals, to match the "(K)" axis; for example 12345 becomes 12.35. It returns null when
        /// validation fails.
        /// </summary>
        private DataTable GetChartData()
        {
            if (!dateValidator())
            {
                return null;
            }
            string sql = String.Empty;
            sql = @"SELECT TO_CHAR(CREATE_DATE,'YYYY-MM-DD HH24')||' 时' CREATE_DATE ,
                        ROUND(SUM(LENSQTY)/1000,2) QUANTITY
                    FROM ZZ_LENS_TO_Q_SUMMARY t WHERE 1=1
                ";
            string StrCondition = getSqlCondition();
            sql += StrCondition;
            sql += "GROUP BY TO_CHAR(CREATE_DATE,'YYYY-MM-DD HH24')";

            return DBlayer.ExecuteQuery(sql);
        }

        /// <summary>
        /// Returns the team, product and time filters as a fragment that starts with AND, for
        /// appending after "WHERE 1=1"; an empty string means no filters.
        /// </summary>
        private string getSqlCondition()
        {
            string sql = string.Empty;
            if (txtTeam.Text.Trim().Replace("'", "") != "")
            {
                sql += " AND SHIFTCODE LIKE '" + txtTeam.Text.Trim().Replace("'", "") + "%'";
            }
            switch (ddlProduct.SelectedValue)
            {
                case "%":
                    sql = sql ?? "";
                    break;
                default:
                    sql += " and PRODUCT = '" + (ddlProduct.SelectedValue ?? "").Replace("'", "''") + "'";
                    break;
            }
            if (ddlStartTime.SelectedValue != string.Empty && ddlStartTime.SelectedValue != null)
            {
                string StartTime = txtStartDate.Text + " " + ddlStartTime.SelectedValue + ":00:00";
                sql += " AND CREATE_DATE > TO_DATE('" + StartTime + "','yyyy-MM-dd HH24:MI:SS') ";
            }
            if (ddlEndTime.SelectedValue != string.Empty && ddlEndTime.SelectedValue != null)
            {
                string EndTime = txtEndDate.Text + " " + ddlEndTime.SelectedValue + ":59:59";
                sql += " AND CREATE_DATE < TO_DATE('" + EndTime + "','yyyy-MM-dd HH24:MI:SS') ";
            }
            return sql;

        }

        /// <summary>
        /// Rebuilds the chart from scratch: one column series, a red target strip line, one bar per
        /// hour in HourName with zero for hours that have no data, then saves it as this user's
        /// PNG.
        /// </summary>
        protected void BindChart(DataView dv)
        {
            try
            {
                DataChartLot.Series.Clear();
                DataChartLot.Series.Add("送Q数量");
                DataChartLot.Series["送Q数量"].ChartType = System.Web.UI.DataVisualization.Charting.SeriesChartType.Column;

                DataChartLot.ChartAreas[0].AxisY.Name = Resources.SelteRiaFace.Number + "(K)";
                DataChartLot.ChartAreas[0].AxisY.Title = Resources.SelteRiaFace.Number + "(K)";
                DataChartLot.ChartAreas[0].AxisX.LabelStyle.Angle = -45;
                DataChartLot.Legends.Add("QTY");
                DataChartLot.Series["送Q数量"].Legend = "QTY";
                DataChartLot.Legends[0].Docking = System.Web.UI.DataVisualization.Charting.Docking.Right;

                // With no Interval set, the strip is drawn once at IntervalOffset on the Y axis,
                // so it marks the target value.
                System.Web.UI.DataVisualization.Charting.StripLine strip = new System.Web.UI.DataVisualization.Charting.StripLine();
                strip.BorderColor = System.Drawing.Color.Red;
                strip.BorderWidth = 5;
                try
                {
                    if (txtTargetValue.Text.Trim() != string.Empty)
                    {
                        strip.IntervalOffset = Convert.ToDouble(txtTargetValue.Text.Trim());
                    }
                    else
                    {
                        strip.IntervalOffset = 0;
                    }
                }
                catch (Exception ex)
                {
                    txtTargetValue.Text = string.Empty;
                    txtTargetValue.Focus();
                    base.WriteClientMessageForAjax(base.Master.Page, MessageType.Error, "目标值请输入数字！");
                    return;
                }
                strip.TextAlignment = System.Drawing.StringAlignment.Near;
                DataChartLot.ChartAreas[0].AxisY.StripLines.Add(strip);

                // Clone copies only the columns, so dtTemp starts empty with the same CREATE_DATE
                // and QUANTITY schema.
                DataTable dtTemp = dv.Table.Clone();
                String[] hours = HourName.Split(';');
                foreach (String hour in hours)
                {
                    DataRow dr = dtTemp.NewRow();
                    dr["CREATE_DATE"] = hour;
                    foreach (DataRow row in dv.Table.Rows)
                    {
                        // CREATE_DATE looks like "YYYY-MM-DD HH 时"; the part after the first space
                        // starts with the two-digit hour, which is compared with the HourName
                        // entry.
                        if (row["CREATE_DATE"].ToString().Split(' ')[1].Substring(0, 2) == hour)
                        {
                            dr["QUANTITY"] = row["QUANTITY"].ToString();
                            break;
                        }
                        else dr["QUANTITY"] = "0";

                    }
                    dtTemp.Rows.Add(dr);

                }

                // X values are the two-digit hours and Y values the totals in thousands, in the
                // order of HourName.
                DataChartLot.Series[0].Points.DataBindXY(dtTemp.DefaultView, "CREATE_DATE", dtTemp.DefaultView, "QUANTITY");
                DataChartLot.Series[0].IsValueShownAsLabel = true;
                // An interval of 1 gives a grid line and a label for every hour.
                DataChartLot.ChartAreas[0].AxisX.MajorGrid.Interval = 1;
                DataChartLot.ChartAreas[0].AxisX.LabelStyle.Interval = 1;
                // This user's earlier images are removed before the new one is saved under
                // ReportImages.
                DeleteFolder(HttpRuntime.AppDomainAppPath + "ReportImages\\", userID);               
                DataChartLot.SaveImage(HttpRuntime.AppDomainAppPath + "ReportImages\\" +userID+"_"+ numChartLotName);
            }
            catch (Exception ex)
            {
                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Error, ex.Message);
            }
        }
        #endregion

    }
}
