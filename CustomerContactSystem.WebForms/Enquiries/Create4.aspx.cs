/*
 * Final step of creating an enquiry: loads the enquiry named by the id query value and offers the
 * categories of its department so the user can confirm one. It then either refers the enquiry to a
 * colleague or records a response that closes it. The type query value picks the path: "ffu" shows
 * the referral form and fills the colleague list, and any other value shows the response form.
 * Page_Load fills the lists; FinishCreateEnquiryClick reloads the enquiry, validates it and the
 * referral or closure, saves them and redirects to Create5.aspx with the enquiry id. GetEnquiry
 * must run first, because the other loaders read _enquiry and do nothing when it is null.
 */
using System;
using System.Globalization;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CustomerContactSystem.Core.Infrastructure.Utility;
using CustomerContactSystem.Core.Model;

namespace CustomerContactSystem.WebForms.Enquiries
{
    public partial class Create4 : BasePage
    {
        /// <summary>
        /// Null when the id matches no enquiry.
        /// </summary>
        private Enquiry _enquiry;

        /// <summary>
        ///   Called when the page loads
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if(!IsValidPageRequest(true, true, "id,type"))
                return;

            GetEnquiry();
            GetCategories();

            // This is an exact, case-sensitive match, so any other type value, including an empty
            // one, gives the response form.
            if(Request.QueryString["type"] == "ffu")
            {
                ReferralForm.Visible = true;
                ResponseForm.Visible = false;

                GetUsers();
            }
            else
            {
                ReferralForm.Visible = false;
                ResponseForm.Visible = true;
            }
        }

        private void GetEnquiry()
        {
            var enquiryId = int.Parse(Request.QueryString["id"]);
            _enquiry = EnquiryRepository.GetById(enquiryId);
        }

        private void GetCategories()
        {
            if(null == _enquiry)
                return;

            // The department comes from the enquiry's current category, so the list offers only
            // categories of that same department.
            var departmentId = _enquiry.Category.Department.Id;
            var department = DepartmentRepository.GetById(departmentId);
            if(null == department)
                return;

            DepartmentName.Text = department.DepartmentName;

            // Only categories flagged AvailableForSelection appear, sorted by name after the
            // --Select-- item with value 0.
            var categories = EnquiryCategoryRepository.QueryOver().Where(
                        c => (c.Department.Id == departmentId && c.AvailableForSelection))
                                                    .OrderBy(c => c.CategoryName).Asc.List();
            BindDropDownList(Categories, categories, "CategoryName", "Id", "--Select--", "0");
            
            // If the enquiry's current category is not in the list, FindByValue returns null and
            // IndexOf gives -1, which clears the selection.
            Categories.SelectedIndex = Categories.Items.IndexOf(
                Categories.Items.FindByValue(_enquiry.Category.Id.ToString(CultureInfo.InvariantCulture)));
        }

        private void GetUsers()
        {
            if(null == _enquiry)
                return;

            var departmentId = _enquiry.Category.Department.Id;

            // Only active users of the enquiry's department are offered, sorted by display name.
            var users = UserRepository.QueryOver().Where(
                        u => (u.Department.Id == departmentId && u.IsActive))
                                      .OrderBy(u => u.DisplayName).Asc.List();

            // Cleared first so the list holds just this load's users after the --Select-- item.
            Referees.Items.Clear();
            Referees.Items.Add(new ListItem {Value = "0", Text = "--Select--"});

            foreach(var user in users)
            {
                var userListItem = new ListItem
                {
                    Value = user.Id.ToString(CultureInfo.InvariantCulture), 
                    Text = user.DisplayName
                };

                // Front line users get a suffix built from their own department name, e.g. "Ann
                // (Front Line for Roads)".
                if(user.FirstPointOfContact)
                    userListItem.Text = user.DisplayName + " (Front Line for " + user.Department.DepartmentName + ")";

                Referees.Items.Add(userListItem);
            }
        }

        /// <summary>
        ///   Called when someone clicks the finish button
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void FinishCreateEnquiryClick(object sender, EventArgs e)
        {
            if(!IsValidPageRequest(true, false, "id,type"))
                return;

            // Reloaded here because the _enquiry set during the first load is not kept between
            // requests.
            GetEnquiry();

            var category = EnquiryCategoryRepository.LoadReference(int.Parse(Categories.SelectedItem.Value));
            _enquiry.Category = category;
            // A category left at --Select-- (id 0) fails the enquiry's own rules, and nothing is saved.
            if(!IsValidObject(_enquiry, FinishCreateResult))
                return;

            EnquiryClosure closure = null;
            EnquiryReferral referral = null;
            EnquiryFirstReferral firstReferral = null;
            EnquiryCurrentReferral currentReferral = null;

            if(Request.QueryString["type"] == "ffu")
            {
                // Absolute link built from SiteRoot and handed to Refer.
                var enquiryUrl = ConfigSettings.SiteRoot + "Enquiries/View.aspx?id=" + _enquiry.Id;
                var referee = UserRepository.GetById(int.Parse(Referees.SelectedItem.Value));
                // With no colleague chosen there is nobody to refer to, so the referral's own rules
                // say what is missing.
                if(null == referee)
                {
                    IsValidObject(new EnquiryReferral {Enquiry = _enquiry, DateReferred = DateTime.Now}, FinishCreateResult);
                    return;
                }
                referral = _enquiry.Refer(LoggedUser, referee, enquiryUrl);

                // The first and current referral both start as the same snapshot of the referee,
                // their department and their group.
                firstReferral = new EnquiryFirstReferral
                {
                    FirstReferredTo = referee,
                    FirstReferredToDepartment = referee.Department,
                    FirstReferredToGroup = referee.UserGroup
                };

                currentReferral = new EnquiryCurrentReferral
                {
                    CurrentlyReferredTo = referee,
                    CurrentlyReferredToDepartment = referee.Department,
                    CurrentlyReferredToGroup = referee.UserGroup
                };
            }
            else
            {
                // CustomerWasContacted is true for any option after the first; the closure is
                // dated with the enquiry date and marked as meeting its deadline. Newlines become
                // <br /> only after HtmlStripped runs, so the added tags are not stripped again.
                closure = new EnquiryClosure
                {
                    ClosedBy = LoggedUser,
                    ClosedByDepartment = LoggedUser.Department,
                    ClosedByGroup = LoggedUser.UserGroup,
                    CustomerWasContacted = CustomerWasAnswered.SelectedIndex > 0,
                    CustomerWasContactedBy = CustomerWasAnswered.SelectedItem.Text,
                    DateClosed = _enquiry.DateOfEnquiry,
                    DeadlineMet = true,
                    EnquiryResponse = EnquiryResponse.Text.HtmlStripped().Replace("\n", "<br />")
                };
            }

            // Only one of referral and closure is set, so only the chosen path is validated; a
            // failed check leaves its message in FinishCreateResult and nothing is saved.
            if((null != referral) && IsValidObject(referral, FinishCreateResult))
            {
                // The referral records are added before the enquiry points at them and is updated.
                EnquiryFirstReferralRepository.Add(firstReferral);
                EnquiryCurrentReferralRepository.Add(currentReferral);

                _enquiry.FirstReferral = firstReferral;
                _enquiry.CurrentReferral = currentReferral;
                EnquiryRepository.Update(_enquiry);

                Response.Redirect("~/Enquiries/Create5.aspx?id=" + _enquiry.Id);
            }
            else if((null != closure) && IsValidObject(closure, FinishCreateResult))
            {
                // The closure is saved before the enquiry is closed with it and updated.
                EnquiryClosureRepository.Add(closure);

                _enquiry.CurrentStatus = "Resolved at First Point of Contact";
                _enquiry.Close(LoggedUser.DisplayName, closure, false);

                EnquiryRepository.Update(_enquiry);

                Response.Redirect("~/Enquiries/Create5.aspx?id=" + _enquiry.Id);
            }
        }
    }
}
