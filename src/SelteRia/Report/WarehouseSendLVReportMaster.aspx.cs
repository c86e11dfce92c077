/*
 * Runs a shipped-goods detail report on an ASP.NET WebForms page. It builds one SQL query from the
 * filter controls, shows it a page at a time in a grid with the summed quantity, and can export
 * every matching row to Excel. On the first request, Page_Load fills a chain of cascading
 * dropdowns: product, then customer, then part number. Later AJAX postbacks go through
 * UpdatePanel1_AJAXRefresh, which routes each request by the control's CallbackArgument attribute
 * into QueryData. The sort clause (stor) and the last full query (toExcelSQL) live in ViewState.
 * The last result table is kept in Session for the grid's own paging.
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
using System.Text;
using Resources;
using FenrenoExtendion.Common;
using Fenreno.BLL;

namespace SelteRia.Report
{
    public partial class WarehouseSendLVReportMaster : PageBase
    {
        //每页显示笔数
        private int pageSize = 10;

        /// <summary>
        /// Both totals are recomputed on every QueryData call and are not kept across postbacks.
        /// </summary>
        private int TotalPageCount;
        private int TotalRecordCount;
        /// <summary>
        /// Instance field, so it lasts only for one request; it is overwritten from Session only on
        /// the first, non-postback request.
        /// </summary>
        private string userID = "Admin";
        private string stor
        {
            get
            {
                // ORDER BY clause appended after the WHERE conditions. It is null until
                // SQLDataString sets the default or a column sort sets it, and ViewState keeps it
                // across postbacks.
                return (string)ViewState["WarehouseSendLVReportMaster:stor_VIEW"];
            }
            set
            {
                ViewState["WarehouseSendLVReportMaster:stor_VIEW"] = value;
            }

        }
        /// <summary>
        /// Full query text, sort included, without paging; QueryData saves it and
        /// ImgBtnExportToExcel replays it; it stays null until a query has passed date validation.
        /// </summary>
        private string toExcelSQL//导EXCEL用
        {
            get
            {
                return (string)ViewState["WarehouseSendLVReportMaster:toExcelSQL"];
            }
            set
            {
                ViewState["WarehouseSendLVReportMaster:toExcelSQL"] = value;
            }
        }
        /// <summary>
        /// Name of the Excel file that ExcelUtil.SaveToExcel sends in the response.
        /// </summary>
        string fileName = "WarehouseSendLVReportMaster.xls";
        RpsManage rpsManage = new RpsManage();
        FenrenoExtendion.Common.DataBaseLayer DBlayer = new FenrenoExtendion.Common.DataBaseLayer();

        /// <summary>
        /// handles page load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            //UI权限控管
            checkUserPermission("WarehouseSendLVReportMaster.aspx");

            //UI显示控制文字在此设定
            lblFunctionTitle.Text = "WH-02 成品出货明细";

            // Setup runs only on the first request, so later postbacks do not reset the filters or
            // the default date.
            if (!IsPostBack)
            {
                // Throws NullReferenceException if no UserID is in Session.
                userID = Session["UserID"].ToString();
                SetControlsCallbackArgument();
                // BindProduct also triggers the customer and part-number lists through the
                // cascade.
                BindProduct();
                // In a custom format "/" is the culture's date separator, so a culture using "-"
                // would give "2024-05-01"; the Replace turns it back into slashes.
                txtQueryDate.Text = DateTime.Now.ToString("yyyy/MM/dd").Replace("-", "/");
            }

        }

        /// <summary>
        /// 设置控件-UpdatePanel内,控件OnClient事件存储在CallbackArgument,供UpdatePanel中Ajax动作判断来源
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            // UpdatePanel1_AJAXRefresh reads these attribute values to tell which control raised
            // the postback.
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddlProduct.Attributes.Add("CallbackArgument", "ddlProduct");

            ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
        }

        /// <summary>
        /// 为UpdatePanel提供的Ajax数据处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl wcSender = null;

            // The paging user control is recognised by its generated runtime type name, and this
            // check comes before the cast to WebControl below.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                this.onDataTableMovePaged();//控制分页
            }
            else
            {
                wcSender = (WebControl)sender;
                string callbackArgument = wcSender.Attributes["CallbackArgument"];

                // Values with no case here, such as "ddlProduct", do nothing in this handler; the
                // "ucPaging" case is also empty because the type check above catches pager events
                // first.
                switch (callbackArgument)
                {
                    case "ImgBtnQuery":
                        // A new query always starts at the first page.
                        this.QueryData(0);
                        break;
                    case "ddltopN":
                        ddltopN_SelectedIndexChanged();
                        break;
                    case "ucPaging":
                        break;
                    case "ImgBtn_Hide_show":
                        base.ShowOrHide();//控制隐藏按钮

                        break;
                }

            }
        }

        /// <summary>
        /// 查询
        /// </summary>
        protected void QueryData(int pageIndex)
        {
            // A page size of "*" falls back to 10, any other choice is used as a number, e.g. "50"
            // gives 50.
            try
            {
                //每页显示笔数
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                string sql = SQLDataString();
                // Null means date validation failed and a message was already sent to the client.
                if (sql == null) return;
                // SQLDataString has already set a default when stor was empty, so at least " ORDER
                // BY S.CREATE_DATE " is appended.
                sql += stor;


                // Saved before paging so that the export gets every matching row in the same
                // order.
                toExcelSQL = sql;

                TotalRecordCount = 0;

                DataTable dt = rpsManage.QueryLikeCondition(sql, pageIndex, pageSize, out TotalRecordCount);
                // Ceiling division, e.g. 25 rows with page size 10: 25 % 10 = 5, so 25 / 10 + 1 =
                // 3 pages; 0 rows gives 0 pages.
                TotalPageCount = (TotalRecordCount % pageSize == 0) ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1;
                // The pager is bound even when the result is empty.
                ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);

                if (dt != null && dt.Rows.Count > 0)
                {
                    // This cached table is what gvData_PageIndexChanging binds, without querying
                    // again.
                    Session["WarehouseSendLVReportMaster:gvData"] = dt;
                    gvData.DataSource = dt;
                    gvData.DataBind();
                    // getTotalCount runs a separate SUM over all matching rows, not just the
                    // current page, and formats it with thousands separators.
                    lblQuantity.Text = string.Format("{0:#,##0}", getTotalCount());

                }
                else
                {
                    lblQuantity.Text = "0";
                }
            }
            catch (Exception ex)
            {
                // Any error in building or running the query is shown to the client as an AJAX
                // error message.
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }

        private string SQLDataString()
        {
            

            // A date made only of quotes or spaces counts as empty.
            if (txtQueryDate.Text.Trim().Replace("'", "").Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Attention, Message.MustInput, lblDate.Text);
                return null;
            }
            try
            {
                // The parse only checks that the text is a date; the parsed value is discarded and
                // the raw text goes into the condition.
                DateTime.Parse(txtQueryDate.Text);
            }
            catch (Exception)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Attention, Message.FormatError, lblDate.Text);
                return null;
            }
            // The query joins each lot to its package label through LOT_1, that label to its
            // shipping label, and the lot to its VCM label. SHIFT compares hour strings: "08"
            // through "19" give the day shift and anything else the night shift, e.g. 07:30 gives
            // "07", which is not > "07", so night shift.
            string sql = string.Empty;
            //取出数据
            sql = @"SELECT S.CREATE_DATE CREATE_DATE,
                        TO_CHAR(S.BASE_DATE,'YYYY-MM-DD') BASE_DATE,
                        V.SHIFT SHIFTCODE,
                        S.SHIP_LV_LABLE_NO_BARCODE SHIPCODE,
                        (CASE WHEN (TO_CHAR(S.CREATE_DATE,'HH24')>'07' AND TO_CHAR(S.CREATE_DATE,'HH24')<'20') THEN '日班' ELSE '夜班' END) SHIFT,
                        H.LOT_1 INNERBOX ,
                        P.PARTNO_CATEGORY_NO PRODUCT,
                        P.CUSTOMER CUSTOMER,
                        P.DRAMERIA_PN GSEOPN,
                        P.CUST_PN CUSTPN,
                        H.LOT BOX_NO,
                        H.QUANTITY QUANTITY,
                        V.REMARK REMARK
                    FROM WP_LOT H JOIN ZZ_PROD_PKG_LV_LABLE P 
                    ON H.LOT_1=P.PROD_PKG_LV_LABLE_NO_BARCODE
                    JOIN ZZ_SHIP_LV_LABEL S ON S.SHIP_LV_LABLE_NO=P.PROD_SHIP_LV_LABEL_NO
                    JOIN ZZ_VCM_LABLE V ON H.LOT=V.VCM_LABLE_NO
                ";

            // The base SELECT contains no "WHERE", so the condition's leading WHERE is kept; if
            // the base text had one, every WHERE in the condition would become AND.
            string strWhere = getSqlCondition();
            if (sql.IndexOf("WHERE") > 0)
            {
                strWhere = strWhere.Replace("WHERE", "AND");
            }
            sql += strWhere;

            //查询条件
            
            if (stor == ""||stor==null)
                stor = " ORDER BY S.CREATE_DATE ";//预设排序

            // Along with the SQL, this method sets stor as a side effect when no sort has been
            // chosen.
            return sql;
        }

        /// <summary>
        /// The first filter added opens with WHERE and each later one with AND, decided by whether
        /// the builder is still empty. For example, product plus date gives " WHERE
        /// P.PARTNO_CATEGORY_NO ='X' " and then " AND S.BASE_DATE = ...".
        /// </summary>
        private string getSqlCondition()
        {
            StringBuilder strCondition = new System.Text.StringBuilder();

            //产品
            if (!string.IsNullOrEmpty(ddlProduct.SelectedValue.Trim()))
            {
                // Matches on the item's text, the category number, because the dropdown's value is
                // the category SID.
                string parno_category_no = ddlProduct.SelectedItem.Text.Trim().Replace("'", "''");
                strCondition.AppendFormat(@" {0} P.PARTNO_CATEGORY_NO ='{1}' " + Environment.NewLine, strCondition.Length > 0 ? "AND" : "WHERE", parno_category_no);
            }
            //客户
            if (!string.IsNullOrEmpty(ddlCustomer.SelectedValue.Trim()))
            {
                // Dropdown values are matched exactly, with quotes doubled.
                string customer = ddlCustomer.SelectedValue.Trim().Replace("'", "''");
                strCondition.AppendFormat(@" {0} P.CUSTOMER ='{1}' " + Environment.NewLine, strCondition.Length > 0 ? "AND" : "WHERE", customer);
            }
            //GSEOPN
            if (!string.IsNullOrEmpty(ddlGSEOPN.SelectedValue.Trim()))
            {
                string gseopn = ddlGSEOPN.SelectedValue.Trim().Replace("'", "''");
                strCondition.AppendFormat(@" {0} P.DRAMERIA_PN ='{1}' " + Environment.NewLine, strCondition.Length > 0 ? "AND" : "WHERE", gseopn);
            }
            //班组
            if (!string.IsNullOrEmpty(txtTeam.Text.Trim()))
            {
                // Text-box filters are upper-cased with quotes removed and matched as a prefix,
                // e.g. "ab" becomes LIKE 'AB%'.
                string team = txtTeam.Text.Trim().ToUpper().Replace("'", "");
                strCondition.AppendFormat(@" {0} V.SHIFT LIKE '{1}%' " + Environment.NewLine, strCondition.Length > 0 ? "AND" : "WHERE", team);
            }
            //客户PN
            if (!string.IsNullOrEmpty(txtCustomerPN.Text.Trim()))
            {
                string customerpn = txtCustomerPN.Text.Trim().ToUpper().Replace("'", "");
                strCondition.AppendFormat(@" {0} P.CUST_PN LIKE '{1}%' " + Environment.NewLine, strCondition.Length > 0 ? "AND" : "WHERE", customerpn);
            }
            //出货LABEL
            if (!string.IsNullOrEmpty(txtShipCode.Text.Trim()))
            {
                string shipcode = txtShipCode.Text.Trim().ToUpper().Replace("'", "");
                strCondition.AppendFormat(@" {0} S.SHIP_LV_LABLE_NO_BARCODE LIKE '{1}%' " + Environment.NewLine, strCondition.Length > 0 ? "AND" : "WHERE", shipcode);
            }
            //外箱条码
            if (!string.IsNullOrEmpty(txtInnerBox.Text.Trim()))
            {
                string innerBox = txtInnerBox.Text.Trim().ToUpper().Replace("'", "");
                strCondition.AppendFormat(@" {0} H.LOT_1 LIKE '{1}%' " + Environment.NewLine, strCondition.Length > 0 ? "AND" : "WHERE", innerBox);
            }
            //批号
            if (!string.IsNullOrEmpty(txtBoxNO.Text.Trim()))
            {
                string boxNO = txtBoxNO.Text.Trim().ToUpper().Replace("'", "");
                strCondition.AppendFormat(@" {0} H.LOT LIKE '{1}%' " + Environment.NewLine, strCondition.Length > 0 ? "AND" : "WHERE", boxNO);
            }
            //日期
            if (txtQueryDate.Text != string.Empty&&txtQueryDate.Text != null)
            {
                // The date text is inserted as typed; SQLDataString has already checked it is
                // present and parses.
                strCondition.AppendFormat(@" {0} S.BASE_DATE = TO_DATE('{1}','YYYY-MM-DD') " + Environment.NewLine, strCondition.Length > 0 ? "AND" : "WHERE", txtQueryDate.Text);
            }

            return strCondition.ToString();
        }

        /// <summary>
        /// 点击分页日期
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Rebinds the table cached by the last QueryData, so new filters have no effect until
            // a query is run again.
            gvData.PageIndex = e.NewPageIndex;//GridView内容页面变动
            gvData.DataSource = (DataTable)Session["WarehouseSendLVReportMaster:gvData"];
            gvData.DataBind();
        }

        /// <summary>
        /// 重新构造gvData,为了显示gvData的分页
        /// </summary>
        private void onDataTableMovePaged()
        {
            try
            {
                // Re-runs the query at the page index the pager control reports.
                this.QueryData(ucPaging.PageIndex);

            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(this.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// 事件-gvData-每一列表项被初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                DataControlRowType drt = e.Row.RowType;
                if (drt == DataControlRowType.DataRow)
                {
                    // The hover handlers call the client functions SetNewStyle and SetOldStyle.
                    e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                    e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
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
            {//判断是否为数据行
                // Saves the row's current background in the client variable aa on hover and
                // restores it on mouseout.
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
            }
        }

        /// <summary>
        /// 导出Excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            // Export needs a query from an earlier QueryData call in this view state.
            if (toExcelSQL == "" || toExcelSQL == null)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Attention, "没有数据可导出", "");
                return;
            }
            try
            {
                string message = "";
                GridView toexcelGridView = this.gvData;
                // Paging is turned off so that every row is bound and written to the file.
                toexcelGridView.AllowPaging = false;
                // Runs the saved SQL, sort included, without paging.
                DataTable toExcelTable = rpsManage.ABClearInOutQueryData(toExcelSQL);
                if (toExcelTable.Rows.Count==0)
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Attention, "没有数据可导出", "");
                    return;
                }
                toexcelGridView.DataSource = toExcelTable;
                toexcelGridView.DataBind();

                // The failure text returned in message is not shown; only the generic fail text
                // is.
                if (ExcelUtil.SaveToExcel(fileName, toexcelGridView, Response, out message))
                    WriteClientMessageForAjax(Master.Page, MessageType.Attention, SelteRiaFace.ExportSuccess);
                else
                    WriteClientMessageForAjax(Master.Page, MessageType.Attention, SelteRiaFace.ExportFail);
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Deletes the files in dir whose full path contains userID. Entries that are not files,
        /// such as subdirectories, are skipped, and any IO error is rethrown to the caller.
        /// </summary>
        private static void DeleteFolder(string dir, string userID)
        {
            try
            {
                //删除原文件夹
                string[] strNames = Directory.GetFileSystemEntries(dir);
                for (int i = 0; i < strNames.Length; i++)
                {
                    string path = strNames[i];
                    #region 条件判断
                    //不是本人文件，无法删除
                    if (!path.Contains(userID))
                        continue;
                    #endregion

                    if (File.Exists(path))
                    {
                        FileInfo fileInfo = new FileInfo(path);
                        if (fileInfo.Attributes.ToString().IndexOf("Readonly") != 1)
                        {
                            // Resets attributes to Normal when the condition holds, before the
                            // delete.
                            fileInfo.Attributes = FileAttributes.Normal;
                        }
                        File.Delete(path);

                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// 分页下拉单
        /// </summary>
        protected void ddltopN_SelectedIndexChanged()
        {
            // With "*" the grid's page size is left unchanged, and QueryData then uses 10.
            if (ddltopN.SelectedValue != "*")
            {
                // gvData.PageSize affects the GridView's built-in paging; pageSize feeds the
                // database paging.
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                pageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }
            this.QueryData(0);
            gvData.Focus();
        }

        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {

            //判断用户按得是哪一列
            string sortExpression = e.SortExpression;
            string sortDirection = "ASC";
            // Clicking the same column again flips ASC to DESC and back; a different column always
            // starts at ASC.
            if (sortExpression == gvData.Attributes["SortExpression"])
            {
                // Direction is always set together with SortExpression below, so it is present
                // whenever the expressions match.
                sortDirection = gvData.Attributes["SortDirection"].ToString() == sortDirection ? "DESC" : "ASC";
            }
            //将列名和排序顺序绑定在Attributes中
            gvData.Attributes["SortExpression"] = sortExpression;
            gvData.Attributes["SortDirection"] = sortDirection;

            //重新绑定数据
            BindgvData();
        }

        private void BindgvData()
        {
            string sortExpression = gvData.Attributes["SortExpression"];
            string sortDirection = gvData.Attributes["SortDirection"];

            if (!(string.IsNullOrEmpty(sortExpression) || string.IsNullOrEmpty(sortDirection)))
            {
                // Stored in ViewState, so later paging, queries and export keep this order until
                // another column is sorted.
                stor = " ORDER BY " + string.Format("{0} {1}", sortExpression, sortDirection);
            }
            // Stays on the pager's current page rather than going back to the first one.
            QueryData(ucPaging.PageIndex);
        }

        //查询记录
        private DataTable getResult(string sql)
        {
            
            return DBlayer.ExecuteQuery(sql);
        }

        //查询记录数量
        private int getTotalCount()
        {
            string sql = string.Empty;
            int count = 0;

            // Same joins and filters as the report query, with no sort; NVL makes the sum 0 when
            // nothing matches.
            sql += @"SELECT 
                        NVL(SUM(H.QUANTITY),0) QUANTITY
                    FROM WP_LOT H JOIN ZZ_PROD_PKG_LV_LABLE P 
                    ON H.LOT_1=P.PROD_PKG_LV_LABLE_NO_BARCODE
                    JOIN ZZ_SHIP_LV_LABEL S ON S.SHIP_LV_LABLE_NO=P.PROD_SHIP_LV_LABEL_NO
                    JOIN ZZ_VCM_LABLE V ON H.LOT=V.VCM_LABLE_NO ";

            string strWhere = getSqlCondition();
            if (sql.IndexOf("WHERE") > 0)
            {
                strWhere = strWhere.Replace("WHERE", "AND");
            }
            sql += strWhere;

            DataTable dt = getResult(sql);
            if (dt != null && dt.Rows.Count > 0)
            {
                // Throws if the sum exceeds int range; QueryData's catch then shows the error.
                count = int.Parse(dt.Rows[0]["QUANTITY"].ToString());
            }

            return count;
        }

        private void BindProduct()
        {
            try
            {
                // Cleared first so a repeat call does not add duplicate items.
                ddlProduct.Items.Clear();
                string sql = @" SELECT PARTNO_CATEGORY_SID,PARTNO_CATEGORY_NO,PARTNO_CATEGORY_NAME FROM ZZ_PARTNO_CATEGORY ";
                DataTable dt = DBlayer.ExecuteQuery(sql);
                if (dt != null && dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        ListItem li = new ListItem();
                        li.Text = dt.Rows[i]["PARTNO_CATEGORY_NO"].ToString();
                        li.Value = dt.Rows[i]["PARTNO_CATEGORY_SID"].ToString();
                        ddlProduct.Items.Add(li);
                    }
                }
                // The blank first item has value "", which getSqlCondition treats as no product
                // filter.
                ddlProduct.Items.Insert(0, new ListItem("", ""));

                //默认选第一个
                ddlProduct.SelectedIndex = 0;

                // Called directly because setting SelectedIndex in code does not raise the change
                // event.
                ddlProduct_SelectedIndexChanged(ddlProduct, null);
            }
            catch (Exception ex)
            {
                WriteClientMessage(this.Page, MessageType.Error, ex.Message);
            }
        }

        protected void ddlProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ddlCustomer.Items.Clear();
                // "WHERE 1=1" lets the product condition be appended with AND in every case.
                string sql = @" SELECT DISTINCT CUSTOMERS FROM ZZ_PARTNO_CATEGORY_PD_PAG WHERE 1=1";
                if (!string.IsNullOrEmpty(ddlProduct.SelectedValue.Trim()))
                {
                    sql += " AND PARTNO_CATEGORY_SID ='" + ddlProduct.SelectedValue.Trim().Replace("'", "''") + "'";
                }

                DataTable dt = DBlayer.ExecuteQuery(sql);
                if (dt != null && dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        ListItem li = new ListItem();
                        li.Text = dt.Rows[i]["CUSTOMERS"].ToString();
                        li.Value = dt.Rows[i]["CUSTOMERS"].ToString();
                        ddlCustomer.Items.Add(li);
                    }
                }
                ddlCustomer.Items.Insert(0, new ListItem("", ""));


                // Refreshes the part-number list for the new customer choices.
                ddlCustomer_SelectedIndexChanged(null, null);
            }
            catch (Exception ex)
            {
                WriteClientMessage(this.Page, MessageType.Error, ex.Message);
            }
        }
        private void SelectCustomer()
        {
            try
            {
                string sql = @"SELECT DRAMERIA_PARTNO
                           FROM ZZ_PARTNO_CATEGORY_CUSTPN
                           WHERE  TYPE='VCM'";
                // Product and customer selections each narrow the part-number list when they are
                // not blank.
                if (ddlProduct.SelectedValue.Trim() != null && ddlProduct.SelectedValue.Trim() != string.Empty)
                {
                    sql += "AND PARTNO_CATEGORY_SID ='" + ddlProduct.SelectedValue.Trim().Replace("'", "''") + "'";
                }
                if (ddlCustomer.SelectedValue.Trim() != null && ddlCustomer.SelectedValue.Trim() != string.Empty)
                {
                    sql += "AND CUSTOMERS ='" + ddlCustomer.SelectedValue.Trim().Replace("'", "''") + "'";
                }
                sql += " ORDER BY CUSTOMERS ";

                DataTable dt = DBlayer.ExecuteQuery(sql);
                // With no matching part numbers the list is emptied, with no blank item, and the
                // error names the product and customer labels.
                if (dt == null || dt.Rows.Count == 0)
                {
                    ddlGSEOPN.Items.Clear();
                    throw new Exception(lblProduct.Text + lblCustomer.Text + "找不到");
                }
                ddlGSEOPN.Items.Clear();
                ddlGSEOPN.DataSource = dt;
                ddlGSEOPN.DataTextField = "DRAMERIA_PARTNO";
                ddlGSEOPN.DataValueField = "DRAMERIA_PARTNO";
                ddlGSEOPN.DataBind();
                // The blank first item means no part-number filter.
                ddlGSEOPN.Items.Insert(0, new ListItem("", ""));
            }
            catch (Exception ex)
            {
                WriteClientMessage(this.Page, MessageType.Error, ex.Message);
            }

        }

        /* ==============================================
		 * 功能:     客户change
		 * ==============================================*/
        protected void ddlCustomer_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The change event and the product cascade both reach SelectCustomer through this
                // handler.
                SelectCustomer();
            }
            catch (Exception ex)
            {
                WriteClientMessage(this.Page, MessageType.Error, ex.Message);
            }
        }












    }
}
