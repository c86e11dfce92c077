/*
 * Builds a report page of hourly good-lot output for a 24-hour window that starts at 20:00 on the
 * day before the chosen date, filtered by machine, product type, shift and shift group. A query
 * button, a page-size list, a show/hide button and the paging control all reach
 * UpdatePanel1_AJAXRefresh, which routes each to QueryData, BindgvData or BindChart. QueryData
 * builds Oracle SQL from the filter controls, caches the result table in Session under
 * "MTFCheckOutByHour:gvData", and hands it to BindChart. BindChart zero-fills all 24 hours, draws
 * a column chart with a target line, and saves it as a per-user PNG that the Excel export later
 * attaches, so a chart must be drawn before exporting.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


using System.Web.UI.DataVisualization.Charting;
using System.Drawing;
using System.IO;
using FenrenoExtendion.Common;

using Fenreno.BLL;
namespace SelteRia.Report
{
    public partial class MTFCheckOutByHour : Fenreno.BLL.PageBase
    {
        #region 常量

        /// <summary>
        /// Rows per grid page; ddltopN_SelectedIndexChanged overwrites it when a number rather than
        /// "*" is chosen.
        /// </summary>
        private int pageSize = 15;
        private int TotalPageCount;
        private int TotalRecordCount;
        /// <summary>
        /// Replaced in Page_Load by the session's UserID; it prefixes the saved chart file name and
        /// selects which old image files DeleteFolder removes.
        /// </summary>
        private string userID = "Admin";
        /// <summary>
        /// Page_Load prefixes the page title to this name on each request, giving the chart image
        /// file name.
        /// </summary>
        private string numChartNumName = "MTF机每H产出数量图.png";
        private string numChartLotName = "MTF机每H产出数量图.png";
        private string fileName = "MTFCheckOutByHour.xls";
        /// <summary>
        /// The 24 X-axis labels in chart order, starting at 20 so the axis follows the query window
        /// from 20:00 on the previous day to 20:00 on the chosen day.
        /// </summary>
        private string HourName = "20;21;22;23;00;01;02;03;04;05;06;07;08;09;10;11;12;13;14;15;16;17;18;19";
        #endregion
        #region 变量

        /// <summary>
        /// Reused by BindgvData to hold the cached result table before binding it to the grid.
        /// </summary>
        private DataTable dv = new DataTable();


        /// <summary>
        /// Runs the report SQL built by QueryDataStr.
        /// </summary>
        private RpsManage rpsManage = new RpsManage();
        /// <summary>
        /// Runs the distinct-value queries that fill the filter drop-down lists.
        /// </summary>
        private DataBaseLayer DBlayer = new DataBaseLayer();

        #endregion

        #region 页面初始化

        protected void Page_Load(object sender, EventArgs e)
        {
            checkUserPermission("MTFCheckOutByHour.aspx");

            lblFunctionTitle.Text = GetProName("MTFCheckOutByHour.aspx");
            // Runs on every request, so the title is prefixed to the field's initializer value
            // each time and is not prefixed twice.
            numChartNumName = lblFunctionTitle.Text + numChartNumName;
            numChartLotName = lblFunctionTitle.Text + numChartLotName;
            userID = this.Session["UserID"].ToString();
            if (!IsPostBack)
            {
                // Read-only, so the date can only come from the calendar extender and keeps a
                // format that Convert.ToDateTime in QueryDataStr can parse.
                txtStartDate.Attributes.Add("readonly", "true");
                //绑定文本框
                this.SetControlsCallbackArgument();
                // The drop-downs are filled only on the first load; on postbacks they keep their
                // items and selections.
                BindMachine();
                BindType();
                BindShiftGroup();
                TxtTargetValue.Text = "1";
                // Defaults to today, with dashes turned into slashes to match the yyyy/MM/dd
                // pattern used when the SQL is built.
                txtStartDate.Text = System.DateTime.Now.ToShortDateString().Replace("-", "/");
            }
        }

        //绑定所有控件的 CallbackArgument属性，以用来区分控件
        private void SetControlsCallbackArgument()
        {
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
        }
        #endregion

        #region 刷新主界面UpdatePanel1

        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            System.Web.UI.WebControls.WebControl ctrl = null;



            // The paging user control is found by its runtime type name rather than by a
            // CallbackArgument, and is sent to the paged re-query.
            if (sender.GetType().ToString() != "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                ctrl = (System.Web.UI.WebControls.WebControl)sender;
                // The tag set in SetControlsCallbackArgument tells the controls apart; a sender
                // without it falls through and does nothing.
                string ctrlCallbackArgument = ctrl.Attributes["CallbackArgument"];

                if (ctrlCallbackArgument != null)
                {
                    switch (ctrlCallbackArgument)
                    {
                        case "ImgBtnQuery":
                            QueryData(0);
                            break;

                        case "ddltopN":
                            ddltopN_SelectedIndexChanged();
                            break;

                        case "ImgBtn_Hide_show":
                            // Redraws the chart from the cached table only if a query has already
                            // run in this session.
                            if (Session["MTFCheckOutByHour:gvData"] != null)
                            {
                                BindChart(((DataTable)Session["MTFCheckOutByHour:gvData"]).DefaultView);
                            }
                            this.ShowOrHide();
                            break;
                    }
                }
            }
            else
            {
                this.onDataTableMovePaged();

            }
        }
        #endregion

        #region 查询按钮

        protected void QueryData(int pageIndex)
        {
            try
            {
                string SQL = QueryDataStr();
                // A null SQL means QueryDataStr has already shown a message to the user.
                if (SQL == null) return;
                TotalRecordCount = 0;
                var dt = rpsManage.ABClearInOutQueryData(SQL);

                if (dt != null)
                {
                    // Later grid paging, sorting and chart redraws read this session copy rather
                    // than querying again.
                    Session["MTFCheckOutByHour:gvData"] = dt;
                    BindChart(dt.DefaultView);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one from BindChart's callers, becomes the generic
                // search-failed message.
                this.WriteClientMessageForAjax(Master.Page, MessageType.Error, Resources.SelteRiaFace.SearchFail);
            }
        }

        //查询的SQL语句
        private string QueryDataStr()
        {
            try
            {

                if (txtStartDate.Text.Trim().Length == 0)
                {
                    this.WriteClientMessageForAjax(Master.Page, MessageType.Alarm, Resources.Message.MustInput, lbstartdate.Text);
                    return null;
                }
                string endTime,startTime,strSql= string.Empty;
                // For a chosen day D, the window starts at 20:00:00 on D-1 and the next steps set
                // its end 24 hours later, at 20:00:00 on D.
                DateTime dtNowTime = Convert.ToDateTime(txtStartDate.Text.Trim());
                dtNowTime = dtNowTime.AddDays(-1);
                startTime = dtNowTime.ToString("yyyy/MM/dd") + " 20:00:00";

                dtNowTime = Convert.ToDateTime(startTime);
                dtNowTime = dtNowTime.AddDays(1);
                // The end time comes from DateTime.ToString() in the current culture, while the
                // start uses an explicit yyyy/MM/dd pattern; both are parsed by Oracle's to_date
                // with yyyy/MM/dd hh24:mi:ss.
                endTime = dtNowTime.ToString();

            

                // Sums oklot_qty per hour, counting nulls as 0, and shows thousands with one
                // decimal, so a sum of 12345 becomes 12.3. Every filter uses LIKE, so the "%" item
                // added to each list matches all values, and single quotes in the selected values
                // are doubled.
                strSql = @"select 
to_char(create_date,'HH24') dTIME,--时间
to_char(sum(nvl(oklot_qty,0))/1000,'fm9999999990.9')  qtynum--良品数量
from zz_mtfcheckout_summary
where Create_Date >= to_date('" + startTime + @"','yyyy/MM/dd hh24:mi:ss') and create_date < to_date('" + endTime + @"','yyyy/MM/dd hh24:mi:ss')
AND shift like '" + ddlShift.SelectedValue.Replace("'", "''") + @"'
and eqp_no like '" + ddlMachine.SelectedValue.Replace("'", "''") + @"'
and gtype_no like '" + ddlType.SelectedValue.Replace("'", "''") + @"'
and deptname like '" + ddlShiftGroup.SelectedValue.Replace("'", "''") + @"'
group by to_char(create_date,'HH24')";
                return strSql; 
            }
            catch (Exception ex)
            {
                this.WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
                return null;
            }
        }
        //datagrid的页面切换
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvData.PageIndex = e.NewPageIndex;
            // Rebinds from the session cache, so changing pages runs no new query.
            gvData.DataSource = (DataTable)Session["MTFCheckOutByHour:gvData"];
            gvData.DataBind();

            DataView dv = new DataView((DataTable)Session["MTFCheckOutByHour:gvData"]);
            BindChart(dv);
        }
        private void onDataTableMovePaged()
        {
            try
            {
                // Queries again, which refreshes the session cache, then binds the grid with any
                // sort saved by gvData_Sorting.
                QueryData(ucPaging.PageIndex);
                BindgvData();
            }
            catch (Exception ex)
            {
                this.WriteClientMessageForAjax(this.Page, MessageType.Error, ex.Message);
            }
        }

        #endregion

        #region 数据格式化
        /// <summary>
        /// 格式化Grid数据
        /// </summary>
        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Keeps the row's color in the page-level script variable aa so that onmouseout
                // can restore it.
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
            }
            else if (e.Row.RowType == DataControlRowType.Footer)
            {
                // The footer totals come from a separate session table,
                // "MTFCheckOutByHour:dtTotal", and the four INLOT/OUTLOT totals are written into
                // cells 2 to 5.
                var dt = SummaryData((DataTable)Session["MTFCheckOutByHour:dtTotal"]);
                e.Row.Cells[0].Text = Resources.SelteRiaFace.Summary;
                e.Row.Cells[2].Text = dt.Rows[0]["INLOT1"].ToString();
                e.Row.Cells[3].Text = dt.Rows[0]["INLOT"].ToString();
                e.Row.Cells[4].Text = dt.Rows[0]["OUTLOT1"].ToString();
                e.Row.Cells[5].Text = dt.Rows[0]["OUTLOT"].ToString();
            }
        }
        #endregion
        #region 导出Excel

        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            try
            {
                // Builds the same path BindChart saves to, so the file is present only if a chart
                // was drawn for this user earlier.
                string[] images = new string[] { HttpRuntime.AppDomainAppPath + "ReportImages\\" + userID + "_" + numChartLotName };
                string errMsg = "";
                if (ExcelUtil.SaveToExcel(fileName, images, this.Response, out errMsg))
                {
                    this.WriteClientMessageForAjax(Master.Page, MessageType.Alarm, Resources.SelteRiaFace.ExportSuccess);
                }
                else
                {
                    this.WriteClientMessageForAjax(Master.Page, MessageType.Alarm, Resources.SelteRiaFace.ExportFail);
                }
            }
            catch (Exception ex)
            {
                this.WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }
        //删除当前用户的旧图片文件
        private void DeleteFolder(string dir, string userID)
        {
            try
            {
                // Matching is a substring test on each full path, so every entry in the folder
                // whose path contains the user ID text is removed.
                string[] FolderS = Directory.GetFileSystemEntries(dir);
                for (int i = 0; i < FolderS.Length; i++)
                {
                    string FileName = FolderS[i];
                    if (FileName.Contains(userID) == false)
                    {
                        continue;
                    }
                    if (System.IO.File.Exists(FileName))
                    {
                        FileInfo file = new FileInfo(FileName);
                        if (file.Attributes.ToString().IndexOf("Readonly") != 1)
                            file.Attributes = FileAttributes.Normal;
                        File.Delete(FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                // An error is shown and the rest of the entries are left in place.
                this.WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }

        #endregion

        #region 图表
        //绘图
        protected void BindChart(DataView dv)
        {
            try
            {
                // The series is rebuilt on each call, so repeated redraws do not stack series.
                DataChartLot.Series.Clear();

                DataChartLot.Series.Add(Resources.SelteRiaFace.WIPName);
                DataChartLot.Series[Resources.SelteRiaFace.WIPName].ChartType = SeriesChartType.Column;



                DataChartLot.ChartAreas[0].AxisY.Name = Resources.SelteRiaFace.Number + "(k)";
                DataChartLot.ChartAreas[0].AxisY.Title = Resources.SelteRiaFace.Number + "(k)";
                DataChartLot.ChartAreas[0].AxisX.LabelStyle.Angle = -45;


                StripLine stripLine = new StripLine();
                stripLine.BackColor = Color.Red;
                try
                {
                    // The target value sets where the red strip line sits on the Y axis, which is
                    // measured in thousands.
                    stripLine.IntervalOffset = Convert.ToDouble(TxtTargetValue.Text.Trim());
                }
                catch (Exception ee)
                {
                    TxtTargetValue.Text = "";
                    TxtTargetValue.Focus();
                    this.WriteClientMessageForAjax(Master.Page, MessageType.Error, "目标置请输入数字！");
                    // Stops before any data is bound or an image is saved, so the previous chart
                    // file stays as it was.
                    return;
                }
                stripLine.StripWidth = 0.05;
                stripLine.TextAlignment = StringAlignment.Near;
                DataChartLot.ChartAreas[0].AxisY.StripLines.Add(stripLine);

                // Clone copies only the schema, so dtHour has the query's dTIME and qtynum columns
                // and no rows.
                DataTable dtHour = dv.Table.Clone();

                // Gives exactly one row per label, in label order. If the query returned "08" as
                // 12.3 and "09" as 4.0, dtHour gets 24 rows with those values at 08 and 09 and "0"
                // at the others.
                foreach (string time in HourName.Split(';'))
                {
                    System.Data.DataRow dr = dtHour.NewRow();
                    dr["dTIME"] = time;

                    foreach (DataRow row in dv.Table.Rows)
                    {
                        if (row["dTIME"].ToString() == time)
                        {
                            dr["qtynum"] = row["qtynum"].ToString();
                            break;
                        }
                        else
                        {
                            // Reset to "0" for each row that does not match; a later matching row
                            // overwrites it and ends the search.
                            dr["qtynum"] = "0";
                        }
                    }
                    dtHour.Rows.Add(dr);

                }
                DataChartLot.Series[Resources.SelteRiaFace.WIPName].Points.DataBindXY(dtHour.DefaultView, "dTIME", dtHour.DefaultView, "qtynum");
                DataChartLot.Series[0].IsValueShownAsLabel = true;

                // An interval of 1 labels every hour instead of letting the chart skip labels.
                DataChartLot.ChartAreas[0].AxisX.MajorGrid.Interval = 1;
                DataChartLot.ChartAreas[0].AxisX.LabelStyle.Interval = 1;
                //为了与图片匹配问题
                DeleteFolder((System.Web.HttpRuntime.AppDomainAppPath + "ReportImages\\"), userID);
                string chartFileName = userID + "_" + numChartLotName;
                // Saved as userID_title+name, the path that ImgBtnExportToExcel attaches.
                DataChartLot.SaveImage(System.Web.HttpRuntime.AppDomainAppPath + "ReportImages\\" + chartFileName);
            }
            catch (Exception ex)
            {
                this.WriteClientMessageForAjax(Master.Page, MessageType.Error, "绘图失败！");
            }
        }
        //ddltopN数据量设置
        protected void ddltopN_SelectedIndexChanged()
        {
            // "*" keeps the current page size; other values must be integers, or Convert.ToInt32
            // throws.
            if (ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                pageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }
            QueryData(0);
            gvData.Focus();
        }
        #endregion

        #region gvData列表
        //以下是给列表绑定动态排序功能
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string strSortExpression = e.SortExpression;
            string strSortDirection = "ASC";
            if (strSortExpression == gvData.Attributes["SortExpression"])
            {
                // Clicking the column that is already sorted flips its direction; a new column
                // always starts ascending.
                strSortDirection = gvData.Attributes["SortDirection"] == "ASC" ? "DESC" : "ASC";

            }
            // Kept on the grid's Attributes so BindgvData can read them when it builds the sort.
            gvData.Attributes["SortExpression"] = strSortExpression;
            gvData.Attributes["SortDirection"] = strSortDirection;
            this.BindgvData();
        }

        private void BindgvData()
        {
            string strSortExpression = gvData.Attributes["SortExpression"];
            string strSortDirection = gvData.Attributes["SortDirection"];
            // Expects a query to have run already, since it reads the cached table without a null
            // check.
            dv = (DataTable)Session["MTFCheckOutByHour:gvData"];
            BindChart(dv.DefaultView);
            if (!(string.IsNullOrEmpty(strSortExpression) || string.IsNullOrEmpty(strSortDirection)))
            {
                // Binding a DataTable uses its DefaultView, so setting the sort here orders the
                // grid rows.
                dv.DefaultView.Sort = string.Format("{0} {1}", strSortExpression, strSortDirection);//排序
            }
            gvData.DataSource = dv;
            gvData.DataBind();
        }

        /// <summary>
        /// 合计数据
        /// </summary>
        private DataTable SummaryData(DataTable dt)
        {
            try
            {
                // Returns a single row with the schema of the input and the four INLOT/OUTLOT
                // columns summed. Empty cells count as 0, so INLOT values "3", "" and "5" total 8.
                DataTable dtNew = dt.Clone();
                DataRow drNew = dtNew.NewRow();

                drNew["INLOT"] = 0;
                drNew["INLOT1"] = 0;
                drNew["OUTLOT"] = 0;
                drNew["OUTLOT1"] = 0;

                foreach (DataRow row in dt.Rows)
                {
                    // Each cell must hold integer text; anything else makes Convert.ToInt32 throw,
                    // and the exception is rethrown to the caller.
                    drNew["INLOT"] = Convert.ToInt32(drNew["INLOT"].ToString()) + Convert.ToInt32(row["INLOT"].ToString() == "" ? "0" : row["INLOT"].ToString());
                    drNew["INLOT1"] = Convert.ToInt32(drNew["INLOT1"].ToString()) + Convert.ToInt32(row["INLOT1"].ToString() == "" ? "0" : row["INLOT1"].ToString());
                    drNew["OUTLOT"] = Convert.ToInt32(drNew["OUTLOT"].ToString()) + Convert.ToInt32(row["OUTLOT"].ToString() == "" ? "0" : row["OUTLOT"].ToString());
                    drNew["OUTLOT1"] = Convert.ToInt32(drNew["OUTLOT1"].ToString()) + Convert.ToInt32(row["OUTLOT1"].ToString() == "" ? "0" : row["OUTLOT1"].ToString());
                }
                dtNew.Rows.Add(drNew);
                return dtNew;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion

        #region 其它下拉框绑定
        //绑定机台
        protected void BindMachine()
        {
            try
            {
                string SQL = " select distinct t.eqp_no from zz_mtfcheckout_summary t where t.eqp_no is not null order by t.eqp_no ASC ";
                this.Session["MTFCheckOutByHour:MachineType"] = DBlayer.ExecuteQuery(SQL);
                this.ddlMachine.DataSource = (DataTable)Session["MTFCheckOutByHour:MachineType"];
                ddlMachine.DataTextField = "eqp_no";
                ddlMachine.DataValueField = "eqp_no";
                ddlMachine.DataBind();

                // The "%" value is what QueryDataStr places in its LIKE clause to match every
                // machine.
                ddlMachine.Items.Add(new ListItem("==选择全部机台==", "%"));
                ddlMachine.SelectedValue = "%"; 
            }
            catch (Exception ex)
            {
                this.WriteClientMessageForAjax(Master.Page, MessageType.Error, Resources.SelteRiaFace.SearchFail);
            }
        }

        //绑定机种
        protected void BindType()
        {
            try
            {
                // Cleared first, so rebinding does not duplicate items or the "%" entry.
                ddlType.Items.Clear();

                string SQL = @"select  distinct p.gtype_no 
                        from zz_mtfcheckout_summary p  where p.gtype_no is not null";


                this.Session["MTFCheckOutByHour:Type"] = DBlayer.ExecuteQuery(SQL);
                this.ddlType.DataSource = (DataTable)Session["MTFCheckOutByHour:Type"];
                ddlType.DataTextField = "gtype_no";
                ddlType.DataValueField = "gtype_no";
                ddlType.DataBind();

                ddlType.Items.Add(new ListItem("==选择全部机种==", "%"));
                ddlType.SelectedValue = "%";
            }
            catch (Exception ex)
            {
                this.WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }

       
        /// <summary>
        /// Has no try block, so a query failure here is thrown up to Page_Load.
        /// </summary>
        public void  BindShiftGroup()
        {
            string SQL = @"SELECT DISTINCT deptname FROM zz_mtfcheckout_summary where deptname is not null";
            

            ddlShiftGroup.DataSource = DBlayer.ExecuteQuery(SQL);
            ddlShiftGroup.DataTextField = "deptname";
            ddlShiftGroup.DataValueField = "deptname";
            ddlShiftGroup.DataBind();
            ddlShiftGroup.Items.Add(new ListItem("==选择全部班组==", "%"));
            ddlShiftGroup.SelectedValue = "%";
        }

        #endregion
    }
}
