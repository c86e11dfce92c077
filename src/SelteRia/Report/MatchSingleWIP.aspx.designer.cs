namespace SelteRia.Report
{
    public partial class MatchSingleWIP
    {
        protected global::System.Web.UI.WebControls.Label lblFunctionTitle;

        protected global::System.Web.UI.WebControls.DropDownList ddltopN;

        protected global::System.Web.UI.WebControls.ImageButton ImgBtn_Hide_show;

        protected global::System.Web.UI.WebControls.ImageButton ImgBtnExport;

        protected global::System.Web.UI.WebControls.ImageButton ImgBtnQuery;

        protected global::System.Web.UI.UpdatePanel UpdatePanel4;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_condition;

        protected global::System.Web.UI.WebControls.Label lbProducts;

        protected global::System.Web.UI.WebControls.DropDownList ddlType;

        protected global::System.Web.UI.WebControls.Label lblFAN_NO;

        protected global::System.Web.UI.WebControls.TextBox txtFAN_NO;

        protected global::System.Web.UI.WebControls.Label lblMouldType;

        protected global::System.Web.UI.WebControls.TextBox txtMouldType;

        protected global::System.Web.UI.WebControls.Label lblXUENUM;

        protected global::System.Web.UI.WebControls.TextBox txtXueNum;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divData;

        protected global::AjaxControlToolkit.TabContainer TabContainer1;

        protected global::AjaxControlToolkit.TabPanel TabPanel1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;

        protected global::System.Web.UI.WebControls.GridView gvData;

        protected global::SelteRia.UserControl.GridPagingControl ucPaging;

        protected global::Syncfusion.Web.UI.WebControls.Shared.WaitingPopup WaitingPopup1;
    }
}
