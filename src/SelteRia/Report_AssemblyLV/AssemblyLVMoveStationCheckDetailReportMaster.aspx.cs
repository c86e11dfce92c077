/*
 * Shows a date- and shift-filtered report from ZZ_AS_Move_STATION_SUMMARY, either as OK rows in
 * gvData or as defect (NG) rows in gvNGData, depending on the value of rbtResult. AJAX refreshes
 * reach UpdatePanel1_AJAXRefresh, which routes on each control's CallbackArgument attribute. That
 * leads to QueryData, which builds SQL through SQLDataString and getSqlCondition, appends the
 * ORDER BY held in stor, fetches one page through rpsManage and fills the summary labels from
 * getTotalCount. Sorting rewrites stor and re-queries at the pager's page. Export replays the last
 * full SQL without paging. State shared across postbacks lives in ViewState (stor, toExcelSQL) and
 * in Session (the last fetched page per grid).
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenreno.BLL;
using System.Data;
using System.IO;
using System.Text;

using FenrenoExtendion.Common;
using AjaxControlToolkit;

namespace SelteRia.Report_AssemblyLV
{
    public partial class AssemblyLVMoveStationCheckDetailReportMaster : Fenreno.BLL.PageBase
    {

        /// <summary>
        /// Runs the paged list query in QueryData and the unpaged export query.
        /// </summary>
        private RpsManage rpsManage = new RpsManage();

        /// <summary>
        /// Both counts are recomputed by every QueryData call and are not kept between requests.
        /// </summary>
        private Int32 TotalPageCount = 0;
        private Int32 TotalRecordCount = 0;

        /// <summary>
        /// Default page size; QueryData overwrites it from ddltopN on every query.
        /// </summary>
        private Int32 pageSize = 10;

        /// <summary>
        /// ORDER BY clause appended to every list query. SQLDataString sets " ORDER BY CREATE_DATE
        /// " when it is empty, and BindgvData replaces it after a sort. It is kept in ViewState so
        /// the chosen order survives later postbacks.
        /// </summary>
        private String stor
        {
            set { ViewState["AssemblyLVMoveStationCheckDetailReportMaster:stor_VIEW"] = value; }
            get { return (String)ViewState["AssemblyLVMoveStationCheckDetailReportMaster:stor_VIEW"]; }
        }

        //var for excel export
        private String toExcelSQL
        {
            // Full SQL of the latest query, including ORDER BY but without paging. Export checks
            // that it is non-empty to know that a query has run.
            set { ViewState["AssemblyLVMoveStationCheckDetailReportMaster:toExcelSQL"] = value; }
            get { return (String)ViewState["AssemblyLVMoveStationCheckDetailReportMaster:toExcelSQL"]; }
        }

        /// <summary>
        /// Field initializers run on every request, so this is reassigned from Session only during
        /// the first, non-postback load.
        /// </summary>
        private string userID = "Admin";

        /// <summary>
        /// Name given to ExcelUtil.SaveToExcel for the exported workbook.
        /// </summary>
        private string fileName = "AssemblyLVMoveStationCheckDetailReportMaster.xls";
        /// <summary>
        /// Runs the unpaged queries: summary totals and the product list.
        /// </summary>
        private DataBaseLayer DBlayer = new DataBaseLayer();
        public static String a;
        public static String b;

        /// <summary>
        /// The permission check runs on every request, AJAX postbacks included. Setup of the
        /// controls happens only on the first load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            checkUserPermission("AssemblyLVMoveStationCheckDetailReportMaster.aspx");
            this.lblFunctionTitle.Text = "AS-27 組立L+V製程特性傾斜明細 ";

            if (!this.IsPostBack)
            {
                // rbtResult.Text is the selected item's value. When OK is preselected, the NG grid
                // tab and the defect labels start hidden before any query runs.
                if (rbtResult.Text == "OK")
                {
                    gvNGTab.Visible = false;
                    lblTiltQty.Visible = false;
                    lblAppearQty.Visible = false;
                    lblCharacterQty.Visible = false;
                    lblSuPiQty.Visible = false;
                }
                // Requires Session["UserID"] to be set, otherwise ToString throws here.
                userID = Session["UserID"].ToString();
                SetControlsCallbackArgument();
                BindProduct();
                // In a custom format "/" is the culture's date separator, so Replace turns a
                // dash-separated result back into slashes.
                txtQueryDate.Text = DateTime.Now.ToString("yyyy/MM/dd").Replace("-", "/");
            }
        }
        /// <summary>
        /// Tags controls with the attribute that UpdatePanel1_AJAXRefresh switches on. It runs only
        /// on first load, so it relies on WebControl attributes persisting in view state across
        /// postbacks.
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");

            ddltopN.Attributes.Add("CallbackArgument", "ddltopN");

            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddlProduct.Attributes.Add("CallbackArgument", "ddlProduct");

            ucPaging.Attributes.Add("CallbackArgument", "ucPaging");

            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");

        }

        /// <summary>
        /// Dispatches AJAX refreshes. The paging user control is recognised first by its type, and
        /// other senders are cast to WebControl and routed by their CallbackArgument. Tags with no
        /// matching case, such as ddlProduct, trigger nothing.
        /// </summary>
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {

            WebControl wc = null;

            // The pager is matched by the runtime type name of its compiled .ascx class, so moving
            // or renaming that control changes this string.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                onDataTableMovePaged();
            }
            else
            {
                wc = (WebControl)sender;
                switch (wc.Attributes["CallbackArgument"])
                {
                    // A new query always restarts at the first page.
                    case "ImgBtnQuery":
                        QueryData(0);
                        break;
                    case "ddltopN":
                        ddltopN_SelectedIndexChanged();
                        break;
                    case "ucPaging":
                        break;
                    case "ImgBtn_Hide_show":
                        base.ShowOrHide();
                        break;
                }
            }

        }
        /// <summary>
        /// Runs the query for the selected result mode and page, binds the matching grid, toggles
        /// which tab and labels show, caches the page in Session and then fills the totals. Any
        /// exception is reported to the client instead of propagating.
        /// </summary>
        protected void QueryData(int pageIndex)
        {
            try
            {
                // "*" falls back to a page size of 10 here.
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
               
                String SQL = SQLDataString();
                // Null means the date check failed and an alert was already sent.
                if (SQL == null) return;
                if (rbtResult.Text == "OK")
                {
                    // The NG select mixes SUM aggregates with plain columns, so it needs a GROUP
                    // BY over every plain column. In that form NGQty is the per-group total of the
                    // four defect counts. The ORDER BY in stor has to come after that GROUP BY.
                    SQL += stor;
                }
                else
                {
                    SQL += " group by lvbarcode ,username,create_date,qty,product,shift,department,ngbarcode,titleQty,charcterQty,supeiQty,appearQty " + stor;
                }
                // Saved before paging so that export returns every matching row, not just this
                // page.
                toExcelSQL = SQL;
                TotalRecordCount = 0;
                DataTable dt = rpsManage.QueryLikeCondition(SQL, pageIndex, pageSize, out TotalRecordCount);
                // Ceiling division: 23 records at size 10 gives 23 % 10 = 3, so 2 + 1 = 3 pages;
                // 20 records gives exactly 2.
                TotalPageCount = TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1;

                // The pager is bound even when the result is empty, so it can show zero pages.
                ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);
                if (dt != null && dt.Rows.Count > 0)
                {
                    if (rbtResult.Text.Trim() == "OK")
                    {
                        // Caches only the current page's rows; the PageIndexChanging handlers and
                        // BindgvData read this key.
                        Session["AssemblyLVMoveStationCheckDetailReportMaster:gvData"] = dt;
                        gvData.Dispose();
                        gvData.DataSource = dt;
                        gvData.DataBind();
                        gvData.Visible = true;
                        gvNGTab.Visible = false;
                        gvTab.Visible = true;
                        lblTiltQty.Visible = false;
                        lblAppearQty.Visible = false;
                        lblCharacterQty.Visible = false;
                        lblSuPiQty.Visible = false;

                    }
                    else
                    {
                        Session["AssemblyLVMoveStationCheckDetailReportMaster:gvNGData"] = dt;
                        gvNGData.Dispose();
                        gvNGData.DataSource = dt;
                        gvNGData.DataBind();
                        // Hides the grid's last column in NG mode.
                        gvNGData.Columns[gvNGData.Columns.Count - 1].Visible = false;
                        gvNGData.Visible = true;
                        gvTab.Visible = false;
                        gvNGTab.Visible = true;
                        lblTiltQty.Visible = true;
                        lblAppearQty.Visible = true;
                        lblCharacterQty.Visible = true;
                        lblSuPiQty.Visible = true;
                    }

                    // Totals come from a separate aggregate query over the whole filter, not from
                    // the page just fetched.
                    string[] quantities = getTotalCount();
                    if (rbtResult.Text.Trim() == "OK")
                    {
                        // A database NULL converts to "" and is shown as 0. "#,##0" groups
                        // thousands, so 12345 displays as 12,345.
                        lblQuantity.Text = string.Format("{0:#,##0}", int.Parse(quantities[0] == "" ? "0" : quantities[0]));
                    }
                    else
                    {
                        lblQuantity.Text = string.Format("{0:#,##0}", int.Parse(quantities[0] == "" ? "0" : quantities[0]));
                        lblTiltQty.Text = string.Format("Tilt不良数量:{0:#,##0}PCS", int.Parse(quantities[1] == "" ? "0" : quantities[1]));
                        lblCharacterQty.Text = string.Format("特性不良数量:{0:#,##0}PCS", int.Parse(quantities[2] == "" ? "0" : quantities[2]));

                        // Index order follows getTotalCount: [1] tilt, [2] character, [3] supei,
                        // [4] appear.
                        lblAppearQty.Text = string.Format("外觀不良数量:{0:#,##0}PCS", int.Parse(quantities[4] == "" ? "0" : quantities[4]));
                        lblSuPiQty.Text = string.Format("锁配不良数量:{0:#,##0}PCS", int.Parse(quantities[3] == "" ? "0" : quantities[3]));
                    }

                }
                else
                {
                    // With no rows, both grids are hidden and every label is reset to a zero text.
                    gvData.Visible = false;
                    gvNGData.Visible = false;
                    lblQuantity.Text = "0";
                    lblTiltQty.Text = "Tilt不良数量:0PCS";
                    lblCharacterQty.Text = "特性不良数量:0PCS";
                    lblAppearQty.Text = "外觀不良数量:0PCS";
                    lblSuPiQty.Text = "锁配不良数量:0PCS";
                }

            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(base.Master.Page, MessageType.Error, ex.Message);

            }

        }
        /// <summary>
        /// Validates the query date, picks the base select for the result mode and appends the
        /// filters. It returns null after alerting the user when the date is missing or unparsable.
        /// </summary>
        private string SQLDataString()
        {
            string SQL;

            // Quotes are stripped before the length check, so input made only of quotes counts as
            // empty.
            if (txtQueryDate.Text.Trim().Replace("'", "").Length == 0)
            {
                base.WriteClientMessageForAjax(base.Master.Page, Fenreno.BLL.MessageType.Alert, Resources.Message.MustInput, lblDate.Text);
                return null;
            }

            try
            {
                // Parsed here only to validate; getSqlCondition converts the text again.
                DateTime.Parse(txtQueryDate.Text);
            }
            catch (System.Exception)
            {
                base.WriteClientMessageForAjax(base.Master.Page, Fenreno.BLL.MessageType.Alert, Resources.Message.FormatError, lblDate.Text);
                return null;
            }
            SQL = string.Empty;
            if (rbtResult.Text.Trim() == "OK")
            {
                // In Oracle '' is NULL, and DECODE matches NULL to NULL. So when any of the four
                // defect counts is NULL the sum is NULL and qty is shown unchanged. Otherwise qty
                // minus defects is shown: 100 with counts 2, 1, 0, 3 gives 94.
                SQL = @"select LVBarCode,userName,create_date,product,shift, department ,
                     decode(titleQty+charcterQty+supeiQty+appearQty,'',qty,qty-(titleQty+charcterQty+supeiQty+appearQty)) qty
                   from ZZ_AS_Move_STATION_SUMMARY ";
            }
            else
            {
                // NG mode keeps only rows that have a nonzero defect total or an NG barcode.
                SQL = @"select LVBarCode,userName,create_date,Qty,product,shift, department,NGBarCode,titleQty,charcterQty,supeiQty,appearQty,
     SUM(TITLEQTY)+SUM(CHARCTERQTY)+SUM(SUPEIQTY)+SUM(APPEARQTY) NGQty 
      from ZZ_AS_Move_STATION_SUMMARY WHERE ((titleQty+charcterQty+supeiQty+appearQty)!=0 
                OR (NGBARCODE) IS NOT NULL )";
            }

            String condition = getSqlCondition();
            // The NG base already has a WHERE, so the condition's leading WHERE becomes AND. The
            // check is case-sensitive and the OK base contains no uppercase WHERE.
            if (SQL.IndexOf("WHERE") > 0)
            {
                condition = condition.Replace("WHERE", "AND");
            }

            SQL += condition;
            // Sets the default order here, so stor is never null when QueryData appends it.
            if (stor == "" || stor == null) { stor = " ORDER BY CREATE_DATE "; }
            return SQL;
        }
        /// <summary>
        /// Builds the filter text. The first clause gets WHERE and later ones AND, decided by
        /// whether the builder is still empty.
        /// </summary>
        private string getSqlCondition()
        {
            StringBuilder strCondition = new StringBuilder();
            string startTime = string.Empty;
            string endTime = string.Empty;


            // previousDate is the query date minus one day and queryDate the date itself. Both use
            // the invariant yyyy-MM-dd form to match the TO_DATE mask.
            var d = Convert.ToDateTime(txtQueryDate.Text);
            d = d.AddDays(-1);
            string previousDate = d.ToString("yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo);
            string queryDate = d.AddDays(1).ToString("yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo);
            if (!string.IsNullOrEmpty(ddlProduct.SelectedValue.Trim()))
            {
                // Filters on the item's text (the category number), not on its SID value, with
                // quotes doubled. The text filters below strip quotes, uppercase the input and
                // match it as a LIKE prefix.
                var product = ddlProduct.SelectedItem.Text.Trim().Replace("'", "''");
                strCondition.AppendFormat(" {0} product ='{1}' " + Environment.NewLine, strCondition.Length > 0 ? "AND" : "WHERE", product);
            }

            if (!string.IsNullOrEmpty(txtTeam.Text.Trim()))
            {
                string team = txtTeam.Text.Trim().ToUpper().Replace("'", "");
                strCondition.AppendFormat(" {0}  department LIKE '{1}%' " + Environment.NewLine, strCondition.Length > 0 ? "AND" : "WHERE", team);
            }

            if (!string.IsNullOrEmpty(txtUserName.Text.Trim()))
            {
                string userName = txtUserName.Text.Trim().ToUpper().Replace("'", "");
                strCondition.AppendFormat(" {0} userName LIKE '{1}%' " + Environment.NewLine, strCondition.Length > 0 ? "AND" : "WHERE", userName);
            }

            if (!string.IsNullOrEmpty(txtLVBarCode.Text.Trim()))
            {
                string lvBarCode = txtLVBarCode.Text.Trim().ToUpper().Replace("'", "");
                strCondition.AppendFormat(" {0} LVBarCode LIKE '{1}%' " + Environment.NewLine, strCondition.Length > 0 ? "AND" : "WHERE", lvBarCode);
            }

            // Shift windows: "1" runs from 08:00 to 20:00 on the query date. "2" runs from 20:00
            // the previous day to 08:00 on the query date. Any other value takes the full span
            // from 20:00 the previous day to 20:00 on the query date.
            if (ddlWorkType.SelectedValue == "1")
            {
                startTime = queryDate + " 08:00:00";
                endTime = queryDate + " 20:00:00";
            }
            else if (ddlWorkType.SelectedValue == "2")
            {
                startTime = previousDate + " 20:00:00";
                endTime = queryDate + " 08:00:00";
            }
            else
            {
                startTime = previousDate + " 20:00:00";
                endTime = queryDate + " 20:00:00";
            }
            // An empty shift value adds no time filter at all, even though the else branch
            // computed times.
            if (ddlWorkType.SelectedValue != string.Empty && ddlWorkType.SelectedValue != null)
            {
                // The range is half-open (>= start, < end), so a record stamped exactly 20:00
                // belongs only to the window that begins then.
                strCondition.AppendFormat(" {0} CREATE_DATE >= TO_DATE('{1}','YYYY-MM-DD HH24:MI:SS') " + Environment.NewLine, strCondition.Length > 0 ? "AND" : "WHERE", startTime);
                strCondition.AppendFormat(" {0} CREATE_DATE < TO_DATE('{1}','YYYY-MM-DD HH24:MI:SS')  " + Environment.NewLine, strCondition.Length > 0 ? "AND" : "WHERE", endTime);
            }
           
            return strCondition.ToString();
        }

        /// <summary>
        /// Pages through the Session cache instead of re-querying, and the cache holds only the
        /// rows of QueryData's current page.
        /// </summary>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            if (rbtResult.Text.Trim() == "OK")
            {
                gvData.PageIndex = e.NewPageIndex;

                gvData.DataSource = (System.Data.DataTable)Session["AssemblyLVMoveStationCheckDetailReportMaster:gvData"];
                gvData.DataBind();
            }
            else
            {
                gvNGData.PageIndex = e.NewPageIndex;

                gvNGData.DataSource = (System.Data.DataTable)Session["AssemblyLVMoveStationCheckDetailReportMaster:gvNGData"];
                gvNGData.DataBind();
            }
        }

        /// <summary>
        /// Pager events re-run the query at the page the pager now holds.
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
                WriteClientMessageForAjax(this.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Saves the row's colour in a page-global JavaScript variable for restoring on mouseout.
        /// gvData_RowCreated, raised earlier for each bound row, sets the same two attribute keys.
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
        /// Re-runs the last query without paging and binds the result into the grid for the current
        /// mode with paging turned off. ExcelUtil.SaveToExcel then writes that grid to the
        /// response.
        /// </summary>
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {

            // Empty means no query has run in this page's view state.
            if (toExcelSQL == "" || toExcelSQL == null)
            {
                WriteClientMessageForAjax(base.Master.Page, MessageType.Alert, "没有数据可导出", "");
                return;
            }
            try
            {
                string res = "";
                // The new grid is replaced at once by a page grid, so the export uses that grid's
                // column definitions.
                GridView gvExp = new GridView();
                if (rbtResult.Text == "OK")
                {
                    gvExp = gvData;
                }
                else
                {
                    gvExp = gvNGData;
                }
                gvExp.AllowPaging = false;
                DataTable dt = rpsManage.ABClearInOutQueryData(toExcelSQL);
                if (dt.Rows.Count == 0)
                {
                    WriteClientMessageForAjax(base.Master.Page, MessageType.Alert, "没有数据可导出", "");
                    return;
                }
                gvExp.DataSource = dt;
                gvExp.DataBind();
                if (ExcelUtil.SaveToExcel(fileName, gvExp, base.Response, out res))
                {

                    WriteClientMessageForAjax(base.Master.Page, MessageType.Alert, Resources.SelteRiaFace.ExportSuccess);
                }
                else
                {
                    WriteClientMessageForAjax(base.Master.Page, MessageType.Alert, Resources.SelteRiaFace.ExportFail);
                }
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(base.Master.Page, MessageType.Error, ex.Message);
            }

        }
        /// <summary>
        /// Deletes the files in dir whose full path contains userID. Subdirectories fail
        /// File.Exists and are left alone. Attributes are reset to Normal before File.Delete, and
        /// any error is rethrown.
        /// </summary>
        private static void DeleteFolder(string dir, string userID)
        {
            try
            {
                string[] files = Directory.GetFileSystemEntries(dir);
                for (int i = 0; i < files.Length; i++)
                {
                    string path = files[i];
                    // A plain substring test on the full path, so a directory name containing
                    // userID makes every file in it match.
                    if (!path.Contains(userID))
                    {
                        continue;
                    }
                    if (File.Exists(path))
                    {
                        FileInfo fileInfo = new FileInfo(path);
                        if (fileInfo.Attributes.ToString().IndexOf("Readonly") != 1)
                        {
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
        /// With "*" the grid's PageSize stays unchanged, and QueryData derives pageSize again
        /// anyway. The query restarts at page 0.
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
        /// Clicking the same column again flips ASC and DESC, and a new column starts at ASC. For
        /// example, clicking CREATE_DATE twice gives ASC, then DESC. The state is kept in gvData's
        /// attributes.
        /// </summary>
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            String strSortExpression = e.SortExpression;
            String strSortDirection = "ASC";
            if (strSortExpression == gvData.Attributes["SortExpression"])
            {
                strSortDirection = gvData.Attributes["SortDirection"].ToString() == strSortDirection ? "DESC" : strSortDirection = "ASC";
            }
            gvData.Attributes["SortExpression"] = strSortExpression;
            gvData.Attributes["SortDirection"] = strSortDirection;

            BindgvData();
        }
        /// <summary>
        /// Turns the stored sort column and direction into stor, then re-queries at the pager's
        /// current page so the order is applied server-side.
        /// </summary>
        private void BindgvData()
        {
            string strSortExpression = gvData.Attributes["SortExpression"];
            string strSortDirection = gvData.Attributes["SortDirection"];
            DataTable dtData;
            if (rbtResult.Text.Trim() == "OK")
            {
                dtData = (DataTable)Session["AssemblyLVMoveStationCheckDetailReportMaster:gvData"];
            }
            else
            {
                dtData = (DataTable)Session["AssemblyLVMoveStationCheckDetailReportMaster:gvNGData"];
            }

            if (!(string.IsNullOrEmpty(strSortExpression) || string.IsNullOrEmpty(strSortDirection)))
            {
                stor = " ORDER BY " + String.Format("{0} {1}", strSortExpression, strSortDirection);
            }
            QueryData(ucPaging.PageIndex);

        }
        /// <summary>
        /// Unpaged query through DBlayer, used for the totals.
        /// </summary>
        private DataTable getResult(string sql)
        {
            // 取資料
            return DBlayer.ExecuteQuery(sql);
        }
        /// <summary>
        /// Returns five slots. OK mode fills only [0], NG mode fills all five, and the slots stay
        /// null when no row comes back.
        /// </summary>
        private string[] getTotalCount()
        {

            var isNG = false;
            string sql = string.Empty;
            string[] quantities = new string[5];
            if (rbtResult.Text.Trim() == "OK")
            {
               
                // Per-row arithmetic with a NULL count yields NULL, which SUM skips. Such rows
                // therefore add nothing here, while the list query's DECODE shows their full qty.
                sql += @"SELECT 
                        sum(qty-titleqty-charcterqty-supeiqty-appearqty) QUANTITY from  ZZ_AS_Move_STATION_SUMMARY";
            }
            else
            {
                sql += @"SELECT sum(titleqty) titleqty,sum(charcterQty) charcterQty,sum(supeiqty)supeiqty,sum(appearqty)appearqty,
                SUM(TITLEQTY)+SUM(CHARCTERQTY)+SUM(SUPEIQTY)+SUM(APPEARQTY) QUANTITY 
                from  ZZ_AS_Move_STATION_SUMMARY WHERE ((titleQty+charcterQty+supeiQty+appearQty)!=0 OR (NGBARCODE) IS NOT NULL)";
                isNG = true;
            }

            // Uses the same filter as the list so the totals match the grid's criteria across all
            // pages.
            string condition = getSqlCondition();
            if (sql.IndexOf("WHERE") > 0)
            {
                condition = condition.Replace("WHERE", "AND");
            }

            sql += condition;

            DataTable dt = getResult(sql);
            if (dt != null && dt.Rows.Count != 0 && !isNG)
            {
                quantities[0] = dt.Rows[0]["QUANTITY"].ToString();
            }
            else if (dt != null && dt.Rows.Count != 0 && isNG)
            {

                quantities[0] = dt.Rows[0]["QUANTITY"].ToString();
                quantities[1] = dt.Rows[0]["titleqty"].ToString();
                quantities[2] = dt.Rows[0]["charcterQty"].ToString();
                quantities[3] = dt.Rows[0]["supeiqty"].ToString();
                quantities[4] = dt.Rows[0]["appearqty"].ToString();
            }
            return quantities;
        }

        /// <summary>
        /// Items show the category number and carry the SID. The blank first item has an empty
        /// value, which getSqlCondition treats as no product filter.
        /// </summary>
        private void BindProduct()
        {

            ddlProduct.Items.Clear();
            string sql = " SELECT PARTNO_CATEGORY_SID,PARTNO_CATEGORY_NO,PARTNO_CATEGORY_NAME FROM ZZ_PARTNO_CATEGORY ";
            DataTable dt = DBlayer.ExecuteQuery(sql);

            if (dt != null && dt.Rows.Count != 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ListItem item = new ListItem();
                    item.Text = dt.Rows[i]["PARTNO_CATEGORY_NO"].ToString();
                    item.Value = dt.Rows[i]["PARTNO_CATEGORY_SID"].ToString();
                    ddlProduct.Items.Add(item);
                }

            }
            ddlProduct.Items.Insert(0, new ListItem("", ""));
            ddlProduct.SelectedIndex = 0;
        }

        /// <summary>
        /// Like gvData_PageIndexChanging, it chooses the grid and cache by result mode.
        /// </summary>
        protected void gvNGData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            if (rbtResult.Text.Trim() == "OK")
            {

                gvData.PageIndex = e.NewPageIndex;

                gvData.DataSource = (System.Data.DataTable)Session["AssemblyLVMoveStationCheckDetailReportMaster:gvData"];
                gvData.DataBind();

            }
            else
            {
                gvNGData.PageIndex = e.NewPageIndex;

                gvNGData.DataSource = (System.Data.DataTable)Session["AssemblyLVMoveStationCheckDetailReportMaster:gvNGData"];
                gvNGData.DataBind();
            }
        }

        protected void gvNGData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
            }

        }

        /// <summary>
        /// Calls the client-side functions SetNewStyle and SetOldStyle for hover styling. Errors
        /// are reported with the non-AJAX WriteClientMessage.
        /// </summary>
        protected void gvNGData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                switch (e.Row.RowType)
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
                base.WriteClientMessage(this.Page, Fenreno.BLL.MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// Keeps its sort state in gvData's attributes, which is where BindgvData reads it. Both
        /// grids therefore share one sort column and direction.
        /// </summary>
        protected void gvNGData_Sorting(object sender, GridViewSortEventArgs e)
        {
            String strSortExpression = e.SortExpression;
            String strSortDirection = "ASC";
            if (strSortExpression == gvData.Attributes["SortExpression"])
            {
                strSortDirection = gvData.Attributes["SortDirection"].ToString() == strSortDirection ? "DESC" : strSortDirection = "ASC";
            }
            gvData.Attributes["SortExpression"] = strSortExpression;
            gvData.Attributes["SortDirection"] = strSortDirection;

            BindgvData();
        }

        /// <summary>
        /// Sets the same hover handlers on gvData rows as gvNGData_RowCreated does on gvNGData
        /// rows.
        /// </summary>
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                switch (e.Row.RowType)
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
                base.WriteClientMessage(this.Page, Fenreno.BLL.MessageType.Error, ex.Message);
            }
        }
    }
}
