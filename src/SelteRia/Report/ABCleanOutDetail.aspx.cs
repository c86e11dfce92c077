/*
 * Serves a report page that queries a summary table over a time window of at most one day. Results
 * can be narrowed by department, shift and prefix text fields, and are shown in a paged, sortable
 * grid with a row-count footer and Excel export. AJAX events go through UpdatePanel1_AJAXRefresh,
 * which dispatches on the CallbackArgument attribute set at first load. SQLDataString validates
 * the window and builds the query text, and QueryData runs it for one page, caching that page and
 * the full result in session. Sorting and paging requery through BindgvData, while the footer and
 * export read the cached full result.
 */
using System;
using System.Data;
using System.Web;
using System.IO;
using System.Security.Cryptography;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FenrenoExtendion.Common;
using Fenreno.BLL;
using Resources;
using SelteRia.UserControl;


namespace SelteRia.Report
{
    public partial class ABCleanOutDetail : PageBase
    {
        /// <summary>
        /// 总页数
        /// </summary>
        private int TotalPageCount;
        /// <summary>
        /// 总记录数
        /// </summary>
        private int TotalRecordCount;
        /// <summary>
        /// 每页最大记录数
        /// </summary>
        private int pageSize = 15;
        /// <summary>
        /// Replaced by the session's UserID only on first load; a postback builds a new page
        /// instance, so there it keeps this default.
        /// </summary>
        private string userID = "Admin";
        /// <summary>
        /// Page_Load prefixes the page title on every request, so title "X" gives
        /// "XABCleanOutDetail.xls".
        /// </summary>
        private string fileName = "ABCleanOutDetail.xls";

        Fenreno.BLL.RpsManage rpsManage = new RpsManage();

        FenrenoExtendion.Common.DataBaseLayer DBlayer = new FenrenoExtendion.Common.DataBaseLayer();

        /// <summary>
        /// These first hold plain "date hh:mm:ss" text, then, after GetDate, the to_date
        /// expressions spliced into the query.
        /// </summary>
        private string startDate;
        private string endDate;

        string StartDate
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
        string EndDate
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
        /// <summary>
        /// The permission check and title run on every request, while control defaults are set on
        /// first load only.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            checkUserPermission("ABCleanOutDetail.aspx");
            lblFunctionTitle.Text = GetProName("ABCleanOutDetail.aspx");
            fileName = lblFunctionTitle.Text + fileName;
            if (!IsPostBack)
            {
                txtStartDate.Attributes.Add("readonly", "true");
                txtEndDate.Attributes.Add("readonly", "true");
                // Throws NullReferenceException if the session has no UserID entry.
                this.userID = this.Session["UserID"].ToString();

                // Set once; WebControl attributes live in view state, so later postbacks still
                // carry the keys the dispatcher switches on.
                SetControlsCallbackArgument();
                BindDeptName();
                // Dashes become slashes to match the separators in the format mask used by
                // GetDate.
                txtStartDate.Text = DateTime.Now.ToShortDateString().Replace("-", "/");
                txtEndDate.Text = DateTime.Now.ToShortDateString().Replace("-", "/");
            }

        }

        private void SetControlsCallbackArgument()
        {
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
            ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
            txtStartDate.Attributes.Add("CallbackArgument", "txtStartDate");
        }


        /// <summary>
        /// Single entry point for the AJAX-driven controls; the sender decides the action.
        /// </summary>
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl myControl = null;

            // The paging user control is recognised by its runtime type name rather than by an
            // attribute.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                onDataTableMovePaged();
            }
            else
            {
                // Any other sender must be a WebControl, or this cast throws.
                myControl = (WebControl)sender;

                switch (myControl.Attributes["CallbackArgument"])
                {
                    case "ImgBtnQuery":
                        // A new query always starts at the first page.
                        QueryData(0);
                        break;
                    case "ddltopN":
                        ddltopN_SelectedIndexChanged();
                        break;
                    // Does nothing, since paging control events take the branch above.
                    case "ucPaging":
                        break;
                    case "ImgBtn_Hide_show":
                        ShowOrHide();
                        break;
                    case "txtStartDate":
                        // Copying the start date keeps a fresh window within the one-day limit.
                        txtEndDate.Text = txtStartDate.Text;
                        break;
                }
            }
        }

        /// <summary>
        /// 查询,带有分页
        /// </summary>
        /// <param name="pageIndex">页码</param>
        protected void QueryData(int pageIndex)
        {
            try
            {
                // "*" means 10 rows per page.
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                string sqlDataString = SQLDataString();
                // Null means validation failed and a message was already shown.
                if (sqlDataString == null) return;

                // rowFilter holds the order-by clause that BindgvData sets after a sort.
                sqlDataString += rowFilter;

                DataTable dt;
                TotalRecordCount = 0;
                // Returns only the requested page; the total row count comes back through the out
                // parameter.
                dt = rpsManage.QueryLikeCondition(sqlDataString, pageIndex, pageSize, out TotalRecordCount);

                // The unpaged result is cached for the footer count and the export, which runs the
                // query text a second time.
                Session["ABCleanOutDetail:dtTotal"] = rpsManage.ABClearInOutQueryData(sqlDataString);

                // Ceiling division: 31 records at 15 per page give 31/15+1 = 3 pages, while 30
                // give exactly 2.
                TotalPageCount = TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : (TotalRecordCount / pageSize) + 1;
                if (dt != null)
                {
                    //填充记录
                    ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);
                    // Cached so gvData_PageIndexChanging can rebind without querying.
                    this.Session["ABCleanOutDetail:gvData"] = dt;
                    gvData.DataSource = dt;
                    gvData.DataBind();
                }
            }
            catch (Exception ex)
            {
                // Every failure, including an unparseable date, ends in the generic search-failed
                // message.
                WriteClientMessageForAjax(Master.Page, MessageType.Error, SelteRiaFace.SearchFail);
            }
        }

        /// <summary>
        /// 形成SQL字符串,用于数据搜索
        /// </summary>
        /// <returns></returns>
        private string SQLDataString()
        {
            // Both dates are required; the message is sent with the Success type.
            if (txtStartDate.Text.Trim().Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Success, Resources.Message.MustInput, lbstartdate.Text);
                return null;
            }
            if (txtEndDate.Text.Trim().Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Success, Resources.Message.MustInput, lblenddate.Text);
                return null;
            }

           // Start hour 08 gives "08:00:00" and end hour 17 gives "17:59:59", so the whole end
           // hour is included.
           StartDate = txtStartDate.Text.Trim() + " " + ddlStartTime.SelectedValue.Trim() + ":00:00";
            EndDate = txtEndDate.Text.Trim() + " " + ddlEndTime.SelectedValue.Trim() + ":59:59";
            // Unparseable text throws FormatException here, which QueryData catches.
            DateTime dtMinTime = Convert.ToDateTime(StartDate);
            DateTime dtMaxTime = Convert.ToDateTime(EndDate);
            if (dtMaxTime < dtMinTime)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Success, "结束时间不能大于开始时间!");
                return null;
            }
            // With a start of 08:00:00, an end up to 08:00:00 the next day passes, but 08:59:59
            // the next day is rejected.
            if (dtMinTime.AddDays(1) < dtMaxTime)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Success, "查询区间不得大于1天!");
                return null;
            }
            // Must come after the parsing above, because it rewrites both values into to_date
            // expressions.
            GetDate();
            string sqlDatastring;

            // Date bounds are inclusive and the text filters are LIKE prefixes, so empty input
            // matches any non-null value, and rows with a null in a filtered column never match.
            sqlDatastring = @"select t.create_date,t.Shift,t.LOT,t.Att02,t.LOT_1,t.Attribute_11,t.CREATE_USER from ZZ_ABCleanOutDetail_SUMMARY t 
                            where t.create_date>=" + StartDate + " and t.create_date<=" + EndDate + " and t.deptName like '" + EscapeSql(ddlDeptName.SelectedValue) + "%'" + " and t.shift like '" + EscapeSql(ddlShift.SelectedValue) + "%' " +
                              "and t.Att02 like '" + EscapeSql(txtComCode.Text) + "%'" + " and t.LOT_1 like '" + EscapeSql(txtLot1.Text) + "%'" + " and t.CREATE_USER like '" + EscapeSql(txtStockUser.Text) + "%' " + " ";
            return sqlDatastring;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSql(string value)
        {
            // Doubles single quotes, so o'x becomes o''x; null stays null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 重新排序和分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Pages through the cached page table in session without querying again.
            gvData.PageIndex = e.NewPageIndex;
            gvData.DataSource = (DataTable)this.Session["ABCleanOutDetail:gvData"];
            gvData.DataBind();
        }

        /// <summary>
        /// 分页
        /// </summary>
        private void onDataTableMovePaged()
        {
            try
            {


                // Same "*" to 10 mapping as QueryData, before requerying at the paging control's
                // page.
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                BindgvData();

            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(this.Page, MessageType.Error, ex.Message);
            }

        }

        /// <summary>
        /// Gridview 显示行时,设置行属性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                DataControlRowType rowType = e.Row.RowType;
                if (rowType != DataControlRowType.DataRow)
                {
                    return;
                }
                else
                {
                    // gvData_RowDataBound later adds attributes with the same names to data rows.
                    e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                    e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
                }
            }
            catch (Exception ex)
            {
                WriteClientMessage(this.Page, MessageType.Error, ex.Message);
            }
        }

        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Saves the current background in the client variable aa and restores it on
                // mouseout.
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
            }
            if (e.Row.RowType == DataControlRowType.Footer)
            {
                // The footer counts the cached full result, not the current page, so it needs
                // QueryData to have run first.
                DataTable dt = SummaryData((DataTable)this.Session["ABCleanOutDetail:dtTotal"]);

                e.Row.Cells[0].Text = SelteRiaFace.Summary;
                // The count is formatted with group separators, so 1234 shows as "1,234" under an
                // en-US style culture.
                e.Row.Cells[1].Text = string.Format("{0:N0}", Convert.ToDecimal(dt.Rows[0]["Attribute_11"].ToString()));

            }
        }

        /// <summary>
        /// 显示记录集为excel电子表格，并下载文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            try
            {
                string returnMessage = "";
                GridView gv = this.gvData;
                // Paging is turned off and the full cached result is bound, so the export holds
                // every row rather than one page.
                gv.AllowPaging = false;
                gv.DataSource = (DataTable)this.Session["ABCleanOutDetail:dtTotal"];
                gv.DataBind();
                // SaveToExcel writes into this response; both outcomes are reported with the
                // Success type.
                if (ExcelUtil.SaveToExcel(fileName, gv, this.Response, out returnMessage))
                    WriteClientMessageForAjax(Master.Page, MessageType.Success, SelteRiaFace.ExportSuccess);
                else
                    WriteClientMessageForAjax(Master.Page, MessageType.Success, SelteRiaFace.ExportFail);

            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// 删除临时文件
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="userID"></param>
        private static void DeleteFolder(string dir, string userID)
        {
            // Deletes the files in dir whose full path contains userID; subdirectories fail
            // File.Exists and are left alone.
            try
            {
                string[] strArr = System.IO.Directory.GetFileSystemEntries(dir);
                for (int i = 0; i < strArr.Length; i++)
                {
                    string strName = strArr[i];
                    // Plain substring match on the whole path, not only on the file name.
                    if (!strName.Contains(userID))
                        continue;
                    if (File.Exists(strName))
                    {
                        FileInfo fInfo = new FileInfo(strName);
                        if (fInfo.Attributes.ToString().IndexOf("Readonly") != 1)
                        {
                            fInfo.Attributes = FileAttributes.Normal;
                        }
                        File.Delete(strName);
                    }
                }
            }
            catch (Exception ex)
            {

                // Rethrows with the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// 记录数发生变化
        /// </summary>
        protected void ddltopN_SelectedIndexChanged()
        {
            // With "*" the grid and page sizes are left as they are, and QueryData then uses 10.
            if (ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                pageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }
            QueryData(0);

        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string sortExpression = e.SortExpression;
            string sortDirection = "ASC";//排序方向

            // Clicking the same column again toggles ASC and DESC, while a new column starts at
            // ASC.
            if (sortExpression == gvData.Attributes["SortExpression"])
            {
                // SortDirection is set together with SortExpression below, so it exists whenever
                // the expressions match.
                sortDirection = (gvData.Attributes["SortDirection"].ToString() == sortDirection) ? "DESC" : "ASC";
            }
            gvData.Attributes["SortExpression"] = sortExpression;
            gvData.Attributes["SortDirection"] = sortDirection;

            BindgvData();
        }

        private void BindgvData()
        {
            string sortExpression = gvData.Attributes["SortExpression"];
            string sortDirection = gvData.Attributes["SortDirection"];
            if (!(string.IsNullOrEmpty(sortExpression) || string.IsNullOrEmpty(sortDirection)))
            {
                // Produces text such as " order by LOT ASC", which QueryData appends to the query.
                rowFilter = @" order by " + string.Format(@"{0} {1}", sortExpression, sortDirection);
            }

            // Requeries at the paging control's current page with the new order.
            QueryData(ucPaging.PageIndex);
        }

        protected void BindDeptName()
        {
            try
            {
                ddlDeptName.Items.Clear();
                // Distinct non-null department names, sorted.
                string strSql = @"select  p.deptName 
                        from ZZ_ABCleanOutDetail_SUMMARY p where p.deptName is not null group by p.deptName  order by  p.deptName ";

                Session["ABCleanOutDetail:deptName"] = DBlayer.ExecuteQuery(strSql);
                ddlDeptName.DataSource = (DataTable)this.Session["ABCleanOutDetail:deptName"];
                ddlDeptName.DataTextField = "deptName";
                ddlDeptName.DataValueField = "deptName";
                ddlDeptName.DataBind();
                // The "all" item, value "%", is appended last and preselected, which makes the
                // department filter LIKE '%%'.
                ddlDeptName.Items.Add(new ListItem("==选择全部==", "%"));
                ddlDeptName.SelectedValue = "%";
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Disables end hours earlier than the chosen start hour; every item value must parse as an
        /// integer.
        /// </summary>
        protected void ddlStartTime_SelectedIndexChanged(string selectedValue)
        {
            foreach (ListItem myItem in ddlEndTime.Items)
            {

                if (Convert.ToInt32(myItem.Value) >= Convert.ToInt32(selectedValue))
                    myItem.Enabled = true;
                else
                    myItem.Enabled = false;

            }
        }

        protected void GetDate()
        {
            // hh24 reads 24-hour times, so "17:59:59" parses; the result is SQL text, no longer a
            // plain date string.
            StartDate = "to_date('" + StartDate + "','yyyy/MM/dd hh24:mi:ss')";
            EndDate = "to_date('" + EndDate + "','yyyy/MM/dd hh24:mi:ss')";
        }

        private System.Data.DataTable SummaryData(DataTable dt)
        {
            try
            {
                // Clone copies only the schema, and the one new row carries the full result's row
                // count in Attribute_11, so 42 rows give "42".
                DataTable dtSum = dt.Clone();
                DataRow dRow = dtSum.NewRow();
                dRow["Attribute_11"] = 0;


                dRow["Attribute_11"] = dt.Rows.Count.ToString();

                dtSum.Rows.Add(dRow);

                return dtSum;
            }
            catch (Exception ex)
            {

                // Rethrows with the original stack trace.
                throw;
            }
        }


    }
}
