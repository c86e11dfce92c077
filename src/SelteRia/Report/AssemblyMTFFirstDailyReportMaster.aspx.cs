/*
 * Builds a paged report page of first-article inspection records. Oracle SQL is assembled from the
 * filter controls: date, shift, product, department, match code and equipment number. The page
 * runs that SQL through rpsManage, binds the grid and the paging control, and fills the total
 * labels from a second aggregate query that uses the same conditions. AJAX refreshes are routed by
 * each control's CallbackArgument attribute. The sort clause (stor) and the last built query
 * (toExcelSQL) live in ViewState. The current page's DataTable lives in Session, and the Excel
 * export re-runs the stored query without paging.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Fenreno.BLL;


using Resources;

using System.Text;


using FenrenoExtendion.Common;

using SelteRia.WebReference;
namespace SelteRia.Report
{
    public class AssemblyMTFFirstDailyReportMaster : PageBase
    {
        protected Label lblFunctionTitle;
        protected DropDownList ddltopN;
        protected ImageButton ImgBtn_Hide_show;
        protected ImageButton ImgBtnExport;
        protected ImageButton ImgBtnQuery;
        protected UpdatePanel UpdatePanel4;
        protected HtmlGenericControl div_condition;
        protected Label lblDate;
        protected TextBox txtDate;
        protected AjaxControlToolkit.CalendarExtender CalendarExtender2;
        protected Label lblShift;
        protected DropDownList ddlShift;
        protected Label lblDepartment;
        protected TextBox txtDepartment;
        protected Label lblProduct;
        protected DropDownList ddlProduct;
        protected Label lblMatchCode;
        protected TextBox txtMatchCode;
        protected Label lblEQPNO;
        protected TextBox txtEQPNO;
        protected HtmlGenericControl divData;
        protected AjaxControlToolkit.TabContainer TabContainer1;
        protected AjaxControlToolkit.TabPanel TabPanel1;
        protected HtmlGenericControl Div1;
        protected GridView gvData;
        protected Label lblQuantity;
        protected Label lblOKQTY;
        protected Label lblNGQTY;
        protected Label lblYield;
        protected UserControl.GridPagingControl ucPaging;
        protected Syncfusion.Web.UI.WebControls.Shared.WaitingPopup WaitingPopup1;

        private int TotalPageCount;
        private int TotalRecordCount;
        /// <summary>
        /// Default rows per page; QueryData overwrites it from ddltopN on every query.
        /// </summary>
        private int pageSize = 10;
        /// <summary>
        /// Being a plain field, this value is reset on every request and only replaced from session
        /// on the first load.
        /// </summary>
        private string userID = "Admin";
        private string fileName = "AssemblyMTFFirstDailyReportMaster.xls";
        private RpsManage rpsManage = new RpsManage();
        private DataBaseLayer DBlayer = new DataBaseLayer();
        /// <summary>
        /// Holds the ORDER BY clause in ViewState so a chosen sort survives postbacks; QueryData
        /// appends it after the GROUP BY.
        /// </summary>
        private string stor
        {
            get { return (string)ViewState["AssemblyMTFFirstDailyReportMaster:stor_VIEW"]; }
            set { ViewState["AssemblyMTFFirstDailyReportMaster:stor_VIEW"] = value; }
        }

        /// <summary>
        /// Holds the full SQL of the last query built, so the export can re-run it without paging.
        /// </summary>
        private string toExcelSQL
        {
            get { return (string)ViewState["AssemblyMTFFirstDailyReportMaster:toExcelSQL"]; }
            set { ViewState["AssemblyMTFFirstDailyReportMaster:toExcelSQL"] = value; }
        }
        /// <summary>
        /// The permission check and the title assignment run on every request, postbacks included.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.checkUserPermission("AssemblyMTFFirstDailyReportMaster.aspx");
            this.lblFunctionTitle.Text = "AS-21 MTF首件检查日报表"; 
            if (!IsPostBack)
            {
                // Requires a UserID in session, which the login page sets.
                userID = Session["UserID"].ToString();

                // Tags the controls so UpdatePanel1_AJAXRefresh can tell which one raised the
                // refresh.
                SetControlsCallbackArgument();

                getProduct();
                // The "/" in the format is the culture's date separator, so Replace turns a "-"
                // separator back into "/".
                txtDate.Text = System.DateTime.Now.ToString("yyyy/MM/dd").Replace("-","/");
            }
        }
        private void SetControlsCallbackArgument()
        {
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddlProduct.Attributes.Add("CallbackArgument", "ddlProduct");
            ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
        }
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl control = null;

            // The paging user control is recognised by its generated type name instead of an
            // attribute, and moving pages re-queries the selected page.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                onDataTableMovePaged();
            }
            else
            {
                control = (WebControl)sender;
                // The ddlProduct and ucPaging tags match no action here, so those refreshes do
                // nothing.
                switch (control.Attributes["CallbackArgument"])
                {
                    case "ImgBtnQuery":
                        QueryData(0);
                        break;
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
        //查询方法
        protected void QueryData(int pageIndex)
        {
            try
            {
                // "*" means all rows in the list, but the query still pages by 10.
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                string sql = SQLDataString();
                if (sql == null)
                {
                    return;
                }
                // SQLDataString must run first, because it sets the default ORDER BY when none has
                // been chosen.
                sql = sql + stor;
                toExcelSQL = sql;
                TotalRecordCount = 0;
                DataTable dt = rpsManage.QueryLikeCondition(sql, pageIndex, pageSize, out TotalRecordCount);
                // Ceiling division: 25 records at 10 per page gives 2 pages with a remainder of 5,
                // so 3 pages; 20 records gives exactly 2.
                TotalPageCount = TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1;
                ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Keeps only the current page's rows, for gvData_PageIndexChanging.
                    Session["AssemblyMTFFirstDailyReportMaster:gvData"] = dt;
                    gvData.DataSource = dt;
                    gvData.DataBind();

                    // The totals cover every row matching the filters, not just this page. YIELD
                    // arrives as a fraction, so 0.957 is shown as 95.7%.
                    string[] total= getTotalCount();
                    lblQuantity.Text = string.Format("{0:#,##0}", int.Parse(total[0]));
                    lblOKQTY.Text = string.Format("{0:#,##0}", int.Parse(total[1]));
                    lblNGQTY.Text = string.Format("{0:#,##0}", int.Parse(total[2]));
                    lblYield.Text = String.Concat(float.Parse(total[3]) * 100, "%");
                }
                else
                {
                    lblQuantity.Text = "0";
                    lblOKQTY.Text = "0";
                    lblNGQTY.Text = "0";
                    lblYield.Text = "0%";
                }
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }
        private string SQLDataString()
        {
            // Quotes are stripped before the length test, so a date made only of quotes counts as
            // empty.
            if (txtDate.Text.Trim().Replace("'", "").Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Information, Message.MustInput, lblDate.Text);
                return null;
            }
            else
            {

                try
                {
                    // The parse only validates the text; the result is discarded, and which
                    // formats pass depends on the current culture.
                    DateTime.Parse(txtDate.Text);
                }
                catch (Exception)
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Information, Message.FormatError, lblDate.Text);
                    return null;
                }
                string strSQL = string.Empty;
                // The CASE splits records into hours 08–19 and all other hours. Yield per group is
                // good quantity over quantity as a percentage rounded to one decimal.
                strSQL = @"SELECT TO_CHAR(M.CREATE_DATE,'YYYY-MM-DD') CREATE_DATE,
                        (CASE WHEN (TO_CHAR(M.CREATE_DATE,'HH24')>'07' AND TO_CHAR(M.CREATE_DATE,'HH24')<'20') THEN '日班' ELSE '夜班' END) SHIFT,
                        L.ATTRIBUTE_02 MATCHCODE,
                        M.PRODUCT PRODUCT,
                        M.EQP_NO EQPNO,
                        SUM(M.QUANTITY) QUANTITY,
                        SUM(M.GOODQTY) OKQTY,
                        SUM(M.QUANTITY-M.GOODQTY) NGQTY,
                        ROUND(SUM(M.GOODQTY)/SUM(M.QUANTITY)*100,1)||'%' YIELD,
                        Z.DEPTNAME DEPARTMENT
                    FROM ZZ_ASSEMLY_FIRST_QC M 
                    LEFT JOIN WP_LOT L ON M.MATCHLABELNO = L.LOT
                    LEFT JOIN ZZ_HR_EMP_INFO Z ON M.CREATE_USER = Z.EMPNO      
                ";
                string condition = getSqlCondition();
                // The base text has no WHERE of its own ("WHEN" does not match), so the condition
                // keeps its leading WHERE.
                if (strSQL.IndexOf("WHERE") > 0)
                {
                    condition=condition.Replace("WHERE", "AND");
                }
                strSQL = strSQL + condition;
                // The GROUP BY repeats every non-aggregate select expression, including the shift
                // CASE.
                strSQL = strSQL + @"GROUP BY TO_CHAR(M.CREATE_DATE,'YYYY-MM-DD'),
                    (CASE WHEN (TO_CHAR(M.CREATE_DATE,'HH24')>'07' AND TO_CHAR(M.CREATE_DATE,'HH24')<'20') THEN '日班' ELSE '夜班' END),
                    L.ATTRIBUTE_02,M.PRODUCT,M.EQP_NO,Z.DEPTNAME";
                // A default date ordering is set only when no column sort is stored.
                if (stor == "" || stor == null)
                    stor = " ORDER BY TO_CHAR(M.CREATE_DATE,'YYYY-MM-DD')";
                return strSQL;
            }
        }

        /// <summary>
        /// Returns filter clauses in which the first one starts with WHERE and each later one with
        /// AND, decided by whether the builder is still empty. It returns an empty string when the
        /// date box is empty.
        /// </summary>
        private string getSqlCondition()
        {
            StringBuilder strCondition = new StringBuilder();
            string start = string.Empty;
            string end = string.Empty;
            if (txtDate.Text != string.Empty && txtDate.Text != null)
            {
                if (ddlProduct.SelectedValue != string.Empty && ddlProduct.SelectedValue != null)
                {
                    // Product quotes are doubled. The free-text filters below drop their quotes
                    // instead and match by prefix.
                    strCondition.AppendFormat(@" {0} M.PRODUCT = '{1}' " + Environment.NewLine, (strCondition.Length > 0) ? "AND" : "WHERE", ddlProduct.SelectedValue.Replace("'", "''"));
                }
                if (txtDepartment.Text != string.Empty && txtDepartment.Text != null)
                {
                    string department = txtDepartment.Text.Trim().Replace("'", "");
                    strCondition.AppendFormat(@" {0} Z.DEPTNAME LIKE '{1}%' " + Environment.NewLine, (strCondition.Length > 0) ? "AND" : "WHERE", department);
                }
                if (txtMatchCode.Text != string.Empty && txtMatchCode.Text != null)
                {
                    string matchCode = txtMatchCode.Text.Trim().Replace("'", "");
                    strCondition.AppendFormat(@" {0} L.ATTRIBUTE_02 LIKE '{1}%' " + Environment.NewLine, (strCondition.Length > 0) ? "AND" : "WHERE", matchCode);
                }
                if (txtEQPNO.Text != string.Empty && txtEQPNO.Text != null)
                {
                    string eqpno = txtEQPNO.Text.Trim().Replace("'", "");
                    strCondition.AppendFormat(@" {0} M.EQP_NO LIKE '{1}%' " + Environment.NewLine, (strCondition.Length > 0) ? "AND" : "WHERE", eqpno);
                }
                // For date D: shift "1" covers D 08:00 to D 20:00. Shift "2" covers D−1 20:00 to D
                // 08:00. Any other value covers the full 24 hours from D−1 20:00 to D 20:00.
                if (ddlShift.SelectedValue=="1")
                {
                    start = txtDate.Text + " 08:00:00";
                    end = txtDate.Text + " 20:00:00";
                }
                else if(ddlShift.SelectedValue == "2")
                {
                    DateTime time = Convert.ToDateTime(txtDate.Text);
                    time=time.AddDays(-1);
                    // The start date is written as invariant yyyy-MM-dd, while the end keeps the
                    // date text exactly as entered.
                    string yd = time.ToString("yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                    start = yd + " 20:00:00";
                    end = txtDate.Text + " 08:00:00";
                }
                else{
                    DateTime time = Convert.ToDateTime(txtDate.Text);
                    time=time.AddDays(-1);
                    string yd = time.ToString("yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                    start = yd + " 20:00:00";
                    end = txtDate.Text + " 20:00:00";
                }
                // An empty shift value adds no time range at all, even though the else branch
                // above computed one.
                if (ddlShift.SelectedValue != string.Empty && ddlShift.SelectedValue != null)
                {
                    strCondition.AppendFormat(@" {0} M.CREATE_DATE >= TO_DATE('{1}','YYYY-MM-DD HH24:MI:SS') " + Environment.NewLine, (strCondition.Length > 0) ? "AND" : "WHERE", start);
                    strCondition.AppendFormat(@" {0} M.CREATE_DATE < TO_DATE('{1}','YYYY-MM-DD HH24:MI:SS')  " + Environment.NewLine, (strCondition.Length > 0) ? "AND" : "WHERE", end);
                }
            }
            return strCondition.ToString();
        }
        /// <summary>
        /// Rebinds from the session copy of the current page without querying again.
        /// </summary>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvData.PageIndex = e.NewPageIndex;
            gvData.DataSource = (DataTable)Session["AssemblyMTFFirstDailyReportMaster:gvData"];
            gvData.DataBind();
        }

        private void onDataTableMovePaged()
        {
            try
            {
                int pageIndex = ucPaging.PageIndex;
                QueryData(pageIndex);
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(this.Page, MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// When rows are bound, gvData_RowDataBound runs afterwards and its Attributes.Add replaces
        /// these two handlers. These remain only on rows rebuilt from view state without binding.
        /// </summary>
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                switch (e.Row.RowType)
                {
                    default:
                        break;
                    case DataControlRowType.DataRow:
                        e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                        e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
                        break;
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
                // Saves the row's background in the page-global script variable aa so onmouseout
                // can restore it.
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
            }
        }
        #region 导出Excel

        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            string msg;
            // toExcelSQL is set only once a query has been built, so the export works only after a
            // search.
            if (toExcelSQL == "" || toExcelSQL == null)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Information, "没有数据可导出", "");
                return;
            }
            try
            {
                msg = "";
                GridView grd = gvData;
                // Paging is switched off so the grid renders every row of the unpaged result for
                // the workbook.
                grd.AllowPaging = false;
                DataTable dt = rpsManage.ABClearInOutQueryData(toExcelSQL);
                if (dt.Rows.Count == 0)
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Information, "没有数据可导出", "");
                    return;
                }
                grd.DataSource = dt;
                grd.DataBind();
                // ExcelUtil writes the grid to Response under fileName and reports failure through
                // its return value and msg.
                if (ExcelUtil.SaveToExcel(fileName, grd, Response, out msg))
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Information, SelteRiaFace.ExportSuccess);
                }
                else
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Information, SelteRiaFace.ExportFail);
                }
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }
        #endregion
        protected void ddltopN_SelectedIndexChanged()
        {
            // With "*" the grid's page size and pageSize are left unchanged; the query restarts at
            // page 0 either way.
            if (ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                pageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }
            QueryData(0);
            gvData.Focus();
        }

        #region 排序
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string sortExpression = e.SortExpression;
            string sortDirection = "ASC";
            // Clicking the same column again flips ASC and DESC, while a new column starts at ASC.
            // For example, three clicks on one column give ASC, DESC, ASC.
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
            string SortDirection = gvData.Attributes["SortDirection"];
            if (!string.IsNullOrEmpty(sortExpression) && !string.IsNullOrEmpty(SortDirection))
            {
                // The expression replaces the default ORDER BY and stays in ViewState, and the
                // re-query keeps the current page index.
                stor = " ORDER BY " + string.Format("{0} {1}", sortExpression, SortDirection);
            }
            QueryData(ucPaging.PageIndex);
        }
        #endregion

        #region Table查询
        private DataTable getResult(string sql)
        {
            DataTable dt = DBlayer.ExecuteQuery(sql);
            return dt;
        }
        /// <summary>
        /// Runs the same joins and conditions without grouping. NVL yields 0 when nothing matches,
        /// and YIELD is a fraction rounded to three decimals. If no row comes back, the array
        /// entries stay null.
        /// </summary>
        private string[] getTotalCount()
        {
            string sql = string.Empty;
            string[] strResult = new string[4];
            sql= @"SELECT 
                        NVL(SUM(M.QUANTITY),0) QUANTITY,
                        NVL(SUM(M.GOODQTY),0) OKQTY,
                        NVL(SUM(M.QUANTITY-M.GOODQTY),0) NGQTY,
                        NVL(ROUND(SUM(M.GOODQTY)/SUM(M.QUANTITY),3),0) YIELD
                    FROM ZZ_ASSEMLY_FIRST_QC M 
                    LEFT JOIN WP_LOT L ON M.MATCHLABELNO = L.LOT
                    LEFT JOIN ZZ_HR_EMP_INFO Z ON M.CREATE_USER = Z.EMPNO ";
            string condition = getSqlCondition();
            if (sql.IndexOf("WHERE") > 0)
            {
                condition = condition.Replace("WHERE", "AND");
            }
            sql = sql + condition;
            DataTable dt = getResult(sql);
            if (dt != null && dt.Rows.Count > 0)
            {
                strResult[0] = dt.Rows[0]["QUANTITY"].ToString();
                strResult[1] = dt.Rows[0]["OKQTY"].ToString();
                strResult[2] = dt.Rows[0]["NGQTY"].ToString();
                strResult[3] = dt.Rows[0]["YIELD"].ToString();
            }
            return strResult;
        }
        /// <summary>
        /// Each item shows PARTNO_CATEGORY_NO but carries PARTNO_CATEGORY_NAME as its value, and
        /// that value is what the M.PRODUCT filter compares against.
        /// </summary>
        private void getProduct()
        {
            ddlProduct.Items.Clear();
            string sql = @" SELECT PARTNO_CATEGORY_NO,PARTNO_CATEGORY_NAME FROM ZZ_PARTNO_CATEGORY ";

            DataTable dt = DBlayer.ExecuteQuery(sql);
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ListItem item = new ListItem();
                    item.Text = dt.Rows[i]["PARTNO_CATEGORY_NO"].ToString();
                    item.Value = dt.Rows[i]["PARTNO_CATEGORY_NAME"].ToString();
                    ddlProduct.Items.Add(item);
                }
            }
            // The leading blank item has an empty value, which means no product filter.
            ddlProduct.Items.Insert(0, new ListItem("", ""));
        }
        #endregion
    }

}
