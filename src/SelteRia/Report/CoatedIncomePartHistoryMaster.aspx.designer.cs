namespace SelteRia.Report
{
    public partial class CoatedIncomePartHistoryMaster
    {
        protected global::System.Web.UI.WebControls.Label lblFunctionTitle;

        protected global::System.Web.UI.WebControls.Localize Localize1;

        protected global::System.Web.UI.WebControls.DropDownList ddltopN;

        protected global::System.Web.UI.WebControls.ImageButton ImgBtn_Hide_show;

        protected global::System.Web.UI.WebControls.ImageButton ImgBtnExport;

        protected global::System.Web.UI.WebControls.ImageButton ImgBtnQuery;

        protected global::System.Web.UI.UpdatePanel UpdatePanel4;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_condition;

        protected global::System.Web.UI.WebControls.Label lblDATE;

        protected global::System.Web.UI.WebControls.TextBox txtDATE;

        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender2;

        protected global::System.Web.UI.WebControls.Label lblNumber;

        protected global::System.Web.UI.WebControls.DropDownList ddlCoatedClass;

        protected global::System.Web.UI.WebControls.Label Label2;

        protected global::System.Web.UI.WebControls.TextBox txtTeam;

        protected global::System.Web.UI.WebControls.Label lblOLD_OPERATION;

        protected global::System.Web.UI.WebControls.TextBox txtProduct;

        protected global::System.Web.UI.WebControls.Label lbCoatedlClass;

        protected global::System.Web.UI.WebControls.TextBox txtMatch;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::System.Web.UI.WebControls.TextBox txtCUSTSPEC;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divData;

        protected global::AjaxControlToolkit.TabContainer TabContainer1;

        protected global::AjaxControlToolkit.TabPanel TabPanel1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;

        protected global::System.Web.UI.WebControls.GridView gvData;

        protected global::System.Web.UI.WebControls.Label lblOnStorage;

        protected global::System.Web.UI.WebControls.Label lblCount;

        protected global::SelteRia.UserControl.GridPagingControl ucPaging;

        protected global::Syncfusion.Web.UI.WebControls.Shared.WaitingPopup WaitingPopup1;
    }
}
