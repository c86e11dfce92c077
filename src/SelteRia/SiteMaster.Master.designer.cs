namespace SelteRia
{
    public partial class SiteMaster
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder HeadContent;

        protected global::AjaxControlToolkit.ToolkitScriptManager ScriptManager;

        protected global::System.Web.UI.WebControls.Label HeadLoginName;

        protected global::System.Web.UI.WebControls.LinkButton loginOut;

        protected global::System.Web.UI.WebControls.TextBox txtMessage;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl menu;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder MainContent;
    }
}
