/*
 * Shows a paged, sortable report of summed quantities from zz_blackstoragee04g05_summary for a
 * time window of at most one day. On the first load the page fills the filter drop-downs from
 * distinct column values and sets both dates to today. AJAX refreshes are routed by each sender's
 * CallbackArgument attribute. For each query, SQLDataString validates the window and builds the
 * Oracle SQL text, and QueryData fetches one page through RpsManage. QueryData stores that page
 * and the full unpaged result in session; the full result feeds the footer total and the Excel
 * export. Sorting keeps the column and direction in grid attributes, and BindgvData turns them
 * into the order-by text appended through rowFilter.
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
using SelteRia.UserControl;
using Fenreno.BLL;
using System.IO;
using FenrenoExtendion.Common;

namespace SelteRia.Report
{
    public partial class BlackStorageE04G05 : Fenreno.BLL.PageBase
    {
        RpsManage rpsManage = new RpsManage();
        FenrenoExtendion.Common.DataBaseLayer DBlayer = new FenrenoExtendion.Common.DataBaseLayer();
        /// <summary>
        /// Grid source for this request; QueryData clears it and merges in only the fetched page.
        /// </summary>
        DataTable dv = new DataTable();

        /// <summary>
        /// Overwritten from ddltopN before each query, with "*" mapping to 10.
        /// </summary>
        private int pageSize = 15;
        /// <summary>
        /// Replaced with the session UserID only on the first load; because the page object is
        /// rebuilt each request, postbacks see "Admin" again.
        /// </summary>
        private string userID = "Admin";
        private string fileName = "BlackStorageE04G05.xls";

        /// <summary>
        /// Holds the "date hh:00:00" text first, then, after GetDate, the to_date(...) expression
        /// that is spliced into the SQL.
        /// </summary>
        private string _startDate;
        private string _endDate;

        private string StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        private string EndDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }

        #region 【Page Event】

        /// <summary>
        /// Recomputed for each query and passed to the pager; neither value is kept between
        /// requests.
        /// </summary>
        private int TotalPageCount;
        private int TotalRecordCount;

        /// <summary>
        /// The permission check and title run on every request, while the controls are initialized
        /// only on the first load so that postbacks keep the user's filter choices.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            checkUserPermission("BlackStorageE04G05.aspx");
            lblFunctionTitle.Text = GetProName("BlackStorageE04G05.aspx");
            if (!IsPostBack)
            {
                InitControl();
            }
        }

        /// <summary>
        /// 设置需要往后台发送的控件
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            // UpdatePanel1_AJAXRefresh switches on the CallbackArgument value, which is set here
            // to each control's own ID.
            ImgBtnQuery.Attributes.Add("CallbackArgument", ImgBtnQuery.ID);
            ddltopN.Attributes.Add("CallbackArgument", ddltopN.ID);
            ImgBtnQuery.Attributes.Add("CallbackArgument", ImgBtnQuery.ID);
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", ImgBtn_Hide_show.ID);
            txtStartDate.Attributes.Add("CallbackArgument", txtStartDate.ID);
            ucPaging.Attributes.Add("CallbackArgument", ucPaging.ID);




        }

        /// <summary>
        /// 实时刷新部分
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void UpdatePanel1_AJAXRefresh(object sender, System.EventArgs e)
        {
            WebControl tmpWebControl = null;

            // The paging user control is recognized by its runtime type name; every other sender
            // is cast to WebControl, so a sender of any other type throws InvalidCastException
            // here.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                onDataTableMovePaged();
            }
            else
            {
                tmpWebControl = (WebControl)sender;
                switch (tmpWebControl.Attributes["CallbackArgument"])
                {
                    case "ImgBtnQuery":
                        // A new query always starts from the first page.
                        QueryData(0);
                        break;
                    case "ddltopN":
                        ddltopN_SelectedIndexChanged();
                        break;
                    case "ucPaging":
                        // Paging is already handled by the type check above, so nothing happens
                        // here.
                        break;
                    case "ImgBtn_Hide_show":
                        ShowOrHide();
                        break;
                    case "txtStartDate":
                        // Picking a start date copies it to the end date, which keeps the default
                        // window inside one day.
                        txtEndDate.Text = txtStartDate.Text;
                        break;
                }
            }
        }
        #endregion

        #region 【Query】

        /// <summary>
        /// @page index 跳转点击数,pagesize 显示数。
        /// 查询包装直出结果
        /// </summary>
        protected void QueryData(int pageIndex)
        {
            try
            {

                // Clearing first means the merge below leaves only this page in the grid.
                dv.Clear();
                // For example, "50" gives a page size of 50, and "*" gives 10.
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                string sqlDataString = SQLDataString();
                // A null result means validation failed and a warning was already sent; otherwise
                // rowFilter (the " order by ..." text from BindgvData) is appended.
                if (sqlDataString == null)
                    return;
                else
                    sqlDataString = sqlDataString + rowFilter;
                TotalRecordCount = 0;
                // Returns only the requested page and reports the full row count through the out
                // parameter.
                DataTable dt = rpsManage.QueryLikeCondition(sqlDataString, pageIndex, pageSize, out TotalRecordCount);
                // The full unpaged result is kept for the footer total and for the Excel export.
                Session["BlackStorageE04G05:dtTotal"] = rpsManage.ABClearInOutQueryData(sqlDataString);
                // This is a ceiling division: 31 records at 15 per page gives 2 remainder 1, so 3
                // pages, while 30 records gives exactly 2.
                TotalPageCount = TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : (TotalRecordCount / pageSize) + 1;
                ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);
                if (dt != null)
                {
                    ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);
                    // gvData_PageIndexChanging rebinds from this stored page without querying
                    // again.
                    Session["BlackStorageE04G05:gvData"] = dt;
                    dv.Merge(dt);
                    gvData.DataSource = dv;
                    gvData.DataBind();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including unparsable dates, is reported with a generic message, and
                // the exception text is dropped.
                WriteClientMessageForAjax(this.Master.Page, MessageType.Error, Resources.SelteRiaFace.SearchFail);
            }
        }
        private string SQLDataString()
        {
            // Both dates are required; a missing one produces a MustInput warning naming its
            // label, and null is returned.
            if (txtStartDate.Text.Trim().Length == 0)
            {
                WriteClientMessageForAjax(this.Master.Page, MessageType.Warning, Resources.Message.MustInput, lbstartdate.Text);
                return null;
            }
            if (txtEndDate.Text.Trim().Length == 0)
            {
                WriteClientMessageForAjax(this.Master.Page, MessageType.Warning, Resources.Message.MustInput, lblenddate.Text);
                return null;
            }
            // The window covers whole hours: a start hour of "08" becomes "08:00:00", and an end
            // hour of "09" becomes "09:59:59".
            StartDate = txtStartDate.Text.Trim() + " " + ddlStartTime.SelectedValue.Trim() + ":00:00";
            EndDate = txtEndDate.Text.Trim() + " " + ddlEndTime.SelectedValue.Trim() + ":59:59";
            // Parsing follows the current culture; text that cannot be parsed throws, and
            // QueryData's catch handles it.
            DateTime start = Convert.ToDateTime(StartDate);
            DateTime end = Convert.ToDateTime(EndDate);
            if (end < start)
            {
                WriteClientMessageForAjax(this.Master.Page, MessageType.Warning, "结束时间不能大于开始时间!");
                return null;
            }
            // A start of 08:00:00 with an end of 08:59:59 the next day is rejected, while 07:59:59
            // the next day is allowed.
            if (start.AddDays(1) < end)
            {
                WriteClientMessageForAjax(this.Master.Page, MessageType.Warning, "查询区间不能大于1天!");
                return null;
            }

            // Must run after the parsing above, because it rewrites StartDate and EndDate into
            // to_date(...) SQL expressions.
            GetDate();
            // Drop-downs default to "%", which matches anything. Quotes are doubled inside each
            // literal. The part number is matched as a prefix, the mould text as a substring and
            // the storage value as a suffix. GROUP BY sums qty per key.
            string strSql = @"Select to_char(Create_date,'yyyy/MM/dd') Dday,to_char(Create_date,'hh24:Mi:ss') DTime, hour_value,black_pm gtype, shift, deptname, blacke_no, black_pm, black_type, black_lh, mtype,OLD_OPERATION,sum(qty) qty
                      from zz_blackstoragee04g05_summary where create_date >= " + StartDate + " and create_date <= " + EndDate + " " +
              @"
                            and deptname like '" + ddlShiftGroup.SelectedValue.Replace("'", "''") + "'" +
              @"
                            and black_pm like '" + ddlBlackPartName.SelectedValue.Replace("'", "''") + "'" +
              @"
                            and black_type like '" + ddlBlackPartType.SelectedValue.Replace("'", "''") + "'" +
              @"
                            and black_lh like '" + txtBlackPartNo.Text.Trim().Replace("'", "''") + "%' " +
              @"
                            and mtype like '%" + txtMouldAndCavityNo.Text.Replace("'", "''") + "%'" +
              @"
                            and OLD_OPERATION LIKE '%" + ddlStorageNo.SelectedValue.Replace("'", "''") + "' group by to_char(Create_date,'yyyy/MM/dd') ,to_char(Create_date,'hh24:Mi:ss')  ,hour_value,black_pm, shift, deptname, blacke_no, black_type, black_lh, mtype,OLD_OPERATION";

            return strSql;
        }

        /// <summary>
        /// 第一页 forward click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvData_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
        {
            // Rebinds from the session page table without touching the database.
            gvData.PageIndex = e.NewPageIndex;
            gvData.DataSource = (DataTable)Session["BlackStorageE04G05:gvData"];
            gvData.DataBind();
        }


        /// <summary>
        /// @uc 换下頁 换上頁 click
        /// </summary>
        private void onDataTableMovePaged()
        {
            try
            {
                // Recomputes the page size, then reloads the pager's current page with any stored
                // sort.
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);

                BindgvData();
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(this.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// @gv bind RowCreated布數據事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                // Only data rows get the hover hooks that call the client functions SetNewStyle
                // and SetOldStyle.
                DataControlRowType type = e.Row.RowType;
                if (type != DataControlRowType.DataRow)
                {
                    return;
                }
                e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
            }
            catch (Exception ex)
            {
                WriteClientMessage(this.Page,MessageType.Error, ex.Message);
            }
        }

        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Saves the row's color in the client variable aa before highlighting, so mouseout
                // can restore it.
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");

                // Column 9 holds qty, formatted with group separators and no decimals (12345
                // becomes "12,345" in an en-US culture); text that does not parse as a decimal
                // throws here.
                e.Row.Cells[9].Text = string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[9].Text));
            }
            else if (e.Row.RowType == DataControlRowType.Footer)
            {
                // The footer total covers the whole session result, not just the page, so it
                // depends on QueryData having run first.
                DataTable dt = SummaryData((DataTable)Session["BlackStorageE04G05:dtTotal"]);
                e.Row.Cells[0].Text = Resources.SelteRiaFace.Summary;
                e.Row.Cells[9].Text = string.Format("{0:N0}", Convert.ToDecimal(dt.Rows[0]["qty"].ToString()));
            }
        }

        /// <summary>
        /// @Btn click 匯出Excel文檔。 未加權限
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            try
            {
                string message = "";
                GridView gvData = this.gvData;
                // Paging is switched off and the full session result is bound so that the export
                // contains every row of the last query.
                gvData.AllowPaging = false;
                gvData.DataSource = (DataTable)Session["BlackStorageE04G05:dtTotal"];
                gvData.DataBind();
                if (Fenreno.BLL.ExcelUtil.SaveToExcel(fileName, gvData, Response, out message))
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
        /// 删除文件夹中路径包含用户ID的文件
        /// </summary>
        /// <param name="dir">目录全路径</param>
        private static void DeleteFolder(string dir, string userID)
        {
            // Removes only files, not subdirectories, and rethrows any I/O error to the caller.
            try
            {
                //getFileSystemEntries()返回目录和文件
                foreach (string d in Directory.GetFileSystemEntries(dir))
                {
                    // The check is a substring match on the whole path, including the directory
                    // part.
                    if (!d.Contains(userID))
                    {
                        continue;
                    }
                    if (File.Exists(d))
                    {
                        FileInfo fi = new FileInfo(d);
                        if (fi.Attributes.ToString().IndexOf("Readonly") != 1)
                        {
                            fi.Attributes = FileAttributes.Normal;
                        }
                        File.Delete(d); //直接删除目录中的文件
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// @ddl  top値 selectedChanged時限定最大資料筆數。 
        /// 
        /// </summary>
        protected void ddltopN_SelectedIndexChanged()
        {
            // "*" leaves both sizes unchanged here, and QueryData then uses 10.
            if (ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                pageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }
            this.Page.Focus();
            QueryData(0);
        }

        /// <summary>
        /// @gv 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {

            string sortExpression = e.SortExpression;
            string sortDirection = "ASC";
            // Clicking the same column again toggles ASC and DESC, and a new column starts at ASC.
            // The values live in the grid's attributes, which persist in view state across
            // postbacks.
            if (sortExpression == gvData.Attributes["SortExpression"])
            {
                sortDirection = gvData.Attributes["SortDirection"].ToString() == sortDirection ? "DESC" : "ASC";
            }

            gvData.Attributes["SortExpression"] = sortExpression;
            gvData.Attributes["SortDirection"] = sortDirection;
            BindgvData();

        }
        /// <summary>
        /// @建立用于绑定到 ASP.NET 服务器控件的数据源。 Order By 绑定资料
        /// 
        /// </summary>
        private void BindgvData()
        {
            // If either value is missing, rowFilter is left as it is; otherwise it becomes, for
            // example, " order by qty DESC".
            string sortExpression = gvData.Attributes["SortExpression"];
            string sortDirection = gvData.Attributes["SortDirection"];
            if (string.IsNullOrEmpty(sortExpression) || string.IsNullOrEmpty(sortDirection))
            { }
            else
            {
                rowFilter = " order by " + String.Format("{0} {1}", sortExpression, sortDirection);
            }
            // Requeries at the pager's current index so that sorting keeps the current page.
            QueryData(ucPaging.PageIndex);//显示資料
        }

        private DataTable SummaryData(DataTable dt)
        {
            try
            {
                // Clone copies only the schema. A single row starts at qty 0 and adds each row's
                // qty, with empty text counted as 0, so 3, "" and 5 give 8. Non-integer text
                // throws.
                DataTable dtZero = dt.Clone();
                DataRow newRow = dtZero.NewRow();

                newRow["qty"] = 0;

                foreach (DataRow dr in dt.Rows)
                {
                    newRow["qty"] = Convert.ToInt32(newRow["qty"].ToString()) + Convert.ToInt32(dr["qty"].ToString() == "" ? "0" : dr["qty"].ToString());
                }
                dtZero.Rows.Add(newRow);
                return dtZero;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// @绑定机种下拉清单
        /// </summary>
        protected void BindType()
        {
            try
            {
                // Clearing prevents duplicate items on rebind. The "%" all-types item is appended
                // last and selected.
                this.ddlEqpType.Items.Clear();
                string strSQL = "select distinct black_pm from zz_blackstoragee04g05_summary where black_pm is not null";

                Session["BlackStorageE04G05:Type"] = DBlayer.ExecuteQuery(strSQL);
                ddlEqpType.DataSource = (DataTable)Session["BlackStorageE04G05:Type"];
                ddlEqpType.DataTextField = "black_pm";
                ddlEqpType.DataValueField = "black_pm";
                ddlEqpType.DataBind();
                ddlEqpType.Items.Add(new ListItem("==选择全部机种==", "%"));
                ddlEqpType.SelectedValue = "%";
            }
            catch (Exception err)
            {
                WriteClientMessageForAjax(this.Master.Page, MessageType.Error, err.Message);

            }
        }

        protected void ddlStartTime_SelectedIndexChanged(string selectedValue)
        {
            // End hours earlier than the selected start hour are disabled; a start of 10 disables
            // 08 but keeps 10 enabled. Every value must be integer text.
            foreach (ListItem op in this.ddlEndTime.Items)
            {
                if (Convert.ToInt32(op.Value) >= Convert.ToInt32(selectedValue)) op.Enabled = true;
                else op.Enabled = false;
            }
        }

        protected void GetDate()
        {
            // Wraps the text in an Oracle to_date call whose mask expects yyyy/MM/dd hh24:mi:ss,
            // so the date boxes must use slashes.
            StartDate = "to_date('" + StartDate + "','yyyy/MM/dd hh24:mi:ss')";
            EndDate = "to_date('" + EndDate + "','yyyy/MM/dd hh24:mi:ss')";
        }

        #endregion

        #region 【Internal Function】

        /// <summary>
        /// The date boxes are made read-only so that dates come from the calendar extenders.
        /// Session["UserID"] must exist, or this throws. Today's short date has "-" replaced with
        /// "/" to fit the to_date mask.
        /// </summary>
        public void InitControl()
        {
            BindBlackPM();
            BindShiftGroup();
            BindBlackTYPE();
            txtStartDate.Attributes.Add("readonly", "true");
            txtEndDate.Attributes.Add("readonly", "true");
            userID = Session["UserID"].ToString();
            SetControlsCallbackArgument();
            BindType();
            txtStartDate.Text = System.DateTime.Now.ToShortDateString().Replace("-", "/");

            txtEndDate.Text = System.DateTime.Now.ToShortDateString().Replace("-", "/");
        }

        /// <summary>
        /// Each filter list is bound to distinct column values, plus a trailing "%" item that is
        /// selected by default and matches every row in the LIKE clause.
        /// </summary>
        public void BindShiftGroup()
        {
            string sql = "SELECT DISTINCT DEPTNAME FROM ZZ_BLACKSTORAGEE04G05_SUMMARy";
            ddlShiftGroup.DataSource = DBlayer.ExecuteQuery(sql); ;
            ddlShiftGroup.DataTextField = "DEPTNAME";
            ddlShiftGroup.DataValueField = "DEPTNAME";
            ddlShiftGroup.DataBind();
            ddlShiftGroup.Items.Add(new ListItem("==选择全部班组==", "%"));
            ddlShiftGroup.SelectedValue = "%";
        }

        public void BindBlackPM()
        {
            // Supplies the part-name filter matched against black_pm.
            string sql = "SELECT DISTINCT BLACK_PM FROM ZZ_BLACKSTORAGEE04G05_SUMMARy";
            ddlBlackPartName.DataSource = DBlayer.ExecuteQuery(sql); ;
            ddlBlackPartName.DataTextField = "BLACK_PM";
            ddlBlackPartName.DataValueField = "BLACK_PM";
            ddlBlackPartName.DataBind();
            ddlBlackPartName.Items.Add(new ListItem("==选择全部品名==", "%"));
            ddlBlackPartName.SelectedValue = "%";
        }

        public void BindBlackTYPE()
        {
            // Supplies the type filter matched against black_type.
            string sql = "SELECT DISTINCT BLACK_TYPE FROM ZZ_BLACKSTORAGEE04G05_SUMMARy";
            ddlBlackPartType.DataSource = DBlayer.ExecuteQuery(sql); ;
            ddlBlackPartType.DataTextField = "BLACK_TYPE";
            ddlBlackPartType.DataValueField = "BLACK_TYPE";
            ddlBlackPartType.DataBind();
            ddlBlackPartType.Items.Add(new ListItem("==选择全部类别==", "%"));
            ddlBlackPartType.SelectedValue = "%";
        }

        #endregion


    }
}
