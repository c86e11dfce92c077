namespace SelteRia.Report
{
    public partial class MatchLabelResumeReportMaster
    {
        protected global::System.Web.UI.WebControls.Label lblFunctionTitle;
        protected global::System.Web.UI.WebControls.Localize Localize1;
        protected global::System.Web.UI.WebControls.DropDownList ddltopN;
        protected global::System.Web.UI.WebControls.ImageButton ImgBtn_Hide_show;
        protected global::System.Web.UI.WebControls.ImageButton ImgBtnExport;
        protected global::System.Web.UI.WebControls.ImageButton ImgBtnQuery;
        protected global::System.Web.UI.UpdatePanel UpdatePanel4;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_condition;
        protected global::System.Web.UI.WebControls.Label lblMatchNO;
        protected global::System.Web.UI.WebControls.TextBox txtMatchNO;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divData;
        protected global::AjaxControlToolkit.TabContainer TabContainer1;
        protected global::AjaxControlToolkit.TabPanel TabPanel1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        protected global::System.Web.UI.WebControls.GridView gvData;
        protected global::System.Web.UI.WebControls.Label lblQuantity;
        protected global::System.Web.UI.WebControls.Label lblOKQTY;
        protected global::System.Web.UI.WebControls.Label lblNGQTY;
        protected global::System.Web.UI.WebControls.Label lblYield;
        protected global::SelteRia.UserControl.GridPagingControl ucPaging;
        protected global::AjaxControlToolkit.TabPanel TabPanel2;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div2;
        protected global::System.Web.UI.WebControls.GridView assemblyData;
        protected global::System.Web.UI.WebControls.Label lblAssemblyOutQty;
        protected global::System.Web.UI.WebControls.Label lblMTFInQty;
        protected global::System.Web.UI.WebControls.Label lblMTFOutQty;
        protected global::SelteRia.UserControl.GridPagingControl ucPaging1;
        protected global::AjaxControlToolkit.TabPanel TabPanel3;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div3;
        protected global::System.Web.UI.WebControls.GridView lotData;
        protected global::System.Web.UI.WebControls.Label lblLensQty;
        protected global::SelteRia.UserControl.GridPagingControl ucPaging2;
        protected global::Syncfusion.Web.UI.WebControls.Shared.WaitingPopup WaitingPopup1;
    }
}
