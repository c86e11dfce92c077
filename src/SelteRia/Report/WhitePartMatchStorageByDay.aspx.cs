/*
 * Runs a one-day report that sums quantities from zz_whitepmstorage_summary by day, shift group,
 * shift, machine type and match code, and shows the result in a paged, sortable grid. Ajax
 * postbacks arrive at UpdatePanel1_AJAXRefresh, which routes each one by the sending control's
 * CallbackArgument attribute to querying, page-size changes, panel toggling or paging. QueryData
 * builds the SQL through SQLDataString, fetches one page through RpsManage and also keeps the full
 * unpaged result in session, where the footer total and the Excel export read it. Sort state is
 * kept in the grid's Attributes and becomes an order-by clause on the next query.
 */
using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Fenreno.BLL;
using FenrenoExtendion.Common;

namespace SelteRia.Report
{
    public partial class WhitePartMatchStorageByDay : PageBase
    {
         /// <summary>
         /// Default rows per page; QueryData and onDataTableMovePaged overwrite it from ddltopN,
         /// where "*" maps to 10.
         /// </summary>
         int pageSize =  15;
         /// <summary>
         /// Set from the session only on the first request; each postback creates a new page
         /// instance, so there the field holds this default again.
         /// </summary>
         string userID = "Admin";
         string fileName = "WhitePartMatchStorageByDay.xls";
         RpsManage rpsManage = new RpsManage();
         private FenrenoExtendion.Common.DataBaseLayer DBlayer = new DataBaseLayer();
         /// <summary>
         /// Scratch table that QueryData clears and then refills with the fetched page before
         /// binding the grid.
         /// </summary>
         DataTable dv = new DataTable();
         private int TotalPageCount;
         private int TotalRecordCount;

        #region Init Event
        protected void Page_Load(object sender, EventArgs e)
        {
           
            // Runs on every request, postbacks included, before the first-load setup below.
            this.checkUserPermission("WhitePartMatchStorageByDay.aspx");            
            lblFunctionTitle.Text = base.GetProName("WhitePartMatchStorageByDay.aspx");

            if (!Page.IsPostBack)
            {
                txtStartDate.Attributes.Add("readonly", "true");
                // Requires Session["UserID"] to exist; if it is missing, ToString throws here.
                this.userID = this.Session["UserID"].ToString();
                this.SetControlsCallbackArgument();
                BindType();
                BindShiftGroup();
                // The short date pattern depends on the current culture; the Replace only has an
                // effect when that pattern uses dashes.
                txtStartDate.Text = DateTime.Now.ToShortDateString().Replace("-","/");


            }
        }
        private void SetControlsCallbackArgument()
        {
            // These attribute values are the keys that UpdatePanel1_AJAXRefresh switches on.
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");            
            ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
            ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
        }
        #endregion

        #region UpdatePanel_AJAXRefresh
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl wc = null;
            // The paging user control is recognised by its runtime type name and handled before
            // the cast to WebControl below.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                this.onDataTableMovePaged();
            }
            else
            {
                wc = (WebControl)sender;
                switch (wc.Attributes["CallbackArgument"])
                {
                    case "ImgBtnQuery":
                        QueryData(0);
                        break;
                    case "ddltopN":
                        ddltopN_SelectedIndexChanged();
                        break;
                    case "ImgBtn_Hide_show":
                        base.ShowOrHide();
                        break;
                    // Paging requests are already handled by the type check above, so this case
                    // does nothing.
                    case "ucPaging":
                        break;
                }
            }
        }
        #endregion

        #region Page Event

        /// <summary>
        /// pageIndex is 0 for a new query and the paging control's index when moving between pages
        /// or re-sorting.
        /// </summary>
        protected void QueryData(int pageIndex)
        {

            try
            {
                dv.Clear();

                this.pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                string SQLStr = SQLDataString();
                // A null means the date box was empty and a warning has already been sent to the
                // client.
                if (SQLStr == null) return;               

                // rowFilter carries the order-by clause that BindgvData builds from the current
                // sort, if there is one.
                SQLStr = SQLStr + rowFilter;
                this.TotalRecordCount = 0;
                DataTable dt = rpsManage.QueryLikeCondition(SQLStr, pageIndex, pageSize, out TotalRecordCount);

                // Keeps the whole unpaged result so the footer total and the export cover every
                // row, not only the current page.
                this.Session["WhitePartMatchStorageByDay:dtTotal"] = rpsManage.ABClearInOutQueryData(SQLStr); 

                // Rounds the page count up: 31 records at 15 per page gives 2 remainder 1, so 3
                // pages; 30 records gives exactly 2.
                this.TotalPageCount = TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1;
   
                if (dt != null)
                {
                    this.ucPaging.BindUI(gvData.ID, dt, pageIndex, this.TotalRecordCount, this.TotalPageCount);
                    this.Session["WhitePartMatchStorageByDay:gvData"] = dt;
                    dv.Merge(dt);
                    gvData.DataSource = dv;					
					gvData.DataBind();
                }

            }          
            catch (System.Exception)
            {
                // Any failure is reported as a generic search failure, and the exception detail is
                // dropped.
                base.WriteClientMessageForAjax(Master.Page, MessageType.Error, Resources.SelteRiaFace.SearchFail);

            }
        }
        /// <summary>
        /// Returns null when no date was entered; otherwise returns the grouped query without an
        /// order-by clause.
        /// </summary>
        private string SQLDataString()
        {
            if (txtStartDate.Text.Trim().Length == 0)
            {
                this.WriteClientMessageForAjax(Master.Page, MessageType.Warning, Resources.Message.MustInput, lbstartdate.Text);
                return null;
            }

            // The window runs from 20:00:00 on the day before the selected date up to 20:00:00 on
            // the selected date. For a selected day D the start is D−1 at 20:00:00 and the end is
            // D at 20:00:00.
            DateTime date = Convert.ToDateTime(txtStartDate.Text.Trim());
            date = date.AddDays(-1);
            string _startDate = date.ToString("yyyy/MM/dd") + " 20:00:00";
            date = Convert.ToDateTime(_startDate);
            date= date.AddDays(1);
            string _toDate = date.ToString();

            // Quotes in the filter values are doubled before they are embedded. Shift is matched
            // with LIKE and no wildcard. Shift group and machine type get a trailing %, so the "%"
            // value of the all-items entry matches everything, and NVL turns nulls into a space so
            // those rows still match.
            string queryString = @"SELECT distinct substr(dateshift(create_date), 1, 8) day,
                            shiftgroup, 
                            shift,
                            matchinetype,
                            matchcode, 
                            sum(qty)qty
                        FROM zz_whitepmstorage_summary
                        WHERE   Create_Date >= to_date('" + _startDate + @"','yyyy/MM/dd hh24:mi:ss') 
and create_date < to_date('" + _toDate + @"','yyyy/MM/dd hh24:mi:ss')   and shift like '" + ddlShift.SelectedValue.Replace("'", "''") + @"'  and NVL(shiftgroup,' ') like '" + ddlShiftGroup.SelectedValue.Replace("'", "''") + @"%' and NVL(matchinetype,' ') like '" + ddlGTtype.SelectedValue.Replace("'", "''") + @"%' group by substr(dateshift(create_date), 1, 8),
                                            shiftgroup, 
                                            shift, 
                                            matchinetype,
                                            matchcode  ";
            return queryString;
        }
        #endregion

        #region GView Event
        /// <summary>
        /// Pages within the last fetched page table kept in session, without querying again.
        /// </summary>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvData.PageIndex = e.NewPageIndex;
            gvData.DataSource = (DataTable)Session["WhitePartMatchStorageByDay:gvData"];
            gvData.DataBind();

        }
        private void onDataTableMovePaged()
        {
            try
            {
               
                this.pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);                
                    this.BindgvData();
               
            }
            catch (Exception ex)
            {

                base.WriteClientMessageForAjax(Page, MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// Adds hover handlers to data rows; for those same rows, RowDataBound then sets the same
        /// attribute names again.
        /// </summary>
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                DataControlRowType _rowType = e.Row.RowType;
                if (_rowType != DataControlRowType.DataRow)
                {
                    return;
                }               
                e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");

            }
            catch (Exception ex)
            {

                base.WriteClientMessage(Page, MessageType.Error, ex.Message);
            }
        }
        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
                // Column 4 holds qty; N0 formats a value such as 12345 as "12,345" using the
                // culture's group separator.
                e.Row.Cells[4].Text = string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[4].Text));

            }
            else if (e.Row.RowType == DataControlRowType.Footer)
            {
                // The footer total is computed from the full session result, so it covers all
                // pages.
                DataTable dt = SummaryData((DataTable)Session["WhitePartMatchStorageByDay:dtTotal"]);
                e.Row.Cells[0].Text = Resources.SelteRiaFace.Summary;
                e.Row.Cells[4].Text = string.Format("{0:N0}", Convert.ToDecimal(dt.Rows[0]["qty"].ToString()));
            }
        } 
        /// <summary>
        /// Turns off paging and binds the full session result so that SaveToExcel writes every row
        /// to the response as fileName.
        /// </summary>
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {

            try
            {
                string message = "";
                GridView _gv = this.gvData;
                _gv.AllowPaging = false;
              
                _gv.DataSource = (DataTable)Session["WhitePartMatchStorageByDay:dtTotal"];
                _gv.DataBind();
                if (Fenreno.BLL.ExcelUtil.SaveToExcel(fileName, _gv, Response, out message))
                {                 
                    base.WriteClientMessageForAjax(Master.Page, MessageType.Warning, Resources.SelteRiaFace.ExportSuccess);
                }
                else
                {
                    base.WriteClientMessageForAjax(Master.Page, MessageType.Warning, Resources.SelteRiaFace.ExportFail);
                }
            }
            catch (Exception ex)
            {

                base.WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }
       
        /// <summary>
        /// Deletes the files directly inside dir whose full path contains userID; entries that are
        /// not files are skipped by the File.Exists check, and errors are rethrown.
        /// </summary>
        private static void DeleteFolder(string dir, string userID)
        {
            try
            {             
                string[] files = Directory.GetFileSystemEntries(dir);

                foreach (string file in files)
                {
                    if (!file.Contains(userID)) 
                    {
                        continue;
                    }

                    if (File.Exists(file))
                    {
                        FileInfo fi = new FileInfo(file);
                        if (fi.Attributes.ToString().IndexOf("Readonly") != 1)
                        {
                            fi.Attributes = FileAttributes.Normal;
                        }

                        File.Delete(file);
                    }
                }
            }
            catch (Exception)
            {

                throw;
            } 
        }
        #endregion

        #region Control Event
        /// <summary>
        /// Any value other than "*" sets both the grid's and the query's page size, and the query
        /// then restarts at page 0.
        /// </summary>
        protected void ddltopN_SelectedIndexChanged()
        {
            if (ddltopN.SelectedValue != "*")
            {
                gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                pageSize = Convert.ToInt32(ddltopN.SelectedValue);
            }
            Page.Focus();
            QueryData(0);
        }
        /// <summary>
        /// Sorting again on the same field toggles between ASC and DESC; a new field always starts
        /// with ASC.
        /// </summary>
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string strField = e.SortExpression;
            string strDirection = "ASC";
            if (strField == gvData.Attributes["SortExpression"])
            {
                strDirection = gvData.Attributes["SortDirection"].ToString() == strDirection ? "DESC" : "ASC";
            }
            gvData.Attributes["SortExpression"] = strField;
            gvData.Attributes["SortDirection"] = strDirection;
            this.BindgvData();
        }
        private void BindgvData()
        {
            string strField = gvData.Attributes["SortExpression"];
            string strDirection = gvData.Attributes["SortDirection"];
            // An order-by is built only when both attributes are set and the field name is made of
            // word characters; otherwise rowFilter keeps its previous value.
            if (!(string.IsNullOrEmpty(strField) || string.IsNullOrEmpty(strDirection)) && Regex.IsMatch(strField, @"^\w+$"))
            {
                this.rowFilter = " order by " + String.Format("{0} {1}", strField, strDirection);
            }
            // Queries again at the paging control's current page.
            QueryData(this.ucPaging.PageIndex);
        }


        #endregion


        #region private mothod
        /// <summary>
        /// Returns a clone of dt's schema holding one row whose qty is the sum of all rows, with
        /// empty strings counted as 0. For example, qty values 5, "" and 7 give 12. The sum goes
        /// through Convert.ToInt32, so a value outside the int range throws, and the exception is
        /// rethrown.
        /// </summary>
        private DataTable SummaryData(DataTable dt)
        {
            try
            {
                DataTable _dt = dt.Clone();
                DataRow dr = _dt.NewRow();
                dr["qty"] = 0;
                foreach (DataRow _dr in dt.Rows)
                {
                dr["qty"] = Convert.ToInt32(dr["qty"].ToString()) + Convert.ToInt32(_dr["qty"].ToString() == "" ? "0" : _dr["qty"].ToString());
                }
                _dt.Rows.Add(dr);
                return _dt;
            }
            catch (System.Exception)
            {
			throw;
            }
        }
        #endregion


        /// <summary>
        /// Fills the machine-type list with the distinct non-null values, then appends an all-items
        /// entry whose value "%" matches every type in SQLDataString, and selects it.
        /// </summary>
        protected void BindType()
        {
            try
            {
                ddlGTtype.Items.Clear();
                string queryString = "select distinct matchinetype from zz_whitepmstorage_summary where matchinetype is not null";
                this.Session["WhitePartMatchStorageByDay:matchinetype"] = DBlayer.ExecuteQuery(queryString);
                ddlGTtype.DataSource = (DataTable)this.Session["WhitePartMatchStorageByDay:matchinetype"];
                ddlGTtype.DataTextField = "matchinetype";
                ddlGTtype.DataValueField = "matchinetype";
                ddlGTtype.DataBind();
                ddlGTtype.Items.Add(new ListItem("==选择全部==", "%"));
                ddlGTtype.SelectedValue = "%";

            }
            catch (System.Exception ex)
            {

                base.WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// Each row returned by the query becomes one list item, and "%" is appended and selected
        /// as the all-groups choice, as in BindType.
        /// </summary>
        protected void BindShiftGroup()
        {
            try
            {
                ddlShiftGroup.Items.Clear();
                string queryString = "select shiftgroup from zz_whitepmstorage_summary where  shiftgroup is not null";                
                this.Session["WhitePartMatchStorageByDay:ShiftGroup"] = DBlayer.ExecuteQuery(queryString);
                ddlShiftGroup.DataSource = (DataTable)this.Session["WhitePartMatchStorageByDay:ShiftGroup"];
                ddlShiftGroup.DataTextField = "shiftgroup";
                ddlShiftGroup.DataValueField = "shiftgroup";
                ddlShiftGroup.DataBind();
                ddlShiftGroup.Items.Add(new ListItem("==选择全部==", "%"));
                ddlShiftGroup.SelectedValue = "%";

            }
            catch (System.Exception ex)
            {

                base.WriteClientMessageForAjax(Master.Page, MessageType.Error, ex.Message);
            }
        }
    }
}
