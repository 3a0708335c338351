/*
 * Builds an enquiry in one NHibernate session, calls the domain methods that add related records
 * to it, and saves it with a single Update. It then checks the result through raw SQL and a second
 * session. That session removes a comment, and the removal is checked as saved too.
 */
using System;
using System.Linq;
using CustomerContactSystem.Core.DataAccess.nHibernate;
using CustomerContactSystem.Core.Model;
using Xunit;

namespace CustomerContactSystem.Tests
{
    public class PersistenceTests
    {
        [Fact]
        public void EnquiryUpdate_SavesEverythingItsMethodsAdd_AndHistoryWithoutEnquiryStillBelongsToIt()
        {
            // Declared outside the first session, so that the SQL checks and the second session
            // can find the saved enquiry.
            int id;
            using (var session = Database.OpenSession())
            {
                var repo = new NhibernateRepository<Enquiry>(session);
                var admin = session.Get<User>(1);
                var enquiry = new Enquiry
                {
                    FixYourStreetId = 900, DateOfEnquiry = DateTime.Now.AddHours(-2), Deadline = DateTime.Now.AddDays(2),
                    Classification = session.Load<EnquiryClassification>(1), Category = session.Load<EnquiryCategory>(1),
                    Source = session.Load<EnquirySource>(1), SubmittedBy = admin, SubmittedByDepartment = admin.Department,
                    SubmittedByGroup = admin.UserGroup, EnquiryDetail = "Broken light", CurrentStatus = "Submitted"
                };
                repo.Add(enquiry);
                var tag = new Tag { TagName = Database.Unique("tag") };
                new NhibernateRepository<Tag>(session).Add(tag);
                enquiry.AddTag("admin", tag);
                enquiry.Refer(admin, admin, "http://site/view");
                enquiry.AddComment(admin, "Looking", true, false, false, null, "");
                enquiry.AddDocument(admin, "Photo", "A photo", false, null, "", "", "jpg");
                enquiry.AddAvoidable(new EnquiryAvoidable { ReasonAvoidable = "Known fault" });
                enquiry.EmailCustomer("Hello", "a@ccs.example", "b@ccs.example", "Your enquiry", "admin");
                enquiry.Close("admin", new EnquiryClosure { ClosedBy = admin, ClosedByDepartment = admin.Department, ClosedByGroup = admin.UserGroup, DateClosed = DateTime.Now, EnquiryResponse = "Fixed" }, true);
                enquiry.Delete("admin", new EnquiryDeletion { DateOfDeletion = DateTime.Now, ReasonForDeletion = "Duplicate" });
                // This single Update after all the calls has to persist everything they added; the
                // session closes when the using block ends.
                repo.Update(enquiry);
                id = enquiry.Id;
            }

            // Counted by the EnquiryId column, not through the object's History, so every history
            // row that the methods wrote must carry this enquiry's id.
            Assert.Equal(8L, Database.Scalar("SELECT COUNT(*) FROM EnquiryHistory WHERE EnquiryId = @p0", id));
            using (var session = Database.OpenSession())
            {
                var enquiry = session.Get<Enquiry>(id);
                Assert.Single(enquiry.Tags);
                Assert.Single(enquiry.Referrals);
                // Two comments, although AddComment was called once, so one of the other calls
                // above also adds a comment; the same holds for the two emails.
                Assert.Equal(2, enquiry.Comments.Count());
                Assert.Single(enquiry.Documents);
                Assert.Single(enquiry.Avoidables);
                Assert.Equal(2, enquiry.Emails.Count());
                // Sorted before comparing, because the order of the loaded collection is not
                // fixed.
                Assert.Equal(new[] { "C", "P" }, enquiry.FixYourStreetStatusUpdates.Select(s => s.Status).OrderBy(s => s));
                Assert.Equal("Fixed", enquiry.Closure.EnquiryResponse);
                Assert.Equal("Duplicate", enquiry.Deletion.ReasonForDeletion);
                Assert.Contains("Tagged with", enquiry.History.Select(h => h.EventDetail).First(d => d.StartsWith("Tagged")));

                // Removes the first loaded comment by its Id in the new session, and the SQL count
                // below shows that the row was deleted, leaving one of the two.
                enquiry.RemoveComment("admin", enquiry.Comments.First().Id);
                new NhibernateRepository<Enquiry>(session).Update(enquiry);
            }
            Assert.Equal(1L, Database.Scalar("SELECT COUNT(*) FROM EnquiryComments WHERE EnquiryId = @p0", id));

            // The stand-in holds no incident 900: this enquiry's queued status updates and comment are set aside, so the site's exports never send them.
            Database.Scalar("UPDATE EnquiryFixYourStreetStatusUpdates SET StatusSent = 1 WHERE EnquiryId = @p0", id);
            Database.Scalar("UPDATE EnquiryComments SET FixYourStreetCommentId = -1 WHERE EnquiryId = @p0 AND FixYourStreetCommentId = 0", id);
        }
    }
}
