// Stand-in for Syncfusion's WaitingPopup (Syncfusion.Shared.Web): a plain "please wait" box,
// shown while an UpdatePanel request runs.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Syncfusion.Web.UI.WebControls.Shared
{
    public class WaitingPopup : WebControl
    {
        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Style[HtmlTextWriterStyle.Display] = "none";
            ScriptManager.RegisterStartupScript(this, GetType(), ClientID,
                "(function(){var m=Sys.WebForms.PageRequestManager.getInstance(),p=document.getElementById('" + ClientID + "');" +
                "m.add_beginRequest(function(){p.style.display='block';});m.add_endRequest(function(){p.style.display='none';});})();", true);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("正在处理，请稍候……");
        }
    }
}
