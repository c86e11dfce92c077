/*
 * Builds a paged report over ZZ_COATED_RECORD rows whose TYPE is 'Before', with one quantity
 * column per defect reason, filtered by a date-and-hour range, part type, department, lens number,
 * pair and creator. The filter controls feed getSqlCondition, which SQLDataString appends to the
 * detail query. QueryData then adds the ORDER BY kept in stor, saves the whole statement in
 * toExcelSQL and fetches one page. The totals query and the column-hiding query wrap a grouped
 * subquery, so they use getSqlConditionB, which opens with its own WHERE. Sorting rewrites stor
 * and re-queries, export reruns toExcelSQL without paging, and AJAX callbacks are routed through
 * UpdatePanel1_AJAXRefresh by each control's CallbackArgument attribute.
 */
using System;
using System.Data;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenreno.BLL;
using Resources;
using Syncfusion.Web.UI.WebControls.Shared;
using FenrenoExtendion.Common;

namespace SelteRia.Report_Coated
{
    public partial class CoatedBeforeCheckDetailMaster : PageBase
    {
        #region parameter

        //定义每页显示的记录数
        int pageSize = 10;
        //定义用户登录的帐号
        string userID = "Admin";
        //定义Excel的导出文件名
        string fileName = "CoatedBeforeCheckDetailMaster.xls";
        /// <summary>
        /// File name that ImgBtnExportToExcel passes to ExcelUtil.SaveToExcel.
        /// </summary>
        string fileNameForData = "AssemblyMTFFirstMaster.xls";
        //创建管理类实例
        RpsManage rpsManage = new RpsManage();
        //数据库访问类
        DataBaseLayer DBlayer = new DataBaseLayer();
        /// <summary>
        /// Set by QueryData from the returned record count and the page size, then handed to the
        /// pager. Fields like these are not kept between requests, so each query recomputes them.
        /// </summary>
        int TotalPageCount; //总页数
        int TotalRecordCount;//总条数

        /// <summary>
        /// ORDER BY clause appended to every detail query. It lives in ViewState so that a sort
        /// chosen in gvData_Sorting survives later paging and queries. SQLDataString fills in the
        /// hour-based default when it is empty.
        /// </summary>
        string stor
        {
            get { return ViewState["CoatedBeforeCheckDetailMaster:stor_VIEW"] as string; }
            set { ViewState["CoatedBeforeCheckDetailMaster:stor_VIEW"] = value; }
        }

        /// <summary>
        /// Full SQL of the last query that passed validation, with filters and ORDER BY, held in
        /// ViewState so export can rerun it unpaged. It stays null until such a query has run.
        /// </summary>
        string toExcelSQL
        {
            get { return ViewState["CoatedBeforeCheckDetailMaster:toExcelSQL"] as string; }
            set { ViewState["CoatedBeforeCheckDetailMaster:toExcelSQL"] = value; }
        }

        #endregion

        #region Load
        //Page Load
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before any control is filled.
            this.checkUserPermission("CoatedBeforeCheckDetailMaster.aspx");
            lblFunctionTitle.Text = "C0-05 镀前检验明细";
            if (!IsPostBack)
            {
                //记录用户登录的帐号
                userID = this.Session["UserID"].ToString();
                //设置控件回调标示
                SetControlsCallbackArgument();

                getPART_TYPE();
                getDepartment();
                // A "/" in a custom format is the culture's date separator, so under a culture
                // that uses "-" the Replace forces the text back to slashes.
                txtStartDate.Text = DateTime.Now.ToString("yyyy/MM/dd").Replace("-", "/");
                txtEndDate.Text = System.DateTime.Now.ToString("yyyy/MM/dd").Replace("-", "/");
                // Fills both hour lists with "00" to "23". The "#00" format pads single digits, so
                // 7 becomes "07". This happens only on the first load; afterwards the items come
                // back from view state.
                for (int i = 0; i < 24; i++)
                {
                    ListItem item = new ListItem();
                    item.Value = i.ToString("#00");
                    item.Text = i.ToString("#00");
                    ddlStartTime.Items.Add(item);
                    ddlEndTime.Items.Add(item);
                }
            }
        }

        //设置服务器控件的回调标示，为了Ajax发起回调事件
        void SetControlsCallbackArgument()
        {
            // Each attribute value is the control's own ID, which UpdatePanel1_AJAXRefresh reads
            // back to decide what to run.
            ImgBtnQuery.Attributes.Add("CallbackArgument", ImgBtnQuery.ID);
            ddltopN.Attributes.Add("CallbackArgument", ddltopN.ID);
            ImgBtnQuery.Attributes.Add("CallbackArgument", ImgBtnQuery.ID);
            ddlPART_TYPE.Attributes.Add("CallbackArgument", ddlPART_TYPE.ID);
            ucPaging.Attributes.Add("CallbackArgument", ucPaging.ID);
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", ImgBtn_Hide_show.ID);
        }

        //Ajax回调事件分发
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl webControl = null;

            //如果发起回调的是控件数据分页的此控件
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                // The paging user control is recognised by its generated type name instead of an
                // attribute, and it re-queries at the pager's current page.
                onDataTableMovePaged();
            }
            //将回调事件发起的控件实例，赋于WebControl
            else
            {
                // Every other sender is cast to WebControl, and the cast throws for anything that
                // is not one.
                webControl = (WebControl)sender;
                switch (webControl.Attributes["CallbackArgument"])
                {
                    //当发起回调事件的控件为查询按钮
                    case "ImgBtnQuery":
                        // A new search always starts again from the first page.
                        QueryData(0);
                        break;

                    case "ddltopN":
                        ddltopN_SelectedIndexChanged();
                        break;

                    // Nothing is done for this value here.
                    case "ucPaging":
                        break;

                    case "ImgBtn_Hide_show":
                        ShowOrHide();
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
                // "*" cannot be converted to a number, so it falls back to 10. The page-count
                // division below needs a non-zero size.
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);

                // SQLDataString returns null only when dateValidator rejected the input, and in
                // that case a message has already been shown.
                string sql = SQLDataString();
                if (sql == null)
                {
                    return;
                }
                // stor is read only after SQLDataString has run, because SQLDataString sets the
                // default ORDER BY on the first query. Swapping these steps would leave the first
                // query unordered.
                sql += stor;
                // Saved before paging is applied, so export later gets every filtered row in the
                // same order.
                toExcelSQL = sql;
                TotalRecordCount = 0;
                DataTable dt = rpsManage.QueryLikeCondition(sql, pageIndex, pageSize, out TotalRecordCount);
                // Ceiling division: 25 records at 10 per page give 25 / 10 + 1 = 3 pages, and 30
                // records give exactly 3.
                TotalPageCount = TotalRecordCount % pageSize == 0 ? (TotalRecordCount / pageSize) : (TotalRecordCount / pageSize + 1);
                // The pager is bound even when the result is empty, so it shows zero records
                // rather than a stale count.
                ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);

                if (dt != null && dt.Rows.Count > 0)
                {
                    // The current page's table is kept in Session for gvData_PageIndexChanging.
                    Session["CoatedBeforeCheckDetailMaster:gvData"] = dt;
                    // Column visibility is recomputed for the new filter before binding, so reason
                    // columns whose filtered total is zero stay hidden.
                    HiddenColumn();
                    gvData.DataSource = dt;
                    gvData.DataBind();
                    string[] strQty = getTotalCount();
                    // The figure comes from getTotalCount and covers all filtered rows, not just
                    // this page; for example, 12345 is shown as "12,345".
                    lblQuantity.Text = string.Format("{0:#,##0}", int.Parse(strQty[0]));
                }
                else
                {
                    lblQuantity.Text = "0";
                }
            }
            catch (Exception ex)
            {
                // Any failure in building, running or binding the query is reported to the browser
                // as an error message instead of propagating.
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }

        private string SQLDataString()
        {
            if (!dateValidator())
            {
                return null;
            }
            string mfgSQL = string.Empty;
            // Shift compares the two-digit hour as text, so hours 08 to 19 are day shift (日班) and
            // all others, including 07 and 20, are night shift (夜班). moldno takes the last
            // character of a 6-character pair; otherwise it takes position 2×lens_no for lens 1 to
            // 5. For example, pair 'A1B2C3D4' with lens 3 reads position 6, giving '3'. Other lens
            // numbers give NULL. Each decode column carries Quantity only when REASON equals that
            // exact text, so a row fills at most one reason column.
            mfgSQL = @"select  A.Create_Date create_date,
       (CASE WHEN (TO_CHAR(A.CREATE_DATE,'HH24')>'07' AND TO_CHAR(A.CREATE_DATE,'HH24')<'20') THEN '日班' ELSE '夜班' END) SHIFT,
        A.Create_User  create_user,
        A.PART_TYPE    PART_TYPE,
        A.Pair         pair,
        A.Lens_No      lens_NO,
        A.Shoot_Time   shootTime,
        A.Quantity     totalQty,
        case 
       when length(pair) = 6 then
          substr(pair, 6, 7)  
          when A.lens_no='1'then
            substr(pair,2,1)
             when A.lens_no='2'then
            substr(pair,4,1)
            when A.lens_no='3'then
            substr(pair,6,1)
            when A.lens_no='4'then
            substr(pair,8,1)
            when A.lens_no='5'then
            substr(pair,10,1)
       end moldno,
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
        decode(A.Reason,'流水痕',A.Quantity,0)   streamScarQty,
        FN_Get_User_Department(create_user)   DEPARTMENT       
     from ZZ_COATED_RECORD A WHERE A.TYPE='Before'";
            //加查询条件
            mfgSQL += getSqlCondition();
            // The default orders only by hour, so rows within the same hour come back in no
            // guaranteed order.
            stor = (stor == "" || stor == null) ? " ORDER BY TO_CHAR(create_date,'YYYY-MM-DD HH24')" : stor;
            return mfgSQL;
        }

        /// <summary>
        /// 复合查询
        /// </summary>
        /// <returns></returns>
        private string getSqlCondition()
        {
            // Every clause opens with AND because the detail query already ends in WHERE
            // A.TYPE='Before'.
            StringBuilder sqlWhere = new StringBuilder();
            //开始时间
            string startTime = string.Empty;
            //结束时间
            string endTime = string.Empty;
            // If either date is empty, no filter at all is added.
            if (txtStartDate.Text != string.Empty && txtStartDate.Text != null &&
                txtEndDate.Text != string.Empty && txtEndDate.Text != null)
            {
                if (ddlPART_TYPE.SelectedValue != string.Empty && ddlPART_TYPE.SelectedValue != null)
                {
                    // Exact match against the dropdown value, which getPART_TYPE fills with the
                    // category name. Single quotes are stripped before the value is placed inside
                    // the SQL literal.
                    sqlWhere.AppendFormat(" {0} PART_TYPE = '{1}' " + Environment.NewLine, "AND", ddlPART_TYPE.SelectedValue.Replace("'", ""));
                }
                if (ddlDepartment.SelectedValue != string.Empty && ddlDepartment.SelectedValue != null)
                {
                    string department = ddlDepartment.SelectedValue.Trim().Replace("'", "");
                    // Department, lens, pair and creator are prefix matches: the text plus '%', so
                    // pair "AB" matches "AB12".
                    sqlWhere.AppendFormat(" {0} FN_Get_User_Department(create_user) LIKE '{1}%' " + Environment.NewLine, "AND", department);
                }
                if (ddllens_NO.SelectedValue != string.Empty && ddllens_NO.SelectedValue != null)
                {
                    string lensNo = ddllens_NO.SelectedValue.Trim().Replace("'", "");
                    sqlWhere.AppendFormat(" {0} lens_NO LIKE '{1}%' " + Environment.NewLine, "AND", lensNo);
                }
                if (txtPair.Text != string.Empty && txtPair.Text != null)
                {
                    string pair = txtPair.Text.Trim().Replace("'", "");
                    sqlWhere.AppendFormat(" {0} PAIR LIKE '{1}%' " + Environment.NewLine, "AND", pair);
                }
                if (txtcreate_user.Text != string.Empty && txtcreate_user.Text != null)
                {
                    string sCreate_user = txtcreate_user.Text.Trim().Replace("'", "");
                    sqlWhere.AppendFormat(" {0} create_user LIKE '{1}%' " + Environment.NewLine, "AND", sCreate_user);
                }

                // The start is inclusive and the end exclusive. Hours 08 and 20 on one day cover
                // 08:00:00 up to, but not including, 20:00:00.
                if (ddlStartTime.SelectedValue != string.Empty && ddlStartTime.SelectedValue != null)
                {
                    startTime = formatDateHour(txtStartDate.Text, ddlStartTime.SelectedValue);
                    sqlWhere.AppendFormat(" {0} create_date >= TO_DATE('{1}','YYYY-MM-DD HH24:MI:SS') " + Environment.NewLine, "AND", startTime);
                }
                if (ddlEndTime.SelectedValue != string.Empty && ddlEndTime.SelectedValue != null)
                {
                    endTime = formatDateHour(txtEndDate.Text, ddlEndTime.SelectedValue);
                    sqlWhere.AppendFormat(" {0} create_date < TO_DATE('{1}','YYYY-MM-DD HH24:MI:SS')  " + Environment.NewLine, "AND", endTime);
                }
            }
            return sqlWhere.ToString();
        }

        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Rebinds the table that QueryData stored in Session, at the new index, without
            // querying the database again.
            gvData.PageIndex = e.NewPageIndex;
            //绑定数据
            gvData.DataSource = (System.Data.DataTable)this.Session["CoatedBeforeCheckDetailMaster:gvData"];
            gvData.DataBind();
        }
        private void onDataTableMovePaged()
        {
            try
            {
                // The pager control holds the page the user moved to, and QueryData fetches just
                // that page.
                int pageIndex = ucPaging.PageIndex;
                this.QueryData(pageIndex);
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(this.Page, MessageType.Error, ex.Message);
            }
        }
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                switch (e.Row.RowType)
                {
                    case DataControlRowType.DataRow:
                        // Hover handlers go on data rows only; header, footer and pager rows are
                        // skipped.
                        e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                        e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
                        break;
                }
            }
            catch (Exception ex)
            {
                WriteClientMessage(this.Page, Fenreno.BLL.MessageType.Error, ex.Message);
            }
        }



        //页面RowDataBound事件
        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The row's current background is saved in the script variable aa so that
                // onmouseout can restore it.
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
            }
        }

        /// <summary>
        /// Excel导出
        /// </summary>
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            // Export needs a query already run on this page, because toExcelSQL stays empty until
            // QueryData builds one.
            if (toExcelSQL == "" || toExcelSQL == null)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Information, "没有数据可导出", "");
                return;
            }
            try
            {
                string msg = "";

                // gridView is the same instance as gvData, so turning off paging and rebinding
                // also changes the grid on screen.
                GridView gridView = gvData;
                //不分页
                gridView.AllowPaging = false;

                // Reruns the saved statement, including its ORDER BY, without page limits.
                DataTable dtToExcel = rpsManage.ABClearInOutQueryData(toExcelSQL);

                if (dtToExcel.Rows.Count == 0)
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Information, "没有数据可导出", "");
                    return;
                }
                gridView.DataSource = dtToExcel;
                gridView.DataBind();

                // SaveToExcel writes the rendered grid into the response, and its result picks the
                // success or failure message.
                if (ExcelUtil.SaveToExcel(fileNameForData, gridView, Response, out msg))
                //下载Excel文件,这样写的话，客户端可以弹出下载提示框
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Information, Resources.SelteRiaFace.ExportSuccess);
                }
                else
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Information, Resources.SelteRiaFace.ExportFail);
                }
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }

        }


        #endregion

        #region 自动查询Event

        protected void ddltopN_SelectedIndexChanged()
        {
            // "*" leaves gvData.PageSize unchanged, and QueryData then pages by 10.
            if (ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                this.pageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }
            QueryData(0);
            gvData.Focus();
        }

        /// <summary>
        /// Grid排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string sortExpression = e.SortExpression;
            string sortDirection = "ASC";
            // Clicking the same column again flips ASC to DESC and back, while a different column
            // always starts at ASC. The attributes on gvData carry the previous choice between
            // postbacks.
            if (sortExpression == gvData.Attributes["SortExpression"])
            {
                if (gvData.Attributes["SortDirection"].ToString() == "ASC")
                {
                    sortDirection = "DESC";
                }
                else
                {
                    sortDirection = "ASC";
                }
            }
            gvData.Attributes["SortExpression"] = sortExpression;//排序表达式
            gvData.Attributes["SortDirection"] = sortDirection;//排序方向
            BindgvData();
        }

        /// <summary>
        /// grid排序DataTable数据绑定
        /// </summary>
        private void BindgvData()
        {
            string sExpression = gvData.Attributes["SortExpression"];
            string sDirection = gvData.Attributes["SortDirection"];
            DataTable dt = (DataTable)this.Session["CoatedBeforeCheckDetailMaster:gvData"];

            // Only an expression equal to some grid column's SortExpression, paired with ASC or
            // DESC, is written into stor. Anything else keeps the previous order.
            if (!string.IsNullOrEmpty(sExpression) && !string.IsNullOrEmpty(sDirection)
                && IsSortableColumn(sExpression) && (sDirection == "ASC" || sDirection == "DESC"))
            {
                stor = " ORDER BY " + string.Format("{0} {1}", sExpression, sDirection);
            }

            // Re-queries the pager's current page so that the new ORDER BY applies on the database
            // side.
            QueryData(this.ucPaging.PageIndex);
        }
        /// <summary>
        /// 执行查询
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        private DataTable getResult(string sql)
        {
            // Runs the SQL through DataBaseLayer and returns the resulting table.
            return DBlayer.ExecuteQuery(sql);
        }
        private string[] getTotalCount()
        {
            string sql = string.Empty;
            // Only the first slot is filled, with the total quantity; the other three stay null.
            string[] totals = new string[4];
            // The inner query groups by creator, time, lens, part type and pair so the outer
            // getSqlConditionB filters can reach those columns. The outer sum equals the plain
            // total of quantity over the filtered rows.
            sql += string.Format(@"select sum(quantity) quantity from (
            select sum(quantity) quantity,create_user ,create_date,LENS_NO,PART_TYPE,PAIR,
            FN_Get_User_Department(create_user)   DEPARTMENT 
            from zz_coated_record  WHERE TYPE='Before' group by create_user,create_date,LENS_NO,PART_TYPE,PAIR,FN_Get_User_Department(create_user))");
            sql += getSqlConditionB();
            DataTable dt = getResult(sql);
            if (dt != null && dt.Rows.Count != 0)
            {
                totals[0] = dt.Rows[0]["quantity"].ToString();
            }
            return totals;
        }

        #endregion
        private void getPART_TYPE()
        {
            // Text shows the category number and Value holds the category name, so the PART_TYPE
            // filter compares against the name.
            ddlPART_TYPE.Items.Clear();
            string sql = @" SELECT PARTNO_CATEGORY_NO,PARTNO_CATEGORY_NAME FROM ZZ_PARTNO_CATEGORY ";
            DataTable dt = DBlayer.ExecuteQuery(sql);
            if (dt != null && dt.Rows.Count != 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ListItem item = new ListItem();
                    item.Text = dt.Rows[i]["PARTNO_CATEGORY_NO"].ToString();
                    item.Value = dt.Rows[i]["PARTNO_CATEGORY_NAME"].ToString();
                    ddlPART_TYPE.Items.Add(item);
                }
            }
            // The blank first item has an empty value, which getSqlCondition treats as no
            // part-type filter.
            ddlPART_TYPE.Items.Insert(0, new ListItem("", ""));
        }

        private void getDepartment()
        {
            ddlDepartment.Items.Clear();
            // Lists the distinct departments of users who created any coated record. A creator
            // with no department row produces NULL through the left join, which shows up as an
            // empty entry.
            string sql = string.Format(@"select distinct D.department department from (
                  select A.Create_User from zz_coated_record A)B Left join
                  ( SELECT D.ACCOUNT_NO,DEP.DEPARTMENT
                   FROM AD_USER D LEFT JOIN AD_DEPARTMENT DEP
                  ON DEP.DEPT_SID = D.DEPT_SID   
                  WHERE DEP.DEPARTMENT IS NOT NULL) D ON D.Account_No=B.Create_user");
            DataTable dt = DBlayer.ExecuteQuery(sql);
            if (dt != null && dt.Rows.Count != 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ListItem item = new ListItem();
                    item.Text = dt.Rows[i]["department"].ToString();
                    item.Value = dt.Rows[i]["department"].ToString();
                    ddlDepartment.Items.Add(item);
                }
            }
            ddlDepartment.Items.Insert(0, new ListItem("", ""));
        }

        private bool dateValidator()
        {
            // Trim runs before quotes are removed, so text made only of quotes, with optional
            // spaces around them, counts as empty.
            if (txtStartDate.Text.Trim().Replace("'", "").Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Information, Resources.Message.MustInput, lblStartDate.Text);
                return false;
            }
            try
            {
                DateTime.Parse(txtStartDate.Text);
            }
            catch (Exception)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Information, Resources.Message.FormatError, lblStartDate.Text);
                return false;
            }
            if (txtEndDate.Text.Trim().Replace("'", "").Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Information, Resources.Message.MustInput, lblEndDate.Text);
                return false;
            }
            try
            {
                DateTime.Parse(txtEndDate.Text);
            }
            catch (Exception)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Information, Resources.Message.FormatError, lblEndDate.Text);
                return false;
            }

            // The selected hour is appended as ":00:00". The same date and hour give zero hours
            // and are rejected, while start 08 and end 20 on one day give 12 hours and pass.
            string startDate = txtStartDate.Text + " " + ddlStartTime.SelectedValue + ":00:00";
            string endDate = txtEndDate.Text + " " + ddlEndTime.SelectedValue + ":00:00";
            DateTime startTime = DateTime.Parse(startDate);
            DateTime endTime = DateTime.Parse(endDate);
            if ((endTime - startTime).TotalHours <= 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Information, "结束时间必须大于开始时间");
                return false;
            }
            return true;
        }
        private void HiddenColumn()
        {
            //清除grid反白后显示所有列
            for (int i = 0; i < gvData.Columns.Count; i++)
            {
                // Columns hidden by a previous query are shown again before the new totals decide
                // which ones to hide.
                gvData.Columns[i].Visible = true;
            }
            // Sums the 27 reason quantities over the same filters, in the same order as the grid's
            // reason columns.
            string sql = string.Format(@"select sum(flareQty),sum(whitepointqty),sum(standardchangeqty),sum(impurityqty),sum(dustqty),sum(spectrumqty),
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
        sum(decode(A.Reason,'流水痕',A.Quantity,0))   streamScarQty,
        create_user ,create_date,LENS_NO,PART_TYPE,PAIR,
          FN_Get_User_Department(create_user)   DEPARTMENT   
       from ZZ_COATED_RECORD A   where A.TYPE='Before' group by create_user,create_date,LENS_NO,PART_TYPE,PAIR,FN_Get_User_Department(create_user) )");
            sql += getSqlConditionB();
            // The outer aggregate has no GROUP BY, so it returns one row even when nothing
            // matches, and Rows[0] depends on that. A NULL sum prints as empty text and leaves its
            // column visible.
            DataTable dt = rpsManage.ABClearInOutQueryData(sql);
            //反白掉首列对应的列
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                if (dt.Rows[0][i].ToString() == "0")
                {
                    // Grid columns from index 10 must line up one for one with the sums. For
                    // example, a zero flareQty (result column 0) hides grid column 10.
                    gvData.Columns[i + 10].Visible = false;
                }
            }
        }
        /// <summary>
        /// The first clause opens with WHERE and later ones with AND, because the text is appended
        /// after the subquery's closing parenthesis. A pair filter alone gives " WHERE PAIR LIKE
        /// 'AB%'".
        /// </summary>
        private string getSqlConditionB()
        {
            StringBuilder sqlWhere = new StringBuilder();
            //开始时间
            string startTime = string.Empty;
            //结束时间
            string endTime = string.Empty;
            if (txtStartDate.Text != string.Empty && txtStartDate.Text != null &&
                txtEndDate.Text != string.Empty && txtEndDate.Text != null)
            {
                if (ddlPART_TYPE.SelectedValue != string.Empty && ddlPART_TYPE.SelectedValue != null)
                {
                    sqlWhere.AppendFormat(" {0} PART_TYPE = '{1}' " + Environment.NewLine, sqlWhere.Length > 0 ? "AND" : "WHERE", ddlPART_TYPE.SelectedValue.Replace("'", ""));
                }
                if (ddlDepartment.SelectedValue != string.Empty && ddlDepartment.SelectedValue != null)
                {
                    string department = ddlDepartment.SelectedValue.Trim().Replace("'", "");
                    sqlWhere.AppendFormat(" {0} FN_Get_User_Department(create_user) LIKE '{1}%' " + Environment.NewLine, sqlWhere.Length > 0 ? "AND" : "WHERE", department);
                }
                if (ddllens_NO.SelectedValue != string.Empty && ddllens_NO.SelectedValue != null)
                {
                    string lensNo = ddllens_NO.SelectedValue.Trim().Replace("'", "");
                    sqlWhere.AppendFormat(" {0} lens_NO LIKE '{1}%' " + Environment.NewLine, sqlWhere.Length > 0 ? "AND" : "WHERE", lensNo);
                }
                if (txtPair.Text != string.Empty && txtPair.Text != null)
                {
                    string pair = txtPair.Text.Trim().Replace("'", "");
                    sqlWhere.AppendFormat(" {0} PAIR LIKE '{1}%' " + Environment.NewLine, sqlWhere.Length > 0 ? "AND" : "WHERE", pair);
                }
                if (txtcreate_user.Text != string.Empty && txtcreate_user.Text != null)
                {
                    string sCreate_user = txtcreate_user.Text.Trim().Replace("'", "");
                    sqlWhere.AppendFormat(" {0} create_user LIKE '{1}%' " + Environment.NewLine, sqlWhere.Length > 0 ? "AND" : "WHERE", sCreate_user);
                }

                if (ddlStartTime.SelectedValue != string.Empty && ddlStartTime.SelectedValue != null)
                {
                    startTime = formatDateHour(txtStartDate.Text, ddlStartTime.SelectedValue);
                    sqlWhere.AppendFormat(" {0} create_date >= TO_DATE('{1}','YYYY-MM-DD HH24:MI:SS') " + Environment.NewLine, sqlWhere.Length > 0 ? "AND" : "WHERE", startTime);
                }
                if (ddlEndTime.SelectedValue != string.Empty && ddlEndTime.SelectedValue != null)
                {
                    endTime = formatDateHour(txtEndDate.Text, ddlEndTime.SelectedValue);
                    sqlWhere.AppendFormat(" {0} create_date < TO_DATE('{1}','YYYY-MM-DD HH24:MI:SS')  " + Environment.NewLine, sqlWhere.Length > 0 ? "AND" : "WHERE", endTime);
                }
            }
            return sqlWhere.ToString();
        }

        private static string formatDateHour(string date, string hour)
        {
            // Takes midnight of the parsed date and adds the hour. Hour "07" gives that date at
            // 07:00:00, written in the invariant format that the SQL TO_DATE mask 'YYYY-MM-DD
            // HH24:MI:SS' expects.
            DateTime value = DateTime.Parse(date).Date.AddHours(int.Parse(hour, CultureInfo.InvariantCulture));
            return value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        private bool IsSortableColumn(string expression)
        {
            // A sort key is accepted only if some grid column declares exactly that
            // SortExpression; an empty one never matches.
            foreach (DataControlField field in gvData.Columns)
            {
                if (!string.IsNullOrEmpty(field.SortExpression) && field.SortExpression == expression)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
