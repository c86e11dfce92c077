/*
 * Serves a daily report page that filters a summary table by a chosen date and several drop-down
 * and text filters, shows the result in a paged, sortable grid with a totals footer, and can
 * export it to Excel. Control events arrive through UpdatePanel1_AJAXRefresh, which dispatches on
 * the CallbackArgument attribute set at first load. Query and paging both end in QueryData, which
 * builds the SQL from SQLDataString plus the rowFilter sort clause. QueryData stores its results
 * in two Session entries: the current page table for grid paging, and the full result for the
 * footer totals and the export.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Fenreno.BLL;   
using SelteRia;
using FenrenoExtendion.Common;
namespace SelteRia.Report
{
    public partial class WhiteQCReport : PageBase
    {
        /// <summary>
        /// Default rows per page; QueryData and onDataTableMovePaged overwrite it from ddltopN
        /// before each query, and use 10 when "*" is chosen.
        /// </summary>
        private int pageSize = 15;  //每1页显示条数                                                                        
        private string userID = "Admin";
        /// <summary>
        /// File name handed to ExcelUtil.SaveToExcel when the grid is exported.
        /// </summary>
        private String fileName = "WhiteQCReport.xls"; //输出excel	
        RpsManage rpsManage = new RpsManage();
       FenrenoExtendion.Common.DataBaseLayer DBlayer = new FenrenoExtendion.Common.DataBaseLayer();
        DataTable dv = new DataTable();

        /// <summary>
        /// Set by QueryData on each query and passed to the paging control.
        /// </summary>
        private int TotalPageCount;
        private int TotalRecordCount;

        protected void Page_Load(object sender, EventArgs e)
        {
           
            // Runs on every request, postbacks included, before any data is bound.
            checkUserPermission("WhiteQCReport.aspx");
            // 会根据 Web.Xml 替换 Tatle
            this.lblFunctionTitle.Text = GetProName("WhiteQCReport.aspx");
            // Lists and defaults are filled only on the first load, so later postbacks keep the
            // user's selections.
            if (!IsPostBack)
            {
                // A read-only box cannot be typed into, so the date is entered another way.
                txtStartDate.Attributes.Add("readonly", "true");
                // Throws if the session has no UserID entry.
                userID = this.Session["UserID"].ToString();
                SetControlsCallbackArgument();
                BindType();
                BindShootEqp();
                BindFanNo();
                // Turns dash separators into slashes, matching the slash-separated format mask
                // that the query passes to TO_DATE.
                txtStartDate.Text = DateTime.Now.ToShortDateString().Replace("-", "/");
                
            }                                
        }

        #region 控件触发AJAX事件，Ajax方法

        /// <summary>
        /// 设置控件触发AJAX事件
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            // 设置按鈕點擊事件
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");

            // Each value here must match a case label in UpdatePanel1_AJAXRefresh, or that
            // control's callback falls through to the default case and does nothing.
            this.ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            this.ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            this.ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
            this.ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
        }

        /// <summary>
        /// 控件触发AJAX事件
        /// </summary>
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl ctrl = null;

            // The paging user control is recognised by its runtime type name rather than by an
            // attribute, so it goes to onDataTableMovePaged before the WebControl cast.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                onDataTableMovePaged();
            }
            else
            {
                ctrl = (WebControl)sender;

                switch (ctrl.Attributes["CallbackArgument"])
                {
                    case "ImgBtnQuery":
                        // A new query always starts again from page 0.
                        this.QueryData(0);
                        break;

                    case "ddltopN":
                        this.ddltopN_SelectedIndexChanged();
                        break;

                    case "ImgBtn_Hide_show":
                        base.ShowOrHide();
                        break;
                    // Paging is already handled by the type check above, so nothing is done here.
                    case "ucPaging":
                        break;

                    default:
                        break;
                }
            }
        }
        #endregion

        #region GRID视图事件

        /// <summary>
        /// 查询数据
        /// </summary>
        protected void QueryData(int pageIndex)
        {
            try
            {

                dv.Clear();

                // With ddltopN at "*", 10 rows per page are used; any other value must parse as an
                // integer, or the catch below reports a search failure.
                this.pageSize = this.ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(this.ddltopN.SelectedValue);

                string SelectSQL = SQLDataString();
                // Null means the date was empty; SQLDataString has already shown the message.
                if (SelectSQL == null) return;

                // rowFilter holds the ORDER BY clause set in BindgvData, or whatever it last held
                // if no valid sort was applied.
                SelectSQL += rowFilter;
                this.TotalRecordCount = 0;

                // Fetches only the requested page and returns the total row count through the out
                // parameter.
                DataTable dt = rpsManage.QueryLikeCondition(SelectSQL, pageIndex, pageSize, out TotalRecordCount);
                // Keeps the result of ABClearInOutQueryData for the same SQL; the footer totals
                // and the Excel export both read this entry.
                this.Session["WhiteQCReport:dtTotal"] = rpsManage.ABClearInOutQueryData(SelectSQL);

                
                // Rounds up so a partial last page counts: 31 records at 15 per page give 31 % 15
                // = 1, so 31 / 15 + 1 = 3 pages.
                this.TotalPageCount = TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1;

                if (dt != null)
                {
                    this.ucPaging.BindUI(gvData.ID, dt, pageIndex, this.TotalRecordCount, this.TotalPageCount);
                    // The current page's table is kept for gvData_PageIndexChanging, which rebinds
                    // without querying.
                    this.Session["WhiteQCReport:gvData"] = dt;

                  
                    dv.Merge(dt);
                    gvData.DataSource = dv;
                    gvData.DataBind();
                }

            }
            catch (Exception)
            {
                // Any exception in building, running or binding the query shows only the generic
                // search-failed message.
                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Error, Resources.SelteRiaFace.SearchFail);
            }
        }

        //查询SQL

        private string SQLDataString()
        {
            if (txtStartDate.Text.Trim().Length == 0)
            {
                // Blocks the query when no date is given and names the date label in the message.
                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Info, Resources.Message.MustInput, lbstartdate.Text);
                return null;
            }
            // Convert.ToDateTime throws on text that is not a date; the exception goes to
            // QueryData's catch.
            string CREATE_DATE = Convert.ToDateTime(txtStartDate.Text.Trim()).ToString("yyyyMMdd");
            // The inner query groups rows for the window by machine, model string, material,
            // cycle, rate, holes, losses, shift and type, summing cut pieces and taking the
            // largest person count. The middle query computes shcut_pcs_num and ZT_LV. The outer
            // query derives cut_hole_num, MX_LV and DC_LV from ZT_LV.
            string sql;
            // Example: cycle 36, 4 holes, JDLV 90, test_lose 12, no other losses, 3780 cut pieces.
            // The base is 3600/36*4*11.7*90/100 = 4212, so shcut_pcs_num = 4200 and ZT_LV =
            // 3780/4200 = 0.9. From that, cut_hole_num = 3.6, MX_LV = 0.9 and DC_LV = 0.9/0.9 = 1.
            // The CASE tests return 0 when cycle or holes are 0, which avoids dividing by zero.
            sql = @"SELECT S.gtai_no,
       S.bfmb,
       S.liao_type,
       S.cycle,
       S.JDLV,
       S.shcut_hole_num, --应剪穴数
       ROUND(S.ZT_LV * S.shcut_hole_num, 1) cut_hole_num, --实际剪穴数
       ROUND(S.shcut_pcs_num, 3) shcut_pcs_num, ---应剪总片量
       S.cut_pcs_num, --实剪总片量
     (case when  cycle=0 or shcut_hole_num=0 then 0 else  ROUND((S.ZT_LV * S.shcut_hole_num + S.real_loss) / S.shcut_hole_num,
             3) end )MX_LV, --满穴率
       ROUND(S.ZT_LV, 3) ZT_LV, --直通率
    ( case when  cycle=0 or shcut_hole_num=0 then 0 else   round(s.ZT_LV /
             ((S.ZT_LV * S.shcut_hole_num + S.real_loss) / S.shcut_hole_num),
             3) end )DC_LV, --达成率
       S.test_lose,
       S.SINGLE_LOSE,
       S.cut_person,
       S.real_loss,
       S.shift,
       S.new_type
  FROM (select t.gtai_no,
               t.bfmb,
               t.liao_type,
               t.cycle,
               t.JDLV,
               t.shcut_hole_num, --应剪穴数
              ( case when cycle=0 or shcut_hole_num=0 then 0 else ((3600 / cycle * t.shcut_hole_num *11.7*  t.JDLV / 100) -
               t.test_lose - t.SINGLE_LOSE - T.real_loss) end) shcut_pcs_num, ---应剪总片量
               t.cut_pcs_num, --实剪总片量
             ( case when cycle=0 or shcut_hole_num=0 then 0 else  cut_pcs_num / ((3600 / cycle * t.shcut_hole_num *11.7*  t.JDLV / 100) -
               t.test_lose - t.real_loss) end) ZT_LV, --直通率
               t.test_lose,
               t.SINGLE_LOSE,
               t.cut_person,
               t.real_loss,
               t.shift,
               t.new_type
          from (select substr(dateshift(CREATE_DATE), 1, 8) shiftDate,
                       gtai_no,
                       G_TYPE || '-' || XUE_NO || '*' || shcut_hole_num ||
                       mode_type bfmb, --机种+部番+模别
                       liao_type, --料别
                       nvl(cycle_1,0) cycle, --周期
                       JDLV, --稼动率
                       nvl(shcut_hole_num,0) shcut_hole_num, --应剪穴数
                       sum(nvl(cut_pcs_num,0)) cut_pcs_num, --实剪片量
                       test_lose, --测耗
                       SINGLE_LOSE, --单测
                       max(cut_person) cut_person, --实剪片人数
                       real_loss, --外观不良品
                       shift, --班别
                       new_type --新旧机种
                  from zz_whiteqcreport_summary
                 where CREATE_DATE >=
                       TO_DATE('" + EscapeSql(txtStartDate.Text) + @" 20:00:00',
                               'yyyy/MM/dd hh24:mi:ss') - 1
                   AND CREATE_DATE <=
                       TO_DATE('" + EscapeSql(txtStartDate.Text) + @" 20:00:00',
                               'yyyy/MM/dd hh24:mi:ss')
                   and gtai_no LIKE '" + EscapeSql(ddlShootEqpName.SelectedValue) + @"%'
                   and XUE_NO LIKE '%" + EscapeSql(ddlFan_NO.SelectedValue) + @"%'
                    and shift LIKE '%" + EscapeSql(ddlShift.SelectedValue) + @"%'
                   and G_TYPE like
                       '%" + EscapeSql(ddlEqpType.SelectedValue) + @"%'
                   and mode_type like '%" + EscapeSql(txtMouldNum.Text) + @"%'
                 group by substr(dateshift(CREATE_DATE), 1, 8),
                          gtai_no,
                          G_TYPE || '-' || XUE_NO || '*' || shcut_hole_num ||
                          mode_type,
                          liao_type,
                          test_lose,
                          SINGLE_LOSE,
                          cycle_1,
                          JDLV, --稼动率
                          shcut_hole_num,
                          real_loss,
                          shift,
                          new_type) t) S";
            // The date window runs from 20:00 on the day before the chosen date to 20:00 on that
            // date, with both ends included, because subtracting 1 from an Oracle date moves it
            // back one day. A filter value of "%" becomes LIKE '%%' and matches any non-null
            // value.
            return sql;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value stays inside its quoted SQL literal: a'b
            // becomes a''b. Null becomes an empty string, which leaves the LIKE pattern as only
            // its wildcards.
            return value == null ? "" : value.Replace("'", "''");
        }
        #endregion

        /// <summary>
        /// 翻页
        /// </summary>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Rebinds from the stored page table without a new query, so only the rows of that
            // stored page are available.
            gvData.PageIndex = e.NewPageIndex;
            gvData.DataSource = (DataTable)this.Session["WhiteQCReport:gvData"];
            gvData.DataBind();
        }

        /// <summary>
        /// 数据分页
        /// </summary>
        private void onDataTableMovePaged()
        {
            try
            {
                // Same page-size rule as QueryData; any exception message is shown as is.
                this.pageSize = this.ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(this.ddltopN.SelectedValue);
                BindgvData();
               
            }
            catch (Exception x)
            {
                base.WriteClientMessageForAjax(this.Page, MessageType.Error, x.Message);
            }
        }
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                switch (e.Row.RowType)
                {
                    case DataControlRowType.DataRow:
                        // Applies the client hover style functions to data rows only; header,
                        // footer and pager rows are left alone.
                        e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                        e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");

                        break; 
                }
            }
            catch (Exception x)
            {
                WriteClientMessage(this.Page, MessageType.Error, x.Message);

            }

        }
        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                //滑鼠移動表格顏色變化
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                //滑鼠移出表格顏色還原
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
                
                // N0 rounds to a whole number with group separators, so 1234.5 shows as 1,235.
                // Each cell's text must parse as a decimal, or the row fails to bind.
                e.Row.Cells[5].Text = string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[5].Text));
                e.Row.Cells[6].Text = string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[6].Text));
                e.Row.Cells[7].Text = string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[7].Text));
                e.Row.Cells[8].Text = string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[8].Text));

                // These three cells use one decimal place, so 0.876 shows as 0.9.
                e.Row.Cells[9].Text = string.Format("{0:N1}", Convert.ToDecimal(e.Row.Cells[9].Text));
                e.Row.Cells[10].Text = string.Format("{0:N1}", Convert.ToDecimal(e.Row.Cells[10].Text));
                e.Row.Cells[11].Text = string.Format("{0:N1}", Convert.ToDecimal(e.Row.Cells[11].Text));

                e.Row.Cells[12].Text = string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[12].Text));
                e.Row.Cells[13].Text = string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[13].Text));
                e.Row.Cells[14].Text = string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[14].Text));
                e.Row.Cells[15].Text = string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[15].Text));


            }

            // Add Footer
            if (e.Row.RowType == DataControlRowType.Footer)
            {
                // Totals come from the full stored result, not the visible page. If that Session
                // entry is missing, SummaryData fails, so the footer depends on QueryData having
                // run first.
                DataTable dt = SummaryData((DataTable)Session["WhiteQCReport:dtTotal"]);
                e.Row.Cells[0].Text = Resources.SelteRiaFace.Summary;      
                // SummaryData always returns exactly one row, so Rows[0] is the totals row. Cells
                // 9 to 11 are left blank in the footer.
                e.Row.Cells[5].Text = string.Format("{0:N0}", Convert.ToDecimal(dt.Rows[0]["shcut_hole_num"].ToString()));//应剪穴数
                e.Row.Cells[6].Text = string.Format("{0:N0}", Convert.ToDecimal(dt.Rows[0]["cut_hole_num"].ToString()));//实剪穴数
                e.Row.Cells[7].Text = string.Format("{0:N0}", Convert.ToDecimal(dt.Rows[0]["shcut_pcs_num"].ToString()));//应剪总片量
                e.Row.Cells[8].Text = string.Format("{0:N0}", Convert.ToDecimal(dt.Rows[0]["cut_pcs_num"].ToString()));//实剪总片量
                e.Row.Cells[12].Text = string.Format("{0:N0}", Convert.ToDecimal(dt.Rows[0]["test_lose"].ToString()));//测耗               
                e.Row.Cells[13].Text = string.Format("{0:N0}", Convert.ToDecimal(dt.Rows[0]["SINGLE_LOSE"].ToString()));//单测               
                e.Row.Cells[14].Text = string.Format("{0:N0}", Convert.ToDecimal(dt.Rows[0]["real_loss"].ToString()));//外观不良品
                e.Row.Cells[15].Text = string.Format("{0:N0}", Convert.ToDecimal(dt.Rows[0]["cut_person"].ToString()));//实剪片人数


            }
        }


    #region 排序事件

    protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
    {
        
       
        try
        {
           
            string message = "";
            GridView excelGridView = gvData;
            // Paging is turned off and the full stored result is bound, so every row goes to the
            // sheet. This rebind also runs gvData_RowDataBound, including the footer.
            excelGridView.AllowPaging = false;
            excelGridView.DataSource = (DataTable)this.Session["WhiteQCReport:dtTotal"];
           
            excelGridView.DataBind();
            //有資料restult = true
            if (Fenreno.BLL.ExcelUtil.SaveToExcel(fileName, excelGridView, base.Response, out message))
            {
               
                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Info, Resources.SelteRiaFace.ExportSuccess);

            }
            else
            {
                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Info, Resources.SelteRiaFace.ExportFail);
            }
        }
        catch (Exception ex)
        {
            base.WriteClientMessageForAjax(base.Master.Page, MessageType.Error, ex.Message);
        }
    }

    /// <summary>
    /// 刪除文件夹下过期文件
    /// </summary>
    /// <param name="dir">文件夹名</param>
    /// <param name="userID">用戶名</param>
    private static void DeleteFolder(string dir, string userID)
    {
        try
        {
            // Lists files and subfolders; only names that contain userID are considered.
            string[] files = Directory.GetFileSystemEntries(dir);    //取指定路径下所有文件添加到Files集合中
            for (int i = 0; i < files.Length; i++)
            {
                string file = files[i];
                if (!file.Contains(userID)) continue;
                //Files集合内含文件子夹会导致出错
                if (File.Exists(file))
                {
                    FileInfo fi = new FileInfo(file);
                    //設為非只讀
                    if (fi.Attributes.ToString().IndexOf("Readonly") != 1)
                    {
                        fi.Attributes = FileAttributes.Normal;
                    }
                    File.Delete(file);     //删除文件夹下的所有文件 
                }
            }

        }
        catch (Exception)
        {

            throw;
        }
    }

   
  

    /// <summary>
    /// 下拉换页，自动帶入資料
    /// </summary>
    protected void ddltopN_SelectedIndexChanged()
    {
        // "*" leaves the grid's PageSize as it was; QueryData then still queries with 10 rows per
        // page.
        if (ddltopN.SelectedValue != "*")
        {
            gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
            pageSize = Convert.ToInt32(ddltopN.SelectedValue);
        }
        this.Page.Focus();
        // Changing the page size restarts from the first page.
        this.QueryData(0);

    }


    #region 排序事件
    /// <summary>
    /// 表格排序触发，重新加载数据
    /// </summary>     
    protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
    {
        string sortExpression = e.SortExpression;
        string sortDirection = "ASC";

        // 如果一样的列点开，变序
        if (sortExpression == gvData.Attributes["SortExpression"])
        {
            sortDirection = gvData.Attributes["SortDirection"].ToString() == sortDirection ? "DESC" : "ASC";
        }
        // The sort is stored as grid attributes and read back by BindgvData.
        gvData.Attributes["SortExpression"] = sortExpression;
        gvData.Attributes["SortDirection"] = sortDirection;
       
       
        BindgvData();
    }
    /// <summary>
    /// 查询后再作排序处理，调用于 onDataTableMovePaged()、gvData_Sorting()
    /// </summary>
    private void BindgvData()
    {
       
            string sortExpression = gvData.Attributes["SortExpression"];
            string sortDirection = gvData.Attributes["SortDirection"];

            // An ORDER BY is built only when both values are set, the expression equals a
            // SortExpression of one of the grid's columns, and the direction is exactly ASC or
            // DESC. Otherwise rowFilter is left unchanged.
            if (!(string.IsNullOrEmpty(sortExpression) || string.IsNullOrEmpty(sortDirection))
                && IsSortableColumn(sortExpression)
                && (sortDirection == "ASC" || sortDirection == "DESC"))
            {
                rowFilter = " order by " + string.Format("{0} {1}", sortExpression, sortDirection);
            }

           
            // Runs the query again for the paging control's current page with the new order.
            QueryData(ucPaging.PageIndex);
       
    }

    /// <summary>
    /// 排序字段须为表格列定义的排序表达式
    /// </summary>
    private bool IsSortableColumn(string expression)
    {
        foreach (DataControlField field in gvData.Columns)
        {
            // Ordinal comparison, so the case must match exactly.
            if (string.Equals(field.SortExpression, expression, StringComparison.Ordinal))
            {
                return true;
            }
        }
        return false;
    }



    #endregion 
    /// <summary>
    /// 表格总和行
    /// </summary>     
     private DataTable SummaryData(DataTable dt)
    {
        try
        {
            // Clone copies only the columns, so the totals table starts empty and has the same
            // schema as the stored result.
            DataTable dttotal = dt.Clone();
            DataRow drow = dttotal.NewRow();
            // Every summed column starts at zero, so an input with no rows still yields one
            // all-zero row.
            drow["shcut_hole_num"] = 0;
            drow["cut_hole_num"] = 0;
            drow["shcut_pcs_num"] = 0;            
            drow["cut_pcs_num"] = 0;
            drow["cut_hole_num"] = 0;
            drow["MX_LV"] = 0;
            drow["ZT_LV"] = 0;
            drow["SINGLE_LOSE"] = 0;
            drow["cut_person"] = 0;
            drow["real_loss"] = 0;
            drow["test_lose"] = 0;
            drow["DC_LV"] = 0;   

         

            // Adds each row into the single totals row. Empty text, which is what a DBNull value
            // gives from ToString, counts as 0. Example: hole counts 4 and 6 with one null give
            // 10.
            foreach (DataRow row in dt.Rows)
            {

                //合計行
                drow["shcut_hole_num"] = Convert.ToInt32(drow["shcut_hole_num"].ToString()) + Convert.ToInt32(row["shcut_hole_num"].ToString() == "" ? "0" : row["shcut_hole_num"].ToString());
                drow["cut_hole_num"] = Convert.ToDouble(drow["cut_hole_num"].ToString()) + Convert.ToDouble(row["cut_hole_num"].ToString() == "" ? "0" : row["cut_hole_num"].ToString());               
                drow["shcut_pcs_num"] = Convert.ToDouble(drow["shcut_pcs_num"].ToString()) + Convert.ToDouble(row["shcut_pcs_num"].ToString() == "" ? "0" : row["shcut_pcs_num"].ToString());
                drow["cut_pcs_num"] = Convert.ToDouble(drow["cut_pcs_num"].ToString()) + Convert.ToDouble(row["cut_pcs_num"].ToString() == "" ? "0" : row["cut_pcs_num"].ToString());
                drow["real_loss"] = Convert.ToDouble(drow["real_loss"].ToString()) + Convert.ToDouble(row["real_loss"].ToString() == "" ? "0" : row["real_loss"].ToString());
                drow["cut_person"] = Convert.ToDouble(drow["cut_person"].ToString()) + Convert.ToDouble(row["cut_person"].ToString() == "" ? "0" : row["cut_person"].ToString());
                drow["test_lose"] = Convert.ToDouble(drow["test_lose"].ToString()) + Convert.ToDouble(row["test_lose"].ToString() == "" ? "0" : row["test_lose"].ToString());
                drow["SINGLE_LOSE"] = Convert.ToDouble(drow["SINGLE_LOSE"].ToString()) + Convert.ToDouble(row["SINGLE_LOSE"].ToString() == "" ? "0" : row["SINGLE_LOSE"].ToString());
                // The rate columns are summed the same way, though the footer shows only the count
                // columns.
                drow["MX_LV"] = Convert.ToDouble(drow["MX_LV"].ToString()) + Convert.ToDouble(row["MX_LV"].ToString() == "" ? "0" : row["MX_LV"].ToString());
                drow["ZT_LV"] = Convert.ToDouble(drow["ZT_LV"].ToString()) + Convert.ToDouble(row["ZT_LV"].ToString() == "" ? "0" : row["ZT_LV"].ToString());
                drow["DC_LV"] = Convert.ToDouble(drow["DC_LV"].ToString()) + Convert.ToDouble(row["DC_LV"].ToString() == "" ? "0" : row["DC_LV"].ToString());

                 
             
            }
            // A null input throws at Clone above, and the catch rethrows it to
            // gvData_RowDataBound.
            dttotal.Rows.Add(drow);
            return dttotal;
        }
        catch (Exception)
        {
            throw;
        }

    }
    #endregion
        /// <summary>
        /// 类型加载
        /// </summary>
        protected void BindType()
        {
            try
            {
                ddlEqpType.Items.Clear();
                string sql = "select distinct G_TYPE from zz_whiteqcreport_summary where G_TYPE is not null ORDER BY G_TYPE";
                // The distinct type list is cached in Session and bound from there.
                this.Session["WhiteQCReport:Type"] = DBlayer.ExecuteQuery(sql); 
                this.ddlEqpType.DataSource = (DataTable)Session["WhiteQCReport:Type"];
                this.ddlEqpType.DataTextField = "G_TYPE";
                this.ddlEqpType.DataValueField = "G_TYPE";
                this.ddlEqpType.DataBind();
                // The "all" item is appended after the data and selected. Its "%" value makes the
                // type filter in SQLDataString match any value.
                this.ddlEqpType.Items.Add(new ListItem("==选择全部机种==", "%"));
                this.ddlEqpType.SelectedValue = "%";

            }
            catch (Exception ex)
            {

                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Error, ex.Message);
            }
        }

        protected void BindShootEqp()
        {
            try
            {this.ddlShootEqpName.Items.Clear();
                // Shows gtai_name but submits gtai_no, which SQLDataString uses as a prefix match.
                string sql = "select distinct gtai_no,gtai_name from zz_whiteqcreport_summary where gtai_no is not null ORDER BY gtai_no";
                this.Session["WhiteQCReport:ShootEqpName"] = DBlayer.ExecuteQuery(sql); 
                this.ddlShootEqpName.DataSource = (DataTable)Session["WhiteQCReport:ShootEqpName"];
                this.ddlShootEqpName.DataTextField = "gtai_name";
                this.ddlShootEqpName.DataValueField = "gtai_no";
                this.ddlShootEqpName.DataBind();
                // Selecting "%" by default means the first query covers every machine.
                this.ddlShootEqpName.Items.Add(new ListItem("==选择全部机台==", "%"));
                this.ddlShootEqpName.SelectedValue = "%";

            }
            catch (Exception ex)
            {

                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Error, ex.Message);
            }
        }

        protected void BindFanNo()
        {
            try
            {this.ddlFan_NO.Items.Clear();
                // Distinct non-null XUE_NO values, sorted, fill the list used for the XUE_NO
                // contains-match filter.
                string sql = "select distinct XUE_NO from zz_whiteqcreport_summary where XUE_NO is not null ORDER BY XUE_NO";
                this.Session["WhiteQCReport:XUE_NO"] = DBlayer.ExecuteQuery(sql); 
                this.ddlFan_NO.DataSource = (DataTable)Session["WhiteQCReport:XUE_NO"];
                this.ddlFan_NO.DataTextField = "XUE_NO";
                this.ddlFan_NO.DataValueField = "XUE_NO";
                this.ddlFan_NO.DataBind();                
                // As with the other lists, "%" is appended last and selected by default.
                this.ddlFan_NO.Items.Add(new ListItem("==选择全部番号==", "%"));
                this.ddlFan_NO.SelectedValue = "%";

            }
            catch (Exception ex)
            {

                base.WriteClientMessageForAjax(base.Master.Page, MessageType.Error, ex.Message);
            }
        }
}
}
