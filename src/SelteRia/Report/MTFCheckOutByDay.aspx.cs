/*
 * Renders a paged report of in and good quantities from zz_mtfcheckout_summary, summed per shift
 * and machine type for one shift date. On the first request it fills the machine-type drop-down
 * and defaults the date to today. Later AJAX refreshes are routed by the sender's CallbackArgument
 * attribute to a new query, a page-size change, a show/hide toggle, or a re-query at the paging
 * control's current page. QueryData binds one page to the grid and stores that page and the
 * unpaged grouped result in Session. The unpaged result feeds the footer totals and the Excel
 * export, and sorting is carried to the SQL through gvData attributes and rowFilter.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Fenreno.BLL;
using System.IO;

namespace SelteRia.Report
{
    public partial class MTFCheckOutByDay : PageBase
    {
        /// <summary>
        /// Default only; overwritten from ddltopN before every query, with "*" mapped to 10.
        /// </summary>
        int pageSize = 15;

        int TotalPageCount;
        int TotalRecordCount;
        string userID = "Admin";
        string fileName = "MTFCheckOutByDay.xls";
        RpsManage rpsManage = new RpsManage();
        FenrenoExtendion.Common.DataBaseLayer DBlayer = new FenrenoExtendion.Common.DataBaseLayer();
        /// <summary>
        /// Cleared and refilled with the fetched page on each QueryData call.
        /// </summary>
        System.Data.DataTable dv = new System.Data.DataTable();

        #region response event
        /// <summary>
        /// Permission check and title run on every request; the type list and default date are set
        /// only on the first request so postbacks keep the user's choices.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //权限判断  
            checkUserPermission("MTFCheckOutByDay.aspx");
            lblFunctionTitle.Text = GetProName("MTFCheckOutByDay.aspx");
            if (!IsPostBack)
            {
                txtStartDate.Attributes.Add("readonly", "true");
                // Session["UserID"] must be set, or ToString throws.
                userID = Session["UserID"].ToString(); ;
                SetControlsCallbackArgument();
                BindType();
                // Slashes replace any hyphens from the culture's short date so SQLDataString can
                // parse the text back.
                this.txtStartDate.Text = System.DateTime.Now.ToShortDateString().Replace("-", "/");
            }
        }

        private void SetControlsCallbackArgument()
        {
            this.ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            this.ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            this.ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            this.ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
            this.ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
        }

        protected void UpdatePanel1_AJAXRefresh(Object sender, EventArgs e)
        {
            WebControl WCC = null;

            // Checked before the cast below, which would throw for the paging user control because
            // it is not a WebControl.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                onDataTableMovePaged();
                return;
            }
            else
            {
                WCC = (WebControl)sender;

                // An unknown or absent CallbackArgument falls through without action.
                switch (WCC.Attributes["CallbackArgument"])
                {
                    case "ImgBtnQuery":
                        QueryData(0);
                        break;
                    case "ddltopN":
                        ddltopN_SelectedIndexChanged();
                        break;
                    case "ImgBtn_Hide_show":
                        ShowOrHide();

                        break;
                    case "ucPaging":
                        break;
                }
            }
        }
        #endregion
        //查询 初填充不分页的数据
        protected void QueryData(int pageIndex)
        {
            try
            {
                dv.Clear();
                // "*" still pages, by 10 rows.
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                string strSql = SQLDataString();
                if (strSql == null)
                    return;
                // The order by clause follows the group by, so a sort expression must name a
                // selected column or alias.
                strSql += rowFilter;
                TotalRecordCount = 0;
                // Returns one page and the total number of grouped rows through the out parameter.
                DataTable dt = rpsManage.QueryLikeCondition(strSql, pageIndex, pageSize, out TotalRecordCount);
                // Unpaged run of the same SQL, used by the footer totals and the export.
                Session["MTFCheckOutByDay:dtTotal"] = rpsManage.ABClearInOutQueryData(strSql);//添加一个表，用来显示合计汇总信息

                // Ceiling division: 16 groups at 15 per page gives 1 + 1 = 2 pages; 15 gives 1.
                TotalPageCount = (TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : (TotalRecordCount / pageSize) + 1);
                if (dt != null)
                {
                    ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);
                    Session["MTFCheckOutByDay:gvData"] = dt;

                    dv.Merge(dt);
                    gvData.DataSource = dv;
                    // Binding raises RowDataBound, whose footer reads the dtTotal entry stored
                    // above.
                    gvData.DataBind();
                }
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, Resources.SelteRiaFace.SearchFail);
            }
        }

        private string SQLDataString()
        {

            if (txtStartDate.Text.Trim().Length == 0)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Normal, Resources.Message.MustInput, this.lbstartdate.Text);
                return null;
            }

            // sdate is compared with the chosen date as a yyyyMMdd string, so exactly one shift
            // date is selected.
            string Day = Convert.ToDateTime(txtStartDate.Text.Trim()).ToString("yyyyMMdd");
            string strSql;
            // Shift and type use like without added wildcards, so a drop-down value of "%" matches
            // every row and any other value matches only that exact text. nvl makes missing
            // quantities count as 0 in the sums.
            strSql = @"select 
                            sdate,--班别日期
                            gtype_no, --机种
                            sum(nvl(in_qty,0)) Inlot_qty,--进站数量
                            sum(nvl(oklot_qty,0)) oklot_qty ,--良品数量
                            Shift--班别
                            from zz_mtfcheckout_summary
                            where sdate='" + Day + @"'
                            AND shift like '" + EscapeSql(ddlShift.SelectedValue) + @"'
                         
                            and gtype_no like '" + EscapeSql(ddlType.SelectedValue) + @"'
                            group by sdate,Shift,gtype_no ";

            return strSql;
        }

        private static string EscapeSql(string value)
        {
            // Doubles single quotes so the value cannot end its SQL literal early; null passes
            // through.
            return value == null ? value : value.Replace("'", "''");
        }

        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvData.PageIndex = e.NewPageIndex;
            // Rebinds the cached page without querying again.
            gvData.DataSource = (DataTable)Session["MTFCheckOutByDay:gvData"];   //将数据重新绑定到gridview数据源上
            gvData.DataBind();
        }

        //筛选分页时分到谁就查询那夜的数据
        private void onDataTableMovePaged()
        {
            try
            {
                // Refreshes the page size, then re-queries at the paging control's page with the
                // current sort.
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);

                BindgvData();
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
                DataControlRowType dataRowType = e.Row.RowType;
                if (dataRowType == DataControlRowType.DataRow)
                {

                    //添加颜色变化事件
                    e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                    // Calls the client-side SetNewStyle and SetOldStyle functions on hover.
                    e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");

                }
            }
            catch (Exception ex)
            {
                WriteClientMessage(Page, MessageType.Error, ex.Message);
            }
        }

        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // RowDataBound follows RowCreated for bound rows, so these handlers replace the
                // ones set there.
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");

                // Cells 2 and 3 must be numeric; N0 gives whole numbers with group separators,
                // e.g. 1500 becomes 1,500 in an English culture.
                e.Row.Cells[2].Text = string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[2].Text));
                e.Row.Cells[3].Text = string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[3].Text));

            }
            else if (e.Row.RowType == DataControlRowType.Footer)
            {
                // Totals come from the unpaged result, so they cover all pages.
                System.Data.DataTable dt = SummaryData((System.Data.DataTable)Session["MTFCheckOutByDay:dtTotal"]);
                // The first footer cell shows the localised summary label.
                e.Row.Cells[0].Text = Resources.SelteRiaFace.Summary;
                e.Row.Cells[2].Text = string.Format("{0:N0}", Convert.ToDecimal(dt.Rows[0]["Inlot_qty"].ToString()));
                e.Row.Cells[3].Text = string.Format("{0:N0}", Convert.ToDecimal(dt.Rows[0]["oklot_qty"].ToString()));
            }
        }

        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            try
            {
                string resultString = "";
                GridView objGrid = gvData;
                // Binding the full unpaged result with paging off makes the export contain every
                // grouped row of the last query.
                objGrid.AllowPaging = false;
                objGrid.DataSource = (System.Data.DataTable)Session["MTFCheckOutByDay:dtTotal"];
                objGrid.DataBind();
                if (ExcelUtil.SaveToExcel(fileName, objGrid, Response, out resultString))
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Normal, Resources.SelteRiaFace.ExportSuccess);
                }
                else
                {
                    WriteClientMessageForAjax(Master.Page, MessageType.Normal, Resources.SelteRiaFace.ExportFail);
                }
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Deletes each file in dir whose full path contains userID after clearing its attributes;
        /// directories fail File.Exists and are skipped.
        /// </summary>
        private static void DeleteFolder(string dir, string userID)//前一个参数传的是路径，后一个传的是SID，将文件名中含有SID的文件给取出并删掉
        {
            try
            {
                string[] fileList = Directory.GetFileSystemEntries(dir);//返回文件系统条目的名称，GetFileSystemEntries作用是（返回指定目录中的文件和子目录名）

                for (int i = 0; i < fileList.Length; i++)
                {
                    string file = fileList[i];

                    if (!file.Contains(userID))
                    {
                        continue;
                    }
                    // 判断以文件夹名命名的文件方件是否存在
                    if (File.Exists(file))
                    {
                        // 根据路径字符串创建文件信息对象
                        FileInfo fileInfo = new FileInfo(file);
                        if (fileInfo.Attributes.ToString().IndexOf("Readonly") != 1)
                        {
                            fileInfo.Attributes = FileAttributes.Normal;// 去掉文件的Readonly特性
                        }
                        File.Delete(file);// 将文件删除
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        //更改取值范围时发生
        protected void ddltopN_SelectedIndexChanged()
        {
            // With "*" the sizes are left as they are; QueryData maps "*" to 10 regardless.
            if (ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                pageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }
            this.Page.Focus();
            // A new page size restarts at page 0.
            QueryData(0);
        }

        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {

            string field = e.SortExpression;
            string direction = "ASC";
            // Repeating the same column toggles ASC and DESC; a new column starts at ASC.
            if (field == gvData.Attributes["SortExpression"])//排序列与之前的相同
            {
                direction = (gvData.Attributes["SortDirection"].ToString() == direction) ? "DESC" : "ASC";
            }
            //保存相关属性值到视图状态
            gvData.Attributes["SortExpression"] = field;
            gvData.Attributes["SortDirection"] = direction;
            BindgvData();


        }

        private void BindgvData()
        {
            string sSortExpression = gvData.Attributes["SortExpression"];
            string sSortDirection = gvData.Attributes["SortDirection"];

            // Only a complete column and direction pair replaces rowFilter.
            if (!(string.IsNullOrEmpty(sSortExpression) || string.IsNullOrEmpty(sSortDirection)))
            {
                rowFilter = " order by " + string.Format("{0} {1}", sSortExpression, sSortDirection);
            }
            // Keeps the paging control's current page index while applying the new order.
            QueryData(ucPaging.PageIndex);

        }

        private DataTable SummaryData(DataTable dt)
        {
            try
            {
                // Clone copies only the schema; the single total row leaves the non-summed columns
                // null.
                DataTable dtTotal = dt.Clone();
                DataRow drTotal = dtTotal.NewRow();
                drTotal["Inlot_qty"] = 0;
                drTotal["oklot_qty"] = 0;
                foreach (DataRow dr in dt.Rows)
                {

                    // Empty values count as 0, e.g. 10, empty and 4 give 14; text that is not an
                    // integer makes Convert.ToInt32 throw, and the catch rethrows it.
                    drTotal["Inlot_qty"] = Convert.ToInt32(drTotal["Inlot_qty"].ToString()) + Convert.ToInt32(dr["Inlot_qty"].ToString() == "" ? "0" : dr["Inlot_qty"].ToString());
                    drTotal["oklot_qty"] = Convert.ToInt32(drTotal["oklot_qty"].ToString()) + Convert.ToInt32(dr["oklot_qty"].ToString() == "" ? "0" : dr["oklot_qty"].ToString());
                }

                dtTotal.Rows.Add(drTotal);
                return dtTotal;
            }
            catch (Exception)
            {
                throw;
            }

        }

        protected void BindType()
        {
            try
            {
                ddlType.Items.Clear();
                // Distinct non-null machine types; "%" is appended below as the all-types choice
                // and selected by default.
                string strSql = @"select  distinct p.gtype_no 
                        from zz_mtfcheckout_summary p  where p.gtype_no is not null";
                Session["MTFCheckOutByHour:Type"] = DBlayer.ExecuteQuery(strSql);
                ddlType.DataSource = (DataTable)Session["MTFCheckOutByHour:Type"];
                ddlType.DataTextField = "gtype_no";
                ddlType.DataValueField = "gtype_no";
                ddlType.DataBind();
                ddlType.Items.Add(new ListItem("==选择全部机种==", "%"));
                ddlType.SelectedValue = "%";
            }
            catch (Exception ex)
            {
                WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }
    }
}
