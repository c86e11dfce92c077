namespace SelteRia.UserControl
{
    public partial class GridPagingControl
    {
        protected global::System.Web.UI.WebControls.ImageButton btnMoveFirst;

        protected global::System.Web.UI.WebControls.ImageButton btnMoveLast;

        protected global::System.Web.UI.WebControls.ImageButton btnMoveNext;

        protected global::System.Web.UI.WebControls.ImageButton btnMovePrevious;

        protected global::System.Web.UI.WebControls.DropDownList dpdnPagaIndex;

        protected global::System.Web.UI.WebControls.Label lblCurrentPageText;

        protected global::System.Web.UI.WebControls.Label lblCurrentPageValue;

        protected global::System.Web.UI.WebControls.Label lblRecords;

        protected global::System.Web.UI.WebControls.Label lbSeperator;

        protected global::System.Web.UI.WebControls.Label lbTotalRecordCountText;

        protected global::System.Web.UI.WebControls.Label lbTotalRecordCountValue;

        protected global::System.Web.UI.WebControls.Panel panel;
    }
}
