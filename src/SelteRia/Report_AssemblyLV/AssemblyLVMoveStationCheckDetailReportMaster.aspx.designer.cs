namespace SelteRia.Report_AssemblyLV
{
    public partial class AssemblyLVMoveStationCheckDetailReportMaster
    {
        protected global::System.Web.UI.WebControls.Label lblFunctionTitle;

        protected global::System.Web.UI.WebControls.Localize Localize1;

        protected global::System.Web.UI.WebControls.DropDownList ddltopN;

        protected global::System.Web.UI.WebControls.ImageButton ImgBtn_Hide_show;

        protected global::System.Web.UI.WebControls.ImageButton ImgBtnExport;

        protected global::System.Web.UI.WebControls.ImageButton ImgBtnQuery;

        protected global::System.Web.UI.UpdatePanel UpdatePanel4;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_condition;

        protected global::System.Web.UI.WebControls.Label lblDate;

        protected global::System.Web.UI.WebControls.TextBox txtQueryDate;

        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender2;

        protected global::System.Web.UI.WebControls.Label lblShift;

        protected global::System.Web.UI.WebControls.DropDownList ddlWorkType;

        protected global::System.Web.UI.WebControls.Label lblTeam;

        protected global::System.Web.UI.WebControls.TextBox txtTeam;

        protected global::System.Web.UI.WebControls.Label lblProduct;

        protected global::System.Web.UI.WebControls.DropDownList ddlProduct;

        protected global::System.Web.UI.WebControls.Label lblLVBarCode;

        protected global::System.Web.UI.WebControls.TextBox txtLVBarCode;

        protected global::System.Web.UI.WebControls.Label lblEqpNO;

        protected global::System.Web.UI.WebControls.TextBox txtUserName;

        protected global::System.Web.UI.WebControls.Label lblResult;

        protected global::System.Web.UI.WebControls.RadioButtonList rbtResult;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divData;

        protected global::AjaxControlToolkit.TabContainer TabContainer1;

        protected global::AjaxControlToolkit.TabPanel gvTab;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;

        protected global::System.Web.UI.WebControls.GridView gvData;

        protected global::AjaxControlToolkit.TabContainer TabContainer2;

        protected global::AjaxControlToolkit.TabPanel gvNGTab;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div2;

        protected global::System.Web.UI.WebControls.GridView gvNGData;

        protected global::System.Web.UI.WebControls.Label lblQuantity;

        protected global::System.Web.UI.WebControls.Label lblTiltQty;

        protected global::System.Web.UI.WebControls.Label lblCharacterQty;

        protected global::System.Web.UI.WebControls.Label lblSuPiQty;

        protected global::System.Web.UI.WebControls.Label lblAppearQty;

        protected global::SelteRia.UserControl.GridPagingControl ucPaging;

        protected global::Syncfusion.Web.UI.WebControls.Shared.WaitingPopup WaitingPopup1;
    }
}
