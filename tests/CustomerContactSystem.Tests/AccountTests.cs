/*
 * Tests the self-service account pages: registering, retrieving a forgotten login and changing a
 * password. Each test drives a page with a SiteClient, which keeps the session between calls, then
 * checks the result in three places: the page's reply, the rows read back through Database.Scalar,
 * and the mail message Database.MailTo finds. Refusal tests run each bad case on one client and
 * then show that nothing was stored or mailed.
 */
using Xunit;

namespace CustomerContactSystem.Tests
{
    public class AccountTests
    {
        /// <summary>
        /// Builds the Register form's fields as one flat array in which each control name is
        /// followed by its value, in the order PostBack takes them.
        /// </summary>
        private static string[] Registration(string department, string username, string displayName, string email, string emailAgain, string password, string password2)
        {
            return new[] { "DeptList", department, "Username", username, "DisplayName", displayName, "Email", email, "EmailAgain", emailAgain, "Password", password, "Password2", password2 };
        }

        [Fact]
        public void Register_CreatesUserInDefaultGroupAndRole_EmailsTheLogin_AndLogsIn()
        {
            // A unique username, so that a rerun against the same database never hits the "already
            // in use" check.
            var username = Database.Unique("reg");
            var email = username + "@ccs.example";
            var site = new SiteClient();
            site.Get("Register.aspx");
            site.PostBack("Register.aspx", "RegisterUser", Registration("1", username, "New Starter", email, email, "secret12", "secret12"));
            Assert.Equal("/Enquiries/Search.aspx", site.Location);

            // One query checks every stored value at once: department 1, group 1, the password
            // exactly as typed, and the active flag. If any of them differs, no row matches and
            // Scalar returns null.
            var id = Database.Scalar("SELECT Id FROM Users WHERE Username = @p0 AND DepartmentId = 1 AND UserGroupId = 1 AND Password = 'secret12' AND IsActive = 1", username);
            // The new user must hold exactly the role with id 3, the default role named in the
            // test.
            Assert.Equal(3, Database.Scalar("SELECT UserRoleId FROM UserUserRoles WHERE UserId = @p0", id));
            // MailTo polls for up to five seconds and returns null if no message for the address
            // arrives.
            var mail = Database.MailTo(email);
            Assert.Contains("<strong>Username:</strong> " + username, mail);
            Assert.Contains("<strong>Password:</strong> secret12", mail);
            // The same client reports the new display name as logged in, so registering also
            // signed the session in.
            site.Get("Login.aspx");
            Assert.Contains("New Starter logged in", site.Html);
        }

        [Fact]
        public void Register_RefusesEachMissingOrMismatchedEntry_InOrder()
        {
            // One username serves every case, and no case may create it; the final query checks
            // this.
            var u = Database.Unique("reg");
            // Each row is the expected message followed by the seven field values. Every field
            // before the broken one is valid, so the earlier checks pass and the message comes
            // from the intended check. Example: the third row passes department "1" and a
            // username, so it reaches the duplicate check with "admin". A single space counts as
            // no username.
            var cases = new[]
            {
                new[] { "Please select your department!", "0", u, "N", "e@x", "e@x", "pw", "pw" },
                new[] { "Please choose a username!", "1", " ", "N", "e@x", "e@x", "pw", "pw" },
                new[] { "This Username is already in use!", "1", "admin", "N", "e@x", "e@x", "pw", "pw" },
                new[] { "Please select your display name for the system!", "1", u, "", "e@x", "e@x", "pw", "pw" },
                new[] { "Please enter your email address!", "1", u, "N", "", "", "pw", "pw" },
                new[] { "Emails do not match!", "1", u, "N", "e@x", "f@x", "pw", "pw" },
                new[] { "Please enter your chosen password and then verify it by entering it again!", "1", u, "N", "e@x", "e@x", "", "" },
                new[] { "Passwords do not match!", "1", u, "N", "e@x", "e@x", "pw", "pv" },
            };
            var site = new SiteClient();
            foreach (var c in cases)
            {
                site.Get("Register.aspx");
                site.PostBack("Register.aspx", "RegisterUser", Registration(c[1], c[2], c[3], c[4], c[5], c[6], c[7]));
                Assert.Equal(c[0], site.Text("ErrorMsg"));
            }
            // ExecuteScalar returns null when no row matches, which proves that none of the eight
            // posts created the user.
            Assert.Null(Database.Scalar("SELECT Id FROM Users WHERE Username = @p0", u));
        }

        [Fact]
        public void GetLogin_ListsTheDepartmentsActiveUsers_AndEmailsTheChosenOnesLogin()
        {
            var username = Database.Unique("forgot");
            var id = Database.AddUser(username, "remember1", true);
            var site = new SiteClient();
            site.Get("GetLogin.aspx");
            // Posting before any department or user is chosen finds no user to mail.
            site.PostBack("GetLogin.aspx", "RetrieveLogin");
            Assert.Equal("Your details could not be found. Please contact IT Support!", site.Text("ErrorMsg"));
            // Imitates the department list's own postback: __EVENTTARGET carries the list's full
            // client name and no button is posted. The reply must list the new user as an option
            // whose value is the id and whose text is the username.
            site.PostBack("GetLogin.aspx", null, "__EVENTTARGET", SiteClient.Prefix + "DepartmentList", "DepartmentList", "1");
            Assert.Contains("<option value=\"" + id + "\">" + username + "</option>", site.Html);

            site.PostBack("GetLogin.aspx", "RetrieveLogin", "DepartmentList", "1", "UserList", id.ToString());
            Assert.Contains("login details have been emailed", site.Html);
            var mail = Database.MailTo(username + "@ccs.example");
            Assert.Contains("<strong>Username:</strong> " + username, mail);
            Assert.Contains("<strong>Password:</strong> remember1", mail);
        }

        [Fact]
        public void ChangePassword_ChecksEntries_ThenSavesAndEmailsTheNewPassword()
        {
            var username = Database.Unique("change");
            Database.AddUser(username, "oldpassword", true);
            var site = new SiteClient();
            site.LogIn(username, "oldpassword");
            // Each row is the current password, the new one, its repeat and the expected message.
            // The rows follow the page's check order: missing current password, then fewer than 8
            // characters ("short" has 5), then the mismatch, and only then the wrong current
            // password.
            var cases = new[]
            {
                new[] { "", "newpassword", "newpassword", "Please enter your current password!" },
                new[] { "oldpassword", "short", "short", "Password must be at least 8 characters long!" },
                new[] { "oldpassword", "newpassword", "otherpassword", "The new passwords do not match!" },
                new[] { "wrongpassword", "newpassword", "newpassword", "Incorrect current password entered!" },
            };
            foreach (var c in cases)
            {
                site.Get("ChangePassword.aspx");
                site.PostBack("ChangePassword.aspx", "SaveNewPassword", "OldPassword", c[0], "Password", c[1], "Password2", c[2]);
                Assert.Equal(c[3], site.Text("ErrorMsg"));
            }
            // None of the refused attempts sent a mail. This check waits the full five seconds
            // before MailTo gives null.
            Assert.Null(Database.MailTo(username + "@ccs.example"));

            site.Get("ChangePassword.aspx");
            site.PostBack("ChangePassword.aspx", "SaveNewPassword", "OldPassword", "oldpassword", "Password", "newpassword", "Password2", "newpassword");
            Assert.Contains("Your password has been changed", site.Html);
            // The new password is stored as typed, and the same text is mailed.
            Assert.Equal("newpassword", Database.Scalar("SELECT Password FROM Users WHERE Username = @p0", username));
            Assert.Contains("<strong>Password:</strong> newpassword", Database.MailTo(username + "@ccs.example"));
        }
    }
}
