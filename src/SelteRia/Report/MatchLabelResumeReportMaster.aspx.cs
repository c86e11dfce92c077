/*
 * A report page that takes one match-label number and shows three tabbed histories for it, each as
 * a paged grid with a row of totals. Every AJAX refresh goes through UpdatePanel1_AJAXRefresh,
 * which validates the number and then dispatches on the sender: the paging control, a button's
 * CallbackArgument, or the active tab. QueryData serves tab 0 and PanelChange serves tabs 1 and 2.
 * Each builds its SQL with SQLDataString, appends that tab's ORDER BY clause kept in ViewState,
 * fetches one page through rpsManage, binds the grid and pager, caches the table in Session and
 * fills the totals from getTotalCount. Sorting and export reuse the ViewState clauses and the full
 * SQL that the last query stored.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenreno.BLL;
using System.Data;
using System.IO;
using Resources;
using System.Web.UI.HtmlControls;
using FenrenoExtendion.Common;
using System.Text.RegularExpressions;

namespace SelteRia.Report
{
    public partial class MatchLabelResumeReportMaster : Fenreno.BLL.PageBase
    {
        
        /// <summary>
        /// Default rows per page; every query overwrites it from ddltopN, and the "*" choice maps
        /// to 10.
        /// </summary>
        private int pageSize = 10;
        /// <summary>
        /// Recomputed on every query from TotalRecordCount and pageSize, then handed to the pager;
        /// it is not kept between requests.
        /// </summary>
        private int TotalPageCount;
        private int TotalRecordCount = 0;
        /// <summary>
        /// Replaced from Session only on the first, non-postback load; on postbacks it keeps this
        /// initial value.
        /// </summary>
        private string userID = "Admin";
        /// <summary>
        /// Name given to ExcelUtil.SaveToExcel for the download, whichever tab is exported.
        /// </summary>
        private string fileName = "MatchLabelResumeReportMaster.xls";
        /// <summary>
        /// rpsManage runs the paged queries with a total-row count; DBlayer runs whole queries for
        /// totals and export.
        /// </summary>
        RpsManage rpsManage = new RpsManage();
        DataBaseLayer DBlayer = new DataBaseLayer();

        #region sql条件
        /// <summary>
        /// ORDER BY clause for tab 0, kept in ViewState across postbacks. SQLDataString fills a
        /// default when it is empty, and BindgvData replaces it after a sort.
        /// </summary>
        private string stor
        {
            set { ViewState["MatchLabelResumeReportMaster:stor_VIEW"] = value; }
            get { return (string)ViewState["MatchLabelResumeReportMaster:stor_VIEW"]; }
        }
        /// <summary>
        /// ORDER BY clause for tab 1, set the same way as stor.
        /// </summary>
        private string assemblySort
        {
            set { ViewState["MatchLabelResumeReportMaster:assemblySort"] = value; }
            get { return (string)ViewState["MatchLabelResumeReportMaster:assemblySort"]; }
        }
        /// <summary>
        /// ORDER BY clause for tab 2, set the same way as stor.
        /// </summary>
        private string lotSort
        {
            set { ViewState["MatchLabelResumeReportMaster:lotSort"] = value; }
            get { return (string)ViewState["MatchLabelResumeReportMaster:lotSort"]; }
        }
        /// <summary>
        /// Full tab 0 SQL, ORDER BY included, saved by QueryData so export can rerun it without
        /// paging. It stays null until the tab has been queried, and export then reports no data.
        /// </summary>
        private string MTFToExcel
        {
            set { ViewState["BlackPartOnStorageMaster:MTFToExcel"] = value; }
            get { return (string)ViewState["BlackPartOnStorageMaster:MTFToExcel"]; }
        }
        /// <summary>
        /// Full tab 1 SQL saved by PanelChange(1, …) for export.
        /// </summary>
        private string AssemblyToExcel
        {
            set { ViewState["BlackPartOnStorageMaster:AssemblyToExcel"] = value; }
            get { return (string)ViewState["BlackPartOnStorageMaster:AssemblyToExcel"]; }
        }
        /// <summary>
        /// Full tab 2 SQL saved by PanelChange(2, …) for export.
        /// </summary>
        private string LotToExcel
        {
            set { ViewState["BlackPartOnStorageMaster:LotToExcel"] = value; }
            get { return (string)ViewState["BlackPartOnStorageMaster:LotToExcel"]; }
        }
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before anything else on the page.
            checkUserPermission("MatchLabelResumeReportMaster.aspx");
            lblFunctionTitle.Text = "AS-09 大传票履历查询";
            if (!IsPostBack)
            {
                userID = this.Session["UserID"].ToString();
                // Tags the controls on the first load only, so later AJAX refreshes can tell which
                // control fired.
                SetControlsCallbackArgument();
            }
        }

        #region 设置用户控件外部点击后触发后台代码的情况
        /// <summary>
        /// 设置用户控件外部点击后触发后台代码的情况
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            // Each tag is the control's own ID, which is exactly the string matched in the switch
            // of UpdatePanel1_AJAXRefresh.
            ImgBtnQuery.Attributes.Add("CallbackArgument", ImgBtnQuery.ID);
            ddltopN.Attributes.Add("CallbackArgument", ddltopN.ID);
            ImgBtnQuery.Attributes.Add("CallbackArgument", ImgBtnQuery.ID);
            ucPaging.Attributes.Add("CallbackArgument", ucPaging.ID);
            ucPaging1.Attributes.Add("CallbackArgument", ucPaging1.ID);
            ucPaging2.Attributes.Add("CallbackArgument", ucPaging2.ID);
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", ImgBtn_Hide_show.ID);
        }
        #endregion
        #region 按钮触发查询
        /// <summary>
        /// 按钮触发查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            try
            {
                // Both checks run before any dispatch, so paging, page-size changes and tab
                // refreshes all fail with a message while the box is empty or malformed.
                if (txtMatchNO.Text == String.Empty)
                {
                    throw new Exception("请输入大传票！");
                }
                // Requires 18 characters: a leading M, six characters from the bracketed set, then
                // exactly 11 digits. The text is trimmed before the match.
                Regex reg = new Regex(@"^[M][A_Z0-9]{6}\d{11}$");
                if (!reg.IsMatch(txtMatchNO.Text.Trim()))
                {
                    throw new Exception("输入的大传票格式不正确！");
                }
                WebControl wc = null;
                // The paging user control is recognised by its runtime type name rather than by a
                // tag. Its events re-query the active tab at the page index the pager holds.
                if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
                {
                    onDataTableMovePaged();
                }
                else
                {
                    // Any other sender is assumed to be a WebControl; the cast throws for anything
                    // else, and the catch below shows that error.
                    wc = (WebControl)sender;
                    string strKey = wc.Attributes["CallbackArgument"];
                    if (strKey != null)
                    {
                        // Only these tags act. "ucPaging" and unknown tags fall through to the tab
                        // refresh below.
                        switch (strKey)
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
                    // After the button action, tab 1 or 2, if it is active, is re-queried from
                    // page 0. Tab 0 is queried only through the ImgBtnQuery and ddltopN paths.
                    switch (TabContainer1.ActiveTabIndex)
                    {
                        case 0:
                            break;
                        case 1:
                            PanelChange(1, 0);
                            break;
                        case 2:
                            PanelChange(2, 0);
                            break;
                    }
                }
            }
            catch (Exception ae)
            {
                // Validation failures and query errors all end up here as an error message in the
                // AJAX response.
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ae.Message);
            }
        }
        #endregion
        #region 查询页面数据
        protected void QueryData(int pageIndex)
        {
            try
            {
                //设置页大小
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                // This call must come before the sort clause is appended, because it writes the
                // default sort into stor when none is set yet.
                string sql = SQLDataString("MTFFirst");
                #region//无数据返回
                if (sql == null)
                {
                    return;
                }
                #endregion
                // Appends the ORDER BY clause, so the SQL used for paging, export and totals is
                // sorted the same way.
                sql += stor;
                MTFToExcel = sql;
                TotalRecordCount = 0;
                DataTable dt = rpsManage.QueryLikeCondition(sql, pageIndex, pageSize, out TotalRecordCount);
                // Ceiling division. For example, 23 records at 10 per page gives 23 % 10 = 3, so 2
                // + 1 = 3 pages; 20 records gives exactly 2.
                TotalPageCount = TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1;
                // The pager is bound even when dt is empty, so it resets to show zero records.
                ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);
                if (dt != null && dt.Rows.Count > 0)
                {
                    // gvData_PageIndexChanging rebinds from this cached page when the grid's
                    // built-in paging fires.
                    this.Session["MatchLabelResumeReportMaster:gvData"] = dt;
                    gvData.DataSource = dt;
                    gvData.DataBind();
                    // Totals come from wrapping the sorted SQL as a subquery. Indexes 0 to 3 are
                    // quantity, OK, NG and yield; the first three are formatted like 12345 →
                    // "12,345".
                    string[] totalCount = getTotalCount("MTFFirst", sql);
                    lblQuantity.Text = String.Format("{0:#,##0}", int.Parse(totalCount[0]));
                    lblOKQTY.Text = String.Format("{0:#,##0}", int.Parse(totalCount[1]));
                    lblNGQTY.Text = String.Format("{0:#,##0}", int.Parse(totalCount[2]));
                    // The yield arrives as a ratio rounded to 3 places, so "0.953" shows as 95.3%.
                    lblYield.Text = (float.Parse(totalCount[3])*100)+"%";                              
                }
                else
                {
                    // When the page comes back empty the totals are reset to zero, so the labels
                    // don't keep figures from an earlier number.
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
        #endregion
        #region 切换Tab查询数据
        /// <summary>
        /// 切换Tab查询数据
        /// </summary>
        /// <param name="index"></param>
        protected void PanelChange(int index,int pageIndex)
        {
            try
            {
                // Tab 1 follows the same steps as QueryData, using its own SQL, sort clause,
                // pager, Session key and three total labels.
                if (index == 1)
                {
                    //设置页大小
                    pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                    string sql = SQLDataString("Assembly");
                    #region//无数据返回
                    if (sql == null)
                    {
                        return;
                    }
                    #endregion
                    // SQLDataString has just supplied the default " ORDER BY H.CREATE_DATE " if no
                    // sort was chosen.
                    sql += assemblySort;
                    AssemblyToExcel = sql;
                    TotalRecordCount = 0; ;
                    DataTable dt = rpsManage.QueryLikeCondition(sql, pageIndex, pageSize, out TotalRecordCount);
                    TotalPageCount = TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1;
                    ucPaging1.BindUI(assemblyData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        this.Session["MatchLabelResumeReportMaster:assemblyData"] = dt;
                        assemblyData.DataSource = dt;
                        assemblyData.DataBind();
                        string[] totalCount = getTotalCount("Assembly",sql);
                        lblAssemblyOutQty.Text = String.Format("{0:#,##0}", int.Parse(totalCount[0]));
                        lblMTFInQty.Text = String.Format("{0:#,##0}", int.Parse(totalCount[1]));
                        lblMTFOutQty.Text = String.Format("{0:#,##0}", int.Parse(totalCount[2]));
                    }
                    else
                    {
                        lblAssemblyOutQty.Text = "0";
                        lblMTFInQty.Text = "0";
                        lblMTFOutQty.Text = "0";
                    }
                }
                // Tab 2 uses the same steps, but its total is a single lens quantity.
                if (index == 2)
                {
                    //设置页大小
                    pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                    string sql = SQLDataString("Lot");
                    #region//无数据返回
                    if (sql == null)
                    {
                        return;
                    }
                    #endregion
                    sql += lotSort;
                    LotToExcel = sql;
                    TotalRecordCount = 0; ;
                    DataTable dt = rpsManage.QueryLikeCondition(sql, pageIndex, pageSize, out TotalRecordCount);
                    TotalPageCount = TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1;
                    ucPaging2.BindUI(lotData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        this.Session["MatchLabelResumeReportMaster:lotData"] = dt;
                        lotData.DataSource = dt;
                        lotData.DataBind();
                        // The Lot totals query builds its own SQL from the text box, so no
                        // subquery text is passed in.
                        string[] totalCount = getTotalCount("Lot", "");
                        lblLensQty.Text = String.Format("{0:#,##0}", int.Parse(totalCount[0]));
                    }
                    else
                    {
                        lblLensQty.Text = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }
        #endregion
        #region 各Tab页SQL语句
        /// <summary>
        /// 拼接SQL
        /// </summary>
        /// <param name="dataType"></param>
        /// <returns></returns>
        private string SQLDataString(string dataType)
        {
            string sql = string.Empty;
            // Single quotes are doubled because the number is placed inside quoted literals in
            // each query below.
            string matchNo = txtMatchNO.Text.Trim().Replace("'", "''");
            #region 组装前首检履历
            /*       组装前首检履历         */
            if (dataType == "MTFFirst")
            {
                // Joins each first-QC record for the number to its lot row (optional) and to its
                // product category (required). NGQTY is computed as quantity minus good quantity.
                sql = @"SELECT M.CREATE_DATE CREATE_DATE,
                            M.MATCHLABELNO MATCHNO,
                            L.ATTRIBUTE_02 MATCHCODE,
                            M.EQP_NO EQPNO,
                            M.CREATE_USER CREATE_USER,
                            fn_get_user_name(M.CREATE_USER) CREATE_USERNAME,
                            M.QUANTITY QUANTITY,
                            Z.MIX_FPY TARGETYIELD,
                            M.YIELD YIELD,
                            M.GOODQTY OKQTY,
                            M.QUANTITY-M.GOODQTY NGQTY,
                            M.QCRESULT QCRESULT
                        FROM ZZ_ASSEMLY_FIRST_QC M 
                        LEFT JOIN WP_LOT L ON M.MATCHLABELNO = L.LOT
                        JOIN ZZ_PARTNO_CATEGORY_FIRSTIN Z ON M.PRODUCT = Z.PARTNO_CATEGORY_NO 
                        WHERE M.MATCHLABELNO ='" + matchNo + @"'
                    ";
                // Sets the default order only when no sort exists yet, so a sort the user chose
                // earlier survives later queries.
                if (stor == "" || stor == null)
                    stor = " ORDER BY M.CREATE_DATE ";
            }
            #endregion

            #region 组装目视履历
            /*       组装目视履历          */
            if (dataType == "Assembly")
            {
                // Pairs the assembly check-out move of each lot carried under the number with its
                // later MTF load and transfer. GROUP BY with MAX on the quantities folds the extra
                // rows the history and transfer joins create into one row per group.
                sql = @"SELECT H.LOT LOT,
                            L.ATTRIBUTE_02 MATCHCODE,
                            W.EQP_NO ASSEMBLY_EQPNO,
                            H.CREATE_USER ASSEMBLY_USER,                                                      
                            fn_get_user_name(H.CREATE_USER) ASSEMBLY_USERNAME,
                            H.CREATE_DATE ASSEMBLY_OUTTIME,
                            MAX(H.NEW_QUANTITY) ASSEMBLY_OUTQTY,
                            ME.EQP_NO MTF_EQPNO,
                            MH.CREATE_USER MTF_USER,
                            fn_get_user_name(MH.CREATE_USER) MTF_USERNAME,
                            MAX(MH.OLD_QUANTITY) MTF_INQTY,
                            MAX(WT.TRANSFER_QUNATITY) MTF_OUTQTY,
                            L.STATUS STATUS
                        FROM WP_LOT_HIST H
                        LEFT JOIN WP_LOT_EQP_TRACE W ON H.ACTION_LINK_SID = W.ACTION_LINK_SID
                        JOIN WP_LOT L ON H.LOT_SID = L.LOT_SID
                        LEFT JOIN WP_LOT_HIST MH ON H.LOT_SID = MH.LOT_SID
                        LEFT JOIN WP_LOT_EQP_TRACE ME ON MH.ACTION_LINK_SID = ME.ACTION_LINK_SID
                        LEFT JOIN WP_LOT_TRANSFER WT ON ME.LOT_SID = WT.LOT_SID
                        WHERE H.APPLICATION_NAME='AssemblyCheckOut'
                        AND H.ACTION = 'LOT_MOVE'
                        AND MH.APPLICATION_NAME='AssemblyMTFCheckOut'
                        AND MH.ACTION = 'EQP_LOAD_LOT'
                        AND ME.ACTION = 'EQP_LOAD_LOT'
                        AND WT.TRANSFER_DESCRIPTION IS NULL
                        AND H.LOT_2 = '" + matchNo + @"'
                        GROUP BY H.LOT,W.EQP_NO ,L.ATTRIBUTE_02,
                        H.CREATE_USER,H.CREATE_DATE,
                        ME.EQP_NO,MH.CREATE_USER,L.STATUS
                ";
                // Only the first query without a sort gets this default; afterwards BindgvData
                // owns the value.
                if (assemblySort == "" || assemblySort == null)
                    assemblySort = " ORDER BY H.CREATE_DATE ";
            }
            #endregion

            #region 镜片履历
            /*       镜片履历          */
            if (dataType == "Lot")
            {
                // Lists each Black or White lot checked into assembly under the number. For lots
                // whose first character is 'B', the mold, cavity and cut data come from subquery
                // B; for other lots they come from the lot's own attributes.
                sql = @"SELECT A.LOT LOT,B.PNO PNO,
                           CASE WHEN SUBSTR(A.LOT,0,1)='B' THEN B.MOLDTYPE||B.MOLDCAVE ELSE A.ATTRIBUTE_03||A.ATTRIBUTE_04 END MOLDCAVE,
                           A.OLD_QUANTITY QUANTITY,A.CREATE_DATE ASSEMBLY_DATE,B.COAT_EQPNO COAT_EQPNO,B.COAT_DATE COAT_DATE,
                           CASE WHEN SUBSTR(A.LOT,0,1)='B' THEN B.CUT_EQPNO ELSE A.ATTRIBUTE_02 END CUT_EQPNO,
                           CASE WHEN SUBSTR(A.LOT,0,1)='B' THEN B.CUT_DATE ELSE A.ATTRIBUTE_14 END CUT_DATE
                        FROM (SELECT H.LOT LOT,H.CREATE_DATE CREATE_DATE,H.LOT_2,H.OLD_QUANTITY,
                                ---黑料射出信息
                                L.ATTRIBUTE_02,L.ATTRIBUTE_03,L.ATTRIBUTE_04,L.ATTRIBUTE_14
                              FROM WP_LOT_HIST H 
                              JOIN WP_LOT L ON H.LOT_SID = L.LOT_SID
                              WHERE H.APPLICATION_NAME='AssemblyCheckIn'
                              AND H.ACTION = 'LOT_CHANGE_ATTRIBUTE'
                              AND L.LOT_TYPE IN ('Black','White')
                              AND H.LOT_2 = '" + matchNo + @"'
                             ) A
                        LEFT JOIN (
                            --射出&镀膜资料
                            SELECT DISTINCT A.LOT_2 LOT_2,
                              A.LOT LOT,
                              FIRST_VALUE(A.MOLDTYPE) OVER (PARTITION BY A.LOT ORDER BY A.CUT_DATE DESC) MOLDTYPE,
                              FIRST_VALUE(A.MOLDCAVE) OVER (PARTITION BY A.LOT ORDER BY A.CUT_DATE DESC) MOLDCAVE,
                              FIRST_VALUE(A.PNO) OVER (PARTITION BY A.LOT ORDER BY A.CUT_DATE DESC) PNO,
                              A.COAT_EQPNO COAT_EQPNO,
                              A.COAT_DATE COAT_DATE,
                              FIRST_VALUE(A.CUT_EQPNO) OVER (PARTITION BY A.LOT ORDER BY A.CUT_DATE DESC) CUT_EQPNO,
                              FIRST_VALUE(A.CUT_DATE) OVER (PARTITION BY A.LOT ORDER BY A.CUT_DATE DESC) CUT_DATE
                              FROM (
                                SELECT CH.LOT LOT, 
                                  MAX(DECODE(V.COLUMN_NAME,'ATTRIBUTE_09',V.NEW_VALUE,'')) MOLDTYPE,
                                  MAX(DECODE(V.COLUMN_NAME,'ATTRIBUTE_07',V.NEW_VALUE,'')) MOLDCAVE,
                                  MAX(DECODE(V.COLUMN_NAME,'ATTRIBUTE_10',V.NEW_VALUE,'')) PNO,
                                  CE.EQP_NO COAT_EQPNO,
                                  CH.CREATE_DATE COAT_DATE,
                                  CH.LOT_2 LOT_2,
                                  SH.CREATE_DATE CUT_DATE,
                                  SE.EQP_NO CUT_EQPNO
                                FROM WP_LOT_HIST CH 
                                LEFT JOIN WP_LOT_EQP_TRACE CE ON CH.ACTION_LINK_SID = CE.ACTION_LINK_SID
                                LEFT JOIN WP_LOT_HIST SH ON CH.LOT = SH.LOT
                                LEFT JOIN WP_LOT_EQP_TRACE SE ON SH.ACTION_LINK_SID = SE.ACTION_LINK_SID
                                LEFT JOIN WP_LOT_HIST_VALUE V ON SH.ACTION_LINK_SID = V.ACTION_LINK_SID AND SH.LOT = V.LOT
                                WHERE  CE.ACTION = 'EQP_LOAD_LOT'
                                AND SE.ACTION = 'EQP_LOAD_LOT'
                                AND V.COLUMN_NAME IN ('ATTRIBUTE_09','ATTRIBUTE_07','ATTRIBUTE_10') 
                                AND SH.CREATE_DATE < CH.CREATE_DATE
                                AND SH.APPLICATION_NAME = 'PartCutData'
                                AND SH.ACTION = 'EQP_LOAD_LOT'
                                AND CH.ACTION = 'EQP_LOAD_LOT'
                                AND CH.APPLICATION_NAME='CoatedInData'
                                GROUP BY CH.LOT, CE.EQP_NO,CH.CREATE_DATE,CH.LOT_2,SH.CREATE_DATE,SE.EQP_NO  
                              ) A 
                            WHERE A.LOT_2 ='" + matchNo + @"'
                        ) B ON A.LOT = B.LOT AND A.LOT_2 = B.LOT_2
                ";
                // Default order by lot number; the sort rules of the other tabs apply here too.
                if (lotSort == "" || lotSort == null)
                    lotSort = " ORDER BY A.LOT ";
            }
            #endregion

            // Any other dataType returns an empty string, not null, so the callers' null checks
            // would not stop it.
            return sql;
        }
        #endregion
        #region 明细DATA_PAGING
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // This one handler serves all three grids and picks the grid by the active tab. It
            // rebinds from the Session cache, so it shows only the rows last fetched for that tab.
            if (TabContainer1.ActiveTabIndex == 0)
            {
                gvData.PageIndex = e.NewPageIndex;
                gvData.DataSource = (DataTable)this.Session["MatchLabelResumeReportMaster:gvData"];
                gvData.DataBind();
            }
            else if (TabContainer1.ActiveTabIndex == 1)
            {
                assemblyData.PageIndex = e.NewPageIndex;
                assemblyData.DataSource = (DataTable)this.Session["MatchLabelResumeReportMaster:assemblyData"];
                assemblyData.DataBind();
            }
            else if (TabContainer1.ActiveTabIndex == 2)
            {
                lotData.PageIndex = e.NewPageIndex;
                lotData.DataSource = (DataTable)this.Session["MatchLabelResumeReportMaster:lotData"];
                lotData.DataBind();
            }
        }
        /// <summary>
        /// 分页控件翻页时查询当前Tab数据
        /// </summary>  
        private void onDataTableMovePaged()
        {
            try
            {
                // Each tab reads its own pager's index, so moving pages on one tab leaves the
                // others where they were.
                int pageIndex;
                if (TabContainer1.ActiveTabIndex == 0)
                {
                    pageIndex = ucPaging.PageIndex;
                    QueryData(pageIndex);
                }
                else if (TabContainer1.ActiveTabIndex == 1)
                {
                    pageIndex = ucPaging1.PageIndex;
                    PanelChange(1, pageIndex);
                }
                else if (TabContainer1.ActiveTabIndex == 2)
                {
                    pageIndex = ucPaging2.PageIndex;
                    PanelChange(2,pageIndex);
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, this one reports through this.Page rather than
                // Master.Page.
                WriteClientMessageForAjax(this.Page, MessageType.Error, ex.Message);
            }
        }
        #endregion
        #region 数据高亮
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                DataControlRowType rowType = e.Row.RowType;
                // Header, footer and pager rows are skipped, so only data rows get the hover
                // script.
                if (rowType != DataControlRowType.DataRow)
                {
                    return;
                }
                // Calls page-side script functions SetNewStyle and SetOldStyle, which must exist
                // in the page markup.
                e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
            }
            catch (Exception ex)
            {
                base.WriteClientMessage(this.Page, MessageType.Error, ex.Message);
            }
        }

        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Saves the row's current background in the global script variable aa on hover and
                // restores it on mouse-out. The grey highlight lives only in the inline script.
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
            }
        }
        #endregion
        #region Export情報
        /// <summary>
        /// Click export button execute function
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            // The active tab picks both the stored SQL and the grid to render. The new GridView is
            // replaced in every valid tab.
            string sql = string.Empty;
            GridView gv = new GridView();
            if (TabContainer1.ActiveTabIndex == 0)
            {
                sql = MTFToExcel;
                gv = gvData;
            }
            else if (TabContainer1.ActiveTabIndex == 1)
            {
                sql = AssemblyToExcel;
                gv = assemblyData;
            }
            else if (TabContainer1.ActiveTabIndex == 2)
            {
                sql = LotToExcel;
                gv = lotData;
            }
            // The stored SQL is empty until the tab has been queried at least once in this page's
            // view state.
            if (sql == "" || sql == null)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, "没有数据可导出", "");
            }
            else
            {
                try
                {
                    string message = "";
                    // Turning paging off makes the grid render every row from the rerun query, not
                    // just the current page.
                    gv.AllowPaging = false;
                    // Reruns the stored SQL in full through DBlayer, sort clause included, rather
                    // than reusing the cached page in Session.
                    DataTable src = getResult(sql);
                    if (src.Rows.Count == 0)
                    {
                        WriteClientMessageForAjax(Master.Page, MessageType.Error, "没有数据可导出", "");
                        return;
                    }
                    gv.DataSource = src;
                    gv.DataBind();
                    // Hands the bound grid and the response to ExcelUtil. The bool result chooses
                    // the success or failure message, and message is not shown.
                    if (ExcelUtil.SaveToExcel(fileName, gv, base.Response, out message))
                    {
                        WriteClientMessageForAjax(Master.Page, MessageType.Infomation, SelteRiaFace.ExportSuccess);
                    }
                    else
                    {
                        WriteClientMessageForAjax(Master.Page, MessageType.Error, SelteRiaFace.ExportFail);
                    }
                }
                catch (Exception ex)
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
                }
            }           
        }
        //删除当前用户产生的文件
        private static void DeleteFolder(string dir, string userID)
        {
            // Lists files and folders directly under dir. Folders are passed over because
            // File.Exists is false for them.
            try
            {
                string[] files = Directory.GetFileSystemEntries(dir);
                foreach (string file in files)
                {
                    //仅操作当前用户产生的文件
                    if (!file.Contains(userID))
                    {
                        continue;
                    }
                    //判断是否文件
                    if (File.Exists(file))
                    {
                        FileInfo fi = new FileInfo(file);
                        // Clears the file's attributes before deleting it.
                        if (fi.Attributes.ToString().IndexOf("Readonly") != 1)
                            fi.Attributes = FileAttributes.Normal;
                        File.Delete(file);
                    }
                }
            }
            catch (Exception)
            {
                // Rethrows the exception unchanged, so the caller must handle I/O or permission
                // errors.
                throw;
            }
        }
        #endregion
        #region 页大小
        /// <summary>
        /// 页大小改变时执行查询操作
        /// </summary>
        protected void ddltopN_SelectedIndexChanged()
        {
            // The grid's PageSize is changed only for a numeric choice. "*" leaves it as it was,
            // while the query itself falls back to 10 rows.
            if (TabContainer1.ActiveTabIndex == 0)
            {
                if (ddltopN.SelectedValue != "*")
                {
                    gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                    pageSize = Convert.ToInt32(ddltopN.SelectedValue);
                }
                // The active tab is always re-queried from page 0, since the old page index may
                // not exist at the new size.
                QueryData(0);
                gvData.Focus();
            }
            else if (TabContainer1.ActiveTabIndex == 1)
            {
                if (ddltopN.SelectedValue != "*")
                {
                    assemblyData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                    pageSize = Convert.ToInt32(ddltopN.SelectedValue);
                }
                PanelChange(1, 0);
                assemblyData.Focus();
            }
            else if (TabContainer1.ActiveTabIndex == 2)
            {
                if (ddltopN.SelectedValue != "*")
                {
                    lotData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                    pageSize = Convert.ToInt32(ddltopN.SelectedValue);
                }
                PanelChange(2, 0);
                lotData.Focus();
            }
        }
        #endregion
        #region 明细排序
        /// <summary>
        /// Gridview sort
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            // A new column starts ascending. Clicking the same column again flips the direction,
            // so ASC becomes DESC and DESC becomes ASC.
            string gvSortExp = e.SortExpression;
            string gvSortDir = "ASC";
            if (TabContainer1.ActiveTabIndex == 0)
            {
                if (gvSortExp == gvData.Attributes["SortExpression"])
                {
                    gvSortDir = gvData.Attributes["SortDirection"].ToString() == gvSortDir ? "DESC" : "ASC";
                }
                // The column and direction are kept in the grid's own Attributes. BindgvData reads
                // them there, and the next click compares against them.
                gvData.Attributes["SortExpression"] = gvSortExp;
                gvData.Attributes["SortDirection"] = gvSortDir;
                BindgvData();
            }
            else if (TabContainer1.ActiveTabIndex == 1)
            {
                if (gvSortExp == assemblyData.Attributes["SortExpression"])
                {
                    gvSortDir = assemblyData.Attributes["SortDirection"].ToString() == gvSortDir ? "DESC" : "ASC";
                }
                assemblyData.Attributes["SortExpression"] = gvSortExp;
                assemblyData.Attributes["SortDirection"] = gvSortDir;
                BindgvData();
            }
            else if (TabContainer1.ActiveTabIndex == 2)
            {
                if (gvSortExp == lotData.Attributes["SortExpression"])
                {
                    gvSortDir = lotData.Attributes["SortDirection"].ToString() == gvSortDir ? "DESC" : "ASC";
                }
                lotData.Attributes["SortExpression"] = gvSortExp;
                lotData.Attributes["SortDirection"] = gvSortDir;
                BindgvData();
            }
        }
        private void BindgvData()
        {
            string gvSortExp; //明细
            string gvSortDir; //明细                
            if (TabContainer1.ActiveTabIndex == 0)
            {
                // Validates the sort and turns it into that tab's ORDER BY clause in ViewState,
                // then re-queries at the page the pager currently shows.
                gvSortExp = gvData.Attributes["SortExpression"];
                gvSortDir = gvData.Attributes["SortDirection"];
                // Only a bare column name with ASC or DESC is accepted before it is spliced into
                // the SQL text. "CREATE_DATE DESC" passes; "A.LOT" fails because of the dot. On
                // failure the earlier clause stays and the query still runs.
                if (!string.IsNullOrEmpty(gvSortExp) && !string.IsNullOrEmpty(gvSortDir) && IsSortableColumn(gvSortExp, gvSortDir))
                {
                    stor = " ORDER BY " + string.Format("{0} {1}", gvSortExp, gvSortDir);
                }
                QueryData(ucPaging.PageIndex);
            }
            else if (TabContainer1.ActiveTabIndex == 1)
            {
                gvSortExp = assemblyData.Attributes["SortExpression"];
                gvSortDir = assemblyData.Attributes["SortDirection"];
                if (!string.IsNullOrEmpty(gvSortExp) && !string.IsNullOrEmpty(gvSortDir) && IsSortableColumn(gvSortExp, gvSortDir))
                {
                    assemblySort = " ORDER BY " + string.Format("{0} {1}", gvSortExp, gvSortDir);
                }
                PanelChange(1, ucPaging1.PageIndex);
            }
            else if (TabContainer1.ActiveTabIndex == 2)
            {
                gvSortExp = lotData.Attributes["SortExpression"];
                gvSortDir = lotData.Attributes["SortDirection"];
                if (!string.IsNullOrEmpty(gvSortExp) && !string.IsNullOrEmpty(gvSortDir) && IsSortableColumn(gvSortExp, gvSortDir))
                {
                    lotSort = " ORDER BY " + string.Format("{0} {1}", gvSortExp, gvSortDir);
                }
                PanelChange(2, ucPaging2.PageIndex);
            }
        }
        //排序字段只允许列名，方向只允许ASC/DESC
        private static bool IsSortableColumn(string sortExp, string sortDir)
        {
            // \w+ accepts only letters, digits and underscores, so the expression cannot carry
            // spaces, commas or other SQL.
            return Regex.IsMatch(sortExp, @"^\w+$") && (sortDir == "ASC" || sortDir == "DESC");
        }
        #endregion
        #region 导出结果
        private DataTable getResult(string sql)
        {
            // Runs the SQL unchanged, with no paging. Export and every totals query go through
            // here.
            return DBlayer.ExecuteQuery(sql);
        }
        #endregion
        #region 统计资料
        private string[] getTotalCount(string dataType, string selectSql) 
        {
            string sql = string.Empty;
            // Always holds four slots. Assembly fills three and Lot fills one, and the slots left
            // unset stay null.
            string[] returnStr = new string[4];
            if (dataType == "MTFFirst")
            {
                // NVL turns the sums of an empty subquery into 0. The yield divides OK by total
                // and rounds to 3 places, for example 953/1000 → 0.953.
                sql += @"SELECT NVL(SUM(QUANTITY),0) QUANTITY,
                            NVL(SUM(OKQTY),0) OKQTY,
                            NVL(SUM(NGQTY),0) NGQTY,
                            NVL(ROUND(SUM(OKQTY)/SUM(QUANTITY),3),0) YIELD
                        FROM (" + selectSql + ")";
                DataTable dt = getResult(sql);
                // If no row comes back, the slots stay null and the callers' int.Parse throws.
                // Their catch blocks then show that error.
                if (dt != null && dt.Rows.Count != 0)
                {
                    returnStr[0] = dt.Rows[0]["QUANTITY"].ToString();
                    returnStr[1] = dt.Rows[0]["OKQTY"].ToString();
                    returnStr[2] = dt.Rows[0]["NGQTY"].ToString();
                    returnStr[3] = dt.Rows[0]["YIELD"].ToString();
                }
            }
            else if (dataType == "Assembly")
            {
                // Sums the three per-row quantities of the assembly query passed in, each
                // defaulting to 0.
                sql += @"SELECT
                            NVL(SUM(ASSEMBLY_OUTQTY),0) ASSEMBLY_OUTQTY,
                            NVL(SUM(MTF_INQTY),0) MTF_INQTY,
                            NVL(SUM(MTF_OUTQTY),0) MTF_OUTQTY
                        FROM (" + selectSql + ")";
                DataTable dt = getResult(sql);
                if (dt != null && dt.Rows.Count != 0)
                {
                    returnStr[0] = dt.Rows[0]["ASSEMBLY_OUTQTY"].ToString();
                    returnStr[1] = dt.Rows[0]["MTF_INQTY"].ToString();
                    returnStr[2] = dt.Rows[0]["MTF_OUTQTY"].ToString();
                }
            }
            else if (dataType == "Lot")
            {
                // Counts lenses for the number from lots starting with 'W'. The sum of their
                // quantities is capped at the largest quantity recorded for the number's own
                // history rows, and the result is 0 when nothing matches.
                sql += @"SELECT 
                            NVL(CASE WHEN SUM(H.NEW_QUANTITY)>MAX(MH.NEW_QUANTITY) THEN MAX(MH.NEW_QUANTITY) ELSE SUM(H.NEW_QUANTITY) END,0) LENSQTY
                        FROM WP_LOT_HIST H 
                        JOIN WP_LOT_HIST MH ON MH.LOT = H.LOT_2
                        WHERE H.LOT LIKE 'W%'
                        AND H.APPLICATION_NAME='AssemblyCheckIn'
                        AND H.ACTION = 'LOT_CHANGE_ATTRIBUTE'
                        AND MH.APPLICATION_NAME='AssemblyCheckIn'
                        AND MH.ACTION = 'LOT_CHANGE_ATTRIBUTE'
                        AND H.LOT_2 = '" + txtMatchNO.Text.Trim().Replace("'", "''") + @"'";
                DataTable dt = getResult(sql);
                if (dt != null && dt.Rows.Count != 0)
                {
                    returnStr[0] = dt.Rows[0]["LENSQTY"].ToString();
                }
            }
            return returnStr;
        }
        #endregion
    }
}
