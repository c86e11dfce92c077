/*
 * Shows a paged, filterable report over ZZ_IN_COME_PART_SUMMARY for a chosen date and shift. The
 * query button, the page-size list, the paging control and the show/hide button all reach
 * UpdatePanel1_AJAXRefresh, which dispatches on each control's CallbackArgument attribute.
 * QueryData gets the filtered SELECT from SQLDataString, which also fills the two total labels. It
 * then appends the ORDER BY held in stor, saves the full statement in toExcelSQL and binds one
 * page into gvData and ucPaging. Sorting rewrites stor and re-queries, and export reruns
 * toExcelSQL without paging.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.IO;

using Fenreno.BLL;
using Resources;
using FenrenoExtendion.Common;

namespace SelteRia.Report
{
    public partial class CoatedIncomePartHistoryMaster : PageBase
    {
        /// <summary>
        /// Default rows per page. QueryData overwrites it from ddltopN on every query and uses 10
        /// when "*" is selected.
        /// </summary>
        private int pageSize = 10;
        /// <summary>
        /// A new page instance is created for each request, so this holds the session value only
        /// during the first load and holds "Admin" on postbacks.
        /// </summary>
        private string userID = "Admin";
        /// <summary>
        /// Name handed to ExcelUtil.SaveToExcel for the exported file.
        /// </summary>
        private string fileName = "ProStorageReport.xls";


        private RpsManage rpsManage = new Fenreno.BLL.RpsManage();

        private DataBaseLayer DBlayer = new DataBaseLayer();

        #region paging define
        /// <summary>
        /// Filled by QueryData and passed to ucPaging within the same request. They are not kept
        /// between postbacks.
        /// </summary>
        private int TotalPageCount;     //总页数
        private int TotalRecordCount;   //总记录数
        #endregion
        /// <summary>
        /// ORDER BY clause appended to every query. It lives in ViewState so that a sort picked in
        /// one postback still applies to later paging and queries.
        /// </summary>
        private string stor
        {
            get { return (string)ViewState["Query:stor_VIEW"]; }
            set { ViewState["Query:stor_VIEW"] = value; }
        }
        /// <summary>
        /// Full SELECT with ordering from the last QueryData call. ImgBtnExportToExcel refuses to
        /// export while it is empty or null.
        /// </summary>
        private string toExcelSQL
        {
            get { return (string)ViewState["Query:toExcelSQL"]; }
            set { ViewState["Query:toExcelSQL"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included.
            checkUserPermission("CoatedIncomePartHistoryMaster.aspx");
            lblFunctionTitle.Text = "CO-01 镀膜日收料明细";
            if (!IsPostBack)
            {
                //userID is session
                userID = Session["UserID"].ToString();
                SetControlsCallbackArgument();
                BindType();
                // Only dashes are turned into slashes. Any other short-date format is left as it
                // is, and SQLDataString parses it with DateTime.Parse.
                txtDATE.Text = DateTime.Now.ToShortDateString().Replace("-", "/");
            }

        }
        #region 设置控件的CallbackArgument
        /// <summary>
        /// These attribute values are the keys that UpdatePanel1_AJAXRefresh switches on. Renaming
        /// one here means changing its case label there too.
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
        }
        #endregion

        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            System.Web.UI.WebControls.WebControl ctrl = null;//记录按哪个按钮可以返回是那个按钮的ID
            //用于判断
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                onDataTableMovePaged();

            }
            else
            {
                // Any other sender must be a WebControl or the cast throws. An unmatched
                // CallbackArgument does nothing, and "ucPaging" is a no-op because paging is
                // handled above.
                ctrl = (System.Web.UI.WebControls.WebControl)sender;
                switch (ctrl.Attributes["CallbackArgument"])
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
        }
        #region 分页

        /// <summary>
        /// pageIndex and pageSize go straight to QueryLikeCondition, and 0 is the first page.
        /// Exceptions become an AJAX error message instead of propagating.
        /// </summary>
        protected void QueryData(int pageIndex)
        {
            try
            {

                pageSize = ddltopN.SelectedValue == "*" ? 10 : System.Convert.ToInt32(ddltopN.SelectedValue);
                string searchSql = SQLDataString();
                // null means SQLDataString has already reported a blank or unparsable date, so the
                // grid keeps its previous contents.
                if (searchSql == null) return;
                searchSql += stor;
                // Saved before the query runs, so export uses it even if this page comes back
                // empty.
                toExcelSQL = searchSql;
                TotalRecordCount = 0;
                DataTable dt = rpsManage.QueryLikeCondition(searchSql, pageIndex, pageSize, out TotalRecordCount);
                // Ceiling division. With 23 records and size 10, 23 % 10 = 3, so 23 / 10 + 1 = 3
                // pages. With 20 records there are 2 pages, and 0 records give 0 pages.
                TotalPageCount = TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1; ;
                ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);

                if (dt != null)
                {
                    // The cached table lets gvData_PageIndexChanging rebind without going back to
                    // the database.
                    Session["ProStorageReport:gvData"] = dt;
                    gvData.DataSource = dt;
                    gvData.DataBind();
                }
                else
                {
                    // Overwrites the totals that SQLDataString has just set.
                    lblOnStorage.Text = "0";
                    lblCount.Text = "0";
                }
            }
            catch (Exception e)
            {
                base.WriteClientMessageForAjax(Master.Page, MessageType.Error, e.Message);

            }
        }

        /// <summary>
        /// Returns the SELECT plus its WHERE filters, or null after showing a message. As side
        /// effects it fills lblCount and lblOnStorage with sums over the same filters and gives
        /// stor a default.
        /// </summary>
        private string SQLDataString()
        {
            // Quotes are removed before the length check, so text made only of quotes counts as
            // blank.
            if (txtDATE.Text.Trim().Replace("'", "").Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Information, Message.MustInput, lblDATE.Text);
                return null;
            }
            try
            {
                DateTime.Parse(this.txtDATE.Text);
            }
            catch (Exception)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Information, Message.FormatError, lblDATE.Text);
                return null;
            }
            string where = "";
            // The SHIFT column compares the two-digit hour as text. Hours 08 through 19 give '日班'
            // and all other hours give '夜班'. "WHERE 1=1" lets every filter start with AND.
            string selectSql = " SELECT MATCHNO,PRODUCT,MATCHCODE||'-'||DW MATCH,ABCOUNT,QUANTITY,DEPARTMENT,(CASE WHEN (TO_CHAR(CREATE_DATE,'HH24')>'07' AND TO_CHAR(CREATE_DATE,'HH24')<'20') THEN '日班' ELSE '夜班' END) SHIFT,CREATEUSER,CREATE_DATE,CUSTSPEC,USERNAME,SYSDATE  FROM ZZ_IN_COME_PART_SUMMARY WHERE 1=1 ";
            // Each text filter is trimmed, has its single quotes removed and is matched as a
            // prefix with a trailing %.
            if (txtTeam.Text.Trim().Replace("'", "") != "")
            {
                where += " AND DEPARTMENT LIKE '" + this.txtTeam.Text.Trim().Replace("'", "") + "%'";
            }
            if (txtProduct.Text.Trim().Replace("'", "") != "")
            {
                where += " AND PRODUCT LIKE '" + this.txtProduct.Text.Trim().Replace("'", "") + "%'";
            }
            // Matches against the same MATCHCODE||'-'||DW concatenation that the MATCH column
            // shows.
            if (txtMatch.Text.Trim().Replace("'", "") != "")
            {
                where += " AND MATCHCODE||'-'||DW LIKE '" + this.txtMatch.Text.Trim().Replace("'", "") + "%'";
            }
            if (txtCUSTSPEC.Text.Trim().Replace("'", "") != "")
            {
                where += " AND CUSTSPEC LIKE  '" + this.txtCUSTSPEC.Text.Trim().Replace("'", "") + "%'";
            }
            //日期区间
            if (txtDATE.Text != "")
            {
                // For date D, '日班' covers D 08:00 to 20:00, '夜班' covers D-1 20:00 to D 08:00, and
                // '日夜班' covers D-1 20:00 to D 20:00. Any other value adds no date filter. BETWEEN
                // includes both ends, so a row stamped exactly 08:00:00 or 20:00:00 fits two
                // adjacent windows.
                if (ddlCoatedClass.Text == "日班")
                {
                    where += " AND CREATE_DATE BETWEEN TO_DATE('" + System.DateTime.Parse(txtDATE.Text).ToString("yyyy/MM/dd") + " 08:00:00','yyyy/MM/dd HH24:MI:SS') AND TO_DATE('" + System.DateTime.Parse(txtDATE.Text).ToString("yyyy/MM/dd") + " 20:00:00','yyyy/MM/dd HH24:MI:SS')";
                }
                if (ddlCoatedClass.Text == "夜班")
                {
                    where += " AND CREATE_DATE BETWEEN TO_DATE('" + System.DateTime.Parse(txtDATE.Text).AddDays(-1).ToString("yyyy/MM/dd") + " 20:00:00','yyyy/MM/dd HH24:MI:SS') AND TO_DATE('" + System.DateTime.Parse(txtDATE.Text).ToString("yyyy/MM/dd") + " 08:00:00','yyyy/MM/dd HH24:MI:SS')";

                }
                if (ddlCoatedClass.Text == "日夜班")
                {
                    where += " AND CREATE_DATE BETWEEN TO_DATE('" + System.DateTime.Parse(txtDATE.Text).AddDays(-1).ToString("yyyy/MM/dd") + " 20:00:00','yyyy/MM/dd HH24:MI:SS') AND TO_DATE('" + System.DateTime.Parse(txtDATE.Text).ToString("yyyy/MM/dd") + " 20:00:00','yyyy/MM/dd HH24:MI:SS')";

                }

            }

            // Only fills in ascending CREATE_DATE when no sort has been chosen, so a sort from
            // gvData_Sorting persists.
            if (stor == "" || stor == null) stor = " ORDER BY CREATE_DATE ASC";
            // Uses the same filters without ordering. SUM yields one row, holding empty values
            // when nothing matches.
            DataTable dtTotal = DBlayer.ExecuteQuery("SELECT SUM(QUANTITY),SUM(ABCOUNT) FROM ZZ_IN_COME_PART_SUMMARY  WHERE 1=1 " + where);

            if (dtTotal.Rows.Count > 0)
            {
                // An empty sum shows "0", and anything else is parsed with int.Parse and grouped,
                // so 1234567 becomes "1,234,567". A sum with a fraction or beyond int range
                // throws, and QueryData's catch reports it.
                lblCount.Text = dtTotal.Rows[0][0].ToString() == "" ? "0" : String.Format("{0:#,##0}", int.Parse(dtTotal.Rows[0][0].ToString()));
                lblOnStorage.Text = dtTotal.Rows[0][1].ToString() == "" ? "0" : String.Format("{0:#,##0}", int.Parse(dtTotal.Rows[0][1].ToString()));
            }

            return selectSql + where;
        }
        #endregion

        /// <summary>
        /// Pages through the table cached in session rather than re-querying.
        /// </summary>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvData.PageIndex = e.NewPageIndex;
            gvData.DataSource = (DataTable)Session["ProStorageReport:gvData"];
            gvData.DataBind();

        }
        private void onDataTableMovePaged()
        {
            try
            {
                int pageIndex = ucPaging.PageIndex;

                QueryData(pageIndex);
            }
            catch (Exception e)
            {
                WriteClientMessageForAjax(this.Page, MessageType.Error, e.Message);
            }
        }

        /// <summary>
        /// Gives data rows SetNewStyle and SetOldStyle hover handlers. gvData_RowDataBound runs
        /// later for bound rows and writes the same attribute names.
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
                else
                {
                    e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                    e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
                }
            }
            catch (Exception ex)
            {
                WriteClientMessage(this.Page, MessageType.Error, ex.Message);
            }
        }

        protected void gvData_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Keeps the row's previous background in the script variable aa so that mouseout
                // can restore it.
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
            }
        }

        /// <summary>
        /// Reruns the last query through ABClearInOutQueryData. It binds every row into gvData and
        /// has ExcelUtil.SaveToExcel write the grid to Response under fileName.
        /// </summary>
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            if (toExcelSQL == "" || toExcelSQL == null)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Information, "没有数据可导出", "");
                return;
            }

            try
            {
                string ErrorMessage = "";
                GridView grid = gvData;
                // Turns paging off so that the whole result set renders into the export.
                grid.AllowPaging = false;
                DataTable dt = rpsManage.ABClearInOutQueryData(toExcelSQL);
                if (dt.Rows.Count == 0)
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Information, "没有数据可导出", "");
                    return;
                }
                grid.DataSource = dt;
                grid.DataBind();
                if (ExcelUtil.SaveToExcel(fileName, grid, Response, out ErrorMessage))
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Information, SelteRiaFace.ExportSuccess);
                }
                else
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Information, SelteRiaFace.ExportFail);
                }

            }
            catch (Exception ex)
            {
                base.WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>   
        /// 删除目录下文件名含用户ID的文件   
        /// </summary>   
        /// <param name="dir">文件路径</param>   
        /// <param name="userID">用户ID</param>   
        private static void DeleteFolder(string dir, string userID)
        {
            try
            {
                string[] entries = Directory.GetFileSystemEntries(dir);
                foreach (string d in entries)
                {
                    // Only entries whose full path contains userID are touched. Directories fail
                    // the File.Exists test below and are skipped.
                    if (!d.Contains(userID)) continue;


                    if (File.Exists(d))
                    {
                        FileInfo fi = new FileInfo(d);
                        // The text test passes unless "Readonly" sits at index 1. In that case the
                        // attributes are reset to Normal so File.Delete can remove a read-only
                        // file.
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
                // The bare throw keeps the original stack trace for the caller.
                throw;
            }
        }
        protected void ddltopN_SelectedIndexChanged()
        {

            // "*" leaves gvData.PageSize and pageSize untouched, and QueryData then uses 10. The
            // query restarts at page 0 because the old index may exceed the new page count.
            if (this.ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(this.ddltopN.SelectedValue);
                pageSize = Convert.ToInt32(this.ddltopN.SelectedValue);
            }
            QueryData(0);
            gvData.Focus();
        }
        /// <summary>   
        /// 重新绑定   
        /// </summary>   
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            //排序方法提取
            //设定排列的条件
            string SortExpression = e.SortExpression;
            //设定默认排列为正序
            string SortDirection = "ASC";
            // Sorting the same column again flips ASC to DESC and back, and a different column
            // starts at ASC. The attributes ride in gvData's view state between postbacks.
            if (SortExpression == gvData.Attributes["SortExpression"])
            {
                SortDirection = (gvData.Attributes["SortDirection"].ToString() == SortDirection) ? "DESC" : "ASC";
            }
            gvData.Attributes["SortExpression"] = SortExpression;
            gvData.Attributes["SortDirection"] = SortDirection;
            BindgvData();
        }
        /// <summary>   
        /// 重新绑定   
        /// </summary>   
        private void BindgvData()
        {

            //排序方法提取   
            string strExp = gvData.Attributes["SortExpression"];
            string strDir = gvData.Attributes["SortDirection"];
            if (!(string.IsNullOrEmpty(strExp) || string.IsNullOrEmpty(strDir)))
            {
                // Stored in stor, so the ordering carries over to later paging and to export.
                stor = " ORDER BY " + string.Format("{0} {1}", strExp, strDir);
            }
            // Re-queries the current page instead of returning to the first.
            QueryData(ucPaging.PageIndex);
        }
        protected void BindType()
        {
        }
        protected void BindCustomer(string TypeName)
        {
        }
        protected void BindGseoPn(string TypeName, string CustomeName)
        {
        }
        public void ShowOrHide()
        {
            Control div_condition = FindControl("div_condition");
            // hidedstr names what the next click does. With "Show" the conditions are shown; any
            // other value, null included, hides them.
            if (hidedstr == "Show")
            {
                hidedstr = "Hide";
                div_condition.Visible = true;
            }
            else
            {
                hidedstr = "Show";
                div_condition.Visible = false;
            }
        }

    }
}
