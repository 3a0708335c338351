/*
 * Drives the login page through SiteClient and checks its error messages, where it redirects, and
 * what the master page shows once a user is signed in or out. Users are created with unique names,
 * so reruns against the same database do not collide.
 */
using Xunit;

namespace CustomerContactSystem.Tests
{
    public class LoginTests
    {
        [Fact]
        public void LogIn_RefusesBadInputWithItsMessage()
        {
            var inactive = Database.Unique("inactive");
            // The last case expects this user to be refused as deactivated, even with the right
            // password.
            Database.AddUser(inactive, "pw", false);
            var site = new SiteClient();
            var cases = new[]
            {
                new[] { "", "admin", "Username is required!" },
                new[] { "admin", "", "Password is required!" },
                new[] { Database.Unique("nobody"), "pw", "Username not found!" },
                new[] { "admin", "wrong", "Invalid Password!" },
                new[] { inactive, "pw", "You login has been deactivated. Contact IT Support!" },
            };
            foreach (var c in cases)
            {
                site.LogIn(c[0], c[1]);
                // A refused login re-renders the page instead of redirecting, and Text reads the
                // message from the ErrorMsg element.
                Assert.Equal(200, (int)site.Last.StatusCode);
                Assert.Equal(c[2], site.Text("ErrorMsg"));
            }
        }

        [Fact]
        public void LogIn_SendsAdminToEnquirySearch_ThenMasterShowsSignedIn_AndLogoutSignsOut()
        {
            var site = new SiteClient();
            site.LogIn("admin", "admin");
            // Location is set only when the response is a redirect, so this also shows that login
            // answered with one.
            Assert.Equal("/Enquiries/Search.aspx", site.Location);

            site.Get("Login.aspx");
            Assert.Contains("System Administrator logged in", site.Html);
            Assert.Contains("href=\"Admin/Users/List.aspx\"", site.Html);
            Assert.Contains(">Logout</a>", site.Html);

            site.Get("Logout.ashx");
            Assert.Equal("/Login.aspx", site.Location);
            site.Get("Login.aspx");
            Assert.DoesNotContain("logged in", site.Html);
            Assert.Contains("href=\"GetLogin.aspx\"", site.Html);
        }

        [Fact]
        public void AnonymousPage_SendsToLogin_WhichReturnsThereWithItsQuery_ButNotToAnotherSite()
        {
            var site = new SiteClient();
            site.Get("Customers/Search.aspx?firstname=ann&page=2");
            var login = site.Location.TrimStart('/');
            // The original path goes in return=, and the query goes in querystring=, with @
            // between name and value and | between pairs: firstname=ann&page=2 becomes
            // firstname@ann|page@2.
            Assert.Equal("Login.aspx?return=/Customers/Search.aspx&querystring=firstname@ann|page@2", login);
            site.Get(login);
            site.PostBack(login, "LoginUser", "Username", "admin", "Password", "admin");
            // After login, the site rebuilds the original URL from those two parameters.
            Assert.Equal("/Customers/Search.aspx?firstname=ann&page=2", site.Location);

            site = new SiteClient();
            // A protocol-relative return value that points to another host is not followed, so the
            // admin lands on the default page.
            site.Get("Login.aspx?return=//elsewhere.example/");
            site.PostBack("Login.aspx?return=//elsewhere.example/", "LoginUser", "Username", "admin", "Password", "admin");
            Assert.Equal("/Enquiries/Search.aspx", site.Location);
        }
    }
}
