/*
 * Serves an hourly output report: a column chart of quantities per hour, filtered by date,
 * machine, type, shift and shift group. On first load, Page_Load fills the machine, type and
 * shift-group drop-downs from the summary table. Each later AJAX refresh is routed by the sender's
 * CallbackArgument to a query, a page-size change or a chart redraw. QueryData builds an Oracle
 * query for the 24 hours that start at 20:00 on the day before the chosen date and caches the
 * result in Session. BindChart pads that result to 24 hourly buckets, draws it with a red target
 * band, and saves the chart as a per-user PNG under ReportImages, which the Excel export then
 * reads back. Grid paging, sorting and the show/hide toggle rebind from the cached Session table.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.IO;
using System.Drawing;
using Fenreno.BLL;
using DataVisualization = System.Web.UI.DataVisualization;

namespace SelteRia.Report
{
    public partial class AssemblyCheckOutLensByHour : PageBase
    {
        /// <summary>
        /// Rows per grid page; ddltopN_SelectedIndexChanged overwrites it when a numeric size is
        /// chosen.
        /// </summary>
        private int pageSize = 15;
        private string userID = "Admin";
        /// <summary>
        /// Base image names. Page_Load prefixes each with the page title, and BindChart and the
        /// export handler put "userID_" in front, so the chart file is named userID_title plus this
        /// text.
        /// </summary>
        private string numChartNumName = "单Lens组立每H.png";
        private string numChartLotName = "单Lens组立每H.png";
        /// <summary>
        /// Download name passed to ExcelUtil.SaveToExcel by the export handler.
        /// </summary>
        private string fileName = "AssemblyCheckOutLensByHour.xls";

        /// <summary>
        /// The 24 hour labels in report order. The query window opens at 20:00 on the previous day,
        /// so the axis runs 20 to 23 and then 00 to 19, and each label matches the HH24 text the
        /// query returns in dTIME.
        /// </summary>
        private string HourName = "20;21;22;23;00;01;02;03;04;05;06;07;08;09;10;11;12;13;14;15;16;17;18;19";
        DataTable dv = new DataTable();

        RpsManage rpsManage = new RpsManage();

        FenrenoExtendion.Common.DataBaseLayer DBlayer = new FenrenoExtendion.Common.DataBaseLayer();


        int TotalPageCount;
        int TotalRecordCount;

        protected void Page_Load(object sender, EventArgs e)
        {
            //驗證使用者是否有此網頁權限
            base.checkUserPermission("AssemblyCheckOutLensByHour.aspx");
            //抓取此網頁名稱
            lblFunctionTitle.Text = base.GetProName("AssemblyCheckOutLensByHour.aspx");

            // Runs on every request, postbacks included, because fields are re-initialised for
            // each page instance; without it the image names would lack the title.
            numChartNumName = lblFunctionTitle.Text + numChartNumName;
            numChartLotName = lblFunctionTitle.Text + numChartLotName;

            // Without a session UserID, the default "Admin" is used, and it becomes part of the
            // chart file name.
            if (Session["UserID"] != null)
                userID = Session["UserID"].ToString();

            if (!IsPostBack)
            {
                // The browser treats the date box as read-only, but its value is still posted back
                // and read by QueryDataStr.
                txtStartDate.Attributes.Add("readonly", "true");
                SetControlsCallbackArgument();
                //抓取Type
                BindType();
                //抓取机台
                BindMachine();
                BindShiftGroup();
                // Default target, which BindChart uses as the Y position of the red band, in
                // thousands like the plotted quantities.
                TxtTargetValue.Text = "1";
                // Dashes from the server's short date format become slashes before the value is
                // parsed again in QueryDataStr.
                txtStartDate.Text = DateTime.Now.ToShortDateString().Replace("-", "/"); ;
            }
        }

        /// <summary>
        /// 客户端控件Attributes設定
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            // Each control is tagged with its own name so that UpdatePanel1_AJAXRefresh can tell
            // which control raised the refresh.
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
        }

        /// <summary>
        /// 頁面重整之後的AJAX請求事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl wc = null;

            //1.客戶端是否有觸發翻頁事件
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                this.onDataTableMovePaged();
            }
            else
            {
                wc = (WebControl)sender;

                //核對CallbackArgument的參數值
                switch (wc.Attributes["CallbackArgument"])
                {
                    case "ImgBtnQuery":
                        this.QueryData(0);
                        break;
                    case "ddltopN":
                        this.ddltopN_SelectedIndexChanged();
                        break;
                    case "ImgBtn_Hide_show":
                        // Redraws the chart from the cached table without a new query. If no query
                        // has run yet, only the visibility toggle happens.
                        if (this.Session["AssemblyCheckOutLensByHour:gvData"] != null)
                        {
                            this.BindChart(((DataTable)(this.Session["AssemblyCheckOutLensByHour:gvData"])).DefaultView);
                        }
                        ShowOrHide();
                        break;
                }
            }
        }
        /// <summary>
        /// Builds the SQL, runs it through rpsManage, caches the table under the Session key that
        /// paging, sorting and the toggle read, and draws the chart. The grid itself is bound later
        /// by BindgvData.
        /// </summary>
        protected void QueryData(int pageIndex)
        {
            try
            {
                string sql = QueryDataStr();
                // A null string means QueryDataStr has already shown a warning or error to the
                // user.
                if (sql == null) return;
                TotalRecordCount = 0;
                DataTable dt = this.rpsManage.ABClearInOutQueryData(sql);

                // A null result leaves the previously cached table and chart unchanged.
                if (dt != null)
                {
                    this.Session["AssemblyCheckOutLensByHour:gvData"] = dt;
                    BindChart(dt.DefaultView);
                


                }

            }
            catch (Exception ex)
            {
                // Any failure, including in the query, shows only the generic search-failed
                // message.
                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Error, Resources.SelteRiaFace.SearchFail);

            }

        }
        private string QueryDataStr()
        {
            try
            {
                // An empty date shows a must-input warning naming the start-date label and stops
                // the query.
                if (txtStartDate.Text.Trim().Length == 0)
                {
                    base.WriteClientMessageForAjax(base.Master.Page, MessageType.Warning, Resources.Message.MustInput, lbstartdate.Text);
                    return null;
                }

                string sStartDate, sEndDate, reStr;
                // Worked example: for chosen date D, sd becomes D-1, the start is "D-1 20:00:00",
                // and reparsing that and adding one day gives D 20:00. The window is therefore
                // [D-1 20:00, D 20:00).
                DateTime sd = Convert.ToDateTime(txtStartDate.Text.Trim());
                sd = sd.AddDays(-1);
                sStartDate = sd.ToString("yyyy/MM/dd") + " 20:00:00";
                sd = Convert.ToDateTime(sStartDate);
                sd = sd.AddDays(1);
                sEndDate = sd.ToString();

                // Groups rows by the hour of create_date and sums new_quantity in thousands to one
                // decimal: 12345 gives "12.3" and 400 gives "0.4", the 0 in the mask keeping the
                // leading zero. Each filter uses LIKE with the drop-down value, so the "%"
                // all-item matches everything. Single quotes in the value are doubled so it stays
                // inside its literal. A null deptname becomes ' ' so that it still matches '%'.
                reStr = @"select 
to_char(create_date,'HH24') dTIME,--时间
to_char(sum(nvl(new_quantity,0))/1000,'fm9999999990.9')  qtynum--进站数量
from zz_ascheckoutlens_summary
where create_Date >= to_date('" + sStartDate + "','yyyy/MM/dd hh24:mi:ss') and create_date < to_date('" + sEndDate + @"','yyyy/MM/dd hh24:mi:ss') 
AND shift like '" + ddlShift.SelectedValue.Replace("'", "''") + @"'
and eqp_no like '" + ddlMachine.SelectedValue.Replace("'", "''") + @"' 
and gtype_no like '" + ddlType.SelectedValue.Replace("'", "''") + @"'
and nvl(deptname,' ') like '" + ddlShiftGroup.SelectedValue.Replace("'", "''") + @"'
group by to_char(create_date,'HH24')";

                return reStr;
            }
            catch (Exception ex)
            {
                // An unparsable date lands here; the exception text is shown and null is returned.
                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Error, ex.Message);
                return null;
            }


        }
        /// <summary>
        /// 翻頁時重新綁定GridView及圖表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Rebinds the grid from the cached table without re-querying, then redraws the chart
            // from the same table.
            gvData.PageIndex = e.NewPageIndex;

            gvData.DataSource = (DataTable)this.Session["AssemblyCheckOutLensByHour:gvData"];
            gvData.DataBind();
            DataView dvData = new DataView((DataTable)this.Session["AssemblyCheckOutLensByHour:gvData"]);
            BindChart(dvData);
        }
        /// <summary>
        /// 因為GridView無法在PageIndexChanging事件中QueryData
        /// </summary>

        private void onDataTableMovePaged()
        {
            try
            {
                // Reads the page index from the paging control and re-runs the query, which
                // refreshes the cached table. BindgvData then binds the grid and redraws the chart
                // from that fresh table.
                int requestPageIndex = ucPaging.PageIndex;
                QueryData(requestPageIndex);
                //重新綁定GridView
                BindgvData();
            }
            catch (Exception ex)
            {
                base.WriteClientMessageForAjax(this.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        ///  當gvData  RowDataBound時

        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Highlights the row on hover. The previous colour is kept in the page-level
                // script variable aa and restored on mouseout.
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
            }
            else if (e.Row.RowType == DataControlRowType.Footer)
            {
                // Footer totals come from the table under the "dtTotal" Session key, summed by
                // SummaryData. Cells 2 to 5 get INLOT1, INLOT, OUTLOT1 and OUTLOT, and cell 0 gets
                // the summary caption.
                DataTable dt = new DataTable();

                dt = SummaryData((DataTable)this.Session["AssemblyCheckOutLensByHour:dtTotal"]);
                e.Row.Cells[0].Text = Resources.SelteRiaFace.Summary;
                e.Row.Cells[2].Text = dt.Rows[0]["INLOT1"].ToString();
                e.Row.Cells[3].Text = dt.Rows[0]["INLOT"].ToString();
                e.Row.Cells[4].Text = dt.Rows[0]["OUTLOT1"].ToString();
                e.Row.Cells[5].Text = dt.Rows[0]["OUTLOT"].ToString();

            }
        }
        /// <summary>
        /// ImgBtnExport 按鈕事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            // Must match the path BindChart saves to at the end of a query, so a query has to run
            // before export for the image to exist.
            string[] placePath = new string[]{
                System.Web.HttpRuntime.AppDomainAppPath + "ReportImages\\" + userID + "_" + numChartLotName
            };

            string strResult = "";
            try
            {
                // Both the success and failure outcomes are shown as warning-type messages.
                if (Fenreno.BLL.ExcelUtil.SaveToExcel(fileName, placePath, base.Response, out strResult))
                {
                    base.WriteClientMessageForAjax(base.Master.Page, MessageType.Warning, Resources.SelteRiaFace.ExportSuccess);
                }
                else
                {
                    base.WriteClientMessageForAjax(base.Master.Page, MessageType.Warning, Resources.SelteRiaFace.ExportFail);
                }
            }
            catch (Exception ex)
            {
                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Error, ex.Message);
            }


        }
        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="dir"></param>
        private void DeleteFolder(string dir,string userID)
        {
            try
            {
                //去除文件夹里面属于该用户的文件
                foreach (string d in Directory.GetFileSystemEntries(dir))
                {
                    // The match is a substring test on the full path, so every entry whose path
                    // contains the user ID text is removed. Directories are skipped because
                    // File.Exists is false for them.
                    if (!d.Contains(userID))
                    {
                        continue;
                    }
                    if (File.Exists(d))
                    {
                        FileInfo fi = new FileInfo(d);
                        if (fi.Attributes.ToString().IndexOf("Readonly") != 1)
                            fi.Attributes = FileAttributes.Normal;
                        File.Delete(d);//直接删除其中的文件  
                    }
                }
            }
            catch (Exception ex)
            {
                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// 绘制每小时数量统计图

        /// </summary>

        protected void BindChart(DataView dv)
        {
            try
            {
               
                // Clears and recreates the series on each call so that repeated redraws do not
                // stack duplicate series.
                DataChartLot.Series.Clear();
                DataChartLot.Series.Add(Resources.SelteRiaFace.WIPName);
                DataChartLot.Series[Resources.SelteRiaFace.WIPName].ChartType = DataVisualization.Charting.SeriesChartType.Column;
                DataChartLot.ChartAreas[0].AxisY.Name=Resources.SelteRiaFace.Number+"(k)";
                DataChartLot.ChartAreas[0].AxisY.Title = Resources.SelteRiaFace.Number + "(k)";
                // Tilts the hour labels so all 24 fit along the axis.
                DataChartLot.ChartAreas[0].AxisX.LabelStyle.Angle=-45;

                // A red band whose IntervalOffset is the target and whose width is 0.5. A target
                // of 1 draws the band from 1 to 1.5 on the Y axis, in thousands.
                DataVisualization.Charting.StripLine stripLine = new DataVisualization.Charting.StripLine();
                stripLine.BackColor = Color.Red;
                try
                {
                    stripLine.IntervalOffset = Convert.ToDouble(TxtTargetValue.Text.Trim());
                }
                catch (Exception ex)
                {
                    // A non-numeric target clears and focuses the box, shows an error and returns
                    // before any data is bound, so no image is saved.
                    TxtTargetValue.Text = "";
                    TxtTargetValue.Focus();
                    base.WriteClientMessageForAjax(base.Master.Page, MessageType.Error, "目标置请输入数字！");
                    return;
                }

                stripLine.StripWidth = 0.5;
                stripLine.TextAlignment = StringAlignment.Near;
                DataChartLot.ChartAreas[0].AxisY.StripLines.Add(stripLine);

                
                // Clone copies only the schema (dTIME and qtynum), giving an empty table to fill
                // in hour order.
                DataTable dt = dv.Table.Clone();

                string[] strHour=HourName.Split(';');

                // Adds one row per label in HourName order. The inner loop copies qtynum from the
                // matching query row and stops, or writes "0" while no match is found. If the
                // query returned rows only for 21 and 08, the result has 24 rows with those two
                // values and "0" elsewhere. If the query table is empty, qtynum stays null.
                for (int j = 0; j < strHour.Length; j++)
                {
                    string strh = strHour[j];
                    DataRow dr = dt.NewRow();
                    dr["dTIME"] = strh;
                    foreach (DataRow row in dv.Table.Rows)
                    {
                        if (row["dTIME"].ToString() == strh)
                        {
                            dr["qtynum"] = row["qtynum"].ToString();
                            break;
                        }
                        else
                        {
                            dr["qtynum"] ="0";
                        }
                    }
                    dt.Rows.Add(dr);
                }

                // X is bound to the hour labels and Y to the qtynum text of the padded table.
                DataChartLot.Series[Resources.SelteRiaFace.WIPName].Points.DataBindXY(dt.DefaultView, "dTIME", dt.DefaultView, "qtynum");

                DataChartLot.Series[0].IsValueShownAsLabel=true;

                // An interval of 1 shows a grid line and a label for every hour.
                DataChartLot.ChartAreas[0].AxisX.MajorGrid.Interval=1;
                DataChartLot.ChartAreas[0].AxisX.LabelStyle.Interval = 1;
                // Removes this user's earlier images before the new chart is saved.
                DeleteFolder(System.Web.HttpRuntime.AppDomainAppPath + "ReportImages\\",userID);
                string chartFileName = userID + "_" + numChartLotName;//增加用户在图片名中，使各用户在生成EXCEL时无冲突
                DataChartLot.SaveImage(System.Web.HttpRuntime.AppDomainAppPath + "ReportImages\\" + chartFileName);
            }
            catch (Exception ex)
            {
                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Error, "绘图失败！");
            }

        }


        /// <summary>
        /// 下拉显示笔数
        /// </summary>

        protected void ddltopN_SelectedIndexChanged()
        {
            // "*" leaves the grid page size unchanged. Either way, the query re-runs from page 0.
            if (ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                pageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }

            QueryData(0);
            gvData.Focus();

        }
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string sortExpression = e.SortExpression;

            string sortDirection = "ASC";

            // Clicking the same column again flips the direction, and a new column starts at ASC:
            // ASC then DESC then ASC for repeated clicks on one column. The state lives in
            // gvData.Attributes, where BindgvData reads it.
            if (sortExpression == gvData.Attributes["SortExpression"])
            {
                sortDirection = (gvData.Attributes["SortDirection"].ToString() == sortDirection) ? "DESC" : "ASC";
            }

            gvData.Attributes["SortExpression"] = sortExpression;
            gvData.Attributes["SortDirection"] = sortDirection;

            BindgvData();
        }

        /// <summary>
        /// Expects a table already cached by QueryData. The sort goes on the table's DefaultView,
        /// which the GridView uses when a DataTable is bound, and the chart is redrawn before the
        /// sort is applied.
        /// </summary>
        private void BindgvData()
        {
            string sortExpression = gvData.Attributes["SortExpression"];
            string sortDirection = gvData.Attributes["SortDirection"];

            dv = (DataTable)this.Session["AssemblyCheckOutLensByHour:gvData"];
            BindChart(dv.DefaultView);
            if (!(string.IsNullOrEmpty(sortExpression) || string.IsNullOrEmpty(sortDirection)))
            {
                dv.DefaultView.Sort = string.Format("{0} {1}", sortExpression, sortDirection);
            }

            gvData.DataSource = dv;
            gvData.DataBind();
        }

        /// <summary>
        /// Returns a one-row table with the schema of dt, holding the column totals of INLOT,
        /// INLOT1, OUTLOT and OUTLOT1. Empty and DBNull cells count as 0, so the values "3", "" and
        /// "5" total 8. A value that is not an integer throws FormatException, which reaches the
        /// caller unchanged.
        /// </summary>
        private DataTable SummaryData(DataTable dt)
        {
            try
            {
                DataTable dtTotal = dt.Clone();
                DataRow rowTota = dtTotal.NewRow();

                rowTota["INLOT"] = 0;
                rowTota["INLOT1"] = 0;
                rowTota["OUTLOT"] = 0;
                rowTota["OUTLOT1"] = 0;

                foreach (DataRow row in dt.Rows)
                {
                    rowTota["INLOT"] = Convert.ToInt32(rowTota["INLOT"].ToString()) + Convert.ToInt32(row["INLOT"].ToString() == "" ? "0" : row["INLOT"].ToString());
                    rowTota["INLOT1"] = Convert.ToInt32(rowTota["INLOT1"].ToString()) + Convert.ToInt32(row["INLOT1"].ToString() == "" ? "0" : row["INLOT1"].ToString());
                    rowTota["OUTLOT"] = Convert.ToInt32(rowTota["OUTLOT"].ToString()) + Convert.ToInt32(row["OUTLOT"].ToString() == "" ? "0" : row["OUTLOT"].ToString());
                    rowTota["OUTLOT1"] = Convert.ToInt32(rowTota["OUTLOT1"].ToString()) + Convert.ToInt32(row["OUTLOT1"].ToString() == "" ? "0" : row["OUTLOT1"].ToString());
                }

                dtTotal.Rows.Add(rowTota);



                return dtTotal;

            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// 繫結DropDownList-机台
        /// </summary>
        protected void BindMachine()
        {

            try
            {
                
                // Distinct non-null machine numbers in ascending order. The "%" item is appended
                // and selected so that the default LIKE filter matches all machines.
                String strSql = " select distinct t.eqp_no from zz_ascheckoutlens_summary t where t.eqp_no is not null order by t.eqp_no ASC ";

                this.Session["AssemblyCheckOutLensByHour:MachineType"] = DBlayer.ExecuteQuery(strSql);

                ddlMachine.DataSource = (DataTable)this.Session["AssemblyCheckOutLensByHour:MachineType"];
                ddlMachine.DataTextField = "eqp_no";
                ddlMachine.DataValueField = "eqp_no";
                ddlMachine.DataBind();
                ddlMachine.Items.Add(new ListItem("==选择全部机台==", "%"));

                ddlMachine.SelectedValue = "%";

            }
            catch (Exception ex)
            {
                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Error, Resources.SelteRiaFace.SearchFail);
            }
        }
        /// <summary>
        /// 繁素DropDownList-Type
        /// </summary>
        protected void BindType()
        {

            try
            {
                // Items are cleared before rebinding so the list is not duplicated. The type list
                // is not sorted.
                ddlType.Items.Clear();
                string strSql = @"select  distinct p.gtype_no 
                        from zz_ascheckoutlens_summary p  where p.gtype_no is not null";
                this.Session["AssemblyCheckOutLensByHour:Type"] = DBlayer.ExecuteQuery(strSql);

                ddlType.DataSource = (DataTable)this.Session["AssemblyCheckOutLensByHour:Type"];
                ddlType.DataTextField = "gtype_no";
                ddlType.DataValueField = "gtype_no";
                ddlType.DataBind();
                ddlType.Items.Add(new ListItem("==选择全部机种==", "%"));

                ddlType.SelectedValue = "%";

            }
            catch (Exception ex)
            {
                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Error, ex.Message);
            }
        }
        public void BindShiftGroup()
        {
            // Has no try block, so a query failure propagates to Page_Load. The appended "%" item
            // is selected as the default, as in the other filters.
            String strSql = "SELECT DISTINCT deptname FROM zz_ascheckoutlens_summary where deptname is not null";

            ddlShiftGroup.DataSource = DBlayer.ExecuteQuery(strSql);
            ddlShiftGroup.DataTextField = "deptname";
            ddlShiftGroup.DataValueField = "deptname";
            ddlShiftGroup.DataBind();
            ddlShiftGroup.Items.Add(new ListItem("==选择全部班组==", "%"));

            ddlShiftGroup.SelectedValue = "%";
        }
    }
}
