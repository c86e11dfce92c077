/*
 * Reports per-day, per-shift sums of four in/out columns from a summary table, over a date range
 * of at most 31 days. UpdatePanel1_AJAXRefresh receives the AJAX postbacks and dispatches on each
 * control's CallbackArgument to a query, a page-size change, a chart redraw or a page move.
 * QueryData validates the input and builds SQL through SQLDataString, appends any sort clause, and
 * fetches one page for the grid. It also fetches the full result and keeps it in Session, where it
 * feeds the charts, the footer totals and the Excel export. BindChart saves both charts as
 * per-user PNG files under ReportImages, and the export later attaches those files.
 */
namespace SelteRia.Report
{
    using System;
    using Fenreno.BLL;
    using System.Web.UI;
    using AjaxControlToolkit;
    using System.Data;
    using System.IO;
    using Resources;
    using System.Web;
    using System.Web.UI.DataVisualization.Charting;
    using System.Web.UI.WebControls;
    using SelteRia.UserControl;

    public partial class ABClearInOut : PageBase
    {
        /// <summary>
        /// Default only; QueryData and onDataTableMovePaged overwrite it from ddltopN on every
        /// query, where "*" maps to 10.
        /// </summary>
        private int pageSize = 15;
        /// <summary>
        /// Replaced from Session in Page_Load on each request; it prefixes the saved chart image
        /// names and decides which files DeleteFolder removes.
        /// </summary>
        private string userID = "Admin";
        /// <summary>
        /// Base image names; Page_Load prepends the page title and BindChart then prepends the user
        /// ID and "_", which gives the names the export looks for.
        /// </summary>
        private string numChartNumName = "AB版清洗数量图.png";
        private string numChartLotName = "AB版清洗架次图.png";
        private string fileName = "ABClearInOut.xls";
        /// <summary>
        /// Grid data source for the current request only; a new instance per request, filled by
        /// QueryData.
        /// </summary>
        private DataTable dv = new DataTable();

        RpsManage rpsManage = new RpsManage();

        protected void Page_Load(object sender, EventArgs e)
        {        
            base.checkUserPermission("ABClearInOut.aspx");
            lblFunctionTitle.Text = GetProName("ABClearInOut.aspx");            

            // Slashes in the title would otherwise act as folder separators in the image path.
            numChartNumName = lblFunctionTitle.Text.Replace("/", "-") + numChartNumName;
            numChartLotName = lblFunctionTitle.Text.Replace("/", "-") + numChartLotName;
            this.userID = this.Session["UserID"].ToString(); 
            if (!IsPostBack)
            {
                // Set as an HTML attribute rather than the ReadOnly property, so the browser
                // blocks typing but the value still posts back and is read by the server.
                txtStartDate.Attributes.Add("readonly", "true");
                txtEndDate.Attributes.Add("readonly", "true");
                // WebControl attributes are kept in view state, so setting them on the first load
                // is enough for later postbacks.
                SetControlsCallbackArgument();
                // Today's date with "-" turned into "/", to match the yyyy/MM/dd format that
                // TO_DATE expects in SQLDataString.
                this.txtEndDate.Text = DateTime.Now.ToShortDateString().Replace("-", "/");
                this.txtStartDate.Text = DateTime.Now.ToShortDateString().Replace("-", "/");
            }
          
        }

        private void SetControlsCallbackArgument()
        {
            
            ImgBtnQuery.Attributes.Add("CallbackArgument",  ImgBtnQuery.ID);
            ddltopN.Attributes.Add("CallbackArgument", ddltopN.ID);
            ImgBtnQuery.Attributes.Add("CallbackArgument", ImgBtnQuery.ID);
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", ImgBtn_Hide_show.ID);
            // UpdatePanel1_AJAXRefresh matches these values, which are the controls' own IDs.
            ucPaging.Attributes.Add("CallbackArgument", ucPaging.ID);
        }        

        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl webControl = null;         

            // The paging user control is recognised by its compiled ASP type name, and any move it
            // raises re-queries the page it now shows.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                onDataTableMovePaged();
                return;

            }
            webControl = sender as WebControl;

            // The value is the one SetControlsCallbackArgument stored on the first load.
            String callbackArgument = webControl.Attributes["CallbackArgument"];

            switch (callbackArgument)
            {
                case "ImgBtnQuery":
                    QueryData(0);
                    break;
                case "ddltopN":
                    ddltopN_SelectedIndexChanged();
                    break;
                case "ImgBtn_Hide_show":
                    // Redraws the charts from the stored full result without querying again;
                    // nothing is drawn if no query has run yet.
                    if (this.Session["ABClearInOut:dtTotal"] != null)
                    {
                        BindChart(((DataTable)Session["ABClearInOut:dtTotal"]).DefaultView);
                    }
                    base.ShowOrHide();
                    break;
                // No action here; page moves are handled by the type check above.
                case "ucPaging":
                    break;
            }        
        }

        int TotalPageCount = 0;
        int TotalRecordCount = 0;        

        protected void QueryData(int pageIndex)
        {                      
            try
            {
                // Page size is read again on every query, so a "*" choice gives pages of 10 rows.
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);                 
                dv.Clear();
                string sql = this.SQLDataString();
                // Null means validation failed and a warning has already been sent to the client.
                if (sql == null)
                    return;
                
                // rowFilter holds the " order by" clause built by BindgvData, so the current sort
                // applies to every later query.
                sql += rowFilter;

                TotalRecordCount = 0;

                // Returns one page of rows and reports the full row count through the out
                // parameter.
                DataTable dt = rpsManage.QueryLikeCondition(sql, pageIndex, pageSize, out TotalRecordCount);

                // The unpaged result is kept in Session; the charts, footer totals, grid paging
                // and export all read it from there.
                this.Session["ABClearInOut:dtTotal"] = rpsManage.ABClearInOutQueryData(sql);

                // Rounds up; 31 records at 15 per page gives 31 % 15 = 1, so 31 / 15 + 1 = 3
                // pages.
                TotalPageCount = TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1;
                
                if (dt != null)
                {
                    ucPaging.BindUI(this.gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);

                    this.Session["ABClearInOut:gvData"] = dt;

                    dv.Merge(dt);

                    // The charts always show the whole range, not only the current page.
                    BindChart(((DataTable)Session["ABClearInOut:dtTotal"]).DefaultView);
                    
                    gvData.DataSource = dv;

                    gvData.DataBind();
                }
            }
            catch (Exception)
            {
                // Any failure, including a bad page-size value, reaches the user only as the
                // generic search-failed message.
                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Error, Resources.SelteRiaFace.SearchFail);
            }
        }

        /// <summary>
        /// Returns SQL text, or null after it has sent a warning; the order of checks decides which
        /// warning the user sees first.
        /// </summary>
        private string SQLDataString()
        {            
            try
            {
                if (txtStartDate.Text.Trim().Length == 0)
                {
                    base.WriteClientMessageForAjax(base.Master.Page, MessageType.Warning, Resources.Message.MustInput, this.lbstartdate.Text);
                    return null;
                }
                if (txtEndDate.Text.Trim().Length == 0)
                {
                    base.WriteClientMessageForAjax(base.Master.Page, MessageType.Warning, Resources.Message.MustInput, this.lbenddate.Text);
                    return null;
                }

                // Convert.ToDateTime throws on text it cannot parse; the catch below shows that
                // message and returns null.
                if (Convert.ToDateTime(txtStartDate.Text) > Convert.ToDateTime(txtEndDate.Text))
                {
                    base.WriteClientMessageForAjax(base.Master.Page, MessageType.Warning, string.Format(Resources.Message.AgreaterB, this.lbenddate.Text, this.lbstartdate.Text));
                    return null;
                }
                string startdate = txtStartDate.Text.Trim();
                string enddate = txtEndDate.Text.Trim();
                DateTime dStart = Convert.ToDateTime(startdate);
                DateTime dEnd = Convert.ToDateTime(enddate);
                // Allows at most 31 calendar days inclusive: a start on day 1 with an end on day
                // 31 passes (1 + 30 = 31), but an end on day 32 is rejected.
                if (dStart.AddDays(30).CompareTo(dEnd) < 0)
                {
                    base.WriteClientMessageForAjax(base.Master.Page, MessageType.Warning, "查询区间不得大于31天!");
                    return null;

                }

                string sql = "";
                // The lower bound is one day before the start date and time (Oracle date minus 1),
                // the upper bound is exclusive, and rows are grouped on characters 1–8 and 9–10 of
                // dateshift's result. The shift filter uses LIKE, so wildcards in the dropdown
                // value take effect.
                sql = @"select substr(dateshift(create_date),1,8) sdate,substr(dateshift(t.create_date),9,2) dshift,
                        sum(t.inlot1) inlot1,sum(t.inlot) inlot,
                        sum(t.outlot1) outlot1,sum(t.outlot) outlot 
                        from zz_ab_clean_summary t 
                        where  CREATE_DATE >=
                        TO_DATE('"+EscapeSql(startdate)+" "+EscapeSql(txtStartTime.Text)+@"', 'yyyy/MM/dd hh24:mi:ss')-1
                        AND CREATE_DATE <
                        TO_DATE('"+EscapeSql(enddate)+" "+EscapeSql(txtEndTime.Text)+@"', 'yyyy/MM/dd hh24:mi:ss')
                        and substr(dateshift(t.create_date),9,2) like '"+EscapeSql(ddlShift.SelectedValue)+@"'
                        group by substr(dateshift(create_date),1,8),substr(dateshift(t.create_date),9,2)";
            

                return sql;
            }
            catch (Exception ex)
            {
                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Error, ex.Message);
                return null;
            }
        }       

        private static string EscapeSql(string value)
        {
            // Doubles single quotes so a value stays inside its Oracle string literal, e.g. a'b
            // becomes a''b; null passes through unchanged.
            return value == null ? null : value.Replace("'", "''");
        }

        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            this.gvData.PageIndex = e.NewPageIndex;
            // Rebinds the page already in Session instead of querying again.
            gvData.DataSource = (DataTable)Session["ABClearInOut:gvData"];

            gvData.DataBind();
            DataView dvs = new DataView((DataTable)Session["ABClearInOut:dtTotal"]);
            BindChart(dvs);

        }

        private void onDataTableMovePaged()
        {
            try
            {
                // Same page-size rule as QueryData, applied before re-querying at the pager's
                // index.
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);                     
                
                
                BindgvData();
            }
            catch (Exception ex)
            {
                base.WriteClientMessageForAjax(this.Page, MessageType.Error, ex.Message);
            }
        }

        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {            
            // Data rows and the footer are formatted differently; other row types are left as
            // bound.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // 鼠标经过时，行背景色变 
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
               
                // 鼠标移出时，行背景色恢复 
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");

                // N0 adds group separators and drops decimals in the current culture, e.g. 12345
                // becomes 12,345; Convert.ToDecimal throws if a cell holds non-numeric text.
                e.Row.Cells[2].Text = string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[2].Text));
                e.Row.Cells[3].Text = string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[3].Text));
                e.Row.Cells[4].Text = string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[4].Text));
                e.Row.Cells[5].Text = string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[5].Text));
               
                return;    
            }
            if (e.Row.RowType == DataControlRowType.Footer)
            {

                // Footer totals come from the full Session result, so they cover every row in the
                // range and not just the visible page. Cells 2–5 are taken to hold INLOT1, INLOT,
                // OUTLOT1 and OUTLOT in that order.
                DataTable dt = SummaryData((DataTable)Session["ABClearInOut:dtTotal"]);
                e.Row.Cells[0].Text = SelteRiaFace.Summary;
                e.Row.Cells[2].Text = string.Format("{0:N0}", Convert.ToDecimal(dt.Rows[0]["INLOT1"].ToString()));
                e.Row.Cells[3].Text = string.Format("{0:N0}", Convert.ToDecimal(dt.Rows[0]["INLOT"].ToString()));
                e.Row.Cells[4].Text = string.Format("{0:N0}", Convert.ToDecimal(dt.Rows[0]["OUTLOT1"].ToString()));
                e.Row.Cells[5].Text = string.Format("{0:N0}", Convert.ToDecimal(dt.Rows[0]["OUTLOT"].ToString()));
              
            }
        }

        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            try
            {
                string[] file = new string[2];
                // These paths match the images BindChart saved for this user during an earlier
                // request, so charts must have been drawn before an export.
                file[0] =  HttpRuntime.AppDomainAppPath + "ReportImages\\"+userID+"_"+numChartNumName;
                file[1] = HttpRuntime.AppDomainAppPath + "ReportImages\\" + userID + "_" + numChartLotName;

                string errorMsg = "";

                GridView gv = this.gvData;

                // Turning off paging and binding the full result makes the export include every
                // row, not only the current page.
                gv.AllowPaging = false;

                gv.DataSource = (DataTable)Session["ABClearInOut:dtTotal"];
                gv.DataBind();

                // ExcelUtil writes the workbook to the response under fileName and reports success
                // through its return value.
                if (ExcelUtil.SaveToExcel(fileName, file, gv, this.Response, out errorMsg))
                {
                    base.WriteClientMessageForAjax(base.Master.Page, MessageType.Info, Resources.SelteRiaFace.ExportSuccess);
                }
                else
                {
                    base.WriteClientMessageForAjax(base.Master.Page, MessageType.Error, Resources.SelteRiaFace.ExportFail);
                }
            }
            catch (Exception ex)
            {
                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Error, ex.Message);
            }
        }

        private void DeleteFolder(string dir, string userID)
        {
            try
            {
                // Lists both files and subfolders; the File.Exists check below skips the folders.
                string[] fileListArray = System.IO.Directory.GetFileSystemEntries(dir);

                foreach (string file in fileListArray)
                {
                    // Only entries whose full path contains the given user ID are deleted.
                    if (!file.Contains(userID))
                    {
                        continue;
                    }
                    if (System.IO.File.Exists(file))
                    {
                        FileInfo fi = new FileInfo(file);
                        if (fi.Attributes.ToString().IndexOf("Readonly") != 1)
                        {
                            // Attributes are reset before deletion, because File.Delete fails on a
                            // read-only file.
                            fi.Attributes = FileAttributes.Normal;
                        }
                        System.IO.File.Delete(file);
                    }
                }

            }
            catch (Exception ex)
            {
                // Failures are reported to the client and not rethrown, so BindChart still goes on
                // to save the new images.
                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Error, ex.Message);
            }

        }

        /// <summary>
        /// Rebuilds both charts from scratch on each call, since series and legends are cleared
        /// first. DataChartNum gets the INLOT and OUTLOT series and DataChartLot gets INLOT1 and
        /// OUTLOT1, all plotted against SDate.
        /// </summary>
        protected void BindChart(DataView dv)
        {            
            try
            {

                DataChartLot.Legends.Clear();
                DataChartNum.Legends.Clear();

                this.DataChartLot.Series.Clear();
                this.DataChartNum.Series.Clear();

                // Series are named by resource strings, so the later lookups by name must use the
                // same resources.
                System.Web.UI.DataVisualization.Charting.Series series1 = DataChartNum.Series.Add(SelteRiaFace.INLOT);
                series1.ChartType = SeriesChartType.Column;

                System.Web.UI.DataVisualization.Charting.Series series2 = DataChartLot.Series.Add(SelteRiaFace.INLOT1);
                series2.ChartType = SeriesChartType.Column;
                System.Web.UI.DataVisualization.Charting.Series series3 = DataChartNum.Series.Add(SelteRiaFace.OUTLOT);
                series3.ChartType = SeriesChartType.Column;

                System.Web.UI.DataVisualization.Charting.Series series4 = DataChartLot.Series.Add(SelteRiaFace.OUTLOT1);
                series4.ChartType = SeriesChartType.Column;

                // One legend per chart, named "INLOT", and all four series are attached to it
                // below.
                DataChartNum.Legends.Add("INLOT");
                DataChartLot.Legends.Add("INLOT");

                DataChartLot.Series[SelteRiaFace.OUTLOT1].Legend = "INLOT";
                DataChartNum.Series[SelteRiaFace.OUTLOT].Legend = "INLOT";

                DataChartNum.Series[SelteRiaFace.INLOT].Legend = "INLOT";
                DataChartLot.Series[SelteRiaFace.INLOT1].Legend = "INLOT";

                DataChartLot.Legends[0].Docking = Docking.Right;
                DataChartNum.Legends[0].Docking = Docking.Right;

                DataChartNum.ChartAreas[0].AxisY.Name = DataChartLot.ChartAreas[0].AxisY.Name = Resources.SelteRiaFace.Number;
                DataChartNum.ChartAreas[0].AxisY.Title = DataChartLot.ChartAreas[0].AxisY.Title = Resources.SelteRiaFace.Number;

                DataChartNum.ChartAreas[0].AxisX.LabelStyle.Angle = DataChartLot.ChartAreas[0].AxisX.LabelStyle.Angle = -45;
                DataChartNum.Series[SelteRiaFace.INLOT].Points.DataBindXY(dv, "SDate", dv, "INLOT");
                DataChartLot.Series[SelteRiaFace.INLOT1].Points.DataBindXY(dv, "SDate", dv, "INLOT1");
                DataChartNum.Series[SelteRiaFace.OUTLOT].Points.DataBindXY(dv, "SDate", dv, "OUTLOT");
                DataChartLot.Series[SelteRiaFace.OUTLOT1].Points.DataBindXY(dv, "SDate", dv, "OUTLOT1");


                // Index 0 and 1 are the two series added to each chart above, so every column
                // shows its value.
                DataChartLot.Series[0].IsValueShownAsLabel = true;
                DataChartLot.Series[1].IsValueShownAsLabel = true;
                DataChartNum.Series[0].IsValueShownAsLabel = true;
                DataChartNum.Series[1].IsValueShownAsLabel = true;

                // An interval of 1 gives every date its own label and grid line, instead of
                // letting the chart skip some.
                DataChartLot.ChartAreas[0].AxisX.MajorGrid.Interval = 1;
                DataChartLot.ChartAreas[0].AxisX.LabelStyle.Interval = 1;

                DataChartNum.ChartAreas[0].AxisX.MajorGrid.Interval = 1;
                DataChartNum.ChartAreas[0].AxisX.LabelStyle.Interval = 1;
                // Removes this user's older images first, so only the pair saved below remains.
                DeleteFolder(HttpRuntime.AppDomainAppPath + "ReportImages\\", userID);
                
                // Prepends the user ID to the fields themselves, so the saved names match the
                // export paths only on the first call within a request.
                numChartNumName = userID + "_" + numChartNumName;
                numChartLotName = userID + "_" + numChartLotName;

                DataChartLot.SaveImage(HttpRuntime.AppDomainAppPath + "ReportImages\\" + numChartLotName);
                DataChartNum.SaveImage(HttpRuntime.AppDomainAppPath + "ReportImages\\" + numChartNumName);
               
            }
            catch (Exception ex)
            {
                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Error, ex.Message);
            }
        } 

        protected void ddltopN_SelectedIndexChanged()
        {
            // For "*" the grid keeps its current PageSize, while QueryData still uses 10 rows.
            if (ddltopN.SelectedValue != "*")
            {
                this.gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                this.pageSize = Convert.ToInt32(this.ddltopN.SelectedValue);
            }

            // A new page size restarts at the first page.
            QueryData(0);
            this.gvData.Focus();
        }            

        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string sortExpression = e.SortExpression;
            string sortDirection = "ASC";

            // Clicking the same column again flips ASC to DESC or DESC to ASC; a new column always
            // starts ASC.
            if (sortExpression == gvData.Attributes["SortExpression"])
            {
                sortDirection = gvData.Attributes["SortDirection"].ToString() == sortDirection ? "DESC" : "ASC";
            }

            // Sort state lives in the grid's attributes, which survive postbacks in view state.
            gvData.Attributes["SortExpression"] = sortExpression;
            gvData.Attributes["SortDirection"] = sortDirection;

            BindgvData();

        }       

        private void BindgvData()
        {
            //排序列
            string sortExp = gvData.Attributes["SortExpression"];

            //排序方向
            string sortDirect = gvData.Attributes["SortDirection"];

            // The clause is built only for a column the grid declares as sortable and an exact ASC
            // or DESC. Otherwise rowFilter keeps whatever clause it held before.
            if (!(string.IsNullOrEmpty(sortExp) || string.IsNullOrEmpty(sortDirect))
                && IsSortableColumn(sortExp)
                && (sortDirect == "ASC" || sortDirect == "DESC"))
            {
                // The column is appended after the GROUP BY in SQLDataString's text, so it must
                // name a column or alias of that query.
                rowFilter = " order by " + string.Format("{0} {1}", sortExp, sortDirect);
            }

            // Re-queries at the pager's current page so the new order is applied to the same page.
            QueryData(ucPaging.PageIndex);
        }

        private bool IsSortableColumn(string sortExp)
        {
            foreach (DataControlField field in gvData.Columns)
            {
                // Ordinal comparison, so the case must match exactly; columns with no
                // SortExpression never match.
                if (!string.IsNullOrEmpty(field.SortExpression) && string.Equals(field.SortExpression, sortExp, StringComparison.Ordinal))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns a table with the input's schema and a single row of totals. An empty input gives
        /// a row of zeros, and the footer reads that row as Rows[0].
        /// </summary>
        private DataTable SummaryData(DataTable dt)
        {
            try
            {
                DataTable dtCale = dt.Clone();
                DataRow sumRow = dtCale.NewRow();
                                    
                sumRow["INLOT"] = 0;
                sumRow["INLOT1"] = 0;
                sumRow["OUTLOT"] = 0;
                sumRow["OUTLOT1"] = 0;

                foreach (DataRow dr in dt.Rows)
                {
                    // DBNull gives "" through ToString and is counted as 0; each value must parse
                    // as an Int32, so text with a fraction throws.
                    sumRow["INLOT"] = Convert.ToInt32(sumRow["INLOT"].ToString()) + Convert.ToInt32(dr["INLOT"].ToString() == "" ? "0" : dr["INLOT"].ToString());
                    sumRow["INLOT1"] = Convert.ToInt32(sumRow["INLOT1"].ToString()) + Convert.ToInt32(dr["INLOT1"].ToString() == "" ? "0" : dr["INLOT1"].ToString());
                    sumRow["OUTLOT"] = Convert.ToInt32(sumRow["OUTLOT"].ToString()) + Convert.ToInt32(dr["OUTLOT"].ToString() == "" ? "0" : dr["OUTLOT"].ToString());
                    sumRow["OUTLOT1"] = Convert.ToInt32(sumRow["OUTLOT1"].ToString()) + Convert.ToInt32(dr["OUTLOT1"].ToString() == "" ? "0" : dr["OUTLOT1"].ToString());
                }

                //插入合计行
                dtCale.Rows.Add(sumRow);
                return dtCale;
            }
            catch (Exception)
            {
                // The exception is passed on to the caller, here the footer binding.
                throw;
            }
        }
    }
}
