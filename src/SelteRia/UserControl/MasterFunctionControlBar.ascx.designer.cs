namespace SelteRia.UserControl
{
    public partial class MasterFunctionControlBar1
    {
        protected global::System.Web.UI.WebControls.Panel panel;
        protected global::System.Web.UI.WebControls.Label lblFunctionTitle;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.DropDownList ddlTopN;
        protected global::System.Web.UI.WebControls.ImageButton btnQuery;
        protected global::System.Web.UI.WebControls.ImageButton btnAdd;
        protected global::System.Web.UI.WebControls.ImageButton btnOK;
        protected global::System.Web.UI.WebControls.ImageButton btnHideShow;
        protected global::System.Web.UI.WebControls.ImageButton btnEdit;
        protected global::System.Web.UI.WebControls.ImageButton btnSave;
        protected global::System.Web.UI.WebControls.ImageButton btnExcel;
        protected global::System.Web.UI.WebControls.ImageButton btnDisable;
        protected global::System.Web.UI.WebControls.ImageButton btnDelete;
        protected global::System.Web.UI.WebControls.ImageButton btnPrint;
        protected global::System.Web.UI.WebControls.ImageButton btnExit;
        protected global::System.Web.UI.WebControls.ImageButton btnHelp;
    }
}
