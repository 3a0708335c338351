/*
 * Refers an enquiry to an active user. The dropdown lists users by display name, and front-line
 * users are marked with their department. On submit the chosen user goes to enquiry.Refer, which
 * returns the referral. A current-referral record is built from that referral's referee, group and
 * department, saved, and set on the enquiry. The user is then redirected to a department-change
 * page or to the enquiry view.
 */
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using CustomerContactSystem.Core.Model;

namespace CustomerContactSystem.WebForms.Enquiries.Referrals
{
    public class Create : BasePage
    {
        protected HyperLink EnquiryIdCaption;
        protected Label RefereesCaption;
        protected DropDownList Referees;
        protected Button ReferEnquiry;
        protected Label ReferEnquiryResultMessage;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(true, true, "id"))
                return;

            EnquiryIdCaption.Text = Server.HtmlEncode(Request.QueryString["id"]);
            EnquiryIdCaption.NavigateUrl = "~/Enquiries/View.aspx?id=" + Request.QueryString["id"];
            GetUsers();
        }

        private void GetUsers()
        {
            // user combo
            var users = UserRepository.QueryOver().Where(u => u.IsActive).OrderBy(u => u.DisplayName).Asc.List();

            // The list is cleared first so the "--Select--" placeholder with value "0" is always
            // the first entry.
            Referees.Items.Clear();
            Referees.Items.Add(new ListItem { Value = "0", Text = "--Select--" });

            foreach (var u in users)
            {
                var li = new ListItem { Value = u.Id.ToString(CultureInfo.InvariantCulture), Text = u.DisplayName };

                // A front-line user is shown as their display name followed by "(Front Line for "
                // plus the department name and ")".
                if (u.FirstPointOfContact)
                    li.Text = u.DisplayName + " (Front Line for " + u.Department.DepartmentName + ")";

                Referees.Items.Add(li);
            }
        }

        protected void ReferEnquiryClick(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(true, false, "id"))
                return;

            // With the placeholder selected, user 0 is looked up. A null result asks the user to
            // choose someone.
            int referId = int.Parse(Referees.SelectedItem.Value);
            var refer = UserRepository.GetById(referId);

            if (refer == null)
            {
                ReferEnquiryResultMessage.Text = "Please select a user!";
                return;
            }

            int enquiryId = int.Parse(Request.QueryString["id"]);
            var enquiry = EnquiryRepository.GetById(enquiryId);
            if (enquiry == null)
            {
                ReferEnquiryResultMessage.Text = "Error Enquiry not found!";
                return;
            }

            // SiteRoot is joined with no separator, so it must end with "/" for the link to be
            // well formed.
            var enquiryUrl = ConfigSettings.SiteRoot + "Enquiries/View.aspx?id=" + enquiryId;

            var enquiryReferral = enquiry.Refer(LoggedUser, refer, enquiryUrl);

            // invalid state
            if (!IsValidObject(enquiryReferral, this.ReferEnquiryResultMessage))
                return;

            // The current-referral record copies the referee, department and group from the
            // referral just returned. Refer runs first, so this record is only made once the
            // referral passes IsValidObject.
            var enquiryCurrentReferral = new EnquiryCurrentReferral {
                CurrentlyReferredTo = enquiryReferral.ReferredTo,
                CurrentlyReferredToDepartment = enquiryReferral.ReferredToDepartment,
                CurrentlyReferredToGroup = enquiryReferral.ReferredToGroup 
            };

            EnquiryCurrentReferralRepository.Add(enquiryCurrentReferral);

            // The new record is added before it is set on the enquiry. The enquiry is then updated
            // to save the link.
            enquiry.CurrentReferral = enquiryCurrentReferral;

            EnquiryRepository.Update(enquiry);

            // If the referee's department differs from the department of the enquiry's category,
            // the user goes to a page given the referee's department as "dept". Otherwise they go
            // back to viewing the enquiry.
            if (refer.Department.Id != enquiry.Category.Department.Id)
                Response.Redirect("~/Enquiries/Referrals/CreateNewDepartment.aspx?id=" + enquiry.Id + "&dept=" + refer.Department.Id);
            else
                Response.Redirect("~/Enquiries/View.aspx?id=" + enquiry.Id);
        }
    }
}
