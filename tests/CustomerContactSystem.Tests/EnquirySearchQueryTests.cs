/*
 * Builds a fixed set of enquiries in a department of their own, then runs EnquirySearchQuery
 * filters and orders over them and compares the ids returned. The constructor saves departments,
 * users, categories and a tag, adds five enquiries with received and deadline days relative to
 * now, then attaches referrals, closures and a deletion and writes each enquiry back with Update.
 * Find starts each query scoped to the fixture department in ascending order, lets the test change
 * any field, and lists the results through the query's QueryOver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CustomerContactSystem.Core.AppServices.Query;
using CustomerContactSystem.Core.DataAccess.nHibernate;
using CustomerContactSystem.Core.Model;
using NHibernate;
using Xunit;

namespace CustomerContactSystem.Tests
{
    /// <summary>
    /// EnquirySearchQuery against MariaDB through the real mappings, on enquiries logged in a department of their own.
    /// </summary>
    public class EnquirySearchQueryTests : IDisposable
    {
        /// <summary>
        /// One session serves the fixture and every Find, and is closed in Dispose.
        /// </summary>
        private readonly ISession _session = Database.OpenSession();
        private readonly Department _department = new Department { DepartmentName = Database.Unique("Query") };
        private readonly Department _refereeDepartment = new Department { DepartmentName = Database.Unique("QueryRef") };
        private readonly UserGroup _group = new UserGroup { GroupName = Database.Unique("Query") };
        private readonly User _submitter, _referee;
        private readonly EnquiryCategory _general, _other;
        private readonly Tag _tag = new Tag { TagName = Database.Unique("tag") };
        private readonly Enquiry _referredOverdue, _closedInTime, _closedLate, _openOnce;

        public EnquirySearchQueryTests()
        {
            SaveAll(_department, _refereeDepartment, _group, _tag);
            _submitter = Save(new User { Department = _department, UserGroup = _group, Username = Database.Unique("q"), Password = "pw", Email = "q@ccs.example", DisplayName = "Q", IsActive = true });
            _referee = Save(new User { Department = _refereeDepartment, UserGroup = _group, Username = Database.Unique("r"), Password = "pw", Email = "r@ccs.example", DisplayName = "R", IsActive = true });
            _general = Save(new EnquiryCategory { Department = _department, CategoryName = "General", AvailableForSelection = true });
            _other = Save(new EnquiryCategory { Department = _department, CategoryName = "Other", AvailableForSelection = true });

            // Received four days ago with its deadline a day past; it is the only media enquiry,
            // the only tagged one and the only one given FirstReferral and CurrentReferral rows.
            _referredOverdue = Add(-4, -1, _general);
            _referredOverdue.IsMediaEnquiry = true;
            _referredOverdue.AddTag("q", _tag);
            _referredOverdue.Refer(_submitter, _referee, "");
            _referredOverdue.FirstReferral = Save(new EnquiryFirstReferral { FirstReferredTo = _referee, FirstReferredToDepartment = _refereeDepartment, FirstReferredToGroup = _group });
            _referredOverdue.CurrentReferral = Save(new EnquiryCurrentReferral { CurrentlyReferredTo = _referee, CurrentlyReferredToDepartment = _refereeDepartment, CurrentlyReferredToGroup = _group });
            // _closedInTime and _closedLate differ in DeadlineMet and category, which the status
            // and category filters below separate.
            _closedInTime = Add(-3, 5, _general);
            _closedInTime.Closure = Save(Closure(true));
            _closedLate = Add(-2, -1, _other);
            _closedLate.Closure = Save(Closure(false));
            // _openOnce goes through Refer but gets no CurrentReferral row, and the expected
            // results put it with the enquiries that are not currently referred.
            _openOnce = Add(-1, 5, _general);
            _openOnce.Refer(_submitter, _referee, "");
            // This enquiry matches the department but appears in no expected result, so the
            // searches must leave deleted enquiries out.
            var deleted = Add(-1, 5, _general);
            deleted.Deletion = Save(new EnquiryDeletion { DateOfDeletion = DateTime.Now, ReasonForDeletion = "Test" });
            var repo = new NhibernateRepository<Enquiry>(_session);
            // The changes made after each Save, such as the media flag, tag, referrals and
            // closures, are written back here.
            foreach (var e in new[] { _referredOverdue, _closedInTime, _closedLate, _openOnce, deleted }) repo.Update(e);
        }

        public void Dispose()
        {
            _session.Dispose();
        }

        private T Save<T>(T entity) where T : Core.Infrastructure.Domain.Entity
        {
            // Each entity is saved in its own committed transaction, so later rows and the queries
            // can reference it.
            using (var tx = _session.BeginTransaction()) { _session.Save(entity); tx.Commit(); }
            return entity;
        }

        private void SaveAll(params Core.Infrastructure.Domain.Entity[] entities)
        {
            foreach (var entity in entities) Save(entity);
        }

        private EnquiryClosure Closure(bool deadlineMet)
        {
            return new EnquiryClosure { ClosedBy = _submitter, ClosedByDepartment = _department, ClosedByGroup = _group, DateClosed = DateTime.Now, DeadlineMet = deadlineMet, EnquiryResponse = "Done" };
        }

        private Enquiry Add(int receivedDays, int deadlineDays, EnquiryCategory category)
        {
            // Classification and Source use Load with id 1, which gives a reference to that
            // existing row without fetching it.
            return Save(new Enquiry
            {
                DateOfEnquiry = DateTime.Now.AddDays(receivedDays), Deadline = DateTime.Now.AddDays(deadlineDays), Category = category,
                Classification = _session.Load<EnquiryClassification>(1), Source = _session.Load<EnquirySource>(1), SubmittedBy = _submitter,
                SubmittedByDepartment = _department, SubmittedByGroup = _group, EnquiryDetail = "Query test", CurrentStatus = "Submitted"
            });
        }

        private IEnumerable<Enquiry> Find(Action<EnquirySearchQuery> set)
        {
            var query = new EnquirySearchQuery { LoggedByDepartmentId = _department.Id, Ascending = true };
            set(query);
            return query.Result().GetExecutableQueryOver(_session).List();
        }

        private void Finds(Action<EnquirySearchQuery> set, params Enquiry[] expected)
        {
            // Both sides are compared as sorted ids, so result order is ignored; with no expected
            // enquiries it asserts an empty result.
            Assert.Equal(expected.Select(e => e.Id).OrderBy(i => i), Find(set).Select(e => e.Id).OrderBy(i => i));
        }

        [Fact]
        public void TypeAndStatus_SplitReferralsAndEachOpenAndClosedState()
        {
            Finds(q => { }, _referredOverdue, _closedInTime, _closedLate, _openOnce);
            // Type 1 returns only the enquiry with a CurrentReferral row, and type 2 returns the
            // rest.
            Finds(q => q.EnquiryTypeId = 1, _referredOverdue);
            Finds(q => q.EnquiryTypeId = 2, _closedInTime, _closedLate, _openOnce);
            // Status ids 1 to 3 divide the two unclosed enquiries, the overdue referred one and
            // the one within its deadline, and ids 4 to 6 divide the closed pair by DeadlineMet.
            Finds(q => q.EnquiryStatusId = 1, _referredOverdue, _openOnce);
            Finds(q => q.EnquiryStatusId = 2, _referredOverdue);
            Finds(q => q.EnquiryStatusId = 3, _openOnce);
            Finds(q => q.EnquiryStatusId = 4, _closedInTime, _closedLate);
            Finds(q => q.EnquiryStatusId = 5, _closedInTime);
            Finds(q => q.EnquiryStatusId = 6, _closedLate);
        }

        [Fact]
        public void LoggedByAndReferredTo_UserOverridesDepartmentAndGroup()
        {
            // The department is set to 1 here, yet all four of the submitter's enquiries come
            // back, so the user filter decides.
            Finds(q => { q.LoggedByDepartmentId = 1; q.LoggedByUserId = _submitter.Id; }, _referredOverdue, _closedInTime, _closedLate, _openOnce);
            // Department 0 replaces Find's default, leaving the group and the Other category to
            // pick out _closedLate.
            Finds(q => { q.LoggedByDepartmentId = 0; q.LoggedByGroupId = _group.Id; q.CategoryId = _other.Id; }, _closedLate);
            Finds(q => q.CurrentlyReferredToId = _referee.Id, _referredOverdue);
            // The department id 1 set alongside the referee user does not remove _referredOverdue
            // from the result.
            Finds(q => { q.CurrentlyReferredToId = _referee.Id; q.CurrentlyReferredToDepartmentId = 1; }, _referredOverdue);
            Finds(q => { q.CurrentlyReferredToDepartmentId = _refereeDepartment.Id; q.CurrentlyReferredToGroupId = _group.Id; }, _referredOverdue);
            Finds(q => { q.EverReferredToId = _referee.Id; q.EnquiryIds = new List<int> { _referredOverdue.Id, _openOnce.Id }; }, _referredOverdue, _openOnce);
            // An empty EnquiryIds list yields no enquiries at all rather than being ignored.
            Finds(q => { q.EverReferredToId = _referee.Id; q.EnquiryIds = new List<int>(); });
        }

        [Fact]
        public void CategoryMediaTagAndId_NarrowTheResults_AndAnIdIgnoresOtherFilters()
        {
            Finds(q => q.CategoryId = _other.Id, _closedLate);
            Finds(q => q.MediaOnly = true, _referredOverdue);
            Finds(q => q.TagId = _tag.Id, _referredOverdue);
            // A status id that _closedLate does not match is ignored once an EnquiryId is given.
            Finds(q => { q.EnquiryId = _closedLate.Id; q.EnquiryStatusId = 1; }, _closedLate);
        }

        [Fact]
        public void Order_ByReceivedDeadlineOrId_InEitherDirection()
        {
            // Order 0 follows the received days, -4 up to -1.
            Assert.Equal(new[] { _referredOverdue, _closedInTime, _closedLate, _openOnce }, Find(q => q.OrderBy = 0));
            Assert.Equal(new[] { _openOnce, _closedLate, _closedInTime, _referredOverdue }, Find(q => { q.OrderBy = 0; q.Ascending = false; }));
            // Only the first two are compared: they hold the +5 day deadlines, while the other two
            // share the -1 day deadline.
            Assert.Equal(new[] { _closedInTime, _openOnce }, Find(q => { q.OrderBy = 1; q.Ascending = false; }).Take(2));
            // Order 2 descending matches order 0 descending because the fixture's ids were
            // assigned in the same order as its received days rise.
            Assert.Equal(new[] { _openOnce, _closedLate, _closedInTime, _referredOverdue }, Find(q => { q.OrderBy = 2; q.Ascending = false; }));
        }
    }
}
