/*
 * Lists lock-finish records from zz_lvlockfinish_summary for one day, filtered by machine type,
 * lot, employee, shift group, shift and customer, with a quantity total in the grid footer. On
 * first load the two drop-downs are filled from distinct table values, and each gets a "%" item
 * that matches anything. UpdatePanel1_AJAXRefresh routes tagged controls to QueryData, which
 * builds LIKE filters in SQLDataString. QueryData caches the current page and the full result in
 * Session. The footer and the Excel export read that full result, and sorting reruns the query
 * through BindgvData at the pager's index.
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
    public partial class LVLockFinishDetail : PageBase
    {
        /// <summary>
        /// Filled by QueryData and passed to the pager.
        /// </summary>
        private int TotalPageCount;
        private int TotalRecordCount;
        /// <summary>
        /// Overwritten from ddltopN before each query; "*" gives 10.
        /// </summary>
        private int pageSize = 15;
        private string userID = "Admin";
        private string fileName = "LVLockFinishDetail.xls";
        private RpsManage rpsManage = new RpsManage();
        private DataBaseLayer DBlayer = new DataBaseLayer();

        /// <summary>
        /// The grid's data source; cleared and refilled from the current page on each query.
        /// </summary>
        DataTable dv = new DataTable();

        /// <summary>
        /// Permission and title are set on every request. The filters are bound only on the first
        /// GET, so the user's selections survive postbacks.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            checkUserPermission("LVLockFinishDetail.aspx");
            lblFunctionTitle.Text = GetProName("LVLockFinishDetail.aspx");

            if (!IsPostBack)
            {
                // Read-only, so the date comes from the calendar extender.
                txtStartDate.Attributes.Add("readonly", "true");
                userID = Session["UserID"].ToString();
                SetControlsCallbackArgument();
                // Must run before any query, since SQLDataString reads both drop-downs.
                BindType();
                BindShiftGroup();
                txtStartDate.Text = DateTime.Now.ToShortDateString().Replace("-", "/");
               
            }
        }


        /// <summary>
        /// Gives each control the key UpdatePanel1_AJAXRefresh switches on.
        /// </summary>
        private void SetControlsCallbackArgument()
        {

            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddltopN.Attributes.Add("CallbackArgument", "ddltopN");

            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
            ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
        }

        /// <summary>
        /// The pager is matched by its runtime type name. Other senders are read as WebControls,
        /// and an unmatched key does nothing.
        /// </summary>
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl WebCtrl = null;
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                //点击每页展示行数后，翻页
                var PagingSender = (UserControl.GridPagingControl)sender;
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
                        case "ImgBtn_Hide_show":
                            ShowOrHide();
                            break;
                        // Pager events never reach this switch, so the key needs no action.
                        case "ucPaging":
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
                // Clearing first stops rows of a previous page from mixing with the new one.
                dv.Clear();

                //获取条件
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                string sqlstr = SQLDataString();

                // Null means the missing-date alert is already shown.
                if (sqlstr == null) return;

                // Adds the " order by ..." clause from a sort, if one was chosen.
                sqlstr += rowFilter;

                int TotalRecordCount = 0;

                // Fetches only pageIndex's rows and the total count, which goes into the local
                // variable.
                DataTable myResult = rpsManage.QueryLikeCondition(sqlstr, pageIndex, pageSize, out TotalRecordCount);


                // The unpaged result, read later by the footer total and by the export.
                Session["LVLockFinishDetail:dtTotal"] = rpsManage.ABClearInOutQueryData(sqlstr);

                //总页数计算
                this.TotalPageCount = ((TotalRecordCount % pageSize == 0) ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1);

                if (myResult != null)
                {
                    // Page count rounds up: 16 rows at 15 per page give 15 + 1, so 2 pages.
                    ucPaging.BindUI(gvData.ID, myResult, pageIndex, TotalRecordCount, TotalPageCount);

                    // Cached for gvData_PageIndexChanging.
                    Session["LVLockFinishDetail:gvData"] = myResult;
                    dv.Merge(myResult);
                    gvData.DataSource = dv;
                    gvData.DataBind();
                }
            }
            catch (Exception)
            {
                // Any exception, including an unparsable date, ends in the same search-failed
                // message.
                WriteClientMessageForAjax(Master.Page, MessageType.Error, Resources.SelteRiaFace.SearchFail);
            }
        }


        /// <summary>
        /// 查询条件
        /// </summary>
        private string SQLDataString()
        {
            if (txtStartDate.Text.Trim().Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Alert, Resources.Message.MustInput, lbstartdate.Text);
                return null;
            }

            // Reduced to digits, e.g. a date becomes an eight-digit yyyyMMdd prefix. The query
            // then matches sdate values that start with it, whatever follows.
            string startDate =  Convert.ToDateTime(txtStartDate.Text.Trim()).ToString("yyyyMMdd");

            // Every text filter is wrapped in %...%, so an empty box or a "%" selection matches
            // any non-null value. Rows whose column is NULL never satisfy LIKE, so those are
            // dropped even when "all" is chosen.
            string sql = @"select lot, create_user, to_char(create_date,'hh24:mi:ss') as create_date, to_char(create_date,'yyyy/MM/dd') day, 
                    shift, mtype, customer, qty, period_endtime, shiftgroup                     
                    from zz_lvlockfinish_summary t
                    where t.sdate like '" + startDate + "%' and t.mtype like '%" +
                EscapeSql(ddlMachineType.SelectedValue) + @"%' and t.lot like '%" +
                 EscapeSql(txtDCPiao.Text.Trim()) + "%' and t.create_user like '%" + EscapeSql(txtEmpNo.Text.Trim()) +
                 "%' and t.shiftgroup like '%" + EscapeSql(ddlShiftGroup.SelectedItem.Value) +
                 "%' and t.shift like '%" + EscapeSql(ddlShift.SelectedItem.Value) +
                 "%' and t.customer like '%" + EscapeSql(txtCustomer.Text.Trim()) + "%'";

            return sql;
        }

        /// <summary>
        /// Doubles single quotes so a value stays inside its SQL literal, e.g. O'Neil becomes
        /// O''Neil. Null is returned unchanged.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }



        /// <summary>
        /// Pages through the cached current page with the grid's own paging, without querying
        /// again.
        /// </summary>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvData.PageIndex = e.NewPageIndex;
            gvData.DataSource = (DataTable)Session["LVLockFinishDetail:gvData"];
            gvData.DataBind();
        }

        /// <summary>
        /// Pager callback: refreshes the page size, then requeries at the pager's index with the
        /// current sort.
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
        /// Hover hooks are added to data rows only.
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
                // Whatever is in the cell at index 5 is read as a decimal and shown with no
                // decimals, so 1234.6 becomes "1,235" in a comma-grouping culture.
                e.Row.Cells[5].Text = String.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[5].Text));
            }
            else if (e.Row.RowType == DataControlRowType.Footer)
            {
                // Depends on the full result QueryData stored in Session.
                DataTable myResult = SummaryData((DataTable)Session["LVLockFinishDetail:dtTotal"]);
                // Shows the Qty total that SummaryData computes over the whole result, not just
                // the visible page.
                e.Row.Cells[5].Text = String.Format("{0:N0}", Convert.ToDecimal(myResult.Rows[0]["Qty"].ToString()));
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

                // The same object as gvData, so the page grid is unpaged and bound to the full
                // result during export.
                GridView gvToExport = gvData;

                gvToExport.AllowPaging = false;
                gvToExport.DataSource = (DataTable)Session["LVLockFinishDetail:dtTotal"];
                gvToExport.DataBind();

                // Writes the grid into the Response as fileName; the result picks the success or
                // failure alert.
                if (ExcelUtil.SaveToExcel(fileName, gvToExport, Response, out strMessage))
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
                // Returns files and subfolders alike.
                string[] files = Directory.GetFileSystemEntries(dir);
                foreach (string file in files)
                {
                    // Skips entries whose path does not contain userID.
                    if (!file.Contains(userID))
                        continue;

                    // Subfolders fail this check and are not removed.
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
                throw;
            }
        }


        /// <summary>
        /// 改变每页显示行数，执行查询
        /// </summary>
        protected void ddltopN_SelectedIndexChanged()
        {
            // With "*" the grid's PageSize is left alone, and QueryData pages by 10.
            if (ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                pageSize = Convert.ToInt32(ddltopN.SelectedValue);

            }
            this.Page.Focus();
            // A changed page size restarts at page 0.
            QueryData(0);
        }

        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string sortExpression = e.SortExpression;

            string directionString = "ASC";


            // The same column again flips the direction; any other column resets it to ASC.
            if (sortExpression == gvData.Attributes["SortExpression"])
            {
                directionString = (gvData.Attributes["SortDirection"].ToString() == directionString) ? "DESC" : "ASC";
            }

            // Stored on the grid so BindgvData can rebuild the clause.
            gvData.Attributes["SortExpression"] = sortExpression;
            gvData.Attributes["SortDirection"] = directionString;

            BindgvData();
        }

        private void BindgvData()
        {
            string SortExpression = gvData.Attributes["SortExpression"];
            string SortDirection = gvData.Attributes["SortDirection"];
            // Only a complete column-and-direction pair produces a clause, e.g. " order by qty
            // ASC".
            if (!(string.IsNullOrEmpty(SortExpression) || string.IsNullOrEmpty(SortDirection)))
            {
                rowFilter = " order by " + string.Format("{0} {1}", SortExpression, SortDirection);
            }

            // Requeries at the pager's current page so sorting keeps the user's place.
            QueryData(ucPaging.PageIndex);
        }


        /// <summary>
        /// 统计
        /// </summary>
        private DataTable SummaryData(DataTable dt)
        {
            try
            {
                // Schema-only copy; the single summary row is added below.
                DataTable NewDataTable = dt.Clone();

                DataRow dr = NewDataTable.NewRow();
                dr["Qty"] = 0;

                foreach (DataRow dtRow in dt.Rows)
                {
                    // Adds up Qty, counting empty or NULL (whose text is "") as 0: 3, NULL and 5
                    // give 8. A non-integer text throws and is rethrown.
                    dr["Qty"] = System.Convert.ToInt32(dr["Qty"].ToString()) + (System.Convert.ToInt32(dtRow["Qty"].ToString() == "" ? "0" : dtRow["Qty"].ToString()));
                }

                NewDataTable.Rows.Add(dr);

                return NewDataTable;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Fills the machine-type list from distinct non-null MType values and caches the table in
        /// Session.
        /// </summary>
        protected void BindType()
        {
            try
            {
                ddlMachineType.Items.Clear();
                string sql = @"select  distinct p.MType 
                        from zz_lvlockfinish_summary p where p.MType is not null";
                Session["LVLockFinishDetail:Type"] = DBlayer.ExecuteQuery(sql);
                ddlMachineType.DataSource = (DataTable)Session["LVLockFinishDetail:Type"];
                ddlMachineType.DataTextField = "MType";
                ddlMachineType.DataValueField = "MType";
                ddlMachineType.DataBind();
                // Appended last and selected, so the first query matches every machine type.
                ddlMachineType.Items.Add(new ListItem("==选择全部机种==", "%"));
                ddlMachineType.SelectedValue = "%";
            }
            catch (System.Exception ex)
            {
                // On failure the list stays cleared and the error is shown; the page continues.
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
                return;
            }
        }

        /// <summary>
        /// Same pattern for shift groups: distinct non-null values plus a selected "%" item meaning
        /// all. It has no exception handling of its own.
        /// </summary>
        public void BindShiftGroup()
        {
            string sql = "SELECT DISTINCT shiftgroup FROM zz_lvlockfinish_summary where shiftgroup is not null";
            ddlShiftGroup.DataSource = DBlayer.ExecuteQuery(sql);
            ddlShiftGroup.DataTextField = "shiftgroup";
            ddlShiftGroup.DataValueField = "shiftgroup";
            ddlShiftGroup.DataBind();
            ddlShiftGroup.Items.Add(new ListItem("==选择全部班组==", "%"));
            ddlShiftGroup.SelectedValue = "%";
        }
    }
}
