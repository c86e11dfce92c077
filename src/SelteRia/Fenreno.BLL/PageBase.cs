/*
 * Base class for report pages: it sends a visitor without a session login to the login page and a
 * user whose menu lacks the page to the error page, shows messages as JavaScript alerts, and
 * toggles the condition area. The user's menu table is loaded once per session by
 * MasterPageBase.GetAuthorityMenuList and kept under Session["SiteMaster:Menu"];
 * checkUserPermission and GetProName both search it by URL suffix. ShowOrHide finds div_condition
 * through the FindControl override, which falls back to the master page's MainContent.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;

namespace Fenreno.BLL
{
    /// <summary>
    /// 报表页面基类：权限、提示信息、条件区显示/隐藏
    /// </summary>
    public class PageBase : Page
    {
        /// <summary>
        /// 页面附加在查询语句之后的排序条件，如 " order by x ASC"
        /// </summary>
        protected string rowFilter = "";

        /// <summary>
        /// 条件区状态："Show" 表示已隐藏，下次点击显示(存于本页的 ViewState)
        /// </summary>
        public string hidedstr
        {
            // Null on the first request, so the first ShowOrHide call takes the else branch, hides
            // the area and stores "Show".
            get { return (string)ViewState["hidedstr"]; }
            set { ViewState["hidedstr"] = value; }
        }

        /// <summary>
        /// 未登录转登录页；菜单中没有该页面转错误页
        /// </summary>
        public void checkUserPermission(string pageName)
        {
            // Response.Redirect(url) ends the response, so the menu lookup below, which reads
            // Session["UserID"], is not reached without a login.
            if (Session["UserID"] == null)
            {
                Response.Redirect("~/Login.aspx");
            }
            if (GetMenuRow(pageName) == null)
            {
                Response.Redirect("~/Report/ErrorPage.aspx");
            }
        }

        /// <summary>
        /// 取得页面在菜单中的功能名称
        /// </summary>
        public string GetProName(string pageName)
        {
            DataRow row = GetMenuRow(pageName);
            return row == null ? "" : row["MENU_NM"].ToString();
        }

        private DataRow GetMenuRow(string pageName)
        {
            if (Session["SiteMaster:Menu"] == null)
            {
                // Loaded only when the cache is empty, so menu rights are read once per session;
                // both Session["UserID"] and Session["SysId"] must be set here.
                Session["SiteMaster:Menu"] = MasterPageBase.GetAuthorityMenuList(Session["UserID"].ToString(), Session["SysId"].ToString());
            }
            foreach (DataRow row in ((DataTable)Session["SiteMaster:Menu"]).Rows)
            {
                // The first row whose URL ends in "/" plus the name wins, ignoring case:
                // "abclearinout.aspx" matches "~/Report/ABClearInOut.aspx", but the slash keeps
                // "XABClearInOut.aspx" from matching.
                if (row["MENU_URL"].ToString().EndsWith("/" + pageName, StringComparison.OrdinalIgnoreCase))
                {
                    return row;
                }
            }
            return null;
        }

        /// <summary>
        /// 以 alert 显示信息，经 ScriptManager 注册，局部更新时也能显示
        /// </summary>
        public void WriteClientMessageForAjax(Page page, MessageType messageType, string message, params object[] args)
        {
            // A fresh GUID key per call, because RegisterStartupScript ignores a second script
            // with the same type and key, so several messages in one request all appear.
            ScriptManager.RegisterStartupScript(page, page.GetType(), Guid.NewGuid().ToString(), AlertScript(message, args), true);
        }

        /// <summary>
        /// 以 alert 显示信息(整页回发)
        /// </summary>
        public void WriteClientMessage(Page page, MessageType messageType, string message, params object[] args)
        {
            page.ClientScript.RegisterStartupScript(page.GetType(), Guid.NewGuid().ToString(), AlertScript(message, args), true);
        }

        private static string AlertScript(string message, object[] args)
        {
            // Without args the message is used literally, so braces in it never reach
            // string.Format; with args, "共{0}笔" and 5 give "共5笔".
            string text = args.Length > 0 ? string.Format(message, args) : message;
            // Encoding escapes quotes and line breaks, so the text cannot end the single-quoted
            // JavaScript literal.
            return "alert('" + HttpUtility.JavaScriptStringEncode(text) + "');";
        }

        /// <summary>
        /// 异常处理：显示信息与异常内容
        /// </summary>
        public void ExceptionHandle(ExceptionType exceptionType, string message, string exceptionMessage, Page page)
        {
            // Uses the ScriptManager route so the alert also shows after a partial (UpdatePanel)
            // postback; the two texts are joined with no separator.
            WriteClientMessageForAjax(page, MessageType.Exception, message + exceptionMessage);
        }

        /// <summary>
        /// 显示/隐藏条件区 div_condition
        /// </summary>
        public void ShowOrHide()
        {
            Control div_condition = FindControl("div_condition");
            if (hidedstr == "Show")
            {
                hidedstr = "Hide";
                div_condition.Visible = true;
            }
            else
            {
                hidedstr = "Show";
                div_condition.Visible = false;
            }
        }

        /// <summary>
        /// Set while the MainContent search runs, so the nested FindControl call that comes back to
        /// this page returns the base result instead of recursing without end.
        /// </summary>
        private bool findingInContent;

        /// <summary>
        /// 内容页的控件在母版页的内容区中：本页找不到时到母版页的内容区找
        /// (内容区找不到时又会回到本页，此时不再重复)
        /// </summary>
        public override Control FindControl(string id)
        {
            Control control = base.FindControl(id);
            // Without a master page, or when the page itself holds the control, the base result is
            // returned as is.
            if (control == null && !findingInContent && Master != null)
            {
                findingInContent = true;
                Control content = Master.FindControl("MainContent");
                if (content != null)
                {
                    control = content.FindControl(id);
                }
                // Reset so that later lookups search the content area again.
                findingInContent = false;
            }
            return control;
        }
    }
}
