/*
 * Backs a report page that searches ZZ_VCM_TO_Q_SUMMARY by lot or FQC number, work order, product,
 * customer, GSEOPN, shift code, date and work shift, shows the results in a paged grid and exports
 * them to Excel. On first load Page_Load fills the product, customer and GSEOPN lists from lookup
 * tables. Later AJAX events from the update panel are routed by each control's CallbackArgument
 * attribute, and most of them end in QueryData. QueryData builds the SQL with SQLDataString and
 * getSqlCondition, then appends the ORDER BY held in ViewState. It saves the finished statement so
 * export can reuse it, and sorting rewrites that ORDER BY and runs the query again.
 */
using System;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.IO;
using Fenreno.BLL;
using System.Globalization;
using Syncfusion.Web.UI.WebControls.Shared;

namespace SelteRia.Report_AssemblyLV
{
    public partial class AssemblyLVtoQReportMaster : Fenreno.BLL.PageBase
    {
        #region [变量定义]

        /// <summary>
        /// Default only: QueryData resets it from ddltopN on every query, and "*" maps back to 10.
        /// </summary>
        private int pageSize = 10;//定义查询数据初始每页显示的数量

        /// <summary>
        /// Page fields are rebuilt on each request, so this is replaced from Session only on the
        /// first load and holds "Admin" again on every postback.
        /// </summary>
        string userID = "Admin";
        /// <summary>
        /// File name handed to ExcelUtil.SaveToExcel for the download.
        /// </summary>
        private string fileName = "AssemblyLVtoQReport.xls";

        /// <summary>
        /// Supplies the paged grid query (QueryLikeCondition) and the unpaged export query
        /// (ABClearInOutQueryData).
        /// </summary>
        Fenreno.BLL.RpsManage rpsManage = new Fenreno.BLL.RpsManage();
        /// <summary>
        /// Runs the plain lookups for the dropdowns and the quantity total.
        /// </summary>
        FenrenoExtendion.Common.DataBaseLayer DBlayer = new FenrenoExtendion.Common.DataBaseLayer();
        //declare private variable for paging control usage
        private int TotalPageCount;
        /// <summary>
        /// Both page counts are recomputed by every QueryData call and only passed to the paging
        /// control; nothing keeps them between requests.
        /// </summary>
        private int TotalRecordCount;

        private string stor
        {
            // ORDER BY clause kept in ViewState so it survives postbacks. SQLDataString fills in
            // the default " ORDER BY CREATE_DATE" when it is empty, and BindgvData replaces it
            // with the column chosen for sorting.
            get { return (string)this.ViewState["Query:stor_VIEW"]; }
            set { this.ViewState["Query:stor_VIEW"] = value; }
        }

        //导出Excel的SQL
        private string toExcelSQL
        {
            // Set by QueryData to the full statement, ORDER BY included; export refuses to run
            // while it is empty, so a query must run first.
            get { return (string)this.ViewState["Query:toExcelSQL"]; }
            set { this.ViewState["Query:toExcelSQL"] = value; }
        }

        #endregion

        #region [页面加载]
        /// <summary>
        /// The grid headers are set on every request, postbacks included, because the two query
        /// shapes label their first and count columns differently.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            /* 使用当前登录人权限,并确定页面功能项,页面缺一不可 */
            base.checkUserPermission("AssemblyLVtoQReportMaster.aspx");

            //界面加载标题
            lblFunctionTitle.Text = "AS-06 L+V成品送Q明细查询";

            string queryType = rbtnQueryType.SelectedValue.Trim();

            // An empty selection takes the FQC headers here, while SQLDataString builds the FQC
            // query only for exactly "F".
            if(queryType != "F"&& !string.IsNullOrEmpty(queryType))
            {
                gvData.Columns[0].HeaderText = "盘号";
                gvData.Columns[6].HeaderText = "送Q次数";
            }
            else
            {
                gvData.Columns[0].HeaderText = "FQC单号";
                gvData.Columns[6].HeaderText = "送Q盘数";
            }

            if (!IsPostBack)
            {
                // ToString throws a NullReferenceException if the session has no "UserID" entry.
                userID = Session["UserID"].ToString();

                // WebControl attributes are stored in view state, so tagging the controls once on
                // the first load keeps the tags available for dispatch on later AJAX postbacks.
                SetControlsCallbackArgument();
                // BindCustomer and BindGSEOPN throw when their lookup returns no rows, and nothing
                // in Page_Load catches that.
                BindProduct();
                BindCustomer();
                BindGSEOPN();
                // Where the current culture's date separator is '-', the "/" in the format yields
                // dashes, and Replace turns them back into slashes.
                this.txtQueryDate.Text=DateTime.Now.ToString("yyyy/MM/dd").Replace('-','/');
            }

        }

        private void SetControlsCallbackArgument()
        {
            // Each control carries its own ID as CallbackArgument, which UpdatePanel1_AJAXRefresh
            // reads to tell which control raised the event.
            ImgBtnQuery.Attributes.Add("CallbackArgument", ImgBtnQuery.ID);
            ddltopN.Attributes.Add("CallbackArgument", ddltopN.ID);
            ImgBtnQuery.Attributes.Add("CallbackArgument", ImgBtnQuery.ID);
            ucPaging.Attributes.Add("CallbackArgument", ucPaging.ID);
            rbtnQueryType.Attributes.Add("CallbackArgument",rbtnQueryType.ID);
            txtQueryDate.Attributes.Add("CallbackArgument", txtQueryDate.ID);
            txtWO.Attributes.Add("CallbackArgument", txtWO.ID);
            ddlProduct.Attributes.Add("CallbackArgument", ddlProduct.ID);
            ddlCustomer.Attributes.Add("CallbackArgument", ddlCustomer.ID);
            ddlGSEOPN.Attributes.Add("CallbackArgument", ddlGSEOPN.ID);
            txtTeam.Attributes.Add("CallbackArgument",txtTeam.ID);
            ddlWorkType.Attributes.Add("CallbackArgument", ddlWorkType.ID);
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", ImgBtn_Hide_show.ID);
        }
        #endregion


        #region [UpdatePanel触发事件]
        //UpdatePanel触发事件
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl wbc = null;
            // The paging user control is matched by its runtime type name because it is not a
            // WebControl, so the cast below would fail for it.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")//对分页控件操作
            {
                onDataTableMovePaged();
            }
            else
            {
                // Senders whose argument has no case below, such as txtWO or ddlProduct, fall
                // through without any action.
                wbc = (WebControl)sender;
                string argument = wbc.Attributes["CallbackArgument"];

                switch (argument)
                {
                    case "ImgBtnQuery":  //查询
                        // A new search always starts from the first page.
                        QueryData(0);
                        break;
                    case "ddltopN":  //调整查询条数
                        ddltopN_SelectedIndexChanged();
                        break;
                    // Page changes never reach this case, because the type check above already
                    // routes them to onDataTableMovePaged.
                    case "ucPaging":  //当分页控件的文本框修改页码变化的时候
                        break;
                    case"ImgBtn_Hide_show":
                        base.ShowOrHide();
                        break;
                }
            }
        }
        #endregion
       
        #region [Query Datagrid Data]

        protected void QueryData(int pageIndex)
        {
            try
            {
                // A non-numeric value would throw a FormatException, which the catch below turns
                // into a client message.
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);

                string sqlString = SQLDataString();

                // Null means date validation failed, and SQLDataString has already shown the
                // warning.
                if (sqlString == null) return;
                // stor must be appended only after SQLDataString returns, since that call is what
                // sets the default ORDER BY when none exists.
                sqlString = sqlString + stor;
               

                // Kept with its filters and ordering so the export reproduces exactly what the
                // grid shows.
                toExcelSQL = sqlString;
                TotalRecordCount = 0;
                //query data       

                DataTable dt = rpsManage.QueryLikeCondition(sqlString,pageIndex,pageSize, out TotalRecordCount);

                #region [设定计算PageCount]
                // Ceiling division: 25 records at 10 per page gives 25 % 10 = 5, so 25 / 10 + 1 =
                // 3 pages. 20 records gives 2 pages, and 0 records gives 0 pages.
                TotalPageCount = TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1;
                #endregion

                #region //将DataTable赋值给GridView，显示数据
                //------------------
                //Bind DataGridView
                //------------------
                ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);

                // Session and the grid are updated only when rows come back; on an empty result
                // the previous table stays in Session.
                if (dt != null && dt.Rows.Count > 0)
                {
                    //存储当前的DataTable到Session
                    Session["AssemblyLVtoQReport:gvData"] = dt; //设置Session存储空间，方便换页最数据进行处理
                    gvData.DataSource = dt;
                    gvData.DataBind();

                    // Shows the summed LVTOQQTY over the whole filter from a separate query, not
                    // the row count of the current page.
                    lblCount.Text = getTotalCount().ToString();
                }
                else
                {
                    lblCount.Text = "0";
                }
                #endregion

            }
            catch (Exception ex)
            {
                // Errors are reported to the browser instead of propagating out of the AJAX event.
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }  
        }

        //组织查询的语句
        private string SQLDataString()
        {
            string queryType = rbtnQueryType.SelectedValue.Trim();

            // Quotes are stripped before the length check, so text made only of quotes counts as
            // empty.
            if (txtQueryDate.Text.Trim().Replace("'", "").Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Warning, Resources.Message.MustInput, this.lblQueryDate.Text);
                return null;
            }
            try
            {
                // Parsed only to validate the text and the result is discarded; getSqlCondition
                // parses it again with Convert.ToDateTime.
                DateTime.Parse(this.txtQueryDate.Text);
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Warning, Resources.Message.FormatError, this.lblQueryDate.Text);
                return null;
            }

            //---下面是查询的SQL语句-----------------------------
            string strSql = string.Empty;

            if(queryType == "F")
            {
                // Groups by FQC number, aliased LOT so both query shapes expose the same column.
                // COUNT gives the number of summary rows and SUM the quantity per group. SHIFT
                // compares zero-padded hour text: 07:59 gives '07', which is not above '07', so
                // 夜班. 19:30 gives '19', so 日班, and 20:00 gives 夜班. This matches the 08:00–20:00
                // window used in getSqlCondition.
                strSql = @"SELECT QC_NO LOT,
                            WO,
                            PRODUCT,
                            GSEOPN,
                            CUSTOMER,
                            SHIFTCODE,
                            COUNT(LOT) LVTOQCOUNT,
                            SUM(LVTOQQTY) LVTOQQTY,
                            (CASE WHEN (TO_CHAR(CREATE_DATE,'HH24')>'07' AND TO_CHAR(CREATE_DATE,'HH24')<'20') THEN '日班' ELSE '夜班' END) SHIFT,
                            CREATE_DATE 
                        FROM ZZ_VCM_TO_Q_SUMMARY ";
            }
            else
            {
                // Keeps LOT and LVTOQQTY as grouping columns, so each row is one lot and quantity,
                // and COUNT tallies the summary rows in that group.
                strSql = @"SELECT LOT,
                            WO,
                            PRODUCT,
                            GSEOPN,
                            CUSTOMER,
                            SHIFTCODE,
                            LVTOQQTY,
                            COUNT(LOT) LVTOQCOUNT,
                            (CASE WHEN (TO_CHAR(CREATE_DATE,'HH24')>'07' AND TO_CHAR(CREATE_DATE,'HH24')<'20') THEN '日班' ELSE '夜班' END) SHIFT,
                            CREATE_DATE
                        FROM ZZ_VCM_TO_Q_SUMMARY ";
            }

            // The condition sits between FROM and GROUP BY; getSqlCondition starts its first
            // clause with WHERE, or returns an empty string when no filter is set.
            strSql = strSql + getSqlCondition();

            if (queryType == "F")
            {
                // GROUP BY repeats every non-aggregated column, including the CASE expression.
                // CREATE_DATE is part of it, so rows with different timestamps stay separate.
                strSql = strSql + Environment.NewLine + "GROUP BY QC_NO,WO,PRODUCT,GSEOPN,CUSTOMER,SHIFTCODE,(CASE WHEN (TO_CHAR(CREATE_DATE,'HH24')>'07' AND TO_CHAR(CREATE_DATE,'HH24')<'20') THEN '日班' ELSE '夜班' END),CREATE_DATE";
            }
            else
            {
                strSql = strSql + Environment.NewLine + "GROUP BY LOT,WO,PRODUCT,GSEOPN,CUSTOMER,SHIFTCODE,LVTOQQTY,(CASE WHEN (TO_CHAR(CREATE_DATE,'HH24')>'07' AND TO_CHAR(CREATE_DATE,'HH24')<'20') THEN '日班' ELSE '夜班' END),CREATE_DATE";
            }           

            // Only the ViewState value is set here; the clause itself is appended by QueryData.
            if (stor == "" || stor == null) stor = " ORDER BY CREATE_DATE";

            return strSql;
        }

        // 在GridView分页的时间
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            //设置当前页的索引
            gvData.PageIndex = e.NewPageIndex;

            //绑定到当前页的条目中
            gvData.DataSource = Session["AssemblyLVtoQReport:gvData"] as DataTable;
            // The Session table holds only the rows the last QueryData call fetched.
            gvData.DataBind();
        }


        private void onDataTableMovePaged()
        {
            try
            {
                // The paging control's current index is passed straight to QueryData, which runs
                // the whole search again for that page.
                int NewPageIndex = ucPaging.PageIndex;
                QueryData(NewPageIndex);
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(this.Page, MessageType.Error, ex.Message);
            }
        }

        #endregion

        #region  [GridView RowCreate Event]
        //Grid RowShow Event
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                switch (e.Row.RowType)
                {
                    case DataControlRowType.DataRow:
                        {
                            // RowDataBound runs after this during DataBind and sets the same two
                            // attribute names, replacing these values on bound rows.
                            e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                            e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");

                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                WriteClientMessage(Page, MessageType.Error, ex.Message);
            }
        }

        protected void gvData_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Saves the row's colour in the page-level script variable aa before highlighting,
                // so mouseout can restore it.
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
            }
        }

        #endregion

        #region [导出Excel按钮]
        /// <summary>
        ///键导出Excel按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ImgBtnExportToExcel(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            //两语句表示必须先执行查询动作才能导出
            if (toExcelSQL == "" || toExcelSQL == null)
            {
                // Without a saved statement there is nothing to export, so the user must run a
                // query first.
                WriteClientMessageForAjax(Master.Page, MessageType.Warning, "没有数据可导出", "");
                return;
            }
            string info = "";
            try
            {
                GridView dataGrid = this.gvData;
                // Paging is switched off so the whole result set renders into the exported grid.
                dataGrid.AllowPaging = false;
                // Runs the saved statement without paging, with the same filters and ORDER BY as
                // the grid.
                DataTable dt = rpsManage.ABClearInOutQueryData(toExcelSQL);

                if (dt.Rows.Count == 0)
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Warning, "没有数据可导出", "");
                    return;
                }

                dataGrid.DataSource = dt;
                dataGrid.DataBind();

                //大批量导出方式
                if (ExcelUtil.SaveToExcel(fileName, dataGrid, Response, out info))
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
       
        private static void DeleteFolder(string dir, string userID)
        {
            try
            {
                // Directory entries are listed too, but they fail File.Exists and are skipped.
                string[] list = Directory.GetFileSystemEntries(dir);
                for (int j = 0; j < list.Length; j++)
                {
                    string filePath = list[j];
                    // Only entries whose full path contains the given userID are deleted.
                    if (!filePath.Contains(userID)) continue;
                    if (File.Exists(filePath))
                    {
                        FileInfo fileInfo = new FileInfo(filePath);
                        if (fileInfo.Attributes.ToString().IndexOf("Readonly") != 1)
                        {
                            // Attributes are reset to Normal before deletion, since File.Delete
                            // fails on a read-only file.
                            fileInfo.Attributes = FileAttributes.Normal;
                        }
                        File.Delete(filePath);
                    }
                }
            }
            catch (Exception)
            {
                // Rethrows with the original stack, so any IO error reaches the caller.
                throw;
            };
        }

        #endregion

        #region [调整PageSize=ddltopN.SelectedValue]
        /// <summary>
        /// 调整PageSize
        /// </summary>
        protected void ddltopN_SelectedIndexChanged()
        {
            //调整PageSize
            if (ddltopN.SelectedValue != "*")
            {
                // With "*" the sizes are left alone here, but QueryData still maps "*" to 10.
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                pageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }
            //重查并且绑定
            QueryData(0);
            // Moves focus to the grid after the rebind.
            gvData.Focus(); //防止翻页
        }
        #endregion

        #region [gvData_Soting datagird 排序]
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string strFieldName = e.SortExpression;
            //设置排序方式为"升序"
            string sortDirection = "ASC";
            // Clicking the same column again flips the direction, while a new column starts at
            // ASC. SortDirection is always written together with SortExpression below, so a
            // direction exists whenever the expression matches.
            if (strFieldName == gvData.Attributes["SortExpression"])
            {
                //排序方式转换，如："ASC" => "DESC" ，反之 。
                sortDirection = gvData.Attributes["SortDirection"].ToString() == sortDirection ? "DESC" : "ASC"; //转换成大写
            }
            gvData.Attributes["SortExpression"] = strFieldName;
            gvData.Attributes["SortDirection"] = sortDirection;
            BindgvData();
        }

        private void BindgvData()
        {         
            string SortExpression = gvData.Attributes["SortExpression"];
            string SortDirection = gvData.Attributes["SortDirection"];

            DataTable dt = (DataTable)Session["AssemblyLVtoQReport:gvData"];

            // A column enters the ORDER BY only if it matches a grid column's SortExpression and
            // the direction is ASC or DESC; otherwise stor keeps its previous clause.
            if (!(string.IsNullOrEmpty(SortExpression) || string.IsNullOrEmpty(SortDirection))
                && IsSortableColumn(SortExpression)
                && (SortDirection == "ASC" || SortDirection == "DESC"))
            {
                stor = " ORDER BY " + string.Format("{0} {1}", SortExpression, SortDirection);
            }
            // Runs the query again on the current page, so the new ORDER BY applies across the
            // whole result and not just the cached rows.
            QueryData(ucPaging.PageIndex); //通过查询SQL的变化来保证查询的是前台转化之后的SQL，然后获取SQL
        }

        private bool IsSortableColumn(string expression)
        {
            foreach (DataControlField column in gvData.Columns)
            {
                // Exact, case-sensitive comparison with each column's SortExpression.
                if (!string.IsNullOrEmpty(column.SortExpression) && column.SortExpression == expression)
                    return true;
            }
            return false;
        }


        #endregion
        #region [绑定product]
        private void BindProduct()
        {
            // Text is PARTNO_CATEGORY_NO and value is the SID. BindCustomer and BindGSEOPN filter
            // by the SID, while getSqlCondition filters PRODUCT by the displayed text.
            ddlProduct.Items.Clear();
            var strSql = "SELECT PARTNO_CATEGORY_SID,PARTNO_CATEGORY_NO,PARTNO_CATEGORY_NAME FROM ZZ_PARTNO_CATEGORY";
            var dt = DBlayer.ExecuteQuery(strSql);
            if (dt != null&&dt.Rows.Count!=0)
            { 
                foreach (DataRow dr in dt.Rows)
                {
                    var item = new ListItem();
                    item.Text = dr["PARTNO_CATEGORY_NO"].ToString();
                    item.Value = dr["PARTNO_CATEGORY_SID"].ToString();
                    ddlProduct.Items.Insert(ddlProduct.Items.Count,item);
                }
                // A leading blank item means no product filter; it is added only when the lookup
                // returned rows.
                ddlProduct.Items.Insert(0, new ListItem("", ""));
                ddlProduct.SelectedIndex = 0;
            }
                      
        }
        #endregion
        #region [绑定customer]

        private void BindCustomer(string product = null)
        {
            // WHERE 1=1 lets the optional product condition be appended with AND, and doubled
            // quotes keep the literal intact.
            var strSql = "SELECT DISTINCT customers FROM zz_partno_category_pd_pag WHERE 1=1";
            if (!string.IsNullOrEmpty(product))
                strSql += " AND PARTNO_CATEGORY_SID='" + product.Replace("'", "''") + "'";
            var dt = DBlayer.ExecuteQuery(strSql);
            // An empty lookup clears the list and throws with a message naming the product label,
            // which the caller shows.
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                ddlCustomer.Items.Clear();
                throw new Exception( string.Format(Resources.Message.PleaseSetFieldSource, lblProduct.Text));
            }
            ddlCustomer.Items.Clear();
            ddlCustomer.DataSource = dt;
            ddlCustomer.DataTextField = "customers";
            ddlCustomer.DataValueField = "customers";
            ddlCustomer.DataBind();
            // A blank first entry gives "no customer filter" as the default choice.
            ddlCustomer.Items.Insert(0, new ListItem("", ""));         
        }

        /// <summary>
        /// Only the customer list is rebuilt here; the GSEOPN list keeps its current items.
        /// </summary>
        protected void ddlProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                //替代DBClick事件
                if (!string.IsNullOrEmpty(ddlProduct.SelectedValue.Trim()))
                     BindCustomer(ddlProduct.SelectedValue.Trim());
                else
                    BindCustomer(null);
            }
            catch (Exception ex)
            {
                WriteClientMessage(this.Page, MessageType.Error, ex.Message);
            }
        }
        #endregion
        #region [绑定GSEOPN]

        private void BindGSEOPN(string product = null, string customer = null)
        {
            // Only part numbers of TYPE 'VCM' are offered.
            var strSql = new StringBuilder(@"SELECT DISTINCT GSEO_PARTNO
                              FROM ZZ_PARTNO_CATEGORY_CUSTPN
                             WHERE TYPE='VCM'");
            if (!string.IsNullOrEmpty(product))
                strSql.AppendFormat(" AND PARTNO_CATEGORY_SID='{0}'", product.Replace("'", "''"));
            if (!string.IsNullOrEmpty(customer))
                strSql.AppendFormat(" AND CUSTOMERS='{0}'", customer.Replace("'", "''"));

            var dt = DBlayer.ExecuteQuery(strSql.ToString());
            if (dt == null || dt.Rows.Count == 0)
            {
                ddlGSEOPN.Items.Clear();
                // As in BindCustomer, no rows means the list is cleared and an exception carries
                // the message to the caller.
                throw new Exception( lblProduct.Text+lblCustomer.Text+Resources.Message.NoDataFound);
            }
            ddlGSEOPN.Items.Clear();
            ddlGSEOPN.DataSource = dt;
            ddlGSEOPN.DataTextField = "GSEO_PARTNO";
            ddlGSEOPN.DataValueField = "GSEO_PARTNO";
            ddlGSEOPN.DataBind();
            ddlGSEOPN.Items.Insert(0,new ListItem("",""));
        }

        protected void ddlCustomer_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                //替代DBClick事件
                if (!string.IsNullOrEmpty(ddlCustomer.SelectedValue.Trim()))
                    BindGSEOPN(ddlProduct.SelectedValue.Trim(), ddlCustomer.SelectedValue.Trim());
                else
                    BindGSEOPN();
            }
            catch (Exception ex)
            {
                WriteClientMessage(this.Page, MessageType.Error, ex.Message);
            }

        }
        #endregion

        protected void rbtnQueryType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The label follows the query type, matching the QC_NO or LOT filter in
            // getSqlCondition.
            if (rbtnQueryType.SelectedValue == "F")
                lblLOTNO.Text = "FQC单号";
            else
                this.lblLOTNO.Text = "盘号";
        }

        private int getTotalCount()
        {
            string sqlstr = String.Empty;
            int result = 0;
            // Uses the same WHERE text as the grid but no GROUP BY, so it returns one summed row.
            sqlstr += @"SELECT SUM(A.LVTOQQTY) QUANTITY FROM ZZ_VCM_TO_Q_SUMMARY A ";
            sqlstr += getSqlCondition();
            DataTable dt = DBlayer.ExecuteQuery(sqlstr);
            if (!((dt == null) || (dt.Rows.Count == 0)))
            {               
                    // Called only after the grid query returned rows; an empty or non-integer SUM
                    // text makes int.Parse throw, which QueryData's catch reports.
                    result = int.Parse(dt.Rows[0]["QUANTITY"].ToString());
            }
            return result;
        }
        //查询条件处理
        private string getSqlCondition()
        {
            // Each condition checks strWhere.Length, so the first clause added starts with WHERE
            // and later ones with AND.
            var queryType = rbtnQueryType.SelectedValue.Trim();
            //拼接查询条件
            StringBuilder strWhere = new StringBuilder();
            // Prefix match on QC_NO for "F" and on LOT otherwise, with single quotes removed from
            // the input.
            if (!string.IsNullOrEmpty(txtLOT.Text.Trim().Replace("'", "")))
            {
                if (queryType == "F")
                    strWhere.AppendFormat(" {0} QC_NO LIKE '{1}%'",
                    strWhere.Length > 0 ? "AND" : "WHERE", txtLOT.Text.Trim().Replace("'", ""));
                else
                    strWhere.AppendFormat(" {0} LOT LIKE '{1}%'",
                    strWhere.Length > 0 ? "AND" : "WHERE", txtLOT.Text.Trim().Replace("'", ""));
            }
            if (txtWO.Text.Trim().Replace("'", "") != "")
            {
                strWhere.AppendFormat(" {0} WO LIKE '{1}%'",
                    strWhere.Length > 0 ? "AND" : "WHERE", txtWO.Text.Trim().Replace("'", ""));
            }
            // The check uses the SID value, but the filter compares PRODUCT with the item's text.
            if (ddlProduct.SelectedValue.Trim().Replace("'", "") != "")
            {
                strWhere.AppendFormat(" {0} PRODUCT ='{1}'",
                    strWhere.Length > 0 ? "AND" : "WHERE", ddlProduct.SelectedItem.Text.Trim().Replace("'", ""));
            }
            if (ddlCustomer.SelectedValue.Trim().Replace("'", "") != "")
            {
                strWhere.AppendFormat(" {0} CUSTOMER ='{1}'",
                    strWhere.Length > 0 ? "AND" : "WHERE", ddlCustomer.SelectedValue.Trim().Replace("'", ""));
            }
            if (ddlGSEOPN.SelectedValue.Trim().Replace("'", "") != "")
            {
                strWhere.AppendFormat(" {0} GSEOPN ='{1}'",
                    strWhere.Length > 0 ? "AND" : "WHERE", ddlGSEOPN.SelectedValue.Trim().Replace("'", ""));
            }         
            // Shift code is upper-cased and matched as a prefix.
            if (!string.IsNullOrWhiteSpace(txtTeam.Text))
            {
                strWhere.AppendFormat(" {0}  SHIFTCODE LIKE '{1}%'",
                strWhere.Length > 0 ? "AND" : "WHERE", txtTeam.Text.Trim().ToUpper().Replace("'", ""));
            }
            if (txtQueryDate.Text != "")
            {
                string fromTime=string.Empty;
                string toTime=string.Empty;

                // Converted with the current culture, unlike the invariant formatting used for the
                // SQL literals below.
                DateTime queryDate = Convert.ToDateTime(txtQueryDate.Text);
                string dateToday = queryDate.ToString("yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo);
                string dateYesterday=queryDate.AddDays(-1).ToString("yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo);

                string workType = ddlWorkType.SelectedValue.Trim();

                // For query day D: 日班 covers D 08:00 to D 20:00, 夜班 covers D-1 20:00 to D 08:00,
                // and any other value covers the full 24 hours from D-1 20:00 to D 20:00. Every
                // end bound is exclusive.
                if (workType == "日班")
                {
                    fromTime = dateToday + " 08:00:00";
                    toTime = dateToday + " 20:00:00";
                }
                else if (workType == "夜班")
                {                 
                    fromTime = dateYesterday + " 20:00:00";
                    toTime = dateToday + " 08:00:00";
                }
                else
                {
                    fromTime = dateYesterday + " 20:00:00";
                    toTime = dateToday + " 20:00:00";
                }

                // An empty work-type value adds no date condition at all; the 24-hour window
                // applies only to a non-empty value other than the two shifts.
                if (workType != string.Empty && workType != null)
                {
                    strWhere.AppendFormat(" {0} CREATE_DATE >= TO_DATE('{1}','YYYY-MM-DD HH24:MI:SS') " + Environment.NewLine,
                    strWhere.Length > 0 ? "AND" : "WHERE", fromTime);

                    strWhere.AppendFormat(" {0} CREATE_DATE < TO_DATE('{1}','YYYY-MM-DD HH24:MI:SS')  " + Environment.NewLine,
                    strWhere.Length > 0 ? "AND" : "WHERE", toTime);
                }
            }

            return strWhere.ToString();
        }
    }
}
