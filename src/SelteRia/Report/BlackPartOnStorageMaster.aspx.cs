/*
 * Queries hourly stock-in quantities from ZZ_BLACKSTORAGEE04G05_SUMMARY for a window of at most 24
 * hours and shows them as a paged grid with a grand total and, on the second tab, as a column
 * chart saved to a per-user PNG for export. Page_Load checks permission and, on first load, fills
 * the product and hour dropdowns. AJAX refreshes then pass through UpdatePanel1_AJAXRefresh, which
 * dispatches on each control's CallbackArgument attribute. Grid SQL is SQLDataString plus
 * getSqlCondition plus the ORDER BY kept in the stor ViewState entry, and the final text is kept
 * in toExcelSQL for export. The chart path runs getChart, which builds the HourName list, then
 * BindChart, which pads missing hours with zero and writes the image.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Fenreno.BLL;
using System.Web.UI.DataVisualization.Charting;
using System.Drawing;
using FenrenoExtendion.Common;
using Syncfusion.Web.UI.WebControls.Shared;


namespace SelteRia.Report
{
    public partial class BlackPartOnStorageMaster : PageBase
    {
        #region Parameter
        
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
        protected System.Web.UI.WebControls.Label lblShift;
        protected System.Web.UI.WebControls.DropDownList ddlShift;
        protected System.Web.UI.WebControls.Label lblProduct;
        protected System.Web.UI.WebControls.DropDownList ddlProduct;
        protected System.Web.UI.WebControls.Label lblMoldCave;
        protected System.Web.UI.WebControls.TextBox txtMoldCave;
        protected System.Web.UI.WebControls.Label lblStorageNO;
        protected System.Web.UI.WebControls.DropDownList ddlStorageNO;
        protected System.Web.UI.WebControls.Label lblTargetValue;
        protected System.Web.UI.WebControls.TextBox txtTargetValue;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divData;
        protected AjaxControlToolkit.TabContainer TabContainer1;
        protected AjaxControlToolkit.TabPanel TabPanel1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        protected System.Web.UI.WebControls.GridView gvData;
        protected System.Web.UI.WebControls.Label lblQuantity;
        protected SelteRia.UserControl.GridPagingControl ucPaging;
        protected AjaxControlToolkit.TabPanel TabPanel2;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div3;
        protected System.Web.UI.DataVisualization.Charting.Chart DataChartLot;
        protected Syncfusion.Web.UI.WebControls.Shared.WaitingPopup WaitingPopup1;
        /// <summary>
        /// Filled by QueryData from the record count that the paged query returns.
        /// </summary>
        private int TotalPageCount;
        private int TotalRecordCount;
        /// <summary>
        /// Default page size; QueryData overwrites it on every query from ddltopN, where "*" maps
        /// to 10.
        /// </summary>
        private int pageSize = 10;
        /// <summary>
        /// Replaced in Page_Load from Session and used as the prefix of this user's chart image
        /// file under ReportImages.
        /// </summary>
        private string userID = "Admin";

        /// <summary>
        /// Download names: the first is used when the grid tab is active, the second when the chart
        /// tab is exported.
        /// </summary>
        private string fileNameForData = "BlackPartOnStorageMaster.xls";
        private string fileNameForChart = "BlackPartOnStorageChart.xls";

        /// <summary>
        /// Combined as userID + "_" + this name, both when BindChart saves the image and when the
        /// chart tab is exported.
        /// </summary>
        private string numChartLotName = "黑料每H入库.png";
        /// <summary>
        /// Semicolon-separated two-digit hours built by getChart and read by BindChart; a page
        /// instance serves one request, so it starts empty on each postback.
        /// </summary>
        private string HourName = string.Empty;

        /// <summary>
        /// Full SQL of the last successful query, including its ORDER BY; null or empty means
        /// nothing has been queried yet, and export refuses.
        /// </summary>
        private string toExcelSQL
        {
            get { return (string)ViewState["BlackPartOnStorageMaster:toExcelSQL"]; }
            set { ViewState["BlackPartOnStorageMaster:toExcelSQL"] = value; }
        }

        /// <summary>
        /// ORDER BY clause kept across postbacks; the SQL builders default it to order by hour when
        /// it is empty, and BindgvData replaces it when the user sorts.
        /// </summary>
        private string stor
        {
            get { return (string)ViewState["BlackPartOnStorageMaster:stor_VIEW"]; }
            set { ViewState["BlackPartOnStorageMaster:stor_VIEW"] = value; }
        }

        /// <summary>
        /// Runs the paged grid query and the unpaged export query.
        /// </summary>
        Fenreno.BLL.RpsManage rpsManage = new Fenreno.BLL.RpsManage();

        /// <summary>
        /// 数据库连接
        /// </summary>
        DataBaseLayer DBlayer = new DataBaseLayer();
        
        #endregion

        /// <summary>
        /// The permission check runs on every request, before any control is touched.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            #region check user login

            base.checkUserPermission("BlackPartOnStorageMaster.aspx");

            #endregion

            lblFunctionTitle.Text = "IB-02 黑料入库每H查询";

            // Expects the session to hold UserID; the value feeds the chart image file names.
            userID = this.Session["UserID"].ToString();
            if (!IsPostBack)
            {

                //为Control设置SetControlsCallbackArgument事件，用来让其确定哪个对象触发页面回调机制。
                this.SetControlsCallbackArgument();

                getBlackType();

                // In a .NET format string, "/" is the culture's date separator, so Replace turns a
                // '-' separator back into '/' and gives yyyy/MM/dd.
                txtStartDate.Text = System.DateTime.Now.ToString("yyyy/MM/dd").Replace("-", "/");
                txtEndDate.Text = System.DateTime.Now.ToString("yyyy/MM/dd").Replace("-", "/");

                // Values 00 to 23 are built with "#00"; each ListItem instance is added to both
                // hour lists, and the value becomes the HH part of "date HH:00:00" in
                // getSqlCondition and dateValidator.
                for (int i=0; i < 24; i++)
                {
                    ListItem item = new ListItem();
                    item.Value = i.ToString("#00");
                    item.Text = i.ToString("#00");
                    ddlStartTime.Items.Add(item);
                    ddlEndTime.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Tags each control with its own ID in the CallbackArgument attribute, which
        /// UpdatePanel1_AJAXRefresh reads to tell which control raised the refresh.
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            ImgBtnQuery.Attributes.Add("CallbackArgument", ImgBtnQuery.ID);

            ddltopN.Attributes.Add("CallbackArgument", ddltopN.ID);

            ImgBtnQuery.Attributes.Add("CallbackArgument", ImgBtnQuery.ID);

            ddlProduct.Attributes.Add("CallbackArgument", ddlProduct.ID);

            ucPaging.Attributes.Add("CallbackArgument", ucPaging.ID);
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", ImgBtn_Hide_show.ID);
        }

        /// <summary>
        /// Single entry point for AJAX refreshes; the action depends on the sender, and the chart
        /// is rebuilt afterwards when the chart tab is active.
        /// </summary>
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {

            #region 分页按钮

            WebControl wc = null;
            // The paging user control is recognised by its runtime type name and only re-queries
            // the chosen page; the chart is not rebuilt in this branch.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                this.onDataTableMovePaged();
            }
            else
            {
                wc = (WebControl)sender;

                switch (wc.Attributes["CallbackArgument"])
                {
                    case "ImgBtnQuery":
                        this.QueryData(0);
                        break;
                    case "ddltopN":
                        this.ddltopN_SelectedIndexChanged();
                        break;
                    // Nothing to do here, because paging from ucPaging is handled by the type
                    // check above.
                    case "ucPaging":
                        break;
                    case "ImgBtn_Hide_show": this.ShowOrHide();
                        break;
                }

                #region 图标查询
                // Runs after whichever action above fired, so the query button also regenerates
                // the chart while tab index 1 is shown.
                switch (TabContainer1.ActiveTabIndex)
                {
                    case 1: getChart();break;
                    default: break;
                }
                #endregion
            }

            #endregion

        }

        /// <summary>
        /// 查询数据
        /// </summary>
        protected void QueryData(int pageIndex)
        {
            try
            {
                // "*" does not mean all rows here; it falls back to 10 per page.
                pageSize = (ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue));

                // Null means dateValidator rejected the input and has already shown the user a
                // message.
                string SQL = SQLDataString();

                if (SQL == null)
                {
                    return;
                }
                // stor must be read after SQLDataString, because that call fills in the default
                // ORDER BY when none is set.
                SQL += stor;
                // Kept so that export can re-run exactly this query without paging.
                toExcelSQL = SQL;

                //sql语句执行后得到的总记录数
                TotalRecordCount = 0;

                //执行数据查询，其中返回的TotalRecordCount会通过参数引用得到SQL语句总记录数
                DataTable dt = rpsManage.QueryLikeCondition(SQL, pageIndex, pageSize, out TotalRecordCount);

                //计算总页数
                TotalPageCount = (TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1);

                // Paging is bound even when dt is empty, so the pager shows zero records and zero
                // pages.
                ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);

                if (dt != null && dt.Rows.Count > 0)
                {
                    // Cached for gvData_PageIndexChanging and for the column check in BindgvData.
                    Session["BlackPartOnStorageMaster:gvData"] = dt;

                    //绑定数据到Gridview中
                    gvData.DataSource = dt;
                    gvData.DataBind();

                    // The total comes from a separate SUM over every matching row, not only the
                    // rows on this page.
                    int TotalQuantity = this.getTotalCount();

                    // Adds thousands separators, for example 12345 becomes "12,345".
                    lblQuantity.Text = string.Format("{0:#,##0}", TotalQuantity);
                }
                else
                {

                    lblQuantity.Text = "0";
                }
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Warn, ex.Message);
            }
        }

        /// <summary>
        /// Builds the chart query: one row per hour label and storage number, with no product or
        /// lot columns; returns null when dateValidator fails.
        /// </summary>
        private string SQLDataStringForChart()
        {
            bool result = dateValidator();
            if(!result)
            {
                return null;
            }

            string sql = string.Empty;

            // Hour labels look like "YYYY-MM-DD HH" followed by '时'; BindChart later matches the
            // two characters after the space against HourName. SUBSTR takes characters 5 to 8 of
            // OLD_OPERATION as the storage number.
            sql = @"SELECT TO_CHAR(Z.CREATE_DATE,'YYYY-MM-DD HH24') || '时' ONSTORAGEDATE,
                        SUM(Z.QTY) QUANTITY,
                        SUBSTR(Z.OLD_OPERATION,5,4) STORAGENO 
                    FROM ZZ_BLACKSTORAGEE04G05_SUMMARY Z
                ";
            // dateValidator has already passed, so the date branch of getSqlCondition is taken and
            // a filter string comes back.
            string sqlCondition = this.getSqlCondition();

            sql += sqlCondition;

            sql += @"GROUP BY TO_CHAR(Z.CREATE_DATE,'YYYY-MM-DD HH24'),SUBSTR(Z.OLD_OPERATION,5,4)";

            // Sets stor as a side effect; this method itself never appends it.
            if (stor == "" || stor == null) stor = @" ORDER BY TO_CHAR(Z.CREATE_DATE,'YYYY-MM-DD HH24')";

            return sql;
        }

        /// <summary>
        /// Builds the grid query: quantity and row count per hour, product ("BLACK_PM-MTYPE"), part
        /// type and storage number; returns null when dateValidator fails.
        /// </summary>
        private string SQLDataString()
        {
            bool result = dateValidator();
            if(!result)
            {
                return null;
            }

            string sql = string.Empty;

            // The commented-out shift column inside the SQL text is an SQL comment, so the query
            // never returns SHIFT.
            sql = @"SELECT TO_CHAR(Z.CREATE_DATE,'YYYY-MM-DD HH24')  || '时' ONSTORAGEDATE,
                        Z.BLACK_PM || '-' || Z.MTYPE PRODUCTINFO,
                        SUM(Z.QTY) QUANTITY,
                        COUNT(Z.BLACKE_NO) LOTQUANTITY,
                        Z.BLACK_LH PARTTYPE,
                        --(CASE WHEN (TO_CHAR(Z.CREATE_DATE,'HH24')>7 AND TO_CHAR(Z.CREATE_DATE,'HH24')<20) THEN '日班' ELSE '夜班' END) SHIFT,
                        SUBSTR(Z.OLD_OPERATION,5,4) STORAGENO
                    FROM ZZ_BLACKSTORAGEE04G05_SUMMARY Z
                ";
            string sqlCondition = this.getSqlCondition();

            sql += sqlCondition;

            sql += @"GROUP BY TO_CHAR(Z.CREATE_DATE,'YYYY-MM-DD HH24'),Z.BLACK_PM,Z.MTYPE,Z.BLACK_LH,SUBSTR(Z.OLD_OPERATION,5,4)";

            // Same default ORDER BY as the chart query; QueryData appends stor right after this
            // returns.
            if (stor == "" || stor == null) stor = @" ORDER BY TO_CHAR(Z.CREATE_DATE,'YYYY-MM-DD HH24')";

            return sql;
        }

        //SqlCondition
        private string getSqlCondition()
        {
            StringBuilder sb = new StringBuilder();
            string startDate = string.Empty;
            string endDate = string.Empty;

            if (txtStartDate.Text != string.Empty && txtStartDate.Text != null && 
                txtEndDate.Text != string.Empty && txtEndDate.Text != null)
            {
                if (ddlProduct.SelectedValue != string.Empty && ddlProduct.SelectedValue != null)
                {
                    // The first clause appended starts with WHERE and each later one with AND,
                    // chosen from sb.Length; single quotes are doubled in each value.
                    sb.AppendFormat(" {0} Z.BLACK_PM = '{1}' " + Environment.NewLine,
                                    sb.Length > 0 ? "AND" : "WHERE", ddlProduct.SelectedValue.Replace("'", "''"));
                }
                // Mould/cavity text is matched as a prefix, for example "A1" matches "A1", "A12"
                // and so on.
                if (txtMoldCave.Text != string.Empty && txtMoldCave.Text != null)
                {
                    sb.AppendFormat(" {0} Z.MTYPE LIKE '{1}%' " + Environment.NewLine,
                                    sb.Length > 0 ? "AND" : "WHERE", txtMoldCave.Text.Replace("'", "''"));
                }

                // Compares the full OLD_OPERATION value, while the query output shows only its
                // SUBSTR(…,5,4) part.
                if (ddlStorageNO.SelectedValue!=string.Empty && ddlStorageNO.SelectedValue!=null)
                {
                    sb.AppendFormat(" {0} Z.OLD_OPERATION = '{1}' " + Environment.NewLine,
                                    sb.Length > 0 ? "AND" : "WHERE", ddlStorageNO.SelectedValue.Replace("'", "''"));
                }

                if (ddlStartTime.SelectedValue != string.Empty && ddlStartTime.SelectedValue != null)
                {
                    // Lower bound is inclusive and upper bound exclusive: start hour 08 and end
                    // hour 10 on the same day select 08:00:00 up to but not including 10:00:00,
                    // that is, hours 08 and 09.
                    startDate = txtStartDate.Text + " " + ddlStartTime.SelectedValue + ":00:00";
                    sb.AppendFormat(" {0} Z.CREATE_DATE >= TO_DATE('{1}','YYYY-MM-DD HH24:MI:SS') " + Environment.NewLine,
                                    sb.Length > 0 ? "AND" : "WHERE", startDate.Replace("'", "''"));
                }


                if (ddlEndTime.SelectedValue != string.Empty && ddlEndTime.SelectedValue != null)
                {
                    endDate =  txtEndDate.Text + " " + ddlEndTime.SelectedValue + ":00:00";
                    sb.AppendFormat(" {0} Z.CREATE_DATE < TO_DATE('{1}','YYYY-MM-DD HH24:MI:SS')  " + Environment.NewLine,
                                    sb.Length > 0 ? "AND" : "WHERE", endDate.Replace("'", "''"));
                }
            }
            else
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Warn, global::Resources.Message.MustInput, lblStartDate.Text);
                return null;
            }
            return sb.ToString();
        }


        /// <summary>
        /// Rebinds the cached session table at the new index without going back to the database.
        /// </summary>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvData.PageIndex = e.NewPageIndex;
            gvData.DataSource = (DataTable)Session["BlackPartOnStorageMaster:gvData"];
            gvData.DataBind();
        }


        /// <summary>
        /// Unlike gvData_PageIndexChanging, this re-queries the database for only the chosen page,
        /// using the sort order kept in stor.
        /// </summary>
        private void onDataTableMovePaged()
        {
            try
            {
                //得到翻转到第几页
                int pageIndex = ucPaging.PageIndex;

                //重新查询跳转到某一页,得到该页记录
                QueryData(pageIndex);
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(this.Page, MessageType.Warn, ex.Message);
            }
        }

        /// <summary>
        /// Only data rows get hover handlers; header, footer and pager rows return early.
        /// </summary>
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                DataControlRowType RowType = e.Row.RowType;

                if (RowType != DataControlRowType.DataRow) return;
                else
                {
                    e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                    e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
                }
            }
            catch (Exception ex)
            {
                WriteClientMessage(this.Page, MessageType.Warn, ex.Message);
            }
        }

        /// <summary>
        /// On hover, keeps the row's current background in a page-level script variable aa and
        /// restores it on mouse-out.
        /// </summary>
        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                //鼠标经过时，行背景色变 
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                //鼠标移出时，行背景色变 
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
            }
        }

        /// <summary>
        /// Exports the active tab: tab 0 re-runs the saved query for all rows and exports them
        /// through the grid, and any other tab exports the chart PNG last saved by BindChart.
        /// </summary>
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            if (toExcelSQL == "" || toExcelSQL == null)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Warn, "没有数据可导出");
            }
            else
            {
                try
                {
                    if (TabContainer1.ActiveTabIndex == 0)
                    {
                        string message = "";
                        // This is the same object as gvData, so switching off paging also changes
                        // the page's grid for this response.
                        GridView gvExport = gvData;
                        gvExport.AllowPaging = false;

                        // Re-runs toExcelSQL without paging, so every matching row is exported in
                        // the current sort order.
                        DataTable dtData = rpsManage.ABClearInOutQueryData(toExcelSQL);

                        if (dtData.Rows.Count == 0)
                        {
                            WriteClientMessageForAjax(Master.Page, MessageType.Warn, "没有数据可导出");
                            return;
                        }

                        gvExport.DataSource = dtData;
                        gvExport.DataBind();

                        if (ExcelUtil.SaveToExcel(fileNameForData, gvExport, Response, out message))
                        {
                            WriteClientMessageForAjax(Master.Page, MessageType.Success, Resources.SelteRiaFace.ExportSuccess);
                        }
                        else
                        {
                            WriteClientMessageForAjax(Master.Page, MessageType.Warn, Resources.SelteRiaFace.ExportFail);
                        }
                    }
                    else
                    {
                        string[] picPath;
                        // The path matches the one BindChart saves to; if the chart tab was never
                        // rendered for this user, the file may not exist.
                        picPath = new string[]{HttpRuntime.AppDomainAppPath + "ReportImages\\" + userID + "_" + numChartLotName};
                        string message = "";
                        if (ExcelUtil.SaveToExcel(fileNameForChart, picPath, Response, out message))
                        {
                            WriteClientMessageForAjax(Master.Page, MessageType.Success, Resources.SelteRiaFace.ExportSuccess);
                        }
                        else
                        {
                            WriteClientMessageForAjax(Master.Page, MessageType.Warn, Resources.SelteRiaFace.ExportFail);
                        }
                    }
                }
                catch (Exception ex)
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Warn, ex.Message);
                }
            }
        }

        /// <summary>
        /// Deletes files directly in dir whose path contains userID; entries that are not files
        /// fail File.Exists and are left alone. Exceptions propagate to the caller.
        /// </summary>
        private static void DeleteFolder(string dir, string userID)
        {
            try
            {
                string[] entries = Directory.GetFileSystemEntries(dir);

                for (int i = 0; i < entries.Length; i++)
                {
                    string entry = entries[i];

                    //如果路径中不包含userID就略过
                    if (!entry.Contains(userID))
                    {
                        continue;
                    }

                    if (File.Exists(entry))
                    {
                        FileInfo fInfo = new FileInfo(entry);
                        if (fInfo.Attributes.ToString().IndexOf("Readonly") != 1)
                            fInfo.Attributes = FileAttributes.Normal;
                        File.Delete(entry);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// A numeric choice sets both the grid page size and pageSize; with "*" neither changes
        /// here, and QueryData then uses 10. The grid always returns to page 0.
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

        /// <summary>
        /// Clicking the same column again toggles the direction, and the first click on a new
        /// column sorts ascending; both attributes are written together so that the next click can
        /// read them back.
        /// </summary>
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string strSort = e.SortExpression;
            string strOrder = "ASC";
            if (strSort == gvData.Attributes["SortExpression"])
            {
                strOrder = (gvData.Attributes["SortDirection"].ToString() == strOrder ? "DESC" : "ASC");
            }

            //记录上一次的排序字段
            gvData.Attributes["SortExpression"] = strSort;
            //记录上一次的排序方向
            gvData.Attributes["SortDirection"] = strOrder;

            this.BindgvData();
        }

        /// <summary>
        /// Turns the saved sort attributes into stor, but only for a column that exists in the
        /// cached table, taking the table's own column name; the direction is forced to ASC or
        /// DESC. Then it re-queries the current page.
        /// </summary>
        private void BindgvData()
        {
            string strSort = gvData.Attributes["SortExpression"];
            string strOrder = gvData.Attributes["SortDirection"];

            DataTable dtBinding = (DataTable)Session["BlackPartOnStorageMaster:gvData"];

            if (!(string.IsNullOrEmpty(strSort) || string.IsNullOrEmpty(strOrder))
                && dtBinding != null && dtBinding.Columns.Contains(strSort))
            {
                string sortColumn = dtBinding.Columns[strSort].ColumnName;
                string sortOrder = (strOrder == "DESC" ? "DESC" : "ASC");
                stor = " ORDER BY " + String.Format("{0} {1}", sortColumn, sortOrder);
            }

            QueryData(ucPaging.PageIndex);
        }

        /// <summary>
        /// Rebuilds the chart from scratch: one column series, a red strip line at the target
        /// value, bars padded to every hour in HourName, and the image saved for export.
        /// </summary>
        protected void BindChart(DataView dv)
        {

            try
            {

                // Series are cleared first so that repeated refreshes do not stack series.
                this.DataChartLot.Series.Clear();

                DataChartLot.Series.Add("入库数量");
                DataChartLot.Series["入库数量"].ChartType = SeriesChartType.Column;
                DataChartLot.ChartAreas[0].AxisY.Name = Resources.SelteRiaFace.Number + "(PCS)";
                DataChartLot.ChartAreas[0].AxisY.Title = Resources.SelteRiaFace.Number + "(PCS)";
                DataChartLot.ChartAreas[0].AxisX.LabelStyle.Angle = -45;
                DataChartLot.Legends.Add("QTY");
                DataChartLot.Series["入库数量"].Legend = "QTY";
                DataChartLot.Legends[0].Docking = Docking.Right;

                StripLine stripline1 = new StripLine();

                stripline1.BorderColor = Color.Red;
                stripline1.BorderWidth = 5;

                // A target that is not a number clears the box, warns the user and stops before
                // any bars are drawn; an empty box puts the line at 0.
                try
                {
                    if (txtTargetValue.Text.Trim() != string.Empty)
                    {
                        stripline1.IntervalOffset = Convert.ToDouble(txtTargetValue.Text.Trim());
                    }
                    else
                    {
                        stripline1.IntervalOffset = 0;
                    }
                }
                catch (Exception Ex)
                {
                    txtTargetValue.Text = string.Empty;
                    txtTargetValue.Focus();
                    WriteClientMessageForAjax(this.Master.Page, MessageType.Warn, "目标值请输入数字！");
                    return;
                }
                    
                
                stripline1.TextAlignment = StringAlignment.Near;

                DataChartLot.ChartAreas[0].AxisY.StripLines.Add(stripline1);

                // Clone copies only the columns, so newDt gets exactly one row per hour in
                // HourName, in window order.
                DataTable newDt = dv.Table.Clone();
                string[] hourLists = HourName.Split(';');

                foreach (string hour in hourLists)
                {
                    DataRow newRow = newDt.NewRow();
                    newRow["ONSTORAGEDATE"] = hour;

                    foreach (DataRow row in dv.Table.Rows)
                    {
                        string onStorageHour = row["ONSTORAGEDATE"].ToString();
                        // A label such as "… 08时" splits on the space into "08时", and its first
                        // two characters "08" are compared with the hour. The first matching row's
                        // quantity is used and the loop stops, so other rows for the same hour
                        // (other storage numbers) are not added. Hours with no match get "0"; if
                        // the query returned no rows the loop never runs and QUANTITY stays unset.
                        if (onStorageHour.Split(' ')[1].Substring(0,2) == hour)
                        {
                            newRow["QUANTITY"] = row["QUANTITY"].ToString();
                            break;
                        }
                        else
                        {

                            newRow["QUANTITY"] = "0";
                        }
                    }

                    newDt.Rows.Add(newRow);
                }

                DataChartLot.Series["入库数量"].Points.DataBindXY(newDt.DefaultView, "ONSTORAGEDATE", newDt.DefaultView, "QUANTITY");
                DataChartLot.Series[0].IsValueShownAsLabel = true;

                // An interval of 1 gives every hour its own grid line and axis label, drawn at -45
                // degrees as set above.
                DataChartLot.ChartAreas[0].AxisX.MajorGrid.Interval = 1;
                DataChartLot.ChartAreas[0].AxisX.LabelStyle.Interval = 1;
                

                // This user's old images are removed before the new one is written to the same
                // path that export reads.
                DeleteFolder(System.Web.HttpRuntime.AppDomainAppPath + "ReportImages\\", userID);
                DataChartLot.SaveImage(System.Web.HttpRuntime.AppDomainAppPath + "ReportImages\\" + userID + "_" + numChartLotName);

            }
            catch (Exception Ex)
            {
                WriteClientMessageForAjax(this.Master.Page, MessageType.Warn, Ex.Message);
                return;
            }
        }

        private DataTable getResult(string sql)
        {
            return DBlayer.ExecuteQuery(sql);
        }

        /// <summary>
        /// Runs SUM over all rows that match the current filters; NVL turns an empty match into 0
        /// before int.Parse.
        /// </summary>
        private int getTotalCount()
        {
            string sql = string.Empty;
            int totalQuantity = 0;

            sql += "SELECT NVL(SUM(Z.QTY),0) QUANTITY FROM ZZ_BLACKSTORAGEE04G05_SUMMARY Z";

            sql += getSqlCondition();

            DataTable dt = getResult(sql);

            if (dt != null && dt.Rows.Count != 0)
            {
                //判断是否满足条件
                totalQuantity = int.Parse(dt.Rows[0]["QUANTITY"].ToString());
            }

            return totalQuantity;
        }

        /// <summary>
        /// 获取CatalogType的SID值
        /// </summary>
        /// <returns></returns>
        private string getBlackTypeSID()
        {
            // Two-step lookup: the BLACK_PART_TYPE parameter value, then that part type's SID.
            // Each step yields an empty string when no row is found.
            ddlProduct.Items.Clear();
            string blackType = string.Empty;
            string catalogTypeSID = string.Empty;
            string sql = @" SELECT PARAMETER_VALUE FROM AD_PARAMETER  WHERE PARAMETER_NO = 'BLACK_PART_TYPE'";
            DataTable dt = DBlayer.ExecuteQuery(sql);

            if (dt != null && dt.Rows.Count > 0)
            {
                blackType = dt.Rows[0]["PARAMETER_VALUE"].ToString();
            }

            sql = "SELECT PARTNO_TYPE_SID FROM  PF_PARTNO_TYPE WHERE PARTNO_TYPE_NO = '" + blackType.Replace("'", "''") + "'";
            dt = DBlayer.ExecuteQuery(sql);

            if (dt != null && dt.Rows.Count > 0)
            {
                catalogTypeSID = dt.Rows[0]["PARTNO_TYPE_SID"].ToString();
            }

            return catalogTypeSID;
        }

        /// <summary>
        /// Fills the product list with PART_NAME as text and PARTNO as value for parts of that
        /// type.
        /// </summary>
        private void getBlackType()
        {
            ddlProduct.Items.Clear();
            string blackTypeSID = this.getBlackTypeSID();
            string sql = @" SELECT PARTNO,PART_NAME FROM PF_PARTNO WHERE PARTNO_TYPE_SID = '" + blackTypeSID.Replace("'", "''") + "'";

            DataTable dt = DBlayer.ExecuteQuery(sql);
            if (dt != null && dt.Rows.Count != 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ListItem item = new ListItem();
                    item.Text = dt.Rows[i]["PART_NAME"].ToString();
                    item.Value = dt.Rows[i]["PARTNO"].ToString();
                    ddlProduct.Items.Add(item);
                }

            }

            // The blank first item is the "no product filter" choice, because getSqlCondition
            // skips an empty SelectedValue.
            ddlProduct.Items.Insert(0, new ListItem("", ""));

        }

        /// <summary>
        /// Both dates must be present and parseable, and the combined start and end must satisfy 0
        /// &lt; end − start ≤ 24 hours. For example, the same day from 08 to 08 gives 0 and is
        /// rejected, 22 to 22 the next day gives 24 and is accepted, and 22 to 23 the next day
        /// gives 25 and is rejected. The first failure shows one message and returns false.
        /// </summary>
        private bool dateValidator()
        {
            string startDateTime;
            string endDateTime;
            if (txtStartDate.Text.Trim().Replace("'", "").Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Warn, Resources.Message.MustInput, lblStartDate.Text);
                return false;
            }
            else
            {
                try
                {
                    DateTime.Parse(txtStartDate.Text);
                }
                catch (Exception ex)
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Warn, Resources.Message.FormatError, lblStartDate.Text);
                    return false;
                }
            }
            if (txtEndDate.Text.Trim().Replace("'", "").Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Warn, Resources.Message.MustInput, lblEndDate.Text);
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
                    WriteClientMessageForAjax(Master.Page, MessageType.Warn, Resources.Message.FormatError, lblEndDate.Text);
                    return false;
                }
            
                startDateTime = txtStartDate.Text + " " + ddlStartTime.SelectedValue + ":00:00";
                endDateTime = txtEndDate.Text + " " + ddlEndTime.SelectedValue + ":00:00";
                DateTime sTime = DateTime.Parse(startDateTime);
                DateTime eTime = DateTime.Parse(endDateTime);

                if ((eTime - sTime).TotalHours <= 0)
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Warn, "结束时间必须大于开始时间");
                    return false;
                }

                if ((eTime - sTime).TotalHours > 24)
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Warn, "查询时间区间不能大于24小时");
                    return false;
                }

                return true;
            }
        }
        
        /// <summary>
        /// Lists the hours of the window, then queries and draws the chart.
        /// </summary>
        private void getChart()
        {
            #region Test

            try
            {
                DateTime startTime = Convert.ToDateTime(txtStartDate.Text.Trim() + " " + ddlStartTime.SelectedValue.Trim() + ":00:00");
                DateTime endTime = Convert.ToDateTime(txtEndDate.Text.Trim() + " " + ddlEndTime.SelectedValue.Trim() + ":00:00");

                // Whole-hour boundaries make this an integer count of hours, at most 24 once
                // validation passes.
                double hourSpan = (endTime - startTime).TotalHours;

                //创建DataView的对象
                for (int i = 0; i < hourSpan; i++)
                {
                    // The hour of day is taken, so the list wraps past midnight: starting at 22
                    // with a 4-hour span gives "22;23;00;01". No separator follows the last hour.
                    int hour = startTime.AddHours(i).Hour;
                    HourName += hour.ToString("#00");               

                    if (i == hourSpan - 1)
                    {
                    }
                    else HourName += ";";
                }

                string sql = SQLDataStringForChart();
                
                DataTable dt = getResult(sql);

                BindChart(dt.DefaultView);

            }
            catch (Exception ex)
            {
                WriteClientMessage(this.Page, MessageType.Warn, ex.Message);
            }
            #endregion
        }
    }
}
