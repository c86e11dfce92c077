/*
 * Builds a daily report of assembly lens quantities, summed per date, shift and machine type from
 * a summary table, and shows it in a paged, sortable grid with a total footer and an Excel export.
 * On first load the page checks permission, tags controls with a CallbackArgument, fills the type
 * list and defaults the date to today. AJAX refreshes go through UpdatePanel1_AJAXRefresh, which
 * routes each control to QueryData, either directly or through the top-N and sorting helpers.
 * QueryData builds the SQL in SQLDataString, appends the order-by clause kept in rowFilter and
 * binds one page. It also stores the unpaged result in Session, which the footer total and the
 * export read back.
 */
using System;
using System.Data;
using Fenreno.BLL;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using FenrenoExtendion.Common;
using System.Text.RegularExpressions;

namespace SelteRia.Report
{
    /// <summary>
    /// 机种组立出镜日报表
    /// </summary>
    public partial class AssemblyCheckOutLensByDay : PageBase
    {

        #region Variable Definition

        int pageSize = 15;
        string userID = "Admin";
        string fileName = "AssemblyCheckOutLensByDay.xls";
        RpsManage rpsManage = new RpsManage();
        DataBaseLayer DBlayer = new DataBaseLayer();
        int TotalPageCount;
        int TotalRecordCount;
        DataTable dv = new DataTable();

        #endregion

        #region Page event & Control Event

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before any control state is touched.
            base.checkUserPermission("AssemblyCheckOutLensByDay.aspx");
            lblFunctionTitle.Text = GetProName("AssemblyCheckOutLensByDay.aspx");

            if (!IsPostBack)
            {
                // Readonly stops the date box from being typed into, so its value comes from
                // script on the page.
                this.txtStartDate.Attributes.Add("readonly", "true");

                // Replaces the "Admin" default of the field, and only on the first load.
                userID = this.Session["UserID"].ToString();                

                SetControlsCallbackArgument();
                BindType();
               
                // Today's short date in the server culture, with any dashes turned into slashes so
                // the box holds a slash-separated date.
                txtStartDate.Text = System.DateTime.Now.ToShortDateString().Replace("-", "/");
            }
        }

        /// <summary>
        /// 為了UpdatePanel使用AJAX的時候，可以分辨是由那個控制項觸發的而設定用的函式
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            this.ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");//查詢
            this.ddltopN.Attributes.Add("CallbackArgument", "ddltopN");//查詢前上N筆
            this.ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");//查詢
            this.ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show"); //隱藏別人輸入的資訊		
            ucPaging.Attributes.Add("CallbackArgument", "ucPaging");//分頁
        }

        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl wc = null;
            

            // The pager user control is matched by its runtime type name before the cast to
            // WebControl below, so it never reaches the CallbackArgument switch.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                this.onDataTableMovePaged();
            }
            else
            {
                wc = (WebControl)sender;
                switch (wc.Attributes["CallbackArgument"])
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
                        //為了分頁傳參數
                        break;
                    default:
                        break;
                }
            }
            return;
 

        }

        //加載
        protected void QueryData(int pageIndex)
        {
            try
            {
                dv.Clear();
                // The "*" option does not mean all rows; it pages by 10.
                this.pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                string strSQL = SQLDataString();
                
                // A null result means no start date was given, and SQLDataString has already shown
                // a warning.
                if (strSQL == null)
                {
                    return ;
                }
                    // rowFilter holds an order-by clause set by BindgvData, so it must follow the
                    // group by at the end of the SQL.
                    strSQL = strSQL + rowFilter;
                    TotalRecordCount = 0;
                    DataTable dt = rpsManage.QueryLikeCondition(strSQL, pageIndex, pageSize, out TotalRecordCount);
                    // The full unpaged result is kept so the footer total and the export cover
                    // every row, not just the current page.
                    Session["AssemblyCheckOutLensByDay:dtTotal"] = rpsManage.ABClearInOutQueryData(strSQL);
                    // Rounds the page count up, e.g. 31 records at 15 per page: 31 % 15 = 1, so 31
                    // / 15 + 1 = 3 pages; 30 records give exactly 2.
                    TotalPageCount = TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1;

                    if (dt != null)
                    {

                        //Paging control會當PageSize＆TotalPageCount：＝1的時候自己就Hide掉
                        ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount); //分页

                        Session["AssemblyCheckOutLensByDay:gvData"] = dt;


                        // dv was cleared at the start of the method, so after the merge it holds
                        // only the current page.
                        dv.Merge(dt);
                        gvData.DataSource = dv;
                        gvData.DataBind();
                    }
            }
            catch (Exception ex)
            {
                // Every failure shows the same search-failed message, and the exception detail is
                // dropped.
                WriteClientMessageForAjax(Master.Page, MessageType.Error, Resources.SelteRiaFace.SearchFail);
            }
        }
      
        //查詢條件設置的參數
        private string SQLDataString()
        {
            if (txtStartDate.Text.Trim().Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Warning, Resources.Message.MustInput, lbstartdate.Text);   
                return null;
            }

            // The window starts at 20:00 on the day before the chosen date. With check_date below,
            // a chosen day D covers 20:00 on D-1 up to, but not including, 20:00 on D.
            string work_date = Convert.ToDateTime(this.txtStartDate.Text.Trim()).AddDays(-1).ToString("yyyy/MM/dd") + " 20:00:00";//前一天的操作时间20点开始到今天早上8点结束
            string check_date = Convert.ToDateTime(work_date).AddDays(1).ToString("yyyy/MM/dd HH:mm:ss");
            // The first 8 characters of dateshift(create_date) are grouped as the date and
            // characters 9–10 as the shift. The leading % on the shift filter lets an empty shift
            // match every shift. A type of % matches all types, and single quotes in both values
            // are doubled.
            string strSQL = @"select 
                             substr(dateshift(create_date),1,8) sdate,
                            gtype_no, --机种
                            substr(dateshift(create_date),9,2) dshift,--班别
                            sum(nvl(new_quantity,0)) QTY --组立数量   
                            from zz_ascheckoutlens_summary
                            where create_Date >= to_date('" + work_date + "','yyyy/MM/dd hh24:mi:ss') and create_date < to_date('" + check_date + @"','yyyy/MM/dd hh24:mi:ss') 
                            AND substr(dateshift(create_date),9,2) like '%" + this.ddlShift.SelectedValue.Replace("'", "''") + @"'                 
                            and gtype_no like '" + this.ddlType.SelectedValue.Replace("'", "''") + @"'
                            group by substr(dateshift(create_date),1,8) ,substr(dateshift(create_date),9,2),gtype_no ";
            return strSQL;
        }

        /// <summary>
        /// Rebinds the current page table from Session instead of querying again.
        /// </summary>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)//分頁所使用的事件
        {
            gvData.PageIndex = e.NewPageIndex;
            gvData.DataSource = (DataTable)Session["AssemblyCheckOutLensByDay:gvData"];
            gvData.DataBind();
        }
        
        /// <summary>
        /// 設定前上N筆資料的資料。
        /// 修改時間09／05／15
        /// </summary>
        private void onDataTableMovePaged()
        {
            try
            {
                // Uses the same page-size rule as QueryData and then requeries the page index the
                // pager holds.
                this.pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                BindgvData();
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(this.Page, MessageType.Error, ex.Message);
            }

        }

        /// <summary>
        /// 設定彩條效果（滑鼠移動的時候）。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                DataControlRowType type = e.Row.RowType;
                if (type != DataControlRowType.DataRow)
                {

                    return;
                }
                // Wires each data row to client script functions that change the row style on
                // hover.
                e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
            }
            catch (Exception ex)
            {
                WriteClientMessage(this.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// 為了彩色條紋的關係，要寫在RowDataBound的時候！
        /// RowDataBound會發生在Pageable（分頁），Sortable（排序）＆Editable（編輯）執行之後，NotEditable（不編輯）執行之前。了解這一點很重要。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            DataTable dt;
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Stores the row's current background in a client variable so mouse-out can
                // restore it.
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");   
                // Column 3 is the quantity, re-rendered with group separators and no decimals,
                // e.g. 12345 becomes 12,345.
                e.Row.Cells[3].Text = string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[3].Text)); //組立出通明鏡數量
            }
            else if (e.Row.RowType == DataControlRowType.Footer)
            {
                // The footer sums the full Session result, so the total stays the same on every
                // page.
                dt = SummaryData((DataTable)Session["AssemblyCheckOutLensByDay:dtTotal"]);
                
                e.Row.Cells[0].Text = Resources.SelteRiaFace.Summary;
                e.Row.Cells[3].Text = string.Format("{0:N0}", Convert.ToDecimal(dt.Rows[0]["QTY"].ToString()));//出镜片鏡數
            }
        }

        /// <summary>
        /// 導出excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ImgBtnExportToExcel(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            try
            {
                string message = "";

                // Uses the on-page grid itself, with paging turned off, so every stored row is
                // written to the file.
                GridView export = gvData;

                export.AllowPaging = false;
                export.DataSource = (DataTable)Session["AssemblyCheckOutLensByDay:dtTotal"];
                export.DataBind();

                // The returned flag chooses between the success and failure warnings; the out
                // message is not shown.
                if (ExcelUtil.SaveToExcel(fileName, export, Response, out message))
                {

                    WriteClientMessageForAjax(Master.Page, MessageType.Warning, Resources.SelteRiaFace.ExportSuccess);

                }
                else
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Warning, Resources.SelteRiaFace.ExportFail);
                }
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Deletes only files in the top level of dir whose path contains userID. Subdirectories
        /// fail File.Exists and are left alone.
        /// </summary>
        private static void DeleteFolder(string dir, string userID)
        {

            try
            {
                string[] fileList = Directory.GetFileSystemEntries(dir);
                //遍歷所有的文件和目錄

                for (int i = 0; i < fileList.Length; i++)
                {
                    string file = fileList[i];
                    if (!file.Contains(userID)) { continue; }
                    if (File.Exists(file))
                    {
                        //如果當前是文件

                        FileInfo attr = new FileInfo(file);
                        //刪除文件
                        if (attr.Attributes.ToString().IndexOf("Readonly") != 1)
                        {
                            // Attributes are reset to Normal before the delete.
                            attr.Attributes = FileAttributes.Normal;
                        }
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
        /// 确定前几行
        /// </summary>
        protected void ddltopN_SelectedIndexChanged()
        {
            // With "*", the grid and field page sizes are left as they are, and QueryData then
            // pages by 10.
            if (ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                this.pageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }
            this.Page.Focus();
            // Any change of N restarts at the first page.
            QueryData(0);

        }

        /// <summary>
        /// 重寫Gridview OnSorting方法
        /// </summary>
        /// <param name="e"></param>
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            //得到当前排序的字段
            string sortExpression = e.SortExpression;
            //默认为 ASC
            string sortDirection = "ASC";
            //判断上一次排序的字段是否是现在点击的字段.若是,则排序倒转.
            //从datagrid的属性中取出上一次排序的字段
            if (sortExpression == gvData.Attributes["SortExpression"])
            {
                //从datagrid的属性中取出以前的排序顺序
                sortDirection = gvData.Attributes["SortDirection"].ToString() == sortDirection ? "DESC" : "ASC";
            }
            // Sort state is kept in the grid's attributes so the next click can compare against
            // it. Clicking the same column repeatedly goes ASC, DESC, ASC, while a new column
            // starts at ASC.
            gvData.Attributes["SortExpression"] = sortExpression;
            gvData.Attributes["SortDirection"] = sortDirection;
            BindgvData();

        }
        //重新绑定排序
        private void BindgvData()
        {

            String sortExpression = gvData.Attributes["SortExpression"];
            String sortDirection = gvData.Attributes["SortDirection"];
            // Only letters, digits, underscore and dot are accepted in the column name, and only
            // ASC or DESC as the direction. Otherwise rowFilter keeps its previous value.
            if (!string.IsNullOrEmpty(sortExpression) && !string.IsNullOrEmpty(sortDirection)
                && Regex.IsMatch(sortExpression, @"^[A-Za-z0-9_\.]+$") && (sortDirection == "ASC" || sortDirection == "DESC"))
            {
                rowFilter = " order by " + string.Format("{0} {1}", sortExpression, sortDirection);
            }

            // Requeries the pager's current page so a re-sort does not jump back to the first
            // page.
            QueryData(ucPaging.PageIndex);
        }


        private System.Data.DataTable SummaryData(DataTable dt)
        {
            //out QTY
            try
            {

                // Clone copies only the schema, so the returned table has one row holding nothing
                // but the QTY total.
                DataTable dtQTY = dt.Clone();
                DataRow SumdrQTY = dtQTY.NewRow();
                SumdrQTY["QTY"] = 0;

                foreach (DataRow dr in dt.Rows)
                {
                    // Blank quantities count as zero, e.g. rows 5, blank and 7 sum to 12,
                    // converted as Int32.
                    SumdrQTY["QTY"] = Convert.ToInt32(SumdrQTY["QTY"].ToString()) + Convert.ToInt32(dr["QTY"].ToString() == "" ? "0" : dr["QTY"].ToString());  //組立出通明鏡數量
                }
                dtQTY.Rows.Add(SumdrQTY);
                return dtQTY;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 機種綁定
        /// </summary>
        protected void BindType()
        {
            try
            {
                ddlType.Items.Clear();
                // Lists each non-null machine type present in the summary table once.
                string strSQL = @"select  distinct p.gtype_no 
                        from zz_ascheckoutlens_summary p  where p.gtype_no is not null";
                Session["AssemblyCheckOutLensByHour:Type"] = DBlayer.ExecuteQuery(strSQL);
                ddlType.DataSource = (DataTable)Session["AssemblyCheckOutLensByHour:Type"];
                ddlType.DataTextField = "gtype_no";
                ddlType.DataValueField = "gtype_no";
                ddlType.DataBind();
                // The "all types" entry carries %, which becomes the LIKE pattern in SQLDataString
                // and is selected by default.
                ddlType.Items.Add(new ListItem("==选择全部机种==", "%"));
                ddlType.SelectedValue = "%";

            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }

        #endregion
    }
}
