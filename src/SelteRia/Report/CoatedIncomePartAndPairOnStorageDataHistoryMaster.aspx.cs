/*
 * Serves a report page that lists grouped quantities from one of two summary tables over a time
 * window of at most 24 hours, in either a per-match grid or a per-set grid. A query, a grid-pager
 * click, a page-size change or a column sort all end in QueryData, which gets the SQL text from
 * SQLDataString, adds the ORDER BY clause kept in view state, and sends the text with a page index
 * and size to the paging data call. SQLDataString also fills the total-quantity label before
 * QueryData binds the page of rows. The last query text is kept in view state so the Excel export
 * can rerun it unpaged. The fetched table is cached in session for the GridView paging handlers.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using FenrenoExtendion.Common;
using Fenreno.BLL;
using SelteRia.UserControl;
namespace SelteRia.Report
{
    public class CoatedIncomePartAndPairOnStorageDataHistoryMaster : Fenreno.BLL.PageBase
    {
        /// <summary>
        /// Rows per page for QueryData; reset from ddltopN on every query, with "*" mapped to 10.
        /// </summary>
        private int pageSize = 10;
        /// <summary>
        /// Replaced by the session's UserID only on the first load; on postbacks the instance keeps
        /// this initial value.
        /// </summary>
        private string userID = "Admin";
        private string fileName = "ProStorageReport.xls";
        private RpsManage rpsManage = new RpsManage();
        private DataBaseLayer DBlayer = new DataBaseLayer();
        private int TotalPageCount;
        private int TotalRecordCount;
        protected System.Web.UI.WebControls.Label lblFunctionTitle;
        protected System.Web.UI.WebControls.Localize Localize1;
        protected System.Web.UI.WebControls.DropDownList ddltopN;
        protected System.Web.UI.WebControls.ImageButton ImgBtn_Hide_show;
        protected System.Web.UI.WebControls.ImageButton ImgBtnExport;
        protected System.Web.UI.WebControls.ImageButton ImgBtnQuery;
        protected System.Web.UI.UpdatePanel UpdatePanel4;
        protected System.Web.UI.HtmlControls.HtmlGenericControl div_condition;
        protected System.Web.UI.WebControls.Label lblDATE;
        protected System.Web.UI.WebControls.TextBox txtDATE;
        protected AjaxControlToolkit.CalendarExtender CalendarExtender2;
        protected System.Web.UI.WebControls.DropDownList ddlStartTime;
        protected System.Web.UI.WebControls.Label lblOnStorageStartDate;
        protected System.Web.UI.WebControls.TextBox txtOnStorageDate;
        protected AjaxControlToolkit.CalendarExtender CalendarExtender1;
        protected System.Web.UI.WebControls.DropDownList ddlEndTime;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.DropDownList ddlRewindAndStorage;
        protected System.Web.UI.WebControls.Label lblOLD_OPERATION;
        protected System.Web.UI.WebControls.DropDownList ddlProduct;
        protected System.Web.UI.WebControls.Label lbCoatedlClass;
        protected System.Web.UI.WebControls.DropDownList ddlMATCHorSet;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divData;
        protected AjaxControlToolkit.TabContainer TabMatch;
        protected AjaxControlToolkit.TabPanel TabPanel1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        protected System.Web.UI.WebControls.GridView gvData;
        protected System.Web.UI.WebControls.Label lblInCome;
        protected SelteRia.UserControl.GridPagingControl ucPaging;
        protected AjaxControlToolkit.TabContainer TabSet;
        protected AjaxControlToolkit.TabPanel TabPanel2;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
        protected System.Web.UI.WebControls.GridView gvSet;
        protected System.Web.UI.WebControls.Label lblInComeSet;
        protected SelteRia.UserControl.GridPagingControl ucInComeAndOnStorage;
        protected Syncfusion.Web.UI.WebControls.Shared.WaitingPopup WaitingPopup1;
        /// <summary>
        /// ORDER BY clause appended to every query; kept in view state so a sort survives paging
        /// and later postbacks, and defaulted to ordering by MATCH when empty.
        /// </summary>
        private string stor
        {
            get { return (string)ViewState["Query:stor_VIEW"]; }
            set { ViewState["Query:stor_VIEW"] = value; }
        }
        /// <summary>
        /// Full query text, ORDER BY included, from the last QueryData call; the export runs it
        /// again without paging, and an empty value means nothing has been queried yet.
        /// </summary>
        private string toExcelSQL
        {
            get { return (string)ViewState["Query:toExcelSQL"]; }
            set { ViewState["Query:toExcelSQL"] = value; }
        }
        /// <summary>
        /// Column headers are set on every request, before anything else, so the labels always
        /// follow the current ddlRewindAndStorage value even after a postback changed it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Placeholders mark the columns whose text depends on the mode; the loops below match
            // on these exact strings, so the indexes here and the loop bounds must agree with the
            // grid columns.
            gvData.Columns[2].HeaderText = "AAA";
            gvData.Columns[3].HeaderText = "BBB";
            gvSet.Columns[1].HeaderText = "AAA";


            // Scans the first four gvData columns and swaps each placeholder for the quantity or
            // time label of the selected mode; for example, with "收料" selected, column 2 reads
            // "收料数量（颗）".
            for (int i = 0; i < 4; i++)
            {
                string headerText = gvData.Columns[i].HeaderText;

                if (ddlRewindAndStorage.Text == "收料")
                {
                    if (headerText == "AAA")
                    {
                        gvData.Columns[i].HeaderText = "收料数量（颗）";
                    }
                    if (headerText == "BBB")
                    {
                        gvData.Columns[i].HeaderText = "收料时间";
                    }
                }
                else
                {
                    if (headerText == "AAA")
                    {
                        gvData.Columns[i].HeaderText = "入库数量（颗）";
                    }
                    if (headerText == "BBB")
                    {
                        gvData.Columns[i].HeaderText = "入库收料时间";
                    }
                }
            }
            for (int i = 0; i < 2; i++)
            {
                string headerText = gvSet.Columns[i].HeaderText;

                if (ddlRewindAndStorage.Text == "收料")
                {
                    if (headerText == "AAA")
                    {
                        gvSet.Columns[i].HeaderText = "收料数量（套）";
                    }
                }
                else
                {
                    if (headerText == "AAA")
                    {
                        gvSet.Columns[i].HeaderText = "入库数量（套）";
                    }
                }
            }
            // The permission check runs before any first-load setup or data access.
            base.checkUserPermission("CoatedIncomePartAndPairOnStorageDataHistoryMaster.aspx");//检查当前用户对本页面有无访问权限
            lblFunctionTitle.Text = "CO-03 鍍膜收料入库查询";
            // Setup that must happen once per page visit: callback tags, the product list and the
            // default window from yesterday's date to today's date.
            if (!IsPostBack)
            {
                this.userID = this.Session["UserID"].ToString();
                SetControlsCallbackArgument();
                BindType();
                // Dashes are turned into slashes so the text matches the 'yyyy/MM/dd' mask used in
                // the TO_DATE calls built by SQLDataString.
                txtDATE.Text = DateTime.Now.AddDays(-1).ToShortDateString().Replace("-", "/");
                txtOnStorageDate.Text = DateTime.Now.ToShortDateString().Replace("-", "/");

            }
            // Only one result tab is visible at a time; the same "配对" test picks the grid, pager
            // and label in every other method.
            if (ddlMATCHorSet.Text == "配对")
            {
                this.TabMatch.Visible = true;
                TabSet.Visible = false;
            }
            else
            {
                TabMatch.Visible = false;
                TabSet.Visible = true;
            }
        }
        /// <summary>
        /// Tags controls with the CallbackArgument attribute that UpdatePanel1_AJAXRefresh reads to
        /// decide what to run.
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
            ucPaging.Attributes.Add("CallbackArgument", "ucInComeAndOnStorage");
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");

        }
        /// <summary>
        /// Routes an AJAX refresh to its action: grid pager controls go straight to re-paging, and
        /// other senders are switched on their CallbackArgument tag.
        /// </summary>
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl control = null;
            // Pager user controls are recognised by their generated type name, because they carry
            // no CallbackArgument; any other sender must be a WebControl or the cast below throws.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                onDataTableMovePaged();
                return;
            }
            else
            {
                control = (WebControl)sender;
            }
            // The "ucPaging" tag deliberately does nothing here, since pager clicks already
            // returned above.
            switch (control.Attributes["CallbackArgument"])
            {
                case "ImgBtnQuery":
                    this.QueryData(0);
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
        /// Runs the current query for one page and binds it to the visible grid and its pager;
        /// every data refresh on the page goes through here.
        /// </summary>
        protected void QueryData(int pageIndex)
        {
            try
            {
                // "*" gives no fixed size here, so it falls back to 10 rows.
                pageSize = (ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue));
                string sql = this.SQLDataString();
                if (sql == null)
                    return;
                // SQLDataString runs first because it can set stor to its default, so the ORDER BY
                // is present before the text is stored and executed.
                sql = sql + this.stor;
                toExcelSQL = sql;
                TotalRecordCount = 0;
                DataTable dt = rpsManage.QueryLikeCondition(sql, pageIndex, pageSize, out TotalRecordCount);
                // Rounds the page count up: 23 records at 10 per page give 23 / 10 = 2 plus 1 for
                // the remainder of 3, so 3 pages; 20 records give exactly 2.
                TotalPageCount = TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1;
                if (ddlMATCHorSet.Text == "配对")
                {
                    ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);//从第0行开始分页
                }
                else
                {
                    ucInComeAndOnStorage.BindUI(gvSet.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);//从第0行开始分页
                }
                // The table is cached in session for the grids' PageIndexChanging handlers; a null
                // table only clears the two total labels.
                if (dt != null)
                {
                    this.Session["ProStorageReport:gvData"] = dt;
                    if (ddlMATCHorSet.Text == "配对")
                    {
                        gvData.DataSource = dt;
                        gvData.DataBind();
                    }
                    else
                    {
                        gvSet.DataSource = dt;
                        gvSet.DataBind();
                    }
                }
                else
                {
                    lblInCome.Text = "";
                    lblInComeSet.Text = "";
                }
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.MessageBox, ex.Message);
            }
        }

        /// <summary>
        /// Checks the date inputs, builds the grouped query for the selected source and mode, and
        /// sets that mode's total label by summing over the grouped query. Returns null, after
        /// posting a warning, when validation fails.
        /// </summary>
        private string SQLDataString()
        {
            // Single quotes are stripped before the emptiness tests so that input made only of
            // quotes counts as empty.
            if (txtDATE.Text.Trim().Replace("'", "").Length == 0 && txtOnStorageDate.Text.Trim().Replace("'", "").Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.WarningBox, "收料和入库日期必须选择一个");
                return null;
            }
            else
            {
                if (txtDATE.Text.Trim().Replace("'", "").Length > 0)
                {
                    try
                    {
                        DateTime.Parse(txtDATE.Text);
                    }
                    catch (Exception ex)
                    {
                        WriteClientMessageForAjax(Master.Page, MessageType.WarningBox, Resources.Message.FormatError, lblDATE.Text);
                        return null;
                    }
                }
                if (txtOnStorageDate.Text.Trim().Replace("'", "").Length > 0)
                {
                    try
                    {
                        DateTime.Parse(txtOnStorageDate.Text);
                    }
                    catch (Exception ex)
                    {
                        WriteClientMessageForAjax(Master.Page, MessageType.WarningBox, Resources.Message.FormatError, lblOnStorageStartDate.Text);
                        return null;
                    }
                }

                // The window runs from txtDATE plus ddlStartTime to txtOnStorageDate plus
                // ddlEndTime; 08:00 on one day to 09:00 the next is 25 hours and is refused, while
                // 24 hours exactly passes.
                if (DateTime.Parse(txtOnStorageDate.Text + " " + ddlEndTime.Text).Subtract(DateTime.Parse(txtDATE.Text + " " + ddlStartTime.Text)).TotalHours > 24)
                {

                    WriteClientMessageForAjax(Master.Page, MessageType.WarningBox, "时间差不能大于24小时");
                    return null;
                }

                string sql = "";
                string matchWhere = "";
                string matchSelect = "";
                string setSql = "";
                // Both the per-match and the per-set select are built for the chosen table; "收料"
                // reads the A-aliased table and anything else reads the B-aliased one.
                if (ddlRewindAndStorage.Text == "收料")
                {
                    matchSelect = " SELECT A.MATCHNO MATCHNO,A.MATCHCODE||'-'||A.DW MATCH,SUM(A.QUANTITY) COME_PART_QUANTITY,TO_CHAR(A.CREATE_DATE,'yyyy/MM/dd hh24') COME_PART_CREATE_DATE  "
                             + "FROM ZZ_IN_COME_PART_SUMMARY A  WHERE 1=1 ";
                    setSql = "  SELECT Count(A.MATCHNO)COME_PART_QUANTITY,A.MATCHCODE||'-'||A.DW MATCH  "
                             + "FROM ZZ_IN_COME_PART_SUMMARY A  WHERE 1=1 ";
                }
                else
                {
                    matchSelect = " SELECT B.MATCHNO MATCHNO,B.MATCHCODE||'-'||B.DW MATCH,SUM(B.QUANTITY) COME_PART_QUANTITY , TO_CHAR(B.CREATE_DATE,'yyyy/MM/dd hh24') COME_PART_CREATE_DATE "
                            + "FROM  ZZ_COATED_ONSTORAGE_SUMMARY B WHERE 1=1 ";
                    setSql = "  SELECT Count(B.MATCHNO)COME_PART_QUANTITY,B.MATCHCODE||'-'||B.DW MATCH  "
                             + "FROM ZZ_COATED_ONSTORAGE_SUMMARY B  WHERE 1=1 ";
                }
                // Per-match mode groups by match number, match text and creation hour, summing
                // QUANTITY per group.
                if (ddlMATCHorSet.Text == "配对")
                {
                    if (ddlRewindAndStorage.Text == "收料")
                    {
                        // The date filter is added only when a start date is given; the end bound
                        // reuses the end time and reformats the end date to yyyy/MM/dd for the
                        // TO_DATE mask.
                        if (txtDATE.Text.Replace("'", "") != "")
                            matchWhere = matchWhere + " AND A.CREATE_DATE BETWEEN TO_DATE('" + txtDATE.Text + " " + ddlStartTime.Text + "','yyyy/MM/dd HH24:MI:SS') " +
                             "AND TO_DATE('" + DateTime.Parse(txtOnStorageDate.Text + " " + ddlEndTime.Text).ToString("yyyy/MM/dd") + " " + ddlEndTime.Text + "','yyyy/MM/dd HH24:MI:SS')";
                    }
                    else
                    {
                        if (txtDATE.Text.Replace("'", "") != "")
                            matchWhere = matchWhere + " AND B.CREATE_DATE BETWEEN TO_DATE('" + txtDATE.Text + " " + ddlStartTime.Text + "','yyyy/MM/dd HH24:MI:SS') " +
                                   "AND TO_DATE('" + DateTime.Parse(txtOnStorageDate.Text + " " + ddlEndTime.Text).ToString("yyyy/MM/dd") + " " + ddlEndTime.Text + "','yyyy/MM/dd HH24:MI:SS')";
                    }
                    if (ddlProduct.Text.Trim().Replace("'", "") != "")
                    {
                        if (ddlRewindAndStorage.Text == "收料")
                        {
                            matchWhere = matchWhere + " AND A.PRODUCT = '" + ddlProduct.Text.Trim().Replace("'", "") + "'";
                        }
                        else
                        {
                            matchWhere = matchWhere + " AND B.PRODUCT = '" + ddlProduct.Text.Trim().Replace("'", "") + "'";
                        }
                    }
                    if (ddlRewindAndStorage.Text == "收料")
                    {
                        sql = matchSelect + matchWhere + " GROUP BY  A.MATCHNO,A.MATCHCODE||'-'||A.DW ,TO_CHAR(A.CREATE_DATE,'yyyy/MM/dd hh24')  ";
                    }
                    else
                    {
                        sql = matchSelect + matchWhere + " GROUP BY  B.MATCHNO,B.MATCHCODE||'-'||B.DW  , TO_CHAR(B.CREATE_DATE,'yyyy/MM/dd hh24') ";
                    }
                    // Wraps the grouped query to total all groups at once; a SUM over no rows
                    // comes back as one row with an empty value, which shows as 0.
                    DataTable ds = DBlayer.ExecuteQuery("SELECT SUM(COME_PART_QUANTITY)COME_PART_QUANTITY FROM (" + sql + " )");
                    if (ds.Rows.Count > 0)
                    {
                        string CHText = "";
                        if (ddlRewindAndStorage.Text == "收料")
                        {
                            CHText = "收料数量:";
                        }
                        else
                        {
                            CHText = "入库数量:";
                        }
                        // Formats with thousands separators, so 12345 becomes "12,345".
                        string CountNum = ds.Rows[0][0].ToString() == "" ? "0" : string.Format("{0:#,##0}", int.Parse(ds.Rows[0][0].ToString()));
                        lblInCome.Text = CHText + CountNum + "颗";
                    }
                }
                else
                {
                    // Per-set mode groups only by match text and counts MATCHNO per group, so the
                    // total label sums these counts and reads as sets.
                    if (ddlRewindAndStorage.Text == "收料")
                    {
                        if (txtDATE.Text.Replace("'", "") != "")
                            setSql = setSql + " AND A.CREATE_DATE BETWEEN TO_DATE('" + txtDATE.Text + " " + ddlStartTime.Text + "','yyyy/MM/dd HH24:MI:SS') " +
                                  "AND TO_DATE('" + DateTime.Parse(txtOnStorageDate.Text + " " + ddlEndTime.Text).ToString("yyyy/MM/dd") + " " + ddlEndTime.Text + "','yyyy/MM/dd HH24:MI:SS')";
                    }
                    else
                    {
                        if (txtDATE.Text.Replace("'", "") != "")
                            setSql = setSql + " AND B.CREATE_DATE BETWEEN TO_DATE('" + txtDATE.Text + " " + ddlStartTime.Text + "','yyyy/MM/dd HH24:MI:SS') " +
                                  "AND TO_DATE('" + DateTime.Parse(txtOnStorageDate.Text + " " + ddlEndTime.Text).ToString("yyyy/MM/dd") + " " + ddlEndTime.Text + "','yyyy/MM/dd HH24:MI:SS')";
                    }
                    if (ddlProduct.Text.Trim().Replace("'", "") != "")
                    {
                        if (ddlRewindAndStorage.Text == "收料")
                        {
                            setSql = setSql + " AND A.PRODUCT = '" + ddlProduct.Text.Trim().Replace("'", "") + "'";
                        }
                        else
                        {
                            setSql = setSql + " AND B.PRODUCT = '" + ddlProduct.Text.Trim().Replace("'", "") + "'";
                        }
                    }

                    if (ddlRewindAndStorage.Text == "收料")
                    {
                        sql = setSql + "GROUP BY A.MATCHCODE||'-'||A.DW ";
                    }
                    else
                    {
                        sql = setSql + "GROUP BY B.MATCHCODE||'-'||B.DW ";
                    }
                    // The total is aliased CountMATCHNO here, but only column 0 is read, so the
                    // name has no effect.
                    DataTable ds = DBlayer.ExecuteQuery("SELECT SUM(COME_PART_QUANTITY)CountMATCHNO FROM (" + sql + " )");
                    if (ds.Rows.Count > 0)
                    {
                        string CHText = "";
                        if (ddlRewindAndStorage.Text == "收料")
                        {
                            CHText = "收料数量:";
                        }
                        else
                        {
                            CHText = "入库数量:";
                        }
                        string CountNum = ds.Rows[0][0].ToString() == "" ? "0" : string.Format("{0:#,##0}", int.Parse(ds.Rows[0][0].ToString()));
                        lblInComeSet.Text = CHText + CountNum + "套";
                    }
                    // The set query has only the MATCH and COME_PART_QUANTITY columns, so any
                    // per-match sort column name is rewritten to MATCH; for example, "ORDER BY
                    // MATCHNO DESC" becomes "ORDER BY MATCH DESC".
                    if (!string.IsNullOrEmpty(stor))
                    {
                        stor = stor.Replace("MATCHNO", "MATCH").Replace("COME_PART_QUANTITY", "MATCH").Replace("COME_PART_CREATE_DATE", "MATCH");
                    }
                }
                // The default is set after the per-set rewrite so an empty sort always leaves a
                // valid ORDER BY for either mode.
                if (stor == "" || stor == null)
                    stor = "  ORDER BY MATCH  ASC ";
                return sql;
            }
        }
        /// <summary>
        /// Pages through the cached session table without querying again; the set grid's handler
        /// below does the same.
        /// </summary>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvData.PageIndex = e.NewPageIndex;
            gvData.DataSource = (DataTable)this.Session["ProStorageReport:gvData"];
            gvData.DataBind();
        }
        /// <summary>
        /// Reads the page index from the pager of the visible mode and requeries that page, so
        /// paging always uses the current inputs and sort.
        /// </summary>
        private void onDataTableMovePaged()//datatable的翻页转换控件
        {
            try
            {
                int index = 0;
                if (ddlMATCHorSet.Text == "配对")
                {
                    index = ucPaging.PageIndex;
                }
                else
                {
                    index = ucInComeAndOnStorage.PageIndex;
                }
                this.QueryData(index);
            }
            catch (Exception ex)
            {
                base.WriteClientMessageForAjax(this.Page, MessageType.MessageBox, ex.Message);
            }
        }
        protected void gvSet_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvSet.PageIndex = e.NewPageIndex;
            gvSet.DataSource = (DataTable)this.Session["ProStorageReport:gvData"];
            gvSet.DataBind();
        }
        /// <summary>
        /// Adds the SetNewStyle and SetOldStyle hover handlers to data rows; header rows are left
        /// as they are.
        /// </summary>
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                DataControlRowType rowType = e.Row.RowType;
                switch (rowType)
                {
                    case DataControlRowType.Header:
                        break;
                    case DataControlRowType.DataRow:
                        e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                        e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
                        break;
                }
            }
            catch (Exception ex)
            {
                WriteClientMessage(this.Page, MessageType.MessageBox, ex.Message);
                return;
            }
        }

        /// <summary>
        /// Hover highlight for bound data rows: the current background is saved in a page-level
        /// variable on mouse over and put back on mouse out.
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
        /// Runs the stored query again without paging and writes the visible mode's grid to the
        /// response as an Excel file named by fileName.
        /// </summary>
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            if (toExcelSQL == "" || toExcelSQL == null)
            {
                this.WriteClientMessageForAjax(Master.Page, MessageType.WarningBox, "没有数据可导出");
                return;
            }
            try
            {
                string message = "";
                GridView gvDataE1 = new GridView();
                if (ddlMATCHorSet.Text == "配对")
                {
                    // The export binds into the live grid of the current mode, so its headers, as
                    // set in Page_Load, become the sheet's headers.
                    gvDataE1 = gvData;
                }
                else
                {
                    gvDataE1 = gvSet;
                }
                // Paging is turned off so every row returned by the stored query is written, not
                // only one page.
                gvDataE1.AllowPaging = false;
                DataTable ds = rpsManage.ABClearInOutQueryData(toExcelSQL);
                if (ds.Rows.Count == 0)
                {
                    this.WriteClientMessageForAjax(Master.Page, MessageType.WarningBox, "没有数据可导出");
                    return;
                }
                gvDataE1.DataSource = ds;
                gvDataE1.DataBind();
                if (ExcelUtil.SaveToExcel(fileName, gvDataE1, base.Response, out message))
                {
                    this.WriteClientMessageForAjax(Master.Page, MessageType.WarningBox, Resources.SelteRiaFace.ExportSuccess);
                }
                else
                {
                    this.WriteClientMessageForAjax(Master.Page, MessageType.WarningBox, Resources.SelteRiaFace.ExportFail);
                }
            }
            catch (Exception ex)
            {
                this.WriteClientMessageForAjax(Master.Page, MessageType.MessageBox, ex.Message);
                return;
            }
        }

        /// <summary>
        /// Deletes plain files directly under dir whose path contains userID; subfolders and files
        /// without the ID are skipped.
        /// </summary>
        private static void DeleteFolder(string dir, string userID)
        {
            try
            {
                string[] fileList = Directory.GetFileSystemEntries(dir);
                //判断文件夹中是否有文件
                for (int i = 0; i < fileList.Length; i++)
                {
                    string file = fileList[i];
                    // Matches on the whole path, so the ID may appear anywhere in it, including in
                    // dir itself.
                    if (!file.Contains(userID))
                        continue;
                    //文件
                    if (File.Exists(file))
                    {
                        FileInfo fileInfo = new FileInfo(file);
                        if (fileInfo.Attributes.ToString().IndexOf("Readonly") != 1)
                            fileInfo.Attributes = FileAttributes.Normal;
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
        /// Applies a new page size and reloads from page 0, so a page index past the new page count
        /// is never requested; "*" leaves gvData.PageSize unchanged.
        /// </summary>
        protected void ddltopN_SelectedIndexChanged()
        {
            if (ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                this.pageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }
            QueryData(0);
            this.gvData.Focus();
        }

        /// <summary>
        /// Clicking the column that is already sorted toggles its direction, and any other column
        /// starts at ASC; the state is kept per grid in its Attributes.
        /// </summary>
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string sortExpression = e.SortExpression;
            string sortDirection = "ASC";

            if (ddlMATCHorSet.Text == "配对")
            {
                if (sortExpression == gvData.Attributes["SortExpression"])
                {
                    // With a stored direction of ASC this yields DESC, and from DESC it goes back
                    // to ASC.
                    sortDirection = gvData.Attributes["SortDirection"].ToString() == sortDirection ? "DESC" : "ASC";
                }
                gvData.Attributes["SortExpression"] = sortExpression;
                gvData.Attributes["SortDirection"] = sortDirection;
            }
            else
            {
                if (sortExpression == gvSet.Attributes["SortExpression"])
                {
                    sortDirection = gvSet.Attributes["SortDirection"].ToString() == sortDirection ? "DESC" : "ASC";
                }
                gvSet.Attributes["SortExpression"] = sortExpression;
                gvSet.Attributes["SortDirection"] = sortDirection;
            }
            BindgvData();
        }

        /// <summary>
        /// Turns the stored sort into the stor clause and requeries the current page of the visible
        /// grid.
        /// </summary>
        private void BindgvData()
        {
            string sortExpression = "";
            string sortDirection = "";
            if (ddlMATCHorSet.Text == "配对")
            {
                sortExpression = gvData.Attributes["SortExpression"];
                sortDirection = gvData.Attributes["SortDirection"];
            }
            else
            {
                sortExpression = gvSet.Attributes["SortExpression"];
                sortDirection = gvSet.Attributes["SortDirection"];
            }
            // When no sort has been stored yet, stor keeps its earlier value and the query keeps
            // its old order.
            if (!string.IsNullOrEmpty(sortExpression) && !string.IsNullOrEmpty(sortDirection))
            {
                stor = " ORDER BY " + string.Format("{0} {1}", sortExpression, sortDirection);
            }
            QueryData(ddlMATCHorSet.Text == "配对" ? ucPaging.PageIndex : ucInComeAndOnStorage.PageIndex);

        }

        /// <summary>
        /// Fills the product list from the part-number category table, using the category number as
        /// both text and value; the table is also kept in session.
        /// </summary>
        protected void BindType()//绑定机种型号名称
        {
            try
            {
                ddlProduct.Items.Clear();
                string strSql = "SELECT PARTNO_CATEGORY_SID,PARTNO_CATEGORY_NO,PARTNO_CATEGORY_NAME FROM  ZZ_PARTNO_CATEGORY";
                this.Session["ProStorageReport:Type"] = DBlayer.ExecuteQuery(strSql);
                ddlProduct.DataSource = (DataTable)this.Session["ProStorageReport:Type"];
                ddlProduct.DataTextField = "PARTNO_CATEGORY_NO";
                ddlProduct.DataValueField = "PARTNO_CATEGORY_NO";
                ddlProduct.DataBind();
                // The blank first item means "no product", which SQLDataString reads as no product
                // filter.
                ddlProduct.Items.Insert(0, new ListItem("", ""));

            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.MessageBox, ex.Message);
            }
        }

        protected void BindCustomer(string TypeName)
        {
        }

        protected void BindGseoPn(string TypeName, string CustomeName)
        {
        }

        /// <summary>
        /// Toggles the query-condition panel: the hidedstr value "Show" makes it visible and
        /// switches to "Hide", and any other value hides it and switches to "Show".
        /// </summary>
        public void ShowOrHide()
        {
            Control control = this.FindControl("div_condition");
            if (hidedstr == "Show")
            {

                hidedstr = "Hide";
                control.Visible = true;

            }
            else
            {

                hidedstr = "Show";
                control.Visible = false;
            }
        }
    }
}
