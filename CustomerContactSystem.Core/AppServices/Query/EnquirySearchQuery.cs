/*
 * Builds an NHibernate QueryOver criteria that searches enquiries from a set of optional filters,
 * where an int of zero or less, a DateTime of MinValue or a false flag means "not filtered". The
 * caller sets the properties and then calls Result, which returns a detached query to run
 * elsewhere. Result always excludes soft-deleted enquiries. A positive EnquiryId or
 * FixYourStreetId returns early, skipping later filters and ordering; otherwise every set filter
 * is ANDed, with inner joins added for closure, current referral and tag filters before ordering
 * is applied.
 */
using System;
using System.Collections.Generic;
using CustomerContactSystem.Core.Infrastructure.Domain;
using CustomerContactSystem.Core.Model;
using NHibernate.Criterion;

namespace CustomerContactSystem.Core.AppServices.Query
{
    public class EnquirySearchQuery
    {
        /// <summary>
        /// When positive, this alone (plus the deletion check) decides the result; every other
        /// property is ignored.
        /// </summary>
        public int EnquiryId { get; set; }

        /// <summary>
        /// 1 keeps enquiries that have a first referral, 2 keeps those without one; any other value
        /// leaves both kinds in.
        /// </summary>
        public int EnquiryTypeId { get; set; }
        public int FixYourStreetId { get; set; }

        public int ClassificationId { get; set; }
        public DateTime ReceivedFrom { get; set; }
        public DateTime ReceivedTo { get; set; }
        public DateTime DeadlineFrom { get; set; }
        public DateTime DeadlineTo { get; set; }
        /// <summary>
        /// Values 1 to 6 select the closure and deadline states handled in Result; any other
        /// positive value adds no filter.
        /// </summary>
        public int EnquiryStatusId { get; set; }
        public int EnquirySourceId { get; set; }

        public int LoggedByUserId { get; set; }
        public int LoggedByDepartmentId { get; set; }
        public int LoggedByGroupId { get; set; }

        public int CurrentlyReferredToId { get; set; }
        public int CurrentlyReferredToDepartmentId { get; set; }
        public int CurrentlyReferredToGroupId { get; set; }

        public int EverReferredToId { get; set; }

        public int CategoryId { get; set; }

        public bool MediaOnly { get; set; }

        public int TagId { get; set; }

        /// <summary>
        /// 0 sorts by received date, 1 by deadline, 2 by id; any other value leaves the result
        /// unordered.
        /// </summary>
        public int OrderBy { get; set; }
        public bool Ascending { get; set; }

        /// <summary>
        /// Only read when EverReferredToId is positive, and it must then be non-null; Result may
        /// add to this list.
        /// </summary>
        public List<int> EnquiryIds { get; set; }

        public QueryOver<Enquiry> Result()
        {
            QueryOver<Enquiry, Enquiry> obj = QueryOver.Of<Enquiry>();
            // Applied before any early return, so deleted enquiries never appear in any result.
            obj = obj.Where(e => e.Deletion == null);

            if (EnquiryId > 0)
            {
                // Returns before the type filter and ordering, so the query carries only this id
                // and the deletion check.
                return obj.Where(e => e.Id == EnquiryId);
            }

            switch (EnquiryTypeId)
            {
                case 1:
                    obj = obj.Where(e => e.FirstReferral != null); // Referrals
                    break;
                case 2:
                    obj = obj.Where(e => e.FirstReferral == null); // Enquiries
                    break;
            }

            if (FixYourStreetId > 0)
            {
                // Only the deletion and type filters apply here, and the query comes back
                // unordered.
                return obj.Where(e => e.FixYourStreetId == FixYourStreetId);
            }

            if (ClassificationId > 0)
            {
                obj = obj.Where(e => e.Classification.Id == ClassificationId);
            }
            if (ReceivedFrom != DateTime.MinValue)
            {
                // Both bounds are inclusive, so an enquiry received exactly at ReceivedFrom or
                // ReceivedTo is kept.
                obj = obj.Where(e => e.DateOfEnquiry >= ReceivedFrom);
            }
            if (ReceivedTo != DateTime.MinValue)
            {
                obj = obj.Where(e => e.DateOfEnquiry <= ReceivedTo);
            }
            if (DeadlineFrom != DateTime.MinValue)
            {
                obj = obj.Where(e => e.Deadline >= DeadlineFrom);
            }
            if (DeadlineTo != DateTime.MinValue)
            {
                obj = obj.Where(e => e.Deadline <= DeadlineTo);
            }
            if (EnquiryStatusId > 0)
            {
                switch (EnquiryStatusId)
                {
                    case 1: // Open
                        obj = obj.Where(e => e.Closure == null);
                        break;
                    case 2: // Open and overdue
                        // Both comparisons are strict, so an open enquiry whose deadline equals
                        // the current time matches neither case 2 nor case 3.
                        obj = obj.Where(e => e.Closure == null && e.Deadline < DateTime.Now);
                        break;
                    case 3: // Open and not overdue
                        obj = obj.Where(e => e.Closure == null && e.Deadline > DateTime.Now);
                        break;
                    case 4: // Closed
                        obj = obj.Where(e => e.Closure != null);
                        break;
                    case 5: // Closed within deadline
                        EnquiryClosure cAlias = null;
                        // JoinAlias makes an inner join, so enquiries with no closure drop out and
                        // only closed ones whose DeadlineMet is true remain.
                        obj = obj.JoinAlias(e => e.Closure, () => cAlias)
                                 .Where(() => cAlias.DeadlineMet);
                        break;
                    case 6: // Closed outside deadline
                        EnquiryClosure cAlias2 = null;
                        obj = obj.JoinAlias(e => e.Closure, () => cAlias2)
                                 .Where(() => !cAlias2.DeadlineMet);
                        break;
                }
            }
            if (EnquirySourceId > 0)
            {
                obj = obj.Where(e => e.Source.Id == EnquirySourceId);
            }

            // A specific user wins over department and group, which are then ignored even if set.
            if (LoggedByUserId > 0)
            {
                obj = obj.Where(e => e.SubmittedBy.Id == LoggedByUserId);
            }
            else
            {
                if (LoggedByDepartmentId > 0)
                {
                    obj = obj.Where(e => e.SubmittedByDepartment.Id == LoggedByDepartmentId);
                }
                if (LoggedByGroupId > 0)
                {
                    obj = obj.Where(e => e.SubmittedByGroup.Id == LoggedByGroupId);
                }

            }

            // A specific referee overrides department and group in the same way. Department and
            // group share one join on CurrentReferral.
            if (CurrentlyReferredToId > 0)
            {
                EnquiryCurrentReferral refAlias = null;
                obj = obj.JoinAlias(e => e.CurrentReferral, () => refAlias).Where(() => refAlias.CurrentlyReferredTo.Id == CurrentlyReferredToId);
            }
            else
            {
                // Declared outside the ifs so the department and group conditions both refer to
                // the single join made just below.
                EnquiryCurrentReferral refAlias = null;
                if (CurrentlyReferredToDepartmentId > 0 || CurrentlyReferredToGroupId > 0)
                {
                    obj = obj.JoinAlias(e => e.CurrentReferral, () => refAlias);
                }
                if (CurrentlyReferredToDepartmentId > 0)
                {
                    obj = obj.Where(() => refAlias.CurrentlyReferredToDepartment.Id == CurrentlyReferredToDepartmentId);
                }
                if (CurrentlyReferredToGroupId > 0)
                {
                    obj = obj.Where(() => refAlias.CurrentlyReferredToGroup.Id == CurrentlyReferredToGroupId);
                }
            }
            if (EverReferredToId > 0)
            {
                // An empty list is padded with 0 so the IN clause always has one element; this
                // changes the caller's list.
                if (EnquiryIds.Count == 0)
                {
                    EnquiryIds.Add(0);
                }
                // Matches enquiries the user submitted or whose id is in EnquiryIds; for example
                // user 7 with ids [12, 15] keeps enquiry 12 even if someone else submitted it.
                obj = obj.Where(e => e.SubmittedBy.Id == EverReferredToId || e.Id.IsIn(EnquiryIds));
            }

            if (CategoryId > 0)
            {
                obj = obj.Where(e => e.Category.Id == CategoryId);
            }

            if (MediaOnly)
            {
                obj = obj.Where(e => e.IsMediaEnquiry == true);
            }

            if (TagId > 0)
            {
                Tag tagAlias = null;
                // Inner join to the tag collection, so only enquiries carrying this tag are kept.
                obj = obj.JoinAlias(e => e.Tags, () => tagAlias).Where(() => tagAlias.Id == TagId);
            }

            // With the defaults (OrderBy 0, Ascending false) results come newest received first.
            if (Ascending)
            {
                switch (OrderBy)
                {
                    case 0:
                        obj = obj.OrderBy(e => e.DateOfEnquiry).Asc;
                        break;
                    case 1:
                        obj = obj.OrderBy(e => e.Deadline).Asc;
                        break;
                    case 2:
                        obj = obj.OrderBy(e => e.Id).Asc;
                        break;
                }
            }
            else
            {
                switch (OrderBy)
                {
                    case 0:
                        obj = obj.OrderBy(e => e.DateOfEnquiry).Desc;
                        break;
                    case 1:
                        obj = obj.OrderBy(e => e.Deadline).Desc;
                        break;
                    case 2:
                        obj = obj.OrderBy(e => e.Id).Desc;
                        break;
                }
            }

            return obj;
        }

    }
}
