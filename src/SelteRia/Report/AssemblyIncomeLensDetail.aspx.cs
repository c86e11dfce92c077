/*
 * Code-behind for a report page that lists assembly lens-income rows from
 * zz_assemblyiclens_summary for one production day, filtered by machine type, match code, shift,
 * shift group, employee, lot numbers and part numbers. Page_Load fills the filter drop-downs once,
 * and AJAX callbacks from the update panel are routed by UpdatePanel1_AJAXRefresh to querying,
 * paging, page-size changes or panel toggling. QueryData builds SQL from the filters, fetches one
 * page through RpsManage and binds it to gvData. It also stores the unpaged result in Session
 * under "AssemblyIncomeLensDetail:dtTotal". The footer totals, the Excel export and the
 * sort-column check all read that stored table, so they reflect the last query run.
 */
using AjaxControlToolkit;
using Syncfusion.Web.UI.WebControls.Shared;
using Fenreno.BLL;
using FenrenoExtendion.Common;
using Resources;
using SelteRia.UserControl;
using System;
using System.Data;
using System.IO;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace SelteRia.Report
{
  public class AssemblyIncomeLensDetail : PageBase
  {
    /// <summary>
    /// Rows per page for QueryData, reassigned from ddltopN on every query; the "*" choice maps to
    /// 10.
    /// </summary>
    private int pageSize = 15;
    private string userID = "Admin";
    private string fileName = "AssemblyIncomeLensDetail.xls";
    private RpsManage rpsManage = new RpsManage();
    private DataBaseLayer DBlayer = new DataBaseLayer();
    private DataTable dv = new DataTable();
    protected Label lblFunctionTitle;
    protected DropDownList ddltopN;
    protected ImageButton ImgBtn_Hide_show;
    protected ImageButton ImgBtnExport;
    protected ImageButton ImgBtnQuery;
    protected UpdatePanel UpdatePanel4;
    protected HtmlGenericControl div_condition;
    protected Label lbstartdate;
    protected TextBox txtStartDate;
    protected CalendarExtender CalendarExtender2;
    protected Label lblMachineType;
    protected DropDownList ddlMachineType;
    protected Label lblMatchCode;
    protected TextBox txtMatchCode;
    protected Label lblMoldAndCavityNo;
    protected TextBox txtMoldAndCavityNo;
    protected Label lblDCPiaoNo;
    protected TextBox txtDCPiao;
    protected Label lblABNo;
    protected TextBox txtABNo;
    protected Label lblBlackPartNo;
    protected DropDownList ddlBlackPartNo;
    protected Label lblEmpNo;
    protected TextBox txtEmpNo;
    protected Label Label3;
    protected DropDownList ddlShift;
    protected Label Label5;
    protected DropDownList ddlShiftGroup;
    protected HtmlGenericControl divData;
    protected TabContainer TabContainer1;
    protected TabPanel TabPanel1;
    protected HtmlGenericControl Div1;
    protected GridView gvData;
    protected GridPagingControl ucPaging;
    protected WaitingPopup WaitingPopup1;
    private int TotalPageCount;
    private int TotalRecordCount;

    /// <summary>
    /// The permission check and title run on every request, but the defaults and lookup lists are
    /// set only on the first load so that postbacks keep the user's selections. Session["UserID"]
    /// must exist here, or ToString throws.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
      this.checkUserPermission("AssemblyIncomeLensDetail.aspx");
      this.lblFunctionTitle.Text = this.GetProName("AssemblyIncomeLensDetail.aspx");
      if (this.IsPostBack)
        return;
      // The date is made read-only so that it is entered through CalendarExtender2 and can be
      // parsed by SQLDataString.
      this.txtStartDate.Attributes.Add("readonly", "true");
      this.userID = this.Session["UserID"].ToString();
      this.SetControlsCallbackArgument();
      this.BindType();
      this.BindBlackPartNo();
      this.BindDeptName();
      // Any "-" separators in the short date are turned into "/" so the default text matches the
      // calendar's format.
      this.txtStartDate.Text = DateTime.Now.ToShortDateString().Replace("-", "/");
    }

    /// <summary>
    /// Tags each control with the key that UpdatePanel1_AJAXRefresh switches on; a control tagged
    /// with no matching case is ignored there.
    /// </summary>
    private void SetControlsCallbackArgument()
    {
      this.ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
      this.ddltopN.Attributes.Add("CallbackArgument", "ddltopN");
      this.ImgBtnQuery.Attributes.Add("CallbackArgument", "ImgBtnQuery");
      this.ImgBtn_Hide_show.Attributes.Add("CallbackArgument", "ImgBtn_Hide_show");
      this.ucPaging.Attributes.Add("CallbackArgument", "ucPaging");
      this.txtABNo.Attributes.Add("CallbackArgument", "txtABNo");
    }

    /// <summary>
    /// Routes AJAX refreshes. Senders from the paging user control are matched by runtime type name
    /// and reload the current page. Any other sender must be a WebControl whose CallbackArgument
    /// attribute picks the action.
    /// </summary>
    protected void UpdatePanel1_AJAXRefresh(object sender, EventArgs e)
    {
      WebControl webControl = null;
      if (sender.GetType().ToString() == "ASP.usercontrol_gridpagingcontrol_ascx")
      {
        this.onDataTableMovePaged();
      }
      else
      {
        webControl = (WebControl) sender;
        switch (webControl.Attributes["CallbackArgument"])
        {
          case "ImgBtnQuery":
            this.QueryData(0);
            break;
          case "ddltopN":
            this.ddltopN_SelectedIndexChanged();
            break;
          case "ImgBtn_Hide_show":
            this.ShowOrHide();
            break;
          // The paging control is handled by the type check above, so this case does nothing.
          case "ucPaging":
            break;
          case "txtABNo":
            this.txtABNo_TextChanged(this.txtABNo.Text.Trim());
            break;
        }
      }
    }

    /// <summary>
    /// Runs the filtered query for one zero-based page. A missing start date makes SQLDataString
    /// return null, and the method then exits without rebinding. Any exception is reported as a
    /// search failure rather than rethrown.
    /// </summary>
    protected void QueryData(int pageIndex)
    {
      try
      {
        this.dv.Clear();
        this.pageSize = this.ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(this.ddltopN.SelectedValue);
        string sql = this.SQLDataString();
        if (sql == null)
          return;
        // rowFilter holds the " order by" clause set by BindgvData, so a chosen sort is kept on
        // later queries and page moves.
        string strSql = sql + this.rowFilter;
        this.TotalRecordCount = 0;
        DataTable dataTable = this.rpsManage.QueryLikeCondition(strSql, pageIndex, this.pageSize, out this.TotalRecordCount);
        // Fetches the full unpaged result for the same SQL. The footer, the export and
        // IsSortableColumn rely on this table matching the grid.
        this.Session["AssemblyIncomeLensDetail:dtTotal"] = this.rpsManage.ABClearInOutQueryData(strSql);
        // Rounds up: 31 records at 15 per page gives 31 / 15 = 2 with remainder 1, so 3 pages; 30
        // records gives exactly 2.
        this.TotalPageCount = this.TotalRecordCount % this.pageSize == 0 ? this.TotalRecordCount / this.pageSize : this.TotalRecordCount / this.pageSize + 1;
        if (dataTable == null)
          return;
        this.ucPaging.BindUI(this.gvData.ID, dataTable, pageIndex, this.TotalRecordCount, this.TotalPageCount);
        // This single page is what gvData_PageIndexChanging rebinds from.
        this.Session["AssemblyIncomeLensDetail:gvData"] = dataTable;
        this.dv.Merge(dataTable);
        this.gvData.DataSource = this.dv;
        this.gvData.DataBind();
      }
      catch (Exception ex)
      {
        this.WriteClientMessageForAjax(this.Master.Page, MessageType.Error, SelteRiaFace.SearchFail);
      }
    }

    /// <summary>
    /// Doubles single quotes so that a filter value stays inside its quoted SQL literal; null is
    /// passed through.
    /// </summary>
    private static string EscapeSql(string value)
    {
      return value == null ? value : value.Replace("'", "''");
    }

    /// <summary>
    /// Builds the report query for one production day. If the chosen day is D, the window runs from
    /// D-1 at 20:00:00 inclusive to D at 20:00:00 exclusive. Returns null and shows a prompt when
    /// no date is entered.
    /// </summary>
    private string SQLDataString()
    {
      if (this.txtStartDate.Text.Trim().Length == 0)
      {
        this.WriteClientMessageForAjax(this.Master.Page, MessageType.Notify, Message.MustInput, this.lbstartdate.Text);
        return null;
      }
      // Parsing uses the server's current culture, so the text must be in a format that culture
      // accepts.
      DateTime dateTime = Convert.ToDateTime(this.txtStartDate.Text.Trim());
      dateTime = dateTime.AddDays(-1);
      string startTime = dateTime.ToString("yyyy/MM/dd") + " 20:00:00";
      dateTime = Convert.ToDateTime(startTime);
      dateTime = dateTime.AddDays(1);
      string endTime = dateTime.ToString("yyyy/MM/dd HH:mm:ss");
      // Textbox filters are wrapped in '%…%' and match anywhere in the value. Machine type, black
      // part number and shift group have only a leading '%', so they match values that end with
      // the selection. The "%" "all" items become '%%' and match every non-null value. Only partno
      // and mx_num are wrapped in nvl, so rows with null in the other filtered columns never
      // match.
      return "select to_char(t.create_date,'yyyy/MM/dd') as day,\r\n                        to_char(t.create_date,'hh24:mi:ss') time, \r\n                        t.partno_category_no, \r\n                        t.match_code, \r\n                        t.qty, \r\n                        t.partno, \r\n                        t.black_qty,\r\n                        t.dc_piao, \r\n                        t.fan_no, \r\n                        t.mx_num,\r\n                        t.create_user, \r\n                        t.create_username, \r\n                        substr(dateshift(t.create_date),9,2) dshift, \r\n                        t.deptname,\r\n                        t.ABLot               \r\n                        from zz_assemblyiclens_summary t \r\n                        where  Create_Date >= to_date('" + startTime + "','yyyy/MM/dd hh24:mi:ss') and create_date < to_date('" + endTime + "','yyyy/MM/dd hh24:mi:ss') and t.partno_category_no like '%" + EscapeSql(this.ddlMachineType.SelectedValue) + "' and t.match_code like '%" + EscapeSql(this.txtMatchCode.Text.Trim()) + "%' and substr(dateshift(t.create_date),9,2) like '%" + EscapeSql(this.ddlShift.SelectedValue) + "%' and t.dc_piao like '%" + EscapeSql(this.txtDCPiao.Text.Trim()) + "%' and nvl(t.partno ,' ') like '%" + EscapeSql(this.ddlBlackPartNo.SelectedValue) + "' and nvl(t.mx_num,' ') like '%" + EscapeSql(this.txtMoldAndCavityNo.Text.Trim()) + "%' and t.create_user like '%" + EscapeSql(this.txtEmpNo.Text.Trim()) + "%' and t.ABLot like '%" + EscapeSql(this.txtABNo.Text.Trim()) + "%' and t.deptname like '%" + EscapeSql(this.ddlShiftGroup.SelectedValue) + "' ";
    }

    /// <summary>
    /// Rebinds only the page stored by QueryData, without querying the database.
    /// </summary>
    protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
      this.gvData.PageIndex = e.NewPageIndex;
      this.gvData.DataSource = (DataTable) this.Session["AssemblyIncomeLensDetail:gvData"];
      this.gvData.DataBind();
    }

    /// <summary>
    /// Recomputes the page size from ddltopN and reloads the page that ucPaging currently shows,
    /// keeping any stored sort.
    /// </summary>
    private void onDataTableMovePaged()
    {
      try
      {
        this.pageSize = this.ddltopN.SelectedValue == "*" ? 10 : Convert.ToInt32(this.ddltopN.SelectedValue);
        this.BindgvData();
      }
      catch (Exception ex)
      {
        this.WriteClientMessageForAjax(this.Page, MessageType.Error, ex.Message);
      }
    }

    /// <summary>
    /// Adds hover handlers to data rows, calling the SetNewStyle and SetOldStyle scripts.
    /// gvData_RowDataBound later sets the same attribute keys for bound rows.
    /// </summary>
    protected void gvData_RowCreated(object sender, GridViewRowEventArgs e)
    {
      try
      {
        if (e.Row.RowType != DataControlRowType.DataRow)
          return;
        e.Row.Attributes.Add("onmouseover", "SetNewStyle(this);");
        e.Row.Attributes.Add("onmouseout", "SetOldStyle(this);");
      }
      catch (Exception ex)
      {
        this.WriteClientMessage(this.Page, MessageType.Error, ex.Message);
      }
    }

    /// <summary>
    /// Formats the fifth and eighth cells (qty and black_qty) with thousands separators, for
    /// example 1234 becomes "1,234". The data-row cells must hold numeric text, or
    /// Convert.ToDecimal throws.
    /// </summary>
    protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
    {
      if (e.Row.RowType == DataControlRowType.DataRow)
      {
        e.Row.Attributes.Add("onmouseover", "aa=this.style.backgroundColor;this.style.backgroundColor='#B7B7B7'");
        e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=aa;");
        e.Row.Cells[4].Text = string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[4].Text));
        e.Row.Cells[7].Text = string.Format("{0:N0}", Convert.ToDecimal(e.Row.Cells[7].Text));
      }
      else
      {
        if (e.Row.RowType != DataControlRowType.Footer)
          return;
        // The footer totals cover the whole stored result, not just the visible page, and require
        // a prior QueryData run so that the session table exists.
        DataTable dataTable = this.SummaryData((DataTable) this.Session["AssemblyIncomeLensDetail:dtTotal"]);
        e.Row.Cells[0].Text = SelteRiaFace.Summary;
        e.Row.Cells[4].Text = string.Format("{0:N0}", Convert.ToDecimal(dataTable.Rows[0]["qty"].ToString()));
        e.Row.Cells[7].Text = string.Format("{0:N0}", Convert.ToDecimal(dataTable.Rows[0]["black_qty"].ToString()));
      }
    }

    /// <summary>
    /// Turns off paging and binds the stored full result, so the export contains every row of the
    /// last query rather than the current page.
    /// </summary>
    protected void ImgBtnExportToExcel(object sender, ImageClickEventArgs e)
    {
      try
      {
        string message = "";
        GridView gridView = this.gvData;
        gridView.AllowPaging = false;
        gridView.DataSource = (DataTable) this.Session["AssemblyIncomeLensDetail:dtTotal"];
        gridView.DataBind();
        if (ExcelUtil.SaveToExcel(this.fileName, gridView, this.Response, out message))
        {
          this.WriteClientMessageForAjax(this.Master.Page, MessageType.Success, SelteRiaFace.ExportSuccess);
        }
        else
        {
          // The "Exclude" result from ExcelUtil ends the handler without any message.
          if (message == "Exclude")
            return;
          this.WriteClientMessageForAjax(this.Master.Page, MessageType.Success, SelteRiaFace.ExportFail);
        }
      }
      catch (Exception ex)
      {
        this.WriteClientMessageForAjax(this.Master.Page, MessageType.Error, ex.Message);
      }
    }

    private static void DeleteFolder(string dir, string userID)
    {
      try
      {
        string[] fileSystemEntries = Directory.GetFileSystemEntries(dir);
        for (int index = 0; index < fileSystemEntries.Length; ++index)
        {
          string path = fileSystemEntries[index];
          if (path.Contains(userID) && System.IO.File.Exists(path))
          {
            FileInfo fileInfo = new FileInfo(path);
            if (fileInfo.Attributes.ToString().IndexOf("Readonly") != 1)
              fileInfo.Attributes = FileAttributes.Normal;
            System.IO.File.Delete(path);
          }
        }
      }
      catch (Exception ex)
      {
        throw;
      }
    }

    /// <summary>
    /// With "*" selected, gvData.PageSize is left unchanged, while QueryData still uses 10. The
    /// query restarts at page 0.
    /// </summary>
    protected void ddltopN_SelectedIndexChanged()
    {
      if (this.ddltopN.SelectedValue != "*")
      {
        this.gvData.PageSize = Convert.ToInt32(this.ddltopN.SelectedValue);
        this.pageSize = Convert.ToInt32(this.ddltopN.SelectedValue);
      }
      this.Page.Focus();
      this.QueryData(0);
    }

    /// <summary>
    /// Clicking the stored sort field again flips ASC to DESC and DESC to ASC; any other field
    /// starts at ASC. The choice is kept in gvData attributes for BindgvData.
    /// </summary>
    protected void gvData_Sorting(object sender, GridViewSortEventArgs e)
    {
      string sortField = e.SortExpression;
      string sortDirection = "ASC";
      if (sortField == this.gvData.Attributes["SortExpression"])
        sortDirection = this.gvData.Attributes["SortDirection"].ToString() == sortDirection ? "DESC" : "ASC";
      this.gvData.Attributes["SortExpression"] = sortField;
      this.gvData.Attributes["SortDirection"] = sortDirection;
      this.BindgvData();
    }

    /// <summary>
    /// Appends an order by clause only when the direction is ASC or DESC and the field passes
    /// IsSortableColumn. Otherwise rowFilter keeps its previous value. The page shown by ucPaging
    /// is then re-queried.
    /// </summary>
    private void BindgvData()
    {
      string sortExpression = this.gvData.Attributes["SortExpression"];
      string sortDirection = this.gvData.Attributes["SortDirection"];
      if (!string.IsNullOrEmpty(sortExpression) && !string.IsNullOrEmpty(sortDirection) && this.IsSortableColumn(sortExpression) && (sortDirection == "ASC" || sortDirection == "DESC"))
        this.rowFilter = " order by " + string.Format("{0} {1}", sortExpression, sortDirection);
      this.QueryData(this.ucPaging.PageIndex);
    }

    /// <summary>
    /// A field is accepted if it equals a grid column's SortExpression, or matches a column name in
    /// the stored full result, ignoring case.
    /// </summary>
    private bool IsSortableColumn(string sortExpression)
    {
      foreach (DataControlField column in this.gvData.Columns)
      {
        if (!string.IsNullOrEmpty(column.SortExpression) && column.SortExpression == sortExpression)
          return true;
      }
      DataTable dataTable = this.Session["AssemblyIncomeLensDetail:dtTotal"] as DataTable;
      if (dataTable != null)
      {
        foreach (DataColumn column in dataTable.Columns)
        {
          if (string.Equals(column.ColumnName, sortExpression, StringComparison.OrdinalIgnoreCase))
            return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Returns a one-row table with the same schema as dt, in which only qty and black_qty are
    /// filled with column totals. Empty values, which include DBNull, count as 0. For example, qty
    /// values 5, empty and 7 give 12. The method throws if dt is null or a value is not an integer.
    /// </summary>
    private DataTable SummaryData(DataTable dt)
    {
      try
      {
        DataTable dataTable = dt.Clone();
        DataRow row = dataTable.NewRow();
        row["qty"] = 0;
        row["black_qty"] = 0;
        foreach (DataRow dataRow in dt.Rows)
        {
          row["qty"] = Convert.ToInt32(row["qty"].ToString()) + Convert.ToInt32(dataRow["qty"].ToString() == "" ? "0" : dataRow["qty"].ToString());
          row["black_qty"] = Convert.ToInt32(row["black_qty"].ToString()) + Convert.ToInt32(dataRow["black_qty"].ToString() == "" ? "0" : dataRow["black_qty"].ToString());
        }
        dataTable.Rows.Add(row);
        return dataTable;
      }
      catch (Exception ex)
      {
        throw;
      }
    }

    /// <summary>
    /// Fills the machine-type list with distinct category numbers. The "%" item is added after
    /// DataBind, so it comes last, and it is selected so that the default filter matches all.
    /// </summary>
    protected void BindType()
    {
      ListItem allItem = new ListItem("==选择全部机种==", "%");
      try
      {
        this.ddlMachineType.Items.Clear();
        this.Session["AssemblyIncomeLensDetail:Type"] = this.DBlayer.ExecuteQuery("select  distinct p.PARTNO_CATEGORY_NO \r\n                        from ZZ_MATCH_LABEL p ");
        this.ddlMachineType.DataSource = (DataTable) this.Session["AssemblyIncomeLensDetail:Type"];
        this.ddlMachineType.DataTextField = "PARTNO_CATEGORY_NO";
        this.ddlMachineType.DataValueField = "PARTNO_CATEGORY_NO";
        this.ddlMachineType.DataBind();
        this.ddlMachineType.Items.Add(allItem);
        this.ddlMachineType.SelectedValue = "%";
      }
      catch (Exception ex)
      {
        this.WriteClientMessageForAjax(this.Master.Page, MessageType.Error, ex.Message);
      }
    }

    /// <summary>
    /// Same pattern for black part numbers, taken from non-null attribute_01 of 'Black' lots.
    /// </summary>
    protected void BindBlackPartNo()
    {
      ListItem allItem = new ListItem("==选择全部==", "%");
      try
      {
        this.ddlBlackPartNo.Items.Clear();
        this.Session["AssemblyIncomeLensDetail:BlackPartNo"] = this.DBlayer.ExecuteQuery("select distinct t.attribute_01 from wp_lot t where t.lot_type = 'Black' and  t.attribute_01 is not null");
        this.ddlBlackPartNo.DataSource = (DataTable) this.Session["AssemblyIncomeLensDetail:BlackPartNo"];
        this.ddlBlackPartNo.DataTextField = "attribute_01";
        this.ddlBlackPartNo.DataValueField = "attribute_01";
        this.ddlBlackPartNo.DataBind();
        this.ddlBlackPartNo.Items.Add(allItem);
        this.ddlBlackPartNo.SelectedValue = "%";
      }
      catch (Exception ex)
      {
        this.WriteClientMessageForAjax(this.Master.Page, MessageType.Error, ex.Message);
      }
    }

    /// <summary>
    /// Same pattern for shift groups, taken from the report table's distinct department names in
    /// ascending order.
    /// </summary>
    protected void BindDeptName()
    {
      ListItem allItem = new ListItem("==选择全部==", "%");
      try
      {
        this.ddlShiftGroup.Items.Clear();
        this.Session["AssemblyIncomeLensDetail:ShiftGroup"] = this.DBlayer.ExecuteQuery("select distinct t.deptname from zz_assemblyiclens_summary t order by t.deptname asc");
        this.ddlShiftGroup.DataSource = (DataTable) this.Session["AssemblyIncomeLensDetail:ShiftGroup"];
        this.ddlShiftGroup.DataTextField = "deptname";
        this.ddlShiftGroup.DataValueField = "deptname";
        this.ddlShiftGroup.DataBind();
        this.ddlShiftGroup.Items.Add(allItem);
        this.ddlShiftGroup.SelectedValue = "%";
      }
      catch (Exception ex)
      {
        this.WriteClientMessageForAjax(this.Master.Page, MessageType.Error, ex.Message);
      }
    }

    protected void txtABNo_TextChanged(string ABNo)
    {
      try
      {
      }
      catch (Exception ex)
      {
        this.WriteClientMessageForAjax(this.Master.Page, MessageType.Error, SelteRiaFace.ExportSuccess);
      }
    }
  }
}
