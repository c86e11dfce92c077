namespace SelteRia.Report
{
    public partial class EquipmentUtilizationReport
    {
        protected global::System.Web.UI.WebControls.Label lblFunctionTitle;
        protected global::System.Web.UI.WebControls.DropDownList ddltopN;
        protected global::System.Web.UI.WebControls.ImageButton ImgBtn_Hide_show;
        protected global::System.Web.UI.WebControls.ImageButton ImgBtnExport;
        protected global::System.Web.UI.WebControls.ImageButton ImgBtnQuery;
        protected global::System.Web.UI.UpdatePanel UpdatePanel4;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_condition;
        protected global::System.Web.UI.WebControls.Label lblDate;
        protected global::System.Web.UI.WebControls.TextBox txtDate;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender2;
        protected global::System.Web.UI.WebControls.Label lblShift;
        protected global::System.Web.UI.WebControls.DropDownList ddlShift;
        protected global::System.Web.UI.WebControls.Label lblEqpNo;
        protected global::System.Web.UI.WebControls.TextBox txtEqpNo;
        protected global::System.Web.UI.WebControls.Label lblProcessType;
        protected global::System.Web.UI.WebControls.CheckBoxList cblProcessType;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divData;
        protected global::AjaxControlToolkit.TabContainer TabContainer1;
        protected global::AjaxControlToolkit.TabPanel TabPanel1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        protected global::System.Web.UI.WebControls.GridView gvData;
        protected global::SelteRia.UserControl.GridPagingControl ucPaging;
        protected global::Syncfusion.Web.UI.WebControls.Shared.WaitingPopup WaitingPopup1;
    }
}
