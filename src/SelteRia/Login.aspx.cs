/*
 * Runs the sign-in page. InitializeCulture applies the posted language choice to the thread
 * culture and the session before the controls load. The first GET focuses the user-name box and
 * preselects the current culture in the language list. The login button checks that neither field
 * is blank. It then asks the menu web service to authorize the user for a fixed system id. On
 * success it stores the user and system id in session and redirects; on failure it shows the
 * service's message in a script alert.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Threading;
using System.Globalization;
using SelteRia.WebReference;

namespace SelteRia
{
    public class Login : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected HtmlTableCell tdMain;
        protected Label lblUserName;
        protected TextBox UserName;
        protected Label lblPassword;
        protected TextBox Password;
        protected Button btnLoginIn;
        protected DropDownList ddlLanguage;
        protected Label FailureText;

        protected override void InitializeCulture()
        {
            // Request.Form is read directly because this override runs before control values are
            // loaded. On a first GET there is no posted value, so the default culture stays in
            // force.
            if (Request.Form["ddlLanguage"] != null)
            {
                string selectedLanguage = Request.Form["ddlLanguage"];
                // The click handler reads this key to pick the alert language.
                Session["Language"] = selectedLanguage;
                UICulture = selectedLanguage;
                Culture = selectedLanguage;
                // CreateSpecificCulture turns a neutral name such as "en" into a specific culture,
                // so number and date formatting work; the UI culture takes the name as given.
                System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(selectedLanguage);
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(selectedLanguage);
                Session["CurrentCulture"] = System.Threading.Thread.CurrentThread.CurrentUICulture;
            }

            base.InitializeCulture();
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.UserName.Focus();
                this.ddlLanguage.SelectedValue = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
            }
        }

        protected void btnLoginIn_Click(object sender, EventArgs e)
        {
            try
            {
                // Both fields are trimmed, so input made only of whitespace counts as empty.
                if ((UserName.Text.Trim() == "") || (Password.Text.Trim() == ""))
                {
                    // Only the exact lowercase "en-us" gets the first message; any other stored
                    // language gets the second.
                    if (Session["Language"].ToString() == "en-us")
                        ClientScript.RegisterStartupScript(this.GetType(), "Error", "alert('User Name or Password is not null！');", true);
                    else
                        ClientScript.RegisterStartupScript(this.GetType(), "Error", "alert('用户名或密码不能为空！');", true);
                    return;
                }
                string uid = this.UserName.Text.Trim();
                string pwd = this.Password.Text.Trim();
                // The fixed system id is sent to the service and kept in session with the user id.
                string SysId = "PRS";
                CommonMenuService webMenuService = new CommonMenuService();
                ErrMsg err = new ErrMsg();
                // err is passed by ref so the service can fill in the failure message shown below.
                bool loginResult = webMenuService.LoginAuthority(uid, pwd, SysId, ref err);
                if (loginResult)
                {
                    Session["UserID"] = uid;
                    Session["SysId"] = SysId;
                    // endResponse true ends the request here, so nothing after the redirect runs.
                    Response.Redirect("~/Default.aspx", true);
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "Error", "alert('" + err.MsgZH + "！');", true);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }

}
