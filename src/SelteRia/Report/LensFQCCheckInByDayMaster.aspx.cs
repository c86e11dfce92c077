/*
 * Runs a daily lens-count report for one operation: the user picks a day, a shift, and optionally
 * a product and customer. Aggregated lens quantities per product, customer, shift and report date
 * are shown in a paged, sortable grid, with a grand total beside it. The grid can also be exported
 * to Excel. Query, paging, sort and page-size actions all arrive through UpdatePanel1_AJAXRefresh
 * or the grid events and end in QueryData. QueryData builds SQL via SQLDataString and
 * getSqlCondition, then appends the sort clause from stor. The last SQL run is kept in ViewState
 * so the export can rerun it without paging.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Resources;
using System.Data;
using System.Web.UI.HtmlControls;
using Resources;

using Fenreno;
using Fenreno.BLL;

namespace SelteRia.Report
{
    public partial class LensFQCCheckInByDayMaster : PageBase
    {
        /// <summary>
        /// Recomputed on every query from the out count of the paged call; they are plain fields,
        /// so they do not survive between requests.
        /// </summary>
        private int TotalPageCount;
        private int TotalRecordCount;
        /// <summary>
        /// Rows per page, overwritten from ddltopN before each query; a selection of "*" falls back
        /// to 10.
        /// </summary>
        private int pageSize = 10;
        private String userID = "Admin";
        private const string fileName = "LensFQCCheckInByDayMaster.xls";
        private const string fileNameForChart = "LensFQCCheckInByDayMaster.xls";

        Fenreno.BLL.RpsManage rpsManage = new Fenreno.BLL.RpsManage();
        FenrenoExtendion.Common.DataBaseLayer DBlayer = new FenrenoExtendion.Common.DataBaseLayer();

        /// <summary>
        /// Holds the " ORDER BY ..." clause built by BindgvData. It is kept in ViewState so a later
        /// query or page change reuses the last sort; it stays null until a column is sorted.
        /// </summary>
        private String stor
        {
            get { return (String)ViewState["Query:stor_VIEW"]; }
            set { ViewState["Query:stor_VIEW"] = value; }
        }
        /// <summary>
        /// Full SQL of the last successful query build, including any sort clause; the Excel export
        /// reruns exactly this text.
        /// </summary>
        private string toExcelSQL
        {
            get { return (string)this.ViewState["Query:toExcelSQL"]; }
            set { this.ViewState["Query:toExcelSQL"] = value; }
        }

        /// <summary>
        /// Checks permission on every request. On first load only, it reads the session user, tags
        /// the callback controls, fills the product and customer lists and defaults the date to
        /// today in yyyy/MM/dd form.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            checkUserPermission("LensFQCCheckInByDayMaster.aspx");
            this.lblFunctionTitle.Text = "AS-23 单镜头FQC进站日报 ";

            if (!IsPostBack)
            {
                userID = this.Session["UserID"].ToString();

                SetControlsCallbackArgument();

                BindType();
                BindCustomer();
                this.txtDate.Text = DateTime.Now.ToString("yyyy/MM/dd").Replace("-","/"); 
            }
        }        
        #region 初始化

        /// <summary>
        /// The CallbackArgument attribute written here is the key UpdatePanel1_AJAXRefresh switches
        /// on to tell which control raised the refresh.
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            this.ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            this.ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            this.ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            this.ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
            this.ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
        }
        #endregion
        /// <summary>
        /// 用户操作Ajax响应
        /// </summary>
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            // The paging user control is recognised by its runtime type name rather than by the
            // attribute, so any paging change requeries at the control's current page index.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")//分页changed                
            {
                UserControl.GridPagingControl ucPage = (UserControl.GridPagingControl)sender;

                onDataTableMovePaged();
            }
            else//按钮事件
            {
                WebControl wtControl = (WebControl)sender;
                switch (wtControl.Attributes["CallbackArgument"])
                {
                    case "ImgBtnQuery":
                        this.QueryData(0);
                        break;
                    case "ddltopN":
                        this.ddltopN_SelectedIndexChanged();
                        break;
                    // Paging changes are handled in the type check above, so this case does
                    // nothing.
                    case "ucPaging":
                        break;
                    case "ImgBtn_Hide_show":
                        base.ShowOrHide();
                        break;
                }
            }
        }
        /// <summary>
        /// query 
        /// </summary>
        /// <param name="pageIndex"></param>
        protected void QueryData(int pageIndex)
        {
            try
            {
                //取得頁數
                pageSize = this.ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(this.ddltopN.SelectedValue);

                // An empty string means dateValidator rejected the date and already warned the
                // user, so no query is run.
                string sql = this.SQLDataString();
                if (string.IsNullOrEmpty(sql)) return;

                // The sort clause goes after the GROUP BY, so it orders the grouped rows. Saving
                // the combined text lets the export reproduce the same ordering.
                sql = sql + stor;
                toExcelSQL = sql;
                TotalRecordCount = 0;
                System.Data.DataTable dataRtn = rpsManage.QueryLikeCondition(sql, pageIndex, pageSize, out TotalRecordCount);

                // Ceiling division, for example 23 records at 10 per page gives 23 % 10 = 3, so 23
                // / 10 + 1 = 3 pages.
                TotalPageCount = TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1;
                ucPaging.BindUI(this.gvData.ID, dataRtn, pageIndex, TotalRecordCount, TotalPageCount);

                if (dataRtn != null)
                {
                    // The bound page is cached in session so gvData_PageIndexChanging can rebind
                    // without hitting the database.
                    Session["ProStorageReport:gvData"] = dataRtn;
                    gvData.DataSource = dataRtn;
                    gvData.DataBind();
                }
                else
                {
                    // With no table returned, the grid is left as it was and the total label is
                    // forced to zero.
                    lblTotalCount.Text = "0";
                }
            }
            catch (Exception ex)
            {
                this.WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }

        }

        /// <summary>
        /// Returns the grouped report SQL, or an empty string when the date is invalid. As a side
        /// effect, it runs a separate SUM query with the same filters and writes the grand total
        /// into lblTotalCount.
        /// </summary>
        private string SQLDataString()
        {
            string strSql = "";

            if (dateValidator() == true)
            {

                // In the inner query, a record with hour 08 to 19 is labelled day shift and any
                // other hour night shift. Records from hour 20 onward are reported under the next
                // day's date, so an evening record counts toward tomorrow. The left join to the
                // summary table supplies product, customer and quantity, and CUSTOMER IS NOT NULL
                // drops QC rows without a summary match.
                strSql = @"select sum(S.LENSQTY) TOTALQTY,
       S.SHIFT,
       S.CUSTOMER,
       S.PRODUCT,
       S.CREATE_DATE
  from (select Z.QC_NO,
               z.create_date ALLDATE,
               (
                 CASE
                         WHEN (TO_CHAR(Z.CREATE_DATE, 'HH24') >= '20' AND
                              TO_CHAR(Z.CREATE_DATE, 'HH24') <= '24') THEN
                          to_char(Z.CREATE_DATE+1, 'yyyy/mm/dd') 
                         ELSE
                           to_char(Z.CREATE_DATE, 'yyyy/mm/dd') 
                       END
               
               )  CREATE_DATE,
               Z.SHIFT,
               B.PRODUCT,
               B.LENSQTY,
               B.CUSTOMER
          from (select ZWC.QC_NO,
                       ZWC.CREATE_DATE,
                       (CASE
                         WHEN (TO_CHAR(ZWC.CREATE_DATE, 'HH24') > '07' AND
                              TO_CHAR(ZWC.CREATE_DATE, 'HH24') < '20') THEN
                          '日班'
                         ELSE
                          '夜班'
                       END) SHIFT
                  from ZZ_WP_QC ZWC
                 where ZWC.OPERATION = '單鏡頭FQC') Z
          left join (select A.PRODUCT, A.QC_NO LQCNO, A.customer, A.LENSQTY
                      FROM ZZ_LENS_TO_Q_summary A) B
            on z.QC_NO = B.LQCNO
         WHERE CUSTOMER IS NOT NULL  ";

                // The filters are inserted inside the inner query before it is closed, so they act
                // on raw rows rather than on the grouped result.
                strSql += getSqlCondition();

                strSql += @" ) S
                              group by S.PRODUCT, S.CUSTOMER, S.SHIFT, S.CREATE_DATE ";
                
                        // Uses the same join and filters as the report but without grouping, so
                        // the label shows one overall lens sum for the chosen window.
                        string totalsql = @"select sum(b.LENSQTY) TOTALQTY
                              from (select ZWC.QC_NO,
                                                   ZWC.CREATE_DATE
                                              from ZZ_WP_QC ZWC
                                             where ZWC.OPERATION = '單鏡頭FQC') Z
                                      left join (select A.PRODUCT, A.QC_NO LQCNO, A.customer, A.LENSQTY
                                                  FROM ZZ_LENS_TO_Q_summary A) B
                                        on z.QC_NO = B.LQCNO
                                     WHERE CUSTOMER IS NOT NULL";
                        totalsql += getSqlCondition();

                        DataTable dtTotalCount = DBlayer.ExecuteQuery(totalsql);

                        if (dtTotalCount.Rows.Count > 0)
                        {
                            // A NULL sum arrives as an empty string and is shown as "0"; otherwise
                            // thousands separators are added, so 12345 becomes "12,345".
                            this.lblTotalCount.Text = (dtTotalCount.Rows[0][0].ToString() == "") ? "0" : String.Format("{0:#,##0}", int.Parse(dtTotalCount.Rows[0][0].ToString()));
                        }
                
            }
            return strSql;
        }

        /// <summary>
        /// bulid sql
        /// </summary>
        /// <returns></returns>
        private string getSqlCondition()
        {
            // Builds the trailing AND clauses shared by the report and total queries. Product and
            // customer values have single quotes doubled before being placed in the SQL text.
            StringBuilder sb = new StringBuilder();
            string endDate = string.Empty;
            string startDate = string.Empty;

            // Called only after dateValidator has accepted the text, so this conversion parses;
            // the window is built from the chosen day and the day before it.
            DateTime date = Convert.ToDateTime(txtDate.Text);
            date = date.AddDays(-1);
            string previousDate = date.ToString("yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo); 
            string currentDate = date.AddDays(1).ToString("yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo);

            if (txtDate.Text != string.Empty && txtDate.Text != null)
            {



                if (ddlProduct.SelectedValue != string.Empty && ddlProduct.SelectedValue != null)
                {
                    sb.AppendFormat(" {0} PRODUCT = '{1}' " + Environment.NewLine, "AND", ddlProduct.SelectedValue.Replace("'", "''"));
                }

                if (ddlCustomer.SelectedValue != string.Empty && ddlCustomer.SelectedValue != null)
                {
                    sb.AppendFormat(" {0} customer = '{1}' " + Environment.NewLine, "AND", ddlCustomer.SelectedValue.Replace("'", "''"));
                }

                // Shift "1" gives the chosen day from 08:00 to 20:00. Shift "2" gives the previous
                // day 20:00 to the chosen day 08:00. Any other value gives the full 24 hours from
                // the previous day 20:00 to the chosen day 20:00, which matches the next-day
                // mapping in the SQL.
                if (ddlShift.SelectedValue == "1")
                {
                    startDate = currentDate +" 08:00:00" ;
                    endDate = currentDate + " 20:00:00";
                }
                else if (ddlShift.SelectedValue == "2")
                {
                    startDate = previousDate +" 20:00:00" ;
                    endDate = currentDate + " 08:00:00";
                }
                else
                {
                    startDate = previousDate + " 20:00:00";
                    endDate = currentDate + " 20:00:00";
                }

                // The time window is added only when a shift value is selected; an empty shift
                // value leaves the query without date bounds.
                if (ddlShift.SelectedValue != string.Empty && ddlShift.SelectedValue != null)
                {
                    sb.AppendFormat(" {0} CREATE_DATE >= TO_DATE('{1}','YYYY-MM-DD HH24:MI:SS') " + Environment.NewLine, "AND", startDate);
                    sb.AppendFormat(" {0} CREATE_DATE < TO_DATE('{1}','YYYY-MM-DD HH24:MI:SS')  " + Environment.NewLine, "AND", endDate);
                }

            }

            return sb.ToString();
        }



        /// <summary>
        /// Warns and returns false when the date box is blank (after trimming and removing quotes)
        /// or does not parse as a date; returns true otherwise.
        /// </summary>
        private Boolean dateValidator()
        {
            if (this.txtDate.Text.Trim().Replace("'", "").Length == 0)
            {
                this.WriteClientMessageForAjax(Master.Page, MessageType.Warning, Message.MustInput, this.lblDate.Text);
                return false;
            }

            try
            {
                DateTime.Parse(txtDate.Text);
            }
            catch (Exception ex)
            {
                this.WriteClientMessageForAjax(Master.Page, MessageType.Warning, Resources.Message.FormatError, this.lblDate.Text);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Rebinds from the session-cached table for the built-in grid pager; it does not requery.
        /// </summary>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            this.gvData.PageIndex = e.NewPageIndex;
            gvData.DataSource = (System.Data.DataTable)Session["ProStorageReport:gvData"];
            gvData.DataBind();
        }

        /// <summary>
        /// Reads the page chosen in the paging control and reruns the query for that page,
        /// reporting any error to the client.
        /// </summary>
        private void onDataTableMovePaged()
        {
            try
            {
                int pageIndex = ucPaging.PageIndex;

                this.QueryData(pageIndex);
            }
            catch (Exception ex)
            {
                this.WriteClientMessageForAjax(this.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Adds hover handlers that call the client functions SetNewStyle and SetOldStyle on data
        /// rows.
        /// </summary>
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                DataControlRowType rowType = e.Row.RowType;
                if (rowType == DataControlRowType.DataRow)
                {
                    e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                    e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
                }
            }
            catch (Exception ex)
            {
                this.WriteClientMessage(this.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Runs after RowCreated for bound rows and uses the same attribute keys, so this inline
        /// grey-highlight script replaces the earlier handlers.
        /// </summary>
        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
            }
        }

        /// <summary>
        /// Warns when no query has been run yet. Otherwise it turns paging off on the grid, rebinds
        /// it with every row of the saved SQL and writes it to the response as an Excel file.
        /// </summary>
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            if (toExcelSQL == "" || toExcelSQL == null)
                base.WriteClientMessageForAjax(Master.Page, MessageType.Warning, "没有数据可导出", "");
            else
            {
                try
                {
                    string message = "";
                    GridView gvExport = gvData;
                    gvExport.AllowPaging = false;
                    // Reruns the saved SQL without page limits; an empty result gives a warning
                    // and stops before binding.
                    DataTable dt = rpsManage.ABClearInOutQueryData(toExcelSQL);
                    if (dt.Rows.Count == 0)
                    {
                        base.WriteClientMessageForAjax(Master.Page, MessageType.Warning, "没有数据可导出", "");
                        return;
                    }
                    gvExport.DataSource = dt;
                    gvExport.DataBind();
                    if (ExcelUtil.SaveToExcel(fileName, gvExport, this.Response, out message))
                        base.WriteClientMessageForAjax(Master.Page, MessageType.Warning, SelteRiaFace.ExportSuccess);
                    else
                        base.WriteClientMessageForAjax(Master.Page, MessageType.Warning, SelteRiaFace.ExportFail);
                }
                catch (Exception ex)
                {
                    base.WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
                }
            }
        }

        /// <summary>
        /// A numeric choice sets both the grid page size and the query page size; "*" changes
        /// neither. The query then restarts from the first page.
        /// </summary>
        protected void ddltopN_SelectedIndexChanged()
        {
            if (this.ddltopN.SelectedValue != "*")
            {
                this.gvData.PageSize = Convert.ToInt32(this.ddltopN.SelectedValue);
                pageSize = Convert.ToInt32(this.ddltopN.SelectedValue);
            }
            this.QueryData(0);

            this.gvData.Focus();
        }

        /// <summary>
        /// Clicking the same column again flips the direction; a new column starts at ascending.
        /// For example, PRODUCT gives ASC, PRODUCT again gives DESC, and CUSTOMER next gives ASC.
        /// The state is kept in the grid's attributes for the next click.
        /// </summary>
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            String sortExpression = e.SortExpression;
            String sortDirection = "ASC";
            if (sortExpression == this.gvData.Attributes["SortExpression"])
            {
                sortDirection = this.gvData.Attributes["SortDirection"].ToString() == sortDirection ? "DESC" : "ASC";
            }
            //生成下次排序时判断的变量值
            this.gvData.Attributes["SortExpression"] = sortExpression;
            this.gvData.Attributes["SortDirection"] = sortDirection;
            BindgvData();
        }

        /// <summary>
        /// Builds the ORDER BY from the stored sort column and direction only when both are set,
        /// then requeries at the pager's current index.
        /// </summary>
        private void BindgvData()
        {
            String sortExpression = this.gvData.Attributes["SortExpression"];
            String sortDirection = this.gvData.Attributes["SortDirection"];
            if (!(String.IsNullOrEmpty(sortExpression) || String.IsNullOrEmpty(sortDirection)))
            {
                stor = " ORDER BY " + String.Format("{0} {1}", sortExpression, sortDirection);
            }
            this.QueryData(ucPaging.PageIndex);
        }


        /// <summary>
        /// Fills the product filter from the category table, using the category number as both text
        /// and value. A blank first item means no product filter.
        /// </summary>
        protected void BindType()
        {
            try
            {
                this.ddlProduct.Items.Clear();
                string strSql = "SELECT PARTNO_CATEGORY_SID,PARTNO_CATEGORY_NO,PARTNO_CATEGORY_NAME FROM  ZZ_PARTNO_CATEGORY";
                this.ddlProduct.DataSource = DBlayer.ExecuteQuery(strSql);
                this.ddlProduct.DataTextField = "PARTNO_CATEGORY_NO";
                this.ddlProduct.DataValueField = "PARTNO_CATEGORY_NO";
                this.ddlProduct.DataBind();
                this.ddlProduct.Items.Insert(0, new System.Web.UI.WebControls.ListItem("", ""));
            }
            catch (Exception ex)
            {
                this.WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Fills the customer filter with distinct non-null customers, caching the table in session
        /// before binding. A blank first item means no customer filter.
        /// </summary>
        protected void BindCustomer()
        {
            try
            {
                this.ddlCustomer.Items.Clear();
                string strSql = "SELECT DISTINCT CUSTOMER FROM ZZ_LENS_TO_Q_SUMMARY WHERE CUSTOMER IS NOT NULL";
                Session["ProStorageReport:Customer"] = DBlayer.ExecuteQuery(strSql);
                this.ddlCustomer.DataSource = (System.Data.DataTable)Session["ProStorageReport:Customer"];
                this.ddlCustomer.DataTextField = "CUSTOMER";
                this.ddlCustomer.DataValueField = "CUSTOMER";
                this.ddlCustomer.DataBind();
                this.ddlCustomer.Items.Insert(0, new System.Web.UI.WebControls.ListItem("", ""));
            }
            catch (Exception ex)
            {
                this.WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }

        protected void ddlSingleNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
        }




    }
}
