/*
 * Drives the login flow through Site sessions: a good login and its menu, refusals with alerts,
 * logout, and the redirects for pages reached without a session or outside the user's menu. Each
 * test builds its own Site, so cookies and session state stay separate between tests, and the
 * assembly-wide setting runs them one at a time against the same site.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace SelteRia.Tests
{
    public class StartTests
    {
        [Fact]
        public async Task LogInShowsTheUserAndTheThreeLevelMenu()
        {
            var site = await Site.LoggedIn("admin");
            // Url is the path of the final request after redirects, since Read takes it from the
            // request message, so this checks that the login redirected here.
            Assert.Equal("/Default.aspx", site.Url);
            Assert.Contains("用户：admin", site.Html);
            Assert.Contains("<span>生产报表</span>", site.Html);
            Assert.Contains("<span>组装MTF</span>", site.Html);
            Assert.Contains("href=\"/Report/MTFCheckOutByDay.aspx\" class=\"parent\"><span>MTF每日出站报表</span>", site.Html);
        }

        [Fact]
        public async Task AnEmptyOrWrongPasswordIsRefusedWithAnAlert()
        {
            var site = new Site();
            await site.Get("/Login.aspx");
            // Post merges these values into the hidden fields of the login page just fetched.
            await site.Post(new() { ["UserName"] = "admin", ["Password"] = "", ["ddlLanguage"] = "zh-CN", ["btnLoginIn"] = "登录" });
            Assert.Equal("/Login.aspx", site.Url);
            Assert.Contains("用户名或密码不能为空！", site.Alerts());

            // This reuses the refused login page's form, and ddlLanguage set to en-us makes the
            // alert come back in English.
            await site.Post(new() { ["UserName"] = "", ["Password"] = "secret", ["ddlLanguage"] = "en-us", ["btnLoginIn"] = "登录" });
            Assert.Contains("User Name or Password is not null！", site.Alerts());

            await site.Post(new() { ["UserName"] = "admin", ["Password"] = "wrong", ["ddlLanguage"] = "zh-CN", ["btnLoginIn"] = "登录" });
            Assert.Equal("/Login.aspx", site.Url);
            Assert.Contains("用户名或密码错误！", site.Alerts());
        }

        [Fact]
        public async Task LogOutReturnsToTheLoginPageAndEndsTheSession()
        {
            var site = await Site.LoggedIn();
            // Logout is a postback of a master page control, so its event target carries the
            // ctl00$ prefix.
            await site.PostBack("ctl00$loginOut");
            Assert.Equal("/Login.aspx", site.Url);
            // A later GET with the same cookies must land on the login page again, showing the
            // session ended.
            await site.Get("/Default.aspx");
            Assert.Equal("/Login.aspx", site.Url);
        }

        [Fact]
        public async Task WithoutASessionThePagesGoToTheLoginPage()
        {
            var site = new Site();
            await site.Get("/Default.aspx");
            Assert.Equal("/Login.aspx", site.Url);
        }

        [Fact]
        public async Task APageMissingFromTheUsersMenuGoesToTheErrorPage()
        {
            // guest logs in with the same password as admin; its menu lacks the report link, yet a
            // direct GET must still be redirected.
            var site = await Site.LoggedIn("guest");
            Assert.DoesNotContain("MTFCheckOutByDay.aspx", site.Html);
            await site.Get("/Report/MTFCheckOutByDay.aspx");
            Assert.Equal("/Report/ErrorPage.aspx", site.Url);
        }
    }
}
