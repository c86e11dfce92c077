namespace SelteRia.Report
{
    public partial class MeasureLabelPrintReportMaster
    {
        protected global::System.Web.UI.WebControls.Label lblFunctionTitle;
        protected global::System.Web.UI.WebControls.DropDownList ddltopN;
        protected global::System.Web.UI.WebControls.ImageButton ImgBtn_Hide_show;
        protected global::System.Web.UI.WebControls.ImageButton ImgBtnExport;
        protected global::System.Web.UI.WebControls.ImageButton ImgBtnQuery;
        protected global::System.Web.UI.UpdatePanel UpdatePanel4;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_condition;
        protected global::System.Web.UI.WebControls.Label lblStartDate;
        protected global::System.Web.UI.WebControls.TextBox txtStartDate;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender2;
        protected global::System.Web.UI.WebControls.Label lblEndDate;
        protected global::System.Web.UI.WebControls.TextBox txtEndDate;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender1;
        protected global::System.Web.UI.WebControls.Label lblMeasureType;
        protected global::System.Web.UI.WebControls.DropDownList ddlMeasureType;
        protected global::System.Web.UI.WebControls.Label lblAreaName;
        protected global::System.Web.UI.WebControls.DropDownList ddlAreaName;
        protected global::System.Web.UI.WebControls.Label lblEqpNo;
        protected global::System.Web.UI.WebControls.DropDownList ddlEqpNo;
        protected global::System.Web.UI.WebControls.Label lblPartNo;
        protected global::System.Web.UI.WebControls.DropDownList ddlPartNo;
        protected global::System.Web.UI.WebControls.Label lblPNo;
        protected global::System.Web.UI.WebControls.TextBox txtPNo;
        protected global::System.Web.UI.WebControls.Label lblMoldType;
        protected global::System.Web.UI.WebControls.TextBox txtMoldType;
        protected global::System.Web.UI.WebControls.Label lblCreateUser;
        protected global::System.Web.UI.WebControls.TextBox txtCreateUser;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divData;
        protected global::AjaxControlToolkit.TabContainer TabContainer1;
        protected global::AjaxControlToolkit.TabPanel TabPanel1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        protected global::SelteRia.UserControl.GridPagingControl ucPaging;
        protected global::System.Web.UI.WebControls.GridView gvData;
        protected global::Syncfusion.Web.UI.WebControls.Shared.WaitingPopup WaitingPopup1;
    }
}
