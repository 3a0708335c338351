using System;
using CustomerContactSystem.Core.Model;

namespace CustomerContactSystem.WebForms.Enquiries
{
    /// <summary>
    /// Shows one enquiry with its comments, documents, referrals, avoidables and history, and links to
    /// the actions on it. A confidential enquiry shows its details only to those the access check allows.
    /// </summary>
    public class View : BasePage
    {
        protected Enquiry Enquiry;
        protected bool CanSeeDetails;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(true, true, "id")) return;
            Enquiry = EnquiryRepository.GetById(QueryStringOrZero("id"));
            if (Enquiry == null) return;
            var referral = Enquiry.CurrentReferral;
            CanSeeDetails = !Enquiry.IsConfidential || LoggedUser.IsSubmitterRefereeOrAdminOver(Enquiry.SubmittedBy.Id, Enquiry.SubmittedByGroup.Id,
                Enquiry.SubmittedByDepartment.Id, referral == null ? 0 : referral.CurrentlyReferredTo.Id,
                referral == null ? 0 : referral.CurrentlyReferredToGroup.Id, referral == null ? 0 : referral.CurrentlyReferredToDepartment.Id);
        }
    }
}
