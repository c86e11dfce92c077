/*
 * Test the account pages: a new user registered through the registration form changes its
 * password, after which only the new password logs in, and the registration's return address must
 * stay on the site. Each test makes a fresh user name, so runs do not collide. The constants are
 * the prefixes of the posted field names of the register, change-password and login controls.
 */
using System;
using System.Threading.Tasks;
using Xunit;

namespace SelteRia.Tests
{
    public class AccountTests
    {
        const string Register = "ctl00$MainContent$RegisterUser$ctl02$";
        const string Change = "ctl00$MainContent$ChangeUserPassword$ChangePasswordContainerID$";
        const string LogIn = "ctl00$MainContent$LoginUser$";

        /// <summary>A new user registered, with password first1, from the registration link with this return address.</summary>
        static async Task<Site> Registered(string user, string returnUrl)
        {
            var site = await Site.LoggedIn();
            await site.Get("/Account/Register.aspx?ReturnUrl=" + returnUrl);
            await site.Post(new() { [Register + "UserName"] = user, [Register + "Password"] = "first1", [Register + "ConfirmPassword"] = "first1",
                [Register + "Email"] = user + "@example.com", ["ctl00$MainContent$RegisterUser$CustomNavigationTemplateContainerID0$StepNextButtonButton"] = "Create User" });
            return site;
        }

        [Fact]
        public async Task ARegisteredUserChangesItsPasswordAndLogsInOnlyWithTheNewOne()
        {
            // Eight hex digits of a new GUID, so every run registers a user that does not exist
            // yet.
            var user = "u" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var site = await Registered(user, "%2fAccount%2fChangePassword.aspx");
            // After registration the site follows the encoded ReturnUrl to the change-password
            // page.
            Assert.Equal("/Account/ChangePassword.aspx", site.Url);

            // signed in by Register: the form changes the password of the new user
            await site.Post(new() { [Change + "CurrentPassword"] = "first1", [Change + "NewPassword"] = "second2", [Change + "ConfirmNewPassword"] = "second2",
                [Change + "ChangePasswordPushButton"] = "Change Password" });
            // The change-password control redirects to its SuccessPageUrl once the password is
            // changed.
            Assert.Equal("/Account/ChangePasswordSuccess.aspx", site.Url);
            Assert.Contains("您的密码已修改成功。", site.Html);

            // A separate Site with its own session, so the login below is tried afresh.
            var other = await Site.LoggedIn();
            await other.Get("/Account/Login.aspx");
            await other.Post(new() { [LogIn + "UserName"] = user, [LogIn + "Password"] = "first1", [LogIn + "LoginButton"] = "Log In" });
            // A failed login stays on the login page.
            Assert.Equal("/Account/Login.aspx", other.Url);
            Assert.Contains("Your login attempt was not successful.", other.Html);
            await other.Post(new() { [LogIn + "UserName"] = user, [LogIn + "Password"] = "second2", [LogIn + "LoginButton"] = "Log In" });
            Assert.Equal("/Default.aspx", other.Url);
        }

        [Fact]
        public async Task RegisterReturnsOnlyToAPageOfTheSite()
        {
            // The ReturnUrl decodes to an address on another host; the test expects the site's own
            // root instead.
            var site = await Registered("u" + Guid.NewGuid().ToString("N").Substring(0, 8), "http%3a%2f%2fexample.com%2f");
            Assert.Equal(new Uri(Site.BaseUrl + "/"), site.Response.RequestMessage.RequestUri);
        }
    }
}
