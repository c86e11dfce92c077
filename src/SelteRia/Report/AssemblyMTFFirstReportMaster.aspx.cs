/*
 * Drives a web report page that lists first-piece quality check records for a chosen date, shift,
 * product and optional prefix filters, with paging, sorting, summary totals and an Excel export.
 * Partial postbacks arrive through UpdatePanel1_AJAXRefresh, which reads a CallbackArgument
 * attribute set on first load to route each request to QueryData, the page-size handler, the
 * show/hide toggle or the pager. QueryData joins the base SELECT from SQLDataString, the WHERE
 * text from getSqlCondition and an ORDER BY kept in view state. It then fetches one page through
 * RpsManage. The same filter is reused by getTotalCount for the summary labels, and the full
 * statement is saved in view state so the export can rerun it without paging.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Data;
using Fenreno.BLL;
using System.Globalization;
using System.IO;
using AjaxControlToolkit;
using Syncfusion.Web.UI.WebControls.Shared;
using FenrenoExtendion.Common;

namespace SelteRia.Report
{
    public partial class AssemblyMTFFirstReportMaster : PageBase
    {
        protected System.Web.UI.WebControls.Label lblFunctionTitle;
        protected System.Web.UI.WebControls.Localize Localize1;

        protected System.Web.UI.WebControls.DropDownList ddltopN;
        protected System.Web.UI.WebControls.ImageButton ImgBtn_Hide_show;
        protected System.Web.UI.WebControls.ImageButton ImgBtnExport;
        protected System.Web.UI.WebControls.ImageButton ImgBtnQuery;
        protected System.Web.UI.UpdatePanel UpdatePanel4;
        protected System.Web.UI.HtmlControls.HtmlGenericControl div_condition;
        protected System.Web.UI.WebControls.Label lblDate;
        protected System.Web.UI.WebControls.TextBox txtQueryDate;
        protected AjaxControlToolkit.CalendarExtender CalendarExtender2;
        protected System.Web.UI.WebControls.Label lblShift;
        protected System.Web.UI.WebControls.DropDownList ddlWorkType;
        protected System.Web.UI.WebControls.Label lblTeam;
        protected System.Web.UI.WebControls.TextBox txtTeam;
        protected System.Web.UI.WebControls.Label lblProduct;
        protected System.Web.UI.WebControls.DropDownList ddlProduct;
        protected System.Web.UI.WebControls.Label lblEqpNO;
        protected System.Web.UI.WebControls.TextBox txtEqpNO;
        protected System.Web.UI.WebControls.Label lblMatchNO;
        protected System.Web.UI.WebControls.TextBox txtMatchNO;
        protected System.Web.UI.WebControls.Label lblMatchCode;
        protected System.Web.UI.WebControls.TextBox txtMatchCode;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divData;
        protected AjaxControlToolkit.TabContainer TabContainer1;
        protected AjaxControlToolkit.TabPanel TabPanel1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        protected System.Web.UI.WebControls.GridView gvData;
        protected System.Web.UI.WebControls.Label lblQuantity;
        protected System.Web.UI.WebControls.Label lblOKQTY;
        protected System.Web.UI.WebControls.Label lblNGQTY;
        protected System.Web.UI.WebControls.Label lblYield;
        protected SelteRia.UserControl.GridPagingControl ucPaging;
        protected Syncfusion.Web.UI.WebControls.Shared.WaitingPopup WaitingPopup1;

        /// <summary>
        /// Page count derived in QueryData from the record count and page size; only meaningful
        /// within the request that set it.
        /// </summary>
        private Int32 TotalPageCount;
        /// <summary>
        /// Filled by the out parameter of QueryData's paged query with the number of rows matching
        /// the filter, across all pages.
        /// </summary>
        private Int32 TotalRecordCount;

        /// <summary>
        /// ORDER BY clause appended after the filtered SELECT; kept in view state so a chosen sort
        /// survives postbacks and paging.
        /// </summary>
        private String stor
        {
            get { return (String)ViewState["AssemblyMTFFirstReportMaster:stor_VIEW"]; }
            set { ViewState["AssemblyMTFFirstReportMaster:stor_VIEW"] = value; }
        }
        /// <summary>
        /// Last complete query text, including ORDER BY, that QueryData ran; the export reruns it
        /// to fetch every matching row, and an empty value means no query has run yet.
        /// </summary>
        private String toExcelSQL
        {
            get { return (String)ViewState["AssemblyMTFFirstReportMaster:toExcelSQL"]; }
            set { ViewState["AssemblyMTFFirstReportMaster:toExcelSQL"] = value; }
        }

        /// <summary>
        /// Rows per page; QueryData resets it from ddltopN on every query, with "*" mapped to 10.
        /// </summary>
        private Int32 pageSize = 10;
        private String userID = "Admin";
        private string fileName = "AssemblyMTFFirstReportMaster.xls";
        private RpsManage rpsManage = new RpsManage();

        /// <summary>
        /// Used directly for the total and product-list queries, while paged and export queries go
        /// through rpsManage.
        /// </summary>
        DataBaseLayer DBlayer = new DataBaseLayer();

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Runs on every request, postbacks included, before any control is touched.
            base.checkUserPermission("AssemblyMTFFirstReportMaster.aspx");

            lblFunctionTitle.Text = "AS-28 MTF首件检查明细";

            if (!IsPostBack)
            {
                // First-load setup: tags the controls for callback routing, fills the product list
                // and defaults the date box to today in yyyy/MM/dd form.
                userID = this.Session["UserID"].ToString();
                SetControlsCallbackArgument();
                BindProduct();
                txtQueryDate.Text = System.DateTime.Now.ToString("yyyy/MM/dd").Replace("-", "/");
            }
        }
        #region  绑定ajax控制事件
        private void SetControlsCallbackArgument()
        {
            ImgBtnQuery.Attributes.Add("CallbackArgument", ImgBtnQuery.ID);
            ddltopN.Attributes.Add("CallbackArgument", ddltopN.ID);
            ImgBtnQuery.Attributes.Add("CallbackArgument", ImgBtnQuery.ID);
            ddlProduct.Attributes.Add("CallbackArgument", ddlProduct.ID);
            ucPaging.Attributes.Add("CallbackArgument", ucPaging.ID);
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", ImgBtn_Hide_show.ID);
        }

        /// <summary>
        /// Routes every partial postback by its sender. The pager user control is recognised by its
        /// compiled type name and always re-queries at its page index. Any other sender is cast to
        /// WebControl and dispatched on the CallbackArgument attribute set in
        /// SetControlsCallbackArgument. Values with no matching case, such as the product list's,
        /// do nothing here.
        /// </summary>
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl webControl = null;
            UserControl.GridPagingControl webUserControl = null;

            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                webUserControl = (UserControl.GridPagingControl)sender;
            }
            else
            {
                webControl = (WebControl)sender;
            }

            if (null != webControl)
            {
                switch (webControl.Attributes["CallbackArgument"])
                {
                    case "ImgBtnQuery"://点击"查询"
                        QueryData(0);
                        break;
                    case "ddltopN"://选择前N条记录
                        ddltopN_SelectedIndexChanged();
                        break;
                    default:
                        if (webControl.Attributes["CallbackArgument"] == "ImgBtn_Hide_show")
                        {
                            ShowOrHide();
                        }
                        break;
                }
            }
            else if (null != webUserControl)
            {
                onDataTableMovePaged();
            }
        }
        #endregion
        #region 查询
        /// <summary>
        /// Runs the paged query for pageIndex and binds both the grid and the pager. For example,
        /// 25 matching rows at page size 10 give 25 % 10 = 5, so 2 + 1 = 3 pages; 20 rows divide
        /// evenly into 2. Summary labels come from a separate unpaged aggregate, so they cover
        /// every matching row, not just the current page. Errors are shown to the client rather
        /// than thrown.
        /// </summary>
        protected void QueryData(int pageIndex)
        {
            try
            {
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);

                // SQLDataString must run before stor is read, because it sets the default ORDER BY
                // when none is stored yet.
                string strSql = SQLDataString();
                // A null result means the date check failed and a warning has already been sent.
                if (strSql == null) return;

                strSql = strSql + stor;

                toExcelSQL = strSql;//把SQL记录下来用来导出到Excel
                TotalRecordCount = 0;

                DataTable dt = rpsManage.QueryLikeCondition(strSql, pageIndex, pageSize, out TotalRecordCount);

                TotalPageCount = (TotalRecordCount % pageSize) == 0 ? (TotalRecordCount / pageSize) : (TotalRecordCount / pageSize) + 1;
                ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);

                if (dt != null && dt.Rows.Count > 0)
                {
                    //将数据通过Session变量传到后台
                    Session["AssemblyMTFFirstReportMaster:gvData"] = dt;
                    gvData.DataSource = dt;
                    gvData.DataBind();

                    String[] strArray = getTotalCount();
                    lblQuantity.Text = String.Format("{0:#,##0}", (Int32.Parse(strArray[0])));
                    lblOKQTY.Text = String.Format("{0:#,##0}", (Int32.Parse(strArray[1])));
                    lblNGQTY.Text = String.Format("{0:#,##0}", (Int32.Parse(strArray[2])));
                    // YIELD is a ratio rounded to three places, so 0.987 is shown as 98.7%.
                    lblYield.Text = ((float.Parse(strArray[3])) * 100) + "%";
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
                WriteClientMessageForAjax(Master.Page, MessageType.DBError, ex.Message);
            }
        }
        /// <summary>
        /// Builds the unsorted SELECT with its WHERE text, or returns null after warning when the
        /// date box is blank or cannot be parsed. The SHIFT column compares two-digit hour strings,
        /// so hours 08 through 19 count as day shift and all others as night shift.
        /// </summary>
        private string SQLDataString()
        {
            // Single quotes are removed before the emptiness test, so a box holding only quotes
            // counts as blank.
            if (txtQueryDate.Text.Trim().Replace("'", "").Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Warning, Resources.Message.MustInput, lblDate.Text);
                return null;
            }
            try
            {
                DateTime.Parse(txtQueryDate.Text);
            }
            catch (Exception)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Warning, Resources.Message.FormatError, lblDate.Text);
                return null;
            }
            string SqlString = string.Empty;
            SqlString = @"SELECT M.CREATE_DATE CREATE_DATE,
                        (CASE WHEN (TO_CHAR(M.CREATE_DATE,'HH24')>'07' AND TO_CHAR(M.CREATE_DATE,'HH24')<'20') THEN '日班' ELSE '夜班' END) SHIFT,
                        M.MATCHLABELNO MATCHNO,
                        L.ATTRIBUTE_02 MATCHCODE,
                        M.PRODUCT PRODUCT,
                        M.EQP_NO EQPNO,
                        M.QUANTITY QUANTITY,
                        M.GOODQTY OKQTY,
                        M.QUANTITY-M.GOODQTY NGQTY,
                        M.YIELD YIELD,
                        M.QCRESULT QCRESULT,
                        M.CREATE_USER CREATE_USER,
                        Z.DEPTNAME DEPARTMENT
                    FROM ZZ_ASSEMLY_FIRST_QC M 
                    LEFT JOIN WP_LOT L ON M.MATCHLABELNO = L.LOT
                    LEFT JOIN ZZ_HR_EMP_INFO Z ON M.CREATE_USER = Z.EMPNO 
                ";
            string condition = getSqlCondition();
            // If the base statement ever held its own WHERE, the condition's leading WHERE would
            // be turned into AND so the two could be chained.
            if (SqlString.IndexOf("WHERE") > 0)
            {
                condition = condition.Replace("WHERE", "AND");
            }
            SqlString += condition;
            if (stor == "" || stor == null)
                stor = " ORDER BY M.CREATE_DATE ";
            return SqlString;
        }
        /// <summary>
        /// Builds the filter shared by the list and the totals. Each clause starts with WHERE while
        /// the builder is empty and AND after that, so clause order doesn't matter. Free-text boxes
        /// are trimmed, upper-cased and stripped of single quotes, then matched as prefixes with
        /// LIKE.
        /// </summary>
        private string getSqlCondition()
        {
            StringBuilder sqlWhere = new StringBuilder();
            string start = string.Empty;
            string end = string.Empty;

            DateTime date = Convert.ToDateTime(txtQueryDate.Text);
            date = date.AddDays(-1);
            // Formatted with the invariant culture so the previous calendar day always reads as
            // yyyy-MM-dd, whatever the server locale.
            String yesterday = date.ToString("yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo);

            if (!string.IsNullOrEmpty(ddlProduct.SelectedValue.Trim()))
            {
                // Matches on the item text, the category number shown in the list, while the
                // emptiness test above uses the value, so the blank first item applies no product
                // filter.
                string _prodno = ddlProduct.SelectedItem.Text.Trim();
                sqlWhere.AppendFormat(" {0} M.PRODUCT ='{1}' " + Environment.NewLine, sqlWhere.Length > 0 ? "AND" : "WHERE", _prodno);
            }
            if (!string.IsNullOrEmpty(txtTeam.Text.Trim()))
            {
                string _team = txtTeam.Text.Trim().ToUpper().Replace("'", "");
                sqlWhere.AppendFormat(" {0} Z.DEPTNAME LIKE '{1}%' " + Environment.NewLine, sqlWhere.Length > 0 ? "AND" : "WHERE", _team);
            }
            if (!string.IsNullOrEmpty(txtMatchNO.Text.Trim()))
            {
                string _matchno = txtMatchNO.Text.Trim().ToUpper().Replace("'", "");
                sqlWhere.AppendFormat(" {0} M.MATCHLABELNO LIKE '{1}%' " + Environment.NewLine, sqlWhere.Length > 0 ? "AND" : "WHERE", _matchno);
            }
            if (!string.IsNullOrEmpty(txtMatchCode.Text.Trim()))
            {
                string _matchcode = txtMatchCode.Text.Trim().ToUpper().Replace("'", "");
                sqlWhere.AppendFormat(" {0} L.ATTRIBUTE_02 LIKE '{1}%' " + Environment.NewLine, sqlWhere.Length > 0 ? "AND" : "WHERE", _matchcode);
            }
            if (!string.IsNullOrEmpty(txtEqpNO.Text.Trim()))
            {
                string _eqpno = txtEqpNO.Text.Trim().ToUpper().Replace("'", "");
                sqlWhere.AppendFormat(" {0} M.EQP_NO LIKE '{1}%' " + Environment.NewLine, sqlWhere.Length > 0 ? "AND" : "WHERE", _eqpno);
            }
            // Time window for query day D: value "1" covers D 08:00 to D 20:00, value "2" covers
            // D-1 20:00 to D 08:00, and anything else spans D-1 20:00 to D 20:00, a full
            // day-plus-night cycle.
            if (ddlWorkType.SelectedValue == "1")
            {
                start = txtQueryDate.Text + " 08:00:00";
                end = txtQueryDate.Text + " 20:00:00";
            }
            else if (ddlWorkType.SelectedValue == "2")
            {
                start = yesterday + " 20:00:00";
                end = txtQueryDate.Text + " 08:00:00";
            }
            else
            {
                start = yesterday + " 20:00:00";
                end = txtQueryDate.Text + " 20:00:00";
            }
            // With an empty shift selection the window computed above is not applied, so no time
            // filter is added.
            if ((ddlWorkType.SelectedValue != string.Empty) && (ddlWorkType.SelectedValue != null))
            {
                sqlWhere.AppendFormat(" {0} M.CREATE_DATE >= TO_DATE('{1}','YYYY-MM-DD HH24:MI:SS') " + Environment.NewLine, sqlWhere.Length > 0 ? "AND" : "WHERE", start);
                // The upper bound is exclusive, so a record created exactly at 20:00 on D falls
                // outside a window ending at that time.
                sqlWhere.AppendFormat(" {0} M.CREATE_DATE < TO_DATE('{1}','YYYY-MM-DD HH24:MI:SS')  " + Environment.NewLine, sqlWhere.Length > 0 ? "AND" : "WHERE", end);
            }
            return sqlWhere.ToString();
        }
        #endregion
        /// <summary>
        /// Uses the grid's built-in paging over the session copy of the last fetched page,
        /// separately from the ucPaging path.
        /// </summary>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvData.PageIndex = e.NewPageIndex;
            gvData.DataSource = (DataTable)this.Session["AssemblyMTFFirstReportMaster:gvData"];
            gvData.DataBind();
        }
        private void onDataTableMovePaged()
        {
            try
            {
                // The pager control already holds the requested page index when it raises the
                // callback.
                int pageIndex = ucPaging.PageIndex;
                QueryData(pageIndex);
            }
            catch (Exception ex)
            {
                this.WriteClientMessageForAjax(this.Page, MessageType.DBError, ex.Message);
            }
        }
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                switch (e.Row.RowType)
                {
                    case DataControlRowType.DataRow:
                        e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                        e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
                        break;
                }
            }
            catch (Exception ex)
            {
                WriteClientMessage(this.Page, MessageType.DBError, ex.Message);
            }
        }
        #region 鼠标移动事件
        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Stores the row's previous background colour in the page-level variable aa, so
                // only one hovered row at a time can have its colour restored.
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
            }
        }
        #endregion
        #region  导出按钮
        /// <summary>
        /// Reruns the saved statement without paging, binds every row to the grid with paging
        /// switched off and writes the grid to the response as fileName. When nothing has been
        /// queried yet, or the rerun returns no rows, only a warning is shown.
        /// </summary>
        protected void ImgBtnExportToExcel(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if ((toExcelSQL == "") || (toExcelSQL == null))
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Warning, "没有数据可导出", "");
            }
            else
            {
                try
                {
                    string msg = "";
                    GridView gv = gvData;
                    gv.AllowPaging = false;
                    DataTable dt = rpsManage.ABClearInOutQueryData(toExcelSQL);

                    if (dt.Rows.Count == 0)
                    {
                        WriteClientMessageForAjax(Master.Page, MessageType.Warning, "没有数据可导出", "");
                        return;
                    }
                    gv.DataSource = dt;
                    gv.DataBind();
                    if (ExcelUtil.SaveToExcel(fileName, gv, Response, out msg))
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
                    WriteClientMessageForAjax(Master.Page, MessageType.DBError, ex.Message);
                }
            }
        }

        /// <summary>
        /// Deletes entries directly under dir whose path contains userID, first resetting their
        /// attributes to Normal. Entries that are directories fail File.Exists and are left alone,
        /// and any I/O error is rethrown to the caller.
        /// </summary>
        private static void DeleteFolder(string dir, string userID)
        {
            try
            {
                foreach (string d in Directory.GetFileSystemEntries(dir))
                {
                    if (!d.Contains(userID))
                        continue;
                    if (File.Exists(d))
                    {
                        //直接删除其中的文件 
                        FileInfo fi = new FileInfo(d);
                        if (fi.Attributes.ToString().IndexOf("Readonly") != 1)
                        {
                            fi.Attributes = FileAttributes.Normal;
                        }
                        File.Delete(d);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
        /// <summary>
        /// A numeric choice sets both the grid page size and pageSize; "*" leaves the grid
        /// unchanged and QueryData falls back to 10. The query always restarts at page 0.
        /// </summary>
        protected void ddltopN_SelectedIndexChanged()
        {
            if (ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                pageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }
            QueryData(0);
            gvData.Focus();
        }

        /// <summary>
        /// Clicking the column already sorted flips its direction, while a new column starts
        /// ascending. The choice is tracked in grid attributes and turned into the stored ORDER BY
        /// by BindgvData.
        /// </summary>
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string sortExpression = e.SortExpression;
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
            string expression = gvData.Attributes["SortExpression"];
            string direction = gvData.Attributes["SortDirection"];
            // If either attribute is missing, stor keeps its previous clause.
            if (!(string.IsNullOrEmpty(expression) || string.IsNullOrEmpty(direction)))
            {
                stor = " ORDER BY " + string.Format("{0} {1}", expression, direction);
            }
            // Re-queries at the pager's current page rather than returning to the first page.
            QueryData(ucPaging.PageIndex);
        }

        private DataTable getResult(string sql)
        {
            DataTable dt = DBlayer.ExecuteQuery(sql);
            return dt;
        }

        /// <summary>
        /// Returns quantity, OK, NG and yield as strings in that order, using the same filter as
        /// the list but no ORDER BY or paging. NVL turns sums over no matching rows into 0. The
        /// array slots stay null if the query returns no row.
        /// </summary>
        private string[] getTotalCount()
        {
            string strSql = string.Empty;
            string[] aResult = new string[4];
            strSql += @"SELECT 
                        NVL(SUM(M.QUANTITY),0) QUANTITY,
                        NVL(SUM(M.GOODQTY),0) OKQTY,
                        NVL(SUM(M.QUANTITY-M.GOODQTY),0) NGQTY,
                        NVL(ROUND(SUM(M.GOODQTY)/SUM(M.QUANTITY),3),0) YIELD
                    FROM ZZ_ASSEMLY_FIRST_QC M 
                    LEFT JOIN WP_LOT L ON M.MATCHLABELNO = L.LOT
                    LEFT JOIN ZZ_HR_EMP_INFO Z ON M.CREATE_USER = Z.EMPNO ";
            string condition = getSqlCondition();
            if (strSql.IndexOf("WHERE") > 0)
            {
                condition = condition.Replace("WHERE", "AND");
            }
            strSql += condition;
            DataTable dtResult = getResult(strSql);
            if (dtResult != null && dtResult.Rows.Count > 0)
            {
                aResult[0] = dtResult.Rows[0]["QUANTITY"].ToString();
                aResult[1] = dtResult.Rows[0]["OKQTY"].ToString();
                aResult[2] = dtResult.Rows[0]["NGQTY"].ToString();
                aResult[3] = dtResult.Rows[0]["YIELD"].ToString();
            }
            return aResult;
        }

        /// <summary>
        /// Fills the product list with category numbers as text and their SIDs as values, then puts
        /// a blank item first and selects it, so the default is no product filter.
        /// </summary>
        private void BindProduct()
        {
            ddlProduct.Items.Clear();
            string strSql = " SELECT PARTNO_CATEGORY_SID,PARTNO_CATEGORY_NO,PARTNO_CATEGORY_NAME FROM ZZ_PARTNO_CATEGORY ";
            DataTable dtlist = DBlayer.ExecuteQuery(strSql);
            if (dtlist != null && dtlist.Rows.Count > 0)
            {
                for (int i = 0; i < dtlist.Rows.Count; i++)
                {
                    ListItem item = new ListItem();
                    item.Text = dtlist.Rows[i]["PARTNO_CATEGORY_NO"].ToString();
                    item.Value = dtlist.Rows[i]["PARTNO_CATEGORY_SID"].ToString();
                    ddlProduct.Items.Add(item);
                }
            }
            ddlProduct.Items.Insert(0, new ListItem("", ""));
            ddlProduct.SelectedIndex = 0;
        }
    }
}
