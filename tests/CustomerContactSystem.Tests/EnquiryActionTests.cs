/*
 * Tests what can be done with an existing enquiry: searching and exporting, editing, closing,
 * referring and deleting. Each test creates its enquiry with CustomerAndWizardTests.CreateEnquiry,
 * signed in as admin, and then posts the action page. It follows the redirect the action returns
 * and checks the joined rows by SQL, sometimes also the view's history text. A move to another
 * department, whether by editing or by referring, needs an extra page to choose that department's
 * category. AddDepartmentWithGeneralCategory supplies a department and category for those steps.
 */
using System;
using Xunit;

namespace CustomerContactSystem.Tests
{
    public class EnquiryActionTests
    {
        private readonly SiteClient _site = new SiteClient();

        public EnquiryActionTests()
        {
            _site.LogIn("admin", "admin");
        }

        /// <summary>
        /// Inserts a department with a unique name and one selectable "General" category. It
        /// returns the department id and hands back the category id through the out parameter.
        /// </summary>
        private static int AddDepartmentWithGeneralCategory(out int categoryId)
        {
            var department = Convert.ToInt32(Database.Scalar("INSERT INTO Departments (DepartmentName) VALUES (@p0); SELECT LAST_INSERT_ID();", Database.Unique("Parks")));
            categoryId = Convert.ToInt32(Database.Scalar("INSERT INTO EnquiryCategories (DepartmentId, CategoryName, AvailableForSelection) VALUES (@p0, 'General', 1); SELECT LAST_INSERT_ID();", department));
            return department;
        }

        [Fact]
        public void Search_FindsByFilters_ExportsToExcel_AndShowsMyEnquiries()
        {
            var detail = Database.Unique("Search detail ");
            var id = CustomerAndWizardTests.CreateEnquiry(_site, "type=ffu", false, detail, "2031-02-03");
            var refereeName = Database.Unique("mine");
            var referee = Database.AddUser(refereeName, "pw", true);
            // Refers the enquiry to the new user, so that user has something to find in their own
            // search.
            _site.Submit("Enquiries/Create4.aspx?id=" + id + "&type=ffu", "FinishCreateEnquiry", "Categories", "1", "Referees", referee.ToString());

            _site.Submit("Enquiries/Search.aspx", "SearchEnquiries", "EnquiryTypes", "1", "EnquiryStatus", "3", "DeadlineFrom", "2031-02-03", "DeadlineTo", "2031-02-04", "OrderBy", "2", "OrderByOrder", "1");
            // The search redirects with its filters in the query string, such as dt= for the
            // DeadlineTo date.
            Assert.Contains("dt=2031-02-04", _site.Location);
            // Follows the redirect. The leading '/' is trimmed because the client takes paths
            // relative to the site.
            _site.Get(_site.Location.TrimStart('/'));
            // An anonymous enquiry is listed as "Anon:" followed by its detail, linked to its
            // view.
            Assert.Contains("View.aspx?id=" + id + "\">Anon:" + detail, _site.Html);
            Assert.Contains(">" + refereeName + "</td>", _site.Html);

            _site.Get("Enquiries/Search.aspx?id=" + id + "&view=excel");
            Assert.Equal("Enquiries.xls", _site.Last.Content.Headers.ContentDisposition.FileName);
            Assert.Contains("Anon:" + detail, _site.Html);

            var mine = new SiteClient();
            mine.LogIn(refereeName, "pw");
            mine.Get("Login.aspx");
            // ert= with the user's own id lists the enquiries referred to them.
            mine.Get("Enquiries/Search.aspx?ert=" + referee);
            Assert.Contains("View.aspx?id=" + id + "\"", mine.Html);
            Assert.DoesNotContain("No Enquiries Found!", mine.Html);

            // seq_1_to_21 is the MariaDB sequence table of rows 1 to 21, so this inserts 21 open
            // enquiries submitted by the referee.
            Database.Scalar("INSERT INTO Enquiries (DateOfEnquiry, ClassificationId, CategoryId, SourceId, SubmittedById, SubmittedByDepartmentId, SubmittedByGroupId, EnquiryDetail, Deadline, CurrentStatus) " +
                "SELECT NOW(), 1, 1, 1, @p0, 1, 1, 'Paging', NOW(), 'Open' FROM seq_1_to_21", referee);
            _site.Get("Enquiries/Search.aspx?lu=" + referee);
            // The referee had submitted nothing before, so lu= finds exactly these 21: two pages
            // at 20 per page.
            Assert.Contains("Page 1 of 2 (21 enquiries)", _site.Html);
        }

        [Fact]
        public void Edit_WritesEachChangeToHistory_AndANewDepartmentAsksForItsCategory()
        {
            int category;
            var department = AddDepartmentWithGeneralCategory(out category);
            var id = CustomerAndWizardTests.CreateEnquiry(_site, "type=ffu", false, "Old detail", "2031-01-01");
            // The rep is inserted inactive, yet the edit page must still show it as the selected
            // rep.
            var rep = Convert.ToInt32(Database.Scalar("INSERT INTO Reps (FirstName, SecondName, Email, IsActive) VALUES ('Ina', 'Left', 'ina@ccs.example', 0); SELECT LAST_INSERT_ID();"));
            Database.Scalar("UPDATE Enquiries SET RepId = @p0 WHERE Id = @p1", rep, id);
            Assert.Contains("<option selected=\"selected\" value=\"" + rep + "\">Ina Left</option>", _site.Get("Enquiries/Edit.aspx?id=" + id));
            _site.PostBack("Enquiries/Edit.aspx?id=" + id, "UpdateEnquiry", "Classifications", "1", "Departments", department.ToString(), "Sources", "2",
                "Reps", rep.ToString(), "EnquiryDetail", "New detail");
            // Choosing a different department redirects to a step that asks for a category in that
            // department, and the edit is finished from there.
            Assert.Equal("/Enquiries/EditNewDepartment.aspx?id=" + id + "&dept=" + department, _site.Location);
            _site.Submit("Enquiries/EditNewDepartment.aspx?id=" + id + "&dept=" + department, "UpdateEnquiry", "Categories", category.ToString());
            Assert.Equal("/Enquiries/View.aspx?id=" + id, _site.Location);

            Assert.Equal("New detail|2|" + category + "|" + rep, Database.Scalar("SELECT CONCAT(EnquiryDetail, '|', SourceId, '|', CategoryId, '|', RepId) FROM Enquiries WHERE Id = @p0", id));
            var view = _site.Get("Enquiries/View.aspx?id=" + id);
            // The history names the old category with its department, Roads, and then the new
            // department's unique name.
            Assert.Contains("Category updated from General (Roads) to General (", view);
            Assert.Contains("New detail", view);
        }

        [Fact]
        public void Close_WithoutCommitment_RecordsDeadlineMet_WithCommitmentRecordsIt()
        {
            var plain = CustomerAndWizardTests.CreateEnquiry(_site, "type=ffu", false, "To close", "2031-01-01");
            // The deadline is in the future, so the closure records DeadlineMet = 1.
            // CustomerWasAnswered "2" is stored as "By email".
            _site.Submit("Enquiries/Close.aspx?id=" + plain, "CloseEnquiry", "CustomerWasAnswered", "2", "EnquiryResponse", "All done", "MonitoredBy", "1", "AssignedTo", "0");
            Assert.Equal("/Enquiries/View.aspx?id=" + plain, _site.Location);
            Assert.Equal("All done|By email|1", Database.Scalar("SELECT CONCAT(c.EnquiryResponse, '|', c.CustomerWasContactedBy, '|', c.DeadlineMet) FROM Enquiries e JOIN EnquiryClosures c ON c.Id = e.ClosureId WHERE e.Id = @p0", plain));
            // A NULL column comes back as DBNull, which "as int?" turns into null, so the check
            // passes only when no commitment was recorded.
            Assert.Null(Database.Scalar("SELECT CommitmentClosureId FROM Enquiries WHERE Id = @p0", plain) as int?);

            // The deadline is past, so DeadlineMet is 0. The commitment keeps its own deadline and
            // is stored not completed.
            var committed = CustomerAndWizardTests.CreateEnquiry(_site, "type=ffu", false, "To commit", "2020-01-01");
            _site.Submit("Enquiries/Close.aspx?id=" + committed, "CloseEnquiry", "CustomerWasAnswered", "0", "EnquiryResponse", "Will do", "CloseWithCommitment", "on",
                "MonitoredBy", "1", "AssignedTo", "1", "Deadline", "2031-05-06");
            Assert.Equal("0|2031-05-06 00:00:00|0", Database.Scalar("SELECT CONCAT(c.DeadlineMet, '|', m.Deadline, '|', m.Completed) FROM Enquiries e JOIN EnquiryClosures c ON c.Id = e.ClosureId JOIN EnquiryCommitmentClosures m ON m.Id = e.CommitmentClosureId WHERE e.Id = @p0", committed));
            Assert.Contains("Commitment added by System Administrator", _site.Get("Enquiries/View.aspx?id=" + committed));
        }

        [Fact]
        public void Refer_WithinTheDepartmentReturnsToTheView_AcrossDepartmentsAsksForTheCategory()
        {
            var id = CustomerAndWizardTests.CreateEnquiry(_site, "type=ffu", false, "To refer", "2031-01-01");
            var sameName = Database.Unique("same");
            var same = Database.AddUser(sameName, "pw", true);
            // The referee is in the enquiry's own department, so the referral completes straight
            // away and returns to the view.
            _site.Submit("Enquiries/Referrals/Create.aspx?id=" + id, "ReferEnquiry", "Referees", same.ToString());
            Assert.Equal("/Enquiries/View.aspx?id=" + id, _site.Location);
            Assert.Equal(same, Database.Scalar("SELECT c.CurrentlyReferredToId FROM Enquiries e JOIN EnquiryCurrentReferrals c ON c.Id = e.CurrentReferralId WHERE e.Id = @p0", id));

            int category;
            var department = AddDepartmentWithGeneralCategory(out category);
            var other = Database.AddUser(Database.Unique("other"), "pw", true);
            // Moves the second user into the new department, so referring to them crosses
            // departments.
            Database.Scalar("UPDATE Users SET DepartmentId = @p0 WHERE Id = @p1", department, other);
            _site.Submit("Enquiries/Referrals/Create.aspx?id=" + id, "ReferEnquiry", "Referees", other.ToString());
            Assert.Equal("/Enquiries/Referrals/CreateNewDepartment.aspx?id=" + id + "&dept=" + department, _site.Location);
            _site.Submit("Enquiries/Referrals/CreateNewDepartment.aspx?id=" + id + "&dept=" + department, "UpdateEnquiry", "Categories", category.ToString());
            Assert.Equal(category, Database.Scalar("SELECT CategoryId FROM Enquiries WHERE Id = @p0", id));
            // The wizard stopped before Create4 and wrote no referral, so the two rows are the two
            // referrals made here.
            Assert.Equal(2L, Database.Scalar("SELECT COUNT(*) FROM EnquiryReferrals WHERE EnquiryId = @p0", id));
            Assert.Equal(department, Database.Scalar("SELECT c.CurrentlyReferredToDepartmentId FROM Enquiries e JOIN EnquiryCurrentReferrals c ON c.Id = e.CurrentReferralId WHERE e.Id = @p0", id));
        }

        [Fact]
        public void Delete_IsSoft_NeedsAReason_AndTheEnquiryLeavesTheSearch()
        {
            var id = CustomerAndWizardTests.CreateEnquiry(_site, "type=ffu", false, "To delete", "2031-01-01");
            // An empty reason is refused and the page shows the message.
            _site.Submit("Enquiries/Delete.aspx?id=" + id + "&from=search&st=1", "DeleteEnquiry", "ReasonForDeletion", "", "DuplicateEnquiryId", "");
            Assert.Contains("Reason for deletion is required!", _site.Html);
            _site.Submit("Enquiries/Delete.aspx?id=" + id + "&from=search&st=1", "DeleteEnquiry", "ReasonForDeletion", "Logged twice", "DuplicateEnquiryId", "7");
            // from=search sends the user back to the search, carrying the st=1 filter through.
            Assert.Equal("/Enquiries/Search.aspx?st=1", _site.Location);

            // The enquiry row remains, linked to a deletion record that holds the reason and the
            // duplicate id.
            Assert.Equal("Logged twice|7", Database.Scalar("SELECT CONCAT(d.ReasonForDeletion, '|', d.DuplicateOfEnquiryId) FROM Enquiries e JOIN EnquiryDeletions d ON d.Id = e.DeletionId WHERE e.Id = @p0", id));
            // Even a search by its own id no longer finds the deleted enquiry.
            Assert.Contains("No Enquiries Found!", _site.Get("Enquiries/Search.aspx?id=" + id));
        }
    }
}
