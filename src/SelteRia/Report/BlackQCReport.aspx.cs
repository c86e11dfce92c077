/*
 * Builds a shift-based production report page: it takes a date and filter choices, assembles an
 * Oracle query over zz_blackqcreport_summary, and shows one page of the result in gvData with a
 * totals footer. Control comes back through UpdatePanel1_AJAXRefresh, which sends query, page-size
 * and paging events to QueryData. QueryData keeps two results in Session: the current page, used
 * by gvData_PageIndexChanging, and the full unpaged result, used by the footer and the Excel
 * export. Sort choices are kept in gvData.Attributes and are turned into an ORDER BY in BindgvData
 * before the query runs again.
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
namespace SelteRia.Report
{
    public partial class BlackQCReport : Fenreno.BLL.PageBase
    {
        #region 全局变量声明
        /// <summary>
        /// Rows per page; a new page instance starts at 15 on each request, and QueryData
        /// overwrites it from ddltopN before every query.
        /// </summary>
        int pageSize = 15;
        String userID = "Admin";
        /// <summary>
        /// Name passed to ExcelUtil.SaveToExcel when the full result is exported.
        /// </summary>
        String fileName = "BlackQCReport.xls";
        Fenreno.BLL.RpsManage rpsManage = new Fenreno.BLL.RpsManage();
        FenrenoExtendion.Common.DataBaseLayer DBlayer = new FenrenoExtendion.Common.DataBaseLayer();

        /// <summary>
        /// Binding source for gvData; QueryData clears it and then merges the freshly queried page
        /// into it, so rows from an earlier query never carry over.
        /// </summary>
        System.Data.DataTable dv = new DataTable();
        /// <summary>
        /// Filled by QueryData from the record count that QueryLikeCondition returns, then handed
        /// to the paging control.
        /// </summary>
        int TotalPageCount;
        int TotalRecordCount;
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // The permission check runs on every request, postbacks included, before any control
            // is touched.
            base.checkUserPermission("BlackQCReport.aspx");
          
            this.lblFunctionTitle.Text = this.GetProName("BlackQCReport.aspx");
            if (!IsPostBack)
            {
                // Runs only on first load; the overwritten field is not kept across requests.
                userID = Session["UserID"].ToString();
                SetControlsCallbackArgument();
                // The readonly attribute stops typing in the browser, so the date can only be
                // changed by other client-side means.
                txtStartDate.Attributes.Add("readonly", "true");
                InitializeControl();
                // Replacing "-" with "/" gives the text the same separator as the 'yyyy/MM/dd'
                // mask that SQLDataString passes to TO_DATE.
                this.txtStartDate.Text = DateTime.Now.ToShortDateString().Replace("-", "/");
            }
        }

        /// <summary>
        /// Tags each control with the key that UpdatePanel1_AJAXRefresh switches on to find out
        /// which control raised the refresh.
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            this.ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
            this.ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            this.ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            this.ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            this.ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
            this.ddlEQPName.Attributes.Add("CallbackArgument", "ddlEQPName");
            this.ddlBlackPartName.Attributes.Add("CallbackArgument", "ddlBlackPartName");
            this.ddlShift.Attributes.Add("CallbackArgument", "ddlShift");
            this.ddlBlackCategory.Attributes.Add("CallbackArgument", "ddlBlackCategory");
            
        }

        /// <summary>
        /// Central AJAX handler. The paging user control is matched by its runtime type name first,
        /// because a user control is not a WebControl and the cast below would fail on it.
        /// </summary>
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            System.Web.UI.WebControls.WebControl ctrl = null;
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                onDataTableMovePaged();
            }
            else
            {
                ctrl = (System.Web.UI.WebControls.WebControl)sender;
                // Only the query button, the hide/show button and ddltopN trigger an action; the
                // filter dropdown tags and "ucPaging" fall through without doing anything.
                switch (ctrl.Attributes["CallbackArgument"])
                {
                    case "ImgBtnQuery":
                        QueryData(0);
                        break;
                    case "ImgBtn_Hide_show":
                        ShowOrHide();
                        break;
                    case "ddltopN":
                        ddltopN_SelectedIndexChanged();
                        break;
                    case "ucPaging":
                        break;
                }
            }
        }
        
        /// <summary>
        /// Runs the report query for one page: builds the SQL, fetches the requested page with the
        /// total count, stores the page and the full result in Session, then binds the grid and the
        /// pager.
        /// </summary>
        protected void QueryData(int pageIndex)
        {
            try
            {

                dv.Clear();
                // The "*" (all) choice of ddltopN is given a page size of 10 here.
                pageSize = this.ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(this.ddltopN.SelectedValue);
                string sqlString = SQLDataString();
                // SQLDataString returns null when no start date is entered; it has already shown
                // the warning, so nothing is bound.
                if (sqlString == null)
                    return;

                // rowFilter is added after the closing "S" alias, so an " order by col dir" set by
                // BindgvData sorts the outer select.
                sqlString = sqlString + rowFilter;
                TotalRecordCount = 0;
                //添加查询全部数据的语句
                System.Data.DataTable dt;
                // Returns only the rows of pageIndex and gives the total matching row count
                // through the out parameter.
                dt = rpsManage.QueryLikeCondition(sqlString, pageIndex, pageSize, out TotalRecordCount);

                // The full unpaged result is kept so that the footer totals and the Excel export
                // cover every matching row, not just the visible page.
                this.Session["BlackQCReport:dtTotal"] = rpsManage.ABClearInOutQueryData(sqlString);

                // Rounds the page count up: for example 31 records at 15 per page gives 31 % 15 =
                // 1, so 2 + 1 = 3 pages; 30 records gives exactly 2.
                TotalPageCount = TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : (TotalRecordCount / pageSize) + 1;

                if (dt != null)
                {
                    this.ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);
                    Session["BlackQCReport:gvData"] = dt;
                    dv.Merge(dt);
                    gvData.DataSource = dv;
                    gvData.DataBind();
                }


            }
            catch (Exception ex)
            {
                // Any failure shows only the generic search-failed message; the exception text is
                // not shown to the user.
                this.WriteClientMessageForAjax(base.Master.Page, Fenreno.BLL.MessageType.Failure, Resources.SelteRiaFace.SearchFail);
            }

        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal; null passes
        /// through as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the report SQL for the current filters, or null after warning the user when the
        /// start date is empty.
        /// </summary>
        private string SQLDataString()
        {
            if (this.txtStartDate.Text.Trim().Length == 0)
            {
                this.WriteClientMessageForAjax(base.Master.Page, Fenreno.BLL.MessageType.Warning, Resources.Message.MustInput, lbstartdate.Text);
                return null;
            }
          
            
            string startDate = EscapeSql(this.txtStartDate.Text.Trim());
       
            string sqlString;
            // The innermost select groups one window's rows per shift date, machine, type-mode,
            // part and shift. It covers from 20:00 of the previous day, because TO_DATE(...) - 1
            // subtracts one day, up to 20:00 of the chosen day. The expected piece count is 3600 /
            // cycle * holes * 11.7 * JDLV / 100 - test_lost - real_loss. For example, cycle 36, 4
            // holes and JDLV 50 give 100 * 4 * 11.7 * 0.5 = 234; with test_lost 10 and real_loss 4
            // that is 220, and 198 pieces cut gives ZT_LV 0.9. MX_LV is (ZT_LV * holes +
            // real_loss) / holes and DC_LV is ZT_LV / MX_LV. Every ratio is set to 0 when cycle or
            // holes is 0, so there is no division by zero. gtai_no is matched as a prefix and the
            // other filters as a substring, so the "%" "all" value matches any value.
            sqlString = @" SELECT S.gtai_no,
       S.bfmb,
       S.liao_type,
       S.cycle,
       S.JDLV,
       S.shcut_hole_num, --应剪穴数
       ROUND(S.ZT_LV * S.shcut_hole_num, 1) cut_hole_num, --实际剪穴数
       ROUND(S.shcut_pcs_num, 3) shcut_pcs_num, ---应剪总片量
       S.cut_pcs_num, --实剪总片量
     (case when S.cycle=0 or S.shcut_hole_num=0 then 0 else   ROUND((S.ZT_LV * S.shcut_hole_num + S.real_loss) / S.shcut_hole_num,
             3) end )MX_LV, --满穴率
       ROUND(S.ZT_LV, 3) ZT_LV, --直通率
     ( case when S.cycle=0 or S.shcut_hole_num=0 then 0 else  round(s.ZT_LV /
             ((S.ZT_LV * S.shcut_hole_num + S.real_loss) / S.shcut_hole_num),
             3) end )DC_LV, --达成率
       S.test_lost,
       S.cut_person,
       S.real_loss,
       S.shift
  FROM (select t.gtai_no,
               t.bfmb,
               t.liao_type,
               t.cycle,
               t.JDLV,
               t.shcut_hole_num, --应剪穴数
              ( case when t.cycle=0 or t.shcut_hole_num=0 then 0 else ((3600 / cycle * t.shcut_hole_num *11.7* t.JDLV / 100) -
               t.test_lost - t.real_loss) end )shcut_pcs_num, ---应剪总片量
               t.cut_pcs_num, --实剪总片量
              (case when t.cycle=0 or t.shcut_hole_num=0 then 0 else  cut_pcs_num / ((3600 / cycle * t.shcut_hole_num *11.7*  t.JDLV / 100) -
               t.test_lost - t.real_loss) end )ZT_LV, --直通率
               t.test_lost,
               t.cut_person,
               t.real_loss,
               t.shift
          from (select substr(dateshift(CREATE_DATE), 1, 8) shiftDate,
                       gtai_no,
                       G_TYPE || '-'||mode_type bfmb, --机种+部番+模别
                       liao_type, --料号
                       nvl(cycle_1,0) cycle, --周期
                       JDLV, --稼动率
                       shcut_hole_num, --应剪穴数
                       sum(cut_pcs_num) cut_pcs_num, --实剪片量
                         test_lost, --测耗
                       max(cut_person) cut_person, --实剪片人数
                       sum(real_loss) real_loss, --外观不良品
                       shift --班别
                  from zz_blackqcreport_summary
                where CREATE_DATE >=TO_DATE('" + startDate + @" 20:00:00', 'yyyy/MM/dd hh24:mi:ss')-1 AND CREATE_DATE <=TO_DATE('" + startDate + @" 20:00:00', 'yyyy/MM/dd hh24:mi:ss') and
                         gtai_no LIKE '" + EscapeSql(ddlEQPName.SelectedValue) + @"%'
                        and shift LIKE '%" + EscapeSql(ddlShift.SelectedValue) + @"%'
                        and G_TYPE like '%" + EscapeSql(ddlBlackPartName.SelectedValue) + @"%'
                        and mode_type like '%" + EscapeSql(txtMold.Text) + @"%'
                 group by substr(dateshift(CREATE_DATE), 1, 8),
                          gtai_no,
                          G_TYPE || '-'|| mode_type,
                          liao_type,
                            test_lost,
                          cycle_1,
                          JDLV, --稼动率
                          shcut_hole_num,
                          shift) t) S";
            return sqlString;
        }

        /// <summary>
        /// Built-in GridView paging that rebinds from the page cached in Session instead of
        /// querying again.
        /// </summary>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
 
            gvData.PageIndex = e.NewPageIndex;
            gvData.DataSource = (DataTable)Session["BlackQCReport:gvData"];
            gvData.DataBind();
        }
        /// <summary>
        /// Paging-control handler: it reads the page size again from ddltopN and requeries at the
        /// control's current page index through BindgvData.
        /// </summary>
        private void onDataTableMovePaged()
        {
            try
            {
                pageSize = this.ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(this.ddltopN.SelectedValue);
                BindgvData();
            }
            catch (Exception ex)
            {
                this.WriteClientMessageForAjax(this.Page, Fenreno.BLL.MessageType.Failure, ex.Message);
            }
        }

        /// <summary>
        /// Adds hover handlers to data rows only; header, footer and pager rows return early.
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
            catch (Exception ex)
            {
                this.WriteClientMessage(this.Page, Fenreno.BLL.MessageType.Failure, ex.Message);
            }
        }
        /// <summary>
        /// Formats data cells and fills the footer. Cells 5 to 12 line up with the footer columns
        /// below: hole, piece and loss counts as N0, for example 1234.56 becomes "1,235", and the
        /// three rates (cells 9 to 11) as N1.
        /// </summary>
        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {


            //明细
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                //设置鼠标经过背景色
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
                e.Row.Cells[5].Text = String.Format("{0:N0}", Convert.ToInt32(e.Row.Cells[5].Text));
                e.Row.Cells[6].Text = String.Format("{0:N0}", Convert.ToDouble(e.Row.Cells[6].Text));
                e.Row.Cells[7].Text = String.Format("{0:N0}", Convert.ToDouble(e.Row.Cells[7].Text));
                e.Row.Cells[12].Text = String.Format("{0:N0}", Convert.ToDouble(e.Row.Cells[12].Text));
                e.Row.Cells[8].Text = String.Format("{0:N0}", Convert.ToDouble(e.Row.Cells[8].Text));
                e.Row.Cells[9].Text = String.Format("{0:N1}", Convert.ToDouble(e.Row.Cells[9].Text));
                e.Row.Cells[10].Text = String.Format("{0:N1}", Convert.ToDouble(e.Row.Cells[10].Text));
                e.Row.Cells[11].Text = String.Format("{0:N1}", Convert.ToDouble(e.Row.Cells[11].Text));

            }
            //合计
            if (e.Row.RowType == DataControlRowType.Footer)
            {

                // Footer totals come from the full Session result, so they stay the same on every
                // page.
                System.Data.DataTable dtTotal = SummaryData((DataTable)Session["BlackQCReport:dtTotal"]);

                e.Row.Cells[0].Text = Resources.SelteRiaFace.Summary;
                e.Row.Cells[5].Text = String.Format("{0:N0}", Convert.ToInt32(dtTotal.Rows[0]["shcut_hole_num"]));
                e.Row.Cells[6].Text = String.Format("{0:N0}", Convert.ToDouble(dtTotal.Rows[0]["cut_hole_num"]));
                e.Row.Cells[7].Text = String.Format("{0:N0}", Convert.ToDouble(dtTotal.Rows[0]["shcut_pcs_num"]));
                e.Row.Cells[8].Text = String.Format("{0:N0}", Convert.ToDouble(dtTotal.Rows[0]["cut_pcs_num"]));
                e.Row.Cells[9].Text = String.Format("{0:N1}", Convert.ToDouble(dtTotal.Rows[0]["MX_LV"]));
                e.Row.Cells[10].Text = String.Format("{0:N1}", Convert.ToDouble(dtTotal.Rows[0]["ZT_LV"]));
                e.Row.Cells[11].Text = String.Format("{0:N1}", Convert.ToDouble(dtTotal.Rows[0]["DC_LV"]));
                e.Row.Cells[12].Text = String.Format("{0:N0}", Convert.ToDouble(dtTotal.Rows[0]["test_lost"]));
                
            }

        }
        /// <summary>
        /// Exports every matching row: paging is switched off and gvData is bound to the full
        /// Session result before it is handed to ExcelUtil.
        /// </summary>
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            try
            {
                string message = "";
                GridView gridView = this.gvData;              
                // This changes the page's own grid, so the export rendering contains all rows
                // rather than one page.
                gridView.AllowPaging = false;
                gridView.DataSource = (DataTable)Session["BlackQCReport:dtTotal"];
                gridView.DataBind();
                if (Fenreno.BLL.ExcelUtil.SaveToExcel(this.fileName, gridView, this.Response, out message))
                {                  
                    this.WriteClientMessageForAjax(base.Master.Page, Fenreno.BLL.MessageType.Warning, Resources.SelteRiaFace.ExportSuccess);
                }
                else
                {
                    this.WriteClientMessageForAjax(base.Master.Page, Fenreno.BLL.MessageType.Warning, Resources.SelteRiaFace.ExportFail);
                }
            }
            catch (Exception ex)
            {
                this.WriteClientMessageForAjax(base.Master.Page, Fenreno.BLL.MessageType.Failure, ex.Message);
            }
        }
        /// <summary>
        /// Deletes the files in dir whose path contains userID; entries that do not match are
        /// skipped, and matching directories are left alone because File.Exists is false for them.
        /// Errors are rethrown to the caller.
        /// </summary>
        private static void DeleteFolder(string dir, string userID)
        {
            try
            {
                string[] fileNames = Directory.GetFileSystemEntries(dir);
                for (int i = 0; i < fileNames.Length; i++)
                {
                    string f = fileNames[i];
                    if (!f.Contains(userID))
                        continue;
                    if (File.Exists(f))
                    {
                        FileInfo fileInfo = new FileInfo(f);
                        if (fileInfo.Attributes.ToString().IndexOf("Readonly") != 1)
                        {
                            // The attributes are reset to Normal before deleting, because
                            // File.Delete throws on a read-only file.
                            fileInfo.Attributes = System.IO.FileAttributes.Normal;
                        }
                        File.Delete(f);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Applies a new page size and always restarts at page 0; for "*" the grid's PageSize is
        /// left as it is, and QueryData uses 10.
        /// </summary>
        protected void ddltopN_SelectedIndexChanged()
        {
            if (ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(this.ddltopN.SelectedValue);
                pageSize = Convert.ToInt32(this.ddltopN.SelectedValue);
            }
            QueryData(0);
        }
        /// <summary>
        /// Clicking the same column again toggles ASC and DESC; a different column starts at ASC.
        /// For example, cycle gives ASC, cycle again gives DESC, and cycle a third time gives ASC.
        /// </summary>
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            //获取正在排序的字段
            string sortExpression = e.SortExpression;
            string sortDirection = "ASC";   //默认按升序排序
            //比较字段，确定排序顺序（是升序还是降序）
            if (sortExpression == gvData.Attributes["SortExpression"])
            {
                //在变量中保存当前的排序顺序，并用于后续的排序
                sortDirection = gvData.Attributes["SortDirection"].ToString() == sortDirection ? "DESC" : "ASC";
            }
            // WebControl attributes are kept in view state, so the sort choice survives postbacks
            // without any other storage.
            gvData.Attributes["SortExpression"] = sortExpression;
            gvData.Attributes["SortDirection"] = sortDirection;
            BindgvData();
        }
        /// <summary>
        /// Turns the stored sort into rowFilter and requeries at the pager's current page.
        /// </summary>
        private void BindgvData()
        {
            string sortExpression = gvData.Attributes["SortExpression"];
            string sortDirection = gvData.Attributes["SortDirection"];
            // Only an expression equal to a declared column's SortExpression, with exactly ASC or
            // DESC, is put into the ORDER BY text that is appended to the SQL.
            if (!(string.IsNullOrEmpty(sortExpression) || string.IsNullOrEmpty(sortDirection))
                && IsSortableColumn(sortExpression)
                && (sortDirection == "ASC" || sortDirection == "DESC"))
            {
                rowFilter = " order by " + string.Format("{0} {1}", sortExpression, sortDirection);
            }
            QueryData(this.ucPaging.PageIndex);
        }

        /// <summary>
        /// Ordinal, case-sensitive match against each gvData column's SortExpression; false when no
        /// column matches.
        /// </summary>
        private bool IsSortableColumn(string sortExpression)
        {
            foreach (DataControlField field in gvData.Columns)
            {
                if (string.Equals(field.SortExpression, sortExpression, StringComparison.Ordinal))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Collapses the full result into a one-row table with the same columns: counts are summed
        /// and the three rates are averaged.
        /// </summary>
        private System.Data.DataTable SummaryData(System.Data.DataTable dt)
        {
            try
            {
             
                //设置统计结果的表结构
                System.Data.DataTable resultTable = dt.Clone();

                // An empty result gives null rather than a row of zeros.
                if (dt.Rows.Count == 0)
                    return null;

                DataRow newRow = resultTable.NewRow();
                newRow["shcut_hole_num"] = 0;
                newRow["cut_hole_num"] = 0;
                newRow["shcut_pcs_num"] = 0;
                newRow["cut_pcs_num"] = 0;
                newRow["cut_hole_num"] = 0;
                newRow["MX_LV"] = 0;
                newRow["ZT_LV"] = 0;
                newRow["test_lost"] = 0;
                newRow["DC_LV"] = 0;

                //开始根据明细统计

                foreach (DataRow dr in dt.Rows)
                {
                    // A DBNull cell turns into "" through ToString and is counted as 0.
                    newRow["shcut_hole_num"] = Convert.ToInt32(newRow["shcut_hole_num"].ToString()) + Convert.ToInt32(dr["shcut_hole_num"].ToString() == "" ? "0" : dr["shcut_hole_num"].ToString());
                    newRow["cut_hole_num"] = Convert.ToDouble(newRow["cut_hole_num"].ToString()) + Convert.ToDouble(dr["cut_hole_num"].ToString() == "" ? "0" : dr["cut_hole_num"].ToString());
                    newRow["shcut_pcs_num"] = Convert.ToDouble(newRow["shcut_pcs_num"].ToString()) + Convert.ToDouble(dr["shcut_pcs_num"].ToString() == "" ? "0" : dr["shcut_pcs_num"].ToString());
                    newRow["cut_pcs_num"] = Convert.ToDouble(newRow["cut_pcs_num"].ToString()) + Convert.ToDouble(dr["cut_pcs_num"].ToString() == "" ? "0" : dr["cut_pcs_num"].ToString());
                    newRow["test_lost"] = Convert.ToDouble(newRow["test_lost"].ToString()) + Convert.ToDouble(dr["test_lost"].ToString() == "" ? "0" : dr["test_lost"].ToString());
                    newRow["MX_LV"] = Convert.ToDouble(newRow["MX_LV"].ToString()) + Convert.ToDouble(dr["MX_LV"].ToString() == "" ? "0" : dr["MX_LV"].ToString());
                    newRow["ZT_LV"] = Convert.ToDouble(newRow["ZT_LV"].ToString()) + Convert.ToDouble(dr["ZT_LV"].ToString() == "" ? "0" : dr["ZT_LV"].ToString());
                    newRow["DC_LV"] = Convert.ToDouble(newRow["DC_LV"].ToString()) + Convert.ToDouble(dr["DC_LV"].ToString() == "" ? "0" : dr["DC_LV"].ToString());

                }

                //计算直事率
                newRow["MX_LV"] = Convert.ToDouble(newRow["MX_LV"].ToString()) / dt.Rows.Count;
                // The rates are plain means over rows, not weighted by volume; for example ZT_LV
                // values 0.9 and 0.7 give 0.8.
                newRow["ZT_LV"] = Convert.ToDouble(newRow["ZT_LV"].ToString()) / dt.Rows.Count;
                newRow["DC_LV"] = Convert.ToDouble(newRow["DC_LV"].ToString()) / dt.Rows.Count;


                resultTable.Rows.Add(newRow);
                return resultTable;


            }
            catch (Exception)
            {
                throw;
            }
        }


        #region 获取作业机种名
        /// <summary>
        /// Fills the machine dropdown from the summary table and caches the table in Session; the
        /// appended "==选择全部==" item with value "%" is selected so that the default filter matches
        /// every gtai_no.
        /// </summary>
        protected void BindEQPName()
        {
            try
            {
                ddlEQPName.Items.Clear();
                string sqlstr;

                sqlstr = "select gtai_no,gtai_name from zz_blackqcreport_summary";

                this.Session["BlackQCReport:EQPName"] = DBlayer.ExecuteQuery(sqlstr);
                this.ddlEQPName.DataSource = (DataTable)this.Session["BlackQCReport:EQPName"];
                this.ddlEQPName.DataTextField = "gtai_name";
                this.ddlEQPName.DataValueField = "gtai_no";
                this.ddlEQPName.DataBind();
                this.ddlEQPName.Items.Add(new ListItem("==选择全部==", "%"));
                this.ddlEQPName.SelectedValue = "%";
            }
            catch (Exception ex)
            {
                this.WriteClientMessageForAjax(base.Master.Page, Fenreno.BLL.MessageType.Failure, ex.Message);
            }

        }
        #endregion
        #region 获取作业品名
        /// <summary>
        /// Fills the type dropdown with the distinct non-null G_TYPE values in sorted order, and
        /// selects the appended "%" item so the default filter matches any type.
        /// </summary>
        protected void BindBlackPartName()
        {
            try
            {
                ddlBlackPartName.Items.Clear();
                string sqlstr;

                sqlstr = "select distinct t.G_TYPE  from zz_blackqcreport_summary   t where  t.G_TYPE is not null order by t.G_TYPE";

                this.Session["BlackQCReport:BlackPartName"] = DBlayer.ExecuteQuery(sqlstr);
                this.ddlBlackPartName.DataSource = (DataTable)this.Session["BlackQCReport:BlackPartName"];
                this.ddlBlackPartName.DataTextField = "G_TYPE";
                this.ddlBlackPartName.DataValueField = "G_TYPE";
                this.ddlBlackPartName.DataBind();
                this.ddlBlackPartName.Items.Add(new ListItem("==选择全部==", "%"));
                this.ddlBlackPartName.SelectedValue = "%";
            }
            catch (Exception ex)
            {
                this.WriteClientMessageForAjax(base.Master.Page, Fenreno.BLL.MessageType.Failure, ex.Message);
            }
        }
        #endregion

        #region 初始化页面
        /// <summary>
        /// Sets today's date first and then loads both dropdowns, so the default query covers all
        /// machines and types for the current window.
        /// </summary>
        protected void InitializeControl()
        {
            this.txtStartDate.Text = DateTime.Now.ToShortDateString().Replace("-", "/");
            this.BindEQPName();
            this.BindBlackPartName();
        }
        #endregion
    }
}
