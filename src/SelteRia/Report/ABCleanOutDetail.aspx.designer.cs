namespace SelteRia.Report
{
    public partial class ABCleanOutDetail
    {
        protected global::System.Web.UI.WebControls.Label lblFunctionTitle;
        protected global::System.Web.UI.WebControls.DropDownList ddltopN;
        protected global::System.Web.UI.WebControls.ImageButton ImgBtn_Hide_show;
        protected global::System.Web.UI.WebControls.ImageButton ImgBtnExport;
        protected global::System.Web.UI.WebControls.ImageButton ImgBtnQuery;
        protected global::System.Web.UI.UpdatePanel UpdatePanel4;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_condition;
        protected global::System.Web.UI.WebControls.Label lbstartdate;
        protected global::System.Web.UI.WebControls.TextBox txtStartDate;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender1;
        protected global::System.Web.UI.WebControls.DropDownList ddlStartTime;
        protected global::System.Web.UI.WebControls.Label lblenddate;
        protected global::System.Web.UI.WebControls.TextBox txtEndDate;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender2;
        protected global::System.Web.UI.WebControls.DropDownList ddlEndTime;
        protected global::System.Web.UI.WebControls.Label lblDeptName;
        protected global::System.Web.UI.WebControls.DropDownList ddlDeptName;
        protected global::System.Web.UI.WebControls.Label lblStockUser0;
        protected global::System.Web.UI.WebControls.TextBox txtStockUser;
        protected global::System.Web.UI.WebControls.Label lblComCode;
        protected global::System.Web.UI.WebControls.TextBox txtComCode;
        protected global::System.Web.UI.WebControls.Label lblLot1;
        protected global::System.Web.UI.WebControls.TextBox txtLot1;
        protected global::System.Web.UI.WebControls.Label lblShift0;
        protected global::System.Web.UI.WebControls.DropDownList ddlShift;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divData;
        protected global::AjaxControlToolkit.TabContainer TabContainer1;
        protected global::AjaxControlToolkit.TabPanel TabPanel1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        protected global::System.Web.UI.WebControls.GridView gvData;
        protected global::SelteRia.UserControl.GridPagingControl ucPaging;
        protected global::Syncfusion.Web.UI.WebControls.Shared.WaitingPopup WaitingPopup1;
    }
}
