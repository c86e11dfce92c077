namespace SelteRia.Report
{
    public partial class WhitePartMatchStorageDetail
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
        protected global::System.Web.UI.WebControls.Label lblInStoragePersonNo;
        protected global::System.Web.UI.WebControls.TextBox txtInStoragePersonNo;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.DropDownList ddlShiftGroup;
        protected global::System.Web.UI.WebControls.Label lblEqpType;
        protected global::System.Web.UI.WebControls.DropDownList ddlEqpType;
        protected global::System.Web.UI.WebControls.Label lblCustSpec;
        protected global::System.Web.UI.WebControls.Label lblMoldNo;
        protected global::System.Web.UI.WebControls.TextBox txtCustSpec;
        protected global::System.Web.UI.WebControls.TextBox txtMoldNo;
        protected global::System.Web.UI.WebControls.Label lblMatch;
        protected global::System.Web.UI.WebControls.Label lblCavityNo;
        protected global::System.Web.UI.WebControls.TextBox txtMatch;
        protected global::System.Web.UI.WebControls.TextBox txtCavityNo;
        protected global::System.Web.UI.WebControls.Label lblMatch0;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.DropDownList dllShift;
        protected global::System.Web.UI.WebControls.TextBox txtDaCP_NO;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divData;
        protected global::AjaxControlToolkit.TabContainer TabContainer1;
        protected global::AjaxControlToolkit.TabPanel TabPanel1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        protected global::System.Web.UI.WebControls.GridView gvData;
        protected global::SelteRia.UserControl.GridPagingControl ucPaging;
        protected global::Syncfusion.Web.UI.WebControls.Shared.WaitingPopup WaitingPopup1;
    }
}
