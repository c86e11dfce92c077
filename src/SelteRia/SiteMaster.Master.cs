/*
 * Master page that requires UserID and SysId in the session, shows the user name and builds a
 * nested ul/li menu from a table of menu rows. Rows are linked by MENU_PID to a parent's MENU_ID,
 * and MENU_PID '0' marks a top-level entry. The table is fetched once per session and cached under
 * "SiteMaster:Menu", and up to three levels are rendered. loginOut_Click clears the session and
 * returns to the login page.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Web;
using Fenreno.BLL;
using Resources;

namespace SelteRia
{
    public partial class SiteMaster : Fenreno.BLL.MasterPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both keys are needed because BindMenu reads both. Response.Redirect ends the
            // response here, so nothing below runs for a signed-out visitor.
            if (Session["UserID"] == null || Session["SysId"] == null)
            {
                Response.Redirect("~/Login.aspx");
            }

            if (!IsPostBack)
            {
                // Set only on first load, and the label keeps its text through view state
                // afterwards.
                HeadLoginName.Text = "用户：" + Session["UserID"].ToString();
            }
            // Runs on every request, postbacks included, because dynamically created controls are
            // not restored by view state.
            BindMenu();
        }
        private void BindMenu() 
        {
            // Any error while building stops the menu silently, leaving it partial or empty.
            try
            {
                // A menu change only shows up after a new session or after this key is cleared.
                if(Session["SiteMaster:Menu"]==null)
                {
                    Session["SiteMaster:Menu"] = Fenreno.BLL.MasterPageBase.GetAuthorityMenuList(Session["UserID"].ToString(), Session["SysId"].ToString());
                }
                DataTable dt=(DataTable)Session["SiteMaster:Menu"];
                if (dt!= null)
                {
                    #region 菜单
                    HtmlGenericControl header_ul = new HtmlGenericControl("ul");
                    header_ul.Attributes.Add("class", "menu");
                    menu.Controls.Add(header_ul);
                    // The value is quoted, so DataTable.Select compares MENU_PID as text against
                    // "0".
                    DataRow[] headerMENURows = dt.Select(string.Format("MENU_PID='{0}'", "0"));
                    
                    for (int i = 0; i < headerMENURows.Length; i++)
                    {
                        
                        DataRow headerMENURow = headerMENURows[i];
                        HtmlGenericControl tabHeader = new HtmlGenericControl("li");
                        HtmlGenericControl tabHeader_a = new HtmlGenericControl("a");
                        header_ul.Controls.Add(tabHeader);
                        // "#" or an empty MENU_URL gives an anchor without href, which acts as a
                        // group label rather than a link.
                        if (headerMENURow["MENU_URL"].ToString() != "#" && headerMENURow["MENU_URL"].ToString() != "")
                            tabHeader_a.Attributes.Add("href", headerMENURow["MENU_URL"].ToString());
                        tabHeader_a.Attributes.Add("class", "parent");
                        HtmlGenericControl tabheader_span = new HtmlGenericControl("span");
                        tabheader_span.InnerText = headerMENURow["MENU_NM"].ToString();
                        tabHeader.Controls.Add(tabHeader_a);
                        tabHeader_a.Controls.Add(tabheader_span);

                        HtmlGenericControl tab_ul = new HtmlGenericControl("ul");
                        #region 第二层菜单
                        if (dt.Select(string.Format("MENU_PID='{0}'", headerMENURow["MENU_ID"].ToString())).Length > 0)
                        {
                            DataRow[] tabMENURows = dt.Select(string.Format("MENU_PID='{0}'", headerMENURow["MENU_ID"].ToString()));

                            for (int j = 0; j < tabMENURows.Length; j++)
                            {
                                DataRow tabMENURow = tabMENURows[j];
                                
                                tab_ul.Attributes.Add("class", "menu");
                                HtmlGenericControl sectionTab = new HtmlGenericControl("li");
                                HtmlGenericControl sectionTab_a = new HtmlGenericControl("a");
                                // sectionTab is added to header_ul here and again to tab_ul below.
                                // Adding a control to a second collection detaches it from the
                                // first, so tab_ul ends up as its parent.
                                header_ul.Controls.Add(sectionTab);
                                if (tabMENURow["MENU_URL"].ToString() != "#" && tabMENURow["MENU_URL"].ToString() != "")
                                    sectionTab_a.Attributes.Add("href", tabMENURow["MENU_URL"].ToString());

                                sectionTab_a.Attributes.Add("class", "parent");
                                HtmlGenericControl sectionTab_span = new HtmlGenericControl("span");
                                sectionTab_span.InnerText = tabMENURow["MENU_NM"].ToString();
                                sectionTab_a.Controls.Add(sectionTab_span);
                                sectionTab.Controls.Add(sectionTab_a);
                                tab_ul.Controls.Add(sectionTab);
                                #region 第三层菜单
                                // A third level hangs only under second-level items, and rows
                                // nested any deeper are never rendered.
                                if (dt.Select(string.Format("MENU_PID='{0}'", tabMENURow["MENU_ID"].ToString())).Length > 0)
                                {
                                    HtmlGenericControl section_ul = new HtmlGenericControl("ul");
                                    DataRow[] sectionMENURows = dt.Select(string.Format("MENU_PID='{0}'", tabMENURow["MENU_ID"].ToString()));

                                    for (int k = 0; k < sectionMENURows.Length; k++)
                                    {
                                        DataRow sectionMENURow = sectionMENURows[k];

                                        HtmlGenericControl subTab = new HtmlGenericControl("li");
                                        HtmlGenericControl subTab_a = new HtmlGenericControl("a");
                                        section_ul.Controls.Add(subTab);

                                        subTab.Controls.Add(subTab_a);
                                        if (sectionMENURow["MENU_URL"].ToString() != "#" && sectionMENURow["MENU_URL"].ToString() != "")
                                            subTab_a.Attributes.Add("href", sectionMENURow["MENU_URL"].ToString());
                                        subTab_a.Attributes.Add("class", "parent");
                                        HtmlGenericControl subTab_span = new HtmlGenericControl("span");
                                        subTab_span.InnerText = sectionMENURow["MENU_NM"].ToString();
                                        subTab_a.Controls.Add(subTab_span);
                                    }
                                    // The third-level list is nested inside its second-level li.
                                    sectionTab.Controls.Add(section_ul);
                                }
                                #endregion
                            }

                            // tab_ul is attached only when the header has children. For a header
                            // without children it is created and discarded.
                            tabHeader.Controls.Add(tab_ul);
                        }
                        #endregion

                    }
                    #endregion
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Clears and abandons the session so that the next request fails the check in Page_Load.
        /// Redirect's end-of-request exception passes through the rethrowing catch.
        /// </summary>
        protected void loginOut_Click(object sender, EventArgs e)
        {
            try
            {
                Session.Clear();
                Session.Abandon();
                Session.RemoveAll();

                this.Page.Dispose();
                Response.Redirect("~/Login.aspx");
            }
            catch (Exception)
            {
                throw;
            }
        }
    }


}
