/*
 * Serves a report page that queries rows of zz_vacuumbarcodereport_summary for a date-hour range
 * of at most one day, filtered by box-number prefix, bag-number prefix and GSEO PIN, and shows one
 * page of them in gvData with footer totals. AJAX refreshes arrive at UpdatePanel1_AJAXRefresh,
 * which routes each control by its CallbackArgument tag to a query, a page-size change, a
 * show/hide toggle or a date copy. QueryData asks SQLDataString to validate the inputs and build
 * the SQL, with GetDate turning the dates into to_date expressions, and appends any order-by
 * clause that BindgvData built from the sort stored on the grid. The current page and the full
 * unpaged result are kept under Session keys prefixed "VacuumBarCodeReport:"; GridView paging,
 * footer totals and the Excel export read them back.
 */
namespace SelteRia.Report
{
    using AjaxControlToolkit;
    using Resources;
    using Fenreno.BLL;
    using FenrenoExtendion.Common;
    using System;
    using System.Data;
    using System.IO;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Syncfusion.Web.UI.WebControls.Shared;
    using System.Web;

    /// <summary>
    /// Fields reset on every request, so state that must last between postbacks lives in Session or
    /// in gvData's Attributes.
    /// </summary>
    public class VacuumBarCodeReport : PageBase
    {
        #region  Member
        protected Label lblFunctionTitle;
        protected DropDownList ddltopN;
        protected ImageButton ImgBtn_Hide_show;
        protected ImageButton ImgBtnExport;               
        protected ImageButton ImgBtnQuery;
        protected UpdatePanel UpdatePanel4;
        protected HtmlGenericControl div_condition;
        protected Label lbstartdate;
        protected TextBox txtStartDate;
        protected CalendarExtender CalendarExtender1;
        protected DropDownList ddlStartTime;
        protected Label lblenddate;
        protected TextBox txtEndDate;
        protected CalendarExtender CalendarExtender2;
        protected DropDownList ddlEndTime;
        protected Label lblBox_NO;
        protected TextBox txtBox_NO;
		protected Label lblGseoPIN;
		protected DropDownList ddlGseoPIN;
        protected Label lblBagNo;
        protected TextBox txtBagNo;
        
               
        protected HtmlGenericControl divData;
        protected TabContainer TabContainer1;
        protected TabPanel TabPanel1;        
        protected HtmlGenericControl Div1;
        protected GridView gvData;
        protected global::SelteRia.UserControl.GridPagingControl ucPaging;
        protected WaitingPopup WaitingPopup1;
        
        /// <summary>
        /// QueryData overwrites this from ddltopN on each query, and the "*" choice maps to 10.
        /// </summary>
        private int pageSize = 15;

        /// <summary>
        /// QueryData fills both counts and passes them to ucPaging.BindUI.
        /// </summary>
        private int TotalPageCount;
        private int TotalRecordCount;
        /// <summary>
        /// Set from Session["UserID"] only on the first load; a postback gets a new page object, so
        /// this value returns to "Admin".
        /// </summary>
        private string userID = "Admin";
        private string fileName = "VacuumBarCodeReport.xls";
        
        private RpsManage rpsManage = new RpsManage();
        private DataBaseLayer DBlayer = new DataBaseLayer();
        
        /// <summary>
        /// Holds plain "date hour:mm:ss" text until GetDate rewrites it as SQL to_date text, so
        /// what it holds depends on how far SQLDataString has run.
        /// </summary>
        private string StartDate
        {
            get;
            set;
        }
        private string EndDate
        {
            get;
            set;
        }

        #endregion

        #region  Event Handle
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs before any binding, on first load and on every postback.
            this.checkUserPermission("VacuumBarCodeReport.aspx");
            this.lblFunctionTitle.Text = this.GetProName("VacuumBarCodeReport.aspx");           
            if (!this.IsPostBack)
            {
                // Both boxes become readonly in the browser, so their dates change through the
                // CalendarExtender pop-ups.
                this.txtStartDate.Attributes.Add("readonly", "true");
                this.txtEndDate.Attributes.Add("readonly", "true");
                
                // Throws a NullReferenceException if the session has no UserID entry.
                this.userID = this.Session["UserID"].ToString();
                this.SetControlsCallbackArgument();
				
				this.BindGseoPIN();
				
                // Both dates start at today; dashes that the current culture may produce become
                // slashes to match the 'yyyy/MM/dd' format used by GetDate.
                this.txtEndDate.Text = DateTime.Now.ToShortDateString().Replace("-", "/");
                this.txtStartDate.Text = DateTime.Now.ToShortDateString().Replace("-", "/");
            }
        }
               
        /// <summary>
        /// Each tag must match a case label in UpdatePanel1_AJAXRefresh exactly, or that control
        /// falls through to the default case and nothing happens.
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            this.ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            this.ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            
            this.ucPaging.Attributes.Add("CallbackArgument", "ucPaging");

            
            this.ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
            this.txtStartDate.Attributes.Add("CallbackArgument","txtStartDate");
        }

        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            // The paging control is recognised by the type name of its compiled user control, not
            // by its tag; every other sender is cast to WebControl, which throws for a sender of
            // any other type.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                this.onDataTableMovePaged();
            }
            else
            {
                WebControl ctrl = (WebControl)sender;
                
                switch (ctrl.Attributes["CallbackArgument"])
                {
                    case "ImgBtnQuery":
                        // A new query always starts again at page 0.
                        this.QueryData(0);
                        break;
                    case "ddltopN":
                        this.ddltopN_SelectedIndexChanged();
                        break;
                    case "ImgBtn_Hide_show":
                        this.ShowOrHide();
                        break;
                    case "ucPaging":
                        // Does nothing; paging events are already handled by the type check above.
                        break;                   
                    case "txtStartDate":
                        // Choosing a start date sets the end date to the same day, which keeps the
                        // default range within the one-day limit.
                        this.txtEndDate.Text = this.txtStartDate.Text;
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
                // A "*" selection does not mean all rows here; it pages by 10.
                this.pageSize = this.ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(this.ddltopN.SelectedValue);
                string SQLString = this.SQLDataString();
                // A null result means validation failed and a warning has already been sent to the
                // client.
                if (SQLString == null)
                {
                    return;
                }               
                
                // rowFilter carries the " order by ..." clause built by BindgvData, so the current
                // sort applies to every query after a sort.
                SQLString += this.rowFilter;

                DataTable dt;
                this.TotalRecordCount = 0;
                dt = this.rpsManage.QueryLikeCondition(SQLString, pageIndex, this.pageSize, out  this.TotalRecordCount);
                
                // The full result, not just this page, is stored for the footer totals in
                // gvData_RowDataBound and for ImgBtnExportToExcel.
                Session["VacuumBarCodeReport:dtTotal"] = this.rpsManage.ABClearInOutQueryData(SQLString);

                // Rounds up: 31 records at 15 per page gives 31 % 15 = 1, so 2 + 1 = 3 pages; 30
                // records give exactly 2.
                this.TotalPageCount = (this.TotalRecordCount % this.pageSize == 0) ? this.TotalRecordCount / this.pageSize : this.TotalRecordCount / this.pageSize + 1;  
              
                if (dt != null)
                {
                    this.ucPaging.BindUI(this.gvData.ID, dt, pageIndex, this.TotalRecordCount, this.TotalPageCount);
                    this.Session["VacuumBarCodeReport:gvData"] = dt;
                    this.gvData.DataSource = dt;
                    this.gvData.DataBind();                   
                }
               
            }
            catch (Exception ex)
            {
                // Every failure, including date parsing and database errors, shows the same
                // search-failed message without the exception detail.
                this.WriteClientMessageForAjax(this.Master.Page, MessageType.FAIL, SelteRiaFace.SearchFail);
            }
        }

        /// <summary>
        /// Returns null after showing a warning when a date is missing, reversed or spans more than
        /// a day; otherwise returns the SELECT text.
        /// </summary>
        private string SQLDataString()
        {
            if (this.txtStartDate.Text.Trim().Length == 0)
            {
                this.WriteClientMessageForAjax(this.Master.Page, MessageType.WARNING, Message.MustInput, this.lbstartdate.Text);
                return null;
            }            
            if (this.txtEndDate.Text.Trim().Length == 0)
            {
                this.WriteClientMessageForAjax(this.Master.Page, MessageType.WARNING, Message.MustInput, this.lblenddate.Text);
                return null;
            }
             
            
            // The start hour begins at :00:00 and the end hour runs to :59:59, so the whole end
            // hour is included; start hour 08 gives "<date> 08:00:00" and end hour 17 gives
            // "<date> 17:59:59".
            this.StartDate = this.txtStartDate.Text.Trim() + " " + ddlStartTime.SelectedValue.Trim() + ":00:00";
            this.EndDate = this.txtEndDate.Text.Trim() + " " + ddlEndTime.SelectedValue.Trim() + ":59:59";

            // Parsing uses the current culture; text that does not parse throws here, and the
            // catch in QueryData handles it.
            DateTime startTime = Convert.ToDateTime(this.StartDate);
            DateTime endTime = Convert.ToDateTime(this.EndDate);

            if (endTime < startTime)
            {
                this.WriteClientMessageForAjax(this.Master.Page, MessageType.WARNING, "结束时间不能大于开始时间!");
                return null;
            }

            // The span may be at most 24 hours: from 08:00:00 on one day, 07:59:59 the next day is
            // accepted, but 08:59:59 is rejected.
            if (startTime.AddDays(1) < endTime)
            {
                this.WriteClientMessageForAjax(this.Master.Page, MessageType.WARNING, "查询区间不得大于1天!");
                return null;
            }
      
            // Must come after the Convert.ToDateTime calls above, because afterwards StartDate and
            // EndDate hold SQL text that would no longer parse as dates.
            this.GetDate();

              // Single quotes are doubled in user text. The box and bag numbers are matched as
              // prefixes through a trailing %, and the PIN value is used as a whole LIKE pattern,
              // so the "%" item from BindGseoPIN matches every PIN.
              string SQLString = @"select create_date,match_no,substr(dateshift(create_date),9,2) shift,pkgplate_barcode,gkind,gseo_pin,cust,shift_dep,quantity,fqc_no,test_num,test_resault 
                            from zz_vacuumbarcodereport_summary A
                             where  A.create_date>=" + this.StartDate + " and A.create_date<=" + this.EndDate + " and A.pkgplate_barcode LIKE '" + this.txtBox_NO.Text.Trim().Replace("'", "''") + "%' and match_no like '" + this.txtBagNo.Text.Trim().Replace("'", "''") + "%' and A.gseo_pin like '" + this.ddlGseoPIN.SelectedValue.Replace("'", "''") + @"' ";

            return SQLString;      
        }       

        /// <summary>
        /// Uses the GridView's own paging over the rows cached by QueryData and does not run a new
        /// query.
        /// </summary>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            this.gvData.PageIndex = e.NewPageIndex;
            this.gvData.DataSource = (DataTable)this.Session["VacuumBarCodeReport:gvData"];
            this.gvData.DataBind();
        }
        //上一页。下一页
        private void onDataTableMovePaged()
        {
            // Re-reads the page size and rebinds at ucPaging's current page index through
            // BindgvData, which keeps the current sort.
            try
            {
                this.pageSize = this.ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(this.ddltopN.SelectedValue);
                this.BindgvData();
            }
            catch (Exception ex)
            {
                this.WriteClientMessageForAjax(this.Page, MessageType.FAIL, ex.Message);
            }
        }
        #region GridView
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.RowType != DataControlRowType.DataRow) { return; }
                // gvData_RowDataBound also sets onmouseover and onmouseout on data rows.
                e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
            }
            catch (Exception ex)
            {
                this.WriteClientMessage(this.Page, MessageType.FAIL, ex.Message);
            }
        }

        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");

                // Cells 7 and 9 are the quantity and test_num columns, shown with group separators
                // and no decimals, so 12345 appears as "12,345" in a culture that groups with
                // commas.
                e.Row.Cells[7].Text = string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[7].Text.Trim()));
                e.Row.Cells[9].Text = string.Format("{0:N0}", Convert.ToInt32(e.Row.Cells[9].Text));
              
            }
            if (e.Row.RowType == DataControlRowType.Footer)
            {
                // Footer totals are summed over the whole stored result, not just the rows on the
                // current page.
                DataTable dt = SummaryData((DataTable)Session["VacuumBarCodeReport:dtTotal"]);
                e.Row.Cells[0].Text = SelteRiaFace.Summary;
                e.Row.Cells[7].Text = string.Format("{0:N0}", Convert.ToInt32(dt.Rows[0]["quantity"].ToString()));
                e.Row.Cells[9].Text = string.Format("{0:N0}", Convert.ToInt32(dt.Rows[0]["test_num"].ToString()));
            }
        }
        #endregion
        protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
        {
            try
            {
                string path = "";
                GridView gridView = this.gvData;
                // Turns paging off and binds the full stored result, so the workbook holds every
                // row of the last query rather than one page.
                gridView.AllowPaging = false;
                gridView.DataSource = (DataTable)Session["VacuumBarCodeReport:dtTotal"];
                gridView.DataBind();
                // ExcelUtil writes the grid to the response under fileName and reports success or
                // failure through its return value.
                if (ExcelUtil.SaveToExcel(this.fileName, gridView, this.Response, out   path))
                {
                    this.WriteClientMessageForAjax(this.Master.Page, MessageType.PAGE, SelteRiaFace.ExportSuccess);
                }
                else
                {
                    this.WriteClientMessageForAjax(this.Master.Page, MessageType.PAGE, SelteRiaFace.ExportFail);
                }
            }
            catch (Exception ex)
            {
                this.WriteClientMessageForAjax(this.Master.Page, MessageType.FAIL, ex.Message);
            }
        }
       
        /// <summary>
        /// Deletes the files directly inside dir whose full path contains userID; folders are
        /// skipped because File.Exists is false for them, and any error is rethrown to the caller.
        /// </summary>
        private static void DeleteFolder(string dir, string userID)
        {
            try
            {
                string[] filesName = Directory.GetFileSystemEntries(dir);
                for (int i = 0; i < filesName.Length; i++)
                {
                    string eachName = filesName[i];
                    if (!eachName.Contains(userID)) {continue;}
                    if (File.Exists(eachName))
                    {
                        FileInfo file = new FileInfo(eachName);
                        //remove readonly in attributes and再重新赋值一个新 
                        if (file.Attributes.ToString().IndexOf("Readonly") != 1)
                        {
                            // The attributes are reset to Normal before File.Delete, since a
                            // read-only file cannot be deleted.
                            file.Attributes = FileAttributes.Normal;
                        }
                        File.Delete(eachName);
                    }
                   
                }

            }
            catch (System.Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// show content in the data grid
        /// </summary>
        protected void ddltopN_SelectedIndexChanged()
        {
            // With "*" the grid's PageSize is left unchanged, and QueryData then pages by 10.
            if (this.ddltopN.SelectedValue != "*")
            {    
                this.gvData.PageSize = Convert.ToInt32(this.ddltopN.SelectedValue);
                this.pageSize = Convert.ToInt32(this.ddltopN.SelectedValue);
            }
            
            this.QueryData(0);
        }

        /// <summary>
        ///the sorting of gridview
        /// </summary>
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string nowSortExpression = e.SortExpression;
            string sortDirection = "ASC";

            // Clicking the same column again flips between ASC and DESC, while a new column always
            // starts at ASC.
            if (nowSortExpression == this.gvData.Attributes["SortExpression"])
            {
                sortDirection = this.gvData.Attributes["SortDirection"].ToString() == sortDirection ? "DESC" : "ASC";
            }

            // Stored on the grid's Attributes so that BindgvData can read the sort back.
            this.gvData.Attributes["SortExpression"] = nowSortExpression;
            this.gvData.Attributes["SortDirection"] = sortDirection;

            this.BindgvData();
        }

        /// <summary>
        /// SortExpression 还有SortDirection我们需要用一个变量，或者页面的变量保存
        /// </summary>
        private void BindgvData()
        {
            string sortExpression = this.gvData.Attributes["SortExpression"];
            string sortDirection = this.gvData.Attributes["SortDirection"];
            // Without both values rowFilter keeps whatever it already holds, so an earlier sort
            // stays in force.
            if (!string.IsNullOrEmpty(sortExpression) && !string.IsNullOrEmpty(sortDirection))
            {
                this.rowFilter = " order by " + string.Format("{0} {1}", sortExpression, sortDirection);
            }
            // Reruns the query at the page ucPaging currently shows instead of going back to page
            // 0.
            this.QueryData(this.ucPaging.PageIndex);
        }

        /// <summary>
        /// Returns a table with the same columns and one row holding the sums of quantity and
        /// test_num; empty values count as 0, so 5, "" and 7 add up to 12, and an empty input gives
        /// a row of zeros.
        /// </summary>
        private DataTable SummaryData(DataTable dt)
        {
            try
            {
                // Clone copies only the columns, so the new row fits the same schema.
                DataTable dtNew = dt.Clone();
                DataRow drNew = dtNew.NewRow();
                drNew["quantity"] = 0;
                drNew["test_num"] = 0;
                
                foreach (DataRow dr in dt.Rows)
                {
                    drNew["quantity"] = Convert.ToInt32(drNew["quantity"].ToString()) + Convert.ToInt32(dr["quantity"].ToString()=="" ? "0":dr["quantity"].ToString());
                    drNew["test_num"] = Convert.ToInt32(drNew["test_num"].ToString()) + Convert.ToInt32(dr["test_num"].ToString() == "" ? "0" : dr["test_num"].ToString());
                }

                dtNew.Rows.Add(drNew);

                return dtNew;
            }
            catch (Exception ex)
            {
                throw;
            }
        }      

        protected void GetDate()
        {


            // "<date> 08:00:00" becomes "to_date('<date> 08:00:00','yyyy/MM/dd hh24:mi:ss')"; a
            // second call without resetting the values would wrap them again.
            this.StartDate = "to_date('" + this.StartDate + "','yyyy/MM/dd hh24:mi:ss')";

            this.EndDate = "to_date('" + this.EndDate + "','yyyy/MM/dd hh24:mi:ss')";
        }
             
        protected void BindGseoPIN()
        {
            try
            {
                // Clearing first keeps a rebind from adding the same items twice.
                this.ddlGseoPIN.Items.Clear();
   
                string strSql;
				// Lists each distinct PIN once, in ascending order.
				strSql = "select distinct t.gseo_pin from zz_vacuumbarcodereport_summary t order by t.gseo_pin asc";
                this.Session["VacuumBarCodeReport:GseoPIN"] = this.DBlayer.ExecuteQuery(strSql);

                this.ddlGseoPIN.DataSource = (DataTable)Session["VacuumBarCodeReport:GseoPIN"];
            
                this.ddlGseoPIN.DataTextField = "gseo_pin";
                this.ddlGseoPIN.DataValueField = "gseo_pin";
           
                this.ddlGseoPIN.DataBind();
				
                // The "select all" item is added after the bound PINs and selected by default; its
                // value "%" is the LIKE wildcard used in SQLDataString.
                this.ddlGseoPIN.Items.Add (new ListItem ("==选择全部==", "%"));
				this.ddlGseoPIN.SelectedValue = "%";
				
            }
            catch (Exception ex)
            {
                // A failed PIN query leaves the dropdown empty and shows the error text.
                this.WriteClientMessageForAjax (this.Master.Page, MessageType.FAIL, ex.Message);
                
            }
        }

        #endregion
    }
}
