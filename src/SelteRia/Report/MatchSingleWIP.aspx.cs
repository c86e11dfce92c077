/*
 * Serves a report page that filters a summary table by type, number, mould type and hole fields,
 * shows the grouped rows a page at a time in a grid with a totals footer, and exports to Excel.
 * Post-backs from the query button, page-size list, hide/show button and pager all reach the AJAX
 * refresh handler, which picks an action from the CallbackArgument attribute set on first load. A
 * query builds the SQL text, appends the sort clause held in rowFilter, fetches one page, and
 * stores that page and a second table for the same SQL in session. The footer totals and the
 * export read that second table, so a query must run before either can work.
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
using System.IO;




using Fenreno.BLL;
using FenrenoExtendion.Common;
using SelteRia.UserControl;


using System.Web.Services;
using System.Web.Script.Services;
using System.Web.Script.Serialization;
namespace SelteRia.Report
{
    public partial class MatchSingleWIP : PageBase
    {
        #region Filed
        

        /// <summary>
        /// Recomputed on every query from the record count and page size; fields are not kept
        /// across requests because each request builds a new page instance.
        /// </summary>
        private int TotalPageCount = 0;
        private int TotalRecordCount;
        /// <summary>
        /// Default of 10 rows, overwritten from ddltopN before each query, where the "*" choice
        /// also maps to 10.
        /// </summary>
        private int pageSize = 10;

        /// <summary>
        /// Replaced from session only on the first, non-post-back load.
        /// </summary>
        private string userID = "Admin";
        private string fileName = "MatchSingleWIP.xls";//導出的Excel檔名稱

        RpsManage rpsManage = new RpsManage();
        DataBaseLayer DBlayer = new DataBaseLayer();
        private string _StartDate;
        private string StartDate
        {
            get { return _StartDate; }
            set { _StartDate = value; }
        }
        private string _EndDate;
        private string EndDate
        {
            get { return _EndDate; }
            set { _EndDate = value; }
        }

        #endregion
       
        #region EventHandler
        /// <summary>
        /// Page Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, post-backs included, so the permission check guards AJAX
            // refreshes too.
            this.checkUserPermission("MatchSingleWIP.aspx");
            lblFunctionTitle.Text = GetProName("MatchSingleWIP.aspx");
            if (!IsPostBack)
            {
                // Session["UserID"] must be set; if it is missing, ToString on null throws.
                userID = Session["UserID"].ToString();

                SetControlsCallbackArgument();

                BindType();
            }

        }



        /// <summary>
        /// Set controls callback function
        /// </summary>
        private void SetControlsCallbackArgument()
        {
            // Each value is the key that UpdatePanel1_AJAXRefresh switches on to choose an action.
            this.ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            this.ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
            this.ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
            this.ddlType.Attributes.Add("CallbackArgument", "ddlType");
            this.ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
            this.ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
        }

        /// <summary>
        /// AJAX callback refresh event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
        {
            WebControl wctl = null;
            // The pager is a user control, not a WebControl, so it is matched by runtime type
            // name; the cast below would fail for it.
            if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
            {
                onDataTableMovePaged();
            }
            else
            {
                wctl = (WebControl)sender;

                // A key with no case, such as ddlType, and the ucPaging case both cause no action.
                switch (wctl.Attributes["CallbackArgument"])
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

        /// <summary>
        /// Query the data of the given page
        /// </summary>
        /// <param name="pageIndex"></param>
        protected void QueryData(int pageIndex)
        {
            try
            {
                // The list value sets both the grid's and the query's page size, for example "50"
                // gives 50 rows per page.
                gvData.PageSize = pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                string sql = SQLDataString();
                if (sql == null) return;
                // rowFilter holds an "order by" clause from sorting and goes after the GROUP BY.
                sql += rowFilter;

                TotalRecordCount = 0;
                
                DataTable dt = null;

                    dt = rpsManage.QueryLikeCondition(sql, pageIndex, pageSize, out TotalRecordCount);

                            // Ceiling division: 23 records at size 10 give 23 % 10 = 3, so 2 + 1 =
                            // 3 pages; 20 records give exactly 2.
                            TotalPageCount = TotalRecordCount % pageSize == 0 ? TotalRecordCount / pageSize : TotalRecordCount / pageSize + 1;

                            // The footer totals and the Excel export both read this session entry.
                            this.Session["MatchSingleWIP:dtTotal"] =rpsManage.ABClearInOutQueryData(sql);

                if (dt != null)
                {
                    ucPaging.BindUI(gvData.ID, dt, pageIndex, TotalRecordCount, TotalPageCount);
                    // Kept for gvData_PageIndexChanging, which rebinds from it without querying
                    // again.
                    this.Session["MatchSingleWIP:gvData"] = dt;
                   
                    gvData.DataSource = dt;
                    gvData.DataBind();
                    
                }
            }
            catch (Exception ex)
            {
                // Any failure shows only the generic search-failed text; the exception detail is
                // not shown.
                this.WriteClientMessageForAjax(Master.Page, MessageType.ERROR, Resources.SelteRiaFace.SearchFail);
            }

        }

        /// <summary>
        /// Get the Sql String
        /// </summary>
        /// <returns></returns>
        private string SQLDataString()
       {
           // gtai_no uses LIKE without added wildcards, so the "%" item matches every type and a
           // chosen part number matches itself; the text boxes are wrapped in % for substring
           // matches, and an empty box gives '%%'. Rows are grouped per day, per second of time
           // and per shift, taken as characters 9–10 of dateshift(create_date).
           String sql = " select to_char(create_date,'yyyy/MM/dd') day,to_char(create_date,'hh24:mi:ss') time,substr(dateshift(create_date),9,2) shift, gkind, gtai_no, phan_no, mode_type, hole_num, hole_no, sum(nvl(b_quantity,0)) b_quantity, sum(nvl(pcs_num,0)) pcs_num from zz_matchsinglewip_summary A " +
                        " where "+
                        " A.gtai_no like '" + EscapeSql(ddlType.SelectedValue) + "'" +
                        " AND A.phan_no like '%" + EscapeSql(txtFAN_NO.Text.Trim()) + "%'" +

                        " AND A.mode_type like '%" + EscapeSql(txtMouldType.Text.Trim()) + "%'" +
                        " AND A.hole_no like '%" + EscapeSql(txtXueNum.Text.Trim()) + "%'"+
                        " GROUP BY gkind, gtai_no, phan_no, mode_type, hole_num, hole_no,to_char(create_date,'yyyy/MM/dd'),to_char(create_date,'hh24:mi:ss'),substr(dateshift(create_date),9,2) " ;

           
            return sql;
        }

        /// <summary>
        /// Double the quotes of a value used in a SQL literal
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSql(string value)
        {
            // Doubling quotes keeps a value inside its SQL literal, e.g. O'Neil becomes O''Neil;
            // null stays null, which concatenation treats as empty.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Execute trigger when grdview page event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs	 e)
        {
           // Rebinds the current page table from session, so no new database query is made.
           gvData.PageIndex = e.NewPageIndex;
           gvData.DataSource = (DataTable)this.Session["MatchSingleWIP:gvData"];
            gvData.DataBind();
        }


        /// <summary>
        /// Query the data when grdview page ajax event
        /// </summary>
        private void onDataTableMovePaged()
        {
            try
            {

                // BindgvData reapplies the stored sort and queries the pager's current page.
                pageSize = ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(ddltopN.SelectedValue);
                BindgvData();
            }
            catch (System.Exception ex)
            {

                this.WriteClientMessageForAjax(this.Page, MessageType.ERROR, ex.Message);
            }

        }

        /// <summary>
        /// general footter and row
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Saves the row's original colour in the page-level script variable aa so
                // onmouseout can restore it.
                e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
                // Cells 9 and 10 get thousands separators with no decimals, e.g. 12345 shows as
                // 12,345; non-numeric text throws here.
                e.Row.Cells[9].Text = string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[9].Text));
                e.Row.Cells[10].Text = string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[10].Text));
            }
            if (e.Row.RowType == DataControlRowType.Footer)
            {
                // Totals come from the session table of the whole query, not just the rows on this
                // page.
                DataTable dt = SummaryData((DataTable)this.Session["MatchSingleWIP:dtTotal"]);
                e.Row.Cells[0].Text = Resources.SelteRiaFace.Summary;
                e.Row.Cells[9].Text = string.Format("{0:N0}", Convert.ToDecimal(dt.Rows[0]["b_quantity"].ToString()));
                e.Row.Cells[10].Text = string.Format("{0:N0}", Convert.ToDecimal(dt.Rows[0]["pcs_num"].ToString()));
            }
        }

      
       
        /// <summary>
        /// Row created
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
      {
          try
          {
              DataControlRowType drt = e.Row.RowType;

              // Only data rows get hover handlers; headers, footers and pager rows are skipped.
              if (drt != DataControlRowType.DataRow)
              {
                  return;
              }
                  // RowCreated fires before RowDataBound for the same row, which adds its own
                  // onmouseover and onmouseout handlers.
                  e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
                  e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");

          }
          catch(System.Exception ex)
          {
              this.WriteClientMessage(this.Page, MessageType.ERROR, ex.Message);
          }
      }

        /// <summary>
        /// export the excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        
      protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)

      {
          try
          {
              // Nothing is exported until a query has filled the session table.
              if(Session["MatchSingleWIP:dtTotal"] == null) return;
              string strError = ""; //錯誤狀態

              GridView dgGrid = gvData;     //GridView 控制項的 ID
              // Turning paging off on the live grid makes the export hold every row of the session
              // table, not just the shown page.
              dgGrid.AllowPaging = false;
              dgGrid.DataSource = (DataTable)this.Session["MatchSingleWIP:dtTotal"];
              dgGrid.DataBind();

              // SaveToExcel gets the Response and reports failure through its return value and
              // strError.
              if (ExcelUtil.SaveToExcel(fileName, dgGrid, Response, out strError))
              {
                  this.WriteClientMessageForAjax(Master.Page, MessageType.INFORMATION, Resources.SelteRiaFace.ExportSuccess);
              }
              else
              {
                  this.WriteClientMessageForAjax(Master.Page, MessageType.INFORMATION, Resources.SelteRiaFace.ExportFail);
              }
          }
          catch (Exception ex)
          {
              this.WriteClientMessageForAjax(Master.Page, MessageType.ERROR, ex.Message);

          }
      }




      /// <summary>
      /// Delete temporary folder
      /// </summary>
      /// <param name="dir">folder</param>
      /// <param name="userID">user ID</param>
      private static void DeleteFolder(string dir, string userID)
      {
          try
          {
              // Returns files and subfolders; only entries whose path contains userID are kept,
              // and File.Exists then drops folders.
              string[] files = Directory.GetFileSystemEntries(dir);

              FileInfo fi;
              for (int i = 0; i < files.Length; i++)
              {
                  String file = files[i];
                  if (!file.Contains(userID)) continue;

                  if (File.Exists(file))
                  {
                      fi = new FileInfo(file);
                      if (fi.Attributes.ToString().IndexOf("Readonly") != 1)
                          fi.Attributes = FileAttributes.Normal;
                      File.Delete(file);

                  }
              }
          }
          catch (Exception)
          {
              // Rethrows with the original stack, so callers see the I/O error.
              throw;
          }
      }



      protected void ddltopN_SelectedIndexChanged()
        {
            // For "*" the sizes stay as they are here, though QueryData still sets 10.
            if (ddltopN.SelectedValue != "*")
                 {
                        gvData.PageSize = Convert.ToInt32(ddltopN.SelectedValue);
                        pageSize = Convert.ToInt32(ddltopN.SelectedValue);
                 }
                // A new page size always restarts at the first page.
                QueryData(0);
         
        }
        protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
        {
            string sortExpression = e.SortExpression;
            string currentSortDirection = "ASC";
            // Clicking the same column again flips ASC and DESC; a new column starts at ASC.
            // WebControl attributes live in view state, so these keys last across post-backs.
            if (sortExpression == gvData.Attributes["SortExpression"])
                currentSortDirection = gvData.Attributes["SortDirection"].ToString() == currentSortDirection ? "DESC" : "ASC";

            gvData.Attributes["SortExpression"] = sortExpression;
            gvData.Attributes["SortDirection"] = currentSortDirection;
            BindgvData();
        }
        private void BindgvData()
        {
            string sortExpress = gvData.Attributes["SortExpression"];
            string sortDirection = gvData.Attributes["SortDirection"];
            if (!String.IsNullOrEmpty(sortExpress) && !String.IsNullOrEmpty(sortDirection))
            {
                // Set only when both keys are present, e.g. " order by gkind DESC"; otherwise
                // rowFilter is left as it was.
                rowFilter = " order by " + String.Format("{0} {1}", sortExpress, sortDirection);
            }
            // Queries again at the pager's current page, so sorting or paging keeps the page
            // position.
            QueryData(ucPaging.PageIndex);
        }
        /// <summary>
        /// Bind for MoType
        /// </summary>
        protected void BindType()
        {
            try
            {
                ddlType.Items.Clear();
                string sql = @"select  distinct P.PARTNO
                        from ZZ_MOULD p order by P.PARTNO  ";

                // The part number list is also kept in session under its own key.
                this.Session["MatchSingleWIP:Type"] = DBlayer.ExecuteQuery(sql);
                ddlType.DataSource = (DataTable)this.Session["MatchSingleWIP:Type"];
                ddlType.DataTextField = "PARTNO";
                ddlType.DataValueField = "PARTNO";
                ddlType.DataBind();
                // The "%" item is added after binding, so it sits last; selecting it lets the
                // gtai_no LIKE match every type.
                ddlType.Items.Add(new ListItem("==选择全部机种==", "%"));
                ddlType.SelectedValue = "%";
            }
            catch (Exception ex)
            {
                this.WriteClientMessageForAjax(Master.Page, MessageType.ERROR, ex.Message);
            }

        }


        private DataTable SummaryData(DataTable dt)
        {
            try
            {
                // Clone copies only the columns, so the result holds the single totals row added
                // below.
                DataTable dtTotal = dt.Clone();
                DataRow row = dtTotal.NewRow();
                row["b_quantity"] = 0;
                row["pcs_num"] = 0;

                foreach (DataRow dr in dt.Rows)
                {
                    // Empty text, which is what a DBNull gives, counts as 0, e.g. 5, empty and 7
                    // sum to 12; a sum beyond the Int32 range throws.
                    row["b_quantity"] = Convert.ToInt32(row["b_quantity"].ToString()) + Convert.ToInt32(dr["b_quantity"].ToString() == "" ? "0" : dr["b_quantity"].ToString());
                    row["pcs_num"] = Convert.ToInt32(row["pcs_num"].ToString()) + Convert.ToInt32(dr["pcs_num"].ToString() == "" ? "0" : dr["pcs_num"].ToString());

                }
                dtTotal.Rows.Add(row);
                return dtTotal;
                
            }
            catch (Exception)
            {
                throw;
            }
        }

        protected void GetDate()
        {

            // Wraps the stored text in an Oracle to_date call in year/month/day and 24-hour time
            // format, so each call wraps the current value again.
            StartDate = "to_date('" + StartDate + "','yyyy/MM/dd hh24:mi:ss')";
            EndDate = "to_date('" + EndDate + "','yyyy/MM/dd hh24:mi:ss')";
        }
        #endregion
    }
}
