/*
 * Tests customer search, customer create and edit, the enquiry creation wizard and the enquiry
 * view. Customers are inserted directly by SQL to save page round trips. CreateEnquiry runs the
 * wizard's details step for any query string and returns the new enquiry's id; EnquiryActionTests
 * also uses it. Each wizard test then finishes at Create4, checks the rows written, and reads the
 * view page for its history lines.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace CustomerContactSystem.Tests
{
    public class CustomerAndWizardTests
    {
        private readonly SiteClient _site = new SiteClient();

        public CustomerAndWizardTests()
        {
            _site.LogIn("admin", "admin");
        }

        private static int AddCustomer(string firstName, string secondName)
        {
            // The id comes from SELECT LAST_INSERT_ID(), which is per connection, so it has to run
            // in the same command as the insert. The insert itself returns no result set, so
            // ExecuteScalar gives the SELECT's value.
            return Convert.ToInt32(Database.Scalar("INSERT INTO Customers (FirstName, SecondName, Address1, CanBeContactedForFeedback) VALUES (@p0, @p1, '1 High Street', 1); SELECT LAST_INSERT_ID();", firstName, secondName));
        }

        /// <summary>Runs Create3 and returns the new enquiry's id from the redirect to Create4.</summary>
        public static int CreateEnquiry(SiteClient site, string query, bool confidential, string detail, string deadline)
        {
            var page = "Enquiries/Create3.aspx?" + query;
            site.Get(page);
            // Classification, department and source are always 1. The two comma-separated tags
            // become two EnquiryTags rows.
            site.PostBack(page, "CreateEnquiryNext", "Classifications", "1", "Departments", "1", "Sources", "1", "EnquiryDetail", detail,
                "Deadline", deadline, "Tags", "potholes,lights", "IsConfidential", confidential ? "on" : null);
            // Takes the digits between "Create4.aspx?id=" and "&":
            // "/Enquiries/Create4.aspx?id=57&type=ffu" gives 57. If the redirect does not match,
            // the group is empty and int.Parse throws.
            return int.Parse(Regex.Match(site.Location, "Create4.aspx\\?id=(\\d+)&").Groups[1].Value);
        }

        [Fact]
        public void CustomerSearch_FindsByLowercaseTerm_PagesTwentyAtATime_AndExportsTheWholeList()
        {
            var surname = Database.Unique("Surname");
            // 21 customers is one more than a page of 20, so the search needs exactly two pages.
            for (var i = 0; i < 21; i++) AddCustomer("Ann" + i, surname);
            // Searches with the lowercase surname, so the match has to be case-insensitive.
            _site.Get("Customers/Search.aspx?secondname=" + surname.ToLower());
            Assert.Contains("Page 1 of 2 (21 customers)", _site.Html);
            // Regex.Matches is case-sensitive, so only the stored mixed-case surname is counted,
            // once per row of the first page.
            Assert.Equal(20, Regex.Matches(_site.Html, surname).Count);
            _site.Get("Customers/Search.aspx?secondname=" + surname.ToLower() + "&page=2");
            // Page 2 holds the single remaining customer.
            Assert.Single(Regex.Matches(_site.Html, "Ann\\d+ " + surname));

            // The Excel view ignores paging and sends all 21 rows as an attachment, with no
            // Options column and no <html> page around them.
            _site.Get("Customers/Search.aspx?secondname=" + surname + "&view=excel");
            Assert.Equal("Customers.xls", _site.Last.Content.Headers.ContentDisposition.FileName);
            Assert.Equal(21, Regex.Matches(_site.Html, "Ann\\d+ " + surname).Count);
            Assert.DoesNotContain("Options", _site.Html);
            Assert.DoesNotContain("<html", _site.Html);
        }

        [Fact]
        public void Customers_CreateThenEdit_StoresEachChange()
        {
            var surname = Database.Unique("Create");
            _site.Get("Customers/Create.aspx");
            _site.PostBack("Customers/Create.aspx", "CreateNewCustomer", "FirstName", "", "SecondName", surname, "Address1", "");
            // Both missing fields are reported at once, with the messages in field order.
            Assert.Contains("First name is required!<br />Addres 1 is required!", _site.Html);
            _site.PostBack("Customers/Create.aspx", "CreateNewCustomer", "FirstName", "Bea", "SecondName", surname, "Address1", "2 Low Road", "Contactable", "on");
            // Matching on CanBeContactedForFeedback = 1 proves the ticked Contactable box was
            // stored.
            var id = Database.Scalar("SELECT Id FROM Customers WHERE SecondName = @p0 AND CanBeContactedForFeedback = 1", surname);
            Assert.EndsWith("#" + id, _site.Location);

            _site.Get("Customers/Edit.aspx?id=" + id);
            Assert.Contains("value=\"2 Low Road\"", _site.Html);
            // The edit posts no Contactable field, and the check that follows expects the stored
            // flag to be 0 alongside the new address and phone.
            _site.PostBack("Customers/Edit.aspx?id=" + id, "SaveCustomer", "FirstName", "Bea", "SecondName", surname, "Address1", "3 Low Road", "Phone", "0123");
            Assert.Equal("3 Low Road|0123|0", Database.Scalar("SELECT CONCAT(Address1, '|', Phone, '|', CanBeContactedForFeedback) FROM Customers WHERE Id = @p0", id));
        }

        [Fact]
        public void Wizard_FollowUp_RefersToTheChosenColleague_AndTheViewShowsIt()
        {
            var customer = AddCustomer("Cal", Database.Unique("Wizard"));
            var refereeName = Database.Unique("referee");
            var referee = Database.AddUser(refereeName, "pw", true);
            _site.Get("Enquiries/Create2.aspx?customer=" + customer);
            // The customer page links to the details step with the customer and type=ffu; the
            // &amp; is how the link appears in the HTML.
            Assert.Contains("Create3.aspx?customer=" + customer + "&amp;type=ffu", _site.Html);

            var id = CreateEnquiry(_site, "customer=" + customer + "&type=ffu", false, "Street light out", "2030-01-31");
            Assert.Equal("/Enquiries/Create4.aspx?id=" + id + "&type=ffu", _site.Location);
            var page = "Enquiries/Create4.aspx?id=" + id + "&type=ffu";
            _site.Get(page);
            // Referee "0" means no one was chosen. The error is shown and no referral row is
            // written.
            _site.PostBack(page, "FinishCreateEnquiry", "Categories", "1", "Referees", "0");
            Assert.Equal("Referred to is required!", _site.Text("FinishCreateResult"));
            Assert.Equal(0L, Database.Scalar("SELECT COUNT(*) FROM EnquiryReferrals WHERE EnquiryId = @p0", id));
            _site.PostBack(page, "FinishCreateEnquiry", "Categories", "1", "Referees", referee.ToString());
            Assert.Equal("/Enquiries/Create5.aspx?id=" + id, _site.Location);

            // The first referral and the current referral both point at the chosen colleague.
            Assert.Equal(referee, Database.Scalar("SELECT f.FirstReferredToId FROM Enquiries e JOIN EnquiryFirstReferrals f ON f.Id = e.FirstReferralId WHERE e.Id = @p0", id));
            Assert.Equal(referee, Database.Scalar("SELECT c.CurrentlyReferredToId FROM Enquiries e JOIN EnquiryCurrentReferrals c ON c.Id = e.CurrentReferralId WHERE e.Id = @p0", id));
            // One mail to the referee is queued with HasBeenSent = 0, not sent straight away.
            Assert.Equal(1L, Database.Scalar("SELECT COUNT(*) FROM EnquiryEmails WHERE EnquiryId = @p0 AND SentTo = @p1 AND HasBeenSent = 0", id, refereeName + "@ccs.example"));
            Assert.Equal(2L, Database.Scalar("SELECT COUNT(*) FROM EnquiryTags WHERE EnquiryId = @p0", id));

            var view = _site.Get("Enquiries/View.aspx?id=" + id);
            Assert.Contains("Street light out", view);
            Assert.Contains("Cal Wizard", view);
            Assert.Contains("2030", view);
            // "System Administrator" is the admin account's display name, and it shows as the
            // actor in each history line.
            Assert.Contains("Referred to " + refereeName + " by System Administrator", view);
            Assert.Contains("Tagged with lights by System Administrator", view);
            Assert.Contains("Submitted by System Administrator", view);
        }

        [Fact]
        public void Wizard_FirstPointOfContact_ClosesAnAnonymousEnquiry_AndTheViewShowsIt()
        {
            // No customer in the query makes the enquiry anonymous.
            var id = CreateEnquiry(_site, "type=fpoc", false, "Bin not emptied", null);
            var page = "Enquiries/Create4.aspx?id=" + id + "&type=fpoc";
            _site.Get(page);
            _site.PostBack(page, "FinishCreateEnquiry", "Categories", "0", "CustomerWasAnswered", "1", "EnquiryResponse", "Collected today");
            Assert.Equal("Category is required!", _site.Text("FinishCreateResult"));
            // "1|1" means the category is still 1 and ClosureId IS NULL is true, so the refused
            // post wrote no closure.
            Assert.Equal("1|1", Database.Scalar("SELECT CONCAT(CategoryId, '|', ClosureId IS NULL) FROM Enquiries WHERE Id = @p0", id));
            _site.PostBack(page, "FinishCreateEnquiry", "Categories", "1", "CustomerWasAnswered", "1", "EnquiryResponse", "Collected today");
            Assert.Equal("/Enquiries/Create5.aspx?id=" + id, _site.Location);
            // CustomerWasAnswered "1" is stored as "By telephone", with the contacted flag set to
            // 1.
            Assert.Equal("Collected today|By telephone|1", Database.Scalar("SELECT CONCAT(c.EnquiryResponse, '|', c.CustomerWasContactedBy, '|', c.CustomerWasContacted) FROM Enquiries e JOIN EnquiryClosures c ON c.Id = e.ClosureId WHERE e.Id = @p0", id));

            var view = _site.Get("Enquiries/View.aspx?id=" + id);
            Assert.Contains("<td>Anonymous</td>", view);
            Assert.Contains("Collected today (customer contacted: By telephone)", view);
            Assert.Contains("Closed by System Administrator", view);
        }

        [Fact]
        public void Wizard_Details_RefusesMissingFieldsWithTheirMessages()
        {
            _site.Get("Enquiries/Create3.aspx?type=ffu");
            // "not a date" is reported as a missing deadline. All five messages come back
            // together, in field order.
            _site.PostBack("Enquiries/Create3.aspx?type=ffu", "CreateEnquiryNext", "Classifications", "0", "Departments", "0", "Sources", "0", "EnquiryDetail", "", "Deadline", "not a date");
            Assert.Contains("Classification is required!<br />Department is required!<br />Source is required!<br />Enquiry detail is required!<br />Deadline is required!", _site.Html);
        }

        [Fact]
        public void View_OfAConfidentialEnquiry_HidesItsDetailsFromSomeoneNotInvolved()
        {
            // The admin who submitted the confidential enquiry sees its detail.
            var id = CreateEnquiry(_site, "type=fpoc", true, "Private matter", null);
            Assert.Contains("Private matter", _site.Get("Enquiries/View.aspx?id=" + id));

            var outsider = Database.Unique("outsider");
            // A new user who neither submitted the enquiry nor has it referred to them.
            Database.AddUser(outsider, "pw", true);
            var other = new SiteClient();
            other.LogIn(outsider, "pw");
            var view = other.Get("Enquiries/View.aspx?id=" + id);
            Assert.Contains("Confidential enquiry. Access only to those involved or admin users!", view);
            Assert.DoesNotContain("Private matter", view);
        }
    }
}
