/*
 * Drives a report page that lists black-part QC check totals for one day, optionally narrowed by
 * part name and shift. Page_Load checks permission and, on first load only, fills the date box and
 * the part-name list. Later AJAX refreshes route through UpdatePanel1_AJAXRefresh to QueryData,
 * which builds SQL from the filters, appends the sort text held in rowFilter, fetches one page for
 * the grid and stores the unpaged result in session. Sorting and pager moves go through
 * BindgvData, which rebuilds rowFilter before querying again. RowDataBound formats counts and
 * fills the footer from the unpaged session table, which the Excel export also binds.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Fenreno;
using Fenreno.BLL;
using FenrenoExtendion.Common;

namespace SelteRia.Report
{
    public partial class BlackPartQCCheck : PageBase
    {
        /// <summary>
        /// Starting page size only; QueryData and onDataTableMovePaged overwrite it from ddltopN,
        /// where "*" becomes 10.
        /// </summary>
        int pageSize = 15;
        /// <summary>
        /// Read from session on first load only; a new page object serves each request, so on
        /// postbacks this keeps its starting value.
        /// </summary>
        string userID = "Admin";
        /// 文件物理名称
        string fileName = "BlackPartQCCheck.xls";
        RpsManage rpsManage = new RpsManage();
        FenrenoExtendion.Common.DataBaseLayer DBlayer = new DataBaseLayer();
        /// <summary>
        /// Holds the rows bound to gvData; QueryData clears it before merging a new page so rows do
        /// not build up across queries.
        /// </summary>
        DataTable dv = new DataTable();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before any control is touched.
            base.checkUserPermission("BlackPartQCCheck.aspx");

            lblFunctionTitle.Text = base.GetProName("BlackPartQCCheck.aspx");

            if (!IsPostBack)
            {
                userID = Session["UserID"].ToString();
                SetControlsCallbackArgument();
                InitializeControl();
                // Set as an HTML attribute rather than the ReadOnly property, so the browser
                // blocks typing while the posted value from the calendar still reaches the server.
                txtStartDate.Attributes.Add("ReadOnly", "true");
            }
        }
        /// <summary>
        /// 生成查询数据用的SQL语句
        /// </summary>
        /// <returns>SQL语句</returns>
        private string SQLDataString()
        {
            // An empty date shows a must-input message and returns null; QueryData treats null as
            // "stop" and leaves the grid as it was.
            if (txtStartDate.Text.Trim().Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, Fenreno.BLL.MessageType.Information, Resources.Message.MustInput, lbstartdate.Text);
                return null;
            }
            else
            {
                // Parsed with the server culture and reformatted as eight digits, year then month
                // then day, to match the first eight characters of dateshift; unparseable text
                // throws, and QueryData catches it and shows SearchFail.
                string strStartDate = Convert.ToDateTime(txtStartDate.Text).ToString("yyyyMMdd");
                string strSQLSearch = "";
                // The inner query groups rows per part, batch, pack count and qc_no, keeping the
                // latest create_date and summing qc_num. The outer query then sums per part, day
                // and shift. Characters 1-8 of dateshift give the day and characters 9-10 give the
                // shift code. Placeholders 2 and 3 use LIKE, so "%" matches everything.
                strSQLSearch = @"select substr(dateshift(t.create_date), 1, 8) as day, --日期
       t.BLACK_PIN as BlackPartName, --黑料品名
       sum(t.batch_no) as TotalPcsQty, --批次数量
       sum(t.pack_num) as TotalBatchQty, --包装数
       sum(t.qc_num) as CheckOutQty, -- 检出数         
       substr(dateshift(t.create_date), 9, 2) Shift --班別（白班，夜班）
  from (select max(qc_check.create_date) create_date,
               qc_check.BLACK_PIN,
               qc_check.batch_no,
               qc_check.pack_num,
               sum(qc_check.qc_num) qc_num
          from ZZ_BLACKPARTQCCHECK_SUMMARY qc_check
         where substr(dateshift(qc_check.create_date), 1, 8) = '{0}'
           and qc_check.BLACK_PIN like '{2}'
           and substr(dateshift(qc_check.create_date), 9, 2) like '{3}'
         group by qc_check.BLACK_PIN,
                  qc_check.batch_no,
                  qc_check.pack_num,
                  qc_check.qc_no) t
 GROUP BY t.BLACK_PIN,
          substr(dateshift(t.create_date), 1, 8),
          substr(dateshift(t.create_date), 9, 2)";
                // Single quotes are doubled so a value containing a quote stays inside its SQL
                // string literal.
                strSQLSearch = string.Format(strSQLSearch, strStartDate, strStartDate,
                    ddlBlackPartName.SelectedValue.Trim().Replace("'", "''"), ddlShift.SelectedValue.Replace("'", "''"));
                return strSQLSearch;
            }
        }


        /// <summary>
        /// Each tag is read back by UpdatePanel1_AJAXRefresh to pick an action; WebControl
        /// attributes are kept in view state, so setting them once on first load is enough.
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddlBlackPartName.Attributes.Add("CallbackArgument", "ddlBlackPartName");
            ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
        }
        #region 异步刷新
        /// <summary>
        /// 异步刷新控制事件
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl control = null;
            // 判断控件类型
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                onDataTableMovePaged();
            }
            else
            {
                control = (WebControl)sender;
                string callBackArgument = control.Attributes["CallbackArgument"];
                switch (callBackArgument)
                {
                    // 查询数据
                    case "ImgBtnQuery":
                        // A new query always starts from page index 0.
                        QueryData(0); break;
                    case "ddltopN":
                        ddltopN_SelectedIndexChanged();
                        break;
                    case "ucPaging":
                        break;
                    case "ImgBtn_Hide_show":
                        ShowOrHide();
                        break;
                }
            }
        }
        /// <summary>
        /// Filled by QueryData on each query and handed to the pager; no other code shown reads
        /// them.
        /// </summary>
        private int TotalPageCount;
        private int TotalRecordCount;
        
        #endregion
        /// <summary>
        /// 查询而保存或者加载数据数据
        /// </summary>
        /// <param name="pageIndex"></param>
        protected void QueryData(int pageIndex)
        {
            try
            {
                dv.Clear();
                // The "*" option maps to a page size of 10.
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                string strQuery = SQLDataString();

                if (strQuery == null)
                    return;
                else
                    strQuery = strQuery + rowFilter;

                TotalRecordCount = 0;
                // Returns only the requested page; the total row count comes back through the out
                // parameter.
                DataTable dt = rpsManage.QueryLikeCondition(strQuery, pageIndex, pageSize, out TotalRecordCount);
                // The full unpaged result is kept so that footer totals and Excel export cover
                // every page.
                Session["BlackPartQCCheck:dtTotal"] = rpsManage.ABClearInOutQueryData(strQuery);
                // This is ceiling division. With 31 records and 15 per page, 31 % 15 = 1, so 31 /
                // 15 + 1 = 3 pages; 30 records give 2 pages, and 0 records give 0 pages.
                TotalPageCount = (TotalRecordCount % pageSize == 0) ? (TotalRecordCount / pageSize) : (TotalRecordCount / pageSize + 1);
                if (dt != null)
                {
                    // When dt is null the pager and grid keep their previous content.
                    ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);
                    Session["BlackPartQCCheck:gvData"] = dt;
                    dv.Merge(dt);
                    gvData.DataSource = dv;
                    gvData.DataBind();
                }
            }
            catch (Exception)
            {

                WriteClientMessageForAjax(Master.Page, Fenreno.BLL.MessageType.Error, Resources.SelteRiaFace.SearchFail);
            }


        }

        /// <summary>
        /// Built-in grid paging rebinds the stored current page table without querying the database
        /// again.
        /// </summary>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvData.PageIndex = e.NewPageIndex;
            gvData.DataSource = (DataTable)Session["BlackPartQCCheck:gvData"];
            gvData.DataBind();
        }

        private void onDataTableMovePaged()
        {
            try
            {
                // Reads the page size again because the field resets on each request.
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                BindgvData();
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(this.Page, Fenreno.BLL.MessageType.Error, ex.Message);
            }
        }

        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                DataControlRowType drt = e.Row.RowType;
                if (drt != DataControlRowType.DataRow)
                { }
                else
                {
                    // Adds hover handlers that call the client functions SetNewStyle and
                    // SetOldStyle; non-data rows get nothing.
                    e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                    e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
                }
            }
            catch (Exception ex)
            {

                WriteClientMessage(this.Page, Fenreno.BLL.MessageType.Error, ex.Message);
            }
        }

        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The script keeps the previous background in the global script variable aa and
                // restores it on mouseout.
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
                
                // The cell text must parse as an integer; for example 12345 becomes "12,345" under
                // a culture that groups digits with commas.
                e.Row.Cells[2].Text = string.Format("{0:N0}", Convert.ToInt32(e.Row.Cells[2].Text));
                e.Row.Cells[3].Text = string.Format("{0:N0}", Convert.ToInt32(e.Row.Cells[3].Text));
                e.Row.Cells[4].Text = string.Format("{0:N0}", Convert.ToInt32(e.Row.Cells[4].Text));
            }
            else if (e.Row.RowType == DataControlRowType.Footer)
            {
                // Totals come from the unpaged session table, so the footer covers all pages, not
                // just the rows shown.
                DataTable dt = SummaryData((DataTable)Session["BlackPartQCCheck:dtTotal"]);
                e.Row.Cells[2].Text = string.Format("{0:N0}", Convert.ToInt32(dt.Rows[0]["TotalBatchQty"]));
                e.Row.Cells[3].Text = string.Format("{0:N0}", Convert.ToInt32(dt.Rows[0]["TotalPcsQty"]));
                e.Row.Cells[4].Text = string.Format("{0:N0}", Convert.ToInt32(dt.Rows[0]["CheckOutQty"]));
                e.Row.Cells[0].Text = Resources.SelteRiaFace.Summary;
            }
        }

        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            try
            {
                string message = "";
                GridView gv = gvData;
                // Paging is switched off so the export holds every row of the unpaged result.
                gv.AllowPaging = false;
                gv.DataSource = (DataTable)Session["BlackPartQCCheck:dtTotal"];
                gv.DataBind();
                // SaveToExcel writes the grid to the Response under fileName; its result only
                // picks which message is shown.
                if (ExcelUtil.SaveToExcel(fileName, gv, Response, out message))
                {
                    WriteClientMessageForAjax(Master.Page, Fenreno.BLL.MessageType.Information, Resources.SelteRiaFace.ExportSuccess);
                }
                else
                {
                    WriteClientMessageForAjax(Master.Page, Fenreno.BLL.MessageType.Information, Resources.SelteRiaFace.ExportFail);
                }
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, Fenreno.BLL.MessageType.Error, ex.Message);
            }

        }

        /// <summary>
        /// Deletes each file in dir whose path contains userID, setting its attributes to Normal
        /// before deleting. GetFileSystemEntries also returns folders, and File.Exists filters
        /// those out. Errors are rethrown to the caller.
        /// </summary>
        private static void DeleteFolder(string dir, string userID)
        {
            try
            {
                string[] DirArray = Directory.GetFileSystemEntries(dir);
                foreach (string fl in DirArray)
                {
                    if (fl.Contains(userID))
                    {
                        if (File.Exists(fl))
                        {
                            FileInfo fi = new FileInfo(fl);
                            if (fi.Attributes.ToString().IndexOf("Readonly") != 1)
                            {
                                fi.Attributes = FileAttributes.Normal;
                            }
                            File.Delete(fl);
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

            // With "*", gvData.PageSize stays as it was, and QueryData then uses 10.
            if (ddltopN.SelectedValue != "*")
            {
                pageSize = Convert.ToInt32(ddltopN.SelectedValue);
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }
            QueryData(0);
        }
        #region GridView排序
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string sortExpression = e.SortExpression;
            string sortDir = "ASC";
            // Clicking the same column again flips the direction, while a new column starts at
            // ASC. For example, clicking Shift twice gives ASC and then DESC. The state sits in
            // grid attributes, so it survives postbacks.
            if (sortExpression == gvData.Attributes["SortExpression"])
            {
                sortDir = (gvData.Attributes["SortDirection"].ToString() == sortDir) ? "DESC" : "ASC";
            }
            gvData.Attributes["SortExpression"] = sortExpression;
            gvData.Attributes["SortDirection"] = sortDir;
            BindgvData();
        }

        /// <summary>
        /// 绑定gvData控件
        /// </summary>
        private void BindgvData()
        {
            string sortExpression = gvData.Attributes["SortExpression"];
            string sortDir = gvData.Attributes["SortDirection"];
            // An ORDER BY clause is built only for ASC or DESC on a known column, so arbitrary
            // text never enters the SQL. Otherwise rowFilter keeps whatever value it already had.
            if (!(string.IsNullOrEmpty(sortExpression) || string.IsNullOrEmpty(sortDir))
                && (sortDir == "ASC" || sortDir == "DESC")
                && IsSortableColumn(sortExpression))
            {
                rowFilter = " order by " + string.Format("{0} {1}", sortExpression, sortDir);


            }
            // Queries again at the pager's current index, so a sort or pager move stays on the
            // same page.
            QueryData(ucPaging.PageIndex);
        }

        private bool IsSortableColumn(string sortExpression)
        {
            foreach (DataControlField field in gvData.Columns)
            {
                // The match is ordinal, so it is case-sensitive. If no grid column matches, the
                // columns of the last page table are tried next.
                if (string.Equals(field.SortExpression, sortExpression, StringComparison.Ordinal))
                    return true;
            }
            DataTable dt = Session["BlackPartQCCheck:gvData"] as DataTable;
            return dt != null && dt.Columns.Contains(sortExpression);
        }
        #endregion

        protected void BindBlackPartName()
        {

            try
            {
                string strSQL;
                // Lists the distinct part names that are not null, as both text and value.
                strSQL = "select distinct Black_Pin from  ZZ_BlackPartQCCheck_Summary where black_Pin is not null";
                Session["BlackPartQCCheck:BlackPartName"] = DBlayer.ExecuteQuery(strSQL);
                //DropDownList控件绑定
                ddlBlackPartName.DataSource = (DataTable)Session["BlackPartQCCheck:BlackPartName"];
                ddlBlackPartName.DataTextField = "Black_Pin";
                ddlBlackPartName.DataValueField = "Black_Pin";
                ddlBlackPartName.DataBind();

                // The catch-all item is added after DataBind, so it sits last in the list. Its
                // value "%" makes the LIKE filter match every part.
                ddlBlackPartName.Items.Add(new ListItem("==选择全部==", "%"));
                ddlBlackPartName.SelectedValue = "%";
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, Fenreno.BLL.MessageType.Error, ex.Message);

            }


        }

        protected void InitializeControl()
        {
            // Depends on the server culture; dashes are turned into slashes before the text is
            // parsed again in SQLDataString.
            txtStartDate.Text = DateTime.Now.ToShortDateString().Replace("-", "/");
            BindBlackPartName();


        }
        /// <summary>
        /// Returns a one-row table with the same schema, holding summed batch, piece and check-out
        /// counts. Null or empty values count as 0, so rows of 5, null and 7 give 12. A null dt
        /// throws, and the exception is rethrown.
        /// </summary>
        private DataTable SummaryData(DataTable dt)
        {
            try
            {
                DataTable dtCopy = dt.Clone();
                DataRow dr = dtCopy.NewRow();
                dr["TotalBatchQty"] = 0;
                dr["TotalPcsQty"] = 0;
                dr["CheckOutQty"] = 0;
                foreach (DataRow rd in dt.Rows)
                {
                    dr["TotalBatchQty"] = System.Convert.ToInt32(dr["TotalBatchQty"].ToString()) + System.Convert.ToInt32((rd["TotalBatchQty"].ToString()== ""? "0": rd["TotalBatchQty"].ToString()));
                    dr["TotalPcsQty"] = System.Convert.ToInt32(dr["TotalPcsQty"].ToString()) + System.Convert.ToInt32((rd["TotalPcsQty"].ToString() == "" ? "0" : rd["TotalPcsQty"].ToString()));
                    dr["CheckOutQty"] = System.Convert.ToInt32(dr["CheckOutQty"].ToString()) + System.Convert.ToInt32((rd["CheckOutQty"].ToString() == "" ? "0" : rd["CheckOutQty"].ToString()));
                }
                dtCopy.Rows.Add(dr);
                return dtCopy;
            }
            catch (Exception)
            {
                throw;
            }

        }

    }
}
