/*
 * Serves a report page that sums in, out and W quantities per machine type and day from
 * zz_productbymtypeqty_summary over a date range, shows the sums in a paged grid and two column
 * charts, and exports them to Excel. Most clicks arrive through UpdatePanel1_AJAXRefresh, which
 * reads each control's CallbackArgument attribute to pick an action; the query runs through
 * QueryData. QueryData keeps two Session entries: the current page under "gvData" and the full
 * result under "dtTotal". The chart, the grid footer totals and the export all read "dtTotal", so
 * a query has to run before they show anything.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenreno.BLL;
using System.Data;
using System.IO;
using System.Resources;
using FenrenoExtendion.Common;
using System.Web.UI.DataVisualization.Charting;

namespace SelteRia.Report
{
    public partial class ProductByMTypeQtySummary : PageBase
    {
        /// <summary>
        /// Default rows per page; it is reset on each request, so QueryData and
        /// onDataTableMovePaged read it again from ddltopN, with "*" giving 10.
        /// </summary>
        private int pageSize = 15;
        private string userID = "Admin";
        /// <summary>
        /// Bare chart image names; BindChart puts the user ID in front before saving, and the
        /// export builds the same userID_ names to find the images.
        /// </summary>
        private string numChartNumName = "ProductByMTypeQtySummary.png";
        private string numChartLotName = "ProductByMTypeQtySummaryLot.png";
        private string fileName = "ProductByMTypeQtySummary.xls";
        /// <summary>
        /// Holds only the current page of rows; QueryData clears it and then merges in the new page
        /// before binding it to the grid.
        /// </summary>
        private DataTable dv = new DataTable();
        private int TotalPageCount;
        private int TotalRecordCount;
        Fenreno.BLL.RpsManage rpsManage = new RpsManage();
        DataBaseLayer DBlayer = new DataBaseLayer();

        #region 事件
        /// <summary>
        /// Rights and title are checked on every request, and userID is read from Session each
        /// time; ToString on a missing "UserID" entry throws NullReferenceException.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            checkUserPermission("ProductByMTypeQtySummary.aspx");
            this.lblFunctionTitle.Text = GetProName("ProductByMTypeQtySummary.aspx");

            userID = Session["UserID"].ToString();
            if (!IsPostBack)
            {

                #region
                // Read-only boxes stop the user typing dates, so the date values are set by the
                // page.
                txtStartDate.Attributes.Add("readonly", "true");
                txtEndDate.Attributes.Add("readonly", "true");
                SetControlsCallbackArgument();
                // Today's short date with "-" changed to "/", so the default text looks like the
                // yyyy/MM/dd values that SQLDataString builds.
                txtEndDate.Text = DateTime.Now.ToShortDateString().Replace("-", "/");
                txtStartDate.Text = DateTime.Now.ToShortDateString().Replace("-", "/"); 
                BindType();
                #endregion
            }
        }
        /// <summary>
        /// Each control gets its own ID as the CallbackArgument attribute, and
        /// UpdatePanel1_AJAXRefresh switches on that value, so a control added here also needs a
        /// case there.
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            //CallbackArgument的值是控件的ID
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
            ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
        }
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl wcontrol = null;

            #region 判断Event是否来自UserControl
            // The paging user control is found by its generated type name and not by an attribute,
            // so its events go to onDataTableMovePaged; the "ucPaging" case below is never the
            // path for paging.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                //事件发送者是UserControl：GridPagingControl
                onDataTableMovePaged();
            }
            else
            {
                //事件发送者不是UserControl，而是Control
                wcontrol = (WebControl)sender;
                string controlID = wcontrol.Attributes["CallbackArgument"];//controlID是引发事件的控件的ID
                if (controlID != null)
                {
                    switch (controlID)
                    {
                        case "ImgBtnQuery":
                            QueryData(0);
                            break;
                        case "ddltopN":
                            ddltopN_SelectedIndexChanged();
                            break;
                        case "ImgBtn_Hide_show":
                            // The chart is rebuilt from the cached full result only when a query
                            // has already run; ShowOrHide is called either way.
                            if (Session["ProductByMTypeQtySummary:dtTotal"] != null)
                            {
                                BindChart(((DataTable)Session["ProductByMTypeQtySummary:dtTotal"]).DefaultView);
                            }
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
        }
        #endregion

        #region 方法
        /// <summary>
        /// Runs the report for one page, with pageIndex starting at 0. It builds the SQL, adds the
        /// sort clause, gets one page plus the total row count, caches the full result for the
        /// chart, footer and export, then binds the pager, chart and grid. Any exception turns into
        /// a "search failed" message on the client.
        /// </summary>
        protected void QueryData(int pageIndex)
        {
            try
            {


                // A "*" choice means 10 rows per page here; any other value must parse as an
                // integer.
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                dv.Clear();
                string sql = SQLDataString();
                // A null SQL string means validation failed and a warning was already sent, so
                // nothing is bound.
                if (sql == null)
                    return;
                // rowFilter holds the " order by column dir" text set by BindgvData, so the sort
                // applies both to the paged query and to the full result cached below.
                sql += rowFilter;
                TotalRecordCount = 0;
                DataTable dt = rpsManage.QueryLikeCondition(sql, pageIndex, pageSize, out TotalRecordCount);
                Session["ProductByMTypeQtySummary:dtTotal"] = rpsManage.ABClearInOutQueryData(sql);
                // Ceiling division for the page count: 47 records at 15 per page gives 47 % 15 =
                // 2, so 3 + 1 = 4 pages; 45 records give exactly 3.
                TotalPageCount = TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1;
                if (dt != null)
                {
                    ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);
                    // The current page is cached so gvData_PageIndexChanging can bind again
                    // without running the query.
                    Session["ProductByMTypeQtySummary:gvData"] = dt;
                    dv.Merge(dt);
                    // The chart uses the full cached result, not the current page, so it shows
                    // every day and type in the range.
                    BindChart(((DataTable)Session["ProductByMTypeQtySummary:dtTotal"]).DefaultView);
                    gvData.DataSource = dv;
                    gvData.DataBind();
                }

            }
            catch (Exception)
            {
                WriteClientMessageForAjax(this.Master.Page, MessageType.Error, Resources.SelteRiaFace.SearchFail);
            }
        }
        /// <summary>
        /// Checks the inputs and returns the grouped SQL, or null after sending a client warning.
        /// Both dates must be present and the start must not be after the end. The range is
        /// rejected when start plus 30 days is earlier than end: a 30-day gap is accepted and a
        /// 31-day gap is rejected.
        /// </summary>
        private string SQLDataString()
        {
            try
            {
                if (txtStartDate.Text.Trim().Length == 0)
                {
                    WriteClientMessageForAjax(this.Master.Page, MessageType.Warning, Resources.Message.MustInput, lbstartdate.Text);
                    return null;
                }

                if (txtEndDate.Text.Trim().Length == 0)
                {
                    WriteClientMessageForAjax(this.Master.Page, MessageType.Warning, Resources.Message.MustInput, lbenddate.Text);
                    return null;
                }

                if (Convert.ToDateTime(txtStartDate.Text) > Convert.ToDateTime(txtEndDate.Text))
                {
                    WriteClientMessageForAjax(this.Master.Page, MessageType.Warning, string.Format(Resources.Message.AgreaterB, lbenddate.Text, lbstartdate.Text));
                    return null;
                }
                int workdays = 30;
                DateTime startDate = Convert.ToDateTime(txtStartDate.Text.Trim());
                DateTime endDate = Convert.ToDateTime(txtEndDate.Text.Trim());
                if (startDate.AddDays(workdays) < endDate)
                {
                    WriteClientMessageForAjax(this.Master.Page, MessageType.Warning, "查询区间不得大于31天!");
                    return null;
                }
                // The type choice is put into a LIKE prefix with single quotes doubled, and the
                // "%" item from BindType turns it into '%%', which matches every type. Dates are
                // compared as yyyy/MM/dd text.
                string sql = "";
                sql = @"select create_day, mtype,sum(nvl(inqty,0)) inqty, sum(nvl(outqty,0)) outqty, sum(nvl(wqty,0))  wqty
                      from zz_productbymtypeqty_summary 
                      where Mtype is not null and
                       MType like '" + ddlMType.SelectedItem.Value.Replace("'", "''") + @"%'" +
                        " and Create_day>='" + startDate.ToString("yyyy/MM/dd") + "' " +
                        " and Create_Day<='" + endDate.ToString("yyyy/MM/dd") + "' " +
                        " group by Create_day,Mtype ";       

                return sql;
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(this.Master.Page, MessageType.Error, ex.Message);
                return null;
            }
        }
        /// <summary>
        /// Changes page using only the cached current-page table; nothing is queried again.
        /// </summary>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvData.PageIndex = e.NewPageIndex;
            gvData.DataSource = (DataTable)Session["ProductByMTypeQtySummary:gvData"];
            gvData.DataBind();
        }
        /// <summary>
        /// pageSize is read again because fields reset per request, then BindgvData runs the query
        /// again for the pager's current page with the stored sort.
        /// </summary>
        private void onDataTableMovePaged()
        {
            try
            {
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                BindgvData();
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(this.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Data rows get a grey highlight on hover and columns 2 to 4 shown with thousands
        /// separators, so 12345 becomes "12,345" in cultures that use a comma. The footer shows the
        /// summary label and the totals over the full cached result, not just the visible page.
        /// </summary>
        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            //==== 滑鼠移入、移出效果 ========
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                #region
                //滑鼠移入時，bgcolor發生變化
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                //滑鼠移出時,復原bgcolor
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
                // Cell text must parse as a decimal; a non-numeric cell throws here.
                e.Row.Cells[2].Text = String.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[2].Text));
                e.Row.Cells[3].Text = String.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[3].Text));
                e.Row.Cells[4].Text = String.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[4].Text));
                #endregion
            }
            else if (e.Row.RowType == DataControlRowType.Footer)
            {
                #region 获取控件的值并合计
                // The lookups of "InQty", "OutQty" and "WQty" match the lowercase SQL aliases
                // because DataTable column lookup falls back to a case-insensitive match.
                DataTable dtSum = SummaryData((DataTable)Session["ProductByMTypeQtySummary:dtTotal"]);
                e.Row.Cells[0].Text = Resources.SelteRiaFace.Summary;
                e.Row.Cells[2].Text = String.Format("{0:N0}", Convert.ToDecimal(dtSum.Rows[0]["InQty"].ToString()));
                e.Row.Cells[3].Text = String.Format("{0:N0}", Convert.ToDecimal(dtSum.Rows[0]["OutQty"].ToString()));
                e.Row.Cells[4].Text = String.Format("{0:N0}", Convert.ToDecimal(dtSum.Rows[0]["WQty"].ToString()));
                #endregion
            }
        }
        /// <summary>
        /// Binds the grid to the full cached result with paging off so every row goes to the
        /// workbook, then passes the two chart image paths built from the current userID to
        /// ExcelUtil.SaveToExcel, which writes to Response.
        /// </summary>
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            try
            {
                string[] imgNames = { AppDomain.CurrentDomain.BaseDirectory + "ReportImages\\" + userID + "_" + numChartNumName,
                                   AppDomain.CurrentDomain.BaseDirectory + "ReportImages\\" + userID + "_" + numChartLotName };
                string message = "";
                GridView gvExcel = gvData;

                gvExcel.AllowPaging = false;
                // Reads the "dtTotal" cache, so the export holds whatever the last query returned.
                gvExcel.DataSource = (DataTable)Session["ProductByMTypeQtySummary:dtTotal"];
                gvExcel.DataBind();
                if (ExcelUtil.SaveToExcel(fileName, imgNames, gvExcel, Response, out message))
                {
                    WriteClientMessageForAjax(this.Master.Page, MessageType.Warning, Resources.SelteRiaFace.ExportSuccess);
                }
                else
                {
                    WriteClientMessageForAjax(this.Master.Page, MessageType.Warning, Resources.SelteRiaFace.ExportFail);
                }
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(this.Master.Page, MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// Removes files in dir whose full path contains userID, so each user keeps only the latest
        /// chart images. Subdirectories are skipped by the File.Exists check, and any error is sent
        /// to the client as a message.
        /// </summary>
        private void DeleteFolder(string dir, string userID)
        {
            try
            {
                string[] filesArray = Directory.GetFileSystemEntries(dir);
                foreach (string file in filesArray)
                {
                    //獲取檔名 包含后綴名

                    if (!file.Contains(userID))
                    {
                        continue;
                    }
                    if (File.Exists(file))//true  表示是檔
                    {
                        FileInfo fileInfo = new FileInfo(file);
                        if (fileInfo.Attributes.ToString().IndexOf("Readonly") != 1)
                            fileInfo.Attributes = FileAttributes.Normal;
                        //刪除該檔
                        File.Delete(file);
                    }
                }
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(this.Master.Page, MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// Rebuilds both charts from scratch, with an in series and an out series each, plotting
        /// inqty and outqty against create_day, sharing one legend on the right and labelling each
        /// X point. It then saves them as images for the Excel export.
        /// </summary>
        protected void BindChart(DataView dv)
        {
            try
            {
                // Legends and series are cleared first because the charts may already hold series
                // from an earlier bind, and adding a series name twice would fail.
                DataChartLot.Legends.Clear();
                DataChartNum.Legends.Clear();
                DataChartLot.Series.Clear();
                DataChartNum.Series.Clear();
                DataChartNum.Series.Add(Resources.SelteRiaFace.INLOT);
                DataChartNum.Series[Resources.SelteRiaFace.INLOT].ChartType = SeriesChartType.Column;
                DataChartLot.Series.Add(Resources.SelteRiaFace.INLOT1);
                DataChartLot.Series[Resources.SelteRiaFace.INLOT1].ChartType = SeriesChartType.Column;

                DataChartNum.Series.Add(Resources.SelteRiaFace.OUTLOT);
                DataChartNum.Series[Resources.SelteRiaFace.OUTLOT].ChartType = SeriesChartType.Column;
                DataChartLot.Series.Add(Resources.SelteRiaFace.OUTLOT1);
                DataChartLot.Series[Resources.SelteRiaFace.OUTLOT1].ChartType = SeriesChartType.Column;

                DataChartNum.Legends.Add("INLOT");
                DataChartLot.Legends.Add("INLOT");
                DataChartLot.Series[Resources.SelteRiaFace.OUTLOT1].Legend = "INLOT";
                DataChartNum.Series[Resources.SelteRiaFace.OUTLOT].Legend = "INLOT";
                DataChartNum.Series[Resources.SelteRiaFace.INLOT].Legend = "INLOT";
                DataChartLot.Series[Resources.SelteRiaFace.INLOT1].Legend = "INLOT";


                DataChartLot.Legends[0].Docking = Docking.Right;
                DataChartNum.Legends[0].Docking = Docking.Right;

                // One chained assignment sets the Y axis name and title of both charts to the same
                // resource text.
                DataChartNum.ChartAreas[0].AxisY.Name = DataChartLot.ChartAreas[0].AxisY.Name = DataChartNum.ChartAreas[0].AxisY.Title = DataChartLot.ChartAreas[0].AxisY.Title = Resources.SelteRiaFace.Number;
                DataChartNum.ChartAreas[0].AxisX.LabelStyle.Angle = DataChartLot.ChartAreas[0].AxisX.LabelStyle.Angle = -45;


                DataChartNum.Series[Resources.SelteRiaFace.INLOT].Points.DataBindXY(dv, "create_day", dv, "inqty");
                DataChartLot.Series[Resources.SelteRiaFace.INLOT1].Points.DataBindXY(dv, "create_day", dv, "inqty");

                DataChartNum.Series[Resources.SelteRiaFace.OUTLOT].Points.DataBindXY(dv, "create_day", dv, "outqty");
                DataChartLot.Series[Resources.SelteRiaFace.OUTLOT1].Points.DataBindXY(dv, "create_day", dv, "outqty");




                // Series 0 and 1 are the in and out series, in the order they were added above.
                DataChartLot.Series[0].IsValueShownAsLabel = true;//讓樹狀圖顯示數值
                DataChartLot.Series[1].IsValueShownAsLabel = true;//讓樹狀圖顯示數值
                DataChartNum.Series[0].IsValueShownAsLabel = true;//讓樹狀圖顯示數值
                DataChartNum.Series[1].IsValueShownAsLabel = true;//讓樹狀圖顯示數值
                #region 設置刻度
                // An interval of 1 gives every create_day its own label and grid line instead of
                // letting the chart skip labels.
                DataChartLot.ChartAreas[0].AxisX.MajorGrid.Interval = 1;
                DataChartLot.ChartAreas[0].AxisX.LabelStyle.Interval = 1;
                DataChartNum.ChartAreas[0].AxisX.MajorGrid.Interval = 1;
                DataChartNum.ChartAreas[0].AxisX.LabelStyle.Interval = 1;
                #endregion

                #region 保存Chart圖表
                // Old images for this user are deleted before the new ones are saved under
                // ReportImages with the userID_ prefix.
                DeleteFolder(HttpRuntime.AppDomainAppPath + "ReportImages\\", userID);
                numChartNumName = userID + "_" + numChartNumName;
                numChartLotName = userID + "_" + numChartLotName;

                DataChartLot.SaveImage(HttpRuntime.AppDomainAppPath + "ReportImages\\" + numChartLotName);
                DataChartNum.SaveImage(HttpRuntime.AppDomainAppPath + "ReportImages\\" + numChartNumName);
                #endregion
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(this.Master.Page, MessageType.Error, ex.Message);
                return;
            }
        }
        /// <summary>
        /// Applies the new page size to the grid when it is not "*", then runs the query again from
        /// the first page.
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
        /// Clicking the same column again swaps ASC and DESC, while a new column always starts at
        /// ASC. The choice is stored as grid attributes and used by BindgvData.
        /// </summary>
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string sortExpression = e.SortExpression;
            string sortDirection = "ASC";

            if (sortExpression == gvData.Attributes["SortExpression"])
            {
                sortDirection = gvData.Attributes["SortDirection"].ToString() == sortDirection ? "DESC" : "ASC";
            }

            gvData.Attributes["SortExpression"] = sortExpression;
            gvData.Attributes["SortDirection"] = sortDirection;

            BindgvData();
        }
        /// <summary>
        /// Builds the order by clause only when both a column and a direction are stored, then runs
        /// the query for the pager's current page.
        /// </summary>
        private void BindgvData()
        {
            string orderName = gvData.Attributes["SortExpression"];
            string orderValue = gvData.Attributes["SortDirection"];

            if (!(string.IsNullOrEmpty(orderName) || string.IsNullOrEmpty(orderValue)))
            {
                rowFilter = " order by " + string.Format("{0} {1}", orderName, orderValue);
            }
            QueryData(ucPaging.PageIndex);
        }
        /// <summary>
        /// Returns a one-row table with the same columns as dt, holding the sums of InQty, OutQty
        /// and WQty. Empty cells, as DBNull gives, count as 0, and an empty table gives a row of
        /// zeros. Values are added with Convert.ToInt32.
        /// </summary>
        private DataTable SummaryData(DataTable dt)
        {
            //===========汇总===========
            try
            {
                DataTable dtSum = dt.Clone();
                DataRow drSum = dtSum.NewRow();

                drSum["InQty"] = 0;
                drSum["OutQty"] = 0;
                drSum["WQty"] = 0;

                foreach (DataRow dr in dt.Rows)
                {

                    drSum["InQty"] = Convert.ToInt32(drSum["InQty"].ToString()) + Convert.ToInt32(dr["InQty"].ToString() == "" ? "0" : dr["InQty"].ToString());
                    drSum["OutQty"] = Convert.ToInt32(drSum["OutQty"].ToString()) + Convert.ToInt32(dr["OutQty"].ToString() == "" ? "0" : dr["OutQty"].ToString());
                    drSum["WQty"] = Convert.ToInt32(drSum["WQty"].ToString()) + Convert.ToInt32(dr["WQty"].ToString() == "" ? "0" : dr["WQty"].ToString());
                }
                dtSum.Rows.Add(drSum);
                return dtSum;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Fills the type list with each distinct non-null MType, then adds a last "%" item and
        /// selects it, so by default the query covers all types.
        /// </summary>
        protected void BindType()
        {
            try
            {
                this.ddlMType.Items.Clear();
                string sql = @"select  distinct p.MType 
                        from zz_productbymtypeqty_summary p where p.MType is not null";
                Session["ProductByMTypeQtySummary:Type"] = DBlayer.ExecuteQuery(sql);
                ddlMType.DataSource = (DataTable)Session["ProductByMTypeQtySummary:Type"];
                ddlMType.DataTextField = "MType";
                ddlMType.DataValueField = "MType";
                ddlMType.DataBind();
                ddlMType.Items.Add(new ListItem("==选择全部机种==", "%"));
                ddlMType.SelectedValue = "%";

            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(this.Master.Page, MessageType.Error, ex.Message);
            }
        }
        #endregion
    }
}
