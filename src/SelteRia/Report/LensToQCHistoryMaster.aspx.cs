/*
 * Queries rows of ZZ_LENS_TO_Q_SUMMARY by work order, product, shift code, customer, QC or lot
 * number and a date-plus-shift window. It shows them one page at a time in a grid with totals, and
 * can export the whole result to Excel. Page_Load fills the product and customer lists on first
 * load; later AJAX refreshes arrive at UpdatePanel1_AJAXRefresh, which routes on each sender's
 * CallbackArgument attribute. QueryData has SQLDataString build the filter and fill the totals
 * labels, then appends the ORDER BY kept in ViewState as stor and saves the full text in
 * toExcelSQL, which the export reruns. Sorting keeps column and direction in grid attributes and
 * rebuilds stor before querying the current page again.
 */
#region using 
using System;

using System.Data.SqlClient;
using System.Data;
using System.Resources;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using FenrenoExtendion.Common;
using Fenreno.BLL;
using SelteRia.UserControl;
#endregion

namespace SelteRia.Report
{
    public class LensToQCHistoryMaster : PageBase
    {
        protected Label lblFunctionTitle;
        protected DropDownList ddltopN;
        protected ImageButton ImgBtn_Hide_show;
        protected ImageButton ImgBtnExport;
        protected ImageButton ImgBtnQuery;
        protected UpdatePanel UpdatePanel4;
        protected HtmlGenericControl div_condition;
        protected Label lblDATE;
        protected TextBox txtDATE;
        protected AjaxControlToolkit.CalendarExtender CalendarExtender2;
        protected Label Label1;
        protected TextBox txtWO;
        protected Label lblOLD_OPERATION;
        protected DropDownList ddlProduct;
        protected Label lblSummons;
        protected DropDownList ddlCustomer;
        protected Label lblWO;
        protected TextBox txtShift;
        protected Label lblNumber;
        protected DropDownList ddlCoatedClass;
        protected Label Label2;
        protected DropDownList ddlSingleNumber;
        protected TextBox txtSingleNumbe;
        protected HtmlGenericControl divData;
        protected AjaxControlToolkit.TabContainer TabContainer1;
        protected AjaxControlToolkit.TabPanel TabPanel1;
        protected HtmlGenericControl Div1;
        protected GridView gvData;
        protected Label lblLENSTOQCOUNT;
        protected Label lblNumber0fDiscs;
        protected Label lblLENSQTY;
        protected GridPagingControl ucPaging;
        protected Syncfusion.Web.UI.WebControls.Shared.WaitingPopup WaitingPopup1;

        #region 页面成员
        /// <summary>
        /// Starts at 10 on every request because it is a plain field; QueryData replaces it from
        /// ddltopN before each query.
        /// </summary>
        private Int32 pageSize = 10;
        /// <summary>
        /// Overwritten from Session only on first load, so on postbacks it holds this default.
        /// </summary>
        private string userID = "Admin";
        /// <summary>
        /// Name handed to ExcelUtil.SaveToExcel for the exported workbook.
        /// </summary>
        private string fileName = "ProStorageReport.xls";
        private RpsManage rpsManage = new RpsManage();
        FenrenoExtendion.Common.DataBaseLayer DBlayer = new FenrenoExtendion.Common.DataBaseLayer();
        /// <summary>
        /// Filled by QueryData for the paging control and not kept between requests.
        /// </summary>
        private int TotalPageCount;
        private int TotalRecordCount;
        /// <summary>
        /// ORDER BY clause kept in ViewState so it survives postbacks; BindgvData sets it when
        /// sorting, and SQLDataString sets " ORDER BY CREATE_DATE ASC" while it is empty or null.
        /// </summary>
        private string stor
        {
            set { this.ViewState["Query:stor_VIEW"] = value; }
            get { return (string)this.ViewState["Query:stor_VIEW"]; }
        }
        #endregion

        /// <summary>
        /// Full text of the last query QueryData built, ordering included; empty or null until the
        /// first query runs, and the export refuses to run in that state.
        /// </summary>
        private string toExcelSQL
        {
            set { this.ViewState["Query:toExcelSQL"] = value; }
            get { return (string)this.ViewState["Query:toExcelSQL"]; }
        }
        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before any control is filled.
            this.checkUserPermission("LensToQCHistoryMaster.aspx");

            lblFunctionTitle.Text = "AS-01 单镜头送Q日查询 ";
            if (!IsPostBack)
            {
                // Session["UserID"] must be set here, since ToString on a missing entry throws.
                userID = this.Session["UserID"].ToString();
                SetControlsCallbackArgument();

                BindType();
                BindCustomer();

                // Defaults the date to today; the dash replacement gives slash-separated text
                // under cultures whose short date uses dashes.
                txtDATE.Text = DateTime.Now.ToShortDateString().Replace("-", "/");
            }
        }

        /// <summary>
        /// Tags each control with the CallbackArgument value that UpdatePanel1_AJAXRefresh switches
        /// on.
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
        }

        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl wControl = null;

            // The paging user control is recognised by its runtime type name rather than by
            // attribute; it goes to onDataTableMovePaged, which reads the page it moved to.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                this.onDataTableMovePaged();

            }
            else
            {
                // Any other sender is cast to WebControl, so a sender of another type raises
                // InvalidCastException here.
                wControl = (WebControl)sender;
                switch (wControl.Attributes["CallbackArgument"])
                {
                    case "ImgBtnQuery":
                        // A new query always starts again at the first page.
                        this.QueryData(0);
                        break;
                    case "ddltopN":
                        this.ddltopN_SelectedIndexChanged();
                        break;
                    // Paging events never reach this branch because the paging control is handled
                    // by the type check above.
                    case "ucPaging":

                        break;

                    case "ImgBtn_Hide_show":
                        this.ShowOrHide();
                        break;
                    default:
                        break;
                }

            }
        }

        protected void QueryData(int pageIndex)
        {
            try
            {
                // "*" falls back to a page size of 10 rather than showing every row.
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                string strSql = SQLDataString();
                // Null means the date failed validation and SQLDataString has already shown a
                // warning.
                if (strSql == null) return;

                // SQLDataString has already defaulted stor, so the query always carries an ORDER
                // BY.
                strSql += stor;
                toExcelSQL = strSql;

                int totalRecordCount = 0;
                // Returns only page pageIndex of pageSize rows and reports the full match count
                // through the out parameter.
                DataTable dt = rpsManage.QueryLikeCondition(strSql, pageIndex, pageSize, out totalRecordCount);

                TotalRecordCount = totalRecordCount;
                // Ceiling division: 25 records at size 10 gives 25 % 10 = 5, so 25 / 10 + 1 = 3
                // pages; 20 records gives exactly 2.
                TotalPageCount = ((TotalRecordCount % pageSize == 0) ? (TotalRecordCount / pageSize) : (TotalRecordCount / pageSize + 1));

                ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);
                if (dt != null)
                {

                    // Cached in Session so gvData_PageIndexChanging can rebind without querying
                    // again.
                    this.Session["ProStorageReport:gvData"] = dt;

                    gvData.DataSource = dt;
                    gvData.DataBind();

                    // Row count goes here, while the lens quantity and distinct QC counts were
                    // already written by SQLDataString.
                    lblNumber0fDiscs.Text = TotalRecordCount.ToString();
                }
                else
                {
                    // A null table resets both totals to 0, overriding what SQLDataString wrote.
                    lblLENSQTY.Text = "0";
                    lblLENSTOQCOUNT.Text = "0";
                }
            }
            catch (Exception ex)
            {
                // Any failure is reported to the browser as an error message rather than rethrown.
                WriteClientMessageForAjax(
                    this.Master.Page,
                    MessageType.Error,
                    ex.Message
                    );
            }


        }
        /// <summary>
        /// Validates the date, builds the filter clause, fills the lens quantity and QC count
        /// labels from two aggregate queries, and returns the SELECT joined to the filter without
        /// ordering; also defaults stor as a side effect.
        /// </summary>
        private string SQLDataString()
        {
            // Single quotes are stripped before the emptiness test; an empty date shows a
            // required-field warning naming the date label.
            if (this.txtDATE.Text.Trim().Replace("'", "").Length == 0)
            {
                WriteClientMessageForAjax(this.Master.Page, MessageType.Warning, Resources.Message.MustInput, lblDATE.Text);
                return null;
            }
            try
            {
                // Parsed here only to validate; the value is parsed again wherever the date window
                // is built.
                DateTime.Parse(txtDATE.Text);
            }
            catch (Exception)
            {
                WriteClientMessageForAjax(this.Master.Page, MessageType.Warning, Resources.Message.FormatError, lblDATE.Text);
                return null;
            }

            string strSql = "";
            // SHIFT compares two-digit hour strings: '08' through '19' give 日班 and all others 夜班,
            // so 07:59 is 夜班, 19:59 is 日班 and 20:00 is 夜班. WHERE 1=1 lets each filter start with
            // AND.
            string SQLSTR = " SELECT  QC_NO,LOT,WO,PRODUCT,MATCHCODE||'-'||DW MATCH,to_number(LENSQTY) LENSQTY ,LENSTOQCOUNT,CUSTOMER,DEPARTMENT,SHIFTCODE,(CASE WHEN (TO_CHAR(CREATE_DATE,'HH24')>'07' AND TO_CHAR(CREATE_DATE,'HH24')<'20') THEN '日班' ELSE '夜班' END) SHIFT,CREATE_DATE FROM  ZZ_LENS_TO_Q_SUMMARY WHERE 1=1 ";

            // Each text filter has single quotes removed and becomes a prefix match, so "W12"
            // matches every WO starting with W12.
            if (this.txtWO.Text.Trim().Replace("'", "") != "")
            {
                strSql += " AND WO LIKE '" + this.txtWO.Text.Trim().Replace("'", "") + "%'";
            }
            if (this.ddlProduct.Text.Trim().Replace("'", "") != "")
            {

                strSql += " AND PRODUCT LIKE '" + this.ddlProduct.Text.Trim().Replace("'", "") + "%'";
            }
            if (this.txtShift.Text.Trim().Replace("'", "") != "")
            {
                // Shift code is upper-cased before matching.
                strSql += " AND SHIFTCODE LIKE '" + this.txtShift.Text.Trim().Replace("'", "").ToUpper() + "%'";

            }

            if (this.ddlCustomer.Text.Trim().Replace("'", "") != "")
            {
                strSql += " AND CUSTOMER LIKE  '" + this.ddlCustomer.Text.Trim().Replace("'", "") + "%'";

            }
            // The selector picks which column txtSingleNumbe is matched against; with an empty
            // text box the pattern is just '%', which matches every non-null value of that column.
            if (this.ddlSingleNumber.Text.Trim().Replace("'", "") != "")
            {
                if (ddlSingleNumber.Text == "FQC单号")
                {
                    strSql += " AND QC_NO LIKE  '" + this.txtSingleNumbe.Text.Trim().Replace("'", "") + "%'";
                }
                if (ddlSingleNumber.Text == "盘号")
                {
                    strSql += " AND LOT LIKE  '" + this.txtSingleNumbe.Text.Trim().Replace("'", "") + "%'";
                }
            }

            // Always true at this point, because an empty date returned earlier.
            if (this.txtDATE.Text != "")
            {


                // Day shift is 08:00 to 20:00 of the chosen day; BETWEEN is inclusive at both
                // ends.
                if (ddlCoatedClass.Text == "日班")
                {
                    strSql += " AND CREATE_DATE BETWEEN TO_DATE('" + DateTime.Parse(txtDATE.Text).ToString("yyyy/MM/dd") + " 08:00:00','yyyy/MM/dd HH24:MI:SS') AND TO_DATE('"
                            + DateTime.Parse(txtDATE.Text).ToString("yyyy/MM/dd") + " 20:00:00','yyyy/MM/dd HH24:MI:SS')";
                }
                // Night shift runs from 20:00 of the previous day to 08:00 of the chosen day, so a
                // row stamped exactly 08:00 also falls in the day-shift window.
                if (ddlCoatedClass.Text == "夜班")
                {
                    strSql += " AND CREATE_DATE BETWEEN TO_DATE('" + DateTime.Parse(txtDATE.Text).AddDays(-1).ToString("yyyy/MM/dd") + " 20:00:00','yyyy/MM/dd HH24:MI:SS') AND TO_DATE('"
                            + DateTime.Parse(txtDATE.Text).ToString("yyyy/MM/dd") + " 08:00:00','yyyy/MM/dd HH24:MI:SS')";
                }
                // Both shifts together cover 24 hours from 20:00 of the previous day to 20:00 of
                // the chosen day; any other class value adds no date filter at all.
                if (ddlCoatedClass.Text == "日夜班")
                {
                    strSql += " AND CREATE_DATE BETWEEN TO_DATE('" + DateTime.Parse(txtDATE.Text).AddDays(-1).ToString("yyyy/MM/dd") + " 20:00:00','yyyy/MM/dd HH24:MI:SS') AND TO_DATE('"
                            + DateTime.Parse(txtDATE.Text).ToString("yyyy/MM/dd") + " 20:00:00','yyyy/MM/dd HH24:MI:SS')";
                }
            }



            if (stor == "" || stor == null) stor = " ORDER BY CREATE_DATE ASC";

            // Totals use the same filter with no paging, so they cover all matching rows rather
            // than only the page shown.
            DataTable dt = DBlayer.ExecuteQuery("SELECT SUM(LENSQTY) FROM ZZ_LENS_TO_Q_SUMMARY  WHERE 1=1 " + strSql);
            DataTable dtCount = DBlayer.ExecuteQuery("SELECT COUNT(DISTINCT QC_NO) FROM   ZZ_LENS_TO_Q_SUMMARY WHERE 1=1" + strSql);
            if (dt.Rows.Count > 0)
            {
                // SUM over no rows comes back empty and shows "0"; otherwise 12345 shows as
                // "12,345". A sum outside the Int32 range makes int.Parse throw, and the caller's
                // catch reports it.
                lblLENSQTY.Text = dt.Rows[0][0].ToString() == "" ? "0" : string.Format("{0:#,##0}", int.Parse(dt.Rows[0][0].ToString()));
            }

            if (dtCount.Rows.Count > 0)
            {
                lblLENSTOQCOUNT.Text = dtCount.Rows[0][0].ToString() == "" ? "0" : string.Format("{0:#,##0}", int.Parse(dtCount.Rows[0][0].ToString()));
            }

            // The caller appends stor to this text, so no ORDER BY is added here.
            return SQLSTR + strSql;
        }

        /// <summary>
        /// Rebinds from the table QueryData cached in Session, so it depends on a query having run
        /// earlier in the same session.
        /// </summary>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            this.gvData.PageIndex = e.NewPageIndex;

            this.gvData.DataSource = (DataTable)this.Session["ProStorageReport:gvData"];
            this.gvData.DataBind();
        }

        /// <summary>
        /// Uses the page index the paging control has already moved to and requeries that page.
        /// </summary>
        private void onDataTableMovePaged()
        {

            try
            {
                Int32 pageIndex = ucPaging.PageIndex;
                QueryData(pageIndex);
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Page, MessageType.Error, ex.Message);
            }

        }


        /// <summary>
        /// Header, footer and pager rows are skipped; only data rows get the client-side hover
        /// handlers.
        /// </summary>
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                DataControlRowType rowType = e.Row.RowType;
                if (rowType != DataControlRowType.DataRow)
                {
                    return;
                }
                e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
            }
            catch (Exception exc)
            {
                WriteClientMessage(this.Page, MessageType.Error, exc.Message);
            }
        }

        /// <summary>
        /// Saves the row's colour in the script variable aa on hover, shows grey, and restores the
        /// saved colour on mouse-out.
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
        /// Reruns the saved query without paging, binds the whole result to gvData and hands the
        /// grid to ExcelUtil to write into the response.
        /// </summary>
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            if ((this.toExcelSQL == "") || (this.toExcelSQL == null))
            {
                WriteClientMessageForAjax(
                    this.Master.Page,
                    MessageType.Warning,
                    "没有数据可导出",
                    ""
                    );

                return;
            }

            try
            {

                string errorText = "";
                GridView gridview = gvData;
                // Paging is switched off so every returned row is rendered into the export.
                gridview.AllowPaging = false;
                DataTable result = rpsManage.ABClearInOutQueryData(this.toExcelSQL);
                if (result.Rows.Count == 0)
                {
                    WriteClientMessageForAjax(this.Master.Page, MessageType.Warning, "没有数据可导出", "");
                    return;
                }
                gridview.DataSource = result;
                gridview.DataBind();


                if (ExcelUtil.SaveToExcel(fileName, gridview, Response, out errorText))
                {
                    WriteClientMessageForAjax(
                        this.Master.Page,
                        MessageType.Warning,
                        Resources.SelteRiaFace.ExportSuccess
                        );
                }
                else
                {
                    WriteClientMessageForAjax(
                         this.Master.Page,
                         MessageType.Warning,
                         Resources.SelteRiaFace.ExportFail
                         );
                }


            }
            catch (Exception ex)
            {

                WriteClientMessageForAjax(
                    this.Master.Page,
                    MessageType.Error,
                    ex.Message
                    );
            }
        }

        #region Private Method
        /// <summary>
        /// With "*" neither the grid nor the field size changes, and QueryData then falls back to
        /// 10; every change restarts at the first page.
        /// </summary>
        protected void ddltopN_SelectedIndexChanged()
        {
            if (ddltopN.SelectedValue != "*")
            {
                this.gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                this.pageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }
            QueryData(0);
            gvData.Focus();
        }
        #endregion

        #endregion

        #region 排序相关

        /// <summary>
        /// Clicking the current sort column again flips its direction; a different column starts at
        /// ASC. Clicking CREATE_DATE gives ASC, clicking it again DESC, then clicking LOT gives LOT
        /// ASC.
        /// </summary>
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string newSortExpression = e.SortExpression;
            string newSortDirection = "ASC";

            if (newSortExpression == gvData.Attributes["SortExpression"])
            {
                if (gvData.Attributes["SortDirection"] == "ASC")
                {
                    newSortDirection = "DESC";
                }
                else
                {
                    newSortDirection = "ASC";
                }
            }

            gvData.Attributes["SortExpression"] = newSortExpression;
            gvData.Attributes["SortDirection"] = newSortDirection;
            BindgvData();
        }

        /// <summary>
        /// Only when both column and direction are set does it replace stor; the query then reruns
        /// at the paging control's current page rather than the first.
        /// </summary>
        private void BindgvData()
        {
            string strSortExpression = gvData.Attributes["SortExpression"];
            string strSortDirection = gvData.Attributes["SortDirection"];

            if (!(string.IsNullOrEmpty(strSortExpression) || string.IsNullOrEmpty(strSortDirection)))
            {
                stor = " ORDER BY " + string.Format("{0} {1}", strSortExpression, strSortDirection);
            }
            QueryData(ucPaging.PageIndex);
        }
        #endregion

        #region Bind

        /// <summary>
        /// Fills the product list from ZZ_PARTNO_CATEGORY with the category number as both text and
        /// value; the blank first item means no product filter.
        /// </summary>
        protected void BindType()
        {
            try
            {
                this.ddlProduct.Items.Clear();

                string strsql = @"SELECT PARTNO_CATEGORY_SID,PARTNO_CATEGORY_NO,PARTNO_CATEGORY_NAME FROM  ZZ_PARTNO_CATEGORY";
                Session["ProStorageReport:Type"] = DBlayer.ExecuteQuery(strsql);

                this.ddlProduct.DataSource = (DataTable)Session["ProStorageReport:Type"];
                this.ddlProduct.DataTextField = "PARTNO_CATEGORY_NO";
                this.ddlProduct.DataValueField = "PARTNO_CATEGORY_NO";
                this.ddlProduct.DataBind();
                this.ddlProduct.Items.Insert(0, new ListItem("", ""));
            }
            catch (Exception ex)
            {

                WriteClientMessageForAjax(
                    this.Master.Page,
                    MessageType.Error,
                    ex.Message
                    );
            }
        }
        /// <summary>
        /// Fills the customer list with the distinct non-null customers already present in the
        /// summary table, with a blank first item meaning any customer.
        /// </summary>
        protected void BindCustomer()
        {
            try
            {
                this.ddlCustomer.Items.Clear();

                string strsql = @"SELECT DISTINCT CUSTOMER FROM ZZ_LENS_TO_Q_SUMMARY WHERE CUSTOMER IS NOT NULL";
                Session["ProStorageReport:Customer"] = DBlayer.ExecuteQuery(strsql);

                this.ddlCustomer.DataSource = (DataTable)Session["ProStorageReport:Customer"];
                this.ddlCustomer.DataTextField = "CUSTOMER";
                this.ddlCustomer.DataValueField = "CUSTOMER";
                this.ddlCustomer.DataBind();
                this.ddlCustomer.Items.Insert(0, new ListItem("", ""));
            }
            catch (Exception ex)
            {

                WriteClientMessageForAjax(
                    this.Master.Page,
                    MessageType.Error,
                    ex.Message
                    );
            }
        }


        protected void BindGseoPn(string TypeName, string CustomeName)
        {



        }
        #endregion
    }
}
