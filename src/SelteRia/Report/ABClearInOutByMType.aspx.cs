/*
 * Queries per-shift sums of INLOT, INLOT1, OUTLOT and OUTLOT1 from zz_ab_clean_summary for a date
 * range of at most 31 days, filtered by model type, fan, AB type and shift. It shows one page of
 * the result in a grid and the whole result in two column charts. Page_Load checks permission and,
 * on first load, fills the date boxes and the type list. AJAX postbacks reach
 * UpdatePanel1_AJAXRefresh, which dispatches on each control's CallbackArgument attribute.
 * QueryData keeps the full result in Session, where the charts, footer totals, page changes and
 * Excel export read it back.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Resources;
using System.Web.UI.DataVisualization.Charting;
using Fenreno.BLL;
using FenrenoExtendion.Common;

namespace SelteRia.Report
{
    public partial class ABClearInOutByMType : PageBase
    {
        //每页数据量
        int pageSize = 15;
        /// <summary>
        /// Placeholder only: Page_Load overwrites it from Session["UserID"] on every request, and
        /// it prefixes this user's chart image files.
        /// </summary>
        string userID = "Admin";
        /// <summary>
        /// Page_Load prefixes the page title to these file names. BindChart and the Excel export
        /// then prefix the user ID.
        /// </summary>
        private string numChartNumName = "数量图.png";
        private string numChartLotName = "架次图.png";
        private string fileName = "ABCleanInOutByMType.xls";
        /// <summary>
        /// Collects the rows of the current grid page. It is cleared at the start of every
        /// QueryData call.
        /// </summary>
        DataTable dv = new DataTable();
        Fenreno.BLL.RpsManage rpsManage = new Fenreno.BLL.RpsManage();
        DataBaseLayer DBlayer = new DataBaseLayer();
        /// <summary>
        /// Ceiling of TotalRecordCount / pageSize, computed in QueryData and passed to the pager.
        /// </summary>
        private int TotalPageCount;
        private int TotalRecordCount;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included. Session["UserID"] is read unguarded
            // below, so a missing session entry throws here.
            base.checkUserPermission("ABClearInOutByMType.aspx");
            //设置Title的显示
            this.lblFunctionTitle.Text = base.GetProName("ABClearInOutByMType.aspx");

            //改变图片名称
            this.numChartNumName = this.lblFunctionTitle.Text.Replace("/", "-") + this.numChartNumName;
            // The slash is replaced because these names become file names under ReportImages.
            this.numChartLotName = this.lblFunctionTitle.Text.Replace("/", "-") + this.numChartLotName;
            
            //获取用户的Session
            this.userID = Session["UserID"].ToString();
            if (!base.IsPostBack)
            {
                //指定文本框内容只读
                txtStartDate.Attributes.Add("readonly", "true");
                // The dates are typed only through a picker, so the text keeps the yyyy/MM/dd
                // shape that the SQL's TO_DATE mask expects.
                txtEndDate.Attributes.Add("readonly", "true");

                SetControlsCallbackArgument();
                // Runs only on first load; the filter lists are not rebuilt on postback.
                InitializeControl();
            }
        }

        /// <summary>
        /// Tags each control with the key that UpdatePanel1_AJAXRefresh switches on. A control
        /// without this attribute falls through that switch and does nothing.
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            this.ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
            this.ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            this.ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            this.ddlFan.Attributes.Add("CallbackArgument", "ddlFan");
            this.ddlType.Attributes.Add("CallbackArgument", "ddlType");
            this.ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
        }

        #region 前端事件完成的方法
        /// <summary>
        /// 前端事件完成后送往后台的方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl webControl = null;

            // The paging user control is recognised by its runtime type name rather than by an
            // attribute. Every other sender is cast to WebControl, so a sender of another type
            // would throw here.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                onDataTableMovePaged();
            }
            else
            {
                webControl = (WebControl)sender;
                string callbackArg = webControl.Attributes["CallbackArgument"];

                if (callbackArg != null)
                {
                    switch (callbackArg)
                    {
                        // Does nothing on this path; the export runs through the
                        // ImgBtnExportToExcel click handler instead.
                        case "ImgBtnExportToExcel":
                            break;
                        case "ImgBtnQuery":
                            QueryData(0);
                            break;
                        case "ddltopN":
                            ddltopN_SelectedIndexChanged();
                            break;
                        case "ddlFan":
                            ddlFan_SelectedIndexChanged();
                            break;
                        case "ddlType":
                            ddlType_SelectedIndexChanged();
                            break;
                        case "ImgBtn_Hide_show":
                            // Redraws the charts from the stored full result, when one exists,
                            // before the panel is shown or hidden.
                            if(Session["ABCleanInOutByMType:dtTotal"]!=null)
                                BindChart(((DataTable)Session["ABCleanInOutByMType:dtTotal"]).DefaultView);
                            ShowOrHide();
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// 查询显示
        /// </summary>
        /// <param name="pageIndex">页数</param>
        protected void QueryData(int pageIndex)
        {
            try
            {
                dv.Clear();
                // "*" means all rows but is paged 10 at a time here. Any other value is taken as
                // the page size.
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                string strCQuery = SQLDataString();
                // A null string means SQLDataString has already told the user why the input was
                // rejected, so nothing is queried or rebound.
                if (strCQuery == null) return;
                // rowFilter is empty or the " order by column direction" text built by BindgvData.
                // It lands after the SQL's closing parenthesis, so it sorts the outer SELECT.
                strCQuery = strCQuery + rowFilter;
                TotalRecordCount = 0;
                DataTable dtNoTotal = rpsManage.QueryLikeCondition(strCQuery, pageIndex, pageSize, out TotalRecordCount);
                // The whole unpaged result is stored here before the null check below. The charts,
                // the footer totals, page changes and the export all read this entry.
                Session["ABCleanInOutByMType:dtTotal"] = rpsManage.ABClearInOutQueryData(strCQuery);
                // Example: 31 records with pageSize 15 leaves remainder 1, so the count is 31/15 +
                // 1 = 3 pages; 30 records give exactly 2.
                TotalPageCount = TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : (TotalRecordCount / pageSize) + 1;
                //分页
                if (dtNoTotal != null)
                {
                    ucPaging.BindUI(this.gvData.ID, dtNoTotal, pageIndex, TotalRecordCount, TotalPageCount);
                    Session["ABCleanInOutByMType:gvData"] = dtNoTotal;
                    dv.Merge(dtNoTotal);

                    //绑定图表
                    BindChart(((DataTable)Session["ABCleanInOutByMType:dtTotal"]).DefaultView);
                    gvData.DataSource = dv;
                    gvData.DataBind();
                }
           
            }
            catch (Exception ex)
            {
                //加载数据失败
                ExceptionHandle(ExceptionType.Deal, Resources.Message.LoadDataFail, ex.Message, this.Page);
            }
        }

        #region
        /// <summary>
        /// Returns the report SELECT, or null after sending a client message when a date is empty,
        /// the start is after the end, or the range is too long.
        /// </summary>
        private string SQLDataString()
        {
            if (this.txtStartDate.Text.Trim().Length == 0)
            {
                //开始日期为空
                WriteClientMessageForAjax(Master.Page, MessageType.Info, Resources.Message.MustInput, this.lbstartdate.Text);
                return null;
            }
            if (this.txtEndDate.Text.Trim().Length == 0)
            {
                //结束日期为空
                WriteClientMessageForAjax(Master.Page, MessageType.Info, Resources.Message.MustInput, this.lbenddate.Text);
                return null;
            }
            if (Convert.ToDateTime(this.txtStartDate.Text) > Convert.ToDateTime(this.txtEndDate.Text))
            {
                //开始日期大于结束日期
                WriteClientMessageForAjax(Master.Page, MessageType.Info, string.Format(Resources.Message.AgreaterB, this.lbenddate.Text, this.lbstartdate.Text));
                return null;
            }

            DateTime dtStart = DateTime.Parse(txtStartDate.Text);
            DateTime dtEnd = DateTime.Parse(txtEndDate.Text);
            // Start day D with end D+30 passes, since D..D+30 is 31 calendar days. End D+31 makes
            // D+30 earlier than the end and is rejected.
            if(dtStart.AddDays(30)<dtEnd)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Info, "查询区间不得大于31天!");
                return null;
            }
            string sDate = txtStartDate.Text.Trim();
            string eDate = txtEndDate.Text.Trim();

            // Single quotes are doubled so each value stays inside its SQL literal. The lower
            // bound is one day before the entered start date and time (the "-1" after TO_DATE),
            // and the upper bound is exclusive. att02 is split on its first '-' and first '#': for
            // a value shaped "X-Y#Z", X is matched against ddlType, Y against ddlFan and Z against
            // ddlABType. Characters 9-10 of dateshift(create_date) are matched against ddlShift
            // and characters 1-8 give sdate. All four use LIKE, so "%" selects everything.
            string strSql = @" SELECT sdate,shift,PARTNO_TYPE,ATT02,HOLES, INLOT1, INLOT  ,OUTLOT1,OUTLOT
                            FROM ( 
                                select 
                                substr(dateshift(create_date),1,8) sdate,
                                substr(dateshift(t.create_date),9,2) shift,
                                t.partno_type,t.att02,t.holes,
                                sum(t.inlot1) inlot1,sum(t.inlot) inlot,
                                sum(t.outlot1) outlot1,sum(t.outlot) outlot 
                                from zz_ab_clean_summary t 
                                where CREATE_DATE >=
                                    TO_DATE('" + sDate.Replace("'", "''") + " " + txtStartTime.Text.Replace("'", "''") + @"', 'yyyy/MM/dd hh24:mi:ss')-1
                                    AND CREATE_DATE <
                                    TO_DATE('" + eDate.Replace("'", "''") + " " + txtEndTime.Text.Replace("'", "''") + @"', 'yyyy/MM/dd hh24:mi:ss')
                                    and substr(att02,1,instr(att02,'-',1,1)-1) like '" + ddlType.SelectedValue.Replace("'", "''") + @"' and substr(att02,instr(att02,'-',1,1)+1, instr(att02,'#',1,1)-1-instr(att02,'-',1,1)) like '" + ddlFan.SelectedValue.Replace("'", "''") + @"' and substr(att02,instr(att02,'#',1,1)+1 ) like '" + ddlABType.SelectedValue.Replace("'", "''") + @"'  and  substr(dateshift(t.create_date),9,2) like '" + ddlShift.SelectedValue.Replace("'", "''") + @"'
                                group by  substr(dateshift(create_date),1,8),substr(dateshift(t.create_date),9,2),partno_type,att02,t.holes
                                ) ";
            return strSql;
        }
        #endregion
        #region GV事件区域

        #region 页面改变分页
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Rebinds the page table kept from the last QueryData without querying again, then
            // redraws the charts from the full result.
            gvData.PageIndex = e.NewPageIndex;
            gvData.DataSource = (DataTable)Session["ABCleanInOutByMType:gvData"];
            gvData.DataBind();
            DataView dvTotal = new DataView((DataTable)Session["ABCleanInOutByMType:dtTotal"]);
            BindChart(dvTotal);
        }
        private void onDataTableMovePaged()
        {
            try
            {
                // Recomputes pageSize the same way QueryData does before re-querying at the
                // pager's page index.
                pageSize = this.ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(this.ddltopN.SelectedValue);
                BindgvData();
            }
            catch (Exception ex)
            {
                base.WriteClientMessageForAjax(this.Page, MessageType.Error, ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// For each data row, adds a hover highlight and formats the four quantity cells. For the
        /// footer, fills in totals over the full result.
        /// </summary>
        protected void gvData_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            //改变Grid的行颜色
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                //changes the row's color when their mouse hover it        
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                //changes it back when the mouse hover out
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");

                //设置数量为千分位形式
                e.Row.Cells[5].Text = string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[5].Text));
                // Cells 5 to 8 carry the same columns the footer fills below: INLOT1, INLOT,
                // OUTLOT1 and OUTLOT. Convert.ToDecimal needs the cell text to be numeric.
                e.Row.Cells[6].Text = string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[6].Text));
                e.Row.Cells[7].Text = string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[7].Text));
                e.Row.Cells[8].Text = string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[8].Text));
            }
            // 统计数据
            else if (e.Row.RowType == DataControlRowType.Footer)
            {
                // The totals come from the full Session result, so the footer sums every page, not
                // only the rows shown. For example, 40 rows over 3 pages give one footer summing
                // all 40.
                DataTable dtSummary = SummaryData((DataTable)Session["ABCleanInOutByMType:dtTotal"]);

                e.Row.Cells[0].Text = Resources.SelteRiaFace.Summary;

                
                e.Row.Cells[5].Text = string.Format("{0:N0}", Convert.ToDecimal(dtSummary.Rows[0]["INLOT1"].ToString()));
                e.Row.Cells[6].Text = string.Format("{0:N0}", Convert.ToDecimal(dtSummary.Rows[0]["INLOT"].ToString()));
                e.Row.Cells[7].Text = string.Format("{0:N0}", Convert.ToDecimal(dtSummary.Rows[0]["OUTLOT1"].ToString()));
                e.Row.Cells[8].Text = string.Format("{0:N0}", Convert.ToDecimal(dtSummary.Rows[0]["OUTLOT"].ToString()));

            }
        }




        #endregion
        //导出excel
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            try
            {
                // These paths match the files BindChart saved in an earlier request: ReportImages
                // plus userID, "_", the title prefix and the chart name.
                string[] chartPath = new string[] { HttpRuntime.AppDomainAppPath + "ReportImages\\" + userID + "_" + numChartNumName, 
                                                    HttpRuntime.AppDomainAppPath + "ReportImages\\" + userID + "_" + numChartLotName};
                string message = "";

                //把没有分页的数据用于导出EXCEL
                GridView gvImprotToExcel = gvData;
                gvImprotToExcel.AllowPaging = false;
                gvImprotToExcel.DataSource = (DataTable)this.Session["ABCleanInOutByMType:dtTotal"];
                // Binding the full result also fires gvData_RowDataBound, so the exported rows are
                // formatted and carry the totals footer.
                gvImprotToExcel.DataBind();

                // ExcelUtil writes the file name, chart images and grid to the Response and
                // reports success through its return value, with text in message.
                if (ExcelUtil.SaveToExcel(fileName, chartPath, gvImprotToExcel, Response, out message))
                {
                    //导出数据成功
                    WriteClientMessageForAjax(Master.Page, MessageType.Info, Resources.SelteRiaFace.ExportSuccess);
                }
                else
                {
                    //导出数据失败
                    WriteClientMessageForAjax(Master.Page, MessageType.Info, Resources.SelteRiaFace.ExportFail);
                }

            }
            catch (Exception ex)
            {
                // Any failure while building or writing the export is reported to the client here.
                ExceptionHandle(ExceptionType.Deal, Resources.Message.DealFail, ex.Message, this.Master.Page);
            }
        }
        #region Chart图
        /// <summary>
        /// Rebuilds both charts from scratch: the two count series go on DataChartNum, the two
        /// INLOT1/OUTLOT1 series on DataChartLot. It then saves both as PNG files for the Excel
        /// export.
        /// </summary>
        protected void BindChart(DataView dv)
        {
            try
            {
                // Legends and series are cleared first so that adding the same named series again
                // starts from an empty chart on each call.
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
                
                // One legend per chart, named "INLOT", collects both series of that chart.
                DataChartNum.Legends.Add("INLOT");
                DataChartLot.Legends.Add("INLOT");

                DataChartLot.Series[Resources.SelteRiaFace.OUTLOT1].Legend = "INLOT";
                DataChartNum.Series[Resources.SelteRiaFace.OUTLOT].Legend = "INLOT";
                DataChartNum.Series[Resources.SelteRiaFace.INLOT].Legend = "INLOT";
                DataChartLot.Series[Resources.SelteRiaFace.INLOT1].Legend = "INLOT";

                
                
                DataChartLot.Legends[0].Docking = Docking.Right;
                DataChartNum.Legends[0].Docking = Docking.Right;

                DataChartLot.ChartAreas[0].AxisY.Name = DataChartNum.ChartAreas[0].AxisY.Name = DataChartNum.ChartAreas[0].AxisY.Title = DataChartLot.ChartAreas[0].AxisY.Title = Resources.SelteRiaFace.Number;
                DataChartNum.ChartAreas[0].AxisX.LabelStyle.Angle = DataChartLot.ChartAreas[0].AxisX.LabelStyle.Angle = -45;

                // The table is copied so that rewriting SDate does not change the DataTable held
                // in Session.
                DataTable dtChart=dv.Table.Copy();
                foreach (DataRow dr in dtChart.Rows)
                {
                    // Joins date, shift and att02 into one x-axis label so the rows of one day are
                    // split by shift and model. Column names are looked up case-insensitively, so
                    // "SDate" finds the query's SDATE column.
                    dr["SDate"] = dr["SDate"].ToString() + dr["SHIFT"].ToString() + dr["ATT02"].ToString();
                }

                DataChartNum.Series[Resources.SelteRiaFace.INLOT].Points.DataBindXY(dtChart.DefaultView, "SDate", dtChart.DefaultView, "INLOT");
                DataChartLot.Series[Resources.SelteRiaFace.INLOT1].Points.DataBindXY(dtChart.DefaultView, "SDate", dtChart.DefaultView, "INLOT1"); 
                DataChartNum.Series[Resources.SelteRiaFace.OUTLOT].Points.DataBindXY(dtChart.DefaultView, "SDate", dtChart.DefaultView, "OUTLOT");
                DataChartLot.Series[Resources.SelteRiaFace.OUTLOT1].Points.DataBindXY(dtChart.DefaultView, "SDate", dtChart.DefaultView, "OUTLOT1"); 


                // Index 0 and 1 are the in and out series of each chart, in the order they were
                // added above.
                DataChartLot.Series[0].IsValueShownAsLabel = true;
                DataChartLot.Series[1].IsValueShownAsLabel = true;
                DataChartNum.Series[0].IsValueShownAsLabel = true;
                DataChartNum.Series[1].IsValueShownAsLabel = true;

                // Interval 1 labels every category on the x axis instead of letting the chart skip
                // some.
                DataChartLot.ChartAreas[0].AxisX.MajorGrid.Interval = 1;
                DataChartLot.ChartAreas[0].AxisX.LabelStyle.Interval = 1;
                DataChartNum.ChartAreas[0].AxisX.MajorGrid.Interval = 1;
                DataChartNum.ChartAreas[0].AxisX.LabelStyle.Interval = 1;

                // Removes this user's earlier images before the new ones are written. Errors from
                // it propagate into this method's catch.
                DeleteFolder(HttpRuntime.AppDomainAppPath + "ReportImages\\", userID);

                // The user ID is prefixed here, after Page_Load added the title, giving the same
                // names the export builds.
                numChartNumName = userID + "_" + numChartNumName;
                numChartLotName = userID + "_" + numChartLotName;

                DataChartLot.SaveImage(HttpRuntime.AppDomainAppPath + "ReportImages\\" + numChartNumName);
                DataChartNum.SaveImage(HttpRuntime.AppDomainAppPath + "ReportImages\\" + numChartLotName);
            }
            catch (Exception ex)
            {
                this.WriteClientMessageForAjax(this.Master.Page,Fenreno.BLL.MessageType.Error, ex.Message);
            }

        }
        #endregion


        #region 删除临时文件
        /// <summary>
        /// Deletes every file directly under dir whose full path contains userID as a substring.
        /// Directories are skipped because File.Exists is false for them.
        /// </summary>
        private static void DeleteFolder(string dir, string userID)
        {
            try
            {
                string[] Files = Directory.GetFileSystemEntries(dir);
                for (int i = 0; i < Files.Length; i++)
                {
                    string File = Files[i];
                    if (!File.Contains(userID))
                    {
                        continue;
                    }
                    if (System.IO.File.Exists(File))
                    {

                        System.IO.FileInfo fileInfo = new System.IO.FileInfo(File);

                        if (fileInfo.Attributes.ToString().IndexOf("Readonly") != 1)            //设置文件的属性为普通
                        {
                            // File.Delete fails on a read-only file, so the attributes are reset
                            // to Normal first.
                            fileInfo.Attributes = System.IO.FileAttributes.Normal;
                        }
                        System.IO.File.Delete(File);
                    }
                }
            }
            catch (Exception)
            {

                throw;
            }
        }

        #endregion
        #region 每页的数据记录数改变时
        /// <summary>
        /// A numeric choice also sets the grid's own PageSize. "*" leaves it unchanged while
        /// QueryData pages by 10. Either way the query restarts at the first page.
        /// </summary>
        protected void ddltopN_SelectedIndexChanged()
        {
            if (ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                this.pageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }
            QueryData(0);
        }
        #endregion

        #region 根据大类机种绑定下拉框
        /// <summary>
        /// 绑定机种下拉框
        /// </summary>
        protected void BindType()
        {
            try
            {
                // Lists each distinct model prefix, the part of att02 before its first '-', which
                // is what the SQL compares against ddlType.
                string strSql = " select distinct substr(att02,1,instr(att02,'-',1,1)-1) partno_category_no  from zz_ab_clean_summary";
                Session["ABCleanInOutByMType:Type"] = DBlayer.ExecuteQuery(strSql);
                this.ddlType.DataSource = (DataTable)Session["ABCleanInOutByMType:Type"];
                ddlType.DataTextField = "partno_category_no";
                ddlType.DataValueField = "partno_category_no";
                ddlType.DataBind();
                // The "%" item is added after binding and selected, so by default the type
                // filter's LIKE matches every model.
                this.ddlType.Items.Add(new ListItem("==选择全部机种==", "%"));
                this.ddlType.SelectedValue = "%";
            }
            catch (Exception ex)
            {
                base.WriteClientMessageForAjax(base.Master.Page, Fenreno.BLL.MessageType.Error, ex.Message);
            }
        }
        #endregion

        #region 初始设置
        protected void InitializeControl()
        {
            ddlABType.Visible = true;
            ddlFan.Visible = true;

            // ToShortDateString follows the server culture; replacing "-" with "/" keeps the text
            // in the yyyy/MM/dd shape the SQL's TO_DATE mask expects.
            this.txtEndDate.Text = System.DateTime.Now.ToShortDateString().Replace("-", "/");
            this.txtStartDate.Text = System.DateTime.Now.ToShortDateString().Replace("-", "/");


            BindType();
        }

        /// <summary>
        /// 根据大类绑定番号下拉框
        /// </summary>
        /// <param name="type"></param>
        protected void BindFan(string type)
        {
            try
            {
                // Matches categories that start with type. A null type concatenates as an empty
                // string, leaving LIKE '%', which lists every batch.
                string strSql = "select distinct Batch from zz_partno_category_pinfo  where partno_category_no like '" + (type == null ? type : type.Replace("'", "''")) + "%' order by Batch ";
                Session["ABCleanInOutByMType:Fan"] = DBlayer.ExecuteQuery(strSql);
                DataTable dt = (DataTable)Session["ABCleanInOutByMType:Fan"];
                this.ddlFan.DataSource =dt;
                ddlFan.DataTextField = "Batch";
                ddlFan.DataValueField= "Batch";
                ddlFan.DataBind();
                // As in BindType, "%" is appended and selected so that the fan filter matches
                // everything by default.
                this.ddlFan.Items.Add(new ListItem("==选择全部番号==", "%"));
                this.ddlFan.SelectedValue = "%";
            }
            catch (Exception ex)
            {
                base.WriteClientMessageForAjax(base.Master.Page, Fenreno.BLL.MessageType.Error, ex.Message);
            }

        }
        #endregion

        #region 下拉便动触发以下事件
        protected void ddlType_SelectedIndexChanged()
        {
           // Choosing "all types" leaves the fan list and its selection as they were.
           if (ddlType.SelectedValue != "%")
           {
               BindFan(ddlType.SelectedValue);
           }
        }
        protected void ddlFan_SelectedIndexChanged()
        {
        }
        #endregion

        #region 数据表头排序
        /// <summary>
        /// Clicking the same column again flips ASC and DESC; any other column starts at ASC. For
        /// example, SDATE gives ASC, SDATE again gives DESC, then SHIFT gives ASC.
        /// </summary>
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string sortDirection = "ASC";               //点击一次，排序方式

            //设置排序数据行序号
            string sortExpression = e.SortExpression;
            if (sortExpression == gvData.Attributes["SortExpression"])
            {
                sortDirection = gvData.Attributes["SortDirection"].ToString() == sortDirection ? "DESC" : "ASC";
            }
            // The sort is kept in the grid's Attributes, which BindgvData reads back.
            gvData.Attributes["SortExpression"] = sortExpression;
            gvData.Attributes["SortDirection"] = sortDirection;

            //对数据源排序
            BindgvData();
        }

        /// <summary>
        /// Turns the stored sort into rowFilter and re-queries at the pager's current page, so
        /// paging keeps the chosen order.
        /// </summary>
        private void BindgvData()
        {
            string sortExpression = gvData.Attributes["SortExpression"];
            string sortDirection = gvData.Attributes["SortDirection"];
            if (!String.IsNullOrEmpty(sortExpression) && !String.IsNullOrEmpty(sortDirection))
            {
                // Set only when both values exist. Otherwise rowFilter keeps whatever value it
                // already holds.
                this.rowFilter = " order by " + String.Format("{0} {1}", sortExpression, sortDirection);
            }
            QueryData(ucPaging.PageIndex );
        }
        #endregion


        /// <summary>
        /// Returns a one-row table with the source schema in which only the four quantity columns
        /// are filled, with their sums.
        /// </summary>
        private DataTable SummaryData(DataTable dt)
        {
            try
            {
                // Clone copies the columns but no rows, so the other columns of the new row stay
                // DBNull.
                DataTable dtSummary = dt.Clone();   // 统计
                DataRow dr = dtSummary.NewRow();
                dr["INLOT"] = 0;
                dr["INLOT1"] = 0;
                dr["OUTLOT"] = 0;
                dr["OUTLOT1"] = 0;
                
                foreach (DataRow row in dt.Rows)
                {
                    // An empty cell counts as 0. For example, INLOT values 3, empty and 5 sum to
                    // 8. Convert.ToInt32 throws on a non-integer text.
                    dr["INLOT"] =  Convert.ToInt32(dr["INLOT"].ToString()) + Convert.ToInt32(row["INLOT"].ToString() == "" ? "0" : row["INLOT"].ToString());
                    dr["INLOT1"] = Convert.ToInt32(dr["INLOT1"].ToString()) + Convert.ToInt32(row["INLOT1"].ToString() == "" ? "0" : row["INLOT1"].ToString());
                    dr["OUTLOT"] = Convert.ToInt32(dr["OUTLOT"].ToString()) + Convert.ToInt32(row["OUTLOT"].ToString() == "" ? "0" : row["OUTLOT"].ToString());
                    dr["OUTLOT1"] = Convert.ToInt32(dr["OUTLOT1"].ToString()) + Convert.ToInt32(row["OUTLOT1"].ToString() == "" ? "0" : row["OUTLOT1"].ToString());
                }

                dtSummary.Rows.Add(dr);

                return dtSummary;
            }
            catch (Exception)
            {
                // Exceptions go to the caller, gvData_RowDataBound, which has no catch of its own.
                throw;
            }
        }
    }
}
