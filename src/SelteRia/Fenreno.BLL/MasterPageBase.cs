/*
 * Gives master pages a static helper that fetches a user's menu for a system from the
 * CommonMenuService web reference.
 */
using System;
using System.Data;
using System.Web.UI;
using SelteRia.WebReference;

namespace Fenreno.BLL
{
    public class MasterPageBase : MasterPage
    {
        /// <summary>
        /// 向权限服务取得用户在该系统下的菜单(MENU_ID, MENU_PID, MENU_URL, MENU_NM)
        /// </summary>
        public static DataTable GetAuthorityMenuList(string userID, string sysId)
        {
            CommonMenuService webMenuService = new CommonMenuService();
            return webMenuService.GetAuthorityMenuList(userID, sysId);
        }
    }
}
