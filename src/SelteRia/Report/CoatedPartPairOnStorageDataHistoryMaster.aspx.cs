/*
 * Code-behind for a report page that filters ZZ_COATED_ONSTORAGE_SUMMARY rows by department,
 * product, match code, customer spec, a date and a shift choice, shows them in a paged grid with
 * summed totals, and exports them to Excel. AJAX postbacks reach UpdatePanel1_AJAXRefresh, which
 * dispatches on the sender's CallbackArgument attribute. QueryData asks SQLDataString for the
 * SELECT plus WHERE clause, appends the ORDER BY kept in view state, saves the full text for
 * export and fetches one page. Sorting rewrites that ORDER BY and reruns the query at the current
 * page.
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
using FenrenoExtendion.Common;
using SelteRia.UserControl;

namespace SelteRia.Report
{
    public partial class CoatedPartPairOnStorageDataHistoryMaster : PageBase
    {
        #region Private 變數

        /// <summary>
        /// Default rows per page; QueryData overwrites it from ddltopN on every query, and maps "*"
        /// to 10.
        /// </summary>
        int pageSize = 10;

        /// <summary>
        /// Replaced from Session["UserID"] only on the first load; a new page instance is built for
        /// each request, so on postbacks it is "Admin" again.
        /// </summary>
        String userID = "Admin";

        /// <summary>
        /// Download name handed to ExcelUtil.SaveToExcel when exporting.
        /// </summary>
        String fileName = "ProStorageReport.xls";

        RpsManage rpsManage = new RpsManage();

        DataBaseLayer DBlayer = new DataBaseLayer();

        #endregion




        #region Protected 變數

        /// <summary>
        /// Set by QueryData by rounding the record count up to whole pages, then passed to the
        /// paging control.
        /// </summary>
        private int TotalPageCount;

        private int TotalRecordCount;
        #endregion

        #region VIEWSTAT

        /// <summary>
        /// 貯存SQL查詢條件

        /// </summary>
        private string stor
        {
            // Holds the ORDER BY clause across postbacks; null until SQLDataString sets the
            // default or BindgvData sets a sort.
            get
            {
                return (string)ViewState["Query:stor_VIEW"];
            }
            set
            {
                ViewState["Query:stor_VIEW"] = value;
            }
        }


        /// <summary>
        /// 貯存Excle數據查詢條件
        /// </summary>
        private string toExcelSQL
        {
            // Full SQL text of the last query, without paging; while it is null or empty the
            // export refuses to run.
            get
            {
                return (string)ViewState["Query:toExcelSQL"];
            }
            set
            {
                ViewState["Query:toExcelSQL"] = value;
            }
        }

        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before anything else on the page.
            checkUserPermission("CoatedPartPairOnStorageDataHistoryMaster.aspx");
            lblFunctionTitle.Text = "CO-02 镀膜日入库明细";
            if (!IsPostBack)
            {
                // Throws if the session has no UserID entry.
                userID = this.Session["UserID"].ToString();
                // 設置控制項回發類型
                SetControlsCallbackArgument();

                BindType();



                // Defaults the date box to today; a culture that writes dates with dashes gets
                // slashes instead, and SQLDataString parses this text again later.
                txtDATE.Text =DateTime.Now.ToShortDateString().Replace("-","/");
            }
        }

        /// <summary>
        /// 設置控制項回發類型
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");   //查詢按鈕

            ddltopN.Attributes.Add("CallbackArgument", "ddltopN");  //每頁顯示筆數
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ucPaging.Attributes.Add("CallbackArgument", "ucPaging"); //分頁控制項

            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
        }
        /// <summary>
        /// 前端頁面使用Ajax回發刷新操作
        /// </summary>
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl wc = null;

            // The paging user control is recognised by its ASP.NET-generated type name, before the
            // cast to WebControl below, and is sent to the paged query.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                onDataTableMovePaged();//執行分頁查詢

            }
            else
            {
                wc = (WebControl)sender;

                switch (wc.Attributes["CallbackArgument"])
                {
                    case "ImgBtnQuery":
                        QueryData(0);//執行查詢

                        break;
                    case "ddltopN":
                        ddltopN_SelectedIndexChanged();//改變每頁顯示筆數

                        break;
                    // Paging is already dispatched by the type check above, so this value does
                    // nothing here.
                    case "ucPaging":

                        break;
                    case "ImgBtn_Hide_show":
                        ShowOrHide();
                        break;
                    default:
                        ;
                        break;
                }
            }
        }

        /// <summary>
        /// 數據查詢
        /// </summary>
        protected void QueryData(int pageIndex)
        {
            try
            {
                // "*" in the page-size list means 10 rows per page.
                pageSize = (ddltopN.SelectedValue == "*") ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                String gvDataSQL = SQLDataString();
               
                // Null means the date check failed and the user has already been sent a message.
                if (gvDataSQL==null)
                    return;
                gvDataSQL += stor;

                toExcelSQL = gvDataSQL;
                TotalRecordCount = 0;
                DataTable dt = rpsManage.QueryLikeCondition(gvDataSQL, pageIndex, pageSize, out TotalRecordCount);
                // Rounds up: 25 records at 10 per page give 25 % 10 = 5, so 2 + 1 = 3 pages; 20
                // records give exactly 2.
                TotalPageCount = (TotalRecordCount % pageSize == 0) ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1;

                ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount); //分頁數據顯示

                if (dt != null)
                {
                    // The table is kept in the session so gvData_PageIndexChanging can rebind it
                    // without a new query.
                    this.Session["ProStorageReport:gvData"] = dt;
                    gvData.DataSource = dt;
                    gvData.DataBind();
                }
                else
                {
                    // With no table, the totals that SQLDataString set are replaced by zero.
                    lblCount.Text = "0";
                    lblOnStorage.Text = "0";
                    
                }
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.E_MES05, ex.Message);
            }
        }
        /// <summary>
        /// Checks the date, builds the shared WHERE text, fills the two totals labels from it, and
        /// returns SELECT plus WHERE with no ORDER BY. The caller must append stor.
        /// </summary>
        private String SQLDataString()
        {
            // Single quotes are removed before the empty check, so input made only of quotes
            // counts as empty.
            if (txtDATE.Text.Trim().Replace("'", "").Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.E_MES02, Resources.Message.MustInput,lblDATE.Text);
                return null;
            }

             DateTime dt;
             try
             {
                dt= DateTime.Parse(txtDATE.Text);
             }
             catch (Exception)
             {
                 WriteClientMessageForAjax(Master.Page, MessageType.E_MES02, Resources.Message.FormatError, lblDATE.Text);
                 return null;
             }

            string sqldata = "";

            // SHIFT labels hours 08 to 19 as 日班 and all other hours as 夜班; comparing as text works
            // because HH24 always gives two digits.
            string sql = "SELECT  CUSTSPEC,MATCHNO,PRODUCT,MATCHCODE||'-'||DW MATCH,ABCOUNT,QUANTITY,DEPARTMENT,(CASE WHEN (TO_CHAR(CREATE_DATE,'HH24')>'07' AND TO_CHAR(CREATE_DATE,'HH24')<'20') THEN '日班' ELSE '夜班' END) SHIFT,CREATE_DATE,USERNAME FROM ZZ_COATED_ONSTORAGE_SUMMARY WHERE 1=1 ";
            if (txtTeam.Text.Trim().Replace("'","") != "")
            {
                // Every text filter is a prefix match (value followed by %) with single quotes
                // stripped from the input.
                sqldata = sqldata + " AND DEPARTMENT LIKE '" + txtTeam.Text.Trim().Replace("'", "") + "%'";
            }
            if (txtProduct.Text.Trim().Replace("'", "") != "")
            {
                sqldata = sqldata + " AND PRODUCT LIKE '" + txtProduct.Text.Trim().Replace("'", "") + "%'";
            }
            if (txtMatch.Text.Trim().Replace("'", "") != "")
            {
                sqldata = sqldata + " AND MATCHCODE||'-'||DW LIKE '" + txtMatch.Text.Trim().Replace("'", "") + "%'";
            }
            if (txtCUSTSPEC.Text.Trim().Replace("'", "") != "")
            {
                sqldata = sqldata + " AND CUSTSPEC LIKE  '" + txtCUSTSPEC.Text.Trim().Replace("'", "") + "%'";
            }
            if (txtDATE.Text != "")
            {
                // For date D: 日班 is D 08:00 to D 20:00, 夜班 is D-1 20:00 to D 08:00, and 日夜班 is D-1
                // 20:00 to D 20:00. Any other dropdown text adds no time filter.
                if (ddlCoatedClass.Text == "日班")
                {
                    sqldata = sqldata + " AND CREATE_DATE BETWEEN TO_DATE('" + DateTime.Parse(txtDATE.Text).ToString("yyyy/MM/dd") + " 08:00:00','yyyy/MM/dd HH24:MI:SS') AND TO_DATE('" + DateTime.Parse(txtDATE.Text).ToString("yyyy/MM/dd") + " 20:00:00','yyyy/MM/dd HH24:MI:SS')";
                }
                if (ddlCoatedClass.Text == "夜班")
                {
                    sqldata = sqldata + " AND CREATE_DATE BETWEEN TO_DATE('" + DateTime.Parse(txtDATE.Text).AddDays(-1).ToString("yyyy/MM/dd")  + " 20:00:00','yyyy/MM/dd HH24:MI:SS') AND TO_DATE('" + DateTime.Parse(txtDATE.Text).ToString("yyyy/MM/dd") + " 08:00:00','yyyy/MM/dd HH24:MI:SS')";
                }
                if (ddlCoatedClass.Text == "日夜班")
                {
                    sqldata = sqldata + " AND CREATE_DATE BETWEEN TO_DATE('" + DateTime.Parse(txtDATE.Text).AddDays(-1).ToString("yyyy/MM/dd") + " 20:00:00','yyyy/MM/dd HH24:MI:SS') AND TO_DATE('" + DateTime.Parse(txtDATE.Text).ToString("yyyy/MM/dd") + " 20:00:00','yyyy/MM/dd HH24:MI:SS')";
                }
            }

            // Default sort when the user has not sorted. It is set here because QueryData appends
            // stor right after this returns.
            if (stor == "" || stor== null)
                stor = " ORDER BY CREATE_DATE ASC";


            //合计sql

            DataTable dtTotal = DBlayer.ExecuteQuery(@"SELECT SUM(QUANTITY),SUM(ABCOUNT) FROM ZZ_COATED_ONSTORAGE_SUMMARY WHERE 1=1 " + sqldata);

            // The SUM query gives one row; a null sum reads as "" and shows "0", otherwise it gets
            // thousands separators, so 12345 shows as "12,345". The totals cover the whole
            // filtered set, not just the current page.
            if (dtTotal.Rows.Count > 0)
            {
                lblCount.Text = dtTotal.Rows[0][0].ToString() == "" ? "0" : String.Format("{0:#,##0}",int.Parse(dtTotal.Rows[0][0].ToString()));
                lblOnStorage.Text = dtTotal.Rows[0][1].ToString() == "" ? "0" : String.Format("{0:#,##0}", int.Parse(dtTotal.Rows[0][1].ToString()));
            }


          

            return sql + sqldata;

            


        }

        /// <summary>
        /// 數據分頁
        /// </summary>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Rebinds from the table saved by QueryData, so this page index works within that
            // stored page of data only.
            gvData.PageIndex = e.NewPageIndex;
            gvData.DataSource = (DataTable)this.Session["ProStorageReport:gvData"]; ;
            gvData.DataBind();
        }
        #region 分頁控制方法

        /// <summary>
        /// 列表中數據分頁
        /// </summary>
        private void onDataTableMovePaged()
        {
            try
            {

                // The paging control's current index is passed on to the query.
                int PageIndex = ucPaging.PageIndex;
                QueryData(PageIndex);
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(this.Page, MessageType.E_MES05, ex.Message);

            }
        }
        #endregion

        #region GridView事件

        /// <summary>
        /// 滑鼠移上變色處理
        /// </summary>

        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {

            try
            {
                DataControlRowType rowType = e.Row.RowType;
                if (rowType != DataControlRowType.DataRow)
                    return;

                // SetNewStyle and SetOldStyle are client script functions expected on the page.
                e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
            }
            catch (Exception ex)
            {

                WriteClientMessage(this.Page, MessageType.E_MES05, ex.Message);
            }
        }
        /// <summary>
        /// 滑鼠移上改變背景色
        /// </summary>
        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // On mouseover the previous background goes into the script variable aa, and on
                // mouseout it is restored from there.
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
            }
        }
       
        #endregion

        #region 導出Excel
        /// <summary>
        /// 導出Excel
        /// </summary>
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            if (toExcelSQL == "" || toExcelSQL == null)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.E_MES02, "没有数据可导出", "");
                
                return;

            }
            try
            {
                String message = "";

                GridView gv = gvData;
                // Paging is turned off so the grid renders every row into the export.
                gv.AllowPaging = false;
                // Reruns the stored query unpaged instead of using the paged session table.
                DataTable dt = rpsManage.ABClearInOutQueryData(toExcelSQL);
                if (dt.Rows.Count == 0)
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.E_MES02, "没有数据可导出", "");
                    return;

                }
                
                gv.DataSource = dt;
                gv.DataBind();

                // Writes the grid to the response under fileName; the result decides which message
                // the user sees.
                if (ExcelUtil.SaveToExcel(fileName, gv, Response, out message))
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.E_MES02, Resources.SelteRiaFace.ExportSuccess);
                }
                else
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.E_MES02, Resources.SelteRiaFace.ExportFail);
                    
                }
            }
            catch (Exception ex)
            {
               
                WriteClientMessageForAjax(Master.Page, MessageType.E_MES05, ex.Message);
                return;
            }
        }
        /// <summary>
        /// 刪除臨時文件
        /// </summary>
        private static void DeleteFolder(string dir, String userID)
        {
            try
            {
                // Removes only entries whose full path contains userID; directories fail
                // File.Exists and are left in place.
                foreach (string d in Directory.GetFileSystemEntries(dir))
                {
                    if (!d.Contains(userID))
                        continue;
                    if (File.Exists(d))
                    {
                        FileInfo fi = new FileInfo(d);
                        if (fi.Attributes.ToString().IndexOf("Readonly") != 1)
                        {
                            // Clears the attributes so File.Delete does not fail on a read-only
                            // file.
                            fi.Attributes = FileAttributes.Normal;
                        }
                        File.Delete(d);//直接刪除其中的文件                     

                    }

                }

            }
            catch (Exception)
            {

                // Rethrows unchanged, so callers see any I/O error.
                throw;
            }
        }
        #endregion


        /// <summary>
        /// 改变每页显示笔数
        /// </summary>
        protected void ddltopN_SelectedIndexChanged()
        {
            // "*" leaves the grid's page size unchanged here; QueryData then uses 10 rows.
            if (ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                pageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }
               
            // A new page size restarts at the first page.
            QueryData(0);

            gvData.Focus();
        }
        #region 排序功能部分
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            String nextSortExpression = e.SortExpression;

            String nextSortDirection = "ASC";


            //判斷此次排序是否和上次排序項一樣
            if (nextSortExpression == this.gvData.Attributes["SortExpression"])
            {

                // Clicking the same column again flips ASC to DESC and back; a new column always
                // starts ASC. For example, Product clicked twice sorts ASC, then DESC.
                nextSortDirection = (this.gvData.Attributes["SortDirection"].ToString() == nextSortDirection) ? "DESC"
                                                                                                               : "ASC";
                //判斷上次排序方向，動態改變此次的排序方向
            }

            // Sort state is kept in the grid's attributes, which WebControl persists in view
            // state, so it can be compared on the next click.
            this.gvData.Attributes["SortExpression"] = nextSortExpression;

            this.gvData.Attributes["SortDirection"] = nextSortDirection;

            BindgvData();
        }


        private void BindgvData()
        {
            String SortName = gvData.Attributes["SortExpression"];

            String SortDirection = gvData.Attributes["SortDirection"];

            if (!(String.IsNullOrEmpty(SortName) || String.IsNullOrEmpty(SortDirection)))
            {

                // Replaces any earlier ORDER BY, including the default CREATE_DATE order.
                stor = " ORDER BY "+String.Format("{0} {1}", SortName, SortDirection);

            }

            // Reruns the query at the current page with the new order.
            QueryData(ucPaging.PageIndex);

            

        }
        #endregion
        
        protected void BindType()
        {


        }

        //更新客戶別
        protected void BindCustomer(String TypeName)
        {

          
        }

        //更新客戶品號
        protected void BindDrameriaPn(String TypeName, String CustomeName)
        {

        }
    }
}
