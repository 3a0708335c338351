using System;
using System.Linq;
using CustomerContactSystem.Core.Model;

namespace CustomerContactSystem.WebForms.Enquiries.Comments
{
    public partial class Create : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(loggedUserRequired: true, ensureNotPostBack: true, requiredQueryStrings: "id"))
            {
                return;
            }

            EnquiryIdCaption.Text = Request.QueryString["id"];
            EnquiryIdCaption.NavigateUrl = "~/Enquiries/View.aspx?id=" + Request.QueryString["id"];

            GetUsers();

            CheckEnquiry();
        }

        //checks the enquiry to see if it has a commitment or fixyourstreet report
        private void CheckEnquiry()
        {
            //make hidden
            SendToFixYourStreetCaption.Visible = false;
            SendToFixYourStreet.Visible = false;
            CompletesCommitmentCaption.Visible = false;
            CompletesCommitment.Visible = false;

            var enquiryid = Int32.Parse(Request.QueryString["id"]);
            var enquiry = EnquiryRepository.GetById(enquiryid);

            //check the enquiry exists
            if (enquiry == null)
            {
                return;
            }

            //if has a commitment reveal
            if (enquiry.CommitmentClosure != null)
            {
                CompletesCommitmentCaption.Visible = true;
                CompletesCommitment.Visible = true;
            }

            //if has a fixyourstreet reveal
            if (enquiry.FixYourStreetId <= 0)
            {
                return;
            }

            SendToFixYourStreetCaption.Visible = true;
            SendToFixYourStreet.Visible = true;
        }

        //binds the users from the database
        private void GetUsers()
        {
            var result = UserRepository.QueryOver()
                .Where(u => u.IsActive)
                .OrderBy(u => u.DisplayName).Asc.List();

            // popualte the dropdown list
            BindDropDownList(OtherUsers, result, "DisplayName", "Id", "--Select--", "0");
        }

        //when submit button is clicked
        protected void SubmitCommentClick(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(loggedUserRequired: true, ensureNotPostBack: false, requiredQueryStrings: "id"))
            {
                return;
            }

            // Check enquiry exists
            var enquiryid = Int32.Parse(Request.QueryString["id"]);
            var enquiry = EnquiryRepository.GetById(enquiryid);

            if (enquiry == null)
            {
                SubmitCommentResultMessage.Text = "Error enquiry not found!";
                return;
            }

            // Get other user
            User otherUser = null;
            if (OtherUsers.SelectedIndex > 0)
            {
                otherUser = UserRepository.GetById(Int32.Parse(OtherUsers.SelectedItem.Value));
            }

            // Create URL for email use
            string url = ConfigSettings.SiteRoot + "Enquiries/View.aspx?id=" + enquiryid;

            // Create comment
            var comment = enquiry.AddComment(LoggedUser, CommentDetail.Text, SendToFixYourStreet.Checked,
                CompletesCommitment.Checked, NotifySubmitter.Checked, otherUser, url);

            // Stop if comment not valid
            if (!IsValidObject(comment, SubmitCommentResultMessage))
            {
                return;
            }

            // Save enquiry
            EnquiryRepository.Update(enquiry);

            // Redirect to view enquiry
            Response.Redirect("~/Enquiries/View.aspx?id=" + enquiry.Id);
        }
    }
}
