/*
 * Lists scrap records from zz_ab_clean_scrap_summary for a start/end time window of at most one
 * day, grouped with holes summed. The grid shows one page and its footer, and an Excel export
 * writes the full result. Control enters through UpdatePanel1_AJAXRefresh, which goes to
 * QueryData. QueryData takes its WHERE text from SQLDataString (which validates and then calls
 * GetDate) and runs two queries: one page for gvData and the full result, which it keeps in
 * Session for the footer and the export. Sorting builds rowFilter in BindgvData, which runs
 * QueryData again at the pager's current index.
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

using FenrenoExtendion.Common;
using Fenreno.BLL;


namespace SelteRia.Report
{
    public partial class ABCleanSCRAP : PageBase
    {
        /// <summary>
        /// Filled by QueryData and handed to ucPaging.BindUI.
        /// </summary>
        private int TotalPageCount;
        private int TotalRecordCount;
        /// <summary>
        /// Only a starting value; QueryData and onDataTableMovePaged reload it from ddltopN on
        /// every run.
        /// </summary>
        private int pageSize = 15;
        private string userID = "Admin";
        private string fileName = "ABCleanSCRAP.xls";
        private RpsManage rpsManage = new RpsManage();
        private DataBaseLayer DBlayer = new DataBaseLayer();

        /// <summary>
        /// The table gvData is bound to; QueryData clears it and merges the new page into it each
        /// time.
        /// </summary>
        DataTable dv = new DataTable();

        #region 变量
        /// <summary>
        /// First holds plain text such as "&lt;date&gt; 08:00:00". After GetDate runs it holds a
        /// to_date(...) SQL expression, so read it only in that order.
        /// </summary>
        private string StartDate
        {
            set;
            get;
        }

        private string EndDate
        {
            set;
            get;
        }


        
        #endregion
        /// <summary>
        /// Permission check and title run on every request; the control setup below runs only on
        /// the first GET.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            checkUserPermission("ABCleanSCRAP.aspx");
            lblFunctionTitle.Text = GetProName("ABCleanSCRAP.aspx");

            if (!IsPostBack)
            {
                userID = Session["UserID"].ToString();
                SetControlsCallbackArgument();
                // Read-only text boxes make the dates come from the calendar extenders rather than
                // typing.
                txtStartDate.Attributes.Add("readonly", "true");
                txtEndDate.Attributes.Add("readonly", "true");
                InitializeControl();
                // Dashes become slashes so the text fits the 'yyyy/MM/dd' mask that GetDate later
                // passes to to_date.
                txtStartDate.Text = DateTime.Now.ToShortDateString().Replace("-", "/");
                txtEndDate.Text = DateTime.Now.ToShortDateString().Replace("-", "/");
               
            }
        }


        /// <summary>
        /// Tags each control with a key that UpdatePanel1_AJAXRefresh reads back to decide what to
        /// do.
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddltopN.Attributes.Add("CallbackArgument", "ddltopN");

            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
            // Tagged so that choosing a start date copies it into the end date, which keeps the
            // range inside one day.
            txtStartDate.Attributes.Add("CallbackArgument", "txtStartDate");
        }

        /// <summary>
        /// The paging user control is recognised by its runtime type name. Any other sender must be
        /// a WebControl carrying a CallbackArgument key, and an unknown key does nothing.
        /// </summary>
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl WebCtrl = null;

            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                //点击每页展示行数后，翻页
                onDataTableMovePaged();
            }
            else
            {
                //点击按钮的查询事件
                WebCtrl = (WebControl)sender;

                var CallBackKey = WebCtrl.Attributes["CallbackArgument"];

                if (CallBackKey != null)
                {
                    switch (CallBackKey)
                    {

                        case "ImgBtnQuery":
                            QueryData(0);
                            break;
                        case "ddltopN":
                            ddltopN_SelectedIndexChanged();
                            break;
                        // Paging senders are handled by the type check above, so this key needs no
                        // action.
                        case "ucPaging":
                                break;
                        case "ImgBtn_Hide_show":
                            ShowOrHide();
                            break;
                        case "txtStartDate":
                            txtEndDate.Text = txtStartDate.Text;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 执行查询
        /// </summary>
        protected void QueryData(int pageIndex)
        {
            try
            {
                // Clearing first keeps rows from an earlier page out of the merged result.
                dv.Clear();
                // "*" (all) still pages, at 10 rows per page.
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);

                //获取条件
                string sqlstr = SQLDataString();

                // Null means SQLDataString has already shown an alert, so nothing is queried or
                // rebound.
                if (sqlstr == null) return;

                // Appends the " order by ..." text that BindgvData builds after a sort.
                sqlstr += rowFilter;

                int TotalRecordCount = 0;

                // Fetches only the requested page and returns the total row count through the
                // local variable.
                DataTable myResult = rpsManage.QueryLikeCondition(sqlstr, pageIndex, pageSize, out TotalRecordCount);


                // Runs the same SQL without paging. gvData_RowDataBound reads this full result for
                // the footer and ImgBtnExportToExcel reads it for the export.
                Session["ABCleanSCRAP:dtTotal"] = rpsManage.ABClearInOutQueryData(sqlstr);

                //总页数计算
                this.TotalPageCount = ((TotalRecordCount % pageSize == 0) ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1);

                if (myResult != null)
                {
                    // The page count is the total divided by the page size, rounded up: 31 records
                    // at 15 per page give 31/15 = 2 with remainder 1, so 3 pages.
                    ucPaging.BindUI(gvData.ID, myResult, pageIndex, TotalRecordCount, TotalPageCount);

                    // Cached so gvData_PageIndexChanging can rebind without querying again.
                    Session["ABCleanSCRAP:gvData"] = myResult;
                    dv.Merge(myResult);
                    gvData.DataSource = dv;
                    gvData.DataBind();
                }
            }
            catch (Exception)
            {
                // Any failure, including a date that does not parse, shows one generic
                // search-failed message and leaves the grid as it was.
                WriteClientMessageForAjax(Master.Page, MessageType.Error, Resources.SelteRiaFace.SearchFail);
            }
        }
        /// <summary>
        /// 查询条件
        /// </summary>
        private string SQLDataString()
        {
            // Both dates are required; the alert names the missing field by its label text.
            if (txtStartDate.Text.Trim().Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Alert, Resources.Message.MustInput, lbstartdate.Text);
                return null;
            }

            if (txtEndDate.Text.Trim().Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Alert, Resources.Message.MustInput, lblenddate.Text);
                return null;
            }

            //查询时间控制
            StartDate = txtStartDate.Text.Trim() + " " + ddlStartTime.SelectedValue.Trim() + ":00:00";
            // Start takes the whole start hour and end takes the whole end hour: start "08" gives
            // "... 08:00:00" and end "17" gives "... 17:59:59".
            EndDate = txtEndDate.Text.Trim() + " " + ddlEndTime.SelectedValue.Trim() + ":59:59";

            // Parsing uses the server culture; a FormatException here is caught in QueryData.
            DateTime dtStart = System.Convert.ToDateTime(StartDate);
            DateTime dtEnd = System.Convert.ToDateTime(EndDate);
            if (dtEnd < dtStart)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Alert, "结束时间不能大于开始时间!");
                return null;
            }
            // The window may span at most 24 hours. From 08:00:00, an end at 07:59:59 the next day
            // passes, while 08:59:59 the next day is rejected.
            if (dtStart.AddDays(1) < dtEnd)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Alert, "查询区间不得大于1天!");
                return null;
            }

            // Must run after the parsing above, because it turns StartDate/EndDate into SQL text
            // that no longer parses as a date.
            GetDate();


            // The inner select filters on the window. The outer select groups by day, second-level
            // time, shift, user and the remaining columns, so rows equal in all of them merge and
            // their holes are summed.
            string sql = @"select to_char(create_date,'yyyy/MM/dd') day,to_char(create_date,'hh24:mi:ss') time, shift, create_user, fh, mtype, lot, ptype, sum(holes) holes, reason from 
                            (
                            select  create_date,shift,create_user, fh, mtype, lot, ptype, holes, reason
                            from zz_ab_clean_scrap_summary where create_date >= " + StartDate + " and create_date <= " + EndDate + @" ) 
                            group by to_char(create_date,'yyyy/MM/dd'), to_char(create_date,'hh24:mi:ss'),shift, create_user, fh, mtype, lot, ptype, reason";

            return sql;
        }

        /// <summary>
        /// Uses the grid's built-in paging over the cached page table, not a new query.
        /// </summary>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvData.PageIndex = e.NewPageIndex;
            gvData.DataSource = (DataTable)Session["ABCleanSCRAP:gvData"];
            gvData.DataBind();
        }

        /// <summary>
        /// Reached when the pager fires. Reloads the page size, then requeries at the pager's
        /// index, keeping any sort order.
        /// </summary>
        private void onDataTableMovePaged()
        {
            try
            {
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);

                BindgvData();
            }
            catch (System.Exception ex)
            {
                WriteClientMessageForAjax(this.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Adds hover script hooks to data rows only; header, footer and pager rows are left alone.
        /// </summary>
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                DataControlRowType rowType = e.Row.RowType;
                if (rowType != DataControlRowType.DataRow)
                    return;

                e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
            }
            catch (System.Exception ex)
            {
                WriteClientMessage(Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// 添加鼠标经过行变色处理程序
        /// 总数据行处理程序，数据格式设定
        /// </summary>
        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
                // Formats the cell at index 8 as a whole number with group separators, e.g. 1234
                // becomes "1,234" in a comma-grouping culture. It throws if the text is not an
                // integer.
                e.Row.Cells[8].Text = String.Format("{0:N0}", Convert.ToInt32(e.Row.Cells[8].Text));
            }
            else if (e.Row.RowType == DataControlRowType.Footer)
            {
                // Needs the full result that QueryData put in Session.
                DataTable myResult = SummaryData((DataTable)Session["ABCleanSCRAP:dtTotal"]);
                e.Row.Cells[0].Text = "总记录数";
                // Shows the value SummaryData returns, which is the number of rows in the full
                // result: 42 result rows show as 42.
                e.Row.Cells[5].Text = String.Format("{0:N0}", Convert.ToInt32(myResult.Rows[0]["holes"]));
            }
        }

        /// <summary>
        /// Excel导出
        /// </summary>
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            try
            {
                string strMessage = "";

                GridView gvToExprot = gvData;

                // gvToExprot is gvData itself, so the page grid is also unpaged and rebound to the
                // full result for this request.
                gvToExprot.AllowPaging = false;
                gvToExprot.DataSource = (DataTable)Session["ABCleanSCRAP:dtTotal"];
                gvToExprot.DataBind();

                // ExcelUtil writes the grid into the Response under fileName and reports success
                // or failure through its return value.
                if (ExcelUtil.SaveToExcel(fileName, gvToExprot, Response, out strMessage))
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Alert, Resources.SelteRiaFace.ExportSuccess);
                }
                else
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Alert, Resources.SelteRiaFace.ExportFail);

                }
            }

            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }


        /// <summary>
        /// 清除文件夹函数
        /// </summary>
        /// <param name="dir">文件地址</param>
        static void DeleteFolder(string dir, string userID)
        {
            try
            {
                // Lists both files and subfolders of dir.
                string[] files = Directory.GetFileSystemEntries(dir);
                foreach (string file in files)
                {
                    // Only entries whose full path contains userID are touched.
                    if (!file.Contains(userID))
                        continue;

                    // Subfolders fail this test and are left in place; only matching files are
                    // deleted.
                    if (File.Exists(file))
                    {
                        FileInfo finfo = new FileInfo(file);
                        if (finfo.Attributes.ToString().IndexOf("Readonly") != 1)
                            finfo.Attributes = FileAttributes.Normal;

                        File.Delete(file);
                    }
                }
            }
            catch (Exception)
            {
                // The rethrow leaves error handling to the caller.
                throw;
            }
        }

        /// <summary>
        /// 改变每页显示行数，执行查询
        /// </summary>
        protected void ddltopN_SelectedIndexChanged()
        {
            // "*" leaves the grid's PageSize unchanged; QueryData still uses 10 for it.
            if (ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                pageSize = Convert.ToInt32(ddltopN.SelectedValue);

            }

            // A new page size restarts at the first page.
            QueryData(0);
        }

        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string sortExpression = e.SortExpression;

            string directionString = "ASC";


            // Clicking the same column again flips ASC and DESC; a new column always starts ASC.
            if (sortExpression == gvData.Attributes["SortExpression"])
            {
                directionString = (gvData.Attributes["SortDirection"].ToString() == directionString) ? "DESC" : "ASC";
            }

            // The choice is kept on the grid so that BindgvData can read it back.
            gvData.Attributes["SortExpression"] = sortExpression;
            gvData.Attributes["SortDirection"] = directionString;

            BindgvData();
        }

        private void BindgvData()
        {
            string SortExpression = gvData.Attributes["SortExpression"];
            string SortDirection = gvData.Attributes["SortDirection"];
            // The order-by clause is built only when both column and direction are known, e.g.
            // sorting "lot" twice gives " order by lot DESC".
            if (!(string.IsNullOrEmpty(SortExpression) || string.IsNullOrEmpty(SortDirection)))
            {
                rowFilter = " order by " + string.Format("{0} {1}", SortExpression, SortDirection);
            }

            // Requeries at the pager's current index so the sorted view stays on the same page.
            QueryData(ucPaging.PageIndex);
        }

        /// <summary>
        /// 统计
        /// </summary>
        private DataTable SummaryData(DataTable dt)
        {
            try
            {
                // Clone copies only the columns, so the footer table starts empty with the same
                // schema.
                DataTable NewDataTable = dt.Clone();

                DataRow dr = NewDataTable.NewRow();
                // Stores the count of rows in dt, not a total of their holes values.
                dr["holes"] = dt.Rows.Count;

                NewDataTable.Rows.Add(dr);

                return NewDataTable;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Page_Load sets the same value again right after this call.
        /// </summary>
        protected void InitializeControl()
        {
            txtStartDate.Text = DateTime.Now.ToShortDateString().Replace("-", "/");
        }
        protected void GetDate()
        {
            // Wraps the text so Oracle parses it: "<date> 08:00:00" becomes to_date('<date>
            // 08:00:00','yyyy/MM/dd hh24:mi:ss'). Calling it twice would wrap it twice.
            StartDate = "to_date('" + StartDate + "','yyyy/MM/dd hh24:mi:ss')";
            EndDate = "to_date('" + EndDate + "','yyyy/MM/dd hh24:mi:ss')";
        }
    }
}
