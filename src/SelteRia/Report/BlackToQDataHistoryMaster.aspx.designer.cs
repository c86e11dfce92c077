namespace SelteRia.Report
{
    public partial class BlackToQDataHistoryMaster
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
        protected global::System.Web.UI.WebControls.Label lblNumber;
        protected global::System.Web.UI.WebControls.DropDownList ddlCoatedClass;
        protected global::System.Web.UI.WebControls.Label lblEQP;
        protected global::System.Web.UI.WebControls.TextBox txtEQP;
        protected global::System.Web.UI.WebControls.Label lblLOT;
        protected global::System.Web.UI.WebControls.TextBox txtLOT;
        protected global::System.Web.UI.WebControls.Label lblDESCRIPTION;
        protected global::System.Web.UI.WebControls.DropDownList ddlDESCRIPTION;
        protected global::System.Web.UI.WebControls.Label lblPARTNO;
        protected global::System.Web.UI.WebControls.DropDownList ddlPartNo;
        protected global::System.Web.UI.WebControls.Label lblVERSION_SPEC;
        protected global::System.Web.UI.WebControls.DropDownList ddlVERSION_SPEC;
        protected global::System.Web.UI.WebControls.Label lblMOLD;
        protected global::System.Web.UI.WebControls.DropDownList ddlMOLD;
        protected global::System.Web.UI.WebControls.Label lblMOLD_NO;
        protected global::System.Web.UI.WebControls.DropDownList ddlMOLD_NO;
        protected global::System.Web.UI.WebControls.Label lblCUT_USERID;
        protected global::System.Web.UI.WebControls.TextBox txtCUT_USERID;
        protected global::System.Web.UI.WebControls.Label lblCUT_USERNAME;
        protected global::System.Web.UI.WebControls.TextBox txtCUT_USERNAME;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divData;
        protected global::AjaxControlToolkit.TabContainer TabContainer1;
        protected global::AjaxControlToolkit.TabPanel TabPanel1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        protected global::System.Web.UI.WebControls.GridView gvData;
        protected global::System.Web.UI.WebControls.Label lblCount;
        protected global::SelteRia.UserControl.GridPagingControl ucPaging;
        protected global::Syncfusion.Web.UI.WebControls.Shared.WaitingPopup WaitingPopup1;
    }
}
