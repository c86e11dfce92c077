/*
 * Makes the login page's register link carry the current ReturnUrl over to registration.
 */
using System;
using System.Web;
using System.Web.UI;

namespace SelteRia.Account
{
    public partial class Login : Page
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			// Encoding stops any ? or & in the forwarded URL from splitting this query string.
			RegisterHyperLink.NavigateUrl = "Register.aspx?ReturnUrl=" + HttpUtility.UrlEncode(Request.QueryString["ReturnUrl"]);
		}
	}
}
