/*
 * Charts, for one chosen day, the quantity summed per hour from zz_assemblyiclens_summary as a
 * column chart with a red target line, and offers an Excel export of the saved chart image. A
 * query is built from the date and part category and run through RpsManage. The result is kept in
 * Session under "AssemblyIncomeLensByHour:gvData", so paging, sorting and panel refreshes redraw
 * from it without querying again. Partial-page refreshes all arrive at one handler, which picks
 * the action from the sending control's CallbackArgument attribute. Each drawing is saved as a
 * per-user PNG under ReportImages, and export sends that same file.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Fenreno.BLL;
using System.Data.SqlClient;
using System.IO;
using System.Drawing;
using System.Web.UI.DataVisualization.Charting;
using FenrenoExtendion.Common;
namespace SelteRia.Report
{
    /// <summary>
    /// 功  能：组立接料每H
    /// </summary>
    public partial class AssemblyIncomeLensByHour : PageBase
    {
        private int TotalRecordCount;
        private int pageSize = 15;
        /// <summary>
        /// Replaced from Session["UserID"] on every load; it prefixes the saved chart image so
        /// users do not overwrite each other's files.
        /// </summary>
        private string userID = "Admin";//获取当前用户
        string numChartNumName = "组立接料每H.png";
        //定义产量统计图名称
        string numChartLotName = "组立接料每H.png";
        //标签生成图名称
        string fileName = "AssemblyIncomeLensByHour.xls";
        //时间
        string HourName = "00;01;02;03;04;05;06;07;08;09;10;11;12;13;14;15;16;17;18;19;20;21;22;23";
        DataTable dv = new DataTable();//全局DataTable
        RpsManage rpsManage = new RpsManage();
        DataBaseLayer DBlayer = new DataBaseLayer();
        /// <summary>
        /// Runs before any event handler, so userID and the prefixed chart name are already set
        /// when a chart is drawn or exported.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.checkUserPermission("AssemblyIncomeLensByHour.aspx");
            lblFunctionTitle.Text = GetProName("AssemblyIncomeLensByHour.aspx");
            //设置显示功能名称
            numChartNumName = lblFunctionTitle.Text + numChartNumName;
            numChartLotName = lblFunctionTitle.Text + numChartLotName;
            userID = Session["UserID"].ToString();
            if (!IsPostBack)
            {
                // The date box is read-only, so its value comes only from the default set below or
                // from the calendar extender.
                txtStartDate.Attributes.Add("readonly", "true");
                SetControlsCallbackArgument();
                BindType();
                TxtTargetValue.Text = "1";
                // The default date is today with any "-" turned into "/", matching the yyyy/MM/dd
                // form used when the query window is built.
                txtStartDate.Text = DateTime.Now.ToShortDateString().Replace("-", "/");
            }
        }
        #region ajax end
        /// <summary>
        /// Tags each refresh trigger with the key that UpdatePanel1_AJAXRefresh switches on; a new
        /// trigger needs both a tag here and a case there.
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
        }
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            //分页控件
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                onDataTableMovePaged();
            }
            else
            {
                //UpdatePanel.Update传过来的
                WebControl control = (WebControl)sender;
                string key = control.Attributes["CallbackArgument"];//在上面已定义control.Attributes["CallbackArgument"]，传进来值
                switch (key)
                {
                    case "ImgBtnQuery"://查询按钮
                        QueryData(0);
                        break;
                    case "ddltopN":
                        ddltopN_SelectedIndexChanged();
                        break;
                    case "ImgBtn_Hide_show":
                        // Redraws from the stored table only when a query has already been run in
                        // this session.
                        if (Session["AssemblyIncomeLensByHour:gvData"] != null)
                        {
                            BindChart(((DataTable)Session["AssemblyIncomeLensByHour:gvData"]).DefaultView);
                        }
                        ShowOrHide();//实现隐藏查询条件功能
                        break;
                    case "ucPaging"://分页空件
                        break;
                }
            }
        }
        #endregion ajax end
        #region 按查询条件查询数据
        protected void QueryData(int pageIndex)
        {
            try
            {
                string strSql = QueryDataStr();
                // A null string means validation failed and the user has already been told, so
                // nothing is queried.
                if (strSql == null) return;
                TotalRecordCount = 0;
                DataTable dtbShow = rpsManage.ABClearInOutQueryData(strSql);
                if (dtbShow != null)
                {
                    // The stored table is the single source for later paging, sorting and chart
                    // redraws.
                    Session["AssemblyIncomeLensByHour:gvData"] = dtbShow;//存储当前页面DataTable
                    BindChart(dtbShow.DefaultView);
                }
            }
            catch (Exception e)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, Resources.SelteRiaFace.SearchFail);
            }
        }
        /// <summary>
        /// 查询条件
        /// </summary>
        /// <returns></returns>
        private string QueryDataStr()
        {
            try
            {
                if (txtStartDate.Text.Trim().Length == 0)
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Info, Resources.Message.MustInput, lbstartdate.Text);
                    return null;
                }
                string startTime;
                string endTime;
                // The window is the 24 hours ending at 20:00 of the chosen day: choosing day D
                // gives 20:00 of D-1 up to, but not including, 20:00 of D.
                startTime = Convert.ToDateTime(txtStartDate.Text.Trim()).AddDays(-1).ToString("yyyy/MM/dd") + " " + "20:00:00";
                endTime = Convert.ToDateTime(startTime).AddDays(1).ToString("yyyy/MM/dd HH:mm:ss");
                // Single quotes are doubled because the value is placed inside a SQL string
                // literal. The "all" item has value "%", so the filter becomes LIKE '%%%' and
                // matches every non-null category.
                string type = (ddlType.SelectedValue ?? "").Replace("'", "''");
                // Rows are grouped by hour label "00"–"23", and quantities are summed and divided
                // by 1000 to one decimal place: a sum of 12345 in an hour is shown as 12.3.
                string strSql = @"select to_char(A.CREATE_DATE,'HH24') dTIME,to_char(SUM(A.QTY)/1000,'fm9999999990.9') qtynum
                                from zz_assemblyiclens_summary A 
                                WHERE create_Date >= to_date('" + startTime + @"','yyyy/MM/dd hh24:mi:ss') and create_date < to_date('" + endTime + @"','yyyy/MM/dd hh24:mi:ss') and A.PARTNO_CATEGORY_NO LIKE '%" + type + "%'  GROUP BY to_char(A.CREATE_DATE,'HH24')";
                return strSql;
            }
            catch (Exception e)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, e.Message);
                return null;
            }
        }
        #endregion 按查询条件查询数据
        #region  翻页操作
        /// <summary>
        /// Rebinds the grid from the stored table rather than querying again, then redraws the
        /// chart from the same data.
        /// </summary>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvData.PageIndex = e.NewPageIndex;           
            gvData.DataSource = (DataTable)Session["AssemblyIncomeLensByHour:gvData"];
            gvData.DataBind();
            DataView dv = new DataView((DataTable)Session["AssemblyIncomeLensByHour:gvData"]);
            BindChart(dv);                     
        }
        /// <summary>
        /// Pager moves run the query again, then rebind the grid with the current sort.
        /// </summary>
        private void onDataTableMovePaged()
        {
            try
            {
                int pageIndex = ucPaging.PageIndex;
                QueryData(pageIndex);
                BindgvData();
            }
            catch (Exception exp)
            {
                WriteClientMessageForAjax(this.Page, MessageType.Error, exp.Message);
            }
        }
        #endregion 翻页操作
        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Keeps the row's previous colour in the page-level script variable aa so that
                // mouseout can restore it.
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
            }
            else if (e.Row.RowType == DataControlRowType.Footer)
            {
                // The footer totals come from a separate table stored under
                // "AssemblyIncomeLensByHour:dtTotal". They fill cells 2–5 in the order INLOT1,
                // INLOT, OUTLOT1, OUTLOT.
                DataTable dtbTotal = SummaryData((DataTable)Session["AssemblyIncomeLensByHour:dtTotal"]);
                e.Row.Cells[0].Text = Resources.SelteRiaFace.Summary;
                e.Row.Cells[2].Text = dtbTotal.Rows[0]["INLOT1"].ToString();
                e.Row.Cells[3].Text = dtbTotal.Rows[0]["INLOT"].ToString();
                e.Row.Cells[4].Text = dtbTotal.Rows[0]["OUTLOT1"].ToString();
                e.Row.Cells[5].Text = dtbTotal.Rows[0]["OUTLOT"].ToString();
            }
        }
        #region EXCEL导出操作
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            try
            {
                string[] path = new string[1];
                // This is the same path BindChart writes to, so the export carries whatever chart
                // was last drawn for this user.
                path[0] = HttpRuntime.AppDomainAppPath + "ReportImages\\" + userID + "_" + numChartLotName;
                string message = "";
                if (ExcelUtil.SaveToExcel(fileName, path, Response, out message))
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Info, Resources.SelteRiaFace.ExportSuccess);
                }
                else
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Info, Resources.SelteRiaFace.ExportFail);
                }
            }
            catch (Exception exp)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, exp.Message);
            }
        }
        #endregion EXCEL导出操作
        #region 删除文件
        /// <summary>
        /// Deletes every entry in dir whose full path contains userID. Failures are reported to the
        /// client rather than thrown, so a failed delete does not stop the chart from being saved.
        /// </summary>
        private void DeleteFolder(string dir, string userID)
        {
            try
            {
                string[] fileList = Directory.GetFileSystemEntries(dir);
                foreach (string file in fileList)
                {
                    if (!file.Contains(userID)) continue;

                    if (File.Exists(file))
                    {
                        FileInfo tempFile = new FileInfo(file);
                        if (tempFile.Attributes.ToString().IndexOf("Readonly") != 1)
                        {
                            tempFile.Attributes = FileAttributes.Normal;
                        }
                        File.Delete(file);
                    }
                }
            }
            catch (Exception exp)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, exp.Message);
            }
        }
        #endregion 删除文件
        #region 绘制产量统计和接料统计图
        /// <summary>
        /// 绘制产量统计和接料统计图
        /// </summary>
        /// <param name="dv"></param>
        protected void BindChart(DataView dv)
        {
            try
            {
                // The series is rebuilt from scratch on every call, so repeated redraws do not
                // stack series.
                DataChartLot.Series.Clear();
                DataChartLot.Series.Add(Resources.SelteRiaFace.WIPName);
                DataChartLot.Series[Resources.SelteRiaFace.WIPName].ChartType = SeriesChartType.Column;
                DataChartLot.ChartAreas[0].AxisY.Name = Resources.SelteRiaFace.Number + "(k)";
                DataChartLot.ChartAreas[0].AxisY.Title = Resources.SelteRiaFace.Number + "(k)";
                DataChartLot.ChartAreas[0].AxisX.LabelStyle.Angle = -45;
                //添加目标参照线
                StripLine stripLine = new StripLine();
                stripLine.BackColor = Color.Red;
                try
                {
                    // The target value sets the Y position of a thin red band (width 0.01), which
                    // acts as a horizontal reference line. Non-numeric input clears the box and
                    // aborts the whole drawing.
                    stripLine.IntervalOffset = Convert.ToDouble(TxtTargetValue.Text.Trim());
                }
                catch (Exception e)
                {
                    TxtTargetValue.Text = "";
                    TxtTargetValue.Focus();
                    WriteClientMessageForAjax(Master.Page, MessageType.Error, "目标置请输入数字！");
                    return;
                }
                stripLine.StripWidth = 0.01;
                stripLine.TextAlignment = StringAlignment.Near;
                DataChartLot.ChartAreas[0].AxisY.StripLines.Add(stripLine);
                //赋值插入显示
                DataTable dt = dv.Table.Clone();
                string[] hours = HourName.Split(';');
                foreach (string hour in hours)
                {
                    DataRow dr = dt.NewRow();
                    dr["dTIME"] = hour;
                    // Scans the unsorted underlying table, not the view, so any grid sort does not
                    // affect the chart. Hours with no matching row keep "0". For example, if only
                    // hours "08" and "09" were returned, the other 22 columns plot as zero.
                    foreach (DataRow row in dv.Table.Rows)
                    {
                        if (row["dTIME"].ToString() == hour)
                        {
                            dr["qtynum"] = row["qtynum"].ToString();
                            break;
                        }
                        dr["qtynum"] = "0";
                    }
                    dt.Rows.Add(dr);
                }

                DataChartLot.Series[Resources.SelteRiaFace.WIPName].Points.DataBindXY(dt.DefaultView, "dTIME", dt.DefaultView, "qtynum");
                DataChartLot.Series[0].IsValueShownAsLabel = true;
                DataChartLot.ChartAreas[0].AxisX.MajorGrid.Interval = 1;//修改显示间隔
                DataChartLot.ChartAreas[0].AxisX.LabelStyle.Interval = 1;
                // The user's earlier images are removed before the new one is written, so only the
                // latest chart remains for the export.
                DeleteFolder(HttpRuntime.AppDomainAppPath + "ReportImages\\", userID);                      //删除以往生成的图片
                string chartFileName = userID + "_" + numChartLotName;
                DataChartLot.SaveImage(HttpRuntime.AppDomainAppPath + "ReportImages\\" + chartFileName); //生成新的图片
            }
            catch (Exception e)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, "绘图失败！");
            }
        }

        #endregion 绘制产量统计和接料统计图
        protected void ddltopN_SelectedIndexChanged()
        {
            // "*" keeps the current page size; any other value must be a whole number and becomes
            // the grid page size before requerying.
            if (ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                pageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }
            QueryData(0);
            gvData.Focus();
        }
        //排序
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            //排序
            string sortExpression = e.SortExpression;
            string direction = "ASC";
            //判断是否为点的同一列排序
            if (sortExpression == gvData.Attributes["SortExpression"])
            {
                // Clicking the same column again flips the direction, while a new column starts at
                // ASC. So the first click on a column sorts ASC, the second DESC and the third ASC
                // again.
                direction = gvData.Attributes["SortDirection"].ToString() == direction ? "DESC" : "ASC";
            }
            // The sort column and direction are kept on the grid's Attributes, which BindgvData
            // reads back.
            gvData.Attributes["SortExpression"] = sortExpression;
            gvData.Attributes["SortDirection"] = direction;
            BindgvData();
        }
        private void BindgvData()
        {
            string sortExpression = gvData.Attributes["SortExpression"];
            string direction = gvData.Attributes["SortDirection"];
            // Reads the table stored by QueryData; the chart is drawn before the sort is applied,
            // and the sort changes only the view that the grid shows.
            dv = (DataTable)Session["AssemblyIncomeLensByHour:gvData"];
            BindChart(dv.DefaultView);
            if (!(string.IsNullOrEmpty(sortExpression) || string.IsNullOrEmpty(direction)))
            {
                dv.DefaultView.Sort = string.Format("{0} {1}", sortExpression, direction);
            }
            gvData.DataSource = dv;
            gvData.DataBind();
        }
        /// <summary>
        /// 计算合计
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private DataTable SummaryData(DataTable dt)
        {
            try
            {
                // Returns a one-row table with the same schema, holding the column totals. Blank
                // cells count as 0, so INLOT values "3", "" and "5" total 8. A value that is not a
                // whole number makes Convert.ToInt32 throw, and the exception is rethrown to the
                // caller.
                DataTable dtTotal = dt.Clone();
                DataRow drTotal = dtTotal.NewRow();
                drTotal["INLOT"] = 0;
                drTotal["INLOT1"] = 0;
                drTotal["OUTLOT"] = 0;
                drTotal["OUTLOT1"] = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    drTotal["INLOT"] = Convert.ToInt32(drTotal["INLOT"].ToString()) + Convert.ToInt32(dr["INLOT"].ToString() == "" ? "0" : dr["INLOT"].ToString());
                    drTotal["INLOT1"] = Convert.ToInt32(drTotal["INLOT1"].ToString()) + Convert.ToInt32(dr["INLOT1"].ToString() == "" ? "0" : dr["INLOT1"].ToString());
                    drTotal["OUTLOT"] = Convert.ToInt32(drTotal["OUTLOT"].ToString()) + Convert.ToInt32(dr["OUTLOT"].ToString() == "" ? "0" : dr["OUTLOT"].ToString());
                    drTotal["OUTLOT1"] = Convert.ToInt32(drTotal["OUTLOT1"].ToString()) + Convert.ToInt32(dr["OUTLOT1"].ToString() == "" ? "0" : dr["OUTLOT1"].ToString());
                
                }
                dtTotal.Rows.Add(drTotal);
                return dtTotal;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #region  绑定类型
        protected void BindType()
        {
            try
            {
                ddlType.Items.Clear();
                // Fills the category list from the distinct non-null categories on every first
                // load; the result is also kept in Session.
                string sqlStr = @"select  distinct p.PARTNO_CATEGORY_NO 
                        from ZZ_MATCH_LABEL p  where p.PARTNO_CATEGORY_NO is not null";
                Session["AssemblyIncomeLensByHour:Type"] = DBlayer.ExecuteQuery(sqlStr);
                ddlType.DataSource = (DataTable)Session["AssemblyIncomeLensByHour:Type"];
                ddlType.DataTextField = "PARTNO_CATEGORY_NO";
                ddlType.DataValueField = "PARTNO_CATEGORY_NO";
                ddlType.DataBind();
                // The "select all" item is added after binding, so it appears last. It is selected
                // by default with value "%", which QueryDataStr turns into a match-all filter.
                ddlType.Items.Add(new ListItem("==选择全部机种==", "%"));
                ddlType.SelectedValue = "%";

             }
            catch (Exception exp)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, exp.Message);
            }       
    }
        #endregion  绑定类型
    }
}
