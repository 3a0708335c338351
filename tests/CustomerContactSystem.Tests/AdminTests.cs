/*
 * Tests the admin create, edit and list pages for users, reps, departments, categories,
 * classifications and sources, signed in as the seeded admin account. xUnit builds a new class
 * instance for each test, so every test gets its own logged-in client. Records take unique names,
 * so each test's rows can be found again by name or by the id the create redirect carries after
 * '#'. Edits leave certain checkboxes out of the post, and the tests expect the stored flag to end
 * up cleared.
 */
using System;
using Xunit;

namespace CustomerContactSystem.Tests
{
    public class AdminTests
    {
        private readonly SiteClient _site = new SiteClient();

        public AdminTests()
        {
            _site.LogIn("admin", "admin");
        }

        /// <summary>
        /// Posts the form and requires a 302 redirect, so a page that redisplays itself with a
        /// validation error fails here rather than later.
        /// </summary>
        private string Submit(string page, string button, params string[] fields)
        {
            var location = _site.Submit(page, button, fields);
            Assert.Equal(302, (int)_site.Last.StatusCode);
            return location;
        }

        /// <summary>
        /// Reads the id after '#': "List.aspx#42" gives 42. With no '#', IndexOf returns -1, the
        /// whole string is parsed, and int.Parse throws unless the string is all digits.
        /// </summary>
        private static int IdAfterHash(string location)
        {
            return int.Parse(location.Substring(location.IndexOf('#') + 1));
        }

        [Fact]
        public void Users_CreateWithoutRoleGivesDefaultRole_EditSetsRolesAndDeactivates()
        {
            var name = Database.Unique("user");
            // No role checkbox is posted, and the create still gives the user role 3, the default
            // role.
            var id = IdAfterHash(Submit("Admin/Users/Create.aspx", "CreateNewUser", "DepartmentList", "1", "GroupList", "1", "DisplayName", name,
                "Email", name + "@ccs.example", "Username", name, "Password", "pw", "Password2", "pw", "AreaCovered", "North"));
            Assert.Equal(3, Database.Scalar("SELECT UserRoleId FROM UserUserRoles WHERE UserId = @p0", id));

            // Ticks only the second role row (ctl01) and posts no active field. The next checks
            // expect that role, "Department Admin", to be the only one left and the user to be
            // inactive.
            Submit("Admin/Users/Edit.aspx?id=" + id, "SaveUser", "DepartmentList", "1", "GroupList", "1", "DisplayName", name + " Edited",
                "Email", name + "@ccs.example", "Username", name, "Password", "pw", "AreaCovered", "South", SiteClient.Prefix + "RoleList$ctl01$RoleChk", "on");
            Assert.Equal("Department Admin", Database.Scalar("SELECT r.RoleName FROM UserUserRoles u JOIN UserRoles r ON r.Id = u.UserRoleId WHERE u.UserId = @p0", id));
            // Convert.ToInt64 makes the comparison independent of the numeric type the driver
            // returns for the flag.
            Assert.Equal(0L, Convert.ToInt64(Database.Scalar("SELECT IsActive FROM Users WHERE Id = @p0", id)));
            Assert.Contains(name + " Edited", _site.Get("Admin/Users/List.aspx"));
        }

        [Fact]
        public void Reps_CreateThenEdit_ListShowsTheChange_AndEmptyFieldsAreRefused()
        {
            _site.Get("Admin/Reps/Create.aspx");
            _site.PostBack("Admin/Reps/Create.aspx", "CreateNewRep", "FirstName", "", "SecondName", "", "Email", "");
            // All three missing-field messages appear together, joined by <br /> in field order.
            Assert.Contains("First name is required!<br />Second name is required!<br />Email is required!", _site.Html);

            var name = Database.Unique("rep");
            var id = IdAfterHash(Submit("Admin/Reps/Create.aspx", "CreateNewRep", "FirstName", name, "SecondName", "Smith", "Email", "rep@ccs.example"));
            // The edit posts no active field, and the rep is then expected to be stored inactive.
            Submit("Admin/Reps/Edit.aspx?id=" + id, "UpdateRep", "FirstName", name, "SecondName", "Jones", "Email", "rep@ccs.example");
            Assert.Equal(0L, Convert.ToInt64(Database.Scalar("SELECT IsActive FROM Reps WHERE Id = @p0", id)));
            Assert.Contains(name + " Jones", _site.Get("Admin/Reps/List.aspx"));
        }

        [Fact]
        public void Departments_CreateAddsItsGeneralCategory_EditRenames()
        {
            var name = Database.Unique("dept");
            Submit("Admin/Departments/Create.aspx", "CreateNewDepartment", "DepartmentName", name);
            // The department create redirect is not parsed, so the id is looked up by the unique
            // name.
            var id = Database.Scalar("SELECT Id FROM Departments WHERE DepartmentName = @p0", name);
            // Creating a department also creates a category named "General" for it.
            Assert.Equal("General", Database.Scalar("SELECT CategoryName FROM EnquiryCategories WHERE DepartmentId = @p0", id));

            Submit("Admin/Departments/Edit.aspx?id=" + id, "SaveDepartment", "DepartmentName", name + "x");
            Assert.Contains(name + "x", _site.Get("Admin/Departments/List.aspx"));
        }

        [Fact]
        public void Categories_CreateThenMakeUnavailable_ListMarksItDisabled()
        {
            var name = Database.Unique("cat");
            var id = IdAfterHash(Submit("Admin/Categories/Create.aspx", "CreateNewCategory", "DepartmentList", "1", "CategoryName", name));
            Submit("Admin/Categories/Edit.aspx?id=" + id, "SaveCategory", "DepartmentList", "1", "CategoryName", name + "x");
            // Department 1 shows as "Roads" in the list. The edit posted no availability field, so
            // the row for the renamed category must carry the "disabled" class.
            Assert.Matches("<tr id=\"[^\"]*\" class=\"disabled\"><td>Roads</td><td>" + name + "x</td>", _site.Get("Admin/Categories/List.aspx"));
        }

        [Fact]
        public void Classifications_CreateThenEdit_ListShowsTheChange()
        {
            var name = Database.Unique("class");
            Submit("Admin/Classifications/Create.aspx", "CreateNewClassification", "ClassificationName", name);
            var id = Database.Scalar("SELECT Id FROM EnquiryClassifications WHERE Classification = @p0", name);
            Submit("Admin/Classifications/Edit.aspx?id=" + id, "SaveClassification", "ClassificationName", name + "x");
            Assert.Contains(name + "x", _site.Get("Admin/Classifications/List.aspx"));
        }

        [Fact]
        public void Sources_CreateThenEdit_ListShowsTheChange()
        {
            var name = Database.Unique("source");
            Submit("Admin/Sources/Create.aspx", "CreateNewSource", "SourceName", name);
            var id = Database.Scalar("SELECT Id FROM EnquirySources WHERE SourceName = @p0", name);
            Submit("Admin/Sources/Edit.aspx?id=" + id, "UpdateSource", "SourceName", name + "x");
            Assert.Contains(name + "x", _site.Get("Admin/Sources/List.aspx"));
        }
    }
}
