/*
 * Serves a report page that totals white-part match storage quantity per hour, over a chosen range
 * of at most one day, and draws the totals as a column chart. Page_Load checks permission, fills
 * the filter drop-downs and sets both dates to today. UpdatePanel1_AJAXRefresh then routes each
 * async postback by a CallbackArgument attribute stamped on the triggering control. QueryData
 * validates the range, builds Oracle-style SQL through QueryDataStr and GetDate, runs it, and
 * caches the result in Session under "WhitePartMatchQueryPerHour:gvData". BindChart pads that
 * table to 24 hours, draws it and saves a per-user PNG that the Excel export reads back.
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
using System.Drawing;
using System.IO;
using System.Globalization;
using System.Web.UI.DataVisualization.Charting;

using Fenreno.BLL;
using FenrenoExtendion.Common;

namespace SelteRia.Report
{
    public partial class WhitePartMatchQueryPerHour : Fenreno.BLL.PageBase
    {
        #region  变量
        /// <summary>
        /// Rows per grid page; replaced by the numeric value of ddltopN when one is chosen.
        /// </summary>
        private int pageSize = 15;
        private string userID = "Admin";
        private string numChartNumName = "白料配对每H入库.png";
        /// <summary>
        /// Page_Load prefixes this with the page title, and BindChart prefixes it with the user id,
        /// so the saved chart is named "&lt;userID&gt;_&lt;title&gt;&lt;this&gt;".
        /// </summary>
        private string numChartLotName = "白料配对每H入库.png";
        private string fileName = "WhitePartMatchQueryPerHour.xls";
        /// <summary>
        /// Holds, in turn, the raw "date hour:00:00" text, the invariant "yyyy/MM/dd HH:mm:ss"
        /// string, and finally the to_date(...) SQL expression built by GetDate.
        /// </summary>
        private string StartDate
        {
            get;set;
        }
        private string EndDate
        {
            get;set;
        }
        /// <summary>
        /// The 24 two-digit hour labels that to_char(...,'hh24') returns; BindChart makes one chart
        /// slot per label even when the query has no rows for that hour.
        /// </summary>
        private string HourName = "00;01;02;03;04;05;06;07;08;09;10;11;12;13;14;15;16;17;18;19;20;21;22;23";
        private int TotalPageCount;
        private int TotalRecordCount;
        /// <summary>
        /// Despite its name this is a DataTable; BindgvData points it at the cached query result.
        /// </summary>
        DataTable dv = new DataTable();
        RpsManage rpsManage = new RpsManage();
        DataBaseLayer DBlayer = new DataBaseLayer();
        #endregion
        #region 事件区
        /// <summary>
        /// Runs on every request, including async ones, so the permission check and title lookup
        /// repeat each time; Session["UserID"] must be present or ToString throws.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            checkUserPermission("WhitePartMatchQueryPerHour.aspx");
            lblFunctionTitle.Text = GetProName("WhitePartMatchQueryPerHour.aspx");

            // Redone on every request because the page object, and with it these fields, is
            // recreated per request.
            numChartNumName = lblFunctionTitle.Text + numChartNumName;
            numChartLotName = lblFunctionTitle.Text + numChartLotName;

            userID = this.Session["UserID"].ToString();
            if (!IsPostBack)
            {
                // Read-only boxes stop the user from typing dates, so only values set by the page
                // reach QueryDataStr.
                this.txtStartDate.Attributes.Add("readonly", "true");
                this.txtEndDate.Attributes.Add("readonly", "true");

                // Stamps the tags that the switch in UpdatePanel1_AJAXRefresh matches; a control
                // without a tag falls to the default case.
                SetControlsCallbackArgument();

                BindType();
                BindShiftGroup();

                TxtTargetValue.Text = "1";
                // ToShortDateString follows the server culture; hyphen separators are swapped for
                // slashes, the same separator used by the invariant format at the query step.
                txtStartDate.Text=DateTime.Now.ToShortDateString().Replace("-", "/");
                txtEndDate.Text = DateTime.Now.ToShortDateString().Replace("-", "/");
            }
        }
        private void SetControlsCallbackArgument()
        {
            this.ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            this.ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            this.ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
            this.ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");

            this.txtStartDate.Attributes.Add("CallbackArgument", "txtStartDate");
        }
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {

            WebControl ctrl = null;

            // The paging user control is recognized by its runtime type name, because it is not a
            // WebControl and the cast below would throw for it.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                onDataTableMovePaged();
            }
            else
            {
                // Every other sender must be a WebControl carrying a CallbackArgument attribute.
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
                        // Redraws only if a query has already cached a table in this session.
                        if (this.Session["WhitePartMatchQueryPerHour:gvData"] != null)
                        {
                            BindChart(((DataTable)this.Session["WhitePartMatchQueryPerHour:gvData"]).DefaultView);
                        }
                        ShowOrHide();
                        break;
                    case "ucPaging":
                        break;
                    case "txtStartDate":
                        // Copying the start date keeps a new range inside a single day until the
                        // end date is changed.
                        txtEndDate.Text = txtStartDate.Text;
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Returns quietly when QueryDataStr gives null, because it has already shown the warning;
        /// a null result table leaves the earlier cached table in place.
        /// </summary>
        protected void QueryData(int pageIndex)
        {
            try
            {
                string strQuery = QueryDataStr();
                if (strQuery == null)
                    return;
                TotalRecordCount = 0;

                DataTable dt = this.rpsManage.ABClearInOutQueryData(strQuery);
                if (dt != null)
                {
                    this.Session["WhitePartMatchQueryPerHour:gvData"] = dt;
                    BindChart(dt.DefaultView);
                }
            }
            catch (Exception ex)
            {
                // Any failure while querying or charting is reported only as the generic
                // search-failed message.
                this.WriteClientMessageForAjax(Master.Page, MessageType.Error, Resources.SelteRiaFace.SearchFail);
            }
        }
        /// <summary>
        /// Returns null after showing a warning for any invalid input; otherwise returns a SQL
        /// string whose date bounds are already to_date expressions.
        /// </summary>
        private string QueryDataStr()
        {
            try
            {
                //日期不能为空
                if (txtStartDate.Text.Trim().Length == 0)
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Warning, Resources.Message.MustInput, lbstartdate.Text);
                    return null;
                }
                if (txtEndDate.Text.Trim().Length == 0)
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Warning, Resources.Message.MustInput, lblenddate.Text);
                    return null;
                }
                // The end hour is made inclusive: with start hour 08 and end hour 17, the range
                // runs from 08:00:00 through 17:59:59.
                StartDate = txtStartDate.Text.Trim() + " " + ddlStartTime.SelectedValue.Trim() + ":00:00";
                EndDate = txtEndDate.Text.Trim() + " " + ddlEndTime.SelectedValue.Trim() + ":59:59";
                // Convert.ToDateTime parses with the current culture; unparsable text throws and
                // is caught below, showing the exception message.
                DateTime startdate = Convert.ToDateTime(StartDate);
                DateTime enddate = Convert.ToDateTime(EndDate);
                if (enddate < startdate)
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Warning, "结束时间不能大于开始时间!");
                    return null;
                }
                // Spans longer than 24 hours are rejected: 08:00:00 to 07:59:59 the next day
                // passes, but 08:00:00 to 08:59:59 the next day does not.
                if (startdate.AddDays(1) < enddate)
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Warning, "查询区间不得大于1天!");
                    return null;
                }
                // Formatting with the invariant culture keeps the text in step with the fixed
                // to_date mask in GetDate, whatever the server culture.
                StartDate = startdate.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
                EndDate = enddate.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
                // Must come after the reformatting above and run only once, since each call wraps
                // the current value in another to_date.
                GetDate();

                string strQuery = "";
                // SUM(QTY)/1000 gives thousands with one decimal, so 12345 becomes "12.3". Each
                // filter is LIKE '%'+value, so the "%" option gives '%%' and matches all. NVL
                // turns nulls into a space so that option still matches them, while shift has no
                // NVL. Quotes are doubled so values stay inside their literal.
                strQuery = @"select to_char(A.create_date,'hh24') dTIME,to_char(SUM(QTY)/1000,'fm9999999990.9') qtynum
                                                            from zz_whitepmstorage_summary A
                                                            WHERE A.create_date>=" + StartDate + " and A.create_date<=" + EndDate + @"
                                                                AND NVL(A.matchinetype,' ')  LIKE '%" + ddlType.SelectedValue.Replace("'", "''") + @"'
                                                                AND NVL(A.shiftgroup,' ') LIKE '%" + ddlShiftGroup.SelectedValue.Replace("'", "''") + @"'
                                                                AND A.shift LIKE '%" + ddlShift.SelectedValue.Replace("'", "''") + @"'";
                // Grouping and ordering by the two-digit hour string sorts 00 through 23 in time
                // order.
                strQuery = strQuery + @" GROUP BY to_char(A.create_date,'hh24')  ORDER BY to_char(A.create_date,'hh24') ";
                return strQuery;
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
                return null;
            }
        }
        /// <summary>
        /// gridview分页数据
        /// </summary>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvData.PageIndex = e.NewPageIndex;
            // Paging the grid rebinds from the cached table without querying again.
            gvData.DataSource = (DataTable)this.Session["WhitePartMatchQueryPerHour:gvData"];
            gvData.DataBind();
            DataView dv = new DataView((DataTable)this.Session["WhitePartMatchQueryPerHour:gvData"]);
            BindChart(dv);
        }
        /// <summary>
        /// 翻页事件方法
        /// </summary>
        private void onDataTableMovePaged()
        {
            try
            {
                // Paging through the user control re-runs the whole query, then rebinds the grid
                // from the refreshed Session table.
                QueryData(this.ucPaging.PageIndex);
                BindgvData();
            }
            catch (Exception ex)
            {
                this.WriteClientMessageForAjax(this.Page, MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// gridview行数据加样式
        /// </summary>
        protected void gvData_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The prior background is kept in the page-level script variable aa and restored
                // on mouseout.
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
            }
            if (e.Row.RowType == DataControlRowType.Footer)
            {
                // The footer totals come from a table cached under the separate "dtTotal" key.
                // Cells 2 to 5 get INLOT1, INLOT, OUTLOT1 and OUTLOT in that order.
                DataTable dt = SummaryData((DataTable)this.Session["WhitePartMatchQueryPerHour:dtTotal"]);
                e.Row.Cells[0].Text = Resources.SelteRiaFace.Summary;
                e.Row.Cells[2].Text = dt.Rows[0]["INLOT1"].ToString();
                e.Row.Cells[3].Text = dt.Rows[0]["INLOT"].ToString();
                e.Row.Cells[4].Text = dt.Rows[0]["OUTLOT1"].ToString();
                e.Row.Cells[5].Text = dt.Rows[0]["OUTLOT"].ToString();
            }
        }
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            try
            {
                // Exports the chart image that BindChart last saved for this user, so a query has
                // to have run before the export has an image.
                string[] fileArr = { HttpRuntime.AppDomainAppPath + @"ReportImages\" + userID + "_" + numChartLotName };
                string errMsg = "";
                if (ExcelUtil.SaveToExcel(fileName, fileArr, this.Response, out errMsg))
                {
                    this.WriteClientMessageForAjax(Master.Page, MessageType.Info, Resources.SelteRiaFace.ExportSuccess);
                }
                else
                {
                    this.WriteClientMessageForAjax(Master.Page, MessageType.Info, Resources.SelteRiaFace.ExportFail);
                }
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }

        }

        /// <summary>
        /// 删除数据
        /// </summary>
        private void DeleteFolder(string dir, string userID)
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
                        // Resetting attributes to Normal lets File.Delete succeed on read-only
                        // files.
                        if (fi.Attributes.ToString().IndexOf("Readonly") != 1)
                            fi.Attributes = FileAttributes.Normal;
                        File.Delete(d);

                    }
                }
            }
            catch (Exception e)
            {
                this.WriteClientMessageForAjax(Master.Page, MessageType.Error, e.Message);
            }
        }
        /// <summary>
        /// Rebuilds the single column series on each call, adds a red target line, pads the data to
        /// 24 hours, then replaces this user's saved chart image.
        /// </summary>
        protected void BindChart(DataView dv)
        {
            try
            {
                DataChartLot.Series.Clear();
                DataChartLot.Series.Add(Resources.SelteRiaFace.WIPName);
                DataChartLot.Series[Resources.SelteRiaFace.WIPName].ChartType = SeriesChartType.Column;
                DataChartLot.ChartAreas[0].AxisY.Name = Resources.SelteRiaFace.Number + "(K)";
                DataChartLot.ChartAreas[0].AxisY.Title = Resources.SelteRiaFace.Number + "(K)";
                DataChartLot.ChartAreas[0].AxisX.LabelStyle.Angle = -45;

                StripLine sl = new StripLine();
                sl.BackColor = Color.Red;
                try
                {
                    // Non-numeric target text clears the box and returns before drawing or saving,
                    // so the saved image keeps its earlier state.
                    sl.IntervalOffset = Convert.ToDouble(TxtTargetValue.Text.Trim());
                }
                catch (Exception e)
                {
                    TxtTargetValue.Text = "";
                    this.TxtTargetValue.Focus();
                    this.WriteClientMessageForAjax(Master.Page, MessageType.Error, "目标置请输入数字！");
                    return;
                }
                // The target is in the same thousands unit as the bars, so the default "1" draws a
                // thin red band at 1 K.
                sl.StripWidth = 0.1;
                sl.TextAlignment = StringAlignment.Near;
                DataChartLot.ChartAreas[0].AxisY.StripLines.Add(sl);

                // Clone copies only the schema (dTIME, qtynum); the loop below adds exactly one
                // row per hour label.
                DataTable dt = dv.Table.Clone();

                foreach (string dTime in HourName.Split(';'))
                {
                    DataRow dr = dt.NewRow();
                    dr["dTIME"] = dTime;
                    // Each source row that doesn't match writes "0" until a match overwrites it
                    // and breaks. With rows "08","09", hour "09" gets 0, then the real value. With
                    // an empty source table the loop never runs and qtynum stays DBNull.
                    foreach (DataRow row in dv.Table.Rows)
                    {
                        if (row["dTIME"].ToString() == dTime)
                        {
                            dr["qtynum"] = row["qtynum"].ToString();
                            break;
                        }
                        else
                        {
                            dr["qtynum"] = "0";
                            continue;
                        }
                    }
                    dt.Rows.Add(dr);
                }
                DataChartLot.Series[Resources.SelteRiaFace.WIPName].Points.DataBindXY(dt.DefaultView, "dTIME", dt.DefaultView, "qtynum");
                DataChartLot.Series[0].IsValueShownAsLabel = true;
                DataChartLot.ChartAreas[0].AxisX.MajorGrid.Interval=1.0;
                DataChartLot.ChartAreas[0].AxisX.LabelStyle.Interval = 1.0;

                // Old images for this user are deleted first, so after saving only the newest
                // chart matches the user id.
                DeleteFolder(HttpRuntime.AppDomainAppPath + @"ReportImages\", userID);

                string chartFileName = userID + "_" + numChartLotName;
                DataChartLot.SaveImage(HttpRuntime.AppDomainAppPath + @"ReportImages\" + chartFileName);
            }
            catch (Exception e)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, e.Message);
            }
        }
        protected void ddltopN_SelectedIndexChanged()
        {
            // "*" keeps the current page size; either way the query re-runs from page 0.
            if (ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                this.pageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }
            QueryData(0);
            gvData.Focus();
        }
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string newSortField = e.SortExpression;
            string newSortDirection = "ASC";
            // Clicking the same field again toggles ASC and DESC; a new field starts at ASC. Both
            // values are kept on gvData's attributes for BindgvData.
            if (newSortField == gvData.Attributes["SortExpression"])
            {
                newSortDirection = (gvData.Attributes["SortDirection"].ToString() == newSortDirection) ? "DESC" : "ASC";
            }
            gvData.Attributes["SortExpression"] = newSortField;
            gvData.Attributes["SortDirection"] = newSortDirection;
            BindgvData();
        }
        private void BindgvData()
        {
            string newSortField = gvData.Attributes["SortExpression"];
            string newSortDirection = gvData.Attributes["SortDirection"];
            dv = (DataTable)this.Session["WhitePartMatchQueryPerHour:gvData"];
            // The chart is drawn before sorting, and since it is rebuilt by hour label, row order
            // does not affect it.
            BindChart(dv.DefaultView);
            if (!(string.IsNullOrEmpty(newSortField) || string.IsNullOrEmpty(newSortDirection)))
            {
                // The sort is set on the cached table's DefaultView, which gvData binds to through
                // the table.
                dv.DefaultView.Sort = string.Format("{0} {1}", newSortField, newSortDirection);
            }
            gvData.DataSource = dv;
            gvData.DataBind();
        }
        /// <summary>
        /// 汇总
        /// </summary>
        private DataTable SummaryData(DataTable dt)
        {
            try
            {
                DataTable newDt = dt.Clone();
                DataRow nDr = newDt.NewRow();
                nDr["INLOT"] = 0;
                nDr["INLOT1"] = 0;
                nDr["OUTLOT"] = 0;
                nDr["OUTLOT1"] = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    nDr["INLOT"] = Convert.ToInt32(nDr["INLOT"].ToString()) + Convert.ToInt32(((dr["INLOT"].ToString()) == "" ? "0" : dr["INLOT"].ToString()));
                    nDr["INLOT1"] = Convert.ToInt32(nDr["INLOT1"].ToString()) + Convert.ToInt32(((dr["INLOT1"].ToString()) == "" ? "0" : dr["INLOT1"].ToString()));
                    nDr["OUTLOT"] = Convert.ToInt32(nDr["OUTLOT"].ToString()) + Convert.ToInt32(((dr["OUTLOT"].ToString()) == "" ? "0" : dr["OUTLOT"].ToString()));
                    nDr["OUTLOT1"] = Convert.ToInt32(nDr["OUTLOT1"].ToString()) + Convert.ToInt32(((dr["OUTLOT1"].ToString()) == "" ? "0" : dr["OUTLOT1"].ToString()));
                }
                newDt.Rows.Add(nDr);
                return newDt;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion
        #region 方法区
        /// <summary>
        /// 绑定机种别
        /// </summary>
        protected void BindType()
        {
            try
            {
                this.ddlType.Items.Clear();
                string strQuery = @"select  distinct p.partno_category_no 
                        from zz_partno_category p where  p.partno_category_no not in ('ALL') order by p.partno_category_no";
                this.Session["WhitePartMatchQueryPerHour:Type"] = DBlayer.ExecuteQuery(strQuery);

                this.ddlType.DataSource = (DataTable)this.Session["WhitePartMatchQueryPerHour:Type"];
                this.ddlType.DataTextField = "partno_category_no";
                this.ddlType.DataValueField = "partno_category_no";
                this.ddlType.DataBind();
                this.ddlType.Items.Add(new ListItem("==选择全部机种==", "%"));
                this.ddlType.SelectedValue = "%";
            }
            catch (Exception e)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, e.Message);
            }
        }
        /// <summary>
        /// 绑定班组下拉选单
        /// </summary>
        public void BindShiftGroup()
        {
            // Reads shift groups from a different summary table than the report query, and has no
            // try/catch, so a database error propagates out of Page_Load.
            string strSql = "SELECT DISTINCT shift_dep FROM zz_whitepartmatch_summary where shift_dep is not null";
            ddlShiftGroup.DataSource = DBlayer.ExecuteQuery(strSql);
            ddlShiftGroup.DataTextField = "shift_dep";
            ddlShiftGroup.DataValueField = "shift_dep";
            ddlShiftGroup.DataBind();
            ddlShiftGroup.Items.Add(new ListItem("==选择全部班组==", "%"));
            ddlShiftGroup.SelectedValue = "%";
        }
        /// <summary>
        /// The mask yyyy/MM/dd hh24:mi:ss matches the invariant "yyyy/MM/dd HH:mm:ss" text built in
        /// QueryDataStr, since in Oracle masks MM is the month and mi the minutes.
        /// </summary>
        protected void GetDate()
        {
            StartDate = "to_date('" + this.StartDate + "','yyyy/MM/dd hh24:mi:ss')";
            EndDate = "to_date('" + this.EndDate + "','yyyy/MM/dd hh24:mi:ss')";
        }
        #endregion
    }
}
