namespace SelteRia.Report_Coated
{
    public partial class CoatedBeforeCheckDetailMaster
    {
        protected global::System.Web.UI.WebControls.Label lblFunctionTitle;
        protected global::System.Web.UI.WebControls.Localize Localize1;
        protected global::System.Web.UI.WebControls.DropDownList ddltopN;
        protected global::System.Web.UI.WebControls.ImageButton ImgBtn_Hide_show;
        protected global::System.Web.UI.WebControls.ImageButton ImgBtnExport;
        protected global::System.Web.UI.WebControls.ImageButton ImgBtnQuery;
        protected global::System.Web.UI.UpdatePanel UpdatePanel4;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_condition;
        protected global::System.Web.UI.WebControls.Label lblStartDate;
        protected global::System.Web.UI.WebControls.TextBox txtStartDate;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender2;
        protected global::System.Web.UI.WebControls.DropDownList ddlStartTime;
        protected global::System.Web.UI.WebControls.Label lblEndDate;
        protected global::System.Web.UI.WebControls.TextBox txtEndDate;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender1;
        protected global::System.Web.UI.WebControls.DropDownList ddlEndTime;
        protected global::System.Web.UI.WebControls.Label lblDepartment;
        protected global::System.Web.UI.WebControls.DropDownList ddlDepartment;
        protected global::System.Web.UI.WebControls.Label lblProduct;
        protected global::System.Web.UI.WebControls.DropDownList ddlPART_TYPE;
        protected global::System.Web.UI.WebControls.Label lblLensNo;
        protected global::System.Web.UI.WebControls.DropDownList ddllens_NO;
        protected global::System.Web.UI.WebControls.Label lblPair;
        protected global::System.Web.UI.WebControls.TextBox txtPair;
        protected global::System.Web.UI.WebControls.Label lblcreate_user;
        protected global::System.Web.UI.WebControls.TextBox txtcreate_user;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divData;
        protected global::AjaxControlToolkit.TabContainer TabContainer1;
        protected global::AjaxControlToolkit.TabPanel TabPanel1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        protected global::System.Web.UI.WebControls.GridView gvData;
        protected global::System.Web.UI.WebControls.Label lblQuantity;
        protected global::SelteRia.UserControl.GridPagingControl ucPaging;
        protected global::Syncfusion.Web.UI.WebControls.Shared.WaitingPopup WaitingPopup1;
    }
}
