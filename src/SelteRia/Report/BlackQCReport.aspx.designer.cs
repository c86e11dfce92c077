namespace SelteRia.Report
{
    public partial class BlackQCReport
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
        protected global::System.Web.UI.WebControls.TextBox txtStartTime;
        protected global::AjaxControlToolkit.FilteredTextBoxExtender FilteredTextBoxExtender2;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender2;
        protected global::System.Web.UI.WebControls.Label lbProducts;
        protected global::System.Web.UI.WebControls.DropDownList ddlEQPName;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.DropDownList ddlBlackPartName;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.TextBox txtMold;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.DropDownList ddlShift;
        protected global::System.Web.UI.WebControls.Label Label5;
        protected global::System.Web.UI.WebControls.DropDownList ddlBlackCategory;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divData;
        protected global::AjaxControlToolkit.TabContainer TabContainer1;
        protected global::AjaxControlToolkit.TabPanel TabPanel1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        protected global::System.Web.UI.WebControls.GridView gvData;
        protected global::SelteRia.UserControl.GridPagingControl ucPaging;
        protected global::Syncfusion.Web.UI.WebControls.Shared.WaitingPopup WaitingPopup1;
    }
}
