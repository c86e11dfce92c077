// Stand-in for the ASP.NET membership store (SQL Server) of the Account pages: users kept in memory while
// the site runs; only what the Login, CreateUserWizard and ChangePassword controls call does real work.
using System;
using System.Collections.Generic;
using System.Web.Security;

namespace Membership
{
    public class MemoryMembershipProvider : MembershipProvider
    {
        static readonly Dictionary<string, MembershipUser> users = new Dictionary<string, MembershipUser>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, string> passwords = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The password is kept as given, and neither password rules nor unique e-mail are checked,
        /// unlike SqlMembershipProvider, which hashes by default and can return InvalidPassword or
        /// DuplicateEmail.
        /// </summary>
        public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status)
        {
            lock (users)
            {
                if (users.ContainsKey(username))
                {
                    status = MembershipCreateStatus.DuplicateUserName;
                    return null;
                }
                DateTime now = DateTime.Now;
                MembershipUser user = new MembershipUser(Name, username, username, email, passwordQuestion, null, isApproved, false, now, now, now, now, now);
                users[username] = user;
                passwords[username] = password;
                status = MembershipCreateStatus.Success;
                return user;
            }
        }

        /// <summary>
        /// A plain comparison that ignores isApproved and never counts failures or locks out,
        /// unlike SqlMembershipProvider, which refuses unapproved or locked-out users.
        /// </summary>
        public override bool ValidateUser(string username, string password)
        {
            lock (users)
            {
                string stored;
                return passwords.TryGetValue(username, out stored) && stored == password;
            }
        }

        public override MembershipUser GetUser(string username, bool userIsOnline)
        {
            lock (users)
            {
                MembershipUser user;
                return users.TryGetValue(username, out user) ? user : null;
            }
        }

        public override bool ChangePassword(string username, string oldPassword, string newPassword)
        {
            lock (users)
            {
                if (!ValidateUser(username, oldPassword))
                    return false;
                passwords[username] = newPassword;
                return true;
            }
        }

        /// <summary>
        /// SqlMembershipProvider by default requires a question and answer, seven characters and
        /// one non-alphanumeric character; this stub requires none of these.
        /// </summary>
        public override bool RequiresQuestionAndAnswer { get { return false; } }
        public override int MinRequiredPasswordLength { get { return 0; } }
        public override int MinRequiredNonAlphanumericCharacters { get { return 0; } }

        public override string ApplicationName { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public override bool EnablePasswordReset { get { throw new NotSupportedException(); } }
        public override bool EnablePasswordRetrieval { get { throw new NotSupportedException(); } }
        public override int MaxInvalidPasswordAttempts { get { throw new NotSupportedException(); } }
        public override int PasswordAttemptWindow { get { throw new NotSupportedException(); } }
        public override MembershipPasswordFormat PasswordFormat { get { throw new NotSupportedException(); } }
        public override string PasswordStrengthRegularExpression { get { throw new NotSupportedException(); } }
        public override bool RequiresUniqueEmail { get { throw new NotSupportedException(); } }
        public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer) { throw new NotSupportedException(); }
        public override bool DeleteUser(string username, bool deleteAllRelatedData) { throw new NotSupportedException(); }
        public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
        public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
        public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
        public override int GetNumberOfUsersOnline() { throw new NotSupportedException(); }
        public override string GetPassword(string username, string answer) { throw new NotSupportedException(); }
        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline) { throw new NotSupportedException(); }
        public override string GetUserNameByEmail(string email) { throw new NotSupportedException(); }
        public override string ResetPassword(string username, string answer) { throw new NotSupportedException(); }
        public override bool UnlockUser(string userName) { throw new NotSupportedException(); }
        public override void UpdateUser(MembershipUser user) { throw new NotSupportedException(); }
    }
}
