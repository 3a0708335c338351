/*
 * Exercises the Enquiry model's rules in memory, with no database or site: comments, commitments,
 * avoidables, closure and referral. Linked builds an enquiry tied to FixYourStreet and received 30
 * hours ago, so the first response time and the queued status letters can be checked. Statuses
 * reads those letters in DateCreated order, so each test compares them as a sequence.
 */
using System;
using System.Linq;
using CustomerContactSystem.Core.Model;
using Xunit;

namespace CustomerContactSystem.Tests
{
    public class EnquiryRulesTests
    {
        /// <summary>
        /// Shared submitter and commenter; its Email is where the submitter notification goes in
        /// the commitment test.
        /// </summary>
        private static readonly User Staff = new User { Id = 5, DisplayName = "Staff Member", Email = "staff@ccs.example", Department = new Department { Id = 2 }, UserGroup = new UserGroup { Id = 3 } };

        private static Enquiry Linked()
        {
            // Received 30 hours before now, so a first public response gives a FirstResponseTime
            // of about 30; the unlinked enquiries below, which lack a FixYourStreetId, queue no
            // status updates.
            return new Enquiry { FixYourStreetId = 77, DateOfEnquiry = DateTime.Now.AddHours(-30), EnquiryDetail = "Pothole", SubmittedBy = Staff };
        }

        private static string[] Statuses(Enquiry enquiry)
        {
            return enquiry.FixYourStreetStatusUpdates.OrderBy(s => s.DateCreated).Select(s => s.Status).ToArray();
        }

        [Fact]
        public void AddComment_SetsFirstResponseTimeOnceAndQueuesInProgress_OnlyForPublicCommentsOnLinkedEnquiries()
        {
            var enquiry = Linked();
            // A comment that is not public leaves FirstResponseTime at 0 and queues nothing, and
            // its HTML tags are stripped before storing.
            enquiry.AddComment(Staff, "Internal <b>note</b>", false, false, false, null, "");
            Assert.Equal(0, enquiry.FirstResponseTime);
            Assert.Empty(enquiry.FixYourStreetStatusUpdates);
            Assert.Equal("Internal note", enquiry.Comments.Single().Comment);

            enquiry.AddComment(Staff, "We are on it", true, false, false, null, "");
            var first = enquiry.FirstResponseTime;
            // The range allows for the time between building the enquiry and adding the comment.
            Assert.InRange(first, 29.9, 30.1);
            enquiry.AddComment(Staff, "Still on it", true, false, false, null, "");
            // A second public comment keeps the first response time and queues no second P.
            Assert.Equal(first, enquiry.FirstResponseTime);
            Assert.Equal(new[] { "P" }, Statuses(enquiry));

            var unlinked = new Enquiry { DateOfEnquiry = DateTime.Now.AddHours(-1) };
            unlinked.AddComment(Staff, "Public", true, false, false, null, "");
            // Without a FixYourStreetId even a public comment leaves FirstResponseTime at 0.
            Assert.Equal(0, unlinked.FirstResponseTime);
            Assert.Empty(unlinked.FixYourStreetStatusUpdates);
        }

        [Fact]
        public void AddComment_CompletingCommitmentMarksItAndQueuesClosedOnlyWhenLinked_AndNotifiesSubmitterAndOtherUser()
        {
            var enquiry = Linked();
            // The commitment is dated five minutes back, so its M sorts before the C queued when
            // the comment completes it.
            enquiry.AddCommitment("staff", new EnquiryCommitmentClosure(), DateTime.Now.AddMinutes(-5));
            var other = new User { Email = "other@ccs.example", DisplayName = "Other" };
            enquiry.AddComment(Staff, "Done", false, true, true, other, "http://site/view");
            Assert.True(enquiry.CommitmentClosure.Completed);
            Assert.Equal(new[] { "M", "C" }, Statuses(enquiry));
            Assert.Contains("Comment added by Staff Member completing Commitment", enquiry.History.Select(h => h.EventDetail));
            // Sorted so the check does not depend on the order in which the two emails were
            // queued.
            Assert.Equal(new[] { "other@ccs.example", "staff@ccs.example" }, enquiry.Emails.Select(e => e.SentTo).OrderBy(t => t).ToArray());

            var unlinked = new Enquiry();
            unlinked.AddCommitment("staff", new EnquiryCommitmentClosure(), DateTime.Now);
            unlinked.AddComment(Staff, "Done", false, true, false, null, "");
            Assert.True(unlinked.CommitmentClosure.Completed);
            Assert.Empty(unlinked.FixYourStreetStatusUpdates);
        }

        [Fact]
        public void Avoidable_AddedTwiceBeforeSavingIsHeldOnce_AndCanBeRemoved()
        {
            var enquiry = Linked();
            var avoidable = new EnquiryAvoidable { ReasonAvoidable = "Website was unclear" };
            enquiry.AddAvoidable(avoidable);
            // The same instance added twice is held once, so a single Remove leaves the list
            // empty.
            enquiry.AddAvoidable(avoidable);
            Assert.Same(avoidable, enquiry.Avoidables.Single());
            enquiry.RemoveAvoidable(avoidable);
            Assert.Empty(enquiry.Avoidables);
        }

        [Fact]
        public void Close_WithoutCommitment_PostsResponseAndQueuesInProgressThenClosed()
        {
            var enquiry = Linked();
            // The response becomes the only comment, and with no commitment the close queues P
            // then C and sets the first response time.
            enquiry.Close("staff", new EnquiryClosure { ClosedBy = Staff, DateClosed = DateTime.Now.AddMinutes(1), EnquiryResponse = "Filled in" }, true);
            Assert.Equal("Closed by staff", enquiry.CurrentStatus);
            Assert.Equal("Filled in", enquiry.Comments.Single().Comment);
            Assert.Equal(new[] { "P", "C" }, Statuses(enquiry));
            Assert.InRange(enquiry.FirstResponseTime, 29.9, 30.1);
        }

        [Fact]
        public void Close_WithCommitment_QueuesNoClosedStatus()
        {
            var enquiry = Linked();
            enquiry.AddCommitment("staff", new EnquiryCommitmentClosure(), DateTime.Now.AddMinutes(-5));
            enquiry.Close("staff", new EnquiryClosure { ClosedBy = Staff, DateClosed = DateTime.Now, EnquiryResponse = "Will fix" }, true);
            // With a commitment, closing queues M then P and no C.
            Assert.Equal(new[] { "M", "P" }, Statuses(enquiry));
            Assert.Contains("Commitment added by staff", enquiry.History.Select(h => h.EventDetail));
        }

        [Fact]
        public void Refer_RecordsRefereeDepartmentAndGroup_SetsStatus_AndQueuesReferralEmail()
        {
            var enquiry = Linked();
            var referee = new User { Id = 9, DisplayName = "Road Team", Email = "roads@ccs.example", Department = new Department { Id = 4 }, UserGroup = new UserGroup { Id = 6 } };
            var referral = enquiry.Refer(Staff, referee, "http://site/view");
            Assert.Same(referee.Department, referral.ReferredToDepartment);
            Assert.Same(referee.UserGroup, referral.ReferredToGroup);
            Assert.Equal("Referred to Road Team by Staff Member", enquiry.CurrentStatus);
            var email = enquiry.Emails.Single();
            Assert.Equal("roads@ccs.example", email.SentTo);
            // Linked sets no customer, and the referral email body is expected to contain
            // Anonymous.
            Assert.Contains("Anonymous", email.EmailBody);
        }
    }
}
