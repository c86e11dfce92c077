/*
 * Runs a paged, sortable report of stock entries from zz_whitepmstorage_summary, filtered by a
 * time window of at most one day and by optional prefix filters. Control callbacks go through
 * UpdatePanel1_AJAXRefresh to QueryData. QueryData builds the SQL with SQLDataString, appends the
 * rowFilter order clause from BindgvData, and binds one page to gvData. The unpaged result is kept
 * in Session for the footer total and the Excel export. Sort state lives in gvData.Attributes, and
 * the page index comes from ucPaging.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

using Fenreno.BLL;
using System.Web;
using Resources;

using FenrenoExtendion.Common;
using System.IO;

namespace SelteRia.Report
{
    public partial class WhitePartMatchStorageDetail : PageBase
    {
        /// <summary>
        /// Default rows per page; QueryData and onDataTableMovePaged overwrite it from ddltopN
        /// before each query.
        /// </summary>
        private int pageSize = 15;
        /// <summary>
        /// Assigned from Session["UserID"] only on the first load, so on postbacks it keeps the
        /// "Admin" initializer.
        /// </summary>
        private string userID = "Admin";
        private string fileName = "WhitePartMatchStorageDetail.xls";
        private int TotalPageCount;
        private int TotalRecordCount;
        /// <summary>
        /// Holds "yyyy/MM/dd HH:mm:ss" text while SQLDataString validates it, then, after GetDate,
        /// an Oracle to_date(...) expression that is spliced into the SQL.
        /// </summary>
        private string startDate;
        private string endDate;
        private string StartDate
        {
            get
            {
                return startDate;
            }

            set
            {
                startDate = value;
            }
        }

        private string EndDate
        {
            get
            {
                return endDate;
            }

            set
            {
                endDate = value;
            }
        }

        #region 声明变量
        RpsManage rpsManage = new RpsManage();
        DataBaseLayer DBlayer = new DataBaseLayer();
        /// <summary>
        /// Per-request table that QueryData clears and refills from the current page before binding
        /// gvData.
        /// </summary>
        DataTable dv = new DataTable();
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            // The permission check runs on every request, postbacks included; the control setup
            // below runs only on the first load.
            checkUserPermission("WhitePartMatchStorageDetail.aspx");
            lblFunctionTitle.Text = GetProName("WhitePartMatchStorageDetail.aspx");
            if (!IsPostBack)
            {
                // Read-only text boxes block typing, so the date text keeps a format that
                // Convert.ToDateTime and the to_date pattern can read.
                txtStartDate.Attributes.Add("readonly", "true");
                txtEndDate.Attributes.Add("readonly", "true");
                userID = Session["UserID"].ToString();
                SetControlsCallbackArgument();
                BindType();
                BindShiftGroup();
                // The date format depends on the server culture; any '-' becomes '/' to match the
                // yyyy/MM/dd pattern used in GetDate.
                txtStartDate.Text = DateTime.Now.ToShortDateString().Replace("-", "/");
                txtEndDate.Text = DateTime.Now.ToShortDateString().Replace("-", "/");
            }
        }

        private void SetControlsCallbackArgument()
        {
            // Each tag set here is the key that UpdatePanel1_AJAXRefresh switches on. WebControl
            // attributes round-trip in view state, so setting them once on the first load is
            // enough.
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            txtStartDate.Attributes.Add("CallbackArgument", "txtStartDate");
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
            ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
        }

        /// <summary>
        /// Ajax更新
        /// </summary>
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl ctrl = null;
            // The paging user control is recognised by its runtime type name, because it is not
            // cast to WebControl. Every other sender must be a WebControl, or the cast below
            // throws.
            if (sender.GetType().ToString()
                == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                onDataTableMovePaged();//通过翻页控件做刷新查询
            }
            else
            {
                ctrl = (WebControl)sender;//获取点击的控件
                
                switch (ctrl.Attributes["CallbackArgument"])
                {
                    case "ImgBtnQuery":
                        QueryData(0);
                        break;
                    case "ddltopN":
                        ddltopN_SelectedIndexChanged();
                        break;
                    case "ImgBtn_Hide_show":
                        ShowOrHide();
                        break;
                    case "ucPaging":
                        // Nothing happens here, because paging-control callbacks are caught
                        // earlier by the type check.
                        break;
                    case "txtStartDate":
                        // Copying the start date keeps a freshly picked range on a single day.
                        txtEndDate.Text = txtStartDate.Text;
                        break;
                }
            }

        }

        protected void QueryData(int pageIndex)
        {
            try
            {
                dv.Clear();
                // "*" is not a number, so it falls back to 10 rows per page.
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                string strSql =SQLDataString();
                if (strSql == null) return;
                // rowFilter is empty or an " order by col dir" clause from BindgvData, appended
                // after the GROUP BY.
                strSql += rowFilter;
                TotalRecordCount = 0;
                DataTable dt = rpsManage.QueryLikeCondition(strSql, pageIndex, pageSize, out TotalRecordCount);
                // Runs the same SQL without paging; gvData_RowDataBound sums this stored table for
                // the footer, and ImgBtnExportToExcel exports it.
                Session["WhitePartMatchStorageDetail:dtTotal"] = rpsManage.ABClearInOutQueryData(strSql);
                // Rounds the page count up: 31 records at 10 per page give 31 % 10 = 1, so 3 + 1 =
                // 4 pages; 30 records give exactly 3.
                TotalPageCount = TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1;

                if (dt != null)
                {
                    ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount,
                        TotalPageCount);//翻页控件添加处理Data
                    Session["WhitePartMatchStorageDetail:gvData"] = dt;
                    dv.Merge(dt);
                    gvData.DataSource = dv;
                    gvData.DataBind();
                }
            }
            catch (Exception)
            {
                // Any failure in building, querying or binding becomes one generic search-failed
                // message.
                WriteClientMessageForAjax(Master.Page, MessageType.Error, SelteRiaFace.SearchFail);
            }
        }

        #region 查询设置条件
        /// <summary>
        /// Returns null after showing a notice when validation fails; QueryData then stops without
        /// querying.
        /// </summary>
        private string SQLDataString()
        {
            if (txtStartDate.Text.Trim().Length == 0)
            {
                WriteClientMessageForAjax(Master.Page,
                    MessageType.Notice, Message.MustInput, lbstartdate.Text);
                return null;
            }

            if (txtEndDate.Text.Trim().Length == 0)
            {
                WriteClientMessageForAjax(Master.Page,
                    MessageType.Notice, Message.MustInput, lblenddate.Text);
                return null;
            }
          
            // The start hour gets ":00:00" and the end hour ":59:59", so both chosen hours are
            // fully included.
            StartDate = txtStartDate.Text.Trim() + " " + ddlStartTime.SelectedValue.Trim() + ":00:00";
            EndDate = txtEndDate.Text.Trim() + " " + ddlEndTime.SelectedValue.Trim() + ":59:59";
            DateTime dtStartDate = Convert.ToDateTime(StartDate);
            DateTime dtEndDate = Convert.ToDateTime(EndDate);
            if (dtEndDate < dtStartDate)
            {
                WriteClientMessageForAjax(Master.Page,
                   MessageType.Notice, "结束时间不能大于开始时间!");
                return null;
            }
            // Example: start at 08:00:00, plus one day, is 08:00:00 the next day; an end hour of
            // 08 that day gives 08:59:59, which is later, so the query is rejected.
            if(dtStartDate.AddDays(1)<dtEndDate)
            {
                WriteClientMessageForAjax(Master.Page,
                  MessageType.Notice, "查询区间不得大于1天!");
                return null;
            }
            // Must come after the DateTime parsing above, because it rewrites StartDate and
            // EndDate into to_date expressions that are no longer plain dates.
            GetDate();
           

            // Single quotes are doubled in every user value so it stays inside its SQL literal.
            // The trailing % makes each text filter a prefix match, and the "%" list items match
            // everything. NVL turns a null into ' ' so those rows still match '%'. The shift value
            // has no added %, so it matches exactly unless it has its own wildcards.
            string sql = @" SELECT distinct substr(dateshift(create_date), 1, 8) day,to_char(create_date,'hh24:mi:ss') time, shiftgroup, shift, matchinetype, stockuser, matchcode, cust_spec, lot2,sum(qty)qty
                        FROM zz_whitepmstorage_summary
                        WHERE  create_date>=" + StartDate + " and create_date<=" + EndDate + @" and shift like '" + dllShift.SelectedValue.Replace("'", "''") + "'  and NVL(shiftgroup,' ') like '" + ddlShiftGroup.SelectedValue.Replace("'", "''") + "%' and NVL(matchinetype,' ') like '" + ddlEqpType.SelectedValue.Replace("'", "''") + @"%'  and NVL(moldtype,' ') like '" + txtMoldNo.Text.Trim().Replace("'", "''") + @"%'  and nvl(cavityno,' ') like '" + txtCavityNo.Text.Trim().Replace("'", "''") + @"%' and stockuser like '" + txtInStoragePersonNo.Text.Trim().Replace("'", "''") + @"%' and matchcode like '" + txtMatch.Text.Trim().Replace("'", "''") + @"%' and cust_spec like '" + txtCustSpec.Text.Trim().Replace("'", "''") + @"%' and lot2 like '" + txtDaCP_NO.Text.Trim().Replace("'", "''") + @"%' group by substr(dateshift(create_date), 1, 8),
            to_char(create_date,'hh24:mi:ss'),
shiftgroup, 
shift, 
matchinetype,
stockuser, 
matchcode, 
cust_spec, 
lot2 ";
            return sql ;
        }

     

        #endregion

        protected void gvData_PageIndexChanging(object sender,
            GridViewPageEventArgs e)
        {
            // Rebinds only the page table saved by QueryData, without querying again.
            gvData.PageIndex = e.NewPageIndex;
            gvData.DataSource = (DataTable)Session[
                "WhitePartMatchStorageDetail:gvData"];
            gvData.DataBind();
        }

        /// <summary>
        /// 翻页控件通过Ajax刷新
        /// </summary>
        private void onDataTableMovePaged()
        {
            try
            {
                //获取多种分页方式
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                // Goes through BindgvData so the current sort order is kept and ucPaging.PageIndex
                // picks the page.
                BindgvData();//通过翻页控件做刷新查询
            }
            catch (Exception Error)
            {
                WriteClientMessageForAjax(
                    Page,MessageType.Error, Error.Message);
            }
        }

        /// <summary>
        /// 动态添加gvData行.
        /// </summary>
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                DataControlRowType type = e.Row.RowType;
                if (type != DataControlRowType.DataRow)//如果不是数据行则直接退出
                    return;
                // Only data rows get hover handlers; header, footer and pager rows return early
                // above.
                e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
            }
            catch (Exception Error)
            {
                WriteClientMessage(
                    Page,
                    MessageType.Error, Error.Message);
            }
        }

        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
                // Cell 8 is the qty column, shown with group separators: 12345 becomes "12,345".
                e.Row.Cells[8].Text = string.Format("{0:N0}",Convert.ToInt32(e.Row.Cells[8].Text));
            }
            if (e.Row.RowType == DataControlRowType.Footer)
            {
                // The footer total covers the whole result stored in Session, not just the rows on
                // this page.
                DataTable dtSummary = SummaryData(
                    (DataTable)Session["WhitePartMatchStorageDetail:dtTotal"]);
                e.Row.Cells[0].Text = SelteRiaFace.Summary;
                e.Row.Cells[8].Text = string.Format("{0:N0}", Convert.ToDecimal(dtSummary.Rows[0]["qty"].ToString()));
                
            }
        
        }
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            try
            {
                string message = "";
                // This refers to the grid itself, not a copy, so turning off paging and binding
                // the full table changes gvData for this response.
                GridView gvExport = gvData;
                gvExport.AllowPaging = false;
                gvExport.DataSource = (DataTable)Session["WhitePartMatchStorageDetail:dtTotal"];
                gvExport.DataBind();
                if (ExcelUtil.SaveToExcel(fileName, gvExport, Response, out message))
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Notice, SelteRiaFace.ExportSuccess);
                }
                else
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Notice, SelteRiaFace.ExportFail);
                }
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// 读写权限
        /// </summary>
        private static void DeleteFolder(string dir, string userID)
        {
            try
            {
                // Lists both files and subdirectories; File.Exists below skips directories, and
                // only entries whose path contains userID are deleted.
                string[] directoryList = Directory.GetFileSystemEntries(dir);
                for (int i = 0; i < directoryList.Length; i++)
                {
                    string file = directoryList[i];

                    if (file.Contains(userID))
                    {
                        if (File.Exists(file))
                        {
                            FileInfo fileInfo = new FileInfo(file);
                            if (fileInfo.Attributes.ToString().IndexOf("Readonly") != 1)
                            {
                                // Clears the attributes to Normal before File.Delete, which fails
                                // on a read-only file.
                                fileInfo.Attributes = FileAttributes.Normal;
                            }
                            File.Delete(file);
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        protected void ddltopN_SelectedIndexChanged()
        {
            // With "*", gvData.PageSize stays as it was, and QueryData uses 10 rows.
            if (ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);//每页显示记录数
                pageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }
            this.Page.Focus();
            // Any change of page size restarts at the first page.
            QueryData(0);
        }


        /// <summary>
        /// 通过标题进行排序
        /// </summary>
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string sortExpression = e.SortExpression;
            string sortDirection = "ASC";

            // Clicking the same column again flips the direction; a new column always starts ASC.
            // Example: "qty" gives ASC, "qty" again gives DESC, and then "day" gives ASC.
            if (sortExpression == gvData.Attributes["SortExpression"])
                sortDirection = gvData.Attributes["SortDirection"].ToString()
                    == sortDirection ? "DESC" : "ASC";

            gvData.Attributes["SortExpression"] = sortExpression;
            gvData.Attributes["SortDirection"] = sortDirection;
            BindgvData();//点击标题栏-通过表格排序查询
        }

        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindgvData()
        {
            string sortExpression = gvData.Attributes["SortExpression"];
            string sortDirection = gvData.Attributes["SortDirection"];

            // Both the column and the direction must be set before an order clause is built;
            // otherwise rowFilter keeps its current value.
            if (!(string.IsNullOrEmpty(sortExpression) |
                string.IsNullOrEmpty(sortDirection)))
            {
                rowFilter = " order by "
                    + string.Format("{0} {1}", sortExpression, sortDirection);
            }
            QueryData(ucPaging.PageIndex);//点击标题栏-通过表格排序查询,需要重新bind翻页控件
        }


        /// <summary>
        /// Returns a one-row table with the schema of dt and the sum of its qty column. Empty or
        /// null qty values count as 0: rows of 5, empty and 7 give 12. A null dt throws, and the
        /// exception is rethrown.
        /// </summary>
        private DataTable SummaryData(DataTable dt)
        {
            try
            {
                // Clone copies only the columns, so the summary row is the only row in the result.
                DataTable dtcopy = dt.Clone();
                DataRow dr = dtcopy.NewRow();
                dr["qty"] = 0;
                foreach (DataRow row in dt.Rows)
                {
                    dr["qty"] = Convert.ToInt32(dr["qty"].ToString()) + Convert.ToInt32(row["qty"].ToString()==""?"0":row["qty"].ToString());
                }
                 dtcopy.Rows.Add(dr);
                return dtcopy;
            }
            catch (Exception)
            {

                throw;
            }
        }

        #region 绑定机种类型
        protected void BindType()
        {

            try
            {
                ddlEqpType.Items.Clear();
                string sql = @"select distinct matchinetype from zz_whitepmstorage_summary where matchinetype is not null order by matchinetype";
                // Cached under a Session key, then read back as the data source.
                Session["WhiteQCReport:Type"] = DBlayer.ExecuteQuery(sql);

                ddlEqpType.DataSource = (DataTable)Session["WhiteQCReport:Type"];
                ddlEqpType.DataTextField = "matchinetype";
                ddlEqpType.DataValueField = "matchinetype";
                ddlEqpType.DataBind();
                // The "all" item is added after binding, so it appears last; its value "%" makes
                // the SQL filter match every machine type.
                ddlEqpType.Items.Add(new ListItem("==选择全部机种==", "%"));
                ddlEqpType.SelectedValue = "%";

            }
            catch (Exception ex)
            {

                WriteClientMessageForAjax(Master.Page,
                    MessageType.Error, ex.Message);
            }
        }
        #endregion
        #region 绑定班组下拉列表
        public void BindShiftGroup()
        {
            // Unordered distinct shift groups. Unlike BindType, it has no try block, so a query
            // error reaches Page_Load.
            string sql = "SELECT DISTINCT shiftgroup "
            + "FROM zz_whitepmstorage_summary where shiftgroup is not null";
            ddlShiftGroup.DataSource = DBlayer.ExecuteQuery(sql);
            ddlShiftGroup.DataTextField = "shiftgroup";
            ddlShiftGroup.DataValueField = "shiftgroup";
            ddlShiftGroup.DataBind();
            ddlShiftGroup.Items.Add(new ListItem("==选择全部班组==", "%"));
            ddlShiftGroup.SelectedValue = "%";
        }
        #endregion

        /// <summary>
        /// Disables end-hour items below the given start hour: for start "08", the items "00" to
        /// "07" cannot be chosen. Every item value must be an integer string.
        /// </summary>
        protected void ddlStartTime_SelectedIndexChanged(string selectedValue)
        {
            foreach(ListItem li in ddlEndTime.Items)
            {
                if (Convert.ToInt32(li.Value) < Convert.ToInt32(selectedValue))
                    li.Enabled = false;
                else
                    li.Enabled = true;
            }
        }

        protected void GetDate()
        {
            // Turns the validated text into an Oracle date expression, for example to_date('<date>
            // 08:00:00','yyyy/MM/dd hh24:mi:ss'), which SQLDataString puts in the WHERE clause
            // unquoted.
            StartDate = "to_date('" + StartDate + "','yyyy/MM/dd hh24:mi:ss')";
            EndDate = "to_date('" + EndDate + "','yyyy/MM/dd hh24:mi:ss')";
        }
    }
}
