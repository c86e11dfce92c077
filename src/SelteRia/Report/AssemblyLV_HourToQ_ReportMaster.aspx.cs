/*
 * Serves an hourly report of quantities sent to Q, read from ZZ_VCM_TO_Q_SUMMARY, over a chosen
 * date-and-hour range of at most 24 hours, as a paged grid, a column chart and Excel exports.
 * Page_Load checks the user's permission and fills the cascading product, customer and part-number
 * lists and the hour lists. UpdatePanel1_AJAXRefresh then sends each AJAX postback to querying,
 * paging or page-size handling, and rebuilds the chart whenever the chart tab is active. QueryData
 * joins the shared filter from getSqlCondition with the ORDER BY clause kept in ViewState, shows
 * one page, caches it in Session and keeps the full SQL for export. getChart builds the list of
 * hours, BindChart fills hours that have no rows with zero and saves a per-user PNG, and the chart
 * export reads that file back.
 */
using System;
using FenrenoExtendion.Common;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Fenreno.BLL;
using Resources;
using System.Web.UI.DataVisualization.Charting;
using System.Drawing;
using System.IO;

namespace SelteRia.Report
{
    /// <summary>
    /// 功能描述: L+V成品每H送Q查询 <br>
    /// </summary>
    public class AssemblyLV_HourToQ_ReportMaster : PageBase
    {
        protected Label lblFunctionTitle;
        protected Localize Localize1;
        protected DropDownList ddltopN;
        protected ImageButton ImgBtn_Hide_show;
        protected ImageButton ImgBtnExport;
        protected ImageButton ImgBtnQuery;
        protected UpdatePanel UpdatePanel4;
        protected HtmlGenericControl div_condition;
        protected Label lblStartDate;
        protected TextBox txtStartDate;
        protected AjaxControlToolkit.CalendarExtender CalendarExtender2;
        protected DropDownList ddlStartTime;
        protected Label lblEndDate;
        protected TextBox txtEndDate;
        protected AjaxControlToolkit.CalendarExtender CalendarExtender1;
        protected DropDownList ddlEndTime;
        protected Label lblShift;
        protected DropDownList ddlWorkType;
        protected Label lblTeam;
        protected TextBox txtTeam;
        protected Label lblProduct;
        protected DropDownList ddlProduct;
        protected Label lblCustomer;
        protected DropDownList ddlCustomer;
        protected Label lblGSEOPN;
        protected DropDownList ddlGSEOPN;
        protected Label lblTargetValue;
        protected TextBox txtTargetValue;
        protected HtmlGenericControl divData;
        protected AjaxControlToolkit.TabContainer TabContainer1;
        protected AjaxControlToolkit.TabPanel TabPanel1;
        protected HtmlGenericControl Div1;
        protected GridView gvData;
        protected Label lblQuantity;
        protected SelteRia.UserControl.GridPagingControl ucPaging;
        protected AjaxControlToolkit.TabPanel TabPanel2;
        protected HtmlGenericControl Div3;
        protected Chart DataChartLot;
        protected Syncfusion.Web.UI.WebControls.Shared.WaitingPopup WaitingPopup1;

        /// <summary>
        /// Set by QueryData on each query and passed to the paging control; neither is kept across
        /// postbacks.
        /// </summary>
        private int TotalPageCount;
        private int TotalRecordCount;

        //分页控件
        protected int pageSize = 10;
        /// <summary>
        /// Replaced in Page_Load by the session user ID; it prefixes the chart image file name, so
        /// each user gets their own image.
        /// </summary>
        protected string userID="Admin";
        protected readonly string fileNameForData = "AssemblyLV_HourToQ_ReportMaster.xls";
        protected readonly string fileNameForChart = "AssemblyLV_HourToQ_ReportChart.xls";
        /// <summary>
        /// Saved under ReportImages with a "userID_" prefix by BindChart, and read back from there
        /// by the chart export.
        /// </summary>
        protected readonly string numChartLotName = "L+V每H送Q.png";
        /// <summary>
        /// Semicolon-separated two-digit hours built by getChart and read by BindChart in the same
        /// request, e.g. a 22 to 01 range gives "22;23;00".
        /// </summary>
        private string HourName = string.Empty;

        RpsManage rpsManage = new RpsManage();
        DataBaseLayer DBlayer = new DataBaseLayer();

        /// <summary>
        /// ORDER BY clause appended to the query; SQLDataString sets a default when it is empty,
        /// and BindgvData replaces it after a column sort. It lives in ViewState, so it survives
        /// postbacks.
        /// </summary>
        private string stor
        {
            get { return (string)ViewState["AssemblyLV_HourToQ_ReportMaster:stor_VIEW"]; }
            set { ViewState["AssemblyLV_HourToQ_ReportMaster:stor_VIEW"] = value; }
        }
        /// <summary>
        /// The complete SQL, with ORDER BY, from the last QueryData call; the data export reruns it
        /// without paging, and null or empty means nothing has been queried yet.
        /// </summary>
        private string toExcelSQL
        {
            get { return (string)ViewState["AssemblyLV_HourToQ_ReportMaster:toExcelSQL"]; }
            set { ViewState["AssemblyLV_HourToQ_ReportMaster:toExcelSQL"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before any control is filled.
            this.checkUserPermission("AssemblyLV_HourToQ_ReportMaster.aspx");
            lblFunctionTitle.Text = "AS-04 L+V成品每H送Q查询";
            // Assumes the session holds a UserID; later file names depend on this value.
            userID = this.Session["UserID"].ToString();
            if (!IsPostBack)
            {
                // The tags must be set on first load because the AJAX dispatcher reads them to
                // decide what a postback does.
                this.SetControlsCallbackArgument();
                // Filling products also cascades into the customer and part-number lists.
                BindProduct();
                // In a custom format "/" is the culture's date separator and can come out as "-",
                // so Replace forces slashes.
                txtStartDate.Text = DateTime.Now.ToString("yyyy/MM/dd").Replace("-", "/"); ;
                txtEndDate.Text = DateTime.Now.ToString("yyyy/MM/dd").Replace("-", "/"); ;

                // Adds "00" to "23" to both hour lists, sharing each ListItem; with both dates set
                // to today and both hours at "00", the range is zero hours and validation rejects
                // it until an hour is chosen.
                for (int i = 0; i < 24; i++)
                {
                    ListItem li = new ListItem();
                    li.Value = i.ToString("#00");
                    li.Text = i.ToString("#00");
                    ddlStartTime.Items.Add(li);
                    ddlEndTime.Items.Add(li);
                }
            }
        }

        /// <summary>
        /// 添加CallbackArgument属性
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            //部分组件事件添加 标记属性，帅选事件
            this.ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            // UpdatePanel1_AJAXRefresh switches on this attribute value to pick the action.
            this.ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddlProduct.Attributes.Add("CallbackArgument", "ddlProduct");
            this.ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
        }

        /// <summary>
        /// Dispatches every AJAX postback; the paging control is handled first, and any other
        /// sender must be a WebControl carrying a CallbackArgument tag.
        /// </summary>
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            // The paging user control is recognised by its compiled type name rather than by a
            // tag, and it only reloads the grid page.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                onDataTableMovePaged();
            }
            else
            {
                // The cast throws for a sender that is not a WebControl.
                WebControl control = (WebControl)sender;
                switch (control.Attributes["CallbackArgument"])
                {
                    case "ImgBtnQuery":
                        this.QueryData(0);
                        break;
                    case "ddltopN":
                        this.ddltopN_SelectedIndexChanged();
                        break;
                    case "ImgBtn_Hide_show":
                        ShowOrHide();
                        break;
                }
                // After the action, the chart is redrawn only when the second tab is showing, so
                // it always uses the same filters as the grid.
                switch (TabContainer1.ActiveTabIndex)
                {
                    case 0:
                        break;
                    case 1:
                        getChart();
                        break;
                }
            }

        }

        /// <summary>
        /// Runs the grouped query for one zero-based page, binds the grid and paging control, and
        /// shows the overall quantity total.
        /// </summary>
        protected void QueryData(int pageIndex)
        {
            try
            {
                // "*" in the page-size list falls back to 10 rows per page.
                pageSize = (ddltopN.SelectedValue == "*") ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                string sql = SQLDataString();
                // Null means date validation failed and its warning has already been sent.
                if (sql == null)
                    return;
                // stor is read only after SQLDataString, because that call sets the default ORDER
                // BY when none is stored yet.
                sql = sql + stor;
                toExcelSQL = sql;
                this.TotalRecordCount = 0;
                // Returns only the rows of the requested page and reports the full row count
                // through the out parameter.
                DataTable dt = rpsManage.QueryLikeCondition(sql, pageIndex, pageSize, out this.TotalRecordCount);

                // Ceiling division, e.g. 25 records at 10 per page give 2 full pages plus a
                // remainder of 5, so 3 pages; 0 records give 0 pages.
                this.TotalPageCount = (TotalRecordCount % pageSize == 0) ? this.TotalRecordCount / pageSize : this.TotalRecordCount / pageSize + 1;

                ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Cached page used by gvData_PageIndexChanging and by the column check in
                    // BindgvData.
                    this.Session["AssemblyLV_HourToQ_ReportMaster:gvData"] = dt;

                    this.gvData.DataSource = dt;
                    this.gvData.DataBind();
                    //按条件查询总数
                    int totalCount = getTotalCount();
                    this.lblQuantity.Text = string.Format("{0:#,##0}", totalCount);
                }
                else
                {
                    this.lblQuantity.Text = "0";
                }
            }
            catch (Exception exp)
            {
                this.WriteClientMessageForAjax(Master.Page, MessageType.Error, exp.Message);
            }
        }

        /// <summary>
        /// 数据查询SQL编辑
        /// </summary>
        /// <returns></returns>
        private string SQLDataString()
        {
            //检查时间区间大小
            if (!dateValidator())
                return null;

            // One row per hour, shift code, product, part number, customer and shift; CREATE_DATE
            // is relabelled as the "YYYY-MM-DD HH 时" text, so sorting by it sorts that text.
            string sql = string.Empty;
            sql = @"SELECT TO_CHAR(CREATE_DATE,'YYYY-MM-DD HH24')||' 时' CREATE_DATE ,
                        SHIFTCODE,
                        PRODUCT,
                        GSEOPN,
                        CUSTOMER,
                        SHIFT,
                        COUNT(DISTINCT QC_NO) LVTOQCOUNT,
                        COUNT(LOT) LVTOQLOTCOUNT ,
                        SUM(LVTOQQTY) LVTOQQTY
                    FROM ZZ_VCM_TO_Q_SUMMARY t
                ";

            string condition = getSqlCondition();
            sql += condition;

            // The filter text ends with a line break (or is empty) and the base SQL ends in
            // whitespace, so GROUP BY stays separated from the preceding text.
            sql += "GROUP BY TO_CHAR(CREATE_DATE,'YYYY-MM-DD HH24'),SHIFTCODE,PRODUCT,GSEOPN,CUSTOMER,SHIFT";
            // The default order is saved into ViewState here, so later queries keep it until a
            // column sort replaces it.
            if (stor == "" || stor == null) stor = " ORDER BY CREATE_DATE";
            return sql;
        }


        /// <summary>
        /// 图表SQL
        /// </summary>
        /// <returns></returns>
        private string SQLDataStringForChart()
        {
            if (!dateValidator())
                return null;
            string sql = string.Empty;

            // Sums quantity per hour, with NVL turning an empty sum into 0; no ORDER BY is needed
            // because BindChart orders the points by HourName.
            sql = @"SELECT TO_CHAR(CREATE_DATE,'YYYY-MM-DD HH24')||' 时' CREATE_DATE ,
                        NVL(SUM(LVTOQQTY),0) QUANTITY
                    FROM ZZ_VCM_TO_Q_SUMMARY t
                ";

            string condition = getSqlCondition();
            sql += condition;

            sql += "GROUP BY TO_CHAR(CREATE_DATE,'YYYY-MM-DD HH24')";

            return sql;
        }



        /// <summary>
        /// 查询条件
        /// </summary>
        /// <returns></returns>
        private string getSqlCondition()
        {

            // The first clause appended gets WHERE and later ones AND, decided by whether the
            // builder is still empty; if either date box is empty, no filter at all is returned.
            StringBuilder strWhere = new StringBuilder();
            string startTime = string.Empty;
            string endTime = string.Empty;
            if (txtStartDate.Text != string.Empty && txtStartDate.Text != null && txtEndDate.Text != string.Empty && txtEndDate.Text != null)
            {
                if (!string.IsNullOrEmpty(ddlProduct.SelectedValue.Trim()))
                {
                    // Filters PRODUCT by the displayed category number (item text), not by the SID
                    // held in the item value.
                    string PRODUCT = ddlProduct.SelectedItem.Text.Trim().Replace("'", "''");
                    strWhere.AppendFormat(" {0} PRODUCT ='{1}' " + Environment.NewLine, strWhere.Length > 0 ? "AND" : "WHERE", PRODUCT);
                }

                if (!string.IsNullOrEmpty(ddlCustomer.SelectedValue.Trim()))
                {
                    // Single quotes are doubled so the value stays inside the SQL string literal.
                    string CUSTOMER = ddlCustomer.SelectedValue.Trim().Replace("'", "''");
                    strWhere.AppendFormat(" {0} CUSTOMER='{1}' " + Environment.NewLine, strWhere.Length > 0 ? "AND" : "WHERE", CUSTOMER);
                }
                if (!string.IsNullOrEmpty(ddlGSEOPN.SelectedValue.Trim()))
                {
                    string GSEOPN = ddlGSEOPN.SelectedValue.Trim().Replace("'", "''");
                    strWhere.AppendFormat(" {0} GSEOPN='{1}' " + Environment.NewLine, strWhere.Length > 0 ? "AND" : "WHERE", GSEOPN);
                }
                if (!string.IsNullOrEmpty(txtTeam.Text.Trim()))
                {
                    // Team text is upper-cased, has its quotes removed, and is matched as a prefix
                    // of SHIFTCODE.
                    string team = txtTeam.Text.Trim().ToUpper().Replace("'", "");
                    strWhere.AppendFormat(" {0} SHIFTCODE LIKE '{1}%' " + Environment.NewLine, strWhere.Length > 0 ? "AND" : "WHERE", team);
                }

                if (ddlStartTime.SelectedValue != string.Empty && ddlStartTime.SelectedValue != null)
                {
                    // The start hour is inclusive, formatted with the invariant culture to match
                    // the TO_DATE mask.
                    startTime = DateTime.Parse(txtStartDate.Text + " " + ddlStartTime.SelectedValue + ":00:00").ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                    strWhere.AppendFormat(" {0} CREATE_DATE >= TO_DATE('{1}','YYYY-MM-DD HH24:MI:SS') " + Environment.NewLine, strWhere.Length > 0 ? "AND" : "WHERE", startTime);
                }

                if (ddlEndTime.SelectedValue != string.Empty && ddlEndTime.SelectedValue != null)
                {
                    // The end hour is exclusive, e.g. 08 to 10 covers 08:00:00 up to 09:59:59.
                    endTime = DateTime.Parse(txtEndDate.Text + " " + ddlEndTime.SelectedValue + ":00:00").ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                    strWhere.AppendFormat(" {0} CREATE_DATE < TO_DATE('{1}','YYYY-MM-DD HH24:MI:SS')  " + Environment.NewLine, strWhere.Length > 0 ? "AND" : "WHERE", endTime);
                }    
            }
            return strWhere.ToString();
        }


        /// <summary>
        /// Rebinds from the Session copy, which holds only the page that QueryData last fetched.
        /// </summary>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvData.PageIndex = e.NewPageIndex;
            this.gvData.DataSource = (DataTable)Session["AssemblyLV_HourToQ_ReportMaster:gvData"];
            this.gvData.DataBind();

        }

        /// <summary>
        /// 实现CONTROL:GridPagingControl的委托事件，用以实现viewstate中的dataTable分页.
        /// </summary>
        private void onDataTableMovePaged()
        {
            try
            {
                // The control's new page index drives a full re-query of that page, including the
                // total.
                int newIndex = ucPaging.PageIndex;
                this.QueryData(newIndex);
            }
            catch (Exception exp)
            {
                WriteClientMessageForAjax(this.Page, MessageType.Error, exp.Message);
            }
        }

        /// <summary>
        /// Adds hover script calls to each data row as the row is created.
        /// </summary>
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                switch (e.Row.RowType)
                {
                    case DataControlRowType.DataRow:
                        //鼠标经过时，行背景色变
                        e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                        //鼠标移出时，行背景色变
                        e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
                        break;

                };
            }
            catch (Exception exp)
            {
                WriteClientMessage(this.Page, MessageType.Error, exp.Message);
            }
        }

        /// <summary>
        /// Also sets the hover attributes, using inline script that keeps the old colour in a
        /// page-global variable aa.
        /// </summary>
        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)//如果是数据行
            {
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
            }

        }

        /// <summary>
        /// Exports whatever the active tab shows; it needs a prior query, because toExcelSQL is set
        /// only by QueryData.
        /// </summary>
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            if (toExcelSQL == "" || toExcelSQL == null)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Warning, "没有数据可导出", "");
                return;
            }

            try
            {
                // For the data tab, every matching row is fetched again from the stored SQL, bound
                // to the grid with paging turned off, and written to the response as an .xls file.
                if (TabContainer1.ActiveTabIndex == 0) //导出Data
                {
                    string message = "";
                    GridView gv = gvData;
                    gv.AllowPaging = false;
                    DataTable dt = rpsManage.ABClearInOutQueryData(toExcelSQL);
                    // An empty result stops the export with a warning and sends no file.
                    if (dt.Rows.Count == 0)
                    {
                        WriteClientMessageForAjax(Master.Page, MessageType.Warning, "没有数据可导出", "");
                        return;
                    }
                    gv.DataSource = dt;
                    gv.DataBind();
                    if (ExcelUtil.SaveToExcel(fileNameForData, gv, Response, out message))
                    {
                        WriteClientMessageForAjax(Master.Page, MessageType.Warning, Resources.SelteRiaFace.ExportSuccess);
                    }
                    else
                    {
                        WriteClientMessageForAjax(Master.Page, MessageType.Warning, Resources.SelteRiaFace.ExportFail);
                    }
                }
                else //导出图表
                {
                    // The chart export sends the PNG that BindChart last saved for this user, so
                    // the chart must have been drawn first.
                    string[] files = { System.Web.HttpRuntime.AppDomainAppPath + "ReportImages\\" + userID + "_" + numChartLotName };
                    string message = "";
                    if (ExcelUtil.SaveToExcel(fileNameForChart, files, Response, out message))
                    {
                        WriteClientMessageForAjax(Master.Page, MessageType.Warning, Resources.SelteRiaFace.ExportSuccess);
                    }
                    else
                    {
                        WriteClientMessageForAjax(Master.Page, MessageType.Warning, Resources.SelteRiaFace.ExportFail);
                    }

                }
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Deletes every file in dir whose full path contains userID anywhere, first resetting its
        /// attributes; subfolders are skipped by the File.Exists test, and errors reach the caller.
        /// </summary>
        private static void DeleteFolder(string dir, string userID)
        {
            try
            {
                foreach (string d in Directory.GetFileSystemEntries(dir))
                {
                    if (d.Contains(userID))
                    {
                        if (File.Exists(d))
                        {
                            FileInfo fi = new FileInfo(d);
                            if (fi.Attributes.ToString().IndexOf("Readonly") != 1)
                                fi.Attributes = FileAttributes.Normal;
                            File.Delete(d);//直接删除其中的文件 
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// A numeric choice updates both the grid and the query page size; "*" leaves the grid's
        /// size and lets QueryData use 10; the query restarts at the first page.
        /// </summary>
        protected void ddltopN_SelectedIndexChanged()
        {
            if (ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                pageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }
            this.QueryData(0);
            this.gvData.Focus();
        }

        /// <summary>
        /// Clicking the column already sorted flips its direction, and a new column starts
        /// ascending; field and direction are kept in the grid's attributes.
        /// </summary>
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string sortField = e.SortExpression;
            string sortDirection = "ASC";
            if (sortField == gvData.Attributes["SortExpression"])
            {
                sortDirection = gvData.Attributes["SortDirection"].ToString() == sortDirection ? "DESC" : "ASC";
            }
            gvData.Attributes["SortExpression"] = sortField;
            gvData.Attributes["SortDirection"] = sortDirection;
            BindgvData();
        }

        /// <summary>
        /// 若数据绑定清除排序，则使用此方法绑定。
        /// </summary>
        private void BindgvData()
        {
            // The sort field is used only if it passes IsSortableColumn and the direction is
            // exactly ASC or DESC, because it is placed straight into the ORDER BY text.
            string sortField = gvData.Attributes["SortExpression"];
            string sortDirection = gvData.Attributes["SortDirection"];
            DataTable dt = (DataTable)Session["AssemblyLV_HourToQ_ReportMaster:gvData"];
            if (!string.IsNullOrEmpty(sortField) && !string.IsNullOrEmpty(sortDirection)
                && (sortDirection == "ASC" || sortDirection == "DESC")
                && IsSortableColumn(sortField, dt))
            {
                stor = " ORDER BY " +
                    string.Format("{0} {1}", sortField, sortDirection);
            }
            // Re-queries the current page so the new order is applied by the database, not to the
            // cached rows.
            QueryData(ucPaging.PageIndex);
        }

        /// <summary>
        /// Accepts a field that matches a grid column's sort expression, or, failing that, a column
        /// of the cached table; with no cache only the grid columns count.
        /// </summary>
        private bool IsSortableColumn(string sortField, DataTable dt)
        {
            foreach (DataControlField field in gvData.Columns)
            {
                if (field.SortExpression == sortField)
                    return true;
            }
            return dt != null && dt.Columns.Contains(sortField);
        }

        private DataTable getResult(string sql)
        {
            DataTable dt = DBlayer.ExecuteQuery(sql);
            return dt;
        }

        /// <summary>
        /// 获取数量
        /// </summary>
        /// <returns></returns>
        private int getTotalCount()
        {

            string sql = string.Empty;
            int count = 0;
            sql += @"SELECT NVL(SUM(LVTOQQTY),0) QUANTITY FROM 
                        (SELECT TO_CHAR(CREATE_DATE,'YYYY-MM-DD HH24')||' 时' PERIOD ,
                            SHIFTCODE,
                            PRODUCT,
                            GSEOPN,
                            CUSTOMER,
                            SHIFT,
                            COUNT(DISTINCT QC_NO) LVTOQCOUNT,
                            COUNT(LOT) LVTOQLOTCOUNT ,
                            SUM(LVTOQQTY) LVTOQQTY
                    FROM ZZ_VCM_TO_Q_SUMMARY t ";
            sql += getSqlCondition();
            sql += "GROUP BY TO_CHAR(CREATE_DATE,'YYYY-MM-DD HH24'),SHIFTCODE,PRODUCT,GSEOPN,CUSTOMER,SHIFT ";
            sql += ")";

            DataTable dtResult = getResult(sql);

            // No result table or no row gives 0.
            if (!(dtResult == null || dtResult.Rows.Count == 0))
            {
                count = int.Parse(dtResult.Rows[0]["QUANTITY"].ToString());
            }
            else
            {
                count = 0;
            }

            return count;
        }

        /// <summary>
        /// Fills products with category number as text and SID as value, adds a blank first item
        /// meaning "all", selects it, then refreshes the customer list to match.
        /// </summary>
        private void BindProduct()
        {
            try
            {
                ddlProduct.Items.Clear();
                string sql = " SELECT PARTNO_CATEGORY_SID,PARTNO_CATEGORY_NO,PARTNO_CATEGORY_NAME FROM ZZ_PARTNO_CATEGORY ";

                DataTable dtO = DBlayer.ExecuteQuery(sql);
                if (dtO != null && dtO.Rows.Count > 0)
                {
                    for (int i = 0; i < dtO.Rows.Count; i++)
                    {
                        ListItem li = new ListItem();
                        li.Text = dtO.Rows[i]["PARTNO_CATEGORY_NO"].ToString();
                        li.Value = dtO.Rows[i]["PARTNO_CATEGORY_SID"].ToString();
                        ddlProduct.Items.Add(li);
                    }
                }

                ddlProduct.Items.Insert(0, new ListItem("", ""));
                ddlProduct.SelectedIndex = 0;
                this.ddlProduct_SelectedIndexChanged(ddlProduct, null);
            }
            catch (Exception exp)
            {
                WriteClientMessage(this.Page, MessageType.Error, exp.Message);
            }
        }

        /// <summary>
        /// Lists distinct customers for the chosen product SID (or for all products when blank),
        /// adds a blank first item, then refreshes the part-number list.
        /// </summary>
        protected void ddlProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ddlCustomer.Items.Clear();
                string sql = " SELECT DISTINCT CUSTOMERS FROM ZZ_PARTNO_CATEGORY_PD_PAG WHERE 1=1";
                if (!string.IsNullOrEmpty(ddlProduct.SelectedValue.Trim()))
                    sql = sql + " AND PARTNO_CATEGORY_SID ='" + ddlProduct.SelectedValue.Trim().Replace("'", "''") + "'";
                DataTable dtO = DBlayer.ExecuteQuery(sql);
                if (dtO != null && dtO.Rows.Count > 0)
                {
                    for (int i = 0; i < dtO.Rows.Count; i++)
                    {
                        ListItem li = new ListItem();
                        li.Text = dtO.Rows[i]["CUSTOMERS"].ToString();
                        li.Value = dtO.Rows[i]["CUSTOMERS"].ToString();
                        ddlCustomer.Items.Add(li);
                    }
                }
                ddlCustomer.Items.Insert(0, new ListItem("", ""));
                this.ddlCustomer_SelectedIndexChanged(null, null);
            }
            catch (Exception exp)
            {
                WriteClientMessage(this.Page, MessageType.Error, exp.Message);
            }
        }

        /// <summary>
        /// Loads VCM part numbers filtered by the chosen product and customer; when both are blank
        /// it loads all of them.
        /// </summary>
        private void SelectCustomer()
        {
            try
            {
                string select = @"SELECT GSEO_PARTNO
                           FROM ZZ_PARTNO_CATEGORY_CUSTPN
                           WHERE  TYPE='VCM'";

                if (ddlProduct.SelectedValue.Trim() != null && ddlProduct.SelectedValue.Trim() != string.Empty)
                    select = select + "AND PARTNO_CATEGORY_SID ='" + ddlProduct.SelectedValue.Trim().Replace("'", "''") + "'";

                if (ddlCustomer.SelectedValue.Trim() != null && ddlCustomer.SelectedValue.Trim() != string.Empty)
                    select = select + "AND CUSTOMERS ='" + ddlCustomer.SelectedValue.Trim().Replace("'", "''") + "'";

                select += " ORDER BY CUSTOMERS ";

                DataTable dt = DBlayer.ExecuteQuery(select);
                // An empty result clears the list and throws, so the catch below shows the "not
                // found" message built from the two label texts.
                if (dt == null || dt.Rows.Count == 0)
                {
                    ddlGSEOPN.Items.Clear();
                    throw new Exception(lblProduct.Text + lblCustomer.Text + "找不到");
                }
                else
                {
                    ddlGSEOPN.Items.Clear();
                    ddlGSEOPN.DataSource = dt;
                    ddlGSEOPN.DataTextField = "GSEO_PARTNO";
                    ddlGSEOPN.DataValueField = "GSEO_PARTNO";
                    ddlGSEOPN.DataBind();
                    // A blank first item lets the part-number filter be left unset.
                    ddlGSEOPN.Items.Insert(0, new ListItem("", ""));
                }
            }
            catch (Exception ex)
            {
                WriteClientMessage(this.Page, MessageType.Error, ex.Message);
            }
        }



        protected void ddlCustomer_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Errors are already handled inside SelectCustomer; this catch only covers
                // anything it rethrows.
                SelectCustomer();

            }
            catch (Exception exp)
            {
                WriteClientMessage(this.Page, MessageType.Error, exp.Message);
            }
        }

        /// <summary>
        /// Returns false after sending a warning when a date is empty (quotes ignored), cannot be
        /// parsed, or the combined date-and-hour range is not greater than 0 and at most 24 hours.
        /// </summary>
        private bool dateValidator()
        {
            if (txtStartDate.Text.Trim().Replace("'", "").Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Warning, Resources.Message.MustInput, lblStartDate.Text);
                return false;
            }
            else
            {
                try
                {
                    DateTime.Parse(txtStartDate.Text);
                }
                catch (Exception)
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Warning, Resources.Message.FormatError, lblStartDate.Text);
                    return false;
                }
            }

            if (txtEndDate.Text.Trim().Replace("'", "").Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Warning, Resources.Message.MustInput, lblEndDate.Text);
                return false;
            }
            else
            {
                try
                {
                    DateTime.Parse(txtEndDate.Text);
                }
                catch (Exception)
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Warning, Resources.Message.FormatError, lblEndDate.Text);
                    return false;
                }
            }
            // Both ends combine the date box with the chosen hour.
            string startTime = txtStartDate.Text + " " + ddlStartTime.SelectedValue + ":00:00";
            string endTime = txtEndDate.Text + " " + ddlEndTime.SelectedValue + ":00:00";
            DateTime TimeStartDate = DateTime.Parse(startTime);
            DateTime TimeEndDate = DateTime.Parse(endTime);
            if ((TimeEndDate - TimeStartDate).TotalHours <= 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Warning, "结束时间必须大于开始时间");
                return false;
            }
            // For example, 22 on one day to 22 on the next is exactly 24 hours and passes, while
            // 23 on the next day gives 25 and is rejected.
            if ((TimeEndDate - TimeStartDate).TotalHours > 24)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Warning, "查询时间区间不能大于24小时");
                return false;
            }
            return true;
        }



        /// <summary>
        /// 绑定Chart
        /// </summary>
        protected void BindChart(DataView dv)
        {
            try
            {
                DataChartLot.Series.Clear();
                DataChartLot.Series.Add("送Q数量");
                DataChartLot.Series["送Q数量"].ChartType = SeriesChartType.Column;
                DataChartLot.ChartAreas[0].AxisY.Name = Resources.SelteRiaFace.Number + "(PCS)";
                DataChartLot.ChartAreas[0].AxisY.Title = Resources.SelteRiaFace.Number + "(PCS)";
                DataChartLot.ChartAreas[0].AxisX.LabelStyle.Angle = -45;
                DataChartLot.Legends.Add("QTY");
                DataChartLot.Series["送Q数量"].Legend = "QTY";
                DataChartLot.Legends[0].Docking = Docking.Right;


                // The target value sets the line's position on the Y axis; an empty box puts it at
                // 0.
                StripLine stripLine = new StripLine();
                stripLine.BorderColor = Color.Red;
                stripLine.BorderWidth = 5;
                try
                {
                    if (txtTargetValue.Text.Trim() != string.Empty)
                    {
                        stripLine.IntervalOffset = Convert.ToDouble(txtTargetValue.Text.Trim());
                    }
                    else
                    {
                        stripLine.IntervalOffset = 0;
                    }
                }
                catch (Exception exp)
                {
                    // A non-numeric target clears and focuses the box and returns before plotting,
                    // so no new image is saved.
                    txtTargetValue.Text = string.Empty;
                    txtTargetValue.Focus();
                    WriteClientMessageForAjax(Master.Page, MessageType.Error, "目标值请输入数字！");
                    return;
                }

                stripLine.TextAlignment = StringAlignment.Near;
                DataChartLot.ChartAreas[0].AxisY.StripLines.Add(stripLine);
                // The clone keeps the query's columns; one row is added per hour in HourName
                // order, so hours with no data show 0 and points follow the selected range, e.g.
                // 22, 23, 00.
                DataTable tmpTable = dv.Table.Clone();
                string[] HourArr = HourName.Split(';');

                foreach (string Houritem in HourArr)
                {
                    DataRow drRow = tmpTable.NewRow();
                    drRow["CREATE_DATE"] = Houritem;

                    foreach (DataRow drItem in dv.Table.Rows)
                    {
                        // Takes "HH" from the "YYYY-MM-DD HH 时" label; matching on the hour alone
                        // works because a range of at most 24 hours never repeats an hour.
                        if (drItem["CREATE_DATE"].ToString().Split(' ')[1].Substring(0, 2) == Houritem)
                        {
                            // The first match wins and stops the scan; any non-matching row seen
                            // earlier set 0, which the match overwrites.
                            drRow["QUANTITY"] = drItem["QUANTITY"].ToString();
                            break;
                        }
                        else
                        {
                            drRow["QUANTITY"] = "0";
                        }

                    }
                    tmpTable.Rows.Add(drRow);
                }

                DataChartLot.Series["送Q数量"].Points.DataBindXY(tmpTable.DefaultView, "CREATE_DATE", tmpTable.DefaultView, "QUANTITY");
                DataChartLot.Series[0].IsValueShownAsLabel = true;
                DataChartLot.ChartAreas[0].AxisX.MajorGrid.Interval = 1;
                DataChartLot.ChartAreas[0].AxisX.LabelStyle.Interval = 1;
                // Older images for this user are deleted before the new one is saved, so the chart
                // export finds only the current chart.
                DeleteFolder(System.Web.HttpRuntime.AppDomainAppPath + "ReportImages\\", userID);
                this.DataChartLot.SaveImage(System.Web.HttpRuntime.AppDomainAppPath + "ReportImages\\" + userID + "_" + numChartLotName);
            }
            catch (Exception exp)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, exp.Message);
            }
        }

        /// <summary>
        /// 送Q LOT数量图
        /// </summary>
        private void getChart()
        {
            try
            {
                DateTime TimeStartDate = Convert.ToDateTime(txtStartDate.Text.Trim() + " " + ddlStartTime.SelectedValue.Trim() + ":00:00");
                DateTime TimeEndDate = Convert.ToDateTime(txtEndDate.Text.Trim() + " " + ddlEndTime.SelectedValue.Trim() + ":00:00");
                double TimeDiff = (TimeEndDate - TimeStartDate).TotalHours;
                // Adds one two-digit hour per whole hour of the range and separates them with ";"
                // except after the last, e.g. 22 to 01 next day gives TimeDiff 3 and "22;23;00"; a
                // range of zero or less adds nothing.
                for (int ih = 0; ih < TimeDiff; ih++)
                {
                    int Hour = TimeStartDate.AddHours(ih).Hour;
                    HourName += Hour.ToString("#00");
                    if (ih == TimeDiff - 1)
                    {

                    }
                    else
                        HourName += ";";
                }



                string sql = SQLDataStringForChart();
                DataTable dt = getResult(sql);
                BindChart(dt.DefaultView);
            }
            catch (Exception exp)
            {
                // Errors here are reported with WriteClientMessage rather than the AJAX variant
                // used in BindChart.
                WriteClientMessage(this.Page, MessageType.Error, exp.Message);
            }
        }


    }
}
