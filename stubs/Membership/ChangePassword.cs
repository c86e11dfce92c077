// Stand-in for the ChangePassword control as IIS runs it: Mono's ignores SuccessPageUrl and stays on the page,
// .NET's goes to that page once the password is changed. web.config maps asp:ChangePassword to this class.
using System;

namespace Membership
{
    public class ChangePassword : System.Web.UI.WebControls.ChangePassword
    {
        protected override void OnChangedPassword(EventArgs e)
        {
            base.OnChangedPassword(e);
            if (SuccessPageUrl.Length > 0)
                Page.Response.Redirect(SuccessPageUrl);
        }
    }
}
