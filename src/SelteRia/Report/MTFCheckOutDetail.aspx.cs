/*
 * Builds a paged, sortable report over the zz_mtfcheckout_summary table for one chosen day. On the
 * first request it checks permission, fills the type, machine and shift-group drop-downs and sets
 * the date box to today. Later AJAX refreshes are routed by each control's CallbackArgument
 * attribute to a new query, a page-size change, the panel toggle or paging. SQLDataString builds
 * the filter text from the controls, and QueryData runs it for one page plus a second result used
 * for totals. Both results are kept in Session under page-prefixed keys, which native paging,
 * column checks, the footer and the export read back.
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
using Fenreno.BLL;
using FenrenoExtendion.Common;
using System.IO;

namespace SelteRia.Report
{
    public partial class MTFCheckOutDetail : Fenreno.BLL.PageBase
    {
        /// <summary>
        /// Default only; QueryData and onDataTableMovePaged overwrite it from ddltopN before each
        /// query, mapping "*" to 10.
        /// </summary>
        int pageSize = 15;
        /// <summary>
        /// Replaced from Session on the first, non-postback request only; ASP.NET creates a new
        /// page instance per request, so later postbacks see this initial value.
        /// </summary>
        string userID = "Admin";
        private string fileName = "MTFCheckOutDetail.xls";
        private Fenreno.BLL.RpsManage rpsManage = new RpsManage();
        DataBaseLayer DBlayer = new DataBaseLayer();

        /// <summary>
        /// Cleared and refilled on every query by merging the fetched page, then bound to gvData.
        /// </summary>
        DataTable dv = new DataTable();

        /// <summary>
        /// Set in QueryData as the ceiling of TotalRecordCount divided by pageSize and passed to
        /// the paging control.
        /// </summary>
        private int TotalPageCount;
        private int TotalRecordCount;

        #region 页面初始化
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, including AJAX postbacks, before any control is touched.
            base.checkUserPermission("MTFCheckOutDetail.aspx");
            this.lblFunctionTitle.Text = base.GetProName("MTFCheckOutDetail.aspx");
            if (!IsPostBack)
            {
                // Read-only in the browser so the user cannot type a date; the server still reads
                // its Text.
                txtStartDate.Attributes.Add("readonly", "true");

                // Throws NullReferenceException if Session["UserID"] is not set.
                userID = this.Session["UserID"].ToString();

                // Must run before any refresh, since UpdatePanel1_AJAXRefresh dispatches on these
                // attribute values.
                SetControlsCallbackArgument();
                this.BindType(); //机台型号
                this.BindMachine();
                this.BindShiftGroup();
                // Turns a dash-separated short date into a slash-separated one; other culture
                // formats pass unchanged, and SQLDataString later parses the text with
                // Convert.ToDateTime.
                this.txtStartDate.Text = DateTime.Now.ToShortDateString().Replace("-", "/");

            }
        }

        #endregion

        /// <summary>
        /// Each string here must match a case label in UpdatePanel1_AJAXRefresh.
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            this.ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            this.ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            this.ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
            this.ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
        }

        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl wc = null;
            // The paging user control is matched by its runtime type name because it is not a
            // WebControl, so the cast below would throw InvalidCastException for it.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                onDataTableMovePaged();

            }
            else
            {
                wc = (WebControl)sender;
                switch (wc.Attributes["CallbackArgument"])
                {
                    case "ImgBtnQuery":
                        // A new query always starts at page 0.
                        QueryData(0);
                        break;
                    case "ddltopN":
                        ddltopN_SelectedIndexChanged();
                        break;
                    case "ImgBtn_Hide_show":
                        base.ShowOrHide();
                        break;
                    // Paging events arrive through the type check above, so this case does
                    // nothing.
                    case "ucPaging":
                        break;
                }
            }
        }
        /// <summary>
        /// 查询数据
        /// </summary>
        /// <param name="pageIndex">当前查询页码</param>
        protected void QueryData(int pageIndex)
        {
            try
            {
                dv.Clear();
                // "*" means 10 rows per page here, not all rows.
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                string sql = SQLDataString();
                // Null means the date was empty; the user has already been told.
                if (sql == null) return;
                // Appends the ORDER BY text that BindgvData builds from the current sort.
                sql += rowFilter;
                DataTable results;
                TotalRecordCount = 0;

                // Returns one page of rows and reports the full row count through the out
                // parameter.
                results = rpsManage.QueryLikeCondition(sql, pageIndex, pageSize, out TotalRecordCount);
                //合计数据
                Session["MTFCheckOutDetail:dtTotal"] = rpsManage.ABClearInOutQueryData(sql);
                // Ceiling division: 31 records at 15 per page gives 31 / 15 = 2 with remainder 1,
                // so 3 pages; 30 records give exactly 2.
                TotalPageCount = (TotalRecordCount % pageSize) == 0 ? (TotalRecordCount / pageSize) : (TotalRecordCount / pageSize) + 1;
                // When no table comes back, the grid, pager and Session keep their previous
                // contents.
                if (results != null)
                {
                    this.ucPaging.BindUI(gvData.ID, results, pageIndex, TotalRecordCount, TotalPageCount); //分页数据记录
                    // Read back by gvData_PageIndexChanging and IsSortableColumn.
                    this.Session["MTFCheckOutDetail:gvData"] = results;
                    dv.Merge(results);
                    this.gvData.DataSource = dv;
                    this.gvData.DataBind();

                }
            }
            catch (Exception)
            {
                // Any failure, including an unparsable date, shows the same generic search-failed
                // warning.
                base.WriteClientMessageForAjax(this.Master.Page, Fenreno.BLL.MessageType.Warning, Resources.SelteRiaFace.SearchFail);
            }
        }

        private static string EscapeSql(string value)
        {
            // Doubles each single quote as SQL string literals require, e.g. ab'c becomes ab''c;
            // null stays null and concatenates as empty text.
            return value == null ? null : value.Replace("'", "''");
        }

        private string SQLDataString()
        {
            if (txtStartDate.Text.Trim().Length == 0)
            {
                base.WriteClientMessageForAjax(this.Master.Page, Fenreno.BLL.MessageType.Debug, Resources.Message.MustInput, this.lbstartdate.Text);
                return null;
            }

            // The date is matched as a yyyyMMdd string against sdate; text that cannot be parsed
            // throws FormatException, which QueryData catches.
            string sdate = Convert.ToDateTime(this.txtStartDate.Text.Trim()).ToString("yyyyMMdd");
            // Each drop-down defaults to '%', which LIKE matches against any non-null value; text
            // boxes are wrapped in % for a contains match, so an empty box gives '%%'. Rows with
            // NULL in a filtered column never match LIKE.
            string sql = @"select  
                        to_char(create_date,'yyyy/MM/dd') day,--班别日期
                        to_char(create_date,'hh24:mi:ss') Dtime, --创建时间
                        lot,--大传票
                        gtype_no, --机种
                        peid_xz, --配对+下座
                        in_qty  Inlot_qty,--进站数量
                        nvl(oklot_qty,0) oklot_qty ,--良品数量
                        nvl(defectlot_qty, 0) defectlot_qty,--不良数量
                        eqp_no,--机台编号
                        shift,
                        deptname,
                        create_user--工号
                        from zz_mtfcheckout_summary
                        where sdate='" + sdate + @"'
                        AND shift like '" + EscapeSql(this.ddlShift.SelectedValue) + @"'
                        and eqp_no like '" + EscapeSql(this.ddlMachine.SelectedValue) + @"'
                        and gtype_no like '" + EscapeSql(this.ddlType.SelectedValue) + @"'
                        and deptname like '" + EscapeSql(ddlShiftGroup.SelectedValue) + @"'
                        and peid_xz like '%" + EscapeSql(txtMatchCode.Text.Trim()) + @"%'
                        and create_user like '%" + EscapeSql(txtEmpNo.Text.Trim()) + @"%'
                        and lot like '%" + EscapeSql(txtDCPiao.Text.Trim()) + @"%'";

            return sql;

        }
        //绑定分页
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Rebinds from the stored page in Session without querying the database again.
            gvData.PageIndex = e.NewPageIndex;
            gvData.DataSource = (DataTable)Session["MTFCheckOutDetail:gvData"];
            gvData.DataBind();
        }
        private void onDataTableMovePaged()
        {
            try
            {
                // Same mapping as QueryData, which recomputes it anyway.
                this.pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                // BindgvData requeries at the paging control's current PageIndex with the current
                // sort.
                BindgvData();
            }
            catch (Exception ex)
            {
                this.WriteClientMessageForAjax(this.Page, Fenreno.BLL.MessageType.Warning, ex.Message);
            }
        }
        #region  gvdata事件
        /// <summary>
        /// 滑鼠移動時出現效果
        /// </summary>
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                DataControlRowType viewRow = e.Row.RowType;
                if (viewRow != DataControlRowType.DataRow)
                {
                    return;
                }

                // For data-bound rows, RowDataBound later sets the same two attributes, replacing
                // these values.
                e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
            }

            catch (Exception eR)
            {
                this.WriteClientMessage(this.Page, Fenreno.BLL.MessageType.Warning, eR.Message);
            }
        }
        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
                // Cells 5 and 6 are shown as whole numbers with group separators, e.g. 12345
                // becomes 12,345 under a culture that groups with commas; non-numeric cell text
                // throws FormatException, which this handler does not catch.
                e.Row.Cells[5].Text = string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[5].Text));
                e.Row.Cells[6].Text = string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[6].Text));

            }
            else
            {
                if (e.Row.RowType == DataControlRowType.Footer)
                {
                    // Totals come from the full stored result, not the visible page; if that
                    // Session entry is null, SummaryData throws when it clones it.
                    DataTable dtTotal = SummaryData((DataTable)Session["MTFCheckOutDetail:dtTotal"]);
                    e.Row.Cells[0].Text = Resources.SelteRiaFace.Summary;
                    e.Row.Cells[5].Text = string.Format("{0:N0}", Convert.ToDecimal(dtTotal.Rows[0]["Inlot_qty"].ToString()));
                    e.Row.Cells[6].Text = string.Format("{0:N0}", Convert.ToDecimal(dtTotal.Rows[0]["oklot_qty"].ToString()));
                }
            }
        }
        #endregion



        #region  导出
        /// <summary>
        /// 导出excel
        /// </summary>
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            try
            {
                //设置导出Excel文件的路径
                string message = "";
                GridView gv = gvData;
                // Paging is turned off so every bound row goes into the exported grid.
                gv.AllowPaging = false;
                // Binds the stored totals-source table rather than the current page.
                gv.DataSource = (DataTable)Session["MTFCheckOutDetail:dtTotal"];
                gv.DataBind();
                // SaveToExcel writes to the response; its out message is not shown to the user.
                if (ExcelUtil.SaveToExcel(fileName, gv, this.Response, out message))
                {
                    this.WriteClientMessageForAjax(this.Master.Page, Fenreno.BLL.MessageType.Debug, Resources.SelteRiaFace.ExportSuccess);
                    return;
                }
                else
                {
                    this.WriteClientMessageForAjax(this.Master.Page, Fenreno.BLL.MessageType.Debug, Resources.SelteRiaFace.ExportFail);
                    return;
                }
            }
            catch (Exception ex)
            {
                this.WriteClientMessageForAjax(this.Master.Page, Fenreno.BLL.MessageType.Warning, ex.Message);
            }
        }

        /// <summary>
        /// 删除临时下载文件
        /// </summary>
        /// <param name="dir">目录</param>
        /// <param name="userID">用户工号</param>
        private static void DeleteFolder(string dir, string userID)
        {
            try
            {
                // Lists both files and subdirectories; only entries whose path contains userID are
                // handled, and subdirectories are skipped because File.Exists is false for them.
                string[] fileList = Directory.GetFileSystemEntries(dir);
                for (int i = 0; i < fileList.Length; i++)
                {
                    string file = fileList[i];
                    //文件包含上传人工号
                    if (!file.Contains(userID))
                    { continue; }
                    if (File.Exists(file))
                    {
                        FileInfo info = new FileInfo(file);
                        if (info.Attributes.ToString().IndexOf("Readonly") != 1)
                        {
                            // Resetting attributes to Normal clears a read-only flag, which would
                            // otherwise make File.Delete throw UnauthorizedAccessException.
                            info.Attributes = FileAttributes.Normal;
                        }
                        File.Delete(file);
                    }
                }
            }
            catch (Exception)
            { throw; }
        }
        #endregion


        /// <summary>
        /// With "*" the grid's PageSize is left unchanged, and QueryData then uses 10 rows.
        /// </summary>
        protected void ddltopN_SelectedIndexChanged()
        {
            if (ddltopN.SelectedValue != "*")
            {
                this.gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                pageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }
            Page.Focus();

            // Restarts at page 0 because the page count changes with the page size.
            QueryData(0);
        }

        #region 分页、排序Sort
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string sortExpression = e.SortExpression;

            // Sort toggle: clicking the same column again flips ASC to DESC and back, while a new
            // column always starts at ASC. GridView attributes are kept in view state, so the last
            // sort survives postbacks.
            string sortDirection = "ASC";
            if (sortExpression == gvData.Attributes["SortExpression"])
            {
                sortDirection = gvData.Attributes["SortDirection"].ToString() == sortDirection ? "DESC" : "ASC";
            }
            gvData.Attributes["SortExpression"] = sortExpression;
            gvData.Attributes["SortDirection"] = sortDirection;

            BindgvData();
        }

        private void BindgvData()
        {
            string sortExpression = gvData.Attributes["SortExpression"];
            string sortDirection = gvData.Attributes["SortDirection"];
            // Only a name accepted by IsSortableColumn and the literal ASC or DESC reach the ORDER
            // BY text; otherwise the previous rowFilter stays in place.
            if (!string.IsNullOrEmpty(sortExpression) && !string.IsNullOrEmpty(sortDirection)
                && IsSortableColumn(sortExpression)
                && (sortDirection == "ASC" || sortDirection == "DESC"))
            {
                rowFilter = " order by " + string.Format("{0} {1}", sortExpression, sortDirection);
            }
            // Requeries the page currently shown by the paging control, so sorting keeps the user
            // on the same page.
            QueryData(ucPaging.PageIndex);
        }

        private bool IsSortableColumn(string name)
        {
            // A name is accepted if it matches a grid column's SortExpression, ignoring case, or a
            // column of the last stored page.
            foreach (DataControlField field in gvData.Columns)
            {
                if (string.Equals(field.SortExpression, name, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            DataTable results = this.Session["MTFCheckOutDetail:gvData"] as DataTable;
            return results != null && results.Columns.Contains(name);
        }

        #endregion



        /// <summary>
        /// 合计并生成合计的数据集(数值型)
        /// </summary>
        /// <param name="dt">数据集</param>
        /// <returns></returns>
        private DataTable SummaryData(DataTable dt)
        {
            try
            {
                // Clone copies only the schema, so the single summary row holds the two sums and
                // every other column stays null.
                DataTable dtSumary = dt.Clone();
                DataRow drSummary = dtSumary.NewRow();
                drSummary["Inlot_qty"] = 0;
                drSummary["oklot_qty"] = 0;


                // Empty or DBNull values count as 0: rows of 5, null and 7 give 12. A value or
                // running sum outside the Int32 range throws OverflowException, which is rethrown.
                foreach (DataRow dr in dt.Rows)
                {
                    drSummary["Inlot_qty"] = Convert.ToInt32(drSummary["Inlot_qty"].ToString()) + Convert.ToInt32(dr["Inlot_qty"].ToString() == "" ? "0" : dr["Inlot_qty"].ToString());
                    drSummary["oklot_qty"] = Convert.ToInt32(drSummary["oklot_qty"].ToString()) + Convert.ToInt32(dr["oklot_qty"].ToString() == "" ? "0" : dr["oklot_qty"].ToString()); 
                }

                dtSumary.Rows.Add(drSummary);
                return dtSumary;
            }
            catch (Exception)
            {
                throw;
            }

        }

        #region 绑定机种型号
        /// <summary>
        /// 绑定机种型号
        /// </summary>
        protected void BindMachine()
        {

            try
            {
                // 质量移转不需要筛选机台
                string sql = @" select distinct t.eqp_no from zz_mtfcheckout_summary t where t.eqp_no is not null order by t.eqp_no ASC " ;

                // Distinct non-null machine numbers in ascending order, held in Session and then
                // bound.
                this.Session["MTFCheckOutByHour:MachineType"] = DBlayer.ExecuteQuery(sql);
                this.ddlMachine.DataSource = (DataTable)this.Session["MTFCheckOutByHour:MachineType"];
                ddlMachine.DataTextField = "eqp_no";
                ddlMachine.DataValueField = "eqp_no";
                ddlMachine.DataBind();
                // The '%' catch-all item is appended after the data items and selected, and
                // SQLDataString passes it straight into LIKE.
                ddlMachine.Items.Add(new ListItem("==选择全部机台==", "%"));
                ddlMachine.SelectedValue = "%";
               
            }
            catch (Exception)
            {
                this.WriteClientMessageForAjax(this.Master.Page, Fenreno.BLL.MessageType.Warning, Resources.SelteRiaFace.SearchFail);
            }
        }
        /// <summary>
        /// 绑定机种编号
        /// </summary>
        protected void BindType()
        {
            try
            {
                // Clearing first keeps earlier items and the catch-all entry from piling up.
                ddlType.Items.Clear();
                // 质量转拉不需要去寻找机台机种，都需要所有机种
                string sql = @"select  distinct p.gtype_no 
                        from zz_mtfcheckout_summary p  where p.gtype_no is not null";
                this.Session["MTFCheckOutByHour:Type"] = DBlayer.ExecuteQuery(sql);
                this.ddlType.DataSource = (DataTable)this.Session["MTFCheckOutByHour:Type"];
                ddlType.DataTextField = "gtype_no";
                ddlType.DataValueField = "gtype_no";
                ddlType.DataBind();
                ddlType.Items.Add(new ListItem("==选择全部机种==", "%"));
                ddlType.SelectedValue = "%";

            }
            catch (Exception ex)
            {
                this.WriteClientMessageForAjax(this.Master.Page, Fenreno.BLL.MessageType.Warning, ex.Message);
            }
        }

        //绑定班组
        public void BindShiftGroup()
        {

            // No try/catch here, so a database failure propagates out of Page_Load.
            string sql = @"SELECT DISTINCT deptname FROM zz_mtfcheckout_summary where deptname is not null";
            ddlShiftGroup.DataSource = DBlayer.ExecuteQuery(sql);
            this.ddlShiftGroup.DataTextField = "deptname";
            this.ddlShiftGroup.DataValueField = "deptname";
            this.ddlShiftGroup.DataBind();
            ddlShiftGroup.Items.Add(new ListItem("==选择全部班组==", "%"));
            ddlShiftGroup.SelectedValue = "%";
        } 
        #endregion
    }
}
