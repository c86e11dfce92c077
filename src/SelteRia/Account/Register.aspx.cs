/*
 * Registration page code-behind. On load it keeps a ReturnUrl query value only if it is a
 * site-relative path. Once the wizard creates an account, it signs the user in with a
 * non-persistent cookie and redirects to the kept URL or to the site root.
 */
using System;
using System.Web.UI;
using System.Web.Security;
using System.Text.RegularExpressions;

namespace SelteRia.Account
{
    public partial class Register : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string returnUrl = Request.QueryString["ReturnUrl"];
            // The pattern accepts "/" or "~/" followed by the end of the string or by any
            // character other than a slash or backslash, so "/Default.aspx" passes while "//host"
            // and "/\host" fail.
            if (returnUrl != null && Regex.IsMatch(returnUrl, @"^~?/([^/\\]|$)"))   // 只回到本站的网址
            {
                RegisterUser.ContinueDestinationPageUrl = returnUrl;
            }
        }

        protected void RegisterUser_CreatedUser(object sender, EventArgs e)
        {
            System.Web.Security.FormsAuthentication.SetAuthCookie(RegisterUser.UserName, false /* createPersistentCookie */);

            string continueUrl = RegisterUser.ContinueDestinationPageUrl;
            if (String.IsNullOrEmpty(continueUrl))
            {
                continueUrl = "~/";
            }
            Response.Redirect(continueUrl);
        }
    }
}
