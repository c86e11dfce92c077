/*
 * Builds a daily report of pre-coating inspection records, showing one row per record with its
 * quantity spread into one column per defect reason. Query, page-size, paging and show/hide events
 * arrive through a single AJAX refresh handler, and most of them end in QueryData. QueryData
 * assembles Oracle SQL from the date, shift, part-type and lens filters and appends the ORDER BY
 * held in ViewState. It then fetches one page, binds the grid and pager, hides reason columns
 * whose filtered total is zero, and shows the overall quantity. The last SQL is kept in ViewState
 * so the export can rerun it without paging.
 */
using System;
using System.Data;
using System.Globalization;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using AjaxControlToolkit;
using Syncfusion.Web.UI.WebControls.Shared;
using Fenreno.BLL;
using FenrenoExtendion.Common;

namespace SelteRia.Report_Coated
{
    public class CoatedBeforeCheckDetailByDay : PageBase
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
        protected CalendarExtender CalendarExtender3;
        protected Label lblShift;
        protected DropDownList ddlWorkType;
        protected Label lblProduct;
        protected DropDownList ddlPART_TYPE;
        protected Label lblLensNo;
        protected DropDownList ddllens_NO;
        protected HtmlGenericControl divData;
        protected TabContainer TabContainer1;
        protected TabPanel TabPanel1;
        protected HtmlGenericControl Div1;
        protected GridView gvData;
        protected Label lblQuantity;
        protected SelteRia.UserControl.GridPagingControl ucPaging;
        protected WaitingPopup WaitingPopup1;

        /// <summary>
        /// Page count and record count are written by QueryData on each request; they are not kept
        /// across postbacks.
        /// </summary>
        private int TotalPageCount;
        private int TotalRecordCount;
        /// <summary>
        /// Default page size, used when the page-size list holds "*"; it is re-set from the list on
        /// every query.
        /// </summary>
        private int pageSize = 10;
        private string userID = "Admin";
        private string fileNameForData = "CoatedBeforeCheckDetailByDay.xls";
        private RpsManage rpsManage = new RpsManage();
        private DataBaseLayer DBlayer = new DataBaseLayer();

        /// <summary>
        /// ORDER BY clause (leading space included) appended to the detail query; kept in ViewState
        /// so a chosen sort survives paging and requery.
        /// </summary>
        private string stor
        {
            get { return (string)ViewState["CoatedBeforeCheckDetailByDay:stor_VIEW"]; }
            set { ViewState["CoatedBeforeCheckDetailByDay:stor_VIEW"] = value; }
        }

        /// <summary>
        /// Full detail SQL of the last successful query, ORDER BY included; export reruns it, and
        /// an empty value means nothing has been queried yet.
        /// </summary>
        private string toExcelSQL
        {
            get { return (string)ViewState["CoatedBeforeCheckDetailByDay:toExcelSQL"]; }
            set { ViewState["CoatedBeforeCheckDetailByDay:toExcelSQL"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The permission check and the title run on every request, postbacks included; the
            // rest is first-load setup only.
            checkUserPermission("CoatedBeforeCheckDetailByDay.aspx");
            lblFunctionTitle.Text = "C0-07 镀前检验日报表";
            if (!IsPostBack)
            {
                userID = Session["UserID"].ToString();
                SetControlsCallbackArgument();
                getPART_TYPE();
                // "/" in a .NET format string is the culture's date separator, so the Replace
                // forces slashes even where that separator is "-".
                txtStartDate.Text = DateTime.Now.ToString("yyyy/MM/dd").Replace("-", "/");
            }
        }

        /// <summary>
        /// Tags controls with the CallbackArgument attribute that UpdatePanel1_AJAXRefresh reads to
        /// choose an action.
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddlPART_TYPE.Attributes.Add("CallbackArgument", "ddlPART_TYPE");
            ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
        }

        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            // The paging user control is matched by its generated ASP type name, not by attribute,
            // and always requeries at its current page index.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                onDataTableMovePaged();
                return;
            }

            // Every other sender is assumed to be a WebControl. A sender without the attribute, or
            // with a value not listed below (such as ddlPART_TYPE), does nothing.
            WebControl control = (WebControl)sender;
            string argument = control.Attributes["CallbackArgument"];
            if (argument == null)
            {
                return;
            }

            switch (argument)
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

        /// <summary>
        /// Fetches one page of the filtered detail rows for pageIndex (zero-based, as passed to the
        /// pager) and binds the grid, pager, column visibility and total label.
        /// </summary>
        protected void QueryData(int pageIndex)
        {
            try
            {
                // "*" falls back to 10 rows, so the query is always paged.
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                string sql = SQLDataString();
                // A null SQL means date validation failed and has already shown its message.
                if (sql == null)
                {
                    return;
                }
                // SQLDataString sets the default sort when none exists, so it must run before stor
                // is read here.
                sql += stor;
                toExcelSQL = sql;
                TotalRecordCount = 0;
                DataTable dt = rpsManage.QueryLikeCondition(sql, pageIndex, pageSize, out TotalRecordCount);
                // Rounds up: 23 records at 10 per page gives 23 % 10 = 3, so 23 / 10 + 1 = 3
                // pages; 20 records gives 2.
                TotalPageCount = TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1;
                // The pager is bound even when no rows return, so it still reflects a zero count.
                ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);
                if (dt != null && dt.Rows.Count > 0)
                {
                    // The page's rows are cached in Session so gvData_PageIndexChanging can rebind
                    // without a database call.
                    Session["CoatedBeforeCheckDetailByDay:gvData"] = dt;
                    HiddenColumn();
                    gvData.DataSource = dt;
                    gvData.DataBind();
                    string[] totals = getTotalCount();
                    // The total comes from a separate unpaged sum over the same filters, so it
                    // covers all matching records, not just this page.
                    lblQuantity.Text = string.Format("{0:#,##0}", int.Parse(totals[0]));
                }
                else
                {
                    lblQuantity.Text = "0";
                }
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Returns the full filtered detail SELECT, or null when the start date is missing or
        /// unparsable. Each reason column uses decode, so a row carries its quantity only under its
        /// own reason and 0 elsewhere.
        /// </summary>
        private string SQLDataString()
        {
            if (!dateValidator())
            {
                return null;
            }

            // SHIFT is derived from the record hour as text: hours 08 to 19 fall in the first
            // branch, and hours 00 to 07 and 20 to 23 fall in the other.
            string sql = @"select  A.Create_Date create_date,
       (CASE WHEN (TO_CHAR(A.CREATE_DATE,'HH24')>'07' AND TO_CHAR(A.CREATE_DATE,'HH24')<'20') THEN '日班' ELSE '夜班' END) SHIFT,
        A.PART_TYPE    PART_TYPE,
        A.Lens_No      lens_NO,
        decode(A.REASON,'flare',A.Quantity,0)    flareQty,
        decode(A.Reason,'白点',A.Quantity,0)     whitePointQty,
        decode(A.REASON,'标准变更',A.Quantity,0) standardChangeQty,
        decode(A.Reason,'不洁',A.Quantity,0)     impurityQty,
        decode(A.REASON,'粉尘',A.Quantity,0)     dustQty,
        decode(A.Reason,'光谱',A.Quantity,0)     spectrumQty,
        decode(A.REASON,'黑点',A.Quantity,0)     blackPointQty,
        decode(A.Reason,'混穴',A.Quantity,0)     mixingCaveQty,
        decode(A.REASON,'镜裂',A.Quantity,0)     glassCrackQty,
        decode(A.Reason,'库存报废',A.Quantity,0) storageScrapQty,
        decode(A.REASON,'裂边',A.Quantity,0)     crackEdgeQty,
        decode(A.Reason,'流失',A.Quantity,0)     spillageQty,
        decode(A.REASON,'膜裂',A.Quantity,0)     coatedCrackQty,
        decode(A.Reason,'膜裂/镜裂',A.Quantity,0)coatedAndGlassCrackQty,
        decode(A.REASON,'磨伤',A.Quantity,0)     frayScarQty,
        decode(A.Reason,'喷痕',A.Quantity,0)     sprayScarQty,
        decode(A.REASON,'气泡',A.Quantity,0)     bubbleQty,
        decode(A.Reason,'缺板',A.Quantity,0)     lackBoardQty,
        decode(A.REASON,'伤痕',A.Quantity,0)     scarQty,
        decode(A.Reason,'调整排程',A.Quantity,0) scheduleChangeQty,
        decode(A.REASON,'脱膜',A.Quantity,0)     dropCoatedQty,
        decode(A.Reason,'脱膜点',A.Quantity,0)   dropCoatedPointQty,
        decode(A.REASON,'外观',A.Quantity,0)     appearenceQty,
        decode(A.Reason,'异物',A.Quantity,0)     eyewinkerQty,
        decode(A.Reason,'油污',A.Quantity,0)     oilContaminationQty,
        decode(A.REASON,'粘料',A.Quantity,0)     stickMaterialQty,
        decode(A.Reason,'流水痕',A.Quantity,0)   streamScarQty        
     from ZZ_COATED_RECORD A WHERE A.TYPE='Before'";
            sql += getSqlCondition();
            if (string.IsNullOrEmpty(stor))
            {
                // The default sort is by creation hour; it is set only while no grid sort has been
                // chosen.
                stor = " ORDER BY TO_CHAR(create_date,'YYYY-MM-DD HH24')";
            }
            return sql;
        }

        /// <summary>
        /// Returns AND clauses shared by the detail, total and column-sum queries, so all three
        /// always filter the same rows. An empty start date gives no filter at all.
        /// </summary>
        private string getSqlCondition()
        {
            StringBuilder condition = new StringBuilder();
            if (string.IsNullOrEmpty(txtStartDate.Text))
            {
                return condition.ToString();
            }

            if (!string.IsNullOrEmpty(ddlPART_TYPE.SelectedValue))
            {
                // The part-type value is the category name (see getPART_TYPE), and quotes are
                // doubled so the value stays one literal.
                condition.AppendFormat(" {0} PART_TYPE = '{1}' " + Environment.NewLine, "AND", ddlPART_TYPE.SelectedValue.Replace("'", "''"));
            }
            if (!string.IsNullOrEmpty(ddllens_NO.SelectedValue))
            {
                string lensNo = ddllens_NO.SelectedValue.Trim().Replace("'", "");
                // Lens numbers match by prefix: "AB" matches any lens_NO starting with "AB".
                condition.AppendFormat(" {0} lens_NO LIKE '{1}%' " + Environment.NewLine, "AND", lensNo);
            }

            string startTime = string.Empty;
            string endTime = string.Empty;
            DateTime startDay = Convert.ToDateTime(txtStartDate.Text);
            string startDate = startDay.ToString("yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo);
            DateTime previousDay = startDay.AddDays(-1);
            string previousDate = previousDay.ToString("yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo);
            // For start date D, shift "1" covers D 08:00 to D 20:00, shift "2" covers D-1 20:00 to
            // D 08:00, and any other non-empty value covers D-1 20:00 to D 20:00, a full 24 hours.
            if (ddlWorkType.SelectedValue == "1")
            {
                startTime = startDate + " 08:00:00";
                endTime = startDate + " 20:00:00";
            }
            else if (ddlWorkType.SelectedValue == "2")
            {
                startTime = previousDate + " 20:00:00";
                endTime = startDate + " 08:00:00";
            }
            else
            {
                startTime = previousDate + " 20:00:00";
                endTime = startDate + " 20:00:00";
            }

            // With no shift selected, no time range is added, so records from every date match.
            if (!string.IsNullOrEmpty(ddlWorkType.SelectedValue))
            {
                // The lower bound is inclusive and the upper bound exclusive, so a record stamped
                // exactly 20:00 falls into the later window only.
                condition.AppendFormat(" {0} CREATE_DATE >= TO_DATE('{1}','YYYY-MM-DD HH24:MI:SS') " + Environment.NewLine, "AND", startTime);
                condition.AppendFormat(" {0} CREATE_DATE < TO_DATE('{1}','YYYY-MM-DD HH24:MI:SS')  " + Environment.NewLine, "AND", endTime);
            }
            return condition.ToString();
        }

        /// <summary>
        /// Rebinds from the Session cache rather than requerying; the cache holds only the last
        /// fetched page.
        /// </summary>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvData.PageIndex = e.NewPageIndex;
            gvData.DataSource = (DataTable)Session["CoatedBeforeCheckDetailByDay:gvData"];
            gvData.DataBind();
        }

        /// <summary>
        /// Requeries at the paging control's current index; errors go to the client as AJAX
        /// messages.
        /// </summary>
        private void onDataTableMovePaged()
        {
            try
            {
                int pageIndex = ucPaging.PageIndex;
                QueryData(pageIndex);
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Adds hover script hooks to data rows when they are created.
        /// </summary>
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                    e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
                }
            }
            catch (Exception ex)
            {
                WriteClientMessage(Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Adds inline hover highlighting to bound data rows, saving the previous background in the
        /// script variable aa so it can be restored on mouse-out.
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
        /// Reruns the saved detail SQL without paging, binds every row into the grid, and writes it
        /// to the response as an xls file.
        /// </summary>
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            if (string.IsNullOrEmpty(toExcelSQL))
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Info, "没有数据可导出", "");
                return;
            }

            try
            {
                string message = "";
                GridView grid = gvData;
                // Paging is switched off so all fetched rows are rendered into the file, not only
                // one page.
                grid.AllowPaging = false;
                DataTable dt = rpsManage.ABClearInOutQueryData(toExcelSQL);
                if (dt.Rows.Count == 0)
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Info, "没有数据可导出", "");
                    return;
                }
                grid.DataSource = dt;
                grid.DataBind();
                if (ExcelUtil.SaveToExcel(fileNameForData, grid, Response, out message))
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Info, Resources.SelteRiaFace.ExportSuccess);
                }
                else
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Info, Resources.SelteRiaFace.ExportFail);
                }
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Applies a numeric page size to both the grid and the query. "*" leaves the grid's size
        /// as it is, and QueryData then uses 10. Either way results restart at page 0.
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
        /// Clicking the current sort column flips between ASC and DESC; a new column starts at ASC.
        /// The choice is stored in the grid's attributes and then applied by BindgvData.
        /// </summary>
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string sortExpression = e.SortExpression;
            // Only sort expressions declared on the grid's own columns are accepted into the ORDER
            // BY; anything else is ignored.
            if (!IsSortableColumn(sortExpression))
            {
                return;
            }
            string sortDirection = "ASC";
            if (sortExpression == gvData.Attributes["SortExpression"])
            {
                sortDirection = gvData.Attributes["SortDirection"].ToString() == sortDirection ? "DESC" : "ASC";
            }
            gvData.Attributes["SortExpression"] = sortExpression;
            gvData.Attributes["SortDirection"] = sortDirection;
            BindgvData();
        }

        /// <summary>
        /// Returns true when some grid column declares exactly this non-empty sort expression.
        /// </summary>
        private bool IsSortableColumn(string sortExpression)
        {
            foreach (DataControlField column in gvData.Columns)
            {
                if (!string.IsNullOrEmpty(column.SortExpression) && column.SortExpression == sortExpression)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces the stored ORDER BY with the grid's sort attributes and requeries at the
        /// pager's current page, keeping the same filters.
        /// </summary>
        private void BindgvData()
        {
            string sortExpression = gvData.Attributes["SortExpression"];
            string sortDirection = gvData.Attributes["SortDirection"];
            if (!string.IsNullOrEmpty(sortExpression) && !string.IsNullOrEmpty(sortDirection))
            {
                stor = " ORDER BY " + string.Format("{0} {1}", sortExpression, sortDirection);
            }
            QueryData(ucPaging.PageIndex);
        }

        private DataTable getResult(string sql)
        {
            return DBlayer.ExecuteQuery(sql);
        }

        /// <summary>
        /// Sums the quantity of every matching record. The inner grouping feeds one sum per date,
        /// lens and part group into the outer sum. Only slot 0 is filled; it stays null if no row
        /// returns.
        /// </summary>
        private string[] getTotalCount()
        {
            string[] totals = new string[4];
            string sql = @"select sum(quantity) quantity from (
            select sum(quantity) quantity,create_date,LENS_NO,PART_TYPE from zz_coated_record  WHERE TYPE='Before'";
            sql += getSqlCondition();
            sql += "  group by create_date,LENS_NO,PART_TYPE )";
            DataTable dt = getResult(sql);
            if (dt != null && dt.Rows.Count > 0)
            {
                totals[0] = dt.Rows[0]["quantity"].ToString();
            }
            return totals;
        }

        /// <summary>
        /// Reloads the part-type list, with the category number shown as the text and the category
        /// name as the value used for filtering.
        /// </summary>
        private void getPART_TYPE()
        {
            ddlPART_TYPE.Items.Clear();
            string sql = " SELECT PARTNO_CATEGORY_NO,PARTNO_CATEGORY_NAME FROM ZZ_PARTNO_CATEGORY ";
            DataTable dt = DBlayer.ExecuteQuery(sql);
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ListItem item = new ListItem();
                    item.Text = dt.Rows[i]["PARTNO_CATEGORY_NO"].ToString();
                    item.Value = dt.Rows[i]["PARTNO_CATEGORY_NAME"].ToString();
                    ddlPART_TYPE.Items.Add(item);
                }
            }
            // The blank first entry is added after loading, so selecting it means no part-type
            // filter.
            ddlPART_TYPE.Items.Insert(0, new ListItem("", ""));
        }

        /// <summary>
        /// Rejects an empty start date (after trimming and removing quotes) or one that
        /// DateTime.Parse cannot read in the current culture, and shows the matching message.
        /// </summary>
        private bool dateValidator()
        {
            if (txtStartDate.Text.Trim().Replace("'", "").Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Info, Resources.Message.MustInput, lblStartDate.Text);
                return false;
            }
            try
            {
                DateTime.Parse(txtStartDate.Text);
            }
            catch (Exception)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Info, Resources.Message.FormatError, lblStartDate.Text);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Hides each reason column whose total over the current filters is zero. All columns are
        /// made visible first, because hidden state from an earlier query would otherwise persist.
        /// </summary>
        private void HiddenColumn()
        {
            for (int i = 0; i < gvData.Columns.Count; i++)
            {
                gvData.Columns[i].Visible = true;
            }

            // The outer query returns one row of 27 sums in the same order as the reason columns
            // of the detail query.
            string sql = @"select sum(flareQty),sum(whitepointqty),sum(standardchangeqty),sum(impurityqty),sum(dustqty),sum(spectrumqty),
       sum(blackpointqty),sum(mixingcaveqty),sum(glasscrackqty),sum(storagescrapqty),sum(crackedgeqty),sum(spillageqty),
       sum(coatedcrackqty),sum(coatedAndGlassCrackQty),sum(frayscarqty),sum(sprayscarqty),sum(bubbleqty),sum(lackboardqty),
       sum(scarqty),sum(schedulechangeqty), sum(dropCoatedQty),sum(dropCoatedPointQty),sum(appearenceQty),
       sum(eyewinkerQty),sum(oilContaminationQty) ,sum(stickMaterialQty),sum(streamScarQty)
from(
select  
        sum(decode(A.REASON,'flare',A.Quantity,0))    flareQty,
        sum(decode(A.Reason,'白点',A.Quantity,0))     whitePointQty,
        sum(decode(A.REASON,'标准变更',A.Quantity,0)) standardChangeQty,
        sum(decode(A.Reason,'不洁',A.Quantity,0))     impurityQty,
        sum(decode(A.REASON,'粉尘',A.Quantity,0))     dustQty,
        sum(decode(A.Reason,'光谱',A.Quantity,0))     spectrumQty,
        sum(decode(A.REASON,'黑点',A.Quantity,0 ))    blackPointQty,
        sum(decode(A.Reason,'混穴',A.Quantity,0))     mixingCaveQty,
        sum(decode(A.REASON,'镜裂',A.Quantity,0))     glassCrackQty,
        sum(decode(A.Reason,'库存报废',A.Quantity,0)) storageScrapQty,
        sum(decode(A.REASON,'裂边',A.Quantity,0))     crackEdgeQty,
        sum(decode(A.Reason,'流失',A.Quantity,0))     spillageQty,
        sum(decode(A.REASON,'膜裂',A.Quantity,0))    coatedCrackQty,
        sum(decode(A.Reason,'膜裂/镜裂',A.Quantity,0))coatedAndGlassCrackQty,
        sum(decode(A.REASON,'磨伤',A.Quantity,0))     frayScarQty,
        sum(decode(A.Reason,'喷痕',A.Quantity,0))     sprayScarQty,
        sum(decode(A.REASON,'气泡',A.Quantity,0))     bubbleQty,
        sum(decode(A.Reason,'缺板',A.Quantity,0))     lackBoardQty,
        sum(decode(A.REASON,'伤痕',A.Quantity,0))     scarQty,
        sum(decode(A.Reason,'调整排程',A.Quantity,0)) scheduleChangeQty,
        sum(decode(A.REASON,'脱膜',A.Quantity,0))     dropCoatedQty,
        sum(decode(A.Reason,'脱膜点',A.Quantity,0))   dropCoatedPointQty,
        sum(decode(A.REASON,'外观',A.Quantity,0))     appearenceQty,
        sum(decode(A.Reason,'异物',A.Quantity,0))     eyewinkerQty,
        sum(decode(A.Reason,'油污',A.Quantity,0))     oilContaminationQty,
        sum(decode(A.REASON,'粘料',A.Quantity,0))     stickMaterialQty,
        sum(decode(A.Reason,'流水痕',A.Quantity,0))   streamScarQty ,
        create_date,LENS_NO,PART_TYPE
       from ZZ_COATED_RECORD A   where A.TYPE='Before' ";
            sql += getSqlCondition();
            sql += " group by create_date,LENS_NO,PART_TYPE)";
            DataTable sums = rpsManage.ABClearInOutQueryData(sql);
            // Sum i maps to grid column i + 4, matching the four leading detail columns (date,
            // shift, part type, lens). Only an exact "0" hides a column; a null sum gives an empty
            // string and leaves the column visible.
            for (int i = 0; i < sums.Columns.Count; i++)
            {
                if (sums.Rows[0][i].ToString() == "0")
                {
                    gvData.Columns[i + 4].Visible = false;
                }
            }
        }
    }
}
