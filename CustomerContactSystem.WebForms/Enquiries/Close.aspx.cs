/*
 * Closes the enquiry named by the query-string id, optionally adding a follow-up commitment
 * assigned to a user. Page_Load links the caption back to the enquiry and fills both user lists.
 * CloseEnquiryClick builds the closure, and also the commitment when the box is ticked, then
 * validates them. Only after that does it load the enquiry and persist the commitment, the closure
 * and the updated enquiry, in that order, before redirecting to the enquiry view.
 */
using System;
using System.Globalization;
using System.Web.UI.WebControls;
using CustomerContactSystem.Core.Infrastructure.Utility;
using CustomerContactSystem.Core.Model;

namespace CustomerContactSystem.WebForms.Enquiries
{
    public class Close : BasePage
    {
        protected HyperLink EnquiryIdCaption;
        protected Label CustomerWasAnsweredCaption;
        protected DropDownList CustomerWasAnswered;
        protected Label EnquiryResponseCaption;
        protected TextBox EnquiryResponse;
        protected Label CloseWithCommitmentCaption;
        protected CheckBox CloseWithCommitment;
        protected Label MonitoredByCaption;
        protected DropDownList MonitoredBy;
        protected Label AssignedToCaption;
        protected DropDownList AssignedTo;
        protected Label DeadlineCaption;
        protected TextBox Deadline;
        protected Button CloseEnquiry;
        protected Label CloseEnquiryResultMessage;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(true, true, "id")) return;

            EnquiryIdCaption.Text = Server.HtmlEncode(Request.QueryString["id"]);
            EnquiryIdCaption.NavigateUrl = "~/Enquiries/View.aspx?id=" + Request.QueryString["id"];
            GetUsers();
        }

        private void GetUsers()
        {
            var allUsers = UserRepository.QueryOver().OrderBy(u => u.DisplayName).Asc.List();

            BindDropDownList(MonitoredBy, allUsers, "DisplayName", "Id", "--Select User--", "");
            BindDropDownList(AssignedTo, allUsers, "DisplayName", "Id", "--Select User--", "");
            // Preselects the logged user as monitor; if that id is not in the list, FindByValue
            // gives null and IndexOf gives -1.
            MonitoredBy.SelectedIndex = MonitoredBy.Items.IndexOf(MonitoredBy.Items.FindByValue(LoggedUser.Id.ToString(CultureInfo.InvariantCulture)));
        }

        protected void CloseEnquiryClick(object sender, EventArgs e)
        {                      
            if (!IsValidPageRequest(true, false, "id")) return;

            EnquiryCommitmentClosure commitmentClosure = null;

            // Index 0 of CustomerWasAnswered counts as not contacted; any later choice marks the
            // customer as contacted, and the chosen item's text is stored as
            // CustomerWasContactedBy.
            var enquiryClosure = new EnquiryClosure
                        {
                            CustomerWasContacted = CustomerWasAnswered.SelectedIndex > 0,
                            CustomerWasContactedBy = CustomerWasAnswered.SelectedItem.Text,
                            DateClosed = DateTime.Now,
                            ClosedBy = LoggedUser,
                            ClosedByDepartment = LoggedUser.Department,
                            ClosedByGroup = LoggedUser.UserGroup,
                            EnquiryResponse = EnquiryResponse.Text.HtmlStripped()
                        };

            if (CloseWithCommitment.Checked)
            {
                DateTime deadline;
                // When Deadline.Text does not parse, TryParse leaves deadline at
                // DateTime.MinValue, and that value goes into the commitment.
                DateTime.TryParse(Deadline.Text, out deadline);

                commitmentClosure = new EnquiryCommitmentClosure
                {
                    AssignedTo = UserRepository.LoadReference(int.Parse(AssignedTo.SelectedItem.Value)),
                    Completed = false,
                    Deadline = deadline,
                    MonitoredBy = UserRepository.LoadReference(int.Parse(MonitoredBy.SelectedItem.Value))
                };
            }

            // Nothing is loaded or saved until validation passes.
            if (!IsValidClosure(enquiryClosure, commitmentClosure)) return;

            // the enquiry gets loaded from the repository once,
            //  then all updates apply to it..
            var enquiryID = int.Parse(Request.QueryString["id"]);
            var enquiry = EnquiryRepository.GetById(enquiryID);
            if (enquiry == null)
            {
                CloseEnquiryResultMessage.Text = "Error Enquiry not found!";
                return;
            }

            // The commitment is saved before the closure. It is added to the enquiry with a time
            // one minute before DateClosed, so it is dated ahead of the closure.
            if (commitmentClosure != null)
            {
                // commit changes to DB:
                EnquiryCommitmentClosureRepository.Add(commitmentClosure);

                // memory changes:
                enquiry.AddCommitment(LoggedUser.DisplayName, commitmentClosure, enquiryClosure.DateClosed.AddMinutes(-1));
            }

            // The comparison is strict: closing at 10:00 against a 12:00 deadline gives true,
            // while closing exactly at the deadline gives false.
            enquiryClosure.DeadlineMet = enquiryClosure.DateClosed < enquiry.Deadline;

            // commit changes to DB:
            EnquiryClosureRepository.Add(enquiryClosure);

            // memory changes:
            enquiry.Close(LoggedUser.DisplayName, enquiryClosure, commitmentClosure == null);
            
            // commit changes to DB:
            EnquiryRepository.Update(enquiry);

            Response.Redirect("~/Enquiries/View.aspx?id=" + enquiry.Id);
        }

        private bool IsValidClosure(Core.Infrastructure.Domain.Entity closure, Core.Infrastructure.Domain.Entity commitmentClosure)
        {

            // The && short-circuits, so commitmentClosure is checked only when closure passes, and
            // a null commitmentClosure counts as valid.
            return IsValidObject(closure, CloseEnquiryResultMessage) &&
                   (commitmentClosure == null || IsValidObject(commitmentClosure, CloseEnquiryResultMessage));
        }
    }
}
