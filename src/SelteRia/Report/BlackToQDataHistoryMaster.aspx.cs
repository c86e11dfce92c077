/*
 * Serves a paged, filterable report over ZZ_BLACK_TO_Q_SUMMARY, with a quantity total and an Excel
 * export. On first load the lookup dropdowns are filled, each with a leading blank item valued "%"
 * that the SQL builders read as no filter. AJAX callbacks reach UpdatePanel1_AJAXRefresh, which
 * routes the query, page-size, paging and show/hide actions, while sorting goes through
 * gvData_Sorting and BindgvData. QueryData joins the WHERE text from SQLDataString with the ORDER
 * BY kept in the ViewState property stor, saves the full statement in toExcelSQL for the export,
 * then fetches one page and binds it to the grid and the pager. SumDataString rebuilds the same
 * filters to total QUANTITY for lblCount.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.IO;
using Fenreno.BLL;


namespace SelteRia.Report
{
    public partial class BlackToQDataHistoryMaster : PageBase
    {
        /// <summary>
        /// Computed in QueryData for each query and passed to the pager; as instance fields they do
        /// not carry over between requests.
        /// </summary>
        private int TotalPageCount;
        private int TotalRecordCount;
        /// <summary>
        /// ORDER BY clause appended after the WHERE text, kept in ViewState so a chosen sort
        /// survives postbacks; SQLDataString fills in " ORDER BY CREATE_DATE " when it is empty,
        /// and BindgvData replaces it with the clicked column and direction.
        /// </summary>
        private string stor
        {
            get { return (string)(ViewState["Query:stor_VIEW"]); }
            set { this.ViewState["Query:stor_VIEW"] = value; }
        }
        /// <summary>
        /// Full statement of the last query, ORDER BY included, saved in ViewState by QueryData;
        /// the Excel export reruns it and refuses to export while it is empty or null, that is,
        /// before any query has been made.
        /// </summary>
        private string toExcelSQL
        {
            get { return (string)(ViewState["Query:toExcelSQL"]); }
            set { this.ViewState["Query:toExcelSQL"] = value; }
        }
        /// <summary>
        /// Fallback page size; QueryData recomputes it from ddltopN on every query, and "*" also
        /// maps to 10.
        /// </summary>
        private int pageSize = 10;
        /// <summary>
        /// Replaced from Session on first load only; because the page object is created anew for
        /// each request, postbacks see "Admin" here again.
        /// </summary>
        private String userID = "Admin";
        /// <summary>
        /// Name handed to ExcelUtil.SaveToExcel for the exported workbook.
        /// </summary>
        private String fileName = "BlackToQDataHistoryReport.xls";
        private Fenreno.BLL.RpsManage rpsManage = new Fenreno.BLL.RpsManage();
        private FenrenoExtendion.Common.DataBaseLayer DBlayer = new FenrenoExtendion.Common.DataBaseLayer();
        protected void Page_Load(object sender, EventArgs e)
        {
            // The permission check runs on every request, before the title is set and before any
            // first-load binding.
            checkUserPermission("BlackToQDataHistoryMaster.aspx");
            lblFunctionTitle.Text = "IB-01 黑料剪片产出送Q日明细查询";
            if (!IsPostBack)
            {
                userID = Session["UserID"].ToString();
                // Tags the callback controls before the lookups are bound;
                // UpdatePanel1_AJAXRefresh depends on these tags to route each callback.
                SetControlsCallbackArgument();
                BindDESCRIPTION();
                BindMOLD();
                BindMOLDNO();
                BindPartNo();
                BindVERSION_SPEC();
                // Today's short date with any dash turned into a slash, so the default text
                // matches the slash-separated pattern given to TO_DATE when the date window is
                // built.
                txtDate.Text = DateTime.Now.ToShortDateString().Replace("-", "/");
            }
        }


        /// <summary>
        /// Writes a CallbackArgument attribute on each AJAX-triggering control; each value is the
        /// string UpdatePanel1_AJAXRefresh switches on, so a renamed value must be changed in both
        /// places.
        /// </summary>
        private void SetControlsCallbackArgument()
        {
             ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
        }

        /// <summary>
        /// Single AJAX entry point. The paging user control is recognized by its runtime type name
        /// and sent to onDataTableMovePaged; any other sender is cast to WebControl and routed by
        /// its CallbackArgument attribute, and values not listed in the switch do nothing.
        /// </summary>
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl control = null;
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                onDataTableMovePaged();
            }
            else
            {
                control = (WebControl)sender;
                switch (control.Attributes["CallbackArgument"])
                {
                    case "ImgBtnQuery":
                        // A new query always starts from the first page, index 0.
                        QueryData(0); break;
                    case "ddltopN":
                        ddltopN_SelectedIndexChanged(); break;
                    case "ImgBtn_Hide_show":
                        {
                            ShowOrHide();
                        }
                        break;
                }
            }
        }

        protected void QueryData(int pageIndex)
        {
            try
            {
                // "*" still pages at 10 rows; selecting "20", for example, gives a pageSize of 20.
                pageSize = (ddltopN.SelectedValue == "*") ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                string SQL = "";

                // Null means validation failed and a message has already been sent to the client,
                // so the query stops here.
                SQL = SQLDataString();
                if (SQL == null)
                {
                    return;
                }
                // stor is read only after SQLDataString, which gives it its default ORDER BY on
                // the first query, so the statement ends with a sort clause.
                SQL = SQL + stor;
                toExcelSQL = SQL;
                TotalRecordCount = 0;
                // The data layer receives the page index and size and reports the unpaged row
                // count through the out parameter.
                DataTable dt = rpsManage.QueryLikeCondition(SQL, pageIndex, pageSize, out TotalRecordCount);
                // Ceiling division: 25 rows at 10 per page give 25 % 10 = 5, so 2 + 1 = 3 pages,
                // while 20 rows give exactly 2.
                TotalPageCount = TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1;
                // The pager is bound even when dt is empty, so its counts reset to match the new
                // result.
                ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);
                if (null != dt && dt.Rows.Count > 0)
                {
                    // The cached page lets gvData_PageIndexChanging rebind without another query.
                    Session["ProBlackToQReport:gvData"] = dt;
                    gvData.DataSource = dt;
                    gvData.DataBind();
                    // The total is computed only when rows were found; otherwise the label shows
                    // "0".
                    lblCount.Text = SumDataString();
                }
                else
                {
                    lblCount.Text = "0";
                }
            }
            catch (Exception ex)
            {
                // Any failure while building, querying or binding is reported to the client as an
                // error message.
                this.WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// QueryData 数据查询SQL
        /// </summary>
        /// <returns>QueryData 数据查询SQL</returns>
        private string SQLDataString()
        {
            // A date is required: text that is empty once quotes are removed, or text
            // DateTime.Parse rejects, sends an info message naming lblDate and returns null.
            if (txtDate.Text.Trim().Replace("'", "").Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Info, Resources.Message.MustInput, lblDate.Text);
                return null;
            }
            else
            {
                try
                {
                    DateTime.Parse(txtDate.Text);
                }
                catch (Exception ex)
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Info, Resources.Message.FormatError, lblDate.Text);
                    return null;

                }
            }
            #region SQL
            // PART_MOLDNO joins the name, a dash, the mold and the cave, so P, M and 2 give
            // "P-M2". SHIFT compares two-digit hours as text, so hours 08 through 19 are labeled
            // 日班 and hours 20 through 07 are labeled 夜班. WHERE 1=1 lets every filter below begin
            // with AND.
            string SQL = @"SELECT (BLACKNAME||'-'||BALCKMOLD||BLACKCAVE) PART_MOLDNO,
                            VERSION_SPEC,
                            EQP_NO,
                            DESCRIPTION,
                            LOT,
                            QUANTITY,
                            DEPARTMENT,
                            (CASE WHEN (TO_CHAR(CREATE_DATE,'HH24')>'07' AND TO_CHAR(CREATE_DATE,'HH24')<'20') THEN '日班' ELSE '夜班' END) SHIFT,
                            CUTUSER,
                            CREATE_DATE,
                            USER_NAME 
                            FROM ZZ_BLACK_TO_Q_SUMMARY WHERE 1=1";

            // Text filters drop single quotes and match as a prefix: "AB" becomes LIKE 'AB%' and
            // matches "AB12".
            if (txtEQP.Text.Trim().Replace("'", "") != "")
            {
                SQL = SQL + " AND EQP_NO LIKE '" +
                   txtEQP.Text.Trim().Replace("'", "") + "%'";
            }
            if (txtLOT.Text.Trim().Replace("'", "") != "")
            {
                SQL = SQL + " AND LOT LIKE '" +
                   txtLOT.Text.Trim().Replace("'", "") + "%'";
            }
            // Dropdown filters apply unless the leading "%" item is selected, and each single
            // quote in the value is doubled inside the literal.
            if (ddlDESCRIPTION.SelectedValue != "%")
            {
                SQL = SQL + " and DESCRIPTION = '" + ddlDESCRIPTION.SelectedValue.Replace("'", "''") + "'";
            }
            if (ddlPartNo.SelectedValue != "%")
            {
                SQL = SQL + " and BLACKNAME = '" + ddlPartNo.SelectedValue.Replace("'", "''") + "'";
            }
            if (ddlVERSION_SPEC.SelectedValue != "%")
            {
                SQL = SQL + " and VERSION_SPEC = '" + ddlVERSION_SPEC.SelectedValue.Replace("'", "''") + "'";
            }
            if (ddlMOLD.SelectedValue != "%")
            {
                SQL = SQL + " and BALCKMOLD = '" + ddlMOLD.SelectedValue.Replace("'", "''") + "'";
            }
            if (ddlMOLD_NO.SelectedValue != "%")
            {
                SQL = SQL + " and BLACKCAVE = '" + ddlMOLD_NO.SelectedValue.Replace("'", "''") + "'";
            }
            if (txtCUT_USERID.Text.Trim().Replace("'", "") != "")
            {
                SQL = SQL + " AND CUTUSER LIKE '" +
                   txtCUT_USERID.Text.Trim().Replace("'", "") + "%'";
            }
            if (txtCUT_USERNAME.Text.Trim().Replace("'", "") != "")
            {
                SQL = SQL + " AND USER_NAME LIKE '" +
                   txtCUT_USERNAME.Text.Trim().Replace("'", "") + "%'";
            }
            #region 查询日期处理
            // For a chosen date D, 日班 covers D 08:00:00 up to D 20:00:00, 夜班 covers D−1 20:00:00
            // up to D 08:00:00, and any other shift value covers D−1 20:00:00 up to D 20:00:00, a
            // full 24 hours; every end bound is exclusive.
            if (txtDate.Text != "")
            {
                string startDate;
                string endDate;
                startDate = String.Empty;
                endDate = String.Empty;
                DateTime date = Convert.ToDateTime(txtDate.Text);
                date = date.AddDays(-1);
                // The previous day is formatted with the invariant culture so that its digit order
                // does not depend on the server locale.
                string yesterday = date.ToString("yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                if (ddlCoatedClass.Text == "日班")
                {
                    startDate = txtDate.Text + " 08:00:00";
                    endDate = txtDate.Text + " 20:00:00";
                }
                else if (ddlCoatedClass.Text == "夜班")
                {
                    startDate = yesterday + " 20:00:00";
                    endDate = txtDate.Text + " 08:00:00";
                }
                else
                {
                    startDate = (yesterday + " 20:00:00");
                    endDate = (txtDate.Text + " 20:00:00");
                }
                // The date window is added only when the shift dropdown has a non-empty selected
                // value.
                if ((ddlCoatedClass.SelectedValue != String.Empty) && ddlCoatedClass.SelectedValue != null)
                {
                    SQL = SQL + " AND CREATE_DATE >= TO_DATE('" + startDate + "','yyyy/MM/dd HH24:MI:SS') AND CREATE_DATE < TO_DATE('" + endDate + "','yyyy/MM/dd HH24:MI:SS')";
                }
            }
            #endregion
            // The default sort applies only when no column sort has been stored.
            if (stor == "" || stor == null)
                this.stor = " ORDER BY CREATE_DATE ";
            #endregion
            return SQL;
        }

        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Rebinds from the page that QueryData cached in Session, so no database call is made.
            gvData.PageIndex = e.NewPageIndex;
            gvData.DataSource = (DataTable)this.Session["ProBlackToQReport:gvData"];
            gvData.DataBind();
        }
        /// <summary>
        /// onDataTableMovePaged 响应自定义分页控件页码点击事件
        /// </summary>
        private void onDataTableMovePaged()
        {
            try
            {
                // Reruns the current filters for the page the user clicked in the pager.
                int PageIndex = ucPaging.PageIndex;  //获取点击的页码
                QueryData(PageIndex);
            }
            catch (Exception ex)
            {
                this.WriteClientMessageForAjax(this.Page, MessageType.Error, ex.Message);
            }
        }
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                // Only data rows get hover handlers; header, footer and pager rows return early.
                DataControlRowType rowType = e.Row.RowType;
                if (rowType != DataControlRowType.DataRow)
                {
                    return;
                }
                e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
            }
            catch (Exception ex)
            {
                base.WriteClientMessage(Page, MessageType.Error, ex.Message);
            }
        }

        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // On data binding, hovering over a row keeps its old color in the client variable aa
            // and turns it gray, and mouse-out restores the kept color.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                //鼠标悬停
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
            }
        }
        /// <summary>
        /// ImgBtnExportToExcel 导出Excel
        /// </summary>
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            // Export needs a prior query, because toExcelSQL stays empty until QueryData has run.
            if (toExcelSQL == "" || toExcelSQL == null)
            {
                this.WriteClientMessageForAjax(Master.Page, MessageType.Info, "没有数据可导出", "");
                return;
            }
            try
            {
                string message = "";
                // gvExportToExcel refers to gvData itself, so switching paging off here changes
                // the page's own grid, letting every row of the stored query be bound and written
                // out.
                GridView gvExportToExcel = this.gvData;
                gvExportToExcel.AllowPaging = false;
                {
                    // Reruns the stored statement without paging.
                    DataTable dtExport = rpsManage.ABClearInOutQueryData(toExcelSQL);
                    if (dtExport.Rows.Count == 0)
                    {
                        this.WriteClientMessageForAjax(Master.Page, MessageType.Info, "没有数据可导出", "");
                        return;
                    }
                    gvExportToExcel.DataSource = dtExport;
                    gvExportToExcel.DataBind();
                   
                }
                // SaveToExcel writes through the response, and its boolean result decides between
                // the success message and the failure message.
                if (ExcelUtil.SaveToExcel(fileName, gvExportToExcel, Response, out message))
                {
                    this.WriteClientMessageForAjax(Master.Page, MessageType.Info, Resources.SelteRiaFace.ExportSuccess);
                }
                else
                {
                    this.WriteClientMessageForAjax(Master.Page, MessageType.Info, Resources.SelteRiaFace.ExportFail);
                }
            }
            catch (Exception ex)
            {
                this.WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// DeleteFolder 清理Excel模板
        /// </summary>
        /// <param name="dir">dir 文件夹</param>
        /// <param name="userID">userID 用户</param>
        private static void DeleteFolder(string dir, string userID)
        {
            try
            {
                // Walks each file and folder path under dir and deletes only files whose path
                // contains userID; folders and non-matching paths are skipped, and any exception
                // is rethrown to the caller.
                foreach (string d in Directory.GetFileSystemEntries(dir))
                {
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
                        File.Delete(d);
                    }
                }
            }
            catch (Exception )
            {
                throw;
            }
        }


        protected void ddltopN_SelectedIndexChanged()
        {

            // "*" leaves gvData.PageSize unchanged, while a number sets both the grid and the
            // pageSize field; the query then restarts at page 0 and focus returns to the grid.
            if (ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                pageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }//设置gvData 的pageSize&pageSize
            QueryData(0);
            gvData.Focus();
        }
        /// <summary>
        /// gvData_Sorting 客户端表格Grid 排序方法
        /// </summary>
        /// <param name="sender">sender </param>
        /// <param name="e">e </param>
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            // Clicking the same column again flips the direction, so the first click gives ASC,
            // the second DESC and the third ASC again; a different column starts over at ASC. Both
            // values are kept in gvData's attributes.
            string sortExpression = e.SortExpression;
            string sortDirection = "ASC";
            if (sortExpression == gvData.Attributes["SortExpression"])
            {
                sortDirection = (gvData.Attributes["SortDirection"].ToString() == sortDirection) ? "DESC" : "ASC";
            }
            gvData.Attributes["SortExpression"] = sortExpression;
            gvData.Attributes["SortDirection"] = sortDirection;
            BindgvData();
        }
        /// <summary>
        /// BindgvData  客户端表格Grid绑定方法
        /// </summary>
        private void BindgvData()
        {
            // Builds the ORDER BY from the stored column and direction, so CREATE_DATE and DESC
            // give " ORDER BY CREATE_DATE DESC", then reruns the pager's current page; if either
            // value is missing, the previous stor is kept.
            string sortExpression = gvData.Attributes["SortExpression"];
            string sortDirection = gvData.Attributes["SortDirection"];
            if (!(string.IsNullOrEmpty(sortExpression) || string.IsNullOrEmpty(sortDirection)))
            {
                this.stor = " ORDER BY " + string.Format("{0} {1}", sortExpression, sortDirection);
            }
            QueryData(ucPaging.PageIndex);
        }

        /// <summary>
        /// BindDESCRIPTION
        /// </summary>
        private void BindDESCRIPTION()
        {
            try
            {
                // Each lookup binder follows the same pattern: clear the list, query, cache the
                // table in Session, bind text and value to the same column, then insert a blank
                // item valued "%" at index 0 and select it. Errors are shown to the client.
                ddlDESCRIPTION.Items.Clear();
                string strSQL = "select  DESCRIPTION from  PF_PARTNO_CATEGORY p ";
                Session["ProBlackToQReport:DESCRIPTION"] = DBlayer.ExecuteQuery(strSQL);
                ddlDESCRIPTION.DataSource = (DataTable)this.Session["ProBlackToQReport:DESCRIPTION"];
                ddlDESCRIPTION.DataTextField = "DESCRIPTION";
                ddlDESCRIPTION.DataValueField = "DESCRIPTION";
                ddlDESCRIPTION.DataBind();
                ddlDESCRIPTION.Items.Insert(0, new ListItem("", "%"));
                ddlDESCRIPTION.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// BindMOLD
        /// </summary>
        private void BindMOLD()
        {
            try
            {
                ddlMOLD.Items.Clear();
                // Distinct mold types of type Black, sorted by name.
                string strSQL = "select distinct(MOULD_TYPE) MOULD_TYPE from  ZZ_MOULD p where TYPE='Black' order by MOULD_TYPE";
                Session["ProBlackToQReport:MOULD_TYPE"] = DBlayer.ExecuteQuery(strSQL);
                ddlMOLD.DataSource = (DataTable)this.Session["ProBlackToQReport:MOULD_TYPE"];
                ddlMOLD.DataTextField = "MOULD_TYPE";
                ddlMOLD.DataValueField = "MOULD_TYPE";
                ddlMOLD.DataBind();
                ddlMOLD.Items.Insert(0, new ListItem("", "%"));
                ddlMOLD.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// BindMOLDNO
        /// </summary>
        private void BindMOLDNO()
        {
            try
            {
                int maxnum = 0;
                // Only the largest mold number is read, and the list is filled with 1 through that
                // number: a maximum of 3 gives a blank "%" item followed by 1, 2 and 3. If no row
                // comes back or the maximum is 0, no items are added, the "%" item included.
                string strSQL = "select MAX(distinct(MOULD_NUM)) MAX_MOLD_NUM from  ZZ_MOULD p where TYPE='Black'";
                DataTable dt = DBlayer.ExecuteQuery(strSQL);
                if (dt != null && dt.Rows.Count != 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        maxnum = int.Parse(dr["MAX_MOLD_NUM"].ToString());
                    }
                }
                if (maxnum != 0)
                {
                    for (int i = 1; i <= maxnum; i++)
                    {
                        ListItem item = new ListItem();
                        item.Text = i.ToString();
                        item.Value = i.ToString();
                        ddlMOLD_NO.Items.Insert(ddlMOLD_NO.Items.Count, item);
                    }
                    ddlMOLD_NO.Items.Insert(0, new ListItem("", "%"));
                    ddlMOLD_NO.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// BindPartNo
        /// </summary>
        private void BindPartNo()
        {
            try
            {
                ddlPartNo.Items.Clear();
                // Part numbers limited to a single part type id.
                string strSQL = "select PARTNO,PART_NAME from pf_partno where PARTNO_TYPE_SID='GTI11062410501207136'";
                Session["ProBlackToQReport:PARTNO"] = DBlayer.ExecuteQuery(strSQL);
                ddlPartNo.DataSource = (DataTable)this.Session["ProBlackToQReport:PARTNO"];
                ddlPartNo.DataTextField = "PARTNO";
                ddlPartNo.DataValueField = "PARTNO";
                ddlPartNo.DataBind();
                ddlPartNo.Items.Insert(0, new ListItem("", "%"));
                ddlPartNo.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// BindVERSION_SPEC
        /// </summary>
        private void BindVERSION_SPEC()
        {
            try
            {
                ddlVERSION_SPEC.Items.Clear();
                // Uses the same part type filter as BindPartNo.
                string strSQL = "select VERSION_SPEC from PF_PARTNO where PARTNO_TYPE_SID='GTI11062410501207136'";
                Session["ProBlackToQReport:VERSION_SPEC"] = DBlayer.ExecuteQuery(strSQL);
                ddlVERSION_SPEC.DataSource = (DataTable)this.Session["ProBlackToQReport:VERSION_SPEC"]; 
                ddlVERSION_SPEC.DataTextField = "VERSION_SPEC";
                ddlVERSION_SPEC.DataValueField = "VERSION_SPEC";
                ddlVERSION_SPEC.DataBind();
                ddlVERSION_SPEC.Items.Insert(0, new ListItem("", "%"));
                ddlVERSION_SPEC.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// 统计总件数
        /// </summary>
        /// <returns></returns>
        private string SumDataString()
        {
            // Repeats the validation and filters of SQLDataString against SUM(QUANTITY), so that
            // lblCount totals the same rows the grid shows; a filter changed in one method must be
            // changed in the other.
            if (txtDate.Text.Trim().Replace("'", "").Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Info, Resources.Message.MustInput, lblDate.Text);
                return null;
            }
            else
            {
                try
                {
                    DateTime.Parse(txtDate.Text);
                }
                catch (Exception ex)
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Info, Resources.Message.FormatError, lblDate.Text);
                    return null;

                }
            }
            #region SQL
            string SQL = @"SELECT SUM(QUANTITY) from ZZ_BLACK_TO_Q_SUMMARY t WHERE 1=1";

            if (txtEQP.Text.Trim().Replace("'", "") != "")
            {
                SQL = SQL + " AND EQP_NO LIKE '" +
                   txtEQP.Text.Trim().Replace("'", "") + "%'";
            }
            if (txtLOT.Text.Trim().Replace("'", "") != "")
            {
                SQL = SQL + " AND LOT LIKE '" +
                   txtLOT.Text.Trim().Replace("'", "") + "%'";
            }
           
            if (ddlDESCRIPTION.SelectedValue != "%")
            {
                SQL = SQL + " and DESCRIPTION = '" + ddlDESCRIPTION.SelectedValue.Replace("'", "''") + "'";
            }
            if (ddlPartNo.SelectedValue != "%")
            {
                SQL = SQL + " and BLACKNAME = '" + ddlPartNo.SelectedValue.Replace("'", "''") + "'";
            }
            if (ddlVERSION_SPEC.SelectedValue != "%")
            {
                SQL = SQL + " and VERSION_SPEC = '" + ddlVERSION_SPEC.SelectedValue.Replace("'", "''") + "'";
            }
            if (ddlMOLD.SelectedValue != "%")
            {
                SQL = SQL + " and BALCKMOLD = '" + ddlMOLD.SelectedValue.Replace("'", "''") + "'";
            }
            if (ddlMOLD_NO.SelectedValue != "%")
            {
                SQL = SQL + " and BLACKCAVE = '" + ddlMOLD_NO.SelectedValue.Replace("'", "''") + "'";
            }
            if (txtCUT_USERID.Text.Trim().Replace("'", "") != "")
            {
                SQL = SQL + " AND CUTUSER LIKE '" +
                   txtCUT_USERID.Text.Trim().Replace("'", "") + "%'";
            }
            if (txtCUT_USERNAME.Text.Trim().Replace("'", "") != "")
            {
                SQL = SQL + " AND USER_NAME LIKE '" +
                   txtCUT_USERNAME.Text.Trim().Replace("'", "") + "%'";
            }
            #region 查询日期处理
            if (txtDate.Text != "")
            {
                string startDate;
                string endDate;
                startDate = String.Empty;
                endDate = String.Empty;
                DateTime date = Convert.ToDateTime(txtDate.Text);
                date = date.AddDays(-1);
                string yesterday = date.ToString("yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                if (ddlCoatedClass.Text == "日班")
                {
                    startDate = txtDate.Text + " 08:00:00";
                    endDate = txtDate.Text + " 20:00:00";
                }
                else if (ddlCoatedClass.Text == "夜班")
                {
                    startDate = yesterday + " 20:00:00";
                    endDate = txtDate.Text + " 08:00:00";
                }
                else
                {
                    startDate = (yesterday + " 20:00:00");
                    endDate = (txtDate.Text + " 20:00:00");
                }
                if ((ddlCoatedClass.SelectedValue != String.Empty) && ddlCoatedClass.SelectedValue != null)
                {
                    SQL = SQL + " AND CREATE_DATE >= TO_DATE('" + startDate + "','yyyy/MM/dd HH24:MI:SS') AND CREATE_DATE < TO_DATE('" + endDate + "','yyyy/MM/dd HH24:MI:SS')";
                }
            }
            #endregion
           
            #endregion
            DataTable dtSelect = DBlayer.ExecuteQuery(SQL);
            string strQuantitySum = "";
            if (dtSelect != null && dtSelect.Rows.Count != 0)
            {
                // The single sum cell is parsed as an int and grouped by thousands, so 1234567
                // becomes "1,234,567"; when no row comes back, an empty string is returned.
                strQuantitySum = string.Format("{0:#,##0}", int.Parse(dtSelect.Rows[0][0].ToString()));
            }
            return strQuantitySum;
        }

    }
}
